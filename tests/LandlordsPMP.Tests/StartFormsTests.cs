/*
 * Exercises the start-up licence dialogs and the settings dialog by building each form, showing it
 * so its controls can act, and reading back what the program's shared state and resources hold.
 * Small helpers find controls by name anywhere in a form's tree, click a named button, or read the
 * label named label1, and dispose the form afterwards. The licence tests change shared static
 * settings and licence data, and each puts the old value back in a finally block. The class sits
 * in the Database collection, so xUnit never runs it at the same time as the other tests that
 * touch this state.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// The dialogs of the start-up licence check answer as FormMain.DVLic reads them, and the
    /// settings dialog keeps what it saves.
    /// </summary>
    [Collection("Database")]
    public class StartFormsTests
    {
        /// <summary>
        /// Searches the whole control tree, not just the direct children, and takes the first
        /// match. A missing name throws IndexOutOfRangeException from the empty array instead of
        /// returning null.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static PTMGUIDecorator Decorator
        {
            // Reads the decorator's static Instance by reflection with both public and non-public
            // flags, so the lookup works whichever way the property is declared.
            get { return (PTMGUIDecorator)typeof(PTMGUIDecorator).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null); }
        }

        static string Text(string id)
        {
            return Decorator.GetResourceDefFormated(id);
        }

        static DialogResult Answer(Form dialog, string button)
        {
            // Show comes first because Button.PerformClick does nothing unless the button can be
            // selected, and that needs a visible form.
            dialog.Show();
            Find<Button>(dialog, button).PerformClick();
            DialogResult result = dialog.DialogResult;
            dialog.Dispose();
            return result;
        }

        static string Message(Form dialog)
        {
            dialog.Show();
            // The text is read after Show, so whatever the form fills in as it loads is part of
            // what is compared.
            string text = Find<Label>(dialog, "label1").Text;
            dialog.Dispose();
            return text;
        }

        public StartFormsTests()
        {
            // xUnit builds a new instance for every test, so the config file is shipped before
            // each one.
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
        }

        [Fact]
        public void TrialDialogsAnswerOkOnlyForRegisterNow()
        {
            // A fresh dialog is built for every click, because Answer disposes the one it is
            // given.
            Assert.Equal(DialogResult.OK, Answer(new ZalmeRel.PTMLicenseForms.PTMLicenseTrialMode(), "simpleButtonOk"));
            Assert.Equal(DialogResult.Cancel, Answer(new ZalmeRel.PTMLicenseForms.PTMLicenseTrialMode(), "simpleButtonCancel"));
            Assert.Equal(DialogResult.OK, Answer(new ZalmeRel.PTMLicenseForms.PTMLicenseTrialExpired(), "simpleButtonOk"));
            Assert.Equal(DialogResult.Cancel, Answer(new ZalmeRel.PTMLicenseForms.PTMLicenseTrialExpired(), "simpleButtonCancel"));
        }

        [Fact]
        public void TrialExpiredSaysSoWhenTheClockWasSetBackBeforeTheLastRun()
        {
            // The current last-run date is kept so the finally block can put it back even when an
            // assertion throws.
            DateTime lastRun = PTMCSettingsProvider.Settings.LicenseLastDateRunning;
            try
            {
                // A last run three days in the future means the clock is now behind it. The dialog
                // must then show resource 4092, and after a past last run it must show 4091.
                PTMCSettingsProvider.Settings.LicenseLastDateRunning = DateTime.Now.AddDays(3);
                Assert.Equal(Text("4092"), Message(new ZalmeRel.PTMLicenseForms.PTMLicenseTrialExpired()));

                PTMCSettingsProvider.Settings.LicenseLastDateRunning = DateTime.Now.AddDays(-1);
                Assert.Equal(Text("4091"), Message(new ZalmeRel.PTMLicenseForms.PTMLicenseTrialExpired()));
            }
            finally
            {
                PTMCSettingsProvider.Settings.LicenseLastDateRunning = lastRun;
            }
        }

        [Fact]
        public void ExpiredRentalLicenceCountsTheDaysOfGraceThenSaysItIsLocked()
        {
            Licence2Params stored = Licence2Provider.Licence2Data;
            try
            {
                // A rental licence that ran out four days ago: the expected text takes the expiry
                // date in the decorator's full date format and the count 10.
                Licence2Params rental = new Licence2Params();
                rental.Lic2IsRentalVersion = true;
                rental.Lic2LicenseExpireDate = DateTime.Today.AddDays(-4);
                Licence2Provider.Licence2Data = rental;
                string expired = rental.Lic2LicenseExpireDate.ToString(Decorator.DateFormatFull);
                Assert.Equal(String.Format(Text("4098"), expired, 10), Message(new ZalmeRel.PTMLicenseForms.PTMLicenseExpired()));

                // Twenty days after expiry the dialog switches to resource 4099, which is
                // formatted with the date alone.
                rental.Lic2LicenseExpireDate = DateTime.Today.AddDays(-20);
                expired = rental.Lic2LicenseExpireDate.ToString(Decorator.DateFormatFull);
                Assert.Equal(String.Format(Text("4099"), expired), Message(new ZalmeRel.PTMLicenseForms.PTMLicenseExpired()));
            }
            finally
            {
                Licence2Provider.Licence2Data = stored;
            }
        }

        [Fact]
        public void SettingsAreSavedThroughTheProviderAndReadBackAtTheNextStart()
        {
            // The settings dialog is given a session portfolio. The default portfolio row is
            // loaded and set on the session singleton, which is reached through its non-public
            // SessionInstance property.
            DatabaseFixture.UseCurrentDatabase();
            DataTable portfolio = new PTMDBAccess().TableDataLoad(PTMDBTables.Portfolio, new PTMDBParameterSimple("DefaultP", true), false);
            object session = typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
            ((PTMCSession)session).Portfolio = new PTMCPortfolio(portfolio.Rows[0]);

            ZalmeRel.ALVORIAEntityForms.FormDialogSettings dialog = new ZalmeRel.ALVORIAEntityForms.FormDialogSettings();
            dialog.Show();
            Find<DevExpress.XtraEditors.CheckEdit>(dialog, "checkEditUseProxy").Checked = true;
            Find<DevExpress.XtraEditors.TextEdit>(dialog, "textEditProxyServer").Text = "127.0.0.1";
            Find<DevExpress.XtraEditors.SpinEdit>(dialog, "spinEditProxyPort").Value = 8080;
            Find<DevExpress.XtraEditors.CheckEdit>(dialog, "checkEditAutoUpdate").Checked = false;
            Find<DevExpress.XtraEditors.CheckEdit>(dialog, "checkEditEquityYield").Checked = false;
            // SettingsSave is private and returns bool, and the save must report true.
            Assert.True((bool)dialog.GetType().GetMethod("SettingsSave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null));
            dialog.Dispose();

            // The next start reads the settings file again.
            typeof(PTMCSettingsProvider).GetField("m_bInitiated", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            // With m_bInitiated cleared, this read reloads from the file instead of returning the
            // cached object, so the asserts check what was written and not what is held in memory.
            PTMCSettings settings = PTMCSettingsProvider.Settings;
            Assert.True(settings.useProxy);
            Assert.Equal("127.0.0.1", settings.ProxyServer);
            Assert.Equal(8080, settings.ProxyPort);
            Assert.False(settings.AutoCheckForUpdatesOnStartup);
            Assert.False(settings.EquityYieldUsePurchasePrice);

            // The three switches are written the other way and saved, so later runs don't start
            // with the proxy on or update checks off.
            settings.useProxy = false;
            settings.AutoCheckForUpdatesOnStartup = true;
            settings.EquityYieldUsePurchasePrice = true;
            PTMCSettingsProvider.SettingsSave();
        }
    }
}

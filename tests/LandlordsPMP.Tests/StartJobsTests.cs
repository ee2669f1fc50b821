/*
 * Drives FormMain's private start-up code by reflection: the licence check DVLic, the Load that
 * builds the bar menus, and the side-bar handler that opens MDI child forms. DVLic and Load open
 * modal dialogs, so each call runs under a DialogCloser. Its UI-thread timer answers those dialogs
 * and records, in order, their type names and any message-box texts for the assertions. Licence
 * state lives in three places: the registry value ld under the package's key for the current user,
 * Licence2Provider's cached data, and the settings' last-run date. WithFreshLicence and the
 * finally blocks put each of them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;
using DevExpress.XtraBars;
using Microsoft.Win32;
using Xunit;
using ZalmeRel.ALVORIAEntityForms;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// The start's rules, driven through FormMain's own code: the licence check DVLic, the menus
    /// FormMain_Load builds, and the one-form-at-a-time rule of the side bar.
    /// </summary>
    [Collection("Database")]
    public class StartJobsTests
    {
        /// <summary>
        /// Instance members, with public ones left out; this is how the private FormMain handlers
        /// and the dialogs' private fields are reached.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        // Answers the modal dialogs FormMain opens, from a timer on the UI thread: the trial
        // dialogs by their button, any other dialog or message box with Cancel. Keeps their types.
        sealed class DialogCloser : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread and keeps ticking inside the message
            /// loop that ShowDialog runs. That is what lets it reach a modal dialog opened by the
            /// code being called.
            /// </summary>
            readonly Timer m_Timer = new Timer { Interval = 200 };
            /// <summary>
            /// Forms already handled. A dialog that is still open on the next tick is skipped
            /// rather than answered twice.
            /// </summary>
            readonly HashSet<Form> m_Seen = new HashSet<Form>();
            /// <summary>
            /// Type names of the handled dialogs in the order seen. For a message box, every
            /// non-null private string field of it follows its name.
            /// </summary>
            public readonly List<string> Shown = new List<string>();

            public DialogCloser(string trialButton)
            {
                m_Timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Only visible modal forms count, so FormMain itself and any hidden form
                        // are passed over.
                        if (!f.Visible || !f.Modal || m_Seen.Contains(f)) continue;
                        m_Seen.Add(f);
                        Shown.Add(f.GetType().Name);
                        if (f.GetType().Name.Contains("MessageBox"))
                            foreach (FieldInfo fi in f.GetType().GetFields(Private))
                                if (fi.FieldType == typeof(string) && fi.GetValue(f) != null) Shown.Add((string)fi.GetValue(f));
                        // The trial button is looked up by name. A trial dialog with exactly one
                        // match is clicked, and every other modal form is cancelled.
                        Control[] button = f.Controls.Find(trialButton, true);
                        // The click is posted with BeginInvoke so it runs after this tick returns.
                        // When Register is clicked it opens a further modal form, and a later tick
                        // cancels that one.
                        if (f.GetType().Name.StartsWith("PTMLicenseTrial") && button.Length == 1)
                            f.BeginInvoke((MethodInvoker)delegate { ((Button)button[0]).PerformClick(); });
                        else
                            f.DialogResult = DialogResult.Cancel;
                        // At most one form is handled per tick. The next one is picked up on the
                        // following tick, 200 ms later.
                        return;
                    }
                };
                m_Timer.Start();
            }

            /// <summary>
            /// Disposing stops the timer, so dialogs opened after that are not answered.
            /// </summary>
            public void Dispose() { m_Timer.Dispose(); }
        }

        public StartJobsTests()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
        }

        static object Static(Type type, string property)
        {
            // Only non-public static properties match these flags. A public one isn't found, and
            // the call then fails with NullReferenceException.
            return type.GetProperty(property, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
        }

        static object Call(FormMain form, string method, params object[] args)
        {
            // Parameter types come from the arguments' runtime types, so no argument may be null,
            // and the overload is picked by those types.
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            return form.GetType().GetMethod(method, Private, null, types, null).Invoke(form, args);
        }

        static void SideBar(FormMain form, string tag)
        {
            // Calls the side-bar handler as if the bar had raised it, with FormMain as the sender
            // and the tag choosing the entry.
            Call(form, "UISideBar1_SideBarEvent", form, new PTMEControlEventArgs(tag));
        }

        static RegistryKey LicenceKey()
        {
            // The key name carries the current package type, so each package keeps its own licence
            // record. CreateSubKey opens the key and creates it if it is absent.
            return Registry.CurrentUser.CreateSubKey(@"Software\PSTMv" + PTMLicensePackageType.PTMCurrentPackageType);
        }

        // Runs the test on a fresh install's licence record: none stored, so the provider writes
        // its first one. The stored record and the last-run date are given back afterwards.
        static void WithFreshLicence(Action test)
        {
            object stored;
            // The raw ld value is kept as it was read, so the same object can be written back.
            using (RegistryKey key = LicenceKey()) stored = key.GetValue("ld");
            DateTime lastRun = PTMCSettingsProvider.Settings.LicenseLastDateRunning;
            try
            {
                // Deleting ld and clearing the cached data makes the next Licence2Data read behave
                // as it would on a fresh install.
                if (stored != null)
                    using (RegistryKey key = LicenceKey()) key.DeleteValue("ld");
                Licence2Provider.Licence2Data = null;
                test();
            }
            finally
            {
                // The stored record is written back and the cache is cleared again, so the next
                // reader loads the record from the registry.
                if (stored != null)
                    using (RegistryKey key = LicenceKey()) key.SetValue("ld", stored);
                Licence2Provider.Licence2Data = null;
                PTMCSettingsProvider.Settings.LicenseLastDateRunning = lastRun;
            }
        }

        [Fact]
        public void FreshInstallRefusesAndTakesTheTrialExpiredPath()
        {
            WithFreshLicence(delegate
            {
                // This is the first read since the reset, and the next line checks that it wrote
                // an ld value.
                Assert.False(Licence2Provider.Licence2Data.Lic2IsRegistered);
                using (RegistryKey key = LicenceKey()) Assert.NotNull(key.GetValue("ld"));

                using (FormMain form = new FormMain())
                {
                    using (DialogCloser closer = new DialogCloser("simpleButtonCancel"))
                    {
                        // With Cancel on the trial-expired dialog, DVLic(true) returns false after
                        // showing that dialog and nothing else.
                        Assert.False((bool)Call(form, "DVLic", true));
                        Assert.Equal(new[] { "PTMLicenseTrialExpired" }, closer.Shown.ToArray());
                    }
                    // Register on the dialog opens the registration form; the check still refuses.
                    using (DialogCloser closer = new DialogCloser("simpleButtonOk"))
                    {
                        Assert.False((bool)Call(form, "DVLic", true));
                        Assert.Equal(new[] { "PTMLicenseTrialExpired", "PTMLicense2" }, closer.Shown.ToArray());
                    }
                    // An entry guarded by DVLic opens nothing.
                    using (DialogCloser closer = new DialogCloser("simpleButtonCancel"))
                    {
                        // Taking the side-bar path shows the same single trial-expired dialog that
                        // a direct DVLic call shows.
                        SideBar(form, "1006");
                        Assert.Equal(new[] { "PTMLicenseTrialExpired" }, closer.Shown.ToArray());
                        Assert.Empty(form.MdiChildren);
                    }
                }
            });
        }

        [Fact]
        public void ClockSetBackBeforeTheLastRunCountsAsExpired()
        {
            DateTime lastRun = PTMCSettingsProvider.Settings.LicenseLastDateRunning;
            try
            {
                // This trial is unregistered and has twenty days left, so only the clock rule can
                // refuse it.
                Licence2Params trial = new Licence2Params();
                trial.Lic2TrialEndDate = DateTime.Now.AddDays(20);
                Licence2Provider.Licence2Data = trial;

                using (FormMain form = new FormMain())
                {
                    // A last run two days ahead of now means the clock is behind the recorded run.
                    // DVLic(false) refuses and shows the trial-expired dialog despite the days
                    // left.
                    PTMCSettingsProvider.Settings.LicenseLastDateRunning = DateTime.Now.AddDays(2);
                    using (DialogCloser closer = new DialogCloser("simpleButtonCancel"))
                    {
                        Assert.False((bool)Call(form, "DVLic", false));
                        Assert.Equal(new[] { "PTMLicenseTrialExpired" }, closer.Shown.ToArray());
                    }

                    // The same trial with the clock after the last run goes on and stamps the run.
                    PTMCSettingsProvider.Settings.LicenseLastDateRunning = DateTime.Now.AddDays(-1);
                    using (DialogCloser closer = new DialogCloser("simpleButtonCancel"))
                    {
                        // A running trial with the clock after the last run passes without showing
                        // any dialog.
                        Assert.True((bool)Call(form, "DVLic", false));
                        Assert.Empty(closer.Shown);
                    }
                    // DVLic stamps the last-run date with the current time, checked here to within
                    // a minute.
                    Assert.True((DateTime.Now - PTMCSettingsProvider.Settings.LicenseLastDateRunning).TotalMinutes < 1);
                }
            }
            finally
            {
                // Clearing the cache makes later readers reload the stored licence instead of
                // keeping this trial.
                Licence2Provider.Licence2Data = null;
                PTMCSettingsProvider.Settings.LicenseLastDateRunning = lastRun;
            }
        }

        // FormMain shown as Main runs it: its Load opens the database, runs the licence check
        // (the trial-expired dialog is closed) and builds the menus. The session's main form is
        // given back when the test ends, as later jobs own their dialogs by it.
        static void WithMainForm(Action<FormMain, List<string>> test)
        {
            PTMCSession session = (PTMCSession)Static(typeof(PTMCSession), "SessionInstance");
            Form before = session.MainForm;
            List<string> shown = new List<string>();
            try
            {
                WithFreshLicence(delegate
                {
                    // The form is disposed inside WithFreshLicence, so the licence record is
                    // restored only after FormMain is gone, and the session's main form after
                    // that.
                    using (FormMain form = StartMainForm(shown)) test(form, shown);
                });
            }
            finally
            {
                session.MainForm = before;
            }
        }

        static FormMain StartMainForm(List<string> shown)
        {
            // Load opens the database, so the fixture's current database is selected first.
            DatabaseFixture.UseCurrentDatabase();
            FormMain form = new FormMain();
            using (DialogCloser closer = new DialogCloser("simpleButtonCancel"))
            {
                // Show raises Load synchronously, and the closer's timer answers the modal licence
                // dialog shown inside it. DoEvents then processes the messages still queued.
                form.Show();
                Application.DoEvents();
                // The recorded names are copied out before the closer is disposed.
                shown.AddRange(closer.Shown);
            }
            return form;
        }

        [Fact]
        public void MainFormBuildsTheMenusTheCodeLists()
        {
            WithMainForm(delegate (FormMain form, List<string> shown)
            {
                // During start only the trial-expired dialog appears, because the licence was
                // reset.
                Assert.Equal(new[] { "PTMLicenseTrialExpired" }, shown.ToArray());

                PTMCSession session = (PTMCSession)Static(typeof(PTMCSession), "SessionInstance");
                // The help menu depends on the package type and on whether the registered database
                // file exists in the application root folder. The three strings are those three
                // cases.
                bool withLite = File.Exists(Path.Combine(session.ApplicationRootFolder, session.DataBaseFileNameReg));
                string help = PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_LITE
                    ? "3041 3043 1226 1231 1237 3042" : withLite ? "3041 3043 1226 1231 1238 3042" : "3041 3043 1226 1231 3042";
                // Each pair is the resource id of a menu's caption and the tags of its items, in
                // order. The asterisk stands for the MDI children list item, which has no tag.
                string[][] expected = {
                    new[] { "3020", "3023 3024 3022" }, new[] { "3090", "3091" }, new[] { "3000", "3001 3002" },
                    new[] { "3070", "3072" }, new[] { "3010", "3015" }, new[] { "3080", "3081 3082" },
                    new[] { "3060", "3061 3062 3063 *" }, new[] { "3040", help } };

                // The menus are read from the first bar's persisted links, so adding or removing a
                // top-level menu changes the count and fails the check.
                BarManager manager = (BarManager)form.GetType().GetField("m_barManager", Private).GetValue(form);
                LinksInfo menus = manager.Bars[0].LinksPersistInfo;
                Assert.Equal(expected.Length, menus.Count);
                for (int i = 0; i < expected.Length; i++)
                {
                    BarSubItem menu = (BarSubItem)menus[i].Item;
                    // Captions are compared with the raw resource text, not the formatted one.
                    Assert.Equal(((PTMGUIDecorator)Static(typeof(PTMGUIDecorator), "Instance")).GetResourceDef(expected[i][0]).resourceText, menu.Caption);
                    List<string> tags = new List<string>();
                    foreach (LinkPersistInfo link in menu.LinksPersistInfo)
                        tags.Add(link.Item is BarMdiChildrenListItem ? "*" : (string)link.Item.Tag);
                    // The tags are joined with spaces so that the whole item order is compared at
                    // once.
                    Assert.Equal(expected[i][1], String.Join(" ", tags.ToArray()));
                }
            });
        }

        [Fact]
        public void AnOpenFormIsBroughtToTheFrontInsteadOfOpeningASecond()
        {
            WithMainForm(delegate (FormMain form, List<string> shown)
            {
                // Tag 1007 opens a FormMainSupport as the only MDI child.
                SideBar(form, "1007");
                Assert.Single(form.MdiChildren);
                Form support = form.MdiChildren[0];
                Assert.IsType<FormMainSupport>(support);
                // The child is minimized first, so the next check can be seen to maximize it.
                support.WindowState = FormWindowState.Minimized;

                // ChecksIfThisFormsIsOpened takes the full type name. For an open child it
                // maximizes the form and returns true.
                Assert.True((bool)Call(form, "ChecksIfThisFormsIsOpened", typeof(FormMainSupport).ToString()));
                Assert.Equal(FormWindowState.Maximized, support.WindowState);
                // A type that has no open child gives false.
                Assert.False((bool)Call(form, "ChecksIfThisFormsIsOpened", typeof(FormMainTenant).ToString()));

                // A second click on the same entry leaves a single child, and that existing form
                // becomes the active one.
                SideBar(form, "1007");
                Assert.Single(form.MdiChildren);
                Assert.Same(support, form.MdiChildren[0]);
                Assert.Same(support, form.ActiveMdiChild);
            });
        }
    }
}

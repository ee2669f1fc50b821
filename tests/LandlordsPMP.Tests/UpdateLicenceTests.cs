/*
 * Runs the program's update dialog, its background update check, the package match at start and
 * its licence requests against a local server that answers both the update and the licence hosts,
 * because the program's proxy settings point at the server's loopback port. Field initialisers
 * save the global settings and licence values first. The constructor then rebuilds a fresh
 * database, starts the server and sets the application version from the database version, and
 * Dispose puts all of these back. PublishUpdate writes the package and the update file the program
 * will ask for. Tests click named buttons and read labels, with MessageAnswerer closing any
 * message box a click raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using UpdateServer;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// Update check and download (U1, U2), the update-package match at start (S2) and the licence
    /// requests (S5), through the program's own classes, against the stand-in server on a free
    /// loopback port reached through the program's proxy settings.
    /// </summary>
    [Collection("Database")]
    public class UpdateLicenceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, which
        /// Dispose deletes with everything in it.
        /// </summary>
        readonly string m_folder = Path.Combine(Path.GetTempPath(), "lpm_updates_" + Guid.NewGuid().ToString("N"));
        readonly StandInServer m_server;
        /// <summary>
        /// Field initialisers run before the constructor body, so these hold the values from before
        /// UseProxy and the version change, ready for Dispose to write back.
        /// </summary>
        readonly bool m_useProxy = PTMCSettingsProvider.Settings.useProxy;
        readonly string m_proxyServer = PTMCSettingsProvider.Settings.ProxyServer;
        readonly int m_proxyPort = PTMCSettingsProvider.Settings.ProxyPort;
        readonly decimal m_appVersion = PTMCSettingsProvider.Settings.ApplicationVersion;
        readonly string m_mail = Licence2Provider.Licence2Data.Lic2MailAddress;
        readonly string m_serial = Licence2Provider.Licence2Data.Lic2SerialNumber;

        public UpdateLicenceTests()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            // the database as the program leaves it at start: fresh, brought up by the patch chain
            DatabaseFixture.UseFreshDatabase();
            // Resets the non-public static DBVersion to -1 before the patch chain runs, so the
            // version read later comes from this run.
            typeof(PTMCSession).GetProperty("DBVersion", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -1m, null);
            new AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater.ALVORIAPatchBase().ApplyAllPatches();
            Directory.CreateDirectory(m_folder);
            m_server = new StandInServer(m_folder);
            // Port 0 lets the listener take any free port; the one actually bound is read back
            // from m_server.Port.
            m_server.Start(0);
            // The program's requests to the update and licence hosts go through this proxy, so
            // they reach the server, which logs each one with its full URL in Requests.
            UseProxy(m_server.Port);
            // Only the whole part is kept: a database version of 3.27 gives 3, which PublishUpdate
            // turns into the 0003 in the update file's name.
            PTMCSettingsProvider.Settings.ApplicationVersion = Math.Floor(DBVersion);
        }

        public void Dispose()
        {
            // The server is stopped first so no request arrives while settings are being restored.
            m_server.Stop();
            PTMCSettingsProvider.Settings.useProxy = m_useProxy;
            PTMCSettingsProvider.Settings.ProxyServer = m_proxyServer;
            PTMCSettingsProvider.Settings.ProxyPort = m_proxyPort;
            PTMCSettingsProvider.Settings.ApplicationVersion = m_appVersion;
            Licence2Provider.Licence2Data.Lic2MailAddress = m_mail;
            Licence2Provider.Licence2Data.Lic2SerialNumber = m_serial;
            // Saves the restored mail address and serial, so a later test or run starts from the
            // saved licence data.
            Licence2Provider.LicDataSave();
            // Clears any release a background check kept and the dialog-opened flag, so the next
            // test's dialog starts with nothing found.
            Session.AutoUpdateParameters = new ALVORIAAutoUpdateParameters();
            Session.AutoUpdateFormOpened = false;
            Directory.Delete(m_folder, true);
        }

        static void UseProxy(int port)
        {
            // Tests call this again with ClosedPort() to make every request fail to connect.
            PTMCSettingsProvider.Settings.useProxy = true;
            PTMCSettingsProvider.Settings.ProxyServer = "127.0.0.1";
            PTMCSettingsProvider.Settings.ProxyPort = port;
        }

        static int ClosedPort()
        {
            // Binding to port 0 gets a free port number; stopping the listener at once leaves
            // nothing listening there, so connections to it are refused.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static PTMCSession Session
        {
            // Read through reflection on every call, so it always returns the current session
            // instance.
            get { return (PTMCSession)typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null); }
        }

        static decimal DBVersion
        {
            get { return (decimal)typeof(PTMCSession).GetProperty("DBVersion", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null); }
        }

        static PTMGUIDecorator Decorator
        {
            // Both Public and NonPublic are given, so the static Instance property is found
            // whatever its visibility.
            get { return (PTMGUIDecorator)typeof(PTMGUIDecorator).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null); }
        }

        static string Text(string id)
        {
            // Tests compare against the program's own resource text, not a copied string, so the
            // program's wording can change without breaking them.
            return Decorator.GetResourceDef(id).resourceText;
        }

        static T Find<T>(Control form, string name) where T : Control
        {
            // The search includes nested child controls and takes the first match. No match throws
            // IndexOutOfRangeException, and a control of another type throws InvalidCastException.
            return (T)form.Controls.Find(name, true)[0];
        }

        static bool IsPro
        {
            get { return PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO; }
        }

        // The update file the code asks for (landlords_update_{pro|reg}_NNNN.xml) and the package it names.
        byte[] PublishUpdate(decimal version, int size)
        {
            // The edition token and the prefix below both follow the current licence package type,
            // so the file names match what this edition asks for.
            string edition = IsPro ? "pro" : "reg";
            string package = (IsPro ? PTMUpdatePackageType.RegularUpdates.UpdateFilePrefixProVersion : PTMUpdatePackageType.RegularUpdates.UpdateFilePrefixLiteVersion) + "test.exe";
            byte[] bytes = new byte[size];
            // The generator is seeded with the size, so the content is the same on every run; the
            // returned array is what U1 compares with the downloaded file.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(m_folder, package), bytes);
            // With ApplicationVersion 3 and a regular licence this is
            // landlords_update_reg_0003.xml. ApplicationVersion was floored in the constructor, so
            // Convert.ToInt32 has nothing to round.
            string xml = Path.Combine(m_folder, string.Format("landlords_update_{0}_{1:0000}.xml", edition, Convert.ToInt32(PTMCSettingsProvider.Settings.ApplicationVersion)));
            // The download URL points at the update host, so the package request also goes through
            // the proxy and is answered from m_folder by the package's file name.
            StandInServer.WriteUpdateFile(xml, version, new DateTime(2026, 12, 1), "http://updates.example/autoupdate/" + package, package, size);
            return bytes;
        }

        // Answers the message boxes a job raises (OK/Yes) and keeps their texts.
        sealed class MessageAnswerer : IDisposable
        {
            /// <summary>
            /// This is a Windows Forms timer, so it ticks on the UI thread whenever messages are
            /// pumped. A modal message box pumps messages, so ticks still run while the click that
            /// opened the box is blocked.
            /// </summary>
            readonly Timer m_timer = new Timer { Interval = 200 };
            public readonly List<string> Messages = new List<string>();

            public MessageAnswerer()
            {
                m_timer.Tick += delegate
                {
                    // ToList copies the matches, so closing a box does not change OpenForms while
                    // it is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        // Every non-null private string field is kept, which takes the caption as
                        // well as the message; S5 tests therefore leave out the application title.
                        foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                            if (fi.FieldType == typeof(string) && fi.GetValue(f) != null) Messages.Add((string)fi.GetValue(f));
                        // Setting DialogResult on a modal box closes it, and the caller gets Yes
                        // whether the box asked OK or Yes.
                        f.DialogResult = DialogResult.Yes;
                    }
                };
                m_timer.Start();
            }

            /// <summary>
            /// Once disposed, boxes are no longer answered, so the using blocks cover only the
            /// clicks that may raise them.
            /// </summary>
            public void Dispose() { m_timer.Dispose(); }
        }

        static Form OpenAutoUpdate()
        {
            // Clears the flag left by an earlier dialog before a new one is built.
            Session.AutoUpdateFormOpened = false;
            Form form = new ZalmeRel.PTMUpdateForms.FormAutoUpdate();
            // Shown without blocking, so the test can click and read its controls.
            form.Show();
            return form;
        }

        [Fact]
        public void U1_CheckFindsTheNewerVersionAndDownloadsThePackageItNames()
        {
            byte[] package = PublishUpdate(DBVersion + 0.01m, 20000);
            Form form = OpenAutoUpdate();
            try
            {
                // The label is read straight after the click, so the check has finished by the
                // time PerformClick returns.
                Find<Button>(form, "simpleButton4").PerformClick();
                Assert.Equal(Text("1225"), Find<Label>(form, "label2").Text);
                Button download = Find<Button>(form, "simpleButton1");
                Assert.True(download.Enabled);

                using (MessageAnswerer answers = new MessageAnswerer())
                    download.PerformClick();
                // The updater's private field gives the path it chose for the saved package.
                ALVORIAAutoUpdate updater = (ALVORIAAutoUpdate)typeof(ZalmeRel.PTMUpdateForms.FormAutoUpdate).GetField("m_updater", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                string saved = updater.UpdateParamters.Filename;
                Assert.Equal(package, File.ReadAllBytes(saved));
                File.Delete(saved);
                Assert.Equal(Text("1228"), Find<Label>(form, "label3").Text);
                // The first request fetched the update file and the second the package by the
                // saved name, which shows the saved name is the one in the update file.
                Assert.Contains(m_server.Requests, r => r.StartsWith("GET http://updates.example/autoupdate/landlords_update_"));
                Assert.Contains(m_server.Requests, r => r.EndsWith("/autoupdate/" + Path.GetFileName(saved)));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void U1_AbortStopsTheDownloadAndRemovesThePartFile()
        {
            // At 4,000,000 bytes the download lasts long enough to abort while it is running.
            PublishUpdate(DBVersion + 0.01m, 4000000);
            Form form = OpenAutoUpdate();
            try
            {
                Find<Button>(form, "simpleButton4").PerformClick();
                Button abort = Find<Button>(form, "simpleButton2");
                Timer timer = new Timer { Interval = 50 };
                // Abort is clicked as soon as it becomes enabled, once the download has started;
                // the timer stops first, so only one click is made.
                timer.Tick += delegate { if (abort.Enabled) { timer.Stop(); abort.PerformClick(); } };
                timer.Start();
                // This click blocks until the download ends. The abort can only happen because the
                // timer still ticks meanwhile.
                Find<Button>(form, "simpleButton1").PerformClick();
                timer.Dispose();
                ALVORIAAutoUpdate updater = (ALVORIAAutoUpdate)typeof(ZalmeRel.PTMUpdateForms.FormAutoUpdate).GetField("m_updater", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.False(File.Exists(updater.UpdateParamters.Filename));
                Assert.Equal(Text("1229"), Find<Label>(form, "label3").Text);
                // After an abort the download button is enabled again, so the download can be
                // retried.
                Assert.True(Find<Button>(form, "simpleButton1").Enabled);
            }
            finally { form.Dispose(); }
        }

        [Theory]
        [InlineData(-0.01, false)]
        [InlineData(0, false)]
        [InlineData(0.0001, true)]
        public void U1_OnlyAHigherVersionThanTheDatabaseCountsAsNewer(double offset, bool newer)
        {
            // The offsets cover a lower, an equal and a slightly higher version. The equal case
            // finding nothing shows a release must be strictly higher, and the 0.0001 case shows
            // the comparison sees the fourth decimal place.
            PublishUpdate(DBVersion + (decimal)offset, 100);
            Form form = OpenAutoUpdate();
            try
            {
                Find<Button>(form, "simpleButton4").PerformClick();
                Assert.Equal(newer, Find<Button>(form, "simpleButton1").Enabled);
                Assert.Equal(Text(newer ? "1225" : "1224"), Find<Label>(form, "label2").Text);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void U1_WithTheServerDownTheCheckFindsNoUpdate()
        {
            // The release is a whole version higher, so only the failed connection can explain why
            // nothing is found.
            PublishUpdate(DBVersion + 1, 100);
            UseProxy(ClosedPort());
            Form form = OpenAutoUpdate();
            try
            {
                // nothing fetched yet: nothing to download
                Assert.False(Find<Button>(form, "simpleButton1").Enabled);
                Find<Button>(form, "simpleButton4").PerformClick();
                Assert.False(Find<Button>(form, "simpleButton1").Enabled);
                Assert.Equal(Text("1224"), Find<Label>(form, "label2").Text);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void U2_BackgroundCheckKeepsTheNewerReleaseForTheUpdateDialog()
        {
            decimal version = DBVersion + 0.02m;
            PublishUpdate(version, 300);
            // The result is read right after this call, so CheckForUpdatesAsync has stored the
            // release in the session before returning.
            ALVORIAAutoUpdateAsync.CheckForUpdatesAsync();
            Assert.Equal(version, Session.AutoUpdateParameters.VersionNumber);
            Assert.Equal(300, Session.AutoUpdateParameters.FileSize);

            Form form = OpenAutoUpdate();
            try
            {
                // No check is clicked: the dialog enables download from the release the background
                // check kept.
                Assert.True(Find<Button>(form, "simpleButton1").Enabled);
                Assert.Equal(Text("1225"), Find<Label>(form, "label2").Text);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void S2_OnlyAPackageWithTheEditionsPrefixIsTakenAtStart()
        {
            string dir = Application.StartupPath;
            string manager = Path.Combine(dir, "PTMUpdateManager.exe"), temp = Path.Combine(dir, "PTMUpdateMan_tmp.exe");
            // None of these names starts with this edition's prefix. The x-prefixed one shows the
            // prefix must come first, and the last one carries the other edition's prefix.
            string[] others = { "cr_lptm_pro_1.exe", "cr_lptm_reg_1.exe", "x" + PTMUpdatePackageType.RegularUpdates.UpdateFilePrefixProVersion + "1.exe",
                                (IsPro ? PTMUpdatePackageType.RegularUpdates.UpdateFilePrefixLiteVersion : PTMUpdatePackageType.RegularUpdates.UpdateFilePrefixProVersion) + "1.exe" };
            // The manager executable is deleted afterwards only if this test created it.
            bool managerWasThere = File.Exists(manager);
            try
            {
                if (!managerWasThere) File.WriteAllText(manager, "");
                File.WriteAllText(temp, "");
                foreach (string f in others) File.WriteAllText(Path.Combine(dir, f), "");
                MethodInfo check = typeof(ZalmeRel.ALVORIAEntityForms.FormMain).GetMethod("CheckForNewUpdates", BindingFlags.Static | BindingFlags.NonPublic);
                // With no matching package the method returns false, and it still removes the
                // temporary manager copy.
                Assert.False((bool)check.Invoke(null, new object[] { PTMUpdatePackageType.RegularUpdates }));
                Assert.False(File.Exists(temp));
            }
            finally
            {
                if (!managerWasThere) File.Delete(manager);
                foreach (string f in others) File.Delete(Path.Combine(dir, f));
            }
        }

        [Fact]
        public void S5_LicenceMailRequestIsRefusedAsUnknown()
        {
            Licence2Processor l2p = new Licence2Processor();
            // 6020 is the code the server sends back and the method returns unchanged.
            Assert.Equal("6020", l2p.LicDataMailToCustomer("landlord@mail.example", "sn-1234"));
            Assert.Contains(m_server.Requests, r => r == "GET http://licensing.example/lpm_licensing/ps_remote.php PS_MAIL_LICENCE");
            Assert.False(Licence2Provider.Licence2Data.Lic2IsRegistered);
        }

        [Fact]
        public void S5_RegisterDialogReportsTheRefusalAndTheServerDown()
        {
            Form form = new ZalmeRel.PTMLicenseForms.PTMLicense2();
            try
            {
                form.Show();
                Find<Control>(form, "textEditMail").Text = "landlord@mail.example";
                Find<Control>(form, "textEditSerial").Text = "SN-1234";
                using (MessageAnswerer answers = new MessageAnswerer())
                {
                    Find<Button>(form, "simpleButtonReqMail").PerformClick();
                    // The refusal text must appear exactly once: filtering it out and comparing
                    // with a one-element array fails on zero or two.
                    Assert.Equal(new[] { Text("6020") }, answers.Messages.Where(m => m == Text("6020")).ToArray());
                    // Marks where the second click's messages begin.
                    int before = answers.Messages.Count;
                    UseProxy(ClosedPort());
                    Find<Button>(form, "simpleButtonReqMail").PerformClick();
                    // The second click, with nothing listening, must raise some other non-empty
                    // text; the refusal and the caption collected from the same box are excluded.
                    Assert.True(answers.Messages.Skip(before).Any(m => m.Length > 0 && m != Text("6020") && m != Decorator.GetApplicationTitle));
                }
                Assert.False(Licence2Provider.Licence2Data.Lic2IsRegistered);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void S5_LicenceSyncAndVersionRecordChangeNothing()
        {
            Licence2Provider.Licence2Data.Lic2SerialNumber = "SN-1234";
            Licence2Processor l2p = new Licence2Processor();
            // Captured before both calls, to show that neither changes the stored server-side
            // data.
            string raw = Licence2Provider.Licence2Data.Lic2RawServerSideString;
            l2p.LicDataSyncWithServer(true);
            l2p.UpdateOnlineSoftwareVersionRecord();
            Assert.Contains(m_server.Requests, r => r.EndsWith("PS_READ_LIC_DATA"));
            Assert.Contains(m_server.Requests, r => r.EndsWith("UPDATE_LIC_SOFTWARE_VER"));
            Assert.Equal(raw, Licence2Provider.Licence2Data.Lic2RawServerSideString);
            Assert.False(Licence2Provider.Licence2Data.Lic2IsRegistered);
        }

        [Fact]
        public void S5_AFileThatIsNotALicenceIsRefused()
        {
            // Written into m_folder, so Dispose removes it.
            string file = Path.Combine(m_folder, "not.plicence");
            File.WriteAllText(file, "this is not a licence");
            Form form = new ZalmeRel.PTMLicenseForms.PTMLicense2();
            try
            {
                form.Show();
                Find<Control>(form, "textEditBrowse").Text = file;
                Button import = Find<Button>(form, "simpleButton1");
                import.Enabled = true;
                using (MessageAnswerer answers = new MessageAnswerer())
                {
                    import.PerformClick();
                    // This message is matched by its English start, not by a resource text.
                    Assert.Contains(answers.Messages, m => m.StartsWith("Registration failed"));
                }
                // The processor also refuses a bare string that is not a licence.
                Assert.False(new Licence2Processor().ImportExternalLicence("zz"));
                Assert.False(Licence2Provider.Licence2Data.Lic2IsRegistered);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void S5_ForgottenPasswordMailNeedsARegisteredLicence()
        {
            using (MessageAnswerer answers = new MessageAnswerer())
            {
                // With no registered licence, the program shows text 5123 and never sends the
                // forgotten-password request.
                new ZalmeRel.PTMBusinessLogic.PTMBLMailPassword().MailPassword(null);
                Assert.Contains(Text("5123"), answers.Messages);
            }
            Assert.DoesNotContain(m_server.Requests, r => r.Contains("forgotten_password"));
        }
    }
}

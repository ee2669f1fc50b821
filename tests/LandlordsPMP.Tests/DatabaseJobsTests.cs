/*
 * Each test runs the program's backup, restore, migration, gallery, reminder and edition classes
 * against the session database beside the running exe. Most tests first reset that file with
 * DatabaseFixture.UseCurrentDatabase, then build the case with the helpers below. Backups are made
 * by copying the live file and editing the copy through OpenAt, and the result is read back the
 * same way. Modal dialogs opened by the code under test are answered by WithAnswers. PTMCSession's
 * shared connection is closed before any file copy of the live database, and the "Database"
 * collection keeps these tests from running in parallel with one another, since they share that
 * file and the settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ICSharpCode.SharpZipLib.Zip;
using ZalmeRel.ALVORIAEntityControls;
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMBusinessLogic;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// Backup, restore, gallery restore, migration, backup reminder and edition switch, run
    /// through the program's own classes on a copy of the current database.
    /// </summary>
    [Collection("Database")]
    public class DatabaseJobsTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so ptm_cfg.xml is put beside the running exe
        /// before each one; ShipBesideExe skips the copy when the exe already runs from the test
        /// folder.
        /// </summary>
        public DatabaseJobsTests()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
        }

        /// <summary>
        /// The session is reached through its non-public static SessionInstance property, read by
        /// reflection as DatabaseFixture.SessionDatabasePath does.
        /// </summary>
        static PTMCSession Session
        {
            get { return (PTMCSession)typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null); }
        }

        static string Root { get { return Session.ApplicationRootFolder; } }

        /// <summary>
        /// Reads a private instance field of the object's own runtime type; a wrong or renamed name
        /// makes GetField return null, and the call then throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Runs the action while answering each modal window it opens: first by the given answer,
        /// else (a message box) with Yes.
        /// </summary>
        static List<Form> WithAnswers(Func<Form, bool> answer, Action action)
        {
            // Every form answered, in order. Tests use it to check that a message was shown.
            List<Form> seen = new List<Form>();
            // A Windows Forms timer ticks through the message loop, and a modal dialog opened
            // inside the action runs its own loop, so ticks keep coming while the action is
            // blocked in ShowDialog.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // OpenForms is copied first, because forms that close while the loop runs would
                // change the collection being enumerated.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    // Each visible modal form is handled once; without the seen list, a form still
                    // closing on a later tick would be answered again.
                    if (!f.Visible || !f.Modal || seen.Contains(f)) continue;
                    seen.Add(f);
                    // Setting DialogResult on a modal form closes it. When the answer delegate
                    // returns true it has dealt with the form itself, for example by clicking its
                    // OK button.
                    if (answer == null || !answer(f)) f.DialogResult = DialogResult.Yes;
                }
            };
            timer.Start();
            // The timer is stopped even when the action throws, so that no later tick answers a
            // dialog belonging to another test.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>The database file at the path, opened the way the restore code opens a backup.</summary>
        static PTMDBAccess OpenAt(string path, out IDisposable connection)
        {
            // The connection type is looked up by name in the assembly that holds PTMDBAccess, and
            // an instance is handed to PTMDBAccess's constructor; if that name is not found,
            // GetType returns null and the next line throws.
            Type type = typeof(PTMDBAccess).Assembly.GetType("System.Data.OleDb.OleDbConnection");
            object c = Activator.CreateInstance(type, String.Format(PTMCSession.DBConnectionString, path));
            type.GetMethod("Open", Type.EmptyTypes).Invoke(c, null);
            // The caller owns the open connection and must dispose it; the returned PTMDBAccess
            // works only while it is open.
            connection = (IDisposable)c;
            return (PTMDBAccess)Activator.CreateInstance(typeof(PTMDBAccess), c);
        }

        static DataTable Load(PTMDBAccess db, string table) { return db.TableDataLoad(table, null, false); }

        static void Save(PTMDBAccess db, DataTable dt, string pk)
        {
            db.TransactionStart();
            db.TableDataSave(dt, pk, null);
            db.TransactionCommit();
        }

        static void AddProperty(string name)
        {
            PTMDBAccess db = new PTMDBAccess();
            DataTable pd = db.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("1", "0"), false);
            DataRow r = pd.NewRow();
            // Every bool column gets false, so the new row holds no nulls in those columns.
            foreach (DataColumn c in pd.Columns) if (c.DataType == typeof(bool)) r[c] = false;
            r["PropertyName"] = name;
            r["PropertyId"] = PTMDBAccess.NewPrimaryKey;
            pd.Rows.Add(r);
            // PropertyDetail rows are saved with "AddressId" as the key name here and in every
            // other PropertyDetail save in these tests.
            Save(db, pd, "AddressId");
        }

        static List<string> PropertyNames(PTMDBAccess db)
        {
            List<string> names = new List<string>();
            foreach (DataRow r in Load(db, "PropertyDetail").Rows) names.Add(r["PropertyName"].ToString());
            // Sorting makes the comparisons below independent of the order in which the table
            // returns rows.
            names.Sort();
            return names;
        }

        static void SetBackupComment(PTMDBAccess db, string comment)
        {
            DataTable v = Load(db, "SysVersion");
            // Only the first SysVersion row is changed; an empty table would throw here.
            v.Rows[0]["VersionBackupComment"] = comment;
            Save(db, v, "VersionId");
        }

        static string BackupComment(PTMDBAccess db) { return Load(db, "SysVersion").Rows[0]["VersionBackupComment"].ToString(); }

        /// <summary>A copy of the live database with the given comment, optionally of the new format (with a Wage table).</summary>
        static string MakeBackup(string comment, bool newFormat)
        {
            // The session's connection is closed before the file is copied, so the copy is taken
            // from a closed database.
            PTMCSession.DbConnectionClose();
            // The "N" format gives 32 hex digits without dashes, so every backup gets a file name
            // of its own in the temp folder.
            string path = Path.Combine(Path.GetTempPath(), "dbjobs_" + Guid.NewGuid().ToString("N") + ".mdb");
            File.Copy(DatabaseFixture.SessionDatabasePath, path, true);
            IDisposable c;
            PTMDBAccess db = OpenAt(path, out c);
            using (c)
            {
                SetBackupComment(db, comment);
                // The Wage table is created in the copy only; the restore tests then expect this
                // file to be migrated rather than copied back.
                if (newFormat) db.PTMDBExecuteFreeSQL("CREATE TABLE Wage (WageId TEXT(16) NOT NULL PRIMARY KEY)");
            }
            // The connection is already disposed by this point, so the restore code can open the
            // file.
            return path;
        }

        static void RenameAllProperties(string name)
        {
            PTMDBAccess db = new PTMDBAccess();
            DataTable pd = Load(db, "PropertyDetail");
            // With two properties, this gives "changed 1" and "changed 2", so names that come back
            // after a restore show which data won.
            for (int i = 0; i < pd.Rows.Count; i++) pd.Rows[i]["PropertyName"] = name + " " + (i + 1);
            Save(db, pd, "AddressId");
        }

        [Fact]
        public void BackupCopiesTheDatabaseWithItsCommentAndZipsTheGallery()
        {
            DatabaseFixture.UseCurrentDatabase();
            AddProperty("1 High Street");
            string gallery = Root + @"\gallery";
            Directory.CreateDirectory(gallery);
            File.WriteAllText(gallery + @"\front.jpg", "picture");
            string folder = Path.Combine(Path.GetTempPath(), "dbjobs_backups");
            Directory.CreateDirectory(folder);
            PTMCSettingsProvider.Settings.DatabaseBackupPath = folder;
            // Gallery zips left by earlier runs are deleted, so that Assert.Single counts only the
            // one made here.
            foreach (string z in Directory.GetFiles(Environment.CurrentDirectory, "backup_*.gallery")) File.Delete(z);

            string backupFile = null;
            bool done = false;
            WithAnswers(delegate (Form f)
            {
                FormDialogBackupComment d = f as FormDialogBackupComment;
                if (d == null) return false;
                ((Control)Field(d, "memoEditComment")).Text = "Before the spring clean";
                ((DevExpress.XtraEditors.CheckEdit)Field(d, "checkEditGallery")).Checked = true;
                // The path is read from the dialog before OK is clicked, because it is the only
                // place this test learns where the backup went.
                backupFile = d.DatabaseBackupPath;
                ((Button)Field(d, "simpleButtonOk")).PerformClick();
                return true;
            }, delegate { done = new ALVORIAUtilsDBBackupRestore().DatabaseBackup(); });

            Assert.True(done);
            Assert.StartsWith(folder, backupFile);
            IDisposable c;
            PTMDBAccess backup = OpenAt(backupFile, out c);
            using (c)
            {
                Assert.Equal("Before the spring clean", BackupComment(backup));
                Assert.IsType<DateTime>(Load(backup, "SysVersion").Rows[0]["VersionBackupDate"]);
                Assert.Equal(new List<string> { "1 High Street" }, PropertyNames(backup));
            }
            // The live database's own row still has no backup date: the stamp goes only into the
            // copy.
            Assert.Equal(DBNull.Value, Load(new PTMDBAccess(), "SysVersion").Rows[0]["VersionBackupDate"]);
            string[] zips = Directory.GetFiles(Environment.CurrentDirectory, "backup_*.gallery");
            Assert.Single(zips);
            List<string> entries = new List<string>();
            using (ZipFile zip = new ZipFile(zips[0]))
                foreach (ZipEntry e in zip) entries.Add(Path.GetFileName(e.Name.Replace('\\', '/')));
            Assert.Contains("front.jpg", entries);
            File.Delete(zips[0]);
        }

        [Fact]
        public void RestoreOfAnOldFormatBackupCopiesTheWholeFileBack()
        {
            DatabaseFixture.UseCurrentDatabase();
            AddProperty("1 High Street");
            AddProperty("2 Mill Lane");
            string backup = MakeBackup("from the backup", false);
            RenameAllProperties("changed");
            SetBackupComment(new PTMDBAccess(), "live");

            // An old-format backup replaces the whole file, so its version row comes back too: the
            // comment reads "from the backup", not "live".
            Assert.True(new ALVORIAUtilsDBBackupRestore().DatabaseRestore(backup));

            PTMDBAccess db = new PTMDBAccess();
            Assert.Equal(new List<string> { "1 High Street", "2 Mill Lane" }, PropertyNames(db));
            Assert.Equal("from the backup", BackupComment(db));
        }

        [Fact]
        public void RestoreOfANewFormatBackupMigratesItsDataIntoTheCurrentDatabase()
        {
            DatabaseFixture.UseCurrentDatabase();
            AddProperty("1 High Street");
            AddProperty("2 Mill Lane");
            string backup = MakeBackup("from the backup", true);
            RenameAllProperties("changed");
            SetBackupComment(new PTMDBAccess(), "live");

            // The same setup as the old-format test, but with a Wage table in the backup: the
            // property rows come back while the version row does not.
            Assert.True(new ALVORIAUtilsDBBackupRestore().DatabaseRestore(backup));

            PTMDBAccess db = new PTMDBAccess();
            Assert.Equal(new List<string> { "1 High Street", "2 Mill Lane" }, PropertyNames(db));
            // the current database keeps its own version row
            Assert.Equal("live", BackupComment(db));
        }

        [Fact]
        public void RestoreRefusesAMissingChoiceAndAFileThatIsNoDatabase()
        {
            DatabaseFixture.UseCurrentDatabase();
            AddProperty("1 High Street");
            string notes = Path.Combine(Path.GetTempPath(), "dbjobs_notes.mdb");
            File.WriteAllText(notes, "just some notes, not a database");

            // This call is made outside WithAnswers, so it must return without opening a dialog,
            // or the test would hang.
            Assert.False(new ALVORIAUtilsDBBackupRestore().DatabaseRestore(""));
            bool restored = true;
            List<Form> shown = WithAnswers(null, delegate { restored = new ALVORIAUtilsDBBackupRestore().DatabaseRestore(notes); });

            Assert.False(restored);
            // The file that is not a database has to be reported to the user, and the live data
            // has to stay as it was.
            Assert.NotEmpty(shown);
            Assert.Equal(new List<string> { "1 High Street" }, PropertyNames(new PTMDBAccess()));
        }

        [Fact]
        public void MigrationCollectsTheTablesItCouldNotCopy()
        {
            DatabaseFixture.UseCurrentDatabase();
            AddProperty("1 High Street");
            string old = MakeBackup("old", false);
            IDisposable c;
            PTMDBAccess oldDb = OpenAt(old, out c);
            // an older database that let two properties have one name, which the current one refuses
            using (c)
            {
                // An InvalidOperationException from the drop is swallowed, and the test goes on
                // with the twin row.
                try { oldDb.PTMDBExecuteFreeSQL("DROP INDEX PropertyName ON PropertyDetail"); } catch (InvalidOperationException) { }
                DataTable pd = Load(oldDb, "PropertyDetail");
                DataRow twin = pd.NewRow();
                twin.ItemArray = pd.Rows[0].ItemArray;
                // The twin copies every value of the first row but gets its own PropertyId and an
                // empty AddressId, so the old file ends up holding two "1 High Street" rows.
                twin["AddressId"] = "";
                twin["PropertyId"] = PTMDBAccess.NewPrimaryKey;
                pd.Rows.Add(twin);
                Save(oldDb, pd, "AddressId");
            }
            RenameAllProperties("changed");
            // The live database gets a unique index on PropertyName, so copying the twins into it
            // has to fail for this table alone.
            new PTMDBAccess().PTMDBExecuteFreeSQL("CREATE UNIQUE INDEX OnePropertyName ON PropertyDetail (PropertyName)");
            // The session's connection is closed so that the migration works on the two files
            // directly.
            PTMCSession.DbConnectionClose();

            PTMDBMigration migration = new PTMDBMigration(old, DatabaseFixture.SessionDatabasePath);
            migration.DoUpdate();

            Assert.Single(migration.DBMigrateErrors);
            Assert.StartsWith("PropertyDetail:", migration.DBMigrateErrors[0].ToString());
            // the failed table is left as it was
            Assert.Equal(new List<string> { "changed 1" }, PropertyNames(new PTMDBAccess()));
        }

        [Fact]
        public void TheOtherEditionsDatabaseIsOfferedForMigrationWhenItHoldsAProperty()
        {
            DatabaseFixture.UseCurrentDatabase();
            AddProperty("1 High Street");
            PTMCSession.DbConnectionClose();
            string reg = Root + @"\" + Session.DataBaseFileNameReg;
            string fresh = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DatabaseJobsTests).Assembly.CodeBase).LocalPath), "freshdb", Session.DataBaseFileNameReg);
            File.Copy(fresh, reg, true);
            // The other edition's file, freshly built, holds no property, so it is not offered for
            // migration.
            Assert.Equal("", PTMDBMigration.DBUpdatePreviousDBPathRegular);

            // The live file, which holds "1 High Street", is put under the other edition's name,
            // and its path is now returned. It is deleted afterwards so that later tests do not
            // see it.
            File.Copy(DatabaseFixture.SessionDatabasePath, reg, true);
            Assert.Equal(reg, PTMDBMigration.DBUpdatePreviousDBPathRegular);
            File.Delete(reg);
        }

        [Fact]
        public void GalleryRestorePutsThePicturesBackAndRefusesAFileThatIsNoZip()
        {
            DatabaseFixture.UseCurrentDatabase();
            string gallery = Root + @"\gallery";
            Directory.CreateDirectory(gallery);
            string zipPath = Path.Combine(Path.GetTempPath(), "dbjobs_" + Guid.NewGuid().ToString("N") + ".gallery");
            // Disposing the stream finishes the archive; an unfinished zip could not be restored.
            using (ZipOutputStream s = new ZipOutputStream(File.Create(zipPath)))
            {
                byte[] data = System.Text.Encoding.ASCII.GetBytes("picture");
                s.PutNextEntry(new ZipEntry("back.jpg"));
                s.Write(data, 0, data.Length);
            }
            // Any back.jpg left from earlier is removed (File.Delete does nothing when the file is
            // missing), so the final check proves that the restore wrote it.
            File.Delete(gallery + @"\back.jpg");
            string notes = Path.Combine(Path.GetTempPath(), "dbjobs_notes.gallery");
            File.WriteAllText(notes, "not a zip");

            UCRestoreGallery uc = new UCRestoreGallery();
            bool refused = true, restored = false;
            // The file that is not a zip is tried first, and its error message is answered by
            // WithAnswers.
            WithAnswers(null, delegate
            {
                refused = uc.RestoreGallery(notes);
                restored = uc.RestoreGallery(zipPath);
            });

            Assert.False(refused);
            Assert.True(restored);
            Assert.Equal("picture", File.ReadAllText(gallery + @"\back.jpg"));
        }

        [Fact]
        public void TheReminderIntervalSetsTheNextReminder()
        {
            FormDialogBackupReminder reminder = new FormDialogBackupReminder();
            reminder.Show();
            DevExpress.XtraEditors.ComboBoxEdit period = (DevExpress.XtraEditors.ComboBoxEdit)Field(reminder, "comboBoxEditPeriod");
            // "a day" is chosen when the reminder opens, so it is tested last
            double[] days = { 7, 14, 1 };
            int[] items = { 1, 2, 0 };
            for (int i = 0; i < items.Length; i++)
            {
                period.SelectedIndex = items[i];
                // The setting is computed when the index changes, before DateTime.Now is read
                // here, so the gap is slightly under the full period. For example, 7 days gives a
                // value between 6.99 and 7, a tolerance of about 14 minutes.
                Assert.InRange((PTMCSettingsProvider.Settings.BackupReminderTime - DateTime.Now).TotalDays, days[i] - 0.01, days[i]);
            }
            period.SelectedIndex = 3;
            // A month is compared by date alone, because its length in days depends on the current
            // month.
            Assert.Equal(DateTime.Now.AddMonths(1).Date, PTMCSettingsProvider.Settings.BackupReminderTime.Date);
            period.SelectedIndex = 4;
            // The last item sets the reminder to DateTime.MaxValue, so it never comes due.
            Assert.Equal(DateTime.MaxValue, PTMCSettingsProvider.Settings.BackupReminderTime);
            reminder.Close();
            reminder.Dispose();
        }

        [Fact]
        public void SwitchingToLiteStampsTheDatabase()
        {
            DatabaseFixture.UseCurrentDatabase();
            // Switching to the lite edition stamps the version row with package type "1" and
            // version number 1.
            Assert.True(new PTMBLLite2ProUpdate().TransformPro2Lite());
            DataRow version = Load(new PTMDBAccess(), "SysVersion").Rows[0];
            Assert.Equal("1", version["VersionPackageType"].ToString());
            Assert.Equal(1m, Convert.ToDecimal(version["VersionNumber"]));
        }
    }

    static class FormCollectionExtensions
    {
        /// <summary>
        /// FormCollection enumerates only as object; this gives an IEnumerable&lt;Form&gt;, which
        /// the List&lt;Form&gt; constructor in WithAnswers needs.
        /// </summary>
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }
}

/*
 * Backs up and restores the application's single database file around the shared session
 * connection, which each path closes before the file is copied or replaced. A backup asks the user
 * for a comment, date and target path, stamps them into SysVersion, copies the file, and can also
 * export the PropertyGallery table to XML and zip the gallery folder. A restore first checks
 * whether the chosen file has a loadable Wage table. If it does not, the file is copied over the
 * current database and every ALVORIAPatch is run through ALVORIAPatchBase. If it does,
 * PTMDBMigration moves its data into the current file. The splash form field is shared between the
 * restore steps.
 */
using System;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip;

using ZalmeRel.PTMBusinessLogic;
using ZalmeRel.ALVORIAEntityForms;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
    public class ALVORIAUtilsDBBackupRestore
    {
        /// <summary>
        /// Name of the primary key column of the table built by ConstructBackupDataTable.
        /// </summary>
        private const String COL_BACKUP_FILE = "backupfile";
        /// <summary>
        /// Holds the one splash form between SplashScreen calls; it is null whenever no splash is
        /// open.
        /// </summary>
        private FormDialogSplash m_splashSmall = null;

        /// <summary>
        /// if success returns true, returns false otherwise
        /// </summary>
        public bool DatabaseBackup()
        {
            // The first save goes through this connection. A new PTMDBAccess replaces it after the
            // session connection is closed for the copy.
            PTMDBAccess pTMDBAccess = new PTMDBAccess();
            bool bDatabaseBackup = false;
            bool backupImageGallery = false;
            String databaseBackupPath = "";

            String databaseRootFolderCurr = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder;
            String databaseFileNameCurr = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.DataBaseFileName;

            String databaseBackupComment="";
            // The default date is kept only when SysVersion holds no backup date; otherwise the
            // stored date replaces it.
            DateTime databaseBackupDate=DateTime.Now;

            // Makes sure the folder ends in exactly one backslash, e.g. "C:\App" becomes
            // "C:\App\", and "C:\App\" becomes "C:\App\\" and then "C:\App\" again.
            databaseRootFolderCurr += @"\";
            databaseRootFolderCurr = databaseRootFolderCurr.Replace(@"\\", @"\");


            System.Data.DataTable dtDBVersion = new System.Data.DataTable();
            try
            {
                dtDBVersion = pTMDBAccess.TableDataLoad("SysVersion", null, false);
                databaseBackupComment = dtDBVersion.Rows[0]["VersionBackupComment"].ToString();
                Object obj = dtDBVersion.Rows[0]["VersionBackupDate"];
                // A DBNull value gives an empty string from ToString, so the cast runs only when a
                // date is actually stored.
                if (obj.ToString().Length != 0)
                {
                    databaseBackupDate = (DateTime)obj;
                }

                FormDialogBackupComment backupComment = new FormDialogBackupComment();
                backupComment.DatabaseBackupComment = databaseBackupComment;
                backupComment.DatabaseBackupDate = databaseBackupDate;
                // Cancelling the dialog returns false before anything is written or copied.
                if (backupComment.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
                {
                    return false;
                }
                databaseBackupComment = backupComment.DatabaseBackupComment;
                databaseBackupDate = backupComment.DatabaseBackupDate;
                databaseBackupPath = backupComment.DatabaseBackupPath;
                backupImageGallery = backupComment.BackupImageGallery;
                backupComment.Dispose();
                backupComment = null;

                dtDBVersion.Rows[0]["VersionBackupDate"] = databaseBackupDate;
                dtDBVersion.Rows[0]["VersionBackupComment"] = databaseBackupComment;

                // The date and comment are committed before the copy, so the copied file carries
                // both values.
                pTMDBAccess.TransactionStart();
                pTMDBAccess.TableDataSave(dtDBVersion, "VersionId", null);
                pTMDBAccess.TransactionCommit();

                // The session connection is closed before the database file is copied.
                PTMCSession.DbConnectionClose();

                // Overwrites any existing file at the chosen path. bDatabaseBackup turns true
                // here, so a later failure in the gallery step still returns true.
                System.IO.File.Copy(databaseRootFolderCurr + databaseFileNameCurr, databaseBackupPath, true);
                bDatabaseBackup = true;

                // After the copy, the live database gets its backup date cleared but keeps the
                // comment. Only the backup file keeps the date.
                pTMDBAccess = new PTMDBAccess();
                dtDBVersion = pTMDBAccess.TableDataLoad("SysVersion", null, false);
                dtDBVersion.Rows[0]["VersionBackupDate"] = System.DBNull.Value;
                dtDBVersion.Rows[0]["VersionBackupComment"] = databaseBackupComment;

                pTMDBAccess.TransactionStart();
                pTMDBAccess.TableDataSave(dtDBVersion, "VersionId", null);
                pTMDBAccess.TransactionCommit();


                if (backupImageGallery)
                {
                    // The XML dump of PropertyGallery is written into the gallery folder.
                    // CompressGallery then zips it together with the images.
                    String BAK_FILE_NAME = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder + @"\gallery\z7a4837d58f295b1";

                    if (System.IO.Directory.Exists(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder + @"\gallery") == false)
                    {
                        System.IO.Directory.CreateDirectory(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder + @"\gallery");
                    }
                    // Deletes any earlier dump so WriteXml starts from an empty file.
                    if (System.IO.File.Exists(BAK_FILE_NAME))
                    {
                        System.IO.File.Delete(BAK_FILE_NAME);
                    }
                    System.Data.DataTable dt = pTMDBAccess.TableDataLoad("PropertyGallery", null, false);
                    System.Data.DataSet dataSet = new System.Data.DataSet();
                    dataSet.Tables.Add(dt);
                    // IgnoreSchema writes only the rows, without an inline schema.
                    dataSet.WriteXml(BAK_FILE_NAME, System.Data.XmlWriteMode.IgnoreSchema);

                    CompressGallery();

                 }

                // Shows only the file name after the last backslash or directory separator; a path
                // without either gives the whole string.
                String databaseBackupFile = databaseBackupPath.Substring(databaseBackupPath.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar }) + 1);

                String strMsg = PTMGUIDecorator.Instance.GetResourceDef("5058").resourceText;
                strMsg = String.Format(strMsg, databaseBackupFile);

                MessageBox.Show(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm,
                    strMsg, PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
  
            }
            catch (Exception e)
            {
                // Any failure is logged with the SysVersion table, and an open transaction is
                // rolled back. The method then returns whatever bDatabaseBackup already holds.
                PTMCSession.LogEventToFile(e, dtDBVersion);

                if (pTMDBAccess != null && pTMDBAccess.TransactionIsRunning)
                {
                    pTMDBAccess.TransactionRollBack();
                }
                System.Windows.Forms.MessageBox.Show(e.Message);
            }

            return bDatabaseBackup;
        }


        /// <summary>
        /// if success returns true, returns false otherwise
        /// </summary>
        public bool DatabaseRestore(String oldDatabaePath)
        {
            // Returns false for an empty path, for a failure inside DatabaseRestoreInner and for
            // any exception. Exceptions are shown to the user, not rethrown.
            bool bDatabaseRestore = false;
            try
            {
                // A null path throws here, and the catch below reports it as an error.
                if (oldDatabaePath.Length == 0)
                {
                    return false;
                }
                bDatabaseRestore = DatabaseRestoreInner(oldDatabaePath);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            finally
            {
                // Runs on every exit, including the early return, so the session connection is
                // always closed afterwards.
                PTMCSession.DbConnectionClose();
                System.Data.OleDb.OleDbConnection conn = PTMCSession.DBConnection;
            }

            return bDatabaseRestore;
        }

        /// <summary>
        /// Builds an empty table with columns for backup file, date and comment, keyed on the file
        /// name, so each file name can appear only once.
        /// </summary>
        private System.Data.DataTable ConstructBackupDataTable()
        {
            System.Data.DataTable dtDBVersion = new System.Data.DataTable();
            dtDBVersion.Columns.Add(COL_BACKUP_FILE, typeof(String));
            dtDBVersion.Columns.Add("VersionBackupDate", typeof(DateTime));
            dtDBVersion.Columns.Add("VersionBackupComment", typeof(String));
            dtDBVersion.PrimaryKey = new System.Data.DataColumn[] { dtDBVersion.Columns[0] };
            return dtDBVersion;
        }

        private bool DatabaseRestoreInner(String oldDatabasePath)
        {
            System.Data.OleDb.OleDbConnection oldConn = null;
            
            PTMDBAccess oldAccess = null;
            // The session connection string is used as a format string: the chosen file path
            // replaces its {0} placeholder on the next connection.
            String strConnection = PTMCSession.DBConnectionString;

            bool bDatabaseRestore = false;
            bool bOldDatabaseExistVB6 = false; 
            String databaseRootFolderCurr = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder;
            String databaseFileNameCurr = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.DataBaseFileName;

            databaseRootFolderCurr += @"\";
            databaseRootFolderCurr = databaseRootFolderCurr.Replace(@"\\", @"\");
            String databaseFilePathCurr = databaseRootFolderCurr + databaseFileNameCurr;

            // Compares paths without regard to case, so restoring the current database onto itself
            // returns false before any change.
            if (oldDatabasePath.ToLower().Equals(databaseFilePathCurr.ToLower()))
            {
                return false;
            }

            PTMGUIDecorator gDecorator = PTMGUIDecorator.Instance;
            try
            {
                // If the file cannot be opened, the user sees an error message and the method
                // returns false without touching the current database.
                oldConn = new System.Data.OleDb.OleDbConnection(String.Format(strConnection, oldDatabasePath));
                oldConn.Open();
                oldAccess = new PTMDBAccess(oldConn);
            }
            catch
            {
                //Fejl ved opbygning af forbindelse til databasen. Filen er låst eller ikke tilstede
                System.Windows.Forms.MessageBox.Show(
                    PTMGUIDecorator.Instance.GetResourceDef("5065").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return bDatabaseRestore;
            }

            try
            {
                // Whether the Wage table loads decides the branch below. If loading throws, the
                // file takes the copy-and-patch path; otherwise its data is migrated.
                System.Data.DataTable dt = oldAccess.TableDataLoadEmpty("Wage");
                if (dt != null) bOldDatabaseExistVB6 = false;
            }
            catch
            {
                bOldDatabaseExistVB6 = true;
            }

            try
            {
                if (bOldDatabaseExistVB6 == true)
                {
                    // Copy-and-patch path: the chosen file replaces the current database and is
                    // then brought up to date by the patches.
                    SplashScreen(true, "1205");

                    System.Data.DataTable dt = oldAccess.TableDataLoad("SysVersion", null, false);
                    // The old file's connection is closed before the file is copied.
                    oldConn.Close();
                    oldConn.Dispose();
                    oldConn = null;
                    try
                    {
                        String strVersion = dt.Rows[0]["VersionNumber"].ToString();
                        AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.DBVersion = Convert.ToDecimal(strVersion);
                    }
                    catch
                    {
                        // A missing or non-numeric VersionNumber falls back to version 1.
                        AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.DBVersion = 1;
                    }

                    try
                    {
                        dt.Rows[0]["VersionPackageType"].ToString();
                    }
                    catch
                    {
                    }

                    // The session connection is closed, and the waits of two seconds let pending
                    // UI messages run before the file is deleted and then overwritten.
                    PTMCSession.DbConnectionClose();
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));
                    try
                    {
                        // Errors from the delete are ignored; the Copy below overwrites the file
                        // anyway.
                        System.IO.File.Delete(databaseRootFolderCurr + databaseFileNameCurr);
                    }
                    catch
                    {
                    }
                    System.IO.File.Copy(oldDatabasePath, databaseRootFolderCurr + databaseFileNameCurr, true);
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));

                    PTMDBAccess pTMDBAccess = new PTMDBAccess();
                    // set dbversion to 1 to be sure that all versions will be applied regardless what the configured version is
                    AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.DBVersion = 1;

                    // apply updates
                    IPTMPatches alvoRiaPatches = new ALVORIAPatchBase();
                    // With DBVersion at 1, ApplyAllPatches compares each patch against Math.Min(1,
                    // configured version). So every patch numbered above 1 runs, e.g. 1.5 and 2.0
                    // both apply, even when the configured version is 2.0.
                    alvoRiaPatches.ApplyAllPatches();
                    // DBVersion is set to -1 again after the patches, the same value
                    // ApplyAllPatches sets after its own commit.
                    AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.DBVersion = -1;
                    dt = pTMDBAccess.TableDataLoad("SysVersion", null, false);
                    // Stamps the current licence package type into the restored database.
                    dt.Rows[0]["VersionPackageType"] = PTMLicensePackageType.PTMCurrentPackageType;
                    try
                    {
                        pTMDBAccess.TransactionStart();
                        pTMDBAccess.TableDataSave(dt, "VersionId", null);
                        pTMDBAccess.TransactionCommit();
                        AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.DataBaseMigrated = true;
                        AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.OldDatabaseExistRegular = false;
                        AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.OldDatabaseExistVB6 = false;
                    }
                    catch
                    {
                        // A failed save is rolled back and not reported, and the restore still
                        // counts as successful.
                        pTMDBAccess.TransactionRollBack();
                    }

                    bDatabaseRestore = true;
                }
                else
                {
                    // nu migreres fra nyere version af den nye database, men fra ældre version
                    PTMCSession.DbConnectionClose();

                    // Migration path: data is copied from the chosen file into the current
                    // database instead of replacing it.
                    SplashScreen(true, "1205");

                    System.Windows.Forms.Application.DoEvents();
                    PTMCSession session = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance;
                    String currDatabase = session.ApplicationRootFolder + "\\" + session.DataBaseFileName;

                    PTMDBMigration pTMDBMigration = new PTMDBMigration(oldDatabasePath, databaseRootFolderCurr + databaseFileNameCurr);
                    pTMDBMigration.DoUpdate();
                    System.Collections.ArrayList upgradeErrors = pTMDBMigration.DBMigrateErrors;

                    SplashScreen(false, "");

                    AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.DataBaseMigrated = true;
                    AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.OldDatabaseExistRegular = false;
                    AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.OldDatabaseExistVB6 = false;
                    // The migration flags are saved even when the migration reported errors.
                    AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.SettingsSave();

                    if (upgradeErrors.Count != 0)
                    {
                        bool bGeneratedErrors = true;
                        String strErrorTable = "\r\n\r\n";
                        String strErrorMsg = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5069").resourceText;
                        for (int i = 0; i < upgradeErrors.Count; i++)
                        {
                            // This flag is overwritten on each pass, so the error message box
                            // appears only when the last error string is not empty.
                            bGeneratedErrors = (upgradeErrors[i].ToString().Length != 0);
                            strErrorTable += " - '" + upgradeErrors[i].ToString() + "'\r\n";
                        }
                        strErrorTable += "\r\n";
                        strErrorMsg = strErrorMsg.Replace("#1", strErrorTable);

                        if (bGeneratedErrors)
                        {
                            MessageBox.Show(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm,
                                strErrorMsg, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    // Any entry in the error list makes the restore return false, even when no
                    // message was shown.
                    bDatabaseRestore = (upgradeErrors.Count == 0);
                }
            }
            catch (Exception e1)
            {
                // Closes the splash before the error box is shown. The second call in finally then
                // returns at once, because m_splashSmall is already null.
                SplashScreen(false, "");
                System.Windows.Forms.MessageBox.Show(e1.Message, gDecorator.GetApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                SplashScreen(false, "");

            }
            return bDatabaseRestore;
        }

        /// <summary>
        /// Shows or closes the splash form. A show while it is visible does nothing, and a close
        /// with none open does nothing.
        /// </summary>
        private void SplashScreen(bool bShow, String strMessageTag)
        {
            if (bShow == true)
            {
                if (m_splashSmall != null)
                {
                    if (m_splashSmall.Visible == true) return;
                }
            

                if (m_splashSmall == null)
                {
                    m_splashSmall = new FormDialogSplash();
                }
                // An existing but hidden form is reused with the new message tag; otherwise a new
                // form is created first.
                m_splashSmall.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                m_splashSmall.MessageTag = strMessageTag;
                m_splashSmall.Show();

                // Pumps pending UI messages so the splash is drawn before the caller starts its
                // blocking work.
                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                if (m_splashSmall == null) return;

                m_splashSmall.Cursor = System.Windows.Forms.Cursors.Default;
                m_splashSmall.Close();
                // The form is disposed and the field set to null, so the next show creates a fresh
                // form.
                m_splashSmall.Dispose();
                m_splashSmall = null;
            }
        }

        /// <summary>
        /// Zips every file directly inside the gallery folder, subfolders excluded, into one
        /// archive. It does nothing when the folder is missing.
        /// </summary>
        private void CompressGallery()
        {
            String databaseRootFolderCurr = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder;
            String folderDirectory = databaseRootFolderCurr + @"\gallery";
            if (System.IO.Directory.Exists(folderDirectory) == false) return;

            String[] ImageFiles = System.IO.Directory.GetFiles(folderDirectory);
            // The archive path is relative, so it is created in the process's current working
            // directory. Its name is built day before month, e.g.
            // "backup_2024_05_03_14_07_09.gallery" for 5 March 2024 at 14:07:09.
            ZipOutputStream s = new ZipOutputStream(System.IO.File.Create("backup_" + DateTime.Now.ToString("yyyy_dd_MM_HH_mm_ss") + ".gallery"));
            // Sets the compression level to 8 on the library's 0 to 9 scale.
            s.SetLevel(8);

            for (int i = 0; i < ImageFiles.Length; i++)
            {
                System.IO.FileStream file = System.IO.File.OpenRead(ImageFiles[i]);
                // Each file is read whole into memory before it is written to the archive.
                byte[] buffer = new byte[file.Length];
                file.Read(buffer, 0, buffer.Length);
                file.Close();
                // The entry name is the part after the last backslash, so the archive holds flat
                // file names without folders.
                String strFileName= ImageFiles[i].Substring(ImageFiles[i].LastIndexOf(@"\") + 1);

                ZipEntry entry = new ZipEntry(strFileName);
                s.PutNextEntry(entry);
                s.Write(buffer, 0, buffer.Length);
            }

            // Finish writes the archive's central directory, and Close then closes the underlying
            // file.
            s.Finish();
            s.Close();

        }
    }
}

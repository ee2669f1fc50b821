/*
 * Runs the application's startup and serves as its MDI main window. Main renames older executables
 * and database files, handles a command-line request to hide a folder, and probes online for
 * update data. If update packages sit beside the executable, it launches an external update
 * manager and does not show the form. When the form loads, it checks the database, applies
 * patches, syncs and validates the licence, compares the application and database versions, builds
 * the top menu bar, then loads a portfolio or runs the wizard. Side bar and menu clicks pass
 * licence and portfolio checks before opening or reusing a child form, and a one-second timer
 * brings the background update check back to the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Threading;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using DevExpress.XtraBars;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater;
using AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using PTMUtilsCommon = AlteRix.PTMUtils.PTMUtilsCommon;
using PTMUtilsGUI = AlteRix.PTMUtils.PTMUtilsGUI;
using PTMUtilsAutoUpdate = AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate;
using PTMUtilsLicence = AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using PTMUtilsDBUpdater = AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater;

using ZalmeRel.ALVORIAReports.ReportForms;
using ZalmeRel.PTMLicenseForms;
using ZalmeRel.PTMUpdateForms;
using ZalmeRel.PTMBusinessLogic;

namespace ZalmeRel.ALVORIAEntityForms
{
    /// <summary>
    /// Summary description for FormMain.
    /// </summary>
    /// 
    public class FormMain : FormBaseContainer
    {
        #region Private Fields
        /// <summary>
        /// Name of the backup folder under the startup path; RollbackPreviousVersion checks for a
        /// folder with the same name written out as a literal.
        /// </summary>
        private const string         FOLDER_BACKUP         = "lptm_v_backups"; 
        /// <summary>
        /// Created on the first CreateMenu call and reused by every later call, each of which adds
        /// a submenu to its first bar.
        /// </summary>
        private DevExpress.XtraBars.BarManager m_barManager = null;
        private StatusBar            statusBar1;
        private StatusBarPanel       statusBarPanel1;
        private StatusBarPanel       statusBarPanel2;
        private AlteRix.PTMUI.UISideBar UISideBar1;
        /// <summary>
        /// Scratch set rebuilt on every ChecksIfThisFormsIsOpened call from the type names of the
        /// open MDI children; it holds nothing between calls.
        /// </summary>
        private Hashtable            m_htTags = new Hashtable(16);
        /// <summary>
        /// Ticks every 1000 ms once the startup update thread starts; the first tick that gets the
        /// session lock stops, disposes and nulls it, so it leads to at most one update check.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private StatusBarPanel       statusBarPanel3;
        /// <summary>
        /// Container that owns timer1 and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Check Early Warning system Activation for this Portfolio
        /// </summary>
        private bool m_bEWActive = false;
        #endregion


        #region Public Constructor/Destroctor

        /// <summary>
        /// Public Constructor
        /// </summary>
        public FormMain()
		{
			// Builds only the designer controls; database, licence and menu work waits for
			// FormMain_Load.
			InitializeComponent();
		}

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose( bool disposing )
	    {
		    // Managed components are released only on explicit disposal, not from a finalizer.
		    if( disposing )
		    {
			    if (components != null) 
			    {
				    components.Dispose();
			    }
		    }
		    // Base disposal runs in both cases so that inherited resources are released too.
		    base.Dispose( disposing );
	    }

        #endregion Public Constructor/Destroctor

        #region InitializeComponent

        /// <summary>
	    /// Required method for Designer support - do not modify 
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
            this.components = new System.ComponentModel.Container();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.UISideBar1 = new AlteRix.PTMUI.UISideBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 546);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel3,
            this.statusBarPanel2});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(804, 19);
            this.statusBar1.TabIndex = 1;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Width = 10;
            // 
            // statusBarPanel3
            // 
            this.statusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel3.Name = "statusBarPanel3";
            this.statusBarPanel3.Width = 678;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.Name = "statusBarPanel2";
            // 
            // UISideBar1
            // 
            this.UISideBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.UISideBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.UISideBar1.Location = new System.Drawing.Point(0, 0);
            this.UISideBar1.Name = "UISideBar1";
            this.UISideBar1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.UISideBar1.Size = new System.Drawing.Size(124, 546);
            this.UISideBar1.TabIndex = 7;
            this.UISideBar1.Load += new System.EventHandler(this.UISideBar1_Load);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            // 
            // FormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(804, 565);
            this.Controls.Add(this.UISideBar1);
            this.Controls.Add(this.statusBar1);
            this.IsMdiContainer = true;
            this.Name = "FormMain";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "4000";
            this.Text = "4000";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.ResumeLayout(false);

	    }

        #endregion InitializeComponent

        #region Main

        /// <summary>
    	/// The main entry point for the application.
    	/// </summary>
    	[STAThread]
    	static void Main(string[] args ) 
    	{
            // Starts true but is reassigned from CheckForNewUpdates before it is read, so that
            // call alone decides whether the form runs.
            bool bShouldAutoupdateWizzardUpdate = true;
            #region Delete maigration files

            // Every failure in this renaming block is swallowed, so a locked or missing file
            // cannot stop startup; each step tests File.Exists first, so a step left undone is
            // tried again on the next launch.
            try
            {
                // Start LandlordsPMP.exe in place of LandlordsPTM.exe
                if (Application.ExecutablePath.ToLower().EndsWith("landlordsptm.exe"))
                {
                    // This process returns at once, so nothing below runs under the old name.
                    Process.Start("LandlordsPMP.exe");
                    return;
                }

                // Same redirect for the second retired name; the match is made on the lowercased
                // path ending.
                if (Application.ExecutablePath.ToLower().EndsWith("ppmpro.exe"))
                {
                    Process.Start("LandlordsPMR.exe");
                    return;
                }

                // The old executable is kept as a .old file rather than deleted; any earlier .old
                // copy is removed first because File.Move throws when the destination exists.
                if (File.Exists("LandlordsPTM.exe"))
                {
                    if (File.Exists("lapp~.old"))
                        File.Delete("lapp~.old");
                    File.Move("LandlordsPTM.exe", "lapp~.old");
                }

                // Same keep-as-.old step for the second old executable, with its own backup name.
                if (File.Exists("PPMPro.exe"))
                {
                    if (File.Exists("ppmpr0~.old"))
                        File.Delete("ppmpr0~.old");
                    File.Move("PPMPro.exe", "ppmpr0~.old");
                }

                // Same keep-as-.old step for the permissions helper.
                if (File.Exists("SetVistaPermitions.exe"))
                {
                    if (File.Exists("lprm~.old"))
                        File.Delete("lprm~.old");
                    File.Move("SetVistaPermitions.exe", "lprm~.old");
                }

                // Rename LPTMDBP.mdb - in LPMPDB.mbd
                if (File.Exists("LPTMDBP.mdb"))
                {
                    // DELETE OBSOLETE FILES
                    if (File.Exists("LPMPDB.mbd"))
                        File.Delete("LPMPDB.mbd");

                    // The first database reaches its final name in two steps, first to an
                    // intermediate .mbd name and then from .mbd to .mdb in the next block.
                    File.Move("LPTMDBP.mdb", "LPMPDB.mbd");
                }

                // Rename LPMPDB.mbd - in LPMPDB.mdb
                //
                if (File.Exists("LPMPDB.mbd"))
                {
                    // Runs right after the block above in the same launch, so a .mbd file produced
                    // there gets the .mdb name at once; an existing .mdb with that name is deleted
                    // and replaced.
                    if (File.Exists("LPMPDB.mdb"))
                        File.Delete("LPMPDB.mdb");

                    File.Move("LPMPDB.mbd", "LPMPDB.mdb");
                }

                // Rename PPMDB.mdb - in LPMRDB.mbd
                //
                if (File.Exists("PPMDB.mdb"))
                {
                    // Second database chain, same two-step pattern: the old name goes to the
                    // intermediate .mbd name, deleting any file already there.
                    if (File.Exists("LPMRDB.mbd"))
                        File.Delete("LPMRDB.mbd");

                    File.Move("PPMDB.mdb", "LPMRDB.mbd");
                }

                // Rename LPMRDB.mbd - in LPMRDB.mdb
                //
                if (File.Exists("LPMRDB.mbd"))
                {
                    // Completes the second chain; an existing target .mdb is deleted before the
                    // move.
                    if (File.Exists("LPMRDB.mdb"))
                        File.Delete("LPMRDB.mdb");

                    File.Move("LPMRDB.mbd", "LPMRDB.mdb");
                }
            }
            catch
            {
            }
            #endregion Delete maigration files

            try
            {
                try
                {
                    // Only the first argument is checked. With it, the process hides the report
                    // folder, saves settings and licence data, and exits without showing any UI.
                    if (args != null && args.Length != 0 &&
                        args[0].Equals("p_hide_dir"))
                    {
                        DirectoryInfo dirPPMPRO_Source = new DirectoryInfo(Application.StartupPath + @"\PTMRep");
                        // Assigning Attributes replaces every existing attribute flag with Hidden
                        // alone.
                        dirPPMPRO_Source.Attributes = FileAttributes.Hidden;

                        bShouldAutoupdateWizzardUpdate = false;
                        PTMUtilsCommon.PTMCSettingsProvider.SettingsSave();
                        PTMUtilsLicence.Licence2Provider.LicDataSave();
                        Application.Exit();
                        return;
                    }
                }
                catch
                {
                }

                // The splash stays up while the network probe below runs; DoEvents lets it paint
                // before the blocking calls.
                FormDialogSplash splash = new FormDialogSplash();
                splash.Show();
                Application.DoEvents();

                #region Check For data Update   
                // HasInternet is set true and LatestNewMajorVersion is reset to 0 before probing,
                // so a failed probe leaves no stale major version. Only a WebException marks the
                // machine offline; other exceptions fall to the outer handler.
                try
                {
                    // Reset results;
                    PTMUtilsCommon.PTMCSettingsProvider.Settings.HasInternet = true;
                    PTMUtilsCommon.PTMCSettingsProvider.Settings.LatestNewMajorVersion = 0;
                    PTMUtilsAutoUpdate.ALVORIAAutoUpdate autoUpdate = new PTMUtilsAutoUpdate.ALVORIAAutoUpdate();
                    autoUpdate.UpdateDataRead();
                    // The first read asks for the current update data, and its version number is
                    // stored as the latest online version.
                    PTMUtilsCommon.PTMCSettingsProvider.Settings.LatestOnlineVersion = autoUpdate.UpdateParamters.VersionNumber;

                    // try to see if there is a new updatte;
                    int newUpdateVersion = Convert.ToInt32(PTMUtilsCommon.PTMCSettingsProvider.Settings.ApplicationVersion) + 1;
                    // Asks for data on the next major version: ApplicationVersion is rounded to an
                    // integer and incremented, so 7.45 gives 7 and then 8.
                    autoUpdate.UpdateDataRead(newUpdateVersion);

                    // The version number from the second read becomes LatestNewMajorVersion; DVLic
                    // and the update check treat any value above 0 as a known newer major release.
                    PTMUtilsCommon.PTMCSettingsProvider.Settings.LatestNewMajorVersion = autoUpdate.UpdateParamters.VersionNumber;

                    autoUpdate = null;
                }
                catch (WebException)
                {
                    PTMUtilsCommon.PTMCSettingsProvider.Settings.HasInternet = false;
                }
                #endregion Check For data Update   

                splash.Close();
            }
            catch (Exception ex)
            {
                // A non-network failure in the probe is only shown; startup still goes on to the
                // package check below.
                MessageBox.Show(ex.Message);
            }

            // CheckForNewUpdates returns true only after it has started the external update
            // manager and asked the application to exit. The negation therefore runs the main form
            // only when no update was launched.
            bShouldAutoupdateWizzardUpdate = CheckForNewUpdates(PTMUpdatePackageType.RegularUpdates);
            bShouldAutoupdateWizzardUpdate = !bShouldAutoupdateWizzardUpdate;

            // Application.Run blocks until the main form closes.
            if (bShouldAutoupdateWizzardUpdate)
                Application.Run(new FormMain());
 	    }
        #endregion Main

        #region Private Methods

        #region License Validation

        /// <summary>
        /// Validate the licence and show the licence forms as needed
        /// </summary>
        /// <param name="runAtStartup">TRUE when called at application start</param>
        /// <returns>TRUE if the application may go on</returns>
        private bool DVLic(bool runAtStartup)
        {
            // Ordinary checks pass false for the auto-update flag; only the check-for-updates menu
            // item passes true.
            return DVLic(runAtStartup, false);
        }

        /// <summary>
        /// Validate the licence and show the licence forms as needed
        /// </summary>
        /// <param name="runAtStartup">TRUE when called at application start</param>
        /// <param name="useForAutoUpdate">TRUE when called for the auto update module</param>
        /// <returns>TRUE if the application may go on</returns>
        private bool DVLic(bool runAtStartup, bool useForAutoUpdate)
        {
            // The result comes from stages taken in order. First the trial and clock state, which
            // may show a notice and return early. Then, for registered licences only, the
            // refunded, suspended, rental-expiry and version-cap checks, each of which can return
            // early. Otherwise the trial result stands.
            bool lic2TrialExpired = false;
            bool lic2TrialRunning = false;
            bool bResult = true;
            // Licence data is read once. The clock test just below treats a stored last-run date
            // that lies after the current time as an expired licence.
            Licence2Params l2p = Licence2Provider.Licence2Data;

            // Determine if licene explired;
            if (PTMCSettingsProvider.Settings.LicenseLastDateRunning.CompareTo(DateTime.Now) > 0)
                lic2TrialExpired = true;

            if (!l2p.Lic2IsRegistered)
            {
                // Unregistered installs run in trial mode until the trial end date; reaching the
                // end date exactly already counts as expired.
                if (DateTime.Now.CompareTo(l2p.Lic2TrialEndDate) >= 0)
                    lic2TrialExpired = true;
                else
                    lic2TrialRunning = true;
            }

            // From here the result is false only for an expired state; later branches may still
            // return other values.
            bResult = !lic2TrialExpired;

            FormBaseEntity persoMessageForm = null;
            // The trial-mode notice appears only at startup, so menu clicks during a running trial
            // pass without a dialog.
            if (lic2TrialRunning && runAtStartup)
                persoMessageForm = new ZalmeRel.PTMLicenseForms.PTMLicenseTrialMode();

            // Assigned second, so the expired notice wins. Both flags can be true when the clock
            // test fired for an unregistered install still inside its trial; the result is then
            // false unless OK is chosen below.
            if (lic2TrialExpired)
                persoMessageForm = new ZalmeRel.PTMLicenseForms.PTMLicenseTrialExpired();

            if (persoMessageForm != null)
            {
                // Choosing OK on either notice opens the licence entry form. After it closes, the
                // result becomes the trial-running flag, so a plain expired trial still returns
                // false for this call.
                DialogResult res = persoMessageForm.ShowDialog(this);
                persoMessageForm.Dispose(); persoMessageForm = null;
                if (res == DialogResult.OK)
                {
                    ZalmeRel.PTMLicenseForms.PTMLicense2 frmLic = new ZalmeRel.PTMLicenseForms.PTMLicense2();
                    frmLic.ShowDialog(this);
                    frmLic.Dispose(); frmLic = null;
                    bResult = lic2TrialRunning;
                }
                // A shown notice ends the check here, before the last-run date is updated and
                // before any registered-licence check runs.
                return bResult;
            }

            // Recorded only on paths that pass the trial stage, and feeds the clock test on the
            // next call.
            PTMUtilsCommon.PTMCSettingsProvider.Settings.LicenseLastDateRunning = DateTime.Now;

            if (l2p.Lic2IsRegistered)
            {
                // A refunded licence always blocks, after showing its notice.
                if (l2p.Lic2IsRefunded)
                {
                    ZalmeRel.PTMLicenseForms.PTMLicenseRefunded formLicRefunded = new ZalmeRel.PTMLicenseForms.PTMLicenseRefunded();
                    formLicRefunded.ShowDialog(this);
                    formLicRefunded.Dispose(); formLicRefunded = null;

                    return false;
                }

                // A suspended licence shows its notice at startup, on the auto-update path or for
                // rental. Rental is then blocked; otherwise ordinary calls continue and the
                // auto-update call is refused.
                if (l2p.Lic2IsSuspended)
                {
                    if (runAtStartup || useForAutoUpdate || l2p.Lic2IsRentalVersion)
                    {
                        ZalmeRel.PTMLicenseForms.PTMLicenseSuspended formLicSuspended = new ZalmeRel.PTMLicenseForms.PTMLicenseSuspended(useForAutoUpdate);
                        formLicSuspended.ShowDialog(this);
                        formLicSuspended.Dispose(); formLicSuspended = null;
                    }

                    if (l2p.Lic2IsRentalVersion)
                        return false;

                    return !useForAutoUpdate;
                }

                // A rental licence past expiry gets a grace period. The expired notice shows at
                // startup or once the helper reports 14 days past expiration, and access is
                // refused only in that second case.
                if (l2p.Lic2IsRentalVersion)
                {
                    Licence2Helper l2h = new Licence2Helper();
                    bool ar14DaysExplired = l2h.Are14DaysAfterExpirationPassed;

                    if (l2h.IsExpired)
                    {
                        if (runAtStartup || ar14DaysExplired)
                        {
                            PTMLicenseExpired formLicExpired = new PTMLicenseExpired();
                            formLicExpired.ShowDialog(this);
                            formLicExpired.Dispose(); formLicExpired = null;
                        }
                        return !ar14DaysExplired;
                    }
                }

                // The licence caps the version it may be updated to. When the cap is at or below
                // the rounded current version, for example a cap of 7 with version 7.2, a renewal
                // is needed before a new major release.
                bool bAppNeedUpdateDueLicExp = l2p.Lic2MaxVersionUpdate <= Convert.ToInt32(PTMUtilsCommon.PTMCSettingsProvider.Settings.ApplicationVersion);

                if (bAppNeedUpdateDueLicExp && !l2p.Lic2IsRentalVersion)
                {
                    if (useForAutoUpdate || runAtStartup)
                    {
                        // The renewal form appears only when the startup probe found a newer major
                        // version. It blocks the auto-update path but lets the application itself
                        // go on.
                        if (PTMUtilsCommon.PTMCSettingsProvider.Settings.LatestNewMajorVersion > 0)
                        {
                            ZalmeRel.PTMLicenseForms.PTMLicenseRenewal frmLicRenewal = new ZalmeRel.PTMLicenseForms.PTMLicenseRenewal();
                            frmLicRenewal.ShowDialog(this);
                            frmLicRenewal.Dispose(); frmLicRenewal = null;

                            return !useForAutoUpdate;
                        }
                    }
                }
            }

            // The result is true here, since every expired state showed its notice and returned
            // earlier.
            return bResult;
        }

        #endregion License Validation

        #region CheckForNewUpdates
        /// <summary>
        /// Check if there are available updates for PPMPro/PPMLite
        /// </summary>
        /// <param name="updatePackage">Update type (Minor / Major)</param>
        /// <returns></returns>
        private static bool CheckForNewUpdates(PTMUpdatePackageType updatePackage)
        {
                // Update packages are recognised as executables in the startup folder whose names
                // begin with the package prefix.
                string[] exes = System.IO.Directory.GetFiles(Application.StartupPath, @"*.exe");
                
                try
                {
                    Application.DoEvents();
                    string PTMUpdateManager = Application.StartupPath + @"\PTMUpdateManager.exe";  // This will be always the NEWEST/LATEST AUTOUPDATER
                    string PTMUpdateManTMP  = Application.StartupPath + @"\PTMUpdateMan_tmp.exe";  // This is a temp where PTMUpdateManager is saved

                    // Pro and Lite builds look for different prefixes, both carried by the update
                    // package type.
                    string prefix = "";
                    if (PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
                        prefix = updatePackage.UpdateFilePrefixProVersion;
                    else
                        prefix = updatePackage.UpdateFilePrefixLiteVersion;
					
                    for (int i = 0; i < exes.Length; i++)
                    {
                        // Strips the directory. LastIndexOfAny returns -1 when there is no
                        // separator, so adding 1 keeps the whole name.
                        string currentFile = exes[i].Substring(exes[i].LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }) + 1);
                        // The length test keeps Substring from throwing on names shorter than the
                        // prefix. The file name is lowercased before comparing, and nothing
                        // happens unless the update manager executable is present.
                        if (currentFile.Length >= prefix.Length &&
                            currentFile.ToLower().Substring(0, prefix.Length).Equals(prefix) &&
                            File.Exists(PTMUpdateManager))
                        {
                            Application.DoEvents();

                            // The update manager runs from a temporary copy. A stale copy is
                            // deleted first because File.Copy with two arguments does not
                            // overwrite.
                            if (File.Exists(PTMUpdateManTMP))
                                File.Delete(PTMUpdateManTMP);

                            Application.DoEvents();
                            File.Copy(PTMUpdateManager, PTMUpdateManTMP);
                            
                            MessageBox.Show("The application has detected new updates." + "\r\n" + "The updates will be installed.",
                                "Auto Update Module",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);

                            // process Checks;
                            string startWPath = Application.ExecutablePath;
                            // Same path trimming as above, giving just this executable's file name
                            // for the update manager.
                            int newindex = startWPath.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }) + 1;
                            startWPath = startWPath.Substring( newindex, startWPath.Length - newindex);

                            // Arguments are built with single quotes and switched to double quotes
                            // at launch, so each path stays one argument even with spaces, for
                            // example U "C:\App\pkg.exe" "App.exe" followed by the quoted licence
                            // key.
                            string extraParams = string.Format("U '{0}' '{1}' '{2}'", exes[i], startWPath, Licence2Provider.Licence2Data.Lic2CUK);

                            Process.Start(PTMUpdateManTMP, extraParams.Replace("'", "\"") );
                            
                            // Exit old process
                            Application.Exit();
                            // Only the first matching package is handled; returning true tells
                            // Main not to start the main form.
                            return true;
                        }
                    }

                    // When no package matched, a temporary copy left from an earlier run is
                    // removed.
                    if (File.Exists(PTMUpdateManTMP))
                        File.Delete(PTMUpdateManTMP);

                    Application.DoEvents();
                }
                catch
                {
                }
                // Also returned when any step above threw, since the catch swallows the exception.
                return false;
        }

        #endregion CheckForNewUpdates

        #region MenuCreator

        /// <summary>
        /// Create Menu for UISidebar
        /// </summary>
        /// <param name="menuTag">Current menu tag</param>
        /// <param name="arrSubMenuItemTags">Tag collection</param>
        /// <param name="arrSubMenuNewGroup">Indicator for adding new dividers inside current menusin(bool)</param>
        /// <param name="bShowWindowList">If TRUE wil show MDI forms in menu</param>
        protected void CreateMenu(string menuTag, ArrayList arrSubMenuItemTags, ArrayList arrSubMenuNewGroup, bool bShowWindowList)
        {
            // Each call appends one top-level submenu to the single main menu bar. Every tag is
            // looked up in the resource decorator for its caption and 16-pixel image.
            PTMUtilsGUI.PTMGUIControl resDef = default(PTMUtilsGUI.PTMGUIControl);
            Bar bar1 = null;
            DevExpress.XtraBars.BarAndDockingController barAndDockingController1 = null;

            // The bar manager, its look-and-feel controller and the main menu bar are built only
            // on the first call; later calls take bar 0.
            if (m_barManager == null)
            {
                barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController();

                barAndDockingController1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
                barAndDockingController1.LookAndFeel.UseDefaultLookAndFeel = false;
                barAndDockingController1.LookAndFeel.UseWindowsXPTheme = false;
                barAndDockingController1.AppearancesBar.Bar.BackColor = PTMUtilsGUI.PTMGUIColors.COLOR_FORM_BACK;
                barAndDockingController1.AppearancesBar.Bar.Options.UseBackColor = true;

                m_barManager = new DevExpress.XtraBars.BarManager();
                bar1 = new DevExpress.XtraBars.Bar();
                m_barManager.Bars.Add(bar1);

                m_barManager.Controller = barAndDockingController1;
                m_barManager.MainMenu = bar1;
                m_barManager.Form = this;
                m_barManager.AllowCustomization = false;
                m_barManager.AllowQuickCustomization = false;

                bar1.OptionsBar.UseWholeRow = true;
                bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
                bar1.Appearance.BackColor = PTMUtilsGUI.PTMGUIColors.COLOR_FORM_BACK;
                bar1.Appearance.Options.UseBackColor = true;


                barAndDockingController1.AppearancesBar.SubMenu.Menu.BackColor = Color.White;
                barAndDockingController1.AppearancesBar.SubMenu.SideStrip.BackColor = Color.Gainsboro;
                barAndDockingController1.PropertiesBar.SubmenuHasShadow = false;
            }
            else
                bar1 = m_barManager.Bars[0];

            // BeginInit and EndInit bracket all item additions, so the manager applies them
            // together.
            m_barManager.BeginInit();

            bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            resDef = PTMGUIDecorator.Instance.GetResourceDef(menuTag);

            DevExpress.XtraBars.BarSubItem subItem1 = new DevExpress.XtraBars.BarSubItem();
            subItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;

            // A negative image index means the resource has no image, and only the caption is set.
            if (resDef.resourceImageIndex >= 0)
                subItem1.Glyph = PTMGUIDecorator.Instance.GraphicResourceLibrary.GetImage16(resDef.resourceImageIndex);
            subItem1.Caption = resDef.resourceText;
            m_barManager.Items.Add(subItem1);

            // Submenus appear left to right in call order.
            bar1.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(subItem1));

            PTMGUIDecorator PTMGUIDec = PTMUtilsGUI.PTMGUIDecorator.Instance;
            for (int i = 0; i < arrSubMenuItemTags.Count; i++)
            {
                resDef = PTMGUIDec.GetResourceDef(arrSubMenuItemTags[i].ToString());

                DevExpress.XtraBars.BarButtonItem bbiItem;
                bbiItem = new DevExpress.XtraBars.BarButtonItem();
                bbiItem.Tag = arrSubMenuItemTags[i].ToString();
                bbiItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                bbiItem.Caption = resDef.resourceText;
                
                if (resDef.resourceImageIndex >= 0)
                    bbiItem.Glyph = PTMGUIDec.GraphicResourceLibrary.GetImage16(resDef.resourceImageIndex);
                
                // All items share MenuItem_Click, which dispatches on the Tag set above.
                bbiItem.ItemClick += new ItemClickEventHandler(this.MenuItem_Click);
                
                bool bDivider = false;
                // A group list, when given, is indexed in step with the tags and must be at least
                // as long; true draws a divider before that item.
                if (arrSubMenuNewGroup != null)
                    bDivider = (bool) arrSubMenuNewGroup[i];

                subItem1.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(bbiItem, bDivider));
                m_barManager.Items.Add(bbiItem);
            }

            // The MDI window list reuses the submenu's own resource text and image and sits after
            // a divider at the end.
            if (bShowWindowList)
            {
                resDef = PTMGUIDec.GetResourceDef(menuTag);
                DevExpress.XtraBars.BarMdiChildrenListItem mdiList = new DevExpress.XtraBars.BarMdiChildrenListItem();
                m_barManager.Items.Add(mdiList);
                mdiList.Caption = resDef.resourceText;
                mdiList.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                if (resDef.resourceImageIndex >= 0)
                    mdiList.Glyph = PTMUtilsGUI.PTMGUIDecorator.Instance.GraphicResourceLibrary.GetImage16(resDef.resourceImageIndex);

                subItem1.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(mdiList, true));
            }

            m_barManager.EndInit();
        }
        #endregion MenuCreator

        #region Initial Load Handling (Time Consuming Ones)

        /// <summary>
        /// Main Form loading event handler; This event handler, handles:
        /// a> Handling of Upgrading to new version of database
        /// b> Validate User License in case here
        /// d> Main menu items populate 
        /// e> SideBar/TreeListUI Objects loading & populate
        /// f> Loading of the the last saved Portfolio
        /// g> Bring splash screen.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void FormMain_Load(object sender, System.EventArgs e)
        {
            // Layout is resumed after the handlers are attached further down.
            this.SuspendLayout();

            if (DesignMode)
                return;

            // The splash covers the database and licence work and is closed before the licence
            // dialogs, which then appear on their own.
            SplashScreen(true);
            
            this.Text = "";

            DataTable dt = null;
            PTMDBAccess DBAccess = new PTMDBAccess();

            // -- Step 1: --
            try
            {
                // Reading the version table also tests that the database can be reached; if it
                // fails, an error is shown and the application exits.
                dt = DBAccess.TableDataLoad("SysVersion", null, false);
            }
            catch
            {
                MessageBox.Show(this,
                      PTMGUIDecorator.Instance.GetResourceDef("5066").resourceText,
                      PTMGUIDecorator.Instance.GetApplicationTitle,
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }
            
            #region New Implementation
            // Patches run before the licence sync and before the version comparison below, which
            // then reads the patched state.
            ApplyAllNewPatches();

            // -- Step 5; inital sync with server
            Licence2Processor lic2Proc = new Licence2Processor();

            // -- Step 2.b: license version mismatch
            bool hasRental = Licence2Provider.Licence2Data.Lic2IsRentalVersion;
            
            // -- Step 3; try to sync with server
            lic2Proc.LicDataSyncWithServer(true);
            lic2Proc.UpdateOnlineSoftwareVersionRecord();

            #region Inform user accordingly - start
            // The rental flag was captured before the server sync. A registered licence whose flag
            // changed during the sync gets one message naming the new payment type.
            if (Licence2Provider.Licence2Data.Lic2IsRegistered &&   // this is on in case of Registered
                hasRental != Licence2Provider.Licence2Data.Lic2IsRentalVersion)
            {
                string sw = ( "The payment type for your licence has been changed from 'Upfront' to 'Rental'.");
                if(!Licence2Provider.Licence2Data.Lic2IsRentalVersion)
                    sw = ( "The payment type for your licence has been changed from 'Rental' to 'Upfront'.");

                MessageBox.Show(this,
                    sw,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            #endregion Inform user accordingly - end

            // Close splash screen
            SplashScreen(false);
            // Startup licence check. Its result gates the data loading at the end but not the menu
            // creation.
            bool bRunApp = DVLic(true);
            
            #endregion New Implementation
            // dt is non-null here because a failed load returned above; the table is read again
            // after patching.
            if (dt != null)
            {
                // -- Step 3: --
                dt = DBAccess.TableDataLoad("SysVersion", null, false);

                // -- Step 4: check/set if old DB is to be used or new version was applied --
                decimal appVers = PTMUtilsCommon.PTMCSettingsProvider.Settings.ApplicationVersion;
                decimal dbVers  = PTMUtilsCommon.PTMCSession.DBVersion;

                // int.MinValue marks an unknown application version, set by
                // RollbackPreviousVersion. The database version is adopted in that case, so a
                // rollback does not trip the mismatch check.
                if (appVers == int.MinValue)
                {
                    appVers = dbVers;
                    PTMUtilsCommon.PTMCSettingsProvider.Settings.ApplicationVersion = dbVers;
                }

                // Any other difference between the two versions is fatal: application 7.46 against
                // database 7.45 shows the error and exits.
                if (appVers != dbVers)
                {
                    MessageBox.Show(this,
                        PTMGUIDecorator.Instance.GetResourceDef("5081").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
            }

            // -- Step 5: initialize session; to be save in case of changes application properties --
            PTMUtilsCommon.PTMCSession.SessionInstance.MainForm = this;
            // The closing prompt is attached on every run that gets this far, even when the
            // licence check failed. The Closed handler that saves settings is attached only in the
            // licensed branch below.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
            UISideBar1.SideBarEvent += new PTMEClickEventHandler(this.UISideBar1_SideBarEvent);

            // -- Step 6: --
            this.ResumeLayout(false);

            // -- Step 7: --
            #region Create Main Menus
            ArrayList arrSubMenuItemTags;
            ArrayList arrSubMenuIsNewDiv;
            Thread newThread;
            // -- File Menu -- 
            arrSubMenuItemTags = new ArrayList( new string[] { "3023", "3024" } );
            // Divider flags pair with the tags by index; the item appended next starts a new
            // group.
            arrSubMenuIsNewDiv = new ArrayList(new bool[] { false, false });
            
            arrSubMenuItemTags.Add( "3022");
            arrSubMenuIsNewDiv.Add(true);
            CreateMenu("3020", arrSubMenuItemTags, arrSubMenuIsNewDiv, false);
            
            // -- Help Menu -- 
            CreateMenu("3090", new ArrayList(new string[] { "3091" }), null, false);
            
            // -- Portfolio Menu -- 
            CreateMenu("3000", new ArrayList(new string[] { "3001", "3002" }), null, false);
            
            // -- Settings Menu -- 
            CreateMenu("3070", new ArrayList(new string[] { "3072" }), null, false);
            
            // -- Contact Manager Menu -- 
            CreateMenu("3010", new ArrayList(new string[] { "3015" }), null, false);
            
            // -- Exntended Report Menu --
            CreateMenu("3080", new ArrayList(new string[] { "3081", "3082" }), null, false);
        
            // -- Window Menu --
            CreateMenu("3060", new ArrayList(new string[] { "3061", "3062", "3063"}), null, true);
            
            // -- Select New/Edit License as per the Licence Package
            if (PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_LITE)
            {
                // Lite builds always offer the conversion item, which calls the transform with
                // lite2Pro true.
                CreateMenu("3040", new ArrayList(new string[] { "3041", "3043", "1226", "1231", "1237", "3042"}), 
                    new ArrayList(new bool[]{ false, true, true, false, true, true}), false);
            }
            else
            {
                // Pro builds offer the reverse conversion only when the registration database file
                // exists in the application root.
                if (File.Exists(PTMUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder + @"\" + 
                    PTMUtilsCommon.PTMCSession.SessionInstance.DataBaseFileNameReg))
                {
                    CreateMenu("3040", new ArrayList(new string[] { "3041", "3043", "1226", "1231", "1238", "3042" }),
                        new ArrayList(new bool[] { false, true, true, false, true, true }), false);
                }
                else
                {
                    CreateMenu("3040", new ArrayList(new string[] { "3041", "3043", "1226", "1231", "3042" }),
                        new ArrayList(new bool[] { false, true, true, false, true }), false);
                }
            }
            
            #endregion Create Main Menus

            // -- Step 8: --
            if (bRunApp)
            {
                #region Handle for the old database use.
                // Migration from old installs runs before any portfolio is loaded.
                HandleDatabaseReFill();
                #endregion Handle Refil for old database use.

                // The wizard runs only when no portfolio exists. Otherwise the default portfolio
                // loads, and the early warning view opens when that portfolio has it active.
                if (!RunWizzard(false))
                {
                    PortFolioLoad(null);
                    if (m_bEWActive)
                        EarlyWarningView();
                }

                // The update check runs on a background thread while the UI timer polls every
                // second. The timer acts only when it can take the session's lock object.
                if (PTMUtilsCommon.PTMCSettingsProvider.Settings.AutoCheckForUpdatesOnStartup)
                {
                    newThread = new Thread(new ThreadStart(ALVORIAAutoUpdateAsync.CheckForUpdatesAsync));
                    newThread.Name = "PTM_Auto_Update_Thread";

                    timer1.Interval = 1000;
                    timer1.Tick += new EventHandler(timer1_Tick);
                    timer1.Start();

                    newThread.Start();
                }

                // Saves settings on close, for licensed runs only.
                this.Closed += new EventHandler(this.FormMain_Closed);
            }
        }
        #endregion Initial Load Handling (Time Consuming Ones)

        #region Apply all new patches

        /// <summary>
        /// Apply all new patches
        /// </summary>
        private void ApplyAllNewPatches()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                
                // A database reporting a version from 7.44 to 7.45 inclusive is set to 1.00 before
                // the patch run, so the patches see version 1.00.
                if (PTMUtilsCommon.PTMCSession.DBVersion >= 7.44M &&
                    PTMUtilsCommon.PTMCSession.DBVersion <= 7.45M)
                        PTMUtilsCommon.PTMCSession.DBVersion = 1.00M;

                IPTMPatches pp = new ALVORIAPatchBase();
                pp.ApplyAllPatches();

                pp = null;

                // A negative licence version number is replaced with the current application
                // version.
                if (Licence2Provider.Licence2Data.Lic2VersionNumber < 0)
                    Licence2Provider.Licence2Data.Lic2VersionNumber = PTMUtilsCommon.PTMCSettingsProvider.Settings.ApplicationVersion;

                // The title is set only when every step above succeeded; after an exception, the
                // empty title set in FormMain_Load remains.
                this.Text = PTMGUIDecorator.Instance.GetApplicationTitle;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this,
                    exc.Message,
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The cursor is restored even after an error.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion Apply all new patches

        #region Load Previous Portfolio

        /// <summary>
        /// Method to load previously open portfolio...
        /// </summary>
        /// <param name="portfoloID">Portfolio ID to load; empty for the default portfolio</param>
        private void PortFolioLoad(string portfoloID)
        {
            bool bResult = false;
            bool bNoPortfilio = false;

            PTMDBAccess DBAccess   = new PTMDBAccess();
            DataTable   dataTable  = null;

            // The first query reads all portfolios; the second looks for the requested one.
            dataTable = DBAccess.TableDataLoad("Portfolio", null, false);
            bNoPortfilio = (dataTable.Rows.Count == 0);
            
            // Null and empty both select the portfolio flagged as default.
            if (portfoloID == null)
                portfoloID = "";

            if (portfoloID.Length == 0)
                dataTable = DBAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("DefaultP", true), false);
            else
                dataTable = DBAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", portfoloID), false);

            bNoPortfilio = bNoPortfilio || dataTable.Rows.Count == 0;
            // Only an exact single match is loaded. Zero or several rows leave the session, the
            // status bar and the early-warning flag unchanged.
            if (dataTable.Rows.Count == 1)
            {
                PTMCSession session = PTMCSession.SessionInstance;

                session.Portfolio = new PTMCPortfolio( dataTable.Rows[0]);
                // A non-empty stored password must be entered again before the portfolio is
                // accepted.
                if( session.Portfolio.PortfolioPass.Length != 0 )
                {
                    FormDialogLoginPassword frmPass = new FormDialogLoginPassword(session.Portfolio.PortfolioPass, PTMCSession.SessionInstance.Portfolio.PortfolioID);
                    frmPass.ShowDialog(this);
                    bResult = frmPass.IsValidPasswordEntered();
                    frmPass.Dispose();
                }
                else
                    bResult = true;

                if( bResult)
                {
                    // On success, the portfolio is rebuilt from the row and the display currency
                    // taken from it. When the ID is non-empty, the property manager opens through
                    // the side bar handler's 1005 branch.
                    session.Portfolio = new PTMCPortfolio( dataTable.Rows[0]);
                    PTMGUIDecorator.Instance.CurrentCurrency = dataTable.Rows[0]["PortfolioCurrency"].ToString();

                    if (session.Portfolio.PortfolioID.Length != 0)
                        UISideBar1_SideBarEvent(UISideBar1, new PTMEControlEventArgs("1005"));
                }
                else
                    session.Portfolio = new PTMCPortfolio( );

                // -- Step 2: --
                StatusBarManage();
                // The early-warning flag is read from the row even when the password was refused.
                m_bEWActive = (bool) dataTable.Rows[0]["IsEarlyWarningActive"];

            }
        }

        /// <summary>
        /// Public, so it can be called from outside; refreshes both text panels from the session's
        /// current portfolio.
        /// </summary>
        public void StatusBarManage()
        {
            // -- Step 1: --
            PTMCSession session = PTMCSession.SessionInstance;

            // -- Step 2: --
            statusBarPanel1.Text =  PTMGUIDecorator.Instance.GetResourceDef("1035").resourceText + "  " +
                                    session.Portfolio.PortfolioName;
            // Collapses a double space to one, then pads with two spaces. A label with the name
            // "Main" becomes the label, one space, "Main" and two padding spaces; with an empty
            // name, the label is followed by three spaces.
            statusBarPanel1.Text = statusBarPanel1.Text.Replace("  ", " ") + "  ";
        
            // -- Step 3: --
            statusBarPanel3.Text = "Portfolio Name: " + session.Portfolio.PortfolioDesc;
            // Same collapse for the description panel, which springs to fill the remaining width.
            statusBarPanel3.Text = statusBarPanel3.Text.Replace("  ", " ");
        }

        #endregion Load Previous Portfolio

        #region Portfolio Related

        /// <summary>
        /// Closes children one at a time by always closing index 0, since MdiChildren is read again
        /// each pass and shrinks as forms close. Returns true in every path.
        /// </summary>
        private bool CloseAllMDIWindwos()
        {
            if (this.MdiChildren.Length == 0)
                return true;

            while (true)
            {
                if (this.MdiChildren.Length == 0)
                    break;
                
                this.MdiChildren[0].Close();
            }

            // The contact reload flag is cleared only when there were children to close.
            PTMUtilsCommon.PTMCSession.reloadContact = false;

            return true;
        }

        /// <summary>
        /// Launch Portfolio Select form; 
        /// </summary>
        private void PortfolioShowFormSelect()
        {
            // All child forms are closed before the selection dialog opens.
            if(!CloseAllMDIWindwos())
                return;

            // -- Step 1: --
            FormDialogPortfolioSelect frmSelect = new FormDialogPortfolioSelect();
            // The dialog opens only when the select form reports portfolio data, after which the
            // property manager reopens through the 1005 branch; the status bar is refreshed in
            // either case.
            if (frmSelect.HasProtfolioData())
            {
                frmSelect.ShowDialog(this);
                UISideBar1_SideBarEvent(UISideBar1, new PTMEControlEventArgs("1005"));
            }
            StatusBarManage();
        }

        /// <summary>
        /// Check for existing portfolio; just visual alert
        /// </summary>
        /// <returns>TRUE if a portfolio exists</returns>
        private bool CheckForExistingPortfolio()
        {
            // A portfolio counts as loaded when its ID is non-empty; otherwise an information
            // message is shown and the caller stops.
            if (PTMCSession.SessionInstance.Portfolio.PortfolioID.Length == 0)
            {
                MessageBox.Show(this, 
                    PTMGUIDecorator.Instance.GetResourceDef("5015").resourceText, 
                    PTMGUIDecorator.Instance.GetApplicationTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Check for existing portfolio; no visual alert
        /// </summary>
        /// <returns>TRUE if a portfolio exists</returns>
        private bool CheckForExistingPortfolioSilent()
        {
            // Same test without the message, used where a missing portfolio leads to the wizard
            // instead.
            if (PTMCSession.SessionInstance.Portfolio.PortfolioID.Length == 0)
                return false;
            return true;
        }
        #endregion Portfolio Related

        #region Splash Creen
        private void SplashScreen(bool bShow)
        {
            // Forwards to the inherited two-argument overload with null as the second argument.
            SplashScreen(bShow, null);
        }
        #endregion Splash Creen

        #region Menu Event Handlers
        /// <summary>
        /// UISideBar1_SideBarEvent: Handle side bar navigation; this branch, handle one or more form lanunching.
        /// each if can launch on, more one/two forms or/and complex logic. (see default contact if syntax). -- this is
        /// the classic PTM main menu.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PTMEControlEventArgs"/> instance containing the event data.</param>
        private void UISideBar1_SideBarEvent(object sender, PTMEControlEventArgs e)
        {
            // Empty tags are ignored.
            if (e.ControlTag.Length == 0)
                return;

            
            try
            {
                // Most branches keep the same order. A failed licence check returns, while a
                // failed portfolio check or an already open form breaks. Otherwise the child is
                // created under a splash screen.
                switch (e.ControlTag)
                {
                    case "1006":        // -- TENANTS --
                        {
                            if (!DVLic(false))
                                return;

                            if (!CheckForExistingPortfolio())
                                break;

                            // When the form is already open, ChecksIfThisFormsIsOpened has
                            // maximized and activated it, so nothing new is created.
                            if (ChecksIfThisFormsIsOpened(typeof(FormMainTenant).ToString()))
                                break;

                            SplashScreen(true);
                            FormBaseContainer frmTenant = new FormMainTenant();
                            frmTenant.MdiParent = this;
                            frmTenant.Show();
                            SplashScreen(false);
                        } break;

                    case "1005":        // -- PROPERTY MANAGER --
                        {
                            if (!DVLic(false))
                                return;

                            if (!CheckForExistingPortfolio())
                                break;

                            if (ChecksIfThisFormsIsOpened(typeof(FormMainPropertyDetail).ToString()))
                                break;

                            SplashScreen(true);
                            FormBaseContainer frmProperty = new FormMainPropertyDetail();
                            frmProperty.MdiParent = this;
                            frmProperty.Show();
                            SplashScreen(false);
                        } break;

                    case "1007":        // -- SUPPORT --
                        {
                            // The support form needs neither a licence nor a portfolio.
                            if (ChecksIfThisFormsIsOpened(typeof(FormMainSupport).ToString()))
                                break;

                            FormMainSupport frmTax = new FormMainSupport();
                            frmTax.MdiParent = this;
                            frmTax.Show();
                        } break;

                    case "1008":        // -- FINANCE --
                        {
                            if (!DVLic(false))
                                return;

                            if (!CheckForExistingPortfolio())
                                break;

                            if (ChecksIfThisFormsIsOpened(typeof(FormMainFinance).ToString()))
                                break;

                            SplashScreen(true);
                            FormBaseContainer frmFin = new FormMainFinance();
                            frmFin.MdiParent = this;
                            // Finance opens maximized; the tenant and property forms keep their
                            // own default state.
                            frmFin.WindowState = FormWindowState.Maximized;
                            frmFin.Show();
                            SplashScreen(false);
                        } break;

                    case "1010":        // -- TAX MANAGER --
                        {
                            if (!DVLic(false))
                                return;

                            if (!CheckForExistingPortfolio())
                                break;

                            if (ChecksIfThisFormsIsOpened(typeof(FormDialogTaxManager).ToString()))
                                break;

                            SplashScreen(true);
                            FormBaseEntity frmTaxManager = new FormDialogTaxManager();
                            frmTaxManager.MdiParent = this;
                            frmTaxManager.WindowState = FormWindowState.Maximized;
                            frmTaxManager.Show();
                            SplashScreen(false);
                        } break;

                    case "1009":        // -- REPORT --
                        {
                            if (!DVLic(false))
                                return;

                            if (!CheckForExistingPortfolio())
                                break;

                            if (ChecksIfThisFormsIsOpened(typeof(FormMainReport).ToString()))
                                break;

                            SplashScreen(true);
                            FormBaseContainer frmRep = new FormMainReport();
                            frmRep.WindowState = FormWindowState.Maximized;
                            frmRep.MdiParent = this;
                            frmRep.Show();
                            SplashScreen(false);
                        } break;
                    // Closing goes through FormMain_Closing, which can still cancel it.
                    case "1206":
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from opening a child is shown in a message box instead of
                // propagating.
                MessageBox.Show(this, ex.Message, 
                    PTMGUIDecorator.Instance.GetApplicationTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// this if allow only one form to be opened simultaneous..
        /// </summary>
        /// <param name="frmType">the form (runtime type) to be checked</param>
        /// <returns></returns>
        private bool ChecksIfThisFormsIsOpened(string frmType)
        {
            // Returns true when a child with the given full type name is open, after maximizing
            // and activating it. Report form types are skipped, so they never count as open.
            m_htTags.Clear();
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                // Full type names from GetType().ToString() are compared, matching what callers
                // pass via typeof(...).ToString().
                string text = this.MdiChildren[i].GetType().ToString();
                if (!text.Equals(typeof(FormReport).ToString()) &&
                    !text.Equals(typeof(FormReportProfitAndLoss).ToString()))
                {
                    m_htTags.Add(text, text);

                    if (frmType.Equals(text))
                    {
                        FormBase frmOpened = this.MdiChildren[i] as FormBase;
                        frmOpened.WindowState = FormWindowState.Maximized;
                        frmOpened.Activate();
                    }
                }
            }
            return m_htTags.ContainsKey(frmType);
        }

        /// <summary>
        /// MenuItem_Click: this branch init the Menu opperation
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs"/> instance containing the event data.</param>
        private void MenuItem_Click(object sender, ItemClickEventArgs e)
        {
            // Items without a tag, such as the submenus, are ignored.
            if (e.Item.Tag == null)
                return;

            try
            {
                // The tags match those passed to CreateMenu in FormMain_Load.
                switch (e.Item.Tag.ToString())
                {
                    case "3022":        // -- EXIT --
                        this.Close();
                        break;

                    case "3061":        // -- CASCADE --
                        this.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
                        break;

                    case "3062":        // -- TILE HORIZONTALY --
                        this.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
                        break;

                    case "3063":        // -- TILE VERTICALY --
                        this.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
                        break;

                    case "3091":
                        // The wizard item needs a valid licence; the wizard's result is not used
                        // here.
                        if (!DVLic(false))       // -- QUICK START WIZZARD --
                            break;
                        RunWizzard(true);
                        break;

                    case "3001":        // -- SELECT PROTFOLIO --
                        if (!DVLic(false))
                            break;
                        PortfolioShowFormSelect();
                        break;
                    
                    case "3072":                    // -- CONTACT MANAGER --
                        {
                            if (!DVLic(false))
                                return;

                            if (ChecksIfThisFormsIsOpened(typeof(FormMainContact).ToString()))
                                return;

                            SplashScreen(true);
                            FormBaseContainer frmContact = new FormMainContact();
                            frmContact.MdiParent = this;
                            frmContact.Show();
                            SplashScreen(false);
                        } break;

                    // Settings needs a loaded portfolio but no licence check.
                    case "3015":                    // -- SETTINGS... --
                        if (!CheckForExistingPortfolio())
                            return;

                        FormDialogSettings frmSettings = new FormDialogSettings();
                        frmSettings.ShowDialog(this);
                        frmSettings.Dispose();
                        frmSettings = null;
                        break;

                    case "3002":        // -- EDIT PROTFOLIO --
                        {
                            if (!DVLic(false))
                                break;

                            // With a portfolio loaded, the edit form opens; without one, the
                            // wizard is forced so that one can be created.
                            if (CheckForExistingPortfolioSilent())
                            {
                                PortfolioShowFormEdit();
                                break;
                            }

                            // Create Protfolio Wizzard
                            RunWizzard(true);
                        } break;

                    case "3081":        // -- EARLY WARNING VIEW --
                        if (!DVLic(false))
                            break;
                        EarlyWarningView();
                        break;

                    case "3082":        // -- EARLY WARNING EDIT --
                        if (!DVLic(false))
                            break;
                        EarlyWarningEdit();
                        break;

                    case "3023":        // -- BACKUP DATABASE --
                        {
                            if (!DVLic(false))
                                break;

                            DatabaseBackup( );
                        } 
                        break;

                    case "3024":        // -- RESTORE DATABASE --
                        {
                            if (!DVLic(false))
                                break;

                            // Called with an empty path; the return value is not used.
                            DatabaseRestore( "");
                        }
                        break;

                    case "3041":        // -- Help
                        HelpSystemShow(this);
                        break;

                    case "3043":
                        FormShowLicense();
                        break;

                    case "1226":        // -- checkForUpdates
                        // Passes the auto-update flag, so a suspended licence or a needed renewal
                        // blocks this item.
                        if (!DVLic(false, true)) 
                            break;
                        ShowAutoUpdateModule();
                        break;

                    case "1231":
                        RollbackPreviousVersion();
                        break;

                    case "3042":        // -- AboutMe
                        FormBaseEntity form = new FormDialogAbout();
                        form.ShowDialog(this);
                        form.Dispose();
                        form = null;
                        break;

                    // Returns right after the transform, skipping the break.
                    case "1237" :
                        TransformPro2LiteAndViceVersa(true);
                        return;

                    case "1238":        // Lite 2 Pros
                        TransformPro2LiteAndViceVersa(false);
                        return;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The splash screen is hidden first, in case a branch failed between showing and
                // hiding it.
                SplashScreen(false);

                MessageBox.Show(this, ex.Message, 
                    PTMGUIDecorator.Instance.GetApplicationTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion Menu Event Handlers

        #region Helper Subroutines
        /// <summary>
        /// Run Wizzard Form for new account
        /// </summary>
        /// <param name="forceRun">TRUE to run the wizzard even if portfolios exist</param>
        private bool RunWizzard(bool forceRun)
        {
            // Returns true only when the wizard produced a portfolio ID and that portfolio was
            // loaded; any exception yields false.
            try
            {
                // When not forced, the wizard runs only on an empty portfolio table.
                if (!forceRun)
                {
                    PTMDBAccess DBAccess = new PTMDBAccess();

                    int recCont = DBAccess.TableDataRecordCount("Portfolio", null);
                    forceRun = (recCont == 0);
                }

                // Open children are closed only after the user agrees; answering No ends the call
                // with false.
                if (this.MdiChildren.Length > 0)
                {
                    DialogResult drslt = MessageBox.Show(this,
                        PTMGUIDecorator.Instance.GetResourceDef("5127").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle, 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (drslt == DialogResult.No)
                        return false;

                    while (true) 
                    {
                        if (this.MdiChildren.Length == 0) break;
                        this.MdiChildren[0].Close();
                    }
                }

                string portfoloID = "";
                if (forceRun)
                {
                    FormDialogWizzard formWizzard = new FormDialogWizzard();
                    formWizzard.ShowDialog(this);

                    portfoloID = formWizzard.PortfolioId;
                    formWizzard.Dispose(); formWizzard = null;
                }
                else
                {
                    return false;
                }

                // A wizard closed without creating a portfolio leaves the ID empty, and the call
                // returns false.
                if (portfoloID.Length > 0)
                {
                    PortFolioLoad(portfoloID);
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        private void RollbackPreviousVersion()
        {
            try
            {
                // Needs the backup folder; without it, an information message is shown and nothing
                // changes.
                string r = Application.StartupPath;

                string updateFileName = r + @"\PTMUpdateManager.exe";
                string sourceDBDir = r + @"\lptm_v_backups";

                if (!Directory.Exists(sourceDBDir))
                {
                    MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5087").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DialogResult dr =
                    MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5082").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                if (dr == DialogResult.No)
                    return;

                // process Checks;
                string startWPath = Application.ExecutablePath;
                int newindex = startWPath.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }) + 1;
                startWPath = startWPath.Substring(newindex, startWPath.Length - newindex);

                string extraParams = string.Format("R '{0}'", startWPath);

                // Storing int.MinValue marks the version as unknown, and FormMain_Load replaces it
                // with the database version on the next start. Settings are saved before the
                // external tool starts.
                PTMUtilsCommon.PTMCSettingsProvider.Settings.ApplicationVersion =
                    int.MinValue;
                PTMUtilsCommon.PTMCSettingsProvider.SettingsSave();
                // Launched with R and this executable's quoted name, for example R "App.exe"; the
                // application then exits.
                Process.Start(updateFileName, extraParams.Replace("'", "\""));

                // Exit old process
                Application.Exit();
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Show Auto Update Module
        /// </summary>
        private void ShowAutoUpdateModule()
        {
            // The session flag stops a second update dialog while one is open or being offered.
            if (PTMUtilsCommon.PTMCSession.SessionInstance.AutoUpdateFormOpened)
                return;

            try
            {
                ZalmeRel.PTMUpdateForms.FormAutoUpdate frmDlg = new ZalmeRel.PTMUpdateForms.FormAutoUpdate();
                frmDlg.ShowDialog(this);
                frmDlg.Dispose();
                frmDlg = null;
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, 
                    PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Run Early Warnint View Screen
        /// </summary>
        private void EarlyWarningView()
        {
            // -- Step 7: --
            if (!CheckForExistingPortfolio())
                return;

            // -- Step 8: --
            if (ChecksIfThisFormsIsOpened(
                typeof(FormMainEarlyWarningView).ToString()))
                return;

            // -- Step 9: --
            SplashScreen(true);

            // -- Step 10: --
            FormBaseContainer formMain = new FormMainEarlyWarningView();
            // Same open-once, splash-wrapped pattern as the side bar branches but with no licence
            // check; the menu handler checks the licence before calling.
            formMain.WindowState = FormWindowState.Maximized;
            formMain.MdiParent = this;
            formMain.Show();

            // -- Step 11: --
            SplashScreen(false);
        }

        /// <summary>
        /// Run Early Warnint Edit Screen
        /// </summary>
        private void EarlyWarningEdit()
        {
            // -- Step 13: --
            if (!CheckForExistingPortfolio())
                return;

            // -- Step 14: --
            if (ChecksIfThisFormsIsOpened(
                typeof(FormMainEarlyWarningEdit).ToString()))
                return;

            // -- Step 15: --
            SplashScreen(true);

            // -- Step 16: --
            FormBaseContainer formMain = new FormMainEarlyWarningEdit();
            // Same pattern as EarlyWarningView, for the edit form.
            formMain.MdiParent = this;
            formMain.WindowState = FormWindowState.Maximized;
            formMain.Show();

            // -- Step 17: --
            SplashScreen(false);
        }

        /// <summary>
        /// Launch Portfolio Edit form;
        /// </summary>
        private void PortfolioShowFormEdit()
        {
            // The edit form is modal and opens only after all children are closed.
            if( !CloseAllMDIWindwos())
                return;

            FormBase frml = new FormMainPortfolio();
            frml.ShowDialog(this);
            frml.Dispose();
            frml = null;
        }
        #endregion Helper Subroutines

        #region Event Handlers To initiate Backuo/Restore
        /// <summary>
        /// FormMain_Closing event; shows the backup reminder and asks for exit confirmation
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A reminder time already in the past shows the backup reminder before the exit
            // question.
            PTMCSettings settings = PTMCSettingsProvider.Settings;
            if (settings.BackupReminderTime.CompareTo(DateTime.Now) < 0)
            {
                // Show Backup Message
                FormDialogBackupReminder frmBackup = new FormDialogBackupReminder();
                frmBackup.ShowDialog(this);
                frmBackup.Dispose();
                frmBackup = null;
            }

            // Exit Question
            DialogResult dr =
                MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5003").resourceText,
                    PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            // The exit question defaults to No, and No cancels the close, even though the reminder
            // may already have been shown.
            if (dr == DialogResult.No)
                e.Cancel = true;
        }

        /// <summary>
        /// Backup the database to location space
        /// </summary>
        private void DatabaseBackup()
        {
            // Hands the whole backup to the backup-restore utility.
            PTMUtilsDBUpdater.ALVORIAUtilsDBBackupRestore backupRestore = new PTMUtilsDBUpdater.ALVORIAUtilsDBBackupRestore();
            backupRestore.DatabaseBackup();
        }

        /// <summary>
        /// Run Restore form; restore database to the desired location
        /// </summary>
        private bool DatabaseRestore(string oldDatabasePath)
        {
            
            bool bResult = false;

            // The count is taken once and index 0 is closed each pass, because the array shrinks
            // as children close; each child is also disposed.
            int mdChCount = this.MdiChildren.Length;
            for (int i = 0; i < mdChCount; i++)
            {
                Form frmChild = this.MdiChildren[0];
                frmChild.Close();
                frmChild.Dispose();
                frmChild = null;
            }

            try
            {
                FormBaseEntity frmDlg = new FormDialogRestore();
                frmDlg.ShowDialog(this);
                frmDlg.Dispose();
                frmDlg = null;

                // After the restore dialog, the default portfolio is reloaded and the early
                // warning view reopened when active.
                PortFolioLoad(null);
                if (m_bEWActive)
                    EarlyWarningView();
            }
            catch
            {
                // On failure, any children opened by the reload are closed.
                mdChCount = this.MdiChildren.Length;
                for (int i = 0; i < mdChCount; i++)
                    this.MdiChildren[0].Close();
            }

            return bResult;
        }
        #endregion Event Handlers To initiate Backuo/Restore

        private void HandleDatabaseReFill()
        {
            string oldDatabasePathVB6 = "";
            string oldDatabasePathRegular = "";

            PTMCSettings settings = PTMCSettingsProvider.Settings;
            // Old-install detection runs once, on the first application run, and its results
            // persist in settings flags.
            if (settings.ApplicationRunForFirstTime)
            {
                // Only Pro builds look for the regular previous database; every build looks for
                // the VB6 one.
                if (AlteRix.ALVORIAUtils.ALVORIAUtilsLicence.PTMLicensePackageType.PTMCurrentPackageType ==
                    AlteRix.ALVORIAUtils.ALVORIAUtilsLicence.PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
                    oldDatabasePathRegular = ZalmeRel.PTMBusinessLogic.PTMDBMigration.DBUpdatePreviousDBPathRegular;

                oldDatabasePathVB6 = ZalmeRel.PTMBusinessLogic.PTMDBMigration.DBUpdatePreviousDBPathVB6;

                settings.OldDatabaseExistVB6 = oldDatabasePathVB6.Length > 0;
                settings.OldDatabaseExistRegular = oldDatabasePathRegular.Length > 0;

                settings.ApplicationRunForFirstTime = false;
            }

            if (settings.OldDatabaseExistRegular || settings.OldDatabaseExistVB6)
            {
                // Migration is offered while it has not yet been done and while the reminder
                // setting is on. The paths are read again because the first-run block may not have
                // run in this session.
                if (!settings.DataBaseMigrated)
                {
                    if (settings.DataBaseMigratedShowReminderScreen)
                    {
                        if (AlteRix.ALVORIAUtils.ALVORIAUtilsLicence.PTMLicensePackageType.PTMCurrentPackageType ==
                          AlteRix.ALVORIAUtils.ALVORIAUtilsLicence.PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
                            oldDatabasePathRegular = ZalmeRel.PTMBusinessLogic.PTMDBMigration.DBUpdatePreviousDBPathRegular;

                        oldDatabasePathVB6 = ZalmeRel.PTMBusinessLogic.PTMDBMigration.DBUpdatePreviousDBPathVB6;

                        FormDialogDatabaseMigrate frmMigrate = new FormDialogDatabaseMigrate();
                        // The regular path wins when both exist; nothing migrates if the user
                        // declines or both paths are empty.
                        string oldDatabasePath = oldDatabasePathRegular.Length > 0 ? oldDatabasePathRegular : oldDatabasePathVB6;
                        if (frmMigrate.ShowDialog(this) == DialogResult.OK && oldDatabasePath.Length > 0)
                        {
                            PTMDBMigration migration = new PTMDBMigration(oldDatabasePath, PTMCSession.SessionInstance.ApplicationRootFolder + @"\" + PTMCSession.SessionInstance.DataBaseFileName);
                            // The session database connection is closed before the migration
                            // writes to the current database file.
                            PTMCSession.DbConnectionClose();
                            migration.DoUpdate();
                            // Marked migrated even when errors were collected. The errors replace
                            // #1 in the message as a list: errors a and b become a line break, " -
                            // a", a line break, " - b" and a final line break.
                            settings.DataBaseMigrated = true;
                            if (migration.DBMigrateErrors.Count != 0)
                                MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5069").resourceText.Replace("#1", "\r\n - " + String.Join("\r\n - ", (string[])migration.DBMigrateErrors.ToArray(typeof(string))) + "\r\n"), PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        frmMigrate.Dispose();
                    }
                }
            }

            // Settings are saved on every call, persisting the first-run and migration flags.
            PTMUtilsCommon.PTMCSettingsProvider.SettingsSave();
        }
        private void FormMain_Closed(object sender, System.EventArgs e)
        {
            // Attached only when the licence check passed at load.
            PTMUtilsCommon.PTMCSettingsProvider.SettingsSave();
        }

        private void FormShowLicense()
        {
            try
            {
                FormBaseEntity formDialog = null;
                // Registered licences get the extended licence form; others get the entry form.
                if (Licence2Provider.Licence2Data.Lic2IsRegistered)
                    formDialog = new ZalmeRel.PTMLicenseForms.PTMLicense2Ex();
                else
                    formDialog = new ZalmeRel.PTMLicenseForms.PTMLicense2();
                
                formDialog.ShowDialog(this);
                formDialog.Dispose(); formDialog = null;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // TryEnter skips this tick while the lock is held elsewhere, and the timer tries
                // again a second later.
                if (Monitor.TryEnter(PTMUtilsCommon.PTMCSession.LockSyncronisation))
                {
                    try
                    {
                    // The lock enters again the monitor already held by TryEnter; both are
                    // released on the way out.
                    lock (PTMUtilsCommon.PTMCSession.LockSyncronisation)
                    {
                        // Stopping, disposing and nulling the timer makes the check below run only
                        // once; any exception is swallowed by the outer catch.
                        timer1.Stop();
                        timer1.Enabled = false;
                        timer1.Dispose();
                        timer1 = null;
   
                        CheckForNewVersionAsynroniously();
                    }
                    }
                    finally
                    {
                        Monitor.Exit(PTMUtilsCommon.PTMCSession.LockSyncronisation);
                    }
                }
            }
            catch
            {
            }
        }

        private void CheckForNewVersionAsynroniously()
        {
            decimal dbVers =
                PTMUtilsCommon.PTMCSession.DBVersion;
            
            // The available version comes from the auto-update parameters stored in the session.
            decimal availVers =
                Convert.ToDecimal(PTMUtilsCommon.PTMCSession.SessionInstance.AutoUpdateParameters.VersionNumber);

            // True when the licence cap is at or below the rounded application version.
            bool lic2MajorVerUp = Licence2Provider.Licence2Data.Lic2MaxVersionUpdate <= 
                    Convert.ToInt32(PTMCSettingsProvider.Settings.ApplicationVersion);

            // A non-rental licence that still allows a major update compares against the newer
            // major version found at startup instead.
            if (!Licence2Provider.Licence2Data.Lic2IsRentalVersion
                && !lic2MajorVerUp
                && PTMUtilsCommon.PTMCSettingsProvider.Settings.LatestNewMajorVersion > 0)
                    availVers = PTMUtilsCommon.PTMCSettingsProvider.Settings.LatestNewMajorVersion;

            // Database 7.45 against available 8 prompts the user. The session flag is held during
            // the question so that ShowAutoUpdateModule cannot open alongside it, and it is
            // cleared before that call. Otherwise the stored update parameters are replaced with a
            // fresh instance.
            if (dbVers < availVers &&
                !PTMUtilsCommon.PTMCSession.SessionInstance.AutoUpdateFormOpened)
            {
                PTMUtilsCommon.PTMCSession.SessionInstance.AutoUpdateFormOpened = true;
                if (DialogResult.Yes ==
                    MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5084").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    PTMUtilsCommon.PTMCSession.SessionInstance.AutoUpdateFormOpened = false;
                    ShowAutoUpdateModule();
                }
                else
                    PTMUtilsCommon.PTMCSession.SessionInstance.AutoUpdateFormOpened = false;
            }
            else
                PTMUtilsCommon.PTMCSession.SessionInstance.AutoUpdateParameters = new ALVORIAAutoUpdateParameters();
        }

        private void TransformPro2LiteAndViceVersa(bool lite2Pro)
        {
            try
            {
                // The confirmation text depends on the direction. No leaves the installation
                // unchanged, and errors from the transform are shown in a message box.
                string msg = PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5091").resourceText;
                if (!lite2Pro)
                    msg = PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5093").resourceText;

                DialogResult dr =
                    MessageBox.Show(this, msg, 
                        PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == DialogResult.No)
                    return;

                // lite2Pro true runs TransformLite2Pro; false runs TransformPro2Lite.
                ZalmeRel.PTMBusinessLogic.PTMBLLite2ProUpdate bl = new ZalmeRel.PTMBusinessLogic.PTMBLLite2ProUpdate();
                if (lite2Pro)
                    bl.TransformLite2Pro();
                else
                    bl.TransformPro2Lite();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message,
                       PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ZalmeRel.PTMLicenseForms.PTMLicense2 formLicense2 = 
                new ZalmeRel.PTMLicenseForms.PTMLicense2();
            
            formLicense2.ShowDialog(this);
            formLicense2.Dispose();
            formLicense2 = null;
        }

        private void UISideBar1_Load(object sender, EventArgs e)
        {
        }
        #endregion Private Methods
    }
}

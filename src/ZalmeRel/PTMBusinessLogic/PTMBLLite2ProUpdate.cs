/*
 * Switches the installation between the Pro and Lite packages by rewriting the package type in the
 * first SysVersion row. Both switches then exit the application. Lite-to-Pro first makes sure the
 * Pro database file exists, copying it from the Reg file if needed, and creates a settings file if
 * none exists. Both refuse to run if a second instance of the program is found.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.PTMUtils.PTMUtilsGUI;


namespace ZalmeRel.PTMBusinessLogic
{
	public class PTMBLLite2ProUpdate
	{
		public bool TransformLite2Pro()
		{
			if(IsPTMRunning()) { return false; }

			// The connection is closed and a second's pause given before the file copy, so the
			// database file is not held open.
			PTMCSession.DbConnectionClose();
			Application.DoEvents();
			Thread.Sleep(TimeSpan.FromSeconds(1));

			// The copy happens only when no Pro file exists yet, so an existing Pro database is
			// never replaced even though overwrite is requested.
			if(!File.Exists(PTMCSession.SessionInstance.ApplicationRootFolder + @"\" + PTMCSession.SessionInstance.DataBaseFileNamePro))
			{
				File.Copy(
					PTMCSession.SessionInstance.ApplicationRootFolder + @"\" + PTMCSession.SessionInstance.DataBaseFileNameReg, 
					PTMCSession.SessionInstance.ApplicationRootFolder + @"\" + PTMCSession.SessionInstance.DataBaseFileNamePro, 
					true);	// overwrite the file
			}
			
			// update the version information ////////////////////////////////////////////////////////////////////////////////////////////////////
			PTMDBAccess		dbAccess		= new PTMDBAccess();
			// Expects SysVersion to hold at least one row; only row 0 is changed.
			DataTable		versionData		= dbAccess.TableDataLoad("SysVersion", null, false);
			versionData.Rows[0]["VersionPackageType"]	= PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO; 
			versionData.Rows[0]["VersionNumber"]		= "1";
			try
			{
				dbAccess.TransactionStart();
				
				dbAccess.TableDataSave(versionData, "VersionId", null);
				
				dbAccess.TransactionCommit();
			}
			catch(Exception)
			{
				dbAccess.TransactionRollBack();
			}
			// update the version information ////////////////////////////////////////////////////////////////////////////////////////////////////

			// check if a setting file exist and create one if not
			if(!PTMCSettingsProvider.SettingFileExist)
			{
				PTMCSettingsProvider.SettingsReset();
				PTMCSettingsProvider.SettingsSave();
			}

			Application.Exit();
			return true;
		}


		public bool TransformPro2Lite()
		{
			if(IsPTMRunning()) { return false; }

			PTMCSession.DbConnectionClose();
			Application.DoEvents();
			Thread.Sleep(TimeSpan.FromSeconds(1));

			// update the version information TO LITE ////////////////////////////////////////////////////////////////////////////////////////////
			PTMDBAccess		dbAccess		= new PTMDBAccess();
			DataTable		versionData		= dbAccess.TableDataLoad("SysVersion", null, false);
			versionData.Rows[0]["VersionPackageType"]	= PTMLicensePackageType.PTM_PACKAGE_TYPE_LITE; 
			versionData.Rows[0]["VersionNumber"]		= "1";
			try
			{
				dbAccess.TransactionStart();
				
				dbAccess.TableDataSave(versionData, "VersionId", null);
				
				dbAccess.TransactionCommit();
			}
			catch(Exception)
			{
				dbAccess.TransactionRollBack();
			}
			// update the version information TO LITE ////////////////////////////////////////////////////////////////////////////////////////////

			Application.Exit();
			return true;
		}

		
		// Function checkes if PTMPRO is allready running
		private bool IsPTMRunning()
		{
			// This instance is itself in the list, so one match is normal and a second match means
			// another copy is running. The name comparison ignores case.
			Process[]	processList = System.Diagnostics.Process.GetProcesses();
			int			counter		= 0;	// count this application!!

			foreach(Process process in processList)
			{
				// A process that ends while the list is read has no name any more; it is skipped.
				string processName;
				try { processName = process.ProcessName; } catch(InvalidOperationException) { continue; }
				if(processName.ToLower().Equals("LandlordsPTM".ToLower()))
				{
					counter++;
				}

				// Stops at the second match: shows message 5092 and reports true, which makes both
				// transforms return false without changing anything.
				if(counter >= 2)
				{
					MessageBox.Show(
						PTMGUIDecorator.Instance.GetResourceDefFormated("5092"),
						PTMGUIDecorator.Instance.GetApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
					return true;				
				}
			}
			
			return false;
		}
	}
}

/*
 * Loads the published update description and exposes it through the session. CheckForUpdatesAsync
 * builds an ALVORIAAutoUpdate, has it read the update data, and then stores that object's
 * ALVORIAAutoUpdateParameters in PTMCSession.SessionInstance.AutoUpdateParameters.
 * ALVORIAAutoUpdateParameters holds the expected size, version, download URL, target file name and
 * date, and confines the file name to the application root folder.
 */
using System;
using System.IO;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate
{
	public class ALVORIAAutoUpdateAsync
	{
		public static void CheckForUpdatesAsync()
		{
			// The call runs inside PTMCSession.LockSyncronisation. Any exception is swallowed, so
			// after a failure the session keeps the parameters it already had.
			lock(PTMCSession.LockSyncronisation)
			{
				try
				{
					ALVORIAAutoUpdate aUpdate = new ALVORIAAutoUpdate();
					 
					aUpdate.UpdateDataRead();

					PTMCSession.SessionInstance.AutoUpdateParameters = aUpdate.UpdateParamters;

					aUpdate = null;
				}
				catch{}
			}
		}
	}

	#region ALVORIAAutoUpdateParameters
	public class ALVORIAAutoUpdateParameters
	{
		public ALVORIAAutoUpdateParameters(){} 

		int					m_totalFileSize;
		public int FileSize 
		{ 
			get{return(m_totalFileSize);}
			set{m_totalFileSize=value;}
		} 

		/// <summary>
		/// Holds int.MinValue (-2147483648) until an update description sets it.
		/// </summary>
		decimal				m_version=int.MinValue;
		public decimal VersionNumber 
		{ 
			get{return(m_version);}
			set{m_version=value;}
		} 

		string				m_downloadURL = "";
		public string DownloadURL 
		{ 
			get{return(m_downloadURL);}
			set{m_downloadURL=value;}
		} 

		string				m_filename    = "";
		public string Filename 
		{ 
			get
			{
				string home = PTMCSession.SessionInstance.ApplicationRootFolder;
				string name = m_filename;
				string baseFolder = Path.GetFullPath(home + "\\");
				string target = Path.GetFullPath(home + "\\" + name);
				// A name that resolves outside the root folder is cut to its last part. For
				// example, ..\setup.exe becomes setup.exe, while sub\setup.exe is kept as it is.
				if (!target.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
					name = Path.GetFileName(name);
				return(home + "\\" + name);
			}
			set{m_filename=value;}
		} 

		DateTime			m_lastUpdateDate = DateTime.Now;
		public DateTime LastUpdateDate 
		{ 
			get{return(m_lastUpdateDate);}
			set{m_lastUpdateDate=value;}
		} 
	}
	#endregion
}

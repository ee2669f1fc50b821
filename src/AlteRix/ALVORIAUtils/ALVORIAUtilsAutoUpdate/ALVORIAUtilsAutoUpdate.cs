/*
 * Fetches an XML update description and downloads the update file it names. UpdateDataRead picks a
 * URL from the licence package type and the four-digit version, then parses size, version,
 * download URL, file name and date into a fresh ALVORIAAutoUpdateParameters. UpdateDownload then
 * streams DownloadURL into the local Filename in 1024-byte chunks and raises DownloadState after
 * each chunk. UpdateDownload needs the parameters that UpdateDataRead fills in. The three network
 * and file handles are shared fields, so UpdateAbort and CleanUp can close them while a download
 * is running.
 */
using System;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Net;
using AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate;


namespace AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate
{
	#region AutoUpdate
	public class ALVORIAAutoUpdate
	{
		public					ALVORIAAutoUpdate(){}

		/// <summary>
		/// The finalizer releases any response or stream that was left open.
		/// </summary>
		~ALVORIAAutoUpdate()
		{
			CleanUp();
		}

		#region  delegates
		public event            PTMAUDownloadStatus		DownloadState;
		#endregion


		#region members

		
		ALVORIAAutoUpdateParameters m_aup = new ALVORIAAutoUpdateParameters();

		/// <summary>
		/// Holds the remote response stream and the local file stream. They are fields rather than
		/// locals so that CleanUp can close them from UpdateAbort.
		/// </summary>
		private Stream			m_rStream;
		private Stream			m_lStream;
		private WebResponse     m_response;
		#endregion

		#region Public Methods
		/// <summary>
		/// Closing the streams here makes a running UpdateDownload loop find a null local stream on
		/// its next pass and stop. The partial file is then deleted.
		/// </summary>
		public void				UpdateAbort()
		{
			CleanUp();

			if (File.Exists(m_aup.Filename))
				File.Delete(m_aup.Filename);
		}
		#endregion

		#region Private Methods
		void CleanUp()
		{
			if(m_response!=null)
			{
				m_response.Close();
				m_response=null;
			}

			if(m_rStream!=null)
			{
				m_rStream.Close();
				m_rStream=null;
			}

			if(m_lStream!=null)
			{
				m_lStream.Close();
				m_lStream=null;
			}
		}
		#endregion


		#region properties
		public ALVORIAAutoUpdateParameters UpdateParamters
		{
			get{return(m_aup);}
			set{m_aup=value;}
		}
		#endregion



		#region Methods
		public void UpdateDataRead()
		{
			// Uses the version from the settings. For example, a setting of 612 builds a URL
			// ending in _0612.xml.
			UpdateDataRead(Convert.ToInt32(PTMCSettingsProvider.Settings.ApplicationVersion));
		}

		public void UpdateDataRead(int version)
		{
			XmlTextReader		reader = null;
			XmlDocument			doc    = null;

			try
			{
				string			URL	= "";
				string			sXML    = "";

				// Each read starts from new defaults, so a failed or early return leaves no values
				// from an earlier read.
				m_aup = new ALVORIAAutoUpdateParameters();

				if (PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
				{
					URL = "http://updates.example/autoupdate/landlords_update_pro_{0}.xml";
				}
				else
				{
					URL = "http://updates.example/autoupdate/landlords_update_reg_{0}.xml";
				}

				// This test uses the setting and not the version argument. A negative setting
				// returns with the default parameters.
				if (PTMCSettingsProvider.Settings.ApplicationVersion <0)
				{
					return;
				}

				string sVersion = version.ToString("0000");

				URL = String.Format(URL, sVersion);
				
				try
				{
					PTMCHelpers.InitGlobalProxy();
					
					reader = new XmlTextReader(URL);
					reader.DtdProcessing = DtdProcessing.Ignore;

					while(reader.Read())
					{
						// The text of each outer XML the reader yields is appended to one string,
						// which is parsed later.
						sXML += reader.ReadOuterXml();
					}

				}
				catch(Exception anError)
				{
					PTMCSession.LogEventToFile("ALVORIAUtilsAutoUpdate.UpdateVersion Error: " + anError.Message);
					// This rethrows a plain Exception, which the WebException and XmlException
					// handlers do not match. The bare catch below therefore ends the call quietly
					// and keeps the default parameters.
					throw new Exception(anError.Message, anError);
				}

				if(reader!=null)
				{
					reader.Close();
					reader=null;
				}

				//if version doc is zero length then the client is remote
				//and has no update for us so just drop out.
				if (sXML.Length == 0)
					return;

				doc = new XmlDocument();
				doc.XmlResolver = null;
				// A malformed document raises XmlException, which is logged and rethrown.
				doc.LoadXml(sXML);


				XmlElement xmlMain;		
				XmlNode	   dateNode;		

				// Root node

				xmlMain          = doc.DocumentElement;
				// A missing child element or date attribute throws NullReferenceException, and a
				// non-numeric value throws FormatException. The bare catch swallows both, so the
				// fields set so far are kept.
				dateNode         = xmlMain.SelectSingleNode("date");
				m_aup.FileSize   = Convert.ToInt32(xmlMain.SelectSingleNode("filesize").InnerText);
				m_aup.VersionNumber   = Convert.ToDecimal(xmlMain.SelectSingleNode("rel").InnerText);
				m_aup.DownloadURL = xmlMain.SelectSingleNode("downloadurl").InnerText.Trim();
				m_aup.Filename    = xmlMain.SelectSingleNode("filename").InnerText.Trim();
				m_aup.LastUpdateDate = new DateTime(Convert.ToInt32(dateNode.Attributes["y"].Value),
													Convert.ToInt32(dateNode.Attributes["m"].Value),
													Convert.ToInt32(dateNode.Attributes["d"].Value));
			}
			catch(System.Net.WebException anError)
			{
				PTMCSession.LogEventToFile("ALVORIAUtilsAutoUpdate.UpdateVersion Error: " + anError.Message);
				throw new WebException(anError.Message, anError);
			}
			catch(XmlException anError)
			{
				PTMCSession.LogEventToFile("ALVORIAUtilsAutoUpdate.UpdateVersion Error: " + anError.Message);
				throw new XmlException(anError.Message, anError);
			}

			catch
			{

			}
			finally
			{
				if(reader!=null)
				{
					reader.Close();
					reader=null;
				}
				
				if(doc!=null)
				{
					doc=null;
				}
			}
		}

		public bool UpdateDownload()
		{
			int					bytesDownloaded = 0;
			// Whether any handler exists is checked only once, before the download starts.
			bool				processCallback = ! (DownloadState == null);

			bool				result = false;
			WebRequest			req    = null;
			
			try
			{
				req = WebRequest.Create(m_aup.DownloadURL);

				if (req == null)
					return(result);

				m_response = req.GetResponse();

				if(m_response == null)
					return(result);

				m_rStream    = m_response.GetResponseStream();			
				// File.Create replaces any existing file at the resolved path.
				m_lStream    = File.Create(m_aup.Filename);   
			

				byte[] sBuffer  = new byte[1024];
				int	   aRead;
        

		        // The loop stops when the server returns 0 bytes or when FileSize is reached. For
		        // example, with a FileSize of 3000 it reads 1024, 2048 and then 3000 bytes. With
		        // the default FileSize of 0, it reads one chunk and returns true.
		        do
				{
					// A null local stream means CleanUp ran during Application.DoEvents, for
					// example from UpdateAbort.
					if(m_lStream == null)
					{
						File.Delete(m_aup.Filename);
						break;
					} 

					aRead     = m_rStream.Read(sBuffer, 0, sBuffer.Length);
					m_lStream.Write(sBuffer, 0, aRead);
					bytesDownloaded += aRead;
					if (processCallback)
						DownloadState(this, new PTMAUDownloadStatusEventArgs(bytesDownloaded, m_aup.FileSize));
					
					// Pumping window messages between chunks lets progress handlers repaint and
					// lets UpdateAbort run.
					Application.DoEvents();
				}while (aRead > 0 && bytesDownloaded < m_aup.FileSize);

				if(bytesDownloaded >= m_aup.FileSize) //>= as something is wrong with 6.1 .aspx file sizes - we get them 512 bytes out of sync
				  result = true;

				if(m_lStream != null)
				{
					m_lStream.Flush();
					m_lStream.Close();
					m_lStream = null;
				}

			}
			catch(Exception anError)
			{
				// After a failure, the partial file is closed and deleted unless exactly FileSize
				// bytes arrived. Only the message is passed on in a new Exception.
				if(bytesDownloaded != m_aup.FileSize)
				{
					
					if(m_lStream != null)
					{
						m_lStream.Flush();
						m_lStream.Close();
						m_lStream = null;
					}

					if (File.Exists(m_aup.Filename))
						File.Delete(m_aup.Filename);
				}

				throw new Exception(anError.Message);

			}
			finally
			{
				if(req != null)
					req=null;

				// CleanUp runs on every path, so the response and remote stream are always closed.
				CleanUp();
			}

			return(result);
		}

		#endregion

	}
	#endregion

	/// <summary>
	/// Carries the bytes written so far and the FileSize expected from the update description.
	/// </summary>
	public class		PTMAUDownloadStatusEventArgs : EventArgs
	{
		private int		m_bytesDownloaded;
		private int		m_bytesTotal;

		public PTMAUDownloadStatusEventArgs(int bytesDownloaded, int bytesTotal)
		{
			m_bytesDownloaded = bytesDownloaded;
			m_bytesTotal	  = bytesTotal;
		}

		public int BytesDownloaded { get { return(m_bytesDownloaded); } }
		public int BytesTotal      { get { return(m_bytesTotal);      } }
	}
}

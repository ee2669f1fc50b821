/*
 * Keeps one process-wide settings object, loading it lazily from an encrypted XML file in
 * per-user, per-assembly isolated storage and writing it back on request. The file name depends on
 * the current licence package type, so each package keeps its own file. Settings triggers
 * SettingsLoad once, on first access. SettingsSave serialises with XmlSerializer, encrypts and
 * overwrites the file, and SettingsReset only swaps in defaults in memory until the next save.
 */
using System.IO.IsolatedStorage;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using System.Xml.Serialization;
using System.IO;

namespace AlteRix.PTMUtils.PTMUtilsCommon
{
    public class PTMCSettingsProvider
    {
        private static PTMCSettings m_settings = null;
        private static bool m_bInitiated = false;

        /// <summary>
        /// The leading backslash is trimmed when the name is used as a GetFileNames search pattern
        /// but is passed as it is when the stream is opened.
        /// </summary>
        private static string FILE_CFG_P = @"\lptm_r_time_conf_p.pcf";
        private static string FILE_CFG_R = @"\lptm_r_time_conf_r.pcf";

        private static string SettingsConfFileName
        {
            get
            {
                if (PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
                    return FILE_CFG_P;
                else
                    return FILE_CFG_R;
            }
        }

        public static PTMCSettings Settings
        {
            get
            {
                // The flag is set before loading. A load that throws or finds no file therefore
                // still leaves a default PTMCSettings in place, and the load is not retried on
                // later reads.
                if (m_bInitiated == false)
                {
                    m_bInitiated = true;
                    m_settings = new PTMCSettings();
                    SettingsLoad();
                }

                return PTMCSettingsProvider.m_settings;
            }
        }

        public static bool SettingFileExist
        {
            get
            {
                bool bExist = false;
                try
                {
                    IsolatedStorageFile storage = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                    // Any error while opening the store or searching it counts as the file not
                    // existing.
                    bExist = !(storage.GetFileNames(SettingsConfFileName.TrimStart('\\')).Length == 0);
                }
                catch
                {
                }
                return bExist;
            }
        }

        private static void SettingsLoad()
        {
            try
            {
                IsolatedStorageFile storage = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                // With no file, the defaults created by Settings are kept, and
                // ApplicationRunForFirstTime is set to false on them.
                if (storage.GetFileNames(SettingsConfFileName.TrimStart('\\')).Length == 0)
                {
                    PTMCSettingsProvider.m_settings.ApplicationRunForFirstTime = false;
                    return;
                }

                Stream isoStream = new IsolatedStorageFileStream(SettingsConfFileName, FileMode.Open, storage);
                if (isoStream == null)
                    return;

                byte[] inBuf = new byte[isoStream.Length];
                isoStream.Read(inBuf, 0, (int)isoStream.Length);
                isoStream.Close();
                isoStream = null;
                
                // Decryption must use the same key string as CypherEncrypt in SettingsSave. If the
                // keys differ, deserialisation fails and the defaults stay.
                inBuf = PTMCHelpers.CypherDecrypt(inBuf, "TODO:");
                MemoryStream memStream = new MemoryStream(inBuf);
                memStream.Seek(0, SeekOrigin.Begin);

                XmlSerializer x = new XmlSerializer(typeof(PTMCSettings));
                // Only a fully deserialised object replaces the defaults, because the empty catch
                // swallows any exception raised above.
                PTMCSettingsProvider.m_settings = (PTMCSettings)x.Deserialize(memStream);
                memStream.Close();
            }
            catch { }
        }

        public static void SettingsReset()
        {
            m_settings = new PTMCSettings();
        }

        public static void SettingsSave()
        {
            if (m_settings == null)
                m_settings = new PTMCSettings();

            XmlSerializer x = new XmlSerializer(typeof(PTMCSettings));
            MemoryStream memStream = new MemoryStream();
            x.Serialize(memStream, m_settings);
            x = null;

            byte[] inBuf = memStream.ToArray();
            inBuf = PTMCHelpers.CypherEncrypt(inBuf, "TODO:");

            IsolatedStorageFile storage = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            Stream isoStream = new IsolatedStorageFileStream(SettingsConfFileName, FileMode.OpenOrCreate, storage);				

            if(isoStream != null)
            {
                // OpenOrCreate keeps an existing file's bytes, so truncating to zero first stops a
                // shorter new payload from leaving old encrypted bytes at the end.
                isoStream.SetLength((int)0);
                isoStream.Write(inBuf, 0, inBuf.Length);
                isoStream.Flush();
                isoStream.Close();
                isoStream = null;
            }
        }
    }
}

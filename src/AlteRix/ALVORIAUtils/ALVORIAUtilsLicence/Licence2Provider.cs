/*
 * Holds the one process-wide licence record, loaded lazily from an encrypted registry value under
 * the current user and written back by LicDataSave. The first read of Licence2Data creates the
 * record. The setter only replaces the record in memory, so callers must call LicDataSave to keep
 * the change. When no stored value exists, a new, already expired record is created and saved at
 * once.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ALVORIAUtilsCommon = AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsLicence
{
    public class Licence2Provider
    {
        /// <summary>
        /// Static and shared by every caller; null until the first access or load.
        /// </summary>
        private static Licence2Params m_licenseData;

        public static Licence2Params Licence2Data
        {
            get
            {
                if (m_licenseData == null)
                {
                    // A blank record is assigned before loading, so the LicDataSave that
                    // LicDataLoad may call finds it non-null and does not load again; if loading
                    // throws, this blank record stays in place.
                    m_licenseData = new Licence2Params();
                    LicDataLoad();
                }
                return m_licenseData;
            }

            set
            {
                m_licenseData = value;
            }
        }


        //------------------------------------------------------------------
        public static void LicDataSave()
        {
            // Nothing read yet: the stored licence (or the fresh one LicDataLoad writes) is what
            // gets saved, never a blank record over it.
            if (m_licenseData == null)
                LicDataLoad();

            //generate current xml config string
            XmlSerializer xmm = new XmlSerializer(typeof(Licence2Params));
            MemoryStream msmm = new MemoryStream();

            xmm.Serialize(msmm, m_licenseData);
            xmm=null;

            //encrypt environment string
            byte[] bb = null;
            // The serialized XML bytes are encrypted before storage, and LicDataLoad must decrypt
            // with the same password.
            bb = ALVORIAUtilsCommon.PTMCHelpers.CypherEncrypt(msmm.ToArray(), "<ENCRYPTION_PASSWORD>");

            //save encrypted environment string in registry
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(@"Software\" + "PSTMv" + PTMLicensePackageType.PTMCurrentPackageType);
            // Stored as the binary value ld, which LicDataLoad reads back.
            regKey.SetValue("ld", bb);
            regKey.Close();
        }

        //------------------------------------------------------------------
        private static void LicDataLoad()
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(@"Software\" + "PSTMv" + PTMLicensePackageType.PTMCurrentPackageType);
            object v = regKey.GetValue("ld", null);
            
            byte[] bb=null;
            
            if (v == null)
            {
                m_licenseData = new Licence2Params();
                // Dates ten years back make a new record count as expired at once, and its empty
                // serial and signature make it unregistered.
                m_licenseData.Lic2LicenseExpireDate = DateTime.Now.AddYears(-10);
                m_licenseData.Lic2TrialEndDate = DateTime.Now.AddYears(-10);
                m_licenseData.Lic2MD5Signature = "";
                m_licenseData.Lic2RawServerSideString = "";
                m_licenseData.Lic2SerialNumber = "";
                // Saved at once, so the next load finds a stored value.
                LicDataSave();
                return;
            }

            // The cast expects the byte array that LicDataSave wrote.
            bb = ALVORIAUtilsCommon.PTMCHelpers.CypherDecrypt((byte[])v, "<ENCRYPTION_PASSWORD>");
            MemoryStream mm = new MemoryStream(bb);
            MemoryStream msmm = new MemoryStream(bb);
            msmm.Seek(0, SeekOrigin.Begin);

            XmlSerializer xmm = new XmlSerializer(typeof(Licence2Params));
            // Replaces the whole in-memory record with the stored one.
            m_licenseData= (Licence2Params)xmm.Deserialize(msmm);
            msmm.Close();
        }


    }
}

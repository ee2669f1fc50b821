/*
 * Keeps the local licence record held by Licence2Provider in step with a remote licensing server.
 * The constructor first makes sure a machine key (CUK) exists, built from a disk or volume serial
 * number plus the package type, then hashed and stored along with an OS description. RequestOnline
 * sends the stored identity as HTTP headers and leaves the result key and value in fields. Callers
 * then switch on the key, and DD turns the value into a new Licence2Params, which replaces the
 * stored record only if its type, CUK and version checks pass. Most errors are logged and kept in
 * LicenceError instead of being thrown.
 */
using System;
using System.Xml;
using System.Net;
using System.Text;
using System.Management;
using System.Runtime.InteropServices;

using AlteRix.PTMUtils.PTMUtilsCommon;
using ALVORIAUtilsCommon = AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsLicence
{
	public class Licence2Processor
	{
        private const string URL = "http://licensing.example/lpm_licensing/ps_remote.php";

        /// <summary>
        /// RequestOnline assigns these only when a reply parses as XML; they hold the text of the
        /// first and last child of the reply's root.
        /// </summary>
        private string m_resultKey = "";
        private string m_resultValue = "";
        /// <summary>
        /// Set from exception messages in RequestOnline and DD, and read through LicenceError.
        /// </summary>
        private string m_error = "";
        /// <summary>
        /// Set only when DD rejects a licence whose upgrade level is below the running major
        /// version.
        /// </summary>
        private string m_message = "";

        #region properties
        public string LicenceMessage { get { return m_message; } }
        public string LicenceError { get { return m_error; } }
        #endregion

        public Licence2Processor()
        {
            // Runs at construction so every request and every DD check has a CUK to send and
            // compare.
            DoCuk();
        }

        public bool ImportExternalLicence(string hashedData)
        {
            // DD reads m_resultValue, so the pasted string is placed there as if the server had
            // sent it.
            m_resultValue = hashedData.Trim();
            // Reading Licence2Data may first load the record from the registry.
            decimal existingLicTimeStamp = Licence2Provider.Licence2Data.Lic2TimeStamp;

            Licence2Params newLicData = DD();
            if (newLicData != null)
            {
                decimal newLicTimeStamp = newLicData.Lic2TimeStamp;
                // Equal timestamps are accepted, so importing the same licence again succeeds;
                // e.g. stored 100 and incoming 100 returns true, while incoming 99 returns false.
                if (newLicTimeStamp >= existingLicTimeStamp)
                {
                    Licence2Provider.Licence2Data = newLicData;
                    Licence2Provider.LicDataSave();
                    return true;
                }
                else
                    return false;
            }
            return false;
        }


        /// <summary>
        /// Win32 call used by GetVolumeSerial; only the volume serial number out-parameter is used.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(
            string PathName,
            StringBuilder VolumeNameBuffer,
            UInt32 VolumeNameSize,
            ref UInt32 VolumeSerialNumber,
            ref UInt32 MaximumComponentLength,
            ref UInt32 FileSystemFlags,
            StringBuilder FileSystemNameBuffer,
            UInt32 FileSystemNameSize);    

        #region online licensing

        //resend licence
        public string LicDataMailToCustomer(string mailAddress, string serialNumber)
        {
            // Normalized and saved before the request, because RequestOnline reads the mail
            // address and serial from the stored record.
            Licence2Provider.Licence2Data.Lic2MailAddress = mailAddress.Trim().ToLower();
            Licence2Provider.Licence2Data.Lic2SerialNumber = serialNumber.Trim().ToUpper();

            Licence2Provider.LicDataSave();

            RequestOnline("PS_MAIL_LICENCE");
            // Maps server result codes to the codes returned to the caller; any other key gives an
            // empty string.
            switch (m_resultKey)
            {
                case "3000":
                    return "6010";
                case "3030":
                    return "6020";
                case "5000":
                    return "6030";
            }
            return "";
        }

        //contact the server to update licence data
        public void LicDataSyncWithServer(bool useSerialNumber)
        {
            try
            {
                // With useSerialNumber set, nothing is sent when no serial is stored;
                // RequestOnline also skips the request when both mail and serial are empty.
                if (useSerialNumber && Licence2Provider.Licence2Data.Lic2SerialNumber.Trim().Length == 0)
                    return;

                RequestOnline("PS_READ_LIC_DATA");
                // Only 3020 carries licence data; 5000, 3010 and any other key leave the stored
                // record untouched.
                switch (m_resultKey)
                {
                    case "5000":
                        return;
                    case "3010":
                        return;
                    case "3020":
                        // DD returns null on any decode or validation failure, and the stored
                        // licence is then kept.
                        Licence2Params ld = DD();
                        if (ld != null)
                        {
                            Licence2Provider.Licence2Data = ld;
                            Licence2Provider.LicDataSave();
                        }
                        break;
                }
            }
            catch { }
        }
        #endregion

        #region support methods

        //make cuk
        private void DoCuk()
        {
            // An existing key returns early, so the CUK stays the same across runs; the OS text,
            // version and trial date below are likewise set only on this first run.
            if (Licence2Provider.Licence2Data.Lic2CUK.Length > 0)
                return;

            // The package type text becomes the stored licence type number and is also built into
            // the key, so it must be numeric for Convert.ToInt32.
            string st = PTMLicensePackageType.PTMCurrentPackageType.ToString();
            Licence2Provider.Licence2Data.Lic2LicenseType = Convert.ToInt32(st);

            string dk = "";

            try
            {
                ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");

                // Only the first physical media entry is used; a missing SerialNumber or a WMI
                // failure throws into the empty catch and leaves dk empty.
                foreach (ManagementObject mo in query.Get())
                {
                    dk = mo["SerialNumber"].ToString();
                    break;
                }
            }
            catch { }

            // Fallback to the volume serial of the first logical drive whose letter is not A, with
            // C as the default; e.g. drives A:\, C:\ and D:\ give C.
            if (dk.Trim().Length == 0)
            {
                string drive = "C";
                string[] drives = Environment.GetLogicalDrives();
                if (drives != null)
                {
                    for (int x = 0; x < drives.Length; x++)
                    {
                        if (!drives[x].ToLower().Substring(0, 1).Equals("a"))
                        {
                            drive = drives[x].Substring(0, 1);
                            break;
                        }
                    }
                }

                dk = this.GetVolumeSerial(drive);
            }

            // The package type is added before hashing, so different packages on one machine get
            // different keys.
            dk = dk + "_[after]_" + st;

            dk = ALVORIAUtilsCommon.PTMCHelpers.MD5(dk);
            // After the digits 0 and 1 become P and K and the text is upper-cased, the key is the
            // first nine characters, then the package type, then the tenth character; e.g. a
            // package type of 2 gives an 11-character key with 2 as its tenth character.
            dk = dk.Replace("0", "P");
            dk = dk.Replace("1", "K");

            dk = dk.ToUpper();
            dk = dk.Substring(0, 9) + st + dk.Substring(9, 1);

            Licence2Provider.Licence2Data.Lic2CUK = dk;

            OperatingSystem osInfo = Environment.OSVersion;
            String osVersion = "Unknown";

            // Builds a readable name from the platform and version numbers; versions not listed
            // stay "Unknown" but still get the platform and numbers added.
            switch (osInfo.Platform)
            {
                case PlatformID.Win32Windows:
                    switch (osInfo.Version.Minor)
                    {
                        case 0:
                            osVersion = "Windows 95";
                            break;
                        case 10:
                            osVersion = "Windows 98";
                            break;
                        case 90:
                            osVersion = "Windows Me";
                            break;
                    }
                    break;
                case PlatformID.Win32NT:
                    switch (osInfo.Version.Major)
                    {
                        case 3:
                            osVersion = "Windows NT 3.51";
                            break;
                        case 4:
                            osVersion = "Windows NT 4.0";
                            break;
                        case 5:
                            if (osInfo.Version.Minor == 0)
                                osVersion = "Windows 2000";
                            else
                                osVersion = "Windows XP";
                            break;
                        // Every major version 6 maps to this name, whatever the minor version.
                        case 6:
                            osVersion = "Windows Vista";
                            break;
                    }
                    break;
            }
            // E.g. Win32NT with version 5.1, build 2600 and revision 0 gives "Windows XP (Win32NT
            // build 2600.5.1.0)".
            osVersion = osVersion + " (" + osInfo.Platform.ToString();
            osVersion = osVersion + " build " + osInfo.Version.Build;
            osVersion = osVersion + "." + osInfo.Version.Major;
            osVersion = osVersion + "." + osInfo.Version.Minor;
            osVersion = osVersion + "." + osInfo.Version.Revision + ")";

            Licence2Provider.Licence2Data.Lic2OS = osVersion;
            // Records the installed version, which RequestOnline sends as PSR_SVER for every
            // action except the version update.
            Licence2Provider.Licence2Data.Lic2VersionNumber = PTMCSettingsProvider.Settings.ApplicationVersion;

            // Only a date still at MinValue is replaced; a stored date is kept, including the date
            // ten years back that LicDataLoad gives a new record.
            if (Licence2Provider.Licence2Data.Lic2TrialEndDate.CompareTo(DateTime.MinValue) == 0)
                Licence2Provider.Licence2Data.Lic2TrialEndDate = DateTime.Now.AddMonths(1);

            // Saves the new key at once, so later runs take the early return.
            Licence2Provider.LicDataSave();
        }

        //decrypt server response
        private Licence2Params DD()
        {
            // sx keeps the received text for the raw string and the signature, and sr is the
            // working copy.
            string sx = m_resultValue;
            // The text is lower-cased and reversed; the replacements below then map ten letters to
            // the digits 0-9, and the result is read as hex pairs.
            string sr = sx.Trim().ToLower();
            char[] arr = sr.ToCharArray();
            Array.Reverse(arr);
            sr = new string(arr);

            sr = sr.Replace("z", "0");
            sr = sr.Replace("m", "1");
            sr = sr.Replace("n", "2");
            sr = sr.Replace("t", "3");
            sr = sr.Replace("w", "4");
            sr = sr.Replace("p", "5");
            sr = sr.Replace("s", "6");
            sr = sr.Replace("k", "7");
            sr = sr.Replace("r", "8");
            sr = sr.Replace("v", "9");

            // Hex pairs need an even length, so an odd one is rejected before parsing.
            if (sr.Length % 2 > 0)
            {
                return null;
            }

            XmlDocument t = null;

            try
            {
                StringBuilder sb = new StringBuilder();

                // Each hex pair becomes one character with that code; the joined characters are
                // Base64 text, which is decoded as ASCII into the XML.
                for (int i = 0; i < sr.Length; i += 2)
                    sb.Append((char)Int32.Parse(((sr.Substring(i, 2))), System.Globalization.NumberStyles.HexNumber));

                sr = Encoding.ASCII.GetString(Convert.FromBase64String(sb.ToString()));

                t = new XmlDocument();
                // With no resolver, external entities and DTD references in the data are not
                // fetched.
                t.XmlResolver = null;
                t.LoadXml(sr);
            }
            catch (XmlException xe)
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile(xe, null);

                m_error = xe.Message;
                return null;
            }

            catch (FormatException fe)
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile(fe, null);

                m_error = fe.Message;
                return null;
            }
            catch (Exception ex)
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile(ex, null);

                m_error = ex.Message;
                return null;
            }
         
            // These reads sit outside the try, so a missing node or non-numeric text throws to the
            // caller instead of returning null; LicDataSyncWithServer catches that,
            // ImportExternalLicence does not.
            int license_type = Convert.ToInt32(t.DocumentElement.SelectSingleNode("l_license_type").InnerXml.Trim());
            // The licence must be for the running package type, compared as text.
            if (!PTMLicensePackageType.PTMCurrentPackageType.Equals(license_type.ToString()))
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile("Licencing Registration Error: invalid licence type");

                return null;
            }

            string cuk = t.DocumentElement.SelectSingleNode("cuk").InnerXml.ToString().ToLower().Trim();
            // The server's cuk must match this machine's key, ignoring case and surrounding
            // spaces; otherwise the data is logged and rejected.
            if (!Licence2Provider.Licence2Data.Lic2CUK.ToLower().Trim().Equals(cuk))
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile("Licencing Registration Error: invalid cuk - " + cuk);

                return null;
            }

            // Server dates are Unix seconds counted from this epoch, with no time zone conversion;
            // e.g. 86400 is one day after it.
            DateTime ee = new DateTime(1970, 01, 01, 0, 0, 0);

            Licence2Params res = new Licence2Params();

            res.Lic2SerialNumber = t.DocumentElement.SelectSingleNode("c_sn").InnerXml.Trim();
            res.Lic2CustomerRegisteredDate = ee.AddSeconds(Convert.ToDouble(t.DocumentElement.SelectSingleNode("c_time_registered").InnerXml.Trim()));
            res.Lic2CustomerSupportExpirationDate = ee.AddSeconds(Convert.ToDouble(t.DocumentElement.SelectSingleNode("c_time_expiry_supp").InnerXml.Trim()));
            res.Lic2LicenseType = Convert.ToInt32(t.DocumentElement.SelectSingleNode("l_license_type").InnerXml.Trim());
            res.Lic2LicensePurchaseDate = ee.AddSeconds(Convert.ToDouble(t.DocumentElement.SelectSingleNode("l_purchase_date").InnerXml.Trim()));
            // Goes through the setter, so the expiry time becomes 23:59:59 of that day.
            res.Lic2LicenseExpireDate = ee.AddSeconds(Convert.ToDouble(t.DocumentElement.SelectSingleNode("l_expiry_date").InnerXml.Trim()));
            res.Lic2MaxComputers = Convert.ToInt32(t.DocumentElement.SelectSingleNode("l_max_num_comps").InnerXml.Trim());
            res.Lic2IsRefunded = (Convert.ToInt32(t.DocumentElement.SelectSingleNode("l_refunded").InnerXml.Trim()) == 1) ? true : false;
            res.Lic2IsSuspended = (Convert.ToInt32(t.DocumentElement.SelectSingleNode("l_suspended").InnerXml.Trim()) == 1) ? true : false;
            res.Lic2MaxVersionUpdate = Convert.ToInt32(t.DocumentElement.SelectSingleNode("l_upgrade").InnerXml.Trim());

            // Compares whole major versions; e.g. application version 3.5 floors to 3, so an
            // l_upgrade of 2 is rejected and 3 or more is accepted.
            int cSv = System.Convert.ToInt32(System.Math.Floor(PTMCSettingsProvider.Settings.ApplicationVersion));
            int rSv = System.Convert.ToInt32(res.Lic2MaxVersionUpdate);

            if (rSv < cSv)
            {
                m_message = "Registration failed - you are trying to register the software using an old licence key. \r\nPlease renew your licence if you wish to register this version of the software.";
                return null;
            }

            res.Lic2IsRentalVersion = (Convert.ToInt32(t.DocumentElement.SelectSingleNode("l_rental_payment").InnerXml.Trim()) == 1) ? true : false;
            // The still-encoded text is kept, and its MD5 becomes the signature that
            // Lic2IsRegistered requires and RequestOnline sends as PSR_SIGNATURE.
            res.Lic2RawServerSideString = sx;
            res.Lic2TimeStamp = Convert.ToDecimal(t.DocumentElement.SelectSingleNode("date_time").InnerXml.Trim());

            res.Lic2MailAddress = t.DocumentElement.SelectSingleNode("c_mail").InnerXml.Trim();
            // DD does not read these machine-local fields from the XML, so they are copied from
            // the current record.
            res.Lic2CUK = Licence2Provider.Licence2Data.Lic2CUK;
            res.Lic2OS = Licence2Provider.Licence2Data.Lic2OS;
            res.Lic2TrialEndDate = Licence2Provider.Licence2Data.Lic2TrialEndDate;
            res.Lic2VersionNumber = Licence2Provider.Licence2Data.Lic2VersionNumber;
            res.Lic2MD5Signature = ALVORIAUtilsCommon.PTMCHelpers.MD5(sx);

            return res;
        }

        //server request
        private void RequestOnline(string action)
        {
            // All request data comes from the stored record, and reading it may load the record
            // from the registry.
            Licence2Params p = Licence2Provider.Licence2Data;
            string mail = p.Lic2MailAddress;
            string sPN = p.Lic2SerialNumber;

            // Nothing is sent when both mail and serial are empty, and the result fields keep
            // their earlier values.
            if (mail.Length + sPN.Length == 0)
                return;

            string sline = "";
            StringBuilder wr = new StringBuilder();

            try
            {
                // Set to true before the request and to false only on a WebException; other
                // failures leave it true.
                PTMCSettingsProvider.Settings.HasInternet = true;

                HttpWebRequest rq = (HttpWebRequest)WebRequest.Create(URL);
                rq.Proxy = ALVORIAUtilsCommon.PTMCHelpers.InitGlobalProxy();
                rq.Headers.Add("PSR_ACTION", action);
                rq.Headers.Add("PSR_MAIL", mail);
                rq.Headers.Add("PSR_CUK", p.Lic2CUK);
                // Only UPDATE_LIC_SOFTWARE_VER sends the running application version; every other
                // action sends the version stored in the record.
                rq.Headers.Add("PSR_SVER", (action == "UPDATE_LIC_SOFTWARE_VER") ? PTMCSettingsProvider.Settings.ApplicationVersion.ToString() : p.Lic2VersionNumber.ToString());
                rq.Headers.Add("PSR_OS", p.Lic2OS);
                rq.Headers.Add("PSR_SERNUM", p.Lic2SerialNumber);
                rq.Headers.Add("PSR_SIGNATURE", p.Lic2MD5Signature);
                
                HttpWebResponse rs = (HttpWebResponse)rq.GetResponse();
                rq = null;

                // Line breaks are dropped when the lines are joined, so the XML is parsed as one
                // line.
                System.IO.StreamReader tr = new System.IO.StreamReader(rs.GetResponseStream(), Encoding.Default);
                while ((sline = tr.ReadLine()) != null)
                {
                    wr.Append(sline);
                }
                rs.Close();
                rs = null;
            }
            catch (WebException wx)
            {
                PTMCSettingsProvider.Settings.HasInternet = false;
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile(wx, null);

                m_error = wx.Message;
                return;
            }
            catch (Exception ex)
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile(ex, null);

                m_error = ex.Message;
                return;
            }

            sline = wr.ToString();
            try
            {
                XmlDocument r = new XmlDocument();
                r.XmlResolver = null;
                r.LoadXml(sline);
                // The result key is taken from the root's first child and the payload from its
                // last child; with only one child, both get the same text.
                m_resultKey = r.DocumentElement.FirstChild.InnerXml.Trim();
                m_resultValue = r.DocumentElement.LastChild.InnerXml.Trim();
            }
            catch (XmlException xe)
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile(xe, null);

                m_error = xe.Message;
            }
            catch (Exception ex)
            {
                ALVORIAUtilsCommon.PTMCSession.LogEventToFile(ex, null);

                m_error = ex.Message;
            }
        }

        /// <summary>
        /// get volume serial
        /// </summary>
        private string GetVolumeSerial(string strDriveLetter)
        {
            try
            {
                UInt32 serNum = 0;
                UInt32 maxCompLen = 0;
                StringBuilder VolLabel = new StringBuilder(256); // Label
                UInt32 VolFlags = 0;
                StringBuilder FSName = new StringBuilder(256); // File System Name
                // Turns a letter such as C into C:\ for the call.
                strDriveLetter += @":\";
                long Ret = GetVolumeInformation(strDriveLetter, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);

                // serNum starts at 0 and is returned as decimal text; e.g. a serial of 0x1234ABCD
                // gives "305441741".
                return Convert.ToString(serNum); // retrun vol serial no.
            }
            catch
            {
                // Only an exception from the call falls back to the machine name.
                return System.Environment.MachineName;
            }
        }

        /// <summary>
        /// update the key record 2 update the software version
        /// </summary>
        public void UpdateOnlineSoftwareVersionRecord()
        {
            // Sends the running version to the server; the reply is read into the result fields
            // but not used here.
            RequestOnline("UPDATE_LIC_SOFTWARE_VER");
        }
        #endregion //support methods
    }
}

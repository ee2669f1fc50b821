/*
 * Plain data holder for one licence record, serialized as a whole by XmlSerializer in
 * Licence2Provider and filled from decoded server XML by Licence2Processor.DD. Every field starts
 * empty, zero, false or DateTime.MinValue. Lic2IsRegistered is the only value computed from
 * others, and the expire-date setter is the only one that changes what it is given.
 */
using System;
using System.Xml.Serialization;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsLicence
{
    public class Licence2Params
    {
        private string locdSerialNumber = "";
        private string locdMailAddress = "";
        private DateTime locdCustomerRegisteredDate = DateTime.MinValue;
        private DateTime lolcsCustomerSupportExpirationDate = DateTime.MinValue;
        private DateTime locdLicensePurchaseDate = DateTime.MinValue;
        private DateTime lolcLicenseExpireDate = DateTime.MinValue;
        /// <summary>
        /// Stays empty until Licence2Processor.DoCuk builds it, and once set it is not rebuilt; DD
        /// rejects server data whose cuk differs from it.
        /// </summary>
        private string lolcCUK = "";
        /// <summary>
        /// Holds the server string exactly as received, before decoding; its MD5 becomes
        /// Lic2MD5Signature.
        /// </summary>
        private string locdRawServerSideString = "";
        private string locdMD5Signature = "";
        private string lolcOS = "";
        private int lolcLicenseType = 0;
        private int lolcMaxComputers = 0;
        private bool lolcIsRefunded = false;
        private bool lolcIsSuspended = false;
        private int lolcMaxVersionUpdate = 0;
        private bool lolcIsRentalVersion = false;
        /// <summary>
        /// Server date_time value; ImportExternalLicence replaces the stored licence only when the
        /// incoming value is equal or greater.
        /// </summary>
        private decimal lolcTimeStamp = 0;
        private decimal lolcVersionNumber = 0;
        /// <summary>
        /// MinValue means the date was never set, and in that case DoCuk sets it to one month from
        /// now.
        /// </summary>
        private DateTime lodcTrialEndDate = DateTime.MinValue;

        #region Properties

        public decimal Lic2TimeStamp
        {
            get { return lolcTimeStamp; }
            set { lolcTimeStamp = value; }
        }

        public decimal Lic2VersionNumber
        {
            get { return lolcVersionNumber; }
            set { lolcVersionNumber = value; }
        }

        public DateTime Lic2TrialEndDate
        {
            get { return lodcTrialEndDate; }
            set { lodcTrialEndDate = value; }
        }

        public string Lic2OS
        {
            get { return lolcOS; }
            set { lolcOS = value; }
        }

        public string Lic2MD5Signature
        {
            get { return locdMD5Signature; }
            set { locdMD5Signature = value; }
        }

        public bool Lic2IsRegistered
        {
            get
            {
                // Registered only when the serial, mail address and signature are all non-empty;
                // the new record LicDataLoad writes has an empty serial and signature, so it
                // reports false. It has no setter, so XmlSerializer does not store it.
                if (locdSerialNumber.Length > 0 && locdMailAddress.Length > 0 && locdMD5Signature.Length > 0)
                    return true;
                else
                    return false;
            }
        }

        public string Lic2SerialNumber
        {
            get { return locdSerialNumber; }
            set { locdSerialNumber = value; }
        }

        public string Lic2MailAddress
        {
            get { return locdMailAddress; }
            set { locdMailAddress = value; }
        }

        public DateTime Lic2CustomerRegisteredDate
        {
            get { return locdCustomerRegisteredDate; }
            set { locdCustomerRegisteredDate = value; }
        }

        public DateTime Lic2CustomerSupportExpirationDate
        {
            get { return lolcsCustomerSupportExpirationDate; }
            set { lolcsCustomerSupportExpirationDate = value; }
        }

        public int Lic2LicenseType
        {
            get { return lolcLicenseType; }
            set { lolcLicenseType = value; }
        }

        public DateTime Lic2LicensePurchaseDate
        {
            get { return locdLicensePurchaseDate; }
            set { locdLicensePurchaseDate = value; }
        }

        public DateTime Lic2LicenseExpireDate
        {
            get { return lolcLicenseExpireDate; }
            set
            {
                // Drops the given time and stores 23:59:59 of the same day, so a licence stays
                // valid through its whole expiry day; e.g. 02:15 on that day is stored as
                // 23:59:59. XmlSerializer also goes through this setter when it restores the
                // record.
                DateTime n = new DateTime(value.Year, value.Month, value.Day, 23, 59, 59);
                lolcLicenseExpireDate = n;
            }
        }

        public int Lic2MaxComputers
        {
            get { return lolcMaxComputers; }
            set { lolcMaxComputers = value; }
        }

        public bool Lic2IsRefunded
        {
            get { return lolcIsRefunded; }
            set { lolcIsRefunded = value; }
        }

        public bool Lic2IsSuspended
        {
            get { return lolcIsSuspended; }
            set { lolcIsSuspended = value; }
        }

        public int Lic2MaxVersionUpdate
        {
            get { return lolcMaxVersionUpdate;   }
            set {lolcMaxVersionUpdate=value;    }
        }

        public bool Lic2IsRentalVersion
        {
            get { return lolcIsRentalVersion; }
            set { lolcIsRentalVersion = value; }
        }

        public string Lic2CUK
        {
            get { return lolcCUK; }
            set { lolcCUK = value; }
        }

        public string Lic2RawServerSideString
        {
            get { return locdRawServerSideString;  }
            set {locdRawServerSideString = value;  }
        }

        #endregion //Properties

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances when it
        /// loads a record.
        /// </summary>
        public Licence2Params()
        {
        }

    }

}

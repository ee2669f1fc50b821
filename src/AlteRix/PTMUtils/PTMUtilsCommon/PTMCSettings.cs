/*
 * Holds the application's saved runtime settings as a plain property bag that XmlSerializer writes
 * to XML and reads back under the root element ptmruntimesetings. Each public property only reads
 * or writes its private backing field, so every default comes from a field initializer. Those
 * initializers run whenever the serializer builds an object through the implicit parameterless
 * constructor. As a result, any element missing from a stored file keeps its initializer value.
 * Stored XML is matched by the XmlElement names, not by the property names, so renaming a property
 * is harmless, but changing an element name makes existing files fall back to the default for that
 * value.
 */
using System;
using System.Xml.Serialization;
namespace AlteRix.PTMUtils.PTMUtilsCommon
{
    /// <summary>
    /// The root name is part of the stored format. XML whose root element differs makes
    /// XmlSerializer throw instead of filling this type.
    /// </summary>
    [XmlRoot("ptmruntimesetings")]	
	public class PTMCSettings
	{
        /// <summary>
        /// Starts true, so a new instance, or a file without application_run_for_first_time, reads
        /// as a first run.
        /// </summary>
        private bool m_bApplicationRunForFirstTime = true;
        private bool m_bAutoCheckForUpdatesOnStartup = true;
        private bool m_bOldDatabaseMigratedShowReminderScreen = true;
        private bool m_bOldDatabaseMigrated=false;
        private bool m_bOldDatabaseExistVB6=false;
        private bool m_bOldDatabaseExistRegular=false;
        private string m_licensePersonMain = "";
        /// <summary>
        /// DateTime.Now is read each time an instance is constructed, including during
        /// deserialization. A stored license_expiration_date element then overwrites it.
        /// </summary>
        private DateTime m_licenseTrialExpirationDate = DateTime.Now;
        /// <summary>
        /// Defaults to one day before construction time. For example, an object built at 10:00
        /// starts with 10:00 on the previous day.
        /// </summary>
        private DateTime m_licenseLastDateRunning = DateTime.Now.Subtract(TimeSpan.FromDays(1));
        /// <summary>
        /// Stays DateTime.MinValue until a backup_reminder_time element is loaded or the property
        /// is set, so it compares earlier than any real date.
        /// </summary>
        private DateTime m_backupReminderTime = DateTime.MinValue;
        private bool m_bHasInternet = true;
        private bool m_warnForLicenceExpiration = true;
        private bool m_licenseIsRegistered =false;
        private int m_licenseIncomeTaxReportSummaryRuns = 0;
        private int m_licenseIncomeTaxReportDetailsRuns = 0;		
        /// <summary>
        /// int.MinValue converts implicitly to decimal. An object that has not been loaded
        /// therefore reports an application version of -2147483648, which is below the zero
        /// defaults of the two online version fields.
        /// </summary>
        private decimal m_applicationVersion=int.MinValue;
        private decimal m_latestOnlineVersion=0;
        private decimal m_latestNewMajorVersion=0;
        private string m_databaseBackupPath = "";
        private bool m_viewAllCosts=true;
        private bool m_EquityYieldUsePurchasePrice=true;
        private string m_proxyServer = "";
        private string m_proxyUser = "";
        private string m_proxyPass = "";
        private bool m_useProxy=false;
        private bool m_useProxyPassword=false;
        /// <summary>
        /// Zero until a port is loaded. There is no range check, so any int in the XML is accepted.
        /// </summary>
        private int m_proxyPort=0;        

        #region Proxy Settings
        /// <summary>
        /// The proxy element names keep an m_ prefix, unlike most other elements. They must stay
        /// exactly as written to match stored files.
        /// </summary>
        [XmlElement("m_proxy_pass")]
        public string ProxyPass
        {
            get
            {
                return m_proxyPass;
            }
            set
            {
                m_proxyPass = value;
            }
        }
        [XmlElement("m_proxy_user")]
        public string ProxyUser
        {
            get
            {
                return m_proxyUser;
            }
            set
            {
                m_proxyUser = value;
            }
        }
        [XmlElement("m_proxy_port")]
        public int ProxyPort
        {
            get
            {
                return m_proxyPort;
            }
            set
            {
                m_proxyPort = value;
            }
        }
        [XmlElement("m_proxy_server")]
        public string ProxyServer
        {
            get
            {
                return m_proxyServer;
            }
            set
            {
                m_proxyServer = value;
            }
        }
        /// <summary>
        /// The lowercase property name has no effect on the stored XML because the XmlElement
        /// attribute fixes the element name.
        /// </summary>
        [XmlElement("m_use_proxy_password")]
        public bool useProxyPassword
        {
            get
            {
                return m_useProxyPassword;
            }
            set
            {
                m_useProxyPassword = value;
            }
        }

        [XmlElement("m_use_proxy")]
        public bool useProxy
        {
            get
            {
                return m_useProxy;
            }
            set
            {
                m_useProxy = value;
            }
        }

        #endregion
        [XmlElement("m_database_backup_path")]
        public string DatabaseBackupPath
        {
            get
            {
                return m_databaseBackupPath;
            }
            set
            {
                m_databaseBackupPath = value;
            }
        }
        [XmlElement("m_equityyieldusepurchaseprice")]
        public bool EquityYieldUsePurchasePrice
        {
            get
            {
                return m_EquityYieldUsePurchasePrice;
            }
            set
            {
                m_EquityYieldUsePurchasePrice = value;
            }
        }
        [XmlElement("m_view_all_costs")]
        public bool ViewAllCosts
        {
            get
            {
                return m_viewAllCosts;
            }
            set
            {
                m_viewAllCosts = value;
            }
        }
        /// <summary>
        /// Version numbers are decimals, so fractional versions are kept. XmlSerializer writes
        /// decimals in culture-invariant form, so files read the same under any regional setting.
        /// </summary>
        [XmlElement("m_latestNewMajorVersion")]
        public decimal LatestNewMajorVersion
        {
            get
            {
                return m_latestNewMajorVersion;
            }
            set
            {
                m_latestNewMajorVersion = value;
            }
        }
        [XmlElement("latest_online_version")]
        public decimal LatestOnlineVersion
        {
            get
            {
                return m_latestOnlineVersion;
            }
            set
            {
                m_latestOnlineVersion = value;
            }
        }
        [XmlElement("application_version")]
        public decimal ApplicationVersion
        {
            get
            {
                return m_applicationVersion;
            }
            set
            {
                m_applicationVersion = value;
            }
        }
        [XmlElement("backup_reminder_time")]
        public DateTime BackupReminderTime
        {
            get
            {
                return m_backupReminderTime;
            }
            set
            {
                m_backupReminderTime = value;
            }
        }
        [XmlElement("warn_for_licence_expiration")]
        public bool WarnForLicenseExpiration
        {
            get
            {
                return m_warnForLicenceExpiration;
            }
            set
            {
                m_warnForLicenceExpiration = value;
            }
        }
        /// <summary>
        /// This property has no XmlElement attribute, but as a public read/write property
        /// XmlSerializer still saves and loads it under the element name HasInternet.
        /// </summary>
        public bool HasInternet
        {
            get
            {
                return m_bHasInternet;
            }
            set
            {
                m_bHasInternet = value;
            }
        }
        [XmlElement("auto_check_for_updates_on_startup")]
        public bool AutoCheckForUpdatesOnStartup
        {
            get
            {
                return m_bAutoCheckForUpdatesOnStartup;
            }
            set
            {
                m_bAutoCheckForUpdatesOnStartup = value;
            }
        }
        [XmlElement("application_run_for_first_time")]
        public bool ApplicationRunForFirstTime
        {
            get
            {
                return m_bApplicationRunForFirstTime;
            }
            set
            {
                m_bApplicationRunForFirstTime = value;
            }
        }
        /// <summary>
        /// Defaults to false while DataBaseMigratedShowReminderScreen defaults to true. The two are
        /// separate fields, and nothing here keeps them in step.
        /// </summary>
        [XmlElement("database_migrated")]
        public bool DataBaseMigrated
        {
            get
            {
                return m_bOldDatabaseMigrated;
            }
            set
            {
                m_bOldDatabaseMigrated = value;
            }
        }
        [XmlElement("database_migrated_show_reminder_screen")]
        public bool DataBaseMigratedShowReminderScreen
        {
            get
            {
                return m_bOldDatabaseMigratedShowReminderScreen;
            }
            set
            {
                m_bOldDatabaseMigratedShowReminderScreen = value;
            }
        }
        /// <summary>
        /// Both old-database existence flags default to false and are set independently. This class
        /// does not relate them to each other or to DataBaseMigrated.
        /// </summary>
        [XmlElement("old_database_exist_regular")]
        public bool OldDatabaseExistRegular
        {
            get
            {
                return m_bOldDatabaseExistRegular;
            }
            set
            {
                m_bOldDatabaseExistRegular = value;
            }
        }
        [XmlElement("old_database_exist_vb6")]
        public bool OldDatabaseExistVB6
        {
            get
            {
                return m_bOldDatabaseExistVB6;
            }
            set
            {
                m_bOldDatabaseExistVB6 = value;
            }
        }
        /// <summary>
        /// The property name mentions a trial, but the element is license_expiration_date, and only
        /// the element name matters to stored files.
        /// </summary>
        [XmlElement("license_expiration_date")]
        public DateTime LicenseTrialExpirationDate
        {
            get
            {
                return m_licenseTrialExpirationDate;
            }
            set
            {
                m_licenseTrialExpirationDate = value;
            }

        }
        /// <summary>
        /// Backed by m_licensePersonMain. A new or unloaded object returns its empty-string default
        /// rather than null, but the setter stores whatever it is given, including null.
        /// </summary>
        [XmlElement("license_person_mail")]
        public string LicensePersonMail
        {
            get
            {
                return m_licensePersonMain;
            }
            set
            {
                m_licensePersonMain = value;
            }
        }
        [XmlElement("license_is_registered")]
        public bool LicenseIsRegistered
        {
            get
            {
                return m_licenseIsRegistered;
            }
            set
            {
                m_licenseIsRegistered = value;
            }
        }
        /// <summary>
        /// Its default comes from the field initializer, one day before construction, until
        /// license_last_date_running is loaded.
        /// </summary>
        [XmlElement("license_last_date_running")]
        public DateTime LicenseLastDateRunning
        {
            get
            {
                return m_licenseLastDateRunning;
            }
            set
            {
                m_licenseLastDateRunning = value;
            }

        }
        /// <summary>
        /// Both report-run counters start at zero and are plain ints with no bounds. The setter
        /// accepts any value, including negatives, and any counting is left to callers.
        /// </summary>
        [XmlElement("license_income_tax_report_details_runs")]
        public int LicenseIncomeTaxReportDetailsRuns
        {
            get
            {
                return m_licenseIncomeTaxReportDetailsRuns;
            }
            set
            {
                m_licenseIncomeTaxReportDetailsRuns = value;
            }
        }
        [XmlElement("license_income_tax_report_summary_runs")]
        public int LicenseIncomeTaxReportSummaryRuns
        {
            get
            {
                return m_licenseIncomeTaxReportSummaryRuns;
            }
            set
            {
                m_licenseIncomeTaxReportSummaryRuns = value;
            }
        }
	}
}

/*
 * Holds application-wide state behind one lazily created instance: the portfolio, auto-update
 * parameters, tax-year dates, main form and a due-rents display period. Static members share one
 * Jet OLE DB connection to an Access file in the startup folder, picked by licence package type,
 * and cache the database version read from the SysVersion table. A static table remembers
 * portfolio check-box states by name and falls back to a settings value. The logging methods
 * append error records with the calling stack, and optionally table contents as XML, to a log
 * file. SessionInstance must be read before DBConnection or the logging methods run, since they
 * reach the instance through the static field.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Windows.Forms;    
using System.Diagnostics;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate;


namespace AlteRix.PTMUtils.PTMUtilsCommon
{
	public class PTMCSession
	{
		//ALVORIA's Single instance implementation.
		//What is in here will be acessible from anywhere in the app.
        #region SessionInstance Code

        #region Var Def'ns
        
        private PTMCPortfolio m_portfolio = new PTMCPortfolio();
        private ALVORIAAutoUpdateParameters m_autoUpdParams = new ALVORIAAutoUpdateParameters();
        /// <summary>
        /// Starts at 10 until a caller sets it through DefaultDisplayDueRentsPeriod.
        /// </summary>
        private long m_DefaultDisplayDueRentsPeriod = (long) 10;
        private bool m_AutoUpdateFormOpened;

        public static bool reloadContact = false;
        
        /// <summary>
        /// Template for the Jet 4.0 provider; the {0} placeholder receives the full database path
        /// in DBConnection.
        /// </summary>
        const string DB_CONNECTIONSTRING = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=0;Data Source=\"{0}\";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;Jet OLEDB:Engine Type=4;Jet OLEDB:Global Bulk Transactions=1;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;Extended Properties=;Mode=Share Deny None;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Encrypt Database=False";
        
        DateTime m_TaxYearStart;
        DateTime m_TaxYearEnd;
        Form m_MainForm;

        /// <summary>
        /// Holds the single instance; instanceFlag records that it has been created so
        /// SessionInstance builds it only once.
        /// </summary>
        static private PTMCSession sess = null;
        static private bool instanceFlag = false;
        /// <summary>
        /// One connection shared by every caller; it is opened lazily by DBConnection and cleared
        /// by DbConnectionClose.
        /// </summary>
        static private OleDbConnection dbCon = null;
        
        static private string m_DatabaseNameR = "LPMRDB.mdb";
        static private string m_DatabaseNameP = "LPMPDB.mdb";
        /// <summary>
        /// A negative value means the version has not been read yet, so DBVersion queries the
        /// database on its next read.
        /// </summary>
        static private decimal m_dbVersion = -1;

        public static object LockSyncronisation = new object();

        /// <summary>
        /// Maps a check-box name to its last stored bool; names never stored fall back to the
        /// ViewAllCosts setting.
        /// </summary>
        static private System.Collections.Hashtable m_checkedState = new System.Collections.Hashtable();

        #endregion       

        #region Properties

        public ALVORIAAutoUpdateParameters AutoUpdateParameters
        {
            get
            {
                // Instance properties lock on the session object itself, so reads and writes of
                // each field do not interleave across threads.
                lock(this)
                {return m_autoUpdParams;}
            }
            set
            {
               lock (this)
               {m_autoUpdParams = value;} 
            }
        }
        /// <summary>
        /// Replaces the whole table, so every name then reports the ViewAllCosts setting until it
        /// is stored again.
        /// </summary>
        public static void SetCheckBoxCheckedReset()
            {
                m_checkedState = new System.Collections.Hashtable();
            }

        /// <summary>
        /// Null or empty names are ignored; storing the same name again overwrites the earlier
        /// value.
        /// </summary>
        public static void SetCheckBoxChecked(string checkBoxName, bool isChecked)
        {
            //PORTFOLIO CHECK BOXES
            if (checkBoxName == null) return;
            if(checkBoxName.Length == 0) return;
            m_checkedState[checkBoxName] = isChecked;           
        }
        /// <summary>
        /// Returns the stored value when the name has one, otherwise the ViewAllCosts setting; for
        /// example, a name never stored returns whatever that setting holds.
        /// </summary>
        public static bool GetCheckBoxChecked(string checkBoxName)
        { 
            //PORTFOLIO CHECK BOXES
            if (checkBoxName == null) return PTMCSettingsProvider.Settings.ViewAllCosts;
            if(checkBoxName.Length == 0) return PTMCSettingsProvider.Settings.ViewAllCosts;
            if(m_checkedState.ContainsKey(checkBoxName))
            {
                return Convert.ToBoolean(m_checkedState[checkBoxName]);
            }
            return  PTMCSettingsProvider.Settings.ViewAllCosts;
        }
        public bool AutoUpdateFormOpened
        {
            get
                {
                lock(this)
                {return m_AutoUpdateFormOpened;}
                }
            set
                {
                lock (this)
                {m_AutoUpdateFormOpened = value;} 
                }
        }
        public long DefaultDisplayDueRentsPeriod
        {
            get
            {
                lock(this)
                {return m_DefaultDisplayDueRentsPeriod;}
                }
            set
            {
                lock (this)
                {m_DefaultDisplayDueRentsPeriod = value;} 
            }
        }

        /// <summary>
        /// Creates the instance on first read and returns the same object on every later read; the
        /// check is not locked.
        /// </summary>
        static internal PTMCSession SessionInstance
        {
            get
            {
                if (!instanceFlag)
                {
                    sess = new PTMCSession();
                    instanceFlag = true;
                }
                return sess;
            }
        }

        public Form MainForm
        {
            get
            {
                return m_MainForm;
            }
            set
            {
                m_MainForm = value;
            }
        }

        /// <summary>
        /// Does nothing when no connection is held. Otherwise it closes, disposes and clears the
        /// connection so the next DBConnection read opens a new one, then forces a garbage
        /// collection and processes pending window messages.
        /// </summary>
        static public void DbConnectionClose()
        {
            if (dbCon == null) return;
            dbCon.Close();
            dbCon.Dispose();
            dbCon = null;        
            GC.Collect();
            Application.DoEvents();
        }

        static public string DBConnectionString
        {
            get
            {
                return DB_CONNECTIONSTRING;
            }
        }
        /// <summary>
        /// The "#.00" format keeps two decimals and drops a leading zero: 1.5 gives "1.50", 0.5
        /// gives ".50", and an unread version of -1 gives "-1.00".
        /// </summary>
        static internal string DBVersionFormated
        {
            get
            {
                decimal temp = PTMCSession.DBVersion;
                return string.Format("{0:#.00}", temp); 
            }
        }
        static internal decimal DBVersion
        {
            get
            {
                // Reads VersionNumber from the first SysVersion row. If the load fails or the
                // table has no rows, the exception is swallowed and the value stays -1, so the
                // next read tries again. Setting a negative value also forces a reload.
                if (m_dbVersion < 0)
                {
                    try
                    {
                        PTMDBAccess pdba = new PTMDBAccess();
                        DataTable dt = pdba.TableDataLoad("SysVersion",null,false);
                        m_dbVersion = Convert.ToDecimal(dt.Rows[0]["VersionNumber"]);
                        pdba = null;
                    }
                    catch
                    {}
                }
                 return m_dbVersion;
            }
            set
            {
                m_dbVersion = value;
            }
        }
        static internal OleDbConnection DBConnection
        {
            get
            {
                // A connection that is not in the Open state is dropped without being closed and
                // replaced below.
                if (dbCon != null)
                {
                    if (dbCon.State != System.Data.ConnectionState.Open) dbCon = null;
                }
                // When the database file is missing, no connection is made and null is returned.
                // Errors from Open propagate to the caller.
                if (dbCon == null)
                {
                    // The path is the startup folder plus the file name chosen by licence type in
                    // DataBaseFileName.
                    string theDataBaseName = Application.StartupPath + "\\" + sess.DataBaseFileName;
                    if (File.Exists(theDataBaseName))
                    {
                        dbCon = new OleDbConnection();
                        dbCon.ConnectionString = string.Format(DB_CONNECTIONSTRING, theDataBaseName);
                        dbCon.Open();
                    }
                }
                return dbCon;
            }
        }

        public string ApplicationRootFolder
        {
            get
            {
                return Application.StartupPath;                
            }
        }

        public string DataBaseFileNamePro
        {
            get
            {
                return m_DatabaseNameP;                
            }        
        }

        public string DataBaseFileNameReg
        {
            get
            {
                return m_DatabaseNameR;                
            }        
        }

        public string DataBaseFileName
        {
            get
            {
                // The Pro package uses LPMPDB.mdb; any other package type uses LPMRDB.mdb.
                if (PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
                {
                    return m_DatabaseNameP;
                }
                return m_DatabaseNameR;
            }
        }
        
        public System.DateTime CurrentTaxYearDateStart
        {
            get
            {
                return m_TaxYearStart;
            }
            set
            {
                m_TaxYearStart = value;
            }
        }

        public System.DateTime CurrentTaxYearDateEnd
        {
            get
            {
                return m_TaxYearEnd;
            }
            set
            {
                m_TaxYearEnd = value;
            }
        }

        public PTMCPortfolio Portfolio
        {
            get
            {
                // Rebuilds the portfolio if it was set to null, so the getter never returns null.
                if (m_portfolio == null)
                {
                     m_portfolio = new PTMCPortfolio();
                }
                return m_portfolio;
            }
            set
            {
                m_portfolio = value;
            }

        }

        #endregion
        #endregion

        #region General Log Event Routines
        /// <summary>
        /// Appends a record to Error_Log.log in the startup folder. The file is opened before the
        /// try block, so a failure to open it reaches the caller. Errors while writing are
        /// swallowed, and the finally block still flushes and closes the file.
        /// </summary>
        public static void LogEventToFile(string message)
        {
            string LogFileName = sess.ApplicationRootFolder+"\\Error_Log.log";
            StreamWriter log =  File.AppendText(LogFileName);
         
            try
            {
                string theAppStackTrace ="";
                // Builds one "Type ->Method" line per frame of the current call stack, starting
                // with this method itself.
                StackTrace st=new StackTrace();
                for (int i=0;i<st.FrameCount;i++)
                {
                    StackFrame sf=st.GetFrame(i);
                        
                    System.Reflection.MethodBase method = sf.GetMethod();
                    theAppStackTrace+= method.ReflectedType.ToString()+" ->"+method.Name +"\r\n";
                }
                
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("ERROR [Start Of Custom Exception] - "+ System.DateTime.Now.ToString());                    
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("Exception message......:"+message);
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("App StackTrace.........:\r\n"+ theAppStackTrace);
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("End Of Exception");
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n\r\n");
            }
            catch{}
            finally
            {
                log.Flush();
                log.Close();
                log = null;
            }
        }

      
        /// <summary>
        /// Logs only the first table of the dataset; a null or empty dataset is logged with a null
        /// table.
        /// </summary>
        public static void LogEventToFile(Exception ex, DataSet dataset, string message)
        {
            if (dataset != null && dataset.Tables.Count>0)
            {
                LogEventToFile(ex,dataset.Tables[0]);
            }
            else
            {
                LogEventToFile(ex,(DataTable)null);
            }
        }
        
        public static void LogEventToFile(Exception ex, DataTable dTable )
        {
            // A null table is replaced by an empty table named DUMMY so the XML dump still runs.
            if (dTable == null)
            {
                dTable = new DataTable("DUMMY");
            }

            string LogFileName = sess.ApplicationRootFolder+"\\Error_Log.log";
            StreamWriter log =  File.AppendText(LogFileName);
         
            try
            {
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("ERROR [Start Of Exception] - "+ System.DateTime.Now.ToString());                    
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("Datatable Content:\r\n" );
                log.Write("------------------\r\n" );
                                
                // If the table already belongs to a DataSet, that whole DataSet is written,
                // including every table it holds. Otherwise the table is added to a new DataSet,
                // which makes that new DataSet its owner.
                DataSet thedataset = new DataSet();
                if (dTable.DataSet != null)
                {
                    thedataset = dTable.DataSet;
                }
                else
                {
                    thedataset.Tables.Add(dTable);
                }
                // Writes the XML straight into the same log stream, between the table header and
                // the stack details.
                thedataset.WriteXml(log);

                string theAppStackTrace ="";
                // Same frame walk as the message overload. It is written after the exception's own
                // stack trace, so the record shows both where the exception arose and where
                // logging was called.
                StackTrace st=new StackTrace();
                for (int i=0;i<st.FrameCount;i++)
                {
                    StackFrame sf=st.GetFrame(i);
                        
                    System.Reflection.MethodBase method = sf.GetMethod();
                    theAppStackTrace+= method.ReflectedType.ToString()+" ->"+method.Name +"\r\n";
                }
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("Exception message......:"+ex.Message);
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write ("Exception StackTrace...:\r\n"+ ex.StackTrace);
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("App StackTrace.........:\r\n"+ theAppStackTrace);
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n");
                log.Write("End Of Exception");
                log.Write("\r\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\r\n\r\n");
            }
            catch{}
            finally
            {
                log.Flush();
                log.Close();
                log = null;
            }
        }
        #endregion

        ~PTMCSession()
        {
        }

    }
}

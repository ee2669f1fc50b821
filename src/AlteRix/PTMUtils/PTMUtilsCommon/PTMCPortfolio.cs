/*
 * Holds one portfolio's settings. The second constructor reads them once from a DataRow, and
 * properties then expose them, with only the early-warning flag and the logo settable afterwards.
 * The constructor copies text columns as strings and puts defaults in place of a missing
 * early-warning flag or logo. It also builds two comma-separated addresses from the address parts
 * in different orders, removing the separators that empty parts leave behind. The parameterless
 * constructor leaves every string empty and the logo as a zero-length array.
 */
using System;
using System.Data;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace AlteRix.PTMUtils.PTMUtilsCommon
{
	/// <summary>
	/// Summary description for PTMCPortfolio.
	/// </summary>
	public class PTMCPortfolio
	{
		//status vars
		bool				m_PortfolioHasEarlyWarning;
		bool				m_PortfolioReportHasHeaders;

		string				m_PortfolioID = "";
		string				m_PortfolioPass = "";
		string				m_PortfolioName = "";
		string				m_PortfolioDesc = "";
		string				m_PortfolioLocale = "";
		string				m_PortfolioAddress = "";
		string				m_PortfolioAddressReport = "";
		string				m_PortfolioPhone = "";
		string				m_PortfolioMobile = "";
		/// <summary>
		/// Starting with an empty array rather than null means the parameterless constructor hands
		/// callers a non-null logo.
		/// </summary>
		byte[]				m_PortfolioLogo = new byte[0];
		string				m_PortfolioReportLine1 = "";
		string				m_PortfolioReportLine2 = "";
		string				m_PortfolioReportLine3 = "";

		public PTMCPortfolio()
		{
		}

        public PTMCPortfolio(DataRow portfolioData)
        {
			m_PortfolioID			= portfolioData["PortfolioId"].ToString();
            m_PortfolioPass			= portfolioData["PortfolioPassword"].ToString();
            m_PortfolioName			= portfolioData["Name"].ToString();
			m_PortfolioDesc			= portfolioData["Description"].ToString();
			m_PortfolioReportLine1	= portfolioData["ReportLine1"].ToString();
			m_PortfolioReportLine2	= portfolioData["ReportLine2"].ToString();
			m_PortfolioReportLine3	= portfolioData["ReportLine3"].ToString();
			m_PortfolioPhone		= portfolioData["Tel"].ToString();
			m_PortfolioMobile		= portfolioData["Mob"].ToString();
			
			// This writes false back into the caller's DataRow, so the row itself stops holding
			// DBNull, not just this object.
			if(portfolioData["IsEarlyWarningActive"]==System.DBNull.Value)
			{
				portfolioData["IsEarlyWarningActive"]=false;
			}
			
			m_PortfolioHasEarlyWarning = Convert.ToBoolean(portfolioData["IsEarlyWarningActive"]);
			// No DBNull guard: the column is a NOT NULL Yes/No, and a new row gets false.
			m_PortfolioReportHasHeaders = Convert.ToBoolean(portfolioData["PrintReportHeader"]);
			m_PortfolioLocale = portfolioData["PortfolioCurrency"].ToString();

			if( portfolioData["PortfolioReportLogo"] != System.DBNull.Value )
			{
				m_PortfolioLogo = (byte[]) portfolioData["PortfolioReportLogo"];
			}
			else
			{
				// A row without a logo gets the bytes of the image returned by GetEmptyImage, so
				// the field holds image bytes rather than DBNull.
				m_PortfolioLogo = PTMCHelpers.ConvertorImage2Bytes(PTMGUIDecorator.Instance.GraphicResourceLibrary.GetEmptyImage());
			}
                    
			// The parts are joined as Address, Postcode, County, City, with ", " between each,
			// even when a part is empty.
			string sAddress = portfolioData["Address"].ToString();
					sAddress    =sAddress + ", "+ portfolioData["Postcode"].ToString();
					sAddress    =sAddress + ", "+ portfolioData["County"].ToString();
					sAddress    =sAddress + ", "+ portfolioData["City"].ToString();

					// The order of these Replace calls matters. With Address "1 High St", empty
					// Postcode and County, and City "Leeds", the text "1 High St, , , Leeds"
					// becomes "1 High St,  , Leeds" after the first Replace. The double-space
					// Replace turns it into "1 High St, , Leeds", and the last Replace gives "1
					// High St, Leeds".
					sAddress    = sAddress.Replace(", ,",", ").Trim();	
					sAddress    = sAddress.Replace(", ,",", ").Trim();
					sAddress    = sAddress.Replace("  "," ").Trim();	
					sAddress    = sAddress.Replace(", ,",", ").Trim();		

					// When every part is empty, the same steps reduce ", , , " to a single ",",
					// and that single comma is cleared here.
					if(sAddress.Equals(","))
					{
						sAddress = "";
					}
					// This removes commas at either end only; a space left next to a removed
					// leading comma stays in the text.
					sAddress    = sAddress.Trim(",".ToCharArray());
					
					m_PortfolioAddress = sAddress;


			// The report address adds Town and orders the parts Address, Town, City, County,
			// Postcode. It is cleaned by the same steps as the address above, so the two strings
			// can differ for the same row.
			string sAddress2 = portfolioData["Address"].ToString();
			sAddress2    = sAddress2 + ", "+ portfolioData["Town"].ToString();
			sAddress2    = sAddress2 + ", "+ portfolioData["City"].ToString();
			sAddress2    = sAddress2 + ", "+ portfolioData["County"].ToString();
			sAddress2    = sAddress2 + ", "+ portfolioData["Postcode"].ToString();


			sAddress2    = sAddress2.Replace(", ,",", ").Trim();	
			sAddress2    = sAddress2.Replace(", ,",", ").Trim();
			sAddress2    = sAddress2.Replace("  "," ").Trim();	
			sAddress2    = sAddress2.Replace(", ,",", ").Trim();		

			if(sAddress2.Equals(","))
			{
				sAddress2 = "";
			}
     		sAddress2    = sAddress2.Trim(",".ToCharArray());					

			m_PortfolioAddressReport = sAddress2;					
    }

		public bool PortfolioReportHasHeaders
		{
			get
			{
				return m_PortfolioReportHasHeaders;
			}
		}

		public string PortfolioAddressReport
		{
			get
			{
				return m_PortfolioAddressReport;
			}
		}
		
		public string PortfolioMobile
		{
			get
			{
				return m_PortfolioMobile;
			}
		}

		public string PortfolioPhone
		{
			get
			{
				return m_PortfolioPhone;
			}
		}

		public string PortfolioAddress
		{
			get
			{
				return m_PortfolioAddress;
			}
		}

		public string PortfolioReportLine1
		{
			get
			{
				return m_PortfolioReportLine1;
			}
		}

		public string PortfolioReportLine2
		{
			get
			{
				return m_PortfolioReportLine2;
			}
		}

		public string PortfolioReportLine3
		{
			get
			{
				return m_PortfolioReportLine3;
			}
		}

		public bool PortfolioHasEarlyWarning
		{
			get
			{
				return m_PortfolioHasEarlyWarning;
			}
			set
			{
				m_PortfolioHasEarlyWarning = value;
			}
		}
		
		public string PortfolioLocale
		{
			get
			{
				return m_PortfolioLocale;
			}
		}
		
		public string PortfolioID
		{
			get{ return m_PortfolioID; }
		}

		public string PortfolioPass
		{
			get{ return m_PortfolioPass; }
		}

		public string PortfolioName
		{
			get{ return m_PortfolioName; }
		}

		public string PortfolioDesc
		{
			get{ return m_PortfolioDesc; }
		}

		/// <summary>
		/// The setter stores whatever array it is given, including null, and the constructor's
		/// empty-image fallback is not applied again.
		/// </summary>
		public byte[] PortfolioLogo
		{
			get
			{
				return m_PortfolioLogo;
			}
			set
			{
				m_PortfolioLogo = value;
			}
		}
	}
}

/*
 * Reads a configuration file from the application root folder whose content is base64 text. It
 * decodes that text to UTF-8 XML, and fills lookup tables and fields with control captions, grid
 * styles and columns, date patterns, locale, tax-year start and report captions, which callers
 * read through the properties. ReadConfiguration loads the document, clears the caption and report
 * tables, and runs the readers in a fixed order. It then drops the document, so each call rereads
 * the file. A missing node or attribute surfaces as a NullReferenceException, a bad number as a
 * FormatException, and a repeated key as an ArgumentException from Hashtable.Add.
 */
#region Usings

using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Text;

using AlteRix.PTMUtils.PTMUtilsGUI;

#endregion

namespace AlteRix.PTMUtils.PTMUtilsCommon
{
    /// <summary>
    /// This class provides functionality to read all configuration options 
    /// from the resource file and make it available via properies.
    /// </summary>
    public class PTMCConfigReader
    {
        #region String Members for Patterns

        private string	m_strDatePatternFull = "";
        private string	m_strDatePatternEmpty = "";
        private string	m_strLocale = "";
        /// <summary>
        /// Holds DateTime.Now until ReadCommonOptions replaces it with the computed tax-year start.
        /// </summary>
        private DateTime m_taxYearStart = DateTime.Now;

        #endregion

        #region Private members

        /// <summary>
        /// Joined to PTMCSession.SessionInstance.ApplicationRootFolder with a backslash in
        /// LoadXMLFile.
        /// </summary>
        private const string	XML_FILE_NAME			= "ptm_cfg.xml";

        private const string	NODE_CAPTIONS_DATABOUND	= "captions_databound";
        private const string	NODE_CAPTIONS_COMMON	= "captions_common";
		private const string	NODE_CAPTIONS_REPORT	= "reports";
        private const string	NODE_RES = "res";

        private const string	NODE_GRID_DESCRIPTIONS	= "grid_descriptions";
        /// <summary>
        /// These paths are evaluated relative to the document element; NODE_GRIDS matches every
        /// grid element under grid_columns, not just the first.
        /// </summary>
        private const string	NODE_GRID_STYLES		= "grid_descriptions/grid_styles";
        private const string	NODE_GRIDS				= "grid_descriptions/grid_columns/grid";
        private const string	NODE_GRID_COLUMN		= "col";

        private const string	NODE_STYLE				= "style";

        private const string	NODE_OPTION_DATE		= "options/date";
        private const string	NODE_OPTION_LOCALE		= "options/locale";
		private const string    NODE_OPTION_TAX_YEAR_START = "options/tax_year_start";

        private const string	ATTRIBUTE_ID			= "id";
        private const string	ATTRIBUTE_TEXT			= "text";
        private const string	ATTRIBUTE_TOOLTIP 		= "tooltip";
        private const string	ATTRIBUTE_SIZE			= "size";
        private const string	ATTRIBUTE_NAME			= "name";
        private const string	ATTRIBUTE_IMAGE			= "image";
        private const string	ATTRIBUTE_IMAGE_SIZE	= "img_size";
        /// <summary>
        /// This and the other flag attributes count as true only when their value is exactly "1";
        /// "true" or "yes" read as false.
        /// </summary>
        private const string	ATTRIBUTE_REQUIRED		= "req";

		private const string	ATTRIBUTE_DAY		    = "day";
		private const string	ATTRIBUTE_MONTH			= "month";

        /// <summary>
        /// Numeric code: 0 is right, 1 is left, 2 is center.
        /// </summary>
        private const string	ATTRIBUTE_ALIGNMENT	= "alignment";
        private const string	ATTRIBUTE_DATE_FORMAT_FULL	= "pattern_display";
        private const string	ATTRIBUTE_DATE_FORMAT_EMPTY	= "pattern_empty";

        private const string	ATTRIBUTE_COLOR_BACK_B	= "color_back_b";
        private const string	ATTRIBUTE_COLOR_BACK_G	= "color_back_g";
        private const string	ATTRIBUTE_COLOR_BACK_R	= "color_back_r";
        private const string	ATTRIBUTE_COLOR_FORE_B	= "color_fore_b";
        private const string	ATTRIBUTE_COLOR_FORE_G	= "color_fore_g";
        private const string	ATTRIBUTE_COLOR_FORE_R	= "color_fore_r";

        private const string	ATTRIBUTE_FONT_BOLD		= "font_bold";
        private const string	ATTRIBUTE_FONT_NAME		= "font_name";
        private const string	ATTRIBUTE_FONT_SIZE		= "font_size";

        private const string	ATTRIBUTE_CAPTION		= "caption";
        private const string	ATTRIBUTE_COLUMN_TYPE	= "column_type";
        private const string	ATTRIBUTE_DISPLAY_FORMAT= "display_format";
        private const string	ATTRIBUTE_READ_ONLY		= "read_only";
        private const string	ATTRIBUTE_SIZEABLE		= "sz";
        private const string	ATTRIBUTE_FILTERABLE	= "flt";
        private const string	ATTRIBUTE_SORTABLE		= "sort";
        private const string	ATTRIBUTE_STYLE_NAME	= "style_name";
        private const string	ATTRIBUTE_WIDTH			= "width";

        private const string	ATTRIBUTE_VALUE			= "value";

        #endregion

        #region Private Members

        /// <summary>
        /// Non-null only while ReadConfiguration runs; it is cleared at the end of that method.
        /// </summary>
        private XmlDocument		m_xmlDocument		= null;
        private Hashtable		m_htGridStyles	= null;
        private Hashtable		m_htGrids		= null;
        /// <summary>
        /// Filled by both ReadCaptionsMessages and ReadCaptionsDatabound, so an id must be unique
        /// across both XML sections.
        /// </summary>
        private Hashtable		m_htControlRes		= null;
        private Hashtable		m_htReportRes		= null;

        #endregion

        #region Public properties

        /// <summary>Gets date format pattern for mask</summary>
        public string DateFormatFull
        {
            get 
            {
                // Empty until ReadConfiguration has run.
                return m_strDatePatternFull;
            }
        }

        /// <summary>
        /// The latest occurrence of the configured day and month that is not later than the moment
        /// ReadConfiguration ran; the getter does not recompute it, so a long-lived reader keeps
        /// the old value across a year boundary.
        /// </summary>
        public DateTime CurrentTaxYearStartDate
        {
            get
            {
                return m_taxYearStart;
            }

        }

        /// <summary>Gets date format pattern used when date is empty</summary>
        public string  DateFormatEmpty
        {
            get
            {
                return m_strDatePatternEmpty;
            }
        }

        /// <summary>
        /// Gets hashtable with control names and resource names
        /// </summary>
        public Hashtable ResourceControls
        {
            get
            {
                // Null before the first ReadConfiguration; each read puts a new Hashtable here, so
                // a reference taken earlier keeps the old entries.
                return m_htControlRes;
            }
        }

		/// <summary>
		/// Gets the Localecode.
		/// </summary>
		public string LocaleCode
		{
			get
			{
				return m_strLocale;
			}
		}

        /// <summary>
        /// Gets grid names with PTMGridDescription pairs of information
        /// </summary>
        public Hashtable ResourceGrids
        {
            get
            {
                return m_htGrids;
            }
        }

		/// <summary>
		/// Holds Report Captions with an identifer for the report
		/// </summary>
		public Hashtable ResourceReportCaptions
		{
			get
			{
				return m_htReportRes;
			}
		}

        /// <summary>
        /// Gets hashtable with style names and styles
        /// </summary>
        public Hashtable ResourceGridStyles
        {
            get
            {
                return m_htGridStyles;
            }
        }

        #endregion

        #region Constructor

        /// <summary>Creates class instance</summary>
        public PTMCConfigReader()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads XML file and reads all tags into properties.
        /// </summary>
        public void ReadConfiguration()
        {
            // Always true in practice after a first call, because the document is set to null at
            // the end, so every call reloads and decodes the file.
            if (m_xmlDocument == null)
            {
                LoadXMLFile();
            }
            
            // Caption and report tables are rebuilt on every read.
            m_htControlRes = null;
            // Without this reset the readers would reuse the old tables and Add the same ids
            // again, throwing ArgumentException on the second call.
            m_htReportRes = null;

            // ReadCaptionsMessages creates the shared control table and ReadCaptionsDatabound adds
            // to it; all readers need m_xmlDocument, so they must run before it is cleared below.
            ReadCaptionsMessages();
            ReadCaptionsDatabound();
            ReadGridResources();
            ReadCommonOptions();
			ReadReportCaptions();

			// Releases the parsed document; the next ReadConfiguration reloads from disk, picking
			// up any change to the file.
			m_xmlDocument = null;            
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads XML file into memory.
        /// </summary>
        private void LoadXMLFile()
        {
            // The whole file is read as text; a missing file throws FileNotFoundException before
            // any table is touched.
            StreamReader sr = new StreamReader(PTMCSession.SessionInstance.ApplicationRootFolder + "\\"+XML_FILE_NAME);
            string encodedString = sr.ReadToEnd();
            sr.Close();
            sr = null;
            
            UTF8Encoding enc = new UTF8Encoding();
            // The file holds base64 text; its decoded bytes are read as UTF-8 to get the XML
            // string, and invalid base64 throws FormatException.
            encodedString = enc.GetString(Convert.FromBase64String(encodedString));
            
            m_xmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while parsing.
            m_xmlDocument.XmlResolver = null;
            m_xmlDocument.LoadXml(encodedString);
        }

		/// <summary>
		/// Reads the Report Captions
		/// </summary>
		private void ReadReportCaptions()
		{
			 
			// ReadConfiguration clears the table before each read, so it is created anew here.
			if(this.m_htReportRes==null)
			{
				m_htReportRes = new Hashtable();
			}

			// declare variables
			string reportId = "";
			string resourceText = "";
			
			// get Report Nodes
			XmlNode reportsNode = m_xmlDocument.DocumentElement.SelectSingleNode (NODE_CAPTIONS_REPORT);
			// Each res child needs both id and text attributes; a repeated id throws on Add.
			XmlNodeList reportNodes = reportsNode.SelectNodes(NODE_RES);
			for(int i=0; i<reportNodes.Count; i++)
			{
				reportsNode = reportNodes[i];
				reportId = reportsNode.Attributes [ATTRIBUTE_ID].Value;
				resourceText = reportsNode.Attributes [ATTRIBUTE_TEXT].Value;
				// Stores the plain caption text keyed by report id, not a control object.
				m_htReportRes.Add(reportId,resourceText);
			}
		}

        /// <summary>
        /// Reads common options like date mask, locale
        /// </summary>
        private void ReadCommonOptions()
        {
            XmlNode node = m_xmlDocument.DocumentElement.SelectSingleNode(NODE_OPTION_DATE);

            // Both pattern attributes must be present on options/date.
            m_strDatePatternFull	= node.Attributes[ATTRIBUTE_DATE_FORMAT_FULL ].Value;
            m_strDatePatternEmpty	= node.Attributes[ATTRIBUTE_DATE_FORMAT_EMPTY ].Value;

            m_strLocale	= m_xmlDocument.DocumentElement.SelectSingleNode(NODE_OPTION_LOCALE).Attributes[ATTRIBUTE_VALUE].Value;

			// Day and month are parsed as integers from the same options/tax_year_start node,
			// which is looked up once for each.
			int taxStartDay = int.Parse(m_xmlDocument.DocumentElement.SelectSingleNode(NODE_OPTION_TAX_YEAR_START).Attributes[ATTRIBUTE_DAY ].Value);
			int taxStartMonth = int.Parse(m_xmlDocument.DocumentElement.SelectSingleNode(NODE_OPTION_TAX_YEAR_START).Attributes[ATTRIBUTE_MONTH ].Value);
			
			int currentYear = DateTime.Now.Year;
			
			// Example: day 6, month 4 read in month 2 gives the previous year's start, read in
			// month 5 gives this year's; a combination like day 31, month 2, or day 29, month 2
			// outside a leap year, throws ArgumentOutOfRangeException.
			m_taxYearStart = new DateTime(currentYear, taxStartMonth, taxStartDay);
			// The comparison includes the time of day, and the constructed start is at midnight,
			// so on the start day itself the current year is kept.
			if (DateTime.Now.CompareTo(m_taxYearStart) < 0)
			{
				m_taxYearStart = new DateTime(currentYear-1, taxStartMonth, taxStartDay);
			}
        }

        /// <summary>
        /// Reads control captions
        /// </summary>
        private void ReadCaptionsMessages()
        {
            // ReadConfiguration has just set the table to null, so a new one is created here.
            if (m_htControlRes == null)
            {
                m_htControlRes = new Hashtable();
            }

            XmlNode rootNode   = m_xmlDocument.DocumentElement.SelectSingleNode (NODE_CAPTIONS_COMMON);
            XmlNodeList nodes  = rootNode.SelectNodes(NODE_RES);
            
            for(int i=0; i<nodes.Count; i++)
            {
                rootNode = nodes[i];
                
                PTMGUIControl						control;
                control		 = new PTMGUIControl();

                string resId								= rootNode.Attributes [ATTRIBUTE_ID].Value;

                control.resourceID			= resId;
                control.resourceText		= rootNode.Attributes [ATTRIBUTE_TEXT].Value;
                control.resourceTooltip	= rootNode.Attributes [ATTRIBUTE_TOOLTIP].Value;
                
                string imgAtr = rootNode.Attributes [ATTRIBUTE_IMAGE ].Value;
                // -1 marks a control without an image; in that case resourceImageSize is not
                // assigned here.
                control.resourceImageIndex = -1;

                // An empty image attribute means no image, but the attribute itself must still
                // exist or the Value access above throws.
                if (imgAtr.Length != 0)
                {
                    control.resourceImageIndex	= int.Parse(imgAtr);
                    // img_size must fit a byte, 0 to 255, or byte.Parse throws OverflowException.
                    control.resourceImageSize	= byte.Parse(rootNode.Attributes [ATTRIBUTE_IMAGE_SIZE].Value);
                }
                
                // Adds to the table shared with databound captions; an id already present throws
                // ArgumentException.
                m_htControlRes.Add(resId, control);
            }
        }

        /// <summary>
        /// Reads captions as well as all aditional databinding information 
        /// for controls
        /// </summary>
        private void ReadCaptionsDatabound()
        {
            // Normally the table already exists from ReadCaptionsMessages; this only creates it if
            // this method runs first.
            if (m_htControlRes == null)
            {
                m_htControlRes = new Hashtable();
            }

            XmlNode attributeRootNode		= m_xmlDocument.DocumentElement.SelectSingleNode (NODE_CAPTIONS_DATABOUND);
            XmlNodeList attributesNodes	= attributeRootNode.SelectNodes(NODE_RES);

            for(int i = 0; i < attributesNodes.Count; i++)
            {
                attributeRootNode = attributesNodes[i];

                PTMGUIControl						control;
                control		 = new PTMGUIControl();

                string resId = attributeRootNode.Attributes [ATTRIBUTE_ID].Value;

                control.resourceID			= resId;
                control.resourceText		= attributeRootNode.Attributes [ATTRIBUTE_TEXT].Value;
                control.resourceTooltip	= attributeRootNode.Attributes [ATTRIBUTE_TOOLTIP].Value;
                // Unlike common captions, databound entries require a numeric size attribute.
                control.resourceSize		= int.Parse(attributeRootNode.Attributes [ATTRIBUTE_SIZE].Value);

                control.resourceIsRequred= attributeRootNode.Attributes [ATTRIBUTE_REQUIRED].Value.Equals("1");

                // A databound id that repeats one from captions_common throws here.
                m_htControlRes.Add(resId,control);
            }
        }

        /// <summary>
        /// Reads all Grid informatino as well as styles that will be used for styling the grid.
        /// </summary>
        private void ReadGridResources()
        {
            ///=================== Grid Styles ===================
            
            m_htGridStyles = new Hashtable();
            // Both grid tables are replaced on every read, so unlike the control table they need
            // no reset in ReadConfiguration.
            m_htGrids		= new Hashtable();

            XmlNode rootNode   = m_xmlDocument.DocumentElement.SelectSingleNode (NODE_GRID_STYLES);
            XmlNodeList nodes  = rootNode.SelectNodes(NODE_STYLE);

            // get nodes
            for(int i=0; i<nodes.Count; i++)
            {
                rootNode = nodes[i];
                PTMGUIGridColumnStyle style = new PTMGUIGridColumnStyle();

                String styleName = rootNode.Attributes [ATTRIBUTE_NAME].Value;

                style.styleName				= styleName;
                // Components are parsed as short and widened to int; Color.FromArgb with three
                // arguments gives full opacity and throws ArgumentException for any value outside
                // 0 to 255.
                style.styleBackColor		= Color.FromArgb(
                                            short.Parse(rootNode.Attributes [ATTRIBUTE_COLOR_BACK_R].Value),
                                            short.Parse(rootNode.Attributes [ATTRIBUTE_COLOR_BACK_G].Value),
                                            short.Parse(rootNode.Attributes [ATTRIBUTE_COLOR_BACK_B].Value));
                
                style.styleForeColor		= Color.FromArgb(
                                            short.Parse(rootNode.Attributes [ATTRIBUTE_COLOR_FORE_R].Value),
                                            short.Parse(rootNode.Attributes [ATTRIBUTE_COLOR_FORE_G].Value),
                                            short.Parse(rootNode.Attributes [ATTRIBUTE_COLOR_FORE_B].Value));
                
                Font newFont = null;

                // Only "1" gives a bold font; any other value uses the regular style with the same
                // name and size.
                if (rootNode.Attributes [ATTRIBUTE_FONT_BOLD].Value.Equals("1"))
                {
                    newFont		= new Font( rootNode.Attributes [ATTRIBUTE_FONT_NAME].Value,
                                            float.Parse(rootNode.Attributes [ATTRIBUTE_FONT_SIZE].Value), FontStyle.Bold);
                }
                else
                {
                    newFont		= new Font( rootNode.Attributes [ATTRIBUTE_FONT_NAME].Value,
                                            float.Parse(rootNode.Attributes [ATTRIBUTE_FONT_SIZE].Value));
                }
                
                style.styleFont			= newFont;
                // A code other than 0, 1 or 2 matches no case, so styleAlignment is not assigned
                // here.
                switch (short.Parse(rootNode.Attributes [ATTRIBUTE_ALIGNMENT].Value))
                {
                    case 0:
                        style.styleAlignment	= HorizontalAlignment.Right;
                        break;
                    case 1:
                        style.styleAlignment	= HorizontalAlignment.Left;
                        break;
                    case 2:
                        style.styleAlignment	= HorizontalAlignment.Center;
                        break;
                }

                // Style names must be unique; a repeat throws ArgumentException.
                m_htGridStyles.Add(styleName, style);
            }

            ///==================== Grids ======================

            XmlNodeList gridsNodes	= m_xmlDocument.DocumentElement.SelectNodes(NODE_GRIDS);
            
            // Each grid element becomes one PTMGUIGrid, keyed by its name attribute.
            for(int i=0; i<gridsNodes.Count; i++)
            {
                PTMGUIGrid		grid			= new PTMGUIGrid();
                XmlNode gridNode		= gridsNodes[i];
                
                String	gridName		= gridNode.Attributes [ATTRIBUTE_NAME].Value;

                XmlNodeList nodesColumns= gridNode.SelectNodes (NODE_GRID_COLUMN);
                // One entry per col child, in document order, so the column order in the file is
                // the order in the array.
                PTMGUIGridColumn[] columns = new PTMGUIGridColumn[nodesColumns.Count];
                
                for(int c=0; c<nodesColumns.Count; c++)
                {
                    rootNode   = nodesColumns[c];
                    columns[c] = new PTMGUIGridColumn();
                    
                    columns[c].columnCaption		= rootNode.Attributes [ATTRIBUTE_CAPTION].Value;
                    columns[c].columnDisplayFormat	= rootNode.Attributes [ATTRIBUTE_DISPLAY_FORMAT].Value;
                    columns[c].columnFieldName		= rootNode.Attributes [ATTRIBUTE_NAME].Value;
                    // Stored as text only; it is not checked against the styles read above, so a
                    // name with no matching style passes here.
                    columns[c].columnStyleName		= rootNode.Attributes [ATTRIBUTE_STYLE_NAME].Value;
                    // Column type and width must be integers or int.Parse throws FormatException.
                    columns[c].columnType			= int.Parse(rootNode.Attributes [ATTRIBUTE_COLUMN_TYPE].Value);
                    
                    columns[c].columnWidth			= int.Parse(rootNode.Attributes [ATTRIBUTE_WIDTH].Value);
                    // Each of these four flags is true only for the exact value "1".
                    columns[c].columnIsReadOnly		= rootNode.Attributes [ATTRIBUTE_READ_ONLY].Value.Equals("1");
                    columns[c].columnIsSizeble		= rootNode.Attributes [ATTRIBUTE_SIZEABLE].Value.Equals("1");
                    columns[c].columnIsFilter		= rootNode.Attributes [ATTRIBUTE_FILTERABLE].Value.Equals("1");
                    columns[c].columnIsSortable		= rootNode.Attributes [ATTRIBUTE_SORTABLE].Value.Equals("1");
                }

                grid.gridName			= gridName;
                grid.gridColumns		= columns;

                // Grid names must be unique; a repeat throws ArgumentException after its columns
                // were already parsed.
                m_htGrids.Add(gridName, grid);
            }
        }
        #endregion
    }
}

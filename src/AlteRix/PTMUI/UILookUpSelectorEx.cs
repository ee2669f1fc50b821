using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using AlteRix.PTMUI;  //for UIButtonBar
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAEntity;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace AlteRix.PTMUI
{
	/// <summary>
	/// Lookup combo box with a grid popup and type-ahead filtering.
	/// This element does not shows its label(so must be tied with one element to describe what data it contains)
	/// </summary>
	public class UILookUpSelectorEx : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Name of the source table. The value "Contact" switches loading to the portfolio-scoped
        /// SQL and switches the edit button to the contact form.
        /// </summary>
        private String m_tableNameMain = "";
        private DataTable m_dtTableMain;
        /// <summary>
        /// Column whose value fills EditValue when m_bAlwaysSelectedValue replaces DBNull with the
        /// first row. It is set only at the end of LoadAndBindData.
        /// </summary>
        private String m_columnBoundedToParent = "";
        private String m_columnNameID   = "";
        private String m_columnNameToDisplay = "";
        private Boolean m_bAlwaysSelectedValue = false;
        /// <summary>
        /// Text typed so far. It becomes a prefix "like" filter on the display column, so "ab"
        /// matches every row whose display text starts with "ab".
        /// </summary>
        private String m_condition = "";
        private AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple m_qParam = null;
        private System.Collections.ArrayList m_arrColumns = null;
        /// <summary>
        /// Tracks popup state through QueryPopUp and QueryCloseUp, so the control never calls
        /// ShowPopup or ClosePopup twice in a row.
        /// </summary>
        private Boolean m_bPopupOpened    = false;
        private Object m_EditValue    = null;
        /// <summary>
        /// This starts as the string "-1" rather than null, so the first non-null EditValue
        /// assigned is never treated as unchanged.
        /// </summary>
        private Object m_EditValueOld = "-1";
        /// <summary>
        /// Id of the last row that navigation reached. An empty filter refocuses on it, and it is
        /// stored as a string by ActionChangesNavigate.
        /// </summary>
        private Object m_LastGoodValue = 0;

        private const String EDIT_BUTTON_SHOW_FORM = "ebsf_001";
        /// <summary>
        /// Set to false after the first VisibleChanged. Until then QueryPopUp forces the popup to
        /// show and focuses the current value.
        /// </summary>
        private Boolean m_bShowFirstTime = true;
        //11.2008 SPECIAL CASES
        private const String SQL_CONTACTS_LIST = @"
			SELECT * from
				Contact,
				SysPortfolioContact
			where
				SysPortfolioContact.spcContactId	= contact.contactid
			and SysPortfolioContact.spcPortfolioId	= '#1'
			order by
				Contact.ContactName
		";

        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.ComponentModel.Container components = null;

		public UILookUpSelectorEx()
		{
			InitializeComponent();
		}

		#region COMPONENT PROPERTIES

        /// <summary>
        /// 11.2007 
        /// Generic procedure for every type of edit constrole
        /// MANDATORY field !!!
        /// </summary>
        [Bindable(true)] 
        public Object EditValue
        {
            get
            {
                return m_EditValue;
            }
            set
            {
                // A null assignment is ignored, so EditValue can never be cleared back to null
                // through this setter.
                if ( value == null )
                    return;

                // Before the table is bound, any assignment is dropped, because
                // ActionChangesReject needs m_dtTableMain. Bind first, then set the value.
                if (m_dtTableMain == null)
                    return;

                // Setting the same value again does nothing, which avoids resetting the text and
                // filter on every binding push.
                if ( value == null || value.Equals(this.m_EditValueOld) )
                    return;

                Object newValue = value;

                //If this control does not contain INVALID data the set value to the default one 
                //Can be used for lookup, where control value stand for FKEY, and second visual column is also available
                //Otherwise the bound data field will be overwritten with DBNull value
                if ( this.m_bAlwaysSelectedValue && 
                        newValue == DBNull.Value && 
                        m_dtTableMain != null &&
                        m_dtTableMain.Rows.Count > 0)
                    newValue = m_dtTableMain.Rows[0][m_columnBoundedToParent];

                // Both fields take the same value, so EntityIsCurrentDataChanged reports false
                // until the user accepts a different row.
                this.m_EditValue 	= newValue;
                this.m_EditValueOld	= newValue;

				// Clears any typed filter and shows the display text of the row whose id matches
				// the new value.
				this.ActionChangesReject();
            }
        }

        /// <summary>
        /// 13.02.2009 10:54
        /// Style controller (if form which contain oontrol uses one)
        /// </summary>
        [Browsable(true)]
        public DevExpress.XtraEditors.StyleController StyleControllerLookup
        {
            get
            {
                return (DevExpress.XtraEditors.StyleController)this.popupContainerEdit1.StyleController;
            }
            set
            {
                this.popupContainerEdit1.StyleController = value;
            }
        }

        /// <summary>
        /// Property which indicates if this controk should always contain valid data
        /// </summary>
        public Boolean EntityAlwaysSelectedData
        {
            get
            {
                return m_bAlwaysSelectedValue;
            }
            set
            {
                m_bAlwaysSelectedValue = value;
            }
        }

        /// <summary>
        /// Property for verification if this control hold different data then the loaded one
        /// </summary>
        public Boolean EntityIsCurrentDataChanged
        {
            get
            {
                Boolean bRetVal = false;

                // This compares with Equals. A row chosen in the grid is stored as a string, so it
                // is reported as changed against a numeric old value even when the id is the same.
                if ( m_EditValue != null && !m_EditValue.Equals(this.m_EditValueOld) )
                    bRetVal = true;

                return bRetVal;
            }
        }

        /// <summary>
        /// Property for setting the lookUp editor read only or not
        /// </summary>
        public PopupContainerEdit LookUpEditControl
        {
            get
            {
                return this.popupContainerEdit1;
            }
        }
        
        /// <summary>
        /// Adds a button which opens the form for editing the lookup entries
        /// </summary>
        public Boolean EntityCanEditEntries
        {
            set 
            {
                // The button is added only while the combo button is the only one. This keeps a
                // second true from adding a duplicate edit button and handler, and setting false
                // never removes it.
                if ( this.popupContainerEdit1.Properties.Buttons.Count == 1 )
                {
                    if (value == true)
                    {
                        //this allows user to call adjacent nomencaltur so that new value can be defined.
                        DevExpress.XtraEditors.Controls.EditorButton newButton = new DevExpress.XtraEditors.Controls.EditorButton();
                        // The tag marks this button for popupContainerEdit1_ButtonClick. The combo
                        // button has no tag and is ignored there.
                        newButton.Tag = EDIT_BUTTON_SHOW_FORM;
                        this.popupContainerEdit1.Properties.Buttons.Add( newButton );
                        this.popupContainerEdit1.ButtonClick += new ButtonPressedEventHandler(this.popupContainerEdit1_ButtonClick);
                    }
                }
            }
        }

		#endregion

		#region COMPONENT INTERACTION METHODS

        /// <summary>
        /// Easy binding method (wrapper) ,used in conjunction with PTMDBParameterSimple class which encapsulates all
        /// SQL query data to be loaded.
        /// </summary>
        public void BindLookUpToDataTable(String tableName, 
                                          String columnNameID, 
                                          String columnNameToBind, 
                                          String columnNameToDisplay,
                                          AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple qParam,
                                          System.Collections.ArrayList additionalColumnsToShow)
        {

            // Must be assigned before the overload below runs, because LoadAndBindData reads it
            // when it builds the grid columns.
            m_arrColumns = additionalColumnsToShow;

            BindLookUpToDataTable(tableName, 
                                  columnNameID, 
                                  columnNameToBind, 
                                  columnNameToDisplay, 
                                  qParam);

        }

        /// <summary>
        /// Easy binding method (wrapper) ,used in conjunction with PTMDBParameterSimple class which encapsulates all
        /// SQL query data to be loaded.
        /// </summary>
        public void BindLookUpToDataTable(String tableName, 
                                          String columnNameID, 
                                          String columnNameToBind, 
                                          String columnNameToDisplay,
                                          AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple qParam)
        {
            m_tableNameMain 		= tableName;
            m_columnNameID 			= columnNameID;
            m_columnNameToDisplay 	= columnNameToDisplay;
            m_qParam 				= qParam;
            
            LoadAndBindData(columnNameToBind);
        }

        /// <summary>
        /// Private method used to load the table into the structure and to bind it to bindable parent datasaource
        /// </summary>
        private void LoadAndBindData(String columnNameToBind)
        {
            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess objData = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

            // Contacts are not loaded through m_qParam. They are filtered to the current session
            // portfolio, so qParam has no effect for this table.
            if (m_tableNameMain.Equals("Contact"))
            {
                String sSQLContacts = SQL_CONTACTS_LIST;
                String portfolioId = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID;
                // Single quotes are doubled before the id is spliced into the SQL literal, so an
                // id such as O'X cannot end the string early.
                if (portfolioId != null)
                    portfolioId = portfolioId.Replace("'", "''");
                sSQLContacts = sSQLContacts.Replace("#1", portfolioId);
                m_dtTableMain = objData.TableDataLoadFreeSQL(sSQLContacts, m_tableNameMain, null);
            }
            else
            {
                m_dtTableMain = objData.TableDataLoad(m_tableNameMain, m_qParam, false);
            }

            objData = null;

            //fixed for replicated databases
            if (this.gridView1.Columns.Count == 0)
            {
                //build the visible columns
                AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator gd = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance;
            
                DevExpress.XtraGrid.Columns.GridColumn column;
                column = new DevExpress.XtraGrid.Columns.GridColumn();
                // The caption key is the DataTable's ToString (its TableName) plus "." plus the
                // column name.
                column.Caption = gd.GetResourceDef(m_dtTableMain+"."+ m_columnNameToDisplay).resourceText;
                column.FieldName = m_columnNameToDisplay;
                column.Name = m_columnNameToDisplay;
                column.OptionsColumn.AllowEdit = false;
                // The display column always comes first. Additional columns follow in list order
                // at index 1, 2, and so on.
                column.VisibleIndex = 0;
                this.gridView1.Columns.Add(column);

                if (m_arrColumns != null)
                {
                    for (int nColIndex = 0; nColIndex < m_arrColumns.Count; nColIndex++)
                    {
                        column = new DevExpress.XtraGrid.Columns.GridColumn();
                        column.Caption = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef(m_dtTableMain + "." + m_arrColumns[nColIndex].ToString()).resourceText;
                        column.FieldName = m_arrColumns[nColIndex].ToString();
                        column.Name = m_arrColumns[nColIndex].ToString();
                        column.OptionsColumn.AllowEdit = false;
                        column.VisibleIndex = nColIndex + 1;
                        this.gridView1.Columns.Add(column);
                    }
                }
            }

            // This is set after the load. A load that throws leaves the previous bound column in
            // place.
            m_columnBoundedToParent = columnNameToBind;
            this.gridControl1.DataSource = m_dtTableMain;
        }

		#endregion
		
		#region MISCELANOUS METHODS

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Dock = System.Windows.Forms.DockStyle.Top;
            this.popupContainerEdit1.EditValue = "popupContainerEdit1";
            this.popupContainerEdit1.Location = new System.Drawing.Point(0, 0);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.AutoHeight = false;
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Size = new System.Drawing.Size(249, 19);
            this.popupContainerEdit1.TabIndex = 0;
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Location = new System.Drawing.Point(33, 31);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(91, 76);
            this.popupContainerControl1.TabIndex = 1;
            // 
            // gridControl1
            // 
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(124, 31);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(91, 76);
            this.gridControl1.TabIndex = 2;
            this.gridControl1.Text = "gridControl1";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // UILookUpSelectorEx
            // 
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.popupContainerEdit1);
            this.Name = "UILookUpSelectorEx";
            this.Size = new System.Drawing.Size(249, 138);
            this.Load += new System.EventHandler(this.UILookUpSelectorEx_Load);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void UILookUpSelectorEx_Load(object sender, System.EventArgs e)
        {
            this.Resize += new EventHandler(this.UILookUpSelectorEx_Resize);

            //move the grid into the popup
            this.popupContainerEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            // The grid is moved into the popup at Load rather than in the designer. Until then it
            // sits as a visible child of the control.
            this.popupContainerControl1.Controls.Add(this.gridControl1);
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;

            // Called directly so the popup size is worked out once before any real resize happens.
            this.UILookUpSelectorEx_Resize(null, null);
   
            // This runs after binding when the form binds in its constructor. Columns.Clear
            // runs only when no table has been bound yet, so columns built before Load are kept.
            this.ActionInit();
        }
        #endregion

        #region ACTION METHODS
        private void ActionInit()
        {
            this.popupContainerEdit1.Text = "";
            if (this.m_EditValue != null)
                this.ActionChangesReject();

            //adding the combo button
            this.popupContainerEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;

            //filter cosotrols for custom filtering
            //control
            this.popupContainerEdit1.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
            this.popupContainerEdit1.KeyUp += new KeyEventHandler(this.popupContainerEdit1_KeyUp);
            this.popupContainerEdit1.KeyPress += new KeyPressEventHandler(this.Form1_KeyPress);

            //click popup
            this.popupContainerControl1.KeyPress += new KeyPressEventHandler(this.Form1_KeyPress);
            this.popupContainerControl1.KeyDown += new KeyEventHandler(this.Form1_KeyDown);

            //grid control
            this.gridControl1.KeyPress  += new KeyPressEventHandler(this.gridControl1_KeyPress);
            this.gridControl1.KeyDown   += new KeyEventHandler(this.gridControl1_KeyDown);

            //the popup event forwarding
            this.popupContainerControl1.VisibleChanged += new EventHandler(this.popupContainerControl1_VisibleChanged);

			//change accept for mouse
            this.gridControl1.MouseUp += new MouseEventHandler(this.gridControl1_MouseUp);

            //checking the popup states
            this.popupContainerEdit1.QueryCloseUp	+= new System.ComponentModel.CancelEventHandler(this.popupContainerEdit1_QueryCloseUp);
            this.popupContainerEdit1.QueryPopUp		+= new System.ComponentModel.CancelEventHandler(this.popupContainerEdit1_QueryPopUp);
            
			//no filter panel
            this.gridView1.OptionsView.ShowFilterPanel = false;

			//GRID OPTIONS
            this.gridView1.OptionsView.ColumnAutoWidth = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowRowSizing = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowHorzLines = false;
            this.gridView1.OptionsView.ShowFilterPanel = false;

            //blue highlight
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView1.PaintStyleName = "Flat";

            //clear old columns
            if (this.m_dtTableMain == null)
                this.gridView1.Columns.Clear();

            //bind the garid to the existing DataTable
            this.gridControl1.DataSource = this.m_dtTableMain;
            
        }
        
        /// <summary>
        /// Action method for filtering the lookup rows by the typed criteria
        /// </summary>
        private void ActionApplyFilter()
        {
            // Quotes are stripped, not escaped, so the condition cannot break the RowFilter
            // literal. This also means no match can contain a quote.
            this.m_condition = this.m_condition.Replace("'", "");

            //apply filtering
            this.m_dtTableMain.DefaultView.RowFilter =  this.m_columnNameToDisplay + " like '" + EscapeLikeValue(this.m_condition) + "%'";
            
            //this prevents default bahaviour for the popup to be displayed BEHING this one
            if ( !this.m_bPopupOpened)
			    this.popupContainerEdit1.ShowPopup();                    

            //default value for empty criteria
            if ( this.m_condition.Length == 0)
            {
                //no criteria show all
                this.m_dtTableMain.DefaultView.RowFilter = "";
                this.FindRowHandleByRowObject(m_LastGoodValue);  
            }
            else	//sanitaze method
            {
                this.m_condition = this.m_condition.Replace("'", "");
                this.m_dtTableMain.DefaultView.RowFilter = this.m_columnNameToDisplay + " like '" + EscapeLikeValue(this.m_condition) + "%'";
            }

            //empty table, restore criteira..
			if ( this.m_dtTableMain.DefaultView.Count == 0)
			{
                //dynamic data change (like in on-line) works as: cut the last alphabet information and try to search again
                if (this.m_condition.Length != 0)
                {
                    //no matching found ...
                    this.m_condition = this.m_condition.Substring(0, this.m_condition.Length - 1); 
                    this.m_dtTableMain.DefaultView.RowFilter = this.m_columnNameToDisplay + " like '" + EscapeLikeValue(this.m_condition) + "%'";  
                }

                //restore the last working row ID
				this.FindRowHandleByRowObject(this.m_EditValue);
				this.ActionChangesNavigate();
			}
			else  //navigate 
			{
				//restore & apply selected row
				this.ActionChangesNavigate();
			}
        }
        
        /// <summary>
        /// Wraps like wildcard and bracket characters in brackets so they match literally
        /// </summary>
        private static String EscapeLikeValue(String value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Method returns particular cell of the grid using begin bound Entity at particular column name
        /// </summary>
        protected string GetEntityColumnValue(string columnName)
        {
            string result = "";
            int rowHandle = -1;
            DevExpress.XtraGrid.Views.Base.ColumnView currentView;
            System.Data.DataRowView currentDataRowView;

            currentView = this.gridControl1.MainView as DevExpress.XtraGrid.Views.Base.ColumnView;

            rowHandle = currentView.FocusedRowHandle;
            // A negative handle means there is no focused data row, for example in an empty grid,
            // so an empty string is returned.
            if ( rowHandle < 0 )
                return result;

            currentDataRowView = currentView.GetRow(rowHandle) as DataRowView;

            // DBNull turns into an empty string here. A missing column name throws.
            result = currentDataRowView[columnName].ToString();

            return result;

        }

        
        /// <summary>
        /// Action method for handling support for keyboard criteria handling (lookup casacade mode), 
        /// BACKSPACE, ESCAPE and ENTER handling.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            switch ( e.KeyCode  )
            {
                // Backspace on an empty condition still refilters, which shows all rows and opens
                // the popup.
                case Keys.Back:
                    //cut the last char
                    if (this.m_condition.Length != 0)
                        this.m_condition = this.m_condition.Substring( 0, this.m_condition.Length - 1);
                        
                    this.ActionApplyFilter();
                    break;
                
                // Escape discards the typed filter and browsing, and restores the committed
                // value's text.
                case Keys.Escape:
                    this.ActionChangesReject();
                    break;

                case Keys.Return:
                    this.ActionChangesAccept();
                    break;
            }
        }


        /// <summary>
        /// Keystroke handling.
        /// This method is limited to alphabetical information
        /// </summary>
        private void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {

            //press enter or invalid
            if ( e.KeyChar <  10 )
            {
                return;
            }
            //return or Escape pressed
            int keyCode = e.KeyChar;
            // Enter (13) and Escape (27) are handled in KeyDown, so they are not added to the
            // condition.
            if (keyCode == 13 || keyCode == 27)
                return;
                        
            //append to the criteria
            this.m_condition += e.KeyChar;
            this.ActionApplyFilter();
        }

		private void gridControl1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this.Form1_KeyPress(sender, e);
		}

		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.Form1_KeyDown(sender, e);
		}
        
        /// <summary>
        /// Grid MouseUp after making some mouse clic
        /// </summary>
        private void gridControl1_MouseUp(object sender, MouseEventArgs e)
        {
            //click the column header not valid for change
            if (e.Y < 20 )
                return;

            this.ActionChangesAccept();
        }
       
        /// <summary>
        /// Action for finding the right row to be displayed, used by Navigte and OnNavigationDone methods.
        /// </summary>
        private void FindRowHandleByRowObject(Object pkValue)
        {
            bool bObjectFound;
            DataRowView currentDataRowView;
            DevExpress.XtraGrid.Views.Base.ColumnView currentView;

			// A null or DBNull value leaves the focus where it is instead of moving it to row 0.
			if (pkValue == null)
				return;

			if (pkValue == DBNull.Value)
				return;

            bObjectFound = false;
            currentDataRowView = null;

            currentView = this.gridControl1.MainView as DevExpress.XtraGrid.Views.Base.ColumnView;

            //select first row at default..
            currentView.FocusedRowHandle = 0;

            for ( int nRowIndex = 0; nRowIndex < 
				  this.gridView1.DataRowCount; 
				  nRowIndex++ )
            {
                currentDataRowView = currentView.GetRow(nRowIndex) as DataRowView;
                // Ids are compared as strings, so a numeric 5 matches a text "5" in the row.
                if ( currentDataRowView[this.m_columnNameID].ToString().Equals(pkValue.ToString()) )
                {
                    currentView.FocusedRowHandle = nRowIndex;
                    this.gridView1.SelectRow(nRowIndex);
                    bObjectFound = true;
                    break;
                }
            }

            //snice row was not found force navigation to the first row
            if ( !bObjectFound )
            {
                currentView.FocusedRowHandle = 0;
            }
        }
        #endregion
             
        #region EVENT HANDLERS
        //popup events are handled through different manner here
        private void popupContainerEdit1_QueryCloseUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every close, including after accept, goes through reject. That resets the filter,
            // and the text comes from m_EditValue, which accept has already updated.
            this.m_bPopupOpened = false;
            this.ActionChangesReject();
        }

		private void popupContainerEdit1_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.m_bPopupOpened = true;

			// The flag stays true until the first VisibleChanged. Only that first open needs the
			// explicit Show and focus.
			if (this.m_bShowFirstTime)
			{
				this.popupContainerControl1.Show();
				this.popupContainerControl1.ResumeLayout(true);
				this.FindRowHandleByRowObject(this.m_EditValue);
			}

			//26.02.09 reload the data since contacts may have been changed or added
			if ( AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.reloadContact )
			{
				// The flag is only read here and never cleared, so once it is set every later
				// popup reloads the data.
				this.LoadAndBindData(m_columnBoundedToParent);
			}
		}

        /// <summary>
        /// Change navigation
        /// </summary>
        private void ActionChangesNavigate()
        {
			String str = this.GetEntityColumnValue(this.m_columnNameToDisplay);
			// Stores the focused id as a string, or "" when no row is focused.
			this.m_LastGoodValue = this.GetEntityColumnValue(this.m_columnNameID);

            //"Select" the text in the popup control.
            this.popupContainerEdit1.Text = str;
        }

        //11.02.09 17:10 Refreshes the value
        private void ActionChangesReject()
        {
            this.m_condition = "";
            // An empty filter shows every row, so the id lookup below searches the whole table.
            this.m_dtTableMain.DefaultView.RowFilter = this.m_condition;

			if ( this.m_EditValue != null && this.m_EditValue.ToString().Length != 0 )
			{
				for( int nRowIndex = 0; 
						nRowIndex < m_dtTableMain.DefaultView.Count; 
						nRowIndex++ )
				{
					// This is a linear search over all rows. If no id matches, the previous text
					// stays shown.
					if ( this.m_dtTableMain.DefaultView[nRowIndex][this.m_columnNameID].ToString().Equals(this.m_EditValue.ToString()) )
					{
						this.popupContainerEdit1.Text = this.m_dtTableMain.DefaultView[nRowIndex][this.m_columnNameToDisplay].ToString();
						break;
					}
				}
			}
			else  //no value, clear the text
			{
				this.popupContainerEdit1.Text = "";
			}


            //IMPORTANT ... This makes sure that if GotFocus event occurs, then you're not the only one with Focus
            if (this.m_bPopupOpened) 
                this.popupContainerEdit1.ClosePopup();

        }

        /// <summary>
        /// Standard override, returns the displayed value of the selected row
        /// </summary>
        public override string Text 
        {
            get
            {
                // Returns the focused grid row's display text, not the editor text. Setting Text
                // goes to the base property, so the getter does not read it back.
                string result = this.GetEntityColumnValue(this.m_columnNameToDisplay);
                return result;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Action for accepting the current data in grid controller and restoring visual data
        /// </summary>
        private void ActionChangesAccept()
        {
            //get other informations bounded to the current control
            this.ActionChangesNavigate();

            //set display value
		    String newDisplayValue	= this.GetEntityColumnValue(this.m_columnNameToDisplay);
			this.popupContainerEdit1.Text = newDisplayValue;
			//set pk value
			this.m_EditValue	= this.GetEntityColumnValue(this.m_columnNameID);

            //restore old filter
            this.m_condition = "";
            this.m_dtTableMain.DefaultView.RowFilter = this.m_condition;

            //close the popup
            if (this.m_bPopupOpened) 
                this.popupContainerEdit1.ClosePopup();
        }
        #endregion

        private void popupContainerEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if ((e.Button.Tag == null))
                return;

            if ( e.Button.Tag.ToString().Equals(EDIT_BUTTON_SHOW_FORM) )
            {
                //Call the dependant nomenclature form
                if (this.m_tableNameMain.Equals("Contact"))
                {
					//12.11.2008 reflect new build
					AlteRix.ALVORIAEntity.FormBase formContactMain = new ZalmeRel.ALVORIAEntityForms.FormMainContact();

					formContactMain.WindowState = FormWindowState.Normal;
					formContactMain.MaximizeBox = false;
					formContactMain.MinimizeBox = false;

					formContactMain.ShowDialog(this);
					formContactMain.Dispose();
					formContactMain = null;

					//inform for change
					AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.reloadContact = true;
                }
                else
                {
                    AlteRix.ALVORIAEntity.FormBaseEntity formNom = new ZalmeRel.ALVORIAEntityForms.FormDialogNomenclature();
                    formNom.EntityTableName = this.m_tableNameMain;
                    if (this.m_EditValue != null)
                        formNom.EntityPrimaryKeyValue = this.m_EditValue.ToString();
                    formNom.ShowDialog(this);
                    formNom.Dispose();
                    formNom = null;
                }

                //refresh this lookup data in case of change
                this.LoadAndBindData(m_columnBoundedToParent);

                //navigate to value if possible
                this.FindRowHandleByRowObject(this.m_EditValue);

                //ensure finding Navigation
                this.ActionChangesNavigate();
            }
        }

        private void UILookUpSelectorEx_Resize(object sender, System.EventArgs e)
		{
			// The height is fixed at 21 pixels. The popup is twice as wide as the editor and as
			// tall as the editor is wide, so a 249 px editor gives a 498 x 249 popup.
			this.Height = 21;

            this.popupContainerControl1.Width = popupContainerEdit1.Width * 2;
            this.popupContainerControl1.Height = popupContainerEdit1.Width;
        }

		private void popupContainerControl1_VisibleChanged(object sender, System.EventArgs e)
		{
			//force first show
			if (m_bShowFirstTime)
			{
				m_bShowFirstTime = false;
				// Closing and reopening on the first visibility lays out the popup after its grid
				// has been sized.
				this.popupContainerEdit1.ClosePopup();
				this.popupContainerEdit1.ShowPopup();
			}
		}

		private void popupContainerEdit1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//01.02.09 open popup on down key
			if (e.KeyCode == Keys.Down && !this.m_bPopupOpened)
			{
				this.popupContainerEdit1.ShowPopup();
			}
		}
    }
}

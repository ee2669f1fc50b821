/*
 * A WinForms user control that wraps a DevExpress LookUpEdit, fills its dropdown from a database
 * table and tracks whether the user changed the pick. A caller binds it through one of the
 * BindLookUpToDataTable overloads, which store the table and column names and then call
 * LoadAndBindData. LoadAndBindData loads the rows, rebuilds the popup columns and sets the data
 * source and members. A value assigned in code through EditValue raises m_bSettingValue around the
 * assignment, so it is not written back to the control's own bindings. A pick made by the user is
 * written back at once. When editing is enabled, an extra button opens an edit dialog and then
 * reloads the list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAEntity;
using ZalmeRel.ALVORIAEntityForms;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace AlteRix.PTMUI
{
    public class UILookUpSelector : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The rows behind the dropdown. It stays null until a bind call runs, so
		/// EntityOrderByColumn and the empty-value fallback in EditValue depend on a prior bind.
		/// </summary>
		private System.Data.DataTable m_dtTableMain;
		private bool m_isSelectedValueChanged;
		/// <summary>
		/// When true, assigning DBNull to EditValue selects the first loaded row instead of
		/// clearing the editor.
		/// </summary>
		private bool m_bAlwaysSelectedValue;

		private string m_tableNameMain = "";
		private string m_columnBoundedToParent = "";
		private string m_columnNameID = "";
		private string m_columnNameToDisplay = "";

		private PTMDBParameterSimple m_qParam;
		private ArrayList m_arrColumns;
		/// <summary>
		/// Once set by BindLookUpToDataTableSQL it is never cleared, so later binds and reloads
		/// keep using this free SQL instead of loading by table name.
		/// </summary>
		private string m_SQL = "";

		private const string EDIT_BUTTON_SHOW_FORM = "ebsf_001";
		private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
		private System.ComponentModel.Container components = null;

		public UILookUpSelector()
		{
			InitializeComponent();
		}

		[Bindable(true)]
		public object EditValue
		{
			get{ return lookUpEdit1.EditValue; }
			set
			{
				// A null assignment is ignored and the current value is kept, while DBNull is
				// passed on or replaced below.
				if(value == null)
					return;
				object oValue = value;
				if(m_bAlwaysSelectedValue && oValue.Equals(System.DBNull.Value))
				{
					// The fallback reads Rows[0] of the table itself, not of the sorted
					// DefaultView, so EntityOrderByColumn does not change which row is chosen.
					if((m_dtTableMain != null) && (m_dtTableMain.Rows.Count != 0))
						oValue = m_dtTableMain.Rows[0][m_columnBoundedToParent];
				}
				// The flag stops lookUpEdit1_EditValueChanged from writing this value back into
				// the bound source. The changed flag is reset after the handler has set it, so
				// values set in code never count as user changes.
				m_bSettingValue = true;
				lookUpEdit1.EditValue = oValue;
				m_bSettingValue = false;
				m_isSelectedValueChanged = false;
			}
		}

        [Browsable(true)]
		public StyleController StyleControllerLookup
		{
			get{return (StyleController)lookUpEdit1.StyleController;}
			set{lookUpEdit1.StyleController = value;}
		}

        public bool EntityAlwaysSelectedData
        {
            get { return m_bAlwaysSelectedValue; }
            set { m_bAlwaysSelectedValue = value; }
        }

        public bool EntityIsCurrentDataChanged
		{
			get{return m_isSelectedValueChanged;}
		}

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
			this.lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
			((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lookUpEdit1
			// 
			this.lookUpEdit1.Dock = System.Windows.Forms.DockStyle.Top;
			this.lookUpEdit1.Location = new System.Drawing.Point(0, 0);
			this.lookUpEdit1.Name = "lookUpEdit1";
			this.lookUpEdit1.Properties.AutoHeight = false;
			this.lookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.lookUpEdit1.Size = new System.Drawing.Size(183, 21);
			this.lookUpEdit1.TabIndex = 3;
			// 
			// UILookUpSelector
			// 
			this.Controls.Add(this.lookUpEdit1);
			this.Name = "UILookUpSelector";
			this.Size = new System.Drawing.Size(183, 42);
			this.Load += new System.EventHandler(this.UILookUpSelector_Load);
			((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public LookUpEdit LookUpEditControl
		{ 
			get{return lookUpEdit1;}
		}

		private void UILookUpSelector_Load(object sender, System.EventArgs e)
		{
			this.Resize += new System.EventHandler(this.UILookUpSelector_Resize);
			this.BackColorChanged += new EventHandler(UILookUpSelector_BackColorChanged);
			lookUpEdit1.Properties.NullText = "";
			lookUpEdit1.EditValueChanged += new EventHandler(lookUpEdit1_EditValueChanged);
            // Down is the key that opens the popup while it is closed; the QueryPopUp and
            // QueryCloseUp handlers swap it while the list is open.
            lookUpEdit1.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Down);
            lookUpEdit1.QueryCloseUp += new System.ComponentModel.CancelEventHandler(lookUpEdit1_QueryCloseUp);
            lookUpEdit1.QueryPopUp += new System.ComponentModel.CancelEventHandler(lookUpEdit1_QueryPopUp);
		}

        public bool EntityCanEditEntries
        {
            set
            {
                // A count of 1 means only the Combo button from InitializeComponent is present.
                // Removing the handler before adding it keeps exactly one subscription across
                // repeated true assignments.
                if (lookUpEdit1.Properties.Buttons.Count == 1)
                {
                    DevExpress.XtraEditors.Controls.EditorButton edb = new DevExpress.XtraEditors.Controls.EditorButton();
                    edb.Tag = EDIT_BUTTON_SHOW_FORM;
                    lookUpEdit1.Properties.Buttons.Add(edb);
                    lookUpEdit1.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(lookUpEdit1_ButtonClick);
                    lookUpEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(lookUpEdit1_ButtonClick);
                }
                // Passing false removes the edit button again. A later true adds it back, and the
                // ButtonClick handler stays attached only once.
                if ((value == false) && (lookUpEdit1.Properties.Buttons.Count == 2))
                    lookUpEdit1.Properties.Buttons.RemoveAt(1);
            }
        }
 
		private void UILookUpSelector_Resize(object sender, System.EventArgs e)
		{
			// The control's height follows the editor's, so the user control never shows space
			// below the dropdown. The handler is attached only in Load.
			this.Height = lookUpEdit1.Height;
		}

		public string EntityOrderByColumn
		{
			set
			{ 
				// This throws if no bind has loaded m_dtTableMain yet. It also only orders the
				// view shown in the popup.
				m_dtTableMain.DefaultView.Sort = value;
			}
		}

        public void BindLookUpToDataTableSQL(
            string tableName
            , string columnNameID
            , string columnNameToBind
            , string columnNameToDisplay
            , PTMDBParameterSimple qParam
            , ArrayList additionalColumnsToShow
            , string sql)
        {
            // The extra columns and SQL are kept in fields, so a later reload from the edit dialog
            // rebuilds the same layout.
            m_arrColumns = additionalColumnsToShow;
            m_SQL = sql;
            BindLookUpToDataTable(
                 tableName
                , columnNameID
                , columnNameToBind
                , columnNameToDisplay
                , qParam);
        }

		public void BindLookUpToDataTable(
			string tableName
			, string columnNameID
			, string columnNameToBind
			, string columnNameToDisplay
			, PTMDBParameterSimple qParam
			, ArrayList additionalColumnsToShow)
		{
			m_arrColumns = additionalColumnsToShow;
			BindLookUpToDataTable(
				 tableName
				 , columnNameID
				 , columnNameToBind
				 , columnNameToDisplay
				 , qParam);
		}

		/// <summary>
		/// The overload with five parameters does not touch m_arrColumns or m_SQL, so values from
		/// an earlier call with more parameters still apply.
		/// </summary>
		public void BindLookUpToDataTable(
			string tableName
			, string columnNameID
			, string columnNameToBind
			, string columnNameToDisplay
			, PTMDBParameterSimple qParam = null)
		{
			m_tableNameMain = tableName;
			m_columnNameID = columnNameID;
			m_columnNameToDisplay = columnNameToDisplay;
			m_qParam = qParam;
			LoadAndBindData(columnNameToBind);
		}

		void LoadAndBindData(string columnNameToBind)
		{
			// The popup is half again as wide as the control, plus 50 pixels for each extra
			// column. For example, a width of 183 gives 274 after truncation, and two extra
			// columns bring it to 374.
			int width = (int)(this.Width * 1.5);
			// load data from same as parent object data table from database
			PTMDBAccess dbAccess = new PTMDBAccess();
			if(m_SQL.Length == 0)
				m_dtTableMain = dbAccess.TableDataLoad(m_tableNameMain, m_qParam, false);
			else
				m_dtTableMain = dbAccess.TableDataLoadFreeSQL(m_SQL, m_tableNameMain, null);
			dbAccess = null;
			lookUpEdit1.Properties.Columns.Clear();
			lookUpEdit1.Properties.Columns.Add(new LookUpColumnInfo(m_columnNameToDisplay));
			if(m_arrColumns != null)
			{
				// Captions are looked up under a key made from the loaded table's ToString(), a
				// dot and the column name. Without extra columns, no caption is set and the header
				// is hidden.
				lookUpEdit1.Properties.Columns[0].Caption = 
					PTMGUIDecorator.Instance.GetResourceDef((m_dtTableMain).ToString() + "." + m_columnNameToDisplay).resourceText;
				PTMGUIDecorator decorator = PTMGUIDecorator.Instance;
				for(int i = 0; i < m_arrColumns.Count; i++)
				{
					lookUpEdit1.Properties.Columns.Add(new LookUpColumnInfo(m_arrColumns[i].ToString()));
					lookUpEdit1.Properties.Columns[i+1].Caption = 
						decorator.GetResourceDef((m_dtTableMain).ToString() + "." + m_arrColumns[i].ToString()).resourceText;
					width += 50;
				}
			}
			lookUpEdit1.Properties.PopupWidth = width;
			lookUpEdit1.Properties.ShowHeader = !(m_arrColumns == null);
			// load columns needed
			m_columnBoundedToParent = columnNameToBind;
			// Bind to data table
			this.lookUpEdit1.DataBindings.Clear(); // clear old bindings
			this.lookUpEdit1.Properties.DataSource = m_dtTableMain;
			this.lookUpEdit1.Properties.ValueMember = m_columnBoundedToParent;
			this.lookUpEdit1.Properties.DisplayMember = m_columnNameToDisplay;
			this.m_isSelectedValueChanged = false;
		}

		private bool m_bSettingValue = false;

		private void lookUpEdit1_EditValueChanged(object sender, EventArgs e)
		{
			m_isSelectedValueChanged = true;
			// A pick is written to the bound row at once: Mono's Form.Validate() pushes no binding,
			// so a Save clicked on the tool bar right after the pick would not see it.
			if(!m_bSettingValue)
				foreach(Binding b in DataBindings)
					b.WriteValue();
		}

		/// <summary>
		/// Only the button tagged EDIT_BUTTON_SHOW_FORM acts. The Combo button has no tag and is
		/// ignored.
		/// </summary>
		private void lookUpEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if(e.Button.Tag == null)
				return;
			if(e.Button.Tag.ToString().Equals(EDIT_BUTTON_SHOW_FORM))
				EntityShowEditForm();
		}

		private void EntityShowEditForm()
		{
			if(m_tableNameMain.Equals("Contact"))
			{
				FormMainContact formContact = new FormMainContact();
				formContact.WindowState = FormWindowState.Normal;
				formContact.MaximizeBox = false;
				formContact.MinimizeBox = false;
				formContact.ShowDialog(this);
				formContact.Dispose();
				formContact = null;
			}
			else
			{
				// The current value is passed as the primary key, so the dialog can open on the
				// selected entry. The table name chooses which entity it edits.
				FormBaseEntity formBase = new FormDialogNomenclature();
				formBase.EntityTableName = m_tableNameMain;
				if(lookUpEdit1.EditValue != null)
					formBase.EntityPrimaryKeyValue = lookUpEdit1.EditValue.ToString();
				formBase.ShowDialog(this);
				formBase.Dispose();
				formBase = null;
			}
			// The reload runs after either dialog closes, so entries added or changed there appear
			// in the dropdown.
			LoadAndBindData(m_columnBoundedToParent);
		}

		private void UILookUpSelector_BackColorChanged(object sender, EventArgs e)
		{
			this.lookUpEdit1.BackColor = this.BackColor;
			this.lookUpEdit1.Properties.Appearance.Options.UseBackColor = true;
		}

        private void lookUpEdit1_QueryCloseUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            lookUpEdit1.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Down);
        }

        private void lookUpEdit1_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While the list is open, F4 becomes the close key, so Down moves through the rows
            // instead of closing the popup. Closing restores Down as the open key.
            lookUpEdit1.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
        }
	}
}

#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

using DevExpress.XtraGrid.Views.Base;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsEvents;

using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;
using ZalmeRel.PTMBusinessLogic;
using ZalmeRel.ALVORIAEntityControls;
#endregion

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Mortgage Form
	/// </summary>
	/// 
	public class FormMainFinance : AlteRix.ALVORIAEntity.FormBaseContainer
	{
		private bool m_bRefreshedC = false;
		string m_LastSelectedTabInner = "";
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UIPanel uiPanel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private System.Windows.Forms.Label labelGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private AlteRix.PTMUI.UITabPage uiTabPage1;
		private ZalmeRel.ALVORIAEntityControls.UCEntityFinanceManagerMain ucEntityFinanceManagerMain1;
		private ZalmeRel.ALVORIAEntityControls.UCEntityFinanceManagerDetails ucEntityFinanceManagerDetails1;
		private ZalmeRel.ALVORIAEntityControls.UCEntityFinanceCosts ucEntityFinanceCosts1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormMainFinance()
		{
			InitializeComponent();

			//specify the main primary key name
			m_EntityPKColName = "MortgageId";
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Event Handlers
		private void EventHandlerTabPageEventMain(object sender, PTMEControlEventArgs e)
		{
			if(e.ControlTag == null)
				return;

			UITabPage tabPage = sender as UITabPage;
			bool bCancelSelectionChange = false;

			// Clicking the tab that is already selected is treated as a cancel, so the
			// modified-data prompt is not shown for a tab that does not change.
			if(e.ControlTag.Equals(m_LastSelectedTabInner) == true)
				bCancelSelectionChange = true;

			if(bCancelSelectionChange == false && m_CurrentEntity != null)
			{  
				//a modification was made to the current object and changing the selected tab will cause the lost of that modification
				DialogResult dr = this.ContinueOperationRegardlessModifiedData();
				if(dr == DialogResult.Cancel)
					bCancelSelectionChange = true;

				//user decided to save
				if(dr == DialogResult.Yes)
					bCancelSelectionChange = !this.SaveEntity();
				if(dr == DialogResult.No)
					m_CurrentEntity.EntityDataLoad(m_EntityPKColValue);
			}

			// Read before the tab switch so the reload at the end can tell whether the newly shown
			// control holds a different primary key than the one just left.
			string LastPK = m_CurrentEntity.EntityPrimaryKeyValue;

			// On a cancelled switch the tab strip is set back to the previous tag, so the visible
			// tab always matches the control that still holds the unsaved data.
			if(bCancelSelectionChange == true)
			{
				tabPage.ToolbarSelectedItem = m_LastSelectedTabInner;
				return;
			}

			m_LastSelectedTabInner = tabPage.ToolbarSelectedItem;

			// Each tab tag shows only its own control: the other two are hidden and undocked so
			// that the Fill dock of the chosen control takes the whole panel.
			if(e.ControlTag == "1454")
			{
				ucEntityFinanceManagerDetails1.Visible = false;
				ucEntityFinanceManagerDetails1.Dock = DockStyle.None;
				ucEntityFinanceCosts1.Visible = false;
				ucEntityFinanceCosts1.Dock = DockStyle.None;
				
				
				m_CurrentEntity = ucEntityFinanceManagerMain1;
				m_CurrentEntity.Dock = DockStyle.Fill;
				m_CurrentEntity.Visible = true;


				// An empty primary key means this control has not loaded yet, so it is loaded once
				// with the current mortgage key before it is used.
				if(m_CurrentEntity.EntityPrimaryKeyValue.Length == 0)
					//used to load choices and default values for the detail
					m_CurrentEntity.EntityDataLoad(m_EntityPKColValue);

				//the entity foriegn key name
				m_CurrentEntity.EntityForeignKeyValue
					= GetEntityColumnValue(gridControl1, "PropertyId");
			}

			if(e.ControlTag == "1455")
			{
				this.ucEntityFinanceManagerMain1.Visible = false;
				this.ucEntityFinanceManagerMain1.Dock = DockStyle.None;
				this.ucEntityFinanceCosts1.Visible = false;
				this.ucEntityFinanceCosts1.Dock = DockStyle.None;
				

				m_CurrentEntity = this.ucEntityFinanceManagerDetails1;
				m_CurrentEntity.Dock = DockStyle.Fill;
				m_CurrentEntity.Visible = true;

				if(m_CurrentEntity.EntityPrimaryKeyValue.Length == 0)
					//used to load choices and default values for the detail
					m_CurrentEntity.EntityDataLoad(m_EntityPKColValue);

				//the entity foriegn key name
				m_CurrentEntity.EntityForeignKeyValue
					= GetEntityColumnValue(gridControl1, "PropertyId");
			}

			if(e.ControlTag == "1497")
			{
				this.ucEntityFinanceManagerMain1.Visible = false;
				this.ucEntityFinanceManagerMain1.Dock = DockStyle.None;
				this.ucEntityFinanceManagerDetails1.Visible = false;
				this.ucEntityFinanceManagerDetails1.Dock = DockStyle.None;
				
				m_CurrentEntity = this.ucEntityFinanceCosts1;
				m_CurrentEntity.Dock = DockStyle.Fill;
				m_CurrentEntity.Visible = true;

				if(m_CurrentEntity.EntityPrimaryKeyValue.Length == 0)
					//used to load choices and default values for the detail
					m_CurrentEntity.EntityDataLoad(m_EntityPKColValue);

				//the entity foriegn key name
				m_CurrentEntity.EntityForeignKeyValue
					= GetEntityColumnValue(gridControl1, "PropertyId");
			}

			//always attempt to reload the data when you change the tab
			if(LastPK != m_CurrentEntity.EntityPrimaryKeyValue || m_bRefreshedC)
			{
				m_CurrentEntity.EntityDataLoad(m_EntityPKColValue);
				m_bRefreshedC = false;
			}
		}

		public override void RefreshData()
		{
			this.LoadMainGrid();
		}

		
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.labelGrid = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.uiPanel2 = new AlteRix.PTMUI.UIPanel();
			this.ucEntityFinanceManagerDetails1 = new ZalmeRel.ALVORIAEntityControls.UCEntityFinanceManagerDetails();
			this.ucEntityFinanceManagerMain1 = new ZalmeRel.ALVORIAEntityControls.UCEntityFinanceManagerMain();
			this.uiTabPage1 = new AlteRix.PTMUI.UITabPage();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.ucEntityFinanceCosts1 = new ZalmeRel.ALVORIAEntityControls.UCEntityFinanceCosts();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.uiPanel1.SuspendLayout();
			this.uiPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(801, 682);
			this.panel1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Controls.Add(this.labelGrid);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(5, 525);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(791, 152);
			this.panel2.TabIndex = 7;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 23);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(791, 129);
			this.gridControl1.TabIndex = 22;
			this.gridControl1.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// labelGrid
			// 
			this.labelGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.labelGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelGrid.Location = new System.Drawing.Point(0, 0);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(791, 23);
			this.labelGrid.TabIndex = 21;
			this.labelGrid.Tag = "1186";
			this.labelGrid.Text = "1186";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(5, 520);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(791, 5);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.uiPanel2);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(791, 495);
			this.uiPanel1.TabIndex = 5;
			// 
			// uiPanel2
			// 
			this.uiPanel2.BackColor = System.Drawing.Color.White;
			this.uiPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel2.Controls.Add(this.ucEntityFinanceCosts1);
			this.uiPanel2.Controls.Add(this.ucEntityFinanceManagerDetails1);
			this.uiPanel2.Controls.Add(this.ucEntityFinanceManagerMain1);
			this.uiPanel2.Controls.Add(this.uiTabPage1);
			this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel2.DockPadding.All = 1;
			this.uiPanel2.Location = new System.Drawing.Point(0, 0);
			this.uiPanel2.Name = "uiPanel2";
			this.uiPanel2.Size = new System.Drawing.Size(791, 495);
			this.uiPanel2.TabIndex = 2;
			// 
			// ucEntityFinanceManagerDetails1
			// 
			this.ucEntityFinanceManagerDetails1.BackColor = System.Drawing.Color.White;
			this.ucEntityFinanceManagerDetails1.DockPadding.All = 5;
			this.ucEntityFinanceManagerDetails1.EntityDataIsModified = false;
			this.ucEntityFinanceManagerDetails1.EntityForeignKeyValue = "";
			this.ucEntityFinanceManagerDetails1.EntityPrimaryKeyName = "MortgageId";
			this.ucEntityFinanceManagerDetails1.EntityPrimaryKeyValue = "";
			this.ucEntityFinanceManagerDetails1.Location = new System.Drawing.Point(18, 183);
			this.ucEntityFinanceManagerDetails1.Name = "ucEntityFinanceManagerDetails1";
			this.ucEntityFinanceManagerDetails1.Size = new System.Drawing.Size(349, 121);
			this.ucEntityFinanceManagerDetails1.TabIndex = 13;
			// 
			// ucEntityFinanceManagerMain1
			// 
			this.ucEntityFinanceManagerMain1.AutoScroll = true;
			this.ucEntityFinanceManagerMain1.BackColor = System.Drawing.Color.White;
			this.ucEntityFinanceManagerMain1.DockPadding.All = 5;
			this.ucEntityFinanceManagerMain1.EntityDataIsModified = false;
			this.ucEntityFinanceManagerMain1.EntityForeignKeyValue = "";
			this.ucEntityFinanceManagerMain1.EntityPrimaryKeyName = "MortgageId";
			this.ucEntityFinanceManagerMain1.EntityPrimaryKeyValue = "";
			this.ucEntityFinanceManagerMain1.Location = new System.Drawing.Point(18, 45);
			this.ucEntityFinanceManagerMain1.Name = "ucEntityFinanceManagerMain1";
			this.ucEntityFinanceManagerMain1.Size = new System.Drawing.Size(349, 121);
			this.ucEntityFinanceManagerMain1.TabIndex = 12;
			// 
			// uiTabPage1
			// 
			this.uiTabPage1.BackColor = System.Drawing.Color.White;
			this.uiTabPage1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.Size = new System.Drawing.Size(789, 20);
			this.uiTabPage1.TabIndex = 11;
			this.uiTabPage1.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarItemBorderColor = System.Drawing.Color.White;
			this.uiTabPage1.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarSelectedItem = "";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(791, 20);
			this.UICaption1.TabIndex = 4;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4033";
			// 
			// ucEntityFinanceCosts1
			// 
			this.ucEntityFinanceCosts1.BackColor = System.Drawing.Color.White;
			this.ucEntityFinanceCosts1.EntityDataIsModified = false;
			this.ucEntityFinanceCosts1.EntityForeignKeyValue = "";
			this.ucEntityFinanceCosts1.EntityPrimaryKeyName = "FinanceChargeId";
			this.ucEntityFinanceCosts1.EntityPrimaryKeyValue = "";
			this.ucEntityFinanceCosts1.Location = new System.Drawing.Point(18, 321);
			this.ucEntityFinanceCosts1.Name = "ucEntityFinanceCosts1";
			this.ucEntityFinanceCosts1.Size = new System.Drawing.Size(349, 121);
			this.ucEntityFinanceCosts1.TabIndex = 14;
			// 
			// FormMainFinance
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(801, 682);
			this.Controls.Add(this.panel1);
			this.Name = "FormMainFinance";
			this.Tag = "4033";
			this.Text = "4033";
			this.Load += new System.EventHandler(this.FormMainFinance_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.uiPanel1.ResumeLayout(false);
			this.uiPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form events
		private void FormMainFinance_Load(object sender, System.EventArgs e)
		{
			//to remove link support from the toolbar
			uiTabPage1.ToolbarItemAddRange(new ArrayList(new string[]{"1454",
																		 "1455",
																		 "1497"}), false);
			
			uiTabPage1.ToolbarSelectedItem = "1454";			
			uiTabPage1.ToolbarItemBackColor = Color.White;
			uiTabPage1.TabPageEvent += new PTMEClickEventHandler(this.EventHandlerTabPageEventMain);

			//select the default possible owned entity
			m_CurrentEntity = this.ucEntityFinanceManagerMain1;

			PTMGUIControl rd;

			//this opens the app connection to the database
			PTMDBAccess dbAccess = new PTMDBAccess();

			// Reloading on every activation keeps the grid in step with edits made on other
			// screens. Exceptions in that handler are swallowed, so a failed reload leaves the old
			// rows in place.
			this.Activated += new System.EventHandler(this.FormMainFinance_Activated);

			//Set the form title
			PTMGUIDecorator guiDecorator = PTMGUIDecorator.Instance;
			rd = guiDecorator.GetResourceDef(UICaption1.Tag.ToString());
			m_Title = rd.resourceText;
			UICaption1.Image = guiDecorator.GraphicResourceLibrary.GetImage(rd);
			UICaption1.Text = m_Title;
			
			guiDecorator.DecorateGridAndInitColumns(gridControl1,
				"MortgageAndLoan", false);


			//create the form toolbar
			ArrayList ResourceIds = new ArrayList(new string[]{"1011",
																  "1012", 
																  "1013",
																  "1160", 
																  "1014"});	
			ArrayList VKeys = new ArrayList(new object[]{Shortcut.CtrlN, 
															Shortcut.CtrlS, 
															Shortcut.CtrlDel,
															Shortcut.CtrlF1,
															Shortcut.CtrlW});
			//create the form toolbar and hook the supplied event handler
			CreateToolbar(ResourceIds, VKeys, uiPanel1);

			LoadMainGrid();

			m_CurrentEntity.DecorateLayout();

			//hook the main grid mouse events
			this.gridControl1.DoubleClick += new System.EventHandler(this.EventHandlerGridMouse);
			this.gridControl1.Click += new System.EventHandler(this.EventHandlerGridMouse);
			this.gridControl1.KeyUp+=new KeyEventHandler(this.gridControl1_KeyUp);

			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMainFinance_Closing);

			//generic grid settings
			GridFormatAndCustomize(gridControl1, labelGrid);

			this.LoadMortgageAndLoadData();

			this.Text = PTMGUIDecorator.Instance.GetResourceDef(this.Tag.ToString()).resourceText;

			// The details and costs controls start hidden, so only the main control fills the
			// panel until another tab is chosen.
			ucEntityFinanceManagerDetails1.Visible = false;
			ucEntityFinanceManagerDetails1.Dock = DockStyle.None;
			ucEntityFinanceCosts1.Visible = false;
			ucEntityFinanceCosts1.Dock = DockStyle.None;
			

			m_CurrentEntity.Dock = DockStyle.Fill;
			m_CurrentEntity.Visible = true;

            this.ucEntityFinanceManagerMain1.DoReloadGrid += new EventHandler(ucEntityFinanceManagerMain1_DoReloadGrid);
		}

		/// <summary>
		/// Query the main grid to get the entity primary key and the data in the main table
		/// </summary>
		private void LoadMortgageAndLoadData()
		{
			//load the data only if a valid primary key exists
			this.m_EntityPKColValue = GetEntityColumnValue(gridControl1, m_EntityPKColName);

			// An empty grid sets the key to a single space, not an empty string. A later toolbar
			// "new" uses the empty string to load default values, so the two states are kept
			// apart.
			DataTable dataTable = this.gridControl1.DataSource as DataTable;
			if(dataTable != null && dataTable.Rows.Count == 0)//there are no rows
				this.m_EntityPKColValue = " ";

			//set the foriegn key for the owned entity
			string strEntityFKColValue
				= GetEntityColumnValue(gridControl1, "PropertyId");
            
			this.m_CurrentEntity.EntityForeignKeyValue = strEntityFKColValue;

			// The foreign key must be set before the load, because the load may use the owning
			// property when the key has no record.
			m_CurrentEntity.EntityDataLoad(this.m_EntityPKColValue);

			//reset the title
			UICaption1.Text = m_Title + " - " + "'" + this.GetEntityColumnValue(gridControl1, "PropertyName") + "'";


		}

		private void LoadMainGrid()
		{
			PTMDBAccess dba = new PTMDBAccess();
            DataTable dataTableC = dba.TableDataLoadFreeSQL(
                @"
	select
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyName,
		MortgageAndLoan.StartDate,
		MortgageAndLoan.EndDate,
		MortgageAndLoan.Reference,
		MortgageAndLoan.Term,
		MortgageAndLoan.EarlyRedemption,
		IIF(MortgageAndLoan.Closed, 'Closed', 'Open') as Closed,
		(select TypeMLLendName from TypeMortgageAndLoanLend where TypeMortgageAndLoanLend.TypeMLLendId=MortgageAndLoan.TypeMLLendId) as TypeMLLendName,
		MortgageAndLoan.MortgageId
	from
		PropertyDetail,
		MortgageAndLoan
	where
		PropertyDetail.PortfolioId = @PARAM_1
	and MortgageAndLoan.PropertyID = PropertyDetail.PropertyId
	order by
		PropertyDetail.PropertyName
	",
                "MortgageAndLoan"
                , new ArrayList(new string[]{PTMCSession.SessionInstance.Portfolio.PortfolioID}));

			//fill the grid with the query results, all columns are read only
			FillGridWithData(gridControl1, dataTableC, true);	
		}

		/// <summary>
		/// All toothbar items is handled here
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{	
			if(e.Item.Tag == null)
				return;

			try{

			// Validate commits any pending edit in the focused control before the toolbar action
			// reads or saves its data.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;;
			//added to fix bug 
			this.Validate();

			switch(e.Item.Tag.ToString())
			{
				case "1014":
					Close();
					break;
				case "1011":
					DialogResult dr = ContinueOperationRegardlessModifiedData();
					if(dr == DialogResult.Cancel)
						break;
					if(dr == DialogResult.Yes)
						SaveEntity();
					//set the selected tab (default is main entity tab)
					uiTabPage1.ToolbarSelectedItem = "1454";			
					//force to load default values
					this.m_EntityPKColValue = "";
					m_CurrentEntity.EntityDataLoad(this.m_EntityPKColValue);
					//reset the title
					UICaption1.Text = m_Title;
					break;
				case "1012": 
					SaveEntity();
					break;
				case "1013":
					if(CheckForExistingRecord(PTMGUIDecorator.Instance.GetResourceDef("1164").resourceText) == true)
					{
						if(System.Windows.Forms.MessageBox.Show(this, 
							PTMGUIDecorator.Instance.GetResourceDef("5051").resourceText, 
							PTMGUIDecorator.Instance.GetApplicationTitle, 
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question) == DialogResult.No)
							break;
							
						// After a delete the grid is reloaded first, so LoadMortgageAndLoadData
						// reads its key from the row that is now focused.
						if(m_CurrentEntity.EntityDataDelete() == true)
						{
							LoadMainGrid();
							LoadMortgageAndLoadData();
						}
					}
				
					break;
				case "1160":
					HelpHandle(this.Tag.ToString());
					break;
			}

			}	
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				//close the cursor effect
				this.Cursor = Cursors.Default;
			}
		}

		private void FormMainFinance_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DialogResult dr = ContinueOperationRegardlessModifiedData();
				if(dr == DialogResult.Cancel)
					e.Cancel = true;

			//user decided to save
			if(dr == DialogResult.Yes)
				e.Cancel = !SaveEntity();
		}

		private void FormMainFinance_Activated(object sender, System.EventArgs e)
		{
			try
			{
				LoadMainGrid();
			}
			catch
			{
			}
		}

		private void EventHandlerGridMouse(object sender, System.EventArgs e)
		{
			//filter out bad click from clicking on the resizers
			if(this.gridControl1.MainView is DevExpress.XtraGrid.Views.Grid.GridView)
				if(TestForValidClick(e) == false)
					return;

			//store this state because the m_CurrentRow might be updated on refresh
			bool EntityModified = this.m_CurrentEntity.EntityDataIsModified;

			//try to change current record
			if(CanChangeCurrentRecordLocal() == true)
			{              
				LoadMortgageAndLoadData();

                //refresh UI data if modified
                if (EntityModified == true)
                {
                    LoadMainGrid();
                    // LoadMainGrid rebuilds the rows, so the focus is moved back to the saved
                    // record by its key.
                    NavigateToRecord(gridControl1, m_EntityPKColName, m_EntityPKColValue);
                }
			} 
		}

		private void gridControl1_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				//store this state because the m_CurrentRow might be updated on refresh
				bool EntityModified = this.m_CurrentEntity.EntityDataIsModified;

				//try to change current record
				if(CanChangeCurrentRecordLocal() == true)
				{
					LoadMortgageAndLoadData();

                    //refresh UI data if modified
                    if (EntityModified == true)
                    {
                        LoadMainGrid();
                        NavigateToRecord(gridControl1, m_EntityPKColName, m_EntityPKColValue);
                    }
				}
			}
		}
		#endregion

		/// <summary>
		/// Save entity
		/// </summary>
		/// <returns></returns>
		bool SaveEntity()
		{
			bool ret = false;

			//attampt to save the data on the current tab index, but only when the current entity is valid
			if(m_CurrentEntity != null && m_CurrentEntity.EntityDataSave() == true)
			{
				//update the primary key field
				this.m_EntityPKColValue = m_CurrentEntity.EntityPrimaryKeyValue;

				// update the grid
				this.LoadMainGrid();

				//force to load choices and default values for the detail. This will fix bug: cannot save alter saving for the first time
				if(this.m_EntityPKColValue.Length != 0)
				{
					// The rebuilt grid keeps the focus by row index, so the focus is moved to the
					// saved record before the title and the reload read it.
					NavigateToRecord(gridControl1, m_EntityPKColName, m_EntityPKColValue);
				}

				//reset the title
				UICaption1.Text = m_Title + " - " + "'" + this.GetEntityColumnValue(gridControl1, "PropertyName") + "'";

				ret = true;

                // The control is reloaded from the grid row after the save, so it shows the data
                // as stored.
                LoadMortgageAndLoadData();
			}

			return ret;
		}

		/// <summary>
		/// When changing the current record we want to retain the last main grid row indicator
		/// </summary>
		/// <returns></returns>
		private bool CanChangeCurrentRecordLocal()
		{
			//returns false when error occurs
			bool bRet = false;

			if(this.m_CurrentEntity == null)
				return bRet;


			//New changes to the current controls where not saved
			//When this occurs data is reloaded into the current control regardless of error condition
			string EntityPKColValueBefore = GetEntityColumnValue(gridControl1, m_EntityPKColName);

			DialogResult dr = this.ContinueOperationRegardlessModifiedData();
			if(dr != DialogResult.Cancel)
			{
				bRet = true;
				//user decided to save
				if(dr == DialogResult.Yes)
					bRet = this.m_CurrentEntity.EntityDataSave();

				//reset the flag
				m_CurrentEntity.EntityDataIsModified = false;
			}

			ColumnView columnView = gridControl1.KeyboardFocusView as ColumnView;

			//restore the control focus back to the main grid
			if(bRet == false)
				columnView.FocusedRowHandle = m_LastSelectedRow;
			else
			{
				m_LastSelectedRow = columnView.FocusedRowHandle;
				m_LastSelectedIdValue = EntityPKColValueBefore;
			}

			return bRet;
		}

		private void ucEntityFinanceManagerMain1_DoReloadGrid(object sender, EventArgs e)
		{
			RefreshData();

			// The flag is set after RefreshData, so the next tab change reloads the control, since
			// the grid data may have changed under it.
			m_bRefreshedC = true;
		}
	}//endofclass
}

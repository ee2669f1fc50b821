/*
 * Shows the current portfolio's properties in a grid and, for the focused property, one detail
 * editor chosen through a main tab strip (uiTabPage1) and two inner tab strips (uiTabPage2,
 * uiTabPage3). The focused row's PropertyId is held in m_EntityPKColValue and pushed into the
 * current editor by LazyLoadControlRecord. Each editor is created the first time its tab is
 * picked, and is decorated and wired once per editor class. Tab switches, grid navigation and
 * closing first ask whether to save modified data; a save reloads the grid and moves back to the
 * record. Toolbar commands add, save, delete (cascading over dependent tables), show help and
 * close.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsEvents;
using DevExpress.XtraCharts;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormMainPropertyDetail.
	/// </summary>
	public class FormMainPropertyDetail : FormBaseContainer
	{
		/// <summary>
		/// Each editor field stays null until its tab is first selected; the tab handler then
		/// creates it, parents it and reuses it on later selections.
		/// </summary>
		private UCEntityBase ucEntityPropertyCert1;
		private UCEntityBase ucEntityPropertyUtilsIns1;
		private UCEntityBase ucEntityPropertyAdvertisement1;
		private UCEntityBase ucEntityPropertyMaintenanceRepair1;
		private UCEntityBase ucEntityPropertyDetail1;
		private UCEntityBase ucEntityPropertyPurchase1;
		private UCEntityBase ucEntityPropertySale1;
		private UCEntityBase ucEntityPropertySWT1;
		private UCEntityBase ucEntityPropertyGallery1;
		private UCEntityBase ucEntityPropertyIncome1;
		private UCEntityBase ucEntityPropertyProLegalOtherCost1;
		private UCEntityBase ucEntityPropertyRentRateInsurance1;
		private UCEntityBase ucEntityPropertyTasks1;
		private UCEntityBase ucEntityPropertySearch1;
		private UCEntityBase ucEntityBinaryData1;



		/// <summary>
		/// Keyed by the editor's runtime type name. A present key means the editor was already
		/// decorated and its data-changed handler attached, so neither is repeated.
		/// </summary>
		Hashtable  m_LazyDecoratedControls = new Hashtable(32);
		/// <summary>
		/// Tags of the last accepted selection on each strip. A click on the same tag is ignored,
		/// and an aborted click restores the strip to this tag; "" means nothing is accepted yet.
		/// </summary>
		string     m_LastSelectedTabMain   = "";
		string     m_LastSelectedTabInner  = "";
		/// <summary>
		/// Matches the IsTenanted alias computed by the grid query.
		/// </summary>
		const string IS_TENANTED           = "IsTenanted";
		/// <summary>
		/// Set by every grid load; true when the query returned zero rows.
		/// </summary>
		bool		m_GridIsEmpty;

		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UICaption label1;
		private AlteRix.PTMUI.UIPanel UIPanel12;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UITabPage uiTabPage1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panelPurchSale;
		private AlteRix.PTMUI.UITabPage uiTabPage3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panelPropDet;
		private AlteRix.PTMUI.UITabPage uiTabPage2;
		private System.Windows.Forms.Panel panelMainUC;
		private System.Windows.Forms.Label labelGrid;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The grid must be loaded before the key is read, because the load is what sets
		/// m_GridIsEmpty.
		/// </summary>
		public FormMainPropertyDetail()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Frame parameters
			m_EntityPKColName = "PropertyId";
			// Key column and table name of the entity edited here; the key column name is also
			// used to read and navigate grid rows.
			m_EntityTableName = "PropertyDetail";
			
			// decoration
			PTMGUIDecorator myDeco = PTMGUIDecorator.Instance;
			// label1.Tag holds the resource tag for the caption. m_Title keeps the plain title so
			// LazyLoadControlRecord can append the property name later.
			m_Title = myDeco.GetResourceDef(label1.Tag.ToString()).resourceText;
			label1.Image = myDeco.GraphicResourceLibrary.GetImage(myDeco.GetResourceDef(label1.Tag.ToString()));
			label1.Text = PTMGUIDecorator.Instance.GetResourceDef(label1.Tag.ToString()).resourceText;

			// These tag strings are the only values the tab handlers' switch statements accept; a
			// tag added here without a matching case makes the handler throw.
			uiTabPage2.ToolbarItemAddRange(new ArrayList( new object[]{"1055","1056","1057","1058","1366","1450","1484"}), true);
			uiTabPage2.ToolbarSelectedItem     = "1055";
			uiTabPage2.ToolbarItemBackColor    = Color.FromArgb(0x00, 0x80, 0xC0);
			uiTabPage2.ToolbarItemForeColor    = Color.White;
			uiTabPage1.ToolbarItemAddRange(new ArrayList( new object[]{"1037", "1038", "1039", "1040", "1041", "1042", "1361", "1434"}), false);
			uiTabPage1.ToolbarSelectedItem     = "1037";
			uiTabPage1.ToolbarItemBackColor    = Color.White;
			uiTabPage3.ToolbarItemAddRange(new ArrayList( new object[]{"1072","1073"}), true);
			uiTabPage3.ToolbarSelectedItem     = "1072";
			uiTabPage3.ToolbarItemBackColor    = Color.FromArgb(0x00, 0x80, 0xC0);
			uiTabPage3.ToolbarItemForeColor    = Color.White;

			//// grid stuff
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, "PropertyDetail",false);
			GridFormatAndCustomize(gridControl1, labelGrid);
			// Fills the grid and sets m_GridIsEmpty.
			EntityDataLoadGridPropertyDetails();
			
			//// load the details of the first property
			m_EntityPKColValue = GetEntityColumnValue(gridControl1, m_EntityPKColName);
			if (m_GridIsEmpty == true)
			{
				// A single space stands for "no property". Trim() makes it length 0, so the tab
				// handlers warn and stop. Length is still 1, so the grid handlers do not treat it
				// as the never-loaded empty key.
				m_EntityPKColValue = " ";
			}
				
			panelPropDet.Visible = true;
			// Click and DoubleClick share one handler; KeyUp covers keyboard navigation.
			gridControl1.DoubleClick += new EventHandler(EventHandlerGridMouse);
			gridControl1.Click += new EventHandler(EventHandlerGridMouse);
			gridControl1.KeyUp += new KeyEventHandler(gridControl1_KeyUp);
				
			//// events handler connection
			uiTabPage1.TabPageEvent         += new AlteRix.PTMUtils.PTMUtilsEvents.PTMEClickEventHandler(EventHandlerTabPageClickedMain);
			// Both inner strips share one handler; the sender tells it which strip to restore on
			// abort.
			uiTabPage2.TabPageEvent += new AlteRix.PTMUtils.PTMUtilsEvents.PTMEClickEventHandler(EventHandlerTabPageClickedInner);
			uiTabPage3.TabPageEvent +=new AlteRix.PTMUtils.PTMUtilsEvents.PTMEClickEventHandler(EventHandlerTabPageClickedInner);
			// Closing runs the same save-or-discard prompt used by tab changes.
			Closing +=new System.ComponentModel.CancelEventHandler(FormMainPropertyDetail_Closing);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
    			if (components != null)
                {
    				components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.labelGrid = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel12 = new AlteRix.PTMUI.UIPanel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panelPurchSale = new System.Windows.Forms.Panel();
			this.uiTabPage3 = new AlteRix.PTMUI.UITabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panelPropDet = new System.Windows.Forms.Panel();
			this.uiTabPage2 = new AlteRix.PTMUI.UITabPage();
			this.panelMainUC = new System.Windows.Forms.Panel();
			this.uiTabPage1 = new AlteRix.PTMUI.UITabPage();
			this.label1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.uiPanel1.SuspendLayout();
			this.UIPanel12.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(213)), ((byte)(213)), ((byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(132)), ((byte)(132)), ((byte)(132)));
			this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.styleControllerButton.Appearance.Options.UseBackColor = true;
			this.styleControllerButton.Appearance.Options.UseBorderColor = true;
			this.styleControllerButton.Appearance.Options.UseFont = true;
			// 
			// styleControllerCheckBox
			// 
			this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
			this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;
			// 
			// styleControllerInputText
			// 
			this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
			this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
			this.styleControllerInputText.Appearance.Options.UseBackColor = true;
			this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputNumber
			// 
			this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
			this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
			this.styleControllerInputNumber.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumber.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputTextRO
			// 
			this.styleControllerInputTextRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputTextRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseForeColor = true;
			// 
			// styleControllerInputNumberRO
			// 
			this.styleControllerInputNumberRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputNumberRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseForeColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridControl1);
			this.panel1.Controls.Add(this.labelGrid);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5);
			this.panel1.Size = new System.Drawing.Size(749, 624);
			this.panel1.TabIndex = 22;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(5, 403);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(739, 216);
			this.gridControl1.TabIndex = 9;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// labelGrid
			// 
			this.labelGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelGrid.Location = new System.Drawing.Point(5, 381);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(739, 22);
			this.labelGrid.TabIndex = 8;
			this.labelGrid.Tag = "1082";
			this.labelGrid.Text = "1082";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(5, 376);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(739, 5);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
			this.uiPanel1.Controls.Add(this.UIPanel12);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(739, 351);
			this.uiPanel1.TabIndex = 1;
			// 
			// UIPanel12
			// 
			this.UIPanel12.BackColor = System.Drawing.Color.White;
			this.UIPanel12.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
			this.UIPanel12.Controls.Add(this.panel3);
			this.UIPanel12.Controls.Add(this.panel2);
			this.UIPanel12.Controls.Add(this.panelMainUC);
			this.UIPanel12.Controls.Add(this.uiTabPage1);
			this.UIPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel12.Location = new System.Drawing.Point(0, 0);
			this.UIPanel12.Name = "UIPanel12";
			this.UIPanel12.Padding = new System.Windows.Forms.Padding(1);
			this.UIPanel12.Size = new System.Drawing.Size(739, 351);
			this.UIPanel12.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panelPurchSale);
			this.panel3.Controls.Add(this.uiTabPage3);
			this.panel3.Location = new System.Drawing.Point(144, 76);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(59, 61);
			this.panel3.TabIndex = 11;
			// 
			// panelPurchSale
			// 
			this.panelPurchSale.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPurchSale.Location = new System.Drawing.Point(0, 22);
			this.panelPurchSale.Name = "panelPurchSale";
			this.panelPurchSale.Size = new System.Drawing.Size(59, 39);
			this.panelPurchSale.TabIndex = 2;
			// 
			// uiTabPage3
			// 
			this.uiTabPage3.BackColor = System.Drawing.Color.White;
			this.uiTabPage3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage3.Location = new System.Drawing.Point(0, 0);
			this.uiTabPage3.Name = "uiTabPage3";
			this.uiTabPage3.Size = new System.Drawing.Size(59, 22);
			this.uiTabPage3.TabIndex = 0;
			this.uiTabPage3.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage3.ToolbarItemBorderColor = System.Drawing.Color.White;
			this.uiTabPage3.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage3.ToolbarSelectedItem = "";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panelPropDet);
			this.panel2.Controls.Add(this.uiTabPage2);
			this.panel2.Location = new System.Drawing.Point(56, 76);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(82, 62);
			this.panel2.TabIndex = 10;
			// 
			// panelPropDet
			// 
			this.panelPropDet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPropDet.Location = new System.Drawing.Point(0, 20);
			this.panelPropDet.Name = "panelPropDet";
			this.panelPropDet.Size = new System.Drawing.Size(82, 42);
			this.panelPropDet.TabIndex = 1;
			// 
			// uiTabPage2
			// 
			this.uiTabPage2.BackColor = System.Drawing.Color.White;
			this.uiTabPage2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage2.Location = new System.Drawing.Point(0, 0);
			this.uiTabPage2.Name = "uiTabPage2";
			this.uiTabPage2.Size = new System.Drawing.Size(82, 20);
			this.uiTabPage2.TabIndex = 0;
			this.uiTabPage2.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage2.ToolbarItemBorderColor = System.Drawing.Color.White;
			this.uiTabPage2.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage2.ToolbarSelectedItem = "";
			// 
			// panelMainUC
			// 
			this.panelMainUC.Location = new System.Drawing.Point(376, 65);
			this.panelMainUC.Name = "panelMainUC";
			this.panelMainUC.Size = new System.Drawing.Size(267, 163);
			this.panelMainUC.TabIndex = 9;
			// 
			// uiTabPage1
			// 
			this.uiTabPage1.BackColor = System.Drawing.Color.White;
			this.uiTabPage1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.Size = new System.Drawing.Size(737, 22);
			this.uiTabPage1.TabIndex = 8;
			this.uiTabPage1.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarItemBorderColor = System.Drawing.Color.White;
			this.uiTabPage1.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarSelectedItem = "";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Gray;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Image = null;
			this.label1.Location = new System.Drawing.Point(5, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(739, 20);
			this.label1.TabIndex = 5;
			this.label1.TabStop = false;
			this.label1.Tag = "4003";
			// 
			// FormMainPropertyDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(749, 624);
			this.Controls.Add(this.panel1);
			this.Name = "FormMainPropertyDetail";
			this.Tag = "4003";
			this.Text = "4003";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormMainPropertyDetail_Load);
			this.Enter += new System.EventHandler(this.FormMainPropertyDetail_Enter);
			this.Leave += new System.EventHandler(this.FormMainPropertyDetail_Leave);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.uiPanel1.ResumeLayout(false);
			this.UIPanel12.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		// implements the abstract method
		public override void RefreshData()
		{
			// Reloads only the grid; the current editor keeps its loaded record.
			EntityDataLoadGridPropertyDetails();
		}

		#region inner tab methods
		/// <summary>
		/// Guards run in order: repeat click, record-exists check, save prompt, empty-key check.
		/// Only then is the old editor hidden and the new one created or reused in panelPropDet or
		/// panelPurchSale and loaded.
		/// </summary>
		private void EventHandlerTabPageClickedInner(System.Object sender, PTMEControlEventArgs e)
		{
			UITabPage sendingTabPage = sender as UITabPage;

			bool abortUIChange = false; 
			if(e.ControlTag.Equals(m_LastSelectedTabInner) == true)
			{
				abortUIChange = true; 
			}

			// Every inner tag except "1055" needs an existing record; CheckForExistingRecord gets
			// resource text "1165" for its message.
			if(abortUIChange == false && e.ControlTag.Equals("1055") == false)
			{
				abortUIChange = !CheckForExistingRecord(PTMGUIDecorator.Instance.GetResourceDef("1165").resourceText);
			}

			// Cancel aborts the switch. Yes saves and aborts only if the save fails. Any other
			// answer continues and leaves the edits unsaved.
			if(abortUIChange == false && m_CurrentEntity != null)
			{
				DialogResult dgRes = ContinueOperationRegardlessModifiedData();
				if(dgRes == DialogResult.Cancel)
				{
					abortUIChange = true; 
				}
				else if(dgRes == DialogResult.Yes)
				{
					abortUIChange = !SaveEntity();
				}
			}

			if(abortUIChange == true)
			{
				// Puts the strip's highlight back on the tab that is still shown.
				sendingTabPage.ToolbarSelectedItem = m_LastSelectedTabInner; 
				return;
			}
			
			// no record must be present !!!
			if(m_EntityPKColValue.Trim().Length == 0)
			{
				// Reached when the key is empty or the single-space placeholder; nothing is hidden
				// or loaded.
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5135").resourceText, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			// hide last selected
			if(m_CurrentEntity	 != null)
			{
				// Only one editor is visible at a time; the new one is shown after the switch.
				m_CurrentEntity.Visible = false;
			}

			// switch
			switch(e.ControlTag)
			{
				// choices
				case "1055" :
				{
					if(ucEntityPropertyDetail1 == null)
					{
						ucEntityPropertyDetail1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyDetail();
						LazyLoadCreateControl(ucEntityPropertyDetail1, panelPropDet, true);
					}
					m_CurrentEntity	 = ucEntityPropertyDetail1;
					break;
				}
				case "1056" :
				{
					if(ucEntityPropertyUtilsIns1 == null)
					{
						ucEntityPropertyUtilsIns1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyUtilsIns();
						LazyLoadCreateControl(ucEntityPropertyUtilsIns1, panelPropDet, false);
					}
					m_CurrentEntity	 = ucEntityPropertyUtilsIns1;
					break;
				}
				case "1057" :
				{
					if(ucEntityPropertyCert1 == null)
					{
						ucEntityPropertyCert1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyCert();
						LazyLoadCreateControl(ucEntityPropertyCert1, panelPropDet, false);
					}
					m_CurrentEntity	 = ucEntityPropertyCert1;
					break;
				}
				case "1450" :
				{
					if(ucEntityPropertyGallery1 == null)
					{
						ucEntityPropertyGallery1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyGallery();
						LazyLoadCreateControl(ucEntityPropertyGallery1, panelPropDet, false);
					}
					m_CurrentEntity	 = ucEntityPropertyGallery1;
					break;
				}
				case "1484" :
				{
					if(ucEntityBinaryData1 == null )
					{
						ucEntityBinaryData1 = new ZalmeRel.ALVORIAEntityControls.UCEntityBinaryData();
						// The flag is set once, right after creation; reused instances keep it.
						LazyLoadCreateControl(ucEntityBinaryData1, panelPropDet, true);
						(ucEntityBinaryData1 as ZalmeRel.ALVORIAEntityControls.UCEntityBinaryData).IsForProperty = true;
					}
					m_CurrentEntity	 = ucEntityBinaryData1;
					break;
				}
				case "1058" :
				{
					if(ucEntityPropertyAdvertisement1 == null)
					{
						ucEntityPropertyAdvertisement1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyAdvertisement();
						LazyLoadCreateControl(ucEntityPropertyAdvertisement1, panelPropDet, true);
					}
					m_CurrentEntity	 = ucEntityPropertyAdvertisement1;
					break;
				}
				case "1072" :
				{
					if(ucEntityPropertyPurchase1 == null)
					{
						ucEntityPropertyPurchase1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyPurchase();
						// Purchase and sale editors live in panelPurchSale, under uiTabPage3; the
						// other inner editors use panelPropDet.
						LazyLoadCreateControl(ucEntityPropertyPurchase1, panelPurchSale, true);
					}
					m_CurrentEntity	 = ucEntityPropertyPurchase1;
					break;
				}
				case "1073" :
				{
					if(ucEntityPropertySale1 == null)
					{
						ucEntityPropertySale1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertySale();
						LazyLoadCreateControl(ucEntityPropertySale1, panelPurchSale, true);
					}
					m_CurrentEntity	 = ucEntityPropertySale1;
					break;
				}
				case "1366" :
				{
					if(ucEntityPropertyTasks1 == null)
					{
						ucEntityPropertyTasks1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyTask();
						LazyLoadCreateControl(ucEntityPropertyTasks1, panelPropDet, true);
					}
					m_CurrentEntity	 = ucEntityPropertyTasks1;
					break;
				}
				default :
				{
					// Reached for any tag with no case here, such as one added to a strip without
					// a matching case.
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
 			}

			// The highlight and the last-tag field change only after a case has succeeded.
			sendingTabPage.ToolbarSelectedItem = e.ControlTag;
			m_LastSelectedTabInner = e.ControlTag;
			
			// show the selected
			if(m_CurrentEntity	 != null)
			{
				m_CurrentEntity.Visible	 = true;
			}

			// Loads the focused property into the editor that is now visible.
			LazyLoadControlRecord();

		}

		private void LazyLoadCreateControl(UCEntityBase ucEntity, System.Windows.Forms.Control container, bool bFixedSize)
		{
			// Parents the editor in the container, sets its background and docks it to fill.
			container.Controls.Add(ucEntity);
			ucEntity.BackColor = PTMGUIColors.COLOR_FORM_FORE;

			bFixedSize = false;

			if(bFixedSize == true)
			{
				ucEntity.Location = new Point(0,0);
				ucEntity.Size     = new Size(830, 340);
			}
			else
			{
				ucEntity.Dock     = DockStyle.Fill;
			}
			ucEntity.TabIndex = 0;
		}
		#endregion

		#region main tab methods 

		/// <summary>
		/// Same guard sequence as the inner handler. Here the record-exists check is skipped while
		/// the strip's current selection is "1037", whatever tag was clicked.
		/// </summary>
		private void EventHandlerTabPageClickedMain(System.Object sender, PTMEControlEventArgs e)
		{
			UITabPage sendingTabPage = sender as UITabPage;

			bool abortUIChange = false; 
			if(e.ControlTag.Equals(m_LastSelectedTabMain) == true)
			{
				abortUIChange = true; 
			}

			if(abortUIChange == false			&& 
				uiTabPage1.ToolbarSelectedItem.Equals("1037") == false		&& 
				CheckForExistingRecord(PTMGUIDecorator.Instance.GetResourceDef("1165").resourceText) == false)
			{
				// do nothing - get back to user operation
				abortUIChange = true; 
			}

			if(abortUIChange == false && m_CurrentEntity != null)
			{
				DialogResult dgRes = ContinueOperationRegardlessModifiedData();
				if(dgRes == DialogResult.Cancel)
				{
					abortUIChange = true; 
				}
				else if(dgRes == DialogResult.Yes)
				{
					abortUIChange = !SaveEntity();
				}
			}

			if(abortUIChange == true)
			{
				sendingTabPage.ToolbarSelectedItem = m_LastSelectedTabMain; 
				return;
			}
			
			// no record must be present !!!
			if(m_EntityPKColValue.Trim().Length == 0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5135").resourceText, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			// hide them all
			panel2.Visible  = false;
			panel3.Visible  = false;
			panelMainUC.Visible= false;

			// hide last selected in the detail panel
			if(m_CurrentEntity != null)
			{
				m_CurrentEntity.Visible = false;
			}

			// update choice
			m_LastSelectedTabMain = e.ControlTag;
			sendingTabPage.ToolbarSelectedItem = e.ControlTag;

			// show choice
			switch(e.ControlTag)
			{
				// choices
				case "1037" :
				{
					panel2.Visible	 = true;

					// show selected
					m_LastSelectedTabInner = "";
					EventHandlerTabPageClickedInner(uiTabPage2, new PTMEControlEventArgs("1055"));
					return;
				}
				case "1038" :
				{
					panelMainUC.Visible = true;
					if(ucEntityPropertyMaintenanceRepair1 == null)
					{
						ucEntityPropertyMaintenanceRepair1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyMaintenanceRepair();
						LazyLoadCreateControl(ucEntityPropertyMaintenanceRepair1, panelMainUC, false);
					}
					m_CurrentEntity	 = ucEntityPropertyMaintenanceRepair1;
					break;
				}
				case "1039" :
				{
					panel3.Visible	 = true;
					
					// show selected
					m_LastSelectedTabInner = "";
					// Clears the modified flag of the editor that was current before the purchase
					// tab is forced.
					m_CurrentEntity.EntityDataIsModified = false;
					EventHandlerTabPageClickedInner(uiTabPage3, new PTMEControlEventArgs("1072"));
					return;
				}
				case "1040" :
				{
					panelMainUC.Visible = true;
					if(ucEntityPropertyRentRateInsurance1 == null)
					{
						ucEntityPropertyRentRateInsurance1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyRentRateInsurance();
						LazyLoadCreateControl(ucEntityPropertyRentRateInsurance1, panelMainUC, false);
					}
					m_CurrentEntity	 = ucEntityPropertyRentRateInsurance1;
					break;
				}
				case "1041" :
				{
					panelMainUC.Visible = true;
					if(ucEntityPropertySWT1 == null)
					{
						ucEntityPropertySWT1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertySWT();
						LazyLoadCreateControl(ucEntityPropertySWT1, panelMainUC, false);
					}
					m_CurrentEntity	 = ucEntityPropertySWT1;
					break;
				}
				case "1361" :
				{
					panelMainUC.Visible = true;
					if(ucEntityPropertyIncome1 == null)
					{
						ucEntityPropertyIncome1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyIncome();
						LazyLoadCreateControl(ucEntityPropertyIncome1, panelMainUC, false);
					}
					m_CurrentEntity	 = ucEntityPropertyIncome1;
					break;
				}
				case "1042" :
				{
					panelMainUC.Visible = true;
					if(ucEntityPropertyProLegalOtherCost1 == null)
					{
						ucEntityPropertyProLegalOtherCost1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertyProLegalOtherCost();
						LazyLoadCreateControl(ucEntityPropertyProLegalOtherCost1, panelMainUC, false);
					}
					m_CurrentEntity	 = ucEntityPropertyProLegalOtherCost1;
					break;
				}
				case "1434" :
				{
					panelMainUC.Visible = true;
					if(ucEntityPropertySearch1 == null)
					{
						ucEntityPropertySearch1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPropertySearch();
						LazyLoadCreateControl(ucEntityPropertySearch1, panelMainUC, false);
					}
					m_CurrentEntity	 = ucEntityPropertySearch1;
					break;
				}
				default :
				{
					// Reached for any main tag with no case here.
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
 			}
			
			// show the selected
			if(m_CurrentEntity != null)
			{
				m_CurrentEntity.Visible = true;
			}

			LazyLoadControlRecord();
		}

		#endregion

		/// <summary>
		/// Five toolbar items are paired by position with five shortcuts, so "1011" gets Ctrl+N and
		/// "1014" gets Ctrl+W.
		/// </summary>
		private void FormMainPropertyDetail_Load(object sender, System.EventArgs e)
		{
			ArrayList al1 = new ArrayList( new object[]{"1011", "1012", "1013", "1160", "1014"});
			CreateToolbar(al1, new ArrayList( new object[]{Shortcut.CtrlN, Shortcut.CtrlS, Shortcut.CtrlDel, Shortcut.CtrlF1, Shortcut.CtrlW}), uiPanel1);
			uiPanel1.Height = 420;
			// The designer leaves the three containers at fixed positions; docking them to fill
			// lets the visible one take the whole panel.
			panelMainUC.Dock = DockStyle.Fill;
			panel2.Dock		 = DockStyle.Fill;
			panel3.Dock		 = DockStyle.Fill;

			uiTabPage1.Height = uiTabPage2.Height;
			// m_LastSelectedTabMain is still "" here, so this first selection is not ignored as a
			// repeat.
			EventHandlerTabPageClickedMain(uiTabPage1, new PTMEControlEventArgs("1037"));
		}

		//// Grid methods
		private void EventHandlerGridMouse(object sender, System.EventArgs e)
		{
			// For a GridView, clicks that TestForValidClick rejects are ignored, so only valid
			// clicks change the record.
			if(gridControl1.MainView is DevExpress.XtraGrid.Views.Grid.GridView)
				if(TestForValidClick(e) == false)
				{
					return;
				}

			// Read before CanChangeCurrentRecord, which may save or discard the edits.
			bool bEntityModified = (m_CurrentEntity != null && m_CurrentEntity.EntityDataIsModified);
			if(CanChangeCurrentRecord(gridControl1) == true)
			{
				// True only for a truly empty key, not for the single-space placeholder.
				bool bWasNullValue = m_EntityPKColValue.Length == 0;

				m_EntityPKColValue = GetEntityColumnValue(gridControl1, m_EntityPKColName);
				if (m_GridIsEmpty == true)
				{
					m_EntityPKColValue = " ";
				}

				LazyLoadControlRecord();

				// The grid is reloaded and the focus is moved back to the key after an empty key
				// or a modified editor, so saved changes show in the grid rows.
				if(bWasNullValue || bEntityModified)
				{
					EntityDataLoadGridPropertyDetails();
					NavigateToRecord(gridControl1, m_EntityPKColName, m_EntityPKColValue);
				}
			}
		}
		private void gridControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Return, Up and Down are handled; after Up or Down the focused row has already
			// moved, so the same reload logic as a click applies.
			if((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down))
			{
				bool bEntityModified = (m_CurrentEntity != null && m_CurrentEntity.EntityDataIsModified);
				if(CanChangeCurrentRecord(gridControl1) == true)
				{
					bool bWasNullValue = m_EntityPKColValue.Length == 0;

					m_EntityPKColValue = GetEntityColumnValue(gridControl1, m_EntityPKColName);
					if (m_GridIsEmpty == true)
					{
						m_EntityPKColValue = " ";
					}

					LazyLoadControlRecord();

					if(bWasNullValue || bEntityModified)
					{
						EntityDataLoadGridPropertyDetails();
						NavigateToRecord(gridControl1, m_EntityPKColName, m_EntityPKColValue);
					}
				}
			}
		}
		/// <summary>
		/// The first time an editor class is seen, it is decorated under suspended layout, loaded,
		/// recorded and given a data-changed handler. Later calls only set the key and reload.
		/// Recording by type name keeps the handler from being attached twice.
		/// </summary>
		private void LazyLoadControlRecord()
		{
			if(m_CurrentEntity == null)
			{
				return;
			}

			string currentEntityClass = m_CurrentEntity.GetType().ToString();

			if(m_LazyDecoratedControls.ContainsKey(currentEntityClass) == false)
			{
				m_CurrentEntity.SuspendLayout();
				m_CurrentEntity.DecorateLayout();
				m_CurrentEntity.EntityForeignKeyValue = m_EntityPKColValue;
				m_CurrentEntity.EntityDataLoad(m_EntityPKColValue);
				m_CurrentEntity.ResumeLayout();
				m_LazyDecoratedControls.Add(currentEntityClass, currentEntityClass);

				// add event handler for changing the data
				m_CurrentEntity.EventALVORIADataChanged += new PTMEDataStateEventHandler(m_CurrentEntity_EventPTMDataChanged);

				this.Text = PTMGUIDecorator.Instance.GetResourceDef(this.Tag.ToString()).resourceText;
			}
			else
			{
				m_CurrentEntity.EntityForeignKeyValue = m_EntityPKColValue;
				m_CurrentEntity.EntityDataLoad(m_EntityPKColValue);
			}

			// Reads the name from the focused grid row; an empty name leaves the caption
			// unchanged. With title T and name N the caption becomes "T - 'N'".
			string propertyName = GetEntityColumnValue(gridControl1, "PropertyName");
			if(propertyName.Length != 0)
			{
				label1.Text = m_Title + " - '" + propertyName + "'";
			}
		}
		private void EntityDataLoadGridPropertyDetails()
		{
			PTMDBAccess db = new PTMDBAccess();
			DataTable dataTableResult = 
				db.TableDataLoadFreeSQL(
				"\r\n" +
				"	select\r\n" +
				"		PropertyDetail.NumberOfPlaces,\r\n" +
				"		PropertyDetail.OwnHome,\r\n" +
				"		PropertyDetail.PortfolioId,\r\n" +
				"		PropertyDetail.PropertyId,\r\n" +
				"		PropertyDetail.PropertyImage,\r\n" +
				"		PropertyDetail.PropertyName,\r\n" +
				"		PropertyDetail.TenPercentWearAndTear,\r\n" +
				"		PropertyDetail.EarlyWarning,\r\n" +
				"		PropertyDetail.EarlyWarningWeeks,\r\n" +
				"		TypePropertyFurniture.TypePropertyFurnitureName,\r\n" +
				"		(\r\n" +
				"			select\r\n" +
				"				Description\r\n" +
				"			from\r\n" +
				"				PropertyType\r\n" +
				"			where\r\n" +
				"				PropertyTypeId = PropertyDetail.TypePropertyId\r\n" +
				"		) as Description,\r\n" +
				"		(\r\n" +
				"			select\r\n" +
				"				count(TenantHistory.TenantHistoryId)\r\n" +
				"			from\r\n" +
				"				TenantHistory\r\n" +
				"			where\r\n" +
				"				TenantHistory.PropertyId	= PropertyDetail.PropertyId\r\n" +
				"			and TenantHistory.StartDate		<= NOW\r\n" +
				"			and TenantHistory.EndDate		>= NOW\r\n" +
				"		)	as TenancyCount,\r\n" +
				"		IIF(TenancyCount = 0, 'No', 'Yes') as IsTenanted\r\n" +
				"	from\r\n" +
				"		PropertyDetail\r\n" +
				"			inner join TypePropertyFurniture\r\n" +
				"				on PropertyDetail.TypePropertyFurnitureId = TypePropertyFurniture.TypePropertyFurnitureId\r\n" +
				"	where\r\n" +
				"		PropertyDetail.PortfolioId	= @PARAM_1\r\n" +
				"	order by\r\n" +
				"		PropertyDetail.PropertyName\r\n" +
				"	", "PropertyDetail",
				new ArrayList(new string []{PTMCSession.SessionInstance.Portfolio.PortfolioID}));
			FillGridWithData(gridControl1, dataTableResult, true);
			// Kept for the placeholder checks that follow each grid load.
			m_GridIsEmpty = (dataTableResult.Rows.Count == 0);
		}
		/// <summary>
		/// Returns true at once for the pro package type. For the portfolio ID compared below, it
		/// shows message "5080" and refuses.
		/// </summary>
		private bool CanAddProperties()
		{
			if(PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
			{
				return true;
			}

			if(PTMCSession.SessionInstance.Portfolio.PortfolioID.Equals("a24"))
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDefFormated("5080"), PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			PTMDBAccess db = new PTMDBAccess();
			db.TableDataRecordCount("PropertyDetail", null);
			db.TableDataRecordCount("PropertyDetail", new PTMDBParameterSimple("PortfolioId", "a24"));
			
			return true;
		}
		/// <summary>
		/// Items without a Tag are ignored. Validate() lets the focused control commit its edits
		/// before a command runs. Any exception is shown in a message box, and the cursor is reset
		/// in finally.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if(e.Item.Tag == null)
			{
				return;
			}

			try
			{
				Cursor = Cursors.WaitCursor;
				Validate();

				switch(e.Item.Tag.ToString())
				{
					case "1160" :
					{
						HelpHandle(this.Tag.ToString());
						break;
					}
					case "1014":
					{
						Close();
						break;
					}
					// After the save prompt, makes sure the detail editor ("1037" then "1055") is
					// shown. It then loads it with the single-space key, so it starts with no
					// existing record, and resets the caption.
					case "1011":
					{
						if(CanAddProperties() == false)
						{
							break;
						}

						// check for modifications
						DialogResult dgRes = ContinueOperationRegardlessModifiedData();
						if(dgRes == DialogResult.Cancel)
						{
							break;
						}
						else if(dgRes == DialogResult.Yes)
						{
							SaveEntity();
						}
						
						if(uiTabPage1.ToolbarSelectedItem.Equals("1037") == true)
						{
							EventHandlerTabPageClickedInner(uiTabPage2, new PTMEControlEventArgs("1055"));
						}
						else
						{
							EventHandlerTabPageClickedMain(uiTabPage1, new PTMEControlEventArgs("1037"));
							EventHandlerTabPageClickedInner(uiTabPage2, new PTMEControlEventArgs("1055"));
						}

						m_EntityPKColValue = " ";
						LazyLoadControlRecord();
						label1.Text = m_Title;
						break;
					}

					// Needs an existing record and a Yes confirmation. After the delete, the grid
					// is reloaded and the key moves to the newly focused row, or to the
					// placeholder when the grid is empty.
					case "1013":
					{
						// first check for existing
						if(CheckForExistingRecord(PTMGUIDecorator.Instance.GetResourceDef("1165").resourceText) == true)
						{
							if(MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5049").resourceText, 
								PTMGUIDecorator.Instance.GetApplicationTitle,
								MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							{
								break;
							}
							DeleteProperty();
							EntityDataLoadGridPropertyDetails();
							m_EntityPKColValue = GetEntityColumnValue(gridControl1, m_EntityPKColName);
							if (m_GridIsEmpty == true)
							{
								m_EntityPKColValue = " ";
							}
							LazyLoadControlRecord();
						}
						break;
					}

					case "1012":
					{
						SaveEntity();
						break;
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// A blank primary key on the editor before the save marks a new record, whose generated
		/// key is then adopted. Returns false when there is no editor or the save fails; tab
		/// handlers and Closing use that to stay put.
		/// </summary>
		private bool SaveEntity()
		{
			bool bRet = false;

			bool bIsNewRecord = (m_CurrentEntity != null && m_CurrentEntity.EntityPrimaryKeyValue.Trim().Length == 0);

			if(m_CurrentEntity != null && m_CurrentEntity.EntityDataSave() == true)
			{
				EntityDataLoadGridPropertyDetails();
				if(bIsNewRecord)
				{
					m_EntityPKColValue = m_CurrentEntity.EntityPrimaryKeyValue;
				}
				NavigateToRecord(gridControl1, m_EntityPKColName, m_EntityPKColValue);
				LazyLoadControlRecord();
				bRet = true;
			}

			return bRet;
		}
		/// <summary>
		/// Cancel keeps the form open; Yes saves and keeps it open only if the save fails; any
		/// other answer closes without saving.
		/// </summary>
		private void FormMainPropertyDetail_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DialogResult dgRes = ContinueOperationRegardlessModifiedData();
			if(dgRes == DialogResult.Cancel)
			{
				e.Cancel = true;
			}
			else if(dgRes == DialogResult.Yes)
			{
				e.Cancel = ! SaveEntity();
			}
		}
		/// <summary>
		/// Refuses while any TenantHistory row references the property (message "5035"). Payments
		/// are deleted first, through a subquery on MortgageAndLoan, because that subquery needs
		/// the MortgageAndLoan rows that are deleted later. Each dependent table is then cleared in
		/// its own transaction, with PropertyDetail last. The final statements remove rows in five
		/// tables whose property no longer exists, for all properties, not only this one.
		/// </summary>
		private void DeleteProperty()
		{
			PTMDBAccess db = new PTMDBAccess();
			
			try
			{
				// check for tenants first
				int tenanciesCount = db.TableDataRecordCount("TenantHistory", new PTMDBParameterSimple("PropertyId", m_EntityPKColValue));
				if(tenanciesCount != 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5035").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// first, Purge the MortgageAndLoanPayment recs as the sql server does not support cascade delete for triggers (which oracle does!)
				string sql;
				// Single quotes in the key are doubled so it stays one SQL string literal; a null
				// key becomes "".
				sql = "delete from MortgageAndLoanPayment where MALPaymentMortgageId in (select MortgageId from MortgageAndLoan where PropertyId = '"+(m_EntityPKColValue ?? "").Replace("'", "''")+"')";
				db.PTMDBExecuteFreeSQL(sql);
                
				// delete from all the tables
				DeleteForeingEntity("Insurance"				, "InsuranceId"			, "PropertyId");
				DeleteForeingEntity("LegalNProf"			, "LegalNProfId"	    , "PropertyId");
				DeleteForeingEntity("MortgageAndLoan"		, "MortgageId"		, "PropertyId");
				DeleteForeingEntity("PropertyDetailPayment" , "PDPId"				, "PDPPropertyId");
				DeleteForeingEntity("PropertyExpense"		, "PExpenseId"			, "PExpensePropertyId");
				DeleteForeingEntity("PropertyInsurance"		, "PInsId"				, "PInsPropertyDetailId");
				DeleteForeingEntity("PropertyMaintenance"	, "PropMaintenanceId"	, "PropMaintenancePropertyId");
				DeleteForeingEntity("PropertySafetyCert"	, "PCSId"				, "PCSPropertyDetailId");
				DeleteForeingEntity("PropertyUtility"		, "PUtilId"				, "PUtilPropertyDetailId");
				DeleteForeingEntity("Purchase"				, "PurchaseId"			, "PropertyId");
				DeleteForeingEntity("PurchaseFee"			, "PurchaseId"			, "PropertyId");
				DeleteForeingEntity("Rate"					, "RateId"				, "PropertyId");
				DeleteForeingEntity("Room"					, "RoomId"				, "PropertyId");
				DeleteForeingEntity("Selling"				, "SellingDetailId"		, "PropertyId");
				DeleteForeingEntity("SellingFee"			, "SellingFeeId"		, "PropertyId");
				DeleteForeingEntity("TenantHistory"			, "TenantHistoryId"		, "PropertyId");
				DeleteForeingEntity("TenantRent"			, "TenantRentId"		, "PropertyId");
				DeleteForeingEntity("Travel"				, "TravelId"			, "PropertyId");
				DeleteForeingEntity("Valuation"				, "ValuationId"			, "PropertyId");
				DeleteForeingEntity("PropertyDetail"		, "PropertyId"			, "PropertyId");

				// double checking deletes!
				sql = "delete from PropertyExpense where PExpensePropertyId not in (select propertyid from propertydetail )";
				db.PTMDBExecuteFreeSQL(sql);

				sql = "delete from Selling where PropertyId not in (select propertyid from propertydetail )";
				db.PTMDBExecuteFreeSQL(sql);

				sql = "delete from SellingFee where PropertyId not in (select propertyid from propertydetail )";
				db.PTMDBExecuteFreeSQL(sql);

				sql = "delete from Purchase where PropertyId not in (select propertyid from propertydetail )";
				db.PTMDBExecuteFreeSQL(sql);

				sql = "delete from PurchaseFee where PropertyId not in (select propertyid from propertydetail )";
				db.PTMDBExecuteFreeSQL(sql);
			}
			catch(Exception ex)
			{
				db.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Deletes rows of tableName whose fkColumnName equals the current key, using its own
		/// PTMDBAccess and transaction. A failure is rolled back and shown but not rethrown, so
		/// DeleteProperty goes on to the next table.
		/// </summary>
		private void DeleteForeingEntity(string tableName, string pkColumnName, string fkColumnName)
		{
			PTMDBAccess db = new PTMDBAccess();
			
			try
			{
				db.TransactionStart();
				db.TableDataDelete(tableName, pkColumnName, new PTMDBParameterSimple(fkColumnName, m_EntityPKColValue), this);
				db.TransactionCommit();
			}
			catch(Exception ex)
			{
				db.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Any data change reported by an editor reloads the grid so its rows stay current.
		/// </summary>
		private void m_CurrentEntity_EventPTMDataChanged(object sender, PTMEDataStateEventArgs e)
		{
			EntityDataLoadGridPropertyDetails();
		}

		private void FormMainPropertyDetail_Enter(object sender, System.EventArgs e)
		{
		}

		private void FormMainPropertyDetail_Leave(object sender, System.EventArgs e)
		{
		}

	}
}

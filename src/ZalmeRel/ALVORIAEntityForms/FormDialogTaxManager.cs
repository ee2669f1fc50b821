/*
 * Lists the properties of the session's current portfolio in a grid and runs income tax summary or
 * detail reports from four inputs: tax year, salary, loss and ownership percentage. Loading builds
 * the toolbar, sets bounds and defaults on the inputs, fills the grid and keeps the caption
 * showing the selected property's name. The grid is refilled on every Activated event. Each report
 * button checks, in this order, the portfolio currency, the run count for unregistered licences,
 * company ownership, form validation and that a property is selected. It then shows a tax band
 * reminder, asks for property or portfolio scope, and opens the report as an MDI child of the main
 * form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;

using ZalmeRel.PTMReports.ReportClasses;
using ZalmeRel.ALVORIAReports.ReportForms;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormDialogTaxManager.
	/// </summary>
	public class FormDialogTaxManager : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private System.Windows.Forms.Label labelGrid;
		private System.Windows.Forms.Splitter splitter1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private AlteRix.PTMUI.UIPanel uiPanel2;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Ownership input, bounded 0 to 100 on load and defaulted to 100; it is passed fourth to
		/// every report.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Read-only box that always shows the tax year input plus one, set by
		/// spinEdit2_EditValueChanged.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Tax year input, bounded 2000 to 2020 on load; its value also decides whether the tax
		/// band reminder appears.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEdit2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private DevExpress.XtraEditors.SpinEdit spinEdit4;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormDialogTaxManager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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

		#region WindowsFormDesigner
		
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
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.spinEdit4 = new DevExpress.XtraEditors.SpinEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.spinEdit2 = new DevExpress.XtraEditors.SpinEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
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
			((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
			this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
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
			this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.Options.UseBackColor = true;
			this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputNumber
			// 
			this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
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
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5);
			this.panel1.Size = new System.Drawing.Size(592, 473);
			this.panel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Controls.Add(this.labelGrid);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(5, 254);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(582, 214);
			this.panel2.TabIndex = 7;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 23);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(582, 191);
			this.gridControl1.TabIndex = 22;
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
			this.labelGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.labelGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelGrid.Location = new System.Drawing.Point(0, 0);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(582, 23);
			this.labelGrid.TabIndex = 21;
			this.labelGrid.Tag = "1082";
			this.labelGrid.Text = "1082";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(5, 249);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(582, 5);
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
			this.uiPanel1.Size = new System.Drawing.Size(582, 224);
			this.uiPanel1.TabIndex = 5;
			// 
			// uiPanel2
			// 
			this.uiPanel2.BackColor = System.Drawing.Color.White;
			this.uiPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel2.Controls.Add(this.simpleButton1);
			this.uiPanel2.Controls.Add(this.simpleButton2);
			this.uiPanel2.Controls.Add(this.spinEdit4);
			this.uiPanel2.Controls.Add(this.label3);
			this.uiPanel2.Controls.Add(this.spinEdit3);
			this.uiPanel2.Controls.Add(this.label2);
			this.uiPanel2.Controls.Add(this.spinEdit2);
			this.uiPanel2.Controls.Add(this.label1);
			this.uiPanel2.Controls.Add(this.spinEdit1);
			this.uiPanel2.Controls.Add(this.label4);
			this.uiPanel2.Controls.Add(this.spinEditSrc);
			this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel2.Location = new System.Drawing.Point(0, 0);
			this.uiPanel2.Name = "uiPanel2";
			this.uiPanel2.Padding = new System.Windows.Forms.Padding(1);
			this.uiPanel2.Size = new System.Drawing.Size(582, 224);
			this.uiPanel2.TabIndex = 2;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(153, 26);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(120, 40);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 4;
			this.simpleButton1.Tag = "1134";
			this.simpleButton1.Text = "1134";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(153, 71);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(120, 40);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 5;
			this.simpleButton2.Tag = "1135";
			this.simpleButton2.Text = "1135";
			// 
			// spinEdit4
			// 
			this.spinEdit4.EditValue = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.spinEdit4.Location = new System.Drawing.Point(10, 116);
			this.spinEdit4.Name = "spinEdit4";
			this.spinEdit4.Properties.AutoHeight = false;
			this.spinEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit4.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit4.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit4.Properties.NullText = "0";
			this.spinEdit4.Size = new System.Drawing.Size(130, 21);
			this.spinEdit4.StyleController = this.styleControllerInputNumber;
			this.spinEdit4.TabIndex = 2;
			this.spinEdit4.Tag = "Tax_Manager_Loss";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 145);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(129, 13);
			this.label3.TabIndex = 3;
			this.label3.Tag = "Tax_Manager_Ownership";
			this.label3.Text = "Tax_Manager_Ownership";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.spinEdit3.Location = new System.Drawing.Point(10, 71);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.AutoHeight = false;
			this.spinEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.NullText = "0";
			this.spinEdit3.Size = new System.Drawing.Size(130, 21);
			this.spinEdit3.StyleController = this.styleControllerInputNumber;
			this.spinEdit3.TabIndex = 1;
			this.spinEdit3.Tag = "Tax_Manager_Salary";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(101, 13);
			this.label2.TabIndex = 2;
			this.label2.Tag = "Tax_Manager_Loss";
			this.label2.Text = "Tax_Manager_Loss";
			// 
			// spinEdit2
			// 
			this.spinEdit2.EditValue = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.spinEdit2.Location = new System.Drawing.Point(10, 26);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.AutoHeight = false;
			this.spinEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			this.spinEdit2.Properties.NullText = "0";
			this.spinEdit2.Size = new System.Drawing.Size(60, 21);
			this.spinEdit2.StyleController = this.styleControllerInputNumber;
			this.spinEdit2.TabIndex = 0;
			this.spinEdit2.Tag = "Tax_Manager_Tax_Year";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 13);
			this.label1.TabIndex = 1;
			this.label1.Tag = "Tax_Manager_Salary";
			this.label1.Text = "Tax_Manager_Salary";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.spinEdit1.Location = new System.Drawing.Point(80, 26);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			this.spinEdit1.Properties.NullText = "0";
			this.spinEdit1.Size = new System.Drawing.Size(60, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 9;
			this.spinEdit1.TabStop = false;
			this.spinEdit1.Tag = "Tax_Manager_Tax_Year";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(125, 13);
			this.label4.TabIndex = 1;
			this.label4.Tag = "Tax_Manager_Tax_Year";
			this.label4.Text = "Tax_Manager_Tax_Year";
			// 
			// spinEditSrc
			// 
			this.spinEditSrc.EditValue = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.spinEditSrc.Location = new System.Drawing.Point(10, 161);
			this.spinEditSrc.Name = "spinEditSrc";
			this.spinEditSrc.Properties.AutoHeight = false;
			this.spinEditSrc.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.NullText = "0";
			this.spinEditSrc.Size = new System.Drawing.Size(60, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 3;
			this.spinEditSrc.Tag = "Tax_Manager_Ownership";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(582, 20);
			this.UICaption1.TabIndex = 4;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4036";
			// 
			// FormDialogTaxManager
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 473);
			this.Controls.Add(this.panel1);
			this.Name = "FormDialogTaxManager";
			this.Tag = "4035";
			this.Text = "4035";
			this.Load += new System.EventHandler(this.FormDialogTaxManager_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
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
			this.uiPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region FormEventHandlers
		/// <summary>
		/// Form load event handler
		/// </summary>
		private void FormDialogTaxManager_Load(object sender, System.EventArgs e)
		{
			// Decoration has to come first, because the title below is looked up from the form's
			// Tag.
			DecorateLayout();	// form decoration

			// Let's set a different text to the form, since there is no DB del table/rec to get it
			this.Text = PTMGUIDecorator.Instance.GetResourceDef(this.Tag.ToString()).resourceText;

			// The toolbar item tags and the shortcuts pair up by position, so "1160" gets Ctrl+F1
			// and "1014" gets Ctrl+W; EventHandlerToolbarItemClicked dispatches on these same
			// tags.
			ArrayList toolbarChilds = new ArrayList(new object[]{"1160", "1014"});
			CreateToolbar(toolbarChilds, new ArrayList(new object[]{Shortcut.CtrlF1, Shortcut.CtrlW}),
				uiPanel1);

			// Handle buttons events
			simpleButton1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			simpleButton1.Click += new EventHandler(simpleButton1_Click);
			simpleButton2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			simpleButton2.Click += new EventHandler(simpleButton2_Click);
			
			// The grid is decorated under the layout key "TaxManagerGrid" before any data is bound
			// by FillGrid.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1,
				"TaxManagerGrid", false);			
			// Event handlers
			spinEdit2.EditValueChanged += new EventHandler(spinEdit2_EditValueChanged);

			// Defaulting and formats
			SetControlAsReadOnly(spinEdit1, true, true);
			// The tax year box accepts 2000 to 2020, and the salary and loss boxes accept plus or
			// minus 999999999.
			SpinMaxMinValue(spinEdit2, new decimal(2000), new decimal(2020), false);
			SpinMaxMinValue(spinEdit3, new decimal(-999999999), new decimal(999999999), true);
			SpinMaxMinValue(spinEdit4, new decimal(-999999999), new decimal(999999999), true);
			SpinMaxMinValue(spinEditSrc, new decimal(0), new decimal(100), false);
			spinEditSrc.EditValue = 100;
			// The default year comes from the year of the session's current tax year start date,
			// and setting it fires spinEdit2_EditValueChanged, so spinEdit1 is filled at once.
			spinEdit2.EditValue = PTMCSession.SessionInstance.CurrentTaxYearDateStart.Year;

			GridFormatAndCustomize();
			gridControl1.Click +=new EventHandler(gridControl1_Click);
			gridControl1.KeyUp +=new KeyEventHandler(gridControl1_KeyUp);
			
			// The grid is reloaded each time the form is activated, so changes made in other
			// windows appear when the user returns.
			this.Activated +=new EventHandler(FormDialogTaxManager_Activated);
			// Mono raises no Activated for an MDI child that is shown, so the grid is filled here too.
			FillGrid();
			// Without this call, the caption would show empty quotes until the user clicks or
			// arrows in the grid.
			SetCaptionTitle();
		}
		#endregion FormEventHandlers

		/// <summary>
		/// Load grid with properties
		/// </summary>
		private void FillGrid()
		{
			//	Properties info grid
			PTMDBAccess dbaccess = new PTMDBAccess();
			// The left join keeps properties that have no Purchase row; a property with several
			// Purchase rows appears once per row. The IIF turns a null multipleOwners into an
			// empty string and true or false into Yes or No. @PARAM_1 is bound from the first list
			// item, the portfolio ID.
			DataTable properties =dbaccess.TableDataLoadFreeSQL(
				@"
				select
					PropertyDetail.PropertyId,
					PropertyDetail.PropertyName,
					PropertyDetail.TenPercentWearAndTear,
					IIF(Purchase.multipleOwners is null, '', IIF(Purchase.multipleOwners,'Yes', 'No')) as multipleOwners,
					(
						select
							TypePropertyFurniture.TypePropertyFurnitureName
						from
							TypePropertyFurniture
						where
							PropertyDetail.TypePropertyFurnitureId = TypePropertyFurniture.TypePropertyFurnitureId
					)	as TypePropertyFurnitureName,

					(
						select
							PropertyType.Description
						from
							PropertyType
						where
							PropertyDetail.TypePropertyId = PropertyType.PropertyTypeId
					)	as Description

				from
					PropertyDetail
						left join Purchase
							on Purchase.PropertyId = PropertyDetail.PropertyId
				where
					PropertyDetail.PortfolioId				= @PARAM_1
				order by
					PropertyDetail.PropertyName
				",
				"PropertyDetail", new ArrayList(new object[] {PTMCSession.SessionInstance.Portfolio.PortfolioID}));
			
			// After the rebind, the caption is refreshed because the focused row, and with it the
			// property name, may have changed.
			FillGridWithData(gridControl1, properties, true);
			SetCaptionTitle();
		}

		private void spinEdit2_EditValueChanged(object sender, System.EventArgs e)
		{
			// For example, a tax year of 2019 makes the read-only box show 2020.
			spinEdit1.EditValue = spinEdit2.Value + 1;
		}

		private void GridFormatAndCustomize()
		{
		}

		/// <summary>
		/// Check that the current currency is that value for which the license was processed
		/// </summary>
		private bool IsCorrectCurrency()
		{
			bool isCorrect = true;

			PTMDBAccess da = new PTMDBAccess();
			// If the portfolio row is missing, Rows[0] throws; in the click handlers the catch
			// block turns that into an error message box.
			string currCurrency = da.TableDataLoad("Portfolio",
				new PTMDBParameterSimple("PortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID),
				true).Rows[0]["PortfolioCurrency"].ToString();
			// The comparison ignores case and surrounding spaces, so a stored " EN-GB " passes and
			// any other culture is refused with a warning.
			if (!currCurrency.Trim().ToLower().Equals("en-GB".ToLower()))
			{
				string msg = PTMGUIDecorator.Instance.GetResourceDef("5094").resourceText;
				MessageBox.Show(this, string.Format(msg,
					new System.Globalization.CultureInfo("en-GB").NumberFormat.CurrencySymbol.ToString()),
					PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				isCorrect = false;
			}
			return isCorrect;
		}
		
		/// <summary>
		/// Smiple button #2 event handler
		/// </summary>
		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A refused currency, a reached run limit, a company-owned portfolio or failed
				// validation each ends the click before the cursor changes.
				if (!IsCorrectCurrency()) return;

				// Unregistered licences allow five detail runs: a counter of 4 passes and becomes
				// 5, and the next click sees 5 > 4 and stops.
				if (!Licence2Provider.Licence2Data.Lic2IsRegistered)
				{
					if (PTMCSettingsProvider.Settings.LicenseIncomeTaxReportDetailsRuns > 4)
					{
						string msg = PTMGUIDecorator.Instance.GetResourceDef("5075").resourceText;
						// The "#1" placeholder in the resource text is replaced with the run
						// limit, 5.
						msg  = msg.Replace("#1", 5.ToString());
						MessageBox.Show(this, msg,
							PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					else PTMCSettingsProvider.Settings.LicenseIncomeTaxReportDetailsRuns ++;
				}

				if (IsPortfolioCompanyOwned()) return;
				if (!PerformFormLevelValidation()) return;

				this.Cursor = Cursors.WaitCursor;

				// A property must be selected even when the portfolio scope is chosen later; an
				// empty value stops the run with a warning.
				string propertyId = GetEntityColumnValue(gridControl1, "PropertyId");
				if (propertyId.Length == 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5045").resourceText,
						PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// The reminder only informs the user: whether it appears or not, the run continues
				// to the scope dialog.
				ShowTaxYearReminder();
				FormDialogReportPortfolioVsProperty frmdrptport = new FormDialogReportPortfolioVsProperty();
				// Cancelling returns here, and the finally block still restores the cursor.
				if (frmdrptport.ShowDialog(this) == DialogResult.Cancel) return;
				FormDialogReportPortfolioVsProperty.ReportScope scopeSm = frmdrptport.ReportScopeSelected;
				frmdrptport.Dispose();
				frmdrptport = null;

				if (scopeSm == FormDialogReportPortfolioVsProperty.ReportScope.RunAtPropertyLevel)
				{
					PTMReportBase reportIncome = new PTMReportIncomeTaxDetail();
					// The order is property ID, salary, loss, ownership and tax year; the
					// portfolio branch and both summary branches use the same order with a
					// different first item.
					reportIncome.ReportParameter = new ArrayList(new object[]{propertyId,
																				 spinEdit3.Value,
																				 spinEdit4.Value,
																				 spinEditSrc.Value,
																				 spinEdit2.Value});

					DataSet dsrIncome = reportIncome.ProcessReport();

					FormReport reportFrm = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
					reportFrm.ReportData = dsrIncome;
					reportFrm.ReportName = PTMReportBase.REPORT_INCOME_TAX_DETAIL;
					// The report opens as a non-modal MDI child of the main form, so this dialog
					// stays usable while the report is open.
					reportFrm.MdiParent = PTMCSession.SessionInstance.MainForm;
					reportFrm.Show();
				}

				// The two scope checks are separate ifs, but the scope holds a single value, so at
				// most one report runs per click.
				if (scopeSm == FormDialogReportPortfolioVsProperty.ReportScope.RunAtPortfolioLevel)
				{
					PTMReportBase reportIncome = new ALVORIAReportIncomeTaxDetailPortfolio();
					reportIncome.ReportParameter = new ArrayList(new object[]{PTMCSession.SessionInstance.Portfolio.PortfolioID,
																				 spinEdit3.Value,
																				 spinEdit4.Value,
																				 spinEditSrc.Value,
																				 spinEdit2.Value});

					DataSet dsrIncome = reportIncome.ProcessReport();

					FormReport reportFrm = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
					reportFrm.ReportData = dsrIncome;
					reportFrm.ReportName = PTMReportBase.REPORT_INCOME_TAX_DETAIL_PORTFOLIO;
					reportFrm.MdiParent = PTMCSession.SessionInstance.MainForm;
					reportFrm.Show();
				}
			}
			catch (Exception exc)
			{
				// Any exception from the checks, the database or report processing is shown as an
				// error box and not passed further.
				MessageBox.Show(this, exc.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Set the caption title
		/// </summary>
		private void SetCaptionTitle()
		{
			// The property name is wrapped in single quotes after the resource text; with no
			// selected row, the quotes are empty.
			UICaption1.Text = PTMGUIDecorator.Instance.GetResourceDef(UICaption1.Tag.ToString()).resourceText + "'" + GetEntityColumnValue(gridControl1, "PropertyName")+ "'";
		}

		#region Grid Events
		/// <summary>
		/// Refresh the caption
		/// </summary>
		private void gridControl1_Click(object sender, System.EventArgs e)
		{
			SetCaptionTitle();
		}

		/// <summary>
		/// Refresh the caption
		/// </summary>
		private void gridControl1_KeyUp(object sender, KeyEventArgs e)
		{
			// Only Up and Down refresh the caption; other keys that move the focused row leave it
			// unchanged until the next click.
			if(e.KeyCode == Keys.Up || e.KeyCode ==Keys.Down)
			{
				SetCaptionTitle();
			}
		}
		#endregion Grid Events

		/// <summary>
		/// Simple button #1 event handler
		/// </summary>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			// Follows the same steps as simpleButton2_Click but runs the summary reports and keeps
			// its own run counter.
			try
			{
				if (!IsCorrectCurrency()) return;

				if (!Licence2Provider.Licence2Data.Lic2IsRegistered)
				{
					// Same limit of five runs, counted separately in
					// LicenseIncomeTaxReportSummaryRuns.
					if (PTMCSettingsProvider.Settings.LicenseIncomeTaxReportSummaryRuns > 4)
					{
						string msg = PTMGUIDecorator.Instance.GetResourceDef("5075").resourceText;
						msg  = msg.Replace("#1", 5.ToString());
						MessageBox.Show(this, msg,
							PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					else PTMCSettingsProvider.Settings.LicenseIncomeTaxReportSummaryRuns ++;
				}
			
				if (IsPortfolioCompanyOwned()) return;
				if (!PerformFormLevelValidation()) return;

				this.Cursor = Cursors.WaitCursor;

				string propertyId = GetEntityColumnValue(gridControl1, "PropertyId");
				if (propertyId.Length == 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5045").resourceText,
						PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				ShowTaxYearReminder();
				FormDialogReportPortfolioVsProperty frmdrptport = new FormDialogReportPortfolioVsProperty();
				if (frmdrptport.ShowDialog(this) == DialogResult.Cancel) return;
				FormDialogReportPortfolioVsProperty.ReportScope scopeSm = frmdrptport.ReportScopeSelected;
				frmdrptport.Dispose();
				frmdrptport = null;

				if (scopeSm == FormDialogReportPortfolioVsProperty.ReportScope.RunAtPropertyLevel)
				{
					PTMReportBase reportIncome = new PTMReportIncomeTaxSummary();
					// Same parameter order as the detail reports: property ID, salary, loss,
					// ownership and tax year.
					reportIncome.ReportParameter = new ArrayList(new object[]{propertyId,
																				 spinEdit3.Value,
																				 spinEdit4.Value,
																				 spinEditSrc.Value,
																				 spinEdit2.Value});

					DataSet dsrIncome = reportIncome.ProcessReport();

					FormReport reportFrm = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
					reportFrm.ReportData = dsrIncome;
					reportFrm.ReportName = PTMReportBase.REPORT_INCOME_TAX_SUMMARY;
					reportFrm.MdiParent = PTMCSession.SessionInstance.MainForm;
					reportFrm.Show();
				}

				if (scopeSm == FormDialogReportPortfolioVsProperty.ReportScope.RunAtPortfolioLevel)
				{
					PTMReportBase reportIncome = new ALVORIAReportIncomeTaxSummaryPortfolio();
					reportIncome.ReportParameter = new ArrayList(new object[]{PTMCSession.SessionInstance.Portfolio.PortfolioID,
																				 spinEdit3.Value,
																				 spinEdit4.Value,
																				 spinEditSrc.Value,
																				 spinEdit2.Value});

					DataSet dsrIncome = reportIncome.ProcessReport();

					FormReport reportFrm = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
					reportFrm.ReportData = dsrIncome;
					reportFrm.ReportName = PTMReportBase.REPORT_INCOME_TAX_SUMMARY_PORTFOLIO;
					reportFrm.MdiParent = PTMCSession.SessionInstance.MainForm;
					reportFrm.Show();
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void ShowTaxYearReminder()
		{
			// Show tax year reminder
			if (!PTMBLCommonUtilities.HasThisYearTaxBand(Convert.ToInt32(spinEdit2.EditValue)))
			{
				FormDialogNoTaxBands frmNoTaxBand = new FormDialogNoTaxBands();
				frmNoTaxBand.ShowDialog(this);
				frmNoTaxBand.Dispose();
				frmNoTaxBand = null;
			}
		}

		#region Events
		/// <summary>
		/// Handles toolbar's events
		/// </summary>
		/// <param name="sender">sender reference</param>
		/// <param name="e">event arguments</param>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Items without a Tag are ignored, and tags other than the two cases fall through the
			// switch and do nothing.
			if(e.Item.Tag == null) return;
			switch(e.Item.Tag.ToString())
			{
				case "1014":
					Close();
					break;
				case "1160":	// help
					HelpHandle(this.Tag.ToString());
					break;
			}
		}
	
		/// <summary>
		/// Refresh the form
		/// </summary>
		private void FormDialogTaxManager_Activated(object sender, System.EventArgs e)
		{
			// load grid
			FillGrid();
		}
		#endregion Events

		/// <summary>
		/// Checks if portfolio is company owned
		/// </summary>
		private bool IsPortfolioCompanyOwned()
		{
			PTMDBAccess dbaccess = new PTMDBAccess();

			// Check if portfolio is company owned
			DataTable details = dbaccess.TableDataLoad("Portfolio",
				new PTMDBParameterSimple("PortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID), /*allownulls*/false);

			// A portfolio that is not found is treated as not company owned, so the run goes on.
			if (details.Rows.Count == 0) return false;
			// A null OwnerId is replaced with 1 in the loaded row only, which makes it count as
			// not company owned; only an owner value of "2" blocks the report, after a message
			// naming the portfolio.
			if (details.Rows[0]["OwnerId"] == System.DBNull.Value) details.Rows[0]["OwnerId"] = 1;
			if (details.Rows[0]["OwnerId"].ToString() == "2")
			{
				string msg = PTMGUIDecorator.Instance.GetResourceDef("5053").resourceText;
				msg = msg.Replace("#1", PTMCSession.SessionInstance.Portfolio.PortfolioName);
				MessageBox.Show(this, msg, PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			}

			return false;
		}
	}
}

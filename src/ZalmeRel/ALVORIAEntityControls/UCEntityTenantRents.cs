/*
 * Shows one tenant's rent rows in a grid, with four read-only totals below it and buttons that
 * open, pay, add ad hoc payments to, delete and print those rents. The constructor sets the table
 * and key names. The Load handler wires every event and sets up the totals editors. EntityDataLoad
 * stores the tenant key and calls LoadGridRents, which picks an all-records or current-tax-year
 * query, fills the grid, sets button states and runs the summary queries. Each handler that opens
 * an edit dialog or writes data finishes by calling LoadGridRents again, so the grid and totals
 * reload together. Save and delete of the control itself return false.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMBusinessLogic;
using AlteRix.PTMUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for TenantRents.
	/// </summary>
	public class UCEntityTenantRents : UCEntityBase
	{
        private UIGroupBox uiGroupBox2;
        private Panel panel1;
        private UIButtonBar uiButtonBar3;
        /// <summary>
        /// Tagged 1197 in the layout, so its click goes through EventHandlerButtonClick and opens
        /// the focused rent row in the rent form.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButtonTDel;
        /// <summary>
        /// Tagged 1086, so its click marks every rent of this tenant as paid, then reloads.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButtonTAdd;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        /// <summary>
        /// When checked, LoadGridRents loads every rent of the tenant. When cleared, it loads only
        /// rents owed in the current tax year.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        /// <summary>
        /// Opens the ad hoc payment form for the focused rent. It refuses when that row is itself
        /// ad hoc.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        /// <summary>
        /// Deletes the focused row, but only an ad hoc one. Its Enabled state follows the focused
        /// row through UCEntityTenantRents_FocusedRowChanged.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private UIButtonBar uiButtonBar1;
        /// <summary>
        /// Prints tenant invoices through FormDialogTenantInvoices and a report window.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        /// <summary>
        /// Prints tenant receipts through the same dialog with the receipts flag.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The four totals editors are filled only by LoadGridRents. Their range and read-only
        /// state are set in the Load handler.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinEditSumDue;
        private DevExpress.XtraEditors.SpinEdit spinEditSumPaid2Date;
        private DevExpress.XtraEditors.SpinEdit spinEditSumOutStanding2Date;
        private DevExpress.XtraEditors.SpinEdit spinEditSumOutStandingAlltogether;
		private System.ComponentModel.Container components = null;

		public UCEntityTenantRents()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// m_EntityTableName is also passed as the table name when LoadGridRents loads the grid
			// rows.
			m_EntityPKColName = "TenantRentId";
			m_EntityTableName = "TenantRent";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose. The base call runs in
			// both cases.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UCEntityTenantRents));
            this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.spinEditSumPaid2Date = new DevExpress.XtraEditors.SpinEdit();
            this.spinEditSumDue = new DevExpress.XtraEditors.SpinEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.spinEditSumOutStandingAlltogether = new DevExpress.XtraEditors.SpinEdit();
            this.spinEditSumOutStanding2Date = new DevExpress.XtraEditors.SpinEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonTDel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonTAdd = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumPaid2Date.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumDue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumOutStandingAlltogether.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumOutStanding2Date.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.uiButtonBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.uiButtonBar3.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.uiGroupBox2.Controls.Add(this.gridControl1);
            this.uiGroupBox2.Controls.Add(this.panel2);
            this.uiGroupBox2.Controls.Add(this.panel1);
            this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox2.DockPadding.Bottom = 1;
            this.uiGroupBox2.DockPadding.Left = 8;
            this.uiGroupBox2.DockPadding.Right = 5;
            this.uiGroupBox2.DockPadding.Top = 17;
            this.uiGroupBox2.Location = new System.Drawing.Point(5, 5);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Size = new System.Drawing.Size(774, 375);
            this.uiGroupBox2.TabIndex = 5;
            this.uiGroupBox2.Tag = "1103";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(8, 17);
            this.gridControl1.MainView = this.gridView3;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(588, 282);
            this.gridControl1.TabIndex = 6;
            this.gridControl1.Text = "gridControl1";
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(8, 299);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(588, 75);
            this.panel2.TabIndex = 7;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.spinEditSumPaid2Date);
            this.groupBox1.Controls.Add(this.spinEditSumDue);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.spinEditSumOutStandingAlltogether);
            this.groupBox1.Controls.Add(this.spinEditSumOutStanding2Date);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(588, 75);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Total Amount ";
            // 
            // spinEditSumPaid2Date
            // 
            this.spinEditSumPaid2Date.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.spinEditSumPaid2Date.EditValue = 0;
            this.spinEditSumPaid2Date.Location = new System.Drawing.Point(179, 46);
            this.spinEditSumPaid2Date.Name = "spinEditSumPaid2Date";
            this.spinEditSumPaid2Date.Properties.AutoHeight = false;
            this.spinEditSumPaid2Date.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                         new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditSumPaid2Date.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumPaid2Date.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumPaid2Date.Properties.NullText = "0";
            this.spinEditSumPaid2Date.Size = new System.Drawing.Size(98, 21);
            this.spinEditSumPaid2Date.StyleController = this.styleControllerInputNumberRO;
            this.spinEditSumPaid2Date.TabIndex = 40;
            this.spinEditSumPaid2Date.Tag = "1215";
            // 
            // spinEditSumDue
            // 
            this.spinEditSumDue.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.spinEditSumDue.EditValue = 0;
            this.spinEditSumDue.Location = new System.Drawing.Point(179, 17);
            this.spinEditSumDue.Name = "spinEditSumDue";
            this.spinEditSumDue.Properties.AutoHeight = false;
            this.spinEditSumDue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                  new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditSumDue.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumDue.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumDue.Properties.NullText = "0";
            this.spinEditSumDue.Size = new System.Drawing.Size(98, 21);
            this.spinEditSumDue.StyleController = this.styleControllerInputNumberRO;
            this.spinEditSumDue.TabIndex = 39;
            this.spinEditSumDue.Tag = "1215";
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(31, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(148, 14);
            this.label3.TabIndex = 38;
            this.label3.Text = "Total Amount Paid To Date:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((System.Byte)(0)));
            this.label4.Location = new System.Drawing.Point(31, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(148, 14);
            this.label4.TabIndex = 37;
            this.label4.Text = "Total Amount Due:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // spinEditSumOutStandingAlltogether
            // 
            this.spinEditSumOutStandingAlltogether.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.spinEditSumOutStandingAlltogether.EditValue = 0;
            this.spinEditSumOutStandingAlltogether.Location = new System.Drawing.Point(483, 46);
            this.spinEditSumOutStandingAlltogether.Name = "spinEditSumOutStandingAlltogether";
            this.spinEditSumOutStandingAlltogether.Properties.AutoHeight = false;
            this.spinEditSumOutStandingAlltogether.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                                    new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditSumOutStandingAlltogether.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumOutStandingAlltogether.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumOutStandingAlltogether.Properties.NullText = "0";
            this.spinEditSumOutStandingAlltogether.Size = new System.Drawing.Size(98, 21);
            this.spinEditSumOutStandingAlltogether.StyleController = this.styleControllerInputNumberRO;
            this.spinEditSumOutStandingAlltogether.TabIndex = 36;
            this.spinEditSumOutStandingAlltogether.Tag = "1215";
            // 
            // spinEditSumOutStanding2Date
            // 
            this.spinEditSumOutStanding2Date.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.spinEditSumOutStanding2Date.EditValue = 0;
            this.spinEditSumOutStanding2Date.Location = new System.Drawing.Point(483, 17);
            this.spinEditSumOutStanding2Date.Name = "spinEditSumOutStanding2Date";
            this.spinEditSumOutStanding2Date.Properties.AutoHeight = false;
            this.spinEditSumOutStanding2Date.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditSumOutStanding2Date.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumOutStanding2Date.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditSumOutStanding2Date.Properties.NullText = "0";
            this.spinEditSumOutStanding2Date.Size = new System.Drawing.Size(98, 21);
            this.spinEditSumOutStanding2Date.StyleController = this.styleControllerInputNumberRO;
            this.spinEditSumOutStanding2Date.TabIndex = 35;
            this.spinEditSumOutStanding2Date.Tag = "1215";
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(274, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(209, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "Total Amount Outstanding Altogether:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(274, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "Total Amount Outstanding To Date:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.uiButtonBar1);
            this.panel1.Controls.Add(this.checkEdit1);
            this.panel1.Controls.Add(this.uiButtonBar3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(596, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(173, 357);
            this.panel1.TabIndex = 5;
            // 
            // uiButtonBar1
            // 
            this.uiButtonBar1.Controls.Add(this.simpleButton3);
            this.uiButtonBar1.Controls.Add(this.simpleButton6);
            this.uiButtonBar1.ControlsAreHoriznontal = false;
            this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiButtonBar1.Location = new System.Drawing.Point(0, 274);
            this.uiButtonBar1.Name = "uiButtonBar1";
            this.uiButtonBar1.PaddingOffsetHorizontal = 8;
            this.uiButtonBar1.PaddingOffsetVertical = 5;
            this.uiButtonBar1.Size = new System.Drawing.Size(173, 83);
            this.uiButtonBar1.TabIndex = 7;
            // 
            // simpleButton3
            // 
            this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton3.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton3.Image")));
            this.simpleButton3.Location = new System.Drawing.Point(8, 0);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(156, 36);
            this.simpleButton3.StyleController = this.styleControllerButton;
            this.simpleButton3.TabIndex = 41;
            this.simpleButton3.Tag = "1475";
            this.simpleButton3.Text = "1475_tenant_invoices";
            // 
            // simpleButton6
            // 
            this.simpleButton6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton6.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton6.Image")));
            this.simpleButton6.Location = new System.Drawing.Point(8, 41);
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(156, 36);
            this.simpleButton6.StyleController = this.styleControllerButton;
            this.simpleButton6.TabIndex = 42;
            this.simpleButton6.Tag = "1476";
            this.simpleButton6.Text = "1476_tenant_receipts";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkEdit1.Location = new System.Drawing.Point(0, 176);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "1112";
            this.checkEdit1.Size = new System.Drawing.Size(173, 19);
            this.checkEdit1.StyleController = this.styleControllerCheckBox;
            this.checkEdit1.TabIndex = 6;
            this.checkEdit1.Tag = "1112";
            // 
            // uiButtonBar3
            // 
            this.uiButtonBar3.Controls.Add(this.simpleButton1);
            this.uiButtonBar3.Controls.Add(this.simpleButtonTDel);
            this.uiButtonBar3.Controls.Add(this.simpleButtonTAdd);
            this.uiButtonBar3.Controls.Add(this.simpleButton2);
            this.uiButtonBar3.ControlsAreHoriznontal = false;
            this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiButtonBar3.Location = new System.Drawing.Point(0, 0);
            this.uiButtonBar3.Name = "uiButtonBar3";
            this.uiButtonBar3.PaddingOffsetHorizontal = 8;
            this.uiButtonBar3.PaddingOffsetVertical = 5;
            this.uiButtonBar3.Size = new System.Drawing.Size(173, 176);
            this.uiButtonBar3.TabIndex = 4;
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton1.Location = new System.Drawing.Point(8, 0);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(156, 36);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 41;
            this.simpleButton1.Tag = "1253";
            this.simpleButton1.Text = "Make an Ad Hoc Payment";
            // 
            // simpleButtonTDel
            // 
            this.simpleButtonTDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonTDel.Location = new System.Drawing.Point(8, 41);
            this.simpleButtonTDel.Name = "simpleButtonTDel";
            this.simpleButtonTDel.Size = new System.Drawing.Size(156, 36);
            this.simpleButtonTDel.StyleController = this.styleControllerButton;
            this.simpleButtonTDel.TabIndex = 39;
            this.simpleButtonTDel.Tag = "1197";
            this.simpleButtonTDel.Text = "1197";
            // 
            // simpleButtonTAdd
            // 
            this.simpleButtonTAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonTAdd.Location = new System.Drawing.Point(8, 82);
            this.simpleButtonTAdd.Name = "simpleButtonTAdd";
            this.simpleButtonTAdd.Size = new System.Drawing.Size(156, 36);
            this.simpleButtonTAdd.StyleController = this.styleControllerButton;
            this.simpleButtonTAdd.TabIndex = 37;
            this.simpleButtonTAdd.Tag = "1086";
            this.simpleButtonTAdd.Text = "1086";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton2.Location = new System.Drawing.Point(8, 123);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(156, 36);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 42;
            this.simpleButton2.Tag = "1363";
            this.simpleButton2.Text = "1363";
            // 
            // UCEntityTenantRents
            // 
            this.Controls.Add(this.uiGroupBox2);
            this.DockPadding.All = 5;
            this.Name = "UCEntityTenantRents";
            this.Size = new System.Drawing.Size(784, 385);
            this.Load += new System.EventHandler(this.UCEntityTenantRents_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumPaid2Date.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumDue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumOutStandingAlltogether.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSumOutStanding2Date.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.uiButtonBar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.uiButtonBar3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Runs when the control loads. It wires all button and grid events, then limits and locks
        /// the totals editors.
        /// </summary>
        private void UCEntityTenantRents_Load(object sender, EventArgs e)
        {
            // simpleButtons
            this.checkEdit1.Checked = true;
            // Handlers are attached after Checked is set, so setting the initial value does not
            // trigger a second load alongside EntityDataLoad.
            this.checkEdit1.EditValueChanged += new System.EventHandler(this.checkEditW_EditValueChanged);
            // Both buttons share one handler that picks its action from the button Tag.
            this.simpleButtonTAdd.Click	+= new EventHandler(this.EventHandlerButtonClick);
            this.simpleButtonTDel.Click	+= new EventHandler(this.EventHandlerButtonClick);
            this.simpleButton1.Click		+= new EventHandler(this.simpleButton1_Click);
            this.simpleButton2.Click		+= new EventHandler(this.simpleButton2_Click);

            // grid events	
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);			
            // Pressing Return on the grid opens the focused rent, the same as a double-click on a
            // row.
            this.gridControl1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyUp);

            // using the "hard" attribute instead of the style, because the text might be also vertical and nice
            this.simpleButtonTAdd.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButtonTDel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            this.simpleButton6.Click += new System.EventHandler(this.simpleButton6_Click);

            // The maximum/minimum amounts of what can be entered here
            SpinMaxMinValue(spinEditSumDue,				-999999999, 999999999, true);
            // Negative values are allowed, because outstanding figures go below zero after an
            // overpayment.
            SpinMaxMinValue(spinEditSumPaid2Date,				-999999999, 999999999, true);
            SpinMaxMinValue(spinEditSumOutStanding2Date,	-999999999, 999999999, true);
            SpinMaxMinValue(spinEditSumOutStandingAlltogether,	-999999999, 999999999, true);

            // also, set the read only!
            spinEditSumDue.Properties.ReadOnly = true;
            spinEditSumPaid2Date.Properties.ReadOnly = true;
            spinEditSumOutStanding2Date.Properties.ReadOnly = true;
            spinEditSumOutStandingAlltogether.Properties.ReadOnly = true;
        }

		// PUBLIC INTERFACE ------------------------------------------

		public override bool EntityDataSave()
		{
			// this is a dummy
			return false;
		}

		/// <summary>
		/// Rows are removed one at a time through simpleButton2_Click instead.
		/// </summary>
		public override bool EntityDataDelete()
		{
			// this is a dummy
			return false;
		}

		/// <summary>
		/// Stores the tenant key, then loads the grid in the view chosen by the checkbox's current
		/// state. An empty key returns early and leaves the previous key and grid unchanged.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// Required to add PK
			if (primaryKeyValue.Length == 0)
				return;

			// add PK val
			m_EntityPKColValue = primaryKeyValue;

			// init a presumed switch
            LoadGridRents(checkEdit1.Checked, false);
		}

        /// <summary>
        /// bShowAll picks the view. True loads every rent of the tenant, and false loads only rents
        /// owed in the current tax year. Both grid queries join PropertyDetail to get PropertyName,
        /// so a rent whose property has no detail row is not listed. The totals queries read
        /// TenantRent alone.
        /// </summary>
        private void LoadGridRents(bool bShowAll, bool bReposition)
		{
			// First check if the all checker is toggled...
			PTMDBAccess dbAccess = new PTMDBAccess();
			string selStr;
			
			if (bShowAll)
			{
                selStr = @"
	select
		TenantRent.TenantRentId,
        TenantRent.TenantRentAdHoc,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
        TenantRent.DateOwedEnd,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	= PropertyDetail.PropertyId
		and TenantRent.TenantId		= @PARAM_1
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	";
			}
			else
			{
				// Unlike @PARAM_1, the two years are written into the query text by string.Format.
				// They are integers, so they need no quotes.
				selStr = @"
	select
		TenantRent.TenantRentId,
        TenantRent.TenantRentAdHoc,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
        TenantRent.DateOwedEnd,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	=	PropertyDetail.PropertyId
	and TenantId				=	@PARAM_1
	and DateOwed				>=	DateSerial({0}, 4, 6)
	and DateOwed				<=	DateSerial({1}, 4, 5)
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	";
                // The current-tax-year filter keeps rows owed from 6 April of the start year
                // through 5 April of the end year, inclusive. For a tax year starting in 2023 that
                // is 6 Apr 2023 to 5 Apr 2024. Only the years are taken from the session dates, so
                // the day and month always come from the query.
                selStr = string.Format(selStr, PTMCSession.SessionInstance.CurrentTaxYearDateStart.Year, PTMCSession.SessionInstance.CurrentTaxYearDateEnd.Year);
			}
			
			// @PARAM_1 takes the one value in the ArrayList, the tenant key stored by
			// EntityDataLoad.
			DataTable		dataFilled = dbAccess.TableDataLoadFreeSQL(selStr, m_EntityTableName, new ArrayList(new string[] {m_EntityPKColValue}) );
            // Ad hoc rows are shown with no amount owed, so the grid matches the totals below,
            // which count an ad hoc row's AmountOwed as zero. The value is only blanked in the
            // loaded table and is never written back.
            for (int g = 0; g < dataFilled.Rows.Count; g++)
                if (System.Convert.ToBoolean(dataFilled.Rows[g]["TenantRentAdHoc"]))
                    dataFilled.Rows[g]["AmountOwed"] = System.DBNull.Value;
			// The table goes to the grid only after the ad hoc amounts are blanked, so those cells
			// show empty.
			FillGridWithDataForceRepos(gridControl1, dataFilled);
			
			// With no rows there is nothing to pay or open, so both buttons are disabled. An empty
			// grid also leaves GetEntityColumnValue with no focused row to read.
			simpleButtonTAdd.Enabled		= !(dataFilled.Rows.Count == 0);
			simpleButtonTDel.Enabled		= !(dataFilled.Rows.Count == 0);			

            // Add a focus change event
            (gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).FocusedRowChanged +=
                new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(UCEntityTenantRents_FocusedRowChanged);
            // This is called by hand because loading the grid may not raise FocusedRowChanged.
            // Without it the delete button would keep its state from the previous data.
            UCEntityTenantRents_FocusedRowChanged(null, null);            

            
            // also write the sumation
            decimal ret = 0, retPaid2Date = 0, outStandingAlltogether = 0;
            if (bShowAll)
            {
                // In the all-records view, ad hoc rows add nothing to the amount due. The outer
                // IIF turns the null sum of an empty set into 0, so Convert.ToDecimal never sees
                // DBNull.
                selStr = @"
			select
				IIF(sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed)) is NULL, 0, sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed))) as sumfield
			from
				TenantRent
			where
				TenantRent.TenantId = @PARAM_1";

                // The summary queries bind m_EntityFKColValue while the grid query binds
                // m_EntityPKColValue. Both fill @PARAM_1, so the totals only describe this tenant
                // when the two values hold the same id.
                DataTable		dataRetv = dbAccess.TableDataLoadFreeSQL(selStr, "a", new ArrayList(new string[] {m_EntityFKColValue}));
                // An aggregate without GROUP BY returns one row even when no rent matches, so
                // Rows[0] always exists here.
                ret = System.Convert.ToDecimal(dataRetv.Rows[0][0]);
                spinEditSumDue.Value = ret;

                // One query returns two columns for rents owed before now. Column 0 sums
                // everything paid, ad hoc rows included. Column 1 sums what is owed, with ad hoc
                // rows counted as zero.
                selStr = @"
			select
                IIF(sum(AmountPaid) is NULL, 0, sum(AmountPaid)),
                IIF(sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed)) is NULL, 0, sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed)))
			from
				TenantRent
			where
				TenantRent.TenantId = @PARAM_1
			and DateOwed < NOW()";

                dataRetv = dbAccess.TableDataLoadFreeSQL(selStr, "a", new ArrayList(new string[] {m_EntityFKColValue}));
                retPaid2Date = System.Convert.ToDecimal(dataRetv.Rows[0][0]);
                // Here outStandingAlltogether holds the owed-before-now sum from column 1. The
                // outstanding figures are derived from it below.
                outStandingAlltogether = System.Convert.ToDecimal(dataRetv.Rows[0][1]);
                spinEditSumPaid2Date.Value = retPaid2Date;
                // Outstanding to date is the amount owed on rents already due, less everything
                // paid on them. For example, 1200 owed before today and 900 paid gives 300. The
                // result can go below zero when more has been paid than is due.
                spinEditSumOutStanding2Date.Value = outStandingAlltogether - retPaid2Date;
                // Outstanding altogether is the full amount due, including future rents, less the
                // amount paid to date. For example, 2400 due and 900 paid gives 1500.
                spinEditSumOutStandingAlltogether.Value = ret - retPaid2Date;
            }
            else
            {
                // As in the all-records sum, ad hoc rows add nothing to the amount due in the
                // tax-year view, matching the blank cell the grid shows for them.
                selStr = @"
			select
                IIF(sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed)) is NULL, 0, sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed))) as sumfield
			from
				TenantRent
			where
				TenantRent.TenantId = @PARAM_1
			and DateOwed >=	DateSerial({0}, 4, 6)
			and DateOwed <=	DateSerial({1}, 4, 5)";

                // This uses the same placeholders and session years as the grid query, so the grid
                // rows and these totals cover the same tax year.
                DataTable dataRetv = dbAccess.TableDataLoadFreeSQL(string.Format(selStr,
                    PTMCSession.SessionInstance.CurrentTaxYearDateStart.Year,
                    PTMCSession.SessionInstance.CurrentTaxYearDateEnd.Year), "a", new ArrayList(new string[] {m_EntityFKColValue}));
                ret = System.Convert.ToDecimal(dataRetv.Rows[0][0]);
                spinEditSumDue.Value = ret;

                // The extra DateOwed < NOW() condition limits the paid and owed sums to the part
                // of the tax year already due.
                selStr = @"
			select
                IIF(sum(AmountPaid) is NULL, 0, sum(AmountPaid)),
                IIF(sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed)) is NULL, 0, sum(IIF(TenantRentAdHoc <> 0, 0, AmountOwed)))
			from
				TenantRent
			where
				TenantRent.TenantId = @PARAM_1
			and DateOwed >=	DateSerial({0}, 4, 6)
			and DateOwed <=	DateSerial({1}, 4, 5)
            and DateOwed < NOW()";
                dataRetv = dbAccess.TableDataLoadFreeSQL(string.Format(selStr,
                    PTMCSession.SessionInstance.CurrentTaxYearDateStart.Year,
                    PTMCSession.SessionInstance.CurrentTaxYearDateEnd.Year), "a", new ArrayList(new string[] {m_EntityFKColValue}));
                // The columns are read in the other order than in the all-records branch, but each
                // column feeds the same field.
                outStandingAlltogether = System.Convert.ToDecimal(dataRetv.Rows[0][1]);
                retPaid2Date = System.Convert.ToDecimal(dataRetv.Rows[0][0]);
                spinEditSumPaid2Date.Value = retPaid2Date;
                spinEditSumOutStanding2Date.Value = outStandingAlltogether - retPaid2Date;
                // For example, 3000 due in the tax year and 1000 paid on rents already due gives
                // 2000 outstanding altogether.
                spinEditSumOutStandingAlltogether.Value = ret - retPaid2Date;
            }
		}

		/// <summary>
		/// Applies the base styling first, then sets up the grid columns for the TenantRent table.
		/// </summary>
		public override void DecorateLayout()
		{
			base.DecorateLayout ();

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1, "TenantRent", false);
		}

		#region utilities

		/// <summary>
		/// Shared click handler for simpleButtonTAdd and simpleButtonTDel. Errors from either
		/// action are shown in a message box, and the finally block restores the cursor even after
		/// a failure.
		/// </summary>
		private void EventHandlerButtonClick(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton ctrl = (sender as DevExpress.XtraEditors.SimpleButton) ;
			if (ctrl.Tag == null)
				return;

			try 
			{
				// The switch is keyed on the button Tag, which is assigned in InitializeComponent.
				// If a tag changes there, it must also change here, or the default case throws and
				// a message box shows.
				switch(ctrl.Tag.ToString())
				{
                    // FormShowTenantRents reloads the grid itself after its dialog closes, so no
                    // reload is needed here.
                    case "1197":
                        // Entity Rent Details
                        FormShowTenantRents( GetEntityColumnValue(gridControl1, "TenantRentId"));
                        break;
                        
					case "1086":
						// Pay due rents
						Cursor = Cursors.WaitCursor;				
						PTMBLTenantRents blTenantRents = new PTMBLTenantRents(true);
                        // Marks all of this tenant's rents as paid, using the tenant key and not
                        // the focused row.
                        blTenantRents.SetAllRentsPaymentStatus(true, m_EntityPKColValue);
						blTenantRents = null;
                        // Reload so the grid and totals show the new paid state.
                        LoadGridRents(checkEdit1.Checked, true);
						break;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");					
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				// The cursor is reset here for every case, though only case 1086 sets the wait
				// cursor.
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the rent form for one row. The tenant key goes in as the foreign key and the rent
		/// id as the primary key.
		/// </summary>
		private void FormShowTenantRents(string strRentPKValue)
		{
            // Check if the person is already saved
            if (!TestForExistingRecord())
                return;

			FormEntityTenantRent frm = new FormEntityTenantRent();
			frm.EntityForeignKeyValue = m_EntityPKColValue;
			frm.EntityPrimaryKeyValue =  strRentPKValue;
			// The dialog is modal. The reload below runs only after it closes, so the grid and
			// totals pick up any edits.
			frm.ShowDialog(PTMCSession.SessionInstance.MainForm);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			frm.Dispose();
			frm = null;

            LoadGridRents(checkEdit1.Checked, true);
		}

		#endregion

		// GENERAL EVENTS

		private void gridControl1_DoubleClick(object sender, EventArgs e)
		{
			// This ignores double-clicks that do not land on a data row, so header or empty-area
			// clicks open nothing.
			if (!TestForValidClick(e))
				return;

			// An empty id means no row is focused, so nothing opens.
			string idValue = GetEntityColumnValue(gridControl1, "TenantRentId");
			if (idValue.Length != 0)
				FormShowTenantRents(idValue);	
		}

		/// <summary>
		/// Toggling the checkbox switches the grid and all four totals between all records and the
		/// current tax year.
		/// </summary>
		private void checkEditW_EditValueChanged(object sender, EventArgs e)
		{
			LoadGridRents(checkEdit1.Checked, true);
		}

		private void gridControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only the Return key opens a row. Unlike the double-click handler, there is no hit
			// test, so the focused row is used.
			if (e.KeyCode != Keys.Return)
				return;

			string idValue = GetEntityColumnValue(gridControl1, "TenantRentId");
			if (idValue.Length != 0)
				FormShowTenantRents(idValue);	
		}

        /// <summary>
        /// Before opening the ad hoc payment form, this requires a focused row that is not itself
        /// ad hoc. An ad hoc row gets message 5102 instead. Any exception is shown in a message
        /// box.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                if (!TestForExistingRecord())
                    return;

                // Info...?
                object retVal = GetEntityColumnValue(gridControl1, "TenantRentAdHoc");
                // No focused row gives an empty value, so nothing happens.
                if (retVal.ToString().Length == 0)
                    return;

                // Done means Done!
                if (System.Convert.ToBoolean(retVal))
                {                    
                    MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5102").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle, 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // ok, go on
                string strRentPKValue = GetEntityColumnValue(gridControl1, "TenantRentId");
                // The form is typed as FormBaseEntity, so only the base key properties are set:
                // the tenant as foreign key and the focused rent id as primary key.
                FormBaseEntity frm = new FormEntityTenantRentAdHoc();
                frm.EntityForeignKeyValue = m_EntityPKColValue;
                frm.EntityPrimaryKeyValue = strRentPKValue;
                frm.ShowDialog(PTMCSession.SessionInstance.MainForm);
                frm.Dispose();
                frm = null;

                // Reload after the dialog closes, so the grid and totals show any payment added.
                LoadGridRents(checkEdit1.Checked, true);
            }
            catch(Exception ex)
            {
				MessageBox.Show(this, ex.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Deletes the focused rent row, but only when it is ad hoc. A non-ad hoc or empty row gets
        /// message 5106. The user must confirm, and the delete runs inside a transaction.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            try
            {
                if (!TestForExistingRecord())
                    return;

                // Info...?
                object retVal = GetEntityColumnValue(gridControl1, "TenantRentAdHoc");
                // An empty value is treated as not ad hoc, which leads to the refusal message
                // below.
                if (retVal.ToString().Length == 0)
                    retVal = false;

                // Done means Done!
                if (!System.Convert.ToBoolean(retVal))
                {                    
                    MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5106").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle, 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (!TestForExistingRecord())
                    return;
                string primaryKeyValue = GetEntityColumnValue(gridControl1, "TenantRentId");
                if (primaryKeyValue.Length == 0)
                    return;
                // The table name for the delete is taken from the bound grid data. A grid with no
                // DataTable bound stops the delete silently.
                DataTable origData = gridControl1.DataSource as DataTable;
                if (origData == null)
                    return;

                // The default button is No, so pressing Enter does not delete.
                DialogResult res = MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5107").resourceText,
                    PTMGUIDecorator.Instance.GetApplicationTitle, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                // The dialog offers only Yes and No, so anything other than No goes on to delete.
                if(res == DialogResult.No)
                    return;

                PTMDBAccess dbAccess = new PTMDBAccess();
                try
                {
                    // Begin the transaction
                    dbAccess.TransactionStart();

                    // delete the entity
                    dbAccess.TableDataDelete(origData.TableName, 
                        "TenantRentId", new PTMDBParameterSimple("TenantRentId", primaryKeyValue), this);

                    // Commit the transaction
                    dbAccess.TransactionCommit();
                }
                catch(Exception exi)
                {
                    // Logging and rollback happen before the message box. The grid is still
                    // reloaded afterwards, so it shows the database state whether or not the
                    // delete succeeded.
                    PTMCSession.LogEventToFile(exi, origData);
                    // Rollback the transaction
                    dbAccess.TransactionRollBack();
                    MessageBox.Show(this, exi.Message,
                        PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                // Reload after either a commit or a rollback, so the grid and totals match the
                // database.
                LoadGridRents(checkEdit1.Checked, true);
            }
            catch(Exception ex)
            {
				MessageBox.Show(this, ex.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Enables simpleButton2 only when the focused row is ad hoc, the same rule
        /// simpleButton2_Click checks before deleting.
        /// </summary>
        private void UCEntityTenantRents_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // a quick check whether the record is done already, so not to allow multiple actions
            try
            {
                object retVal = GetEntityColumnValue(gridControl1, "TenantRentAdHoc");
                // With no focused row or a blank value, the delete button is disabled. Any
                // exception is swallowed so that a focus change never raises an error.
                if (retVal.ToString().Length == 0)
                    retVal = false;
                simpleButton2.Enabled = System.Convert.ToBoolean(retVal);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks for invoice data, then opens the invoice report. Any exception, including one from
        /// the report window, is swallowed without a message.
        /// </summary>
        private void simpleButton3_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The true argument selects invoices here. The receipts handler passes false to
                // the same dialog.
                FormDialogTenantInvoices frm = new FormDialogTenantInvoices(true, m_EntityPKColValue);
                // Only Cancel stops here. Any other result goes on to read the dialog's data.
                DialogResult theResult = frm.ShowDialog(this);
                // Cancel?
                if (theResult == DialogResult.Cancel)
                    return;
                System.Data.DataSet dset = frm.GetFinalData();
                // A null data set means there is nothing to print, so no report window opens.
                if (dset == null)
                    return;
                // This passes the same constructor flags as the receipts handler. Only the report
                // name differs.
                ZalmeRel.ALVORIAReports.ReportForms.FormReport frmr = new ZalmeRel.ALVORIAReports.ReportForms.FormReport(false, true);
                frmr.ReportData = dset;
                frmr.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_INVOICE;
                // The report opens as a non-modal MDI child of the main form, so the user can keep
                // working on this screen.
                frmr.MdiParent = PTMCSession.SessionInstance.MainForm;
                frmr.Show();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like simpleButton3_Click but passes false, which selects receipts, and opens the
        /// receipt report. A null data set or Cancel opens nothing, and exceptions are swallowed.
        /// </summary>
        private void simpleButton6_Click(object sender, System.EventArgs e)
        {
            try
            {
                FormDialogTenantInvoices frm = new FormDialogTenantInvoices(false, m_EntityPKColValue);
                DialogResult theResult = frm.ShowDialog(this);
                // Cancel?
                if (theResult == DialogResult.Cancel)
                    return;
                // The dialog's data is read after it closes. A null data set means there is
                // nothing to print.
                System.Data.DataSet dset = frm.GetFinalData();
                if (dset == null)
                    return;
                ZalmeRel.ALVORIAReports.ReportForms.FormReport frmr = new ZalmeRel.ALVORIAReports.ReportForms.FormReport(false, true);
                frmr.ReportData = dset;
                frmr.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_RECEIPT;
                // The report opens as a non-modal MDI child of the main form, so this screen stays
                // usable.
                frmr.MdiParent = PTMCSession.SessionInstance.MainForm;
                frmr.Show();
            }
            catch
            {
            }
        }
	}
}

/// ==========================================================
/// User Control.:  UCEntityPropertyPurchase
/// Base Table...:  Purchase
/// Detail Tables:  None
/// ==========================================================

using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUI;
using DevExpress.XtraGrid;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Edits the Purchase record of one property. The left panel holds the purchase date, price,
	/// owner count, solicitor lookup, notes and a grid of off-plan deposits, and the right panel
	/// lists purchase fees with their total. EntityDataLoad fetches the Purchase row by PropertyId
	/// into m_EntityData and then calls EntityDataLoadFeeGrid, which refreshes the fee grid and
	/// then the deposit grid, so most add, edit and delete paths end in that one call.
	/// EntityDataSave and EntityDataDelete run their database work in a transaction and roll it
	/// back on any exception. m_EntityPKColValue holds the property id, which is also passed as the
	/// foreign key to the fee and deposit editor forms.
	/// </summary>
	public class UCEntityPropertyPurchase : AlteRix.ALVORIAEntity.UCEntityBase
	{
        private System.Windows.Forms.Panel panel3;
        private AlteRix.PTMUI.UIGroupBox UIGroupBox35;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private System.Windows.Forms.Label label12;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.SpinEdit spinEdit3;
        private System.Windows.Forms.Panel panel2;
        private AlteRix.PTMUI.UIGroupBox UIGroupBox26;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SpinEdit spinEditTotal;
        private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRoomDelete;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRoomEdit;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRoomAdd;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private GroupBox groupBox1;
        private GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.CheckEdit checkEditT;
        private System.ComponentModel.Container components;

        String m_SQL_OFF_DEPOSIT   =

        @"
select * 
from		PropertyOffPlanDeposit
where		POPDPropertyId=@PARAM_1";

        
		public UCEntityPropertyPurchase()
		{
			InitializeComponent();

			// m_EntityPKColName goes to TableDataSave and TableDataDelete, while the rows
			// themselves are selected by PropertyId matched against m_EntityPKColValue.
			m_EntityPKColName	= "PurchaseId";
			m_EntityTableName	= "Purchase";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in InitializeComponent, so it stays null and this check
			// keeps Dispose from throwing.
			if( disposing && components != null )
			{
				components.Dispose();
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
            this.panel3 = new System.Windows.Forms.Panel();
            this.UIGroupBox35 = new AlteRix.PTMUI.UIGroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkEditT = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.label1 = new System.Windows.Forms.Label();
            this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.label12 = new System.Windows.Forms.Label();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
            this.label16 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.UIGroupBox26 = new AlteRix.PTMUI.UIGroupBox();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.spinEditTotal = new DevExpress.XtraEditors.SpinEdit();
            this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButtonRoomDelete = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonRoomEdit = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonRoomAdd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel3.SuspendLayout();
            this.UIGroupBox35.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.UIGroupBox26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditTotal.Properties)).BeginInit();
            this.uiButtonBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // styleControllerButton
            // 
            this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(213)), ((byte)(213)), ((byte)(213)));
            this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(132)), ((byte)(132)), ((byte)(132)));
            this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.styleControllerButton.Appearance.Options.UseBackColor = true;
            this.styleControllerButton.Appearance.Options.UseBorderColor = true;
            this.styleControllerButton.Appearance.Options.UseFont = true;
            // 
            // styleControllerCheckBox
            // 
            this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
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
            // panel3
            // 
            this.panel3.Controls.Add(this.UIGroupBox35);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(5);
            this.panel3.Size = new System.Drawing.Size(345, 517);
            this.panel3.TabIndex = 47;
            // 
            // UIGroupBox35
            // 
            this.UIGroupBox35.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
            this.UIGroupBox35.Controls.Add(this.groupBox1);
            this.UIGroupBox35.Controls.Add(this.label1);
            this.UIGroupBox35.Controls.Add(this.spinEdit1);
            this.UIGroupBox35.Controls.Add(this.checkEdit1);
            this.UIGroupBox35.Controls.Add(this.label12);
            this.UIGroupBox35.Controls.Add(this.memoEdit1);
            this.UIGroupBox35.Controls.Add(this.UILookUpSelectorContactID);
            this.UIGroupBox35.Controls.Add(this.label16);
            this.UIGroupBox35.Controls.Add(this.label5);
            this.UIGroupBox35.Controls.Add(this.dateEdit1);
            this.UIGroupBox35.Controls.Add(this.label7);
            this.UIGroupBox35.Controls.Add(this.spinEdit3);
            this.UIGroupBox35.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIGroupBox35.Location = new System.Drawing.Point(5, 5);
            this.UIGroupBox35.Name = "UIGroupBox35";
            this.UIGroupBox35.Size = new System.Drawing.Size(335, 507);
            this.UIGroupBox35.TabIndex = 1;
            this.UIGroupBox35.Tag = "1096";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkEditT);
            this.groupBox1.Controls.Add(this.simpleButton3);
            this.groupBox1.Controls.Add(this.simpleButton2);
            this.groupBox1.Controls.Add(this.simpleButton1);
            this.groupBox1.Controls.Add(this.gridControl2);
            this.groupBox1.Location = new System.Drawing.Point(8, 156);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 117);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Property Deposits";
            // 
            // checkEditT
            // 
            this.checkEditT.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkEditT.EditValue = true;
            this.checkEditT.Location = new System.Drawing.Point(231, 95);
            this.checkEditT.Name = "checkEditT";
            this.checkEditT.Properties.Caption = "Vwl";
            this.checkEditT.Size = new System.Drawing.Size(86, 19);
            this.checkEditT.StyleController = this.styleControllerCheckBox;
            this.checkEditT.TabIndex = 16;
            this.checkEditT.Tag = "1461";
            // 
            // simpleButton3
            // 
            this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton3.Location = new System.Drawing.Point(236, 68);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(76, 20);
            this.simpleButton3.StyleController = this.styleControllerButton;
            this.simpleButton3.TabIndex = 14;
            this.simpleButton3.Tag = "1049";
            this.simpleButton3.Text = "1049";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton2.Location = new System.Drawing.Point(236, 42);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(76, 20);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 13;
            this.simpleButton2.Tag = "1048";
            this.simpleButton2.Text = "1048";
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton1.Location = new System.Drawing.Point(236, 16);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(76, 20);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 12;
            this.simpleButton1.Tag = "1047";
            this.simpleButton1.Text = "1047";
            // 
            // gridControl2
            // 
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.gridControl2.EmbeddedNavigator.Name = "";
            this.gridControl2.Location = new System.Drawing.Point(3, 16);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(228, 98);
            this.gridControl2.TabIndex = 5;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(157, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 5;
            this.label1.Tag = "Purchase.numOwners";
            this.label1.Text = "Purchase.numOwners";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(160, 81);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.AutoHeight = false;
            this.spinEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Size = new System.Drawing.Size(57, 21);
            this.spinEdit1.StyleController = this.styleControllerInputNumber;
            this.spinEdit1.TabIndex = 6;
            this.spinEdit1.Tag = "Purchase.numOwners";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(157, 37);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "Purchase.multipleOwners";
            this.checkEdit1.Size = new System.Drawing.Size(118, 19);
            this.checkEdit1.StyleController = this.styleControllerCheckBox;
            this.checkEdit1.TabIndex = 2;
            this.checkEdit1.Tag = "Purchase.multipleOwners";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 281);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(83, 13);
            this.label12.TabIndex = 9;
            this.label12.Tag = "Purchase.Notes";
            this.label12.Text = "Purchase.Notes";
            // 
            // memoEdit1
            // 
            this.memoEdit1.EditValue = "Purchase.Notes";
            this.memoEdit1.Location = new System.Drawing.Point(8, 298);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.memoEdit1.Size = new System.Drawing.Size(320, 52);
            this.memoEdit1.StyleController = this.styleControllerInputText;
            this.memoEdit1.TabIndex = 10;
            this.memoEdit1.Tag = "Purchase.Notes";
            // 
            // UILookUpSelectorContactID
            // 
            this.UILookUpSelectorContactID.EditValue = null;
            this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
            this.UILookUpSelectorContactID.Location = new System.Drawing.Point(8, 126);
            this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
            this.UILookUpSelectorContactID.Size = new System.Drawing.Size(263, 21);
            this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
            this.UILookUpSelectorContactID.TabIndex = 8;
            this.UILookUpSelectorContactID.Tag = "Purchase.SolicitorId";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(5, 109);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(101, 13);
            this.label16.TabIndex = 7;
            this.label16.Tag = "Purchase.SolicitorId";
            this.label16.Text = "Purchase.SolicitorId";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(123, 13);
            this.label5.TabIndex = 0;
            this.label5.Tag = "Purchase.PurchaseDate";
            this.label5.Text = "Purchase.PurchaseDate";
            // 
            // dateEdit1
            // 
            this.dateEdit1.EditValue = new System.DateTime(2007, 8, 21, 0, 0, 0, 0);
            this.dateEdit1.Location = new System.Drawing.Point(8, 36);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.AutoHeight = false;
            this.dateEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(120, 21);
            this.dateEdit1.StyleController = this.styleControllerInputText;
            this.dateEdit1.TabIndex = 1;
            this.dateEdit1.Tag = "Purchase.PurchaseDate";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(124, 13);
            this.label7.TabIndex = 3;
            this.label7.Tag = "Purchase.PurchasePrice";
            this.label7.Text = "Purchase.PurchasePrice";
            // 
            // spinEdit3
            // 
            this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit3.Location = new System.Drawing.Point(8, 81);
            this.spinEdit3.Name = "spinEdit3";
            this.spinEdit3.Properties.AutoHeight = false;
            this.spinEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit3.Properties.NullText = "0";
            this.spinEdit3.Size = new System.Drawing.Size(120, 21);
            this.spinEdit3.StyleController = this.styleControllerInputNumber;
            this.spinEdit3.TabIndex = 4;
            this.spinEdit3.Tag = "Purchase.PurchasePrice";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.UIGroupBox26);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(345, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.panel2.Size = new System.Drawing.Size(511, 517);
            this.panel2.TabIndex = 48;
            // 
            // UIGroupBox26
            // 
            this.UIGroupBox26.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
            this.UIGroupBox26.Controls.Add(this.gridControl1);
            this.UIGroupBox26.Controls.Add(this.panel1);
            this.UIGroupBox26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIGroupBox26.Location = new System.Drawing.Point(0, 5);
            this.UIGroupBox26.Name = "UIGroupBox26";
            this.UIGroupBox26.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
            this.UIGroupBox26.Size = new System.Drawing.Size(506, 507);
            this.UIGroupBox26.TabIndex = 46;
            this.UIGroupBox26.Tag = "1092";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(8, 17);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(493, 459);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.spinEditTotal);
            this.panel1.Controls.Add(this.uiButtonBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(8, 476);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(493, 30);
            this.panel1.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 60;
            this.label2.Tag = "1093";
            this.label2.Text = "Total Costs";
            // 
            // spinEditTotal
            // 
            this.spinEditTotal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditTotal.Location = new System.Drawing.Point(75, 4);
            this.spinEditTotal.Name = "spinEditTotal";
            this.spinEditTotal.Properties.AutoHeight = false;
            this.spinEditTotal.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.spinEditTotal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditTotal.Size = new System.Drawing.Size(102, 21);
            this.spinEditTotal.StyleController = this.styleControllerInputNumber;
            this.spinEditTotal.TabIndex = 14;
            this.spinEditTotal.Tag = "1093";
            // 
            // uiButtonBar1
            // 
            this.uiButtonBar1.Controls.Add(this.simpleButtonRoomDelete);
            this.uiButtonBar1.Controls.Add(this.simpleButtonRoomEdit);
            this.uiButtonBar1.Controls.Add(this.simpleButtonRoomAdd);
            this.uiButtonBar1.ControlsAreHoriznontal = true;
            this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.uiButtonBar1.Location = new System.Drawing.Point(242, 0);
            this.uiButtonBar1.Name = "uiButtonBar1";
            this.uiButtonBar1.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.uiButtonBar1.PaddingOffsetHorizontal = 8;
            this.uiButtonBar1.PaddingOffsetVertical = 5;
            this.uiButtonBar1.Size = new System.Drawing.Size(251, 30);
            this.uiButtonBar1.TabIndex = 44;
            // 
            // simpleButtonRoomDelete
            // 
            this.simpleButtonRoomDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonRoomDelete.Location = new System.Drawing.Point(174, 5);
            this.simpleButtonRoomDelete.Name = "simpleButtonRoomDelete";
            this.simpleButtonRoomDelete.Size = new System.Drawing.Size(76, 20);
            this.simpleButtonRoomDelete.StyleController = this.styleControllerButton;
            this.simpleButtonRoomDelete.TabIndex = 13;
            this.simpleButtonRoomDelete.Tag = "1049";
            this.simpleButtonRoomDelete.Text = "1049";
            // 
            // simpleButtonRoomEdit
            // 
            this.simpleButtonRoomEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonRoomEdit.Location = new System.Drawing.Point(89, 5);
            this.simpleButtonRoomEdit.Name = "simpleButtonRoomEdit";
            this.simpleButtonRoomEdit.Size = new System.Drawing.Size(76, 20);
            this.simpleButtonRoomEdit.StyleController = this.styleControllerButton;
            this.simpleButtonRoomEdit.TabIndex = 12;
            this.simpleButtonRoomEdit.Tag = "1048";
            this.simpleButtonRoomEdit.Text = "1048";
            // 
            // simpleButtonRoomAdd
            // 
            this.simpleButtonRoomAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonRoomAdd.Location = new System.Drawing.Point(4, 5);
            this.simpleButtonRoomAdd.Name = "simpleButtonRoomAdd";
            this.simpleButtonRoomAdd.Size = new System.Drawing.Size(76, 20);
            this.simpleButtonRoomAdd.StyleController = this.styleControllerButton;
            this.simpleButtonRoomAdd.TabIndex = 11;
            this.simpleButtonRoomAdd.Tag = "1047";
            this.simpleButtonRoomAdd.Text = "1047";
            // 
            // UCEntityPropertyPurchase
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Name = "UCEntityPropertyPurchase";
            this.Size = new System.Drawing.Size(856, 517);
            this.Load += new System.EventHandler(this.UCEntityPropertyPurchase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel3.ResumeLayout(false);
            this.UIGroupBox35.ResumeLayout(false);
            this.UIGroupBox35.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.UIGroupBox26.ResumeLayout(false);
            this.UIGroupBox26.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditTotal.Properties)).EndInit();
            this.uiButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void UCEntityPropertyPurchase_Load(object sender, EventArgs e)
        {
            // All three fee buttons share one handler, which tells them apart by their Tag string.
            simpleButtonRoomAdd.Click    += EventHandlerButtonFee;
            simpleButtonRoomDelete.Click += EventHandlerButtonFee;
            simpleButtonRoomEdit.Click   += EventHandlerButtonFee;

            gridControl1.DoubleClick     += new EventHandler(gridControl1_DoubleClick);
            gridControl1.KeyUp           += new KeyEventHandler(gridControl1_KeyUp);

            gridControl2.DoubleClick     += new EventHandler(gridControl2_DoubleClick);
            gridControl2.KeyUp           += new KeyEventHandler(gridControl2_KeyUp);
            
            // Owner count starts at 1..100, and checkEdit1_EditValueChanged later raises the
            // minimum to 2 while multiple owners is ticked. Price is limited to 0..999999999.
            SpinMaxMinValue(spinEdit1, 1, 100, false);
            SpinMaxMinValue(spinEdit3, 0, 999999999, true);

            checkEdit1.EditValueChanged += new EventHandler(checkEdit1_EditValueChanged);

            // The fee total is display-only, and its range allows a negative sum.
            SetControlAsReadOnly(spinEditTotal, true, true);

            SpinMaxMinValue(spinEditTotal, -999999999, 999999999, true);

            // Removes the spin buttons so the price can only be typed.
            this.spinEdit3.Properties.Buttons.Clear(); 

            simpleButton1.Click          += new EventHandler(simpleButton1_Click);
            simpleButton2.Click          += new EventHandler(simpleButton2_Click);
            simpleButton3.Click          += new EventHandler(simpleButton3_Click);

            // Restores the saved state before subscribing CheckedChanged, so this assignment
            // neither reloads the deposits nor writes the value back to the session.
            checkEditT.Checked = PTMCSession.GetCheckBoxChecked("checkEditTP");
            checkEditT.CheckedChanged += new EventHandler(checkEditT_CheckedChanged);
        }

        //------------------------------------------------------
        public override bool EntityDataSave()
        {
            // Stays false on failed validation, a rejected date or any exception.
            bool returnValue = false;
            PTMDBAccess dbAccess = new PTMDBAccess();

            // Now we do the validation
            if (PerformFormLevelValidation() == false)
            {
                return returnValue;
            }

            // A true result aborts the save before any database work starts.
            if (TestForFutureDates(dateEdit1))
            {
                return returnValue;
            }


            try
            {
                dbAccess.TransactionStart();

                // Needs EntityDataLoad to have filled m_EntityData with at least one Purchase row.
                // Row 0 is stamped with the property id so a new row is linked to the property.
                m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityPKColValue;

                // numOwners is copied from the spinner only while multiple owners is ticked;
                // otherwise this step leaves the column as it is.
                if (checkEdit1.Checked)
                {
                    m_EntityData.Tables[m_EntityTableName].Rows[0]["numOwners"] = spinEdit1.Value;
                }


                // The commit happens only after TableDataSave returns, and row 0 of the returned
                // changes supplies the PropertyId that is read back.
                DataTable dtChanges = dbAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

                dbAccess.TransactionCommit();

                m_EntityPKColValue = dtChanges.Rows[0]["PropertyId"].ToString();

                returnValue = true;

            }
            catch (Exception ex)
            {
                // Logs the exception with the table being saved, undoes the transaction, shows the
                // message, and leaves returnValue false.
                PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);

                dbAccess.TransactionRollBack();
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return returnValue;
        }

        //------------------------------------------------------
        public override bool EntityDataDelete()
        {
            bool returnValue = false;
            PTMDBAccess dbAccess = new PTMDBAccess();

            // Declining the prompt returns false without touching the database or the grids.
            if (ConfirmDelete(m_EntityTableName) == false)
            {
                return returnValue;
            }


            try
            {
                // PurchaseFee rows for this PropertyId are removed before the Purchase row, in the
                // same transaction, so a failure in either step rolls back both.
                dbAccess.TransactionStart();

                // First delete the childs
                dbAccess.TableDataDelete("PurchaseFee", 
                                        "PurchaseId", 
                                        new PTMDBParameterSimple("PropertyId", m_EntityPKColValue),
                                        this
                                       );

                // Then Delete the base
                dbAccess.TableDataDelete( m_EntityTableName, 
                                        m_EntityPKColName, 
                                        new PTMDBParameterSimple("PropertyId", m_EntityPKColValue),
                                        this
                                       );

                
                dbAccess.TransactionCommit();

                returnValue = true;
            }
            catch (Exception ex)
            {
                dbAccess.TransactionRollBack();
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after both success and failure, so the grids show what the database now holds.
            // The UI is switched to its empty state only on success.
            EntityDataLoadFeeGrid(); 

            if (returnValue)
            {
                EntityUIChangeState(this, false);
            }

            return returnValue;
        }

        //------------------------------------------------------
        public override void EntityDataLoad(string primaryKeyValue)
        {
            // Ensure that we have a good key
            if (primaryKeyValue.Length == 0)
            {
                // An empty key leaves the current data untouched, and a null key throws on Length.
                return;
            }

            // Actually load the data
            m_EntityPKColValue = primaryKeyValue;

            // Load the checkbox
            checkEdit1.Checked              = PTMCSession.GetCheckBoxChecked("checkEdit13");

            // Load base data
            PTMDBAccess dbAccess = new PTMDBAccess();
            // Loads the Purchase rows whose PropertyId equals the key.
            DataTable dtRoomType = dbAccess.TableDataLoad(
                    "Purchase",
                    new PTMDBParameterSimple("PropertyId", m_EntityPKColValue), 
                    true
                );

            // Fill the dataset
            m_EntityData = new DataSet();
            // The dataset is replaced wholesale, so any unsaved row state from a previous load is
            // discarded before binding.
            m_EntityData.Tables.Add(dtRoomType);

            // Fill the Fee Grid
            EntityDataLoadFeeGrid();

            // Bind to Screen
            BindControlsToData();

            // Re-applies the owner-count rules after binding, which may have changed checkEdit1.
            // The handler does not read its arguments, so null EventArgs is acceptable.
            checkEdit1_EditValueChanged(checkEdit1, null);

            // Adjust the UI
            EntityUIChangeState(this, true);
        }

        //------------------------------------------------------
        private void EntityDataLoadFeeGrid()
        {
            PTMDBAccess dbAccess = new PTMDBAccess();

            // An inner join, so a fee whose PurchaseDescId has no match in PurchaseFeeDesc is left
            // out of the grid and the total.
            DataTable dtPurchaseFee = dbAccess.TableDataLoadFreeSQL( 
                        @"
	select
		PurchaseFee.Notes,
		PurchaseFee.Amount,
		PurchaseFee.DatePaid,
		PurchaseFee.PurchaseId,
		PurchaseFeeDesc.Description
	from
		PurchaseFee,
		PurchaseFeeDesc
	where
		PurchaseFee.PurchaseDescId	= PurchaseFeeDesc.PurchaseDescId
	and PurchaseFee.PropertyId		= @PARAM_1
	" , 
                    "PurchaseFee",
                    new ArrayList(new String[]{m_EntityPKColValue})
                );

            FillGridWithData(gridControl1, dtPurchaseFee, true);


            // Edit and Delete act on a selected row, so they are disabled when the property has no
            // fees, while Add stays enabled.
            simpleButtonRoomDelete.Enabled = !(dtPurchaseFee.Rows.Count == 0);
            simpleButtonRoomEdit.Enabled = !(dtPurchaseFee.Rows.Count == 0); ;


            // The cast throws for DBNull or a non-decimal value, and the empty catch keeps the
            // partial sum. Amounts 100 and 250.50 give 350.50, while 100 followed by a null gives
            // 100.
            decimal Total = 0;
            try
            {
                for (int i = 0; i < dtPurchaseFee.Rows.Count; i++)
                {
                    Total += (decimal)dtPurchaseFee.Rows[i]["Amount"];
                }
            }
            catch
            {
            }
            spinEditTotal.EditValue = Total;

            // Chained here so that one call refreshes both grids.
            EntityDataLoadOffDeposit();
        }

        //------------------------------------------------------
        private void EntityDataLoadOffDeposit()
        {
            string SQL = m_SQL_OFF_DEPOSIT;
            // With the box unticked the query becomes "... where POPDPropertyId=@PARAM_1 and
            // POPDDate > NOW order by POPDDate". Ticked, the date filter is omitted and every
            // deposit is listed.
            if (!checkEditT.Checked)
            {
                SQL += " and POPDDate > NOW ";
            }
            SQL += " order by POPDDate ";

            PTMDBAccess dbAccess = new PTMDBAccess();
            DataTable dtOff = dbAccess.TableDataLoadFreeSQL(SQL, "PropertyOffPlanDeposit", new ArrayList(new String[]{m_EntityPKColValue}));

            FillGridWithData(gridControl2, dtOff, false);

        }
        //------------------------------------------------------

        public override void DecorateLayout()
        {
            // Base decoration runs first. The grid columns are then set up from the PurchaseFee
            // and PropertyOffPlanDeposit resource names.
            base.DecorateLayout();

            PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, "PurchaseFee",false);
            PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl2, "PropertyOffPlanDeposit",false);

            UILookUpSelectorContactID.EntityCanEditEntries = true;
            // Binds the solicitor lookup to Contact, with ContactId as both key and value,
            // ContactName as the display, and FName, LName and Tel passed as further columns.
            UILookUpSelectorContactID.BindLookUpToDataTable(
                    "Contact",
                    "ContactId",
                    "ContactId",
                    "ContactName",
                    null,
                    new ArrayList(new String[] { "FName", "LName", "Tel" })
                );
        }

        //------------------------------------------------------
        private void EventHandlerButtonFee(object sender, EventArgs e)
        {
            try
            {
                // Only the three fee buttons subscribe to this handler, so sender is one of them.
                DevExpress.XtraEditors.SimpleButton sendButton = sender as DevExpress.XtraEditors.SimpleButton;

                // Get The Button responsible for the event
                if (sendButton.Tag == null)
                {
                    return;
                }

                // Tags are matched as literal strings. A Tag changed in the designer without
                // updating these cases reaches default, and its exception ends in the message box
                // below.
                switch (sendButton.Tag.ToString())
                {
                    #region Buttons switch

                    // 1047 Add
                    case "1047":

                        // An empty key opens the fee form on a new record.
                        ShowPurchasFeeForm("");
                        break;

                    // 1048 Edit
                    case "1048":

                        // Edits the fee whose PurchaseId comes from the selected grid row.
                        ShowPurchasFeeForm(GetEntityColumnValue(gridControl1, "PurchaseId"));
                        break;

                    // 1049 Delete
                    case "1049":

                        // Deletes the selected fee row by PurchaseId and then reloads the grid and
                        // total.
                        EntityDataDeleteGridRow(gridControl1,"PurchaseId", PTMGUIDecorator.Instance.GetResourceDef("PurchaseFee").resourceText);
                        EntityDataLoadFeeGrid();

                        break;

                    // What??? Who did change the Button Tag???
                    default:
                        throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
                    #endregion

                }

                // Refresh the UI
                EntityDataLoadFeeGrid();

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        //------------------------------------------------------
        private void ShowPurchasFeeForm(string strPKey)
        {
            // Opens the fee editor modally over the main form and refreshes both grids once it
            // closes.
            FormBaseEntity formPurchaseFee = new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyPurchaseFee();

            // Set the 2 parameters necessary to load the selected entity
            formPurchaseFee.EntityForeignKeyValue = m_EntityPKColValue;
            // The foreign key ties the fee to this property, and an empty primary key means a new
            // fee.
            formPurchaseFee.EntityPrimaryKeyValue = strPKey;
            
            // Setup the form to be modal, and run it
            formPurchaseFee.ShowDialog(PTMCSession.SessionInstance.MainForm);
            // A form shown with ShowDialog is not disposed on close, so it is disposed here
            // explicitly.
            formPurchaseFee.Dispose();
            formPurchaseFee = null;

            // Refresh the UI
            EntityDataLoadFeeGrid();
        }

        //------------------------------------------------------
        private void gridControl1_DoubleClick(object sender, EventArgs e)
        {
            // Only a double-click that passes TestForValidClick opens the editor for the selected
            // fee.
            if (TestForValidClick(e))
            {
                ShowPurchasFeeForm(GetEntityColumnValue(gridControl1, "PurchaseId"));
            }
        }

        private void checkEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // Ticked gives an editable spinner from 2 to 100, using the maximum set in Load.
            // Unticked makes it read-only, sets the minimum to 1 and forces the value to 1, so a
            // single owner always shows a count of 1.
            if (checkEdit1.Checked)
            {
                SetControlAsReadOnly(spinEdit1, false, false);
                spinEdit1.StyleController = this.styleControllerInputNumber;
                spinEdit1.Properties.MinValue = 2;

            }
            else
            {
                SetControlAsReadOnly(spinEdit1, true, false);
                spinEdit1.Properties.MinValue = 1;
                spinEdit1.EditValue = 1;
            }

            // Saved on every change, including the direct call from EntityDataLoad, so the next
            // load starts from the last state.
            PTMCSession.SetCheckBoxChecked("checkEdit13", checkEdit1.Checked);

        }

        private void gridControl1_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter opens the selected fee for editing, the same as a double-click.
            if (e.KeyCode == Keys.Return)
            {
                ShowPurchasFeeForm(GetEntityColumnValue(gridControl1, "PurchaseId"));
            }
        }

        //------------------------------------------------------
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty primary key opens the deposit form on a new deposit for this property.
                // Its owner is this control, not the main form.
                FormBaseEntity formOffDeposit = new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyOffPlanDeposit();

                // Set the 2 parameters necessary to load the selected entity
                formOffDeposit.EntityForeignKeyValue = m_EntityPKColValue;
                formOffDeposit.EntityPrimaryKeyValue = "";

                // Setup the form to be modal, and run it
                formOffDeposit.ShowDialog(this);
                formOffDeposit.Dispose();
                formOffDeposit = null;

                // Refresh the UI
                EntityDataLoadFeeGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            
            try
            {
                // Reads the POPDId of the selected deposit before the form is created.
                string entityPrimaryKeyValue = GetEntityColumnValue(gridControl2, "POPDId");
                FormBaseEntity formOffDeposit = new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyOffPlanDeposit();

                // Set the 2 parameters necessary to load the selected entity
                formOffDeposit.EntityForeignKeyValue = m_EntityPKColValue;
                formOffDeposit.EntityPrimaryKeyValue = entityPrimaryKeyValue;

                // Setup the form to be modal, and run it
                formOffDeposit.ShowDialog(this);
                formOffDeposit.Dispose();
                formOffDeposit = null;

                // Refresh the UI
                EntityDataLoadFeeGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes the selected deposit by POPDId, then refreshes through the fee-grid
                // chain, which reloads the deposits.
                EntityDataDeleteGridRow(gridControl2, "POPDId", PTMGUIDecorator.Instance.GetResourceDef("PropertyOffPlanDeposit").resourceText);
                EntityDataLoadFeeGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gridControl2_DoubleClick(object sender, EventArgs e)
        {
            if (TestForValidClick(e))
            {
                // simpleButton2_Click ignores its arguments, so passing nulls is safe.
                simpleButton2_Click(null,null);
            }

        }

        private void gridControl2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                simpleButton2_Click(null,null);
            }
        }

        private void checkEditT_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads the deposits with the new date filter, then stores the state under
            // "checkEditTP" for the next Load.
            EntityDataLoadOffDeposit();
            PTMCSession.SetCheckBoxChecked("checkEditTP", checkEditT.Checked);
        }
	}
}

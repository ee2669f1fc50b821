/*
 * Edit panel for the sale record of a property. On the left are single-value editors for the sale
 * date, price, contact and notes; on the right are a fee grid on top and a valuation grid below.
 * EntityDataLoad reads the Selling row for the current key into m_EntityData, refills both grids
 * and then binds the controls. EntityDataSave and EntityDataDelete each run inside one PTMDBAccess
 * transaction; on failure they log, roll back and show the error. Button and grid handlers are
 * only wired in the Load handler, and each grid refresh also resets its edit and delete buttons.
 */
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors.Repository;
using System;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Grid buttons are told apart by Tag alone: "1047" opens the child form with an empty key,
	/// "1048" opens it with the selected row's id, and "1049" deletes the selected row.
	/// </summary>
	public class UCEntityPropertySale : UCEntityBase
	{
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox3;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox2;
		private System.Windows.Forms.Panel panel3;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraGrid.GridControl gridControlVal;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private System.Windows.Forms.Panel panel4;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFeeDelete;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFeeEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFeeAdd;
		private DevExpress.XtraGrid.GridControl gridControlFee;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Holds the sum of the Cost column of the fee grid, recomputed by EntityDataLoadGridFee
		/// and made read-only in the Load handler.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEditTotal;
		/// <summary>
		/// Clears the sale: after confirmation it sets DateSold to DBNull and SellingPrice to 0 on
		/// the loaded row, then saves that row.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private System.ComponentModel.Container components = null;

		public UCEntityPropertySale()
		{
			InitializeComponent();

			// set entity constants
			m_EntityPKColName = "SellingDetailId";
			m_EntityTableName = "Selling";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.panel2 = new System.Windows.Forms.Panel();
			this.UIGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.label12 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlVal = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3 = new System.Windows.Forms.Panel();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.UIGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlFee = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.spinEditTotal = new DevExpress.XtraEditors.SpinEdit();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonFeeDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFeeEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFeeAdd = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel2.SuspendLayout();
			this.UIGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlVal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.panel3.SuspendLayout();
			this.uiButtonBar2.SuspendLayout();
			this.UIGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlFee)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditTotal.Properties)).BeginInit();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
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
			// panel2
			// 
			this.panel2.Controls.Add(this.UIGroupBox3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(5);
			this.panel2.Size = new System.Drawing.Size(290, 383);
			this.panel2.TabIndex = 21;
			// 
			// UIGroupBox3
			// 
			this.UIGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox3.Controls.Add(this.simpleButton4);
			this.UIGroupBox3.Controls.Add(this.label12);
			this.UIGroupBox3.Controls.Add(this.memoEdit1);
			this.UIGroupBox3.Controls.Add(this.UILookUpSelectorContactID);
			this.UIGroupBox3.Controls.Add(this.label16);
			this.UIGroupBox3.Controls.Add(this.label5);
			this.UIGroupBox3.Controls.Add(this.dateEdit1);
			this.UIGroupBox3.Controls.Add(this.label7);
			this.UIGroupBox3.Controls.Add(this.spinEdit3);
			this.UIGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIGroupBox3.Location = new System.Drawing.Point(5, 5);
			this.UIGroupBox3.Name = "UIGroupBox3";
			this.UIGroupBox3.Size = new System.Drawing.Size(280, 373);
			this.UIGroupBox3.TabIndex = 1;
			this.UIGroupBox3.Tag = "1096";
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton4.Location = new System.Drawing.Point(139, 36);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(132, 20);
			this.simpleButton4.StyleController = this.styleControllerButton;
			this.simpleButton4.TabIndex = 13;
			this.simpleButton4.Tag = "1378";
			this.simpleButton4.Text = "1378";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(5, 154);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(69, 13);
			this.label12.TabIndex = 7;
			this.label12.Tag = "Selling.Notes";
			this.label12.Text = "Selling.Notes";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "Selling.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(8, 171);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.memoEdit1.Size = new System.Drawing.Size(263, 119);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 8;
			this.memoEdit1.Tag = "Selling.Notes";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(8, 126);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(263, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 6;
			this.UILookUpSelectorContactID.Tag = "Selling.ContactId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(5, 109);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(112, 13);
			this.label16.TabIndex = 5;
			this.label16.Tag = "Contact.ContactName";
			this.label16.Text = "Contact.ContactName";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 19);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(85, 13);
			this.label5.TabIndex = 1;
			this.label5.Tag = "Selling.DateSold";
			this.label5.Text = "Selling.DateSold";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2006, 9, 28, 0, 0, 0, 0);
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
			this.dateEdit1.TabIndex = 2;
			this.dateEdit1.Tag = "Selling.DateSold";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(5, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 13);
			this.label7.TabIndex = 3;
			this.label7.Tag = "Selling.SellingPrice";
			this.label7.Text = "Selling.SellingPrice";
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
			this.spinEdit3.Tag = "Selling.SellingPrice";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiGroupBox1);
			this.panel1.Controls.Add(this.UIGroupBox2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(290, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
			this.panel1.Size = new System.Drawing.Size(628, 383);
			this.panel1.TabIndex = 22;
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.gridControlVal);
			this.uiGroupBox1.Controls.Add(this.panel3);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.Location = new System.Drawing.Point(0, 193);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
			this.uiGroupBox1.Size = new System.Drawing.Size(623, 185);
			this.uiGroupBox1.TabIndex = 40;
			this.uiGroupBox1.Tag = "1097";
			// 
			// gridControlVal
			// 
			this.gridControlVal.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlVal.EmbeddedNavigator
			// 
			this.gridControlVal.EmbeddedNavigator.Name = "";
			this.gridControlVal.Location = new System.Drawing.Point(8, 17);
			this.gridControlVal.MainView = this.gridView2;
			this.gridControlVal.Name = "gridControlVal";
			this.gridControlVal.Size = new System.Drawing.Size(610, 137);
			this.gridControlVal.TabIndex = 32;
			this.gridControlVal.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																											this.gridView2});
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlVal;
			this.gridView2.Name = "gridView2";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.uiButtonBar2);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(8, 154);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(610, 30);
			this.panel3.TabIndex = 31;
			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(this.simpleButton1);
			this.uiButtonBar2.Controls.Add(this.simpleButton2);
			this.uiButtonBar2.Controls.Add(this.simpleButton3);
			this.uiButtonBar2.ControlsAreHoriznontal = true;
			this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiButtonBar2.Location = new System.Drawing.Point(338, 0);
			this.uiButtonBar2.Name = "uiButtonBar2";
			this.uiButtonBar2.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
			this.uiButtonBar2.PaddingOffsetHorizontal = 8;
			this.uiButtonBar2.PaddingOffsetVertical = 5;
			this.uiButtonBar2.Size = new System.Drawing.Size(272, 30);
			this.uiButtonBar2.TabIndex = 31;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(195, 5);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(76, 20);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 14;
			this.simpleButton1.Tag = "1049";
			this.simpleButton1.Text = "1049";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(110, 5);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 20);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 13;
			this.simpleButton2.Tag = "1048";
			this.simpleButton2.Text = "1048";
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton3.Location = new System.Drawing.Point(25, 5);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(76, 20);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 12;
			this.simpleButton3.Tag = "1047";
			this.simpleButton3.Text = "1047";
			// 
			// UIGroupBox2
			// 
			this.UIGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox2.Controls.Add(this.gridControlFee);
			this.UIGroupBox2.Controls.Add(this.panel4);
			this.UIGroupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.UIGroupBox2.Location = new System.Drawing.Point(0, 5);
			this.UIGroupBox2.Name = "UIGroupBox2";
			this.UIGroupBox2.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
			this.UIGroupBox2.Size = new System.Drawing.Size(623, 188);
			this.UIGroupBox2.TabIndex = 40;
			this.UIGroupBox2.Tag = "1092";
			// 
			// gridControlFee
			// 
			this.gridControlFee.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlFee.EmbeddedNavigator
			// 
			this.gridControlFee.EmbeddedNavigator.Name = "";
			this.gridControlFee.Location = new System.Drawing.Point(8, 17);
			this.gridControlFee.MainView = this.gridView1;
			this.gridControlFee.Name = "gridControlFee";
			this.gridControlFee.Size = new System.Drawing.Size(610, 140);
			this.gridControlFee.TabIndex = 32;
			this.gridControlFee.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										  this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControlFee;
			this.gridView1.Name = "gridView1";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.label2);
			this.panel4.Controls.Add(this.spinEditTotal);
			this.panel4.Controls.Add(this.uiButtonBar1);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(8, 157);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(610, 30);
			this.panel4.TabIndex = 31;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 62;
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
			this.spinEditTotal.Location = new System.Drawing.Point(76, 4);
			this.spinEditTotal.Name = "spinEditTotal";
			this.spinEditTotal.Properties.AutoHeight = false;
			this.spinEditTotal.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEditTotal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditTotal.Size = new System.Drawing.Size(102, 21);
			this.spinEditTotal.StyleController = this.styleControllerInputNumber;
			this.spinEditTotal.TabIndex = 61;
			this.spinEditTotal.Tag = "1093";
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonFeeDelete);
			this.uiButtonBar1.Controls.Add(this.simpleButtonFeeEdit);
			this.uiButtonBar1.Controls.Add(this.simpleButtonFeeAdd);
			this.uiButtonBar1.ControlsAreHoriznontal = true;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiButtonBar1.Location = new System.Drawing.Point(356, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(254, 30);
			this.uiButtonBar1.TabIndex = 31;
			// 
			// simpleButtonFeeDelete
			// 
			this.simpleButtonFeeDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFeeDelete.Location = new System.Drawing.Point(177, 5);
			this.simpleButtonFeeDelete.Name = "simpleButtonFeeDelete";
			this.simpleButtonFeeDelete.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFeeDelete.StyleController = this.styleControllerButton;
			this.simpleButtonFeeDelete.TabIndex = 11;
			this.simpleButtonFeeDelete.Tag = "1049";
			this.simpleButtonFeeDelete.Text = "1049";
			// 
			// simpleButtonFeeEdit
			// 
			this.simpleButtonFeeEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFeeEdit.Location = new System.Drawing.Point(92, 5);
			this.simpleButtonFeeEdit.Name = "simpleButtonFeeEdit";
			this.simpleButtonFeeEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFeeEdit.StyleController = this.styleControllerButton;
			this.simpleButtonFeeEdit.TabIndex = 10;
			this.simpleButtonFeeEdit.Tag = "1048";
			this.simpleButtonFeeEdit.Text = "1048";
			// 
			// simpleButtonFeeAdd
			// 
			this.simpleButtonFeeAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFeeAdd.Location = new System.Drawing.Point(7, 5);
			this.simpleButtonFeeAdd.Name = "simpleButtonFeeAdd";
			this.simpleButtonFeeAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFeeAdd.StyleController = this.styleControllerButton;
			this.simpleButtonFeeAdd.TabIndex = 9;
			this.simpleButtonFeeAdd.Tag = "1047";
			this.simpleButtonFeeAdd.Text = "1047";
			// 
			// UCEntityPropertySale
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "UCEntityPropertySale";
			this.Size = new System.Drawing.Size(918, 383);
			this.Load += new System.EventHandler(this.UCEntityPropertySale_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel2.ResumeLayout(false);
			this.UIGroupBox3.ResumeLayout(false);
			this.UIGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlVal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.panel3.ResumeLayout(false);
			this.uiButtonBar2.ResumeLayout(false);
			this.UIGroupBox2.ResumeLayout(false);
			this.UIGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlFee)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditTotal.Properties)).EndInit();
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region "Entity Logic"

		/// <summary>
		/// Wiring happens here rather than in InitializeComponent, so no button, double-click or
		/// key handler is active until the control has loaded.
		/// </summary>
		private void UCEntityPropertySale_Load(object sender, System.EventArgs e)
		{
			// QUICK fix: using because of some bug with MinValue MaxValue when pasting copy/paste
			SpinMaxMinValue(spinEdit3, (decimal)0,(decimal)999999999, true);
			// All three valuation buttons share one handler, which switches on each button's Tag.
			this.simpleButton1.Click += new EventHandler(EventHandlerButtonValuation);
			this.simpleButton2.Click += new EventHandler(EventHandlerButtonValuation);
			this.simpleButton3.Click += new EventHandler(EventHandlerButtonValuation);
			this.simpleButton4.Click += new EventHandler(simpleButton4_Click);

			// grid1 buttons
			this.simpleButtonFeeAdd.Click += new EventHandler(EventHandlerButtonFee);
			this.simpleButtonFeeEdit.Click += new EventHandler(EventHandlerButtonFee);
			this.simpleButtonFeeDelete.Click += new EventHandler(EventHandlerButtonFee);

			// grid double click
			this.gridControlFee.DoubleClick += new EventHandler(gridControlFee_DoubleClick);
			this.gridControlVal.DoubleClick += new EventHandler(gridControlVal_DoubleClick);

			// keys reaction
			this.gridControlFee.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlFee_KeyUp);
			this.gridControlVal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlVal_KeyUp);

			this.Resize += new EventHandler(UCEntityPropertySale_Resize);

			// Removes the spin buttons from the price editor, so the value can only be typed.
			this.spinEdit3.Properties.Buttons.Clear();

			// textBox total
			SpinMaxMinValue(this.spinEditTotal, (decimal)-999999999,(decimal)999999999, true);
			// The total is derived from the fee rows, so it is shown but not editable.
			SetControlAsReadOnly(this.spinEditTotal, true, true);

			// notify it did load
			UCEntityPropertySale_Resize(null, null);
		}
		/// <summary>
		/// Checks run before any database work: a failed form validation, or a future sale date,
		/// returns false with nothing written.
		/// </summary>
		public override bool EntityDataSave()
		{	
			bool didSave						= false;
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dobj = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

			// if form level fails cancel save
			if(PerformFormLevelValidation() == false) return didSave;
			if(TestForFutureDates(this.dateEdit1)==true) return didSave;

			try
			{
				// possibly save more than one table in future transactions 
				dobj.TransactionStart();

				// saving main table
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"]	= m_EntityPKColValue;
				DataTable dtSave = dobj.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// The key is read back from the saved table, so the value kept by the control is
				// whatever PropertyId the save returns.
				m_EntityPKColValue = dtSave.Rows[0]["PropertyId"].ToString();
				
				dobj.TransactionCommit();
				didSave	= true;
			}
			catch (Exception ex)
			{
				// Any exception during the save ends here: it is logged with the table, the
				// transaction is rolled back, the message is shown, and the method returns false.
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				dobj.TransactionRollBack();

                System.Windows.Forms.MessageBox.Show(this,
                    ex.Message,
                    AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop
                    );
			}
			return didSave;
		}
		/// <summary>
		/// After confirmation, the SellingFee and Valuation rows for the PropertyId are deleted
		/// before the Selling row. All three deletes share one transaction, so a failure in any of
		/// them rolls back the rest.
		/// </summary>
		public override bool EntityDataDelete()
		{	
			bool didDelete = false;
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dobj = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

			// confirm
			if(ConfirmDelete(m_EntityTableName)== false) return didDelete;

			try
			{	
				dobj.TransactionStart();	

				// delete from table file that references property from tenanacy or property module
				dobj.TableDataDelete("SellingFee"		,"SellingDetailId",	new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("PropertyId", m_EntityPKColValue), this);
				dobj.TableDataDelete("Valuation"		,"ValuationId",		new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("PropertyId", m_EntityPKColValue), this);

				// delete from main table
				dobj.TableDataDelete(m_EntityTableName, m_EntityPKColName, new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("PropertyId", m_EntityPKColValue), this);

				// end and deleted , entity is removed but entity form remains open to add another entity of the same type
				dobj.TransactionCommit();
				didDelete = true;
			
			}
			catch (Exception ex)
			{
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				dobj.TransactionRollBack();

                System.Windows.Forms.MessageBox.Show(this,
                    ex.Message,
                    AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop
                    );
			}

			// refresh grids anyway
			EntityDataLoadGridFee();
			// Both grids are reloaded whether or not the delete succeeded; the UI state switches
			// to "no entity" only when it did.
			EntityDataLoadGridValuation();

			// set different AddEditForm UI state
			if(didDelete == true)EntityUIChangeState(this, false);
			
			return didDelete;
		}
		/// <summary>
		/// The split is set first, even for a new entity. An empty key returns at once, leaving
		/// m_EntityData, the grids and the bindings untouched.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// notify it did load
			UCEntityPropertySale_Resize(null, null);

			// new entity no point wasting resources
			if(primaryKeyValue.Length==0)return;

			m_EntityPKColValue = primaryKeyValue;
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dobj = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();				

			// load
			DataTable dt =
				dobj.TableDataLoad("Selling",
				new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("PropertyId", m_EntityPKColValue),true);

			// init data
			m_EntityData = new DataSet();
			// A fresh DataSet replaces the previous one, so binding has to follow this step, or
			// the controls would stay bound to the old data.
			m_EntityData.Tables.Add(dt);
			
			//---------------------------load grid one and two------------------
			EntityDataLoadGridFee();
			EntityDataLoadGridValuation();

			// controls Binding Manager
			BindControlsToData();

			// set different AddEditForm UI state
			EntityUIChangeState(this, true);
		}
		/// <summary>
		/// The inner join to SellingFeeDesc means a fee whose SellingFeeDescId has no matching
		/// description never appears in the grid or in the total.
		/// </summary>
		private void EntityDataLoadGridFee()
		{
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dobj = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

			DataTable dtLoadGrid= 
				dobj.TableDataLoadFreeSQL(
				(@"
	select
		SellingFee.Cost,
		SellingFee.PropertyId,
		SellingFee.SellingFeeId,
		SellingFee.DatePaid,
		SellingFee.SellingFeeDescId,
		SellingFee.Notes,
		SellingFeeDesc.Description
	from
		SellingFee,
		SellingFeeDesc
	where
		SellingFee.PropertyId		= @PARAM_1
	and SellingFee.SellingFeeDescId	= SellingFeeDesc.SellingFeeDescId
	"),
				"SellingFee",
				new System.Collections.ArrayList(new string[]{ this.m_EntityPKColValue }));

			// init grid with data
			FillGridWithData(this.gridControlFee, dtLoadGrid, true);

			// disable buttons
			this.simpleButtonFeeEdit.Enabled	= dtLoadGrid.Rows.Count == 0 ? false:true;
			// Edit and delete are enabled only when at least one fee row exists.
			this.simpleButtonFeeDelete.Enabled	= dtLoadGrid.Rows.Count == 0 ? false:true; ;

			// calc total eache time
			decimal decTotal				= 0;
			if(dtLoadGrid!=null)
			{
				try
				{
					// Sums Cost across all rows; for example, costs of 120.50 and 79.50 give
					// 200.00. A value that cannot be cast to decimal, such as DBNull, stops the
					// loop and keeps the sum reached so far.
					for(int i=0;i<dtLoadGrid.Rows.Count;i++)
					{
						decTotal	+= (decimal)dtLoadGrid.Rows[i]["Cost"];
					}
				}
				catch{}
			}
			// The total is written even when there are no rows, so an empty fee list shows 0.
			this.spinEditTotal.EditValue		=decTotal;
		}
		/// <summary>
		/// ContactName comes from a correlated subquery, so a valuation with no matching contact
		/// still appears, with a null name.
		/// </summary>
		private void EntityDataLoadGridValuation()
		{
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dobj = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

			DataTable dtLoadGrid= 
				dobj.TableDataLoadFreeSQL(
				
				(@"
	select
		Valuation.* ,
		(select ContactName from Contact where Valuation.ContactId = Contact.ContactId) as ContactName
	from
		Valuation
	where
		Valuation.PropertyId = @PARAM_1
	"),
				"Valuation",
				new System.Collections.ArrayList(new string[]{ this.m_EntityPKColValue }));

			// init grid with data
			FillGridWithData(this.gridControlVal, dtLoadGrid,true);

			// disable buttons
			this.simpleButton2.Enabled		= dtLoadGrid.Rows.Count == 0?false:true;
			// Edit and delete follow the row count; the add button is not changed here.
			this.simpleButton1.Enabled		= dtLoadGrid.Rows.Count == 0?false:true;
		}
		#endregion

		/// <summary>
		/// The base decoration runs first. Each grid then gets the column set for its own table,
		/// and the contact lookup is bound to the Contact table by ContactId, showing ContactName,
		/// with FName, LName and Tel passed as the extra-column list.
		/// </summary>
		public override void DecorateLayout()
		{
			base.DecorateLayout();

			// Decorate the grid
			AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControlFee,"SellingFee",false);
			AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControlVal,"Valuation",false);

			// LookUps
			UILookUpSelectorContactID.EntityCanEditEntries = true;

			UILookUpSelectorContactID.BindLookUpToDataTable(
				"Contact",
				"ContactId",
				"ContactId",
				"ContactName",
				null,
				new System.Collections.ArrayList(new string[]{"FName","LName","Tel"}));

			// fixing this in here because will get empty if user didn't click any records, 
			// and since the layout is done after the control Resize event, 
			// the entire layout has problems
			UCEntityPropertySale_Resize(null, null);
		}

		#region "Event Handling Generated"

		/// <summary>
		/// The sender is cast with as, and its Tag picks the action. A Tag outside the three known
		/// values throws, so a layout change to a Tag must be matched in this switch.
		/// </summary>
		private void EventHandlerButtonFee(object sender, System.EventArgs e)
        {
			DevExpress.XtraEditors.SimpleButton btn	= sender as DevExpress.XtraEditors.SimpleButton;
			if(btn.Tag == null) return;

			switch(btn.Tag.ToString())
			{
				case "1047":
					ShowSellingFeeForm("");
					break;
				case "1048":
					// GetEntityColumnValue reads SellingFeeId from the grid's selected row; that
					// id becomes the dialog's primary key.
					ShowSellingFeeForm(GetEntityColumnValue(this.gridControlFee, "SellingFeeId"));
					break;
				case "1049":
					EntityDataDeleteGridRow(this.gridControlFee, "SellingFeeId", AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("SellingFee").resourceText);
					// Reloading after the delete refreshes the rows, the button states and the
					// total together.
					EntityDataLoadGridFee();
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
        }
		/// <summary>
		/// The property key is passed as the foreign key, and strPKey is passed unchanged as the
		/// primary key. The dialog is modal over the main form and is disposed as soon as it
		/// closes; the grid is then reloaded whatever the dialog's result.
		/// </summary>
		private void ShowSellingFeeForm(string strPKey)
		{
			// create it
			FormBaseEntity fAdd;
			fAdd= new ZalmeRel.ALVORIAEntityForms.FormEntityPropertySellingFee();
			fAdd.EntityForeignKeyValue	= this.m_EntityPKColValue;			
			fAdd.EntityPrimaryKeyValue	= strPKey;
	
			fAdd.ShowDialog(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm);
			// hard dispose needed- clean up made in edit form
			fAdd.Dispose();fAdd = null;

			// refresh grid
			EntityDataLoadGridFee();
		}
		/// <summary>
		/// Same sequence as ShowSellingFeeForm, but for the valuation form and grid.
		/// </summary>
		private void ShowSellingValuationForm(string strPKey)
		{
			// create it
			FormBaseEntity fAdd;
			fAdd= new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyValuation();
			fAdd.EntityForeignKeyValue	= this.m_EntityPKColValue;			
			fAdd.EntityPrimaryKeyValue	= strPKey;
			
			fAdd.ShowDialog(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm);
			// hard dispose needed- clean up made in edit form
			fAdd.Dispose();fAdd = null;

			// refresh grid
			EntityDataLoadGridValuation();
		}


		/// <summary>
		/// Mirrors EventHandlerButtonFee, using the valuation grid, its ValuationId column and its
		/// reload method.
		/// </summary>
		private void EventHandlerButtonValuation(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton btn	= sender as DevExpress.XtraEditors.SimpleButton;
			if(btn.Tag == null) return;

			switch(btn.Tag.ToString())
			{
				case "1047":
					ShowSellingValuationForm("");
					break;
				case "1048":
					ShowSellingValuationForm(GetEntityColumnValue(this.gridControlVal, "ValuationId"));
					break;
				case "1049":
					EntityDataDeleteGridRow(this.gridControlVal, "ValuationId", AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("Valuation").resourceText);
					EntityDataLoadGridValuation();
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		#region "Custom Event Handling"
		/// <summary>
		/// A double-click opens the fee editor only when TestForValidClick accepts the event args.
		/// </summary>
		private void gridControlFee_DoubleClick(object sender, System.EventArgs e)
		{
			if(TestForValidClick(e)==true)
			{
				ShowSellingFeeForm(GetEntityColumnValue(this.gridControlFee, "SellingFeeId"));
			}
		}
		private void gridControlVal_DoubleClick(object sender, System.EventArgs e)
		{
			if(TestForValidClick(e)==true)
			{
				this.ShowSellingValuationForm(GetEntityColumnValue(this.gridControlVal, "ValuationId"));
			}
		}
		/// <summary>
		/// Gives the fee group half of panel1's height by integer division; at the designed height
		/// of 383 it gets 191. The valuation group is docked Fill, so it takes the rest.
		/// </summary>
		private void UCEntityPropertySale_Resize(object sender, EventArgs e)
		{
			this.UIGroupBox2.Height = this.panel1.Height/2;
		}
		/// <summary>
		/// Pressing Return in the grid opens the selected valuation, just as the edit button does.
		/// </summary>
		private void gridControlVal_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.ShowSellingValuationForm(GetEntityColumnValue(this.gridControlVal, "ValuationId"));
			}
		}

		private void gridControlFee_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				ShowSellingFeeForm(GetEntityColumnValue(this.gridControlFee, "SellingFeeId"));
			}
		}

		#endregion

		/// <summary>
		/// The confirmation text is resource "5117", and answering No leaves the row unchanged. Any
		/// exception is caught, the transaction is rolled back and no message is shown. Values
		/// already assigned to the in-memory row are not reset by the rollback.
		/// </summary>
		private void simpleButton4_Click(object sender, System.EventArgs e)
		{
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dobj = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

			try
			{
                if (MessageBox.Show(this, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5117").resourceText, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)return;

				this.m_EntityData.Tables[m_EntityTableName].Rows[0]["DateSold"]		= System.DBNull.Value;
				this.m_EntityData.Tables[m_EntityTableName].Rows[0]["SellingPrice"]	= 0;
				dobj.TransactionStart();
				dobj.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				dobj.TransactionCommit();
			}
			catch {dobj.TransactionRollBack();}
		}

		#endregion

	}
}

/*
 * Edits one PropertyDetail record keyed by PropertyId. It shows a ground-rent section (freehold or
 * leasehold, amount, contact) and grids of the property's Rate, Insurance and
 * PropertyDetailPayment rows. EntityDataLoad reads the detail row into m_EntityData, fills the
 * three grids, sets the rent controls from the FreeHold flag and binds the controls, while
 * EntityDataSave writes that table back in one transaction. Each grid has new, edit and delete
 * buttons told apart by Tag, and a check box choosing all rows or only the current tax year,
 * remembered in the session. Grid rows are edited in modal forms given the property key, then the
 * grid is reloaded.
 */
namespace ZalmeRel.ALVORIAEntityControls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	using AlteRix.ALVORIAUtils;
	using AlteRix.PTMUtils.PTMUtilsCommon;
	using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
	using AlteRix.PTMUtils.PTMUtilsGUI;
	using AlteRix.ALVORIAEntity;
	using ZalmeRel.ALVORIAEntityForms;
	


/// <summary>
/// Relies on UCEntityBase for m_EntityData, the key fields and helpers such as FillGridWithData,
/// SetControlAsReadOnly and EntityDataDeleteGridRow; this class adds the property-specific queries
/// and event wiring.
/// </summary>
public class UCEntityPropertyRentRateInsurance : UCEntityBase
{
	#region member variables
		/// <summary>
		/// Resource ids whose texts fill comboBoxEdit1 in this order, so index 0 means freehold and
		/// index 1 leasehold; ManageRentType and comboBoxEdit1_SelectedIndexChanged both depend on
		/// that order.
		/// </summary>
		private const string ITEM_FREEHOLD				= "1110";
		private const string ITEM_LEASEHOLD				= "1111";
		
		#region design-time declared variables
		
		private AlteRix.PTMUI.UILookUpSelectorEx	uiLookUpSelectorCont;
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox3;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel3;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl gridControlRates;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonREd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRAd;
		private DevExpress.XtraEditors.CheckEdit checkEditRates;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox4;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private System.Windows.Forms.Panel panel5;
		private DevExpress.XtraEditors.CheckEdit checkEdit2;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		private DevExpress.XtraEditors.SimpleButton simpleButton6;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private System.Windows.Forms.Panel panel6;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private DevExpress.XtraGrid.GridControl gridControlIns;
		private System.Windows.Forms.Panel panel4;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private System.ComponentModel.Container components = null;
		#endregion design-time declared variables
		#endregion member variables


		public UCEntityPropertyRentRateInsurance()
		{
			InitializeComponent();

			// Table and key column that EntityDataLoad queries and EntityDataSave writes back; the
			// value of this key also filters the Rate, Insurance and payment queries.
			m_EntityPKColName	= "PropertyId";
			m_EntityTableName	= "PropertyDetail";
		}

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
		/// Designer layout: the rent group and rates grid share the top panel, with the payments
		/// group at bottom left and insurance at bottom right. Button Tags 1047, 1048 and 1049 are
		/// the values the three button handlers switch on, so changing them here alone makes those
		/// handlers throw.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlRates = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3 = new System.Windows.Forms.Panel();
			this.checkEditRates = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonRAd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonREd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonRDel = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.uiLookUpSelectorCont = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label2 = new System.Windows.Forms.Label();
			this.uiGroupBox4 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel5 = new System.Windows.Forms.Panel();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
			this.panel6 = new System.Windows.Forms.Panel();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlIns = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel4 = new System.Windows.Forms.Panel();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlRates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditRates.Properties)).BeginInit();
			this.uiButtonBar2.SuspendLayout();
			this.uiGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			this.uiGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			this.uiButtonBar3.SuspendLayout();
			this.panel6.SuspendLayout();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlIns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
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
			// panel1
			// 
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.uiGroupBox3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(5, 5);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.panel1.Size = new System.Drawing.Size(737, 183);
			this.panel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.uiGroupBox2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(312, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.panel2.Size = new System.Drawing.Size(425, 178);
			this.panel2.TabIndex = 0;
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.gridControlRates);
			this.uiGroupBox2.Controls.Add(this.panel3);
			this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox2.Location = new System.Drawing.Point(5, 0);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Padding = new System.Windows.Forms.Padding(8, 17, 1, 1);
			this.uiGroupBox2.Size = new System.Drawing.Size(420, 178);
			this.uiGroupBox2.TabIndex = 0;
			this.uiGroupBox2.Tag = "1108";
			// 
			// gridControlRates
			// 
			this.gridControlRates.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlRates.EmbeddedNavigator
			// 
			this.gridControlRates.EmbeddedNavigator.Name = "";
			this.gridControlRates.Location = new System.Drawing.Point(8, 17);
			this.gridControlRates.MainView = this.gridView1;
			this.gridControlRates.Name = "gridControlRates";
			this.gridControlRates.Size = new System.Drawing.Size(311, 160);
			this.gridControlRates.TabIndex = 1;
			this.gridControlRates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																											 this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControlRates;
			this.gridView1.Name = "gridView1";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.checkEditRates);
			this.panel3.Controls.Add(this.uiButtonBar2);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(319, 17);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(100, 160);
			this.panel3.TabIndex = 2;
			// 
			// checkEditRates
			// 
			this.checkEditRates.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEditRates.Location = new System.Drawing.Point(0, 70);
			this.checkEditRates.Name = "checkEditRates";
			this.checkEditRates.Properties.Caption = "1089";
			this.checkEditRates.Size = new System.Drawing.Size(100, 19);
			this.checkEditRates.StyleController = this.styleControllerCheckBox;
			this.checkEditRates.TabIndex = 0;
			this.checkEditRates.Tag = "1089";
			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(this.simpleButtonRAd);
			this.uiButtonBar2.Controls.Add(this.simpleButtonREd);
			this.uiButtonBar2.Controls.Add(this.simpleButtonRDel);
			this.uiButtonBar2.ControlsAreHoriznontal = false;
			this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar2.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar2.Name = "uiButtonBar2";
			this.uiButtonBar2.PaddingOffsetHorizontal = 8;
			this.uiButtonBar2.PaddingOffsetVertical = 5;
			this.uiButtonBar2.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar2.TabIndex = 1;
			// 
			// simpleButtonRAd
			// 
			this.simpleButtonRAd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRAd.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonRAd.Name = "simpleButtonRAd";
			this.simpleButtonRAd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonRAd.StyleController = this.styleControllerButton;
			this.simpleButtonRAd.TabIndex = 6;
			this.simpleButtonRAd.Tag = "1047";
			this.simpleButtonRAd.Text = "1047";
			// 
			// simpleButtonREd
			// 
			this.simpleButtonREd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonREd.Location = new System.Drawing.Point(12, 25);
			this.simpleButtonREd.Name = "simpleButtonREd";
			this.simpleButtonREd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonREd.StyleController = this.styleControllerButton;
			this.simpleButtonREd.TabIndex = 7;
			this.simpleButtonREd.Tag = "1048";
			this.simpleButtonREd.Text = "1048";
			// 
			// simpleButtonRDel
			// 
			this.simpleButtonRDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRDel.Location = new System.Drawing.Point(12, 50);
			this.simpleButtonRDel.Name = "simpleButtonRDel";
			this.simpleButtonRDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonRDel.StyleController = this.styleControllerButton;
			this.simpleButtonRDel.TabIndex = 8;
			this.simpleButtonRDel.Tag = "1049";
			this.simpleButtonRDel.Text = "1049";
			// 
			// uiGroupBox3
			// 
			this.uiGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox3.Controls.Add(this.comboBoxEdit1);
			this.uiGroupBox3.Controls.Add(this.label1);
			this.uiGroupBox3.Controls.Add(this.label7);
			this.uiGroupBox3.Controls.Add(this.spinEdit3);
			this.uiGroupBox3.Controls.Add(this.uiLookUpSelectorCont);
			this.uiGroupBox3.Controls.Add(this.label2);
			this.uiGroupBox3.Dock = System.Windows.Forms.DockStyle.Left;
			this.uiGroupBox3.Location = new System.Drawing.Point(0, 0);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.Padding = new System.Windows.Forms.Padding(8, 17, 1, 1);
			this.uiGroupBox3.Size = new System.Drawing.Size(312, 178);
			this.uiGroupBox3.TabIndex = 1;
			this.uiGroupBox3.Tag = "1107";
			// 
			// comboBoxEdit1
			// 
			this.comboBoxEdit1.EditValue = "1106";
			this.comboBoxEdit1.Location = new System.Drawing.Point(10, 36);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.AutoHeight = false;
			this.comboBoxEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit1.Size = new System.Drawing.Size(120, 21);
			this.comboBoxEdit1.StyleController = this.styleControllerInputText;
			this.comboBoxEdit1.TabIndex = 1;
			this.comboBoxEdit1.Tag = "1106";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 13);
			this.label1.TabIndex = 0;
			this.label1.Tag = "1106";
			this.label1.Text = "1106";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(7, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(134, 13);
			this.label7.TabIndex = 2;
			this.label7.Tag = "PropertyDetail.GroundRent";
			this.label7.Text = "PropertyDetail.GroundRent";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = new System.Decimal(new int[] {
																																							0,
																																							0,
																																							0,
																																							0});
			this.spinEdit3.Location = new System.Drawing.Point(10, 81);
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
			this.spinEdit3.TabIndex = 3;
			this.spinEdit3.Tag = "PropertyDetail.GroundRent";
			// 
			// uiLookUpSelectorCont
			// 
			this.uiLookUpSelectorCont.EditValue = null;
			this.uiLookUpSelectorCont.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorCont.Location = new System.Drawing.Point(10, 126);
			this.uiLookUpSelectorCont.Name = "uiLookUpSelectorCont";
			this.uiLookUpSelectorCont.Size = new System.Drawing.Size(277, 21);
			this.uiLookUpSelectorCont.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorCont.TabIndex = 6;
			this.uiLookUpSelectorCont.Tag = "PropertyDetail.GroundRentContactId";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 109);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(180, 13);
			this.label2.TabIndex = 6;
			this.label2.Tag = "PropertyDetail.GroundRentContactId";
			this.label2.Text = "PropertyDetail.GroundRentContactId";
			// 
			// uiGroupBox4
			// 
			this.uiGroupBox4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox4.Controls.Add(this.gridControl1);
			this.uiGroupBox4.Controls.Add(this.panel5);
			this.uiGroupBox4.Dock = System.Windows.Forms.DockStyle.Left;
			this.uiGroupBox4.Location = new System.Drawing.Point(5, 188);
			this.uiGroupBox4.Name = "uiGroupBox4";
			this.uiGroupBox4.Padding = new System.Windows.Forms.Padding(8, 17, 1, 1);
			this.uiGroupBox4.Size = new System.Drawing.Size(312, 247);
			this.uiGroupBox4.TabIndex = 4;
			this.uiGroupBox4.Tag = "1141";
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
			this.gridControl1.Size = new System.Drawing.Size(203, 229);
			this.gridControl1.TabIndex = 1;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										this.gridView3});
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this.gridControl1;
			this.gridView3.Name = "gridView3";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.checkEdit2);
			this.panel5.Controls.Add(this.uiButtonBar3);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel5.Location = new System.Drawing.Point(211, 17);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(100, 229);
			this.panel5.TabIndex = 2;
			// 
			// checkEdit2
			// 
			this.checkEdit2.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEdit2.Location = new System.Drawing.Point(0, 70);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = "1089";
			this.checkEdit2.Size = new System.Drawing.Size(100, 19);
			this.checkEdit2.StyleController = this.styleControllerCheckBox;
			this.checkEdit2.TabIndex = 0;
			this.checkEdit2.Tag = "1089";
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButton4);
			this.uiButtonBar3.Controls.Add(this.simpleButton5);
			this.uiButtonBar3.Controls.Add(this.simpleButton6);
			this.uiButtonBar3.ControlsAreHoriznontal = false;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar3.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar3.TabIndex = 1;
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton4.Location = new System.Drawing.Point(12, 0);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(76, 20);
			this.simpleButton4.StyleController = this.styleControllerButton;
			this.simpleButton4.TabIndex = 0;
			this.simpleButton4.Tag = "1047";
			this.simpleButton4.Text = "1047";
			// 
			// simpleButton5
			// 
			this.simpleButton5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton5.Location = new System.Drawing.Point(12, 25);
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size(76, 20);
			this.simpleButton5.StyleController = this.styleControllerButton;
			this.simpleButton5.TabIndex = 1;
			this.simpleButton5.Tag = "1048";
			this.simpleButton5.Text = "1048";
			// 
			// simpleButton6
			// 
			this.simpleButton6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton6.Location = new System.Drawing.Point(12, 50);
			this.simpleButton6.Name = "simpleButton6";
			this.simpleButton6.Size = new System.Drawing.Size(76, 20);
			this.simpleButton6.StyleController = this.styleControllerButton;
			this.simpleButton6.TabIndex = 2;
			this.simpleButton6.Tag = "1049";
			this.simpleButton6.Text = "1049";
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.uiGroupBox1);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(317, 188);
			this.panel6.Name = "panel6";
			this.panel6.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.panel6.Size = new System.Drawing.Size(425, 247);
			this.panel6.TabIndex = 5;
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.gridControlIns);
			this.uiGroupBox1.Controls.Add(this.panel4);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 0);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Padding = new System.Windows.Forms.Padding(8, 17, 1, 1);
			this.uiGroupBox1.Size = new System.Drawing.Size(420, 247);
			this.uiGroupBox1.TabIndex = 1;
			this.uiGroupBox1.Tag = "1109";
			// 
			// gridControlIns
			// 
			this.gridControlIns.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlIns.EmbeddedNavigator
			// 
			this.gridControlIns.EmbeddedNavigator.Name = "";
			this.gridControlIns.Location = new System.Drawing.Point(8, 17);
			this.gridControlIns.MainView = this.gridView2;
			this.gridControlIns.Name = "gridControlIns";
			this.gridControlIns.Size = new System.Drawing.Size(311, 229);
			this.gridControlIns.TabIndex = 1;
			this.gridControlIns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										   this.gridView2});
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlIns;
			this.gridView2.Name = "gridView2";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.checkEdit1);
			this.panel4.Controls.Add(this.uiButtonBar1);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel4.Location = new System.Drawing.Point(319, 17);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(100, 229);
			this.panel4.TabIndex = 2;
			// 
			// checkEdit1
			// 
			this.checkEdit1.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEdit1.Location = new System.Drawing.Point(0, 70);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "1089";
			this.checkEdit1.Size = new System.Drawing.Size(100, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 0;
			this.checkEdit1.Tag = "1089";
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButton3);
			this.uiButtonBar1.Controls.Add(this.simpleButton2);
			this.uiButtonBar1.Controls.Add(this.simpleButton1);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar1.TabIndex = 1;
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton3.Location = new System.Drawing.Point(12, 0);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(76, 20);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 0;
			this.simpleButton3.Tag = "1047";
			this.simpleButton3.Text = "1047";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(12, 25);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 20);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 1;
			this.simpleButton2.Tag = "1048";
			this.simpleButton2.Text = "1048";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(12, 50);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(76, 20);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 2;
			this.simpleButton1.Tag = "1049";
			this.simpleButton1.Text = "1049";
			// 
			// UCEntityPropertyRentRateInsurance
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.uiGroupBox4);
			this.Controls.Add(this.panel1);
			this.Name = "UCEntityPropertyRentRateInsurance";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(747, 440);
			this.Load += new System.EventHandler(this.UCEntityRentRateInsurance_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.uiGroupBox2.ResumeLayout(false);
			this.uiGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlRates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditRates.Properties)).EndInit();
			this.uiButtonBar2.ResumeLayout(false);
			this.uiGroupBox3.ResumeLayout(false);
			this.uiGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			this.uiGroupBox4.ResumeLayout(false);
			this.uiGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			this.uiButtonBar3.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlIns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Wires all grid, button and check box handlers when the control loads; the three buttons
		/// of each grid share one method that dispatches on the button's Tag.
		/// </summary>
		private void UCEntityRentRateInsurance_Load(object sender, System.EventArgs e)
		{
			gridControlRates.DoubleClick	+= new EventHandler(gridControlRates_DoubleClick);
			gridControlRates.KeyUp			+= new KeyEventHandler(gridControlRates_KeyUp);

			gridControlIns.DoubleClick		+= new EventHandler(gridControlIns_DoubleClick);
			gridControlIns.KeyUp			+= new KeyEventHandler(gridControlIns_KeyUp);

			gridControl1.DoubleClick		+= new EventHandler(gridControl1_DoubleClick);
			gridControl1.KeyUp				+= new KeyEventHandler(gridControl1_KeyUp);


			simpleButtonRAd.Click			+= new EventHandler(EventHandlerRatesButton);
			simpleButtonRDel.Click			+= new EventHandler(EventHandlerRatesButton);
			simpleButtonREd.Click			+= new EventHandler(EventHandlerRatesButton);

			simpleButton1.Click				+= new EventHandler(EventHandlerInsButton);
			simpleButton2.Click				+= new EventHandler(EventHandlerInsButton);
			simpleButton3.Click				+= new EventHandler(EventHandlerInsButton);

			simpleButton4.Click				+= new EventHandler(EventHandlerPayButton);
			simpleButton5.Click				+= new EventHandler(EventHandlerPayButton);
			simpleButton6.Click				+= new EventHandler(EventHandlerPayButton);

			checkEdit1.CheckedChanged		+= new EventHandler(checkEdit1_CheckedChanged);
			checkEdit2.CheckedChanged		+= new EventHandler(checkEdit2_CheckedChanged);
			checkEditRates.CheckedChanged	+= new EventHandler(checkEditRates_CheckedChanged);


			// HideTextEditor makes the combo pick-only, so the selection can only be one of the
			// two items added below.
			comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

			comboBoxEdit1.Properties.Items.Clear();

			comboBoxEdit1.Properties.Items.Add(PTMGUIDecorator.Instance.GetResourceDef(ITEM_FREEHOLD).resourceText);
			comboBoxEdit1.Properties.Items.Add(PTMGUIDecorator.Instance.GetResourceDef(ITEM_LEASEHOLD).resourceText);

			comboBoxEdit1.SelectedIndexChanged += new EventHandler(comboBoxEdit1_SelectedIndexChanged);


			// Limits the ground-rent amount to the range minus 999,999,999 to 999,999,999.
			SpinMaxMinValue(spinEdit3, -999999999, 999999999, true);
		}

		/// <summary>
		/// Returns true only when form validation passes and the save commits; any exception is
		/// logged with the table's data, rolled back and shown to the user, and false is returned.
		/// </summary>
		public override bool EntityDataSave()
		{
			bool	bRet			= false;
			PTMDBAccess dBase		= new PTMDBAccess();

			// A validation failure returns false before any transaction is opened.
			if(!PerformFormLevelValidation())
			{
				return bRet;
			}

			try
			{
				dBase.TransactionStart();
				
				// The key is read back from the first committed row so m_EntityPKColValue holds
				// the saved record's key, which the child forms receive as their foreign key.
				DataTable dtCommitted	= dBase.TableDataSave(m_EntityData.Tables[m_EntityTableName],
																m_EntityPKColName,
																this);
				m_EntityPKColValue		= dtCommitted.Rows[0][m_EntityPKColName].ToString();

				dBase.TransactionCommit();
				bRet = true;
			}
			catch(Exception exc)
			{
				PTMCSession.LogEventToFile(exc, m_EntityData.Tables[m_EntityTableName]);
				dBase.TransactionRollBack();
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return bRet;			
		}

		/// <summary>
		/// Always reports success and performs no database work.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			// An empty key returns at once and leaves the control as it was.
			if(primaryKeyValue.Length == 0)
			{
				return;
			}

			// Restores each grid's all-rows choice from the session keys that the CheckedChanged
			// handlers write.
			checkEdit1.Checked		= PTMCSession.GetCheckBoxChecked("checkEdit15");
			checkEdit2.Checked		= PTMCSession.GetCheckBoxChecked("checkEdit25");
			checkEditRates.Checked	= PTMCSession.GetCheckBoxChecked("checkEditRates5");


			m_EntityPKColValue	= primaryKeyValue;

			PTMDBAccess dBase	= new PTMDBAccess();
			DataTable dt		= dBase.TableDataLoad(
				m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

			// A fresh DataSet replaces any previous one, so nothing from an earlier property stays
			// in m_EntityData.
			m_EntityData		= new DataSet();
			this.m_EntityData.Tables.Add(dt);


			// Each loader queries by m_EntityPKColValue, so the key must be set above before these
			// calls.
			EntityDataLoadRates	(checkEditRates.Checked);
			EntityDataLoadIns	(checkEdit1.Checked);
			EntityDataLoadRRIPayments(checkEdit2.Checked);


			ManageRentType();

			BindControlsToData();
			this.EntityUIChangeState(this, true);
		}

		#region helper drawing code
		/// <summary>
		/// Brings the rent controls in line with the FreeHold column of the single detail row.
		/// Freehold locks the ground-rent editor and shows 0; leasehold unlocks it and shows the
		/// stored GroundRent, keeping the editor's current value when that column is DBNull. Any
		/// exception, such as an empty table or a null FreeHold that cannot be cast to bool, is
		/// swallowed and the controls stay as they were.
		/// </summary>
		private void ManageRentType()
		{
			try
			{
				if((bool)m_EntityData.Tables[m_EntityTableName].Rows[0]["FreeHold"])
				{
					SetControlAsReadOnly(spinEdit3, true, false);
					spinEdit3.EditValue = 0;
					// A change of index raises comboBoxEdit1_SelectedIndexChanged, which writes
					// the same FreeHold value back and calls this method again; that call finds
					// the index already matching, so it goes no further.
					comboBoxEdit1.SelectedIndex = 0;
				}
				else
				{
					SetControlAsReadOnly(spinEdit3, false, false);
					object obj	= m_EntityData.Tables[m_EntityTableName].Rows[0]["GroundRent"];
					if(obj != System.DBNull.Value)
					{
						spinEdit3.EditValue				= (decimal)obj;
					}

					comboBoxEdit1.SelectedIndex = 1;
				}
			}
			catch
			{
			}
		}
		private void EntityDataLoadRRIPayments(bool bLoadAll)
		{
			string strSQL				= "";
			ArrayList parameters		= new ArrayList(new object[]{m_EntityPKColValue});

			if(bLoadAll)
			{
				strSQL		= @"
	select
		*
	from
		PropertyDetailPayment
	where
		PropertyDetailPayment.PDPPropertyId		= @PARAM_1
	order by
		PropertyDetailPayment.PDPDate
	";
			}
			else
			{										   
				strSQL		= @"
	select
		*
	from
		PropertyDetailPayment
	where
		PropertyDetailPayment.PDPPropertyId		= @PARAM_1
	and PropertyDetailPayment.PDPDate			>= @PARAM_2
	and PropertyDetailPayment.PDPDate			<= @PARAM_3
	order by
		PropertyDetailPayment.PDPDate
	";

				parameters.AddRange(new object[]
										{
											PTMCSession.SessionInstance.CurrentTaxYearDateStart,
											PTMCSession.SessionInstance.CurrentTaxYearDateEnd
										});
			}

			PTMDBAccess dBase	= new PTMDBAccess();
			DataTable dt		= dBase.TableDataLoadFreeSQL(strSQL, "PropertyDetailPayment", parameters);

			// Edit and delete act on an existing row, so they are disabled when the list is empty,
			// while the new button stays enabled.
			simpleButton5.Enabled = !(dt.Rows.Count == 0);
			simpleButton6.Enabled = !(dt.Rows.Count == 0);
			
			
			FillGridWithData(gridControl1, dt, true);
		}

		/// <summary>
		/// Same pattern for insurance, joined to InsuranceType for its Description. The tax-year
		/// filter keeps any policy whose period overlaps the year, with ExpiryDate on or after the
		/// year start and StartDate on or before the year end, so a policy that began before the
		/// year but expires inside it is still listed.
		/// </summary>
		private void EntityDataLoadIns(bool bLoadAll)
		{
			string strSQL				= "";
			ArrayList parameters		= new ArrayList(new object[]{m_EntityPKColValue});

			if(bLoadAll)
			{
				strSQL		= @"
	select
		Insurance.*,
		InsuranceType.Description
	from
		Insurance,
		InsuranceType
	where
		Insurance.PropertyId		= @PARAM_1
	and Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
	order by
		Insurance.StartDate
	";
			}
			else
			{
				strSQL		= @"
	select
		Insurance.*,
		InsuranceType.Description
	from
		Insurance,
		InsuranceType
	where
		Insurance.PropertyId		=	@PARAM_1
	and Insurance.InsuranceTypeId	=	InsuranceType.InsuranceTypeId
	and Insurance.ExpiryDate		>=	@PARAM_2
	and Insurance.StartDate			<=	@PARAM_3
	order by
		Insurance.StartDate
	";

				parameters.AddRange(new object[]
										{
											PTMCSession.SessionInstance.CurrentTaxYearDateStart,
											PTMCSession.SessionInstance.CurrentTaxYearDateEnd
										});
			}

			PTMDBAccess dBase	= new PTMDBAccess();
			DataTable dt		= dBase.TableDataLoadFreeSQL(strSQL, "Insurance", parameters);

			// simpleButton2 edits and simpleButton1 deletes, so both are enabled only when rows
			// exist.
			simpleButton1.Enabled = !(dt.Rows.Count == 0);
			simpleButton2.Enabled = !(dt.Rows.Count == 0);
			
			FillGridWithData(gridControlIns, dt, true);
		}

		/// <summary>
		/// Same as the insurance loader but for Rate joined to RateType, selecting named columns;
		/// the overlap test uses DateStart and DateEnd, so a rate running from before the year to
		/// after it meets both conditions and is shown.
		/// </summary>
		private void EntityDataLoadRates(bool bLoadAll)
		{
			string strSQL				= "";
			ArrayList parameters		= new ArrayList(new object[]{m_EntityPKColValue});

			if(bLoadAll)
			{
				strSQL		= @"
	select
		Rate.Amount,
		Rate.Annual,
		Rate.ContactId,
		Rate.DateEnd,
		Rate.DateStart,
		Rate.Notes,
		Rate.PaidByTenant,
		Rate.PropertyId,
		Rate.RateId,
		Rate.Reference,
		RateType.Description
	from
		Rate,
		RateType
	where
		Rate.PropertyId = @PARAM_1
	and Rate.RateTypeId = RateType.RateTypeId
	order by
		Rate.DateStart
	";
			}
			else
			{
				strSQL		= @"
	select
		Rate.Amount,
		Rate.Annual,
		Rate.ContactId,
		Rate.DateEnd,
		Rate.DateStart,
		Rate.Notes,
		Rate.PaidByTenant,
		Rate.PropertyId,
		Rate.RateId,
		Rate.Reference,
		RateType.Description
	from
		Rate,
		RateType
	where
		Rate.PropertyId	=	@PARAM_1
	and Rate.RateTypeId	=	RateType.RateTypeId
	and Rate.DateEnd	>=	@PARAM_2
	and Rate.DateStart	<=	@PARAM_3
	order by
		Rate.DateStart
	";

				parameters.AddRange(new object[]
										{
											PTMCSession.SessionInstance.CurrentTaxYearDateStart,
											PTMCSession.SessionInstance.CurrentTaxYearDateEnd
										});
			}

			PTMDBAccess dBase	= new PTMDBAccess();
			DataTable dt		= dBase.TableDataLoadFreeSQL(strSQL, "Rate", parameters);

			simpleButtonREd.Enabled		= !(dt.Rows.Count == 0);
			simpleButtonRDel.Enabled	= !(dt.Rows.Count == 0);
			

			FillGridWithData(gridControlRates, dt, true);
		}
		#endregion helper drawing code


		#region over-ridden members
		/// <summary>
		/// Sets the column layout of each grid from its table name and binds the contact lookup to
		/// the Contact table by ContactId, passing ContactName and the FName, LName and Tel column
		/// list.
		/// </summary>
		public override void DecorateLayout()
		{
			// each control on panel that has a tag gets it's
			// text attribute fixed from the Language table
			base.DecorateLayout();

			// decorate grid tables
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(
				gridControlRates, "Rate", false);

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(
				gridControlIns, "Insurance", false);

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(
				gridControl1, "PropertyDetailPayment", false);



			// bind up and enable lookup combo boxes
			uiLookUpSelectorCont.EntityCanEditEntries = true;
			uiLookUpSelectorCont.BindLookUpToDataTable("Contact", "ContactId", "ContactId", "ContactName",
				null,
				new ArrayList(new object[]{"FName", "LName", "Tel"}));
		}
		#endregion over-ridden memebers


		#region toolbar actions
		/// <summary>
		/// Opens the rate form for the row's RateId, as read by GetEntityColumnValue, only for a
		/// double click that TestForValidClick accepts.
		/// </summary>
		private void gridControlRates_DoubleClick(object sender, System.EventArgs e)
		{
			// horrible code to stop double click event funnelling through to
			// toolbar code (assume this is the best anyway)
			if(!TestForValidClick(e))
			{
				return;
			}

			// show rate form with details
			ShowFormRates(GetEntityColumnValue(gridControlRates, "RateId"));
		}
		private void gridControlRates_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				// show rate form with details
				ShowFormRates(GetEntityColumnValue(gridControlRates, "RateId"));
			}
		}

		/// <summary>
		/// Shared by the three rates buttons. Tag 1047 opens an empty form for a new rate, 1048
		/// opens the selected rate, and 1049 deletes it through the base helper and reloads the
		/// grid with the current filter. A null Tag is ignored and any other Tag throws, so layout
		/// tags and these cases must change together.
		/// </summary>
		private void EventHandlerRatesButton(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton ctlSender = sender as DevExpress.XtraEditors.SimpleButton;
			if(ctlSender.Tag == null)
			{
				return;
			}
			
			switch (ctlSender.Tag.ToString())
			{
				case "1047":	// new
					ShowFormRates("");
					break;
				case "1048":	// edit
					ShowFormRates(GetEntityColumnValue(gridControlRates, "RateId"));
					break;
				case "1049":	// delete
					EntityDataDeleteGridRow(
						gridControlRates,
						"RateId",
						PTMGUIDecorator.Instance.GetResourceDef("Rate").resourceText);
					EntityDataLoadRates(checkEditRates.Checked);
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		/// <summary>
		/// Does nothing unless TestForExistingRecord passes, since a child rate takes the property
		/// key as its foreign key. An empty strPKValue opens the form for a new rate. The form is
		/// modal and disposed afterwards, and the grid is then reloaded so changes made in it
		/// appear.
		/// </summary>
		private void ShowFormRates(string strPKValue)
		{
			// test for parent saved
			if(!TestForExistingRecord())
			{
				return;
			}

			FormEntityPropertyRRIRate frmEdit	= new FormEntityPropertyRRIRate();
			frmEdit.EntityForeignKeyValue		= m_EntityPKColValue;
			frmEdit.EntityPrimaryKeyValue		= strPKValue;

			frmEdit.ShowDialog(PTMCSession.SessionInstance.MainForm);
			frmEdit.Dispose();
			frmEdit								= null;
			
			EntityDataLoadRates(checkEditRates.Checked);
		}

		/// <summary>
		/// Insurance counterpart of ShowFormRates; afterwards it reloads the insurance grid with
		/// checkEdit1's filter.
		/// </summary>
		private void ShowFormIns(string strPKValue)
		{
			// test for parent saved
			if(!TestForExistingRecord())
			{
				return;
			}

			FormEntityPropertyRRIIns frmEdit	= new FormEntityPropertyRRIIns();
			frmEdit.EntityForeignKeyValue		= m_EntityPKColValue;
			frmEdit.EntityPrimaryKeyValue		= strPKValue;

			frmEdit.ShowDialog(PTMCSession.SessionInstance.MainForm);
			frmEdit.Dispose();
			frmEdit								= null;
			
			EntityDataLoadIns(checkEdit1.Checked);
		}

		private void gridControlIns_DoubleClick(object sender, System.EventArgs e)
		{
			// horrible code to stop double click event funnelling through to
			// toolbar code (assume this is the best anyway)
			if(!TestForValidClick(e))
			{
				return;
			}

			// show insurance form with details
			ShowFormIns(GetEntityColumnValue(gridControlIns, "InsuranceId"));
		}
		private void gridControlIns_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				// show insurance form with details
				ShowFormIns(GetEntityColumnValue(gridControlIns, "InsuranceId"));
			}
		}

		/// <summary>
		/// Same tag dispatch as EventHandlerRatesButton, applied to the insurance grid and its
		/// InsuranceId key.
		/// </summary>
		private void EventHandlerInsButton(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton ctlSender = sender as DevExpress.XtraEditors.SimpleButton;
			if(ctlSender.Tag == null)
			{
				return;
			}
			
			switch (ctlSender.Tag.ToString())
			{
				case "1047":	// new
					ShowFormIns("");
					break;
				case "1048":	// edit
					ShowFormIns(GetEntityColumnValue(gridControlIns, "InsuranceId"));
					break;
				case "1049":	// delete
					EntityDataDeleteGridRow(
						gridControlIns,
						"InsuranceId",
						PTMGUIDecorator.Instance.GetResourceDef("Insurance").resourceText);
					EntityDataLoadIns(checkEdit1.Checked);
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		/// <summary>
		/// Reloads with the new filter and stores the choice under the session key that
		/// EntityDataLoad reads back.
		/// </summary>
		private void checkEdit1_CheckedChanged(object sender, System.EventArgs e)
		{
			EntityDataLoadIns(checkEdit1.Checked);
			PTMCSession.SetCheckBoxChecked("checkEdit15", checkEdit1.Checked);
		}

		private void checkEditRates_CheckedChanged(object sender, System.EventArgs e)
		{
			EntityDataLoadRates(checkEditRates.Checked);		
			PTMCSession.SetCheckBoxChecked("checkEditRates5", checkEditRates.Checked);
		}

		/// <summary>
		/// FreeHold is reset to false first and set true only for index 0, so index 1 (leasehold)
		/// and an index of -1 both leave it false.
		/// </summary>
		private void comboBoxEdit1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// flip the freehold flag to match the selection
			m_EntityData.Tables[m_EntityTableName].Rows[0]["FreeHold"]	= false;
			if(comboBoxEdit1.SelectedIndex == 0)
			{
				// freehold selected
				m_EntityData.Tables[m_EntityTableName].Rows[0]["FreeHold"]	= true;
			}

			// now fix the screen like we have just loaded the details
			ManageRentType();
		}

		private void checkEdit2_CheckedChanged(object sender, System.EventArgs e)
		{
			EntityDataLoadRRIPayments(checkEdit2.Checked);
			PTMCSession.SetCheckBoxChecked("checkEdit25", checkEdit2.Checked);
		}

		/// <summary>
		/// Payments version of the tag dispatch, keyed by PDPId on gridControl1 and reloading with
		/// checkEdit2's filter.
		/// </summary>
		private void EventHandlerPayButton(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton ctlSender = sender as DevExpress.XtraEditors.SimpleButton;
			if(ctlSender.Tag == null)
			{
				return;
			}
			
			switch (ctlSender.Tag.ToString())
			{
				case "1047":	// new
					ShowFormPropertyPayment("");
					break;
				case "1048":	// edit
					ShowFormPropertyPayment(GetEntityColumnValue(gridControl1, "PDPId"));
					break;
				case "1049":	// delete
					EntityDataDeleteGridRow(
						gridControl1,
						"PDPId",
						PTMGUIDecorator.Instance.GetResourceDef("PropertyDetailPayment").resourceText);
					EntityDataLoadRRIPayments(checkEdit2.Checked);
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}
		/// <summary>
		/// Same guard, modal edit and reload as ShowFormRates, applied to property payments.
		/// </summary>
		private void ShowFormPropertyPayment(string strPKValue)
		{
			// test for parent saved
			if(!TestForExistingRecord())
			{
				return;
			}

			FormEntityPropertyPayment frmEdit	= new FormEntityPropertyPayment();
			frmEdit.EntityForeignKeyValue		= m_EntityPKColValue;
			frmEdit.EntityPrimaryKeyValue		= strPKValue;

			frmEdit.ShowDialog(PTMCSession.SessionInstance.MainForm);
			frmEdit.Dispose();
			frmEdit								= null;
			
			EntityDataLoadRRIPayments(checkEdit2.Checked);
		}

		/// <summary>
		/// A double click or the Return key opens the payment row identified by PDPId.
		/// </summary>
		private void gridControl1_DoubleClick(object sender, System.EventArgs e)
		{
			ShowFormPropertyPayment(GetEntityColumnValue(gridControl1, "PDPId"));
		}
		private void gridControl1_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				ShowFormPropertyPayment(GetEntityColumnValue(gridControl1, "PDPId"));
			}
		}
		#endregion toolbar actions
}
}

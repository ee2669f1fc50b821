/*
 * Shows and edits one tenant record. The constructor names the "Tenant" table and its "TenantId"
 * key. EntityDataLoad reads three tables: the tenant row, the Address row that the tenant's
 * EmploymentAddressId points to, and the latest TenantHistory row joined to its property name. It
 * puts them into one DataSet and binds the controls, whose Tags use the same "Table.Column" names.
 * EntityDataSave needs a prior load, because it indexes row 0 of those tables. In one transaction
 * it saves the Address first and then the tenant row, which carries the new address key. The
 * history fields are made read-only in DecorateLayout and are never saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for UCEntityTenantMain.
	/// </summary>
	public class UCEntityTenantMain : AlteRix.ALVORIAEntity.UCEntityBase
	{
		private AlteRix.PTMUI.UIGroupBox UIGroupBox2;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;
		private DevExpress.XtraEditors.TextEdit textEdit10;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.TextEdit textEdit6;
		private DevExpress.XtraEditors.TextEdit textEdit5;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private DevExpress.XtraEditors.TextEdit textEdit4;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label20;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox3;
		private System.Windows.Forms.Label label18;
		private DevExpress.XtraEditors.TextEdit textEdit15;
		private System.Windows.Forms.Label label19;
		private DevExpress.XtraEditors.TextEdit textEdit16;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorCoutry;
		private System.Windows.Forms.Label label15;
		private DevExpress.XtraEditors.TextEdit textEdit7;
		private System.Windows.Forms.Label label14;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label9;
		private DevExpress.XtraEditors.TextEdit textEdit8;
		private System.Windows.Forms.Label label11;
		private DevExpress.XtraEditors.TextEdit textEdit9;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.TextEdit textEdit13;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox4;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label21;
		private DevExpress.XtraEditors.TextEdit xtextEdit17;
		private DevExpress.XtraEditors.DateEdit xdateEdit2;
		private DevExpress.XtraEditors.DateEdit xdateEdit1;
		private DevExpress.XtraEditors.SpinEdit xspinEdit1;
		private DevExpress.XtraEditors.SpinEdit xspinEdit3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
		private System.Windows.Forms.Label label22;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAppForm;
		private System.ComponentModel.Container components;

		public UCEntityTenantMain()
		{
			InitializeComponent();
			
			//define the PK and data table name to work on
			m_EntityPKColName	= "TenantId";
			m_EntityTableName	= "Tenant";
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.UIGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
			this.label8 = new System.Windows.Forms.Label();
			this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label10 = new System.Windows.Forms.Label();
			this.textEdit10 = new DevExpress.XtraEditors.TextEdit();
			this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
			this.label6 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.xtextEdit17 = new DevExpress.XtraEditors.TextEdit();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.xdateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.xdateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.xspinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.label21 = new System.Windows.Forms.Label();
			this.xspinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.uiGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.uiLookUpSelectorCoutry = new AlteRix.PTMUI.UILookUpSelector();
			this.label15 = new System.Windows.Forms.Label();
			this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
			this.label14 = new System.Windows.Forms.Label();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
			this.label11 = new System.Windows.Forms.Label();
			this.textEdit9 = new DevExpress.XtraEditors.TextEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.textEdit13 = new DevExpress.XtraEditors.TextEdit();
			this.label19 = new System.Windows.Forms.Label();
			this.textEdit16 = new DevExpress.XtraEditors.TextEdit();
			this.label18 = new System.Windows.Forms.Label();
			this.textEdit15 = new DevExpress.XtraEditors.TextEdit();
			this.uiGroupBox4 = new AlteRix.PTMUI.UIGroupBox();
			this.simpleButtonAppForm = new DevExpress.XtraEditors.SimpleButton();
			this.label7 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit17.Properties)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit2.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit1.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEdit3.Properties)).BeginInit();
			this.uiGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit13.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit16.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit15.Properties)).BeginInit();
			this.uiGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			this.SuspendLayout();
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
			// UIGroupBox2
			// 
			this.UIGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox2.Controls.Add(this.buttonEdit1);
			this.UIGroupBox2.Controls.Add(this.label4);
			this.UIGroupBox2.Controls.Add(this.textEdit4);
			this.UIGroupBox2.Controls.Add(this.label3);
			this.UIGroupBox2.Controls.Add(this.textEdit3);
			this.UIGroupBox2.Controls.Add(this.label5);
			this.UIGroupBox2.Controls.Add(this.textEdit5);
			this.UIGroupBox2.Controls.Add(this.label8);
			this.UIGroupBox2.Controls.Add(this.textEdit6);
			this.UIGroupBox2.Controls.Add(this.label1);
			this.UIGroupBox2.Controls.Add(this.textEdit1);
			this.UIGroupBox2.Controls.Add(this.label10);
			this.UIGroupBox2.Controls.Add(this.textEdit10);
			this.UIGroupBox2.Controls.Add(this.uiLookUpSelector1);
			this.UIGroupBox2.Controls.Add(this.label6);
			this.UIGroupBox2.Controls.Add(this.label22);
			this.UIGroupBox2.Location = new System.Drawing.Point(10, 10);
			this.UIGroupBox2.Name = "UIGroupBox2";
			this.UIGroupBox2.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
			this.UIGroupBox2.Size = new System.Drawing.Size(390, 155);
			this.UIGroupBox2.TabIndex = 0;
			this.UIGroupBox2.Tag = "1075";
			// 
			// buttonEdit1
			// 
			this.buttonEdit1.EditValue = "Tenant.ApplicationFormLink";
			this.buttonEdit1.Location = new System.Drawing.Point(135, 79);
			this.buttonEdit1.Name = "buttonEdit1";
			this.buttonEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton()});
			this.buttonEdit1.Properties.ReadOnly = true;
			this.buttonEdit1.Size = new System.Drawing.Size(247, 22);
			this.buttonEdit1.StyleController = this.styleControllerInputText;
			this.buttonEdit1.TabIndex = 21;
			this.buttonEdit1.Tag = "Tenant.ApplicationFormLink";
			this.buttonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(259, 109);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(69, 13);
			this.label4.TabIndex = 7;
			this.label4.Tag = "Tenant.Email";
			this.label4.Text = "Tenant.Email";
			// 
			// textEdit4
			// 
			this.textEdit4.EditValue = "Tenant.Email";
			this.textEdit4.Location = new System.Drawing.Point(262, 126);
			this.textEdit4.Name = "textEdit4";
			this.textEdit4.Properties.AutoHeight = false;
			this.textEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit4.Size = new System.Drawing.Size(120, 21);
			this.textEdit4.StyleController = this.styleControllerInputText;
			this.textEdit4.TabIndex = 7;
			this.textEdit4.Tag = "Tenant.Email";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(132, 109);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(75, 13);
			this.label3.TabIndex = 6;
			this.label3.Tag = "Tenant.Mobile";
			this.label3.Text = "Tenant.Mobile";
			// 
			// textEdit3
			// 
			this.textEdit3.EditValue = "Tenant.Mobile";
			this.textEdit3.Location = new System.Drawing.Point(135, 126);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Properties.AutoHeight = false;
			this.textEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit3.Size = new System.Drawing.Size(120, 21);
			this.textEdit3.StyleController = this.styleControllerInputText;
			this.textEdit3.TabIndex = 6;
			this.textEdit3.Tag = "Tenant.Mobile";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(5, 109);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(79, 13);
			this.label5.TabIndex = 5;
			this.label5.Tag = "Tenant.persTel";
			this.label5.Text = "Tenant.persTel";
			// 
			// textEdit5
			// 
			this.textEdit5.EditValue = "Tenant.persTel";
			this.textEdit5.Location = new System.Drawing.Point(8, 126);
			this.textEdit5.Name = "textEdit5";
			this.textEdit5.Properties.AutoHeight = false;
			this.textEdit5.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit5.Size = new System.Drawing.Size(120, 21);
			this.textEdit5.StyleController = this.styleControllerInputText;
			this.textEdit5.TabIndex = 5;
			this.textEdit5.Tag = "Tenant.persTel";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(5, 63);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(73, 13);
			this.label8.TabIndex = 4;
			this.label8.Tag = "Tenant.Initials";
			this.label8.Text = "Tenant.Initials";
			// 
			// textEdit6
			// 
			this.textEdit6.EditValue = "Tenant.Initials";
			this.textEdit6.Location = new System.Drawing.Point(8, 80);
			this.textEdit6.Name = "textEdit6";
			this.textEdit6.Properties.AutoHeight = false;
			this.textEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit6.Size = new System.Drawing.Size(120, 21);
			this.textEdit6.StyleController = this.styleControllerInputText;
			this.textEdit6.TabIndex = 4;
			this.textEdit6.Tag = "Tenant.Initials";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(259, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 13);
			this.label1.TabIndex = 3;
			this.label1.Tag = "Tenant.LName";
			this.label1.Text = "Tenant.LName";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "Tenant.LName";
			this.textEdit1.Location = new System.Drawing.Point(262, 36);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit1.Size = new System.Drawing.Size(120, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 3;
			this.textEdit1.Tag = "Tenant.LName";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.White;
			this.label10.Location = new System.Drawing.Point(132, 19);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(78, 13);
			this.label10.TabIndex = 2;
			this.label10.Tag = "Tenant.FName";
			this.label10.Text = "Tenant.FName";
			// 
			// textEdit10
			// 
			this.textEdit10.EditValue = "Tenant.FName";
			this.textEdit10.Location = new System.Drawing.Point(135, 36);
			this.textEdit10.Name = "textEdit10";
			this.textEdit10.Properties.AutoHeight = false;
			this.textEdit10.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit10.Size = new System.Drawing.Size(120, 21);
			this.textEdit10.StyleController = this.styleControllerInputText;
			this.textEdit10.TabIndex = 2;
			this.textEdit10.Tag = "Tenant.FName";
			// 
			// uiLookUpSelector1
			// 
			this.uiLookUpSelector1.EditValue = null;
			this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector1.Location = new System.Drawing.Point(8, 36);
			this.uiLookUpSelector1.Name = "uiLookUpSelector1";
			this.uiLookUpSelector1.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector1.TabIndex = 1;
			this.uiLookUpSelector1.Tag = "Tenant.TenantTitleTypeId";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.White;
			this.label6.Location = new System.Drawing.Point(5, 19);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(131, 13);
			this.label6.TabIndex = 1;
			this.label6.Tag = "Tenant.TenantTitleTypeId";
			this.label6.Text = "Tenant.TenantTitleTypeId";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.BackColor = System.Drawing.Color.White;
			this.label22.Location = new System.Drawing.Point(132, 63);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(139, 13);
			this.label22.TabIndex = 22;
			this.label22.Tag = "Tenant.ApplicationFormLink";
			this.label22.Text = "Tenant.ApplicationFormLink";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.BackColor = System.Drawing.Color.White;
			this.label13.Location = new System.Drawing.Point(5, 109);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(99, 13);
			this.label13.TabIndex = 19;
			this.label13.Tag = "TenantHistory.Rent";
			this.label13.Text = "TenantHistory.Rent";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.BackColor = System.Drawing.Color.White;
			this.label16.Location = new System.Drawing.Point(132, 64);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(118, 13);
			this.label16.TabIndex = 18;
			this.label16.Tag = "TenantHistory.EndDate";
			this.label16.Text = "TenantHistory.EndDate";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.BackColor = System.Drawing.Color.White;
			this.label17.Location = new System.Drawing.Point(5, 64);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(121, 13);
			this.label17.TabIndex = 17;
			this.label17.Tag = "TenantHistory.StartDate";
			this.label17.Text = "TenantHistory.StartDate";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.BackColor = System.Drawing.Color.White;
			this.label20.Location = new System.Drawing.Point(5, 19);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(143, 13);
			this.label20.TabIndex = 16;
			this.label20.Tag = "TenantHistory.PropertyName";
			this.label20.Text = "TenantHistory.PropertyName";
			// 
			// xtextEdit17
			// 
			this.xtextEdit17.EditValue = "TenantHistory.PropertyName";
			this.xtextEdit17.Location = new System.Drawing.Point(8, 36);
			this.xtextEdit17.Name = "xtextEdit17";
			this.xtextEdit17.Properties.AutoHeight = false;
			this.xtextEdit17.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.xtextEdit17.Size = new System.Drawing.Size(247, 21);
			this.xtextEdit17.StyleController = this.styleControllerInputTextRO;
			this.xtextEdit17.TabIndex = 16;
			this.xtextEdit17.Tag = "TenantHistory.PropertyName";
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BackColor = System.Drawing.Color.White;
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.xdateEdit2);
			this.uiGroupBox1.Controls.Add(this.xdateEdit1);
			this.uiGroupBox1.Controls.Add(this.xspinEdit1);
			this.uiGroupBox1.Controls.Add(this.label21);
			this.uiGroupBox1.Controls.Add(this.xspinEdit3);
			this.uiGroupBox1.Controls.Add(this.label13);
			this.uiGroupBox1.Controls.Add(this.label16);
			this.uiGroupBox1.Controls.Add(this.label17);
			this.uiGroupBox1.Controls.Add(this.label20);
			this.uiGroupBox1.Controls.Add(this.xtextEdit17);
			this.uiGroupBox1.Location = new System.Drawing.Point(407, 10);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
			this.uiGroupBox1.Size = new System.Drawing.Size(263, 155);
			this.uiGroupBox1.TabIndex = 3;
			this.uiGroupBox1.Tag = "4027";
			// 
			// xdateEdit2
			// 
			this.xdateEdit2.EditValue = new System.DateTime(2006, 9, 1, 0, 0, 0, 0);
			this.xdateEdit2.Location = new System.Drawing.Point(8, 81);
			this.xdateEdit2.Name = "xdateEdit2";
			this.xdateEdit2.Properties.AutoHeight = false;
			this.xdateEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.xdateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.xdateEdit2.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.xdateEdit2.Size = new System.Drawing.Size(120, 21);
			this.xdateEdit2.StyleController = this.styleControllerInputTextRO;
			this.xdateEdit2.TabIndex = 17;
			this.xdateEdit2.Tag = "TenantHistory.StartDate";
			// 
			// xdateEdit1
			// 
			this.xdateEdit1.EditValue = new System.DateTime(2006, 9, 1, 0, 0, 0, 0);
			this.xdateEdit1.Location = new System.Drawing.Point(135, 81);
			this.xdateEdit1.Name = "xdateEdit1";
			this.xdateEdit1.Properties.AutoHeight = false;
			this.xdateEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.xdateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.xdateEdit1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.xdateEdit1.Size = new System.Drawing.Size(120, 21);
			this.xdateEdit1.StyleController = this.styleControllerInputTextRO;
			this.xdateEdit1.TabIndex = 18;
			this.xdateEdit1.Tag = "TenantHistory.EndDate";
			// 
			// xspinEdit1
			// 
			this.xspinEdit1.EditValue = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.xspinEdit1.Location = new System.Drawing.Point(8, 126);
			this.xspinEdit1.Name = "xspinEdit1";
			this.xspinEdit1.Properties.AutoHeight = false;
			this.xspinEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.xspinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											new DevExpress.XtraEditors.Controls.EditorButton()});
			this.xspinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEdit1.Properties.NullText = "0";
			this.xspinEdit1.Size = new System.Drawing.Size(120, 21);
			this.xspinEdit1.StyleController = this.styleControllerInputNumberRO;
			this.xspinEdit1.TabIndex = 19;
			this.xspinEdit1.Tag = "TenantHistory.Rent";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(132, 109);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(110, 13);
			this.label21.TabIndex = 20;
			this.label21.Tag = "TenantHistory.deposit";
			this.label21.Text = "TenantHistory.deposit";
			// 
			// xspinEdit3
			// 
			this.xspinEdit3.EditValue = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.xspinEdit3.Location = new System.Drawing.Point(135, 126);
			this.xspinEdit3.Name = "xspinEdit3";
			this.xspinEdit3.Properties.AutoHeight = false;
			this.xspinEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.xspinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											new DevExpress.XtraEditors.Controls.EditorButton()});
			this.xspinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEdit3.Properties.NullText = "0";
			this.xspinEdit3.Size = new System.Drawing.Size(120, 21);
			this.xspinEdit3.StyleController = this.styleControllerInputNumberRO;
			this.xspinEdit3.TabIndex = 20;
			this.xspinEdit3.Tag = "TenantHistory.deposit";
			// 
			// uiGroupBox3
			// 
			this.uiGroupBox3.BackColor = System.Drawing.Color.White;
			this.uiGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox3.Controls.Add(this.uiLookUpSelectorCoutry);
			this.uiGroupBox3.Controls.Add(this.label15);
			this.uiGroupBox3.Controls.Add(this.textEdit7);
			this.uiGroupBox3.Controls.Add(this.label14);
			this.uiGroupBox3.Controls.Add(this.textEdit2);
			this.uiGroupBox3.Controls.Add(this.label2);
			this.uiGroupBox3.Controls.Add(this.label9);
			this.uiGroupBox3.Controls.Add(this.textEdit8);
			this.uiGroupBox3.Controls.Add(this.label11);
			this.uiGroupBox3.Controls.Add(this.textEdit9);
			this.uiGroupBox3.Controls.Add(this.label12);
			this.uiGroupBox3.Controls.Add(this.textEdit13);
			this.uiGroupBox3.Controls.Add(this.label19);
			this.uiGroupBox3.Controls.Add(this.textEdit16);
			this.uiGroupBox3.Controls.Add(this.label18);
			this.uiGroupBox3.Controls.Add(this.textEdit15);
			this.uiGroupBox3.Location = new System.Drawing.Point(10, 170);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
			this.uiGroupBox3.Size = new System.Drawing.Size(390, 157);
			this.uiGroupBox3.TabIndex = 1;
			this.uiGroupBox3.Tag = "1100";
			// 
			// uiLookUpSelectorCoutry
			// 
			this.uiLookUpSelectorCoutry.EditValue = null;
			this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorCoutry.Location = new System.Drawing.Point(262, 126);
			this.uiLookUpSelectorCoutry.Name = "uiLookUpSelectorCoutry";
			this.uiLookUpSelectorCoutry.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelectorCoutry.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorCoutry.TabIndex = 15;
			this.uiLookUpSelectorCoutry.Tag = "Address.Country";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(132, 109);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(81, 13);
			this.label15.TabIndex = 13;
			this.label15.Tag = "Address.County";
			this.label15.Text = "Address.County";
			// 
			// textEdit7
			// 
			this.textEdit7.EditValue = "Address.County";
			this.textEdit7.Location = new System.Drawing.Point(135, 126);
			this.textEdit7.Name = "textEdit7";
			this.textEdit7.Properties.AutoHeight = false;
			this.textEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit7.Size = new System.Drawing.Size(120, 21);
			this.textEdit7.StyleController = this.styleControllerInputText;
			this.textEdit7.TabIndex = 13;
			this.textEdit7.Tag = "Address.County";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(259, 64);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(94, 13);
			this.label14.TabIndex = 14;
			this.label14.Tag = "Address.PostCode";
			this.label14.Text = "Address.PostCode";
			// 
			// textEdit2
			// 
			this.textEdit2.EditValue = "Address.PostCode";
			this.textEdit2.Location = new System.Drawing.Point(262, 81);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Properties.AutoHeight = false;
			this.textEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit2.Size = new System.Drawing.Size(120, 21);
			this.textEdit2.StyleController = this.styleControllerInputText;
			this.textEdit2.TabIndex = 14;
			this.textEdit2.Tag = "Address.PostCode";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(259, 109);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 13);
			this.label2.TabIndex = 15;
			this.label2.Tag = "Address.Country";
			this.label2.Text = "Address.Country";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(132, 64);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(65, 13);
			this.label9.TabIndex = 12;
			this.label9.Tag = "Address.City";
			this.label9.Text = "Address.City";
			// 
			// textEdit8
			// 
			this.textEdit8.EditValue = "Address.City";
			this.textEdit8.Location = new System.Drawing.Point(135, 81);
			this.textEdit8.Name = "textEdit8";
			this.textEdit8.Properties.AutoHeight = false;
			this.textEdit8.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit8.Size = new System.Drawing.Size(120, 21);
			this.textEdit8.StyleController = this.styleControllerInputText;
			this.textEdit8.TabIndex = 12;
			this.textEdit8.Tag = "Address.City";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(5, 109);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(74, 13);
			this.label11.TabIndex = 11;
			this.label11.Tag = "Address.Line2";
			this.label11.Text = "Address.Line2";
			// 
			// textEdit9
			// 
			this.textEdit9.EditValue = "Address.Line2";
			this.textEdit9.Location = new System.Drawing.Point(8, 126);
			this.textEdit9.Name = "textEdit9";
			this.textEdit9.Properties.AutoHeight = false;
			this.textEdit9.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit9.Size = new System.Drawing.Size(120, 21);
			this.textEdit9.StyleController = this.styleControllerInputText;
			this.textEdit9.TabIndex = 11;
			this.textEdit9.Tag = "Address.Line2";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(5, 64);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(74, 13);
			this.label12.TabIndex = 10;
			this.label12.Tag = "Address.Line1";
			this.label12.Text = "Address.Line1";
			// 
			// textEdit13
			// 
			this.textEdit13.EditValue = "Address.Line1";
			this.textEdit13.Location = new System.Drawing.Point(8, 81);
			this.textEdit13.Name = "textEdit13";
			this.textEdit13.Properties.AutoHeight = false;
			this.textEdit13.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit13.Size = new System.Drawing.Size(120, 21);
			this.textEdit13.StyleController = this.styleControllerInputText;
			this.textEdit13.TabIndex = 10;
			this.textEdit13.Tag = "Address.Line1";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(259, 19);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(79, 13);
			this.label19.TabIndex = 9;
			this.label19.Tag = "Tenant.OccTel";
			this.label19.Text = "Tenant.OccTel";
			// 
			// textEdit16
			// 
			this.textEdit16.EditValue = "Tenant.OccTel";
			this.textEdit16.Location = new System.Drawing.Point(262, 36);
			this.textEdit16.Name = "textEdit16";
			this.textEdit16.Properties.AutoHeight = false;
			this.textEdit16.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit16.Size = new System.Drawing.Size(120, 21);
			this.textEdit16.StyleController = this.styleControllerInputText;
			this.textEdit16.TabIndex = 9;
			this.textEdit16.Tag = "Tenant.OccTel";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.BackColor = System.Drawing.Color.White;
			this.label18.Location = new System.Drawing.Point(5, 19);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(99, 13);
			this.label18.TabIndex = 8;
			this.label18.Tag = "Tenant.Occupation";
			this.label18.Text = "Tenant.Occupation";
			// 
			// textEdit15
			// 
			this.textEdit15.EditValue = "Tenant.Occupation";
			this.textEdit15.Location = new System.Drawing.Point(8, 36);
			this.textEdit15.Name = "textEdit15";
			this.textEdit15.Properties.AutoHeight = false;
			this.textEdit15.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit15.Size = new System.Drawing.Size(247, 21);
			this.textEdit15.StyleController = this.styleControllerInputText;
			this.textEdit15.TabIndex = 8;
			this.textEdit15.Tag = "Tenant.Occupation";
			// 
			// uiGroupBox4
			// 
			this.uiGroupBox4.BackColor = System.Drawing.Color.White;
			this.uiGroupBox4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox4.Controls.Add(this.simpleButtonAppForm);
			this.uiGroupBox4.Controls.Add(this.label7);
			this.uiGroupBox4.Controls.Add(this.memoEdit1);
			this.uiGroupBox4.Location = new System.Drawing.Point(407, 170);
			this.uiGroupBox4.Name = "uiGroupBox4";
			this.uiGroupBox4.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
			this.uiGroupBox4.Size = new System.Drawing.Size(263, 157);
			this.uiGroupBox4.TabIndex = 2;
			this.uiGroupBox4.Tag = "1099";
			// 
			// simpleButtonAppForm
			// 
			this.simpleButtonAppForm.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.simpleButtonAppForm.Location = new System.Drawing.Point(8, 111);
			this.simpleButtonAppForm.Name = "simpleButtonAppForm";
			this.simpleButtonAppForm.Size = new System.Drawing.Size(179, 37);
			this.simpleButtonAppForm.StyleController = this.styleControllerButton;
			this.simpleButtonAppForm.TabIndex = 38;
			this.simpleButtonAppForm.Tag = "1375";
			this.simpleButtonAppForm.Text = "1375";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(5, 19);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 13);
			this.label7.TabIndex = 21;
			this.label7.Tag = "Tenant.Notes";
			this.label7.Text = "Tenant.Notes";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "Tenant.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(8, 36);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.memoEdit1.Size = new System.Drawing.Size(247, 66);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 21;
			this.memoEdit1.Tag = "Tenant.Notes";
			// 
			// UCEntityTenantMain
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.uiGroupBox4);
			this.Controls.Add(this.uiGroupBox3);
			this.Controls.Add(this.uiGroupBox1);
			this.Controls.Add(this.UIGroupBox2);
			this.Name = "UCEntityTenantMain";
			this.Size = new System.Drawing.Size(678, 334);
			this.Load += new System.EventHandler(this.UCEntityTenantMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIGroupBox2.ResumeLayout(false);
			this.UIGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit17.Properties)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit2.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit1.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEdit3.Properties)).EndInit();
			this.uiGroupBox3.ResumeLayout(false);
			this.uiGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit13.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit16.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit15.Properties)).EndInit();
			this.uiGroupBox4.ResumeLayout(false);
			this.uiGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion




		#region IUCEntityBase Members
		private void UCEntityTenantMain_Load(object sender, System.EventArgs e)
		{
			// Limits rent and deposit to the range 0 to 999999999.
			SpinMaxMinValue(xspinEdit1, new decimal(0), new decimal(999999999), true);
			SpinMaxMinValue(xspinEdit3, new decimal(0), new decimal(999999999), true);
			// The report button's Click handler is attached here, not in InitializeComponent.
			this.simpleButtonAppForm.Click += new System.EventHandler(this.simpleButtonAppForm_Click);
		}

		/// <summary>
		/// Save the data for the current entity
		/// </summary>
		public override bool EntityDataSave()
		{
			bool result = false;

			PTMDBAccess objData	= new PTMDBAccess();

			#region Temporary code to add StartDate & EndDate
				// This relies on TenantHistory having a row 0, which EntityDataLoad ensures by
				// adding a blank row when the tenant has no history. A missing date becomes the
				// current time, so a tenant with no history gets both dates set to now.
				if (m_EntityData.Tables["TenantHistory"].Rows[0].IsNull("EndDate"))
					m_EntityData.Tables["TenantHistory"].Rows[0]["EndDate"] = DateTime.Now;
				if (m_EntityData.Tables["TenantHistory"].Rows[0].IsNull("StartDate"))
					m_EntityData.Tables["TenantHistory"].Rows[0]["StartDate"] = DateTime.Now;
			#endregion
			
			// 202 - Validate the Form data, before attempoting a save operation
			if (!this.PerformFormLevelValidation())
			{
				return result;
			}

			// The email is checked only when non-empty, so null or "" passes. A bad address shows
			// resource "5020" and returns false before any transaction starts.
			if((this.textEdit4.EditValue != null) && this.textEdit4.EditValue.ToString().Length > 0)
			{
				// The user has specified email address, must make sure it's valid
				if(!PTMBLCommonUtilities.TestForValidEMail(this.textEdit4.EditValue.ToString()))
				{	
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5020").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);	
					return result;
				}
			}


			try
			{
				// Order matters. Address is saved first so that its returned AddressId can be
				// copied into EmploymentAddressId before the tenant row is saved. Both saves sit
				// in one transaction, so if the tenant save fails the address save is rolled back
				// too.
				objData.TransactionStart();
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioId"] = PTMCSession.SessionInstance.Portfolio.PortfolioID;

				DataTable rstResults= objData.TableDataSave(m_EntityData.Tables["Address"], "AddressId", this);
				m_EntityData.Tables[m_EntityTableName].Rows[0]["EmploymentAddressId"] = rstResults.Rows[0]["AddressId"];

				rstResults = objData.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Keeps the key from the saved tenant row, so later loads and saves use the key
				// the save returned.
				m_EntityPKColValue = rstResults.Rows[0][m_EntityPKColName].ToString();

				objData.TransactionCommit();
				result = true;
			}
			catch (Exception ex)
			{
				// On any failure the error is logged with the tenant table, the transaction is
				// rolled back, the message is shown, and false is returned.
				PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				objData.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}

			return result;
		}

		/// <summary>
		/// Deletes the entity
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}

		/// <summary>
		/// Loads the data for the current entity
		/// </summary>
		/// <param name="primaryKeyValue"></param>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			m_EntityPKColValue = primaryKeyValue;

			PTMDBAccess objData	= new PTMDBAccess();
			PTMDBParameterSimple objDBParm	= new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue);
			DataTable rstResults= objData.TableDataLoad(m_EntityTableName, objDBParm, true);

			// This assumes the tenant query returned a row; without one, Rows[0] throws before any
			// table is bound.
			DataTable rstResults1 = objData.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", rstResults.Rows[0]["EmploymentAddressId"].ToString()), true);

			// TOP 1 with EndDate DESC picks the history row with the latest end date, and @PARAM_1
			// takes the tenant key from the ArrayList. The result table is named "TenantHistory"
			// so it matches the control Tags and the lookups in EntityDataSave.
			DataTable rstResults2 = objData.TableDataLoadFreeSQL(@"
	select
		top 1
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.Deposit,
		PropertyDetail.PropertyName
	from
		TenantHistory,
		PropertyDetail
	where
		TenantId = @PARAM_1
	and TenantHistory.PropertyId = PropertyDetail.PropertyId
	order by
		TenantHistory.EndDate DESC
	", "TenantHistory", new ArrayList(new string[] {this.m_EntityPKColValue}));

			// With no history, a blank row is added so that binding and EntityDataSave still find
			// row 0.
			if(rstResults2.Rows.Count == 0)
				rstResults2.Rows.Add(rstResults2.NewRow());

			// Each load replaces the whole DataSet. The old tables are dropped, and the controls
			// are rebound to the new ones.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(rstResults);
			m_EntityData.Tables.Add(rstResults1);
			m_EntityData.Tables.Add(rstResults2);

			BindControlsToData();
		}

		#endregion



		public override void DecorateLayout()
		{
			base.DecorateLayout (); //all the standard decorations will be done by here, like form title

			#region Decorate some other controls ****STANDARD CODE - DO NOT CHANGE****
			// Users may add title entries. The country lookup instead always keeps a selection and
			// is ordered by CountryName.
			this.uiLookUpSelector1.EntityCanEditEntries = true; //Allow user to add entries to lookups

			// populate lookups 
			this.uiLookUpSelector1.BindLookUpToDataTable("TypeContactTitle", "TypeContactTitleId", "TypeContactTitleId", "TypeContactTitleName", null, null);
			this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = true;
			// Unlike the title lookup, which passes its Id column twice, this call passes
			// CountryName as both the third and fourth arguments.
			this.uiLookUpSelectorCoutry.BindLookUpToDataTable("Country", "CountryId", "CountryName", "CountryName", null, null);
			this.uiLookUpSelectorCoutry.EntityOrderByColumn = "CountryName";

			// The latest-history fields are display-only, which matches EntityDataSave writing
			// only the Address and Tenant tables.
			this.SetControlAsReadOnly(xtextEdit17, true, true);
			this.SetControlAsReadOnly(xspinEdit1 , true, true);
			this.SetControlAsReadOnly(xspinEdit3 , true, true);
			this.SetControlAsReadOnly(xdateEdit1 , true, true);
			this.SetControlAsReadOnly(xdateEdit2 , true, true);

			#endregion			
		}

		/// <summary>
		/// The dialog opens at the current link when there is one, and Cancel leaves it unchanged.
		/// The chosen path is written both to the editor and straight into the Tenant row, so
		/// EntityDataSave picks it up even though the editor is read-only.
		/// </summary>
		private void buttonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			try 
			{ 
				System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
				if(this.buttonEdit1.EditValue != null && this.buttonEdit1.EditValue.ToString().Length > 0)
					openFileDialog1.FileName = this.buttonEdit1.EditValue.ToString();

				if(openFileDialog1.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
					return;

				this.buttonEdit1.EditValue										= openFileDialog1.FileName;
				this.m_EntityData.Tables[m_EntityTableName].Rows[0]["ApplicationFormLink"]	= openFileDialog1.FileName;
			} 
			catch (Exception ex) 
			{ 
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void simpleButtonAppForm_Click(object sender, System.EventArgs e)
		{
			try 
			{ 
				// Opens the tenant application form report as an MDI child of the session's main
				// form, with an empty DataSet. Errors are shown, not rethrown.
				ZalmeRel.ALVORIAReports.ReportForms.FormReport rptForm	= new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
				rptForm.ReportData	= new DataSet();
				rptForm.ReportName	= ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_APPLICATION_FORM;
				rptForm.MdiParent	= PTMCSession.SessionInstance.MainForm;
				rptForm.Show();
			}
			catch (Exception ex) 
			{ 
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


	}
}

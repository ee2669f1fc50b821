/*
 * Edits one tenancy row from TenantHistory, together with its tenant's names and the chosen
 * property's early-warning settings. The Load handler sets up the tab toolbar, lookups, spin
 * ranges and read-only states and attaches handlers. It then calls EntityDataLoad, which builds
 * m_EntityData from three tables and binds the controls. Save or apply runs form validation, the
 * period check and EntityDataSave. That method checks for overlaps, saves the tenancy and
 * processes rents in one transaction, then writes the property and document links in a second, and
 * reloads. An empty m_EntityPKColValue marks a new tenancy, and that decides read-only fields, tab
 * access and the id excluded from the overlap check.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlteRix.PTMUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using ZalmeRel.ALVORIAEntityControls;
using ZalmeRel.PTMBusinessLogic;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// m_EntityTableName, m_EntityPKColName, m_EntityPKColValue, m_EntityFKColValue and
	/// m_EntityData are not declared here, so they come from FormBaseEntity, and every method below
	/// reads or writes them.
	/// </summary>
	public class FormEntityTenantTenancyAgreement : FormBaseEntity
	{
		/// <summary>
		/// Set false at the start of EntityDataLoad and true only at its end. It is read only by
		/// the property lookup's change handler. If loading throws midway, the flag stays false and
		/// property changes are ignored.
		/// </summary>
		private bool m_bLoaded = false;
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UITabPage uiTabPage1;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox3;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector2;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.SpinEdit xspinEdit1;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private System.Windows.Forms.Label label11;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;
		private System.Windows.Forms.Label label9;
		private DevExpress.XtraEditors.SpinEdit spinEdit2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorProp;
		private System.Windows.Forms.Label label8;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.TextEdit textEdit9;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.TextEdit textEdit8;
		private ZalmeRel.ALVORIAEntityControls.UCEntityTenancyPerson ucEntityTenancyPerson1;
		private System.Windows.Forms.Label label10;
		private DevExpress.XtraEditors.ButtonEdit buttonEdit2;
		private ZalmeRel.ALVORIAEntityControls.UCEntityTenancyDeposit ucEntityTenancyDeposit1;
		private ZalmeRel.ALVORIAEntityControls.UCEntityTenancyUtility ucEntityTenancyUtility1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The table and key column names set here are what EntityDataLoad and EntityDataSave use
		/// to load and save the tenancy row.
		/// </summary>
		public FormEntityTenantTenancyAgreement()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Initialize entity form fields
			// 
			m_EntityTableName = "TenantHistory";
			m_EntityPKColName = "TenantHistoryId";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. Child controls are released through
			// base.Dispose.
			if( disposing )
			{
				if(components != null)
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
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.ucEntityTenancyUtility1 = new ZalmeRel.ALVORIAEntityControls.UCEntityTenancyUtility();
			this.ucEntityTenancyDeposit1 = new ZalmeRel.ALVORIAEntityControls.UCEntityTenancyDeposit();
			this.ucEntityTenancyPerson1 = new ZalmeRel.ALVORIAEntityControls.UCEntityTenancyPerson();
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.buttonEdit2 = new DevExpress.XtraEditors.ButtonEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
			this.uiLookUpSelector2 = new AlteRix.PTMUI.UILookUpSelector();
			this.label4 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.xspinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.label13 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.label11 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
			this.label9 = new System.Windows.Forms.Label();
			this.spinEdit2 = new DevExpress.XtraEditors.SpinEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.uiLookUpSelectorProp = new AlteRix.PTMUI.UILookUpSelector();
			this.label8 = new System.Windows.Forms.Label();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textEdit9 = new DevExpress.XtraEditors.TextEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
			this.uiTabPage1 = new AlteRix.PTMUI.UITabPage();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.uiGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(486, 511);
			this.panel1.TabIndex = 10;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(476, 481);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.ucEntityTenancyUtility1);
			this.UIPanel2.Controls.Add(this.ucEntityTenancyDeposit1);
			this.UIPanel2.Controls.Add(this.ucEntityTenancyPerson1);
			this.UIPanel2.Controls.Add(this.panel2);
			this.UIPanel2.Controls.Add(this.uiTabPage1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.DockPadding.All = 1;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(476, 481);
			this.UIPanel2.TabIndex = 11;
			// 
			// ucEntityTenancyUtility1
			// 
			this.ucEntityTenancyUtility1.BackColor = System.Drawing.Color.White;
			this.ucEntityTenancyUtility1.EntityDataIsModified = false;
			this.ucEntityTenancyUtility1.EntityForeignKeyValue = "";
			this.ucEntityTenancyUtility1.EntityPrimaryKeyName = "";
			this.ucEntityTenancyUtility1.EntityPrimaryKeyValue = "";
			this.ucEntityTenancyUtility1.Location = new System.Drawing.Point(289, 367);
			this.ucEntityTenancyUtility1.Name = "ucEntityTenancyUtility1";
			this.ucEntityTenancyUtility1.Size = new System.Drawing.Size(99, 96);
			this.ucEntityTenancyUtility1.TabIndex = 15;
			// 
			// ucEntityTenancyDeposit1
			// 
			this.ucEntityTenancyDeposit1.BackColor = System.Drawing.Color.White;
			this.ucEntityTenancyDeposit1.DockPadding.All = 5;
			this.ucEntityTenancyDeposit1.EntityDataIsModified = false;
			this.ucEntityTenancyDeposit1.EntityForeignKeyValue = "";
			this.ucEntityTenancyDeposit1.EntityPrimaryKeyName = "";
			this.ucEntityTenancyDeposit1.EntityPrimaryKeyValue = "";
			this.ucEntityTenancyDeposit1.Location = new System.Drawing.Point(290, 229);
			this.ucEntityTenancyDeposit1.Name = "ucEntityTenancyDeposit1";
			this.ucEntityTenancyDeposit1.Size = new System.Drawing.Size(60, 119);
			this.ucEntityTenancyDeposit1.TabIndex = 14;
			// 
			// ucEntityTenancyPerson1
			// 
			this.ucEntityTenancyPerson1.BackColor = System.Drawing.Color.White;
			this.ucEntityTenancyPerson1.DockPadding.All = 5;
			this.ucEntityTenancyPerson1.EntityDataIsModified = false;
			this.ucEntityTenancyPerson1.EntityForeignKeyValue = "";
			this.ucEntityTenancyPerson1.EntityPrimaryKeyName = "";
			this.ucEntityTenancyPerson1.EntityPrimaryKeyValue = "";
			this.ucEntityTenancyPerson1.Location = new System.Drawing.Point(277, 23);
			this.ucEntityTenancyPerson1.Name = "ucEntityTenancyPerson1";
			this.ucEntityTenancyPerson1.Size = new System.Drawing.Size(96, 162);
			this.ucEntityTenancyPerson1.TabIndex = 13;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.uiGroupBox3);
			this.panel2.Controls.Add(this.uiGroupBox2);
			this.panel2.Controls.Add(this.uiGroupBox1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(276, 457);
			this.panel2.TabIndex = 12;
			// 
			// uiGroupBox3
			// 
			this.uiGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox3.Controls.Add(this.label10);
			this.uiGroupBox3.Controls.Add(this.buttonEdit2);
			this.uiGroupBox3.Controls.Add(this.label6);
			this.uiGroupBox3.Controls.Add(this.buttonEdit1);
			this.uiGroupBox3.Controls.Add(this.uiLookUpSelector2);
			this.uiGroupBox3.Controls.Add(this.label4);
			this.uiGroupBox3.Controls.Add(this.spinEdit1);
			this.uiGroupBox3.Controls.Add(this.label2);
			this.uiGroupBox3.Controls.Add(this.xspinEdit1);
			this.uiGroupBox3.Controls.Add(this.label13);
			this.uiGroupBox3.Controls.Add(this.label1);
			this.uiGroupBox3.Controls.Add(this.dateEdit2);
			this.uiGroupBox3.Controls.Add(this.label11);
			this.uiGroupBox3.Controls.Add(this.dateEdit1);
			this.uiGroupBox3.Location = new System.Drawing.Point(5, 241);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.Size = new System.Drawing.Size(263, 155);
			this.uiGroupBox3.TabIndex = 2;
			this.uiGroupBox3.Tag = "1077";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.White;
			this.label10.Location = new System.Drawing.Point(132, 155);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(145, 16);
			this.label10.TabIndex = 15;
			this.label10.Tag = "TenantHistory.inventoryLink";
			this.label10.Text = "TenantHistory.inventoryLink";
			this.label10.Visible = false;
			// 
			// buttonEdit2
			// 
			this.buttonEdit2.EditValue = "buttonEdit2";
			this.buttonEdit2.Location = new System.Drawing.Point(135, 171);
			this.buttonEdit2.Name = "buttonEdit2";
			this.buttonEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton()});
			this.buttonEdit2.Size = new System.Drawing.Size(120, 22);
			this.buttonEdit2.StyleController = this.styleControllerInputText;
			this.buttonEdit2.TabIndex = 15;
			this.buttonEdit2.Tag = "TenantHistory.inventoryLink";
			this.buttonEdit2.Visible = false;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.White;
			this.label6.Location = new System.Drawing.Point(5, 155);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(135, 16);
			this.label6.TabIndex = 14;
			this.label6.Tag = "TenantHistory.tenancylink";
			this.label6.Text = "TenantHistory.tenancylink";
			this.label6.Visible = false;
			// 
			// buttonEdit1
			// 
			this.buttonEdit1.EditValue = "buttonEdit1";
			this.buttonEdit1.Location = new System.Drawing.Point(8, 171);
			this.buttonEdit1.Name = "buttonEdit1";
			this.buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton()});
			this.buttonEdit1.Size = new System.Drawing.Size(120, 22);
			this.buttonEdit1.StyleController = this.styleControllerInputText;
			this.buttonEdit1.TabIndex = 14;
			this.buttonEdit1.Tag = "TenantHistory.tenancylink";
			this.buttonEdit1.Visible = false;
			// 
			// uiLookUpSelector2
			// 
			this.uiLookUpSelector2.EditValue = null;
			this.uiLookUpSelector2.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector2.Location = new System.Drawing.Point(8, 126);
			this.uiLookUpSelector2.Name = "uiLookUpSelector2";
			this.uiLookUpSelector2.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelector2.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector2.TabIndex = 13;
			this.uiLookUpSelector2.Tag = "TenantHistory.TenantPaymentTermId";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 110);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(194, 16);
			this.label4.TabIndex = 13;
			this.label4.Tag = "TenantHistory.TenantPaymentTermId";
			this.label4.Text = "TenantHistory.TenantPaymentTermId";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = 0;
			this.spinEdit1.Location = new System.Drawing.Point(135, 81);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.NullText = "0";
			this.spinEdit1.Size = new System.Drawing.Size(120, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 12;
			this.spinEdit1.Tag = "TenantHistory.deposit";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(132, 65);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(114, 16);
			this.label2.TabIndex = 12;
			this.label2.Tag = "TenantHistory.deposit";
			this.label2.Text = "TenantHistory.deposit";
			// 
			// xspinEdit1
			// 
			this.xspinEdit1.EditValue = 0;
			this.xspinEdit1.Location = new System.Drawing.Point(8, 81);
			this.xspinEdit1.Name = "xspinEdit1";
			this.xspinEdit1.Properties.AutoHeight = false;
			this.xspinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.xspinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEdit1.Properties.NullText = "0";
			this.xspinEdit1.Size = new System.Drawing.Size(120, 21);
			this.xspinEdit1.StyleController = this.styleControllerInputNumber;
			this.xspinEdit1.TabIndex = 11;
			this.xspinEdit1.Tag = "TenantHistory.Rent";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.BackColor = System.Drawing.Color.White;
			this.label13.Location = new System.Drawing.Point(5, 65);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(102, 16);
			this.label13.TabIndex = 11;
			this.label13.Tag = "TenantHistory.Rent";
			this.label13.Text = "TenantHistory.Rent";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(132, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(122, 16);
			this.label1.TabIndex = 10;
			this.label1.Tag = "TenantHistory.EndDate";
			this.label1.Text = "TenantHistory.EndDate";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2006, 3, 8, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(135, 36);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Size = new System.Drawing.Size(120, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 10;
			this.dateEdit2.Tag = "TenantHistory.EndDate";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(5, 20);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(126, 16);
			this.label11.TabIndex = 9;
			this.label11.Tag = "TenantHistory.StartDate";
			this.label11.Text = "TenantHistory.StartDate";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2006, 3, 8, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(8, 36);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 9;
			this.dateEdit1.Tag = "TenantHistory.StartDate";
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.uiLookUpSelector1);
			this.uiGroupBox2.Controls.Add(this.label9);
			this.uiGroupBox2.Controls.Add(this.spinEdit2);
			this.uiGroupBox2.Controls.Add(this.label3);
			this.uiGroupBox2.Controls.Add(this.checkEdit1);
			this.uiGroupBox2.Controls.Add(this.uiLookUpSelectorProp);
			this.uiGroupBox2.Controls.Add(this.label8);
			this.uiGroupBox2.Location = new System.Drawing.Point(5, 81);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(263, 154);
			this.uiGroupBox2.TabIndex = 1;
			this.uiGroupBox2.Tag = "1037";
			// 
			// uiLookUpSelector1
			// 
			this.uiLookUpSelector1.EditValue = null;
			this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector1.Location = new System.Drawing.Point(9, 82);
			this.uiLookUpSelector1.Name = "uiLookUpSelector1";
			this.uiLookUpSelector1.Size = new System.Drawing.Size(247, 21);
			this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector1.TabIndex = 3;
			this.uiLookUpSelector1.Tag = "TenantHistory.TenantHistoryRoomId";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 66);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(188, 16);
			this.label9.TabIndex = 2;
			this.label9.Tag = "TenantHistory.TenantHistoryRoomId";
			this.label9.Text = "TenantHistory.TenantHistoryRoomId";
			// 
			// spinEdit2
			// 
			this.spinEdit2.EditValue = 0;
			this.spinEdit2.Location = new System.Drawing.Point(135, 127);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.AutoHeight = false;
			this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit2.Properties.NullText = "0";
			this.spinEdit2.Size = new System.Drawing.Size(60, 21);
			this.spinEdit2.StyleController = this.styleControllerInputNumber;
			this.spinEdit2.TabIndex = 6;
			this.spinEdit2.Tag = "PropertyDetail.EarlyWarningWeeks";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(132, 111);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(182, 16);
			this.label3.TabIndex = 5;
			this.label3.Tag = "PropertyDetail.EarlyWarningWeeks";
			this.label3.Text = "PropertyDetail.EarlyWarningWeeks";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(5, 128);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "PropertyDetail.EarlyWarning";
			this.checkEdit1.Size = new System.Drawing.Size(106, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 4;
			this.checkEdit1.Tag = "PropertyDetail.EarlyWarning";
			// 
			// uiLookUpSelectorProp
			// 
			this.uiLookUpSelectorProp.EditValue = null;
			this.uiLookUpSelectorProp.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorProp.Location = new System.Drawing.Point(8, 36);
			this.uiLookUpSelectorProp.Name = "uiLookUpSelectorProp";
			this.uiLookUpSelectorProp.Size = new System.Drawing.Size(247, 21);
			this.uiLookUpSelectorProp.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorProp.TabIndex = 1;
			this.uiLookUpSelectorProp.Tag = "TenantHistory.PropertyId";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(5, 20);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(130, 16);
			this.label8.TabIndex = 0;
			this.label8.Tag = "TenantHistory.PropertyId";
			this.label8.Text = "TenantHistory.PropertyId";
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.label7);
			this.uiGroupBox1.Controls.Add(this.textEdit9);
			this.uiGroupBox1.Controls.Add(this.label5);
			this.uiGroupBox1.Controls.Add(this.textEdit8);
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 10);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(263, 65);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.Tag = "1076";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(132, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.TabIndex = 3;
			this.label7.Tag = "Tenant.FName";
			this.label7.Text = "Tenant.FName";
			// 
			// textEdit9
			// 
			this.textEdit9.EditValue = "Tenant.FName";
			this.textEdit9.Location = new System.Drawing.Point(135, 36);
			this.textEdit9.Name = "textEdit9";
			this.textEdit9.Properties.AutoHeight = false;
			this.textEdit9.Size = new System.Drawing.Size(120, 21);
			this.textEdit9.StyleController = this.styleControllerInputTextRO;
			this.textEdit9.TabIndex = 4;
			this.textEdit9.Tag = "Tenant.FName";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(79, 16);
			this.label5.TabIndex = 1;
			this.label5.Tag = "Tenant.LName";
			this.label5.Text = "Tenant.LName";
			// 
			// textEdit8
			// 
			this.textEdit8.EditValue = "Tenant.LName";
			this.textEdit8.Location = new System.Drawing.Point(8, 36);
			this.textEdit8.Name = "textEdit8";
			this.textEdit8.Properties.AutoHeight = false;
			this.textEdit8.Size = new System.Drawing.Size(120, 21);
			this.textEdit8.StyleController = this.styleControllerInputTextRO;
			this.textEdit8.TabIndex = 2;
			this.textEdit8.Tag = "Tenant.LName";
			// 
			// uiTabPage1
			// 
			this.uiTabPage1.BackColor = System.Drawing.Color.White;
			this.uiTabPage1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.Size = new System.Drawing.Size(474, 22);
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
			this.UICaption1.Size = new System.Drawing.Size(476, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4024";
			// 
			// FormEntityTenantTenancyAgreement
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(486, 511);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityTenantTenancyAgreement";
			this.Tag = "4024";
			this.Text = "4024";
			this.Load += new System.EventHandler(this.FormEntityTenantTenancyAgreement_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.uiGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The order matters. Handlers are attached before EntityDataLoad, so data binding can fire
		/// them. The room list is narrowed only after the data exists.
		/// </summary>
		private void FormEntityTenantTenancyAgreement_Load(object sender, EventArgs e)
		{
			//
			// Decorate the form
			//
			DecorateLayout();

			//
			// Decorate the tenant person tab user control
			//
			ucEntityTenancyPerson1.Visible = false;
			// The person control is laid out now but stays hidden until its tab is chosen in
			// uiTabPage1_TabPageEvent.
			ucEntityTenancyPerson1.DecorateLayout();

			// The four tags added here are the ones uiTabPage1_TabPageEvent tests. "1258" is
			// preselected, and it matches panel2, the only content panel left visible at the end
			// of Load.
			uiTabPage1.ToolbarItemAddRange(new ArrayList(new String[] {"1258", "1259", "1462", "1495"}), false);
			uiTabPage1.ToolbarSelectedItem = "1258";
			uiTabPage1.ToolbarItemBackColor = System.Drawing.Color.White;
			uiTabPage1.TabPageEvent += new PTMEClickEventHandler(uiTabPage1_TabPageEvent);
			// Called once by hand before the handler is attached, so the weeks spin starts with
			// the check box's enabled state.
			checkEdit1_EditValueChanged(null, null);
			// Because the text is read-only, the tenancy document path can only be changed through
			// the file dialog in buttonEdit1_ButtonClick.
			this.buttonEdit1.Properties.ReadOnly = true;
			this.buttonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
			this.buttonEdit2.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit2_ButtonClick);

			//
			// Create toolbar items for this form
			//
			CreateToolbar(UIPanel1, true);

			//
			// Initialize controls data binding
			//
			this.uiLookUpSelectorProp.BindLookUpToDataTableSQL("PropertyDetail", "PropertyId", "PropertyId", "PropertyName", null, new ArrayList(new String[] {"Description"}),
				String.Format("select * from PropertyDetail where PortfolioId = '{0}' order by PropertyName", Convert.ToString(PTMCSession.SessionInstance.Portfolio.PortfolioID).Replace("'", "''")));
			// Payment terms are listed in their nOrder column order rather than by name.
			this.uiLookUpSelector2.BindLookUpToDataTableSQL("TypeTenantRentTerm", "TypeTenantRentTermId", "TypeTenantRentTermId", "TypeTenantRentTermName", null, null, 
				"select * from TypeTenantRentTerm order by nOrder");
			// Early-warning weeks are limited to 1-12. The check box handler still assigns 0 when
			// it is unchecked.
			this.SpinMaxMinValue(this.spinEdit2, 1, 12, false);
			// Deposit and rent spins accept 0 up to 999999999.
			this.SpinMaxMinValue(this.spinEdit1, 0, 999999999, true);
			this.SpinMaxMinValue(this.xspinEdit1, 0, 999999999, true);

			// These fields are locked once the tenancy exists, and the room list is bound to all
			// habitable rooms. SelectRoomsForProperty later narrows that list by property.
			if (m_EntityPKColValue.Length > 0)
			{
				// On an existing tenancy, the deposit, start date, payment term, room and property
				// are locked. End date, rent and the early-warning settings stay editable.
				this.SetControlAsReadOnly(this.spinEdit1, true, true);
				this.SetControlAsReadOnly(this.dateEdit1, true, true);
				this.SetControlAsReadOnly(this.uiLookUpSelector2.LookUpEditControl, true, true);
				this.SetControlAsReadOnly(this.uiLookUpSelector1.LookUpEditControl, true, true);
				this.SetControlAsReadOnly(this.uiLookUpSelectorProp.LookUpEditControl, true, true);
				this.uiLookUpSelector1.EntityAlwaysSelectedData = true;
				PTMDBParameterSimple parmRoomHabitable = new PTMDBParameterSimple("RoomIsHabitable", true);
				this.uiLookUpSelector1.BindLookUpToDataTable("Room", "RoomId", "RoomId", "RoomName", parmRoomHabitable, null);
			}
			// Tenant names are always read-only here. They are filled from the Tenant table loaded
			// in EntityDataLoad.
			SetControlAsReadOnly(this.textEdit8, true, false);
			SetControlAsReadOnly(this.textEdit9, true, false);

			//
			// Register events for controls
			//
			this.checkEdit1.EditValueChanged += new EventHandler(this.checkEdit1_EditValueChanged);
			// This is attached before EntityDataLoad. The m_bLoaded guard stops it from running
			// while the data is being bound.
			this.uiLookUpSelectorProp.LookUpEditControl.EditValueChanged += new EventHandler(this.LookUpEditControl_EditValueChanged);

			//
			// Load entity data
			//
			EntityDataLoad();
			// Must run after EntityDataLoad, because it reads PropertyId from m_EntityData.
			SelectRoomsForProperty();
			// Deposit and utility panels start hidden. The tab handler shows them on demand.
			this.ucEntityTenancyDeposit1.Visible = false;
			this.ucEntityTenancyUtility1.Visible = false;
		}

		/// <summary>
		/// Rebuilds m_EntityData from scratch with the tenancy, Tenant and PropertyDetail tables,
		/// and binds it. It is called on Load and again after a successful save, so every call
		/// replaces the previous DataSet.
		/// </summary>
		private void EntityDataLoad()
		{
			// This stays false while the data is being bound, so the property lookup's change
			// handler does not react to values set during loading.
			m_bLoaded = false;

			PTMDBAccess oPTMDBAccess = new PTMDBAccess();

			// For a new tenancy m_EntityPKColValue is empty, and the lookup runs with that empty
			// key.
			DataTable tableTenancy = oPTMDBAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			// i get the tennant id
			DataTable tableTenant;
			// With no primary key this is a new tenancy, so the tenant comes from the foreign key
			// the form was opened with. Otherwise it comes from the stored tenancy row.
			if (m_EntityPKColValue.Length == 0)
				tableTenant = oPTMDBAccess.TableDataLoad("Tenant", new PTMDBParameterSimple("TenantId", m_EntityFKColValue), true);
			else
				tableTenant = oPTMDBAccess.TableDataLoad("Tenant", new PTMDBParameterSimple("TenantId", tableTenancy.Rows[0]["TenantId"].ToString()), true);
			// Rows[0] assumes the tenancy table returned a row even for a new record. The property
			// is loaded by the PropertyId found there.
			DataTable tablePropertyDetail = oPTMDBAccess.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", tableTenancy.Rows[0]["PropertyId"].ToString()), true);

			// Tables are added in the order tenancy, tenant, property. Code elsewhere reaches them
			// by name: m_EntityTableName and "PropertyDetail".
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(tableTenancy);
			m_EntityData.Tables.Add(tableTenant);
			m_EntityData.Tables.Add(tablePropertyDetail);
			
			// Binding runs on the fresh DataSet each time, so controls follow the newly loaded
			// rows after a reload.
			this.BindControlsToData();
			// Binding comes first. The early-warning controls are then set directly from
			// PropertyDetail, because their tags point at a table the shared binding may not
			// cover. The check box handler is already attached at this point, so setting EditValue
			// can rewrite the weeks value. That is why the weeks are assigned after it.
			this.checkEdit1.EditValue = (bool)tablePropertyDetail.Rows[0]["EarlyWarning"];
			// A DBNull weeks value turns into an empty string, and it is shown as 0 instead of
			// being cast.
			if (tablePropertyDetail.Rows[0]["EarlyWarningWeeks"].ToString().Length == 0)
				this.spinEdit2.EditValue = 0;
			else
				this.spinEdit2.EditValue = (int)tablePropertyDetail.Rows[0]["EarlyWarningWeeks"];

			//
			// Load tenant person panel
			//
			ucEntityTenancyPerson1.EntityDataLoad(m_EntityPKColValue);

			//
			// Transmit entity data to the controls
			//
			ucEntityTenancyDeposit1.EntityDataForce = m_EntityData;

			//
			// Load utilities if any created
			// 
			ucEntityTenancyUtility1.EntityDataLoad(m_EntityPKColValue);

			// Only from here on do user changes to the property lookup reload property data and
			// rooms.
			m_bLoaded = true;
		}

		/// <summary>
		/// Returns true, after showing a message, when the tenant already has a tenancy overlapping
		/// the edited period. Example with day numbers: an existing tenancy runs over days 10–40
		/// and the new one over days 20–50. Then StartDate 10 &lt;= 20 and EndDate 40 &gt;= 20
		/// match the first pair, so a row is returned and saving stops.
		/// </summary>
		private bool TestForExistingOverlappingTenancies()
		{
			bool bExisted = false;

			// this select should check if there is any overlaping or existing tenancies for tenants
			// as tenant and as tenancy users
			DateTime dteStart = (DateTime)m_EntityData.Tables[m_EntityTableName].Rows[0]["StartDate"];
			// Both dates come from the bound tenancy row, not from the date controls.
			DateTime dteEnd = (DateTime)m_EntityData.Tables[m_EntityTableName].Rows[0]["EndDate"];
			ArrayList listParams = new ArrayList();
			// The tenant tested is the form's foreign key value, the same value EntityDataSave
			// writes into TenantId.
			listParams.Add(m_EntityFKColValue);
			listParams.Add(dteStart);
			listParams.Add(dteStart);
			listParams.Add(dteEnd);
			listParams.Add(dteEnd);
			listParams.Add(dteStart);
			listParams.Add(dteStart);
			listParams.Add(dteEnd);
			listParams.Add(dteEnd);
			// On a new record an empty string is bound as the excluded id. On an update the
			// record's own id is bound, so its stored period does not count as an overlap with
			// itself.
			if (m_EntityPKColValue.Length == 0)
				listParams.Add("");
			else
				listParams.Add(m_EntityPKColValue);

			PTMDBAccess oPTMDBAccess = new PTMDBAccess();
			// Each tenancy boundary is bound twice because every parameter slot takes its own
			// value. Slots 2-5 catch an existing tenancy that spans the new start or the new end,
			// and slots 6-9 catch one lying wholly inside the new period. The left join lets a
			// match come either from the tenant's own tenancies or from tenancies where the tenant
			// is listed as a co-tenant.
			DataTable tableTenancies = oPTMDBAccess.TableDataLoadFreeSQL(@"
	select
		TenantHistory.TenantHistoryId
	from
		TenantHistory left join TenancyPerson on TenantHistory.TenantHistoryId = TenancyPerson.TenancyPersonTenancyId
	where
		((TenantHistory.TenantId = @PARAM_1) or (TenancyPerson.TenancyPersonTenantId = @PARAM_1))
	and
	(
		(
				(TenantHistory.StartDate <= @PARAM_2 and TenantHistory.EndDate >= @PARAM_3)
			or
				(TenantHistory.StartDate <= @PARAM_4 and TenantHistory.EndDate >= @PARAM_5)
		)
		or
		(
				(TenantHistory.StartDate >= @PARAM_6 and TenantHistory.EndDate >= @PARAM_7)
			and
				(TenantHistory.StartDate <= @PARAM_8 and TenantHistory.EndDate <= @PARAM_9)
		)
	)
	and	TenantHistory.TenantHistoryId <> @PARAM_10
	", m_EntityTableName, listParams);
			// Any returned row counts as an overlap. How many rows there are does not matter.
			if (tableTenancies.Rows.Count > 0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5036").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				bExisted = true;
			}
			return bExisted;
		}

		/// <summary>
		/// Returns true only when both transactions have committed and the data has been reloaded.
		/// On an overlap or an exception it returns false and the form stays open.
		/// </summary>
		private bool EntityDataSave()
		{
			bool bRetVal = false;

			PTMDBAccess oPTMDBAccess = new PTMDBAccess();
			try
			{
				// 
				// Check for overlapping tenancies (i do not do by constraints cause 
				// i can insert a null sequences and tenants)
				//
				if (TestForExistingOverlappingTenancies()) return false;
				
				// The overlap check runs before the transaction starts, so a refusal leaves
				// nothing open to roll back.
				oPTMDBAccess.TransactionStart();

				// take the old tenancy in the case of an update
				DataTable tableOldTenancy = oPTMDBAccess.TableDataLoad(m_EntityTableName, 
					new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
				// TenantId is forced to the form's foreign key before saving, whatever the bound
				// row held.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["TenantId"] = m_EntityFKColValue;

				// save the tenancy
				DataTable tableSavedTenancy = oPTMDBAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// The key is taken from the saved table, so a new tenancy gets its id here. The
				// reload, the utility and people tabs, and the later link update all depend on it.
				m_EntityPKColValue = tableSavedTenancy.Rows[0][m_EntityPKColName].ToString();
				// compute rents
				PTMBLTenantRents oPTMBLTenantRents = new PTMBLTenantRents(true);
				// Rent processing receives the row as it was before the save and the row as saved,
				// and works inside the same open transaction.
				bool bUpdatedTenancy = oPTMBLTenantRents.ProcessTenancies(oPTMDBAccess, tableOldTenancy, tableSavedTenancy);
				// When processing returns false, start, end, rent and deposit are copied back from
				// the old row and saved again before the commit, so the tenancy keeps its previous
				// period and amounts.
				oPTMBLTenantRents = null;
				// restore the tenancy if a period was changed
				if (!bUpdatedTenancy)
				{
					tableSavedTenancy.Rows[0]["StartDate"] = tableOldTenancy.Rows[0]["StartDate"];
					tableSavedTenancy.Rows[0]["EndDate"] = tableOldTenancy.Rows[0]["EndDate"];
					tableSavedTenancy.Rows[0]["Rent"] = tableOldTenancy.Rows[0]["Rent"];
					tableSavedTenancy.Rows[0]["deposit"] = tableOldTenancy.Rows[0]["deposit"];
					oPTMDBAccess.TableDataSave(tableSavedTenancy, m_EntityPKColName, this);
				}

				// The tenancy and its rents are committed here. The property and link updates
				// below run in a second transaction, so a failure there does not undo this one.
				oPTMDBAccess.TransactionCommit();

				// Update the early warning of the property for this tenancy
				oPTMDBAccess.TransactionStart();
				// These values go to whichever PropertyDetail row is in m_EntityData. That is the
				// row LookUpEditControl_EditValueChanged put there if the property was changed.
				m_EntityData.Tables["PropertyDetail"].Rows[0]["EarlyWarning"] = this.checkEdit1.EditValue;
				m_EntityData.Tables["PropertyDetail"].Rows[0]["EarlyWarningWeeks"] = this.spinEdit2.EditValue;
				oPTMDBAccess.TableDataSave(m_EntityData.Tables["PropertyDetail"], "PropertyId", this);

				// save the tenancy paper documents
				tableSavedTenancy = oPTMDBAccess.TableDataLoad(m_EntityTableName, 
					new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
				tableSavedTenancy.Rows[0]["inventoryLink"] = this.buttonEdit2.EditValue;
				tableSavedTenancy.Rows[0]["tenancylink"] = this.buttonEdit1.EditValue;
				oPTMDBAccess.TableDataSave(tableSavedTenancy, m_EntityPKColName, this);
				oPTMDBAccess.TransactionCommit();

				// Reload the entity data
				EntityDataLoad();

				bRetVal = true;
			}
			catch (Exception exc)
			{
				// m_EntityData is logged as it was when the exception hit, which may include
				// values that were never saved.
				PTMCSession.LogEventToFile(exc, m_EntityData.Tables[m_EntityTableName]);
				// rollback the transaction
				oPTMDBAccess.TransactionRollBack();
				// The rollback and message apply to any failure in either transaction.
				// m_EntityData keeps the edited values, so the user can try again.
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			oPTMDBAccess = null;
			return bRetVal;
		}

		#region Base Entity Form Overrides for Events Handling

		/// <summary>
		/// Handles the form's toolbar buttons. A tag that is not listed raises an exception, and
		/// the catch below shows it to the user. The cursor is reset in finally, even when a check
		/// returns early.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if(e.Item.Tag == null)
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				//
				// Validate pending data before any action that would save or close form
				//
				Validate();
				
				// Only save and apply go on to validation. Close and help skip it.
				bool bPerformValidation = false;

				// Save and apply are handled the same way. After a successful save, both close the
				// form.
				switch (e.Item.Tag.ToString())
				{
					case "1014": // close
						// Close skips validation because bPerformValidation stays false.
						Close();
						break;
					case "1011": // save
						bPerformValidation = true;
						break;
					case "1012": // apply
						bPerformValidation = true;
						break;
					case "1160":
						// Help is looked up by the form's own Tag.
						HelpHandle(this.Tag.ToString());
						break;
					default:
						// Any toolbar tag not listed here is treated as an error and shown to the
						// user by the catch below.
						throw (new Exception("What tag??? Did you changed a tag in the layout without looking here?"));
				}
				// Validation order: form-level validation, then the start/end period check, then
				// the save with its overlap check. Each step that fails returns before the next
				// one.
				if (bPerformValidation)
				{
					// Perform form level validation
					if (!PerformFormLevelValidation()) return;
					// The period check runs after form validation and before saving. A failure
					// leaves the form open.
					if (!TestPeriodStartEnd(this.dateEdit1, this.dateEdit2, false)) return;

					// Save entity data
					if (EntityDataSave())
						Close();
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

		/// <summary>
		/// Checking the box resets the weeks to 4, and unchecking resets them to 0. Any value
		/// entered before is overwritten, including during load.
		/// </summary>
		private void checkEdit1_EditValueChanged(object sender, EventArgs e)
		{
			// The check box state enables the weeks label and unlocks the weeks spin.
			bool bChecked = this.checkEdit1.Checked;
			this.label3.Enabled = bChecked;
			this.SetControlAsReadOnly(this.spinEdit2, !bChecked, false);
			if (bChecked)
				this.spinEdit2.EditValue = 4;
			else
				this.spinEdit2.EditValue = 0;
		}

		/// <summary>
		/// Runs when the user picks another property. It swaps the property data, refreshes the
		/// early-warning controls and narrows the room list.
		/// </summary>
		private void LookUpEditControl_EditValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Ignores changes caused by binding while EntityDataLoad is running.
				if (!m_bLoaded) return;

				PTMDBAccess oPTMDBAccess = new PTMDBAccess();
				DataTable tablePropertyDetail = oPTMDBAccess.TableDataLoad("PropertyDetail", 
					new PTMDBParameterSimple("PropertyId", this.uiLookUpSelectorProp.EditValue), true);
				// PropertyDetail is swapped for the newly selected property's row, so the save
				// writes early-warning settings to that property.
				m_EntityData.Tables.Remove("PropertyDetail");
				m_EntityData.Tables.Add(tablePropertyDetail);

				// As in EntityDataLoad, setting the check box fires its handler, which writes 4 or
				// 0 into the weeks. The stored weeks then overwrite that value.
				this.checkEdit1.EditValue = (bool)tablePropertyDetail.Rows[0]["EarlyWarning"];
				if (tablePropertyDetail.Rows[0]["EarlyWarningWeeks"].ToString().Length == 0)
					this.spinEdit2.EditValue = 0;
				else
					this.spinEdit2.EditValue = (int)tablePropertyDetail.Rows[0]["EarlyWarningWeeks"];
				

				// PropertyId is written to the row before rooms are re-selected, because
				// SelectRoomsForProperty reads it from there.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = this.uiLookUpSelectorProp.EditValue;
				SelectRoomsForProperty();
			}
			catch (System.Exception ex)
			{
				// Errors are shown in a plain message box with no title or icon.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Lets the user choose the tenancy document file. The chosen path is written both to the
		/// control and to the bound row. It is written to the database by EntityDataSave.
		/// </summary>
		private void buttonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();

				//set file name to initial value
				if(this.buttonEdit1.EditValue!=null && this.buttonEdit1.EditValue.ToString().Length>0)
					openFileDialog.FileName = this.buttonEdit1.EditValue.ToString();

				DialogResult drOpenFile = openFileDialog.ShowDialog(PTMCSession.SessionInstance.MainForm);

				// Cancelling leaves both the control and the row unchanged.
				if (drOpenFile == DialogResult.Cancel)
					return;

				// set the data
				this.buttonEdit1.EditValue = openFileDialog.FileName;
				// save this information in the tenancy
				m_EntityData.Tables[m_EntityTableName].Rows[0]["tenancylink"] = openFileDialog.FileName;

			}
			catch (System.Exception exc)
			{
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Rebinds the room lookup to habitable rooms of the PropertyId currently in the tenancy
		/// row. A DBNull PropertyId becomes an empty string through ToString. Errors are shown, not
		/// thrown.
		/// </summary>
		private void SelectRoomsForProperty()
		{
			try
			{
				PTMDBParameterSimple parms = new PTMDBParameterSimple("RoomIsHabitable", true);
				parms.Add("PropertyId", m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"].ToString());
				this.uiLookUpSelector1.BindLookUpToDataTable("Room", "RoomId", "RoomId", "RoomName", parms, null);
			}
			catch (System.Exception exc)
			{
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Hides all four content panels, then shows the one matching the chosen tab. If no branch
		/// matches, nothing is visible.
		/// </summary>
		private void uiTabPage1_TabPageEvent(Object sender, PTMEControlEventArgs e)
		{
			ucEntityTenancyPerson1.Visible = false;
			panel2.Visible = false;
			ucEntityTenancyDeposit1.Visible = false;
			ucEntityTenancyUtility1.Visible = false;

			// Utilities and co-tenants need a saved tenancy id. Without one, the terms panel is
			// shown again and the handler returns.
			if (e.ControlTag.Equals("1495")) // Utilities
			{
				// A new tenancy has no id yet, so the utility list cannot be loaded.
				if (m_EntityPKColValue.Length == 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5134").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle , MessageBoxButtons.OK, MessageBoxIcon.Information);
					panel2.Visible = true;
					return;
				}
				ucEntityTenancyUtility1.Dock = DockStyle.Fill;
				ucEntityTenancyUtility1.Visible = true;
				// Utilities are reloaded on every visit to the tab, so they pick up the id given
				// by a save made after the form opened.
				ucEntityTenancyUtility1.EntityDataLoad(m_EntityPKColValue);
			}

			// The terms panel needs no saved id.
			if (e.ControlTag.Equals("1258")) // Tenancy Terms
			{
				panel2.Visible = true;
			}
			if (e.ControlTag.Equals("1259")) // people
			{
				// The people tab also needs a saved tenancy. The person control was loaded with
				// the tenancy id in EntityDataLoad.
				if (m_EntityPKColValue.Length == 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5099").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle , MessageBoxButtons.OK, MessageBoxIcon.Information);
					panel2.Visible = true;
					return;
				}
				ucEntityTenancyPerson1.Visible = true;
				ucEntityTenancyPerson1.Dock = DockStyle.Fill;
			}
			// Deposits open without a saved id. The control works on m_EntityData, which
			// EntityDataLoad handed over through EntityDataForce.
			if (e.ControlTag.Equals("1462")) // deposits
			{
				ucEntityTenancyDeposit1.Dock = DockStyle.Fill;
				ucEntityTenancyDeposit1.Visible = true;
			}
		}

		
		/// <summary>
		/// Works like buttonEdit1_ButtonClick, but for the inventory document, and writes to the
		/// inventoryLink column.
		/// </summary>
		private void buttonEdit2_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();

				//set file name to initial value
				if(this.buttonEdit2.EditValue!=null && this.buttonEdit2.EditValue.ToString().Length>0)
					openFileDialog.FileName = this.buttonEdit2.EditValue.ToString();

				DialogResult drOpenFile = openFileDialog.ShowDialog(PTMCSession.SessionInstance.MainForm);

				if (drOpenFile == DialogResult.Cancel)
					return;

				// set the data
				this.buttonEdit2.EditValue = openFileDialog.FileName;
				// save this information in the tenancy
				m_EntityData.Tables[m_EntityTableName].Rows[0]["inventoryLink"] = openFileDialog.FileName;

			}
			catch (System.Exception exc)
			{
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}

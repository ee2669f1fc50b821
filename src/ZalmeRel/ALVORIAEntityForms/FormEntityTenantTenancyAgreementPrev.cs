/*
 * Lets a user view and edit one stored row of the TenantHistory table, together with the tenant's
 * names and the early-warning settings of the chosen property. On load the form wires its lookups
 * and handlers. EntityDataLoad then fills a fresh DataSet with the tenancy, tenant and
 * PropertyDetail tables and binds the controls, and SelectRoomsForProperty narrows the room list
 * to the loaded property. The m_bLoaded flag keeps the property-change handler quiet while data is
 * being bound. OK and Save validate the form and call EntityDataSave, which checks for overlapping
 * tenancies, writes the tenancy, the property settings and the tenancy link in two transactions,
 * and then reloads. A tab strip swaps the detail panel for the tenancy-person control, which needs
 * a saved primary key.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;
using System.Data;
using AlteRix.PTMUtils.PTMUtilsGUI;
using ZalmeRel.PTMBusinessLogic;
using ZalmeRel.PTMReports;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsEvents;


namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Entity form for an existing tenancy agreement.
	/// </summary>
	public class FormEntityTenantTenancyAgreementPrev : AlteRix.ALVORIAEntity.FormBaseEntity
	{

		/// <summary>
		/// Whether data has been loaded in the lookups
		/// </summary>
		bool	m_bLoaded;


        private System.Windows.Forms.Panel panel1;

        private AlteRix.PTMUI.UIPanel UIPanel1;

        private AlteRix.PTMUI.UIPanel UIPanel2;

        private AlteRix.PTMUI.UICaption UICaption1;

		private System.Windows.Forms.Panel panel2;

		private AlteRix.PTMUI.UIGroupBox uiGroupBox3;

		private System.Windows.Forms.Label label6;

		/// <summary>
		/// Hidden editor for the tenancylink value. Its text is made read-only on load, so its
		/// button is the only way to change it: the button opens a file dialog and stores the
		/// chosen path in both the editor and the data row.
		/// </summary>
		private DevExpress.XtraEditors.ButtonEdit buttonEdit1;

		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector2;

		private System.Windows.Forms.Label label4;

		/// <summary>
		/// Deposit editor; it starts hidden, and for existing rows it is also locked on load.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEdit1;

		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Rent editor; before saving, a value of 0 is replaced with DBNull so the form-level
		/// validation does not reject it.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit xspinEdit1;

		private System.Windows.Forms.Label label13;

		private System.Windows.Forms.Label label1;

		private DevExpress.XtraEditors.DateEdit dateEdit2;

		private System.Windows.Forms.Label label11;

		private DevExpress.XtraEditors.DateEdit dateEdit1;

		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;

		/// <summary>
		/// Room lookup whose item list SelectRoomsForProperty rebinds to the habitable rooms of the
		/// current property after loading and after each property change.
		/// </summary>
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;

		private System.Windows.Forms.Label label9;

        /// <summary>
        /// Early-warning weeks, a PropertyDetail column rather than a tenancy column, so it is
        /// saved to the property row in the second transaction of EntityDataSave.
        /// </summary>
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

		private AlteRix.PTMUI.UITabPage uiTabPage1;

				/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Generic constructor for Forms containing one entity and its childs
		/// some Form specific data must be set in each Form specific control creation constructor
		/// </summary>
		public FormEntityTenantTenancyAgreementPrev()
		{

			InitializeComponent();
			
			// These names drive every load and save: EntityDataLoad and EntityDataSave read and
			// write the row whose m_EntityPKColName equals m_EntityPKColValue, and the overlap
			// query excludes that row. The key value and the tenant key m_EntityFKColValue are not
			// set here, so they must be in place before the Load event runs.
			m_EntityTableName = "TenantHistory";
			m_EntityPKColName = "TenantHistoryId";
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

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Builds the layout: a caption, a tab strip docked on top, the detail panel docked left
		/// with three group boxes (tenant names, property and room, period and rent), and the
		/// tenancy-person control filling the rest. Each editor and its label carry the same
		/// Table.Column text in Tag, and the deposit and tenancy-link editors and their labels
		/// start hidden.
		/// </summary>
		private void InitializeComponent() 
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.ucEntityTenancyPerson1 = new ZalmeRel.ALVORIAEntityControls.UCEntityTenancyPerson();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uiGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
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
            this.panel1.Size = new System.Drawing.Size(384, 511);
            this.panel1.TabIndex = 10;
            // 
            // UIPanel1
            // 
            this.UIPanel1.BackColor = System.Drawing.Color.White;
            this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.UIPanel1.Controls.Add(this.UIPanel2);
            this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel1.Location = new System.Drawing.Point(5, 25);
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(374, 481);
            this.UIPanel1.TabIndex = 1;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.UIPanel2.Controls.Add(this.ucEntityTenancyPerson1);
            this.UIPanel2.Controls.Add(this.panel2);
            this.UIPanel2.Controls.Add(this.uiTabPage1);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.DockPadding.All = 1;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(374, 481);
            this.UIPanel2.TabIndex = 0;
            // 
            // ucEntityTenancyPerson1
            // 
            this.ucEntityTenancyPerson1.BackColor = System.Drawing.Color.White;
            this.ucEntityTenancyPerson1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEntityTenancyPerson1.DockPadding.All = 5;
            this.ucEntityTenancyPerson1.EntityDataIsModified = false;
            this.ucEntityTenancyPerson1.EntityForeignKeyValue = "";
            this.ucEntityTenancyPerson1.EntityPrimaryKeyName = "";
            this.ucEntityTenancyPerson1.EntityPrimaryKeyValue = "";
            this.ucEntityTenancyPerson1.Location = new System.Drawing.Point(282, 23);
            this.ucEntityTenancyPerson1.Name = "ucEntityTenancyPerson1";
            this.ucEntityTenancyPerson1.Size = new System.Drawing.Size(91, 457);
            this.ucEntityTenancyPerson1.TabIndex = 15;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.uiGroupBox3);
            this.panel2.Controls.Add(this.uiGroupBox2);
            this.panel2.Controls.Add(this.uiGroupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(1, 23);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(281, 457);
            this.panel2.TabIndex = 13;
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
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
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(132, 155);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(135, 16);
            this.label6.TabIndex = 20;
            this.label6.Tag = "TenantHistory.tenancylink";
            this.label6.Text = "TenantHistory.tenancylink";
            this.label6.Visible = false;
            // 
            // buttonEdit1
            // 
            this.buttonEdit1.EditValue = "buttonEdit1";
            this.buttonEdit1.Location = new System.Drawing.Point(135, 171);
            this.buttonEdit1.Name = "buttonEdit1";
            this.buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEdit1.Size = new System.Drawing.Size(120, 22);
            this.buttonEdit1.StyleController = this.styleControllerInputText;
            this.buttonEdit1.TabIndex = 19;
            this.buttonEdit1.Tag = "TenantHistory.tenancylink";
            this.buttonEdit1.Visible = false;
            // 
            // uiLookUpSelector2
            // 
            this.uiLookUpSelector2.EditValue = null;
            this.uiLookUpSelector2.EntityAlwaysSelectedData = false;
            this.uiLookUpSelector2.Location = new System.Drawing.Point(135, 126);
            this.uiLookUpSelector2.Name = "uiLookUpSelector2";
            this.uiLookUpSelector2.Size = new System.Drawing.Size(120, 21);
            this.uiLookUpSelector2.StyleControllerLookup = this.styleControllerInputText;
            this.uiLookUpSelector2.TabIndex = 12;
            this.uiLookUpSelector2.Tag = "TenantHistory.TenantPaymentTermId";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(132, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(194, 16);
            this.label4.TabIndex = 12;
            this.label4.Tag = "TenantHistory.TenantPaymentTermId";
            this.label4.Text = "TenantHistory.TenantPaymentTermId";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new System.Decimal(new int[] {
                                                                        0,
                                                                        0,
                                                                        0,
                                                                        0});
            this.spinEdit1.Location = new System.Drawing.Point(8, 171);
            this.spinEdit1.Name = "spinEdit1";
            // 
            // spinEdit1.Properties
            // 
            this.spinEdit1.Properties.AutoHeight = false;
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                              new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit1.Properties.NullText = "0";
            this.spinEdit1.Size = new System.Drawing.Size(120, 21);
            this.spinEdit1.StyleController = this.styleControllerInputNumber;
            this.spinEdit1.TabIndex = 13;
            this.spinEdit1.Tag = "TenantHistory.deposit";
            this.spinEdit1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(5, 155);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 16);
            this.label2.TabIndex = 13;
            this.label2.Tag = "TenantHistory.deposit";
            this.label2.Text = "TenantHistory.deposit";
            this.label2.Visible = false;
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
            // 
            // xspinEdit1.Properties
            // 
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
            this.label13.Location = new System.Drawing.Point(5, 110);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(102, 16);
            this.label13.TabIndex = 11;
            this.label13.Tag = "TenantHistory.Rent";
            this.label13.Text = "TenantHistory.Rent";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 16);
            this.label1.TabIndex = 10;
            this.label1.Tag = "TenantHistory.EndDate";
            this.label1.Text = "TenantHistory.EndDate";
            // 
            // dateEdit2
            // 
            this.dateEdit2.EditValue = new System.DateTime(2006, 3, 8, 0, 0, 0, 0);
            this.dateEdit2.Location = new System.Drawing.Point(8, 81);
            this.dateEdit2.Name = "dateEdit2";
            // 
            // dateEdit2.Properties
            // 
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
            // 
            // dateEdit1.Properties
            // 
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
            this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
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
            this.uiLookUpSelector1.TabIndex = 2;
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
            this.spinEdit2.EditValue = new System.Decimal(new int[] {
                                                                        0,
                                                                        0,
                                                                        0,
                                                                        0});
            this.spinEdit2.Location = new System.Drawing.Point(135, 127);
            this.spinEdit2.Name = "spinEdit2";
            // 
            // spinEdit2.Properties
            // 
            this.spinEdit2.Properties.AutoHeight = false;
            this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                               new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit2.Properties.NullText = "0";
            this.spinEdit2.Size = new System.Drawing.Size(60, 21);
            this.spinEdit2.StyleController = this.styleControllerInputNumber;
            this.spinEdit2.TabIndex = 4;
            this.spinEdit2.Tag = "PropertyDetail.EarlyWarningWeeks";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(132, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(182, 16);
            this.label3.TabIndex = 4;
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
            this.checkEdit1.TabIndex = 3;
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
            this.label8.TabIndex = 1;
            this.label8.Tag = "TenantHistory.PropertyId";
            this.label8.Text = "TenantHistory.PropertyId";
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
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
            this.label7.TabIndex = 2;
            this.label7.Tag = "Tenant.FName";
            this.label7.Text = "Tenant.FName";
            // 
            // textEdit9
            // 
            this.textEdit9.EditValue = "Tenant.FName";
            this.textEdit9.Location = new System.Drawing.Point(135, 36);
            this.textEdit9.Name = "textEdit9";
            // 
            // textEdit9.Properties
            // 
            this.textEdit9.Properties.AutoHeight = false;
            this.textEdit9.Size = new System.Drawing.Size(120, 21);
            this.textEdit9.StyleController = this.styleControllerInputTextRO;
            this.textEdit9.TabIndex = 2;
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
            // 
            // textEdit8.Properties
            // 
            this.textEdit8.Properties.AutoHeight = false;
            this.textEdit8.Size = new System.Drawing.Size(120, 21);
            this.textEdit8.StyleController = this.styleControllerInputTextRO;
            this.textEdit8.TabIndex = 1;
            this.textEdit8.Tag = "Tenant.LName";
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.BackColor = System.Drawing.Color.White;
            this.uiTabPage1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.Size = new System.Drawing.Size(372, 22);
            this.uiTabPage1.TabIndex = 12;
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
            this.UICaption1.Size = new System.Drawing.Size(374, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "4024";
            // 
            // FormEntityTenantTenancyAgreementPrev
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 511);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEntityTenantTenancyAgreementPrev";
            this.Tag = "4024";
            this.Text = "4024";
            this.Load += new System.EventHandler(this.FormEntityTenantTenancyAgreementPrev_Load);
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
		/// Form load event, will handle until now unknown data
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormEntityTenantTenancyAgreementPrev_Load(object sender, System.EventArgs e)
		{
			this.DecorateLayout();
			// The tab strip starts on item 1258, so the detail panel is shown and the person
			// control hidden; uiTabPage1_TabPageEvent swaps them later.
			this.ucEntityTenancyPerson1.Visible = false;
			this.ucEntityTenancyPerson1.DecorateLayout();
			uiTabPage1.ToolbarItemAddRange(new System.Collections.ArrayList(new string[]{"1258","1259"}),false);
			uiTabPage1.ToolbarSelectedItem = "1258";
			uiTabPage1.ToolbarItemBackColor		    = System.Drawing.Color.White;
			uiTabPage1.TabPageEvent+=new PTMEClickEventHandler(uiTabPage1_TabPageEvent);

			// call our handler to set the early weeks enabled or not according to the user choise
			this.checkEdit1_EditValueChanged(null,null);
			// we will never let the user select a value from this buttonedit, 
			// we could force him to an event just to enter the value but I thin this
			// ust complicates stuff, I consider only that the value must be entered
			// in the end but not know how it should look like
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)this.buttonEdit1.Properties).ReadOnly=true;
			// Only the text part is read-only; the button stays clickable and
			// buttonEdit1_ButtonClick sets the value.
			this.buttonEdit1.ButtonClick+=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonEdit1_ButtonClick);

			this.CreateToolbar(this.UIPanel1);

			// bind controls to their lookups
			uiLookUpSelectorProp.BindLookUpToDataTable("PropertyDetail"
				,"PropertyId"
				,"PropertyId"
				,"PropertyName"
				,new PTMDBParameterSimple("PortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID)
				,new System.Collections.ArrayList(new string[]{"Description"}));

			// Payment-term lookup; EntityDataSave skips the previous-period handling when the
			// stored term id is "8".
			uiLookUpSelector2.BindLookUpToDataTable("TypeTenantRentTerm"
				,"TypeTenantRentTermId"
				,"TypeTenantRentTermId"
				,"TypeTenantRentTermName");


			// min max bounds for number controls
			SpinMaxMinValue(this.spinEdit2, 1, 12, false);
			// Early-warning weeks are limited to 1 to 12 on the line above; deposit and rent run
			// from 0 to 999999999.
			SpinMaxMinValue(this.spinEdit1,0,999999999,true);
			SpinMaxMinValue(this.xspinEdit1,0,999999999,true);

			// only where  this is not a NEW tenant we will set the prop and 
			// rooms as readonly, just for them to be able to see the right values
			if(m_EntityPKColValue.Length>0)
			{
				// A non-empty key means an existing row, so deposit, start date, payment term,
				// room and property are locked and only shown.
				this.SetControlAsReadOnly(spinEdit1,true,true);
				this.SetControlAsReadOnly(dateEdit1,true,true);
				this.SetControlAsReadOnly(this.uiLookUpSelector2.LookUpEditControl,true,true);
				this.SetControlAsReadOnly(this.uiLookUpSelector1.LookUpEditControl,true,true);
				this.SetControlAsReadOnly(this.uiLookUpSelectorProp.LookUpEditControl,true,true);
				
				// dont load the Rooms until we are really sure what property shall be used
				this.uiLookUpSelector1.EntityAlwaysSelectedData = true;
				// This first binding lists the habitable rooms of every property;
				// SelectRoomsForProperty replaces it once the data is loaded.
				PTMDBParameterSimple param = new PTMDBParameterSimple("RoomIsHabitable",true);
				this.uiLookUpSelector1.BindLookUpToDataTable("Room"
					,"RoomId"
					,"RoomId"
					,"RoomName"
					,param);
			}
			// tenant names, just for label placing
			// readonly data
			this.SetControlAsReadOnly(textEdit8,true);
			this.SetControlAsReadOnly(textEdit9,true);

			// lets subscribe this event here after the control is loaded with the data
			// so we will avoid user change of the ammount beeing lost

			this.checkEdit1.EditValueChanged+=new System.EventHandler(this.checkEdit1_EditValueChanged);
			// Because both handlers are attached only now, the calls above do not reach them;
			// m_bLoaded then guards the binding done inside EntityDataLoad.
			this.uiLookUpSelectorProp.LookUpEditControl.EditValueChanged+=new System.EventHandler(this.LookUpEditControl_EditValueChanged);


			// load and bind data from table(s) to controls
			this.EntityDataLoad();
			// Must follow EntityDataLoad, because it reads PropertyId from the tenancy row that
			// the load places in m_EntityData.
			this.SelectRoomsForProperty();
		}

		/// <summary>
		/// Load data from DB
		/// </summary>
		private void EntityDataLoad()
		{
			// Cleared first so LookUpEditControl_EditValueChanged ignores value changes raised
			// while the controls are rebound.
			this.m_bLoaded = false;

			// load data from our main/sub/other tables
			PTMDBAccess db = new PTMDBAccess();
			// Tenant row selected by the foreign key, which supplies the read-only first and last
			// names.
			System.Data.DataTable tenantDataTable = db.TableDataLoad("Tenant",new PTMDBParameterSimple("TenantId",this.m_EntityFKColValue),true);

			// Tenancy row by primary key; the next line reads Rows[0], so at least one row must
			// come back.
			System.Data.DataTable formDataTable = db.TableDataLoad(this.m_EntityTableName,new PTMDBParameterSimple(this.m_EntityPKColName,this.m_EntityPKColValue),true); 

			// The PropertyDetail row of the tenancy's property supplies the early-warning fields.
			System.Data.DataTable propData = db.TableDataLoad("PropertyDetail",new PTMDBParameterSimple("PropertyId",formDataTable.Rows[0]["PropertyId"].ToString()),true); 

			// Every reload builds a new DataSet, so code elsewhere always looks tables up by name
			// (m_EntityTableName, "PropertyDetail").
			this.m_EntityData = new DataSet();	// create a new instance of the dataset
			this.m_EntityData.Tables.Add(formDataTable);// place our new data
			this.m_EntityData.Tables.Add(tenantDataTable);// place our new data
			this.m_EntityData.Tables.Add(propData);// place our new data
			this.BindControlsToData(); // bind our controls to the datatable(s)

			// set this two values, setting the values of these control fires
			// the events also when we are loading
			this.checkEdit1.EditValue = (bool)propData.Rows[0]["EarlyWarning"];
			// The check box is set just before this because its handler overwrites spinEdit2 with
			// 4 or 0; the stored weeks are written afterwards and take effect, and an empty value
			// becomes 0. Example: EarlyWarning true and weeks 6 gives 4 from the handler, then 6.
			if(propData.Rows[0]["EarlyWarningWeeks"].ToString().Length==0)
			{
				this.spinEdit2.EditValue = 0;
			}
			else
			{
				// The unboxing cast requires the column to hold an Int32.
				this.spinEdit2.EditValue = (int)propData.Rows[0]["EarlyWarningWeeks"];
			}
			// populate our child  table controls with data from main form data
			// dont forget to give also the name of the FK field we are seeking in the
			// main data table!!!
			this.ucEntityTenancyPerson1.EntityDataLoad(this.m_EntityPKColValue);

			// data has been loaded
			this.m_bLoaded = true;
		}


        /// <summary>
        /// Returns true when the tenant already has another tenancy whose dates overlap this one,
        /// after showing message 5036; false means no conflict. The tenant counts both as the main
        /// tenant of a row and as a tenancy person of it.
        /// </summary>
        private bool TestForExistingOverlappingTenancies()
        {
            bool success = false;
            // Dates come from the bound row, so they reflect the user's edits; both must be
            // non-null DateTime values or the casts fail.
            DateTime startDate = (DateTime)this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["StartDate"];
            DateTime endDate = (DateTime)this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["EndDate"];

            // tenant can be the main person or be one of his tenants
            ArrayList paramsArr = new ArrayList();
            // Values are added in the order of @PARAM_1 to @PARAM_10 in the query: tenant key,
            // start twice, end twice, start twice, end twice, then the id to exclude.
            paramsArr.Add(this.m_EntityFKColValue);
            paramsArr.Add(startDate);
            paramsArr.Add(startDate);
            paramsArr.Add(endDate);
            paramsArr.Add(endDate);

            paramsArr.Add(startDate);
            paramsArr.Add(startDate);
            paramsArr.Add(endDate);
            paramsArr.Add(endDate);
            // A new row has no key yet, so an empty string is passed as the id to exclude.
            if (m_EntityPKColValue.Length == 0)
                paramsArr.Add("");
            else
                paramsArr.Add(m_EntityPKColValue);


            PTMDBAccess db = new PTMDBAccess();
            // An existing tenancy S..E overlaps when it covers the new start, covers the new end,
            // or lies wholly inside the new period, with inclusive bounds. Example: new days 1..90
            // and existing 30..60 fail the first two tests but pass the third (30>=1, 60>=1,
            // 30<=90, 60<=90). An existing tenancy ending on day 1 also matches. The left join can
            // repeat a tenancy, and only the row count matters.
            DataTable dTableOverlapping = db.TableDataLoadFreeSQL(@"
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
	"
                , m_EntityTableName, paramsArr);
            if (dTableOverlapping.Rows.Count > 0)
            {
                MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5036").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                success = true;
            }
            return success;
        }

		/// <summary>
		/// Returns true only after both transactions commit, and the caller then closes the form.
		/// Steps: overlap test, end-date confirmation, a first transaction for the previous periods
		/// and the tenancy row, a second for the property settings and tenancy link, then a reload.
		/// </summary>
		private bool EntityDataSave()
		{
			bool      commitTransaction = false;

			// use our prepared call to the db to save our data
			PTMDBAccess	db = new PTMDBAccess();
			try
			{
				// check for overlapping tenancies
				if (TestForExistingOverlappingTenancies() == true)
				{
					return commitTransaction;
				}

				// The stored row, not the bound one, is compared with the edited end date, so the
				// question is asked only when the end date really changed.
				DataTable myDataTable = db.TableDataLoad(this.m_EntityTableName, new PTMDBParameterSimple(this.m_EntityPKColName, this.m_EntityPKColValue), true);
				if (Convert.ToDateTime(myDataTable.Rows[0]["EndDate"]).CompareTo(this.dateEdit2.EditValue) != 0)
				{
					// Answering No returns false, so the form stays open with the user's edits.
					if (MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5121").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return commitTransaction;
				}

				// commence transaction
				db.TransactionStart();
				// Stays true when the previous-period handling is skipped for term "8".
				bool success = true;
		        //address all currenlty existing tenancies for this property
				// only affects rent periods
				// if payment term = 8 those existing tenancies already have periodboundaries which shouldnt be modified
				if (!m_EntityData.Tables[m_EntityTableName].Rows[0]["TenantPaymentTermId"].ToString().Equals("8"))
				{
					PTMBLTenantRents tenantRentPeriods = new PTMBLTenantRents(true);
					// Runs on the same db object, so its writes belong to the transaction just
					// started.
					success = tenantRentPeriods.HandlePreviousTenanciesPeriods(this.m_EntityPKColValue, this.m_EntityData.Tables[this.m_EntityTableName], db);
					tenantRentPeriods = null;
				}

				// save our data
				m_EntityData.Tables[m_EntityTableName].Rows[0]["TenantId"] = m_EntityFKColValue;
				// TenantId is copied from the form's foreign key on the line above. TableDataSave
				// returns the saved table, and the key read back from it is used by every later
				// step.
				System.Data.DataTable savedDataTable = db.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

                // set primary key value of main data from our main form
                m_EntityPKColValue = savedDataTable.Rows[0][m_EntityPKColName].ToString();
                // keep the tenancy period only when the previous periods were handled successfully
				if (success)
				{
					// A failed period adjustment rolls back both the period changes and this
					// tenancy row, and nothing further is saved.
					db.TransactionCommit();
				}
				else
				{
					db.TransactionRollBack();
					MessageBox.Show(this, "The rent periods of the previous tenancies could not be adjusted. The tenancy was not saved.", PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// The form stays open after the rollback.
					return commitTransaction;
				}
				// commence transaction
				db.TransactionStart();
				//save propertyDetail info
				m_EntityData.Tables["PropertyDetail"].Rows[0]["EarlyWarning"] = this.checkEdit1.EditValue;
				// The settings go to whichever PropertyDetail table is in the DataSet, which is
				// the newly selected property after a property change.
				m_EntityData.Tables["PropertyDetail"].Rows[0]["EarlyWarningWeeks"] = this.spinEdit2.EditValue;
				db.TableDataSave(m_EntityData.Tables["PropertyDetail"], "PropertyId", this);

				// may need to save tenancy alink(if any) as well, in this case we need to 
				// relaod the freshly saved main entity in order not to accoun for optimistic
				// concurrency conflict
				// i could have worked directly with the savedDataTable but let us left
				// this like this for the time being
				myDataTable = db.TableDataLoad(this.m_EntityTableName, new PTMDBParameterSimple(this.m_EntityPKColName, this.m_EntityPKColValue), true);
				// set this as well
				myDataTable.Rows[0]["tenancylink"] = this.buttonEdit1.EditValue;
				// and save
				db.TableDataSave(myDataTable, this.m_EntityPKColName, this);

				// commit transaction
				db.TransactionCommit();
				// load our controls again with the freshly saved data
				this.EntityDataLoad();
				// Reached only when the period handling succeeded, so the form closes.
				commitTransaction = success;
			}
			catch (Exception ex)
			{
				// A failure in either transaction is logged with the tenancy table, rolled back
				// and shown, and commitTransaction stays false so the form stays open. A failure
				// in the second transaction comes after the first has already been committed.
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				db.TransactionRollBack();
				MessageBox.Show(this,ex.Message,PTMGUIDecorator.Instance.GetApplicationTitle ,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			db = null;
			return commitTransaction;
		}

		/// <summary>
		/// Handler for all events from the toodbar items used
		/// </summary>
		/// <param name="sender">The object origin of the event</param>
		/// <param name="e">Event arguments, give you the "clicked" item</param>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{

				// what toolbar item 
			if (e.Item.Tag==null)
				return;

			try
			{
				Cursor		    = Cursors.WaitCursor;
				// Validate runs validation for the focused control so its pending edit is taken
				// before the checks below.
				Validate(); // force again validation
			
				// if data need to be checked and saveed for validity
				bool	bPerformLogic = false;

				switch(e.Item.Tag.ToString())
				{
					case "1014"://close
						this.Close();
						break; 


					// OK and Save take the same save path, and both close the form on success.
					case "1011"://ok
						bPerformLogic = true;
						break; 


					case "1012"://save
						bPerformLogic = true; 
						break;

					case "1160"://Help
						this.HelpHandle(this.Tag.ToString());
						break; 
			
					default:
						// An unknown tag throws, and the catch below shows its text as a message.
						throw(new Exception("What tag??? Did you changed a tag in the layout without looking here?"));

				}
				if (bPerformLogic)
				{
					// here we want to allow the user to save the event
					// even if the value is 0, the field is not mandatory field but
					// if the user types a 0 after it saved before he will not be
					// allowed to save, this is the "falsh" us FocusedValueChanged 
					// event, when the user changes an amount...., by this we
					// we escape this validation sunning out every 0
					if(this.xspinEdit1.Value==0)
					{
						// The row therefore stores no rent instead of 0.
						this.xspinEdit1.EditValue = System.DBNull.Value;
					}
					// lets perfrom a manual validation test
					if (PerformFormLevelValidation()==false)
					{
						return;
					}

                    // TestPeriodStartEnd checks the start and end editors, and false stops the
                    // save.
                    if (TestPeriodStartEnd(this.dateEdit1, this.dateEdit2, false) == false)
                    {
                        return; 
                    }
					// save our data 
					// in case of a successfull save close the form
					// in any case dont let data be commited
					if (EntityDataSave())
					{
						// Closed only when EntityDataSave returns true; on any false result the
						// form stays open with its edits.
						this.Close(); 
					}	
				}
			}
			catch( Exception ex )
			{
				// show exception
				MessageBox.Show(this,ex.Message,PTMGUIDecorator.Instance.GetApplicationTitle ,MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}
			finally
			{
				// Restores the cursor on every path, including the early returns above.
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}


		/// <summary>
		/// Called once directly on load with null arguments, then on every check change. Checked:
		/// the label is enabled, and the weeks become editable and set to 4. Unchecked: the weeks
		/// are locked and set to 0. Because it always overwrites spinEdit2, code that loads stored
		/// weeks sets them after the check box.
		/// </summary>
		private void checkEdit1_EditValueChanged(object sender, System.EventArgs e)
		{
			bool	b = checkEdit1.Checked;
			// centralized place for early days, disable controls and set numbers
			this.label3.Enabled = b;

			this.SetControlAsReadOnly(this.spinEdit2,!b);
			if(b)
			{
				this.spinEdit2.EditValue = 4;
			}
			else
			{
				this.spinEdit2.EditValue = 0;
			}
		}

		/// <summary>
		/// Handler for changes in the Property selection used for validation of some settings
		/// reduces the complexity of the datamodel 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LookUpEditControl_EditValueChanged(object sender, System.EventArgs e)
		{
			// Reloads PropertyDetail for the newly selected property and swaps it into the
			// DataSet, so the early-warning editors and the later save use that property. It also
			// copies the id into the tenancy row before refreshing the rooms. Errors appear in a
			// plain message box.
			try
			{
				// avoid havin this handler triggered in the first time databound
				if (!this.m_bLoaded)
					return;

				// when the user changes the selection will update with the new values
				// reasign to our data
				PTMDBAccess	db = new PTMDBAccess();
				System.Data.DataTable propData = db.TableDataLoad("PropertyDetail",new PTMDBParameterSimple("PropertyId",this.uiLookUpSelectorProp.EditValue),true); 
				// remove the table	first
				this.m_EntityData.Tables.Remove("PropertyDetail");
				// Removed by name and then added, so only the new property's table remains for
				// EntityDataSave.
				this.m_EntityData.Tables.Add(propData);

				// and set the values as well accoridingly
				this.checkEdit1.EditValue = (bool)propData.Rows[0]["EarlyWarning"];
				if(propData.Rows[0]["EarlyWarningWeeks"].ToString().Length==0)
				{
					this.spinEdit2.EditValue = 0;
				}
				else
				{
					// As in EntityDataLoad, the weeks are set after the check box because its
					// handler overwrites them.
					this.spinEdit2.EditValue = (int)propData.Rows[0]["EarlyWarningWeeks"];
				}
				// and the value to the main table
				this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["PropertyId"] = this.uiLookUpSelectorProp.EditValue;

				// update the rooms lookup according to the data from the current selected property
				this.SelectRoomsForProperty();

			}
			catch( Exception ex )
			{
				// show exception
				MessageBox.Show(this,ex.Message); 
			}

		}

		private void buttonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			try
			{
			
				// you could give a start fodler for this objecy 
				OpenFileDialog	openFile = new OpenFileDialog();
				// The dialog starts with the current path only when one is set.
				if(this.buttonEdit1.EditValue != null)
				{
					if(this.buttonEdit1.EditValue.ToString().Length>0)
					{
						openFile.FileName = this.buttonEdit1.EditValue.ToString();
					}
				}

				// Cancel leaves both the editor and the row unchanged.
				if(openFile.ShowDialog(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm)==DialogResult.Cancel)
				{
					return;
				}
				// Stored in both places; EntityDataSave later writes buttonEdit1's value into the
				// reloaded tenancy row.
				this.buttonEdit1.EditValue = openFile.FileName;
				
				// set to the table part as well
				this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["tenancylink"] = openFile.FileName;
	

			}
			catch( Exception ex )
			{
				// show exception
				MessageBox.Show(this,ex.Message,PTMGUIDecorator.Instance.GetApplicationTitle ,MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}
		}

		/// <summary>
		/// This method handles structure changes according to the selected Property in datasource
		/// 
		/// </summary>
		private void SelectRoomsForProperty()
		{
			// Rebinds the room lookup to rooms that are habitable and belong to the PropertyId in
			// the tenancy row, so that row must already be in m_EntityData.
			try
			{
				// changes fro a certain property, get the list of habitable  rooms for it 
				PTMDBParameterSimple param = new PTMDBParameterSimple("RoomIsHabitable",true);
				param.Add("PropertyId",this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["PropertyId"].ToString());
				this.uiLookUpSelector1.BindLookUpToDataTable("Room"
					,"RoomId"
					,"RoomId"
					,"RoomName"
					,param);
			}
			catch( Exception ex )
			{
				// show exception
				MessageBox.Show(this,ex.Message,PTMGUIDecorator.Instance.GetApplicationTitle ,MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}
		}

		


		/// <summary>
		/// Handle the page change for the tabpage inside
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void uiTabPage1_TabPageEvent(object sender, PTMEControlEventArgs e)
		{
			// Item 1258 shows the detail panel and 1259 shows the tenancy-person control; panel2
			// is always set to the inverse of the person control's visibility.
			if(	e.ControlTag.Equals("1258") )
			{
				this.ucEntityTenancyPerson1.Visible = false;
				panel2.Visible = !this.ucEntityTenancyPerson1.Visible;
			}

			if(	e.ControlTag.Equals("1259"))
			{
				// user wants to add a new tenancy person -> but the Tenant Aggreement
				// must be saved first so we have the PK of the parent object
				if (m_EntityPKColValue.Length ==0)
				{
					// The view stays unchanged until the agreement has a key.
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5099").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				this.ucEntityTenancyPerson1.Visible = true;
				panel2.Visible = !this.ucEntityTenancyPerson1.Visible;
			}
		}

	}
}

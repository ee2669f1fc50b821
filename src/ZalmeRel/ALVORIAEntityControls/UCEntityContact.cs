/*
 * Edits one contact record by loading its Contact row, its Address row and its link to the
 * session's current portfolio into one DataSet. After load, the base class binds that DataSet to
 * the editors. Saving first normalises the web-site field and validates the form and e-mail. For
 * new records it then checks for duplicate names, and finally writes Address, then Contact, then
 * the portfolio link in one transaction. Deleting is refused while any of ten related tables still
 * refers to the contact; otherwise the address, contact and portfolio links are removed together.
 * Save and delete both depend on m_EntityData and m_EntityPKColValue, which EntityDataLoad sets,
 * and the two buttons open the contacts report or Outlook export and the Outlook import.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsOutlook;
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMReports.ReportClasses;
using ZalmeRel.ALVORIAReports.ReportForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Each editor's Tag has the form Table.Column and matches a table loaded by EntityDataLoad,
	/// for example "Contact.Email" on textEdit10, the field EntityDataSave checks for a valid
	/// address.
	/// </summary>
	public class UCEntityContact : AlteRix.ALVORIAEntity.UCEntityBase
	{
		// local vars
		private const string HTTP_ADDRESS_START = "http://";
		// UI stuff

		private AlteRix.PTMUI.UIGroupBox UIGroupBox4;
		private System.Windows.Forms.Label label15;
		private DevExpress.XtraEditors.TextEdit textEdit7;
		private System.Windows.Forms.Label label14;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.TextEdit textEdit8;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.TextEdit textEdit13;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox3;
		private System.Windows.Forms.Label label21;
		private DevExpress.XtraEditors.TextEdit textEdit18;
		private System.Windows.Forms.Label label11;
		private DevExpress.XtraEditors.TextEdit textEdit9;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.TextEdit textEdit12;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// E-mail editor. EntityDataSave checks it only when it is non-empty, and on failure it
		/// returns focus here with the text selected.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit textEdit10;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.TextEdit textEdit6;
		private System.Windows.Forms.Label label19;
		private DevExpress.XtraEditors.TextEdit textEdit16;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.TextEdit textEdit11;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private DevExpress.XtraEditors.TextEdit textEdit4;
		/// <summary>
		/// Country lookup inside the address group, bound in DecorateLayout to the Country table
		/// and ordered by CountryName.
		/// </summary>
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorCoutry;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private System.Windows.Forms.Label label16;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		/// <summary>
		/// Contact title lookup, bound in DecorateLayout to TypeContactTitle with editing of
		/// entries allowed.
		/// </summary>
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelector3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label20;
		private DevExpress.XtraEditors.TextEdit textEdit17;
		/// <summary>
		/// Portfolio-link check box. Checked means a SysPortfolioContact row joins this contact to
		/// the session's current portfolio; unchecked means EntityDataSave deletes that row.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		/// <summary>
		/// Report or Outlook-export button. Its Click handler is attached in UCEntityContact_Load
		/// rather than in InitializeComponent.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		/// <summary>
		/// Outlook-import button, wired to simpleButton2_Click in InitializeComponent and disabled
		/// on load when Outlook isn't installed.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Raised only by simpleButton2_Click, after the import dialog closes with OK and reports
        /// that contacts were imported; this control does no reload of its own.
        /// </summary>
        public event EventHandler ContactsImported;

		#region Windows Forms UC plumbing

		public UCEntityContact()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// set the DB stuff
			this.m_EntityPKColName = "ContactId";
			// These two names drive the base class's generic load, save and delete: the "Contact"
			// table and its "ContactId" key.
			this.m_EntityTableName = "Contact";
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
			this.UIGroupBox4 = new AlteRix.PTMUI.UIGroupBox();
			this.uiLookUpSelectorCoutry = new AlteRix.PTMUI.UILookUpSelector();
			this.label15 = new System.Windows.Forms.Label();
			this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
			this.label14 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.textEdit13 = new DevExpress.XtraEditors.TextEdit();
			this.UIGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.label20 = new System.Windows.Forms.Label();
			this.textEdit17 = new DevExpress.XtraEditors.TextEdit();
			this.UILookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
			this.label5 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.textEdit18 = new DevExpress.XtraEditors.TextEdit();
			this.label11 = new System.Windows.Forms.Label();
			this.textEdit9 = new DevExpress.XtraEditors.TextEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.textEdit12 = new DevExpress.XtraEditors.TextEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.textEdit10 = new DevExpress.XtraEditors.TextEdit();
			this.label8 = new System.Windows.Forms.Label();
			this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
			this.label19 = new System.Windows.Forms.Label();
			this.textEdit16 = new DevExpress.XtraEditors.TextEdit();
			this.label7 = new System.Windows.Forms.Label();
			this.textEdit11 = new DevExpress.XtraEditors.TextEdit();
			this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label16 = new System.Windows.Forms.Label();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit13.Properties)).BeginInit();
			this.UIGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit17.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit18.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit12.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit16.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit11.Properties)).BeginInit();
			this.UIGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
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
			// UIGroupBox4
			// 
			this.UIGroupBox4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox4.Controls.Add(this.uiLookUpSelectorCoutry);
			this.UIGroupBox4.Controls.Add(this.label15);
			this.UIGroupBox4.Controls.Add(this.textEdit7);
			this.UIGroupBox4.Controls.Add(this.label14);
			this.UIGroupBox4.Controls.Add(this.textEdit1);
			this.UIGroupBox4.Controls.Add(this.label10);
			this.UIGroupBox4.Controls.Add(this.label9);
			this.UIGroupBox4.Controls.Add(this.textEdit2);
			this.UIGroupBox4.Controls.Add(this.label3);
			this.UIGroupBox4.Controls.Add(this.textEdit8);
			this.UIGroupBox4.Controls.Add(this.label4);
			this.UIGroupBox4.Controls.Add(this.textEdit13);
			this.UIGroupBox4.Location = new System.Drawing.Point(152, 10);
			this.UIGroupBox4.Name = "UIGroupBox4";
			this.UIGroupBox4.Size = new System.Drawing.Size(389, 110);
			this.UIGroupBox4.TabIndex = 1;
			this.UIGroupBox4.Tag = "1031";
			// 
			// uiLookUpSelectorCoutry
			// 
			this.uiLookUpSelectorCoutry.EditValue = null;
			this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorCoutry.Location = new System.Drawing.Point(262, 81);
			this.uiLookUpSelectorCoutry.Name = "uiLookUpSelectorCoutry";
			this.uiLookUpSelectorCoutry.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelectorCoutry.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorCoutry.TabIndex = 5;
			this.uiLookUpSelectorCoutry.Tag = "Address.Country";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(132, 64);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(81, 13);
			this.label15.TabIndex = 3;
			this.label15.Tag = "Address.County";
			this.label15.Text = "Address.County";
			// 
			// textEdit7
			// 
			this.textEdit7.EditValue = "Address.County";
			this.textEdit7.Location = new System.Drawing.Point(135, 81);
			this.textEdit7.Name = "textEdit7";
			this.textEdit7.Properties.AutoHeight = false;
			this.textEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit7.Size = new System.Drawing.Size(120, 21);
			this.textEdit7.StyleController = this.styleControllerInputText;
			this.textEdit7.TabIndex = 3;
			this.textEdit7.Tag = "Address.County";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(259, 19);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(94, 13);
			this.label14.TabIndex = 4;
			this.label14.Tag = "Address.PostCode";
			this.label14.Text = "Address.PostCode";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "Address.PostCode";
			this.textEdit1.Location = new System.Drawing.Point(262, 36);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit1.Size = new System.Drawing.Size(120, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 4;
			this.textEdit1.Tag = "Address.PostCode";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(259, 64);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(84, 13);
			this.label10.TabIndex = 5;
			this.label10.Tag = "Address.Country";
			this.label10.Text = "Address.Country";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(132, 19);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(65, 13);
			this.label9.TabIndex = 2;
			this.label9.Tag = "Address.City";
			this.label9.Text = "Address.City";
			// 
			// textEdit2
			// 
			this.textEdit2.EditValue = "Address.City";
			this.textEdit2.Location = new System.Drawing.Point(135, 36);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Properties.AutoHeight = false;
			this.textEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit2.Size = new System.Drawing.Size(120, 21);
			this.textEdit2.StyleController = this.styleControllerInputText;
			this.textEdit2.TabIndex = 2;
			this.textEdit2.Tag = "Address.City";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 13);
			this.label3.TabIndex = 1;
			this.label3.Tag = "Address.Line2";
			this.label3.Text = "Address.Line2";
			// 
			// textEdit8
			// 
			this.textEdit8.EditValue = "Address.Line2";
			this.textEdit8.Location = new System.Drawing.Point(8, 81);
			this.textEdit8.Name = "textEdit8";
			this.textEdit8.Properties.AutoHeight = false;
			this.textEdit8.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit8.Size = new System.Drawing.Size(120, 21);
			this.textEdit8.StyleController = this.styleControllerInputText;
			this.textEdit8.TabIndex = 1;
			this.textEdit8.Tag = "Address.Line2";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 19);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(74, 13);
			this.label4.TabIndex = 0;
			this.label4.Tag = "Address.Line1";
			this.label4.Text = "Address.Line1";
			// 
			// textEdit13
			// 
			this.textEdit13.EditValue = "Address.Line1";
			this.textEdit13.Location = new System.Drawing.Point(8, 36);
			this.textEdit13.Name = "textEdit13";
			this.textEdit13.Properties.AutoHeight = false;
			this.textEdit13.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit13.Size = new System.Drawing.Size(120, 21);
			this.textEdit13.StyleController = this.styleControllerInputText;
			this.textEdit13.TabIndex = 0;
			this.textEdit13.Tag = "Address.Line1";
			// 
			// UIGroupBox3
			// 
			this.UIGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox3.Controls.Add(this.label20);
			this.UIGroupBox3.Controls.Add(this.textEdit17);
			this.UIGroupBox3.Controls.Add(this.UILookUpSelector3);
			this.UIGroupBox3.Controls.Add(this.label5);
			this.UIGroupBox3.Controls.Add(this.label21);
			this.UIGroupBox3.Controls.Add(this.textEdit18);
			this.UIGroupBox3.Controls.Add(this.label11);
			this.UIGroupBox3.Controls.Add(this.textEdit9);
			this.UIGroupBox3.Controls.Add(this.label6);
			this.UIGroupBox3.Controls.Add(this.textEdit12);
			this.UIGroupBox3.Controls.Add(this.label12);
			this.UIGroupBox3.Controls.Add(this.textEdit10);
			this.UIGroupBox3.Controls.Add(this.label8);
			this.UIGroupBox3.Controls.Add(this.textEdit6);
			this.UIGroupBox3.Controls.Add(this.label19);
			this.UIGroupBox3.Controls.Add(this.textEdit16);
			this.UIGroupBox3.Controls.Add(this.label7);
			this.UIGroupBox3.Controls.Add(this.textEdit11);
			this.UIGroupBox3.Location = new System.Drawing.Point(7, 125);
			this.UIGroupBox3.Name = "UIGroupBox3";
			this.UIGroupBox3.Size = new System.Drawing.Size(390, 155);
			this.UIGroupBox3.TabIndex = 2;
			this.UIGroupBox3.Tag = "1070";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(8, 64);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(76, 13);
			this.label20.TabIndex = 3;
			this.label20.Tag = "Contact.Initials";
			this.label20.Text = "Contact.Initials";
			// 
			// textEdit17
			// 
			this.textEdit17.EditValue = "Contact.Initials";
			this.textEdit17.Location = new System.Drawing.Point(8, 81);
			this.textEdit17.Name = "textEdit17";
			this.textEdit17.Properties.AutoHeight = false;
			this.textEdit17.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit17.Size = new System.Drawing.Size(120, 21);
			this.textEdit17.StyleController = this.styleControllerInputText;
			this.textEdit17.TabIndex = 3;
			this.textEdit17.Tag = "Contact.Initials";
			// 
			// UILookUpSelector3
			// 
			this.UILookUpSelector3.EditValue = null;
			this.UILookUpSelector3.EntityAlwaysSelectedData = false;
			this.UILookUpSelector3.Location = new System.Drawing.Point(8, 36);
			this.UILookUpSelector3.Name = "UILookUpSelector3";
			this.UILookUpSelector3.Size = new System.Drawing.Size(120, 21);
			this.UILookUpSelector3.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelector3.TabIndex = 0;
			this.UILookUpSelector3.Tag = "Contact.ContactTitleTypeId";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 19);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(137, 13);
			this.label5.TabIndex = 0;
			this.label5.Tag = "Contact.ContactTitleTypeId";
			this.label5.Text = "Contact.ContactTitleTypeId";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(262, 109);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(125, 13);
			this.label21.TabIndex = 8;
			this.label21.Tag = "Contact.ContactWebSite";
			this.label21.Text = "Contact.ContactWebSite";
			// 
			// textEdit18
			// 
			this.textEdit18.EditValue = "Contact.ContactWebSite";
			this.textEdit18.Location = new System.Drawing.Point(262, 126);
			this.textEdit18.Name = "textEdit18";
			this.textEdit18.Properties.AutoHeight = false;
			this.textEdit18.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit18.Size = new System.Drawing.Size(120, 21);
			this.textEdit18.StyleController = this.styleControllerInputText;
			this.textEdit18.TabIndex = 8;
			this.textEdit18.Tag = "Contact.ContactWebSite";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(8, 109);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(101, 13);
			this.label11.TabIndex = 6;
			this.label11.Tag = "Contact.ContactFax";
			this.label11.Text = "Contact.ContactFax";
			// 
			// textEdit9
			// 
			this.textEdit9.EditValue = "Contact.ContactFax";
			this.textEdit9.Location = new System.Drawing.Point(8, 126);
			this.textEdit9.Name = "textEdit9";
			this.textEdit9.Properties.AutoHeight = false;
			this.textEdit9.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit9.Size = new System.Drawing.Size(120, 21);
			this.textEdit9.StyleController = this.styleControllerInputText;
			this.textEdit9.TabIndex = 6;
			this.textEdit9.Tag = "Contact.ContactFax";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(135, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(62, 13);
			this.label6.TabIndex = 4;
			this.label6.Tag = "Contact.Tel";
			this.label6.Text = "Contact.Tel";
			// 
			// textEdit12
			// 
			this.textEdit12.EditValue = "Contact.Tel";
			this.textEdit12.Location = new System.Drawing.Point(135, 81);
			this.textEdit12.Name = "textEdit12";
			this.textEdit12.Properties.AutoHeight = false;
			this.textEdit12.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit12.Size = new System.Drawing.Size(120, 21);
			this.textEdit12.StyleController = this.styleControllerInputText;
			this.textEdit12.TabIndex = 4;
			this.textEdit12.Tag = "Contact.Tel";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(135, 109);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 13);
			this.label12.TabIndex = 7;
			this.label12.Tag = "Contact.Email";
			this.label12.Text = "Contact.Email";
			// 
			// textEdit10
			// 
			this.textEdit10.EditValue = "Contact.Email";
			this.textEdit10.Location = new System.Drawing.Point(135, 126);
			this.textEdit10.Name = "textEdit10";
			this.textEdit10.Properties.AutoHeight = false;
			this.textEdit10.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit10.Size = new System.Drawing.Size(120, 21);
			this.textEdit10.StyleController = this.styleControllerInputText;
			this.textEdit10.TabIndex = 7;
			this.textEdit10.Tag = "Contact.Email";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(262, 19);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(81, 13);
			this.label8.TabIndex = 2;
			this.label8.Tag = "Contact.LName";
			this.label8.Text = "Contact.LName";
			// 
			// textEdit6
			// 
			this.textEdit6.EditValue = "Contact.LName";
			this.textEdit6.Location = new System.Drawing.Point(262, 36);
			this.textEdit6.Name = "textEdit6";
			this.textEdit6.Properties.AutoHeight = false;
			this.textEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit6.Size = new System.Drawing.Size(120, 21);
			this.textEdit6.StyleController = this.styleControllerInputText;
			this.textEdit6.TabIndex = 2;
			this.textEdit6.Tag = "Contact.LName";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(262, 64);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(78, 13);
			this.label19.TabIndex = 5;
			this.label19.Tag = "Contact.Mobile";
			this.label19.Text = "Contact.Mobile";
			// 
			// textEdit16
			// 
			this.textEdit16.EditValue = "Contact.Mobile";
			this.textEdit16.Location = new System.Drawing.Point(262, 81);
			this.textEdit16.Name = "textEdit16";
			this.textEdit16.Properties.AutoHeight = false;
			this.textEdit16.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit16.Size = new System.Drawing.Size(120, 21);
			this.textEdit16.StyleController = this.styleControllerInputText;
			this.textEdit16.TabIndex = 5;
			this.textEdit16.Tag = "Contact.Mobile";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(135, 19);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(81, 13);
			this.label7.TabIndex = 1;
			this.label7.Tag = "Contact.FName";
			this.label7.Text = "Contact.FName";
			// 
			// textEdit11
			// 
			this.textEdit11.EditValue = "Contact.FName";
			this.textEdit11.Location = new System.Drawing.Point(135, 36);
			this.textEdit11.Name = "textEdit11";
			this.textEdit11.Properties.AutoHeight = false;
			this.textEdit11.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit11.Size = new System.Drawing.Size(120, 21);
			this.textEdit11.StyleController = this.styleControllerInputText;
			this.textEdit11.TabIndex = 1;
			this.textEdit11.Tag = "Contact.FName";
			// 
			// UIGroupBox1
			// 
			this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox1.Controls.Add(this.label2);
			this.UIGroupBox1.Controls.Add(this.label1);
			this.UIGroupBox1.Controls.Add(this.textEdit3);
			this.UIGroupBox1.Controls.Add(this.textEdit4);
			this.UIGroupBox1.Location = new System.Drawing.Point(7, 10);
			this.UIGroupBox1.Name = "UIGroupBox1";
			this.UIGroupBox1.Size = new System.Drawing.Size(137, 110);
			this.UIGroupBox1.TabIndex = 0;
			this.UIGroupBox1.Tag = "1069";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(102, 13);
			this.label2.TabIndex = 1;
			this.label2.Tag = "Contact.Occupation";
			this.label2.Text = "Contact.Occupation";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 13);
			this.label1.TabIndex = 0;
			this.label1.Tag = "Contact.ContactName";
			this.label1.Text = "Contact.ContactName";
			// 
			// textEdit3
			// 
			this.textEdit3.EditValue = "Contact.ContactName";
			this.textEdit3.Location = new System.Drawing.Point(8, 36);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Properties.AutoHeight = false;
			this.textEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit3.Size = new System.Drawing.Size(120, 21);
			this.textEdit3.StyleController = this.styleControllerInputText;
			this.textEdit3.TabIndex = 0;
			this.textEdit3.Tag = "Contact.ContactName";
			// 
			// textEdit4
			// 
			this.textEdit4.EditValue = "Contact.Occupation";
			this.textEdit4.Location = new System.Drawing.Point(8, 81);
			this.textEdit4.Name = "textEdit4";
			this.textEdit4.Properties.AutoHeight = false;
			this.textEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit4.Size = new System.Drawing.Size(120, 21);
			this.textEdit4.StyleController = this.styleControllerInputText;
			this.textEdit4.TabIndex = 1;
			this.textEdit4.Tag = "Contact.Occupation";
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.checkEdit1);
			this.uiGroupBox2.Controls.Add(this.memoEdit1);
			this.uiGroupBox2.Controls.Add(this.label16);
			this.uiGroupBox2.Location = new System.Drawing.Point(404, 125);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(263, 155);
			this.uiGroupBox2.TabIndex = 3;
			this.uiGroupBox2.Tag = "Contact.Notes";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(5, 109);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.AutoHeight = false;
			this.checkEdit1.Properties.Caption = "1235";
			this.checkEdit1.Size = new System.Drawing.Size(120, 37);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 1;
			this.checkEdit1.Tag = "1235";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "Contact.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(8, 36);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.memoEdit1.Size = new System.Drawing.Size(247, 66);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 0;
			this.memoEdit1.Tag = "Contact.Notes";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(5, 19);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(75, 13);
			this.label16.TabIndex = 0;
			this.label16.Tag = "Contact.Notes";
			this.label16.Text = "Contact.Notes";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(547, 83);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(120, 37);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 2;
			this.simpleButton1.Tag = "1236";
			this.simpleButton1.Text = "1236";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(547, 30);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(120, 37);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 2;
			this.simpleButton2.Tag = "1373";
			this.simpleButton2.Text = "1373";
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
			// 
			// UCEntityContact
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.simpleButton1);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.uiGroupBox2);
			this.Controls.Add(this.UIGroupBox4);
			this.Controls.Add(this.UIGroupBox3);
			this.Controls.Add(this.UIGroupBox1);
			this.Name = "UCEntityContact";
			this.Size = new System.Drawing.Size(688, 291);
			this.Load += new System.EventHandler(this.UCEntityContact_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIGroupBox4.ResumeLayout(false);
			this.UIGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit13.Properties)).EndInit();
			this.UIGroupBox3.ResumeLayout(false);
			this.UIGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit17.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit18.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit12.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit16.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit11.Properties)).EndInit();
			this.UIGroupBox1.ResumeLayout(false);
			this.UIGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			this.uiGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Entity overrides

		#region Windows Forms UC plumbing

		/// <summary>
		/// Runs when the control loads. It makes the check box and report button captions wrap,
		/// which their 120-pixel width needs for longer text, and it gates the import button on
		/// Outlook being installed.
		/// </summary>
		private void UCEntityContact_Load(object sender, System.EventArgs e)
		{
			// set the WordWrap doohickeys
			this.checkEdit1.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.simpleButton1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;

			// wire up generic menu buttons
			this.simpleButton1.Click+= new EventHandler(simpleButton1_Click);

			// if the Outlook Interop isn't installed then disable the import button
			simpleButton2.Enabled = ALVORIAOutlookManager.OutlookInstalled;
		}
		#endregion

        public override void DecorateLayout()
        {
            // The base layout runs first, and only then are the two lookups configured and bound
            // to their tables.
            base.DecorateLayout();

            UILookUpSelector3.EntityCanEditEntries = true;
            // Contact titles can be edited from the lookup. The country list always shows the
            // selected data and is sorted by name.
            UILookUpSelector3.BindLookUpToDataTable("TypeContactTitle","TypeContactTitleId","TypeContactTitleId","TypeContactTitleName",null,null);

            uiLookUpSelectorCoutry.EntityAlwaysSelectedData = true;
            uiLookUpSelectorCoutry.BindLookUpToDataTable("Country","CountryId","CountryName","CountryName",null,null);
            uiLookUpSelectorCoutry.EntityOrderByColumn = "CountryName";

        }

        
		/// <summary>
		/// Returns true only when the transaction commits. It returns false without touching the
		/// database for an unsaved record, an empty contact table, or any linked table, and returns
		/// false after rollback and a message on an exception.
		/// </summary>
		public override bool EntityDataDelete()
		{
			bool bDeleted = false;

			// An empty key means the record has never been saved, so there's nothing in the
			// database to delete.
			if (m_EntityPKColValue.Length == 0)
				return bDeleted;
			// An empty contact table, for instance when no row matched the key, also ends the
			// delete quietly.
			if (m_EntityData.Tables[m_EntityTableName].Rows.Count == 0)
				return bDeleted;

			// Fail if this contact is linked to other tables
			if (IsTableContainingContact("Insurance", "ContactId"))
				return false;
			// Each check below opens its own message box when it finds a link. The first table
			// that still refers to this contact stops the delete, so at most one message is shown.
			if (IsTableContainingContact("MortgageAndLoan", "ContactId"))
				return false;
			// The linking column name differs per table, so each table is passed with its own
			// column, e.g. PExpenseContactId in PropertyExpense.
			if (IsTableContainingContact("PropertyExpense", "PExpenseContactId"))
				return false;
			if (IsTableContainingContact("PropertyInsurance", "PInsContactId"))
				return false;
			if (IsTableContainingContact("PropertyMaintenance", "PropMaintenanceContactId"))
				return false;
			if (IsTableContainingContact("PropertySafetyCert", "PCSContactId"))
				return false;
			if (IsTableContainingContact("PropertyUtility", "PUtilContactId"))
				return false;
			if (IsTableContainingContact("Rate", "ContactId"))
				return false;
			if (IsTableContainingContact("Selling", "ContactId"))
				return false;
			if (IsTableContainingContact("Valuation", "ContactId"))
				return false;

			// delete - start a transaction
			PTMDBAccess dbAccess = new PTMDBAccess();
			// All three deletes share one transaction, so a failure part-way through leaves the
			// address, contact and portfolio links as they were.
			try
			{
				// Start transaction
				dbAccess.TransactionStart();

				// Address
				dbAccess.TableDataDelete("Address", "AddressId", new PTMDBParameterSimple("AddressId", m_EntityData.Tables["Address"].Rows[0]["AddressId"].ToString()), this);

				//delete the Contact table itself
				dbAccess.TableDataDelete("Contact", "ContactId", new PTMDBParameterSimple("ContactId", m_EntityPKColValue), this);

				// delete the portfolio links of the contact
				dbAccess.TableDataDelete("SysPortfolioContact", "spcId", new PTMDBParameterSimple("spcContactId", m_EntityPKColValue), this);

				// All done
				dbAccess.TransactionCommit();

				// close up
				bDeleted = true;
			}

			catch (Exception E)
			{
				// log it centrally
				PTMCSession.LogEventToFile(E, m_EntityData.Tables[m_EntityTableName]);
				// undo whatever inserts/updates/deletes happened
				dbAccess.TransactionRollBack();
				// The exception text is shown as is, and bDeleted stays false.
				MessageBox.Show(this, E.Message, PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

			return bDeleted;
		}


		/// <summary>
		/// Counts the rows in the given table whose column holds this contact's key. Returns true
		/// and tells the user when any exist, which blocks the delete; zero rows returns false
		/// quietly.
		/// </summary>
		private bool IsTableContainingContact( string strTableName, string strColumnName)
		{
			// Get the count
			PTMDBAccess dbAccess = new PTMDBAccess();
			// The count uses a new PTMDBAccess outside any transaction, which is why every check
			// runs before the delete transaction starts.
			int nCount = dbAccess.TableDataRecordCount(strTableName, new PTMDBParameterSimple(strColumnName, m_EntityPKColValue));
			if (nCount != 0)
			{
				// a record has been found - tell the user, and set the flag
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5017").resourceText,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only after the commit. Every early return inside the try, whether from
		/// validation, bad e-mail, empty data or a duplicate name, returns false without opening a
		/// transaction.
		/// </summary>
		public override bool EntityDataSave()
		{
			bool bSaved = false;

			// always start with the DB connection
			PTMDBAccess dbAccess = new PTMDBAccess();

			// just before save - check some things here
			try 
			{
				string strHttpAddress = this.textEdit18.EditValue.ToString().Trim().ToLower();
				bool bHasHttpAddress = strHttpAddress.StartsWith(HTTP_ADDRESS_START);
				bHasHttpAddress = bHasHttpAddress || strHttpAddress.StartsWith("https://");
				bHasHttpAddress = bHasHttpAddress || strHttpAddress.StartsWith("ftp://");

				if (!bHasHttpAddress)
				{
					this.textEdit18.EditValue = HTTP_ADDRESS_START + strHttpAddress; 
				}

				// Form-level validation reports its own problems; here a false result just ends
				// the save.
				if (!PerformFormLevelValidation())
					return bSaved;

				// An empty e-mail is allowed; only a non-empty one has to pass the format test. On
				// failure, focus goes back to the field with its text selected so it can be
				// corrected.
				if (this.textEdit10.EditValue.ToString().Length != 0)
				{
					if (!PTMBLCommonUtilities.TestForValidEMail(this.textEdit10.EditValue.ToString()))
					{
						MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5020").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.textEdit10.Focus();
                        this.textEdit10.SelectAll();
                        return bSaved;
					}
				}

				// Test whether an dataset is doesn't exist, and just return if so
				if (m_EntityData.Tables[m_EntityTableName].Rows.Count == 0)
					return bSaved;

				// duplication test - see if the contact name exists already if this record is new
				if (m_EntityPKColValue.Length == 0)
				{
					// stuff is OK to save - now do a test for duplicates
					int nCount = dbAccess.TableDataRecordCount(m_EntityTableName, new PTMDBParameterSimple("ContactName", m_EntityData.Tables[m_EntityTableName].Rows[0]["ContactName"].ToString()));
					// Only new records, with an empty key, are tested, and the match is on the
					// ContactName stored in the loaded row; saving an existing contact skips this
					// test.
					if (nCount != 0)
					{
						// has a record been found - if so, tell the user, and undo what has been done
						MessageBox.Show(this,PTMGUIDecorator.Instance.GetResourceDef("5016").resourceText,
						PTMGUIDecorator.Instance.GetApplicationTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						return bSaved;
					}
				}

				// From here on any exception rolls back every save made in this transaction and
				// shows the exception text.
				dbAccess.TransactionStart();

				// The Address row is saved first because its new AddressId has to be copied into
				// the Contact row before the Contact row is saved. Swapping these two saves would
				// store the contact without its address link.
				DataTable primaryTableAddress = dbAccess.TableDataSave( m_EntityData.Tables["Address"], "AddressId", this);
				m_EntityData.Tables[m_EntityTableName].Rows[0]["AddressId"] = primaryTableAddress.Rows[0]["AddressId"];

				DataTable primaryTable= dbAccess.TableDataSave( m_EntityData.Tables[m_EntityTableName], this.m_EntityPKColName, this);

				// The saved Contact key is read back here so that a new contact's id is known
				// before the portfolio link row below refers to it.
				m_EntityPKColValue = primaryTable.Rows[0][ m_EntityPKColName].ToString();

				// sort out the sys portfolio contact table
				if (checkEdit1.Checked)
				{
					// Row 0 is assumed to exist even for a contact that isn't linked yet.
					// EntityDataLoad reads Rows[0] of this table unconditionally, so the load is
					// expected to always return one row, blank when there's no link.
					m_EntityData.Tables["SysPortfolioContact"].Rows[0]["spcContactId"] = m_EntityPKColValue;
					// The portfolio id comes from the session, the same value EntityDataLoad used
					// to filter this table, so the link always refers to the current portfolio.
					m_EntityData.Tables["SysPortfolioContact"].Rows[0]["spcPortfolioId"] = PTMCSession.SessionInstance.Portfolio.PortfolioID;
				}
				else
				{
					// delete the portfolio contact row
					m_EntityData.Tables["SysPortfolioContact"].Rows[0].Delete();
				}
                // The portfolio row is saved on both branches. When the box is unchecked it
                // carries the deleted row, which is how an existing link is removed.
                dbAccess.TableDataSave( m_EntityData.Tables["SysPortfolioContact"], "spcId", this);
				// Only after the commit is bSaved set to true; an exception in the commit leaves
				// it false.
				dbAccess.TransactionCommit();
                
				// all done
				bSaved = true;
			}

			catch(Exception E)
			{
				// log it centrally
				PTMCSession.LogEventToFile(E, m_EntityData.Tables[m_EntityTableName]);
				// undo whatever inserts/updates/deletes happened
				dbAccess.TransactionRollBack();
				MessageBox.Show(this, E.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			// flag the contact list for reloading
            PTMCSession.reloadContact = true;
							
			// PTMCSession.reloadContact is set after the catch, so it is set after both success
			// and failure, but not after the early returns inside the try.
			return bSaved;
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			// set the new value
			m_EntityPKColValue = primaryKeyValue;

			PTMDBAccess dbAccess = new PTMDBAccess();
 			// The address lookup reads Rows[0] of the contact table, so a key with no matching
 			// Contact row throws here. For a new record the empty key is expected to yield one
 			// blank row.
 			DataTable primaryTable = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple( m_EntityPKColName, m_EntityPKColValue), true);
			// The address is found through the contact row's AddressId. For a new contact that
			// value is empty, in the same way the contact key is.
			DataTable primaryTableAddress = dbAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", primaryTable.Rows[0]["AddressId"].ToString()), true);
			PTMDBParameterSimple sysPortfolioContactFilters = new PTMDBParameterSimple("spcContactId", m_EntityPKColValue);
			sysPortfolioContactFilters.Add("spcPortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID);
			// The link is filtered by both contact and current portfolio, so the check box shows
			// membership of the session's portfolio only, not of others.
			DataTable sysPortfolioContactTable = dbAccess.TableDataLoad("SysPortfolioContact", sysPortfolioContactFilters, true);

			// construct the DataSet, and bind it
			m_EntityData = new DataSet();
			// Tables are later read by name ("Address", "SysPortfolioContact" and
			// m_EntityTableName), not by position in the DataSet.
			m_EntityData.Tables.Add(primaryTable);
			m_EntityData.Tables.Add(primaryTableAddress);
			m_EntityData.Tables.Add(sysPortfolioContactTable);
			// Binding runs only after all three tables are in the DataSet, since the editors' tags
			// refer to columns in both Contact and Address.
			BindControlsToData();

			// defaults if new
			if (m_EntityPKColValue.Length == 0)
				this.textEdit18.EditValue = HTTP_ADDRESS_START;

			// sys port
			checkEdit1.Checked = sysPortfolioContactTable.Rows[0]["spcId"].ToString().Length != 0;

			// new contacts default to belonging to the portfolio - set this after setting the check
			if (m_EntityPKColValue.Length == 0)
			{
				// New contacts belong to the current portfolio by default. This has to come after
				// the line above, which would otherwise clear it.
				checkEdit1.Checked = true;
			}

			// The handler is attached only after the box has been set from the data, so loading
			// doesn't count as a user edit. Each load adds one more handler; the handler only sets
			// a flag, so repeats are harmless.
			checkEdit1.CheckedChanged += new EventHandler(checkEdit1_CheckedChanged);

			// reset internal state
			EntityDataIsModified = false;
		}


		/// <summary>
		/// Report event handlers
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
            // Without Outlook, the export-target dialog is skipped and the button goes straight to
            // the report.
            if ( ALVORIAOutlookManager.OutlookInstalled )
            {
                // start by getting the dialog that allows selection of the report type
                FormDialogContactSelectExportTarget formDialogContactSelectExportTarget = new FormDialogContactSelectExportTarget();
                // Cancel ends the click with neither an export nor a report.
                if (formDialogContactSelectExportTarget.ShowDialog(this) == DialogResult.Cancel)
                    return;

                // When the dialog doesn't ask for a report, the Outlook export dialog is shown
                // modally instead, and the report step is skipped.
                if(! formDialogContactSelectExportTarget.DisplayContactsAsReport)
                {
                    // Outlook export
                    FormDialogContactsExport formDialogContactsExport = new FormDialogContactsExport();
                    formDialogContactsExport.ShowDialog(this);
                    return;
                }
            }
            
            // This point is reached either without Outlook or when the report option was chosen in
            // the dialog.
            PTMReportBase report = new PTMReportContacts();

			// fetch the report
			DataSet reportData = report.ProcessReport();
			// A null result from ProcessReport means there's nothing to show, and no form is
			// opened.
			if (reportData == null)
				return;

			// Show the report, using a custom parent form.
			FormReport formReport = new FormReport();
			// The form receives the DataSet from ProcessReport together with the report name
			// constant it should display under.
			formReport.ReportData = reportData;
			formReport.ReportName = PTMReportBase.REPORT_EXPORT_CONTACTS;
			// The report opens as a non-modal MDI child of the main session form, so this panel
			// stays usable.
			formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
			formReport.Show();
		}


		private void checkEdit1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Marks the record modified, so changing only the portfolio box still counts as an
			// edit to save.
			EntityDataIsModified = true;
		}

        /// <summary>
        /// Shows the import dialog modally. Whether anything was imported is read from the dialog
        /// itself, not only from its result.
        /// </summary>
        private void simpleButton2_Click(object sender, System.EventArgs e)
        {
            // copy contacts from outlook
            FormDialogContactsImport formDialogContactsImport = new FormDialogContactsImport();

            // do the import
            DialogResult okFormDialogContactsImport = formDialogContactsImport.ShowDialog(this);

            // reload our contacts list if things have changed
            if (okFormDialogContactsImport == DialogResult.OK && formDialogContactsImport.ContactsImported)
            {
                // Listeners are told only when the dialog was closed with OK and it reports that
                // contacts were actually imported.
                if (ContactsImported != null)
                    ContactsImported(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}

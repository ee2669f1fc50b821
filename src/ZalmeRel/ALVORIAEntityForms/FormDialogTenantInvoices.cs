/*
 * Runs a modal filter dialog that loads tenant rent rows for a report in one of two modes chosen
 * at construction: invoice or payment. On Load it binds the property and tenant lookups to the
 * session portfolio, preselects the given tenant, defaults the date range to the last month, and
 * ties each filter checkbox to enabling its editors. The run button turns the checked filters into
 * a WHERE clause, runs one Jet-style SQL query, rewrites the address columns into multi-line text
 * and drops rows the mode does not report. Only a successful run stores the table, closes with
 * DialogResult.OK and makes it available through GetFinalData.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityForms
{	
	public class FormDialogTenantInvoices : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit3;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorEx1;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelectorContactID;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private AlteRix.PTMUI.UICaption uiCaption1;
		private DevExpress.XtraEditors.CheckEdit checkEdit2;
		private DevExpress.XtraEditors.CheckEdit checkEdit3;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Invoice mode changes the caption tag, excludes ad hoc rent rows, orders by DateOwed and
		/// keeps only rows with a non-zero balance; otherwise rows are ordered by DatePaid and kept
		/// only when something was paid.
		/// </summary>
		private bool m_is_invoice = false;

		/// <summary>
		/// Preselected in the tenant lookup on Load.
		/// </summary>
		private string m_tenantId = "";
		/// <summary>
		/// Stays null until DoLoadReportData succeeds.
		/// </summary>
		private DataSet m_dataSet = null;

		/// <summary>
		/// Only stores the arguments; they are read when the form loads.
		/// </summary>
		public FormDialogTenantInvoices(bool isInvoice, string tenantId)
		{
			InitializeComponent();

			this.m_is_invoice = isInvoice;
			this.m_tenantId = tenantId;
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

		#region "Windows Form Designer generated code"
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit3 = new DevExpress.XtraEditors.DateEdit();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.uiLookUpSelectorEx1 = new AlteRix.PTMUI.UILookUpSelector();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelector();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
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
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.uiCaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5);
			this.panel1.Size = new System.Drawing.Size(450, 213);
			this.panel1.TabIndex = 2;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.checkEdit1);
			this.uiPanel1.Controls.Add(this.checkEdit3);
			this.uiPanel1.Controls.Add(this.checkEdit2);
			this.uiPanel1.Controls.Add(this.label2);
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Controls.Add(this.dateEdit3);
			this.uiPanel1.Controls.Add(this.dateEdit2);
			this.uiPanel1.Controls.Add(this.uiLookUpSelectorEx1);
			this.uiPanel1.Controls.Add(this.UILookUpSelectorContactID);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Padding = new System.Windows.Forms.Padding(1);
			this.uiPanel1.Size = new System.Drawing.Size(440, 183);
			this.uiPanel1.TabIndex = 5;
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(15, 61);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "Filter By Property";
			this.checkEdit1.Size = new System.Drawing.Size(113, 18);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 3;
			this.checkEdit1.Tag = "";
			// 
			// checkEdit3
			// 
			this.checkEdit3.Location = new System.Drawing.Point(15, 98);
			this.checkEdit3.Name = "checkEdit3";
			this.checkEdit3.Properties.Caption = "Filter By Date";
			this.checkEdit3.Size = new System.Drawing.Size(113, 18);
			this.checkEdit3.StyleController = this.styleControllerCheckBox;
			this.checkEdit3.TabIndex = 5;
			this.checkEdit3.Tag = "";
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(15, 22);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = "Filter By Tenant";
			this.checkEdit2.Size = new System.Drawing.Size(113, 18);
			this.checkEdit2.StyleController = this.styleControllerCheckBox;
			this.checkEdit2.TabIndex = 1;
			this.checkEdit2.Tag = "";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(302, 99);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "End Date:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(136, 99);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Start Date:";
			// 
			// dateEdit3
			// 
			this.dateEdit3.EditValue = new System.DateTime(2005, 10, 9, 0, 0, 0, 0);
			this.dateEdit3.Location = new System.Drawing.Point(305, 116);
			this.dateEdit3.Name = "dateEdit3";
			this.dateEdit3.Properties.AutoHeight = false;
			this.dateEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.dateEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit3.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEdit3.Size = new System.Drawing.Size(120, 21);
			this.dateEdit3.StyleController = this.styleControllerInputText;
			this.dateEdit3.TabIndex = 9;
			this.dateEdit3.Tag = "";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2005, 10, 9, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(139, 116);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEdit2.Size = new System.Drawing.Size(120, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 7;
			this.dateEdit2.Tag = "";
			// 
			// uiLookUpSelectorEx1
			// 
			this.uiLookUpSelectorEx1.EditValue = null;
			this.uiLookUpSelectorEx1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorEx1.Location = new System.Drawing.Point(139, 21);
			this.uiLookUpSelectorEx1.Name = "uiLookUpSelectorEx1";
			this.uiLookUpSelectorEx1.Size = new System.Drawing.Size(286, 21);
			this.uiLookUpSelectorEx1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorEx1.TabIndex = 2;
			this.uiLookUpSelectorEx1.Tag = "";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(139, 60);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(286, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 4;
			this.UILookUpSelectorContactID.Tag = "";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButton1);
			this.UIButtonBar1.Controls.Add(this.simpleButton2);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 151);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(438, 31);
			this.UIButtonBar1.TabIndex = 29;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.simpleButton1.Location = new System.Drawing.Point(357, 4);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(76, 22);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 11;
			this.simpleButton1.Tag = "1001";
			this.simpleButton1.Text = "1001";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.simpleButton2.Location = new System.Drawing.Point(268, 4);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 22);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 10;
			this.simpleButton2.Tag = "1000";
			this.simpleButton2.Text = "1000";
			// 
			// uiCaption1
			// 
			this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption1.Image = null;
			this.uiCaption1.Location = new System.Drawing.Point(5, 5);
			this.uiCaption1.Name = "uiCaption1";
			this.uiCaption1.Size = new System.Drawing.Size(440, 20);
			this.uiCaption1.TabIndex = 4;
			this.uiCaption1.TabStop = false;
			this.uiCaption1.Tag = "1459";
			// 
			// FormDialogTenantInvoices
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(450, 213);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogTenantInvoices";
			this.Text = "FormDialogTenantInvoices";
			this.Load += new System.EventHandler(this.FormDialogTenantInvoices_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.uiPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Doubles single quotes so the value can sit inside a '...' SQL literal, for example
		/// O'Neil becomes O''Neil; a null object converts to an empty string first.
		/// </summary>
		private static string SqlQuote(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		private void FormDialogTenantInvoices_Load(object sender, System.EventArgs e)
		{
			// The default caption tag is overridden below in invoice mode.
			this.uiCaption1.Tag = "1480";

			if (this.m_is_invoice)
			{
				this.uiCaption1.Tag = "1479";
			}

			DecorateLayout();
			//
			// Set the selectors
			//
			UILookUpSelectorContactID.EntityCanEditEntries = false; 
			UILookUpSelectorContactID.EntityAlwaysSelectedData = true; 
			UILookUpSelectorContactID.BindLookUpToDataTableSQL(
				"PropertyDetail", 
				"PropertyId", 
				"PropertyId", 
				"PropertyName",
				null,
				null,
				"select * from PropertyDetail where PortfolioId='"+ SqlQuote(PTMCSession.SessionInstance.Portfolio.PortfolioID) + "' order by PropertyName");

			// The property lookup starts with no selection, unlike the tenant lookup.
			UILookUpSelectorContactID.EditValue = DBNull.Value;

			uiLookUpSelectorEx1.EntityCanEditEntries = false; 
			uiLookUpSelectorEx1.EntityAlwaysSelectedData = true; 
			uiLookUpSelectorEx1.BindLookUpToDataTableSQL(
				"Tenant", 
				"TenantId", 
				"TenantId", 
				"FName",
				null,
				new System.Collections.ArrayList (new string [] {"LName",}),
				"select * from Tenant where PortfolioId='"+ SqlQuote(PTMCSession.SessionInstance.Portfolio.PortfolioID) + "' order by FName");

			uiLookUpSelectorEx1.EditValue = this.m_tenantId;

			// Default range runs from one month before now up to now.
			dateEdit2.EditValue = System.DateTime.Now.AddMonths(-1);
			dateEdit3.EditValue = System.DateTime.Now;
	
			this.simpleButton1.Click += new EventHandler(this.simpleButton_Click);
			this.simpleButton2.Click += new EventHandler(this.simpleButton2_Click);

			this.checkEdit1.CheckedChanged += new EventHandler(checkEdit1_CheckedChanged);
			this.checkEdit2.CheckedChanged += new EventHandler(checkEdit2_CheckedChanged);
			this.checkEdit3.CheckedChanged += new EventHandler(checkEdit3_CheckedChanged);

			// Syncs each editor's enabled state with its checkbox, which starts unchecked.
			this.UILookUpSelectorContactID.Enabled  = this.checkEdit1.Checked;
			this.uiLookUpSelectorEx1.Enabled		= this.checkEdit2.Checked;
			this.dateEdit2.Enabled					= this.checkEdit3.Checked;
			this.dateEdit3.Enabled					= this.checkEdit3.Checked;

			// Checks the tenant filter and calls the handler directly, so the tenant lookup ends
			// up enabled even if setting Checked raised no event.
			this.checkEdit2.Checked = true;
			checkEdit2_CheckedChanged(null, null);
		}

		/// <summary>
		/// Cancels without touching m_dataSet.
		/// </summary>
		private void simpleButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Returns null unless the dialog closed after a successful load.
		/// </summary>
		public DataSet GetFinalData()
		{
			return this.m_dataSet;
		}

		/// <summary>
		/// The dialog stays open when DoLoadReportData returns false (no filter or no rows) or
		/// throws; in those cases, finally restores the opacity that DoLoadReportData set to 0
		/// before the query.
		/// </summary>
		private void simpleButton2_Click(object sender, EventArgs e)
		{
			bool keep_open = true;

			try
			{
				keep_open = !DoLoadReportData();
			}
			catch (Exception exp)
			{
				MessageBox.Show(this, exp.Message , AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);				
				keep_open = true;
			}
			finally
			{
				if (!keep_open)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
				{
					this.Opacity = 1;
				}
			}
		}

		private bool DoLoadReportData()
		{
			string whereClause = "";
		
			// {0} receives the extra WHERE conditions and {1} the final sort column; string.Format
			// would fail on any other brace in this text. The ']' strings are line-break markers
			// inside the concatenated addresses, rewritten after loading. sumAdHocs totals
			// AmountPaid of rent rows linked to this one through TenantRentAdHoc, and RAmountDue
			// subtracts paid and ad hoc sums from the amount owed.
			string sqlText = @"
select
	Tenant.TenantId,
	PropertyDetail.PropertyId,
	TenantRentId,
	AddressId,
	DateOwed 					as RDateOwed,
	DatePaid 					as DatePaid,
	IIF(AmountOwed is NULL, 0, AmountOwed)			as RAmountOwed,
	IIF(AmountPaid is NULL, 0, AmountPaid)			as AmountPaid,
	(
		select
			IIF(sum(AmountPaid) is NULL, 0, sum(AmountPaid))
		from
			TenantRent as TR,
			TenantRentAdHoc
		where
			TenantRentAdHocRentIdDetail = TR.TenantRentId
		and TenantRentAdHocRentIdMaster = TenantRent.TenantRentId
	)												as sumAdHocs,
									
	(
		RAmountOwed - 
		AmountPaid - 
		sumAdHocs
	)												as RAmountDue,

	Portfolio.Name									as LandlordsName,
	
	(
		Portfolio.Address		& '] ' & 
		Portfolio.Town			& ', ' & 
		Portfolio.City			& '] ' & 
		Portfolio.County		& '] ' & 
		Portfolio.PostCode)							as LandlordsAddr,

	Portfolio.Tel									as LandlordsTel,
	Portfolio.Mob									as LandlordsMoble,

	(
	Tenant.Fname & ' ' &
	Tenant.Lname )									as TenantName,
	PropertyDetail.PropertyName						as PropertyName,
	(
	select 
		line1		& '] ' & 
		line2		& ', ' & 
		City		& '] ' & 
		County		& '] ' & 
		PostCode
	from
		Address
	where 
		PropertyDetail.AddressId 
			= Address.AddressId
	)												as PropertyAddress,
	(NOW())											as curDate,
	Tenant.TenantId & PropertyDetail.PropertyId		as groupId
from
	TenantRent,
	Tenant,
	PropertyDetail,
	Portfolio
where 
    TenantRent.TenantId			= Tenant.TenantId
and TenantRent.PropertyId		= PropertyDetail.PropertyId
and Tenant.PortfolioId			= Portfolio.PortfolioId
and PropertyDetail.PortfolioId	= Portfolio.PortfolioId
and Portfolio.PortfolioId		= '" + SqlQuote(PTMCSession.SessionInstance.Portfolio.PortfolioID) + @"'
{0}
order by
	Tenant.TenantId,
	PropertyDetail.PropertyId,
	({1})";
			//
			// Build the WHERE clause.
			//
			if (checkEdit1.Checked)
			{
				// The property condition comes first, so it assigns rather than appends.
				whereClause = " and PropertyDetail.PropertyId = '" + SqlQuote(UILookUpSelectorContactID.EditValue) + "'";
			}

			if (checkEdit2.Checked)
			{
				whereClause = whereClause + " and Tenant.TenantId = '" + SqlQuote(uiLookUpSelectorEx1.EditValue) + "'";
			}

			if (checkEdit3.Checked)
			{
				// Both ends are inclusive, and DateSerial takes only the year, month and day of
				// each editor.
				whereClause = whereClause + 
					" and DateOwed >= DateSerial(" + dateEdit2.DateTime.Year  + ", " + dateEdit2.DateTime.Month + "," + dateEdit2.DateTime.Day + " )" +
					" and DateOwed <= DateSerial(" + dateEdit3.DateTime.Year  + ", " + dateEdit3.DateTime.Month + "," + dateEdit3.DateTime.Day + " )";
			}

			// An empty clause means no filter box is checked; the ad hoc condition is added
			// afterwards so it never counts as a filter.
			if (whereClause.Length == 0)
			{
				MessageBox.Show(this, "Please select at least one filter option."  , AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);				
				return false;
			}

			if (this.m_is_invoice)
			{
				whereClause = whereClause + " and TenantRent.TenantRentAdHoc = 0 ";
			}

			string date_column = "";

			if (m_is_invoice)
			{
				date_column = " DateOwed ";
			}
			else
			{
				date_column  = " DatePaid ";
			}
			
			// Inserts the WHERE conditions and the sort column picked by mode into the
			// placeholders.
			sqlText = string.Format(sqlText, whereClause, date_column);

			// Makes the dialog transparent and pumps messages so it disappears before the query,
			// which may be slow.
			this.Opacity = 0;
			Application.DoEvents();
			//
			// Get the data.
			//
			PTMDBAccess dbAccess = new PTMDBAccess();

			// Loads the query result into a table named TenantRent.
			DataTable newData 
				= dbAccess.TableDataLoadFreeSQL(
					sqlText, 
					"TenantRent", 
					null);
			//
			// Delete empty rows.
			//
			for (int i= 0; i < newData.Rows.Count; i++)
			{
				// The query's IIF calls turn null amounts into 0.
				decimal AmountPaid	= Convert.ToDecimal(newData.Rows[i] ["AmountPaid"]);
				decimal RAmountOwed = Convert.ToDecimal(newData.Rows[i] ["RAmountOwed"]);
				decimal sumAdHocs	= Convert.ToDecimal(newData.Rows[i] ["sumAdHocs"]);
				string	LandlordsAddr	= newData.Rows[i] ["LandlordsAddr"].ToString() ;
				string	PropertyAddress = newData.Rows[i] ["PropertyAddress"].ToString() ; ;

				// Five passes of collapsing spaces and markers. For example, line1 "1 Main St",
				// empty line2, City "Leeds", empty County and PostCode "LS1" give "1 Main St] ,
				// Leeds] ] LS1". After two passes this becomes "1 Main St], Leeds]LS1". After the
				// conversion below it becomes "1 Main St", "Leeds" and "LS1" on separate lines.
				for (int j = 0; j < 5; j ++)
				{
					PropertyAddress = PropertyAddress.Replace("    "," ");
					PropertyAddress = PropertyAddress.Replace("  "," ");
					PropertyAddress = PropertyAddress.Replace ("] ]","] ").Trim();
					PropertyAddress = PropertyAddress.Replace ("]]","]");
					PropertyAddress = PropertyAddress.Replace ("] ","]");
					PropertyAddress = PropertyAddress.Replace (" ]","]");

					LandlordsAddr = LandlordsAddr.Replace("    "," ");
					LandlordsAddr = LandlordsAddr.Replace("  "," ");
					LandlordsAddr = LandlordsAddr.Replace ("] ]","] ").Trim();
					LandlordsAddr = LandlordsAddr.Replace ("] ","]");
					LandlordsAddr = LandlordsAddr.Replace (" ]","]");
					LandlordsAddr = LandlordsAddr.Replace ("]]","]");
				}

				// Removes leading and trailing markers so the text neither starts nor ends with a
				// blank line.
				PropertyAddress = PropertyAddress.Trim ("]".ToCharArray());
				LandlordsAddr	= LandlordsAddr.Trim	("]".ToCharArray());

				if (PropertyAddress == "]")
				{
					PropertyAddress = "";
				}
				
				if (LandlordsAddr == "]")
				{
					LandlordsAddr = "";
				}

				// Markers become line breaks. The replacements that follow strip commas and a
				// leading space at the start of each line, and a comma at the end of each line.
				LandlordsAddr = LandlordsAddr.Replace ("]", "\r\n");
				PropertyAddress = PropertyAddress.Replace ("]", "\r\n");

				PropertyAddress = PropertyAddress.Replace ("\r\n,", "\r\n");
				LandlordsAddr = LandlordsAddr.Replace ("\r\n,", "\r\n");

				PropertyAddress = PropertyAddress.Replace (",\r\n", "\r\n");
				LandlordsAddr = LandlordsAddr.Replace (",\r\n", "\r\n");

				PropertyAddress = PropertyAddress.Replace ("\r\n ", "\r\n");
				LandlordsAddr = LandlordsAddr.Replace ("\r\n ", "\r\n");

				newData.Rows[i] ["PropertyAddress"]	= PropertyAddress;
				newData.Rows[i] ["LandlordsAddr"]	= LandlordsAddr;

				// In invoice mode, a row is dropped only when its balance is exactly zero, for
				// example owed 500, paid 300 and ad hoc 200. Overpaid rows stay. In payment mode,
				// rows with nothing or a negative amount paid are dropped.
				if (m_is_invoice)
				{
					if (RAmountOwed - (AmountPaid + sumAdHocs)  == 0)
					{
						newData.Rows[i].Delete();
					}
				}
				else
				{
					if (AmountPaid <= 0)
					{
						newData.Rows[i].Delete();
					}
				}
			}

			// Commits the deletions so Rows.Count below counts only kept rows.
			newData.AcceptChanges();
			
			// Returning false keeps the dialog open so the filters can be changed.
			if (newData.Rows.Count == 0)
			{
				MessageBox.Show(this, "No data for the selected period found." , AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			
			// Each success builds a new DataSet around the freshly loaded table.
			this.m_dataSet = new DataSet();
			this.m_dataSet.Tables.Add(newData);

			return true;
		}

		/// <summary>
		/// The property lookup is usable only while its filter is checked.
		/// </summary>
		private void checkEdit1_CheckedChanged(object sender, EventArgs e)
		{
			this.UILookUpSelectorContactID.Enabled = this.checkEdit1.Checked;
		}

		private void checkEdit2_CheckedChanged(object sender, EventArgs e)
		{
			// Same rule for the tenant lookup.
			this.uiLookUpSelectorEx1.Enabled = this.checkEdit2.Checked;
		}

		private void checkEdit3_CheckedChanged(object sender, EventArgs e)
		{
			// Both date editors follow the single date filter checkbox.
			this.dateEdit2.Enabled = this.checkEdit3.Checked;
			this.dateEdit3.Enabled = this.checkEdit3.Checked;
		}
	}
}

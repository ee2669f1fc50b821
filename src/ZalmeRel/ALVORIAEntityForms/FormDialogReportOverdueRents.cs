/*
 * Shows a dialog that builds and runs an overdue-rent query for the session's portfolio and keeps
 * the resulting table for the caller. The load handler wires the buttons and radio buttons, binds
 * the property and tenant lookups, and sets default dates. The radio buttons decide which filter
 * control is enabled. On the run button the dates are checked, then RetrieveData fills the
 * placeholders in m_SQL with the portfolio id and the chosen filter clause, loads the rows and
 * stamps each row with a filter description, and only then is DialogResult set to OK.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using AlteRix;
using AlteRix.ALVORIAUtils;
using DevExpress.XtraEditors.Controls;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

#endregion
namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormDialogReportOverdueRents.
	/// </summary>
	public class FormDialogReportOverdueRents : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Object status related methods
		/// <summary>
		/// Holds the loaded report rows. It stays null until RetrieveData completes.
		/// </summary>
		private System.Data.DataTable m_DT = null;
		#endregion
		/// <summary>
		/// Access-style query: {0} takes the portfolio id and {1} takes an extra filter clause.
		/// FFFF sums the ad hoc payments that the same tenant made on the same owed date, and
		/// AmountDue subtracts that sum, with a null sum counted as 0. Example: owed 500, paid 300
		/// and ad hoc 150 gives a due of 50. Any literal brace added here must be doubled, because
		/// string.Format processes this text.
		/// </summary>
		private string m_SQL = 
			@"
select
	P.PropertyName,
	(
		select
			sum(TenantRent.AmountPaid)
		from
			TenantRent
		where
			TenantRent.DateOwed			= R.DateOwed
		and TenantRent.TenantRentAdHoc	= true
		and TenantRent.TenantId			= T.TenantId
	) 							AS FFFF,
	TenantRentAdHoc,
	(T.FName & ' ' & T.LName)	AS FullName,
	R.DateOwed					AS DateOwed,
	R.AmountOwed				AS AmountOwed,
	(R.AmountOwed - R.AmountPaid - IIF(FFFF is NULL,0,FFFF) )	AS AmountDue,
	P.PropertyImage				AS filterText,
	F.Name						AS PortfolioName,
	F.Address					AS PortfolioAddress,
	F.Tel						AS PortfolioTel,
	F.Mob						AS PortfolioMob
from
	TenantRent					AS R,
	PropertyDetail				AS P,
	Portfolio					AS F,
	Tenant						AS T
where
		P.PropertyId			= R.PropertyId
	and F.PortfolioId			= T.PortfolioId
	and F.PortfolioId			= P.PortfolioId
	and T.TenantId				= R.TenantId
	and R.AmountPaid - R.AmountOwed <> 0
	and F.PortfolioId			= '{0}'
	and R.TenantRentAdHoc		= false
	and R.BadDebt				= false
{1}
	and R.DateOwed		<= NOW
";
		#region Standard object methods
        private AlteRix.PTMUI.UIPanel uiPanel1;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private AlteRix.PTMUI.UICaption uiCaption1;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private RadioButton radioButton3;
		private RadioButton radioButton4;
        private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
		private AlteRix.PTMUI.UILookUpSelectorEx uiLookUpSelectorEx1;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private DevExpress.XtraEditors.DateEdit dateEdit3;
		private Label label1;
		private Label label2;
		public FormDialogReportOverdueRents()
		{
			// Required designer support.
			InitializeComponent();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent() 
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit3 = new DevExpress.XtraEditors.DateEdit();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.uiLookUpSelectorEx1 = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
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
			this.panel1.Size = new System.Drawing.Size(441, 250);
			this.panel1.TabIndex = 1;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.label2);
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Controls.Add(this.dateEdit3);
			this.uiPanel1.Controls.Add(this.dateEdit2);
			this.uiPanel1.Controls.Add(this.uiLookUpSelectorEx1);
			this.uiPanel1.Controls.Add(this.UILookUpSelectorContactID);
			this.uiPanel1.Controls.Add(this.radioButton4);
			this.uiPanel1.Controls.Add(this.radioButton3);
			this.uiPanel1.Controls.Add(this.radioButton2);
			this.uiPanel1.Controls.Add(this.radioButton1);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Padding = new System.Windows.Forms.Padding(1);
			this.uiPanel1.Size = new System.Drawing.Size(431, 220);
			this.uiPanel1.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(302, 127);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "End Date:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(136, 127);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Start Date:";
			// 
			// dateEdit3
			// 
			this.dateEdit3.EditValue = new System.DateTime(2005, 10, 9, 0, 0, 0, 0);
			this.dateEdit3.Location = new System.Drawing.Point(305, 144);
			this.dateEdit3.Name = "dateEdit3";
			this.dateEdit3.Properties.AutoHeight = false;
			this.dateEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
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
			this.dateEdit2.Location = new System.Drawing.Point(139, 144);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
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
			this.uiLookUpSelectorEx1.Location = new System.Drawing.Point(139, 85);
			this.uiLookUpSelectorEx1.Name = "uiLookUpSelectorEx1";
			this.uiLookUpSelectorEx1.Size = new System.Drawing.Size(286, 21);
			this.uiLookUpSelectorEx1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorEx1.TabIndex = 4;
			this.uiLookUpSelectorEx1.Tag = "";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
            this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(139, 49);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(286, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 2;
			this.UILookUpSelectorContactID.Tag = "";
			// 
			// radioButton4
			// 
			this.radioButton4.Location = new System.Drawing.Point(19, 14);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(112, 19);
			this.radioButton4.TabIndex = 0;
			this.radioButton4.Text = "No Filter";
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(19, 122);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(112, 19);
			this.radioButton3.TabIndex = 5;
			this.radioButton3.Text = "Filter By Date";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(19, 86);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(112, 19);
			this.radioButton2.TabIndex = 3;
			this.radioButton2.Text = "Filter By Tenant";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(19, 50);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(112, 19);
			this.radioButton1.TabIndex = 1;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Filter By Property";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButton1);
			this.UIButtonBar1.Controls.Add(this.simpleButton2);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 188);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(429, 31);
			this.UIButtonBar1.TabIndex = 29;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(348, 4);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(76, 22);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 11;
			this.simpleButton1.Tag = "1001";
			this.simpleButton1.Text = "1001";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(259, 4);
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
			this.uiCaption1.Size = new System.Drawing.Size(431, 20);
			this.uiCaption1.TabIndex = 4;
			this.uiCaption1.TabStop = false;
			this.uiCaption1.Tag = "1459";
			// 
			// FormDialogReportOverdueRents
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(441, 250);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportOverdueRents";
			this.Text = "FormDialogReportOverdueRents";
			this.Load += new System.EventHandler(this.FormDialogReportOverdueRents_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region FormBaseEntity members
        /// <summary>
        /// Handlers are attached here rather than in InitializeComponent, so each load adds them
        /// once.
        /// </summary>
        private void FormDialogReportOverdueRents_Load(object sender, EventArgs e)
        {
            DecorateLayout();

            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);

            this.radioButton1.CheckedChanged += new EventHandler(checkEditCheckedChanged);
            this.radioButton2.CheckedChanged += new EventHandler(checkEditCheckedChanged);
            this.radioButton3.CheckedChanged += new EventHandler(checkEditCheckedChanged);
            // Sets the enabled state for the default choice, which is radioButton1 as set in the
            // designer.
            HandleChecks();
            // Menu by portfolio
            UILookUpSelectorContactID.EntityCanEditEntries = false;
            UILookUpSelectorContactID.EntityAlwaysSelectedData = true;
            UILookUpSelectorContactID.BindLookUpToDataTable("PropertyDetail", "PropertyId", "PropertyId", "PropertyName",
                new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("PortfolioId", AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID), null);
            // Clears both lookups so no property or tenant starts out selected.
            UILookUpSelectorContactID.EditValue = DBNull.Value;

            uiLookUpSelectorEx1.EntityCanEditEntries = false;
            uiLookUpSelectorEx1.EntityAlwaysSelectedData = true;
            uiLookUpSelectorEx1.BindLookUpToDataTable("Tenant", "TenantId", "TenantId", "FName", 
                new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("PortfolioId", AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID), 
                new ArrayList(new string[]{"LName","persTel"}));
            uiLookUpSelectorEx1.EditValue = DBNull.Value;

            // The date filter defaults to the year that ends now.
            dateEdit2.EditValue = DateTime.Now.AddYears(-1);
            dateEdit3.EditValue = DateTime.Now;
        }
		/// <summary>
		/// Enables only the control that belongs to the checked radio button. When "No Filter" is
		/// picked, the button that was checked before it raises CheckedChanged, so this still runs
		/// and disables everything.
		/// </summary>
		private void HandleChecks()
		{
			this.UILookUpSelectorContactID.Enabled	= this.radioButton1.Checked;

			this.uiLookUpSelectorEx1.Enabled		= this.radioButton2.Checked;

			this.dateEdit2.Enabled					= this.radioButton3.Checked;
			this.dateEdit3.Enabled					= this.radioButton3.Checked;

		}
		/// <summary>
		/// Cancel path, which leaves m_DT untouched.
		/// </summary>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}
		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			try
			{
				// dateEdit3 is the end date and dateEdit2 is the start date, so an end date
				// earlier than the start date is rejected here.
				if( this.dateEdit3.DateTime.CompareTo(this.dateEdit2.DateTime) < 0)
				{
					System.Windows.Forms.MessageBox.Show(this, "Start date must be before end date.", Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return;
				}
				// The query already limits DateOwed to NOW, so an end date in the future is
				// refused.
				if(this.dateEdit3.DateTime.CompareTo(System.DateTime.Now) > 0)
				{

					System.Windows.Forms.MessageBox.Show(this, "Incorrect end date.\r\nPlease, select the end date before the current date.", Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return;
				}
				// DialogResult is set only after the data loads. Any exception is reported and the
				// dialog stays open.
				RetrieveData();
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
		private void checkEditCheckedChanged(object sender, EventArgs e)
		{
			HandleChecks();
		}
		#endregion
		#region Entity specific properties
		/// <summary>
		/// Read-only access to the rows that the last successful run loaded; the value is null
		/// before that.
		/// </summary>
		public System.Data.DataTable EntityGetData
		{
			get
			{
				return m_DT;
			}
		}
		#endregion
		#region Standard Data management methods
		/// <summary>
		/// Builds the WHERE addition from whichever radio button is checked, with at most one
		/// applying. With "No Filter" the clause stays empty and the description stays "none". The
		/// ORDER BY is appended after formatting, so it follows the closing DateOwed condition.
		/// </summary>
		private void RetrieveData()
		{
			PTMDBAccess db					= new PTMDBAccess();
			string sSQL						= this.m_SQL;
			string sWHERE					= "";

			string sInfo					= "none";
			string sTenantId;
			
			if(this.radioButton1.Checked == true)
			{
                // Single quotes are doubled so that the id fits inside the quoted SQL literal.
                string propId = this.UILookUpSelectorContactID.EditValue.ToString().Replace("'", "''");

				sWHERE						= " and P.PropertyId = '" + propId + "'";
				sInfo						= "Property '" + this.UILookUpSelectorContactID.Text + "'";
			}
			if(this.radioButton2.Checked == true)
			{
				sTenantId					= this.uiLookUpSelectorEx1.EditValue.ToString();

				sWHERE						= " and T.TenantId = '" + sTenantId.Replace("'", "''") + "'";
				// Reads the tenant row again to build "FName LName" for the label, when the
				// selected id exists.
				System.Data.DataTable dt	= db.TableDataLoad("Tenant",new PTMDBParameterSimple("TenantId", sTenantId), false);
				// If the tenant row is not found, the description keeps its default "none".
				if(dt.Rows.Count > 0)
				{
					string sFName				= dt.Rows[0]["FName"].ToString();
					sFName						= sFName + " " + dt.Rows[0]["LName"].ToString();
					sInfo						= "Tenant '" + sFName + "'";
				}
			}
			if(this.radioButton3.Checked == true)
			{
				// Converts the chosen dates into day offsets from NOW for DateAdd. TimeSpan.Days
				// truncates toward zero, so a span of -9 days 6 hours yields -9. The -1 below then
				// makes the bound DateAdd('d', -10, NOW), which widens the lower bound by one day.
				System.TimeSpan tsFromDate	= this.dateEdit2.DateTime.Subtract(System.DateTime.Now);
				System.TimeSpan tsToDate	= this.dateEdit3.DateTime.Subtract(System.DateTime.Now);
				sWHERE						= " and R.DateOwed >= DateAdd('d', " + (tsFromDate.Days - 1) + ", NOW) ";
				sWHERE						+= " and R.DateOwed <= DateAdd('d', " + tsToDate.Days + ", NOW) ";
				sInfo						= "Between '" + this.dateEdit2.DateTime.ToString("d") + "' and '" +  this.dateEdit3.DateTime.ToString("d") + "'";
			}
			// Fills {0} with the session portfolio id and {1} with the filter clause.
			sSQL							= string.Format(sSQL, AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID, sWHERE);
			sSQL							+= " order by R.DateOwed ";
			m_DT							= db.TableDataLoadFreeSQL(sSQL, "TenantRent", null);
			// Overwrites the filterText column, which the query first filled with PropertyImage,
			// with the same description on every row.
			for(int i = 0; i < m_DT.Rows.Count; i++)
			{
				m_DT.Rows[i]["filterText"]	= sInfo;
			}
		}
		#endregion
	}
}

/*
 * Shows a page of report buttons for one tenant, whose key EntityDataLoad stores in
 * m_EntityPKColValue for every action to use later. Three buttons share one handler that picks an
 * action from the button's Tag. The fourth runs the overdue rents report. Each report is filled by
 * PTMReportBase.ProcessReport and shown in a FormReport opened as an MDI child of the main form.
 * ReportGetTenancy turns the tenant into one tenancy id: an empty string when there is none, a
 * selector dialog when there are several, and a direct lookup when there is exactly one.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;

using AlteRix.ALVORIAEntity;

using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMReports.ReportClasses;
using ZalmeRel.ALVORIAReports.ReportForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for UCEntityTenantReports.
	/// </summary>
	public class UCEntityTenantReports : UCEntityBase
	{
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private System.Windows.Forms.GroupBox groupBox1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonTenantHistory;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWEdit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Constructor
		public UCEntityTenantReports()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}
		#endregion Constructor
		#region IDisposable Members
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
		#endregion IDisposable Members
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UCEntityTenantReports));
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.simpleButtonWEdit = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonTenantHistory = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // simpleButton3
            // 
            this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton3.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton3.Image")));
            this.simpleButton3.Location = new System.Drawing.Point(192, 26);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(152, 38);
            this.simpleButton3.StyleController = this.styleControllerButton;
            this.simpleButton3.TabIndex = 1;
            this.simpleButton3.Tag = "1161";
            this.simpleButton3.Text = "1161_tenantPayment History";
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton1.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.Image")));
            this.simpleButton1.Location = new System.Drawing.Point(17, 26);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(152, 38);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 0;
            this.simpleButton1.Tag = "1159";
            this.simpleButton1.Text = "1159_tenant Welcome pack";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.simpleButtonWEdit);
            this.groupBox1.Controls.Add(this.simpleButtonTenantHistory);
            this.groupBox1.Controls.Add(this.simpleButton3);
            this.groupBox1.Controls.Add(this.simpleButton1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(686, 387);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            // 
            // simpleButtonWEdit
            // 
            this.simpleButtonWEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonWEdit.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonWEdit.Image")));
            this.simpleButtonWEdit.Location = new System.Drawing.Point(17, 79);
            this.simpleButtonWEdit.Name = "simpleButtonWEdit";
            this.simpleButtonWEdit.Size = new System.Drawing.Size(152, 38);
            this.simpleButtonWEdit.StyleController = this.styleControllerButton;
            this.simpleButtonWEdit.TabIndex = 47;
            this.simpleButtonWEdit.Tag = "1496";
            this.simpleButtonWEdit.Text = "1496";
            // 
            // simpleButtonTenantHistory
            // 
            this.simpleButtonTenantHistory.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonTenantHistory.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonTenantHistory.Image")));
            this.simpleButtonTenantHistory.Location = new System.Drawing.Point(367, 26);
            this.simpleButtonTenantHistory.Name = "simpleButtonTenantHistory";
            this.simpleButtonTenantHistory.Size = new System.Drawing.Size(152, 38);
            this.simpleButtonTenantHistory.StyleController = this.styleControllerButton;
            this.simpleButtonTenantHistory.TabIndex = 3;
            this.simpleButtonTenantHistory.Tag = "1044";
            this.simpleButtonTenantHistory.Text = "1044";
            // 
            // UCEntityTenantReports
            // 
            this.Controls.Add(this.groupBox1);
            this.DockPadding.All = 5;
            this.Name = "UCEntityTenantReports";
            this.Size = new System.Drawing.Size(696, 397);
            this.Load += new System.EventHandler(this.UCEntityTenantReports_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
		#region Events Handlers
		/// <summary>
		/// Handlers are attached on Load rather than in the constructor, so the buttons do nothing
		/// until the control has loaded. The three Tag-routed buttons go to one dispatcher, and
		/// simpleButtonWEdit (tag "1496") has its own handler. NoWrap keeps those three captions on
		/// one line; simpleButtonWEdit keeps its default wrapping.
		/// </summary>
		private void UCEntityTenantReports_Load(object sender, System.EventArgs e)
		{
			// Assign events
			simpleButton1.Click           += new EventHandler(EventHandlerTenanciesManage);  
			simpleButton3.Click           += new EventHandler(EventHandlerTenanciesManage);  
			simpleButtonTenantHistory.Click       += new EventHandler(EventHandlerTenanciesManage);  
			simpleButtonWEdit.Click       += new EventHandler(simpleButtonWEdit_Click);  

			simpleButton1.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
			simpleButton3.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
			simpleButtonTenantHistory.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
		}
		#endregion Events Handlers
		#region Public Code
		/// <summary>
		/// Only records the tenant key; no data is read here. Each report action later passes this
		/// value either as the tenant id or as the filter for finding its tenancies.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			this.m_EntityPKColValue = primaryKeyValue;
		}
		#endregion Public Code
		#region Private Code
		/// <summary>
		/// Run the action bound to the tag of the pressed button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EventHandlerTenanciesManage(object sender, System.EventArgs e)
		{
			try
			{
				DevExpress.XtraEditors.SimpleButton locSender = sender as DevExpress.XtraEditors.SimpleButton;
				if (locSender.Tag == null)
				{
					return;
				}
				FormBaseEntity entForm;
				// Dispatch is by the Tag string set in InitializeComponent, so a changed Tag must
				// also be changed here. An unmatched tag reaches the default branch, throws, and
				// is reported by the catch below.
				switch (locSender.Tag.ToString())
				{
					case "1044": //Pay History
					{
					    // Opened modally with the tenant key and disposed once the dialog closes.
					    entForm              = new FormEntityPropertyTenantHistory();
						entForm.EntityPrimaryKeyValue = m_EntityPKColValue;
						entForm.ShowDialog(this);
						entForm.Dispose();
						entForm = null;
						break;
					}
					case "1159": //Tenant Welcome Pack
					{
						this.ReportShowTenantWelcomePack();
						break;
					}
					case "1161": // Tenant pay history
					{
						this.ReportShowTenantHistory();
						break;
					}
					default:
					{
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
					}
				}
			}
			catch(Exception ex)
			{
				// Every exception from the chosen action, including the unknown-tag one, ends here
				// as an error box with the application title; nothing is rethrown.
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
		} 
		#region Report Code
		private void ReportShowTenantWelcomePack()
		{
			PTMReportBase locReport = new PTMReportTenantWelcomePack();
			string tenancyId        = ReportGetTenancy();
			// An empty id means the tenant has no tenancy or the user cancelled the selector, and
			// ReportGetTenancy has already told the user in the first case, so the report is never
			// processed.
			if (tenancyId.Length == 0)
			{
				return;
			}

			locReport.ReportParameter = tenancyId;
			DataSet  locDataSet      = locReport.ProcessReport();

			// Display it in a report form
			FormReport locReportForm = new FormReport();
			locReportForm.ReportData = locDataSet;
			locReportForm.ReportName = PTMReportBase.REPORT_TENANT_WELCOME_PACK;
			// Shown non-modally as an MDI child, so this method returns while the report window
			// stays open.
			locReportForm.MdiParent  = PTMCSession.SessionInstance.MainForm;
			locReportForm.Show();
		}
		private string ReportGetTenancy()
		{
			string tenancyId		   = "";
			PTMDBAccess locDBAccess    = new PTMDBAccess();
			// Selects a constant per row only to count this tenant's TenantHistory rows; that
			// count decides which path below runs.
			DataTable tblTenancies     = locDBAccess.TableDataLoadFreeSQL(@"
	SELECT
		1
	from
		TenantHistory
	where
		TenantHistory.TenantId = @PARAM_1
	", "TenantHistory", new System.Collections.ArrayList(){m_EntityPKColValue});

			// This tenant does not have any tenancy at all associated
			if (tblTenancies.Rows.Count == 0) 
			{
				MessageBox.Show(this, "There are no current or previous tenancies for the current tenant.\r\nReport cannot be run.", PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Returns the empty string, which callers treat as "do not run the report".
				return tenancyId;
			}

			// This tenant has more than one tenancy, ask which one to display
			if (tblTenancies.Rows.Count != 1)
			{
				// Assing the DataSource to the browser to display all possible Tenancies
				DataTable tblDisplay = locDBAccess.TableDataLoadFreeSQL(@"
	select
		Tenant.LName,
		Tenant.FName,
		TenantHistory.TenantHistoryId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.deposit,
		TenantHistory.PropertyId,
		TypeTenantRentTerm.TypeTenantRentTermName,
		PropertyDetail.PropertyName
	from
		TenantHistory,
		Tenant,
		PropertyDetail,
		TypeTenantRentTerm
	where
		TenantHistory.TenantId				= @PARAM_1
	and TenantHistory.TenantId				= Tenant.TenantId
	and TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and TenantHistory.TenantPaymentTermId	= TypeTenantRentTerm.TypeTenantRentTermId
	order by
		TenantHistory.EndDate Desc
	", "TenantHistory", new System.Collections.ArrayList(){m_EntityPKColValue});

				// With, for example, three tenancies, the grid lists them newest EndDate first,
				// and the selector returns the TenantHistoryId column of the chosen row.
				FormBaseSelector locDialogueSelector = new FormDialogSelectorCommon();
				locDialogueSelector.EntitySelectorGridName = "TenantPropertyTenancies";
				locDialogueSelector.EntitySelectorPKColumnName = "TenantHistoryId";
				locDialogueSelector.EntitySelectorTitleTag = "1249";	
				locDialogueSelector.EntitySelectorGridSource = tblDisplay;
				// Cancelling returns the still-empty tenancyId, so the caller stops.
				if (locDialogueSelector.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
				{
					return tenancyId;
				}
				else
				{
					tenancyId = locDialogueSelector.EntitySelectorSelectedPKValue;
				}
				
				locDialogueSelector.Dispose();
				locDialogueSelector = null; 

			}
			// If the tenant has a single tenancy, take it
			if (tblTenancies.Rows.Count == 1)
			{
				// Reached only when the count is exactly 1, so the id picked in the selector
				// branch is never overwritten. The table is loaded again filtered on TenantId, and
				// its first row's TenantHistoryId is taken.
				DataTable tblAccountItem = locDBAccess.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantId", this.m_EntityPKColValue), true);
				tenancyId = tblAccountItem.Rows[0]["TenantHistoryId"].ToString();
			}
			return tenancyId;
		}
		private void ReportShowTenantHistory()
		{
			// Find out whether we want to report a single or all the tenancies
			FormDialogReportTH locForm = new FormDialogReportTH();
			// The dialog's choices are read before it is disposed because they are still needed
			// after it is gone. The Cancel check comes only after that read.
			DialogResult result	       =  locForm.ShowDialog(this);
			bool ReportUseToDate	   = locForm.ReportUseToDate;
			PaymentHistoryOptions paymentPropertyRepOption = locForm.ReportScope;
			locForm.Dispose();
			locForm = null;
			
			if (result == DialogResult.Cancel)
			{
				return;
			}
			// All tenancies ever had
			if (paymentPropertyRepOption == PaymentHistoryOptions.PaymentHistoryOptionsAllTenancies)
			{
				PTMReportBase locReport = null;
				// The ToDate flag only chooses the report class; both classes are displayed under
				// the same REPORT_TENANT_PAYMENT_HISTORY_ALL name.
				if (ReportUseToDate)
				{
					locReport = new PTMReportTenantPaymentHistoryAllToDate();
				} 
				else
				{
					locReport = new PTMReportTenantPaymentHistoryAll();
				}
				// The all-tenancies reports take the tenant key directly, with no tenancy lookup.
				locReport.ReportParameter = m_EntityPKColValue;
				DataSet  locDataSet      = locReport.ProcessReport();

				// Display it in a report form
				FormReport locReportForm = new FormReport();
				locReportForm.ReportData = locDataSet;
				locReportForm.ReportName = PTMReportBase.REPORT_TENANT_PAYMENT_HISTORY_ALL;
				locReportForm.MdiParent  = PTMCSession.SessionInstance.MainForm;
				locReportForm.Show();
				
			}
			// one tenancy the tenant has had
			if (paymentPropertyRepOption == PaymentHistoryOptions.PaymentHistoryOptionsSingleTenancy)
			{
				string TenancyId = "";
				PTMDBAccess locDBAccess    = new PTMDBAccess();
				// The single-tenancy scope goes through the same count, select or lookup path as
				// the welcome pack, and stops on an empty result.
				TenancyId = this.ReportGetTenancy();
				if (TenancyId.Length == 0)
				{
					return;
				}

				PTMReportBase locReport = null;
				if (ReportUseToDate)
				{
					locReport = new PTMReportTenantPaymentHistoryToDate();
				} 
				else
				{
					locReport = new ALVORIAReportTenantPaymentHistory();
				}
				// Here the parameter is a TenantHistoryId, not the tenant key.
				locReport.ReportParameter = TenancyId;
				DataSet  locDataSet      = locReport.ProcessReport();

				// Display it in a report form
				FormReport locReportForm = new FormReport();
				locReportForm.ReportData = locDataSet;
				locReportForm.ReportName = PTMReportBase.REPORT_TENANT_PAYMENT_HISTORY;
				locReportForm.MdiParent = PTMCSession.SessionInstance.MainForm;
				locReportForm.Show();
			}
		}
		/// <summary>
		/// Get a list of all the tenants who have made incomplete payments
		/// and display it in the overdue rents report.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void simpleButtonWEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog builds the filtered rows itself and hands them back as a DataTable
				// through EntityGetData. That table is read before Dispose, and the result is
				// checked afterwards.
				FormDialogReportOverdueRents locDialogueHelper = new FormDialogReportOverdueRents();
				// Date range which must be covered before we will report on a possibile oversight
				DialogResult locDiagResult = locDialogueHelper.ShowDialog(this);
				DataTable filteredData     = locDialogueHelper.EntityGetData;
				locDialogueHelper.Dispose();
				locDialogueHelper = null;

				if (locDiagResult != DialogResult.OK)
				{
					return;
				}
				if (filteredData == null )
				{
					return;
				}
				// An empty table shows the text of resource "4121" instead of an empty report.
				if (filteredData.Rows.Count == 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("4121").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);	
					return;
				}
					
				PTMReportBase locReport  = new PTMReportTenantOverDueRents();

				// The whole filtered DataTable is the report parameter, unlike the other reports,
				// which take an id string.
				locReport.ReportParameter = filteredData;
				DataSet   locDataSet      = locReport.ProcessReport();
				// A null DataSet from ProcessReport skips the display silently.
				if (locDataSet == null)
				{
					return;
				}
				// Display it in a report form
				FormReport locReportForm = new FormReport();
				locReportForm.ReportData = locDataSet;
				locReportForm.ReportName = PTMReportBase.REPORT_TENANT_OVERDUE_RENTS;
				locReportForm.MdiParent  = PTMCSession.SessionInstance.MainForm;
				locReportForm.Show();
			}
			catch (Exception ex)
			{
				// Any failure in the dialog, report processing or display is shown with the Hand
				// icon and not rethrown.
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);	
			}
		}
		#endregion Report Code
		#endregion Private Code
	}
}

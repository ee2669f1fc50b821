/*
 * Shows a bar of report buttons for the loaded tenant and runs the chosen report. Loading a tenant
 * only stores its key; all data is read from the database when a button is clicked. The welcome
 * pack, agreement and payment history buttons share one handler that switches on the button Tag.
 * Tenancy-level reports first resolve a tenancy through ReportGetTenancy and keep it in
 * m_TenancyId, which the inventory button then reuses. Each report is processed into a DataSet and
 * opened in a FormReport whose MDI parent is the session main form.
 */
namespace ZalmeRel.ALVORIAEntityControls
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Collections;
	using System.ComponentModel;
	using DevExpress.XtraEditors;
	using AlteRix.ALVORIAEntity;
	using ZalmeRel.ALVORIAEntityForms;
	using ZalmeRel.PTMReports.ReportClasses;
	using ZalmeRel.ALVORIAReports.ReportForms;
	using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
	using AlteRix.PTMUI;
	using AlteRix.PTMUtils.PTMUtilsCommon;
	using AlteRix.PTMUtils.PTMUtilsGUI;

	/// <summary>
	/// Report buttons for a tenant.
	/// </summary>
	public class UCEntityReportTenant : UCEntityBase
	{
		private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton8;
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraEditors.SimpleButton simpleButtonInventoty;
		/// <summary>
		/// Holds the TenantHistoryId from the last tenancy lookup. The empty string means none has
		/// been resolved, and null means the user cancelled the selector.
		/// </summary>
		private string m_TenancyId = "";

		public UCEntityReportTenant() 
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UCEntityReportTenant));
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonInventoty = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton8 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonInventoty);
			this.uiButtonBar1.Controls.Add(this.simpleButton1);
			this.uiButtonBar1.Controls.Add(this.simpleButton3);
			this.uiButtonBar1.Controls.Add(this.simpleButton8);
			this.uiButtonBar1.ControlsAreHoriznontal = true;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(661, 50);
			this.uiButtonBar1.TabIndex = 52;
			// 
			// simpleButtonInventoty
			// 
			this.simpleButtonInventoty.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonInventoty.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonInventoty.Image")));
			this.simpleButtonInventoty.Location = new System.Drawing.Point(509, 6);
			this.simpleButtonInventoty.Name = "simpleButtonInventoty";
			this.simpleButtonInventoty.Size = new System.Drawing.Size(152, 38);
			this.simpleButtonInventoty.StyleController = this.styleControllerButton;
			this.simpleButtonInventoty.TabIndex = 55;
			this.simpleButtonInventoty.Tag = "1442";
			this.simpleButtonInventoty.Text = "1442";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.Image")));
			this.simpleButton1.Location = new System.Drawing.Point(341, 5);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(160, 40);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 53;
			this.simpleButton1.Tag = "1159";
			this.simpleButton1.Text = "1159_tenant Welcome pack";
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton3.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton3.Image")));
			this.simpleButton3.Location = new System.Drawing.Point(173, 5);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(160, 40);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 54;
			this.simpleButton3.Tag = "1161";
			this.simpleButton3.Text = "1161_tenantPayment History";
			// 
			// simpleButton8
			// 
			this.simpleButton8.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton8.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton8.Image")));
			this.simpleButton8.Location = new System.Drawing.Point(5, 5);
			this.simpleButton8.Name = "simpleButton8";
			this.simpleButton8.Size = new System.Drawing.Size(160, 40);
			this.simpleButton8.StyleController = this.styleControllerButton;
			this.simpleButton8.TabIndex = 52;
			this.simpleButton8.Tag = "1187";
			this.simpleButton8.Text = "1187 Tenancy  agrement report";
			// 
			// UCEntityReportTenant
			// 
			this.Controls.Add(this.uiButtonBar1);
			this.Name = "UCEntityReportTenant";
			this.Size = new System.Drawing.Size(712, 118);
			this.Load += new System.EventHandler(this.UCEntityReportTenant_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Wires the three tag-driven buttons to HandlerReportEvent. The inventory button gets its
		/// own handler, so it skips the tag dispatch and the tenancy lookup.
		/// </summary>
		private void UCEntityReportTenant_Load(object sender, System.EventArgs e)
		{
			// Let the button texts wrap
			simpleButton3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			simpleButton1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			simpleButton8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			
			// Add event handler to this class, so it is not visble from the otside...
			this.simpleButton1.Click += new System.EventHandler(this.HandlerReportEvent);
			this.simpleButton8.Click += new System.EventHandler(this.HandlerReportEvent);
			this.simpleButton3.Click += new System.EventHandler(this.HandlerReportEvent);
			this.simpleButtonInventoty.Click += new System.EventHandler(this.simpleButtonInventoty_Click);
		}

		#region Standard implementaion stuff...
		/// <summary>
		/// The panel has nothing to persist, so save and delete report success without doing any
		/// work.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}
		public override bool EntityDataDelete()
		{
			return true;
		}
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// Only the key is stored, and the previous tenant's tenancy is cleared. All data is
			// queried when a report button is clicked.
			this.m_EntityPKColValue = primaryKeyValue;
			this.m_TenancyId = "";
		}
		public override void DecorateLayout()
		{
			base.DecorateLayout ();
		}
		#endregion

		/// <summary>
		/// Checks run in order: the sender must be a SimpleButton, a tenant key must be loaded, and
		/// the Tag must be non-empty. For Tag "1187", ReportGetTenancy resolves a tenancy into
		/// m_TenancyId, then the switch shows the agreement. Any exception, including the
		/// unknown-tag one, ends in an error message box.
		/// </summary>
		private void HandlerReportEvent(object sender, System.EventArgs e)
		{
			// Sender must be a button...
			
			SimpleButton button = sender as SimpleButton;
			if (button == null)
				{
				return;
				}
			// Need to have a row on the main screen
			if (this.m_EntityPKColValue.Length == 0)
			{
				return;
			}

			try
			{
				// Must have a tag
				if (button.Tag.ToString().Length == 0)
					return;

				// Is this the payment history report???
				if (button.Tag.ToString() == "1161")
				{
					this.ReportShowTenantHistory();
				}
				// Nope, so must be one of the tenancy reports...
				else
				{
					this.m_TenancyId = this.ReportGetTenancy();
					// Null means the user cancelled the tenancy selector, so the handler stops
					// quietly. An empty string means the tenant has no tenancy at all, which is
					// reported using resource text 5054.
					if(this.m_TenancyId == null)
					{
						return;
					}
					if (this.m_TenancyId.Length == 0)
					{
						MessageBox .Show (
							this,
							PTMGUIDecorator.Instance.GetResourceDef("5054").resourceText,
							PTMGUIDecorator.Instance.GetApplicationTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error
							);

						return;
					}
				}

				switch(button.Tag.ToString())
				{
					// The payment history report was already shown above. This case only keeps tag
					// 1161 from reaching the default branch, which throws.
					case "1161":
						break;
					case "1159":
						this.ReportShowTenantWelcomePack();
						break;
					case "1187":
						this.ReportShowTenancyAgreement();
						break;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}
			catch(Exception eb)
			{
				MessageBox .Show (
					this,
					eb.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
					);
			}
		}

		/// <summary>
		/// Returns the empty string when the tenant has no TenantHistory rows, or null when the
		/// user cancels the selector. Otherwise it returns a TenantHistoryId. The first query
		/// selects the constant 1 per matching row, so its row count is the number of tenancies.
		/// </summary>
		private string ReportGetTenancy()
		{
			string tenancyId = "";
			
			PTMDBAccess dbAccess = new PTMDBAccess();
			DataTable historyCount = dbAccess.TableDataLoadFreeSQL(
				@"
	SELECT
		1
	from
		TenantHistory
	where
		TenantHistory.TenantId = @PARAM_1
	",
				"TenantHistory" ,
				new ArrayList (new string[]{this.m_EntityPKColValue}));

			// None found
			if (historyCount.Rows.Count == 0)
			{
				return tenancyId;
			}
			// More than 1
			if (historyCount.Rows.Count != 1)
			{
				DataTable historyRows = dbAccess.TableDataLoadFreeSQL(
					@"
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
	",
					"TenantHistory" ,
					new ArrayList (new string[]{this.m_EntityPKColValue}));				
				
				
				FormDialogSelectorCommon dialog = new FormDialogSelectorCommon();
				dialog.EntitySelectorGridName = "TenantPropertyTenancies";
				dialog.EntitySelectorPKColumnName = "TenantHistoryId";
				dialog.EntitySelectorTitleTag = "1249";
				dialog.EntitySelectorGridSource = historyRows;
				if (dialog.ShowDialog (PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
				{
					return null;
				}
				tenancyId = dialog.EntitySelectorSelectedPKValue;
				dialog.Dispose();
				dialog = null;
			}
			// Just one, so go get it...
			if (historyCount.Rows.Count == 1)
			{
				DataTable t = dbAccess.TableDataLoad ("TenantHistory" ,new PTMDBParameterSimple ("TenantId" ,this.m_EntityPKColValue ),true);
				tenancyId = t.Rows[0]["TenantHistoryId"].ToString();
			}
			return tenancyId;
		}

		/// <summary>
		/// Relies on HandlerReportEvent having just set m_TenancyId to a non-empty tenancy.
		/// </summary>
		private void ReportShowTenantWelcomePack()
		{
			PTMReportBase report = new PTMReportTenantWelcomePack ();
			report.ReportParameter = this.m_TenancyId;
			DataSet reportData = report.ProcessReport();
			// Display...
			FormReport examplerep = new FormReport();
			examplerep.ReportData = reportData;
			examplerep.ReportName = PTMReportBase.REPORT_TENANT_WELCOME_PACK;
			examplerep.MdiParent = PTMCSession.SessionInstance.MainForm;
			examplerep.Show();
		}

		private void ReportShowTenancyAgreement()
		{
			PTMReportBase report = new PTMReportTenantAgreementEn ();
			report.ReportParameter = this.m_TenancyId;
			DataSet reportData = report.ProcessReport();
			// Display...
			FormReport examplerep = new FormReport();
			examplerep.ReportData = reportData;
			examplerep.ReportName = PTMReportBase.REPORT_TENANCY_AGREEMENT_ENGLISH;
			examplerep.MdiParent = PTMCSession.SessionInstance.MainForm;
			examplerep.Show();
		}		

		/// <summary>
		/// Both option values are read from the dialog before it is disposed; the cancel result is
		/// checked only afterwards. The all-tenancies scope passes the tenant key to the report,
		/// while the single scope passes a tenancy id. toDate only picks the to-date report class;
		/// the report name depends on the scope alone.
		/// </summary>
		private void ReportShowTenantHistory()
		{
			FormDialogReportTH dialog = new FormDialogReportTH();
			DialogResult diaRes = dialog.ShowDialog (this);
			bool toDate = dialog.ReportUseToDate;
			PaymentHistoryOptions paymentScope = dialog.ReportScope;
			dialog.Dispose();
			dialog = null;

			if (diaRes== System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
			// All tenancies?
			if (paymentScope == PaymentHistoryOptions.PaymentHistoryOptionsAllTenancies)
			{
				PTMReportBase report = null;

				if (toDate)
				{
					report = new PTMReportTenantPaymentHistoryAllToDate ();
				}
				else
				{
					report = new PTMReportTenantPaymentHistoryAll ();
				}
				
				report.ReportParameter = this.m_EntityPKColValue;
				DataSet reportData = report.ProcessReport();
				// Display...
				FormReport examplerep = new FormReport();
				examplerep.ReportData = reportData;
				examplerep.ReportName = PTMReportBase.REPORT_TENANT_PAYMENT_HISTORY_ALL;
				examplerep.MdiParent = PTMCSession.SessionInstance.MainForm;
				examplerep.Show();
			}
			// Single tenancy
			if (paymentScope == PaymentHistoryOptions.PaymentHistoryOptionsSingleTenancy)
			{
				PTMReportBase report = null;
				// This repeats the tenancy lookup, because tag 1161 bypasses the lookup in
				// HandlerReportEvent.
				this.m_TenancyId = this.ReportGetTenancy();
				if(this.m_TenancyId == null)
				{
					return;
				}
				if (this.m_TenancyId.Length == 0)
				{
					MessageBox .Show (
						this,
						PTMGUIDecorator.Instance.GetResourceDef("5054").resourceText,
						PTMGUIDecorator.Instance.GetApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
						);

					return;
				}
				if (toDate)
				{
					report = new PTMReportTenantPaymentHistoryToDate ();
				}
				else
				{
					report = new ALVORIAReportTenantPaymentHistory ();
				}
				report.ReportParameter = this.m_TenancyId;
				DataSet reportData = report.ProcessReport();
				// Display...
				FormReport examplerep = new FormReport();
				examplerep.ReportData = reportData;
				examplerep.ReportName = PTMReportBase.REPORT_TENANT_PAYMENT_HISTORY;
				examplerep.MdiParent = PTMCSession.SessionInstance.MainForm;
				examplerep.Show();
			}
		}

		/// <summary>
		/// Sends the current m_TenancyId to the inventory report without resolving a tenancy
		/// itself. When ProcessReport returns null, nothing is displayed.
		/// </summary>
		private void simpleButtonInventoty_Click(object sender, System.EventArgs e)
		{
			try
			{
				PTMReportBase report = null;
				report = new PTMReportInventoryList();

				// This uses the tenancy chosen by the last tenancy report on this panel. Before
				// any pick for the loaded tenant, it is the empty string.
				report.ReportParameter = this.m_TenancyId;
				DataSet reportData = report.ProcessReport();

				// Check if the report was created 
				if (reportData == null)
				{
					return;
				}
				else
				{
					// Display...
					FormReport reportInventoryList = new FormReport();
					reportInventoryList.ReportData = reportData;
					reportInventoryList.ReportName = PTMReportBase.REPORT_PROPERTY_INVENTORY;
					reportInventoryList.MdiParent = PTMCSession.SessionInstance.MainForm;
					reportInventoryList.Show();
				}
			}
			catch (Exception eb)
			{
				MessageBox .Show (
					this,
					eb.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
					);
			}
		}
	}
}

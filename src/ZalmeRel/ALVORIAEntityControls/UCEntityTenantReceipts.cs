/*
 * Lists the payments received from one tenant in a grid, totals them, and opens report dialogs for
 * portfolio or tenant documents. Load wires the three buttons to one handler and sets the range of
 * the two total fields. EntityDataLoad queries the paid rent rows for the given key, fills the
 * grid and computes the overall and last-month sums. A button click dispatches on its Tag to a
 * dialog, and the DataSet the dialog returns is shown in a non-modal report form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Invoices and receipts: the payments received from the tenant, and the invoices and receipts
	/// of all the portfolio's tenants over a period (FormDialogGlobalInvoices) or of this tenant.
	/// </summary>
	public class UCEntityTenantReceipts : UCEntityBase
	{
		private UIGroupBox uiGroupBox1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonGlobalInvoices;
		private DevExpress.XtraEditors.SimpleButton simpleButtonGlobalReceipts;
		private DevExpress.XtraEditors.SimpleButton simpleButtonTenantReceipts;
		private DevExpress.XtraEditors.SpinEdit spinEditSumReceived;
		private System.Windows.Forms.Label labelspinEditSumReceived;
		private DevExpress.XtraEditors.SpinEdit spinEditSumReceivedMonth;
		private System.Windows.Forms.Label labelspinEditSumReceivedMonth;
		private System.ComponentModel.Container components = null;

		public UCEntityTenantReceipts()
		{
			InitializeComponent();
			// The table name is also passed to the query load in EntityDataLoad.
			m_EntityTableName = "TenantRent";
			m_EntityPKColName = "TenantRentId";
		}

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
		private void InitializeComponent()
		{
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonGlobalInvoices = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonGlobalReceipts = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonTenantReceipts = new DevExpress.XtraEditors.SimpleButton();
			this.spinEditSumReceived = new DevExpress.XtraEditors.SpinEdit();
			this.labelspinEditSumReceived = new System.Windows.Forms.Label();
			this.spinEditSumReceivedMonth = new DevExpress.XtraEditors.SpinEdit();
			this.labelspinEditSumReceivedMonth = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.uiButtonBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumReceived.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumReceivedMonth.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.Controls.Add(this.gridControl1);
			this.uiGroupBox1.Controls.Add(this.panel2);
			this.uiGroupBox1.Controls.Add(this.panel1);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.DockPadding.Bottom = 1;
			this.uiGroupBox1.DockPadding.Left = 8;
			this.uiGroupBox1.DockPadding.Right = 5;
			this.uiGroupBox1.DockPadding.Top = 17;
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(774, 375);
			this.uiGroupBox1.TabIndex = 5;
			this.uiGroupBox1.TabStop = false;
			this.uiGroupBox1.Tag = "1467";
			this.uiGroupBox1.Text = "1467";
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(8, 17);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(588, 325);
			this.gridControl1.TabIndex = 6;
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.labelspinEditSumReceived);
			this.panel2.Controls.Add(this.spinEditSumReceived);
			this.panel2.Controls.Add(this.labelspinEditSumReceivedMonth);
			this.panel2.Controls.Add(this.spinEditSumReceivedMonth);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(588, 32);
			this.panel2.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiButtonBar1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(596, 17);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(173, 357);
			this.panel1.TabIndex = 8;
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonGlobalInvoices);
			this.uiButtonBar1.Controls.Add(this.simpleButtonGlobalReceipts);
			this.uiButtonBar1.Controls.Add(this.simpleButtonTenantReceipts);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(173, 133);
			this.uiButtonBar1.TabIndex = 4;
			// 
			// simpleButtonGlobalInvoices
			// 
			this.simpleButtonGlobalInvoices.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonGlobalInvoices.Location = new System.Drawing.Point(8, 0);
			this.simpleButtonGlobalInvoices.Name = "simpleButtonGlobalInvoices";
			this.simpleButtonGlobalInvoices.Size = new System.Drawing.Size(156, 36);
			this.simpleButtonGlobalInvoices.StyleController = this.styleControllerButton;
			this.simpleButtonGlobalInvoices.TabIndex = 10;
			this.simpleButtonGlobalInvoices.Tag = "1644";
			this.simpleButtonGlobalInvoices.Text = "1644";
			// 
			// simpleButtonGlobalReceipts
			// 
			this.simpleButtonGlobalReceipts.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonGlobalReceipts.Location = new System.Drawing.Point(8, 41);
			this.simpleButtonGlobalReceipts.Name = "simpleButtonGlobalReceipts";
			this.simpleButtonGlobalReceipts.Size = new System.Drawing.Size(156, 36);
			this.simpleButtonGlobalReceipts.StyleController = this.styleControllerButton;
			this.simpleButtonGlobalReceipts.TabIndex = 11;
			this.simpleButtonGlobalReceipts.Tag = "1645";
			this.simpleButtonGlobalReceipts.Text = "1645";
			// 
			// simpleButtonTenantReceipts
			// 
			this.simpleButtonTenantReceipts.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonTenantReceipts.Location = new System.Drawing.Point(8, 82);
			this.simpleButtonTenantReceipts.Name = "simpleButtonTenantReceipts";
			this.simpleButtonTenantReceipts.Size = new System.Drawing.Size(156, 36);
			this.simpleButtonTenantReceipts.StyleController = this.styleControllerButton;
			this.simpleButtonTenantReceipts.TabIndex = 12;
			this.simpleButtonTenantReceipts.Tag = "1476";
			this.simpleButtonTenantReceipts.Text = "1476";
			// 
			// labelspinEditSumReceived
			// 
			this.labelspinEditSumReceived.Location = new System.Drawing.Point(8, 9);
			this.labelspinEditSumReceived.Name = "labelspinEditSumReceived";
			this.labelspinEditSumReceived.Size = new System.Drawing.Size(170, 16);
			this.labelspinEditSumReceived.Tag = "1646";
			this.labelspinEditSumReceived.Text = "1646";
			// 
			// spinEditSumReceived
			// 
			this.spinEditSumReceived.EditValue = 0;
			this.spinEditSumReceived.Location = new System.Drawing.Point(183, 6);
			this.spinEditSumReceived.Name = "spinEditSumReceived";
			this.spinEditSumReceived.Properties.ReadOnly = true;
			this.spinEditSumReceived.Size = new System.Drawing.Size(100, 21);
			this.spinEditSumReceived.StyleController = this.styleControllerInputNumberRO;
			this.spinEditSumReceived.TabIndex = 20;
			// 
			// labelspinEditSumReceivedMonth
			// 
			this.labelspinEditSumReceivedMonth.Location = new System.Drawing.Point(298, 9);
			this.labelspinEditSumReceivedMonth.Name = "labelspinEditSumReceivedMonth";
			this.labelspinEditSumReceivedMonth.Size = new System.Drawing.Size(170, 16);
			this.labelspinEditSumReceivedMonth.Tag = "1647";
			this.labelspinEditSumReceivedMonth.Text = "1647";
			// 
			// spinEditSumReceivedMonth
			// 
			this.spinEditSumReceivedMonth.EditValue = 0;
			this.spinEditSumReceivedMonth.Location = new System.Drawing.Point(473, 6);
			this.spinEditSumReceivedMonth.Name = "spinEditSumReceivedMonth";
			this.spinEditSumReceivedMonth.Properties.ReadOnly = true;
			this.spinEditSumReceivedMonth.Size = new System.Drawing.Size(100, 21);
			this.spinEditSumReceivedMonth.StyleController = this.styleControllerInputNumberRO;
			this.spinEditSumReceivedMonth.TabIndex = 21;
			// 
			// UCEntityTenantReceipts
			// 
			this.Controls.Add(this.uiGroupBox1);
			this.DockPadding.All = 5;
			this.Name = "UCEntityTenantReceipts";
			this.Size = new System.Drawing.Size(784, 385);
			this.Load += new System.EventHandler(this.UCEntityTenantReceipts_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.uiButtonBar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumReceived.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumReceivedMonth.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void UCEntityTenantReceipts_Load(object sender, EventArgs e)
		{
			// All three buttons share one handler that dispatches on Tag, so each Tag here must
			// match a case in EventHandlerButtonClick.
			this.simpleButtonGlobalInvoices.Click	+= new EventHandler(this.EventHandlerButtonClick);
			this.simpleButtonGlobalReceipts.Click	+= new EventHandler(this.EventHandlerButtonClick);
			this.simpleButtonTenantReceipts.Click	+= new EventHandler(this.EventHandlerButtonClick);
			// Both total fields are read-only and get the same range, ±999999999.
			SpinMaxMinValue(spinEditSumReceived, -999999999, 999999999, true);
			SpinMaxMinValue(spinEditSumReceivedMonth, -999999999, 999999999, true);
		}

		/// <summary>
		/// Save and delete both return false, because this control only lists and prints and writes
		/// nothing.
		/// </summary>
		public override bool EntityDataSave()
		{
			// the receipts are only listed and printed here
			return false;
		}

		public override bool EntityDataDelete()
		{
			return false;
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout();
			// Columns are set up from the "TenantRent" layout, matching the columns the query
			// selects.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1, "TenantRent", false);
		}

		/// <summary>
		/// Lists the payments received from the tenant whose key is given, latest first.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// An empty or whitespace key returns at once and leaves the previous grid, totals and
			// stored key unchanged.
			if (primaryKeyValue.Trim().Length == 0)
				return;
			// The stored key is reused by ShowTenantReceipts.
			m_EntityPKColValue = primaryKeyValue;

			PTMDBAccess dbAccess = new PTMDBAccess();
			// Only rows with AmountPaid above zero are returned, @PARAM_1 is bound to the key, and
			// the join drops rent rows that have no matching property.
			DataTable dt = dbAccess.TableDataLoadFreeSQL(@"
	select
		TenantRent.TenantRentId,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	= PropertyDetail.PropertyId
	and TenantRent.TenantId		= @PARAM_1
	and TenantRent.AmountPaid	> 0
	order by
		TenantRent.DatePaid desc
	", m_EntityTableName, new ArrayList(new string[] {m_EntityPKColValue}));
			FillGridWithData(gridControl1, dt, false);

			// Example: today is 15 March, so monthAgo is 15 February; payments of 100 on 20
			// February and 50 on 10 February give a total of 150 and a month sum of 100. A row
			// with no DatePaid counts only in the total.
			decimal received = 0;
			decimal receivedMonth = 0;
			DateTime monthAgo = DateTime.Today.AddMonths(-1);
			foreach (DataRow row in dt.Rows)
			{
				decimal paid = Convert.ToDecimal(row["AmountPaid"]);
				received += paid;
				if (row["DatePaid"] != DBNull.Value && Convert.ToDateTime(row["DatePaid"]) >= monthAgo)
					receivedMonth += paid;
			}
			spinEditSumReceived.Value = received;
			spinEditSumReceivedMonth.Value = receivedMonth;
		}

		private void EventHandlerButtonClick(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton ctrl = sender as DevExpress.XtraEditors.SimpleButton;
			// A button without a Tag is ignored.
			if (ctrl.Tag == null)
				return;
			try
			{
				switch (ctrl.Tag.ToString())
				{
					case "1644":
						// Invoices of all tenants of the portfolio over a period
						ShowGlobalDocument(true);
						break;
					case "1645":
						// Receipts of all tenants of the portfolio over a period
						ShowGlobalDocument(false);
						break;
					case "1476":
						ShowTenantReceipts();
						break;
					default:
						// An unknown tag throws, and the catch below shows the message instead of
						// letting it propagate.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}
			catch (Exception ex)
			{
				// Any exception from the dialogs or the report form ends up here as a message box
				// with a stop icon.
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private void ShowGlobalDocument(bool bInvoice)
		{
			ZalmeRel.ALVORIAEntityForms.FormDialogGlobalInvoices frm = new ZalmeRel.ALVORIAEntityForms.FormDialogGlobalInvoices(bInvoice);
			DialogResult theResult = frm.ShowDialog(this);
			// The dataset is read before Dispose, because the form is not used again afterwards.
			DataSet dset = frm.GetReportDataset();
			frm.Dispose();
			// Cancelled, or no rent in the period
			if (theResult != DialogResult.OK || dset == null)
				return;
			ShowReport(dset, bInvoice ? ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_GLOBAL_INVOICE : ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_GLOBAL_RECEIPT);
		}

		private void ShowTenantReceipts()
		{
			// Stops when TestForExistingRecord returns false, before any dialog opens.
			if (!TestForExistingRecord())
				return;
			ZalmeRel.ALVORIAEntityForms.FormDialogTenantInvoices frm = new ZalmeRel.ALVORIAEntityForms.FormDialogTenantInvoices(false, m_EntityPKColValue);
			DialogResult theResult = frm.ShowDialog(this);
			DataSet dset = frm.GetFinalData();
			frm.Dispose();
			// Only Cancel stops here, whereas ShowGlobalDocument requires OK, so any other result
			// with non-null data still opens the report.
			if (theResult == DialogResult.Cancel || dset == null)
				return;
			ShowReport(dset, ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_RECEIPT);
		}

		private void ShowReport(DataSet dset, string reportName)
		{
			// The report is an MDI child of the session's main form, shown with Show, so this
			// method returns without waiting for it to close.
			ZalmeRel.ALVORIAReports.ReportForms.FormReport frmr = new ZalmeRel.ALVORIAReports.ReportForms.FormReport(false, true);
			frmr.ReportData = dset;
			frmr.ReportName = reportName;
			frmr.MdiParent = PTMCSession.SessionInstance.MainForm;
			frmr.Show();
		}
	}
}

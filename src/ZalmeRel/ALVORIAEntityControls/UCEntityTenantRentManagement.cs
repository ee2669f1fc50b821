/*
 * Shows one tenant's unpaid rents in a grid with two read-only totals, and lets the user pay one
 * rent or all of them. EntityDataLoad takes the tenant id and reads the current portfolio's
 * TenantRentManagement row, which says whether overdue rents show and how many days ahead to look.
 * It then queries the rents, drops those paid in full and sums the rest into an overdue total and
 * a due-soon total. Both buttons share EventHandlerButtonClick, which tells them apart by Tag.
 * Paying one rent goes through ShowRent and the rent form, paying all goes through the business
 * layer, and both end by calling EntityDataLoad again so the grid and totals follow the database.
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
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMBusinessLogic;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Rent management: the tenant's rents still to be paid, overdue or due soon as the portfolio's
	/// rent management settings (TenantRentManagement) ask, with their totals.
	/// </summary>
	public class UCEntityTenantRentManagement : UCEntityBase
	{
		private UIGroupBox uiGroupBox1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonPay;
		private DevExpress.XtraEditors.SimpleButton simpleButtonPayAll;
		private DevExpress.XtraEditors.SpinEdit spinEditSumOverdue;
		private System.Windows.Forms.Label labelspinEditSumOverdue;
		private DevExpress.XtraEditors.SpinEdit spinEditSumDueSoon;
		private System.Windows.Forms.Label labelspinEditSumDueSoon;
		private System.ComponentModel.Container components = null;

		public UCEntityTenantRentManagement()
		{
			InitializeComponent();
			// Grid rows are TenantRent rows keyed by TenantRentId, but the value passed to
			// EntityDataLoad is a tenant id, matched against TenantRent.TenantId in the query.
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
			this.simpleButtonPay = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonPayAll = new DevExpress.XtraEditors.SimpleButton();
			this.spinEditSumOverdue = new DevExpress.XtraEditors.SpinEdit();
			this.labelspinEditSumOverdue = new System.Windows.Forms.Label();
			this.spinEditSumDueSoon = new DevExpress.XtraEditors.SpinEdit();
			this.labelspinEditSumDueSoon = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.uiButtonBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumOverdue.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumDueSoon.Properties)).BeginInit();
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
			this.uiGroupBox1.Tag = "1367";
			this.uiGroupBox1.Text = "1367";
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
			this.panel2.Controls.Add(this.labelspinEditSumOverdue);
			this.panel2.Controls.Add(this.spinEditSumOverdue);
			this.panel2.Controls.Add(this.labelspinEditSumDueSoon);
			this.panel2.Controls.Add(this.spinEditSumDueSoon);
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
			this.uiButtonBar1.Controls.Add(this.simpleButtonPay);
			this.uiButtonBar1.Controls.Add(this.simpleButtonPayAll);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(173, 92);
			this.uiButtonBar1.TabIndex = 4;
			// 
			// simpleButtonPay
			// 
			this.simpleButtonPay.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonPay.Location = new System.Drawing.Point(8, 0);
			this.simpleButtonPay.Name = "simpleButtonPay";
			this.simpleButtonPay.Size = new System.Drawing.Size(156, 36);
			this.simpleButtonPay.StyleController = this.styleControllerButton;
			this.simpleButtonPay.TabIndex = 10;
			this.simpleButtonPay.Tag = "1197";
			this.simpleButtonPay.Text = "1197";
			// 
			// simpleButtonPayAll
			// 
			this.simpleButtonPayAll.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonPayAll.Location = new System.Drawing.Point(8, 41);
			this.simpleButtonPayAll.Name = "simpleButtonPayAll";
			this.simpleButtonPayAll.Size = new System.Drawing.Size(156, 36);
			this.simpleButtonPayAll.StyleController = this.styleControllerButton;
			this.simpleButtonPayAll.TabIndex = 11;
			this.simpleButtonPayAll.Tag = "1086";
			this.simpleButtonPayAll.Text = "1086";
			// 
			// labelspinEditSumOverdue
			// 
			this.labelspinEditSumOverdue.Location = new System.Drawing.Point(8, 9);
			this.labelspinEditSumOverdue.Name = "labelspinEditSumOverdue";
			this.labelspinEditSumOverdue.Size = new System.Drawing.Size(170, 16);
			this.labelspinEditSumOverdue.Tag = "1648";
			this.labelspinEditSumOverdue.Text = "1648";
			// 
			// spinEditSumOverdue
			// 
			this.spinEditSumOverdue.EditValue = 0;
			this.spinEditSumOverdue.Location = new System.Drawing.Point(183, 6);
			this.spinEditSumOverdue.Name = "spinEditSumOverdue";
			this.spinEditSumOverdue.Properties.ReadOnly = true;
			this.spinEditSumOverdue.Size = new System.Drawing.Size(100, 21);
			this.spinEditSumOverdue.StyleController = this.styleControllerInputNumberRO;
			this.spinEditSumOverdue.TabIndex = 20;
			// 
			// labelspinEditSumDueSoon
			// 
			this.labelspinEditSumDueSoon.Location = new System.Drawing.Point(298, 9);
			this.labelspinEditSumDueSoon.Name = "labelspinEditSumDueSoon";
			this.labelspinEditSumDueSoon.Size = new System.Drawing.Size(170, 16);
			this.labelspinEditSumDueSoon.Tag = "1649";
			this.labelspinEditSumDueSoon.Text = "1649";
			// 
			// spinEditSumDueSoon
			// 
			this.spinEditSumDueSoon.EditValue = 0;
			this.spinEditSumDueSoon.Location = new System.Drawing.Point(473, 6);
			this.spinEditSumDueSoon.Name = "spinEditSumDueSoon";
			this.spinEditSumDueSoon.Properties.ReadOnly = true;
			this.spinEditSumDueSoon.Size = new System.Drawing.Size(100, 21);
			this.spinEditSumDueSoon.StyleController = this.styleControllerInputNumberRO;
			this.spinEditSumDueSoon.TabIndex = 21;
			// 
			// UCEntityTenantRentManagement
			// 
			this.Controls.Add(this.uiGroupBox1);
			this.DockPadding.All = 5;
			this.Name = "UCEntityTenantRentManagement";
			this.Size = new System.Drawing.Size(784, 385);
			this.Load += new System.EventHandler(this.UCEntityTenantRentManagement_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.uiButtonBar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumOverdue.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSumDueSoon.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void UCEntityTenantRentManagement_Load(object sender, EventArgs e)
		{
			// Click and double-click handlers are attached in Load, not in InitializeComponent.
			this.simpleButtonPay.Click		+= new EventHandler(this.EventHandlerButtonClick);
			this.simpleButtonPayAll.Click	+= new EventHandler(this.EventHandlerButtonClick);
			this.gridControl1.DoubleClick	+= new EventHandler(this.gridControl1_DoubleClick);
			SpinMaxMinValue(spinEditSumOverdue, -999999999, 999999999, true);
			SpinMaxMinValue(spinEditSumDueSoon, -999999999, 999999999, true);
		}

		public override bool EntityDataSave()
		{
			// payments are saved by the rent form
			return false;
		}

		/// <summary>
		/// Rents cannot be deleted from this list; false is returned without touching the database.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return false;
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout();
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1, "TenantRent", false);
		}

		/// <summary>
		/// Lists the tenant's rents that are not paid in full: those overdue, when the portfolio's
		/// rent management settings show them, and those due within the settings' period.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// A blank or whitespace key returns here, leaving the grid, the totals and
			// m_EntityPKColValue as they were.
			if (primaryKeyValue.Trim().Length == 0)
				return;
			m_EntityPKColValue = primaryKeyValue;

			PTMDBAccess dbAccess = new PTMDBAccess();
			// The portfolio's settings; without a row, overdue rents and those of the next 30 days show
			bool bShowOverdue = true;
			int periodDays = 30;
			// Only the first settings row of the session's portfolio is read.
			DataTable settings = dbAccess.TableDataLoad("TenantRentManagement", new PTMDBParameterSimple("PortfolioId", Convert.ToString(PTMCSession.SessionInstance.Portfolio.PortfolioID)), false);
			if (settings.Rows.Count > 0)
			{
				bShowOverdue = Convert.ToBoolean(settings.Rows[0]["DisplayOverdueRents"]);
				periodDays = Convert.ToInt32(settings.Rows[0]["DisplayDueRentsPeriod"]);
			}

			// Picks the tenant's rents that are neither ad hoc nor bad debt and are owed up to
			// periodDays days from today, oldest first; e.g. with periodDays 30 on 1 March, rents
			// owed up to 31 March come back. sumAdHocs adds up AmountPaid of the ad hoc rents that
			// TenantRentAdHoc links to each rent as master, and IIF turns an empty sum into 0.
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
		PropertyDetail.PropertyName,
		(
			select
				IIF(sum(TR.AmountPaid) is NULL, 0, sum(TR.AmountPaid))
			from
				TenantRent as TR,
				TenantRentAdHoc
			where
				TenantRentAdHocRentIdDetail		= TR.TenantRentId
			and TenantRentAdHocRentIdMaster		= TenantRent.TenantRentId
		)	as sumAdHocs
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId		= PropertyDetail.PropertyId
	and TenantRent.TenantId			= @PARAM_1
	and TenantRent.TenantRentAdHoc	= @PARAM_2
	and TenantRent.BadDebt			= @PARAM_3
	and TenantRent.DateOwed			<= @PARAM_4
	order by
		TenantRent.DateOwed
	", m_EntityTableName, new ArrayList(new object[] {m_EntityPKColValue, false, false, DateTime.Today.AddDays(periodDays)}));

			decimal overdue = 0;
			decimal dueSoon = 0;
			// Walks backwards so that RemoveAt only shifts rows already visited.
			for (int i = dt.Rows.Count - 1; i >= 0; i--)
			{
				DataRow row = dt.Rows[i];
				decimal owed = row["AmountOwed"] == DBNull.Value ? 0 : Convert.ToDecimal(row["AmountOwed"]);
				decimal paid = row["AmountPaid"] == DBNull.Value ? 0 : Convert.ToDecimal(row["AmountPaid"]);
				// Missing owed or paid amounts count as 0. For example, owed 500, paid 200 and ad
				// hoc payments of 300 leave 0, so the row is dropped; ad hoc payments of 100 would
				// leave 200 outstanding.
				decimal outstanding = owed - paid - Convert.ToDecimal(row["sumAdHocs"]);
				// Only the date part is compared, so a rent owed today counts as due soon, not
				// overdue.
				bool bOverdue = Convert.ToDateTime(row["DateOwed"]).Date < DateTime.Today;
				// Paid in full, or overdue while the settings hide overdue rents
				if (outstanding <= 0 || (bOverdue && !bShowOverdue))
				{
					dt.Rows.RemoveAt(i);
					continue;
				}
				if (bOverdue)
					overdue += outstanding;
				else
					dueSoon += outstanding;
			}
			// The totals cover only the rows left in the grid, so with overdue rents hidden the
			// overdue total stays 0.
			FillGridWithData(gridControl1, dt, false);
			spinEditSumOverdue.Value = overdue;
			spinEditSumDueSoon.Value = dueSoon;
			// Pay works on the focused row, so it is disabled when nothing is left to pay.
			simpleButtonPay.Enabled = dt.Rows.Count > 0;
		}

		private void EventHandlerButtonClick(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton ctrl = sender as DevExpress.XtraEditors.SimpleButton;
			if (ctrl.Tag == null)
				return;
			try
			{
				// The cases match the Tag strings set in InitializeComponent; changing a button's
				// Tag there without changing this switch sends its clicks to the default branch.
				switch (ctrl.Tag.ToString())
				{
					case "1197":
						ShowRent(GetEntityColumnValue(gridControl1, "TenantRentId"));
						break;
					case "1086":
						Cursor = Cursors.WaitCursor;
						PTMBLTenantRents blTenantRents = new PTMBLTenantRents(true);
						// This list is reloaded before NotifyParentForChangedData, so it already
						// shows the new payment state when the parent reacts.
						blTenantRents.SetAllRentsPaymentStatus(true, m_EntityPKColValue);
						EntityDataLoad(m_EntityPKColValue);
						NotifyParentForChangedData();
						break;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}
			catch (Exception ex)
			{
				// Any failure, including an unknown tag, ends in a message box; the finally block
				// resets the cursor on every path.
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Records the payment of one rent in the rent form, then lists again.
		/// </summary>
		private void ShowRent(string rentId)
		{
			// An empty id returns before any form opens.
			if (rentId.Length == 0)
				return;
			FormEntityTenantRent frm = new FormEntityTenantRent();
			frm.EntityForeignKeyValue = m_EntityPKColValue;
			frm.EntityPrimaryKeyValue = rentId;
			// The form gets the tenant as foreign key and the rent as primary key, runs modally
			// over the main form and is disposed afterwards. The list reloads whatever the dialog
			// returned, since the form may have recorded a payment.
			frm.ShowDialog(PTMCSession.SessionInstance.MainForm);
			frm.Dispose();
			EntityDataLoad(m_EntityPKColValue);
		}

		private void gridControl1_DoubleClick(object sender, EventArgs e)
		{
			if (!TestForValidClick(e))
				return;
			ShowRent(GetEntityColumnValue(gridControl1, "TenantRentId"));
		}
	}
}

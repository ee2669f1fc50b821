/*
 * Shows a tenant's tenancies in one grid and, in a second grid, the rent rows of whichever tenancy
 * is focused. Load decorates both grids, wires the focus-change handler and calls EntityDataLoad,
 * which fills the upper grid by the tenant key and then calls LoadRents. Every later focus move
 * calls LoadRents again. LoadRents refills the lower grid and recomputes the three totals from the
 * same rows, so the totals describe the tenancy on show. The shown code never saves anything.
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

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// A tenant's payment history: the tenancies the tenant has had, and for the one selected its
	/// rents, with what was owed, paid and is still outstanding. EntityPrimaryKeyValue is the
	/// tenant's key.
	/// </summary>
	public class FormEntityPropertyTenantHistory : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl gridControl2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.SpinEdit spinEditOwed;
		private DevExpress.XtraEditors.SpinEdit spinEditPaid;
		private DevExpress.XtraEditors.SpinEdit spinEditOutstanding;
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyTenantHistory()
		{
			InitializeComponent();
			m_EntityTableName = "TenantHistory";
			// The key column is TenantId, so here m_EntityPKColValue holds a tenant key, passed as
			// the query parameter, not a TenantHistory key.
			m_EntityPKColName = "TenantId";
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControl2 = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.spinEditOwed = new DevExpress.XtraEditors.SpinEdit();
			this.spinEditPaid = new DevExpress.XtraEditors.SpinEdit();
			this.spinEditOutstanding = new DevExpress.XtraEditors.SpinEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.uiGroupBox1.SuspendLayout();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditOwed.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditPaid.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditOutstanding.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(640, 480);
			this.panel1.TabIndex = 0;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.uiGroupBox2);
			this.UIPanel1.Controls.Add(this.uiGroupBox1);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.DockPadding.All = 5;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(630, 450);
			this.UIPanel1.TabIndex = 1;
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.Controls.Add(this.gridControl1);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiGroupBox1.DockPadding.Left = 8;
			this.uiGroupBox1.DockPadding.Right = 5;
			this.uiGroupBox1.DockPadding.Top = 17;
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(620, 160);
			this.uiGroupBox1.TabIndex = 2;
			this.uiGroupBox1.TabStop = false;
			this.uiGroupBox1.Tag = "1077";
			this.uiGroupBox1.Text = "1077";
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.TabIndex = 3;
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.Controls.Add(this.gridControl2);
			this.uiGroupBox2.Controls.Add(this.panel2);
			this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox2.DockPadding.Left = 8;
			this.uiGroupBox2.DockPadding.Right = 5;
			this.uiGroupBox2.DockPadding.Top = 17;
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.TabIndex = 4;
			this.uiGroupBox2.TabStop = false;
			this.uiGroupBox2.Tag = "1103";
			this.uiGroupBox2.Text = "1103";
			// 
			// gridControl2
			// 
			this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl2.MainView = this.gridView2;
			this.gridControl2.Name = "gridControl2";
			this.gridControl2.TabIndex = 5;
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControl2;
			this.gridView2.Name = "gridView2";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.spinEditOwed);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.spinEditPaid);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.spinEditOutstanding);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(607, 32);
			this.panel2.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 16);
			this.label1.Tag = "1650";
			this.label1.Text = "1650";
			// 
			// spinEditOwed
			// 
			this.spinEditOwed.EditValue = 0;
			this.spinEditOwed.Location = new System.Drawing.Point(96, 6);
			this.spinEditOwed.Name = "spinEditOwed";
			this.spinEditOwed.Size = new System.Drawing.Size(96, 21);
			this.spinEditOwed.StyleController = this.styleControllerInputNumberRO;
			this.spinEditOwed.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(204, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 16);
			this.label2.Tag = "1651";
			this.label2.Text = "1651";
			// 
			// spinEditPaid
			// 
			this.spinEditPaid.EditValue = 0;
			this.spinEditPaid.Location = new System.Drawing.Point(296, 6);
			this.spinEditPaid.Name = "spinEditPaid";
			this.spinEditPaid.Size = new System.Drawing.Size(96, 21);
			this.spinEditPaid.StyleController = this.styleControllerInputNumberRO;
			this.spinEditPaid.TabIndex = 8;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(404, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(90, 16);
			this.label3.Tag = "1652";
			this.label3.Text = "1652";
			// 
			// spinEditOutstanding
			// 
			this.spinEditOutstanding.EditValue = 0;
			this.spinEditOutstanding.Location = new System.Drawing.Point(496, 6);
			this.spinEditOutstanding.Name = "spinEditOutstanding";
			this.spinEditOutstanding.Size = new System.Drawing.Size(96, 21);
			this.spinEditOutstanding.StyleController = this.styleControllerInputNumberRO;
			this.spinEditOutstanding.TabIndex = 9;
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(630, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "1044";
			// 
			// FormEntityPropertyTenantHistory
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyTenantHistory";
			this.Tag = "1044";
			this.Text = "1044";
			this.Load += new System.EventHandler(this.FormEntityPropertyTenantHistory_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEditOwed.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditPaid.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditOutstanding.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void FormEntityPropertyTenantHistory_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			// Only two items are built: help (1160, Ctrl+F1) and close (1014, Escape). The two
			// lists pair up by position.
			CreateToolbar(new ArrayList(new string[] {"1160", "1014"}), new ArrayList(new object[] {Shortcut.CtrlF1, Keys.Escape}), UIPanel1);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, "TenantHistory", false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl2, "TenantRent", false);
			// The range goes below zero so that a negative outstanding total can be shown, which
			// happens when more has been paid than is due so far.
			SpinMaxMinValue(spinEditOwed, -999999999, 999999999, true);
			SpinMaxMinValue(spinEditPaid, -999999999, 999999999, true);
			SpinMaxMinValue(spinEditOutstanding, -999999999, 999999999, true);
			gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
			EntityDataLoad();
		}

		/// <summary>
		/// Loads the tenant's tenancies, latest first, and the rents of the first one.
		/// </summary>
		private void EntityDataLoad()
		{
			PTMDBAccess db = new PTMDBAccess();
			// The inner join drops any tenancy whose PropertyId has no PropertyDetail row, while a
			// missing rent term only leaves TypeTenantRentTermName null. statusName compares the
			// dates with NOW: an EndDate before now gives Past, otherwise a StartDate after now
			// gives Future, otherwise Current. So a tenancy that started last year with no EndDate
			// reads Current.
			DataTable dt = db.TableDataLoadFreeSQL(@"
	select
		TenantHistory.TenantHistoryId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.deposit,
		PropertyDetail.PropertyName,
		TypeTenantRentTerm.TypeTenantRentTermName,
		IIF(TenantHistory.EndDate < NOW, 'Past', IIF(TenantHistory.StartDate > NOW, 'Future', 'Current')) as statusName
	from
		(TenantHistory inner join PropertyDetail on TenantHistory.PropertyId = PropertyDetail.PropertyId)
		left join TypeTenantRentTerm on TenantHistory.TenantPaymentTermId = TypeTenantRentTerm.TypeTenantRentTermId
	where
		TenantHistory.TenantId = @PARAM_1
	order by
		TenantHistory.StartDate desc
	", m_EntityTableName, new ArrayList(new string[] {m_EntityPKColValue}));
			FillGridWithData(gridControl1, dt, false);
			LoadRents(GetEntityColumnValue(gridControl1, "TenantHistoryId"));
		}

		/// <summary>
		/// Shows the rents of one tenancy and its totals: owed (ad hoc entries owe nothing), paid,
		/// and outstanding on the rents due by today.
		/// </summary>
		private void LoadRents(string tenancyId)
		{
			PTMDBAccess db = new PTMDBAccess();
			DataTable dt = db.TableDataLoadFreeSQL(@"
	select
		TenantRent.*
	from
		TenantRent
	where
		TenantRent.TenancyId	= @PARAM_1
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	", "TenantRent", new ArrayList(new string[] {tenancyId}));
			// owed sums every AmountOwed that is not ad hoc, and owedToDate sums only those whose
			// DateOwed is before now. paid sums every AmountPaid, ad hoc rows included, and null
			// values add nothing. Example: rent A owes 100, due last month, with 60 paid; rent B
			// owes 100, due next month. That gives owed 200, paid 60, owedToDate 100 and
			// outstanding 40.
			decimal owed = 0, paid = 0, owedToDate = 0;
			foreach (DataRow row in dt.Rows)
			{
				decimal rowOwed = (row["AmountOwed"] == DBNull.Value || Convert.ToBoolean(row["TenantRentAdHoc"])) ? 0 : Convert.ToDecimal(row["AmountOwed"]);
				owed += rowOwed;
				if (row["AmountPaid"] != DBNull.Value)
					paid += Convert.ToDecimal(row["AmountPaid"]);
				// The test uses the current time, so a rent dated today at midnight already counts
				// as due later that day.
				if (row["DateOwed"] != DBNull.Value && Convert.ToDateTime(row["DateOwed"]) < DateTime.Now)
					owedToDate += rowOwed;
			}
			FillGridWithData(gridControl2, dt, false);
			spinEditOwed.Value = owed;
			spinEditPaid.Value = paid;
			spinEditOutstanding.Value = owedToDate - paid;
		}

		private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Each focus move reloads the rents from the database instead of filtering rows
			// already held.
			LoadRents(GetEntityColumnValue(gridControl1, "TenantHistoryId"));
		}

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// This handler has no try, so the exception from the default case leaves it and goes
			// to whatever raised the toolbar event.
			if (null == e.Item.Tag)
				return;
			switch (e.Item.Tag.ToString())
			{
				case "1014":
					this.Close();
					break;
				case "1160":
					HelpHandle(this.Tag.ToString());
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}
	}
}

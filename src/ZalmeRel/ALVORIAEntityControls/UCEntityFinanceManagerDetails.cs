/*
 * Shows the interest rate history of one mortgage or loan. It keeps the mortgage's
 * CurrentInterestRate equal to the rate in force today. EntityDataLoad loads the mortgage row into
 * m_EntityData and fills the grid through DoLoadGrid. Add, Edit, double-click and Enter open the
 * rate dialog, and Delete removes the focused row. After each of these, DoLoadGrid reloads the
 * history and ApplyRateHistory writes the rate RateInForce picks, but only when it differs.
 * EntityDataSave and EntityDataDelete do nothing, because every change is written as it happens.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Details tab of a mortgage or loan: its interest rate history. Each change is kept in
	/// MortgageAndLoanRateHistory; the rate in force today is written to the mortgage's current rate.
	/// </summary>
	public class UCEntityFinanceManagerDetails: UCEntityBase
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel4;
		private DevExpress.XtraGrid.GridControl gridControlRate;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRateDelete;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRateEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRateAdd;
		private System.ComponentModel.Container components = null;

		public UCEntityFinanceManagerDetails()
		{
			InitializeComponent();

			// EntityDataLoad and ApplyRateHistory both use this table and key column to read the
			// mortgage row.
			m_EntityPKColName = "MortgageId";
			m_EntityTableName = "MortgageAndLoan";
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gridControlRate = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel4 = new System.Windows.Forms.Panel();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonRateDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonRateEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonRateAdd = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel4.SuspendLayout();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gridControlRate);
			this.groupBox1.Controls.Add(this.panel4);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(739, 535);
			this.groupBox1.TabIndex = 42;
			this.groupBox1.TabStop = false;
			this.groupBox1.Tag = "4660";
			this.groupBox1.Text = "4660";
			// 
			// gridControlRate
			// 
			this.gridControlRate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlRate.EmbeddedNavigator.Name = "";
			this.gridControlRate.Location = new System.Drawing.Point(3, 16);
			this.gridControlRate.MainView = this.gridView1;
			this.gridControlRate.Name = "gridControlRate";
			this.gridControlRate.Size = new System.Drawing.Size(625, 516);
			this.gridControlRate.TabIndex = 33;
			this.gridControlRate.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControlRate;
			this.gridView1.Name = "gridView1";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.uiButtonBar1);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel4.Location = new System.Drawing.Point(628, 16);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(108, 516);
			this.panel4.TabIndex = 32;
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonRateAdd);
			this.uiButtonBar1.Controls.Add(this.simpleButtonRateEdit);
			this.uiButtonBar1.Controls.Add(this.simpleButtonRateDelete);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar1.DockPadding.Right = 1;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(108, 185);
			this.uiButtonBar1.TabIndex = 32;
			// 
			// simpleButtonRateDelete
			// 
			this.simpleButtonRateDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRateDelete.Location = new System.Drawing.Point(11, 56);
			this.simpleButtonRateDelete.Name = "simpleButtonRateDelete";
			this.simpleButtonRateDelete.Size = new System.Drawing.Size(86, 23);
			this.simpleButtonRateDelete.StyleController = this.styleControllerButton;
			this.simpleButtonRateDelete.TabIndex = 12;
			this.simpleButtonRateDelete.Tag = "1049";
			this.simpleButtonRateDelete.Text = "1049";
			// 
			// simpleButtonRateEdit
			// 
			this.simpleButtonRateEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRateEdit.Location = new System.Drawing.Point(11, 28);
			this.simpleButtonRateEdit.Name = "simpleButtonRateEdit";
			this.simpleButtonRateEdit.Size = new System.Drawing.Size(86, 23);
			this.simpleButtonRateEdit.StyleController = this.styleControllerButton;
			this.simpleButtonRateEdit.TabIndex = 16;
			this.simpleButtonRateEdit.Tag = "1048";
			this.simpleButtonRateEdit.Text = "1048";
			// 
			// simpleButtonRateAdd
			// 
			this.simpleButtonRateAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRateAdd.Location = new System.Drawing.Point(11, 0);
			this.simpleButtonRateAdd.Name = "simpleButtonRateAdd";
			this.simpleButtonRateAdd.Size = new System.Drawing.Size(86, 23);
			this.simpleButtonRateAdd.StyleController = this.styleControllerButton;
			this.simpleButtonRateAdd.TabIndex = 17;
			this.simpleButtonRateAdd.Tag = "1047";
			this.simpleButtonRateAdd.Text = "1047";
			// 
			// UCEntityFinanceManagerDetails
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UCEntityFinanceManagerDetails";
			this.Size = new System.Drawing.Size(739, 535);
			this.Load += new System.EventHandler(this.UCEntityFinanceManagerDetails_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel4.ResumeLayout(false);
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void UCEntityFinanceManagerDetails_Load(object sender, System.EventArgs e)
		{
			// At design time no events are hooked and no layout is applied.
			if(this.DesignMode)return;

			//Decorate the layout remember ALLWAYS TO CALL THIS IN ALL USERCONTROLS
			DecorateLayout();

			#region Events
			this.simpleButtonRateAdd.Click += new System.EventHandler(this.simpleButtonRateAdd_Click);
			this.simpleButtonRateEdit.Click += new System.EventHandler(this.simpleButtonRateEdit_Click);
			this.simpleButtonRateDelete.Click += new System.EventHandler(this.simpleButtonRateDelete_Click);
			// Enter and double-click on a row open it for editing, just as the Edit button does.
			this.gridControlRate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlRate_KeyUp);
			this.gridControlRate.DoubleClick += new System.EventHandler(this.gridControlRate_DoubleClick);
			#endregion
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout();

			// The grid's columns come from the layout stored under the rate history table's name.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlRate, "MortgageAndLoanRateHistory", false);
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			// An empty key (a new mortgage) keeps the previous key, as the costs tab does.
			if(primaryKeyValue.Length == 0)
				return;

			m_EntityPKColValue = primaryKeyValue;

			// The mortgage row itself goes into m_EntityData. The rate history is loaded
			// separately by DoLoadGrid.
			PTMDBAccess dbAccess = new PTMDBAccess();
			DataTable dtResult = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dtResult);

			DoLoadGrid();
		}

		private DataTable DoLoadGrid()
		{
			PTMDBAccess dbAccess = new PTMDBAccess();
			// The history is read newest first for display. RateInForce does not rely on this
			// order because it scans every row.
			DataTable dtResult = dbAccess.TableDataLoadFreeSQL(@"
select * from 
	MortgageAndLoanRateHistory
where
	MALRateHistoryMortgageId = @PARAM_1
order by 
	MALRateHistoryDate DESC", "MortgageAndLoanRateHistory", new System.Collections.ArrayList(new string[]{this.m_EntityPKColValue.Trim()}));

			FillGridWithData(this.gridControlRate, dtResult, true);

			// Edit and Delete are enabled only when at least one rate row exists. The table is
			// returned so that callers can pass it to ApplyRateHistory without a second query.
			this.simpleButtonRateEdit.Enabled = dtResult.Rows.Count > 0;
			this.simpleButtonRateDelete.Enabled = dtResult.Rows.Count > 0;
			return dtResult;
		}

		/// <summary>
		/// The rate in force on a date: the latest change dated on or before it, or DBNull when
		/// every change is later (the rate typed on the mortgage then stays).
		/// </summary>
		public static object RateInForce(DataTable rateHistory, DateTime onDate)
		{
			// Example: changes dated 1 January, 1 June and 1 December, checked on 15 July, give
			// the 1 June rate. Times of day are ignored. If two changes share a date, the row met
			// last in table order wins, because the comparison uses >=.
			object rate = DBNull.Value;
			DateTime latest = DateTime.MinValue;
			foreach(DataRow row in rateHistory.Rows)
			{
				// Deleted rows are skipped because reading their current values throws. Rows
				// without a date are skipped too.
				if(row.RowState == DataRowState.Deleted || row["MALRateHistoryDate"] == DBNull.Value)
					continue;
				DateTime changed = Convert.ToDateTime(row["MALRateHistoryDate"]).Date;
				if(changed <= onDate.Date && changed >= latest)
				{
					latest = changed;
					rate = row["MALRateHistoryRate"];
				}
			}
			return rate;
		}

		/// <summary>
		/// Writes the rate in force today into the mortgage's current interest rate.
		/// </summary>
		private void ApplyRateHistory(DataTable rateHistory)
		{
			// If no change is dated today or earlier, the mortgage is left alone. This also
			// happens after the last history row is deleted.
			object rate = RateInForce(rateHistory, DateTime.Now);
			if(rate == DBNull.Value)
				return;

			PTMDBAccess dbAccess = new PTMDBAccess();
			DataTable dtMortgage = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), false);
			// Nothing is written when the mortgage row is missing or the rate already matches. An
			// empty CurrentInterestRate counts as -1, so for example a rate of 4.5 against an
			// empty field is always written.
			if(dtMortgage.Rows.Count == 0 || Convert.ToDecimal(rate) == (dtMortgage.Rows[0]["CurrentInterestRate"] == DBNull.Value ? -1m : Convert.ToDecimal(dtMortgage.Rows[0]["CurrentInterestRate"])))
				return;

			try
			{
				// The write runs in its own transaction. On failure it is logged, rolled back and
				// shown to the user, and is not rethrown, so the caller carries on.
				dbAccess.TransactionStart();
				dtMortgage.Rows[0]["CurrentInterestRate"] = rate;
				dbAccess.TableDataSave(dtMortgage, m_EntityPKColName, null);
				dbAccess.TransactionCommit();
			}
			catch(Exception ex)
			{
				PTMCSession.LogEventToFile(ex, dtMortgage);
				dbAccess.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public override bool EntityDataDelete()
		{
			//do nothing since the rate changes are grid driven.
			return true;
		}

		public override bool EntityDataSave()
		{
			//do nothing since the rate changes are grid driven.
			return true;
		}

		private void simpleButtonRateAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A rate change needs a saved mortgage.
				if(this.m_EntityPKColValue.Trim().Length == 0)
				{
					// The message text is looked up under resource key 4122.
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("4122").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// An empty key asks the dialog for a new rate row.
				ShowMortgageRateForm("");
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void simpleButtonRateEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				ShowMortgageRateForm(GetEntityColumnValue(this.gridControlRate, "MALRateHistoryId"));
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void simpleButtonRateDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The grid is reloaded and the rate reapplied even if the user declined the
				// confirmation; an unchanged rate causes no write. Example: deleting the 1 June
				// change on 15 July makes the 1 January rate current.
				EntityDataDeleteGridRow(this.gridControlRate, "MALRateHistoryId", PTMGUIDecorator.Instance.GetResourceDef("4070").resourceText);
				ApplyRateHistory(DoLoadGrid());
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void ShowMortgageRateForm(string strPKey)
		{
			// A null row key or an unsaved mortgage opens nothing. An empty row key is allowed and
			// means a new row.
			if(strPKey == null || this.m_EntityPKColValue.Trim().Length == 0)
				return;

			FormBaseEntity frm = new FormEntityFinanceMortgageRate();
			// The dialog gets the mortgage as its foreign key and the rate row as its primary key.
			frm.EntityForeignKeyValue = this.m_EntityPKColValue;
			frm.EntityPrimaryKeyValue = strPKey;
			// The grid is reloaded and the rate reapplied after the modal dialog closes, whether
			// or not the user saved.
			frm.ShowDialog(PTMCSession.SessionInstance.MainForm);
			frm.Dispose(); frm = null;
			ApplyRateHistory(DoLoadGrid());
		}

		private void gridControlRate_DoubleClick(object sender, System.EventArgs e)
		{
			// The row opens only when the focused row has an id.
			if(TestForValidClick(e) == true && GetEntityColumnValue(this.gridControlRate, "MALRateHistoryId").Length > 0)
				this.ShowMortgageRateForm(GetEntityColumnValue(this.gridControlRate, "MALRateHistoryId"));
		}

		private void gridControlRate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter && GetEntityColumnValue(this.gridControlRate, "MALRateHistoryId").Length > 0)
				this.ShowMortgageRateForm(GetEntityColumnValue(this.gridControlRate, "MALRateHistoryId"));
		}
	}
}

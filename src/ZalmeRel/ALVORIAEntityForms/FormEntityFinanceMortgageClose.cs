/*
 * Edits the closing details of one MortgageAndLoan row and saves it as closed with early
 * redemption. Load fills the closing-type lookup with two mortgage types and the lender lookup
 * with contacts, then loads the row keyed by m_EntityFKColValue. The toolbar handler checks the
 * form and ValidateEnteredData before calling EntityDataSave. For own-funds repayment,
 * EntityDataSave first writes a payment of the balance from OutstandingBalance, and both writes
 * share one transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog that closes or redeems a mortgage or loan early: either repaid from own funds (the
	/// outstanding balance is recorded as a final repayment) or re-mortgaged with a new lender.
	/// It ends with OK only when the mortgage was saved as closed.
	/// </summary>
	public class FormEntityFinanceMortgageClose : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label1;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;
		private System.Windows.Forms.Label label2;
		private AlteRix.PTMUI.UILookUpSelectorEx uiLookUpSelector2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.ComponentModel.Container components = null;

		public FormEntityFinanceMortgageClose()
		{
			InitializeComponent();

			// Table and key column used by EntityDataLoad, EntityDataSave and the base form.
			m_EntityTableName = "MortgageAndLoan";
			m_EntityPKColName = "MortgageId";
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
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
			this.label2 = new System.Windows.Forms.Label();
			this.uiLookUpSelector2 = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label3 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(386, 335);
			this.panel1.TabIndex = 5;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(376, 305);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.uiLookUpSelector1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.uiLookUpSelector2);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(376, 305);
			this.UIPanel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(197, 16);
			this.label1.TabIndex = 0;
			this.label1.Tag = "MortgageAndLoan.ClosedType";
			this.label1.Text = "MortgageAndLoan.ClosedType";
			// 
			// uiLookUpSelector1
			// 
			this.uiLookUpSelector1.EditValue = null;
			this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector1.Location = new System.Drawing.Point(10, 26);
			this.uiLookUpSelector1.Name = "uiLookUpSelector1";
			this.uiLookUpSelector1.Size = new System.Drawing.Size(212, 21);
			this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector1.TabIndex = 1;
			this.uiLookUpSelector1.Tag = "MortgageAndLoan.ClosedType";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(197, 16);
			this.label2.TabIndex = 2;
			this.label2.Tag = "4661";
			this.label2.Text = "4661";
			// 
			// uiLookUpSelector2
			// 
			this.uiLookUpSelector2.EditValue = null;
			this.uiLookUpSelector2.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector2.Location = new System.Drawing.Point(10, 71);
			this.uiLookUpSelector2.Name = "uiLookUpSelector2";
			this.uiLookUpSelector2.Size = new System.Drawing.Size(212, 21);
			this.uiLookUpSelector2.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector2.TabIndex = 3;
			this.uiLookUpSelector2.Tag = "MortgageAndLoan.ContactId";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(197, 16);
			this.label3.TabIndex = 4;
			this.label3.Tag = "MortgageAndLoan.EarlyRedemptionDate";
			this.label3.Text = "MortgageAndLoan.EarlyRedemptionDate";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2008, 1, 1, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 116);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 5;
			this.dateEdit1.Tag = "MortgageAndLoan.EarlyRedemptionDate";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 149);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(186, 16);
			this.label4.TabIndex = 6;
			this.label4.Tag = "MortgageAndLoan.EarlyRedemptionNotes";
			this.label4.Text = "MortgageAndLoan.EarlyRedemptionNotes";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "MortgageAndLoan.EarlyRedemptionNotes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 165);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(212, 84);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 7;
			this.memoEdit1.Tag = "MortgageAndLoan.EarlyRedemptionNotes";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(376, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "1457";
			// 
			// FormEntityFinanceMortgageClose
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 335);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityFinanceMortgageClose";
			this.Tag = "1457";
			this.Text = "1457";
			this.Load += new System.EventHandler(this.FormEntityFinanceMortgageClose_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormEntityFinanceMortgageClose_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();

			// This toolbar is what raises EventHandlerToolbarItemClicked, since the dialog has no
			// buttons of its own.
			CreateToolbar(this.UIPanel1);

			// The two ways a mortgage ends early are the "Sep 06" mortgage types.
			uiLookUpSelector1.BindLookUpToDataTableSQL("TypeMortgageAndLoanMortgage", "TypeMLMortId", "TypeMLMortId", "TypeMLMortName", null, null,
				String.Format("select * from TypeMortgageAndLoanMortgage where TypeMLMortId in ('{0}', '{1}')",
				PTMDBConstants.TYPE_MORTGAGE_CAPITAL_REPAYMENT_OWN_FUNDS, PTMDBConstants.TYPE_MORTGAGE_REMORTGAGE_FINANCE));
			uiLookUpSelector2.EntityCanEditEntries = true;
			uiLookUpSelector2.BindLookUpToDataTable("Contact", "ContactId", "ContactId", "ContactName", null,
				new ArrayList(new string[] {"FName", "LName", "Tel"}));

			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			// The mortgage key comes from the foreign-key value, which this class never sets
			// itself. Rows[0] below expects the load to return that row.
			m_EntityPKColValue = m_EntityFKColValue;

			PTMDBAccess dbAccess = new PTMDBAccess();
			DataTable dtEntity = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dtEntity);

			// An empty redemption date becomes today before binding, so the date editor opens on
			// today.
			if(dtEntity.Rows[0]["EarlyRedemptionDate"] == DBNull.Value)
				dtEntity.Rows[0]["EarlyRedemptionDate"] = DateTime.Today;

			BindControlsToData();
		}

		/// <summary>
		/// Outstanding balance: the amount borrowed less every repayment recorded so far.
		/// </summary>
		public static decimal OutstandingBalance(DataRow mortgage, DataTable payments)
		{
			// A null Amount counts as 0, so the result can go negative. Example: Amount 100000
			// with repayments 30000 and 20000 gives 50000. Deleted rows are skipped because their
			// current values cannot be read, and null repayments are ignored.
			decimal amount = mortgage["Amount"] == DBNull.Value ? 0 : Convert.ToDecimal(mortgage["Amount"]);
			foreach(DataRow payment in payments.Rows)
			{
				if(payment.RowState != DataRowState.Deleted && payment["MALPaymentRepayment"] != DBNull.Value)
					amount -= Convert.ToDecimal(payment["MALPaymentRepayment"]);
			}
			return amount;
		}

		private bool ValidateEnteredData()
		{
			DataRow row = m_EntityData.Tables[m_EntityTableName].Rows[0];
			// The closing type is read from the lookup, not from the row.
			string closedType = uiLookUpSelector1.EditValue == null ? "" : uiLookUpSelector1.EditValue.ToString();
			if(closedType.Length == 0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5662").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// A re-mortgage moves the debt to another lender, so the lender must change.
			string lender = uiLookUpSelector2.EditValue == null ? "" : uiLookUpSelector2.EditValue.ToString();
			// The Original version of ContactId is the lender as loaded. Picking that same lender
			// for a re-mortgage is therefore rejected, even if the current value was edited.
			if(closedType == PTMDBConstants.TYPE_MORTGAGE_REMORTGAGE_FINANCE
				&& (lender.Length == 0 || lender == row["ContactId", DataRowVersion.Original].ToString()))
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5663").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			return true;
		}

		private bool EntityDataSave()
		{
			bool blnResult = false;
			PTMDBAccess dbAccess = new PTMDBAccess();
			DataRow row = m_EntityData.Tables[m_EntityTableName].Rows[0];
			try
			{
				// An exception anywhere before the commit goes to the catch, which logs the row,
				// rolls back, shows the message and returns false.
				dbAccess.TransactionStart();

				// These three fields are set on every save, whatever closing type was chosen.
				row["Closed"] = true;
				row["EarlyRedemption"] = true;
				row["EarlyRedemptionDate"] = this.dateEdit1.DateTime.Date;

				// Redeemed from own funds: what is still owed is paid on the redemption date.
				if(row["ClosedType"].ToString() == PTMDBConstants.TYPE_MORTGAGE_CAPITAL_REPAYMENT_OWN_FUNDS)
				{
					// Unlike validation, this branch tests ClosedType on the row. The existing
					// payments are loaded with the same access object, inside the open
					// transaction.
					DataTable dtPayments = dbAccess.TableDataLoad("MortgageAndLoanPayment", new PTMDBParameterSimple("MALPaymentMortgageId", m_EntityPKColValue), false);
					decimal outstanding = OutstandingBalance(row, dtPayments);
					// Nothing is written when the balance is 0 or less. Otherwise one row repays
					// the whole balance with zero interest, so its total equals its repayment.
					if(outstanding > 0)
					{
						DataRow payment = dtPayments.NewRow();
						payment["MALPaymentMortgageId"] = m_EntityPKColValue;
						payment["MALPaymentDate"] = this.dateEdit1.DateTime.Date;
						payment["MALPaymentRepayment"] = outstanding;
						payment["MALPaymentInterest"] = 0m;
						payment["MALPaymentTotal"] = outstanding;
						// MALMultiDelete is filled only when the loaded table has that column.
						if(dtPayments.Columns.Contains("MALMultiDelete"))
							payment["MALMultiDelete"] = false;
						dtPayments.Rows.Add(payment);
						dbAccess.TableDataSave(dtPayments, "MALPaymentId", null);
					}
				}

				// The mortgage row is saved after the payment, so a failure here still reaches the
				// rollback.
				dbAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

				dbAccess.TransactionCommit();
				blnResult = true;
			}
			catch(Exception err)
			{
				PTMCSession.LogEventToFile(err, m_EntityData.Tables[m_EntityTableName]);
				dbAccess.TransactionRollBack();
				MessageBox.Show(this, err.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			dbAccess = null;
			return blnResult;
		}

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item.Tag == null)
			{
				return;
			}

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Validate pushes the focused editor's pending value before any tag is handled.
				this.Validate();

				bool blnValidateAndUpdate = false;
				switch (e.Item.Tag.ToString())
				{
					case "1014":
						// Closing without saving leaves the mortgage open (Cancel).
						this.DialogResult = DialogResult.Cancel;
						this.Close();
						break;
					// Tags 1011 and 1012 both lead to the same validate-and-save path.
					case "1011":
						blnValidateAndUpdate = true;
						break;
					case "1012":
						blnValidateAndUpdate = true;
						break;
					case "1160":
						HelpHandle(this.Tag.ToString());
						break;
					default:
						// An unknown tag throws, and the catch below shows it as an error message.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if (blnValidateAndUpdate)
				{
					// An early return still passes through finally, so the cursor is always reset.
					if (this.PerformFormLevelValidation() == false || this.ValidateEnteredData() == false)
					{
						return;
					}

					// OK is set only after a successful save. On failure EntityDataSave has
					// already shown the error, and the dialog stays open.
					if (EntityDataSave())
					{
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(this, err.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
	}
}

/*
 * Edits the deposit columns of the first TenantHistory row in a data set that is handed in through
 * the EntityDataForce setter. The first time the setter runs, it lays out the editors, binds the
 * scheme lookup, sets the spin ranges and hooks the event handlers. Every time it runs, it
 * normalises the two flag columns, rebinds the editors and refreshes which editors can be edited.
 * The two check boxes control which groups of editors are writable. On validation, the returned
 * amount is clamped to the row's deposit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// The deposit of a tenancy: the protection scheme that holds it, its fee and cover, and its
	/// return. The columns are those of the tenancy row (TenantHistory) that the agreement form
	/// loads and saves; the form hands its data over through EntityDataForce.
	/// </summary>
	public class UCEntityTenancyDeposit : UCEntityBase
	{
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private DevExpress.XtraEditors.CheckEdit checkEditScheme;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorScheme;
		private System.Windows.Forms.Label labelDepositTTDId;
		private DevExpress.XtraEditors.TextEdit textEditName;
		private System.Windows.Forms.Label labelDepositName;
		private DevExpress.XtraEditors.TextEdit textEditContract;
		private System.Windows.Forms.Label labelDepositNameContract;
		private DevExpress.XtraEditors.TextEdit textEditPhone;
		private System.Windows.Forms.Label labelDepositPhone;
		private DevExpress.XtraEditors.TextEdit textEditEmail;
		private System.Windows.Forms.Label labelDepositEmail;
		private DevExpress.XtraEditors.MemoEdit memoEditAddress;
		private System.Windows.Forms.Label labelDepositAddress;
		private DevExpress.XtraEditors.SpinEdit spinEditFee;
		private System.Windows.Forms.Label labelDepositFee;
		private DevExpress.XtraEditors.SpinEdit spinEditMonths;
		private System.Windows.Forms.Label labelDepositDurationMonths;
		private DevExpress.XtraEditors.CheckEdit checkEditReturned;
		private DevExpress.XtraEditors.SpinEdit spinEditReturnedAmount;
		private System.Windows.Forms.Label labelDepositReturnedAmount;
		private DevExpress.XtraEditors.DateEdit dateEditReturned;
		private System.Windows.Forms.Label labelDepositReturnedDate;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Keeps the one-time setup in the setter to a single run; each extra += would subscribe a
		/// handler again, and it would then run once more per change.
		/// </summary>
		private bool m_bDecorated = false;

		/// <summary>
		/// Names the table and key here as well; the setter names them again on every assignment.
		/// </summary>
		public UCEntityTenancyDeposit()
		{
			InitializeComponent();
			m_EntityTableName = "TenantHistory";
			m_EntityPKColName = "TenantHistoryId";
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
			this.checkEditScheme = new DevExpress.XtraEditors.CheckEdit();
			this.uiLookUpSelectorScheme = new AlteRix.PTMUI.UILookUpSelector();
			this.labelDepositTTDId = new System.Windows.Forms.Label();
			this.textEditName = new DevExpress.XtraEditors.TextEdit();
			this.labelDepositName = new System.Windows.Forms.Label();
			this.textEditContract = new DevExpress.XtraEditors.TextEdit();
			this.labelDepositNameContract = new System.Windows.Forms.Label();
			this.textEditPhone = new DevExpress.XtraEditors.TextEdit();
			this.labelDepositPhone = new System.Windows.Forms.Label();
			this.textEditEmail = new DevExpress.XtraEditors.TextEdit();
			this.labelDepositEmail = new System.Windows.Forms.Label();
			this.memoEditAddress = new DevExpress.XtraEditors.MemoEdit();
			this.labelDepositAddress = new System.Windows.Forms.Label();
			this.spinEditFee = new DevExpress.XtraEditors.SpinEdit();
			this.labelDepositFee = new System.Windows.Forms.Label();
			this.spinEditMonths = new DevExpress.XtraEditors.SpinEdit();
			this.labelDepositDurationMonths = new System.Windows.Forms.Label();
			this.checkEditReturned = new DevExpress.XtraEditors.CheckEdit();
			this.spinEditReturnedAmount = new DevExpress.XtraEditors.SpinEdit();
			this.labelDepositReturnedAmount = new System.Windows.Forms.Label();
			this.dateEditReturned = new DevExpress.XtraEditors.DateEdit();
			this.labelDepositReturnedDate = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditScheme.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEditAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditFee.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditMonths.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditReturned.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditReturnedAmount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditReturned.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.Controls.Add(this.checkEditScheme);
			this.uiGroupBox1.Controls.Add(this.labelDepositTTDId);
			this.uiGroupBox1.Controls.Add(this.uiLookUpSelectorScheme);
			this.uiGroupBox1.Controls.Add(this.labelDepositName);
			this.uiGroupBox1.Controls.Add(this.textEditName);
			this.uiGroupBox1.Controls.Add(this.labelDepositNameContract);
			this.uiGroupBox1.Controls.Add(this.textEditContract);
			this.uiGroupBox1.Controls.Add(this.labelDepositPhone);
			this.uiGroupBox1.Controls.Add(this.textEditPhone);
			this.uiGroupBox1.Controls.Add(this.labelDepositEmail);
			this.uiGroupBox1.Controls.Add(this.textEditEmail);
			this.uiGroupBox1.Controls.Add(this.labelDepositAddress);
			this.uiGroupBox1.Controls.Add(this.memoEditAddress);
			this.uiGroupBox1.Controls.Add(this.labelDepositFee);
			this.uiGroupBox1.Controls.Add(this.spinEditFee);
			this.uiGroupBox1.Controls.Add(this.labelDepositDurationMonths);
			this.uiGroupBox1.Controls.Add(this.spinEditMonths);
			this.uiGroupBox1.Controls.Add(this.checkEditReturned);
			this.uiGroupBox1.Controls.Add(this.labelDepositReturnedAmount);
			this.uiGroupBox1.Controls.Add(this.spinEditReturnedAmount);
			this.uiGroupBox1.Controls.Add(this.labelDepositReturnedDate);
			this.uiGroupBox1.Controls.Add(this.dateEditReturned);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(520, 290);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.TabStop = false;
			this.uiGroupBox1.Tag = "1462";
			this.uiGroupBox1.Text = "1462";
			// 
			// checkEditScheme
			// 
			this.checkEditScheme.Location = new System.Drawing.Point(10, 26);
			this.checkEditScheme.Properties.Caption = "TenantHistory.DepositHasScheme";
			this.checkEditScheme.Size = new System.Drawing.Size(230, 19);
			this.checkEditScheme.StyleController = this.styleControllerCheckBox;
			this.checkEditScheme.Name = "checkEditScheme";
			this.checkEditScheme.TabIndex = 1;
			this.checkEditScheme.Tag = "TenantHistory.DepositHasScheme";
			// 
			// labelDepositTTDId
			// 
			this.labelDepositTTDId.AutoSize = true;
			this.labelDepositTTDId.Location = new System.Drawing.Point(7, 52);
			this.labelDepositTTDId.Name = "labelDepositTTDId";
			this.labelDepositTTDId.Tag = "TenantHistory.DepositTTDId";
			this.labelDepositTTDId.Text = "TenantHistory.DepositTTDId";
			// 
			// uiLookUpSelectorScheme
			// 
			this.uiLookUpSelectorScheme.EditValue = null;
			this.uiLookUpSelectorScheme.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorScheme.Location = new System.Drawing.Point(10, 68);
			this.uiLookUpSelectorScheme.Size = new System.Drawing.Size(230, 21);
			this.uiLookUpSelectorScheme.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorScheme.Name = "uiLookUpSelectorScheme";
			this.uiLookUpSelectorScheme.TabIndex = 2;
			this.uiLookUpSelectorScheme.Tag = "TenantHistory.DepositTTDId";
			// 
			// labelDepositName
			// 
			this.labelDepositName.AutoSize = true;
			this.labelDepositName.Location = new System.Drawing.Point(7, 94);
			this.labelDepositName.Name = "labelDepositName";
			this.labelDepositName.Tag = "TenantHistory.DepositName";
			this.labelDepositName.Text = "TenantHistory.DepositName";
			// 
			// textEditName
			// 
			this.textEditName.Location = new System.Drawing.Point(10, 110);
			this.textEditName.Size = new System.Drawing.Size(230, 21);
			this.textEditName.StyleController = this.styleControllerInputText;
			this.textEditName.Name = "textEditName";
			this.textEditName.TabIndex = 3;
			this.textEditName.Tag = "TenantHistory.DepositName";
			// 
			// labelDepositNameContract
			// 
			this.labelDepositNameContract.AutoSize = true;
			this.labelDepositNameContract.Location = new System.Drawing.Point(7, 136);
			this.labelDepositNameContract.Name = "labelDepositNameContract";
			this.labelDepositNameContract.Tag = "TenantHistory.DepositNameContract";
			this.labelDepositNameContract.Text = "TenantHistory.DepositNameContract";
			// 
			// textEditContract
			// 
			this.textEditContract.Location = new System.Drawing.Point(10, 152);
			this.textEditContract.Size = new System.Drawing.Size(230, 21);
			this.textEditContract.StyleController = this.styleControllerInputText;
			this.textEditContract.Name = "textEditContract";
			this.textEditContract.TabIndex = 4;
			this.textEditContract.Tag = "TenantHistory.DepositNameContract";
			// 
			// labelDepositPhone
			// 
			this.labelDepositPhone.AutoSize = true;
			this.labelDepositPhone.Location = new System.Drawing.Point(7, 178);
			this.labelDepositPhone.Name = "labelDepositPhone";
			this.labelDepositPhone.Tag = "TenantHistory.DepositPhone";
			this.labelDepositPhone.Text = "TenantHistory.DepositPhone";
			// 
			// textEditPhone
			// 
			this.textEditPhone.Location = new System.Drawing.Point(10, 194);
			this.textEditPhone.Size = new System.Drawing.Size(230, 21);
			this.textEditPhone.StyleController = this.styleControllerInputText;
			this.textEditPhone.Name = "textEditPhone";
			this.textEditPhone.TabIndex = 5;
			this.textEditPhone.Tag = "TenantHistory.DepositPhone";
			// 
			// labelDepositEmail
			// 
			this.labelDepositEmail.AutoSize = true;
			this.labelDepositEmail.Location = new System.Drawing.Point(7, 220);
			this.labelDepositEmail.Name = "labelDepositEmail";
			this.labelDepositEmail.Tag = "TenantHistory.DepositEmail";
			this.labelDepositEmail.Text = "TenantHistory.DepositEmail";
			// 
			// textEditEmail
			// 
			this.textEditEmail.Location = new System.Drawing.Point(10, 236);
			this.textEditEmail.Size = new System.Drawing.Size(230, 21);
			this.textEditEmail.StyleController = this.styleControllerInputText;
			this.textEditEmail.Name = "textEditEmail";
			this.textEditEmail.TabIndex = 6;
			this.textEditEmail.Tag = "TenantHistory.DepositEmail";
			// 
			// labelDepositAddress
			// 
			this.labelDepositAddress.AutoSize = true;
			this.labelDepositAddress.Location = new System.Drawing.Point(257, 10);
			this.labelDepositAddress.Name = "labelDepositAddress";
			this.labelDepositAddress.Tag = "TenantHistory.DepositAddress";
			this.labelDepositAddress.Text = "TenantHistory.DepositAddress";
			// 
			// memoEditAddress
			// 
			this.memoEditAddress.Location = new System.Drawing.Point(260, 26);
			this.memoEditAddress.Size = new System.Drawing.Size(230, 21);
			this.memoEditAddress.StyleController = this.styleControllerInputText;
			this.memoEditAddress.Name = "memoEditAddress";
			this.memoEditAddress.TabIndex = 7;
			this.memoEditAddress.Tag = "TenantHistory.DepositAddress";
			// 
			// labelDepositFee
			// 
			this.labelDepositFee.AutoSize = true;
			this.labelDepositFee.Location = new System.Drawing.Point(257, 52);
			this.labelDepositFee.Name = "labelDepositFee";
			this.labelDepositFee.Tag = "TenantHistory.DepositFee";
			this.labelDepositFee.Text = "TenantHistory.DepositFee";
			// 
			// spinEditFee
			// 
			this.spinEditFee.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditFee.Location = new System.Drawing.Point(260, 68);
			this.spinEditFee.Size = new System.Drawing.Size(230, 21);
			this.spinEditFee.StyleController = this.styleControllerInputNumber;
			this.spinEditFee.Name = "spinEditFee";
			this.spinEditFee.TabIndex = 8;
			this.spinEditFee.Tag = "TenantHistory.DepositFee";
			// 
			// labelDepositDurationMonths
			// 
			this.labelDepositDurationMonths.AutoSize = true;
			this.labelDepositDurationMonths.Location = new System.Drawing.Point(257, 94);
			this.labelDepositDurationMonths.Name = "labelDepositDurationMonths";
			this.labelDepositDurationMonths.Tag = "TenantHistory.DepositDurationMonths";
			this.labelDepositDurationMonths.Text = "TenantHistory.DepositDurationMonths";
			// 
			// spinEditMonths
			// 
			this.spinEditMonths.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditMonths.Location = new System.Drawing.Point(260, 110);
			this.spinEditMonths.Size = new System.Drawing.Size(230, 21);
			this.spinEditMonths.StyleController = this.styleControllerInputNumber;
			this.spinEditMonths.Name = "spinEditMonths";
			this.spinEditMonths.TabIndex = 9;
			this.spinEditMonths.Tag = "TenantHistory.DepositDurationMonths";
			// 
			// checkEditReturned
			// 
			this.checkEditReturned.Location = new System.Drawing.Point(260, 152);
			this.checkEditReturned.Properties.Caption = "TenantHistory.DepositIsReturned";
			this.checkEditReturned.Size = new System.Drawing.Size(230, 19);
			this.checkEditReturned.StyleController = this.styleControllerCheckBox;
			this.checkEditReturned.Name = "checkEditReturned";
			this.checkEditReturned.TabIndex = 10;
			this.checkEditReturned.Tag = "TenantHistory.DepositIsReturned";
			// 
			// labelDepositReturnedAmount
			// 
			this.labelDepositReturnedAmount.AutoSize = true;
			this.labelDepositReturnedAmount.Location = new System.Drawing.Point(257, 178);
			this.labelDepositReturnedAmount.Name = "labelDepositReturnedAmount";
			this.labelDepositReturnedAmount.Tag = "TenantHistory.DepositReturnedAmount";
			this.labelDepositReturnedAmount.Text = "TenantHistory.DepositReturnedAmount";
			// 
			// spinEditReturnedAmount
			// 
			this.spinEditReturnedAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditReturnedAmount.Location = new System.Drawing.Point(260, 194);
			this.spinEditReturnedAmount.Size = new System.Drawing.Size(230, 21);
			this.spinEditReturnedAmount.StyleController = this.styleControllerInputNumber;
			this.spinEditReturnedAmount.Name = "spinEditReturnedAmount";
			this.spinEditReturnedAmount.TabIndex = 11;
			this.spinEditReturnedAmount.Tag = "TenantHistory.DepositReturnedAmount";
			// 
			// labelDepositReturnedDate
			// 
			this.labelDepositReturnedDate.AutoSize = true;
			this.labelDepositReturnedDate.Location = new System.Drawing.Point(257, 220);
			this.labelDepositReturnedDate.Name = "labelDepositReturnedDate";
			this.labelDepositReturnedDate.Tag = "TenantHistory.DepositReturnedDate";
			this.labelDepositReturnedDate.Text = "TenantHistory.DepositReturnedDate";
			// 
			// dateEditReturned
			// 
			this.dateEditReturned.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditReturned.Location = new System.Drawing.Point(260, 236);
			this.dateEditReturned.Size = new System.Drawing.Size(230, 21);
			this.dateEditReturned.StyleController = this.styleControllerInputText;
			this.dateEditReturned.Name = "dateEditReturned";
			this.dateEditReturned.TabIndex = 12;
			this.dateEditReturned.Tag = "TenantHistory.DepositReturnedDate";
			// 
			// UCEntityTenancyDeposit
			// 
			this.Controls.Add(this.uiGroupBox1);
			this.DockPadding.All = 5;
			this.Name = "UCEntityTenancyDeposit";
			this.Size = new System.Drawing.Size(530, 300);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditScheme.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEditAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditFee.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditMonths.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditReturned.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditReturnedAmount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditReturned.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shares the agreement form's data set (its TenantHistory row), so that what is entered
		/// here is saved with the tenancy.
		/// </summary>
		public DataSet EntityDataForce
		{
			// The steps run in a set order: setup, then the data, then flag defaults, then
			// binding, and last the state refresh, which reads the check boxes.
			set
			{
				if (!m_bDecorated)
				{
					DecorateLayout();
					uiLookUpSelectorScheme.BindLookUpToDataTable("TypeTenancyDeposit", "TTDId", "TTDId", "TTDName", null, null);
					// Fee and returned amount may range from 0 to 999999999, months from 0 to 999.
					SpinMaxMinValue(spinEditFee, 0, 999999999, true);
					SpinMaxMinValue(spinEditMonths, 0, 999, false);
					SpinMaxMinValue(spinEditReturnedAmount, 0, 999999999, true);
					checkEditScheme.EditValueChanged += new EventHandler(this.EventHandlerStateChanged);
					checkEditReturned.EditValueChanged += new EventHandler(this.EventHandlerStateChanged);
					// Checks the returned amount against the row's deposit when the editor is
					// left.
					spinEditReturnedAmount.Validating += new CancelEventHandler(this.spinEditReturnedAmount_Validating);
					m_bDecorated = true;
				}
				// The form's designer clears the key name, so the tenancy's columns are named here
				m_EntityData = value;
				m_EntityTableName = "TenantHistory";
				m_EntityPKColName = "TenantHistoryId";
				// Requires the set to hold a TenantHistory table with at least one row. A missing
				// table gives a null table here, and an empty one has no Rows[0].
				DataRow row = m_EntityData.Tables[m_EntityTableName].Rows[0];
				m_EntityPKColValue = row[m_EntityPKColName].ToString();
				// Unset flags read as unchecked
				if (row.Table.Columns.Contains("DepositHasScheme") && row["DepositHasScheme"] == DBNull.Value)
					row["DepositHasScheme"] = false;
				// Each flag is checked on its own, so a table that lacks one of the columns is
				// left as it is.
				if (row.Table.Columns.Contains("DepositIsReturned") && row["DepositIsReturned"] == DBNull.Value)
					row["DepositIsReturned"] = false;
				BindControlsToData();
				// Brings the enabled and read-only state in line with the loaded flags; the
				// handler ignores its arguments, so nulls are passed.
				EventHandlerStateChanged(null, null);
			}
		}

		/// <summary>
		/// Left empty, so this control gets its data only when EntityDataForce is assigned.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// The data comes from the agreement form through EntityDataForce
		}

		/// <summary>
		/// The scheme's details are entered only for a deposit held in a scheme, and the returned
		/// amount and date only for a deposit given back.
		/// </summary>
		private void EventHandlerStateChanged(object sender, EventArgs e)
		{
			// For example, with the scheme unchecked and returned checked, the lookup is disabled,
			// the seven scheme editors are read-only, and the amount and date can be edited.
			bool bScheme = checkEditScheme.Checked;
			// The lookup is disabled outright, while the other editors go through
			// SetControlAsReadOnly.
			uiLookUpSelectorScheme.Enabled = bScheme;
			SetControlAsReadOnly(textEditName, !bScheme, false);
			SetControlAsReadOnly(textEditContract, !bScheme, false);
			SetControlAsReadOnly(textEditPhone, !bScheme, false);
			SetControlAsReadOnly(textEditEmail, !bScheme, false);
			SetControlAsReadOnly(memoEditAddress, !bScheme, false);
			SetControlAsReadOnly(spinEditFee, !bScheme, false);
			SetControlAsReadOnly(spinEditMonths, !bScheme, false);
			bool bReturned = checkEditReturned.Checked;
			SetControlAsReadOnly(spinEditReturnedAmount, !bReturned, false);
			SetControlAsReadOnly(dateEditReturned, !bReturned, false);
		}

		/// <summary>
		/// No more can be given back than the deposit taken.
		/// </summary>
		private void spinEditReturnedAmount_Validating(object sender, CancelEventArgs e)
		{
			DataRow row = m_EntityData.Tables[m_EntityTableName].Rows[0];
			// A null deposit counts as 0, so any positive returned amount is then cut back to 0.
			decimal deposit = row["deposit"] == DBNull.Value ? 0 : Convert.ToDecimal(row["deposit"]);
			// For example, with a deposit of 500 and 650 entered, the message is shown and the
			// value becomes 500; an amount of exactly 500 passes.
			if (spinEditReturnedAmount.Value > deposit)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5141").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// e.Cancel is not set, so focus moves on and keeps the clamped value.
				spinEditReturnedAmount.Value = deposit;
			}
		}
	}
}

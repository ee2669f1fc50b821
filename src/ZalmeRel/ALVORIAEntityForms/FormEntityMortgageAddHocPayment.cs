/*
 * Records one MortgageAndLoanPayment row for a mortgage in a dialog. On load it decorates the
 * layout, sets ranges on both amount editors and builds the toolbar on UIPanel1. It then loads the
 * row by m_EntityPKColValue, fills in a missing date and binds the editors. A save toolbar item
 * runs the base form-level validation, then ValidateEnteredData, which reads the parent
 * MortgageAndLoan row through m_EntityFKColValue, then EntityDataSave, which writes the row in one
 * transaction. Only a successful save sets DialogResult.OK and closes the dialog; a failed check
 * or save leaves it open with the entered values.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog that records one ad hoc or lump-sum payment against a mortgage or loan, outside its
	/// monthly schedule.
	/// </summary>
	public class FormEntityMortgageAddHocPayment : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.SpinEdit spinEdit2;
		private System.Windows.Forms.Label label3;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.ComponentModel.Container components = null;

		public FormEntityMortgageAddHocPayment()
		{
			InitializeComponent();

			// EntityDataLoad and EntityDataSave both read these names, so they decide which table
			// and key column the dialog works on.
			m_EntityTableName = "MortgageAndLoanPayment";
			m_EntityPKColName = "MALPaymentId";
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
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.spinEdit2 = new DevExpress.XtraEditors.SpinEdit();
			this.label3 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(356, 230);
			this.panel1.TabIndex = 2;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(346, 200);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.spinEdit1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.spinEdit2);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(346, 200);
			this.UIPanel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(266, 16);
			this.label1.TabIndex = 0;
			this.label1.Tag = "MortgageAndLoanPayment.MALPaymentDate";
			this.label1.Text = "MortgageAndLoanPayment.MALPaymentDate";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2008, 1, 1, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 26);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(140, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 1;
			this.dateEdit1.Tag = "MortgageAndLoanPayment.MALPaymentDate";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(266, 16);
			this.label2.TabIndex = 2;
			this.label2.Tag = "MortgageAndLoanPayment.MALPaymentRepayment";
			this.label2.Text = "MortgageAndLoanPayment.MALPaymentRepayment";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = 0;
			this.spinEdit1.Location = new System.Drawing.Point(10, 71);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.DisplayFormat.FormatType = FormatType.Numeric;
			this.spinEdit1.Properties.EditFormat.FormatType = FormatType.Numeric;
			this.spinEdit1.Properties.NullText = "0";
			this.spinEdit1.Size = new System.Drawing.Size(140, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 3;
			this.spinEdit1.Tag = "MortgageAndLoanPayment.MALPaymentRepayment";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(266, 16);
			this.label3.TabIndex = 4;
			this.label3.Tag = "MortgageAndLoanPayment.MALPaymentInterest";
			this.label3.Text = "MortgageAndLoanPayment.MALPaymentInterest";
			// 
			// spinEdit2
			// 
			this.spinEdit2.EditValue = 0;
			this.spinEdit2.Location = new System.Drawing.Point(10, 116);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.AutoHeight = false;
			this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit2.Properties.DisplayFormat.FormatType = FormatType.Numeric;
			this.spinEdit2.Properties.EditFormat.FormatType = FormatType.Numeric;
			this.spinEdit2.Properties.NullText = "0";
			this.spinEdit2.Size = new System.Drawing.Size(140, 21);
			this.spinEdit2.StyleController = this.styleControllerInputNumber;
			this.spinEdit2.TabIndex = 5;
			this.spinEdit2.Tag = "MortgageAndLoanPayment.MALPaymentInterest";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(346, 20);
			this.UICaption1.TabIndex = 1;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "1456";
			// 
			// FormEntityMortgageAddHocPayment
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(356, 230);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityMortgageAddHocPayment";
			this.Tag = "1456";
			this.Text = "1456";
			this.Load += new System.EventHandler(this.FormEntityMortgageAddHocPayment_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormEntityMortgageAddHocPayment_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();

			// The spin ranges are set before the toolbar, as in the other payment dialogs.
			SpinMaxMinValue(this.spinEdit1, 0, 999999999, true);
			SpinMaxMinValue(this.spinEdit2, 0, 999999999, true);

			CreateToolbar(this.UIPanel1);

			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			PTMDBAccess dbAccess = new PTMDBAccess();
			// The caller passes "0" for a new payment, which loads an empty row.
			DataTable dtEntity = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dtEntity);

			// Today's date goes in only when the loaded row has none, so a stored payment keeps
			// its own date.
			if(dtEntity.Rows[0]["MALPaymentDate"] == DBNull.Value)
				dtEntity.Rows[0]["MALPaymentDate"] = DateTime.Today;

			BindControlsToData();
		}

		/// <summary>
		/// A payment must carry an amount and fall within the mortgage's term; the message says
		/// which rule failed.
		/// </summary>
		private bool ValidateEnteredData()
		{
			// The repayment and interest values must sum to more than zero: 0 + 0 fails with
			// resource 5660, while 100 + 0 passes.
			if(this.spinEdit1.Value + this.spinEdit2.Value <= 0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5660").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			PTMDBAccess dbAccess = new PTMDBAccess();
			// The parent mortgage is read by m_EntityFKColValue and Rows[0] is used, so that row
			// must exist; an exception raised here reaches the toolbar handler's catch and is
			// shown as a message.
			DataTable dt = dbAccess.TableDataLoad("MortgageAndLoan", new PTMDBParameterSimple("MortgageId", m_EntityFKColValue), true);
			DateTime paymentDate = this.dateEdit1.DateTime.Date;
			// Only date parts are compared, and a null StartDate or EndDate leaves that side open.
			// A payment dated the day before StartDate fails with resource 5661, while one dated
			// on EndDate itself passes.
			if((dt.Rows[0]["StartDate"] != DBNull.Value && paymentDate < Convert.ToDateTime(dt.Rows[0]["StartDate"]).Date)
				|| (dt.Rows[0]["EndDate"] != DBNull.Value && paymentDate > Convert.ToDateTime(dt.Rows[0]["EndDate"]).Date))
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5661").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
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
				dbAccess.TransactionStart();

				// The "0" the caller passed is not a stored key: a new key is made on save.
				if(row.RowState == DataRowState.Added)
					row[m_EntityPKColName] = "";
				// Key, date and total are written from the dialog into the row just before saving,
				// and the date is stored without its time part.
				row["MALPaymentMortgageId"] = m_EntityFKColValue;
				row["MALPaymentDate"] = this.dateEdit1.DateTime.Date;
				// The total is derived rather than edited: a repayment of 250 and interest of 40
				// store 290.
				row["MALPaymentTotal"] = this.spinEdit1.Value + this.spinEdit2.Value;
				// MALMultiDelete is written only when the loaded table has that column.
				if(row.Table.Columns.Contains("MALMultiDelete"))
					row["MALMultiDelete"] = false;

				DataTable dtSaved = dbAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// The saved table carries the key of the written row, and m_EntityPKColValue takes
				// it, so after an insert the form holds the new id.
				m_EntityPKColValue = dtSaved.Rows[0][m_EntityPKColName].ToString();

				dbAccess.TransactionCommit();
				blnResult = true;
			}
			catch(Exception err)
			{
				// On any failure the error is logged with the table, the transaction is rolled
				// back and false is returned, so the dialog stays open.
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
				// Validate commits the focused editor's pending edit before the values are checked
				// or saved.
				this.Validate();

				bool blnValidateAndUpdate = false;
				switch (e.Item.Tag.ToString())
				{
					case "1014":
						this.Close();
						break;
					// Tags 1011 and 1012 set the same flag, so both validate, save and close.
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
						// A tag not listed here throws, and the catch below shows the message
						// instead of acting on it.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if (blnValidateAndUpdate)
				{
					// ValidateEnteredData runs only if the base form-level checks pass, because ||
					// short-circuits.
					if (this.PerformFormLevelValidation() == false || this.ValidateEnteredData() == false)
					{
						return;
					}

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
				// The cursor is reset even after the early return from a failed check.
				this.Cursor = Cursors.Default;
			}
		}
	}
}

/*
 * Edits one row of the MortgageAndLoanRateHistory table in a fixed dialog that has a numeric rate
 * editor and a date editor. On Load, the form decorates itself, builds its toolbar inside
 * UIPanel1, and loads the row whose key is m_EntityPKColValue into a fresh DataSet before binding
 * the controls. Toolbar clicks arrive in EventHandlerToolbarItemClicked. Either save action runs
 * form-level validation, then calls EntityDataSave, which stamps the parent id from
 * m_EntityFKColValue and writes the row inside a transaction. The dialog closes only when that
 * save succeeds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityFinanceMortgageRate : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private System.Windows.Forms.Label label3;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.ComponentModel.Container components = null;

		public FormEntityFinanceMortgageRate()
		{
			InitializeComponent();

			// Table and key column names shared by EntityDataLoad and EntityDataSave;
			// m_EntityPKColValue picks the row to edit.
			m_EntityTableName = "MortgageAndLoanRateHistory";
			m_EntityPKColName = "MALRateHistoryId";
				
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Name = "panel1";
			this.panel1.TabIndex = 2;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Size = new System.Drawing.Size(356, 212);
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.TabIndex = 0;
			this.UIPanel1.Size = new System.Drawing.Size(346, 182);
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.label7);
			this.UIPanel2.Controls.Add(this.spinEdit3);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(346, 182);
			this.UIPanel2.TabIndex = 0;
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2006, 3, 13, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 71);
			this.dateEdit1.Name = "dateEdit1";
			// 
			// dateEdit1.Properties
			// 
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(140, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 3;
			this.dateEdit1.Tag = "MortgageAndLoanRateHistory.MALRateHistoryDate";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(7, 55);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(266, 16);
			this.label7.Tag = "MortgageAndLoanRateHistory.MALRateHistoryDate";
			this.label7.TabIndex = 1;
			this.label7.Text = "MortgageAndLoanRateHistory.MALRateHistoryDate";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = 0;
			this.spinEdit3.Location = new System.Drawing.Point(10, 26);
			this.spinEdit3.Name = "spinEdit3";

			this.spinEdit3.Properties.AutoHeight = false;
			this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit3.Properties.DisplayFormat.FormatType = FormatType.Numeric;
			this.spinEdit3.Properties.EditFormat.FormatType = FormatType.Numeric;
			this.spinEdit3.Properties.NullText = "0";
			this.spinEdit3.Size = new System.Drawing.Size(140, 21);
			this.spinEdit3.StyleController = this.styleControllerInputNumber;
			this.spinEdit3.TabIndex = 1;
			this.spinEdit3.Tag = "MortgageAndLoanRateHistory.MALRateHistoryRate";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(266, 16);
			this.label3.Tag = "MortgageAndLoanRateHistory.MALRateHistoryRate";
			this.label3.TabIndex = 0;
			this.label3.Text = "MortgageAndLoanRateHistory.MALRateHistoryRate";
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
			this.UICaption1.Tag = "4070";
			// 
			// FormEntityFinanceMortgageRate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(356, 212);
			this.Controls.Add(this.panel1);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityFinanceMortgageRate";
			this.Text = "FormEntityPropertyMortgageRate";
			this.Load += new System.EventHandler(this.FormEntityFinanceMortgageRate_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormEntityFinanceMortgageRate_Load(object sender, System.EventArgs e)
		{
			// Format the Form Interface
			DecorateLayout();

			// Create Form Toolbar
			CreateToolbar(this.UIPanel1);			

			// Load Entity Data And Bind It
			EntityDataLoad();
		}
		private void EntityDataLoad()
		{
			// Entity From Disk.
			PTMDBAccess dbAccess = new PTMDBAccess();
			DataTable dtEntity = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

			// Add Entity Schema & Data.
			m_EntityData = new DataSet();
			// A new DataSet replaces the previous one on every load, so BindControlsToData must
			// run after this line to bind to the new table.
			m_EntityData.Tables.Add(dtEntity);

			// Bind Business Entity Schema To Form Controls
			BindControlsToData();
		}
		/// <summary>
		/// Returns true only after the commit succeeds. Any exception is logged together with the
		/// table, rolled back and shown to the user, and the method returns false. It reads and
		/// writes only Rows[0], so the loaded table needs at least one row.
		/// </summary>
		private bool EntityDataSave()
		{
			bool blnResult = false;
			PTMDBAccess dbAccess = new PTMDBAccess();
			try
			{
				dbAccess.TransactionStart();

				// Business Entity updates
				m_EntityData.Tables[m_EntityTableName].Rows[0]["MALRateHistoryMortgageId"] = m_EntityFKColValue;

				// Save The Entity Dataset.
				DataTable dtSaved = dbAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Keeps the key as the saved table reports it, so later loads and saves target
				// that row.
				m_EntityPKColValue = dtSaved.Rows[0][m_EntityPKColName].ToString();

				dbAccess.TransactionCommit();
				blnResult = true;
			}
			catch(Exception err)
			{
				PTMCSession.LogEventToFile(err, m_EntityData.Tables[m_EntityTableName]);
				dbAccess.TransactionRollBack();
				MessageBox.Show(this, err.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			dbAccess = null;
			return blnResult;
		}
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Handle Item clicks
			if (e.Item.Tag == null)
			{
				return;
			}

			// The finally block restores the cursor on every exit, including the early return
			// after failed validation.
			try
			{
				// Loading Symbol
				this.Cursor = Cursors.WaitCursor;

				// Make sure in case of close BeforeLeave gets called
				this.Validate();

				bool blnValidateAndUpdate = false;
				// Tags 1011 and 1012 both just set the save flag, and both close the dialog after
				// a successful save. An unknown tag throws, and the catch below shows that
				// message.
				switch (e.Item.Tag.ToString())
				{
						// Close
					case "1014":
						this.Close();
						break;
						// Save & Close
					case "1011":
						blnValidateAndUpdate = true;
						break;
						// Save & New
					case "1012":
						blnValidateAndUpdate = true;
						break;
						// Context Sensitive Help
					case "1160":
						HelpHandle(this.Tag.ToString());
						break;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				// Validate Input And Update
				if (blnValidateAndUpdate)
				{					
					// Failed validation returns without saving, leaving the dialog open for
					// correction.
					if (this.PerformFormLevelValidation() == false)
					{
						return;
					}

					// Data Layer Update
					if (EntityDataSave())
					{
						// On a failed save the error has already been shown, so the form stays
						// open for another try.
						this.Close();
					}
				}				
			}
			catch (Exception err)
			{
				MessageBox.Show(this, err.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Normal Cursor
				this.Cursor = Cursors.Default;
			}
		}
	}
}

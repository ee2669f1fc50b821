/*
 * Edits one row of the PropertyDetailPayment table in a fixed dialog that has an amount spin
 * editor and a date editor. On Load, the form decorates itself, limits the amount to 0 through
 * 999999999, builds its toolbar in UIPanel1, then loads the row keyed by m_EntityPKColValue into a
 * new DataSet and binds the controls. Either save action runs form-level validation, then the
 * future-date test on the payment date, then EntityDataSave. EntityDataSave writes
 * m_EntityFKColValue into PDPPropertyId and saves in a transaction, and the dialog closes only on
 * success.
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
	public class FormEntityPropertyPayment : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyPayment()
		{
			InitializeComponent();

			// Table and key column used by both load and save; the key value comes from
			// m_EntityPKColValue.
			m_EntityTableName = "PropertyDetailPayment";
			m_EntityPKColName = "PDPId";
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
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.label16 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(294, 175);
			this.panel1.TabIndex = 1;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(284, 145);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.dateEdit2);
			this.UIPanel2.Controls.Add(this.label16);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(284, 145);
			this.UIPanel2.TabIndex = 0;
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2007, 4, 6, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(10, 71);
			this.dateEdit2.Name = "dateEdit2";
			// 
			// dateEdit2.Properties
			// 
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Size = new System.Drawing.Size(120, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 1;
			this.dateEdit2.Tag = "PropertyDetailPayment.PDPDate";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 10);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(196, 16);
			this.label16.Tag = "PropertyDetailPayment.PDPAmmount";
			this.label16.TabIndex = 0;
			this.label16.Text = "PropertyDetailPayment.PDPAmmount";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(171, 16);
			this.label4.Tag = "PropertyDetailPayment.PDPDate";
			this.label4.TabIndex = 1;
			this.label4.Text = "PropertyDetailPayment.PDPDate";
			// 
			// spinEditSrc
			// 
			this.spinEditSrc.EditValue = 0;
			this.spinEditSrc.Location = new System.Drawing.Point(10, 26);
			this.spinEditSrc.Name = "spinEditSrc";
			// 
			// spinEditSrc.Properties
			// 
			this.spinEditSrc.Properties.AutoHeight = false;
			this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.NullText = "0";
			this.spinEditSrc.Size = new System.Drawing.Size(120, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 0;
			this.spinEditSrc.Tag = "PropertyDetailPayment.PDPAmmount";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(284, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4037";
			// 
			// FormEntityPropertyPayment
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(294, 175);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyPayment";
			this.Tag = "4037";
			this.Text = "4037";
			this.Load += new System.EventHandler(this.FormEntityPropertyPayment_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The spin range is set before the data is loaded and bound, so the loaded amount is shown
		/// within 0 to 999999999.
		/// </summary>
		private void FormEntityPropertyPayment_Load(object sender, System.EventArgs e)
		{
			// Format the Form Interface
			DecorateLayout();

			// Edit Controls Spin Max & Min Values Test & Set
			SpinMaxMinValue(this.spinEditSrc, 0, 999999999, true);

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
			// The DataSet is recreated here, so binding has to follow this call.
			m_EntityData.Tables.Add(dtEntity);

			// Bind Business Entity Schema To Form Controls
			BindControlsToData();
		}
		private bool EntityDataSave()
		{
			bool blnResult = false;
			PTMDBAccess dbAccess = new PTMDBAccess();
			try
			{
				// The parent property id is written to Rows[0] inside the transaction, so a
				// failure rolls the write back along with the save.
				dbAccess.TransactionStart();

				// Business Entity updates
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PDPPropertyId"] = m_EntityFKColValue;

				// Save The Entity Dataset.
				DataTable dtSaved = dbAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Stores the key returned by the save so this form keeps pointing at the stored
				// row.
				m_EntityPKColValue = dtSaved.Rows[0][m_EntityPKColName].ToString();

				dbAccess.TransactionCommit();
				blnResult = true;
			}
			catch(Exception err)
			{
				// The log call receives the failing table before the rollback, and then the user
				// sees the message.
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

			try
			{
				// Loading Symbol
				this.Cursor = Cursors.WaitCursor;

				// Make sure in case of close BeforeLeave gets called
				this.Validate();

				bool blnValidateAndUpdate = false;
				// Close, both save variants and help are the only accepted tags; any other tag
				// throws into the catch below and is shown as an error.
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
					// Checks run in order: form-level validation first, then the date test, and
					// either one can stop the save.
					if (this.PerformFormLevelValidation() == false)
					{
						return;
					}

					// Date
					if (this.TestForFutureDates(this.dateEdit2))
					{
						// A true result from TestForFutureDates on the payment date cancels the
						// save and keeps the dialog open.
						return;	
					}

					// Data Layer Update
					if (EntityDataSave())
					{
						// Closes only after a successful commit; a failed save has already
						// reported its error.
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

/*
 * Shows a dialog for one finance charge record with a type, a value, a date and a note. On load it
 * styles itself, limits the value spinner, builds the toolbar and binds the type lookup, then
 * reads the row keyed by m_EntityPKColValue into m_EntityData and binds the controls to it. Save
 * or SaveOpen validates the form, writes the row in one transaction with its parent key taken from
 * m_EntityFKColValue, and closes the dialog only if the save succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using AlteRix.ALVORIAUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms {
	/// <summary>
	/// Summary description for FormEntityFinanceCharges.
	/// </summary>
	public class FormEntityFinanceCharges : AlteRix.ALVORIAEntity.FormBaseEntity {
		/// <summary>
		/// Each input and its label carry a Tag of the form Table.Column naming the FinanceCharge
		/// column they stand for, and the same string fills the label text.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelector3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Construction, Destructing and Disposing

		/// <summary>
		/// EntityDataLoad and EntityDataSave both read the table and key column names set here. The
		/// key value is not set in this constructor, so loading uses whatever m_EntityPKColValue
		/// holds when the form opens.
		/// </summary>
		public FormEntityFinanceCharges() : base() {
			InitializeComponent();
			m_EntityTableName = "FinanceCharge";
			m_EntityPKColName = "FinanceChargeId";
		}

		// Overload the Dispose method which should provide the components.Dispose() part!
		protected override void Dispose(bool disposing )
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
		#endregion Construction, Destructing and Disposing

		#region Visual Studio .Net generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.UILookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
			this.label13 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.label5 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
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
			this.UIPanel2.Controls.Add(this.label5);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.UILookUpSelector3);
			this.UIPanel2.Controls.Add(this.label13);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(376, 305);
			this.UIPanel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(186, 16);
			this.label1.TabIndex = 2;
			this.label1.Tag = "FinanceCharge.FinanceChargeDate";
			this.label1.Text = "FinanceCharge.FinanceChargeDate";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2008, 7, 20, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 116);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 2;
			this.dateEdit1.Tag = "FinanceCharge.FinanceChargeDate";
			// 
			// UILookUpSelector3
			// 
			this.UILookUpSelector3.EditValue = null;
			this.UILookUpSelector3.EntityAlwaysSelectedData = false;
			this.UILookUpSelector3.Location = new System.Drawing.Point(10, 26);
			this.UILookUpSelector3.Name = "UILookUpSelector3";
			this.UILookUpSelector3.Size = new System.Drawing.Size(212, 21);
			this.UILookUpSelector3.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelector3.TabIndex = 0;
			this.UILookUpSelector3.Tag = "FinanceCharge.FinanceChargeTypeId";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(7, 10);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(197, 16);
			this.label13.TabIndex = 0;
			this.label13.Tag = "FinanceCharge.FinanceChargeTypeId";
			this.label13.Text = "FinanceCharge.FinanceChargeTypeId";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(191, 16);
			this.label4.TabIndex = 1;
			this.label4.Tag = "FinanceCharge.FinanceChargeValue";
			this.label4.Text = "FinanceCharge.FinanceChargeValue";
			// 
			// spinEditSrc
			// 
			this.spinEditSrc.EditValue = 0;
			this.spinEditSrc.Location = new System.Drawing.Point(10, 71);
			this.spinEditSrc.Name = "spinEditSrc";
			this.spinEditSrc.Properties.AutoHeight = false;
			this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.NullText = "0";
			this.spinEditSrc.Size = new System.Drawing.Size(121, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 1;
			this.spinEditSrc.Tag = "FinanceCharge.FinanceChargeValue";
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
			this.UICaption1.Tag = "1497";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 149);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(186, 16);
			this.label5.TabIndex = 3;
			this.label5.Tag = "FinanceCharge.FinanceChargeNote";
			this.label5.Text = "FinanceCharge.FinanceChargeNote";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "FinanceCharge.FinanceChargeNote";
			this.memoEdit1.Location = new System.Drawing.Point(10, 165);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(212, 84);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 4;
			this.memoEdit1.Tag = "FinanceCharge.FinanceChargeNote";
			// 
			// FormEntityFinanceCharges
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 335);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityFinanceCharges";
			this.Tag = "1497";
			this.Text = "1497";
			this.Load += new System.EventHandler(this.FormEntityFinanceCharges_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Visual Studio .Net generated code
		#region Eventhandling
		// This will load and bind the data to the screen
		private void EntityDataLoad() {
			// Each load replaces m_EntityData with a fresh DataSet, so it holds only the table
			// returned here. EntityDataSave later looks that table up by m_EntityTableName.
			PTMDBAccess DBAccess = new PTMDBAccess();
			
			// Get the data from the database
			DataTable dtData = DBAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			
			// Add the table to the ds so the ds Always contains the data fetched from DB
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dtData);

			// Bind the data to the screen
			BindControlsToData();
		} // EntityDataLoad

		private void FormEntityFinanceCharges_Load(object sender, System.EventArgs e) {
			// This part is used to enable a constant layout design
			DecorateLayout();

			// Create our own user behavior defined in the base class
			SpinMaxMinValue(this.spinEditSrc, -999999999, 999999999, true);

			// Create toolbar??? needs to be below the spins min max value, else default value will be set to 0!
			CreateToolbar((ContainerControl) UIPanel1);

			// LookUp related code
			UILookUpSelector3.EntityCanEditEntries = true; // so you can add new values by yourself
			// The lookup lists FinanceChargeType rows, storing FinanceChargeTypeId and showing
			// FinanceChargeTypeName.
			UILookUpSelector3.BindLookUpToDataTable("FinanceChargeType", "FinanceChargeTypeId", "FinanceChargeTypeId", "FinanceChargeTypeName", null, null);
			// End LookUp related code

			// Load the data
			EntityDataLoad();
		} // FormEntityFinanceCharges_Load

		// This will save the data in the database
		// (insert, update or delete depending on the state of the rows)
		private bool EntityDataSave() {
			// This flag turns true only after the commit, so any exception inside the try leaves
			// it false and the caller keeps the dialog open.
			bool bResult = false;
			PTMDBAccess DBAccess = new PTMDBAccess();

			try {
				// Both the parent key write and the key read-back use row 0, so an empty table
				// throws and ends in the catch.
				DBAccess.TransactionStart();

				// Set the parent id value
				m_EntityData.Tables[m_EntityTableName].Rows[0]["FinanceChargeMALId"] = m_EntityFKColValue;
				
				// Let the engine save according the state of the row
				DataTable dtData = DBAccess.TableDataSave((DataTable) m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

				// Refresh the m_EntityPKColValue in case it was a new one
				m_EntityPKColValue = dtData.Rows[0][m_EntityPKColName].ToString();
				
				DBAccess.TransactionCommit();

				bResult = true;
			} catch (Exception exc) {
				// Log the data first
				PTMCSession.LogEventToFile(exc, (DataTable) m_EntityData.Tables[m_EntityTableName]);

				// The row data is logged before the rollback. The error is then shown and false is
				// returned rather than rethrown.
				DBAccess.TransactionRollBack();
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			DBAccess = null;
			return bResult;
		} // EntityDataSave
		#endregion Eventhandling
		#region Toolbar specific event handling
		/// <summary>
		/// Items with no Tag are ignored. Every other item runs under a wait cursor that the
		/// finally block restores, even after the early return on failed validation.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			if (e.Item.Tag == null) return;

			try	{
				this.Cursor = Cursors.WaitCursor;
				this.Validate(); // Will force 'leave' events of controls to fired for lastchange (focus loss for instance)

				// Controls the save flow
				bool bTryToSave = false;

				switch (e.Item.Tag.ToString()) {
					case @"1014": // Close
						Close();
						break;
					case @"1011": // Save
						bTryToSave = true;
						break;
					// Save and SaveOpen set the same flag, so both validate, save and close on
					// success.
					case @"1012": // SaveOpen
						bTryToSave = true;
						break;
					case @"1160": // Help
						HelpHandle(this.Tag.ToString());
						break;
					// An unknown tag throws, and the catch below shows its message instead of
					// letting the exception leave the handler.
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				} // switch

				if (bTryToSave) {
					// When form validation fails, nothing is written to the database.
					if (this.PerformFormLevelValidation() == false) return;
					if (EntityDataSave()) Close();	// only if SAVE is successful
				}
			}
			catch (Exception exc) {
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally {
				this.Cursor = Cursors.Default;
			}
		} // EventHandlerToolbarItemClicked
		#endregion Toolbar specific event handling
	} // FormEntityFinanceCharges
} // ZalmeRel.ALVORIAEntityForms

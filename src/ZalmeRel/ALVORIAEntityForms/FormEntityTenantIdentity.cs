/*
 * Shows a dialog for one tenant identity record with an identity type, a reference and a note. On
 * load it styles itself, builds the toolbar and binds the type lookup to TypeTenantIdentity. It
 * then reads the row keyed by m_EntityPKColValue into m_EntityData and binds the controls to it.
 * Save or SaveOpen validates the form, stores the row in one transaction with m_EntityFKColValue
 * as its parent key, and closes only when that save succeeds.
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
	/// Summary description for FormEntityTenantIdentity
	/// </summary>
	public class FormEntityTenantIdentity : AlteRix.ALVORIAEntity.FormBaseEntity {
		#region Private VIsual Base Class member variables
		private System.Windows.Forms.Panel panel1;
	    private AlteRix.PTMUI.UIPanel UIPanel1;
	    private AlteRix.PTMUI.UIPanel UIPanel2;
	    private DevExpress.XtraEditors.TextEdit textEdit1;
	    private System.Windows.Forms.Label label3;
	    /// <summary>
	    /// Despite its name, this selector's Tag points at TenantIdentityTypeId, and it is bound to
	    /// the TypeTenantIdentity table.
	    /// </summary>
	    private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
	    private System.Windows.Forms.Label label16;
	    private System.Windows.Forms.Label label4;
	    private DevExpress.XtraEditors.MemoEdit memoEdit1;
	    private AlteRix.PTMUI.UICaption UICaption1;
		#endregion Private VIsual Base Class member variables
		private System.ComponentModel.Container components = null;

		#region Construction, Destructing and Disposing
		/// <summary>
		/// Standard constructor method
		/// </summary>
		public FormEntityTenantIdentity() : base() {
			// Load and save both depend on the table and key column names set here. The key value
			// itself comes from m_EntityPKColValue as it stands when the form loads.
			InitializeComponent();
			m_EntityTableName = "TenantIdentity";
			m_EntityPKColName = "TenantIdentityId";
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
		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(394, 295);
			this.panel1.TabIndex = 8;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(384, 265);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.UILookUpSelectorContactID);
			this.UIPanel2.Controls.Add(this.label16);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 265);
			this.UIPanel2.TabIndex = 0;
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "TenantIdentity.TenantIdentityReference";
			this.textEdit1.Location = new System.Drawing.Point(10, 68);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(220, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 4;
			this.textEdit1.Tag = "TenantIdentity.TenantIdentityReference";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(203, 16);
			this.label3.TabIndex = 3;
			this.label3.Tag = "TenantIdentity.TenantIdentityReference";
			this.label3.Text = "TenantIdentity.TenantIdentityReference";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(10, 27);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(220, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 2;
			this.UILookUpSelectorContactID.Tag = "TenantIdentity.TenantIdentityTypeId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 10);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(186, 16);
			this.label16.TabIndex = 1;
			this.label16.Tag = "TenantIdentity.TenantIdentityTypeId";
			this.label16.Text = "TenantIdentity.TenantIdentityTypeId";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 100);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(175, 16);
			this.label4.TabIndex = 5;
			this.label4.Tag = "TenantIdentity.TenantIdentityNote";
			this.label4.Text = "TenantIdentity.TenantIdentityNote";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "TenantIdentity.TenantIdentityNote";
			this.memoEdit1.Location = new System.Drawing.Point(10, 116);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(220, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 6;
			this.memoEdit1.Tag = "TenantIdentity.TenantIdentityNote";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4022";
			// 
			// FormEntityTenantIdentity
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityTenantIdentity";
			this.Tag = "4022";
			this.Text = "4022";
			this.Load += new System.EventHandler(this.FormEntityTenantIdentity_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Visual Studio .Net generated code
		#region Eventhandling
		private void FormEntityTenantIdentity_Load(object sender, System.EventArgs e) {
			// This part is used to enable a constant layout design
			DecorateLayout();

			// Create our own user behavior defined in the base class
			CreateToolbar((ContainerControl) UIPanel1);

			// LookUp related code
			UILookUpSelectorContactID.EntityCanEditEntries = true; // so you can add new values by yourself
			// The stored value is TypeTenantIdentityId and the shown text is
			// TypeTenantIdentityName. This binding happens before EntityDataLoad binds the record.
			UILookUpSelectorContactID.BindLookUpToDataTable("TypeTenantIdentity", "TypeTenantIdentityId", "TypeTenantIdentityId", "TypeTenantIdentityName", null, null);
			// End LookUp related code

			// Load the data
			EntityDataLoad();
		} // FormEntityTenantIdentity_Load

		// This will load and bind the data to the screen
		private void EntityDataLoad() {
			PTMDBAccess DBAccess = new PTMDBAccess();
			
			// Get the data from the database
			DataTable dtData = DBAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			
			// Add the table to the ds so the ds Always contains the data fetched from DB
			m_EntityData = new DataSet();
			// The new DataSet holds only this one table, and EntityDataSave finds it by
			// m_EntityTableName, so the loaded table must carry that name.
			m_EntityData.Tables.Add(dtData);

			// Bind the data to the screen
			BindControlsToData();
		} // EntityDataLoad

		// This will save the data in the database
		// (insert, update or delete depending on the state of the rows)
		private bool EntityDataSave() {
			// This stays false unless the commit is reached, so the toolbar handler closes the
			// form only after a committed save.
			bool bResult = false;
			PTMDBAccess DBAccess = new PTMDBAccess();

			try {
				// The parent key goes into TenantIdentityTenantId on row 0, and the new key is
				// read back from row 0 of the saved table. Both steps need at least one row, or
				// the catch runs.
				DBAccess.TransactionStart();

				// Set the parent id value
				m_EntityData.Tables[m_EntityTableName].Rows[0]["TenantIdentityTenantId"] = m_EntityFKColValue;
				
				// Let the engine save according the state of the row
				DataTable dtData = DBAccess.TableDataSave((DataTable) m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

				// Refresh the m_EntityPKColValue in case it was a new one
				m_EntityPKColValue = dtData.Rows[0][m_EntityPKColName].ToString();
				
				DBAccess.TransactionCommit();

				bResult = true;
			} catch (Exception exc) {
				// Log the data first
				PTMCSession.LogEventToFile(exc, (DataTable) m_EntityData.Tables[m_EntityTableName]);

				// The failing row data is logged first, then the transaction is rolled back and
				// the error is shown. The exception is not rethrown.
				DBAccess.TransactionRollBack();
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			DBAccess = null;
			return bResult;
		} // EntityDataSave
		#endregion Eventhandling
		#region Toolbar specific event handling
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// Tagless items do nothing. Validate runs before the switch, so an edit still in focus
			// is committed before any save.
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
					case @"1012": // SaveOpen
						bTryToSave = true;
						// SaveOpen follows exactly the same path as Save: validate, save, then
						// close on success.
						break;
					case @"1160": // Help
						HelpHandle(this.Tag.ToString());
						break;
                    default:
						// This exception is caught a few lines below and shown in a message box.
						// The cursor is still reset by the finally block.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				} // switch

				if (bTryToSave) {
					// A failed validation returns before any database access.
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
	} // FormEntityTenantIdentity
} // ZalmeRel.ALVORIAEntityForms

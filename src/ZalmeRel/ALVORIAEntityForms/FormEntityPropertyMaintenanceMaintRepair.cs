/*
 * A fixed dialog for editing one PropertyMaintenance row. On load it styles the layout, limits the
 * cost spinner, builds the toolbar and binds the contact lookup to the Contact table, then reads
 * the row by primary key and binds the controls. The capital-cost checkbox is not bound: it is set
 * from PropMaintenanceTypeCostId when the row loads and written back to that column on save.
 * Toolbar clicks go through one handler, which validates, saves in a database transaction and
 * closes the form only if the save succeeds.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityPropertyMaintenanceMaintRepair : FormBaseEntity
	{
			private System.Windows.Forms.Panel panel1;
			private AlteRix.PTMUI.UIPanel UIPanel1;
			private AlteRix.PTMUI.UIPanel UIPanel2;
			private System.Windows.Forms.Label label4;
			private DevExpress.XtraEditors.MemoEdit memoEdit1;
			private System.Windows.Forms.Label label12;
			private DevExpress.XtraEditors.SpinEdit spinEditSrc;
			private System.Windows.Forms.Label label5;
			private DevExpress.XtraEditors.DateEdit dateEdit1;
			private DevExpress.XtraEditors.TextEdit textEdit1;
			private System.Windows.Forms.Label label2;
			private AlteRix.PTMUI.UICaption UICaption1;
			private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
			private System.Windows.Forms.Label label16;
			private DevExpress.XtraEditors.CheckEdit checkEdit1;
			private DevExpress.XtraEditors.CheckEdit checkEdit2;
			private System.ComponentModel.Container components = null;

		// FormEntityPropertyMaintenanceMaintRepair
		public FormEntityPropertyMaintenanceMaintRepair() : base()
		{
			InitializeComponent();
			// EntityDataLoad and EntityDataSave read the table name and key column set here, so
			// they must be set before the Load event fires.
			m_EntityTableName = "PropertyMaintenance";
			m_EntityPKColName = "PropMaintenanceId";
		}

		// Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		// InitializeComponent
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.checkEdit2.Properties.BeginInit();
			this.checkEdit1.Properties.BeginInit();
			this.memoEdit1.Properties.BeginInit();
			this.spinEditSrc.Properties.BeginInit();
			this.dateEdit1.Properties.BeginInit();
			this.textEdit1.Properties.BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(394, 335);
			this.panel1.TabIndex = 0;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(384, 305);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.checkEdit2);
			this.UIPanel2.Controls.Add(this.checkEdit1);
			this.UIPanel2.Controls.Add(this.UILookUpSelectorContactID);
			this.UIPanel2.Controls.Add(this.label16);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Controls.Add(this.label5);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 305);
			this.UIPanel2.TabIndex = 0;
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(217, 72);
			this.checkEdit2.Name = "checkEdit2";
			// 
			// checkEdit2.Properties
			// 
			this.checkEdit2.Properties.Caption = "captial cost";
			this.checkEdit2.Size = new System.Drawing.Size(95, 19);
			this.checkEdit2.StyleController = this.styleControllerCheckBox;
			this.checkEdit2.TabIndex = 4;
			this.checkEdit2.Tag = "1162";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(217, 27);
			this.checkEdit1.Name = "checkEdit1";
			// 
			// checkEdit1.Properties
			// 
			this.checkEdit1.Properties.Caption = "IsInternal";
			this.checkEdit1.Size = new System.Drawing.Size(95, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 2;
			this.checkEdit1.Tag = "PropertyMaintenance.PropMaintenanceIsInternal";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(10, 161);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(200, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 10;
			this.UILookUpSelectorContactID.Tag = "PropertyMaintenance.PropMaintenanceContactId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 145);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(116, 16);
			this.label16.TabIndex = 9;
			this.label16.Tag = "Contact.ContactName";
			this.label16.Text = "Contact.ContactName";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(116, 16);
			this.label4.TabIndex = 3;
			this.label4.Tag = "PropertyMaintenance.PropMaintenanceCost";
			this.label4.Text = "PropMaintenanceCost";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PropertyMaintenance.PropMaintenanceNotes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 206);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(200, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 12;
			this.memoEdit1.Tag = "PropertyMaintenance.PropMaintenanceNotes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 190);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(234, 16);
			this.label12.TabIndex = 11;
			this.label12.Tag = "PropertyMaintenance.PropMaintenanceNotes";
			this.label12.Text = "PropertyMaintenance.PropMaintenanceNotes";
			// 
			// spinEditSrc
			// 
			this.spinEditSrc.EditValue = 0;
			this.spinEditSrc.Location = new System.Drawing.Point(10, 71);
			this.spinEditSrc.Name = "spinEditSrc";
			// 
			// spinEditSrc.Properties
			// 
			this.spinEditSrc.Properties.AutoHeight = false;
			this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.NullText = "0";
			this.spinEditSrc.Size = new System.Drawing.Size(121, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 3;
			this.spinEditSrc.Tag = "PropertyMaintenance.PropMaintenanceCost";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(251, 16);
			this.label5.TabIndex = 7;
			this.label5.Tag = "PropertyMaintenance.PropMaintenanceDatePaid";
			this.label5.Text = "PropertyMaintenance.PropMaintenanceDatePaid";
			// 
			// dateEdit1
			// 
			this.dateEdit1.Location = new System.Drawing.Point(10, 116);
			this.dateEdit1.Name = "dateEdit1";
			// 
			// dateEdit1.Properties
			// 
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 8;
			this.dateEdit1.Tag = "PropertyMaintenance.PropMaintenanceDatePaid";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyMaintenance.PropMaintenanceDescription";
			this.textEdit1.Location = new System.Drawing.Point(10, 26);
			this.textEdit1.Name = "textEdit1";
			// 
			// textEdit1.Properties
			// 
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(200, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 1;
			this.textEdit1.Tag = "PropertyMaintenance.PropMaintenanceDescription";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(150, 16);
			this.label2.TabIndex = 0;
			this.label2.Tag = "PropertyMaintenance.PropMaintenanceDescription";
			this.label2.Text = "PropMaintenanceDescription";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 1;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4014";
			// 
			// FormEntityPropertyMaintenanceMaintRepair
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 335);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyMaintenanceMaintRepair";
			this.Tag = "4014";
			this.Text = "4014";
			this.Load += new System.EventHandler(this.FormEntityPropertyMaintenanceMaintRepair_Load);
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
			this.checkEdit2.Properties.EndInit();
			this.checkEdit1.Properties.EndInit();
			this.memoEdit1.Properties.EndInit();
			this.spinEditSrc.Properties.EndInit();
			this.dateEdit1.Properties.EndInit();
			this.textEdit1.Properties.EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// FormEntityPropertyMaintenanceMaintRepair_Load
		private void FormEntityPropertyMaintenanceMaintRepair_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			// Limits the cost entry to the range -999999999 to 999999999.
			SpinMaxMinValue(spinEditSrc, -999999999, 999999999, true);
			CreateToolbar(UIPanel1);

			// Have to set this to true to use AddNew entry on LookupSelectors
			UILookUpSelectorContactID.EntityCanEditEntries = true;

			// Bind LookupSelectors to DataTables
			string[] fields = new string[3];
			fields[0] = "FName";
			fields[1] = "LName";
			fields[2] = "Tel";
			UILookUpSelectorContactID.BindLookUpToDataTable(
				"Contact", 
				"ContactId", 
				"ContactId", 
				"ContactName", 
				null, 
				new ArrayList(fields)
				);

			// Runs last, after the lookup selector has been bound to the Contact table.
			EntityDataLoad();

		}

		// EntityDataLoad
		private void EntityDataLoad()
		{
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess PDAc = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			DataTable EntityData = PDAc.TableDataLoad(
				m_EntityTableName, 
				new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple(m_EntityPKColName,m_EntityPKColValue),
				true);

			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(EntityData);

			// Reads the first row, so the load must return at least one row, or this line throws.
			// The value is read as a string so that it can be compared with "3".
			string sTypeCode = EntityData.Rows[0]["PropMaintenanceTypeCostId"].ToString();
			BindControlsToData();
			// The capital cost flag is not bound to the DataTable; it is derived from the cost type id
			checkEdit2.DataBindings.Clear();
			checkEdit2.Checked = sTypeCode.Equals("3");
		}

		// EntityDataSave
		private bool EntityDataSave()
		{
			bool bRet = false;
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess PDAc = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			try
			{
				// The three column writes below and the table save share this transaction.
				PDAc.TransactionStart();

				// Property 'PropMaintenanceTypeCostId' is set from the capital cost flag before saving the table
				if ( checkEdit2.Checked )
					m_EntityData.Tables[m_EntityTableName].Rows[0]["PropMaintenanceTypeCostId"] = "3";
				else
					m_EntityData.Tables[m_EntityTableName].Rows[0]["PropMaintenanceTypeCostId"] = "4";
				
				// On every save, the row is given the owning property's key and a type id of "1",
				// whatever values it held before.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropMaintenancePropertyId"] = m_EntityFKColValue;
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropMaintenanceTypeId"] = "1";

				// Save Entity table to database (passing this for UserId field in Entity Table).
				DataTable dt = PDAc.TableDataSave(m_EntityData.Tables[m_EntityTableName],m_EntityPKColName,this);
				// Save Entity PKey into Entity property
				m_EntityPKColValue = dt.Rows[0][m_EntityPKColName].ToString();
				PDAc.TransactionCommit();
				bRet = true;
			}
			catch(Exception Exc)
			{
				// On failure, the row data is logged, the transaction is rolled back and the
				// message is shown. The method then returns false, so the caller leaves the form
				// open.
				PTMCSession.LogEventToFile(Exc, m_EntityData.Tables[m_EntityTableName]);
				PDAc.TransactionRollBack();
				MessageBox.Show(this,Exc.Message,PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			PDAc = null;
			return bRet;
		}

		#region [CreateToolbar] Event Handlers
		// EventHandlerToolbarItemClicked
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toolbar items without a tag are ignored.
			if ( e.Item.Tag == null )
				return;

			try 
			{
				this.Cursor = Cursors.WaitCursor;
				this.Validate();	// Important: this would force Validating/Validated events being raised
									// on the Control the user just pressed the button on, in case the
									// user did not yet leave the Control being edited just before their action
				bool bNeedsToSaveData = false;
				switch(e.Item.Tag.ToString())
				{
					case "1014":	// Close screen
						Close();
						break;
					// Both save tags take the same path below, so "1011" also closes the form when
					// the save succeeds.
					case "1011":	// Save data
						bNeedsToSaveData = true;						
						break;
					case "1012":	// Save data and close screen
						bNeedsToSaveData = true;
						break;
					case "1160":	// Help button
						// Opens help using the form's own Tag.
						HelpHandle(this.Tag.ToString());
						break;
					default:
						// Just raise an exception if tag is none of the ones above...
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				// What kind of button (function) was clicked?
				if ( bNeedsToSaveData )
				{
					// Kind of Save buttons...
					if ( !PerformFormLevelValidation() )
						return;
					// If either the form-level check or the future-date check fails, the method
					// returns without saving, and the form stays open.
					if ( TestForFutureDates(dateEdit1))
						return;
					if ( EntityDataSave() )
						Close();
				}

			} 
			catch(Exception Exc)
			{
				// Catches the exception for an unknown tag as well as save-path errors. The
				// finally block restores the cursor in every case.
				MessageBox.Show(this,Exc.Message,PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			} 
			finally 
			{
				this.Cursor = Cursors.Default;
			}			
		}		
		#endregion

	}
}

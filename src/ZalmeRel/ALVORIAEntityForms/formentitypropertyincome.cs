/*
 * Edits one row of the PropertyIncome table: income type, contact, amount, start and end dates,
 * and notes, each editor and its label tagged with a Table.Column string. On load the form
 * decorates its layout, adds a toolbar, binds both lookups and bounds the amount, then loads the
 * row by primary key and binds the controls to it. Toolbar clicks are dispatched by item tag. Save
 * and Save&Exit run form-level validation, check the date period, write the row inside a
 * transaction, store the returned key in m_EntityPKColValue and close the dialog on success.
 */
#region Using
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraBars;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
#endregion

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormEntityPropertyIncome.
	/// </summary>
	public class FormEntityPropertyIncome : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelector1;
		private System.Windows.Forms.Label label3;
	    private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Amount editor; its range is set in the Load handler, not here.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyIncome()
		{
			// The table and key column names set below are read only later, by EntityDataLoad from
			// the Load handler and by EntityDataSave, so they are in place before any data access.
			InitializeComponent();

			// ----------------------------
			// Following code added manually
			// ----------------------------

			m_EntityTableName = "PropertyIncome";
			m_EntityPKColName = "PropertyIncomeId";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is false when called from a finalizer, where managed components must not
			// be touched; components stays null unless the designer adds one.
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
			this.label12 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
			this.UILookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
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
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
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
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(442, 265);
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
			this.UIPanel1.Size = new System.Drawing.Size(432, 235);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.dateEdit2);
			this.UIPanel2.Controls.Add(this.label5);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.label7);
			this.UIPanel2.Controls.Add(this.spinEdit3);
			this.UIPanel2.Controls.Add(this.UILookUpSelectorContactID);
			this.UIPanel2.Controls.Add(this.label16);
			this.UIPanel2.Controls.Add(this.UILookUpSelector1);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(432, 235);
			this.UIPanel2.TabIndex = 0;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(156, 100);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(197, 16);
			this.label12.TabIndex = 5;
			this.label12.Tag = "PropertyIncome.PropertyIncomeNotes";
			this.label12.Text = "PropertyIncome.PropertyIncomeNotes";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PropertyIncome.PropertyIncomeNotes";
			this.memoEdit1.Location = new System.Drawing.Point(159, 116);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(263, 66);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 5;
			this.memoEdit1.Tag = "PropertyIncome.PropertyIncomeNotes";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 145);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 16);
			this.label1.TabIndex = 4;
			this.label1.Tag = "PropertyIncome.PropertyIncomeDateEnd";
			this.label1.Text = "Date End";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2006, 3, 13, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(10, 161);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Size = new System.Drawing.Size(140, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 4;
			this.dateEdit2.Tag = "PropertyIncome.PropertyIncomeDateEnd";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(53, 16);
			this.label5.TabIndex = 3;
			this.label5.Tag = "PropertyIncome.PropertyIncomeDateStart";
			this.label5.Text = "Date start";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2006, 3, 13, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 116);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(140, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 3;
			this.dateEdit1.Tag = "PropertyIncome.PropertyIncomeDateStart";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(7, 55);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(35, 16);
			this.label7.TabIndex = 1;
			this.label7.Tag = "PropertyIncome.PropertyIncomeAmmount";
			this.label7.Text = "label4";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = 0;
			this.spinEdit3.Location = new System.Drawing.Point(10, 71);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.AutoHeight = false;
			this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.NullText = "0";
			this.spinEdit3.Size = new System.Drawing.Size(140, 21);
			this.spinEdit3.StyleController = this.styleControllerInputNumber;
			this.spinEdit3.TabIndex = 1;
			this.spinEdit3.Tag = "PropertyIncome.PropertyIncomeAmmount";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(159, 71);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(263, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 2;
			this.UILookUpSelectorContactID.Tag = "PropertyIncome.PropertyIncomeContactId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(156, 55);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(116, 16);
			this.label16.TabIndex = 2;
			this.label16.Tag = "PropertyIncome.PropertyIncomeContactId";
			this.label16.Text = "Contact.ContactName";
			// 
			// UILookUpSelector1
			// 
			this.UILookUpSelector1.EditValue = null;
			this.UILookUpSelector1.EntityAlwaysSelectedData = false;
			this.UILookUpSelector1.Location = new System.Drawing.Point(10, 26);
			this.UILookUpSelector1.Name = "UILookUpSelector1";
			this.UILookUpSelector1.Size = new System.Drawing.Size(140, 21);
			this.UILookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelector1.TabIndex = 0;
			this.UILookUpSelector1.Tag = "PropertyIncome.PropertyIncomeTypeId";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(67, 16);
			this.label3.TabIndex = 0;
			this.label3.Tag = "PropertyIncome.PropertyIncomeTypeId";
			this.label3.Text = "IncomeType";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(432, 20);
			this.UICaption1.TabIndex = 1;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4048";
			// 
			// FormEntityPropertyIncome
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(442, 265);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyIncome";
			this.Tag = "4048";
			this.Text = "4048";
			this.Load += new System.EventHandler(this.FormEntityPropertyIncome_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Editor Specific Methods

		// ----------------------------
		// Following code added manually
		// ----------------------------

		private void FormEntityPropertyIncome_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			// The toolbar goes into UIPanel1, the outer panel that holds the editor panel.
			CreateToolbar(UIPanel1);
			
			// Binds the contact lookup to the Contact table on ContactId, showing ContactName,
			// with FName, LName and Tel passed as the extra column list; entry editing is enabled
			// before binding.
			UILookUpSelectorContactID.EntityCanEditEntries = true;
			UILookUpSelectorContactID.BindLookUpToDataTable("Contact", "ContactId", "ContactId", "ContactName", null, 
				new ArrayList(new string[] {"FName", "LName", "Tel"}));

			UILookUpSelector1.EntityCanEditEntries = true;
			// The type lookup is bound the same way but passes no extra column list.
			UILookUpSelector1.BindLookUpToDataTable("TypePropertyIncome", "TypePropertyIncomeId", "TypePropertyIncomeId", "TypePropertyIncomeName", null, null);

			// Bounds the amount to plus or minus 999999999, so negative income entries are
			// allowed.
			SpinMaxMinValue(spinEdit3, -999999999m, 999999999m, true);

			// Data is loaded last, after the lookups are bound, so the bound controls can show
			// their selected entries.
			EntityDataLoad();
		}

		/// <summary>
		/// Load entity data from data source
		/// </summary>
		private void EntityDataLoad()
		{
			// Loads the rows of m_EntityTableName whose key column equals m_EntityPKColValue. A
			// new DataSet replaces any earlier one, and EntityDataSave later finds this table by
			// m_EntityTableName.
			PTMDBAccess dba = new PTMDBAccess();
			DataTable dt = dba.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple( m_EntityPKColName , m_EntityPKColValue) , true);
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dt);
			BindControlsToData();
		}

		/// <summary>
		/// Save entity data
		/// </summary>
		private bool EntityDataSave()
		{
          	
			// ret stays false on every path except a committed save.
			bool ret = false;

			// The period is checked before any transaction is opened, so an invalid start or end
			// date returns false with nothing written.
			if (!TestPeriodStartEnd(dateEdit1 , dateEdit2, true)) return ret;

			PTMDBAccess dba = new PTMDBAccess();
			try 
			{
				dba.TransactionStart();
		
				// Rows[0] assumes the loaded table holds exactly one row, the record being edited;
				// an empty table throws and the catch rolls back.
				DataRow dr = m_EntityData.Tables[m_EntityTableName].Rows[0];
				// A new record has no property yet, so it is linked to the owning property from
				// the foreign key value; an existing link is never overwritten.
				if (dr["PropertyIncomePropertyId"].ToString().Length == 0) 
					dr["PropertyIncomePropertyId"] = m_EntityFKColValue;

				DataTable dt = dba.TableDataSave(m_EntityData.Tables[m_EntityTableName] , m_EntityPKColName , this);
				// The primary key is read back after saving so a newly inserted record keeps its
				// generated id for later saves from this form.
				m_EntityPKColValue = dt.Rows[0][m_EntityPKColName].ToString();

				// Commit runs only after both the foreign key link and the table save succeeded,
				// and ret becomes true only after it.
				dba.TransactionCommit();
				ret = true;
			}
			catch(Exception ex)
			{
				PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				// Rollback runs after logging so the failed row data is recorded even if the
				// rollback itself throws.
				dba.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle , MessageBoxButtons.OK , MessageBoxIcon.Error);
			}
			// The method returns ret whether or not the save failed.
			dba = null;
			return ret;
		}

		/// <summary>
		/// handle the toolbar button click event
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// do nothing unless we have a valid tag
			if (e.Item.Tag == null) return;
			try 
			{
				// The wait cursor is reset in finally, which also runs on the early return after
				// failed form validation.
				this.Cursor = Cursors.WaitCursor;
				// Validate commits the value being typed in the focused editor into the bound data
				// before saving.
				this.Validate();

				bool fDataSave = false;

				// handle the button click event
				switch (e.Item.Tag.ToString()) 
				{
					case "1014" : // Exit
						Close();
						break;
					case "1011" : // Save
						fDataSave = true;
						break;
					// Save and Save&Exit behave alike here: a successful save always closes the
					// form.
					case "1012" : // Save&Exit
						fDataSave = true;
						break;
					case "1160" : // Help
						// Help uses the form's own Tag, not the clicked item's tag.
						HelpHandle(Tag.ToString());
						break;
					default: 
						// Any unknown tag falls through to the catch below and is shown as an
						// error message instead of crashing the form.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
				if (fDataSave) 
				{
                    // Perform form level validation 
					if (!PerformFormLevelValidation()) return;
					// The dialog closes only when the save committed; on failure it stays open
					// with the entered values for correction.
					if (EntityDataSave()) Close();
				}
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle , MessageBoxButtons.OK , MessageBoxIcon.Error);
			} 
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

	}
}

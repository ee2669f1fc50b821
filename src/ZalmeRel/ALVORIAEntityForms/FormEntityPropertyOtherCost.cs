/*
 * Edits one PropertyExpense row and saves it with a fixed expense type, "2", and the owning
 * property's key. On load, the form styles its controls, builds the toolbar and binds two lookups.
 * It then loads the row by primary key into a new DataSet and calls BindControlsToData. Each
 * editor's Tag holds a table.column name. A Save or New toolbar click runs form validation and the
 * start/end date check, then EntityDataSave. The form closes only if that save succeeds.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityPropertyOtherCost : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		#region UI Defs
		private System.Windows.Forms.Panel panel1;

		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.DateEdit dateEditStart;
		private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEditEnd;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label5;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private System.ComponentModel.Container components = null;

		#endregion UI Defs

		#region Initializations

		/// <summary>
		/// The table and key column set here are the ones EntityDataLoad and EntityDataSave use;
		/// whatever m_EntityPKColValue holds when the form loads selects the row.
		/// </summary>
		public FormEntityPropertyOtherCost()
		{
			//Required for Windows Form Designer support
			InitializeComponent();
			
			//Forms base class variables assignment 
			m_EntityTableName = "PropertyExpense";
			m_EntityPKColName = "PExpenseId";
		}
		
		#endregion Initializations

		#region Windows Forms Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label12 = new System.Windows.Forms.Label();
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
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(414, 345);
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
			this.UIPanel1.Size = new System.Drawing.Size(404, 315);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));

			this.UIPanel2.Controls.Add(this.uiGroupBox1);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.label5);
			this.UIPanel2.Controls.Add(this.uiLookUpSelector1);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.UILookUpSelectorContactID);
			this.UIPanel2.Controls.Add(this.label16);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(404, 315);
			this.UIPanel2.TabIndex = 0;
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.checkEdit1);
			this.uiGroupBox1.Controls.Add(this.label1);
			this.uiGroupBox1.Controls.Add(this.dateEditEnd);
			this.uiGroupBox1.Controls.Add(this.label2);
			this.uiGroupBox1.Controls.Add(this.dateEditStart);
			this.uiGroupBox1.Location = new System.Drawing.Point(237, 18);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(147, 177);
			this.uiGroupBox1.TabIndex = 5;
			this.uiGroupBox1.Tag = "1188";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyExpense.PExpenseReference";
			this.textEdit1.Location = new System.Drawing.Point(10, 116);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(220, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 2;
			this.textEdit1.Tag = "PropertyExpense.PExpenseReference";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(198, 16);
			this.label5.TabIndex = 2;
			this.label5.Tag = "PropertyExpense.PExpenseReference";
			this.label5.Text = "PropertyExpense.PExpenseReference";
			// 
			// uiLookUpSelector1
			// 
			this.uiLookUpSelector1.EditValue = null;
			this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector1.Location = new System.Drawing.Point(10, 26);
			this.uiLookUpSelector1.Name = "uiLookUpSelector1";
			this.uiLookUpSelector1.Size = new System.Drawing.Size(220, 21);
			this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector1.TabIndex = 0;
			this.uiLookUpSelector1.Tag = "PropertyExpense.PExpenseDescription";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(5, 146);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "Annual";
			this.checkEdit1.Size = new System.Drawing.Size(108, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 2;
			this.checkEdit1.Tag = "PropertyExpense.PExpenseAnnual";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(203, 16);
			this.label3.TabIndex = 0;
			this.label3.Tag = "PropertyExpense.PExpenseDescription";
			this.label3.Text = "PropertyExpense.PExpenseDescription";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 0;
			this.label2.Tag = "PropertyExpense.PExpenseStartDate";
			this.label2.Text = "PExpenseStartDate";
			// 
			// dateEditStart
			// 
			this.dateEditStart.Location = new System.Drawing.Point(8, 53);
			this.dateEditStart.Name = "dateEditStart";
			this.dateEditStart.Properties.AutoHeight = false;
			this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditStart.Size = new System.Drawing.Size(120, 21);
			this.dateEditStart.StyleController = this.styleControllerInputText;
			this.dateEditStart.TabIndex = 0;
			this.dateEditStart.Tag = "PropertyExpense.PExpenseStartDate";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(10, 161);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(220, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 3;
			this.UILookUpSelectorContactID.Tag = "PropertyExpense.PExpenseContactId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 145);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(194, 16);
			this.label16.TabIndex = 3;
			this.label16.Tag = "PropertyExpense.PExpenseContactId";
			this.label16.Text = "PropertyExpense.PExpenseContactId";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 82);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Tag = "PropertyExpense.PExpenseEndDate";
			this.label1.Text = "PExpenseEndDate";
			// 
			// dateEditEnd
			// 
			this.dateEditEnd.Location = new System.Drawing.Point(8, 98);
			this.dateEditEnd.Name = "dateEditEnd";
			this.dateEditEnd.Properties.AutoHeight = false;
			this.dateEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditEnd.Size = new System.Drawing.Size(120, 21);
			this.dateEditEnd.StyleController = this.styleControllerInputText;
			this.dateEditEnd.TabIndex = 1;
			this.dateEditEnd.Tag = "PropertyExpense.PExpenseEndDate";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(169, 16);
			this.label4.TabIndex = 1;
			this.label4.Tag = "PropertyExpense.PExpenseCost";
			this.label4.Text = "PropertyExpense.PExpenseCost";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PropertyExpense.PExpenseNotes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 206);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(220, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 4;
			this.memoEdit1.Tag = "PropertyExpense.PExpenseNotes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 190);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(175, 16);
			this.label12.TabIndex = 4;
			this.label12.Tag = "PropertyExpense.PExpenseNotes";
			this.label12.Text = "PropertyExpense.PExpenseNotes";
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
			this.spinEditSrc.Size = new System.Drawing.Size(120, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 1;
			this.spinEditSrc.Tag = "PropertyExpense.PExpenseCost";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(404, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4019";
			// 
			// FormEntityPropertyOtherCost
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(414, 345);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyOtherCost";
			this.Tag = "4019";
			this.Text = "4019";
			this.Load += new System.EventHandler(this.FormEntityPropertyOtherCost_Load);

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
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Form Events
		/// <summary>The expense type the dialog saves: "2", other costs.</summary>
		protected virtual string ExpenseTypeId { get { return "2"; } }

		private void FormEntityPropertyOtherCost_Load(object sender, System.EventArgs e)
		{
			//Decorations
			DecorateLayout();
			// Limits the cost editor to the range -999,999,999 to 999,999,999.
			SpinMaxMinValue (spinEditSrc, (decimal)(-999999999), (decimal)999999999, true);
			CreateToolbar((ContainerControl)UIPanel1);
			
			//Data Preparations
			UILookUpSelectorContactID.EntityCanEditEntries = true;
			// Contacts come from the Contact table keyed by ContactId and shown by ContactName,
			// with FName, LName and Tel as extra columns.
			UILookUpSelectorContactID.BindLookUpToDataTable(
				"Contact", 
				"ContactId", 
				"ContactId", "ContactName", null,
				new ArrayList(new string[3] {"FName", "LName", "Tel"})
				);

			uiLookUpSelector1.EntityCanEditEntries = true;
			uiLookUpSelector1.BindLookUpToDataTable(
				"TypeExpenseCost", 
				"TypeExpenseCostId", 
				"TypeExpenseCostName","TypeExpenseCostName", null,null
				);

			// Loading runs last, after styling, the toolbar and both lookups are set up.
			EntityDataLoad();
		}
		#endregion Form Events
		
		#region Entity Methods
		private void EntityDataLoad()
		{
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess PTMDBAccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			DataTable entityDataTable;
			entityDataTable = PTMDBAccess.TableDataLoad (m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			// Each load replaces m_EntityData with a fresh DataSet holding only this table.
			// EntityDataSave looks the table up by m_EntityTableName, so the loaded table must
			// carry that name.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(entityDataTable);
			BindControlsToData();
		}

		private bool EntityDataSave()
		{
			bool retVal = false;
			PTMDBAccess PTMDBAccess = new PTMDBAccess();
			
			try 
			{	
				PTMDBAccess.TransactionStart ();
				// Only row 0 is written, so the load must have returned at least one row. If it
				// returned none, the indexing throws and the catch below logs it and rolls back.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PExpenseTypeId"] = ExpenseTypeId; //Value for the cost's type constant
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PExpensePropertyId"] = m_EntityFKColValue;
				DataTable resultDataTable = PTMDBAccess.TableDataSave (m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Stores the key the save returns, so a newly inserted row's key is known after
				// the save.
				m_EntityPKColValue = resultDataTable.Rows[0][m_EntityPKColName].ToString() ;
				
				PTMDBAccess.TransactionCommit ();
				retVal = true;
			}
			catch(Exception excep)
			{
				// Any failure is logged together with the table's data, the transaction is rolled
				// back, and the message is shown. The method then returns false, so the caller
				// leaves the dialog open.
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile (excep, m_EntityData.Tables[m_EntityTableName]);
				PTMDBAccess.TransactionRollBack ();
				MessageBox.Show (this, excep.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			PTMDBAccess = null;
			return retVal;
		}
		#endregion Entity Methods

		#region Generic UICallBacks
		/// <summary>
		/// Items without a Tag are ignored. Every other item is dispatched by its Tag text.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item.Tag == null) 
				return;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Validate pushes any pending edit from the focused control before the data is
				// checked or saved.
				this.Validate();
				bool dataSave = false;
				switch (e.Item.Tag.ToString()) 
				{
					case "1014": //Close
						this.Close();
						break;

					// New and Save and Close take the same path: validate, save, then close on
					// success.
					case "1011": //New: a new entry's save
						dataSave = true;
						break;     
					
					case "1012": //Save and Close
						dataSave = true;
						break;     

					case "1160": //Help
						this.HelpHandle (this.Tag.ToString());
						break;    

					// An unrecognized tag throws here; the catch below shows it as an error
					// message.
					default: throw new Exception ("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if (dataSave) 
				{
					if (!PerformFormLevelValidation())
						return;
					
					// The save stops if either the form-level check or the start/end date check
					// fails.
					if (!TestPeriodStartEnd(dateEditStart, dateEditEnd, true))
						return;

					// A failed save returns false, so the form stays open with its edits.
					if (this.EntityDataSave()) 
						this.Close();
				}
			}
			catch(Exception excep)
			{MessageBox.Show (this, excep.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);}
			finally{this.Cursor = Cursors.Default;}
		}
		#endregion Generic UICallBacks
	}
}

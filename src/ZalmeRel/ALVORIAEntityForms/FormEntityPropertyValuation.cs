/*
 * Edits a single valuation row in a fixed dialog. The constructor sets the table and key column
 * names. The Load handler decorates the layout, bounds the cost editor, builds the toolbar and
 * binds the contact lookup. It then loads the row for the inherited key value and binds the
 * controls to it. Each editor's Tag names its Valuation column. On Save or SaveClose, the row
 * passes form validation and a future-date check, is written in one transaction, and the form
 * closes only when that succeeds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormEntityPropertyValuation.
	/// </summary>
	public class FormEntityPropertyValuation : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
		private System.Windows.Forms.Label label16;
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyValuation()
		{
			InitializeComponent();
			// EntityDataLoad and EntityDataSave both read these two names. They are set after
			// InitializeComponent, so they are in place before the Load event runs.
			m_EntityTableName = "Valuation";
			m_EntityPKColName = "ValuationId";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(394, 295);
			this.panel1.TabIndex = 6;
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
			this.UIPanel2.Controls.Add(this.UILookUpSelectorContactID);
			this.UIPanel2.Controls.Add(this.label16);
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 265);
			this.UIPanel2.TabIndex = 0;
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(10, 26);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(212, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 2;
			this.UILookUpSelectorContactID.Tag = "Valuation.ContactId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 10);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(103, 16);
			this.label16.TabIndex = 1;
			this.label16.Tag = "Valuation.ContactId";
			this.label16.Text = "Valuation.ContactId";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(106, 16);
			this.label1.TabIndex = 5;
			this.label1.Tag = "Valuation.DateDone";
			this.label1.Text = "Valuation.DateDone";
			// 
			// dateEdit1
			// 
			this.dateEdit1.Location = new System.Drawing.Point(10, 116);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 6;
			this.dateEdit1.Tag = "Valuation.DateDone";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(78, 16);
			this.label4.TabIndex = 3;
			this.label4.Tag = "Valuation.Cost";
			this.label4.Text = "Valuation.Cost";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "Valuation.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 161);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(212, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 8;
			this.memoEdit1.Tag = "Valuation.Notes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 145);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(84, 16);
			this.label12.TabIndex = 7;
			this.label12.Tag = "Valuation.Notes";
			this.label12.Text = "Valuation.Notes";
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
			this.spinEditSrc.TabIndex = 4;
			this.spinEditSrc.Tag = "Valuation.Cost";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4010";
			// 
			// FormEntityPropertyValuation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyValuation";
			this.Tag = "4010";
			this.Text = "4010";
			this.Load += new System.EventHandler(this.FormEntityPropertyValuation_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region -- Form Load ---
		private void FormEntityPropertyValuation_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			// Bounds the cost editor to the range 0 through 999999999.
			SpinMaxMinValue(spinEditSrc, 0, 999999999, true);
			CreateToolbar(UIPanel1);
			UILookUpSelectorContactID.EntityCanEditEntries = true;
			// Binds the lookup to the Contact table, keyed and valued by ContactId and displayed
			// by ContactName. The list passes FName, LName and Tel.
			UILookUpSelectorContactID.BindLookUpToDataTable("Contact",
															"ContactId",
															"ContactId",
															"ContactName",
															null,
															new ArrayList( new string[3] {"FName", "LName", "Tel"} ));

			// Runs last, so the lookup already has its source when BindControlsToData binds the
			// controls to the loaded row.
			EntityDataLoad();
		}

		/// <summary>
		/// Loads the required data from DB
		/// </summary>
		private void EntityDataLoad()
		{
			PTMDBAccess db = new PTMDBAccess();
			// Loads the Valuation rows whose ValuationId equals the inherited m_EntityPKColValue.
			DataTable dt = db.TableDataLoad(	m_EntityTableName, 
												new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), 
												true);
			
			// Each load builds a new DataSet, so a reload replaces the earlier one instead of
			// adding a second table.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dt);
			BindControlsToData();
		}				

		/// <summary>
		/// Saves the required data to DB
		/// </summary>
		private bool EntityDataSave()
		{
			bool rc = false;
			PTMDBAccess db = new PTMDBAccess();
			try
			{
				db.TransactionStart();
				// 1. Insert/Update exactly 1 row in header (AddNew form)
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue;
				DataTable dt = db.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Stores the key from the saved table's first row as a string. For a new row,
				// later loads then use the key the save produced.
				m_EntityPKColValue = dt.Rows[0][m_EntityPKColName].ToString();

				db.TransactionCommit();
				rc = true;
			}
			catch (Exception ex)
			{
				// The row data is logged before the rollback. Returning false keeps the form open
				// with the user's edits intact.
				PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				db.TransactionRollBack();
				MessageBox.Show(this, 
					ex.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);	
			}
				
			db = null;
			return rc;
		}

		#endregion

		#region -- EventHandler to process internal events/messages --

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toolbar items without a Tag are ignored, and the cursor is not changed.
			if (null == e.Item.Tag)
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Validate pushes the focused editor's pending value into the bound row before any
				// save.
				this.Validate();
				
				bool	bSaveClose = false;
				switch (e.Item.Tag.ToString())
				{
					case "1014":			// Close
						this.Close();
						break;
					// Save and SaveClose both set the flag, so either one saves and then closes
					// when the save succeeds.
					case "1011":			// Save
						bSaveClose = true;
						break;				
					case "1012":		// SaveClose
						bSaveClose = true;
						break;				
					case "1160":			// Help
						HelpHandle(this.Tag.ToString());
						break;				
					default:
						// An unknown tag throws. The catch below shows its message, and the
						// finally block restores the cursor.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if (bSaveClose)
				{
					if (!PerformFormLevelValidation()) return;
					// When TestForFutureDates reports true for the DateDone editor, the save is
					// skipped.
					if (TestForFutureDates(dateEdit1)) return;
					if (EntityDataSave())
						this.Close();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, 
					ex.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);	
			}
			finally 
			{
				// Also runs on the early returns, so the wait cursor is always cleared.
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

	}
}

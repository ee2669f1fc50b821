/*
 * Shows and edits one PurchaseFee row as a fixed dialog. The Load handler decorates the layout,
 * limits the amount spinner, builds the toolbar, binds the description lookup to the
 * PurchaseFeeDesc table, and only then loads the row and binds the controls. The row is fetched by
 * the primary key value held in m_EntityPKColValue. Toolbar clicks route through
 * EventHandlerToolbarItemClicked, which validates, saves inside a database transaction and closes
 * the form on success. Table name, key names and values and the DataSet are fields shared with
 * FormBaseEntity.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;


namespace ZalmeRel.ALVORIAEntityForms
{
	///<summary>
	/// Summary:  ENTITY PROPERTY FORM - PurchaseFee
	///</summary>
	
	public class FormEntityPropertyPurchaseFee : FormBaseEntity
	{
		#region WINDOWS_FORM_DESIGNER_GENERATED_CODE
		// LAYOUT-SPECIFIC FIELDS & PROPERTIES ///////////////////////

		private System.Windows.Forms.Panel panel1;
		private UIPanel UIPanel1;
		private UIPanel UIPanel2;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private UICaption UICaption1;
		private UILookUpSelector UILookUpSelector3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.ComponentModel.Container components;

		public FormEntityPropertyPurchaseFee()
		{
			InitializeComponent();
			// MUST SPECIFY!!
			m_EntityTableName = "PurchaseFee";
			m_EntityPKColName = "PurchaseId";
		}

      protected override void Dispose( bool disposing )
      {
        if (disposing)
          if (components != null) 
            components.Dispose();
          // Runs whether or not disposing is true, despite its indentation; only
          // components.Dispose depends on the checks above.
          base.Dispose( disposing );
      }


		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.UILookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
			this.label13 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.DockPadding.All = 5;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 295);
			this.panel1.TabIndex = 4;
			// 
			// UIPanel1
			// 
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(384, 265);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.UILookUpSelector3);
			this.UIPanel2.Controls.Add(this.label13);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 265);
			this.UIPanel2.TabIndex = 0;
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
			this.UILookUpSelector3.Tag = "PurchaseFee.PurchaseDescId";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(7, 10);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(184, 16);
			this.label13.TabIndex = 0;
			this.label13.Tag = "PurchaseFeeDesc.PurchaseDescId";
			this.label13.Text = "PurchaseFeeDesc.PurchaseDescId";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(114, 16);
			this.label4.TabIndex = 1;
			this.label4.Tag = "PurchaseFee.Amount";
			this.label4.Text = "PurchaseFee.Amount";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PurchaseFee.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 161);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 3;
			this.memoEdit1.Tag = "PurchaseFee.Notes";
			this.memoEdit1.Size = new System.Drawing.Size(212, 67);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 145);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(104, 16);
			this.label12.TabIndex = 3;
			this.label12.Tag = "PurchaseFee.Notes";
			this.label12.Text = "PurchaseFee.Notes";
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
			this.spinEditSrc.Tag = "PurchaseFee.Amount";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4013";
			this.UICaption1.Image = null;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(121, 16);
			this.label1.TabIndex = 2;
			this.label1.Tag = "PurchaseFee.DatePaid";
			this.label1.Text = "PurchaseFee.DatePaid";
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
			this.dateEdit1.TabIndex = 2;
			this.dateEdit1.Tag = "PurchaseFee.DatePaid";
			// 
			// FormEntityPropertyPurchaseFee
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyPurchaseFee";
			this.Tag = "4013";
			this.Text = "4013";
			this.Load += new System.EventHandler(this.FormEntityPropertyPurchaseFee_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		////////////////////////////////////////////////////////////////
		// START OF FORM_CODE
		////////////////////////////////////////////////////////////////
		
		// *** REGION: EVENT HANDLERS **************************************

		private void FormEntityPropertyPurchaseFee_Load(object sender, System.EventArgs e)
		{
			// do decoration
			DecorateLayout ();
			// Limits the amount to the range -999999999 to 999999999.
			SpinMaxMinValue(this.spinEditSrc, -999999999, 999999999, true);

			// create toolbar
			CreateToolbar(this.UIPanel1);

			UILookUpSelector3.EntityCanEditEntries = true;
			// Runs before EntityDataLoad so the lookup's list exists when the control is bound to
			// PurchaseFee.PurchaseDescId.
			UILookUpSelector3.BindLookUpToDataTable ("PurchaseFeeDesc","PurchaseDescId","PurchaseDescId","Description",null,null);
			
			// loads entity data and binds controls
			EntityDataLoad();
		}

		// *** REGION END: EVENT HANDLERS **********************************

		// *** REGION: DATA METHODS ****************************************

		// Loads entity data from database into memory and binds controls to entity dataset.
		private void EntityDataLoad()
		{
			PTMDBAccess ptmdbAccess = new PTMDBAccess();
			
			// Fetches the rows of PurchaseFee whose PurchaseId equals m_EntityPKColValue.
			DataTable dtEntity = ptmdbAccess.TableDataLoad(
				m_EntityTableName,
				new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue),
				true );
			
			// A fresh DataSet replaces any earlier one, so it holds only this single table.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dtEntity);

			BindControlsToData();
		}

		// Saves entity data in memory to database
		private bool EntityDataSave()
		{
			bool				boolEntityIsSaved = false;
			PTMDBAccess	ptmdbAccess = new PTMDBAccess();
			
			try
			{
				ptmdbAccess.TransactionStart();

				// must set fk even for existing entity rows
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue;
				
				DataTable dtChangedEntity =	ptmdbAccess.TableDataSave(
					m_EntityData.Tables[m_EntityTableName],
					m_EntityPKColName,
					this );
				
				// Keeps the key from the table returned by TableDataSave, so a later save works on
				// the same row.
				m_EntityPKColValue = dtChangedEntity.Rows[0][m_EntityPKColName].ToString();
				
				ptmdbAccess.TransactionCommit();
				boolEntityIsSaved = true;
			}
			catch (Exception eSave)
			{
				// log changes
				PTMCSession.LogEventToFile ( eSave, m_EntityData.Tables[m_EntityTableName] );

				// On failure the changes are undone and false is returned, so the caller leaves
				// the form open.
				ptmdbAccess.TransactionRollBack();
				MessageBox.Show(this, eSave.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			ptmdbAccess = null;
			return boolEntityIsSaved;
		}

		// *** REGION END: DATA METHODS ************************************

		// *** REGION: TOOLBAR *********************************************

		// handles toolbar button clicked events
		protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e)
		{
			// Toolbar items without a Tag are ignored.
			if (e.Item.Tag == null) return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Pushes any pending edit in the focused control into its binding before saving.
				this.Validate();
				bool saveEntity = false;
				switch (e.Item.Tag.ToString())
				{ 
					
					case "1014":		// EXIT
						this.Close();
						break;

					case "1011":		// SAVE
						saveEntity = true;
						break;
						
					// Behaves just like SAVE here, so this button also closes the form on success.
					case "1012":		// SAVE & CONTINUE
						saveEntity = true;
						break;

					case "1160":		// HELP
						HelpHandle(this.Tag.ToString());
						break;

					default:
						// An unknown tag lands in the catch below and is shown as an error
						// message.
						throw new Exception ("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if (saveEntity)
				{
					// perform form validation and focus on the first violation
					if ( ! PerformFormLevelValidation() )
						return;

					if (EntityDataSave())
					{
						this.Close();
					}
				}
				
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}


		// *** REGION END: TOOLBAR *****************************************
	
		////////////////////////////////////////////////////////////////
		// END OF FORM_CODE
		////////////////////////////////////////////////////////////////
	}
}

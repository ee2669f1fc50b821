/*
 * Edits one row of the PropertyOffPlanDeposit table, a date and an amount, in a small dialog. On
 * load it styles the layout, builds the toolbar inside UIPanel1 and loads the row by its key into
 * a new DataSet, then binds controls whose Tag names a "Table.Column". Toolbar clicks are routed
 * by item tag. Both save items validate the form, write the row inside a transaction with the
 * inherited foreign-key value and close on success.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.PTMUI;
using System.Data;
using AlteRix.ALVORIAUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using ALVORIAUtilsCommon = AlteRix.PTMUtils.PTMUtilsCommon;
using ALVORIAUtilsGUI = AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityPropertyOffPlanDeposit : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label2;
		private AlteRix.PTMUI.UICaption UICaption1;
		// container for the designer
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyOffPlanDeposit()
		{			
			InitializeComponent();
			m_EntityTableName = "PropertyOffPlanDeposit";
			m_EntityPKColName = "POPDId";
		}
		
		// clean up 
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null ) 
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label2 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(306, 207);
			this.panel1.TabIndex = 2;
			this.panel1.Tag = "";
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(296, 177);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(296, 177);
			this.UIPanel2.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(198, 16);
			this.label4.TabIndex = 2;
			this.label4.Tag = "PropertyOffPlanDeposit.POPDAmount";
			this.label4.Text = "PropertyOffPlanDeposit.POPDAmount";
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
			this.spinEditSrc.TabIndex = 3;
			this.spinEditSrc.Tag = "PropertyOffPlanDeposit.POPDAmount";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2007, 8, 16, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 26);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 7;
			this.dateEdit1.Tag = "PropertyOffPlanDeposit.POPDDate";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(182, 16);
			this.label2.TabIndex = 0;
			this.label2.Tag = "PropertyOffPlanDeposit.POPDDate";
			this.label2.Text = "PropertyOffPlanDeposit.POPDDate";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(296, 20);
			this.UICaption1.TabIndex = 1;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4074";
			// 
			// FormEntityPropertyOffPlanDeposit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 207);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyOffPlanDeposit";
			this.Text = "FormEntityPropertyOffPlanDeposit";
			this.Load += new System.EventHandler(this.FormEntityPropertyOffPlanDeposit_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#region Events area
		private void FormEntityPropertyOffPlanDeposit_Load(object sender, System.EventArgs e)
		{
			// Toolbar and styling are set up before the data is loaded, and binding happens inside
			// EntityDataLoad.
			DecorateLayout();			
			CreateToolbar(UIPanel1);
			EntityDataLoad();
		}
		#endregion

		#region Entity interface overrides
		private void EntityDataLoad()
		{
			PTMDBAccess theDB = new PTMDBAccess();
			// Save looks the table up by m_EntityTableName, so the table returned here must carry
			// that name.
			DataTable entityData = theDB.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName,m_EntityPKColValue), true);
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(entityData);
			
			BindControlsToData();
		}

		private bool EntityDataSave()
		{
			bool res =false;

			PTMDBAccess theDB = new PTMDBAccess();
			try
			{
				theDB.TransactionStart();
				// Writes the parent property key into row 0, so a row must exist; only that row is
				// touched here.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["POPDPropertyId"] = m_EntityFKColValue;
				DataTable entityDataModified = theDB.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Copies the key back from the saved row so the form keeps the stored value.
				m_EntityPKColValue = entityDataModified.Rows[0][m_EntityPKColName].ToString();
				theDB.TransactionCommit();
				res = true;
			}
			catch( Exception sqlEx)
			{
				// On any failure the row is logged, the transaction rolled back and the message
				// shown; res stays false, so the form stays open.
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(sqlEx, m_EntityData.Tables[m_EntityTableName]);
				theDB.TransactionRollBack();
				MessageBox.Show(this, sqlEx.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			theDB = null;
			return res;
		}
		#endregion

		#region EventHandlerToolbar
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Items with no tag are ignored.
			if(e.Item.Tag==null) return; // not a menu item
			try
			{
				Cursor=Cursors.WaitCursor;
				
				Validate();
				bool modifyOp = false;
				switch(e.Item.Tag.ToString())
				{
					case("1014"):	// close
						Close();
						break;
					// Both save items share one path here: save, then close.
					case("1011"):	// save & edit
						modifyOp=true;
						break;
					case("1012"):	// save & new					
						modifyOp=true;
						break;
					case("1160"):	// help					
						HelpHandle(null);
						break;
					default:
						// Unknown tags throw and are shown by the catch below.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
				//	Save operations
				if(modifyOp)
				{
					// Failed validation returns early; finally still restores the cursor.
					if(!PerformFormLevelValidation()) return;
					if(EntityDataSave()) Close();
				}
			}
			catch(Exception theException)
			{
				MessageBox.Show(this, theException.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{ 
				Cursor=Cursors.Default;
			}
		}
		#endregion	
	}
}

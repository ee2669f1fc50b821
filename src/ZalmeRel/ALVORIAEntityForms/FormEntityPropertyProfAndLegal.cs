/*
 * Edits one row of the LegalNProf table, keyed by LegalNProfId, in a fixed-size dialog. On load,
 * the form styles itself, sets the cost spinner's range, builds a toolbar and then loads and binds
 * the row. Toolbar clicks are routed by item tag to close, help or save. A save runs in a
 * transaction, closes the form only when it succeeds, and otherwise rolls back and shows the
 * error.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

#endregion

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityPropertyProfAndLegal : FormBaseEntity
	{
		#region Private Fields
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UICaption UICaption1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Public methods 
		public FormEntityPropertyProfAndLegal()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Manual constructor code
			//
			m_EntityTableName = "LegalNProf";
			// EntityDataLoad and EntityDataSave read these two names to choose the table and its
			// key column.
			m_EntityPKColName = "LegalNProfId";
		}

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Windows Form Designer generated code
		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.label16 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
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
			this.UIPanel1.Size = new System.Drawing.Size(384, 265);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.dateEdit2);
			this.UIPanel2.Controls.Add(this.label16);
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
			// textEdit1
			// 
			this.textEdit1.EditValue = "LegalNProf.Description";
			this.textEdit1.Location = new System.Drawing.Point(10, 27);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(220, 21);
			this.textEdit1.StyleController = styleControllerInputText;
			this.textEdit1.TabIndex = 0;
			this.textEdit1.Tag = "LegalNProf.Description";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(111, 16);
			this.label2.TabIndex = 2;
			this.label2.Tag = "LegalNProf.DatePaid";
			this.label2.Text = "LegalNProf.DatePaid";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2005, 6, 9, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(10, 116);
			this.dateEdit2.Name = "dateEdit2";
			// 
			// dateEdit2.Properties
			// 
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Size = new System.Drawing.Size(120, 21);
			this.dateEdit2.StyleController = styleControllerInputText;
			this.dateEdit2.TabIndex = 2;
			this.dateEdit2.Tag = "LegalNProf.DatePaid";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 10);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(121, 16);
			this.label16.TabIndex = 0;
			this.label16.Tag = "LegalNProf.Description";
			this.label16.Text = "LegalNProf.Description";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(87, 16);
			this.label4.TabIndex = 1;
			this.label4.Tag = "LegalNProf.Cost";
			this.label4.Text = "LegalNProf.Cost";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "LegalNProf.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 161);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(220, 67);
			this.memoEdit1.StyleController = styleControllerInputText;
			this.memoEdit1.TabIndex = 3;
			this.memoEdit1.Tag = "LegalNProf.Notes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 145);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(94, 16);
			this.label12.TabIndex = 3;
			this.label12.Tag = "LegalNProf.Notes";
			this.label12.Text = "LegalNProf.Notes";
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
			this.spinEditSrc.Size = new System.Drawing.Size(120, 21);
			this.spinEditSrc.StyleController = styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 1;
			this.spinEditSrc.Tag = "LegalNProf.Cost";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4020";
			// 
			// FormEntityPropertyProfAndLegal
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyProfAndLegal";
			this.Tag = "4020";
			this.Text = "4020";
			this.Load += new System.EventHandler(this.FormEntityPropertyProfAndLegal_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
		#endregion

		#region Private methods

		/// <summary>
		/// The toolbar is created before the data loads, and binding is the last step of
		/// EntityDataLoad.
		/// </summary>
		private void FormEntityPropertyProfAndLegal_Load(object sender, System.EventArgs e)
		{
			//Adorn upo design
			DecorateLayout();

			//Setup spincontrols!
			SpinMaxMinValue(spinEditSrc,-999999999,999999999,true);
			//Setup toolbar!
			CreateToolbar(UIPanel1);

			//Load the data
			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			//Get the data !
			PTMDBAccess db_obj = new PTMDBAccess();

			// Fetches the rows whose key column equals m_EntityPKColValue.
			DataTable dt_entity = db_obj.TableDataLoad(m_EntityTableName,new PTMDBParameterSimple(m_EntityPKColName,m_EntityPKColValue), true);

			//Copy the new layout to the data set
			this.m_EntityData = new DataSet ();
			// Replaces the designer-created DataSet. Saving later finds the table by
			// m_EntityTableName, so it relies on the loaded table having that name.
			this.m_EntityData.Tables.Add(dt_entity);

			//This do Bind
			BindControlsToData();
		}

		/// <summary>
		/// Returns true only after the commit. Any exception is logged with the table, rolled back,
		/// shown to the user, and yields false.
		/// </summary>
		private bool EntityDataSave()
		{
			bool ret_val = false;
			PTMDBAccess db_obj = new PTMDBAccess();
			// Only row 0 is written: PropertyId takes m_EntityFKColValue before the save. The key
			// is then read back from row 0 of the returned table, so a new row leaves its assigned
			// key in m_EntityPKColValue.
			try
			{
				//Start transaction
				db_obj.TransactionStart();

				//Set foreign key
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue;

				//Save entity
				DataTable dt_entity= db_obj.TableDataSave(m_EntityData.Tables[m_EntityTableName],m_EntityPKColName,this);

				//Move the control id to object
				m_EntityPKColValue = dt_entity.Rows[0][m_EntityPKColName].ToString();

				//Commit transaction
				db_obj.TransactionCommit();

				ret_val = true;
			}
			catch(Exception err)
			{
				//Log error to log file
				PTMCSession.LogEventToFile(err,m_EntityData.Tables[m_EntityTableName]);

				//Rollback transaction!
				db_obj.TransactionRollBack();

				//Show the error to user
				MessageBox.Show(this,err.Message,PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			//dereference obj!
			db_obj = null;

			return ret_val;
		}

		/// <summary>
		/// Handles every toolbar click; any error that reaches here, including from Close or help,
		/// is shown in a message box.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Untagged items are ignored before the wait cursor is set.
			if (e.Item.Tag == null) 
				return;

			try
			{
				//Set wait cursor
				this.Cursor=Cursors.WaitCursor;

				//Validate
				this.Validate();

				bool do_save=false;
				switch(e.Item.Tag.ToString())
				{
						//Handle the close
					case "1014":
						//Close the form!
						Close();
						break;
					// Tags 1011 and 1012 take the same save-then-close path.
					case "1011":
						//Enable save flag
						do_save=true;
						break;
					case "1012":
						//Enable save flag
						do_save=true;
						break;
					case "1160":
						this.HelpHandle(this.Tag.ToString());
						break;
						
					default:
						// An unmapped tag throws, and the catch below shows the message to the
						// user.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				//Handle the save
				if ( do_save )
				{
					//At form level do validation 
					if ( !this.PerformFormLevelValidation())
						return;

					//Try to save!
					if ( EntityDataSave() )
					{
						//Close the form! On save only close!
						Close();
					}
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Also runs when form-level validation fails and the method returns early, so the
				// cursor is always restored.
				this.Cursor=Cursors.Default;
			}
		}
		#endregion
	}
}

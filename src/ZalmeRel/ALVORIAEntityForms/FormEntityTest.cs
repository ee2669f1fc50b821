/*
 * Edits one PropertyDetail row in a form whose controls carry table.column strings in their Tags.
 * On load, the layout is decorated, a toolbar is built inside UIPanel1, and the row matching
 * m_EntityPKColValue is read into a new DataSet and bound to the controls. Toolbar clicks are
 * dispatched by item Tag: closing, showing help, or validating and then saving inside a
 * transaction, with the form closing once the save succeeds. Errors are shown in a message box
 * rather than escaping the handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using AlteRix.ALVORIAUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;

using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Test form for editing a property detail entity.
	/// </summary>
	public class FormEntityTest : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.CheckEdit checkEdit3;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormEntityTest()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// EntityDataSave uses these two names to find the DataTable and to read the key back
			// from the saved row.
			m_EntityTableName = "PropertyDetail";
			m_EntityPKColName = "PropertyId";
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
			this.label1 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label2 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(292, 273);
			this.panel1.TabIndex = 2;
			this.panel1.Tag = "4006";
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(282, 243);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.checkEdit3);
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(282, 243);
			this.UIPanel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(27, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(206, 19);
			this.label1.TabIndex = 7;
			this.label1.Tag = "PropertyDetail.PropertyName";
			this.label1.Text = "PropertyDetail.PropertyName";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyDetail.PropertyName";
			this.textEdit1.Location = new System.Drawing.Point(25, 48);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(200, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 6;
			this.textEdit1.Tag = "PropertyDetail.PropertyName";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(282, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4006";
			// 
			// checkEdit3
			// 
			this.checkEdit3.Location = new System.Drawing.Point(40, 105);
			this.checkEdit3.Name = "checkEdit3";
			this.checkEdit3.Properties.Caption = "PropertyDetail.Archive";
			this.checkEdit3.Size = new System.Drawing.Size(225, 19);
			this.checkEdit3.StyleController = this.styleControllerCheckBox;
			this.checkEdit3.TabIndex = 8;
			this.checkEdit3.Tag = "PropertyDetail.Archive";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2006, 8, 29, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(32, 178);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 9;
			this.dateEdit1.Tag = "PropertyDetail.ConstructionDate";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(30, 156);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(206, 19);
			this.label2.TabIndex = 10;
			this.label2.Tag = "PropertyDetail.ConstructionDate";
			this.label2.Text = "PropertyDetail.ConstructionDate";
			// 
			// FormEntityTest
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.panel1);
			this.Name = "FormEntityTest";
			this.Tag = "4006";
			this.Text = "4006";
			this.Load += new System.EventHandler(this.FormEntityTest_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormEntityTest_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			CreateToolbar(UIPanel1);
			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			// fills Entity.m_EntityData from the DB
			PTMDBAccess l_DBAccess = new PTMDBAccess();

			System.Data.DataTable l_DataTable = l_DBAccess.TableDataLoad(
				"PropertyDetail", new PTMDBParameterSimple("PropertyId", m_EntityPKColValue), false);

			// Each load replaces any earlier DataSet. EntityDataSave later looks this table up by
			// m_EntityTableName, so the loaded table must carry that name.
			m_EntityData = new System.Data.DataSet();
			m_EntityData.Tables.Add(l_DataTable);
			BindControlsToData();
		}

		private bool EntityDataSave()
		{
			bool l_IsSaved = false;
			PTMDBAccess l_DBAccess = new PTMDBAccess();
			try
			{
				l_DBAccess.TransactionStart();

				// The form is passed along with the table and key column name.
				System.Data.DataTable l_DataTable = l_DBAccess.TableDataSave(
					m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

				// set Entity PK with inserted record's primary key
				m_EntityPKColValue = l_DataTable.Rows[0][m_EntityPKColName].ToString();

				// The commit comes only after the key has been read from the first returned row,
				// so a failure in either step goes to the catch and rolls back.
				l_DBAccess.TransactionCommit();
				l_IsSaved = true;
			}
			catch(Exception e)
			{
				// log the event
				PTMCSession.LogEventToFile(e, m_EntityData.Tables[m_EntityTableName]);
				l_DBAccess.TransactionRollBack();

				// UI reports the problem
				MessageBox.Show(this,
					e.Message,AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			l_DBAccess = null;
			// Returns false after any exception, once it has been logged, rolled back and
			// reported, so the caller leaves the form open.
			return l_IsSaved;
		}

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if(e.Item.Tag == null)
			{
				return;
			}

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Validation of the focused control runs before the switch, so its edit is
				// finished before any save reads the data.
				this.Validate();

				bool l_SaveAndExit = false;
				switch (e.Item.Tag.ToString())
				{
					case "1014":				// Close
						Close();
						break;

					case "1011":				// Save
					case "1012":				// Save & Exit
						l_SaveAndExit = true;
						break;

					case "1160":				// Help
						HelpHandle(this.Tag.ToString());
						break;

					default:
						// Unknown tags throw here and land in the catch below, which shows the
						// message; null tags were already skipped above.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				// form level validations and save & exit/update entity
				if (l_SaveAndExit)
				{
					// A failed form-level check returns without saving; the finally block still
					// resets the cursor.
					if(!PerformFormLevelValidation())
					{
						return;
					}

					if(EntityDataSave())
					{
						Close();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,
					ex.Message,AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
	}
}

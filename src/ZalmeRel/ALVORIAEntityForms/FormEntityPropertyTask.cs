/*
 * A fixed dialog for editing one PropertyTask record: a due date, a priority, a done flag and
 * notes. On Load it lays out the form, builds a toolbar on the inner panel, then loads the record
 * by its key into a DataSet and binds the controls to it. Toolbar clicks either close the form,
 * show help, or validate and save. Saving runs inside a database transaction and closes the form
 * only after a successful commit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using System.Data;
using DevExpress.XtraBars;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormEntityPropertyTask.
	/// </summary>
	public class FormEntityPropertyTask : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private DevExpress.XtraEditors.CheckEdit checkEdit2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region mandatory

		public FormEntityPropertyTask()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The Load handler reads the table and key names assigned just below, so they must be
			// set before the form is shown.
			Load += new System.EventHandler(FormEntityPropertyTask_Load);

			// specific entity settings
			m_EntityTableName = "PropertyTask";
			m_EntityPKColName = "PropertyTaskId";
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
		#endregion mandatory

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
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(346, 303);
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
			this.UIPanel1.Size = new System.Drawing.Size(336, 273);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.checkEdit2);
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(336, 273);
			this.UIPanel2.TabIndex = 0;
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(184, 72);
			this.checkEdit2.Name = "checkEdit2";
			// 
			// checkEdit2.Properties
			// 
			this.checkEdit2.Properties.Caption = "PropertyTask.PropertyTaskIsDone";
			this.checkEdit2.Size = new System.Drawing.Size(130, 19);
			this.checkEdit2.StyleController = this.styleControllerCheckBox;
			this.checkEdit2.TabIndex = 2;
			this.checkEdit2.Tag = "PropertyTask.PropertyTaskIsDone";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(177, 16);
			this.label1.TabIndex = 1;
			this.label1.Tag = "PropertyTask.PropertyTaskPriority";
			this.label1.Text = "PropertyTask.PropertyTaskPriority";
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
			this.spinEditSrc.Size = new System.Drawing.Size(140, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 1;
			this.spinEditSrc.Tag = "PropertyTask.PropertyTaskPriority";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 100);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(104, 16);
			this.label12.TabIndex = 3;
			this.label12.Tag = "PropertyTask.Notes";
			this.label12.Text = "PropertyTask.Notes";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PropertyTask.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 116);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(316, 117);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 3;
			this.memoEdit1.Tag = "PropertyTask.Notes";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(7, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(119, 16);
			this.label4.TabIndex = 0;
			this.label4.Tag = "PropertyTask.DateDue";
			this.label4.Text = "PropertyTask.DateDue";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2006, 9, 2, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 26);
			this.dateEdit1.Name = "dateEdit1";
			// 
			// dateEdit1.Properties
			// 
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(140, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 0;
			this.dateEdit1.Tag = "PropertyTask.DateDue";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(336, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4049";
			// 
			// FormEntityPropertyTask
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(346, 303);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyTask";
			this.Tag = "4007";
			this.Text = "4007";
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
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Layout and toolbar come first, so the controls already exist when the data load binds
		/// them.
		/// </summary>
		private void FormEntityPropertyTask_Load(object sender, System.EventArgs e)
		{
			//decorate
			DecorateLayout();

			// toolbar
			CreateToolbar(UIPanel1);

			// normal load
			EntityDataLoad();
		}

		#region persistence
		void EntityDataLoad()
		{
			PTMDBAccess oDBAccess = new PTMDBAccess();
			// Loads the row whose key column equals m_EntityPKColValue; EntityDataSave later reads
			// its first row.
			DataTable oData = oDBAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName,m_EntityPKColValue), true);

			// Replaces m_EntityData with a fresh DataSet holding only this table, which
			// EntityDataSave finds by m_EntityTableName.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(oData);

			// bind visual controls to datasource
			BindControlsToData();
		}

		/// <summary>
		/// Returns true only after the commit succeeds. On any exception it logs, rolls back, shows
		/// the message and returns false.
		/// </summary>
		bool EntityDataSave()
		{
			// workaround for issue with multiline text box and db persistence, length constraint fails
			memoEdit1.Text = memoEdit1.Text.Replace(Environment.NewLine, " ");

			bool bResult = false;

			// ok button
			PTMDBAccess oDBAccess = new PTMDBAccess();

			try
			{
				// transaction start
				oDBAccess.TransactionStart();

				// dont forget to override form level info
				if (m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"].ToString().Length == 0)
				{
					// Only a blank PropertyId is filled from m_EntityFKColValue. A value already
					// stored in the row is kept.
					m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue; 
				}

				// data persist
				DataTable oDataResult = oDBAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Keeps the key returned by the save, so a later save targets the same row.
				m_EntityPKColValue = oDataResult.Rows[0][m_EntityPKColName].ToString();

				// transaction commit
				oDBAccess.TransactionCommit();

				bResult = true;
			}
			catch(Exception exc)
			{
				PTMCSession.LogEventToFile(exc,m_EntityData.Tables[m_EntityTableName]);
				//transaction cancel
				oDBAccess.TransactionRollBack();
				MessageBox.Show(this,exc.Message,PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			// discard the connection
			oDBAccess = null;

			return bResult;
		}
		#endregion persistence

		#region event handlers
		/// <summary>
		/// Calling Validate first pushes pending editor values into the bound data before any save.
		/// Tag 1014 closes without saving. Tags 1011 and 1012 both validate and save, closing only
		/// if the save succeeds. Tag 1160 opens help for this form's tag. An unknown tag throws and
		/// is reported by the catch below.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e)
		{
			// ignore non-toolbar events
			if (e.Item.Tag==null) return;

			try
			{
				// hourglass
				Cursor = Cursors.WaitCursor;
				// push all edit values
				Validate();

				// execute the action according to the function button pressed
				bool bFormModalEnd = false;
				switch(e.Item.Tag.ToString())
				{
					// close
					case "1014":
						Close();
						break;

					// ok
					case "1011":
						bFormModalEnd = true;
						break;

					// quick ok
					case "1012":
						bFormModalEnd = true;
						break;

					// help
					case "1160":
						HelpHandle(this.Tag.ToString());
						break;

					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				// set dialog results and close ONLY
				if (bFormModalEnd == true)
				{
					// check for mandatory fields (controls included in layout must be checked here)
					if (this.PerformFormLevelValidation()!=true) return;
				
					//persist data
					if (EntityDataSave()) Close();
				}
			}
				// catch unknown exceptions
			catch(Exception exc)
			{
				// The finally block restores the default cursor on every path, including the early
				// return when validation fails.
				MessageBox.Show(this,exc.Message,PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			finally
			{
				// hourglass off
				Cursor = Cursors.Default;
			}
		}
		#endregion
	}
}

/*
 * Edits one TenantInfo row in a fixed dialog, following the same load and save path as the
 * valuation form. Despite its name, UILookUpSelectorContactID is bound to the TypeTenantInfo
 * table. Its Tag maps it to TenantInfo.TenantInfoTypeId, and the memo holds the notes. Saving sets
 * TenantInfoTenantId from the inherited foreign key and runs in a transaction. The form closes
 * only after form validation passes and the save succeeds; there is no date check.
 */
using System;
using System.Data;
using System.Drawing;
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
	/// Summary description for FormEntityTenantOtherInfo.
	/// </summary>
	public class FormEntityTenantOtherInfo : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label3;
		private AlteRix.PTMUI.UILookUpSelectorEx	UILookUpSelectorContactID;
		private System.Windows.Forms.Label label16;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.ComponentModel.Container components = null;

		public FormEntityTenantOtherInfo()
		{
			InitializeComponent();
			// EntityDataLoad and EntityDataSave both read these names. They are set before Load
			// runs.
			m_EntityTableName = "TenantInfo";
			m_EntityPKColName = "TenantInfoId";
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
			this.label3 = new System.Windows.Forms.Label();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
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
			this.panel1.TabIndex = 9;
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
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.UILookUpSelectorContactID);
			this.UIPanel2.Controls.Add(this.label16);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 265);
			this.UIPanel2.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(145, 16);
			this.label3.TabIndex = 3;
			this.label3.Tag = "TenantInfo.TenantInfoNotes";
			this.label3.Text = "TenantInfo.TenantInfoNotes";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(10, 27);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(220, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 2;
			this.UILookUpSelectorContactID.Tag = "TenantInfo.TenantInfoTypeId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 10);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(150, 16);
			this.label16.TabIndex = 1;
			this.label16.Tag = "TenantInfo.TenantInfoTypeId";
			this.label16.Text = "TenantInfo.TenantInfoTypeId";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "TenantInfo.TenantInfoNotes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 68);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(220, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 4;
			this.memoEdit1.Tag = "TenantInfo.TenantInfoNotes";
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
			this.UICaption1.Tag = "4023";
			// 
			// FormEntityTenantOtherInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityTenantOtherInfo";
			this.Tag = "4023";
			this.Text = "4023";
			this.Load += new System.EventHandler(this.FormEntityTenantOtherInfo_Load);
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
			this.ResumeLayout(false);

		}
		#endregion

		#region -- Form Load ---

		private void FormEntityTenantOtherInfo_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			CreateToolbar(UIPanel1);
			UILookUpSelectorContactID.EntityCanEditEntries = true;
			// The lookup is keyed and valued by TypeTenantInfoId and displayed by
			// TypeTenantInfoName. Both trailing arguments are null.
			UILookUpSelectorContactID.BindLookUpToDataTable("TypeTenantInfo",
															"TypeTenantInfoId",
															"TypeTenantInfoId",
															"TypeTenantInfoName",
															null,
															null);

			// Binding the lookup first gives it its source before the controls are bound to the
			// loaded row.
			EntityDataLoad();
		}

		/// <summary>
		/// Loads the required data from DB
		/// </summary>
		private void EntityDataLoad()
		{
			PTMDBAccess db = new PTMDBAccess();
			// Loads the TenantInfo rows whose TenantInfoId equals the inherited
			// m_EntityPKColValue.
			DataTable dt = db.TableDataLoad(	m_EntityTableName, 
												new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), 
												true);
			
			// A new DataSet replaces any earlier one on reload.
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
				m_EntityData.Tables[m_EntityTableName].Rows[0]["TenantInfoTenantId"] = m_EntityFKColValue;
				DataTable dt = db.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// Takes the saved key from the result's first row, so a new record gets its
				// generated key.
				m_EntityPKColValue = dt.Rows[0][m_EntityPKColName].ToString();

				db.TransactionCommit();
				rc = true;
			}
			catch (Exception ex)
			{
				// Returning false after the rollback leaves the dialog open.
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
			if (null == e.Item.Tag)
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Commits the focused editor's pending value into the row before saving.
				this.Validate();
				
				bool	bSaveClose = false;
				switch (e.Item.Tag.ToString())
				{
					case "1014":			// Close
						this.Close();
						break;
					// Save and SaveClose behave alike: both save and then close on success.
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
						// An unrecognised tag throws, and the catch below shows its message.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if (bSaveClose)
				{
					// A failed form-level validation returns before anything is written.
					if (!PerformFormLevelValidation()) return;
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
				// Runs on every exit path, including the early return.
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

	}
}

/*
 * Edits the advertisement fields of one PropertyDetail row: a letting-agent contact lookup, a
 * headline box and a description memo, each tagged with a "Table.Column" string. The constructor
 * sets the table and key-column names that the base-class fields hold. EntityDataLoad fetches the
 * row by key into a new DataSet and binds the controls to it. EntityDataSave validates the form,
 * then writes the table back inside a transaction.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityPropertyAdvertisement : AlteRix.ALVORIAEntity.UCEntityBase
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox groupBox2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.ComponentModel.Container components = null;

		public UCEntityPropertyAdvertisement()
		{
			// This call is required by the Windows.Forms Designer.			
			InitializeComponent();

			// EntityDataLoad and EntityDataSave both read these two fields, so they must be set
			// before either runs.
			m_EntityTableName = "PropertyDetail";
			m_EntityPKColName = "PropertyId";
		}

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

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
			this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.styleControllerButton.Appearance.Options.UseBackColor = true;
			this.styleControllerButton.Appearance.Options.UseBorderColor = true;
			this.styleControllerButton.Appearance.Options.UseFont = true;
			// 
			// styleControllerCheckBox
			// 
			this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
			// 
			// styleControllerInputText
			// 
			this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.Options.UseBackColor = true;
			this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputNumber
			// 
			this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumber.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputTextRO
			// 
			this.styleControllerInputTextRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputTextRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseForeColor = true;
			// 
			// styleControllerInputNumberRO
			// 
			this.styleControllerInputNumberRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputNumberRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseForeColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.UILookUpSelectorContactID);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Location = new System.Drawing.Point(7, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(418, 73);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Letting Agent Name ";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(11, 39);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(339, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 0;
			this.UILookUpSelectorContactID.Tag = "PropertyDetail.AdvertisementContactId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(8, 22);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(112, 13);
			this.label16.TabIndex = 45;
			this.label16.Tag = "Contact.ContactName";
			this.label16.Text = "Contact.ContactName";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textEdit1);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.memoEdit1);
			this.groupBox2.Location = new System.Drawing.Point(7, 100);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(418, 216);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Advertisement Details";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyDetail.AdvertisementHead";
			this.textEdit1.Location = new System.Drawing.Point(11, 45);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.textEdit1.Size = new System.Drawing.Size(339, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 1;
			this.textEdit1.Tag = "PropertyDetail.AdvertisementHead";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(8, 76);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(168, 13);
			this.label12.TabIndex = 2;
			this.label12.Tag = "PropertyDetail.AdvertisementDesc";
			this.label12.Text = "PropertyDetail.AdvertisementDesc";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(169, 13);
			this.label2.TabIndex = 1;
			this.label2.Tag = "PropertyDetail.AdvertisementHead";
			this.label2.Text = "PropertyDetail.AdvertisementHead";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PropertyDetail.AdvertisementDesc";
			this.memoEdit1.Location = new System.Drawing.Point(11, 93);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.memoEdit1.Size = new System.Drawing.Size(339, 109);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 2;
			this.memoEdit1.Tag = "PropertyDetail.AdvertisementDesc";
			// 
			// UCEntityPropertyAdvertisement
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "UCEntityPropertyAdvertisement";
			this.Size = new System.Drawing.Size(500, 400);
			this.Load += new System.EventHandler(this.UCEntityPropertyAdvertisement_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		private void UCEntityPropertyAdvertisement_Load(object sender, System.EventArgs e)
		{
		}

		public override bool EntityDataSave()
		{
			bool success = false;
			// If validation fails, the method returns false before any database access object or
			// transaction is created.
			if (!PerformFormLevelValidation())	return success;

			PTMDBAccess DBA = new PTMDBAccess();
			try
			{
				DBA.TransactionStart();			
				DataTable DTSaved = DBA.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				DBA.TransactionCommit();
				
				// Keeps the key from the first row of the table the save returned, so later calls
				// use that value.
				m_EntityPKColValue = DTSaved.Rows[0][m_EntityPKColName].ToString();
				success = true;
			}
			catch(Exception x)
			{
				// On any failure, the error is logged with the table, the transaction is rolled
				// back and a message is shown, and false is returned.
				PTMCSession.LogEventToFile(x, m_EntityData.Tables[m_EntityTableName]);
				DBA.TransactionRollBack();
				MessageBox.Show(this, x.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}				
			return success;
		}

		public override bool EntityDataDelete()
		{
			return true;
		}
		
		public override void EntityDataLoad(string primaryKeyValue)
		{
			m_EntityPKColValue = primaryKeyValue;
			PTMDBAccess DBA = new PTMDBAccess();
			DataTable DT = DBA.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			
			// Each load replaces the whole DataSet with one holding only this table, so binding
			// has to be redone after it.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(DT);
			
			this.BindControlsToData();
		}


		public override void DecorateLayout()
		{
			base.DecorateLayout ();	
			UILookUpSelectorContactID.EntityCanEditEntries = true;
			// The lookup draws on the Contact table keyed by ContactId and shows ContactName, with
			// FName, LName and Tel passed as a further column list.
			UILookUpSelectorContactID.BindLookUpToDataTable("Contact", "ContactId", "ContactId", "ContactName", null,new ArrayList(new string[]{"FName", "LName", "Tel"}));
		}

	}
}

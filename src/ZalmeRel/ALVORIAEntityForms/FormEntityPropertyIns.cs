/*
 * A fixed dialog that edits one PropertyInsurance row. Its Tag strings name the Table.Column each
 * label or editor belongs to. On Load it builds the toolbar, binds the insurance-type and contact
 * lookups, sets spin ranges, then loads the row by primary key into m_EntityData and binds the
 * controls to it. The early-warning checkbox switches the weeks editor between editable and
 * read-only and resets its value. Toolbar clicks are dispatched on the item Tag, and the save tags
 * validate the form, save inside a transaction and close the form only on success.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Management;

using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms
{

	#region  class FormEntityPropertyIns 

	public class FormEntityPropertyIns : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label3;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox1;
		private DevExpress.XtraEditors.CheckEdit checkEdit3;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private UILookUpSelector UILookUpSelectorInsType;
		private UILookUpSelectorEx UILookUpSelectorCont;

		private System.ComponentModel.Container components = null;

		public FormEntityPropertyIns()
		{
			InitializeComponent();
			// EntityDataLoad, EntityDataSave and EventHandlerCheckBox index the DataSet table and
			// key column by these names, so they must be set before Load runs.
			m_EntityTableName = "PropertyInsurance";
			m_EntityPKColName = "PInsId";
		}		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.UILookUpSelectorInsType = new AlteRix.PTMUI.UILookUpSelector();
			this.UILookUpSelectorCont = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label4 = new System.Windows.Forms.Label();
			this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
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
			this.UIGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = ((int)(5));
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(379, 275);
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
			this.UIPanel1.Size = new System.Drawing.Size(369, 245);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.UILookUpSelectorInsType);
			this.UIPanel2.Controls.Add(this.UILookUpSelectorCont);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.UIGroupBox1);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.label13);
			this.UIPanel2.Controls.Add(this.label7);
			this.UIPanel2.Controls.Add(this.spinEdit3);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.checkEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(369, 245);
			this.UIPanel2.TabIndex = 0;
			// 
			// UILookUpSelectorInsType
			// 
			this.UILookUpSelectorInsType.EditValue = null;
			this.UILookUpSelectorInsType.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorInsType.Location = new System.Drawing.Point(10, 26);
			this.UILookUpSelectorInsType.Name = "UILookUpSelectorInsType";
			this.UILookUpSelectorInsType.Size = new System.Drawing.Size(140, 21);
			this.UILookUpSelectorInsType.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorInsType.TabIndex = 2;
			this.UILookUpSelectorInsType.Tag = "PropertyInsurance.PInsInsuranceTypeId";
			// 
			// UILookUpSelectorCont
			// 
			this.UILookUpSelectorCont.EditValue = null;
			this.UILookUpSelectorCont.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorCont.Location = new System.Drawing.Point(159, 26);
			this.UILookUpSelectorCont.Name = "UILookUpSelectorCont";
			this.UILookUpSelectorCont.Size = new System.Drawing.Size(200, 21);
			this.UILookUpSelectorCont.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorCont.TabIndex = 4;
			this.UILookUpSelectorCont.Tag = "PropertyInsurance.PInsContactId";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(83, 16);
			this.label4.TabIndex = 5;
			this.label4.Tag = "PropertyInsurance.PInsExpireDate";
			this.label4.Text = "PInsExpireDate";
			// 
			// UIGroupBox1
			// 
			this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox1.Controls.Add(this.label1);
			this.UIGroupBox1.Controls.Add(this.spinEdit1);
			this.UIGroupBox1.Controls.Add(this.checkEdit3);
			this.UIGroupBox1.Location = new System.Drawing.Point(151, 100);
			this.UIGroupBox1.Name = "UIGroupBox1";
			this.UIGroupBox1.Size = new System.Drawing.Size(130, 100);
			this.UIGroupBox1.TabIndex = 12;
			this.UIGroupBox1.Tag = "1061";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 16);
			this.label1.TabIndex = 14;
			this.label1.Tag = "PropertyInsurance.PInsEarlyWarningWeeks";
			this.label1.Text = "PInsEarlyWarningWeeks";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = 0;
			this.spinEdit1.Location = new System.Drawing.Point(8, 71);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.NullText = "0";
			this.spinEdit1.Size = new System.Drawing.Size(90, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 15;
			this.spinEdit1.Tag = "PropertyInsurance.PInsEarlyWarningWeeks";
			// 
			// checkEdit3
			// 
			this.checkEdit3.Location = new System.Drawing.Point(5, 20);
			this.checkEdit3.Name = "checkEdit3";
			this.checkEdit3.Properties.Caption = "PInsEarlyWarning";
			this.checkEdit3.Size = new System.Drawing.Size(106, 19);
			this.checkEdit3.StyleController = this.styleControllerCheckBox;
			this.checkEdit3.TabIndex = 13;
			this.checkEdit3.Tag = "PropertyInsurance.PInsEarlyWarning";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(139, 16);
			this.label3.TabIndex = 1;
			this.label3.Tag = "InsuranceType.Description";
			this.label3.Text = "InsuranceType.Description";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(156, 10);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(116, 16);
			this.label13.TabIndex = 3;
			this.label13.Tag = "Contact.ContactName";
			this.label13.Text = "Contact.ContactName";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(7, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(68, 16);
			this.label7.TabIndex = 9;
			this.label7.Tag = "PropertyInsurance.PInsInsuredAmmount";
			this.label7.Text = "InsAmmount";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = 0;
			this.spinEdit3.Location = new System.Drawing.Point(10, 116);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.AutoHeight = false;
			this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.NullText = "0";
			this.spinEdit3.Size = new System.Drawing.Size(90, 21);
			this.spinEdit3.StyleController = this.styleControllerInputNumber;
			this.spinEdit3.TabIndex = 10;
			this.spinEdit3.Tag = "PropertyInsurance.PInsInsuredAmmount";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(156, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 16);
			this.label2.TabIndex = 7;
			this.label2.Tag = "PropertyInsurance.PInsReference";
			this.label2.Text = "PInsReference";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyInsurance.PInsReference";
			this.textEdit1.Location = new System.Drawing.Point(159, 71);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(200, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 8;
			this.textEdit1.Tag = "PropertyInsurance.PInsReference";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2005, 8, 22, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 71);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(140, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 6;
			this.dateEdit1.Tag = "PropertyInsurance.PInsExpireDate";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(8, 152);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "PInsPrint";
			this.checkEdit1.Size = new System.Drawing.Size(85, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 11;
			this.checkEdit1.Tag = "PropertyInsurance.PInsPrint";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(369, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4004";
			// 
			// FormEntityPropertyIns
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(379, 275);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyIns";
			this.Tag = "4004";
			this.Text = "4004";
			this.Load += new System.EventHandler(this.FormEntityPropertyIns_Load);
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
			this.UIGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/******************** Form Events Handling ***************************/
		private void FormEntityPropertyIns_Load(object sender, System.EventArgs e)
		{	
			DecorateLayout();
			
			UILookUpSelectorInsType.EntityCanEditEntries =true;
			UILookUpSelectorCont.EntityCanEditEntries =true;

			//Toolbar Button Handling
			this.CreateToolbar(UIPanel1);
			//+++++++++++++++++++++++++++++++++

			// Bind Lookup controls to its data tables
			this.UILookUpSelectorInsType.BindLookUpToDataTable("InsuranceType", "InsuranceTypeId", "InsuranceTypeId", "Description", null, null);
			// Only the contact selector gets extra columns (FName, LName, Tel); the insurance-type
			// selector passes null there.
			this.UILookUpSelectorCont.BindLookUpToDataTable("Contact",	"ContactId","ContactId","ContactName" , null , new ArrayList(new String[]{"FName","LName","Tel"}));
			//+++++++++++++++++++++++++++++++++
			//Spin Edits max and min values
			SpinMaxMinValue(this.spinEdit3, (Decimal) (-999999999), (Decimal) 999999999,true);
			//+++++++++++++++++++++++++++++++++

			//Load entity data
			EntityDataLoad();
			//+++++++++++++++++++++++++++++++++

			this.SpinMaxMinValue(this.spinEdit1, (decimal) 0, (decimal) 10, false);
			// Subscribing only after EntityDataLoad means m_EntityData already exists when the
			// handler reads its table.
			this.checkEdit3.EditValueChanged  +=new EventHandler(this.EventHandlerCheckBox);
			// Copies the date editor's background so the contact lookup matches the other inputs.
			this.UILookUpSelectorCont.LookUpEditControl.Properties.Appearance.BackColor = this.dateEdit1.Properties.Appearance.BackColor;
			this.UILookUpSelectorCont.LookUpEditControl.Properties.Appearance.Options.UseBackColor = true;
		}
		private void EntityDataLoad()
		{				
			PTMDBAccess dbObj = new PTMDBAccess();

			// Selects rows whose key column equals m_EntityPKColValue; the steps below read
			// Rows[0], so they rely on at least one row coming back.
			DataTable data = dbObj.TableDataLoad(m_EntityTableName,new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(data);

			//Bind UI controls to each column in the entity data table
			this.BindControlsToData();

			// PInsEarlyWarning
			Boolean isInounance = (Boolean) m_EntityData.Tables[m_EntityTableName].Rows[0]["PInsEarlyWarning"];
			// With early warning off, the weeks editor is read-only and shows 0.
			this.SetControlAsReadOnly(this.spinEdit1, !(isInounance), false);
			if (!isInounance)
			{
				this.spinEdit1.EditValue = 0;
			}
		}
		private Boolean EntityDataSave()
		{
			Boolean bRetVal=false;
			PTMDBAccess dbObj = new PTMDBAccess();
			
			try
			{
				dbObj.TransactionStart();
				//somefields in the PropertyInsurance table must be filled for every inserts
				if(m_EntityData.Tables[m_EntityTableName].Rows[0]["PInsPropertyDetailId"].ToString().Length == 0)
				{
					m_EntityData.Tables[m_EntityTableName].Rows[0]["PInsPropertyDetailId"] = m_EntityFKColValue;
				}
				DataTable rowSaved = dbObj.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);	
				// Keeps the key returned by the save, so an inserted row's new id becomes the
				// form's current key.
				m_EntityPKColValue = rowSaved.Rows[0][m_EntityPKColName].ToString();
				dbObj.TransactionCommit();
				bRetVal = true;
			}
			catch(Exception error)
			{
				// On any failure the row is logged, the transaction rolled back and the error
				// shown; bRetVal stays false, so the caller leaves the form open.
				PTMCSession.LogEventToFile(error, m_EntityData.Tables[m_EntityTableName]);
				dbObj.TransactionRollBack();  	
				
				MessageBox.Show(this, error.Message, PTMGUIDecorator.Instance.GetApplicationTitle,  MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			dbObj = null;

			return bRetVal;
		}

		/******************** Toolbar Events Handling ***************************/
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toolbar items without a Tag are ignored.
			if (e.Item.Tag == null) return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
			
				// Validate ends any edit still in progress so its value reaches the row before
				// saving.
				this.Validate();// finish edition of any control

				// by default we do nothing
				Boolean bSaveData = false;
				// 1014 closes, 1011 and 1012 both save, and 1160 opens help; any other tag throws
				// and is shown by the catch below.
				switch (e.Item.Tag.ToString())
				{
					//Exit Button clicked
					case "1014":
						this.Close();
						break;
					//Operations Button cliked
					case "1011":
						bSaveData = true;
						break;
					//New Button cliked
					case "1012":
						bSaveData = true;
						break;
					//Help Button cliked
					case "1160":
						this.HelpHandle(this.Tag.ToString());
						break;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
				if (bSaveData)
				{		
					// Nothing is saved if form-level validation fails, and the form closes only
					// when EntityDataSave returns true.
					if (!this.PerformFormLevelValidation())	return;
					if (EntityDataSave())Close();
				}
			}
			catch (Exception error)
			{
				MessageBox.Show(this, error.Message, PTMGUIDecorator.Instance.GetApplicationTitle,  MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{				
				this.Cursor = Cursors.Default;
			}
		}
		/************************************************************/

		private void EventHandlerCheckBox(Object sender, System.EventArgs e)
		{
			if (m_EntityData.Tables[m_EntityTableName].Rows.Count > 0 && m_EntityData.Tables[m_EntityTableName].Rows[0]["PInsId"].ToString().Equals(""))
			{
				this.spinEdit1.EditValue = 4;
			}
			// Checked makes the weeks editor editable and sets it to 4; unchecked makes it
			// read-only and sets it to 0. Each toggle therefore replaces whatever value the user
			// had entered.
			Boolean ena = this.checkEdit3.Checked  ;
			this.label1.Enabled = ena;
			this.SetControlAsReadOnly(this.spinEdit1, !(ena), false);
			if (ena)
			{
				this.spinEdit1.EditValue = 4;
			}
			else
			{
				this.spinEdit1.EditValue = 0;				
			}
		}
	}

	#endregion
}

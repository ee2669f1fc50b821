/*
 * A fixed dialog that edits one PropertyUtility row through a utility type lookup, a contact
 * lookup, a reference text box and a print check box, each linked to a column by its Tag string.
 * On Load it decorates the layout, builds the toolbar and fills both lookups before EntityDataLoad
 * reads the row by primary key into a new DataSet and binds the controls. Toolbar clicks first
 * validate, then close the form, save it or open help. A save writes the parent key into the row,
 * saves it inside a transaction and keeps the key returned by the database.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.Utils;

using AlteRix;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormEntityPropertyUtil.
	/// </summary>
	public class FormEntityPropertyUtil : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label13;
		private DevExpress.XtraEditors.CheckEdit checkEdit3;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelectorUtilType;
		private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorCont;
		private System.ComponentModel.Container components = null;


		#region Ctors and Dtors

		public FormEntityPropertyUtil()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Entity related info
			//
			m_EntityTableName  = "PropertyUtility";
			// These names drive both EntityDataLoad and EntityDataSave. The key value itself is
			// read from m_EntityPKColValue, which this class only assigns after a successful save.
			m_EntityPKColName  = "PUtilId";			
		}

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

		#endregion
		//***********************************************************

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
			this.UILookUpSelectorUtilType = new AlteRix.PTMUI.UILookUpSelector();
			this.UILookUpSelectorCont = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(379, 275);
			this.panel1.TabIndex = 1;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb((System.Byte)(153), (System.Byte)(153), (System.Byte)(153));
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
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb((System.Byte)(153), (System.Byte)(153), (System.Byte)(153));
			this.UIPanel2.Controls.Add(this.UILookUpSelectorUtilType);
			this.UIPanel2.Controls.Add(this.UILookUpSelectorCont);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.checkEdit3);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.label13);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(369, 245);
			this.UIPanel2.TabIndex = 0;
			// 
			// UILookUpSelectorUtilType
			// 
			this.UILookUpSelectorUtilType.EditValue = null;
			this.UILookUpSelectorUtilType.Location = new System.Drawing.Point(10, 26);
			this.UILookUpSelectorUtilType.Name = "UILookUpSelectorUtilType";
			this.UILookUpSelectorUtilType.Size = new System.Drawing.Size(140, 21);
			this.UILookUpSelectorUtilType.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorUtilType.TabIndex = 2;
			this.UILookUpSelectorUtilType.Tag = "PropertyUtility.PUtilUtilityTypeId";
			// 
			// UILookUpSelectorCont
			// 
			this.UILookUpSelectorCont.EditValue = null;
			this.UILookUpSelectorCont.Location = new System.Drawing.Point(10, 71);
			this.UILookUpSelectorCont.Name = "UILookUpSelectorCont";
			this.UILookUpSelectorCont.Size = new System.Drawing.Size(200, 21);
			this.UILookUpSelectorCont.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorCont.TabIndex = 4;
			this.UILookUpSelectorCont.Tag = "PropertyUtility.PUtilContactId";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyUtility.PUtilReference";
			this.textEdit1.Location = new System.Drawing.Point(10, 116);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(200, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 6;
			this.textEdit1.Tag = "PropertyUtility.PUtilReference";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(154, 16);
			this.label2.TabIndex = 5;
			this.label2.Tag = "PropertyUtility.PUtilReference";
			this.label2.Text = "PropertyUtility.PUtilReference";
			// 
			// checkEdit3
			// 
			this.checkEdit3.Location = new System.Drawing.Point(7, 156);
			this.checkEdit3.Name = "checkEdit3";
			// 
			// checkEdit3.Properties
			// 
			this.checkEdit3.Properties.Caption = "PdUtilPrint";
			this.checkEdit3.Size = new System.Drawing.Size(81, 19);
			this.checkEdit3.StyleController = this.styleControllerCheckBox;
			this.checkEdit3.TabIndex = 7;
			this.checkEdit3.Tag = "PropertyUtility.PUtilPrint";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(229, 16);
			this.label3.TabIndex = 1;
			this.label3.Tag = "TypePropertyUtility.TypePropertyUtilityName";
			this.label3.Text = "TypePropertyUtility.TypePropertyUtilityName";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(7, 55);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(116, 16);
			this.label13.TabIndex = 3;
			this.label13.Tag = "Contact.ContactName";
			this.label13.Text = "Contact.ContactName";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(369, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4006";
			// 
			// FormEntityPropertyUtil
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(379, 275);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyUtil";
			this.Tag = "4006";
			this.Text = "4006";
			this.Load += new System.EventHandler(this.FormEntityPropertyUtil_Load);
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
			this.ResumeLayout(false);

		}
		#endregion
		//***********************************************************

		#region Form/Entity Related

		/// <summary>
		/// StartUp
		/// </summary>
		private void FormEntityPropertyUtil_Load(object sender, System.EventArgs e)
		{
			//
			// Decorate the layout.
			// DONT REMOVE!!!
			//
			DecorateLayout();
		
			//
			// Set all lookup-drilldow(s) to be 'enable manual entry end editing'
			//
			UILookUpSelectorUtilType.EntityCanEditEntries = true;
			UILookUpSelectorCont.EntityCanEditEntries     = true;
			
			//
			// Create the form ToolBar
			//
			CreateToolbar((System.Windows.Forms.ContainerControl)UIPanel1);

			//
			// Bind Lookup-DrillDowns
			// CALLED BEFORE EntityDataLoad() !!!
			// DBLookUp Refresh
			//
			UILookUpSelectorUtilType.EntityCanEditEntries = true;
			UILookUpSelectorUtilType.BindLookUpToDataTable("TypePropertyUtility", "TypePropertyUtilityId", "TypePropertyUtilityId", "TypePropertyUtilityName", null, null);
			// The contact lookup also passes three extra column names, where the type lookup
			// passes null.
			UILookUpSelectorCont.BindLookUpToDataTable("Contact", "ContactId", "ContactId", "ContactName", null, new ArrayList(new string[]{"FName", "LName", "Tel"}));
			
			//
			// Load entity content
			//
			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			//
			// NAMING CONVENTION: THE DATABASE TABLE NAME = THE ENTITY NAME = THE DTD NAME = THE ENTITY FORM NAME
			//
			PTMDBAccess pDBAccess = new PTMDBAccess();
			// The loaded table becomes the only table of the new DataSet. EntityDataSave later
			// finds it by m_EntityTableName, so the table must carry that name.
			DataTable pTable      = pDBAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			//
			// Don't forget to initialize the entity main dataset!!!
			//
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(pTable);
			//
			// Bind Object(s) to DataSources(s) 
			//
			BindControlsToData();
		}

		private bool EntityDataSave()
		{
			bool success = false;
			PTMDBAccess pDBAccess = new PTMDBAccess();
			try
			{
				pDBAccess.TransactionStart();
				// This assumes the table holds at least one row. On an empty table the indexer
				// throws, and the catch below rolls back and shows the message.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PUtilPropertyDetailId"]      = m_EntityFKColValue;

				DataTable pSavedDataTable = pDBAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// The key is kept as a string taken from the table that TableDataSave returns, not
				// from the edited one.
				m_EntityPKColValue = pSavedDataTable.Rows[0][m_EntityPKColName].ToString();

				pDBAccess.TransactionCommit();
				success = true;
			}
			catch (Exception pEx)
			{
				// The error is logged with the row data before the rollback. success stays false,
				// so the caller leaves the form open.
				PTMCSession.LogEventToFile(pEx, m_EntityData.Tables[m_EntityTableName]);
				pDBAccess.TransactionRollBack();
				//
				// Show the default error(s) to the user
				//
				MessageBox.Show((Form)this, pEx.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			pDBAccess = null;
			return success;
		}

		#endregion
		//***********************************************************

		#region Event Handling

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			//
			// Small bug fix here in case the framework invokes an event with no item / tag to it
			//
			if (e.Item.Tag == null){return;}
			//
			// When the any action on the toolbar is selected 
			// do a global focus change for proper validations
			//
			try
			{
				// Every exit, including the early return on failed validation, resets the cursor
				// in the finally block.
				this.Cursor = Cursors.WaitCursor;
				//===============
				this.Validate();
				//
				switch(e.Item.Tag.ToString())
				{
					case "1014": //	Close
						//====
						this.Close();
						break;
					// Both tags take the same path: validate, save, and close only if the save
					// succeeds.
					case "1011": //	Save and Add New
					case "1012": //	Save and Close
						//====
						if (PerformFormLevelValidation() == false)
						{
							return;
						}
						else
						{
							//	Save the data, on success close the form
							if (EntityDataSave())
							{
								this.Close();
							}
						}
						break;
					case "1160":	//	Help
						// Help is keyed by the form's Tag, the same value the caption uses.
						HelpHandle(this.Tag.ToString());
						break;
					default:
						// An unknown tag throws here; the catch below turns it into a message box
						// rather than letting it escape the handler.
						throw (new Exception("What tag??? Did you changed a tag in the layout without looking here?")); 
				}
			}
			catch (Exception pException)
			{
				MessageBox.Show((Form)this, pException.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion
		//***********************************************************

	}
}

/*
 * Base form for editing one entity stored in a DataSet, which derived forms fill and then drive
 * through these helpers. DecorateLayout walks the control tree once and collects the tagged
 * controls into two shared lists: one to style and one to bind. BindControlsToData then binds that
 * second list to m_EntityData and watches binding Parse events to keep a single modified flag.
 * Because the lists are only filled by DecorateLayout, binding and form-level validation must run
 * after it. The remaining helpers show resource-based message boxes for validation, confirmation
 * and delete, where a delete saves inside one database transaction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUI;


namespace AlteRix.ALVORIAEntity
{
	public class FormBaseEntity : AlteRix.ALVORIAEntity.FormBase
	{
		protected System.Data.DataSet m_EntityData = new DataSet();
		protected string m_EntityFKColValue = "";
		/// <summary>
		/// Editable subset of m_controlsDecorated: DevExpress editors and lookup selectors, but not
		/// buttons or captions.
		/// </summary>
		private ArrayList m_controlsDataBound = new ArrayList();
		private ArrayList m_controlsDecorated = new ArrayList();
		private ToolTip m_toolTip = new ToolTip();
		/// <summary>
		/// Set by DataSrc_Parse and cleared by BindControlsToData or when the user agrees to
		/// continue in ConfirmContinueOperationDespiteModificationsTODO.
		/// </summary>
		private bool  m_IsDataModified = false; 

		// <summary>
		// Required designer variable.
		// </summary>
		private System.ComponentModel.Container components = null;

		public FormBaseEntity()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// One ToolTip instance is handed to the decorator for every decorated control, so this
			// 10 ms delay applies to all of them.
			m_toolTip.InitialDelay = 10;
		}


		// <summary>
		// Clean up any resources being used.
		// </summary>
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
		// <summary>
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaseEntity));
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.SuspendLayout();
            // 
            // styleControllerButton
            // 
            this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
            this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
            this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.styleControllerButton.Appearance.Options.UseBackColor = true;
            this.styleControllerButton.Appearance.Options.UseBorderColor = true;
            this.styleControllerButton.Appearance.Options.UseFont = true;
            // 
            // styleControllerCheckBox
            // 
            this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
            this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;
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
            // FormBaseEntity
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBaseEntity";
            this.Text = "FormBaseSimpleContainer";
            this.Load += new System.EventHandler(this.FormBaseSimpleContainer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void FormBaseSimpleContainer_Load(object sender, System.EventArgs e)
		{
			// The Closing handler is attached at Load time, so it is only in effect for forms that
			// have actually loaded.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormBase_Closing);
		}

		////////////////////////////////////////////////////////////////////
		// Protecteds
		////////////////////////////////////////////////////////////////////
		protected void DecorateLayout()
		{
			if (this.DesignMode)  return;
			this.SuspendLayout();

			// Requires at least one child control, because Controls[0] is indexed directly.
			this.Controls[0].Visible = false;      // To get rid of visible swiches - looks better. 
			// The lists are never cleared, so a second call appends the same controls again.
			CacheCotnrols(this);
			PTMGUIDecorator.Instance.DecorateForm(this.m_controlsDecorated, this.m_toolTip, this);
			this.Controls[0].Visible = true;

			this.ResumeLayout();
		}

		protected void BindControlsToData()
		{
			PTMCBinder BDataBinder = new PTMCBinder();
			// Only controls gathered by CacheCotnrols are bound, so an empty list binds nothing if
			// DecorateLayout has not run.
			BDataBinder.BindControlsToData(m_controlsDataBound, m_EntityData);
			BDataBinder = null;
			HookControlsDataChangeEvent(this);                        
			// The flag is reset after hooking, so values pushed during the initial binding do not
			// count as user edits.
			m_IsDataModified = false;
		}

		protected bool EntityDataDelete(System.Data.DataTable dataTable, 
			string pkColumnName)
		{
			bool  bResult = false;

            // An empty table returns false without opening a database connection.
            if (dataTable.Rows.Count == 0)
            {
                return bResult;
            }

            // Iterates backwards because Delete on a row in the Added state removes it from the
            // collection, which would shift later indices in a forward loop.
            for (int i = dataTable.Rows.Count - 1; i >= 0; i--) { dataTable.Rows[i].Delete(); }
            
            PTMDBAccess oDBAccess = new PTMDBAccess();            
            try
            {
                oDBAccess.TransactionStart();
                oDBAccess.TableDataSave(dataTable, pkColumnName, this);
                oDBAccess.TransactionCommit();
                bResult = true;
            }
            catch (Exception e)
            {
                // On failure the error is logged with the table, the transaction is rolled back
                // and the user sees the message, and the method returns false.
                PTMCSession.LogEventToFile(e, dataTable);
                oDBAccess.TransactionRollBack();
                MessageBox.Show(this, e.Message, PTMGUIDecorator.Instance.GetApplicationTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

			return bResult;
		}

		////////////////////////////////////////////////////////////////////
		// Privates
		////////////////////////////////////////////////////////////////////
		private void HookControlsDataChangeEvent(Control ctrlMain)
		{
			for (int j = 0; j < this.m_controlsDataBound.Count; j++)
			{
				Control ctrlBindings = this.m_controlsDataBound[j] as Control;
				// Only the first binding of each control is watched. Parse fires when a control's
				// value is written back to the data source.
				if (ctrlBindings.DataBindings.Count > 0) ctrlBindings.DataBindings[0].Parse += 
									 DataSrc_Parse;
			}
		}
		
		private void DataSrc_Parse(object sender,  ConvertEventArgs e)
		{
			Binding dataSrc = sender as Binding;
			// Lookup selectors raise Parse even without a real change, so they only mark the form
			// modified when they report EntityIsCurrentDataChanged. Any other control marks it on
			// every Parse.
			if (dataSrc.Control is UILookUpSelector)
			{
				if ((dataSrc.Control as UILookUpSelector).EntityIsCurrentDataChanged) m_IsDataModified = true;
				return;
			}

			if (dataSrc.Control is UILookUpSelectorEx)
			{
				if ((dataSrc.Control as UILookUpSelectorEx).EntityIsCurrentDataChanged) m_IsDataModified = true;
				return;
			}

			m_IsDataModified = true;
		}

		////////////////////////////////////////////////////////////////////
		//  Properties
		////////////////////////////////////////////////////////////////////
		[Description("The Primary Key Column Value."), DefaultValue("")]
		public string EntityPrimaryKeyValue
		{
			// The empty default is what TestForExistingRecord treats as having no record.
			get { return m_EntityPKColValue; }
			set { m_EntityPKColValue = value; }
		}

		[Description("The Foreign Key Column Value."), DefaultValue("")]
		public string EntityForeignKeyValue
		{
			get { return m_EntityFKColValue; }
			set { m_EntityFKColValue = value; }
		}

		[Description("The Table name the current UI is going to manage."), DefaultValue("")]
		public string EntityTableName
		{
			get { return m_EntityTableName; }
			set { m_EntityTableName = value; }
		}

		protected bool PerformFormLevelValidation()
		{
			// check to see if ALL the tables have at leat one record!
			for (int i = 0; i < this.m_EntityData.Tables.Count; i++)
				if (this.m_EntityData.Tables[i].Rows.Count == 0) return false;

			// check to see if mandatory fields had been left blank
			PTMCBinder BDataBinder = new PTMCBinder();
			// Reached only when every table has rows. With zero tables the loop is skipped and
			// only the mandatory-field check decides.
			return BDataBinder.PerformFormLevelValidation(this.m_controlsDataBound);
		}

		protected bool ConfirmContinueOperationDespiteModificationsTODO()
		{
            
			bool  bResult = true;

			// With no modifications the user is not asked and the result is true.
			if (m_IsDataModified)
			{
				// Button2, which is No, is the default, so pressing Enter keeps the pending
				// changes.
				DialogResult iReturn = MessageBox.Show(this, 
								 PTMGUIDecorator.Instance.GetResourceDef("5000").resourceText,
								PTMGUIDecorator.Instance.GetApplicationTitle,
								MessageBoxButtons.YesNo, 
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2);
				// Yes clears the flag, so a later call does not ask again until another edit
				// happens.
				if (iReturn == DialogResult.No) bResult = false;
				else m_IsDataModified = false;
			}
            
			return bResult;
		}

		protected bool TestForFutureDates(DevExpress.XtraEditors.DateEdit dateEditControl)
		{
			// An empty editor counts as not in the future.
			if (dateEditControl.EditValue == System.DBNull.Value) return false;

			string  sError;
			// The check uses >= 0, so a value equal to the current moment is also rejected.
			if (dateEditControl.DateTime.CompareTo(DateTime.Now) >= 0)
			{
				sError = PTMGUIDecorator.Instance.GetResourceDef("5013").resourceText;
				// The control's Tag must be set. It is used as a resource key whose text replaces
				// the "{#}" placeholder in message 5013.
				sError = sError.Replace("{#}", PTMGUIDecorator.Instance.GetResourceDef(dateEditControl.Tag.ToString()).resourceText);
				MessageBox.Show(this, sError, PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;   
			}
			return false;
		}

		protected bool TestForExistingRecord()
		{
			// An empty primary key means no record is loaded, and the user is told so.
			if (this.m_EntityPKColValue.ToString().Equals(""))
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5007").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			return true;
		}


		protected void BindControlsToDataReadOnly()
		{
			PTMCBinder BDataBinder = new PTMCBinder();
			BDataBinder.BindControlsToDataReadOnlyData(m_controlsDataBound, m_EntityData);
			BDataBinder = null;
		}

		protected void SpinMaxMinValue(DevExpress.XtraEditors.SpinEdit se, decimal minV, 
			decimal maxV, bool bUseCurrencyFormat)
		{                        
			se.Properties.MinValue = minV;
			se.Properties.MaxValue = maxV;

			// When the flag is false, the editor's display format is left as it was.
			if (bUseCurrencyFormat == true)
			{
                se.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                se.Properties.DisplayFormat.FormatString = "c";             
			}

		}

		////////////////////////////////////////////////////////////////////
		////             P R I V A T E S                                  //// 
		////////////////////////////////////////////////////////////////////

		private void CacheCotnrols(System.Windows.Forms.Control ctrlHolder)
		{
			foreach (Control ctr in ctrlHolder.Controls)
			{
				// Children are visited before their parent is tested, so nested controls are added
				// ahead of their container.
				if (ctr.HasChildren == true) this.CacheCotnrols(ctr);

				// exclude non-decOrated / non-editable controls
				if (ctr.Tag != null)
				{
					m_controlsDecorated.Add(ctr);

					string  ctrTypeName = ctr.GetType().ToString();
					// The type name is compared exactly, so a class derived from UILookUpSelector
					// under another name is decorated but not bound.
					if (!(ctrTypeName.Equals("DevExpress.XtraEditors.SimpleButton") || 
						ctrTypeName.Equals("AlteRix.PTMUI.UICaption")))
					{
						// put the editable control to binding list
						if (ctrTypeName.Length > 23)
						{
							// "DevExpress.XtraEditors" is 22 characters long. For example,
							// "DevExpress.XtraEditors.TextEdit" (31 characters) passes the length
							// check and the prefix check, so it is bound.
							if (ctrTypeName.Substring(0, 22).Equals("DevExpress.XtraEditors"))
								 m_controlsDataBound.Add(ctr);
						}
						if (ctrTypeName.Equals("AlteRix.PTMUI.UILookUpSelector"))
							 m_controlsDataBound.Add(ctr);
						if (ctrTypeName.Equals("AlteRix.PTMUI.UILookUpSelectorEx"))
							m_controlsDataBound.Add(ctr);
					}				
				}
			}
			return;
		}

		private void FormBase_Closing(object sender, CancelEventArgs e)
		{
		}


		protected bool ConfirmDelete(string entityNameToDelete)
		{
			// When the entity table has no rows, the method returns false without asking the user.
			// A missing table name or table would throw here.
			if (this.m_EntityData.Tables[this.m_EntityTableName].Rows.Count == 0) return false;
			return base.ConfirmDeleteBase(entityNameToDelete);
		}


	}
}

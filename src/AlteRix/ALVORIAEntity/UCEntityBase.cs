using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;


namespace AlteRix.ALVORIAEntity
{
	/// <summary>
	/// Summary description for UCEntityBase.
	/// </summary>
	public class UCEntityBase : UserControl
	{

		#region " Forms ALVORIA Event Handlers "

		//events fired by the user control and which are to be interogated by children
		public event PTMEDataStateEventHandler EventALVORIADataChanged;

		#endregion

		#region " Constructors "

		public UCEntityBase()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//ALVORIA controls styling controllers
			this.styleControllerButton.BorderStyle = BorderStyles.HotFlat;
			this.styleControllerButton.ButtonsStyle = BorderStyles.HotFlat;
			this.styleControllerInputText.BorderStyle = BorderStyles.HotFlat;
			this.styleControllerInputText.ButtonsStyle = BorderStyles.HotFlat;
			this.styleControllerInputNumber.BorderStyle = BorderStyles.HotFlat;
			this.styleControllerInputNumber.ButtonsStyle = BorderStyles.HotFlat;
			this.styleControllerInputNumberRO.BorderStyle = BorderStyles.HotFlat;
			this.styleControllerInputNumberRO.ButtonsStyle = BorderStyles.HotFlat;
			this.styleControllerInputText.ButtonsStyle = BorderStyles.HotFlat;
			this.styleControllerInputTextRO.BorderStyle = BorderStyles.HotFlat;
			this.styleControllerCheckBox.BorderStyle = BorderStyles.HotFlat;

			DevExpress.Utils.AppearanceObject app = null; 

			//button - style
			app = this.styleControllerButton.Appearance;
			app.Font = new System.Drawing.Font("verdana", 8.25F, FontStyle.Bold);
			app.BackColor = PTMGUIColors.COLOR_BUTTON_BACK;
			this.styleControllerButton.Appearance.BorderColor = PTMGUIColors.COLOR_BUTTON_BORDER;

			//checkbox - style
			this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;

			//input text - style
			app = this.styleControllerInputText.Appearance;
			app.Options.UseBackColor = true;
			app.BackColor = PTMGUIColors.COLOR_EDITBOX_BACK;
			this.styleControllerInputText.Appearance.BorderColor = PTMGUIColors.COLOR_EDITBOX_BACK;

			//input textRO - style
			this.styleControllerInputTextRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;
			app = this.styleControllerInputTextRO.Appearance;
			app.Options.UseBackColor = true;
			app.Options.UseForeColor = true;
			app.BackColor = PTMGUIColors.COLOR_FORM_FORE;
			app.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputTextRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;

			//input number - style
			app = this.styleControllerInputNumber.Appearance;
			app.Options.UseBackColor = true;
			app.BackColor = PTMGUIColors.COLOR_EDITBOX_BACK;
			this.styleControllerInputNumber.Appearance.BorderColor = PTMGUIColors.COLOR_EDITBOX_BACK;

			//input numberRO - style
			this.styleControllerInputNumberRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;
			app = this.styleControllerInputNumberRO.Appearance;
			app.Options.UseBackColor = true;
			app.Options.UseForeColor = true;
			app.BackColor = PTMGUIColors.COLOR_FORM_FORE;
			app.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputNumberRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;

			//tool tip
			m_toolTip.InitialDelay = 10; 
		}

		#endregion

		#region " User Control Compulsory Components "

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;	
		protected DevExpress.XtraEditors.StyleController styleControllerButton;
		protected DevExpress.XtraEditors.StyleController styleControllerCheckBox;
		protected DevExpress.XtraEditors.StyleController styleControllerInputText;
		protected DevExpress.XtraEditors.StyleController styleControllerInputNumber;
		protected DevExpress.XtraEditors.StyleController styleControllerInputTextRO;
		protected DevExpress.XtraEditors.StyleController styleControllerInputNumberRO;

		#region " InitializeComponent "

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.styleControllerButton = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputText = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerCheckBox = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputNumber = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputTextRO = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputNumberRO = new DevExpress.XtraEditors.StyleController(this.components);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.SuspendLayout();
			// 
			// styleControllerInputText
			// 
			this.styleControllerInputText.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.styleControllerInputText.LookAndFeel.UseDefaultLookAndFeel = false;
			// 
			// styleControllerCheckBox
			// 
			this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;
			// 
			// UCEntityBase
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Name = "UCEntityBase";
			this.Size = new System.Drawing.Size(220, 147);
			this.Load += new System.EventHandler(this.UCEntityBase_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#endregion

		#region " Data Members "

		//the hosted data view 
		protected DataSet m_EntityData = new DataSet();
		//the hosted data tablename for data set
		protected string m_EntityTableName = "";
		//the name of the column that will serve as primary key - this will be used for all data access functions regarding this control
		protected string m_EntityPKColName = "";
		//the actual value for primary key - used in DB queries
		protected string m_EntityPKColValue = "";
		//the actual value for foreign key - used in DB queries
		protected string m_EntityFKColValue = "";
		//hold refs for datsource controls in m_dataSet - used for databinding and validation
		ArrayList m_controlsDataBound = new ArrayList();
		//holds refs for all controls for standard decorating
		ArrayList m_controlsDecorated = new ArrayList();
		//tool tip
		ToolTip m_toolTip = new ToolTip();
		//data modified holder
		private bool m_IsDataModified = false;

		#endregion

		#region " Entity Methods "
		
		private void CacheCotnrols(Control ctrlHolder)
		{
			string ctrlType;

			// parse all child controls
			foreach (Control ctrlChildIter in ctrlHolder.Controls)
			{
				// Recursion comes before the tag test, so tagged controls inside untagged
				// containers are still cached, and a tagged container is cached along with its
				// children.
				if(ctrlChildIter.HasChildren)
					CacheCotnrols(ctrlChildIter);

				//we will decorate only tagged controls
				if(ctrlChildIter.Tag != null)
				{
					//add control for supported tranformations (standard decorating)
					m_controlsDecorated.Add(ctrlChildIter);

					//add control for data binding and validation processing
					//for the moment only the following controls 
					ctrlType = ctrlChildIter.GetType().ToString();
					// Types are matched by their exact full name, so a class derived from one of
					// these types is not treated the same way.
					if(!ctrlType.Equals("DevExpress.XtraEditors.SimpleButton") && !ctrlType.Equals("AlteRix.PTMUI.UICaption"))
					{
						//standard comtrols
						if(ctrlType.Length > 23)
						{
							// Any type whose full name starts with the 22-character XtraEditors
							// namespace is bound, except the SimpleButton excluded above.
							if(ctrlType.Substring(0,22).Equals("DevExpress.XtraEditors"))
								m_controlsDataBound.Add(ctrlChildIter);
						}
						//alvoria custom controsl
						if(ctrlType.Equals("AlteRix.PTMUI.UILookUpSelector"))
						{
							m_controlsDataBound.Add(ctrlChildIter);
						}
						//alvoria custom controsl
						if(ctrlType.Equals("AlteRix.PTMUI.UILookUpSelectorEx"))
						{
							m_controlsDataBound.Add(ctrlChildIter);
						}
					}
				}
			}
		}

		private void UCEntityBase_Load(object sender, System.EventArgs e)
		{
			//capture F1 event   - !!! hook this event only for TOP level controls and descendents will inherit it !!!
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UCEntityBase_HelpRequested);
		}

		protected void BindControlsToData()
		{
			//standard gui binding - for controls that into collection
			PTMCBinder binder = new PTMCBinder();
			binder.BindControlsToData(m_controlsDataBound, m_EntityData);
			binder = null;

			//extra controls - controls that does not handle return events by the self
			//!!! dates, spin edits !!!
			HookControlsDataChangeEvent(this);

			//reset control data modiied flag
			m_IsDataModified = false;
		}

		public virtual void DecorateLayout()
		{
			//check find of design mode
			if(this.DesignMode)
				return;

			// The cached lists are only appended to. This has to run before BindControlsToData,
			// which binds and hooks from m_controlsDataBound; running it twice adds every control
			// twice.
			CacheCotnrols(this);

			// apply transformations to mark required entries
			PTMGUIDecorator.Instance.DecorateForm(m_controlsDecorated, m_toolTip, this);
		}

		private void HookControlsDataChangeEvent(Control ctrlMain)
		{
			for(int x = 0; x < m_controlsDataBound.Count; x++)
			{
				Control ctrl = m_controlsDataBound[x] as Control;
				//we can hook only for data bound control
				if(ctrl.DataBindings.Count == 0)
					continue;
				// Only the first binding of each control is hooked. Controls with no binding are
				// skipped because they never raise Parse.
				ctrl.DataBindings[0].Parse += new ConvertEventHandler(DataSrc_Parse);
			}
		}

		private void DataSrc_Parse(object sender, ConvertEventArgs e)
		{
			//the end of a editing session inside binded control
			Binding b = sender as Binding;
			//alvoria - lookup slector custom control
			if(b.Control is AlteRix.PTMUI.UILookUpSelector)
			{
				AlteRix.PTMUI.UILookUpSelector ctrluilkSelector = b.Control as AlteRix.PTMUI.UILookUpSelector;
				//verify if data has been changes and return value
				if(ctrluilkSelector.EntityIsCurrentDataChanged)
					m_IsDataModified = true;
				// Returning here keeps lookup selectors out of the always-true rule below. These
				// selectors report their own change state, so here the flag is only raised, never
				// cleared.
				return;
			}
			//alvoria - lookup slector ex custom control
			if(b.Control is AlteRix.PTMUI.UILookUpSelectorEx)
			{
				AlteRix.PTMUI.UILookUpSelectorEx ctrluilkSelector = b.Control as AlteRix.PTMUI.UILookUpSelectorEx;
				//verify if data has been changes and return value
				if(ctrluilkSelector.EntityIsCurrentDataChanged)
					m_IsDataModified = true;
				return;
			}
			//DateEdit
			if(b.Control is DevExpress.XtraEditors.DateEdit)
			{
				// Without loaded data the flag is left as it was.
				if(m_EntityData == null)
					return;
				if(m_EntityData.Tables[m_EntityTableName] == null)
					return;

				// The original value is read from the first row only, so a date is compared
				// against a single loaded record.
				object orgDateValue = m_EntityData.Tables[m_EntityTableName].Rows[0][b.BindingMemberInfo.BindingField];
				DevExpress.XtraEditors.DateEdit ctrlDate = b.Control as DevExpress.XtraEditors.DateEdit;
				if(orgDateValue == null && ctrlDate.EditValue == null)
				{
					return;
				}
				// The flag is only raised here, never cleared, so a date that matches the
				// loaded value keeps an earlier edit in another control.
				if(!orgDateValue.Equals(ctrlDate.EditValue))
					m_IsDataModified = true;
				return;
			}
			//standard data
			//decision was to make this one TRUE all the time - because of multiple combinations from multiple db types
			m_IsDataModified = true;
			return;
		}

		#endregion

		#region " Entity Methods (interface) "

		public virtual void EntityDataLoad(string primaryKeyValue)
		{
			// The base panel has no data access. Derived panels must override load, save and
			// delete.
			throw (new Exception("EntityDataLoad - This method must be overriden."));
		}

		public virtual bool EntityDataSave()
		{
			throw (new Exception("EntityDataSave - This method must be overriden."));
		}

		public virtual bool EntityDataDelete()
		{
			throw (new Exception("EntityDataDelete - This method must be overriden."));
		}

		#endregion

		#region " Entity Properties "

		public string EntityPrimaryKeyValue
		{
			set {m_EntityPKColValue = value;}
			get {return m_EntityPKColValue;}
		}

		public string EntityPrimaryKeyName
		{
			set {m_EntityPKColName = value;}
			get {return m_EntityPKColName;}
		}

		public string EntityForeignKeyValue
		{
			set {m_EntityFKColValue = value;}
			get {return m_EntityFKColValue;}
		}

		public bool EntityDataIsModified
		{
			set {m_IsDataModified = value;}
			get 
			{
				// Validate pushes the pending value of the focused editor through its binding,
				// firing Parse, so the flag also covers an edit still in progress when this is
				// read.
				this.Validate();
				return m_IsDataModified;
			}
		}

		#endregion

		#region " Common Database Routines Wrapers "

		//refresh a grid with new data - without repostion caret on underlying control
		protected void FillGridWithDataForceRepos(GridControl grid, DataTable dTable)
		{
			grid.SuspendLayout();

			try 
			{
				// -1 means there was no earlier focus to restore.
				int oldFocusedRowHandle = -1;
				int rowCount = -1;
				ColumnView gridView = null;

				//get old row handle if view has been defined allready
				if(grid.DataSource != null)
				{
					gridView = grid.MainView as ColumnView;
					rowCount = gridView.RowCount;
					oldFocusedRowHandle = gridView.FocusedRowHandle;
				}
				//load with data
				grid.DataSource = dTable;
				//get new rows count
				int newRowHandle = dTable.Rows.Count;
				//check if we need to move the caret if new data has less row count
				if(oldFocusedRowHandle > newRowHandle-1)
					oldFocusedRowHandle = newRowHandle-1;
				//set the focus back to oldposition
				if(oldFocusedRowHandle > 0)
					gridView.FocusedRowHandle = oldFocusedRowHandle;
			}
			catch 
				{}

			grid.ResumeLayout(false);
		}

		//refresh a grid with new data
		protected void FillGridWithData(GridControl grid, DataTable dTable, bool rePosition)
		{
			grid.SuspendLayout();
			int oldFocusedRowHandle = -1;
			int rowCount = -1;
			ColumnView gridView = null;

			//get old row handle if view has been defined allready
			//ony if we want to reposition the grid and we have data
			if(rePosition && grid.DataSource != null)
			{
				gridView = grid.MainView as ColumnView;
				rowCount = gridView.RowCount;
				oldFocusedRowHandle = gridView.FocusedRowHandle;
			}
			//load with data
			grid.DataSource = dTable;
			//get new rows count
			int newRowHandle = dTable.Rows.Count;
			//check if we need to move the caret if new data has less row count
			if(rowCount > 0)
			{
				// If the table grew, focus jumps to the last row. Example: 10 rows before and 11
				// now, so focus goes to row 10.
				if(newRowHandle > rowCount)
					oldFocusedRowHandle = newRowHandle-1;
			}
			//correct big old handle
			if(oldFocusedRowHandle > newRowHandle-1)
				oldFocusedRowHandle = newRowHandle-1;

			//set the focus back to oldposition
			if(rePosition && oldFocusedRowHandle > 0)
				gridView.FocusedRowHandle = oldFocusedRowHandle;

			grid.ResumeLayout(false);
		}

		//get current focused entity value from choosen column in a grid
		protected object GetEntityColumnValueO(GridControl grid, string columnName)
		{
			int rowActiveHandle = -1;
			ColumnView gridView = grid.MainView as ColumnView;

			rowActiveHandle = gridView.FocusedRowHandle;

			//if no row has been selected reset
			if(rowActiveHandle < 0)
				return null;

			//get value for choosen column
			DataRowView drw = gridView.GetRow(rowActiveHandle) as DataRowView;
			// An empty cell comes back as DBNull.Value, not null.
			return drw[columnName];
		}

		//get current focused entity value from choosen column in a grid
		protected string GetEntityColumnValue(GridControl grid, string columnName)
		{
			string retValue = "";
			int rowActiveHandle = -1;
			ColumnView gridView = grid.MainView as ColumnView;

			rowActiveHandle = gridView.FocusedRowHandle;

			//if no row has been selected reset
			if(rowActiveHandle < 0)
				return retValue;

			//get value for choosen column
			DataRowView drw = gridView.GetRow(rowActiveHandle) as DataRowView;
			// DBNull.ToString gives an empty string, so an empty key reads as "" and callers treat
			// it as no selection.
			retValue = drw[columnName].ToString();
			return retValue;
		}

		#endregion

		#region " Common Routines "

		//applies rules for allowing operation if no data is hold
		protected bool TestForExistingRecord()
		{
			//no record exists - delete on no data is not allowed
			if(m_EntityPKColValue.ToString().Equals(""))
			{
				MessageBox.Show(
							this, 
							PTMGUIDecorator.Instance.GetResourceDef("5007").resourceText,
							PTMGUIDecorator.Instance.GetApplicationTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

		//test if DateEdit control input value is greater or equal with current local date
		protected bool TestForFutureDates(DevExpress.XtraEditors.DateEdit dateEditControl)
		{
			//plese notice that to invalidate data we return true
			if(dateEditControl.EditValue == DBNull.Value)
				return false;
			string retMessage;
			//test end date
			if(dateEditControl.DateTime.CompareTo(DateTime.Now) >= 0)
			{
				retMessage = PTMGUIDecorator.Instance.GetResourceDef("5013").resourceText;
				// The control's Tag is a resource key, and its text replaces "{#}" in the message.
				retMessage = retMessage.Replace("{#}", PTMGUIDecorator.Instance.GetResourceDef(dateEditControl.Tag.ToString()).resourceText);
				MessageBox.Show(	this, 
								retMessage,
								PTMGUIDecorator.Instance.GetApplicationTitle,
								MessageBoxButtons.OK, 
								MessageBoxIcon.Asterisk);
				return true;
			}
			return false;
		}

		//ask user for deletion confirmation
		protected bool ConfirmDelete(string entityNameToDelete)
		{
			//test if data exists in memory db
			if(m_EntityData.Tables[m_EntityTableName] != null)
			{
				if(m_EntityData.Tables[m_EntityTableName].Rows.Count == 0)
					return false;
			}

			string msg = PTMGUIDecorator.Instance.GetResourceDef("5002").resourceText;
			// "#1" in the resource text is replaced with the entity name.
			msg = msg.Replace("#1",entityNameToDelete);
			// No is the default button, so pressing Enter does not delete.
			DialogResult result = MessageBox.Show(  this, 
												   msg,
												   PTMGUIDecorator.Instance.GetApplicationTitle,
												   MessageBoxButtons.YesNo, 
												   MessageBoxIcon.Warning,
												   MessageBoxDefaultButton.Button2);
			if(result == DialogResult.Yes)
				return true;
			return false;
		}

		//do the routine shared code to delete an entity from database
		protected void EntityDataDeleteGridRow
						(
						GridControl grid, 
						string primaryKeyColumn, 
						string entityNameToDelete
						)
		{
			//no record exists - delete on no data is not allowed
			if(!TestForExistingRecord())
				return;

			string primaryKeyValue = GetEntityColumnValue(grid, primaryKeyColumn);
			if(primaryKeyValue.Length == 0)
				return;

			//get table
			DataTable dt = grid.DataSource as DataTable;
			if(dt == null)
				return;

			//ask user for confirmation
			if(!ConfirmDelete(entityNameToDelete))
				return;

			//connect to database
			PTMDBAccess dbAccess = new PTMDBAccess();

			try 
			{
				//begin database changes
				dbAccess.TransactionStart();
				//delete database record
				dbAccess.TableDataDelete(
										dt.TableName, 
										primaryKeyColumn, 
										new PTMDBParameterSimple(primaryKeyColumn, primaryKeyValue), 
										this);
				//commit database changes
				dbAccess.TransactionCommit();
			}
			catch (Exception e)
			{
				// The failure is logged before rollback and shown to the user. It is not rethrown,
				// so the caller cannot tell success from failure.
				PTMCSession.LogEventToFile(e, dt);
				dbAccess.TransactionRollBack();
				MessageBox.Show(
								this, 
								e.Message, 
								PTMGUIDecorator.Instance.GetApplicationTitle,
								MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//apply form validation for required fields
		protected bool PerformFormLevelValidation()
		{
			//perform validation for invalid DataSource (no data in it)
			for(int x = 0; x < m_EntityData.Tables.Count; x++)
			{
				// Any empty table in the DataSet fails validation without a message, before the
				// required-field check.
				if(m_EntityData.Tables[x].Rows.Count == 0)
					return false;
			}
			//no errors found - complete required fields entry operation
			PTMCBinder binder = new PTMCBinder();
			return binder.PerformFormLevelValidation(m_controlsDataBound);
		}

		//ask user for modifications confirmation
		protected bool ConfirmContinueOperationDespiteModifications()
		{
			bool retValue = true;

			//test for data that user modified but did not validate programatical
			if(m_IsDataModified)
			{
				// Button2 (No) is the default, so pressing Enter keeps the unsaved edits.
				DialogResult result = MessageBox.Show(  this, 
													   PTMGUIDecorator.Instance.GetResourceDef("5000").resourceText,
													   PTMGUIDecorator.Instance.GetApplicationTitle,
													   MessageBoxButtons.YesNo, 
													   MessageBoxIcon.Question,
													   MessageBoxDefaultButton.Button2);
				if(result == DialogResult.No)
					retValue = false;
				else
					//important !!!!!!!!!!!!!!
					m_IsDataModified = false;
			}
			return retValue;
		}

		//handle UI global change based on a boolean parameter : enable / disable
		protected void EntityUIChangeState(Control ctrlHolder, bool bEnable)
		{
			// Enabled is set only when it differs, so no redundant state change cascades to child
			// controls.
			if(ctrlHolder.Enabled != bEnable)
				ctrlHolder.Enabled = bEnable;
		}

		//set min and max values and optionally set up for currency if true
		protected void SpinMaxMinValue(SpinEdit se, decimal minV, decimal maxV, bool bUseCurrencyFormat)
		{
			se.Properties.MinValue = minV;
			se.Properties.MaxValue = maxV;
			if(bUseCurrencyFormat)
			{
				se.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				// The "c" format follows the current culture's currency settings.
				se.Properties.DisplayFormat.FormatString = "c";
			}
		}

		//controls custom rendering
		protected void SetControlAsReadOnly(
										DevExpress.XtraEditors.BaseEdit editControl, 
										bool bReadOnly, 
										bool bRemoveButtons)
		{
			//start by clearing appearance
			editControl.Properties.Appearance.Options.Reset();
			editControl.Properties.ReadOnly = bReadOnly;
			//combo
			if(bReadOnly)
			{
				//number
				if(editControl is DevExpress.XtraEditors.SpinEdit)
				{
					editControl.StyleController = this.styleControllerInputNumberRO;
					if(bRemoveButtons)
					{
						DevExpress.XtraEditors.SpinEdit ctrlRO = editControl as DevExpress.XtraEditors.SpinEdit;
						// The spin buttons are cleared on the control itself, so a later call with
						// bRemoveButtons false does not bring them back.
						ctrlRO.Properties.Buttons.Clear();
					}
				}
				//text
				else
						editControl.StyleController = this.styleControllerInputTextRO;
			}
			else
			{
				//number
				if(editControl is DevExpress.XtraEditors.SpinEdit)
					editControl.StyleController = this.styleControllerInputNumber;
				//text
				else
					editControl.StyleController = this.styleControllerInputText;
			}
		}

		//global controls required for input
		protected void SetControlAsRequired(string strTag, bool required)
		{
			// An empty tag is ignored.
			if(strTag.Length ==0)
				return;
			PTMGUIControl guiCtrl = PTMGUIDecorator.Instance.GetResourceDef(strTag);
			// This changes the shared resource definition on the decorator instance, so every
			// control using this tag is affected, not only this panel.
			guiCtrl.resourceIsRequred = required;
			PTMGUIDecorator.Instance.SetResourceDef(guiCtrl);
		}

		//global controls required for input
		protected void SetControlAsRequired(DevExpress.XtraEditors.BaseEdit be, bool required)
		{
			if(be.Tag != null)
				SetControlAsRequired(be.Tag.ToString(), required);
		}

		//take general HitInfo depending of args type
		protected bool TestForValidClick(EventArgs e)
		{
			//test to determine if we have no click in the header - all listview - like, except for the header button
			DevExpress.Utils.DXMouseEventArgs dxargs = e as DevExpress.Utils.DXMouseEventArgs;
			// Clicks in the top 20 pixels are treated as header clicks. Args that are not DX mouse
			// args are rejected.
			if(dxargs == null ||dxargs.Y < 20)
				return false;
			return true;
		}

		//generic parent notification
		protected void NotifyParentForChangedData()
		{
			//fire event indicating that an entity has been saved with data
			if(EventALVORIADataChanged != null)
				EventALVORIADataChanged(this, new PTMEDataStateEventArgs(this.Name.ToString()));
		}

		#endregion

		#region " Form Help " 

		private void UCEntityBase_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// if parent not set escape event
			if(sender == null)
				return;

			// get instance name
			PTMGUIDecorator.HelpProviderShowTopic(sender.GetType().ToString(), this);

			//escape other parent controls from raising this event
			hlpevent.Handled = true;
		}

		#endregion
	}
}

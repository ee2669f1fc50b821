/*
 * Shows the tasks of one property in a grid, with buttons to add, edit or delete a task.
 * EntityDataLoad queries PropertyTask rows by the foreign-key value m_EntityFKColValue, fills the
 * grid, and enables or disables the edit and delete buttons. Button clicks, a grid double-click
 * and the Return key all lead to a modal task form or a row delete. Each of these then calls
 * EntityDataLoad again, so the grid and buttons reflect the change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// UCEntity
	/// </summary>
	public class UCEntityPropertyTask : UCEntityBase
	{
		#region Members and Constructors
		//controls
		private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2; 
		private DevExpress.XtraGrid.GridControl gridControlTask;

		private UIButtonBar UIButtonBar4;

		private DevExpress.XtraEditors.SimpleButton simpleButtonTaskAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonTaskEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonTaskDelete;
		private System.ComponentModel.Container components = null;

		public UCEntityPropertyTask() : base()
		{
			InitializeComponent();

			// The table name is passed to the query loader and to grid decoration. The key column
			// name is used to read the task id from the selected grid row.
			m_EntityTableName = "PropertyTask";
			m_EntityPKColName = "PropertyTaskId";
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.UIButtonBar4 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonTaskDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonTaskEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonTaskAdd = new DevExpress.XtraEditors.SimpleButton();
			this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControlTask = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIButtonBar4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// UIButtonBar4
			// 
			this.UIButtonBar4.Controls.Add(this.simpleButtonTaskDelete);
			this.UIButtonBar4.Controls.Add(this.simpleButtonTaskEdit);
			this.UIButtonBar4.Controls.Add(this.simpleButtonTaskAdd);
			this.UIButtonBar4.ControlsAreHoriznontal = true;
			this.UIButtonBar4.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar4.DockPadding.Bottom = 1;
			this.UIButtonBar4.DockPadding.Left = 1;
			this.UIButtonBar4.DockPadding.Right = 1;
			this.UIButtonBar4.DockPadding.Top = 2;
			this.UIButtonBar4.Location = new System.Drawing.Point(5, 276);
			this.UIButtonBar4.Name = "UIButtonBar4";
			this.UIButtonBar4.PaddingOffsetHorizontal = 8;
			this.UIButtonBar4.PaddingOffsetVertical = 5;
			this.UIButtonBar4.Size = new System.Drawing.Size(520, 30);
			this.UIButtonBar4.TabIndex = 6;
			// 
			// simpleButtonTaskDelete
			// 
			this.simpleButtonTaskDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonTaskDelete.Location = new System.Drawing.Point(443, 7);
			this.simpleButtonTaskDelete.Name = "simpleButtonTaskDelete";
			this.simpleButtonTaskDelete.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonTaskDelete.StyleController = this.styleControllerButton;
			this.simpleButtonTaskDelete.TabIndex = 36;
			this.simpleButtonTaskDelete.Tag = "1049";
			this.simpleButtonTaskDelete.Text = "1049";
			// 
			// simpleButtonTaskEdit
			// 
			this.simpleButtonTaskEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonTaskEdit.Location = new System.Drawing.Point(358, 7);
			this.simpleButtonTaskEdit.Name = "simpleButtonTaskEdit";
			this.simpleButtonTaskEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonTaskEdit.StyleController = this.styleControllerButton;
			this.simpleButtonTaskEdit.TabIndex = 34;
			this.simpleButtonTaskEdit.Tag = "1048";
			this.simpleButtonTaskEdit.Text = "1048";
			// 
			// simpleButtonTaskAdd
			// 
			this.simpleButtonTaskAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonTaskAdd.Location = new System.Drawing.Point(273, 7);
			this.simpleButtonTaskAdd.Name = "simpleButtonTaskAdd";
			this.simpleButtonTaskAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonTaskAdd.StyleController = this.styleControllerButton;
			this.simpleButtonTaskAdd.TabIndex = 35;
			this.simpleButtonTaskAdd.Tag = "1047";
			this.simpleButtonTaskAdd.Text = "1047";
			// 
			// gridView6
			// 
			this.gridView6.GridControl = null;
			this.gridView6.Name = "gridView6";
			// 
			// gridControlTask
			// 
			this.gridControlTask.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlTask.EmbeddedNavigator.Name = "";
			this.gridControlTask.Location = new System.Drawing.Point(5, 5);
			this.gridControlTask.MainView = this.gridView2;
			this.gridControlTask.Name = "gridControlTask";
			this.gridControlTask.Size = new System.Drawing.Size(520, 271);
			this.gridControlTask.TabIndex = 0;
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlTask;
			this.gridView2.Name = "gridView2";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControlTask;
			this.gridView1.Name = "gridView1";
			// 
			// UCEntityPropertyTask
			// 
			this.Controls.Add(this.gridControlTask);
			this.Controls.Add(this.UIButtonBar4);
			this.DockPadding.Left = 5;
			this.DockPadding.Right = 5;
			this.DockPadding.Top = 5;
			this.Name = "UCEntityPropertyTask";
			this.Size = new System.Drawing.Size(530, 306);
			this.Load += new System.EventHandler(this.UCEntityPropertylTask_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIButtonBar4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Public Events
		/// <summary>
		/// Click, double-click and key handlers are attached when the control loads rather than in
		/// the constructor.
		/// </summary>
		private void UCEntityPropertylTask_Load(object sender, EventArgs e)
		{
			//add the click event for buttons
			simpleButtonTaskAdd.Click		+= new EventHandler(EventHandlerButtonClick);
			simpleButtonTaskEdit.Click		+= new EventHandler(EventHandlerButtonClick);
			simpleButtonTaskDelete.Click	+= new EventHandler(EventHandlerButtonClick);
			gridControlTask.DoubleClick		+= new EventHandler(EventHandlerGridClick);
			gridControlTask.KeyUp			+= new KeyEventHandler(gridControlTask_KeyUp);
		}
		#endregion

		#region Base Class Method Overrides
		/// <summary>
		/// Reports success without writing anything; tasks are saved through the modal form or
		/// deleted row by row.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		public override bool EntityDataDelete()
		{
			return true;
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			m_EntityPKColValue = primaryKeyValue;

			PTMDBAccess dba = new PTMDBAccess();
			// @PARAM_1 is bound from the one-item list holding m_EntityFKColValue. Rows come
			// newest due date first, and ties go to the highest priority.
			DataTable dtb = dba.TableDataLoadFreeSQL(
				"\r\n\tselect" +
				"\r\n\t\tPropertyTask.*" +
				"\r\n\tfrom" +
				"\r\n\t\tPropertyTask" +
				"\r\n\twhere" +
				"\r\n\t\tPropertyId = @PARAM_1" +
				"\r\n\torder by" +
				"\r\n\t\tPropertyTask.DateDue DESC," +
				"\r\n\t\tPropertyTask.PropertyTaskPriority DESC", 				
				m_EntityTableName,
				new ArrayList(new string[]{m_EntityFKColValue}));

			// The primaryKeyValue argument is only stored in m_EntityPKColValue, which later
			// reloads pass back in.
			FillGridWithData( this.gridControlTask, dtb, true );

			//disable the edit and delete buttons if no data
			this.simpleButtonTaskDelete.Enabled	= dtb.Rows.Count == 0 ? false : true;
			this.simpleButtonTaskEdit.Enabled	= dtb.Rows.Count == 0 ? false : true;			
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout ();

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlTask, m_EntityTableName, false);
		}
		#endregion

		#region Local Events and Methods
		private void EventHandlerButtonClick(object sender, EventArgs e)
		{
			SimpleButton button = sender as SimpleButton;			
			// A button with no tag does nothing.
			if (button.Tag == null)
			{
				return;
			}

			if (!TestForExistingRecord()) 
			{ 
				return; 
			} 			

			// The case labels must match the Tag values set in InitializeComponent, and any other
			// tag throws.
			switch (button.Tag.ToString())
			{
				case "1047":
					// An empty id opens the form for a new task.
					ShowManageFormTasks(string.Empty);
					break;
				case "1048":
					ShowManageFormTasks(GetEntityColumnValue(this.gridControlTask, m_EntityPKColName));
					break;
				case "1049":
					// Deletes the selected row, using the "PropertyTask" resource text as the
					// label, then reloads so the button states follow the new row count.
					EntityDataDeleteGridRow(gridControlTask, m_EntityPKColName, PTMGUIDecorator.Instance.GetResourceDef("PropertyTask").resourceText);
					EntityDataLoad(m_EntityPKColValue);
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="taskID"></param>
		private void ShowManageFormTasks(string taskID)
		{
			if (!TestForExistingRecord()) { return; } 

			// The form gets the property key and the task id, runs modally over the main form, and
			// is disposed once it closes.
			FormBaseEntity formEntity = new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyTask();
			formEntity.EntityForeignKeyValue		= m_EntityFKColValue;
			formEntity.EntityPrimaryKeyValue		= taskID;
			formEntity.ShowDialog(PTMCSession.SessionInstance.MainForm);
			formEntity.Dispose(); formEntity = null; 
			//reload data for refreshes etc
			EntityDataLoad(m_EntityPKColValue);
		}

		private void EventHandlerGridClick(object sender, EventArgs e)
		{
			// A double-click opens the selected task only when TestForValidClick accepts the
			// event.
			if (TestForValidClick(e))
			{
				ShowManageFormTasks(GetEntityColumnValue(this.gridControlTask, m_EntityPKColName));
			}			
		}

		private void gridControlTask_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return opens the selected task without the TestForValidClick check used for
			// double-clicks.
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				ShowManageFormTasks(GetEntityColumnValue(this.gridControlTask, m_EntityPKColName));
			}
		}
		#endregion
	}
}

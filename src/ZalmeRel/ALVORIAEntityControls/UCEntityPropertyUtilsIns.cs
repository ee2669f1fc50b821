/*
 * A property record's insurance and utility lists are shown in two grids, each with Add, Edit and
 * Delete buttons. EntityDataLoad fills both grids with SQL filtered by the control's foreign-key
 * value. The button, double-click and Enter paths open a modal entity form for the selected row id
 * (an empty id for Add), then reload that grid so the result appears. Event handlers are attached
 * in the Load handler, so the buttons and grids react only once the control has loaded.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityPropertyUtilsIns : AlteRix.ALVORIAEntity.UCEntityBase
	{
		#region Variable Declarations
		private AlteRix.PTMUI.UIGroupBox UIGroupBox7;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox6;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar2;
		private DevExpress.XtraEditors.SimpleButton simpleButtonInsAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonInsEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonInsDelete;
		private DevExpress.XtraGrid.GridControl gridControlIns;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonUtilsAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonUtilsEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonUtilsDelete;
		private DevExpress.XtraGrid.GridControl gridControlUtil;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// The designer builds the layout; no handlers are wired here, so clicks do nothing until
		/// the Load event runs.
		/// </summary>
		public UCEntityPropertyUtilsIns() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the designer components; the finalizer path goes
			// straight to the base class.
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
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{			
			this.UIGroupBox7 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlIns = new DevExpress.XtraGrid.GridControl();
			this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.UIButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonInsDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonInsEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonInsAdd = new DevExpress.XtraEditors.SimpleButton();
			this.UIGroupBox6 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlUtil = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonUtilsDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonUtilsEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonUtilsAdd = new DevExpress.XtraEditors.SimpleButton();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			this.UIGroupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlIns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
			this.UIButtonBar2.SuspendLayout();
			this.UIGroupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlUtil)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.SuspendLayout();
			// 
			// UIGroupBox7
			// 
			this.UIGroupBox7.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox7.Controls.Add(this.gridControlIns);
			this.UIGroupBox7.Controls.Add(this.UIButtonBar2);
			this.UIGroupBox7.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIGroupBox7.DockPadding.Bottom = 1;
			this.UIGroupBox7.DockPadding.Left = 8;
			this.UIGroupBox7.DockPadding.Right = 5;
			this.UIGroupBox7.DockPadding.Top = 17;
			this.UIGroupBox7.Location = new System.Drawing.Point(5, 272);
			this.UIGroupBox7.Name = "UIGroupBox7";
			this.UIGroupBox7.Size = new System.Drawing.Size(633, 233);
			this.UIGroupBox7.TabIndex = 8;
			this.UIGroupBox7.Tag = "1060";
			// 
			// gridControlIns
			// 
			this.gridControlIns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlIns.EmbeddedNavigator.Name = "";
			this.gridControlIns.Location = new System.Drawing.Point(8, 20);
			this.gridControlIns.MainView = this.gridView4;
			this.gridControlIns.Name = "gridControlIns";
			this.gridControlIns.Size = new System.Drawing.Size(620, 182);
			this.gridControlIns.TabIndex = 9;
			this.gridControlIns.Text = "gridControl2";
			// 
			// gridView4
			// 
			this.gridView4.GridControl = this.gridControlIns;
			this.gridView4.Name = "gridView4";
			// 
			// UIButtonBar2
			// 
			this.UIButtonBar2.Controls.Add(this.simpleButtonInsDelete);
			this.UIButtonBar2.Controls.Add(this.simpleButtonInsEdit);
			this.UIButtonBar2.Controls.Add(this.simpleButtonInsAdd);
			this.UIButtonBar2.ControlsAreHoriznontal = true;
			this.UIButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar2.DockPadding.Right = 1;
			this.UIButtonBar2.Location = new System.Drawing.Point(8, 202);
			this.UIButtonBar2.Name = "UIButtonBar2";
			this.UIButtonBar2.PaddingOffsetHorizontal = 8;
			this.UIButtonBar2.PaddingOffsetVertical = 5;
			this.UIButtonBar2.Size = new System.Drawing.Size(620, 30);
			this.UIButtonBar2.TabIndex = 8;
			// 
			// simpleButtonInsDelete
			// 
			this.simpleButtonInsDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButtonInsDelete.Location = new System.Drawing.Point(543, 5);
			this.simpleButtonInsDelete.Name = "simpleButtonInsDelete";
			this.simpleButtonInsDelete.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonInsDelete.StyleController = this.styleControllerButton;
			this.simpleButtonInsDelete.TabIndex = 33;
			this.simpleButtonInsDelete.Tag = "1049";
			this.simpleButtonInsDelete.Text = "1049";
			// 
			// simpleButtonInsEdit
			// 
			this.simpleButtonInsEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButtonInsEdit.Location = new System.Drawing.Point(458, 5);
			this.simpleButtonInsEdit.Name = "simpleButtonInsEdit";
			this.simpleButtonInsEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonInsEdit.StyleController = this.styleControllerButton;
			this.simpleButtonInsEdit.TabIndex = 34;
			this.simpleButtonInsEdit.Tag = "1048";
			this.simpleButtonInsEdit.Text = "1048";
			// 
			// simpleButtonInsAdd
			// 
			this.simpleButtonInsAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButtonInsAdd.Location = new System.Drawing.Point(373, 5);
			this.simpleButtonInsAdd.Name = "simpleButtonInsAdd";
			this.simpleButtonInsAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonInsAdd.StyleController = this.styleControllerButton;
			this.simpleButtonInsAdd.TabIndex = 35;
			this.simpleButtonInsAdd.Tag = "1047";
			this.simpleButtonInsAdd.Text = "1047";
			// 
			// UIGroupBox6
			// 
			this.UIGroupBox6.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox6.Controls.Add(this.gridControlUtil);
			this.UIGroupBox6.Controls.Add(this.UIButtonBar1);
			this.UIGroupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIGroupBox6.DockPadding.Bottom = 1;
			this.UIGroupBox6.DockPadding.Left = 8;
			this.UIGroupBox6.DockPadding.Right = 5;
			this.UIGroupBox6.DockPadding.Top = 17;
			this.UIGroupBox6.Location = new System.Drawing.Point(5, 5);
			this.UIGroupBox6.Name = "UIGroupBox6";
			this.UIGroupBox6.Size = new System.Drawing.Size(633, 267);
			this.UIGroupBox6.TabIndex = 0;
			this.UIGroupBox6.Tag = "1059";
			// 
			// gridControlUtil
			// 
			this.gridControlUtil.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlUtil.EmbeddedNavigator.Name = "";
			this.gridControlUtil.Location = new System.Drawing.Point(8, 20);
			this.gridControlUtil.MainView = this.gridView2;
			this.gridControlUtil.Name = "gridControlUtil";
			this.gridControlUtil.Size = new System.Drawing.Size(620, 216);
			this.gridControlUtil.TabIndex = 11;
			this.gridControlUtil.Text = "gridControl1";
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlUtil;
			this.gridView2.Name = "gridView2";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButtonUtilsDelete);
			this.UIButtonBar1.Controls.Add(this.simpleButtonUtilsEdit);
			this.UIButtonBar1.Controls.Add(this.simpleButtonUtilsAdd);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 1;
			this.UIButtonBar1.Location = new System.Drawing.Point(8, 236);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(620, 30);
			this.UIButtonBar1.TabIndex = 10;
			// 
			// simpleButtonUtilsDelete
			// 
			this.simpleButtonUtilsDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButtonUtilsDelete.Location = new System.Drawing.Point(543, 5);
			this.simpleButtonUtilsDelete.Name = "simpleButtonUtilsDelete";
			this.simpleButtonUtilsDelete.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonUtilsDelete.StyleController = this.styleControllerButton;
			this.simpleButtonUtilsDelete.TabIndex = 33;
			this.simpleButtonUtilsDelete.Tag = "1049";
			this.simpleButtonUtilsDelete.Text = "1049";
			// 
			// simpleButtonUtilsEdit
			// 
			this.simpleButtonUtilsEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButtonUtilsEdit.Location = new System.Drawing.Point(458, 5);
			this.simpleButtonUtilsEdit.Name = "simpleButtonUtilsEdit";
			this.simpleButtonUtilsEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonUtilsEdit.StyleController = this.styleControllerButton;
			this.simpleButtonUtilsEdit.TabIndex = 34;
			this.simpleButtonUtilsEdit.Tag = "1048";
			this.simpleButtonUtilsEdit.Text = "1048";
			// 
			// simpleButtonUtilsAdd
			// 
			this.simpleButtonUtilsAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButtonUtilsAdd.Location = new System.Drawing.Point(373, 5);
			this.simpleButtonUtilsAdd.Name = "simpleButtonUtilsAdd";
			this.simpleButtonUtilsAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonUtilsAdd.StyleController = this.styleControllerButton;
			this.simpleButtonUtilsAdd.TabIndex = 35;
			this.simpleButtonUtilsAdd.Tag = "1047";
			this.simpleButtonUtilsAdd.Text = "1047";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = null;
			this.gridView1.Name = "gridView1";
			// 
			// gridView3
			// 
			this.gridView3.GridControl = null;
			this.gridView3.Name = "gridView3";
			// 
			// UCEntityPropertyUtilsIns
			// 
			this.Controls.Add(this.UIGroupBox6);
			this.Controls.Add(this.UIGroupBox7);
			this.DockPadding.Bottom = 2;
			this.DockPadding.Left = 5;
			this.DockPadding.Right = 5;
			this.DockPadding.Top = 5;
			this.Name = "UCEntityPropertyUtilsIns";
			this.Size = new System.Drawing.Size(643, 507);
			this.Load += new System.EventHandler(this.UCEntityPropertyUtilsIns_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			this.UIGroupBox7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlIns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
			this.UIButtonBar2.ResumeLayout(false);
			this.UIGroupBox6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlUtil)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The six buttons share one handler, which picks the action by the button's Name, so a
		/// renamed button must also be renamed in that switch.
		/// </summary>
		private void UCEntityPropertyUtilsIns_Load(object sender, System.EventArgs e)
		{
			// Support for the various Control InsAdds the user inputs
			this.simpleButtonInsAdd.Click			+= new System.EventHandler(EventHandlerButtonClick);
			this.simpleButtonInsDelete.Click		+= new System.EventHandler(EventHandlerButtonClick);
			this.simpleButtonInsEdit.Click			+= new System.EventHandler(EventHandlerButtonClick);
			this.simpleButtonUtilsAdd.Click			+= new System.EventHandler(EventHandlerButtonClick);
			this.simpleButtonUtilsDelete.Click		+= new System.EventHandler(EventHandlerButtonClick);
			this.simpleButtonUtilsEdit.Click		+= new System.EventHandler(EventHandlerButtonClick);

			// Double-click and Enter both open the form for the current row, just as the Edit
			// buttons do.
			this.gridControlIns.DoubleClick			+= new System.EventHandler(this.gridControlIns_DoubleClick);
			this.gridControlUtil.DoubleClick		+= new System.EventHandler(this.gridControlUtil_DoubleClick);

			this.gridControlIns.KeyUp				+= new System.Windows.Forms.KeyEventHandler(this.gridControlIns_KeyUp);
			this.gridControlUtil.KeyUp				+= new System.Windows.Forms.KeyEventHandler(this.gridControlUtil_KeyUp);

			// Attaching Resize here means the half-height split only applies to resizes after
			// loading.
			this.Resize								+= new System.EventHandler(this.UCEntityPropertyUtilsIns_Resize);
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout();

			// The column definitions use the same names as the mainTableName passed when each grid
			// is loaded.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlUtil,	  "PropertyUtility",		false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlIns,	 "PropertyInsurance",	false);
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{		
			// Only the primary key is stored here; both grid queries bind m_EntityFKColValue as
			// @PARAM_1.
			m_EntityPKColValue	= primaryKeyValue;

			EntityDataLoadGridIns();
			EntityDataLoadGridUtils();

			// The state change runs after both grids are filled.
			EntityUIChangeState(this, true);
		}

		/// <summary>
		/// Load data for Ins grid.
		/// </summary>
		private void EntityDataLoadGridIns()
		{
			PTMDBAccess dbAccess = new PTMDBAccess();

			// The comma joins are inner joins, so an insurance row is left out unless it has both
			// a matching contact and a matching insurance type.
			string sqlPrnFields			=
				"\r\n" +
				"	select\r\n"												+
				"		Description,\r\n"										+
				"		ContactName,\r\n"										+
				"		PInsReference,\r\n"										+
				"		PInsExpireDate,\r\n"									+
				"		PInsInsuredAmmount,\r\n"								+
				"		PInsPrint,\r\n"											+
				"		PInsEarlyWarning,\r\n"									+
				"		PInsEarlyWarningWeeks,\r\n"								+
				"		PInsId\r\n"												+
				"	from\r\n"													+
				"		PropertyInsurance,\r\n"									+
				"		Contact,\r\n"											+
				"		InsuranceType\r\n"										+
				"	where\r\n"													+
				"		PInsPropertyDetailId   = @PARAM_1\r\n"					+
				"	and PInsContactId		  = ContactId\r\n"					+
				"	and InsuranceTypeId		= PInsInsuranceTypeId\r\n"			+
				"	";		

			string mainTableName			= "PropertyInsurance";

			DataTable gridDataTable;
			gridDataTable = dbAccess.TableDataLoadFreeSQL(sqlPrnFields, mainTableName, new ArrayList(new string [] {this.m_EntityFKColValue}));

			//Disable unnecessary buttons
			this.simpleButtonInsDelete.Enabled			= ! (	gridDataTable.Rows.Count == 0 );
			this.simpleButtonInsEdit.Enabled			= ! (	gridDataTable.Rows.Count == 0 );

			FillGridWithData(this.gridControlIns, gridDataTable, true);
		}

		/// <summary>
		/// Load data for Utils grid.
		/// </summary>
		private void EntityDataLoadGridUtils()
		{
			PTMDBAccess dbAccess = new PTMDBAccess();

			// Unlike the insurance query, Contact is left-joined, so a utility with no contact
			// still appears with an empty ContactName; a missing utility type still drops the row.
			string sqlPrnFields			=
				"\r\n" +
				"	select\r\n"												+
				"		PUtilId,\r\n"											+
				"		TypePropertyUtilityName,\r\n"							+
				"		ContactName,\r\n"										+
				"		PUtilReference,\r\n"									+
				"		PUtilPrint\r\n"											+
				"	from\r\n"													+
				"		(\r\n"													+
				"			PropertyUtility\r\n"								+
				"				inner join TypePropertyUtility\r\n"				+
				"					on PropertyUtility.PUtilUtilityTypeId = TypePropertyUtility.TypePropertyUtilityId\r\n"+
				"		)\r\n"													+
				"			left join Contact\r\n"								+
				"				on PropertyUtility.PUtilContactId = Contact.ContactId\r\n" +
				"	where\r\n"													+
				"		PUtilPropertyDetailId  = @PARAM_1\r\n"					+
				"	";		

			string mainTableName			= "PropertyUtility";

			DataTable gridDataTable;
			gridDataTable = dbAccess.TableDataLoadFreeSQL(sqlPrnFields, mainTableName, new ArrayList(new string [] {this.m_EntityFKColValue}));

			//Disable unnecessary buttons
			this.simpleButtonUtilsDelete.Enabled			= ! (	gridDataTable.Rows.Count == 0 );
			this.simpleButtonUtilsEdit.Enabled			= ! (	gridDataTable.Rows.Count == 0 );

			FillGridWithData(this.gridControlUtil, gridDataTable, true);
		}

		/// <summary>
		/// Always reports success and writes nothing itself.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		/// <summary>
		/// Always reports success and deletes nothing itself.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}

		private void EventHandlerButtonClick(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton s	= sender as DevExpress.XtraEditors.SimpleButton;

			// If TestForExistingRecord fails, no button acts at all, Add included.
			if (!TestForExistingRecord())
				return;

			switch (s.Name)
			{
				// Add passes an empty id, which the form receives as its primary key value.
				case "simpleButtonInsAdd":
					ShowManageFormInsurance("");
					break;
				case "simpleButtonInsEdit":
					ShowManageFormInsurance(this.GetEntityColumnValue(this.gridControlIns, "PInsId"));
					break;
				// After the delete the grid is reloaded, which also re-disables Edit and Delete if
				// the last row went.
				case "simpleButtonInsDelete":
					EntityDataDeleteGridRow(this.gridControlIns, "PInsId",	PTMGUIDecorator.Instance.GetResourceDef("PropertyInsurance").resourceText);
					EntityDataLoadGridIns();
					break;
				case "simpleButtonUtilsAdd":
					ShowManageFormUtils("");
					break;
				case "simpleButtonUtilsEdit":
					ShowManageFormUtils(this.GetEntityColumnValue(this.gridControlUtil, "PUtilId"));
					break;
				case "simpleButtonUtilsDelete":
					EntityDataDeleteGridRow(this.gridControlUtil, "PUtilId",	PTMGUIDecorator.Instance.GetResourceDef("PropertyUtility").resourceText);
					EntityDataLoadGridUtils();
					break;
				// Reached only when a button wired to this handler has a Name missing from the
				// cases above.
				default:
					throw new System.Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		private void ShowManageFormUtils(string utilID)
		{
			// The check is repeated here because the double-click and Enter paths call this method
			// directly, without going through the button handler.
			if (!TestForExistingRecord())
				return;

			FormBaseEntity f	= new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyUtil();
			f.EntityForeignKeyValue		= this.m_EntityFKColValue;
			f.EntityPrimaryKeyValue		= utilID;
			// ShowDialog blocks until the form closes; only then is it disposed and the grid
			// reloaded, so changes made in the form show up.
			f.ShowDialog(PTMCSession.SessionInstance.MainForm);
			f.Dispose(); 
			f = null;

			EntityDataLoadGridUtils();
		}

		private void ShowManageFormInsurance(string insID)
		{
			if (!TestForExistingRecord())
				return;

			FormBaseEntity f	= new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyIns();
			f.EntityForeignKeyValue		= this.m_EntityFKColValue;
			f.EntityPrimaryKeyValue		= insID;
			f.ShowDialog(PTMCSession.SessionInstance.MainForm);
			f.Dispose(); 
			f = null;

			EntityDataLoadGridIns();
		}

		private void gridControlIns_DoubleClick(object sender, System.EventArgs e)
		{
			// The form opens only when TestForValidClick accepts the event arguments.
			if (TestForValidClick(e))
				ShowManageFormInsurance(this.GetEntityColumnValue(this.gridControlIns, "PInsId"));
		}

		private void gridControlUtil_DoubleClick(object sender, System.EventArgs e)
		{
			if (TestForValidClick(e))
				ShowManageFormUtils(this.GetEntityColumnValue(this.gridControlUtil, "PUtilId"));
		}

		/// <summary>
		/// The insurance box is docked to the bottom, so it takes half the height and the utility
		/// box fills the rest; for example a height of 507 gives 253 by integer division.
		/// </summary>
		private void UCEntityPropertyUtilsIns_Resize(object sender, System.EventArgs e)
		{
			this.UIGroupBox7.Height 								= (this.Height / 2);
		}

		private void gridControlIns_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Unlike double-click, Enter opens the form without TestForValidClick, using whichever
			// row is current.
			if (e.KeyCode == Keys.Enter)
				ShowManageFormInsurance(this.GetEntityColumnValue(this.gridControlIns, "PInsId"));
		}

		private void gridControlUtil_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				ShowManageFormUtils(this.GetEntityColumnValue(this.gridControlUtil, "PUtilId"));
		}
	}
}

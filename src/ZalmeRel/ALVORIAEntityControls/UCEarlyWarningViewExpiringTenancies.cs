/*
 * Lists the session portfolio's tenancies that end inside their property's early-warning window,
 * and lets the user hide or show the warnings of the selected row's property. EntityDataLoad and
 * the show-all check box both call LoadGridTenancies, which picks one of two queries and fills
 * gridControl3. The two buttons, wired on Load, share simpleButtonEventHide: it writes the
 * property's EarlyWarningHidden flag through ManageHiddenFlag, then reloads with the check box's
 * current state. DecorateLayout applies the grid layout stored under GRID_EARLY_WARNING_VIEW. Save
 * and delete do nothing, because the only write happens at once on a button press.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Early warning view of the tenancies about to end.
	/// </summary>
	public class UCEarlyWarningViewExpiringTenancies : UCEntityBase
	{
		#region Constants 
		/// <summary>
		/// Key under which DecorateLayout asks the decorator for this grid's layout and columns;
		/// the finances view uses a different key.
		/// </summary>
		private const string GRID_EARLY_WARNING_VIEW	= "EarlyWarningTenanciesView";


		#endregion

		#region Members managed with WindowsForms designer		
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		/// <summary>
		/// Show-all toggle: when checked, LoadGridTenancies also lists properties whose warnings
		/// are hidden. Every reload reads its current state.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit checkEdit2;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		/// <summary>
		/// Hide button: its Tag "4740" is the case simpleButtonEventHide matches to set the hidden
		/// flag.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		/// <summary>
		/// Show button: its Tag "4741" clears the hidden flag. Changing either Tag without changing
		/// that switch makes a click throw.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton6;
		private System.Windows.Forms.Panel Xpanel3;
		private AlteRix.PTMUI.UICaption uiCaption3;		
		private DevExpress.XtraGrid.GridControl gridControl3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		#endregion
		private System.ComponentModel.Container components = null;

		#region Constructor 
		public UCEarlyWarningViewExpiringTenancies():base()
		{
			InitializeComponent();																
		}
		#endregion

		#region Dispose 
		protected override void Dispose(bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.Xpanel3 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.gridControl3 = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel7 = new System.Windows.Forms.Panel();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption3 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.Xpanel3.SuspendLayout();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.panel7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			this.uiButtonBar3.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridView1
			// 
			this.gridView1.GridControl = null;
			this.gridView1.Name = "gridView1";
			// 
			// Xpanel3
			// 
			this.Xpanel3.Controls.Add(this.panel6);
			this.Xpanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Xpanel3.Location = new System.Drawing.Point(3, 3);
			this.Xpanel3.Name = "Xpanel3";
			this.Xpanel3.Size = new System.Drawing.Size(711, 507);
			this.Xpanel3.TabIndex = 8;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.gridControl3);
			this.panel6.Controls.Add(this.panel7);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(711, 507);
			this.panel6.TabIndex = 11;
			// 
			// gridControl3
			// 
			this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl3.EmbeddedNavigator.Name = "";
			this.gridControl3.Location = new System.Drawing.Point(0, 0);
			this.gridControl3.MainView = this.gridView3;
			this.gridControl3.Name = "gridControl3";
			this.gridControl3.Size = new System.Drawing.Size(631, 507);
			this.gridControl3.TabIndex = 12;
			this.gridControl3.Text = "gridControl3";
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this.gridControl3;
			this.gridView3.Name = "gridView3";
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.checkEdit2);
			this.panel7.Controls.Add(this.uiButtonBar3);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel7.DockPadding.Left = 3;
			this.panel7.Location = new System.Drawing.Point(631, 0);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(80, 507);
			this.panel7.TabIndex = 11;
			// 
			// checkEdit2
			// 
			this.checkEdit2.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEdit2.Location = new System.Drawing.Point(3, 49);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = "4742";

			this.checkEdit2.Size = new System.Drawing.Size(77, 19);
			this.checkEdit2.StyleController = this.styleControllerCheckBox;
			this.checkEdit2.TabIndex = 41;
			this.checkEdit2.Tag = "4742";
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButton5);
			this.uiButtonBar3.Controls.Add(this.simpleButton6);
			this.uiButtonBar3.ControlsAreHoriznontal = false;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar3.Location = new System.Drawing.Point(3, 0);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(77, 49);
			this.uiButtonBar3.TabIndex = 1;
			// 
			// simpleButton5
			// 
			this.simpleButton5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton5.Location = new System.Drawing.Point(0, 0);
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size(76, 20);
			this.simpleButton5.StyleController = this.styleControllerButton;
			this.simpleButton5.TabIndex = 37;
			this.simpleButton5.Tag = "4740";
			this.simpleButton5.Text = "4740";

			// 
			// simpleButton6
			// 
			this.simpleButton6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton6.Location = new System.Drawing.Point(0, 25);
			this.simpleButton6.Name = "simpleButton6";
			this.simpleButton6.Size = new System.Drawing.Size(76, 20);
			this.simpleButton6.StyleController = this.styleControllerButton;
			this.simpleButton6.TabIndex = 38;
			this.simpleButton6.Tag = "4741";
			this.simpleButton6.Text = "4741";

			// 
			// uiCaption3
			// 
			this.uiCaption3.Image = null;
			this.uiCaption3.Location = new System.Drawing.Point(0, 0);
			this.uiCaption3.Name = "uiCaption3";
			this.uiCaption3.Size = new System.Drawing.Size(172, 33);
			this.uiCaption3.TabIndex = 0;
			this.uiCaption3.TabStop = false;

			// 
			// UCEarlyWarningViewExpiringTenancies
			// 
			this.Controls.Add(this.Xpanel3);
			this.DockPadding.All = 3;
			this.Name = "UCEarlyWarningViewExpiringTenancies";
			this.Size = new System.Drawing.Size(717, 513);
			this.Load += new System.EventHandler(this.UCEarlyWarningViewExpiringTenancies_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.Xpanel3.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.panel7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			this.uiButtonBar3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region UCEarlyWarningViewExpiringTenancies_Load 

		/// <summary>
		/// Wires the check box and both buttons only once the control has loaded, so none of them
		/// reloads or writes before then. Both buttons share one handler and are told apart by Tag.
		/// </summary>
		private void UCEarlyWarningViewExpiringTenancies_Load(object sender, System.EventArgs e)
		{
			checkEdit2.EditValueChanged +=new EventHandler(checkEdit2_EditValueChanged);

			simpleButton5.Click +=new EventHandler(this.simpleButtonEventHide);
			simpleButton6.Click +=new EventHandler(this.simpleButtonEventHide);
		}
		#endregion

		#region ENTITY BASE COLLABORATION METHODS 
		#region EntityDataLoad 
		/// <summary>
		/// EntityLoad
		/// </summary>
		/// <param name="primaryKeyValue">Load arguments</param>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// The finally block restores the default cursor whether or not loading fails.
			try
			{
				Cursor = Cursors.WaitCursor;

				// Stored for the base class but never used as a filter here; the rows come from
				// the session's portfolio.
				m_EntityPKColValue = primaryKeyValue;

				// Uses the check box's current state, so a reload keeps whatever the user last
				// chose.
				LoadGridTenancies(checkEdit2.Checked);

			}
			catch
			{
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		#endregion 

		#region LoadGridTenancies 
		/// <summary>
		/// Loads the tenancies of the session's portfolio whose property has its early warning on and
		/// whose end falls inside that property's warning period: strictly between 0 and
		/// 7 * EarlyWarningWeeks days from today. Hidden warnings (hidden per property) are listed
		/// only with bShowAll.
		/// </summary>
		private void LoadGridTenancies(bool bShowAll)
		{
			// Example: EarlyWarningWeeks 4 gives a 28-day window. A tenancy with 27 days left is
			// listed, one with 28 days left is not, and one ending today (0 days) is not either.
			string strSQL = bShowAll ? SQL_SHOW_ALL : SQL_SHOW_WARNINGS;

			PTMDBAccess dbAccess							= new PTMDBAccess();
			// The single list entry is the session portfolio's id, which the query compares with
			// PropertyDetail.PortfolioId through @PARAM_1.
			System.Data.DataTable dataTable					= dbAccess.TableDataLoadFreeSQL(strSQL, "TenantHistory", new ArrayList(new string[1] { PTMCSession.SessionInstance.Portfolio.PortfolioID }));

			// Populate the grid.
			FillGridWithData(gridControl3, dataTable, true);
		}

		/// <summary>
		/// Same as SQL_SHOW_WARNINGS except for the EarlyWarningHidden = false filter;
		/// EarlyWarningHidden is still returned as a column.
		/// </summary>
		private const string SQL_SHOW_ALL = @"
	select
		TenantHistory.TenantHistoryId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyName,
		PropertyDetail.EarlyWarningHidden,
		Tenant.FName & ' ' & Tenant.LName as TenantName,
		DateDiff('d',Now(), TenantHistory.EndDate ) as DaysLeft
	from
		TenantHistory,
		PropertyDetail,
		Tenant
	where
			TenantHistory.PropertyId					= PropertyDetail.PropertyId
		and TenantHistory.TenantId						= Tenant.TenantId
		and PropertyDetail.PortfolioId					= @PARAM_1
		and PropertyDetail.EarlyWarning					= true
		and DateDiff('d', Now(), TenantHistory.EndDate ) > 0
		and DateDiff('d', Now(), TenantHistory.EndDate ) < (7 * PropertyDetail.EarlyWarningWeeks)
	order by
		TenantHistory.EndDate
		";

		/// <summary>
		/// The hidden flag lives on PropertyDetail, so hiding from one row drops every tenancy of
		/// that property from this list.
		/// </summary>
		private const string SQL_SHOW_WARNINGS = @"
	select
		TenantHistory.TenantHistoryId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyName,
		PropertyDetail.EarlyWarningHidden,
		Tenant.FName & ' ' & Tenant.LName as TenantName,
		DateDiff('d',Now(), TenantHistory.EndDate ) as DaysLeft
	from
		TenantHistory,
		PropertyDetail,
		Tenant
	where
			TenantHistory.PropertyId					= PropertyDetail.PropertyId
		and TenantHistory.TenantId						= Tenant.TenantId
		and PropertyDetail.PortfolioId					= @PARAM_1
		and PropertyDetail.EarlyWarning					= true
		and PropertyDetail.EarlyWarningHidden			= false
		and DateDiff('d', Now(), TenantHistory.EndDate ) > 0
		and DateDiff('d', Now(), TenantHistory.EndDate ) < (7 * PropertyDetail.EarlyWarningWeeks)
	order by
		TenantHistory.EndDate
		";
		#endregion 
		#region EntityDataSave 
		/// <summary>
		/// Always true: the grid is read-only, and the hidden flag has already been written by
		/// ManageHiddenFlag.
		/// </summary>
		public override bool EntityDataSave()
		{

			return true;
		}
		#endregion 
		#region EntityDataDelete 
		/// <summary>
		/// Always true; this view deletes nothing.
		/// </summary>
		public override bool EntityDataDelete()
		{

			return true;
		}
		#endregion
		#region DecorateLayout 
		public override void DecorateLayout()
		{
			base.DecorateLayout();

		

			// The grid's layout and columns are looked up by GRID_EARLY_WARNING_VIEW;
			// renaming that constant changes which layout is applied.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns((DevExpress.XtraGrid.GridControl)gridControl3, GRID_EARLY_WARNING_VIEW, false);
		}
		#endregion
		#endregion

		#region ManageHiddenFlag
		/// <summary>
		/// Sets or clears the hidden column of one row in strTableName, found by its key column,
		/// and saves it in its own transaction. The table name picks the column pair; only
		/// "PropertyDetail" is passed in this class.
		/// </summary>
		private void ManageHiddenFlag(string 	strTableName,
									string 	pkValue,
									bool 	bHidden)
		{

			string strHiddenFieldName	= "";
			string			strPKField 		= "";

			switch (strTableName)
			{
				case "PropertyDetail": 
					strHiddenFieldName		= "EarlyWarningHidden";
					strPKField				= "PropertyId";
					break;
				case "PropertyInsurance": 
					strHiddenFieldName		= "PInsEarlyWarningHidden";
					strPKField				= "PInsId";
					break;
				case "PropertySafetyCert": 
					strHiddenFieldName		= "PCSEarlyWarningHidden";
					strPKField				= "PCSId";
					break;
				// An unknown table throws before anything is read, even when pkValue is empty.
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}

			// With no key, such as when no row is selected, it returns without touching the
			// database.
			if (pkValue.Length == 0)
				return;

			PTMDBAccess dbAccess		= new PTMDBAccess();

			System.Data.DataTable dataTableObject = dbAccess.TableDataLoad(strTableName, new PTMDBParameterSimple(strPKField, pkValue), false);

			// If the key matches no row, there is nothing to update, so nothing is saved.
			if (dataTableObject.Rows.Count == 0)
				return;


			// Save everything knowing what to save, otherwise transactions would be undoable!
			try
			{
				// Only the first loaded row is changed.
				dataTableObject.Rows[0][strHiddenFieldName]		= bHidden;

				dbAccess.TransactionStart();
				dbAccess.TableDataSave(dataTableObject, strPKField, this);
				dbAccess.TransactionCommit();

			}
			catch (Exception Ex)
			{
				// Logging
				PTMCSession.LogEventToFile(Ex, dataTableObject);
				// On failure the error is logged with the table, the transaction is rolled back
				// and the message is shown. The method still returns normally, so the caller goes
				// on to reload the grid.
				dbAccess.TransactionRollBack();
				MessageBox.Show(this, Ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Grid Safety Certs 
		#region simpleButtonEvent 
		/// <summary>
		/// Hides or shows the warning of the selected row. The button Tag values must
		/// match these cases; any other tag throws.
		/// </summary>
		private void simpleButtonEventHide(object sender, EventArgs e)
		{
			SimpleButton	sButton	= sender as SimpleButton;

			if (sButton.Tag == null)
				return;

			// Both cases act on the PropertyId of gridControl3's current row: "4740" passes true
			// (hide) and "4741" passes false (show).
			switch (sButton.Tag.ToString())
			{
				case "4740":
					// Get selected primary key
					ManageHiddenFlag("PropertyDetail", GetEntityColumnValue(gridControl3, "PropertyId"), true);
					break;

				case "4741":
					// Get selected primary key
					ManageHiddenFlag("PropertyDetail", GetEntityColumnValue(gridControl3, "PropertyId"), false);
					break;

				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}

			// RELOAD the data grid
			LoadGridTenancies(checkEdit2.Checked);
		}
		#endregion 
		#region checkEdit2_EditValueChanged
		private void checkEdit2_EditValueChanged(object sender, EventArgs e)
		{
			// Re-runs the query with the new state; unchecking drops the tenancies of hidden
			// properties from the grid.
			LoadGridTenancies(checkEdit2.Checked);
		}
		#endregion
		#endregion

	}
}

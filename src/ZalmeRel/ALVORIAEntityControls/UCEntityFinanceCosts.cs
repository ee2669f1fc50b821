/*
 * Shows the finance charges tied to one entity key in a grid and lets the user add, edit or delete
 * them through a modal form. EntityDataLoad stores the key in m_EntityPKColValue, loads a related
 * table into m_EntityData, then calls DoLoadGrid, which queries the charges for that key and
 * refills the grid. Every add, edit, delete, double-click or Enter path ends in DoLoadGrid, so the
 * grid and the Edit/Delete button state are requeried after each change. The base-class save and
 * delete overrides do no work, because changes are made by the grid actions themselves.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using AlteRix.PTMUI;
using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using AlteRix;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for UCEntityFinanceCosts.
	/// </summary>
	public class UCEntityFinanceCosts: UCEntityBase
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel4;
		private DevExpress.XtraGrid.GridControl gridControlFee;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFeeDelete;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFeeEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFeeAdd;
		private System.ComponentModel.Container components = null;

		public UCEntityFinanceCosts()
		{
			InitializeComponent();
			
			m_EntityPKColName = "FinanceChargeId";
			m_EntityTableName = "FinanceCharge";		
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gridControlFee = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel4 = new System.Windows.Forms.Panel();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonFeeDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFeeEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFeeAdd = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlFee)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel4.SuspendLayout();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gridControlFee);
			this.groupBox1.Controls.Add(this.panel4);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(739, 535);
			this.groupBox1.TabIndex = 42;
			this.groupBox1.TabStop = false;
			// 
			// gridControlFee
			// 
			this.gridControlFee.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlFee.EmbeddedNavigator
			// 
			this.gridControlFee.EmbeddedNavigator.Name = "";
			this.gridControlFee.Location = new System.Drawing.Point(3, 16);
			this.gridControlFee.MainView = this.gridView1;
			this.gridControlFee.Name = "gridControlFee";
			this.gridControlFee.Size = new System.Drawing.Size(625, 516);
			this.gridControlFee.TabIndex = 33;
			this.gridControlFee.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControlFee;
			this.gridView1.Name = "gridView1";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.uiButtonBar1);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel4.Location = new System.Drawing.Point(628, 16);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(108, 516);
			this.panel4.TabIndex = 32;
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonFeeAdd);
			this.uiButtonBar1.Controls.Add(this.simpleButtonFeeEdit);
			this.uiButtonBar1.Controls.Add(this.simpleButtonFeeDelete);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar1.DockPadding.Right = 1;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(108, 185);
			this.uiButtonBar1.TabIndex = 32;
			// 
			// simpleButtonFeeDelete
			// 
			this.simpleButtonFeeDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFeeDelete.Location = new System.Drawing.Point(11, 56);
			this.simpleButtonFeeDelete.Name = "simpleButtonFeeDelete";
			this.simpleButtonFeeDelete.Size = new System.Drawing.Size(86, 23);
			this.simpleButtonFeeDelete.StyleController = this.styleControllerButton;
			this.simpleButtonFeeDelete.TabIndex = 12;
			this.simpleButtonFeeDelete.Tag = "1049";
			this.simpleButtonFeeDelete.Text = "1049";
			// 
			// simpleButtonFeeEdit
			// 
			this.simpleButtonFeeEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFeeEdit.Location = new System.Drawing.Point(11, 28);
			this.simpleButtonFeeEdit.Name = "simpleButtonFeeEdit";
			this.simpleButtonFeeEdit.Size = new System.Drawing.Size(86, 23);
			this.simpleButtonFeeEdit.StyleController = this.styleControllerButton;
			this.simpleButtonFeeEdit.TabIndex = 16;
			this.simpleButtonFeeEdit.Tag = "1048";
			this.simpleButtonFeeEdit.Text = "1048";
			// 
			// simpleButtonFeeAdd
			// 
			this.simpleButtonFeeAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFeeAdd.Location = new System.Drawing.Point(11, 0);
			this.simpleButtonFeeAdd.Name = "simpleButtonFeeAdd";
			this.simpleButtonFeeAdd.Size = new System.Drawing.Size(86, 23);
			this.simpleButtonFeeAdd.StyleController = this.styleControllerButton;
			this.simpleButtonFeeAdd.TabIndex = 17;
			this.simpleButtonFeeAdd.Tag = "1047";
			this.simpleButtonFeeAdd.Text = "1047";
			// 
			// UCEntityFinanceCosts
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UCEntityFinanceCosts";
			this.Size = new System.Drawing.Size(739, 535);
			this.Load += new System.EventHandler(this.UCEntityFinanceCosts_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlFee)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel4.ResumeLayout(false);
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void UCEntityFinanceCosts_Load(object sender, System.EventArgs e)
		{
			// At design time the control is neither decorated nor wired to its button handlers.
			if(this.DesignMode)return;

			//Decorate the layout remember ALLWAYS TO CALL THIS IN ALL USERCONTROLS
			DecorateLayout();

			#region Events
			// Button handlers are attached here on Load rather than in DoLoadGrid, so a grid
			// refresh never adds them again.
			this.simpleButtonFeeAdd.Click += new System.EventHandler(this.simpleButtonFeeAdd_Click);
			this.simpleButtonFeeEdit.Click += new System.EventHandler(this.simpleButtonFeeEdit_Click);
			this.simpleButtonFeeDelete.Click += new System.EventHandler(this.simpleButtonFeeDelete_Click);
			#endregion
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout();

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlFee, "FinanceCharge", false);
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			// An empty key leaves the stored key, data set and grid as they were, and no query
			// runs.
			if(primaryKeyValue.Length == 0)
				return;

			//Set 
			m_EntityPKColValue = primaryKeyValue;

			PTMDBAccess  dbAccess = new PTMDBAccess();

			//Load DataTable and create a dynamic DataSet
			DataTable dtResult = dbAccess.TableDataLoad("Selling", new PTMDBParameterSimple("PropertyId", m_EntityPKColValue), true);
			// A fresh DataSet replaces any earlier one, so nothing from a previously loaded key is
			// kept.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dtResult);

			//Load Grid
			DoLoadGrid();
		}

		private void DoLoadGrid()
		{
			PTMDBAccess  dbAccess = new PTMDBAccess();
			// Charges are joined to their type row, filtered by FinanceChargeMALId equal to the
			// stored key and ordered by FinanceChargeDate. Single quotes in the key are doubled
			// before it goes into the literal, e.g. key A'B becomes 'A''B'; a null key becomes ''
			// and matches only charges with an empty id.
			DataTable dtResult = dbAccess.TableDataLoadFreeSQL(String.Format(@"
select * from 
	FinanceCharge,
	FinanceChargeType
where
	FinanceChargeType.FinanceChargeTypeId = FinanceCharge.FinanceChargeTypeId
and FinanceChargeMALId = '{0}'
order by 
	FinanceChargeDate", (this.m_EntityPKColValue == null ? "" : this.m_EntityPKColValue.Replace("'", "''"))), "FinanceCharge", null);

			FillGridWithData(this.gridControlFee, dtResult, true);

			//ENABLE/DISABLE CONTROLS
			this.simpleButtonFeeEdit.Enabled = (dtResult.Rows.Count > 0 ? true : false);
			this.simpleButtonFeeDelete.Enabled = (dtResult.Rows.Count > 0 ? true : false);

			#region Events GRID
			// Removing each handler before adding it keeps exactly one subscription however often
			// DoLoadGrid runs; otherwise one double-click would open the form once per earlier
			// refresh.
			this.gridControlFee.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.gridControlFee_KeyUp);
			this.gridControlFee.DoubleClick -= new System.EventHandler(this.gridControlFee_DoubleClick);
			this.gridControlFee.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlFee_KeyUp);
			this.gridControlFee.DoubleClick += new System.EventHandler(this.gridControlFee_DoubleClick);
			#endregion
		}

		public override bool EntityDataDelete()
		{
			//do nothing since the manyal entities are grid driven.
			//look at simpleButtonFeeDelete_Click event.
			return true;
		}

		public override bool EntityDataSave()
		{
			//do nothing since the manyal entities are grid driven.
			//look at simpleButtonFeeAdd_Click and/or simpleButtonFeeEdit_Click events.	
			return true;
		}

		private void simpleButtonFeeAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A new charge needs an owning key, so a blank or whitespace-only key shows an
				// information message and opens no form.
				if(this.m_EntityPKColValue.Trim().Length == 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("4122").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// An empty primary key asks the form for a new record; the owning key reaches it
				// separately as the foreign key.
				ShowFinanceChargeForm("");
				DoLoadGrid();
			}
			catch(Exception ex)
			{
				// Any exception from the form or the reload is shown as an error message instead
				// of leaving the handler.
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void simpleButtonFeeEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The FinanceChargeId read from the grid selects which charge the form edits.
				ShowFinanceChargeForm(GetEntityColumnValue(this.gridControlFee, "FinanceChargeId"));
				DoLoadGrid();
			}
			catch( Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void simpleButtonFeeDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The row's FinanceChargeId and a resource message are passed on; the requery
				// afterwards updates the rows and the button state.
				EntityDataDeleteGridRow(this.gridControlFee, "FinanceChargeId", PTMGUIDecorator.Instance.GetResourceDef("4088").resourceText);
				this.DoLoadGrid();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	

		private void ShowFinanceChargeForm(string strPKey)
		{
			FormBaseEntity frm = new FormEntityFinanceCharges();
			frm.EntityForeignKeyValue = this.m_EntityPKColValue;
			frm.EntityPrimaryKeyValue = strPKey;
			// ShowDialog blocks until the form closes; the form is disposed straight after, and
			// the grid is reloaded here so double-click and Enter edits also refresh.
			frm.ShowDialog(PTMCSession.SessionInstance.MainForm);
            frm.Dispose(); frm = null;
			DoLoadGrid();
		}

		private void gridControlFee_DoubleClick(object sender, System.EventArgs e)
		{
			// Only clicks that TestForValidClick accepts open the form.
			if(TestForValidClick(e) == true)
			{
				this.ShowFinanceChargeForm(GetEntityColumnValue(this.gridControlFee, "FinanceChargeId"));
			}
		}

		private void gridControlFee_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter opens the same edit form as a double-click.
			if(e.KeyCode == Keys.Enter)
			{
				this.ShowFinanceChargeForm(GetEntityColumnValue(this.gridControlFee, "FinanceChargeId"));
			}
		}

	}
}

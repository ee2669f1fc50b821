/*
 * Shows three grids of property maintenance cost rows for one property, each loaded by a type code
 * ('1' repair grid, '2' furniture grid, '3' fixtures grid) and limited to the current tax year
 * unless that grid's check box asks for all years. EntityDataLoad stores the property key in
 * m_EntityPKColValue, reloads the three grids and reads the property detail row into m_propData,
 * and every later grid action relies on that key. Add and edit buttons, double-clicks and the
 * Return key open a per-type dialog, while the delete buttons remove the selected row; each path
 * then reloads only the affected grid. EntityDataSave writes back only the wear-and-tear flag on
 * the property detail row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using ZalmeRel.ALVORIAEntityForms;
namespace ZalmeRel.ALVORIAEntityControls
{
    /// <summary>
    /// Lists the maintenance and repair, furniture and fixture costs of a property.
    /// </summary>
    public class UCEntityPropertyMaintenanceRepair : UCEntityBase
    {
		// Grid resources
		private const string GRID_MAINTENANCE_MAINTENANCE_REPAIR	= "PropertyMaintenanceMainRepair";
		/// <summary>
		/// Like the repair key above, these names are resource keys: DecorateLayout passes them to
		/// set up grid columns, and the delete handlers show their resource text in the
		/// confirmation prompt.
		/// </summary>
		private const string GRID_MAINTENANCE_MAINTENANCE_FURNITURE = "PropertyMaintenanceFurnituring";
		private const string GRID_MAINTENANCE_MAINTENANCE_FIXXTURES = "PropertyMaintenanceFixtures";

		/// <summary>
		/// Holds the PropertyDetail table for the current property, loaded by
		/// TenPecentWearAndTearRead. EntityDataSave writes into Rows[0], so EntityDataLoad must
		/// have run before any save.
		/// </summary>
		private DataTable m_propData;

		/// <summary> 
		/// Standard Designer Variable;
		/// </summary>
		private AlteRix.PTMUI.UIGroupBox		uiGroupBoxFurn;
		private AlteRix.PTMUI.UIGroupBox		uiGroupBoxFix;
		private AlteRix.PTMUI.UIGroupBox		uiGroupBoxMR;
		private AlteRix.PTMUI.UIButtonBar		uiButtonBar2;
		private AlteRix.PTMUI.UIButtonBar		uiButtonBar3;
		private AlteRix.PTMUI.UIButtonBar		uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFurnDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFurnEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFurnAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFixDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFixEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonFixAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonMaintDel;
		private System.Windows.Forms.Panel			panel2;
		private System.Windows.Forms.Panel			panel3;
		private System.Windows.Forms.Panel			panel1;
		private System.Windows.Forms.Panel panel4;
		private DevExpress.XtraEditors.CheckEdit checkEditFurn;
		private DevExpress.XtraEditors.CheckEdit checkEditFix;
		private DevExpress.XtraEditors.CheckEdit checkEditMaint;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraGrid.GridControl gridControlFurn;
		private DevExpress.XtraGrid.GridControl gridControlFix;
		private DevExpress.XtraGrid.GridControl gridControlMaint;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar4;
		private System.Windows.Forms.Panel panel5;
		private DevExpress.XtraEditors.CheckEdit checkEdit10PercWT;
		private DevExpress.XtraEditors.SimpleButton simpleButtonMaintEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonMaintAdd;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; the handlers for the buttons, check boxes and grids are
		/// attached later in the Load handler.
		/// </summary>
		public UCEntityPropertyMaintenanceRepair()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#region Class Overrides and Initialization

		#region Component Designer generated code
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel5 = new System.Windows.Forms.Panel();
			this.checkEdit10PercWT = new DevExpress.XtraEditors.CheckEdit();
			this.panel4 = new System.Windows.Forms.Panel();
			this.uiGroupBoxFurn = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlFurn = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkEditFurn = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonFurnAdd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFurnEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFurnDel = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBoxFix = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlFix = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3 = new System.Windows.Forms.Panel();
			this.checkEditFix = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonFixAdd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFixEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonFixDel = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBoxMR = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlMaint = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkEditMaint = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonMaintAdd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonMaintEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonMaintDel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit10PercWT.Properties)).BeginInit();
			this.panel4.SuspendLayout();
			this.uiGroupBoxFurn.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlFurn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditFurn.Properties)).BeginInit();
			this.uiButtonBar2.SuspendLayout();
			this.uiGroupBoxFix.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlFix)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditFix.Properties)).BeginInit();
			this.uiButtonBar3.SuspendLayout();
			this.uiGroupBoxMR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlMaint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditMaint.Properties)).BeginInit();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.checkEdit10PercWT);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(5, 5);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(578, 22);
			this.panel5.TabIndex = 46;
			// 
			// checkEdit10PercWT
			// 
			this.checkEdit10PercWT.Location = new System.Drawing.Point(6, 2);
			this.checkEdit10PercWT.Name = "checkEdit10PercWT";
			this.checkEdit10PercWT.Properties.AutoHeight = false;
			this.checkEdit10PercWT.Properties.Caption = "10% Wear and Tear";
			this.checkEdit10PercWT.Size = new System.Drawing.Size(135, 19);
			this.checkEdit10PercWT.StyleController = this.styleControllerCheckBox;
			this.checkEdit10PercWT.TabIndex = 45;
			this.checkEdit10PercWT.Tag = "PropertyDetail.TenPercentWearAndTear";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.uiGroupBoxFurn);
			this.panel4.Controls.Add(this.uiGroupBoxFix);
			this.panel4.Controls.Add(this.uiGroupBoxMR);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(5, 27);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(578, 491);
			this.panel4.TabIndex = 47;
			// 
			// uiGroupBoxFurn
			// 
			this.uiGroupBoxFurn.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.uiGroupBoxFurn.Controls.Add(this.gridControlFurn);
			this.uiGroupBoxFurn.Controls.Add(this.panel2);
			this.uiGroupBoxFurn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBoxFurn.DockPadding.Bottom = 1;
			this.uiGroupBoxFurn.DockPadding.Left = 8;
			this.uiGroupBoxFurn.DockPadding.Right = 1;
			this.uiGroupBoxFurn.DockPadding.Top = 17;
			this.uiGroupBoxFurn.Location = new System.Drawing.Point(0, 191);
			this.uiGroupBoxFurn.Name = "uiGroupBoxFurn";
			this.uiGroupBoxFurn.Size = new System.Drawing.Size(578, 175);
			this.uiGroupBoxFurn.TabIndex = 6;
			this.uiGroupBoxFurn.Tag = "PropertyDetail.TypePropertyFurnitureId";
			// 
			// gridControlFurn
			// 
			this.gridControlFurn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlFurn.EmbeddedNavigator.Name = "";
			this.gridControlFurn.Location = new System.Drawing.Point(8, 17);
			this.gridControlFurn.MainView = this.gridView2;
			this.gridControlFurn.Name = "gridControlFurn";
			this.gridControlFurn.Size = new System.Drawing.Size(469, 157);
			this.gridControlFurn.TabIndex = 2;
			this.gridControlFurn.Text = "gridControl1";
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlFurn;
			this.gridView2.Name = "gridView2";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.checkEditFurn);
			this.panel2.Controls.Add(this.uiButtonBar2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(477, 17);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(100, 157);
			this.panel2.TabIndex = 1;
			// 
			// checkEditFurn
			// 
			this.checkEditFurn.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEditFurn.Location = new System.Drawing.Point(0, 70);
			this.checkEditFurn.Name = "checkEditFurn";
			this.checkEditFurn.Properties.Caption = "1089";
			this.checkEditFurn.Size = new System.Drawing.Size(100, 19);
			this.checkEditFurn.StyleController = this.styleControllerCheckBox;
			this.checkEditFurn.TabIndex = 2;
			this.checkEditFurn.Tag = "1089";
			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(this.simpleButtonFurnAdd);
			this.uiButtonBar2.Controls.Add(this.simpleButtonFurnEdit);
			this.uiButtonBar2.Controls.Add(this.simpleButtonFurnDel);
			this.uiButtonBar2.ControlsAreHoriznontal = false;
			this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar2.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar2.Name = "uiButtonBar2";
			this.uiButtonBar2.PaddingOffsetHorizontal = 8;
			this.uiButtonBar2.PaddingOffsetVertical = 5;
			this.uiButtonBar2.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar2.TabIndex = 0;
			// 
			// simpleButtonFurnAdd
			// 
			this.simpleButtonFurnAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFurnAdd.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonFurnAdd.Name = "simpleButtonFurnAdd";
			this.simpleButtonFurnAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFurnAdd.StyleController = this.styleControllerButton;
			this.simpleButtonFurnAdd.TabIndex = 40;
			this.simpleButtonFurnAdd.Tag = "1047";
			this.simpleButtonFurnAdd.Text = "1047";
			// 
			// simpleButtonFurnEdit
			// 
			this.simpleButtonFurnEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFurnEdit.Location = new System.Drawing.Point(12, 24);
			this.simpleButtonFurnEdit.Name = "simpleButtonFurnEdit";
			this.simpleButtonFurnEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFurnEdit.StyleController = this.styleControllerButton;
			this.simpleButtonFurnEdit.TabIndex = 41;
			this.simpleButtonFurnEdit.Tag = "1048";
			this.simpleButtonFurnEdit.Text = "1048";
			// 
			// simpleButtonFurnDel
			// 
			this.simpleButtonFurnDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFurnDel.Location = new System.Drawing.Point(12, 48);
			this.simpleButtonFurnDel.Name = "simpleButtonFurnDel";
			this.simpleButtonFurnDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFurnDel.StyleController = this.styleControllerButton;
			this.simpleButtonFurnDel.TabIndex = 42;
			this.simpleButtonFurnDel.Tag = "1049";
			this.simpleButtonFurnDel.Text = "1049";
			// 
			// uiGroupBoxFix
			// 
			this.uiGroupBoxFix.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.uiGroupBoxFix.Controls.Add(this.gridControlFix);
			this.uiGroupBoxFix.Controls.Add(this.panel3);
			this.uiGroupBoxFix.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uiGroupBoxFix.DockPadding.Bottom = 1;
			this.uiGroupBoxFix.DockPadding.Left = 8;
			this.uiGroupBoxFix.DockPadding.Right = 1;
			this.uiGroupBoxFix.DockPadding.Top = 17;
			this.uiGroupBoxFix.Location = new System.Drawing.Point(0, 366);
			this.uiGroupBoxFix.Name = "uiGroupBoxFix";
			this.uiGroupBoxFix.Size = new System.Drawing.Size(578, 125);
			this.uiGroupBoxFix.TabIndex = 5;
			this.uiGroupBoxFix.Tag = "1088";
			// 
			// gridControlFix
			// 
			this.gridControlFix.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlFix.EmbeddedNavigator.Name = "";
			this.gridControlFix.Location = new System.Drawing.Point(8, 17);
			this.gridControlFix.MainView = this.gridView3;
			this.gridControlFix.Name = "gridControlFix";
			this.gridControlFix.Size = new System.Drawing.Size(469, 107);
			this.gridControlFix.TabIndex = 2;
			this.gridControlFix.Text = "gridControl1";
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this.gridControlFix;
			this.gridView3.Name = "gridView3";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.checkEditFix);
			this.panel3.Controls.Add(this.uiButtonBar3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(477, 17);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(100, 107);
			this.panel3.TabIndex = 1;
			// 
			// checkEditFix
			// 
			this.checkEditFix.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEditFix.Location = new System.Drawing.Point(0, 70);
			this.checkEditFix.Name = "checkEditFix";
			this.checkEditFix.Properties.Caption = "1089";
			this.checkEditFix.Size = new System.Drawing.Size(100, 19);
			this.checkEditFix.StyleController = this.styleControllerCheckBox;
			this.checkEditFix.TabIndex = 2;
			this.checkEditFix.Tag = "1089";
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButtonFixAdd);
			this.uiButtonBar3.Controls.Add(this.simpleButtonFixEdit);
			this.uiButtonBar3.Controls.Add(this.simpleButtonFixDel);
			this.uiButtonBar3.ControlsAreHoriznontal = false;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar3.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar3.TabIndex = 0;
			// 
			// simpleButtonFixAdd
			// 
			this.simpleButtonFixAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFixAdd.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonFixAdd.Name = "simpleButtonFixAdd";
			this.simpleButtonFixAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFixAdd.StyleController = this.styleControllerButton;
			this.simpleButtonFixAdd.TabIndex = 37;
			this.simpleButtonFixAdd.Tag = "1047";
			this.simpleButtonFixAdd.Text = "1047";
			// 
			// simpleButtonFixEdit
			// 
			this.simpleButtonFixEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFixEdit.Location = new System.Drawing.Point(12, 24);
			this.simpleButtonFixEdit.Name = "simpleButtonFixEdit";
			this.simpleButtonFixEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFixEdit.StyleController = this.styleControllerButton;
			this.simpleButtonFixEdit.TabIndex = 38;
			this.simpleButtonFixEdit.Tag = "1048";
			this.simpleButtonFixEdit.Text = "1048";
			// 
			// simpleButtonFixDel
			// 
			this.simpleButtonFixDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonFixDel.Location = new System.Drawing.Point(12, 48);
			this.simpleButtonFixDel.Name = "simpleButtonFixDel";
			this.simpleButtonFixDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonFixDel.StyleController = this.styleControllerButton;
			this.simpleButtonFixDel.TabIndex = 39;
			this.simpleButtonFixDel.Tag = "1049";
			this.simpleButtonFixDel.Text = "1049";
			// 
			// uiGroupBoxMR
			// 
			this.uiGroupBoxMR.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.uiGroupBoxMR.Controls.Add(this.gridControlMaint);
			this.uiGroupBoxMR.Controls.Add(this.panel1);
			this.uiGroupBoxMR.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiGroupBoxMR.DockPadding.Bottom = 1;
			this.uiGroupBoxMR.DockPadding.Left = 8;
			this.uiGroupBoxMR.DockPadding.Right = 1;
			this.uiGroupBoxMR.DockPadding.Top = 17;
			this.uiGroupBoxMR.Location = new System.Drawing.Point(0, 0);
			this.uiGroupBoxMR.Name = "uiGroupBoxMR";
			this.uiGroupBoxMR.Size = new System.Drawing.Size(578, 191);
			this.uiGroupBoxMR.TabIndex = 4;
			this.uiGroupBoxMR.Tag = "1087";
			// 
			// gridControlMaint
			// 
			this.gridControlMaint.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlMaint.EmbeddedNavigator.Name = "";
			this.gridControlMaint.Location = new System.Drawing.Point(8, 17);
			this.gridControlMaint.MainView = this.gridView1;
			this.gridControlMaint.Name = "gridControlMaint";
			this.gridControlMaint.Size = new System.Drawing.Size(469, 173);
			this.gridControlMaint.TabIndex = 2;
			this.gridControlMaint.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControlMaint;
			this.gridView1.Name = "gridView1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.checkEditMaint);
			this.panel1.Controls.Add(this.uiButtonBar1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(477, 17);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(100, 173);
			this.panel1.TabIndex = 1;
			// 
			// checkEditMaint
			// 
			this.checkEditMaint.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEditMaint.Location = new System.Drawing.Point(0, 70);
			this.checkEditMaint.Name = "checkEditMaint";
			this.checkEditMaint.Properties.Caption = "1089";
			this.checkEditMaint.Size = new System.Drawing.Size(100, 19);
			this.checkEditMaint.StyleController = this.styleControllerCheckBox;
			this.checkEditMaint.TabIndex = 41;
			this.checkEditMaint.Tag = "1089";
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonMaintAdd);
			this.uiButtonBar1.Controls.Add(this.simpleButtonMaintEdit);
			this.uiButtonBar1.Controls.Add(this.simpleButtonMaintDel);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar1.TabIndex = 0;
			// 
			// simpleButtonMaintAdd
			// 
			this.simpleButtonMaintAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonMaintAdd.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonMaintAdd.Name = "simpleButtonMaintAdd";
			this.simpleButtonMaintAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonMaintAdd.StyleController = this.styleControllerButton;
			this.simpleButtonMaintAdd.TabIndex = 37;
			this.simpleButtonMaintAdd.Tag = "1047";
			this.simpleButtonMaintAdd.Text = "1047";
			// 
			// simpleButtonMaintEdit
			// 
			this.simpleButtonMaintEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonMaintEdit.Location = new System.Drawing.Point(12, 24);
			this.simpleButtonMaintEdit.Name = "simpleButtonMaintEdit";
			this.simpleButtonMaintEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonMaintEdit.StyleController = this.styleControllerButton;
			this.simpleButtonMaintEdit.TabIndex = 38;
			this.simpleButtonMaintEdit.Tag = "1048";
			this.simpleButtonMaintEdit.Text = "1048";
			// 
			// simpleButtonMaintDel
			// 
			this.simpleButtonMaintDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonMaintDel.Location = new System.Drawing.Point(12, 48);
			this.simpleButtonMaintDel.Name = "simpleButtonMaintDel";
			this.simpleButtonMaintDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonMaintDel.StyleController = this.styleControllerButton;
			this.simpleButtonMaintDel.TabIndex = 39;
			this.simpleButtonMaintDel.Tag = "1049";
			this.simpleButtonMaintDel.Text = "1049";
			// 
			// UCEntityPropertyMaintenanceRepair
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel5);
			this.DockPadding.All = 5;
			this.Name = "UCEntityPropertyMaintenanceRepair";
			this.Size = new System.Drawing.Size(588, 523);
			this.Load += new System.EventHandler(this.UCEntityPropertyMaintenanceRepair_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit10PercWT.Properties)).EndInit();
			this.panel4.ResumeLayout(false);
			this.uiGroupBoxFurn.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlFurn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditFurn.Properties)).EndInit();
			this.uiButtonBar2.ResumeLayout(false);
			this.uiGroupBoxFix.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlFix)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditFix.Properties)).EndInit();
			this.uiButtonBar3.ResumeLayout(false);
			this.uiGroupBoxMR.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlMaint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditMaint.Properties)).EndInit();
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		
		private void UCEntityPropertyMaintenanceRepair_Load(object sender, System.EventArgs e)
		{
			// The repair and fixtures boxes are each resized to a third of panel4's height, and
			// the furniture box, docked Fill, takes whatever remains.
			this.Resize						+= new EventHandler(UCEntityPropertyMaintenanceRepair_Resize);

			simpleButtonFurnEdit.Click		+= new EventHandler(EventHandlerButtonFurniture);
			simpleButtonFurnAdd.Click		+= new EventHandler(EventHandlerButtonFurniture);
			simpleButtonFurnDel.Click		+= new EventHandler(EventHandlerButtonFurniture);

			simpleButtonFixAdd.Click		+= new EventHandler(EventHandlerButtonFixtures);
			simpleButtonFixDel.Click		+= new EventHandler(EventHandlerButtonFixtures);
			simpleButtonFixEdit.Click		+= new EventHandler(EventHandlerButtonFixtures);

			simpleButtonMaintAdd.Click		+= new EventHandler(EventHandlerButtonMaintenance);
			simpleButtonMaintEdit.Click		+= new EventHandler(EventHandlerButtonMaintenance);
			simpleButtonMaintDel.Click		+= new EventHandler(EventHandlerButtonMaintenance);

			this.checkEditFix.CheckedChanged	+= new System.EventHandler(this.checkEditFix_CheckedChanged);
			this.checkEditFurn.CheckedChanged	+= new System.EventHandler(this.checkEditFurn_CheckedChanged);
			this.checkEditMaint.CheckedChanged	+= new System.EventHandler(this.checkEditMaint_CheckedChanged);

			this.gridControlFix.DoubleClick		+= new System.EventHandler(this.gridControlFix_DoubleClick);
			this.gridControlFix.KeyUp			+= new KeyEventHandler(this.gridControlFix_KeyUp);

			this.gridControlFurn.DoubleClick	+= new EventHandler(this.gridControlFurn_DoubleClick);
			this.gridControlFurn.KeyUp			+= new KeyEventHandler(this.gridControlFurn_KeyUp);

			this.gridControlMaint.DoubleClick	+= new EventHandler(this.gridControlMaint_DoubleClick);
			this.gridControlMaint.KeyUp			+= new KeyEventHandler(this.gridControlMaint_KeyUp);

			this.checkEdit10PercWT.CheckedChanged	+= new System.EventHandler(this.checkEdit10PercWT_CheckedChanged);
		}

		/// <summary>
		/// With panel4 at 491 pixels, integer division gives 163 to the repair box (docked top) and
		/// 163 to the fixtures box (docked bottom), leaving 165 for the furniture box.
		/// </summary>
		private void UCEntityPropertyMaintenanceRepair_Resize(object sender, EventArgs e)
		{
			uiGroupBoxMR.Height   = panel4.Height / 3;
			uiGroupBoxFix.Height  = panel4.Height / 3;
		}
		#endregion

		#region Data Section

		public override void EntityDataLoad(string primaryKeyValue)
		{
			// These assignments run before m_EntityPKColValue is updated. If Load has already
			// attached the CheckedChanged handlers, a box whose state changes here reloads its
			// grid using the previous key and stores the same value back to the session, before
			// the explicit loads below replace that grid.
			this.checkEditFix.Checked	= PTMCSession.GetCheckBoxChecked("checkEditFix1");
			this.checkEditFurn.Checked	= PTMCSession.GetCheckBoxChecked("checkEditFurn1");
			this.checkEditMaint.Checked	= PTMCSession.GetCheckBoxChecked("checkEditMaint1");
			//
			// Load data from database into Grid
			//
			m_EntityPKColValue	= primaryKeyValue;
			// The same type codes pick which grid's Edit and Delete buttons EntityDataLoadGrid
			// enables, so each grid must stay paired with its own code.
			EntityDataLoadGrid(gridControlMaint,  "1", this.checkEditMaint.Checked);
			EntityDataLoadGrid(gridControlFix,    "3", this.checkEditFix.Checked);
			EntityDataLoadGrid(gridControlFurn,   "2", this.checkEditFurn.Checked);
			// Runs before the modified flag is reset below, because setting the wear-and-tear box
			// can fire its CheckedChanged handler, which sets EntityDataIsModified to true.
			TenPecentWearAndTearRead();
			//
			EntityDataIsModified = false;
		}

		private void EntityDataLoadGrid(DevExpress.XtraGrid.GridControl grid, string maintenanceType, bool showAllCosts)
		{
			ArrayList			alParams	= new ArrayList(new string[]{maintenanceType, m_EntityPKColValue});
			string				sqlCmmd		= "";
			PTMDBAccess			dbAccess	= new PTMDBAccess();
			DataTable			rdData;

			// Load data for ALL same costs for all the available years
			if (showAllCosts)
			{
				// Both queries join each cost row to its type row, pull the cost type id and name
				// through scalar subqueries, and return rows ordered by date paid.
				sqlCmmd	 = @"
	select
		PropertyMaintenance.*,
		TypePropertyMaintenance.*,
		(select TypeCostId		from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostId,
		(select TypeCostName	from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostName
	from
		PropertyMaintenance,
		TypePropertyMaintenance
	where
		PropMaintenanceTypeID		= TypePropMaintenanceID
	and TypePropMaintenanceID		= @PARAM_1
	and PropMaintenancePropertyID	= @PARAM_2
	order by
		PropMaintenanceDatePaid
	";
			}
			else
			{
				// Load data for the same costs for the current tax year only
				sqlCmmd	 = @"
	select
		PropertyMaintenance.*,
		TypePropertyMaintenance.*,
		(select TypeCostId		from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostId,
		(select TypeCostName	from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostName
	from
		PropertyMaintenance,
		TypePropertyMaintenance
	where
		PropMaintenanceTypeID		= TypePropMaintenanceID
	and TypePropMaintenanceID		=  @PARAM_1
	and PropMaintenancePropertyID	=  @PARAM_2
	and PropMaintenanceDatePaid		>= @PARAM_3
	and PropMaintenanceDatePaid		<= @PARAM_4
	order by
		PropMaintenanceDatePaid
	";
				// Both bounds are inclusive (>= and <=), so a cost paid on the first or the last
				// day of the current tax year is shown.
				alParams.Add(PTMCSession.SessionInstance.CurrentTaxYearDateStart);
				alParams.Add(PTMCSession.SessionInstance.CurrentTaxYearDateEnd);
			}
			rdData	= dbAccess.TableDataLoadFreeSQL(sqlCmmd, "PropertyMaintenance", alParams);
			FillGridWithData(grid, rdData, true);
			
			// A type code other than '1', '2' or '3' still fills the grid but changes no button.
			if (maintenanceType.Equals("3")) 
			{
				this.simpleButtonFixDel.Enabled		= (rdData.Rows.Count > 0);
				this.simpleButtonFixEdit.Enabled	= (rdData.Rows.Count > 0);
			}
			if (maintenanceType.Equals("2")) 
			{
				this.simpleButtonFurnDel.Enabled	= (rdData.Rows.Count > 0);
				this.simpleButtonFurnEdit.Enabled	= (rdData.Rows.Count > 0);
			}
			if (maintenanceType.Equals("1")) 
			{
				this.simpleButtonMaintDel.Enabled	= (rdData.Rows.Count > 0);
				this.simpleButtonMaintEdit.Enabled	= (rdData.Rows.Count > 0);
			}
		}


        /// <summary>
        /// Copies the check box into the detail row before the transaction starts. On success it
        /// clears the modified flag and notifies the parent. On any exception it logs the row,
        /// rolls back, shows the message and returns false, leaving EntityDataIsModified as it was.
        /// </summary>
        public override bool EntityDataSave()
        {
            PTMDBAccess dbAccess = new PTMDBAccess();

            m_propData.Rows[0]["TenPercentWearAndTear"] = this.checkEdit10PercWT.Checked;

            try
            {
                dbAccess.TransactionStart();
                m_propData = dbAccess.TableDataSave(m_propData, "PropertyId", this);
                dbAccess.TransactionCommit();
                EntityDataIsModified = false;
                // Notify our parent form
                NotifyParentForChangedData();
            }
            catch (Exception ex)
            {
                PTMCSession.LogEventToFile(ex, m_propData);
                dbAccess.TransactionRollBack();
            	MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
			// True is returned only when the save committed.
			return true;
        }

		/// <summary>
		/// Deletes nothing; it reports success to the caller without touching the database.
		/// </summary>
		public override bool EntityDataDelete()
        {
            // No need for this one.
			return true;
        }

		#endregion

		#region	Helper functions
		// Decorate what is required - skin the layout
		public override void DecorateLayout()
		{
			// After decorating the grids, this calls the resize logic directly with null
			// arguments, which that handler does not use, so the group box heights are set without
			// waiting for a Resize event.
			base.DecorateLayout();
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlMaint,	GRID_MAINTENANCE_MAINTENANCE_FIXXTURES, false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlFurn,	GRID_MAINTENANCE_MAINTENANCE_FURNITURE, false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlFix,	GRID_MAINTENANCE_MAINTENANCE_FIXXTURES, false);
			// Recalculate group boxes sizes
			this.UCEntityPropertyMaintenanceRepair_Resize(null, null);
		}

		/// <summary>
		/// Dispatches on the button's Tag rather than on which button raised the event, so the
		/// three furniture buttons share this handler. A null tag is ignored and an unrecognised
		/// tag throws.
		/// </summary>
		private void EventHandlerButtonFurniture(object sender, System.EventArgs e)
		{
			SimpleButton	button		= sender as SimpleButton;
			if (button.Tag == null) return;
			switch (button.Tag.ToString())
			{
				case "1047" :	FormShowFurniture("");																break; // tag "new"
				// Edit passes the PropMaintenanceId of the grid's current row, while Add passes an
				// empty key to the dialog.
				case "1048" :	FormShowFurniture(GetEntityColumnValue(this.gridControlFurn, "PropMaintenanceId"));	break; // tag "edit"

				case "1049" :
					EntityDataDeleteGridRow(this.gridControlFurn, 			// This is the column where the pk is displayed
						"PropMaintenanceId", 									// This is the name for the field in the database to be deleted
						PTMGUIDecorator.Instance.GetResourceDef(GRID_MAINTENANCE_MAINTENANCE_FURNITURE).resourceText);	// text to be displayed when confirm delete
					// Delete does not go through FormShowFurniture, so the grid is reloaded here
					// with the current filter; this drops the removed row and rechecks whether
					// Edit and Delete stay enabled.
					EntityDataLoadGrid(this.gridControlFurn,   "2", this.checkEditFurn.Checked);

					break; // tag "delete"
				default		    :	throw new System.Exception("What tag??? Did you changed a tag in the layout without looking here?"); 
			}
		}

		/// <summary>
		/// Same tag dispatch as the furniture handler, applied to the fixtures grid and its type
		/// code '3'.
		/// </summary>
		private void EventHandlerButtonFixtures(object sender, System.EventArgs e)
		{
			SimpleButton	button		= sender as SimpleButton;
			if (button.Tag == null) return;
			switch (button.Tag.ToString())
			{
				case "1047" :	FormShowFixtures("");																break; // tag "new"
				case "1048" :	FormShowFixtures(GetEntityColumnValue(this.gridControlFix, "PropMaintenanceId"));	break; // tag "edit"

				case "1049" :
					EntityDataDeleteGridRow(this.gridControlFix, 			// This is the column where the pk is displayed
						"PropMaintenanceId", 									// This is the name for the field in the database to be deleted
						PTMGUIDecorator.Instance.GetResourceDef(GRID_MAINTENANCE_MAINTENANCE_FIXXTURES).resourceText);	// text to be displayed when confirm delete
					EntityDataLoadGrid(this.gridControlFix,    "3", this.checkEditFix.Checked);

					break; // tag "delete"
				default		    :	throw new System.Exception("What tag??? Did you changed a tag in the layout without looking here?"); 
			}
		}

		/// <summary>
		/// Same tag dispatch as the furniture handler, applied to the repair grid and its type code
		/// '1'.
		/// </summary>
		private void EventHandlerButtonMaintenance(object sender, System.EventArgs e)
		{
			SimpleButton	button		= sender as SimpleButton;
			if (button.Tag == null) return;
			switch (button.Tag.ToString())
			{
				case "1047" :	FormShowMaintenance("");																break; // tag "new"
				case "1048" :	FormShowMaintenance(GetEntityColumnValue(this.gridControlMaint, "PropMaintenanceId"));	break; // tag "edit"

				case "1049" :
					EntityDataDeleteGridRow(this.gridControlMaint, 			// This is the column where the pk is displayed
						"PropMaintenanceId", 									// This is the name for the field in the database to be deleted
						PTMGUIDecorator.Instance.GetResourceDef(GRID_MAINTENANCE_MAINTENANCE_REPAIR).resourceText);	// text to be displayed when confirm delete
					EntityDataLoadGrid(this.gridControlMaint,  "1", this.checkEditMaint.Checked);

					break; // tag "delete"
				default		    :	throw new System.Exception("What tag??? Did you changed a tag in the layout without looking here?"); 
			}
		}


		/// <summary>
		/// When TestForExistingRecord returns false, no dialog opens and no reload happens.
		/// Otherwise the dialog gets the property key as its foreign key and strKey as its own key
		/// (empty for a new record), runs modally over the main form, and is disposed before the
		/// grid is reloaded, whatever the dialog's outcome.
		/// </summary>
		private void FormShowMaintenance(string strKey)
		{
			if (TestForExistingRecord() == false) return;

			FormBaseEntity FormMaintenance	= new FormEntityPropertyMaintenanceMaintRepair();
			FormMaintenance.EntityForeignKeyValue	= m_EntityPKColValue;
			FormMaintenance.EntityPrimaryKeyValue	= strKey;
			FormMaintenance.ShowDialog(PTMCSession.SessionInstance.MainForm);
			FormMaintenance.Dispose();
			FormMaintenance = null;
			// Refresh the data I just modified
			EntityDataLoadGrid(this.gridControlMaint,  "1", this.checkEditMaint.Checked);
		}
		/// <summary>
		/// Same sequence as FormShowMaintenance, using the fixtures dialog and reloading the type
		/// '3' grid.
		/// </summary>
		private void FormShowFixtures(string strKey)
		{
			if (TestForExistingRecord() == false) return;

			FormBaseEntity FormMaintenance	= new FormEntityPropertyMaintenanceFixxes();
			FormMaintenance.EntityForeignKeyValue	= m_EntityPKColValue;
			FormMaintenance.EntityPrimaryKeyValue	= strKey;
			FormMaintenance.ShowDialog(PTMCSession.SessionInstance.MainForm);
			FormMaintenance.Dispose();
			FormMaintenance = null;
			// Refresh the data I just modified
			EntityDataLoadGrid(this.gridControlFix,  "3", this.checkEditFix.Checked);
		}
		/// <summary>
		/// Same sequence as FormShowMaintenance, using the furniture dialog and reloading the type
		/// '2' grid.
		/// </summary>
		private void FormShowFurniture(string strKey)
		{
			if (TestForExistingRecord() == false) return;

			FormBaseEntity FormMaintenance	= new FormEntityPropertyMaintenanceFurniture();
			FormMaintenance.EntityForeignKeyValue	= m_EntityPKColValue;
			FormMaintenance.EntityPrimaryKeyValue	= strKey;
			FormMaintenance.ShowDialog(PTMCSession.SessionInstance.MainForm);
			FormMaintenance.Dispose();
			FormMaintenance = null;
			// Refresh the data I just modified
			EntityDataLoadGrid(this.gridControlFurn,  "2", this.checkEditFurn.Checked);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Reloads the grid with the new filter and stores the state in the session under the key
		/// EntityDataLoad reads, so the choice is restored on the next load.
		/// </summary>
		private void checkEditFix_CheckedChanged(object sender, System.EventArgs e)
		{
			EntityDataLoadGrid(this.gridControlFix,  "3", this.checkEditFix.Checked);
			PTMCSession.SetCheckBoxChecked("checkEditFix1", this.checkEditFix.Checked);
		}
		private void checkEditFurn_CheckedChanged(object sender, System.EventArgs e)
		{
			EntityDataLoadGrid(this.gridControlFurn,   "2", this.checkEditFurn.Checked);
			PTMCSession.SetCheckBoxChecked("checkEditFurn1", this.checkEditFurn.Checked);
		}
		private void checkEditMaint_CheckedChanged(object sender, System.EventArgs e)
		{
			EntityDataLoadGrid(this.gridControlMaint, "1", this.checkEditMaint.Checked);
			PTMCSession.SetCheckBoxChecked("checkEditMaint1", this.checkEditMaint.Checked);
 		}
		/// <summary>
		/// Opens the edit dialog only when TestForValidClick accepts the event args; the Return-key
		/// handlers below open it without any such check.
		/// </summary>
		private void gridControlFix_DoubleClick(object sender, System.EventArgs e)
		{
			if (TestForValidClick(e))
				FormShowFixtures(GetEntityColumnValue(this.gridControlFix, "PropMaintenanceId"));
		}
		private void gridControlFurn_DoubleClick(object sender, EventArgs e)
		{
			if (TestForValidClick(e))
				FormShowFurniture(GetEntityColumnValue(this.gridControlFurn, "PropMaintenanceId"));
		}
		private void gridControlMaint_DoubleClick(object sender, System.EventArgs e)
		{
			if (TestForValidClick(e))
				FormShowMaintenance(GetEntityColumnValue(this.gridControlMaint, "PropMaintenanceId"));
		}
		#endregion

		/// <summary>
		/// Loads the property's detail row into m_propData, which EntityDataSave later writes back.
		/// The wear-and-tear box is enabled only when TypePropertyFurnitureId is '3'; otherwise it
		/// is cleared. Either assignment fires CheckedChanged when it changes the box.
		/// </summary>
		private void TenPecentWearAndTearRead()
		{
			PTMDBAccess dbAccess	= new PTMDBAccess();
			this.m_propData			= dbAccess.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", m_EntityPKColValue), true);
			this.checkEdit10PercWT.Enabled = this.m_propData.Rows[0]["TypePropertyFurnitureId"].ToString().Equals("3");
			if (this.checkEdit10PercWT.Enabled) this.checkEdit10PercWT.EditValue = (bool)this.m_propData.Rows[0]["TenPercentWearAndTear"];
			else this.checkEdit10PercWT.Checked = false;
		}

		private void checkEdit10PercWT_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only flags the change; the value reaches m_propData when EntityDataSave runs.
			EntityDataIsModified				= true;
		}

		/// <summary>
		/// Acts only on release of the Return key; every other key is ignored.
		/// </summary>
		private void gridControlFix_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				FormShowFixtures(GetEntityColumnValue(this.gridControlFix, "PropMaintenanceId"));
		}

		private void gridControlFurn_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				FormShowFurniture(GetEntityColumnValue(this.gridControlFurn, "PropMaintenanceId"));
		}

		private void gridControlMaint_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				FormShowMaintenance(GetEntityColumnValue(this.gridControlMaint, "PropMaintenanceId"));
		}
	}
}

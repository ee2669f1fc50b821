/*
 * Shows the properties, insurances and safety certificates of the session's current portfolio in
 * three grids, and lets the user edit one row or switch reminders for a whole grid.
 * UCEarlyWarningEditStatus_Load attaches every grid and button handler. EntityDataLoad fills all
 * three grids through their loaders, and each loader sets whether its grid's buttons are enabled.
 * A double-click, the Return key or a grid's top button opens a modal dialog for the selected row
 * through ShowFormProperty, ShowFormInsurance or ShowFormCertificates, and that grid is reloaded
 * once the dialog closes. The middle and bottom buttons go through ManageEWGlobal and then reload
 * their grid, and DecorateLayout sets the grid columns and the first section heights.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Expiry reminder screen for the session's current portfolio. It has three grids: properties
	/// (gridControl2), insurances (gridControl1) and safety certificates (gridControl3). Each grid
	/// has an edit button and two buttons that switch reminders on or off for every row.
	/// </summary>
	public class UCEarlyWarningEditStatus : AlteRix.ALVORIAEntity.UCEntityBase
	{
		/// <summary>
		/// Layout keys passed to DecorateGridAndInitColumns in DecorateLayout. Each one sets the
		/// columns of one grid.
		/// </summary>
		private const string GRID_EARLY_WARNING_TENANCIES		= "EarlyWarningTenanciesEdit";
		private const string GRID_EARLY_WARNING_CERTIFICATES	= "EarlyWarningCertificatesEdit";
		private const string GRID_EARLY_WARNING_INSURANCE		= "EarlyWarningInsurancesEdit";

		#region Designer
		/// <summary>
		/// Designer fields. Xpanel1 is docked at the top and holds the property grid, Xpanel2 fills
		/// the middle with the insurance grid, and Xpanel3 is docked at the bottom with the
		/// certificate grid. Each section has a caption above and a button bar docked to the right
		/// of its grid.
		/// </summary>
		private System.Windows.Forms.Panel Xpanel3;
		private System.Windows.Forms.Panel panel6;
		private DevExpress.XtraGrid.GridControl gridControl3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private System.Windows.Forms.Panel panel7;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		private AlteRix.PTMUI.UICaption uiCaption2;
		private System.Windows.Forms.Panel Xpanel1;
		private System.Windows.Forms.Panel panel4;
		private DevExpress.XtraGrid.GridControl gridControl2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private System.Windows.Forms.Panel panel5;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar2;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.Windows.Forms.Panel Xpanel2;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel3;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private AlteRix.PTMUI.UICaption uiCaption1;
		private AlteRix.PTMUI.UICaption uiCaption3;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private DevExpress.XtraEditors.SimpleButton simpleButton6;
		private DevExpress.XtraEditors.SimpleButton simpleButton7;
		private DevExpress.XtraEditors.SimpleButton simpleButton8;
		private DevExpress.XtraEditors.SimpleButton simpleButton9;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls. No event handlers are attached until the Load event runs.
		/// </summary>
		public UCEarlyWarningEditStatus()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so this branch only matters if a
				// component is added to it elsewhere.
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
			this.Xpanel3 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.gridControl3 = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel7 = new System.Windows.Forms.Panel();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton9 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton8 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption2 = new AlteRix.PTMUI.UICaption();
			this.Xpanel1 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.gridControl2 = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel5 = new System.Windows.Forms.Panel();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption3 = new AlteRix.PTMUI.UICaption();
			this.Xpanel2 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3 = new System.Windows.Forms.Panel();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton7 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.Xpanel3.SuspendLayout();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.panel7.SuspendLayout();
			this.uiButtonBar3.SuspendLayout();
			this.Xpanel1.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.panel5.SuspendLayout();
			this.uiButtonBar2.SuspendLayout();
			this.Xpanel2.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel3.SuspendLayout();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Xpanel3
			// 
			this.Xpanel3.Controls.Add(this.panel6);
			this.Xpanel3.Controls.Add(this.uiCaption2);
			this.Xpanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Xpanel3.Location = new System.Drawing.Point(3, 317);
			this.Xpanel3.Name = "Xpanel3";
			this.Xpanel3.Size = new System.Drawing.Size(574, 160);
			this.Xpanel3.TabIndex = 10;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.gridControl3);
			this.panel6.Controls.Add(this.panel7);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.DockPadding.Bottom = 5;
			this.panel6.DockPadding.Top = 5;
			this.panel6.Location = new System.Drawing.Point(0, 20);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(574, 140);
			this.panel6.TabIndex = 11;
			// 
			// gridControl3
			// 
			this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl3.EmbeddedNavigator
			// 
			this.gridControl3.EmbeddedNavigator.Name = "";
			this.gridControl3.Location = new System.Drawing.Point(0, 5);
			this.gridControl3.MainView = this.gridView3;
			this.gridControl3.Name = "gridControl3";
			this.gridControl3.Size = new System.Drawing.Size(478, 130);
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
			this.panel7.Controls.Add(this.uiButtonBar3);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel7.DockPadding.Left = 3;
			this.panel7.Location = new System.Drawing.Point(478, 5);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(96, 130);
			this.panel7.TabIndex = 11;
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButton9);
			this.uiButtonBar3.Controls.Add(this.simpleButton8);
			this.uiButtonBar3.Controls.Add(this.simpleButton5);
			this.uiButtonBar3.ControlsAreHoriznontal = false;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar3.Location = new System.Drawing.Point(3, 0);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(93, 84);
			this.uiButtonBar3.TabIndex = 1;
			// 
			// simpleButton9
			// 
			this.simpleButton9.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton9.Location = new System.Drawing.Point(1, 0);
			this.simpleButton9.Name = "simpleButton9";
			this.simpleButton9.Size = new System.Drawing.Size(90, 19);
			this.simpleButton9.StyleController = this.styleControllerButton;
			this.simpleButton9.TabIndex = 39;
			this.simpleButton9.Tag = "1048";
			this.simpleButton9.Text = "1048";
			// 
			// simpleButton8
			// 
			this.simpleButton8.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton8.Location = new System.Drawing.Point(1, 24);
			this.simpleButton8.Name = "simpleButton8";
			this.simpleButton8.Size = new System.Drawing.Size(90, 19);
			this.simpleButton8.StyleController = this.styleControllerButton;
			this.simpleButton8.TabIndex = 38;
			this.simpleButton8.Tag = "1122";
			this.simpleButton8.Text = "1122";
			// 
			// simpleButton5
			// 
			this.simpleButton5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton5.Location = new System.Drawing.Point(1, 48);
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size(90, 19);
			this.simpleButton5.StyleController = this.styleControllerButton;
			this.simpleButton5.TabIndex = 37;
			this.simpleButton5.Tag = "1123";
			this.simpleButton5.Text = "1123";
			// 
			// uiCaption2
			// 
			this.uiCaption2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption2.Image = null;
			this.uiCaption2.Location = new System.Drawing.Point(0, 0);
			this.uiCaption2.Name = "uiCaption2";
			this.uiCaption2.Size = new System.Drawing.Size(574, 20);
			this.uiCaption2.TabIndex = 8;
			this.uiCaption2.TabStop = false;
			this.uiCaption2.Tag = "1121";
			// 
			// Xpanel1
			// 
			this.Xpanel1.Controls.Add(this.panel4);
			this.Xpanel1.Controls.Add(this.uiCaption3);
			this.Xpanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.Xpanel1.Location = new System.Drawing.Point(3, 3);
			this.Xpanel1.Name = "Xpanel1";
			this.Xpanel1.Size = new System.Drawing.Size(574, 160);
			this.Xpanel1.TabIndex = 12;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.gridControl2);
			this.panel4.Controls.Add(this.panel5);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.DockPadding.Bottom = 5;
			this.panel4.DockPadding.Top = 5;
			this.panel4.Location = new System.Drawing.Point(0, 20);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(574, 140);
			this.panel4.TabIndex = 11;
			// 
			// gridControl2
			// 
			this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl2.EmbeddedNavigator
			// 
			this.gridControl2.EmbeddedNavigator.Name = "";
			this.gridControl2.Location = new System.Drawing.Point(0, 5);
			this.gridControl2.MainView = this.gridView2;
			this.gridControl2.Name = "gridControl2";
			this.gridControl2.Size = new System.Drawing.Size(478, 130);
			this.gridControl2.TabIndex = 12;
			this.gridControl2.Text = "gridControl3";
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControl2;
			this.gridView2.Name = "gridView2";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.uiButtonBar2);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel5.DockPadding.Left = 3;
			this.panel5.Location = new System.Drawing.Point(478, 5);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(96, 130);
			this.panel5.TabIndex = 11;
			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(this.simpleButton4);
			this.uiButtonBar2.Controls.Add(this.simpleButton3);
			this.uiButtonBar2.Controls.Add(this.simpleButton2);
			this.uiButtonBar2.ControlsAreHoriznontal = false;
			this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar2.Location = new System.Drawing.Point(3, 0);
			this.uiButtonBar2.Name = "uiButtonBar2";
			this.uiButtonBar2.PaddingOffsetHorizontal = 8;
			this.uiButtonBar2.PaddingOffsetVertical = 5;
			this.uiButtonBar2.Size = new System.Drawing.Size(93, 86);
			this.uiButtonBar2.TabIndex = 1;
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton4.Location = new System.Drawing.Point(1, 0);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(90, 19);
			this.simpleButton4.StyleController = this.styleControllerButton;
			this.simpleButton4.TabIndex = 39;
			this.simpleButton4.Tag = "1048";
			this.simpleButton4.Text = "1048";
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton3.Location = new System.Drawing.Point(1, 24);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(90, 19);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 38;
			this.simpleButton3.Tag = "1122";
			this.simpleButton3.Text = "1122";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton2.Location = new System.Drawing.Point(1, 48);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(90, 19);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 37;
			this.simpleButton2.Tag = "1123";
			this.simpleButton2.Text = "1123";
			// 
			// uiCaption3
			// 
			this.uiCaption3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption3.Image = null;
			this.uiCaption3.Location = new System.Drawing.Point(0, 0);
			this.uiCaption3.Name = "uiCaption3";
			this.uiCaption3.Size = new System.Drawing.Size(574, 20);
			this.uiCaption3.TabIndex = 8;
			this.uiCaption3.TabStop = false;
			this.uiCaption3.Tag = "1119";
			// 
			// Xpanel2
			// 
			this.Xpanel2.Controls.Add(this.panel2);
			this.Xpanel2.Controls.Add(this.uiCaption1);
			this.Xpanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Xpanel2.Location = new System.Drawing.Point(3, 163);
			this.Xpanel2.Name = "Xpanel2";
			this.Xpanel2.Size = new System.Drawing.Size(574, 154);
			this.Xpanel2.TabIndex = 13;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.DockPadding.Bottom = 5;
			this.panel2.DockPadding.Top = 5;
			this.panel2.Location = new System.Drawing.Point(0, 20);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(574, 134);
			this.panel2.TabIndex = 11;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 5);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(478, 124);
			this.gridControl1.TabIndex = 12;
			this.gridControl1.Text = "gridControl3";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.uiButtonBar1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.DockPadding.Left = 3;
			this.panel3.Location = new System.Drawing.Point(478, 5);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(96, 124);
			this.panel3.TabIndex = 11;
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButton7);
			this.uiButtonBar1.Controls.Add(this.simpleButton6);
			this.uiButtonBar1.Controls.Add(this.simpleButton1);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar1.Location = new System.Drawing.Point(3, 0);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(93, 86);
			this.uiButtonBar1.TabIndex = 1;
			// 
			// simpleButton7
			// 
			this.simpleButton7.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton7.Location = new System.Drawing.Point(1, 0);
			this.simpleButton7.Name = "simpleButton7";
			this.simpleButton7.Size = new System.Drawing.Size(90, 19);
			this.simpleButton7.StyleController = this.styleControllerButton;
			this.simpleButton7.TabIndex = 39;
			this.simpleButton7.Tag = "1048";
			this.simpleButton7.Text = "1048";
			// 
			// simpleButton6
			// 
			this.simpleButton6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton6.Location = new System.Drawing.Point(1, 24);
			this.simpleButton6.Name = "simpleButton6";
			this.simpleButton6.Size = new System.Drawing.Size(90, 19);
			this.simpleButton6.StyleController = this.styleControllerButton;
			this.simpleButton6.TabIndex = 38;
			this.simpleButton6.Tag = "1122";
			this.simpleButton6.Text = "1122";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton1.Location = new System.Drawing.Point(1, 48);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(90, 19);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 37;
			this.simpleButton1.Tag = "1123";
			this.simpleButton1.Text = "1123";
			// 
			// uiCaption1
			// 
			this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption1.Image = null;
			this.uiCaption1.Location = new System.Drawing.Point(0, 0);
			this.uiCaption1.Name = "uiCaption1";
			this.uiCaption1.Size = new System.Drawing.Size(574, 20);
			this.uiCaption1.TabIndex = 8;
			this.uiCaption1.TabStop = false;
			this.uiCaption1.Tag = "1120";
			// 
			// UCEarlyWarningEditStatus
			// 
			this.Controls.Add(this.Xpanel2);
			this.Controls.Add(this.Xpanel1);
			this.Controls.Add(this.Xpanel3);
			this.DockPadding.All = 3;
			this.Name = "UCEarlyWarningEditStatus";
			this.Size = new System.Drawing.Size(580, 480);
			this.Load += new System.EventHandler(this.UCEarlyWarningEditStatus_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.Xpanel3.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.panel7.ResumeLayout(false);
			this.uiButtonBar3.ResumeLayout(false);
			this.Xpanel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.panel5.ResumeLayout(false);
			this.uiButtonBar2.ResumeLayout(false);
			this.Xpanel2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		/// <summary>
		/// Attaches handlers when the control loads, so grid and button events do nothing before
		/// then.
		/// </summary>
		private void UCEarlyWarningEditStatus_Load(object sender, System.EventArgs e)
		{
			this.Resize += new EventHandler(UCEarlyWarningEditStatus_Resize);

			// Each grid has two ways to open its edit dialog, double-click and Return, plus the
			// top button of its bar.
			this.gridControl2.DoubleClick += new EventHandler(gridControl2_DoubleClick);
			this.gridControl2.KeyUp += new KeyEventHandler(gridControl2_KeyUp);

			this.gridControl1.KeyUp += new KeyEventHandler(gridControl1_KeyUp);
			this.gridControl1.DoubleClick += new EventHandler(gridControl1_DoubleClick);

			this.gridControl3.KeyUp += new KeyEventHandler(gridControl3_KeyUp);
			this.gridControl3.DoubleClick += new EventHandler(gridControl3_DoubleClick);

			// In each bar the button at the top opens the editor, the middle one switches
			// reminders on and the bottom one switches them off. These are 4, 3 and 2 for
			// properties, 7, 6 and 1 for insurances, and 9, 8 and 5 for certificates.
			this.simpleButton4.Click += new EventHandler(simpleButton4_Click);
			this.simpleButton6.Click += new EventHandler(simpleButton6_Click);
			this.simpleButton7.Click += new EventHandler(simpleButton7_Click);
			this.simpleButton8.Click += new EventHandler(simpleButton8_Click);
			this.simpleButton9.Click += new EventHandler(simpleButton9_Click);
			this.simpleButton3.Click += new EventHandler(simpleButton3_Click);
			this.simpleButton2.Click += new EventHandler(simpleButton2_Click);
			this.simpleButton1.Click += new EventHandler(simpleButton1_Click);
			this.simpleButton5.Click += new EventHandler(simpleButton5_Click);
		}
		private void UCEarlyWarningEditStatus_Resize(object sender, EventArgs e)
		{
			// The top and bottom sections each take a third of the height, and the filled middle
			// section takes what is left. For example, at height 480 with 3 pixels of dock padding
			// all round, the top and bottom get 160 each and the middle gets 480 - 6 - 320 = 154.
			this.Xpanel1.Height = this.Height/3;
			// Copies the top height so the top and bottom sections always match.
			this.Xpanel3.Height = this.Xpanel1.Height;
		}

		#region UCEntityBase Members
		public override void EntityDataLoad(string primaryKeyValue)
		{
			try
			{			
				// If a loader throws, the loaders after it do not run and no message is shown. The
				// finally block still restores the cursor.
				this.Cursor = Cursors.WaitCursor;
				// The key is stored, but all three grids filter on the session portfolio rather
				// than on this value.
				this.m_EntityPKColValue = primaryKeyValue;

				// Every grid reload also resets the enabled state of that grid's buttons.
				LoadGridTenancies();
				// Each loader opens its own PTMDBAccess, so the three grids are loaded
				// independently.
				LoadGridInsurances();
				LoadGridCertificates();
			}
			catch
			{}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// The comma joins act as inner joins, so a certificate whose property or certificate type
		/// has no matching row is not listed.
		/// </summary>
		private void LoadGridCertificates()
		{
			string strSQL = @"
	select
		PropertySafetyCert.PCSId,
		PropertySafetyCert.PCSExpireDate,
		PropertySafetyCert.PCSReference,
		PropertySafetyCert.PCSEarlyWarning,
		PropertySafetyCert.PCSPropertyDetailId,
		PropertySafetyCert.PCSEarlyWarningWeeks,
		PropertyDetail.PropertyName,
		TypePropertyCertificate.TypePropertyCertificateName
	from
		PropertySafetyCert,
		PropertyDetail,
		TypePropertyCertificate
	where
			PropertySafetyCert.PCSPropertyDetailId		= PropertyDetail.PropertyId
		and PropertySafetyCert.PCSCertTypeId			= TypePropertyCertificate.TypePropertyCertificateId
		and PropertyDetail.PortfolioId					= @PARAM_1
	";
			PTMDBAccess dbal =  new PTMDBAccess();
			// @PARAM_1 is bound to the current session portfolio ID, so only certificates of that
			// portfolio's properties are listed.
			System.Data.DataTable dt =  dbal.TableDataLoadFreeSQL(strSQL, 
				"PropertySafetyCert",
				new ArrayList(new string[]{PTMCSession.SessionInstance.Portfolio.PortfolioID}));
			// The table is bound to the certificate grid before the button states are set from its
			// row count.
			FillGridWithData(this.gridControl3, dt, true);
			
			// With no rows, the edit button and both on/off buttons are disabled together. They
			// are enabled again only by a later reload that returns rows.
			this.simpleButton5.Enabled = (dt.Rows.Count==0)?false:true;
			this.simpleButton8.Enabled = this.simpleButton5.Enabled;
			this.simpleButton9.Enabled = this.simpleButton5.Enabled;
		}
		/// <summary>
		/// Same shape as the certificate loader. An insurance is listed only if its property
		/// belongs to the portfolio and its type has an InsuranceType row.
		/// </summary>
		private void LoadGridInsurances()
		{
			string strSQL = @"
	select
		PropertyInsurance.PInsId,
		PropertyInsurance.PInsExpireDate,
		PropertyInsurance.PInsInsuredAmmount,
		PropertyInsurance.PInsReference,
		PropertyInsurance.PInsEarlyWarning,
		PropertyInsurance.PInsEarlyWarningWeeks,
		PropertyDetail.PropertyName,
		InsuranceType.Description
	from
		PropertyInsurance,
		PropertyDetail,
		InsuranceType
	where
			PropertyInsurance.PInsPropertyDetailId	= PropertyDetail.PropertyId
		and PropertyInsurance.PInsInsuranceTypeId	= InsuranceType.InsuranceTypeId
		and PropertyDetail.PortfolioId				= @PARAM_1
	";
			PTMDBAccess dbal =  new PTMDBAccess();
			System.Data.DataTable dt =  dbal.TableDataLoadFreeSQL(strSQL, 
				"PropertyInsurance",
				new ArrayList(new string[]{PTMCSession.SessionInstance.Portfolio.PortfolioID}));
			// The insurance table is bound to gridControl1, the middle section.
			FillGridWithData(this.gridControl1, dt, true);
			
			// With no rows, all three insurance buttons are disabled, and a later reload that
			// returns rows enables them again.
			this.simpleButton1.Enabled = (dt.Rows.Count==0)?false:true;
			this.simpleButton6.Enabled = this.simpleButton1.Enabled;
			this.simpleButton7.Enabled = this.simpleButton1.Enabled;
		}
		/// <summary>
		/// Reads PropertyDetail through a simple column filter instead of free SQL, so no other
		/// tables are joined.
		/// </summary>
		private void LoadGridTenancies()
		{
			PTMDBAccess dbal = new PTMDBAccess();
			// The property grid holds PropertyDetail rows whose PortfolioId matches the session
			// portfolio.
			System.Data.DataTable dt 
				=  dbal.TableDataLoad(
				"PropertyDetail", 
				new PTMDBParameterSimple("PortfolioId", 
				PTMCSession.SessionInstance.Portfolio.PortfolioID), false);
			
			// The property table is bound to gridControl2, the top section.
			FillGridWithData(this.gridControl2, dt, true);
			
			// The property buttons follow the same rule as the other grids: all three are enabled
			// only when the table has rows.
			this.simpleButton2.Enabled = (dt.Rows.Count==0)?false:true;
			this.simpleButton3.Enabled = this.simpleButton2.Enabled;
			this.simpleButton4.Enabled = this.simpleButton2.Enabled;
		}
		#endregion

		/// <summary>
		/// Nothing is saved from this screen itself. Edits are stored by the dialogs that open from
		/// it and by ManageEWGlobal.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		/// <summary>
		/// Returns true without deleting anything.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}


		public override void DecorateLayout()
		{
			// Base decoration runs first, then each grid gets its columns from its layout key. The
			// tenancies key goes to the property grid.
			base.DecorateLayout ();
			
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl3, GRID_EARLY_WARNING_CERTIFICATES, false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1, GRID_EARLY_WARNING_INSURANCE, false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl2, GRID_EARLY_WARNING_TENANCIES, false);

			// Runs the resize rule once by hand so the sections are sized before the first Resize
			// event arrives.
			UCEarlyWarningEditStatus_Resize(null, null);
		}

		private void ShowFormProperty(string strPKeyValue)
		{
			// An empty key returns without opening a dialog.
			if (strPKeyValue.Length==0)
				return;

			// Declared as the base type so that the key setup and the modal display are written
			// the same way for each dialog.
			FormBaseEntity form;
			string strPrimaryKey = strPKeyValue;

			// The dialog type is the only thing that differs between the three ShowForm methods.
			form = new FormEntityPropertyDetailEarlyWarning();
			// The same key is given as both the foreign and the primary key of the dialog.
			form.EntityForeignKeyValue	= strPrimaryKey;
			form.EntityPrimaryKeyValue	= strPrimaryKey;
			// ShowDialog blocks until the user closes the dialog, with the main form as its owner.
			form.ShowDialog(PTMCSession.SessionInstance.MainForm);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// explicitly.
			form.Dispose();
			form = null;

			// Reloads after the modal dialog closes so the grid shows any changes made in it.
			LoadGridTenancies();
		}
		/// <summary>
		/// Same flow as ShowFormProperty, but it opens the insurance dialog and reloads the
		/// insurance grid.
		/// </summary>
		private void ShowFormInsurance(string strPKeyValue)
		{
			if (strPKeyValue.Length==0)
				return;

			FormBaseEntity form;
			string strPrimaryKey = strPKeyValue;

			form = new FormEntityPropertyIns();
			form.EntityForeignKeyValue	= strPrimaryKey;
			form.EntityPrimaryKeyValue	= strPrimaryKey;
			form.ShowDialog(PTMCSession.SessionInstance.MainForm);
			form.Dispose();
			form = null;

			LoadGridInsurances();
		}
		/// <summary>
		/// Same flow again, for the certificate dialog and grid.
		/// </summary>
		private void ShowFormCertificates(string strPKeyValue)
		{
			if (strPKeyValue.Length==0)
				return;

			FormBaseEntity form;
			string strPrimaryKey = strPKeyValue;
			
			form = new FormEntityPropertySafeCert();
			form.EntityForeignKeyValue	= strPrimaryKey;
			form.EntityPrimaryKeyValue	= strPrimaryKey;
			form.ShowDialog(PTMCSession.SessionInstance.MainForm);
			form.Dispose();
			form = null;

			LoadGridCertificates();
		}
		private void gridControl2_DoubleClick(object sender, EventArgs e)
		{
			// A double-click that TestForValidClick rejects opens nothing.
			if (TestForValidClick(e)==false)
				return;

			// The key comes from the PropertyId column, which is the key column ManageEWGlobal
			// also uses for PropertyDetail.
			ShowFormProperty(GetEntityColumnValue(this.gridControl2, "PropertyId"));
		}

		private void gridControl2_KeyUp(object sender, KeyEventArgs e)
		{
			// Only the Return key opens the editor. Every other key is ignored.
			if (e.KeyCode!= Keys.Return)
				return;

			ShowFormProperty(GetEntityColumnValue(this.gridControl2, "PropertyId"));
		}
		
		private void simpleButton4_Click(object sender, EventArgs e)
		{
			ShowFormProperty(GetEntityColumnValue(this.gridControl2, "PropertyId"));
		}

		private void gridControl1_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode!= Keys.Return)
				return;

			// Insurance rows are keyed by PInsId, the same column used as the save key for
			// PropertyInsurance.
			ShowFormInsurance(GetEntityColumnValue(this.gridControl1, "PInsId"));
		}

		private void gridControl1_DoubleClick(object sender, EventArgs e)
		{
			if (TestForValidClick(e)==false)
				return;

			ShowFormInsurance(GetEntityColumnValue(this.gridControl1, "PInsId"));
		}

		private void simpleButton7_Click(object sender, EventArgs e)
		{
			ShowFormInsurance(GetEntityColumnValue(this.gridControl1, "PInsId"));
		}

		private void gridControl3_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode!= Keys.Return)
				return;

			// Certificate rows are keyed by PCSId.
			ShowFormCertificates(GetEntityColumnValue(this.gridControl3, "PCSId"));
		}

		private void gridControl3_DoubleClick(object sender, EventArgs e)
		{
			if (TestForValidClick(e)==false)
				return;

			ShowFormCertificates(GetEntityColumnValue(this.gridControl3, "PCSId"));

		}

		private void simpleButton9_Click(object sender, EventArgs e)
		{
			ShowFormCertificates(GetEntityColumnValue(this.gridControl3, "PCSId"));
		}


		/// <summary>
		/// Sets the reminder flag and notice weeks on every row of the named table that belongs to the
		/// session portfolio, after a Yes/No confirmation. Then it saves those rows in one transaction.
		/// </summary>
		private void ManageEWGlobal(string tableName, bool bActivateEW)
		{
			// colProp stays empty for PropertyDetail, because that table is already loaded
			// filtered by portfolio. A non-empty colProp is what triggers the portfolio filter
			// below.
			string colWeeks		= "";
			string colFlag		= "";
			string colPKey		= "";
			string colProp		= "";
			PTMGUIDecorator pg	= PTMGUIDecorator.Instance;
			
			string strMessage	= "";
			if (bActivateEW)
				strMessage = pg.GetResourceDef("5046").resourceText;
			else
				strMessage = pg.GetResourceDef("5047").resourceText;

			// No is the default button, so pressing Enter on the prompt declines and nothing
			// changes.
			if (System.Windows.Forms.MessageBox.Show(this, strMessage, pg.GetApplicationTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question,
				System.Windows.Forms.MessageBoxDefaultButton.Button2)==System.Windows.Forms.DialogResult.No)
				return;

			System.Data.DataTable dt = null;
			PTMDBAccess dbal = new PTMDBAccess();
			
			this.Cursor = Cursors.WaitCursor;
 
			// The accepted names are exactly the three strings passed by the on/off click
			// handlers. Each name picks its own flag, weeks and key columns.
			switch (tableName)
			{
				case "PropertyDetail"	:	colFlag		= "EarlyWarning";
					colWeeks	= "EarlyWarningWeeks";
					colPKey		= "PropertyId";
					dt 
						=  dbal.TableDataLoad(
						"PropertyDetail", 
						new PTMDBParameterSimple("PortfolioId", 
						PTMCSession.SessionInstance.Portfolio.PortfolioID), false);
					
					break;
				case "PropertyInsurance" : colFlag		= "PInsEarlyWarning";
					colWeeks	= "PInsEarlyWarningWeeks";
					colPKey		= "PInsId";
					colProp		= "PInsPropertyDetailId";
					// A null filter loads the whole PropertyInsurance table, and the portfolio
					// filter below then narrows it.
					dt 
						=  dbal.TableDataLoad(
						"PropertyInsurance", 
						null, false);
							
					break;
				case "PropertySafetyCert" : colFlag	= "PCSEarlyWarning";
					colWeeks	= "PCSEarlyWarningWeeks";
					colPKey		= "PCSId";
					colProp		= "PCSPropertyDetailId";
					dt 
						=  dbal.TableDataLoad(
						"PropertySafetyCert", 
						null, false);

					break;
				// An unknown name throws before any row is changed or saved. The wait cursor set
				// above is not reset on this path.
				default : throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}

			// Rows of properties outside the session portfolio are taken out of the table so they
			// are neither changed nor saved.
			if (colProp.Length > 0)
			{
				// Used as a set: only the keys, the property IDs of the portfolio, are read, and
				// the values stay null.
				Hashtable portfolioProps = new Hashtable();
				System.Data.DataTable dtProps = dbal.TableDataLoad(
					"PropertyDetail", 
					new PTMDBParameterSimple("PortfolioId", 
					PTMCSession.SessionInstance.Portfolio.PortfolioID), false);
				foreach (System.Data.DataRow row in dtProps.Rows)
					portfolioProps[row["PropertyId"].ToString()] = null;
				// Walks backwards so that removing a row shifts only rows already visited.
				// Removing row 3 of 5 moves the old row 4 into index 3, which has already been
				// checked.
				for (int n = dt.Rows.Count - 1; n >= 0; n--)
				{
					if (!portfolioProps.ContainsKey(dt.Rows[n][colProp].ToString()))
						dt.Rows.RemoveAt(n);
				}
			}

			// Switching reminders on sets 4 weeks' notice. Switching them off sets the weeks to 0
			// alongside the false flag.
			int intWeeks = 0;
			if (bActivateEW)
				intWeeks = 4;

			// Every remaining row is written, including rows that already hold the target values.
			for (int n =0; n<dt.Rows.Count; n++)
			{
				dt.Rows[n][colFlag]		= bActivateEW;
				dt.Rows[n][colWeeks]	= intWeeks;
			}


			// The rows are saved as one unit. On failure the error and table are logged, the
			// transaction is rolled back and the message is shown, so no row keeps a partial
			// change.
			try
			{
				dbal.TransactionStart();
				// colPKey tells the save which column identifies each row.
				dbal.TableDataSave(dt, colPKey, this);
				dbal.TransactionCommit();
			}
			catch(System.Exception err)
			{
				PTMCSession.LogEventToFile(err, dt);				
				dbal.TransactionRollBack();
				System.Windows.Forms.MessageBox.Show(this, err.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The grid is reloaded even if the user answered No or the save failed, so it always shows
		/// what the database holds.
		/// </summary>
		private void simpleButton3_Click(object sender, EventArgs e)
		{
			ManageEWGlobal("PropertyDetail", true);
			LoadGridTenancies();
		}

		/// <summary>
		/// Switches reminders off for all portfolio properties, then reloads the grid.
		/// </summary>
		private void simpleButton2_Click(object sender, EventArgs e)
		{
			ManageEWGlobal("PropertyDetail", false);
			LoadGridTenancies();
		}

		/// <summary>
		/// Switches reminders on for the portfolio's insurances with 4 weeks' notice, then reloads.
		/// </summary>
		private void simpleButton6_Click(object sender, EventArgs e)
		{
			ManageEWGlobal("PropertyInsurance", true);
			LoadGridInsurances();
		}

		/// <summary>
		/// Switches insurance reminders off, with 0 weeks, then reloads.
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e)
		{
			ManageEWGlobal("PropertyInsurance", false);
			LoadGridInsurances();
		}

		/// <summary>
		/// Switches certificate reminders on with 4 weeks' notice, then reloads.
		/// </summary>
		private void simpleButton8_Click(object sender, EventArgs e)
		{
			ManageEWGlobal("PropertySafetyCert", true);
			LoadGridCertificates();
		}

		/// <summary>
		/// Switches certificate reminders off, then reloads the certificate grid.
		/// </summary>
		private void simpleButton5_Click(object sender, EventArgs e)
		{
			ManageEWGlobal("PropertySafetyCert", false);
			LoadGridCertificates();
		}

	}
}

/*
 * A user control that shows three grids of records tied to one tenant key: previous addresses,
 * identity records joined to their type table, and other info joined to its type table.
 * EntityDataLoad stores the key and fills all three grids. Each grid has add, edit and delete
 * buttons. Add, edit, double-click and Return open a modal dialog for one row, passing the tenant
 * key as foreign key and the row key as primary key, then reload only that grid. The buttons are
 * routed by their Tag: 1047 adds, 1048 edits and 1049 deletes. Event wiring waits for the Load
 * event, and the control's own save and delete write nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAEntity;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityTenantIdentity : UCEntityBase
	{

		#region UI Components
		/// <summary>
		/// Each group box holds one grid and one vertical button bar: box 3 is docked on top with
		/// previous addresses, box 1 fills the middle with identities, and box 2 is docked at the
		/// bottom with other info.
		/// </summary>
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox3;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl gridControlPA;
		private DevExpress.XtraEditors.SimpleButton simpleButtonPaDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonPaEd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonPaAd;
		private DevExpress.XtraGrid.GridControl gridControlID;
		private DevExpress.XtraEditors.SimpleButton simpleButtonIDDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonIDEd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonIDAd;
		private DevExpress.XtraGrid.GridControl gridControlInfo;
		private DevExpress.XtraEditors.SimpleButton simpleButtonINFDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonINFEd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonInfAdd;
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UCEntityTenantIdentity()
		{
			// Only layout and the Load hookup are built here; the button, grid and resize handlers
			// are attached later, in UCEntityTenantIdentity_Load.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlInfo = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonINFDel = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonINFEd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonInfAdd = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlPA = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonPaDel = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonPaEd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonPaAd = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlID = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonIDDel = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonIDEd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonIDAd = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.uiButtonBar3.SuspendLayout();
			this.uiGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlPA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.uiButtonBar2.SuspendLayout();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlID)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.gridControlInfo);
			this.uiGroupBox2.Controls.Add(this.uiButtonBar3);
			this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uiGroupBox2.DockPadding.Bottom = 1;
			this.uiGroupBox2.DockPadding.Left = 8;
			this.uiGroupBox2.DockPadding.Right = 1;
			this.uiGroupBox2.DockPadding.Top = 17;
			this.uiGroupBox2.Location = new System.Drawing.Point(5, 263);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(436, 145);
			this.uiGroupBox2.TabIndex = 5;
			this.uiGroupBox2.Tag = "1033";
			// 
			// gridControlInfo
			// 
			this.gridControlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlInfo.EmbeddedNavigator
			// 
			this.gridControlInfo.EmbeddedNavigator.Name = "";
			this.gridControlInfo.Location = new System.Drawing.Point(8, 17);
			this.gridControlInfo.MainView = this.gridView3;
			this.gridControlInfo.Name = "gridControlInfo";
			this.gridControlInfo.Size = new System.Drawing.Size(327, 127);
			this.gridControlInfo.TabIndex = 4;
			this.gridControlInfo.Text = "gridControl1";
			this.gridView3.GridControl = this.gridControlInfo;
			this.gridView3.Name = "gridView3";
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButtonInfAdd);
			this.uiButtonBar3.Controls.Add(this.simpleButtonINFEd);
			this.uiButtonBar3.Controls.Add(this.simpleButtonINFDel);
			this.uiButtonBar3.ControlsAreHoriznontal = false;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiButtonBar3.Location = new System.Drawing.Point(335, 17);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(100, 127);
			this.uiButtonBar3.TabIndex = 3;
			// 
			// simpleButtonINFDel
			// 
			this.simpleButtonINFDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonINFDel.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonINFDel.Name = "simpleButtonINFDel";
			this.simpleButtonINFDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonINFDel.StyleController = this.styleControllerButton;
			this.simpleButtonINFDel.TabIndex = 39;
			this.simpleButtonINFDel.Tag = "1049";
			this.simpleButtonINFDel.Text = "1049";
			// 
			// simpleButtonINFEd
			// 
			this.simpleButtonINFEd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonINFEd.Location = new System.Drawing.Point(12, 24);
			this.simpleButtonINFEd.Name = "simpleButtonINFEd";
			this.simpleButtonINFEd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonINFEd.StyleController = this.styleControllerButton;
			this.simpleButtonINFEd.TabIndex = 38;
			this.simpleButtonINFEd.Tag = "1048";
			this.simpleButtonINFEd.Text = "1048";
			// 
			// simpleButtonInfAdd
			// 
			this.simpleButtonInfAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonInfAdd.Location = new System.Drawing.Point(12, 48);
			this.simpleButtonInfAdd.Name = "simpleButtonInfAdd";
			this.simpleButtonInfAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonInfAdd.StyleController = this.styleControllerButton;
			this.simpleButtonInfAdd.TabIndex = 37;
			this.simpleButtonInfAdd.Tag = "1047";
			this.simpleButtonInfAdd.Text = "1047";
			// 
			// uiGroupBox3
			// 
			this.uiGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox3.Controls.Add(this.gridControlPA);
			this.uiGroupBox3.Controls.Add(this.uiButtonBar2);
			this.uiGroupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiGroupBox3.DockPadding.Bottom = 1;
			this.uiGroupBox3.DockPadding.Left = 8;
			this.uiGroupBox3.DockPadding.Right = 1;
			this.uiGroupBox3.DockPadding.Top = 17;
			this.uiGroupBox3.Location = new System.Drawing.Point(5, 5);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.Size = new System.Drawing.Size(436, 145);
			this.uiGroupBox3.TabIndex = 7;
			this.uiGroupBox3.Tag = "1104";
			// 
			// gridControlPA
			// 
			this.gridControlPA.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlPA.EmbeddedNavigator
			// 
			this.gridControlPA.EmbeddedNavigator.Name = "";
			this.gridControlPA.Location = new System.Drawing.Point(8, 17);
			this.gridControlPA.MainView = this.gridView2;
			this.gridControlPA.Name = "gridControlPA";
			this.gridControlPA.Size = new System.Drawing.Size(327, 127);
			this.gridControlPA.TabIndex = 4;
			this.gridControlPA.Text = "gridControl1";
			this.gridView2.GridControl = this.gridControlPA;
			this.gridView2.Name = "gridView2";
			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(this.simpleButtonPaAd);
			this.uiButtonBar2.Controls.Add(this.simpleButtonPaEd);
			this.uiButtonBar2.Controls.Add(this.simpleButtonPaDel);
			this.uiButtonBar2.ControlsAreHoriznontal = false;
			this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiButtonBar2.Location = new System.Drawing.Point(335, 17);
			this.uiButtonBar2.Name = "uiButtonBar2";
			this.uiButtonBar2.PaddingOffsetHorizontal = 8;
			this.uiButtonBar2.PaddingOffsetVertical = 5;
			this.uiButtonBar2.Size = new System.Drawing.Size(100, 127);
			this.uiButtonBar2.TabIndex = 3;
			// 
			// simpleButtonPaDel
			// 
			this.simpleButtonPaDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonPaDel.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonPaDel.Name = "simpleButtonPaDel";
			this.simpleButtonPaDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonPaDel.StyleController = this.styleControllerButton;
			this.simpleButtonPaDel.TabIndex = 39;
			this.simpleButtonPaDel.Tag = "1049";
			this.simpleButtonPaDel.Text = "1049";
			// 
			// simpleButtonPaEd
			// 
			this.simpleButtonPaEd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonPaEd.Location = new System.Drawing.Point(12, 24);
			this.simpleButtonPaEd.Name = "simpleButtonPaEd";
			this.simpleButtonPaEd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonPaEd.StyleController = this.styleControllerButton;
			this.simpleButtonPaEd.TabIndex = 38;
			this.simpleButtonPaEd.Tag = "1048";
			this.simpleButtonPaEd.Text = "1048";
			// 
			// simpleButtonPaAd
			// 
			this.simpleButtonPaAd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonPaAd.Location = new System.Drawing.Point(12, 48);
			this.simpleButtonPaAd.Name = "simpleButtonPaAd";
			this.simpleButtonPaAd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonPaAd.StyleController = this.styleControllerButton;
			this.simpleButtonPaAd.TabIndex = 37;
			this.simpleButtonPaAd.Tag = "1047";
			this.simpleButtonPaAd.Text = "1047";
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.gridControlID);
			this.uiGroupBox1.Controls.Add(this.uiButtonBar1);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.DockPadding.Bottom = 1;
			this.uiGroupBox1.DockPadding.Left = 8;
			this.uiGroupBox1.DockPadding.Right = 1;
			this.uiGroupBox1.DockPadding.Top = 17;
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 150);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(436, 113);
			this.uiGroupBox1.TabIndex = 8;
			this.uiGroupBox1.Tag = "1105";
			// 
			// gridControlID
			// 
			this.gridControlID.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlID.EmbeddedNavigator
			// 
			this.gridControlID.EmbeddedNavigator.Name = "";
			this.gridControlID.Location = new System.Drawing.Point(8, 17);
			this.gridControlID.MainView = this.gridView1;
			this.gridControlID.Name = "gridControlID";
			this.gridControlID.Size = new System.Drawing.Size(327, 95);
			this.gridControlID.TabIndex = 4;
			this.gridControlID.Text = "gridControl1";
			this.gridView1.GridControl = this.gridControlID;
			this.gridView1.Name = "gridView1";
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonIDAd);
			this.uiButtonBar1.Controls.Add(this.simpleButtonIDEd);
			this.uiButtonBar1.Controls.Add(this.simpleButtonIDDel);
			this.uiButtonBar1.ControlsAreHoriznontal = false;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiButtonBar1.Location = new System.Drawing.Point(335, 17);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(100, 95);
			this.uiButtonBar1.TabIndex = 3;
			// 
			// simpleButtonIDDel
			// 
			this.simpleButtonIDDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonIDDel.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonIDDel.Name = "simpleButtonIDDel";
			this.simpleButtonIDDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonIDDel.StyleController = this.styleControllerButton;
			this.simpleButtonIDDel.TabIndex = 39;
			this.simpleButtonIDDel.Tag = "1049";
			this.simpleButtonIDDel.Text = "1049";
			// 
			// simpleButtonIDEd
			// 
			this.simpleButtonIDEd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonIDEd.Location = new System.Drawing.Point(12, 24);
			this.simpleButtonIDEd.Name = "simpleButtonIDEd";
			this.simpleButtonIDEd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonIDEd.StyleController = this.styleControllerButton;
			this.simpleButtonIDEd.TabIndex = 38;
			this.simpleButtonIDEd.Tag = "1048";
			this.simpleButtonIDEd.Text = "1048";
			// 
			// simpleButtonIDAd
			// 
			this.simpleButtonIDAd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonIDAd.Location = new System.Drawing.Point(12, 48);
			this.simpleButtonIDAd.Name = "simpleButtonIDAd";
			this.simpleButtonIDAd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonIDAd.StyleController = this.styleControllerButton;
			this.simpleButtonIDAd.TabIndex = 37;
			this.simpleButtonIDAd.Tag = "1047";
			this.simpleButtonIDAd.Text = "1047";
			// 
			// UCEntityTenantIdentity
			// 
			this.Controls.Add(this.uiGroupBox1);
			this.Controls.Add(this.uiGroupBox3);
			this.Controls.Add(this.uiGroupBox2);
			this.DockPadding.All = 5;
			this.Name = "UCEntityTenantIdentity";
			this.Size = new System.Drawing.Size(446, 413);
			this.Load += new System.EventHandler(this.UCEntityTenantIdentity_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.uiButtonBar3.ResumeLayout(false);
			this.uiGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlPA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.uiButtonBar2.ResumeLayout(false);
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlID)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The three buttons of one grid share a single handler, which tells them apart by Tag.
		/// Until Load has fired, no button or grid event does anything.
		/// </summary>
		private void UCEntityTenantIdentity_Load(object sender, System.EventArgs e)
		{
			simpleButtonPaAd.Click += new System.EventHandler(this.EventHandlerPrevAddress);
			simpleButtonPaDel.Click += new System.EventHandler(this.EventHandlerPrevAddress);
			simpleButtonPaEd.Click += new System.EventHandler(this.EventHandlerPrevAddress);

			simpleButtonIDAd.Click += new System.EventHandler(this.EventHandlerIdentity);
			simpleButtonIDDel.Click += new System.EventHandler(this.EventHandlerIdentity);
			simpleButtonIDEd.Click += new System.EventHandler(this.EventHandlerIdentity);

			simpleButtonInfAdd.Click += new System.EventHandler(this.EventHandlerOtherInfo);
			simpleButtonINFDel.Click += new System.EventHandler(this.EventHandlerOtherInfo);
			simpleButtonINFEd.Click += new System.EventHandler(this.EventHandlerOtherInfo);

			gridControlPA.DoubleClick += new System.EventHandler(this.gridControlPA_DoubleClick);
			gridControlPA.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlPA_KeyUp);

			gridControlID.DoubleClick += new System.EventHandler(this.gridControlID_DoubleClick);
			gridControlID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlID_KeyUp);

			gridControlInfo.DoubleClick += new System.EventHandler(this.gridControlInfo_DoubleClick);
			gridControlInfo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlInfo_KeyUp);

			// Because it is attached here, the thirds sizing applies only to resizes that happen
			// after Load.
			Resize += new EventHandler(UCEntityTenantIdentity_Resize);
		}

		/// <summary>
		/// The top and bottom boxes each get a third of the height by integer division, and the
		/// Fill-docked middle box takes the rest. Example: height 413 gives 137 each, leaving 139,
		/// or 129 after the control's 5-pixel padding at top and bottom.
		/// </summary>
		private void UCEntityTenantIdentity_Resize(object sender, System.EventArgs e)
		{
			uiGroupBox2.Height = this.Height / 3;
			uiGroupBox3.Height = this.Height / 3;
		}

		/// <summary>
		/// Returns success without writing anything; rows change only through the dialogs and the
		/// delete buttons.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		/// <summary>
		/// Returns success without deleting any rows.
		/// </summary>
		public override bool EntityDataDelete()
		{
		
			return true;
		}

		/// <summary>
		/// An empty key returns at once, leaving the stored key and all grids unchanged. Otherwise
		/// the key is stored first, because all three loaders and every dialog read
		/// m_EntityPKColValue.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			if(primaryKeyValue.Length == 0) return;

			m_EntityPKColValue = primaryKeyValue;
			EntityDataLoadPrevAddress();
			EntityDataLoadOtherInfo();
			EntityDataLoadIdentity();
		}


		/// <summary>
		/// Edit and delete are disabled when no rows come back, so they cannot act on an empty
		/// grid; add stays enabled.
		/// </summary>
		private void EntityDataLoadPrevAddress()
		{
			//----------------------------------------------------
			//	load the previous address data
			//----------------------------------------------------
			PTMDBAccess DBA = new PTMDBAccess();
			DataTable dataTab = DBA.TableDataLoad("PreAddress", new PTMDBParameterSimple("TenantId", m_EntityPKColValue), false);
			
			simpleButtonPaDel.Enabled = dataTab.Rows.Count == 0 ? false : true;
			simpleButtonPaEd.Enabled = dataTab.Rows.Count == 0 ? false : true;	
			
			FillGridWithData(gridControlPA, dataTab, true);
		}


		private void EntityDataLoadOtherInfo()
		{
			//----------------------------------------------------
			//	load the other info data
			//----------------------------------------------------
			PTMDBAccess DBA = new PTMDBAccess();
			DataTable dataTab = DBA.TableDataLoadFreeSQL(@"
	select
		*
	from
		TenantInfo,
		TypeTenantInfo
	where
		TenantInfoTypeId	= TypeTenantInfoID
	and TenantInfoTenantId	= @PARAM_1
	", "TenantInfo", new ArrayList(new string[] {m_EntityPKColValue}));
			
			simpleButtonINFDel.Enabled = dataTab.Rows.Count == 0 ? false : true;
			simpleButtonINFEd.Enabled = dataTab.Rows.Count == 0 ? false : true;	
			
			FillGridWithData(gridControlInfo, dataTab, true);
		}


		/// <summary>
		/// Same pattern as the other-info loader, joining identities with their type table and
		/// filtering on the stored tenant key.
		/// </summary>
		private void EntityDataLoadIdentity()
		{
			//----------------------------------------------------
			//	load the identity data
			//----------------------------------------------------
			PTMDBAccess DBA = new PTMDBAccess();
			DataTable dataTab = DBA.TableDataLoadFreeSQL(@"
	select
		*
	from
		TenantIdentity,
		TypeTenantIdentity
	where
		TenantIdentityTypeId	= TypeTenantIdentityID
	and TenantIdentityTenantId	= @PARAM_1
	", "TenantIdentity", new ArrayList(new string[] {m_EntityPKColValue}));
			
			simpleButtonIDDel.Enabled = dataTab.Rows.Count == 0 ? false : true;
			simpleButtonIDEd.Enabled = dataTab.Rows.Count == 0 ? false : true;	
			
			FillGridWithData(gridControlID, dataTab, true);
		}


		/// <summary>
		/// The base layout is applied first. Each grid's columns are then set up under the same
		/// name its loader uses for the table: TenantIdentity, TenantInfo or PreAddress.
		/// </summary>
		public override void DecorateLayout()
		{
			base.DecorateLayout();

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControlID, "TenantIdentity", false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControlInfo, "TenantInfo", false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControlPA, "PreAddress", false);
		}

		#region "open Form" methods
	
		/// <summary>
		/// Nothing opens unless TestForExistingRecord passes. An empty row key asks the dialog for
		/// a new record. The dialog is modal over the main form and disposed once closed, and the
		/// grid is then reloaded so added or edited rows show up.
		/// </summary>
		private void ShowFormTenantPrevAddress(string strPKeyValue)
		{
			if(!TestForExistingRecord()) return;

			FormBaseEntity fbe = new FormEntityTenantPrevAddress();
			fbe.EntityForeignKeyValue	= m_EntityPKColValue;
			fbe.EntityPrimaryKeyValue	= strPKeyValue;
			fbe.ShowDialog(PTMCSession.SessionInstance.MainForm);
			fbe.Dispose();
			fbe = null;

			EntityDataLoadPrevAddress();
		}


		/// <summary>
		/// Same flow as the previous-address dialog, reloading only the identity grid afterwards.
		/// </summary>
		private void ShowFormTenantIdentity(string strPKeyValue)
		{
		if(!TestForExistingRecord()) return;

			FormBaseEntity fbe = new FormEntityTenantIdentity();
			fbe.EntityForeignKeyValue	= m_EntityPKColValue;
			fbe.EntityPrimaryKeyValue	= strPKeyValue;
			fbe.ShowDialog(PTMCSession.SessionInstance.MainForm);
			fbe.Dispose();
			fbe = null;

			EntityDataLoadIdentity();
		}


		/// <summary>
		/// Same flow again for the other-info dialog, reloading only the other-info grid.
		/// </summary>
		private void ShowFormTenantOtherInfo(string strPKeyValue)
		{
			if(!TestForExistingRecord()) return;

			FormBaseEntity fbe = new FormEntityTenantOtherInfo();
			fbe.EntityForeignKeyValue	= m_EntityPKColValue;
			fbe.EntityPrimaryKeyValue	= strPKeyValue;
			fbe.ShowDialog(PTMCSession.SessionInstance.MainForm);
			fbe.Dispose();
			fbe = null;

			EntityDataLoadOtherInfo();
		}

		#endregion

		#region "button and double click" event handlers
		/// <summary>
		/// Tag values are compared as strings, so the designer tags and these cases must stay in
		/// step; any other tag throws. Edit reads PreAddressId from the grid, and delete removes
		/// that row and then reloads the grid.
		/// </summary>
		private void EventHandlerPrevAddress(object sender, System.EventArgs e)
		{
		SimpleButton b = sender as SimpleButton;
		
			//only real buttons please, and buttons that have an event tag.
			if(b.Tag == null) return;

			switch(b.Tag.ToString())
			{
				case "1047":	//new
					ShowFormTenantPrevAddress("");
					break;
				case "1048":	//edit
					ShowFormTenantPrevAddress(GetEntityColumnValue(gridControlPA, "PreAddressId"));
					break;
				case "1049":	//delete
					EntityDataDeleteGridRow(gridControlPA, "PreAddressId", PTMGUIDecorator.Instance.GetResourceDef("PreAddress").resourceText);
					EntityDataLoadPrevAddress();
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		/// <summary>
		/// The dialog opens only when TestForValidClick accepts the event arguments; otherwise the
		/// double-click is ignored.
		/// </summary>
		private void gridControlPA_DoubleClick(object sender, System.EventArgs e)
		{
			if(TestForValidClick(e))
				ShowFormTenantPrevAddress(GetEntityColumnValue(gridControlPA, "PreAddressId"));
		}

		/// <summary>
		/// Same routing as the previous-address buttons, using TenantIdentityId as the row key and
		/// reloading the identity grid after a delete.
		/// </summary>
		private void EventHandlerIdentity(object sender, System.EventArgs e)
		{
		SimpleButton b = sender as SimpleButton;
		

			//only real buttons please, and buttons that have an event tag.
			if(b.Tag == null) return;

			switch(b.Tag.ToString())
			{
				case "1047":	//new
					ShowFormTenantIdentity("");
					break;
				case "1048":	//edit
					ShowFormTenantIdentity(GetEntityColumnValue(gridControlID, "TenantIdentityId"));
					break;
				case "1049":	//delete
					EntityDataDeleteGridRow(gridControlID, "TenantIdentityId", PTMGUIDecorator.Instance.GetResourceDef("TenantIdentity").resourceText);
					EntityDataLoadIdentity();
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		/// <summary>
		/// Opens the identity dialog only when TestForValidClick accepts the click.
		/// </summary>
		private void gridControlID_DoubleClick(object sender, System.EventArgs e)
		{
			if(TestForValidClick(e))
				ShowFormTenantIdentity(GetEntityColumnValue(gridControlID, "TenantIdentityId"));
		}


		/// <summary>
		/// Same routing again for the other-info buttons, keyed on TenantInfoId.
		/// </summary>
		private void EventHandlerOtherInfo(object sender, System.EventArgs e)
		{
		SimpleButton b = sender as SimpleButton;
		

			//only real buttons please, and buttons that have an event tag.
			if(b.Tag == null) return;

			switch(b.Tag.ToString())
			{
				case "1047":	//new
					ShowFormTenantOtherInfo("");
					break;
				case "1048":	//edit
					ShowFormTenantOtherInfo(GetEntityColumnValue(gridControlInfo, "TenantInfoId"));
					break;
				case "1049":	//delete
					EntityDataDeleteGridRow(gridControlInfo, "TenantInfoId", PTMGUIDecorator.Instance.GetResourceDef("TenantInfo").resourceText);
					EntityDataLoadOtherInfo();
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		/// <summary>
		/// Opens the other-info dialog only when TestForValidClick accepts the click.
		/// </summary>
		private void gridControlInfo_DoubleClick(object sender, System.EventArgs e)
		{
			if(TestForValidClick(e))
				ShowFormTenantOtherInfo(GetEntityColumnValue(gridControlInfo, "TenantInfoId"));
		}

		
		/// <summary>
		/// Return opens the dialog for the grid's current PreAddressId. Unlike double-click, no
		/// TestForValidClick check is made first.
		/// </summary>
		private void gridControlPA_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
				ShowFormTenantPrevAddress(GetEntityColumnValue(gridControlPA, "PreAddressId"));
		}


		/// <summary>
		/// Return opens the identity dialog for the current TenantIdentityId, with no click test.
		/// </summary>
		private void gridControlID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
				ShowFormTenantIdentity(GetEntityColumnValue(gridControlID, "TenantIdentityId"));
		}


		/// <summary>
		/// Return opens the other-info dialog for the current TenantInfoId, with no click test.
		/// </summary>
		private void gridControlInfo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
				ShowFormTenantOtherInfo(GetEntityColumnValue(gridControlInfo, "TenantInfoId"));
		}

		#endregion 
	}
}

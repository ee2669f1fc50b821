/*
 * Shows the current portfolio's tenants in a grid, with a tabbed editor for the selected tenant
 * above it. LoadTenantGridData fills the grid from a free SQL query. It runs again when the form
 * is activated, after a save and when an editor reports changed data. Two tab strips choose which
 * UCEntityBase editor is m_CurrentEntity. Each editor is created on its first selection, and
 * LazyLoadControlRecord decorates it once and then loads it with m_EntityPKColValue as the key.
 * Switching tabs or rows and closing the form first ask about unsaved changes and may save through
 * SaveEntity.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using ZalmeRel.ALVORIAEntityControls;

namespace ZalmeRel.ALVORIAEntityForms {
	#region Class FormMainTenant
	/// <summary>
	/// m_EntityTableName, m_EntityPKColName, m_EntityPKColValue, m_CurrentEntity and m_Title are
	/// not declared here and come from FormBaseContainer; m_EntityPKColValue is the tenant key that
	/// every editor load and the delete use.
	/// </summary>
	public class FormMainTenant : AlteRix.ALVORIAEntity.FormBaseContainer {
		#region Members
		// Data Models
		private UCEntityBase	ucEntityTenantMain1				= null;
		/// <summary>
		/// Each editor field stays null until its tab is first chosen, and is then reused for the
		/// life of the form.
		/// </summary>
		private UCEntityBase	ucEntityTenantIdentity1		= null;
		private UCEntityBase	ucEntityTenantReferees1		= null;
		private UCEntityBase	ucEntityTenantTenancyHistory1	= null;
		private UCEntityBase				ucEntityTenantRents1				= null;
		private UCEntityBase		ucEntityTenantRentManagement1		= null;
		private UCEntityBase				ucEntityTenantReports1				= null;
		private UCEntityBase			ucEntityTenantDocuments1			= null;
		private UCEntityBase			ucEntityTenantReceipts1				= null;
		private UCEntityBase	ucEntityBinaryData1			= null;
		/// <summary>
		/// Keyed by an editor's runtime type name; an entry means DecorateLayout has run and the
		/// data-changed handler is attached, so neither happens twice.
		/// </summary>
		private System.Collections.Hashtable m_LazyDecoratedControls = new System.Collections.Hashtable(32);

		// Last selected tab - lazy initialization
		private string m_LastSelectedTabMain = "";
		/// <summary>
		/// Like m_LastSelectedTabMain above, holds the tag of the last accepted tab; a click on the
		/// same tag is ignored, and a refused switch puts this tag back as the strip's selection.
		/// </summary>
		private string m_LastSelectedTabInner = "";

		// If no rows than special case
		private bool		m_GridEmpty = false;

		// Layout
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UICaption uiCaption1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Label labelGrid;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private AlteRix.PTMUI.UITabPage uiTabPage2;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UITabPage uiTabPage1;
		private AlteRix.PTMUI.UIPanel uiPanel2;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		/// <summary>
		/// The order matters: the grid must be decorated and loaded before the key is read from its
		/// focused row, and m_GridEmpty is only valid after LoadTenantGridData. No editor exists
		/// yet; the Load event creates the first one.
		/// </summary>
		public FormMainTenant() {
			// Standard Init
			InitializeComponent();

			// Base variables
			m_EntityTableName	= "Tenant";
			m_EntityPKColName	= "TenantId"; 
		
			// Init DynamicTabControl main container
			if ( PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO ) {
				// Only the pro package type includes the 1466 tag; other packages get the same
				// tags in the same order without it.
				uiTabPage1.ToolbarItemAddRange( new ArrayList(new string[] {"1076", "1077", "1078", "1367", "1465", "1466", "1467"}), false );		// 1076 all, 1077 Tenancy history, 1078 rents, 1465 reports, 1466 documents, 1467 receipts
			}
			else {
				uiTabPage1.ToolbarItemAddRange( new ArrayList(new string[] {"1076", "1077", "1078", "1367", "1465", "1467"}), false );		// 1076 all, 1077 Tenancy history, 1078 rents, 1465 reports, 1467 receipts
			}
			uiTabPage1.ToolbarSelectedItem		= "1076";
			uiTabPage1.ToolbarItemBackColor		= Color.White;
			uiTabPage1.TabPageEvent				+= new PTMEClickEventHandler(EventHandlerTabPageEventMain);
												
			uiTabPage2.ToolbarItemAddRange( new ArrayList(new string[] {"1079", "1080", "1081", "1485"}), true );		// 1079 Main, 1080 Identity, 1081 Referees, 1485 Attachments
			uiTabPage2.ToolbarSelectedItem		= "1079";
			uiTabPage2.ToolbarItemBackColor		= Color.FromArgb( 0, 128, 192 );
			uiTabPage2.ToolbarItemForeColor		= Color.White;
			uiTabPage2.TabPageEvent				+= new PTMEClickEventHandler(EventHandlerTabPageEventInner);

			// Init Grid
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns( gridControl1, m_EntityTableName, false ) ;
			GridFormatAndCustomize( gridControl1, labelGrid );
			
			// Init Title
			PTMGUIDecorator pGuiDeco = PTMGUIDecorator.Instance;
			// The caption's Tag is a resource key; m_Title keeps the resolved text so
			// LazyLoadControlRecord can later append the tenant's name to it.
			m_Title						= pGuiDeco.GetResourceDef(uiCaption1.Tag.ToString()).resourceText;
			uiCaption1.Image			= pGuiDeco.GraphicResourceLibrary.GetImage( pGuiDeco.GetResourceDef(uiCaption1.Tag.ToString()) );
			
			// Load Grid
			gridControl1.DoubleClick	+= new System.EventHandler(EventHandlerGridMouseCurr);			// Set click event
			gridControl1.Click			+= new System.EventHandler(EventHandlerGridMouseCurr);
			gridControl1.KeyUp			+= new System.Windows.Forms.KeyEventHandler(gridControl1_KeyUp);
			// Click and DoubleClick share one handler, and KeyUp repeats the same record change
			// for keyboard navigation.
			LoadTenantGridData(true);
			
			// Load Entity
			m_EntityPKColValue	= GetEntityColumnValue( gridControl1, m_EntityPKColName );
			if ( m_GridEmpty )
				m_EntityPKColValue = "  "; // dirty way to avoid entity loaded for empty database
		}
		#endregion

		#region Disposal
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion		

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays out a caption on top, then uiPanel1 holding the main tab strip and the overlapping
		/// panel2 and panel3 (panel3 holds the inner tab strip above panel4), a splitter, and the
		/// grid with its label below. Tags and texts hold resource keys that are resolved to text
		/// later.
		/// </summary>
		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel7 = new System.Windows.Forms.Panel();
			this.labelGrid = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.uiCaption1 = new AlteRix.PTMUI.UICaption();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.uiTabPage2 = new AlteRix.PTMUI.UITabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiTabPage1 = new AlteRix.PTMUI.UITabPage();
			this.uiPanel2 = new AlteRix.PTMUI.UIPanel();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel7.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.uiPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel6);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.uiCaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(817, 654);
			this.panel1.TabIndex = 0;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.gridControl1);
			this.panel6.Controls.Add(this.panel7);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(5, 326);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(807, 323);
			this.panel6.TabIndex = 32;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 23);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(807, 300);
			this.gridControl1.TabIndex = 1;
			this.gridControl1.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.labelGrid);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel7.Location = new System.Drawing.Point(0, 0);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(807, 23);
			this.panel7.TabIndex = 0;
			// 
			// labelGrid
			// 
			this.labelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelGrid.Location = new System.Drawing.Point(0, 0);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(807, 23);
			this.labelGrid.TabIndex = 31;
			this.labelGrid.Tag = "1084";
			this.labelGrid.Text = "1084";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(5, 321);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(807, 5);
			this.splitter1.TabIndex = 29;
			this.splitter1.TabStop = false;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.uiPanel2);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(807, 296);
			this.uiPanel1.TabIndex = 28;
			// 
			// uiCaption1
			// 
			this.uiCaption1.BackColor = System.Drawing.Color.Gray;
			this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption1.ForeColor = System.Drawing.Color.White;
			this.uiCaption1.Image = null;
			this.uiCaption1.Location = new System.Drawing.Point(5, 5);
			this.uiCaption1.Name = "uiCaption1";
			this.uiCaption1.Size = new System.Drawing.Size(807, 20);
			this.uiCaption1.TabIndex = 27;
			this.uiCaption1.TabStop = false;
			this.uiCaption1.Tag = "4041";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Controls.Add(this.uiTabPage2);
			this.panel3.Location = new System.Drawing.Point(37, 45);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(90, 74);
			this.panel3.TabIndex = 11;
			// 
			// panel4
			// 
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 20);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(90, 54);
			this.panel4.TabIndex = 11;
			// 
			// uiTabPage2
			// 
			this.uiTabPage2.BackColor = System.Drawing.Color.White;
			this.uiTabPage2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage2.Location = new System.Drawing.Point(0, 0);
			this.uiTabPage2.Name = "uiTabPage2";
			this.uiTabPage2.Size = new System.Drawing.Size(90, 20);
			this.uiTabPage2.TabIndex = 9;
			this.uiTabPage2.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage2.ToolbarItemBorderColor = System.Drawing.Color.White;
			this.uiTabPage2.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage2.ToolbarSelectedItem = "";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Location = new System.Drawing.Point(187, 45);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(90, 74);
			this.panel2.TabIndex = 10;
			// 
			// uiTabPage1
			// 
			this.uiTabPage1.BackColor = System.Drawing.Color.White;
			this.uiTabPage1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.Size = new System.Drawing.Size(805, 22);
			this.uiTabPage1.TabIndex = 9;
			this.uiTabPage1.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarItemBorderColor = System.Drawing.Color.White;
			this.uiTabPage1.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarSelectedItem = "";
			// 
			// uiPanel2
			// 
			this.uiPanel2.BackColor = System.Drawing.Color.White;
			this.uiPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel2.Controls.Add(this.panel3);
			this.uiPanel2.Controls.Add(this.panel2);
			this.uiPanel2.Controls.Add(this.uiTabPage1);
			this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel2.DockPadding.All = 1;
			this.uiPanel2.Location = new System.Drawing.Point(0, 0);
			this.uiPanel2.Name = "uiPanel2";
			this.uiPanel2.Size = new System.Drawing.Size(807, 296);
			this.uiPanel2.TabIndex = 26;
			// 
			// FormMainTenant
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(817, 654);
			this.Controls.Add(this.panel1);
			this.Name = "FormMainTenant";
			this.Tag = "4026";
			this.Text = "4026";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormMainTenant_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel7.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.uiPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	
		#region PTM Events
		/// <summary>
		/// Runs after the constructor; m_CurrentEntity is still null here, so the inner tab call
		/// below does no unsaved-data prompt. It creates the main editor and loads it with the key
		/// chosen in the constructor.
		/// </summary>
		private void FormMainTenant_Load(object sender, EventArgs e) {
			// Tabs
			Activated += new EventHandler(FormMainTenant_Activated);
	
			// Tags and shortcuts are passed in matching order, so the third tag, whose case in
			// EventHandlerToolbarItemClicked deletes the tenant, sits beside CtrlDel.
			CreateToolbar(
				new ArrayList( new string [] { "1011", "1012", "1013", "1160", "1014" } ),
				new ArrayList( new Object[]  { Shortcut.CtrlN, Shortcut.CtrlS, Shortcut.CtrlDel, Shortcut.CtrlF1, Shortcut.CtrlW } ),
				uiPanel1
			);
			// Docking panel2 and panel3 to Fill makes them cover the same area, so only their
			// Visible flags decide which one the main tab handler shows.
			uiPanel1.Height		= 415;
			panel2.Dock			= DockStyle.Fill;
			panel3.Dock			= DockStyle.Fill;
			
			// Closing
			Closing				+= new System.ComponentModel.CancelEventHandler( FormMainTenant_Closing );
			
			uiTabPage1.Height = uiTabPage2.Height;
			EventHandlerTabPageEventInner( uiTabPage2, new PTMEControlEventArgs( "1079" ) );

			// The form's Tag is also a resource key, resolved here to the window text.
			Text = PTMGUIDecorator.Instance.GetResourceDef(Tag.ToString()).resourceText;
		}
		#endregion
		#region Common Methods
		/// <summary>
		/// Reloads the grid and repositions the selection.
		/// </summary>
		public override void RefreshData() {
			LoadTenantGridData( true );
		}

		/// <summary>
		/// The count below can only set m_GridEmpty; the final assignment at the end of this method
		/// is what clears it again once rows exist.
		/// </summary>
		private void LoadTenantGridData( bool bReposition ) {
			// Check for existance
			PTMDBAccess pAdo = new PTMDBAccess();
			int tenantCount = pAdo.TableDataRecordCount( "Tenant", new PTMDBParameterSimple("PortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID ) );
			// With no tenants in the portfolio the load below still runs, so the grid is emptied
			// and m_GridEmpty is set.
			if ( tenantCount == 0 )
				m_GridEmpty = true;

			// Load data
			string sql = string.Format( @"
select
	Tenant.TenantId,
	Tenant.FName as	FName,
	Tenant.LName as	LName,
	StartDate,
	EndDate,
	Rent,
	PropertyDetail.PropertyName,
	(
        (select count(1) from TenantHistory where TenantHistory.TenantId = Tenant.TenantId) +
        (select count(1) from TenancyPerson where TenancyPerson.TenancyPersonTenantId = Tenant.TenantId)
    ) as TotalTenancies,
	(select top 1 TypeTenantRentTerm.TypeTenantRentTermName from TypeTenantRentTerm, TenantHistory where TenantHistory.TenantId = Tenant.TenantId and TypeTenantRentTerm.TypeTenantRentTermId = TenantHistory.TenantPaymentTermId order by TenantHistory.EndDate desc) as TypeTenantRentTermName,
	IIF((NOW < EndDate), IIF(NOW<StartDate,'Future','Active'), IIF((EndDate is null), 'No Tenancy', 'Expired Tenancy')) as statusF
from
	(Tenant
		left join TenantHistory
			on	Tenant.TenantId = TenantHistory.TenantId
	)
	left join PropertyDetail
		on TenantHistory.PropertyId =  PropertyDetail.PropertyId
where
	Tenant.PortfolioId				= '{0}'
union
select
	Tenant.TenantId,
	Tenant.FName	as	FName,
	Tenant.LName	as	LName,
	StartDate,
	EndDate,
	Rent,
	PropertyDetail.PropertyName,
	((select count(1) from TenantHistory where TenantHistory.TenantId = Tenant.TenantId) +
	 (select count(1) from TenancyPerson where TenancyPersonTenantId = Tenant.TenantId)) as TotalTenancies,

	TypeTenantRentTermName,
	
	IIF((NOW > EndDate), 'Expired Tenancy', 'Secondary Tenant') as statusF
from
	Tenant,
	TenancyPerson,
	TenantHistory,
	PropertyDetail,
	TypeTenantRentTerm
where
	Tenant.TenantId						= TenancyPersonTenantId
and TenantHistory.TenantHistoryId		= TenancyPersonTenancyId
and TenantHistory.PropertyId 			=  PropertyDetail.PropertyId
and Tenant.PortfolioId					= '{0}'
and TenantHistory.TenantPaymentTermId	= TypeTenantRentTermId
order by
	FName,
	EndDate desc
", ( "" + PTMCSession.SessionInstance.Portfolio.PortfolioID ).Replace( "'", "''" ) );
			// The first select of the query lists every tenant of the portfolio with each of its
			// own tenancies, keeping tenants that have none through the left joins. Its status
			// reads 'Future' or 'Active' while EndDate lies ahead, 'Expired Tenancy' once it has
			// passed, and 'No Tenancy' when EndDate is null, since comparing with null is not
			// true. The second select adds a row for each tenancy where the tenant is an extra
			// TenancyPerson. Single quotes in the portfolio id are doubled before it goes into the
			// literal.
			DataTable pData = pAdo.TableDataLoadFreeSQL( sql, m_EntityTableName, null );
			
			// A trick for eliminating the Expired Tenancy and Secondary Tenant records that are duplicated
			Hashtable ht = new Hashtable();
			// Keeps one row per TenantId, the first in the query order (first name, then EndDate
			// descending); if a tenant appears in three rows, the second and third are deleted.
			for ( int i = 0; i < pData.Rows.Count; i ++ ) {
				string key = pData.Rows[i]["TenantId"].ToString();
				if ( ht.ContainsKey( key ) ) {
					pData.Rows[i].Delete();
				}
				else {
					ht[key] = key;
				}
			}
			// Commits the deletions so the grid and the Rows.Count check below see only the rows
			// that were kept.
			pData.AcceptChanges();
				
			// Fill the grid accordingly - bReposition is used for record selection
			FillGridWithData( gridControl1, pData, bReposition );
			m_GridEmpty = ( pData.Rows.Count == 0 );
		}

		/// <summary>
		/// Changes the shared key first, because LazyLoadControlRecord reads m_EntityPKColValue for
		/// whichever editor is current.
		/// </summary>
		private void LoadTenantData( string strKey ) {
			m_EntityPKColValue = strKey;

			// Load entity data - always file in the data ( except of the control that handle the Next/Previous button )
			LazyLoadControlRecord();
		}
		/// <summary>
		/// Does nothing before any editor is current. An editor's first load decorates it inside a
		/// suspended layout and subscribes to its data-changed event; later loads only set the
		/// foreign key and reload. The caption's name comes from the grid's focused row, not from
		/// the editor.
		/// </summary>
		private void LazyLoadControlRecord() {
			if ( m_CurrentEntity == null )
				return;

			// Each editor class is created at most once by the tab handlers, so one type name
			// stands for one editor instance.
			string typename = m_CurrentEntity.GetType().ToString();
			if ( !m_LazyDecoratedControls.ContainsKey( typename ) ) {
				m_CurrentEntity.SuspendLayout();
				
				// Decorate
				m_CurrentEntity.DecorateLayout();

				// Set the default FK
				m_CurrentEntity.EntityForeignKeyValue	= m_EntityPKColValue;

				// Load
				m_CurrentEntity.EntityDataLoad( m_EntityPKColValue );

				// Restore
				m_CurrentEntity.ResumeLayout();

				// Add to decorated
				m_LazyDecoratedControls.Add( typename, typename );

				// Set event for custom controls
				m_CurrentEntity.EventALVORIADataChanged += new PTMEDataStateEventHandler(m_CurrentEntity_EventPTMDataChanged);
			}
			else {
				// Set the default FK
				m_CurrentEntity.EntityForeignKeyValue	= m_EntityPKColValue;

				// Load
				m_CurrentEntity.EntityDataLoad( m_EntityPKColValue );
			}

			// Set record title
			string recodTitle = GetEntityColumnValue( gridControl1, "LName" ) + " " + GetEntityColumnValue( gridControl1, "FName" );
			if ( recodTitle.Length != 0 ) {
				uiCaption1.Text = m_Title + " - '" + recodTitle + "'";
			}
		}

		/// <summary>
		/// Parents the editor in the given panel. Callers pass panel4 for inner tab editors and
		/// panel2 for main tab editors, which decides which panel's visibility shows them.
		/// </summary>
		private void LazyLoadCreateControl( UCEntityBase ucEntity, Control container, bool bFixedSize ) {
			container.Controls.Add( ucEntity );
			ucEntity.BackColor		= PTMGUIColors.COLOR_FORM_FORE;
			bFixedSize				= false;
			if ( bFixedSize ) {
				ucEntity.Location	= new Point( 0, 0 );
				ucEntity.Size		= new System.Drawing.Size( 830, 375 );
			}
			else {
				ucEntity.Dock		= DockStyle.Fill;
			}
			ucEntity.TabIndex		= 0;
		}
		#endregion
		#region Eventhandlers
		/// <summary>
		/// Cancel keeps the form open, Yes keeps it open only if the save fails, and any other
		/// answer closes without saving.
		/// </summary>
		private void FormMainTenant_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Check if there are any changes, and if so ask if to save it
			DialogResult rt = ContinueOperationRegardlessModifiedData();
			if ( rt == DialogResult.Cancel )
				e.Cancel = true;
			if ( rt == DialogResult.Yes )
				e.Cancel = !SaveEntity();
		}

		/// <summary>
		/// Reloads on every activation; any exception from the reload is discarded, so activation
		/// never shows an error.
		/// </summary>
		private void FormMainTenant_Activated(object sender, EventArgs e) {
			try {
				LoadTenantGridData( true );		// with reload - just in case something changes in the next screens that are not controled with the event handling
			}
			catch {}
		}

		/// <summary>
		/// Checks run in order: repeat click, then the guard that allows only the 1079 tag before
		/// the tenant exists, then the unsaved-data prompt, where Yes continues only if the save
		/// succeeds. Any of them refuses the switch. Unknown tags throw in the switch below.
		/// </summary>
		private void EventHandlerTabPageEventInner(object sender, PTMEControlEventArgs e) {
			UITabPage uiTabPage	= sender as UITabPage;		// The new tab selected

			// Check if clicked on the same item doing nothing
			bool bSkip = false;
			if ( e.ControlTag.Equals(m_LastSelectedTabInner) ) {
				bSkip = true;
			}
			if ( !bSkip && !e.ControlTag.Equals("1079") && !CheckForExistingRecord( PTMGUIDecorator.Instance.GetResourceDef("1166").resourceText ) ) {		// Only if this is "new" tenant and still not in the database -> disable other item selection, 1079 main
				bSkip = true;
			}
			if ( !bSkip && m_CurrentEntity != null ) {
				// Ask the user whether to continue or not - when there is current data that is modified ( for the new screen relevant )
				DialogResult rt = ContinueOperationRegardlessModifiedData();
				if ( rt == DialogResult.Cancel )
					bSkip = true;
				if ( rt == DialogResult.Yes )
					bSkip = !SaveEntity();
			}

			// Handle the skipping operation right
			if ( bSkip ) {
				uiTabPage.ToolbarSelectedItem	= m_LastSelectedTabInner;
				return;
			}	
			
			// Make the entity invisible first
			if ( m_CurrentEntity != null )
				m_CurrentEntity.Visible = false;

			// Show the selected entity
			switch ( e.ControlTag ) {
				case "1079": 
					if ( ucEntityTenantMain1 == null ) {
						ucEntityTenantMain1 = new UCEntityTenantMain();
						LazyLoadCreateControl( ucEntityTenantMain1, panel4, true );
					}
					m_CurrentEntity = ucEntityTenantMain1;
					break;
					
				case "1080": 
					if ( ucEntityTenantIdentity1 == null ) {
						ucEntityTenantIdentity1 = new UCEntityTenantIdentity();
						LazyLoadCreateControl( ucEntityTenantIdentity1, panel4, false );
					}
					m_CurrentEntity = ucEntityTenantIdentity1;
					break;
					
				case "1485": 
					panel2.Visible = true;
					if ( ucEntityBinaryData1 == null ) {
						ucEntityBinaryData1 = new UCEntityBinaryData();
						LazyLoadCreateControl( ucEntityBinaryData1, panel4, false );
						(ucEntityBinaryData1 as UCEntityBinaryData).IsForProperty = false;
					}
					m_CurrentEntity = ucEntityBinaryData1;
				break;
					
				case "1081":
					if ( ucEntityTenantReferees1 == null ) {
						ucEntityTenantReferees1 = new UCEntityTenantReferees();
						LazyLoadCreateControl( ucEntityTenantReferees1, panel4, false );
					}
					m_CurrentEntity = ucEntityTenantReferees1;
					break;

				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
			// The new tag is recorded only after the switch has chosen an editor, so a throwing
			// tag leaves the previous selection in place.
			uiTabPage.ToolbarSelectedItem	= e.ControlTag;
			m_LastSelectedTabInner			= e.ControlTag;
			if ( m_CurrentEntity != null )
				m_CurrentEntity.Visible = true;

			// Load data for the currently selected entity - correct FK requirements
			LazyLoadControlRecord();
		}

		/// <summary>
		/// Same refusal checks as the inner handler. It then hides both panels and the current
		/// editor before the chosen tag decides what is shown.
		/// </summary>
		private void EventHandlerTabPageEventMain(object sender, PTMEControlEventArgs e) {
			UITabPage uiTabPage	= sender as UITabPage;		// The new tab selected

			// Check if clicked on the same item doing nothing
			bool bSkip = false;
			if ( e.ControlTag.Equals(m_LastSelectedTabMain) ) {
				bSkip = true;
			}
			// Only if this is "new" tenant and is still not in the database - disable other item selection, 1076 all tab
			if ( !bSkip && !uiTabPage1.ToolbarSelectedItem.Equals("1076") && !CheckForExistingRecord( PTMGUIDecorator.Instance.GetResourceDef("1166").resourceText ) ) {
				bSkip = true;
			}
			// Ask the user whether to continue or not - when there is current data that is modified ( for the new screen relevant )
			if ( !bSkip && m_CurrentEntity != null ) {
				DialogResult rt = ContinueOperationRegardlessModifiedData();
				if ( rt == DialogResult.Cancel )
					bSkip = true;
				if ( rt == DialogResult.Yes )
					bSkip = !SaveEntity();
			}

			// Handle the skipping operation right
			if ( bSkip ) {
				uiTabPage.ToolbarSelectedItem	= m_LastSelectedTabMain;
				return;
			}	
			
			// Make the entity invisible first
			panel2.Visible = false;
			panel3.Visible = false;
			if ( m_CurrentEntity != null )
				m_CurrentEntity.Visible = false;
			
			// Store last selected tab
			uiTabPage.ToolbarSelectedItem	= e.ControlTag;
			// Stored before the switch, because the 1076 case returns early and would otherwise
			// skip this.
			m_LastSelectedTabMain			= e.ControlTag;

			// Show the selected entity
			switch ( e.ControlTag ) {
				case "1076": 
					panel3.Visible = true;

					// Select current tab within the three possible ones
					m_LastSelectedTabInner = "";
					EventHandlerTabPageEventInner( uiTabPage2, new PTMEControlEventArgs( "1079" ) );

					return;
					
				case "1077":
					panel2.Visible = true;
					if ( ucEntityTenantTenancyHistory1 == null ) {
						ucEntityTenantTenancyHistory1 = new UCEntityTenantTenancyHistory();
						LazyLoadCreateControl( ucEntityTenantTenancyHistory1, panel2, false );
					}
					m_CurrentEntity = ucEntityTenantTenancyHistory1;
					break;
					
				case "1078":
					panel2.Visible = true;
					if ( ucEntityTenantRents1 == null ) {
						ucEntityTenantRents1 = new UCEntityTenantRents();
						LazyLoadCreateControl( ucEntityTenantRents1, panel2, false );
					}
					m_CurrentEntity = ucEntityTenantRents1;
					break;
					
				case "1367":
					panel2.Visible = true;
					if ( ucEntityTenantRentManagement1 == null ) {
						ucEntityTenantRentManagement1 = new UCEntityTenantRentManagement();
						LazyLoadCreateControl( ucEntityTenantRentManagement1, panel2, false );
					}
					m_CurrentEntity = ucEntityTenantRentManagement1;
					break;
					
				case "1465": 
					panel2.Visible = true;
					if ( ucEntityTenantReports1 == null ) {
						ucEntityTenantReports1 = new UCEntityTenantReports();
						LazyLoadCreateControl( ucEntityTenantReports1, panel2, false );
					}
					m_CurrentEntity = ucEntityTenantReports1;
					break;
					
				case "1466":
					panel2.Visible = true;
					if ( ucEntityTenantDocuments1 == null ) {
						ucEntityTenantDocuments1 = new UCEntityTenantDocuments();
						LazyLoadCreateControl( ucEntityTenantDocuments1, panel2, false );
					}
					m_CurrentEntity = ucEntityTenantDocuments1;
					break;
					
				case "1467": 
					panel2.Visible = true;
					if ( ucEntityTenantReceipts1 == null ) {
						ucEntityTenantReceipts1 = new UCEntityTenantReceipts();
						LazyLoadCreateControl( ucEntityTenantReceipts1, panel2, false );
					}
					m_CurrentEntity = ucEntityTenantReceipts1;
					break;
				
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}

			// Make the entity visible again
			if ( m_CurrentEntity != null )
				m_CurrentEntity.Visible = true;

			// Load data for the currently selected entity - correct FK requirements
			LazyLoadControlRecord();
		}

		/// <summary>
		/// Relies on m_CurrentEntity being set, which the Load event ensures. The modified flag is
		/// read before CanChangeCurrentRecord so its earlier value decides the reload.
		/// </summary>
		private void EventHandlerGridMouseCurr(object sender, System.EventArgs e) {
			if ( gridControl1.MainView is GridView && !TestForValidClick(e) ) 
				return;

			bool bModifiedChanged = m_CurrentEntity.EntityDataIsModified;
			if ( CanChangeCurrentRecord( gridControl1 ) ) {
				// An empty key means the editor held a new unsaved tenant. In that case, or when
				// data had been modified, the grid reloads without repositioning so new or changed
				// values show, and the focus returns to the row just loaded.
				bool bReload = m_EntityPKColValue.Length == 0;
				LoadTenantData( GetEntityColumnValue( gridControl1, m_EntityPKColName ) );
				if ( bReload || bModifiedChanged ) {
					LoadTenantGridData( false );
					NavigateToRecord( gridControl1, m_EntityPKColName, m_EntityPKColValue );
				}
			}
		}
		#endregion
		#region UI System Handles
		/// <summary>
		/// Items without a Tag are ignored. Validate runs before any action so pending input in the
		/// focused control is handled first. Errors go to a message box, and the finally block
		/// always restores the cursor.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e) {
			if ( e.Item.Tag == null )
				return;

			try {
				this.Cursor		= Cursors.WaitCursor;
				Validate();
			
				switch ( e.Item.Tag.ToString() ) {
					case "1160":
						HelpHandle( this.Tag.ToString() );
						break;

					case "1014":
						Close();
						break;

					case "1011":
						// Check if there are any changes, and if so ask if to save it
						DialogResult rt = ContinueOperationRegardlessModifiedData();
						if ( rt == DialogResult.Cancel )
							break;
						if ( rt == DialogResult.Yes )
							SaveEntity();

						// If the switch to 1076 is accepted, the main handler already selects
						// 1079, so the following inner call is dropped as a repeat; it only acts
						// when that switch was refused.
						if ( !uiTabPage1.ToolbarSelectedItem.Equals("1076") ) {				// base tab, 1076 all
							EventHandlerTabPageEventMain( uiTabPage1, new PTMEControlEventArgs( "1076" ) );
							// Show only if the current control is on this item - otherwise it will be already loaded by the event hanling
							EventHandlerTabPageEventInner( uiTabPage2, new PTMEControlEventArgs( "1079" ) );
						}
						else
							EventHandlerTabPageEventInner( uiTabPage2, new PTMEControlEventArgs( "1079" ) );

						// An empty key makes the editor load as a new record, and the caption
						// falls back to the bare title.
						m_EntityPKColValue	= "";
						LazyLoadControlRecord();
						uiCaption1.Text		= m_Title;
						break;

					case "1013":
						// Deletes only when the record exists and the user answers Yes to the
						// confirmation.
						if ( !CheckForExistingRecord( PTMGUIDecorator.Instance.GetResourceDef("1166").resourceText ) || MessageBox.Show( this, PTMGUIDecorator.Instance.GetResourceDef("5050").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
							break;

						DeleteTenant();
						LoadTenantGridData( true );
						// After the delete, the next key is whatever row the reloaded grid
						// focuses.
						m_EntityPKColValue	= GetEntityColumnValue( gridControl1, m_EntityPKColName );
						if ( m_GridEmpty )
							m_EntityPKColValue = " "; // dirty way to avoid entity loaded for empty database
						LazyLoadControlRecord();
						break;
					
					case "1012":
						SaveEntity();
						break;
					
					default:
						break;
				}
			}
			catch ( Exception exc ) {
				MessageBox.Show( this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop );
			}
			finally {
				this.Cursor		= Cursors.Default;
			}
		}

		/// <summary>
		/// Returns false when there is no editor or the save fails; the closing and tab handlers
		/// use that result to stay where they are. A blank primary key before the save marks a new
		/// tenant, whose new key is then adopted so the grid can focus its row and the editor can
		/// reload.
		/// </summary>
		private bool SaveEntity() {
			bool bSaved = false;
			if ( m_CurrentEntity != null ) {
				bool bIsNewRecord = m_CurrentEntity.EntityPrimaryKeyValue.Trim().Length == 0;		// Does PK exist ( does it exist in DB )
				bSaved = m_CurrentEntity.EntityDataSave();
				if ( bSaved ) {
					LoadTenantGridData( true );
					if ( bIsNewRecord ) {
						if ( bSaved )
							m_EntityPKColValue	= m_CurrentEntity.EntityPrimaryKeyValue;
					}
					NavigateToRecord( gridControl1, m_EntityPKColName, m_EntityPKColValue );
					LazyLoadControlRecord();
				}
			}
			return bSaved;
		}

		/// <summary>
		/// Reacts only to Return, Up and Down. KeyUp fires after the key has moved the grid's
		/// focus, so the row read here is the newly focused one, and the rest matches the mouse
		/// handler.
		/// </summary>
		private void gridControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			if ( e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ) {
				bool bModifiedChanged = m_CurrentEntity.EntityDataIsModified;
				if ( CanChangeCurrentRecord( gridControl1 ) ) {
					bool bReload = m_EntityPKColValue.Length == 0;
					LoadTenantData( GetEntityColumnValue( gridControl1, m_EntityPKColName ) );
					if ( bReload || bModifiedChanged ) {
						LoadTenantGridData( false );
						NavigateToRecord( gridControl1, m_EntityPKColName, m_EntityPKColValue );
					}
				}
			}
		}
		#endregion
		#region Data Manipulation
		/// <summary>
		/// All six deletes run in one transaction, with the child tables first and the Tenant row
		/// last. Any failure rolls back every table and shows a message without rethrowing, so the
		/// caller still reloads the grid.
		/// </summary>
		private void DeleteTenant() {
			PTMDBAccess pAdo = new PTMDBAccess();
			try {
				pAdo.TransactionStart();

				// Delete
				pAdo.TableDataDelete( "PreAddress",		"PreAddressId",			new PTMDBParameterSimple("TenantId",					m_EntityPKColValue), this );
				pAdo.TableDataDelete( "TenantHistory",	"TenantHistoryId",		new PTMDBParameterSimple("TenantId",					m_EntityPKColValue), this );
				pAdo.TableDataDelete( "TenantIdentity",	"TenantIdentityId",		new PTMDBParameterSimple("TenantIdentityTenantId",		m_EntityPKColValue), this );
				pAdo.TableDataDelete( "TenantInfo",		"TenantInfoId",			new PTMDBParameterSimple("TenantInfoTenantId",			m_EntityPKColValue), this );
				pAdo.TableDataDelete( "TenantRent",		"TenantRentId",			new PTMDBParameterSimple("TenantId",					m_EntityPKColValue), this );
				pAdo.TableDataDelete( "Tenant",			"TenantId",				new PTMDBParameterSimple("TenantId",					m_EntityPKColValue), this );

				pAdo.TransactionCommit();
			}
			catch ( Exception e ) {
				pAdo.TransactionRollBack();
				MessageBox.Show( this, e.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop );
			}
		}
		#endregion

		/// <summary>
		/// Attached once for each decorated editor, so any editor reporting a data change refreshes
		/// the grid and keeps the selection.
		/// </summary>
		private void m_CurrentEntity_EventPTMDataChanged(object sender, PTMEDataStateEventArgs e) {
			// Update grid since charge is visible in it
			LoadTenantGridData( true );
		}
	}
	#endregion
}

/*
 * Shows a tenant's document actions: a column of buttons that each build a fixed tenant report and
 * open it in a FormReport window, and a grid of report assemblies stored as binary rows in
 * SysBinaries for the session portfolio. EntityDataLoad records the tenant key in
 * m_EntityPKColValue and refills the grid, and the button handlers later read that key, so it must
 * run before the buttons are used. Importing reads an .lpmreport file, asks its PTMModule type for
 * an id and title, and saves the file's bytes. Running loads the stored bytes back as an assembly
 * and asks PTMModule for report data, while deleting removes the selected row; import and delete
 * both reload the grid afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMReports.ReportClasses;
using ZalmeRel.ALVORIAReports.ReportForms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Relies on UCEntityBase for the style controllers, m_EntityPKColValue and the grid helpers
	/// FillGridWithData and GetEntityColumnValue used below.
	/// </summary>
	public class UCEntityTenantDocuments : UCEntityBase
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Each button's Tag, not its field name, picks its branch in EventHandlerButton.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Lists the portfolio's stored report rows; run and delete read the SysBinariesId column
		/// of the selected row.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControlT;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		/// <summary>
		/// Starts hidden in the layout, though its click is still wired in the Load handler.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton6;
		private DevExpress.XtraEditors.SimpleButton simpleButton7;
		private DevExpress.XtraEditors.SimpleButton simpleButton9;
		private DevExpress.XtraEditors.SimpleButton simpleButton10;
		private System.Windows.Forms.LinkLabel linkLabel1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the layout; click handlers are attached later in
		/// UCEntityTenantDocuments_Load.
		/// </summary>
		public UCEntityTenantDocuments()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, not from a finalizer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( UCEntityTenantDocuments ) );
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridControlT = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.simpleButton10 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton9 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton7 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.linkLabel1 = new LinkLabel();
			((System.ComponentModel.ISupportInitialize)( this.m_EntityData )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.styleControllerButton )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.styleControllerCheckBox )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.styleControllerInputText )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.styleControllerInputNumber )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.styleControllerInputTextRO )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.styleControllerInputNumberRO )).BeginInit();
			this.groupBox1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)( this.gridControlT )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.gridView3 )).BeginInit();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.panel4 );
			this.groupBox1.Controls.Add( this.panel3 );
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point( 5, 5 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 785, 325 );
			this.groupBox1.TabIndex = 57;
			this.groupBox1.TabStop = false;
			// 
			// panel4
			// 
			this.panel4.Controls.Add( this.groupBox2 );
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.DockPadding.Bottom = 5;
			this.panel4.DockPadding.Right = 5;
			this.panel4.Location = new System.Drawing.Point( 326, 16 );
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size( 456, 306 );
			this.panel4.TabIndex = 6;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add( this.panel1 );
			this.groupBox2.Controls.Add( this.panel2 );
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point( 0, 0 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 451, 301 );
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Other Documents";
			// 
			// panel1
			// 
			this.panel1.Controls.Add( this.gridControlT );
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.Bottom = 5;
			this.panel1.DockPadding.Left = 5;
			this.panel1.DockPadding.Top = 5;
			this.panel1.Location = new System.Drawing.Point( 3, 16 );
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size( 322, 282 );
			this.panel1.TabIndex = 8;
			// 
			// gridControlT
			// 
			this.gridControlT.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlT.EmbeddedNavigator.Name = "";
			this.gridControlT.Location = new System.Drawing.Point( 5, 5 );
			this.gridControlT.MainView = this.gridView3;
			this.gridControlT.Name = "gridControlT";
			this.gridControlT.Size = new System.Drawing.Size( 317, 272 );
			this.gridControlT.TabIndex = 3;
			this.gridControlT.Text = "gridControl1";
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this.gridControlT;
			this.gridView3.Name = "gridView3";
			// 
			// panel2
			// 
			this.panel2.Controls.Add( this.linkLabel1 );
			this.panel2.Controls.Add( this.simpleButton4 );
			this.panel2.Controls.Add( this.simpleButton2 );
			this.panel2.Controls.Add( this.simpleButton3 );
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.DockPadding.Bottom = 5;
			this.panel2.Location = new System.Drawing.Point( 325, 16 );
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size( 123, 282 );
			this.panel2.TabIndex = 7;
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton4.Location = new System.Drawing.Point( 8, 75 );
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size( 106, 25 );
			this.simpleButton4.StyleController = this.styleControllerButton;
			this.simpleButton4.TabIndex = 6;
			this.simpleButton4.Tag = "1487";
			this.simpleButton4.Text = "1487_DELETE";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton2.Location = new System.Drawing.Point( 8, 41 );
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size( 106, 25 );
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 5;
			this.simpleButton2.Tag = "1482";
			this.simpleButton2.Text = "1482_IMPORT";
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton3.Location = new System.Drawing.Point( 8, 7 );
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size( 106, 25 );
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 4;
			this.simpleButton3.Tag = "1483";
			this.simpleButton3.Text = "1483_RUN";
			// 
			// panel3
			// 
			this.panel3.Controls.Add( this.simpleButton10 );
			this.panel3.Controls.Add( this.simpleButton9 );
			this.panel3.Controls.Add( this.simpleButton7 );
			this.panel3.Controls.Add( this.simpleButton6 );
			this.panel3.Controls.Add( this.simpleButton5 );
			this.panel3.Controls.Add( this.simpleButton1 );
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point( 3, 16 );
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size( 323, 306 );
			this.panel3.TabIndex = 1;
			// 
			// simpleButton10
			// 
			this.simpleButton10.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton10.Image = ( ( System.Drawing.Image )( resources.GetObject( "simpleButton10.Image" ) ) );
			this.simpleButton10.Location = new System.Drawing.Point( 9, 201 );
			this.simpleButton10.Name = "simpleButton10";
			this.simpleButton10.Size = new System.Drawing.Size( 152, 38 );
			this.simpleButton10.StyleController = this.styleControllerButton;
			this.simpleButton10.TabIndex = 9;
			this.simpleButton10.Tag = "1493";
			this.simpleButton10.Text = "1493_ASHTA";
			// 
			// simpleButton9
			// 
			this.simpleButton9.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton9.Image = ( ( System.Drawing.Image )( resources.GetObject( "simpleButton9.Image" ) ) );
			this.simpleButton9.Location = new System.Drawing.Point( 9, 152 );
			this.simpleButton9.Name = "simpleButton9";
			this.simpleButton9.Size = new System.Drawing.Size( 152, 38 );
			this.simpleButton9.StyleController = this.styleControllerButton;
			this.simpleButton9.TabIndex = 8;
			this.simpleButton9.Tag = "1492";
			this.simpleButton9.Text = "1492_HOUSING ACT";
			// 
			// simpleButton7
			// 
			this.simpleButton7.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton7.Image = ( ( System.Drawing.Image )( resources.GetObject( "simpleButton7.Image" ) ) );
			this.simpleButton7.Location = new System.Drawing.Point( 9, 103 );
			this.simpleButton7.Name = "simpleButton7";
			this.simpleButton7.Size = new System.Drawing.Size( 152, 38 );
			this.simpleButton7.StyleController = this.styleControllerButton;
			this.simpleButton7.TabIndex = 7;
			this.simpleButton7.Tag = "1489";
			this.simpleButton7.Text = "1489_DEPOSIT RECEIPT";
			// 
			// simpleButton6
			// 
			this.simpleButton6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton6.Image = ( ( System.Drawing.Image )( resources.GetObject( "simpleButton6.Image" ) ) );
			this.simpleButton6.Location = new System.Drawing.Point( 154, 27 );
			this.simpleButton6.Name = "simpleButton6";
			this.simpleButton6.Size = new System.Drawing.Size( 152, 38 );
			this.simpleButton6.StyleController = this.styleControllerButton;
			this.simpleButton6.TabIndex = 6;
			this.simpleButton6.Tag = "1488";
			this.simpleButton6.Text = "1488_TERMINATE";
			this.simpleButton6.Visible = false;
			// 
			// simpleButton5
			// 
			this.simpleButton5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton5.Image = ( ( System.Drawing.Image )( resources.GetObject( "simpleButton5.Image" ) ) );
			this.simpleButton5.Location = new System.Drawing.Point( 9, 5 );
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size( 152, 38 );
			this.simpleButton5.StyleController = this.styleControllerButton;
			this.simpleButton5.TabIndex = 2;
			this.simpleButton5.Tag = "1442";
			this.simpleButton5.Text = "1442";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton1.Image = ( ( System.Drawing.Image )( resources.GetObject( "simpleButton1.Image" ) ) );
			this.simpleButton1.Location = new System.Drawing.Point( 9, 54 );
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size( 152, 38 );
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 5;
			this.simpleButton1.Tag = "1481";
			this.simpleButton1.Text = "1481_OTHER_DOCS";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new Point( 0, 118 );
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size( 123, 31 );
			this.linkLabel1.TabIndex = 7;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Get your own bespoke legal documents here";
			this.linkLabel1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// UCEntityTenantDocuments
			// 
			this.Controls.Add( this.groupBox1 );
			this.DockPadding.All = 5;
			this.Name = "UCEntityTenantDocuments";
			this.Size = new System.Drawing.Size( 795, 335 );
			this.Load += new System.EventHandler( this.UCEntityTenantDocuments_Load );
			( ( System.ComponentModel.ISupportInitialize )( this.m_EntityData ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.styleControllerButton ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.styleControllerCheckBox ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.styleControllerInputText ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.styleControllerInputNumber ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.styleControllerInputTextRO ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.styleControllerInputNumberRO ) ).EndInit();
			this.groupBox1.ResumeLayout( false );
			this.panel4.ResumeLayout( false );
			this.groupBox2.ResumeLayout( false );
			this.panel1.ResumeLayout( false );
			( ( System.ComponentModel.ISupportInitialize )( this.gridControlT ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.gridView3 ) ).EndInit();
			this.panel2.ResumeLayout( false );
			this.panel3.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// All nine buttons share EventHandlerButton and are told apart by their Tag strings.
		/// </summary>
		private void UCEntityTenantDocuments_Load(object sender, System.EventArgs e)
		{
			simpleButton1.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton5.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton3.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton2.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton4.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton6.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton7.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton9.Click += new System.EventHandler( this.EventHandlerButton );
			simpleButton10.Click += new System.EventHandler( this.EventHandlerButton );

			// Word wrap is set only on the six larger left-panel buttons, whose captions may need
			// more than one line within 152 by 38.
			simpleButton1.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			simpleButton5.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			simpleButton6.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			simpleButton7.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			simpleButton9.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			simpleButton10.Appearance.TextOptions.WordWrap = WordWrap.Wrap;

			// Styles the grid and sets up its columns under the name ImportedReports; the
			// double-click handler lets a row be run without the Run button.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns( this.gridControlT, "ImportedReports", false );
			this.gridControlT.DoubleClick += new EventHandler( this.gridControlT_DoubleClick );

			this.linkLabel1.Click +=new EventHandler(linkLabel1_Click);
		}

		/// <summary>
		/// The key is stored first because the button handlers and the reloads after import and
		/// delete read m_EntityPKColValue.
		/// </summary>
		public override void EntityDataLoad( string primaryKeyValue )
		{
			m_EntityPKColValue = primaryKeyValue;
			// Only system rows with code REPORT for the session portfolio are listed, sorted by
			// title; the tenant key is not part of the filter, so every tenant in a portfolio sees
			// the same list.
			string strSQL =
				"\r\n" +
				"select \r\n" +
				"	SysBinariesId,\r\n" +
				"	SysBinariesDate,\r\n" +
				"	SysBinariesTitle,\r\n" +
				"	SysBinariesFileName,\r\n" +
				"	SysBinariesDesc\r\n" +
				"from \r\n" +
				"	SysBinaries\r\n" +
				"where \r\n" +
				"	SysBinariesIsSystem		= true\r\n" +
				"and SysBinariesPortfolioId	= @PARAM_1\r\n" +
				"and SysBinariesCode			= 'REPORT'\r\n" +
				"order by\r\n" +
				"	SysBinariesTitle";
			PTMDBAccess dbaccess = new PTMDBAccess();
			DataTable table = dbaccess.TableDataLoadFreeSQL( strSQL, "SysBinaries", new ArrayList( new object[]{ PTMCSession.SessionInstance.Portfolio.PortfolioID } ) );
			FillGridWithData( this.gridControlT, table, true );
			// Run and Delete act on the selected grid row, so they are enabled only when at least
			// one row was loaded; Import stays enabled.
			this.simpleButton3.Enabled = table.Rows.Count > 0;
			this.simpleButton4.Enabled = table.Rows.Count > 0;
		}

		private void EventHandlerButton( object sender, System.EventArgs e )
		{
			// Exceptions from any branch, including the default one, end in an error message box
			// instead of leaving the handler.
			try
			{
				SimpleButton senderbutton = sender as SimpleButton;
				if( senderbutton.Tag == null ) return;
				switch( senderbutton.Tag.ToString() )
				{
					// The inventory report needs a tenancy rather than a tenant, so
					// ReportGetTenancy resolves one; an empty string means none exists or the
					// picker was cancelled, and nothing is shown.
					case "1442":
					{
						string tenancyPK = this.ReportGetTenancy();
						if( tenancyPK.Length == 0 ) return;
						PTMReportBase report = new PTMReportInventoryList();
						report.ReportParameter = tenancyPK;
						DataSet reportData = report.ProcessReport();
						// A null DataSet from ProcessReport stops quietly with no window opened.
						if( reportData == null )	return;
						FormReport formReport = new FormReport( false, true );
						formReport.ReportData = reportData;
                        formReport.ReportName = PTMReportBase.REPORT_PROPERTY_INVENTORY;
						// Parenting to the main form opens the report as an MDI child.
						formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
						formReport.Show();
						break;
					}
					case "1483":
					{
						this.DoRunReport();
						break;
					}
					// Reloads even when the import was cancelled or failed, since DoImportReport
					// handles its own errors; the grid and the Run/Delete enabled state then match
					// the table.
					case "1482":
					{
						this.DoImportReport();
						EntityDataLoad( this.m_EntityPKColValue );
						break;
					}
					case "1487":
					{
						this.DoDeleteReport();
						EntityDataLoad( this.m_EntityPKColValue );
						break;
					}
					// These legal-document branches pass the tenant key itself as the report
					// parameter, unlike the inventory branch, which passes a tenancy key.
					case "1481":
					{
						PTMReportBase report = new PTMReportTenantLegalDocExtendAgreement();
						report.ReportParameter = m_EntityPKColValue;
						DataSet reportData = report.ProcessReport();
						if( reportData == null ) return;
						FormReport formReport = new FormReport( false, true );
						formReport.ReportData = reportData;
						formReport.ReportName = PTMReportBase.REPORT_TENANT_LEGAL_DOC_EXTEND_TENANCY;
						formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
						formReport.Show();
						break;
					}
					case "1488":
					{
						PTMReportBase report = new ALVORIAReportTenantLegalDocTerminateTenancy();
						report.ReportParameter = m_EntityPKColValue;
						DataSet reportData = report.ProcessReport();
						if( reportData == null ) return;
						FormReport formReport = new FormReport( false, true );
						formReport.ReportData = reportData;
						formReport.ReportName = PTMReportBase.REPORT_TENANT_LEGAL_DOC_TERMINATE_TENANCY;
						formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
						formReport.Show();
						break;
					}
					case "1489":
					{
						PTMReportBase report = new PTMReportTenantLegalDocDepositReceipt();
						report.ReportParameter = m_EntityPKColValue;
						DataSet reportData = report.ProcessReport();
						if( reportData == null ) return;
						FormReport formReport = new FormReport( false, true );
						formReport.ReportData = reportData;
						formReport.ReportName = PTMReportBase.REPORT_TENANT_LEGAL_DOC_DEPOSIT_RECEIPT;
						formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
						formReport.Show();
						break;
					}
					case "1492":
					{
						PTMReportBase report = new ALVORIAReportTenantLegalDocHousingAct();
						report.ReportParameter = m_EntityPKColValue;
						DataSet reportData = report.ProcessReport();
						if( reportData == null ) return;
						FormReport formReport = new FormReport( false, true );
						formReport.ReportData = reportData;
						formReport.ReportName = PTMReportBase.REPORT_TENANT_LEGAL_DOC_HOUSING_ACT;
						formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
						formReport.Show();
						break;
					}
					case "1493":
					{
						PTMReportBase report = new ALVORIAReportTenantLegalDocAssuredAgreement();
						report.ReportParameter = m_EntityPKColValue;
						DataSet reportData = report.ProcessReport();
						if( reportData == null ) return;
						FormReport formReport = new FormReport( false, true );
						formReport.ReportData = reportData;
						formReport.ReportName = PTMReportBase.REPORT_TENANT_LEGAL_DOC_ASURED_AGREEMENT;
						formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
						formReport.Show();
						break;
					}
					// Reached when a Tag in the layout has no case here; the catch below shows the
					// message.
					default:
					{
						throw new Exception( "What tag??? Did you changed a tag in the layout without looking here?" );
					}
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Deletes the SysBinaries row of the selected grid row after a Yes/No prompt; an empty key
		/// means no row is selected and the method returns quietly.
		/// </summary>
		private void DoDeleteReport()
		{
			string pk = GetEntityColumnValue( this.gridControlT, "SysBinariesId" );
			if( pk.Length == 0 ) return;
			if( MessageBox.Show( this, "Are you sure you want to remove the selected report from the software?", PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No ) return;
			PTMDBAccess dbaccess = new PTMDBAccess();
			try
			{
				// The delete runs in its own transaction and is rolled back on failure; the error
				// is shown here, so the caller's reload still runs.
				dbaccess.TransactionStart();
				dbaccess.TableDataDelete( "SysBinaries", "SysBinariesId", new PTMDBParameterSimple( "SysBinariesId", pk ), this );
				dbaccess.TransactionCommit();
			}
			catch( Exception ex )
			{
				dbaccess.TransactionRollBack();
				MessageBox.Show( this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Reads the whole file into memory, then loads it from its path as an assembly to ask
		/// PTMModule.PTMModuleInfo for an id at index 0 and a title at index 1.
		/// </summary>
		private void DoImportReport()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.CheckPathExists = true;
			dialog.Filter = "Landlords Property Manager Reports (*.lpmreport)|*.lpmreport";
			if( dialog.ShowDialog( this ) == DialogResult.Cancel ) return;
			if( dialog.FileName != null && dialog.FileName.Length != 0 )
			{
				try
				{
					FileStream stream = File.OpenRead( dialog.FileName );
					byte[]buffer = new byte[ stream.Length ];
					stream.Read( buffer, 0, (int)stream.Length );
						stream.Close();
					stream = null;
					PTMDBAccess dbaccess = new PTMDBAccess();

					//Get report pk
					Assembly assembly = Assembly.LoadFile( dialog.FileName );
					// PTMModule needs a public constructor taking the open connection; this lookup
					// ignores case, while GetType on the next line does not.
					object instObject = assembly.CreateInstance( "PTMModule",	true, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[]{ dbaccess.Connection }, null, null );
					MethodInfo methodInfo = assembly.GetType( "PTMModule" ).GetMethod( "PTMModuleInfo" );
					object resultObject = methodInfo.Invoke( instObject, null );
					ArrayList resultList = resultObject as ArrayList;
					string reportPK = resultList[ 0 ].ToString();
					string reportTitle = resultList[ 1 ].ToString();
					// Every field of row 0 is set below, including the key, so the saved row is
					// keyed by the id the module reports rather than by the file name.
					DataTable report = dbaccess.TableDataLoad( "SysBinaries", new PTMDBParameterSimple( "SysBinariesId", reportPK ), true );
					try
					{
						dbaccess.TransactionStart();
						report.Rows[ 0 ][ "SysBinariesId" ] = reportPK;
						// The row is marked as a system REPORT row for the session portfolio so
						// that the filter in EntityDataLoad lists it; description and file name
						// get the fixed text n.a.
						report.Rows[ 0 ][ "SysBinariesCode" ] = "REPORT";
						report.Rows[ 0 ][ "SysBinariesData" ] = buffer;
						report.Rows[ 0 ][ "SysBinariesDate" ] = DateTime.Now;
						report.Rows[ 0 ][ "SysBinariesDesc" ] = "n.a.";
						report.Rows[ 0 ][ "SysBinariesFileName" ] = "n.a.";
						report.Rows[ 0 ][ "SysBinariesIsSystem" ] = true;
						report.Rows[ 0 ][ "SysBinariesPortfolioId" ] = PTMCSession.SessionInstance.Portfolio.PortfolioID;
						report.Rows[ 0 ][ "SysBinariesTitle" ] = reportTitle;
						dbaccess.TableDataSave( report, "SysBinariesId", this );
						dbaccess.TransactionCommit();
					}
					catch( Exception ex )
					{
						dbaccess.TransactionRollBack();
						MessageBox.Show( this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
				catch( Exception ex )
				{
					// Any failure before the save, such as an unreadable file or a module without
					// PTMModule, is reported as an invalid format and logged with the exception.
					MessageBox.Show( this, "Invalid report format.", PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
					PTMCSession.LogEventToFile( ex, null );
				}
			}
		}

		/// <summary>
		/// Loads the selected row's stored bytes as an in-memory assembly and calls
		/// PTMModule.PTMModuleData with the tenant key.
		/// </summary>
		private void DoRunReport()
		{
			try
			{
				string pk = GetEntityColumnValue( this.gridControlT, "SysBinariesId" );
				// No selection gives an empty key, and nothing happens.
				if( pk.Length == 0 ) return;
				PTMDBAccess dbaccess = new PTMDBAccess();
				DataTable table = dbaccess.TableDataLoad( "SysBinaries", new PTMDBParameterSimple( "SysBinariesId", pk ), false );
				byte[] buffer = (byte[])table.Rows[ 0 ][ "SysBinariesData" ];
				Assembly assembly = Assembly.Load( buffer );
				object instObject = assembly.CreateInstance( "PTMModule",	true, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[]{ dbaccess.Connection }, null, null );
				MethodInfo methodInfo = assembly.GetType( "PTMModule" ).GetMethod( "PTMModuleData" );
				object resultObject = methodInfo.Invoke( instObject, new object[]{ this.m_EntityPKColValue } );
				// The module must return a list whose item 0 is the DataSet to show and whose item
				// 1 is the Hashtable passed to FormReport's constructor.
				ArrayList resultList = resultObject as ArrayList;
				FormReport formReport = new FormReport( resultList[ 1 ] as Hashtable );
				formReport.ReportData = resultList[ 0 ] as DataSet;
				formReport.MdiParent = PTMCSession.SessionInstance.MainForm;
				formReport.Show();
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Returns a TenantHistory id for the current tenant: an empty string when there is none or
		/// the picker is cancelled, the only row when there is one, otherwise the user's choice.
		/// </summary>
		private string ReportGetTenancy()
		{
			string ret = "";
			PTMDBAccess dbaccess = new PTMDBAccess();

			//Sql script to retrieve NR of tenancies for the current tenant.
			string tenanciesSQL = "\r\n" +
				"	SELECT\r\n" +
				"		1\r\n" +
				"	from\r\n" +
				"		TenantHistory\r\n" +
				"	where\r\n" +
				"		TenantHistory.TenantId = @PARAM_1\r\n" +
				"	";

			//Retrieve NR of tenancies for the current tenant.
			DataTable tenancies = dbaccess.TableDataLoadFreeSQL( tenanciesSQL, "TenantHistory", new ArrayList( new string[]{ this.m_EntityPKColValue } ) );
			
			//If no tenancies return
			if( tenancies.Rows.Count == 0 )
			{
				MessageBox.Show( this, "There are no current or previous tenancies for the current tenant.\r\nReport cannot be run.", PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information );
				return ret;
			}

			// With several tenancies, a selector lists them with the latest end date first, keyed
			// by TenantHistoryId.
			if( tenancies.Rows.Count != 1 )
			{
				//Get the tenancies to choose from
				string sql = "\r\n" +
					"	select\r\n" +
					"		Tenant.LName,\r\n" +
					"		Tenant.FName,\r\n" +
					"		TenantHistory.TenantHistoryId,\r\n" +
					"		TenantHistory.StartDate,\r\n" +
					"		TenantHistory.EndDate,\r\n" +
					"		TenantHistory.Rent,\r\n" +
					"		TenantHistory.deposit,\r\n" +
					"		TenantHistory.PropertyId,\r\n" +
					"		TypeTenantRentTerm.TypeTenantRentTermName,\r\n" +
					"		PropertyDetail.PropertyName\r\n" +
					"	from\r\n" +
					"		TenantHistory,\r\n" +
					"		Tenant,\r\n" +
					"		PropertyDetail,\r\n" +
					"		TypeTenantRentTerm\r\n" +
					"	where\r\n" +
					"		TenantHistory.TenantId						= @PARAM_1\r\n" +
					"	and TenantHistory.TenantId						= Tenant.TenantId\r\n" +
					"	and TenantHistory.PropertyId					= PropertyDetail.PropertyId\r\n" +
					"	and TenantHistory.TenantPaymentTermId			= TypeTenantRentTerm.TypeTenantRentTermId\r\n" +
					"	order by\r\n" +
					"		TenantHistory.EndDate Desc\r\n" +
					"	";
				DataTable grid = dbaccess.TableDataLoadFreeSQL( sql, "TenantHistory", new ArrayList( new string[]{ this.m_EntityPKColValue } ) );
				FormDialogSelectorCommon dialog = new FormDialogSelectorCommon();
				dialog.EntitySelectorGridName = "TenantPropertyTenancies";
				dialog.EntitySelectorPKColumnName = "TenantHistoryId";
				dialog.EntitySelectorTitleTag = "1249";
				dialog.EntitySelectorGridSource = grid;
				// Cancel returns the empty string, which the caller treats as no tenancy.
				if( dialog.ShowDialog( PTMCSession.SessionInstance.MainForm ) == DialogResult.Cancel ) return ret;
				ret = dialog.EntitySelectorSelectedPKValue;
				dialog.Dispose();
				dialog = null;
			}
			else
			{
				// Exactly one tenancy exists at this point, so row 0 of the TenantId lookup is
				// that tenancy.
				DataTable currentTenancy = dbaccess.TableDataLoad( "TenantHistory", new PTMDBParameterSimple( "TenantId", this.m_EntityPKColValue ), true );
				ret = currentTenancy.Rows[ 0 ][ "TenantHistoryId" ].ToString();
			}
			return ret;
		}

		/// <summary>
		/// Double-clicking a row runs the selected report, the same as the Run button.
		/// </summary>
		private void gridControlT_DoubleClick( object sender, EventArgs e )
		{
			try
			{
				this.DoRunReport();
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Opens the external page with the system's default handler; any failure to start it is
		/// ignored.
		/// </summary>
		private void linkLabel1_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.docs-vendor.example/legal_advice.shtml");
			}
			catch
			{
			}
		}
	}
}

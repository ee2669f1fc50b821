/*
 * Shows the current session portfolio's properties in a grid, with a detail control above it that
 * loads whichever property row is selected. The constructor sets up the grid, runs a property
 * query for the portfolio, fills the grid and then runs a tenant query. Load sets the captions and
 * the toolbar, wires the grid click and key handlers, and loads the detail for the row the grid
 * starts on. Grid clicks and Return, Up or Down key releases reload the detail from the PropertyId
 * column. RefreshData repeats both loads, and every activation of the form reruns the tenant
 * query.
 */
namespace ZalmeRel.ALVORIAEntityForms
{
    using System;
    using DevExpress.XtraBars;
    using AlteRix.PTMUI;
    using System.Windows.Forms;
    using System.Data;
    using System.Collections;
    using DevExpress.XtraGrid.Views.Base;
    using ZalmeRel.ALVORIAEntityControls;
    using AlteRix.PTMUtils;
    using AlteRix.PTMUtils.PTMUtilsCommon;
    using AlteRix.PTMUtils.PTMUtilsGUI;
    using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
    using AlteRix.ALVORIAEntity;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid;

    /// <summary>
    /// Summary description for FormMainReport.
    /// </summary>
    public class FormMainReport : FormBaseContainer
    {
        /// <summary>
        /// Outer panel that fills the form; its height is what the Resize handler halves for
        /// panel2.
        /// </summary>
        private Panel panel1;
        private UICaption label1;
        /// <summary>
        /// Passed to CreateToolbar in Load as the toolbar's host.
        /// </summary>
        private UIPanel uiPanel1;
        private UIPanel uiPanel2;
        /// <summary>
        /// Holds the grid, the property detail control and its caption.
        /// </summary>
        private Panel panel2;
        private UICaption uiCaption1;
        /// <summary>
        /// Detail view of one property, loaded by PropertyId from the grid's current row.
        /// </summary>
        private UCEntityReportProperty ucEntityReportProperty1;
        private GridControl gridControl1;
        private GridView gridView1;

        private System.ComponentModel.Container components;

        #region Constructor

        public FormMainReport( )
        {
            InitializeComponent();

            // Sets up the grid's columns under the "ReportPropertyDetail" key before any data is
            // bound to it.
            PTMGUIDecorator.Instance.DecorateGridAndInitColumns( this.gridControl1, "ReportPropertyDetail", false );

            PTMDBAccess dbAccess = new PTMDBAccess();

            // Builds one row per property: the furniture type name comes from an inner join, so a
            // property with no matching furniture type is left out. TenancyCount counts tenancy
            // history rows whose StartDate is on or before NOW and whose EndDate is on or after
            // it, and IsTenanted turns that count into 'No' for 0 and 'Yes' for anything else.
            // Rows are sorted by property name.
            const String sqlStr = @"
	select
		PropertyDetail.NumberOfPlaces,
		PropertyDetail.OwnHome,
		PropertyDetail.PortfolioId,
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyImage,
		PropertyDetail.PropertyName,
		PropertyDetail.TenPercentWearAndTear,
		PropertyDetail.EarlyWarning,
		PropertyDetail.EarlyWarningWeeks,
		TypePropertyFurniture.TypePropertyFurnitureName,
		(
			select
				Description
			from
				PropertyType
			where
				PropertyTypeId = PropertyDetail.TypePropertyId
		) as Description,
		(
			select
				count(TenantHistory.TenantHistoryId)
			from
				TenantHistory
			where
				TenantHistory.PropertyId	= PropertyDetail.PropertyId
			and TenantHistory.StartDate		<= NOW
			and TenantHistory.EndDate		>= NOW
		)	as TenancyCount,
		IIF(TenancyCount = 0, 'No', 'Yes') as IsTenanted
	from
		PropertyDetail
			inner join TypePropertyFurniture
				on PropertyDetail.TypePropertyFurnitureId = TypePropertyFurniture.TypePropertyFurnitureId
	where
		PropertyDetail.PortfolioId	= @PARAM_1
	order by
		PropertyDetail.PropertyName
	";
            // The portfolio ID of the current session is the single value bound to @PARAM_1.
            DataTable propertyTable = dbAccess.TableDataLoadFreeSQL( sqlStr, "PropertyDetail", new ArrayList( new String[] { PTMCSession.SessionInstance.Portfolio.PortfolioID } ) );

            // The grid must be filled here, before Load runs, because Load reads PropertyId from
            // the grid's current row.
            this.FillGridWithData( this.gridControl1, propertyTable, false );

            //fill the tenant table

            this.LoadTenants();
        }

        #endregion

        /// <summary>
        /// Runs a union of two queries for the session portfolio and loads the result into a table
        /// named by m_EntityTableName.
        /// </summary>
        private void LoadTenants()
        {
            PTMDBAccess dbAccess = new PTMDBAccess();
            // The first half left-joins each tenant to their tenancies, so a tenant with none
            // still gives one row with null dates. Its status is 'Future' when NOW is before both
            // StartDate and EndDate, and 'Active' when NOW is past StartDate but before EndDate.
            // Otherwise it is 'No Tenancy' for a null EndDate and 'Expired Tenancy' for a past
            // one. The rent term comes from the tenant's latest-ending tenancy. The second half
            // lists tenants joined to a tenancy through TenancyPerson, as 'Secondary Tenant' until
            // EndDate passes.
            string TotLines=@"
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
	Tenant.PortfolioId				= @PARAM_1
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
and Tenant.PortfolioId					= @PARAM_2
and TenantHistory.TenantPaymentTermId	= TypeTenantRentTermId
order by
	FName,
	EndDate desc
";
            // The portfolio ID is supplied twice, once for @PARAM_1 and once for @PARAM_2.
            dbAccess.TableDataLoadFreeSQL(TotLines, this.m_EntityTableName, new ArrayList( new String[] { PTMCSession.SessionInstance.Portfolio.PortfolioID, PTMCSession.SessionInstance.Portfolio.PortfolioID } ));
        }

        #region Dispose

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

        #endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
            this.uiPanel2 = new AlteRix.PTMUI.UIPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ucEntityReportProperty1 = new ZalmeRel.ALVORIAEntityControls.UCEntityReportProperty();
            this.uiCaption1 = new AlteRix.PTMUI.UICaption();
            this.label1 = new AlteRix.PTMUI.UICaption();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel1.SuspendLayout();
            this.uiPanel1.SuspendLayout();
            this.uiPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.uiPanel1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.DockPadding.All = 5;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(803, 660);
            this.panel1.TabIndex = 0;
            // 
            // uiPanel1
            // 
            this.uiPanel1.BackColor = System.Drawing.Color.White;
            this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.uiPanel1.Controls.Add(this.uiPanel2);
            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel1.Location = new System.Drawing.Point(5, 25);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(793, 630);
            this.uiPanel1.TabIndex = 7;
            // 
            // uiPanel2
            // 
            this.uiPanel2.BackColor = System.Drawing.Color.White;
            this.uiPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.uiPanel2.Controls.Add(this.panel2);
            this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel2.DockPadding.All = 1;
            this.uiPanel2.Location = new System.Drawing.Point(0, 0);
            this.uiPanel2.Name = "uiPanel2";
            this.uiPanel2.Size = new System.Drawing.Size(793, 630);
            this.uiPanel2.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridControl1);
            this.panel2.Controls.Add(this.ucEntityReportProperty1);
            this.panel2.Controls.Add(this.uiCaption1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.DockPadding.All = 5;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(791, 628);
            this.panel2.TabIndex = 0;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(5, 240);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(781, 383);
            this.gridControl1.TabIndex = 10;
            this.gridControl1.Text = "gridControl1";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // ucEntityReportProperty1
            // 
            this.ucEntityReportProperty1.AutoScroll = true;
            this.ucEntityReportProperty1.BackColor = System.Drawing.Color.White;
            this.ucEntityReportProperty1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucEntityReportProperty1.EntityDataIsModified = false;
            this.ucEntityReportProperty1.EntityForeignKeyValue = "";
            this.ucEntityReportProperty1.EntityPrimaryKeyName = "";
            this.ucEntityReportProperty1.EntityPrimaryKeyValue = "";
            this.ucEntityReportProperty1.Location = new System.Drawing.Point(5, 25);
            this.ucEntityReportProperty1.Name = "ucEntityReportProperty1";
            this.ucEntityReportProperty1.Size = new System.Drawing.Size(781, 215);
            this.ucEntityReportProperty1.TabIndex = 9;
            // 
            // uiCaption1
            // 
            this.uiCaption1.BackColor = System.Drawing.Color.Gray;
            this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiCaption1.ForeColor = System.Drawing.Color.White;
            this.uiCaption1.Image = null;
            this.uiCaption1.Location = new System.Drawing.Point(5, 5);
            this.uiCaption1.Name = "uiCaption1";
            this.uiCaption1.Size = new System.Drawing.Size(781, 20);
            this.uiCaption1.TabIndex = 7;
            this.uiCaption1.TabStop = false;
            this.uiCaption1.Tag = "1156";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Gray;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Image = null;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(793, 20);
            this.label1.TabIndex = 6;
            this.label1.TabStop = false;
            this.label1.Tag = "4039";
            // 
            // FormMainReport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(803, 660);
            this.Controls.Add(this.panel1);
            this.Name = "FormMainReport";
            this.Tag = "4039";
            this.Text = "4039";
            this.Load += new System.EventHandler(this.FormMainReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.uiPanel1.ResumeLayout(false);
            this.uiPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Form Events

        /// <summary>
        /// Handlers are attached here, after the constructor has already filled the grid.
        /// </summary>
        private void FormMainReport_Load(object sender, EventArgs e)
        {
            this.ucEntityReportProperty1.DecorateLayout();
            // Shows the detail for whichever row is current once the grid has loaded.
            this.ucEntityReportProperty1.EntityDataLoad(GetEntityColumnValue(this.gridControl1,"PropertyId"));

            PTMGUIDecorator GUIDecorator = PTMGUIDecorator.Instance;

            // The caption's Tag holds a resource key, and that key supplies both its text and its
            // image.
            this.label1.Text = GUIDecorator.GetResourceDef( this.label1.Tag.ToString() ).resourceText;
            this.label1.Image = GUIDecorator.GraphicResourceLibrary.GetImage( GUIDecorator.GetResourceDef( this.label1.Tag.ToString() ) );

            this.uiCaption1.Text = GUIDecorator.GetResourceDef( this.uiCaption1.Tag.ToString() ).resourceText;
            this.uiCaption1.Image = GUIDecorator.GraphicResourceLibrary.GetImage( GUIDecorator.GetResourceDef( this.uiCaption1.Tag.ToString() ) );

            this.Resize += new EventHandler(FormMainReport_Resize);

            this.gridControl1.Click +=new EventHandler(this.EventHandlerGridMouseCurr);
            this.gridControl1.KeyUp +=new KeyEventHandler(gridControl1_KeyUp);

            // Tags and shortcuts pair by position: "1160" goes with Ctrl+F1 and "1014" with
            // Ctrl+W, matching the cases in EventHandlerToolbarItemClicked.
            this.CreateToolbar(new ArrayList(new String[] {"1160","1014"}), new ArrayList(new Shortcut[] { Shortcut.CtrlF1,Shortcut.CtrlW}), this.uiPanel1 );

            // Replaces the raw Tag text set in InitializeComponent with its resource text.
            this.Text = PTMGUIDecorator.Instance.GetResourceDef( this.Tag.ToString() ).resourceText;

            this.Activated += new EventHandler(FormMainReport_Activated);

        }
        private void FormMainReport_Resize(object sender, EventArgs e)
        {
            // Keeps panel2 at half the height of the outer panel on every resize.
            this.panel2.Height = this.panel1.Height / 2;
        }
        protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e)
        {
            // Items without a Tag are ignored, since the switch keys on the tag text.
            if (e.Item.Tag == null)
                return;

            switch (e.Item.Tag.ToString())
            {
                case "1014":
                    this.Close();
                    break;
                case "1160":
                    // Opens help for the form's own resource key.
                    HelpHandle(this.Tag.ToString());
                    break;
            }
        }
        private void EventHandlerGridMouseCurr(object sender, EventArgs e)
        {
            // The click must pass TestForValidClick when the main view is a GridView; with any
            // other view the detail reloads on every click.
            if (gridControl1.MainView is GridView)
            {
                if (!this.TestForValidClick(e))
                    return;
            }
            this.ucEntityReportProperty1.EntityDataLoad(GetEntityColumnValue(this.gridControl1, "PropertyId"));
        }
        private void gridControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only these keys reload the detail; other keys leave it showing the previous row.
            if (e.KeyCode == System.Windows.Forms.Keys.Return 
             || e.KeyCode == System.Windows.Forms.Keys.Up
                || e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                this.ucEntityReportProperty1.EntityDataLoad(GetEntityColumnValue(this.gridControl1, "PropertyId"));
            }



        }
        #endregion

        private void gridControl2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reruns the tenant query every time the form is activated.
        /// </summary>
        private void FormMainReport_Activated(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the reload is caught and dropped, so activation goes on and
                // the earlier tenant data stays in place.
                this.LoadTenants();
            }
            catch { }
        }

        public override void RefreshData()
        {
            // The base refresh runs first, and then this form's property grid and tenant table are
            // reloaded with the same queries the constructor uses.
            base.RefreshData();
            PTMDBAccess dbAccess = new PTMDBAccess();

            const String sqlStr = @"
	select
		PropertyDetail.NumberOfPlaces,
		PropertyDetail.OwnHome,
		PropertyDetail.PortfolioId,
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyImage,
		PropertyDetail.PropertyName,
		PropertyDetail.TenPercentWearAndTear,
		PropertyDetail.EarlyWarning,
		PropertyDetail.EarlyWarningWeeks,
		TypePropertyFurniture.TypePropertyFurnitureName,
		(
			select
				Description
			from
				PropertyType
			where
				PropertyTypeId = PropertyDetail.TypePropertyId
		) as Description,
		(
			select
				count(TenantHistory.TenantHistoryId)
			from
				TenantHistory
			where
				TenantHistory.PropertyId	= PropertyDetail.PropertyId
			and TenantHistory.StartDate		<= NOW
			and TenantHistory.EndDate		>= NOW
		)	as TenancyCount,
		IIF(TenancyCount = 0, 'No', 'Yes') as IsTenanted
	from
		PropertyDetail
			inner join TypePropertyFurniture
				on PropertyDetail.TypePropertyFurnitureId = TypePropertyFurniture.TypePropertyFurnitureId
	where
		PropertyDetail.PortfolioId	= @PARAM_1
	order by
		PropertyDetail.PropertyName
	";
            DataTable propertyTable = dbAccess.TableDataLoadFreeSQL( sqlStr, "PropertyDetail", new ArrayList( new String[] { PTMCSession.SessionInstance.Portfolio.PortfolioID } ) );

            // Refilling the grid does not reload the detail control; it changes on the next click
            // or navigation key.
            this.FillGridWithData( this.gridControl1, propertyTable, false );

            //fill the tenant table

            this.LoadTenants();


        }


    }
}

/*
 * Shows a panel of report buttons for one property and opens the chosen report. Each button's Tag
 * holds a report code, and HandlerReportEvent maps that code to one of the Show methods.
 * EntityDataLoad stores the property's primary key in m_EntityPKColValue; the handler ignores
 * clicks while it is empty, and most Show methods pass it to their report class as the parameter.
 * Each Show method builds a report class and runs it, returns early when there is no data, and
 * opens the result as an MDI child of the session's main form. Some first ask the user in a modal
 * dialog for the report type or scope.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;

using ZalmeRel.PTMReports.ReportClasses;


namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// User control for one property entity: it has no editable data of its own and only launches
	/// reports.
	/// </summary>
	public class UCEntityReportProperty : AlteRix.ALVORIAEntity.UCEntityBase
	{
        /// <summary>
        /// The Tag of each button below must equal one of the case labels in HandlerReportEvent, or
        /// a click raises the "What tag" error.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPropTask;
        private DevExpress.XtraEditors.SimpleButton simpleButtonMorgageSummary;
        /// <summary>
        /// Stays null unless designer components are added; Dispose checks it for that reason.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPropDetail;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraEditors.SimpleButton simpleButton8;

        /// <summary>
        /// Only builds the layout; click handlers are attached later, in the Load handler.
        /// </summary>
        public UCEntityReportProperty()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not on
			// finalization; the base call below runs in both cases.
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
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonPropTask = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonMorgageSummary = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonPropDetail = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton8 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButton4
            // 
            this.simpleButton4.Location = new System.Drawing.Point(190, 143);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(146, 47);
            this.simpleButton4.StyleController = this.styleControllerButton;
            this.simpleButton4.TabIndex = 7;
            this.simpleButton4.Tag = "1153";
            this.simpleButton4.Text = "1153_profit_loss";
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(6, 143);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(146, 47);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 6;
            this.simpleButton2.Tag = "1184";
            this.simpleButton2.Text = "1184";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(6, 75);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(146, 47);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 3;
            this.simpleButton1.Tag = "1180";
            this.simpleButton1.Text = "1180_mortgage_loan_analyzer";
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(374, 143);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(146, 47);
            this.simpleButton3.StyleController = this.styleControllerButton;
            this.simpleButton3.TabIndex = 8;
            this.simpleButton3.Tag = "1216";
            this.simpleButton3.Text = "1216_profit_loss";
            // 
            // simpleButtonPropTask
            // 
            this.simpleButtonPropTask.Location = new System.Drawing.Point(374, 75);
            this.simpleButtonPropTask.Name = "simpleButtonPropTask";
            this.simpleButtonPropTask.Size = new System.Drawing.Size(146, 47);
            this.simpleButtonPropTask.StyleController = this.styleControllerButton;
            this.simpleButtonPropTask.TabIndex = 5;
            this.simpleButtonPropTask.Tag = "1431";
            this.simpleButtonPropTask.Text = "1431-PROP_TASKS";
            // 
            // simpleButtonMorgageSummary
            // 
            this.simpleButtonMorgageSummary.Location = new System.Drawing.Point(190, 75);
            this.simpleButtonMorgageSummary.Name = "simpleButtonMorgageSummary";
            this.simpleButtonMorgageSummary.Size = new System.Drawing.Size(146, 47);
            this.simpleButtonMorgageSummary.StyleController = this.styleControllerButton;
            this.simpleButtonMorgageSummary.TabIndex = 4;
            this.simpleButtonMorgageSummary.Tag = "1437";
            this.simpleButtonMorgageSummary.Text = "1437 - Mortgage Broker Summary";
            // 
            // simpleButtonPropDetail
            // 
            this.simpleButtonPropDetail.Location = new System.Drawing.Point(6, 7);
            this.simpleButtonPropDetail.Name = "simpleButtonPropDetail";
            this.simpleButtonPropDetail.Size = new System.Drawing.Size(146, 47);
            this.simpleButtonPropDetail.StyleController = this.styleControllerButton;
            this.simpleButtonPropDetail.TabIndex = 0;
            this.simpleButtonPropDetail.Tag = "1152";
            this.simpleButtonPropDetail.Text = "1152-PropDetail";
            // 
            // simpleButton5
            // 
            this.simpleButton5.Location = new System.Drawing.Point(190, 7);
            this.simpleButton5.Name = "simpleButton5";
            this.simpleButton5.Size = new System.Drawing.Size(146, 47);
            this.simpleButton5.StyleController = this.styleControllerButton;
            this.simpleButton5.TabIndex = 1;
            this.simpleButton5.Tag = "1154";
            this.simpleButton5.Text = "1154 - summary";
            // 
            // simpleButton8
            // 
            this.simpleButton8.Location = new System.Drawing.Point(374, 7);
            this.simpleButton8.Name = "simpleButton8";
            this.simpleButton8.Size = new System.Drawing.Size(146, 47);
            this.simpleButton8.StyleController = this.styleControllerButton;
            this.simpleButton8.TabIndex = 2;
            this.simpleButton8.Tag = "1176";
            this.simpleButton8.Text = "1176-Cost History Report";
            // 
            // UCEntityReportProperty
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.simpleButton5);
            this.Controls.Add(this.simpleButtonPropDetail);
            this.Controls.Add(this.simpleButtonMorgageSummary);
            this.Controls.Add(this.simpleButtonPropTask);
            this.Controls.Add(this.simpleButton3);
            this.Controls.Add(this.simpleButton8);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton4);
            this.Name = "UCEntityReportProperty";
            this.Size = new System.Drawing.Size(533, 215);
            this.Load += new System.EventHandler(this.UCEntityReportProperty_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Runs when the control first loads: every report button gets the same click handler,
        /// which tells the buttons apart by their Tag.
        /// </summary>
        private void UCEntityReportProperty_Load(object sender, EventArgs e)
        {
            this.simpleButton1.Click += new EventHandler(HandlerReportEvent);
            this.simpleButton2.Click += new EventHandler(HandlerReportEvent);
            this.simpleButton3.Click += new EventHandler(HandlerReportEvent);
            this.simpleButton4.Click += new EventHandler(HandlerReportEvent);
            this.simpleButton5.Click += new EventHandler(HandlerReportEvent);
            this.simpleButton8.Click += new EventHandler(HandlerReportEvent);
            this.simpleButtonPropDetail.Click += new EventHandler(HandlerReportEvent);
            this.simpleButtonPropTask.Click += new EventHandler(HandlerReportEvent);
            this.simpleButtonMorgageSummary.Click += new EventHandler(HandlerReportEvent);
            // Wrapping lets long captions such as "1180_mortgage_loan_analyzer" span several lines
            // in the 146 by 47 buttons.
            this.simpleButton1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButton2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButton3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButton4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButton5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButton8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButtonPropDetail.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButtonPropTask.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButtonMorgageSummary.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        }

        /// <summary>
        /// Nothing to persist, so saving always reports success.
        /// </summary>
        public override bool EntityDataSave()
        {
            return(true);
        }

        /// <summary>
        /// Nothing to delete, so this always reports success.
        /// </summary>
        public override bool EntityDataDelete()
        {
            return (true);
        }

        /// <summary>
        /// Only stores the key; no data is fetched until a report button is clicked.
        /// </summary>
        public override void EntityDataLoad(string primaryKeyValue)
        {
            m_EntityPKColValue = primaryKeyValue;
        }

        /// <summary>
        /// Adds nothing to the base layout decoration.
        /// </summary>
        public override void DecorateLayout()
        {
            base.DecorateLayout();
        }


        /// <summary>
        /// Dispatches a button click to the report its Tag names. Clicks from senders that are not
        /// buttons, and clicks made while no property key is loaded, are ignored.
        /// </summary>
        private void HandlerReportEvent(Object sender,  EventArgs e)
        {
            DevExpress.XtraEditors.SimpleButton sb = sender as DevExpress.XtraEditors.SimpleButton;
            if (sb == null)
            {
                return;
            }

            if (m_EntityPKColValue.Length == 0)
            {
				return;
            }

            // The try covers the Show methods as well, so any exception thrown while building or
            // opening a report ends as an error message box, not an unhandled exception.
            try
            {
                // what should I show?
				if (sb.Tag.ToString().Length == 0)
				{
					// A button whose Tag is an empty string does nothing.
					return;
				}
                
                // Only the Tag is read, not the caption. For example, simpleButton4 has Tag
                // "1153", so its click runs ShowReportProfitAndLoss.
                switch(sb.Tag.ToString())
				{
                        // Show mortgage broker summary report
                    case "1437":
                        this.ShowMortgageBrokerSummaryReport();
                        break;
                        // Show property details report
                    case "1152":
                        this.ShowReportPropertyDetails();
                        break;
                        // Show portfolio summary report
                    case "1154":
                        this.ShowReportPortfolioSummary();
                        break;
                        // Cost History report
                    case "1176":
                        this.ShowReportCostHistory();
                        break;
                        // Show profit and loss report
                    case "1153":
                        this.ShowReportProfitAndLoss();
                        break;
                        // Mortgage loan analyzer report
                    case "1180":
                        this.ShowReportMortgageLoanAnalyzer();
                        break;
                        // Profit analyzer report
                    case "1184":
                        this.ShowReportProfitAnalyzer();
                        break;
                        // Portfolio Balance VS Property
                    case "1216":
                        this.ShowReportPortfolioBalance();
                        break;
                        // Show property Task Report for a specific Property
                    case "1431":
                        this.ShowPropertyTasksReport();
                        break;
                    // A new button needs its own case here; an unknown Tag throws, and the catch
                    // below shows the message.
                    default:
                        throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
                }
            }
            catch(Exception err)
            {
                // The error is shown with the application title as caption, and the panel stays
                // usable.
                MessageBox.Show(this, err.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

    
        /// <summary>
        /// Does not use the property key. It runs the spreadsheet query with the constructor flag
        /// false. If the first table has no rows, it shows the message from resource "1443" and
        /// opens no form.
        /// </summary>
        void ShowMortgageBrokerSummaryReport()
        {
            PTMReportEYAAndMBSData rMBS = new PTMReportEYAAndMBSData(false);
            
            // The row check below reads Tables[0], so the result must contain at least one table.
            DataSet ds = rMBS.PTMReportSpreadSheet();
            if(ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("1443").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,  MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
            
            frmReport.ReportData      = ds;
            frmReport.ReportName      = PTMReportBase.REPORT_MORTGAGE_BROKER_SUMMARY;
            frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
            frmReport.Show();
        
            return;
        }


        /// <summary>
        /// Runs the task report for the current property. Unlike the other single-property reports,
        /// a null dataset here shows the information message from resource "5120" rather than
        /// returning silently.
        /// </summary>
        private void ShowPropertyTasksReport()
        {
			PTMReportBase r = new PTMReportPropertyTasks();
			r.ReportParameter = m_EntityPKColValue;

			DataSet ds = r.ProcessReport();

            if (ds == null)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5120").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
            }

            ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
            frmReport.ReportData      = ds;
            frmReport.ReportName      = PTMReportBase.REPORT_PROPERTY_TASK;
            frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
            frmReport.Show();
            return;
        }

        /// <summary>
        /// Runs the details report for the current property key; a null dataset returns without any
        /// message.
        /// </summary>
        private void ShowReportPropertyDetails()
        {
			PTMReportBase r = new PTMReportPropertyDetails();
			r.ReportParameter = m_EntityPKColValue;

			DataSet reportData = r.ProcessReport();

			if (reportData == null)
			{
				return;
			}

			ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
			frmReport.ReportData      = reportData;
			frmReport.ReportName      = PTMReportBase.REPORT_PROPERTY_DETAILS;
			frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
			frmReport.Show();
			return;
        }


		/// <summary>
		/// Asks for report options in a dialog, then runs the spreadsheet query with the
		/// constructor flag true. It does not use the property key.
		/// </summary>
		void ShowReportPortfolioSummary()
		{
			ZalmeRel.ALVORIAEntityForms.FormDialogReportYieldAnalyzer frmG = new ZalmeRel.ALVORIAEntityForms.FormDialogReportYieldAnalyzer();

			// Only Cancel aborts; any other dialog result goes on to run the report.
			if(frmG.ShowDialog(this) == DialogResult.Cancel)
			{
				frmG.Dispose();
				frmG = null;
				return;
			}

			// The parameters are read before the dialog is disposed.
			ZalmeRel.PTMReports.ReportParameter r = frmG.ReportParameters;
			frmG.Dispose();
			frmG = null;
					
			ZalmeRel.PTMReports.ReportClasses.PTMReportEYAAndMBSData  rMBS = new ZalmeRel.PTMReports.ReportClasses.PTMReportEYAAndMBSData(true);
			
			// The two report types are tested in separate ifs; a type that matches neither opens
			// nothing.
			if(r.reportType == ZalmeRel.PTMReports.REPORT_TYPE.REPORT_TYPE_TABULAR)
			{
				ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
				frmReport.ReportData      = rMBS.PTMReportSpreadSheet();
				frmReport.ReportName      = PTMReportBase.REPORT_PORTFOLIO_SUMMARY;
				frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
				frmReport.Show();
			}

            if(r.reportType == ZalmeRel.PTMReports.REPORT_TYPE.REPORT_TYPE_GRAPHICS)
			{
				DataTable reportData = null;

				ZalmeRel.ALVORIAReports.ReportForms.FormGraphicReportBase frmReport = null;	
				// groupByYear picks both the query and the chart form: true uses the first table
				// of PTMReportGraphicDataEx with the valuation analyser form; false uses the first
				// table of PTMReportGraphicDataCircular with the portfolio income form.
				if (r.groupByYear == true)
				{
					reportData = rMBS.PTMReportGraphicDataEx().Tables[0];
					frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormGraphicReportValuationAnalyser();
				}
				else
				{
					reportData = rMBS.PTMReportGraphicDataCircular().Tables[0];
					frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormGraphicReportPortfolioIncome();
				}
 
				frmReport.ReportData      = reportData;
				frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
				frmReport.Show();
			}
            return;
		}


		/// <summary>
		/// Runs the cost history report for the current property; a null dataset returns silently.
		/// </summary>
		private void ShowReportCostHistory()
		{
			PTMReportBase r = new PTMReportCostHistory();
			r.ReportParameter = m_EntityPKColValue;

			DataSet reportData = r.ProcessReport();

			if (reportData == null)
			{
				return;
			}

			ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
			frmReport.ReportData      = reportData;
			frmReport.ReportName      = PTMReportBase.REPORT_COST_HISTORY;
			frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
			frmReport.Show();
			return;
		}


		/// <summary>
		/// Profit and loss report: the dialog supplies the scope and type. The portfolio scope and
		/// the property scope each use their own report class and forms. A scope or type that
		/// matches none of the branches opens nothing.
		/// </summary>
		private void ShowReportProfitAndLoss()
		{
			ZalmeRel.ALVORIAEntityForms.FormDialogReportProfitAndLoss frmG = new ZalmeRel.ALVORIAEntityForms.FormDialogReportProfitAndLoss();

			// Cancel disposes the dialog and stops; otherwise its parameters are read before it is
			// disposed.
			if(frmG.ShowDialog(this) == DialogResult.Cancel)
			{
				frmG.Dispose();
				frmG = null;
				return;
			}

			ZalmeRel.PTMReports.ReportParameter r = frmG.ReportParameters;
			frmG.Dispose();
			frmG = null;


			// These ids are set after the dialog closes, so they replace any values the dialog
			// held. The portfolio comes from the session and the property from this control's key.
			r.portfolioId        = PTMCSession.SessionInstance.Portfolio.PortfolioID;
			r.propertyId         = m_EntityPKColValue;

			DataSet reportData = null;

			// Run dataset based on user selection
			if (r.reportScope == ZalmeRel.PTMReports.REPORT_SCOPE.REPORT_LEVEL_PORTFOLIO)
			{
				PTMReportBase rPL = new PTMReportProfitAndLossEntirePortfolio();
				rPL.ReportParameter = r;	

				reportData = rPL.ProcessReport();

				if (reportData == null)
				{
					return;
				}

				if(r.reportType == ZalmeRel.PTMReports.REPORT_TYPE.REPORT_TYPE_TABULAR)
				{
					// The variable's type is the base FormReport, but the form created is the
					// profit-and-loss specific one.
					ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReportProfitAndLoss();
					frmReport.ReportData      = reportData;
					frmReport.ReportName      = PTMReportBase.REPORT_PROFIT_AND_LOST_PORTFOLIO;
					frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
					frmReport.Show();
				}

				if(r.reportType == ZalmeRel.PTMReports.REPORT_TYPE.REPORT_TYPE_GRAPHICS)
				{
					ZalmeRel.ALVORIAReports.ReportForms.FormGraphicReportBase frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormGraphicReportProfitLossPortfolio();
					frmReport.ReportParameters = r;
					// Graphic profit-and-loss forms expect two tables: Tables[0] holds helper data
					// and Tables[1] holds the plotted rows.
					frmReport.ReportHelperData = reportData.Tables[0];
					frmReport.ReportData       = reportData.Tables[1];
					frmReport.MdiParent        = PTMCSession.SessionInstance.MainForm;
					frmReport.Show();
				}

				return;
			}

			if(r.reportScope == ZalmeRel.PTMReports.REPORT_SCOPE.REPORT_LEVEL_PROPERTY)
			{
				// Same flow as the portfolio branch, but run for a single property with the
				// property-level report class and forms.
				PTMReportBase rPL = new PTMReportProfitAndLoss();
				rPL.ReportParameter = r;
							
				reportData = rPL.ProcessReport();
				if (reportData == null)
				{
					return;
				}

				if(r.reportType == ZalmeRel.PTMReports.REPORT_TYPE.REPORT_TYPE_TABULAR)
				{
					ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReportProfitAndLoss();
					frmReport.ReportData      = reportData;
					frmReport.ReportName      = PTMReportBase.REPORT_PROFIT_AND_LOST;
					frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
					frmReport.Show();
				}

				if(r.reportType == ZalmeRel.PTMReports.REPORT_TYPE.REPORT_TYPE_GRAPHICS)
				{
					// As in the portfolio branch, Tables[0] and Tables[1] must both exist for the
					// graphic form.
					ZalmeRel.ALVORIAReports.ReportForms.FormGraphicReportBase frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormGraphicReportProfitLossProperty();
					frmReport.ReportParameters = r;
					frmReport.ReportHelperData = reportData.Tables[0];
					frmReport.ReportData       = reportData.Tables[1];
					frmReport.MdiParent        = PTMCSession.SessionInstance.MainForm;
					frmReport.Show();
				}

				return;
			}
		}


		/// <summary>
		/// Runs the mortgage loan analyzer for the current property key and shows it in the
		/// standard report form.
		/// </summary>
		private void ShowReportMortgageLoanAnalyzer()
		{
			PTMReportBase r = new ALVORIAReportMortgageLoanAnalyzer();
			r.ReportParameter = m_EntityPKColValue;

			DataSet reportData = r.ProcessReport();

			if (reportData == null)
			{
				return;
			}

			ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
			frmReport.ReportData      = reportData;
			frmReport.ReportName      = PTMReportBase.REPORT_MORTGAGE_LOAN_ANALYZER;
			frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
			frmReport.Show();
			return;
		}



		/// <summary>
		/// Runs the profit analyzer for the current property key; a null dataset returns silently.
		/// </summary>
		private void ShowReportProfitAnalyzer()
		{
			PTMReportBase r = new PTMReportProfitAnalyzer();
			r.ReportParameter = m_EntityPKColValue;

			DataSet reportData = r.ProcessReport();

			if (reportData == null)
			{
				return;
			}

			ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
			frmReport.ReportData      = reportData;
			frmReport.ReportName      = PTMReportBase.REPORT_PROFIT_ANALYSER;
			frmReport.MdiParent       = PTMCSession.SessionInstance.MainForm;
			frmReport.Show();
			return;
        }


        /// <summary>
        /// Portfolio balance report: the dialog picks whether it runs for this property or for the
        /// whole session portfolio.
        /// </summary>
        void ShowReportPortfolioBalance()
        {
            ZalmeRel.ALVORIAEntityForms.FormDialogReportPortfolioVsProperty frmG = new ZalmeRel.ALVORIAEntityForms.FormDialogReportPortfolioVsProperty();

            if (frmG.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            // The selected scope is read before the dialog is disposed.
            ZalmeRel.ALVORIAEntityForms.FormDialogReportPortfolioVsProperty.ReportScope r = frmG.ReportScopeSelected;
            frmG.Dispose();
            frmG = null;

            // Run dataset based on user selection
            if (r == ZalmeRel.ALVORIAEntityForms.FormDialogReportPortfolioVsProperty.ReportScope.RunAtPropertyLevel)
            {
                PTMReportBase rPB = new PTMReportPortfolioBalanceProperty();
                // Property scope passes this control's key as the report parameter.
                rPB.ReportParameter = m_EntityPKColValue;
                
                DataSet reportData = rPB.ProcessReport();
                
                if (reportData == null)
                {
                    return;
                }

                ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
                frmReport.ReportData = reportData;
                frmReport.ReportName = PTMReportBase.REPORT_PORTFOLIO_BALANCE_PROPERTY;
                frmReport.MdiParent = PTMCSession.SessionInstance.MainForm;
                frmReport.Show();
                return;
            }

            if (r == ZalmeRel.ALVORIAEntityForms.FormDialogReportPortfolioVsProperty.ReportScope.RunAtPortfolioLevel)
            {
                PTMReportBase rPB = new ALVORIAReportPortfolioBalance();
                // Portfolio scope ignores the property key and passes the session portfolio's id
                // instead.
                rPB.ReportParameter = PTMCSession.SessionInstance.Portfolio.PortfolioID;

                DataSet reportData = rPB.ProcessReport();
                
                if (reportData == null)
                {
                    return;
                }

                ZalmeRel.ALVORIAReports.ReportForms.FormReport frmReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
                frmReport.ReportData = reportData;
                frmReport.ReportName = PTMReportBase.REPORT_PORTFOLIO_BALANCE;
                frmReport.MdiParent = PTMCSession.SessionInstance.MainForm;
                frmReport.Show();
                return;
            }

            // Reached only when the scope matches neither branch; no report is shown.
            return;
        }


	}
}

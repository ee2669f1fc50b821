/*
 * Draws a cumulative profit and loss chart for the session portfolio. On load it copies the
 * inherited m_data cost rows into the ReportTemp table, negating costs but keeping tenant rent and
 * other income positive, and saves them in one transaction. It then reads them back summed per
 * month or per year, turns those sums into a running total and binds it to the chart's single
 * series, with titles showing the portfolio and date range. m_data must hold repCostDate,
 * repCostSum and repCostType rows before Load fires, because Load replaces it with the aggregated
 * table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsGUI;
using PTMUtilsGUI = AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAReports.ReportForms
{
	/// <summary>
	/// Chart form whose input arrives through the base-class fields m_data, m_reportParameter and
	/// m_helperData.
	/// </summary>
	public class FormGraphicReportProfitLossPortfolio : FormGraphicReportBase
	{
		/// <summary>
		/// The only chart on the form; it is set up with one series in InitializeComponent and
		/// bound to data in the Load handler.
		/// </summary>
		private DevExpress.XtraCharts.ChartControl chartControl1;

		private System.ComponentModel.Container components = null;

		public FormGraphicReportProfitLossPortfolio()		
		{			
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            this.UIPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(816, 621);
            this.UIPanel2.Controls.Add(this.chartControl1);
            this.UIPanel2.DockPadding.All = 6;
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(816, 621);
            this.UIPanel2.Controls.SetChildIndex(this.chartControl1, 0);
            xyDiagram1.AxisX.GridLines.MinorVisible = true;
            xyDiagram1.AxisX.GridLines.Visible = true;
            this.chartControl1.Diagram = xyDiagram1;
            this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl1.Location = new System.Drawing.Point(6, 46);
            this.chartControl1.Name = "chartControl1";
            series1.PointOptionsTypeName = "PointOptions";
            series1.Name = "Series 1";
            this.chartControl1.Series.AddRange(new DevExpress.XtraCharts.Series[] {
            series1});
            this.chartControl1.SeriesTemplate.PointOptionsTypeName = "PointOptions";
            this.chartControl1.Size = new System.Drawing.Size(804, 569);
            this.chartControl1.TabIndex = 4;
            // 
            // FormGraphicReportProfitLossPortfolio
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(826, 651);
            this.Name = "FormGraphicReportProfitLossProperty";
            this.Load += new System.EventHandler(this.FormGraphicReportProfitLossPortfolio_Load);
            this.UIPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();

        }
		#endregion

		private void FormGraphicReportProfitLossPortfolio_Load(object sender , System.EventArgs e)
		{
			InitGUI(chartControl1);

			PTMDBAccess ptmDBAccess = new PTMDBAccess();			

			// ReportTemp is emptied first so the aggregate query further down sees only the rows
			// written here.
			ptmDBAccess.PTMDBExecuteFreeSQL("delete from  ReportTemp");			
			DataTable dt = ptmDBAccess.TableDataLoadEmpty("ReportTemp");
			dt.Rows.Clear();
			
			for(int i=0;i<m_data.Rows.Count;i++)
			{
				DataRow dataRow = dt.NewRow();				
				
				// The row index becomes repId, which TableDataSave is given as the key column.
				dataRow["repId"] = i.ToString();
				dataRow["repCostDate"] = m_data.Rows[i]["repCostDate"];
				// Costs are stored negated so that they lower the total, e.g. a cost of 500 is
				// saved as -500.
				dataRow["repCostSum"] = Convert.ToDecimal(m_data.Rows[i]["repCostSum"]) * new decimal(-1) ;
				dataRow["repCostName"] = m_data.Rows[i]["repCostType"];


				// Types are compared in lower case with spaces removed, so "Tenant Rent" also
				// matches; both income types keep their sign, e.g. rent of 1200 stays 1200.
				if(m_data.Rows[i]["repCostType"].ToString().ToLower().Replace(" " , "").Equals("tenantrent"))
				{
					dataRow["repCostSum"] = Convert.ToDecimal(m_data.Rows[i]["repCostSum"]) ;
				}

                if (m_data.Rows[i]["repCostType"].ToString().ToLower().Replace(" ", "").Equals("otherincome"))
				{
					dataRow["repCostSum"] = Convert.ToDecimal(m_data.Rows[i]["repCostSum"]) ;
				}

				dt.Rows.Add(dataRow);
			}

			// If the save fails it is rolled back and the error is shown, but the method goes on
			// and charts whatever ReportTemp then holds.
			try
			{
				ptmDBAccess.TransactionStart();					
				ptmDBAccess.TableDataSave(dt,"repId",this);
				ptmDBAccess.TransactionCommit();
			}
			catch(Exception exc)
			{
				ptmDBAccess.TransactionRollBack();
				MessageBox.Show(this , exc.Message , PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle , System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Error);							
			}
	
			string chartTitle = PTMGUIDecorator.Instance.GetResourceDef("1414").resourceText;
			string subChartTitle = "";
			subChartTitle = subChartTitle + m_reportParameter.dateStart.ToString("MMMM") + "." + m_reportParameter.dateStart.Year;
			subChartTitle = subChartTitle + " - " + m_reportParameter.dateEnd.ToString("MMMM") + "." + m_reportParameter.dateEnd.Year;
			

			// The portfolio name is added to the title only when m_helperData exists and has rows.
			if(m_helperData != null)
			{
				if(m_helperData.Rows.Count > 0)
				{
					chartTitle = chartTitle + " - " + PTMCSession.SessionInstance.Portfolio.PortfolioName;
				}
			}

			string sqlString = "";

			// dateorder takes each group's latest date as year.month, so the groups are ordered by
			// date and not by the month-name label.
			if(m_reportParameter.groupByYear)
			{
				sqlString = "\r\n"+
					"\t\t\t\tselect \r\n"+
					"\t\t\t\t\tformat(repCostDate , 'yyyy')\t\t\tas  eventDate,\r\n"+
					"\t\t\t\t\tformat(max(repCostDate) , 'yyyy.mm')\tas\tdateorder,\r\n"+
					"\t\t\t\t\tsum (repCostSum)\t\t\t\t\t\tas\tcostSum,\r\n"+
					"\t\t\t\t\tsum (repCostSum)\t\t\t\t\t\tas\tcostSumOrig\r\n"+
					"\t\t\t\tfrom \r\n"+
					"\t\t\t\t\treporttemp \r\n"+
					"\t\t\t\tgroup by \r\n"+
					"\t\t\t\t\tformat(repCostDate , 'yyyy')\r\n"+
					"\t\t\t\torder by \r\n"+
					"\t\t\t\t\tformat(max(repCostDate) , 'yyyy.mm')";
			}
			else
			{
				sqlString = "\r\n"+
					"\t\t\t\tselect \r\n"+
					"\t\t\t\t\tformat(max(repCostDate) , 'mmmm.yyyy')\tas  eventDate,\r\n"+
					"\t\t\t\t\tformat(max(repCostDate) , 'yyyy.mm')\tas\tdateorder,\r\n"+
					"\t\t\t\t\tsum (repCostSum)\t\t\t\t\t\tas\tcostSum,\r\n"+
					"\t\t\t\t\tsum (repCostSum)\t\t\t\t\t\tas\tcostSumOrig\r\n"+
					"\t\t\t\tfrom \r\n"+
					"\t\t\t\t\treporttemp \r\n"+
					"\t\t\t\tgroup by \r\n"+
					"\t\t\t\t\tformat(repCostDate , 'mmmm.yyyy')\r\n"+
					"\t\t\t\torder by \r\n"+
					"\t\t\t\t\tformat(max(repCostDate) , 'yyyy.mm')";
			}

			// costSum is rewritten below as a running total, while costSumOrig keeps each period's
			// own sum.
			m_data = ptmDBAccess.TableDataLoadFreeSQL(sqlString,"a",null);

			decimal totalSum = new decimal(0);

			// Row 0 keeps its own sum and each later row gets the sum of itself and all earlier
			// rows, e.g. 100, -40, 30 become 100, 60, 90.
			for(int i=0;i<m_data.Rows.Count;i++)
			{
				if(i == 0)
				{
					totalSum = Convert.ToDecimal(m_data.Rows[0]["costSum"]);
				}
				else
				{
					totalSum = totalSum + Convert.ToDecimal(m_data.Rows[i]["costSum"]);
					m_data.Rows[i]["costSum"] = totalSum;
				}
			}


					
			DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
			DevExpress.XtraCharts.ChartTitle subChartTitle1 = new DevExpress.XtraCharts.ChartTitle();

			chartTitle1.Font = new System.Drawing.Font("Tahoma", 14F);
			chartTitle1.Text = chartTitle;
            
			subChartTitle1.Font = new System.Drawing.Font("Tahoma", 12F);
			subChartTitle1.Text = subChartTitle;

			this.chartControl1.Titles.Add(chartTitle1);
			this.chartControl1.Titles.Add(subChartTitle1);
			
			
			this.chartControl1.Series[0].DataSource = m_data;
			
			// eventDate gives the X-axis labels and the running total gives the Y values.
			this.chartControl1.Series[0].ArgumentDataMember = "eventDate";
			this.chartControl1.Series[0].ValueDataMembers.AddRange(new string[] { "costSum"});
			this.chartControl1.Series[0].Name = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("1414").resourceText;
            
			((DevExpress.XtraCharts.ChartTitle)(this.chartControl1.Titles[0])).Text = chartTitle;
			
			// The cast relies on the XYDiagram assigned in InitializeComponent; labels are tilted
			// 45 degrees so period names fit.
			DevExpress.XtraCharts.XYDiagram diagram = this.chartControl1.Diagram as DevExpress.XtraCharts.XYDiagram;
			diagram.AxisX.Label.Angle = 45;
			diagram.AxisX.Label.Antialiasing = true;

			diagram.AxisY.Title.Visible = true;
			diagram.AxisY.Title.Text = PTMGUIDecorator.Instance.GetResourceDef("1416").resourceText;

        }
	}
}

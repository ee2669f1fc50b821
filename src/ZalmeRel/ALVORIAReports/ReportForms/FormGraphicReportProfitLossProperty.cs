/*
 * Builds a cumulative profit-and-loss chart for one property when the form loads. It copies the
 * rows of m_data into the ReportTemp table, keeping tenant rent and other income positive and
 * negating every other cost type. It then groups those rows by year or by month with SQL and turns
 * the period sums into a running total. That result is bound to the chart's single series,
 * together with titles built from m_reportParameter and m_helperData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils;
using System.Collections.Generic;

namespace ZalmeRel.ALVORIAReports.ReportForms
{
	public class FormGraphicReportProfitLossProperty : FormGraphicReportBase
	{
        private DevExpress.XtraCharts.ChartControl chartControl1;
        private System.ComponentModel.Container components;

        public FormGraphicReportProfitLossProperty()
		{
			InitializeComponent();
		}

        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


		#region Windows Form Designer generated code
		/// <summary>
		/// Places the chart, with one XY diagram and one empty series, docked to fill UIPanel2; the
		/// load handler later binds data to Series[0] and relies on this diagram being an
		/// XYDiagram.
		/// </summary>
		private void InitializeComponent()
        {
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
            // 
            // UIPanel1
            // 
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(816, 621);
            // 
            // UIPanel2
            // 
            this.UIPanel2.Controls.Add(this.chartControl1);
            this.UIPanel2.DockPadding.All = 6;
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(816, 621);
            this.UIPanel2.Controls.SetChildIndex(this.chartControl1, 0);
            // 
            // chartControl1
            // 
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
            // FormGraphicReportProfitLossProperty
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(826, 651);
            this.Name = "FormGraphicReportProfitLossProperty";
            this.Load += new System.EventHandler(this.FormGraphicReportProfitLossProperty_Load);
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

        private void FormGraphicReportProfitLossProperty_Load(object sender, EventArgs e)
        {
            InitGUI(chartControl1);
            PTMDBAccess dbAccess = new PTMDBAccess();
            // Empties ReportTemp before refilling it, so the grouping query below sees only the
            // rows copied from this report's m_data.
            dbAccess.PTMDBExecuteFreeSQL("delete from  ReportTemp");
            DataTable tabTemp = dbAccess.TableDataLoadEmpty("ReportTemp");
            tabTemp.Rows.Clear();

            for (int line = 0; line < m_data.Rows.Count; line++)
            {
                DataRow row = tabTemp.NewRow();
                // The row index, as text, becomes the key that TableDataSave uses as "repId".
                row["repId"] = line.ToString();
                row["repCostDate"] = m_data.Rows[line]["repCostDate"];
                // Costs are stored negated, so a sum of 250 becomes -250; the two checks below
                // overwrite this for income types.
                row["repCostSum"] = Convert.ToDecimal(m_data.Rows[line]["repCostSum"]) * -1;
                row["repCostName"] = m_data.Rows[line]["repCostType"];

				// The type name is lowercased and stripped of spaces before comparing, so "Tenant
				// Rent" and "tenantrent" both keep their sign.
				if (m_data.Rows[line]["repCostType"].ToString().ToLower().Replace(" ", "").Equals("tenantrent"))
				{
					row["repCostSum"] = Convert.ToDecimal(m_data.Rows[line]["repCostSum"]) ; 
				}

				if (m_data.Rows[line]["repCostType"].ToString().ToLower().Replace(" ", "").Equals("otherincome"))
				{
					row["repCostSum"] = Convert.ToDecimal(m_data.Rows[line]["repCostSum"]) ; 
				}

                tabTemp.Rows.Add(row);
            }

            try
            {
				// save temp Table data
                dbAccess.TransactionStart();
                dbAccess.TableDataSave(tabTemp, "repId", this);
                dbAccess.TransactionCommit();
            }
            catch (Exception exc)
            {
                // After rolling back and showing the error, the method still goes on to query
                // ReportTemp and draw the chart.
                dbAccess.TransactionRollBack();
                MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            string titlem = PTMGUIDecorator.Instance.GetResourceDef("1414").resourceText;
            string titles = "";
            // The subtitle reads as start month name, a dot and the year, then the same for the
            // end date.
            titles += m_reportParameter.dateStart.ToString("MMMM") + "." + m_reportParameter.dateStart.Year;
            titles += " - " + m_reportParameter.dateEnd.ToString("MMMM") + "." + m_reportParameter.dateEnd.Year;

            if (m_helperData != null && m_helperData.Rows.Count > 0)
            {
                titlem = titlem + " - " + m_helperData.Rows[0]["PropertyDetail.PropertyName"].ToString();
            }
            string SQL = "";
            // dateorder formats the latest date as year.month so the periods sort by time, not by
            // the text of the month-name labels.
            if (m_reportParameter.groupByYear)
            {
                SQL = @"
				select 
					format(repCostDate , 'yyyy')			as  eventDate,
					format(max(repCostDate) , 'yyyy.mm')	as	dateorder,
					sum (repCostSum)						as	costSum,
					sum (repCostSum)						as	costSumOrig

				from 
					reporttemp 
				group by 
					format(repCostDate , 'yyyy')
				order by 
					format(max(repCostDate) , 'yyyy.mm')";
            }
            else
            {
                SQL = @"
				select 
					format(max(repCostDate) , 'mmmm.yyyy')	as  eventDate,
					format(max(repCostDate) , 'yyyy.mm')	as	dateorder,
					sum (repCostSum)						as	costSum,
					sum (repCostSum)						as	costSumOrig
				from 
					reporttemp 
				group by 
					format(repCostDate , 'mmmm.yyyy')
				order by 
					format(max(repCostDate) , 'yyyy.mm')";
            }
            // m_data is replaced by the grouped result; costSumOrig keeps each period's own sum,
            // while costSum becomes cumulative below.
            m_data = dbAccess.TableDataLoadFreeSQL(SQL, "a", null);
            decimal osszeg = 0;
            // Running total: period sums 100, -40 and 30 become 100, 60 and 90; the first row
            // stays as it is.
            for (int line = 0; line < m_data.Rows.Count; line++)
            {
                if (line == 0)
                    osszeg = Convert.ToDecimal(m_data.Rows[0]["costSum"]);
                else
                {
                    osszeg += Convert.ToDecimal(m_data.Rows[line]["costSum"]);
                    m_data.Rows[line]["costSum"] = osszeg;
                }
            }
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();

            chartTitle1.Font = new System.Drawing.Font("Tahoma", 14F);
            chartTitle1.Text = titlem;

            chartTitle2.Font = new System.Drawing.Font("Tahoma", 12F);
            chartTitle2.Text = titles;

            this.chartControl1.Titles.Add(chartTitle1);
            this.chartControl1.Titles.Add(chartTitle2);

            // The series plots eventDate labels against the cumulative costSum values.
            this.chartControl1.Series[0].DataSource = m_data;
            this.chartControl1.Series[0].ArgumentDataMember = "eventDate";
            this.chartControl1.Series[0].ValueDataMembers.AddRange(new string[] { "costSum" });
            this.chartControl1.Series[0].Name = PTMGUIDecorator.Instance.GetResourceDef("1414").resourceText;
            chartControl1.Titles[0].Text = titlem;

            DevExpress.XtraCharts.XYDiagram diagram = this.chartControl1.Diagram as DevExpress.XtraCharts.XYDiagram;


            diagram.AxisX.Label.Angle = 45;
            diagram.AxisX.Label.Antialiasing = true;

            diagram.AxisY.Title.Visible = true;
            diagram.AxisY.Title.Text = PTMGUIDecorator.Instance.GetResourceDef("1416").resourceText;


        }

    }
}

/*
 * Draws a bar chart that compares ValuationCost with MortgageAndLoanLeft for each row of m_data,
 * under a title and a subtitle that carry the portfolio totals. InitializeComponent builds the
 * chart with an XY diagram and two series that have no data yet. The Load handler then zeroes null
 * cells, sums both columns, adds the titles and binds the two series by index. m_data is read only
 * at load time, so it must be filled before then.
 */
using System;
using System.Drawing;
using System.Data;

using DevExpress.XtraCharts;

using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAReports.ReportForms
{
	/// <summary>
	/// Graph of the portfolio summary: for each property its valuation beside what is still owed on
	/// its mortgages and loans, the gap between the two being the equity.
	/// </summary>
	public class FormGraphicReportValuationAnalyser : FormGraphicReportBase
	{
		/// <summary>
		/// Holds exactly two series, in the order created below. Load reaches them as Series[0]
		/// (value) and Series[1] (debt), so adding or reordering series here changes what each bar
		/// shows.
		/// </summary>
		private DevExpress.XtraCharts.ChartControl chartControl1;
		private System.ComponentModel.Container components = null;

		public FormGraphicReportValuationAnalyser()
		{
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
			DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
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
			((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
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
			xyDiagram1.AxisX.GridLines.Visible = true;
			this.chartControl1.Diagram = xyDiagram1;
			this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartControl1.Location = new System.Drawing.Point(6, 46);
			this.chartControl1.Name = "chartControl1";
			series1.PointOptionsTypeName = "PointOptions";
			series1.Name = "Series 1";
			series2.PointOptionsTypeName = "PointOptions";
			series2.Name = "Series 2";
			this.chartControl1.Series.AddRange(new DevExpress.XtraCharts.Series[] {
																					  series1, series2});
			this.chartControl1.SeriesTemplate.PointOptionsTypeName = "PointOptions";
			this.chartControl1.Size = new System.Drawing.Size(804, 569);
			this.chartControl1.TabIndex = 4;
			// 
			// FormGraphicReportValuationAnalyser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(826, 651);
			this.Name = "FormGraphicReportValuationAnalyser";
			this.Tag = "4726";
			this.Text = "4726";
			this.Load += new System.EventHandler(this.FormGraphicReportValuationAnalyser_Load);
			this.UIPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
		}
		#endregion

		private void FormGraphicReportValuationAnalyser_Load(object sender, System.EventArgs e)
		{
			InitGUI(chartControl1);

			// totals of the portfolio: value, debt and the equity between them
			decimal totalValuation = 0;
			decimal totalOwed = 0;
			for (int i = 0; i < m_data.Rows.Count; i++)
			{
				// Null cells are written back into m_data as 0, so both the sum and the bound
				// chart see zero instead of a gap. Without this, Convert.ToDecimal would throw on
				// DBNull.
				if (m_data.Rows[i]["ValuationCost"] == DBNull.Value) m_data.Rows[i]["ValuationCost"] = 0;
				if (m_data.Rows[i]["MortgageAndLoanLeft"] == DBNull.Value) m_data.Rows[i]["MortgageAndLoanLeft"] = 0;
				totalValuation += Convert.ToDecimal(m_data.Rows[i]["ValuationCost"]);
				totalOwed += Convert.ToDecimal(m_data.Rows[i]["MortgageAndLoanLeft"]);
			}

			ChartTitle chartTitle1 = new ChartTitle();
			ChartTitle chartTitle2 = new ChartTitle();
			chartTitle1.Font = new Font("Tahoma", 14);
			chartTitle1.Text = PTMGUIDecorator.Instance.GetResourceDef("4726").resourceText;
			chartTitle2.Font = new Font("Tahoma", 12);
			// The three format arguments are value, debt and their difference. For example, 500000
			// valued and 320000 owed give 500000, 320000 and 180000; the difference is negative
			// when debt exceeds value.
			chartTitle2.Text = string.Format(PTMGUIDecorator.Instance.GetResourceDef("4727").resourceText,
				totalValuation, totalOwed, totalValuation - totalOwed);
			chartControl1.Titles.Add(chartTitle1);
			chartControl1.Titles.Add(chartTitle2);

			// one bar of value and one of debt per property
			chartControl1.Series[0].DataSource = m_data;
			chartControl1.Series[0].ArgumentDataMember = "PropertyName";
			chartControl1.Series[0].ValueDataMembers.AddRange(new string[] { "ValuationCost" });
			// Replaces the "Series 1" name set in InitializeComponent with resource text, which
			// becomes the legend entry.
			chartControl1.Series[0].Name = PTMGUIDecorator.Instance.GetResourceDef("4729").resourceText;
			chartControl1.Series[1].DataSource = m_data;
			chartControl1.Series[1].ArgumentDataMember = "PropertyName";
			chartControl1.Series[1].ValueDataMembers.AddRange(new string[] { "MortgageAndLoanLeft" });
			chartControl1.Series[1].Name = PTMGUIDecorator.Instance.GetResourceDef("4730").resourceText;

			// The cast relies on InitializeComponent having set an XYDiagram; with any other
			// diagram type, diagram would be null and the next line would throw.
			XYDiagram diagram = chartControl1.Diagram as XYDiagram;
			diagram.AxisX.Label.Angle = 45;
			diagram.AxisY.Title.Visible = true;
			diagram.AxisY.Title.Text = PTMGUIDecorator.Instance.GetResourceDef("1416").resourceText;
		}
	}
}

/*
 * Shows a pie chart of monthly income per row of the inherited m_data table. InitializeComponent
 * builds the chart with one pie series whose points show argument and currency value. On load the
 * form sums MonthlyIncomeValue, appends each row's rounded share to its PropertyName, adds a title
 * and a subtitle holding the total, and then binds the first series to the amended table.
 */
using System;
using System.Drawing;

using DevExpress.XtraCharts;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAReports.ReportForms
{
	/// <summary>
	/// Summary description for FormGraphicReportPortfolioIncome.
	/// </summary>
	public class FormGraphicReportPortfolioIncome : FormGraphicReportBase
	{
		private DevExpress.XtraCharts.ChartControl chartControl1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormGraphicReportPortfolioIncome()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, while base cleanup runs
			// in both cases.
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      DevExpress.XtraCharts.SimpleDiagram simpleDiagram1 = new DevExpress.XtraCharts.SimpleDiagram();
      DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
      DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
      DevExpress.XtraCharts.PiePointOptions piePointOptions1 = new DevExpress.XtraCharts.PiePointOptions();
      DevExpress.XtraCharts.PieSeriesView pieSeriesView2 = new DevExpress.XtraCharts.PieSeriesView();
      this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
      this.UIPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).BeginInit();
      // 
      // UIPanel1
      // 
      this.UIPanel1.Name = "UIPanel1";
      this.UIPanel1.Size = new System.Drawing.Size(653, 470);
      // 
      // UIPanel2
      // 
      this.UIPanel2.Controls.Add(this.chartControl1);
      this.UIPanel2.DockPadding.All = 6;
      this.UIPanel2.Name = "UIPanel2";
      this.UIPanel2.Size = new System.Drawing.Size(653, 470);
      this.UIPanel2.Controls.SetChildIndex(this.chartControl1, 0);
      // 
      // chartControl1
      // 
      this.chartControl1.Diagram = simpleDiagram1;
      this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.chartControl1.Location = new System.Drawing.Point(6, 46);
      this.chartControl1.Name = "chartControl1";
      series1.View = pieSeriesView1;
      series1.PointOptionsTypeName = "PiePointOptions";
      piePointOptions1.HiddenSerializableString = "to be serialized";
      piePointOptions1.ValueNumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Currency;
      piePointOptions1.PercentOptions.ValueAsPercent = false;
      piePointOptions1.PointView = DevExpress.XtraCharts.PointView.ArgumentAndValues;
      series1.PointOptions = piePointOptions1;
      series1.Name = "Series 1";
      this.chartControl1.Series.AddRange(new DevExpress.XtraCharts.Series[] {
            series1});
      this.chartControl1.SeriesTemplate.View = pieSeriesView2;
      this.chartControl1.SeriesTemplate.PointOptionsTypeName = "PiePointOptions";
      this.chartControl1.Size = new System.Drawing.Size(641, 418);
      this.chartControl1.TabIndex = 4;
      // 
      // FormGraphicReportPortfolioIncome
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(663, 500);
      this.Name = "FormGraphicReportPortfolioIncome";
      this.Tag = "4061";
      this.Text = "4061";
      this.Load += new System.EventHandler(this.FormGraphicReportPortfolioIncome_Load);
      this.UIPanel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();

		}
		#endregion

		private void FormGraphicReportPortfolioIncome_Load(object sender, System.EventArgs e)
		{
			InitGUI(chartControl1);

			// results
			decimal totalMonthlyIncomeAmount = 0;

			// calculate the total of the values in the pie chart
			for (int i=0; i < m_data.Rows.Count; i++)
			{
				totalMonthlyIncomeAmount += Convert.ToDecimal(m_data.Rows[i]["MonthlyIncomeValue"]);
			}

			// calculate the percentage in the pie chart
			for (int i=0; i < m_data.Rows.Count; i++)
			{
				decimal tempPercentage = 0;
				decimal tempValue = Convert.ToDecimal(m_data.Rows[i]["MonthlyIncomeValue"]);

				// Guards against dividing by zero when the values sum to zero, in which case every
				// label shows 0%.
				if (totalMonthlyIncomeAmount != 0)
				{
					// With values 300 and 100 the total is 400, so 300 gives 75 and its label
					// becomes "Name (75%)".
					tempPercentage = (100 * tempValue ) / totalMonthlyIncomeAmount;
				}

				string tempPercentageString = Convert.ToString(Math.Round(tempPercentage, 2));

				// PropertyName is rewritten in m_data itself, before binding, so the chart
				// arguments carry the percentage.
				m_data.Rows[i]["PropertyName"] = m_data.Rows[i]["PropertyName"] +
					" (" + tempPercentageString + "%)";
			}

			// set the title of the graph and the total monthly income amount
			ChartTitle chartTitle1 = new ChartTitle();
			ChartTitle chartTitle2 = new ChartTitle();
			// The title.
			chartTitle1.Font = new Font("Tahoma", 14);
			chartTitle1.Text = PTMGUIDecorator.Instance.GetResourceDef("4064").resourceText;
			// The subtitle.
			string resourceText = PTMGUIDecorator.Instance.GetResourceDef("4065").resourceText;
			chartTitle2.Font = new Font("Tahoma", 12);
			// The total is passed as argument 0 to the format text from resource 4065.
			chartTitle2.Text = string.Format(resourceText, totalMonthlyIncomeAmount);
			// Assing the titles.
			chartControl1.Titles.Add(chartTitle1);
			chartControl1.Titles.Add(chartTitle2);

			// Populate the Chart with monthly income data
			chartControl1.Series[0].DataSource = m_data;
			// Specify data members to bind the series.
			chartControl1.Series[0].ArgumentDataMember = "PropertyName";
			// Binding comes after the labels are rewritten, so the chart reads the amended names.
			chartControl1.Series[0].ValueDataMembers.AddRange(new string[] { "MonthlyIncomeValue"});
		}
	}
}

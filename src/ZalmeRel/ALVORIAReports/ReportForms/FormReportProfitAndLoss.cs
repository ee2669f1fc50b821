using System;
using DataDynamics.ActiveReports;

namespace ZalmeRel.ALVORIAReports.ReportForms
{
	/// <summary>
	/// Report window of the profit and loss report. Costs print with a minus sign, so that each
	/// line reads as money in or out, and the yearly totals print once, on the first line of each
	/// year (the lines come newest year first and repeat their year's totals).
	/// </summary>
	public class FormReportProfitAndLoss : FormReport
	{
		private static readonly string[] YEAR_TOTAL_FIELDS = new string[]{
			"txtyear_total_expences", "txtyear_total_rent_income", "txtyear_total_other_income", "txtyear_total_profit"};

		private object m_lastYear = null;

		public FormReportProfitAndLoss() : base()
		{
		}

		protected override void FormReport_Format(object sender, System.EventArgs e)
		{
			Section detail = sender as Section;
			if(detail == null) return;

			TextBox costType	= detail.Controls["txtrepCostType"] as TextBox;
			TextBox costSum		= detail.Controls["txtrepCostSum"] as TextBox;
			TextBox costYear	= detail.Controls["txtrepCostYear"] as TextBox;
			if(costType == null || costSum == null || costYear == null) return;

			// Income lines keep their sign, every other line is a cost
			string type = Convert.ToString(costType.Value);
			if(type.Length != 0 && type != "TenantRent" && type != "OtherIncome"
				&& costSum.Value != null && !(costSum.Value is DBNull))
			{
				decimal sum = Convert.ToDecimal(costSum.Value);
				if(sum > 0) costSum.Value = -sum;
			}

			// The yearly totals show on the first line of the year only
			bool newYear = m_lastYear == null || !m_lastYear.Equals(costYear.Value);
			m_lastYear = costYear.Value;
			foreach(string name in YEAR_TOTAL_FIELDS)
			{
				ARControl c = detail.Controls[name];
				if(c != null) c.Visible = newYear;
				c = detail.Controls[name.Replace("txt", "lbl")];
				if(c != null) c.Visible = newYear;
			}
		}
	}
}

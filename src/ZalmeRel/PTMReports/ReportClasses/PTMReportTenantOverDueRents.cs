using System;
using System.Data;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Overdue rents. ReportParameter is the table of overdue rents that the caller's dialog
	/// selected (FormDialogReportOverdueRents: FullName, PropertyName, DateOwed, AmountOwed,
	/// AmountDue...); the report adds the tenant's name and what was paid, and returns null when
	/// nothing is overdue.
	/// </summary>
	public class PTMReportTenantOverDueRents : PTMReportBase
	{
		private DataTable m_Rents = null;

		public PTMReportTenantOverDueRents() {}

		public override object ReportParameter
		{
			set { m_Rents = value as DataTable; }
		}

		public override DataSet ProcessReport()
		{
			if (m_Rents == null || m_Rents.Rows.Count == 0)
				return null;

			DataTable rents = m_Rents.Copy();
			rents.TableName = "TenantRent";
			if (!rents.Columns.Contains("TenantName"))
				rents.Columns.Add("TenantName", typeof(string));
			if (!rents.Columns.Contains("AmountPaid"))
				rents.Columns.Add("AmountPaid", typeof(decimal));
			foreach (DataRow row in rents.Rows)
			{
				if (rents.Columns.Contains("FullName"))
					row["TenantName"] = row["FullName"];
				// What was paid is what was owed less what is still due
				if (row["AmountPaid"] == DBNull.Value && rents.Columns.Contains("AmountDue")
					&& row["AmountOwed"] != DBNull.Value && row["AmountDue"] != DBNull.Value)
					row["AmountPaid"] = Convert.ToDecimal(row["AmountOwed"]) - Convert.ToDecimal(row["AmountDue"]);
			}

			DataSet result = new DataSet();
			result.Tables.Add(rents);
			return result;
		}
	}
}

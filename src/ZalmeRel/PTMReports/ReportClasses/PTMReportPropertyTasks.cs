/*
 * Loads one property's tasks, joined with its details and address and sorted by descending task
 * priority, into a DataSet. ReportParameter must be set before ProcessReport, since the stored id
 * is quoted into the query.
 */
using System;
using System.Data;



namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Loads the tasks of one property for the property task report.
	/// </summary>
	public class PTMReportPropertyTasks : PTMReportBase 
	{
		public override object ReportParameter
		{
			set 
			{
				// A null value throws here, because ToString is called on it.
				m_propertyID = value.ToString();
			}
		}
		public override DataSet ProcessReport()
		{
			DataSet oDataSet = new DataSet();

			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dataAccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

			//-- Property Details Table
			string SELECT_PROPERTY_TASKS = String.Format( SQL_PROPERTY_TASKS, (m_propertyID ?? "").Replace("'", "''") );

			// The id had its single quotes doubled, so it stays inside the query's string literal.
			DataTable propertyDetailAddrss = dataAccess.TableDataLoadFreeSQL(SELECT_PROPERTY_TASKS, "PropertyDetail", null);
			if (propertyDetailAddrss.Rows.Count == 0) 
			{
				// No matching tasks gives null, not an empty DataSet, so callers must check for
				// null.
				return null;
			}
			oDataSet.Tables.Add( propertyDetailAddrss);

			return oDataSet;
		}


		private string SQL_PROPERTY_TASKS = @"
select *
from
	(
		PropertyTask 
			inner join propertyDetail
				on PropertyTask.propertyId = propertyDetail.propertyid
	)
	left join Address
		on propertyDetail.AddressId	= Address.addressId
where
	propertyDetail.propertyid	= '{0}'
order by
	PropertyTaskPriority desc
";

		/// <summary>
		/// If ReportParameter is never set, the query matches propertyid against an empty string.
		/// </summary>
		private string m_propertyID = "";

	}
}

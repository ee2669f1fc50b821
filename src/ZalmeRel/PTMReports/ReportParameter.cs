/*
 * Plain data holder with public fields for a report's date range, scope, type, year grouping flag,
 * and portfolio and property ids.
 */
using System;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.PTMReports
{
	public class ReportParameter
	{		
		public DateTime dateStart;
		public DateTime dateEnd;
		public REPORT_SCOPE reportScope;
		public REPORT_TYPE reportType;
		public bool groupByYear;
		public string portfolioId;
		public string propertyId;
	}
}

/*
 * Builds a tenant agreement report from the tenancy id given through ReportParameter. It loads the
 * tenant history row, then uses that row's property and tenant ids to load their records, and
 * loads the portfolio from the current session. The four tables are merged into one table, which
 * is returned as a single-table DataSet.
 */
using System.Data;
using AlteRix;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace ZalmeRel.PTMReports.ReportClasses
{
	public class ALVORIAReportTenantAgreementSc : PTMReportBase
	{
		/// <summary>
		/// Stays empty until ReportParameter is set, so the setter must run before ProcessReport.
		/// </summary>
		private string m_TenancyID = "";

		public override object ReportParameter
		{
			set
			{
				// A null value throws NullReferenceException here.
				m_TenancyID = value.ToString();
			}
		}

		#region IPTMReport Members

		public override DataSet ProcessReport() 
		{
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess ALVORIADataAccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			DataTable tblTenantHistory = ALVORIADataAccess.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantHistoryId", m_TenancyID), false);

			DataTable tblPortfolio = ALVORIADataAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID), false);

			// An empty tenant history result throws IndexOutOfRangeException here. Only the first
			// row's ids are used.
			DataTable tblPropertyDetail = ALVORIADataAccess.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", tblTenantHistory.Rows[0]["PropertyId"].ToString()), false);

			DataTable tblTenant = ALVORIADataAccess.TableDataLoad("Tenant", new PTMDBParameterSimple("TenantId", tblTenantHistory.Rows[0]["TenantId"].ToString()), false);

			PTMCHelpers Helpers = new PTMCHelpers();

			DataTable tblOutput = null;
			// Each merge takes the previous output, so the order is tenant history, portfolio,
			// property detail, tenant.
			tblOutput = Helpers.Merge2Tables(tblTenantHistory, tblPortfolio, true, true);
			tblOutput = Helpers.Merge2Tables(tblOutput, tblPropertyDetail, false, true);
			tblOutput = Helpers.Merge2Tables(tblOutput, tblTenant, false, true);

			DataSet ds = new DataSet();
			ds.Tables.Add(tblOutput);
			return ds;
		}

		#endregion
	}
}

/*
 * Builds the data set for a tenancy agreement extension report for the tenant id passed through
 * ReportParameter. It first settles which tenancy to use: with none it shows a message, with one
 * it uses that tenancy, and with several it asks the user in a selector dialog. It then loads one
 * combined tenant, tenancy, property and portfolio row, merges in the flattened address and adds a
 * copy of that row for each other person on the tenancy. A null return means no tenancy, a
 * cancelled choice or no matching row.
 */
using System.Data;
using System.Collections;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAEntity;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Summary description for PTMReportTenantLegalDocExtendAgreement.
	/// </summary>
	public class PTMReportTenantLegalDocExtendAgreement : PTMReportBase
	{
		public PTMReportTenantLegalDocExtendAgreement()
		{
		}

		string m_tenantId = "";
		/// <summary>
		/// The report parameter is stored in its string form and used as the TenantId filter in
		/// every later query.
		/// </summary>
		public override object ReportParameter
		{ set{ m_tenantId = value.ToString();}}

        //----------------------------------------------------------------------
		public override DataSet ProcessReport()
		{
			DataSet ds = new DataSet();

            PTMDBAccess dbAccess = new PTMDBAccess();

			// -----------------------------------------------------------
			//  get traneny history tenant id
			// -----------------------------------------------------------
			string tenantHistoryId = "";
			// The number of tenancy records for the tenant decides the path: zero ends here, one
			// is used directly, and more than one needs a user choice.
			int cnt = dbAccess.TableDataRecordCount(
				"TenantHistory", 
				new PTMDBParameterSimple("TenantId", m_tenantId));
			if(cnt == 0)
			{
				System.Windows.Forms.MessageBox.Show(
                    PTMCSession.SessionInstance.MainForm,
					"There is no tenancies found for the selected tenant.",
                    AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
				return null;
			}
			if(cnt == 1)
			{
				DataTable dt = dbAccess.TableDataLoad(
					"TenantHistory", 
					new PTMDBParameterSimple("TenantId", m_tenantId),
					false);
				tenantHistoryId = dt.Rows[0]["TenantHistoryId"].ToString();
			}
			if(cnt > 1)
			{
			//--------------------------------------------------------------------
			// have to ask user
			// data for frm selector
			//--------------------------------------------------------------------
				string sql = 
					@"
					select
						Tenant.LName,
						Tenant.FName,
						TenantHistory.TenantHistoryId,
						TenantHistory.StartDate,
						TenantHistory.EndDate,
						TenantHistory.Rent,
						TenantHistory.deposit,
						TenantHistory.PropertyId,
						TypeTenantRentTerm.TypeTenantRentTermName,
						PropertyDetail.PropertyName
					from
						TenantHistory,
						Tenant,
						PropertyDetail,
						TypeTenantRentTerm
					where
						TenantHistory.TenantId						= @PARAM_1
					and TenantHistory.TenantId						= Tenant.TenantId
					and TenantHistory.PropertyId					= PropertyDetail.PropertyId
					and TenantHistory.TenantPaymentTermId			= TypeTenantRentTerm.TypeTenantRentTermId
					order by
						TenantHistory.EndDate Desc
					";
			    // The single list entry supplies the tenant id for @PARAM_1. Rows come newest end
			    // date first, so the latest tenancy heads the selector.
			    DataTable dt = dbAccess.TableDataLoadFreeSQL(
					sql, 
					"TenantHistory",
					new ArrayList(new string[] {m_tenantId}));
				FormBaseSelector selector = new FormDialogSelectorCommon();
				selector.EntitySelectorGridName = "TenantPropertyTenancies";
				selector.EntitySelectorPKColumnName = "TenantHistoryId";
				selector.EntitySelectorTitleTag= "1249";
				selector.EntitySelectorGridSource = dt;
				// Cancelling ends the report with null, as when there are no tenancies.
				if(selector.ShowDialog(PTMCSession.SessionInstance.MainForm) == System.Windows.Forms.DialogResult.Cancel)
					return null;
				tenantHistoryId = selector.EntitySelectorSelectedPKValue;
				selector.Dispose();
				selector = null;
			}
	
			// -----------------------------------------------------------
			//   ** temnant
			//  get tenant data for report
			// -----------------------------------------------------------
			string sqlQuery = @"
select 
	top 1 *,
	(fName & ' ' & Lname) 		as tenantFullName,
	now()						as curDate,
	(fName & ' ' & Lname) 		as tenantNames
from
	TenantHistory,
	Tenant,
	PropertyDetail,
	Portfolio
where
	TenantHistory.PropertyId 		= PropertyDetail.PropertyId
and TenantHistory.tenantId			= Tenant.tenantId
and PropertyDetail.PortfolioId 		= Portfolio.PortfolioId
and TenantHistory.TenantHistoryId	= @PARAM_1
order by
	StartDate desc
";
			// The query yields at most one row. Both tenantFullName and tenantNames start as the
			// main tenant's first and last name, and curDate holds the query time.
			DataTable dtTenant = dbAccess.TableDataLoadFreeSQL(
				sqlQuery, "tenant",
				new ArrayList(new string[] {tenantHistoryId}));
			if(dtTenant.Rows.Count == 0)
				return null;

			// The tenancy id drives the co-tenant lookup below, and the address id selects the
			// address to flatten and merge.
			string tenantTenancyId = dtTenant.Rows[0]["TenantHistoryId"].ToString();
			string fullAddressId = dtTenant.Rows[0]["AddressId"].ToString();

			//------------------------------------------------------------
			//get FULL ADDRESS - by flatterning ADDRESS data
			//------------------------------------------------------------
			DataTable dtAddress = dbAccess.TableDataLoad(
				"Address",
				new PTMDBParameterSimple("AddressId", fullAddressId),
				true);
			PTMReportHelper reportHelper = new PTMReportHelper();
			dtAddress = reportHelper.FlatternAddressData(dtAddress);

			// -------------------------------------------------------
			//  merge 2 tables - based upon the AddressId
			//  each result in tenant
			// -------------------------------------------------------
			PTMCHelpers helper = new PTMCHelpers();
			// The merged table replaces dtTenant, so the address fields travel with the row that
			// the loop below copies.
			dtTenant = helper.Merge2Tables(dtTenant, dtAddress, false, false);

			// ==================================================================
			// other tenants on the tenancy
			// ==================================================================
			sqlQuery = @"
select 
	(fName & ' ' & Lname) as tenantName
from
	Tenant
where
	Tenant.tenantId in (select TenancyPersonTenantId from TenancyPerson where TenancyPersonTenancyId = @PARAM_1)
order by
	fName ";
			string allnames = "";
			DataTable dtTenants = dbAccess.TableDataLoadFreeSQL(
				sqlQuery, "tenantother",
				new ArrayList(new string[] {tenantTenancyId}));
			for(int i = 0; i < dtTenants.Rows.Count; i++)
			{
				// Each co-tenant name is followed by a line break. For example, Ann B and Cy D
				// give "Ann B\r\nCy D\r\n".
				allnames += dtTenants.Rows[i]["tenantName"] + "\r\n";
			}
			// Each co-tenant gets a copy of row 0 with the full list of other names and their own
			// name in tenantNames, so the report can print one section per person.
			for(int i = 0; i < dtTenants.Rows.Count; i++)
			{
				DataRow newRow = dtTenant.NewRow();
				newRow.ItemArray = dtTenant.Rows[0].ItemArray;
				newRow["tenantFullName"] = allnames;
				newRow["tenantNames"] = dtTenants.Rows[i]["tenantName"];
				dtTenant.Rows.Add(newRow);
				// This recomputes the same value on every pass, because row 0's tenantNames never
				// changes. With main tenant Eve F and the names above, row 0 holds "Eve F\r\nAnn
				// B\r\nCy D\r\n". With no co-tenants it keeps only the tenant's own name.
				dtTenant.Rows[0]["tenantFullName"] = dtTenant.Rows[0]["tenantNames"] + "\r\n" + allnames;
			}

			//================= report ===================
			ds = new DataSet();
			// The returned set holds just this one table, with row 0 for the main tenant followed
			// by one row per co-tenant.
			ds.Tables.Add(dtTenant);
			
			return ds;
		}
	}
}

/*
 * Builds the data set for a deposit receipt printout under the tenancy legislation for one tenant.
 * It settles on one tenancy in the same way as the agreement report: directly when there is one,
 * through a selector dialog when there are several. A second dialog then asks for a termination
 * date. The receipt sentence and relDate use that date. After the address merge, each person
 * linked to the tenancy gets a copy of the main row, so the report can print one receipt line per
 * person.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;


using AlteRix.ALVORIAEntity;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Deposit receipt report; a caller sets ReportParameter to the tenant id before calling
	/// ProcessReport.
	/// </summary>
	public class ALVORIAReportTenantLegalDocHousingAct : PTMReportBase
	{
		private string m_tenantId					= "";

		public ALVORIAReportTenantLegalDocHousingAct() : base()
		{
		}

		/// <summary>
		/// Stores the value's ToString() as the tenant id for the lookups in ProcessReport.
		/// </summary>
		public override object ReportParameter 
		{
			set
			{
				m_tenantId = value.ToString();
			}
		}


		/// <summary>
		/// Returns null when there is no tenancy, when either dialog is cancelled, or when no row
		/// matches; otherwise it returns one table.
		/// </summary>
		public override DataSet ProcessReport()
		{
			DataSet reportMergedData	= new DataSet();
			PTMDBAccess dbTemp			= new PTMDBAccess();

			string tenancyId			= "";
			int tenanciesCount			= dbTemp.TableDataRecordCount("TenantHistory", new PTMDBParameterSimple("TenantId",m_tenantId));
			if (tenanciesCount == 0)
			{
				MessageBox.Show
					(
					(IWin32Window)PTMCSession.SessionInstance.MainForm,
					"There is no tenancies found for the selected tenant.",
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
					);
				return null;
			}
			else if (tenanciesCount == 1)
			{
				DataTable tenantHistoryTemp	= dbTemp.TableDataLoad("TenantHistory",new PTMDBParameterSimple("TenantId",m_tenantId),false);
				tenancyId					= tenantHistoryTemp.Rows[0]["TenantHistoryId"].ToString();
			}
			if (tenanciesCount > 1)
			{
				DataTable selTable				= dbTemp.TableDataLoadFreeSQL(@"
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
		TenantHistory.TenantId				= @PARAM_1
	and TenantHistory.TenantId				= Tenant.TenantId
	and TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and TenantHistory.TenantPaymentTermId	= TypeTenantRentTerm.TypeTenantRentTermId
	order by
		TenantHistory.EndDate Desc
	", "TenantHistory", new System.Collections.ArrayList(new string[] {m_tenantId}));
				AlteRix.ALVORIAEntity.FormBaseSelector selector		= new ZalmeRel.ALVORIAEntityForms.FormDialogSelectorCommon();
				selector.EntitySelectorGridName							= "TenantPropertyTenancies";
				selector.EntitySelectorPKColumnName						= "TenantHistoryId";
				selector.EntitySelectorTitleTag							= "1249";
				selector.EntitySelectorGridSource						= selTable;
				if (selector.ShowDialog((IWin32Window)PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel) 
				{
					return null;
				}
				else
				{
					tenancyId				= selector.EntitySelectorSelectedPKValue;
				}
				selector.Dispose();
				selector						= null;
			}
			

			// prepare specific dialog
			ZalmeRel.ALVORIAEntityForms.FormDialogReportTenancyDeposit depositForm	= new ZalmeRel.ALVORIAEntityForms.FormDialogReportTenancyDeposit(true);
			// Cancelling the deposit dialog ends the report before any report query runs.
			if (depositForm.ShowDialog((IWin32Window)PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel) 
			{
				depositForm				= null;
				return null;
			}
			// This date fills the "dated" part of the receipt sentence and replaces relDate.
			DateTime terminationDate	= depositForm.TerminationGetDate;
			depositForm.Dispose();
			depositForm					= null;			

			// first "normal" database load and extend output table
			string sql					= @"
select 
	top 1 *,
	(fName & ' ' & Lname)						as tenantFullName,
	now()										as curDate,
	now()										as relDate,
	(fName & ' ' & Lname)						as tenantNames,
	fName										as custMessage,
	IIF(TenantHistory.Deposit is NULL, 0,TenantHistory.Deposit)		as DepositSum
from
	TenantHistory,
	Tenant,
	PropertyDetail,
	Portfolio
where
	TenantHistory.PropertyId 		= PropertyDetail.PropertyId
and TenantHistory.tenantId			= Tenant.tenantId
and PropertyDetail.PortfolioId		= Portfolio.PortfolioId
and TenantHistory.TenantHistoryId	= @PARAM_1
order by
	StartDate desc
";
			DataTable tenantTable		= dbTemp.TableDataLoadFreeSQL(sql,"tenant",new System.Collections.ArrayList(new string[] {tenancyId}));
			if (tenantTable.Rows.Count == 0)
			{
				return null;
			}
			string customStr			= "We ";
			string s					= "{0} confirm that {1} have received as a Deposit in respect of the Tenancy Agreement dated {2} the sum of {3:c} (deposit field on tenancy) from the above named Tenant.";
			// A portfolio type of exactly "single" switches the wording from "We"/"we" to "I"/"i";
			// placeholders {0} and {1} get the upper and lower case forms.
			if (tenantTable.Rows[0]["PortfiolioTypeId"].ToString().Equals("single"))
			{
				customStr				= "I "; 
			}
			
			// DepositSum is 0 for a null deposit, so Convert.ToDecimal always receives a value.
			s							= string.Format(s,customStr.ToUpper(),customStr.ToLower(),terminationDate.ToShortDateString(),Convert.ToDecimal(tenantTable.Rows[0]["DepositSum"]));
			tenantTable.Rows[0]["custMessage"] = s;
			tenantTable.Rows[0]["relDate"] = terminationDate;
			string tenId				= tenantTable.Rows[0]["TenantHistoryId"].ToString();
			string propAddrId			= tenantTable.Rows[0]["AddressId"].ToString(); 
			
			// second load of address table
			DataTable tableAddress		= dbTemp.TableDataLoad("Address", new PTMDBParameterSimple("AddressId",propAddrId), true);
			PTMReportHelper reportHelper= new PTMReportHelper();
			tableAddress				= reportHelper.FlatternAddressData(tableAddress);
			
			// merge tables
			PTMCHelpers tableHelper		= new PTMCHelpers();
			tenantTable					= tableHelper.Merge2Tables(tenantTable,tableAddress,false,false);
			
			// collect rows with tenant names
			sql							= @"
select 
	(fName & ' ' & Lname) as tenantName
from
	Tenant
where
	Tenant.tenantId in (select TenancyPersonTenantId from TenancyPerson where TenancyPersonTenancyId = @PARAM_1)
order by
	fName ";
			string tenants				= "";
			DataTable otherTenantTable	= dbTemp.TableDataLoadFreeSQL(sql,"tenantother",new System.Collections.ArrayList(new string[] {tenId}));
			for (int i=0;i<otherTenantTable.Rows.Count;i++)
			{
				tenants					+= otherTenantTable.Rows[i]["tenantName"]+ "\r\n";
			}
			// Each copy is made after the address merge, so it carries the merged address columns.
			// Only row 0 gets the portfolio address text set below.
			for (int i=0;i<otherTenantTable.Rows.Count;i++)
			{
				DataRow row				= tenantTable.NewRow();
				// Copies every column of row 0, including custMessage and relDate, so each added
				// row repeats the receipt text.
				row.ItemArray			= tenantTable.Rows[0].ItemArray;
				// With linked people A and B, the table ends with three rows. Row 0 is the main
				// row; the two copies have tenantNames A and B, and each copy's tenantFullName is
				// "A\r\nB\r\n".
				row["tenantFullName"]	= tenants;
				row["tenantNames"]		= otherTenantTable.Rows[i]["tenantName"];
				tenantTable.Rows.Add(row);
				// Reassigned on every pass with the same value, giving the main name, a line
				// break, then all linked names.
				tenantTable.Rows[0]["tenantFullName"] = tenantTable.Rows[0]["tenantNames"] + "\r\n" +tenants;
			}
			// add text information from Portfolio into main record
			tenantTable.Rows[0]["Address"] = PTMCSession.SessionInstance.Portfolio.PortfolioAddressReport;

			// The output set holds the single tenant table, including any copied rows.
			reportMergedData			= new DataSet();
			reportMergedData.Tables.Add(tenantTable);

			return reportMergedData;
		}

	}
}

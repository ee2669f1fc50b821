/*
 * Builds the data set for an assured tenancy agreement printout for one tenant. A caller sets
 * ReportParameter to the tenant id first, then calls ProcessReport, which settles on a single
 * tenancy. If the tenant has several tenancies, the user picks one in a selector dialog.
 * ProcessReport then loads one joined row, merges in the flattened address, and fills the row's
 * placeholder text columns with agreement clauses built from dates, deposit and payment term. A
 * null return means there is nothing to print: no tenancy, the user cancelled, or no row matched.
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
	/// Report producing one table with one row, whose text columns carry ready-made agreement
	/// clauses for the report layout.
	/// </summary>
	public class ALVORIAReportTenantLegalDocAssuredAgreement : PTMReportBase
	{
		/// <summary>
		/// Tenant id as text, set through ReportParameter; it stays empty until the setter runs.
		/// </summary>
		private string m_tenantId					= "";

		public ALVORIAReportTenantLegalDocAssuredAgreement() : base()
		{
		}

		/// <summary>
		/// Write-only; the value's ToString() becomes the tenant id used by every later query in
		/// ProcessReport.
		/// </summary>
		public override object ReportParameter 
		{
			set
			{
				m_tenantId = value.ToString();
			}
		}


		/// <summary>
		/// Returns a new DataSet holding the single merged "tenant" table, or null when no tenancy
		/// can be chosen or loaded.
		/// </summary>
		public override DataSet ProcessReport()
		{
			DataSet reportMergedData	= new DataSet();
			PTMDBAccess dbTemp			= new PTMDBAccess();

			string tenancyId			= "";
			// The count decides how the tenancy is found: zero stops with a message, one is taken
			// directly, and more than one asks the user.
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
				// With exactly one tenancy, its TenantHistoryId is read from the first loaded row.
				DataTable tenantHistoryTemp	= dbTemp.TableDataLoad("TenantHistory",new PTMDBParameterSimple("TenantId",m_tenantId),false);
				tenancyId					= tenantHistoryTemp.Rows[0]["TenantHistoryId"].ToString();
			}
			// The selector list is ordered by EndDate descending, so the most recently ending
			// tenancy is listed first.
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
				// Cancelling the selector ends the report with null and no output.
				if (selector.ShowDialog((IWin32Window)PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel) 
				{
					return null;
				}
				else
				{
					// The chosen primary key is the TenantHistoryId, which the main query below
					// filters on.
					tenancyId				= selector.EntitySelectorSelectedPKValue;
				}
				selector.Dispose();
				selector						= null;
			}
			

			// first "normal" database load and extend output table
			string sql					= @"
select 
	top 1 *,
	(fName & ' ' & Lname)						as tenantFullName,
	now()										as curDate,
	now()										as relDate,
	(fName & ' ' & Lname)						as tenantNames,
	fName										as custMessage,
	IIF(TenantHistory.Deposit is NULL, 0,TenantHistory.Deposit)		as DepositSum,
	fName										as custMessage01,
	fName										as custMessage02,
	fName										as custMessage03,
	fName										as custMessage04,
	fName										as pttRentNote,
	fName										as pttPayableNote,
	fName										as pttTenantCovenantNote,
	Format(TenantHistory.startDate,'dd')							as paymentDay,
    TenantHistory.StartDate,
    TenantHistory.TenantPaymentTermId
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
			// The query returns one row. The columns aliased from fName only create text columns
			// that later steps overwrite. DepositSum is 0 when the deposit is null, and curDate
			// and relDate hold the query time.
			DataTable tenantTable		= dbTemp.TableDataLoadFreeSQL(sql,"tenant",new System.Collections.ArrayList(new string[] {tenancyId}));
			// No row matching the chosen tenancy id gives null, the same as a cancel.
			if (tenantTable.Rows.Count == 0)
			{
				return null;
			}

			string tenId				= tenantTable.Rows[0]["TenantHistoryId"].ToString();
			// AddressId from the loaded row selects the address that is flattened and merged into
			// the table below.
			string propAddrId			= tenantTable.Rows[0]["AddressId"].ToString(); 
			
			// second load of address table
			DataTable tableAddress		= dbTemp.TableDataLoad("Address", new PTMDBParameterSimple("AddressId",propAddrId), true);
			PTMReportHelper reportHelper= new PTMReportHelper();
			tableAddress				= reportHelper.FlatternAddressData(tableAddress);
			
			// merge tables
			PTMCHelpers tableHelper		= new PTMCHelpers();
			// The merged table replaces tenantTable, so every later write goes to the merged row.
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
			string	tenants				= "";
			// Names of the people linked to the tenancy through TenancyPerson, as "first last"
			// sorted by first name.
			DataTable otherTenantTable	= dbTemp.TableDataLoadFreeSQL(sql,"tenantother",new System.Collections.ArrayList(new string[] {tenId}));
			for (int i=0;i<otherTenantTable.Rows.Count;i++)
			{
				// Each name is followed by CRLF; for example, names A and B give "A\r\nB\r\n".
				tenants					+= otherTenantTable.Rows[i]["tenantName"]+ "\r\n";
			}
			// The tenantNames column keeps the main tenant's name first, then a line break, then
			// the linked names.
			tenantTable.Rows[0]["tenantNames"] = tenantTable.Rows[0]["tenantNames"]+ "\r\n" + tenants;

			// process other texts
			tenantTable.Rows[0]["Address"]	= PTMCSession.SessionInstance.Portfolio.PortfolioAddressReport;
			string text01					= "A term certain of {0} days from {1} to {2}";
			DateTime dateBegin				= tenantTable.Rows[0]["StartDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(tenantTable.Rows[0]["StartDate"]);
			DateTime dateEnd				= tenantTable.Rows[0]["EndDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(tenantTable.Rows[0]["EndDate"]);
			// Both ends count as days of the term, so 1 Jan to 31 Jan gives 30 days of difference
			// and the text says 31. A null start or end date is taken as DateTime.MinValue.
			TimeSpan difTime				= dateEnd.Subtract(dateBegin);
			text01							= string.Format(text01,difTime.Days+1,dateBegin.ToShortDateString(),dateEnd.ToShortDateString());
			tenantTable.Rows[0]["custMessage01"]= text01;

			text01							= "(1)\tThe Tenants must pay a Deposit of {0:c} (the 'Deposit') to the Landlord on the signing of this Agreement.";
			// DepositSum is never null here because the query turns a null deposit into 0; {0:c}
			// formats it as currency in the current culture.
			decimal depositVal				= Convert.ToDecimal(tenantTable.Rows[0]["DepositSum"]);
			text01							= string.Format(text01,depositVal);
			tenantTable.Rows[0]["custMessage02"]= text01;

			text01							= "The Deposit is to be held by {0} details of whose scheme will be provided to the Tenants within 14 days of receiving the Deposit.";
			// A missing deposit holder name is written back into the row as "[n.a.]", so the
			// report shows that text too.
			if (tenantTable.Rows[0]["DepositNameContract"] == DBNull.Value)
			{
				tenantTable.Rows[0]["DepositNameContract"] = "[n.a.]";
			}
			string depositName				= tenantTable.Rows[0]["DepositNameContract"].ToString();
			text01							= string.Format(text01,depositName);
			tenantTable.Rows[0]["custMessage03"] = text01;

			// Takes the earliest rent owed for the tenancy as the first payment date. With no rent
			// rows, the tenancy start date is used instead.
			sql								= "select top 1 DateOwed from tenantRENT where TenancyId = @PARAM_1 order by DateOwed";
			DataTable rentTable				= dbTemp.TableDataLoadFreeSQL(sql,"a",new System.Collections.ArrayList(new string[] {tenId}));
			DateTime nextRentDate			= rentTable.Rows.Count > 0 ? Convert.ToDateTime(rentTable.Rows[0]["DateOwed"]) : dateBegin;

			// custMessage04 always uses the monthly wording. With a first rent date of 15 March,
			// it says the "15 day" of each month and gives that date as the first payment.
			text01							= "(1)\tTo pay the Rent in advance by equal monthly payments on the {0} day of each month the due date) without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {1}";
			text01							= string.Format(text01,nextRentDate.Day,nextRentDate.ToShortDateString());
			tenantTable.Rows[0]["custMessage04"] = text01;

			string pttRentNote,pttPayableNote, pttTenantCovenantNote;
			pttRentNote = pttPayableNote = pttTenantCovenantNote = "";
			// The payment term id chooses the wording of the three ptt notes. Ids outside "1" to
			// "8" leave all three empty.
			switch (tenantTable.Rows[0]["TenantPaymentTermId"].ToString())
			{
				case "1":	
					pttRentNote				= "for every week";
					// Cases 1 to 3 have no fixed day of the month, so they state only the date of
					// the first payment.
					pttPayableNote			= "in advance by equal weekly payments during the term of the lease with the first payment due on {0}";
					pttPayableNote			= string.Format(pttPayableNote,nextRentDate.ToShortDateString());
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance by equal weekly payments without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {0}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,nextRentDate.ToShortDateString());
					break;
				case "2":	
					pttRentNote				= "for every two weeks";
					pttPayableNote			= "in advance by equal fortnightly payments during the term of the lease with the first payment due on {0}";
					pttPayableNote			= string.Format(pttPayableNote,nextRentDate.ToShortDateString());
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance by equal fortnightly payments without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {0}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,nextRentDate.ToShortDateString());
					break;
				case "3":	
					pttRentNote				= "for every four weeks";
					pttPayableNote			= "in advance by equal 4-weekly payments during the term of the lease with the first payment due on {0}";
					pttPayableNote			= string.Format(pttPayableNote,nextRentDate.ToShortDateString());
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance by equal 4-weekly payments without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {0}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,nextRentDate.ToShortDateString());
					break;
				// Cases 4 to 6 name the day of the month taken from the first rent date. A date of
				// 15 March gives "on the 15 day of every month".
				case "4":	
					pttRentNote				= "for every calendar month";
					pttPayableNote			= "in advance by equal calendar monthly payments on the {0} day of every month during the term of the lease";
					pttPayableNote			= string.Format(pttPayableNote,nextRentDate.Day);
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance by equal monthly payments on the {0} day of each month (the due date) without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {1}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,nextRentDate.Day,nextRentDate.ToShortDateString());
					break;
				case "5":	
					pttRentNote				= "for every three months";
					pttPayableNote			= "in advance by equal 3-monthly payments on the {0} day of every three months during the term of the lease";
					pttPayableNote			= string.Format(pttPayableNote,nextRentDate.Day);
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance by equal 3-monthly payments on the {0} day of every three months (the due date) without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {1}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,nextRentDate.Day,nextRentDate.ToShortDateString());
					break;
				case "6":	
					pttRentNote				= "for every six months";
					pttPayableNote			= "in advance by equal 6-monthly payments on the {0} day of every six months during the term of the lease";
					pttPayableNote			= string.Format(pttPayableNote,nextRentDate.Day);
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance by equal 6-monthly payments on the {0} day of every six months (the due date) without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {1}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,nextRentDate.Day,nextRentDate.ToShortDateString());
					break;
				case "7":	
					pttRentNote				= "for every calendar year";
					pttPayableNote			= "in advance by equal annual payments on {0} {1} of every year during the term of the lease";
					// Case 7 adds the full month name. A date of 15 March gives "on 15 March of
					// every year".
					pttPayableNote			= string.Format(pttPayableNote,nextRentDate.Day,nextRentDate.ToString("MMMM"));
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance by equal annual payments on {0} {1} of every year (the due date) without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {2}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,nextRentDate.Day,nextRentDate.ToString("MMMM"),nextRentDate.ToShortDateString());
					break;
				// Case 8 has no rent period text, and it takes the first payment date from the
				// tenancy StartDate, not from the rent rows.
				case "8":	
					pttRentNote				= "";
					pttPayableNote			= "in advance during the term of the lease with the first payment due on {0}";
					pttPayableNote			= string.Format(pttPayableNote,((DateTime)tenantTable.Rows[0]["StartDate"]).ToShortDateString());
					pttTenantCovenantNote	= "(1)\tTo pay the Rent in advance without deduction and by the method specified to the Tenant in writing by the Landlord, whether such Rent be formally demanded or not. The first payment of Rent is to be made on {0}";
					pttTenantCovenantNote	= string.Format(pttTenantCovenantNote,((DateTime)tenantTable.Rows[0]["StartDate"]).ToShortDateString());
					break;
			}
			tenantTable.Rows[0]["pttRentNote"]= pttRentNote;
			tenantTable.Rows[0]["pttPayableNote"]= pttPayableNote;
			tenantTable.Rows[0]["pttTenantCovenantNote"]= pttTenantCovenantNote;

			// The output set holds only the merged tenant table.
			reportMergedData			= new DataSet();
			reportMergedData.Tables.Add(tenantTable);

			return reportMergedData;
		}
	}
}

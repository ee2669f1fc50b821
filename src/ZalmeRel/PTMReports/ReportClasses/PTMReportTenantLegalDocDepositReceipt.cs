/*
 * Builds the data set for a tenant's deposit receipt report from the tenant id set through
 * ReportParameter, which must be assigned before ProcessReport runs. ProcessReport finds the
 * tenant's tenancy history rows and either takes the only one or lets the user pick one. It then
 * asks for a date in a deposit dialog and loads the chosen tenancy joined with tenant, property
 * and portfolio. Finally it writes a receipt sentence into the row and merges in the tenant's
 * address. A null return means nothing was found or the user cancelled.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using ZalmeRel.ALVORIAEntityForms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.PTMReports.ReportClasses
{
	public class PTMReportTenantLegalDocDepositReceipt : PTMReportBase
	{
		/// <summary>
		/// Tenant key, bound as the query parameter for every tenancy lookup below.
		/// </summary>
		private string				m_tenantId						= "";
		//####################################################################################
		public override Object ReportParameter
		//------------------------------------------------------------------------------------
		{
			set 
			{
				m_tenantId				= value.ToString();
			}
		}
		//####################################################################################
		public override DataSet ProcessReport()
		//------------------------------------------------------------------------------------
		{
			DataSet				wxDatasetResult					= new DataSet();
			PTMDBAccess			wxDBAccess						= new PTMDBAccess();
			string				wxTenantHistoryId				= "";
			// The tenancy count picks the path: zero shows a message and returns null, one loads
			// that row directly, and more than one opens a selector dialog.
			int					wxResult						= wxDBAccess.TableDataRecordCount("TenantHistory",
																								  new PTMDBParameterSimple("TenantId",
																														   m_tenantId));
			if (wxResult == 0)
			{
				MessageBox.Show(PTMCSession.SessionInstance.MainForm, "There is no tenancies found for the selected tenant.",
								PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return null;
			}
			else if (wxResult == 1)
			{
				DataTable			wxRecords						= wxDBAccess.TableDataLoad("TenantHistory",
																									new PTMDBParameterSimple("TenantId",
																															 m_tenantId),
																									false);
				// With exactly one tenancy, its TenantHistoryId is used without asking the user.
				wxTenantHistoryId									= wxRecords.Rows[0]["TenantHistoryId"].ToString();
			}
			else if (wxResult > 1)
			{
				// Multiple records we will select one here. 
				DataTable					wxEntities				= wxDBAccess.TableDataLoadFreeSQL(@"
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
	",
																									"TenantHistory",
																									new ArrayList(new String[]{m_tenantId}));
				// The selector lists the tenant's tenancies with the latest end date first, and
				// its selected key value is the TenantHistoryId column.
				FormBaseSelector 			wxSelectorForm			= new FormDialogSelectorCommon();
				wxSelectorForm.EntitySelectorGridName				= "TenantPropertyTenancies";
				wxSelectorForm.EntitySelectorPKColumnName			= "TenantHistoryId";
				wxSelectorForm.EntitySelectorTitleTag				= "1249";
				wxSelectorForm.EntitySelectorGridSource				= wxEntities;
				DialogResult	wxDialogResult						= wxSelectorForm.ShowDialog(PTMCSession.SessionInstance.MainForm);
				// Cancelling the choice aborts the whole report with null.
				if (wxDialogResult == DialogResult.Cancel)
				{
					return null;
				}
				wxTenantHistoryId									= wxSelectorForm.EntitySelectorSelectedPKValue;

				wxSelectorForm.Dispose();
				wxSelectorForm										= null;
			}
			
			// Only the date from this dialog is used; it later replaces the now() value in
			// relDate.
			FormDialogReportTenancyDeposit	wxDepositTermDialog		= new FormDialogReportTenancyDeposit(false);
			DialogResult		wxResultRepay						= wxDepositTermDialog.ShowDialog(
																				  PTMCSession.SessionInstance.MainForm);
			if (wxResultRepay == DialogResult.Cancel)
			{
				wxDepositTermDialog									= null;
				return null;
			}

			DateTime			wxTermDate							= wxDepositTermDialog.TerminationGetDate;
			wxDepositTermDialog.Dispose();
			wxDepositTermDialog										= null;

			// Some columns are placeholders to be filled in code. relDate is later set to the
			// dialog date, and custMessage, aliased from fName, later holds the receipt text.
			// DepositSum turns a null deposit into 0 so the decimal conversion below works.
			// @PARAM_1 is bound from the first ArrayList item.
			string				wxSQL								= @"
select 
	top 1 *,
	(fName & ' ' & Lname)																						as tenantFullName,
	now()																										as curDate,
	now()																										as relDate,
	(fName & ' ' & Lname)																						as tenantNames,
	fName																										as custMessage,
	IIF(TenantHistory.Deposit is NULL, 0,TenantHistory.Deposit)													as DepositSum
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
			DataTable			wxRecord						= wxDBAccess.TableDataLoadFreeSQL(wxSQL, "tenant",
																							  new ArrayList(new String[]{wxTenantHistoryId}));
			// If the chosen tenancy no longer joins to a tenant, property and portfolio, there is
			// no receipt to build.
			if (wxRecord.Rows.Count == 0)
			{
				return null;
			}

			string				wxConjNew			= "We ";
			string				wxConjExists		= "we ";
			string				wxMessage			= @"{0} confirm that {1} have received as a Deposit in respect of the Tenancy Agreement dated {2} the sum of {3:c} from the above named Tenant.";
			if (wxRecord.Rows[0]["PortfiolioTypeId"].ToString().Equals("single"))
			{
				wxConjNew		= "I ";
				wxConjExists	= "I ";
			}
			wxMessage			= String.Format(wxMessage, 
												wxConjNew, wxConjExists,
												Convert.ToDateTime(wxRecord.Rows[0]["StartDate"]).ToShortDateString(),
												Convert.ToDecimal(wxRecord.Rows[0]["DepositSum"]));
			// The finished sentence replaces the first-name text that the query put in
			// custMessage.
			wxRecord.Rows[0]["custMessage"]	= wxMessage;

			//----------------------------
			// JOIN MERGE RECORDS
			//----------------------------
			PTMCHelpers			wxHelpers	= new PTMCHelpers();
			PTMReportHelper		wxReport	= new PTMReportHelper();

			string				wxTHistId	= wxRecord.Rows[0]["TenantHistoryId"].ToString();
			string				wxAddId		= wxRecord.Rows[0]["AddressId"].ToString();
			// The employment address id is passed through the string form of FlatternAddressData,
			// and the result is stored back in the same column.
			string				wxEmpId		= wxReport.FlatternAddressData (wxRecord.Rows[0]["EmploymentAddressId"].ToString());
			wxRecord.Rows[0]["EmploymentAddressId"]	= wxEmpId;

			// Portfolio Address
			wxRecord.Rows[0]["Address"]	= PTMCSession.SessionInstance.Portfolio.PortfolioAddressReport;
			wxRecord.Rows[0]["relDate"]	= wxTermDate;

			// Tenant Address
			DataTable			wxTmpRow	= wxDBAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", wxAddId), true);
			wxTmpRow						= wxReport.FlatternAddressData(wxTmpRow);
			wxRecord						= wxHelpers.Merge2Tables(wxRecord, wxTmpRow, false, false);

			// AS THIS IS A DATASET AS SUCH WE NEED TO ASSIGN EXPLICITELT
			wxDatasetResult					= new DataSet();
			// The report consumes a DataSet, so the merged table is wrapped in a fresh one.
			wxDatasetResult.Tables.Add(wxRecord);

			return wxDatasetResult;
		}
	}//endofclass
}//endofnamespace

/*
 * Builds the data for a tenancy-termination letter for one tenant. It picks the tenancy directly
 * when the tenant has exactly one, or lets the user choose it in a selector dialog when there are
 * several. A second dialog asks for a termination reason and date. It then loads one joined
 * tenancy row, fills its message columns with letter text, merges in the property address and adds
 * one copy of the row per person on the tenancy. The result is a DataSet holding that table, or
 * null when there are no tenancies, the user cancels, or the tenancy row is not found.
 */
using System;
using System.Data;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAEntity;

using System.Windows.Forms;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Report whose only input is the tenant id set through ReportParameter before ProcessReport is
	/// called.
	/// </summary>
	public class ALVORIAReportTenantLegalDocTerminateTenancy : PTMReportBase
	{
		#region class business objects

		// report deal data
		string   m_tenantId		=	"";
		#endregion

		#region class public properties
		public override object ReportParameter
		{
			set
			{
				// Stored as text with ToString(), so a null value throws here.
				m_tenantId	= value.ToString();
			}
		}
		#endregion

		#region class public methods
		public override DataSet ProcessReport()
		{
			// create data set for the report
			DataSet				dsReport	= new DataSet();

			PTMDBAccess db	=	new PTMDBAccess();


			// get tenancy data
			string tenancyId;

			// The tenancy count decides the path: 0 shows a message and returns null, 1 takes the
			// only TenantHistoryId, and more than 1 asks the user to pick.
			int	iTH	=	db.TableDataRecordCount("TenantHistory",	new	PTMDBParameterSimple("TenantId",m_tenantId));

			if(	iTH	==	0)
			{
				MessageBox.Show(PTMCSession.SessionInstance.MainForm,"There is no tenancies found for the selected tenant.",PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return null;
			}
			else if(iTH == 1)
			{


				DataTable dsTH	=	db.TableDataLoad
					(
					"TenantHistory",
					new	PTMDBParameterSimple("TenantId",m_tenantId),
					false
					);

				tenancyId	=	dsTH.Rows[0]["TenantHistoryId"].ToString();

			}
			else
			{
				const string SQL_GET_TENANCIES =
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
		TenantHistory.TenantId				= @PARAM_1
	and TenantHistory.TenantId				= Tenant.TenantId
	and TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and TenantHistory.TenantPaymentTermId	= TypeTenantRentTerm.TypeTenantRentTermId
	order by
		TenantHistory.EndDate Desc
	";

				// Lists the tenant's tenancies newest end date first, joined to property name and
				// rent term; a tenancy with no matching property or rent-term row is left out of
				// this list.
				DataTable dtTenancies	=	db.TableDataLoadFreeSQL(SQL_GET_TENANCIES,"TenantHistory",new System.Collections.ArrayList(new string[]{m_tenantId}));


				AlteRix.ALVORIAEntity.FormBaseSelector	fSelFrom    =   new ZalmeRel.ALVORIAEntityForms.FormDialogSelectorCommon();

				fSelFrom.EntitySelectorGridName			=   "TenantPropertyTenancies";
				fSelFrom.EntitySelectorPKColumnName		=   "TenantHistoryId";
				fSelFrom.EntitySelectorTitleTag			=   "1249";	//common.tenancy
				fSelFrom.EntitySelectorGridSource		=	dtTenancies;


				if(fSelFrom.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
				{
					return null;
				}

				// The chosen primary key is read before the dialog is disposed.
				tenancyId = fSelFrom.EntitySelectorSelectedPKValue;
				fSelFrom.Dispose();
				fSelFrom	= null;
			}


			// ask user for
			//		termination reason
			//		termination date

			ZalmeRel.ALVORIAEntityForms.FormDialogReportTerminateTenancy fDlg	=	new ZalmeRel.ALVORIAEntityForms.FormDialogReportTerminateTenancy();

			// Cancelling here returns null before any report data is loaded.
			if(fDlg.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
			{
				fDlg	=	null;
				return null;
			}

			string	strReason	=	fDlg.TerminationGetReason;
			DateTime dtDate		=	fDlg.TerminationGetDate;

			fDlg.Dispose();
			fDlg	=	null;



			// The columns tenantFullName, relDate, tenantNames and custMessage to custMessage3 are
			// seeded from fName or now() only so that they exist in the result; the code below
			// overwrites most of them.
			string SQL_GET_TENANCY =	@"
select 
	top 1 *,
	(fName & ' ' & Lname)			as tenantFullName,
	now()							as curDate,
	now()							as relDate,
	(fName & ' ' & Lname)			as tenantNames,
	fName							as custMessage,
	fName							as custMessage1,
	fName							as custMessage2,
	fName							as custMessage3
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

			DataTable dtTenancy	=	db.TableDataLoadFreeSQL(SQL_GET_TENANCY,"tenant",new System.Collections.ArrayList(new string[]{tenancyId}));

			if(dtTenancy.Rows.Count	==	0)
			{
				return null;
			}

			string custName		=	"We ";

			string custCompany	=	"we ";
			string custWords	=	"our";

			// A portfolio type of "single" turns the letter's voice from "We"/"we"/"our" to
			// "I"/"I"/"my".
			if(dtTenancy.Rows[0]["PortfiolioTypeId"].ToString().Equals("single"))
			{
				custName		=	"I ";
				custCompany		=	"I ";
				custWords		=	"my";
			}

			string custMessage					=	"{0} regret to inform you that due to {1} your current tenancy is to be terminated.";
			custMessage							=	string.Format(custMessage, custName, strReason);
			dtTenancy.Rows[0]["custMessage"]	=	custMessage;


			custMessage							=	"{0} enclose a Section 21(1)(b) Notice which states that {1} shall require vacant possession on {2}";
			// The termination date appears in the current culture's short date format.
			custMessage							=	string.Format(custMessage, custName,	custCompany,	dtDate.ToShortDateString());
			dtTenancy.Rows[0]["custMessage1"]	=	custMessage;


			custMessage							=	"Legal action will be taken as a result of any failure to comply with this Notice or any breach of your tenancy conditions or any remaining rent arrears and this shall result in a County Court Judgement (CCJ) being made against you. In addition to having to pay towards {0} legal expenses for taking this action, the consequences of having a CCJ against your name will be to make it very difficult for you to obtain credit, a mortgage or rented accommodation in the future.";
			custMessage							=	string.Format(custMessage, custWords);
			dtTenancy.Rows[0]["custMessage2"]	=	custMessage;


			string addID = dtTenancy.Rows[0]["AddressId"].ToString();
			DataTable dtAddress	=	db.TableDataLoad("Address",new	PTMDBParameterSimple("AddressId",addID),true);


			PTMReportHelper	rhelper	=	new PTMReportHelper();
			dtAddress					=	rhelper.FlatternAddressData(dtAddress);

			PTMCHelpers helper	=	new PTMCHelpers();
			// Adds the flattened address columns of the property to the tenancy row.
			dtTenancy	=	helper.Merge2Tables(dtTenancy,	dtAddress,	false,false);



			string SQL_GET_TENANTS	=	@"
select 
	(fName & ' ' & Lname) as tenantName
from
	Tenant
where
	Tenant.tenantId in (select TenancyPersonTenantId from TenancyPerson where TenancyPersonTenancyId = @PARAM_1)
order by
	fName ";

			string tenantNames					=	"";
			DataTable dtTenantNames				=	db.TableDataLoadFreeSQL(SQL_GET_TENANTS,"tenantother",new System.Collections.ArrayList(new string[]{tenancyId}));

			// Joins every person on the tenancy, each followed by CRLF; for two people X and Y
			// this gives "X\r\nY\r\n".
			for(int	i=0;i<dtTenantNames.Rows.Count;i++)
			{
				tenantNames	+=	dtTenantNames.Rows[i]["tenantName"] + "\r\n";
			}

			// Adds one copy of row 0 per person, with tenantNames set to that person and
			// tenantFullName set to the whole list. Row 0 keeps its own name first: its
			// tenantFullName is reassigned, not appended, on each pass, so it ends as its
			// tenantNames plus CRLF plus the list.
			for(int j=0;j<dtTenantNames.Rows.Count;j++)
			{
				DataRow	dataRow	=	dtTenancy.NewRow();
				dataRow.ItemArray = dtTenancy.Rows[0].ItemArray;

				dataRow["tenantFullName"]		=	tenantNames;
				dataRow["relDate"]				=	dtDate;

				dataRow["tenantNames"]			=	dtTenantNames.Rows[j]["tenantName"];
				dtTenancy.Rows.Add(dataRow);

				dtTenancy.Rows[0]["tenantFullName"]		=	dtTenancy.Rows[0]["tenantNames"] + "\r\n" + tenantNames;
			}

			string Addre = PTMCSession.SessionInstance.Portfolio.PortfolioAddressReport;
			// Each comma in the portfolio's report address becomes a line break; only row 0
			// receives this address.
			Addre	=	Addre.Replace(",","\r\n");

			dtTenancy.Rows[0]["Address"]	=	Addre;

			dtTenancy.Rows[0]["relDate"]	=	dtDate;

			// create data set for the report
			dsReport	= new DataSet();

			dsReport.Tables.Add(dtTenancy);

			return dsReport;

		}
		#endregion
	}
}

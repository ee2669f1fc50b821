//-------------------------------------------------
// IMPORT NAMESPACES
//
using System;
using System.Data;
using System.Collections;
using DataDynamics.ActiveReports.Viewer;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
//-------------------------------------------------

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Builds the data for one property's detail report, using the id passed in through
	/// ReportParameter, which must be set before ProcessReport runs. The property row is read
	/// first, and if it is missing the report returns null. Otherwise the address, purchase,
	/// mortgage, safety certificate, insurance, utility and current tenant rows are loaded by the
	/// same id. Address and purchase are merged into the property table, and the other tables are
	/// added alongside it in the returned DataSet.
	/// </summary>
	public class  PTMReportPropertyDetails 	: PTMReportBase
	{
		#region PRIVATE VARIABLES 
		private	string	m_PropertyId	="";
		#endregion

		#region PROPERTIES

		public override object ReportParameter
		{	set{	
				// A null value throws here, because ToString is called on it.
				m_PropertyId	= value.ToString();
			}
		}

		#endregion

		#region PUBLIC METHODS 


		public PTMReportPropertyDetails ()
		{
		}


		public override  DataSet ProcessReport()
		{	
			DataSet			toRet			= new DataSet();	
			PTMDBAccess		PTMDB			= new PTMDBAccess();
			DataTable		property,address,purchase,mortgage,safetyCerts,insurances,utilities,tenants;
			PTMReportHelper	reportHelper	= new PTMReportHelper();
		
			// Inner joins mean a property with no matching PropertyType or TypePropertyFurniture
			// row returns no row at all; Garage and houseAlarms are also turned into Yes/No text
			// columns.
			property = PTMDB
				.TableDataLoadFreeSQL(
					@"
	select
		PropertyDetail.*,
		IIF(PropertyDetail.Garage, 'Yes','No') as Garage_yn,
		IIF(PropertyDetail.houseAlarms, 'Yes','No') as houseAlarms_yn,
		PropertyType.Description as PropertyType
	from
		PropertyDetail,
		TypePropertyFurniture,
		PropertyType
	where
		PropertyDetail.TypePropertyId			= PropertyType.PropertyTypeId
	and PropertyDetail.TypePropertyFurnitureId	= TypePropertyFurniture.TypePropertyFurnitureId
	and PropertyDetail.PropertyId				= @PARAM_1
	","PropertyDetail",new ArrayList(new String[]{m_PropertyId}));
			// No property row means nothing to report, so callers must handle a null DataSet.
			if (property.Rows.Count==0)
				return null;

			address=PTMDB.TableDataLoad("Address", new PTMDBParameterSimple("AddressId",property.Rows[0]["AddressId"]),true);
			// A blank row is added so the address table is never empty when it is flattened and
			// merged.
			if (address.Rows.Count==0)
				address.Rows.Add(address.NewRow());
			address=reportHelper.FlatternAddressData(address);

			purchase = PTMDB
				.TableDataLoadFreeSQL(
					@"
	SELECT
		Purchase.PurchasePrice,
		Purchase.PurchaseDate,
		Purchase.multipleOwners,
		Purchase.numOwners,
		Contact.*
	FROM
		Purchase
			LEFT JOIN Contact
				ON Purchase.SolicitorId = Contact.ContactId
	where
		Purchase.PropertyId	= @PARAM_1
	","Purchase",new ArrayList(new String[]{m_PropertyId}));
			// As with the address, an empty purchase result gets one blank row so the merge still
			// has a row to combine.
			if (purchase.Rows.Count==0)
				purchase.Rows.Add(purchase.NewRow());

			// The left join keeps loans with no matching contact; unlike the address and purchase,
			// an empty result is passed on as it is.
			mortgage = PTMDB
				.TableDataLoadFreeSQL(
					@"
	SELECT
		MortgageAndLoan.Amount,
		MortgageAndLoan.StartDate,
		MortgageAndLoan.EndDate,
		MortgageAndLoan.Term,
		MortgageAndLoan.Reference,
		MortgageAndLoan.CurrentInterestRate,
		Contact.*
	FROM
		MortgageAndLoan
			LEFT JOIN Contact
				ON MortgageAndLoan.ContactId = Contact.ContactId
	where
		MortgageAndLoan.PropertyId		= @PARAM_1
	","MortgageAndLoan",new ArrayList(new String[]{m_PropertyId}));

			safetyCerts = PTMDB
				.TableDataLoadFreeSQL(
					@"
	select
		*
	from
		PropertySafetyCert,
		Contact,
		TypePropertyCertificate
	where
		PCSContactID		= ContactId
	and PCSCertTypeId		= TypePropertyCertificateId
	and PCSPropertyDetailId = @PARAM_1
	","PropertySafetyCert",new ArrayList(new String[]{m_PropertyId}));


			insurances = PTMDB
				.TableDataLoadFreeSQL(
					@"
	select
		*
	from
		PropertyInsurance,
		Contact,
		InsuranceType
	where
		PInsContactID			= ContactId
	and PInsInsuranceTypeId		= InsuranceTypeId
	and PInsPropertyDetailId	= @PARAM_1
	","PropertyInsurance",new ArrayList(new String[]{m_PropertyId}));


			utilities = PTMDB
				.TableDataLoadFreeSQL(
					@"
	select
		PropertyUtility.*,
		TypePropertyUtility.*,
		(select max(Contact.ContactName) from Contact where PropertyUtility.PUtilContactId = Contact.ContactId) as ContactName,
		(select max(Contact.Tel) from Contact where PropertyUtility.PUtilContactId = Contact.ContactId) as Tel
	from
		PropertyUtility,
		TypePropertyUtility
	where
		PropertyUtility.PUtilUtilityTypeId		= TypePropertyUtility.TypePropertyUtilityId
	and PropertyUtility.PUtilPropertyDetailId	= @PARAM_1
	","PropertyUtility",new ArrayList(new String[]{m_PropertyId}));


			// Only tenancies whose start and end dates span the database's current time are
			// returned; Furnituring is an empty placeholder column.
			tenants = PTMDB
				.TableDataLoadFreeSQL(
					@"
	select
		Tenant.*,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.TenantHistoryId,
		TenantHistory.deposit,
		(TypeContactTitle.TypeContactTitleName + ' ' + Tenant.FName + ' ' + Tenant.LName)  as TenantName,
		'' as Furnituring
	from
		TenantHistory,
		Tenant,
		TypeContactTitle
	where
		TenantHistory.TenantId			= Tenant.TenantId
	and	Tenant.TenantTitleTypeId		= TypeContactTitle.TypeContactTitleId
	and TenantHistory.PropertyId		= @PARAM_1
	and TenantHistory.StartDate			<= NOW
	and TenantHistory.EndDate			>= NOW
	","TenantHistory",new ArrayList(new String[]{m_PropertyId}));

			DataTable result	= null;

			PTMCHelpers pTMCHelpers = new PTMCHelpers();
			// Address is merged into the property first, then purchase into that result, giving
			// the single combined table.
			result	= pTMCHelpers.Merge2Tables(property,address,true,true);
			result	= pTMCHelpers.Merge2Tables(result,purchase,false,true);

			// Tables are added in a fixed order: the merged property table, then mortgage, safety
			// certificates, insurances, utilities and tenants.
			toRet.Tables.Add(result);
			toRet.Tables.Add(mortgage);
			toRet.Tables.Add(safetyCerts);
			toRet.Tables.Add(insurances);
			toRet.Tables.Add(utilities);
			toRet.Tables.Add(tenants);
			return toRet;
		}

		#endregion
	}

}

/*
 * Builds the data of a tenancy's welcome pack in one DataSet. The first table is Tenant, one query
 * joining the tenant, the tenancy and the property name. Its row is adjusted in place. The
 * property id from that row then drives three queries: safety certificates, utilities and
 * insurances. Only the rows marked for print are loaded, each joined to its type and contact. If
 * the tenancy is not found, the Tenant table is empty and the property id stays empty, but the
 * three queries still run.
 */
using System;
using System.Collections;
using System.Data;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// The welcome pack of a tenancy (ReportParameter: its TenantHistoryId): the tenant and the
	/// tenancy, and the safety certificates, utilities and insurances of the property that are
	/// marked to be printed, each with its contact.
	/// </summary>
	public class PTMReportTenantWelcomePack : PTMReportBase
	{
		private string m_TenancyId = "";

		public PTMReportTenantWelcomePack() {}

		public override object ReportParameter
		{
			// The parameter must not be null, because ToString is called on it directly.
			set { m_TenancyId = value.ToString(); }
		}

		public override DataSet ProcessReport()
		{
			PTMDBAccess dbAccess = new PTMDBAccess();
			PTMReportHelper helper = new PTMReportHelper();

			// The inner joins give no row when the tenancy's tenant or property is missing. The
			// aliases keep the tenancy's deposit and property id apart from Tenant columns such as
			// Deposit.
			DataTable tenant = dbAccess.TableDataLoadFreeSQL(@"
	select
		Tenant.*,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.deposit			as TenancyDeposit,
		TenantHistory.PropertyId		as TenancyPropertyId,
		PropertyDetail.PropertyName
	from
		TenantHistory,
		Tenant,
		PropertyDetail
	where
		TenantHistory.TenantId			= Tenant.TenantId
	and TenantHistory.PropertyId		= PropertyDetail.PropertyId
	and TenantHistory.TenantHistoryId	= @PARAM_1
	", "Tenant", new ArrayList(new string[] {m_TenancyId}));

			DataSet result = new DataSet();
			result.Tables.Add(tenant);
			string propertyId = "";
			if (tenant.Rows.Count > 0)
			{
				DataRow row = tenant.Rows[0];
				// Only the first row is read.
				propertyId = row["TenancyPropertyId"].ToString();
				// The deposit of this tenancy, and the addresses as text
				if (row["TenancyDeposit"] != DBNull.Value)
					row["Deposit"] = row["TenancyDeposit"];
				// The three address-id columns are overwritten with the flattened address text, so
				// the layout binds to the same column names.
				row["EAddressId"]			= helper.FlatternAddressData(row["EAddressId"].ToString());
				row["EmploymentAddressId"]	= helper.FlatternAddressData(row["EmploymentAddressId"].ToString());
				row["RefAddressId"]			= helper.FlatternAddressData(row["RefAddressId"].ToString());
			}

			// One parameter list is shared by all three queries. @PARAM_1 is the property id, and
			// @PARAM_2 set to true keeps only the rows whose print flag is set.
			ArrayList param = new ArrayList(new object[] {propertyId, true});
			// The left joins keep certificates that lack a type or contact. Rows come in order of
			// expiry date.
			result.Tables.Add(dbAccess.TableDataLoadFreeSQL(@"
	select
		PropertySafetyCert.*,
		TypePropertyCertificate.*,
		Contact.*
	from
		(PropertySafetyCert left join TypePropertyCertificate on PropertySafetyCert.PCSCertTypeId = TypePropertyCertificate.TypePropertyCertificateId)
		left join Contact on PropertySafetyCert.PCSContactId = Contact.ContactId
	where
		PropertySafetyCert.PCSPropertyDetailId	= @PARAM_1
	and PropertySafetyCert.PCSPrint				= @PARAM_2
	order by
		PropertySafetyCert.PCSExpireDate
	", "PropertySafetyCert", param));
			// This query has no order by, so the utilities come in whatever order the database
			// returns them.
			result.Tables.Add(dbAccess.TableDataLoadFreeSQL(@"
	select
		PropertyUtility.*,
		TypePropertyUtility.*,
		Contact.*
	from
		(PropertyUtility left join TypePropertyUtility on PropertyUtility.PUtilUtilityTypeId = TypePropertyUtility.TypePropertyUtilityId)
		left join Contact on PropertyUtility.PUtilContactId = Contact.ContactId
	where
		PropertyUtility.PUtilPropertyDetailId	= @PARAM_1
	and PropertyUtility.PUtilPrint				= @PARAM_2
	", "PropertyUtility", param));
			result.Tables.Add(dbAccess.TableDataLoadFreeSQL(@"
	select
		PropertyInsurance.*,
		InsuranceType.*,
		Contact.*
	from
		(PropertyInsurance left join InsuranceType on PropertyInsurance.PInsInsuranceTypeId = InsuranceType.InsuranceTypeId)
		left join Contact on PropertyInsurance.PInsContactId = Contact.ContactId
	where
		PropertyInsurance.PInsPropertyDetailId	= @PARAM_1
	and PropertyInsurance.PInsPrint				= @PARAM_2
	order by
		PropertyInsurance.PInsExpireDate
	", "PropertyInsurance", param));
			// Tables are in the order Tenant, PropertySafetyCert, PropertyUtility,
			// PropertyInsurance.
			return result;
		}
	}
}

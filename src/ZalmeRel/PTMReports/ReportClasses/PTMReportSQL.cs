/*
 * Holds the SQL text for the property reports as string constants written in the Access SQL
 * dialect (IIF, YEAR, NOW, true/false, & for text). Each query returns rows for one property,
 * which it takes as @PARAM_1. The exceptions are the lender-type mortgage sum and the expense
 * queries, which take the property as @PARAM_2, and the tax-band and portfolio-summary queries,
 * which take no property at all. Date-range queries take the period start and end as the next two
 * placeholders, so callers must supply values in placeholder order. The rest of the code runs
 * these queries and binds those values.
 */
using System.Data.OleDb;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// An abstract class with only const members, so it is never instantiated and queries are read
	/// as PTMReportSQL.NAME; const strings are compiled into every caller, so edits need those
	/// callers rebuilt.
	/// </summary>
	public abstract class PTMReportSQL
	{
		/// <summary>
		/// Returns one row per capital repayment, shaped into the same cost_* columns as the
		/// interest query so that both sets can be read the same way; the `&lt;&gt; 0` filter drops
		/// interest-only payments.
		/// </summary>
		public const string SQL_REPORT_MORTGAGE_LOAN_CAPITAL =
		@"
	select
		'Mortgage Capital Paid'						as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate		as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentRepayment	as cost_expence_sum,
		'Mortgage & Loan'							as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)	as cost_year_done,

				false								as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate	as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate   as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property

	from
		MortgageAndLoanPayment,
		MortgageAndLoan
	where
		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
	and MortgageAndLoan.PropertyId					=	@PARAM_1
	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
	and MortgageAndLoanPayment.MALPaymentRepayment	<> 0
	order by
		MortgageAndLoanPayment.MALPaymentDate
	";

		/// <summary>
		/// Mirrors the capital query column for column but takes MALPaymentInterest, so a single
		/// payment can appear in both results, once for each non-zero part.
		/// </summary>
		public const string SQL_REPORT_MORTGAGE_LOAN_INTEREST =
		@"
	select
		'Mortgage Interest Paid'					as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate		as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentInterest	as cost_expence_sum,
		'Mortgage & Loan'							as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)	as cost_year_done,

				false								as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property
	from
		MortgageAndLoanPayment,
		MortgageAndLoan
	where
		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
	and MortgageAndLoan.PropertyId					=	@PARAM_1
	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
	and MortgageAndLoanPayment.MALPaymentInterest	<> 0
	order by
		MortgageAndLoanPayment.MALPaymentDate
	";

		/// <summary>
		/// Filters on exact DateOwed bounds, so a rent owed on the last day of the period is
		/// included but one owed a day later is not. TenantFullName uses + to join the names, so a
		/// null first or last name makes the whole name null.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS =
		@"
	select
		TenantRent.AmountPaid,
		TenantRent.AmountOwed,
		TenantRent.DatePaid,
		TenantRent.DateOwed,
		TenantRent.DateOwedEnd,
		(select Tenant.FName + ' ' + Tenant.LName from Tenant where TenantRent.TenantId = Tenant.TenantId) as TenantFullName,
		TenantHistory.TenantPaymentTermId as TenantPaymentTermId,
		TenantRent.AmountPaid as TotalAmmount
	from
		TenantRent,
		TenantHistory
	where
		TenantHistory.TenantHistoryId	=	TenantRent.TenancyId
	and TenantRent.TenantRentAdHoc		=	false
	and TenantRent.PropertyId			=	@PARAM_1
	and TenantRent.DateOwed				>=	@PARAM_2
	and TenantRent.DateOwed				<=	@PARAM_3
	order by
		TenantRent.TenancyId,
		TenantRent.DateOwed
	";

		/// <summary>
		/// Unlike the plain version, this compares calendar years and reaches one year back. For
		/// example, a period of 2022-04-06 to 2023-04-05 returns rents owed in 2021, 2022 and 2023.
		/// Rows are ordered by tenancy, then date owed, then date paid.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_COMPLEX =
		@"
	select
		TenantRent.AmountPaid,
		TenantRent.AmountOwed,
		TenantRent.DatePaid,
		TenantRent.DateOwed,
		TenantRent.DateOwedEnd,
		(select Tenant.FName + ' ' + Tenant.LName from Tenant where TenantRent.TenantId = Tenant.TenantId) as TenantFullName,
		TenantHistory.TenantPaymentTermId as TenantPaymentTermId,
		TenantRent.AmountPaid as TotalAmmount,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantRent.BadDebt,
		TenantRent.TenantRentId
	from
		TenantRent,
		TenantHistory
	where
		TenantHistory.TenantHistoryId	=	TenantRent.TenancyId
	and TenantRent.TenantRentAdHoc		=	false
	and TenantRent.PropertyId			=	@PARAM_1
	and YEAR(TenantRent.DateOwed)		>= (YEAR( @PARAM_2 ) -1 )
	and YEAR(TenantRent.DateOwed)		<=	YEAR( @PARAM_3 )
	order by
		TenantRent.TenancyId,
		TenantRent.DateOwed,
		TenantRent.DatePaid
	";

		/// <summary>
		/// Uses an overlap test rather than containment. A rate running 2022-01-01 to 2022-12-31
		/// matches a period of 2022-04-06 to 2023-04-05, because it ends after the start and begins
		/// before the end.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES =
		@"
	select
		Rate.Amount,
		Rate.Annual,
		Rate.ContactId,
		Rate.DateEnd,
		Rate.DateStart,
		Rate.Notes,
		Rate.PaidByTenant,
		Rate.PropertyId,
		Rate.RateId,
		Rate.Reference,
		RateType.Description
	from
		Rate,
		RateType
	where
		Rate.PropertyId		=	@PARAM_1
	and Rate.RateTypeId		=	RateType.RateTypeId
	and Rate.DateEnd		>=	@PARAM_2
	and Rate.DateStart		<=	@PARAM_3
	order by
		Rate.DateStart
	";

		/// <summary>
		/// Matches income whose year span overlaps the years of the period, so any income dated
		/// within a bordering calendar year is returned. The contact name comes from a scalar
		/// subquery, so rows without a matching contact keep a null ContactName instead of being
		/// dropped.
		/// </summary>
		public const string SQL_PROPERTY_OTHER_INCOME =
		@"
	select
		*,
		(select ContactName from Contact where ContactId = PropertyIncome.PropertyIncomeContactId) as ContactName
	from
		PropertyIncome,
		TypePropertyIncome
	where
		PropertyIncome.PropertyIncomeTypeId				= TypePropertyIncome.TypePropertyIncomeId
	and PropertyIncome.PropertyIncomePropertyId			= @PARAM_1
	and YEAR(PropertyIncome.PropertyIncomeDateEnd)		>=	YEAR(@PARAM_2)
	and YEAR(PropertyIncome.PropertyIncomeDateStart)	<=	YEAR(@PARAM_3)
	order by
		PropertyIncome.PropertyIncomeDateStart
	";

		/// <summary>
		/// Same overlap idea as the plain rates query but at year granularity. TypeTenantRentTermId
		/// is '4' when Rate.Annual is true and '7' otherwise, returned as text.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_COMPLEX =
		@"
	select
		Rate.Amount,
		Rate.Annual,
		Rate.ContactId,
		Rate.DateEnd,
		Rate.DateStart,
		Rate.Notes,
		Rate.PaidByTenant,
		Rate.PropertyId,
		Rate.RateId,
		Rate.Reference,
		RateType.Description,
		IIF(Rate.Annual, '4','7') as TypeTenantRentTermId
	from
		Rate,
		RateType
	where
		Rate.PropertyId			=	@PARAM_1
	and Rate.RateTypeId			=	RateType.RateTypeId
	and YEAR(Rate.DateEnd)		>=	YEAR(@PARAM_2)
	and YEAR(Rate.DateStart)	<=	YEAR(@PARAM_3)
	order by
		Rate.DateStart
	";

		/// <summary>
		/// Selects any policy whose start and expiry dates overlap the period. There is no order by
		/// clause, so the row order is whatever the database returns.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE =
		@"
	select
		Insurance.*,
		InsuranceType.Description
	from
		Insurance,
		InsuranceType
	where
		Insurance.PropertyId		= @PARAM_1
	and Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
	and Insurance.ExpiryDate		>= @PARAM_2
	and Insurance.StartDate			<= @PARAM_3
	";

		/// <summary>
		/// Year-granular overlap like the other complex queries, adding the same '4'/'7' term
		/// column taken from Insurance.Annual.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_COMPLEX =
		@"
	select
		Insurance.*,
		InsuranceType.Description,
		IIF(Insurance.Annual, '4', '7') as TypeTenantRentTermId
	from
		Insurance,
		InsuranceType
	where
		Insurance.PropertyId		= @PARAM_1
	and Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
	and YEAR(Insurance.ExpiryDate)	>= YEAR(@PARAM_2)
	and YEAR(Insurance.StartDate)	<= YEAR(@PARAM_3)
	";

		/// <summary>
		/// Returns every payment row for the property dated inside the period, ordered by payment
		/// date.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_RRI_PAYMENT =
		@"
	select
		*
	from
		PropertyDetailPayment
	where
		PropertyDetailPayment.PDPPropertyId	=	@PARAM_1
	and PropertyDetailPayment.PDPDate		>=	@PARAM_2
	and PropertyDetailPayment.PDPDate		<=	@PARAM_3
	order by
		PropertyDetailPayment.PDPDate
	";

		/// <summary>
		/// The IN-style test lists NULL separately because a null PropMaintenanceTypeCostId fails
		/// every equality comparison. Furnishing costs are reported under the name Renewals, but
		/// ordering still uses the original type name in descending order.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_GET_MAINTENANCE_NEW4 =
		@"
select
	PropMaintenanceDescription,
	PropMaintenanceCost,
	TypePropMaintenanceID,
	IIF(TypePropMaintenanceName = 'Furnishing', 'Renewals' , TypePropMaintenanceName) as TypePropMaintenanceName2
from
	PropertyMaintenance,
	TypePropertyMaintenance
where
	(
		PropMaintenanceTypeCostId	= '2'
		or
		PropMaintenanceTypeCostId	= '4'
		or
		PropMaintenanceTypeCostId	is NULL
	)
and PropMaintenanceTypeID		=	TypePropMaintenanceID
and PropMaintenancePropertyID	=	@PARAM_1
and PropMaintenanceDatePaid		>=	@PARAM_2
and PropMaintenanceDatePaid		<=	@PARAM_3
order by
	TypePropMaintenanceName DESC
";

		/// <summary>
		/// Takes four placeholders: lender type, property, start and end. It returns a single
		/// summed row of interest from loans flagged for offset against rental income, and that sum
		/// is null when no payment matches.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE_AND_LOAN =
		@"
	select
		SUM(MortgageAndLoanPayment.MALPaymentInterest) as MALPaymentInterest
	from
		MortgageAndLoan,
		TypeMortgageAndLoanLend,
		MortgageAndLoanPayment
	where
		MortgageAndLoan.TypeMLLendId						= TypeMortgageAndLoanLend.TypeMLLendId
	and MortgageAndLoan.MortgageId							= MortgageAndLoanPayment.MALPaymentMortgageId
	and MortgageAndLoan.OffsetInterestAgainstRentalIncome	= true
	and TypeMortgageAndLoanLend.TypeMLLendId				= @PARAM_1
	and MortgageAndLoan.PropertyId							= @PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate				>= @PARAM_3
	and MortgageAndLoanPayment.MALPaymentDate				<= @PARAM_4
		";

		/// <summary>
		/// Exact-date filter on DatePaid for the property; select * returns all LegalNProf columns
		/// with no ordering.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_LEGAL_AND_PROFESSIONAL =
		@"
	select
		*
	from
		LegalNProf
	where
		LegalNProf.PropertyID		= @PARAM_1
	and LegalNProf.DatePaid			>= @PARAM_2
	and LegalNProf.DatePaid			<= @PARAM_3
	";

		/// <summary>
		/// Joins each travel row to its type, so a travel row whose TravelTypeID has no TravelType
		/// match is left out.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_TRAVEL =
		@"
	select
		*
	from
		Travel,
		TravelType
	where
		Travel.TravelTypeID			= TravelType.TravelTypeId
	and Travel.PropertyId			= @PARAM_1
	and Travel.DatePaid				>= @PARAM_2
	and Travel.DatePaid				<= @PARAM_3
	";

		/// <summary>
		/// The subquery sums the payments on ad hoc rows linked to this rent, and that sum is then
		/// added to AmountPaid. If no ad hoc rows exist, the sum is null, so SumAdHocPaid and
		/// SumAdHocOwed are null too and ammount falls back to ammount3. For example, owed 500 and
		/// paid 200 gives ammount3 300. With ad hoc payments of 100, SumAdHocPaid is 300 and
		/// ammount becomes 200. The description joins text to the date with &amp;, which converts
		/// the date to text.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_BAD_DEBTS =
		@"
	select
		TenantRent.BadDebt,
		'Bad Debt attributed to ' & TenantRent.DateOwed				as description,
		(TenantRent.AmountOwed - TenantRent.AmountPaid)				as ammount3,
		DateOwed,
		TenantPaymentTermId,
		(
			select
				sum (AmountPaid)
			from
				TenantRent		TR,
				TenantRentAdHoc TRA
			where
				TR.TenantRentId			= TenantRentAdHocRentIdDetail
			and TenantRent.TenantRentId	= TenantRentAdHocRentIdMaster
		)	+ AmountPaid											as SumAdHocPaid,
		(AmountOwed - SumAdHocPaid)									as SumAdHocOwed,
		IIF(SumAdHocOwed IS NOT NULL, SumAdHocOwed, ammount3)		as ammount
	from
		TenantRent,
		TenantHistory
	where
		TenantRent.TenancyId			=	TenantHistory.TenantHistoryId
	and TenantRent.BadDebt				=	true
	and TenantRent.AmountOwed			>	TenantRent.AmountPaid
	and TenantRent.PropertyId			=	@PARAM_1
	and YEAR(TenantRent.DateOwed)		>=	(YEAR(@PARAM_2) - 1)
	and YEAR(TenantRent.DateOwed)		<=	YEAR(@PARAM_3)
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	";

		public const string SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES =
		@"
	select
		*
	from
		PropertyExpense,
		TypePropertyExpense
	where
		PropertyExpense.PExpenseTypeId	= TypePropertyExpense.TypePropertyExpenseId
	and PExpenseTypeId					= @PARAM_1
	and	PExpensePropertyId				= @PARAM_2
	and PExpenseEndDate				   >= @PARAM_3
	and PExpenseStartDate			   <= @PARAM_4
	";

		/// <summary>
		/// Year-granular form of the expense query; PExpenseAnnual maps to the same '4'/'7' term
		/// column as rates and insurance.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_COMPLEX =
		@"
	select
		PropertyExpense.*,
		TypePropertyExpense.*,
		IIF(PropertyExpense.PExpenseAnnual, '4', '7') as TypeTenantRentTermId
	from
		PropertyExpense,
		TypePropertyExpense
	where
		PropertyExpense.PExpenseTypeId	=	TypePropertyExpense.TypePropertyExpenseId
	and PExpenseTypeId					=	@PARAM_1
	and	PExpensePropertyId				=	@PARAM_2
	and YEAR(PExpenseEndDate)			>=	YEAR( @PARAM_3 )
	and YEAR(PExpenseStartDate)			<=	YEAR( @PARAM_4 )
	";

		/// <summary>
		/// Takes only a tax year and returns its bands sorted by startR, so callers can walk them
		/// from lowest to highest start.
		/// </summary>
		public const string SQL_REPORT_INCOME_TAX_DETAIL_TAX_BANDS =
		@"
	select * from IncomeTax where TaxYear = @PARAM_1 order by startR
	";

		/// <summary>
		/// TypePropertyFurniture adds no columns, but because it is an inner join a property
		/// without a matching furniture type returns no row. The two boolean fields are turned into
		/// Yes/No text for display.
		/// </summary>
		public const string SQL_REPORT_PROPERTYDETAIL_PROPERTY =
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
	";

		/// <summary>
		/// LEFT JOIN keeps the purchase row when there is no solicitor contact; the Contact columns
		/// are then null.
		/// </summary>
		public const string SQL_REPORT_PROPERTYDETAIL_PURCHASE =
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
	";

		/// <summary>
		/// One row per mortgage or loan on the property, keeping loans with no lender contact
		/// through the LEFT JOIN.
		/// </summary>
		public const string SQL_REPORT_PROPERTYDETAIL_MORTGAGE =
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
	";

		/// <summary>
		/// A tenancy counts as current when NOW falls between its start and end. A null EndDate
		/// fails the comparison, so such tenancies are left out, as are tenants without a matching
		/// title type.
		/// </summary>
		public const string SQL_REPORT_PROPERTYDETAIL_CURRENT_TENANTS =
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
	";

		/// <summary>
		/// Lists every safety certificate for the property with its contact and type; certificates
		/// without a matching contact are dropped by the join.
		/// </summary>
		public const string SQL_REPORT_PROPERTYDETAIL_SAFETY_CERTIFICATES =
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
	";

		/// <summary>
		/// Same shape as the certificate query, for insurance policies, joining contact and
		/// insurance type.
		/// </summary>
		public const string SQL_REPORT_PROPERTYDETAIL_INSURANCE_POLICIES =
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
	";

		/// <summary>
		/// The contact name and phone come from max() subqueries, so each utility yields one row
		/// even without a contact, unlike the welcome-pack query.
		/// </summary>
		public const string SQL_REPORT_PROPERTYDETAIL_UTILITY_SUPPLIERS =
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
	";

		/// <summary>
		/// Groups the currently running tenancies by property and payment term. For example, two
		/// tenancies on one property with the same term and rents of 400 and 350 give one row with
		/// Rent 750. The max dates may come from different tenancies.
		/// </summary>
		public const string SQL_REPORT_PORTFOLIO_SUMMARY_TENANCIES =
		@"
	select
		TenantHistory.PropertyId,
		TypeTenantRentTerm.TypeTenantRentTermId,
		max(TenantHistory.EndDate)			as EndDate,
		max(TenantHistory.StartDate)		as StartDate,
		SUM(TenantHistory.Rent)				as Rent
	from
		TenantHistory,
		TypeTenantRentTerm
	where
		TenantHistory.TenantPaymentTermId	=	TypeTenantRentTerm.TypeTenantRentTermId
	and TenantHistory.StartDate				<=	NOW
	and TenantHistory.EndDate				>=	NOW
	group by
		TenantHistory.PropertyId,
		TypeTenantRentTerm.TypeTenantRentTermId
	";

		/// <summary>
		/// Like the property-detail certificate query but restricted to rows flagged PCSPrint.
		/// </summary>
		public const string SQL_REPORT_TENANT_WELCOME_PACK_SAFETY_CERTIFICATES =
		@"
	select
		*
	from
		PropertySafetyCert,
		Contact,
		TypePropertyCertificate
	where
		PropertySafetyCert.PCSContactID			= ContactId
	and PropertySafetyCert.PCSCertTypeId		= TypePropertyCertificateId
	and PropertySafetyCert.PCSPropertyDetailId	= @PARAM_1
	and PropertySafetyCert.PCSPrint				= true
	";

		/// <summary>
		/// Unlike the supplier query, this joins Contact directly, so a utility without a contact
		/// is dropped, and only rows flagged PUtilPrint are kept.
		/// </summary>
		public const string SQL_REPORT_TENANT_WELCOME_PACK_UTILITIES =
		@"
	select
		*
	from
		PropertyUtility,
		TypePropertyUtility,
		Contact
	where
		PropertyUtility.PUtilContactId			= Contact.ContactId
	and PropertyUtility.PUtilUtilityTypeId		= TypePropertyUtility.TypePropertyUtilityId
	and PropertyUtility.PUtilPropertyDetailId	= @PARAM_1
	and PropertyUtility.PUtilPrint				= true
	";

		/// <summary>
		/// Returns insurance policies flagged PInsPrint along with their type and contact; inner
		/// joins drop policies missing either one.
		/// </summary>
		public const string SQL_REPORT_TENANT_WELCOME_PACK_INSURANCE =
		@"
	select
		*
	from
		PropertyInsurance,
		InsuranceType,
		Contact
	where
		PropertyInsurance.PInsContactID			= Contact.ContactId
	and PropertyInsurance.PInsInsuranceTypeId	= InsuranceType.InsuranceTypeId
	and PropertyInsurance.PInsPropertyDetailId	= @PARAM_1
	and PropertyInsurance.PInsPrint				= true
	";
	}
}

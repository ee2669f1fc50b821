/*
 * Builds a one-year income-tax report for a whole property portfolio. The ReportParameter setter
 * must run first: it stores the portfolio id, other salaries, prior-year losses, ownership
 * percentage and year, and derives the tax-year window from the session's tax-year start and end.
 * ProcessReport then runs the SQL constants below against that portfolio and window, sums income
 * and each expense group, and works out a ten-percent wear-and-tear allowance from per-property
 * Hashtables. From these it gets profit and loss and the owner's share, and CalculateTaxes spreads
 * that share over the year's tax bands. The result is one DataSet holding a merged summary row
 * plus every detail table.
 */
using System;
using DevExpress.XtraEditors;
using System.Data;
using System.Collections;

using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Overrides the two PTMReportBase members: ReportParameter takes the caller's inputs and
	/// ProcessReport returns the report DataSet. The REPORT_COMPLEX_STYLE flag from the base type
	/// picks between the plain and the COMPLEX_ query variants throughout.
	/// </summary>
	public class ALVORIAReportIncomeTaxDetailPortfolio:PTMReportBase
	{		
		/// <summary>
		/// Table names assigned to detail tables before they are added to the returned DataSet, so
		/// each section can be found by name.
		/// </summary>
		const string TABLE_NAME_MAINTENANCE					= "Maintenance";
		const string TABLE_NAME_FIXTURE						= "Fixtures";
		const string TABLE_NAME_FURNISHING					= "Furnishing";
        const string TABLE_NAME_SERVICES_AND_WAGES          = "ServicesAndWages";
        const string TABLE_NAME_OTHER_COSTS                 = "OtherCost";
        const string TABLE_NAME_WEAR_AND_TEAR               = "WearAndTear";

        /// <summary>
        /// Column names shared between the columns this class adds and the aliases the SQL below
        /// selects. For example, TenPercentWearAndTear is both selected by the queries and read
        /// back through COLUMN_TEN_PERCENT_WEAR_AND_TEAR, so the two must stay identical.
        /// </summary>
        const string COLUMN_TAX_YEAR_START							= "TaxYearStart";
		const string COLUMN_TAX_YEAR_END							= "TaxYearEnd";
		const string COLUMN_TEN_PERCENT_WEAR_AND_TEAR				= "TenPercentWearAndTear";
		const string COLUMN_TAX_AMMOUNT								= "TaxAmmount";
		const string COLUMN_TAX_PAYMENT								= "TaxPayment";
		const string COLUMN_OTHER_SALARIES							= "OtherSalaries";
		const string COLUMN_LOSSES_FROM_PAST_YEAR					= "LossesFromPastYear";
		
		const string COLUMN_WEAR_AND_TEAR							= "WearAndTear";
		const string COLUMN_TOTAL_SUM_RRI							= "TotalSumRRI";
		const string COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX				= "TotalSumMaintRepairFix";
		const string COLUMN_TOTAL_SUM_MORTGAGE						= "TotalSumMortgage";
		const string COLUMN_TOTAL_SUM_LOAN							= "TotalSumLoan";
		const string COLUMN_TOTAL_SUM_MORTGAGE_LOAN					= "TotalSumMortgageLoan";
		const string COLUMN_TOTAL_SUM_TOTAL_EXPENCES				= "TotalSumTotalExpences";
		const string COLUMN_TOTAL_SUM_PROFIT_AND_LOSS				= "TotalSumTotalProfitAndLoss";
		const string COLUMN_PERSENT_OWNERSHIP						= "PersentOwnership";
		const string COLUMN_PERSENT_OWNERSHIP_VALUE					= "PersentOwnershipValue";
		const string COLUMN_TOTAL_SUM_FINANCE_CHARGES				= "TotalSumFinanceCharges";

		const string SQL_REPORT_INCOME_TAX_DETAIL_TRAVEL_2				= @"
	select
		Travel.*,
		TravelType.*
	from
		Travel,
		TravelType,
		PropertyDetail
	where
		Travel.TravelTypeID				=	TravelType.TravelTypeId
	and Travel.PropertyId				=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId		=	@PARAM_1
	and Travel.DatePaid					>=	@PARAM_2
	and Travel.DatePaid					<=	@PARAM_3
	";

		/// <summary>
		/// Loads the tax bands for one year ordered by startR, the order CalculateTaxes relies on
		/// when it walks the bands from the lowest up.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_TAX_BANDS_2			= @"
	select * from IncomeTax where TaxYear = @PARAM_1 order by startR
	";


		/// <summary>
		/// Partial rent payments (PropertyDetailPayment) for the portfolio dated inside the window,
		/// oldest first.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_RRI_PAYMENT_2			= @"
	select
		PropertyDetailPayment.*
	from
		PropertyDetailPayment,
		PropertyDetail
	where
		PropertyDetailPayment.PDPPropertyId	=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId			=	@PARAM_1
	and PropertyDetailPayment.PDPDate		>=	@PARAM_2
	and PropertyDetailPayment.PDPDate		<=	@PARAM_3
	order by
		PropertyDetailPayment.PDPDate
	";

		/// <summary>
		/// Legal and professional fees for the portfolio paid inside the window.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_LEGAL_AND_PROFESSIONAL_2	= @"
	select
		LegalNProf.*
	from
		LegalNProf,
		PropertyDetail
	where
		LegalNProf.PropertyID		= PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	= @PARAM_1
	and LegalNProf.DatePaid			>= @PARAM_2
	and LegalNProf.DatePaid			<= @PARAM_3
	";

		/// <summary>
		/// Non-ad-hoc tenant rent rows whose DateOwed lies inside the window, with the tenant's
		/// name, the tenancy's payment term and the property's wear-and-tear flag. Rows are ordered
		/// by tenancy, then by DateOwed.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_2	= @"
	select
		TenantRent.AmountPaid,
		TenantRent.AmountOwed,
		TenantRent.DatePaid,
		TenantRent.DateOwed,
		TenantRent.DateOwedEnd,
		(select Tenant.FName + ' ' + Tenant.LName from Tenant where TenantRent.TenantId = Tenant.TenantId) as TenantFullName,
		TenantHistory.TenantPaymentTermId as TenantPaymentTermId,
		TenantRent.AmountPaid as TotalAmmount,
		PropertyDetail.PropertyName,
		TenPercentWearAndTear,
		PropertyDetail.PropertyId
	from
		TenantRent,
		TenantHistory,
		PropertyDetail
	where
		TenantHistory.TenantHistoryId	=	TenantRent.TenancyId
	and TenantRent.TenantRentAdHoc		=	false
	and TenantRent.PropertyId			=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId		=	@PARAM_1
	and TenantRent.DateOwed				>=	@PARAM_2
	and TenantRent.DateOwed				<=	@PARAM_3
	order by
		TenantRent.TenancyId,
		TenantRent.DateOwed
	";

		/// <summary>
		/// Wider rent query for the complex style. It matches on calendar year, from the year
		/// before the window's start year through the window's end year, and adds tenancy dates,
		/// BadDebt and TenantRentId. ShapeTenantData then works on this wider set.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_COMPLEX_2	= @"
	select
		TenantRent.AmountPaid,
		TenantRent.AmountOwed,
		TenantRent.DatePaid,
		TenantRent.DateOwed,
		TenantRent.DateOwedEnd,
		(select Tenant.FName + ' ' + Tenant.LName from Tenant where TenantRent.TenantId = Tenant.TenantId) as TenantFullName,
		TenantHistory.TenantPaymentTermId as TenantPaymentTermId,
		TenantRent.AmountPaid as TotalAmmount,
		PropertyDetail.PropertyName,
		TenPercentWearAndTear,
		PropertyDetail.PropertyId,
		TenantHistory.startDate,
		TenantHistory.endDate,
		TenantRent.BadDebt,
		TenantRent.TenantRentId
	from
		TenantRent,
		TenantHistory,
		PropertyDetail
	where
		TenantHistory.TenantHistoryId	=	TenantRent.TenancyId
	and TenantRent.TenantRentAdHoc		=	false
	and TenantRent.PropertyId			=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId		=	@PARAM_1
	and YEAR(TenantRent.DateOwed)		>= (YEAR( @PARAM_2 ) - 1 )
	and YEAR(TenantRent.DateOwed)		<=	YEAR( @PARAM_3 )
	order by
		TenantRent.TenancyId,
		TenantRent.DateOwed
	";

		const string SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_2	= @"
	select
		PropertyExpense.*,
		TypePropertyExpense.*,
		TenPercentWearAndTear,
		PropertyDetail.PropertyId
	from
		PropertyExpense,
		TypePropertyExpense,
		PropertyDetail
	where
		PropertyExpense.PExpenseTypeId	= TypePropertyExpense.TypePropertyExpenseId
	and PExpenseTypeId					= @PARAM_1
	and	PExpensePropertyId				= PropertyDetail.PropertyId
	and	PropertyDetail.PortfolioId		= @PARAM_2
	and PExpenseEndDate				   >= @PARAM_3
	and PExpenseStartDate			   <= @PARAM_4
	";

		/// <summary>
		/// Complex variant of the expense query: the overlap test compares calendar years only, and
		/// it adds a TypeTenantRentTermId chosen by PExpenseAnnual for ShapeOvelapingYearsData.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_COMPLEX_2	= @"
	select
		PropertyExpense.*,
		TypePropertyExpense.*,
		IIF(PropertyExpense.PExpenseAnnual, '4', '7') as TypeTenantRentTermId,
		TenPercentWearAndTear,
		PropertyDetail.PropertyId
	from
		PropertyExpense,
		TypePropertyExpense,
		PropertyDetail
	where
		PropertyExpense.PExpenseTypeId			=	TypePropertyExpense.TypePropertyExpenseId
	and	PExpensePropertyId						=	PropertyDetail.PropertyId
	and PExpenseTypeId							=	@PARAM_1
	and	PropertyDetail.PortfolioId				=	@PARAM_2
	and YEAR(PExpenseEndDate)					>=	YEAR( @PARAM_3 )
	and YEAR(PExpenseStartDate)					<=	YEAR( @PARAM_4 )
	";

		/// <summary>
		/// Maintenance costs paid inside the window, restricted to cost-type ids '2' or '4' or no
		/// cost type. A type named Furnishing is reported under the label Renewals in
		/// TypePropMaintenanceName2, and rows are ordered by the type name in descending order.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_GET_MAINTENANCE_3	= @"
select
	PropMaintenanceDescription,
	PropMaintenanceCost,
	TypePropMaintenanceID,
	IIF(TypePropMaintenanceName = 'Furnishing', 'Renewals' , TypePropMaintenanceName) as TypePropMaintenanceName2,
	TenPercentWearAndTear
from
	PropertyMaintenance,
	TypePropertyMaintenance,
	PropertyDetail
where
	(
		PropMaintenanceTypeCostId	= '2'
		or
		PropMaintenanceTypeCostId	= '4'
		or
		PropMaintenanceTypeCostId	is NULL
	)
and PropMaintenanceTypeID		=	TypePropMaintenanceID
and PropMaintenancePropertyID	=	PropertyDetail.PropertyId
and PropertyDetail.PortfolioId	=	@PARAM_1
and PropMaintenanceDatePaid		>=	@PARAM_2
and PropMaintenanceDatePaid		<=	@PARAM_3
order by
	TypePropMaintenanceName DESC
";

		/// <summary>
		/// Insurance policies for the portfolio whose cover overlaps the window (expiry on or after
		/// the start, start on or before the end), grouped by insurance type description.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_2	= @"
	select
		Insurance.StartDate,
		Insurance.ExpiryDate,
		Insurance.Premium,
		Insurance.Annual,
		InsuranceType.Description
	from
		Insurance,
		InsuranceType,
		PropertyDetail
	where
		Insurance.PropertyId		= PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	= @PARAM_1
	and Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
	and Insurance.ExpiryDate		>= @PARAM_2
	and Insurance.StartDate			<= @PARAM_3
	order by
		InsuranceType.Description
	";

		/// <summary>
		/// Complex insurance variant: it compares calendar years of the expiry and start dates and
		/// adds a term id chosen by the Annual flag.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_COMPLEX_2	= @"
	select
		Insurance.StartDate,
		Insurance.ExpiryDate,
		Insurance.Premium,
		Insurance.Annual,
		InsuranceType.Description,
		IIF(Insurance.Annual, '4', '7') as TypeTenantRentTermId
	from
		Insurance,
		InsuranceType,
		PropertyDetail
	where
		Insurance.PropertyId		= PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	= @PARAM_1
	and Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
	and YEAR(Insurance.ExpiryDate)	>= YEAR(@PARAM_2)
	and YEAR(Insurance.StartDate)	<= YEAR(@PARAM_3)
	order by
		InsuranceType.Description
	";

		/// <summary>
		/// Rates for the portfolio whose period overlaps the window, oldest first, including
		/// PaidByTenant and the property's wear-and-tear flag.
		/// </summary>
		const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_2	= @"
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
		TenPercentWearAndTear
	from
		Rate,
		RateType,
		PropertyDetail
	where
		Rate.PropertyId				=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=	@PARAM_1
	and Rate.RateTypeId				=	RateType.RateTypeId
	and Rate.DateEnd				>=	@PARAM_2
	and Rate.DateStart				<=	@PARAM_3
	order by
		Rate.DateStart
	";

		const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_COMPLEX_2	= @"
	select
		Rate.Amount,
		Rate.Annual,
		Rate.DateStart,
		Rate.DateEnd,
		Rate.PaidByTenant,
		RateType.Description,
		IIF(Rate.Annual, '4','7') as TypeTenantRentTermId,
		TenPercentWearAndTear,
		PropertyDetail.PropertyId
	from
		Rate,
		RateType,
		PropertyDetail
	where
		Rate.PropertyId				=	PropertyDetail.PropertyId
	and Rate.RateTypeId				=	RateType.RateTypeId
	and PropertyDetail.PortfolioId	=	@PARAM_1
	and (
			YEAR(Rate.DateEnd)		>= @PARAM_2
		and
			YEAR(Rate.DateStart)	<= @PARAM_3
		)
	order by
		Rate.Description
	";

		const string SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE_AND_LOAN_2	= @"
	select
		SUM(MortgageAndLoanPayment.MALPaymentInterest) as MALPaymentInterest
	from
		MortgageAndLoan,
		TypeMortgageAndLoanLend,
		MortgageAndLoanPayment,
		PropertyDetail
	where
		MortgageAndLoan.TypeMLLendId						= TypeMortgageAndLoanLend.TypeMLLendId
	and MortgageAndLoan.MortgageId							= MortgageAndLoanPayment.MALPaymentMortgageId
	and MortgageAndLoan.OffsetInterestAgainstRentalIncome	= true
	and TypeMortgageAndLoanLend.TypeMLLendId				= @PARAM_1
	and MortgageAndLoan.PropertyId							= PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId							= @PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate				>= @PARAM_3
	and MortgageAndLoanPayment.MALPaymentDate				<= @PARAM_4
		";



		/// <summary>
		/// Other property income whose period overlaps the window by calendar year, with the
		/// contact's name, ordered by start date.
		/// </summary>
		const string SQL_PROPERTY_OTHER_INCOME_2				= @"
	select
		*,
		(select ContactName from Contact where ContactId = PropertyIncome.PropertyIncomeContactId) as ContactName
	from
		PropertyIncome,
		TypePropertyIncome,
		PropertyDetail
	where
		PropertyIncome.PropertyIncomeTypeId				=	TypePropertyIncome.TypePropertyIncomeId
	and PropertyIncome.PropertyIncomePropertyId			=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId						=	@PARAM_1
	and YEAR(PropertyIncome.PropertyIncomeDateEnd)		>=	YEAR(@PARAM_2)
	and YEAR(PropertyIncome.PropertyIncomeDateStart)	<=	YEAR(@PARAM_3)
	order by
		PropertyIncome.PropertyIncomeDateStart
	";

		const string SQL_REPORT_INCOME_TAX_DETAIL_BAD_DEBTS_32	= @"
	select
		*,
		'Bad Debt attributed to ' & TenantRent.DateOwed				as description,
		(TenantRent.AmountOwed - TenantRent.AmountPaid)				as ammount3,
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
		)	+ AmountPaid															as SumAdHocPaid,
		(AmountOwed - SumAdHocPaid)													as SumAdHocOwed,
		IIF(SumAdHocOwed IS NOT NULL, SumAdHocOwed, ammount3)						as ammount
	from
		TenantRent,
		PropertyDetail,
		TenantHistory
	where
		TenantRent.TenancyId			=	TenantHistory.TenantHistoryId
	and TenantRent.BadDebt				=	true
	and TenantRent.AmountOwed			>	TenantRent.AmountPaid
	and TenantRent.PropertyId			=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId		=	@PARAM_1
	and YEAR(TenantRent.DateOwed)		>=	YEAR(@PARAM_2)
	and YEAR(TenantRent.DateOwed)		<=	YEAR(@PARAM_3)
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	";

		/// <summary>
		/// Inputs filled by the ReportParameter setter. ProcessReport reads them, so the setter has
		/// to run before it.
		/// </summary>
		private int m_currentYear;
		private decimal m_SalariesOther;
		private decimal m_LossesPrevYearOther;
		private decimal m_PercentOwnership;

		/// <summary>
		/// Write-only input. It expects an ArrayList of five items and derives the tax-year window
		/// from the year and the session's tax-year dates.
		/// </summary>
		public override object ReportParameter
		{
			set
			{
				// Fixed positions: 0 is the portfolio id, 1 other salaries, 2 losses from the
				// previous year, 3 percent ownership, 4 the year. A value that is not numeric
				// makes Convert or int.Parse throw.
				ArrayList arr					= value as ArrayList;
		
				m_PortfolioID					= arr[0].ToString();
				m_SalariesOther					= Convert.ToDecimal(arr[1]);
				m_LossesPrevYearOther			= Convert.ToDecimal(arr[2]);
				m_PercentOwnership				= Convert.ToDecimal(arr[3]);
				m_currentYear					= int.Parse(arr[4].ToString());

				PTMCSession currSession			= PTMCSession.SessionInstance;
				// The window starts in the given year on the session's start month and day and
				// ends in the next year on the session's end month and day. So year Y runs from
				// start-day of Y to end-day of Y+1.
				m_TaxYearStart					= new DateTime(
					m_currentYear, 
					currSession.CurrentTaxYearDateStart.Month, 
					currSession.CurrentTaxYearDateStart.Day
					);
				m_TaxYearEnd					= new DateTime(
					m_currentYear + 1, 
					currSession.CurrentTaxYearDateEnd.Month, 
					currSession.CurrentTaxYearDateEnd.Day
					);
			}
		}


		/// <summary>
		/// Defaults used until ReportParameter is set: an empty portfolio id and a zero-length
		/// window at the time of construction.
		/// </summary>
		private string			m_PortfolioID		= "";
		private DateTime		m_TaxYearStart		= DateTime.Now;
		private DateTime		m_TaxYearEnd		= DateTime.Now;

		

		/// <summary>
		/// Runs the whole calculation in a fixed order. Income comes first, then expenses, then the
		/// wear-and-tear allowance, then profit and tax. The final section stamps report captions
		/// into the shared decorator, and the DataSet is returned. Each sum starts at zero, so a
		/// section with no rows adds nothing.
		/// </summary>
		public override DataSet ProcessReport()
		{
			// Per-property accumulators keyed by PropertyId as text. The first holds flagged rent
			// owed, the second flagged rates paid by the tenant, the third flagged expenses
			// charged to the tenant. The wear-and-tear loop near the end combines all three.
			Hashtable	properties_without_housing_stake				= new Hashtable();
			Hashtable	properties_paid_rent_de_minimis				= new Hashtable();
			Hashtable	properties_without_housing_stake_2				= new Hashtable();
			decimal		tenantRents												= 0;
			decimal		vireRentPartial											= 0;
			decimal		sumRRI													= 0;
			decimal		sumMaintenace											= 0;
			decimal		sumMortage												= 0;
			decimal		sumLoan													= 0;
			decimal		sumServicesWages										= 0;
			decimal		sumOtherCosts											= 0;
			decimal		sumWearAndTear											= 0;
			decimal		sumOtherIncome											= 0;
			decimal		totalBadDebt											= 0;

			DataSet				taxReportData									= new DataSet();

			PTMDBAccess			dbAccess										= new PTMDBAccess();
			PTMReportHelper		reportHelper									= new PTMReportHelper();
			
			// Portfolio row that is later merged side by side with the summary row.
			DataTable		portfolioData										= dbAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", m_PortfolioID), false);
			
			DataTable		propertyDetailData									= dbAccess.TableDataLoadEmpty("PropertyDetail");

			// partial rents
			DataTable partialRentsData = dbAccess.TableDataLoadFreeSQL(SQL_REPORT_INCOME_TAX_DETAIL_RRI_PAYMENT_2, "PropertyDetailPayment",
				new ArrayList(new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			// DBNull amounts are overwritten with 0 in the table itself, so the detail section
			// shows zero and Convert.ToDecimal does not fail. The total is later added to sumRRI,
			// the rates-and-insurance expense total, not to income.
			if(partialRentsData.Rows.Count > 0)
			{
				for(int x=0 ; x< partialRentsData.Rows.Count ; x++)
				{
					if(partialRentsData.Rows[x]["PDPAmmount"] == DBNull.Value)
						partialRentsData.Rows[x]["PDPAmmount"] = 0;
					
					decimal m		= Convert.ToDecimal(partialRentsData.Rows[x]["PDPAmmount"]);
					vireRentPartial += m;
				}
			}
	
			// conctruct property data
			propertyDetailData.Columns.Add(COLUMN_TAX_YEAR_START,			typeof(System.DateTime));	
			propertyDetailData.Columns.Add(COLUMN_TAX_YEAR_END,				typeof(System.DateTime));	
			propertyDetailData.Columns.Add(COLUMN_LOSSES_FROM_PAST_YEAR,	typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_OTHER_SALARIES,			typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_RRI,			typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX,typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_MORTGAGE,		typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_MORTGAGE_LOAN,	typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_LOAN,			typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_TOTAL_EXPENCES,typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_PROFIT_AND_LOSS,typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_PERSENT_OWNERSHIP,		typeof(decimal));	
			propertyDetailData.Columns.Add(COLUMN_PERSENT_OWNERSHIP_VALUE,	typeof(decimal));	
			propertyDetailData.Columns.Add("no_tax_band",	typeof(string));	
			propertyDetailData.Columns.Add(COLUMN_TOTAL_SUM_FINANCE_CHARGES,typeof(decimal));

				
			// All summary figures live in the first row of propertyDetailData; the rest of the
			// method writes to that same row.
			propertyDetailData.Rows[0][COLUMN_TAX_YEAR_START]			= m_TaxYearStart;				
			propertyDetailData.Rows[0][COLUMN_TAX_YEAR_END]				= m_TaxYearEnd;			
			propertyDetailData.Rows[0][COLUMN_LOSSES_FROM_PAST_YEAR]	= m_LossesPrevYearOther;						
			propertyDetailData.Rows[0][COLUMN_OTHER_SALARIES]			= m_SalariesOther;				

			
			// get portfolio tenants data
			string sqlText = "";
			// The query chosen here also decides which columns later code can read.
			// ShapeTenantData is only called for the complex set.
			if(REPORT_COMPLEX_STYLE)
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_COMPLEX_2;
			}
			else
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_2;
			}

			DataTable	portfolioTenantRents							= dbAccess.TableDataLoadFreeSQL(sqlText, "TenantRent",
																		new ArrayList(new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));

			if(REPORT_COMPLEX_STYLE)
			{
				// Passes the wider complex result through ShapeTenantData with the window, the
				// year and the column names for date, amount and payment term. The loop below
				// reads the table this call returns.
				portfolioTenantRents	= reportHelper.ShapeTenantData(portfolioTenantRents, "DateOwed", "AmountOwed", "TenantPaymentTermId", 
					m_TaxYearStart, m_TaxYearEnd, m_currentYear);
			}


			// Rent income is the sum of AmountOwed, not AmountPaid, so unpaid rent still counts as
			// income. Bad debts are deducted separately as an expense.
			if(portfolioTenantRents.Rows.Count > 0)
			{
				for(int x=0; x<portfolioTenantRents.Rows.Count ; x++)
				{
					decimal curAmmout	= Convert.ToDecimal(portfolioTenantRents.Rows[x]["AmountOwed"]);
					tenantRents				+= curAmmout;
					
					// For properties flagged for ten-percent wear and tear, rent owed is also
					// collected per property. For example, two rows of 500 for one property give
					// that property 1000.
					if((bool)portfolioTenantRents.Rows[x][COLUMN_TEN_PERCENT_WEAR_AND_TEAR])
					{
						string propertyId = portfolioTenantRents.Rows[x]["PropertyId"].ToString();
						if(properties_without_housing_stake.ContainsKey(propertyId))
						{
							decimal acumulatedVal		= Convert.ToDecimal(properties_without_housing_stake[propertyId]);
							acumulatedVal				+= curAmmout;
							properties_without_housing_stake[propertyId] = acumulatedVal;
						}
						else
						{
							properties_without_housing_stake[propertyId] = curAmmout;
						}
					}
				}
			}

			// Bad debts come from the rent rows already loaded, so their scope depends on which
			// rent query ran.
			DataTable portfolioBadDebtData									= reportHelper.DoCalculateBadDebts(portfolioTenantRents, m_TaxYearStart, m_TaxYearEnd);

			if(portfolioBadDebtData.Rows.Count > 0)
			{
				for(int x=0; x<portfolioBadDebtData.Rows.Count ; x++)
				{
					// An empty ammount (DBNull prints as an empty string) is stored as 0 so the
					// sum and the detail section both see a number.
					if(portfolioBadDebtData.Rows[x]["ammount"].ToString().Length == 0)
						portfolioBadDebtData.Rows[x]["ammount"] = 0;

					decimal curAmmout	= Convert.ToDecimal(portfolioBadDebtData.Rows[x]["ammount"]);
					totalBadDebt				+= curAmmout;
				}
			}


			// get portfolio other income data
			DataTable propertyOtherIncomeData								= dbAccess.TableDataLoadFreeSQL(SQL_PROPERTY_OTHER_INCOME_2, "PropertyIncome",
																		new ArrayList(new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			
			// The income rows are split by BreakDownPaymentPerTaxYearPerLine using the window, and
			// the loop sums PropertyIncomeAmmount from the returned table. That sum is then added
			// to tenantRents, so rent and other income form one income figure.
			propertyOtherIncomeData											= reportHelper.BreakDownPaymentPerTaxYearPerLine(
																				propertyOtherIncomeData,
																				"PropertyIncomeDateStart",
																				"PropertyIncomeDateEnd",
																				"PropertyIncomeAmmount",
																				m_TaxYearStart,
																				m_TaxYearEnd);

			for(int x=0 ; x<propertyOtherIncomeData.Rows.Count ;  x++)
			{
				sumOtherIncome += Convert.ToDecimal(propertyOtherIncomeData.Rows[x]["PropertyIncomeAmmount"]);
			}



			// add them up
			tenantRents += sumOtherIncome;


			
			
			// get portfolio RRI
			if(REPORT_COMPLEX_STYLE)
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_COMPLEX_2;
			}
			else
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_2;
			}
			// The parameter list must match the chosen query: year numbers for the complex rates
			// SQL, full dates for the plain one.
			DataTable	portfolioRRIRates									= dbAccess.TableDataLoadFreeSQL(sqlText, "Rate",
																			new ArrayList(REPORT_COMPLEX_STYLE ? new object[]{m_PortfolioID, m_TaxYearStart.Year, m_TaxYearEnd.Year} : new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));

			if(REPORT_COMPLEX_STYLE)
			{
				// In the complex style the rows are first reshaped with ShapeOvelapingYearsData
				// for the year; both styles then go through BreakDownTableRecords with the window.
				// The loop reads Amount from that result.
				portfolioRRIRates			= reportHelper.ShapeOvelapingYearsData(portfolioRRIRates, "DateStart", "DateEnd", "Amount", 
					"TypeTenantRentTermId", m_currentYear);
			}
			portfolioRRIRates												= reportHelper.BreakDownTableRecords(portfolioRRIRates, "DateStart", "DateEnd", "Amount", "Annual", m_TaxYearStart, m_TaxYearEnd);

			if(portfolioRRIRates.Rows.Count > 0)
			{
				for(int x=0; x<portfolioRRIRates.Rows.Count ; x++)
				{
					decimal curAmmout										= Convert.ToDecimal(portfolioRRIRates.Rows[x]["Amount"]);
					sumRRI													+= curAmmout;

					// Rates paid by the tenant on a flagged property are collected per property,
					// and later subtracted from that property's rent before the ten-percent
					// allowance. They still count in sumRRI.
					if((bool)portfolioRRIRates.Rows[x]["PaidByTenant"] && (bool)portfolioRRIRates.Rows[x][COLUMN_TEN_PERCENT_WEAR_AND_TEAR])
					{
						string propertyId = portfolioRRIRates.Rows[x]["PropertyId"].ToString();
						if(properties_paid_rent_de_minimis.ContainsKey(propertyId))
						{
							decimal acumulatedVal							= Convert.ToDecimal(properties_paid_rent_de_minimis[propertyId]);
							acumulatedVal									+= curAmmout;
							properties_paid_rent_de_minimis[propertyId]		= acumulatedVal;
						}
						else
						{
							properties_paid_rent_de_minimis[propertyId] = curAmmout;
						}
					}
					// A zero row adds nothing to the sum, so it is only removed from the detail
					// section. The deletion takes effect at AcceptChanges.
					if(curAmmout == 0)
					{
						portfolioRRIRates.Rows[x].Delete();
					}
				}
				// Commits the row deletions for rates at once. Other tables are committed by the
				// final loop over the DataSet.
				portfolioRRIRates.AcceptChanges();
			}




			// get insurance
			if(REPORT_COMPLEX_STYLE)
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_COMPLEX_2;
			}
			else
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_2;
			}
			DataTable	portfolioRRIInsurance								= dbAccess.TableDataLoadFreeSQL(sqlText, "Insurance",
																			new ArrayList(new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));

			if(REPORT_COMPLEX_STYLE)
			{
				portfolioRRIInsurance		= reportHelper.ShapeOvelapingYearsData(portfolioRRIInsurance, "StartDate", "ExpiryDate", "Premium", 
					"TypeTenantRentTermId", m_currentYear);
			}
			portfolioRRIInsurance											= reportHelper.BreakDownTableRecords(portfolioRRIInsurance, "StartDate", "ExpiryDate", "Premium", "Annual", m_TaxYearStart, m_TaxYearEnd);

			if(portfolioRRIInsurance.Rows.Count > 0)
			{
				for(int x=0; x<portfolioRRIInsurance.Rows.Count ; x++)
				{
					decimal curAmmout										= Convert.ToDecimal(portfolioRRIInsurance.Rows[x]["Premium"]);
					sumRRI													+= curAmmout;

					// Zero premiums are removed from the insurance detail after they have been
					// added to sumRRI. Partial rent payments are added to the same total right
					// after this loop.
					if(curAmmout == 0)
					{
						portfolioRRIInsurance.Rows[x].Delete();
					}
				}
			}

			// Add partials
			sumRRI															+= vireRentPartial;


			// get maintenace costs
			DataTable	portfolioMaintenanceData							= dbAccess.TableDataLoadFreeSQL(SQL_REPORT_INCOME_TAX_DETAIL_GET_MAINTENANCE_3, "PropertyMaintenance",
																			new ArrayList(new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			portfolioMaintenanceData.TableName								= TABLE_NAME_MAINTENANCE;
			if(portfolioMaintenanceData.Rows.Count > 0)
			{
				for(int x=0; x<portfolioMaintenanceData.Rows.Count ; x++)
				{
					// On properties flagged for ten-percent wear and tear, maintenance of type id
					// "2" is dropped before it is summed, so it never reaches sumMaintenace or the
					// detail section.
					if(
						Convert.ToBoolean(portfolioMaintenanceData.Rows[x][COLUMN_TEN_PERCENT_WEAR_AND_TEAR])
						&&
						portfolioMaintenanceData.Rows[x]["TypePropMaintenanceId"].ToString() == "2"
						)
					{
						portfolioMaintenanceData.Rows[x].Delete();
						continue;
					}
						
					
					// Rows with an empty cost are removed rather than counted as zero.
					if(portfolioMaintenanceData.Rows[x]["PropMaintenanceCost"].ToString().Length == 0)
					{
						portfolioMaintenanceData.Rows[x].Delete();
						continue;
					}

					decimal curAmmout										= Convert.ToDecimal(portfolioMaintenanceData.Rows[x]["PropMaintenanceCost"]);
					sumMaintenace											+= curAmmout;

					if(curAmmout == 0)
					{
						portfolioMaintenanceData.Rows[x].Delete();
					}
				}
			}
						
			// get mortgage
			DataTable	portfolioMortgageInterest							= dbAccess.TableDataLoadFreeSQL(SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE_AND_LOAN_2, "MortgageAndLoan",
				new ArrayList(new object[]{"2", m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			// The SUM row always exists. A NULL sum prints as an empty string and leaves
			// sumMortage at 0. This first call passes lend type "2" and feeds sumMortage; the next
			// passes "1" and feeds sumLoan.
			if(portfolioMortgageInterest.Rows[0][0].ToString().Length != 0)
			{
				sumMortage															= Convert.ToDecimal(portfolioMortgageInterest.Rows[0][0]);
			}

			// get loan
			DataTable	portfolioLoanInterest									= dbAccess.TableDataLoadFreeSQL(SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE_AND_LOAN_2, "MortgageAndLoan",
				new ArrayList(new object[]{"1", m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			if(portfolioLoanInterest.Rows[0][0].ToString().Length != 0)
			{
				sumLoan																= Convert.ToDecimal(portfolioLoanInterest.Rows[0][0]);
			}

			// get fees
			DataTable		portfolioLegalAndProData							= dbAccess.TableDataLoadFreeSQL(SQL_REPORT_INCOME_TAX_DETAIL_LEGAL_AND_PROFESSIONAL_2, "LegalNProf",
																				new ArrayList(new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			decimal		totalFeeCost											= 0;
			if(portfolioLegalAndProData.Rows.Count > 0)
			{
				for(int x=0; x<portfolioLegalAndProData.Rows.Count ; x++)
				{
					// Fee rows with no cost are set to 0, summed into totalFeeCost, and then
					// removed from the section because their amount is zero.
					if(portfolioLegalAndProData.Rows[x]["Cost"].ToString().Length == 0)
						portfolioLegalAndProData.Rows[x]["Cost"] = 0;

					decimal curAmmout		= Convert.ToDecimal(portfolioLegalAndProData.Rows[x]["Cost"]);
					totalFeeCost											+= curAmmout;
					if(curAmmout == 0)
					{
						portfolioLegalAndProData.Rows[x].Delete();
					}
				}
			}
			
			// get travel costs
			DataTable		portfolioTravelData									= dbAccess.TableDataLoadFreeSQL(SQL_REPORT_INCOME_TAX_DETAIL_TRAVEL_2, "Travel",
																				new ArrayList(new object[]{m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			decimal		totalTravelCost											= 0;
			if(portfolioTravelData.Rows.Count > 0)
			{
				for(int x=0; x<portfolioTravelData.Rows.Count ; x++)
				{
					// Travel costs follow the same steps as fees: an empty cost becomes 0, the
					// costs are summed into totalTravelCost, and zero rows are deleted.
					if(portfolioTravelData.Rows[x]["Cost"].ToString().Length == 0)
						portfolioTravelData.Rows[x]["Cost"] = 0;
					
					decimal curAmmout									= Convert.ToDecimal(portfolioTravelData.Rows[x]["Cost"]);
					totalTravelCost										+= curAmmout;
					if(curAmmout == 0)
					{
						portfolioTravelData.Rows[x].Delete();
					}
				}
			}

			// get services/wages costs
			if(REPORT_COMPLEX_STYLE)
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_COMPLEX_2;
			}
			else
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_2;
			}
			// Expense type "1" is loaded for this section and type "2" for the other-costs section
			// below; both use the same query text.
			DataTable		portfolioExpenceServicesAndWages					= dbAccess.TableDataLoadFreeSQL(sqlText, "PropertyExpense",
				new ArrayList(new object[]{"1", m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			if(REPORT_COMPLEX_STYLE)
			{
				portfolioExpenceServicesAndWages					= reportHelper.ShapeOvelapingYearsData(portfolioExpenceServicesAndWages, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", 
					"TypeTenantRentTermId", m_currentYear);
			}
			portfolioExpenceServicesAndWages.TableName							= TABLE_NAME_SERVICES_AND_WAGES;	
			portfolioExpenceServicesAndWages									= reportHelper.BreakDownTableRecords(portfolioExpenceServicesAndWages, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual", m_TaxYearStart, m_TaxYearEnd);
			if(portfolioExpenceServicesAndWages.Rows.Count > 0)
			{
				for(int x=0; x<portfolioExpenceServicesAndWages.Rows.Count ; x++)
				{
					if(portfolioExpenceServicesAndWages.Rows[x]["PExpenseCost"].ToString().Length == 0)
						portfolioExpenceServicesAndWages.Rows[x]["PExpenseCost"] = 0;
					
					decimal curAmmout									= Convert.ToDecimal(portfolioExpenceServicesAndWages.Rows[x]["PExpenseCost"]);
					sumServicesWages									+= curAmmout;

					
					// Expenses charged to the tenant on a flagged property are collected per
					// property, like tenant-paid rates, and are later subtracted from that
					// property's rent before the allowance.
					if((bool)portfolioExpenceServicesAndWages.Rows[x]["PExpenseIsForTenant"] && (bool)portfolioExpenceServicesAndWages.Rows[x][COLUMN_TEN_PERCENT_WEAR_AND_TEAR])
					{
						string propertyId = portfolioExpenceServicesAndWages.Rows[x]["PropertyId"].ToString();
						if(properties_without_housing_stake_2.ContainsKey(propertyId))
						{
							decimal acumulatedVal							= Convert.ToDecimal(properties_without_housing_stake_2[propertyId]);
							acumulatedVal									+= curAmmout;
							properties_without_housing_stake_2[propertyId]	= acumulatedVal;
						}
						else
						{
							properties_without_housing_stake_2[propertyId] = curAmmout;
						}
					}

					if(curAmmout == 0)
					{
						portfolioExpenceServicesAndWages.Rows[x].Delete();
					}
				}
				portfolioExpenceServicesAndWages.AcceptChanges();
			}

			// get other costs
			if(REPORT_COMPLEX_STYLE)
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_COMPLEX_2;
			}
			else
			{
				sqlText = SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_2;
			}
			// Other costs go through the same shaping and breakdown as services and wages. Every
			// row is kept in the section and summed into sumOtherCosts.
			DataTable		portfolioOtherCosts									= dbAccess.TableDataLoadFreeSQL(sqlText, "PropertyExpense",
							new ArrayList(new object[]{"2", m_PortfolioID, m_TaxYearStart, m_TaxYearEnd}));
			if(REPORT_COMPLEX_STYLE)
			{
				portfolioOtherCosts					= reportHelper.ShapeOvelapingYearsData(portfolioOtherCosts, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", 
					"TypeTenantRentTermId", m_currentYear);
			}
			portfolioOtherCosts.TableName								= TABLE_NAME_OTHER_COSTS;
			portfolioOtherCosts										= reportHelper.BreakDownTableRecords(portfolioOtherCosts, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual", m_TaxYearStart, m_TaxYearEnd);
			if(portfolioOtherCosts.Rows.Count > 0)
			{
				for(int x=0; x<portfolioOtherCosts.Rows.Count ; x++)
				{
					if(portfolioOtherCosts.Rows[x]["PExpenseCost"].ToString().Length == 0)
						portfolioOtherCosts.Rows[x]["PExpenseCost"] = 0;
					
					decimal curAmmout									= Convert.ToDecimal(portfolioOtherCosts.Rows[x]["PExpenseCost"]);
					sumOtherCosts										+= curAmmout;
				}
			}

			// Stays null only if the block that builds it is skipped; the DataSet adds it only
			// when it is not null.
			DataTable wearAndTearData									= null;

			// final construction of the report table

			IDictionaryEnumerator renterOccupiedPropertyEnum = properties_without_housing_stake.GetEnumerator();
			// Walks only properties with flagged rent. Per property, rent minus tenant-paid rates
			// minus tenant-charged expenses is added when it is not negative. Example: rent 12000,
			// tenant-paid rates 1000 and expenses 500 give 10500. A property whose result is below
			// zero adds nothing, and a flagged property with no flagged rent is never visited.
			while(renterOccupiedPropertyEnum.MoveNext())
			{
				decimal totalIncome				= Convert.ToDecimal(renterOccupiedPropertyEnum.Value);
				decimal taxReportsDeminimus		= 0;
				decimal tenantRentDeminimus		= 0;
				
				if(properties_paid_rent_de_minimis.ContainsKey(renterOccupiedPropertyEnum.Key.ToString()))
					taxReportsDeminimus			= Convert.ToDecimal(properties_paid_rent_de_minimis[renterOccupiedPropertyEnum.Key.ToString()]);
				
				if(properties_without_housing_stake_2.ContainsKey(renterOccupiedPropertyEnum.Key.ToString()))
					tenantRentDeminimus			= Convert.ToDecimal(properties_without_housing_stake_2[renterOccupiedPropertyEnum.Key.ToString()]);
				
				decimal totalWearAndTear		= totalIncome - taxReportsDeminimus - tenantRentDeminimus;
				
				// Total Wear and tear wouldnt be negative
				if(totalWearAndTear >= 0)
					sumWearAndTear															+= totalWearAndTear;
			}

			// Keeps the base at zero or above before the ten-percent step.
			if(sumWearAndTear < 0)
				sumWearAndTear = 0;
			
			// negative wear and tear doesnt make any sence and should not be included in the report
			if(sumWearAndTear >= 0)
			{
				// One-row table named WearAndTear holding the allowance, so the report can show it
				// as its own section.
				wearAndTearData															= new DataTable("WearAndTear");
				wearAndTearData.Columns.Add("WearAndTear",								typeof(decimal));
				wearAndTearData.Rows.Add(wearAndTearData.NewRow());
				// The allowance is ten percent of the base, so the 10500 above becomes 1050. The
				// scaled value is both shown and subtracted from profit.
				sumWearAndTear															*= 0.1m;
				wearAndTearData.Rows[0][COLUMN_WEAR_AND_TEAR]							= sumWearAndTear;
			}
			
			// Finance charges use their own range. The years are put into the DateSerial calls
			// with String.Format (this year and the next), and only the portfolio id is passed as
			// @PARAM_1. This range does not come from m_TaxYearStart or m_TaxYearEnd.
			string	financeChargesQuery						= "select \r\n" +
				"\t\t\t\t\tsum(FinanceChargeValue) \r\n" +
				"\t\t\t\t\tfrom \r\n" +
				"\t\t\t\t\t\tFinanceCharge,\r\n" +
				"\t\t\t\t\t\tMortgageAndLoan,\r\n" +
				"\t\t\t\t\t\tPropertyDetail\r\n" +
				"\t\t\t\t\twhere\r\n" +
				"\t\t\t\t\t\tFinanceCharge.FinanceChargeMALId = MortgageAndLoan.MortgageId\r\n" +
				"\t\t\t\t\tand MortgageAndLoan.PropertyId\t\t = PropertyDetail.PropertyId\r\n" +
				"\t\t\t\t\tand PropertyDetail.PortfolioId\t\t = @PARAM_1\r\n" +
				"\t\t\t\t\tand FinanceChargeDate >=	DateSerial({0}, 4, 6)\r\n"+
				"\t\t\t\t\tand FinanceChargeDate <=	DateSerial({1}, 4, 5) ";
			DataTable	financeChargesData										= dbAccess.TableDataLoadFreeSQL(
																				String.Format(financeChargesQuery,
																				m_currentYear,
																				(m_currentYear + 1)
																				),
																				"a", 
																				new ArrayList(new object[]{m_PortfolioID})
																				);
			// A sum over no rows is DBNull, so it is replaced with 0 before the conversion.
			if(financeChargesData.Rows[0][0] == DBNull.Value)
				financeChargesData.Rows[0][0]						= 0;
			decimal			sumFinanceCharges							= Convert.ToDecimal(financeChargesData.Rows[0][0]);

			// Same filter as the sum above, but it returns the charge rows with their type,
			// ordered by date, for the FinanceCharges section.
			string			financeChargesSectionQuery					= "\r\n"+
				"select * from \r\n" +
				"\tFinanceCharge,\r\n" +
				"\tFinanceChargeType,\r\n" +
				"\tMortgageAndLoan,\r\n" +
				"\tPropertyDetail\r\n" +
				"where\r\n" +
				"\tFinanceCharge.FinanceChargeTypeId\t= FinanceChargeType.FinanceChargeTypeId\r\n" +
				"and FinanceCharge.FinanceChargeMALId\t= MortgageAndLoan.MortgageId\r\n" +
				"and MortgageAndLoan.PropertyId\t\t\t= PropertyDetail.PropertyId\r\n" +
				"and PropertyDetail.PortfolioId\t\t\t= @PARAM_1\r\n"+
				"and FinanceChargeDate >=\tDateSerial({0}, 4, 6)\r\n"+
				"and FinanceChargeDate <=\tDateSerial({1}, 4, 5)\r\n" +
				"order by \r\n" +
				"\tFinanceChargeDate";
			DataTable	financesChargesSectionData				= dbAccess.TableDataLoadFreeSQL(
				String.Format(financeChargesSectionQuery,
				m_currentYear,
				(m_currentYear + 1)
				),
				"FinanceCharges", 
				new ArrayList(new object[]{m_PortfolioID})
				);

			// Every expense group, including bad debts and finance charges, is added together. The
			// wear-and-tear allowance is kept out of this total and subtracted separately below.
			decimal	sumExpences																= sumRRI + sumMaintenace + sumMortage + sumLoan +
																							  totalFeeCost + totalTravelCost + sumServicesWages +
																							  sumOtherCosts + sumFinanceCharges + totalBadDebt;
			// Example: income 30000, expenses 8950 and allowance 1050 give 20000. A 50 percent
			// ownership makes the share 10000, and losses of 2000 from the past year leave 8000.
			decimal	PortfolioProfitAndLoss													= tenantRents - sumExpences - sumWearAndTear ;
			decimal	propertyShareAmmount													= PortfolioProfitAndLoss * (m_PercentOwnership / 100);
			propertyShareAmmount															-= m_LossesPrevYearOther;

			DataTable		taxData															= null;
			// Tax is calculated only when the portfolio profit is above zero, judged before the
			// ownership share and the past losses are applied. The share passed in can therefore
			// still be zero or negative.
			if(PortfolioProfitAndLoss > 0)
			{
				taxData																		= CalculateTaxes(m_SalariesOther, propertyShareAmmount);
			}

			// Portfolio Data
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_FINANCE_CHARGES]					= sumFinanceCharges;	
			propertyDetailData.Rows[0][COLUMN_PERSENT_OWNERSHIP]							= m_PercentOwnership;	
			propertyDetailData.Rows[0][COLUMN_PERSENT_OWNERSHIP_VALUE]						= propertyShareAmmount;	
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_MORTGAGE]							= sumMortage;	
			// The combined finance line is mortgage interest plus loan interest plus finance
			// charges. Each of the first two is also stored on its own.
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_MORTGAGE_LOAN]						= sumMortage + sumLoan + sumFinanceCharges;
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_TOTAL_EXPENCES]						= sumExpences;
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_PROFIT_AND_LOSS]					= PortfolioProfitAndLoss;
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX]					= sumMaintenace;	
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_LOAN]								= sumLoan;	
			propertyDetailData.Rows[0][COLUMN_TOTAL_SUM_RRI]								= sumRRI;
			// With a profit but no bands stored for the year, a text from resource "5118" is put
			// into no_tax_band.
			if(PortfolioProfitAndLoss > 0 && !PTMBLCommonUtilities.HasThisYearTaxBand(m_currentYear))
			{
				propertyDetailData.Rows[0]["no_tax_band"]									= PTMGUIDecorator.Instance.GetResourceDef("5118").resourceText;
			}

			// construct the joined table
			DataTable		reportDataTable												= null;
			PTMCHelpers		helper														= new PTMCHelpers();
			// The summary row and the portfolio row are joined into one table, which becomes the
			// first table of the DataSet.
			reportDataTable																= helper.Merge2Tables(propertyDetailData, portfolioData, true, true);

			// append all tables to the dataset

			taxReportData.Tables.Add(reportDataTable);
			// Detail sections follow the summary table. The tax table and the wear-and-tear table
			// are added last, and only when they exist.
			taxReportData.Tables.Add(propertyOtherIncomeData);
			taxReportData.Tables.Add(portfolioTenantRents);
			taxReportData.Tables.Add(portfolioRRIRates);
			taxReportData.Tables.Add(portfolioRRIInsurance);
			taxReportData.Tables.Add(portfolioBadDebtData);
			taxReportData.Tables.Add(portfolioMaintenanceData);
			taxReportData.Tables.Add(partialRentsData);

			taxReportData.Tables.Add(portfolioLegalAndProData);
			taxReportData.Tables.Add(portfolioTravelData);
			taxReportData.Tables.Add(portfolioExpenceServicesAndWages);
			taxReportData.Tables.Add(portfolioOtherCosts);
	
			taxReportData.Tables.Add(financesChargesSectionData);

			if(taxData != null)
				taxReportData.Tables.Add(taxData);			
			if(wearAndTearData != null)
				taxReportData.Tables.Add(wearAndTearData);			

			// descriptions customizations for complex calculation


			PTMCSession			currSession												= PTMCSession.SessionInstance;
			PTMGUIDecorator		ptmgui													= PTMGUIDecorator.Instance;
			// These calls write captions into the shared decorator instance. Caption 0044_ is
			// built from 0053_ with "#1" replaced by "start year - end year", and 0045_ is the
			// ownership percentage, a "%" sign, then the text of 0052_.
			ptmgui.SetResourceDefReport("0044_", ptmgui.GetResourceDefReport("0053_").Replace("#1", m_TaxYearStart.Year + " - " + m_TaxYearEnd.Year));
			ptmgui.SetResourceDefReport("0045_", m_PercentOwnership.ToString() + "%" + ptmgui.GetResourceDefReport("0052_")); 

			// X0048_ is blanked when a tax table was produced and otherwise copies 0048_, so that
			// caption appears only when no tax table exists.
			if(taxData != null)
				ptmgui.SetResourceDefReport("X0048_", "");
			else
				ptmgui.SetResourceDefReport("X0048_", ptmgui.GetResourceDefReport("0048_"));


			// Commits every pending change in each table, so rows marked with Delete above leave
			// the returned DataSet.
			for(int x=0; x<taxReportData.Tables.Count; x++)
			{
				taxReportData.Tables[x].AcceptChanges();
			}
			
			return taxReportData;
		}
		
		
		
		/// <summary>
		/// Loads the bands for the window's start year and spreads profit across them, stacked on
		/// top of salary, which fills the lower bands first. Returns null when no bands exist.
		/// Otherwise each band row gets TaxAmmount (the slice of profit taxed in it) and TaxPayment
		/// (that slice times vPercent/100). Example: salary 10000, profit 20000, bands 0-12000 at
		/// 20% and 12000 up at 40%. The first band taxes 2000 for 400, the second taxes 18000 for
		/// 7200.
		/// </summary>
		private DataTable CalculateTaxes(decimal salary, decimal profit)
		{
			PTMDBAccess			db					= new PTMDBAccess();
			DataTable			taxData				= db.TableDataLoadFreeSQL(SQL_REPORT_INCOME_TAX_DETAIL_TAX_BANDS_2, "IncomeTax",
																			new ArrayList(new object[]{m_TaxYearStart.Year}));
			
			// Returning null makes ProcessReport leave the tax table out and show the X0048_
			// caption.
			if(taxData.Rows.Count == 0)
				return null;

			decimal				currProfit			= profit;
			decimal				lastAmmout			= 0;

			taxData.Columns.Add(COLUMN_TAX_AMMOUNT, typeof(decimal));
			taxData.Columns.Add(COLUMN_TAX_PAYMENT, typeof(decimal));

			// A negative salary is treated as zero. Subtracting a negative salary from the
			// decimal.MaxValue band end below would overflow and throw.
			if(salary < 0)
				salary = 0;

			for(int x=0 ; x<taxData.Rows.Count ; x++)
			{
				taxData.Rows[x][COLUMN_TAX_AMMOUNT]		= 0;
				taxData.Rows[x][COLUMN_TAX_PAYMENT]		= 0;

				// Once profit is used up, the remaining bands keep the zeros set above.
				if(currProfit <= 0)
				{
					continue;
				}

				// A band with an empty endR is open-ended and is capped at decimal.MaxValue. The
				// cap is also written back into the row.
				if(taxData.Rows[x]["endR"].ToString().Length == 0)
					taxData.Rows[x]["endR"]		= decimal.MaxValue;

				decimal start					= Convert.ToDecimal(taxData.Rows[x]["startR"]);
				decimal end						= Convert.ToDecimal(taxData.Rows[x]["endR"]);
				decimal percent					= Convert.ToDecimal(taxData.Rows[x]["vPercent"]);

				
				// Band limits are moved down by salary, so they measure room left for profit. In
				// the example, band one becomes -10000 to 2000.
				start							-= salary;
				end								-= salary;

				// The salary already covers this whole band. The band is skipped and lastAmmout is
				// not moved.
				if(end < 0)
					continue;

				// The start terms cancel, so price is end minus lastAmmout, the shifted room
				// between the previous band's end and this one's. In the example this gives 2000
				// for band one.
				decimal price					= end - start + (start - lastAmmout);
				decimal takenAway				= 0;
				
				// When the room exceeds the profit left, all remaining profit is taxed here, as
				// with the 18000 in the open top band of the example.
				if(price > currProfit)
					takenAway					= currProfit;
				else
					takenAway					= price - currProfit ;

				// When the band is no larger than the profit left, price - currProfit comes out zero
				// or negative, so this reset makes the whole band width the taxed amount. Example:
				// price 5000 and currProfit 8000 give -3000, which is replaced by 5000.
				if(takenAway <= 0)
					takenAway					= price;

				currProfit						-= takenAway;

				decimal ammout					= takenAway * (percent / 100);
				
				// Both values are written even for slices at zero percent, so every reached band
				// shows its slice.
				taxData.Rows[x][COLUMN_TAX_AMMOUNT] = takenAway;
				taxData.Rows[x][COLUMN_TAX_PAYMENT] = ammout;
				
				// Marks where this band ended, so the next band's price is measured from here.
				lastAmmout						= end;
			}

			return taxData;
		}
	}
}

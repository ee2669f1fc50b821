/*
 * Builds the data set for a portfolio-wide income tax summary covering one tax year. The
 * ReportParameter setter has to run first, because it stores the portfolio id, the other salaries,
 * the prior-year losses, the ownership percentage and the year, and derives the tax-year bounds
 * from the session. ProcessReport then runs a series of portfolio-filtered queries for rent, other
 * income, rates, insurance, deposits, maintenance, loan interest, fees, travel, expenses and
 * finance charges. It adds each into its own running total, then derives a ten percent
 * wear-and-tear allowance, the total expenses, the profit and loss, and the owner's share.
 * CalculateTaxes spreads that share over the year's tax bands. Every total is written into the
 * first row of the PropertyDetail table, which is merged with address and portfolio columns and
 * returned together with the tax band table when one is produced.
 */
using System ;
using System.Data ;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB ;
using AlteRix.PTMUtils.PTMUtilsCommon ;
using System.Collections;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Besides the parameter fields below, it keeps no state between calls. ProcessReport opens its
	/// own PTMDBAccess and rebuilds every table on each run, and CalculateTaxes reads the same
	/// fields.
	/// </summary>
	public class ALVORIAReportIncomeTaxSummaryPortfolio : PTMReportBase
	{
		/// <summary>
		/// Names of the extra columns that ProcessReport adds to the PropertyDetail table and fills
		/// in its first row. COLUMN_TAX_AMMOUNT and COLUMN_TAX_PAYMENT are the exception: they are
		/// added to the tax band table in CalculateTaxes instead.
		/// </summary>
		private const string COLUMN_TAX_YEAR_START						= "TaxYearStart";
		private const string COLUMN_TAX_YEAR_END						= "TaxYearEnd";
		private const string COLUMN_TAX_AMMOUNT							= "TaxAmmount";
		private const string COLUMN_TAX_PAYMENT							= "TaxPayment";
		private const string COLUMN_OTHER_SALARIES						= "OtherSalaries";
		private const string COLUMN_LOSSES_FROM_PAST_YEAR				= "LossesFromPastYear";
		private const string COLUMN_TOTAL_SUM_RRI						= "TotalSumRRI";
		private const string COLUMN_TOTAL_SUM_PROP_OTHER_INCOME			= "TotalSumPropOtherIncome";
		private const string COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX			= "TotalSumMaintRepairFix";
		private const string COLUMN_TOTAL_SUM_MORTGAGE_LOAN				= "TotalSumMortgageAndLoan";
		private const string COLUMN_TOTAL_SUM_FINANCE_CHARGES			= "TotalSumFinanceCharges";
		private const string COLUMN_TOTAL_SUM_TOTAL_EXPENCES			= "TotalSumTotalExpences";
		private const string COLUMN_TOTAL_SUM_PROFIT_AND_LOSS			= "TotalSumTotalProfitAndLoss";
		private const string COLUMN_TOTAL_SUM_INCOME_BY_TENANT			= "TotalSumIncomeFromTenants";
		private const string COLUMN_TOTAL_SUM_LEGAL_AND_PROF			= "TotalSumLegalAndProffesional";
		private const string COLUMN_TOTAL_SUM_SERVICE_WAGE_TRAVEL		= "TotalSumServiceWageTravel";
		private const string COLUMN_TOTAL_SUM_OTHER_COST				= "TotalSumOtherCost";
		private const string COLUMN_TOTAL_SUM_TEN_PERCENT_WEAR_TEAR		= "TotalSumTenPercWearAndTear";
		private const string COLUMN_TOTAL_SUM_BAD_DEBTS					= "TotalSumBadDebts";
		private const string COLUMN_PERSENT_OWNERSHIP					= "PersentOwnership";
		private const string COLUMN_PERSENT_OWNERSHIP_VALUE				= "PersentOwnershipValue";
		/// <summary>
		/// Passed as the portfolio parameter of every portfolio query, and also used as the
		/// PropertyId key when PropertyDetail is loaded.
		/// </summary>
		private string		m_PortfolioId								= "";
		/// <summary>
		/// These start as DateTime.Now only until ReportParameter replaces them with the tax-year
		/// bounds; every date-filtered query receives this pair.
		/// </summary>
		private DateTime	m_TaxYearStart								= DateTime.Now;
		private DateTime	m_TaxYearEnd								= DateTime.Now;
		/// <summary>
		/// Year in which the tax year starts. ShapeTenantData, ShapeOvelapingYearsData, the finance
		/// charge query and the tax band check take it directly.
		/// </summary>
		private int							m_currentYear;
		/// <summary>
		/// Income from salaries outside the portfolio. CalculateTaxes lets it fill the lowest tax
		/// bands before any profit is taxed, and counts a negative value as zero.
		/// </summary>
		private decimal						m_SalariesOther;
		/// <summary>
		/// Losses carried from the previous year. They are subtracted from the owner's share of
		/// profit before tax and are also copied into the output row.
		/// </summary>
		private decimal						m_LossesPrevYearOther;
		/// <summary>
		/// Ownership given as a percentage, e.g. 50 for half; the profit and loss is multiplied by
		/// this value divided by 100.
		/// </summary>
		private decimal						m_PercentOwnership;

		#region Query
		/// <summary>
		/// Travel costs for every property in the portfolio whose DatePaid falls inside the tax
		/// year, with both ends inclusive. They are summed into the service, wage and travel total.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_TRAVEL_1 = @"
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
		/// Tax bands for one year in ascending startR order. CalculateTaxes depends on this order,
		/// because it measures each band's room from the end of the band before it.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_TAX_BANDS_1 = @"
	select * from IncomeTax where TaxYear = @PARAM_1 order by startR
	";

		/// <summary>
		/// Deposit payments dated inside the tax year for the portfolio's properties. Their sum is
		/// later added to the RRI total.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_RRI_PAYMENT_1 =  @"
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
		/// Legal and professional fees paid inside the tax year for any property of the portfolio.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_LEGAL_AND_PROFESSIONAL_1 = @"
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
		/// Scheduled rent rows only (TenantRentAdHoc false) that are owed inside the tax year. Each
		/// row carries the tenant's full name, the tenancy's payment term and the property's
		/// wear-and-tear flag, ordered by tenancy and then by due date. This plain-style query is
		/// used when REPORT_COMPLEX_STYLE is off.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_1 = @"
	select
		TenantRent.AmountPaid,
		TenantRent.AmountOwed,
		TenantRent.DatePaid,
		TenantRent.DateOwed,
		TenantRent.DateOwedEnd,
		(select Tenant.FName + ' ' + Tenant.LName from Tenant where TenantRent.TenantId = Tenant.TenantId) as TenantFullName,
		TenantHistory.TenantPaymentTermId as TenantPaymentTermId,
		TenantRent.AmountPaid as TotalAmmount,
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
		/// Complex-style variant that filters by calendar year instead of exact date, from the year
		/// before the tax-year start year through the end year. Rent periods that straddle the
		/// tax-year bounds are therefore fetched for ShapeTenantData, and tenancy dates, the
		/// bad-debt flag and the rent id are added.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_COMPLEX_1 = @"
	select
		TenantRent.AmountPaid,
		TenantRent.AmountOwed,
		TenantRent.DatePaid,
		TenantRent.DateOwed,
		TenantRent.DateOwedEnd,
		(select Tenant.FName + ' ' + Tenant.LName from Tenant where TenantRent.TenantId = Tenant.TenantId) as TenantFullName,
		TenantHistory.TenantPaymentTermId as TenantPaymentTermId,
		TenantRent.AmountPaid as TotalAmmount,
		TenPercentWearAndTear,
		PropertyDetail.PropertyId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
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
	and YEAR(TenantRent.DateOwed)		>=	(YEAR( @PARAM_2 ) -1 )
	and YEAR(TenantRent.DateOwed)		<=	YEAR( @PARAM_3 )
	order by
		TenantRent.TenancyId,
		TenantRent.DateOwed
	";

		private const string SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_1 = @"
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
		/// Complex variant of the expense query, doing the overlap test by calendar year. It also
		/// derives a TypeTenantRentTermId of '4' or '7' from PExpenseAnnual, which is the term
		/// column handed to ShapeOvelapingYearsData.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_COMPLEX_1 = @"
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
		PropertyExpense.PExpenseTypeId	=	TypePropertyExpense.TypePropertyExpenseId
	and PExpenseTypeId					=	@PARAM_1
	and	PExpensePropertyId				=	PropertyDetail.PropertyId
	and	PropertyDetail.PortfolioId		=	@PARAM_2
	and YEAR(PExpenseEndDate)			>=	YEAR( @PARAM_3 )
	and YEAR(PExpenseStartDate)			<=	YEAR( @PARAM_4 )
	";

		/// <summary>
		/// Maintenance paid inside the tax year whose cost type is '2', '4' or unset, with the
		/// maintenance type id and the property's wear-and-tear flag. ProcessReport drops some of
		/// these rows again before summing.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_GET_MAINTENANCE_9 = @"
	select
		PropertyMaintenance.*,
		TypePropMaintenanceID,
		TenPercentWearAndTear
	from
		PropertyMaintenance,
		PropertyDetail,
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
	and PropMaintenancePropertyID	=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=	@PARAM_1
	and PropMaintenanceDatePaid		>=	@PARAM_2
	and PropMaintenanceDatePaid		<=	@PARAM_3
order by
	TypePropMaintenanceName DESC
	";

		/// <summary>
		/// Insurance policies whose StartDate-to-ExpiryDate period overlaps the tax year, with the
		/// insurance type's description.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_1 = @"
	select
		Insurance.*,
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
	";

		/// <summary>
		/// Complex variant of the insurance query: the overlap test uses calendar years, and a '4'
		/// or '7' term id is taken from the Annual flag.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_COMPLEX_1 = @"
	select
		Insurance.*,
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
	";

		/// <summary>
		/// Rates whose DateStart-to-DateEnd period overlaps the tax year. The query carries
		/// PaidByTenant and the property's wear-and-tear flag, which the allowance calculation
		/// needs.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_1 = @"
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

		/// <summary>
		/// Complex variant of the rates query: the overlap test uses calendar years, and a '4' or
		/// '7' term id is taken from Rate.Annual.
		/// </summary>
		private const string SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_COMPLEX_1 = @"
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
		IIF(Rate.Annual, '4','7') as TypeTenantRentTermId,
		TenPercentWearAndTear
	from
		Rate,
		RateType,
		PropertyDetail
	where
		Rate.PropertyId				=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=	@PARAM_1
	and Rate.RateTypeId				=	RateType.RateTypeId
	and YEAR(Rate.DateEnd)			>=	YEAR(@PARAM_2)
	and YEAR(Rate.DateStart)		<=	YEAR(@PARAM_3)
	order by
		Rate.DateStart
	";

		private const string SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE_AND_LOAN_1 = @"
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
		/// Other property income whose period overlaps the tax year by calendar year, with the
		/// contact's name looked up per row and ordered by period start.
		/// </summary>
		private const string SQL_PROPERTY_OTHER_INCOME_24 = @"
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


		private const string SQL_REPORT_INCOME_TAX_DETAIL_BAD_DEBTS_TS = @"
	select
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
		IIF(SumAdHocOwed IS NOT NULL, SumAdHocOwed, ammount3)						as ammount,
		*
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

		#endregion

		/// <summary>
		/// Gets and sets the Passed parameter for the report
		/// </summary>
		public override object ReportParameter
		{
			// Expects an ArrayList holding, in order: the portfolio id, other salaries,
			// previous-year losses, the ownership percent and the year. The three amounts are
			// unboxed with direct casts, so each must be a boxed decimal. The year may be any
			// value whose text parses as an int.
			set
			{
				ArrayList	labelValueInfos	=	value  as ArrayList	;
				m_PortfolioId				=	labelValueInfos[0].ToString();
				m_SalariesOther				=	(decimal)labelValueInfos[1];
				m_LossesPrevYearOther		=	(decimal)labelValueInfos[2];
				m_PercentOwnership			=	(decimal)labelValueInfos[3];
				m_currentYear				=	int.Parse(labelValueInfos[4].ToString());
				PTMCSession	session			=	PTMCSession.SessionInstance;
				// Month and day come from the session's current tax year, and the year comes from
				// the parameter. With year Y, the range runs from the session's start day in Y to
				// its end day in Y + 1.
				m_TaxYearStart				=	new DateTime(m_currentYear, session.CurrentTaxYearDateStart.Month, session.CurrentTaxYearDateStart.Day);
				m_TaxYearEnd				=	new DateTime(m_currentYear + 1, session.CurrentTaxYearDateEnd.Month, session.CurrentTaxYearDateEnd.Day);
			}
		}

		/// <summary>
		/// Executed the report and returns a data set with all the inforamtion that is needed to print
		/// </summary>
		/// <returns>A data set with all the inforamtion that is needed to print the report</returns>
		public override DataSet ProcessReport()
		{
			// Per-property sums keyed by PropertyId text, used only for the wear-and-tear
			// allowance. They hold the rent owed, the rates paid by the tenant and the expenses
			// for the tenant, each counted only for properties flagged TenPercentWearAndTear.
			Hashtable propWearAndTearRriValue			=	new Hashtable();
			Hashtable propWearAndTearRriValuePaidByLand	=	new Hashtable();
			Hashtable propWearAndTearExpValue			=	new Hashtable();

			// Running totals; each section below fills one or more of them, and the totals section
			// near the end combines them.
			decimal		totalSumBadDebts				=	0;
			decimal		totalSumRent					=	0;
			decimal		totalSumOwed					=	0;
			decimal		totalSumRRI						=	0;
			decimal		totalSumMaintRepairFix			=	0;
			decimal		totalSumMortgageAndLoan			=	0;
			decimal		totalSumFinanceCarges			=	0;
			decimal		totalSumLegalAndProf			=	0;
			decimal		totalSumTravel					=	0;
			decimal		totalSumOtherIncomePerProperty	=	0;
			decimal		totalSumTenPercWearAndTear		=	0;
			decimal		totalSumPropertyExpenses		=	0;
			decimal		totalSumTotalExpences			=	0;
			decimal		totalSumTotalProfitAndLoss		=	0;
			decimal		totalDistributableProfitAndLoss	=	0;

			DataSet		dataSet							=	new DataSet();
			PTMDBAccess	dbAccess						=	new PTMDBAccess();
			PTMReportHelper reportHelper				=	new PTMReportHelper();

//==============================================================================================
			// Table Portfolio
			DataTable	tablePortfolio					=	dbAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", m_PortfolioId), false);
//==============================================================================================
			// Table PropertyDetail
			DataTable	tablePropertyDetail				=	dbAccess.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", m_PortfolioId), true);
			
			// No property has the portfolio's id, so this is the empty row added for the portfolio
			// totals. An empty GroundRent is set to zero so the report layout does not get a null.
			if (tablePropertyDetail.Rows[0]["GroundRent"].ToString().Length == 0)
			{
				tablePropertyDetail.Rows[0]["GroundRent"] = 0;
			}

			// Address of that same first row; it is merged into the output row at the end.
			DataTable	tableAddress					=	dbAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId",  tablePropertyDetail.Rows[0]["AddressId"]), true);
//==============================================================================================
			DataTable tablePropDetailPayments			=	dbAccess.TableDataLoadFreeSQL(
				SQL_REPORT_INCOME_TAX_DETAIL_RRI_PAYMENT_1,
				"PropertyDetailPayment",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});

			// Calc the sum of the deposits
			if (tablePropDetailPayments.Rows.Count != 0)
			{
				decimal PDPAmmount			= 0;

				// A null deposit amount is written back as 0 in the table before it is read. The
				// sum goes into totalSumOtherIncomePerProperty, which ends up inside totalSumRRI
				// rather than in income.
				for (int i = 0; i < tablePropDetailPayments.Rows.Count; i++)
				{
					if (tablePropDetailPayments.Rows[i]["PDPAmmount"] == System.DBNull.Value)
					{
						tablePropDetailPayments.Rows[i]["PDPAmmount"]  = 0;
					}
					PDPAmmount = Convert.ToDecimal(tablePropDetailPayments.Rows[i]["PDPAmmount"]);

					totalSumOtherIncomePerProperty	+= PDPAmmount;
				}
			}
//==============================================================================================
			// Add additional collumns for later calculations
			tablePropertyDetail.Columns.Add(COLUMN_TAX_YEAR_START,					typeof(DateTime));
			// The new columns start out null in row 0. Each of them except no_tax_band is given a
			// value before ProcessReport returns.
			tablePropertyDetail.Columns.Add(COLUMN_TAX_YEAR_END,					typeof(DateTime));
			tablePropertyDetail.Columns.Add(COLUMN_LOSSES_FROM_PAST_YEAR,			typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_OTHER_SALARIES,					typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_RRI,					typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX,		typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_MORTGAGE_LOAN,			typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_FINANCE_CHARGES,		typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_TOTAL_EXPENCES,		typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_PROFIT_AND_LOSS,		typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_INCOME_BY_TENANT,		typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_OTHER_COST,			typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_LEGAL_AND_PROF,		typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_SERVICE_WAGE_TRAVEL,	typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_TEN_PERCENT_WEAR_TEAR,	typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_PROP_OTHER_INCOME,		typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_BAD_DEBTS,				typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_PERSENT_OWNERSHIP,				typeof(decimal));
			tablePropertyDetail.Columns.Add(COLUMN_PERSENT_OWNERSHIP_VALUE,			typeof(decimal));
			tablePropertyDetail.Columns.Add("no_tax_band",							typeof(string));
			
			// Only row 0 receives values; every total in the report is stored on that one row.
			tablePropertyDetail.Rows[0][COLUMN_TAX_YEAR_START]					=	m_TaxYearStart;
			tablePropertyDetail.Rows[0][COLUMN_TAX_YEAR_END]					=	m_TaxYearEnd;
			tablePropertyDetail.Rows[0][COLUMN_LOSSES_FROM_PAST_YEAR]			=	m_LossesPrevYearOther;
			tablePropertyDetail.Rows[0][COLUMN_OTHER_SALARIES]					=	m_SalariesOther;

//==============================================================================================
			// Get Tenant Rents
			string	SQL_TO_USE	=	"";
			// REPORT_COMPLEX_STYLE selects the calendar-year query followed by a reshaping step,
			// while the plain style queries by exact tax-year dates. The same switch recurs for
			// rates, insurance and both expense loads.
			if (REPORT_COMPLEX_STYLE)
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_COMPLEX_1;
			}
			else
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_GET_TENANT_RENTS_1;
			}
			DataTable	tableTenantRents				=	dbAccess.TableDataLoadFreeSQL(
				SQL_TO_USE,
				"TenantRent",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (REPORT_COMPLEX_STYLE)
			{
				// ShapeTenantData receives the date, amount and term column names, the tax-year
				// bounds and the year; the rows it returns are the ones summed below.
				tableTenantRents				=	reportHelper.ShapeTenantData(tableTenantRents, "DateOwed", "AmountOwed","TenantPaymentTermId", m_TaxYearStart, m_TaxYearEnd, m_currentYear);
			}
			if (tableTenantRents.Rows.Count != 0)
			{
				string	propId				= "";
				for (int i = 0; i < tableTenantRents.Rows.Count; i++)
				{
					// Rent income is counted as AmountOwed rather than AmountPaid.
					// Convert.ToDecimal throws on a DBNull amount, and so does the (bool) cast
					// below on a DBNull flag.
					decimal	ammountOwed			= Convert.ToDecimal(tableTenantRents.Rows[i]["AmountOwed"]);
					totalSumOwed				+= ammountOwed;

					// Rent owed on flagged properties accumulates per property in
					// propWearAndTearRriValue, which forms the base of the wear-and-tear
					// allowance.
					if ((bool)tableTenantRents.Rows[i]["TenPercentWearAndTear"])
					{
						propId					= tableTenantRents.Rows[i]["PropertyId"].ToString();
							if (propWearAndTearRriValue.ContainsKey(propId))
							{
								decimal	val			= Convert.ToDecimal(propWearAndTearRriValue[propId]);
								val					+= ammountOwed;
								propWearAndTearRriValue[propId]	= val;
							}
							else
							{
								propWearAndTearRriValue[propId]	= ammountOwed;
							}
					}
				}
			}
			//==============================================================================================
			DataTable	tableBadDebts					=	reportHelper.DoCalculateBadDebts(tableTenantRents, m_TaxYearStart, m_TaxYearEnd);
			// Bad debts are derived from the rent rows already loaded, so this step has to follow
			// the tenant-rent section. DBNull prints as an empty string, which is why an empty
			// ammount is replaced by 0 before Convert.ToDecimal reads it.
			if (tableBadDebts.Rows.Count != 0)
			{
				for (int i = 0; i < tableBadDebts.Rows.Count; i++)
				{
					if (tableBadDebts.Rows[i]["ammount"].ToString().Length == 0)
					{
						tableBadDebts.Rows[i]["ammount"]	=	0;
					}
					decimal	ammount						= Convert.ToDecimal(tableBadDebts.Rows[i]["ammount"]);
					totalSumBadDebts					+= ammount;
				}
			}
//==============================================================================================
			// Get Property Other Income
			DataTable		tablePropertyOtherIncome			=	dbAccess.TableDataLoadFreeSQL(
				SQL_PROPERTY_OTHER_INCOME_24,
				"PropertyIncome",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			// BreakDownPaymentPerTaxYearPerLine receives the period and amount columns and the
			// tax-year bounds. Rows it returns with a null amount are skipped, and the rest go
			// into totalSumRent, which counts as income next to the rent owed.
			tablePropertyOtherIncome					=	reportHelper.BreakDownPaymentPerTaxYearPerLine(tablePropertyOtherIncome, "PropertyIncomeDateStart", "PropertyIncomeDateEnd", "PropertyIncomeAmmount", m_TaxYearStart ,m_TaxYearEnd) ;
			if (tablePropertyOtherIncome.Rows.Count != 0)
			{
				for (int i = 0; i < tablePropertyOtherIncome.Rows.Count; i++)
				{
					if (tablePropertyOtherIncome.Rows[i]["PropertyIncomeAmmount"] != System.DBNull.Value)
					{
						totalSumRent			+= Convert.ToDecimal( tablePropertyOtherIncome.Rows[i]["PropertyIncomeAmmount"]);
					}
				}
			}
//==============================================================================================
			// Get Property RRI
			if (REPORT_COMPLEX_STYLE)
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_COMPLEX_1;
			}
			else
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_RATES_1;
			}
			DataTable	tableRRI						=	dbAccess.TableDataLoadFreeSQL(
				SQL_TO_USE,
				"Rate",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (REPORT_COMPLEX_STYLE)
			{
				// In complex style the rows pass through ShapeOvelapingYearsData with the '4'/'7'
				// term column first. In both styles BreakDownTableRecords then gets the period,
				// amount and Annual columns and the tax-year bounds, and its rows are what gets
				// summed.
				tableRRI	=	reportHelper.ShapeOvelapingYearsData(tableRRI, "DateStart", "DateEnd", "Amount", "TypeTenantRentTermId", m_currentYear);
			}
			tableRRI										= reportHelper.BreakDownTableRecords(tableRRI, "DateStart", "DateEnd", "Amount", "Annual", m_TaxYearStart ,m_TaxYearEnd) ;
			if (tableRRI.Rows.Count != 0)
			{
				string	propId				= "";
				for (int i = 0; i < tableRRI.Rows.Count; i++)
				{
					// Every rate amount counts toward totalSumRRI. Only rates that are both paid
					// by the tenant and on a flagged property are also kept per property, to be
					// taken off that property's rent in the allowance.
					decimal		ammount							= Convert.ToDecimal(tableRRI.Rows[i]["Amount"]); 
					totalSumRRI									+= ammount;
					
					propId										= tableRRI.Rows[i]["PropertyId"].ToString();
						if ((bool)tableRRI.Rows[i]["PaidByTenant"] && (bool)tableRRI.Rows[i]["TenPercentWearAndTear"])
						{
							if (propWearAndTearRriValuePaidByLand.ContainsKey(propId))
							{
								decimal	val				= Convert.ToDecimal(propWearAndTearRriValuePaidByLand[propId]);
								val						+= ammount;
								propWearAndTearRriValuePaidByLand[propId]	= val;
							}
							else
							{
								propWearAndTearRriValuePaidByLand[propId]	= ammount;
							}
						
						}
					// A zero-amount row is deleted only after it has been read, and AcceptChanges
					// after the loop commits the deletions.
					if (ammount == 0)
					{
						tableRRI.Rows[i].Delete();
					}
				}
				tableRRI.AcceptChanges();
			}
//==============================================================================================
			if (REPORT_COMPLEX_STYLE)
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_COMPLEX_1;
			}
			else
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_GET_RRI_INSURANCE_1;
			}
			DataTable	tableInsuranceRRi				=	dbAccess.TableDataLoadFreeSQL(
				SQL_TO_USE,
				"Insurance",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (REPORT_COMPLEX_STYLE)
			{
				tableInsuranceRRi	=	reportHelper.ShapeOvelapingYearsData(tableInsuranceRRi, "StartDate", "ExpiryDate", "Premium", "TypeTenantRentTermId", m_currentYear);
			}
			// Insurance goes through the same shaping and breakdown as rates, using StartDate,
			// ExpiryDate, Premium and Annual. Premium is unboxed with a direct cast, so it must
			// arrive as a non-null decimal.
			tableInsuranceRRi								= reportHelper.BreakDownTableRecords(tableInsuranceRRi, "StartDate", "ExpiryDate", "Premium", "Annual", m_TaxYearStart ,m_TaxYearEnd) ;
			if (tableInsuranceRRi.Rows.Count != 0)
			{
				for (int i = 0; i < tableInsuranceRRi.Rows.Count; i++)
				{
					totalSumRRI						+= (decimal)tableInsuranceRRi.Rows[i]["Premium"]; 
				}
				
			}
			// The deposits summed at the start join the RRI total here, after the rates and
			// insurance.
			totalSumRRI										+= totalSumOtherIncomePerProperty;
//==============================================================================================
			// Get Maintenance
			DataTable	tableMaintenance				=	dbAccess.TableDataLoadFreeSQL(
				SQL_REPORT_INCOME_TAX_DETAIL_GET_MAINTENANCE_9,
				"PropertyMaintenance",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (tableMaintenance.Rows.Count != 0)
			{
				for (int i = 0; i < tableMaintenance.Rows.Count; i++)
				{
					// Skip Capital Ammounts Paid in the same year as in Wear and Tear column
					if (	Convert.ToBoolean(tableMaintenance.Rows[i]["TenPercentWearAndTear"]) && 
							tableMaintenance.Rows[i]["TypePropMaintenanceId"].ToString() == "2")
					{
						tableMaintenance.Rows[i].Delete();
						continue;
					}

					// An empty cost becomes 0 in the table before it is added, so
					// Convert.ToDecimal does not see DBNull for this column.
					if (tableMaintenance.Rows[i]["PropMaintenanceCost"].ToString().Length == 0)
					{
						tableMaintenance.Rows[i]["PropMaintenanceCost"] = 0;
					}
					totalSumMaintRepairFix						+= Convert.ToDecimal(tableMaintenance.Rows[i]["PropMaintenanceCost"]);
				}
			}
//==============================================================================================
			DataTable	tableMortgageAndLoan1	=	dbAccess.TableDataLoadFreeSQL(
				SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE_AND_LOAN_1,
				"MortgageAndLoan",
				new ArrayList() 
				{ 
					"2",
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (tableMortgageAndLoan1.Rows[0][0].ToString().Length != 0)
			{
				totalSumMortgageAndLoan							+= Convert.ToDecimal(tableMortgageAndLoan1.Rows[0][0]);

			}

			DataTable	tableMortgageAndLoan2		=	dbAccess.TableDataLoadFreeSQL(
				SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE_AND_LOAN_1,
				"MortgageAndLoan",
				new ArrayList() 
				{ 
					"1",
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (tableMortgageAndLoan2.Rows[0][0].ToString().Length != 0)
			{
				totalSumMortgageAndLoan							+= Convert.ToDecimal(tableMortgageAndLoan2.Rows[0][0]);
			}
//==============================================================================================
			// Get Legal And Professional Fees
			DataTable	tableLegalAndProf				=	dbAccess.TableDataLoadFreeSQL(
				SQL_REPORT_INCOME_TAX_DETAIL_LEGAL_AND_PROFESSIONAL_1,
				"LegalNProf",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (tableLegalAndProf.Rows.Count != 0)
			{
				for (int i = 0; i < tableLegalAndProf.Rows.Count; i++)
				{
					// An empty cost is set to 0 first; the value is then unboxed with a direct
					// (decimal) cast.
					if (tableLegalAndProf.Rows[i]["Cost"].ToString().Length == 0)
					{
						tableLegalAndProf.Rows[i]["Cost"] = 0;
					}
					totalSumLegalAndProf					+= (decimal)tableLegalAndProf.Rows[i]["Cost"];
				}
			}
//==============================================================================================
			// Get Travel
			DataTable	tableTravel						=	dbAccess.TableDataLoadFreeSQL(
				SQL_REPORT_INCOME_TAX_DETAIL_TRAVEL_1,
				"Travel",
				new ArrayList() 
				{ 
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (tableTravel.Rows.Count != 0)
			{
				for (int i = 0; i < tableTravel.Rows.Count; i++)
				{
					// Travel costs are handled the same way as the legal fees and summed into
					// totalSumTravel.
					if (tableTravel.Rows[i]["Cost"].ToString().Length == 0)
					{
						tableTravel.Rows[i]["Cost"] = 0;
					}
					totalSumTravel							+= (decimal)tableTravel.Rows[i]["Cost"];
				}
			}
//==============================================================================================
			// Get Expences
			if (REPORT_COMPLEX_STYLE)
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_COMPLEX_1;
			}
			else
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_1;
			}
			// Expense type '1' is loaded with the parameters type, portfolio, start and end, which
			// matches the query's @PARAM order.
			DataTable	tableExpences						=	dbAccess.TableDataLoadFreeSQL(
				SQL_TO_USE,
				"PropertyExpense",
				new ArrayList() 
				{ 
					"1",
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (REPORT_COMPLEX_STYLE)
			{
				tableExpences						=	reportHelper.ShapeOvelapingYearsData(tableExpences, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "TypeTenantRentTermId", m_currentYear);
			}
			tableExpences										= reportHelper.BreakDownTableRecords(tableExpences, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual", m_TaxYearStart ,m_TaxYearEnd) ;
			if (tableExpences.Rows.Count != 0)
			{
				string		propId							= "";
				for (int i = 0; i < tableExpences.Rows.Count; i++)
				{
					if (tableExpences.Rows[i]["PExpenseCost"].ToString().Length == 0)
					{
						tableExpences.Rows[i]["PExpenseCost"] = 0;
					}
					decimal ammount								= Convert.ToDecimal(tableExpences.Rows[i]["PExpenseCost"]);
					// Type 1 expense costs are added to totalSumTravel, so they appear under the
					// service, wage and travel column rather than under other cost.
					totalSumTravel								+= ammount;

					// Costs for the tenant on flagged properties are kept per property, to reduce
					// that property's wear-and-tear base.
					if ((bool)tableExpences.Rows[i]["PExpenseIsForTenant"] && (bool)tableExpences.Rows[i]["TenPercentWearAndTear"])
					{
						propId							= tableExpences.Rows[i]["PropertyId"].ToString();
						if (propWearAndTearExpValue.ContainsKey(propId))
						{
							decimal	val					= Convert.ToDecimal(propWearAndTearExpValue[propId]);
							val							+= ammount;
							propWearAndTearExpValue[propId]	= val;
						}
						else
						{
							propWearAndTearExpValue[propId]	= ammount;
						}
						
					}
					if (ammount == 0)
					{
						tableExpences.Rows[i].Delete();
					}
				}
			}
//==============================================================================================
			// Get Other Cost
			if (REPORT_COMPLEX_STYLE)
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_COMPLEX_1;
			}
			else
			{
				SQL_TO_USE	=	SQL_REPORT_INCOME_TAX_DETAIL_EXPENCES_1;
			}
			// Expense type '2' is loaded through the same switch and breakdown, and its costs go
			// to totalSumPropertyExpenses, reported as other cost.
			DataTable	tableExpencesOther					=	dbAccess.TableDataLoadFreeSQL(
				SQL_TO_USE,
				"PropertyExpense",
				new ArrayList() 
				{ 
					"2",
					m_PortfolioId,
					m_TaxYearStart,
					m_TaxYearEnd
				});
			if (REPORT_COMPLEX_STYLE)
			{
				tableExpencesOther					=	reportHelper.ShapeOvelapingYearsData(tableExpencesOther, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "TypeTenantRentTermId", m_currentYear);
			}
			tableExpencesOther					= reportHelper.BreakDownTableRecords(tableExpencesOther, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual", m_TaxYearStart ,m_TaxYearEnd) ;
			if (tableExpencesOther.Rows.Count != 0)
			{
				for (int i = 0; i < tableExpencesOther.Rows.Count; i++)
				{
					if (tableExpencesOther.Rows[i]["PExpenseCost"].ToString().Length == 0)
					{
						tableExpencesOther.Rows[i]["PExpenseCost"] = 0;
					}
					totalSumPropertyExpenses	+= Convert.ToDecimal(tableExpencesOther.Rows[i]["PExpenseCost"]);

				}
			}
//==============================================================================================
			IDictionaryEnumerator	enumer		= propWearAndTearRriValue.GetEnumerator();
			while (enumer.MoveNext())
			{
				decimal	propTotal				= Convert.ToDecimal(enumer.Value);
				decimal	propValTen				= 0;
				decimal	propValTenLand			= 0;
				decimal propResult				= 0;
				if (propWearAndTearRriValuePaidByLand.ContainsKey(enumer.Key.ToString()))
				{
					propValTenLand				= Convert.ToDecimal(propWearAndTearRriValuePaidByLand[enumer.Key.ToString()]);
				}
				if (propWearAndTearExpValue.ContainsKey(enumer.Key.ToString()))
				{
					propValTen					= Convert.ToDecimal(propWearAndTearExpValue[enumer.Key.ToString()]);
				}
				propResult						= propTotal - propValTen - propValTenLand;
				if (propResult >= 0)
				{
					totalSumTenPercWearAndTear		+= propResult;
				}
			}
			// The allowance is ten percent of the summed bases, so the 10000 above becomes 1000.
			totalSumTenPercWearAndTear = totalSumTenPercWearAndTear * new decimal(0.1);
			if (totalSumTenPercWearAndTear < 0)
			{
				totalSumTenPercWearAndTear			= 0;
			}
//==============================================================================================
			string	query							=	"select \r\n\t\t\t\t\tsum(FinanceChargeValue) \r\n\t\t\t\t\tfrom \r\n\t\t\t\t\t\tFinanceCharge,\r\n\t\t\t\t\t\tMortgageAndLoan,\r\n\t\t\t\t\t\tPropertyDetail\r\n\t\t\t\t\twhere\r\n\t\t\t\t\t\tFinanceCharge.FinanceChargeMALId = MortgageAndLoan.MortgageId\r\n\t\t\t\t\tand MortgageAndLoan.PropertyId\t\t = PropertyDetail.PropertyId\r\n\t\t\t\t\tand PropertyDetail.PortfolioId\t\t = @PARAM_1\r\n\t\t\t\t\tand FinanceChargeDate >=\tDateSerial({0}, 4, 6)\r\n\t\t\t\t\tand FinanceChargeDate <=\tDateSerial({1}, 4, 5) ";
			// The finance charge window is fixed in the query text as DateSerial(m_currentYear, 4,
			// 6) through DateSerial(m_currentYear + 1, 4, 5), rather than taken from the session
			// tax-year dates that the other queries receive. Only the portfolio id is passed as a
			// parameter.
			query							=	String.Format(query, m_currentYear, m_currentYear + 1 );
			DataTable	tableFinCharge		=	dbAccess.TableDataLoadFreeSQL(query, "a", new ArrayList() { m_PortfolioId });
			// SUM returns DBNull when no charge matches, so the value is set to 0 before it is
			// converted.
			if (tableFinCharge.Rows[0][0] == System.DBNull.Value)
			{
				tableFinCharge.Rows[0][0]	=	0;
			}
			totalSumFinanceCarges			= Convert.ToDecimal(tableFinCharge.Rows[0][0]);
//==============================================================================================
			// Calc Total
			totalSumTotalExpences		=	totalSumRRI + totalSumMaintRepairFix + totalSumMortgageAndLoan + totalSumLegalAndProf + totalSumFinanceCarges + totalSumTravel + totalSumPropertyExpenses + totalSumBadDebts;
			// Total expenses combine RRI, maintenance, loan interest, legal fees, finance charges,
			// travel with type 1 expenses, type 2 expenses and bad debts. Profit and loss is rent
			// owed plus other income, minus those expenses and the allowance. Example: 30000 owed,
			// 2000 other income, 12000 expenses and a 1000 allowance give 19000.
			totalSumTotalProfitAndLoss	=	totalSumOwed + totalSumRent - totalSumTotalExpences - totalSumTenPercWearAndTear;
			// The owner's share: 19000 at 50 percent ownership gives 9500.
			totalDistributableProfitAndLoss	=	totalSumTotalProfitAndLoss * (m_PercentOwnership / 100);
//==============================================================================================
			// Calc taxes
			decimal	totalToPay					=	totalDistributableProfitAndLoss - m_LossesPrevYearOther;
			DataTable	taxTable				=	null;
			// Tax is worked out only when the whole portfolio's profit is positive, judged before
			// the share and the prior losses are applied. totalToPay can still be zero or
			// negative, e.g. 9500 minus 12000 of losses, and CalculateTaxes then taxes nothing.
			if (totalSumTotalProfitAndLoss > 0)
			{
				taxTable							=	CalculateTaxes(m_SalariesOther, totalToPay);
			}
//==============================================================================================
			tablePropertyDetail.Rows[0][COLUMN_PERSENT_OWNERSHIP]					=	m_PercentOwnership;
			// PersentOwnershipValue holds totalToPay, which is the share after the prior losses,
			// not the plain share.
			tablePropertyDetail.Rows[0][COLUMN_PERSENT_OWNERSHIP_VALUE]				=	totalToPay;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_MORTGAGE_LOAN]				=	totalSumMortgageAndLoan;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_FINANCE_CHARGES]			=	totalSumFinanceCarges;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_TOTAL_EXPENCES]			=	totalSumTotalExpences;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_PROFIT_AND_LOSS]			=	totalSumTotalProfitAndLoss;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX]			=	totalSumMaintRepairFix;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_RRI]						=	totalSumRRI;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_INCOME_BY_TENANT]			=	totalSumOwed;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_LEGAL_AND_PROF]			=	totalSumLegalAndProf;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_SERVICE_WAGE_TRAVEL]		=	totalSumTravel;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_OTHER_COST]				=	totalSumPropertyExpenses;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_TEN_PERCENT_WEAR_TEAR]		=	totalSumTenPercWearAndTear;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_PROP_OTHER_INCOME]			=	totalSumRent;
			tablePropertyDetail.Rows[0][COLUMN_TOTAL_SUM_BAD_DEBTS]					=	totalSumBadDebts;


			if (totalSumTotalProfitAndLoss > 0)
			{
				// When there is a positive profit but the year has no tax band, the text of
				// resource '5118' is written to no_tax_band; otherwise that column stays null.
				if (!PTMBLCommonUtilities.HasThisYearTaxBand(this.m_currentYear))
					tablePropertyDetail.Rows[0]["no_tax_band"] = 
						PTMGUIDecorator.Instance.GetResourceDef("5118").resourceText;
			}

//==============================================================================================
			DataTable	finalDataTable			=	null;
			PTMCHelpers	helpers					=	new PTMCHelpers();
			// Address columns are merged onto the property row first and portfolio columns second,
			// giving the single table that holds the totals.
			finalDataTable						=	helpers.Merge2Tables(tablePropertyDetail, tableAddress, true, true);
			finalDataTable						=	helpers.Merge2Tables(finalDataTable, tablePortfolio, false, true);
			dataSet.Tables.Add(finalDataTable);
			// The tax band table is added as a second table only when CalculateTaxes produced one.
			if (taxTable != null)
			{
				dataSet.Tables.Add(taxTable);
			}
			PTMCSession	m_PTMCSession			=  PTMCSession.SessionInstance;
			//==============================================================================================
			PTMGUIDecorator	decorator			=	PTMGUIDecorator.Instance;
			// '0044_' becomes the text of '0053_' with '#1' replaced by the two tax-year years,
			// e.g. 'Y - Y+1'. '0045_' becomes the ownership percent, a percent sign and the text
			// of '0052_'.
			decorator.SetResourceDefReport("0044_", decorator.GetResourceDefReport("0053_").Replace("#1", m_TaxYearStart.Year + " - " + m_TaxYearEnd.Year));
			decorator.SetResourceDefReport("0045_", m_PercentOwnership.ToString()+ "%" + decorator.GetResourceDefReport("0052_"));
			//==============================================================================================
			if (taxTable != null)
			{
				// 'X0048_' is blank when a tax table exists and holds the '0048_' text only when
				// no tax figures were produced.
				decorator.SetResourceDefReport("X0048_", "");
			}
			else
			{
				decorator.SetResourceDefReport("X0048_", decorator.GetResourceDefReport("0048_"));
			}
			return dataSet;
		}

		/// <summary>
		/// Returns the year's tax bands with the taxable amount and the tax for each band, or null
		/// when the year has no bands. Salary shifts every band down, so it uses up the lowest
		/// bands first. Example: bands 0–10000 at 10, 10000–40000 at 20 and 40000 upward at 40
		/// percent, with salary 15000 and profit 30000. Band one lies wholly under salary, band two
		/// takes 25000 for 5000 tax, and band three takes the last 5000 for 2000 tax.
		/// </summary>
		private DataTable CalculateTaxes(decimal salary, decimal profit)
		{
			PTMDBAccess		dbAccess			=	new PTMDBAccess();
			DataTable		taxDataTable		=	dbAccess.TableDataLoadFreeSQL(
				SQL_REPORT_INCOME_TAX_DETAIL_TAX_BANDS_1,
				"IncomeTax",
				new ArrayList() 
				{ 
					m_TaxYearStart.Year
				});
			// With no band rows the caller gets null, and ProcessReport then adds no tax table.
			if (taxDataTable.Rows.Count == 0)
			{
				return null;
			}
			// tProfit is the profit not yet placed in a band. previusERValue is the salary-shifted
			// end of the last band that took profit; it starts at 0, so the first band is measured
			// from zero income above salary.
			decimal		tProfit				=	profit;
			decimal		previusERValue		=	0;



			taxDataTable.Columns.Add(COLUMN_TAX_AMMOUNT,	typeof(decimal));
			taxDataTable.Columns.Add(COLUMN_TAX_PAYMENT,	typeof(decimal));
			// A negative salary would shift the bands up, so it is treated as zero.
			if (salary < 0)
			{
				salary							= 0;
			}
			for (int i = 0; i < taxDataTable.Rows.Count; i++)
			{
				// Every row gets 0 in both new columns first, so bands skipped below still show
				// zeros.
				taxDataTable.Rows[i][COLUMN_TAX_AMMOUNT]		= 0;
				taxDataTable.Rows[i][COLUMN_TAX_PAYMENT]		= 0;
				if (tProfit <= 0)
				{
					continue;
				}
				// An empty endR marks an open top band; decimal.MaxValue is written into the row
				// and used as its end.
				if (taxDataTable.Rows[i]["endR"].ToString().Length == 0)
				{
					taxDataTable.Rows[i]["endR"]	= decimal.MaxValue;
				}
				// startR, endR and vPercent are unboxed directly, so those columns must hold
				// decimals.
				decimal		originalStartR			= (decimal) taxDataTable.Rows[i]["startR"];
				decimal		originalEndR			= (decimal) taxDataTable.Rows[i]["endR"];
				decimal		vPercent				= (decimal) taxDataTable.Rows[i]["vPercent"];
				// Shifting by salary: with salary 15000, a band of 10000–40000 becomes
				// -5000–25000.
				originalStartR						-= salary;
				originalEndR						-= salary;
				// A band that ends below zero after shifting is fully used by salary and gets no
				// profit; previusERValue is left unchanged.
				if (originalEndR < 0)
				{
					continue;
				}
				// The terms reduce to originalEndR minus previusERValue, the room between the last
				// band that took profit and this band's shifted end. For the -5000–25000 band
				// after a skipped band, that is 25000 - 0 = 25000, which also covers a band that
				// salary fills only in part.
				decimal		modifiedDif				= originalEndR - originalStartR + (originalStartR - previusERValue);
				decimal		currentTaxableAmmount	= 0;

				// If the remaining profit fits inside that room, all of it is taxed in this band
				// and tProfit drops to zero.
				if (modifiedDif > tProfit)
				{
					currentTaxableAmmount			= tProfit;
				}
				else
				{
					// When the profit fills or exceeds the band width, this gives zero or a
					// negative number. The next check then replaces it with the whole band width.
					currentTaxableAmmount			= modifiedDif - tProfit;
				}

				// A zero or negative value here means the profit fills this whole band. The amount
				// taxed in this band becomes the band width, and what is left of tProfit (zero or
				// more) goes on to the later bands.
				if (currentTaxableAmmount <= 0)
				{
					currentTaxableAmmount			= modifiedDif;
				}

				tProfit								-= currentTaxableAmmount;

				// vPercent is a whole percentage, so 25000 at 20 gives 5000.
				decimal		currentTaxPayment		= currentTaxableAmmount * (vPercent/100);

				taxDataTable.Rows[i][COLUMN_TAX_AMMOUNT]		= currentTaxableAmmount;
				taxDataTable.Rows[i][COLUMN_TAX_PAYMENT]		= currentTaxPayment;

				// The next band's room is measured from this band's shifted end.
				previusERValue						= originalEndR;
			}
			return taxDataTable;
		}
	}
}

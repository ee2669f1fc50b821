/*
 * Builds a profit-and-loss DataSet for one portfolio over the date range in the report parameter.
 * ProcessReport runs a series of income and expense queries that share one column layout, and
 * MergeTwoTables stacks their rows into one detail table. It then refills the shared ReportTemp
 * database table with those rows and reads them back through SQL that sorts them and totals them
 * by year. Each detail row gets its year's income, expense and profit totals, and the first
 * portfolio row gets the grand totals. The ReportParameter setter must be called before
 * ProcessReport, and each run clears ReportTemp before refilling it.
 */
using System;
using System.Data;

using System.Resources;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;



namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Profit and loss report for an entire portfolio.
	/// </summary>
	public class PTMReportProfitAndLossEntirePortfolio : PTMReportBase
	{
		//Cost Types--------------------------------------------------------------------		
		private const string SQL_PROPERTY_OTHER_INCOME_54			= @"
	select
		TypePropertyIncomeName						as cost_expence_name,
		PropertyIncomeDateStart						as cost_expence_date,
		PropertyIncomeAmmount						as cost_expence_sum,
		'OtherIncome'								as cost_expence_type,
		YEAR(PropertyIncomeDateStart)				as cost_year_done,

				false								as cost_monthly,
				PropertyIncomeDateStart								as cost_date_start,
				PropertyIncomeDateStart								as cost_date_end,

		PropertyDetail.PropertyName					as cost_property,
		PropertyIncomeDateEnd						as PropertyIncomeDateEnd
	from
		PropertyIncome,
		TypePropertyIncome,
		PropertyDetail
	where
		PropertyDetail.PropertyId						=	PropertyIncome.PropertyIncomePropertyId
	and PropertyIncome.PropertyIncomeTypeId				=	TypePropertyIncome.TypePropertyIncomeId
	and PropertyDetail.PortfolioID						=	@PARAM_1
	and YEAR(PropertyIncome.PropertyIncomeDateEnd)		>=	YEAR(@PARAM_2)
	and YEAR(PropertyIncome.PropertyIncomeDateStart)	<=	YEAR(@PARAM_3)
	order by
		PropertyIncome.PropertyIncomeDateStart
	";
		/// <summary>
		/// Sums rent rows in ReportTemp for each year. Rows with a null repCostDate fail the date
		/// comparisons, so they are left out here, unlike in the expense totals.
		/// </summary>
		private const string SQL_YEAR_TOTALS_RENT_INCOME			= @"
	select
		sum (repCostSum) as repCostSumTotal,
		repCostYear
	from
		ReportTemp
	where
		repCostType	= 'TenantRent'
	and ReportTemp.repCostDate >= CDATE(@PARAM_1)
	and ReportTemp.repCostDate <= CDATE(@PARAM_2)
	group by
		repCostYear
		";

		/// <summary>
		/// Works like the rent totals but for rows typed 'OtherIncome', which come from the
		/// property income query.
		/// </summary>
		private const string SQL_YEAR_TOTALS_OTHER_INCOME			= @"
	select
		sum (repCostSum) as repCostSumTotal,
		repCostYear
	from
		ReportTemp
	where
		repCostType	= 'OtherIncome'
	and ReportTemp.repCostDate >= CDATE(@PARAM_1)
	and ReportTemp.repCostDate <= CDATE(@PARAM_2)
	group by
		repCostYear
		";


		/// <summary>
		/// Every ReportTemp row whose type is neither 'TenantRent' nor 'OtherIncome' counts as an
		/// expense, whatever type text its source query produced. Rows with a null date are counted
		/// as well, matching the rule in SQL_SUMMARIZED_DATA.
		/// </summary>
		private const string SQL_YEAR_TOTALS_EXPENSE					= @"
	select
		sum (repCostSum) as repCostSumTotal,
		repCostYear
	from
		ReportTemp
	where
		repCostType	not in ('TenantRent', 'OtherIncome')
	and
	(
		(
			ReportTemp.repCostDate >= CDATE(@PARAM_1)
			and
			ReportTemp.repCostDate <= CDATE(@PARAM_2)
		)
		or	ReportTemp.repCostDate is NULL
	)
	group by
		repCostYear
		";

		//TENANT RENTS
		private const string SQL_TENANT_RENTS				= @"
	select
		(select
			(FName + ' ' + LName)
		from
			Tenant
		where
			Tenant.TenantId = TenantHistory.TenantId) + IIF(TenantRent.TenantRentAdHoc, ' (Ad-Hoc Rent Payment)', '')
															as cost_expence_name,
		TenantRent.DatePaid									as cost_expence_date,
		TenantRent.AmountPaid								as cost_expence_sum,
		'TenantRent'										as cost_expence_type,
		YEAR(TenantRent.DatePaid)							as cost_year_done,

				false								as cost_monthly,
				TenantRent.DatePaid								as cost_date_start,
				TenantRent.DatePaid								as cost_date_end,

		PropertyDetail.PropertyName							as cost_property
	from
		TenantRent,
		TenantHistory,
		PropertyDetail
	where
		TenantRent.TenancyId		=	TenantHistory.TenantHistoryId
	and TenantHistory.PropertyId	=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=	@PARAM_1
	and TenantRent.DatePaid			>=	@PARAM_2
	and TenantRent.DatePaid			<=	@PARAM_3
		";

		/// <summary>
		/// Reads back the rows saved in ReportTemp, newest year first and then newest date first.
		/// It keeps rows with no date, so undated expenses still appear in the detail table.
		/// </summary>
		private const string SQL_SUMMARIZED_DATA						= @"
	select
		ReportTemp.repCostName,
		ReportTemp.repCostDate,
		ReportTemp.repCostSum,
		ReportTemp.repCostType,
		ReportTemp.repCostYear,
		ReportTemp.repCostSrcTable
	from
		ReportTemp
	where
		ReportTemp.repCostDate is NULL
	or
		(
			ReportTemp.repCostDate >= @PARAM_1
		and
			ReportTemp.repCostDate <= @PARAM_2
		)
	order by
		ReportTemp.repCostYear DESC,
		ReportTemp.repCostDate DESC
	";
		//-----Selling fee cost
		private const string SQL_SELLING_FEE			= @"
	select
		SellingFeeDesc.Description				as cost_expence_name,
		SellingFee.DatePaid						as cost_expence_date,
		SellingFee.Cost							as cost_expence_sum,
		'Selling Fee'							as cost_expence_type,
		YEAR(SellingFee.DatePaid)				as cost_year_done,

				false								as cost_monthly,
				SellingFee.DatePaid								as cost_date_start,
				SellingFee.DatePaid								as cost_date_end,

		PropertyDetail.PropertyName				as cost_property

	from
		SellingFee,
		SellingFeeDesc,
		PropertyDetail
	where
		SellingFee.SellingFeeDescId =	SellingFeeDesc.SellingFeeDescId
	and SellingFee.PropertyId		=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=	@PARAM_1
	and SellingFee.DatePaid			>=	@PARAM_2
	and SellingFee.DatePaid			<=	@PARAM_3
	";
		//Purchase fee cost --------------------------------------------
		private const string SQL_PURCHASE_FEE			= @"
	select
		PurchaseFeeDesc.Description				as cost_expence_name,
		PurchaseFee.DatePaid					as cost_expence_date,
		PurchaseFee.Amount						as cost_expence_sum,
		'Purchase Fee'							as cost_expence_type,
		year(PurchaseFee.DatePaid)				as cost_year_done,

				false								as cost_monthly,
				PurchaseFee.DatePaid								as cost_date_start,
				PurchaseFee.DatePaid								as cost_date_end,

		PropertyDetail.PropertyName				as cost_property
	from
		PurchaseFee,
		PurchaseFeeDesc,
		PropertyDetail
	where
		PurchaseFee.PurchaseDescId	=	PurchaseFeeDesc.PurchaseDescId
	and PurchaseFee.PropertyId		=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=	@PARAM_1
	and PurchaseFee.DatePaid		>=	@PARAM_2
	and PurchaseFee.DatePaid		<=	@PARAM_3
	";

		//maintenance cost
		private const string SQL_MAINTENANCE_COST			= @"
	select
		PropertyMaintenance.PropMaintenanceDescription		as cost_expence_name,
		PropertyMaintenance.PropMaintenanceDatePaid			as cost_expence_date,
		PropertyMaintenance.PropMaintenanceCost				as cost_expence_sum,
		TypeCost.TypeCostName								as cost_expence_type,
		YEAR(PropertyMaintenance.PropMaintenanceDatePaid)	as cost_year_done,

				false								as cost_monthly,
				PropertyMaintenance.PropMaintenanceDatePaid		as cost_date_start,
				PropertyMaintenance.PropMaintenanceDatePaid		as cost_date_end,

		PropertyDetail.PropertyName							as cost_property
	from
		PropertyMaintenance,
		TypePropertyMaintenance,
		TypeCost,
		PropertyDetail
	where
		PropertyMaintenance.PropMaintenanceTypeID		=	TypePropertyMaintenance.TypePropMaintenanceID
	and PropertyMaintenance.PropMaintenanceTypeCostId	=	TypeCost.TypeCostId
	and PropertyMaintenance.PropMaintenancePropertyID	=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId						=	@PARAM_1
	and PropertyMaintenance.PropMaintenanceDatePaid		>=	@PARAM_2
	and PropertyMaintenance.PropMaintenanceDatePaid		<=	@PARAM_3
	";

		//Property Mortgage COSTS
		private const string SQL_REPORT_MORTGAGE_LOAN_CAPITAL_1				= @"
	select
		'Mortgage Capital Paid'								as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate				as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentRepayment			as cost_expence_sum,
		'Mortgage & Loan'									as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)			as cost_year_done,

				false								as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate		as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate		as cost_date_end,

		PropertyDetail.PropertyName							as cost_property
	from
		MortgageAndLoanPayment,
		MortgageAndLoan,
		PropertyDetail
	where
		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
	and MortgageAndLoan.PropertyId					=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId					=	@PARAM_1
	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
	and MortgageAndLoanPayment.MALPaymentRepayment	<> 0
	order by
		MortgageAndLoanPayment.MALPaymentDate
	";

		/// <summary>
		/// Returns one row per payment with non-zero interest. The capital query above does the
		/// same for non-zero repayments, so one payment can produce an interest row, a capital row,
		/// both or neither.
		/// </summary>
		private const string SQL_REPORT_MORTGAGE_LOAN_INTEREST_1		= @"
	select
		'Mortgage Interest Paid'							as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate				as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentInterest			as cost_expence_sum,
		'Mortgage & Loan'									as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)			as cost_year_done,

				false								as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_end,

		PropertyDetail.PropertyName							as cost_property
	from
		MortgageAndLoanPayment,
		MortgageAndLoan,
		PropertyDetail
	where
		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
	and MortgageAndLoan.PropertyId					=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId					=	@PARAM_1
	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
	and MortgageAndLoanPayment.MALPaymentInterest	<> 0
	order by
		MortgageAndLoanPayment.MALPaymentDate
	";

		//Expense DESCRIPTION
		private const string SQL_EXPENDITURES_COMPLEX	= @"
(((((
					select
						InsuranceType.Description	as cost_expence_name,
						Insurance.StartDate			as cost_expence_date,
						Insurance.Premium			as cost_expence_sum,
						'Insurance'					as cost_expence_type,
						YEAR(Insurance.StartDate)	as cost_year_done,
						Insurance.Annual			as cost_monthly,
						Insurance.StartDate			as cost_date_start,
						Insurance.ExpiryDate		as cost_date_end,
						PropertyDetail.PropertyName as cost_property
					from
						Insurance,
						InsuranceType,
						PropertyDetail
					where
						Insurance.InsuranceTypeId	=	InsuranceType.InsuranceTypeId
					and Insurance.PropertyId		=	PropertyDetail.PropertyId
					and PropertyDetail.PortfolioId	=	@PARAM_1
					and Insurance.ExpiryDate		>=	@PARAM_2
					and Insurance.StartDate			<=	@PARAM_3
				)
				union all
				select
					RateType.Description			as cost_expence_name,
					Rate.DateStart					as cost_expence_date,
					Rate.Amount						as cost_expence_sum,
					'Rate'							as cost_expence_type,
					YEAR(Rate.DateStart)			as cost_year_done,
					Rate.Annual						as cost_monthly,
					Rate.DateStart					as cost_date_start,
					Rate.DateEnd					as cost_date_end,
					PropertyDetail.PropertyName		as cost_property
				from
					Rate,
					RateType,
					PropertyDetail
				where
					Rate.RateTypeId					=	RateType.RateTypeId
				and Rate.PropertyID					=	PropertyDetail.PropertyId
				and PropertyDetail.PortfolioId		=	@PARAM_4
				and Rate.DateEnd					>=	@PARAM_5
				and Rate.DateStart					<=	@PARAM_6
			)
			union all
			select
				'Property Ground Rent Payment'		as cost_expence_name,
				PropertyDetailPayment.PDPDate		as cost_expence_date,
				PropertyDetailPayment.PDPAmmount	as cost_expence_sum,
				'Payment'							as cost_expence_type,
				YEAR(PropertyDetailPayment.PDPDate)	as cost_year_done,
				false								as cost_monthly,
				PropertyDetailPayment.PDPDate		as cost_date_start,
				PropertyDetailPayment.PDPDate		as cost_date_end,
				PropertyDetail.PropertyName			as cost_property
			from
				PropertyDetailPayment,
				PropertyDetail
			where
				PropertyDetailPayment.PDPPropertyId		=	PropertyDetail.PropertyId
			and PropertyDetail.PortfolioId				=	@PARAM_7
			and PropertyDetailPayment.PDPDate			>=	@PARAM_8
			and PropertyDetailPayment.PDPDate			<=	@PARAM_9
		)
		union all
		select
			PropertyExpense.PExpenseDescription				as cost_expence_name,
			PropertyExpense.PExpenseStartDate				as cost_expence_date,
			PropertyExpense.PExpenseCost					as cost_expence_sum,
			TypePropertyExpense.TypePropertyExpenseName		as cost_expence_type,
			YEAR(PropertyExpense.PExpenseStartDate)			as cost_year_done,
			PropertyExpense.PExpenseAnnual					as cost_monthly,
			PropertyExpense.PExpenseStartDate				as cost_date_start,
			PropertyExpense.PExpenseEndDate					as cost_date_end,
			PropertyDetail.PropertyName						as cost_property
		from
			PropertyExpense,
			TypePropertyExpense,
			PropertyDetail
		where
			PropertyExpense.PExpensePropertyId		=	PropertyDetail.PropertyId
		and PropertyExpense.PExpenseTypeId			=	TypePropertyExpense.TypePropertyExpenseId
		and PropertyDetail.PortfolioId				=	@PARAM_10
		and PropertyExpense.PExpenseEndDate			>=	@PARAM_11
		and PropertyExpense.PExpenseStartDate		<=	@PARAM_12
	)
	union all
	select
		LegalNProf.Description			as cost_expence_name,
		DatePaid						as cost_expence_date,
		Cost							as cost_expence_sum,
		'Legal and Professional'		as cost_expence_type,
		YEAR(DatePaid)					as cost_year_done,
		false							as cost_monthly,
		DatePaid						as cost_date_start,
		DatePaid						as cost_date_end,
		PropertyDetail.PropertyName		as cost_property
	from
		LegalNProf,
		PropertyDetail
	where
		LegalNProf.PropertyId		=	PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=	@PARAM_13
	and LegalNProf.DatePaid			>=	@PARAM_14
	and LegalNProf.DatePaid			<=	@PARAM_15
	)
union all
select
	TravelType.Description			as cost_expence_name,
	Travel.DatePaid					as cost_expence_date,
	Travel.Cost						as cost_expence_sum,
	'Travel'						as cost_expence_type,
	YEAR(Travel.DatePaid)			as cost_year_done,
	false							as cost_monthly,
	Travel.DatePaid							as cost_date_start,
	Travel.DatePaid							as cost_date_end,
	PropertyDetail.PropertyName		as cost_property
from
	Travel,
	TravelType,
	PropertyDetail
where
	Travel.PropertyId			=	PropertyDetail.PropertyId
and Travel.TravelTypeId			=	TravelType.TravelTypeId
and PropertyDetail.PortfolioId	=	@PARAM_16
and Travel.DatePaid				>=	@PARAM_17
and Travel.DatePaid				<=	@PARAM_18
	";

		//Finance Charge cost
		private const string SQL_FINANCE_CHARGE			= @"
    select
        FinanceChargeTypeName                   as cost_expence_name,
        FinanceChargeDate                       as cost_expence_date,
        FinanceChargeValue                      as cost_expence_sum,
        'Finance Charge'                        as cost_expence_type,
        YEAR(FinanceChargeDate)			        as cost_year_done,
        false								    as cost_monthly,
		FinanceChargeDate							as cost_date_start,
		FinanceChargeDate							as cost_date_end,
		PropertyDetail.PropertyName 		    as cost_property
    from
        FinanceCharge,
        FinanceChargeType,
        MortgageAndLoan,
        PropertyDetail
    where
        FinanceCharge.FinanceChargeTypeId   =  FinanceChargeType.FinanceChargeTypeId
    and FinanceCharge.FinanceChargeMALId    =  MortgageAndLoan.MortgageId
    and MortgageAndLoan.PropertyId          =  PropertyDetail.PropertyId
    and PropertyDetail.PortfolioId			=  @PARAM_1
    and FinanceChargeDate			    	>= @PARAM_2
    and FinanceChargeDate			    	<= @PARAM_3
";
		

		//Result Parameters name
		private const string COST_EXPENCE_NAME		= "cost_expence_name";
		/// <summary>
		/// cost_expence_date is the date stored in ReportTemp.repCostDate and used by every date
		/// filter and sort there.
		/// </summary>
		private const string COST_EXPENCE_DATE		= "cost_expence_date";
		/// <summary>
		/// cost_expence_sum becomes repCostSum, which all the year totals add up.
		/// </summary>
		private const string COST_EXPENCE_SUM		= "cost_expence_sum";
		/// <summary>
		/// cost_expence_type decides how a row is totalled: 'TenantRent' counts as rent,
		/// 'OtherIncome' counts as other income and any other value counts as an expense.
		/// </summary>
		private const string COST_EXPENCE_TYPE		= "cost_expence_type";
		/// <summary>
		/// cost_year_done becomes repCostYear, the key that groups rows for every per-year total.
		/// </summary>
		private const string COST_YEAR_DONE			= "cost_year_done";
		/// <summary>
		/// cost_monthly is filled from the Annual columns of insurance, rates and property expenses
		/// and is the literal false for every other source. The helper that breaks down the complex
		/// expense query reads it.
		/// </summary>
		private const string COST_MONTHLY			= "cost_monthly";
		/// <summary>
		/// cost_date_start and cost_date_end give the period a record covers. One-off payments
		/// repeat their paid date in both columns.
		/// </summary>
		private const string COST_DATE_START		= "cost_date_start";
		/// <summary>
		/// Same column name as COST_DATE_START. COL_DATE_START holds the same string and is the one
		/// passed to the breakdown helper.
		/// </summary>
		private const string COST_DATE_END			= "cost_date_end";
		/// <summary>
		/// cost_property is copied into repCostSrcTable, so that column holds a property name.
		/// </summary>
		private const string COST_PROPERTY			= "cost_property";


		/// <summary>
		/// These four columns are added to the portfolio table and hold the totals for the whole
		/// range.
		/// </summary>
		private const string COL_TOTAL_EXPENCES		= "total_expences";
		private const string COL_TOTAL_RENT_INCOME	= "total_rent_income";
		private const string COL_TOTAL_OTHER_INCOME	= "total_other_income";
		private const string COL_TOTAL_PROFIT		= "total_profit";

		/// <summary>
		/// These four columns are added to every detail row and repeat the totals for that row's
		/// year.
		/// </summary>
		private const string COL_YEAR_TOTAL_EXPENCES		= "year_total_expences";
		private const string COL_YEAR_TOTAL_RENT_INCOME		= "year_total_rent_income";
		private const string COL_YEAR_TOTAL_OTHER_INCOME	= "year_total_other_income";
		private const string COL_YEAR_TOTAL_PROFIT			= "year_total_profit";

		/// <summary>
		/// Same column names as COST_DATE_START and COST_DATE_END. They are used both for the
		/// breakdown helper and for the report range added to the portfolio table.
		/// </summary>
		private const string COL_DATE_START			= "cost_date_start";
		private const string COL_DATE_END			= "cost_date_end";

		//Input parameters
		private ReportParameter					m_parameter;
		/// <summary>
		/// The property has a setter only, and it must be set before ProcessReport, which reads
		/// portfolioId, dateStart and dateEnd from it.
		/// </summary>
		public override object ReportParameter
		{
			set
			{
				// The as-cast stores null when the value is not a ReportParameter, and
				// ProcessReport then fails on its first parameter access.
				this.m_parameter = value	as ReportParameter;
			}
		}

		//Report processing
		public override DataSet ProcessReport()
		{
			// Gets the two tables returned at the end: the portfolio summary and the detail rows.
			DataSet								result				= new DataSet();
			// One database access object does all the loading and saving and owns the transaction
			// used for ReportTemp.
			PTMDBAccess							dbAccess			= new PTMDBAccess();
			DataTable							tempTable			= null;
			// Collects the detail rows from every source query before they are written to
			// ReportTemp.
			DataTable							resultTable			= null;
			PTMReportHelper						reportHelper		= new PTMReportHelper();

			// The Portfolio row for this portfolio. The code later writes the grand totals into
			// Rows[0], so the load must return at least one row.
			DataTable							dtProperty					= dbAccess.TableDataLoad("Portfolio",
				new PTMDBParameterSimple("PortfolioId", m_parameter.portfolioId), true);

			//Tenant rent income --------------------------------------------------------------------------
			tempTable				= dbAccess.TableDataLoadFreeSQL(SQL_TENANT_RENTS, "TenantRent",
				new System.Collections.ArrayList(new object[]{m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd}));
			// Both branches leave resultTable set to the tenant rent table, because MergeTwoTables
			// returns its second argument when the host is null. That table's schema then becomes
			// the host layout for every later merge.
			if(tempTable.Rows.Count != 0)
			{
				resultTable		=	MergeTwoTables(resultTable, tempTable);
			}
			else
			{
				// The empty rent table is kept, so resultTable is never null after this step and
				// later merges always have a host with the shared columns.
				resultTable = tempTable;
			}

			// Holds the property income rows, typed 'OtherIncome'.
			DataTable								dateTime			= null;

			// This query filters by calendar year only, not by exact date: an income ending in any
			// year from the start year onward and starting in any year up to the end year is
			// loaded. It returns one extra column, PropertyIncomeDateEnd.
			dateTime				= dbAccess.TableDataLoadFreeSQL(SQL_PROPERTY_OTHER_INCOME_54, "PropertyIncome",
				new System.Collections.ArrayList(new object[]{m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd}));

			// The helper receives the start-date column (cost_expence_date), the end-date column,
			// the sum column and the report range. The table it returns replaces the loaded one.
			dateTime = reportHelper.BreakDownPaymentPerTaxYearPerLine(dateTime, COST_EXPENCE_DATE,
				"PropertyIncomeDateEnd", COST_EXPENCE_SUM, 
				m_parameter.dateStart, m_parameter.dateEnd);

			// Dropping the extra end-date column leaves the nine columns in the shared order.
			// MergeTwoTables copies values by position, and an extra column would not fit the
			// host.
			dateTime.Columns.Remove("PropertyIncomeDateEnd");
			// Marks the rows of the table Unchanged before their values are copied into the host.
			dateTime.AcceptChanges();
			
			// An empty result is skipped. The column removal above still runs either way.
			if(dateTime.Rows.Count != 0)
			{
				resultTable		=	MergeTwoTables(resultTable, dateTime);
			}


            //Purchase fee expence --------------------------------------------------------------------------
            tempTable = dbAccess.TableDataLoadFreeSQL(SQL_PURCHASE_FEE, "PropertyExpense", 
                new System.Collections.ArrayList(new object[]{m_parameter.portfolioId,
																	m_parameter.dateStart,
																	m_parameter.dateEnd}));
            // The same pattern repeats for every source below: rows are appended only when the
            // query returned any, and they keep the nine-column alias order.
            if (tempTable.Rows.Count != 0)
            {
                resultTable = MergeTwoTables(resultTable, tempTable);
            }


            //Selling fee expence --------------------------------------------------------------------------
            tempTable = dbAccess.TableDataLoadFreeSQL(SQL_SELLING_FEE, "PropertyExpense",
                new System.Collections.ArrayList(new object[]{m_parameter.portfolioId,
																	m_parameter.dateStart,
																	m_parameter.dateEnd}));
            // Selling fees are typed 'Selling Fee' and so are counted as expenses in the year
            // totals.
            if (tempTable.Rows.Count != 0)
            {
                resultTable = MergeTwoTables(resultTable, tempTable);
            }


			//Mortgage Interest Paid 
			tempTable				= dbAccess.TableDataLoadFreeSQL(SQL_REPORT_MORTGAGE_LOAN_INTEREST_1, "MortgageAndLoanPayment",
				new System.Collections.ArrayList(new object[]{m_parameter.portfolioId, 
																 m_parameter.dateStart, 
																 m_parameter.dateEnd}));
			// Interest rows are typed 'Mortgage & Loan' and counted as expenses.
			if(tempTable.Rows.Count != 0)
			{
				resultTable		=	MergeTwoTables(resultTable, tempTable);
			}
			
			//Mortgage capital Payment 
			tempTable				= dbAccess.TableDataLoadFreeSQL(SQL_REPORT_MORTGAGE_LOAN_CAPITAL_1, "MortgageAndLoanPayment",
				new System.Collections.ArrayList(new object[]{m_parameter.portfolioId, 
																 m_parameter.dateStart, 
																 m_parameter.dateEnd}));
			// Capital repayments share the 'Mortgage & Loan' type, so they are added into expenses
			// together with interest.
			if(tempTable.Rows.Count != 0)
			{
				resultTable		=	MergeTwoTables(resultTable, tempTable);
			}

			//Maintenance cost
			tempTable				= dbAccess.TableDataLoadFreeSQL(SQL_MAINTENANCE_COST, "PropertyExpense",
				new System.Collections.ArrayList(new object[]{m_parameter.portfolioId, 
																 m_parameter.dateStart, 
																 m_parameter.dateEnd}));
			// Maintenance rows take their type name from TypeCost. Any value other than the two
			// income types lands in expenses.
			if(tempTable.Rows.Count != 0)
			{
				resultTable		=	MergeTwoTables(resultTable, tempTable);
			}

			//Expence Description cost
			string sqlStatement		= SQL_EXPENDITURES_COMPLEX;

			// The three loops turn the multi-line literal into single-space text: tabs become
			// spaces, CRLF pairs become spaces, and double spaces collapse. Only CRLF pairs are
			// replaced, so a bare line feed would stay.
			while(sqlStatement.IndexOf("\t") >= 0)
			{
				sqlStatement		= sqlStatement.Replace("\t", " ");
			}

			while(sqlStatement.IndexOf("\r\n") >= 0)
			{
				sqlStatement		= sqlStatement.Replace("\r\n", " ");
			}

			// One Replace pass can leave doubles, for example four spaces become two, so the loop
			// repeats until no double space remains.
			while(sqlStatement.IndexOf("  ") >= 0)
			{
				sqlStatement		= sqlStatement.Replace("  ", " ");
			}

			// The six unioned selects each use their own @PARAM_n triple, 1 to 18, so the
			// portfolio id, start and end are passed six times in that order. Insurance, rates and
			// property expenses match by period overlap, meaning their end is on or after the
			// start and their start is on or before the end. The other sources match by paid date
			// inside the range.
			tempTable = dbAccess.TableDataLoadFreeSQL(sqlStatement, "PropertyExpense",
				new System.Collections.ArrayList(new object[]{
																 m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd,

																 m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd,

																 m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd,

																 m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd,

																 m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd,

																 m_parameter.portfolioId, 
																 m_parameter.dateStart,
																 m_parameter.dateEnd
															 }));

			// The helper receives the start and end columns, the cost_monthly flag and the report
			// range. Its returned table replaces the query result before the year is fixed below.
			tempTable = reportHelper.BreakDownTableRecordsAndMonthlyRecord(tempTable, 
				COL_DATE_START, COL_DATE_END, COST_MONTHLY,
				m_parameter.dateStart, m_parameter.dateEnd);


			// For each row with a start date, the row's year and date are reset from
			// cost_date_start, so rows returned by the helper are filed under their own start. For
			// example, a start of 2021-07-01 gives a year of 2021 and a date of 2021-07-01.
			for(int i = 0; i < tempTable.Rows.Count; i++)
			{
				object value = tempTable.Rows[i][COL_DATE_START];
				// A DBNull start date gives an empty string here, so such rows keep their year and
				// date unchanged.
				if(value.ToString().Length > 0)
				{
					tempTable.Rows[i][COST_YEAR_DONE] = Convert.ToDateTime(value).Year;
					tempTable.Rows[i][COST_EXPENCE_DATE] = value;
				}
			}

			// The complex expense rows are merged only after the year fix, so ReportTemp receives
			// the corrected values.
			if(tempTable.Rows.Count != 0)
			{
				resultTable		= MergeTwoTables(resultTable, tempTable);
			}

			
			//Finance Charge Expenditure ------------------------------------------------------------
			tempTable = dbAccess.TableDataLoadFreeSQL(SQL_FINANCE_CHARGE, "FinanceCharge",
				new System.Collections.ArrayList(new object[]{
																 m_parameter.portfolioId, 
																 m_parameter.dateStart, 
																 m_parameter.dateEnd
															 }));

			// Finance charges reach a property through their mortgage, so only charges linked to a
			// mortgage on a property in this portfolio are loaded.
			if(tempTable.Rows.Count != 0)
			{
				resultTable = MergeTwoTables(resultTable, tempTable);
			}



			//Summarized data
			try
			{
				//Check for null
				if(resultTable != null)
				{
					// Marks every merged row Unchanged before the rows are copied into the
					// ReportTemp table.
					resultTable.AcceptChanges();
				}

				//Delete all existing records from temp table
				dbAccess.TableDataDeleteAll("ReportTemp");
				//Create blank data set
				tempTable												= dbAccess.TableDataLoadEmpty("ReportTemp");

				//Delete initial record
				tempTable.Rows[0].Delete();

				//Populate temp table
				for(int i = 0; i < resultTable.Rows.Count; i++)
				{
					//Source row
					DataRow												dataRow			= resultTable.Rows[i];
					//Target row
					DataRow												tableRow		= tempTable.NewRow();
					// The key is unique within this run only, for example pl_0 and pl_1. That is
					// enough because ReportTemp is emptied just before the save.
					tableRow["repId"]									= "pl_" + i;
					// Each target column takes the source column of the same meaning. Undated rows
					// keep a null repCostDate, which the SQL read-back and expense totals handle
					// explicitly.
					tableRow["repCostDate"]								= dataRow[COST_EXPENCE_DATE];
					tableRow["repCostName"]								= dataRow[COST_EXPENCE_NAME];
					tableRow["repCostSum"]								= dataRow[COST_EXPENCE_SUM];
					tableRow["repCostType"]								= dataRow[COST_EXPENCE_TYPE];
					// repCostYear is the grouping key used by all three totals queries and by the
					// per-row lookups further down.
					tableRow["repCostYear"]								= dataRow[COST_YEAR_DONE];
					// The property name goes into repCostSrcTable.
					tableRow["repCostSrcTable"]							= dataRow[COST_PROPERTY];
					tempTable.Rows.Add(tableRow);
				}

				//Save temp data
				dbAccess.TransactionStart();
				// Saves the new rows keyed on repId inside a transaction. If anything in the try
				// block throws, the catch rolls back, logs, and rethrows a new Exception carrying
				// only the original message.
				dbAccess.TableDataSave(tempTable, "repId", null);
				// The commit must come before the read-back, because the totals and detail queries
				// read ReportTemp from the database rather than from tempTable.
				dbAccess.TransactionCommit();

				//Load data from temp ordered by date
				resultTable												= dbAccess.TableDataLoadFreeSQL(SQL_SUMMARIZED_DATA,
					"ReportTemp", new System.Collections.ArrayList(new object[]{m_parameter.dateStart, 
																				  m_parameter.dateEnd}));
			}
			catch(System.Exception ex)
			{
				//Log errors
				PTMCSession.LogEventToFile(ex, resultTable);
				//Rollback transaction
				dbAccess.TransactionRollBack();
				//Raise exception
				throw new System.Exception(ex.Message);
			}

			//Calculate year totals ------------------------------------------------------------------
			decimal									totalExpences			= new decimal(0);
			// The grand totals are built by adding up the per-year sums, so they always equal the
			// sum of the year totals.
			decimal									totalRentIncome			= new decimal(0);
			decimal									totalOtherIncome		= new decimal(0);

			// These hashtables map a year to that year's total. Years missing from a hashtable get
			// zero on the detail rows.
			System.Collections.Hashtable			expranceYearHash		= new System.Collections.Hashtable();
			System.Collections.Hashtable			rentYearHash			= new System.Collections.Hashtable();
			System.Collections.Hashtable			otherYearHash			= new System.Collections.Hashtable();
			

			//Get total expence for each tax year as HASH ---
			tempTable												= dbAccess.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_EXPENSE,
				"ReportTemp", new System.Collections.ArrayList(new object[]{m_parameter.dateStart, 
																			  m_parameter.dateEnd}));

			for(int i = 0; i < tempTable.Rows.Count; i++)
			{
				// Column 0 is the summed amount and column 1 is repCostYear, following the select
				// list order.
				int									year				= Convert.ToInt32(tempTable.Rows[i][1]);
				decimal								expence				= Convert.ToDecimal(tempTable.Rows[i][0]);
				// The group-by returns each year once, so Add meets no duplicate key.
				expranceYearHash.Add(year, expence);

				totalExpences										+= expence;
			}
			//----------------------------------------------

			//Get total rent income for each tax year as HASH ---
			tempTable												= new DataTable();
			// Reads the yearly rent sums, which are restricted to dated rows inside the range.
			tempTable												= dbAccess.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_RENT_INCOME,
				"ReportTemp", new System.Collections.ArrayList(new object[]{m_parameter.dateStart, 
																			  m_parameter.dateEnd}));

			// For example, rows for 2022 summing to 12000 give rentYearHash[2022] = 12000, and
			// totalRentIncome grows by 12000.
			for(int i = 0; i < tempTable.Rows.Count; i++)
			{
				int									year				= Convert.ToInt32(tempTable.Rows[i][1]);
				decimal								income				= Convert.ToDecimal(tempTable.Rows[i][0]);
				rentYearHash.Add(year, income);

				totalRentIncome										+= income;
			}
			//--------------------------------------------------


			//Get total other income for each tax year as HASH ---
			tempTable												= new DataTable();
			// Reads the yearly sums of other income, which follow the same date restriction as
			// rent.
			tempTable												= dbAccess.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_OTHER_INCOME,
				"ReportTemp", new System.Collections.ArrayList(new object[]{m_parameter.dateStart, 
																			  m_parameter.dateEnd}));

			// Each year key is added once, and its amount also feeds totalOtherIncome.
			for(int i = 0; i < tempTable.Rows.Count; i++)
			{
				int									year				= Convert.ToInt32(tempTable.Rows[i][1]);
				decimal								income				= Convert.ToDecimal(tempTable.Rows[i][0]);
				otherYearHash.Add(year, income);

				totalOtherIncome									+= income;
			}
			//--------------------------------------------------


			//Update summarizid data with income and expence for each year
			resultTable.Columns.Add(COL_YEAR_TOTAL_EXPENCES, typeof(decimal));
			// The four year-total columns are added to the read-back table and filled for every
			// row below.
			resultTable.Columns.Add(COL_YEAR_TOTAL_RENT_INCOME, typeof(decimal));
			resultTable.Columns.Add(COL_YEAR_TOTAL_OTHER_INCOME, typeof(decimal));
			resultTable.Columns.Add(COL_YEAR_TOTAL_PROFIT, typeof(decimal));


			// Every row of a year gets the same totals. For example, rent 12000, other income 500
			// and expenses 4000 for 2022 give 8500 on each 2022 row.
			for(int i = 0; i < resultTable.Rows.Count; i++)
			{
				DataRow										row					= resultTable.Rows[i];
				// The row's year selects the entry in each hashtable.
				int											year				= Convert.ToInt32(row["repCostYear"]);

				//Rents
				if(rentYearHash.ContainsKey(year) == true)
				{
					// The hashtable value is a decimal, matching the column type.
					row[COL_YEAR_TOTAL_RENT_INCOME]				= rentYearHash[year];
				}
				else
				{
					// A year with no rent gets zero, so the profit below never adds a DBNull.
					row[COL_YEAR_TOTAL_RENT_INCOME]				= 0;
				}

				//Other income
				if(otherYearHash.ContainsKey(year) == true)
				{
					// Other income for the year comes from rows typed 'OtherIncome'.
					row[COL_YEAR_TOTAL_OTHER_INCOME]			= otherYearHash[year];
				}
				else
				{
					// A year with no other income gets zero.
					row[COL_YEAR_TOTAL_OTHER_INCOME]			= 0;
				}

				//Expences
				if(expranceYearHash.ContainsKey(year) == true)
				{
					// Expenses for the year include undated rows whose repCostYear is that year.
					row[COL_YEAR_TOTAL_EXPENCES]			= expranceYearHash[year];
				}
				else
				{
					// A year with no expenses gets zero, so its profit is just its income.
					row[COL_YEAR_TOTAL_EXPENCES]			= 0;
				}
				//Calculate year profit
				row[COL_YEAR_TOTAL_PROFIT]					= 
					Convert.ToDecimal(row[COL_YEAR_TOTAL_RENT_INCOME])
					+ Convert.ToDecimal(row[COL_YEAR_TOTAL_OTHER_INCOME])
					- Convert.ToDecimal(row[COL_YEAR_TOTAL_EXPENCES]);
			}

			//Fill result table
			dtProperty.Columns.Add(COL_TOTAL_EXPENCES, typeof(decimal));
			// The summary columns are added to the loaded Portfolio table itself, next to its own
			// columns.
			dtProperty.Columns.Add(COL_TOTAL_RENT_INCOME, typeof(decimal));
			dtProperty.Columns.Add(COL_TOTAL_OTHER_INCOME, typeof(decimal));
			dtProperty.Columns.Add(COL_TOTAL_PROFIT, typeof(decimal));

			// The report range is stored on the summary row so that the first table also carries
			// the period.
			dtProperty.Columns.Add(COL_DATE_START, typeof(DateTime));
			dtProperty.Columns.Add(COL_DATE_END, typeof(DateTime));

			// Only the first portfolio row receives totals. Any other rows stay null in these
			// columns.
			dtProperty.Rows[0][COL_TOTAL_EXPENCES]		= totalExpences;
			dtProperty.Rows[0][COL_TOTAL_RENT_INCOME]		= totalRentIncome;
			dtProperty.Rows[0][COL_TOTAL_OTHER_INCOME]		= totalOtherIncome;
			// Profit is rent plus other income minus expenses. For example, 12000 + 500 - 4000
			// gives 8500.
			dtProperty.Rows[0][COL_TOTAL_PROFIT]		= totalRentIncome + totalOtherIncome - totalExpences;
			// The range is copied from the parameter as given, not from the dates found in the
			// data.
			dtProperty.Rows[0][COL_DATE_START]		= m_parameter.dateStart;
			dtProperty.Rows[0][COL_DATE_END]		= m_parameter.dateEnd;

			//Combine all data sets in one joint dataset and return it
			result.Tables.Add(dtProperty);
			// The tables are added in this order: the portfolio summary first and the detail rows
			// second.
			result.Tables.Add(resultTable);
			return result;
		}

		//Table merge
		private DataTable MergeTwoTables(DataTable hostTable, DataTable sateliteTable)
		{
			// When there is no host yet, the satellite table itself is returned and becomes the
			// host for later merges.
			if(hostTable == null)
			{
				return sateliteTable;
			}

			// Each row is copied by ItemArray, so values match columns by position, not by name.
			// The satellite must keep the host's column order.
			for(int i = 0; i < sateliteTable.Rows.Count; i++)
			{
				hostTable.Rows.Add(sateliteTable.Rows[i].ItemArray);
			}

			// The host is changed in place and returned, so callers must assign the result back.
			return hostTable;
		}

	}
}

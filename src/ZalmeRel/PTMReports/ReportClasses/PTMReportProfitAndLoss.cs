/*
 * Builds a profit and loss data set for one property over the date range held in m_parameter.
 * ProcessReport runs one query per income or cost source, each returning the same leading columns
 * in the same order, and appends their rows into one table through MergeTwoTables. Other income is
 * first split by the helper's per-tax-year breakdown, and the combined insurance, rate, ground
 * rent, expense, legal and travel rows by its monthly breakdown. The merged rows are written to
 * ReportTemp and read back in date order, and grouped queries on ReportTemp give per-year and
 * overall totals. The returned DataSet holds a one-row summary with totals and the flattened
 * address, then the detail rows, each carrying its year's totals and profit; the ReportParameter
 * setter must be called before ProcessReport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using AlteRix.PTMUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.PTMReports;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Profit and loss report for a property.
	/// </summary>
	public class PTMReportProfitAndLoss: PTMReportBase
	{
		#region Reference to criteria form
		/// <summary>
		/// Criteria for ProcessReport, supplying propertyId, dateStart and dateEnd, the values that
		/// the queries in this class are bound to.
		/// </summary>
		private ReportParameter m_parameter;
		/// <summary>
		/// Write-only: the report reads the criteria only through m_parameter, so this must be set
		/// before ProcessReport runs.
		/// </summary>
		public override object ReportParameter
		{
			set
			{
				// The as cast yields null for a value of any other type, and ProcessReport then
				// fails on its first read of m_parameter.
				m_parameter = value as ReportParameter;
			}
		}
		#endregion
		#region SQL
		private const string SQL_PROPERTY_OTHER_INCOME_54 = @"
	select
		TypePropertyIncomeName						as cost_expence_name,
		PropertyIncomeDateStart						as cost_expence_date,
		PropertyIncomeAmmount						as cost_expence_sum,
		'OtherIncome'								as cost_expence_type,
		YEAR(PropertyIncomeDateStart)				as cost_year_done,

				false								as cost_monthly,
				PropertyIncomeDateStart								as cost_date_start,
				PropertyIncomeDateStart								as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property,

		PropertyIncomeDateEnd
	from
		PropertyIncome,
		TypePropertyIncome
	where
		PropertyIncome.PropertyIncomeTypeId				=	TypePropertyIncome.TypePropertyIncomeId
	and PropertyIncome.PropertyIncomePropertyId			=	@PARAM_1
	and YEAR(PropertyIncome.PropertyIncomeDateEnd)		>=	YEAR(@PARAM_2)
	and YEAR(PropertyIncome.PropertyIncomeDateStart)	<=	YEAR(@PARAM_3)
	order by
		PropertyIncome.PropertyIncomeDateStart
	";
		// Tenant rent payments breakdown
		private const string SQL_YEAR_TOTALS_RENT_INCOME = @"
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
		// Property Other Income Break Down
		private const string SQL_YEAR_TOTALS_OTHER_INCOME = @"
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
		/// Sums every type other than TenantRent and OtherIncome per repCostYear. Fees, finance
		/// charges, mortgage interest and capital rows, maintenance and the combined expenditure
		/// rows therefore all count as expenses, and rows with a NULL repCostDate count whatever
		/// the range. As in the two income totals queries, column 0 is the sum and column 1 the
		/// year, the order ProcessReport reads them in by index.
		/// </summary>
		private const string SQL_YEAR_TOTALS_EXPENSE = @"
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
		private const string SQL_TENANT_RENTS = @"
	select
		(select
			(FName + ' ' + LName)
		from
			Tenant
		where
			TenantRent.TenantId = Tenant.TenantId)	+ IIF(TenantRent.TenantRentAdHoc, ' (Ad-Hoc Rent Payment)', '')
										as cost_expence_name,
		TenantRent.DatePaid							as cost_expence_date,
		TenantRent.AmountPaid						as cost_expence_sum,
		'TenantRent'								as cost_expence_type,
		YEAR(TenantRent.DatePaid)					as cost_year_done,

				false								as cost_monthly,
				TenantRent.DatePaid									as cost_date_start,
				TenantRent.DatePaid									as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property
	from
		TenantRent
	where
		TenantRent.PropertyId	=	@PARAM_1
	and TenantRent.DatePaid		>=	@PARAM_2
	and TenantRent.DatePaid		<=	@PARAM_3
		";
		//Summarizing Table
		private const string SQL_SUMMARIZED_DATA = @"
	select
		ReportTemp.repCostName,
		ReportTemp.repCostDate,
		ReportTemp.repCostSum,
		ReportTemp.repCostType,
		ReportTemp.repCostYear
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
		// Finance Charge
		private const string SQL_FINANCE_CHARGE = @"
    select
        FinanceChargeTypeName                   as cost_expence_name,
        FinanceChargeDate                       as cost_expence_date,
        FinanceChargeValue                      as cost_expence_sum,
        'Finance Charge'                        as cost_expence_type,
        YEAR(FinanceChargeDate)			        as cost_year_done,
        false								    as cost_monthly,
		FinanceChargeDate								as cost_date_start,
		FinanceChargeDate								as cost_date_end,
		'PropertyDetail.PropertyName'		    as cost_property
    from
        FinanceCharge,
        FinanceChargeType,
        MortgageAndLoan
    where
        FinanceCharge.FinanceChargeTypeId   =  FinanceChargeType.FinanceChargeTypeId
    and FinanceCharge.FinanceChargeMALId    =  MortgageAndLoan.MortgageId
    and MortgageAndLoan.PropertyId			=  @PARAM_1
    and FinanceChargeDate			    	>= @PARAM_2
    and FinanceChargeDate			    	<= @PARAM_3
";
		//Property Selling Fee Break Down
		private const string SQL_SELLING_FEE = @"
	select
		SellingFeeDesc.Description				as cost_expence_name,
		SellingFee.DatePaid						as cost_expence_date,
		SellingFee.Cost							as cost_expence_sum,
		'Selling Fee'							as cost_expence_type,
		YEAR(SellingFee.DatePaid)				as cost_year_done,

				false								as cost_monthly,
				SellingFee.DatePaid								as cost_date_start,
				SellingFee.DatePaid								as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property
	from
		SellingFee,
		SellingFeeDesc
	where
		SellingFee.SellingFeeDescId =	SellingFeeDesc.SellingFeeDescId
	and SellingFee.PropertyId		=	@PARAM_1
	and SellingFee.DatePaid			>=	@PARAM_2
	and SellingFee.DatePaid			<=	@PARAM_3
	";
		// Property Purchase Fee Break Down
		private const string SQL_PURCHASE_FEE = @"
	select
		PurchaseFeeDesc.Description				as cost_expence_name,
		PurchaseFee.DatePaid					as cost_expence_date,
		PurchaseFee.Amount						as cost_expence_sum,
		'Purchase Fee'							as cost_expence_type,
		year(PurchaseFee.DatePaid)				as cost_year_done,

				false								as cost_monthly,
				PurchaseFee.DatePaid								as cost_date_start,
				PurchaseFee.DatePaid								as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property
	from
		PurchaseFee,
		PurchaseFeeDesc
	where
		PurchaseFee.PurchaseDescId	=	PurchaseFeeDesc.PurchaseDescId
	and PurchaseFee.PropertyId		=	@PARAM_1
	and PurchaseFee.DatePaid		>=	@PARAM_2
	and PurchaseFee.DatePaid		<=	@PARAM_3
	";
		// Property Maintenance Cost Break Down
		private const string SQL_MAINTENANCE_COST = @"
	select
		PropertyMaintenance.PropMaintenanceDescription		as cost_expence_name,
		PropertyMaintenance.PropMaintenanceDatePaid			as cost_expence_date,
		PropertyMaintenance.PropMaintenanceCost				as cost_expence_sum,
		TypeCost.TypeCostName								as cost_expence_type,
		YEAR(PropertyMaintenance.PropMaintenanceDatePaid)	as cost_year_done,

				false								as cost_monthly,
				PropertyMaintenance.PropMaintenanceDatePaid								as cost_date_start,
				PropertyMaintenance.PropMaintenanceDatePaid								as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property
	from
		PropertyMaintenance,
		TypePropertyMaintenance,
		TypeCost
	where
		PropertyMaintenance.PropMaintenanceTypeID		=	TypePropertyMaintenance.TypePropMaintenanceID
	and PropertyMaintenance.PropMaintenanceTypeCostId	=	TypeCost.TypeCostId
	and PropertyMaintenance.PropMaintenancePropertyID	=	@PARAM_1
	and PropertyMaintenance.PropMaintenanceDatePaid		>=	@PARAM_2
	and PropertyMaintenance.PropMaintenanceDatePaid		<=	@PARAM_3
	";
		// Combination SQL of 
		//		*	Property Insurance	
		//		*	Property Rate
		//		*	Property Ground Rent Payment
		//		*	Property/Land Management and Administration
		//		*	Legal and Professional
		//		*	Travel
		private const string SQL_EXPENDITURES_COMPLEX = @"
(((((
					select
						InsuranceType.Description	as cost_expence_name,
						Insurance.StartDate			as cost_expence_date,
						Insurance.Premium			as cost_expence_sum,
						'Insurance'					as cost_expence_type,
						YEAR(Insurance.StartDate)	as cost_year_done,
						Insurance.Annual			as cost_monthly,
						Insurance.StartDate			as cost_date_start,
						Insurance.ExpiryDate		as cost_date_end
					from
						Insurance,
						InsuranceType
					where
						Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
					and Insurance.PropertyID		=  @PARAM_1
					and Insurance.ExpiryDate		>= @PARAM_2
					and Insurance.StartDate			<= @PARAM_3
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
					Rate.DateEnd					as cost_date_end
				from
					Rate,
					RateType
				where
					Rate.RateTypeId					= RateType.RateTypeId
				and Rate.PropertyId					=  @PARAM_4
				and Rate.DateEnd					>= @PARAM_5
				and Rate.DateStart					<= @PARAM_6
			)
			union all
			select
				'Property Ground Rent Payment'		as cost_expence_name,
				PropertyDetailPayment.PDPDate		as cost_expence_date,
				PropertyDetailPayment.PDPAmmount	as cost_expence_sum,
				'Payment'							as cost_expence_type,
				YEAR(PropertyDetailPayment.PDPDate)	as cost_year_done,
				false								as cost_monthly,
				PropertyDetailPayment.PDPDate								as cost_date_start,
				PropertyDetailPayment.PDPDate								as cost_date_end
			from
				PropertyDetailPayment
			where
				PropertyDetailPayment.PDPPropertyId	 = @PARAM_7
			and PropertyDetailPayment.PDPDate		>= @PARAM_8
			and PropertyDetailPayment.PDPDate		<= @PARAM_9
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
			PropertyExpense.PExpenseEndDate					as cost_date_end
		from
			PropertyExpense,
			TypePropertyExpense
		where
			PropertyExpense.PExpenseTypeId			=	TypePropertyExpense.TypePropertyExpenseId
		and PropertyExpense.PExpensePropertyId		=	@PARAM_10
		and PropertyExpense.PExpenseEndDate			>=	@PARAM_11
		and PropertyExpense.PExpenseStartDate		<=	@PARAM_12
	)
	union all
	select
		Description					as cost_expence_name,
		DatePaid					as cost_expence_date,
		Cost						as cost_expence_sum,
		'Legal and Professional'	as cost_expence_type,
		YEAR(DatePaid)				as cost_year_done,
		false						as cost_monthly,
		DatePaid					as cost_date_start,
		DatePaid					as cost_date_end
	from
		LegalNProf
	where
		LegalNProf.PropertyId		=  @PARAM_13
	and LegalNProf.DatePaid			>= @PARAM_14
	and LegalNProf.DatePaid			<= @PARAM_15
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
	Travel.DatePaid							as cost_date_end
from
	Travel,
	TravelType
where
	Travel.TravelTypeId = TravelType.TravelTypeId
and Travel.PropertyId	=  @PARAM_16
and Travel.DatePaid		>= @PARAM_17
and Travel.DatePaid		<= @PARAM_18
	";
		#endregion
		#region Column name constants
		/// <summary>
		/// Column aliases shared by all source queries. The merge copies rows by position, so these
		/// names matter only where a column is read or written by name.
		/// </summary>
		private const string COST_EXPENCE_NAME	= "cost_expence_name";
		private const string COST_EXPENCE_DATE	= "cost_expence_date";
		private const string COST_EXPENCE_SUM	= "cost_expence_sum";
		private const string COST_EXPENCE_TYPE	= "cost_expence_type";
		private const string COST_YEAR_DONE		= "cost_year_done";
		/// <summary>
		/// Flag passed to the monthly breakdown. In the combined expenditure query it is filled
		/// from the Annual columns of insurance, rate and property expense; every other source sets
		/// it to false.
		/// </summary>
		private const string COST_MONTHLY		= "cost_monthly";
		private const string COST_DATE_START	= "cost_date_start";
		private const string COST_DATE_END		= "cost_date_end";
		/// <summary>
		/// Grand-total columns added to the summary row.
		/// </summary>
		private const string COL_TOTAL_EXPENCES		= "total_expences";
		private const string COL_TOTAL_RENT_INCOME	= "total_rent_income";
		private const string COL_TOTAL_OTHER_INCOME	= "total_other_income";
		private const string COL_TOTAL_PROFIT		= "total_profit";
		#endregion
		#region Column name union constants
		/// <summary>
		/// Per-year columns added to each detail row after it is read back from ReportTemp.
		/// </summary>
		private const string COL_YEAR_TOTAL_EXPENCES		= "year_total_expences";
		private const string COL_YEAR_TOTAL_RENT_INCOME		= "year_total_rent_income";
		private const string COL_YEAR_TOTAL_OTHER_INCOME	= "year_total_other_income";
		private const string COL_YEAR_TOTAL_PROFIT			= "year_total_profit";
		#endregion
		#region Column union constants

		/// <summary>
		/// Same column names as COST_DATE_START and COST_DATE_END. They are used for the monthly
		/// breakdown, the year assignment and the summary's range columns.
		/// </summary>
		private const string COL_DATE_START = "cost_date_start";
		private const string COL_DATE_END = "cost_date_end"; 

		#endregion
		/// <summary>
		/// Clears and refills ReportTemp as working storage and reads every total back from it, so
		/// the totals always reflect the rows saved in this run.
		/// </summary>
		public override DataSet ProcessReport()
		{
			DataSet result		= new DataSet();
			PTMDBAccess db		= new PTMDBAccess();
			// Holds each source query's result in turn before it is appended to dt.
			DataTable dtOrig	= null;
			// combination of all tables data
			DataTable dt		= null;
			PTMReportHelper reportHelper = new PTMReportHelper();

			// Rows[0] supplies the AddressId here and later receives the totals, so at least one
			// PropertyDetail row must match propertyId or this throws.
			DataTable summary = db.TableDataLoad
				(
					"PropertyDetail",
					new PTMDBParameterSimple("PropertyId", m_parameter.propertyId),
					true
				);
			DataTable address = db.TableDataLoad
				(
					"Address",
					new PTMDBParameterSimple("AddressId", summary.Rows[0]["AddressId"]),
					true
				);
			// Replaced by the helper's flattened form, which is merged into the summary row at the
			// end.
			address = reportHelper.FlatternAddressData(address);

			// Tenant Rent payments
			dtOrig = db.TableDataLoadFreeSQL(SQL_TENANT_RENTS, "TenantRent", new ArrayList(new object[]
				{
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			// Both branches leave dt equal to the rent table, because MergeTwoTables returns its
			// second argument when the host is null. Keeping the table even when empty gives dt a
			// schema, so later sources append to it and dt is not null from here on.
			if (dtOrig.Rows.Count != 0)
			{
				dt = MergeTwoTables(dt, dtOrig);
			}
			else
			{
				dt = dtOrig;
			}

            // Other property Income
            dtOrig = db.TableDataLoadFreeSQL(SQL_PROPERTY_OTHER_INCOME_54, "PropertyIncome", new ArrayList(new object[]
                {
                    m_parameter.propertyId,
                    m_parameter.dateStart,
                    m_parameter.dateEnd
                }));
            // here i will convert all the data according to the year
            dtOrig = reportHelper.BreakDownPaymentPerTaxYearPerLine(dtOrig, COST_EXPENCE_DATE, "PropertyIncomeDateEnd", COST_EXPENCE_SUM, m_parameter.dateStart, m_parameter.dateEnd);
            // then remove the income end date
            // this col is just used to calculate start and end date per line
            dtOrig.Columns.Remove("PropertyIncomeDateEnd");
            // PropertyIncomeDateEnd is the tenth column and was removed just above. With it still
            // present, each ItemArray would be longer than the host's nine columns and Rows.Add
            // would throw.
            dtOrig.AcceptChanges();
            if (dtOrig.Rows.Count != 0)
            {
                dt = MergeTwoTables(dt, dtOrig);
            }

            // Property Purchase Fee
            dtOrig = db.TableDataLoadFreeSQL(SQL_PURCHASE_FEE, "PropertyExpense", new ArrayList(new object[]
				{
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));

			// Purchase and selling fees are appended only when present. They carry the fixed types
			// 'Purchase Fee' and 'Selling Fee', which the expense total counts.
			if (dtOrig.Rows.Count != 0)
			{
				dt = MergeTwoTables(dt, dtOrig);
			}

			// Property Selling Fee
			dtOrig = db.TableDataLoadFreeSQL(SQL_SELLING_FEE, "PropertyExpense", new ArrayList(new object[]
				{
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			if (dtOrig.Rows.Count != 0)
			{
				dt = MergeTwoTables(dt, dtOrig);
			}

            // Finance Charge
            dtOrig = db.TableDataLoadFreeSQL(SQL_FINANCE_CHARGE, "FinanceCharge", new ArrayList(new object[]
                {
                    m_parameter.propertyId,
                    m_parameter.dateStart,
                    m_parameter.dateEnd
                }));
            // Finance charges are joined through MortgageAndLoan, so only charges on loans held
            // against this property are included.
            if (dtOrig.Rows.Count != 0)
            {
                dt = MergeTwoTables(dt, dtOrig);
            }

            // Property Mortgage and Loan paid Interest Break Down
            dtOrig = db.TableDataLoadFreeSQL(@"
	select
		'Mortgage Interest Paid'						as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate			as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentInterest		as cost_expence_sum,
		'Mortgage & Loan'								as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)		as cost_year_done,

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
	", "MortgageAndLoanPayment", new ArrayList(new object[]
				{
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			// Interest and capital are read as two separate row sets from the same payments, each
			// skipping zero amounts. Both are typed 'Mortgage & Loan', so capital repaid is
			// totalled as an expense alongside interest.
			if (dtOrig.Rows.Count != 0)
			{
				dt = MergeTwoTables(dt, dtOrig);
			}

			// Property Mortgage and Loan paid Capital Break Down
			dtOrig = db.TableDataLoadFreeSQL(@"
	select
		'Mortgage Capital Paid'							as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate			as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentRepayment		as cost_expence_sum,
		'Mortgage & Loan'								as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)		as cost_year_done,

				false								as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate				as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate				as cost_date_end,
				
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
	", "MortgageAndLoanPayment", new ArrayList(new object[]
				{
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			if (dtOrig.Rows.Count != 0)
			{
				dt = MergeTwoTables(dt, dtOrig);
			}

			// Property Maintenance Cost
			dtOrig = db.TableDataLoadFreeSQL(SQL_MAINTENANCE_COST, "PropertyExpense", new ArrayList(new object[]
				{
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			// Maintenance rows take their type from TypeCost.TypeCostName rather than a fixed
			// label. Any name other than TenantRent or OtherIncome is totalled as an expense.
			if (dtOrig.Rows.Count != 0)
			{
				dt = MergeTwoTables(dt, dtOrig);
			}

			// Collapses the union query into one line: tabs and CRLF pairs become spaces, then
			// runs of spaces shrink to one. The quoted literals inside it contain only single
			// spaces, so they come through unchanged.
			string SQLClean = SQL_EXPENDITURES_COMPLEX;
			// String.Replace replaces every occurrence in one call, so this loop and the CRLF loop
			// finish after a single pass.
			while (SQLClean.IndexOf("\t") >= 0)
			{
				SQLClean = SQLClean.Replace("\t", " ");
			}
			while (SQLClean.IndexOf("\r\n") >= 0)
			{
				SQLClean = SQLClean.Replace("\r\n", " ");
			}
			// Replace scans left to right without rescanning its output, so three spaces become
			// two and need a second pass to reach one. The loop repeats until no double space is
			// left.
			while (SQLClean.IndexOf("  ") >= 0)
			{
				SQLClean = SQLClean.Replace("  ", " ");
			}

			// Eighteen values bound in order to @PARAM_1 through @PARAM_18: six sources, each
			// taking property id, range start and range end. Insurance, rate and property expense
			// rows match when their period overlaps the range; the others match on a single paid
			// date. These rows have no cost_property column, so that host column gets its default
			// on merge.
			dtOrig = db.TableDataLoadFreeSQL(SQLClean, "PropertyExpense", 
				new ArrayList(new object[]
				{
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd,
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd,
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd,
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd,
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd,
					m_parameter.propertyId,
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));

			// here we break completely all the expences per month then run the algorithm after that
			dtOrig = reportHelper.BreakDownTableRecordsAndMonthlyRecord(dtOrig, COL_DATE_START, COL_DATE_END, COST_MONTHLY, m_parameter.dateStart, m_parameter.dateEnd);
			// here we assign the year_expence
			for (int i = 0; i < dtOrig.Rows.Count; i++)
			{
				// Rows from the monthly breakdown take their year and expense date from
				// cost_date_start. DBNull.ToString() is empty, so rows with no start date keep the
				// values the query gave them.
				object temp = dtOrig.Rows[i][COL_DATE_START];
				if (temp.ToString().Length != 0)
				{
					dtOrig.Rows[i][COST_YEAR_DONE]		= Convert.ToDateTime(temp).Year;
					dtOrig.Rows[i][COST_EXPENCE_DATE]	= temp;
				}
			}

			if (dtOrig.Rows.Count != 0)
			{
				dt = MergeTwoTables(dt, dtOrig);
			}
			try
			{
				// AcceptChanges marks every appended row as unchanged before the rows are copied
				// out.
				if(dt != null)
					dt.AcceptChanges();

				// put all to temporary table
				db.TableDataDeleteAll("ReportTemp");
				// The code indexes Rows[0], so the empty load must return at least one row. That
				// row is deleted before the report rows are added.
				DataTable recordTemp = db.TableDataLoadEmpty("ReportTemp");
				recordTemp.Rows[0].Delete();
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					DataRow rowDT		= dt.Rows[i];
					DataRow rowRecord	= recordTemp.NewRow();

					// repId is the key column passed to TableDataSave, and the loop index keeps it
					// unique: three rows give pl_0, pl_1 and pl_2.
					rowRecord["repId"]			= "pl_" + i;
					// Only these six fields reach ReportTemp. cost_monthly, the start and end
					// dates and cost_property stop here.
					rowRecord["repCostDate"]	= rowDT[COST_EXPENCE_DATE];
					rowRecord["repCostName"]	= rowDT[COST_EXPENCE_NAME];
					rowRecord["repCostSum"]		= rowDT[COST_EXPENCE_SUM];
					rowRecord["repCostType"]	= rowDT[COST_EXPENCE_TYPE];
					rowRecord["repCostYear"]	= rowDT[COST_YEAR_DONE];

					recordTemp.Rows.Add(rowRecord);
				}
				// The transaction covers only the save; the delete of ReportTemp above runs before
				// it starts.
				db.TransactionStart();
				db.TableDataSave(recordTemp, "repId", null);
				db.TransactionCommit();

				// dt is replaced by ReportTemp's rows, so from here on it has the repCost column
				// names instead of the cost_expence aliases. Rows are ordered newest year first,
				// then newest date first.
				dt = db.TableDataLoadFreeSQL(SQL_SUMMARIZED_DATA, "ReportTemp", new ArrayList(new object[]
				{
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			}
			catch (Exception ex)
			{
				// Logs the failure with the current dt, rolls back, and throws a new exception
				// that carries only the original message.
				PTMCSession.LogEventToFile(ex, dt);
				db.TransactionRollBack();
				throw new Exception(ex.Message);
			}

			// now calculate everything : TOTAL / YEAR
			decimal totalExpences = 0;
			// Each grand total is the sum of its category's per-year totals. Each Hashtable maps a
			// year to that year's total for one category.
			decimal totalIncome = 0;
			decimal totalOtherIncome = 0;
			Hashtable htExpences = new Hashtable();
			Hashtable htIncome = new Hashtable();
			Hashtable htOtherIncome = new Hashtable();


			// Every totals query uses the same two date bounds as the summary read. Undated rows
			// are kept by the expense total and left out of both income totals.
			dtOrig = db.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_EXPENSE, "ReportTemp", new ArrayList(new object[]
				{
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			for (int i = 0; i < dtOrig.Rows.Count; i++)
			{
				int year			= Convert.ToInt32(dtOrig.Rows[i][1]);
				decimal yearTotal	= Convert.ToDecimal(dtOrig.Rows[i][0]);
				
				// GROUP BY yields one row per distinct year, so Add never meets a repeated key
				// here; a repeated key would make Hashtable.Add throw.
				htExpences.Add(year, yearTotal);
				totalExpences += yearTotal;
			}
			
			// get the income
			dtOrig = new DataTable();
			dtOrig = db.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_RENT_INCOME, "ReportTemp", new ArrayList(new object[]
				{
					m_parameter.dateStart,
					m_parameter.dateEnd
				}));
			for (int i = 0; i < dtOrig.Rows.Count; i++)
			{
				int year			= Convert.ToInt32(dtOrig.Rows[i][1]);
				decimal yearTotal	= Convert.ToDecimal(dtOrig.Rows[i][0]);
				
				htIncome.Add(year, yearTotal);
				totalIncome += yearTotal;
			}
			
			// get the other income
			dtOrig = new DataTable();
			dtOrig = db.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_OTHER_INCOME, "ReportTemp", new ArrayList(new object[]
			{
				m_parameter.dateStart,
				m_parameter.dateEnd
			}));
			for (int i = 0; i < dtOrig.Rows.Count; i++)
			{
				int year			= Convert.ToInt32(dtOrig.Rows[i][1]);
				decimal yearTotal	= Convert.ToDecimal(dtOrig.Rows[i][0]);
				
				htOtherIncome.Add(year, yearTotal);
				totalOtherIncome += yearTotal;
			}

			// now calculate all
			dt.Columns.Add(COL_YEAR_TOTAL_EXPENCES, typeof(decimal));
			dt.Columns.Add(COL_YEAR_TOTAL_RENT_INCOME, typeof(decimal));
			dt.Columns.Add(COL_YEAR_TOTAL_OTHER_INCOME, typeof(decimal));
			dt.Columns.Add(COL_YEAR_TOTAL_PROFIT, typeof(decimal));

			// Processing the per line calculation
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				DataRow dr	= dt.Rows[i];
				int year	= Convert.ToInt32(dr["repCostYear"]);

				// A year with no rows in a category gets 0 for that category.
				if (htIncome.ContainsKey(year))
				{
					dr[COL_YEAR_TOTAL_RENT_INCOME] = htIncome[year];
				}
				else
				{
					dr[COL_YEAR_TOTAL_RENT_INCOME] = 0;
				}
				if (htOtherIncome.ContainsKey(year))
				{
					dr[COL_YEAR_TOTAL_OTHER_INCOME] = htOtherIncome[year];
				}
				else
				{
					dr[COL_YEAR_TOTAL_OTHER_INCOME] = 0;
				}
				if (htExpences.ContainsKey(year))
				{
					dr[COL_YEAR_TOTAL_EXPENCES] = htExpences[year];
				}
				else
				{
					dr[COL_YEAR_TOTAL_EXPENCES] = 0;
				}
				// A year with rent 12000, other income 500 and expenses 4000 gives 8500 on every
				// detail row of that year.
				dr[COL_YEAR_TOTAL_PROFIT]	= Convert.ToDecimal(dr[COL_YEAR_TOTAL_RENT_INCOME])
					+ Convert.ToDecimal(dr[COL_YEAR_TOTAL_OTHER_INCOME])
					- Convert.ToDecimal(dr[COL_YEAR_TOTAL_EXPENCES]);
			}

			// Besides the four totals, the summary row records the report range as DateTime.
			summary.Columns.Add(COL_TOTAL_EXPENCES, typeof(decimal));
			summary.Columns.Add(COL_TOTAL_RENT_INCOME, typeof(decimal));
			summary.Columns.Add(COL_TOTAL_OTHER_INCOME, typeof(decimal));
			summary.Columns.Add(COL_TOTAL_PROFIT, typeof(decimal));
			summary.Columns.Add(COL_DATE_START, typeof(DateTime));
			summary.Columns.Add(COL_DATE_END, typeof(DateTime));

			summary.Rows[0][COL_TOTAL_EXPENCES]		= totalExpences;
			summary.Rows[0][COL_TOTAL_RENT_INCOME]	= totalIncome;
			summary.Rows[0][COL_TOTAL_OTHER_INCOME]	= totalOtherIncome;
			// Same formula applied to the grand totals; if that example year were the only one,
			// this would also be 8500.
			summary.Rows[0][COL_TOTAL_PROFIT]		= totalIncome + totalOtherIncome - totalExpences;
			summary.Rows[0][COL_DATE_START]			= m_parameter.dateStart;
			summary.Rows[0][COL_DATE_END]			= m_parameter.dateEnd;

			// adding address here :
			PTMCHelpers helpers = new PTMCHelpers();
			// The flattened address columns are merged into the summary table by the helper.
			summary = helpers.Merge2Tables(summary, address, true, true);

			// Summary goes in first and detail second, so they are Tables[0] and Tables[1].
			result.Tables.Add(summary);
			result.Tables.Add(dt);

			return result;
		}
		/// <summary>
		/// Appends the satellite rows' values to the host by column position and returns the host;
		/// the satellite table itself is left unchanged. With a null host it returns the satellite
		/// itself, not a copy, which is how the first source becomes dt. A satellite row with more
		/// values than the host has columns makes Rows.Add throw; one with fewer leaves the host's
		/// trailing columns at their defaults.
		/// </summary>
		private DataTable MergeTwoTables(DataTable hostTable, DataTable sateliteTable)
		{
			if (hostTable == null)
			{
				return sateliteTable;
			}
			for (int i = 0; i < sateliteTable.Rows.Count; i++)
			{
				hostTable.Rows.Add(sateliteTable.Rows[i].ItemArray);
			}
			
			return hostTable;
		}
	}
}

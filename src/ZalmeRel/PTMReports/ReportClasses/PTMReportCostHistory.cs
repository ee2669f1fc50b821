// System
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;

// ZalmeRel
using ZalmeRel.ALVORIAEntityForms;

// AlteRix
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Cost history report for a single property.
	/// </summary>

	public class PTMReportCostHistory : PTMReportBase
	{

		/// <summary>
		/// These names are the column aliases that every cost query selects, and they are also the
		/// columns created on retTable. MergeTwoTables copies rows by position and not by name, so
		/// the select-list order in each query must match the order in which retTable's columns are
		/// added.
		/// </summary>
		private const string COST_EXPENCE_NAME ="cost_expence_name", COST_EXPENCE_DATE ="cost_expence_date", COST_EXPENCE_SUM ="cost_expence_sum", COST_EXPENCE_TYPE = "cost_expence_type", COST_YEAR_DONE = "cost_year_done";
		/// <summary>
		/// These hold the period and the recurrence flag of a cost record. Only the general income
		/// and expenditures branch reads them, passing them to the helper that splits multi-dated
		/// records into single-dated ones. Every other query fills them with the paid date twice
		/// and a literal false.
		/// </summary>
		private const string COST_MONTHLY = "cost_monthly", COST_DATE_START ="cost_date_start", COST_DATE_END ="cost_date_end";

		/// <summary>
		/// These are extra columns added to the single property-detail row so the report output
		/// carries the dialog's choices. That row records the selected date range and one Boolean
		/// for each cost category the user ticked.
		/// </summary>
		private const string COL_USE_CAPITALCOST ="useCapitalCost", COL_USE_GIECOST = "useGIECost", COL_USE_INITIALCOST = "useInitialCost", COL_USE_PURCHASECOST = "usePurchaseCost", COL_USE_SELLINGCOST = "useSellingCost", COL_USE_MORTGAGELOAN = "useMortgageLoan", COL_DATE_START = "reportDateStart", COL_DATE_END = "reportDateEnd";
		/// <summary>
		/// These are per-category total columns written onto the property-detail row after all
		/// queries have run. totalAll is the plain sum of the other seven.
		/// </summary>
		private const string COL_TOTAL_CAPITAL="totalCapital", COL_TOTAL_GIE="totalGie", COL_TOTAL_INITIAL="totalInitial", COL_TOTAL_PURCHASE="totalPurchase", COL_TOTAL_SELLING="totalSelling", COL_TOTAL_MORT_CAPITAL="totalMortCapital", COL_TOTAL_MORT_INTEREST = "totalMortInterest",COL_TOTAL_ALL="totalAll";

		/// <summary>
		/// The property key bound as the first parameter of every per-property query. It stays an
		/// empty string until ReportParameter is set, so the setter must be called before
		/// ProcessReport.
		/// </summary>
		private string m_PropertyId = "";

		// the query 0 - summarized data
		//0
		private const string SQL_SUMMARIZED_DATA = @"
	select
		ReportTemp.repCostName,
		count(ReportTemp.repCostDate)	as	repCostDateCount,
		sum(ReportTemp.repCostSum)		as	repCostSum,
		IIF(repCostDateCount = 1, MAX(ReportTemp.repCostDate), 'Multiple Dates') as repCostDate,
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
	group by
		ReportTemp.repCostName,
		ReportTemp.repCostType,
		ReportTemp.repCostYear
	order by
		ReportTemp.repCostYear DESC,
		max(ReportTemp.repCostDate) DESC
	";

		// the query 1 - initial costs only
		//1
		private const string SQL_INITIAL_COST = @"
	select
		PropertyMaintenance.PropMaintenanceDescription		as cost_expence_name,
		PropertyMaintenance.PropMaintenanceDatePaid			as cost_expence_date,
		PropertyMaintenance.PropMaintenanceCost				as cost_expence_sum,
		TypeCost.TypeCostName								as cost_expence_type,
		YEAR(PropertyMaintenance.PropMaintenanceDatePaid)	as cost_year_done,

				false								as cost_monthly,
				PropertyMaintenance.PropMaintenanceDatePaid									as cost_date_start,
				PropertyMaintenance.PropMaintenanceDatePaid									as cost_date_end,
				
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
	and TypeCost.TypeCostId								=	'1'
	order by
		PropertyMaintenance.PropMaintenanceDatePaid DESC
	";

		// the query 2 - capital costs only
		//2
		private const string SQL_CAPITAL_COST = @"
	select
		PropertyMaintenance.PropMaintenanceDescription		as cost_expence_name,
		PropertyMaintenance.PropMaintenanceDatePaid			as cost_expence_date,
		PropertyMaintenance.PropMaintenanceCost				as cost_expence_sum,
		TypeCost.TypeCostName								as cost_expence_type,
		YEAR(PropertyMaintenance.PropMaintenanceDatePaid)	as cost_year_done,
		 
				false								as cost_monthly,
				PropertyMaintenance.PropMaintenanceDatePaid									as cost_date_start,
				PropertyMaintenance.PropMaintenanceDatePaid									as cost_date_end,

		'PropertyDetail.PropertyName'				as cost_property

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
	and TypeCost.TypeCostId								=	'3'
	order by
		PropertyMaintenance.PropMaintenanceDatePaid DESC
	";

		// the query 3 - selling fees
		//3
		private const string SQL_SELLING_FEE = @"
	select
		SellingFeeDesc.Description				as cost_expence_name,
		SellingFee.DatePaid						as cost_expence_date,
		SellingFee.Cost							as cost_expence_sum,
		'Selling Fee'							as cost_expence_type,
		YEAR(SellingFee.DatePaid)				as cost_year_done,

				false								as cost_monthly,
				SellingFee.DatePaid									as cost_date_start,
				SellingFee.DatePaid									as cost_date_end,
				
				'PropertyDetail.PropertyName'		as cost_property
	from
		SellingFee,
		SellingFeeDesc
	where
		SellingFee.SellingFeeDescId =	SellingFeeDesc.SellingFeeDescId
	and SellingFee.PropertyId		=	@PARAM_1
	and SellingFee.DatePaid			>=	@PARAM_2
	and SellingFee.DatePaid			<=	@PARAM_3
	order by
		SellingFee.DatePaid DESC
	";

		// the query 4 - purchase fees
		//4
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
	order by
		PurchaseFee.DatePaid DESC
	";

		// the query 5 - General income and expenditures
		// all tables in one table
		// insurance, rates, ground rent payments, property maintenance, property expences, legal and professional, travel
		//5
		private const string SQL_EXPENDITURES_COMPLEX = @"
((((((
					select
						PropertyMaintenance.PropMaintenanceDescription		as cost_expence_name,
						PropertyMaintenance.PropMaintenanceDatePaid			as cost_expence_date,
						PropertyMaintenance.PropMaintenanceCost				as cost_expence_sum,
						TypeCost.TypeCostName								as cost_expence_type,
						YEAR(PropertyMaintenance.PropMaintenanceDatePaid)	as cost_year_done,
						false												as cost_monthly,
						PropertyMaintenance.PropMaintenanceDatePaid			as cost_date_start,
						PropertyMaintenance.PropMaintenanceDatePaid			as cost_date_end
					from
						PropertyMaintenance,
						TypePropertyMaintenance,
						TypeCost
					where
						PropertyMaintenance.PropMaintenanceTypeID			= TypePropertyMaintenance.TypePropMaintenanceID
					and PropertyMaintenance.PropMaintenanceTypeCostId		= TypeCost.TypeCostId
					and
						(
							TypeCost.TypeCostId								<> '1'
							and
							TypeCost.TypeCostId								<> '3'
						)
					and PropertyMaintenance.PropMaintenancePropertyID		=  @PARAM_1
					and PropertyMaintenance.PropMaintenanceDatePaid			>= @PARAM_2
					and PropertyMaintenance.PropMaintenanceDatePaid			<= @PARAM_3
					order by
						PropertyMaintenance.PropMaintenanceDatePaid DESC
					)
					union all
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
					and Insurance.PropertyID		=  @PARAM_4
					and Insurance.ExpiryDate		>= @PARAM_5
					and Insurance.StartDate			<= @PARAM_6
					order by
						cost_date_end DESC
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
				and Rate.PropertyId					=  @PARAM_7
				and Rate.DateEnd					>= @PARAM_8
				and Rate.DateStart					<= @PARAM_9
				order by
					cost_date_end DESC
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
				PropertyDetailPayment.PDPPropertyId	 = @PARAM_10
			and PropertyDetailPayment.PDPDate		>= @PARAM_11
			and PropertyDetailPayment.PDPDate		<= @PARAM_12
			order by
				cost_date_end DESC
		)
		union all
		select
			PropertyExpense.PExpenseDescription		as cost_expence_name,
			PropertyExpense.PExpenseStartDate		as cost_expence_date,
			PropertyExpense.PExpenseCost			as cost_expence_sum,
			IIF(PropertyExpense.PExpenseTypeId = '1', 'Service & Wages', 'Other') as cost_expence_type,
			YEAR(PropertyExpense.PExpenseStartDate)	as cost_year_done,
			PropertyExpense.PExpenseAnnual			as cost_monthly,
			PropertyExpense.PExpenseStartDate		as cost_date_start,
			PropertyExpense.PExpenseEndDate			as cost_date_end
		from
			PropertyExpense,
			TypePropertyExpense
		where
			PropertyExpense.PExpenseTypeId			=	TypePropertyExpense.TypePropertyExpenseId
		and PropertyExpense.PExpensePropertyId		=	@PARAM_13
		and PropertyExpense.PExpenseEndDate			>=	@PARAM_14
		and PropertyExpense.PExpenseStartDate		<=	@PARAM_15
		order by
			cost_date_end DESC
	)
	union all
	select
		Description					as cost_expence_name,
		DatePaid					as cost_expence_date,
		Cost						as cost_expence_sum,
		'Legal and Professional'	as cost_expence_type,
		YEAR(DatePaid)				as cost_year_done,
		false						as cost_monthly,
		DatePaid						as cost_date_start,
		DatePaid						as cost_date_end
	from
		LegalNProf
	where
		LegalNProf.PropertyId		=  @PARAM_16
	and LegalNProf.DatePaid			>= @PARAM_17
	and LegalNProf.DatePaid			<= @PARAM_18
	order by
		cost_date_end DESC
	)
union all
select
	TravelType.Description			as cost_expence_name,
	Travel.DatePaid					as cost_expence_date,
	Travel.Cost						as cost_expence_sum,
	'Travel'						as cost_expence_type,
	YEAR(Travel.DatePaid)			as cost_year_done,
	false							as cost_monthly,
	Travel.DatePaid								as cost_date_start,
	Travel.DatePaid								as cost_date_end
from
	Travel,
	TravelType
where
	Travel.TravelTypeId = TravelType.TravelTypeId
and Travel.PropertyId	=  @PARAM_19
and Travel.DatePaid		>= @PARAM_20
and Travel.DatePaid		<= @PARAM_21
order by
	cost_date_end DESC
	";


		/// <summary>
		/// Setter for a report params
		/// </summary>
		public override object ReportParameter
		{
			// Write-only. The value is converted with ToString, so any object whose text form is
			// the property id works, and a null value throws NullReferenceException here.
			set
			{
				m_PropertyId = value.ToString();
			}
		}


		/// <summary>
		/// Builds the report data in stages. It asks the user for a date range and categories, then
		/// loads the property and its flattened address. Next it runs one query for each ticked
		/// category, adding each amount to that category's total and appending the rows to
		/// retTable. The combined rows are written into ReportTemp and read back grouped. It
		/// returns the property-detail table as the first table and the grouped costs as the
		/// second, or null when the dialog is cancelled.
		/// </summary>
		public override DataSet ProcessReport( )
		{
			// Holds the two result tables. It is only filled after every query and the ReportTemp
			// round trip have succeeded.
			DataSet retDataSet = new DataSet();
			// Accumulates the raw rows from every selected category before they are written to
			// ReportTemp. It is replaced by the grouped result once the summary query runs.
			DataTable retTable = new DataTable("PropertyExpense");
			DataTable propertyDetailsTable = null;

			// A single access object serves every load, the ReportTemp delete and save, and the
			// transaction calls. This lets the catch block roll back through the same instance
			// that started the transaction.
			PTMDBAccess dbAccess = new PTMDBAccess();

			bool bUsePurchaseCost;
			bool bUseSellingCost;
			bool bUseGieCost;
			bool bUseCapitalCost;
			bool bUseInitialCost;
			bool bUseMortgageLoan;
			
			// These are placeholders only; both are overwritten from the dialog before any query
			// uses them.
			DateTime tmpDateStart = System.DateTime.Now;
			DateTime tmpDateEnd = System.DateTime.Now;

			// helper
			PTMReportHelper reportHelper = new PTMReportHelper();

			// totals
			decimal totalPurchase = 0;
			// Each total is summed from the rows its own query returned, independently of the
			// later grouping in ReportTemp, so the totals do not depend on the summary query's
			// date filter.
			decimal totalSelling = 0;
			decimal totalGie = 0;
			decimal totalCapital = 0;
			decimal totalInitial = 0;
			decimal totalMortCapital = 0;
			decimal totalMortInt = 0;

			// get paramaters from dialog box
			FormDialogReportCostHistory frmDialogCostHistory = new FormDialogReportCostHistory();
			// Cancelling stops before any database access and returns null, so callers must check
			// for null before using the result.
			if( frmDialogCostHistory.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel )
			{
				return null;
			}

			// get settings
			bUseCapitalCost = frmDialogCostHistory.ReportUseCapitalCost;
			// Each flag decides whether its category's query runs at all. An unticked category
			// leaves its total at 0 and contributes no rows.
			bUseGieCost = frmDialogCostHistory.ReportUseGeneralIncomeExpendituresCost;
			bUseInitialCost = frmDialogCostHistory.ReportUseInitialCost;
			bUsePurchaseCost = frmDialogCostHistory.ReportUsePurchaseCosts;
			bUseSellingCost = frmDialogCostHistory.ReportUseSellingCosts;
			// One flag controls two queries, mortgage capital repayments and mortgage interest,
			// each with its own total.
			bUseMortgageLoan = frmDialogCostHistory.ReportUseMortgageAndLoan;

			// The same start and end dates are bound to every query, as the lower and upper bound
			// on paid dates, or as the overlap test for period-based costs.
			tmpDateStart = frmDialogCostHistory.ReportDateStart;
			tmpDateEnd = frmDialogCostHistory.ReportDateEnd;

			// Property Details
			propertyDetailsTable = dbAccess.TableDataLoad(
				"PropertyDetail",
				new PTMDBParameterSimple("PropertyId",m_PropertyId),
				true);

			// Property Details Address  
			DataTable dtableTmp = dbAccess.TableDataLoad(
				"Address",
				new PTMDBParameterSimple("AddressId",propertyDetailsTable.Rows[0]["AddressId"]),
				true);

			// flattern address
			dtableTmp = reportHelper.FlatternAddressData(dtableTmp);

			// add extra columns to table
			propertyDetailsTable.Columns.Add(COL_DATE_END,typeof(DateTime));
			// The added columns start as DBNull on the existing row. The flags and dates are
			// filled in right below, and the totals only after the ReportTemp step succeeds.
			propertyDetailsTable.Columns.Add(COL_DATE_START,typeof(DateTime));
			propertyDetailsTable.Columns.Add(COL_USE_CAPITALCOST,typeof(Boolean));
			propertyDetailsTable.Columns.Add(COL_USE_GIECOST,typeof(Boolean));
			propertyDetailsTable.Columns.Add(COL_USE_INITIALCOST,typeof(Boolean));
			propertyDetailsTable.Columns.Add(COL_USE_MORTGAGELOAN,typeof(Boolean));
			propertyDetailsTable.Columns.Add(COL_USE_PURCHASECOST,typeof(Boolean));
			propertyDetailsTable.Columns.Add(COL_USE_SELLINGCOST,typeof(Boolean));
			propertyDetailsTable.Columns.Add(COL_TOTAL_CAPITAL, typeof(decimal));
			propertyDetailsTable.Columns.Add(COL_TOTAL_GIE, typeof(decimal));
			propertyDetailsTable.Columns.Add(COL_TOTAL_INITIAL, typeof(decimal));
			propertyDetailsTable.Columns.Add(COL_TOTAL_PURCHASE, typeof(decimal));
			propertyDetailsTable.Columns.Add(COL_TOTAL_SELLING, typeof(decimal));
			propertyDetailsTable.Columns.Add(COL_TOTAL_MORT_CAPITAL, typeof(decimal));
			propertyDetailsTable.Columns.Add(COL_TOTAL_MORT_INTEREST, typeof(decimal));
			propertyDetailsTable.Columns.Add(COL_TOTAL_ALL, typeof(decimal));
			// Rows[0] relies on the property lookup returning at least one row. A property id with
			// no match makes this index, and the earlier address lookup, throw.
			propertyDetailsTable.Rows[0][COL_DATE_END] = tmpDateEnd;
			propertyDetailsTable.Rows[0][COL_DATE_START] = tmpDateStart;
			propertyDetailsTable.Rows[0][COL_USE_CAPITALCOST] = bUseCapitalCost;
			propertyDetailsTable.Rows[0][COL_USE_GIECOST] = bUseGieCost;
			propertyDetailsTable.Rows[0][COL_USE_INITIALCOST] = bUseInitialCost;
			propertyDetailsTable.Rows[0][COL_USE_MORTGAGELOAN] = bUseMortgageLoan;
			propertyDetailsTable.Rows[0][COL_USE_PURCHASECOST] = bUsePurchaseCost;
			propertyDetailsTable.Rows[0][COL_USE_SELLINGCOST] = bUseSellingCost;

			// create colums
			retTable.Columns.Add(COST_EXPENCE_NAME,typeof(String));
			// Column order here is the positional contract for MergeTwoTables: name, date, sum,
			// type, year, monthly, start, end, property. Changing this order or the queries'
			// select lists without the other misplaces values.
			retTable.Columns.Add(COST_EXPENCE_DATE,typeof(DateTime));
			retTable.Columns.Add(COST_EXPENCE_SUM,typeof(Decimal));
			retTable.Columns.Add(COST_EXPENCE_TYPE,typeof(String));
			retTable.Columns.Add(COST_YEAR_DONE,typeof(Int16));
			retTable.Columns.Add(COST_MONTHLY,typeof(Int16));
			retTable.Columns.Add(COST_DATE_START,typeof(DateTime));
			retTable.Columns.Add(COST_DATE_END,typeof(DateTime));
			// This column is last, so a query that selects only the first eight columns, such as
			// the general income and expenditures union, still lines up. The missing trailing
			// value gets the column default.
			retTable.Columns.Add("cost_property",typeof(String));
            
			// Capital
			if(bUseCapitalCost)
			{
				// Parameters are positional. @PARAM_1 is the property id, @PARAM_2 the start date
				// and @PARAM_3 the end date, matching the order of the ArrayList.
				DataTable dtCapitalCost = dbAccess.TableDataLoadFreeSQL(SQL_CAPITAL_COST, "PropertyExpense", new ArrayList( new object[] {m_PropertyId,tmpDateStart,tmpDateEnd}));

				// update capital total cost
				if (dtCapitalCost.Rows.Count != 0)
				{
					// A row whose cost is DBNull would make Convert.ToDecimal throw and abort the
					// whole report.
					for (int i = 0; i < dtCapitalCost.Rows.Count; i++)
					{
						// For example, capital rows of 100 and 250.50 leave totalCapital at
						// 350.50.
						totalCapital += Convert.ToDecimal(dtCapitalCost.Rows[i][COST_EXPENCE_SUM]);
					}

					// combine two classes
					retTable = MergeTwoTables(retTable, dtCapitalCost);
				}
			}

			// Mortgage
			if( bUseMortgageLoan)
			{
				// capital
				DataTable dtMortgageCapital = dbAccess.TableDataLoadFreeSQL(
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
	", "MortgageAndLoanPayment", new ArrayList( new object[] {m_PropertyId,tmpDateStart,tmpDateEnd}));

				// update  total cost
				if (dtMortgageCapital.Rows.Count != 0)
				{
					// The capital query skips payments whose repayment part is 0. This keeps
					// interest-only payments from adding zero-value capital rows.
					for (int i = 0; i < dtMortgageCapital.Rows.Count; i++)
					{
						// The amount summed is the repayment column, aliased as cost_expence_sum
						// in the query above.
						totalMortCapital += Convert.ToDecimal(dtMortgageCapital.Rows[i][COST_EXPENCE_SUM]);
					}

					// combine two classes
					retTable = MergeTwoTables(retTable, dtMortgageCapital);
				}

				// interest
				DataTable dtMortgageInterest = dbAccess.TableDataLoadFreeSQL(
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
	", "MortgageAndLoanPayment", new ArrayList( new object[] {m_PropertyId,tmpDateStart,tmpDateEnd}));

				// update  total cost
				if (dtMortgageInterest.Rows.Count != 0)
				{
					// The interest query runs on the same payments but keeps only rows with
					// non-zero interest. A payment with both parts therefore appears twice, once
					// under each name and each total.
					for (int i = 0; i < dtMortgageInterest.Rows.Count; i++)
					{
						// For example, a payment of 300 repayment and 45 interest adds 300 to
						// totalMortCapital and 45 to totalMortInt.
						totalMortInt += Convert.ToDecimal(dtMortgageInterest.Rows[i][COST_EXPENCE_SUM]);
					}

					// combine two classes
					retTable = MergeTwoTables(retTable, dtMortgageInterest);
				}
			}

			// Initial
			if(bUseInitialCost)
			{
				// This is the same query shape as the capital costs, but filtered to cost type '1'
				// instead of '3'.
				DataTable dtInitialCost = dbAccess.TableDataLoadFreeSQL(SQL_INITIAL_COST, "PropertyExpense", new ArrayList( new object[] { m_PropertyId, tmpDateStart, tmpDateEnd} ));

				// update initial total cost
				if (dtInitialCost.Rows.Count != 0)
				{
					for (int i = 0; i < dtInitialCost.Rows.Count; i++)
					{
						// Only rows whose paid date falls inside the range reach this sum, because
						// the query filters on both bounds.
						totalInitial += Convert.ToDecimal(dtInitialCost.Rows[i][COST_EXPENCE_SUM]);
					}

					// combine two classes
					retTable = MergeTwoTables(retTable, dtInitialCost);
				}

			}
            
			//Purchase fees
			if (bUsePurchaseCost)
			{
				// Purchase fee rows carry the literal type 'Purchase Fee'. Together with the
				// description they become the grouping key later in ReportTemp.
				DataTable dtPurchase = dbAccess.TableDataLoadFreeSQL(SQL_PURCHASE_FEE, "PropertyExpense", new ArrayList( new object[] {m_PropertyId, tmpDateStart, tmpDateEnd}));

				// update purchase total cost
				if (dtPurchase.Rows.Count != 0)
				{
					for (int i = 0; i < dtPurchase.Rows.Count; i++)
					{
						totalPurchase += Convert.ToDecimal(dtPurchase.Rows[i][COST_EXPENCE_SUM]);
					}

					// combine two classes
					retTable = MergeTwoTables(retTable, dtPurchase);
				}
			}

			//Selling fees
			if (bUseSellingCost)
			{
				// This is the same three-parameter pattern as the other single-table queries:
				// property id, start date, end date.
				DataTable dtSelling = dbAccess.TableDataLoadFreeSQL(SQL_SELLING_FEE, "PropertyExpense", new ArrayList( new object[] {m_PropertyId,tmpDateStart,tmpDateEnd}));

				// update selling total cost
				if (dtSelling.Rows.Count != 0)
				{
					for (int i = 0; i < dtSelling.Rows.Count; i++)
					{
						totalSelling += Convert.ToDecimal(dtSelling.Rows[i][COST_EXPENCE_SUM]);
					}

					// combine two classes
					retTable = MergeTwoTables(retTable, dtSelling);
				}
			}

			// General income and expenditures
			if(bUseGieCost)
			{
				// remove tabs
				string SQL_EXPENDITURES_COMPLEX_CLEAN = SQL_EXPENDITURES_COMPLEX;
				// Replace already changes every occurrence in one pass, so the tab and line-break
				// loops finish after a single pass. The result is the whole union statement on one
				// line with single spaces.
				while(SQL_EXPENDITURES_COMPLEX_CLEAN.IndexOf("\t")>= 0)
				{
					SQL_EXPENDITURES_COMPLEX_CLEAN = SQL_EXPENDITURES_COMPLEX_CLEAN.Replace("\t", " ");
				}

				// remove new lines
				while(SQL_EXPENDITURES_COMPLEX_CLEAN.IndexOf("\r\n") >= 0)
				{
					// Only CR LF pairs are replaced, so a lone line feed would stay in the text.
					SQL_EXPENDITURES_COMPLEX_CLEAN = SQL_EXPENDITURES_COMPLEX_CLEAN.Replace("\r\n", " ");
				}

				// remove double spaces
				while(SQL_EXPENDITURES_COMPLEX_CLEAN.IndexOf("  ") >= 0)
				{
					// Replace works on non-overlapping pairs, so the loop is needed. For example,
					// five spaces become three, then two, then one.
					SQL_EXPENDITURES_COMPLEX_CLEAN = SQL_EXPENDITURES_COMPLEX_CLEAN.Replace("  ", " ");
				}

				// The union has seven branches, each taking property id, start and end in that
				// order. The seven identical triples fill @PARAM_1 to @PARAM_21 positionally. For
				// insurance, rates and property expenses the pair acts as an overlap test (record
				// end >= range start and record start <= range end), so a policy running January
				// to December is included for a June to August range.
				DataTable dtGie = dbAccess.TableDataLoadFreeSQL(
					SQL_EXPENDITURES_COMPLEX_CLEAN,
					"PropertyExpense",
					new ArrayList( 
					new object[] {
									 m_PropertyId,tmpDateStart,tmpDateEnd,
									 m_PropertyId,tmpDateStart,tmpDateEnd,
									 m_PropertyId,tmpDateStart,tmpDateEnd,
									 m_PropertyId,tmpDateStart,tmpDateEnd,
									 m_PropertyId,tmpDateStart,tmpDateEnd,
									 m_PropertyId,tmpDateStart,tmpDateEnd,
									 m_PropertyId,tmpDateStart,tmpDateEnd
								 }));

				// break down multi dated records into several single dated records
				dtGie = reportHelper.BreakDownTableRecordsAndMonthlyRecord(dtGie, COST_DATE_START, COST_DATE_END, COST_MONTHLY, tmpDateStart, tmpDateEnd);

				// year done and total sum
				for(int j = 0; j < dtGie.Rows.Count; j++)
				{
					// year done
					object year = dtGie.Rows[j][COST_DATE_START];
					
					// update, but first check, if a record has a valid date
					if(year.ToString().Length != 0)
					{
						// Rows whose start date is DBNull give an empty string and are skipped.
						// For the rest, the year is taken from the start date of each broken-down
						// record, so a record split by month lands in the right year.
						dtGie.Rows[j][COST_YEAR_DONE] = Convert.ToDateTime(year).Year;
						// The start date overwrites the expense date because the ReportTemp copy
						// and the summary query's date filter read only the expense date.
						dtGie.Rows[j][COST_EXPENCE_DATE] = year; 
					}

					// only actual records
					if((DateTime) dtGie.Rows[j][COST_DATE_START] >= tmpDateStart)
					{
						// Only broken-down rows starting on or after the report start count toward
						// totalGie. Earlier rows are still merged, but the summary query's date
						// filter drops them unless their date is null.
						totalGie +=  Convert.ToDecimal(dtGie.Rows[j][COST_EXPENCE_SUM]);
					}
				}

				// combine tables
				if(dtGie.Rows.Count != 0)
				{
					// Appended positionally. These rows have no cost_property value, so that
					// column keeps its default.
					retTable = MergeTwoTables(retTable, dtGie);
				}

			} 
            
			// save and load the data with special select
			try
			{
				// This marks the merged rows as unchanged. retTable is not saved itself; its
				// values are copied into fresh ReportTemp rows below.
				retTable.AcceptChanges();

				// delete all records
				dbAccess.TableDataDeleteAll("ReportTemp");

				// fill up the table
				DataTable savetTable = dbAccess.TableDataLoadEmpty("ReportTemp");

				// delete the placeholder row
				savetTable.Rows[0].Delete();

				// The copy uses only six fields. Period, recurrence and property columns are not
				// carried into ReportTemp, so the grouped output cannot show them.
				for(int i = 0; i < retTable.Rows.Count; i++)
				{
					DataRow copyDR = retTable.Rows[i];
					// NewRow gives the ReportTemp schema, so the named assignments below must
					// match ReportTemp's column names.
					DataRow newDR = savetTable.NewRow();

					// value
					newDR["repId"] = "xz_"+i;
					// The key is built from the loop index. It is unique within one run, and
					// ReportTemp was emptied first, so no earlier run's key can collide.
					newDR["repCostDate"] = copyDR[COST_EXPENCE_DATE];
					newDR["repCostName"] = copyDR[COST_EXPENCE_NAME];
					newDR["repCostSum"] = copyDR[COST_EXPENCE_SUM];
					newDR["repCostType"] = copyDR[COST_EXPENCE_TYPE];
					newDR["repCostYear"] = copyDR[COST_YEAR_DONE];

					// add 
					savetTable.Rows.Add(newDR);
				}

				// save data
				dbAccess.TransactionStart();
				// Rows are saved keyed on repId inside the transaction started just before, so a
				// failure before the commit goes to the rollback in the catch block.
				dbAccess.TableDataSave(savetTable,"repId",null);
				// After the commit, the summary query reads ReportTemp back. Rows sharing name,
				// type and year collapse into one with their summed cost. The date is kept only
				// when the group has a single date, otherwise it becomes 'Multiple Dates'. For
				// example, two 2020 rows named "Boiler repair" costing 100 and 50 become one row
				// of 150.
				dbAccess.TransactionCommit();

				// load data
				retTable = dbAccess.TableDataLoadFreeSQL( SQL_SUMMARIZED_DATA, "ReportTemp", new ArrayList (new object[] {tmpDateStart,tmpDateEnd}));

			} 
			catch(Exception e)
			{
				// The failing exception is logged together with the rows gathered so far, before
				// the rollback.
				PTMCSession.LogEventToFile(e,retTable);
				
				// The rethrown exception carries only the message, not the original type or stack
				// trace.
				dbAccess.TransactionRollBack();
				throw new Exception(e.Message);
			}

			// update table with totals
			propertyDetailsTable.Rows[0][COL_TOTAL_CAPITAL] = totalCapital;
			// The totals are written only after the ReportTemp step succeeded, so a failure leaves
			// no partial totals on the row.
			propertyDetailsTable.Rows[0][COL_TOTAL_GIE] = totalGie;
			propertyDetailsTable.Rows[0][COL_TOTAL_INITIAL] = totalInitial;
			propertyDetailsTable.Rows[0][COL_TOTAL_PURCHASE] = totalPurchase;
			propertyDetailsTable.Rows[0][COL_TOTAL_MORT_CAPITAL] = totalMortCapital;
			propertyDetailsTable.Rows[0][COL_TOTAL_MORT_INTEREST] = totalMortInt;
			propertyDetailsTable.Rows[0][COL_TOTAL_SELLING] = totalSelling;
			// For example, capital 1000, general income and expenditures 200, mortgage interest 50
			// and every other total 0 give totalAll 1250. The general total counts only rows
			// starting inside the range, as summed above.
			propertyDetailsTable.Rows[0][COL_TOTAL_ALL] = totalCapital + totalGie + totalInitial + totalPurchase + totalMortCapital + totalMortInt + totalSelling;
			// AcceptChanges commits the added columns and values on the row before it is merged
			// with the address data.
			propertyDetailsTable.AcceptChanges();

			// merge datatables
			PTMCHelpers helper = new PTMCHelpers();
			// This attaches the flattened address columns from dtableTmp to the property-detail
			// table. The result replaces the local table that goes into the DataSet.
			propertyDetailsTable = helper.Merge2Tables(propertyDetailsTable,dtableTmp,true,true);

			// Table order is fixed: the property detail first, with flags, dates, totals and
			// address, then the grouped costs.
			retDataSet.Tables.Add(propertyDetailsTable);
			retDataSet.Tables.Add(retTable);

			return retDataSet;
		}

		/// <summary>
		/// Helper routine to append the rows of one table to another
		/// </summary>
		private DataTable MergeTwoTables(DataTable hostTable, DataTable sateliteTable)
		{
			// Rows are added from ItemArray, so values land by position, not by column name. A
			// satellite row with fewer values leaves the host's trailing columns at their
			// defaults. One with more values than the host has columns makes Rows.Add throw.
			for(int i = 0; i < sateliteTable.Rows.Count; i++)
			{
				hostTable.Rows.Add(sateliteTable.Rows[i].ItemArray);
			}

			// The host table is changed in place and also returned. Callers assign the result back
			// to retTable, which refers to the same object.
			return hostTable;
		}

	}

}

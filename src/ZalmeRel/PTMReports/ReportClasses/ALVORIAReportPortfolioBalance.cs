/*
 * Builds a portfolio cash-balance report over a date range and starting balance that the user
 * picks in a dialog. Several SQL queries pull income and cost lines for one portfolio, each giving
 * the same nine aliased columns so that MergeTwoTables can append their rows by position into one
 * table. That table is written to the shared ReportTemp table and read back in year and date
 * order. Per-year income and expense totals from ReportTemp, plus a running balance, are then
 * attached to every line. ReportParameter must be set before ProcessReport, since every source
 * query filters on the stored portfolio id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DataDynamics.ActiveReports;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix;
using AlteRix.ALVORIAUtils;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.PTMReports.ReportClasses
{
    /// <summary>
    /// A report whose data is built entirely in ProcessReport; the SQL constants below are its
    /// sources, and the cost_* aliases they share are what let their rows be stacked into one
    /// table.
    /// </summary>
    public class ALVORIAReportPortfolioBalance : PTMReportBase
    {
        /// <summary>
        /// Other income is labelled 'TenantRent', so it is later credited and counted as income
        /// like rent. Overlap is tested on years only: an income running 2019 to 2021 passes for a
        /// range inside 2020, because 2021 &gt;= 2020 and 2019 &lt;= 2020. The extra tenth column
        /// PropertyIncomeDateEnd exists only for the breakdown helper and is removed before
        /// merging.
        /// </summary>
        private const string SQL_PROPERTY_OTHER_INCOME_54 = @"
	select
		TypePropertyIncomeName						as cost_expence_name,
		PropertyIncomeDateStart						as cost_expence_date,
		PropertyIncomeAmmount						as cost_expence_sum,
		'TenantRent'								as cost_expence_type,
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
        /// Income totals per year from ReportTemp: only 'TenantRent' rows dated inside the range,
        /// so dateless rows are left out here, unlike in the expense totals.
        /// </summary>
        private const string SQL_YEAR_TOTALS_INCOME = @"
	select
		sum (repCostSum) as repCostSumTotal,
		repCostYear
	from
		ReportTemp
	where
		repCostType	= 'TenantRent'
	and ReportTemp.repCostDate >= @PARAM_1
	and ReportTemp.repCostDate <= @PARAM_2
	group by
		repCostYear
		";
        /// <summary>
        /// Expense totals per year: every non-'TenantRent' row that is either dateless or dated
        /// inside the range, matching the rows that SQL_SUMMARIZED_DATA lists.
        /// </summary>
        private const string SQL_YEAR_TOTALS_EXPENSE = @"
	select
		sum (repCostSum) as repCostSumTotal,
		repCostYear
	from
		ReportTemp
	where
		repCostType	<> 'TenantRent'
	and	(
		ReportTemp.repCostDate is NULL
	or
		(
			ReportTemp.repCostDate >= @PARAM_1
			and
			ReportTemp.repCostDate <= @PARAM_2
		)
		)
	group by
		repCostYear
		";

        /// <summary>
        /// Rent lines are named after the tenant's first and last name, with a suffix for ad-hoc
        /// payments, and are limited to payments dated inside the range, both ends included.
        /// </summary>
        private const string SQL_TENANT_RENTS = @"
	select
		(select
			(FName + ' ' + LName)
		from
			Tenant
		where
			Tenant.TenantId = TenantHistory.TenantId) + IIF(TenantRent.TenantRentAdHoc, ' (Ad-Hoc Rent Payment)', '')
													as cost_expence_name,
		TenantRent.DatePaid								as cost_expence_date,
		TenantRent.AmountPaid							as cost_expence_sum,
		'TenantRent'									as cost_expence_type,
		YEAR(TenantRent.DatePaid)						as cost_year_done,

				false								as cost_monthly,
				TenantRent.DatePaid								as cost_date_start,
				TenantRent.DatePaid								as cost_date_end,

		PropertyDetail.PropertyName						as cost_property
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
        /// The row order set here (year, then date, then repCostSrcTable, which holds the property
        /// name, then line name) is the order in which ProcessReport accumulates the running
        /// balance.
        /// </summary>
        private const string SQL_SUMMARIZED_DATA = @"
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
		ReportTemp.repCostYear ASC,
		ReportTemp.repCostDate ASC,
		ReportTemp.repCostSrcTable,
		ReportTemp.repCostName
	";

        /// <summary>
        /// Selling fees are single-dated expense lines named by their fee description; cost_monthly
        /// is false and both period dates equal the payment date.
        /// </summary>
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

        /// <summary>
        /// Purchase fees take the same single-dated shape as selling fees, typed 'Purchase Fee'.
        /// </summary>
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

        /// <summary>
        /// The maintenance type shown comes from TypeCost, so each cost type forms its own expense
        /// type; TypePropertyMaintenance is joined but only restricts rows to those with a matching
        /// type.
        /// </summary>
        private const string SQL_MAINTENANCE_COST = @"
	select
		PropertyMaintenance.PropMaintenanceDescription		as cost_expence_name,
		PropertyMaintenance.PropMaintenanceDatePaid			as cost_expence_date,
		PropertyMaintenance.PropMaintenanceCost				as cost_expence_sum,
		TypeCost.TypeCostName								as cost_expence_type,
		YEAR(PropertyMaintenance.PropMaintenanceDatePaid)	as cost_year_done,

				false								as cost_monthly,
				PropertyMaintenance.PropMaintenanceDatePaid as cost_date_start,
				PropertyMaintenance.PropMaintenanceDatePaid as cost_date_end,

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

        /// <summary>
        /// One line per capital repayment; payments with a zero repayment are skipped, so one
        /// payment can give up to two lines together with the interest query.
        /// </summary>
        private const string SQL_REPORT_MORTGAGE_LOAN_CAPITAL_2 = @"
	select
		'Mortgage Capital Paid'								as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate				as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentRepayment			as cost_expence_sum,
		'Mortgage & Loan'									as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)			as cost_year_done,

				false								as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate       as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate       as cost_date_end,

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
        /// Interest half of each payment, skipped when zero, typed 'Mortgage &amp; Loan' like the
        /// capital line.
        /// </summary>
        private const string SQL_REPORT_MORTGAGE_LOAN_INTEREST_2 = @"
	select
		'Mortgage Interest Paid'						as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate			as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentInterest		as cost_expence_sum,
		'Mortgage & Loan'								as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)		as cost_year_done,

				false								as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate	as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate	as cost_date_end,

		PropertyDetail.PropertyName						as cost_property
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

        /// <summary>
        /// A union of insurance, rates, ground rent, property expenses, legal and travel costs.
        /// Insurance, rates and property expenses are chosen by period overlap (end &gt;= start of
        /// range and start &lt;= end of range) and carry their Annual flag and real start and end
        /// dates for the breakdown helper. The other sources are single-dated. Parameters are
        /// numbered in portfolio, start, end triples, one triple per sub-select.
        /// </summary>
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
						Insurance.ExpiryDate		as cost_date_end,
						PropertyDetail.PropertyName	as cost_property
					from
						Insurance,
						InsuranceType,
						PropertyDetail
					where
						Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
					and Insurance.PropertyID		=  PropertyDetail.PropertyId
					and PropertyDetail.PortfolioId	=  @PARAM_1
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
					Rate.DateEnd					as cost_date_end,
					PropertyDetail.PropertyName		as cost_property
				from
					Rate,
					RateType,
					PropertyDetail
				where
					Rate.RateTypeId					=  RateType.RateTypeId
				and Rate.PropertyID					=  PropertyDetail.PropertyId
				and PropertyDetail.PortfolioId		=  @PARAM_4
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
				PropertyDetailPayment.PDPDate		as cost_date_start,
				PropertyDetailPayment.PDPDate		as cost_date_end,
				PropertyDetail.PropertyName			as cost_property
			from
				PropertyDetailPayment,
				PropertyDetail
			where
				PropertyDetail.PortfolioId			=	@PARAM_7
			and PropertyDetailPayment.PDPPropertyId	=	PropertyDetail.PropertyId
			and PropertyDetailPayment.PDPDate		>=	@PARAM_8
			and PropertyDetailPayment.PDPDate		<=	@PARAM_9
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
			PropertyExpense.PExpenseTypeId			=	TypePropertyExpense.TypePropertyExpenseId
		and PropertyExpense.PExpensePropertyId		=	PropertyDetail.PropertyId
		and PropertyDetail.PortfolioId				=	@PARAM_10
		and PropertyExpense.PExpenseEndDate			>=	@PARAM_11
		and PropertyExpense.PExpenseStartDate		<=	@PARAM_12
	)
	union all
	select
		LegalNProf.Description		as cost_expence_name,
		LegalNProf.DatePaid			as cost_expence_date,
		LegalNProf.Cost				as cost_expence_sum,
		'Legal and Professional'	as cost_expence_type,
		YEAR(LegalNProf.DatePaid)	as cost_year_done,
		false						as cost_monthly,
		LegalNProf.DatePaid			as cost_date_start,
		LegalNProf.DatePaid			as cost_date_end,
		PropertyDetail.PropertyName	as cost_property
	from
		LegalNProf,
		PropertyDetail
	where
		LegalNProf.PropertyId		=  PropertyDetail.PropertyId
	and PropertyDetail.PortfolioId	=  @PARAM_13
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
	Travel.DatePaid					as cost_date_start,
	Travel.DatePaid					as cost_date_end,
	PropertyDetail.PropertyName		as cost_property
from
	Travel,
	TravelType,
	PropertyDetail
where
	Travel.TravelTypeId			=  TravelType.TravelTypeId
and Travel.PropertyId			=  PropertyDetail.PropertyId
and PropertyDetail.PortfolioId	=  @PARAM_16
and Travel.DatePaid				>= @PARAM_17
and Travel.DatePaid				<= @PARAM_18
	";

        /// <summary>
        /// Finance charges reach their property through the mortgage or loan they are charged on,
        /// so a charge without a matching MortgageAndLoan row is not listed.
        /// </summary>
        private const string SQL_FINANCE_CHARGE = @"
    select
        FinanceChargeTypeName                   as cost_expence_name,
        FinanceChargeDate                       as cost_expence_date,
        FinanceChargeValue                      as cost_expence_sum,
        'Finance Charge'                        as cost_expence_type,
        YEAR(FinanceChargeDate)			        as cost_year_done,
        false								    as cost_monthly,
		FinanceChargeDate						as cost_date_start,
		FinanceChargeDate						as cost_date_end,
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

        /// <summary>
        /// Column aliases shared by every source query; since rows are appended by position, each
        /// query must return these in this same order.
        /// </summary>
        private const string COST_EXPENCE_NAME = "cost_expence_name";
        private const string COST_EXPENCE_DATE = "cost_expence_date";
        private const string COST_EXPENCE_SUM = "cost_expence_sum";
        private const string COST_EXPENCE_TYPE = "cost_expence_type";
        private const string COST_YEAR_DONE = "cost_year_done";
        private const string COST_MONTHLY = "cost_monthly";
        private const string COST_DATE_START = "cost_date_start";
        private const string COST_DATE_END = "cost_date_end";
        private const string COST_PROPERTY = "cost_property";

        /// <summary>
        /// Columns added to the output tables; COL_DATE_START and COL_DATE_END hold the same text
        /// as COST_DATE_START and COST_DATE_END.
        /// </summary>
        private const string COL_TOTAL_EXPENCES = "total_expences";
        private const string COL_TOTAL_INCOME = "total_income";
        private const string COL_TOTAL_PROFIT = "total_profit";
        private const string COL_YEAR_TOTAL_EXPENCES = "year_total_expences";
        private const string COL_YEAR_TOTAL_INCOME = "year_total_income";
        private const string COL_YEAR_TOTAL_PROFIT = "year_total_profit";
        private const string COL_DATE_START = "cost_date_start";
        private const string COL_DATE_END = "cost_date_end";
        private const string COL_MONEY_CREDIT = "money_credit";
        private const string COL_MONEY_DEBIT = "money_debit";
        private const string COL_MONEY_BALANCE = "money_balance";
        private const string COL_START_BALANCE = "start_balance";

        // General parameters
        private string m_PortfolioId = "";
        /// <summary>
        /// Write-only; the portfolio id is kept as text and passed as the portfolio parameter of
        /// every source query. A null value throws on ToString.
        /// </summary>
        public override object ReportParameter
        {
            set
            {
                this.m_PortfolioId = value.ToString();
            }
        }

        /// <summary>
        /// Returns null if the dialog is cancelled, or else a DataSet with the portfolio totals
        /// table first and the line table second. Source rows are gathered in memory, replace the
        /// whole contents of ReportTemp, and are then read back and annotated with credit, debit,
        /// running balance and per-year totals.
        /// </summary>
        public override DataSet ProcessReport()
        {
            DataSet ds = new DataSet();
            PTMDBAccess dbAccess = new PTMDBAccess();

            // Defaults
            DateTime startDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            decimal startBalance = 0;

            // Data retrieved from database
            DataTable dataTable = null;
            DataTable tempTable = null;

            // Helpers
            PTMReportHelper helper = new PTMReportHelper();

            // let user select start and end and date
            FormDialogReportBalancePortfolio form = new FormDialogReportBalancePortfolio();
            // On cancel nothing is loaded or written and callers get null instead of a DataSet.
            if (form.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
            {
                return null;
            }
            else
            {
                // These three dialog values drive every query and the balance; the dialog defaults
                // above only stand until the user confirms.
                startDate = form.ReportDateStart;
                endDate = form.ReportDateEnd;
                startBalance = form.ReportStartingBalance;
            }
            // The form is released once its values are copied out.
            form.Dispose();
            form = null;

            // Columns - totals
            DataTable totalsTable = dbAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID), true);

            // 1] Rental income
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_TENANT_RENTS, "TenantRent", new ArrayList { m_PortfolioId, startDate, endDate });
            // The first source always sets tempTable, even when empty, so that later merges have a
            // host with the nine-column layout. When it has rows, MergeTwoTables with a null host
            // returns dataTable itself.
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }
            else
            {
                tempTable = dataTable;
            }
            // 1B] Other income
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_PROPERTY_OTHER_INCOME_54, "PropertyIncome", new ArrayList { m_PortfolioId, startDate, endDate });
            // The income rows and the chosen range are passed to the helper, which returns the
            // table that is merged.
            dataTable = helper.BreakDownPaymentPerTaxYearPerLine(dataTable, COST_EXPENCE_DATE, "PropertyIncomeDateEnd", COST_EXPENCE_SUM, startDate, endDate);
            // Rows.Add with an item array longer than the host's columns throws, so the tenth
            // column must go before merging.
            dataTable.Columns.Remove("PropertyIncomeDateEnd");
            dataTable.AcceptChanges();
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // 2] Purchase fee
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_PURCHASE_FEE, "PropertyExpense", new ArrayList { m_PortfolioId, startDate, endDate });
            // From here on, each source is appended only when it returned rows; an empty result
            // leaves tempTable unchanged.
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // 3] Mortgage & Loan 
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_REPORT_MORTGAGE_LOAN_CAPITAL_2, "MortgageAndLoanPayment", new ArrayList { m_PortfolioId, startDate, endDate });
            // Capital and interest are loaded in two queries so each becomes its own line under
            // the same type.
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // 3B] Mortgage & Loan - interest bit only
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_REPORT_MORTGAGE_LOAN_INTEREST_2, "MortgageAndLoanPayment", new ArrayList { m_PortfolioId, startDate, endDate });
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // 4] Selling fee
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_SELLING_FEE, "PropertyExpense", new ArrayList { m_PortfolioId, startDate, endDate });
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // 5] Maintenance 
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_MAINTENANCE_COST, "PropertyExpense", new ArrayList { m_PortfolioId, startDate, endDate });
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // 6] Expenditures - this is a custom made table
            // ie EXPENDITURES (COMPLEX)
            string sql = SQL_EXPENDITURES_COMPLEX;

            // erase whitespaces
            while (sql.IndexOf("\t") >= 0)
                sql = sql.Replace("\t", " ");
            // Each loop repeats until none of its pattern is left, so the SQL ends up on one line
            // with single spaces; for example, four spaces become two and then one.
            while (sql.IndexOf("\r\n") >= 0)
                sql = sql.Replace("\r\n", " ");
            while (sql.IndexOf("  ") >= 0)
                sql = sql.Replace("  ", " ");

            // Values are given in portfolio, start, end triples in the order the @PARAM_n
            // placeholders appear in the unioned sub-selects.
            dataTable = dbAccess.TableDataLoadFreeSQL(sql, "PropertyExpense", new ArrayList { m_PortfolioId, startDate, endDate, m_PortfolioId, startDate, endDate, m_PortfolioId, startDate, endDate, m_PortfolioId, startDate, endDate, m_PortfolioId, startDate, endDate, m_PortfolioId, startDate, endDate, m_PortfolioId, startDate, endDate });

            // customize table
            dataTable = helper.BreakDownTableRecordsAndMonthlyRecord(dataTable, COL_DATE_START, COL_DATE_END, COST_MONTHLY, startDate, endDate);

            // add year to each record
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // After the breakdown, each line's year and shown date are taken again from its
                // cost_date_start, so split periods are filed under the year they start in.
                var startYear = dataTable.Rows[i][COL_DATE_START];

                // DBNull.ToString() gives an empty string, so rows without a start date keep the
                // year and date the query gave them.
                if (startYear.ToString().Length != 0)
                {
                    dataTable.Rows[i][COST_YEAR_DONE] = Convert.ToDateTime(startYear).Year;
                    dataTable.Rows[i][COST_EXPENCE_DATE] = startYear;
                }
            }

            // Appended only after the year fix-up, so the merged rows carry the adjusted year and
            // date.
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // 7] Finance charge
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_FINANCE_CHARGE, "FinanceCharge", new ArrayList { m_PortfolioId, startDate, endDate });
            if (dataTable.Rows.Count != 0)
            {
                tempTable = MergeTwoTables(tempTable, dataTable);
            }

            // produce a table which summarizes the per-line report
            try
            {
                // Accepting changes makes the appended rows unchanged before they are copied out.
                if (tempTable != null)
                {
                    tempTable.AcceptChanges();
                }

                // save report data to the temporary table
                dbAccess.TableDataDeleteAll("ReportTemp");
                // ReportTemp has just been emptied; this empty table is filled with the new lines
                // and saved by key.
                DataTable tableReportTemp = dbAccess.TableDataLoadEmpty("ReportTemp");
                // The comment's initial row is dropped so that only copied lines are saved.
                tableReportTemp.Rows[0].Delete();   // remove initial empty row

                for (int i = 0; i < tempTable.Rows.Count; i++)
                {
                    DataRow tempRow = tempTable.Rows[i];    // line to retrieve from
                    DataRow newLine = tableReportTemp.NewRow();  // line to paste into

                    // Keys are "pl_" plus the row index (pl_0, pl_1, ...), unique within a run
                    // because the table was just emptied.
                    newLine["repId"] = "pl_" + i;
                    newLine["repCostDate"] = tempRow[COST_EXPENCE_DATE];
                    newLine["repCostName"] = tempRow[COST_EXPENCE_NAME];
                    newLine["repCostSum"] = tempRow[COST_EXPENCE_SUM];
                    newLine["repCostType"] = tempRow[COST_EXPENCE_TYPE];
                    newLine["repCostYear"] = tempRow[COST_YEAR_DONE];
                    // repCostSrcTable receives the property name, which the read-back query sorts
                    // by after date.
                    newLine["repCostSrcTable"] = tempRow[COST_PROPERTY];

                    tableReportTemp.Rows.Add(newLine);
                }

                // The save and commit run in one transaction; a failure anywhere in this block is
                // rolled back in the catch.
                dbAccess.TransactionStart();
                dbAccess.TableDataSave(tableReportTemp, "repId", null);

                // After the commit the listing is read back from ReportTemp, so from here
                // tempTable has the rep* columns in SQL_SUMMARIZED_DATA's order, not the cost_*
                // layout.
                dbAccess.TransactionCommit();

                // to produce summarised data BEWTEEN THE DATES SPECIFIED
                tempTable = dbAccess.TableDataLoadFreeSQL(SQL_SUMMARIZED_DATA, "ReportTemp", new ArrayList { startDate, endDate });
            }
            catch (Exception ex)
            {
                // The exception and current table are logged and the transaction rolled back; only
                // the message is carried to callers in the new exception.
                PTMCSession.LogEventToFile(ex, tempTable);
                dbAccess.TransactionRollBack();
                throw new Exception(ex.Message);
            }

            // retrieve year totals
            decimal totalExpenZERO = 0;
            decimal totalIncomZERO = 0;

            // Keys are boxed int years, so the ContainsKey(year) lookups below match by value.
            Hashtable htZERO = new Hashtable();   // key - year, value - totals
            Hashtable htZEROIncome = new Hashtable();   // key - year, value - totals

            // Yearly expense totals: every row whose type is not 'TenantRent', limited like the
            // listing to dateless rows and rows within the chosen dates. The grouping gives
            // one row per year. Column 0 is the sum and column 1 is the year.
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_EXPENSE, "ReportTemp", new ArrayList { startDate, endDate });
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                int key = Convert.ToInt32(dataTable.Rows[i][1]);
                decimal value = Convert.ToDecimal(dataTable.Rows[i][0]);

                // Hashtable.Add throws on a repeated key; the query's grouping gives each year
                // once.
                htZERO.Add(key, value);
                totalExpenZERO += value;
            }

            dataTable = new DataTable();
            // Income totals are built the same way, covering rent and other income since both are
            // typed 'TenantRent'.
            dataTable = dbAccess.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_INCOME, "ReportTemp", new ArrayList { startDate, endDate });
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                int key = Convert.ToInt32(dataTable.Rows[i][1]);
                decimal value = Convert.ToDecimal(dataTable.Rows[i][0]);

                htZEROIncome.Add(key, value);
                totalIncomZERO += value;
            }

            // 3] addi more helper columns - one to account for totals
            tempTable.Columns.Add(COL_YEAR_TOTAL_EXPENCES, typeof(decimal));
            tempTable.Columns.Add(COL_YEAR_TOTAL_INCOME, typeof(decimal));
            tempTable.Columns.Add(COL_YEAR_TOTAL_PROFIT, typeof(decimal));
            // Balance, credit and debit are filled per row below; a row has a value in only one of
            // credit or debit.
            tempTable.Columns.Add(COL_MONEY_BALANCE, typeof(decimal));
            tempTable.Columns.Add(COL_MONEY_CREDIT, typeof(decimal));
            tempTable.Columns.Add(COL_MONEY_DEBIT, typeof(decimal));

            // keep track of the balance
            decimal balance = startBalance;

            // 4] add them to every line
            for (int i = 0; i < tempTable.Rows.Count; i++)
            {
                // Rows are visited in read-back order, so the balance runs by year, then by date.
                DataRow row = tempTable.Rows[i];

                int year = Convert.ToInt32(row["repCostYear"]);
                decimal value = Convert.ToDecimal(row["repCostSum"]);

                // settle balance
                if (row["repCostType"].ToString() == "TenantRent")
                {
                    // Example: a starting balance of 1000 plus a rent line of 500 shows credit 500
                    // and balance 1500.
                    balance += value;
                    row[COL_MONEY_CREDIT] = row["repCostSum"];
                    row[COL_MONEY_DEBIT] = DBNull.Value;
                    row[COL_MONEY_BALANCE] = balance;
                }
                else
                {
                    // Every other type is a cost: a 200 maintenance line after the above shows
                    // debit 200 and balance 1300.
                    balance -= value;
                    row[COL_MONEY_CREDIT] = DBNull.Value;
                    row[COL_MONEY_DEBIT] = row["repCostSum"];
                    row[COL_MONEY_BALANCE] = balance;
                }

                // A year with no income total gets 0, so the profit subtraction below always has
                // two numbers.
                if (htZEROIncome.ContainsKey(year))
                    row[COL_YEAR_TOTAL_INCOME] = htZEROIncome[year];
                else
                    row[COL_YEAR_TOTAL_INCOME] = 0;

                if (htZERO.ContainsKey(year))
                    row[COL_YEAR_TOTAL_EXPENCES] = htZERO[year];
                else
                    row[COL_YEAR_TOTAL_EXPENCES] = 0;


                // Example: a year with income 6000 and expenses 2500 shows 3500 on every line of
                // that year.
                row[COL_YEAR_TOTAL_PROFIT] = Convert.ToDecimal(row[COL_YEAR_TOTAL_INCOME]) - Convert.ToDecimal(row[COL_YEAR_TOTAL_EXPENCES]);

            }

            // normal tables don't have these columns
            totalsTable.Columns.Add(COL_TOTAL_EXPENCES, typeof(decimal));
            totalsTable.Columns.Add(COL_TOTAL_INCOME, typeof(decimal));
            totalsTable.Columns.Add(COL_TOTAL_PROFIT, typeof(decimal));
            totalsTable.Columns.Add(COL_DATE_START, typeof(DateTime));
            totalsTable.Columns.Add(COL_DATE_END, typeof(DateTime));
            totalsTable.Columns.Add(COL_START_BALANCE, typeof(decimal));
            // Rows[0] requires the Portfolio load to have returned the portfolio's row; all totals
            // go on that single row.
            totalsTable.Rows[0][COL_START_BALANCE] = startBalance;
            totalsTable.Rows[0][COL_TOTAL_EXPENCES] = totalExpenZERO;
            totalsTable.Rows[0][COL_TOTAL_INCOME] = totalIncomZERO;
            // The starting balance is included: income 6000, expenses 2500 and a start of 1000
            // give 4500.
            totalsTable.Rows[0][COL_TOTAL_PROFIT] = totalIncomZERO - totalExpenZERO + startBalance;
            totalsTable.Rows[0][COL_DATE_START] = startDate;
            totalsTable.Rows[0][COL_DATE_END] = endDate;

            // create data
            ds.Tables.Add(totalsTable);
            // The totals table is added first and the line table second, in that order.
            ds.Tables.Add(tempTable);

            return ds;
        }

        /// <summary>
        /// With a null host, the satellite table itself is returned, not a copy. Otherwise its rows
        /// are appended by position through ItemArray, so the satellite's columns must match the
        /// host's in order and compatible types, and must not outnumber them. The host is returned,
        /// changed in place.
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

using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Balance report for one property, built from rent, other income and every cost table. All
	/// source rows are mapped to one column layout, staged in ReportTemp, read back in date order,
	/// and given a running balance plus yearly and overall totals.
	/// </summary>
	public class PTMReportPortfolioBalanceProperty: PTMReportBase
	{
		#region Configuration SQLs
		//! It construct Property Income(other) records from PropertyIncome and rename fields to ones reuired for report
		/*!
		  \n
		:SQL 54
		  \n
		  \n	select
		  \n		TypePropertyIncomeName						as cost_expence_name,
		  \n		PropertyIncomeDateStart						as cost_expence_date,
		  \n		PropertyIncomeAmmount						as cost_expence_sum,
		  \n		'TenantRent'								as cost_expence_type,
		  \n		YEAR(PropertyIncomeDateStart)				as cost_year_done,
		  \n
	      \n				false								as cost_monthly,
	      \n				PropertyIncomeDateStart				as cost_date_start,
	      \n				PropertyIncomeDateStart				as cost_date_end,
		  \n
		  \n		(select PropertyName from PropertyDetail where PropertyId = PropertyIncome.PropertyIncomePropertyId)				as cost_property,
		  \n
		  \n		PropertyIncomeDateEnd						as PropertyIncomeDateEnd
		  \n	from
		  \n		PropertyIncome,
		  \n		TypePropertyIncome
		  \n	where
		  \n		PropertyIncome.PropertyIncomeTypeId				=	TypePropertyIncome.TypePropertyIncomeId
		  \n	and PropertyIncome.PropertyIncomePropertyId			=	@PARAM_1
		  \n	and YEAR(PropertyIncome.PropertyIncomeDateEnd)		>=	YEAR(@PARAM_2)
		  \n	and YEAR(PropertyIncome.PropertyIncomeDateStart)	<=	YEAR(@PARAM_3)
		  \n	order by
		  \n		PropertyIncome.PropertyIncomeDateStart
		  \n*/
		private const string SQL_PROPERTY_OTHER_INCOME_54 = @"
	select
		TypePropertyIncomeName						as cost_expence_name,
		PropertyIncomeDateStart						as cost_expence_date,
		PropertyIncomeAmmount						as cost_expence_sum,
		'TenantRent'								as cost_expence_type,
		YEAR(PropertyIncomeDateStart)				as cost_year_done,

				false								as cost_monthly,
				PropertyIncomeDateStart				as cost_date_start,
				PropertyIncomeDateStart				as cost_date_end,

		(select PropertyName from PropertyDetail where PropertyId = PropertyIncome.PropertyIncomePropertyId)				as cost_property,

		PropertyIncomeDateEnd						as PropertyIncomeDateEnd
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

		//! It calculates summarized Income for given period of time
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

		//! It construct and return Results Table for given Wealth Property property and time spans
		/*!
		  \n	SQL v 54 
		  \n
		  \n	select
		  \n		(select
		  \n			(FName + ' ' + LName)
		  \n		from
		  \n			Tenant
		  \n		where
		  \n			Tenant.TenantId = TenantHistory.TenantId) + IIF(TenantRent.TenantRentAdHoc, ' (Ad-Hoc Rent Payment)', '')
		  \n																									as cost_expence_name,
		  \n		TenantRent.DatePaid																			as cost_expence_date,
		  \n		TenantRent.AmountPaid																		as cost_expence_sum,
		  \n		'TenantRent'																				as cost_expence_type,
		  \n		YEAR(TenantRent.DatePaid)																	as cost_year_done,
		  \n
	      \n				false																			as cost_monthly,
	      \n				TenantRent.DatePaid																as cost_date_start,
	      \n				TenantRent.DatePaid																as cost_date_end,
		  \n
		  \n		PropertyDetail.PropertyName																	as cost_property
		  \n	from
		  \n		TenantRent,
		  \n		TenantHistory,
		  \n		PropertyDetail
		  \n	where
		  \n		TenantRent.TenancyId		=	TenantHistory.TenantHistoryId
		  \n	and TenantHistory.PropertyId	=	PropertyDetail.PropertyId
		  \n	and PropertyDetail.PropertyId	=	@PARAM_1
		  \n	and TenantRent.DatePaid			>=	@PARAM_2
		  \n	and TenantRent.DatePaid			<=	@PARAM_3
		  \n
		  \n*/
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
	and PropertyDetail.PropertyId	=	@PARAM_1
	and TenantRent.DatePaid			>=	@PARAM_2
	and TenantRent.DatePaid			<=	@PARAM_3
		";

		//! It take expence and income data from report temp table and aggregate it to show empty lines (trousers) in continous way and summarize total sum by each year
		/*!
		  \n SQL v 54 
		  \n
		  \n	select
		  \n		ReportTemp.repCostName,
		  \n		ReportTemp.repCostDate,
		  \n		ReportTemp.repCostSum,
		  \n		ReportTemp.repCostType,
		  \n		ReportTemp.repCostYear,
		  \n		ReportTemp.repCostSrcTable
		  \n	from
		  \n		ReportTemp
		  \n	where
		  \n		ReportTemp.repCostDate is NULL
		  \n	or
		  \n		(
		  \n			ReportTemp.repCostDate >= @PARAM_1
		  \n		and
		  \n			ReportTemp.repCostDate <= @PARAM_2
		  \n		)
		  \n	order by
		  \n		ReportTemp.repCostYear ASC,
		  \n		ReportTemp.repCostDate ASC,
		  \n		ReportTemp.repCostSrcTable,
		  \n		ReportTemp.repCostName
		  \n
		  */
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

		//! It construct valid selling fee expence from Selling Fee records
		/*!
		  \n SQL v 54 
		  \n
		  \n	select
		  \n		SellingFeeDesc.Description					as cost_expence_name,
		  \n		SellingFee.DatePaid							as cost_expence_date,
		  \n		SellingFee.Cost								as cost_expence_sum,
		  \n		'Selling Fee'								as cost_expence_type,
		  \n		YEAR(SellingFee.DatePaid)					as cost_year_done,
	      \n				false								as cost_monthly,
	      \n				SellingFee.DatePaid					as cost_date_start,
	      \n				SellingFee.DatePaid					as cost_date_end,
		  \n		PropertyDetail.PropertyName					as cost_property
		  \n	from
		  \n		SellingFee,
		  \n		SellingFeeDesc,
		  \n		PropertyDetail
		  \n	where
		  \n		SellingFee.SellingFeeDescId =	SellingFeeDesc.SellingFeeDescId
		  \n	and SellingFee.PropertyId		=	PropertyDetail.PropertyId
		  \n	and PropertyDetail.PropertyId	=	@PARAM_1
		  \n	and SellingFee.DatePaid			>=	@PARAM_2
		  \n	and SellingFee.DatePaid			<=	@PARAM_3
		  \n*/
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
	and PropertyDetail.PropertyId	=	@PARAM_1
	and SellingFee.DatePaid			>=	@PARAM_2
	and SellingFee.DatePaid			<=	@PARAM_3
	";

		//! It construct valid purchase fee expence from Purchase Fee records
		/*!
		  \n SQL v 54 
		  \n
		  \n	select
		  \n		PurchaseFeeDesc.Description				as cost_expence_name,
		  \n		PurchaseFee.DatePaid					as cost_expence_date,
		  \n		PurchaseFee.Amount						as cost_expence_sum,
		  \n		'Purchase Fee'							as cost_expence_type,
		  \n		year(PurchaseFee.DatePaid)				as cost_year_done,
		  \n
	      \n				false							as cost_monthly,
	      \n				PurchaseFee.DatePaid						as cost_date_start,
	      \n				PurchaseFee.DatePaid						as cost_date_end,
		  \n
		  \n		PropertyDetail.PropertyName				as cost_property
		  \n	from
		  \n		PurchaseFee,
		  \n		PurchaseFeeDesc,
		  \n		PropertyDetail
		  \n	where
		  \n		PurchaseFee.PurchaseDescId		=	PurchaseFeeDesc.PurchaseDescId
		  \n	and PurchaseFee.PropertyId			=	PropertyDetail.PropertyId
		  \n	and PropertyDetail.PropertyId		=	@PARAM_1
		  \n	and PurchaseFee.DatePaid			>=	@PARAM_2
		  \n	and PurchaseFee.DatePaid			<=	@PARAM_3
		  \n*/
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
	and PropertyDetail.PropertyId	=	@PARAM_1
	and PurchaseFee.DatePaid		>=	@PARAM_2
	and PurchaseFee.DatePaid		<=	@PARAM_3
	";

		//! It construct valid maintenance cost expence from Property Maintenance records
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
	and PropertyDetail.PropertyId						=	@PARAM_1
	and PropertyMaintenance.PropMaintenanceDatePaid		>=	@PARAM_2
	and PropertyMaintenance.PropMaintenanceDatePaid		<=	@PARAM_3
	";

		//! Constructs Mortgage and Loan Capital Repayment
		/*!
		  \n SQL v 54 
		  \n
		  \n	select
		  \n		'Mortgage Capital Paid'					as cost_expence_name,
		  \n		MortgageAndLoanPayment.MALPaymentDate				as cost_expence_date,
		  \n		MortgageAndLoanPayment.MALPaymentRepayment			as cost_expence_sum,
		  \n		'Mortgage & Loan'						as cost_expence_type,
		  \n		YEAR(MortgageAndLoanPayment.MALPaymentDate)			as cost_year_done,
		  \n
	      \n				false							as cost_monthly,
	      \n				MortgageAndLoanPayment.MALPaymentDate				as cost_date_start,
	      \n				MortgageAndLoanPayment.MALPaymentDate				as cost_date_end,
		  \n
		  \n		PropertyDetail.PropertyName					as cost_property
		  \n	from
		  \n		MortgageAndLoanPayment,
		  \n		MortgageAndLoan,
		  \n		PropertyDetail
		  \n	where
		  \n		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
		  \n	and MortgageAndLoan.PropertyId					=	PropertyDetail.PropertyId
		  \n	and PropertyDetail.PropertyId					=	@PARAM_1
		  \n	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
		  \n	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
		  \n	and MortgageAndLoanPayment.MALPaymentRepayment	<> 0
		  \n	order by
		  \n		MortgageAndLoanPayment.MALPaymentDate
		  \n*/
		private const string SQL_REPORT_MORTGAGE_LOAN_CAPITAL_2 = @"
	select
		'Mortgage Capital Paid'						as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate				as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentRepayment			as cost_expence_sum,
		'Mortgage & Loan'						as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)			as cost_year_done,

				false							as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_end,

		PropertyDetail.PropertyName					as cost_property
	from
		MortgageAndLoanPayment,
		MortgageAndLoan,
		PropertyDetail
	where
		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
	and MortgageAndLoan.PropertyId					=	PropertyDetail.PropertyId
	and PropertyDetail.PropertyId					=	@PARAM_1
	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
	and MortgageAndLoanPayment.MALPaymentRepayment	<> 0
	order by
		MortgageAndLoanPayment.MALPaymentDate
	";

		//! Constructs Mortgage and Loan Interest Repayment
		/*!
		  \n SQL v 54 
		  \n
		  \n	select
		  \n		'Mortgage Interest Paid'					as cost_expence_name,
		  \n		MortgageAndLoanPayment.MALPaymentDate				as cost_expence_date,
		  \n		MortgageAndLoanPayment.MALPaymentInterest			as cost_expence_sum,
		  \n		'Mortgage & Loan'						as cost_expence_type,
		  \n		YEAR(MortgageAndLoanPayment.MALPaymentDate)			as cost_year_done,
		  \n
	      \n				false							as cost_monthly,
	      \n				MortgageAndLoanPayment.MALPaymentDate				as cost_date_start,
	      \n				MortgageAndLoanPayment.MALPaymentDate				as cost_date_end,
		  \n
		  \n		PropertyDetail.PropertyName					as cost_property
		  \n	from
		  \n		MortgageAndLoanPayment,
		  \n		MortgageAndLoan,
		  \n		PropertyDetail
		  \n	where
		  \n		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
		  \n	and MortgageAndLoan.PropertyId					=	PropertyDetail.PropertyId
		  \n	and PropertyDetail.PropertyId					=	@PARAM_1
		  \n	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
		  \n	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
		  \n	and MortgageAndLoanPayment.MALPaymentInterest	<> 0
		  \n	order by
		  \n		MortgageAndLoanPayment.MALPaymentDate
		  \n*/
		private const string SQL_REPORT_MORTGAGE_LOAN_INTEREST_2 = @"
	select
		'Mortgage Interest Paid'					as cost_expence_name,
		MortgageAndLoanPayment.MALPaymentDate				as cost_expence_date,
		MortgageAndLoanPayment.MALPaymentInterest			as cost_expence_sum,
		'Mortgage & Loan'						as cost_expence_type,
		YEAR(MortgageAndLoanPayment.MALPaymentDate)			as cost_year_done,

				false							as cost_monthly,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_start,
				MortgageAndLoanPayment.MALPaymentDate								as cost_date_end,

		PropertyDetail.PropertyName					as cost_property
	from
		MortgageAndLoanPayment,
		MortgageAndLoan,
		PropertyDetail
	where
		MortgageAndLoanPayment.MALPaymentMortgageId	=	MortgageAndLoan.MortgageId
	and MortgageAndLoan.PropertyId					=	PropertyDetail.PropertyId
	and PropertyDetail.PropertyId					=	@PARAM_1
	and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_2
	and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_3
	and MortgageAndLoanPayment.MALPaymentInterest	<> 0
	order by
		MortgageAndLoanPayment.MALPaymentDate
	";

		//! It construct and return Expenses Table for given Wealth Property property and time spans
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
					and PropertyDetail.PropertyId	=  @PARAM_1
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
				and PropertyDetail.PropertyId		=  @PARAM_4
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
				PropertyDetail.PropertyId			=	@PARAM_7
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
		and PropertyDetail.PropertyId				=	@PARAM_10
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
	and PropertyDetail.PropertyId	=  @PARAM_13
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
	Travel.DatePaid							as cost_date_end,
	PropertyDetail.PropertyName		as cost_property
from
	Travel,
	TravelType,
	PropertyDetail
where
	Travel.TravelTypeId			=  TravelType.TravelTypeId
and Travel.PropertyId			=  PropertyDetail.PropertyId
and PropertyDetail.PropertyId	=  @PARAM_16
and Travel.DatePaid				>= @PARAM_17
and Travel.DatePaid				<= @PARAM_18
	";

		/// <summary>
		/// Finance charges are tied to the property through MortgageAndLoan.PropertyId rather than
		/// a join to PropertyDetail. The nine output columns follow the same order as the other
		/// cost queries.
		/// </summary>
		private const string SQL_FINANCE_CHARGE = @"
    select
        FinanceChargeTypeName                   as cost_expence_name,
        FinanceChargeDate                       as cost_expence_date,
        FinanceChargeValue                      as cost_expence_sum,
        'Finance Charge'                        as cost_expence_type,
        YEAR(FinanceChargeDate)			        as cost_year_done,
        false								    as cost_monthly,
		FinanceChargeDate							as cost_date_start,
		FinanceChargeDate							as cost_date_end,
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



		#endregion

		#region Table columns

		//! Column table with name of item expence
		private const string COST_EXPENCE_NAME = "cost_expence_name";
		//! Column table with date of item expence
		private const string COST_EXPENCE_DATE = "cost_expence_date";
		//! Column table with sum of item expence
		private const string COST_EXPENCE_SUM = "cost_expence_sum";
		//! Column table with type of item expence
		private const string COST_EXPENCE_TYPE = "cost_expence_type";
		//! Column table with year of item expence
		private const string COST_YEAR_DONE = "cost_year_done";
		//! Column table indicating if item could be repeated monthly
		private const string COST_MONTHLY = "cost_monthly";
		//! Column table indicasting start date of item
		private const string COST_DATE_START = "cost_date_start";
		//! Column table indicasting end date of item
		private const string COST_DATE_END = "cost_date_end";
		//! Column table with property item was attached to
		private const string COST_PROPERTY = "cost_property";
		//! Column table with total expeces from start
		private const string COL_TOTAL_EXPENCES = "total_expences";
		//! Column table with total income from start
		private const string COL_TOTAL_INCOME = "total_income";
		//! Column table with total profit at the moment
		private const string COL_TOTAL_PROFIT = "total_profit";
		//! Column table with total yearly expeces from start
		private const string COL_YEAR_TOTAL_EXPENCES = "year_total_expences";
		//! Column table with total yearly income from start
		private const string COL_YEAR_TOTAL_INCOME = "year_total_income";
		//! Column table with total yearly profit at the moment
		private const string COL_YEAR_TOTAL_PROFIT = "year_total_profit";
		//! Column table with report start date
		private const string COL_DATE_START = "cost_date_start";
		//! Column table with report end date
		private const string COL_DATE_END = "cost_date_end";
		//! Column table with payment money credit
		private const string COL_MONEY_CREDIT = "money_credit";
		//! Column table with payment money debit
		private const string COL_MONEY_DEBIT = "money_debit";
		//! Column table with balance of money for the moment
		private const string COL_MONEY_BALANCE = "money_balance";
		//! Column table with starting balance
		private const string COL_START_BALANCE = "start_balance";
		#endregion

		private string m_PropertyId = "";

		public PTMReportPortfolioBalanceProperty()
		{
		}

		public override object ReportParameter
		{
			set
			{
				m_PropertyId = value.ToString();
			}
		}

		public override DataSet ProcessReport()
		{
			DataSet					retSet					= new DataSet();
			PTMDBAccess				DBAccess				= new PTMDBAccess();
			DateTime				DateStart				= DateTime.Now;
			DateTime				DateEnd					= DateTime.Now;
			decimal					StartingBalance			= 0;
			DataTable				Expences				= null;
			DataTable				Result					= null;
			PTMReportHelper			ReportHelper			= new PTMReportHelper();

			FormDialogReportBalancePortfolio propReport 
				= new FormDialogReportBalancePortfolio();

			// Cancelling the dialog returns null instead of a DataSet, so callers must handle a
			// null result.
			if(propReport.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
			{return null;}
			
			// Fetch date range and starting balance
			DateStart			= propReport.ReportDateStart;
			DateEnd				= propReport.ReportDateEnd;
			StartingBalance		= propReport.ReportStartingBalance;
			// The dialog is disposed only after its dates and starting balance have been copied
			// out.
			propReport.Dispose();
			propReport			= null;

			// Rows[0] assumes the property id matches a PropertyDetail row. This single row later
			// carries the overall totals.
			DataTable Res			= DBAccess.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", this.m_PropertyId), true);
			DataTable AddressDT		= DBAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", Res.Rows[0]["AddressId"]), true);
			// The address is flattened so it can be merged into the property row at the end.
			AddressDT				= ReportHelper.FlatternAddressData(AddressDT);

			Expences				= DBAccess.TableDataLoadFreeSQL(SQL_TENANT_RENTS, "TenantRent", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			
			// When no rent is found, the empty rent table becomes Result. Later tables are then
			// appended to it and share its column layout.
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}
			else
			{Result = Expences;}
			
			// other income
			DataTable MiscIncome		= DBAccess.TableDataLoadFreeSQL(SQL_PROPERTY_OTHER_INCOME_54, "PropertyIncome", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			// The year-level filter in the other-income query can return rows that fall partly
			// outside the range. This step splits each income row between its start and
			// PropertyIncomeDateEnd, using DateStart and DateEnd as bounds.
			MiscIncome					= ReportHelper.BreakDownPaymentPerTaxYearPerLine(MiscIncome, COST_EXPENCE_DATE, "PropertyIncomeDateEnd", COST_EXPENCE_SUM, DateStart, DateEnd);
			// PropertyIncomeDateEnd is dropped so this table has the same nine columns as the
			// rest. MergeTwoTables copies rows by position, so an extra column would shift values.
			MiscIncome.Columns.Remove("PropertyIncomeDateEnd");
			MiscIncome.AcceptChanges();
			if(MiscIncome.Rows.Count != 0)
			{
				Result = MergeTwoTables(Result, MiscIncome);
			}
			
			//Purchase fee
			Expences					= DBAccess.TableDataLoadFreeSQL(SQL_PURCHASE_FEE, "PropertyExpense", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}
			
			//- Mortgage Loan modification - Capital Payment
			Expences					= DBAccess.TableDataLoadFreeSQL(SQL_REPORT_MORTGAGE_LOAN_CAPITAL_2, "MortgageAndLoanPayment", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}
			
			//- Mortgage Loan modification - Interest Payment
			Expences					= DBAccess.TableDataLoadFreeSQL(SQL_REPORT_MORTGAGE_LOAN_INTEREST_2, "MortgageAndLoanPayment", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}		
			
			//- Selling Fee
			Expences					= DBAccess.TableDataLoadFreeSQL(SQL_SELLING_FEE, "PropertyExpense", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}
						
			//- Maintenance Cost
			Expences					= DBAccess.TableDataLoadFreeSQL(SQL_MAINTENANCE_COST, "PropertyExpense", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}
			
			//- Insurance, rates, payments, expenses, legal and travel
			string SQL_EXPENDITURES_COMPLEX_TEST = SQL_EXPENDITURES_COMPLEX;
			// These loops flatten the query to one line: tabs and CRLFs become spaces, then runs
			// of spaces are squeezed. Each Replace is repeated because one pass over four spaces
			// still leaves two.
			while(SQL_EXPENDITURES_COMPLEX_TEST.IndexOf("\t") >= 0)
			{SQL_EXPENDITURES_COMPLEX_TEST = SQL_EXPENDITURES_COMPLEX_TEST.Replace("\t", " ");}
			while(SQL_EXPENDITURES_COMPLEX_TEST.IndexOf("\r\n") >= 0)
			{SQL_EXPENDITURES_COMPLEX_TEST = SQL_EXPENDITURES_COMPLEX_TEST.Replace("\r\n", " ");}
			while(SQL_EXPENDITURES_COMPLEX_TEST.IndexOf("  ") >= 0)
			{SQL_EXPENDITURES_COMPLEX_TEST = SQL_EXPENDITURES_COMPLEX_TEST.Replace("  ", " ");}
			
			// Every sub-select takes property id, start date and end date, in that order. The
			// array must stay aligned with the @PARAM_n numbering in SQL_EXPENDITURES_COMPLEX.
			Expences					= DBAccess.TableDataLoadFreeSQL(SQL_EXPENDITURES_COMPLEX_TEST, "PropertyExpense",
				new ArrayList(
				new object[] 
				  {m_PropertyId, DateStart, DateEnd,
					 m_PropertyId, DateStart, DateEnd,
					 m_PropertyId, DateStart, DateEnd,
					 m_PropertyId, DateStart, DateEnd,
					 m_PropertyId, DateStart, DateEnd,
					 m_PropertyId, DateStart, DateEnd,
					 m_PropertyId, DateStart, DateEnd}));

			// Insurance, rates and expenses cover a period and carry an annual/monthly flag in
			// cost_monthly. This step expands them into dated records within DateStart..DateEnd.
			Expences	= ReportHelper.BreakDownTableRecordsAndMonthlyRecord(Expences, "cost_date_start", "cost_date_end", COST_MONTHLY, DateStart, DateEnd);


			//- Empty Years corrections
			for(int i=0; i<Expences.Rows.Count; i++)
			{
				// After the breakdown, each row takes its year and display date from
				// cost_date_start, so a split record is counted in the year of its own slice. A
				// DBNull start gives an empty string and the row is left as it was.
				object dateTemp = Expences.Rows[i]["cost_date_start"];
				if(dateTemp.ToString().Length != 0)
				{
					Expences.Rows[i][COST_YEAR_DONE]	= Convert.ToDateTime(dateTemp).Year;
					Expences.Rows[i][COST_EXPENCE_DATE]	= dateTemp;
				}
			}
			
			// Appending happens only after the year fix, so the staged repCostYear values reflect
			// the split dates.
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}
			
			Expences					= DBAccess.TableDataLoadFreeSQL(SQL_FINANCE_CHARGE, "FinanceCharge", new ArrayList(new object[] {m_PropertyId, DateStart, DateEnd}));
			if(Expences.Rows.Count != 0)
			{Result	= MergeTwoTables(Result, Expences);}
			
			try
			{
				// AcceptChanges marks the merged rows as unchanged before they are copied into
				// ReportTemp.
				if(Result != null)
				{Result.AcceptChanges();}
				// ReportTemp is emptied first so only this run's rows are summarised and the "pl_"
				// ids cannot collide with older ones.
				DBAccess.TableDataDeleteAll("ReportTemp");
				
				DataTable ReportTempTable		= DBAccess.TableDataLoadEmpty("ReportTemp");
				// The empty load returns a placeholder row at index 0, which is deleted before the
				// real rows are added.
				ReportTempTable.Rows[0].Delete();
				
				for(int i = 0; i < Result.Rows.Count; i++)
				{
					DataRow				SourceRow			= Result.Rows[i];
					DataRow				DestinationRow		= ReportTempTable.NewRow();
					// The id only needs to be unique within this run, because the table was just
					// cleared.
					DestinationRow["repId"]				= "pl_" + i;
					DestinationRow["repCostDate"]		= SourceRow[COST_EXPENCE_DATE];
					DestinationRow["repCostName"]		= SourceRow[COST_EXPENCE_NAME];
					DestinationRow["repCostSum"]		= SourceRow[COST_EXPENCE_SUM];
					DestinationRow["repCostType"]		= SourceRow[COST_EXPENCE_TYPE];
					DestinationRow["repCostYear"]		= SourceRow[COST_YEAR_DONE];
					// The property name (cost_property) is stored in repCostSrcTable. That column
					// is part of the sort order in SQL_SUMMARIZED_DATA.
					DestinationRow["repCostSrcTable"]	= SourceRow[COST_PROPERTY];
				
					ReportTempTable.Rows.Add(DestinationRow);
				}
				// All staged rows are saved in one transaction. A failure goes to the catch, which
				// rolls back.
				DBAccess.TransactionStart();
				DBAccess.TableDataSave(ReportTempTable, "repId", null);
				DBAccess.TransactionCommit();

				// The read-back is ordered by year, date, repCostSrcTable and name. The running
				// balance below depends on this order. Rows with a NULL date are also included.
				Result		= DBAccess.TableDataLoadFreeSQL(SQL_SUMMARIZED_DATA, "ReportTemp", new ArrayList(new object[]{DateStart, DateEnd}));
			}
			catch(Exception ex)
			{
				// The merged table is logged together with the exception to help trace which
				// source row failed.
				PTMCSession.LogEventToFile(ex, Result);
				DBAccess.TransactionRollBack();
				throw new Exception(ex.Message);
			}
			
			decimal					TotalExpences			= 0;
			decimal					TotalIncome				= 0;
			Hashtable				ExpenseYearSumm			= new Hashtable();
			Hashtable				IncomeYearSumm			= new Hashtable();
			
			//--- Yearly totals EXPENSES
			Expences			= DBAccess.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_EXPENSE, "ReportTemp", new ArrayList(new object[]{DateStart, DateEnd}));
			// Column 1 is repCostYear and column 0 is the sum, as laid out in the totals query.
			// Group by gives one row per year, so Hashtable.Add never sees a duplicate key.
			for(int i = 0; i < Expences.Rows.Count; i++)
			{
				int RowYear				= Convert.ToInt32(Expences.Rows[i][1]);
				decimal RowYearSum		= Convert.ToDecimal(Expences.Rows[i][0]);
				ExpenseYearSumm.Add(RowYear, RowYearSum);
				TotalExpences += RowYearSum;
			}
			Expences			= new DataTable();
			// The new DataTable is replaced immediately by the query result.
			Expences			= DBAccess.TableDataLoadFreeSQL(SQL_YEAR_TOTALS_INCOME, "ReportTemp", new ArrayList(new object[]{DateStart, DateEnd}));
			
			//--- Yearly totals INCOME
			for(int i = 0; i < Expences.Rows.Count; i++)
			{
				// Same column layout as the expense totals: index 0 is the sum, index 1 is the
				// year.
				int RowYear				= Convert.ToInt32(Expences.Rows[i][1]);
				decimal RowYearSum		= Convert.ToDecimal(Expences.Rows[i][0]);
				IncomeYearSumm.Add(RowYear, RowYearSum);
				TotalIncome += RowYearSum;
			}
						
			
			Result.Columns.Add(COL_YEAR_TOTAL_EXPENCES, typeof(decimal));
			Result.Columns.Add(COL_YEAR_TOTAL_INCOME, typeof(decimal));
			Result.Columns.Add(COL_YEAR_TOTAL_PROFIT, typeof(decimal));
			Result.Columns.Add(COL_MONEY_BALANCE, typeof(decimal));
			Result.Columns.Add(COL_MONEY_CREDIT, typeof(decimal));
			Result.Columns.Add(COL_MONEY_DEBIT, typeof(decimal));
			
			// The running balance starts from the balance entered in the dialog. For example, a
			// start of 500, then rent of 1000, then a repair of 300 gives balances of 1500 and
			// 1200.
			decimal CurrentBallance		= StartingBalance;
			
			// Filling up with yearly additional information
			for(int i = 0; i < Result.Rows.Count; i++)
			{
				DataRow Row			= Result.Rows[i];
				int Year			= Convert.ToInt32(Row["repCostYear"]);
				decimal Money		= Convert.ToDecimal(Row["repCostSum"]);

				
				// Only rows typed 'TenantRent' count as credit. Other income is labelled
				// 'TenantRent' in its query for this reason. Every other type is a debit.
				if(Row["repCostType"].ToString() == "TenantRent")
				{
					CurrentBallance += Money;
					Row[COL_MONEY_CREDIT]	= Row["repCostSum"];
					Row[COL_MONEY_DEBIT]	= DBNull.Value;
					Row[COL_MONEY_BALANCE]	= CurrentBallance;
				}
				else
				{
					CurrentBallance -= Money;
					Row[COL_MONEY_CREDIT]	= DBNull.Value;
					Row[COL_MONEY_DEBIT]	= Row["repCostSum"];
					Row[COL_MONEY_BALANCE]	= CurrentBallance;
				}
				
				
				// A year with no income rows shows 0 rather than DBNull, so the profit subtraction
				// below always has numbers to work with.
				if(IncomeYearSumm.ContainsKey(Year))
					{Row[COL_YEAR_TOTAL_INCOME] = IncomeYearSumm[Year];}
				else
					{Row[COL_YEAR_TOTAL_INCOME] = 0;}
					
				if(ExpenseYearSumm.ContainsKey(Year))
					{Row[COL_YEAR_TOTAL_EXPENCES]	= ExpenseYearSumm[Year];}
				else
					{Row[COL_YEAR_TOTAL_EXPENCES]	= 0;}
				
				// This is the profit for the row's year, repeated on every row of that year. For
				// example, income of 12000 and expenses of 8000 in 2015 give 4000 on each 2015
				// row.
				Row[COL_YEAR_TOTAL_PROFIT]	= (Convert.ToDecimal(Row[COL_YEAR_TOTAL_INCOME]) - Convert.ToDecimal(Row[COL_YEAR_TOTAL_EXPENCES]));
			}	
			
			// Add totals for property
			Res.Columns.Add(COL_TOTAL_EXPENCES, typeof(decimal));
			Res.Columns.Add(COL_TOTAL_INCOME, typeof(decimal));
			Res.Columns.Add(COL_TOTAL_PROFIT, typeof(decimal));
			Res.Columns.Add(COST_DATE_START, typeof(DateTime));
			Res.Columns.Add(COST_DATE_END, typeof(DateTime));
			Res.Columns.Add(COL_START_BALANCE, typeof(decimal));
			// The property row carries the report-wide figures and the date range, so the report
			// header can show them beside the address.
			Res.Rows[0][COL_START_BALANCE] = StartingBalance;
			Res.Rows[0][COL_TOTAL_EXPENCES]	= (object)TotalExpences;
			Res.Rows[0][COL_TOTAL_INCOME]	= (object)TotalIncome;
			// Overall profit includes the starting balance. For example, income of 12000, expenses
			// of 8000 and a start of 500 give 4500.
			Res.Rows[0][COL_TOTAL_PROFIT]	= (object)(TotalIncome - TotalExpences + StartingBalance);
			Res.Rows[0][COST_DATE_START]	= (object)DateStart;
			Res.Rows[0][COST_DATE_END]		= (object)DateEnd;
			
			// Merge in address data of the property
			PTMCHelpers		Helper					= new PTMCHelpers();
			// The flattened address columns are merged onto the single property row.
			Res								= Helper.Merge2Tables(Res, AddressDT, true, true);

			// return combined result
			retSet.Tables.Add(Res);
			// Table order matters to consumers: index 0 is the property/header row and index 1 is
			// the detail lines.
			retSet.Tables.Add(Result);
			return retSet;
		}

		#region Helpers	

		//! It returns host table with all rows of satellite table appended
		/*!
		  \param hostTable host table, when null the satellite table is returned
		  \param sateliteTable the satellite table
		  \returns merged host table with extra rows
		*/
		private DataTable MergeTwoTables(DataTable hostTable, DataTable sateliteTable)
		{
			// With no host, the satellite table itself is returned, so the first table merged
			// becomes the accumulator.
			if(hostTable == null)
			{
				return sateliteTable;
			}

			for(int i=0; i<sateliteTable.Rows.Count; i++)
			{
				// Rows are copied by ItemArray, which is positional. Both tables must list the
				// same columns in the same order, or values land in the wrong columns.
				hostTable.Rows.Add(sateliteTable.Rows[i].ItemArray);
			}

			return hostTable;
		}

		#endregion	
	}

}

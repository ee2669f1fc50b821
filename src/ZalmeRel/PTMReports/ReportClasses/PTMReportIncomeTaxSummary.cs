/*
 * Builds an income tax summary for one property and one tax year as a DataSet. The caller first
 * assigns ReportParameter, which fills the fields, and then calls ProcessReport. ProcessReport
 * loads the property detail row, runs a series of queries over the tax-year window, sums each
 * result into local totals, writes those totals into columns added to the property row, and works
 * out profit and the owner's share. When profit is positive it asks CalculateTaxes for a banded
 * tax table. REPORT_COMPLEX_STYLE switches several queries from exact date ranges to whole-year
 * matches that PTMReportHelper then reshapes, and the method finishes by rewriting shared report
 * title resources on PTMGUIDecorator.
 */
using System;
using System.Collections;
using System.Data;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Summary description for PTMReportIncomeTaxSummary.
	/// </summary>
	public class PTMReportIncomeTaxSummary : PTMReportBase
	{
		/// <summary>
		/// Names of the columns that ProcessReport adds to the property row; the tax amount and
		/// payment columns are added only to the band table in CalculateTaxes.
		/// </summary>
		private	const	string	COLUMN_TAX_YEAR_START					= "TaxYearStart";
		private	const	string	COLUMN_TAX_YEAR_END						= "TaxYearEnd";
		private	const	string	COLUMN_TAX_AMMOUNT						= "TaxAmmount";	
		private	const	string	COLUMN_TAX_PAYMENT						= "TaxPayment";	
        private	const	string	COLUMN_OTHER_SALARIES					= "OtherSalaries";
        private	const	string	COLUMN_LOSSES_FROM_PAST_YEAR			= "LossesFromPastYear";		
        private	const	string	COLUMN_TOTAL_SUM_RRI					= "TotalSumRRI";
        private	const	string	COLUMN_TOTAL_SUM_PROP_OTHER_INCOME		= "TotalSumPropOtherIncome";
        private	const	string	COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX		= "TotalSumMaintRepairFix";
        private	const	string	COLUMN_TOTAL_SUM_MORTGAGE_LOAN			= "TotalSumMortgageAndLoan";
        private	const	string	COLUMN_TOTAL_SUM_FINANCE_CHARGES		= "TotalSumFinanceCharges";
        private	const	string	COLUMN_TOTAL_SUM_TOTAL_EXPENCES			= "TotalSumTotalExpences";
        private	const	string	COLUMN_TOTAL_SUM_PROFIT_AND_LOSS		= "TotalSumTotalProfitAndLoss";
        private	const	string	COLUMN_TOTAL_SUM_INCOME_BY_TENANT		= "TotalSumIncomeFromTenants";
        private	const	string	COLUMN_TOTAL_SUM_LEGAL_AND_PROF			= "TotalSumLegalAndProffesional";
        private	const	string	COLUMN_TOTAL_SUM_SERVICE_WAGE_TRAVEL	= "TotalSumServiceWageTravel";
		private	const	string	COLUMN_TOTAL_SUM_OTHER_COST				= "TotalSumOtherCost";
		private	const	string	COLUMN_TOTAL_SUM_BAD_DEBTS				= "TotalSumBadDebts";
        private	const	string	COLUMN_TOTAL_SUM_TEN_PERCENT_WEAR_TEAR	= "TotalSumTenPercWearAndTear";
        private	const	string	COLUMN_PERSENT_OWNERSHIP				= "PersentOwnership";		
        private	const	string	COLUMN_PERSENT_OWNERSHIP_VALUE			= "PersentOwnershipValue";		

		//		SQL to get all Tenant records that are marked as 'BadDebt'  within the Date range given
		private const String SQL_REPORT_INCOME_TAX_DETAIL_BAD_DEBTS_TS = @"
	select
		(TenantRent.AmountOwed - TenantRent.AmountPaid)				as ammount3,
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
		IIF(SumAdHocOwed IS NOT NULL, SumAdHocOwed, ammount3)		as ammount,
		*
	from
		TenantRent,
		TenantHistory
	where
		TenantRent.TenancyId			=	TenantHistory.TenantHistoryId
	and TenantRent.AmountOwed			>	TenantRent.AmountPaid
	and TenantRent.BadDebt				=	true
	and TenantRent.PropertyId			=	@PARAM_1
	and YEAR(TenantRent.DateOwed)		>=	YEAR(@PARAM_2)
	and YEAR(TenantRent.DateOwed)		<=	YEAR(@PARAM_3)
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	";

		/// <summary>
		/// Report inputs, filled by the ReportParameter setter. They must be set before
		/// ProcessReport runs; otherwise the numbers stay zero and both tax-year dates hold the
		/// moment of construction.
		/// </summary>
		private	int		m_currentYear					= 0;
		private decimal m_SalariesOther					= 0;
		private decimal m_LossesPrevYearOther			= 0;
		private decimal m_PercentOwnership				= 0;
		
		private string					m_PropertyID						= "";
		private DateTime				m_TaxYearStart						= DateTime.Now;
		private DateTime				m_TaxYearEnd						= DateTime.Now;

		/// <summary>
		/// Write-only input. It expects an ArrayList in a fixed order: property id, other salaries,
		/// losses from the previous year, percent ownership and year.
		/// </summary>
		public override object ReportParameter
		{
			set
			{
				ArrayList inParams = value as ArrayList;

				this.m_PropertyID = inParams[0].ToString();
				// Direct unboxing casts, so items 1 to 3 must be boxed decimals; a boxed int or
				// double throws InvalidCastException.
				this.m_SalariesOther = (decimal)inParams[1];
				this.m_LossesPrevYearOther = (decimal)inParams[2];
				this.m_PercentOwnership = (decimal)inParams[3];
				// The year goes through ToString and int.Parse, so it may arrive as an int or as a
				// numeric string.
				this.m_currentYear = int.Parse(inParams[4].ToString());
				PTMCSession session = PTMCSession.SessionInstance;
				// The tax year starts in the given year on the session's start month and day and
				// ends in the following year on the session's end month and day. For year Y it
				// runs from Y to Y+1.
				this.m_TaxYearStart = new DateTime(this.m_currentYear, session.CurrentTaxYearDateStart.Month, session.CurrentTaxYearDateStart.Day);
				this.m_TaxYearEnd = new DateTime(this.m_currentYear + 1, session.CurrentTaxYearDateEnd.Month, session.CurrentTaxYearDateEnd.Day);
			}
		}
		/// <summary>
		/// Each section fills one running total, and the totals are combined near the end into
		/// expenses, profit and the owner's share. The resulting table always goes into the DataSet
		/// first; the tax band table is added second, and only when one was produced.
		/// </summary>
		public override DataSet ProcessReport()
		{
			// Local accumulators, one for each report figure. All start at zero, so a section
			// whose query returns no rows adds nothing.
			decimal r_TotalIncomeFromTenants		= 0;
			decimal r_TotalPropertyOtherIncome		= 0;
			decimal r_TotalRentPerRepayYear			= 0;
			decimal r_PropertyRateInsurance			= 0;
			decimal r_TotalCosts					= 0;
			decimal r_TotalLegalAndProf				= 0;
			decimal r_TotalMortgageAndLoanCost		= 0;
			decimal r_TotalFinanceCharges			= 0;
			decimal r_TotalServiceDealWagesTravel	= 0;
			decimal r_TotalOther					= 0;
			decimal r_TotalBadDebts					= 0;
			decimal r_TotalRenewalsNImprovements	= 0;
			decimal r_TotalTenantExpenses			= 0;
			decimal r_SimpleExpenses				= 0;

			DataSet theSet							= new DataSet();
			
			PTMDBAccess thedb						= new PTMDBAccess();
			PTMReportHelper helper					= new PTMReportHelper();

			
			#region SECTION 1 : General Info Loader :
			// Loads the single property detail row. Every later access uses Rows[0], so a missing
			// property ends in an IndexOutOfRangeException.
			DataTable loaderInfo				= thedb.TableDataLoad( "PropertyDetail", new PTMDBParameterSimple( "PropertyId", this.m_PropertyID ), true );
			
			// A blank GroundRent (including DBNull, whose ToString is empty) is replaced with 0
			// before the row is merged and shown.
			if( loaderInfo.Rows[0]["GroundRent"].ToString().Length == 0 )
				loaderInfo.Rows[0]["GroundRent"] = 0;

			// The address row is found by the property's AddressId and is merged into the result
			// in section 17.
			DataTable loaderAddress				= thedb.TableDataLoad( "Address", new PTMDBParameterSimple( "AddressId", loaderInfo.Rows[0]["AddressId"] ), true );
			#endregion

			#region SECTION 2 : Help getting total sum of S.D.S Payments :
			// theStmt is reused later as the holder for whichever statement variant
			// REPORT_COMPLEX_STYLE selects.
			String theStmt = @"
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
			// Values in the ArrayList map in order to @PARAM_1, @PARAM_2 and @PARAM_3: property
			// id, tax year start and tax year end.
			DataTable dtblPropertyDetailPayment	= thedb.TableDataLoadFreeSQL( theStmt, "PropertyDetailPayment", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			if (dtblPropertyDetailPayment.Rows.Count != 0)
			{
				decimal _summ = 0;

				for (int i = 0; i < dtblPropertyDetailPayment.Rows.Count; i++)
				{
					// DBNull amounts are written back as 0 so Convert.ToDecimal can read every
					// row.
					if (dtblPropertyDetailPayment.Rows[i]["PDPAmmount"] == System.DBNull.Value)
						dtblPropertyDetailPayment.Rows[i]["PDPAmmount"] = 0;

					_summ = Convert.ToDecimal(dtblPropertyDetailPayment.Rows[i]["PDPAmmount"]);
						
					// This sum is kept separate and only joins r_TotalCosts after the insurance
					// premiums in section 8.
					r_PropertyRateInsurance += _summ;
				}
			}
			#endregion

			#region	SECTION 3 : Create and initialize required columns for the TAX report :
			// The new columns start as DBNull on the existing row. Most are filled in section 16;
			// no_tax_band is set only when a positive profit has no tax band for the year.
			loaderInfo.Columns.Add(COLUMN_TAX_YEAR_START,					typeof(DateTime));
			loaderInfo.Columns.Add(COLUMN_TAX_YEAR_END,						typeof(DateTime));
			loaderInfo.Columns.Add(COLUMN_LOSSES_FROM_PAST_YEAR,			typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_OTHER_SALARIES,					typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_RRI,					typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX,		typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_MORTGAGE_LOAN,			typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_FINANCE_CHARGES,		typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_TOTAL_EXPENCES,			typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_PROFIT_AND_LOSS,		typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_INCOME_BY_TENANT,		typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_OTHER_COST,				typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_LEGAL_AND_PROF,			typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_SERVICE_WAGE_TRAVEL,	typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_TEN_PERCENT_WEAR_TEAR,	typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_PROP_OTHER_INCOME,		typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_TOTAL_SUM_BAD_DEBTS,				typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_PERSENT_OWNERSHIP,				typeof(decimal));
			loaderInfo.Columns.Add(COLUMN_PERSENT_OWNERSHIP_VALUE,			typeof(decimal));
			loaderInfo.Columns.Add("no_tax_band", typeof(String));

			// The parameter-derived values are written now because they do not depend on any later
			// calculation.
			loaderInfo.Rows[0][COLUMN_TAX_YEAR_START]					= m_TaxYearStart;
			loaderInfo.Rows[0][COLUMN_TAX_YEAR_END]						= m_TaxYearEnd;
			loaderInfo.Rows[0][COLUMN_LOSSES_FROM_PAST_YEAR]			= m_LossesPrevYearOther;
			loaderInfo.Rows[0][COLUMN_OTHER_SALARIES]					= m_SalariesOther;
			#endregion

			#region	SECTION 4 : Initialize GENERIC TAX REPORT related columns :

			#region	Non Compex Stmt :
			String SQL_REPORT_INCOME_TAX_DETAIL_NONCOMPLEX = @"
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
			#endregion

			#region	Complex Stmt :
			String SQL_REPORT_INCOME_TAX_DETAIL_COMPLEX = @"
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
			#endregion

			// The complex variant matches rows by YEAR(DateOwed) and reaches back one extra year
			// before the start year. It also returns tenancy dates, BadDebt and TenantRentId,
			// which are used by the reshaping and bad-debt helpers.
			if( REPORT_COMPLEX_STYLE )
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_COMPLEX;

			else
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_NONCOMPLEX;

			DataTable dtblTenants		= thedb.TableDataLoadFreeSQL( theStmt, "TenantRent", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			// Only the year-wide complex result is reshaped. ShapeTenantData gets the date, amount
			// and term column names, both tax-year bounds and the year, and its returned table
			// replaces dtblTenants.
			if (REPORT_COMPLEX_STYLE)
			{
				dtblTenants = helper.ShapeTenantData(dtblTenants, "DateOwed", "AmountOwed", "TenantPaymentTermId", m_TaxYearStart, m_TaxYearEnd, m_currentYear);
			}
            // Tenant income is the sum of AmountOwed, not AmountPaid. The direct cast needs a
            // decimal in each row, so a DBNull there throws.
            if (dtblTenants.Rows.Count != 0)
            {
                for (int i = 0; i < dtblTenants.Rows.Count; i++)
                {
                    r_TotalIncomeFromTenants += (decimal)dtblTenants.Rows[i]["AmountOwed"];
                }
            }
			#endregion

			#region	SECTION 5 : Calculating Bad Debts from the TENANT Record set :
			// Bad debts are derived from the same tenant table, already reshaped in complex style,
			// instead of from a separate query.
			DataTable dtblTenantsBadDebts	= helper.DoCalculateBadDebts( dtblTenants, this.m_TaxYearStart, this.m_TaxYearEnd );

			if( dtblTenantsBadDebts.Rows.Count != 0 )
			{
				for( int i = 0; i < dtblTenantsBadDebts.Rows.Count; i++ )
				{
					// An empty "ammount" (DBNull included) is treated as 0 so the conversion below
					// cannot fail.
					if( dtblTenantsBadDebts.Rows[i]["ammount"].ToString().Length == 0 )
						dtblTenantsBadDebts.Rows[i]["ammount"] = 0;

					decimal _summ	= Convert.ToDecimal( dtblTenantsBadDebts.Rows[i]["ammount"] );

					r_TotalBadDebts	+= _summ;
				}
			}
			#endregion

			#region	SECTION 6 : Help getting total sum of Property Income records :
			// Matches income records whose start and end years overlap the tax-year years. The
			// breakdown helper below then receives both tax-year bounds.
			String SQL_REPORT_INCOME_TAX_DETAIL_SUMM_PROPERTY_OWN_INC	= @"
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
			DataTable dtblPropertyOwnIncome					= thedb.TableDataLoadFreeSQL( SQL_REPORT_INCOME_TAX_DETAIL_SUMM_PROPERTY_OWN_INC, "PropertyIncome", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			// The returned table replaces the query result before summing, so only the amounts it
			// leaves in PropertyIncomeAmmount are counted.
			dtblPropertyOwnIncome											= helper.BreakDownPaymentPerTaxYearPerLine( dtblPropertyOwnIncome, "PropertyIncomeDateStart", "PropertyIncomeDateEnd", "PropertyIncomeAmmount", m_TaxYearStart, m_TaxYearEnd );

			if( dtblPropertyOwnIncome.Rows.Count != 0 )
			{
				for( int i = 0; i < dtblPropertyOwnIncome.Rows.Count; i++ )
				{
					// Rows whose amount is DBNull are skipped rather than rewritten.
					if( dtblPropertyOwnIncome.Rows[i]["PropertyIncomeAmmount"] != System.DBNull.Value )
						r_TotalPropertyOtherIncome += Convert.ToDecimal( dtblPropertyOwnIncome.Rows[i]["PropertyIncomeAmmount"]);
				}
			}
			#endregion

			#region	SECTION 7 : Calculate Rent received in Repayment year :

			#region	Non Complex Stmt :
			String SQL_REPORT_INCOME_TAX_DETAIL_RATES_NONCOMPLEX		= @"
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
			#endregion

			#region	Complex Stmt :
			// Adds TypeTenantRentTermId, chosen from the Annual flag, which
			// ShapeOvelapingYearsData takes as its term column.
			String SQL_REPORT_INCOME_TAX_DETAIL_RATES_COMPLEX			= @"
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
			#endregion

			if( REPORT_COMPLEX_STYLE )
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_RATES_COMPLEX;

			else
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_RATES_NONCOMPLEX;

			DataTable dtblRates			= thedb.TableDataLoadFreeSQL( theStmt, "Rate", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			// Complex style reshapes overlapping years first; BreakDownTableRecords then runs in
			// both styles with the tax-year bounds and the Annual flag.
			if (REPORT_COMPLEX_STYLE)
			{
				dtblRates = helper.ShapeOvelapingYearsData(dtblRates, "DateStart", "DateEnd", "Amount", "TypeTenantRentTermId", m_currentYear);
			}

			dtblRates = helper.BreakDownTableRecords(dtblRates, "DateStart", "DateEnd", "Amount", "Annual", m_TaxYearStart, m_TaxYearEnd);
			if( dtblRates.Rows.Count != 0 )
			{
				for (int i = 0; i < dtblRates.Rows.Count; i++)
				{
					// Every rate counts towards r_TotalCosts. Rates paid by the tenant are also
					// collected so section 14 can take them out of the 10% base.
					r_TotalCosts += (decimal)dtblRates.Rows[i]["Amount"];
					// PaidByTenant is unboxed directly, so it must hold a bool; DBNull throws.
					if( (bool) dtblRates.Rows[i]["PaidByTenant"] == true )
					{
						r_TotalRentPerRepayYear += (decimal)dtblRates.Rows[i]["Amount"];
					}
				}
				// Commits any row edits made by the helpers so the table reports no pending
				// changes.
				dtblRates.AcceptChanges();
			}
			#endregion

			#region	SECTION 8 : Calculate Insurance within the specified date range :

			#region	Non Comples Stmt :
			String SQL_REPORT_INCOME_TAX_DETAIL_INSURANCE_NONCOMPLEX	= @"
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
			#endregion

			#region	Comples Stmt :
			String SQL_REPORT_INCOME_TAX_DETAIL_INSURANCE_COMPLEX	= @"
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
			#endregion

			if( REPORT_COMPLEX_STYLE )
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_INSURANCE_COMPLEX;

			else
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_INSURANCE_NONCOMPLEX;

			DataTable dtblInsurance			= thedb.TableDataLoadFreeSQL( theStmt, "Insurance", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			if (REPORT_COMPLEX_STYLE)
			{
				// Insurance follows the same shape-then-break-down path as rates, with Premium as
				// the amount column.
				dtblInsurance = helper.ShapeOvelapingYearsData(dtblInsurance, "StartDate", "ExpiryDate", "Premium", "TypeTenantRentTermId", m_currentYear);
			}
            dtblInsurance = helper.BreakDownTableRecords(dtblInsurance, "StartDate", "ExpiryDate", "Premium", "Annual", m_TaxYearStart, m_TaxYearEnd);
			if( dtblInsurance.Rows.Count != 0 )
			{
				for (int i = 0; i < dtblInsurance.Rows.Count; i++)
				{
					r_TotalCosts += (decimal)dtblInsurance.Rows[i]["Premium"];
				}
			}
            // The payment sum from section 2 joins rates and insurance here, so
            // COLUMN_TOTAL_SUM_RRI holds all three.
            r_TotalCosts += r_PropertyRateInsurance;
			#endregion

			#region	SECTION 9 : Calculate Cost of Repairs that are deductable for tax only :
			
			// Takes maintenance whose cost type id is '2', '4' or NULL and whose paid date lies in
			// the tax year. Furnishing is relabelled 'Renewals' in the TypePropMaintenanceName2
			// column.
			String SQL_REPORT_INCOME_TAX_DETAIL_REPAIRS	= @"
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
			DataTable dtblPropMaintenance	= thedb.TableDataLoadFreeSQL( SQL_REPORT_INCOME_TAX_DETAIL_REPAIRS, "PropertyMaintenance", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			if( dtblPropMaintenance.Rows.Count != 0 )
			{
				// Read only when there are rows. The direct cast requires TenPercentWearAndTear to
				// be a bool on the property row.
				bool has10 = (bool)loaderInfo.Rows[0]["TenPercentWearAndTear"];

				for( int i = 0; i < dtblPropMaintenance.Rows.Count; i++ )
				{
					// When the property uses the 10% wear-and-tear allowance, rows of maintenance
					// type "2" are left out of the total.
					if (has10 && dtblPropMaintenance.Rows[i]["TypePropMaintenanceId"].ToString() == "2")
						continue;

					if( dtblPropMaintenance.Rows[i]["PropMaintenanceCost"].ToString().Length == 0 )
						dtblPropMaintenance.Rows[i]["PropMaintenanceCost"] = 0;

					r_TotalRenewalsNImprovements += Convert.ToDecimal( dtblPropMaintenance.Rows[i]["PropMaintenanceCost"]);
				}
			}
			#endregion

			#region	SECTION 10 : Calculate Total Mortgage and Loan payment for the given date region :
			
			// SUM returns one row even when nothing matches, and its value is then DBNull. Only
			// interest on loans flagged OffsetInterestAgainstRentalIncome is summed.
			String SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE	= @"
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

			// The lend type comes first in the ArrayList, so the property id, start and end shift
			// to @PARAM_2 to @PARAM_4.
			DataTable dtblMalPayment	= thedb.TableDataLoadFreeSQL( SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE, "MortgageAndLoan", new ArrayList() {
				"2", this.m_PropertyID, this.m_TaxYearStart, this.m_TaxYearEnd 
			});

			// DBNull.ToString() is empty, so a year with no payments adds nothing rather than
			// failing the conversion.
			if( dtblMalPayment.Rows[0][0].ToString().Length != 0 )
				r_TotalMortgageAndLoanCost += Convert.ToDecimal( dtblMalPayment.Rows[0][0] );

			// The same query runs again for lend type "1", and both interest sums go into one
			// total.
			dtblMalPayment				= thedb.TableDataLoadFreeSQL( SQL_REPORT_INCOME_TAX_DETAIL_MORTGAGE, "MortgageAndLoan", new ArrayList() {
				"1", this.m_PropertyID, this.m_TaxYearStart, this.m_TaxYearEnd 
			});

			if( dtblMalPayment.Rows[0][0].ToString().Length != 0 )
				r_TotalMortgageAndLoanCost += Convert.ToDecimal( dtblMalPayment.Rows[0][0] );
			#endregion

			#region	SECTION 11 : Calculate total claimable Legal and Profesional Expences for this given date range :
			
			String SQL_REPORT_INCOME_TAX_DETAIL_LEGAL_N_PROF			= @"
	select
		*
	from
		LegalNProf
	where
		LegalNProf.PropertyID		= @PARAM_1
	and LegalNProf.DatePaid			>= @PARAM_2
	and LegalNProf.DatePaid			<= @PARAM_3
	";
			DataTable dtblTax	= thedb.TableDataLoadFreeSQL( SQL_REPORT_INCOME_TAX_DETAIL_LEGAL_N_PROF, "LegalNProf", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			if( dtblTax.Rows.Count != 0 )
			{
				for( int i = 0; i < dtblTax.Rows.Count; i++ )
				{
					if( dtblTax.Rows[i]["Cost"].ToString().Length == 0 )
						dtblTax.Rows[i]["Cost"] = 0;

					// A blank Cost is rewritten to 0 first; any other value must already be a
					// decimal for the direct cast.
					r_TotalLegalAndProf	+= (decimal)dtblTax.Rows[i]["Cost"];
				}
			}
			#endregion

			#region SECTION 12 : Calculate total claimable Service, Wages and Travel for this given date range :
			
			String SQL_REPORT_INCOME_TAX_DETAIL_SERV_WAGE_TRAVEL		= @"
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
			DataTable dtblTax2												= thedb.TableDataLoadFreeSQL( SQL_REPORT_INCOME_TAX_DETAIL_SERV_WAGE_TRAVEL , "Travel", new ArrayList() {
				this.m_PropertyID, 
				this.m_TaxYearStart, 
				this.m_TaxYearEnd 
			});

			if( dtblTax2.Rows.Count != 0 )
			{
				for( int i = 0; i < dtblTax2.Rows.Count; i++ )
				{
					if( dtblTax2.Rows[i]["Cost"].ToString().Length == 0 )
						dtblTax2.Rows[i]["Cost"] = 0;

					// Service, wages and travel costs go into r_TotalServiceDealWagesTravel, which
					// section 13 also adds to.
					r_TotalServiceDealWagesTravel	+= (decimal)dtblTax2.Rows[i]["Cost"];
				}
			}
			#endregion

			#region	SECTION 13 : Calculate total claimable costs from the Misc Expenses for this given date range :
			
			#region	Non Complex Stmt
			// Expense type and property are @PARAM_1 and @PARAM_2; the tax-year range shifts to
			// @PARAM_3 and @PARAM_4.
			String SQL_REPORT_INCOME_TAX_DETAIL_SERV_OTHER_NONCOMPLEX		= @"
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
			#endregion

			#region	Complex Stmt
			String SQL_REPORT_INCOME_TAX_DETAIL_SERV_OTHER_COMPLEX		= @"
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
			#endregion

			if( REPORT_COMPLEX_STYLE )
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_SERV_OTHER_COMPLEX;

			else
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_SERV_OTHER_NONCOMPLEX;

			// Expense type "1" is loaded first, shaped and broken down the same way as rates and
			// insurance.
			DataTable dtblExpenses											= thedb.TableDataLoadFreeSQL( theStmt , "PropertyExpense", new ArrayList() {
				"1", this.m_PropertyID, this.m_TaxYearStart, this.m_TaxYearEnd 
			});

			if (REPORT_COMPLEX_STYLE)
			{
				dtblExpenses = helper.ShapeOvelapingYearsData(dtblExpenses, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "TypeTenantRentTermId", m_currentYear);
			}
            dtblExpenses = helper.BreakDownTableRecords(dtblExpenses, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual", m_TaxYearStart, m_TaxYearEnd);
			if( dtblExpenses.Rows.Count != 0 )
			{
				for( int i = 0; i < dtblExpenses.Rows.Count; i++ )
				{
					if( dtblExpenses.Rows[i]["PExpenseCost"].ToString().Length == 0 )
						dtblExpenses.Rows[i]["PExpenseCost"] = 0;

					// Type "1" expenses add to the same service, wages and travel total as section
					// 12.
					r_TotalServiceDealWagesTravel	+= Convert.ToDecimal( dtblExpenses.Rows[i]["PExpenseCost"] );

					// Tenant-flagged expenses are also collected so section 14 can take them out
					// of the 10% base; the flag must be a bool.
					if( (bool) dtblExpenses.Rows[i]["PExpenseIsForTenant"] == true )
					{
						r_TotalTenantExpenses	+= Convert.ToDecimal( dtblExpenses.Rows[i]["PExpenseCost"] );
					}
				}
				dtblExpenses.AcceptChanges();
			}

			if( REPORT_COMPLEX_STYLE )
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_SERV_OTHER_COMPLEX;

			else
				theStmt = SQL_REPORT_INCOME_TAX_DETAIL_SERV_OTHER_NONCOMPLEX;


			// Expense type "2" is loaded with the same chosen statement. Its costs go only to
			// r_TotalOther, with no tenant split.
			DataTable dtblExpenses2	= thedb.TableDataLoadFreeSQL(theStmt, "PropertyExpense", new ArrayList() {
				"2", m_PropertyID, m_TaxYearStart, m_TaxYearEnd
			});

			if (REPORT_COMPLEX_STYLE)
			{
				dtblExpenses2 = helper.ShapeOvelapingYearsData(dtblExpenses2, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "TypeTenantRentTermId", m_currentYear);
			}

            dtblExpenses2 = helper.BreakDownTableRecords(dtblExpenses2, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual", m_TaxYearStart, m_TaxYearEnd);
			if( dtblExpenses2.Rows.Count != 0 )
			{
				for( int i = 0; i < dtblExpenses2.Rows.Count; i++ )
				{
					if( dtblExpenses2.Rows[i]["PExpenseCost"].ToString().Length == 0 )
						dtblExpenses2.Rows[i]["PExpenseCost"] = 0;

					r_TotalOther	+= Convert.ToDecimal( dtblExpenses2.Rows[i]["PExpenseCost"] );
				}
			}
			#endregion

			#region SECTION 14	: Calc for Simplified Expenses		   
			// The simplified 10% figure is worked out only for properties flagged
			// TenPercentWearAndTear; otherwise it stays zero.
			if( (bool)loaderInfo.Rows[0]["TenPercentWearAndTear"] == true )
			{
				// Base = tenant income + other income − rates paid by tenant − tenant expenses.
				// For example 12000 + 1000 − 500 − 500 = 12000.
				r_SimpleExpenses = r_TotalIncomeFromTenants + r_TotalPropertyOtherIncome - r_TotalRentPerRepayYear - r_TotalTenantExpenses;
				// Takes 10% of the base, so the example gives 1200.
				r_SimpleExpenses = r_SimpleExpenses * new decimal(0.10);

				// A negative base would give a negative allowance, so it is clamped to zero.
				if (r_SimpleExpenses < 0)
					r_SimpleExpenses = 0;
			}
			#endregion

			#region SECTION 15 : Calc Total Expenses :
			
			#region	Stmt :
			String SQL_REPORT_INCOME_TAX_DETAIL_SERV_FINANCE	= @"
select 
	sum(FinanceChargeValue) 
	from 
		FinanceCharge,
		MortgageAndLoan
	where
		FinanceCharge.FinanceChargeMALId = MortgageAndLoan.MortgageId
	and MortgageAndLoan.PropertyId	= @PARAM_1
	and FinanceChargeDate >=	DateSerial({0}, 4, 6)
	and FinanceChargeDate <=	DateSerial({1}, 4, 5) ";
			#endregion

			// The range here comes from m_currentYear, formatted into fixed month/day boundaries
			// in the SQL text, and not from m_TaxYearStart/m_TaxYearEnd. Only the property id is
			// passed as a parameter.
			string str = string.Format
				(
				SQL_REPORT_INCOME_TAX_DETAIL_SERV_FINANCE,
				m_currentYear,
				m_currentYear + 1
				);

			DataTable dtblTax3						= thedb.TableDataLoadFreeSQL(str, "a", new ArrayList() {
				this.m_PropertyID
			});

			// SUM gives DBNull when there are no charges; writing 0 lets the conversion below
			// succeed.
			if (dtblTax3.Rows[0][0] == System.DBNull.Value)
			{
				dtblTax3.Rows[0][0] = 0;
			}

			r_TotalFinanceCharges					= Convert.ToDecimal(dtblTax3.Rows[0][0]);

			// Total expenses are the sum of eight totals: renewals, mortgage interest, legal,
			// finance charges, service/travel, other, rates with insurance and payments, and bad
			// debts.
			decimal r_TotalSumMaintRepairFixSumm	= r_TotalRenewalsNImprovements + r_TotalMortgageAndLoanCost + r_TotalLegalAndProf + r_TotalFinanceCharges + r_TotalServiceDealWagesTravel + r_TotalOther + r_TotalCosts + r_TotalBadDebts;
			#endregion

			// The 10% allowance is subtracted separately, so it is not part of the total expenses
			// column.
			decimal _profitN_Loss	= r_TotalIncomeFromTenants + r_TotalPropertyOtherIncome - r_TotalSumMaintRepairFixSumm - r_SimpleExpenses;

			// The owner's share is the ownership percent of the profit, less previous losses. For
			// example 10000 at 50% gives 5000, and 1000 of losses leaves 4000.
			decimal _taxDue			= _profitN_Loss * (m_PercentOwnership/100);
			_taxDue					= _taxDue - m_LossesPrevYearOther;

			DataTable dtblCalculateTaxes	= null;

			// The check is on the whole profit, not the share. A share at or below zero still
			// calls CalculateTaxes, whose loop then leaves every band at zero.
			if( _profitN_Loss > 0 )
				dtblCalculateTaxes			= CalculateTaxes( m_SalariesOther, _taxDue );

			#region	SECTION 16 : ASSIGN META INFO TO GIVEN COLUMNS :
			loaderInfo.Rows[0][COLUMN_PERSENT_OWNERSHIP]				= m_PercentOwnership;
			// Although named tax due, this is the owner's taxable share, and it is shown as the
			// ownership value.
			loaderInfo.Rows[0][COLUMN_PERSENT_OWNERSHIP_VALUE]			= _taxDue;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_MORTGAGE_LOAN]			= r_TotalMortgageAndLoanCost;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_FINANCE_CHARGES]		= r_TotalFinanceCharges;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_TOTAL_EXPENCES]			= r_TotalSumMaintRepairFixSumm;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_PROFIT_AND_LOSS]		= _profitN_Loss;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX]		= r_TotalRenewalsNImprovements;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_RRI]					= r_TotalCosts;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_INCOME_BY_TENANT]		= r_TotalIncomeFromTenants;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_LEGAL_AND_PROF]			= r_TotalLegalAndProf;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_SERVICE_WAGE_TRAVEL]	= r_TotalServiceDealWagesTravel;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_OTHER_COST]				= r_TotalOther;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_TEN_PERCENT_WEAR_TEAR]	= r_SimpleExpenses;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_PROP_OTHER_INCOME]		= r_TotalPropertyOtherIncome;
			loaderInfo.Rows[0][COLUMN_TOTAL_SUM_BAD_DEBTS]				= r_TotalBadDebts;

			// Shows the "5118" resource text only when there is a profit but no tax band is
			// defined for the year.
			if (_profitN_Loss > 0 && !PTMBLCommonUtilities.HasThisYearTaxBand(m_currentYear))
			{
				loaderInfo.Rows[0]["no_tax_band"] = PTMGUIDecorator.Instance.GetResourceDef("5118").resourceText;
			}		

			#endregion

			#region SECTION 17 : MERGE PERITINENT OBJECT INFO TO BE USED BY THE CODE :
			PTMCHelpers helper2								= new PTMCHelpers();
			// Merges the property row with its address row, and the result is always the DataSet's
			// first table.
			DataTable		result							= helper2.Merge2Tables(loaderInfo, loaderAddress, true, true);

			theSet.Tables.Add(result);

			// The band table is added second only when CalculateTaxes ran and found bands for the
			// year.
			if (dtblCalculateTaxes != null)
				theSet.Tables.Add(dtblCalculateTaxes);
			#endregion

			#region	SECTION 19 : UPDATE TITLE HEADERS :

			// These resource changes go to the shared PTMGUIDecorator instance, so they carry over
			// until the next report sets them again.
			PTMCSession session = PTMCSession.SessionInstance;
			PTMGUIDecorator decorator	= PTMGUIDecorator.Instance;

			// The "0044_" title takes the "0053_" text with "#1" replaced by the span, for example
			// "Y - Y+1".
			decorator.SetResourceDefReport("0044_", decorator.GetResourceDefReport("0053_").Replace("#1", m_TaxYearStart.Year + " - " + m_TaxYearEnd.Year));
			decorator.SetResourceDefReport("0045_", m_PercentOwnership.ToString() + "%" + decorator.GetResourceDefReport("0052_"));

			// "X0048_" is blanked when a tax table exists; otherwise it copies the "0048_" text.
			if (dtblCalculateTaxes != null)
				decorator.SetResourceDefReport("X0048_", "");

			else
				decorator.SetResourceDefReport("X0048_", decorator.GetResourceDefReport("0048_"));
			#endregion

			return theSet;
		}

		#region	Private Methods :
		/// <summary>
		/// Spreads profit across the IncomeTax bands for the start year, ordered by startR, after
		/// moving every band down by the other salary. Each band row gets the amount taxed in it
		/// and the payment at its vPercent; null is returned when the year has no bands.
		/// </summary>
		private	DataTable	CalculateTaxes( decimal salary, decimal profit )
		{
			#region	Get Band :
			PTMDBAccess thedb								= new PTMDBAccess();
			
			String SQL_REPORT_INCOME_TAX_DETAIL_GET_BAND	= @"
	select * from IncomeTax where TaxYear = @PARAM_1 order by startR
	";

			DataTable loaderData							= thedb.TableDataLoadFreeSQL( SQL_REPORT_INCOME_TAX_DETAIL_GET_BAND, "IncomeTax", new ArrayList() {
				this.m_TaxYearStart.Year 
			});

			if( loaderData.Rows.Count == 0 )
				return null;
			#endregion 

			#region	Calculate :
			decimal			profitTempMutable				= profit;
			decimal			prevSum							= 0;
			
			loaderData.Columns.Add( COLUMN_TAX_AMMOUNT, typeof(decimal));
			loaderData.Columns.Add( COLUMN_TAX_PAYMENT, typeof(decimal));

			// A negative salary would move the bands upward, so it is clamped to zero.
			if( salary < 0 )
				salary				= 0;

			for( int i = 0; i < loaderData.Rows.Count; i++ )
			{
				// Both columns are zeroed first, so skipped bands still show 0 rather than DBNull.
				loaderData.Rows[i][COLUMN_TAX_AMMOUNT]		= 0;
				loaderData.Rows[i][COLUMN_TAX_PAYMENT]		= 0;

				// Once all profit is placed, the remaining bands stay at zero.
				if( profitTempMutable <= 0 )
					continue;

				// An empty endR marks an open top band; decimal.MaxValue lets it absorb whatever
				// profit is left.
				if( loaderData.Rows[i]["endR"].ToString().Length == 0 )
					loaderData.Rows[i]["endR"]					= decimal.MaxValue;

				decimal	start							= (decimal) loaderData.Rows[i]["startR"];
				decimal	end								= (decimal) loaderData.Rows[i]["endR"];
				decimal	persent							= (decimal) loaderData.Rows[i]["vPercent"];

				// Moving the band down by salary makes salary use up the lowest bands first.
				// Salary 10000 on a 0–20000 band leaves −10000 to 10000.
				start									= start - salary;
				end										= end - salary;

				// A band wholly covered by salary is skipped, and prevSum keeps its previous
				// value.
				if( end < 0 )
					continue; // Skip this 

				// The start terms cancel, so this is end − prevSum: the room between the last
				// band's shifted end and this band's shifted end. In the example it is 10000 − 0 =
				// 10000.
				decimal	bandDegree						= end - start + ( start - prevSum );
				decimal	TopBandAmmount					= 0;

				// If the room covers the remaining profit, all of it is taxed here.
				if( bandDegree >= profitTempMutable )
					TopBandAmmount							= profitTempMutable;

				else
					TopBandAmmount							= bandDegree - profitTempMutable;

				// When the room is smaller than the remaining profit, the difference above is
				// negative, so this step taxes the whole room. With 15000 of profit and 10000 of
				// room, 10000 is taxed and 5000 remains.
				if( TopBandAmmount < 0 )
					TopBandAmmount							= bandDegree;

				profitTempMutable							-= TopBandAmmount;

				// vPercent is a percentage, so 10000 at 20 gives 2000.
				decimal	taxPayment							= TopBandAmmount * (persent/100);

				loaderData.Rows[i][COLUMN_TAX_AMMOUNT]		= TopBandAmmount;
				loaderData.Rows[i][COLUMN_TAX_PAYMENT]		= taxPayment;

				// The next band measures its room from this shifted end. A 20000–50000 band
				// becomes 10000–40000, so its room is 30000 and the remaining 5000 fits in it.
				prevSum										= end;
			}
			#endregion

			// Returns every band row with the two added columns, including the zeroed ones.
			return loaderData;
		}
		#endregion
	}
}

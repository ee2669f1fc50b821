/*
 * Builds the data set for a single property's income tax detail report for one tax year. The
 * ReportParameter setter must run first: it stores the property id, other salaries, prior-year
 * losses, ownership percent and year, and derives the tax-year window. ProcessReport then loads
 * rent, other income, rates, insurance, maintenance, loans, legal, travel, expense and
 * finance-charge rows for that window. It adds them up to a profit or loss and writes the totals
 * into extra columns on the property row. CalculateTaxes spreads the owner's share of the profit
 * across the IncomeTax bands, and every table goes into one DataSet.
 */
using System.Data;
using System.Collections;
using System;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Report class driven through the PTMReportBase members it overrides: the ReportParameter
	/// setter, then ProcessReport.
	/// </summary>
	public class PTMReportIncomeTaxDetail : PTMReportBase
	{
		#region LOCAL VARIABLES 

		/// <summary>
		/// Names given to some of the DataTables that ProcessReport places in its output DataSet.
		/// </summary>
		private const string TABLE_NAME_MAINTENANCE				= "Maintenance";
		private const string TABLE_NAME_FIXTURE					= "Fixtures";
		private const string TABLE_NAME_FURNISHING				= "Furnishing";
		private const string TABLE_NAME_SERVICES_AND_WAGES		= "ServicesAndWages";
		private const string TABLE_NAME_OTHER_COSTS 			= "OtherCost";
		private const string TABLE_NAME_WEAR_AND_TEAR			= "WearAndTear";

		/// <summary>
		/// Names of columns that are added to the property row, to the IncomeTax band table or to
		/// the wear-and-tear table.
		/// </summary>
		private const string COLUMN_TAX_YEAR_START				= "TaxYearStart";
		private const string COLUMN_TAX_YEAR_END				= "TaxYearEnd";
		private const string COLUMN_TEN_PERCENT_WEAR_AND_TEAR	= "TenPercentWearAndTear";
		private const string COLUMN_TAX_AMMOUNT					= "TaxAmmount";
		private const string COLUMN_TAX_PAYMENT					= "TaxPayment";

		private const string COLUMN_OTHER_SALARIES				= "OtherSalaries";
		private const string COLUMN_LOSSES_FROM_PAST_YEAR		= "LossesFromPastYear";
		private const string COLUMN_WEAR_AND_TEAR				= "WearAndTear";

		/// <summary>
		/// Summary columns added to the single property row; ProcessReport fills them once all the
		/// section totals are known.
		/// </summary>
		private const string COLUMN_TOTAL_SUM_RRI					= "TotalSumRRI";
		private const string COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX		= "TotalSumMaintRepairFix";
		private const string COLUMN_TOTAL_SUM_MORTGAGE				= "TotalSumMortgage";
		private const string COLUMN_TOTAL_SUM_LOAN					= "TotalSumLoan";
		private const string COLUMN_TOTAL_SUM_MORTGAGE_LOAN			= "TotalSumMortgageLoan";
		private const string COLUMN_TOTAL_SUM_TOTAL_EXPENCES		= "TotalSumTotalExpences";
		private const string COLUMN_TOTAL_SUM_PROFIT_AND_LOSS		= "TotalSumTotalProfitAndLoss";
		private const string COLUMN_PERSENT_OWNERSHIP				= "PersentOwnership";
		private const string COLUMN_PERSENT_OWNERSHIP_VALUE			= "PersentOwnershipValue";

		private const string COLUMN_TOTAL_SUM_FINANCE_CHARGES		= "TotalSumFinanceCharges";

		/// <summary>
		/// These fields are filled by the ReportParameter setter. If ProcessReport runs before it,
		/// the tax-year bounds are still DateTime.Now and the property id is empty.
		/// </summary>
		private string	 m_PropertyID		= "";
		private int		 m_currentYear = 0;


		/// <summary>
		/// Other salary income and losses carried forward, both passed in by the caller.
		/// CalculateTaxes treats the salary as the start of the income scale, and the losses are
		/// subtracted from the owner's share of the profit.
		/// </summary>
		private decimal  m_SalariesOther	= 0;
		private decimal  m_LossesPrevYearOther = 0;

		private DateTime m_TaxYearStart = DateTime.Now;
		private DateTime m_TaxYearEnd = DateTime.Now;
		/// <summary>
		/// Ownership share as a percentage, such as 50 for half. It is divided by 100 before use.
		/// </summary>
		private decimal  m_PercentOwnership = 0;

		#endregion

		#region Methods

		public PTMReportIncomeTaxDetail()
		{
		}

		#endregion

		#region Properties
		/// <summary>
		/// Expects an ArrayList of five items in a fixed order: property id, other salaries as a
		/// boxed decimal, prior losses as a boxed decimal, ownership percent as a boxed decimal,
		/// and the year. The decimal items are unboxed directly, so they must really be decimals; a
		/// boxed int or double would fail the cast.
		/// </summary>
		public override object ReportParameter{
			set {

				ArrayList parameters = value as ArrayList;
				m_PropertyID = parameters[0].ToString();
				m_SalariesOther  = (decimal) parameters[1];
				m_LossesPrevYearOther = (decimal) parameters[2];
				m_PercentOwnership = (decimal) parameters[3];
				m_currentYear = int.Parse(parameters[4].ToString());
				
				PTMCSession session = (PTMCSession) PTMCSession.SessionInstance;	
				// The window starts in the given year Y on the session's tax-year start month and
				// day. It ends in Y+1 on the session's end month and day, so one report always
				// spans two calendar years.
				m_TaxYearStart = new DateTime(m_currentYear, session.CurrentTaxYearDateStart.Month, session.CurrentTaxYearDateStart.Day);
				m_TaxYearEnd = new DateTime(m_currentYear + 1, session.CurrentTaxYearDateEnd.Month, session.CurrentTaxYearDateEnd.Day);
				
			}

		}
		#endregion Properties

		#region Overriden Methods of PTMReportBase
		/// <summary>
		/// Runs one section per income or expense source. Each section loads its rows for
		/// m_PropertyID within the tax-year window, adds a running total and drops zero-value rows
		/// where the section does so. The totals are then combined into profit or loss, the
		/// ownership share and optional tax bands. The detail tables, the merged property/address
		/// table and the optional tax and wear-and-tear tables are returned together.
		/// </summary>
		public override DataSet ProcessReport()
		{
			// tale variables
			decimal totalAmountRent		= 0;
			// totalAmountRRI is reused in every section as a scratch variable for the current
			// row's amount; it is not a running total.
			decimal totalAmountRRI		= 0;
			decimal totalAmountOther	= 0;
			decimal totalLegalAndProf	= 0;
			decimal totalBadDebts		= 0;
			decimal totalMaintenance	= 0;
			decimal totalWagersAndCommision = 0;
			decimal totalTravel			= 0;
			decimal totalMortgageAndInterest = 0;
			decimal totalLoanAndInterest = 0;
			decimal totalExpences		= 0;
			decimal totalExpencesTenants= 0;
			decimal totalExpencesOther	= 0;
			decimal totalPropertyPayments = 0;
			decimal tenPerflat			= 0;
			decimal profitOrLoss		= 0;
			decimal propertProfitLoss	= 0;

			decimal totalFinanceCharges = 0;
			
			DataSet reportOutput = new DataSet();
			PTMDBAccess dbAccess = new PTMDBAccess();
			PTMReportHelper helper = new PTMReportHelper();
			
			// Prepare property data
			DataTable dtPropertyDetail = dbAccess.TableDataLoad(
				"PropertyDetail",
				new PTMDBParameterSimple(
					"PropertyId",
					this.m_PropertyID
					),
				true
				);

			// Only the first property row is used. An empty GroundRent is replaced with 0 so the
			// report layout gets a number.
			if (dtPropertyDetail.Rows[0]["GroundRent"].ToString().Length == 0)
			{
				dtPropertyDetail.Rows[0]["GroundRent"] = 0;
			}

			// prepare address data
			DataTable dtAddress	= dbAccess.TableDataLoad(
				"Address",
				new PTMDBParameterSimple(
					"AddressId",
					dtPropertyDetail.Rows[0]["AddressId"]
					),
				true);
			
			// The helper turns the address rows into the layout that Merge2Tables later joins onto
			// the property row.
			dtAddress = helper.FlatternAddressData(dtAddress);

			// Payments recorded directly against the property within the window. They are added to
			// totalExpences after the insurance section and are also returned as their own table.
			DataTable dtRentIncomeSummaryNav = 
				dbAccess.TableDataLoadFreeSQL(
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
	",
				"PropertyDetailPayment",
				new ArrayList(
					new object[]
					{
						m_PropertyID,
						m_TaxYearStart,
						m_TaxYearEnd
					})
				);

			if (dtRentIncomeSummaryNav.Rows.Count != 0)
			{
				for (int i = 0; i < dtRentIncomeSummaryNav.Rows.Count; i++)
				{
					// A null amount is written back as 0 so the returned table and the sum agree.
					if (dtRentIncomeSummaryNav.Rows[i]["PDPAmmount"] == System.DBNull.Value)
					{
						dtRentIncomeSummaryNav.Rows[i]["PDPAmmount"] = 0;

					}
					totalAmountRRI = Convert.ToDecimal(dtRentIncomeSummaryNav.Rows[i]["PDPAmmount"]);
					totalPropertyPayments += totalAmountRRI;

				}	
			}

			// These columns exist only in memory on the property row and carry the inputs and
			// computed totals to the report.
			dtPropertyDetail.Columns.Add(COLUMN_TAX_YEAR_START, typeof(System.DateTime));
			dtPropertyDetail.Columns.Add(COLUMN_TAX_YEAR_END, typeof(System.DateTime));
			dtPropertyDetail.Columns.Add(COLUMN_LOSSES_FROM_PAST_YEAR, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_OTHER_SALARIES, typeof(decimal));

			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_RRI, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_MORTGAGE, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_MORTGAGE_LOAN, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_LOAN, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_TOTAL_EXPENCES, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_PROFIT_AND_LOSS, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_PERSENT_OWNERSHIP, typeof(decimal));
			dtPropertyDetail.Columns.Add(COLUMN_PERSENT_OWNERSHIP_VALUE, typeof(decimal));
			dtPropertyDetail.Columns.Add("no_tax_band", typeof(string));

			dtPropertyDetail.Columns.Add(COLUMN_TOTAL_SUM_FINANCE_CHARGES, typeof(decimal));

			dtPropertyDetail.Rows[0][COLUMN_TAX_YEAR_START] = m_TaxYearStart;
			dtPropertyDetail.Rows[0][COLUMN_TAX_YEAR_END] = m_TaxYearEnd;
			dtPropertyDetail.Rows[0][COLUMN_LOSSES_FROM_PAST_YEAR] = m_LossesPrevYearOther;
			dtPropertyDetail.Rows[0][COLUMN_OTHER_SALARIES] = m_SalariesOther;

#region TenantRent
			string sqlString = "";
			// The complex style fetches a wider date range and extra columns. It widens by whole
			// calendar years from the year before the start year, and ShapeTenantData then trims
			// and shapes the rows to the tax year. The simple style filters DateOwed directly on
			// the window bounds.
			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				sqlString =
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
			}
			else
			{
				sqlString =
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
			}


			DataTable dtRentIncomeSummary = 
				dbAccess.TableDataLoadFreeSQL(
					sqlString,
					"TenantRent",
					new ArrayList(
						new object[]
						{
							m_PropertyID,
							m_TaxYearStart,
							m_TaxYearEnd
						}
						)
				);

			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				// Called only in complex style, because the extra columns it is given come only
				// from the complex query.
				dtRentIncomeSummary = helper.ShapeTenantData(dtRentIncomeSummary, "DateOwed", "AmountOwed", "TenantPaymentTermId", m_TaxYearStart, m_TaxYearEnd, m_currentYear);
			}


			if (dtRentIncomeSummary.Rows.Count != 0)
			{
				for (int i = 0; i < dtRentIncomeSummary.Rows.Count; i++)
				{
					// Rent income is the total of AmountOwed, not AmountPaid, so unpaid rent still
					// counts as income here. The cast needs a non-null decimal in every row.
					totalAmountRent += (decimal) (dtRentIncomeSummary.Rows[i]["AmountOwed"]);
				}	
			}

#endregion

#region PropertyIncome

			// Income rows match when their start-to-end range touches the years of the window,
			// compared by calendar year only. The helper call below then narrows them to the tax
			// year.
			DataTable dtOtherIncomeSummary = dbAccess.TableDataLoadFreeSQL(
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
	",
				"PropertyIncome",
				new ArrayList(
					new object[]
					{
						m_PropertyID,
						m_TaxYearStart,
						m_TaxYearEnd
			}
			)
			);

			// The helper reshapes each income line using its start date, end date and amount
			// against the window bounds. The loop sums the amount column as the helper returns it.
			dtOtherIncomeSummary = helper.BreakDownPaymentPerTaxYearPerLine(dtOtherIncomeSummary, "PropertyIncomeDateStart", "PropertyIncomeDateEnd", "PropertyIncomeAmmount",
				m_TaxYearStart, m_TaxYearEnd);

			for (int i = 0; i < dtOtherIncomeSummary.Rows.Count; i ++)
			{
				totalAmountOther += Convert.ToDecimal(dtOtherIncomeSummary.Rows[i]["PropertyIncomeAmmount"]);
			}
			// From here on totalAmountRent holds rent plus other income. That combined figure
			// feeds the wear-and-tear base and the profit calculation.
			totalAmountRent += totalAmountOther;

#endregion
	
#region Rate			
                // Both styles load the same rate columns. The complex query also derives
                // TypeTenantRentTermId from the Annual flag and matches on calendar years instead
                // of exact dates, for ShapeOvelapingYearsData to use.
                if (PTMReportBase.REPORT_COMPLEX_STYLE)
                {
	                sqlString =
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
		Rate.PropertyId		=	@PARAM_1
	and Rate.RateTypeId		=	RateType.RateTypeId
	and YEAR(Rate.DateEnd)		>=	YEAR(@PARAM_2)
	and YEAR(Rate.DateStart)	<=	YEAR(@PARAM_3)
	order by
		Rate.DateStart
	";
                }
                else
                {
                    sqlString =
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
                }

			DataTable dtRates = dbAccess.TableDataLoadFreeSQL(sqlString, "Rate",
				new ArrayList(
					new object[]
					{
						m_PropertyID,
						m_TaxYearStart,
						m_TaxYearEnd
					}
					)
				);

			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				dtRates = helper.ShapeOvelapingYearsData(dtRates, "DateStart", "DateEnd", "Amount", "TypeTenantRentTermId", m_currentYear);
			}
			// BreakDownTableRecords runs in both styles. It uses the Annual flag with the start
			// and end dates to fit each rate amount to the window.
			dtRates = helper.BreakDownTableRecords(dtRates, "DateStart", "DateEnd", "Amount", "Annual",
				m_TaxYearStart, m_TaxYearEnd);

			if (dtRates.Rows.Count != 0)
			{
				for (int i = 0; i < dtRates.Rows.Count; i++)
				{
					totalAmountRRI = (decimal) dtRates.Rows[i]["Amount"];
					totalExpences += totalAmountRRI;
					
					// Rates paid by the tenant count both as an expense and toward
					// totalExpencesTenants. That second total is taken off rent before the
					// ten-percent wear-and-tear figure.
					if ((bool) dtRates.Rows[i]["PaidByTenant"])
						totalExpencesTenants += totalAmountRRI;

					if (totalAmountRRI == 0)
					{
						dtRates.Rows[i].Delete();
					}
				}
				// Commits the deletions so zero-amount rate rows disappear from the returned
				// table.
				dtRates.AcceptChanges();
			}
#endregion

#region Insurance
                if (PTMReportBase.REPORT_COMPLEX_STYLE)
                {
	                sqlString =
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
                }
                else
                {
                    sqlString =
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
                }
			DataTable dtInsuranceSummary =  
				dbAccess.TableDataLoadFreeSQL(
				    sqlString,
					"Insurance",
					new ArrayList(
						new object[]
						{
							m_PropertyID,
							m_TaxYearStart,
							m_TaxYearEnd
						}
					));

			// Insurance follows the same shaping as rates, with Premium as the amount and
			// ExpiryDate as the end date.
			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				dtInsuranceSummary = helper.ShapeOvelapingYearsData(dtInsuranceSummary, "StartDate", "ExpiryDate", "Premium", "TypeTenantRentTermId", m_currentYear);
			}
			dtInsuranceSummary = helper.BreakDownTableRecords(dtInsuranceSummary, "StartDate", "ExpiryDate", "Premium", "Annual",
				m_TaxYearStart, m_TaxYearEnd);

			if (dtInsuranceSummary.Rows.Count != 0)
			{
				for (int i = 0; i < dtInsuranceSummary.Rows.Count; i++)
				{
					totalAmountRRI = (decimal) dtInsuranceSummary.Rows[i]["Premium"];
					totalExpences += totalAmountRRI;

					// Zero-premium rows are only marked deleted here. The AcceptChanges loop near
					// the end of ProcessReport removes them.
					if (totalAmountRRI == 0)
					{
						dtInsuranceSummary.Rows[i].Delete();
					}
				}
			}

			// The direct property payments loaded at the start are counted with rates and
			// insurance in totalExpences, which is also written to TotalSumRRI.
			totalExpences += totalPropertyPayments;

#endregion

#region PropertyMaintenance			 
			// Only maintenance with cost type '2', '4' or no cost type is loaded. The type name
			// 'Furnishing' is shown as 'Renewals' through the computed TypePropMaintenanceName2
			// column.
			DataTable dtMaintenance	= dbAccess.TableDataLoadFreeSQL(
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
",
				"PropertyMaintenance",
				new ArrayList(
					new object[]
					{
						this.m_PropertyID,
						this.m_TaxYearStart,
						this.m_TaxYearEnd
					}));

			dtMaintenance.TableName =  TABLE_NAME_MAINTENANCE;

			if (dtMaintenance.Rows.Count != 0)
			{
				// The property's ten-percent wear-and-tear flag decides whether maintenance type
				// "2" is claimed item by item or left out. When the flag is set, the flat
				// allowance computed later is used instead.
				bool wearAndTear = (bool) dtPropertyDetail.Rows[0][COLUMN_TEN_PERCENT_WEAR_AND_TEAR];

				for (int i = 0; i < dtMaintenance.Rows.Count; i++)
				{
					if (wearAndTear && dtMaintenance.Rows[i]["TypePropMaintenanceId"].ToString() == "2")
					{
						dtMaintenance.Rows[i].Delete();
						continue;
					}

					// Rows with an empty cost are removed before the conversion below, so
					// Convert.ToDecimal never sees DBNull.
					if (dtMaintenance.Rows[i]["PropMaintenanceCost"].ToString().Length == 0)
					{
						dtMaintenance.Rows[i].Delete();
						continue;
					}

					totalAmountRRI = Convert.ToDecimal(dtMaintenance.Rows[i]["PropMaintenanceCost"]);
					totalMaintenance += totalAmountRRI;

					if (totalAmountRRI == 0)
					{
						dtMaintenance.Rows[i].Delete();
					}
				}
			}

#endregion

#region MortageAndLoanPayment 
			// SUM always returns one row. When there are no matching payments its value is DBNull,
			// which turns into an empty string, so the check below leaves the total at 0. Only
			// interest on records flagged OffsetInterestAgainstRentalIncome is counted.
			DataTable dtMortgageLoanAndInterest = dbAccess.TableDataLoadFreeSQL(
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
		",
				"MortgageAndLoan",
				new ArrayList(
					new object[]
					{
						"2", // mortgage
						this.m_PropertyID,
						this.m_TaxYearStart,
						this.m_TaxYearEnd
					}));

			if (dtMortgageLoanAndInterest.Rows[0][0].ToString().Length != 0)
			{
				totalMortgageAndInterest = Convert.ToDecimal(dtMortgageLoanAndInterest.Rows[0][0]);
			}


			// Same query with lend type "1". The loan interest stays separate from mortgage
			// interest so the two can be shown apart and also together in TotalSumMortgageLoan.
			dtMortgageLoanAndInterest = dbAccess.TableDataLoadFreeSQL(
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
		",
				"MortgageAndLoan",
				new ArrayList(
					new object[]
					{
						"1", // loan
						this.m_PropertyID,
						this.m_TaxYearStart,
						this.m_TaxYearEnd
					}));

			if (dtMortgageLoanAndInterest.Rows[0][0].ToString().Length != 0)
			{
				totalLoanAndInterest = Convert.ToDecimal(dtMortgageLoanAndInterest.Rows[0][0]);
			}
#endregion

#region LegalMandP
			DataTable dtLegalNProf = dbAccess.TableDataLoadFreeSQL(
@"
	select
		*
	from
		LegalNProf
	where
		LegalNProf.PropertyID		= @PARAM_1
	and LegalNProf.DatePaid			>= @PARAM_2
	and LegalNProf.DatePaid			<= @PARAM_3
	",
				"LegalNProf",
				new ArrayList(
					new object[]
					{
						this.m_PropertyID,
						this.m_TaxYearStart,
						this.m_TaxYearEnd
					})
				);

			if (dtLegalNProf.Rows.Count != 0)
			{
				for (int i = 0; i < dtLegalNProf.Rows.Count; i++)
				{
					// An empty cost becomes 0 before the direct decimal cast, so those rows are
					// then deleted as zero-value rows.
					if (dtLegalNProf.Rows[i]["Cost"].ToString().Length == 0)
					{
						dtLegalNProf.Rows[i]["Cost"] = 0;
					}
					totalAmountRRI = (decimal) dtLegalNProf.Rows[i]["Cost"];
					totalLegalAndProf += totalAmountRRI;
					
					if (totalAmountRRI == 0)
					{
						dtLegalNProf.Rows[i].Delete();
					}
				}
			}
#endregion

#region TenantBadDebts
			// Bad debts come from the rent table after any complex-style shaping, so they depend
			// on the rent rows loaded above.
			DataTable dtTenantBadDebts = helper.DoCalculateBadDebts(dtRentIncomeSummary,
				m_TaxYearStart, m_TaxYearEnd);

			if (dtTenantBadDebts.Rows.Count != 0)
			{
				for (int i = 0; i < dtTenantBadDebts.Rows.Count; i++)
				{					
					// An empty amount is set to 0 so every bad-debt row adds a number.
					if (dtTenantBadDebts.Rows[i]["ammount"].ToString().Length == 0)
					{
						dtTenantBadDebts.Rows[i]["ammount"] = 0;
					}
					decimal amount = Convert.ToDecimal(dtTenantBadDebts.Rows[i]["ammount"]);
					totalBadDebts += amount;
				}
			}
#endregion

#region Travel
			// Travel costs follow the same pattern as legal costs: an empty cost becomes 0, the
			// rows are summed, and zero-cost rows are marked for removal.
			DataTable dtTravel = dbAccess.TableDataLoadFreeSQL(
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
	",
				"Travel",
				new ArrayList(
					new object[]
					{
						m_PropertyID,
						m_TaxYearStart,
						m_TaxYearEnd
					}));

			if (dtTravel.Rows.Count != 0)
			{
				for (int i = 0; i < dtTravel.Rows.Count; i++)
				{
					if (dtTravel.Rows[i]["Cost"].ToString().Length == 0)
					{
						dtTravel.Rows[i]["Cost"] = 0;
					}
					totalAmountRRI = (decimal) dtTravel.Rows[i]["Cost"];
					totalTravel += totalAmountRRI;

					if (totalAmountRRI == 0)
					{
						dtTravel.Rows[i].Delete();
					}
				}
			}
#endregion

#region PropertyExpense

			// Property expenses are loaded twice with the same SQL, first for expense type "1" and
			// then for type "2". The complex version adds TypeTenantRentTermId from PExpenseAnnual
			// and matches on calendar years.
			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				sqlString =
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
			}
			else
			{
				sqlString =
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
			}
			DataTable dtServicesAndWages = dbAccess.TableDataLoadFreeSQL(
                sqlString,
				"PropertyExpense",
				new ArrayList(
					new object[]
					{
						"1", // services and wages
						this.m_PropertyID,
						this.m_TaxYearStart,
						this.m_TaxYearEnd
					}));

			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				dtServicesAndWages = helper.ShapeOvelapingYearsData(dtServicesAndWages, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "TypeTenantRentTermId", m_currentYear);
			}

			// The table is renamed before BreakDownTableRecords. That name only survives if the
			// helper keeps or copies it, which cannot be seen from here.
			dtServicesAndWages.TableName = TABLE_NAME_SERVICES_AND_WAGES;
			dtServicesAndWages = helper.BreakDownTableRecords(dtServicesAndWages, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual",
				m_TaxYearStart, m_TaxYearEnd);

			if (dtServicesAndWages.Rows.Count != 0)
			{
				for (int i = 0; i < dtServicesAndWages.Rows.Count; i++)
				{
					if (dtServicesAndWages.Rows[i]["PExpenseCost"].ToString().Length == 0)
					{
						dtServicesAndWages.Rows[i]["PExpenseCost"] = 0;
					}
					totalAmountRRI = Convert.ToDecimal(dtServicesAndWages.Rows[i]["PExpenseCost"]);
					totalWagersAndCommision		+= totalAmountRRI;
					// Expenses marked for the tenant also lower the wear-and-tear base, in the
					// same way as tenant-paid rates.
					if ((bool) dtServicesAndWages.Rows[i]["PExpenseIsForTenant"])
						totalExpencesTenants += totalAmountRRI;

					if (totalAmountRRI == 0)
					{
						dtServicesAndWages.Rows[i].Delete();
					}
				}
				dtServicesAndWages.AcceptChanges();
			}

			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				sqlString =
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
			}
			else
			{
				sqlString =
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
			}

			// Other costs are summed into totalExpencesOther. Unlike the other sections, zero rows
			// are kept and nothing is counted toward the tenant total.
			DataTable dtOtherCost = dbAccess.TableDataLoadFreeSQL(
				sqlString,
				"PropertyExpense",
				new ArrayList(
					new object[]
					{
						"2", // other cost
						this.m_PropertyID,
						this.m_TaxYearStart,
						this.m_TaxYearEnd
					})
				);

			if (PTMReportBase.REPORT_COMPLEX_STYLE)
			{
				dtOtherCost = helper.ShapeOvelapingYearsData(dtOtherCost, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "TypeTenantRentTermId", m_currentYear);
			}

			dtOtherCost.TableName = TABLE_NAME_OTHER_COSTS;
			dtOtherCost = helper.BreakDownTableRecords(dtOtherCost, "PExpenseStartDate", "PExpenseEndDate", "PExpenseCost", "PExpenseAnnual",
				m_TaxYearStart, m_TaxYearEnd);

			if (dtOtherCost.Rows.Count != 0)
			{
				for (int i = 0; i < dtOtherCost.Rows.Count; i++)
				{
					if (dtOtherCost.Rows[i]["PExpenseCost"].ToString().Length == 0)
					{
						dtOtherCost.Rows[i]["PExpenseCost"] = 0;
					}
					totalAmountRRI = Convert.ToDecimal(dtOtherCost.Rows[i]["PExpenseCost"]);
					totalExpencesOther			+= totalAmountRRI;
				}
			}
#endregion

#region Wear and Tear
			DataTable dtWearAndTear = null;

			// The allowance is ten percent of rent plus other income, less the expenses marked as
			// paid by the tenant, with a floor of zero. For example, 12000 income less 2000 tenant
			// expenses gives 10000, so the allowance is 1000. When the flag is off, tenPerflat
			// stays 0 and no wear-and-tear table is produced.
			if ((bool) dtPropertyDetail.Rows[0][COLUMN_TEN_PERCENT_WEAR_AND_TEAR])
			{
				tenPerflat = totalAmountRent - totalExpencesTenants;

				if (tenPerflat < 0)
				{
					tenPerflat = 0;
				}

				if (tenPerflat >= 0)
				{
					dtWearAndTear = new DataTable(TABLE_NAME_WEAR_AND_TEAR);
					dtWearAndTear.Columns.Add(COLUMN_WEAR_AND_TEAR, typeof(decimal));
					dtWearAndTear.Rows.Add(dtWearAndTear.NewRow());
					tenPerflat = tenPerflat * 0.1M;
					dtWearAndTear.Rows[0][0] = tenPerflat;
				}
			}
#endregion

			// Finance charges use a window built by DateSerial from m_currentYear and
			// m_currentYear + 1 with a fixed month and day. They do not use the session tax-year
			// dates that every other section uses. The years are put into the SQL text with
			// string.Format, and only the property id is passed as a parameter.
			string stringSql = @"select 
					sum(FinanceChargeValue) 
					from 
						FinanceCharge,
						MortgageAndLoan
					where
						FinanceCharge.FinanceChargeMALId = MortgageAndLoan.MortgageId
					and MortgageAndLoan.PropertyId	= @PARAM_1
					and FinanceChargeDate >=	DateSerial({0}, 4, 6)
					and FinanceChargeDate <=	DateSerial({1}, 4, 5) ";
			DataTable dtFinanceChargesTotal = dbAccess.TableDataLoadFreeSQL(string.Format(stringSql, this.m_currentYear, this.m_currentYear + 1), "a",
				new ArrayList(new object[] { this.m_PropertyID }));
			// A SUM with no matching rows gives DBNull, which is replaced with 0 before
			// converting.
			if (dtFinanceChargesTotal.Rows[0][0] == System.DBNull.Value)
				dtFinanceChargesTotal.Rows[0][0] = 0;
			totalFinanceCharges = Convert.ToDecimal(dtFinanceChargesTotal.Rows[0][0]);

			stringSql = @"
select * from 
	FinanceCharge,
	FinanceChargeType,
	MortgageAndLoan
where
	FinanceCharge.FinanceChargeTypeId	= FinanceChargeType.FinanceChargeTypeId
and FinanceCharge.FinanceChargeMALId	= MortgageAndLoan.MortgageId
and MortgageAndLoan.PropertyId			= @PARAM_1
and FinanceChargeDate >=	DateSerial({0}, 4, 6)
and FinanceChargeDate <=	DateSerial({1}, 4, 5)
order by 
	FinanceChargeDate";

			// Same date window as the total above, returning the individual charges with their
			// type for display.
			DataTable dtFinanceCharges = dbAccess.TableDataLoadFreeSQL(string.Format(stringSql, this.m_currentYear, this.m_currentYear + 1), "FinanceCharges",
				new ArrayList(new object[] { this.m_PropertyID }));

			// totalC adds up every deductible expense. For example, expenses of 3000, maintenance
			// of 1000 and interest of 500 give 4500. Profit is income less totalC and the
			// wear-and-tear allowance, so 15000 income minus 4500 minus 1000 gives 9500.
			decimal totalC	= totalExpences + totalMaintenance + totalMortgageAndInterest + totalLoanAndInterest +
				totalLegalAndProf + totalTravel + totalWagersAndCommision + totalExpencesOther +
				totalFinanceCharges + totalBadDebts;
			// profit and loss
			profitOrLoss = totalAmountRent - totalC - tenPerflat;
			// what is our owenership from this
			propertProfitLoss = profitOrLoss * (this.m_PercentOwnership  / 100);
			// The owner's share comes first and the carried-forward losses are subtracted after
			// it. For example, a 9500 profit at 50% gives 4750, and losses of 1000 leave 3750 as
			// the taxable figure.
			propertProfitLoss -=  m_LossesPrevYearOther;
			// calcuate taxes
			DataTable dtTaxResults = null;

			// The test uses the whole property's profit, not the owner's share after losses. That
			// share passed to CalculateTaxes may therefore be zero or negative, and then
			// CalculateTaxes leaves every band at 0.
			if (profitOrLoss > 0)
			{
				dtTaxResults = CalculateTaxes(m_SalariesOther, propertProfitLoss);
			}

			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_FINANCE_CHARGES] = totalFinanceCharges;
			dtPropertyDetail.Rows[0][COLUMN_PERSENT_OWNERSHIP] = m_PercentOwnership;
			dtPropertyDetail.Rows[0][COLUMN_PERSENT_OWNERSHIP_VALUE] = propertProfitLoss;
			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_MORTGAGE]		= totalMortgageAndInterest;
			// The combined finance figure adds mortgage interest, loan interest and finance
			// charges. Each of these is also counted in totalC.
			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_MORTGAGE_LOAN]	= totalMortgageAndInterest + totalLoanAndInterest + totalFinanceCharges;
			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_TOTAL_EXPENCES]	= totalC;
			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_PROFIT_AND_LOSS]	= profitOrLoss;
			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_MAINT_REPAIR_FIX]	= totalMaintenance;
			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_LOAN] = totalLoanAndInterest;
			dtPropertyDetail.Rows[0][COLUMN_TOTAL_SUM_RRI] = totalExpences;

            // A warning text goes on the property row only when there is a profit and no tax band
            // is set up for the year.
            if (profitOrLoss > 0 && !PTMBLCommonUtilities.HasThisYearTaxBand(m_currentYear))
                dtPropertyDetail.Rows[0]["no_tax_band"] = PTMGUIDecorator.Instance.GetResourceDef("5118").resourceText;

			DataTable tmpMergedProperty = null;
			PTMCHelpers tmpHelper = new PTMCHelpers();

			// The address columns are joined onto the property row, so the first output table
			// holds both property details and address.
			tmpMergedProperty = tmpHelper.Merge2Tables(dtPropertyDetail, dtAddress, true, true);
			
			reportOutput.Tables.Add(tmpMergedProperty);
			reportOutput.Tables.Add(dtRentIncomeSummary);
			reportOutput.Tables.Add(dtOtherIncomeSummary);
			reportOutput.Tables.Add(dtRates);
			reportOutput.Tables.Add(dtInsuranceSummary);
			reportOutput.Tables.Add(dtTenantBadDebts);
			reportOutput.Tables.Add(dtMaintenance);
			reportOutput.Tables.Add(dtRentIncomeSummaryNav);
			reportOutput.Tables.Add(dtLegalNProf);
			reportOutput.Tables.Add(dtTravel);
			reportOutput.Tables.Add(dtServicesAndWages);
			reportOutput.Tables.Add(dtOtherCost);
			reportOutput.Tables.Add(dtFinanceCharges);

			// The tax table and the wear-and-tear table are added last and only when they exist.
			// The number of tables in the output therefore varies between runs.
			if (dtTaxResults != null)
				reportOutput.Tables.Add(dtTaxResults);

			if (dtWearAndTear != null)
			{
				reportOutput.Tables.Add(dtWearAndTear);
			}

			PTMCSession session = PTMCSession.SessionInstance;
			PTMGUIDecorator decorator = PTMGUIDecorator.Instance;

			// These report texts are set on the shared decorator instance. 0044_ becomes the 0053_
			// text with "#1" replaced by "startYear - endYear", and 0045_ becomes the ownership
			// percent followed by "%" and the 0052_ text.
			decorator.SetResourceDefReport("0044_", 
				decorator.GetResourceDefReport("0053_").Replace("#1", 
					this.m_TaxYearStart.Year + " - " + this.m_TaxYearEnd.Year
					));

			decorator.SetResourceDefReport("0045_", this.m_PercentOwnership +
				"%" + decorator.GetResourceDefReport("0052_"));

			// When there is no tax table, because there was no profit or no bands for the year,
			// X0048_ gets the 0048_ text. Otherwise it is cleared.
			if (dtTaxResults != null)
			{
				decorator.SetResourceDefReport("X0048_", "");
			}
			else
			{
				decorator.SetResourceDefReport("X0048_", decorator.GetResourceDefReport("0048_")
					);
			}
			   
			// AcceptChanges on every table removes the rows marked deleted in the sections above,
			// so they never reach the report.
			int tableIndex = 0;
			for (tableIndex=0; tableIndex<reportOutput.Tables.Count; tableIndex++)
				reportOutput.Tables[tableIndex].AcceptChanges();

			return reportOutput;
		}
		#endregion

		#region Misc Methods

		/// <summary>
		/// Loads the IncomeTax bands for the start year in ascending startR order and adds an
		/// amount and a payment column to each band. Other salary takes up the bottom of the scale,
		/// and the profit is then laid into the bands above it. Returns null when no bands exist
		/// for that year.
		/// </summary>
		private DataTable CalculateTaxes(decimal salary, decimal profit)
		{
			PTMDBAccess dbAccess	= new PTMDBAccess();
			DataTable dtTaxList		= dbAccess.TableDataLoadFreeSQL(
@"
	select * from IncomeTax where TaxYear = @PARAM_1 order by startR
	",
				"IncomeTax",
				new ArrayList(
					new object[]
					{
						m_TaxYearStart.Year
					}
					));

			if (dtTaxList.Rows.Count ==0)
			{
				return null;
			}
			// salaryEarned holds the profit still to be taxed. counter holds the salary-shifted
			// upper edge of the last band that was used.
			decimal salaryEarned	= profit;
			decimal counter				= 0;

			// table setup
			dtTaxList.Columns.Add(COLUMN_TAX_AMMOUNT, typeof(decimal));
			dtTaxList.Columns.Add(COLUMN_TAX_PAYMENT, typeof(decimal));
			
			// A negative salary is treated as 0, so the bands are never shifted upward.
			if (salary < 0)
			{
				salary = 0;
			}
			// monet processing
			for (int i = 0; i < dtTaxList.Rows.Count; i++)
			{
				// Every band row gets zeros first, so bands that are skipped still show 0 in both
				// columns.
				dtTaxList.Rows[i][COLUMN_TAX_AMMOUNT] = 0;
				dtTaxList.Rows[i][COLUMN_TAX_PAYMENT] = 0;
				
				if (salaryEarned <= 0)
					continue;
				

				// A band with no upper limit becomes unbounded through decimal.MaxValue.
				// Subtracting a salary of 0 or more from it cannot overflow.
				if (dtTaxList.Rows[i]["endR"].ToString().Length == 0)
				{
					dtTaxList.Rows[i]["endR"] = decimal.MaxValue;
				}
				decimal startR	= Convert.ToDecimal(dtTaxList.Rows[i]["startR"]);
				decimal endR	= Convert.ToDecimal(dtTaxList.Rows[i]["endR"]);
				decimal percent	= Convert.ToDecimal(dtTaxList.Rows[i]["vPercent"]);


				// first case -- no salary
				// --do nothing 
				// second case -- salary less than start of band
				// --result band
				// -- --adjust start of band 
				// -- --adjust end of band
				// third case -- salary bigger than end of band
				// --result band - diff
				// -- --adjust start of band 
				// -- --adjust end of band
				// fourth case -- same
				// --result zero
				// -- --adjust start of band 
				// -- --adjust end of band
				// fifth case -- in the band
				// --result band - diff
				// -- --adjust start of band 
				// -- --adjust end of band

				startR = startR - salary;
				// The band edges are shifted down by the salary. A band lying wholly under the
				// salary ends below zero and is skipped.
				endR = endR - salary;
				
				if (endR < 0)
				{
					continue;
				}

				// This simplifies to endR - counter, which is the room left in this band above the
				// part used so far.
				decimal resultOne = endR - startR + (startR - counter);
				decimal resultTwo = 0;
				
				// Together with the <= 0 check below, this takes the smaller of the band room and
				// the profit left. For example, with salary 8000, profit 5000 and bands 0–10000 at
				// 10% and 10000 upward at 20%, the first band has room 2000. It taxes 2000, giving
				// 200, and leaves 3000. The open band then takes that 3000 at 20%, giving 600.
				if (resultOne > salaryEarned)
				{
					resultTwo = salaryEarned;
				}
				else
				{
					resultTwo = resultOne - salaryEarned;

				}
				if (resultTwo <= 0)
				{
					resultTwo = resultOne;
				}
				// decrement money left
				salaryEarned -= resultTwo;
				
				decimal result = resultTwo * (percent / 100);
				// TaxAmmount is the slice of profit taxed in this band, and TaxPayment is that
				// slice times the band's vPercent divided by 100.
				dtTaxList.Rows[i][COLUMN_TAX_AMMOUNT] = resultTwo;
				dtTaxList.Rows[i][COLUMN_TAX_PAYMENT] = result;
				counter = endR;
			}

			return dtTaxList;
		}

	
		#endregion

	}
}

using System;
using System.Data;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using System.Collections;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Summary description for ALVORIAReportPortfolioSummary.
	/// </summary>
	public class ALVORIAReportPortfolioSummary : PTMReportBase
	{
		const string COLUMN_MONTHLY_INCOME_VALUE	= "MonthlyIncomeValue";
		const string COLUMN_MONTHLY_INCOME_PERCENTS = "MonthlyIncomePerc";
		const string COLUMN_PORTFOLIO_NAME			= "PortFolioName";
		const string COLUMN_PORTFOLIO_DESCR			= "PortFolioDescr";

		const string SQL_REPORT_PORTFOLIO_SUMMARY = @"
select
	PropertyDetail.PropertyId,
	PropertyDetail.PropertyName,
	MortgageAndLoan.MortgageId,
	(	select	PurchasePrice		
		from
			Purchase
		where
			Purchase.PropertyId	= PropertyDetail.PropertyId)					as PurchasePriceTemp,
		IIF(PurchasePriceTemp is NULL, 0, PurchasePriceTemp)					as PurchasePrice,

	(	select PurchaseDate
		from
			Purchase
		where
			Purchase.PropertyId	= PropertyDetail.PropertyId)					as PurchaseDate,

	(	select top 1 IIF(Cost is NULL, 0, cost)
		from
			Valuation
		where
			Valuation.PropertyId = PropertyDetail.PropertyId
		order by
			DateDone DESC)																as ValuationCostTmp,

	IIF(ValuationCostTmp is NULL, 0, ValuationCostTmp)							as ValuationCost,

	(	select top 1 DateDone
		from
			Valuation
		where
			Valuation.PropertyId = PropertyDetail.PropertyId
		order by
			DateDone DESC)																as ValuationDate,
	
	IIF(MortgageAndLoan.Amount is NULL, 0, MortgageAndLoan.Amount)				as MortgageAndLoanAmmount,
	(	select IIF(sum(Amount) is NULL, 0, sum(Amount))
		from 
			MortgageAndLoan
		where
			MortgageAndLoan.PropertyId	= PropertyId
		and MortgageAndLoan.EndDate		> NOW)									as MortgageAndLoanAmmount1111111111,

	(	select IIF(sum(MALPaymentRepayment) is NULL, 0, sum(MALPaymentRepayment))
		from
			MortgageAndLoanPayment
		where
			MortgageAndLoanPayment.MALPaymentMortgageId = MortgageId)			as MortgageAndLoanLeftTemp,

	(MortgageAndLoanAmmount	- MortgageAndLoanLeftTemp)							as MortgageAndLoanLeft,

	IIF(ValuationCost = 0,
		(PurchasePrice - MortgageAndLoanLeft),
		(ValuationCost - MortgageAndLoanLeft))										as current_equity,

	(	select top 1 DateSold 
		from 
			Selling 
		where 
			Selling.PropertyId = PropertyDetail.PropertyId)						as DateSold,
	MortgageAndLoan.Notes														as MLNotes,
	1																			as TotalValuations,
	1																			as TotalPurchasePrice,
	1																			as TotalCurrentEquity,
	1																			as TotalMonthlyIncomeValue,
	1																			as useValuation
from
	PropertyDetail,
	MortgageAndLoan
where
	PropertyDetail.PortfolioId	= @PARAM_1
and MortgageAndLoan.PropertyId	= PropertyDetail.PropertyId
and MortgageAndLoan.EndDate		> NOW
and MortgageAndLoan.Closed		= false
order by
	PropertyDetail.PropertyName
	";
		private string m_PortfolioID			= "";
		/// <summary>
		/// The value is converted with ToString and passed as the only SQL parameter. A null value
		/// throws.
		/// </summary>
		public override object ReportParameter
		{
			set
			{
				m_PortfolioID = value.ToString();
			}
		}

		public override DataSet ProcessReport()
		{
			DataSet						dSet					= new DataSet();
			PTMDBAccess					db						= new PTMDBAccess();
			decimal						totalValuations			= 0;
			decimal						totalPurchasePrice		= 0;
			decimal						totalCurrentEquity		= 0;
			decimal						totalMIV				= 0;

			// Need to get information about currently open mortgages and loans.
			// A mortgage and loan is open if the EndDate field for it is greater than the current date.
			// Also get the additional information regarding each property which belongs to the
			//	super-Portfolio which the user has specified.

			// Get information about the Portfolio
			DataTable					dTab					= db.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID), true);

			// This assumes the session's portfolio exists. With no matching row, Rows[0] throws.
			string						pf_name					= dTab.Rows[0]["Name"].ToString();
			string						pf_descr				= dTab.Rows[0]["Description"].ToString();

			DataTable					dTable					= db.TableDataLoadFreeSQL ( SQL_REPORT_PORTFOLIO_SUMMARY,
																							"PropertyDetail",
																							new ArrayList(new Object[] {m_PortfolioID})
																						  );
			// Add a new column to the Data Table for Monthly income Valuation.
			dTable.Columns.Add(COLUMN_MONTHLY_INCOME_VALUE,typeof(decimal));
			dTable.Columns.Add(COLUMN_MONTHLY_INCOME_PERCENTS,typeof(decimal));
			dTable.Columns.Add(COLUMN_PORTFOLIO_DESCR, typeof(string));
			dTable.Columns.Add(COLUMN_PORTFOLIO_NAME, typeof(string));
			dTable.Columns.Add("sold_properties_comment", typeof(string));
			dTable.Columns.Add("sold_properties_list", typeof(string));

			string soldProperties = "";
			string soldComment = "";
			for(int i=0; i<dTable.Rows.Count; i++)
			{
				// Any non-empty DateSold marks the property as sold. Sold rows are dropped from
				// the table and only their names are kept, one per line, for the report footer.
				if(dTable.Rows[i]["DateSold"].ToString().Length>0)
				{
					soldProperties += dTable.Rows[i]["PropertyName"].ToString() + "\r\n";
					// Removing the row shifts the following rows down one place, so the index is
					// stepped back to avoid skipping the row that moved into this slot.
					dTable.Rows.RemoveAt(i);
					i--;
				}
			}
			if (soldProperties.Length > 0)
			{
				soldComment = "The following properties have been excluded from the report as they have been sold:";
			}

			DataTable					dTabTenantHistory;
			// Rent rows that are current today are grouped per property and payment term. Each
			// group's rent is summed and then converted to a monthly amount per term.
			dTabTenantHistory		= db.TableDataLoadFreeSQL ( 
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
	",
				"TenantHistory",
				null
				);

			for(int i=0;i<dTable.Rows.Count;i++)
			{
				string			propertyId			= dTable.Rows[i]["PropertyId"].ToString();
				if(dTable.Rows[i]["PurchasePrice"] == System.DBNull.Value)
				{
					dTable.Rows[i]["PurchasePrice"]		= 0;
				}
				// Every remaining row carries the same sold list and comment so the report can
				// print them once from any row.
				dTable.Rows[i]["sold_properties_comment"] = soldComment;
				dTable.Rows[i]["sold_properties_list"] = soldProperties;

				// Zero is the default for properties with no current rent.
				dTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE]		= 0;
				dTable.Rows[i][COLUMN_MONTHLY_INCOME_PERCENTS]	= 0;
				dTable.Rows[i][COLUMN_PORTFOLIO_DESCR]			= pf_descr;
				dTable.Rows[i][COLUMN_PORTFOLIO_NAME]			= pf_name;
				decimal			purchasePrice		= Convert.ToDecimal(dTable.Rows[i]["PurchasePrice"]);
				// Work out if user would like to use valuation cost or Purchase price
				if(dTable.Rows[i]["ValuationCostTmp"].ToString().Length>0)
				{
					purchasePrice		= Convert.ToDecimal(dTable.Rows[i]["ValuationCost"]);			
					dTable.Rows[i]["useValuation"] = 1;
				}
				else
				{
					dTable.Rows[i]["useValuation"] = 0;
					dTable.Rows[i]["ValuationDate"] = dTable.Rows[i]["PurchaseDate"];
					dTable.Rows[i]["ValuationCost"]	= dTable.Rows[i]["PurchasePrice"];
				}

				// Need to get the tenant rent data before we can calculate the monthly income valuation
				decimal			totalRent			= 0;
				decimal			rent				= 0;

				// Single quotes are doubled so that a property id containing a quote cannot break
				// the row filter expression.
				dTabTenantHistory.DefaultView.RowFilter	= "PropertyId='" + propertyId.Replace("'", "''") + "'";
				for(int j=0;j<dTabTenantHistory.DefaultView.Count;j++)
				{
					rent								= (decimal) dTabTenantHistory.DefaultView[j]["Rent"];
					string			paymentTerm			= dTabTenantHistory.DefaultView[j]["TypeTenantRentTermId"].ToString();
					DateTime		startDate			= Convert.ToDateTime(dTabTenantHistory.DefaultView[j]["StartDate"]);
					DateTime		endDate				= Convert.ToDateTime(dTabTenantHistory.DefaultView[j]["EndDate"]);
					rent								= TransformToMounthlyPayment(paymentTerm,rent,dTabTenantHistory,startDate,endDate);
					totalRent 							+= rent;
				}
				rent									= totalRent;
				// Get the monthly income value

				// Make sure we have a rent value for this property
				if(dTabTenantHistory.DefaultView.Count>0)
				{
					decimal		monthlyIncomeValue		= 0;
					// This guard prevents a division by zero when both the valuation and the
					// purchase price are zero.
					if(purchasePrice!=0)
					{
						monthlyIncomeValue				= rent/purchasePrice;
					}
					// Store the calculate Valuation for this property
					dTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE]		= rent;
					dTable.Rows[i][COLUMN_MONTHLY_INCOME_PERCENTS]	= (monthlyIncomeValue*10000)/100;
				}
			}
			Hashtable	propertyList			= new Hashtable();

			// Below is the code to work out the total current equity for each property

			// First we need to work out how many mortgages and loans each property has
			for(int i=0;i<dTable.Rows.Count;i++)
			{
				string		propertyId		= dTable.Rows[i]["PropertyId"].ToString();
				if(propertyList.ContainsKey(propertyId))
				{
					// The value 1 means the property appears on more than one row, which is one
					// row per open mortgage or loan. Only those properties are combined below.
					propertyList[propertyId]		= 1;
				}
				else
				{
					propertyList.Add(propertyId,0);
				}
			}

			// Then if a property has more than one, need to combine them
			for(int i=0;i<dTable.Rows.Count;i++)
			{
				// This runs again for every row of a combined property. The result does not
				// change, because the debt sum comes from MortgageAndLoanLeft, which is not
				// modified.
				string		propertyId		= dTable.Rows[i]["PropertyId"].ToString();				
				if((!propertyId.Equals(""))
				&& (Convert.ToInt32(propertyList[propertyId])>0))
				{
					decimal		valuationCost			= 0;
					decimal		MALeftTotal				= 0;
					decimal		current_equityTotal		= 0;
					// Store up total
					for(int j=0;j<dTable.Rows.Count;j++)
					{
						string			searchPropertyID		= dTable.Rows[j]["PropertyId"].ToString();
						
						if(searchPropertyID.Equals(propertyId))
						{
							// This is overwritten on each matching row, so the last matching row's
							// value is used. That value is the same on every row of a property
							// because it comes from the property's own latest valuation or
							// purchase price.
							valuationCost		= Convert.ToDecimal(dTable.Rows[j]["ValuationCost"]);
							MALeftTotal			+= Convert.ToDecimal(dTable.Rows[j]["MortgageAndLoanLeft"]);
							current_equityTotal	+= Convert.ToDecimal(dTable.Rows[j]["current_equity"]);
							dTable.Rows[j]["current_equity"]	= 0;
						}
					}
					// Calculate new equity
					for(int j=0;j<dTable.Rows.Count;j++)
					{
						string			searchPropertyID		= dTable.Rows[j]["PropertyId"].ToString();
						if(searchPropertyID.Equals(propertyId))
						{
							// Every row of a property with several mortgages or loans gets the
							// same equity: the latest row's ValuationCost minus the debt left on
							// all of its loans. For example, a valuation of 200000 with 80000 and
							// 30000 left gives 90000 on each row.
							dTable.Rows[j]["current_equity"]	= (valuationCost - MALeftTotal);
						}
					}
				}
			}

			// Account for multiple mortgages and loans for the same property.
			// Need to work out totals
			totalValuations		= 0;

			Hashtable	propertyTotalsAdded = new Hashtable();
			for(int i=0;i<dTable.Rows.Count;i++)
			{
				string		propertyId		= dTable.Rows[i]["PropertyId"].ToString();
				// Make sure we only add the total figures for each property once.
				// I.e. without doing this check, properties with more than one
				// M & L will appear twice in the totals.
				if(!propertyTotalsAdded.ContainsKey(propertyId))
				{
					propertyTotalsAdded.Add(propertyId,propertyId);
					// Total Valuations
					if(dTable.Rows[i]["ValuationCost"].ToString().Length>0)
					{
						totalValuations	+= Convert.ToDecimal(dTable.Rows[i]["ValuationCost"]);
					}

					// Total Purchase prices
					if(dTable.Rows[i]["PurchasePrice"].ToString().Length>0)
					{
						totalPurchasePrice	+= Convert.ToDecimal(dTable.Rows[i]["PurchasePrice"]);
					}

					// Total Current Equities
					if(dTable.Rows[i]["current_equity"].ToString().Length>0)
					{
						totalCurrentEquity	+= Convert.ToDecimal(dTable.Rows[i]["current_equity"]);
					}

					// Total Monthly Income Valuations
					if(dTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE].ToString().Length>0)
					{
						totalMIV	+= Convert.ToDecimal(dTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE]);
					}
				}
			}
			for(int i=0;i<dTable.Rows.Count;i++)
			{
				// The portfolio totals are copied onto every row so the report can show them from
				// any detail row.
				dTable.Rows[i]["TotalValuations"]			= totalValuations;
				dTable.Rows[i]["TotalPurchasePrice"]		= totalPurchasePrice;
				dTable.Rows[i]["TotalCurrentEquity"]		= totalCurrentEquity;
				dTable.Rows[i]["TotalMonthlyIncomeValue"]	= totalMIV;
			}

			// Create the returned data set
			dSet.Tables.Add(dTable);
			return dSet;
		}

		/// <summary>
		/// Converts one rent amount for the given term id into a monthly amount. An unknown term id
		/// is logged and then thrown, which aborts the whole report.
		/// </summary>
		private decimal TransformToMounthlyPayment(string paymentTerm, decimal rent, DataTable dTable, DateTime dateStart, DateTime dateEnd)
		{
			switch(paymentTerm)
			{
				case "1":
			/*	Weekly	*/	rent = rent * 52 / 12;
							break;
				case "2":
			/*	Two Weekly	*/	rent = rent * 26 / 12;
							break;
				case "3":
			/*	Four Weekly	*/	rent = rent * 13 / 12;
							break;
				case "4":
			/*	Monthly	*/	break;
				case "5":
			/*  Quarterly */	rent = rent / 3;
							break;
				case "6":
			/*  Six Months	*/		rent = rent / 6;
							break;
				case "7":
			/*	Twelve Monthly	*/		rent = rent / 12;
							break;
				case "8":
			/* Total */
							{
								TimeSpan		ts;
								int				days;
								decimal			dayrent;
								// The end date is counted as a rent day. For example, 1 to 10
								// January is 10 days, so a total rent of 1000 gives 100 a day and
								// 3100 a month at 31 days.
								ts = dateEnd.Subtract(dateStart);			// We need to calculate the tenant rent per day
								days = ts.Days+1;
								// If the end date is more than one day before the start, days is
								// zero or negative. Zero throws a DivideByZeroException.
								dayrent = rent/(decimal)days;
								rent = dayrent*31;
								break;
							}
				default:
							Exception				er		= new Exception("No valid timespan. The term ID is invalid: " + paymentTerm);
							PTMCSession.LogEventToFile(er,dTable);
							throw er;
			}
			return rent;
		}
	}
}

/*
 * Builds the data set behind a mortgage broker summary report for the session's current portfolio.
 * ProcessReport loads each open, unexpired mortgage or loan row with its property, moves rows of
 * sold properties into a note carried on every remaining row, and adds each property's current
 * rent as a monthly value and as a percentage of its valuation. Properties with several loan rows
 * get their per-row figures blanked, and a total row plus an empty spacer row are inserted after
 * their last row. Portfolio-wide totals are then written onto every row.
 * TransformToMounthlyPayment converts each grouped rent to a monthly amount by its term id.
 */
using System;
using System.Data;
using System.Collections;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Export.Html;
using DataDynamics.ActiveReports.Export.Pdf;
using DataDynamics.ActiveReports.Export.Xls;
using DataDynamics.ActiveReports.Export.Rtf;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;


namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Report whose ProcessReport returns one table, named PropertyDetail, that holds one row per
	/// active loan plus inserted property total and spacer rows.
	/// </summary>
	public class PTMReportMortgageBrokerSummary : PTMReportBase
	{
		/// <summary>
		/// Names of the extra columns that ProcessReport adds to the loaded table after the query
		/// runs.
		/// </summary>
		private const string COLUMN_MONTHLY_INCOME_VALUE	= "MonthlyIncomeValue";
		private const string COLUMN_MONTHLY_INCOME_PERCENTS	= "MonthlyIncomePerc";
		private const string COLUMN_PORTFOLIO_NAME			= "PortFolioName";
		private const string COLUMN_PORTFOLIO_DESCR			= "PortFolioDescr";
		/// <summary>
		/// Query with one {0} placeholder for the portfolio id, which ProcessReport fills with
		/// quotes doubled. MortgageAndLoanLeft is the loan amount minus all repayments recorded for
		/// that loan. ValuationCost falls back to the purchase price when there is no valuation.
		/// Equity is the valuation, or the purchase price when the valuation is 0, minus that
		/// remainder. The Total* and useValuation columns are selected as 1 only so that the
		/// columns exist; ProcessReport overwrites them.
		/// </summary>
		private const string SQL_REPORT_BROKER_SUMMARY		= " \r\nselect\r\n" +
															"	PropertyDetail.PropertyId,\r\n" +
															"	PropertyDetail.PropertyName,\r\n" +
															"	(	select top 1 IIF(Cost is NULL, 0, cost)\r\n" +
															"		from\r\n" +
															"			Valuation\r\n" +
															"		where\r\n" +
															"			Valuation.PropertyId = PropertyDetail.PropertyId\r\n" +
															"		order by\r\n" +
															"			DateDone DESC)\t\t\t\t\t\t\t\t\t\t\t\t\t\tas ValuationCostTmp,\r\n" +
															"\r\n" +
															"	MortgageAndLoan.Amount\t\t\t\t\t\t\t\t\t\t\t\t\t\tas MortgageAndLoanAmmount,\r\n" +
															"\r\n" +
															"	(	select IIF(sum(malp.MALPaymentRepayment) is NULL, 0, sum(malp.MALPaymentRepayment))\r\n" +
															"		from\r\n" +
															"			MortgageAndLoan \t\tmal,\r\n" +
															"			MortgageAndLoanPayment \tmalp\r\n" +
															"		where\r\n" +
															"			mal.MortgageId\t\t\t= MortgageAndLoan.MortgageId\r\n" +
															"		and mal.MortgageId\t\t\t= malp.MALPaymentMortgageId\r\n" +
															"		and mal.ContactId \t\t\t= Contact.ContactId\r\n" +
															"		and mal.EndDate\t\t\t\t> NOW)\t\t\t\t\t\t\t\t\t\tas MortgageAndLoanLeftTemp,\r\n" +
															"\r\n" +
															"	(MortgageAndLoanAmmount\t- MortgageAndLoanLeftTemp)\t\t\t\t\t\t\tas MortgageAndLoanLeft,\r\n" +
															"\r\n" +
															"	IIF (Purchase.PurchasePrice is NULL, 0, Purchase.PurchasePrice) \t\t\tas PurchasePrice,\r\n" +
															"	IIF (Purchase.PurchasePrice is NULL, 0, Purchase.PurchasePrice) \t\t\tas PurchasePriceN,\r\n" +
															"\r\n" +
															"	IIF(ValuationCostTmp is NULL, PurchasePrice, ValuationCostTmp)\t\t\t\tas ValuationCost,\r\n" +
															"\r\n" +
															"	IIF(ValuationCost = 0,\r\n" +
															"		(PurchasePrice - MortgageAndLoanLeft),\r\n" +
															"		(ValuationCost - MortgageAndLoanLeft))\t\t\t\t\t\t\t\t\tas current_equity,\r\n" +
															"\r\n" +
															"	(	select top 1 DateSold\r\n" +
															"		from\r\n" +
															"			Selling\r\n" +
															"		where\r\n" +
															"			Selling.PropertyId = PropertyDetail.PropertyId)\t\t\t\t\t\tas DateSold,\r\n" +
															"\r\n" +
															"	Contact.contactName,\r\n" +
															"	IIF(MortgageAndLoan.EarlyRedemption, 'Yes', 'No')\t\t\t\t\t\t\tas EarlyRedemption,\r\n" +
															"	MortgageAndLoan.CurrentInterestRate,\r\n" +
															"	MortgageAndLoan.Notes\t\t\t\t\t\t\t\t\t\t\t\t\t\tas MLNotes,\r\n" +
															"	MortgageAndLoan.EarlyRedemptionNotes\t\t\t\t\t\t\t\t\t\tas MLNotesERD,\r\n" +
															"	MortgageAndLoan.EarlyRedemptionDate\t\t\t\t\t\t\t\t\t\t\tas MLERDate,\r\n" +
															"	1\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tas TotalValuations,\r\n" +
															"	1\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tas TotalPurchasePrice,\r\n" +
															"	1\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tas TotalCurrentEquity,\r\n" +
															"	1\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tas TotalMonthlyIncomeValue,\r\n" +
															"	1\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tas TotalMortgageAndLoanLeft,\r\n" +
															"	1\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tas useValuation,\r\n" +
															"	TypeMortgageAndLoanPayment.*,\r\n" +
															"	TypeMortgageAndLoanMortgage.*\r\n" +
															"from\r\n" +
															"	(\r\n" +
															"		(\r\n" +
															"			(\r\n" +
															"				(\r\n" +
															"					PropertyDetail\r\n" +
															"						left join Purchase\r\n" +
															"							on Purchase.PropertyId\t= PropertyDetail.PropertyId\r\n" +
															"				)\r\n" +
															"				inner join MortgageAndLoan\r\n" +
															"					on MortgageAndLoan.PropertyId = PropertyDetail.propertyId\r\n" +
															"			)\r\n" +
															"			left join TypeMortgageAndLoanPayment\r\n" +
															"				on MortgageAndLoan.TypeMLPaymentId = TypeMortgageAndLoanPayment.TypeMLPaymentId\r\n" +
															"		)\r\n" +
															"		left join TypeMortgageAndLoanMortgage\r\n" +
															"			on MortgageAndLoan.TypeMLMortId = TypeMortgageAndLoanMortgage.TypeMLMortId\r\n" +
															"	)\r\n" +
															"	inner join Contact\r\n" +
															"		on MortgageAndLoan.ContactId = Contact.ContactId\r\n" +

															"\r\nwhere\r\n" +
															"	PropertyDetail.PortfolioId = '{0}'\r\n" +
															"and MortgageAndLoan.EndDate\t\t> NOW\r\n" +
															"and MortgageAndLoan.Closed\t\t= false\r\n" +
															"order by\r\n" +
															"	PropertyDetail.PropertyName\r\n";

		/// <summary>
		/// Receives the text of whatever ReportParameter is given.
		/// </summary>
		private string m_PortfolioID		= "";

		public override object ReportParameter
		{
			set
			{
				// Calling ToString on a null value throws a NullReferenceException.
				m_PortfolioID = value.ToString();
			}
		}

		/// <summary>
		/// Runs four passes over the loaded rows in order: remove sold rows, fill income and
		/// valuation, insert per-property totals, then portfolio totals. Each later pass depends on
		/// the column values the earlier one leaves.
		/// </summary>
		public override DataSet ProcessReport()
		{
			DataSet						dsReport			= new DataSet();
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dbAccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			// Lookup keyed by property id, replaced with a new table before each pass that uses
			// it.
			Hashtable					hashPropId			= new Hashtable();
			decimal						dTotalValuationCost	= 0;
			decimal						dTotalPurchasePrice	= 0;
			decimal						dTotalCurrentEquity	= 0;
			decimal						dTotalMonthly		= 0;

			// Name and description are copied onto every row so that the report can show them from
			// any row.
			string						pName				= PTMCSession.SessionInstance.Portfolio.PortfolioName;
			string						pDesc				= PTMCSession.SessionInstance.Portfolio.PortfolioDesc;

			//Load the listing for the portfolio
			string						sqlBrokerSummary	= string.Format(SQL_REPORT_BROKER_SUMMARY,
															(PTMCSession.SessionInstance.Portfolio.PortfolioID + "").Replace("'", "''"));
			DataTable					propTable			= dbAccess.TableDataLoadFreeSQL(sqlBrokerSummary, "PropertyDetail", null);

			propTable.Columns.Add(COLUMN_MONTHLY_INCOME_VALUE,		typeof(decimal));
			propTable.Columns.Add(COLUMN_MONTHLY_INCOME_PERCENTS,	typeof(decimal));
			propTable.Columns.Add(COLUMN_PORTFOLIO_DESCR,			typeof(string));
			propTable.Columns.Add(COLUMN_PORTFOLIO_NAME,			typeof(string));
			propTable.Columns.Add("sold_properties_comment",		typeof(string));
			propTable.Columns.Add("sold_properties_list",			typeof(string));

			string						soldProperties		= "";
			string						soldPropertiesList	= "";

			// Stepping i back after RemoveAt makes the row that shifted into slot i get checked
			// too, so consecutive sold rows are all removed.
			for (int i = 0; i < propTable.Rows.Count; i++)
			{
				if (propTable.Rows[i]["DateSold"].ToString().Length > 0)
				{
					// A sold property with several loan rows is listed once per row, each name
					// followed by a line break.
					soldProperties		= soldProperties + propTable.Rows[i]["PropertyName"].ToString() + "\r\n";
					propTable.Rows.RemoveAt(i);
					i--;
				}
			}

			if (soldProperties.Length > 0)
			{
				// The heading is set only when at least one row was removed, so the comment column
				// stays empty otherwise.
				soldPropertiesList	= "The following properties have been excluded from the report as they have been sold:";
			}


			// Current tenancies only, grouped per property and rent term: rents are summed, and
			// the latest start and end dates are kept for day-to-day terms.
			DataTable					incomeDataTable		= dbAccess.TableDataLoadFreeSQL("\r\n" +
			"	select\r\n" +
			"		TenantHistory.PropertyId,\r\n" +
			"		TypeTenantRentTerm.TypeTenantRentTermId,\r\n" +
			"		max(TenantHistory.EndDate)			as EndDate,\r\n" +
			"		max(TenantHistory.StartDate)		as StartDate,\r\n" +
			"		SUM(TenantHistory.Rent)				as Rent\r\n" +
			"	from\r\n" +
			"		TenantHistory,\r\n" +
			"		TypeTenantRentTerm\r\n" +
			"	where\r\n" +
			"		TenantHistory.TenantPaymentTermId	=	TypeTenantRentTerm.TypeTenantRentTermId\r\n" +
			"	and TenantHistory.StartDate				<=	NOW\r\n" +
			"	and TenantHistory.EndDate				>=	NOW\r\n" +
			"	group by\r\n" +
			"		TenantHistory.PropertyId,\r\n" +
			"		TypeTenantRentTerm.TypeTenantRentTermId\r\n" +
			"	", "TenantHistory", null);

			for (int i = 0; i < propTable.Rows.Count; i++)
			{
				string						propId				= propTable.Rows[i]["PropertyId"].ToString();

				if (propTable.Rows[i]["PurchasePrice"] == DBNull.Value)
				{
					propTable.Rows[i]["PurchasePrice"] = 0;
				}

				//here will add the sold properties comments
				propTable.Rows[i]["sold_properties_comment"]	= soldPropertiesList;
				propTable.Rows[i]["sold_properties_list"]		= soldProperties;

				// Zeros are the defaults kept for properties with no current tenancy.
				propTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE]	= 0;
				propTable.Rows[i][COLUMN_MONTHLY_INCOME_PERCENTS]= 0;
				propTable.Rows[i][COLUMN_PORTFOLIO_DESCR]		= pDesc;
				propTable.Rows[i][COLUMN_PORTFOLIO_NAME]		= pName;

				if (!hashPropId.ContainsKey(propId))
				{
					hashPropId.Add(propId, propId);	
				}

				//if the valuation cost is 0, will take the purchase price
				decimal				valuationCost		= 0;
				// The purchase price is the default. A valuation is used only when the subquery
				// found one, and useValuation records which of the two was used.
				valuationCost		= Convert.ToDecimal(propTable.Rows[i]["PurchasePrice"]);
				if (propTable.Rows[i]["ValuationCostTmp"].ToString().Length > 0)
				{
					valuationCost	= Convert.ToDecimal(propTable.Rows[i]["ValuationCost"]);
					propTable.Rows[i]["useValuation"]		= 1;
				}
				else
				{
					propTable.Rows[i]["ValuationCost"]		= propTable.Rows[i]["PurchasePrice"];
					propTable.Rows[i]["useValuation"]		= 0;
				}

				//data for the monthly income - calculation

				decimal				income				= 0;
				decimal				valueIncome			= 0;

				// Restricts the view to this property's income rows. The filter is rebuilt on
				// every outer iteration.
				incomeDataTable.DefaultView.RowFilter	= "PropertyId='"	+propId		+"'"	;

				// Each row is one rent term for the property, so income adds up the monthly
				// equivalents of all terms.
				for (int j = 0; j < incomeDataTable.DefaultView.Count; j++)
				{
					valueIncome			= (decimal)incomeDataTable.DefaultView[j]["Rent"];

					string				paymentTerm		= incomeDataTable.DefaultView[j]["TypeTenantRentTermId"].ToString();
					DateTime			dateStart		= Convert.ToDateTime(incomeDataTable.DefaultView[j]["StartDate"]);
					DateTime			dateEnd			= Convert.ToDateTime(incomeDataTable.DefaultView[j]["EndDate"]);

					valueIncome			= TransformToMounthlyPayment(paymentTerm, valueIncome,
						incomeDataTable, dateStart, dateEnd);

					income				+= valueIncome;
				}

				valueIncome				= income;

				if (incomeDataTable.DefaultView.Count != 0)
				{
					decimal				valuePercent		= 0;	//the end result

					// Gives a percentage with two decimal places' worth of scaling. For example,
					// income 500 on valuation 100000 gives 0.005 × 10000 = 50, then / 100 = 0.5
					// percent. A zero valuation leaves the percentage at 0.
					if (valuationCost !=0)
						valuePercent	= valueIncome / valuationCost * 10000;

					valuePercent		= valuePercent / 100;


					propTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE]	= valueIncome;
					propTable.Rows[i][COLUMN_MONTHLY_INCOME_PERCENTS]	= valuePercent;
				}
			}

			hashPropId				= new Hashtable();

			for (int i = 0; i < propTable.Rows.Count; i++)
			{
				string				propertyId		= propTable.Rows[i]["PropertyId"].ToString();
				// The rate becomes display text with a percent sign.
				propTable.Rows[i]["CurrentInterestRate"]	= propTable.Rows[i]["CurrentInterestRate"].ToString()+"%";

				//--------------------clear the double entries for valuations and properties-------
				if (!hashPropId.ContainsKey(propertyId))
				{
					hashPropId.Add(propertyId, (int)0);	
					if (propTable.Rows[i]["current_equity"].ToString().Length == 0)
					{
						propTable.Rows[i]["current_equity"]	= (decimal)0;	
					}
				}
				else
				{
					hashPropId[propertyId]	= (int)1; //this means : implode calculation
				}
			}

			//compute the totals for properties with double entries
			for (int i = 0; i < propTable.Rows.Count; i++)
			{
				string				propId				= propTable.Rows[i]["PropertyId"].ToString();

				// Skips inserted total and spacer rows, which have no property id.
				if (propId.Length == 0)
				{
					continue;
				}

				if (Convert.ToInt32(hashPropId[propId]) > 0)
				{
                    decimal valCost = 0;
					decimal				mortgageLeft		= 0;
					decimal				equity				= 0;
					decimal				income				= 0;
					decimal				percValuInc			= 0;

					bool				firstValInPropery	= false;
					bool				firstEntryPassed	= true;

					int					dTotalIndex			= 0;

					//additional increments in order to compute the totals
					//done in order to keep the order in the list of properties
					//(if there are more, the totals are computed for each type
					//of property

					for (int j = 0; j < propTable.Rows.Count; j++)
					{
						string				tmpPropId			= propTable.Rows[j]["PropertyId"].ToString();

						if (tmpPropId.Equals(propId))
						{
							//if this si a valuation record, kill the totals that might exist
							firstValInPropery	= true;
                            valCost = Convert.ToDecimal(propTable.Rows[j]["ValuationCost"]);
							mortgageLeft		+= Convert.ToDecimal(propTable.Rows[j]["MortgageAndLoanLeft"]);
							equity				+= Convert.ToDecimal(propTable.Rows[j]["current_equity"]);
							income				= Convert.ToDecimal(propTable.Rows[j][COLUMN_MONTHLY_INCOME_VALUE]);
							percValuInc			= Convert.ToDecimal(propTable.Rows[j][COLUMN_MONTHLY_INCOME_PERCENTS]);

							if (!firstEntryPassed)
							{
								// Only the first row of the property keeps its name.
								propTable.Rows[j]["PropertyName"]	= DBNull.Value;
							}
							// Per-row figures are blanked so that they appear, and are counted,
							// only once, on the total row.
							propTable.Rows[j]["ValuationCost"]	= DBNull.Value;
							propTable.Rows[j][COLUMN_MONTHLY_INCOME_VALUE]= DBNull.Value;
							propTable.Rows[j][COLUMN_MONTHLY_INCOME_PERCENTS]= DBNull.Value;
							propTable.Rows[j]["current_equity"]	= DBNull.Value;

							firstEntryPassed					= false;

							// Ends as the index of the property's last row, so the totals go right
							// after it.
							dTotalIndex							= j;
						}
					}

					if (firstValInPropery)
					{
						// create a new row
						dTotalIndex++;
						DataRow		newRow		= propTable.NewRow();
						DataRow		newRow2		= propTable.NewRow();

						newRow["PropertyName"]				= "     Total for Property:";
						newRow["ValuationCost"]				= valCost;
						newRow["MortgageAndLoanLeft"]		= mortgageLeft;
						newRow["current_equity"]			= equity;
						newRow[COLUMN_MONTHLY_INCOME_VALUE] = income;
						newRow[COLUMN_MONTHLY_INCOME_PERCENTS]=percValuInc;
						// Overrides the summed equity. For example, valuation 200000 with
						// remainders 80000 and 50000 gives 130000 left and equity 70000.
						newRow["current_equity"]			= (valCost - mortgageLeft);

						// Both rows are inserted at the same index, spacer first, so the total row
						// ends up directly above the spacer. Both land after position i, and the
						// outer loop later skips them by their empty id.
						propTable.Rows.InsertAt(newRow2,	dTotalIndex);
						propTable.Rows.InsertAt(newRow,		dTotalIndex);

						//set the hash to 0;
						hashPropId[propId]					= (int)0;
					}
				}
			}


			//compute the totals
			hashPropId						= new Hashtable();
			decimal						totalMAL			= 0;

			for (int i = 0; i < propTable.Rows.Count; i++)
			{
				string					propertyId		= propTable.Rows[i]["PropertyId"].ToString();

				if (propertyId.Length>0)
				{
					// Only rows with a property id are added, so the inserted total rows, which
					// also hold a remainder, are not counted twice.
					totalMAL			+= Convert.ToDecimal(propTable.Rows[i]["MortgageAndLoanLeft"]);
				}

				// Property totals are taken once per property from its first row seen. Inserted
				// total and spacer rows have an empty property id and are each counted; only the
				// total rows hold figures.
				if (propertyId.Length == 0 || !hashPropId.ContainsKey(propertyId))
				{
					hashPropId[propertyId]	= (int)0;	
					// Blanked cells read as empty text and are skipped. Valuation, equity and
					// income of multi-loan properties are therefore taken from their total rows,
					// and purchase price from their first row.
					if (propTable.Rows[i]["ValuationCost"].ToString().Length > 0)
					{
						dTotalValuationCost		+= Convert.ToDecimal(propTable.Rows[i]["ValuationCost"]);
					}

					if (propTable.Rows[i]["PurchasePrice"].ToString().Length > 0)
					{
						dTotalPurchasePrice		+= Convert.ToDecimal(propTable.Rows[i]["PurchasePrice"]);
					}

					if (propTable.Rows[i]["current_equity"].ToString().Length > 0)
					{
						dTotalCurrentEquity		+= Convert.ToDecimal(propTable.Rows[i]["current_equity"]);
					}

					if (propTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE].ToString().Length > 0)
					{
						dTotalMonthly		+= Convert.ToDecimal(propTable.Rows[i][COLUMN_MONTHLY_INCOME_VALUE]);
					}
				}
			}
			// Every row, spacers included, gets the same portfolio totals, so the report can read
			// them from any row.
			for (int i = 0; i < propTable.Rows.Count; i++)
			{
				propTable.Rows[i]["TotalValuations"]			= dTotalValuationCost;

				propTable.Rows[i]["TotalPurchasePrice"]			= dTotalPurchasePrice;

				propTable.Rows[i]["TotalCurrentEquity"]			= dTotalCurrentEquity;
				
				propTable.Rows[i]["TotalMonthlyIncomeValue"]	= dTotalMonthly;

				propTable.Rows[i]["TotalMortgageAndLoanLeft"]	= totalMAL;
			}
			
			dsReport.Tables.Add(propTable);

			return dsReport;
		}

		/// ------------------------------------------------------------
		///<summary>
		/// Compute the monthly based on the calculation needed
		///</summary>
		/// ------------------------------------------------------------
		private decimal TransformToMounthlyPayment(string paymentTerm,
			decimal rent, DataTable dTable,
			DateTime dateStart, DateTime dateEnd)
		{
			// Converts by term id. For example, a weekly rent of 100 gives 100 × 52 / 12 ≈ 433.33
			// per month, and a quarterly rent of 300 gives 100 per month.
			switch(paymentTerm)
			{
				case "1":		//per week
					rent			= rent * 52 / 12;
					break;
				case "2":		//fortnightly
					rent			= rent * 26 / 12;
					break;
				case "3":		//4 weekly
					rent			= rent * 13 / 12;
					break;
				case "4":		//per month
					break;
				case "5":		//per quarter
					rent			= rent / 3;
					break;
				case "6":		//per six months
					rent			= rent / 6;
					break;
				case "7":		//per year
					rent			= rent / 12;
					break;
				case "8":		//date from DAY to DAY
					// Counts days inclusively. For example, a term from the 1st to the 10th gives
					// 9 + 1 = 10 days, so a rent of 1000 is 100 per day and 3100 per month.
					TimeSpan		dates		= dateEnd.Subtract(dateStart);
					int				days		= dates.Days + 1;

					decimal			valDaily	= rent / days;
					rent			= valDaily * 31;
					break;
				default:
					// An unknown term id is logged together with the income table and then
					// rethrown, which ends ProcessReport without a result.
					Exception		exc		= new Exception("No valid timespan. The term ID is invalid: "+paymentTerm);
					PTMCSession.LogEventToFile(exc, dTable);
					throw exc;
			}

			return rent;
		}
	}
}

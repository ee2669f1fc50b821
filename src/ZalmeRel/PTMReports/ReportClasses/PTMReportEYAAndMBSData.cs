/*
 * Builds property, mortgage and rent data for the portfolio held in the current session.
 * PTMReportGetDataBasic runs the summary query, removes sold properties, replaces nulls with zero
 * and adds monthly rent and yield from current tenancies. Each public method starts from that
 * table. PTMReportSpreadSheet adds per-property total rows and portfolio-wide totals.
 * PTMReportGraphicDataEx regroups the rows through the ReportTemp table, and
 * PTMReportGraphicDataCircular keeps one income figure per property name.
 */
using System;
using System.Data;
using System.Collections;

using AlteRix;
using PTMUtilsCommon = AlteRix.PTMUtils.PTMUtilsCommon;
using PTMUtilsDB = AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.PTMReports.ReportClasses
{
	public class PTMReportEYAAndMBSData
	{
		/// <summary>
		/// Gives one row per property per open mortgage (EndDate after now and not closed), so a
		/// property with several mortgages appears on several rows. A property with none appears
		/// once with null mortgage columns. ValuationCost takes the newest valuation, or the
		/// purchase price when there is none. The literal columns exist so that later code has
		/// columns to overwrite. {0} is filled with the portfolio id by PTMReportGetDataBasic.
		/// </summary>
		const string SQL_REPORT_BROKER_SUMMARY = " \r\n" +
			"select\r\n" +
			"	Portfolio.Name																						as PortfolioName,\r\n" +
			"	Portfolio.Description																		as PortfolioDescription,\r\n" +
			"	PropertyDetail.PropertyId,\r\n" +
			"	PropertyDetail.PropertyName,\r\n" +
			"	(	select top 1 IIF(Cost is NULL, 0, cost)\r\n" +
			"		from\r\n" +
			"			Valuation\r\n" +
			"		where\r\n" +
			"			Valuation.PropertyId = PropertyDetail.PropertyId\r\n" +
			"		order by\r\n" +
			"			DateDone DESC)																						as ValuationCostTmp1,\r\n" +
			"	IIF(ValuationCostTmp1 is NULL, 0, ValuationCostTmp1)					as ValuationCostTmp,\r\n" +
			"	(	select top 1 DateDone\r\n" +
			"		from\r\n" +
			"			Valuation\r\n" +
			"		where\r\n" +
			"			Valuation.PropertyId = PropertyDetail.PropertyId\r\n" +
			"		order by\r\n" +
			"			DateDone DESC)																						as ValuationDate,\r\n" +
			"\r\n" +
			"	MortgageAndLoan.Amount																		as MortgageAndLoanAmmount1,\r\n" +
			"	IIF(MortgageAndLoanAmmount1 is NULL, 0, MortgageAndLoanAmmount1)	as MortgageAndLoanAmmount,\r\n" +
			"\r\n" +
			"	(	select IIF(sum(malp.MALPaymentRepayment) is NULL, 0, sum(malp.MALPaymentRepayment))\r\n" +
			"		from\r\n" +
			"			MortgageAndLoan 				mal,\r\n" +
			"			MortgageAndLoanPayment 	malp\r\n" +
			"		where\r\n" +
			"			mal.MortgageId					= MortgageAndLoan.MortgageId\r\n" +
			"		and mal.MortgageId					= malp.MALPaymentMortgageId\r\n" +
			"		and mal.ContactId 					= Contact.ContactId\r\n" +
			"		and mal.EndDate							> NOW)																as MortgageAndLoanLeftTemp1,\r\n" +
			"\r\n" +
			"	IIF(MortgageAndLoanLeftTemp1 is NULL, 0, MortgageAndLoanLeftTemp1)	as MortgageAndLoanLeftTemp,\r\n" +
			"\r\n" +
			"	(MortgageAndLoanAmmount	- MortgageAndLoanLeftTemp)							as MortgageAndLoanLeft,\r\n" +
			"\r\n" +
			"	IIF (Purchase.PurchasePrice is NULL, 0, Purchase.PurchasePrice) 	as PurchasePrice,\r\n" +
			"	IIF (Purchase.PurchasePrice is NULL, 0, Purchase.PurchasePrice) 	as PurchasePriceN,\r\n" +
			"	IIF (Purchase.PurchaseDate	is NULL, NULL, Purchase.PurchaseDate)		as PurchaseDate,\r\n" +
			"\r\n" +
			"	IIF(ValuationCostTmp1 is NULL, PurchasePrice, ValuationCostTmp)		as ValuationCost,\r\n" +
			"\r\n" +
			"	IIF(ValuationCost = 0,\r\n" +
			"		(PurchasePrice - MortgageAndLoanLeft),\r\n" +
			"		(ValuationCost - MortgageAndLoanLeft))														as current_equity,\r\n" +
			"\r\n" +
			"	(PurchasePrice - MortgageAndLoanLeft)															as current_equity_p,\r\n" +
			"	(ValuationCost - MortgageAndLoanLeft)															as current_equity_v,\r\n" +
			"\r\n" +
			"	(	select top 1 DateSold\r\n" +
			"		from\r\n" +
			"			Selling\r\n" +
			"		where\r\n" +
			"			Selling.PropertyId = PropertyDetail.PropertyId)								as DateSold,\r\n" +
			"\r\n" +
			"	Contact.contactName																						as contactName,\r\n" +
			"	IIF(MortgageAndLoan.EarlyRedemption, 'Yes', 'No')							as EarlyRedemption,\r\n" +
			"	MortgageAndLoan.CurrentInterestRate														as CurrentInterestRate,\r\n" +
			"	MortgageAndLoan.Notes																					as MLNotes,\r\n" +
			"	MortgageAndLoan.EarlyRedemptionNotes													as MLNotesERD,\r\n" +
			"	MortgageAndLoan.EarlyRedemptionDate														as MLERDate,\r\n" +
			"	1.1																														as MonthlyIncomeValue,\r\n" +
			"	1.3																														as MonthlyIncomePerc,\r\n" +
			"	1.1																														as TotalValuations,\r\n" +
			"	1.1																														as TotalPurchasePrice,\r\n" +
			"	1.1																														as TotalCurrentEquity,\r\n" +
			"	1.1																														as TotalMonthlyIncomeValue,\r\n" +
			"	1.1																														as TotalMortgageAndLoanLeft,\r\n" +
			"  1.1																														as TotalYield,\r\n" +
			"	1.1																														as useValuation,\r\n" +
			"	'sold'																												as sold_properties_comment,\r\n" +
			"	' '																														as sold_properties_list,\r\n" +
			"	TypeMortgageAndLoanPayment.*,\r\n" +
			"	TypeMortgageAndLoanMortgage.*\r\n" +
			"from\r\n" +
			"	(\r\n" +
			"		(\r\n" +
			"			(\r\n" +
			"				(\r\n" +
			"					(\r\n" +
			"						PropertyDetail\r\n" +
			"							inner join Portfolio\r\n" +
			"								on PropertyDetail.PortfolioID = Portfolio.PortfolioId\r\n" +
			"					)\r\n" +
			"					left join Purchase\r\n" +
			"						on Purchase.PropertyId	= PropertyDetail.PropertyId\r\n" +
			"				)\r\n" +
			"				left join MortgageAndLoan\r\n" +
			"					on (MortgageAndLoan.PropertyId	= PropertyDetail.propertyId\r\n" +
			"					and MortgageAndLoan.EndDate		> NOW\r\n" +
			"					and MortgageAndLoan.Closed		= false)\r\n" +
			"			)\r\n" +
			"			left join TypeMortgageAndLoanPayment\r\n" +
			"				on MortgageAndLoan.TypeMLPaymentId = TypeMortgageAndLoanPayment.TypeMLPaymentId\r\n" +
			"		)\r\n" +
			"		left join TypeMortgageAndLoanMortgage\r\n" +
			"			on MortgageAndLoan.TypeMLMortId = TypeMortgageAndLoanMortgage.TypeMLMortId\r\n" +
			"	)\r\n" +
			"	left join Contact\r\n" +
			"		on MortgageAndLoan.ContactId = Contact.ContactId\r\n" +
			"where\r\n" +
			"	PropertyDetail.PortfolioId = '{0}'\r\n" +
			"order by\r\n" +
			"	PropertyDetail.PropertyName\r\n";

		/// <summary>
		/// Read only by the spreadsheet path, where together with the EquityYieldUsePurchasePrice
		/// setting it decides whether current_equity takes the purchase-price based figure.
		/// </summary>
		bool m_reportTypeEYA;
		//--------------------------------------------------------------------------------------------------------------------

		public PTMReportEYAAndMBSData (bool isTypeEYA)
		{
			m_reportTypeEYA = isTypeEYA;
		}
		//--------------------------------------------------------------------------------------------------------------------

	#region PTMReportSpreadSheet
		public DataSet PTMReportSpreadSheet ()
		{
			DataSet ds = null;

			try
			{
				// If anything throws, ds is still null when logged, so callers receive null rather
				// than a partial DataSet.
				ds = PTMReportSpreadSheetInner ();
			}
			catch (Exception e)
			{
				PTMUtilsCommon.PTMCSession.LogEventToFile (e, ds, "");
			}

			return ds;
		}
		//----------------------------------------------------------

		DataSet PTMReportSpreadSheetInner ()
		{
			// hTable maps each PropertyId to 0 after its first row and to 1 once a second row is
			// seen, marking properties with several mortgages.
			DataTable dTable = PTMReportGetDataBasic ();

			Hashtable hTable = new Hashtable ();

			bool useValuation = PTMUtilsCommon.PTMCSettingsProvider.Settings.EquityYieldUsePurchasePrice;

			//For properties with more than one type of MALs, we only reflect it on the first MAL (if its occurance is the first).
			for (int i=0; i<dTable.Rows.Count; i++)
			{
				string PropertyID = dTable.Rows[i]["PropertyId"].ToString ();

				//Change the "current_interest_rate"
				dTable.Rows[i]["CurrentInterestRate"] = dTable.Rows[i]["CurrentInterestRate"].ToString () + "%";

				if (hTable.ContainsKey (PropertyID))
				{
					hTable[PropertyID] = 1;	//true
				}
				else
				{
					hTable.Add (PropertyID, 0);	//false

					//These are not part of the SQL select statement but instead are created on the fly here...
					if (dTable.Rows[i]["current_equity"].ToString ().Length == 0)		{dTable.Rows[i]["current_equity"] = 0;}
					if (dTable.Rows[i]["current_equity_p"].ToString ().Length == 0)	{dTable.Rows[i]["current_equity_p"] = 0;}
					if (dTable.Rows[i]["current_equity_v"].ToString ().Length == 0)	{dTable.Rows[i]["current_equity_v"] = 0;}

					// The local reads EquityYieldUsePurchasePrice. With it on and an EYA report,
					// the first row of each property shows the purchase-price based equity.
					if (useValuation && m_reportTypeEYA)
					{
						dTable.Rows[i]["current_equity"] = dTable.Rows[i]["current_equity_p"];
					}
				}
			}

			//For the properties with more then one types of MALs, we need to sum the data
			for (int i=0; i<dTable.Rows.Count; i++)
			{
				string PropertyID = dTable.Rows[i]["PropertyId"].ToString ();
				// The total and blank rows inserted below have no PropertyId, so the outer loop
				// skips them when it reaches them.
				if (PropertyID.Length == 0) continue;

				//We have more then one MALS and we need to go and sum them up...
				if (Convert.ToInt32 (hTable[PropertyID]) > 0)
				{
					//The first object in the list is assigned the correct values and the rest in appended value are zero.
					decimal valuationCost			= 0;
					decimal mortgageAndLoanLeft	= 0;
					decimal current_equity			= 0;

					//2 totals
					decimal PropTotalMonthlyIncomeValue	= 0;
					decimal TotalMonthlyIncomePerc	= 0;

					decimal purchasePrice	= 0;
					object purchaseDate		= System.DBNull.Value;
					object valuationDate		= System.DBNull.Value;

					bool matchFound = false;

					bool first = true;
					int ii = 0;

					// Scans the whole table for the property's rows. Mortgage left and equity are
					// summed, while valuation, income, purchase price and dates keep the last
					// matching row's value. Each matched row is then blanked so that only the
					// total row inserted afterwards carries them. The property name stays on the
					// first row only.
					for (int l=0; l<dTable.Rows.Count; l++)
					{
						string tId = dTable.Rows[l]["PropertyId"].ToString ();
						if (tId.Equals (PropertyID))
						{	//Do your magic here...
							matchFound = true;

							valuationCost			= Convert.ToDecimal (dTable.Rows[l]["ValuationCost"]);
							mortgageAndLoanLeft	+= Convert.ToDecimal (dTable.Rows[l]["MortgageAndLoanLeft"]);
							current_equity			+= Convert.ToDecimal (dTable.Rows[l]["current_equity"]);

							PropTotalMonthlyIncomeValue	= Convert.ToDecimal (dTable.Rows[l]["MonthlyIncomeValue"]);
							TotalMonthlyIncomePerc	= Convert.ToDecimal (dTable.Rows[l]["MonthlyIncomePerc"]);

							purchasePrice = Convert.ToDecimal (dTable.Rows[l]["PurchasePrice"]);
							purchaseDate = dTable.Rows[l]["PurchaseDate"];
							valuationDate = dTable.Rows[l]["ValuationDate"];

							if (!first)
							{
								dTable.Rows[l]["PropertyName"] = System.DBNull.Value;
							}
							dTable.Rows[l]["ValuationCost"] = System.DBNull.Value;
							dTable.Rows[l]["MonthlyIncomeValue"] = System.DBNull.Value;
							dTable.Rows[l]["MonthlyIncomePerc"] = 0;
							// Matched rows keep MortgageAndLoanLeft but lose equity and valuation,
							// so the grand totals later take those from the total row and not
							// twice.
							dTable.Rows[l]["current_equity"] = 0;

							dTable.Rows[l]["PurchasePrice"] = System.DBNull.Value;
							dTable.Rows[l]["PurchaseDate"] = System.DBNull.Value;
							dTable.Rows[l]["ValuationDate"] = System.DBNull.Value;

							first = false;
							ii = l;
						}
					}


					if (matchFound)
					{
						// ii now points just past the last matching row, where the totals go.
						ii ++;

						DataRow newRowTotal = dTable.NewRow ();
						DataRow newRowEmpty = dTable.NewRow ();

						newRowTotal["PropertyName"]			= "     Total for Property:";
						newRowTotal["ValuationCost"]			= valuationCost;
						newRowTotal["MortgageAndLoanLeft"]	= mortgageAndLoanLeft;
						newRowTotal["MonthlyIncomeValue"]	= PropTotalMonthlyIncomeValue;
						newRowTotal["MonthlyIncomePerc"]		= TotalMonthlyIncomePerc;

						newRowTotal["PurchasePrice"]	= purchasePrice;
						newRowTotal["PurchaseDate"]	= purchaseDate;
						newRowTotal["ValuationDate"]	= valuationDate;

						// Equity for the total is recomputed rather than summed. Example:
						// valuation 500 with mortgages left of 100 and 200 gives 300 left and
						// equity 200.
						newRowTotal["current_equity"]	= valuationCost - mortgageAndLoanLeft;

						// Inserting the blank row first and then the total at the same index
						// leaves the total directly after the property's rows, followed by the
						// blank row.
						dTable.Rows.InsertAt (newRowEmpty, ii);
						dTable.Rows.InsertAt (newRowTotal, ii);

						// Resetting the flag stops later rows of the same property from building a
						// second total.
						hTable[PropertyID] = 0;
					}
				}
			}

			decimal Site_TotalValuations			= 0;
			decimal TotalPurchasePrice				= 0;
			decimal TotalCurrentEquity				= 0;
			decimal TotalMonthlyIncomeValue		= 0;
			decimal TotalMortgageAndLoanLeft		= 0;

			for (int i=0; i<dTable.Rows.Count; i++)
			{
				string rowTempPropId = dTable.Rows[i]["PropertyId"].ToString ();
				//Calculate the grand total for all properties:

				if (rowTempPropId.Length > 0)
				{
					// Only rows with a PropertyId count here, so each mortgage is added once from
					// its own row and the total rows, which repeat the sum, are left out.
					TotalMortgageAndLoanLeft	+= Convert.ToDecimal (dTable.Rows[i]["MortgageAndLoanLeft"]);
				}

				// Blank cells are skipped, which leaves out blanked mortgage rows and the empty
				// separator rows while counting each total row once.
				if (dTable.Rows[i]["ValuationCost"].ToString ().Length > 0)
					Site_TotalValuations			+= Convert.ToDecimal (dTable.Rows[i]["ValuationCost"]);

				if (dTable.Rows[i]["current_equity"].ToString ().Length > 0)
					TotalCurrentEquity			+= Convert.ToDecimal (dTable.Rows[i]["current_equity"]);

				if (dTable.Rows[i]["PurchasePrice"].ToString () != "")
					TotalPurchasePrice			+= Convert.ToDecimal (dTable.Rows[i]["PurchasePrice"]);

				if (dTable.Rows[i]["MonthlyIncomeValue"].ToString ().Length > 0)
					TotalMonthlyIncomeValue		+= Convert.ToDecimal (dTable.Rows[i]["MonthlyIncomeValue"]);
			}


			//Populate the sub-totals
			for (int i=0; i<dTable.Rows.Count; i++)
			{
				// Every row carries the same portfolio totals, which is why they are repeated on
				// each row.
				dTable.Rows[i]["TotalValuations"]			= Site_TotalValuations;
				dTable.Rows[i]["TotalPurchasePrice"]		= TotalPurchasePrice;
				dTable.Rows[i]["TotalCurrentEquity"]		= TotalCurrentEquity;
				dTable.Rows[i]["TotalMonthlyIncomeValue"]	= TotalMonthlyIncomeValue;
				dTable.Rows[i]["TotalMortgageAndLoanLeft"]= TotalMortgageAndLoanLeft;

				if (dTable.Rows[i]["MonthlyIncomePerc"] == System.DBNull.Value)
					dTable.Rows[i]["MonthlyIncomePerc"] = 0;

				dTable.Rows[i]["TotalYield"] = 0;
				if (PTMUtilsCommon.PTMCSettingsProvider.Settings.EquityYieldUsePurchasePrice)
				{
					if (TotalPurchasePrice != 0)
					{
						// Yield is annual rent over the total base. Example: monthly income 1,000
						// against 240,000 gives 12,000 / 240,000 = 0.05. A zero base leaves the
						// yield at 0.
						dTable.Rows[i]["TotalYield"] =  (TotalMonthlyIncomeValue*12)/TotalPurchasePrice;
					}
				}
				else
				{
					if (Site_TotalValuations != 0)
					{
						dTable.Rows[i]["TotalYield"] =  (TotalMonthlyIncomeValue*12)/Site_TotalValuations;
					}
				}
			}

			DataSet dSetOuter = new DataSet ();
			dSetOuter.Tables.Add (dTable);

			return dSetOuter;
		}
		#endregion PTMReportSpreadSheet


		#region PTMReportGraphicData
		/// <summary>
		/// Rows are copied into ReportTemp with keys k0, k1, … and read back grouped by property
		/// name. Valuation uses max because a property's mortgage rows repeat the same valuation,
		/// while mortgage left is summed. Example: two 'Flat 1' rows valued at 500 with 100 and 200
		/// left give 500 and 300.
		/// </summary>
		public DataSet PTMReportGraphicDataEx ()
		{
			DataTable dTable = PTMReportGetDataBasic ();

			PTMUtilsDB.PTMDBAccess dbAcc = new PTMUtilsDB.PTMDBAccess ();
			// The table is emptied outside the transaction below, so only the rows written in this
			// call are grouped.
			dbAcc.PTMDBExecuteFreeSQL ("delete from  ReportTemp");
			DataTable ReportTemp = dbAcc.TableDataLoadEmpty ("ReportTemp");

			ReportTemp.Rows.Clear ();
			for (int i=0; i<dTable.Rows.Count; i++)
			{
				DataRow newR = ReportTemp.NewRow ();

				newR["repId"]			= "k" + i.ToString ();
				newR["repCostName"]	= dTable.Rows[i]["PropertyName"].ToString ();
				newR["repCostSum"]	= dTable.Rows[i]["ValuationCost"];
				newR["repCostYear"]	= dTable.Rows[i]["MortgageAndLoanLeft"];
				ReportTemp.Rows.Add (newR);
			}
			
			try
			{
				dbAcc.TransactionStart ();
				dbAcc.TableDataSave (ReportTemp, "repId", null);
				dbAcc.TransactionCommit ();
			}
			catch
			{
				// On a failed save the rollback is done and the grouped query still runs, on
				// whatever ReportTemp then holds.
				dbAcc.TransactionRollBack ();
			}

			string newSQL = @"select 
							repCostName 		as PropertyName,
							max (repCostSum)	as ValuationCost,
							sum (repCostYear)	as MortgageAndLoanLeft
						from ReportTemp group by repCostName order by repCostName";

			DataTable dTableOut = dbAcc.TableDataLoadFreeSQL (newSQL, "a", null);
			
			DataSet dSetOuter = new DataSet ();
			dSetOuter.Tables.Add (dTableOut);
			return dSetOuter;
		}
		//----------------------------------------------------------

		public DataSet PTMReportGraphicDataCircular ()
		{
			DataSet dSetOuter = new DataSet ();
			DataTable dTable = PTMReportGetDataBasic ();
			DataTable dTableOut = new DataTable ();

			dTableOut.Columns.Add ("PropertyName", typeof(String));
			dTableOut.Columns.Add ("MonthlyIncomeValue", typeof(Decimal));

			Hashtable tt = new Hashtable ();
			for (int i=0; i<dTable.Rows.Count; i++)
			{
				string key = dTable.Rows[i]["PropertyName"].ToString ().Trim ();
				// All rows of one property carry the same income, since PTMReportGetDataBasic
				// computes it per PropertyId, so keeping the first value per name loses nothing
				// for that property.
				decimal val = Convert.ToDecimal (dTable.Rows[i]["MonthlyIncomeValue"]);

				if (!tt.ContainsKey (key))
				{
					tt.Add (key, val);
				}
			}

			IDictionaryEnumerator enumerator = tt.GetEnumerator();
			// Hashtable enumeration order is not defined, so the output rows are not sorted by
			// name.
			while (enumerator.MoveNext())
			{
				DataRow r = dTableOut.NewRow ();
				r["PropertyName"]			= enumerator.Key;
				r["MonthlyIncomeValue"]	= enumerator.Value;
				dTableOut.Rows.Add (r);
			} 

			dSetOuter.Tables.Add (dTableOut);
			return dSetOuter;
		}
		#endregion PTMReportGraphicData


		DataTable PTMReportGetDataBasic ()
		{
			// Single quotes are doubled so the id stays inside the quoted '{0}' literal of the
			// query.
			string portfolioId = Convert.ToString (PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID).Replace ("'", "''");
			string SQL = string.Format (SQL_REPORT_BROKER_SUMMARY, portfolioId);

			PTMUtilsDB.PTMDBAccess dbAcc = new PTMUtilsDB.PTMDBAccess ();

			DataTable dTable = dbAcc.TableDataLoadFreeSQL (SQL, "PropertyDetail", null);
			// The rate is shown with its percent sign (below), so it is held as text.
			DataTable typed = dTable.Clone (); typed.Columns["CurrentInterestRate"].DataType = typeof (string);
			foreach (DataRow r in dTable.Rows) typed.ImportRow (r); dTable = typed;

			//Cleanup...
			string deletedProps = "";
			string deletedPropsComment = "";

			for (int i=0; i<dTable.Rows.Count; i++)
			{
				// Income starts at 0 on every row, so properties without a current tenancy keep 0
				// and are left untouched by the rent step below.
				dTable.Rows[i]["MonthlyIncomeValue"] = 0;
				dTable.Rows[i]["MonthlyIncomePerc"] = 0;

				if (dTable.Rows[i]["CurrentInterestRate"] == System.DBNull.Value)		dTable.Rows[i]["CurrentInterestRate"]	= 0;
				if (dTable.Rows[i]["MortgageAndLoanLeft"] == System.DBNull.Value)		dTable.Rows[i]["MortgageAndLoanLeft"]	= 0;
				if (dTable.Rows[i]["ValuationCostTmp"] == System.DBNull.Value)			dTable.Rows[i]["ValuationCostTmp"]		= 0;
				if (dTable.Rows[i]["ValuationCost"] == System.DBNull.Value)				dTable.Rows[i]["ValuationCost"]			= 0;
				if (dTable.Rows[i]["MortgageAndLoanAmmount"] == System.DBNull.Value)	dTable.Rows[i]["MortgageAndLoanAmmount"]= 0;
				if (dTable.Rows[i]["current_equity"] == System.DBNull.Value)			dTable.Rows[i]["current_equity"]			= 0;
				// This falls back to the purchase date, which can itself be null.
				if (dTable.Rows[i]["ValuationDate"] == System.DBNull.Value)				
					dTable.Rows[i]["ValuationDate"] = dTable.Rows[i]["PurchaseDate"];

				if (dTable.Rows[i]["DateSold"].ToString ().Length > 0)
				{
					deletedProps += dTable.Rows[i]["PropertyName"].ToString () + "\r\n";
					// Stepping i back keeps the row that shifts into position i from being
					// skipped. A sold property with several mortgage rows is listed once per row.
					dTable.Rows.RemoveAt (i);
					i --;
				}
			}
			//This converts all of the "null" strings into 0 values. So we don't have to check for "NULL" later
			//----------------------------------------------------------

			if (deletedProps.Length > 0)
				deletedPropsComment = "The following properties have been excluded from the report as they have been sold:";
			//----------------------------------------------------------

			//Get the rent money
			string SQL_IncomeData = "\r\n" +
				"	select\r\n" +
				"		TenantHistory.PropertyId,\r\n" +
				"		TypeTenantRentTerm.TypeTenantRentTermId,\r\n" +
				"		max(TenantHistory.EndDate)		as EndDate,\r\n" +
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
				"	";

			// Returns only tenancies running now (started and not yet ended), grouped per property
			// and rent term with rents summed. A property with both weekly and monthly tenancies
			// therefore gives two rows.
			DataTable dTableIncome = dbAcc.TableDataLoadFreeSQL (SQL_IncomeData, "TenantHistory", null);

			for (int i=0; i<dTable.Rows.Count; i++)
			{
				string tempPropId = dTable.Rows[i]["PropertyId"].ToString ();

				// Every remaining row carries the sold list and its heading, so any one row can
				// show them.
				dTable.Rows[i]["sold_properties_comment"] = deletedPropsComment;
				dTable.Rows[i]["sold_properties_list"] = deletedProps;

				//Default the valuation cost to the purchase price so its less confusing for the end use:
				decimal valueForYield = 0;

				if (PTMUtilsCommon.PTMCSettingsProvider.Settings.EquityYieldUsePurchasePrice)
				{	//ALWAYS use the purchase price for the yield
					valueForYield = Convert.ToDecimal (dTable.Rows[i]["PurchasePrice"]);
				}
				else
				{	//Use the must recent valuation if it exists
					if (dTable.Rows[i]["ValuationCostTmp"].ToString ().Length > 0)
					{
						valueForYield = Convert.ToDecimal (dTable.Rows[i]["ValuationCost"]);
						dTable.Rows[i]["useValuation"] = 1;
					}
					else
					{	
						//Otherwise use the purchace price
						valueForYield = Convert.ToDecimal (dTable.Rows[i]["PurchasePrice"]);
						dTable.Rows[i]["ValuationCost"] = dTable.Rows[i]["PurchasePrice"];
						dTable.Rows[i]["useValuation"] = 0;
					}
				}

				

				//Do your yield calculations here:
				decimal Rent = 0;
				decimal RentTotal = 0;

				// The filter is reapplied for each property, and quotes in the id are doubled to
				// keep the filter expression valid.
				dTableIncome.DefaultView.RowFilter = "PropertyId='" + tempPropId.Replace ("'", "''") + "'";

				for (int j=0; j<dTableIncome.DefaultView.Count; j++)
				{
					// The unboxing cast needs the Rent column to hold decimal values; a column of
					// another numeric type would throw InvalidCastException here.
					Rent = (decimal)dTableIncome.DefaultView[j]["Rent"];
					string paymentTerm = dTableIncome.DefaultView[j]["TypeTenantRentTermId"].ToString ();
					DateTime start = Convert.ToDateTime (dTableIncome.DefaultView[j]["StartDate"]);
					DateTime end = Convert.ToDateTime (dTableIncome.DefaultView[j]["EndDate"]);

					// Each term's rent is converted to monthly before summing. Example: 100 weekly
					// plus 500 monthly gives 100 × 52 / 12 ≈ 433.33, plus 500, ≈ 933.33.
					Rent = TransformToMounthlyPayment (paymentTerm, Rent, dTableIncome, start, end);
					RentTotal = RentTotal + Rent;
				}
				Rent = RentTotal;


				// The yield is multiplied and then divided by 100, leaving a ratio. Example: rent
				// 1,000 monthly against 240,000 gives 12,000 / 240,000 = 0.05. A zero base gives
				// 0.
				if (dTableIncome.DefaultView.Count != 0)
				{
					decimal yValue = 0;
					if (valueForYield != 0)
						yValue = Rent*12/valueForYield*100;

					yValue = yValue/100;

					dTable.Rows[i]["MonthlyIncomeValue"] = Rent;
					dTable.Rows[i]["MonthlyIncomePerc"] = yValue;
				}
			}

			return dTable;
		}
		//----------------------------------------------------------

		decimal TransformToMounthlyPayment (string paymentTerm, decimal rent, DataTable dTable, DateTime dateStart, DateTime dateEnd)
		{
			// The term arrives as the text of TypeTenantRentTermId, so the cases match strings.
			// Multiplying before dividing keeps the decimal result exact until the division, as in
			// 100 × 52 = 5,200 / 12 ≈ 433.33.
			switch (paymentTerm)
			{
				case "1": //Weekly Rent
					rent = rent * 52/12;
					break;

				case "2": //Fortnightly Rent
					rent = rent * 26/12;
					break;

				case "3": //Every 4 week
					rent = rent * 13/12;
					break;

				case "4": //Monthly Rent
					//rent stays the same.
					break;

				case "5": //Quarterly rent
					rent = rent/3;
					break;

				case "6": //6 Monthly rent
					rent = rent/6;
					break;

				case "7": //1 anndual rent
					rent = rent/12;
					break;

				case "8":	//month by Month	(Daily rent over the exact number of days, times 31)
					TimeSpan ts = dateEnd.Subtract (dateStart);
					// Days count inclusively. Example: start on the 1st and end on the 10th gives
					// 9 + 1 = 10 days, so a rent of 300 is 30 a day and 930 monthly. Start and end
					// are the latest dates of the grouped tenancies.
					int days = ts.Days + 1;
					decimal dayRent = rent/days;
					rent = dayRent*31;
					break;

				default:
					// An unknown term is logged with the table and rethrown. This aborts
					// PTMReportGetDataBasic, which the spreadsheet path turns into a null result
					// while the graphic methods let it propagate.
					Exception e = new Exception ("No valid timespan. The term ID is invalid: " + paymentTerm);
					PTMUtilsCommon.PTMCSession.LogEventToFile (e, dTable);
					throw (e);
			}

			return rent;
		}
	}
}

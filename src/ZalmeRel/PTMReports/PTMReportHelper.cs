using System;
using System.Data;
using System.Windows.Forms;
using AlteRix;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace ZalmeRel.PTMReports
{
	/// <summary>
	/// Report-side helpers that reshape DataTables in place: flattening addresses into one line,
	/// cutting rents and costs to a tax year, and listing tenancy persons.
	/// </summary>
	public class PTMReportHelper
	{
		/// <summary>
		/// Only the first row is read and rewritten, so an empty table throws. Blank parts leave ",
		/// ," runs that the clean-up below collapses; the result ends with a full stop unless it is
		/// empty.
		/// </summary>
		public DataTable FlatternPortfolioAddressData(DataTable portfolio)
		{
			// Concatanate the address items
			string concatAddress = "";

			concatAddress += portfolio.Rows[0]["Address"].ToString().Trim() + ", ";
			concatAddress += portfolio.Rows[0]["Town"].ToString().Trim() + ", ";
			concatAddress += portfolio.Rows[0]["County"].ToString().Trim() + ", ";
			concatAddress += portfolio.Rows[0]["Postcode"].ToString().Trim() + ", ";

			// massive clean up - the most nasty code derivings
			while(concatAddress.IndexOf("  ") >=0 )
				concatAddress = concatAddress.Replace("  ", " ");

			// Runs after the double-space pass so that a blank part trimmed to nothing leaves
			// exactly ", ,". For example "1 High St, , Kent, " becomes "1 High St, Kent, ".
			while(concatAddress.IndexOf(", ,") >=0 )
				concatAddress = concatAddress.Replace(", ,", ",");

			concatAddress = concatAddress.Trim();

			if(concatAddress.StartsWith(","))
				concatAddress = concatAddress.Remove(0, 1);
			// Every part is appended with a trailing ", ", and Trim leaves the comma, so this
			// drops it before the full stop is added.
			if(concatAddress.EndsWith(","))
				concatAddress = concatAddress.Remove(concatAddress.Length-1, 1);

			if(concatAddress.Length > 0)
				concatAddress = concatAddress + ".";

			// The flattened text overwrites the Address column; Town, County and Postcode keep
			// their own values.
			portfolio.Rows[0]["Address"] = concatAddress.Trim();

			return portfolio;
		}

		/// <summary>
		/// Returns a two-column table (description, ammount) of bad-debt rows that still have money
		/// owing after the payments made inside the tax year. Returns null when rentsTable is null.
		/// </summary>
		public DataTable DoCalculateBadDebts(DataTable rentsTable, DateTime taxYearStart, DateTime taxYearEnd)
		{
			if(rentsTable == null)
				return null;

			PTMDBAccess dbAccess = new PTMDBAccess();
			// The always-false filter returns no rows but gives the result table the same column
			// names and types as the source columns.
			string emptyDebetsSql = @"
	select
		propertyName	as description,
		AmountPaid		as ammount
	from
		TenantRent
	where
		1=0 ";
			DataTable badDebts = dbAccess.TableDataLoadFreeSQL(emptyDebetsSql, "bad_debts", null);

			// Sums the ad hoc payments linked to one master rent, counting only those dated inside
			// the tax year. Parameters bind in list order: PARAM_1 start, PARAM_2 end, PARAM_3
			// rent id.
			string rentLeftpaidSql = @"
select
	sum(AmountPaid) as AmountPaidAll
from
	TenantRent,
	TenantRentAdHoc
where
	TenantRentAdHocRentIdMaster = @PARAM_3
and TenantRentAdHocRentIdDetail = TenantRentId
and DatePaid					>= @PARAM_1
and DatePaid					<= @PARAM_2 ";
			
			for(int i=0; i<rentsTable.Rows.Count; i++)
			{
				DataRow tenantRent = rentsTable.Rows[i];

				if(Convert.ToBoolean(tenantRent["BadDebt"]))
				{
					string rentId	= tenantRent["TenantRentId"].ToString();
					decimal amountOwed  = Convert.ToDecimal(tenantRent["AmountOwed"]);
					decimal amountPaid  = Convert.ToDecimal(tenantRent["AmountPaid"]);
					DateTime dateOwed	= Convert.ToDateTime(tenantRent["DateOwed"]);

					string sql = rentLeftpaidSql;

					DataTable t = dbAccess.TableDataLoadFreeSQL(sql, "bad_debts_1", 
						new System.Collections.ArrayList(new object[]{taxYearStart, taxYearEnd, rentId}));

					decimal lTaxAmountPaid = new decimal(0);

					// SUM over no matching rows yields NULL, so no ad hoc payments leaves the
					// tax-year amount at zero.
					if(t.Rows[0][0] != DBNull.Value)
						lTaxAmountPaid = Convert.ToDecimal(t.Rows[0][0]);

					// Example: owed 500, ad hoc in year 120, paid on the row 80 gives 300 still
					// owed. Rows at zero or below are not listed.
					decimal till_now_owed = amountOwed - lTaxAmountPaid - amountPaid;
					
					if(till_now_owed > 0)
					{
						DataRow r	= badDebts.NewRow();
						r[0]		= "Bad Debt attributed to " + dateOwed.ToShortDateString();
						r[1]		= (amountOwed - lTaxAmountPaid - amountPaid);

						badDebts.Rows.Add(r);
					}
				}
			}
			return badDebts;
		}

		/// <summary>
		/// Returns one "FName LName" per line ordered by first name, with a leading CRLF when
		/// anyone is found and an empty string otherwise.
		/// </summary>
		public string ReadTenancyAssociatedPersons(string tenancyId)
		{
			string sql = @"
	select
		TenancyPerson.*,
		Tenant.FName,
		Tenant.LName
	from
		TenancyPerson,
		Tenant,
		TenantHistory
	where
		Tenant.TenantId					= TenancyPerson.TenancyPersonTenantId
	and TenantHistory.TenantHistoryId	= TenancyPerson.TenancyPersonTenancyId
	and TenantHistory.TenantHistoryId	= @PARAM_1
	order by
		Tenant.FName

";
			string personsList		= "";
			PTMDBAccess dbAccess 	= new PTMDBAccess();
			DataTable result		= dbAccess.TableDataLoadFreeSQL(sql, "TenancyPerson",
				new System.Collections.ArrayList(new object[]{tenancyId}));

			for(int i=0; i<result.Rows.Count; i++)
			{
				personsList = string.Concat(
					personsList,
					result.Rows[i]["FName"].ToString().Trim(),
					" ",
					result.Rows[i]["LName"].ToString().Trim(),
					"\r\n"
					);
			}

			// Trim removes the CRLF after the last name; the leading CRLF is then added so the
			// caller can append the list straight after a label.
			personsList = personsList.Trim();
			if(personsList.Length > 0)
				personsList = "\r\n" + personsList;

			return personsList;
		}

		/// <summary>
		/// Deletes rows lying wholly outside the tax year and scales the amount of each remaining
		/// row by the share of its inclusive day count that falls inside the year. The table is
		/// changed in place.
		/// </summary>
		public DataTable BreakDownPaymentPerTaxYearPerLine(
			DataTable	data,
			string		columnNameDateStart,
			string		columnNameDateEnd,
			string		columnNameAmmount,
			DateTime	dateTaxYearStart,
			DateTime	dateTaxYearEnd)
		{
			for(int i=0; i<data.Rows.Count; i++)
			{
				decimal rentAmmaountPerDay = new decimal(0);

				DataRow rowEntry = data.Rows[i];
				DateTime dateRentStart  = Convert.ToDateTime(rowEntry[columnNameDateStart]);
				DateTime dateRentEnd    = Convert.ToDateTime(rowEntry[columnNameDateEnd]);

				TimeSpan timeSpan 		= dateRentEnd.Subtract(dateRentStart);

				// A null amount becomes 0 before any check, so deleted rows and one-day rows never
				// keep a DBNull.
				if(rowEntry[columnNameAmmount] == DBNull.Value)
					rowEntry[columnNameAmmount] = 0;

				// Check the range of the period
				if(dateRentStart.CompareTo(dateTaxYearEnd) > 0)
					data.Rows[i].Delete();
				else
					if(dateTaxYearStart.CompareTo(dateRentEnd) > 0)
						data.Rows[i].Delete();
					else
					{
						// Days are counted inclusively. Example: 1 Jan to 10 Jan gives 10 days,
						// and an amount of 100 gives 10 per day.
						int lDays = timeSpan.Days+1;

						// Deal with the one and/or zero day rents
						if(lDays!=1 && lDays!=0)
						{
							rentAmmaountPerDay  = Convert.ToDecimal(rowEntry[columnNameAmmount])/lDays;
						
							DateTime dateRangeStart = dateTaxYearStart;
							DateTime dateRangeEnd 	= dateTaxYearEnd;

							if(dateRentStart.CompareTo(dateTaxYearStart) > 0)
								dateRangeStart = dateRentStart;
						
							if(dateRentEnd.CompareTo(dateTaxYearEnd) < 0)
								dateRangeEnd = dateRentEnd;

							TimeSpan timeSpanRange = dateRangeEnd.Subtract(dateRangeStart);
							// Example: 10 per day over a 4-day overlap with the year gives 40.
							rowEntry[columnNameAmmount] = (timeSpanRange.Days+1)*rentAmmaountPerDay;
						}
					}
			}
			// Deleted rows stay in Rows, marked Deleted, until this commit, so the loop indexes
			// stay valid while it runs.
			data.AcceptChanges();

			return data;
		}

		/// <summary>
		/// Loads one address row by id and returns it as a single comma-joined line.
		/// </summary>
		public string FlatternAddressData(string addressId)
		{
			PTMDBAccess dbAccess	= new PTMDBAccess();
			DataTable address		= dbAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", addressId), true);
			address					= this.FlatternAddressData(address);

			return address.Rows[0]["Line1"].ToString();
		}

		/// <summary>
		/// Returns a new one-column table named like the input, holding only the joined "Line1".
		/// Unlike the portfolio version, it adds no full stop and does not strip a trailing comma.
		/// </summary>
		public DataTable FlatternAddressData(DataTable address)
		{
			// Concatanate the address items
			string concatAddress = "";

			concatAddress += address.Rows[0]["Line1"].ToString().Trim() + ", ";
			concatAddress += address.Rows[0]["Line2"].ToString().Trim() + ", ";
			concatAddress += address.Rows[0]["City"].ToString().Trim() + ", ";
			concatAddress += address.Rows[0]["County"].ToString().Trim() + ", ";
			concatAddress += address.Rows[0]["PostCode"].ToString().Trim() + ", ";
			concatAddress += address.Rows[0]["Country"].ToString().Trim();

			// massive clean up - the most nasty code derivings
			while(concatAddress.IndexOf("  ")>=0 )
				concatAddress = concatAddress.Replace("  ", " ");

			while(concatAddress.IndexOf(", ,")>=0 )
				concatAddress = concatAddress.Replace(", ,", ",");

			concatAddress = concatAddress.Trim();
			// Substring throws on an empty string; this is reached only when every part is blank,
			// because Country has no trailing separator.
			if(concatAddress.Substring(0,1).Equals(","))
				concatAddress = concatAddress.Remove(0, 1);	

			DataTable result = new DataTable(address.TableName);
			result.Columns.Add("Line1", System.Type.GetType("System.String"));

			DataRow r = result.NewRow();
			r[0]	  = concatAddress.Trim();

			result.Rows.Add(r);

			return result;
		}

		/// <summary>
		/// Chects all of the break down costs and add times if any of them are 
		/// set to monthly payment. 
		/// </summary>
		/// <param name="dTable">Data table to work with</param>
		/// <param name="columnNameDateStart"></param>
		/// <param name="columnNameDateEnd"></param>
		/// <param name="columnNameMoneyColumn"></param>
		/// <param name="columnIsMonthlyCost"></param>
		/// <param name="datePeriodStart"></param>
		/// <param name="datePeriodEnd"></param>
		/// <returns></returns>
		public DataTable BreakDownTableRecords(
			DataTable	dTable,
			string		columnNameDateStart,
			string		columnNameDateEnd,
			string		columnNameMoneyColumn,
			string		columnIsMonthlyCost,
			DateTime	datePeriodStart,
			DateTime	datePeriodEnd)
		{
			for(int i=0; i<dTable.Rows.Count; i++)
			{
				if(Convert.ToBoolean(dTable.Rows[i][columnIsMonthlyCost]))
				{
					DateTime dateTStart 	= (DateTime)dTable.Rows[i][columnNameDateStart];
					DateTime dateTEnd		= (DateTime)dTable.Rows[i][columnNameDateEnd];
					DateTime dateTCurrent 	= (DateTime)dTable.Rows[i][columnNameDateStart];

					decimal sum 			= new decimal(0);
					decimal moneyColumn		= new decimal(0);

					// An empty or null amount leaves the monthly figure at 0, so the row's total
					// becomes 0.
					if(dTable.Rows[i][columnNameMoneyColumn].ToString().Length > 0)
						moneyColumn = Convert.ToDecimal(dTable.Rows[i][columnNameMoneyColumn]);

					//
					// Handle the time out of the PTMSession current time range
					//
					bool decressSum = false;

					// time start
					if(datePeriodStart.CompareTo(dateTStart) > 0)
					{
						dateTCurrent = datePeriodStart;
						// When the start is clipped, the first month step is taken off again
						// below, unless the end is clipped as well.
						decressSum   = true;
					}
					
					// time end
					if(datePeriodEnd.CompareTo(dateTEnd) < 0)
					{
						dateTEnd		= datePeriodEnd;
						if(decressSum)
							decressSum	= false;
					}

					//
					// Running till the total dates range is reached
					//
					while(dateTCurrent.CompareTo(dateTEnd) < 0)
					{
						sum += moneyColumn;
						dateTCurrent = dateTCurrent.AddMonths(1);
					}
					
					//
					// Handle the situation when taxYear range perfectly 
					// matches the daterange ahl ready computed; for Lx reports
					//
					if(decressSum)
						sum -= moneyColumn;
				
					dTable.Rows[i][columnNameMoneyColumn] = sum;
				}
			}
			return dTable;
		}

		/// <summary>
		/// Summary:
		/// Removes the records whose payment term period lies outside of the
		/// date limits and aportions the amount of each remaining record
		/// to the running tax year.
		/// </summary>
		/// <param name="dTbl"></param>
		/// <param name="columnDateStart"></param>
		/// <param name="columnAmount"></param>
		/// <param name="columnPaymentTerm"></param>
		/// <param name="dateLimitStart"></param>
		/// <param name="dateLimitEnd"></param>
		/// <param name="currentTaxYearRunning"></param>
		/// <returns>A data table that contains the aportioned ammount per row</returns>
		public DataTable ShapeTenantData(
			DataTable	dTbl,
			string		columnDateStart,
			string		columnAmount,
			string		columnPaymentTerm,
			DateTime	dateLimitStart,
			DateTime	dateLimitEnd,
			int			currentTaxYearRunning)
		{
			string type = "0";
			
			DateTime dateStart 	= DateTime.Now;
			
			// reset the start date by the new epoch
			DateTime dateEnd 	= dateStart;
		
			// iterate through all the entries of the DataTable provided from the database
			for(int i=0; i<dTbl.Rows.Count; i++)
			{
				DataRow r	= dTbl.Rows[i];
				dateStart 	= (DateTime)r[columnDateStart];
				type		= r[columnPaymentTerm].ToString();

				// Term codes map to a period length. Code 8 reads a fixed "EndDate" column rather
				// than the named one; any other code is logged and thrown.
				switch(type)
				{
					case "1":
						dateEnd = dateStart.AddDays(7);
						break;

					case "2":
						dateEnd = dateStart.AddDays(14);
						break;

					case "3":
						dateEnd = dateStart.AddDays(28);
						break;

					case "4":
						dateEnd = dateStart.AddMonths(1);
						break;

					case "5":
						dateEnd = dateStart.AddMonths(3);
						break;

					case "6":
						dateEnd = dateStart.AddMonths(6);
						break;

					case "7":
						dateEnd = dateStart.AddYears(1); 
						break;

					case "8":
						dateEnd = Convert.ToDateTime(r["EndDate"]);
						break;

					default:
						Exception foobar = new Exception("No valid period. The tenant payment term ID is invalid: " + type);
						PTMCSession.LogEventToFile(foobar, dTbl);
						throw foobar;
				}
					
				// Both limits are exclusive here: a term ending on the limit start, or starting on
				// the limit end, is dropped.
				if(dateEnd.CompareTo(dateLimitStart) <= 0)
					r.Delete();
				else
					if(dateStart.CompareTo(dateLimitEnd) >= 0)
						r.Delete();
			}
			// The commit must come before the second pass so it indexes only surviving rows.
			dTbl.AcceptChanges();
			
			if (dTbl.Rows.Count == 0)
				return dTbl;
			
			//
			// Another reporting specific issue is cropping the tax years, namely 
			// if a record falls on the end of tax year x, and continues for
			// three week in to the tax year x+1, the record needs to be croped,
			// ie. its amount needs to be shifted.
			//
			for(int i=0; i<dTbl.Rows.Count; i++)
			{
				decimal sumRes = new decimal(0);

				sumRes = AportionSumBetweenTwoOverlappingTaxYearsRow(
					dTbl.Rows[i], 
					columnDateStart,
					columnAmount,
					columnPaymentTerm,
					currentTaxYearRunning);

				dTbl.Rows[i][columnAmount] = sumRes;
			}

				return dTbl;
			}

		/// <summary>
		/// This func shapes the up to two year
		/// start - end intervals to the data provided.
		/// For example: if a report has been requested for scope frame
		/// of 31.03.2005 -> 31.03.2006, and a tenant is renting a property from
		/// 28.03.2005 - 28.03.2006, the time range will have to shifted down
		/// by three days and its expected PPD shifted accordingly.
		/// </summary>
		/// <param name="tData"></param>
		/// <param name="columnDateStart"></param>
		/// <param name="columnDateEnd"></param>
		/// <param name="columnAmount"></param>
		/// <param name="columnPaymentTerm"></param>
		/// <param name="currTaxYear"></param>
		/// <returns></returns>
		public DataTable ShapeOvelapingYearsData(
			DataTable	tData,
			string 		columnDateStart, 
			string 		columnDateEnd, 
			string 		columnAmount, 
			string 		columnPaymentTerm,
			int			currTaxYear)
		{
			decimal amountSum		= new decimal(0);
			DateTime dateSessionStart = PTMCSession.SessionInstance.CurrentTaxYearDateStart;
			DateTime dateSessionEnd	  = PTMCSession.SessionInstance.CurrentTaxYearDateEnd;		

			DateTime classicStart	= DateTime.Now;
			DateTime classicEnd		= DateTime.Now;
			DateTime dateReportStart= DateTime.Now;
			DateTime dateReportEnd	= DateTime.Now;

			// Builds the year from the session month and day. If that day does not exist in the
			// target year, as with 29 Feb, the constructor throws.
			dateSessionStart		= new DateTime(currTaxYear, dateSessionStart.Month, dateSessionStart.Day);
			dateSessionEnd			= new DateTime(currTaxYear+1, dateSessionEnd.Month, dateSessionEnd.Day);

			//
			// Refactor the start dates of the tax years  
			// for the measurement.
			//
			for(int i=0; i<tData.Rows.Count; i++)
			{
				DataRow toBeProssessed	= tData.Rows[i];
				string	paymentTerm		= toBeProssessed[columnPaymentTerm].ToString();

				classicStart			= (DateTime)toBeProssessed[columnDateStart];
				classicEnd				= (DateTime)toBeProssessed[columnDateEnd];

				amountSum				= Convert.ToDecimal(toBeProssessed[columnAmount]);

				// Remove all oh  the record which are on the left
				// and the right outside of bounds of the request.
				if(dateSessionStart.CompareTo(classicEnd) >= 0)
					tData.Rows[i].Delete();
				else
					if(classicStart.CompareTo(dateSessionEnd) > 0)
						tData.Rows[i].Delete();
					else
						if(!paymentTerm.Equals("4"))	// skip of MPD
						{
							//
							// Caluclate the sum per day depending on the 
							// start and end date.
							//
							decimal sumPerDay		= new decimal(0);
							TimeSpan timeSpanTemp	= classicEnd.Subtract(classicStart);
							int daysLengthTemp		= timeSpanTemp.Days+1;

							if(daysLengthTemp !=0)
								sumPerDay	= amountSum/daysLengthTemp;

							//
							// Determine the end of the time
							// range; depending on the fact whether the
							// end of row record range is beyound the 
							// end of current tax year range or not.
							//
							if(dateSessionEnd.CompareTo(classicEnd) > 0)
								dateReportEnd	= classicEnd;
							else
								dateReportEnd	= dateSessionEnd;

							//
							// Determine the start of the time
							// range; depending on the fact whether the
							// start of row record range is beyound the 
							// start of current tax year range or not.
							//
							if(dateSessionStart.CompareTo(classicStart) >0)
								dateReportStart	= dateSessionStart;
							else
								dateReportStart	= classicStart;

							timeSpanTemp			= dateReportEnd.Subtract(dateReportStart);

							if(timeSpanTemp.Days < 0)
								amountSum	= new decimal(0);
							else
								amountSum	= (timeSpanTemp.Days+1)*sumPerDay;

							// The format string rounds to two decimals before parsing back, so the
							// stored amount has at most two places.
							toBeProssessed[columnAmount] = Convert.ToDecimal((amountSum).ToString("0.#0"));
						}// end else (isDailyPayment)
			}
			tData.AcceptChanges();
			return tData;
		}

		/// <summary>
		/// Sumary:
		/// This method takes a DataRow provided and aportions 
		/// ammount of money that span two tax years
		/// according to the those two year boundaries.
		/// </summary>
		/// <param name="tDataRow"></param>
		/// <param name="columnDateStart"></param>
		/// <param name="columnAmount"></param>
		/// <param name="columnPaymentTerm"></param>
		/// <param name="yearRunning"></param>
		/// <returns></returns>
		private decimal AportionSumBetweenTwoOverlappingTaxYearsRow(
			DataRow 	tDataRow,
			string		columnDateStart,
			string		columnAmount,
			string		columnPaymentTerm,
			int			yearRunning)
		{
			decimal amountSum =  Convert.ToDecimal(tDataRow[columnAmount]);
			string paymentTerm = tDataRow[columnPaymentTerm].ToString();

			DateTime dateStart = (DateTime)tDataRow[columnDateStart];
			DateTime dateEnd    = dateStart;

			TimeSpan timeSpan;

			DateTime currentTaxYearStart = PTMCSession.SessionInstance.CurrentTaxYearDateStart;
			DateTime currentTaxYearEnd	 = PTMCSession.SessionInstance.CurrentTaxYearDateEnd;

			DateTime dynamicPeriodStart  = new DateTime(yearRunning, currentTaxYearStart.Month, currentTaxYearStart.Day);
			DateTime dynamicPeriodEnd	 = new DateTime(yearRunning, currentTaxYearEnd.Month, currentTaxYearEnd.Day);

			switch(paymentTerm)
			{
				case "6":	// half a year
					dateEnd = dateStart.AddMonths(6);					
					break;

				case "7": // a full year
					dateEnd = dateStart.AddYears(1);
					break;

				case "5":	// a quarter
					dateEnd = dateStart.AddMonths(3);
					break;

				case "3":	// 4 weeks
					dateEnd = dateStart.AddDays(28);
					break;

				case "4": // MonthlyPayment
					dateEnd = dateStart.AddMonths(1);
					break;

				case "2":	// two weeks
					dateEnd = dateStart.AddDays(14);
					break;

				case "1":	// one week
					dateEnd = dateStart.AddDays(7);
					break;

				case "8":	// until the end date of the record
					dateEnd = Convert.ToDateTime(tDataRow["EndDate"]);
					break;

				default:
					Exception foobar = new Exception("No valid period. The rent payment term ID is invalid: " + paymentTerm);
					PTMCSession.LogEventToFile(foobar, tDataRow.Table);
					throw foobar;
			}

			//
			// Possibile reductions of the range of of 
			// date start - dateEnd
			//
			if(dateEnd.CompareTo(dynamicPeriodStart)>0 && dateStart.CompareTo(dynamicPeriodEnd) < 0)
			{
				decimal amountSumPD = new decimal(0);
				timeSpan 	= dateEnd.Subtract(dateStart);
				// For a one-day span with a zero difference, the per-day amount stays 0, so the
				// amount becomes 0.
				int a 		= timeSpan.Days;

				//
				// One day rents - we always need to
				// read +1 day
				//
				if(a != 0)
				{
					a ++;
					amountSumPD 	 = amountSum/a;
				}

				// Check the bounds of the time
				currentTaxYearStart 	= new DateTime(yearRunning, currentTaxYearStart.Month, currentTaxYearStart.Day);
				currentTaxYearEnd		= new DateTime(yearRunning+1, currentTaxYearEnd.Month, currentTaxYearEnd.Day);
				
				int tbdOne = 1;

				if(currentTaxYearEnd.CompareTo(dateEnd) < 0)
					dateEnd = currentTaxYearEnd;
					
				if(currentTaxYearStart.CompareTo(dateStart) > 0)
					dateStart = currentTaxYearStart;

				timeSpan 	= dateEnd.Subtract(dateStart);
				amountSum 	= (timeSpan.Days+tbdOne)*amountSumPD;
			}// end if

			//
			// Compose the following tax year range as well
			//
			dynamicPeriodStart  = new DateTime(yearRunning+1, currentTaxYearStart.Month, currentTaxYearStart.Day);
			dynamicPeriodEnd	= new DateTime(yearRunning+1, currentTaxYearEnd.Month, currentTaxYearEnd.Day);

			//
			// Possibile reductions of the range of of 
			// date start - dateEnd
			//
			if(dateEnd.CompareTo(dynamicPeriodStart)>0 && dateStart.CompareTo(dynamicPeriodEnd) < 0)
			{
				decimal amountSumPD = new decimal(0);
				timeSpan 	= dateEnd.Subtract(dateStart);
				int a 		= timeSpan.Days;

				//
				// One day rents - we always need to
				// read +1 day
				//
				if(a != 0)
				{
					a ++;
					amountSumPD 	 = amountSum/a;
				}

				// Check the bounds of the time
				currentTaxYearStart 	= new DateTime(yearRunning, currentTaxYearStart.Month, currentTaxYearStart.Day);
				currentTaxYearEnd		= new DateTime(yearRunning+1, currentTaxYearEnd.Month, currentTaxYearEnd.Day);
				
				int tbdOne = 1;

				if(currentTaxYearEnd.CompareTo(dateEnd) < 0)
					dateEnd = currentTaxYearEnd;
					
				if(currentTaxYearStart.CompareTo(dateStart) > 0)
					dateStart = currentTaxYearStart;

				timeSpan 	= dateEnd.Subtract(dateStart);
				amountSum 	= (timeSpan.Days+tbdOne)*amountSumPD;
			}// end if

			return Convert.ToDecimal((amountSum).ToString("0.#0"));
		}

		/// <summary>
		/// This method also accounts for the monthly payments and calculates the data with 
		/// respect of the monthly payment term paradigm.
		/// </summary>
		/// <param name="dTable"></param>
		/// <param name="columnNameDateStart"></param>
		/// <param name="columnNameDateEnd"></param>
		/// <param name="columnIsMonthlyCost"></param>
		/// <param name="datePeriodStart"></param>
		/// <param name="datePeriodEnd"></param>
		/// <returns></returns>
		public DataTable BreakDownTableRecordsAndMonthlyRecord(
			DataTable	dTable,
			string		columnNameDateStart,
			string		columnNameDateEnd,
			string		columnIsMonthlyCost,
			DateTime	datePeriodStart,
			DateTime	datePeriodEnd)
		{
			// The count is taken before copies are added, so the loop over the original rows does
			// not go on to reach the copies.
			int ii = dTable.Rows.Count;
			
			for(int i=0; i<ii; i++)
			{
				if(Convert.ToBoolean(dTable.Rows[i][columnIsMonthlyCost]))
				{
					DateTime dateTStart 	= (DateTime)dTable.Rows[i][columnNameDateStart];
					DateTime dateTEnd		= (DateTime)dTable.Rows[i][columnNameDateEnd];
					DateTime dateTCurrent 	= dateTStart;

					if(datePeriodEnd.CompareTo(dateTEnd) < 0)
						dateTEnd = datePeriodEnd;

					//
					// Running till the total dates range is reached
					//
					while(true)
					{
						dateTCurrent = dateTCurrent.AddMonths(1);
						
						// Steps before the period start add no copy but keep the loop moving
						// forward a month at a time.
						if(dateTCurrent.CompareTo(datePeriodStart) < 0)
							continue;

						if(dateTCurrent.CompareTo(dateTEnd) > 0)
							break;

						//
						// Create entry from the old row.
						//
						DataRow newItem	= dTable.NewRow();
						// The copy takes every value, including the key columns, and then only its
						// start date is changed.
						newItem.ItemArray = dTable.Rows[i].ItemArray;

						// modify start date
						newItem[columnNameDateStart] = dateTCurrent;

						// add dew new created row as the shifted
						dTable.Rows.Add(newItem);
					}// end while
				}// end if
			}// end for

			//
			// Remove all the entires that do not fall inside of the parameters
			// For example: If a request of rents by specific year from xxx to xxx 
			// will return the dbData(DataTable) with rows outside of the delimiters
			// This scenario is quite common when a new record is created and then the month interval is added
			//
			for(int i=0; i<ii; i++)
			{
				DateTime dateTStart 	= (DateTime)dTable.Rows[i][columnNameDateStart];

				if(dateTStart.CompareTo(datePeriodStart) < 0)
				{
					dTable.Rows[i].Delete();
					dTable.AcceptChanges();
					// The delete is committed at once, so later rows shift down one place; the
					// index steps back to read the row that moved into this slot.
					ii--;
					i--;
				}
			}

			return dTable;
		}
	}
}

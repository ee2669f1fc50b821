/*
 * Builds the data for a single tenant's payment history report. The tenant id set through
 * ReportParameter drives every query. A first pass over the tenant's rent rows totals the amounts
 * owed and paid, counts late and on-time payments, and sums bad debt. A second query returns the
 * displayed rows, with placeholder columns that are then overwritten on every row with those
 * totals and the tenant's name. The debt shown per row is adjusted for future-due, ad hoc and
 * linked ad hoc rows. The returned DataSet holds that one table.
 */
using System;
using System.Data;
using System.Collections;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils;

namespace ZalmeRel.PTMReports.ReportClasses
{
	public class PTMReportTenantPaymentHistoryAll : PTMReportBase
	{
		/// <summary>
		/// Stays empty until ReportParameter is set, so ProcessReport should be called only after
		/// it.
		/// </summary>
		private string m_TenantId="";

		/// <summary>
		/// DayStat is the number of days from DateOwed to DatePaid, and is null when the rent is
		/// unpaid.
		/// </summary>
		private string SQL_REPORT_STATISTIC=
			" select DATEDIFF('d',DateOwed , DatePaid) as DayStat, *\r\n" +
			"		from TenantRent where TenantRent.TenantId = @PARAM_1";

		/// <summary>
		/// The 'aaaa' columns reserve text columns that ProcessReport fills for every row.
		/// SumAdHocPaid adds this row's AmountPaid to the payments of the detail rows linked to it
		/// as master, and SumAdHocOwed subtracts that from AmountOwed. FutureDateOwed is positive
		/// when DateOwed lies in the future.
		/// </summary>
		private const string SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC=
			"\r\n	select\r\n" +
			"		AmountOwed,\r\n" +
			"		AmountPaid,\r\n" +
			"		DatePaid,\r\n" +
			"		DateOwed,\r\n" +
			"		Notes,\r\n" +
			"		TenantRentAdHoc,\r\n" +
			"		(select PropertyName from PropertyDetail where TenantRent.PropertyId = PropertyDetail.PropertyId) as PropertyName,\r\n" +

			"		IIF(TenantRent.BadDebt, 'Yes','') as BadDebt,\r\n" +

			"		IIF(((AmountOwed - AmountPaid) <> 0),(AmountOwed - AmountPaid), NULL) as debt_amount,\r\n" +
			"		DATEDIFF('d', NOW(), DateOwed )		as FutureDateOwed,\r\n" +

			"		(\r\n" +
			"			select\r\n" +
			"				sum (AmountPaid)\r\n" +
			"			from\r\n" +
			"				TenantRent		TR,\r\n" +
			"				TenantRentAdHoc TRA\r\n" +
			"			where\r\n" +
			"				TR.TenantRentId			= TenantRentAdHocRentIdDetail\r\n" +
			"			and TenantRent.TenantRentId	= TenantRentAdHocRentIdMaster\r\n" +
			"		)	+ AmountPaid		as SumAdHocPaid,\r\n" +

			"		(AmountOwed - SumAdHocPaid) as SumAdHocOwed,\r\n" +

			"	'aaaa'			as TNotes,\r\n" +
			"	'aaaa'			as sumAmountOwed,\r\n" +
			"	'aaaa'			as sumAmountPaid,\r\n" +
			"	'aaaa'			as sumLeft,\r\n" +
			"	'aaaa'			as latepayemnts,\r\n" +
			"	'aaaa'			as ontimepaymentcount,\r\n" +
			"	'aaaa'			as ontimepaymentsum,\r\n" +
			"	'aaaa'			as BadDebtcount,\r\n" +
			"	'aaaa'			as BadDebtsum,\r\n" +
			"	'aaaa'			as currentdate,\r\n" +
			"	'aaaa'			as TenantFullName\r\n" +
			"	from\r\n" +
			"		TenantRent\r\n" +
			"	where\r\n" +
			"		TenantRent.TenantId	= @PARAM_1\r\n" +
			"	order by\r\n" +
			"		PropertyName,\r\n" +
			"		DateOwed,\r\n"+
			"		DatePaid\r\n" +
			"	";
		
		public override object ReportParameter
		{
			set
			{
				m_TenantId=value.ToString();
			}
		}

		public override DataSet ProcessReport()
		{
			DataSet	AllSet=new DataSet();
			PTMDBAccess m_PTMDBAccess=new PTMDBAccess();

			DataTable HistoryTable=m_PTMDBAccess.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantId", m_TenantId),false);
			// The Tenant row is loaded by the same TenantId the history was read with.
			DataTable TTable=m_PTMDBAccess.TableDataLoad("Tenant",              new PTMDBParameterSimple("TenantId", m_TenantId),true);
			
			// The single list element binds to @PARAM_1.
			DataTable RentsDetailTableDT = m_PTMDBAccess.TableDataLoadFreeSQL(SQL_REPORT_STATISTIC, "TenantRent", new ArrayList(new String[] { m_TenantId}));
			
			decimal TotalRent=0;
			decimal TotalPaid=0;
			decimal totalDebt=0;
			int ontimecount=0;
			int latecount=0;
			decimal ontimesum=0;
			decimal currentdebt=0;
			int cntdebt=0;

			for (int i = 0; i < RentsDetailTableDT.Rows.Count; i++)
			{
				DataRow dt = RentsDetailTableDT.Rows[i];
				bool TenantRentAdHoc=Convert.ToBoolean(dt["TenantRentAdHoc"]);
				// Null amounts are written back as 0 in the table so the conversions below
				// succeed.
				if (dt["AmountPaid"] == System.DBNull.Value)
				{
					dt["AmountPaid"] = 0;
				}
				if (dt["AmountOwed"]==System.DBNull.Value)
				{
					dt["AmountOwed"]=0;
				}
			
				decimal amountpaid = Convert.ToDecimal(dt["AmountPaid"]);
				decimal amountowner = Convert.ToDecimal(dt["AmountOwed"]);
				TotalPaid+=amountpaid;
				// Ad hoc rows add to the amount paid but not to the rent owed.
				if (TenantRentAdHoc==false)
				{
					TotalRent+= amountowner;
				}
				// Bad debt counts the outstanding part: owed 500 and paid 200 adds 300.
				if (Convert.ToBoolean(dt["BadDebt"])==true)
				{
					currentdebt+=amountowner-amountpaid;
					cntdebt++;
				}
				// Owed on the 1st and paid on the 4th gives 3, counted late. Paid on the due day
				// gives 0, counted on time. An unpaid row counts late only once its due date has
				// passed.
				if (dt["DayStat"] != System.DBNull.Value)
				{
					int days = Convert.ToInt32(dt["DayStat"]);
					if (days > 0)
					{
						latecount++;
					}
					if (days <= 0)
					{
						ontimecount++;
						ontimesum+=amountpaid;
					}
				}
				else
				{
					DateTime datteOwed=Convert.ToDateTime(dt["DateOwed"]);
					if (datteOwed.CompareTo(DateTime.Now)<0)
					{
						latecount ++;
					}
				}
			}
			// Rent of 1000 with 800 paid leaves 200.
			totalDebt=TotalRent-TotalPaid;

			PTMReportHelper rh=new PTMReportHelper();
			// Associated persons come from the first history row only, and are empty when there is
			// no history.
			string PersonString=HistoryTable.Rows.Count>0 ? rh.ReadTenancyAssociatedPersons(HistoryTable.Rows[0]["TenantHistoryId"].ToString()) : "";

			DataTable TRTable=m_PTMDBAccess.TableDataLoadFreeSQL(SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC,"TenantRent", new ArrayList(new String[] { m_TenantId}));
			for (int i = 0; i < TRTable.Rows.Count; i++)
			{
				DataRow dt = TRTable.Rows[i];
				dt["TNotes"]=TTable.Rows[0]["Notes"];
				dt["sumAmountOwed"]=TotalRent;
				dt["sumAmountPaid"]=TotalPaid;
				dt["sumLeft"]=totalDebt;
				dt["latepayemnts"]=latecount;
				dt["ontimepaymentcount"]=ontimecount;
				dt["ontimepaymentsum"]=ontimesum;
				dt["BadDebtcount"]=cntdebt;
				dt["BadDebtsum"]=currentdebt;
				dt["currentdate"]=DateTime.Now;
			
				dt["TenantFullName"]=TTable.Rows[0]["FName"]+" "+ TTable.Rows[0]["LName"]+PersonString;
				
				// An unpaid rent that is not yet due shows no debt, because a null DatePaid
				// converts to an empty string.
				if (Convert.ToInt32(dt["FutureDateOwed"]) > 0 && dt["DatePaid"].ToString() == "")
				{
					dt["debt_amount"] = System.DBNull.Value;
				}
				// Ad hoc rows show neither an amount owed nor a debt.
				if (Convert.ToBoolean(dt["TenantRentAdHoc"])==true)
				{
					dt["AmountOwed"] = System.DBNull.Value;
					dt["debt_amount"] = System.DBNull.Value;
				}
				// A non-empty SumAdHocOwed replaces debt_amount, even on rows blanked by the two
				// checks above.
				if (dt["SumAdHocOwed"].ToString().Length!=0)
				{
					dt["debt_amount"] = dt["SumAdHocOwed"];
				}

			}

			AllSet.Tables.Add(TRTable);
			return AllSet;
		}
	}
}

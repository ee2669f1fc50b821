/*
 * Builds a tenant's rent payment history for rents due before today and returns it as a DataSet.
 * ReportParameter must be set first, because ProcessReport uses the stored tenant id for every
 * read. ProcessReport first walks a statistics query to compute totals, on-time, late and bad-debt
 * figures. It then loads the detail rows, copies the same totals and tenant name into each row,
 * and adjusts the debt column. Only the detail table is returned.
 */
using System;
using System.Data;
using System.Collections;
using ZalmeRel.PTMReports;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Summary description for PTMReportTenantPaymentHistoryAllToDate.
	/// </summary>
	public class PTMReportTenantPaymentHistoryAllToDate : PTMReportBase
	{
		private string m_TenantId = "";

		// 2 reads, one master and the detail

		private string SQL_REPORT_STATISTIC = @"
		select
			DATEDIFF('d',DateOwed , DatePaid) as DayStat, *
		from
			TenantRent
		where
			TenantRent.TenantId = @PARAM_1
		and DATEDIFF('d',DateOwed , NOW) > 0
	";

		/// <summary>
		/// The 'aaaa' columns exist only so ProcessReport can overwrite them per row. SumAdHocPaid
		/// adds the paid amounts of linked ad hoc rows to this row's AmountPaid, and it is null
		/// when no ad hoc row links here.
		/// </summary>
		private const string SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC = @"
	select
		AmountOwed,
		AmountPaid,
		DatePaid,
		DateOwed,
		Notes,
		TenantRentAdHoc,
		(select PropertyName from PropertyDetail where TenantRent.PropertyId = PropertyDetail.PropertyId) as PropertyName,
		IIF(TenantRent.BadDebt, 'Yes','') as BadDebt,
		IIF(((AmountOwed - AmountPaid) <> 0),(AmountOwed - AmountPaid), NULL) as debt_amount,
		DATEDIFF('d', NOW(), DateOwed )		as FutureDateOwed,
		(
			select
				sum (AmountPaid)
			from
				TenantRent		TR,
				TenantRentAdHoc TRA
			where
				TR.TenantRentId			= TenantRentAdHocRentIdDetail
			and TenantRent.TenantRentId	= TenantRentAdHocRentIdMaster
		)	+ AmountPaid			as SumAdHocPaid,
		(AmountOwed - SumAdHocPaid) as SumAdHocOwed,
	'aaaa'			as TNotes,
	'aaaa'			as sumAmountOwed,
	'aaaa'			as sumAmountPaid,
	'aaaa'			as sumLeft,
	'aaaa'			as latepayemnts,
	'aaaa'			as ontimepaymentcount,
	'aaaa'			as ontimepaymentsum,
	'aaaa'			as BadDebtcount,
	'aaaa'			as BadDebtsum,
	'aaaa'			as currentdate,
	'aaaa'			as TenantFullName
	from
		TenantRent
	where
		TenantRent.TenantId	= @PARAM_1
	and DATEDIFF('d',DateOwed , NOW) > 0
	order by
		PropertyName,
		DateOwed,
		DatePaid
	";

		public PTMReportTenantPaymentHistoryAllToDate()
		{}

		public override object ReportParameter
		{
			set
			{
				// The value is kept in its string form, so a null value throws here.
				m_TenantId = value.ToString();
			}
		}

		public override DataSet ProcessReport()
		{
			DataSet ret = new DataSet();

			PTMDBAccess dbAcess = new PTMDBAccess();
			// The history rows are used only to find associated persons from the first one.
			DataTable dtTenantHist = dbAcess.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantId", m_TenantId),false);
			// The Tenant row is loaded by the same TenantId the history was read with.
			DataTable dtTenant = dbAcess.TableDataLoad("Tenant", new PTMDBParameterSimple("TenantId", m_TenantId), true);

			// get stat first
			DataTable dtStat = dbAcess.TableDataLoadFreeSQL(SQL_REPORT_STATISTIC, "TenantRent",new ArrayList(new String[] { m_TenantId }));

			// These totals are computed once over all statistic rows and then copied into every
			// detail row.
			decimal sumAmountOwed = 0;
			decimal sumAmountPaid = 0;
			decimal sumLeft = 0;
			int onTime = 0;
			int isLate = 0;
			decimal sumOntime = 0;
			int badDebtCount = 0;
			decimal badDebtSum = 0;
			for (int i = 0; i < dtStat.Rows.Count; i++)
			{
				DataRow row = dtStat.Rows[i];

				bool adHocRent = Convert.ToBoolean(row["TenantRentAdHoc"]);

				// Null amounts are set to 0 in place so the conversions and sums below succeed.
				if(row["AmountPaid"] == System.DBNull.Value)
				{
					row["AmountPaid"] = 0;
				}

				if(row["AmountOwed"] == System.DBNull.Value)
				{
					row["AmountOwed"] = 0;
				}

				decimal amountPaid = Convert.ToDecimal(row["AmountPaid"]);
				decimal amountOwed = Convert.ToDecimal(row["AmountOwed"]);

				sumAmountPaid += amountPaid;
				// Ad hoc rows add to paid but not to owed. For example, rent owed 500 and paid 300
				// plus an ad hoc payment of 200 gives sumLeft 0.
				if(!adHocRent)
				{
					sumAmountOwed += amountOwed;
				}

				// count bad debts
				if(Convert.ToBoolean(row["BadDebt"]))
				{
					// A bad debt counts only the unpaid remainder of that row.
					badDebtSum += (amountOwed-amountPaid);
					badDebtCount += 1;
				}

				// A payment made 2 days after DateOwed gives diff 2 and counts as late. A diff of
				// 0 or less counts as on time and adds the amount paid.
				if(row["DayStat"] != System.DBNull.Value)
				{
					int diff = Convert.ToInt32(row["DayStat"]);

					if(diff > 0)
					{
						isLate +=1;
					}

					if(diff <= 0)
					{
						onTime += 1;
						sumOntime += amountPaid;
					}
				}
				else
				{
					// An unpaid row counts as late once its due date has passed.
					DateTime dOwed = Convert.ToDateTime(row["DateOwed"]);

					if(dOwed.CompareTo(DateTime.Now) < 0)
					{
						isLate +=1;
					}
				}
			}

			sumLeft = sumAmountOwed - sumAmountPaid;

			PTMReportHelper hlptr	= new PTMReportHelper();

			// The associated persons are appended to the tenant name. The text is empty when there
			// is no history row.
			string sAssoc = dtTenantHist.Rows.Count > 0 ? hlptr.ReadTenancyAssociatedPersons(dtTenantHist.Rows[0]["TenantHistoryId"].ToString()) : "";

			string sQuery = SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC;

			DataTable dtDetails = dbAcess.TableDataLoadFreeSQL(sQuery, "TenantRent", new ArrayList(new String[] { m_TenantId }));

			// now run this over iteratively over resultset
			for (int i = 0; i < dtDetails.Rows.Count; i++)
			{
				DataRow row = dtDetails.Rows[i];

				// This assumes the Tenant load returned a row; Rows[0] throws otherwise.
				dtDetails.Rows[i]["TNotes"]				= dtTenant.Rows[0]["Notes"];
				dtDetails.Rows[i]["sumAmountOwed"]		= sumAmountOwed;
				dtDetails.Rows[i]["sumAmountPaid"]		= sumAmountPaid;
				dtDetails.Rows[i]["sumLeft"]			= sumLeft;
				dtDetails.Rows[i]["latepayemnts"]		= isLate;
				dtDetails.Rows[i]["ontimepaymentcount"]	= onTime;
				dtDetails.Rows[i]["ontimepaymentsum"]	= sumOntime;
				dtDetails.Rows[i]["BadDebtcount"]		= badDebtCount;
				dtDetails.Rows[i]["BadDebtsum"]			= badDebtSum;
				dtDetails.Rows[i]["currentdate"]		= DateTime.Now;
				dtDetails.Rows[i]["TenantFullName"]		= dtTenant.Rows[0]["FName"] + " " + dtTenant.Rows[0]["LName"] + sAssoc;

				// HERE SET DEBT TO NULL

				if(Convert.ToInt32(dtDetails.Rows[i]["FutureDateOwed"])  >  0 && dtDetails.Rows[i]["DatePaid"].ToString() == string.Empty)
				{
					dtDetails.Rows[i]["debt_amount"] = System.DBNull.Value;
				}

				// Ad hoc rows show neither an owed amount nor a debt.
				if(Convert.ToBoolean(dtDetails.Rows[i]["TenantRentAdHoc"]))
				{
					dtDetails.Rows[i]["AmountOwed"]	= System.DBNull.Value;
					dtDetails.Rows[i]["debt_amount"] = System.DBNull.Value;
				}

				// A non-null SumAdHocOwed replaces debt_amount, so it overrides both blanking
				// steps above.
				if(dtDetails.Rows[i]["SumAdHocOwed"].ToString().Length > 0)
				{
					dtDetails.Rows[i]["debt_amount"] = dtDetails.Rows[i]["SumAdHocOwed"];
				}

			}

			// Only the detail table goes into the returned DataSet.
			DataSet result = new DataSet();
			result.Tables.Add(dtDetails);

			return result;
		}
	}
}

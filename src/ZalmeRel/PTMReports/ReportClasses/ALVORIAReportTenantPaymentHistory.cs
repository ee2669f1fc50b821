/*
 * Builds a payment-history report for one tenancy. It loads the tenancy, its property, address and
 * tenant, then makes a first pass over the TenantRent rows to compute totals and counts of late,
 * on-time and bad-debt payments into a one-row summary table. A second query loads the rent rows
 * for display with computed debt columns, which the second loop adjusts. The property, address and
 * summary are merged into one row whose values are copied onto every rent row, so the single
 * returned table carries both detail and header data.
 */
using System.Data;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZalmeRel.PTMReports.ReportClasses
{
	public class ALVORIAReportTenantPaymentHistory : PTMReportBase
	{

		/// <summary>
		/// DayStat is the number of days from DateOwed to DatePaid: positive means paid late, zero
		/// or negative means on time, and null means not paid.
		/// </summary>
		private string SQL_REPORT_STATISTIC = @"
		select
			DATEDIFF('d',DateOwed , DatePaid) as DayStat,
			*
		from
			TenantRent
		where
			TenantRent.TenancyId = @PARAM_1";

			/// <summary>
			/// debt_amount is owed minus paid, and null when that is zero. FutureDateOwed is
			/// positive when DateOwed is still ahead. SumAdHocPaid adds the payments of ad hoc rows
			/// linked to this row as master to its own AmountPaid; with no linked rows the SUM is
			/// null, so SumAdHocPaid and SumAdHocOwed are null as well.
			/// </summary>
			private const string SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC =
				@"
	select
		TenantRent.AmountOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.Notes,
		TenantRent.DateOwed,
		TenantRent.TenantRentAdHoc,
		IIF(TenantRent.BadDebt, 'Yes','')	as BadDebt,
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
		(AmountOwed - SumAdHocPaid) as SumAdHocOwed
	from
		TenantRent
	where
		TenantRent.TenancyId	=	@PARAM_1
	order by
		DateOwed,
		DatePaid
	";

		private string m_TenancyId = "";

		#region class public properties
		public override object ReportParameter
		{
			set
			{
				m_TenancyId = value.ToString();
			}
		}
		#endregion

		#region public overriden methods
		public override DataSet ProcessReport()
		{
			DataSet ds	= new DataSet();

			PTMDBAccess db = new PTMDBAccess();

			DataTable dtTenantHistory		=	db.TableDataLoad
				(
				"TenantHistory",
				new	PTMDBParameterSimple("TenantHistoryId", m_TenancyId),
				false
				);

			// Only the tenancy lookup is checked; the property, address and tenant loads below
			// read row 0 directly.
			if(	dtTenantHistory.Rows.Count	==	0)
			{
				throw new Exception("Tenancy Not Found");
			}

			DataTable dtPropertyDetail		=	db.TableDataLoad
				(
				"PropertyDetail",
				new	PTMDBParameterSimple("PropertyId",	dtTenantHistory.Rows[0]["PropertyId"].ToString()),
				true
				);

			DataTable dtAddress				=	db.TableDataLoad
				(
				"Address",
				new	PTMDBParameterSimple("AddressId",	dtPropertyDetail.Rows[0]["AddressId"].ToString()),
				true
				);

			DataTable dtTenant				=	db.TableDataLoad
				(
				"Tenant",
				new	PTMDBParameterSimple("TenantId",	dtTenantHistory.Rows[0]["TenantId"].ToString()),
				true
				);


			DataTable dtReport				=	db.TableDataLoadFreeSQL
				(
				SQL_REPORT_STATISTIC,
				"TenantRent",
				new ArrayList(new string[]{m_TenancyId})
				);

			// sum statistical data
			decimal decSumOwed		=	0;
			decimal decSumPaid		=	0;
			decimal decSumLeft		=	0;

			int		iLatePayments	=	0;
			int		iOnTimeInt		=	0;

			decimal decOnTimeSumm	=	0;


			int		iBadDebtInt		=	0;
			decimal decBadDebtSumm	=	0;

			PTMReportHelper rhelper	= new PTMReportHelper();

			for
				(
				int	i =	0;
				i <	dtReport.Rows.Count;
				i++
				)
			{
				DataRow	dr	=	dtReport.Rows[i];

				// Missing amounts are written back as 0 so that the conversions below never see
				// DBNull.
				bool isAdHocRow	=	Convert.ToBoolean(dr["TenantRentAdHoc"]);

				if(dr["AmountPaid"]	==	System.DBNull.Value) dr["AmountPaid"] =	0;
				if(dr["AmountOwed"]	==	System.DBNull.Value) dr["AmountOwed"] =	0;

				decimal decAmountPaid	=	Convert.ToDecimal(dr["AmountPaid"]);
				decimal decAmountOwed	=	Convert.ToDecimal(dr["AmountOwed"]);


				decSumPaid	+=	decAmountPaid;

				// Ad hoc rows count toward the amount paid but not the amount owed. Example:
				// regular rows owe 400 and 400 and pay 400 and 350, and an ad hoc row pays 50, so
				// owed 800, paid 800 and sum_Left 0.
				if(!isAdHocRow)
				{
					decSumOwed	+=	decAmountOwed;
				}



				// bad debt processing
				if(Convert.ToBoolean(dr["BadDebt"]))
				{
					// Bad debt adds the part of the row still outstanding.
					decBadDebtSumm	+=	(decAmountOwed - decAmountPaid);
					iBadDebtInt++;
				}


				// CALCULATE ONTIME INT AND SUMM
				if(dr["DayStat"] != System.DBNull.Value)
				{

					int iDayStat = Convert.ToInt32(dr["DayStat"]);

					// late payment
					if(iDayStat > 0)
					{
						iLatePayments++;
					}


					// ontime payment
					if(iDayStat <= 0)
					{
						iOnTimeInt++;
						decOnTimeSumm	+=	decAmountPaid;
					}


				}

				else
				{
					// Unpaid rows count as late only once DateOwed has passed; they never count as
					// on time.
					DateTime	dtOwed	=	Convert.ToDateTime(dr["DateOwed"]);

					if(dtOwed.CompareTo(DateTime.Now) < 0)
					{
						iLatePayments++;
					}
				}


			}


			decSumLeft	=	decSumOwed -	decSumPaid;

			DataTable dtsReport		= new DataTable("TenantHistory");

			// Every summary column except current_date is untyped and so holds strings.
			dtsReport.Columns.Add("TNotes");

			dtsReport.Columns.Add("sum_AmountOwed");
			dtsReport.Columns.Add("sum_AmountPaid");
			dtsReport.Columns.Add("sum_Left");

			dtsReport.Columns.Add("late_payemnts");
			dtsReport.Columns.Add("ontime_payment_count");
			dtsReport.Columns.Add("ontime_payment_sum");

			dtsReport.Columns.Add("BadDebt_count");
			dtsReport.Columns.Add("BadDebt_sum");

			dtsReport.Columns.Add("current_date",typeof(DateTime));

			dtsReport.Columns.Add("TenantFullName");

			dtsReport.Rows.Add(dtsReport.NewRow());

			string tName = rhelper.ReadTenancyAssociatedPersons(m_TenancyId);

			dtsReport.Rows[0]["TNotes"]						=	dtTenant.Rows[0]["Notes"];

			dtsReport.Rows[0]["sum_AmountOwed"]				=	decSumOwed;
			dtsReport.Rows[0]["sum_AmountPaid"]				=	decSumPaid;
			dtsReport.Rows[0]["sum_Left"]					=	decSumLeft;

			dtsReport.Rows[0]["late_payemnts"]				=	iLatePayments;
			dtsReport.Rows[0]["ontime_payment_count"]		=	iOnTimeInt;
			dtsReport.Rows[0]["ontime_payment_sum"]			=	decOnTimeSumm;

			dtsReport.Rows[0]["BadDebt_count"]				=	iBadDebtInt;
			dtsReport.Rows[0]["BadDebt_sum"]				=	decBadDebtSumm;

			dtsReport.Rows[0]["current_date"]				=	DateTime.Now;

			dtsReport.Rows[0]["TenantFullName"]				=	dtTenant.Rows[0]["FName"] + " " + dtTenant.Rows[0]["LName"]	+ tName;

			dtReport								=	db.TableDataLoadFreeSQL
				(
				SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC,
				"TenantRent",
				new	ArrayList(new string[]{m_TenancyId})
				);


			for(int i	=	0; i <dtReport.Rows.Count; i++)
			{
				DataRow dr	=	dtReport.Rows[i];

				// Rows not yet due and not yet paid show no debt.
				if(
					Convert.ToInt32(dr["FutureDateOwed"]) >	0
					&&	dr["DatePaid"].ToString() == ""
					)
				{
					dr["debt_amount"]	=	System.DBNull.Value;
				}


				if(Convert.ToBoolean(dr["TenantRentAdHoc"]))
				{
					dr["AmountOwed"]	=	System.DBNull.Value;
					dr["debt_amount"]	=	System.DBNull.Value;
				}

				// This check runs last, so a non-empty SumAdHocOwed replaces debt_amount even
				// after the two clearings above.
				if(dr["SumAdHocOwed"].ToString().Length != 0)
				{
					dr["debt_amount"]	=	dr["SumAdHocOwed"];
				}
			}

				ds		= new DataSet();

				PTMCHelpers helper	=	new PTMCHelpers();

				dtAddress				=   rhelper.FlatternAddressData(dtAddress);

				// join data
				dtPropertyDetail	=	helper.Merge2Tables(dtPropertyDetail,	dtAddress,true,true);
				// Gives one row holding property, address and summary columns, which the loops
				// below copy onto each rent row.
				dtPropertyDetail	=	helper.Merge2Tables(dtPropertyDetail,	dtsReport,	false,true);

				for(int i	=	0;	i <	dtPropertyDetail.Columns.Count;	i++)
				{
					// Adds missing columns with the source type; columns already in the rent table
					// keep their own.
					if(!dtReport.Columns.Contains(dtPropertyDetail.Columns[i].ColumnName))
					{
						dtReport.Columns.Add(dtPropertyDetail.Columns[i].ColumnName,dtPropertyDetail.Columns[i].DataType);
					}
				}

				for(int j=0;	j <	dtReport.Rows.Count;	j++)
				{
					for(int	i	=	0;	i	<	dtPropertyDetail.Columns.Count;	i++)
					{
						string colName = dtPropertyDetail.Columns[i].ColumnName;
						dtReport.Rows[j][colName]	=	dtPropertyDetail.Rows[0][colName];
					}

				}

				// With no rent rows the table has columns but no rows, so the summary values do
				// not appear in the result.
				ds.Tables.Add(dtReport);

			return ds;
		}

		#endregion

		#region class constructors
		public ALVORIAReportTenantPaymentHistory(){}
		#endregion
	}
}

#region Usings

using System;
using System.Data;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

#endregion

namespace ZalmeRel.PTMReports.ReportClasses
{
    /// <summary>
    /// This class creates data tables that are used for processing the following reports: 
	/// Tenant Payment History To Date Report
    /// </summary>
    public class PTMReportTenantPaymentHistoryToDate : PTMReportBase
    {
        #region SQL

        // select query
        //	Description: reads the rent rows of a tenancy that are due up to today
        private const string SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC=
	@"
	select
		AmountOwed,
		AmountPaid,
		DatePaid,
		DateOwed,
		Notes,
		TenantRentAdHoc,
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
	and DATEDIFF('d',DateOwed , NOW) > 0
	order by
		DateOwed,
		DatePaid
	";

		/// <summary>
		/// DayStat counts days from DateOwed to DatePaid, so it is DBNull when nothing was paid.
		/// Only rows whose due date is already past are returned.
		/// </summary>
		private const string SQL_REPORT_STATISTIC=
	@"
		select
			DATEDIFF('d',DateOwed , DatePaid) as DayStat, *
		from
			TenantRent
		where
			TenantRent.TenancyId = @PARAM_1
		and DATEDIFF('d',DateOwed , NOW) > 0
	";

        #endregion

        string m_TenancyId="";
        public override object ReportParameter
        {
            set
            {
                // The value is stored as text and passed both as a table key and as the free SQL
                // parameter.
                m_TenancyId = value.ToString();
            }
        }

        public override DataSet ProcessReport()
        {
			PTMDBAccess dba = new PTMDBAccess();

			
			///read tenancy Infos
			DataTable tenancy = dba.TableDataLoad(
				"TenantHistory",
				new PTMDBParameterSimple("TenantHistoryId",m_TenancyId),
				false);
			// Property, Address and Tenant below read row 0 without checking, so they rely on this
			// row existing.
			if(tenancy.Rows.Count == 0)
				throw new Exception("Tenancy Not Found");

			DataTable Property = dba.TableDataLoad(
				"PropertyDetail",
				new PTMDBParameterSimple("PropertyId",tenancy.Rows[0]["PropertyId"].ToString()),
				true);

			DataTable Address = dba.TableDataLoad(
				"Address",
				new PTMDBParameterSimple("AddressId",Property.Rows[0]["AddressId"].ToString()),
				true);

			DataTable Tenant = dba.TableDataLoad(
				"Tenant",
				new PTMDBParameterSimple("TenantId",tenancy.Rows[0]["TenantId"].ToString()),
				true);

			DataTable results = dba.TableDataLoadFreeSQL( 
				SQL_REPORT_STATISTIC, 
				"TenantRent", 
				new System.Collections.ArrayList (new string[]{m_TenancyId}));

			//prepare myData for calculation

			decimal TotalOwed = 0;
			decimal TotalPaid = 0;
			decimal TotalLeft = 0;

			int late_count = 0;
			int latecount = 0;
			decimal ontime_evt_amount = 0;

			int baddebt_count = 0;
			decimal sum_baddebts = 0;

			PTMReportHelper reportHelper = new PTMReportHelper();

			for(int i=0 ; i < results.Rows.Count;i++)
			{
				DataRow my = results.Rows[i];
				//check if it is ahoc
				bool misAhoc = System.Convert.ToBoolean(my["TenantRentAdHoc"]);
				//Cleaning AmountPaid
				if(my["AmountPaid"]  == System.DBNull.Value)
					my["AmountPaid"]	= 0;
				//Cleaning AmountOwed
				if(my["AmountOwed"]  == System.DBNull.Value)
					my["AmountOwed"]	= 0;
				//get amount paid for this entry
				decimal AmountPaid  = System.Convert.ToDecimal(my["AmountPaid"]);
				//get amount pwges for this entry
				decimal AmountOwed  = System.Convert.ToDecimal(my["AmountOwed"]);

				//Add AdHoc
				TotalPaid += AmountPaid;
				// Ad hoc rows add their payments to TotalPaid but add nothing to what is owed.
				if(!misAhoc)
					TotalOwed += AmountOwed;

				//Check Baddebt
				if(System.Convert.ToBoolean(my["BadDebt"]))
				{
					// Null amounts were set to 0 above, so a fully unpaid 500 bad debt adds 500
					// here.
					sum_baddebts += (AmountOwed- AmountPaid);
					baddebt_count ++;
				}

				//check if the day stat is set
				if(my["DayStat"]  != System.DBNull.Value)
				{
					// Greater than 0 means a late payment; 0 or below means paid on or before the
					// due date.
					int DayStay  = System.Convert.ToInt32(my["DayStat"]);
					//check if the day stay is nagative 
					//day = 0 -> same day dont notety
					//day > 0 -> later payment
					//day < 0 -> ommer payment

					//this is true if rent is late
					if(DayStay > 0)
					{
						late_count ++;
					}
					if(DayStay<=0)//this is true if rent is erlier
					{
						// Despite its name, this counts on-time payments and fills
						// ontime_payment_count.
						latecount	 ++;
						ontime_evt_amount += AmountPaid;
					}
				}
					//no entry in DayStay - Payment problems
				else
				{
					// Unpaid rows count as late once their due date has passed.
					DateTime DateOwed  = System.Convert.ToDateTime(my["DateOwed"]);
					//check if the rent is gone without any payment
					if(DateOwed.CompareTo(DateTime.Now)<0)
						// its late!
						late_count ++;
				}
			}
			// Example: owed 1200, paid 900, giving 300 left; overpayment gives a negative value.
			TotalLeft = TotalOwed-TotalPaid;

			#region Tenancy Header aufbauen

			DataTable TenancyHeader = new DataTable("TenantHistory");
			TenancyHeader.Columns.Add ("TNotes");
			TenancyHeader.Columns.Add ("sum_AmountOwed");
			TenancyHeader.Columns.Add ("sum_AmountPaid");
			TenancyHeader.Columns.Add ("sum_Left");
			TenancyHeader.Columns.Add ("late_payemnts");

			TenancyHeader.Columns.Add ("ontime_payment_count");
			TenancyHeader.Columns.Add ("ontime_payment_sum");
 
			TenancyHeader.Columns.Add ("BadDebt_count");
			TenancyHeader.Columns.Add ("BadDebt_sum");

			TenancyHeader.Columns.Add ("current_date",typeof(System.DateTime));

			TenancyHeader.Columns.Add ("TenantFullName");
			//alle Informationene sammeln

			TenancyHeader.Rows.Add (TenancyHeader.NewRow());

			string associatedPersons = reportHelper.ReadTenancyAssociatedPersons (m_TenancyId);

			// Notes comes from the tenant row, not from the tenancy.
			TenancyHeader.Rows[0]["TNotes"]		= Tenant.Rows[0]["Notes"];
			TenancyHeader.Rows[0]["sum_AmountOwed"]		= TotalOwed;
			TenancyHeader.Rows[0]["sum_AmountPaid"]		= TotalPaid;
			TenancyHeader.Rows[0]["sum_Left"]	= TotalLeft;
			TenancyHeader.Rows[0]["late_payemnts"]	= late_count;

			TenancyHeader.Rows[0]["ontime_payment_count"]	= latecount;
			TenancyHeader.Rows[0]["ontime_payment_sum"]		= ontime_evt_amount;

			TenancyHeader.Rows[0]["BadDebt_count"]		= baddebt_count;
			TenancyHeader.Rows[0]["BadDebt_sum"]			= sum_baddebts;

			TenancyHeader.Rows[0]["current_date"]		= DateTime.Now;
			TenancyHeader.Rows[0]["TenantFullName"]	=Tenant.Rows[0]["FName"] +" "+Tenant.Rows[0]["LName"] + associatedPersons;

			#endregion

			// load all myData and build TenancyRents
			DataTable TenancyRents = dba.TableDataLoadFreeSQL(
				SQL_REPORT_TENANT_PAYMENT_HISTORY_RENTS_LOC, 
				"TenantRent", 
				new System.Collections.ArrayList (new string[]{m_TenancyId}));

			// cleans debt_amount when DateOwed is in the future and nothing is paid
			for(int i=0 ; i < TenancyRents.Rows.Count;i++)
			{
				DataRow my = TenancyRents.Rows[i];
				// Rows due later with no payment date get no debt value in the report.
				if(System.Convert.ToInt32(my["FutureDateOwed"])>0  && my["DatePaid"].ToString()=="")
					my["debt_amount"]= System.DBNull.Value;
				if (System.Convert.ToBoolean(my["TenantRentAdHoc"]))
				{
					/// cleans AmountOwed and debt_amount when it is Adhoc
					my["AmountOwed"]= System.DBNull.Value;
					my["debt_amount"]= System.DBNull.Value;
				}
				// When the ad hoc figure exists, it replaces the debt value, including any value
				// blanked just above.
				if(my["SumAdHocOwed"].ToString().Length != 0)
					my["debt_amount"]= my["SumAdHocOwed"];

			}

			// ds are output data
			DataSet ds_out = new DataSet ();
			// helper class to merge tables
			PTMCHelpers ptmCHelpers = new PTMCHelpers ();

			// flatten AdresstData in to property table
			Address = reportHelper.FlatternAddressData (Address);

			// merge AddressData in to Property table
			Property = ptmCHelpers.Merge2Tables (Property, Address, true, true);
			// merge PropertyData in to Tenancy table
			Property = ptmCHelpers.Merge2Tables (Property, TenancyHeader, false, true);

			// inserting all columns inside ds in to merged Property(which consist of all tables,tenancy,property & address)
			for(int i=0; i<Property.Columns.Count; i++)
			{
				// Header, property and address values are repeated on every rent row because the
				// report reads a single table.
				if (! TenancyRents.Columns.Contains (Property.Columns[i].ColumnName))
				{
					TenancyRents.Columns.Add(Property.Columns[i].ColumnName, Property.Columns[i].DataType);
				}
			}
			// for all rows in tenancy
			for(int i=0; i<TenancyRents.Rows.Count; i++)
			{
				//for all columns
				for(int c=0; c<Property.Columns.Count;c++)
				{
					// column name
					string	columnName = Property.Columns[c].ColumnName;
					// merge from property
					TenancyRents.Rows[i][columnName]=Property.Rows[0][columnName];
				}				
			}
			
			// add ds to tabelle
			ds_out.Tables.Add (TenancyRents);
			// When the tenancy has no rent rows, the returned table carries no header values
			// either.
			return ds_out;
        }
    }
}

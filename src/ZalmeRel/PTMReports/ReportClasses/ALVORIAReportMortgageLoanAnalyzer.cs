using System ;
using System . Data ;
using System . Drawing ;
using System . Collections ;
using System . Windows . Forms ;

using AlteRix.PTMUtils.PTMUtilsCommon ;
using AlteRix . ALVORIAUtils . ALVORIAUtilsDB ;

using ZalmeRel . ALVORIAEntityForms ;

namespace ZalmeRel.PTMReports.ReportClasses
{

	/// <summary>
	/// This report generates Mortgage & loan details regarding the input date which
	/// is supplied by the user
	/// </summary>
	///-----------------------------------------------------------------------
	///
	public class ALVORIAReportMortgageLoanAnalyzer : PTMReportBase
	{
		/// <summary>
		/// SQL query for getting the report data - only totals without full payment details
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private const string SQL_TOTALS_ONLY =

			@"
			select
				MortgageAndLoanPayment.MALPaymentMortgageId			as MortgageId,
				(select max(Contact.ContactName) from Contact where MortgageAndLoan.ContactId = Contact.ContactId)	as ContactName,
				max(MortgageAndLoan.Amount)							as Amount,
				max(MortgageAndLoan.StartDate)						as StartDate,
				max(MortgageAndLoan.EndDate)						as EndDate,
				max(MortgageAndLoan.Reference)						as Reference,
				max(MortgageAndLoan.Deposit)						as Deposit,
				(select
					max(TypeMortgageAndLoanPayment.TypeMLPaymentName)
				from
					TypeMortgageAndLoanPayment
				where
					MortgageAndLoan.TypeMLPaymentId = TypeMortgageAndLoanPayment.TypeMLPaymentId)	as TypeMLPaymentName,
				sum(MortgageAndLoanPayment.MALPaymentInterest)		as MALPaymentInterest,
				sum(MortgageAndLoanPayment.MALPaymentRepayment)		as MALPaymentRepayment
			from
				MortgageAndLoanPayment,
				MortgageAndLoan
			where
				MortgageAndLoanPayment.MALPaymentMortgageId	= MortgageAndLoan.MortgageId
			and MortgageAndLoan.PropertyId					=  @PARAM_1
			and MortgageAndLoanPayment.MALPaymentDate		>= @PARAM_2
			and MortgageAndLoanPayment.MALPaymentDate		<= @PARAM_3
			group by
				MALPaymentMortgageId,
				MortgageAndLoan.ContactId,
				MortgageAndLoan.TypeMLPaymentId,
				StartDate
			order by
				StartDate
			" ;


		/// <summary>
		/// Addon sql query parameters for loan details --> MortgageAndLoan.StartDate --> no details
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private const string SQL_LOAN_NO_DETAILS_PARAMS =

			@"
			and MortgageAndLoan.EndDate						>=	@PARAM_6
			and MortgageAndLoan.StartDate					<=	@PARAM_7
			" ;


		/// <summary>
		/// Addon sql query parameters for loan details --> MortgageAndLoan.StartDate --> with details
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private const string SQL_LOAN_WITH_DETAILS_PARAMS =

			@"
			and MortgageAndLoan.EndDate						>=	@PARAM_2
			and MortgageAndLoan.StartDate					<=	@PARAM_3
			and MortgageAndLoanPayment.MALPaymentDate		>=	@PARAM_4
			and MortgageAndLoanPayment.MALPaymentDate		<=	@PARAM_5
			" ;


		/// <summary>
		/// SQL Query with full details - based on date supplied by the user
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private const string SQL_MORTGAGE_LOAN_WITH_DETAILS =

			@"
			select
				MortgageAndLoan.*,
				MortgageAndLoanPayment.*,
				(select
					TypeMortgageAndLoanPayment.TypeMLPaymentName
				from
					TypeMortgageAndLoanPayment
				where
					MortgageAndLoan.TypeMLPaymentId = TypeMortgageAndLoanPayment.TypeMLPaymentId)				as TypeMLPaymentName,
				(select Contact.ContactName from Contact where MortgageAndLoan.ContactId = Contact.ContactId)	as ContactName,
				(select
					sum(MortgageAndLoanPayment.MALPaymentInterest)
				from
					MortgageAndLoanPayment
				where
					MortgageAndLoanPayment.MALPaymentMortgageId = MortgageAndLoan.MortgageId)					as SumMALPaymentInterest,
				(select
					sum(MortgageAndLoanPayment.MALPaymentRepayment)
				from
					MortgageAndLoanPayment
				where
					MortgageAndLoanPayment.MALPaymentMortgageId = MortgageAndLoan.MortgageId)					as SumMALPaymentRepayment
			from
				MortgageAndLoan,
				MortgageAndLoanPayment
			where
				MortgageAndLoanPayment.MALPaymentMortgageId	= MortgageAndLoan.MortgageId
			and MortgageAndLoan.PropertyId					=	@PARAM_1
			#1
			order by
				MortgageAndLoan.StartDate,
				MortgageAndLoan.MortgageId,
				MortgageAndLoanPayment.MALPaymentDate
			" ;


		/// <summary>
		/// This is version without the payment details --> data supplied will be just totals
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private const string SQL_MORTGAGE_LOAN_NO_DETAILS =

			@"
			select
				MortgageAndLoan.*,
				(select
					TypeMortgageAndLoanPayment.TypeMLPaymentName
				from
					TypeMortgageAndLoanPayment
				where
					MortgageAndLoan.TypeMLPaymentId = TypeMortgageAndLoanPayment.TypeMLPaymentId)				as TypeMLPaymentName,
				(select Contact.ContactName from Contact where MortgageAndLoan.ContactId = Contact.ContactId)	as ContactName,
				(select
					sum(MortgageAndLoanPayment.MALPaymentInterest)
				from
					MortgageAndLoanPayment
				where
					MortgageAndLoanPayment.MALPaymentMortgageId		=	MortgageAndLoan.MortgageId
				and MortgageAndLoanPayment.MALPaymentDate			>=	@PARAM_1
				and MortgageAndLoanPayment.MALPaymentDate			<=	@PARAM_2)						as SumMALPaymentInterest,
				(select
					sum(MortgageAndLoanPayment.MALPaymentRepayment)
				from
					MortgageAndLoanPayment
				where
					MortgageAndLoanPayment.MALPaymentMortgageId		=	MortgageAndLoan.MortgageId
				and MortgageAndLoanPayment.MALPaymentDate			>=	@PARAM_3
				and MortgageAndLoanPayment.MALPaymentDate			<=	@PARAM_4)						as SumMALPaymentRepayment
			from
				MortgageAndLoan
			where
				MortgageAndLoan.PropertyId						=	@PARAM_5
			#1
			order by
				MortgageAndLoan.StartDate,
				MortgageAndLoan.MortgageId
			" ;


		/// <summary>
		/// The constant strings for Col Dates
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private const string COL_DATE_START			= "reportDateStart" ;
		/// <summary>
		/// Extra columns added to the mortgage table after loading, holding the date range shown on
		/// the report.
		/// </summary>
		private const string COL_DATE_END			= "reportDateEnd" ;


		/// <summary>
		/// Property Id
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private string m_PropertyId		= "" ;

		/// <summary>
		/// Override inherited parameter
		/// </summary>
		/// <remarks>
		/// This is a string that represents the PropertyId in order
		/// to produce nice history report
		/// </remarks>
		///-----------------------------------------------------------------------
		///
		public override object ReportParameter
		{
			// Any object is accepted and stored as its string form; a null value throws here.
			set { m_PropertyId = value.ToString () ; }
		}


		/// <summary>
		/// All these methods ase for generating the reports contents
		/// </summary>
		/// <returns>DataSet derived object</returns>
		///-----------------------------------------------------------------------
		///
		public override DataSet ProcessReport ()
		{
			DataSet		m_DSet		= new DataSet () ;
			PTMDBAccess	m_Db		= new PTMDBAccess () ;
			DateTime	m_DateStart			= new DateTime() ;
			DateTime	m_DateEnd			= new DateTime() ;
			bool		m_ShowPayments		= false ;
			bool		m_ShowAllRegDate	= false ;


			// --------------------------------------------------------
			// 1.) Let's show dialog
			// --------------------------------------------------------
			FormDialogReportMortgageLoan	m_Dialog =
				new FormDialogReportMortgageLoan () ;

			// Cancelling returns null instead of an empty data set, so callers must check for
			// null.
			if ( m_Dialog . ShowDialog ( PTMCSession . SessionInstance . MainForm ) == DialogResult . Cancel )
				return null ;

			m_ShowPayments	= m_Dialog . ReportShowPayments ;
			m_DateStart		= m_Dialog . ReportDateStart ;
			m_DateEnd		= m_Dialog . ReportDateEnd ;
			// When set, the user's own dates are ignored for filtering and later replaced by dates
			// taken from the data.
			m_ShowAllRegDate = m_Dialog . ReportShowRegardlessDate ;


			// --------------------------------------------------------
			// 2.) Fetch property details for this report
			// --------------------------------------------------------
			DataTable	m_DTableProperty =
				m_Db . TableDataLoad
				(
					"PropertyDetail" ,
					new PTMDBParameterSimple
					(
						"PropertyId" ,
						m_PropertyId
					) ,
					true
				) ;


			// --------------------------------------------------------
			// 3.) Fetch address for this report
			// --------------------------------------------------------
			DataTable	m_DTableAddress =
				m_Db . TableDataLoad
				(
					"Address" ,
					new PTMDBParameterSimple
					(
						"AddressId" ,
						m_DTableProperty . Rows [ 0 ] [ "AddressId" ]
					) ,
					true
				) ;


			// --------------------------------------------------------
			// 4.) Fetch purchase details
			// --------------------------------------------------------
			DataTable	m_DTablePurchase =
				m_Db . TableDataLoad
				(
					"Purchase" ,
					new PTMDBParameterSimple ( "PropertyId" , m_PropertyId ) ,
					 true
				) ;


			// --------------------------------------------------------
			// 5.) Get Mortgage/Loan data
			// --------------------------------------------------------
			string			m_SelectQuery		= "" ;
			// Values are bound by position, so their order must match the order of @PARAM_n in the
			// chosen query.
			ArrayList		m_ArrayParams		= new ArrayList () ;

			// Show payments too
			if ( m_ShowPayments )
			{
				m_ArrayParams . Add ( m_PropertyId ) ;

				// show all data regardless the user dates
				if ( m_ShowAllRegDate )
				{
					// With payments and all dates, only the property id is bound, since the #1
					// slot is left empty.
					m_SelectQuery = SQL_MORTGAGE_LOAN_WITH_DETAILS ;
					m_SelectQuery = m_SelectQuery . Replace ( "#1" , "" ) ;
				}
				else
				{
					m_SelectQuery = SQL_MORTGAGE_LOAN_WITH_DETAILS ;
					m_SelectQuery = m_SelectQuery . Replace ( "#1" , SQL_LOAN_WITH_DETAILS_PARAMS ) ;
					// Order matches @PARAM_2 to @PARAM_5: loan end date and start date against the
					// range, then payment date from and to.
					m_ArrayParams . Add ( m_DateStart ) ;
					m_ArrayParams . Add ( m_DateEnd ) ;
					m_ArrayParams . Add ( m_DateStart ) ;
					m_ArrayParams . Add ( m_DateEnd ) ;
				}
			}
			else
			{
				m_ArrayParams . Add ( m_PropertyId ) ;

				// Without payments the totals query is used; its three parameters are property id,
				// then from and to payment dates.
				m_SelectQuery = SQL_TOTALS_ONLY ;
				if ( m_ShowAllRegDate )
				{
					// The widest DateTime range stands in for no date filter, so the same query
					// text serves both cases.
					m_ArrayParams . Add ( DateTime.MinValue ) ;
					m_ArrayParams . Add ( DateTime.MaxValue ) ;
				}
				else
				{
					m_ArrayParams . Add ( m_DateStart ) ;
					m_ArrayParams . Add ( m_DateEnd ) ;
				}
			}


			// Fetch the data
			DataTable	m_DTableMortgage = null ;

			m_DTableMortgage =
				m_Db . TableDataLoadFreeSQL
				(
					m_SelectQuery ,
					"MortgageAndLoan" ,
					m_ArrayParams
				) ;

			// Renamed by mode so the report layout can tell a details table from a totals table.
			if ( m_ShowPayments )
				m_DTableMortgage . TableName = "MortgageLoanDetails" ;
			else
				m_DTableMortgage . TableName = "MortgageLoanTotals" ;


			// --------------------------------------------------------
			// 6.) Adjust the dates column for display purposes only
			// --------------------------------------------------------
			m_DTableMortgage . Columns . Add ( COL_DATE_START , typeof ( System . DateTime ) ) ;
			m_DTableMortgage . Columns . Add ( COL_DATE_END , typeof ( System . DateTime ) ) ;
			// With no rows the user's dates remain as they are; in all-dates mode these are the
			// unused dialog dates.
			int		m_Count		= m_DTableMortgage . Rows . Count ;
			if ( m_Count > 0 )
			{
				if ( m_ShowAllRegDate )
				{
					if ( m_ShowPayments )
					{
						// The details query sorts by loan start date first, so the first and last
						// rows give the earliest and latest payment only within those sort groups,
						// not across the whole set.
						m_DateStart	=	(DateTime)m_DTableMortgage . Rows [ 0 ] [ "MALPaymentDate" ] ;	// as shown by the database
						m_DateEnd =		(DateTime)m_DTableMortgage . Rows [ m_Count - 1 ] [ "MALPaymentDate" ];		// as shown by the database
					}
					else
					{
						// The first row has the earliest start date given the sort order, but the
						// last row's EndDate need not be the latest end date.
						m_DateStart	=	(DateTime)m_DTableMortgage . Rows [ 0 ] [ "StartDate" ] ;	// as shown by the database
						m_DateEnd =		(DateTime)m_DTableMortgage . Rows [ m_Count - 1 ] [ "EndDate" ];		// as shown by the database
					}
				}
			}
			// Every row carries the same range, so the report can show it on any row.
			for ( int m_I = 0; m_I < m_DTableMortgage . Rows . Count; m_I++ )
			{
				m_DTableMortgage . Rows [ m_I ] [ COL_DATE_START ] = m_DateStart ;
				m_DTableMortgage . Rows [ m_I ] [ COL_DATE_END ] = m_DateEnd ;
			}


			// --------------------------------------------------------
			// 7.) Merge some tables
			// --------------------------------------------------------

			// Merge property with address
			PTMCHelpers	m_Helper	= new PTMCHelpers();
			PTMReportHelper	m_RepHelp = new PTMReportHelper() ;

			// The address is flattened before merging so that it can be joined onto the property
			// row.
			m_DTableAddress = m_RepHelp . FlatternAddressData ( m_DTableAddress ) ;
			m_DTableProperty = m_Helper . Merge2Tables ( m_DTableProperty , m_DTableAddress , true , true ) ;

			// Merge property with purchase
			m_DTableProperty = m_Helper . Merge2Tables(m_DTableProperty, m_DTablePurchase, false , true );


			// --------------------------------------------------------
			// 8.) Ok! Now add tables to data set that will contain the report data
			// --------------------------------------------------------
			m_DSet . Tables . Add ( m_DTableProperty ) ;
			// The data set holds exactly two tables, property with address and purchase, and the
			// mortgage data.
			m_DSet . Tables . Add ( m_DTableMortgage ) ;


			// --------------------------------------------------------
			// 9.) No photos required - only 2 tables that make up the report data
			// --------------------------------------------------------
			return m_DSet ;
		}

	} // class ALVORIAReportMortgageLoanAnalyzer : PTMReportBase

} // namespace ZalmeRel.PTMReports.ReportClasses

/*
 * Holds string codes for stored type columns, grouped by area: property maintenance, expenses and
 * rent terms, loans, cost kinds, mortgage kinds and portfolio owners. Every member is a public
 * const, so callers read them through the class name.
 */
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDB
{
	/// <summary>
	/// Abstract with only a protected constructor, so it can't be created directly, but a derived
	/// class can still inherit it and reach the constants.
	/// </summary>
	public abstract class PTMDBConstants
	{
		//Property
		public const string PROPERTY_TYPE_NONE											= "none";

		// Maintenance, Inspection
		public const string TYPE_PROP_MAINTENANCE__MAINTENANCE				    	= "1";
		public const string TYPE_PROP_MAINTENANCE__FURNISHING					    = "2";
		public const string TYPE_PROP_MAINTENANCE__FIXXING					    	= "3";
		/// <summary>
		/// Shares the value "3" with TYPE_PROP_MAINTENANCE__FIXXING, so a code has a meaning only
		/// together with the field it is read from.
		/// </summary>
		public const string TYPE_PROPERTY_DETAIL_FURNITURE_FULLY		    		= "3";

		// Period
		public const string TYPE_PROP_EXPENSE__WAGE						        	= "1";
		public const string TYPE_PROP_EXPENSE__OTHER_COST					    	= "2";
		/// <summary>
		/// Rent terms run in steps of one from "1" for weekly to "8" for
		/// TYPE_TENANT_RENT_TERM_OFF_PAYMENT.
		/// </summary>
		public const string TYPE_TENANT_RENT_TERM_WEEKLY					    	= "1";
		public const string TYPE_TENANT_RENT_TERM_TWO_WEEKLY				    	= "2";
		public const string TYPE_TENANT_RENT_TERM_FOUR_WEEKLY				    	= "3";
		public const string TYPE_TENANT_RENT_TERM_MONTHLY					    	= "4";
		public const string TYPE_TENANT_RENT_TERM_3_MONTHS					    	= "5";
		public const string TYPE_TENANT_RENT_TERM_6_MONTHS					    	= "6";
		public const string TYPE_TENANT_RENT_TERM_ANNUALLY					    	= "7";
		public const string TYPE_TENANT_RENT_TERM_OFF_PAYMENT					    = "8";

		// Mortgage and Loan
		public const string TYPE_MORTGAGEANDLOANLEND_LOAN						    = "1";
		public const string TYPE_MORTGAGEANDLOANLEND_MORTGAGE					    = "2";

		// Capital Expenditure/Revenue Expenditure
		public const string TYPE_COST_INITIAL										= "1";
		public const string TYPE_COST_REPLACEMENT									= "2";
		public const string TYPE_COST_CAPITAL										= "3";
		public const string TYPE_COST_REVENUE										= "4";

		// Additional mortgage type as defined in Sep 06
		public const string TYPE_MORTGAGE_REMORTGAGE_FINANCE						= "RE_MORTGAGE_FINANCE";
		/// <summary>
		/// This code and TYPE_MORTGAGE_REMORTGAGE_FINANCE are word tokens rather than digit
		/// strings, so they can't clash with the "1" and "2" loan codes.
		/// </summary>
		public const string TYPE_MORTGAGE_CAPITAL_REPAYMENT_OWN_FUNDS				= "CAP_REPAYMENT_OWN_FUND";

		// Portfolio owner types
		public const string TYPE_PORTFOLIO_OWNER_PRIVATE							= "1";
		public const string TYPE_PORTFOLIO_OWNER_COMPANY							= "2";

		public const string DEFAULT_PORTFOLIO_PRIMARY_KEY							= "a24";

		protected PTMDBConstants()
		{
		}
	}
}

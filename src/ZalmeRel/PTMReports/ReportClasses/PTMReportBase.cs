using System.Data;
namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Base class for reports: takes a report parameter and builds the report's data.
	/// </summary>
	public abstract class PTMReportBase
	{
		#region REPORT DEFINITIONS
		
		/* List of REPORT files for Reports - file names including Extension.
		 * 
		 * If you add a new report - make sure you update this set of definitions.
		 * 
		 * */

        /// Tenancy Agreement ENGLISH
        public static string REPORT_TENANCY_AGREEMENT_ENGLISH = "rep_tenancy_agreement_en.rpx";

        /// Payment History
        public static string REPORT_TENANT_PAYMENT_HISTORY = "rep_tenant_payment_history.rpx";
        /// Payment History all tenancies
        public static string REPORT_TENANT_PAYMENT_HISTORY_ALL = "rep_tenant_payment_history_all.rpx";

        /// Income Tax Detail
        public static string REPORT_INCOME_TAX_DETAIL = "rep_income_tax_detail.rpx";
        /// Income Tax Detail Report at Portfolio Level - All Properties
        public static string REPORT_INCOME_TAX_DETAIL_PORTFOLIO = "pep_income_tax_detail.rpx";

        /// Income Tax Summary
        public static string REPORT_INCOME_TAX_SUMMARY = "rep_income_tax_summary.rpx";
        /// Income Tax Summary at Portfolio Level - All Properties
        public static string REPORT_INCOME_TAX_SUMMARY_PORTFOLIO = "rep_income_tax_summary_portfolio_level.rpx";


        /// Report - Property Details
        public static string REPORT_PROPERTY_DETAILS = "rep_property_details.rpx";

        /// Report - Portfolio Summary
        public static string REPORT_PORTFOLIO_SUMMARY = "rep_portfolio_summary.rpx";

        /// Report - Mortgage Broker Summary
        public static string REPORT_MORTGAGE_BROKER_SUMMARY = "rep_portfolio_mortgage_broker_summary.rpx";

        /// Report - Tenant Pack
        public static string REPORT_TENANT_WELCOME_PACK = "rep_tenant_welcome_pack.rpx";
        
        /// Report - Cost History
        public static string REPORT_COST_HISTORY = "rep_property_cost_history.rpx";

        /// Report - Profit and Lost
        public static string REPORT_PROFIT_AND_LOST = "rep_property_profit_and_lost.rpx";
        /// Report - Profit and Lost at Portfolio Level - All Properties
        public static string REPORT_PROFIT_AND_LOST_PORTFOLIO = "rep_property_profit_and_lost_portfolio_level.rpx";
        
        /// Report - Mortgage Loan Analyser
        public static string REPORT_MORTGAGE_LOAN_ANALYZER = "rep_property_mortgage_loan_analyser.rpx";
        
        /// <summary>
        /// Report Property Profit Analyzer
        /// </summary>
        public static string REPORT_PROFIT_ANALYSER = "rep_property_profit_analyzer.rpx";
        
        /// <summary>
        /// Report - Export Contacts
        /// </summary>
        public static string REPORT_EXPORT_CONTACTS = "rep_contacts.rpx";

        /// <summary>
        /// Report - Portfolio Balance
        /// </summary>
        public static string REPORT_PORTFOLIO_BALANCE = "rep_portfolio_balance.rpx";
        
        /// <summary>
        /// Report - Portfolio Balance by Property
        /// </summary>
        public static string REPORT_PORTFOLIO_BALANCE_PROPERTY = "rep_portfolio_balance_property.rpx";

        /// <summary>
        /// Report - Tenant Application Form reporting
        /// </summary>
        public static string REPORT_TENANT_APPLICATION_FORM = "rep_tenant_application_form.rpx";

        /// <summary>
        /// Report - Overdue rents
        /// </summary>
        public static string REPORT_TENANT_OVERDUE_RENTS = "rep_tenant_overdue_rents.rpx";

        /// <summary>
        /// File name of the tenant invoice report layout, including its extension.
        /// </summary>
        public static string REPORT_TENANT_INVOICE = "rep_tenant_invoice.rpx";

        /// <summary>
        /// File name of the tenant receipt report layout, including its extension.
        /// </summary>
        public static string REPORT_TENANT_RECEIPT = "rep_tenant_receipt.rpx";

        /// <summary>
        /// Global receipt and invoice layouts, named apart from the tenant receipt and invoice
        /// layouts above.
        /// </summary>
        public static string REPORT_GLOBAL_RECEIPT = "rep_global_receipt.rpx";
        public static string REPORT_GLOBAL_INVOICE = "rep_global_invoice.rpx";

        /// <summary>
        /// Report - Legal document to extend a tenancy
        /// </summary>
        public static string REPORT_TENANT_LEGAL_DOC_EXTEND_TENANCY = "rep_tenant_legal_doc_extend_tenancy.rpx";

        /// <summary>
        /// Report - Legal document to terminate a tenancy.
        /// </summary>
        public static string REPORT_TENANT_LEGAL_DOC_TERMINATE_TENANCY = "rep_tenant_legal_doc_terminate_tenancy.rpx";

        /// <summary>
        /// Report - Legal document acknowledging receipt of a tenancy deposit.
        /// </summary>
        public static string REPORT_TENANT_LEGAL_DOC_DEPOSIT_RECEIPT = "rep_tenant_legal_doc_deposit_receipt.rpx";

        /// <summary>
        /// Report - Legal document under the housing act.
        /// </summary>
        public static string REPORT_TENANT_LEGAL_DOC_HOUSING_ACT = "rep_tenant_legal_doc_housing_act.rpx";

        /// <summary>
        /// Report - Legal document holding an assured tenancy agreement.
        /// </summary>
        public static string REPORT_TENANT_LEGAL_DOC_ASURED_AGREEMENT = "rep_tenant_legal_doc_assured_tenancy_agreement.rpx";

        /// <summary>
        /// Report - Property tasks, filled by the data set that PTMReportPropertyTasks builds.
        /// </summary>
        public static string REPORT_PROPERTY_TASK = "rep_property_tasks.rpx";

        /// <summary>
        /// Report - Property inventory.
        /// </summary>
        public static string REPORT_PROPERTY_INVENTORY = "rep_property_inventory.rpx";

        #endregion REPORT DEFINITIONS



        /// <summary>
        /// Write-only parameter that a subclass reads in ProcessReport, so it has to be set before
        /// ProcessReport is called.
        /// </summary>
        public abstract object ReportParameter
        {
            set;
        }
        /// <summary>
        /// Builds the data set that the report layout binds to; a subclass may return null when
        /// there is nothing to show.
        /// </summary>
        public abstract DataSet ProcessReport();

        /// <summary>
        /// Shared by every subclass through the static field, so a change made for one report type
        /// affects them all.
        /// </summary>
        protected static bool REPORT_COMPLEX_STYLE = true;
	}
}

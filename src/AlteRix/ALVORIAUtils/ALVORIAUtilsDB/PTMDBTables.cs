/*
 * Holds the database table names as string constants, so code can name a table through
 * PTMDBTables.<Name> instead of a bare literal. Each constant's value is exactly its own
 * identifier, and the class has no other members.
 */
namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDB
{
    /// <summary>
    /// Abstract and holding only const members, so it is never instantiated and constants are
    /// reached through the type name. Const values are compiled into the calling code as literals,
    /// so changing a value here reaches other assemblies only after they are rebuilt.
    /// </summary>
    public abstract class PTMDBTables
    {
        /// <summary>
        /// Each value is passed as a table name to data-access calls, so it must match the table in
        /// the database. Editing a value points every such caller at another table while the
        /// constant's name stays the same.
        /// </summary>
        public const string ReportTemplate = "ReportTemplate";
        public const string Address = "Address";
        public const string TypeExpenseCost = "TypeExpenseCost";
        public const string MortgageAndLoanPayment = "MortgageAndLoanPayment";
        public const string MortgageAndLoanRateHistory = "MortgageAndLoanRateHistory";
        public const string CGT = "CGT";
        public const string Contact = "Contact";
        public const string TenancyPerson = "TenancyPerson";
        public const string TenancyUtility = "TenancyUtility";
        public const string TypeTenancyUtility = "TypeTenancyUtility";
        /// <summary>
        /// The Country patch passes this constant to TableDataDeleteAll, but its INSERT statements
        /// write the table name as a literal, so renaming this table needs both places changed.
        /// </summary>
        public const string Country = "Country";
        public const string Identification = "Identification";
        public const string IncomeTax = "IncomeTax";
        public const string PropertyExpense = "PropertyExpense";
        public const string ReportTemp = "ReportTemp";
        public const string Insurance = "Insurance";
        public const string InsuranceType = "InsuranceType";
        public const string InterestRate = "InterestRate";
        public const string LegalNProf = "LegalNProf";
        public const string MeterReading = "MeterReading";
        public const string MortgageAndLoan = "MortgageAndLoan";
        /// <summary>
        /// The names starting with MSys are listed with the application tables and follow the same
        /// rule: each value must match the stored table name character for character.
        /// </summary>
        public const string MSysAccessObjects = "MSysAccessObjects";
        public const string MSysACEs = "MSysACEs";
        public const string TypePropertyIncome = "TypePropertyIncome";
        public const string PropertyIncome = "PropertyIncome";
        public const string MSysObjects = "MSysObjects";
        public const string MSysQueries = "MSysQueries";
        public const string MSysRelationships = "MSysRelationships";
        public const string TypeCost = "TypeCost";
        public const string OtherCostType = "OtherCostType";
        public const string OtherInfo = "OtherInfo";
        public const string PastPayment = "PastPayment";
        public const string PropertyOffPlanDeposit = "PropertyOffPlanDeposit";
        public const string PCGTA = "PCGTA";
        public const string Portfolio = "Portfolio";
        public const string SysBinaries = "SysBinaries";
        public const string SysCurrency = "SysCurrency";
        public const string PreAddress = "PreAddress";
        public const string PropertyDetail = "PropertyDetail";
        public const string PropertyInsurance = "PropertyInsurance";
        public const string PropertyMaintenance = "PropertyMaintenance";
        public const string PropertySafetyCert = "PropertySafetyCert";
        public const string PropertyType = "PropertyType";
        public const string FinanceChargeType = "FinanceChargeType";
        public const string FinanceCharge = "FinanceCharge";
        public const string PropertyUtility = "PropertyUtility";
        public const string Purchase = "Purchase";
        public const string PurchaseFee = "PurchaseFee";
        public const string PurchaseFeeDesc = "PurchaseFeeDesc";
        public const string Rate = "Rate";
        public const string RateType = "RateType";
        public const string Renewal = "Renewal";
        public const string RenewalType = "RenewalType";
        public const string TenantRentAdHoc = "TenantRentAdHoc";
        public const string Repair = "Repair";
        public const string Room = "Room";
        public const string RoomType = "RoomType";
        public const string Selling = "Selling";
        public const string PropertyGallery = "PropertyGallery";
        public const string SellingFee = "SellingFee";
        public const string SellingFeeDesc = "SellingFeeDesc";
        public const string SysVersion = "SysVersion";
        public const string SysPortfolioContact = "SysPortfolioContact";
        public const string Tenant = "Tenant";
        public const string TenantHistory = "TenantHistory";
        public const string TenantIdentity = "TenantIdentity";
        public const string TenantInfo = "TenantInfo";
        public const string TenantRent = "TenantRent";
        public const string TenantList = "TenantList";
        public const string tmpPCHR = "tmpPCHR";
        public const string Travel = "Travel";
        public const string TravelType = "TravelType";
        public const string TypeContactTitle = "TypeContactTitle";
        public const string TypePortfolioOwner = "TypePortfolioOwner";
        public const string TypePropertyCertificate = "TypePropertyCertificate";
        public const string TypePropertyExpense = "TypePropertyExpense";
        public const string TypePropertyFurniture = "TypePropertyFurniture";
        public const string TypePropertyMaintenance = "TypePropertyMaintenance";
        public const string TypePropertyUtility = "TypePropertyUtility";
        public const string TypeTenantIdentity = "TypeTenantIdentity";
        public const string TypeTenantRentTerm = "TypeTenantRentTerm";
        public const string TypeTenantInfo = "TypeTenantInfo";
        public const string User = "User";
        public const string Valuation = "Valuation";
        public const string TypeMortgageAndLoanLend = "TypeMortgageAndLoanLend";
        public const string TypeMortgageAndLoanMortgage = "TypeMortgageAndLoanMortgage";
        public const string TypeMortgageAndLoanPayment = "TypeMortgageAndLoanPayment";
        public const string PropertyDetailPayment = "PropertyDetailPayment";
        public const string PropertyTask = "PropertyTask";
        public const string TenantRentManagement = "TenantRentManagement";
        public const string TypeTenancyDeposit = "TypeTenancyDeposit";
        /// <summary>
        /// The value repeats the identifier letter for letter, so any reference must use this exact
        /// spelling to reach the table.
        /// </summary>
        public const string SysPortfiolioType = "SysPortfiolioType";
    }
}

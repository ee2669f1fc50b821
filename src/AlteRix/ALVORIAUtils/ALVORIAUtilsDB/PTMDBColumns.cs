/*
 * Gives the rest of the program one place to get the exact text of the field names it works with.
 * Each name is a string constant whose name is a group prefix, a double or single underscore, then
 * the field, such as Address__City holding "City". The class has no logic and no run-time state,
 * so no call order applies. C# copies a const value into every assembly that uses it at compile
 * time, so a changed value reaches other assemblies only once they are rebuilt. Many values repeat
 * under different prefixes, so a value alone does not tell which group it came from.
 */
namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDB
{
    /// <summary>
    /// Summary description for Columns.
    /// </summary>
    public abstract class PTMDBColumns
    {
        /// <summary>
        /// The class is abstract and declares no constructor, so it gets a protected parameterless
        /// one: it cannot be created with new, though a class may derive from it and reach these
        /// constants through its own name. Constants are implicitly static, so an instance would
        /// add nothing. Declaration order has no effect on any value. The Address group begins here
        /// and continues at Address__County further down, so look in both places before adding an
        /// Address field.
        /// </summary>
        public const string  Address__AddressId = "AddressId";
        public const string  Address__City = "City";
        public const string  Address__Country = "Country";
        /// <summary>
        /// The SysCurrency values start with "sc" and the SysPortfolioContact values with "spc",
        /// while the constant names spell out the whole prefix. At run time only the string on the
        /// right exists, so renaming a constant changes nothing a lookup sees, but editing a string
        /// does.
        /// </summary>
        public const string  SysCurrency__scCurrencyName = "scCurrencyName";
        public const string  SysCurrency__scCurrencyCode = "scCurrencyCode";
        public const string  SysCurrency__scId = "scId";
        /// <summary>
        /// The SysPortfolioContact group is split: spcId is here, while spcContactId and
        /// spcPortfolioId sit below the PropertyIncome block. Search by the prefix to find all
        /// three before changing the group.
        /// </summary>
        public const string  SysPortfolioContact__spcId = "spcId";
        public const string  TypePropertyIncome__TypePropertyIncomeId = "TypePropertyIncomeId";
        public const string  TypePropertyIncome__TypePropertyIncomeName = "TypePropertyIncomeName";
        /// <summary>
        /// Every PropertyIncome value repeats the group name inside the string, so these values
        /// cannot equal a value from groups such as Contact or Insurance, which use short words.
        /// Keep each string exactly as written, PropertyIncomeAmmount included. Code that matches
        /// on these names compares this text, not the constant name.
        /// </summary>
        public const string  PropertyIncome__PropertyIncomeId = "PropertyIncomeId";
        public const string  PropertyIncome__PropertyIncomeTypeId = "PropertyIncomeTypeId";
        public const string  PropertyIncome__PropertyIncomeContactId = "PropertyIncomeContactId";
        public const string  PropertyIncome__PropertyIncomeDateStart = "PropertyIncomeDateStart";
        public const string  PropertyIncome__PropertyIncomePropertyId = "PropertyIncomePropertyId";
        public const string  PropertyIncome__PropertyIncomeDateEnd = "PropertyIncomeDateEnd";
        public const string  PropertyIncome__PropertyIncomeAmmount = "PropertyIncomeAmmount";
        public const string  PropertyIncome__PropertyIncomeNotes = "PropertyIncomeNotes";
        public const string  SysPortfolioContact__spcContactId = "spcContactId";
        public const string  SysPortfolioContact__spcPortfolioId = "spcPortfolioId";
        /// <summary>
        /// These four continue the Address group from the top of the class. "PostCode" here and
        /// "Postcode" in Portfolio__Postcode differ only in letter case. They are two distinct
        /// strings and must not be swapped for each other wherever a comparison is case-sensitive.
        /// </summary>
        public const string  Address__County= "County";
        public const string  Address__Line1= "Line1";
        public const string  Address__Line2= "Line2";
        public const string  Address__PostCode= "PostCode";
        /// <summary>
        /// The CGT and IncomeTax groups hold the same five values: "IncomeTaxId", "TaxYear",
        /// "endR", "startR" and "vPercent". As a result, CGT__TaxYear == IncomeTax__TaxYear
        /// evaluates to true, and code written against one prefix reads the same names when given
        /// the other. Editing one group's string without the matching one in the other group ends
        /// that match.
        /// </summary>
        public const string  CGT__IncomeTaxId= "IncomeTaxId";
        public const string  CGT__TaxYear= "TaxYear";
        public const string  CGT__endR= "endR";
        public const string  CGT__startR= "startR";
        public const string  CGT__vPercent= "vPercent";
        /// <summary>
        /// Contact__AddressId holds "AddressId", the same text as Address__AddressId and
        /// PropertyDetail__AddressId. Any collection of names built from these groups therefore
        /// holds that string more than once. For example, calling Dictionary&lt;string, T&gt;.Add
        /// with Address__AddressId and then Contact__AddressId throws ArgumentException on the
        /// second call, because the keys are equal.
        /// </summary>
        public const string  Contact__AddressId= "AddressId";
        public const string  Contact__ContactFax= "ContactFax";
        public const string  Contact__ContactId= "ContactId";
        public const string  Contact__ContactName= "ContactName";
        public const string  Contact__ContactTitleTypeId= "ContactTitleTypeId";
        public const string  Contact__ContactWebSite= "ContactWebSite";
        /// <summary>
        /// "Email" is also the value of Portfolio__Email, Tenant__Email and User__Email. The Tenant
        /// group likewise reuses "FName", "LName", "Initials", "Mobile", "Occupation" and "Notes"
        /// from this group, so a name set mixing Contact and Tenant fields repeats all of these.
        /// </summary>
        public const string  Contact__Email= "Email";
        public const string  Contact__FName= "FName";
        public const string  Contact__Initials= "Initials";
        public const string  Contact__LName= "LName";
        public const string  Contact__Mobile= "Mobile";
        public const string  Contact__Title= "Title";
        public const string  Contact__Notes= "Notes";
        public const string  Contact__Occupation= "Occupation";
        public const string  Contact__Tel= "Tel";
        public const string  Contact__PortfolioVisibility= "PortfolioVisibility";
        public const string  Country__CountryId= "CountryId";
        public const string  Country__CountryName= "CountryName";
        /// <summary>
        /// These repeat the CGT values above one for one. Add or change a field in both groups
        /// together if the two are meant to stay aligned.
        /// </summary>
        public const string  IncomeTax__IncomeTaxId= "IncomeTaxId";
        public const string  IncomeTax__TaxYear= "TaxYear";
        public const string  IncomeTax__endR= "endR";
        public const string  IncomeTax__startR= "startR";
        public const string  IncomeTax__vPercent= "vPercent";
        /// <summary>
        /// "Description" is the value here and in many later groups, among them Insurance,
        /// LegalNProf, MeterReading, Portfolio, PropertyDetail, PropertyType, Rate, RateType,
        /// RoomType, TravelType and tmpPCHR. A search for the string finds all of them, so search
        /// by constant name to reach one group.
        /// </summary>
        public const string  InsuranceType__Description= "Description";
        public const string  InsuranceType__InsuranceTypeId= "InsuranceTypeId";
        /// <summary>
        /// Insurance__InsuranceTypeId carries the same text as InsuranceType__InsuranceTypeId, and
        /// Insurance__ContactId the same as Contact__ContactId. The matching strings are what tie
        /// these groups together by name. Keep the two sides of each pair identical when renaming.
        /// </summary>
        public const string  Insurance__Annual= "Annual";
        public const string  Insurance__ContactId= "ContactId";
        public const string  Insurance__Description= "Description";
        public const string  Insurance__Excess= "Excess";
        public const string  Insurance__ExpiryDate= "ExpiryDate";
        public const string  Insurance__InsValue= "InsValue";
        public const string  Insurance__InsuranceId= "InsuranceId";
        public const string  Insurance__InsuranceTypeId= "InsuranceTypeId";
        public const string  Insurance__Notes= "Notes";
        public const string  Insurance__PolicyNumber= "PolicyNumber";
        public const string  Insurance__Premium= "Premium";
        public const string  Insurance__PropertyId= "PropertyId";
        public const string  Insurance__StartDate= "StartDate";
        /// <summary>
        /// The group prefix InterestRate also reappears as the value of its own field
        /// InterestRate__InterestRate. A search for "InterestRate" therefore finds the group's
        /// constant names and that field's value together.
        /// </summary>
        public const string  InterestRate__InterestRateId= "InterestRateId";
        public const string  InterestRate__MortgageAndLoanId= "MortgageAndLoanId";
        public const string  InterestRate__PaymentDate= "PaymentDate";
        public const string  InterestRate__InterestPaid= "InterestPaid";
        public const string  InterestRate__CapitalPaid= "CapitalPaid";
        public const string  InterestRate__ExcessPaid= "ExcessPaid";
        public const string  InterestRate__InterestRate= "InterestRate";
        /// <summary>
        /// "Cost" and "DatePaid" recur in other groups: "Cost" in SellingFee, Travel, Valuation and
        /// tmpPCHR, and "DatePaid" in PurchaseFee, Travel and TenantRent. Only the prefix in the
        /// constant name tells them apart.
        /// </summary>
        public const string  LegalNProf__Cost= "Cost";
        public const string  LegalNProf__DatePaid= "DatePaid";
        public const string  LegalNProf__Description= "Description";
        public const string  LegalNProf__InitialCost= "InitialCost";
        public const string  LegalNProf__LegalNProfId= "LegalNProfId";
        public const string  LegalNProf__Notes= "Notes";
        public const string  LegalNProf__PropertyId= "PropertyId";
        /// <summary>
        /// These two values are plain short words. Searching the code for the string "Id" or "Data"
        /// turns up many unrelated places, so search by constant name instead.
        /// </summary>
        public const string  MSysAccessObjects__Data= "Data";
        public const string  MSysAccessObjects__Id= "Id";
        /// <summary>
        /// "TenantId" is shared with PreAddress, TenantHistory, TenantRent and Tenant. "PropertyId"
        /// is shared with many groups, including PropertyDetail, Insurance and Room.
        /// </summary>
        public const string  MeterReading__Description= "Description";
        public const string  MeterReading__EndReading= "EndReading";
        public const string  MeterReading__MeterReadingId= "MeterReadingId";
        public const string  MeterReading__PropertyId= "PropertyId";
        public const string  MeterReading__StartReading= "StartReading";
        public const string  MeterReading__TenantId= "TenantId";
        /// <summary>
        /// Values in this group start with "MAL" rather than the group name. MALPaymentMortgageId
        /// holds the "MortgageId" text that MortgageAndLoan__MortgageId uses as its whole value.
        /// </summary>
        public const string  MortgageAndLoanPayment__MALPaymentDate= "MALPaymentDate";
        public const string  MortgageAndLoanPayment__MALPaymentId= "MALPaymentId";
        public const string  MortgageAndLoanPayment__MALPaymentInterest= "MALPaymentInterest";
        public const string  MortgageAndLoanPayment__MALPaymentMortgageId= "MALPaymentMortgageId";
        public const string  MortgageAndLoanPayment__MALMultiDelete= "MALMultiDelete";
        public const string  MortgageAndLoanPayment__MALPaymentRepayment= "MALPaymentRepayment";
        public const string  MortgageAndLoanPayment__MALPaymentTotal= "MALPaymentTotal";
        /// <summary>
        /// "Amount" is shared with PurchaseFee__Amount and Rate__Amount, and "StartDate" and
        /// "EndDate" with Insurance or TenantHistory. MortgageAndLoan__Deposit and Tenant__Deposit
        /// both hold "Deposit", which differs only in case from TenantHistory__deposit.
        /// </summary>
        public const string  MortgageAndLoan__Amount= "Amount";
        public const string  MortgageAndLoan__Closed= "Closed";
        public const string  MortgageAndLoan__ClosedType= "ClosedType";
        public const string  MortgageAndLoan__EarlyRedemption= "EarlyRedemption";
        public const string  MortgageAndLoan__EarlyRedemptionDate= "EarlyRedemptionDate";
        public const string  MortgageAndLoan__EarlyRedemptionNotes= "EarlyRedemptionNotes";
        /// <summary>
        /// "EarlyWarning" and "EarlyWarningWeeks" are also the values of the PropertyDetail fields
        /// with those names. PropertyDetail also has EarlyWarningHidden, which this group lacks, so
        /// name sets built from the two groups do not line up field for field.
        /// </summary>
        public const string  MortgageAndLoan__EarlyWarning= "EarlyWarning";
        public const string  MortgageAndLoan__EarlyWarningWeeks= "EarlyWarningWeeks";
        public const string  MortgageAndLoan__ContactId= "ContactId";
        public const string  MortgageAndLoan__EndDate= "EndDate";
        public const string  MortgageAndLoan__IsLoan= "IsLoan";
        public const string  MortgageAndLoan__OffsetInterestAgainstRentalIncome= "OffsetInterestAgainstRentalIncome";
        public const string  MortgageAndLoan__MortgageId= "MortgageId";
        public const string  MortgageAndLoan__MortgageType= "MortgageType";
        public const string  MortgageAndLoan__Notes= "Notes";
        public const string  MortgageAndLoan__PropertyId= "PropertyId";
        public const string  MortgageAndLoan__Reference= "Reference";
        public const string  MortgageAndLoan__Deposit= "Deposit";
        public const string  MortgageAndLoan__RepaymentType= "RepaymentType";
        public const string  MortgageAndLoan__StartDate= "StartDate";
        public const string  MortgageAndLoan__Term= "Term";
        /// <summary>
        /// These three hold the same strings as the Id constants of the TypeMortgageAndLoanLend,
        /// TypeMortgageAndLoanMortgage and TypeMortgageAndLoanPayment groups. The long group names
        /// shorten to "TypeML" inside the values.
        /// </summary>
        public const string  MortgageAndLoan__TypeMLLendId= "TypeMLLendId";
        public const string  MortgageAndLoan__TypeMLMortId= "TypeMLMortId";
        public const string  MortgageAndLoan__TypeMLPaymentId= "TypeMLPaymentId";
        /// <summary>
        /// "Address", "City" and "County" here are plain field values. "Address" is a value in this
        /// group and a prefix elsewhere. "City" and "County" equal the Address group's values, and
        /// "Tel" equals Contact__Tel and PreAddress__Tel.
        /// </summary>
        public const string  Portfolio__ReportLine1= "ReportLine1";
        public const string  Portfolio__PrintReportHeader= "PrintReportHeader";
        public const string  Portfolio__ReportLine2= "ReportLine2";
        public const string  Portfolio__ReportLine3= "ReportLine3";
        public const string  Portfolio__Address= "Address";
        public const string  Portfolio__PortfolioReportLogo= "PortfolioReportLogo";
        public const string  Portfolio__City= "City";
        public const string  Portfolio__County= "County";
        public const string  Portfolio__DefaultP= "DefaultP";
        /// <summary>
        /// The value "PortfiolioTypeId" does not equal SysPortfiolioType__SysPortfiolioTypeId's
        /// "SysPortfiolioTypeId". Keep both spellings exactly as written, since any match compares
        /// the full string.
        /// </summary>
        public const string  Portfolio__PortfiolioTypeId= "PortfiolioTypeId";
        public const string  Portfolio__Description= "Description";
        public const string  Portfolio__Email= "Email";
        public const string  Portfolio__IsEarlyWarningActive= "IsEarlyWarningActive";
        public const string  Portfolio__Mob= "Mob";
        public const string  Portfolio__Name= "Name";
        public const string  Portfolio__OwnerId= "OwnerId";
        public const string  Portfolio__PortfolioId= "PortfolioId";
        public const string  Portfolio__PortfolioCurrency= "PortfolioCurrency";
        public const string  Portfolio__PortfolioPassword= "PortfolioPassword";
        public const string  Portfolio__Postcode= "Postcode";
        public const string  Portfolio__Tel= "Tel";
        public const string  Portfolio__Town= "Town";
        /// <summary>
        /// PreAddress reuses the Address values "City", "Country", "County", "Line1", "Line2" and
        /// "PostCode", plus "Tel". A mapping keyed only by value cannot hold both groups' fields
        /// side by side.
        /// </summary>
        public const string  PreAddress__City= "City";
        public const string  PreAddress__Contact= "Contact";
        public const string  PreAddress__Country= "Country";
        public const string  PreAddress__County= "County";
        public const string  PreAddress__DateLeft= "DateLeft";
        public const string  PreAddress__Line1= "Line1";
        public const string  PreAddress__Line2= "Line2";
        public const string  PreAddress__PostCode= "PostCode";
        public const string  PreAddress__PreAddressId= "PreAddressId";
        public const string  PreAddress__Rented= "Rented";
        public const string  PreAddress__Tel= "Tel";
        public const string  PreAddress__TenantId= "TenantId";
        public const string  PreAddress__Verified= "Verified";
        /// <summary>
        /// The values start with "PDP"; PDPAmmount is spelled as shown and must stay that way to
        /// match.
        /// </summary>
        public const string  PropertyDetailPayment__PDPAmmount= "PDPAmmount";
        public const string  PropertyDetailPayment__PDPDate= "PDPDate";
        public const string  PropertyDetailPayment__PDPId= "PDPId";
        public const string  PropertyDetailPayment__PDPPropertyId= "PDPPropertyId";
        /// <summary>
        /// "Archive" is shared with Tenant__Archive, and "PropertyName" with TenantHistory and
        /// TenantRent. "fireAlarms" and "houseAlarms" start with a lower-case letter, unlike their
        /// neighbours. Copy that case exactly when writing these names out.
        /// </summary>
        public const string  PropertyDetail__AddressId= "AddressId";
        public const string  PropertyDetail__AdvertisementDesc= "AdvertisementDesc";
        public const string  PropertyDetail__AdvertisementHead= "AdvertisementHead";
        public const string  PropertyDetail__Archive= "Archive";
        public const string  PropertyDetail__ConstructionDate= "ConstructionDate";
        public const string  PropertyDetail__Description= "Description";
        public const string  PropertyDetail__EarlyWarning= "EarlyWarning";
        public const string  PropertyDetail__EarlyWarningHidden= "EarlyWarningHidden";
        public const string  PropertyDetail__EarlyWarningWeeks= "EarlyWarningWeeks";
        public const string  PropertyDetail__FreeHold= "FreeHold";
        public const string  PropertyDetail__Garage= "Garage";
        public const string  PropertyDetail__GroundRent= "GroundRent";
        public const string  PropertyDetail__GroundRentContactId= "GroundRentContactId";
        public const string  PropertyDetail__NoBedrooms= "NoBedrooms";
        public const string  PropertyDetail__NoMonths= "NoMonths";
        public const string  PropertyDetail__NumberOfPlaces= "NumberOfPlaces";
        public const string  PropertyDetail__OwnHome= "OwnHome";
        /// <summary>
        /// "PortfolioId" is also the value of Portfolio__PortfolioId, Tenant__PortfolioId and
        /// TenantRentManagement__PortfolioId, so all four constants are interchangeable as strings.
        /// </summary>
        public const string  PropertyDetail__PortfolioId= "PortfolioId";
        public const string  PropertyDetail__PropertyId= "PropertyId";
        public const string  PropertyDetail__PropertyImage= "PropertyImage";
        public const string  PropertyDetail__PropertyName= "PropertyName";
        public const string  PropertyDetail__TenPercentWearAndTear= "TenPercentWearAndTear";
        public const string  PropertyDetail__TypePropertyFurnitureId= "TypePropertyFurnitureId";
        public const string  PropertyDetail__TypePropertyId= "TypePropertyId";
        public const string  PropertyDetail__fireAlarms= "fireAlarms";
        public const string  PropertyDetail__houseAlarms= "houseAlarms";
        /// <summary>
        /// Values start with "PExpense" rather than the group name. Like PropertyIncome's values,
        /// they do not collide with other groups.
        /// </summary>
        public const string  PropertyExpense__PExpenseAnnual= "PExpenseAnnual";
        public const string  PropertyExpense__PExpenseContactId= "PExpenseContactId";
        public const string  PropertyExpense__PExpenseCost= "PExpenseCost";
        public const string  PropertyExpense__PExpenseDescription= "PExpenseDescription";
        public const string  PropertyExpense__PExpenseEndDate= "PExpenseEndDate";
        public const string  PropertyExpense__PExpenseId= "PExpenseId";
        public const string  PropertyExpense__PExpenseIsForTenant= "PExpenseIsForTenant";
        public const string  PropertyExpense__PExpenseNotes= "PExpenseNotes";
        public const string  PropertyExpense__PExpensePropertyId= "PExpensePropertyId";
        public const string  PropertyExpense__PExpenseReference= "PExpenseReference";
        public const string  PropertyExpense__PExpenseStartDate= "PExpenseStartDate";
        public const string  PropertyExpense__PExpenseTypeId= "PExpenseTypeId";
        /// <summary>
        /// PropertyInsurance ("PIns"), PropertySafetyCert ("PCS") and PropertyUtility ("PUtil")
        /// follow one pattern. Each has a contact, a reference, a print flag and a field ending in
        /// "PropertyDetailId" instead of the "PropertyId" most groups use. The first two also share
        /// the EarlyWarning, EarlyWarningHidden and EarlyWarningWeeks triple.
        /// </summary>
        public const string  PropertyInsurance__PInsContactId= "PInsContactId";
        public const string  PropertyInsurance__PInsEarlyWarning= "PInsEarlyWarning";
        public const string  PropertyInsurance__PInsEarlyWarningHidden= "PInsEarlyWarningHidden";
        public const string  PropertyInsurance__PInsEarlyWarningWeeks= "PInsEarlyWarningWeeks";
        public const string  PropertyInsurance__PInsExpireDate= "PInsExpireDate";
        public const string  PropertyInsurance__PInsId= "PInsId";
        public const string  PropertyInsurance__PInsInsuranceTypeId= "PInsInsuranceTypeId";
        public const string  PropertyInsurance__PInsInsuredAmmount= "PInsInsuredAmmount";
        public const string  PropertyInsurance__PInsPrint= "PInsPrint";
        public const string  PropertyInsurance__PInsPropertyDetailId= "PInsPropertyDetailId";
        public const string  PropertyInsurance__PInsReference= "PInsReference";
        public const string  PropertyMaintenance__PropMaintenanceContactId= "PropMaintenanceContactId";
        public const string  PropertyMaintenance__PropMaintenanceCost= "PropMaintenanceCost";
        public const string  PropertyMaintenance__PropMaintenanceDatePaid= "PropMaintenanceDatePaid";
        public const string  PropertyMaintenance__PropMaintenanceDescription= "PropMaintenanceDescription";
        public const string  PropertyMaintenance__PropMaintenanceId= "PropMaintenanceId";
        public const string  PropertyMaintenance__PropMaintenanceIsInternal= "PropMaintenanceIsInternal";
        public const string  PropertyMaintenance__PropMaintenanceNotes= "PropMaintenanceNotes";
        public const string  PropertyMaintenance__PropMaintenancePropertyId= "PropMaintenancePropertyId";
        public const string  PropertyMaintenance__PropMaintenanceTypeCostId= "PropMaintenanceTypeCostId";
        public const string  PropertyMaintenance__PropMaintenanceTypeId= "PropMaintenanceTypeId";
        /// <summary>
        /// The "PCS" lead is the only short form for this group's values. Search for it, not for
        /// "PropertySafetyCert", to find these strings elsewhere.
        /// </summary>
        public const string  PropertySafetyCert__PCSCertTypeId= "PCSCertTypeId";
        public const string  PropertySafetyCert__PCSContactId= "PCSContactId";
        public const string  PropertySafetyCert__PCSEarlyWarning= "PCSEarlyWarning";
        public const string  PropertySafetyCert__PCSEarlyWarningHidden= "PCSEarlyWarningHidden";
        public const string  PropertySafetyCert__PCSEarlyWarningWeeks= "PCSEarlyWarningWeeks";
        public const string  PropertySafetyCert__PCSExpireDate= "PCSExpireDate";
        public const string  PropertySafetyCert__PCSId= "PCSId";
        public const string  PropertySafetyCert__PCSPrint= "PCSPrint";
        public const string  PropertySafetyCert__PCSPropertyDetailId= "PCSPropertyDetailId";
        public const string  PropertySafetyCert__PCSReference= "PCSReference";
        public const string  PropertyType__Description= "Description";
        public const string  PropertyType__PropertyTypeId= "PropertyTypeId";
        public const string  PropertyUtility__PUtilContactId= "PUtilContactId";
        public const string  PropertyUtility__PUtilId= "PUtilId";
        public const string  PropertyUtility__PUtilPrint= "PUtilPrint";
        public const string  PropertyUtility__PUtilPropertyDetailId= "PUtilPropertyDetailId";
        public const string  PropertyUtility__PUtilReference= "PUtilReference";
        public const string  PropertyUtility__PUtilUtilityTypeId= "PUtilUtilityTypeId";
        /// <summary>
        /// PurchaseFeeDesc__PurchaseDescId and PurchaseFee__PurchaseDescId hold the same string, as
        /// do PurchaseFee__PurchaseId and Purchase__PurchaseId below.
        /// </summary>
        public const string  PurchaseFeeDesc__Description= "Description";
        public const string  PurchaseFeeDesc__PurchaseDescId= "PurchaseDescId";
        public const string  PurchaseFee__Amount= "Amount";
        public const string  PurchaseFee__Notes= "Notes";
        public const string  PurchaseFee__PropertyId= "PropertyId";
        /// <summary>
        /// The constant name says PurchaseDatePaid, but the value is "DatePaid". So
        /// PurchaseFee__PurchaseDatePaid == LegalNProf__DatePaid is true, and any code matching
        /// this field must look for "DatePaid".
        /// </summary>
        public const string  PurchaseFee__PurchaseDatePaid= "DatePaid";
        public const string  PurchaseFee__PurchaseDescId= "PurchaseDescId";
        public const string  PurchaseFee__PurchaseId= "PurchaseId";
        public const string  Purchase__Notes= "Notes";
        public const string  Purchase__PropertyId= "PropertyId";
        public const string  Purchase__PurchaseDate= "PurchaseDate";
        public const string  Purchase__PurchaseId= "PurchaseId";
        public const string  Purchase__PurchasePrice= "PurchasePrice";
        public const string  Purchase__SolicitorId= "SolicitorId";
        /// <summary>
        /// These three values start in lower case, unlike the rest of the Purchase group.
        /// </summary>
        public const string Purchase__multipleOwners = "multipleOwners";
        public const string Purchase__numOwners = "numOwners";
        public const string  Purchase__reprice = "reprice";
        /// <summary>
        /// RateType__RateTypeId and Rate__RateTypeId share "RateTypeId". Rate uses "DateStart" and
        /// "DateEnd" word order, while MortgageAndLoan and TenantHistory use "StartDate" and
        /// "EndDate". The two forms are different strings.
        /// </summary>
        public const string  RateType__Description= "Description";
        public const string  RateType__RateTypeId= "RateTypeId";
        public const string  Rate__Amount= "Amount";
        public const string  Rate__Annual= "Annual";
        public const string  Rate__ContactId= "ContactId";
        public const string  Rate__DateEnd= "DateEnd";
        public const string  Rate__DateStart= "DateStart";
        public const string  Rate__Description= "Description";
        public const string  Rate__Notes= "Notes";
        public const string  Rate__PaidByTenant= "PaidByTenant";
        public const string  Rate__PropertyId= "PropertyId";
        public const string  Rate__RateId= "RateId";
        public const string  Rate__RateTypeId= "RateTypeId";
        public const string  Rate__Reference= "Reference";
        /// <summary>
        /// ReportTemp values start with "rep" and ReportTemplate values with "repT". The two group
        /// names differ only by a suffix, so check which prefix is meant before using one.
        /// </summary>
        public const string  ReportTemp__repCostDate= "repCostDate";
        public const string  ReportTemp__repCostName= "repCostName";
        public const string  ReportTemp__repCostSrcTable= "repCostSrcTable";
        public const string  ReportTemp__repCostSum= "repCostSum";
        public const string  ReportTemp__repCostType= "repCostType";
        public const string  ReportTemp__repCostYear= "repCostYear";
        public const string  ReportTemp__repId= "repId";
        public const string  ReportTemplate__repTTerms01="repTTerms01";
        public const string  ReportTemplate__repTTerms02="repTTerms02";
        /// <summary>
        /// RoomType__RoomTypeId and Room__RoomTypeId share "RoomTypeId". The Room group's "Notes"
        /// is one of many groups using that exact value.
        /// </summary>
        public const string  RoomType__Description= "Description";
        public const string  RoomType__RoomTypeId= "RoomTypeId";
        public const string  Room__Height= "Height";
        public const string  Room__Length= "Length";
        public const string  Room__Notes= "Notes";
        public const string  Room__PropertyId= "PropertyId";
        public const string  Room__RoomIsHabitable= "RoomIsHabitable";
        public const string  Room__RoomId= "RoomId";
        public const string  Room__RoomName= "RoomName";
        public const string  Room__RoomTypeId= "RoomTypeId";
        public const string  Room__Width= "Width";
        /// <summary>
        /// SellingFeeDesc__SellingFeeDescId and SellingFee__SellingFeeDescId share their string,
        /// following the same pattern as the PurchaseFeeDesc pair.
        /// </summary>
        public const string  SellingFeeDesc__Description= "Description";
        public const string  SellingFeeDesc__SellingFeeDescId= "SellingFeeDescId";
        public const string  SellingFee__Cost= "Cost";
        public const string  SellingFee__Notes= "Notes";
        public const string  SellingFee__PropertyId= "PropertyId";
        public const string  SellingFee__SellingFeeDescId= "SellingFeeDescId";
        public const string  SellingFee__SellingFeeId= "SellingFeeId";
        /// <summary>
        /// The Selling group is split by the PropertyGallery block. Its PropertyId, SellingDetailId
        /// and SellingPrice fields come after that block.
        /// </summary>
        public const string  Selling__ContactId= "ContactId";
        public const string  Selling__DateSold= "DateSold";
        public const string  Selling__Notes= "Notes";

        /// <summary>
        /// Every PropertyGallery value carries the full group name, so none of them equals a value
        /// in another group.
        /// </summary>
        public const string PropertyGallery__PropertyGalleryId = "PropertyGalleryId";
        public const string PropertyGallery__PropertyGalleryPropertyId = "PropertyGalleryPropertyId";
        public const string PropertyGallery__PropertyGalleryName = "PropertyGalleryName";
        public const string PropertyGallery__PropertyGalleryDesc = "PropertyGalleryDesc";

        public const string  Selling__PropertyId= "PropertyId";
        public const string  Selling__SellingDetailId= "SellingDetailId";
        public const string  Selling__SellingPrice= "SellingPrice";
        /// <summary>
        /// The SysVersion values all start with "Version" and are unique in this class.
        /// </summary>
        public const string  SysVersion__VersionBackupComment= "VersionBackupComment";
        public const string  SysVersion__VersionBackupDate= "VersionBackupDate";
        public const string  SysVersion__VersionDate= "VersionDate";
        public const string  SysVersion__VersionId= "VersionId";
        public const string  SysVersion__VersionNumber ="VersionNumber";
        public const string  SysVersion__VersionPackageType ="VersionPackageType";
        public const string  SysVersion__VersionSettings ="VersionSettings";
        /// <summary>
        /// The TenantHistory group is split: this block runs to inventoryLink, and the deposit
        /// fields continue near the end, from DepositTTDId to DepositReturnedDate. "deposit" here
        /// is lower case, while Tenant__Deposit and MortgageAndLoan__Deposit hold "Deposit".
        /// "tenancylink" and "inventoryLink" also differ in the case of "link".
        /// </summary>
        public const string  TenantHistory__EndDate= "EndDate";
        public const string  TenantHistory__TenantHistoryRoomId= "TenantHistoryRoomId";
        public const string  TenantHistory__PropertyId= "PropertyId";
        public const string  TenantHistory__PropertyName= "PropertyName";
        public const string  TenantHistory__Rent= "Rent";
        public const string  TenantHistory__StartDate= "StartDate";
        public const string  TenantHistory__TenantHistoryId= "TenantHistoryId";
        public const string  TenantHistory__TenantId= "TenantId";
        public const string  TenantHistory__TenantPaymentTermId= "TenantPaymentTermId";
        public const string  TenantHistory__deposit = "deposit";
        public const string  TenantHistory__tenancylink = "tenancylink";
        public const string  TenantHistory__inventoryLink = "inventoryLink";
        /// <summary>
        /// TenantIdentity and TenantInfo values repeat their group names and end in TenantId, Id,
        /// TypeId, plus a note or reference. Their TypeId values differ from the Id values of
        /// TypeTenantIdentity and TypeTenantInfo.
        /// </summary>
        public const string  TenantIdentity__TenantIdentityId= "TenantIdentityId";
        public const string  TenantIdentity__TenantIdentityNote= "TenantIdentityNote";
        public const string  TenantIdentity__TenantIdentityReference= "TenantIdentityReference";
        public const string  TenantIdentity__TenantIdentityTenantId= "TenantIdentityTenantId";
        public const string  TenantIdentity__TenantIdentityTypeId= "TenantIdentityTypeId";
        public const string  TenantInfo__TenantInfoId= "TenantInfoId";
        public const string  TenantInfo__TenantInfoNotes= "TenantInfoNotes";
        public const string  TenantInfo__TenantInfoTenantId= "TenantInfoTenantId";
        public const string  TenantInfo__TenantInfoTypeId= "TenantInfoTypeId";
        /// <summary>
        /// TenantRent is interleaved with the three TenantRentAdHoc constants.
        /// TenantRent__TenantRentAdHoc holds "TenantRentAdHoc", which is also the start of each
        /// TenantRentAdHoc value. A search on that text finds both groups.
        /// </summary>
        public const string  TenantRent__AmountOwed= "AmountOwed";
        public const string  TenantRent__AmountPaid= "AmountPaid";
        public const string  TenantRent__BadDebt= "BadDebt";
        public const string  TenantRent__DateOwed= "DateOwed";
        public const string  TenantRent__DateOwedEnd= "DateOwedEnd";
        public const string  TenantRent__DatePaid= "DatePaid";
        public const string  TenantRent__Notes= "Notes";
        public const string  TenantRentAdHoc__TenantRentAdHocId= "TenantRentAdHocId";
        public const string  TenantRentAdHoc__TenantRentAdHocRentIdMaster= "TenantRentAdHocRentIdMaster";
        public const string  TenantRentAdHoc__TenantRentAdHocRentIdDetail= "TenantRentAdHocRentIdDetail";
        public const string  TenantRent__TenantRentAdHoc = "TenantRentAdHoc";
        public const string  TenantRent__PropertyId= "PropertyId";
        public const string  TenantRent__PropertyName= "PropertyName";
        public const string  TenantRent__TenancyId= "TenancyId";
        public const string  TenantRent__TenantId= "TenantId";
        public const string  TenantRent__TenantRentId= "TenantRentId";
        /// <summary>
        /// "EAddressId", "EmploymentAddressId" and "RefAddressId" are separate strings from the
        /// plain "AddressId" that Address, Contact and PropertyDetail share. "persTel" starts in
        /// lower case, unlike the other Tel fields here.
        /// </summary>
        public const string  Tenant__Archive= "Archive";
        public const string  Tenant__Deposit= "Deposit";
        public const string  Tenant__EAddressId= "EAddressId";
        public const string  Tenant__EName= "EName";
        public const string  Tenant__ETel= "ETel";
        public const string  Tenant__Email= "Email";
        public const string  Tenant__EmploymentAddressId= "EmploymentAddressId";
        public const string  Tenant__FName= "FName";
        public const string  Tenant__Initials= "Initials";
        public const string  Tenant__LName= "LName";
        public const string  Tenant__Mobile= "Mobile";
        public const string  Tenant__Notes= "Notes";
        public const string  Tenant__OccTel= "OccTel";
        public const string  Tenant__Occupation= "Occupation";
        public const string  Tenant__PortfolioId= "PortfolioId";
        public const string  Tenant__RefAddressId= "RefAddressId";
        public const string  Tenant__RefName= "RefName";
        public const string  Tenant__RefTel= "RefTel";
        public const string  Tenant__Refundable= "Refundable";
        public const string  Tenant__TenPropertyId= "TenPropertyId";
        public const string  Tenant__TenantId= "TenantId";
        public const string  Tenant__TenantTitleTypeId= "TenantTitleTypeId";
        public const string  Tenant__persTel= "persTel";
        public const string Tenant__ApplicationFormLink= "ApplicationFormLink";
        /// <summary>
        /// TravelType__TravelTypeId and Travel__TravelTypeId share "TravelTypeId". Travel is the
        /// only group with a "MonthlyCost" field.
        /// </summary>
        public const string  TravelType__Description= "Description";
        public const string  TravelType__TravelTypeId= "TravelTypeId";
        public const string  Travel__Cost= "Cost";
        public const string  Travel__DatePaid= "DatePaid";
        public const string  Travel__MonthlyCost= "MonthlyCost";
        public const string  Travel__Notes= "Notes";
        public const string  Travel__PropertyId= "PropertyId";
        public const string  Travel__TravelId= "TravelId";
        public const string  Travel__TravelTypeId= "TravelTypeId";
        /// <summary>
        /// Each Type group from here through TypeTenantRentTerm holds an Id and a Name whose values
        /// repeat the group name. The exceptions are TypeMortgageAndLoan*, which shorten to
        /// "TypeML", and TypePropertyMaintenance, which shortens to "TypePropMaintenance".
        /// </summary>
        public const string  TypeContactTitle__TypeContactTitleId= "TypeContactTitleId";
        public const string  TypeContactTitle__TypeContactTitleName= "TypeContactTitleName";
        public const string  TypeCost__TypeCostId= "TypeCostId";
        public const string  TypeCost__TypeCostName= "TypeCostName";
        public const string  TypeExpenseCost__TypeExpenseCostId= "TypeExpenseCostId";
        public const string  TypeExpenseCost__TypeExpenseCostName= "TypeExpenseCostName";
        public const string  TypeMortgageAndLoanLend__TypeMLLendId= "TypeMLLendId";
        public const string  TypeMortgageAndLoanLend__TypeMLLendName= "TypeMLLendName";
        public const string  TypeMortgageAndLoanMortgage__TypeMLMortId= "TypeMLMortId";
        public const string  TypeMortgageAndLoanMortgage__TypeMLMortName= "TypeMLMortName";
        public const string  TypeMortgageAndLoanPayment__TypeMLPaymentId= "TypeMLPaymentId";
        public const string  TypeMortgageAndLoanPayment__TypeMLPaymentName= "TypeMLPaymentName";
        public const string  TypePortfolioOwner__PortfolioOwnerId= "PortfolioOwnerId";
        public const string  TypePortfolioOwner__PortfolioOwnerName= "PortfolioOwnerName";
        public const string  TypePropertyCertificate__TypePropertyCertificateId= "TypePropertyCertificateId";
        public const string  TypePropertyCertificate__TypePropertyCertificateName= "TypePropertyCertificateName";
        public const string  TypePropertyExpense__TypePropertyExpenseId= "TypePropertyExpenseId";
        public const string  TypePropertyExpense__TypePropertyExpenseName= "TypePropertyExpenseName";
        /// <summary>
        /// TypePropertyFurniture__TypePropertyFurnitureId has the same string as
        /// PropertyDetail__TypePropertyFurnitureId.
        /// </summary>
        public const string  TypePropertyFurniture__TypePropertyFurnitureId= "TypePropertyFurnitureId";
        public const string  TypePropertyFurniture__TypePropertyFurnitureName= "TypePropertyFurnitureName";
        public const string  TypePropertyMaintenance__TypePropMaintenanceId= "TypePropMaintenanceId";
        public const string  TypePropertyMaintenance__TypePropMaintenanceName= "TypePropMaintenanceName";
        public const string  TypePropertyUtility__TypePropertyUtilityId= "TypePropertyUtilityId";
        public const string  TypePropertyUtility__TypePropertyUtilityName= "TypePropertyUtilityName";
        public const string  TypeTenantIdentity__TypeTenantIdentityId= "TypeTenantIdentityId";
        public const string  TypeTenantIdentity__TypeTenantIdentityName= "TypeTenantIdentityName";
        public const string  TypeTenantInfo__TypeTenantInfoId= "TypeTenantInfoId";
        public const string  TypeTenantInfo__TypeTenantInfoName= "TypeTenantInfoName";
        public const string  TypeTenantRentTerm__TypeTenantRentTermId= "TypeTenantRentTermId";
        public const string  TypeTenantRentTerm__TypeTenantRentTermName= "TypeTenantRentTermName";
        /// <summary>
        /// TenancyPerson values carry the group name. The group holds its own Id and references to
        /// a tenant and a tenancy by the strings ending in TenantId and TenancyId.
        /// </summary>
        public const string  TenancyPerson__TenancyPersonId= "TenancyPersonId";
        public const string  TenancyPerson__TenancyPersonTenantId= "TenancyPersonTenantId";
        public const string  TenancyPerson__TenancyPersonTenancyId= "TenancyPersonTenancyId";
        /// <summary>
        /// User__Email, User__FName and User__LName hold the same strings as the Contact and Tenant
        /// fields of those names.
        /// </summary>
        public const string  User__CodeKey= "CodeKey";
        public const string  User__Email= "Email";
        public const string  User__FName= "FName";
        public const string  User__InstallDate= "InstallDate";
        public const string  User__LName= "LName";
        public const string  User__PNo= "PNo";
        public const string  User__UserId= "UserId";
        public const string  User__UserKey= "UserKey";
        /// <summary>
        /// "Company" occurs only here; the other Valuation fields reuse shared values such as
        /// "Cost", "Notes", "ContactId" and "PropertyId".
        /// </summary>
        public const string  Valuation__Company= "Company";
        public const string  Valuation__ContactId= "ContactId";
        public const string  Valuation__Cost= "Cost";
        public const string  Valuation__DateDone= "DateDone";
        public const string  Valuation__Notes= "Notes";
        public const string  Valuation__PropertyId= "PropertyId";
        public const string  Valuation__ValuationId= "ValuationId";
        /// <summary>
        /// "propertyId" here is lower case and differs only in case from the "PropertyId" value
        /// many other groups use. Use this constant rather than a shared one for this group.
        /// </summary>
        public const string  tmpPCHR__CapitalCost= "CapitalCost";
        public const string  tmpPCHR__Cost= "Cost";
        public const string  tmpPCHR__Description= "Description";
        public const string  tmpPCHR__pDate= "pDate";
        public const string  tmpPCHR__propertyId= "propertyId";
        /// <summary>
        /// PropertyTask reuses "PropertyId" and "Notes"; "DateDue" appears nowhere else in the
        /// class.
        /// </summary>
        public const string  PropertyTask__PropertyTaskId= "PropertyTaskId";
        public const string  PropertyTask__PropertyId="PropertyId";
        public const string  PropertyTask__DateDue="DateDue";
        public const string  PropertyTask__Notes="Notes";

        /// <summary>
        /// These use a double underscore, while the two groups after them and the FinanceCharge
        /// groups use a single one. A search on "MortgageAndLoanRateHistory__" misses the
        /// rate-history constants.
        /// </summary>
        public const string TenantRentManagement__TenantRentManagementId = "TenantRentManagementId";
        public const string TenantRentManagement__PortfolioId = "PortfolioId";
        public const string TenantRentManagement__DisplayOverdueRents = "DisplayOverdueRents";
        public const string TenantRentManagement__DisplayDueRentsPeriod = "DisplayDueRentsPeriod";

        /// <summary>
        /// The values start with "MAL", like MortgageAndLoanPayment's, but their second word is
        /// "RateHistory", so the two groups do not share any string.
        /// </summary>
        public const string MortgageAndLoanRateHistory_MALRateHistoryId = "MALRateHistoryId";
        public const string MortgageAndLoanRateHistory_MALRateHistoryMortgageId = "MALRateHistoryMortgageId";
        public const string MortgageAndLoanRateHistory_MALRateHistoryDate = "MALRateHistoryDate";
        public const string MortgageAndLoanRateHistory_MALRateHistoryRate = "MALRateHistoryRate";

        /// <summary>
        /// Values start with "POPD" and are unique to this group.
        /// </summary>
        public const string PropertyOffPlanDeposit__POPDId = "POPDId";
        public const string PropertyOffPlanDeposit__POPDPropertyId = "POPDPropertyId";
        public const string PropertyOffPlanDeposit__POPDDate = "POPDDate";
        public const string PropertyOffPlanDeposit__POPDAmount = "POPDAmount";

        /// <summary>
        /// TenantHistory__DepositTTDId holds "DepositTTDId", not the "TTDId" of
        /// TypeTenancyDeposit__TTDId. The two are different strings.
        /// </summary>
        public const string TypeTenancyDeposit__TTDId = "TTDId";
        public const string TypeTenancyDeposit__TTDName = "TTDName";
        public const string  TenantHistory__DepositTTDId = "DepositTTDId";
        public const string  TenantHistory__DepositName = "DepositName";
        public const string  TenantHistory__DepositAddress = "DepositAddress";
        public const string  TenantHistory__DepositHasScheme = "DepositHasScheme";
        public const string  TenantHistory__DepositPhone = "DepositPhone";
        public const string  TenantHistory__DepositEmail = "DepositEmail";
        public const string  TenantHistory__DepositNameContract = "DepositNameContract";
        public const string  TenantHistory__DepositFee = "DepositFee";
        /// <summary>
        /// These deposit constants belong to the TenantHistory group begun further up.
        /// DurationOfCover is the one field in this block whose value does not start with
        /// "Deposit".
        /// </summary>
        public const string TenantHistory__DepositDurationMonths = "DepositDurationMonths";
        public const string  TenantHistory__DurationOfCover = "DurationOfCover";
        public const string  TenantHistory__DepositIsReturned = "DepositIsReturned";
        public const string  TenantHistory__DepositReturnedAmount = "DepositReturnedAmount";
        public const string  TenantHistory__DepositReturnedDate = "DepositReturnedDate";

        /// <summary>
        /// Every SysBinaries value starts with "SysBinaries", including those ending in PropertyId,
        /// TenantId and PortfolioId. None of them equals the plain "PropertyId", "TenantId" or
        /// "PortfolioId" used elsewhere.
        /// </summary>
        public const string SysBinaries__SysBinariesId = "SysBinariesId";
        public const string SysBinaries__SysBinariesCode = "SysBinariesCode";
        public const string SysBinaries__SysBinariesDate = "SysBinariesDate";
        public const string SysBinaries__SysBinariesTitle = "SysBinariesTitle";
        public const string SysBinaries__SysBinariesPropertyId = "SysBinariesPropertyId";
        public const string SysBinaries__SysBinariesTenantId = "SysBinariesTenantId";
        public const string SysBinaries__SysBinariesDesc = "SysBinariesDesc";
        public const string SysBinaries__SysBinariesFileName = "SysBinariesFileName";
        public const string SysBinaries__SysBinariesData = "SysBinariesData";
        public const string SysBinaries__SysBinariesIsSystem = "SysBinariesIsSystem";
        public const string SysBinaries__SysBinariesPortfolioId = "SysBinariesPortfolioId";
        public const string SysPortfiolioType__SysPortfiolioTypeId = "SysPortfiolioTypeId";
        public const string SysPortfiolioType__SysPortfiolioTypeName = "SysPortfiolioTypeName";

        /// <summary>
        /// TenancyUtility__TenancyUtilityTypeId holds "TenancyUtilityTypeId", not
        /// TypeTenancyUtility__TypeTenancyUtilityId's "TypeTenancyUtilityId".
        /// </summary>
        public const string TenancyUtility__TenancyUtilityId = "TenancyUtilityId";
        public const string TenancyUtility__TenancyUtilityTenancyId = "TenancyUtilityTenancyId";
        public const string TenancyUtility__TenancyUtilityTypeId = "TenancyUtilityTypeId";
        public const string TenancyUtility__TenancyUtilityDate = "TenancyUtilityDate";
        public const string TenancyUtility__TenancyUtilityReading = "TenancyUtilityReading";
        public const string TenancyUtility__TenancyUtilityNote = "TenancyUtilityNote";

        public const string TypeTenancyUtility__TypeTenancyUtilityId = "TypeTenancyUtilityId";
        public const string TypeTenancyUtility__TypeTenancyUtilityName = "TypeTenancyUtilityName";

        /// <summary>
        /// FinanceCharge_FinanceChargeTypeId and FinanceChargeType_FinanceChargeTypeId both hold
        /// "FinanceChargeTypeId". Equal strings keep the two groups matching by name. Both groups
        /// use a single underscore between prefix and field.
        /// </summary>
        public const string FinanceCharge_FinanceChargeId = "FinanceChargeId";
        public const string FinanceCharge_FinanceChargeTypeId = "FinanceChargeTypeId";
        public const string FinanceCharge_FinanceChargeValue = "FinanceChargeValue";
        public const string FinanceCharge_FinanceChargeDate ="FinanceChargeDate";
        public const string FinanceCharge_FinanceChargeNote = "FinanceChargeNote";
        public const string FinanceCharge_FinanceChargeMALId = "FinanceChargeMALId";

        public const string FinanceChargeType_FinanceChargeTypeId = "FinanceChargeTypeId";
        public const string FinanceChargeType_FinanceChargeTypeName = "FinanceChargeTypeName";
        
    }
}

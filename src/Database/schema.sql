-- The database of the program at the version before its first patch (3.0000); the patch
-- chain (ALVORIAPatchBase) brings it to the current version. SQLite, read through the Jet stand-in.
CREATE TABLE Address (
	AddressId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	City TEXT(255) COLLATE NOCASE,
	Country TEXT(255) COLLATE NOCASE,
	County TEXT(255) COLLATE NOCASE,
	Line1 TEXT(255) COLLATE NOCASE,
	Line2 TEXT(255) COLLATE NOCASE,
	PostCode TEXT(255) COLLATE NOCASE
);
CREATE TABLE CGT (
	IncomeTaxId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	startR CURRENCY,
	endR CURRENCY,
	vPercent NUMERIC(18,4),
	TaxYear INT
);
CREATE TABLE Contact (
	ContactId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	AddressId TEXT(16) COLLATE NOCASE,
	ContactFax TEXT(255) COLLATE NOCASE,
	ContactName TEXT(255) COLLATE NOCASE,
	ContactTitleTypeId INT,
	ContactWebSite TEXT(255) COLLATE NOCASE,
	Email TEXT(255) COLLATE NOCASE,
	FName TEXT(255) COLLATE NOCASE,
	Initials TEXT(255) COLLATE NOCASE,
	LName TEXT(255) COLLATE NOCASE,
	Mobile TEXT(255) COLLATE NOCASE,
	Title TEXT(255) COLLATE NOCASE,
	Notes MEMO COLLATE NOCASE,
	Occupation TEXT(255) COLLATE NOCASE,
	Tel TEXT(255) COLLATE NOCASE
);
CREATE TABLE Country (
	CountryId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	CountryName TEXT(255) COLLATE NOCASE
);
CREATE TABLE IncomeTax (
	IncomeTaxId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	startR CURRENCY,
	endR CURRENCY,
	vPercent NUMERIC(18,4),
	TaxYear INT
);
CREATE TABLE Insurance (
	InsuranceId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Annual YESNO,
	ContactId TEXT(16) COLLATE NOCASE,
	Description MEMO COLLATE NOCASE,
	Excess CURRENCY,
	ExpiryDate DATETIME,
	InsValue CURRENCY,
	InsuranceTypeId TEXT(16) COLLATE NOCASE,
	Notes MEMO COLLATE NOCASE,
	PolicyNumber TEXT(255) COLLATE NOCASE,
	Premium CURRENCY,
	PropertyId TEXT(16) COLLATE NOCASE,
	StartDate DATETIME
);
CREATE TABLE InsuranceType (
	InsuranceTypeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE
);
CREATE TABLE InterestRate (
	InterestRateId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	MortgageAndLoanId TEXT(16) COLLATE NOCASE,
	PaymentDate DATETIME,
	InterestPaid CURRENCY,
	CapitalPaid CURRENCY,
	ExcessPaid CURRENCY,
	InterestRate NUMERIC(18,4)
);
CREATE TABLE LegalNProf (
	LegalNProfId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Cost CURRENCY,
	DatePaid DATETIME,
	Description MEMO COLLATE NOCASE,
	InitialCost CURRENCY,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE
);
CREATE TABLE MeterReading (
	MeterReadingId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE,
	EndReading CURRENCY,
	PropertyId TEXT(16) COLLATE NOCASE,
	StartReading CURRENCY,
	TenantId TEXT(16) COLLATE NOCASE
);
CREATE TABLE MortgageAndLoan (
	MortgageId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Amount CURRENCY,
	ContactId TEXT(16) COLLATE NOCASE,
	EndDate DATETIME,
	IsLoan YESNO,
	MortgageType TEXT(255) COLLATE NOCASE,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	Reference TEXT(255) COLLATE NOCASE,
	RepaymentType TEXT(255) COLLATE NOCASE,
	StartDate DATETIME,
	Term INT,
	TypeMLLendId TEXT(16) COLLATE NOCASE,
	TypeMLMortId TEXT(16) COLLATE NOCASE,
	TypeMLPaymentId TEXT(16) COLLATE NOCASE,
	CurrentInterestRate NUMERIC(18,4)
);
CREATE TABLE MortgageAndLoanPayment (
	MALPaymentId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	MALPaymentDate DATETIME,
	MALPaymentInterest CURRENCY,
	MALPaymentMortgageId TEXT(16) COLLATE NOCASE,
	MALPaymentRepayment CURRENCY,
	MALPaymentTotal CURRENCY
);
CREATE TABLE Portfolio (
	PortfolioId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Address MEMO COLLATE NOCASE,
	PortfolioReportLogo OLEOBJECT,
	City TEXT(255) COLLATE NOCASE,
	County TEXT(255) COLLATE NOCASE,
	DefaultP YESNO,
	Description MEMO COLLATE NOCASE,
	Email TEXT(255) COLLATE NOCASE,
	IsEarlyWarningActive YESNO,
	Mob TEXT(255) COLLATE NOCASE,
	Name TEXT(255) COLLATE NOCASE,
	OwnerId TEXT(16) COLLATE NOCASE,
	PortfolioPassword TEXT(255) COLLATE NOCASE,
	Postcode TEXT(255) COLLATE NOCASE,
	Tel TEXT(255) COLLATE NOCASE,
	Town TEXT(255) COLLATE NOCASE
);
CREATE TABLE PreAddress (
	PreAddressId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	City TEXT(255) COLLATE NOCASE,
	Contact TEXT(255) COLLATE NOCASE,
	Country TEXT(255) COLLATE NOCASE,
	County TEXT(255) COLLATE NOCASE,
	DateLeft DATETIME,
	Line1 TEXT(255) COLLATE NOCASE,
	Line2 TEXT(255) COLLATE NOCASE,
	PostCode TEXT(255) COLLATE NOCASE,
	Rented YESNO,
	Tel TEXT(255) COLLATE NOCASE,
	TenantId TEXT(16) COLLATE NOCASE,
	Verified YESNO
);
CREATE TABLE PropertyDetail (
	PropertyId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	AddressId TEXT(16) COLLATE NOCASE,
	AdvertisementDesc MEMO COLLATE NOCASE,
	AdvertisementHead MEMO COLLATE NOCASE,
	Archive YESNO,
	ConstructionDate DATETIME,
	Description MEMO COLLATE NOCASE,
	EarlyWarning YESNO,
	EarlyWarningHidden YESNO,
	EarlyWarningWeeks INT,
	FreeHold YESNO,
	Garage YESNO,
	GroundRent CURRENCY,
	GroundRentContactId TEXT(16) COLLATE NOCASE,
	NoBedrooms INT,
	NoMonths INT,
	NumberOfPlaces INT,
	OwnHome YESNO,
	PortfolioId TEXT(16) COLLATE NOCASE,
	PropertyImage OLEOBJECT,
	PropertyName TEXT(255) COLLATE NOCASE,
	TenPercentWearAndTear YESNO,
	TypePropertyFurnitureId TEXT(16) COLLATE NOCASE,
	TypePropertyId TEXT(16) COLLATE NOCASE,
	fireAlarms INT,
	houseAlarms YESNO
);
CREATE TABLE PropertyDetailPayment (
	PDPId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PDPAmmount CURRENCY,
	PDPDate DATETIME,
	PDPPropertyId TEXT(16) COLLATE NOCASE
);
CREATE TABLE PropertyExpense (
	PExpenseId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PExpenseAnnual YESNO,
	PExpenseContactId TEXT(16) COLLATE NOCASE,
	PExpenseCost CURRENCY,
	PExpenseDescription MEMO COLLATE NOCASE,
	PExpenseEndDate DATETIME,
	PExpenseIsForTenant YESNO,
	PExpenseNotes MEMO COLLATE NOCASE,
	PExpensePropertyId TEXT(16) COLLATE NOCASE,
	PExpenseReference TEXT(255) COLLATE NOCASE,
	PExpenseStartDate DATETIME,
	PExpenseTypeId TEXT(16) COLLATE NOCASE
);
CREATE TABLE PropertyIncome (
	PropertyIncomeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PropertyIncomeTypeId TEXT(16) COLLATE NOCASE,
	PropertyIncomeContactId TEXT(16) COLLATE NOCASE,
	PropertyIncomeDateStart DATETIME,
	PropertyIncomePropertyId TEXT(16) COLLATE NOCASE,
	PropertyIncomeDateEnd DATETIME,
	PropertyIncomeAmmount CURRENCY,
	PropertyIncomeNotes MEMO COLLATE NOCASE
);
CREATE TABLE PropertyInsurance (
	PInsId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PInsContactId TEXT(16) COLLATE NOCASE,
	PInsEarlyWarning YESNO,
	PInsEarlyWarningHidden YESNO,
	PInsEarlyWarningWeeks INT,
	PInsExpireDate DATETIME,
	PInsInsuranceTypeId TEXT(16) COLLATE NOCASE,
	PInsInsuredAmmount CURRENCY,
	PInsPrint YESNO,
	PInsPropertyDetailId TEXT(16) COLLATE NOCASE,
	PInsReference TEXT(255) COLLATE NOCASE
);
CREATE TABLE PropertyMaintenance (
	PropMaintenanceId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PropMaintenanceContactId TEXT(16) COLLATE NOCASE,
	PropMaintenanceCost CURRENCY,
	PropMaintenanceDatePaid DATETIME,
	PropMaintenanceDescription MEMO COLLATE NOCASE,
	PropMaintenanceIsInternal YESNO,
	PropMaintenanceNotes MEMO COLLATE NOCASE,
	PropMaintenancePropertyId TEXT(16) COLLATE NOCASE,
	PropMaintenanceTypeCostId TEXT(16) COLLATE NOCASE,
	PropMaintenanceTypeId TEXT(16) COLLATE NOCASE
);
CREATE TABLE PropertySafetyCert (
	PCSId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PCSCertTypeId TEXT(16) COLLATE NOCASE,
	PCSContactId TEXT(16) COLLATE NOCASE,
	PCSEarlyWarning YESNO,
	PCSEarlyWarningHidden YESNO,
	PCSEarlyWarningWeeks INT,
	PCSExpireDate DATETIME,
	PCSPrint YESNO,
	PCSPropertyDetailId TEXT(16) COLLATE NOCASE,
	PCSReference TEXT(255) COLLATE NOCASE
);
CREATE TABLE PropertyType (
	PropertyTypeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE
);
CREATE TABLE PropertyUtility (
	PUtilId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PUtilContactId TEXT(16) COLLATE NOCASE,
	PUtilPrint YESNO,
	PUtilPropertyDetailId TEXT(16) COLLATE NOCASE,
	PUtilReference TEXT(255) COLLATE NOCASE,
	PUtilUtilityTypeId TEXT(16) COLLATE NOCASE
);
CREATE TABLE Purchase (
	PurchaseId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	PurchaseDate DATETIME,
	PurchasePrice CURRENCY,
	SolicitorId TEXT(16) COLLATE NOCASE,
	multipleOwners YESNO,
	numOwners INT,
	reprice YESNO
);
CREATE TABLE PurchaseFee (
	PurchaseId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Amount CURRENCY,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	DatePaid DATETIME,
	PurchaseDescId TEXT(16) COLLATE NOCASE
);
CREATE TABLE PurchaseFeeDesc (
	PurchaseDescId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE
);
CREATE TABLE Rate (
	RateId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Amount CURRENCY,
	Annual YESNO,
	ContactId TEXT(16) COLLATE NOCASE,
	DateEnd DATETIME,
	DateStart DATETIME,
	Description MEMO COLLATE NOCASE,
	Notes MEMO COLLATE NOCASE,
	PaidByTenant YESNO,
	PropertyId TEXT(16) COLLATE NOCASE,
	RateTypeId TEXT(16) COLLATE NOCASE,
	Reference TEXT(255) COLLATE NOCASE
);
CREATE TABLE RateType (
	RateTypeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE
);
CREATE TABLE ReportTemp (
	repId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	repCostDate DATETIME,
	repCostName TEXT(255) COLLATE NOCASE,
	repCostSrcTable TEXT(64) COLLATE NOCASE,
	repCostSum CURRENCY,
	repCostType TEXT(64) COLLATE NOCASE,
	repCostYear INT
);
CREATE TABLE ReportTemplate (
	repTTerms01 MEMO COLLATE NOCASE,
	repTTerms02 MEMO COLLATE NOCASE
);
CREATE TABLE Room (
	RoomId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Height NUMERIC(18,4),
	Length NUMERIC(18,4),
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	RoomIsHabitable YESNO,
	RoomName TEXT(255) COLLATE NOCASE,
	RoomTypeId TEXT(16) COLLATE NOCASE,
	Width NUMERIC(18,4)
);
CREATE TABLE RoomType (
	RoomTypeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE
);
CREATE TABLE Selling (
	SellingDetailId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	ContactId TEXT(16) COLLATE NOCASE,
	DateSold DATETIME,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	SellingPrice CURRENCY
);
CREATE TABLE SellingFee (
	SellingFeeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Cost CURRENCY,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	SellingFeeDescId TEXT(16) COLLATE NOCASE,
	DatePaid DATETIME
);
CREATE TABLE SellingFeeDesc (
	SellingFeeDescId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE
);
CREATE TABLE SysPortfolioContact (
	spcId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	spcContactId TEXT(16) COLLATE NOCASE,
	spcPortfolioId TEXT(16) COLLATE NOCASE
);
CREATE TABLE SysVersion (
	VersionId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	VersionNumber DOUBLE,
	VersionSettings MEMO COLLATE NOCASE,
	VersionDate DATETIME,
	VersionBackupDate DATETIME,
	VersionBackupComment MEMO COLLATE NOCASE
);
CREATE TABLE TenancyPerson (
	TenancyPersonId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TenancyPersonTenantId TEXT(16) COLLATE NOCASE,
	TenancyPersonTenancyId TEXT(16) COLLATE NOCASE
);
CREATE TABLE Tenant (
	TenantId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Archive YESNO,
	Deposit CURRENCY,
	EAddressId TEXT(16) COLLATE NOCASE,
	EName TEXT(255) COLLATE NOCASE,
	ETel TEXT(255) COLLATE NOCASE,
	Email TEXT(255) COLLATE NOCASE,
	EmploymentAddressId TEXT(16) COLLATE NOCASE,
	FName TEXT(255) COLLATE NOCASE,
	Initials TEXT(255) COLLATE NOCASE,
	LName TEXT(255) COLLATE NOCASE,
	Mobile TEXT(255) COLLATE NOCASE,
	Notes MEMO COLLATE NOCASE,
	OccTel TEXT(255) COLLATE NOCASE,
	Occupation TEXT(255) COLLATE NOCASE,
	PortfolioId TEXT(16) COLLATE NOCASE,
	RefAddressId TEXT(16) COLLATE NOCASE,
	RefName TEXT(255) COLLATE NOCASE,
	RefTel TEXT(255) COLLATE NOCASE,
	Refundable YESNO,
	TenPropertyId TEXT(16) COLLATE NOCASE,
	TenantTitleTypeId TEXT(16) COLLATE NOCASE,
	persTel TEXT(255) COLLATE NOCASE
);
CREATE TABLE TenantHistory (
	TenantHistoryId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	EndDate DATETIME,
	TenantHistoryRoomId TEXT(16) COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	PropertyName TEXT(255) COLLATE NOCASE,
	Rent CURRENCY,
	StartDate DATETIME,
	TenantId TEXT(16) COLLATE NOCASE,
	TenantPaymentTermId TEXT(16) COLLATE NOCASE,
	deposit CURRENCY,
	tenancylink TEXT(255) COLLATE NOCASE
);
CREATE TABLE TenantIdentity (
	TenantIdentityId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TenantIdentityNote MEMO COLLATE NOCASE,
	TenantIdentityReference TEXT(255) COLLATE NOCASE,
	TenantIdentityTenantId TEXT(16) COLLATE NOCASE,
	TenantIdentityTypeId TEXT(16) COLLATE NOCASE
);
CREATE TABLE TenantInfo (
	TenantInfoId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TenantInfoNotes MEMO COLLATE NOCASE,
	TenantInfoTenantId TEXT(16) COLLATE NOCASE,
	TenantInfoTypeId TEXT(16) COLLATE NOCASE
);
CREATE TABLE TenantRent (
	TenantRentId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	AmountOwed CURRENCY,
	AmountPaid CURRENCY,
	BadDebt YESNO,
	DateOwed DATETIME,
	DateOwedEnd DATETIME,
	DatePaid DATETIME,
	Notes MEMO COLLATE NOCASE,
	TenantRentAdHoc YESNO,
	PropertyId TEXT(16) COLLATE NOCASE,
	PropertyName TEXT(255) COLLATE NOCASE,
	TenancyId TEXT(16) COLLATE NOCASE,
	TenantId TEXT(16) COLLATE NOCASE
);
CREATE TABLE Travel (
	TravelId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Cost CURRENCY,
	DatePaid DATETIME,
	MonthlyCost CURRENCY,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE,
	TravelTypeId TEXT(16) COLLATE NOCASE
);
CREATE TABLE TravelType (
	TravelTypeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Description MEMO COLLATE NOCASE
);
CREATE TABLE TypeContactTitle (
	TypeContactTitleId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeContactTitleName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeCost (
	TypeCostId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeCostName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeExpenseCost (
	TypeExpenseCostId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeExpenseCostName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeMortgageAndLoanLend (
	TypeMLLendId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeMLLendName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeMortgageAndLoanMortgage (
	TypeMLMortId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeMLMortName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeMortgageAndLoanPayment (
	TypeMLPaymentId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeMLPaymentName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypePortfolioOwner (
	PortfolioOwnerId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	PortfolioOwnerName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypePropertyCertificate (
	TypePropertyCertificateId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypePropertyCertificateName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypePropertyExpense (
	TypePropertyExpenseId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypePropertyExpenseName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypePropertyFurniture (
	TypePropertyFurnitureId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypePropertyFurnitureName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypePropertyIncome (
	TypePropertyIncomeId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypePropertyIncomeName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypePropertyMaintenance (
	TypePropMaintenanceId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypePropMaintenanceName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypePropertyUtility (
	TypePropertyUtilityId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypePropertyUtilityName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeTenantIdentity (
	TypeTenantIdentityId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeTenantIdentityName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeTenantInfo (
	TypeTenantInfoId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeTenantInfoName TEXT(255) COLLATE NOCASE
);
CREATE TABLE TypeTenantRentTerm (
	TypeTenantRentTermId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	TypeTenantRentTermName TEXT(255) COLLATE NOCASE
);
CREATE TABLE "User" (
	UserId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	CodeKey TEXT(255) COLLATE NOCASE,
	Email TEXT(255) COLLATE NOCASE,
	FName TEXT(255) COLLATE NOCASE,
	InstallDate DATETIME,
	LName TEXT(255) COLLATE NOCASE,
	PNo INT,
	UserKey TEXT(255) COLLATE NOCASE
);
CREATE TABLE Valuation (
	ValuationId TEXT(16) COLLATE NOCASE NOT NULL PRIMARY KEY,
	Company TEXT(255) COLLATE NOCASE,
	ContactId TEXT(16) COLLATE NOCASE,
	Cost CURRENCY,
	DateDone DATETIME,
	Notes MEMO COLLATE NOCASE,
	PropertyId TEXT(16) COLLATE NOCASE
);
CREATE TABLE tmpPCHR (
	CapitalCost CURRENCY,
	Cost CURRENCY,
	Description MEMO COLLATE NOCASE,
	pDate DATETIME,
	propertyId TEXT(16) COLLATE NOCASE
);
CREATE UNIQUE INDEX PropertyName ON PropertyDetail (PropertyName);
INSERT INTO SysVersion (VersionId, VersionNumber, VersionSettings) VALUES ('1', 2.0, '');
INSERT INTO Portfolio (PortfolioId, Name, Description, OwnerId, DefaultP, IsEarlyWarningActive) VALUES ('a24', 'My Portfolio', 'Default portfolio', '1', 1, 1);
INSERT INTO TypePortfolioOwner VALUES ('1', 'Private'), ('2', 'Company');
INSERT INTO TypeTenantRentTerm VALUES ('1', 'Weekly'), ('2', 'Two Weekly'), ('3', 'Four Weekly'), ('4', 'Monthly'), ('5', 'Quarterly'), ('6', 'Six Monthly'), ('7', 'Annually');
INSERT INTO TypePropertyMaintenance VALUES ('1', 'Maintenance'), ('2', 'Furnishing'), ('3', 'Fixtures and Fittings');
INSERT INTO TypePropertyExpense VALUES ('1', 'Wage'), ('2', 'Other Cost');
INSERT INTO TypeCost VALUES ('1', 'Initial'), ('2', 'Replacement'), ('3', 'Capital'), ('4', 'Revenue');
INSERT INTO TypePropertyFurniture VALUES ('1', 'Unfurnished'), ('2', 'Part Furnished'), ('3', 'Fully Furnished');
INSERT INTO TypeMortgageAndLoanLend VALUES ('1', 'Loan'), ('2', 'Mortgage');
INSERT INTO TypeMortgageAndLoanMortgage VALUES ('1', 'Purchase'), ('RE_MORTGAGE_FINANCE', 'Re-mortgage Finance'), ('CAP_REPAYMENT_OWN_FUND', 'Capital Repayment from Own Funds');
INSERT INTO TypeMortgageAndLoanPayment VALUES ('1', 'Repayment'), ('2', 'Interest Only');
INSERT INTO TypeContactTitle VALUES ('1', 'Mr'), ('2', 'Mrs'), ('3', 'Miss'), ('4', 'Ms'), ('5', 'Dr');
INSERT INTO InsuranceType VALUES ('1', 'Buildings'), ('2', 'Contents'), ('3', 'Landlord Liability'), ('4', 'Rent Guarantee');
INSERT INTO RateType VALUES ('1', 'Council Tax'), ('2', 'Water Rates'), ('3', 'Ground Rent'), ('4', 'Service Charge');
INSERT INTO RoomType VALUES ('1', 'Bedroom'), ('2', 'Living Room'), ('3', 'Kitchen'), ('4', 'Bathroom'), ('5', 'Dining Room');
INSERT INTO PropertyType VALUES ('1', 'House'), ('2', 'Flat'), ('3', 'Bungalow'), ('4', 'Maisonette');
INSERT INTO PurchaseFeeDesc VALUES ('1', 'Solicitor Fees'), ('2', 'Stamp Duty'), ('3', 'Survey Fee'), ('4', 'Search Fees');
INSERT INTO SellingFeeDesc VALUES ('1', 'Estate Agent Fees'), ('2', 'Solicitor Fees');
INSERT INTO TravelType VALUES ('1', 'Car'), ('2', 'Public Transport');
INSERT INTO TypePropertyCertificate VALUES ('1', 'Gas Safety Certificate'), ('2', 'Electrical Safety Certificate'), ('3', 'Energy Performance Certificate');
INSERT INTO TypePropertyUtility VALUES ('1', 'Gas'), ('2', 'Electricity'), ('3', 'Water'), ('4', 'Telephone');
INSERT INTO TypeTenantIdentity VALUES ('1', 'Passport'), ('2', 'Driving Licence'), ('3', 'Utility Bill');
INSERT INTO TypeTenantInfo VALUES ('1', 'Bank Details'), ('2', 'Employer'), ('3', 'Previous Landlord'), ('4', 'Guarantor');
INSERT INTO TypePropertyIncome VALUES ('1', 'Parking'), ('2', 'Laundry'), ('3', 'Other Income');


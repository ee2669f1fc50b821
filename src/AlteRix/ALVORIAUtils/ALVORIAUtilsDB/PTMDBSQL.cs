/*
 * Holds the text of the SQL queries for property, tenant, rent, finance, tax and early-warning
 * lookups, written in an Access-style dialect that uses IIF, NOW, DateSerial, DateDiff, top 1 and
 * & for joining text. Callers must fill two kinds of slot before a query runs: @PARAM_n markers,
 * which are bound as command parameters, and {0}, {1}, {2} markers, which are substituted into the
 * text by string formatting. SQL_CONTACTS_MAIN has a '#1' token where the portfolio id goes. It
 * also ends with where 1 = 1, which matches every row, so any filter must be appended as
 * and-clauses. No query refers to another; each is picked and run on its own.
 */
namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDB
{
	/// <summary>
	/// Abstract, so it cannot be instantiated; members are reached through the type name. Every
	/// const below is a compile-time string that C# copies into each calling assembly, so editing
	/// one only takes effect once its callers are rebuilt.
	/// </summary>
	public abstract class PTMDBSQL
	{
		#region SQL Statements

		/// <summary>
		/// Tax-year windows built with DateSerial, in FINANCE_DATA_PROPERTY, FINANCE_DATA_PORTFOLIO
		/// and TENANT_RENTS_PAYED_ONLY, run from 6 April of the first year slot to 5 April of the
		/// second, both inclusive. Early-warning queries keep a row only when its day count from
		/// now is above 0 and below 7 times its warning weeks: with 4 weeks, ends 1 to 27 days
		/// ahead show. The VISIBLE_ONLY variants also drop rows whose hidden flag is set. In
		/// OVERDUE_RENTS1, ad hoc payments with the same DateOwed are subtracted, treating a
		/// missing sum as 0: owed 500, paid 300 and ad hoc 150 leaves 50 due.
		/// </summary>
		public const string
			SQL_PROPERTY_ROOMS =
			@"
	select
		Room.*,
		RoomType.Description
	from
		Room
			left join RoomType
				on Room.RoomTypeId = RoomType.RoomTypeId
	where
		Room.PropertyId = @PARAM_1
	",

			
		SQL_PROPERTY_DETAILS_CURRENT_TENANTS =
			@"
	select
		PropertyDetail.NumberOfPlaces,
		PropertyDetail.OwnHome,
		PropertyDetail.PortfolioId,
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyImage,
		PropertyDetail.PropertyName,
		PropertyDetail.TenPercentWearAndTear,
		PropertyDetail.EarlyWarning,
		PropertyDetail.EarlyWarningWeeks,
		TypePropertyFurniture.TypePropertyFurnitureName,
		(
			select
				Description
			from
				PropertyType
			where
				PropertyTypeId = PropertyDetail.TypePropertyId
		) as Description,
		(
			select
				count(TenantHistory.TenantHistoryId)
			from
				TenantHistory
			where
				TenantHistory.PropertyId	= PropertyDetail.PropertyId
			and TenantHistory.StartDate		<= NOW
			and TenantHistory.EndDate		>= NOW
		)	as TenancyCount,
		IIF(TenancyCount = 0, 'No', 'Yes') as IsTenanted
	from
		PropertyDetail
			inner join TypePropertyFurniture
				on PropertyDetail.TypePropertyFurnitureId = TypePropertyFurniture.TypePropertyFurnitureId
	where
		PropertyDetail.PortfolioId	= @PARAM_1
	order by
		PropertyDetail.PropertyName
	",


		SQL_PORTFOLIOS =
			@"
	select
	*
	from
		Portfolio
		left join TypePortfolioOwner
			on Portfolio.OwnerId = TypePortfolioOwner.PortfolioOwnerId
	",


		SQL_CONTACTS_MAIN =
			@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	",
			
		SQL_PROPERTY_PURCHASE_FEE =
			@"
	select
		PurchaseFee.Notes,
		PurchaseFee.Amount,
		PurchaseFee.DatePaid,
		PurchaseFee.PurchaseId,
		PurchaseFeeDesc.Description
	from
		PurchaseFee,
		PurchaseFeeDesc
	where
		PurchaseFee.PurchaseDescId	= PurchaseFeeDesc.PurchaseDescId
	and PurchaseFee.PropertyId		= @PARAM_1
	",


		SQL_PROPERTY_PREVIOUS_TENANTS =
			@"
	select
		EndDate,
		StartDate,
		Rent,
		LName,
		FName
	from
		TenantHistory,
		Tenant
	where
		TenantHistory.PropertyId	=	'{0}'
	and	TenantHistory.TenantId		= Tenant.TenantId
	order by
		TenantHistory.EndDate desc
	",
			
		SQL_PROPERTY_UTILS = 
			@"
	select
		PUtilId,
		TypePropertyUtilityName,
		ContactName,
		PUtilReference,
		PUtilPrint
	from
		(
			PropertyUtility
				inner join TypePropertyUtility
					on PropertyUtility.PUtilUtilityTypeId = TypePropertyUtility.TypePropertyUtilityId
		)
			left join Contact
				on PropertyUtility.PUtilContactId = Contact.ContactId
	where
		PUtilPropertyDetailId  = @PARAM_1
	",

		 
		SQL_PROPERTY_INSURANCE =
			@"
	select
		Description,
		ContactName,
		PInsReference,
		PInsExpireDate,
		PInsInsuredAmmount,
		PInsPrint,
		PInsEarlyWarning,
		PInsEarlyWarningWeeks,
		PInsId
	from
		PropertyInsurance,
		Contact,
		InsuranceType
	where
		PInsPropertyDetailId   = @PARAM_1
	and PInsContactId		  = ContactId
	and InsuranceTypeId		= PInsInsuranceTypeId
	",



		SQL_PROPERTY_DETAILS_SAFE_CERTIFCATES =
			@"
	select
		ContactName,
		TypePropertyCertificateName,
		PCSCertTypeId,
		PCSContactId,
		PCSEarlyWarning,
		PCSEarlyWarningWeeks,
		PCSExpireDate,
		PCSId,
		PCSPrint,
		PCSPropertyDetailId,
		PCSReference
	from
		PropertySafetyCert,
		Contact,
		TypePropertyCertificate
	where
		PCSPropertyDetailId		= @PARAM_1
	and PCSContactId			= ContactId
	and PCSCertTypeId			= TypePropertyCertificateId
	",
		

		SQL_PROPERTY_MAINTENANCE =
			@"
	select
		PropertyMaintenance.*,
		TypePropertyMaintenance.*,
		(select TypeCostId		from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostId,
		(select TypeCostName	from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostName
	from
		PropertyMaintenance,
		TypePropertyMaintenance
	where
		PropMaintenanceTypeID		= TypePropMaintenanceID
	and TypePropMaintenanceID		= @PARAM_1
	and PropMaintenancePropertyID	= @PARAM_2
	order by
		PropMaintenanceDatePaid
	",


		SQL_PROPERTY_MAINTENANCE_CURRENT_TAX_YEAR =
			@"
	select
		PropertyMaintenance.*,
		TypePropertyMaintenance.*,
		(select TypeCostId		from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostId,
		(select TypeCostName	from TypeCost where PropMaintenanceTypeCostId = TypeCostId) as TypeCostName
	from
		PropertyMaintenance,
		TypePropertyMaintenance
	where
		PropMaintenanceTypeID		= TypePropMaintenanceID
	and TypePropMaintenanceID		=  @PARAM_1
	and PropMaintenancePropertyID	=  @PARAM_2
	and PropMaintenanceDatePaid		>= @PARAM_3
	and PropMaintenanceDatePaid		<= @PARAM_4
	order by
		PropMaintenanceDatePaid
	",
		
		 
		SQL_FINANCE_DATA =
			@"
select * from 
	FinanceCharge,
	FinanceChargeType
where
	FinanceChargeType.FinanceChargeTypeId = FinanceCharge.FinanceChargeTypeId
and FinanceChargeMALId = '{0}'
order by 
	FinanceChargeDate",
		
			
		SQL_FINANCE_DATA_PROPERTY =
			@"
select * from 
	FinanceCharge,
	FinanceChargeType,
	MortgageAndLoan
where
	FinanceCharge.FinanceChargeTypeId	= FinanceChargeType.FinanceChargeTypeId
and FinanceCharge.FinanceChargeMALId	= MortgageAndLoan.MortgageId
and MortgageAndLoan.PropertyId			= '{0}'
and FinanceChargeDate >=	DateSerial({1}, 4, 6)
and FinanceChargeDate <=	DateSerial({2}, 4, 5)
order by 
	FinanceChargeDate",
		
		
		SQL_FINANCE_DATA_PORTFOLIO =
			@"
select * from 
	FinanceCharge,
	FinanceChargeType,
	MortgageAndLoan,
	PropertyDetail
where
	FinanceCharge.FinanceChargeTypeId	= FinanceChargeType.FinanceChargeTypeId
and FinanceCharge.FinanceChargeMALId	= MortgageAndLoan.MortgageId
and MortgageAndLoan.PropertyId			= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId			= '{0}'
and FinanceChargeDate >=	DateSerial({1}, 4, 6)
and FinanceChargeDate <=	DateSerial({2}, 4, 5)
order by 
	FinanceChargeDate",


		SQL_PROPERTY_SELLING_FEES =
			@"
	select
		SellingFee.Cost,
		SellingFee.PropertyId,
		SellingFee.SellingFeeId,
		SellingFee.DatePaid,
		SellingFee.SellingFeeDescId,
		SellingFee.Notes,
		SellingFeeDesc.Description
	from
		SellingFee,
		SellingFeeDesc
	where
		SellingFee.PropertyId		= @PARAM_1
	and SellingFee.SellingFeeDescId	= SellingFeeDesc.SellingFeeDescId
	",


		SQL_PROPERTY_SELLING_VALUATIONS =
			@"
	select
		Valuation.* ,
		(select ContactName from Contact where Valuation.ContactId = Contact.ContactId) as ContactName
	from
		Valuation
	where
		Valuation.PropertyId = @PARAM_1
	",
		

		SQL_PROPERTY_TRAVEL =
			@"
		select
			Travel.*,
			TravelType.Description
		from
			Travel,
			TravelType
		where
			Travel.TravelTypeId = TravelType.TravelTypeId
		and PropertyId = @PARAM_1
		order by
			DatePaid
	",



		SQL_PROPERTY_TRAVEL_CURRENT_TAX_YEAR =
			@"
		select
			Travel.*,
			TravelType.Description
		from
			Travel,
			TravelType
		where
			Travel.PropertyId	=	@PARAM_1
		and Travel.TravelTypeId	= TravelType.TravelTypeId
		and Travel.DatePaid		>=	@PARAM_2
		and Travel.DatePaid		<=	@PARAM_3
		order by
			DatePaid
	",
		


		SQL_PROPERTY_EXPENSES_AND_COSTS =
			@"
	select
		PropertyExpense.*,
		ContactName
	from
		(
			PropertyExpense
				inner join TypePropertyExpense
					on PropertyExpense.PExpenseTypeId = TypePropertyExpense.TypePropertyExpenseId
		)
			left join Contact
				on PropertyExpense.PExpenseContactId = Contact.ContactId
	where
		PExpenseTypeId		= @PARAM_1
	and	PExpensePropertyId	= @PARAM_2
	order by
		PExpenseStartDate
	",


		SQL_PROPERTY_EXPENSES_AND_COSTS_CURRENT_TAX_YEAR =
			@"
	select
		PropertyExpense.*,
		ContactName
	from
		(
			PropertyExpense
				inner join TypePropertyExpense
					on PropertyExpense.PExpenseTypeId = TypePropertyExpense.TypePropertyExpenseId
		)
			left join Contact
				on PropertyExpense.PExpenseContactId = Contact.ContactId
	where
		PExpenseTypeId		=	@PARAM_1
	and	PExpensePropertyId	=	@PARAM_2
	and PExpenseEndDate		>=	@PARAM_3
	and PExpenseStartDate	<=	@PARAM_4
	order by
		PExpenseStartDate
	",



		SQL_PROPERTY_LEGAL_AND_PROFESSIONAL =
			@"
	select
		*
	from
		LegalNProf
	where
		PropertyId = @PARAM_1
	order by
		DatePaid
	",

		SQL_PROPERTY_LEGAL_AND_PROFESSIONAL_CURRENT_YEAR =
			@"
	select
		*
	from
		LegalNProf
	where
		PropertyId	=	@PARAM_1
	and DatePaid	>=	@PARAM_2
	and DatePaid	<=	@PARAM_3
	order by
		DatePaid
	",
		


		SQL_TENANT_GRID =
			@"
select
	Tenant.TenantId,
	Tenant.FName as	FName,
	Tenant.LName as	LName,
	StartDate,
	EndDate,
	Rent,
	PropertyDetail.PropertyName,
	(
        (select count(1) from TenantHistory where TenantHistory.TenantId = Tenant.TenantId) +
        (select count(1) from TenancyPerson where TenancyPerson.TenancyPersonTenantId = Tenant.TenantId)
    ) as TotalTenancies,
	(select top 1 TypeTenantRentTerm.TypeTenantRentTermName from TypeTenantRentTerm, TenantHistory where TenantHistory.TenantId = Tenant.TenantId and TypeTenantRentTerm.TypeTenantRentTermId = TenantHistory.TenantPaymentTermId order by TenantHistory.EndDate desc) as TypeTenantRentTermName,
	IIF((NOW < EndDate), IIF(NOW<StartDate,'Future','Active'), IIF((EndDate is null), 'No Tenancy', 'Expired Tenancy')) as statusF
from
	(Tenant
		left join TenantHistory
			on	Tenant.TenantId = TenantHistory.TenantId
	)
	left join PropertyDetail
		on TenantHistory.PropertyId =  PropertyDetail.PropertyId
where
	Tenant.PortfolioId				= '{0}'
union
select
	Tenant.TenantId,
	Tenant.FName	as	FName,
	Tenant.LName	as	LName,
	StartDate,
	EndDate,
	Rent,
	PropertyDetail.PropertyName,
	((select count(1) from TenantHistory where TenantHistory.TenantId = Tenant.TenantId) +
	 (select count(1) from TenancyPerson where TenancyPersonTenantId = Tenant.TenantId)) as TotalTenancies,

	TypeTenantRentTermName,
	
	IIF((NOW > EndDate), 'Expired Tenancy', 'Secondary Tenant') as statusF
from
	Tenant,
	TenancyPerson,
	TenantHistory,
	PropertyDetail,
	TypeTenantRentTerm
where
	Tenant.TenantId						= TenancyPersonTenantId
and TenantHistory.TenantHistoryId		= TenancyPersonTenancyId
and TenantHistory.PropertyId 			=  PropertyDetail.PropertyId
and Tenant.PortfolioId					= '{0}'
and TenantHistory.TenantPaymentTermId	= TypeTenantRentTermId
order by
	FName,
	EndDate desc
",


		SQL_TENANTS_MOST_RECENT_TENANCY =
			@"
	select
		top 1
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.Deposit,
		PropertyDetail.PropertyName
	from
		TenantHistory,
		PropertyDetail
	where
		TenantId = @PARAM_1
	and TenantHistory.PropertyId = PropertyDetail.PropertyId
	order by
		TenantHistory.EndDate DESC
	",
	


		SQL_TENANT_OTHER_INFORMATION =
			@"
	select
		*
	from
		TenantInfo,
		TypeTenantInfo
	where
		TenantInfoTypeId	= TypeTenantInfoID
	and TenantInfoTenantId	= @PARAM_1
	",
		

		SQL_TENANT_IDENTITY =
			@"
	select
		*
	from
		TenantIdentity,
		TypeTenantIdentity
	where
		TenantIdentityTypeId	= TypeTenantIdentityID
	and TenantIdentityTenantId	= @PARAM_1
	",

		
		SQL_TENANT_TENANCY_HISTORY_GRID_ONLY = 
			@"
	select
		Tenant.LName,
		Tenant.FName,
		TenantHistory.TenantHistoryId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.deposit,
		TenantHistory.PropertyId,
		TypeTenantRentTerm.TypeTenantRentTermName,
		PropertyDetail.PropertyName,
        
        IIF((TenantHistory.EndDate < NOW), 'Expired',
            IIF(TenantHistory.StartDate > NOW, 'Future', 'Current'))    as statusName
	from
		TenantHistory,
		Tenant,
		PropertyDetail,
		TypeTenantRentTerm
	where
		(
			TenantHistory.TenantId = '{0}'
		or
			TenantHistory.TenantHistoryId in
				(select TenancyPersonTenancyId from TenancyPerson where TenancyPersonTenantId = '{0}')
		)
	and TenantHistory.TenantId				= Tenant.TenantId
	and TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and TenantHistory.TenantPaymentTermId	= TypeTenantRentTerm.TypeTenantRentTermId
	order by
		TenantHistory.EndDate Desc
	",
		
		
		SQL_TENANT_TENANCY_HISTORY =
			@"
	select
		Tenant.LName,
		Tenant.FName,
		TenantHistory.TenantHistoryId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.deposit,
		TenantHistory.PropertyId,
		TypeTenantRentTerm.TypeTenantRentTermName,
		PropertyDetail.PropertyName
	from
		TenantHistory,
		Tenant,
		PropertyDetail,
		TypeTenantRentTerm
	where
		TenantHistory.TenantId				= @PARAM_1
	and TenantHistory.TenantId				= Tenant.TenantId
	and TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and TenantHistory.TenantPaymentTermId	= TypeTenantRentTerm.TypeTenantRentTermId
	order by
		TenantHistory.EndDate Desc
	",


		SQL_TENANT_RENTS_PAYED_ONLY =
			@"
	select
		TenantRent.TenantRentId,
		TenantRent.TenantRentAdHoc,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
		TenantRent.DateOwedEnd,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	=	PropertyDetail.PropertyId
	and TenantId				=	@PARAM_1
	and DateOwed				>=	DateSerial({0}, 4, 6)
	and DateOwed				<=	DateSerial({1}, 4, 5)
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	",


		SQL_TENANT_RENTS_ALL =
			@"
	select
		TenantRent.TenantRentId,
		TenantRent.TenantRentAdHoc,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
		TenantRent.DateOwedEnd,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	= PropertyDetail.PropertyId
		and TenantRent.TenantId		= @PARAM_1
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	",
		

		SQL_TENANT_RENTS_TO_DATE =
			@"
	select
		TenantRent.TenantRentId,
		TenantRent.TenantRentAdHoc,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
		TenantRent.DateOwedEnd,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	= PropertyDetail.PropertyId
		and TenantRent.TenantId		= @PARAM_1
		and TenantRent.DateOwed		<= NOW
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	",
		
		
		SQL_TENANT_ADHOC_RENTS_TO_DATE =
			@"
	select
		TenantRent.TenantRentId,
		TenantRent.TenantRentAdHoc,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
		TenantRent.DateOwedEnd,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	= PropertyDetail.PropertyId
		and TenantRent.TenantId		= @PARAM_1
		and TenantRent.DateOwed		<= NOW
		and TenantRent.TenantRentAdHoc = True
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	",


		SQL_PROPERTY_RATES_ALL = 
			@"
	select
		Rate.Amount,
		Rate.Annual,
		Rate.ContactId,
		Rate.DateEnd,
		Rate.DateStart,
		Rate.Notes,
		Rate.PaidByTenant,
		Rate.PropertyId,
		Rate.RateId,
		Rate.Reference,
		RateType.Description
	from
		Rate,
		RateType
	where
		Rate.PropertyId = @PARAM_1
	and Rate.RateTypeId = RateType.RateTypeId
	order by
		Rate.DateStart
	",
		
		SQL_PROPERTY_RATES_CURRENT_TAX_YEAR = 
			@"
	select
		Rate.Amount,
		Rate.Annual,
		Rate.ContactId,
		Rate.DateEnd,
		Rate.DateStart,
		Rate.Notes,
		Rate.PaidByTenant,
		Rate.PropertyId,
		Rate.RateId,
		Rate.Reference,
		RateType.Description
	from
		Rate,
		RateType
	where
		Rate.PropertyId	=	@PARAM_1
	and Rate.RateTypeId	=	RateType.RateTypeId
	and Rate.DateEnd	>=	@PARAM_2
	and Rate.DateStart	<=	@PARAM_3
	order by
		Rate.DateStart
	",
		
		
		SQL_PROPERTY_INSURANCES_ALL =
			@"
	select
		Insurance.*,
		InsuranceType.Description
	from
		Insurance,
		InsuranceType
	where
		Insurance.PropertyId		= @PARAM_1
	and Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
	order by
		Insurance.StartDate
	",
		

		SQL_PROPERTY_RRI_PAYMENTS_ALL =
			@"
	select
		*
	from
		PropertyDetailPayment
	where
		PropertyDetailPayment.PDPPropertyId		= @PARAM_1
	order by
		PropertyDetailPayment.PDPDate
	",
		
		
		SQL_PROPERTY_RRI_PAYMENTS_CURRENT_TAX_YEAR =
			@"
	select
		*
	from
		PropertyDetailPayment
	where
		PropertyDetailPayment.PDPPropertyId		= @PARAM_1
	and PropertyDetailPayment.PDPDate			>= @PARAM_2
	and PropertyDetailPayment.PDPDate			<= @PARAM_3
	order by
		PropertyDetailPayment.PDPDate
	",
		
		
		SQL_PROPERTY_INSURANCES_CURRENT_TAX_YEAR =
			@"
	select
		Insurance.*,
		InsuranceType.Description
	from
		Insurance,
		InsuranceType
	where
		Insurance.PropertyId		=	@PARAM_1
	and Insurance.InsuranceTypeId	=	InsuranceType.InsuranceTypeId
	and Insurance.ExpiryDate		>=	@PARAM_2
	and Insurance.StartDate			<=	@PARAM_3
	order by
		Insurance.StartDate
	",
		
		
		SQL_TEST_THE_TENANT_FOR_EXISTING_TENANCIES =
			@"
	select
		TenantHistory.TenantHistoryId
	from
		TenantHistory left join TenancyPerson on TenantHistory.TenantHistoryId = TenancyPerson.TenancyPersonTenancyId
	where
		((TenantHistory.TenantId = @PARAM_1) or (TenancyPerson.TenancyPersonTenantId = @PARAM_1))
	and
	(
		(
				(TenantHistory.StartDate <= @PARAM_2 and TenantHistory.EndDate >= @PARAM_3)
			or
				(TenantHistory.StartDate <= @PARAM_4 and TenantHistory.EndDate >= @PARAM_5)
		)
		or
		(
				(TenantHistory.StartDate >= @PARAM_6 and TenantHistory.EndDate >= @PARAM_7)
			and
				(TenantHistory.StartDate <= @PARAM_8 and TenantHistory.EndDate <= @PARAM_9)
		)
	)
	and	TenantHistory.TenantHistoryId <> @PARAM_10
	",
		


		SQL_EARLY_WARNING_TENANCIES_VISIBLE_ONLY =
			@"
	select
		PropertyDetail.PropertyName,
		Tenant.FName,
		Tenant.LName,
		TenantHistory.EndDate,
		DateDiff('d',Now(), TenantHistory.EndDate ) as DaysLeft,
		PropertyDetail.EarlyWarningHidden,
		PropertyDetail.PropertyId
	from
		PropertyDetail,
		TenantHistory,
		Tenant
	where
		TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and Tenant.PortfolioId					= @PARAM_1
	and TenantHistory.TenantId				= Tenant.TenantId
	and PropertyDetail.EarlyWarning			= true
	and PropertyDetail.EarlyWarningHidden	= false
	and DateDiff('d', Now(), TenantHistory.EndDate ) > 0
	and DateDiff('d', Now(), TenantHistory.EndDate ) < (7 * PropertyDetail.EarlyWarningWeeks)
	order by
		TenantHistory.EndDate
	",


		SQL_EARLY_WARNING_TENANCIES_ALL =
			@"
	select
		PropertyDetail.PropertyName,
		Tenant.FName,
		Tenant.LName,
		TenantHistory.EndDate,
		DateDiff('d',Now(), TenantHistory.EndDate ) as DaysLeft,
		PropertyDetail.EarlyWarningHidden,
		PropertyDetail.PropertyId
	from
		PropertyDetail,
		TenantHistory,
		Tenant
	where
		TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and TenantHistory.TenantId				= Tenant.TenantId
	and Tenant.PortfolioId					= @PARAM_1
	and PropertyDetail.EarlyWarning			= true
	and DateDiff('d', Now(), TenantHistory.EndDate ) > 0
	and DateDiff('d', Now(), TenantHistory.EndDate ) < (7 * PropertyDetail.EarlyWarningWeeks)
	order by
		TenantHistory.EndDate
	",


		SQL_EARLY_WARNING_INSURANCES_VISIBLE_ONLY =
			@"
	select
		PropertyInsurance.PInsId,
		PropertyInsurance.PInsExpireDate,
		PropertyInsurance.PInsInsuredAmmount,
		PropertyInsurance.PInsReference,
		PropertyInsurance.PInsEarlyWarningHidden,
		PropertyDetail.PropertyName,
		InsuranceType.Description,
		DateDiff('d',Now(), PropertyInsurance.PInsExpireDate ) as DaysLeft
	from
		PropertyInsurance,
		PropertyDetail,
		InsuranceType
	where
			PropertyInsurance.PInsPropertyDetailId		= PropertyDetail.PropertyId
		and PropertyInsurance.PInsInsuranceTypeId		= InsuranceType.InsuranceTypeId
		and PropertyInsurance.PInsEarlyWarning			= true
		and PropertyInsurance.PInsEarlyWarningHidden	= false
		and PropertyDetail.PortfolioId					= @PARAM_1
		and DateDiff('d', Now(), PropertyInsurance.PInsExpireDate ) > 0
		and DateDiff('d', Now(), PropertyInsurance.PInsExpireDate ) < (7 * PropertyInsurance.PInsEarlyWarningWeeks)
	order by
		PropertyInsurance.PInsExpireDate
		",


		SQL_EARLY_WARNING_INSURANCES_ALL =
			@"
	select
		PropertyInsurance.PInsId,
		PropertyInsurance.PInsExpireDate,
		PropertyInsurance.PInsInsuredAmmount,
		PropertyInsurance.PInsReference,
		PropertyInsurance.PInsEarlyWarningHidden,
		PropertyDetail.PropertyName,
		InsuranceType.Description,
		DateDiff('d',Now(), PropertyInsurance.PInsExpireDate ) as DaysLeft
	from
		PropertyInsurance,
		PropertyDetail,
		InsuranceType
	where
			PropertyInsurance.PInsPropertyDetailId	= PropertyDetail.PropertyId
		and PropertyInsurance.PInsInsuranceTypeId	= InsuranceType.InsuranceTypeId
		and PropertyDetail.PortfolioId				= @PARAM_1
		and PropertyInsurance.PInsEarlyWarning		= true
		and DateDiff('d', Now(), PropertyInsurance.PInsExpireDate ) > 0
		and DateDiff('d', Now(), PropertyInsurance.PInsExpireDate ) < (7 * PropertyInsurance.PInsEarlyWarningWeeks)
	order by
		PropertyInsurance.PInsExpireDate
		",


		SQL_EARLY_WARNING_SAFETY_SERTIFICATES_VISIBLE_ONLY =
			@"
	select
		PropertySafetyCert.PCSId,
		PropertySafetyCert.PCSExpireDate,
		PropertySafetyCert.PCSReference,
		PropertySafetyCert.PCSEarlyWarningHidden,
		PropertyDetail.PropertyName,
		TypePropertyCertificate.TypePropertyCertificateName,
		DateDiff('d',Now(), PropertySafetyCert.PCSExpireDate ) as DaysLeft
	from
		PropertySafetyCert,
		PropertyDetail,
		TypePropertyCertificate
	where
			PropertySafetyCert.PCSPropertyDetailId		= PropertyDetail.PropertyId
		and PropertyDetail.PortfolioId					= @PARAM_1
		and PropertySafetyCert.PCSCertTypeId			= TypePropertyCertificate.TypePropertyCertificateId
		and PropertySafetyCert.PCSEarlyWarning			= true
		and PropertySafetyCert.PCSEarlyWarningHidden	= false
		and DateDiff('d', Now(), PropertySafetyCert.PCSExpireDate ) > 0
		and DateDiff('d', Now(), PropertySafetyCert.PCSExpireDate ) < (7 * PropertySafetyCert.PCSEarlyWarningWeeks)
	order by
		PropertySafetyCert.PCSExpireDate
		",


		SQL_EARLY_WARNING_SAFETY_SERTIFICATES_ALL =
			@"
	select
		PropertySafetyCert.PCSId,
		PropertySafetyCert.PCSExpireDate,
		PropertySafetyCert.PCSReference,
		PropertySafetyCert.PCSEarlyWarningHidden,
		PropertyDetail.PropertyName,
		TypePropertyCertificate.TypePropertyCertificateName,
		DateDiff('d',Now(), PropertySafetyCert.PCSExpireDate ) as DaysLeft
	from
		PropertySafetyCert,
		PropertyDetail,
		TypePropertyCertificate
	where
			PropertySafetyCert.PCSPropertyDetailId		= PropertyDetail.PropertyId
		and PropertyDetail.PortfolioId					= @PARAM_1
		and PropertySafetyCert.PCSCertTypeId			= TypePropertyCertificate.TypePropertyCertificateId
		and PropertySafetyCert.PCSEarlyWarning			= true
		and DateDiff('d', Now(), PropertySafetyCert.PCSExpireDate ) > 0
		and DateDiff('d', Now(), PropertySafetyCert.PCSExpireDate ) < (7 * PropertySafetyCert.PCSEarlyWarningWeeks)
	order by
		PropertySafetyCert.PCSExpireDate
		",


		SQL_EARLY_WARNING_EDIT_INSURANCE =
			@"
	select
		PropertyInsurance.PInsId,
		PropertyInsurance.PInsExpireDate,
		PropertyInsurance.PInsInsuredAmmount,
		PropertyInsurance.PInsReference,
		PropertyInsurance.PInsEarlyWarning,
		PropertyInsurance.PInsEarlyWarningWeeks,
		PropertyDetail.PropertyName,
		InsuranceType.Description
	from
		PropertyInsurance,
		PropertyDetail,
		InsuranceType
	where
			PropertyInsurance.PInsPropertyDetailId		= PropertyDetail.PropertyId
		and PropertyInsurance.PInsInsuranceTypeId		= InsuranceType.InsuranceTypeId
		and PropertyDetail.PortfolioId					= @PARAM_1
	",
		
		
		SQL_EARLY_WARNING_EDIT_CERTIFICATES =
			@"
	select
		PropertySafetyCert.PCSId,
		PropertySafetyCert.PCSExpireDate,
		PropertySafetyCert.PCSReference,
		PropertySafetyCert.PCSEarlyWarning,
		PropertySafetyCert.PCSPropertyDetailId,
		PropertySafetyCert.PCSEarlyWarningWeeks,
		PropertyDetail.PropertyName,
		TypePropertyCertificate.TypePropertyCertificateName
	from
		PropertySafetyCert,
		PropertyDetail,
		TypePropertyCertificate
	where
			PropertySafetyCert.PCSPropertyDetailId		= PropertyDetail.PropertyId
		and PropertySafetyCert.PCSCertTypeId			= TypePropertyCertificate.TypePropertyCertificateId
		and PropertyDetail.PortfolioId					= @PARAM_1
	",


		SQL_MORTGAGES_AND_LOANS_FOR_PROPERTIES =
			@"
	select
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyName,
		MortgageAndLoan.StartDate,
		MortgageAndLoan.EndDate,
		MortgageAndLoan.Reference,
		MortgageAndLoan.Term,
		MortgageAndLoan.EarlyRedemption,
		IIF(MortgageAndLoan.Closed, 'Closed', 'Open') as Closed,
		(select TypeMLLendName from TypeMortgageAndLoanLend where TypeMortgageAndLoanLend.TypeMLLendId=MortgageAndLoan.TypeMLLendId) as TypeMLLendName,
		MortgageAndLoan.MortgageId
	from
		PropertyDetail,
		MortgageAndLoan
	where
		PropertyDetail.PortfolioId = @PARAM_1
	and MortgageAndLoan.PropertyID = PropertyDetail.PropertyId
	order by
		PropertyDetail.PropertyName
	",



		SQL_MORTGAGES_AND_LOANS_PAYMENTS =
			@"
	select
		*
	from
		MortgageAndLoanPayment
	where
		MALPaymentMortgageId = @PARAM_1
	order by
		MALPaymentDate DESC
	",


		SQL_MORTGAGES_AND_LOANS_PAYMENTS_BETWEEN_2_DATES =
			@"
	select
	*
	from
		MortgageAndLoanPayment
	where
		MALPaymentMortgageId = @PARAM_1
	and MALPaymentDate		>= @PARAM_2
	and MALPaymentDate		<= @PARAM_3
	",
		

		SQL_TAX_MANAGER_READ_PROPERTIES = 
			@"
	select
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyName,
		PropertyDetail.TenPercentWearAndTear,
		IIF(Purchase.multipleOwners is null, '', IIF(Purchase.multipleOwners,'Yes', 'No')) as multipleOwners,
		(
			select
				TypePropertyFurniture.TypePropertyFurnitureName
			from
				TypePropertyFurniture
			where
				PropertyDetail.TypePropertyFurnitureId = TypePropertyFurniture.TypePropertyFurnitureId
		)	as TypePropertyFurnitureName,

		(
			select
				PropertyType.Description
			from
				PropertyType
			where
				PropertyDetail.TypePropertyId = PropertyType.PropertyTypeId
		)	as Description

	from
		PropertyDetail
			left join Purchase
				on Purchase.PropertyId = PropertyDetail.PropertyId
	where
		PropertyDetail.PortfolioId				= @PARAM_1
	order by
		PropertyDetail.PropertyName
	",
		

		SQL_PROPERTY_COUNT_FOR_ALL_TENANCIES =
			@"
	SELECT
		1
	from
		TenantHistory
	where
		TenantHistory.TenantId = @PARAM_1
	",

		
		SQL_MOST_RECENT_VALUATION =
			@"
	SELECT
		top 1 Valuation.*
	from
		Valuation
	where
		Valuation.PropertyId = @PARAM_1
	order by
		Valuation.DateDone	DESC
	",


		SQL_ACCOCIARED_TENANTS_4_TENANCY =
			@"
	select
		TenancyPerson.*,
		Tenant.FName,
		Tenant.LName
	from
		TenancyPerson,
		Tenant,
		TenantHistory
	where
		Tenant.TenantId					= TenancyPerson.TenancyPersonTenantId
	and TenantHistory.TenantHistoryId	= TenancyPerson.TenancyPersonTenancyId
	and TenantHistory.TenantHistoryId	= '{0}'
	order by
		Tenant.FName

",


		SQL_PROPERTY_TASKS =
			@"
	select
		PropertyTask.*
	from
		PropertyTask
	where
		PropertyId = @PARAM_1
	order by
		PropertyTask.DateDue DESC,
		PropertyTask.PropertyTaskPriority DESC",


		SQL_EARLY_WARNING_PROPERTY_TASKS_ALL =
			@"
	select
		PropertyDetail.PropertyName,
		PropertyTask.*
	from
		PropertyTask,
		PropertyDetail
	where
			PropertyTask.PropertyId					= PropertyDetail.PropertyId
		and PropertyDetail.PortfolioId				= @PARAM_1
	order by
		PropertyTask.DateDue DESC,
		PropertyTask.PropertyTaskPriority DESC ",


		SQL_EARLY_WARNING_OVERDUE_RENTS1 =
			@"
select
	P.PropertyName,
	(
		select
			sum(TenantRent.AmountPaid)
		from
			TenantRent
		where
			TenantRent.DateOwed			= R.DateOwed
		and TenantRent.TenantRentAdHoc	= true
		and TenantRent.TenantId			= T.TenantId
	) 								AS FFFF,

	TenantRentAdHoc,
	(T.FName & ' ' & T.LName)		AS FullName,
	T.LName,
	T.FName,
	R.DateOwed						AS RentDue,
	R.AmountOwed					AS AmountOwed,
	(R.AmountOwed - R.AmountPaid - IIF(FFFF is NULL,0,FFFF) )	AS AmountDueTmp,
	IIF(AmountDueTmp is NULL,0,AmountDueTmp)					AS AmountDue,
	P.PropertyImage					AS filterText,
	F.Name							AS PortfolioName,
	F.Address						AS PortfolioAddress,
	F.Tel							AS PortfolioTel,
	F.Mob							AS PortfolioMob
from
	TenantRent						AS R,
	PropertyDetail					AS P,
	Portfolio						AS F,
	Tenant							AS T
where
		P.PropertyId				= R.PropertyId
	and F.PortfolioId				= T.PortfolioId
	and F.PortfolioId				= P.PortfolioId
	and T.TenantId					= R.TenantId
	and R.AmountPaid				< R.AmountOwed
	and R.TenantRentAdHoc			= false
	and R.BadDebt					= false
	and R.DateOwed					< NOW
	and P.PortfolioId				= '{0}'
order by 
	DateOwed
",


		SQL_EARLY_WARNING_DUE_RENTS1 =
			@"
	select 
		P.PropertyName, 
		T.LName,
		T.FName,
		R.DateOwed AS RentDue, 
		(R.AmountOwed - R.AmountPaid) AS AmountDue
	from 
		TenantRent AS R,
		PropertyDetail AS P, 
		Tenant AS T,
		TenantRentManagement AS M
	where
		P.PropertyId		= R.PropertyId
		and T.TenantId		= R.TenantId
		and M.PortfolioId	= T.PortfolioId
		and T.PortfolioId	= '{0}'
		and R.AmountPaid	< R.AmountOwed
		and R.DateOwed		<= DateAdd('d', M.DisplayDueRentsPeriod, NOW)
		and R.DateOwed		>= NOW
	order by
		R.DateOwed
		",


		SQL_EARLY_WARNING_DUE_RENTS_TOTAL_DUE_AMOUNT1 =
			@"
	select 
		sum(R.AmountOwed - R.AmountPaid) AS TotalAmountDue
	from 
		TenantRent AS R,
		PropertyDetail AS P, 
		Tenant AS T,
		TenantRentManagement AS M
	where
		P.PropertyId		= R.PropertyId
		and T.TenantId		= R.TenantId
		and M.PortfolioId	= T.PortfolioId
		and T.PortfolioId	= '{0}'
		and R.AmountPaid	< R.AmountOwed
		and R.DateOwed		<= DateAdd('d', M.DisplayDueRentsPeriod, NOW)
		and R.DateOwed		>= NOW
		";

		#endregion


		/// <summary>
		/// Takes a TenantRentId in {0} and returns one row per match. The correlated subquery sums
		/// AmountPaid over the rent rows linked as details, through TenantRentAdHoc, to that master
		/// row. If no detail rows exist, the sum is NULL and SumAdHocPaid becomes 0, without the
		/// master's own payment. Otherwise the master's AmountPaid is added. With a master paying
		/// 100 and details paying 40 and 60, the result is 200. Unlike the constants above, this is
		/// a static field, so it is read at run time and can be reassigned.
		/// </summary>
		public static string
			ALL_PREVIOUS_TENANT_RENT_AD_HOC_PAYMENTS =
			@"
	select
		(
			select
				sum (AmountPaid)
			from
				TenantRent		TR,
				TenantRentAdHoc TRA
			where
				TR.TenantRentId			= TenantRentAdHocRentIdDetail
			and TenantRent.TenantRentId	= TenantRentAdHocRentIdMaster
		)																				as SumAdHocPaid2,
		IIF(SumAdHocPaid2 is NULL, 0, SumAdHocPaid2 + AmountPaid)				as SumAdHocPaid
	from
		TenantRent
	where
	TenantRent.TenantRentId = '{0}'
";

	}
}

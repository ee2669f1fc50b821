/*
 * Brings the database to version 6.3600. It renames one rent-term type and adds early-redemption,
 * early-warning, interest-offset, equity and closure columns to MortgageAndLoan. It also adds
 * deposit-scheme columns to TenantHistory, creates gallery, rate-history, off-plan-deposit and
 * tenancy-deposit-type tables, and inserts Arabic-locale currencies into SysCurrency. Every step
 * is free SQL sent through one PTMDBAccess, and each step has its own try with an empty catch, so
 * a failing step is dropped silently and the next one still runs. The UPDATE of
 * OffsetInterestAgainstRentalIncome must come after the ALTER that adds that column.
 */
namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
	using System.Collections;
	using System.Globalization;

	/// <summary>
	/// Database patch for version 6.3600.
	/// </summary>
	internal class PTMUtilsDBPatch0006_3600 : ALVORIAPatch
	{
        /// <summary>
        /// Scale 4 turns 63600 into 6.3600, the version this patch reports.
        /// </summary>
        private decimal m_version = new decimal(63600, 0, 0, false, 4);

		#region PROPERTIES
        public override decimal ALVORIAPatchVersion
        {
            get
            {
                return m_version;
            }
        }

		#endregion //PROPERTIES

		#region METHODS
        public override void ALVORIAPatchApply(object data)
        {
            PTMDBAccess objDBAccess= new PTMDBAccess();
            string sqlQuery = "";

            try
            {
                // Only the row whose id is the text '8' is renamed. If no row matches, the UPDATE
                // changes nothing.
                sqlQuery = "update TypeTenantRentTerm set TypeTenantRentTermName='Irregular Payment' where TypeTenantRentTermId='8'";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DurationOfCover MEMO NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery =	@"CREATE TABLE PropertyGallery
						(
							PropertyGalleryId				TEXT(16)		NOT	NULL PRIMARY KEY,
							PropertyGalleryPropertyId		TEXT(16)		NOT	NULL,
							PropertyGalleryName				TEXT(255)		NOT	NULL,
							PropertyGalleryDesc				TEXT(255)		NULL
						)";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            //Early redemption
            try
            {
                // The two early-redemption columns are nullable, so existing loans simply hold no
                // value in them.
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN EarlyRedemptionDate DATETIME  NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Early redemption
            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN EarlyRedemptionNotes MEMO  NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN EarlyWarning YESNO NOT NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN EarlyWarningWeeks NUMBER NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN OffsetInterestAgainstRentalIncome YESNO NOT NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            // This has its own try, so it runs every time the patch is applied, even when the
            // ALTER above threw. Each run sets the flag to true on every loan, including loans
            // that already hold false.
            try
            {
                sqlQuery = "update MortgageAndLoan set OffsetInterestAgainstRentalIncome = true";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN MALEquityRelease NUMBER NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoanPayment ADD COLUMN MALMultiDelete YESNO NOT NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN ClosedType TEXT(32) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery =	@"CREATE TABLE MortgageAndLoanRateHistory
						(
							MALRateHistoryId				TEXT(16)		NOT	NULL PRIMARY KEY,
							MALRateHistoryMortgageId		TEXT(16)		NOT	NULL,
							MALRateHistoryDate				DATETIME		NOT	NULL,
							MALRateHistoryRate				NUMERIC(8,2)	NOT NULL
						)";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery =	@"CREATE TABLE PropertyOffPlanDeposit
						(
							POPDId							TEXT(16)		NOT	NULL PRIMARY KEY,
							POPDPropertyId					TEXT(16)		NOT	NULL,
							POPDDate						DATETIME		NOT	NULL,
							POPDAmount						NUMERIC(8,2)	NOT NULL
						)";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                // The CREATE and both seed INSERTs share one try. If the CREATE throws, for
                // example because the table already exists, neither INSERT runs, so a rerun does
                // not add the two rows again. If the first INSERT throws, the second is skipped as
                // well.
                sqlQuery = @"CREATE TABLE TypeTenancyDeposit
						(
							TTDId							TEXT(16)		NOT	NULL PRIMARY KEY,
							TTDName							TEXT(200)		NOT	NULL
						)";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
                objDBAccess.PTMDBExecuteFreeSQL("INSERT INTO TypeTenancyDeposit values ('attd1', 'Insurance-based')");
                objDBAccess.PTMDBExecuteFreeSQL("INSERT INTO TypeTenancyDeposit values ('attd2', 'Custodial')");
            }
            catch { }

            //Deposit 
            try
            {
                // All the Deposit columns below are nullable, and none of them is filled for
                // existing TenantHistory rows.
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositHasScheme YESNO NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositTTDId TEXT(16) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositName TEXT(200) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositAddress MEMO NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositPhone TEXT(128) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositEmail TEXT(128) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositNameContract TEXT(200) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositFee NUMERIC(8,2) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositDurationMonths NUMERIC(8,2) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositIsReturned YESNO NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositReturnedAmount NUMERIC(8,2) NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
            //Deposit 
            try
            {
                sqlQuery = "ALTER TABLE TenantHistory ADD COLUMN DepositReturnedDate DATETIME NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                // Keys are culture names, later passed to CultureInfo, and values are display
                // names. A Hashtable enumerates in hash order, not in the order the entries were
                // added, so the rows reach SysCurrency in no fixed order.
                Hashtable locales = new Hashtable();
                locales.Add("ar-DZ", "Arabic (Algeria)");
                locales.Add("ar-BH", "Arabic (Bahrain)");
                locales.Add("ar-EG", "Arabic (Egypt)");
                locales.Add("ar-IQ", "Arabic (Iraq)");
                locales.Add("ar-JO", "Arabic (Jordan)");
                locales.Add("ar-KW", "Arabic (Kuwait)");
                locales.Add("ar-LB", "Arabic (Lebanon)");
                locales.Add("ar-LY", "Arabic (Libya)");
                locales.Add("ar-MA", "Arabic (Morocco)");
                locales.Add("ar-OM", "Arabic (Oman)");
                locales.Add("ar-QA", "Arabic (Qatar)");
                locales.Add("ar-SA", "Arabic (Saudi Arabia)");
                locales.Add("ar-SY", "Arabic (Syria)");
                locales.Add("ar-TN", "Arabic (Tunisia)");
                locales.Add("ar-AE", "Arabic (United Arab Emirates)");
                locales.Add("ar-YE", "Arabic (Yemen)");

                // The whole loop sits inside one try. The first INSERT that throws, such as one
                // for a currency row already present, ends the loop, and the locales not yet
                // visited are not inserted.
                IDictionaryEnumerator en = locales.GetEnumerator();
                while (en.MoveNext())
                {
                    // The currency symbol comes from the runtime's culture data for each key, so
                    // the stored text depends on the .NET culture tables in use.
                    string culture = new CultureInfo(en.Key.ToString()).NumberFormat.CurrencySymbol.ToString();
                    // The symbol is wrapped in padded brackets. With symbol S and key ar-EG, the
                    // third value becomes "[ S   ]    Arabic (Egypt)", because Format adds one
                    // more space before the display name.
                    culture = "[ " + culture + "   ]   ";
                    // The culture name fills both of the first two columns, and every value is
                    // placed directly into the SQL text.
                    sqlQuery = string.Format("INSERT INTO SysCurrency VALUES ('{0}', '{1}', '{2} {3}')", en.Key, en.Key, culture, en.Value);
                    objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
                }
            }
            catch { }
        }

		#endregion //METHODS
	}
}

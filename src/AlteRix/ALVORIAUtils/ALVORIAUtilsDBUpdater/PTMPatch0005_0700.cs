/*
 * Adds a Deposit column to MortgageAndLoan, an application-form link to Tenant, a PropertyTask
 * table with an index and two later columns, and a TenantRentManagement table, sending one SQL
 * statement at a time through PTMDBAccess. Each statement has its own try with an empty catch. A
 * statement that throws, for example because its column or table already exists, is skipped and
 * the later ones still run.
 */
namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

	/// <summary>
	/// Database patch for version 5.0700.
	/// </summary>
	internal class PTMPatch0005_0700 : ALVORIAPatch
	{
        /// <summary>
        /// Scale 4 divides 50700 by 10^4, giving 5.0700 as the version this patch reports.
        /// </summary>
        private decimal m_version = new decimal(50700, 0, 0, false, 4);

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
            string sqlQuery = "";
            
            PTMDBAccess objDBAccess= new PTMDBAccess();
            
            try
            {
                sqlQuery = "ALTER TABLE MortgageAndLoan ADD COLUMN Deposit CURRENCY NOT NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            // This runs even when the ALTER above fails, and it gives every existing row a zero
            // deposit.
            try
            {
                sqlQuery = "UPDATE MortgageAndLoan SET Deposit = 0";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery ="ALTER TABLE Tenant ADD COLUMN ApplicationFormLink MEMO";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = @"
CREATE TABLE PropertyTask
(
	PropertyTaskId TEXT(16) NOT NULL PRIMARY KEY,
	PropertyId TEXT(16) NOT NULL,
	DateDue DATETIME  NOT NULL,
	Notes MEMO NOT NULL
)";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                // The index and the TenantRentManagement table have separate try blocks, so if the
                // index already exists, the table creation after it still runs.
                sqlQuery = @"CREATE INDEX PropertyId ON PropertyTask(PropertyId ASC)";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {


                sqlQuery = @"
CREATE TABLE TenantRentManagement
(
	TenantRentManagementId TEXT(16) PRIMARY KEY NOT NULL,
	PortfolioId TEXT(16) NOT NULL,
	DisplayOverdueRents YesNo NOT NULL,
	DisplayDueRentsPeriod Long NOT NULL
)
";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            // These two columns are added after the CREATE TABLE above. They therefore also reach
            // a PropertyTask table that existed before this patch ran, when the CREATE itself
            // throws.
            try
            {
                sqlQuery = @"ALTER TABLE PropertyTask ADD COLUMN PropertyTaskIsDone YESNO NOT NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }

            try
            {
                sqlQuery = @"ALTER TABLE PropertyTask ADD COLUMN PropertyTaskPriority NUMBER NULL";
                objDBAccess.PTMDBExecuteFreeSQL(sqlQuery);
            }
            catch { }
        }

		#endregion //METHODS
	}
}

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	using System;
	using AlteRix.PTMUtils.PTMUtilsCommon;
	using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

	/// <summary>
	/// Patch version 0.0005.0100
	/// </summary>
	internal class ALVORIAPatch0005_0100 : ALVORIAPatch
	{
		/// <summary>
		/// This value is what orders the patch against the others and marks it as applied.
		/// </summary>
		private decimal m_version = 5.0100m;

		public ALVORIAPatch0005_0100()
		{
		}

		/// <summary>
		/// Indicates the version of the patch.
		/// </summary>
		public override decimal ALVORIAPatchVersion
		{
			get { return m_version; }
		}

		/// <summary>
		/// Applies the patch to the DB.
		/// </summary>
		public override void ALVORIAPatchApply(object data)
		{
			PTMDBAccess db = new PTMDBAccess();

			try
			{
				// CR 778668. Tenant Drilldown.
				string strSQL;

				// Add the deposit field and initialize it to 0.
				strSQL = "ALTER TABLE MortgageAndLoan ADD COLUMN Deposit CURRENCY NOT NULL";
				// A NOT NULL column added to a populated table is followed by an explicit update
				// so existing rows hold 0 rather than no value.
				db.PTMDBExecuteFreeSQL(strSQL);
				strSQL = "UPDATE MortgageAndLoan SET Deposit = 0";
				db.PTMDBExecuteFreeSQL(strSQL);

				// Add the Application Form Link field.
				strSQL = "ALTER TABLE Tenant ADD COLUMN ApplicationFormLink MEMO";
				db.PTMDBExecuteFreeSQL(strSQL);


				// CR 779939. Due Tasks.
				// Create the Tasks table.
				strSQL = "\r\nCREATE TABLE PropertyTask\r\n(\r\n\tPropertyTaskId TEXT(16) NOT NULL PRIMARY KEY,\r\n\tPropertyId TEXT(16) NOT NULL,\r\n\tDateDue DATETIME  NOT NULL,\r\n\tNotes MEMO NOT NULL\r\n)";
				// The index below depends on this table, so the order of these two statements
				// matters.
				db.PTMDBExecuteFreeSQL(strSQL);

				// Add the Tasks index.
				strSQL = "CREATE INDEX PropertyId ON PropertyTask(PropertyId ASC)";
				db.PTMDBExecuteFreeSQL(strSQL);


				// CR 779942. Rent management.
				strSQL = "\r\nCREATE TABLE TenantRentManagement\r\n(\r\n\tTenantRentManagementId TEXT(16) PRIMARY KEY NOT NULL,\r\n\tPortfolioId TEXT(16) NOT NULL,\r\n\tDisplayOverdueRents YesNo NOT NULL,\r\n\tDisplayDueRentsPeriod Long NOT NULL\r\n)\r\n";
				db.PTMDBExecuteFreeSQL(strSQL);
			}
			catch (Exception e)
			{
				// Any failure stops the remaining statements but is only logged, leaving the
				// schema partly upgraded; rerunning fails again on the steps that already
				// succeeded.
				PTMCSession.LogEventToFile(e.Message);
			}
		}
	}
}

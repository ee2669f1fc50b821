/*
 * Applies the 6.08 schema and data changes in independent steps. Four 2007 IncomeTax rows are
 * inserted. TypeTenantRentTerm gets an nOrder column plus a new row, and PropertyType gets a new
 * row. MortgageAndLoan gets two YESNO columns. An index on PropertyDetail is dropped, and
 * TenantHistory gets an inventoryLink column. Most statements run through ExecuteIgnoringErrors,
 * and the index and inventoryLink steps have their own try blocks. Either way a failing statement,
 * such as an existing row or column on a rerun, is skipped and the later statements still run.
 */
using System;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	internal class ALVORIAUtilsDBPatch0006_0800 : ALVORIAPatch
	{
		private decimal m_version = 6.0800M;

		public override decimal ALVORIAPatchVersion { get { return(m_version); } }

		/// <summary>
		/// Runs one statement and discards any error, so a rejected insert or ALTER does not stop
		/// the statements after it.
		/// </summary>
		private void ExecuteIgnoringErrors(ALVORIAUtilsDB.PTMDBAccess dbAccess, string sql)
		{
			try
			{
				dbAccess.PTMDBExecuteFreeSQL(sql);
			}
			catch{}
		}

		public override void ALVORIAPatchApply(Object data)
		{
			ALVORIAUtilsDB.PTMDBAccess	dbAccess = new ALVORIAUtilsDB.PTMDBAccess();
			string					sql      = "";

			try
			{

				sql = "INSERT INTO IncomeTax VALUES ('200701', 0, 5225, 0, 2007)";
				ExecuteIgnoringErrors(dbAccess, sql);
				sql = "INSERT INTO IncomeTax VALUES ('200702', 5226 , 7455, 10, 2007)";
				ExecuteIgnoringErrors(dbAccess, sql);
				sql = "INSERT INTO IncomeTax VALUES ('200703', 7456 , 39825, 22, 2007)";
				ExecuteIgnoringErrors(dbAccess, sql);
				//watch here - includes an extra band
				sql = "INSERT INTO IncomeTax VALUES ('200704', 39826 , NULL, 40, 2007)";
				ExecuteIgnoringErrors(dbAccess, sql);

				
				// The order is set only when the column is added, so a rerun keeps the stored order.
				try
				{
					sql = "ALTER TABLE TypeTenantRentTerm ADD COLUMN nOrder INT";
					dbAccess.PTMDBExecuteFreeSQL(sql);

					// Each existing row's order is its id times 100. For example, id 3 gets 300,
					// which leaves gaps of 100 between neighbouring ids.
					sql = "UPDATE TypeTenantRentTerm set nOrder = (TypeTenantRentTermId * 100)";

					dbAccess.PTMDBExecuteFreeSQL(sql);
				}
				catch{}

				sql = "insert into TypeTenantRentTerm values(8, 'One-off Payment', 5)";
				ExecuteIgnoringErrors(dbAccess, sql);

				sql = "insert into PropertyType values('none', 'None')";
				ExecuteIgnoringErrors(dbAccess, sql);

				sql = "ALTER TABLE MortgageAndLoan ADD COLUMN Closed YESNO NOT NULL";
				ExecuteIgnoringErrors(dbAccess, sql);

				sql = "ALTER TABLE MortgageAndLoan ADD COLUMN EarlyRedemption YESNO NOT NULL";
				ExecuteIgnoringErrors(dbAccess, sql);
			}
			catch{}	

			// patch #2
			try
			{
				sql = "DROP INDEX PropertyName ON PropertyDetail";
				// Once the index is gone, a rerun fails here and the failure is ignored.
				dbAccess.PTMDBExecuteFreeSQL(sql);
			}
			catch{}	

			// patch #3
			try 
			{
				sql = "ALTER TABLE TenantHistory ADD COLUMN inventoryLink MEMO NULL";
				dbAccess.PTMDBExecuteFreeSQL(sql);
			}
			catch{}

		}
	}
}

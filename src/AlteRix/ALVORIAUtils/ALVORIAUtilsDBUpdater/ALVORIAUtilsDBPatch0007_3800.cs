/*
 * Adds two utility-reading tables and two finance-charge tables, seeds the two lookup tables, and
 * renames the en-IE currency entry. Each table creation, each seed group and the currency update
 * has its own try, so one failure does not stop the later ones. On a rerun, the CREATE TABLE
 * statements fail because the tables exist, and those errors are ignored. The id columns are
 * TEXT(16) primary keys. No foreign key constraints are declared, so the links between tables are
 * not enforced by the schema.
 */
using System;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	internal class ALVORIAUtilsDBPatch0007_3800 : ALVORIAPatch
	{
		private decimal m_version = 7.3800M;

		public override decimal ALVORIAPatchVersion { get { return(m_version); } }

		public override void ALVORIAPatchApply(Object data)
		{
			ALVORIAUtilsDB.PTMDBAccess	dbAccess = new ALVORIAUtilsDB.PTMDBAccess();
			string					sql      = "";

            try
            {
                // The tabs and CRLFs only lay out the statement and are read as whitespace.
                // TenancyUtilityNote is the only column that allows NULL.
                sql = "CREATE TABLE TenancyUtility\r\n" +
                                                "\t\t\t\t\t\t(\r\n" +
                                                    "\t\t\t\t\t\t\tTenancyUtilityId\t\t\t\tTEXT(16)\t\tNOT\tNULL PRIMARY KEY,\r\n" +
                                                    "\t\t\t\t\t\t\tTenancyUtilityTenancyId\t\t\tTEXT(16)\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tTenancyUtilityTypeId\t\t\tTEXT(16)\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tTenancyUtilityReading\t\t\tTEXT(64)\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tTenancyUtilityDate\t\t\t\tDATETIME\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tTenancyUtilityNote\t\t\t\tMEMO\t\t\tNULL\r\n" +
                                                "\t\t\t\t\t\t)";
                dbAccess.PTMDBExecuteFreeSQL(sql);
            }
            catch { }

            try
            {
                sql = "CREATE TABLE TypeTenancyUtility\r\n" +
                                                "\t\t\t\t\t\t(\r\n" +
                                                    "\t\t\t\t\t\t\tTypeTenancyUtilityId\t\t\t\tTEXT(16)\t\tNOT\tNULL PRIMARY KEY,\r\n" +
                                                    "\t\t\t\t\t\t\tTypeTenancyUtilityName\t\t\t\tTEXT(128)\t\tNOT\tNULL\r\n" +
                                                "\t\t\t\t\t\t)";
                dbAccess.PTMDBExecuteFreeSQL(sql);
            }
            catch { }

            try
            {
                // The three inserts share one try. If the first fails, for example because the
                // rows already exist, the other two are skipped as well.
                dbAccess.PTMDBExecuteFreeSQL("insert into TypeTenancyUtility values('id001W', 'Water')");
                dbAccess.PTMDBExecuteFreeSQL("insert into TypeTenancyUtility values('id002G', 'Gas')");
                dbAccess.PTMDBExecuteFreeSQL("insert into TypeTenancyUtility values('id003E', 'Electric')");
            }
            catch { }

            try
            {
                // FinanceChargeValue is the only NUMBER column, and FinanceChargeNote is the only
                // column that allows NULL.
                sql = "CREATE TABLE FinanceCharge\r\n" +
                                                "\t\t\t\t\t\t(\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeId\t\t\t\tTEXT(16)\t\tNOT\tNULL PRIMARY KEY,\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeMALId\t\t\tTEXT(16)\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeTypeId\t\t\tTEXT(16)\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeValue\t\t\tNUMBER\t\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeDate\t\t\tDATETIME\t\tNOT\tNULL,\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeNote\t\t\tMEMO\t\t\tNULL\r\n" +
                                                "\t\t\t\t\t\t)";
                dbAccess.PTMDBExecuteFreeSQL(sql);
            }
            catch { }

            try
            {
                sql = "CREATE TABLE FinanceChargeType\r\n" +
                                                "\t\t\t\t\t\t(\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeTypeId\t\t\t\tTEXT(16)\t\tNOT\tNULL PRIMARY KEY,\r\n" +
                                                    "\t\t\t\t\t\t\tFinanceChargeTypeName\t\t\tTEXT(128)\t\tNOT\tNULL\r\n" +
                                                "\t\t\t\t\t\t)";
                dbAccess.PTMDBExecuteFreeSQL(sql);
            }
            catch { }

            try 
            {
                // If the first insert fails, the second is skipped too, because both are in the
                // same try.
                sql = "insert into FinanceChargeType values('iid001', 'Mortgage Arrangement Fee')";
                dbAccess.PTMDBExecuteFreeSQL(sql);
                
                sql = "insert into FinanceChargeType values('iid002', 'Broker Fees')";
                dbAccess.PTMDBExecuteFreeSQL(sql);
            }
            catch{}

            try 
            {
                // The format string has no placeholders, so String.Format returns it unchanged. If
                // no row has scId 'en-IE', nothing is updated and no error is raised.
                sql = String.Format("UPDATE SysCurrency SET scCurrencyName = '[ €   ]    English (Euro Zone)' WHERE scId='en-IE'");
                dbAccess.PTMDBExecuteFreeSQL(sql);
            }
            catch{}
        }
	}
}

/*
 * Database patch reporting version 4.0000 that creates the TenantRentAdHoc table and then updates
 * the startR value of one IncomeTax row; a failure in either step is only logged.
 */
using System;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
    class PTMPatch0004_0000 : ALVORIAPatch
    {
        override public decimal ALVORIAPatchVersion
        {
            get { return m_version; }
        }

        override public void ALVORIAPatchApply(object data)
        {
            PTMDBAccess access = new PTMDBAccess();
            try
            {
				string szSQL = "\r\n" +
					"CREATE TABLE TenantRentAdHoc\r\n" +
					"(\r\n" +
					"	TenantRentAdHocId\t\t\tTEXT(16)\t\tNOT	NULL PRIMARY KEY,\r\n" +
					"	TenantRentAdHocRentIdMaster\tTEXT(16)\t\tNOT	NULL,\r\n" +
					"	TenantRentAdHocRentIdDetail\tTEXT(16)\t\tNOT	NULL\r\n" +
					")\r\n";

				// If the table already exists, this statement throws, the catch logs it and the
				// IncomeTax update below is skipped.
				access.PTMDBExecuteFreeSQL(szSQL);

                access.PTMDBExecuteFreeSQL("UPDATE IncomeTax set startR = 38336 where IncomeTaxId = 'a044'");
            }
            catch (System.Exception ex)
            {
                PTMCSession.LogEventToFile(ex.Message);
            }
        }

        private decimal m_version = 4.0000m;
    }
}

/*
 * Adds three MEMO report-line columns to Portfolio and fills the first two with fixed text on
 * every row, leaving the third empty. All five statements share one try, so one failure skips the
 * rest. For example, on a rerun the first ALTER fails because the column exists, and the UPDATEs
 * are not run again.
 */
using System;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	internal class ALVORIAUtilsDBPatch0005_0800 : ALVORIAPatch
	{
		private decimal m_version = 5.0800M;

		public override decimal ALVORIAPatchVersion { get { return(m_version); } }

		public override void ALVORIAPatchApply(Object data)
		{
			string				sql = "";
			PTMDBAccess			dbAccess = new PTMDBAccess();

			try
			{
				sql = "ALTER TABLE Portfolio ADD COLUMN ReportLine1 MEMO";
				dbAccess.PTMDBExecuteFreeSQL(sql);
				sql = "ALTER TABLE Portfolio ADD COLUMN ReportLine2 MEMO";
				dbAccess.PTMDBExecuteFreeSQL(sql);
				sql = "ALTER TABLE Portfolio ADD COLUMN ReportLine3 MEMO";
				dbAccess.PTMDBExecuteFreeSQL(sql);
				sql = "UPDATE Portfolio SET ReportLine1='Example Software - Landlord Accounts Made Easy'";
				dbAccess.PTMDBExecuteFreeSQL(sql);
				sql = "UPDATE Portfolio SET ReportLine2='http://www.vendor.example/'";
				dbAccess.PTMDBExecuteFreeSQL(sql);				
			}
			catch {}
		}

	}
}

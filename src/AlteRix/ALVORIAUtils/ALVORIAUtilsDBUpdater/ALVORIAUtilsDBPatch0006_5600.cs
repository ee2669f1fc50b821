/*
 * Schema patch that adds and fills columns, seeds tax-band and portfolio-type rows, and creates a
 * table for stored files. Each step has its own try with an empty catch, so a failing statement,
 * such as adding a column that already exists, is swallowed and the next step still runs. Inside
 * one try, a failure skips the rest of that block. This lets the patch run again on a database
 * that already holds some of the changes.
 */
using System;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	internal class ALVORIAUtilsDBPatch0006_5600 : ALVORIAPatch
	{
		/// <summary>
		/// The decimal constructor with scale 4 turns 65600 into 6.5600.
		/// </summary>
		private decimal m_version = new decimal(65600, 0, 0, false, 4);

		public override decimal ALVORIAPatchVersion
		{
			get { return m_version; }
		}

		public override void ALVORIAPatchApply(object data)
		{
			PTMDBAccess dbaccess = new PTMDBAccess();
			string sql = "";

			// version number
			try
			{
				sql = "ALTER TABLE SysVersion ADD COLUMN VersionNumber NUMBER NULL";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// income tax 07
			try
			{
				// Three bands for 2008 that meet without gaps: 0–5435, 5436–41435, and 41436
				// upward with a NULL upper limit, while the fourth value goes 0, 20, 40. If one
				// insert fails, the inserts after it are skipped.
				sql = "INSERT INTO IncomeTax VALUES ('200801', 0,      5435,  0, 2008)";
				dbaccess.PTMDBExecuteFreeSQL(sql);
				sql = "INSERT INTO IncomeTax VALUES ('200802', 5436, 41435, 20, 2008)";
				dbaccess.PTMDBExecuteFreeSQL(sql);
				sql = "INSERT INTO IncomeTax VALUES ('200803',41436,  NULL, 40, 2008)";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// default portfolio type
			try
			{
				// Runs before the block that creates SysPortfiolioType: if the table doesn't exist
				// yet, this delete throws and the block is skipped; if it does exist, its rows are
				// replaced with the two defaults.
				sql = "delete from SysPortfiolioType";
				dbaccess.PTMDBExecuteFreeSQL(sql);

				sql = "insert into SysPortfiolioType values ('single', 'Single Landlord')";
				dbaccess.PTMDBExecuteFreeSQL(sql);
				sql = "insert into SysPortfiolioType values ('joint',  'Joint Landlords')";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// report header flag
			try
			{
				sql = "ALTER TABLE Portfolio ADD COLUMN PrintReportHeader YesNo NOT NULL";
				dbaccess.PTMDBExecuteFreeSQL(sql);
				sql = "update Portfolio set PrintReportHeader = true";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// secondary tenants
			try
			{
				sql = "ALTER TABLE Tenant ADD COLUMN isSecondaryTenant Number NULL";
				dbaccess.PTMDBExecuteFreeSQL(sql);

				// Every tenant is first set to 0 so none is left NULL; the next statement then
				// sets 1 only where the TenantId appears in TenancyPerson.
				sql = "update Tenant set isSecondaryTenant=0";
				dbaccess.PTMDBExecuteFreeSQL(sql);

				sql = @"update Tenant set isSecondaryTenant=1 where TenantId in 
						(select TenancyPersonTenantId from TenancyPerson)";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// portfolio type
			try
			{
				// If the table already exists, CREATE throws and the inserts and the
				// PortfiolioTypeId column in this block do not run.
				sql = @"CREATE TABLE SysPortfiolioType
						(
							SysPortfiolioTypeId				TEXT(16)		NOT	NULL PRIMARY KEY,
							SysPortfiolioTypeName			TEXT(64)		NOT	NULL
						)";
				dbaccess.PTMDBExecuteFreeSQL(sql);

				sql = "insert into SysPortfiolioType values ('single', 'Single Landlord')";
				dbaccess.PTMDBExecuteFreeSQL(sql);
				sql = "insert into SysPortfiolioType values ('joint',  'Joint Landlords')";
				dbaccess.PTMDBExecuteFreeSQL(sql);

				sql = "ALTER TABLE Portfolio ADD COLUMN PortfiolioTypeId TEXT(16) NULL";
				dbaccess.PTMDBExecuteFreeSQL(sql);
				// Existing portfolios default to 'single', one of the two rows inserted just
				// above.
				sql = "update Portfolio set PortfiolioTypeId='single'";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// property advertisement
			try
			{
				sql = "ALTER TABLE PropertyDetail ADD COLUMN AdvertisementContactId TEXT(16) NULL";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// document store
			try
			{
				sql = @"CREATE TABLE SysBinaries
						(
							SysBinariesId					TEXT(16)		NOT	NULL PRIMARY KEY,
							SysBinariesPortfolioId			TEXT(16)		NOT	NULL,
							SysBinariesCode					TEXT(16)		NOT	NULL,							
							SysBinariesDate					DATETIME		NOT	NULL,
							SysBinariesTitle				TEXT(255)		NOT	NULL,
							SysBinariesDesc					MEMO			NULL,
							SysBinariesFileName				TEXT(255)		NOT	NULL,
							SysBinariesData					OLEOBJECT		NULL,
							SysBinariesIsSystem				YESNO			NOT NULL
						)";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			// Kept apart from the CREATE, so these columns are added whether the table was just
			// made or already existed.
			try
			{
				sql = "ALTER TABLE SysBinaries ADD COLUMN SysBinariesPropertyId TEXT(16) NULL";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
			try
			{
				sql = "ALTER TABLE SysBinaries ADD COLUMN SysBinariesTenantId TEXT(16) NULL";
				dbaccess.PTMDBExecuteFreeSQL(sql);
			}
			catch
			{
			}
		}
	}
}

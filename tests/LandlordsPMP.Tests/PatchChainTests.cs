/*
 * Runs the program's patch chain on a fresh database, checks the version and seed data it reaches,
 * then checks that a second run adds nothing. Each test ships ptm_cfg.xml, switches to a fresh
 * database and clears the saved application version before patching. DatabaseVersion and Count
 * read the results through the program's own session and access classes.
 */
using System;
using System.Data;
using System.Reflection;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater;
using AlteRix.PTMUtils.PTMUtilsCommon;
using Xunit;

namespace LandlordsPMP.Tests
{
    [Collection("Database")]
    public class PatchChainTests
    {
        static decimal DatabaseVersion()
        {
            // Stores -1 in the non-public static DBVersion and reads it back; the tests expect
            // patch versions from that read, not the -1 stored.
            PropertyInfo p = typeof(PTMCSession).GetProperty("DBVersion", BindingFlags.Static | BindingFlags.NonPublic);
            p.SetValue(null, -1m, null);
            return (decimal)p.GetValue(null, null);
        }

        static int Count(string sql)
        {
            // Reads the first column of the first row, as a count(*) query returns it.
            return Convert.ToInt32(new PTMDBAccess().TableDataLoadFreeSQL(sql, "c", null).Rows[0][0]);
        }

        [Fact]
        public void AFreshDatabaseReachesTheCurrentVersionOnceThroughThePatchChain()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            DatabaseFixture.UseFreshDatabase();
            // A fresh install: no application version saved yet
            PTMCSettingsProvider.Settings.ApplicationVersion = int.MinValue;
            decimal newest = 0;
            // Starting from 0, newest ends as the highest version among the fixture's patches.
            foreach (ALVORIAPatch p in DatabaseFixture.Patches()) newest = Math.Max(newest, p.ALVORIAPatchVersion);
            Assert.True(DatabaseVersion() < 3m);

            new ALVORIAPatchBase().ApplyAllPatches();

            Assert.Equal(newest, DatabaseVersion());
            Assert.Equal(newest, PTMCSettingsProvider.Settings.ApplicationVersion);
            DataTable version = new PTMDBAccess().TableDataLoad(PTMDBTables.SysVersion, null, false);
            Assert.Equal(AlteRix.ALVORIAUtils.ALVORIAUtilsLicence.PTMLicensePackageType.PTMCurrentPackageType, version.Rows[0]["VersionPackageType"]);
            Assert.Equal(3, Count("select count(*) from IncomeTax where TaxYear = 2008"));
            Assert.Equal(20m, new PTMDBAccess().TableDataLoad(PTMDBTables.IncomeTax, new PTMDBParameterSimple("IncomeTaxId", "200802"), false).Rows[0]["vPercent"]);
            Assert.Equal("Irregular Payment", new PTMDBAccess().TableDataLoad(PTMDBTables.TypeTenantRentTerm, new PTMDBParameterSimple("TypeTenantRentTermId", "8"), false).Rows[0]["TypeTenantRentTermName"]);
            int countries = Count("select count(*) from Country");
            int currencies = Count("select count(*) from SysCurrency");
            Assert.True(countries > 200);
            Assert.Equal(1, Count("select count(*) from SysCurrency where scId = 'en-GB'"));

            // A second run at the current version must change nothing: the version, the 2008 bands
            // and the country and currency counts all stay as they were.
            new ALVORIAPatchBase().ApplyAllPatches();

            Assert.Equal(newest, DatabaseVersion());
            Assert.Equal(3, Count("select count(*) from IncomeTax where TaxYear = 2008"));
            Assert.Equal(countries, Count("select count(*) from Country"));
            Assert.Equal(currencies, Count("select count(*) from SysCurrency"));
        }

        [Fact]
        public void ATaxBandLeftByAnEarlierRunStillLetsThePatchAddTheLoanColumns()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            DatabaseFixture.UseFreshDatabase();
            PTMCSettingsProvider.Settings.ApplicationVersion = int.MinValue;
            // A 2007 band is left as if by an earlier run, so it is already present when the
            // patches start.
            new PTMDBAccess().PTMDBExecuteFreeSQL("INSERT INTO IncomeTax VALUES ('200701', 0, 5225, 0, 2007)");

            new ALVORIAPatchBase().ApplyAllPatches();

            DataColumnCollection loan = new PTMDBAccess().TableDataLoadEmpty(PTMDBTables.MortgageAndLoan).Columns;
            Assert.True(loan.Contains("Closed") && loan.Contains("EarlyRedemption"));
            // Four 2007 bands in all, the inserted one included, together with the loan columns,
            // show that the chain got past that row.
            Assert.Equal(4, Count("select count(*) from IncomeTax where TaxYear = 2007"));
        }
    }
}

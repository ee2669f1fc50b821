/*
 * Checks the program's data layer on the current test database: every SQL constant found by
 * reflection must run, rows must round-trip through save and delete, and Jet date and string
 * functions must give Jet's results. SqlConstants yields named SQL texts lazily. The first test
 * fills each text with a key and a year, then runs it inside a transaction that is rolled back
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// xUnit runs classes in the same collection one after another, so these tests don't interleave
    /// their work on the shared database.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests
    {
        /// <summary>
        /// Matches text that opens, after any whitespace or parentheses, with a statement word in
        /// any case: "(SELECT x" matches, "selection" does not.
        /// </summary>
        static readonly Regex Statement = new Regex(@"^[\s(]*(select|insert|update|delete)\b", RegexOptions.IgnoreCase);

        /// <summary>The SQL constants of PTMDBSQL, PTMReportSQL and the report classes.</summary>
        static IEnumerable<KeyValuePair<string, string>> SqlConstants()
        {
            // Scans every type of the program assembly and yields one entry for each text that
            // DatabaseFixture.Filled returns for a field, keyed Type.Field.
            foreach (Type t in typeof(PTMDBSQL).Assembly.GetTypes())
            {
                // The null check covers types in the global namespace, whose Namespace is null.
                if (t != typeof(PTMDBSQL) && (t.Namespace == null || !t.Namespace.EndsWith(".ReportClasses"))) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    // GetRawConstantValue needs a const field, so the literal check must come
                    // before the cast.
                    if (!f.IsLiteral || f.FieldType != typeof(string)) continue;
                    if (!Statement.IsMatch((string)f.GetRawConstantValue())) continue;
                    foreach (string sql in DatabaseFixture.Filled(f)) yield return new KeyValuePair<string, string>(t.Name + "." + f.Name, sql);
                }
            }
        }

        [Fact]
        public void EverySqlConstantRunsOnAFreshDatabase()
        {
            DatabaseFixture.UseCurrentDatabase();
            PTMDBAccess db = new PTMDBAccess();
            List<string> failed = new List<string>();
            int count = 0;
            foreach (KeyValuePair<string, string> c in SqlConstants())
            {
                count++;
                // The callers' string.Format gives '{0}' a key and a bare {0} a year
                string sql = Regex.Replace(Regex.Replace(c.Value, @"'\{\d+\}'", "'a24'"), @"\{\d+\}", "2008");
                // The rollback runs after both a success and a caught failure, so each statement's
                // changes never reach the next statement or later tests.
                db.TransactionStart();
                try
                {
                    db.PTMDBExecuteFreeSQL(sql);
                }
                catch (Exception e)
                {
                    // Keeps only the message text before a line starting "SQL:", joined onto one
                    // line.
                    failed.Add(c.Key + ": " + e.Message.Split(new string[] { "\nSQL:" }, StringSplitOptions.None)[0].Replace("\n", " "));
                }
                db.TransactionRollBack();
            }
            // A floor on the count, so a scan that finds nothing can't pass with zero failures.
            Assert.True(count > 80, "only " + count + " SQL constants found");
            Assert.True(failed.Count == 0, string.Join(Environment.NewLine, failed.ToArray()));
        }

        [Fact]
        public void RowsAreSavedReadBackAndDeletedThroughTheCommandBuilder()
        {
            DatabaseFixture.UseCurrentDatabase();
            PTMDBAccess db = new PTMDBAccess();
            // Even the empty load holds one row, with RoomIsHabitable false; the test fills that
            // row and adds a second.
            DataTable rooms = db.TableDataLoadEmpty(PTMDBTables.Room);
            Assert.Equal(typeof(bool), rooms.Columns["RoomIsHabitable"].DataType);
            Assert.Equal(false, rooms.Rows[0]["RoomIsHabitable"]);
            rooms.Rows[0]["PropertyId"] = "p1";
            rooms.Rows[0]["RoomName"] = "Front bedroom";
            rooms.Rows[0]["RoomIsHabitable"] = true;
            rooms.Rows[0]["Width"] = 3.25m;
            DataRow second = rooms.NewRow();
            second["PropertyId"] = "p1";
            second["RoomName"] = "Kitchen";
            second["RoomIsHabitable"] = false;
            rooms.Rows.Add(second);
            db.TransactionStart();
            // RoomId is never set here; the read-back expects the save to have filled it with a
            // 16-character key.
            db.TableDataSave(rooms, "RoomId", null);
            db.TransactionCommit();

            Assert.Equal(2, db.TableDataRecordCount(PTMDBTables.Room, new PTMDBParameterSimple("PropertyId", "p1")));
            DataTable front = db.TableDataLoad(PTMDBTables.Room, new PTMDBParameterSimple("RoomName", "Front bedroom"), false);
            Assert.Equal(16, front.Rows[0]["RoomId"].ToString().Length);
            Assert.True((bool)front.Rows[0]["RoomIsHabitable"]);
            Assert.Equal(3.25m, (decimal)front.Rows[0]["Width"]);

            front.Rows[0]["Notes"] = "South facing";
            db.TransactionStart();
            db.TableDataSave(front, "RoomId", null);
            db.TransactionCommit();
            Assert.Equal("South facing", db.TableDataLoad(PTMDBTables.Room, new PTMDBParameterSimple("RoomName", "Front bedroom"), false).Rows[0]["Notes"]);
            // The kitchen has no Width, so the maximum for p1 is the front bedroom's 3.25.
            Assert.Equal(3.25m, db.TableLoadMaxValue(PTMDBTables.Room, "Width", new PTMDBParameterSimple("PropertyId", "p1")));

            // The rolled-back delete leaves both rows. The null filter counts the whole table, so
            // this count also needs Room to hold no other rows.
            db.TransactionStart();
            db.TableDataDelete(PTMDBTables.Room, "RoomId", new PTMDBParameterSimple("PropertyId", "p1"), null);
            db.TransactionRollBack();
            Assert.Equal(2, db.TableDataRecordCount(PTMDBTables.Room, null));

            db.TransactionStart();
            db.TableDataDelete(PTMDBTables.Room, "RoomId", new PTMDBParameterSimple("RoomName", "Kitchen"), null);
            db.TransactionCommit();
            Assert.Equal(1, db.TableDataRecordCount(PTMDBTables.Room, null));
        }

        [Fact]
        public void JetFunctionsGiveTheValuesJetGives()
        {
            DatabaseFixture.UseCurrentDatabase();
            PTMDBAccess db = new PTMDBAccess();
            // The values bind in order to @PARAM_1 and @PARAM_2, which are 31 Dec 2007 23:00 and 1
            // Jan 2008 01:00, two hours apart.
            DataTable t = db.TableDataLoadFreeSQL(
                "select DateDiff('d', @PARAM_1, @PARAM_2) as dd, DateDiff('m', @PARAM_1, @PARAM_2) as mm, " +
                "DateDiff('yyyy', @PARAM_1, @PARAM_2) as yy, DateDiff('m', #01/31/2008#, #03/01/2008#) as m2, " +
                "DateAdd('m', 1, #01/31/2008#) as am, DateAdd('d', -1, @PARAM_2) as ad, DateAdd('yyyy', 1, #02/29/2008#) as ay, " +
                "DateSerial(2008, 14, 0) as ds, DateSerial(2008, 4, 6) as dt, Year(@PARAM_2) as yr, " +
                "IIF(DateDiff('d', NOW, DateAdd('d', 7, NOW)) = 7, True, False) as wk from SysVersion",
                "f", new ArrayList { new DateTime(2007, 12, 31, 23, 0, 0), new DateTime(2008, 1, 1, 1, 0, 0) });
            DataRow r = t.Rows[0];
            // DateDiff counts boundaries crossed, not time elapsed, so two hours give 1 day, 1
            // month and 1 year, and 31 Jan to 1 Mar gives 2 months.
            Assert.Equal(1, r["dd"]);
            Assert.Equal(1, r["mm"]);
            Assert.Equal(1, r["yy"]);
            Assert.Equal(2, r["m2"]);
            // DateAdd clamps to the month's end: 31 Jan plus a month is 29 Feb 2008, and 29 Feb
            // 2008 plus a year is 28 Feb 2009; taking a day away keeps the 01:00 time.
            Assert.Equal(new DateTime(2008, 2, 29), r["am"]);
            Assert.Equal(new DateTime(2007, 12, 31, 1, 0, 0), r["ad"]);
            Assert.Equal(new DateTime(2009, 2, 28), r["ay"]);
            // Month 14 of 2008 rolls into February 2009, and day 0 is the day before its first,
            // which is 31 Jan 2009.
            Assert.Equal(new DateTime(2009, 1, 31), r["ds"]);
            Assert.Equal(new DateTime(2008, 4, 6), r["dt"]);
            Assert.Equal(2008, r["yr"]);
            Assert.Equal(1, r["wk"]);
        }

        [Fact]
        public void PlusJoinsStringsAsJetDoes()
        {
            DatabaseFixture.UseCurrentDatabase();
            DataRow r = new PTMDBAccess().TableDataLoadFreeSQL(
                "select (FName + ' ' + LName) as n, (@PARAM_1 + ' ' + LName) as z, 2 + 3 as v, LName + IIF(1 = 1, ' (Ad-Hoc)', '') as a from SysVersion, " +
                "(select 'Ann' as FName, 'Lee' as LName) as x", "p", new ArrayList { DBNull.Value }).Rows[0];
            Assert.Equal("Ann Lee", r["n"]);
            // A null operand makes the whole joined string null.
            Assert.Equal(DBNull.Value, r["z"]);
            Assert.Equal(5, Convert.ToInt32(r["v"]));
            Assert.Equal("Lee (Ad-Hoc)", r["a"]);
        }
    }
}

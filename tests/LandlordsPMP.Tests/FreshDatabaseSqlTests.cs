/*
 * Runs every SQL constant on a temporary copy of the database in the freshdb folder, straight
 * through OleDb types taken from the assembly aliased pmp, not the program's access class. Each
 * text is filled as in DatabaseTests and run inside a transaction that is rolled back. Errors
 * naming a missing table or column count as misses; any other error counts as a failure. The copy
 * is deleted when the run ends, pass or fail.
 */
extern alias pmp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using Xunit;
using OleDbCommand = pmp::System.Data.OleDb.OleDbCommand;
using OleDbConnection = pmp::System.Data.OleDb.OleDbConnection;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// The program's SQL constants on the database that the build makes, before any patch: the
    /// Jet SQL of each one is taken, and the only misses are tables and columns that the patches
    /// add (the patched database runs them all, in DatabaseTests).
    /// </summary>
    public class FreshDatabaseSqlTests
    {
        /// <summary>
        /// Unlike the pattern in DatabaseTests, this one allows no opening parenthesis, so
        /// constants that start with one are not run here.
        /// </summary>
        static readonly Regex Statement = new Regex(@"^\s*(select|insert|update|delete)\b", RegexOptions.IgnoreCase);
        static readonly Regex PatchMiss = new Regex(@"no such (table|column): [\w.]+");

        [Fact]
        public void EverySqlConstantIsTakenByTheFreshDatabase()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(FreshDatabaseSqlTests).Assembly.CodeBase).LocalPath);
            // A unique temp name leaves the shipped file unchanged and keeps separate runs from
            // colliding.
            string file = Path.Combine(Path.GetTempPath(), "fresh_" + Guid.NewGuid().ToString("N") + ".mdb");
            File.Copy(Path.Combine(dir, "freshdb", "LPMPDB.mdb"), file);
            List<string> failed = new List<string>();
            int count = 0, misses = 0;
            OleDbConnection conn = new OleDbConnection("Provider=\"Microsoft.Jet.OLEDB.4.0\";Data Source=\"" + file + "\";Jet OLEDB:Engine Type=4");
            conn.Open();
            try
            {
                foreach (Type t in typeof(PTMDBSQL).Assembly.GetTypes())
                {
                    if (t != typeof(PTMDBSQL) && (t.Namespace == null || !t.Namespace.EndsWith(".ReportClasses"))) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsLiteral || f.FieldType != typeof(string) || !Statement.IsMatch((string)f.GetRawConstantValue())) continue;
                        foreach (string filled in DatabaseFixture.Filled(f))
                        {
                            count++;
                            string sql = Regex.Replace(Regex.Replace(filled, @"'\{\d+\}'", "'a24'"), @"\{\d+\}", "2008");
                            var tx = conn.BeginTransaction();
                            try
                            {
                                new OleDbCommand(sql, conn, tx).ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                // A message such as "no such column: Room.Notes" counts as a miss
                                // rather than a failure.
                                if (PatchMiss.IsMatch(e.Message)) misses++;
                                else failed.Add(t.Name + "." + f.Name + ": " + e.Message.Split(new string[] { "\nSQL:" }, StringSplitOptions.None)[0].Replace("\n", " "));
                            }
                            tx.Rollback();
                        }
                    }
                }
            }
            finally
            {
                conn.Close();
                File.Delete(file);
            }
            Assert.True(count > 80, "only " + count + " SQL constants found");
            // Misses must stay under a quarter of the count, using integer division: with 90
            // texts, 90 / 4 is 22, so at most 21 misses pass.
            Assert.True(misses < count / 4, misses + " of " + count + " SQL constants miss a table or column");
            Assert.True(failed.Count == 0, string.Join(Environment.NewLine, failed.ToArray()));
        }
    }
}

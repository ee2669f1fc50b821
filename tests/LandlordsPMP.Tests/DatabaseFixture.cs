using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// Puts a fresh copy of the database that the build makes from the schema script where
    /// PTMCSession opens it (beside the running exe), optionally brought to the current version by
    /// the program's own patches.
    /// </summary>
    public static class DatabaseFixture
    {
        static string s_current;

        public static string SessionDatabasePath
        {
            get
            {
                object session = typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
                return Path.Combine(Application.StartupPath, ((PTMCSession)session).DataBaseFileName);
            }
        }

        static string TestFolder
        {
            get { return Path.GetDirectoryName(new Uri(typeof(DatabaseFixture).Assembly.CodeBase).LocalPath); }
        }

        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>
        /// Under dotnet test the process is the SDK's shared test host, whose folder would be
        /// Application.StartupPath (PTMCSession's root) for every run on the machine. Mono is told
        /// that the program's copy beside the tests is what runs, so each run keeps to its own folder.
        /// </summary>
        [ModuleInitializer]
        internal static void RunFromTestFolder()
        {
            string[] args = Environment.GetCommandLineArgs();
            args[0] = Path.Combine(TestFolder, "LandlordsPMP.exe");
            try
            {
                mono_runtime_set_main_args(args.Length, args);
            }
            catch (EntryPointNotFoundException)
            {
            }
            catch (DllNotFoundException)
            {
            }
        }

        static string FreshFile
        {
            get { return Path.Combine(TestFolder, "freshdb", "LPMPDB.mdb"); }
        }

        /// <summary>Puts a file that the build ships beside the exe (e.g. ptm_cfg.xml) beside the running one.</summary>
        public static void ShipBesideExe(string fileName)
        {
            string target = Path.Combine(Application.StartupPath, fileName);
            if (Path.GetFullPath(target) != Path.Combine(TestFolder, fileName)) File.Copy(Path.Combine(TestFolder, fileName), target, true);
        }

        /// <summary>The database as the build makes it, before any patch.</summary>
        public static void UseFreshDatabase()
        {
            PTMCSession.DbConnectionClose();
            File.Copy(FreshFile, SessionDatabasePath, true);
        }

        /// <summary>
        /// The database at the current version: the fresh one with every schema patch applied in
        /// version order (the licence patch 7.1700 touches no table and is left out).
        /// </summary>
        public static void UseCurrentDatabase()
        {
            lock (typeof(DatabaseFixture))
            {
                if (s_current == null)
                {
                    UseFreshDatabase();
                    foreach (ALVORIAPatch patch in Patches())
                        if (patch.GetType().Name != "ALVORIAUtilsDBPatch0007_1700") patch.ALVORIAPatchApply(null);
                    PTMCSession.DbConnectionClose();
                    s_current = Path.Combine(Path.GetDirectoryName(FreshFile), "current.mdb");
                    File.Copy(SessionDatabasePath, s_current, true);
                }
                PTMCSession.DbConnectionClose();
                File.Copy(s_current, SessionDatabasePath, true);
            }
        }

        /// <summary>
        /// A SQL constant as its class runs it: a template's #1 line is filled as
        /// ALVORIAReportMortgageLoanAnalyzer fills it (nothing for all dates, else its date conditions).
        /// </summary>
        public static IEnumerable<string> Filled(FieldInfo field)
        {
            string sql = (string)field.GetRawConstantValue();
            if (!Regex.IsMatch(sql, @"^\s*#1\s*$", RegexOptions.Multiline))
            {
                yield return sql;
                yield break;
            }
            yield return sql.Replace("#1", "");
            if (field.Name == "SQL_MORTGAGE_LOAN_WITH_DETAILS")
                yield return sql.Replace("#1", (string)field.DeclaringType.GetField("SQL_LOAN_WITH_DETAILS_PARAMS", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue());
        }

        public static ALVORIAPatch[] Patches()
        {
            System.Collections.Generic.List<ALVORIAPatch> list = new System.Collections.Generic.List<ALVORIAPatch>();
            foreach (Type t in typeof(ALVORIAPatch).Assembly.GetTypes())
                if (t.BaseType == typeof(ALVORIAPatch)) list.Add((ALVORIAPatch)Activator.CreateInstance(t, true));
            list.Sort((a, b) => a.ALVORIAPatchVersion.CompareTo(b.ALVORIAPatchVersion));
            return list.ToArray();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The C# 9 module initializer mark, which .NET Framework 4.8 does not ship.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

/*
 * Checks that every resource key the program's windows look up exists, and that the config
 * reader's options come out in the form the code expects. Recorder replaces the decorator's three
 * resource Hashtables for the length of one test and notes each key that comes back null. Every
 * concrete form and user control in the program's assembly is then constructed and shown, while a
 * timer cancels the modal dialogs they open. Missing keys and construction failures are gathered
 * and reported in one assert, and the finally block puts plain Hashtables back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// Every resource id that the program's forms and controls ask for is in ptm_cfg.xml, and the
    /// config reader gives its options as the code uses them.
    /// </summary>
    [Collection("Database")]
    public class ResourceTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The decorator's table, noting each key asked for and not found (still answered null).</summary>
        class Recorder : Hashtable
        {
            /// <summary>
            /// One set shared by all three recorders; each entry is prefixed with its table's kind.
            /// </summary>
            readonly SortedSet<string> m_Missed;
            readonly string m_Kind;
            /// <summary>
            /// base(table) copies the decorator's entries into this Hashtable, and the original
            /// table is left unchanged.
            /// </summary>
            public Recorder(Hashtable table, string kind, SortedSet<string> missed) : base(table) { m_Kind = kind; m_Missed = missed; }
            public override object this[object key]
            {
                get
                {
                    object o = base[key];
                    // The Hashtable indexer returns null for a missing key, so a key stored with a
                    // null value is recorded as missed as well.
                    if (o == null) m_Missed.Add(m_Kind + key);
                    return o;
                }
                set { base[key] = value; }
            }
        }

        static object Static(Type t, string name)
        {
            // Reads a static property of any visibility, such as the decorator's Instance.
            return t.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null);
        }

        public ResourceTests()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
        }

        [Fact]
        public void EveryFormAndControlFindsTheResourcesItAsksFor()
        {
            DatabaseFixture.UseCurrentDatabase();
            // Same session setup as PropertyManagerTests.Start: a main form if there is none, and
            // the default portfolio as the current one.
            PTMCSession session = (PTMCSession)Static(typeof(PTMCSession), "SessionInstance");
            if (session.MainForm == null) session.MainForm = new Form();
            DataTable p = new PTMDBAccess().TableDataLoad("Portfolio", new PTMDBParameterSimple("DefaultP", true), false);
            session.Portfolio = new PTMCPortfolio(p.Rows[0]);

            SortedSet<string> missed = new SortedSet<string>();
            List<string> failed = new List<string>();
            object decorator = Static(typeof(PTMGUIDecorator), "Instance");
            // Pairs of decorator field name and the prefix that marks, in the report, which table
            // missed a key.
            string[][] tables = { new[] { "htResDef", "" }, new[] { "htResReports", "report " }, new[] { "htResGrids", "grid " } };
            foreach (string[] t in tables)
            {
                FieldInfo f = typeof(PTMGUIDecorator).GetField(t[0], Any);
                // The decorator's field now points at a recorder holding a copy of its table, so
                // lookups go through the override.
                f.SetValue(decorator, new Recorder((Hashtable)f.GetValue(decorator), t[1], missed));
            }

            Form current = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && f.Modal && f != current) f.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            try
            {
                // Only concrete, non-generic forms and user controls from the assembly that holds
                // PTMCSession are tried.
                IEnumerable<Type> types = typeof(PTMCSession).Assembly.GetTypes().Where(t => !t.IsAbstract && !t.ContainsGenericParameters
                    && (typeof(Form).IsAssignableFrom(t) || typeof(UserControl).IsAssignableFrom(t)));
                // Ordered by full name so that failures are listed in the same order on every run.
                foreach (Type t in types.OrderBy(t => t.FullName))
                {
                    try
                    {
                        // as the program does: the parameterless constructor, or the one its callers use with each flag off and on
                        ConstructorInfo ctor = t.GetConstructor(Any, null, Type.EmptyTypes, null) ?? t.GetConstructors().First();
                        // A constructor with any bool parameter is run twice, with the flag false
                        // and then true, so both branches do their lookups.
                        foreach (bool flag in ctor.GetParameters().Any(a => a.ParameterType == typeof(bool)) ? new[] { false, true } : new[] { false })
                        {
                            // Bool parameters get the flag and every other parameter gets "". A
                            // parameter that takes no string makes Invoke throw, and the type is
                            // then listed as not created.
                            Control c = (Control)ctor.Invoke(ctor.GetParameters().Select(a => a.ParameterType == typeof(bool) ? (object)flag : "").ToArray());
                            AlteRix.ALVORIAEntity.FormBaseSelector selector = c as AlteRix.ALVORIAEntity.FormBaseSelector;
                            if (selector != null)
                            {
                                // set up as the inventory report's property selector sets it
                                selector.EntitySelectorGridName = "PropertyDetail";
                                selector.EntitySelectorPKColumnName = "PropertyId";
                                selector.EntitySelectorTitleTag = "1189";
                                selector.EntitySelectorCommentTag = "1190";
                                selector.EntitySelectorGridSource = new PTMDBAccess().TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PortfolioId", session.Portfolio.PortfolioID), false);
                            }
                            // A control that is not a form is hosted in a blank form so that it
                            // can be shown.
                            current = c as Form ?? new Form();
                            if (!(c is Form)) current.Controls.Add(c);
                            // Container forms get an MDI parent, shown first, unless they are MDI
                            // containers themselves.
                            if (c is AlteRix.ALVORIAEntity.FormBaseContainer && !current.IsMdiContainer)
                            {
                                current.MdiParent = new Form { IsMdiContainer = true };
                                current.MdiParent.Show();
                            }
                            current.Show();
                            // DoEvents lets load and layout handlers run, which is when the
                            // resource lookups happen.
                            Application.DoEvents();
                            (current.MdiParent ?? current).Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        // Reflection wraps constructor exceptions, so the inner exception is
                        // reported when there is one.
                        failed.Add(t.FullName + ": " + (e.InnerException ?? e).ToString());
                    }
                }
            }
            finally
            {
                timer.Dispose();
                foreach (string[] t in tables)
                {
                    FieldInfo f = typeof(PTMGUIDecorator).GetField(t[0], Any);
                    // Each recorder is replaced by a plain Hashtable copied from it, so lookups
                    // after this test are no longer recorded.
                    f.SetValue(decorator, new Hashtable((Hashtable)f.GetValue(decorator)));
                }
            }
            // A single assert lists both the missing keys and the failed types in its message.
            Assert.True(missed.Count == 0 && failed.Count == 0, "Missing resource ids: " + string.Join(", ", missed) + "\nTypes not created: " + string.Join("\n", failed));
        }

        [Fact]
        public void ConfigReaderGivesTheOptionsAsTheCodeUsesThem()
        {
            PTMCConfigReader reader = new PTMCConfigReader();
            reader.ReadConfiguration();
            Assert.Equal("dd/MM/yyyy", reader.DateFormatFull);
            Assert.Equal("en-GB", reader.LocaleCode);
            Assert.Equal("00/00/0000", reader.DateFormatEmpty);
            DateTime start = new DateTime(DateTime.Today.Year, 4, 6);
            // Tax years start on 6 April. Before that day the current one began the previous year;
            // for example, in March the expected start is 6 April of last year, and from 6 April
            // on it is this year's 6 April.
            Assert.Equal(DateTime.Now < start ? start.AddYears(-1) : start, reader.CurrentTaxYearStartDate);

            // the decorator applies the locale to the culture that formats money
            ((PTMGUIDecorator)Static(typeof(PTMGUIDecorator), "Instance")).CurrentCurrency = reader.LocaleCode;
            // With the en-GB culture, 1234.5m formats as "£1,234.50".
            Assert.Equal("£1,234.50", 1234.5m.ToString("C"));
        }
    }
}

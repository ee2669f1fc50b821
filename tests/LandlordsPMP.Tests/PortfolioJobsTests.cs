/*
 * Drives the program's portfolio forms in-process against a copy of the current database, and
 * checks the rows they leave behind. It reaches the non-public session singleton and private
 * members through reflection. A WinForms timer answers the modal dialogs that would otherwise
 * block the test thread. The constructor points the data layer at the database and resets the
 * session's portfolio, and Dispose restores the saved main form and an empty portfolio. RunWizard
 * creates the portfolios that later asserts look up by name or key, and WithAnswers wraps every
 * call that can open a password dialog or message box. The "Database" collection keeps these tests
 * from running in parallel with the other classes that share the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.ALVORIAEntityControls;
using ZalmeRel.ALVORIAEntityForms;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// Portfolio jobs through the program's own classes on a copy of the current database: the
    /// quick start wizard, the password checks, the default portfolio at start and the delete.
    /// </summary>
    [Collection("Database")]
    public class PortfolioJobsTests : IDisposable
    {
        /// <summary>
        /// Instance members of any visibility, so that reflection lookups reach private fields and
        /// methods as well as public ones.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// The session's main form as it was found at construction, kept so that Dispose can put it
        /// back after a test has replaced it through MainForm().
        /// </summary>
        readonly Form m_mainForm;

        public PortfolioJobsTests()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            DatabaseFixture.UseCurrentDatabase();
            m_mainForm = Session.MainForm;
            // Each test starts with an empty PTMCPortfolio in the session, so no portfolio made
            // current by an earlier test is still current.
            Session.Portfolio = new PTMCPortfolio();
        }

        public void Dispose()
        {
            // Restores the main form and empties the portfolio so that later tests in the
            // collection do not see this test's forms or current portfolio.
            Session.MainForm = m_mainForm;
            Session.Portfolio = new PTMCPortfolio();
        }

        static PTMCSession Session
        {
            // SessionInstance is a static non-public property, so it is read by reflection with a
            // null target on every access.
            get { return (PTMCSession)typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null); }
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            // Controls.Find with true searches nested containers too, and [0] throws when nothing
            // matches, so a renamed control fails the test right here.
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Depth-first search that returns the first non-label control whose Tag, as a string,
        /// equals tag, or null when none does. Skipping labels means only an editor is returned.
        /// </summary>
        static Control Tagged(Control root, string tag)
        {
            foreach (Control c in root.Controls)
            {
                // Tags such as "1053" are compared as strings, so a numeric Tag matches as well.
                if (c.Tag != null && c.Tag.ToString() == tag && !(c is Label)) return c;
                Control inner = Tagged(c, tag);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>Types into an editor as the user does: the value reaches the bound row.</summary>
        static void Enter(Control c, object value)
        {
            ((DevExpress.XtraEditors.BaseEdit)c).EditValue = value;
            // WriteValue pushes the editor's current value into the bound data source now, as
            // leaving the field would. Without it, the row could still hold its old value when a
            // button is pressed.
            foreach (Binding b in c.DataBindings) b.WriteValue();
        }

        /// <summary>
        /// Runs the action while answering the modal windows it opens: a password dialog gets the
        /// password and OK, the licence's trial dialog is closed, a message box is answered OK.
        /// Returns the texts of the messages shown.
        /// </summary>
        static List<string> WithAnswers(string password, Action action)
        {
            // messages collects the text of each message box. seen makes each dialog get answered
            // only once. boxOpen records whether a message box was visible on the previous tick.
            List<string> messages = new List<string>();
            List<Form> seen = new List<Form>();
            bool boxOpen = false;
            // A WinForms Timer ticks on the UI thread's message loop, and that loop keeps running
            // inside the modal loop started by action. So the handler runs while action() is
            // blocked in ShowDialog.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                List<Form> open = new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms));
                // box is true when any visible open form has a type name containing "MessageBox".
                bool box = open.Exists(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                foreach (Form f in open)
                {
                    // a password dialog still open after its message was answered: the password was refused
                    if (f.Visible && (f is FormDialogPortfolioPassword || f is FormDialogLoginPassword) && seen.Contains(f) && !box && boxOpen) f.DialogResult = DialogResult.Cancel;
                    // Hidden forms, modeless forms and forms already handled are left alone.
                    if (!f.Visible || !f.Modal || seen.Contains(f)) continue;
                    seen.Add(f);
                    if (f is FormDialogLoginPassword || f is FormDialogPortfolioPassword)
                    {
                        Form dialog = f;
                        // BeginInvoke queues the typing and the clicks to run after this tick
                        // handler returns. The dialog's handlers, which may open a message box
                        // with its own modal loop, then run from the message loop and not nested
                        // inside the tick.
                        f.BeginInvoke((MethodInvoker)delegate
                        {
                            Find<Control>(dialog, "textEdit1").Text = password;
                            // Only the buttons that this dialog type has are clicked, since Find
                            // returns an empty array for a name it lacks.
                            foreach (Control b in dialog.Controls.Find("simpleButtonOk", true)) ((Button)b).PerformClick();
                            foreach (Control b in dialog.Controls.Find("simpleButton2", true)) ((Button)b).PerformClick();
                        });
                    }
                    else if (f.GetType().Name.Contains("MessageBox"))
                    {
                        // The message box's text is read by reflection from every string field
                        // whose name contains "text", so one box may add more than one string.
                        foreach (FieldInfo fi in f.GetType().GetFields(Any))
                            if (fi.FieldType == typeof(string) && fi.Name.Contains("text")) messages.Add((string)fi.GetValue(f));
                        // Setting DialogResult on a modal form closes it, and ShowDialog returns
                        // that value to the caller; Yes is used here.
                        f.DialogResult = DialogResult.Yes;
                    }
                    else f.DialogResult = DialogResult.Cancel;
                }
                // Stored after the loop so that the next tick can tell that a box has just closed.
                // For example: tick 1 fills the password dialog; tick 2 sees the refusal box,
                // answers it and sets boxOpen; on tick 3 the box is gone but the dialog is still
                // visible, so it is cancelled.
                boxOpen = box;
            };
            timer.Start();
            // The finally block stops and disposes the timer even when action throws, so no
            // handler keeps answering forms in later tests.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }

        static DataRow Portfolio(string name)
        {
            // Loads the Portfolio rows with that name and returns the first one, or null when
            // there is none. Duplicate names are not checked, so the first row wins.
            DataTable t = new PTMDBAccess().TableDataLoad("Portfolio", new PTMDBParameterSimple("Name", name), false);
            return t.Rows.Count == 0 ? null : t.Rows[0];
        }

        /// <summary>A portfolio and its first property, made through the wizard's two pages.</summary>
        static string RunWizard(string name, string password, string property)
        {
            // Show rather than ShowDialog keeps the wizard modeless, so the test can drive it from
            // the same thread without a modal loop.
            using (FormDialogWizzard wizard = new FormDialogWizzard())
            {
                wizard.Show();
                Control page1 = Find<Control>(wizard, "ucEntityWizzard01Portfolio1");
                Control page2 = Find<Control>(wizard, "ucEntityWizzard02Property1");
                Enter(Tagged(page1, "Portfolio.Name"), name);
                Enter(Tagged(page1, "Portfolio.PortfolioPassword"), password);
                // The field tagged "1053" gets the same password as Portfolio.PortfolioPassword.
                // When the two differ, the wizard stays on page 1, as
                // WizardKeepsThePortfolioPageWhenThePasswordsDiffer checks.
                Enter(Tagged(page1, "1053"), password);
                Find<Button>(wizard, "simpleButtonNext").PerformClick();
                // A visible page 2 proves that Next passed the first page's checks.
                Assert.True(page2.Visible);
                Enter(Tagged(page2, "PropertyDetail.PropertyName"), property);
                Control furnishing = Tagged(page2, "PropertyDetail.TypePropertyFurnitureId");
                ((AlteRix.PTMUI.UILookUpSelector)furnishing).EditValue = "1";
                foreach (Binding b in furnishing.DataBindings) b.WriteValue();
                Find<Button>(wizard, "simpleButtonFinish").PerformClick();
                // Finish must close the wizard with OK. Its PortfolioId is the new portfolio's
                // key, which callers use to find the saved rows.
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                return wizard.PortfolioId;
            }
        }

        static Form MainForm()
        {
            // FormMain is built by reflection from the assembly that holds FormDialogWizzard,
            // using its full name. It is registered as the session's main form, and Dispose later
            // restores the original.
            Form main = (Form)Activator.CreateInstance(typeof(FormDialogWizzard).Assembly.GetType("ZalmeRel.ALVORIAEntityForms.FormMain"));
            Session.MainForm = main;
            return main;
        }

        [Fact]
        public void WizardSavesAPortfolioAndItsPropertyThatTheSelectDialogLists()
        {
            // Alpha gets an empty password; only the key is kept, for the asserts that follow.
            string id = RunWizard("Alpha", "", "Flat 1");

            DataRow alpha = Portfolio("Alpha");
            Assert.Equal(id, alpha["PortfolioId"].ToString());
            // The property saved on the wizard's second page must be stored under the new
            // portfolio's key.
            DataTable properties = new PTMDBAccess().TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PortfolioId", id), false);
            Assert.Equal("Flat 1", properties.Rows[0]["PropertyName"].ToString());

            using (FormDialogPortfolioSelect select = new FormDialogPortfolioSelect())
            {
                select.Show();
                ListBox list = Find<ListBox>(select, "listBoxControl1");
                List<string> ids = new List<string>();
                foreach (object item in list.Items) ids.Add(((DataRowView)item)["PortfolioId"].ToString());
                Assert.Contains(id, ids);
                // It opens on the first portfolio, and OK makes that one current
                Find<Button>(select, "simpleButtonOk").PerformClick();
                // The copied database may hold other portfolios, so the one made current is
                // whichever the list shows first, not necessarily Alpha.
                Assert.Equal(ids[0], Session.Portfolio.PortfolioID);
            }

            // With Alpha current, picking a portfolio whose password is then refused keeps Alpha
            string beta = RunWizard("Beta", "pw", "House 2");
            // Alpha is made current straight from its row, without the select dialog.
            Session.Portfolio = new PTMCPortfolio(alpha);
            using (FormDialogPortfolioSelect select = new FormDialogPortfolioSelect())
            {
                select.Show();
                ListBox list = Find<ListBox>(select, "listBoxControl1");
                for (int i = 0; i < list.Items.Count; i++)
                    if (((DataRowView)list.Items[i])["PortfolioId"].ToString() == beta) list.SelectedIndex = i;
                // "wrong" is typed into Beta's password dialog. WithAnswers cancels the dialog
                // once the refusal message has been answered.
                WithAnswers("wrong", () => Find<Button>(select, "simpleButtonOk").PerformClick());
                Assert.Equal(id, Session.Portfolio.PortfolioID);
                Find<Button>(select, "simpleButtonCancel").PerformClick();
            }
            // Checked again after the dialog is disposed, so that closing it with Cancel changes
            // nothing either.
            Assert.Equal(id, Session.Portfolio.PortfolioID);
        }

        [Fact]
        public void WizardKeepsThePortfolioPageWhenThePasswordsDiffer()
        {
            using (FormDialogWizzard wizard = new FormDialogWizzard())
            {
                wizard.Show();
                Control page1 = Find<Control>(wizard, "ucEntityWizzard01Portfolio1");
                Enter(Tagged(page1, "Portfolio.Name"), "Gamma");
                Enter(Tagged(page1, "Portfolio.PortfolioPassword"), "one");
                Enter(Tagged(page1, "1053"), "two");
                // No password dialog is expected, so null is passed; the mismatch message box is
                // answered and its text collected.
                List<string> messages = WithAnswers(null, () => Find<Button>(wizard, "simpleButtonNext").PerformClick());
                Assert.True(page1.Visible);
                // An empty PortfolioId together with the missing Gamma row below shows that
                // nothing was saved.
                Assert.Equal("", wizard.PortfolioId);
                Assert.NotEmpty(messages);
            }
            Assert.Null(Portfolio("Gamma"));
        }

        [Fact]
        public void PasswordDialogsAcceptOnlyTheStoredPassword()
        {
            // "abd" differs from the stored "abc" only in its last character.
            foreach (string typed in new string[] { "abc", "abd" })
            {
                using (FormDialogPortfolioPassword dialog = new FormDialogPortfolioPassword("abc"))
                {
                    dialog.Show();
                    Find<Control>(dialog, "textEdit1").Text = typed;
                    // OK is wrapped in WithAnswers because a wrong password may open a message
                    // box.
                    WithAnswers(null, () => Find<Button>(dialog, "simpleButtonOk").PerformClick());
                    // True only for the exact stored text: "abc" gives true, and "abd" gives
                    // false.
                    Assert.Equal(typed == "abc", dialog.IsValidPasswordEntered());
                }
            }
        }

        [Fact]
        public void DefaultPortfolioLoadsAtStartOnlyWithItsPassword()
        {
            RunWizard("Alpha", "", "Flat 1");
            string beta = RunWizard("Beta", "pw", "House 2");
            DataTable all = new PTMDBAccess().TableDataLoad("Portfolio", null, false);
            // DefaultP becomes true on Beta's row and false on every other row, so Beta is the
            // only default.
            foreach (DataRow r in all.Rows) r["DefaultP"] = r["PortfolioId"].ToString() == beta;
            PTMDBAccess db = new PTMDBAccess();
            // The edited table is saved inside a transaction, keyed by PortfolioId.
            db.TransactionStart();
            db.TableDataSave(all, "PortfolioId", null);
            db.TransactionCommit();

            using (Form main = MainForm())
            {
                MethodInfo load = main.GetType().GetMethod("PortFolioLoad", Any);
                // PortFolioLoad is non-public and takes one argument, passed as null. When the
                // wrong password is given, the session keeps the empty portfolio set by the
                // constructor, whose id is "".
                WithAnswers("wrong", () => load.Invoke(main, new object[] { null }));
                Assert.Equal("", Session.Portfolio.PortfolioID);

                // The same call with Beta's password "pw" makes Beta current.
                WithAnswers("pw", () => load.Invoke(main, new object[] { null }));
                Assert.Equal(beta, Session.Portfolio.PortfolioID);
                // statusBarPanel1 is a private field of the main form, read by reflection to check
                // that it shows the loaded portfolio's name.
                StatusBarPanel status = (StatusBarPanel)main.GetType().GetField("statusBarPanel1", Any).GetValue(main);
                Assert.Contains("Beta", status.Text);
            }
        }

        [Fact]
        public void DeleteIsRefusedWithAWrongPasswordAndTakesThePropertiesWithTheRightOne()
        {
            string id = RunWizard("Alpha", "Abc1", "Flat 1");
            using (Form main = MainForm())
            using (Form host = new Form())
            {
                UCEntityPortfolio control = new UCEntityPortfolio();
                host.Controls.Add(control);
                host.Show();
                // The layout is decorated before the portfolio is loaded, in that order.
                control.DecorateLayout();
                control.EntityDataLoad(id);

                // deleted starts as true, so the assert below proves that the call returned false.
                bool deleted = true;
                WithAnswers("Abd1", () => deleted = control.EntityDataDelete());
                Assert.False(deleted);
                Assert.NotNull(Portfolio("Alpha"));

                // With the right password, the portfolio row is removed and so are the
                // PropertyDetail rows under its key.
                WithAnswers("Abc1", () => deleted = control.EntityDataDelete());
                Assert.True(deleted);
                Assert.Null(Portfolio("Alpha"));
                Assert.Equal(0, new PTMDBAccess().TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PortfolioId", id), false).Rows.Count);
            }
        }
    }
}

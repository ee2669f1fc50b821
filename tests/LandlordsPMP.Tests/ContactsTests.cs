/*
 * Tests for the contact jobs, each run on its own copy of the current database with the default
 * portfolio loaded into the session. The constructor ships the config file, copies the database
 * and points the Outlook store at a temporary file, and Dispose puts the old store back.
 * AddContact fills a new-contact panel as a user would and saves it; Messages runs any step while
 * a timer closes the modal boxes it opens and records their text. Each test then reads the stored
 * rows back through Load and checks them, or checks what the contact forms show. The Database
 * collection keeps these tests from running alongside one another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsOutlook;
using ZalmeRel.ALVORIAEntityControls;
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMReports.ReportClasses;
using Xunit;
using Application = System.Windows.Forms.Application;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// The contact jobs (add, edit and delete with the portfolio flag, the contact list report,
    /// export to and import from Outlook) run through the program's own classes on a copy of the
    /// current database, with Outlook's stand-in keeping its items in a scratch file.
    /// </summary>
    [Collection("Database")]
    public class ContactsTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test instance its own Outlook store, so contacts exported
        /// in one test never show up in another.
        /// </summary>
        readonly string _store = Path.Combine(Path.GetTempPath(), "outlook-" + Guid.NewGuid().ToString("N") + ".xml");
        /// <summary>
        /// The store file that was in use before this test, which Dispose puts back.
        /// </summary>
        readonly string _savedStore;
        /// <summary>
        /// The id of the default portfolio, compared with spcPortfolioId on the link rows that
        /// saves and imports create.
        /// </summary>
        readonly string _portfolioId;

        public ContactsTests()
        {
            // The config file has to be beside the running exe before the session opens the
            // database.
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            // Copies the cached current database over the session's file, so contacts added by an
            // earlier test are gone.
            DatabaseFixture.UseCurrentDatabase();
            // Loads the portfolio rows whose DefaultP is true; Rows[0] throws if there are none,
            // and the constructor then fails.
            DataTable portfolio = new PTMDBAccess().TableDataLoad("Portfolio", new PTMDBParameterSimple("DefaultP", true), false);
            // SessionInstance is static and non-public, so it is read by reflection. Setting its
            // Portfolio is what links saved contacts to this portfolio.
            object session = typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
            ((PTMCSession)session).Portfolio = new PTMCPortfolio(portfolio.Rows[0]);
            _portfolioId = ((PTMCSession)session).Portfolio.PortfolioID;
            // The old store file is saved before it is replaced, or Dispose could not restore it.
            _savedStore = Outlook.Application.StoreFile;
            Outlook.Application.StoreFile = _store;
        }

        public void Dispose()
        {
            Outlook.Application.StoreFile = _savedStore;
            // File.Delete does not throw when the file was never created.
            File.Delete(_store);
        }

        /// <summary>
        /// Searches every nested control (searchAllChildren is true) and takes the first match; an
        /// unknown name throws IndexOutOfRangeException.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static string Text(string id)
        {
            // The flags cover both a public and a non-public Instance property. The returned
            // resource text is what the tests compare message boxes against.
            PTMGUIDecorator decorator = (PTMGUIDecorator)typeof(PTMGUIDecorator).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null);
            return decorator.GetResourceDef(id).resourceText;
        }

        /// <summary>Runs the action, closing each message box it opens and noting its text.</summary>
        static List<string> Messages(Action action)
        {
            // Texts in the order the boxes appeared.
            List<string> seen = new List<string>();
            // Forms already answered, so a box that is still closing on a later tick is not
            // recorded twice.
            List<Form> done = new List<Form>();
            // A Windows Forms timer ticks on the UI thread through the message loop, so it still
            // fires while a modal box runs its own loop inside the action.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // Copied first because closing a form changes OpenForms during the loop.
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms) open.Add(f);
                foreach (Form f in open)
                {
                    // Only visible modal forms are answered. Host forms opened with Show are not
                    // modal and are left alone.
                    if (!f.Visible || !f.Modal || done.Contains(f)) continue;
                    done.Add(f);
                    seen.Add(MessageText(f));
                    // Setting DialogResult on a modal form closes it and lets the action carry on.
                    f.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            // The finally stops the timer even when the action throws, so it cannot close boxes
            // opened later.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        static string MessageText(Control c)
        {
            // Mono's message box draws its text itself and keeps it in a field
            FieldInfo f = c.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // Other forms fall back to their caption text.
            return f != null ? (string)f.GetValue(c) : c.Text;
        }

        /// <summary>The contact panel on a form, showing a new contact, as the contact manager shows it.</summary>
        static UCEntityContact NewContactPanel(out Form host)
        {
            // The panel gets a shown parent form before DecorateLayout and EntityDataLoad run;
            // loading the empty key gives a blank contact.
            host = new Form();
            UCEntityContact panel = new UCEntityContact();
            host.Controls.Add(panel);
            host.Show();
            panel.DecorateLayout();
            panel.EntityDataLoad("");
            return panel;
        }

        /// <summary>Types into an editor of the panel as the user does.</summary>
        static void Type(Control panel, string editor, string text)
        {
            // Writes to the editor's first child control, which is where the typed text goes.
            Find<Control>(panel, editor).Controls[0].Text = text;
        }

        /// <summary>
        /// Returns the new primary key when EntityDataSave succeeds and null when it refuses. The
        /// messages list holds every box shown during the save. The street "2 Mill Lane" and city
        /// "Hull" are fixed here; the export and report tests expect them.
        /// </summary>
        static string AddContact(string name, string email, bool ofThisPortfolio, out List<string> messages)
        {
            Form host;
            UCEntityContact panel = NewContactPanel(out host);
            Type(panel, "textEdit3", name);
            Type(panel, "textEdit10", email);
            Type(panel, "textEdit13", "2 Mill Lane");
            Type(panel, "textEdit2", "Hull");
            // Checked creates a SysPortfolioContact link to the session portfolio on save, and
            // unchecked creates none; the flag test checks both cases.
            Find<DevExpress.XtraEditors.CheckEdit>(panel, "checkEdit1").Checked = ofThisPortfolio;
            bool saved = false;
            messages = Messages(() => saved = panel.EntityDataSave());
            // The key is read before the host form and its panel are disposed.
            string id = saved ? panel.EntityPrimaryKeyValue : null;
            host.Dispose();
            return id;
        }

        static DataTable Load(string table, string column, string value)
        {
            return new PTMDBAccess().TableDataLoad(table, new PTMDBParameterSimple(column, value), false);
        }

        [Fact]
        public void ImportCopiesNewOutlookContactsWithTheirAddressIntoThePortfolio()
        {
            // Seeds the Outlook store with two contacts. The second has only its name parts,
            // e-mail and city.
            ALVORIAOutlookManager.ExportContactsToOutlook(new[]
            {
                new ALVORIAOutlookContact("Lee Plumbing", "Plumber", "Ms", "Ann", "Lee", "A", "0113 1", "0777 1", "0113 2",
                    "ann@example.com", "http://www.lee.example.com", "Leeds", "West Yorkshire", "United Kingdom", "LS1 1AA",
                    "1 High St" + Environment.NewLine + "Flat 2", "Fixes pipes"),
                new ALVORIAOutlookContact("", "", "", "Bob", "Stone", "", "", "", "", "bob@example.com", "", "York", "", "", "", "", ""),
            });

            FormDialogContactsImport dialog = new FormDialogContactsImport();
            // Opening the dialog must show no message box.
            Assert.Empty(Messages(() => dialog.Show()));
            Assert.Equal(2, Find<DevExpress.XtraEditors.CheckedListBoxControl>(dialog, "checkedListBoxControl1").ItemCount);
            // simpleButton2 runs the import on the listed contacts.
            Assert.Empty(Messages(() => Find<Button>(dialog, "simpleButton2").PerformClick()));
            Assert.True(dialog.ContactsImported);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);

            DataRow lee = Load("Contact", "ContactName", "Lee Plumbing").Rows[0];
            Assert.Equal(new object[] { "Plumber", "Ann", "Lee", "A", "0113 1", "0777 1", "0113 2", "ann@example.com", "http://www.lee.example.com", "Fixes pipes" },
                new object[] { lee["Occupation"], lee["FName"], lee["LName"], lee["Initials"], lee["Tel"], lee["Mobile"], lee["ContactFax"], lee["Email"], lee["ContactWebSite"], lee["Notes"] });
            // The title is stored as an id into TypeContactTitle, so it is checked through that
            // table's name.
            Assert.Equal("Ms", Load("TypeContactTitle", "TypeContactTitleId", lee["ContactTitleTypeId"].ToString()).Rows[0]["TypeContactTitleName"]);
            DataRow address = Load("Address", "AddressId", lee["AddressId"].ToString()).Rows[0];
            Assert.Equal(new object[] { "1 High St", "Flat 2", "Leeds", "West Yorkshire", "United Kingdom", "LS1 1AA" },
                new object[] { address["Line1"], address["Line2"], address["City"], address["County"], address["Country"], address["PostCode"] });
            foreach (string name in new[] { "Lee Plumbing", "Bob Stone" })
            {
                // Both imported contacts, including the sparse one, must be linked to the session
                // portfolio.
                DataTable links = Load("SysPortfolioContact", "spcContactId", Load("Contact", "ContactName", name).Rows[0]["ContactId"].ToString());
                Assert.Equal(_portfolioId, links.Rows[0]["spcPortfolioId"]);
            }

            // Contacts already stored are not offered again
            FormDialogContactsImport again = new FormDialogContactsImport();
            // A second dialog opened after the import must list nothing and keep simpleButton2
            // disabled.
            Assert.Empty(Messages(() => again.Show()));
            Assert.Equal(0, Find<DevExpress.XtraEditors.CheckedListBoxControl>(again, "checkedListBoxControl1").ItemCount);
            Assert.False(Find<Button>(again, "simpleButton2").Enabled);
            again.Dispose();
        }

        [Fact]
        public void ExportSendsOnlyContactsThatOutlookLacks()
        {
            List<string> messages;
            // Both contacts are saved with the portfolio flag set, so both are candidates for
            // export.
            AddContact("Harness Builders", "info@builders.example.com", true, out messages);
            AddContact("Mill Glaziers", "", true, out messages);
            // Outlook already holds the glaziers (matched by name; an Outlook entry is compared only when it has an e-mail)
            ALVORIAOutlookManager.ExportContactsToOutlook(new[] { new ALVORIAOutlookContact("Mill Glaziers", "", "", "", "", "", "", "", "", "sales@glaziers.example.com", "", "", "", "", "", "", "") });

            // Only the builders should be offered, because the glaziers already match an Outlook
            // entry by name.
            FormDialogContactsExport dialog = new FormDialogContactsExport();
            Assert.Empty(Messages(() => dialog.Show()));
            DevExpress.XtraEditors.CheckedListBoxControl list = Find<DevExpress.XtraEditors.CheckedListBoxControl>(dialog, "checkedListBoxControl1");
            Assert.Equal(1, list.ItemCount);
            Assert.Empty(Messages(() => Find<Button>(dialog, "simpleButton2").PerformClick()));

            ArrayList outlook = ALVORIAOutlookManager.GetAllContacts();
            // Index 0 is the glaziers entry seeded first, so the exported builders are expected at
            // index 1.
            ALVORIAOutlookContact exported = (ALVORIAOutlookContact)outlook[1];
            Assert.Equal(new[] { "Harness Builders", "info@builders.example.com", "Hull", "2 Mill Lane" },
                new[] { exported.FileAs, exported.Email1Address, exported.BusinessAddressCity, exported.BusinessAddressStreet });
        }

        [Fact]
        public void ContactsShowInThePortfolioTheyAreFlaggedFor()
        {
            List<string> messages;
            string ours = AddContact("Lee Plumbing", "ann@example.com", true, out messages);
            string other = AddContact("Bob Stone", "", false, out messages);

            // The flagged contact has one link to this portfolio, and the unflagged one has none.
            Assert.Equal(_portfolioId, Load("SysPortfolioContact", "spcContactId", ours).Rows[0]["spcPortfolioId"]);
            Assert.Equal(0, Load("SysPortfolioContact", "spcContactId", other).Rows.Count);

            // The contact manager lists both, marking which belong to the portfolio
            FormMainContact manager = new FormMainContact();
            Assert.Empty(Messages(() => manager.Show()));
            DataTable shown = (DataTable)Find<DevExpress.XtraGrid.GridControl>(manager, "gridControl1").DataSource;
            // PortfolioVisibility is read from the grid's bound table, picking each row by its
            // ContactId.
            Assert.Equal(true, shown.Select("ContactId = '" + ours + "'")[0]["PortfolioVisibility"]);
            Assert.Equal(false, shown.Select("ContactId = '" + other + "'")[0]["PortfolioVisibility"]);
            manager.Dispose();
        }

        [Fact]
        public void ContactFilterPickedInTheGridHoldsInTheCardsAndBack()
        {
            List<string> messages;
            // One name is a prefix of the other, so an exact-match filter for "#1" must not also
            // keep "#10".
            AddContact("Unit #1 Lettings", "", true, out messages);
            AddContact("Unit #10 Lettings", "", true, out messages);
            FormMainContact manager = new FormMainContact();
            Assert.Empty(Messages(() => manager.Show()));
            DevExpress.XtraGrid.GridControl grid = Find<DevExpress.XtraGrid.GridControl>(manager, "gridControl1");
            // RowFilter is read through reflection on ColumnView and set on the grid's main view,
            // the way a filter picked from the column menu would be.
            System.Reflection.PropertyInfo filter = typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetProperty("RowFilter");
            // Reads the bound table rather than the view, so the check passes only if the list was
            // reloaded with the filter.
            Func<string> shown = () =>
            {
                List<string> names = new List<string>();
                foreach (DataRow row in ((DataTable)grid.DataSource).Rows) names.Add((string)row["ContactName"]);
                return string.Join("|", names.ToArray());
            };

            // a name picked from the column's filter menu, then the card view, which reloads by the filter
            filter.SetValue(grid.MainView, "[ContactName] = 'Unit #1 Lettings'", null);
            // simpleButtonCancel switches to the card view. Only the filtered contact may remain
            // in the reloaded data.
            Assert.Empty(Messages(() => Find<Button>(manager, "simpleButtonCancel").PerformClick()));
            Assert.Equal("Unit #1 Lettings", shown());
            // back in the grid, a filter picked now reloads the list by it
            Assert.Empty(Messages(() => Find<Button>(manager, "simpleButton1").PerformClick()));
            filter.SetValue(grid.MainView, "[ContactName] = 'Unit #10 Lettings'", null);
            Assert.Equal("Unit #10 Lettings", shown());
            manager.Dispose();
        }

        [Fact]
        public void ContactsWithoutNameBadEmailOrTakenNameAreNotSaved()
        {
            List<string> messages;
            // An empty name is refused with exactly one box; its text is not checked.
            Assert.Null(AddContact("", "", true, out messages));
            Assert.Single(messages);
            Assert.Null(AddContact("Lee Plumbing", "not-an-email", true, out messages));
            // A malformed e-mail is refused with resource text 5020.
            Assert.Equal(new[] { Text("5020") }, messages);
            Assert.NotNull(AddContact("Lee Plumbing", "ann@example.com", true, out messages));
            // A second contact with a name already stored is refused with resource text 5016, and
            // only the first row stays.
            Assert.Null(AddContact("Lee Plumbing", "", true, out messages));
            Assert.Equal(new[] { Text("5016") }, messages);
            Assert.Equal(1, Load("Contact", "ContactName", "Lee Plumbing").Rows.Count);
        }

        [Fact]
        public void ContactInUseIsKeptAndAnUnusedOneGoesWithItsAddressAndPortfolioLink()
        {
            List<string> messages;
            string used = AddContact("Lee Plumbing", "", true, out messages);
            string unused = AddContact("Bob Stone", "", true, out messages);
            PTMDBAccess db = new PTMDBAccess();
            // The empty table is expected to come with one new row. Setting its ContactId to the
            // first contact makes that contact in use.
            DataTable valuation = db.TableDataLoadEmpty("Valuation");
            valuation.Rows[0]["ContactId"] = used;
            db.TransactionStart();
            // The valuation is saved inside a transaction that is started and committed around it.
            db.TableDataSave(valuation, "ValuationId", null);
            db.TransactionCommit();

            foreach (string id in new[] { used, unused })
            {
                Form host;
                UCEntityContact panel = NewContactPanel(out host);
                // Replaces the blank contact with the stored one before the delete.
                panel.EntityDataLoad(id);
                // The address id is read before the delete, so its row can still be checked
                // afterwards.
                string addressId = Load("Contact", "ContactId", id).Rows[0]["AddressId"].ToString();
                bool deleted = false;
                messages = Messages(() => deleted = panel.EntityDataDelete());
                host.Dispose();
                Assert.Equal(id == unused, deleted);
                // The unused contact is deleted with no box shown. The used one is kept, with one
                // box showing resource text 5017.
                Assert.Equal(id == unused ? new string[0] : new[] { Text("5017") }, messages.ToArray());
                // 0 rows left for the unused contact and 1 for the used one, checked in the
                // contact, address and link tables.
                int left = id == unused ? 0 : 1;
                Assert.Equal(left, Load("Contact", "ContactId", id).Rows.Count);
                Assert.Equal(left, Load("Address", "AddressId", addressId).Rows.Count);
                Assert.Equal(left, Load("SysPortfolioContact", "spcContactId", id).Rows.Count);
            }
        }

        [Fact]
        public void ContactListReportWindowShowsEveryContactWithItsAddressOnOneLineAndExportsIt()
        {
            // Copies every report file from the test folder's PTMRep folder beside the running
            // exe.
            foreach (string f in Directory.GetFiles(Path.Combine(DatabaseFixture.TestFolder, "PTMRep")))
                DatabaseFixture.ShipBesideExe(Path.Combine("PTMRep", Path.GetFileName(f)));
            List<string> messages;
            // Not flagged for the portfolio, yet expected in the report because it lists every
            // contact.
            AddContact("Mill Glaziers", "", false, out messages);
            string harness = AddContact("Harness Builders", "", true, out messages);
            PTMDBAccess db = new PTMDBAccess();
            DataTable contact = Load("Contact", "ContactId", harness);
            // The first and last names are given so the report can show "Ann Lee".
            contact.Rows[0]["FName"] = "Ann";
            contact.Rows[0]["LName"] = "Lee";
            db.TransactionStart();
            db.TableDataSave(contact, "ContactId", null);
            db.TransactionCommit();

            // the report button of the contact manager, answering Outlook's "report or export" with the report
            Form main = new Form { IsMdiContainer = true };
            main.Show();
            object session = typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
            session.GetType().GetProperty("MainForm").SetValue(session, main, null);
            Form host;
            UCEntityContact panel = NewContactPanel(out host);
            // The private click handler is invoked with a null sender. Exactly one box must
            // appear, and the timer answers it with OK.
            Assert.Single(Messages(() => typeof(UCEntityContact).GetMethod("simpleButton1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, EventArgs.Empty })));
            host.Dispose();
            // Exactly one MDI child must have opened, and it must be a FormReport.
            Form window = Assert.IsType<ZalmeRel.ALVORIAReports.ReportForms.FormReport>(Assert.Single(main.MdiChildren));
            // Processes queued window messages before the viewer's document is read.
            Application.DoEvents();

            // viewer1 is a private field of the report form, read by reflection.
            DataDynamics.ActiveReports.Document.Document document = ((DataDynamics.ActiveReports.Viewer.Viewer)typeof(ZalmeRel.ALVORIAReports.ReportForms.FormReport)
                .GetField("viewer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).Document;
            List<string> texts = new List<string>();
            // The text of every item on every page, joined with bars, so a value that fills a
            // whole item appears as |value|.
            foreach (DataDynamics.ActiveReports.Document.Page page in document.Pages)
                foreach (DataDynamics.ActiveReports.Document.PageItem item in page.Items) texts.Add(item.Text);
            string shown = string.Join("|", texts.ToArray());
            // The builders must come before the glaziers; the joined text is printed if they do
            // not.
            Assert.True(shown.IndexOf("Harness Builders") < shown.IndexOf("Mill Glaziers"), shown);
            Assert.Contains("|Ann Lee|", shown);
            // The street and city from AddContact are expected on one line, each followed by a
            // comma.
            Assert.Contains("|2 Mill Lane, Hull,|", shown);

            // A uniquely named temporary HTML file, deleted once its text has been read.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
            new DataDynamics.ActiveReports.Export.Html.HtmlExport().Export(document, file);
            string html = File.ReadAllText(file);
            File.Delete(file);
            main.Dispose();
            // Each value must fill a whole table cell in the export.
            foreach (string value in new[] { "Harness Builders", "Mill Glaziers", "Ann Lee", "2 Mill Lane, Hull," })
                Assert.Contains("<td>" + value + "</td>", html);
        }
    }
}

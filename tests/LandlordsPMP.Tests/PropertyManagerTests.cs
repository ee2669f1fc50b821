/*
 * Drives the property manager's entity dialogs and pages on a freshly patched database, then
 * checks the result with count queries against the tables. Start resets the database, runs the
 * patch chain, puts the default portfolio into the session and saves one property. SaveDialog
 * opens a dialog modally, while a timer fills the dialog's editors through private field names and
 * presses toolbar items by tag. Answering gathers the text of each message box raised along the
 * way. Field, SetField and Call walk up the base types, because private members declared on a base
 * class are not found through the derived type.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.ALVORIAEntityControls;
using ZalmeRel.ALVORIAEntityForms;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// The property manager's jobs through its own forms, as FormMainPropertyDetail opens them
    /// for the current portfolio, and the rules they rest on.
    /// </summary>
    [Collection("Database")]
    public class PropertyManagerTests
    {
        /// <summary>
        /// Instance members of any visibility, combined with DeclaredOnly below so that the helpers
        /// look at one type at a time.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static PTMCSession Session
        {
            get { return (PTMCSession)typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null); }
        }

        static object Field(object o, string name)
        {
            // Each type up the chain is searched, most derived first, and the first field with
            // that name wins. MissingFieldException is thrown when no type declares the field.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        static void SetField(object o, string name, object value)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(o, value); return; }
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Overloads are matched by name and argument count only, not by parameter types, and the
        /// first one found with that count is invoked.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(name);
        }

        static int Count(string sql)
        {
            // Runs free SQL into a table named "c" and returns the first column of the first row.
            // Convert.ToInt32 accepts whatever numeric type the provider returns for count(*).
            return Convert.ToInt32(new PTMDBAccess().TableDataLoadFreeSQL(sql, "c", null).Rows[0][0]);
        }

        /// <summary>
        /// Loads the table with an empty key and relies on it returning at least one row, which
        /// fill then fills. After the transaction, the key is read back from the table that
        /// TableDataSave returns, so the caller gets the key as stored.
        /// </summary>
        static string Save(string table, string key, Action<DataRow> fill)
        {
            PTMDBAccess db = new PTMDBAccess();
            DataTable t = db.TableDataLoad(table, new PTMDBParameterSimple(key, ""), true);
            fill(t.Rows[0]);
            db.TransactionStart();
            t = db.TableDataSave(t, key, null);
            db.TransactionCommit();
            return t.Rows[0][key].ToString();
        }

        /// <summary>The patched database, the default portfolio in the session, one property.</summary>
        static string Start(string propertyName)
        {
            // The database as the program finds it after its start: fresh, brought up by the patch chain
            DatabaseFixture.UseFreshDatabase();
            // int.MinValue is the lowest int, so no version that the patch chain compares against
            // is below it.
            PTMCSettingsProvider.Settings.ApplicationVersion = int.MinValue;
            new AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater.ALVORIAPatchBase().ApplyAllPatches();
            // SaveDialog uses the main form as the owner of ShowDialog, so a blank form stands in
            // when the session has none.
            if (Session.MainForm == null) Session.MainForm = new Form();
            DataTable p = new PTMDBAccess().TableDataLoad("Portfolio", new PTMDBParameterSimple("DefaultP", true), false);
            // Rows[0] assumes that the patched database holds a portfolio marked DefaultP, and it
            // throws if there is none.
            Session.Portfolio = new PTMCPortfolio(p.Rows[0]);
            return Save("PropertyDetail", "PropertyId", r =>
            {
                r["PortfolioId"] = Session.Portfolio.PortfolioID;
                r["PropertyName"] = propertyName;
                // Type and furnishing ids "1" are stored directly, as the wizard's lookup does for
                // furnishing.
                r["TypePropertyId"] = "1";
                r["TypePropertyFurnitureId"] = "1";
            });
        }

        /// <summary>Answers every message box that opens while the action runs, and returns their texts.</summary>
        static string Answering(Action action)
        {
            string said = "";
            // Ticks on the UI thread, so the handler runs inside whatever modal loop the action
            // has started.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // ToList copies the matching forms first, since closing them changes
                // Application.OpenForms during enumeration.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // Every string field is appended with a "|" after it, so said holds titles,
                    // texts and any other strings, and the asserts match substrings of all of
                    // them.
                    foreach (FieldInfo fi in f.GetType().GetFields(Any)) if (fi.FieldType == typeof(string)) said += fi.GetValue(f) + "|";
                    f.DialogResult = DialogResult.Yes;
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return said;
        }

        /// <summary>
        /// Lazy depth-first walk that yields each control before its children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control inner in AllControls(c)) yield return inner;
            }
        }

        static void Press(FormBaseEntity form, string tag)
        {
            // A throwaway bar item carries the tag, and the form's private toolbar handler is
            // called directly with a null sender, so the handler acts on the item's Tag as if that
            // button had been clicked.
            DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem();
            item.Tag = tag;
            Call(form, "EventHandlerToolbarItemClicked", null, new DevExpress.XtraBars.ItemClickEventArgs(item));
        }

        /// <summary>
        /// Opens the dialog as the property manager does (ShowDialog), types the values into its
        /// editors as the user leaves each field, presses Save, and closes it if it stays open.
        /// </summary>
        static void SaveDialog(FormBaseEntity form, string propertyId, params object[] fieldsAndValues)
        {
            // The property key is set as the foreign key and the primary key is empty, so the
            // dialog opens on a new record for that property.
            form.EntityForeignKeyValue = propertyId;
            form.EntityPrimaryKeyValue = "";
            Timer timer = new Timer { Interval = 100 };
            int ticks = 0;
            timer.Tick += delegate
            {
                // Only once the dialog is shown and runs its own modal loop
                if (!form.Visible || ++ticks < 3) return;
                // The timer is stopped first so that the body runs only once, even though Press
                // can start nested modal loops during which the timer would tick again.
                timer.Stop();
                for (int i = 0; i < fieldsAndValues.Length; i += 2)
                {
                    Control c = (Control)Field(form, (string)fieldsAndValues[i]);
                    // EditValue is set by reflection because the editors are of different
                    // DevExpress types, each with its own EditValue property.
                    c.GetType().GetProperty("EditValue").SetValue(c, fieldsAndValues[i + 1], null);
                    foreach (Binding b in c.DataBindings) b.WriteValue();
                }
                Press(form, "1012");
                // When Save is refused, the dialog stays visible and ShowDialog would never
                // return, so the second press ends the modal loop.
                if (!form.IsDisposed && form.Visible) Press(form, "1014");
            };
            timer.Start();
            // Blocks until the dialog closes. The timer does all the work inside its modal loop.
            form.ShowDialog(Session.MainForm);
            timer.Dispose();
            form.Dispose();
        }

        [Fact]
        public void RoomsRatesAndFixturesAreSavedForTheProperty()
        {
            string property = Start("12 Oak Road");

            // Arguments come in pairs of private field name and value; the spin editors take
            // decimal literals.
            SaveDialog(new FormEntityPropertyRoom(), property, "textEdit1", "Kitchen", "uiLookUpSelector1", "3", "spinEditLength", 4.5m);
            SaveDialog(new FormEntityPropertyRoom(), property, "textEdit1", "Bedroom", "uiLookUpSelector1", "1", "checkEdit1", true);
            SaveDialog(new FormEntityPropertyRRIRate(), property, "uiLookUpSelector1", "1", "spinEditSrc", 1450m, "checkEdit2", true);
            SaveDialog(new FormEntityPropertyRRIIns(), property, "uiLookUpSelector1", "2", "textEdit1", "POL-2", "spinEditSrc", 90m);
            SaveDialog(new FormEntityPropertyWage(), property, "uiLookUpSelector1", "Cleaner", "spinEditSrc", 600m);
            SaveDialog(new FormEntityPropertyMaintenanceFixxes(), property, "textEdit1", "Boiler", "spinEditSrc", 1200m, "dateEdit1", DateTime.Today.AddDays(-3));

            // The two Room dialogs leave two rows under the property.
            Assert.Equal(2, Count("select count(*) from Room where PropertyId = '" + property + "'"));
            Assert.Equal(4.5m, Convert.ToDecimal(new PTMDBAccess().TableDataLoad("Room", new PTMDBParameterSimple("RoomName", "Kitchen"), false).Rows[0]["Length"]));
            // PaidByTenant <> 0 checks that the ticked checkEdit2 was stored with the rate.
            Assert.Equal(1, Count("select count(*) from Rate where PropertyId = '" + property + "' and RateTypeId = '1' and PaidByTenant <> 0"));
            Assert.Equal(1, Count("select count(*) from Insurance where PropertyId = '" + property + "' and PolicyNumber = 'POL-2'"));
            // The asserts pin the type ids that the dialogs stored, not the texts that were typed,
            // as with "Cleaner" here.
            Assert.Equal(1, Count("select count(*) from PropertyExpense where PExpensePropertyId = '" + property + "' and PExpenseTypeId = '1'"));
            Assert.Equal(1, Count("select count(*) from PropertyMaintenance where PropMaintenancePropertyId = '" + property + "' and PropMaintenanceTypeId = '3'"));
        }

        [Fact]
        public void RequiredFieldsAndFutureDatesKeepADialogFromSaving()
        {
            string property = Start("3 Elm Court");

            // All four refusals run inside one Answering call, so each message box is answered and
            // their texts pooled in said.
            string said = Answering(() =>
            {
                SaveDialog(new FormEntityPropertyRoom(), property, "textEdit1", "");
                SaveDialog(new FormEntityPropertyRRIRate(), property, "spinEditSrc", 10m);
                // A repair date 30 days ahead is in the future and must be refused.
                SaveDialog(new FormEntityPropertyMaintenanceFixxes(), property, "textEdit1", "Shower", "dateEdit1", DateTime.Today.AddDays(30));
                // Its grid joins the fee types, so a fee without one would never be listed
                SaveDialog(new FormEntityPropertySellingFee(), property, "spinEditSrc", 250m);
            });

            // The database is fresh from Start, so a total of zero over the four tables means that
            // no dialog saved.
            Assert.Equal(0, Count("select count(*) from Room") + Count("select count(*) from Rate") + Count("select count(*) from PropertyMaintenance") + Count("select count(*) from SellingFee"));
            Assert.Contains("Fee", said);
            Assert.Contains("Room name", said);
            Assert.Contains("Rate type", said);
            Assert.Contains("future", said);
        }

        [Fact]
        public void ThePropertysPictureIsPickedKeptAndCleared()
        {
            string property = Start("5 Ash Row");
            string picture = Path.Combine(Path.GetTempPath(), "property_test.png");
            // Writes a small 20 by 10 bitmap to the temp folder for the file dialog to pick.
            using (Bitmap b = new Bitmap(20, 10)) b.Save(picture);

            // The first pass uses the add button ("1045") on a property with no image. The second
            // pass clears ("1046") the image that the first pass saved.
            foreach (string tag in new[] { "1045", "1046" })
            {
                UCEntityPropertyDetail detail = new UCEntityPropertyDetail();
                detail.EntityDataLoad(property);
                Assert.Equal(tag == "1046", ((PictureBox)Field(detail, "pictureBox1")).Image != null);
                // The file dialog is answered with the picture's path, as a user types it
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                    {
                        // The file dialog is filled through its file-name combo box, the one that
                        // allows typing, and the button whose text contains "Open" is clicked.
                        AllControls(f).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = picture;
                        AllControls(f).OfType<Button>().First(x => x.Text.Contains("Open")).PerformClick();
                    }
                };
                timer.Start();
                // The click handler is called with the add or clear button as sender. Only the add
                // path opens the modal file dialog that the timer answers.
                Call(detail, "EventHandlerButtonClick", Field(detail, tag == "1045" ? "simpleButtonImageAdd" : "simpleButtonImageClear"), EventArgs.Empty);
                timer.Dispose();
                Assert.True(detail.EntityDataSave());
                detail.Dispose();
            }
            // After the clear, the stored PropertyImage is an empty string, not null.
            Assert.Equal("", new PTMDBAccess().TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", property), false).Rows[0]["PropertyImage"]);
        }

        [Fact]
        public void PurchaseAndSaleStayWithTheirPropertyOverRepeatedSaves()
        {
            string property = Start("9 Birch Way");

            foreach (UCEntityBase page in new UCEntityBase[] { new UCEntityPropertyPurchase(), new UCEntityPropertySale() })
            {
                // As FormMainPropertyDetail loads its purchase and sale pages: by the property's key
                page.EntityForeignKeyValue = property;
                // Loaded by the property's key, with that key also set as the foreign key.
                page.EntityDataLoad(property);
                // m_EntityData is the page's private dataset, and its first table holds the row
                // that the page saves.
                DataTable row = ((DataSet)Field(page, "m_EntityData")).Tables[0];
                foreach (string notes in new[] { "First", "Second" })
                {
                    row.Rows[0]["Notes"] = notes;
                    // Saving twice with different notes checks that the second save updates the
                    // same row.
                    Assert.True(page.EntityDataSave());
                }
                // The primary key ends up equal to the property's key, so each page keeps one row
                // per property.
                Assert.Equal(property, page.EntityPrimaryKeyValue);
                DataRowCollection saved = new PTMDBAccess().TableDataLoad(row.TableName, new PTMDBParameterSimple("PropertyId", property), false).Rows;
                // Exactly one row, holding the second notes, shows that the repeated save did not
                // insert a copy.
                Assert.Equal(1, saved.Count);
                Assert.Equal("Second", saved[0]["Notes"]);
                page.Dispose();
            }
        }

        [Fact]
        public void GalleryKeepsItsPicturesInTheGalleryFolder()
        {
            string property = Start("1 Wizard Lane");
            string picture = Path.Combine(Path.GetTempPath(), "gallery_test.png");
            using (Bitmap b = new Bitmap(20, 10)) b.Save(picture);

            UCEntityPropertyGallery gallery = new UCEntityPropertyGallery();
            gallery.EntityForeignKeyValue = property;
            gallery.EntityDataLoad(property);
            // The same file is added twice, and each add must become its own row with its own file
            // name.
            gallery.PictureAdd(picture);
            gallery.PictureAdd(picture);

            DataTable rows = new PTMDBAccess().TableDataLoad("PropertyGallery", new PTMDBParameterSimple("PropertyGalleryPropertyId", property), false);
            Assert.Equal(2, rows.Rows.Count);
            foreach (DataRow r in rows.Rows)
                Assert.True(File.Exists(Path.Combine(Session.ApplicationRootFolder, "gallery", r["PropertyGalleryName"].ToString())));
            Assert.NotEqual(rows.Rows[0]["PropertyGalleryName"], rows.Rows[1]["PropertyGalleryName"]);
            // The test assembly's own file is not a picture, so PictureAdd must throw.
            Assert.ThrowsAny<Exception>(() => gallery.PictureAdd(typeof(PropertyManagerTests).Assembly.Location));
        }

        [Fact]
        public void DeletingAPropertyIsRefusedWhileItHasTenanciesAndCascadesOtherwise()
        {
            string let = Start("3 Elm Court");
            // A second property of the same portfolio with no tenancy, so it is free to delete.
            string free = Save("PropertyDetail", "PropertyId", r => { r["PortfolioId"] = Session.Portfolio.PortfolioID; r["PropertyName"] = "12 Oak Road"; r["TypePropertyFurnitureId"] = "1"; });
            // The tenancy runs from a month ago to eleven months ahead, so it covers today.
            Save("TenantHistory", "TenantHistoryId", r => { r["PropertyId"] = let; r["StartDate"] = DateTime.Today.AddMonths(-1); r["EndDate"] = DateTime.Today.AddMonths(11); });
            foreach (string p in new[] { let, free })
            {
                string id = p;
                // Each property gets one room, one rate and one expense, so both a refused delete
                // and a cascade can be counted.
                Save("Room", "RoomId", r => { r["PropertyId"] = id; r["RoomName"] = "Hall"; });
                Save("Rate", "RateId", r => { r["PropertyId"] = id; r["RateTypeId"] = "1"; });
                Save("PropertyExpense", "PExpenseId", r => { r["PExpensePropertyId"] = id; r["PExpenseTypeId"] = "1"; });
            }

            FormMainPropertyDetail manager = new FormMainPropertyDetail();
            string said = Answering(() =>
            {
                foreach (string p in new[] { let, free })
                {
                    // DeleteProperty works on m_EntityPKColValue, which is set by reflection here
                    // in place of selecting a grid row.
                    SetField(manager, "m_EntityPKColValue", p);
                    Call(manager, "DeleteProperty");
                }
            });
            manager.Dispose();

            Assert.Contains("tenancies", said);
            Assert.Equal(1, Count("select count(*) from PropertyDetail where PropertyId = '" + let + "'"));
            // The refused property keeps all three of its child rows: 1 + 1 + 1 = 3.
            Assert.Equal(3, Count("select count(*) from Room where PropertyId = '" + let + "'") + Count("select count(*) from Rate where PropertyId = '" + let + "'") + Count("select count(*) from PropertyExpense where PExpensePropertyId = '" + let + "'"));
            Assert.Equal(0, Count("select count(*) from PropertyDetail where PropertyId = '" + free + "'"));
            // The deleted property's rows are gone from all three child tables.
            Assert.Equal(0, Count("select count(*) from Room where PropertyId = '" + free + "'") + Count("select count(*) from Rate where PropertyId = '" + free + "'") + Count("select count(*) from PropertyExpense where PExpensePropertyId = '" + free + "'"));
        }
    }
}

/*
 * Tests the tenant jobs against a live current database. Each test saves a new portfolio, property
 * and tenant, then creates tenancies either through PTMBLTenantRents directly or through the
 * tenancy agreement form. It then checks what follows: the TenantRent rows, the form totals, the
 * reports or the saved utility readings. Private fields and handlers of forms and controls are
 * reached by reflection through Member and Call, which walk up the base types. Jobs that open
 * modal dialogs run under a DialogAnswerer. Its UI-thread timer answers message boxes with Yes,
 * keeps their texts, and hands every other modal form to the test's handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsEvents;
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.ALVORIAEntityControls;
using ZalmeRel.PTMBusinessLogic;
using ZalmeRel.PTMReports.ReportClasses;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// The tenant jobs through the program's own classes, and the rules they rest on: the rent
    /// schedule of each rent term, due and outstanding totals, paying up to today, overlapping
    /// tenancies and the payment-history variants.
    /// </summary>
    [Collection("Database")]
    public class TenantTests
    {
        static object Member(object o, string name)
        {
            // Walks from the runtime type up through its base types, because GetField never
            // returns private fields declared on a base class. A name that is found nowhere throws
            // MissingMemberException.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingMemberException(name);
        }

        static object Call(object o, string name, params object[] args)
        {
            // Matches on name and argument count only, one level at a time starting from the most
            // derived type, and invokes the first match. Argument types are never checked, which
            // is why null can be passed as a sender.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(o, args);
            throw new MissingMethodException(name);
        }

        static PTMCSession Session
        {
            get { return (PTMCSession)typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null); }
        }

        static DataRow Save(string table, string pk, params object[] values)
        {
            PTMDBAccess db = new PTMDBAccess();
            // Loads the table with the key set to an empty string and fills row 0, so the code
            // needs that load to return a row. The values alternate column name and value, and an
            // odd count throws IndexOutOfRangeException.
            DataTable dt = db.TableDataLoad(table, new PTMDBParameterSimple(pk, ""), true);
            for (int i = 0; i < values.Length; i += 2) dt.Rows[0][(string)values[i]] = values[i + 1];
            db.TransactionStart();
            // The table returned by the save is the one used, so a generated key such as
            // PropertyId or TenantId can be read from it.
            dt = db.TableDataSave(dt, pk, null);
            db.TransactionCommit();
            return dt.Rows[0];
        }

        static DataTable Query(string sql, params object[] args)
        {
            // Every caller passes one argument, which binds to @PARAM_1. The result table is named
            // q.
            return new PTMDBAccess().TableDataLoadFreeSQL(sql, "q", new ArrayList(args));
        }

        // A current database with a portfolio, a property and a tenant
        static string NewPortfolioPropertyTenant(out string propertyId)
        {
            DatabaseFixture.UseCurrentDatabase();
            // The config is shipped here because this class has no constructor that does it.
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            Save("Portfolio", "PortfolioId", "Name", "Test lets", "IsEarlyWarningActive", false);
            // The portfolio is found again by name after the save and made the session's current
            // portfolio, so the property and tenant are saved under its id.
            Session.Portfolio = new PTMCPortfolio(Query("select * from Portfolio where Name = @PARAM_1", "Test lets").Rows[0]);
            string portfolio = Session.Portfolio.PortfolioID;
            propertyId = Save("PropertyDetail", "PropertyId", "PropertyName", "1 Test Row", "PortfolioId", portfolio, "EarlyWarning", false, "EarlyWarningWeeks", 0)["PropertyId"].ToString();
            return Save("Tenant", "TenantId", "FName", "Ada", "LName", "Lovelace", "PortfolioId", portfolio)["TenantId"].ToString();
        }

        // A tenancy saved as the agreement form saves it, its rents made by PTMBLTenantRents
        static string NewTenancy(string tenantId, string propertyId, DateTime start, DateTime end, decimal rent, string term)
        {
            PTMDBAccess db = new PTMDBAccess();
            db.TransactionStart();
            // Two blank loads are made. old is left untouched and given to the rents job as the
            // state before the edit, while dt takes the new values.
            DataTable old = db.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantHistoryId", ""), true);
            DataTable dt = db.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantHistoryId", ""), true);
            DataRow r = dt.Rows[0];
            r["TenantId"] = tenantId; r["PropertyId"] = propertyId; r["StartDate"] = start; r["EndDate"] = end;
            r["Rent"] = rent; r["TenantPaymentTermId"] = term; r["deposit"] = rent;
            dt = db.TableDataSave(dt, "TenantHistoryId", null);
            // ProcessTenancies runs inside the same open transaction, so the tenancy and its
            // TenantRent rows commit together.
            new PTMBLTenantRents(false).ProcessTenancies(db, old, dt);
            db.TransactionCommit();
            return dt.Rows[0]["TenantHistoryId"].ToString();
        }

        static List<DateTime> RentDates(string tenancyId)
        {
            List<DateTime> dates = new List<DateTime>();
            // Sorted by DateOwed, so callers can compare neighbouring dates and index the first
            // and the last.
            foreach (DataRow r in Query("select DateOwed from TenantRent where TenancyId = @PARAM_1 order by DateOwed", tenancyId).Rows)
                dates.Add(Convert.ToDateTime(r[0]));
            return dates;
        }

        // Answers the dialogs and message boxes that a job raises: each modal form is handed to
        // the handler once; message boxes are answered Yes and their texts kept.
        sealed class DialogAnswerer : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, including while a job's ShowDialog is
            /// running its own message loop.
            /// </summary>
            readonly Timer m_Timer = new Timer { Interval = 200 };
            readonly HashSet<Form> m_Seen = new HashSet<Form>();
            public readonly List<string> Messages = new List<string>();

            public DialogAnswerer(Action<Form> handler)
            {
                m_Timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Only visible modal forms not seen before are handled, so each dialog
                        // reaches the handler once.
                        if (!f.Visible || !f.Modal || m_Seen.Contains(f)) continue;
                        m_Seen.Add(f);
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                                if (fi.FieldType == typeof(string) && fi.GetValue(f) != null) Messages.Add((string)fi.GetValue(f));
                            // Setting DialogResult on a modal form ends its ShowDialog with that
                            // value.
                            f.DialogResult = DialogResult.Yes;
                        }
                        else
                        {
                            Form dialog = f;
                            // Posted with BeginInvoke, so the handler runs after this tick and its
                            // walk over Application.OpenForms have finished.
                            f.BeginInvoke((MethodInvoker)delegate { handler(dialog); });
                        }
                        // At most one form is handled per tick.
                        return;
                    }
                };
                m_Timer.Start();
            }

            public void Dispose() { m_Timer.Dispose(); }
        }

        static void FillAndSaveAgreement(Form agreement, string propertyId, DateTime start, DateTime end, decimal rent, string term)
        {
            // Writes straight into the row of the form's own data set, then also sets the two date
            // editors to the same dates.
            DataRow r = ((DataSet)Member(agreement, "m_EntityData")).Tables["TenantHistory"].Rows[0];
            r["PropertyId"] = propertyId; r["StartDate"] = start; r["EndDate"] = end; r["Rent"] = rent; r["TenantPaymentTermId"] = term; r["deposit"] = rent;
            ((DevExpress.XtraEditors.DateEdit)Member(agreement, "dateEdit1")).EditValue = start;
            ((DevExpress.XtraEditors.DateEdit)Member(agreement, "dateEdit2")).EditValue = end;
            // A bar item tagged 1011 is built and passed, with a null sender, to the toolbar click
            // handler, as if that toolbar button had been pressed.
            DevExpress.XtraBars.BarButtonItem save = new DevExpress.XtraBars.BarButtonItem();
            save.Tag = "1011";
            Call(agreement, "EventHandlerToolbarItemClicked", null, new DevExpress.XtraBars.ItemClickEventArgs(save));
            // The form is closed only if the save left it open.
            if (agreement.Visible) agreement.Close();
        }

        [Fact]
        public void ATenancyAddedOnTheTenantsTenancyTabGetsItsRentSchedule()
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            using (FormMainTenant form = new FormMainTenant())
            {
                form.Show();
                // Tag 1077 makes the tab handler fill ucEntityTenantTenancyHistory1, and the
                // assert checks that the control now has the tenant as its key.
                Call(form, "EventHandlerTabPageEventMain", Member(form, "uiTabPage1"), new PTMEControlEventArgs("1077"));
                object history = Member(form, "ucEntityTenantTenancyHistory1");
                Assert.Equal(tenantId, ((AlteRix.ALVORIAEntity.UCEntityBase)history).EntityPrimaryKeyValue);

                // The handler fills and saves the agreement form that the manage button opens: 1
                // January to 31 December 2026 at 650 on term 4.
                using (DialogAnswerer answers = new DialogAnswerer(f => FillAndSaveAgreement(f, propertyId, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), 650m, "4")))
                    Call(history, "EventHandlerTenanciesManage", Member(history, "simpleButton2"), EventArgs.Empty);

                DataTable grid = (DataTable)((DevExpress.XtraGrid.GridControl)Member(history, "gridControl1")).DataSource;
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("1 Test Row", grid.Rows[0]["PropertyName"]);
                // Term 4 is the monthly term, so the year gives twelve rents.
                Assert.Equal(12, RentDates(grid.Rows[0]["TenantHistoryId"].ToString()).Count);
                form.Close();
            }
        }

        [Theory]
        [InlineData("1", 7)]
        [InlineData("2", 14)]
        [InlineData("3", 28)]
        public void EveryRentOfADayBasedTermFallsItsDaysAfterTheLast(string term, int days)
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            // The day-based terms 1, 2 and 3 space rents 7, 14 and 28 days apart. With term 1,
            // rents run from 2 March to 24 August: 24 August plus 7 is 31 August, which is not
            // before the end date.
            DateTime start = new DateTime(2026, 3, 2);
            DateTime end = new DateTime(2026, 8, 31);
            List<DateTime> dates = RentDates(NewTenancy(tenantId, propertyId, start, end, 100m, term));

            Assert.Equal(start, dates[0]);
            for (int i = 1; i < dates.Count; i++) Assert.Equal(days, (dates[i] - dates[i - 1]).Days);
            // The last rent falls before the end date, and one more step would reach or pass it.
            Assert.True(dates[dates.Count - 1] < end && dates[dates.Count - 1].AddDays(days) >= end);
        }

        [Theory]
        [InlineData("4", 1, 12)]
        [InlineData("5", 3, 4)]
        [InlineData("6", 6, 2)]
        [InlineData("7", 12, 1)]
        public void MonthBasedTermsKeepTheStartDayOrTheMonthsLastDay(string term, int months, int count)
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            // A start on 31 January makes the shorter months clamp the day.
            DateTime start = new DateTime(2026, 1, 31);
            List<DateTime> dates = RentDates(NewTenancy(tenantId, propertyId, start, new DateTime(2027, 1, 30), 100m, term));

            // Monthly from 31 January 2026 with the end on 30 January 2027: AddMonths(12) gives 31
            // January 2027, which is past the end, so there are twelve rents. Quarterly gives
            // months 0, 3, 6 and 9, which is four rents.
            Assert.Equal(count, dates.Count);
            // 31 January, 28 February, 31 March, 30 April...
            for (int i = 0; i < dates.Count; i++) Assert.Equal(start.AddMonths(i * months), dates[i]);
            DataTable rents = Query("select DateOwedEnd, AmountOwed, AmountPaid from TenantRent where TenantId = @PARAM_1 order by DateOwed", tenantId);
            // A rent covers the time up to the day before the next step. The first monthly rent
            // ends on 27 February, the day before 28 February.
            Assert.Equal(start.AddMonths(months).AddDays(-1), Convert.ToDateTime(rents.Rows[0]["DateOwedEnd"]));
            // The first rent owes the full rent and has nothing paid yet.
            Assert.Equal(100m, Convert.ToDecimal(rents.Rows[0]["AmountOwed"]));
            Assert.Equal(0m, Convert.ToDecimal(rents.Rows[0]["AmountPaid"]));
        }

        [Fact]
        public void TheRentsTabTotalsWhatIsDueAndOutstanding()
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            DateTime today = DateTime.Today;
            // Five monthly rents already due, one still to come
            string tenancy = NewTenancy(tenantId, propertyId, today.AddMonths(-4).AddDays(-1), today.AddMonths(2).AddDays(-2), 500m, "4");
            Assert.Equal(6, RentDates(tenancy).Count);
            PTMDBAccess db = new PTMDBAccess();
            db.TransactionStart();
            DataTable first = db.TableDataLoadFreeSQL("select * from TenantRent where TenancyId = @PARAM_1 order by DateOwed", "TenantRent", new ArrayList(new object[] { tenancy }));
            // The first rent is paid in full and the second in part, both on their owed dates,
            // within one transaction.
            first.Rows[0]["AmountPaid"] = 500m; first.Rows[0]["DatePaid"] = first.Rows[0]["DateOwed"];
            first.Rows[1]["AmountPaid"] = 200m; first.Rows[1]["DatePaid"] = first.Rows[1]["DateOwed"];
            db.TableDataSave(first, "TenantRentId", null);
            db.TransactionCommit();

            using (UCEntityTenantRents rents = new UCEntityTenantRents())
            {
                rents.DecorateLayout();
                ((DevExpress.XtraEditors.CheckEdit)Member(rents, "checkEdit1")).Checked = true;
                rents.EntityForeignKeyValue = tenantId;
                rents.EntityDataLoad(tenantId);
                Func<string, decimal> total = name => ((DevExpress.XtraEditors.SpinEdit)Member(rents, name)).Value;
                // Six rents of 500 make 3000 due. Paid is 500 plus 200, which is 700. Outstanding
                // to date is the five due rents less what was paid, 2500 minus 700, which is 1800.
                // Outstanding altogether is 3000 minus 700, which is 2300.
                Assert.Equal(3000m, total("spinEditSumDue"));
                Assert.Equal(700m, total("spinEditSumPaid2Date"));
                Assert.Equal(1800m, total("spinEditSumOutStanding2Date"));
                Assert.Equal(2300m, total("spinEditSumOutStandingAlltogether"));
            }
        }

        [Fact]
        public void MarkingRentsPaidToTodayLeavesTheLaterOnesUnpaid()
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            DateTime today = DateTime.Today;
            // A weekly term from 20 days ago to 22 days ahead gives rents at -20, -13, -6, +1, +8
            // and +15 days, six in all, because +22 is not before the end.
            NewTenancy(tenantId, propertyId, today.AddDays(-20), today.AddDays(22), 150m, "1");

            using (new DialogAnswerer(f =>
            {
                // The handler requires that the options dialog is what opened, then chooses
                // radioButton2 and presses simpleButton2.
                Assert.IsType<FormDialogTenantMakeRentsPaidOptions>(f);
                ((RadioButton)Member(f, "radioButton2")).Checked = true;
                ((Button)Member(f, "simpleButton2")).PerformClick();
            }))
                new PTMBLTenantRents(false).SetAllRentsPaymentStatus(true, tenantId);

            DataTable rents = Query("select DateOwed, AmountPaid, DatePaid from TenantRent where TenantId = @PARAM_1 order by DateOwed", tenantId);
            Assert.Equal(6, rents.Rows.Count);
            foreach (DataRow r in rents.Rows)
            {
                // A rent counts as due when it was owed on or before now. The three past rents get
                // 150 and a paid date, and the three ahead stay at 0 with no date.
                bool due = Convert.ToDateTime(r["DateOwed"]) <= DateTime.Now;
                Assert.Equal(due ? 150m : 0m, Convert.ToDecimal(r["AmountPaid"]));
                Assert.Equal(due, r["DatePaid"] != DBNull.Value);
            }
        }

        [Fact]
        public void AnOverlappingTenancyOfTheSameTenantIsRefused()
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            NewTenancy(tenantId, propertyId, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), 650m, "4");
            // A second property is saved, so the refusal is about the tenant's dates and not about
            // a property already being let.
            string other = Save("PropertyDetail", "PropertyId", "PropertyName", "2 Test Row", "PortfolioId", Session.Portfolio.PortfolioID, "EarlyWarning", false, "EarlyWarningWeeks", 0)["PropertyId"].ToString();

            using (FormEntityTenantTenancyAgreement agreement = new FormEntityTenantTenancyAgreement())
            {
                agreement.EntityForeignKeyValue = tenantId;
                agreement.EntityPrimaryKeyValue = "";
                agreement.Show();
                // The handler does nothing, because only message boxes matter here; they are
                // answered Yes and their texts are recorded.
                using (DialogAnswerer answers = new DialogAnswerer(f => { }))
                {
                    // 1 June 2026 to 31 May 2027 overlaps the tenancy that covers 2026.
                    FillAndSaveAgreement(agreement, other, new DateTime(2026, 6, 1), new DateTime(2027, 5, 31), 400m, "4");
                    object decorator = typeof(AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
                    // The text of resource 5036 is read through the decorator's non-public
                    // Instance and must be among the recorded message texts.
                    string overlap = ((AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIControl)Call(decorator, "GetResourceDef", "5036")).resourceText;
                    Assert.Contains(overlap, answers.Messages);
                }
            }
            // The refused agreement adds no row.
            Assert.Equal(1, Convert.ToInt32(Query("select count(*) from TenantHistory where TenantId = @PARAM_1", tenantId).Rows[0][0]));

            // A tenancy that starts after the first one ends is taken
            NewTenancy(tenantId, other, new DateTime(2027, 1, 1), new DateTime(2027, 6, 30), 400m, "4");
            // NewTenancy saves through PTMBLTenantRents directly, not through the agreement form,
            // and the count reaches two.
            Assert.Equal(2, Convert.ToInt32(Query("select count(*) from TenantHistory where TenantId = @PARAM_1", tenantId).Rows[0][0]));
        }

        [Fact]
        public void AnEditOnTheTenancyUtilitiesTabChangesOnlyThePickedReading()
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            string tenancy = NewTenancy(tenantId, propertyId, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), 650m, "4");
            using (FormEntityTenantTenancyAgreement agreement = new FormEntityTenantTenancyAgreement())
            using (DialogAnswerer answers = new DialogAnswerer(f => f.Close()))
            {
                agreement.EntityForeignKeyValue = tenantId;
                agreement.EntityPrimaryKeyValue = tenancy;
                agreement.Show();
                // Tag 1495 shows the utilities tab of the agreement form, which is opened on the
                // existing tenancy. Any non-message dialog is closed by the answerer.
                Call(agreement, "uiTabPage1_TabPageEvent", Member(agreement, "uiTabPage1"), new PTMEControlEventArgs("1495"));
                object utilities = Member(agreement, "ucEntityTenancyUtility1");
                AlteRix.PTMUI.UILookUpSelector type = (AlteRix.PTMUI.UILookUpSelector)Member(utilities, "uiLookUpSelectorType");
                DevExpress.XtraEditors.TextEdit reading = (DevExpress.XtraEditors.TextEdit)Member(utilities, "textEditReading");
                // save sets the type unless it is given null, then a date the given number of days
                // back and the reading, then presses save. With null the type already in the
                // editor is kept, so the last call edits the picked reading.
                Action<string, int, string> save = (t, days, value) =>
                {
                    if (t != null) type.EditValue = t;
                    ((DevExpress.XtraEditors.DateEdit)Member(utilities, "dateEditDate")).EditValue = DateTime.Today.AddDays(-days);
                    reading.EditValue = value;
                    ((Button)Member(utilities, "simpleButtonSave")).PerformClick();
                };
                save("id002G", 10, "01234.5");
                ((Button)Member(utilities, "simpleButtonAdd")).PerformClick();
                // Add clears the type editor to DBNull, so the next save creates a second reading
                // rather than changing the first.
                Assert.Equal(DBNull.Value, type.EditValue);
                save("id003E", 1, "5678");

                // Picking a reading in the list brings it into the editors, and saving changes it alone
                DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)Member(utilities, "gridControl1")).MainView;
                foreach (string picked in new[] { "id003E", "id002G" })
                {
                    // Nothing here fixes the grid's order, so the row is chosen by checking row
                    // 0's type id. The loop ends on id002G, the reading that the final save
                    // changes.
                    view.FocusedRowHandle = view.GetDataRow(0)["TenancyUtilityTypeId"].Equals(picked) ? 0 : 1;
                    Assert.Equal(picked, type.EditValue);
                    Assert.Equal(picked == "id002G" ? "01234.5" : "5678", reading.Text);
                }
                save(null, 10, "01300.0");
                // No message box was raised by any of the edits.
                Assert.Empty(answers.Messages);
            }
            DataTable rows = Query("select TenancyUtilityTypeId, TenancyUtilityReading from TenancyUtility where TenancyUtilityTenancyId = @PARAM_1 order by TenancyUtilityTypeId", tenancy);
            Assert.Equal(2, rows.Rows.Count);
            // In type-id order id002G comes first and holds the edited reading, while id003E keeps
            // 5678.
            Assert.Equal("01300.0", rows.Rows[0][1]);
            Assert.Equal("5678", rows.Rows[1][1]);
        }

        static int RentRows(PTMReportBase report, object parameter)
        {
            report.ReportParameter = parameter;
            DataSet data = report.ProcessReport();
            // The result stays -1 when the report has no TenantRent table with a DateOwed column,
            // and -1 fails every count compared with it. Otherwise it is the largest such table's
            // row count.
            int rows = -1;
            foreach (DataTable t in data.Tables)
                if (t.TableName == "TenantRent" && t.Columns.Contains("DateOwed")) rows = Math.Max(rows, t.Rows.Count);
            return rows;
        }

        [Fact]
        public void PaymentHistoryToDateLeavesOutTheRentsNotYetDue()
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            DateTime today = DateTime.Today;
            string tenancy = NewTenancy(tenantId, propertyId, today.AddMonths(-3).AddDays(-1), today.AddMonths(3), 500m, "4");
            int all = RentDates(tenancy).Count;
            // A rent counts as due when its owed date is before today.
            int due = RentDates(tenancy).FindAll(d => d < today).Count;
            Assert.True(due > 0 && due < all);

            // The tenancy reports take the tenancy id and the tenant-wide ones take the tenant id.
            // Each to-date variant must leave out exactly the rents that are not yet due.
            Assert.Equal(all, RentRows(new ALVORIAReportTenantPaymentHistory(), tenancy));
            Assert.Equal(due, RentRows(new PTMReportTenantPaymentHistoryToDate(), tenancy));
            Assert.Equal(all, RentRows(new PTMReportTenantPaymentHistoryAll(), tenantId));
            Assert.Equal(due, RentRows(new PTMReportTenantPaymentHistoryAllToDate(), tenantId));

            // A tenant with no tenancy yet gets an empty history from both tenant-wide reports
            string other = Save("Tenant", "TenantId", "FName", "Charles", "LName", "Babbage", "PortfolioId", Session.Portfolio.PortfolioID)["TenantId"].ToString();
            // Zero rather than -1 means the report still returns a TenantRent table, only an empty
            // one.
            Assert.Equal(0, RentRows(new PTMReportTenantPaymentHistoryAll(), other));
            Assert.Equal(0, RentRows(new PTMReportTenantPaymentHistoryAllToDate(), other));
        }

        [Fact]
        public void TheAssuredShortholdAgreementTakesTheTenancysDates()
        {
            string propertyId;
            string tenantId = NewPortfolioPropertyTenant(out propertyId);
            DateTime start = new DateTime(2025, 3, 15), end = new DateTime(2026, 3, 14);
            NewTenancy(tenantId, propertyId, start, end, 650m, "4");

            ALVORIAReportTenantLegalDocAssuredAgreement report = new ALVORIAReportTenantLegalDocAssuredAgreement();
            report.ReportParameter = tenantId;
            DataRow row = report.ProcessReport().Tables[0].Rows[0];
            Assert.Equal(start, row["StartDate"]);
            // 15 March 2025 to 14 March 2026 are 364 days apart, and the text counts 365 because
            // it includes both ends.
            Assert.Equal("A term certain of 365 days from " + start.ToShortDateString() + " to " + end.ToShortDateString(), row["custMessage01"]);
            // The monthly term 4 gives the calendar-month rent note, and the covenant names the
            // start's day, 15.
            Assert.Equal("for every calendar month", row["pttRentNote"]);
            Assert.Contains("on the 15 day of each month", (string)row["pttTenantCovenantNote"]);
            // The rent appears in currency format under the current culture.
            Assert.Contains(string.Format("{0:c}", 650m), (string)row["custMessage02"]);

            // A tenant without a tenancy gets a message and no agreement
            string other = Save("Tenant", "TenantId", "FName", "Charles", "LName", "Babbage", "PortfolioId", Session.Portfolio.PortfolioID)["TenantId"].ToString();
            report.ReportParameter = other;
            using (DialogAnswerer answerer = new DialogAnswerer(f => f.Close()))
            {
                // ProcessReport returns null and shows a message box, and the answerer records
                // that box's text.
                Assert.Null(report.ProcessReport());
                Assert.Contains("There is no tenancies found for the selected tenant.", answerer.Messages);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.PTMReports;
using ZalmeRel.PTMReports.ReportClasses;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// Reports and early warnings on a small portfolio worked out by hand: Alpha House (rent 500 paid
    /// on 5 Jan, 5 Feb and 5 Mar; valued 200000, mortgage 100000 ending in 60 days; tenancy ending in
    /// 20 days, 4 weeks' notice; insurance expiring in 10 days, 2 weeks' notice) and Beta Flat (rent
    /// 400 paid on 1 Feb and 1 Mar; valued 120000, mortgage 50000 ending in 2041; tenancy ending in 30
    /// days, 2 weeks' notice; insurance expiring in 40 days, 4 weeks' notice). Alpha's costs: travel of
    /// 100 on 10 Feb and a lease's legal cost of 50 on 10 Jan.
    /// </summary>
    [Collection("Database")]
    public class ReportsAndEarlyWarningTests
    {
        /// <summary>
        /// Static is included too; GetField without DeclaredOnly still misses a base class's
        /// private fields, hence the walk in Field.
        /// </summary>
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Read once per test run; the rents and costs below fall in January to March of this year.
        /// </summary>
        static readonly int Year = DateTime.Today.Year;
        string m_alpha, m_beta, m_portfolio;

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs, inserting a new portfolio
        /// with both properties, before every test.
        /// </summary>
        public ReportsAndEarlyWarningTests()
        {
            DatabaseFixture.UseCurrentDatabase();
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            // Every file of the test folder's PTMRep goes under the same relative PTMRep path.
            foreach (string f in Directory.GetFiles(Path.Combine(DatabaseFixture.TestFolder, "PTMRep")))
                DatabaseFixture.ShipBesideExe(Path.Combine("PTMRep", Path.GetFileName(f)));

            PTMDBAccess db = new PTMDBAccess();
            DateTime today = DateTime.Today;
            m_portfolio = Insert(db, "Portfolio", "PortfolioId", "Name", "Test portfolio", "IsEarlyWarningActive", true);
            // Arguments: name, tenancy notice weeks, tenancy end, valuation, mortgage, mortgage
            // end, insurance expiry, insurance notice weeks.
            m_alpha = Property(db, "Alpha House", 4, today.AddDays(20), 200000m, 100000m, today.AddDays(60), today.AddDays(10), 2);
            m_beta = Property(db, "Beta Flat", 2, today.AddDays(30), 120000m, 50000m, new DateTime(2041, 3, 1), today.AddDays(40), 4);
            // Alpha's rent comes to 1500 over January to March, Beta's to 800 over February and
            // March.
            foreach (int m in new[] { 1, 2, 3 }) Rent(db, m_alpha, new DateTime(Year, m, 5), 500m);
            foreach (int m in new[] { 2, 3 }) Rent(db, m_beta, new DateTime(Year, m, 1), 400m);
            string mileage = Insert(db, "TravelType", "TravelTypeId", "Description", "Mileage");
            // Alpha's costs come to 150: travel of 100 in February and legal of 50 in January.
            Insert(db, "Travel", "TravelId", "PropertyId", m_alpha, "TravelTypeId", mileage, "DatePaid", new DateTime(Year, 2, 10), "Cost", 100m);
            Insert(db, "LegalNProf", "LegalNProfId", "PropertyId", m_alpha, "Description", "Lease", "DatePaid", new DateTime(Year, 1, 10), "Cost", 50m);

            // The main form is an MDI container because the profit and loss window opens as its
            // child.
            Session.GetType().GetProperty("MainForm").SetValue(Session, new Form { IsMdiContainer = true }, null);
            DataTable portfolio = db.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", m_portfolio), true);
            // The reports and warnings below are checked against this portfolio's two properties.
            Session.GetType().GetProperty("Portfolio").SetValue(Session, new PTMCPortfolio(portfolio.Rows[0]), null);
        }

        static object Session
        {
            get { return typeof(PTMCSession).GetProperty("SessionInstance", ALL).GetValue(null, null); }
        }

        static string Insert(PTMDBAccess db, string table, string pk, params object[] values)
        {
            // Rows.Clear leaves the new row as the only one saved, whatever the empty load
            // returned.
            DataTable t = db.TableDataLoadEmpty(table);
            t.Rows.Clear();
            DataRow r = t.NewRow();
            // The key is made here, so it is known without reading back the saved table.
            r[pk] = PTMDBAccess.NewPrimaryKey;
            // values alternates column name and value; an odd count throws at i + 1.
            for (int i = 0; i < values.Length; i += 2) r[(string)values[i]] = values[i + 1];
            t.Rows.Add(r);
            // Each row is saved and committed on its own.
            db.TransactionStart();
            db.TableDataSave(t, pk, null);
            db.TransactionCommit();
            return r[pk].ToString();
        }

        string Property(PTMDBAccess db, string name, int weeks, DateTime tenancyEnd, decimal valuation, decimal mortgage, DateTime mortgageEnd, DateTime insuranceEnd, int insuranceWeeks)
        {
            string address = Insert(db, "Address", "AddressId", "Line1", name);
            string id = Insert(db, "PropertyDetail", "PropertyId", "PropertyName", name, "PortfolioId", m_portfolio, "AddressId", address,
                "EarlyWarning", true, "EarlyWarningWeeks", weeks, "EarlyWarningHidden", false, "TypePropertyId", "1", "TypePropertyFurnitureId", "1");
            string tenant = Insert(db, "Tenant", "TenantId", "FName", "Tenant", "LName", name, "PortfolioId", m_portfolio, "TenPropertyId", id);
            // The tenancy runs one year up to its end date.
            Insert(db, "TenantHistory", "TenantHistoryId", "TenantId", tenant, "PropertyId", id, "PropertyName", name, "StartDate", tenancyEnd.AddYears(-1), "EndDate", tenancyEnd);
            // Bought in 2019 for 50000 below the valuation, e.g. 150000 for Alpha.
            Insert(db, "Purchase", "PurchaseId", "PropertyId", id, "PurchaseDate", new DateTime(2019, 6, 1), "PurchasePrice", valuation - 50000m);
            // Valued on 2 January this year.
            Insert(db, "Valuation", "ValuationId", "PropertyId", id, "Cost", valuation, "DateDone", new DateTime(Year, 1, 2));
            Insert(db, "MortgageAndLoan", "MortgageId", "PropertyId", id, "Amount", mortgage, "StartDate", new DateTime(2020, 1, 1), "EndDate", mortgageEnd,
                "Reference", name, "IsLoan", false, "TypeMLPaymentId", "1", "TypeMLMortId", "1", "TypeMLLendId", "2");
            // Each property gets its own Buildings insurance type.
            string type = Insert(db, "InsuranceType", "InsuranceTypeId", "Description", "Buildings");
            Insert(db, "PropertyInsurance", "PInsId", "PInsPropertyDetailId", id, "PInsInsuranceTypeId", type, "PInsReference", name,
                "PInsExpireDate", insuranceEnd, "PInsEarlyWarning", true, "PInsEarlyWarningWeeks", insuranceWeeks, "PInsEarlyWarningHidden", false);
            return id;
        }

        void Rent(PTMDBAccess db, string property, DateTime paid, decimal amount)
        {
            // Rent is booked against the property's first tenancy, the only one here.
            DataTable tenancy = db.TableDataLoad("TenantHistory", new PTMDBParameterSimple("PropertyId", property), false);
            // Owed and paid match in amount and date, so no rent is outstanding.
            Insert(db, "TenantRent", "TenantRentId", "PropertyId", property, "TenantId", tenancy.Rows[0]["TenantId"], "TenancyId", tenancy.Rows[0]["TenantHistoryId"],
                "AmountOwed", amount, "AmountPaid", amount,
                "DateOwed", paid, "DatePaid", paid, "TenantRentAdHoc", false, "BadDebt", false);
        }

        /// <summary>Answers the dialogs that open while the action runs: the named one by the given action, any other (a message) by closing it.</summary>
        static List<string> WithDialogs(Action action, string dialog, Action<Form> answer)
        {
            // Each other modal form closed is listed as "TypeName: caption"; tests assert the list
            // empty where no message may appear.
            List<string> others = new List<string>();
            List<Form> answered = new List<Form>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Only forms shown modally count, and one already handled is skipped while it
                    // stays open.
                    if (!f.Modal || !f.Visible || answered.Contains(f)) continue;
                    answered.Add(f);
                    // The answer is posted with BeginInvoke so the tick returns first; a message
                    // box the answer raises then runs its loop outside the tick, where later ticks
                    // can close it.
                    if (f.GetType().Name == dialog) f.BeginInvoke(answer, f);
                    else { others.Add(f.GetType().Name + ": " + f.Text); f.Close(); }
                    // At most one form is handled per tick, so OpenForms is not read on after a
                    // form was closed.
                    return;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return others;
        }

        static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, ALL);
                if (f != null) return f.GetValue(o);
            }
            throw new ArgumentException(name);
        }

        /// <summary>A total of the report's first table, whose columns carry their table's name in front.</summary>
        static decimal Total(DataSet report, string column)
        {
            // Only the first row of the first table is read; a column matches by its own name or
            // by ending in "." and that name.
            DataTable t = report.Tables[0];
            foreach (DataColumn c in t.Columns)
                if (c.ColumnName == column || c.ColumnName.EndsWith("." + column)) return Convert.ToDecimal(t.Rows[0][c]);
            throw new ArgumentException(column);
        }

        static void Click(Form f, string button) { ((Button)Field(f, button)).PerformClick(); }

        static void SetDate(Form f, string edit, DateTime value)
        {
            object e = Field(f, edit);
            e.GetType().GetProperty("EditValue").SetValue(e, value, null);
        }

        [Fact]
        public void ProfitAndLossReportOpensFromThePropertyReportsWithTheYearsFigures()
        {
            var reports = new ZalmeRel.ALVORIAEntityControls.UCEntityReportProperty();
            reports.EntityPrimaryKeyValue = m_alpha;
            // The dialog is accepted with its default period, which must take in all of Alpha's
            // January to March entries for the totals below.
            WithDialogs(() => reports.GetType().GetMethod("ShowReportProfitAndLoss", ALL).Invoke(reports, null),
                "FormDialogReportProfitAndLoss", f => Click(f, "simpleButton2"));

            Form main = (Form)Session.GetType().GetProperty("MainForm").GetValue(Session, null);
            // The report shows as the main form's only MDI child.
            var window = Assert.IsType<ZalmeRel.ALVORIAReports.ReportForms.FormReportProfitAndLoss>(Assert.Single(main.MdiChildren));
            // Queued messages run before ReportData is read.
            Application.DoEvents();
            // 1500 = 3 x 500 rent; 150 = 100 travel + 50 legal; 1350 = 1500 - 150.
            Assert.Equal(1500m, Total(window.ReportData, "total_rent_income"));
            Assert.Equal(150m, Total(window.ReportData, "total_expences"));
            Assert.Equal(1350m, Total(window.ReportData, "total_profit"));
            window.Close();
        }

        [Fact]
        public void ProfitAndLossCountsOnlyThePeriodForThePropertyAndThePortfolio()
        {
            ReportParameter p = new ReportParameter();
            p.dateStart = new DateTime(Year, 2, 1);
            p.dateEnd = new DateTime(Year, 3, 31);
            p.propertyId = m_alpha;
            p.portfolioId = m_portfolio;

            DataSet ds = null;
            PTMReportBase property = new PTMReportProfitAndLoss();
            property.ReportParameter = p;
            // With no dialog named, any modal form that opens is closed and listed, so an empty
            // list means no message came up.
            Assert.Empty(WithDialogs(() => ds = property.ProcessReport(), null, null));
            Assert.Equal(1000m, Total(ds, "total_rent_income"));   // 5 Feb + 5 Mar
            Assert.Equal(100m, Total(ds, "total_expences"));       // the travel of 10 Feb, not the lease of 10 Jan
            Assert.Equal(900m, Total(ds, "total_profit"));

            PTMReportBase portfolio = new PTMReportProfitAndLossEntirePortfolio();
            portfolio.ReportParameter = p;
            Assert.Empty(WithDialogs(() => ds = portfolio.ProcessReport(), null, null));
            Assert.Equal(1800m, Total(ds, "total_rent_income")); // 1000 + 2 x 400
            // 1700 = 1800 - 100, as Beta has no costs.
            Assert.Equal(1700m, Total(ds, "total_profit"));

            // A second travel equal to the first, on the same day, counts too.
            PTMDBAccess db = new PTMDBAccess();
            DataRow travel = db.TableDataLoad("Travel", new PTMDBParameterSimple("PropertyId", m_alpha), false).Rows[0];
            Insert(db, "Travel", "TravelId", "PropertyId", m_alpha, "TravelTypeId", travel["TravelTypeId"], "DatePaid", travel["DatePaid"], "Cost", 100m);
            Assert.Empty(WithDialogs(() => ds = property.ProcessReport(), null, null));
            // 200 = the two equal travels of 100.
            Assert.Equal(200m, Total(ds, "total_expences"));
            Assert.Empty(WithDialogs(() => ds = portfolio.ProcessReport(), null, null));
            // 1600 = 1800 - 200.
            Assert.Equal(1600m, Total(ds, "total_profit"));
        }

        [Fact]
        public void PortfolioBalanceStartsFromTheGivenBalanceAndAddsThePeriod()
        {
            DataSet ds = null;
            PTMReportBase balance = new ALVORIAReportPortfolioBalance();
            balance.ReportParameter = m_portfolio;
            // 2250 = 1000 + 1400 - 150; Beta's 1 March and Alpha's 5 March rent fall after the end
            // date.
            WithDialogs(() => ds = balance.ProcessReport(), "FormDialogReportBalancePortfolio", f =>
            {
                SetDate(f, "dateEditStart", new DateTime(Year, 1, 1));
                SetDate(f, "dateEditEnd", new DateTime(Year, 2, 28));
                object start = Field(f, "spinEditBalance");
                start.GetType().GetProperty("EditValue").SetValue(start, 1000m, null);
                Click(f, "simpleButton2");
            });
            Assert.Equal(1400m, Total(ds, "total_income"));   // 5 Jan 500 + 5 Feb 500 + 1 Feb 400
            Assert.Equal(150m, Total(ds, "total_expences"));  // 10 Jan 50 + 10 Feb 100
            Assert.Equal(2250m, Total(ds, "total_profit"));   // from a balance of 1000
        }

        [Fact]
        public void CostHistoryTotalsAndListsOnlyThePeriodsCosts()
        {
            DataSet ds = null;
            PTMReportBase history = new PTMReportCostHistory();
            history.ReportParameter = m_alpha;
            Assert.Empty(WithDialogs(() => ds = history.ProcessReport(), "FormDialogReportCostHistory", f =>
            {
                SetDate(f, "dateEditStart", new DateTime(Year, 2, 1));
                SetDate(f, "dateEditEnd", new DateTime(Year, 2, 28));
                Click(f, "simpleButton2");
            }));
            Assert.Equal(100m, Total(ds, "totalGie"));   // the travel of 10 Feb, not the lease of 10 Jan
            // Exactly one travel row is listed for February; its name comes from the travel type,
            // Mileage.
            DataRow travel = Assert.Single(ds.Tables[1].Rows.Cast(), r => (string)r["repCostType"] == "Travel");
            Assert.Equal("Mileage", travel["repCostName"]);
            Assert.Equal(100m, Convert.ToDecimal(travel["repCostSum"]));
        }

        [Fact]
        public void MortgageLoanTotalsShowEachLoansOwnLenderAndPaymentType()
        {
            PTMDBAccess db = new PTMDBAccess();
            foreach (string[] loan in new[] { new[] { "Abbey Bank", "2", "2021" }, new[] { "Zenith Loans", "1", "2022" } })
            {
                string contact = Insert(db, "Contact", "ContactId", "ContactName", loan[0]);
                // Both loans belong to Beta, each with its own lender and payment type id.
                string id = Insert(db, "MortgageAndLoan", "MortgageId", "PropertyId", m_beta, "ContactId", contact, "TypeMLPaymentId", loan[1],
                    "Amount", 10000m, "StartDate", new DateTime(int.Parse(loan[2]), 1, 1), "EndDate", new DateTime(2040, 1, 1), "IsLoan", true);
                // One payment each in 2024, inside the period chosen below.
                Insert(db, "MortgageAndLoanPayment", "MALPaymentId", "MALPaymentMortgageId", id, "MALPaymentDate", new DateTime(2024, 6, 1),
                    "MALPaymentInterest", 20m, "MALPaymentRepayment", 80m, "MALPaymentTotal", 100m);
            }

            DataSet ds = null;
            PTMReportBase analyzer = new ALVORIAReportMortgageLoanAnalyzer();
            analyzer.ReportParameter = m_beta;
            Assert.Empty(WithDialogs(() => ds = analyzer.ProcessReport(), "FormDialogReportMortgageLoan", f =>
            {
                ((DevExpress.XtraEditors.CheckEdit)Field(f, "checkEditPayments")).Checked = false;
                SetDate(f, "dateEditStart", new DateTime(2024, 1, 1));
                SetDate(f, "dateEditEnd", new DateTime(2024, 12, 31));
                Click(f, "simpleButton2");
            }));
            DataTable totals = ds.Tables["MortgageLoanTotals"];
            // Only the two loans are expected, Abbey Bank first; each row must carry its own
            // loan's lender and payment type name, not the other's.
            Assert.Equal(2, totals.Rows.Count);
            Assert.Equal("Abbey Bank", totals.Rows[0]["ContactName"]);
            Assert.Equal("Interest Only", totals.Rows[0]["TypeMLPaymentName"]);
            Assert.Equal("Zenith Loans", totals.Rows[1]["ContactName"]);
            Assert.Equal("Repayment", totals.Rows[1]["TypeMLPaymentName"]);
        }

        [Fact]
        public void ReportDialogsRefuseAnEndBeforeTheStart()
        {
            DialogResult result = DialogResult.None;
            bool stayedOpen = false;
            List<string> messages = WithDialogs(() =>
            {
                using (var dialog = new ZalmeRel.ALVORIAEntityForms.FormDialogReportCostHistory())
                    result = dialog.ShowDialog();
            }, "FormDialogReportCostHistory", f =>
            {
                // Start after end: the OK click must leave the dialog open and raise one message,
                // which the timer closes; Cancel then ends it.
                SetDate(f, "dateEditStart", new DateTime(Year, 3, 1));
                SetDate(f, "dateEditEnd", new DateTime(Year, 2, 1));
                Click(f, "simpleButton2");
                stayedOpen = f.Visible;
                Click(f, "simpleButton1");
            });
            Assert.True(stayedOpen);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Single(messages);
        }

        [Fact]
        public void ValuationGraphSetsEachPropertysValueAgainstWhatIsOwed()
        {
            // One row per property of the session portfolio, Alpha first, with the valuation and
            // mortgage amount from the setup.
            DataTable graph = new PTMReportEYAAndMBSData(true).PTMReportGraphicDataEx().Tables[0];
            Assert.Equal(2, graph.Rows.Count);
            Assert.Equal("Alpha House", graph.Rows[0]["PropertyName"]);
            Assert.Equal(200000m, Convert.ToDecimal(graph.Rows[0]["ValuationCost"]));
            Assert.Equal(100000m, Convert.ToDecimal(graph.Rows[0]["MortgageAndLoanLeft"]));
            Assert.Equal(120000m, Convert.ToDecimal(graph.Rows[1]["ValuationCost"]));
            Assert.Equal(50000m, Convert.ToDecimal(graph.Rows[1]["MortgageAndLoanLeft"]));
        }

        static DataTable Warnings(AlteRix.ALVORIAEntity.UCEntityBase view, bool showAll)
        {
            // checkEdit2 is set after DecorateLayout and before the load, so the load sees the
            // show-all choice.
            view.DecorateLayout();
            ((DevExpress.XtraEditors.CheckEdit)Field(view, "checkEdit2")).Checked = showAll;
            view.EntityDataLoad("");
            object grid = Field(view, "gridControl3");
            object source = grid.GetType().GetProperty("DataSource").GetValue(grid, null);
            // The grid's source may be a DataTable or a DataView over one; anything else makes the
            // cast throw.
            return source as DataTable ?? ((DataView)source).Table;
        }

        [Fact]
        public void EarlyWarningsListOnlyWhatFallsInsideItsNoticeWeeks()
        {
            // Alpha's tenancy ends in 20 days (< 4 weeks), Beta's in 30 (> 2 weeks)
            DataTable tenancies = Warnings(new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewExpiringTenancies(), false);
            Assert.Equal("Alpha House", Assert.Single(tenancies.Rows.Cast()).Field("PropertyName"));
            // Alpha's policy expires in 10 days (< 2 weeks), Beta's in 40 (> 4 weeks)
            DataTable insurances = Warnings(new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewExpiringInsurances(), false);
            Assert.Equal("Alpha House", Assert.Single(insurances.Rows.Cast()).Field("PropertyName"));
            // Alpha's mortgage ends in 60 days (< 13 weeks); with "show all" Beta's shows too
            DataTable finances = Warnings(new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewFinances(), false);
            Assert.Equal("Alpha House", Assert.Single(finances.Rows.Cast()).Field("PropertyName"));
            Assert.Equal(2, Warnings(new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewFinances(), true).Rows.Count);
        }

        [Fact]
        public void HiddenTenancyWarningsShowOnlyWithShowHidden()
        {
            PTMDBAccess db = new PTMDBAccess();
            DataTable property = db.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", m_alpha), false);
            // With Alpha's tenancy warning hidden, none is left in range, since Beta's ends
            // outside its two weeks.
            property.Rows[0]["EarlyWarningHidden"] = true;
            db.TransactionStart();
            db.TableDataSave(property, "PropertyId", null);
            db.TransactionCommit();

            Assert.Empty(Warnings(new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewExpiringTenancies(), false).Rows);
            // With checkEdit2 on, the hidden Alpha warning is listed.
            Assert.Single(Warnings(new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewExpiringTenancies(), true).Rows);
        }

        [Fact]
        public void SwitchingAllWarningsOffKeepsToTheSessionPortfolio()
        {
            PTMDBAccess db = new PTMDBAccess();
            // A second portfolio whose property and policy have warnings on; it is made the
            // session's portfolio below.
            string other = Insert(db, "Portfolio", "PortfolioId", "Name", "Other portfolio", "IsEarlyWarningActive", true);
            string gamma = Insert(db, "PropertyDetail", "PropertyId", "PropertyName", "Gamma Cottage", "PortfolioId", other,
                "EarlyWarning", true, "EarlyWarningWeeks", 3, "TypePropertyId", "1", "TypePropertyFurnitureId", "1");
            Insert(db, "PropertyInsurance", "PInsId", "PInsPropertyDetailId", gamma, "PInsReference", "Gamma", "PInsEarlyWarning", true, "PInsEarlyWarningWeeks", 3);
            Session.GetType().GetProperty("Portfolio").SetValue(Session, new PTMCPortfolio(db.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", other), true).Rows[0]), null);

            // The other portfolio's "all off" for its properties and its insurances, answered Yes
            var status = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningEditStatus();
            status.DecorateLayout();
            status.EntityDataLoad("");
            WithDialogs(() =>
            {
                // Both handlers are called directly with a null sender; each confirmation box is
                // answered Yes.
                foreach (string button in new[] { "simpleButton2_Click", "simpleButton1_Click" })
                    status.GetType().GetMethod(button, ALL).Invoke(status, new object[] { null, EventArgs.Empty });
            }, "MessageBoxForm", f => f.DialogResult = DialogResult.Yes);

            Assert.False((bool)db.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", gamma), false).Rows[0]["EarlyWarning"]);
            DataRow alpha = db.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", m_alpha), false).Rows[0];
            // Alpha and Beta, in the test's own portfolio, keep their warnings and notice weeks.
            Assert.Equal(new object[] { true, 4 }, new object[] { alpha["EarlyWarning"], Convert.ToInt32(alpha["EarlyWarningWeeks"]) });
            DataRow policy = db.TableDataLoad("PropertyInsurance", new PTMDBParameterSimple("PInsPropertyDetailId", m_beta), false).Rows[0];
            Assert.Equal(new object[] { true, 4 }, new object[] { policy["PInsEarlyWarning"], Convert.ToInt32(policy["PInsEarlyWarningWeeks"]) });
        }
    }

    static class RowHelpers
    {
        /// <summary>
        /// Gives the rows as a typed sequence, so Assert.Single can take a predicate over DataRow.
        /// </summary>
        public static IEnumerable<DataRow> Cast(this DataRowCollection rows) { foreach (DataRow r in rows) yield return r; }
        /// <summary>
        /// Returns the raw value, DBNull included, with no conversion.
        /// </summary>
        public static object Field(this DataRow row, string column) { return row[column]; }
    }
}

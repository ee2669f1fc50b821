/*
 * Runs mortgage, loan and income-tax behaviour through the program's own forms and report classes,
 * then checks the rows and balances they leave. The constructor, which xUnit runs before each
 * test, sets every portfolio's currency to en-GB and puts portfolio a24 into the session. It also
 * inserts two properties and two mortgages through Insert. Tests drive forms by reflection: Member
 * reads a private field such as an editor, and Enter sets its value as a user would. Call or Press
 * then invokes a non-public save method or toolbar handler, and Query or Outstanding reads the
 * results back.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.ALVORIAEntityControls;
using ZalmeRel.ALVORIAEntityForms;
using ZalmeRel.PTMReports.ReportClasses;
using Xunit;

namespace LandlordsPMP.Tests
{
    /// <summary>
    /// Mortgages and loans (repayment schedule, ad hoc payment, rate history, early closure) and the
    /// income-tax reports, run through the program's forms and report classes on a small portfolio:
    /// 1 High Street (mortgage m1, 100,000 repayment) and 2 Low Road (m2, 60,000 interest only).
    /// </summary>
    [Collection("Database")]
    public class FinanceTaxTests
    {
        /// <summary>
        /// Walks from the runtime type up through each base type, because GetField on a derived
        /// type doesn't return private fields declared on its bases. The first match wins; if none
        /// is found, MissingMemberException is thrown.
        /// </summary>
        static object Member(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>
        /// Looks on each type in turn for a non-public instance method declared there, so public
        /// methods are not found. Invoke passes no arguments, so the method must take none; its
        /// return value comes back boxed for the caller to cast.
        /// </summary>
        static object Call(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, null);
            }
            throw new MissingMethodException(name);
        }

        /// <summary>Enters a value in an editor as the user does (the editor writes it to its bound row).</summary>
        static void Enter(object form, string editor, object value)
        {
            // editor names the form's field that holds the control, such as dateEdit1.
            // SetEditValue is taken from DevExpress BaseEdit itself, so it is found whatever
            // editor subclass that field holds.
            object edit = Member(form, editor);
            typeof(DevExpress.XtraEditors.BaseEdit).GetMethod("SetEditValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edit, new object[] { value, true });
        }

        static DataTable Query(string sql, params object[] values)
        {
            // Values bind in order to @PARAM_1, @PARAM_2 and so on.
            return new PTMDBAccess().TableDataLoadFreeSQL(sql, "q", new ArrayList(values));
        }

        static void Insert(string table, params object[] columnsAndValues)
        {
            PTMDBAccess db = new PTMDBAccess();
            // Only the loaded table's columns are relied on here: the new row is added to it, and
            // the first column is passed as the key column.
            DataTable dt = db.TableDataLoad(table, new PTMDBParameterSimple("1", "0"), false);
            DataRow row = dt.NewRow();
            // Arguments come as name and value pairs: ("PropertyId", "p1", "PropertyName", "1 High
            // Street") sets two columns.
            for (int i = 0; i < columnsAndValues.Length; i += 2) row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
            dt.Rows.Add(row);
            db.TransactionStart();
            db.TableDataSave(dt, dt.Columns[0].ColumnName, null);
            db.TransactionCommit();
        }

        public FinanceTaxTests()
        {
            DatabaseFixture.ShipBesideExe("ptm_cfg.xml");
            DatabaseFixture.UseCurrentDatabase();
            // Changes every portfolio row before the a24 row is loaded, so the portfolio put into
            // the session carries the en-GB currency.
            new PTMDBAccess().PTMDBExecuteFreeSQL("update Portfolio set PortfolioCurrency = 'en-GB'");
            // The session object is reached through a non-public static property; its Portfolio is
            // set so that code reading the session's portfolio gets a24.
            object session = typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
            DataTable portfolio = new PTMDBAccess().TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", "a24"), false);
            session.GetType().GetProperty("Portfolio").SetValue(session, new PTMCPortfolio(portfolio.Rows[0]), null);

            Insert("PropertyDetail", "PropertyId", "p1", "PortfolioId", "a24", "PropertyName", "1 High Street", "TypePropertyFurnitureId", "1", "TenPercentWearAndTear", false);
            Insert("PropertyDetail", "PropertyId", "p2", "PortfolioId", "a24", "PropertyName", "2 Low Road", "TypePropertyFurnitureId", "1", "TenPercentWearAndTear", false);
            // m1 runs 25 years from 15 Jan 2020 and m2 runs 20 years from 1 Mar 2021; both offset
            // their interest against rental income.
            Insert("MortgageAndLoan", "MortgageId", "m1", "PropertyId", "p1", "Amount", 100000m, "StartDate", new DateTime(2020, 1, 15), "EndDate", new DateTime(2045, 1, 15), "Term", 25,
                "TypeMLLendId", "2", "TypeMLPaymentId", "1", "CurrentInterestRate", 4.5m, "Deposit", 0m, "Closed", false, "EarlyRedemption", false, "EarlyWarning", false, "OffsetInterestAgainstRentalIncome", true);
            Insert("MortgageAndLoan", "MortgageId", "m2", "PropertyId", "p2", "Amount", 60000m, "StartDate", new DateTime(2021, 3, 1), "EndDate", new DateTime(2041, 3, 1), "Term", 20,
                "TypeMLLendId", "2", "TypeMLPaymentId", "2", "CurrentInterestRate", 3m, "Deposit", 0m, "Closed", false, "EarlyRedemption", false, "EarlyWarning", false, "OffsetInterestAgainstRentalIncome", true);
        }

        static void Schedule(string mortgageId, DateTime first, int months, decimal repayment, decimal interest)
        {
            FormEntityFinanceAddPayments form = new FormEntityFinanceAddPayments();
            form.EntityForeignKeyValue = mortgageId;
            form.EntityPrimaryKeyValue = "0";
            form.Show();
            Enter(form, "dateEdit1", first);
            // Spin editors carry decimal values, so the month count is converted before it is
            // entered.
            Enter(form, "spinEditTerm", (decimal)months);
            Enter(form, "spinEdit3", repayment);
            Enter(form, "spinEdit1", interest);
            // The save's result must be true, so a refused save fails here rather than at a later
            // balance check.
            Assert.True((bool)Call(form, "EntityDataSave"));
            form.Dispose();
        }

        static decimal Outstanding(string mortgageId)
        {
            PTMDBAccess db = new PTMDBAccess();
            DataRow mortgage = db.TableDataLoad("MortgageAndLoan", new PTMDBParameterSimple("MortgageId", mortgageId), false).Rows[0];
            // Hands the mortgage row and all its payment rows to the form's static
            // OutstandingBalance. For m1 with six repayments of 300, that is 100,000 less 1,800,
            // or 98,200.
            return FormEntityFinanceMortgageClose.OutstandingBalance(mortgage, db.TableDataLoad("MortgageAndLoanPayment", new PTMDBParameterSimple("MALPaymentMortgageId", mortgageId), false));
        }

        [Fact]
        public void RepaymentScheduleAndAdHocPaymentReduceWhatIsOwed()
        {
            // Repayment mortgage: 6 months of 300 repayment + 350 interest from 15 Jan 2024.
            Schedule("m1", new DateTime(2024, 1, 15), 6, 300m, 350m);
            // Ordered by date, the sixth row falls on 15 Jun 2024, five months after the first,
            // and each row totals 300 plus 350.
            DataTable rows = Query("select * from MortgageAndLoanPayment where MALPaymentMortgageId = @PARAM_1 order by MALPaymentDate", "m1");
            Assert.Equal(6, rows.Rows.Count);
            Assert.Equal(new DateTime(2024, 6, 15), Convert.ToDateTime(rows.Rows[5]["MALPaymentDate"]));
            Assert.Equal(650m, Convert.ToDecimal(rows.Rows[0]["MALPaymentTotal"]));
            // Only the repayment part lowers the balance; the 350 of interest in each row does
            // not.
            Assert.Equal(100000m - 6 * 300m, Outstanding("m1"));

            // Interest-only loan: 3 months of interest leave the whole amount owed.
            Schedule("m2", new DateTime(2024, 3, 1), 3, 0m, 150m);
            Assert.Equal(3, Query("select * from MortgageAndLoanPayment where MALPaymentMortgageId = @PARAM_1", "m2").Rows.Count);
            Assert.Equal(60000m, Outstanding("m2"));

            // A lump sum of 5,000 on 1 Aug 2024.
            FormEntityMortgageAddHocPayment adHoc = new FormEntityMortgageAddHocPayment();
            adHoc.EntityForeignKeyValue = "m1";
            adHoc.EntityPrimaryKeyValue = "0";
            adHoc.Show();
            Enter(adHoc, "dateEdit1", new DateTime(2024, 8, 1));
            Enter(adHoc, "spinEdit1", 5000m);
            Assert.True((bool)Call(adHoc, "ValidateEnteredData"));
            Assert.True((bool)Call(adHoc, "EntityDataSave"));
            adHoc.Dispose();
            // The 98,200 left after the schedule, less the 5,000 lump sum, leaves 93,200.
            Assert.Equal(100000m - 1800m - 5000m, Outstanding("m1"));
        }

        /// <summary>
        /// New and Save in the finance manager, the property picked in its selector: with no start
        /// typed the mortgage starts today; either way it ends its term later and offsets its interest.
        /// </summary>
        [Fact]
        public void ANewMortgageStartsTodayOrOnItsDateAndEndsAfterItsTerm()
        {
            // The session's main form is swapped for a bare MDI container so the finance manager
            // can be shown as its child; the original is restored at the end.
            Form main = new Form { IsMdiContainer = true };
            object session = typeof(PTMCSession).GetProperty("SessionInstance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
            object shownMain = session.GetType().GetProperty("MainForm").GetValue(session, null);
            session.GetType().GetProperty("MainForm").SetValue(session, main, null);
            // Every mortgage, including m1 and m2 from the constructor, is removed so the manager
            // starts with none.
            new PTMDBAccess().PTMDBExecuteFreeSQL("delete from MortgageAndLoan");
            int asked = 0;
            // A Windows Forms timer ticks on the UI thread's message loop, and that loop keeps
            // running inside a modal dialog, so the timer can answer dialogs that would otherwise
            // block the test.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // A selector dialog is answered by clicking its simpleButton2, found at any
                    // depth. Any other visible modal form counts as a question and gets No, and
                    // each tick acts on at most one form.
                    if (f is FormDialogSelectorCommon && f.Visible) { ((Button)f.Controls.Find("simpleButton2", true)[0]).PerformClick(); return; }
                    if (f.Modal && f.Visible) { asked++; f.DialogResult = DialogResult.No; return; }
                }
            };
            answer.Start();
            main.Show();
            // With no mortgage yet, an untouched manager closes and goes to New without asking to save
            FormMainFinance untouched = new FormMainFinance { MdiParent = main };
            untouched.Show();
            Press(untouched, "1014");
            Assert.True(untouched.IsDisposed);
            FormMainFinance finance = new FormMainFinance { MdiParent = main };
            finance.Show();
            object mortgage = Member(finance, "ucEntityFinanceManagerMain1");
            // Two passes run. One leaves the start date untouched, so the form's default start is
            // expected to be today; the other enters 1 Jan 2023. The reference carries the start
            // year, so each pass reads back its own row.
            foreach (DateTime start in new[] { DateTime.Today, new DateTime(2023, 1, 1) })
            {
                // Each pass presses one toolbar tag before entering values and another after them,
                // then finds the saved row by its reference.
                Press(finance, "1011");
                Enter(mortgage, "textEdit1", "NEW " + start.Year);
                if (start != DateTime.Today) Enter(mortgage, "dateEdit2", start);
                Enter(mortgage, "spinEdit2", 90000m);
                Enter(mortgage, "spinEdit1", 25m);
                Enter(mortgage, "spinEdit3", 4m);
                Press(finance, "1012");
                DataRow saved = Query("select * from MortgageAndLoan where Reference = @PARAM_1", "NEW " + start.Year).Rows[0];
                Assert.Equal(start, Convert.ToDateTime(saved["StartDate"]).Date);
                // The end date is expected 25 years after the start, matching the 25 entered; for
                // 1 Jan 2023 that gives 1 Jan 2048.
                Assert.Equal(start.AddYears(25), Convert.ToDateTime(saved["EndDate"]).Date);
                Assert.True(Convert.ToBoolean(saved["OffsetInterestAgainstRentalIncome"]));
            }
            // No pass may raise a question, such as a prompt to save.
            Assert.Equal(0, asked);
            answer.Dispose();
            main.Dispose();
            session.GetType().GetProperty("MainForm").SetValue(session, shownMain, null);
        }

        static void Press(Form form, string tag)
        {
            // A throwaway bar item carries the tag. The form's non-public toolbar handler is
            // invoked with it and a null sender, as a toolbar click would call it.
            DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem();
            item.Tag = tag;
            form.GetType().GetMethod("EventHandlerToolbarItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, new DevExpress.XtraBars.ItemClickEventArgs(item) });
        }

        [Fact]
        public void RateHistoryAppliesTheLatestChangeOnOrBeforeTheDate()
        {
            // A query that matches no row gives an empty table with the history's columns. Rows
            // are then added by position: id, mortgage, change date and rate.
            DataTable history = Query("select * from MortgageAndLoanRateHistory where 1 = 0");
            history.Rows.Add("r1", "m1", new DateTime(2023, 1, 1), 4.0m);
            history.Rows.Add("r2", "m1", new DateTime(2024, 2, 1), 5.25m);
            history.Rows.Add("r3", "m1", new DateTime(2024, 9, 1), 3.5m);

            // The rate in force is the latest change on or before the date. No change before 1 Jan
            // 2023 gives DBNull, 31 Jan 2024 still gets 4.0, and 1 Feb 2024 itself already gets
            // 5.25.
            Assert.Equal(DBNull.Value, UCEntityFinanceManagerDetails.RateInForce(history, new DateTime(2022, 12, 31)));
            Assert.Equal(4.0m, Convert.ToDecimal(UCEntityFinanceManagerDetails.RateInForce(history, new DateTime(2024, 1, 31))));
            Assert.Equal(5.25m, Convert.ToDecimal(UCEntityFinanceManagerDetails.RateInForce(history, new DateTime(2024, 2, 1))));
            Assert.Equal(3.5m, Convert.ToDecimal(UCEntityFinanceManagerDetails.RateInForce(history, new DateTime(2025, 1, 1))));
        }

        [Fact]
        public void ClosingFromOwnFundsPaysWhatIsOwedAndClosesTheMortgage()
        {
            // Two repayments of 1,000 leave 98,000 owed before closing.
            Schedule("m1", new DateTime(2024, 1, 15), 2, 1000m, 300m);

            FormEntityFinanceMortgageClose close = new FormEntityFinanceMortgageClose();
            close.EntityForeignKeyValue = "m1";
            close.Show();
            // ClosedType is written straight into the form's bound MortgageAndLoan row; the
            // closing date is then entered through its editor.
            DataRow row = ((DataSet)Member(close, "m_EntityData")).Tables["MortgageAndLoan"].Rows[0];
            row["ClosedType"] = PTMDBConstants.TYPE_MORTGAGE_CAPITAL_REPAYMENT_OWN_FUNDS;
            Enter(close, "dateEdit1", new DateTime(2024, 9, 1));
            Assert.True((bool)Call(close, "EntityDataSave"));
            close.Dispose();

            DataRow mortgage = Query("select * from MortgageAndLoan where MortgageId = @PARAM_1", "m1").Rows[0];
            Assert.True(Convert.ToBoolean(mortgage["Closed"]));
            Assert.True(Convert.ToBoolean(mortgage["EarlyRedemption"]));
            DataRow last = Query("select * from MortgageAndLoanPayment where MALPaymentMortgageId = @PARAM_1 and MALPaymentDate = @PARAM_2", "m1", new DateTime(2024, 9, 1)).Rows[0];
            // The closing payment on 1 Sep 2024 repays the whole 98,000, so nothing is left owed.
            Assert.Equal(98000m, Convert.ToDecimal(last["MALPaymentRepayment"]));
            Assert.Equal(0m, Outstanding("m1"));
        }

        /// <summary>
        /// Tax year 2007 (6 Apr 2007 to 5 Apr 2008), 1 High Street: other income 12,000, a finance
        /// charge of 500: profit 11,500. Half owned: 5,750, less a 750 loss brought forward: 5,000.
        /// With a salary of 20,000 the 0% and 10% bands (to 7,455) are used up, so the whole 5,000
        /// falls in the 22% band (to 39,825): tax 1,100.
        /// </summary>
        [Fact]
        public void TaxSummaryAppliesOwnershipLossAndBands()
        {
            // Income dated 1 Jun 2007 falls in tax year 2007, which runs from 6 Apr 2007 to 5 Apr
            // 2008.
            Insert("PropertyIncome", "PropertyIncomeId", "i1", "PropertyIncomeTypeId", "1", "PropertyIncomePropertyId", "p1", "PropertyIncomeDateStart", new DateTime(2007, 6, 1), "PropertyIncomeDateEnd", new DateTime(2007, 6, 1), "PropertyIncomeAmmount", 12000m);
            Insert("FinanceCharge", "FinanceChargeId", "f1", "FinanceChargeMALId", "m1", "FinanceChargeTypeId", "iid001", "FinanceChargeValue", 500m, "FinanceChargeDate", new DateTime(2007, 9, 1));

            PTMReportBase summary = new PTMReportIncomeTaxSummary();
            // The parameters, as the worked figures show, are: property, salary 20,000, loss
            // brought forward 750, ownership 50 percent and tax year 2007.
            summary.ReportParameter = new ArrayList(new object[] { "p1", 20000m, 750m, 50m, 2007m });
            DataSet result = summary.ProcessReport();
            DataRow totals = result.Tables[0].Rows[0];
            Assert.Equal(11500m, Convert.ToDecimal(totals["PropertyDetail.TotalSumTotalProfitAndLoss"]));
            Assert.Equal(500m, Convert.ToDecimal(totals["PropertyDetail.TotalSumFinanceCharges"]));
            Assert.Equal(5000m, Convert.ToDecimal(totals["PropertyDetail.PersentOwnershipValue"]));
            // Tables[1] holds one row per band. Summing every band gives the amount taxed and the
            // tax: 5,000 at 22 percent, or 1,100.
            decimal taxed = 0, tax = 0;
            foreach (DataRow band in result.Tables[1].Rows)
            {
                taxed += Convert.ToDecimal(band["TaxAmmount"]);
                tax += Convert.ToDecimal(band["TaxPayment"]);
            }
            Assert.Equal(5000m, taxed);
            Assert.Equal(1100m, tax);

            // The detail report works the same figures out; a year without bands gives no tax table.
            PTMReportBase detail = new PTMReportIncomeTaxDetail();
            detail.ReportParameter = new ArrayList(new object[] { "p1", 20000m, 750m, 50m, 2007m });
            Assert.Equal(11500m, Convert.ToDecimal(detail.ProcessReport().Tables[0].Rows[0]["PropertyDetail.TotalSumTotalProfitAndLoss"]));
            summary = new PTMReportIncomeTaxSummary();
            summary.ReportParameter = new ArrayList(new object[] { "p1", 20000m, 750m, 50m, 2010m });
            // For 2010 there are no bands, so only the totals table comes back.
            Assert.Equal(1, summary.ProcessReport().Tables.Count);

            // Portfolio level: the second property adds 6,000 of income.
            Insert("PropertyIncome", "PropertyIncomeId", "i2", "PropertyIncomeTypeId", "1", "PropertyIncomePropertyId", "p2", "PropertyIncomeDateStart", new DateTime(2007, 7, 1), "PropertyIncomeDateEnd", new DateTime(2007, 7, 1), "PropertyIncomeAmmount", 6000m);
            PTMReportBase portfolio = new ALVORIAReportIncomeTaxSummaryPortfolio();
            portfolio.ReportParameter = new ArrayList(new object[] { "a24", 20000m, 750m, 50m, 2007m });
            // Portfolio a24 takes both properties: 11,500 from 1 High Street plus 6,000 from 2 Low
            // Road gives 17,500, before ownership or loss.
            Assert.Equal(17500m, Convert.ToDecimal(portfolio.ProcessReport().Tables[0].Rows[0]["PropertyDetail.TotalSumTotalProfitAndLoss"]));

            // 8,325 more income on 1 High Street, wholly owned with no loss: a profit of 19,825 fills
            // exactly what the salary leaves of the 22% band, and is all taxed there.
            Insert("PropertyIncome", "PropertyIncomeId", "i3", "PropertyIncomeTypeId", "1", "PropertyIncomePropertyId", "p1", "PropertyIncomeDateStart", new DateTime(2007, 8, 1), "PropertyIncomeDateEnd", new DateTime(2007, 8, 1), "PropertyIncomeAmmount", 8325m);
            summary = new PTMReportIncomeTaxSummary();
            // Now there is no loss and 100 percent ownership. Income of 12,000 plus 8,325, less
            // the 500 charge, gives 19,825, which is exactly 39,825 less the 20,000 salary; at 22
            // percent that is 4,361.5.
            summary.ReportParameter = new ArrayList(new object[] { "p1", 20000m, 0m, 100m, 2007m });
            tax = 0;
            foreach (DataRow band in summary.ProcessReport().Tables[1].Rows) tax += Convert.ToDecimal(band["TaxPayment"]);
            Assert.Equal(4361.5m, tax);
        }
    }
}

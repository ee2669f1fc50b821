/*
 * Shows and saves the portfolio's early-warning start-up flag with one check box. Loading reads
 * the flag from the session's portfolio, not from the database. Saving writes it to the Portfolio
 * table row inside a transaction and copies it into the session. It then reloads the check box
 * from the session, so the box shows the session value whether or not the save worked.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityControls
{
    public partial class UCSettingsEW : UCEntityBase
    {
        public UCSettingsEW()
        {
            InitializeComponent();
        }

        // ************************************************************************
        private void UCSettingsEW_Load(object sender, EventArgs e)
        {
            // Stops here in the designer so that layout decoration and the session lookup in
            // EntityDataLoad do not run at design time.
            if (this.DesignMode) return;

            // Decorate the Records related to this control
            DecorateLayout();

            this.EntityDataLoad("1");
        }

        // ************************************************************************
        // Data Manipulation Methods
        // ************************************************************************
        public override void EntityDataLoad(string primaryKeyValue)
        {
            // The key argument is ignored; the value comes only from the session's portfolio.
            checkEdit1.EditValue = PTMCSession.SessionInstance.Portfolio.PortfolioHasEarlyWarning;
            checkEdit1.Checked = PTMCSession.SessionInstance.Portfolio.PortfolioHasEarlyWarning;
        }

        // ************************************************************************
        public override bool EntityDataSave()
        {
            bool result = false;
            PTMDBAccess wDBAccess = new PTMDBAccess();

            try
            {
                // Start transaction so that we do not have partial saves
                wDBAccess.TransactionStart();

                // Portfolio Data
                DataTable wTable = wDBAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId",
                    PTMCSession.SessionInstance.Portfolio.PortfolioID), false);

                // Assumes the query for the current PortfolioId returned a row; an empty table
                // throws here and the catch rolls the transaction back.
                wTable.Rows[0]["IsEarlyWarningActive"] = checkEdit1.Checked;
                wDBAccess.TableDataSave(wTable, "PortfolioId", this);
                // A failure earlier in the try block leaves the session flag unchanged, so the
                // reload in finally resets the check box to its old value.
                PTMCSession.SessionInstance.Portfolio.PortfolioHasEarlyWarning = checkEdit1.Checked;
                wDBAccess.TransactionCommit();
                result = true;
            }
            catch (Exception x)
            {
                wDBAccess.TransactionRollBack();
                MessageBox.Show(this, x.Message, PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                wDBAccess = null;
                EntityDataLoad("1");
            }

            return result;
        }
    }
}

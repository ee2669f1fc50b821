/*
 * Edits a portfolio's rent warning settings: whether overdue rents are shown and the due-in
 * period. EntityDataLoad reads the portfolio's TenantRentManagement row into m_data.
 * EntityDataSave updates that row in place and writes it back in a transaction, and every save
 * ends by reloading from the database. The check box drives the spin editor through
 * checkEdit2_CheckStateChanged, which disables the editor and shows 0 when the box is unchecked,
 * keeping the previous period in m_value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace ZalmeRel.ALVORIAEntityControls
{
    public partial class UCSettingsEWRents : UCEntityBase
    {
        /// <summary>
        /// Holds the period while the check box is unchecked and restores it when the box is
        /// checked again; a 0 is raised to 1 on restore.
        /// </summary>
        int m_value;
        /// <summary>
        /// Holds the settings row loaded by EntityDataLoad; EntityDataSave edits Rows[0] of this
        /// same table.
        /// </summary>
        DataTable m_data;

        public UCSettingsEWRents()
        {
            InitializeComponent();
        }

        // ************************************************************************
        private void UCSettingsEWRents_Load(object sender, System.EventArgs e)
        {
            // This if statement is required for DevExpress not to make DecorateLayout() run
            // in design mode
            if (this.DesignMode) return;

            DecorateLayout();

            this.EntityDataLoad("1");
            // The handler is attached after the first load, and that load syncs the editors itself
            // by calling the handler directly.
            this.checkEdit2.CheckStateChanged += new EventHandler(checkEdit2_CheckStateChanged);
        }
        // ************************************************************************
        // Data Manipulation Related Methods
        // ************************************************************************
        public override void EntityDataLoad(string primaryKeyValue)
        {
            PTMDBAccess wDBAccess = new PTMDBAccess();

            m_data = wDBAccess.TableDataLoad("TenantRentManagement", new PTMDBParameterSimple("PortfolioId",
                    PTMCSession.SessionInstance.Portfolio.PortfolioID), true);

            checkEdit2.EditValue = Convert.ToBoolean(m_data.Rows[0]["DisplayOverdueRents"]);
            checkEdit2.Checked = Convert.ToBoolean(checkEdit2.EditValue);

            // Stores a null period as 0 in the table so that the Convert.ToInt32 below returns 0
            // instead of throwing on DBNull.
            if (m_data.Rows[0]["DisplayDueRentsPeriod"] == DBNull.Value) m_data.Rows[0]["DisplayDueRentsPeriod"] = 0;
            SpinMaxMinValue(xspinEdit1, 1, 1000, false);
            xspinEdit1.EditValue = Convert.ToInt32(m_data.Rows[0]["DisplayDueRentsPeriod"]);

            m_value = Convert.ToInt32(xspinEdit1.Value);

            // Applies the check box state to the spin editor. For example, with a stored period of
            // 30 and the box unchecked, m_value ends as 30 and the editor shows 0, disabled.
            checkEdit2_CheckStateChanged(null, null);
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

                m_data.Rows[0]["DisplayOverdueRents"] = checkEdit2.Checked;
                // When the box is unchecked, the handler has set the editor to 0, so 0 is saved as
                // the period.
                m_data.Rows[0]["DisplayDueRentsPeriod"] = xspinEdit1.Value;

                // Portfolio Data
                m_data.Rows[0]["PortfolioId"] = PTMCSession.SessionInstance.Portfolio.PortfolioID;
                wDBAccess.TableDataSave(m_data, "TenantRentManagementId", this);

                wDBAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId",
                    PTMCSession.SessionInstance.Portfolio.PortfolioID), false);
               
                wDBAccess.TransactionCommit();
                result = true;
            }
            catch (Exception x)
            {
                PTMCSession.LogEventToFile(x, m_EntityData.Tables[m_EntityTableName]);

                wDBAccess.TransactionRollBack();
                MessageBox.Show(this, x.Message, PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                wDBAccess = null;
                // Reloading rebuilds m_data and reruns the handler, which discards unsaved edits
                // after a failed save.
                EntityDataLoad("1");
            }

            return result;
        }

        #region events
        void checkEdit2_CheckStateChanged(object sender, EventArgs e)
        {
            xspinEdit1.Enabled = checkEdit2.Checked;
            if (checkEdit2.Checked)
            {
                if (m_value == 0) m_value = 1;
                xspinEdit1.EditValue = m_value;
            }
            else
            {
                m_value = Convert.ToInt32(xspinEdit1.Value);
                xspinEdit1.EditValue = 0;
            }
        }
        #endregion
    }
}

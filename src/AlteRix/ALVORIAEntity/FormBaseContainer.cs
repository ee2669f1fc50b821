/*
 * Base form that hosts an entity editor and guards moving between grid rows while that editor
 * holds unsaved data. On load the shared decorator styles the form, and each time focus enters the
 * form the overridable RefreshData runs. CanChangeCurrentRecord compares the focused row's key
 * with the last accepted one and uses ContinueOperationRegardlessModifiedData to ask about saving.
 * It then either puts the grid focus back or records the new row. The stored row handle and key
 * value are shared between calls and must match the row the editor is showing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace AlteRix.ALVORIAEntity
{
    public class FormBaseContainer : AlteRix.ALVORIAEntity.FormBase
    {
        /// <summary>
        /// Focused row handle last accepted by CanChangeCurrentRecord; written back into the grid
        /// when a switch is refused.
        /// </summary>
        protected int m_LastSelectedRow = 0;
        /// <summary>
        /// Key value of that accepted row, compared with the newly focused row to detect a real
        /// change.
        /// </summary>
        protected string m_LastSelectedIdValue = "";
        protected string m_Title = "";

        /// <summary>
        /// Editor whose modified flag and save result decide whether focus may leave the record;
        /// while null, no change is allowed.
        /// </summary>
        protected UCEntityBase m_CurrentEntity;

        private Container components = null;

        public FormBaseContainer()
        {

            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaseContainer)); 
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.SuspendLayout();
            // 
            // styleControllerButton
            // 
            this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
            this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
            this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.styleControllerButton.Appearance.Options.UseBackColor = true;
            this.styleControllerButton.Appearance.Options.UseBorderColor = true;
            this.styleControllerButton.Appearance.Options.UseFont = true;
            // 
            // styleControllerCheckBox
            // 
            this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
            this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // styleControllerInputText
            // 
            this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
            this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
            this.styleControllerInputText.Appearance.Options.UseBackColor = true;
            this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
            // 
            // styleControllerInputNumber
            // 
            this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
            this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
            this.styleControllerInputNumber.Appearance.Options.UseBackColor = true;
            this.styleControllerInputNumber.Appearance.Options.UseBorderColor = true;
            // 
            // styleControllerInputTextRO
            // 
            this.styleControllerInputTextRO.Appearance.BackColor = System.Drawing.Color.White;
            this.styleControllerInputTextRO.Appearance.BorderColor = System.Drawing.Color.White;
            this.styleControllerInputTextRO.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.styleControllerInputTextRO.Appearance.Options.UseBackColor = true;
            this.styleControllerInputTextRO.Appearance.Options.UseBorderColor = true;
            this.styleControllerInputTextRO.Appearance.Options.UseForeColor = true;
            // 
            // styleControllerInputNumberRO
            // 
            this.styleControllerInputNumberRO.Appearance.BackColor = System.Drawing.Color.White;
            this.styleControllerInputNumberRO.Appearance.BorderColor = System.Drawing.Color.White;
            this.styleControllerInputNumberRO.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.styleControllerInputNumberRO.Appearance.Options.UseBackColor = true;
            this.styleControllerInputNumberRO.Appearance.Options.UseBorderColor = true;
            this.styleControllerInputNumberRO.Appearance.Options.UseForeColor = true;
            // 
            // FormBaseContainer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(299, 284);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBaseContainer";
            this.Text = "FormBaseContainer";
            this.Load += new System.EventHandler(this.FormBaseContainer_Load);
            this.Enter += new System.EventHandler(this.FormBaseContainer_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void FormBaseContainer_Load(object sender, System.EventArgs e)
        {
            // The decorator is not run while the form is shown in the designer.
            if (this.DesignMode) {
                return;
            }

            AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.DecorateForm(this, false);
        }

        #region DataControl Related
        #region Auxiliary Methods
        protected bool CanChangeCurrentRecord(GridControl grid)
        {
            bool canChange = false;
            if (m_CurrentEntity == null){
                return canChange;
            }

            string entityId = GetEntityColumnValue(grid, m_EntityPKColName);

            // They are the same - avoid re-recording data...
            if (entityId.Equals(m_LastSelectedIdValue))
            {
                // The same key means no real move, so false is returned and nothing is saved
                // again.
                return canChange;
            }

            // If this is a new record and it is not modified yet, but we
            // want to change it...then I assume it is modified...
            if (m_CurrentEntity.EntityPrimaryKeyValue.ToString().Length == 0)
            {
                m_CurrentEntity.EntityDataIsModified = true;
            }

            // Ask if user wants to save his changes, when he has modified any data
            DialogResult result = ContinueOperationRegardlessModifiedData();

            // Cancel keeps canChange false. No or None gives true and clears the flag. Yes gives
            // the save result, so a failed save leaves the flag set and the row unchanged.
            if (result != DialogResult.Cancel)
            {
                canChange = true;
                if (result == DialogResult.Yes)
                {
                    canChange = m_CurrentEntity.EntityDataSave();
                }

                m_CurrentEntity.EntityDataIsModified = !canChange;
            }


            ColumnView view = grid.KeyboardFocusView as ColumnView;

            // On refusal the stored handle is restored; on success the handle and key become the
            // new baseline.
            if (!canChange)
            {
                view.FocusedRowHandle = m_LastSelectedRow;
            }
            else
            {
                m_LastSelectedRow = view.FocusedRowHandle;
                m_LastSelectedIdValue = entityId; 
            }


            return canChange;
        }

        protected DialogResult ContinueOperationRegardlessModifiedData()
        {
            if (m_CurrentEntity == null) {
                return DialogResult.None;
            }

            if (m_CurrentEntity.EntityDataIsModified)
            {
                // Button3 is Cancel, so pressing Enter keeps the user on the current record.
                return MessageBox.Show(this, 
                    PTMGUIDecorator.Instance.GetResourceDef("5000").resourceText, 
                    PTMGUIDecorator.Instance.GetApplicationTitle, 
                    MessageBoxButtons.YesNoCancel, 
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button3);
            }

            return DialogResult.None;
        }

        protected bool CheckForExistingRecord(string entityName)
        {
            string msgToShow = PTMGUIDecorator.Instance.GetResourceDef("5010").resourceText;
            // The message's "#1" placeholder is replaced with the entity name.
            msgToShow = msgToShow.Replace("#1", entityName);

            // An empty key value means the record is not stored yet, so the user is told and false
            // is returned.
            if (m_EntityPKColValue.Length == 0)
            {
                MessageBox.Show(this,
                    msgToShow,
                    PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Empty by default; derived forms override it to reload data, since it runs on every Enter
        /// of the form.
        /// </summary>
        public virtual void RefreshData()
        {
        }

        #endregion
        #endregion


        #region GridControl Related
        protected void GridFormatAndCustomize(GridControl grid, Label lbl)
        {
            try
            {
                // Any exception while coloring the grid's empty area is ignored, so the label
                // styling below still runs.
                grid.MainView.Appearance.GetAppearance("Empty").BackColor = PTMGUIColors.COLOR_FORM_BACK;
            }
            catch { }

            // A label with no tag or an empty tag is left as it is; otherwise the tag is a
            // resource key whose text, after a leading space, becomes the caption.
            if (lbl.Tag == null)
            {
                return;
            }

            if (lbl.Tag.ToString().Length == 0)
            {
                return;
            }

            lbl.Height = 18;
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            lbl.BackColor = PTMGUIColors.COLOR_PANEL_BORDER;
            lbl.ForeColor = PTMGUIColors.COLOR_FORM_FORE;
            lbl.Font = new Font("Verdana", 8, FontStyle.Bold);
            lbl.Text = " " + PTMGUIDecorator.Instance.GetResourceDef(lbl.Tag.ToString()).resourceText;
        }
        #endregion

        /// <summary>
        /// Data is reloaded each time focus moves into this form.
        /// </summary>
        private void FormBaseContainer_Enter(object sender, System.EventArgs e)
        {
            RefreshData();
        }
    }
}

/*
 * Reminds the user to back up the database and records when to remind them again. Load fills the
 * period combo with five choices and selects the first, and only then attaches the change, click
 * and Closing handlers. Every later selection change and every close go through UpdateNextQyery,
 * which turns the selected index into PTMCSettingsProvider.Settings.BackupReminderTime and saves
 * the settings. OK builds an ALVORIAUtilsDBBackupRestore and runs DatabaseBackup, and any
 * exception is shown in a message box. Because Closing recomputes from DateTime.Now, the stored
 * time counts from the moment the dialog closes, not from when the period was picked.
 */
namespace ZalmeRel.ALVORIAEntityForms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using AlteRix.ALVORIAEntity;
    using AlteRix.PTMUtils.PTMUtilsGUI;
    using AlteRix.PTMUtils.PTMUtilsCommon;
    using AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater;


    /// <summary>
    /// Backup reminder. OK runs a database backup. The chosen period is saved as the next reminder
    /// time whenever the selection changes, and again when the dialog closes.
    /// </summary>
    public class FormDialogBackupReminder : FormBaseEntity
    {
        private System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel UIPanel1;
        private AlteRix.PTMUI.UIPanel UIPanel2;
        private AlteRix.PTMUI.UICaption UICaption1;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// UpdateNextQyery reads only the item indexes 0 to 4 of this combo, so the item text plays
        /// no part in the saved time.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditPeriod;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FormDialogBackupReminder()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and only
            // base.Dispose does any work here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxEditPeriod = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.UICaption1 = new AlteRix.PTMUI.UICaption();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel1.SuspendLayout();
            this.UIPanel1.SuspendLayout();
            this.UIPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPeriod.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.UIButtonBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.UIPanel1);
            this.panel1.Controls.Add(this.UICaption1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.DockPadding.All = 5;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(341, 262);
            this.panel1.TabIndex = 2;
            // 
            // UIPanel1
            // 
            this.UIPanel1.BackColor = System.Drawing.Color.White;
            this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.UIPanel1.Controls.Add(this.UIPanel2);
            this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel1.Location = new System.Drawing.Point(5, 25);
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(331, 232);
            this.UIPanel1.TabIndex = 0;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153))); 
            this.UIPanel2.Controls.Add(this.label3);
            this.UIPanel2.Controls.Add(this.comboBoxEditPeriod);
            this.UIPanel2.Controls.Add(this.panel2);
            this.UIPanel2.Controls.Add(this.UIButtonBar1);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.DockPadding.All = 1;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(331, 232);
            this.UIPanel2.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 149);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 16);
            this.label3.TabIndex = 0;
            this.label3.Tag = "1429";
            this.label3.Text = "1429";
            // 
            // comboBoxEditPeriod
            // 
            this.comboBoxEditPeriod.EditValue = "comboBoxEdit2";
            this.comboBoxEditPeriod.Location = new System.Drawing.Point(10, 165);
            this.comboBoxEditPeriod.Name = "comboBoxEditPeriod";
            this.comboBoxEditPeriod.Properties.AutoHeight = false;
            this.comboBoxEditPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditPeriod.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditPeriod.Size = new System.Drawing.Size(138, 21);
            this.comboBoxEditPeriod.StyleController = this.styleControllerInputText;
            this.comboBoxEditPeriod.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.DockPadding.Bottom = 1;
            this.panel2.DockPadding.Left = 9;
            this.panel2.DockPadding.Right = 9;
            this.panel2.DockPadding.Top = 5;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(329, 138);
            this.panel2.TabIndex = 29;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(9, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 132);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(305, 113);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
            this.UIButtonBar1.Controls.Add(this.simpleButtonOk);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 10;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 191);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(329, 40);
            this.UIButtonBar1.TabIndex = 28;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonCancel.Location = new System.Drawing.Point(243, 9);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(76, 22);
            this.simpleButtonCancel.StyleController = this.styleControllerButton;
            this.simpleButtonCancel.TabIndex = 2;
            this.simpleButtonCancel.Tag = "1001";
            this.simpleButtonCancel.Text = "1001";
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonOk.Location = new System.Drawing.Point(149, 9);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(76, 22);
            this.simpleButtonOk.StyleController = this.styleControllerButton;
            this.simpleButtonOk.TabIndex = 1;
            this.simpleButtonOk.Tag = "1000";
            this.simpleButtonOk.Text = "1000";
            // 
            // UICaption1
            // 
            this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.UICaption1.Image = null;
            this.UICaption1.Location = new System.Drawing.Point(5, 5);
            this.UICaption1.Name = "UICaption1";
            this.UICaption1.Size = new System.Drawing.Size(331, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "1427";
            // 
            // FormDialogBackupReminder
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(341, 262);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogBackupReminder";
            this.Text = "FormDialogBackupReminder";
            this.Load += new System.EventHandler(this.FormDialogBackupReminder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.UIPanel1.ResumeLayout(false);
            this.UIPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPeriod.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.UIButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void FormDialogBackupReminder_Load(object sender, System.EventArgs e)
        {
            DecorateLayout();

            // Resource 1428 supplies the reminder message in the group box and replaces label1's
            // designer text.
            this.label1.Text = PTMGUIDecorator.Instance.GetResourceDef("1428").resourceText;

            // UpdateNextQyery maps these items by index, so inserting or reordering items changes
            // the time that gets saved.
            this.comboBoxEditPeriod.Properties.Items.Clear();
            // In order, the five entries map to +1 day, +7 days, +14 days, +1 month and
            // DateTime.MaxValue.
            this.comboBoxEditPeriod.Properties.Items.Add("a day");
            this.comboBoxEditPeriod.Properties.Items.Add("a week");
            this.comboBoxEditPeriod.Properties.Items.Add("14 days");
            this.comboBoxEditPeriod.Properties.Items.Add("a month");
            this.comboBoxEditPeriod.Properties.Items.Add("never again");
            // Set before the handler below is attached, so this default does not write settings.
            // The Closing handler saves it instead.
            this.comboBoxEditPeriod.SelectedIndex = 0;

            this.comboBoxEditPeriod.EditValueChanged += new EventHandler(comboBoxEditPeriod_EditValueChanged);
            this.simpleButtonOk.Click += new EventHandler(simpleButtonOk_Click);
            this.simpleButtonCancel.Click += new EventHandler(simpleButtonCancel_Click);
            // Closing fires for the Cancel button and the title-bar close alike, so a time is
            // always stored, even when the user changes nothing.
            this.Closing += new System.ComponentModel.CancelEventHandler(FormDialogBackupReminder_Closing);
        }

        /// <summary>
        /// This fires for each pick after Load, so switching from "a week" to "a month" saves twice
        /// and the last write wins.
        /// </summary>
        private void comboBoxEditPeriod_EditValueChanged(object sender, System.EventArgs e)
        {
            UpdateNextQyery();
        }

        /// <summary>
        /// Maps the selected index to the next reminder time and saves settings on every call.
        /// Example: choosing "14 days" at 09:00 on the 1st gives 09:00 on the 15th. Any other index
        /// keeps the old time but still saves.
        /// </summary>
        private void UpdateNextQyery()
        {
            try
            {
                Int32 selected = this.comboBoxEditPeriod.SelectedIndex;
                // These are separate ifs, but SelectedIndex holds a single value, so at most one
                // branch assigns.
                if (selected == 0)
                {
                    // This uses local time, so picking "a day" at 18:30 on a Monday stores 18:30
                    // on Tuesday.
                    PTMCSettingsProvider.Settings.BackupReminderTime = DateTime.Now.AddDays(1);
                }
                if (selected == 1)
                {
                    PTMCSettingsProvider.Settings.BackupReminderTime = DateTime.Now.AddDays(7);
                }
                if (selected == 2)
                {
                    PTMCSettingsProvider.Settings.BackupReminderTime = DateTime.Now.AddDays(14);
                }
                if (selected == 3)
                {
                    // AddMonths clamps to the end of the month, so 31 January becomes 28 or 29
                    // February.
                    PTMCSettingsProvider.Settings.BackupReminderTime = DateTime.Now.AddMonths(1);
                }
                if (selected == 4)
                {
                    // DateTime.MaxValue stands for never, since no later time exists.
                    PTMCSettingsProvider.Settings.BackupReminderTime = DateTime.MaxValue;
                }
                // The save is inside the try, so a failure here is reported the same way as a
                // failure in the assignments above.
                PTMCSettingsProvider.SettingsSave();
            }
            catch (System.Exception ex)
            {
                // Save failures are shown rather than rethrown, so the dialog still closes when
                // this runs from Closing.
                MessageBox.Show(this, ex.Message,
                   PTMGUIDecorator.Instance.GetApplicationTitle,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This handler only runs the backup and builds a new ALVORIAUtilsDBBackupRestore on each
        /// click. On failure the message is shown and the dialog stays open.
        /// </summary>
        private void simpleButtonOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                ALVORIAUtilsDBBackupRestore BackupDatabase = new ALVORIAUtilsDBBackupRestore();
                BackupDatabase.DatabaseBackup();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message,
                   PTMGUIDecorator.Instance.GetApplicationTitle,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void simpleButtonCancel_Click(object sender, System.EventArgs e)
        {
            // close form
            this.Close();
        }

        /// <summary>
        /// e.Cancel is never set, so the close goes ahead even when saving fails inside
        /// UpdateNextQyery.
        /// </summary>
        private void FormDialogBackupReminder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateNextQyery();
        }
    }
}

/*
 * Collects the comment, date, target file and gallery flag for a database backup. The caller may
 * set DatabaseBackupComment and DatabaseBackupDate before showing the dialog. The Load handler
 * decorates the layout, puts those values back, proposes a time-stamped .mdb file and only then
 * attaches the browse and OK handlers. OK checks the path and stores the date before closing with
 * DialogResult.OK, while Cancel closes through its DialogResult alone, so the properties are meant
 * to be read after an OK result.
 */
namespace ZalmeRel.ALVORIAEntityForms
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    using AlteRix.ALVORIAEntity;
    using AlteRix.PTMUtils.PTMUtilsGUI;
    using AlteRix.PTMUtils.PTMUtilsCommon;


    /// <summary>
    /// Asks for the comment and date that a database backup carries, the file to back up to and
    /// whether the image gallery is backed up too.
    /// </summary>
    public class FormDialogBackupComment : FormBaseEntity
    {
        private System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel UIPanel1;
        private AlteRix.PTMUI.UIPanel UIPanel2;
        private AlteRix.PTMUI.UICaption UICaption1;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelPath;
        private DevExpress.XtraEditors.MemoEdit memoEditComment;
        private DevExpress.XtraEditors.DateEdit dateEditBackup;
        private DevExpress.XtraEditors.ButtonEdit buttonEditPath;
        private DevExpress.XtraEditors.CheckEdit checkEditGallery;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Starts as the construction time and is what DatabaseBackupDate returns until the setter
        /// or a valid date at OK replaces it.
        /// </summary>
        private DateTime m_backupDate = DateTime.Now;
        private string m_backupComment = "";

        public FormDialogBackupComment()
        {
            InitializeComponent();
        }

        override protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The getter reads the editor, so it returns what the user typed; the setter also keeps
        /// the value in the field so the Load handler can show it again after decoration.
        /// </summary>
        public string DatabaseBackupComment
        {
            get { return memoEditComment.Text; }
            set { m_backupComment = value; memoEditComment.Text = value; }
        }

        /// <summary>
        /// Returns the field rather than the editor, so a cleared date box leaves the last set
        /// value in place.
        /// </summary>
        public DateTime DatabaseBackupDate
        {
            get { return m_backupDate; }
            set { m_backupDate = value; dateEditBackup.DateTime = value; }
        }

        public string DatabaseBackupPath
        {
            get { return buttonEditPath.Text; }
        }

        public bool BackupImageGallery
        {
            get { return checkEditGallery.Checked; }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.labelComment = new System.Windows.Forms.Label();
            this.memoEditComment = new DevExpress.XtraEditors.MemoEdit();
            this.labelDate = new System.Windows.Forms.Label();
            this.dateEditBackup = new DevExpress.XtraEditors.DateEdit();
            this.labelPath = new System.Windows.Forms.Label();
            this.buttonEditPath = new DevExpress.XtraEditors.ButtonEdit();
            this.checkEditGallery = new DevExpress.XtraEditors.CheckEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this.memoEditComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGallery.Properties)).BeginInit();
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
            this.panel1.Size = new System.Drawing.Size(420, 310);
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
            this.UIPanel1.Size = new System.Drawing.Size(410, 280);
            this.UIPanel1.TabIndex = 0;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.UIPanel2.Controls.Add(this.labelComment);
            this.UIPanel2.Controls.Add(this.memoEditComment);
            this.UIPanel2.Controls.Add(this.labelDate);
            this.UIPanel2.Controls.Add(this.dateEditBackup);
            this.UIPanel2.Controls.Add(this.labelPath);
            this.UIPanel2.Controls.Add(this.buttonEditPath);
            this.UIPanel2.Controls.Add(this.checkEditGallery);
            this.UIPanel2.Controls.Add(this.UIButtonBar1);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.DockPadding.All = 1;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(410, 280);
            this.UIPanel2.TabIndex = 0;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 8);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(380, 16);
            this.labelComment.TabIndex = 0;
            this.labelComment.Tag = "1701";
            this.labelComment.Text = "1701";
            // 
            // memoEditComment
            // 
            this.memoEditComment.Location = new System.Drawing.Point(10, 26);
            this.memoEditComment.Name = "memoEditComment";
            this.memoEditComment.Size = new System.Drawing.Size(388, 80);
            this.memoEditComment.StyleController = this.styleControllerInputText;
            this.memoEditComment.TabIndex = 1;
            this.memoEditComment.Tag = "1702";
            // 
            // labelDate
            // 
            this.labelDate.Location = new System.Drawing.Point(10, 114);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(380, 16);
            this.labelDate.TabIndex = 2;
            this.labelDate.Tag = "1703";
            this.labelDate.Text = "1703";
            // 
            // dateEditBackup
            // 
            this.dateEditBackup.EditValue = null;
            this.dateEditBackup.Location = new System.Drawing.Point(10, 132);
            this.dateEditBackup.Name = "dateEditBackup";
            this.dateEditBackup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditBackup.Size = new System.Drawing.Size(150, 21);
            this.dateEditBackup.StyleController = this.styleControllerInputText;
            this.dateEditBackup.TabIndex = 3;
            this.dateEditBackup.Tag = "1704";
            // 
            // labelPath
            // 
            this.labelPath.Location = new System.Drawing.Point(10, 162);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(380, 16);
            this.labelPath.TabIndex = 4;
            this.labelPath.Tag = "1705";
            this.labelPath.Text = "1705";
            // 
            // buttonEditPath
            // 
            this.buttonEditPath.Location = new System.Drawing.Point(10, 180);
            this.buttonEditPath.Name = "buttonEditPath";
            this.buttonEditPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditPath.Size = new System.Drawing.Size(388, 21);
            this.buttonEditPath.StyleController = this.styleControllerInputText;
            this.buttonEditPath.TabIndex = 5;
            this.buttonEditPath.Tag = "1706";
            // 
            // checkEditGallery
            // 
            this.checkEditGallery.Location = new System.Drawing.Point(8, 210);
            this.checkEditGallery.Name = "checkEditGallery";
            this.checkEditGallery.Properties.Caption = "1707";
            this.checkEditGallery.Size = new System.Drawing.Size(300, 19);
            this.checkEditGallery.StyleController = this.styleControllerCheckBox;
            this.checkEditGallery.TabIndex = 6;
            this.checkEditGallery.Tag = "1707";
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
            this.UIButtonBar1.Controls.Add(this.simpleButtonOk);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 10;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 239);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(408, 40);
            this.UIButtonBar1.TabIndex = 7;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(322, 9);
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
            this.simpleButtonOk.Location = new System.Drawing.Point(228, 9);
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
            this.UICaption1.Size = new System.Drawing.Size(410, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "1700";
            // 
            // FormDialogBackupComment
            // 
            this.AcceptButton = this.simpleButtonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new System.Drawing.Size(420, 310);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogBackupComment";
            this.Text = "FormDialogBackupComment";
            this.Load += new System.EventHandler(this.FormDialogBackupComment_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.memoEditComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGallery.Properties)).EndInit();
            this.UIButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FormDialogBackupComment_Load(object sender, System.EventArgs e)
        {
            DecorateLayout();
            // The decorator empties the editors, so the values given before Load are shown again.
            memoEditComment.Text = m_backupComment;
            dateEditBackup.DateTime = m_backupDate;

            // The backup goes to the folder of the settings, or beside the program when none is set.
            string folder = PTMCSettingsProvider.Settings.DatabaseBackupPath;
            if (folder == null || folder.Length == 0 || !Directory.Exists(folder))
            {
                folder = PTMCSession.SessionInstance.ApplicationRootFolder;
            }
            // The name carries the current time down to the second, e.g. a backup started at
            // 14:05:09 gets a name ending in _14_05_09.mdb.
            buttonEditPath.Text = Path.Combine(folder, "backup_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".mdb");

            this.buttonEditPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonEditPath_ButtonClick);
            this.simpleButtonOk.Click += new EventHandler(simpleButtonOk_Click);
        }

        private void buttonEditPath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "Database backups (*.mdb)|*.mdb|All files (*.*)|*.*";
            // Starts the browser on the proposed folder and name; a cancelled browse leaves the
            // text as it was.
            fileDialog.FileName = Path.GetFileName(buttonEditPath.Text);
            fileDialog.InitialDirectory = Path.GetDirectoryName(buttonEditPath.Text);
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                buttonEditPath.Text = fileDialog.FileName;
            }
            fileDialog.Dispose();
        }

        private void simpleButtonOk_Click(object sender, System.EventArgs e)
        {
            string path = buttonEditPath.Text.Trim();
            string folder = path.Length == 0 ? "" : Path.GetDirectoryName(path);
            // Rejects an empty path, one ending in a separator such as C:\Backups\ whose file name
            // is empty, and one whose folder part does not exist; a bare name like backup.mdb has
            // an empty folder part and passes. On rejection the message shows and the dialog stays
            // open.
            if (path.Length == 0 || Path.GetFileName(path).Length == 0 || (folder.Length != 0 && !Directory.Exists(folder)))
            {
                MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDefFormated("5200"),
                    PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Stores the trimmed path so DatabaseBackupPath returns it without surrounding spaces.
            buttonEditPath.Text = path;
            // EditValue is null when the date box was cleared, and then the earlier date is kept.
            if (dateEditBackup.EditValue is DateTime)
            {
                m_backupDate = dateEditBackup.DateTime;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

/*
 * Shows the licence e-mail address read from Licence2Provider in a read-only box under an
 * explanatory sentence, and offers to run the licence dialog again. Close ends the form with
 * Cancel through its DialogResult and through Esc. The register button opens PTMLicense2 modally
 * and then ends this form with OK.
 */
namespace ZalmeRel.ALVORIAEntityForms
{
    using System;
    using System.Windows.Forms;

    using AlteRix.ALVORIAEntity;
    using AlteRix.PTMUtils.PTMUtilsGUI;
    using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;


    /// <summary>
    /// Tells the user that the licensing server does not know the e-mail address of the
    /// licence, so no password could be sent, and offers to register again.
    /// </summary>
    public class FormDialogRegisterWrongMail : FormBaseEntity
    {
        private System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel UIPanel1;
        private AlteRix.PTMUI.UIPanel UIPanel2;
        private AlteRix.PTMUI.UICaption UICaption1;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRegister;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private System.Windows.Forms.Label labelMemo;
        private DevExpress.XtraEditors.MemoEdit memoEditText;
        private System.ComponentModel.Container components = null;

        public FormDialogRegisterWrongMail()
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.labelMemo = new System.Windows.Forms.Label();
            this.memoEditText = new DevExpress.XtraEditors.MemoEdit();
            this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButtonRegister = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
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
            ((System.ComponentModel.ISupportInitialize)(this.memoEditText.Properties)).BeginInit();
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
            this.panel1.Size = new System.Drawing.Size(460, 220);
            this.panel1.TabIndex = 0;
            // 
            // UIPanel1
            // 
            this.UIPanel1.BackColor = System.Drawing.Color.White;
            this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.UIPanel1.Controls.Add(this.UIPanel2);
            this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel1.Location = new System.Drawing.Point(5, 25);
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(450, 190);
            this.UIPanel1.TabIndex = 0;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.UIPanel2.Controls.Add(this.labelMemo);
            this.UIPanel2.Controls.Add(this.memoEditText);
            this.UIPanel2.Controls.Add(this.UIButtonBar1);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.DockPadding.All = 1;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(450, 190);
            this.UIPanel2.TabIndex = 0;
            // 
            // labelMemo
            // 
            this.labelMemo.Location = new System.Drawing.Point(10, 8);
            this.labelMemo.Name = "labelMemo";
            this.labelMemo.Size = new System.Drawing.Size(428, 60);
            this.labelMemo.TabIndex = 0;
            this.labelMemo.Text = "4806";
            // 
            // memoEditText
            // 
            this.memoEditText.Location = new System.Drawing.Point(10, 74);
            this.memoEditText.Name = "memoEditText";
            this.memoEditText.Properties.ReadOnly = true;
            this.memoEditText.Size = new System.Drawing.Size(428, 40);
            this.memoEditText.StyleController = this.styleControllerInputText;
            this.memoEditText.TabIndex = 1;
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButtonClose);
            this.UIButtonBar1.Controls.Add(this.simpleButtonRegister);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 10;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 149);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(448, 40);
            this.UIButtonBar1.TabIndex = 2;
            // 
            // simpleButtonRegister
            // 
            this.simpleButtonRegister.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonRegister.Location = new System.Drawing.Point(234, 9);
            this.simpleButtonRegister.Name = "simpleButtonRegister";
            this.simpleButtonRegister.Size = new System.Drawing.Size(120, 22);
            this.simpleButtonRegister.StyleController = this.styleControllerButton;
            this.simpleButtonRegister.TabIndex = 1;
            this.simpleButtonRegister.Tag = "4807";
            this.simpleButtonRegister.Text = "4807";
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonClose.Location = new System.Drawing.Point(362, 9);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new System.Drawing.Size(76, 22);
            this.simpleButtonClose.StyleController = this.styleControllerButton;
            this.simpleButtonClose.TabIndex = 2;
            this.simpleButtonClose.Tag = "1014";
            this.simpleButtonClose.Text = "1014";
            // 
            // UICaption1
            // 
            this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.UICaption1.Image = null;
            this.UICaption1.Location = new System.Drawing.Point(5, 5);
            this.UICaption1.Name = "UICaption1";
            this.UICaption1.Size = new System.Drawing.Size(450, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "4805";
            // 
            // FormDialogRegisterWrongMail
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.simpleButtonClose;
            this.ClientSize = new System.Drawing.Size(460, 220);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogRegisterWrongMail";
            this.Text = "FormDialogRegisterWrongMail";
            this.Load += new System.EventHandler(this.FormDialogRegisterWrongMail_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.memoEditText.Properties)).EndInit();
            this.UIButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FormDialogRegisterWrongMail_Load(object sender, System.EventArgs e)
        {
            // The label and address are set after DecorateLayout, in the same order the memo
            // dialog uses.
            DecorateLayout();
            // A sentence, not a field label: shown as written, without the label colon.
            labelMemo.Text = PTMGUIDecorator.Instance.GetResourceDef("4806").resourceText;
            // The address that the licensing server did not find.
            memoEditText.Text = Licence2Provider.Licence2Data.Lic2MailAddress;
            this.simpleButtonRegister.Click += new EventHandler(simpleButtonRegister_Click);
        }

        private void simpleButtonRegister_Click(object sender, System.EventArgs e)
        {
            try
            {
                ZalmeRel.PTMLicenseForms.PTMLicense2 frmLic = new ZalmeRel.PTMLicenseForms.PTMLicense2();
                // ShowDialog blocks until the licence dialog closes. Its result is not read, so
                // this form returns OK however that dialog ended.
                frmLic.ShowDialog(this);
                // The modal form is disposed by hand because a form shown with ShowDialog is not
                // disposed when it closes.
                frmLic.Dispose(); frmLic = null;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // On an exception the form stays open with both buttons, so the user can try again
                // or close it.
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

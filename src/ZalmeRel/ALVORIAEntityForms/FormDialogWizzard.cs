/*
 * Runs a two-page modal wizard that creates a portfolio and then a property under it. Both pages
 * are stacked in one panel, and ShowPage switches which page is visible, along with the Back, Next
 * and Finish buttons and the step caption. Next saves the portfolio and hands its key to the
 * property page as the foreign key. Finish saves the property and closes with OK, while Cancel
 * closes through the designer's Cancel result.
 */
namespace ZalmeRel.ALVORIAEntityForms
{
    using System;
    using System.Windows.Forms;

    using AlteRix.ALVORIAEntity;
    using AlteRix.PTMUtils.PTMUtilsGUI;
    using ZalmeRel.ALVORIAEntityControls;


    /// <summary>
    /// Quick start wizard: the first page saves a new portfolio, the second its first property.
    /// PortfolioId holds the portfolio saved, or is empty when none was.
    /// </summary>
    public class FormDialogWizzard : FormBaseEntity
    {
        private System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel UIPanel1;
        private AlteRix.PTMUI.UIPanel UIPanel2;
        private AlteRix.PTMUI.UICaption UICaption1;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private System.Windows.Forms.Label labelStep;
        private System.Windows.Forms.Panel panelPages;
        private UCEntityWizzard01Portfolio ucEntityWizzard01Portfolio1;
        private UCEntityWizzard02Property ucEntityWizzard02Property1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBack;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNext;
        private DevExpress.XtraEditors.SimpleButton simpleButtonFinish;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Written only after a successful save in the Next handler. That handler also reads it to
        /// decide whether the portfolio must be saved again.
        /// </summary>
        private string m_portfolioId = "";

        public FormDialogWizzard()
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

        public string PortfolioId
        {
            get { return m_portfolioId; }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.labelStep = new System.Windows.Forms.Label();
            this.panelPages = new System.Windows.Forms.Panel();
            this.ucEntityWizzard01Portfolio1 = new ZalmeRel.ALVORIAEntityControls.UCEntityWizzard01Portfolio();
            this.ucEntityWizzard02Property1 = new ZalmeRel.ALVORIAEntityControls.UCEntityWizzard02Property();
            this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButtonBack = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonNext = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonFinish = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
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
            this.panelPages.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(530, 460);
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
            this.UIPanel1.Size = new System.Drawing.Size(520, 430);
            this.UIPanel1.TabIndex = 0;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.UIPanel2.Controls.Add(this.panelPages);
            this.UIPanel2.Controls.Add(this.labelStep);
            this.UIPanel2.Controls.Add(this.UIButtonBar1);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.DockPadding.All = 1;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(520, 430);
            this.UIPanel2.TabIndex = 0;
            // 
            // labelStep
            // 
            this.labelStep.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelStep.Location = new System.Drawing.Point(1, 1);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size(518, 34);
            this.labelStep.TabIndex = 0;
            this.labelStep.Tag = "4811";
            this.labelStep.Text = "4811";
            this.labelStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelPages
            // 
            this.panelPages.Controls.Add(this.ucEntityWizzard01Portfolio1);
            this.panelPages.Controls.Add(this.ucEntityWizzard02Property1);
            this.panelPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPages.Location = new System.Drawing.Point(1, 35);
            this.panelPages.Name = "panelPages";
            this.panelPages.Size = new System.Drawing.Size(518, 354);
            this.panelPages.TabIndex = 1;
            // 
            // ucEntityWizzard01Portfolio1
            // 
            this.ucEntityWizzard01Portfolio1.BackColor = System.Drawing.Color.White;
            this.ucEntityWizzard01Portfolio1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEntityWizzard01Portfolio1.EntityDataIsModified = false;
            this.ucEntityWizzard01Portfolio1.EntityForeignKeyValue = "";
            this.ucEntityWizzard01Portfolio1.EntityPrimaryKeyName = "PortfolioId";
            this.ucEntityWizzard01Portfolio1.EntityPrimaryKeyValue = "";
            this.ucEntityWizzard01Portfolio1.Location = new System.Drawing.Point(0, 0);
            this.ucEntityWizzard01Portfolio1.Name = "ucEntityWizzard01Portfolio1";
            this.ucEntityWizzard01Portfolio1.Size = new System.Drawing.Size(518, 354);
            this.ucEntityWizzard01Portfolio1.TabIndex = 0;
            // 
            // ucEntityWizzard02Property1
            // 
            this.ucEntityWizzard02Property1.BackColor = System.Drawing.Color.White;
            this.ucEntityWizzard02Property1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEntityWizzard02Property1.EntityDataIsModified = false;
            this.ucEntityWizzard02Property1.EntityForeignKeyValue = "";
            this.ucEntityWizzard02Property1.EntityPrimaryKeyName = "PropertyId";
            this.ucEntityWizzard02Property1.EntityPrimaryKeyValue = "";
            this.ucEntityWizzard02Property1.Location = new System.Drawing.Point(0, 0);
            this.ucEntityWizzard02Property1.Name = "ucEntityWizzard02Property1";
            this.ucEntityWizzard02Property1.Size = new System.Drawing.Size(518, 354);
            this.ucEntityWizzard02Property1.TabIndex = 1;
            this.ucEntityWizzard02Property1.Visible = false;
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
            this.UIButtonBar1.Controls.Add(this.simpleButtonFinish);
            this.UIButtonBar1.Controls.Add(this.simpleButtonNext);
            this.UIButtonBar1.Controls.Add(this.simpleButtonBack);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 10;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 389);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(518, 40);
            this.UIButtonBar1.TabIndex = 2;
            // 
            // simpleButtonBack
            // 
            this.simpleButtonBack.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonBack.Enabled = false;
            this.simpleButtonBack.Location = new System.Drawing.Point(148, 9);
            this.simpleButtonBack.Name = "simpleButtonBack";
            this.simpleButtonBack.Size = new System.Drawing.Size(76, 22);
            this.simpleButtonBack.StyleController = this.styleControllerButton;
            this.simpleButtonBack.TabIndex = 0;
            this.simpleButtonBack.Tag = "4813";
            this.simpleButtonBack.Text = "4813";
            // 
            // simpleButtonNext
            // 
            this.simpleButtonNext.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonNext.Location = new System.Drawing.Point(242, 9);
            this.simpleButtonNext.Name = "simpleButtonNext";
            this.simpleButtonNext.Size = new System.Drawing.Size(76, 22);
            this.simpleButtonNext.StyleController = this.styleControllerButton;
            this.simpleButtonNext.TabIndex = 1;
            this.simpleButtonNext.Tag = "4814";
            this.simpleButtonNext.Text = "4814";
            // 
            // simpleButtonFinish
            // 
            this.simpleButtonFinish.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonFinish.Enabled = false;
            this.simpleButtonFinish.Location = new System.Drawing.Point(336, 9);
            this.simpleButtonFinish.Name = "simpleButtonFinish";
            this.simpleButtonFinish.Size = new System.Drawing.Size(76, 22);
            this.simpleButtonFinish.StyleController = this.styleControllerButton;
            this.simpleButtonFinish.TabIndex = 2;
            this.simpleButtonFinish.Tag = "4815";
            this.simpleButtonFinish.Text = "4815";
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(430, 9);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(76, 22);
            this.simpleButtonCancel.StyleController = this.styleControllerButton;
            this.simpleButtonCancel.TabIndex = 3;
            this.simpleButtonCancel.Tag = "1001";
            this.simpleButtonCancel.Text = "1001";
            // 
            // UICaption1
            // 
            this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.UICaption1.Image = null;
            this.UICaption1.Location = new System.Drawing.Point(5, 5);
            this.UICaption1.Name = "UICaption1";
            this.UICaption1.Size = new System.Drawing.Size(520, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "4810";
            // 
            // FormDialogWizzard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new System.Drawing.Size(530, 460);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogWizzard";
            this.Text = "FormDialogWizzard";
            this.Load += new System.EventHandler(this.FormDialogWizzard_Load);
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
            this.panelPages.ResumeLayout(false);
            this.UIButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FormDialogWizzard_Load(object sender, System.EventArgs e)
        {
            // Both pages are decorated before the first load and ShowPage. The button handlers are
            // attached only once page 1 is showing.
            DecorateLayout();
            ucEntityWizzard01Portfolio1.DecorateLayout();
            ucEntityWizzard02Property1.DecorateLayout();
            ucEntityWizzard01Portfolio1.EntityDataLoad("");
            ShowPage(1);

            this.simpleButtonBack.Click += new EventHandler(simpleButtonBack_Click);
            this.simpleButtonNext.Click += new EventHandler(simpleButtonNext_Click);
            this.simpleButtonFinish.Click += new EventHandler(simpleButtonFinish_Click);
        }

        /// <summary>
        /// Only 1 and 2 are passed. Page 1 enables only Next, and page 2 enables Back and Finish.
        /// </summary>
        private void ShowPage(int page)
        {
            ucEntityWizzard01Portfolio1.Visible = (page == 1);
            ucEntityWizzard02Property1.Visible = (page == 2);
            simpleButtonBack.Enabled = (page == 2);
            simpleButtonNext.Enabled = (page == 1);
            simpleButtonFinish.Enabled = (page == 2);
            labelStep.Text = PTMGUIDecorator.Instance.GetResourceDef(page == 1 ? "4811" : "4812").resourceText;
        }

        private void simpleButtonNext_Click(object sender, System.EventArgs e)
        {
            // The portfolio is saved when the user leaves its page, so the property has its key.
            if (m_portfolioId.Length == 0 || ucEntityWizzard01Portfolio1.EntityDataIsModified)
            {
                // A failed save returns before any key is copied, so the wizard stays on page 1
                // and m_portfolioId is unchanged.
                if (!ucEntityWizzard01Portfolio1.EntityDataSave())
                {
                    return;
                }
                m_portfolioId = ucEntityWizzard01Portfolio1.EntityPrimaryKeyValue;
                ucEntityWizzard01Portfolio1.EntityDataLoad(m_portfolioId);
            }
            // On the first Next the property page's foreign key differs from the new key, so the
            // page is loaded fresh. After Back and an unchanged Next the keys match, and the
            // entered property data is kept.
            if (ucEntityWizzard02Property1.EntityForeignKeyValue != m_portfolioId)
            {
                ucEntityWizzard02Property1.EntityForeignKeyValue = m_portfolioId;
                ucEntityWizzard02Property1.EntityDataLoad("");
            }
            ShowPage(2);
        }

        private void simpleButtonBack_Click(object sender, System.EventArgs e)
        {
            ShowPage(1);
        }

        private void simpleButtonFinish_Click(object sender, System.EventArgs e)
        {
            // On failure the dialog stays on page 2. The portfolio saved on Next remains, so
            // PortfolioId stays set even if the user then cancels.
            if (!ucEntityWizzard02Property1.EntityDataSave())
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

namespace ZalmeRel.ALVORIAEntityForms
{
    public class FormDialogReportTH : AlteRix.ALVORIAEntity.FormBaseEntity
    {

        private System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel uiPanel1;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private AlteRix.PTMUI.UICaption uiCaption1;
        private System.Windows.Forms.RadioButton radioButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private System.Windows.Forms.RadioButton radioButton3;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FormDialogReportTH()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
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

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.uiCaption1 = new AlteRix.PTMUI.UICaption();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel1.SuspendLayout();
            this.uiPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.UIButtonBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.uiPanel1);
            this.panel1.Controls.Add(this.uiCaption1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.DockPadding.All = 5;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(321, 184);
            this.panel1.TabIndex = 1;
            // 
            // uiPanel1
            // 
            this.uiPanel1.BackColor = System.Drawing.Color.White;
            this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.uiPanel1.Controls.Add(this.checkEdit1);
            this.uiPanel1.Controls.Add(this.radioButton3);
            this.uiPanel1.Controls.Add(this.radioButton1);
            this.uiPanel1.Controls.Add(this.UIButtonBar1);
            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel1.DockPadding.All = 1;
            this.uiPanel1.Location = new System.Drawing.Point(5, 25);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(311, 154);
            this.uiPanel1.TabIndex = 5;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(17, 81);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "1360";
            this.checkEdit1.Size = new System.Drawing.Size(288, 19);
            this.checkEdit1.StyleController = this.styleControllerCheckBox;
            this.checkEdit1.TabIndex = 38;
            this.checkEdit1.Tag = "1360";
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(17, 49);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(248, 22);
            this.radioButton3.TabIndex = 36;
            this.radioButton3.Tag = "1248";
            this.radioButton3.Text = "1248";
            // 
            // radioButton1
            // 
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(17, 17);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(248, 22);
            this.radioButton1.TabIndex = 34;
            this.radioButton1.TabStop = true;
            this.radioButton1.Tag = "1247";
            this.radioButton1.Text = "1247";
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButton1);
            this.UIButtonBar1.Controls.Add(this.simpleButton2);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 5;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 120);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(309, 33);
            this.UIButtonBar1.TabIndex = 29;
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton1.Location = new System.Drawing.Point(228, 5);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(76, 22);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 43;
            this.simpleButton1.Tag = "1001";
            this.simpleButton1.Text = "1001";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton2.Location = new System.Drawing.Point(139, 5);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(76, 22);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 42;
            this.simpleButton2.Tag = "1000";
            this.simpleButton2.Text = "1000";
            // 
            // uiCaption1
            // 
            this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiCaption1.Image = null;
            this.uiCaption1.Location = new System.Drawing.Point(5, 5);
            this.uiCaption1.Name = "uiCaption1";
            this.uiCaption1.Size = new System.Drawing.Size(311, 20);
            this.uiCaption1.TabIndex = 4;
            this.uiCaption1.TabStop = false;
            this.uiCaption1.Tag = "1246";
            // 
            // FormDialogReportTH
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(321, 184);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogReportTH";
            this.Tag = "4039";
            this.Text = "4039";
            this.Load += new System.EventHandler(this.FormDialogReportTH_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.uiPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.UIButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void FormDialogReportTH_Load(object sender, System.EventArgs e)
        {

            DecorateLayout();

            this.simpleButton2.Click += new System.EventHandler(simpleButton2_Click);
            this.simpleButton1.Click += new System.EventHandler(simpleButton1_Click);
        }

        public bool ReportUseToDate
        {
            get
            {
                return this.checkEdit1.Checked;
            }
        }

        public PaymentHistoryOptions ReportScope
        {
            get
            {
                if(this.radioButton1.Checked)
                    return PaymentHistoryOptions.PaymentHistoryOptionsSingleTenancy;
                else
                    return PaymentHistoryOptions.PaymentHistoryOptionsAllTenancies;
            }
        }

        private void simpleButton2_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void simpleButton1_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
    }
}

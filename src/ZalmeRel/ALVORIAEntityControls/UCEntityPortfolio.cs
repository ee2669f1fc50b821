/*
 * A WinForms editor for one row of the Portfolio table, built on UCEntityBase. EntityDataLoad
 * reads the row by PortfolioId into a fresh DataSet and binds the controls. EntityDataSave and
 * EntityDataDelete act on that DataSet and on the stored key m_EntityPKColValue. Saving goes
 * through a stored-password dialog, the password confirmation check, form validation and an email
 * check before one transaction writes the row and, if needed, clears DefaultP on other portfolios.
 * Deleting removes every property, mortgage and tenant row tied to the portfolio, then the
 * portfolio, in a single transaction. DecorateLayout binds the three lookup selectors to their
 * source tables.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
    public class UCEntityPortfolio : UCEntityBase
    {
        private UIGroupBox UIGroupBox2;
        private TextEdit textEdit2;
        private Label label4;
        private Label label5;
        private TextEdit textEdit5;
        private Label label14;
        private TextEdit textEdit9;
        private Label label10;
        private TextEdit textEdit10;
        private Label label8;
        private TextEdit textEdit8;
        private Label label7;
        private TextEdit textEdit7;
        private Label label11;
        private TextEdit textEdit11;
        private Label label2;
        private TextEdit textEdit1;
        private Label label6;
        private TextEdit textEdit6;
        private UIGroupBox UIGroupBox1;
        /// <summary>
        /// Confirmation box for the password. Its Tag names no column, so it is filled only by the
        /// copy in EntityDataLoad and read only by VerifyPasswords.
        /// </summary>
        private TextEdit textEditPass2;
        /// <summary>
        /// Bound to Portfolio.PortfolioPassword; both password boxes mask input with '*'.
        /// </summary>
        private TextEdit textEditPass1;
        private Label label13;
        private Label label12;
        private Label label9;
        private UILookUpSelector UILookUpSelector1;
        private Label label3;
        private TextEdit textEdit3;

        private Label label1;
        private UILookUpSelector uiLookUpSelector2;
        private CheckEdit checkEdit3;
        private Label label15;
        private UILookUpSelector uiLookUpSelector3;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null unless other code sets it;
        /// Dispose checks for null before disposing it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public UCEntityPortfolio()
        {
            // The designer code runs first, so all controls exist before the base fields below are
            // set.
            InitializeComponent();

            // These base fields are read by EntityDataSave. It uses them to find the edited row in
            // m_EntityData and as the key column passed to TableDataSave.
            m_EntityPKColName = "PortfolioId";
            m_EntityTableName = "Portfolio";
        }


        /// <summary>
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.UIGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
            this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
            this.label14 = new System.Windows.Forms.Label();
            this.textEdit9 = new DevExpress.XtraEditors.TextEdit();
            this.label10 = new System.Windows.Forms.Label();
            this.textEdit10 = new DevExpress.XtraEditors.TextEdit();
            this.label8 = new System.Windows.Forms.Label();
            this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
            this.label11 = new System.Windows.Forms.Label();
            this.textEdit11 = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
            this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
            this.textEditPass2 = new DevExpress.XtraEditors.TextEdit();
            this.textEditPass1 = new DevExpress.XtraEditors.TextEdit();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.UILookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
            this.label3 = new System.Windows.Forms.Label();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.uiLookUpSelector2 = new AlteRix.PTMUI.UILookUpSelector();
            this.label15 = new System.Windows.Forms.Label();
            this.uiLookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.UIGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
            this.UIGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPass2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPass1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // styleControllerButton
            // 
            this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(213)), ((byte)(213)), ((byte)(213)));
            this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(132)), ((byte)(132)), ((byte)(132)));
            this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.styleControllerButton.Appearance.Options.UseBackColor = true;
            this.styleControllerButton.Appearance.Options.UseBorderColor = true;
            this.styleControllerButton.Appearance.Options.UseFont = true;
            // 
            // styleControllerCheckBox
            // 
            this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
            // 
            // styleControllerInputText
            // 
            this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
            this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
            this.styleControllerInputText.Appearance.Options.UseBackColor = true;
            this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
            // 
            // styleControllerInputNumber
            // 
            this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
            this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(236)), ((byte)(236)), ((byte)(236)));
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
            // UIGroupBox2
            // 
            this.UIGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
            this.UIGroupBox2.Controls.Add(this.checkEdit3);
            this.UIGroupBox2.Controls.Add(this.textEdit2);
            this.UIGroupBox2.Controls.Add(this.label4);
            this.UIGroupBox2.Controls.Add(this.label5);
            this.UIGroupBox2.Controls.Add(this.textEdit5);
            this.UIGroupBox2.Controls.Add(this.label14);
            this.UIGroupBox2.Controls.Add(this.textEdit9);
            this.UIGroupBox2.Controls.Add(this.label10);
            this.UIGroupBox2.Controls.Add(this.textEdit10);
            this.UIGroupBox2.Controls.Add(this.label8);
            this.UIGroupBox2.Controls.Add(this.textEdit8);
            this.UIGroupBox2.Controls.Add(this.label7);
            this.UIGroupBox2.Controls.Add(this.textEdit7);
            this.UIGroupBox2.Controls.Add(this.label11);
            this.UIGroupBox2.Controls.Add(this.textEdit11);
            this.UIGroupBox2.Controls.Add(this.label2);
            this.UIGroupBox2.Controls.Add(this.textEdit1);
            this.UIGroupBox2.Controls.Add(this.label6);
            this.UIGroupBox2.Controls.Add(this.textEdit6);
            this.UIGroupBox2.Location = new System.Drawing.Point(5, 56);
            this.UIGroupBox2.Name = "UIGroupBox2";
            this.UIGroupBox2.Size = new System.Drawing.Size(336, 250);
            this.UIGroupBox2.TabIndex = 3;
            this.UIGroupBox2.Tag = "1054";
            // 
            // checkEdit3
            // 
            this.checkEdit3.Location = new System.Drawing.Point(205, 217);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = "Portfolio.DefaultP";
            this.checkEdit3.Size = new System.Drawing.Size(123, 19);
            this.checkEdit3.StyleController = this.styleControllerCheckBox;
            this.checkEdit3.TabIndex = 9;
            this.checkEdit3.Tag = "Portfolio.DefaultP";
            // 
            // textEdit2
            // 
            this.textEdit2.EditValue = "Portfolio.County";
            this.textEdit2.Location = new System.Drawing.Point(208, 171);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Properties.AutoHeight = false;
            this.textEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit2.Size = new System.Drawing.Size(120, 21);
            this.textEdit2.StyleController = this.styleControllerInputText;
            this.textEdit2.TabIndex = 7;
            this.textEdit2.Tag = "Portfolio.County";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(205, 154);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 7;
            this.label4.Tag = "Portfolio.County";
            this.label4.Text = "Portfolio.County";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(205, 109);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 13);
            this.label5.TabIndex = 5;
            this.label5.Tag = "Portfolio.Postcode";
            this.label5.Text = "Portfolio.Postcode";
            // 
            // textEdit5
            // 
            this.textEdit5.EditValue = "Portfolio.Postcode";
            this.textEdit5.Location = new System.Drawing.Point(208, 126);
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Properties.AutoHeight = false;
            this.textEdit5.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit5.Size = new System.Drawing.Size(120, 21);
            this.textEdit5.StyleController = this.styleControllerInputText;
            this.textEdit5.TabIndex = 5;
            this.textEdit5.Tag = "Portfolio.Postcode";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(205, 64);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 13);
            this.label14.TabIndex = 3;
            this.label14.Tag = "Portfolio.City";
            this.label14.Text = "Portfolio.City";
            // 
            // textEdit9
            // 
            this.textEdit9.EditValue = "Portfolio.City";
            this.textEdit9.Location = new System.Drawing.Point(208, 81);
            this.textEdit9.Name = "textEdit9";
            this.textEdit9.Properties.AutoHeight = false;
            this.textEdit9.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit9.Size = new System.Drawing.Size(120, 21);
            this.textEdit9.StyleController = this.styleControllerInputText;
            this.textEdit9.TabIndex = 3;
            this.textEdit9.Tag = "Portfolio.City";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(205, 19);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(75, 13);
            this.label10.TabIndex = 1;
            this.label10.Tag = "Portfolio.Town";
            this.label10.Text = "Portfolio.Town";
            // 
            // textEdit10
            // 
            this.textEdit10.EditValue = "Portfolio.Town";
            this.textEdit10.Location = new System.Drawing.Point(208, 36);
            this.textEdit10.Name = "textEdit10";
            this.textEdit10.Properties.AutoHeight = false;
            this.textEdit10.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit10.Size = new System.Drawing.Size(120, 21);
            this.textEdit10.StyleController = this.styleControllerInputText;
            this.textEdit10.TabIndex = 1;
            this.textEdit10.Tag = "Portfolio.Town";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(5, 199);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 8;
            this.label8.Tag = "Portfolio.Email";
            this.label8.Text = "Portfolio.Email";
            // 
            // textEdit8
            // 
            this.textEdit8.EditValue = "Portfolio.Email";
            this.textEdit8.Location = new System.Drawing.Point(8, 216);
            this.textEdit8.Name = "textEdit8";
            this.textEdit8.Properties.AutoHeight = false;
            this.textEdit8.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit8.Size = new System.Drawing.Size(180, 21);
            this.textEdit8.StyleController = this.styleControllerInputText;
            this.textEdit8.TabIndex = 8;
            this.textEdit8.Tag = "Portfolio.Email";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 154);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 13);
            this.label7.TabIndex = 6;
            this.label7.Tag = "Portfolio.Mob";
            this.label7.Text = "Portfolio.Mob";
            // 
            // textEdit7
            // 
            this.textEdit7.EditValue = "Portfolio.Mob";
            this.textEdit7.Location = new System.Drawing.Point(8, 171);
            this.textEdit7.Name = "textEdit7";
            this.textEdit7.Properties.AutoHeight = false;
            this.textEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit7.Size = new System.Drawing.Size(120, 21);
            this.textEdit7.StyleController = this.styleControllerInputText;
            this.textEdit7.TabIndex = 6;
            this.textEdit7.Tag = "Portfolio.Mob";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(5, 109);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(63, 13);
            this.label11.TabIndex = 4;
            this.label11.Tag = "Portfolio.Tel";
            this.label11.Text = "Portfolio.Tel";
            // 
            // textEdit11
            // 
            this.textEdit11.EditValue = "Portfolio.Tel";
            this.textEdit11.Location = new System.Drawing.Point(8, 126);
            this.textEdit11.Name = "textEdit11";
            this.textEdit11.Properties.AutoHeight = false;
            this.textEdit11.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit11.Size = new System.Drawing.Size(120, 21);
            this.textEdit11.StyleController = this.styleControllerInputText;
            this.textEdit11.TabIndex = 4;
            this.textEdit11.Tag = "Portfolio.Tel";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 2;
            this.label2.Tag = "Portfolio.Address";
            this.label2.Text = "Portfolio.Address";
            // 
            // textEdit1
            // 
            this.textEdit1.EditValue = "Portfolio.Address";
            this.textEdit1.Location = new System.Drawing.Point(8, 81);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.AutoHeight = false;
            this.textEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit1.Size = new System.Drawing.Size(180, 21);
            this.textEdit1.StyleController = this.styleControllerInputText;
            this.textEdit1.TabIndex = 2;
            this.textEdit1.Tag = "Portfolio.Address";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 13);
            this.label6.TabIndex = 0;
            this.label6.Tag = "Portfolio.Name";
            this.label6.Text = "Portfolio.Name";
            // 
            // textEdit6
            // 
            this.textEdit6.EditValue = "Portfolio.Name";
            this.textEdit6.Location = new System.Drawing.Point(8, 36);
            this.textEdit6.Name = "textEdit6";
            this.textEdit6.Properties.AutoHeight = false;
            this.textEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit6.Size = new System.Drawing.Size(180, 21);
            this.textEdit6.StyleController = this.styleControllerInputText;
            this.textEdit6.TabIndex = 0;
            this.textEdit6.Tag = "Portfolio.Name";
            // 
            // UIGroupBox1
            // 
            this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
            this.UIGroupBox1.Controls.Add(this.textEditPass2);
            this.UIGroupBox1.Controls.Add(this.textEditPass1);
            this.UIGroupBox1.Controls.Add(this.label13);
            this.UIGroupBox1.Controls.Add(this.label12);
            this.UIGroupBox1.Location = new System.Drawing.Point(345, 56);
            this.UIGroupBox1.Name = "UIGroupBox1";
            this.UIGroupBox1.Size = new System.Drawing.Size(137, 110);
            this.UIGroupBox1.TabIndex = 4;
            this.UIGroupBox1.Tag = "1052";
            // 
            // textEditPass2
            // 
            this.textEditPass2.EditValue = "1053";
            this.textEditPass2.Location = new System.Drawing.Point(8, 80);
            this.textEditPass2.Name = "textEditPass2";
            this.textEditPass2.Properties.AutoHeight = false;
            this.textEditPass2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditPass2.Properties.PasswordChar = '*';
            this.textEditPass2.Size = new System.Drawing.Size(120, 21);
            this.textEditPass2.StyleController = this.styleControllerInputText;
            this.textEditPass2.TabIndex = 1;
            this.textEditPass2.Tag = "1053";
            // 
            // textEditPass1
            // 
            this.textEditPass1.EditValue = "Portfolio.PortfolioPassword";
            this.textEditPass1.Location = new System.Drawing.Point(8, 36);
            this.textEditPass1.Name = "textEditPass1";
            this.textEditPass1.Properties.AutoHeight = false;
            this.textEditPass1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditPass1.Properties.PasswordChar = '*';
            this.textEditPass1.Size = new System.Drawing.Size(120, 21);
            this.textEditPass1.StyleController = this.styleControllerInputText;
            this.textEditPass1.TabIndex = 0;
            this.textEditPass1.Tag = "Portfolio.PortfolioPassword";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(5, 64);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(31, 13);
            this.label13.TabIndex = 1;
            this.label13.Tag = "1053";
            this.label13.Text = "1053";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 19);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(132, 13);
            this.label12.TabIndex = 0;
            this.label12.Tag = "Portfolio.PortfolioPassword";
            this.label12.Text = "Portfolio.PortfolioPassword";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(210, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(104, 13);
            this.label9.TabIndex = 1;
            this.label9.Tag = "TypePortfolioOwner.PortfolioOwnerName";
            this.label9.Text = "PortfolioOwnerName";
            // 
            // UILookUpSelector1
            // 
            this.UILookUpSelector1.EditValue = null;
            this.UILookUpSelector1.EntityAlwaysSelectedData = false;
            this.UILookUpSelector1.Location = new System.Drawing.Point(213, 26);
            this.UILookUpSelector1.Name = "UILookUpSelector1";
            this.UILookUpSelector1.Size = new System.Drawing.Size(120, 21);
            this.UILookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
            this.UILookUpSelector1.TabIndex = 1;
            this.UILookUpSelector1.Tag = "Portfolio.OwnerId";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 0;
            this.label3.Tag = "Portfolio.Description";
            this.label3.Text = "Portfolio.Description";
            // 
            // textEdit3
            // 
            this.textEdit3.EditValue = "Portfolio.Description";
            this.textEdit3.Location = new System.Drawing.Point(13, 26);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Properties.AutoHeight = false;
            this.textEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit3.Size = new System.Drawing.Size(180, 21);
            this.textEdit3.StyleController = this.styleControllerInputText;
            this.textEdit3.TabIndex = 0;
            this.textEdit3.Tag = "Portfolio.Description";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(350, 210);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 13);
            this.label1.TabIndex = 2;
            this.label1.Tag = "Portfolio.PortfolioCurrency";
            this.label1.Text = "Portfolio.PortfolioCurrency";
            // 
            // uiLookUpSelector2
            // 
            this.uiLookUpSelector2.EditValue = null;
            this.uiLookUpSelector2.EntityAlwaysSelectedData = false;
            this.uiLookUpSelector2.Location = new System.Drawing.Point(353, 227);
            this.uiLookUpSelector2.Name = "uiLookUpSelector2";
            this.uiLookUpSelector2.Size = new System.Drawing.Size(120, 21);
            this.uiLookUpSelector2.StyleControllerLookup = this.styleControllerInputText;
            this.uiLookUpSelector2.TabIndex = 2;
            this.uiLookUpSelector2.Tag = "Portfolio.PortfolioCurrency";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(350, 255);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(121, 13);
            this.label15.TabIndex = 6;
            this.label15.Tag = "Portfolio.PortfiolioTypeId";
            this.label15.Text = "Portfolio.PortfiolioTypeId";
            // 
            // uiLookUpSelector3
            // 
            this.uiLookUpSelector3.EditValue = null;
            this.uiLookUpSelector3.EntityAlwaysSelectedData = false;
            this.uiLookUpSelector3.Location = new System.Drawing.Point(353, 272);
            this.uiLookUpSelector3.Name = "uiLookUpSelector3";
            this.uiLookUpSelector3.Size = new System.Drawing.Size(120, 21);
            this.uiLookUpSelector3.StyleControllerLookup = this.styleControllerInputText;
            this.uiLookUpSelector3.TabIndex = 5;
            this.uiLookUpSelector3.Tag = "Portfolio.PortfiolioTypeId";
            // 
            // UCEntityPortfolio
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.label15);
            this.Controls.Add(this.uiLookUpSelector3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.uiLookUpSelector2);
            this.Controls.Add(this.UIGroupBox2);
            this.Controls.Add(this.UIGroupBox1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.UILookUpSelector1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textEdit3);
            this.Name = "UCEntityPortfolio";
            this.Size = new System.Drawing.Size(575, 311);
            this.Load += new System.EventHandler(this.UCEntityPortfolio_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.UIGroupBox2.ResumeLayout(false);
            this.UIGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
            this.UIGroupBox1.ResumeLayout(false);
            this.UIGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPass2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPass1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Dynamic Form Control Configuration
        private void UCEntityPortfolio_Load(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region Entity Base Members Implementation
        /// <summary>
        /// Returns true only when the transaction has committed. Any check that fails returns false
        /// before anything is written.
        /// </summary>
        override public bool EntityDataSave()
        {
            bool transactionOK = false;
            PTMDBAccess dataTool = new PTMDBAccess();
            #region Check For Password

            // An empty key means an unsaved record, so only an existing portfolio is checked
            // against its stored password.
            if (m_EntityPKColValue.Length != 0)
            {
                bool checkPass = false;
                DataTable tbl = dataTool.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", this.m_EntityPKColValue), false);
                // The dialog appears only when exactly one row matches the key and its stored
                // password is non-empty; otherwise the save goes on without a prompt.
                if (tbl.Rows.Count == 1 && tbl.Rows[0]["PortfolioPassword"].ToString().Length != 0)
                {
                    // The session portfolio is set from the in-memory edited row before the dialog
                    // opens. It stays set even if the password is then rejected.
                    PTMCPortfolio tmpPortf = new PTMCPortfolio(m_EntityData.Tables[m_EntityTableName].Rows[0]);
                    PTMCSession.SessionInstance.Portfolio = tmpPortf;
                    FormDialogLoginPassword fLoginPassword = new FormDialogLoginPassword(tbl.Rows[0]["PortfolioPassword"].ToString(), this.m_EntityPKColValue);
                    fLoginPassword.ShowDialog(PTMCSession.SessionInstance.MainForm);
                    checkPass = fLoginPassword.IsValidPasswordEntered();
                    fLoginPassword.Dispose();
                    if (!checkPass)
                        return false;
                }
            }
            #endregion

            // These two checks each show their own message and stop the save without opening a
            // transaction.
            if (!VerifyPasswords())
                return transactionOK;
            if (!PerformFormLevelValidation())
                return transactionOK;
            try
            {
                // An empty email is accepted; a non-empty one must pass TestForValidEMail. On
                // failure the field is focused and selected so the user can correct it.
                if (textEdit8.EditValue.ToString().Length != 0 &&!PTMBLCommonUtilities.TestForValidEMail(this.textEdit8.EditValue.ToString()))
                {
                    MessageBox.Show(this,
                                    PTMGUIDecorator.Instance.GetResourceDef("5020").resourceText,
                                    PTMGUIDecorator.Instance.GetApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                    textEdit8.Focus();
                    textEdit8.SelectAll();
                    return transactionOK;
                }



                DataTable tbl2 = null;
                DataTable tbl1 = null;

                // All portfolio rows are loaded with no filter, before the transaction starts.
                // They are used only when the default box is checked.
                tbl1 = dataTool.TableDataLoad(m_EntityTableName, null, false);

                dataTool.TransactionStart();

                // Example: portfolios 1 (default), 2 and 3, with 3 being edited and the box
                // checked. Rows 1 and 2 get DefaultP false and are saved, row 3 is skipped by its
                // key, then the edited row is set true. For a new record the key is empty, so
                // every existing row is cleared.
                if (checkEdit3.Checked)
                {
                    tbl1 = SetAllDefaultsToFalse(tbl1);
                    dataTool.TableDataSave(tbl1, m_EntityPKColName, this);
                    m_EntityData.Tables[m_EntityTableName].Rows[0]["DefaultP"] = true;
                }

                // The table returned by the save supplies the key written back below, so a newly
                // inserted row keeps its key for later saves and deletes.
                tbl2 = dataTool.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

                m_EntityPKColValue = tbl2.Rows[0][m_EntityPKColName].ToString();

                // Session currency, session portfolio and the status bar are updated only after
                // the commit. If one of these steps throws, the method still returns true.
                dataTool.TransactionCommit();
                transactionOK = true;
                PTMGUIDecorator.Instance.CurrentCurrency = tbl2.Rows[0]["PortfolioCurrency"].ToString();
                PTMCPortfolio tmpPortfolio = new PTMCPortfolio(m_EntityData.Tables[m_EntityTableName].Rows[0]);
                PTMCSession.SessionInstance.Portfolio = tmpPortfolio;
                FormMain parentForm = PTMCSession.SessionInstance.MainForm as FormMain;
                parentForm.StatusBarManage();
            }
            catch (Exception ex)
            {
                // A rollback is tried only while a transaction is open, because exceptions raised
                // before TransactionStart reach this handler too.
                PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
                if (dataTool.TransactionIsRunning)
                    dataTool.TransactionRollBack();
                MessageBox.Show(this,
                    ex.Message,
                    PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            return transactionOK;
        }
        /// <summary>
        /// Unlike save, the password check runs whatever the key. It uses
        /// FormDialogPortfolioPassword, which is given only the stored password.
        /// </summary>
        override public bool EntityDataDelete()
        {
            bool transactionOK = false;
            PTMDBAccess dataTool = new PTMDBAccess();
            #region Check For Password
            bool checkPass = false;
            DataTable dTable = dataTool.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", this.m_EntityPKColValue), false);
            if (dTable.Rows.Count == 1 && dTable.Rows[0]["PortfolioPassword"].ToString().Length != 0)
            {
                FormDialogPortfolioPassword fLoginPassword = new FormDialogPortfolioPassword(dTable.Rows[0]["PortfolioPassword"].ToString());
                fLoginPassword.ShowDialog(PTMCSession.SessionInstance.MainForm);
                checkPass = fLoginPassword.IsValidPasswordEntered();
                fLoginPassword.Dispose();
                if (!checkPass)
                    return false;
            }
            #endregion
            try
            {
                // Every delete below runs in one transaction, so a failure anywhere undoes all of
                // them.
                dataTool.TransactionStart();

                // The property rows are read before PropertyDetail is deleted, so the loop still
                // has each PropertyId and AddressId after the parent rows are gone.
                DataTable dTbl = dataTool.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PortfolioId", m_EntityPKColValue),false);
                dataTool.TableDataDelete("PropertyDetail", "PropertyId", new PTMDBParameterSimple("PortfolioId", m_EntityPKColValue), this);
                // For each property, the dependent rows are removed from each table keyed by that
                // property's id, followed by its address and its mortgages.
                foreach (DataRow dr in dTbl.Rows)
                {

                    object objPropId = dr["PropertyId"];
                    dataTool.TableDataDelete("PropertyDetailPayment", "PDPId", new PTMDBParameterSimple("PDPPropertyId", objPropId), this);
                    dataTool.TableDataDelete("PropertyDetailPayment", "PDPId", new PTMDBParameterSimple("PDPPropertyId", objPropId), this);
                    dataTool.TableDataDelete("PropertyIncome", "PropertyIncomeId", new PTMDBParameterSimple("PropertyIncomePropertyId", objPropId), this);
                    dataTool.TableDataDelete("PropertyInsurance", "PInsId", new PTMDBParameterSimple("PInsPropertyDetailId", objPropId), this);
                    dataTool.TableDataDelete("PropertyMaintenance", "PropMaintenanceId", new PTMDBParameterSimple("PropMaintenancePropertyId", objPropId), this);
                    dataTool.TableDataDelete("PropertySafetyCert", "PCSId", new PTMDBParameterSimple("PCSPropertyDetailId", objPropId), this);
                    dataTool.TableDataDelete("PropertyUtility", "PUtilId", new PTMDBParameterSimple("PUtilPropertyDetailId", objPropId), this);
                    dataTool.TableDataDelete("Purchase", "PurchaseId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("PurchaseFee", "PurchaseId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("PropertyExpense", "PExpenseId", new PTMDBParameterSimple("PExpensePropertyId", objPropId), this);
                    dataTool.TableDataDelete("Rate", "RateId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("Room", "RoomId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("Selling", "SellingDetailId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("SellingFee", "SellingFeeId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("Travel", "TravelId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("Valuation", "ValuationId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("Insurance", "InsuranceId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    dataTool.TableDataDelete("LegalNProf", "LegalNProfId", new PTMDBParameterSimple("PropertyId", objPropId), this);


                    // delete Address
                    object objAddress = dr["AddressId"];
                    dataTool.TableDataDelete("Address", "AddressId", new PTMDBParameterSimple("AddressId", objAddress), this);


                    // delete mortgage and loan
                    DataTable dtMort = dataTool.TableDataLoad("MortgageAndLoan", new PTMDBParameterSimple("PropertyId", objPropId),false);
                    dataTool.TableDataDelete("MortgageAndLoan", "MortgageId", new PTMDBParameterSimple("PropertyId", objPropId), this);
                    foreach (DataRow dr2 in dtMort.Rows)
                    {
                        object objMortId = dr2["MortgageId"];
                        dataTool.TableDataDelete("InterestRate", "InterestRateId", new PTMDBParameterSimple("MortgageAndLoanId", objMortId), this);
                        dataTool.TableDataDelete("MortgageAndLoanPayment", "MALPaymentId", new PTMDBParameterSimple("MALPaymentMortgageId", objMortId), this);

                    }

                }

                // delete all tenants
                DataTable dTbl2 = dataTool.TableDataLoad("Tenant", new PTMDBParameterSimple("PortfolioId", m_EntityPKColValue),false);
                dataTool.TableDataDelete("Tenant", "TenantId", new PTMDBParameterSimple("PortfolioId", m_EntityPKColValue),this);
                foreach (DataRow dr in dTbl2.Rows)
                {
                    object objTenantId = dr["TenantId"];
                    dataTool.TableDataDelete("TenancyPerson", "TenancyPersonId", new PTMDBParameterSimple("TenancyPersonTenantId", objTenantId), this);
                    dataTool.TableDataDelete("TenantHistory", "TenantHistoryId", new PTMDBParameterSimple("TenantId", objTenantId), this);
                    dataTool.TableDataDelete("TenantIdentity", "TenantIdentityId", new PTMDBParameterSimple("TenantIdentityTenantId", objTenantId), this);
                    dataTool.TableDataDelete("TenantInfo", "TenantInfoId", new PTMDBParameterSimple("TenantInfoTenantId", objTenantId), this);
                    dataTool.TableDataDelete("TenantRent", "TenantRentId", new PTMDBParameterSimple("TenantId", objTenantId), this);

                    // Each tenant references up to three Address rows through EAddressId,
                    // EmploymentAddressId and RefAddressId, and each one is deleted separately.
                    object objEmpAdd = dr["EAddressId"];
                    dataTool.TableDataDelete("Address", "AddressId", new PTMDBParameterSimple("AddressId", objEmpAdd), this);
                    object objEmpAdd2 = dr["EmploymentAddressId"];
                    dataTool.TableDataDelete("Address", "AddressId", new PTMDBParameterSimple("AddressId", objEmpAdd2), this);
                    object objEmpAdd3 = dr["RefAddressId"];
                    dataTool.TableDataDelete("Address", "AddressId", new PTMDBParameterSimple("AddressId", objEmpAdd3), this);
                }

                // The portfolio-level rent-management rows and then the portfolio row itself are
                // removed last, after all rows that reference the portfolio's properties and
                // tenants.
                dataTool.TableDataDelete("TenantRentManagement", "TenantRentManagementId", new PTMDBParameterSimple("PortfolioId", m_EntityPKColValue), this);
                // erase portfolio
                dataTool.TableDataDelete("Portfolio", "PortfolioId", new PTMDBParameterSimple("PortfolioId", m_EntityPKColValue), this);
                dataTool.TransactionCommit();
                transactionOK = true;

            }
            catch (Exception ex)
            {
                // TransactionStart is the first statement in the try, so a transaction is open
                // whenever this handler runs.
                dataTool.TransactionRollBack();
                MessageBox.Show(this,ex.Message,PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Hand);
            }
            if (transactionOK)
            {      
                // EntityUIChangeState is called with false only after a successful delete;
                // EntityDataLoad calls it with true.
                EntityUIChangeState(this, false);
            }
            return transactionOK;
        }

        /// <summary>
        /// Stores the key, then loads the matching row or rows, replaces m_EntityData with a new
        /// DataSet holding only that table, and binds the controls.
        /// </summary>
        override public void EntityDataLoad(string primaryKeyValue)
        {
            m_EntityPKColValue = primaryKeyValue;
            PTMDBAccess endpoint = new PTMDBAccess();

            DataTable dt = endpoint.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", m_EntityPKColValue), true);
            // A blank or whitespace key is treated as a new record. The code assumes the load
            // still returns a row at index 0 and gives it currency "en-GB" and an empty-image
            // logo.
            if (this.m_EntityPKColValue.Trim().Length == 0)
            {
                dt.Rows[0]["PortfolioCurrency"] = "en-GB";
                dt.Rows[0]["PortfolioReportLogo"] = PTMCHelpers.ConvertorImage2Bytes(PTMGUIDecorator.Instance.GraphicResourceLibrary.GetEmptyImage());
            }
            // EntityDataSave reads m_EntityData.Tables[m_EntityTableName], so this loaded table
            // must carry that name.
            m_EntityData = new DataSet();
            m_EntityData.Tables.Add(dt);


            BindControlsToData();

            // The confirmation is filled after binding, so both boxes start equal and
            // VerifyPasswords passes unless the user changes only one of them.
            textEditPass2.EditValue = textEditPass1.EditValue;
            EntityUIChangeState(this, true);
        }
        override public void DecorateLayout()
        {
            // The base decoration runs first, then each selector is switched to always-selected
            // data and bound to its table, key column, value column and display column.
            base.DecorateLayout();
            this.UILookUpSelector1.EntityAlwaysSelectedData = true;
            this.UILookUpSelector1.BindLookUpToDataTable("TypePortfolioOwner","PortfolioOwnerId", "PortfolioOwnerId", "PortfolioOwnerName", null, null);

            this.uiLookUpSelector2.EntityAlwaysSelectedData = true;
            this.uiLookUpSelector2.BindLookUpToDataTable("SysCurrency", "scId", "scCurrencyCode", "scCurrencyName", null, null);

            // The portfolio-type selector alone has entry editing turned off.
            this.uiLookUpSelector3.EntityCanEditEntries = false;
            this.uiLookUpSelector3.EntityAlwaysSelectedData = true;
            this.uiLookUpSelector3.BindLookUpToDataTable("SysPortfiolioType", "SysPortfiolioTypeId", "SysPortfiolioTypeId", "SysPortfiolioTypeName", null, null);
            // The currency order column is set after that selector has already been bound.
            uiLookUpSelector2.EntityOrderByColumn = "scCurrencyName";
        }
        
        #endregion
        #region User Functions Section
        /// <summary>
        /// Changes the given table in place and returns the same instance. A row is skipped when
        /// its PortfolioId text equals the current key, so only other rows get DefaultP false.
        /// </summary>
        private DataTable SetAllDefaultsToFalse(DataTable dTable)
        {
            for (int i = 0; i < dTable.Rows.Count; i++)
            {
                if (!dTable.Rows[i]["PortfolioId"].ToString().Equals(this.m_EntityPKColValue.ToString()))
                {
                    dTable.Rows[i]["DefaultP"] = false;
                }
            }
            return dTable;
        }
        /// <summary>
        /// Compares the displayed Text of the two boxes exactly, case-sensitive. Two empty boxes
        /// count as a match, and a mismatch shows a warning and returns false.
        /// </summary>
        private bool VerifyPasswords()
        {
            bool result = true;
            if (!textEditPass1.Text.Equals(textEditPass2.Text))
            {
                MessageBox.Show(this,
                                PTMGUIDecorator.Instance.GetResourceDef("5011").resourceText,
                                PTMGUIDecorator.Instance.GetApplicationTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                result = false;
            }
            return result;
        }
        #endregion
    }
}

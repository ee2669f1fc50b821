/*
 * Shows a licence registration dialog built on DevExpress controls and lets the user either
 * request licence data by mail or import a licence file. The form builds its controls in
 * InitializeComponent, then wires most click handlers and loads the current licence values from
 * Licence2Provider.Licence2Data in the Load handler. An import happens in two steps: Browse must
 * first put a file path into textEditBrowse, because simpleButton1 stays disabled until then. Each
 * import attempt reloads the shown values through FillData, and the licence data is saved through
 * LicDataSave when the form closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;

using DevExpress.XtraCharts;


using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Card;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using PTMUtilsLicence = AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;


namespace ZalmeRel.PTMLicenseForms
{
    public class PTMLicense2 : FormBaseEntity
    {
        /// <summary>
        /// Counts mail requests that completed without an exception in this form instance; the
        /// fourth one disables the request button, so clicks one to three leave it enabled.
        /// </summary>
        int m_tries;

        private System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel UIPanel1;
        private AlteRix.PTMUI.UIPanel UIPanel2;
        private System.Windows.Forms.Panel panel2;
        private AlteRix.PTMUI.UICaption UICaption1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panelDataEdit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel7;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        /// <summary>
        /// Holds the licence file path picked by Browse; simpleButton1 is enabled only while this
        /// text is non-empty.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEditBrowse;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBrowse;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.TextEdit textEditSerial;
        private DevExpress.XtraEditors.SimpleButton simpleButtonReqMail;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textEditCUK;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit textEditMail;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.SimpleButton btnRegistrationTutorialVideo;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only builds the controls; event wiring and data loading wait for the Load event.
        /// </summary>
        public PTMLicense2()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Only the tutorial button's Click is wired here; the other button handlers are attached
        /// in PTMLicense2_Load and won't show up in the designer.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTMLicense2));
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panelDataEdit = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.textEditBrowse = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.label4 = new System.Windows.Forms.Label();
            this.textEditSerial = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonReqMail = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new System.Windows.Forms.Label();
            this.textEditCUK = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.textEditMail = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnRegistrationTutorialVideo = new DevExpress.XtraEditors.SimpleButton();
            this.label14 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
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
            this.groupBox1.SuspendLayout();
            this.panelDataEdit.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBrowse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSerial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditCUK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMail.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // styleControllerButton
            // 
            this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(213, 213, 213);
            this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(132, 132, 132);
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
            this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
            this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(236, 236, 236);
            this.styleControllerInputText.Appearance.Options.UseBackColor = true;
            this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
            // 
            // styleControllerInputNumber
            // 
            this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
            this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(236, 236, 236);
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
            // panel1
            // 
            this.panel1.Controls.Add(this.UIPanel1);
            this.panel1.Controls.Add(this.UICaption1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(413, 613);
            this.panel1.TabIndex = 2;
            // 
            // UIPanel1
            // 
            this.UIPanel1.BackColor = System.Drawing.Color.White;
            this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.UIPanel1.Controls.Add(this.UIPanel2);
            this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel1.Location = new System.Drawing.Point(5, 25);
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(403, 583);
            this.UIPanel1.TabIndex = 0;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.UIPanel2.Controls.Add(this.groupBox1);
            this.UIPanel2.Controls.Add(this.panel3);
            this.UIPanel2.Controls.Add(this.groupBox2);
            this.UIPanel2.Controls.Add(this.panel2);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Padding = new System.Windows.Forms.Padding(5);
            this.UIPanel2.Size = new System.Drawing.Size(403, 583);
            this.UIPanel2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelDataEdit);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(5, 203);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 310);
            this.groupBox1.TabIndex = 54;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Registration Information";
            // 
            // panelDataEdit
            // 
            this.panelDataEdit.Controls.Add(this.label5);
            this.panelDataEdit.Controls.Add(this.panel7);
            this.panelDataEdit.Controls.Add(this.label4);
            this.panelDataEdit.Controls.Add(this.textEditSerial);
            this.panelDataEdit.Controls.Add(this.simpleButtonReqMail);
            this.panelDataEdit.Controls.Add(this.label2);
            this.panelDataEdit.Controls.Add(this.textEditCUK);
            this.panelDataEdit.Controls.Add(this.label1);
            this.panelDataEdit.Controls.Add(this.textEditMail);
            this.panelDataEdit.Controls.Add(this.label3);
            this.panelDataEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDataEdit.Location = new System.Drawing.Point(3, 16);
            this.panelDataEdit.Name = "panelDataEdit";
            this.panelDataEdit.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panelDataEdit.Size = new System.Drawing.Size(387, 288);
            this.panelDataEdit.TabIndex = 62;
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label5.Location = new System.Drawing.Point(5, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(382, 48);
            this.label5.TabIndex = 61;
            this.label5.Text = "If you have already received your licence key, please use the 'Browse' button below to specify the path to the licence key file:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.label6);
            this.panel7.Controls.Add(this.simpleButton1);
            this.panel7.Controls.Add(this.textEditBrowse);
            this.panel7.Controls.Add(this.simpleButtonBrowse);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(5, 200);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(382, 88);
            this.panel7.TabIndex = 60;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(0, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 63;
            this.label6.Text = "Licence Key:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton1.Location = new System.Drawing.Point(247, 56);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(128, 26);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 12;
            this.simpleButton1.Tag = "1214";
            this.simpleButton1.Text = "1214-register";
            // 
            // textEditBrowse
            // 
            this.textEditBrowse.EditValue = "";
            this.textEditBrowse.Location = new System.Drawing.Point(3, 24);
            this.textEditBrowse.Name = "textEditBrowse";
            this.textEditBrowse.Properties.AutoHeight = false;
            this.textEditBrowse.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditBrowse.Size = new System.Drawing.Size(237, 21);
            this.textEditBrowse.StyleController = this.styleControllerInputTextRO;
            this.textEditBrowse.TabIndex = 10;
            this.textEditBrowse.Tag = "";
            // 
            // simpleButtonBrowse
            // 
            this.simpleButtonBrowse.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonBrowse.Location = new System.Drawing.Point(247, 21);
            this.simpleButtonBrowse.Name = "simpleButtonBrowse";
            this.simpleButtonBrowse.Size = new System.Drawing.Size(128, 26);
            this.simpleButtonBrowse.StyleController = this.styleControllerButton;
            this.simpleButtonBrowse.TabIndex = 11;
            this.simpleButtonBrowse.Tag = "1204";
            this.simpleButtonBrowse.Text = "1204";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(5, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(261, 12);
            this.label4.TabIndex = 9;
            this.label4.Tag = "";
            this.label4.Text = "(optional, required only if you have purchased several licences)";
            // 
            // textEditSerial
            // 
            this.textEditSerial.EditValue = "";
            this.textEditSerial.Location = new System.Drawing.Point(8, 78);
            this.textEditSerial.Name = "textEditSerial";
            this.textEditSerial.Properties.AutoHeight = false;
            this.textEditSerial.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditSerial.Size = new System.Drawing.Size(372, 21);
            this.textEditSerial.StyleController = this.styleControllerInputText;
            this.textEditSerial.TabIndex = 8;
            this.textEditSerial.Tag = "";
            // 
            // simpleButtonReqMail
            // 
            this.simpleButtonReqMail.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonReqMail.Location = new System.Drawing.Point(132, 122);
            this.simpleButtonReqMail.Name = "simpleButtonReqMail";
            this.simpleButtonReqMail.Size = new System.Drawing.Size(128, 26);
            this.simpleButtonReqMail.StyleController = this.styleControllerButton;
            this.simpleButtonReqMail.TabIndex = 12;
            this.simpleButtonReqMail.Tag = "1210";
            this.simpleButtonReqMail.Text = "1210 - Request online";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 7;
            this.label2.Tag = "1213";
            this.label2.Text = "Licence Key";
            // 
            // textEditCUK
            // 
            this.textEditCUK.EditValue = "";
            this.textEditCUK.Location = new System.Drawing.Point(8, 125);
            this.textEditCUK.Name = "textEditCUK";
            this.textEditCUK.Properties.AutoHeight = false;
            this.textEditCUK.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditCUK.Size = new System.Drawing.Size(116, 21);
            this.textEditCUK.StyleController = this.styleControllerInputTextRO;
            this.textEditCUK.TabIndex = 11;
            this.textEditCUK.Tag = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 10;
            this.label1.Tag = "1212";
            this.label1.Text = "1212";
            // 
            // textEditMail
            // 
            this.textEditMail.EditValue = "";
            this.textEditMail.Location = new System.Drawing.Point(8, 23);
            this.textEditMail.Name = "textEditMail";
            this.textEditMail.Properties.AutoHeight = false;
            this.textEditMail.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditMail.Size = new System.Drawing.Size(372, 21);
            this.textEditMail.StyleController = this.styleControllerInputText;
            this.textEditMail.TabIndex = 5;
            this.textEditMail.Tag = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 6;
            this.label3.Tag = "1211";
            this.label3.Text = "1211";
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(5, 193);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(393, 10);
            this.panel3.TabIndex = 53;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel5);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(5, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(393, 188);
            this.groupBox2.TabIndex = 51;
            this.groupBox2.TabStop = false;
            this.groupBox2.Tag = "1207";
            this.groupBox2.Text = "1207";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnRegistrationTutorialVideo);
            this.panel5.Controls.Add(this.label14);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 16);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(5);
            this.panel5.Size = new System.Drawing.Size(387, 169);
            this.panel5.TabIndex = 0;
            // 
            // btnRegistrationTutorialVideo
            // 
            this.btnRegistrationTutorialVideo.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnRegistrationTutorialVideo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRegistrationTutorialVideo.Image = ((System.Drawing.Image)(resources.GetObject("btnRegistrationTutorialVideo.Image")));
            this.btnRegistrationTutorialVideo.Location = new System.Drawing.Point(5, 124);
            this.btnRegistrationTutorialVideo.Name = "btnRegistrationTutorialVideo";
            this.btnRegistrationTutorialVideo.Size = new System.Drawing.Size(377, 40);
            this.btnRegistrationTutorialVideo.StyleController = this.styleControllerButton;
            this.btnRegistrationTutorialVideo.TabIndex = 63;
            this.btnRegistrationTutorialVideo.Text = "See a one minute video tutorial on how to register the software";
            this.btnRegistrationTutorialVideo.Click += new System.EventHandler(this.btnRegistrationTutorialVideo_Click);
            // 
            // label14
            // 
            this.label14.Dock = System.Windows.Forms.DockStyle.Top;
            this.label14.Location = new System.Drawing.Point(5, 5);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(377, 116);
            this.label14.TabIndex = 0;
            this.label14.Tag = "1209";
            this.label14.Text = "1209";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.simpleButtonClose);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(5, 540);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this.panel2.Size = new System.Drawing.Size(393, 38);
            this.panel2.TabIndex = 44;
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.simpleButtonClose.Location = new System.Drawing.Point(255, 5);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new System.Drawing.Size(128, 28);
            this.simpleButtonClose.StyleController = this.styleControllerButton;
            this.simpleButtonClose.TabIndex = 47;
            this.simpleButtonClose.Tag = "1050";
            this.simpleButtonClose.Text = "1050";
            // 
            // UICaption1
            // 
            this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.UICaption1.Image = null;
            this.UICaption1.Location = new System.Drawing.Point(5, 5);
            this.UICaption1.Name = "UICaption1";
            this.UICaption1.Size = new System.Drawing.Size(403, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "4044";
            // 
            // PTMLicense2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(413, 613);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PTMLicense2";
            this.Text = "PTMLicense2";
            this.Load += new System.EventHandler(this.PTMLicense2_Load);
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
            this.groupBox1.ResumeLayout(false);
            this.panelDataEdit.ResumeLayout(false);
            this.panelDataEdit.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBrowse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSerial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditCUK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMail.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion



        private void PTMLicense2_Load(object sender, EventArgs e)
        {
            this.DecorateLayout();

            // Replaces the designer text with the resource text looked up by the label's Tag.
            label14.Text = PTMGUIDecorator.Instance.GetResourceDef(label14.Tag.ToString()).resourceText;

            // The two lists are parallel: the resource id at index i pairs with the shortcut at
            // index i when CreateToolbar builds the toolbar on UIPanel1.
            ArrayList a_listOfRes = new ArrayList(new string[] { "1160" });
            ArrayList a_listOfShortcut = new ArrayList(new Object[] { Shortcut.F1 });
            CreateToolbar(a_listOfRes, a_listOfShortcut, this.UIPanel1);

            // textEditBrowse is RO
            this.textEditBrowse.Properties.ReadOnly = true;
            // The CUK value is display only and is filled by FillData.
            this.textEditCUK.Properties.ReadOnly = true;


            this.simpleButtonBrowse.Click += new System.EventHandler(this.simpleButtonBrowse_Click);

            this.simpleButtonReqMail.Click += new System.EventHandler(this.simpleButtonReqMail_Click);

            this.simpleButtonClose.Click += new System.EventHandler(this.simpleButtonClose_Click);

            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // Stays disabled until simpleButtonBrowse_Click yields a non-empty path.
            this.simpleButton1.Enabled = false;

            // Hooked here so the licence data is saved whichever way the form is closed.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PTMLicense2_Closing);


            // Runs last, after all handlers are attached and the read-only flags are set.
            FillData();
        }



        #region buttons
        /// <summary>
        /// Copies three values from the shared Licence2Data into the edits; it is called at load
        /// and after every import attempt, so the form shows whatever the import changed.
        /// </summary>
        private void FillData()
        {
            PTMUtilsLicence.Licence2Params l2 = PTMUtilsLicence.Licence2Provider.Licence2Data;

            this.textEditCUK.Text = l2.Lic2CUK;
            this.textEditMail.Text = l2.Lic2MailAddress;
            this.textEditSerial.Text = l2.Lic2SerialNumber;
        }


        /// <summary>
        /// Clears the path first, so a cancelled dialog leaves it empty and disables simpleButton1
        /// again; any exception is swallowed.
        /// </summary>
        private void simpleButtonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                this.textEditBrowse.Text = "";
                OpenFileDialog fd = new OpenFileDialog();
                fd.Filter = "Property Software License (*.plicence)|*.plicence*";
                fd.ShowDialog();

                // A cancelled dialog leaves FileName empty, so the path stays cleared.
                if (fd.FileName != "")
                {
                    this.textEditBrowse.Text = fd.FileName;
                }


                this.simpleButton1.Enabled = (this.textEditBrowse.Text.Length > 0);
            }
            catch
            {
            }

        }



        private void simpleButtonReqMail_Click(object sender, EventArgs e)
        {
            try
            {
                // Rejects the request only when both fields are blank after trimming; for example,
                // a five-character mail with a blank serial sums to 5 and goes ahead.
                if (this.textEditMail.Text.Trim().Length + this.textEditSerial.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this,
                        PTMGUIDecorator.Instance.GetResourceDef("5133").resourceText,
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return;
                }


                this.Cursor = Cursors.WaitCursor;

                PTMUtilsLicence.Licence2Processor l2p = new PTMUtilsLicence.Licence2Processor();

                // A non-empty result is used as a resource id for the success message; otherwise
                // LicenceError is shown if it has text, and if both are empty no message appears.
                string licResOK = l2p.LicDataMailToCustomer(this.textEditMail.Text, this.textEditSerial.Text);
                string licErr = l2p.LicenceError;

                if (licResOK.Length > 0)
                    MessageBox.Show(this,
                    PTMGUIDecorator.Instance.GetResourceDef(licResOK).resourceText,
                    PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                else
                    if (licErr.Length > 0)
                        MessageBox.Show(this, licErr, PTMGUIDecorator.Instance.GetApplicationTitle,
                           MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Counts every completed request, whether it succeeded or not; an exception skips
                // the increment.
                m_tries++;
                if (m_tries >= 4)
                    this.simpleButtonReqMail.Enabled = false;
            }
            catch (Exception x)
            {
                PTMCSession.LogEventToFile(x, null);
            }
            finally
            {
                // Also runs after the early return for blank input, which happens before the wait
                // cursor is set, so the cursor just stays Default.
                this.Cursor = Cursors.Default;
            }
        }


        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // The cursor is set before the empty-path check, and the finally block resets it
                // even on that early return.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                string f = this.textEditBrowse.Text;
                if (f.Length == 0)
                    return;

                #region read file

                // Reads the whole licence file as text, which ImportExternalLicence receives
                // unchanged.
                System.IO.StreamReader sr = new System.IO.StreamReader(f);
                string text = sr.ReadToEnd();
                sr.Close();

                #endregion


                PTMUtilsLicence.Licence2Processor l2p = new PTMUtilsLicence.Licence2Processor();
                bool impOK = l2p.ImportExternalLicence(text);

                if (impOK)
                {
                    MessageBox.Show(this, 
                        "Registration successful",
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // After a successful import, browsing, importing and editing the mail and
                    // serial are all locked for the rest of this form's life.
                    this.simpleButton1.Enabled = false;
                    this.simpleButtonBrowse.Enabled = false;
                    this.textEditMail.Properties.ReadOnly = true;
                    this.textEditSerial.Properties.ReadOnly = true;

                    FillData();
                }
                else
                {
                    // Used only when the processor leaves LicenceMessage empty.
                    string resMes = "Registration failed - this license file is either for another version, old or invalid format.";
                    if (l2p.LicenceMessage.Length > 0)
                        resMes = l2p.LicenceMessage;
                    MessageBox.Show(this, 
                        resMes,
                        PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                    FillData();
                }
            }
            catch
            {
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }


        /// <summary>
        /// Errors from saving are ignored, so closing is never cancelled here.
        /// </summary>
        private void PTMLicense2_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                PTMUtilsLicence.Licence2Provider.LicDataSave();
            }
            catch
            {
            }
        }

        #endregion


        /// <summary>
        /// Opens the tutorial page through the shell; any failure to start it is ignored.
        /// </summary>
        private void btnRegistrationTutorialVideo_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.software-vendor.example/SoftwareDemos/Registration_demo08/Registration_demo08.htm");
            }
            catch
            {
            }
        }




    }
}

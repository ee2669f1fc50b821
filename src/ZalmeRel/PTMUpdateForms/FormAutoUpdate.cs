/*
 * Shows a fixed-size dialog where the user checks for a newer version, downloads it with a
 * progress bar, aborts the download and turns the startup update check on or off. The constructor
 * builds the controls, and LoadAll then wires the handlers. The Load event creates the updater. If
 * the session already holds update parameters, Load enables downloading at once, and then
 * ShowNormalUI collapses the licence section. All four buttons share one click handler that
 * switches on each button's Tag. Progress comes back through the updater's DownloadState event.
 * The session flag AutoUpdateFormOpened is set while the form exists and is cleared on close.
 */
using System;
using System.Xml;
using System.Net;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using AlteRix.PTMUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;

namespace ZalmeRel.PTMUpdateForms
{
	public class FormAutoUpdate : FormBaseEntity
	{
		/// <summary>
		/// Stays null until FormAutoUpdate_Load runs, so every button path that uses it depends on
		/// Load having run first.
		/// </summary>
		private ALVORIAAutoUpdate m_updater;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Counts checks. Calls 1 to 10 raise it from 0 to 10, and the 11th call sees 10 and
		/// disables the check button.
		/// </summary>
		private int m_nCheckCount;
		private AlteRix.PTMUI.UICaption uiCaption1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox1;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAutoUpdate()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent because LoadAll touches the controls it creates.
			LoadAll();
		}

		///<summary>
		/// Clean up any resources being used.
		///</summary>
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
		
		#region "InitializeComponent"
		///<summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.label5 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label4 = new System.Windows.Forms.Label();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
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
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			this.uiButtonBar3.SuspendLayout();
			this.UIGroupBox1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.uiButtonBar1.SuspendLayout();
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
			this.panel1.Size = new System.Drawing.Size(418, 542);
			this.panel1.TabIndex = 0;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.uiGroupBox2);
			this.uiPanel1.Controls.Add(this.panel2);
			this.uiPanel1.Controls.Add(this.UIGroupBox1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 5;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(408, 512);
			this.uiPanel1.TabIndex = 6;
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.simpleButton2);
			this.uiGroupBox2.Controls.Add(this.simpleButton1);
			this.uiGroupBox2.Controls.Add(this.progressBarControl1);
			this.uiGroupBox2.Controls.Add(this.label3);
			this.uiGroupBox2.Controls.Add(this.label2);
			this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox2.DockPadding.Bottom = 5;
			this.uiGroupBox2.DockPadding.Left = 5;
			this.uiGroupBox2.DockPadding.Right = 5;
			this.uiGroupBox2.DockPadding.Top = 20;
			this.uiGroupBox2.Location = new System.Drawing.Point(5, 310);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(398, 152);
			this.uiGroupBox2.TabIndex = 17;
			this.uiGroupBox2.Tag = "1223";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(253, 76);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(140, 26);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 24;
			this.simpleButton2.Tag = "1219";
			this.simpleButton2.Text = "1219";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(5, 76);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(140, 26);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 23;
			this.simpleButton1.Tag = "1218";
			this.simpleButton1.Text = "1218";
			// 
			// progressBarControl1
			// 
			this.progressBarControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBarControl1.Location = new System.Drawing.Point(5, 106);
			this.progressBarControl1.Name = "progressBarControl1";
			this.progressBarControl1.Size = new System.Drawing.Size(388, 21);
			this.progressBarControl1.TabIndex = 9;
			this.progressBarControl1.TabStop = false;
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label3.Location = new System.Drawing.Point(5, 127);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(388, 20);
			this.label3.TabIndex = 8;
			this.label3.Tag = "1221";
			this.label3.Text = "1221";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(5, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(388, 51);
			this.label2.TabIndex = 4;
			this.label2.Text = "label2";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.checkEdit1);
			this.panel2.Controls.Add(this.uiButtonBar3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.DockPadding.All = 5;
			this.panel2.Location = new System.Drawing.Point(5, 462);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(398, 45);
			this.panel2.TabIndex = 16;
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(2, 14);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "1220";
			this.checkEdit1.Size = new System.Drawing.Size(201, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 4;
			this.checkEdit1.Tag = "1220";
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButton3);
			this.uiButtonBar3.ControlsAreHoriznontal = true;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiButtonBar3.Location = new System.Drawing.Point(248, 5);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(145, 35);
			this.uiButtonBar3.TabIndex = 3;
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton3.Location = new System.Drawing.Point(75, 4);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(70, 26);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 22;
			this.simpleButton3.Tag = "1050";
			this.simpleButton3.Text = "1050";
			// 
			// UIGroupBox1
			// 
			this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox1.Controls.Add(this.panel4);
			this.UIGroupBox1.Controls.Add(this.panel3);
			this.UIGroupBox1.Controls.Add(this.uiButtonBar1);
			this.UIGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UIGroupBox1.DockPadding.Bottom = 1;
			this.UIGroupBox1.DockPadding.Left = 5;
			this.UIGroupBox1.DockPadding.Right = 5;
			this.UIGroupBox1.DockPadding.Top = 20;
			this.UIGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.UIGroupBox1.Name = "UIGroupBox1";
			this.UIGroupBox1.Size = new System.Drawing.Size(398, 305);
			this.UIGroupBox1.TabIndex = 14;
			this.UIGroupBox1.Tag = "1222";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.linkLabel2);
			this.panel4.Controls.Add(this.label5);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(5, 192);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(388, 84);
			this.panel4.TabIndex = 31;
			// 
			// linkLabel2
			// 
			this.linkLabel2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkLabel2.Location = new System.Drawing.Point(117, 67);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(155, 15);
			this.linkLabel2.TabIndex = 30;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "Latest Release Details";
			this.linkLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkLabel2.Visible = false;
			this.linkLabel2.VisitedLinkColor = System.Drawing.Color.Blue;
			// 
			// label5
			// 
			this.label5.Dock = System.Windows.Forms.DockStyle.Top;
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(388, 64);
			this.label5.TabIndex = 29;
			this.label5.Text = "2";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.linkLabel1);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.DockPadding.Bottom = 5;
			this.panel3.Location = new System.Drawing.Point(5, 20);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(388, 172);
			this.panel3.TabIndex = 26;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(388, 146);
			this.label1.TabIndex = 28;
			this.label1.Tag = "1221";
			this.label1.Text = "1";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkLabel1.Location = new System.Drawing.Point(142, 149);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(105, 15);
			this.linkLabel1.TabIndex = 26;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Renew License";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkLabel1.Visible = false;
			this.linkLabel1.VisitedLinkColor = System.Drawing.Color.Blue;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.DarkGray;
			this.label4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label4.Location = new System.Drawing.Point(0, 166);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(388, 1);
			this.label4.TabIndex = 0;
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButton4);
			this.uiButtonBar1.ControlsAreHoriznontal = true;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uiButtonBar1.Location = new System.Drawing.Point(5, 276);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 8;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(388, 28);
			this.uiButtonBar1.TabIndex = 2;
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton4.Location = new System.Drawing.Point(248, 1);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(140, 26);
			this.simpleButton4.StyleController = this.styleControllerButton;
			this.simpleButton4.TabIndex = 25;
			this.simpleButton4.Tag = "1217";
			this.simpleButton4.Text = "1217";
			// 
			// uiCaption1
			// 
			this.uiCaption1.BackColor = System.Drawing.Color.Gray;
			this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption1.ForeColor = System.Drawing.Color.White;
			this.uiCaption1.Image = null;
			this.uiCaption1.Location = new System.Drawing.Point(5, 5);
			this.uiCaption1.Name = "uiCaption1";
			this.uiCaption1.Size = new System.Drawing.Size(408, 20);
			this.uiCaption1.TabIndex = 3;
			this.uiCaption1.TabStop = false;
			this.uiCaption1.Tag = "4046";
			// 
			// FormAutoUpdate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(418, 542);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAutoUpdate";
			this.Tag = "4046";
			this.Text = "4046";
			this.Load += new System.EventHandler(this.FormAutoUpdate_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			this.uiButtonBar3.ResumeLayout(false);
			this.UIGroupBox1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		
		private void LoadAll()
		{
			//Decorate GUI
			DecorateLayout();

			//Inner Setup
			simpleButton1.Enabled = false;
			// Download and abort stay disabled until Load or CheckForUpdates finds update
			// parameters.
			simpleButton2.Enabled = false;
			progressBarControl1.Properties.EndColor = Color.Gray;
			progressBarControl1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
			progressBarControl1.Properties.StartColor = Color.Gainsboro;

			// One shared handler dispatches on Tag, so every Tag set in InitializeComponent must
			// match a case string in simpleButton_Click.
			simpleButton1.Click += new EventHandler(simpleButton_Click);
			simpleButton2.Click += new EventHandler(simpleButton_Click);
			simpleButton3.Click += new EventHandler(simpleButton_Click);
			simpleButton4.Click += new EventHandler(simpleButton_Click);

			label3.Text = PTMGUIDecorator.Instance.GetResourceDef("1227").resourceText;
			// The saved value is assigned before CheckedChanged is subscribed, so loading it does
			// not write the setting back.
			checkEdit1.Checked = PTMCSettingsProvider.Settings.AutoCheckForUpdatesOnStartup;
			checkEdit1.CheckedChanged +=new EventHandler(checkEdit1_CheckedChanged);
			label1.Text = label1.Text.Replace(":", "");
			label2.Text = "";
			PTMCSession.SessionInstance.AutoUpdateFormOpened = true;
		}

		private void FormAutoUpdate_Load(object sender, EventArgs e)
		{
			Closed +=new EventHandler(FormAutoUpdate_Closed);
			
			m_updater = new ALVORIAAutoUpdate();
			m_updater.DownloadState += new PTMAUDownloadStatus(m_updater_DownloadState);

			// A VersionNumber of int.MinValue marks that no parameters are pending. The session
			// value is reset to that marker before the parameters go to the updater, so a later
			// opening of the form does not take this branch again.
			if (PTMCSession.SessionInstance.AutoUpdateParameters.VersionNumber != new Decimal(int.MinValue))
			{
				PTMCSession.SessionInstance.AutoUpdateParameters.VersionNumber = new Decimal(int.MinValue);
				m_updater.UpdateParamters = PTMCSession.SessionInstance.AutoUpdateParameters;
				simpleButton1.Enabled = true;
				string strLatest = PTMGUIDecorator.Instance.GetResourceDef("1225").resourceText;
				label2.Text = strLatest;
			}

            ShowNormalUI();
		}

        public void ShowNormalUI()
        {
            // Uses the designer sizes. With panel4 at 84, the group box and the form each shrink
            // by 144, label1 goes from 146 to 86 and panel3 from 172 to 112.
            int offset = 60;
            linkLabel2.Visible = false;
            linkLabel1.Visible = false;
            panel4.Visible = false;
            label4.Visible = false;
            UIGroupBox1.Height -= (panel4.Height + offset);
            Height -= (panel4.Height + offset);
            label1.Height -= offset;
            panel3.Height -= offset;
        }

        /// <summary>
        /// Fills label5 with resource 5126, formatted with the application version and the latest
        /// online version. It hides the check button bar and shrinks the group box and the form by
        /// its height (28).
        /// </summary>
        public void ShowLicenseExpiredUI()
        {
            string strMessage = PTMGUIDecorator.Instance.GetResourceDef("5126").resourceText;
            strMessage = String.Format(strMessage,
                PTMCSettingsProvider.Settings.ApplicationVersion,
                PTMCSettingsProvider.Settings.LatestOnlineVersion);

            label1.Text = PTMGUIDecorator.Instance.GetResourceDefFormated("1374");
            label5.Text = strMessage;

            linkLabel2.Visible = true;
            linkLabel1.Visible = true;
            linkLabel2.Click += new EventHandler(linkLabel2_Click);
            linkLabel1.Click += new EventHandler(linkLabel1_Click);

            UIGroupBox1.Height -= uiButtonBar1.Height;
            Height -= uiButtonBar1.Height;
            uiButtonBar1.Visible = false;
            simpleButton4.Enabled = false;
            simpleButton4.Visible = false;
        }

		#region ControlEvents
		private void simpleButton_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// The handler is attached only to SimpleButtons, so the cast yields the clicked
				// button.
				string strTag = (sender as DevExpress.XtraEditors.SimpleButton).Tag.ToString();
				switch (strTag)
				{
					#region "1217" Check
					case "1217":
					{
						CheckForUpdates();
						break;
					}
					#endregion
					#region "1218" Download
					case "1218":
					{
						// Before the download starts, only abort stays enabled. If UpdateDownload
						// throws, the states are restored and an error box appears.
						simpleButton2.Enabled = true;
						simpleButton1.Enabled = false;
						simpleButton4.Enabled = false;
						progressBarControl1.Properties.ShowTitle = true;
						label3.Text = PTMGUIDecorator.Instance.GetResourceDef("1230").resourceText;
						try
						{
							m_updater.UpdateDownload();
						}
						catch
						{
							simpleButton1.Enabled = true;
							simpleButton2.Enabled = false;
							label3.Text = PTMGUIDecorator.Instance.GetResourceDef("1227").resourceText;
							MessageBox.Show(this,PTMGUIDecorator.Instance.GetResourceDef("5085").resourceText
								, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						break;
					}
					#endregion
					#region "1219" Abort download
					case "1219":
					{
						m_updater.UpdateAbort();
						label3.Text = PTMGUIDecorator.Instance.GetResourceDef("1229").resourceText;
						simpleButton2.Enabled = false;
						simpleButton1.Enabled = true;
						break;
					}
					#endregion
					#region "1050" Close
					case "1050":
					{
						// An enabled abort button serves as the marker for a running download. It
						// is disabled again on completion in m_updater_DownloadState and on abort.
						if (simpleButton2.Enabled)
							m_updater.UpdateAbort();
						Close();
						break;
					}
					#endregion
					default:
					{
						// The catch below turns this into a message box rather than a crash.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
					}
				}
			}
			catch (Exception f)
			{
				MessageBox.Show(this, f.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on every path, so the wait cursor never stays after an error.
				Cursor = Cursors.Default;
			}
		}

		private void CheckForUpdates()
		{
			//Check for Updates
			decimal latestVersion = 0;
			decimal currVersion = 0;

			try
			{
				// The first read gives the latest version from the default data. For a registered,
				// non-rental licence, the data for ApplicationVersion + 1 is also read, for
				// example 6 when the version converts to 5, and the greater result is kept.
				m_updater.UpdateDataRead();
				latestVersion = m_updater.UpdateParamters.VersionNumber;

				if (Licence2Provider.Licence2Data.Lic2IsRegistered && !Licence2Provider.Licence2Data.Lic2IsRentalVersion)
				{
					// Only WebException and XmlException are caught here. A conversion failure
					// reaches simpleButton_Click's catch instead.
					int intNextVer = Convert.ToInt32(PTMCSettingsProvider.Settings.ApplicationVersion);
					intNextVer++;

					m_updater.UpdateDataRead(intNextVer);
					decimal latestNext = m_updater.UpdateParamters.VersionNumber;
					if (latestNext > latestVersion)
						latestVersion = latestNext;
				}
                // The comparison uses the session's DBVersion, not ApplicationVersion.
                currVersion = PTMCSession.DBVersion;
			}
			catch(WebException)
			{
				// Returns before the buttons, the label and the check counter are touched.
				System.Windows.Forms.MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5083").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			catch(XmlException)
			{
				// Decimal.MaxValue makes every latest version compare as not newer, so download
				// stays disabled and label2 shows resource 1224.
				currVersion = Decimal.MaxValue;
			}

			simpleButton1.Enabled = (currVersion < latestVersion);
			string strLatest = "";
			if (currVersion < latestVersion)
			{
				strLatest = PTMGUIDecorator.Instance.GetResourceDef("1225").resourceText;
			}
			else
			{
				strLatest = PTMGUIDecorator.Instance.GetResourceDef("1224").resourceText;
			}
			label2.Text  = strLatest;

			//Allow to check 10x, then disable!
            if (m_nCheckCount >= 10)
                simpleButton4.Enabled = false;
            else
                m_nCheckCount++;
		}

		/// <summary>
		/// Sets Maximum before EditValue so the value stays inside the bar's range. Reaching
		/// BytesTotal counts as completion. Any exception here is swallowed.
		/// </summary>
		private void m_updater_DownloadState(System.Object sender, PTMAUDownloadStatusEventArgs e)
		{
			try
			{
				progressBarControl1.Properties.Maximum = e.BytesTotal;
				progressBarControl1.EditValue = e.BytesDownloaded;

				if (e.BytesDownloaded == e.BytesTotal)
				{
					simpleButton2.Enabled = false;
					label3.Text = PTMGUIDecorator.Instance.GetResourceDef("1228").resourceText;
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5086").resourceText
						, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch
			{
			}
		}

		private void checkEdit1_CheckedChanged(object sender, EventArgs e)
		{
			// Writes straight to the settings on every toggle. Nothing else saves it.
			PTMCSettingsProvider.Settings.AutoCheckForUpdatesOnStartup = checkEdit1.Checked;
		}

		private void FormAutoUpdate_Closed(object sender, EventArgs e)
		{
            PTMCSession.SessionInstance.AutoUpdateFormOpened = false;
		}

		private void linkLabel1_Click(object sender, EventArgs e)
		{
			try
			{
				// Hex-encodes the licence mail address into the page address and opens it with the
				// shell. Failures are ignored.
				string strMailID = PTMCHelpers.StringToHEX(Licence2Provider.Licence2Data.Lic2MailAddress);
				System.Diagnostics.Process.Start(String.Format("http://www.vendor.example/upgrades.email.{0}.shtml", strMailID));
			}
			catch{}
		}

		private void linkLabel2_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the fixed page through the shell. A failure to start the process is
				// ignored.
				System.Diagnostics.Process.Start("http://www.vendor.example/lpm_updates.shtml");
			}
			catch { }
		}
		#endregion
	}
}

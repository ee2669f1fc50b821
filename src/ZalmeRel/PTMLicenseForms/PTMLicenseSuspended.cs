/*
 * A fixed dialog that shows a licence message with a Cancel button and a link for submitting a
 * help desk ticket. The layout built in InitializeComponent holds placeholder text, and Load
 * replaces it with a resource text chosen from the licence state and the constructor flag. The
 * Cancel button and link handlers are attached in Load. The link handler builds a query string
 * from the licence mail address, application version, OS and package type, then opens it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace ZalmeRel.PTMLicenseForms
{
	public class PTMLicenseSuspended : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		bool m_useInAutoUpdate;

		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private System.Windows.Forms.Label label1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
		private AlteRix.PTMUI.UICaption uiCaption2;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel linkLabel1;

		/// <summary>
		/// The flag is read in Load, where it selects the auto-update message over the others.
		/// </summary>
		public PTMLicenseSuspended(bool useInAutoUpdate)
		{
			InitializeComponent();
			m_useInAutoUpdate=useInAutoUpdate;
		}

		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

	
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption2 = new AlteRix.PTMUI.UICaption();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.UIButtonBar1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(374, 215);
			this.panel1.TabIndex = 3;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.panel2);
			this.UIPanel2.Controls.Add(this.uiCaption2);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.DockPadding.All = 1;
			this.UIPanel2.Location = new System.Drawing.Point(5, 5);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(364, 205);
			this.UIPanel2.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.uiPanel1);
			this.panel2.Controls.Add(this.UIButtonBar1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.DockPadding.Bottom = 5;
			this.panel2.DockPadding.Left = 10;
			this.panel2.DockPadding.Right = 10;
			this.panel2.DockPadding.Top = 10;
			this.panel2.Location = new System.Drawing.Point(1, 21);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(362, 183);
			this.panel2.TabIndex = 30;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.panel3);
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 10;
			this.uiPanel1.Location = new System.Drawing.Point(10, 10);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(342, 139);
			this.uiPanel1.TabIndex = 32;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(322, 60);
			this.label1.TabIndex = 0;
			this.label1.Text = "This is a trial version of Lanlords Property Tax Manager.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Top = 2;
			this.UIButtonBar1.Location = new System.Drawing.Point(10, 149);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(342, 29);
			this.UIButtonBar1.TabIndex = 31;
			// 
			// simpleButtonCancel
			// 
			this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonCancel.Location = new System.Drawing.Point(242, 5);
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			this.simpleButtonCancel.Size = new System.Drawing.Size(100, 22);
			this.simpleButtonCancel.StyleController = this.styleControllerButton;
			this.simpleButtonCancel.TabIndex = 36;
			this.simpleButtonCancel.Tag = "1000";
			this.simpleButtonCancel.Text = "1000";
			// 
			// uiCaption2
			// 
			this.uiCaption2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption2.Image = null;
			this.uiCaption2.Location = new System.Drawing.Point(1, 1);
			this.uiCaption2.Name = "uiCaption2";
			this.uiCaption2.Size = new System.Drawing.Size(362, 20);
			this.uiCaption2.TabIndex = 6;
			this.uiCaption2.TabStop = false;
			this.uiCaption2.Tag = "4086";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label5);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.linkLabel1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(10, 67);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(322, 62);
			this.panel3.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label5.Location = new System.Drawing.Point(31, 34);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(243, 17);
			this.label5.TabIndex = 10;
			this.label5.Text = "to our help desk system for further information.";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label4.Location = new System.Drawing.Point(203, 11);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(14, 17);
			this.label4.TabIndex = 9;
			this.label4.Text = "or";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label3.Location = new System.Drawing.Point(73, 11);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(127, 17);
			this.label3.TabIndex = 8;
			this.label3.Text = "+44 (0)1632 960 000";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label2.Location = new System.Drawing.Point(15, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 17);
			this.label2.TabIndex = 7;
			this.label2.Text = "Please call ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkLabel1.Location = new System.Drawing.Point(218, 11);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(89, 17);
			this.linkLabel1.TabIndex = 6;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "submit a ticket";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PTMLicenseSuspended
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(374, 215);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PTMLicenseSuspended";
			this.Text = "PTMLicenseSuspended";
			this.Load += new System.EventHandler(this.PTMLicenseSuspended_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.UIButtonBar1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void PTMLicenseSuspended_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();

			// Later checks overwrite earlier ones: resource 4106 by default, 4107 for a rental
			// licence, and 4119 whenever the auto-update flag is set, even on a rental licence.
			string message=PTMGUIDecorator.Instance.GetResourceDef("4106").resourceText;
			if (Licence2Provider.Licence2Data.Lic2IsRentalVersion)
			{
				message=PTMGUIDecorator.Instance.GetResourceDef("4107").resourceText;
			}
			if (m_useInAutoUpdate)
			{
				message=PTMGUIDecorator.Instance.GetResourceDef("4119").resourceText;
			}
			label1.Text=message;

			this.simpleButtonCancel.Click += new EventHandler(this.simpleButton_Click);
			this.linkLabel1.Click += new EventHandler(this.linkLabel1_Click);
		}

		private void simpleButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				string StrKey=((DevExpress.XtraEditors.SimpleButton)sender).Tag.ToString();
				this.Close();
			}
			catch(Exception exc)
			{
				// Any exception raised while closing is shown in a message box.
				MessageBox.Show(exc.Message);
			}
		}

		private void linkLabel1_Click(object sender, EventArgs e)
		{
			try
			{
				// The mail address is hex-encoded by StringToHEX before it goes into the query
				// string.
				string encipheredEmail=PTMCHelpers.StringToHEX(Licence2Provider.Licence2Data.Lic2MailAddress);
				string sVersion="";
				string sOS="";
				decimal versionCSettings=PTMCSettingsProvider.Settings.ApplicationVersion;
				// Only the first four characters of the version are sent, so a decimal version of
				// 2.105 becomes "2.10".
				sVersion=versionCSettings.ToString().Substring(0,4);
				sOS=PTMCHelpers.GetOSVersion();
				string sLPM=PTMLicensePackageType.PTMCurrentPackageType;
				// Package type "1" maps to LPMR, and any other value maps to LPMP.
				if (sLPM=="1") sLPM="LPMR";
				else sLPM="LPMP";
				
				// The empty catch below discards any exception from building or opening the
				// address, so a failed click does nothing.
				System.Diagnostics.Process.Start(
					"https://helpdesk.example/plugins/autologin.php?cmd=submit_ticket&" +
					"u="+encipheredEmail+"&"+
					"sv="+sVersion+ "&"+
					"os="+sOS+ 
					"&vtype="+sLPM);
			}
			catch{}
		}
	}
}

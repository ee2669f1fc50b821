/*
 * Read-only dialog that shows the stored licence data. The designer code only lays out the fields.
 * The Load handler fills them once from Licence2Provider.Licence2Data, formats the dates with the
 * decorator's full date format, and shows the expiry row only for a rental licence. The Close
 * button gets its handler in Load rather than in the designer code.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace ZalmeRel.PTMLicenseForms
{
	/// <summary>
	/// The licence dialog for an already registered licence (menu 3043): it shows the stored
	/// licence data read-only.
	/// </summary>
	public class PTMLicense2Ex : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private System.Windows.Forms.Panel panelDataEdit;
		private System.Windows.Forms.Label labelMail;
		private DevExpress.XtraEditors.TextEdit textEditMail;
		private System.Windows.Forms.Label labelSerial;
		private DevExpress.XtraEditors.TextEdit textEditSerial;
		private System.Windows.Forms.Label labelCUK;
		private DevExpress.XtraEditors.TextEdit textEditCUK;
		private System.Windows.Forms.Label labelRegistered;
		private DevExpress.XtraEditors.TextEdit textEditRegistered;
		private System.Windows.Forms.Label labelSupport;
		private DevExpress.XtraEditors.TextEdit textEditSupport;
		private System.Windows.Forms.Label labelMaxVersion;
		private DevExpress.XtraEditors.TextEdit textEditMaxVersion;
		private System.Windows.Forms.Label labelExpire;
		private DevExpress.XtraEditors.TextEdit textEditExpire;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.ComponentModel.Container components = null;

		public PTMLicense2Ex()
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
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.panelDataEdit = new System.Windows.Forms.Panel();
			this.labelMail = new System.Windows.Forms.Label();
			this.textEditMail = new DevExpress.XtraEditors.TextEdit();
			this.labelSerial = new System.Windows.Forms.Label();
			this.textEditSerial = new DevExpress.XtraEditors.TextEdit();
			this.labelCUK = new System.Windows.Forms.Label();
			this.textEditCUK = new DevExpress.XtraEditors.TextEdit();
			this.labelRegistered = new System.Windows.Forms.Label();
			this.textEditRegistered = new DevExpress.XtraEditors.TextEdit();
			this.labelSupport = new System.Windows.Forms.Label();
			this.textEditSupport = new DevExpress.XtraEditors.TextEdit();
			this.labelMaxVersion = new System.Windows.Forms.Label();
			this.textEditMaxVersion = new DevExpress.XtraEditors.TextEdit();
			this.labelExpire = new System.Windows.Forms.Label();
			this.textEditExpire = new DevExpress.XtraEditors.TextEdit();
			this.panel2 = new System.Windows.Forms.Panel();
			this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.panelDataEdit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEditMail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditSerial.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditCUK.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditRegistered.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditSupport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditMaxVersion.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditExpire.Properties)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5);
			this.panel1.Size = new System.Drawing.Size(413, 400);
			this.panel1.TabIndex = 2;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.UIPanel1.Controls.Add(this.panelDataEdit);
			this.UIPanel1.Controls.Add(this.panel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Padding = new System.Windows.Forms.Padding(5);
			this.UIPanel1.TabIndex = 0;
			// 
			// panelDataEdit
			// 
			this.panelDataEdit.Controls.Add(this.labelMail);
			this.panelDataEdit.Controls.Add(this.textEditMail);
			this.panelDataEdit.Controls.Add(this.labelSerial);
			this.panelDataEdit.Controls.Add(this.textEditSerial);
			this.panelDataEdit.Controls.Add(this.labelCUK);
			this.panelDataEdit.Controls.Add(this.textEditCUK);
			this.panelDataEdit.Controls.Add(this.labelRegistered);
			this.panelDataEdit.Controls.Add(this.textEditRegistered);
			this.panelDataEdit.Controls.Add(this.labelSupport);
			this.panelDataEdit.Controls.Add(this.textEditSupport);
			this.panelDataEdit.Controls.Add(this.labelMaxVersion);
			this.panelDataEdit.Controls.Add(this.textEditMaxVersion);
			this.panelDataEdit.Controls.Add(this.labelExpire);
			this.panelDataEdit.Controls.Add(this.textEditExpire);
			this.panelDataEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDataEdit.Name = "panelDataEdit";
			this.panelDataEdit.TabIndex = 1;
			// 
			// labelMail
			// 
			this.labelMail.AutoSize = true;
			this.labelMail.Location = new System.Drawing.Point(5, 7);
			this.labelMail.Name = "labelMail";
			this.labelMail.Size = new System.Drawing.Size(31, 13);
			this.labelMail.TabIndex = 0;
			this.labelMail.Tag = "1211";
			this.labelMail.Text = "1211";
			// 
			// textEditMail
			// 
			this.textEditMail.EditValue = "";
			this.textEditMail.Location = new System.Drawing.Point(8, 23);
			this.textEditMail.Name = "textEditMail";
			this.textEditMail.Properties.AutoHeight = false;
			this.textEditMail.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditMail.Properties.ReadOnly = true;
			this.textEditMail.Size = new System.Drawing.Size(372, 21);
			this.textEditMail.StyleController = this.styleControllerInputTextRO;
			this.textEditMail.TabIndex = 1;
			this.textEditMail.Tag = "";
			// 
			// labelSerial
			// 
			this.labelSerial.AutoSize = true;
			this.labelSerial.Location = new System.Drawing.Point(5, 51);
			this.labelSerial.Name = "labelSerial";
			this.labelSerial.Size = new System.Drawing.Size(31, 13);
			this.labelSerial.TabIndex = 2;
			this.labelSerial.Tag = "1213";
			this.labelSerial.Text = "1213";
			// 
			// textEditSerial
			// 
			this.textEditSerial.EditValue = "";
			this.textEditSerial.Location = new System.Drawing.Point(8, 67);
			this.textEditSerial.Name = "textEditSerial";
			this.textEditSerial.Properties.AutoHeight = false;
			this.textEditSerial.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditSerial.Properties.ReadOnly = true;
			this.textEditSerial.Size = new System.Drawing.Size(372, 21);
			this.textEditSerial.StyleController = this.styleControllerInputTextRO;
			this.textEditSerial.TabIndex = 3;
			this.textEditSerial.Tag = "";
			// 
			// labelCUK
			// 
			this.labelCUK.AutoSize = true;
			this.labelCUK.Location = new System.Drawing.Point(5, 95);
			this.labelCUK.Name = "labelCUK";
			this.labelCUK.Size = new System.Drawing.Size(31, 13);
			this.labelCUK.TabIndex = 4;
			this.labelCUK.Tag = "";
			this.labelCUK.Text = "Computer key:";
			// 
			// textEditCUK
			// 
			this.textEditCUK.EditValue = "";
			this.textEditCUK.Location = new System.Drawing.Point(8, 111);
			this.textEditCUK.Name = "textEditCUK";
			this.textEditCUK.Properties.AutoHeight = false;
			this.textEditCUK.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditCUK.Properties.ReadOnly = true;
			this.textEditCUK.Size = new System.Drawing.Size(372, 21);
			this.textEditCUK.StyleController = this.styleControllerInputTextRO;
			this.textEditCUK.TabIndex = 5;
			this.textEditCUK.Tag = "";
			// 
			// labelRegistered
			// 
			this.labelRegistered.AutoSize = true;
			this.labelRegistered.Location = new System.Drawing.Point(5, 139);
			this.labelRegistered.Name = "labelRegistered";
			this.labelRegistered.Size = new System.Drawing.Size(31, 13);
			this.labelRegistered.TabIndex = 6;
			this.labelRegistered.Tag = "4103";
			this.labelRegistered.Text = "4103";
			// 
			// textEditRegistered
			// 
			this.textEditRegistered.EditValue = "";
			this.textEditRegistered.Location = new System.Drawing.Point(8, 155);
			this.textEditRegistered.Name = "textEditRegistered";
			this.textEditRegistered.Properties.AutoHeight = false;
			this.textEditRegistered.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditRegistered.Properties.ReadOnly = true;
			this.textEditRegistered.Size = new System.Drawing.Size(372, 21);
			this.textEditRegistered.StyleController = this.styleControllerInputTextRO;
			this.textEditRegistered.TabIndex = 7;
			this.textEditRegistered.Tag = "";
			// 
			// labelSupport
			// 
			this.labelSupport.AutoSize = true;
			this.labelSupport.Location = new System.Drawing.Point(5, 183);
			this.labelSupport.Name = "labelSupport";
			this.labelSupport.Size = new System.Drawing.Size(31, 13);
			this.labelSupport.TabIndex = 8;
			this.labelSupport.Tag = "4104";
			this.labelSupport.Text = "4104";
			// 
			// textEditSupport
			// 
			this.textEditSupport.EditValue = "";
			this.textEditSupport.Location = new System.Drawing.Point(8, 199);
			this.textEditSupport.Name = "textEditSupport";
			this.textEditSupport.Properties.AutoHeight = false;
			this.textEditSupport.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditSupport.Properties.ReadOnly = true;
			this.textEditSupport.Size = new System.Drawing.Size(372, 21);
			this.textEditSupport.StyleController = this.styleControllerInputTextRO;
			this.textEditSupport.TabIndex = 9;
			this.textEditSupport.Tag = "";
			// 
			// labelMaxVersion
			// 
			this.labelMaxVersion.AutoSize = true;
			this.labelMaxVersion.Location = new System.Drawing.Point(5, 227);
			this.labelMaxVersion.Name = "labelMaxVersion";
			this.labelMaxVersion.Size = new System.Drawing.Size(31, 13);
			this.labelMaxVersion.TabIndex = 10;
			this.labelMaxVersion.Tag = "4105";
			this.labelMaxVersion.Text = "4105";
			// 
			// textEditMaxVersion
			// 
			this.textEditMaxVersion.EditValue = "";
			this.textEditMaxVersion.Location = new System.Drawing.Point(8, 243);
			this.textEditMaxVersion.Name = "textEditMaxVersion";
			this.textEditMaxVersion.Properties.AutoHeight = false;
			this.textEditMaxVersion.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditMaxVersion.Properties.ReadOnly = true;
			this.textEditMaxVersion.Size = new System.Drawing.Size(372, 21);
			this.textEditMaxVersion.StyleController = this.styleControllerInputTextRO;
			this.textEditMaxVersion.TabIndex = 11;
			this.textEditMaxVersion.Tag = "";
			// 
			// labelExpire
			// 
			this.labelExpire.AutoSize = true;
			this.labelExpire.Location = new System.Drawing.Point(5, 271);
			this.labelExpire.Name = "labelExpire";
			this.labelExpire.Size = new System.Drawing.Size(31, 13);
			this.labelExpire.TabIndex = 12;
			this.labelExpire.Tag = "4108";
			this.labelExpire.Text = "4108";
			// 
			// textEditExpire
			// 
			this.textEditExpire.EditValue = "";
			this.textEditExpire.Location = new System.Drawing.Point(8, 287);
			this.textEditExpire.Name = "textEditExpire";
			this.textEditExpire.Properties.AutoHeight = false;
			this.textEditExpire.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditExpire.Properties.ReadOnly = true;
			this.textEditExpire.Size = new System.Drawing.Size(372, 21);
			this.textEditExpire.StyleController = this.styleControllerInputTextRO;
			this.textEditExpire.TabIndex = 13;
			this.textEditExpire.Tag = "";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.simpleButtonClose);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(5, 5, 10, 5);
			this.panel2.Size = new System.Drawing.Size(393, 38);
			this.panel2.TabIndex = 44;
			// 
			// simpleButtonClose
			// 
			this.simpleButtonClose.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonClose.Dock = System.Windows.Forms.DockStyle.Right;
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
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(403, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4102";
			// 
			// PTMLicense2Ex
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(413, 400);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PTMLicense2Ex";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "4102";
			this.Text = "4102";
			this.Load += new System.EventHandler(this.PTMLicense2Ex_Load);
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.panelDataEdit.ResumeLayout(false);
			this.panelDataEdit.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEditMail.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditSerial.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditCUK.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditRegistered.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditSupport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditMaxVersion.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditExpire.Properties)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void PTMLicense2Ex_Load(object sender, EventArgs e)
		{
			this.DecorateLayout();
			// DecorateLayout runs first; the window title is then replaced by the formatted
			// resource whose key is held in Tag (4102 in InitializeComponent).
			this.Text = PTMGUIDecorator.Instance.GetResourceDefFormated(this.Tag.ToString());

			// The licence is read once, when the form loads; the fields do not follow later
			// changes while the dialog is open.
			Licence2Params l2 = Licence2Provider.Licence2Data;
			string dateFormat = PTMGUIDecorator.Instance.DateFormatFull;

			this.textEditMail.Text = l2.Lic2MailAddress;
			this.textEditSerial.Text = l2.Lic2SerialNumber;
			this.textEditCUK.Text = l2.Lic2CUK;
			// Both dates use DateFormatFull, so they read the same way as the expiry date below.
			this.textEditRegistered.Text = l2.Lic2CustomerRegisteredDate.ToString(dateFormat);
			this.textEditSupport.Text = l2.Lic2CustomerSupportExpirationDate.ToString(dateFormat);
			this.textEditMaxVersion.Text = l2.Lic2MaxVersionUpdate.ToString();

			// Only a rental licence has an end date (DVLic checks it through Licence2Helper).
			this.labelExpire.Visible = l2.Lic2IsRentalVersion;
			this.textEditExpire.Visible = l2.Lic2IsRentalVersion;
			// The expiry text is filled even when the row is hidden, so only the two Visible flags
			// decide whether it appears.
			this.textEditExpire.Text = l2.Lic2LicenseExpireDate.ToString(dateFormat);

			// Load fires once per form instance, so the handler is attached only once.
			this.simpleButtonClose.Click += new System.EventHandler(this.simpleButtonClose_Click);
		}

		private void simpleButtonClose_Click(object sender, EventArgs e)
		{
			// Close leaves DialogResult unset; a caller that used ShowDialog therefore gets
			// Cancel.
			Close();
		}
	}
}

/*
 * Loads the proxy, start-up update, cost and yield options from the shared
 * PTMCSettingsProvider.Settings object into editors on Load, and keeps the proxy editors enabled
 * to match the two proxy check boxes. The Save toolbar command runs SettingsValidate, then copies
 * the editor values back into that same object. It then lets the backup path control save, writes
 * the settings, and finally asks both early warning controls to save. Close, Save and Help all
 * pass through one toolbar handler, which shows any exception in a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using ZalmeRel.ALVORIAEntityControls;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Settings dialog (menu 3015): proxy, update check at start-up, cost and yield options and
	/// the backup folder, kept by PTMCSettingsProvider, and the early warning options of the
	/// current portfolio, kept in the database by their own controls.
	/// </summary>
	public class FormDialogSettings : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Panel panelLeft;
		private AlteRix.PTMUI.UICaption uiCaptionGeneral;
		private System.Windows.Forms.Panel panelGeneral;
		private DevExpress.XtraEditors.CheckEdit checkEditUseProxy;
		private System.Windows.Forms.Label labelProxyServer;
		private DevExpress.XtraEditors.TextEdit textEditProxyServer;
		private System.Windows.Forms.Label labelProxyPort;
		private DevExpress.XtraEditors.SpinEdit spinEditProxyPort;
		private DevExpress.XtraEditors.CheckEdit checkEditUseProxyPassword;
		private System.Windows.Forms.Label labelProxyUser;
		private DevExpress.XtraEditors.TextEdit textEditProxyUser;
		private System.Windows.Forms.Label labelProxyPass;
		private DevExpress.XtraEditors.TextEdit textEditProxyPass;
		private DevExpress.XtraEditors.CheckEdit checkEditAutoUpdate;
		private DevExpress.XtraEditors.CheckEdit checkEditViewAllCosts;
		private DevExpress.XtraEditors.CheckEdit checkEditEquityYield;
		private ZalmeRel.ALVORIAEntityControls.UCSettingsBackupPath ucSettingsBackupPath1;
		private System.Windows.Forms.Panel panelRight;
		private AlteRix.PTMUI.UICaption uiCaptionEW;
		private ZalmeRel.ALVORIAEntityControls.UCSettingsEW ucSettingsEW1;
		private ZalmeRel.ALVORIAEntityControls.UCSettingsEWRents ucSettingsEWRents1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.ComponentModel.Container components = null;

		public FormDialogSettings()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.uiCaptionGeneral = new AlteRix.PTMUI.UICaption();
			this.panelGeneral = new System.Windows.Forms.Panel();
			this.checkEditUseProxy = new DevExpress.XtraEditors.CheckEdit();
			this.labelProxyServer = new System.Windows.Forms.Label();
			this.textEditProxyServer = new DevExpress.XtraEditors.TextEdit();
			this.labelProxyPort = new System.Windows.Forms.Label();
			this.spinEditProxyPort = new DevExpress.XtraEditors.SpinEdit();
			this.checkEditUseProxyPassword = new DevExpress.XtraEditors.CheckEdit();
			this.labelProxyUser = new System.Windows.Forms.Label();
			this.textEditProxyUser = new DevExpress.XtraEditors.TextEdit();
			this.labelProxyPass = new System.Windows.Forms.Label();
			this.textEditProxyPass = new DevExpress.XtraEditors.TextEdit();
			this.checkEditAutoUpdate = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditViewAllCosts = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditEquityYield = new DevExpress.XtraEditors.CheckEdit();
			this.ucSettingsBackupPath1 = new ZalmeRel.ALVORIAEntityControls.UCSettingsBackupPath();
			this.panelRight = new System.Windows.Forms.Panel();
			this.uiCaptionEW = new AlteRix.PTMUI.UICaption();
			this.ucSettingsEW1 = new ZalmeRel.ALVORIAEntityControls.UCSettingsEW();
			this.ucSettingsEWRents1 = new ZalmeRel.ALVORIAEntityControls.UCSettingsEWRents();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.panelGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditUseProxy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditProxyServer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditProxyPort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditUseProxyPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditProxyUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditProxyPass.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditAutoUpdate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditViewAllCosts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditEquityYield.Properties)).BeginInit();
			this.panelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(760, 500);
			this.panel1.TabIndex = 9;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.panelRight);
			this.UIPanel2.Controls.Add(this.panelLeft);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.DockPadding.All = 5;
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.TabIndex = 0;
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.ucSettingsBackupPath1);
			this.panelLeft.Controls.Add(this.panelGeneral);
			this.panelLeft.Controls.Add(this.uiCaptionGeneral);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.DockPadding.Right = 5;
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(380, 430);
			this.panelLeft.TabIndex = 0;
			// 
			// uiCaptionGeneral
			// 
			this.uiCaptionGeneral.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaptionGeneral.Image = null;
			this.uiCaptionGeneral.Name = "uiCaptionGeneral";
			this.uiCaptionGeneral.Size = new System.Drawing.Size(390, 20);
			this.uiCaptionGeneral.TabIndex = 0;
			this.uiCaptionGeneral.TabStop = false;
			this.uiCaptionGeneral.Tag = "4109";
			// 
			// panelGeneral
			// 
			this.panelGeneral.Controls.Add(this.checkEditEquityYield);
			this.panelGeneral.Controls.Add(this.checkEditViewAllCosts);
			this.panelGeneral.Controls.Add(this.checkEditAutoUpdate);
			this.panelGeneral.Controls.Add(this.textEditProxyPass);
			this.panelGeneral.Controls.Add(this.labelProxyPass);
			this.panelGeneral.Controls.Add(this.textEditProxyUser);
			this.panelGeneral.Controls.Add(this.labelProxyUser);
			this.panelGeneral.Controls.Add(this.checkEditUseProxyPassword);
			this.panelGeneral.Controls.Add(this.spinEditProxyPort);
			this.panelGeneral.Controls.Add(this.labelProxyPort);
			this.panelGeneral.Controls.Add(this.textEditProxyServer);
			this.panelGeneral.Controls.Add(this.labelProxyServer);
			this.panelGeneral.Controls.Add(this.checkEditUseProxy);
			this.panelGeneral.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelGeneral.Name = "panelGeneral";
			this.panelGeneral.Size = new System.Drawing.Size(390, 226);
			this.panelGeneral.TabIndex = 1;
			// 
			// checkEditUseProxy
			// 
			this.checkEditUseProxy.Location = new System.Drawing.Point(10, 8);
			this.checkEditUseProxy.Name = "checkEditUseProxy";
			this.checkEditUseProxy.Properties.Caption = "4111";
			this.checkEditUseProxy.Size = new System.Drawing.Size(360, 19);
			this.checkEditUseProxy.StyleController = this.styleControllerCheckBox;
			this.checkEditUseProxy.TabIndex = 0;
			this.checkEditUseProxy.Tag = "4111";
			// 
			// labelProxyServer
			// 
			this.labelProxyServer.AutoSize = true;
			this.labelProxyServer.Location = new System.Drawing.Point(26, 34);
			this.labelProxyServer.Name = "labelProxyServer";
			this.labelProxyServer.TabIndex = 1;
			this.labelProxyServer.Tag = "4112";
			this.labelProxyServer.Text = "4112";
			// 
			// textEditProxyServer
			// 
			this.textEditProxyServer.Location = new System.Drawing.Point(26, 50);
			this.textEditProxyServer.Name = "textEditProxyServer";
			this.textEditProxyServer.Properties.AutoHeight = false;
			this.textEditProxyServer.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditProxyServer.Size = new System.Drawing.Size(250, 21);
			this.textEditProxyServer.StyleController = this.styleControllerInputText;
			this.textEditProxyServer.TabIndex = 2;
			this.textEditProxyServer.Tag = "4112";
			// 
			// labelProxyPort
			// 
			this.labelProxyPort.AutoSize = true;
			this.labelProxyPort.Location = new System.Drawing.Point(286, 34);
			this.labelProxyPort.Name = "labelProxyPort";
			this.labelProxyPort.TabIndex = 3;
			this.labelProxyPort.Tag = "4113";
			this.labelProxyPort.Text = "4113";
			// 
			// spinEditProxyPort
			// 
			this.spinEditProxyPort.Location = new System.Drawing.Point(286, 50);
			this.spinEditProxyPort.Name = "spinEditProxyPort";
			this.spinEditProxyPort.Properties.AutoHeight = false;
			this.spinEditProxyPort.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEditProxyPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditProxyPort.Properties.MaxValue = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this.spinEditProxyPort.Size = new System.Drawing.Size(84, 21);
			this.spinEditProxyPort.StyleController = this.styleControllerInputNumber;
			this.spinEditProxyPort.TabIndex = 4;
			this.spinEditProxyPort.Tag = "4113";
			// 
			// checkEditUseProxyPassword
			// 
			this.checkEditUseProxyPassword.Location = new System.Drawing.Point(26, 78);
			this.checkEditUseProxyPassword.Name = "checkEditUseProxyPassword";
			this.checkEditUseProxyPassword.Properties.Caption = "4114";
			this.checkEditUseProxyPassword.Size = new System.Drawing.Size(344, 19);
			this.checkEditUseProxyPassword.StyleController = this.styleControllerCheckBox;
			this.checkEditUseProxyPassword.TabIndex = 5;
			this.checkEditUseProxyPassword.Tag = "4114";
			// 
			// labelProxyUser
			// 
			this.labelProxyUser.AutoSize = true;
			this.labelProxyUser.Location = new System.Drawing.Point(42, 102);
			this.labelProxyUser.Name = "labelProxyUser";
			this.labelProxyUser.TabIndex = 6;
			this.labelProxyUser.Tag = "4115";
			this.labelProxyUser.Text = "4115";
			// 
			// textEditProxyUser
			// 
			this.textEditProxyUser.Location = new System.Drawing.Point(42, 118);
			this.textEditProxyUser.Name = "textEditProxyUser";
			this.textEditProxyUser.Properties.AutoHeight = false;
			this.textEditProxyUser.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditProxyUser.Size = new System.Drawing.Size(160, 21);
			this.textEditProxyUser.StyleController = this.styleControllerInputText;
			this.textEditProxyUser.TabIndex = 7;
			this.textEditProxyUser.Tag = "4115";
			// 
			// labelProxyPass
			// 
			this.labelProxyPass.AutoSize = true;
			this.labelProxyPass.Location = new System.Drawing.Point(210, 102);
			this.labelProxyPass.Name = "labelProxyPass";
			this.labelProxyPass.TabIndex = 8;
			this.labelProxyPass.Tag = "4116";
			this.labelProxyPass.Text = "4116";
			// 
			// textEditProxyPass
			// 
			this.textEditProxyPass.Location = new System.Drawing.Point(210, 118);
			this.textEditProxyPass.Name = "textEditProxyPass";
			this.textEditProxyPass.Properties.AutoHeight = false;
			this.textEditProxyPass.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEditProxyPass.Properties.PasswordChar = '*';
			this.textEditProxyPass.Size = new System.Drawing.Size(160, 21);
			this.textEditProxyPass.StyleController = this.styleControllerInputText;
			this.textEditProxyPass.TabIndex = 9;
			this.textEditProxyPass.Tag = "4116";
			// 
			// checkEditAutoUpdate
			// 
			this.checkEditAutoUpdate.Location = new System.Drawing.Point(10, 152);
			this.checkEditAutoUpdate.Name = "checkEditAutoUpdate";
			this.checkEditAutoUpdate.Properties.Caption = "1220";
			this.checkEditAutoUpdate.Size = new System.Drawing.Size(360, 19);
			this.checkEditAutoUpdate.StyleController = this.styleControllerCheckBox;
			this.checkEditAutoUpdate.TabIndex = 10;
			this.checkEditAutoUpdate.Tag = "1220";
			// 
			// checkEditViewAllCosts
			// 
			this.checkEditViewAllCosts.Location = new System.Drawing.Point(10, 176);
			this.checkEditViewAllCosts.Name = "checkEditViewAllCosts";
			this.checkEditViewAllCosts.Properties.Caption = "4117";
			this.checkEditViewAllCosts.Size = new System.Drawing.Size(360, 19);
			this.checkEditViewAllCosts.StyleController = this.styleControllerCheckBox;
			this.checkEditViewAllCosts.TabIndex = 11;
			this.checkEditViewAllCosts.Tag = "4117";
			// 
			// checkEditEquityYield
			// 
			this.checkEditEquityYield.Location = new System.Drawing.Point(10, 200);
			this.checkEditEquityYield.Name = "checkEditEquityYield";
			this.checkEditEquityYield.Properties.Caption = "4118";
			this.checkEditEquityYield.Size = new System.Drawing.Size(360, 19);
			this.checkEditEquityYield.StyleController = this.styleControllerCheckBox;
			this.checkEditEquityYield.TabIndex = 12;
			this.checkEditEquityYield.Tag = "4118";
			// 
			// ucSettingsBackupPath1
			// 
			this.ucSettingsBackupPath1.BackColor = System.Drawing.Color.White;
			this.ucSettingsBackupPath1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSettingsBackupPath1.Name = "ucSettingsBackupPath1";
			this.ucSettingsBackupPath1.TabIndex = 2;
			// 
			// panelRight
			// 
			this.panelRight.Controls.Add(this.ucSettingsEWRents1);
			this.panelRight.Controls.Add(this.ucSettingsEW1);
			this.panelRight.Controls.Add(this.uiCaptionEW);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRight.Name = "panelRight";
			this.panelRight.TabIndex = 1;
			// 
			// uiCaptionEW
			// 
			this.uiCaptionEW.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaptionEW.Image = null;
			this.uiCaptionEW.Name = "uiCaptionEW";
			this.uiCaptionEW.Size = new System.Drawing.Size(390, 20);
			this.uiCaptionEW.TabIndex = 0;
			this.uiCaptionEW.TabStop = false;
			this.uiCaptionEW.Tag = "4110";
			// 
			// ucSettingsEW1
			// 
			this.ucSettingsEW1.BackColor = System.Drawing.Color.White;
			this.ucSettingsEW1.Dock = System.Windows.Forms.DockStyle.Top;
			this.ucSettingsEW1.Name = "ucSettingsEW1";
			this.ucSettingsEW1.Size = new System.Drawing.Size(390, 46);
			this.ucSettingsEW1.TabIndex = 1;
			// 
			// ucSettingsEWRents1
			// 
			this.ucSettingsEWRents1.BackColor = System.Drawing.Color.White;
			this.ucSettingsEWRents1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSettingsEWRents1.Name = "ucSettingsEWRents1";
			this.ucSettingsEWRents1.TabIndex = 2;
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(750, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "3015";
			// 
			// FormDialogSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(760, 500);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "3015";
			this.Text = "3015";
			this.Load += new System.EventHandler(this.FormDialogSettings_Load);
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.panelGeneral.ResumeLayout(false);
			this.panelGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditUseProxy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditProxyServer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditProxyPort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditUseProxyPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditProxyUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditProxyPass.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditAutoUpdate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditViewAllCosts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditEquityYield.Properties)).EndInit();
			this.panelRight.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region -- Form Load ---

		private void FormDialogSettings_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			this.Text = PTMGUIDecorator.Instance.GetResourceDefFormated(this.Tag.ToString());

			// Save (Ctrl+S), Help (Ctrl+F1) and Close (Escape).
			CreateToolbar(UIPanel1);

			// Only the editors are filled here; nothing reaches the settings object until
			// SettingsSave copies the values back.
			PTMCSettings settings = PTMCSettingsProvider.Settings;
			this.checkEditUseProxy.Checked = settings.useProxy;
			this.textEditProxyServer.Text = settings.ProxyServer;
			this.spinEditProxyPort.Value = settings.ProxyPort;
			this.checkEditUseProxyPassword.Checked = settings.useProxyPassword;
			this.textEditProxyUser.Text = settings.ProxyUser;
			this.textEditProxyPass.Text = settings.ProxyPass;
			this.checkEditAutoUpdate.Checked = settings.AutoCheckForUpdatesOnStartup;
			this.checkEditViewAllCosts.Checked = settings.ViewAllCosts;
			this.checkEditEquityYield.Checked = settings.EquityYieldUsePurchasePrice;

			// The handlers are attached after the check boxes get their stored values, so loading
			// does not fire them; the direct call below then sets the enabled state once.
			this.checkEditUseProxy.CheckedChanged += new EventHandler(this.checkEditProxy_CheckedChanged);
			this.checkEditUseProxyPassword.CheckedChanged += new EventHandler(this.checkEditProxy_CheckedChanged);
			checkEditProxy_CheckedChanged(null, null);
		}

		#endregion

		#region -- Events ---

		/// <summary>
		/// The proxy fields are open only while a proxy is used, the user and password only while
		/// the proxy asks for them.
		/// </summary>
		private void checkEditProxy_CheckedChanged(object sender, System.EventArgs e)
		{
			bool useProxy = this.checkEditUseProxy.Checked;
			this.textEditProxyServer.Enabled = useProxy;
			this.spinEditProxyPort.Enabled = useProxy;
			this.checkEditUseProxyPassword.Enabled = useProxy;
			// With a proxy but no login, user and password stay disabled, yet their text is still
			// saved as shown.
			this.textEditProxyUser.Enabled = useProxy && this.checkEditUseProxyPassword.Checked;
			this.textEditProxyPass.Enabled = useProxy && this.checkEditUseProxyPassword.Checked;
		}

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toolbar items without a Tag are ignored.
			if (null == e.Item.Tag)
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Validates the focused editor, so a value still being typed there is taken into
				// account before Save reads the editors.
				this.Validate();

				switch (e.Item.Tag.ToString())
				{
					case "1014":			// Close
						this.Close();
						break;
					case "1012":			// SaveClose
						// The dialog stays open when validation fails or either early warning
						// control reports a failed save.
						if (SettingsSave())
							this.Close();
						break;
					case "1160":			// Help
						HelpHandle(this.Tag.ToString());
						break;
					default:
						// An unknown tag lands in the catch below and is shown like any other
						// error.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this,
					ex.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
			finally
			{
				// Runs on every path, so the wait cursor never outlives the command.
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

		#region -- Data ---

		/// <summary>
		/// A proxy needs its server and port, and a proxy login its user name; the missing ones
		/// are listed as PTMCBinder lists required fields (message 5001).
		/// </summary>
		private bool SettingsValidate()
		{
			string missing = "";
			if (this.checkEditUseProxy.Checked)
			{
				// Trim only tests for emptiness: a server of spaces counts as missing.
				if (this.textEditProxyServer.Text.Trim().Length == 0)
					missing += "\r\n\r\n  -  " + PTMGUIDecorator.Instance.GetResourceDef(this.textEditProxyServer.Tag.ToString()).resourceText;
				// The spin editor stops at 65535, so zero is the only out-of-range value the user
				// can leave here. For example, with the proxy checked, a blank server and port 0,
				// two lines are listed under message 5001.
				if (this.spinEditProxyPort.Value <= 0)
					missing += "\r\n\r\n  -  " + PTMGUIDecorator.Instance.GetResourceDef(this.spinEditProxyPort.Tag.ToString()).resourceText;
				if (this.checkEditUseProxyPassword.Checked && this.textEditProxyUser.Text.Trim().Length == 0)
					missing += "\r\n\r\n  -  " + PTMGUIDecorator.Instance.GetResourceDef(this.textEditProxyUser.Tag.ToString()).resourceText;
			}
			if (missing.Length == 0)
				return true;

			MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5001").resourceText + missing,
				PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return false;
		}

		/// <summary>
		/// Stores the settings file first, then the early warning options of the portfolio; each
		/// of those controls reports its own database error.
		/// </summary>
		private bool SettingsSave()
		{
			if (!SettingsValidate())
				return false;

			PTMCSettings settings = PTMCSettingsProvider.Settings;
			settings.useProxy = this.checkEditUseProxy.Checked;
			settings.ProxyServer = this.textEditProxyServer.Text.Trim();
			// SpinEdit.Value is a decimal; 65535 fits easily in an int.
			settings.ProxyPort = Convert.ToInt32(this.spinEditProxyPort.Value);
			settings.useProxyPassword = this.checkEditUseProxyPassword.Checked;
			// User name and password are stored as typed, unlike the trimmed server.
			settings.ProxyUser = this.textEditProxyUser.Text;
			settings.ProxyPass = this.textEditProxyPass.Text;
			settings.AutoCheckForUpdatesOnStartup = this.checkEditAutoUpdate.Checked;
			settings.ViewAllCosts = this.checkEditViewAllCosts.Checked;
			settings.EquityYieldUsePurchasePrice = this.checkEditEquityYield.Checked;
			// Runs before the write below, so the backup folder is written together with the other
			// settings.
			this.ucSettingsBackupPath1.EntityDataSave();
			PTMCSettingsProvider.SettingsSave();

			// Both early warning saves are attempted: the rents control is called as the left
			// operand of &&, so it runs even when the first save returned false, and the result is
			// true only when both succeed.
			bool saved = this.ucSettingsEW1.EntityDataSave();
			return this.ucSettingsEWRents1.EntityDataSave() && saved;
		}

		#endregion
	}
}

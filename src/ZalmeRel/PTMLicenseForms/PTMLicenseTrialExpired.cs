/*
 * A modal dialog that reports the licence state and returns the user's choice as its DialogResult.
 * The Load handler decorates the layout, sets the caption from the resource keyed by the form's
 * Tag, puts the text of the virtual LicenceMessage into the label, and wires the two buttons.
 * Subclasses change Tag and control tags in their constructors and override LicenceMessage. Both
 * are only read at Load, so those changes take effect.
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
	/// Shown by DVLic when the trial has ended or the clock was set back before the last run.
	/// OK (register now) makes DVLic open PTMLicense2; Cancel leaves the licence check refused.
	/// </summary>
	public class PTMLicenseTrialExpired : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private System.Windows.Forms.Label label1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
		private AlteRix.PTMUI.UICaption uiCaption2;
		private System.ComponentModel.Container components = null;

		public PTMLicenseTrialExpired()
		{
			// Subclass constructors run after this call, so the controls already exist when they
			// look them up by name and change their tags.
			InitializeComponent();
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

		/// <summary>
		/// The layout is a padded outer panel holding a white bordered panel. That panel has the
		/// caption docked at the top, and below it the message panel, which fills the space, and
		/// the button bar, which is docked at the bottom. The numeric Tag and Text values are
		/// resource keys, not display text.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption2 = new AlteRix.PTMUI.UICaption();
			this.panel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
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
			this.UIPanel2.Name = "UIPanel2";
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
			this.panel2.Name = "panel2";
			this.panel2.TabIndex = 30;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 10;
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.TabIndex = 32;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
			this.UIButtonBar1.Controls.Add(this.simpleButtonOk);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Top = 2;
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(342, 29);
			this.UIButtonBar1.TabIndex = 31;
			// 
			// simpleButtonOk
			// 
			this.simpleButtonOk.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonOk.Location = new System.Drawing.Point(26, 5);
			this.simpleButtonOk.Name = "simpleButtonOk";
			this.simpleButtonOk.Size = new System.Drawing.Size(150, 22);
			this.simpleButtonOk.StyleController = this.styleControllerButton;
			this.simpleButtonOk.TabIndex = 35;
			this.simpleButtonOk.Tag = "4093";
			this.simpleButtonOk.Text = "4093";
			// 
			// simpleButtonCancel
			// 
			this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonCancel.Location = new System.Drawing.Point(184, 5);
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			this.simpleButtonCancel.Size = new System.Drawing.Size(150, 22);
			this.simpleButtonCancel.StyleController = this.styleControllerButton;
			this.simpleButtonCancel.TabIndex = 36;
			this.simpleButtonCancel.Tag = "1050";
			this.simpleButtonCancel.Text = "1050";
			// 
			// uiCaption2
			// 
			this.uiCaption2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption2.Image = null;
			this.uiCaption2.Name = "uiCaption2";
			this.uiCaption2.Size = new System.Drawing.Size(362, 20);
			this.uiCaption2.TabIndex = 6;
			this.uiCaption2.TabStop = false;
			this.uiCaption2.Tag = "4090";
			// 
			// PTMLicenseTrialExpired
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(374, 215);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PTMLicenseTrialExpired";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "4090";
			this.Text = "4090";
			this.Load += new System.EventHandler(this.PTMLicenseTrialExpired_Load);
			this.panel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void PTMLicenseTrialExpired_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();

			// The Tag is read here rather than in the constructor, so a subclass's own caption key
			// (for example 4087) replaces 4090.
			this.Text = PTMGUIDecorator.Instance.GetResourceDefFormated(this.Tag.ToString());

			label1.Text = LicenceMessage();

			// Each button only sets DialogResult, which closes the modal form and becomes the
			// return value of ShowDialog.
			this.simpleButtonOk.Click += new EventHandler(this.simpleButtonOk_Click);
			this.simpleButtonCancel.Click += new EventHandler(this.simpleButtonCancel_Click);
		}

		/// <summary>The text of the dialog; the running trial's notice gives its own.</summary>
		protected virtual string LicenceMessage()
		{
			// A clock set back before the last run counts as expired (DVLic), and says so.
			if (AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.LicenseLastDateRunning.CompareTo(DateTime.Now) > 0)
				return PTMGUIDecorator.Instance.GetResourceDefFormated("4092");
			// CompareTo greater than zero means the recorded last run is later than now. For
			// example, a last run recorded on 10 March with the clock now at 1 March gives 4092.
			// Any last run at or before now gives 4091.
			return PTMGUIDecorator.Instance.GetResourceDefFormated("4091");
		}

		private void simpleButtonOk_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void simpleButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
	}
}

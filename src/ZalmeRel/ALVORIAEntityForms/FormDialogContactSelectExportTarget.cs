/*
 * Offers two radio buttons, the first checked by default, and hands the choice back through
 * DisplayContactsAsReport. OK and Cancel close the dialog through their DialogResult values with
 * no handlers of their own, and Load only calls DecorateLayout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Asks whether the contacts are printed as the contact list report or exported to Outlook
	/// (UCEntityContact's report button, shown when Outlook is installed).
	/// </summary>
	public class FormDialogContactSelectExportTarget : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.ComponentModel.Container components = null;

		public FormDialogContactSelectExportTarget() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True when the contacts are to be shown as the report rather than exported to Outlook.
		/// </summary>
		public bool DisplayContactsAsReport
		{
			// Both radio buttons sit in one panel, so checking the second clears the first and
			// false means the second option was picked. The value is readable after Cancel too, so
			// it says nothing about whether OK was pressed.
			get { return radioButton1.Checked; }
		}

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
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(345, 150);
			this.panel1.TabIndex = 3;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
			this.uiPanel1.Controls.Add(this.UICaption1);
			this.uiPanel1.Controls.Add(this.radioButton1);
			this.uiPanel1.Controls.Add(this.radioButton2);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 1;
			this.uiPanel1.Location = new System.Drawing.Point(5, 5);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(335, 140);
			this.uiPanel1.TabIndex = 2;
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(1, 1);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(333, 20);
			this.UICaption1.TabIndex = 44;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "1396";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(19, 40);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(300, 19);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Tag = "1397";
			this.radioButton1.Text = "1397";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(19, 68);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(300, 19);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Tag = "1398";
			this.radioButton2.Text = "1398";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButton1);
			this.UIButtonBar1.Controls.Add(this.simpleButton2);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 5;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 106);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(333, 33);
			this.UIButtonBar1.TabIndex = 30;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.simpleButton1.Location = new System.Drawing.Point(252, 5);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(76, 22);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 41;
			this.simpleButton1.Tag = "1001";
			this.simpleButton1.Text = "1001";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.simpleButton2.Location = new System.Drawing.Point(163, 5);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 22);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 42;
			this.simpleButton2.Tag = "1000";
			this.simpleButton2.Text = "1000";
			// 
			// FormDialogContactSelectExportTarget
			// 
			this.AcceptButton = this.simpleButton2;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.simpleButton1;
			this.ClientSize = new System.Drawing.Size(345, 150);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogContactSelectExportTarget";
			this.Tag = "1396";
			this.Text = "1396";
			this.Load += new System.EventHandler(this.FormDialogContactSelectExportTarget_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void FormDialogContactSelectExportTarget_Load(object sender, System.EventArgs e)
		{
			this.DecorateLayout();
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Small modeless window shown while the program works. MessageTag names the resource whose
	/// text it shows; without one it shows its own wait text.
	/// </summary>
	public class FormDialogSplash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Panel panelFrame;

		public FormDialogSplash()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.panelFrame = new System.Windows.Forms.Panel();
			this.labelMessage = new System.Windows.Forms.Label();
			this.panelFrame.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelFrame
			// 
			this.panelFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelFrame.Controls.Add(this.labelMessage);
			this.panelFrame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFrame.Name = "panelFrame";
			this.panelFrame.Padding = new System.Windows.Forms.Padding(10);
			// 
			// labelMessage
			// 
			this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelMessage.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.labelMessage.ForeColor = System.Drawing.Color.Black;
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Text = "Please wait...";
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FormDialogSplash
			// 
			this.BackColor = PTMGUIColors.COLOR_FORM_BACK;
			this.ClientSize = new System.Drawing.Size(320, 80);
			this.ControlBox = false;
			this.Controls.Add(this.panelFrame);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormDialogSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.panelFrame.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The resource id of the message; null or empty keeps the wait text.
		/// </summary>
		public string MessageTag
		{
			set
			{
				if ( value != null && value.Length != 0 )
					labelMessage.Text = PTMGUIDecorator.Instance.GetResourceDef( value ).resourceText;
			}
		}
	}
}

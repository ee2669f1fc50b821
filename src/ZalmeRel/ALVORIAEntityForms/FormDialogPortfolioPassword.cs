/*
 * Asks for a portfolio password and compares what the user types with the password given to the
 * constructor, ignoring case. On Load the field is cleared, input is capped at 50 characters and
 * both buttons are wired to one click handler. That handler branches on the button's Tag. OK
 * checks the password, warns on a mismatch and closes only on a match, while Cancel just closes.
 * Callers read the outcome through IsValidPasswordEntered.
 */
#region namespaces
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsGUI;
#endregion

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog asking for the password of a portfolio.
	/// </summary>
	public class FormDialogPortfolioPassword : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		#region private members
		private string m_strPass = "";
		/// <summary>
		/// Set only by VerifyPassword, and stays false if the dialog closes without a matching OK
		/// click.
		/// </summary>
		private bool m_bIsPasswordValid = false;
		#endregion

		#region windows design
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
		private System.ComponentModel.Container components = null;
		#endregion
		#region constructors
		/// <summary>
		/// Usual constructor
		/// </summary>
		/// <param name="password">The expected password</param>
		public FormDialogPortfolioPassword(string password)
		{
			//
			// Required for Windows Form Designer support
			//
			m_strPass = password;
			InitializeComponent();
		}
		#endregion

		#region overwritten methods
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
			this.label2 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIButtonBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(241, 105);
			this.panel1.TabIndex = 0;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIButtonBar1);
			this.UIPanel1.Controls.Add(this.label2);
			this.UIPanel1.Controls.Add(this.textEdit1);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.DockPadding.All = 1;
			this.UIPanel1.Location = new System.Drawing.Point(5, 5);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(231, 95);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
			this.UIButtonBar1.Controls.Add(this.simpleButtonOk);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 5;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 63);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(229, 31);
			this.UIButtonBar1.TabIndex = 27;
			// 
			// simpleButtonCancel
			// 
			this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonCancel.Location = new System.Drawing.Point(148, 5);
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			this.simpleButtonCancel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonCancel.StyleController = this.styleControllerButton;
			this.simpleButtonCancel.TabIndex = 36;
			this.simpleButtonCancel.Tag = "1001";
			this.simpleButtonCancel.Text = "1001";
			// 
			// simpleButtonOk
			// 
			this.simpleButtonOk.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonOk.Location = new System.Drawing.Point(59, 5);
			this.simpleButtonOk.Name = "simpleButtonOk";
			this.simpleButtonOk.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonOk.StyleController = this.styleControllerButton;
			this.simpleButtonOk.TabIndex = 35;
			this.simpleButtonOk.Tag = "1000";
			this.simpleButtonOk.Text = "1000";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 16);
			this.label2.TabIndex = 26;
			this.label2.Tag = "1052";
			this.label2.Text = "1052";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "1052";
			this.textEdit1.Location = new System.Drawing.Point(12, 28);
			this.textEdit1.Name = "textEdit1";
			// 
			// 
			// 
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.PasswordChar = '*';
			this.textEdit1.Size = new System.Drawing.Size(174, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 25;
			this.textEdit1.Tag = "1052";
			// 
			// FormDialogPortfolioPassword
			// 
			this.AcceptButton = this.simpleButtonOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(241, 105);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogPortfolioPassword";
			this.Tag = "1052";
			this.Text = "1052";
			this.Load += new System.EventHandler(this.FormDialogPortfolioPassword_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.UIButtonBar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		#region event handlers
		private void FormDialogPortfolioPassword_Load(object sender, System.EventArgs e)
		{
			// Clears the designer placeholder text so the field starts empty.
			this.textEdit1.Text = "";
			this.textEdit1.Properties.MaxLength = 50;
			DecorateLayout();
			// The handlers are attached here rather than in InitializeComponent, so both buttons
			// share one handler.
			this.simpleButtonCancel.Click += new System.EventHandler(EventHandlerButtonClick);
			this.simpleButtonOk.Click += new System.EventHandler(EventHandlerButtonClick);
		}
		
		private void EventHandlerButtonClick(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton button = sender as DevExpress.XtraEditors.SimpleButton;
			// Branches on the Tag strings set in InitializeComponent, so changing a button's Tag
			// there without updating these cases makes its click throw.
			switch(button.Tag.ToString())
			{
				case "1001":
					this.Close();
					return;
				case "1000":
					VerifyPassword();
					// On a mismatch the dialog stays open after the warning, so the user can try
					// again.
					if (m_bIsPasswordValid)
					{
						this.Close();
					}
					return;
			}
			throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
		}
		#endregion
		#region private methods
		private void VerifyPassword()
		{
			string password = this.textEdit1.Text;
			// Both sides are lowercased, so "Abc" matches "aBC".
			if (!password.ToLower().Equals(m_strPass.ToLower()))
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5012").resourceText,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_bIsPasswordValid = false;
				return;
			}
			m_bIsPasswordValid = true;
		}
		#endregion
		#region public methods
		/// <summary>
		/// Read after the dialog closes; Cancel or the window's close box leaves it false.
		/// </summary>
		public bool IsValidPasswordEntered()
		{
			return m_bIsPasswordValid;
		}
		#endregion
	}
}

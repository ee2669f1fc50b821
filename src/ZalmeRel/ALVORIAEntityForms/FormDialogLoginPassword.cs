/*
 * Modal dialog that checks a typed password against the one passed to its constructor, so the
 * caller can read the result afterwards. On load, the edit box is cleared and limited to 50
 * characters, and all three buttons get one shared click handler that picks an action from each
 * button's Tag. One button runs VerifyPassword and closes the dialog only on a match. Another
 * closes it without checking, and the third loads the portfolio's rows by ID and shows them
 * encrypted and Base64-encoded in a memo dialog. The caller shows the form, then calls
 * IsValidPasswordEntered, which stays false unless a matching check ran.
 */
using System;
using AlteRix;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using System.Data;


namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog asking for the password of a portfolio.
	/// </summary>
	public class FormDialogLoginPassword : FormBaseEntity
	{
        /// <summary>
        /// Written only by VerifyPassword, and read by the "1000" click case and by
        /// IsValidPasswordEntered.
        /// </summary>
        private bool m_bIsPasswordValid;
        private Panel panel1;
        private UIPanel UIPanel1;
        private Label label2;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private UIButtonBar UIButtonBar1;
		private UIButtonBar uiButtonBar2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Must not be null, because VerifyPassword calls ToLower on it.
        /// </summary>
        private string m_strPass = "";
        private string m_strPortfolioID = "";

        #region Constructor

        /// <summary>
        /// Fields are stored before InitializeComponent runs, and portfolioID is used only for the
        /// lookup in ShowLostPasswordScreen.
        /// </summary>
        public FormDialogLoginPassword(string password, string portfolioID)
        {
            m_strPortfolioID = portfolioID;
            m_strPass = password;
            InitializeComponent();
        }

        #endregion

        #region Dispose

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		
		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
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
            this.uiButtonBar2.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(291, 123);
            this.panel1.TabIndex = 0;
            // 
            // UIPanel1
            // 
            this.UIPanel1.BackColor = System.Drawing.Color.White;
            this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.UIPanel1.Controls.Add(this.uiButtonBar2);
            this.UIPanel1.Controls.Add(this.UIButtonBar1);
            this.UIPanel1.Controls.Add(this.label2);
            this.UIPanel1.Controls.Add(this.textEdit1);
            this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel1.DockPadding.All = 1;
            this.UIPanel1.Location = new System.Drawing.Point(5, 5);
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(281, 113);
            this.UIPanel1.TabIndex = 0;
            // 
            // uiButtonBar2
            // 
            this.uiButtonBar2.Controls.Add(this.simpleButton1);
            this.uiButtonBar2.Controls.Add(this.simpleButton2);
            this.uiButtonBar2.ControlsAreHoriznontal = true;
            this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiButtonBar2.DockPadding.Right = 5;
            this.uiButtonBar2.Location = new System.Drawing.Point(1, 55);
            this.uiButtonBar2.Name = "uiButtonBar2";
            this.uiButtonBar2.PaddingOffsetHorizontal = 8;
            this.uiButtonBar2.PaddingOffsetVertical = 5;
            this.uiButtonBar2.Size = new System.Drawing.Size(279, 28);
            this.uiButtonBar2.TabIndex = 28;
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.simpleButton1.Location = new System.Drawing.Point(198, 4);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(76, 20);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 36;
            this.simpleButton1.Tag = "1001";
            this.simpleButton1.Text = "1001";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.simpleButton2.Location = new System.Drawing.Point(109, 4);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(76, 20);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 35;
            this.simpleButton2.Tag = "1000";
            this.simpleButton2.Text = "1000";
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButton3);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 5;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 83);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(279, 29);
            this.UIButtonBar1.TabIndex = 27;
            // 
            // simpleButton3
            // 
            this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.simpleButton3.Location = new System.Drawing.Point(109, 4);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(165, 20);
            this.simpleButton3.StyleController = this.styleControllerButton;
            this.simpleButton3.TabIndex = 25;
            this.simpleButton3.Tag = "1243";
            this.simpleButton3.Text = "1243";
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
            this.textEdit1.Properties.AutoHeight = false;
            this.textEdit1.Properties.PasswordChar = '*';
            this.textEdit1.Size = new System.Drawing.Size(174, 21);
            this.textEdit1.StyleController = this.styleControllerInputText;
            this.textEdit1.TabIndex = 25;
            this.textEdit1.Tag = "1052";
            // 
            // FormDialogLoginPassword
            // 
            this.AcceptButton = this.simpleButton2;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(291, 123);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogLoginPassword";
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
            this.uiButtonBar2.ResumeLayout(false);
            this.UIButtonBar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region GUI Stuff

        private void FormDialogPortfolioPassword_Load(object sender, EventArgs e)
        {
            // Clears the text the designer put into the editor, so the box opens empty.
            this.textEdit1.Text = "";
            this.textEdit1.Properties.MaxLength = 50;
            DecorateLayout();
            // Handlers are attached here rather than in InitializeComponent, and the single
            // handler tells the buttons apart by their Tag values.
            this.simpleButton1.Click += new EventHandler(this.EventHandlerButtonClick);
            this.simpleButton2.Click += new EventHandler(this.EventHandlerButtonClick);
            this.simpleButton3.Click += new EventHandler(this.EventHandlerButtonClick);
        }

        private void ShowLostPasswordScreen()
        {
            try
            {
                string strPasswordPacked = "";
                PTMDBAccess dbHandler = new PTMDBAccess();
                // Loads the Portfolio rows matching the stored ID, and each matching row adds one
                // text block below.
                DataTable dt = dbHandler.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", m_strPortfolioID), false);


                int i;
                // With no matching row the loop adds nothing, and only the empty string goes on to
                // be encrypted.
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    strPasswordPacked = strPasswordPacked + "\r\nName.....: " + dt.Rows[i]["Name"];
                    strPasswordPacked = strPasswordPacked + "\r\nDescr....: " + dt.Rows[i]["Description"];
                    strPasswordPacked = strPasswordPacked + "\r\nE-mail...: " + dt.Rows[i]["Email"];
                    strPasswordPacked = strPasswordPacked + "\r\nTel......: " + dt.Rows[i]["Tel"];
                    strPasswordPacked = strPasswordPacked + "\r\nMobile...: " + dt.Rows[i]["Mob"];
                    strPasswordPacked = strPasswordPacked + "\r\nAddress..: " + dt.Rows[i]["Address"];
                    strPasswordPacked = strPasswordPacked + "\r\nTown.....: " + dt.Rows[i]["Town"];
                    strPasswordPacked = strPasswordPacked + "\r\nPostcode.: " + dt.Rows[i]["Postcode"];
                    strPasswordPacked = strPasswordPacked + "\r\nPassword.: " + dt.Rows[i]["PortfolioPassword"];
                    strPasswordPacked += "\r\n\r\n";
                }

                // Encoding.ASCII replaces any non-ASCII character with '?' before the bytes are
                // encrypted.
                byte[] bData = PTMCHelpers.CypherEncrypt(System.Text.Encoding.ASCII.GetBytes(strPasswordPacked), "<encryption-key>");
                // Base64 turns the encrypted bytes into text that the memo dialog can display and
                // the user can copy.
                strPasswordPacked = System.Convert.ToBase64String(bData);
                // The dashed lines mark where the encoded block starts and ends.
                strPasswordPacked = "\r\n----------------------------------------\r\n" + strPasswordPacked;
                strPasswordPacked += "\r\n----------------------------------------\r\n";


                FormDialogMemo dlgMemo = new FormDialogMemo();
                dlgMemo.MemoText = strPasswordPacked;
                dlgMemo.ShowDialog(this);
                // The memo dialog is disposed once its modal ShowDialog call returns.
                dlgMemo.Dispose();
                dlgMemo = null;
            }
            catch (Exception excep)
            {
                // A failure anywhere in the lookup, encryption or memo display is shown as an
                // error box, and the password dialog stays open.
                MessageBox.Show(this, excep.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void EventHandlerButtonClick(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SimpleButton butt = sender as DevExpress.XtraEditors.SimpleButton;

            // The case strings must equal the Tag values set in InitializeComponent, and any other
            // Tag falls through to the exception.
            switch (butt.Tag.ToString())
            {
                case "1243":
                    ShowLostPasswordScreen();
                    break;

                case "1001":
                    Close();
                    break;

                // On a mismatch, VerifyPassword has already shown a warning, so the dialog stays
                // open for another try.
                case "1000":
                    VerifyPassword();
                    if (m_bIsPasswordValid)
                        Close();
                    break;

                default:
                    throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
            }
        }



        private void VerifyPassword()
        {
            string strIn = this.textEdit1.Text;

            // Both strings are lowered before comparing, so "Secret" and "SECRET" count as a
            // match.
            if (!strIn.ToLower().Equals(m_strPass.ToLower()))
            {
                MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5012").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                m_bIsPasswordValid = false;
                return;
            }

            m_bIsPasswordValid = true;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Meant to be called after the dialog closes, and it returns false if the user closed it
        /// without a successful check.
        /// </summary>
        public bool IsValidPasswordEntered()
        {
            return m_bIsPasswordValid;
        }

        #endregion
    }
}

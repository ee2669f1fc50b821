/*
 * About dialog that fills its labels and disclaimer text when it loads and closes on OK. The load
 * handler resolves the window title and caption from the resource ids kept in their Tag
 * properties, shows the database version, and picks the product name by the current licence
 * package type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormDialogAbout.
	/// </summary>
	public class FormDialogAbout : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;

		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormDialogAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDialogAbout));
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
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
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 336);
			this.panel1.TabIndex = 1;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.pictureBox1);
			this.UIPanel1.Controls.Add(this.label5);
			this.UIPanel1.Controls.Add(this.memoEdit1);
			this.UIPanel1.Controls.Add(this.label4);
			this.UIPanel1.Controls.Add(this.label3);
			this.UIPanel1.Controls.Add(this.label2);
			this.UIPanel1.Controls.Add(this.label1);
			this.UIPanel1.Controls.Add(this.UIButtonBar1);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.DockPadding.All = 10;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(470, 306);
			this.UIPanel1.TabIndex = 1;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(12, 11);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(194, 85);
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 16);
			this.label5.TabIndex = 7;
			this.label5.Tag = "1149";
			this.label5.Text = "1149";
			// 
			// memoEdit1
			// 
			this.memoEdit1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.memoEdit1.EditValue = "Fernbrook Systems assume copyright and all rights of {0} and they do not accept liab" +
				"ility for any direct, indirect, special, consequential or other losses or damage" +
				"s of whatsoever kind arising out of using {0} or the use of this product or any" +
				" information, downloads or links contained in it.  The product itself is provide" +
				"d as is without express or implied warranty.\r\n\r\nFernbrook Systems reserves the rig" +
				"ht to alter any of the company\'s products or published technical data relating t" +
				"hereto at any time without notice.\r\n\r\nFernbrook Systems are not financial, legal o" +
				"r tax advisors and cannot give financial or other professional advice.\r\n\r\nIf su" +
				"ch advice is needed we urge you to seek the opinion of an appropriate profession" +
				"al in the relevant field. We care about your success and therefore encourage you" +
				" to take appropriate advice before you put any of your resources, financial or o" +
				"therwise at risk.";
			this.memoEdit1.Location = new System.Drawing.Point(10, 125);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(450, 133);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(265, 53);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(38, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "cccccc";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(209, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(21, 16);
			this.label3.TabIndex = 4;
			this.label3.Tag = "1150";
			this.label3.Text = "zzz";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(209, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 3;
			this.label2.Tag = "1146";
			this.label2.Text = "Version:";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(209, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 2;
			this.label1.Tag = "1145";
			this.label1.Text = "1145";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButtonOk);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Top = 5;
			this.UIButtonBar1.Location = new System.Drawing.Point(10, 258);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(450, 38);
			this.UIButtonBar1.TabIndex = 1;
			// 
			// simpleButtonOk
			// 
			this.simpleButtonOk.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonOk.Location = new System.Drawing.Point(364, 11);
			this.simpleButtonOk.Name = "simpleButtonOk";
			this.simpleButtonOk.Size = new System.Drawing.Size(86, 26);
			this.simpleButtonOk.StyleController = this.styleControllerButton;
			this.simpleButtonOk.TabIndex = 33;
			this.simpleButtonOk.Tag = "1000";
			this.simpleButtonOk.Text = "1000";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(470, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4038";
			// 
			// FormDialogAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 336);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogAbout";
			this.Tag = "4038";
			this.Text = "4038";
			this.Load += new System.EventHandler(this.FormDialogAbout_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormDialogAbout_Load(object sender, System.EventArgs e)
		{
			//Decorate the layout remember ALLWAYS TO CALL THIS IN ALL FORMS
			DecorateLayout();

			this.memoEdit1.Properties.ReadOnly = true;

			// The formatted database version comes from the session, replacing the placeholder
			// label text.
			this.label4.Text = PTMCSession.DBVersionFormated;

			// Tag holds a resource id; the title and caption text are looked up from it.
			this.Text = PTMGUIDecorator.Instance.GetResourceDefFormated(this.Tag.ToString());
			this.UICaption1.Text = PTMGUIDecorator.Instance.GetResourceDefFormated(this.UICaption1.Tag.ToString());

			// The PRO package shows the resource 1438 text and also uses it as the product name in
			// the disclaimer; any other package shows resource 1150 and uses a fixed name.
			if(PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
			{
				this.label3.Text = PTMGUIDecorator.Instance.GetResourceDef("1438").resourceText;
				// String.Format fills every {0} in the disclaimer, so both mentions get the same
				// name; afterwards no placeholders remain, so formatting again would change
				// nothing.
				this.memoEdit1.Text = String.Format(this.memoEdit1.Text, this.label3.Text);
			}
			else
			{
				this.label3.Text = PTMGUIDecorator.Instance.GetResourceDef("1150").resourceText;
				this.memoEdit1.Text = string.Format(this.memoEdit1.Text, "Landlords Property Manager Software");
			}

			//Events
			this.simpleButtonOk.Click += new System.EventHandler(simpleButtonOk_Click);
		}
		/// <summary>
		/// OK only closes the form; nothing is saved.
		/// </summary>
		private void simpleButtonOk_Click(object sender, System.EventArgs e) 
		{ 
			this.Close();
		}
	}
}

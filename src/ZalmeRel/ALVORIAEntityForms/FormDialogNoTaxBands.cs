/*
 * Shows a fixed-size dialog with a message, a clickable address and one button. Loading the form
 * wires the link and button clicks and then calls DecorateLayout. Clicking the link asks the
 * operating system to open a web page, and the button closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Tells the user there is no tax data for the chosen year and points to where updates can be
	/// downloaded.
	/// </summary>
	public class FormDialogNoTaxBands : AlteRix.ALVORIAEntity.FormBaseEntity
	{		
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UICaption uiCaption2;
		private System.Windows.Forms.Panel panel3;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;

		/// <summary>
		/// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private AlteRix.PTMUI.UIPanel uiPanel1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label1;

		public  FormDialogNoTaxBands()		
		{						
			InitializeComponent();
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
			// The base form's resources are released whether or not disposing is true.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.uiCaption2 = new AlteRix.PTMUI.UICaption();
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
            this.panel1.Size = new System.Drawing.Size(384, 186);
            this.panel1.TabIndex = 2;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.UIPanel2.Controls.Add(this.panel2);
            this.UIPanel2.Controls.Add(this.uiCaption2);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.DockPadding.All = 1;
            this.UIPanel2.Location = new System.Drawing.Point(5, 5);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(374, 176);
            this.UIPanel2.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.uiPanel1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.DockPadding.Bottom = 5;
            this.panel2.DockPadding.Left = 10;
            this.panel2.DockPadding.Right = 10;
            this.panel2.DockPadding.Top = 10;
            this.panel2.Location = new System.Drawing.Point(1, 21);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(372, 154);
            this.panel2.TabIndex = 30;
            // 
            // uiPanel1
            // 
            this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.uiPanel1.Controls.Add(this.label2);
            this.uiPanel1.Controls.Add(this.linkLabel1);
            this.uiPanel1.Controls.Add(this.label1);
            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel1.DockPadding.All = 10;
            this.uiPanel1.Location = new System.Drawing.Point(10, 10);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(352, 107);
            this.uiPanel1.TabIndex = 40;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(10, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(332, 30);
            this.label2.TabIndex = 4;
            this.label2.Text = "To download the latest year of tax updates.";
            // 
            // linkLabel1
            // 
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabel1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.linkLabel1.Location = new System.Drawing.Point(10, 40);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(332, 28);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.taxupdates.example/";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(332, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "There is no tax data for the chosen tax year. Therefore no tax liability can be c" +
                "alculated. Please visit";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.simpleButtonCancel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.DockPadding.Top = 5;
            this.panel3.Location = new System.Drawing.Point(10, 117);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(352, 32);
            this.panel3.TabIndex = 39;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.simpleButtonCancel.Location = new System.Drawing.Point(252, 5);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(100, 27);
            this.simpleButtonCancel.StyleController = this.styleControllerButton;
            this.simpleButtonCancel.TabIndex = 39;
            this.simpleButtonCancel.Tag = "1000";
            this.simpleButtonCancel.Text = "1000";
            // 
            // uiCaption2
            // 
            this.uiCaption2.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiCaption2.Image = null;
            this.uiCaption2.Location = new System.Drawing.Point(1, 1);
            this.uiCaption2.Name = "uiCaption2";
            this.uiCaption2.Size = new System.Drawing.Size(372, 20);
            this.uiCaption2.TabIndex = 6;
            this.uiCaption2.TabStop = false;
            this.uiCaption2.Tag = "4050";
            // 
            // FormDialogNoTaxBands
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 186);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogNoTaxBands";
            this.Text = "FormDialogNoTaxBands";
            this.Load += new System.EventHandler(this.FormDialogNoTaxBands_Load);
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
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void FormDialogNoTaxBands_Load(object sender , System.EventArgs e)
		{
			// The handlers are attached at Load, so each shown instance attaches them once.
			linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
			simpleButtonCancel.Click +=new EventHandler(simpleButtonCancel_Click);
			DecorateLayout();
		}    
		
		private void linkLabel1_Click(object sender, System.EventArgs e)
		{
			// If the address cannot be opened, the exception is swallowed and the dialog stays
			// open.
			try 
			{
				// The page to open is fixed here and is not read from the link label's text, so
				// changing the label does not change where a click leads.
				System.Diagnostics.Process.Start("http://www.taxupdates.example/lptm_bands.shtml");
			}
			catch 
			{			
			}			        
		}


		/// <summary>
		/// The dialog only closes here and sets no DialogResult.
		/// </summary>
		private void simpleButtonCancel_Click(object sender , System.EventArgs e)
		{
			Close();		
		}

	}
}

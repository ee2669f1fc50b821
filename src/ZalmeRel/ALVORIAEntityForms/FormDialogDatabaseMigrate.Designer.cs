using System.Drawing;
using System;

namespace ZalmeRel.ALVORIAEntityForms
{
	public partial class FormDialogDatabaseMigrate
	{
        void InitializeComponent()
        {
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.UICaption1 = new AlteRix.PTMUI.UICaption();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.UIPanel1.SuspendLayout();
            this.UIPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.UIButtonBar1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // UIPanel1
            // 
            this.UIPanel1.BackColor = System.Drawing.Color.White;
            this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.UIPanel1.Controls.Add(this.UIPanel2);
            this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel1.Location = new System.Drawing.Point(5, 25);
            this.UIPanel1.Name = "UIPanel1";
            this.UIPanel1.Size = new System.Drawing.Size(368, 182);
            this.UIPanel1.TabIndex = 0;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.UIPanel2.Controls.Add(this.groupBox1);
            this.UIPanel2.Controls.Add(this.panel2);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.DockPadding.All = 5;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(368, 182);
            this.UIPanel2.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkEdit1);
            this.panel2.Controls.Add(this.UIButtonBar1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(5, 140);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(358, 37);
            this.panel2.TabIndex = 3;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(6, 9);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "Do not show again";
            this.checkEdit1.Size = new System.Drawing.Size(125, 19);
            this.checkEdit1.StyleController = this.styleControllerCheckBox;
            this.checkEdit1.TabIndex = 29;
            this.checkEdit1.Tag = "1201";
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
            this.UIButtonBar1.Controls.Add(this.simpleButtonOk);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.UIButtonBar1.Location = new System.Drawing.Point(180, 0);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(178, 37);
            this.UIButtonBar1.TabIndex = 28;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonCancel.Location = new System.Drawing.Point(102, 8);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(76, 20);
            this.simpleButtonCancel.StyleController = this.styleControllerButton;
            this.simpleButtonCancel.TabIndex = 36;
            this.simpleButtonCancel.Tag = "1001";
            this.simpleButtonCancel.Text = "1001";
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButtonOk.Location = new System.Drawing.Point(18, 8);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(76, 20);
            this.simpleButtonOk.StyleController = this.styleControllerButton;
            this.simpleButtonOk.TabIndex = 35;
            this.simpleButtonOk.Tag = "1000";
            this.simpleButtonOk.Text = "1000";
            // 
            // UICaption1
            // 
            this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.UICaption1.Image = null;
            this.UICaption1.Location = new System.Drawing.Point(5, 5);
            this.UICaption1.Name = "UICaption1";
            this.UICaption1.Size = new System.Drawing.Size(368, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "1203";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.UIPanel1);
            this.panel1.Controls.Add(this.UICaption1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.DockPadding.All = 5;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(378, 212);
            this.panel1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(358, 135);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(12, 14);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(335, 107);
            this.label16.TabIndex = 5;
            this.label16.Tag = "1202";
            this.label16.Text = "1202";
            // 
            // FormDialogDatabaseMigrate
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(378, 212);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogDatabaseMigrate";
            this.Text = "FormDialogDatabaseMigrate";
            this.Load += new System.EventHandler(this.FormDialogDatabaseMigrate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.UIPanel1.ResumeLayout(false);
            this.UIPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.UIButtonBar1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	}
}

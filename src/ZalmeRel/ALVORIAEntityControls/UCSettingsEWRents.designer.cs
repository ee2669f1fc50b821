namespace ZalmeRel.ALVORIAEntityControls
{
    partial class UCSettingsEWRents
    {
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.SpinEdit xspinEdit1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;

        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.xspinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();

            #region DevX Data Components
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xspinEdit1.Properties)).BeginInit();
            #endregion
            this.SuspendLayout();

                        // 
            // styleControllerButton
            // 
            this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))),((int)(((byte)(213)))),((int)(((byte)(213)))));
            this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))),((int)(((byte)(132)))),((int)(((byte)(132)))));
            this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.styleControllerButton.Appearance.Options.UseBackColor = true;
            this.styleControllerButton.Appearance.Options.UseBorderColor = true;
            this.styleControllerButton.Appearance.Options.UseFont = true;
            // 
            // styleControllerCheckBox
            // 
            this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
            this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // styleControllerInputText
            // 
            this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))),((int)(((byte)(236)))),((int)(((byte)(236)))));
            this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))),((int)(((byte)(236)))),((int)(((byte)(236)))));
            this.styleControllerInputText.Appearance.Options.UseBackColor = true;
            this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
            this.styleControllerInputText.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.styleControllerInputText.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // styleControllerInputNumber
            // 
            this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))),((int)(((byte)(236)))),((int)(((byte)(236)))));
            this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))),((int)(((byte)(236)))),((int)(((byte)(236)))));
            this.styleControllerInputNumber.Appearance.Options.UseBackColor = true;
            this.styleControllerInputNumber.Appearance.Options.UseBorderColor = true;
            // 
            // styleControllerInputTextRO
            // 
            this.styleControllerInputTextRO.Appearance.BackColor = System.Drawing.Color.White;
            this.styleControllerInputTextRO.Appearance.BorderColor = System.Drawing.Color.White;
            this.styleControllerInputTextRO.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.styleControllerInputTextRO.Appearance.Options.UseBackColor = true;
            this.styleControllerInputTextRO.Appearance.Options.UseBorderColor = true;
            this.styleControllerInputTextRO.Appearance.Options.UseForeColor = true;
            // 
            // styleControllerInputNumberRO
            // 
            this.styleControllerInputNumberRO.Appearance.BackColor = System.Drawing.Color.White;
            this.styleControllerInputNumberRO.Appearance.BorderColor = System.Drawing.Color.White;
            this.styleControllerInputNumberRO.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.styleControllerInputNumberRO.Appearance.Options.UseBackColor = true;
            this.styleControllerInputNumberRO.Appearance.Options.UseBorderColor = true;
            this.styleControllerInputNumberRO.Appearance.Options.UseForeColor = true;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(10, 10);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "TenantRentManagement.DisplayOverdueRents";
            this.checkEdit2.Size = new System.Drawing.Size(280, 18);
            this.checkEdit2.StyleController = this.styleControllerCheckBox;
            this.checkEdit2.TabIndex = 25;
            this.checkEdit2.Tag = "TenantRentManagement.DisplayOverdueRents";

            #region SpinEdit
            // 
            // xspinEdit1
            // 
            this.xspinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.xspinEdit1.Location = new System.Drawing.Point(13, 56);
            this.xspinEdit1.Name = "xspinEdit1";
            this.xspinEdit1.Properties.AutoHeight = false;
            this.xspinEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.xspinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.xspinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.xspinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.xspinEdit1.Properties.NullText = "0";
            this.xspinEdit1.Size = new System.Drawing.Size(96, 21);
            this.xspinEdit1.StyleController = this.styleControllerInputNumber;
            this.xspinEdit1.TabIndex = 24;
            this.xspinEdit1.Tag = "TenantRentManagement.DisplayDueRentsPeriod";
            #endregion
            #region Label 4

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(220, 13);
            this.label4.TabIndex = 23;
            this.label4.Tag = "TenantRentManagement.DisplayDueRentsPeriod";
            this.label4.Text = "TenantRentManagement.DisplayRentsDueIn";
            #endregion
            #region Label 1

            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(0, 157);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(320, 33);
            this.label1.TabIndex = 22;
            this.label1.Tag = "5111";
            this.label1.Text = "Please use the options below to select what information you would like displayed" +
                " as part of the ‘Early Warning System’";
            #endregion

            // 
            // UCSettingsEWRents
            // 
            this.Controls.Add(this.checkEdit2);
            this.Controls.Add(this.xspinEdit1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);

            this.Name = "UCSettingsEWRents";
            this.Size = new System.Drawing.Size(320, 190);
            this.Load += new System.EventHandler(this.UCSettingsEWRents_Load);
            #region DevX Data Components
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xspinEdit1.Properties)).EndInit();
            #endregion

            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

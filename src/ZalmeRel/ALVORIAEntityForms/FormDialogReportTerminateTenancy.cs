/*
 * Asks for the date possession is required and the reason a tenancy is ending, and hands both back
 * to the caller. Load resets the date editor to the current time, clears the reason box and wires
 * both buttons to one Click handler. That handler sets DialogResult from the button's Tag and
 * closes the form, after which the two properties read straight from the editors.
 */
namespace ZalmeRel.ALVORIAEntityForms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using AlteRix.ALVORIAEntity;
    using AlteRix.PTMUtils.PTMUtilsGUI;
    using AlteRix.PTMUtils.PTMUtilsCommon;

	/// <summary>
	/// Modal prompt for ending a tenancy. The caller reads TerminationGetDate and
	/// TerminationGetReason once the dialog returns OK.
	/// </summary>
	public class FormDialogReportTerminateTenancy : FormBaseEntity
	{
		//Members for formatting
        System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel uiPanel1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// This editor holds the possession date that TerminationGetDate returns.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private AlteRix.PTMUI.UICaption uiCaption1;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private System.Windows.Forms.Label label12;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public FormDialogReportTerminateTenancy()
		{
            InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		override protected void Dispose( bool disposing ) {
			// components stays null, so only base.Dispose does any work here.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.uiCaption1 = new AlteRix.PTMUI.UICaption();
            this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.label12 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel1.SuspendLayout();
            this.uiPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            this.UIButtonBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.uiPanel1);
            this.panel1.Controls.Add(this.uiCaption1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.DockPadding.All = 5;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(349, 213);
            this.panel1.TabIndex = 2;
            // 
            // uiCaption1
            // 
            this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiCaption1.Image = null;
            this.uiCaption1.Location = new System.Drawing.Point(5, 5);
            this.uiCaption1.Name = "uiCaption1";
            this.uiCaption1.Size = new System.Drawing.Size(339, 20);
            this.uiCaption1.TabIndex = 4;
            this.uiCaption1.TabStop = false;
            this.uiCaption1.Tag = "4084";
            // 
            // uiPanel1
            // 
            this.uiPanel1.BackColor = System.Drawing.Color.White;
            this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.uiPanel1.Controls.Add(this.memoEdit1);
            this.uiPanel1.Controls.Add(this.label12);
            this.uiPanel1.Controls.Add(this.label1);
            this.uiPanel1.Controls.Add(this.dateEdit2);
            this.uiPanel1.Controls.Add(this.UIButtonBar1);
            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel1.DockPadding.All = 1;
            this.uiPanel1.Location = new System.Drawing.Point(5, 25);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(339, 183);
            this.uiPanel1.TabIndex = 5;
            // 
            // memoEdit1
            // 
            this.memoEdit1.EditValue = "TenantRent.Notes";
            this.memoEdit1.Location = new System.Drawing.Point(10, 78);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(247, 67);
            this.memoEdit1.StyleController = this.styleControllerInputText;
            this.memoEdit1.TabIndex = 31;
            this.memoEdit1.Tag = "TenantRent.Notes";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(7, 62);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(230, 16);
            this.label12.TabIndex = 30;
            this.label12.Tag = "";
            this.label12.Text = "Reason why the tenancy is being terminated:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Possession Required Date:";
            // 
            // dateEdit2
            // 
            this.dateEdit2.EditValue = new System.DateTime(2005, 10, 9, 0, 0, 0, 0);
            this.dateEdit2.Location = new System.Drawing.Point(10, 32);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.AutoHeight = false;
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Size = new System.Drawing.Size(120, 21);
            this.dateEdit2.StyleController = this.styleControllerInputText;
            this.dateEdit2.TabIndex = 7;
            this.dateEdit2.Tag = "";
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButton1);
            this.UIButtonBar1.Controls.Add(this.simpleButton2);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 5;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 151);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(337, 31);
            this.UIButtonBar1.TabIndex = 29;
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton1.Location = new System.Drawing.Point(256, 4);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(76, 22);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 11;
            this.simpleButton1.Tag = "1001";
            this.simpleButton1.Text = "1001";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton2.Location = new System.Drawing.Point(167, 4);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(76, 22);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 10;
            this.simpleButton2.Tag = "1000";
            this.simpleButton2.Text = "1000";
            // 
            // FormDialogReportTerminateTenancy
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(349, 213);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogReportTerminateTenancy";
            this.Tag = "4084";
            this.Text = "4084";
            this.Load += new System.EventHandler(this.FormDialogReportTerminateTenancy_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.uiPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            this.UIButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void FormDialogReportTerminateTenancy_Load(object sender, System.EventArgs e)
        {
            DecorateLayout();
            // Replaces the fixed date and placeholder notes text set in the designer, so each
            // opening starts at today with an empty reason.
            dateEdit2.EditValue = DateTime.Now;
            memoEdit1.EditValue = "";
            // Both buttons share one handler, which tells them apart by Tag, not by Text.
            simpleButton1.Click += new EventHandler(simpleButton1_Click);
            simpleButton2.Click += new EventHandler(simpleButton1_Click);
        }

        /// <summary>
        /// Tag "1001" gives Cancel and "1000" gives OK. Any other Tag leaves DialogResult as it is,
        /// and the form still closes. Only SimpleButtons may be wired to this handler.
        /// </summary>
        private void simpleButton1_Click(object sender, System.EventArgs e)
        {
            // The button's Tag decides the result: InitializeComponent gives simpleButton1 the Tag
            // "1001" (Cancel) and simpleButton2 the Tag "1000" (OK).
            DevExpress.XtraEditors.SimpleButton button = sender as DevExpress.XtraEditors.SimpleButton;
            if (button.Tag.ToString().Equals("1001"))
            {
             	this.DialogResult= DialogResult.Cancel;
            }
            // Separate ifs are enough here, because a Tag can equal at most one of the two keys.
            if (button.Tag.ToString().Equals("1000"))
            {
                this.DialogResult = DialogResult.OK;
            }
            // close form
            this.Close();
        }

        /// <summary>
        /// Trimmed, so a reason of only spaces comes back empty.
        /// </summary>
        public string TerminationGetReason { get { return this.memoEdit1.Text.Trim(); } }
        /// <summary>
        /// This reads the editor when called, so if the user never changes the date it returns the
        /// DateTime.Now value that Load assigned.
        /// </summary>
        public DateTime TerminationGetDate { get { return this.dateEdit2.DateTime; } }
	}
}

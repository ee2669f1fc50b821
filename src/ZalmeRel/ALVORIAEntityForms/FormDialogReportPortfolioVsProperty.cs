/*
 * Shows a fixed dialog that asks whether to run a report at portfolio or property level, and
 * returns the choice through ReportScopeSelected. The two buttons share one click handler, which
 * maps the clicked button's Tag to a ReportScope value, sets DialogResult to OK and closes the
 * form. The property holds the choice once the form has closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.PTMUI;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormDialogReportPortfolioVsProperty.
	/// </summary>
	public class FormDialogReportPortfolioVsProperty : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		#region Form Attributes

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		public enum ReportScope
		{
			RunAtPortfolioLevel=1010,
			RunAtPropertyLevel=1011
		}
		/// <summary>
		/// Stays at its default of zero until a button is clicked, and zero matches neither
		/// ReportScope member, so closing the form any other way leaves it there.
		/// </summary>
		private ReportScope DlgResult ; 

		#region Constructors and Destructors

		public FormDialogReportPortfolioVsProperty()
		{
			InitializeComponent();
		}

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
			this.label5 = new System.Windows.Forms.Label();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(270, 141);
			this.panel1.TabIndex = 2;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(13, 15);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 16);
			this.label5.TabIndex = 8;
			this.label5.Tag = "1242";
			this.label5.Text = "1242";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(16, 37);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(227, 32);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 43;
			this.simpleButton2.Tag = "1240";
			this.simpleButton2.Text = "1240";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(16, 80);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(227, 32);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 44;
			this.simpleButton1.Tag = "1241";
			this.simpleButton1.Text = "1241";
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.uiPanel1.Controls.Add(this.simpleButton1);
			this.uiPanel1.Controls.Add(this.simpleButton2);
			this.uiPanel1.Controls.Add(this.label5);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 1;
			this.uiPanel1.Location = new System.Drawing.Point(5, 5);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(260, 131);
			this.uiPanel1.TabIndex = 0;
			// 
			// FormDialogReportPortfolioVsProperty
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(270, 141);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportPortfolioVsProperty";
			this.Text = "FormDialogPortfolioVsProperty";
			this.Load += new System.EventHandler(this.FormDialogReportPortfolioVsProperty_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	
		#region Control Events

		private void FormDialogReportPortfolioVsProperty_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			// Both buttons are wired here on Load, not in InitializeComponent, to the same
			// handler, which tells them apart only by Tag.
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton1_Click);
		}
		#endregion

		public ReportScope ReportScopeSelected
		{
			get{return DlgResult;}
		}

		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton btn = sender as DevExpress.XtraEditors.SimpleButton;
			// Tag "1240" (simpleButton2) selects property level and "1241" (simpleButton1) selects
			// portfolio level, so renaming the buttons does not change the mapping but editing
			// their Tags does.
			if (btn.Tag.ToString().Equals("1240"))
				DlgResult = ReportScope.RunAtPropertyLevel;
			if (btn.Tag.ToString().Equals("1241"))
				DlgResult = ReportScope.RunAtPortfolioLevel;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}


	}
}

/*
 * Asks for one of three forms of the portfolio summary and returns the choice through
 * ReportParameters after the dialog closes. The load handler runs the base decoration, selects the
 * table by default and wires both buttons to one click handler. That handler tells the buttons
 * apart by Tag and closes with Cancel or OK without further checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsGUI;
using ZalmeRel.PTMReports;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog of the portfolio summary (equity and yield analyser): as a table, as a graph of each
	/// property's valuation against what is owed on it, or as a graph of each property's income.
	/// </summary>
	public class FormDialogReportYieldAnalyzer : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioTable;
		private System.Windows.Forms.RadioButton radioValuation;
		private System.Windows.Forms.RadioButton radioIncome;
		private System.ComponentModel.Container components = null;

		public FormDialogReportYieldAnalyzer()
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
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.radioTable = new System.Windows.Forms.RadioButton();
			this.radioValuation = new System.Windows.Forms.RadioButton();
			this.radioIncome = new System.Windows.Forms.RadioButton();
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
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioTable
			// 
			this.radioTable.Location = new System.Drawing.Point(10, 30);
			this.radioTable.Name = "radioTable";
			this.radioTable.Size = new System.Drawing.Size(300, 20);
			this.radioTable.TabIndex = 1;
			this.radioTable.Tag = "4708";
			this.radioTable.Text = "4708";
			// 
			// radioValuation
			// 
			this.radioValuation.Location = new System.Drawing.Point(10, 54);
			this.radioValuation.Name = "radioValuation";
			this.radioValuation.Size = new System.Drawing.Size(300, 20);
			this.radioValuation.TabIndex = 2;
			this.radioValuation.Tag = "4724";
			this.radioValuation.Text = "4724";
			// 
			// radioIncome
			// 
			this.radioIncome.Location = new System.Drawing.Point(10, 78);
			this.radioIncome.Name = "radioIncome";
			this.radioIncome.Size = new System.Drawing.Size(300, 20);
			this.radioIncome.TabIndex = 3;
			this.radioIncome.Tag = "4725";
			this.radioIncome.Text = "4725";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(333, 173);
			this.panel1.TabIndex = 3;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Controls.Add(this.radioTable);
			this.uiPanel1.Controls.Add(this.radioValuation);
			this.uiPanel1.Controls.Add(this.radioIncome);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 1;
			this.uiPanel1.Location = new System.Drawing.Point(5, 5);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(323, 163);
			this.uiPanel1.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 16);
			this.label1.TabIndex = 0;
			this.label1.Tag = "4723";
			this.label1.Text = "4723";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButton1);
			this.UIButtonBar1.Controls.Add(this.simpleButton2);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 10;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 128);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(321, 34);
			this.UIButtonBar1.TabIndex = 30;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.simpleButton1.Location = new System.Drawing.Point(235, 6);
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
			this.simpleButton2.Location = new System.Drawing.Point(141, 6);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 22);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 42;
			this.simpleButton2.Tag = "1000";
			this.simpleButton2.Text = "1000";
			// 
			// FormDialogReportYieldAnalyzer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(333, 173);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportYieldAnalyzer";
			this.Text = "FormDialogReportYieldAnalyzer";
			this.Load += new System.EventHandler(this.FormDialogReportYieldAnalyzer_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void FormDialogReportYieldAnalyzer_Load(object sender, EventArgs e)
		{
			// the decorator empties the date editors, so the defaults come after it
			DecorateLayout();

			radioTable.Checked = true;

			simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			simpleButton2.Click += new System.EventHandler(this.simpleButton1_Click);
		}

		/// <summary>
		/// Table, or graph: grouped (by property, valuation against debt) or not (income shares).
		/// </summary>
		public ReportParameter ReportParameters
		{
			get
			{
				ReportParameter p = new ReportParameter();
				// The three radios map onto two fields. Table gives tabular output, valuation
				// gives graphics with groupByYear true, and income gives graphics with groupByYear
				// false. No scope or dates are set here.
				p.reportType = radioTable.Checked ? REPORT_TYPE.REPORT_TYPE_TABULAR : REPORT_TYPE.REPORT_TYPE_GRAPHICS;
				p.groupByYear = radioValuation.Checked;
				return p;
			}
		}

		/// <summary>
		/// Unlike the profit and loss dialog, OK closes at once because there is no period to
		/// validate.
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e)
		{
			SimpleButton btn = sender as SimpleButton;
			if(btn.Tag.ToString().Equals("1001"))
			{
				DialogResult = DialogResult.Cancel;
			}
			if(btn.Tag.ToString().Equals("1000"))
			{
				DialogResult = DialogResult.OK;
			}
			this.Close();
		}

	}
}

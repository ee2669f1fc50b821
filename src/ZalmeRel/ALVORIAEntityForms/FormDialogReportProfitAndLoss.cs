/*
 * Collects the choices for a profit and loss report and returns them through ReportParameters
 * after the dialog closes with OK. The load handler first runs the base layout decoration, then
 * sets the defaults and wires the buttons and the graph radio, so those handlers exist only once
 * the form has loaded. Both buttons share one click handler, which tells them apart by Tag. On OK
 * it checks the period with the cost history dialog's helper and keeps the dialog open if that
 * check fails.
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
	/// Dialog of the profit and loss report: for this property or the whole portfolio, as a table or
	/// as a cash-flow graph (by month or by year), over a period.
	/// </summary>
	public class FormDialogReportProfitAndLoss : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.DateEdit dateEditStart;
		private DevExpress.XtraEditors.DateEdit dateEditEnd;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton radioProperty;
		private System.Windows.Forms.RadioButton radioPortfolio;
		private System.Windows.Forms.RadioButton radioTable;
		private System.Windows.Forms.RadioButton radioGraph;
		private System.Windows.Forms.Panel panelScope;
		private System.Windows.Forms.Panel panelType;
		private DevExpress.XtraEditors.CheckEdit checkEditByYear;
		private System.ComponentModel.Container components = null;

		public FormDialogReportProfitAndLoss()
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
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
			this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.radioProperty = new System.Windows.Forms.RadioButton();
			this.radioPortfolio = new System.Windows.Forms.RadioButton();
			this.radioTable = new System.Windows.Forms.RadioButton();
			this.radioGraph = new System.Windows.Forms.RadioButton();
			this.panelScope = new System.Windows.Forms.Panel();
			this.panelType = new System.Windows.Forms.Panel();
			this.checkEditByYear = new DevExpress.XtraEditors.CheckEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditByYear.Properties)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelScope
			// 
			this.panelScope.Controls.Add(this.radioProperty);
			this.panelScope.Controls.Add(this.radioPortfolio);
			this.panelScope.Location = new System.Drawing.Point(10, 28);
			this.panelScope.Name = "panelScope";
			this.panelScope.Size = new System.Drawing.Size(300, 24);
			this.panelScope.TabIndex = 1;
			// 
			// radioProperty
			// 
			this.radioProperty.Location = new System.Drawing.Point(0, 2);
			this.radioProperty.Name = "radioProperty";
			this.radioProperty.Size = new System.Drawing.Size(145, 20);
			this.radioProperty.TabIndex = 0;
			this.radioProperty.Tag = "4705";
			this.radioProperty.Text = "4705";
			// 
			// radioPortfolio
			// 
			this.radioPortfolio.Location = new System.Drawing.Point(155, 2);
			this.radioPortfolio.Name = "radioPortfolio";
			this.radioPortfolio.Size = new System.Drawing.Size(145, 20);
			this.radioPortfolio.TabIndex = 1;
			this.radioPortfolio.Tag = "4706";
			this.radioPortfolio.Text = "4706";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 16);
			this.label4.TabIndex = 2;
			this.label4.Tag = "4707";
			this.label4.Text = "4707";
			// 
			// panelType
			// 
			this.panelType.Controls.Add(this.radioTable);
			this.panelType.Controls.Add(this.radioGraph);
			this.panelType.Location = new System.Drawing.Point(10, 80);
			this.panelType.Name = "panelType";
			this.panelType.Size = new System.Drawing.Size(300, 24);
			this.panelType.TabIndex = 3;
			// 
			// radioTable
			// 
			this.radioTable.Location = new System.Drawing.Point(0, 2);
			this.radioTable.Name = "radioTable";
			this.radioTable.Size = new System.Drawing.Size(145, 20);
			this.radioTable.TabIndex = 0;
			this.radioTable.Tag = "4708";
			this.radioTable.Text = "4708";
			// 
			// radioGraph
			// 
			this.radioGraph.Location = new System.Drawing.Point(155, 2);
			this.radioGraph.Name = "radioGraph";
			this.radioGraph.Size = new System.Drawing.Size(145, 20);
			this.radioGraph.TabIndex = 1;
			this.radioGraph.Tag = "4709";
			this.radioGraph.Text = "4709";
			// 
			// checkEditByYear
			// 
			this.checkEditByYear.Location = new System.Drawing.Point(10, 110);
			this.checkEditByYear.Name = "checkEditByYear";
			this.checkEditByYear.Properties.Caption = "4710";
			this.checkEditByYear.Size = new System.Drawing.Size(300, 19);
			this.checkEditByYear.StyleController = this.styleControllerCheckBox;
			this.checkEditByYear.TabIndex = 4;
			this.checkEditByYear.Tag = "4710";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(333, 243);
			this.panel1.TabIndex = 3;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Controls.Add(this.panelScope);
			this.uiPanel1.Controls.Add(this.label4);
			this.uiPanel1.Controls.Add(this.panelType);
			this.uiPanel1.Controls.Add(this.checkEditByYear);
			this.uiPanel1.Controls.Add(this.label2);
			this.uiPanel1.Controls.Add(this.dateEditStart);
			this.uiPanel1.Controls.Add(this.label3);
			this.uiPanel1.Controls.Add(this.dateEditEnd);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 1;
			this.uiPanel1.Location = new System.Drawing.Point(5, 5);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(323, 233);
			this.uiPanel1.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 16);
			this.label1.TabIndex = 0;
			this.label1.Tag = "4704";
			this.label1.Text = "4704";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 142);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 16);
			this.label2.TabIndex = 7;
			this.label2.Tag = "4700";
			this.label2.Text = "4700";
			// 
			// dateEditStart
			// 
			this.dateEditStart.Location = new System.Drawing.Point(10, 160);
			this.dateEditStart.Name = "dateEditStart";
			this.dateEditStart.Properties.AutoHeight = false;
			this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditStart.Size = new System.Drawing.Size(120, 21);
			this.dateEditStart.StyleController = this.styleControllerInputNumber;
			this.dateEditStart.TabIndex = 8;
			this.dateEditStart.Tag = "4700";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(165, 142);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 16);
			this.label3.TabIndex = 9;
			this.label3.Tag = "4701";
			this.label3.Text = "4701";
			// 
			// dateEditEnd
			// 
			this.dateEditEnd.Location = new System.Drawing.Point(165, 160);
			this.dateEditEnd.Name = "dateEditEnd";
			this.dateEditEnd.Properties.AutoHeight = false;
			this.dateEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditEnd.Size = new System.Drawing.Size(120, 21);
			this.dateEditEnd.StyleController = this.styleControllerInputNumber;
			this.dateEditEnd.TabIndex = 10;
			this.dateEditEnd.Tag = "4701";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButton1);
			this.UIButtonBar1.Controls.Add(this.simpleButton2);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 10;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 198);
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
			// FormDialogReportProfitAndLoss
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(333, 243);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportProfitAndLoss";
			this.Text = "FormDialogReportProfitAndLoss";
			this.Load += new System.EventHandler(this.FormDialogReportProfitAndLoss_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditByYear.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void FormDialogReportProfitAndLoss_Load(object sender, EventArgs e)
		{
			// the decorator empties the date editors, so the defaults come after it
			DecorateLayout();

			// this property, as a table, by month, over the current year by default
			radioProperty.Checked = true;
			radioTable.Checked = true;
			// The by-year box starts cleared and disabled because the table is the default type;
			// radioGraph_CheckedChanged is attached only after these assignments, so it does not
			// run for them and the disabled state has to be set by hand.
			checkEditByYear.Checked = false;
			checkEditByYear.Enabled = false;
			radioGraph.CheckedChanged += new EventHandler(radioGraph_CheckedChanged);
			// Start is January 1 of the current year and end is today, so the default period is
			// the year to date.
			dateEditStart.EditValue = new DateTime(DateTime.Today.Year, 1, 1);
			dateEditEnd.EditValue = DateTime.Today;

			simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			simpleButton2.Click += new System.EventHandler(this.simpleButton1_Click);
		}

		/// <summary>
		/// The choices of the dialog; the caller fills in the portfolio and the property.
		/// </summary>
		public ReportParameter ReportParameters
		{
			get
			{
				// Portfolio scope and graph type are chosen only when their radio is checked;
				// otherwise the scope falls back to property and the output to tabular.
				// groupByYear copies the box as it stands, whether or not it is enabled.
				ReportParameter p = new ReportParameter();
				p.reportScope = radioPortfolio.Checked ? REPORT_SCOPE.REPORT_LEVEL_PORTFOLIO : REPORT_SCOPE.REPORT_LEVEL_PROPERTY;
				p.reportType = radioGraph.Checked ? REPORT_TYPE.REPORT_TYPE_GRAPHICS : REPORT_TYPE.REPORT_TYPE_TABULAR;
				p.groupByYear = checkEditByYear.Checked;
				p.dateStart = ReportDateStart;
				p.dateEnd = ReportDateEnd;
				return p;
			}
		}
		public DateTime ReportDateStart
		{
			get{ return dateEditStart.DateTime.Date; }
		}
		/// <summary>
		/// A chosen day D becomes D at 23:59:59: Date drops the time, AddDays(1) moves to the next
		/// midnight and AddSeconds(-1) steps back one second.
		/// </summary>
		public DateTime ReportDateEnd
		{
			// the whole of the last day counts
			get{ return dateEditEnd.DateTime.Date.AddDays(1).AddSeconds(-1); }
		}

		/// <summary>
		/// Tag 1001 cancels; Tag 1000 validates the period first and returns without closing if it
		/// is rejected, so the user can correct the dates.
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
				if(!FormDialogReportCostHistory.CheckReportPeriod(this, dateEditStart, dateEditEnd)) return;
				DialogResult = DialogResult.OK;
			}
			this.Close();
		}

		private void radioGraph_CheckedChanged(object sender, EventArgs e)
		{
			// grouping by year applies to the graph only
			checkEditByYear.Enabled = radioGraph.Checked;
		}
	}
}

/*
 * Asks for the starting balance and the period of the portfolio balance report, and exposes them
 * through read-only properties that read the editors directly. Load decorates the layout, sets the
 * balance range and the default period, and then attaches both buttons to one click handler. That
 * handler tells the buttons apart by tag. Before accepting, it uses the period check that the cost
 * history dialog shares.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog of the portfolio balance report: the period and the balance it starts from.
	/// </summary>
	public class FormDialogReportBalancePortfolio : FormBaseEntity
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
		private DevExpress.XtraEditors.SpinEdit spinEditBalance;
		private System.ComponentModel.Container components = null;

		public FormDialogReportBalancePortfolio()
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
			this.spinEditBalance = new DevExpress.XtraEditors.SpinEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditBalance.Properties)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// spinEditBalance
			// 
			this.spinEditBalance.EditValue = 0;
			this.spinEditBalance.Location = new System.Drawing.Point(10, 30);
			this.spinEditBalance.Name = "spinEditBalance";
			this.spinEditBalance.Properties.AutoHeight = false;
			this.spinEditBalance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditBalance.Size = new System.Drawing.Size(120, 21);
			this.spinEditBalance.StyleController = this.styleControllerInputNumber;
			this.spinEditBalance.TabIndex = 1;
			this.spinEditBalance.Tag = "4722";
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
			this.uiPanel1.Controls.Add(this.spinEditBalance);
			this.uiPanel1.Controls.Add(this.label2);
			this.uiPanel1.Controls.Add(this.dateEditStart);
			this.uiPanel1.Controls.Add(this.label3);
			this.uiPanel1.Controls.Add(this.dateEditEnd);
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
			this.label1.Tag = "4722";
			this.label1.Text = "4722";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 62);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 16);
			this.label2.TabIndex = 7;
			this.label2.Tag = "4700";
			this.label2.Text = "4700";
			// 
			// dateEditStart
			// 
			this.dateEditStart.Location = new System.Drawing.Point(10, 80);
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
			this.label3.Location = new System.Drawing.Point(165, 62);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 16);
			this.label3.TabIndex = 9;
			this.label3.Tag = "4701";
			this.label3.Text = "4701";
			// 
			// dateEditEnd
			// 
			this.dateEditEnd.Location = new System.Drawing.Point(165, 80);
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
			// FormDialogReportBalancePortfolio
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(333, 173);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportBalancePortfolio";
			this.Text = "FormDialogReportBalancePortfolio";
			this.Load += new System.EventHandler(this.FormDialogReportBalancePortfolio_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.spinEditBalance.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void FormDialogReportBalancePortfolio_Load(object sender, EventArgs e)
		{
			// the decorator empties the date editors, so the defaults come after it
			DecorateLayout();

			// balances may be below zero (an overdrawn account)
			SpinMaxMinValue(spinEditBalance, -999999999, 999999999, true);
			// The default period runs from 1 January of the current year up to today, so on 20
			// June the start is 1 January and the end is 20 June.
			dateEditStart.EditValue = new DateTime(DateTime.Today.Year, 1, 1);
			dateEditEnd.EditValue = DateTime.Today;

			// Both buttons share simpleButton1_Click, because the handler reads the sender's tag
			// rather than the button's identity.
			simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			simpleButton2.Click += new System.EventHandler(this.simpleButton1_Click);
		}

		public decimal ReportStartingBalance
		{
			get{ return spinEditBalance.Value; }
		}
		public DateTime ReportDateStart
		{
			// The time of day is dropped, so a start picked as 3 March 14:30 yields 3 March
			// 00:00:00.
			get{ return dateEditStart.DateTime.Date; }
		}
		/// <summary>
		/// For an end of 3 March this gives 3 March 23:59:59, one second before the next midnight.
		/// </summary>
		public DateTime ReportDateEnd
		{
			// the whole of the last day counts
			get{ return dateEditEnd.DateTime.Date.AddDays(1).AddSeconds(-1); }
		}

		/// <summary>
		/// Tag "1001" sets Cancel and tag "1000" sets OK after validation; in both cases the form
		/// then closes.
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
				// A failed check has already shown its message and returns before Close, so the
				// dialog stays open for correction.
				if(!FormDialogReportCostHistory.CheckReportPeriod(this, dateEditStart, dateEditEnd)) return;
				DialogResult = DialogResult.OK;
			}
			this.Close();
		}

	}
}

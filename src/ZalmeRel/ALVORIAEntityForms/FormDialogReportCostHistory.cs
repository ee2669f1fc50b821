/*
 * Asks which kinds of cost the cost history report lists and over which period, and exposes each
 * choice as a property that reads its editor directly. Load decorates the layout and then defaults
 * to every kind checked over the current year. The shared click handler demands at least one kind
 * before it checks the period. The file also holds CheckReportPeriod, the static period check that
 * the balance and mortgage loan dialogs call as well.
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
	/// Dialog of the cost history report: the kinds of cost to list and the report period.
	/// </summary>
	public class FormDialogReportCostHistory : FormBaseEntity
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
		private DevExpress.XtraEditors.CheckEdit checkEditCapital;
		private DevExpress.XtraEditors.CheckEdit checkEditGie;
		private DevExpress.XtraEditors.CheckEdit checkEditInitial;
		private DevExpress.XtraEditors.CheckEdit checkEditPurchase;
		private DevExpress.XtraEditors.CheckEdit checkEditSelling;
		private DevExpress.XtraEditors.CheckEdit checkEditMortgage;
		private System.ComponentModel.Container components = null;

		public FormDialogReportCostHistory()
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

		/// <summary>
		/// Builds one check edit at x 10 and the given top, 300 by 19, using the check box style
		/// controller; the tag string doubles as its caption.
		/// </summary>
		private CheckEdit NewCheck(string name, string tag, int top, int tabIndex)
		{
			CheckEdit chk = new DevExpress.XtraEditors.CheckEdit();
			chk.Location = new System.Drawing.Point(10, top);
			chk.Name = name;
			chk.Properties.Caption = tag;
			chk.Size = new System.Drawing.Size(300, 19);
			chk.StyleController = this.styleControllerCheckBox;
			chk.TabIndex = tabIndex;
			chk.Tag = tag;
			return chk;
		}

		/// <summary>
		/// The six check edits come from NewCheck at tops 30, 52, 74, 96, 118 and 140, one row of
		/// 22 pixels each, with tab indexes 1 to 6. They must exist before uiPanel1 adds them
		/// below.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
			this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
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
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// check edits
			// 
			this.checkEditCapital = NewCheck("checkEditCapital", "4712", 30, 1);
			this.checkEditGie = NewCheck("checkEditGie", "4713", 52, 2);
			this.checkEditInitial = NewCheck("checkEditInitial", "4714", 74, 3);
			this.checkEditPurchase = NewCheck("checkEditPurchase", "4715", 96, 4);
			this.checkEditSelling = NewCheck("checkEditSelling", "4716", 118, 5);
			this.checkEditMortgage = NewCheck("checkEditMortgage", "4717", 140, 6);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(333, 293);
			this.panel1.TabIndex = 3;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(153, 153, 153);
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Controls.Add(this.checkEditCapital);
			this.uiPanel1.Controls.Add(this.checkEditGie);
			this.uiPanel1.Controls.Add(this.checkEditInitial);
			this.uiPanel1.Controls.Add(this.checkEditPurchase);
			this.uiPanel1.Controls.Add(this.checkEditSelling);
			this.uiPanel1.Controls.Add(this.checkEditMortgage);
			this.uiPanel1.Controls.Add(this.label2);
			this.uiPanel1.Controls.Add(this.dateEditStart);
			this.uiPanel1.Controls.Add(this.label3);
			this.uiPanel1.Controls.Add(this.dateEditEnd);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 1;
			this.uiPanel1.Location = new System.Drawing.Point(5, 5);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(323, 283);
			this.uiPanel1.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 16);
			this.label1.TabIndex = 0;
			this.label1.Tag = "4718";
			this.label1.Text = "4718";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 172);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 16);
			this.label2.TabIndex = 7;
			this.label2.Tag = "4700";
			this.label2.Text = "4700";
			// 
			// dateEditStart
			// 
			this.dateEditStart.Location = new System.Drawing.Point(10, 190);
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
			this.label3.Location = new System.Drawing.Point(165, 172);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 16);
			this.label3.TabIndex = 9;
			this.label3.Tag = "4701";
			this.label3.Text = "4701";
			// 
			// dateEditEnd
			// 
			this.dateEditEnd.Location = new System.Drawing.Point(165, 190);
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
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 248);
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
			// FormDialogReportCostHistory
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(333, 293);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportCostHistory";
			this.Text = "FormDialogReportCostHistory";
			this.Load += new System.EventHandler(this.FormDialogReportCostHistory_Load);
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
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void FormDialogReportCostHistory_Load(object sender, EventArgs e)
		{
			// the decorator empties the date editors, so the defaults come after it
			DecorateLayout();

			// every kind of cost over the current year by default
			checkEditCapital.Checked = true;
			checkEditGie.Checked = true;
			checkEditInitial.Checked = true;
			checkEditPurchase.Checked = true;
			checkEditSelling.Checked = true;
			checkEditMortgage.Checked = true;
			dateEditStart.EditValue = new DateTime(DateTime.Today.Year, 1, 1);
			dateEditEnd.EditValue = DateTime.Today;

			// Handlers are attached only in Load, after the defaults are set, and both buttons go
			// to the same method.
			simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			simpleButton2.Click += new System.EventHandler(this.simpleButton1_Click);
		}

		/// <summary>
		/// Each Report property reads its control live, so the caller gets the values the dialog
		/// held when it closed.
		/// </summary>
		public bool ReportUseCapitalCost
		{
			get{ return checkEditCapital.Checked; }
		}
		public bool ReportUseGeneralIncomeExpendituresCost
		{
			get{ return checkEditGie.Checked; }
		}
		public bool ReportUseInitialCost
		{
			get{ return checkEditInitial.Checked; }
		}
		public bool ReportUsePurchaseCosts
		{
			get{ return checkEditPurchase.Checked; }
		}
		public bool ReportUseSellingCosts
		{
			get{ return checkEditSelling.Checked; }
		}
		public bool ReportUseMortgageAndLoan
		{
			get{ return checkEditMortgage.Checked; }
		}
		public DateTime ReportDateStart
		{
			get{ return dateEditStart.DateTime.Date; }
		}
		public DateTime ReportDateEnd
		{
			// the whole of the last day counts
			get{ return dateEditEnd.DateTime.Date.AddDays(1).AddSeconds(-1); }
		}

		/// <summary>
		/// Tag "1001" cancels and closes. Tag "1000" runs the kind check and then the period check,
		/// and returns early, leaving the dialog open, if either fails.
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
				// The kind check runs first, so with nothing checked and a bad period only message
				// 4719 appears.
				if(!(ReportUseCapitalCost || ReportUseGeneralIncomeExpendituresCost || ReportUseInitialCost
					|| ReportUsePurchaseCosts || ReportUseSellingCosts || ReportUseMortgageAndLoan))
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("4719").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				if(!CheckReportPeriod(this, dateEditStart, dateEditEnd)) return;
				DialogResult = DialogResult.OK;
			}
			this.Close();
		}

		/// <summary>
		/// Both dates must be given and the end may not come before the start. Shared by the
		/// report dialogs that ask for a period.
		/// </summary>
		internal static bool CheckReportPeriod(IWin32Window owner, DateEdit dateStart, DateEdit dateEnd)
		{
			// An empty editor is caught here, before its DateTime is read in the comparison below.
			if(dateStart.EditValue == null || dateEnd.EditValue == null)
			{
				// Passing the owner shows the message box over the calling dialog. The false
				// result tells the caller to keep the dialog open.
				MessageBox.Show(owner, PTMGUIDecorator.Instance.GetResourceDef("4728").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			// Only dates are compared, so a start of 10 May 14:00 and an end of 10 May 09:00 both
			// reduce to 10 May and pass, while an end of 9 May fails with message 4702.
			if(dateEnd.DateTime.Date < dateStart.DateTime.Date)
			{
				MessageBox.Show(owner, PTMGUIDecorator.Instance.GetResourceDef("4702").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			// Reached only when both editors hold a value and the end day is not earlier than the
			// start day.
			return true;
		}
	}
}

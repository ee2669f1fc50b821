/*
 * A fixed-size dialog that collects report inputs for one property: a percentage from 0 to 100,
 * plus a price and a date taken either from the property's selling record or from its latest
 * valuation. The caller sets ReportPropertyId first, because Load queries the Selling, Purchase
 * and Valuation tables by that id and fills the edits. Two check boxes are kept mutually exclusive
 * and decide which price/date pair ReportPrice and ReportDate return. Both buttons share one click
 * handler, which tells them apart by Tag; the OK path checks the chosen date against the purchase
 * date before closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using AlteRix;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

 
namespace ZalmeRel.ALVORIAEntityForms {
	public class FormDialogReportProfitAnalyzer : FormBaseEntity{
		// table holding purchase information about this property
		DataTable m_Purchase;	
		Panel panel1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UIPanel uiPanel2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private System.Windows.Forms.Label label3;
		private AlteRix.PTMUI.UIPanel uiPanel3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.CheckEdit checkEdit2;
		private DevExpress.XtraEditors.DateEdit dateEditS;
		private DevExpress.XtraEditors.SpinEdit spinEditS;
		private DevExpress.XtraEditors.SpinEdit spinEditV;
		private DevExpress.XtraEditors.DateEdit dateEditV;
		private System.ComponentModel.Container components = null;
		//============================================================
		// INITIALIZATIONS
		//============================================================
		public FormDialogReportProfitAnalyzer() {
			// required for windows Forms designer support
			InitializeComponent();
		}

		//============================================================
		// DISPOSITIONS
		//============================================================
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.label3 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.uiPanel3 = new AlteRix.PTMUI.UIPanel();
			this.spinEditV = new DevExpress.XtraEditors.SpinEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.dateEditV = new DevExpress.XtraEditors.DateEdit();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.uiPanel2 = new AlteRix.PTMUI.UIPanel();
			this.spinEditS = new DevExpress.XtraEditors.SpinEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEditS = new DevExpress.XtraEditors.DateEdit();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.label5 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			this.uiPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditV.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditV.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			this.uiPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditS.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditS.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(303, 233);
			this.panel1.TabIndex = 3;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.label3);
			this.uiPanel1.Controls.Add(this.label7);
			this.uiPanel1.Controls.Add(this.checkEdit2);
			this.uiPanel1.Controls.Add(this.uiPanel3);
			this.uiPanel1.Controls.Add(this.checkEdit1);
			this.uiPanel1.Controls.Add(this.uiPanel2);
			this.uiPanel1.Controls.Add(this.spinEditSrc);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Controls.Add(this.label5);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 1;
			this.uiPanel1.Location = new System.Drawing.Point(5, 5);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(293, 223);
			this.uiPanel1.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(27, 59);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 16);
			this.label3.TabIndex = 41;
			this.label3.Tag = "1185";
			this.label3.Text = "1185";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(167, 59);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(29, 16);
			this.label7.TabIndex = 44;
			this.label7.Tag = "1191";
			this.label7.Text = "1191";
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(150, 56);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = "Use Selling Parameters";
			this.checkEdit2.Size = new System.Drawing.Size(19, 19);
			this.checkEdit2.StyleController = this.styleControllerCheckBox;
			this.checkEdit2.TabIndex = 43;
			this.checkEdit2.Tag = "1185";
			// 
			// uiPanel3
			// 
			this.uiPanel3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel3.Controls.Add(this.spinEditV);
			this.uiPanel3.Controls.Add(this.label4);
			this.uiPanel3.Controls.Add(this.label6);
			this.uiPanel3.Controls.Add(this.dateEditV);
			this.uiPanel3.Location = new System.Drawing.Point(147, 65);
			this.uiPanel3.Name = "uiPanel3";
			this.uiPanel3.Size = new System.Drawing.Size(135, 110);
			this.uiPanel3.TabIndex = 42;
			// 
			// spinEditV
			// 
			this.spinEditV.EditValue = 0;
			this.spinEditV.Location = new System.Drawing.Point(6, 79);
			this.spinEditV.Name = "spinEditV";
			this.spinEditV.Properties.AutoHeight = false;
			this.spinEditV.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditV.Size = new System.Drawing.Size(120, 21);
			this.spinEditV.StyleController = this.styleControllerInputNumber;
			this.spinEditV.TabIndex = 42;
			this.spinEditV.Tag = "1183";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 63);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 16);
			this.label4.TabIndex = 41;
			this.label4.Tag = "1193";
			this.label4.Text = "1193";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 18);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 16);
			this.label6.TabIndex = 39;
			this.label6.Tag = "1192";
			this.label6.Text = "1192";
			// 
			// dateEditV
			// 
			this.dateEditV.EditValue = new System.DateTime(2005, 6, 15, 0, 0, 0, 0);
			this.dateEditV.Location = new System.Drawing.Point(6, 34);
			this.dateEditV.Name = "dateEditV";
			this.dateEditV.Properties.AutoHeight = false;
			this.dateEditV.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditV.Size = new System.Drawing.Size(120, 21);
			this.dateEditV.StyleController = this.styleControllerInputNumber;
			this.dateEditV.TabIndex = 40;
			this.dateEditV.Tag = "1182";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(10, 56);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "Use Selling Parameters";
			this.checkEdit1.Size = new System.Drawing.Size(19, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 40;
			this.checkEdit1.Tag = "1185";
			// 
			// uiPanel2
			// 
			this.uiPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel2.Controls.Add(this.spinEditS);
			this.uiPanel2.Controls.Add(this.label2);
			this.uiPanel2.Controls.Add(this.label1);
			this.uiPanel2.Controls.Add(this.dateEditS);
			this.uiPanel2.Location = new System.Drawing.Point(7, 65);
			this.uiPanel2.Name = "uiPanel2";
			this.uiPanel2.Size = new System.Drawing.Size(135, 110);
			this.uiPanel2.TabIndex = 39;
			// 
			// spinEditS
			// 
			this.spinEditS.EditValue = 0;
			this.spinEditS.Location = new System.Drawing.Point(6, 79);
			this.spinEditS.Name = "spinEditS";
			this.spinEditS.Properties.AutoHeight = false;
			this.spinEditS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditS.Size = new System.Drawing.Size(120, 21);
			this.spinEditS.StyleController = this.styleControllerInputNumber;
			this.spinEditS.TabIndex = 42;
			this.spinEditS.Tag = "1183";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 63);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 16);
			this.label2.TabIndex = 41;
			this.label2.Tag = "1183";
			this.label2.Text = "1183";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 16);
			this.label1.TabIndex = 39;
			this.label1.Tag = "1182";
			this.label1.Text = "1182";
			// 
			// dateEditS
			// 
			this.dateEditS.EditValue = new System.DateTime(2005, 6, 15, 0, 0, 0, 0);
			this.dateEditS.Location = new System.Drawing.Point(6, 34);
			this.dateEditS.Name = "dateEditS";
			this.dateEditS.Properties.AutoHeight = false;
			this.dateEditS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditS.Size = new System.Drawing.Size(120, 21);
			this.dateEditS.StyleController = this.styleControllerInputNumber;
			this.dateEditS.TabIndex = 40;
			this.dateEditS.Tag = "1182";
			// 
			// spinEditSrc
			// 
			this.spinEditSrc.EditValue = 0;
			this.spinEditSrc.Location = new System.Drawing.Point(13, 26);
			this.spinEditSrc.Name = "spinEditSrc";
			this.spinEditSrc.Properties.AutoHeight = false;
			this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.NullText = "0";
			this.spinEditSrc.Size = new System.Drawing.Size(75, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 36;
			this.spinEditSrc.Tag = "";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButton1);
			this.UIButtonBar1.Controls.Add(this.simpleButton2);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 10;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 188);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(291, 34);
			this.UIButtonBar1.TabIndex = 30;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.simpleButton1.Location = new System.Drawing.Point(205, 6);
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
			this.simpleButton2.Location = new System.Drawing.Point(111, 6);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 22);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 42;
			this.simpleButton2.Tag = "1000";
			this.simpleButton2.Text = "1000";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 10);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 16);
			this.label5.TabIndex = 8;
			this.label5.Tag = "1181";
			this.label5.Text = "1181";
			// 
			// FormDialogReportProfitAnalyzer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(303, 233);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportProfitAnalyzer";
			this.Text = "FormDialogReportProfitAnalyzer";
			this.Load += new System.EventHandler(this.FormDialogReportProfitAnalyzer_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			this.uiPanel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEditV.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditV.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			this.uiPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEditS.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditS.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		//============================================================
		// EVENT HANDLERS
		//============================================================
		private void FormDialogReportProfitAnalyzer_Load(object sender, EventArgs e) {
			// decorate the dialog with fonts and colors
			DecorateLayout();

			// initialize spinedit controls
			SpinMaxMinValue(spinEditSrc, 0, 100, false);
			SpinMaxMinValue(spinEditS, 0, 999999999, true);
			SpinMaxMinValue(spinEditV, 0, 999999999, true);
			// The percentage starts at 100, the top of its 0–100 range.
			spinEditSrc.Value = 100;

			simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// Both buttons go to the same handler, which branches on each button's Tag.
			simpleButton2.Click += new System.EventHandler(this.simpleButton1_Click);

			// grab resource defs for the 2 lable items
			label3.Text = PTMGUIDecorator.Instance.GetResourceDef(label3.Tag.ToString()).resourceText;
			// The labels' Tags serve as resource keys for their text, and clicking a label toggles
			// the check box beside it.
			label7.Text = PTMGUIDecorator.Instance.GetResourceDef(label7.Tag.ToString()).resourceText;
			label3.Click += new EventHandler(label3_Click);
			label7.Click += new EventHandler(label7_Click);

			// now grab selling and purchase info
			PTMDBAccess dbAccess = new PTMDBAccess();
			// Rows[0] of selling and m_Purchase is read later without a count check, so the
			// property is expected to have one row in each table.
			DataTable selling = dbAccess.TableDataLoad("Selling", new PTMDBParameterSimple("PropertyId", m_EntityPKColValue), true);
			m_Purchase = dbAccess.TableDataLoad("Purchase", new PTMDBParameterSimple("PropertyId", m_EntityPKColValue), true);
			// Only the valuation with the latest DateDone is returned, because of top 1 with
			// DateDone DESC.
			string valuationSql = "\r\n\tSELECT\r\n\t\ttop 1 Valuation.*\r\n\tfrom\r\n\t\tValuation\r\n\twhere\r\n\t\tValuation.PropertyId = @PARAM_1\r\n\torder by\r\n\t\tValuation.DateDone\tDESC\r\n\t";
			DataTable valuation = dbAccess.TableDataLoadFreeSQL(valuationSql, "Valuation", new ArrayList(new string[]{m_EntityPKColValue}));
			// ensure valuation has a row
			if(valuation.Rows.Count == 0){
				// A blank row lets the Rows[0] reads below succeed; the date edit is then null and
				// the cost edit keeps its designer value of 0.
				valuation.Rows.Add(valuation.NewRow());
			}

			// dump the selling date into edit controls
			if(selling.Rows[0]["DateSold"].ToString().Length == 0){
				dateEditS.EditValue = null;
			}
			else{
				dateEditS.EditValue = selling.Rows[0]["DateSold"];
			}
			// dump the selling price into edit control
			if(selling.Rows[0]["SellingPrice"].ToString().Length != 0){
				spinEditS.EditValue = selling.Rows[0]["SellingPrice"];
			}
			// dump the valuation date into edit controls
			if(valuation.Rows[0]["DateDone"].ToString().Length == 0){
				dateEditV.EditValue = null;
			}
			else{
				dateEditV.EditValue = valuation.Rows[0]["DateDone"];
			}
			// dump the valuation info into edit control
			if(valuation.Rows[0]["Cost"].ToString().Length != 0){
				spinEditV.EditValue = valuation.Rows[0]["Cost"];
			}
			
			// link check edit crosswise
			checkEdit1.Checked = true;
			checkEdit2.Checked = false;
			// Handlers are attached only after the initial states are set, so those assignments
			// run no crosswise logic.
			checkEdit2.CheckedChanged += new System.EventHandler(this.checkEdit2_CheckedChanged);
			checkEdit1.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
		}

		public string ReportPropertyId{
			// Write-only; it must be set before the form loads, since Load queries by it.
			set{ m_EntityPKColValue = value;}
		}
		public decimal ReportPercentage{
			get{ return spinEditSrc.Value;}
		}
		public decimal ReportPrice{
			get{ 
				// The selling price is returned when checkEdit1 is checked, otherwise the
				// valuation cost.
				if(checkEdit1.Checked){return spinEditS.Value;}
				else{return spinEditV.Value;}
			}
		}
		public DateTime ReportDate{
			get{ 
				if(checkEdit1.Checked){ return dateEditS.DateTime;}
				else{ return dateEditV.DateTime;}
			}
		}
		//============================================================
		// PRIVATE METHODS
		//============================================================
		private void simpleButton1_Click(object sender, EventArgs e) {
			SimpleButton btn = sender as SimpleButton;
			// Tag "1001" cancels; Tag "1000" validates and then sets OK. A failed check returns
			// before Close, so the dialog stays open for correction.
			if(btn.Tag.ToString().Equals("1001")){
				DialogResult = DialogResult.Cancel;
			}
			if(btn.Tag.ToString().Equals("1000")){
				// check for valid dates
				if(!CheckForValidDates()) return;

				DialogResult = DialogResult.OK;
			}

			// Finally, close entity dialog
			this.Close();
		}

		private void checkEdit2_CheckedChanged(object sender, EventArgs e) {
			// Together with the handler below, this keeps the boxes opposite. For example,
			// checking checkEdit2 sets checkEdit1 to false, and that handler then sets checkEdit2
			// to true, which it already is.
			checkEdit1.Checked = !checkEdit2.Checked;
		}

		private void checkEdit1_CheckedChanged(object sender, EventArgs e) {
			checkEdit2.Checked = !checkEdit1.Checked;
		}
		private void label3_Click(object sender, EventArgs e) {
			checkEdit1.Checked = !checkEdit1.Checked;
		}

		private void label7_Click(object sender, EventArgs e) {
			checkEdit2.Checked = !checkEdit2.Checked;
		}
		private bool CheckForValidDates(){
			// without a purchase date there is nothing to compare
			object purchaseDate = m_Purchase.Rows[0]["PurchaseDate"];
			if(purchaseDate.ToString().Length == 0) return true;
			// The cast expects the PurchaseDate column to hold a DateTime once it is non-empty.
			DateTime dt1 = (DateTime)purchaseDate;
			DateTime dt2 = DateTime.Now;
			string resValue = "";

			// get comparing date
			if(checkEdit1.Checked){
				resValue = "5056";
				// Each source has its own message key, and a source with no date leaves nothing to
				// compare, so the dates count as valid.
				if(dateEditS.EditValue == null) return true;
				dt2 = dateEditS.DateTime;
			}
			else{
				resValue = "5064";
				if(dateEditV.EditValue == null) return true;
				dt2 = dateEditV.DateTime;
			}

			// compare purchase date and comapring date
			if(dt1.CompareTo(dt2) > 0){
				// compared date is before purchase date
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef(resValue).resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);		
				// For example, a purchase date of 1 March with a chosen date of 1 February gives
				// CompareTo > 0, so the message is shown and false is returned. A same-day date
				// gives 0 and passes.
				return false;
			}
			return true;
		
		}
	}
}

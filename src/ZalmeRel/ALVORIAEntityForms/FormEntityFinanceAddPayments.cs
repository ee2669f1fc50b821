/*
 * Records a run of monthly payments against one mortgage or loan, identified by
 * m_EntityFKColValue. On load it sets ranges on the amount and term editors and makes the end date
 * follow the start date plus the term. It then loads the payment row, binds the controls and
 * proposes a start date from the latest recorded payment. Saving starts from the toolbar: the
 * chosen period must fall inside the loan's start and end dates, payments already inside it are
 * deleted once the user agrees, and one new row is inserted per month.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

using AlteRix;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUI;

//This section is for all the forms in the software.
//Forms should inherit from the AlteRix.ALVORIAEntity.FormBaseEntity class.

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityFinanceAddPayments : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox2;
		private System.Windows.Forms.Label label6;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		/// <summary>
		/// Holds the number of monthly payments to create; EventHandlerDateChange turns it into the
		/// end date.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEditTerm;
		private System.ComponentModel.Container components = null;
		public FormEntityFinanceAddPayments()
		{
			InitializeComponent();
			// EntityDataLoad uses these as the table and key to load, and both saves pass the key
			// column to TableDataSave.
			this.m_EntityTableName = "MortgageAndLoanPayment";
			this.m_EntityPKColName = "MALPaymentId";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.UIGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.spinEditTerm = new DevExpress.XtraEditors.SpinEdit();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			this.UIGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditTerm.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 305);
			this.panel1.TabIndex = 2;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(384, 275);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.uiGroupBox1);
			this.UIPanel2.Controls.Add(this.UIGroupBox2);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 275);
			this.UIPanel2.TabIndex = 0;
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.label7);
			this.uiGroupBox1.Controls.Add(this.spinEdit3);
			this.uiGroupBox1.Controls.Add(this.label1);
			this.uiGroupBox1.Controls.Add(this.spinEdit1);
			this.uiGroupBox1.Location = new System.Drawing.Point(10, 10);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(242, 111);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.Tag = "1137";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(5, 65);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(271, 16);
			this.label7.TabIndex = 1;
			this.label7.Tag = "MortgageAndLoanPayment.MALPaymentRepayment";
			this.label7.Text = "MortgageAndLoanPayment.MALPaymentRepayment";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = 0;
			this.spinEdit3.Location = new System.Drawing.Point(8, 81);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.AutoHeight = false;
			this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.NullText = "0";
			this.spinEdit3.Size = new System.Drawing.Size(140, 21);
			this.spinEdit3.StyleController = this.styleControllerInputNumber;
			this.spinEdit3.TabIndex = 1;
			this.spinEdit3.Tag = "MortgageAndLoanPayment.MALPaymentRepayment";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(251, 16);
			this.label1.TabIndex = 0;
			this.label1.Tag = "MortgageAndLoanPayment.MALPaymentInterest";
			this.label1.Text = "MortgageAndLoanPayment.MALPaymentInterest";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = 0;
			this.spinEdit1.Location = new System.Drawing.Point(8, 36);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.NullText = "0";
			this.spinEdit1.Size = new System.Drawing.Size(140, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 0;
			this.spinEdit1.Tag = "MortgageAndLoanPayment.MALPaymentInterest";
			// 
			// UIGroupBox2
			// 
			this.UIGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox2.Controls.Add(this.label2);
			this.UIGroupBox2.Controls.Add(this.dateEdit2);
			this.UIGroupBox2.Controls.Add(this.label4);
			this.UIGroupBox2.Controls.Add(this.dateEdit1);
			this.UIGroupBox2.Controls.Add(this.label6);
			this.UIGroupBox2.Controls.Add(this.spinEditTerm);
			this.UIGroupBox2.Location = new System.Drawing.Point(10, 126);
			this.UIGroupBox2.Name = "UIGroupBox2";
			this.UIGroupBox2.Size = new System.Drawing.Size(242, 111);
			this.UIGroupBox2.TabIndex = 1;
			this.UIGroupBox2.Tag = "1138";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 65);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 16);
			this.label2.TabIndex = 4;
			this.label2.Tag = "1129";
			this.label2.Text = "1129";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2007, 8, 16, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(8, 81);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Size = new System.Drawing.Size(140, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 4;
			this.dateEdit2.Tag = "1129";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 16);
			this.label4.TabIndex = 2;
			this.label4.Tag = "1128";
			this.label4.Text = "1128";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2007, 8, 16, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(8, 36);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(140, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 2;
			this.dateEdit1.Tag = "1128";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(153, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 16);
			this.label6.TabIndex = 3;
			this.label6.Tag = "1130";
			this.label6.Text = "1130";
			// 
			// spinEditTerm
			// 
			this.spinEditTerm.EditValue = 0;
			this.spinEditTerm.Location = new System.Drawing.Point(156, 36);
			this.spinEditTerm.Name = "spinEditTerm";
			this.spinEditTerm.Properties.AutoHeight = false;
			this.spinEditTerm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditTerm.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditTerm.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditTerm.Properties.NullText = "0";
			this.spinEditTerm.Size = new System.Drawing.Size(60, 21);
			this.spinEditTerm.StyleController = this.styleControllerInputNumber;
			this.spinEditTerm.TabIndex = 3;
			this.spinEditTerm.Tag = "1130";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4034";
			// 
			// FormEntityFinanceAddPayments
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 305);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityFinanceAddPayments";
			this.Tag = "4034";
			this.Text = "4034";
			this.Load += new System.EventHandler(this.FormEntityFinanceAddPayments_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			this.UIGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditTerm.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Form Handlers
		private void FormEntityFinanceAddPayments_Load(object sender, System.EventArgs e)
		{	
			//Init Layout
			this.DecorateLayout();
			//Create Toolbar - it should always be created where the data buttons live (ON THE DATA PANEL, THIS IS VERY IMPORT BECAUSE WE NEED TO VALIDATE ONLY THE  CONTROLS WHICH ARE ON THIS PANEL).
			this.CreateToolbar(this.UIPanel1);	
			// Interest and repayment may range from 0 to 999999999.
			SpinMaxMinValue(this.spinEdit1, 0, 999999999, true);
			SpinMaxMinValue(this.spinEdit3, 0, 999999999, true);
			// The term is kept between 1 and 1000 months, so the end date always lies after the
			// start date.
			SpinMaxMinValue(this.spinEditTerm, 1, 1000, false);
            // The end date is read-only because it is always derived from the start date and the
            // term.
            SetControlAsReadOnly(this.dateEdit2, true, false);
			//Entity Data Load
			this.dateEdit1.EditValueChanged+=new EventHandler(EventHandlerDateChange);
			this.spinEditTerm.EditValueChanged+=new EventHandler(EventHandlerDateChange);
			this.EntityDataLoad();
		}
		#endregion
		
		#region Data
		private void EntityDataLoad()
		{				
			PTMDBAccess uiDBAccess = new PTMDBAccess();
			DataTable dtEntityData = uiDBAccess.TableDataLoad(this.m_EntityTableName, new PTMDBParameterSimple(this.m_EntityPKColName, this.m_EntityPKColValue),true);								
			//be sure this be last, since by setting this, data model section of the form will be operational and will be able to save data
			this.m_EntityData = new DataSet();
			this.m_EntityData.Tables.Add(dtEntityData);	
				
			//Bind Controls to data
			BindControlsToData();	
			// The proposed start date is set after binding, so it is the last value written to
			// dateEdit1 during load.
			InitPeriodStartDate();		
		}
		
		/// <summary>
		/// All the saving happens inside ValidateEnteredData; true means the new payments were
		/// committed.
		/// </summary>
		private bool EntityDataSave()
		{		
			
			return this.ValidateEnteredData();										
		}
		#endregion
	
		#region Validate
		/// <summary>
		/// Checks the period against the parent loan, clears payments that overlap it, then inserts
		/// one row per month; any failed check returns false with nothing written.
		/// </summary>
		private bool ValidateEnteredData()
		{			
			bool isSaveSucceded = false;
			
			PTMDBAccess uiDBAccess = new PTMDBAccess();
			// Reads Rows[0] without a row count check, so a missing loan row throws; the toolbar
			// handler catches it and shows the message.
			DataTable dt = uiDBAccess.TableDataLoad("MortgageAndLoan", new PTMDBParameterSimple("MortgageId", m_EntityFKColValue), true);
			// A DBNull date gives an empty string, so a loan with no start or end date blocks the
			// save.
			if (dt.Rows[0]["StartDate"].ToString().Length == 0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5039").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);					
				return isSaveSucceded;
			}
			
			if (dt.Rows[0]["EndDate"].ToString().Length == 0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5040").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);					
				return isSaveSucceded;
			}

			DateTime dtStartDate = (DateTime)dt.Rows[0]["StartDate"];
			DateTime dtEndDate = (DateTime)dt.Rows[0]["EndDate"];
			// Times are cut to midnight so the checks compare whole days; a start at 10:30 on the
			// loan's first day counts as equal to it, not earlier.
			this.dateEdit1.DateTime = new DateTime(this.dateEdit1.DateTime.Year, this.dateEdit1.DateTime.Month, this.dateEdit1.DateTime.Day, 0, 0, 0);
			this.dateEdit2.DateTime = new DateTime(this.dateEdit2.DateTime.Year, this.dateEdit2.DateTime.Month, this.dateEdit2.DateTime.Day, 0, 0, 0);
			dtStartDate = new DateTime(dtStartDate.Year,dtStartDate.Month,dtStartDate.Day,0,0,0);
			dtEndDate = new DateTime(dtEndDate.Year,dtEndDate.Month,dtEndDate.Day,0,0,0);
			// The period may not begin before the loan starts or end after it finishes.
			if(this.dateEdit1.DateTime.CompareTo(dtStartDate)<0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5041").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);					
				return isSaveSucceded;
			}
			if(this.dateEdit2.DateTime.CompareTo(dtEndDate)>0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5042").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);					
				return isSaveSucceded;
			}
			//To prevent payment duplication
			DataTable dtMortgagePayment = uiDBAccess.TableDataLoadFreeSQL(
				"\r\n\tselect\r\n\t*\r\n\tfrom\r\n\t\tMortgageAndLoanPayment\r\n\twhere\r\n\t\tMALPaymentMortgageId = @PARAM_1\r\n\tand MALPaymentDate\t\t>= @PARAM_2\r\n\tand MALPaymentDate\t\t<= @PARAM_3\r\n\t",
				this.m_EntityTableName,
				new ArrayList(new object[]{this.m_EntityFKColValue, this.dateEdit1.DateTime, this.dateEdit2.DateTime}));				
			
			// If the user answers No, the method returns before anything is deleted or written.
			if (dtMortgagePayment.Rows.Count > 0)
			{
				if(MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5043").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return isSaveSucceded;
				}
			}

			bool areDetailsDeleting = false;					
			// Each row is only marked deleted here; the TableDataSave call below removes them from
			// the database.
			for(int i = 0; i < dtMortgagePayment.Rows.Count; i++)
			{
				dtMortgagePayment.Rows[i].Delete();			
				areDetailsDeleting = true;
			}
				
			// The delete runs in its own transaction; if it fails, saving stops and no new
			// payments are written.
			if(areDetailsDeleting)
			{
				try
				{
					uiDBAccess.TransactionStart();							
					uiDBAccess.TableDataSave(dtMortgagePayment, this.m_EntityPKColName, this);
					uiDBAccess.TransactionCommit();
					isSaveSucceded = true;
				}
				catch(Exception ex)
				{
					PTMCSession.LogEventToFile(ex, dt);				
					uiDBAccess.TransactionRollBack();
					MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK, MessageBoxIcon.Error);							
					return isSaveSucceded;
				}
			}
			
			// New rows go into a fresh empty table with the payment table's columns, apart from
			// the deleted rows above.
			dtMortgagePayment = uiDBAccess.TableDataLoadEmpty("MortgageAndLoanPayment");			
			dtMortgagePayment.Rows.Clear();
			dtStartDate = this.dateEdit1.DateTime;
			dtEndDate = this.dateEdit2.DateTime;
			// The do-while loop always writes at least one row. Example: start on the 15th of
			// January with a term of 3 gives an end on the 15th of April. Rows are made for
			// January, February and March. April's date is not earlier than the end date, so the
			// loop stops at three rows, matching the term.
			do
			{
				DataRow newDataRow = dtMortgagePayment.NewRow();			
				newDataRow["MALPaymentInterest"] = this.spinEdit1.EditValue;
				newDataRow["MALPaymentRepayment"] = this.spinEdit3.EditValue ;
				newDataRow["MALPaymentMortgageId"] = this.m_EntityFKColValue;
				newDataRow["MALPaymentDate"] = dtStartDate;
				// The total is the sum of the two spin values, while the separate columns take the
				// raw EditValue.
				newDataRow["MALPaymentTotal"] = this.spinEdit3.Value + this.spinEdit1.Value;
				dtMortgagePayment.Rows.Add(newDataRow);
				dtStartDate = dtStartDate.AddMonths(1);
			}
			while(dtStartDate.CompareTo(dtEndDate)<0);

			try
			{
				uiDBAccess.TransactionStart();							
				uiDBAccess.TableDataSave(dtMortgagePayment, this.m_EntityPKColName, this);
				uiDBAccess.TransactionCommit();
				isSaveSucceded = true;
			}
			catch(Exception ex)
			{
				PTMCSession.LogEventToFile(ex, dt);				
				uiDBAccess.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK, MessageBoxIcon.Error);							
			}
			return isSaveSucceded;
		}
		#endregion
		
		#region Toolbar Events Handlers
		/// <summary>
		/// Dispatches toolbar clicks by the item's Tag. 1014 closes the form, 1011 and 1012 both
		/// save, and 1160 opens help. Items without a tag are ignored.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{			
			if(e.Item.Tag == null)
			{
				return;
			}
			
			try
			{			
				this.Cursor = Cursors.WaitCursor;
				// Validate pushes the focused editor's pending value into the control before any
				// values are read.
				this.Validate();
				bool shouldValidate = false;				

				//THIS IS IMPORTANT, THE EVENTS ARE TRAPED BASED ON THE CODE INSERTED IN THE TAG PROPERTY OF THE TOOLBAR ITEM IN THE EDITOR,
				//IF THE CODE DOES NOT EXIST AN EXCEPTION IS THROWN, SO MAKE SURE THAT THE LAYOUT CODE (TAG FIELD) MATCHES WITH WHAT'S ACCEPTED HERE.
				switch(e.Item.Tag.ToString())
				{							
					case "1014":							
						this.Close();		
						break;		
					case "1011":							
						shouldValidate = true;						
						break;
					case "1012":
						shouldValidate = true;					
						break;							
					case "1160":																
						this.HelpHandle(this.Tag.ToString());
						break;
					default:
						// An unknown tag is caught below and shown as an error, leaving the form
						// open.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if(shouldValidate)
				{	
					//Main validator
					if(!this.PerformFormLevelValidation()) 
					{	
						return;
					}				
							
					// The form closes only when the save reports success; otherwise it stays open
					// so the user can correct the input.
					if(this.EntityDataSave())
					{
						this.Close();			
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);					
			}
			finally
			{
				// The cursor is restored on every path, including the early return after failed
				// validation.
				this.Cursor = Cursors.Default;				
			}
		}
		#endregion

		#region Period Dates
		private void InitPeriodStartDate()
		{
			PTMDBAccess uiDBAccess = new PTMDBAccess();
			// New payments continue one month after the latest recorded payment date; with none
			// yet, from the loan's start date, and with no start date, from today.
			object obj = uiDBAccess.TableLoadMaxValue("MortgageAndLoanPayment", "MALPaymentDate", new PTMDBParameterSimple("MALPaymentMortgageId", m_EntityFKColValue));
			// Any failure here, such as a missing loan row or a value that is not a DateTime, is
			// swallowed and leaves the designer's default date.
			try
			{
				if(obj == null || obj.ToString().Length == 0)
				{
					DataTable dtLastPayment = uiDBAccess.TableDataLoad("MortgageAndLoan", new PTMDBParameterSimple("MortgageId", m_EntityFKColValue), true);
					if (dtLastPayment.Rows[0]["StartDate"].ToString().Length == 0)
					{
						this.dateEdit1.EditValue = DateTime.Now;
					}
					else
					{
						this.dateEdit1.EditValue = dtLastPayment.Rows[0]["StartDate"];
					}
				}
				else
				{
					// AddMonths clamps to the month's end, so a last payment on the 31st of March
					// proposes the 30th of April.
					this.dateEdit1.EditValue = ((DateTime)obj).AddMonths(1);
				}
			}
			catch
			{}
		}

		private void EventHandlerDateChange(object sender, EventArgs e)
		{
			// The term is cast to int, and AddMonths clamps the day the same way; a start on the
			// 31st with a term of 1 ends on the last day of a shorter following month.
			this.dateEdit2.DateTime = this.dateEdit1.DateTime.AddMonths((int)this.spinEditTerm.Value);
		}
		#endregion
	}
}

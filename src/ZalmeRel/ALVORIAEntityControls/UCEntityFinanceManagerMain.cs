/*
 * Edits one MortgageAndLoan record, keyed by MortgageId, together with its MortgageAndLoanPayment
 * repayment rows, which are shown in the grid. EntityDataLoad calls EntityDataLoadInner to bind
 * the parent row and fill the grid. It then calls DoCloseExpiredOrPaidMortgages, which may prompt
 * the user to close an expired or fully repaid mortgage and, if so, triggers a second load.
 * EntityDataSave writes the parent row first and then the grid's detail rows in one transaction,
 * asking for a property first when no property key is set. The years and months spins and the
 * end-date editor are kept in step by handlers that share the m_bLoaded and m_bUpdatedBySpin
 * flags. DoReloadGrid lets a listener refresh after a close.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using AlteRix.PTMUI;

using AlteRix.ALVORIAEntity;

using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;

using ZalmeRel.ALVORIAEntityForms;

using ZalmeRel.PTMReports.ReportClasses;
using ZalmeRel.ALVORIAReports.ReportForms;


namespace ZalmeRel.ALVORIAEntityControls
{
	public  class UCEntityFinanceManagerMain : AlteRix.ALVORIAEntity.UCEntityBase
	{
		#region Data members ...
		/// <summary>
		/// False while EntityDataLoad runs. The spin and end-date handlers return at once until it
		/// becomes true, so values pushed into the editors by binding during a load do not rewrite
		/// EndDate or Term.
		/// </summary>
		private			bool							m_bLoaded						= false;
		private			System.Windows.Forms.Panel		panel3;
		private			System.Windows.Forms.Panel		panel2;
		private			AlteRix.PTMUI.UIGroupBox	uiGroupBox3;
		private			System.Windows.Forms.Panel		panel1;
		private			AlteRix.PTMUI.UIGroupBox	uiGroupBox1;
		private			System.Windows.Forms.Label label1;
		private			DevExpress.XtraEditors.TextEdit textEdit1;
		private			AlteRix.PTMUI.UILookUpSelector uiLookUpSelector4;
		private			System.Windows.Forms.Label label9;
		private			AlteRix.PTMUI.UILookUpSelector uiLookUpSelector3;
		private			System.Windows.Forms.Label label7;
		private			AlteRix.PTMUI.UILookUpSelector uiLookUpSelector2;
		private			System.Windows.Forms.Label label5;
		private			System.Windows.Forms.Label label8;
		private			DevExpress.XtraEditors.SpinEdit spinEdit2;
		private			System.Windows.Forms.Label label6;
		private			DevExpress.XtraEditors.DateEdit dateEdit3;
		private			AlteRix.PTMUI.UILookUpSelectorEx uiLookUpSelector1;
		private			System.Windows.Forms.Label label2;
		private			System.Windows.Forms.Label label3;
		private			DevExpress.XtraEditors.DateEdit dateEdit2;
		private			System.Windows.Forms.Label label4;
		private			DevExpress.XtraEditors.SpinEdit spinEdit1;
		private			DevExpress.XtraEditors.SimpleButton simpleButton1;
		private			System.Windows.Forms.Label label10;
		private			DevExpress.XtraEditors.SpinEdit spinEdit3;
		private			System.Windows.Forms.Label label13;
		private			DevExpress.XtraEditors.MemoEdit memoEdit2;
		private			DevExpress.XtraEditors.CheckEdit checkEdit2;
		private			System.Windows.Forms.Label label14;
		private			System.Windows.Forms.Panel		panel6;
		private			System.Windows.Forms.Label label11;
		private			DevExpress.XtraEditors.SpinEdit spinEdit4;
		private			DevExpress.XtraEditors.SimpleButton simpleButton5;
		private			System.Windows.Forms.Panel panel5;
		private			System.Windows.Forms.Panel panel4;
		private			DevExpress.XtraEditors.SimpleButton simpleButtonMorgageSummary;
		private			DevExpress.XtraEditors.SimpleButton simpleButtonMLAR;
		private			DevExpress.XtraEditors.SimpleButton simpleButton4;
		private			DevExpress.XtraEditors.SimpleButton simpleButton3;
		private			DevExpress.XtraEditors.SimpleButton simpleButton2;
		private			DevExpress.XtraGrid.GridControl gridControl1;
		private			DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private			System.Windows.Forms.Label label15;
		private			DevExpress.XtraEditors.SpinEdit spinEdit6;
		private			DevExpress.XtraEditors.SpinEdit spinEdit7;
		private			System.Windows.Forms.Label label16;
		private			DevExpress.XtraEditors.SpinEdit spinEdit8;
		private			System.Windows.Forms.Label label17;
		/// <summary>
		/// Holds the loaded row's EndDate when it is not null. Otherwise it keeps the time at which
		/// the control was constructed.
		/// </summary>
		private			DateTime						m_date							= DateTime.Now;
		/// <summary>
		/// Set while a spin handler writes dateEdit3 and the data row. During that time
		/// dateEdit3_EditValueChanged and the other spin handler return early instead of
		/// recomputing the years and months from the new end date.
		/// </summary>
		private			bool							m_bUpdatedBySpin				= false;
		private			System.Windows.Forms.Label label12;
		private			System.Windows.Forms.Label label18Info;
		private			System.ComponentModel.Container	components;

		/// <summary>
		/// Raised after a mortgage is closed, or after the close prompts have run. It is invoked
		/// only when it has subscribers.
		/// </summary>
		public event	EventHandler					DoReloadGrid;
		#endregion

		#region constructors ...
		/// <summary>
		/// The table name and key column set here are used by every DataTable lookup and database
		/// call in this class that goes through m_EntityTableName and m_EntityPKColName.
		/// </summary>
		public UCEntityFinanceManagerMain ()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			//init
			m_EntityPKColName		= "MortgageId";
			m_EntityTableName		= "MortgageAndLoan";
		}
		#endregion

		#region Event handlers ...
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base class
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.simpleButtonMorgageSummary = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonMLAR = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.panel6 = new System.Windows.Forms.Panel();
			this.label18Info = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.spinEdit4 = new DevExpress.XtraEditors.SpinEdit();
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.spinEdit8 = new DevExpress.XtraEditors.SpinEdit();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.spinEdit7 = new DevExpress.XtraEditors.SpinEdit();
			this.label15 = new System.Windows.Forms.Label();
			this.spinEdit6 = new DevExpress.XtraEditors.SpinEdit();
			this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
			this.label14 = new System.Windows.Forms.Label();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
			this.label13 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.label1 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.uiLookUpSelector4 = new AlteRix.PTMUI.UILookUpSelector();
			this.label9 = new System.Windows.Forms.Label();
			this.uiLookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
			this.label7 = new System.Windows.Forms.Label();
			this.uiLookUpSelector2 = new AlteRix.PTMUI.UILookUpSelector();
			this.label5 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.spinEdit2 = new DevExpress.XtraEditors.SpinEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.dateEdit3 = new DevExpress.XtraEditors.DateEdit();
			this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.uiGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel5.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit8.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit7.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
			this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.styleControllerButton.Appearance.Options.UseBackColor = true;
			this.styleControllerButton.Appearance.Options.UseBorderColor = true;
			this.styleControllerButton.Appearance.Options.UseFont = true;
			// 
			// styleControllerCheckBox
			// 
			this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
			// 
			// styleControllerInputText
			// 
			this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.Options.UseBackColor = true;
			this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputNumber
			// 
			this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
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
			// panel3
			// 
			this.panel3.Controls.Add(this.panel2);
			this.panel3.Controls.Add(this.panel1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(5, 5);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(892, 440);
			this.panel3.TabIndex = 15;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.uiGroupBox3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(334, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.panel2.Size = new System.Drawing.Size(558, 440);
			this.panel2.TabIndex = 15;
			// 
			// uiGroupBox3
			// 
			this.uiGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox3.Controls.Add(this.gridControl1);
			this.uiGroupBox3.Controls.Add(this.panel5);
			this.uiGroupBox3.Controls.Add(this.panel6);
			this.uiGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox3.Location = new System.Drawing.Point(5, 0);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.Padding = new System.Windows.Forms.Padding(8, 17, 1, 1);
			this.uiGroupBox3.Size = new System.Drawing.Size(553, 440);
			this.uiGroupBox3.TabIndex = 2;
			this.uiGroupBox3.Tag = "1163";
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(8, 17);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(369, 388);
			this.gridControl1.TabIndex = 56;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.panel4);
			this.panel5.Controls.Add(this.simpleButton4);
			this.panel5.Controls.Add(this.simpleButton3);
			this.panel5.Controls.Add(this.simpleButton2);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel5.Location = new System.Drawing.Point(377, 17);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(175, 388);
			this.panel5.TabIndex = 55;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.simpleButtonMorgageSummary);
			this.panel4.Controls.Add(this.simpleButtonMLAR);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(0, 278);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(175, 110);
			this.panel4.TabIndex = 52;
			// 
			// simpleButtonMorgageSummary
			// 
			this.simpleButtonMorgageSummary.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonMorgageSummary.Location = new System.Drawing.Point(6, 58);
			this.simpleButtonMorgageSummary.Name = "simpleButtonMorgageSummary";
			this.simpleButtonMorgageSummary.Size = new System.Drawing.Size(162, 47);
			this.simpleButtonMorgageSummary.StyleController = this.styleControllerButton;
			this.simpleButtonMorgageSummary.TabIndex = 52;
			this.simpleButtonMorgageSummary.Tag = "1437";
			this.simpleButtonMorgageSummary.Text = "1437 - Mortgage Broker Summary";
			// 
			// simpleButtonMLAR
			// 
			this.simpleButtonMLAR.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonMLAR.Location = new System.Drawing.Point(6, 3);
			this.simpleButtonMLAR.Name = "simpleButtonMLAR";
			this.simpleButtonMLAR.Size = new System.Drawing.Size(162, 47);
			this.simpleButtonMLAR.StyleController = this.styleControllerButton;
			this.simpleButtonMLAR.TabIndex = 51;
			this.simpleButtonMLAR.Tag = "1180";
			this.simpleButtonMLAR.Text = "1180_mortgage_loan_analyzer";
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton4.Location = new System.Drawing.Point(6, 0);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(162, 35);
			this.simpleButton4.StyleController = this.styleControllerButton;
			this.simpleButton4.TabIndex = 48;
			this.simpleButton4.Tag = "1127";
			this.simpleButton4.Text = "1127";
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton3.Location = new System.Drawing.Point(6, 40);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(162, 35);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 47;
			this.simpleButton3.Tag = "1456";
			this.simpleButton3.Text = "1456";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(6, 80);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(162, 29);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 46;
			this.simpleButton2.Tag = "1049";
			this.simpleButton2.Text = "1049";
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.label18Info);
			this.panel6.Controls.Add(this.label11);
			this.panel6.Controls.Add(this.spinEdit4);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel6.Location = new System.Drawing.Point(8, 405);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(544, 34);
			this.panel6.TabIndex = 53;
			// 
			// label18Info
			// 
			this.label18Info.AutoSize = true;
			this.label18Info.Location = new System.Drawing.Point(241, 7);
			this.label18Info.Name = "label18Info";
			this.label18Info.Size = new System.Drawing.Size(0, 13);
			this.label18Info.TabIndex = 51;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(-3, 7);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(105, 13);
			this.label11.TabIndex = 50;
			this.label11.Tag = "1252";
			this.label11.Text = "Outstanding Finance";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// spinEdit4
			// 
			this.spinEdit4.EditValue = new decimal(0);
			this.spinEdit4.Location = new System.Drawing.Point(109, 5);
			this.spinEdit4.Name = "spinEdit4";
			this.spinEdit4.Properties.AutoHeight = false;
			this.spinEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit4.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit4.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit4.Properties.NullText = "0";
			this.spinEdit4.Size = new System.Drawing.Size(120, 21);
			this.spinEdit4.StyleController = this.styleControllerInputNumberRO;
			this.spinEdit4.TabIndex = 49;
			this.spinEdit4.Tag = "1252";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiGroupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(334, 440);
			this.panel1.TabIndex = 5;
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.label12);
			this.uiGroupBox1.Controls.Add(this.spinEdit8);
			this.uiGroupBox1.Controls.Add(this.label17);
			this.uiGroupBox1.Controls.Add(this.label16);
			this.uiGroupBox1.Controls.Add(this.spinEdit7);
			this.uiGroupBox1.Controls.Add(this.label15);
			this.uiGroupBox1.Controls.Add(this.spinEdit6);
			this.uiGroupBox1.Controls.Add(this.simpleButton5);
			this.uiGroupBox1.Controls.Add(this.label14);
			this.uiGroupBox1.Controls.Add(this.checkEdit2);
			this.uiGroupBox1.Controls.Add(this.memoEdit2);
			this.uiGroupBox1.Controls.Add(this.label13);
			this.uiGroupBox1.Controls.Add(this.label10);
			this.uiGroupBox1.Controls.Add(this.spinEdit3);
			this.uiGroupBox1.Controls.Add(this.simpleButton1);
			this.uiGroupBox1.Controls.Add(this.label1);
			this.uiGroupBox1.Controls.Add(this.textEdit1);
			this.uiGroupBox1.Controls.Add(this.uiLookUpSelector4);
			this.uiGroupBox1.Controls.Add(this.label9);
			this.uiGroupBox1.Controls.Add(this.uiLookUpSelector3);
			this.uiGroupBox1.Controls.Add(this.label7);
			this.uiGroupBox1.Controls.Add(this.uiLookUpSelector2);
			this.uiGroupBox1.Controls.Add(this.label5);
			this.uiGroupBox1.Controls.Add(this.label8);
			this.uiGroupBox1.Controls.Add(this.spinEdit2);
			this.uiGroupBox1.Controls.Add(this.label6);
			this.uiGroupBox1.Controls.Add(this.dateEdit3);
			this.uiGroupBox1.Controls.Add(this.uiLookUpSelector1);
			this.uiGroupBox1.Controls.Add(this.label2);
			this.uiGroupBox1.Controls.Add(this.label3);
			this.uiGroupBox1.Controls.Add(this.dateEdit2);
			this.uiGroupBox1.Controls.Add(this.label4);
			this.uiGroupBox1.Controls.Add(this.spinEdit1);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(334, 440);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.Tag = "";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(272, 85);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(15, 13);
			this.label12.TabIndex = 55;
			this.label12.Text = "%";
			// 
			// spinEdit8
			// 
			this.spinEdit8.EditValue = new decimal(0);
			this.spinEdit8.Location = new System.Drawing.Point(208, 36);
			this.spinEdit8.Name = "spinEdit8";
			this.spinEdit8.Properties.AutoHeight = false;
			this.spinEdit8.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit8.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit8.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit8.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit8.Properties.NullText = "0";
			this.spinEdit8.Size = new System.Drawing.Size(120, 21);
			this.spinEdit8.StyleController = this.styleControllerInputNumber;
			this.spinEdit8.TabIndex = 1;
			this.spinEdit8.Tag = "MortgageAndLoan.Deposit";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(205, 19);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(134, 13);
			this.label17.TabIndex = 1;
			this.label17.Tag = "MortgageAndLoan.Deposit";
			this.label17.Text = "MortgageAndLoan.Deposit";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(203, 109);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(117, 13);
			this.label16.TabIndex = 5;
			this.label16.Tag = "MortgageAndLoan.MALEquityRelease";
			this.label16.Text = "Equity Release Amount";
			// 
			// spinEdit7
			// 
			this.spinEdit7.EditValue = new decimal(0);
			this.spinEdit7.Location = new System.Drawing.Point(206, 126);
			this.spinEdit7.Name = "spinEdit7";
			this.spinEdit7.Properties.AutoHeight = false;
			this.spinEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit7.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit7.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit7.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit7.Properties.NullText = "0";
			this.spinEdit7.Size = new System.Drawing.Size(120, 21);
			this.spinEdit7.StyleController = this.styleControllerInputNumber;
			this.spinEdit7.TabIndex = 5;
			this.spinEdit7.Tag = "MortgageAndLoan.MALEquityRelease";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(76, 154);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(45, 13);
			this.label15.TabIndex = 7;
			this.label15.Tag = "";
			this.label15.Text = "Months:";
			// 
			// spinEdit6
			// 
			this.spinEdit6.EditValue = new decimal(0);
			this.spinEdit6.Location = new System.Drawing.Point(71, 171);
			this.spinEdit6.Name = "spinEdit6";
			this.spinEdit6.Properties.AutoHeight = false;
			this.spinEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit6.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit6.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit6.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit6.Properties.NullText = "0";
			this.spinEdit6.Size = new System.Drawing.Size(57, 21);
			this.spinEdit6.StyleController = this.styleControllerInputNumber;
			this.spinEdit6.TabIndex = 7;
			this.spinEdit6.Tag = "";
			// 
			// simpleButton5
			// 
			this.simpleButton5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton5.Location = new System.Drawing.Point(8, 380);
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size(190, 36);
			this.simpleButton5.StyleController = this.styleControllerButton;
			this.simpleButton5.TabIndex = 15;
			this.simpleButton5.Tag = "1457";
			this.simpleButton5.Text = "1457";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label14.Location = new System.Drawing.Point(203, 391);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(130, 13);
			this.label14.TabIndex = 54;
			this.label14.Text = "Mortgage is Closed";
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(5, 286);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = "MortgageAndLoan.OffsetInterestAgainstRentalIncome";
			this.checkEdit2.Size = new System.Drawing.Size(249, 19);
			this.checkEdit2.StyleController = this.styleControllerCheckBox;
			this.checkEdit2.TabIndex = 13;
			this.checkEdit2.Tag = "MortgageAndLoan.OffsetInterestAgainstRentalIncome";
			// 
			// memoEdit2
			// 
			this.memoEdit2.EditValue = "MortgageAndLoan.Notes";
			this.memoEdit2.Location = new System.Drawing.Point(8, 326);
			this.memoEdit2.Name = "memoEdit2";
			this.memoEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.memoEdit2.Size = new System.Drawing.Size(190, 48);
			this.memoEdit2.StyleController = this.styleControllerInputText;
			this.memoEdit2.TabIndex = 14;
			this.memoEdit2.Tag = "MortgageAndLoan.Notes";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(5, 309);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(126, 13);
			this.label13.TabIndex = 14;
			this.label13.Tag = "MortgageAndLoan.Notes";
			this.label13.Text = "MortgageAndLoan.Notes";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(205, 64);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(190, 13);
			this.label10.TabIndex = 2;
			this.label10.Tag = "MortgageAndLoan.CurrentInterestRate";
			this.label10.Text = "MortgageAndLoan.CurrentInterestRate";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = new decimal(0);
			this.spinEdit3.Location = new System.Drawing.Point(208, 81);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.AutoHeight = false;
			this.spinEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.NullText = "0";
			this.spinEdit3.Size = new System.Drawing.Size(63, 21);
			this.spinEdit3.StyleController = this.styleControllerInputNumber;
			this.spinEdit3.TabIndex = 2;
			this.spinEdit3.Tag = "MortgageAndLoan.CurrentInterestRate";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(153, 13);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(45, 18);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 6;
			this.simpleButton1.Tag = "1126";
			this.simpleButton1.Text = "1126";
			this.simpleButton1.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 244);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(148, 13);
			this.label1.TabIndex = 12;
			this.label1.Tag = "MortgageAndLoan.Reference";
			this.label1.Text = "MortgageAndLoan.Reference";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "MortgageAndLoan.Reference";
			this.textEdit1.Location = new System.Drawing.Point(8, 261);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit1.Size = new System.Drawing.Size(120, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 12;
			this.textEdit1.Tag = "MortgageAndLoan.Reference";
			// 
			// uiLookUpSelector4
			// 
			this.uiLookUpSelector4.EditValue = null;
			this.uiLookUpSelector4.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector4.Location = new System.Drawing.Point(206, 216);
			this.uiLookUpSelector4.Name = "uiLookUpSelector4";
			this.uiLookUpSelector4.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelector4.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector4.TabIndex = 10;
			this.uiLookUpSelector4.Tag = "MortgageAndLoan.TypeMLPaymentId";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(203, 199);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 13);
			this.label9.TabIndex = 10;
			this.label9.Tag = "MortgageAndLoan.TypeMLPaymentId";
			this.label9.Text = "TypeMLPaymentId";
			// 
			// uiLookUpSelector3
			// 
			this.uiLookUpSelector3.EditValue = null;
			this.uiLookUpSelector3.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector3.Location = new System.Drawing.Point(206, 261);
			this.uiLookUpSelector3.Name = "uiLookUpSelector3";
			this.uiLookUpSelector3.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelector3.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector3.TabIndex = 11;
			this.uiLookUpSelector3.Tag = "MortgageAndLoan.TypeMLMortId";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(203, 244);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(76, 13);
			this.label7.TabIndex = 11;
			this.label7.Tag = "MortgageAndLoan.TypeMLMortId";
			this.label7.Text = "TypeMLMortId";
			// 
			// uiLookUpSelector2
			// 
			this.uiLookUpSelector2.EditValue = null;
			this.uiLookUpSelector2.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector2.Location = new System.Drawing.Point(206, 171);
			this.uiLookUpSelector2.Name = "uiLookUpSelector2";
			this.uiLookUpSelector2.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelector2.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector2.TabIndex = 9;
			this.uiLookUpSelector2.Tag = "MortgageAndLoan.TypeMLLendId";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(203, 154);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(170, 13);
			this.label5.TabIndex = 9;
			this.label5.Tag = "MortgageAndLoan.TypeMLLendId";
			this.label5.Text = "MortgageAndLoan.TypeMLLendId";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(5, 64);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(134, 13);
			this.label8.TabIndex = 1;
			this.label8.Tag = "MortgageAndLoan.Amount";
			this.label8.Text = "MortgageAndLoan.Amount";
			// 
			// spinEdit2
			// 
			this.spinEdit2.EditValue = new decimal(0);
			this.spinEdit2.Location = new System.Drawing.Point(8, 81);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.AutoHeight = false;
			this.spinEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit2.Properties.NullText = "0";
			this.spinEdit2.Size = new System.Drawing.Size(120, 21);
			this.spinEdit2.StyleController = this.styleControllerInputNumber;
			this.spinEdit2.TabIndex = 1;
			this.spinEdit2.Tag = "MortgageAndLoan.Amount";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 199);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(140, 13);
			this.label6.TabIndex = 8;
			this.label6.Tag = "MortgageAndLoan.EndDate";
			this.label6.Text = "MortgageAndLoan.EndDate";
			// 
			// dateEdit3
			// 
			this.dateEdit3.EditValue = new System.DateTime(2005, 6, 12, 0, 0, 0, 0);
			this.dateEdit3.Location = new System.Drawing.Point(8, 216);
			this.dateEdit3.Name = "dateEdit3";
			this.dateEdit3.Properties.AutoHeight = false;
			this.dateEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.dateEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit3.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEdit3.Size = new System.Drawing.Size(120, 21);
			this.dateEdit3.StyleController = this.styleControllerInputText;
			this.dateEdit3.TabIndex = 8;
			this.dateEdit3.Tag = "MortgageAndLoan.EndDate";
			// 
			// uiLookUpSelector1
			// 
			this.uiLookUpSelector1.EditValue = null;
			this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector1.Location = new System.Drawing.Point(8, 36);
			this.uiLookUpSelector1.Name = "uiLookUpSelector1";
			this.uiLookUpSelector1.Size = new System.Drawing.Size(190, 21);
			this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector1.TabIndex = 0;
			this.uiLookUpSelector1.Tag = "MortgageAndLoan.ContactId";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 13);
			this.label2.TabIndex = 0;
			this.label2.Tag = "MortgageAndLoan.ContactId";
			this.label2.Text = "MortgageAndLoan.ContactId";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 109);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(143, 13);
			this.label3.TabIndex = 4;
			this.label3.Tag = "MortgageAndLoan.StartDate";
			this.label3.Text = "MortgageAndLoan.StartDate";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2005, 6, 12, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(8, 126);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEdit2.Size = new System.Drawing.Size(120, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 4;
			this.dateEdit2.Tag = "MortgageAndLoan.StartDate";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 154);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 13);
			this.label4.TabIndex = 6;
			this.label4.Tag = "MortgageAndLoan.Term";
			this.label4.Text = "years:";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new decimal(0);
			this.spinEdit1.Location = new System.Drawing.Point(8, 171);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.NullText = "0";
			this.spinEdit1.Size = new System.Drawing.Size(57, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 6;
			this.spinEdit1.Tag = "MortgageAndLoan.Term";
			// 
			// UCEntityFinanceManagerMain
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.panel3);
			this.Name = "UCEntityFinanceManagerMain";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(902, 450);
			this.Load += new System.EventHandler(this.UCEntityFinanceManagerMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.uiGroupBox3.ResumeLayout(false);
			this.uiGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel5.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit8.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit7.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wires the handlers that are not set up in the designer and sets the spin ranges. The
		/// years and months handlers are attached last.
		/// </summary>
		private void UCEntityFinanceManagerMain_Load(
			object sender, 
			EventArgs e)
		{
			// register local events
			this.uiLookUpSelector2.LookUpEditControl.EditValueChanged += new System.EventHandler(this.LookUpEditControl_EditValueChanged);
			// The interest rate spin starts at 1, the years spin is limited to 0..100, and the
			// amount spin to 0..999999999.
			SpinMaxMinValue(this.spinEdit3, 
				1, 
				999999999,
				false);
			SpinMaxMinValue(this.spinEdit1, 
				0, 
				100,
				false);
			SpinMaxMinValue(this.spinEdit2, 
				0, 
				999999999,
				true);
			// Months run from 0 to 11, which matches setTermInYearMonth: it puts whole years in
			// spinEdit1 and only the remainder below 12 here.
			SpinMaxMinValue(this.spinEdit6, 
				0, 
				11,
				false);
			this.dateEdit3.EditValueChanged +=new EventHandler(dateEdit3_EditValueChanged);

			// The three grid buttons share one handler, which dispatches on each button's Tag.
			this.simpleButton2.Click +=new EventHandler(simpleButtonGridClick);
			this.simpleButton3.Click +=new EventHandler(simpleButtonGridClick);
			this.simpleButton4.Click +=new EventHandler(simpleButtonGridClick);
			this.simpleButton3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;

			this.simpleButton5.Click			+=new EventHandler(simpleButton5_Click);

			// Defaults the start date to now. EntityDataLoad may overwrite it later through
			// binding.
			this.dateEdit2.DateTime = DateTime.Now;
			this.dateEdit2.EditValue = DateTime.Now;

			this.spinEdit4.Properties.ReadOnly = true;
			// The outstanding figure is read-only and allows negative values.
			// CalculateOutstandingFinance writes Amount minus the repayment sum, which is negative
			// when repayments exceed the amount.
			this.SpinMaxMinValue(this.spinEdit4, -999999999, 999999999, true);

			this.SpinMaxMinValue(this.spinEdit3, 1, 999999999, false);
			this.SpinMaxMinValue(this.spinEdit8, 0, 999999999, true);

			simpleButtonMorgageSummary.Click			+=new EventHandler(simpleButtonMorgageSummary_Click);
			simpleButtonMLAR.Click						+=new EventHandler(simpleButtonMLAR_Click);

			// Attached after the ranges and the default start date are set, and the handlers also
			// ignore changes until m_bLoaded is true.
			this.spinEdit6.EditValueChanged		+=new EventHandler(spinEdit6_EditValueChanged);
			this.spinEdit1.EditValueChanged		+=new EventHandler(spinEdit1_EditValueChanged);
		}

		#endregion

		#region "public" methods
		/// <summary>
		/// Returns true only when the parent row and any grid rows have been written and the
		/// transaction has committed. A failed validation, a cancelled property selection or any
		/// exception returns false.
		/// </summary>
		public override bool EntityDataSave()
		{
			bool					bSaved					= false;
			PTMDBAccess				l_objDBAccess			= new PTMDBAccess ();

			//set the date
			this.dateEdit2.EditValue = this.dateEdit2.DateTime;

			// save it
			this.Validate (); 
			// Validation failure returns false before anything touches the database.
			if (!(this.PerformFormLevelValidation()))
			{
				return bSaved;
			}

			// if we are here .. perform the necessary operation .. show the property selector
			if (m_EntityFKColValue.Trim().Length == 0)
			{
				// With no property key yet, the user must pick one. ShowSelector clears the key
				// first, so cancelling leaves it empty and the next check stops the save.
				ShowSelector();
			}

			// we dont have a property.. exit
			if (m_EntityFKColValue.Length == 0)
			{
				// No property was chosen, so nothing is written.
				return false;
			}

			try
			{
				// Pushes any cell still being edited into the grid's DataTable, so the detail save
				// below includes it.
				gridControl1.MainView.ValidateEditor ();
				gridControl1.MainView.CloseEditor ();
				gridControl1.MainView.UpdateCurrentRow ();

				// Parent and detail writes share this transaction, so a failure in either rolls
				// both back in the catch block.
				l_objDBAccess.TransactionStart ();
			
				// save parent
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue;
				// StartDate is copied from the editor's DateTime, the same value that was just
				// assigned to its EditValue above.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["StartDate"] = this.dateEdit2.DateTime;

				DataTable l_dtParent = l_objDBAccess.TableDataSave (m_EntityData.Tables[m_EntityTableName],
					m_EntityPKColName,
					this);
				// Takes the key from the saved table, so a new record gets its generated
				// MortgageId here. Later calls such as ShowFinanceManagerAddForm pass this key on
				// as the foreign key.
				m_EntityPKColValue = l_dtParent.Rows[0][m_EntityPKColName].ToString();

				// save details
				DataTable  l_dtbleDetails = gridControl1.DataSource as DataTable;
				// The grid has no DataTable when no repayments were ever loaded, for example on a
				// new record, and then only the parent row is saved.
				if (l_dtbleDetails != null)
				{
					l_dtbleDetails = l_objDBAccess.TableDataSave (l_dtbleDetails,
						"MALPaymentId",
						this);

					// Refills the grid from the table returned by the save, so keys assigned to
					// new payment rows show up.
					this.FillGridWithData (gridControl1, 
						l_dtbleDetails,
						false);
				}
				
				// commit
				l_objDBAccess.TransactionCommit ();
				bSaved = true;
			}
			catch (Exception e)
			{
				// The parent table is logged with the exception before the rollback, and then the
				// message is shown to the user.
				PTMCSession.LogEventToFile (e, m_EntityData.Tables[m_EntityTableName]);
				l_objDBAccess.TransactionRollBack ();
				MessageBox.Show (this,
					e.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			return bSaved;
		}

		/// <summary>
		/// Deletes the parent row by MortgageId and every payment row whose MALPaymentMortgageId
		/// matches, inside one transaction. A failure in either delete rolls back both, shows the
		/// message and returns false.
		/// </summary>
		public override bool EntityDataDelete()
		{
			bool						bDeleted				= false;
			PTMDBAccess					l_objDBAccess			= new PTMDBAccess();

			try 
			{
				l_objDBAccess.TransactionStart ();
					
				// Delete Details
				l_objDBAccess.TableDataDelete("MortgageAndLoan", 
					"MortgageId",
					new PTMDBParameterSimple("MortgageId", m_EntityPKColValue),
					this);

				l_objDBAccess.TableDataDelete("MortgageAndLoanPayment", 
					"MALPaymentId",
					new PTMDBParameterSimple("MALPaymentMortgageId", m_EntityPKColValue),
					this);

				l_objDBAccess.TransactionCommit ();
				bDeleted = true;
			}
			catch (Exception e)
			{
				l_objDBAccess.TransactionRollBack ();
				MessageBox.Show (this,
					e.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			return bDeleted;
		}


		/// <summary>
		/// Loads with m_bLoaded false, so spin and date handlers stay inert. If
		/// DoCloseExpiredOrPaidMortgages closed the mortgage, it loads again so the editors, the
		/// status label and the close button show the closed state.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			this.m_bLoaded = false;
			this.EntityDataLoadInner(primaryKeyValue);

			if (this.DoCloseExpiredOrPaidMortgages())
			{
				this.EntityDataLoadInner(primaryKeyValue);
			}

			if (primaryKeyValue.Length == 0)
			{
				// A new record starts with the offset-interest check box ticked.
				this.checkEdit2.EditValue = true;
			}

			// Set last, so only later user edits trigger the term and end-date handlers.
			this.m_bLoaded = true;
		}


		/// <summary>
		/// Binds one mortgage row and its repayments. An empty key means a new record: it gets
		/// default start and term values, and the property selector is shown before the row is
		/// loaded.
		/// </summary>
		private void EntityDataLoadInner(
			string primaryKeyValue)
		{
			m_EntityPKColValue = primaryKeyValue;
			PTMDBAccess		l_objDBAccess = new PTMDBAccess();

			if (primaryKeyValue.Length == 0)
			{
				this.dateEdit2.DateTime = DateTime.Now;
				this.dateEdit2.EditValue = DateTime.Now;
				// A new record starts with a one-year term.
				this.spinEdit1.EditValue = 1;
			}

			string l_strTmpVAL = this.m_EntityPKColValue;

			// if we dont have a value .. show a selector
			if (primaryKeyValue.Length == 0)
			{
				ShowSelector();
			}

			if (this.m_EntityPKColValue == "" && this.m_EntityFKColValue == "")
			{
				this.m_EntityPKColValue = l_strTmpVAL;
			}

			// The code reads Rows[0] right after this load, so it relies on at least one row
			// coming back, including for an empty key.
			DataTable l_dtbleParent = l_objDBAccess.TableDataLoad (m_EntityTableName, 
				new PTMDBParameterSimple (this.m_EntityPKColName, this.m_EntityPKColValue), true);

			// A new DataSet replaces the previous one on every load, and BindControlsToData then
			// binds the controls against this fresh table.
			m_EntityData = new DataSet ();
			m_EntityData.Tables.Add (l_dtbleParent);
			BindControlsToData ();

			// We will already have the data buy now ..
			this.spinEdit4.EditValue = 0;

			// A null start date in the loaded row is replaced by the current time.
			if (this.dateEdit2.EditValue == System.DBNull.Value)
			{
				this.dateEdit2.EditValue = System.DateTime.Now;
			}

			// A null Closed flag is treated as open and written back as false. Later
			// Convert.ToBoolean calls on this row, in CalculateOutstandingFinance and the grid
			// buttons, then read a real boolean.
			if (l_dtbleParent.Rows[0]["Closed"] == System.DBNull.Value)
			{
				l_dtbleParent.Rows[0]["Closed"] = false;
			}
			bool l_bIsClosed = System.Convert.ToBoolean (l_dtbleParent.Rows[0]["Closed"]);
			if (l_bIsClosed)
			{
				this.label14.Text = "Mortgage is Closed";
			}
			else
			{
				this.label14.Text = "Mortgage is Open";
			}

			// The close button is usable only while the mortgage is open.
			this.simpleButton5.Enabled = !l_bIsClosed;

			// read
			this.LoadGridRepayment ();

			// store local and prepop
			if (l_dtbleParent.Rows[0]["EndDate"] != System.DBNull.Value)
			{
				m_date = Convert.ToDateTime (l_dtbleParent.Rows[0]["EndDate"]);
			}

			// Derives the years and months spins from the bound start and end dates.
			this.setTermInYearMonth ();
		}

		/// <summary>
		/// Returns true when the mortgage ended up closed during this call, so EntityDataLoad
		/// reloads it. It returns false for an empty key, a null end date or an already closed row.
		/// </summary>
		private bool DoCloseExpiredOrPaidMortgages()
		{
			bool l_bRetVal = false;

			if (this.m_EntityPKColValue.Trim().Length == 0)
			{
				return false;
			}

			// is this mortgage expired?
			PTMDBAccess l_objDBAccess = new PTMDBAccess();
			DataTable l_dtbleEntityData = l_objDBAccess.TableDataLoad (m_EntityTableName, 
				new PTMDBParameterSimple (this.m_EntityPKColName, this.m_EntityPKColValue), true);

			// do we have enddate?
			if (l_dtbleEntityData.Rows[0]["EndDate"] == System.DBNull.Value)
			{
				return false;
			}
			DateTime l_dteCurrnetItem = System.Convert.ToDateTime (l_dtbleEntityData.Rows[0]["EndDate"]);

			// is it closed?
			if (System.Convert.ToBoolean (l_dtbleEntityData.Rows[0]["Closed"]))
			{
				return false;
			}

			// enddate < today
			bool l_bShowPrompt = false;
			// True only when the end date is strictly earlier than the current time.
			l_bShowPrompt = l_dteCurrnetItem.CompareTo (System.DateTime.Now) < 0;
			
			// if we should show .. do so
			DialogResult l_objResult;
			if (l_bShowPrompt)
			{
				l_objResult = MessageBox.Show (this,
					"Mortgage end date has passed.\r\nDo you want to close this mortgage?",
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question);
				if (l_objResult == DialogResult.Yes)
				{
					// Opens the close dialog. If it is refused because of unsaved edits, or
					// cancelled, the method stops here without checking the repayments.
					bool l_bDoneClose = this.DoCloseMortgage ();
					if (!l_bDoneClose)
					{
						return false;
					}
					l_bRetVal = true;
				}

				if (l_objResult == DialogResult.No)
				{
					MessageBox.Show (this,
						"Please extend the end date to keep this mortgage open.",
						PTMGUIDecorator.Instance.GetApplicationTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					this.dateEdit3.Focus();
				}
			}

			// reload and check whether it has been closed
			this.EntityDataIsModified = false;
			l_dtbleEntityData = l_objDBAccess.TableDataLoad (m_EntityTableName, 
				new PTMDBParameterSimple (this.m_EntityPKColName, this.m_EntityPKColValue), true);
			
			if (System.Convert.ToBoolean (l_dtbleEntityData.Rows[0]["Closed"]))
			{
				// The dialog reported a close, so the closing fields are stamped in the database.
				this.DoUpdateEndDates ();
				if (this.DoReloadGrid != null)
				{
					DoReloadGrid (this, EventArgs.Empty);
				}

				return true;
			}

			// if still here .. check whether it is completely paid
			string l_strSQL = @"
				select 
					amount - 
					(
						select 
							sum(MALPaymentRepayment) 
						from  
							MortgageAndLoanPayment
						where
							MALPaymentMortgageId = '{0}'
					) as remaining_sum
				from
					MortgageAndLoan
				where 
					MortgageAndLoan.MortgageId = '{0}'; ";
			// Single quotes in the key are doubled before it is placed into both {0} positions of
			// the query.
			l_strSQL = String.Format (l_strSQL, this.m_EntityPKColValue.Replace ("'", "''"));
			l_dtbleEntityData = l_objDBAccess.TableDataLoadFreeSQL (l_strSQL, "a", null);

			// With no payment rows the SUM is null, and so is amount minus it, so a mortgage
			// without repayments is never offered the paid-off prompt.
			if (l_dtbleEntityData.Rows[0]["remaining_sum"] == System.DBNull.Value)
			{
				return false;
			}

			// For example, an amount of 100000 with repayments summing to 100000 gives 0, so the
			// prompt below appears. Repayments summing to 99000 give 1000 and skip it.
			decimal l_dblRemainingSum = System.Convert.ToDecimal (l_dtbleEntityData.Rows[0]["remaining_sum"]);

			if (l_dblRemainingSum > 0)
			{
				// Still owed. The result is the one decided by the expiry prompt.
				return l_bRetVal;
			}

			//prompt one more time
			l_objResult = MessageBox.Show (this,
				"Mortgage is completely paid.\r\nDo you want to close this mortgage?",
				PTMGUIDecorator.Instance.GetApplicationTitle, 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question);
			if (l_objResult == DialogResult.Yes)
			{
				// Unlike the expiry path, the paid-off path closes by stamping the database
				// directly, without the close dialog.
				this.DoUpdateEndDates ();
				l_bRetVal = true;

				if (this.DoReloadGrid != null)
				{
					DoReloadGrid (this, EventArgs.Empty);
				}
			}

			if (l_objResult == DialogResult.No)
			{
				MessageBox.Show (this,
					"Please extend the end date to keep this mortgage open.",
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
				this.dateEdit3.Focus();
			}

			// The listener is notified again whichever answer was given.
			this.EntityDataIsModified = false;
			if (this.DoReloadGrid != null)
			{
				DoReloadGrid (this, EventArgs.Empty);
			}

			return l_bRetVal;
		}

		/// <summary>
		/// Lets the user pick a property from the session's current portfolio and stores its
		/// PropertyId in m_EntityFKColValue. The key is cleared first, so a cancelled dialog leaves
		/// it empty for the callers' checks.
		/// </summary>
		private void ShowSelector()
		{
			m_EntityFKColValue = "";
			PTMDBAccess l_objDBAccess = new PTMDBAccess ();
			// Each property row also carries the count of tenant histories whose start and end
			// span the current time, and IsTenanted is 'Yes' when that count is not 0.
			DataTable l_dtbleData = l_objDBAccess.TableDataLoadFreeSQL (  
				@"
	select
		PropertyDetail.NumberOfPlaces,
		PropertyDetail.OwnHome,
		PropertyDetail.PortfolioId,
		PropertyDetail.PropertyId,
		PropertyDetail.PropertyImage,
		PropertyDetail.PropertyName,
		PropertyDetail.TenPercentWearAndTear,
		PropertyDetail.EarlyWarning,
		PropertyDetail.EarlyWarningWeeks,
		TypePropertyFurniture.TypePropertyFurnitureName,
		(
			select
				Description
			from
				PropertyType
			where
				PropertyTypeId = PropertyDetail.TypePropertyId
		) as Description,
		(
			select
				count(TenantHistory.TenantHistoryId)
			from
				TenantHistory
			where
				TenantHistory.PropertyId	= PropertyDetail.PropertyId
			and TenantHistory.StartDate		<= NOW
			and TenantHistory.EndDate		>= NOW
		)	as TenancyCount,
		IIF(TenancyCount = 0, 'No', 'Yes') as IsTenanted
	from
		PropertyDetail
			inner join TypePropertyFurniture
				on PropertyDetail.TypePropertyFurnitureId = TypePropertyFurniture.TypePropertyFurnitureId
	where
		PropertyDetail.PortfolioId	= @PARAM_1
	order by
		PropertyDetail.PropertyName
	",
				"PropertyDetail",
				new ArrayList (new string[] {PTMCSession.SessionInstance.Portfolio.PortfolioID}));

			FormBaseSelector l_objSelectorBase		= new FormDialogSelectorCommon ();
			l_objSelectorBase.EntitySelectorGridName = "PropertyDetail";
			l_objSelectorBase.EntitySelectorPKColumnName = "PropertyId";
			l_objSelectorBase.EntitySelectorTitleTag = "1189";
			l_objSelectorBase.EntitySelectorCommentTag = "1190";
			l_objSelectorBase.EntitySelectorGridSource = l_dtbleData;

			// On cancel, the method returns with the foreign key still empty.
			if (l_objSelectorBase.ShowDialog (PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
			{
				return;
			}

			//our real data
			m_EntityFKColValue = l_objSelectorBase.EntitySelectorSelectedPKValue;
			l_objSelectorBase.Dispose ();
			l_objSelectorBase = null;
		}


		/// <summary>
		/// Fills the grid with this mortgage's payments, newest first, and then recalculates the
		/// outstanding figure. A record without a key gets an empty grid.
		/// </summary>
		private void LoadGridRepayment()
		{
			// get a PK value ... if not return
			if (this.m_EntityPKColValue.Length == 0)
			{
				// The outstanding figure is still recalculated with no grid data.
				this.gridControl1.DataSource = null;
				this.CalculateOutstandingFinance ();
				return;
			}

			PTMDBAccess	l_objDBAccess	= new PTMDBAccess();
			DataTable  l_dtbleData		= l_objDBAccess.TableDataLoadFreeSQL (
				@"
	select
		*
	from
		MortgageAndLoanPayment
	where
		MALPaymentMortgageId = @PARAM_1
	order by
		MALPaymentDate DESC
	", 
			"MortgageAndLoanPayment",
			new ArrayList (new string[] {this.m_EntityPKColValue}));
			
			// The delete button is enabled only when there is at least one payment row.
			this.simpleButton2.Enabled = l_dtbleData.Rows.Count>0;
			// The grid is filled first because CalculateOutstandingFinance reads the grid footer
			// sum rather than querying the database.
			this.FillGridWithData(this.gridControl1, l_dtbleData, false);

			//outstanding sum
			this.CalculateOutstandingFinance ();
		}


		/// <summary>
		/// Sets up the repayment grid columns, the validation and cell-change handlers, and the
		/// footer sums, and binds the four lookups to their type tables.
		/// </summary>
		public override void DecorateLayout()
		{
			//call base
			base.DecorateLayout ();

			// decorate and bind
			this.uiGroupBox1.Text = "";

			// This call is expected to create the MALPaymentRepayment, MALPaymentInterest and
			// MALPaymentTotal columns that are indexed below.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns (this.gridControl1, 
				"MortgageAndLoanPayment", false);

			this.gridControl1.MainView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.MainView_InvalidValueException);
			this.gridControl1.MainView.ValidatingEditor +=new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.MainView_ValidatingEditor);
			(this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridView1_ValidateRow);
			(this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).CellValueChanged +=new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(UCEntityFinanceManagerMain_CellValueChanged);

			(this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).OptionsMenu.EnableFooterMenu = false;
			(this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).OptionsView.ShowFooter = true;
			DevExpress.XtraGrid.Columns.GridColumn l_objColumn;

			// CalculateOutstandingFinance reads this column's summary value, so the Sum summary
			// set here is what the outstanding figure depends on.
			l_objColumn = (this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).Columns["MALPaymentRepayment"];
			l_objColumn.SummaryItem.FieldName = "MALPaymentRepayment";
			l_objColumn.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
			// Shows the sum as currency with two decimals, for example 1234.5 as 1,234.50 with the
			// current culture's currency symbol.
			l_objColumn.SummaryItem.DisplayFormat = "{0:c2}";

			l_objColumn = (this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).Columns["MALPaymentInterest"];
			l_objColumn.SummaryItem.FieldName = "MALPaymentInterest";
			l_objColumn.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
			l_objColumn.SummaryItem.DisplayFormat = "{0:c2}";

			l_objColumn = (this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).Columns["MALPaymentTotal"];
			l_objColumn.SummaryItem.FieldName = "MALPaymentTotal";
			l_objColumn.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
			l_objColumn.SummaryItem.DisplayFormat = "{0:c2}";

			// conytact 
			this.uiLookUpSelector1.EntityCanEditEntries			= true;
			// The contact lookup allows its entries to be edited and also shows first name, last
			// name and telephone.
			this.uiLookUpSelector1.BindLookUpToDataTable ("Contact", "ContactId", "ContactId", "ContactName", null,
				new System.Collections.ArrayList (new string[] {"FName", "LName", "Tel"}));

			this.uiLookUpSelector2.EntityAlwaysSelectedData		= true;
			this.uiLookUpSelector2.BindLookUpToDataTable ("TypeMortgageAndLoanLend", "TypeMLLendId", "TypeMLLendId", "TypeMLLendName", null, null);
			this.uiLookUpSelector3.BindLookUpToDataTable ("TypeMortgageAndLoanMortgage", "TypeMLMortId", "TypeMLMortId", "TypeMLMortName", null, null);
			this.uiLookUpSelector4.BindLookUpToDataTable ("TypeMortgageAndLoanPayment", "TypeMLPaymentId", "TypeMLPaymentId", "TypeMLPaymentName", null, null);
		}

		#endregion

		#region Event handlers ...
		/// <summary>
		/// When the lender lookup's value equals the string "1", the mortgage-type and payment-type
		/// lookups are locked, their buttons disabled and their values cleared. For any other value
		/// they are unlocked and reset to the values in the loaded row, not to any unsaved choice.
		/// </summary>
		private void LookUpEditControl_EditValueChanged(
			object sender, 
			EventArgs e)
		{
			bool bIsEquityRelease = this.uiLookUpSelector2.EditValue.Equals ("1");
			base.SetControlAsReadOnly (this.uiLookUpSelector3.LookUpEditControl, bIsEquityRelease, false);
			base.SetControlAsReadOnly (this.uiLookUpSelector4.LookUpEditControl, bIsEquityRelease, false);
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit) this.uiLookUpSelector4.LookUpEditControl.Properties).Buttons[0].Enabled = !bIsEquityRelease;
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit) this.uiLookUpSelector3.LookUpEditControl.Properties).Buttons[0].Enabled = !bIsEquityRelease;
			
			if (bIsEquityRelease)
			{
				this.uiLookUpSelector3.EntityAlwaysSelectedData		= false;
				this.uiLookUpSelector4.EntityAlwaysSelectedData		= false;

				this.uiLookUpSelector3.EditValue = System.DBNull.Value;
				this.uiLookUpSelector4.EditValue = System.DBNull.Value;
			}
			else
			{
				this.uiLookUpSelector3.EntityAlwaysSelectedData		= true;
				this.uiLookUpSelector4.EntityAlwaysSelectedData		= true;

				this.uiLookUpSelector3.EditValue = this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["TypeMLMortId"];
				this.uiLookUpSelector4.EditValue = this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["TypeMLPaymentId"];
			}
		}

		/// <summary>
		/// Dispatches the three grid buttons by Tag. None of them acts on a closed mortgage, and
		/// any exception, including one for an unknown tag, is shown as an error message.
		/// </summary>
		private void simpleButtonGridClick(
			object sender, 
			EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton l_btnObj = sender as DevExpress.XtraEditors.SimpleButton;
			if (l_btnObj.Tag == null)
			{
				return;
			}

			try 
			{
				//i guess so ...
				if (System.Convert.ToBoolean (this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["Closed"]))
				{
					MessageBox.Show (this,
						"This function cannot be used as the mortgage has been closed.",
						PTMGUIDecorator.Instance.GetApplicationTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					return;
				}

				switch (l_btnObj.Tag.ToString())
				{
					// add hoc payment
					case "1456":
						this.ShowFinanceAddHocPaymentForm ();
						break;

						// manage payment
					case "1127":
						this.ShowFinanceManagerAddForm ();
						break;

						// delete
					case "1049":

						// we got to delete right
						if (!this.ConfirmDelete (PTMGUIDecorator.Instance.GetResourceDef ("MortgageAndLoanPayment").resourceText))
						{
							return;
						}

						// Commits the cell being edited, so a MALMultiDelete tick the user just
						// made is in the DataTable before the loop reads it.
						this.gridControl1.MainView.ValidateEditor ();
						this.gridControl1.MainView.CloseEditor ();
						this.gridControl1.MainView.UpdateCurrentRow ();

						// data
						DataTable l_dtbleDetails	= this.gridControl1.DataSource as DataTable;
						PTMDBAccess l_objDBAccess	= new PTMDBAccess ();
						try
						{
							l_objDBAccess.TransactionStart ();
							// Deletes each row whose MALMultiDelete flag is true, by MALPaymentId,
							// all in one transaction. Any failure rolls back every delete without
							// a message, and the grid is still reloaded.
							for (int l_pIndex=0;l_pIndex<l_dtbleDetails.Rows.Count;l_pIndex++)
							{
								bool l_bSwDelete	=   System.Convert.ToBoolean (l_dtbleDetails.Rows[l_pIndex]["MALMultiDelete"]);
								string l_strSQLKey	=   l_dtbleDetails.Rows[l_pIndex]["MALPaymentId"].ToString ();

								if (l_bSwDelete)
								{
									l_objDBAccess.PTMDBExecuteFreeSQL ("delete from MortgageAndLoanPayment where MALPaymentId='" + l_strSQLKey.Replace ("'", "''") + "'");
								}
							}
							l_objDBAccess.TransactionCommit ();
						}
						catch 
						{
							l_objDBAccess.TransactionRollBack ();
						}

						// reload ..
						this.LoadGridRepayment ();
						break;

					default:
						throw new Exception ("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (this,
					ex.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Opens the ad hoc payment form for this mortgage with a new-record key of "0", then
		/// reloads the grid whatever the dialog returned.
		/// </summary>
		private void ShowFinanceAddHocPaymentForm()
		{
			FormBaseEntity l_objEntityBase = new FormEntityMortgageAddHocPayment ();
			l_objEntityBase.EntityForeignKeyValue = this.m_EntityPKColValue;
			l_objEntityBase.EntityPrimaryKeyValue = "0";

			// show it
			l_objEntityBase.ShowDialog (PTMCSession.SessionInstance.MainForm);
			l_objEntityBase.Dispose ();
			l_objEntityBase = null;

			// reload it
			this.LoadGridRepayment ();
		}


		/// <summary>
		/// Opens the payment-schedule form. For a new record the user must first agree to save, and
		/// for both new and existing records the method saves first and returns if the save fails.
		/// This way m_EntityPKColValue holds a stored key when it is passed on as the foreign key.
		/// </summary>
		private void ShowFinanceManagerAddForm()
		{
			bool bProceed = false;
			if (m_EntityPKColValue.Length==0)
			{
				DialogResult l_objResult = MessageBox.Show (this,
					PTMGUIDecorator.Instance.GetResourceDef ("5052").resourceText,
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question);
				
				// oki .. save first
				if (l_objResult == DialogResult.Yes)
				{
					bProceed = true;
				}
				else
				{
					return;
				}
			}
			else
			{
				bProceed = true;
			}

			if (bProceed)
			{
				if (!this.EntityDataSave ())
				{
					return;
				}
			}

			// show it
			FormBaseEntity l_objEntityBase = new FormEntityFinanceAddPayments ();
			l_objEntityBase.EntityForeignKeyValue = m_EntityPKColValue;
			l_objEntityBase.EntityPrimaryKeyValue = "0";
			l_objEntityBase.ShowDialog (PTMCSession.SessionInstance.MainForm);
			l_objEntityBase.Dispose ();
			l_objEntityBase = null;

			// reload it
			this.LoadGridRepayment ();
		}



		/// <summary>
		/// Replaces the grid's default invalid-value text with resource "1151".
		/// </summary>
		private void MainView_InvalidValueException(
			object sender, 
			DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
		{
			e.ErrorText = PTMGUIDecorator.Instance.GetResourceDef ("1151").resourceText;
		}

		/// <summary>
		/// Rejects a null or DBNull cell value, so an emptied cell is not committed. The grid then
		/// raises InvalidValueException with the text set above.
		/// </summary>
		private void MainView_ValidatingEditor(
			object sender, 
			DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			if (e.Value == null || e.Value == System.DBNull.Value)
			{
				e.Valid = false;
				return;
			}

			e.Valid = true;
		}

		/// <summary>
		/// Each row validation refreshes the outstanding figure and accepts the row. Errors in the
		/// refresh are swallowed.
		/// </summary>
		private void gridView1_ValidateRow(
			object sender, 
			DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
		{
			try
			{
				this.CalculateOutstandingFinance ();
				e.Valid = true;
			}
			catch
			{
			}
		}


		/// <summary>
		/// Writes the outstanding amount into spinEdit4 and clears the info label. Any exception,
		/// such as a null Amount, is swallowed and leaves the spin value unchanged.
		/// </summary>
		private void CalculateOutstandingFinance()
		{
			try
			{
				this.label18Info.Text = "";
				bool bHasClosedMortgage = System.Convert.ToBoolean (this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["Closed"]);

				if (bHasClosedMortgage)
				{
					string strClosedType = this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["ClosedType"].ToString ();
					// A mortgage closed with this type shows 0 outstanding, plus the name of the
					// contact currently chosen in the contact lookup, and skips the sum.
					if (strClosedType.Equals ("RE_MORTGAGE_FINANCE"))
					{
						string strContactId = this.uiLookUpSelector1.EditValue.ToString ();
						PTMDBAccess l_objDBAccess = new PTMDBAccess ();
						DataTable l_dtbleNewContactInfo = l_objDBAccess.TableDataLoad ("Contact", 
							new PTMDBParameterSimple ("ContactId", strContactId), true);
						string strContactName = l_dtbleNewContactInfo.Rows[0]["ContactName"].ToString ();

						this.spinEdit4.Value = 0;
						this.label18Info.Text = "Moved to a new lender - " + strContactName;
						return;
					}
				}

				DevExpress.XtraGrid.Columns.GridColumn l_objColumn;
				l_objColumn = (this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).Columns["MALPaymentRepayment"];
				decimal l_dblRepaymentSum = System.Convert.ToDecimal (l_objColumn.SummaryItem.SummaryValue);

				// Outstanding equals Amount minus the footer repayment sum. For example, Amount
				// 150000 with repayments 1200 and 1300 gives 150000 - 2500 = 147500.
				decimal l_dblAmountGot = System.Convert.ToDecimal (this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["Amount"]);
				this.spinEdit4.Value = l_dblAmountGot - l_dblRepaymentSum;
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Recomputes the changed row's total as repayment plus interest, for example 500 + 120.50
		/// = 620.50, then refreshes the outstanding figure. If either value is null the conversion
		/// throws, the error is swallowed, and the total is left as it was.
		/// </summary>
		private void UCEntityFinanceManagerMain_CellValueChanged(
			object sender, 
			DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			try 
			{
				DataRow l_dtblRow = (this.gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(e.RowHandle);

				l_dtblRow["MALPaymentTotal"] = System.Convert.ToDecimal (l_dtblRow["MALPaymentRepayment"]) + System.Convert.ToDecimal (l_dtblRow["MALPaymentInterest"]);

				this.CalculateOutstandingFinance ();
				this.gridControl1.MainView.UpdateCurrentRow ();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs the loan analyzer report for the property that owns this mortgage, read from the
		/// stored row. It does nothing when the row is not in the database yet or when the report
		/// returns no data.
		/// </summary>
		private void simpleButtonMLAR_Click(
			object sender, 
			EventArgs e)
		{
			try
			{
				// get the property id
				PTMDBAccess l_objDBAccess = new PTMDBAccess ();
				DataTable l_dtbleMortgageData = l_objDBAccess.TableDataLoad ("MortgageAndLoan", 
					new PTMDBParameterSimple ("MortgageId", this.m_EntityPKColValue), false);
				if (l_dtbleMortgageData.Rows.Count == 0)
				{
					return;
				}

				// run the report
				PTMReportBase l_objBase = new ALVORIAReportMortgageLoanAnalyzer ();
				l_objBase.ReportParameter = l_dtbleMortgageData.Rows[0]["PropertyId"].ToString ();
				DataSet l_dtsetData = l_objBase.ProcessReport ();
				if (l_dtsetData == null)
				{
					return;
				}

				// and show it ..
				FormReport l_dlgReport	= new FormReport ();
				l_dlgReport.ReportData		= l_dtsetData;
				l_dlgReport.ReportName = PTMReportBase.REPORT_MORTGAGE_LOAN_ANALYZER;
				l_dlgReport.MdiParent = PTMCSession.SessionInstance.MainForm;
				// The report opens as a non-modal MDI child of the main form.
				l_dlgReport.Show ();
			}
			catch (Exception ex)
			{
				MessageBox.Show (this,
					ex.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds the broker summary report, whose data does not depend on the current mortgage. An
		/// empty first table shows message resource "1443" instead of the report.
		/// </summary>
		private void simpleButtonMorgageSummary_Click(
			object sender, 
			EventArgs e)
		{
			try
			{
				PTMReportEYAAndMBSData l_objBase = new PTMReportEYAAndMBSData (false);
				DataSet l_dtsetData = l_objBase.PTMReportSpreadSheet ();

				if (l_dtsetData.Tables[0].Rows.Count == 0)
				{
					MessageBox.Show (this,
						PTMGUIDecorator.Instance.GetResourceDef ("1443").resourceText, 
						PTMGUIDecorator.Instance.GetApplicationTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					return;
				}

				FormReport l_dlgReport	= new FormReport ();
				l_dlgReport.ReportData		= l_dtsetData;
				l_dlgReport.ReportName = PTMReportBase.REPORT_MORTGAGE_BROKER_SUMMARY;
				l_dlgReport.MdiParent = PTMCSession.SessionInstance.MainForm;
				l_dlgReport.Show ();
			}
			catch (Exception ex)
			{
				MessageBox.Show (this,
					ex.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Marks the mortgage closed and early-redeemed, and sets both EndDate and
		/// EarlyRedemptionDate to the database's NOW. The update goes straight to the database, not
		/// to m_EntityData, so callers reload afterwards. A null key is treated as an empty string.
		/// </summary>
		private void DoUpdateEndDates()
		{
			string l_strSQL = @"
				update MortgageAndLoan set 
					Closed					= true,
					EndDate					= NOW,
					EarlyRedemption			= true,
					EarlyRedemptionDate = NOW where MortgageId ='" + (m_EntityPKColValue ?? "").Replace ("'", "''") + "'";
			PTMDBAccess l_objDBAccess = new PTMDBAccess ();
			l_objDBAccess.PTMDBExecuteFreeSQL (l_strSQL);
		}

		/// <summary>
		/// Closes through the dialog, stamps the closing fields, reloads and notifies listeners. On
		/// reload, DoCloseExpiredOrPaidMortgages returns early because the row is now closed.
		/// Exceptions are swallowed.
		/// </summary>
		private void simpleButton5_Click(
			object sender, 
			EventArgs e)
		{
			try
			{
				if (this.DoCloseMortgage ())
				{
					// order to close mortgage ..
					this.DoUpdateEndDates ();

					// reload it
					EntityDataLoad (this.m_EntityPKColValue);
					if (this.DoReloadGrid != null)
					{
						DoReloadGrid (this, EventArgs.Empty);
					}
				}
			}
			catch 
			{
			}
		}


		/// <summary>
		/// Opens the close dialog for this mortgage and returns true for any result other than
		/// Cancel. With unsaved edits it shows resource "5007" and returns false without opening
		/// the dialog. Exceptions are shown and return false.
		/// </summary>
		private bool DoCloseMortgage()
		{
			try
			{
				if (this.EntityDataIsModified)
				{
					MessageBox.Show (this,
						PTMGUIDecorator.Instance.GetResourceDef ("5007").resourceText, 
						PTMGUIDecorator.Instance.GetApplicationTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					return false;
				}

				// close form
				FormEntityFinanceMortgageClose l_dlgForm = new FormEntityFinanceMortgageClose ();
				l_dlgForm.EntityForeignKeyValue	= this.m_EntityPKColValue;
				DialogResult l_dlgRetVal = l_dlgForm.ShowDialog (this);
				l_dlgForm.Dispose ();
				l_dlgForm = null;
				return (l_dlgRetVal == DialogResult.Cancel) ? false : true;
			}
			catch (Exception ex)
			{
				MessageBox.Show (this,
					ex.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			return false;
		}
		#endregion fires

		#region event handling
		/// <summary>
		/// Sets the end date to the row's StartDate plus the years spin plus the months spin. For
		/// example, 2 years and 5 months gives an end date 29 months after the start. AddMonths
		/// clamps the day to the target month's length.
		/// </summary>
		private void spinEdit6_EditValueChanged(object sender, System.EventArgs e)
		{
			// recalculate as the months changed
			try
			{
				if (!this.m_bLoaded)
				{
					return;
				}

				// A write started by the other spin handler is not recomputed again.
				if (this.m_bUpdatedBySpin)
				{
					return;
				}
				this.m_bUpdatedBySpin = true;
				// A null StartDate makes this conversion throw. The error is swallowed and nothing
				// changes.
				DateTime l_dteEndDate = System.Convert.ToDateTime (this.m_EntityData.Tables[m_EntityTableName].Rows[0]["StartDate"]);

				// update till end date
				l_dteEndDate = l_dteEndDate.AddYears (System.Convert.ToInt32 (this.spinEdit1.Value));
				l_dteEndDate = l_dteEndDate.AddMonths (System.Convert.ToInt32 (this.spinEdit6.Value));

				this.dateEdit3.EditValue = l_dteEndDate;
				this.m_EntityData.Tables[m_EntityTableName].Rows[0]["EndDate"] = l_dteEndDate;
			}
			catch
			{
			}
			// Reset outside the try block, so an exception cannot leave the guard set.
			this.m_bUpdatedBySpin = false;
		}

		/// <summary>
		/// Works like the months handler, but also stores the years value in Term.
		/// </summary>
		private void spinEdit1_EditValueChanged(object sender, System.EventArgs e)
		{
			// recalculate as the years changed
			try
			{
				if (!this.m_bLoaded)
				{
					return;
				}

				if (this.m_bUpdatedBySpin)
				{
					return;
				}

				this.m_bUpdatedBySpin = true;
				DateTime l_dteEndDate = System.Convert.ToDateTime (this.m_EntityData.Tables[m_EntityTableName].Rows[0]["StartDate"]);

				// update till end date
				l_dteEndDate = l_dteEndDate.AddYears (System.Convert.ToInt32 (this.spinEdit1.Value));
				l_dteEndDate = l_dteEndDate.AddMonths (System.Convert.ToInt32 (this.spinEdit6.Value));

				this.dateEdit3.EditValue = l_dteEndDate;
				this.m_EntityData.Tables[m_EntityTableName].Rows[0]["Term"] = this.spinEdit1.Value;
				this.m_EntityData.Tables[m_EntityTableName].Rows[0]["EndDate"] = l_dteEndDate;
			}
			catch
			{
			}
			this.m_bUpdatedBySpin = false;
		}

		/// <summary>
		/// When the user changes the end date, derives the years and months from it. The spin
		/// handlers are detached while their values are set, so they do not rewrite the chosen end
		/// date to the start date plus whole months.
		/// </summary>
		private void dateEdit3_EditValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (!this.m_bLoaded)
				{
					return;
				}

				if (this.dateEdit3.EditValue == null)
				{
					return;
				}

				// The change came from a spin handler, whose years and months already match.
				if (this.m_bUpdatedBySpin)
				{
					return;
				}

				// we need to do so to prevent the spins from raising ..
				this.spinEdit6.EditValueChanged		-=new EventHandler(spinEdit6_EditValueChanged);
				this.spinEdit1.EditValueChanged		-=new EventHandler(spinEdit1_EditValueChanged);
				this.setTermInYearMonth ();
				this.spinEdit6.EditValueChanged		+=new EventHandler(spinEdit6_EditValueChanged);
				this.spinEdit1.EditValueChanged		+=new EventHandler(spinEdit1_EditValueChanged);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Counts whole months from the start editor's date to the end editor's date by stepping
		/// one month at a time until the step passes the end. It then splits the count into years
		/// and months. A null end date is first set to one year from now, and an end date on or
		/// before the start gives 0 and 0.
		/// </summary>
		private void setTermInYearMonth()
		{
			if (this.dateEdit3.EditValue == System.DBNull.Value)
			{
				this.dateEdit3.EditValue = System.DateTime.Now.AddYears (1);
			}

			DateTime l_dteTmp		= System.Convert.ToDateTime (this.dateEdit3.EditValue);
			DateTime l_dteStartTmp	= System.Convert.ToDateTime (this.dateEdit2.EditValue);
			int iCounter			= 0;
			if (l_dteTmp.CompareTo (l_dteStartTmp) > 0)
			{
				DateTime l_dteTmp1		= l_dteStartTmp;
				while (true)
				{
					l_dteTmp1 = l_dteTmp1.AddMonths (1);
					// The step that lands exactly on the end date still counts as a whole month.
					// Only a step past it stops the count.
					if (l_dteTmp1.CompareTo (l_dteTmp) > 0)
					{
						break;
					}
					iCounter ++;
				}
			}

			//lets calculate the year and months
			int iYears			= System.Convert.ToInt32 (iCounter / 12);
			// For example, 27 months gives 27 / 12 = 2 years and 27 - 24 = 3 months.
			int iMonths			= iCounter - (iYears * 12);
			this.spinEdit1.Value = iYears;
			this.spinEdit6.Value = iMonths;
		}
		#endregion event handling

	}
}

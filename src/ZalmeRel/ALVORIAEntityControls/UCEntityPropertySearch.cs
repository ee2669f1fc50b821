/*
 * A search screen that lists the cost records of the current session portfolio whose amount or
 * date passes a filter the user chooses. Load fills the field and comparison combos and attaches
 * the combo and button handlers, and DecorateLayout sets up the grid columns and starts the date
 * at today. A click formats ten cost-type queries with the chosen column, operator and value, puts
 * the portfolio id into each, and runs them in a fixed order through PTMDBAccess. MergeTables then
 * appends each result by position to the first table, which is bound to the grid. The save, delete
 * and load overrides do no work, and any failure is shown in a message box and written to the log.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;


namespace ZalmeRel.ALVORIAEntityControls 
{
	/// <summary>
	/// Search screen that runs one query per cost type for the current session portfolio. It
	/// filters each query on an amount or a date with a chosen comparison and shows the combined
	/// rows in a single grid.
	/// </summary>
	public class UCEntityPropertySearch : UCEntityBase
	{
        /// <summary>
        /// Key passed to the grid decorator to pick this screen's column layout.
        /// </summary>
        private const string PROPERTY_SEARCH = "PropertySearch";

        #region QUERIES
        #region MAINTENANCE_AND_REPAIR_QUERY
        /// <summary>
        /// All ten queries return the same five aliased columns in the same order: costType,
        /// costDescription, propertyName, datePaid, amountCost. MergeTables copies rows by
        /// position, not by name, so adding, dropping or reordering a column in one query shifts
        /// values into the wrong grid columns. {0} is the filtered column, {1} the operator and {2}
        /// the value, filled by string.Format. '#1' is the portfolio id, replaced afterwards.
        /// </summary>
        private const string SQL_MAINTENANCE_AND_REPAIR = @"
select
	TypePropMaintenanceName			as costType,
	PropMaintenanceDescription		as costDescription,
	PropertyDetail.propertyName		as propertyName,
	PropMaintenanceDatePaid			as datePaid,
	PropMaintenanceCost				as amountCost
from 
	PropertyMaintenance,
	PropertyDetail,
	TypePropertyMaintenance
where
	PropertyMaintenance.PropMaintenanceTypeID		= TypePropertyMaintenance.TypePropMaintenanceID
and PropertyMaintenance.PropMaintenancePropertyID	= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId						= '#1'
and {0} {1} {2}
";
        #endregion

        #region TRAVEL_QUERY
        /// <summary>
        /// The cost type is the fixed text 'Travel' rather than a value read from a type table, and
        /// the description comes from the joined TravelType row.
        /// </summary>
        private const string SQL_TRAVEL = @"
select
	'Travel'						as costType,
	TravelType.Description			as costDescription,
	PropertyDetail.propertyName		as propertyName,
	Travel.DatePaid					as datePaid,
	Travel.Cost						as amountCost
from
	Travel,
	TravelType,
	PropertyDetail
where
	Travel.PropertyId			= PropertyDetail.PropertyId
and Travel.TravelTypeId			= TravelType.TravelTypeID
and PropertyDetail.PortfolioId = '#1'
and {0} {1} {2}
";
        #endregion

        #region PROPERTY_SERVICE_AND_WAGES
        /// <summary>
        /// Expenses report their start date in the datePaid column, so a date search on this cost
        /// type compares against PExpenseStartDate.
        /// </summary>
        private const string SQL_PROPERTY_SERVICE_AND_WAGES = @"
select 
	TypePropertyExpenseName			as costType,
	PExpenseDescription				as costDescription,
	PropertyDetail.propertyName		as propertyName,
	PExpenseStartDate				as datePaid,
	PExpenseCost					as amountCost
from
	PropertyExpense,
	PropertyDetail,
	TypePropertyExpense
where
	PropertyExpense.PExpenseTypeId		= TypePropertyExpense.TypePropertyExpenseId
and PropertyExpense.PExpensePropertyId	= PropertyDetail.PropertyId 
and PropertyDetail.PortfolioId			= '#1'
and {0} {1} {2}
";
        #endregion

        #region PROPERTY_RENT
        /// <summary>
        /// Rent rows have no type or description table, so both costType and costDescription hold
        /// the same fixed text.
        /// </summary>
        private const string SQL_PROPERTY_RENT = @"
select 
	'Rent Payment'					as costType,
	'Rent Payment'					as costDescription,
	PropertyDetail.propertyName		as propertyName,
	PDPDate							as datePaid,
	PDPAmmount						as amountCost
from
	PropertyDetailPayment,
	PropertyDetail
where
	PropertyDetailPayment.PDPPropertyId		= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId				= '#1'
and {0} {1} {2}
";
        #endregion

        #region PURCHASE_FEE
        /// <summary>
        /// The where-clause join works as an inner join, so a purchase fee whose PurchaseDescId has
        /// no matching PurchaseFeeDesc row is left out of the results.
        /// </summary>
        private const string SQL_PURCHASE_FEE = @"
select 
	'Purchase Fee'					as costType,
	PurchaseFeeDesc.Description		as costDescription,
	PropertyDetail.propertyName		as propertyName,
	PurchaseFee.DatePaid			as datePaid,
	PurchaseFee.Amount				as amountCost
from
	PurchaseFee,
	PurchaseFeeDesc,
	PropertyDetail
where
	PurchaseFee.PurchaseDescId	= PurchaseFeeDesc.PurchaseDescId
and PurchaseFee.PropertyId		= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId	= '#1'
and {0} {1} {2}
";
        #endregion

        #region SELLING
        /// <summary>
        /// Selling fees follow the same pattern as purchase fees, with the description taken from
        /// SellingFeeDesc through SellingFeeDescId.
        /// </summary>
        private const string SQL_SELLING = @"
select 
	'Selling Fee'					as costType,
	SellingFeeDesc.Description		as costDescription,
	PropertyDetail.propertyName		as propertyName,
	SellingFee.DatePaid				as datePaid,
	SellingFee.Cost					as amountCost
from
	SellingFee,
	SellingFeeDesc,
	PropertyDetail
where
	SellingFee.SellingFeeDescId = SellingFeeDesc.SellingFeeDescId
and SellingFee.PropertyId		= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId	= '#1'
and {0} {1} {2}
";
        #endregion

        #region RATE
        /// <summary>
        /// Rates report their start date as datePaid and their Amount as amountCost. The blank line
        /// before the closing quote only adds whitespace to the SQL.
        /// </summary>
        private const string SQL_RATE = @"
select 
	'Rate'							as costType,
	RateType.Description			as costDescription,
	PropertyDetail.propertyName		as propertyName,
	Rate.DateStart					as datePaid,
	Rate.Amount						as amountCost
from 
	Rate,
	RateType,
	PropertyDetail
where
	Rate.RateTypeId				= RateType.RateTypeId
and Rate.PropertyId				= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId	= '#1'
and {0} {1} {2}

";
        #endregion

        #region INSURANCE
        /// <summary>
        /// Insurance shows the premium as its cost and the policy start date as its date.
        /// </summary>
        private const string SQL_INSURANCE = @"
select
	'Insurance'						as costType,
	InsuranceType.Description		as costDescription,
	PropertyDetail.propertyName		as propertyName,
	Insurance.StartDate				as datePaid,
	Insurance.Premium				as amountCost
from
	Insurance,
	InsuranceType,
	PropertyDetail
where
	Insurance.InsuranceTypeId	= InsuranceType.InsuranceTypeId
and Insurance.PropertyId		= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId	= '#1'
and {0} {1} {2}
";
        #endregion

        #region PROPERTY_INSURANCE
        /// <summary>
        /// Shares the InsuranceType table with SQL_INSURANCE but reads from PropertyInsurance. Its
        /// datePaid column is the expiry date and its amountCost column is the insured amount.
        /// </summary>
        private const string SQL_PROPERTY_INSURANCE = @"
select
	'Property Insurance'					as costType,
	InsuranceType.Description				as costDescription,
	PropertyDetail.propertyName				as propertyName,
	PropertyInsurance.PInsExpireDate		as datePaid,
	PropertyInsurance.PInsInsuredAmmount	as amountCost
from
	PropertyInsurance,
	InsuranceType,
	PropertyDetail
where
	PropertyInsurance.PInsInsuranceTypeId	= InsuranceType.InsuranceTypeId
and PropertyInsurance.PInsPropertyDetailId	= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId				= '#1'
and {0} {1} {2}
";
        #endregion

        #region LEGAL_AND_PROF
        /// <summary>
        /// Legal and professional costs join only two tables, because the description is read
        /// straight from the LegalNProf row.
        /// </summary>
        private const string SQL_LEGAL_AND_PROF = @"
select
	'Legal and Professional'				as costType,
	LegalNProf.Description					as costDescription,
	PropertyDetail.propertyName				as propertyName,
	LegalNProf.DatePaid						as datePaid,
	LegalNProf.Cost							as amountCost
from
	LegalNProf,
	PropertyDetail
where
	LegalNProf.PropertyId		= PropertyDetail.PropertyId
and PropertyDetail.PortfolioId	= '#1'
and {0} {1} {2}
";
        #endregion
        #endregion

        #region CONTROLS
        private AlteRix.PTMUI.UICaption uiCaption1;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Shown only when the date field is chosen. It sits at the same point as spinEdit3, and
        /// its DateTime parts feed the DateSerial call.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        /// <summary>
        /// Holds the field choice: index 0 filters on amounts and index 1 on dates. Both the
        /// visibility handler and the click handler read this index.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        /// <summary>
        /// Holds the comparison choice, whose index 0 to 3 the click handler maps to a SQL
        /// operator.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        /// <summary>
        /// The amount editor. Its EditValue is written into the SQL as invariant-culture text.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinEdit3;
        /// <summary>
        /// Shows "Amount" or "Date" to match the current field choice, set by
        /// comboBoxEdit1_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The grid that receives the merged table. gridView3 is its main view, and the decorator
        /// configures its columns.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        #endregion

        #region MEMBER VARIABLES
        /// <summary>
        /// Stays null unless components are added to it. Dispose checks for null before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
       
		/// <summary>
		/// Only builds the controls here. The combo and button handlers are attached later, in the
		/// Load event.
		/// </summary>
		public UCEntityPropertySearch()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on an explicit Dispose, not from a finalizer. The
			// base call runs in both cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.uiCaption1 = new AlteRix.PTMUI.UICaption();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.label5 = new System.Windows.Forms.Label();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.SuspendLayout();
            // 
            // styleControllerButton
            // 
            this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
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
            this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.styleControllerInputText.Appearance.Options.UseBackColor = true;
            this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
            // 
            // styleControllerInputNumber
            // 
            this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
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
            // uiCaption1
            // 
            this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiCaption1.Image = null;
            this.uiCaption1.Location = new System.Drawing.Point(5, 5);
            this.uiCaption1.Name = "uiCaption1";
            this.uiCaption1.Size = new System.Drawing.Size(718, 20);
            this.uiCaption1.TabIndex = 5;
            this.uiCaption1.TabStop = false;
            this.uiCaption1.Tag = "1435";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comboBoxEdit2);
            this.panel1.Controls.Add(this.comboBoxEdit1);
            this.panel1.Controls.Add(this.simpleButton4);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.dateEdit1);
            this.panel1.Controls.Add(this.spinEdit3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(5, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(718, 103);
            this.panel1.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(291, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 2;
            this.label2.Tag = "";
            // 
            // comboBoxEdit2
            // 
            this.comboBoxEdit2.EditValue = "comboBoxEdit2";
            this.comboBoxEdit2.Location = new System.Drawing.Point(165, 36);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit2.Size = new System.Drawing.Size(120, 22);
            this.comboBoxEdit2.StyleController = this.styleControllerInputText;
            this.comboBoxEdit2.TabIndex = 1;
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = "comboBoxEdit1";
            this.comboBoxEdit1.Location = new System.Drawing.Point(8, 36);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Size = new System.Drawing.Size(148, 22);
            this.comboBoxEdit1.StyleController = this.styleControllerInputText;
            this.comboBoxEdit1.TabIndex = 0;
            // 
            // simpleButton4
            // 
            this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.simpleButton4.Location = new System.Drawing.Point(294, 66);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(120, 29);
            this.simpleButton4.StyleController = this.styleControllerButton;
            this.simpleButton4.TabIndex = 4;
            this.simpleButton4.Tag = "1436";
            this.simpleButton4.Text = "1436";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 0;
            this.label5.Tag = "1441";
            this.label5.Text = "1441";
            // 
            // dateEdit1
            // 
            this.dateEdit1.EditValue = new System.DateTime(2008, 8, 15, 0, 0, 0, 0);
            this.dateEdit1.Location = new System.Drawing.Point(294, 37);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(120, 22);
            this.dateEdit1.StyleController = this.styleControllerInputTextRO;
            this.dateEdit1.TabIndex = 3;
            this.dateEdit1.Tag = "Selling.DateSold";
            // 
            // spinEdit3
            // 
            this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit3.Location = new System.Drawing.Point(294, 37);
            this.spinEdit3.Name = "spinEdit3";
            this.spinEdit3.Properties.AutoHeight = false;
            this.spinEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit3.Properties.NullText = "0";
            this.spinEdit3.Size = new System.Drawing.Size(120, 21);
            this.spinEdit3.StyleController = this.styleControllerInputNumber;
            this.spinEdit3.TabIndex = 2;
            this.spinEdit3.Tag = "Selling.SellingPrice";
            // 
            // gridView1
            // 
            this.gridView1.Name = "gridView1";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(5, 128);
            this.gridControl1.MainView = this.gridView3;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(718, 403);
            this.gridControl1.TabIndex = 36;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            // 
            // UCEntityPropertySearch
            // 
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uiCaption1);
            this.Name = "UCEntityPropertySearch";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(728, 536);
            this.Load += new System.EventHandler(this.UCEntityPropertySearch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region EVENTS
        private void UCEntityPropertySearch_Load(object sender, System.EventArgs e)
		{
			m_EntityPKColValue = "1";

			// Clearing first drops the designer's placeholder text items, so the list holds
			// exactly the two entries below.
			comboBoxEdit1.Properties.Items.Clear();
			// The order matters: "Expense Amount" must stay at index 0 and "Expense Date" at index
			// 1 to match the switch in the click handler and the check in the visibility handler.
			comboBoxEdit1.Properties.Items.Add("Expense Amount");
            comboBoxEdit1.Properties.Items.Add("Expense Date");
            // The handler is attached before SelectedIndex is set, so that assignment runs it
            // once. This hides the date editor and shows the amount editor on first load.
            comboBoxEdit1.SelectedIndexChanged += new EventHandler(comboBoxEdit1_SelectedIndexChanged);
			comboBoxEdit1.SelectedIndex = 0;

			// The four entries must keep this order, because the click handler maps index 0 to =,
			// 1 to >, 2 to < and 3 to <>.
			comboBoxEdit2.Properties.Items.Clear();
			comboBoxEdit2.Properties.Items.Add("Equals");
			comboBoxEdit2.Properties.Items.Add("Greater than");
			comboBoxEdit2.Properties.Items.Add("Less than");
			comboBoxEdit2.Properties.Items.Add("Not Equal");
			// No handler is attached to this combo, so a change in comparison only takes effect on
			// the next click.
			comboBoxEdit2.SelectedIndex = 0;

			// Hiding the text editor restricts both combos to their listed items. This keeps
			// SelectedIndex within the values the switch statements handle.
			comboBoxEdit1.Properties.TextEditStyle	= TextEditStyles.HideTextEditor;
			comboBoxEdit2.Properties.TextEditStyle = TextEditStyles.HideTextEditor;

			SpinMaxMinValue(spinEdit3,0,999999999,true);

			// The search button is wired here rather than in the designer, so the click can only
			// run after both combos have been filled.
			simpleButton4.Click +=new EventHandler(simpleButton4_Click);
		}
        #endregion

		#region OVERRIDEN EVENTS
		/// <summary>
		/// This screen only searches, so there is nothing to save. Returning true lets the base
		/// flow continue.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		/// <summary>
		/// Nothing is deleted from a search screen. Returning true reports success to the caller.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}

		/// <summary>
		/// Does nothing with primaryKeyValue, because this screen fills its grid only from the
		/// search button.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
		}
        #endregion
		
        #region OVERRIDEN METHODS
        /// <summary>
        /// The base layout runs before the grid is decorated and the date is reset.
        /// </summary>
        public override void DecorateLayout()
        {
            base.DecorateLayout();
            
            // PROPERTY_SEARCH selects the column layout the decorator applies to the grid. Its
            // columns are expected to bind to the five aliases used in the queries.
            PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1, PROPERTY_SEARCH, false);

            // Starts the date filter at today, replacing the date set at design time.
            dateEdit1.EditValue = System.DateTime.Now;
        }
		#endregion
		#region InternalMethods
		/// <summary>
		/// Only index 0 counts as the amount field, and any other index shows the date editor. For
		/// example, index 1 sets label2 to "Date", shows dateEdit1 and hides spinEdit3.
		/// </summary>
		private void comboBoxEdit1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBoxEdit1.SelectedIndex==0)
			{
				dateEdit1.Visible=false;
				this.label2.Text = "Amount";
			}
			else
			{
				dateEdit1.Visible=true;
				this.label2.Text = "Date";
			}

			// The spin and date editors share one location. Exactly one of them is visible,
			// matching the chosen filter field.
			spinEdit3.Visible = !dateEdit1.Visible;
		}

        /// <summary>
        /// Appends every row of table2 to table1 by position and returns table1 itself, which is
        /// modified in place. table2 must not have more columns than table1, or setting ItemArray
        /// throws. Each value must also convert to the matching column type in table1. An empty
        /// table2 leaves table1 unchanged.
        /// </summary>
        private System.Data.DataTable MergeTables(System.Data.DataTable table1, System.Data.DataTable table2)
        {
            // table2.Rows.Count is read again on each pass, but only table1 gets new rows, so the
            // loop runs exactly once per source row.
            for (int cont = 0; cont < table2.Rows.Count; cont++)
            {
                // NewRow builds the row from table1's schema, so the values take table1's column
                // types rather than table2's.
                System.Data.DataRow rw1 = table1.NewRow();
                rw1.ItemArray = table2.Rows[cont].ItemArray;
                // Rows only join table1 when Add is called. A row whose ItemArray assignment fails
                // is never added, and the exception goes up to the caller.
                table1.Rows.Add(rw1);
            }
            return table1;
        }
		#endregion

		#region button events
		/// <summary>
		/// Builds the ten cost queries from the current filter, runs them one after another and
		/// merges their rows into the first result.
		/// </summary>
		private void simpleButton4_Click(object sender, System.EventArgs e)
		{
			try
			{
				string strOp = "";
                object expenseAmount = null;
				string strSQL				= "";
                string strSQLInsurance      = "";
				string strSQLprop_exp		= "";
				string strSQLPurchaseFee	= "";
				string strSQLRate			= "";
				string strSQLSelling		= "";
				string strTravelSQL			= "";
				string strSQLPropRent		= "";
				string strSQLPropIns		= "";
				string strSQLLegal_Prof		= "";

				// Maps the comparison choice to a SQL operator. Anything outside 0–3, including no
				// selection (-1), falls back to equality.
				switch(comboBoxEdit2.SelectedIndex)
				{
				case 0:
					// The spaces around each operator come on top of the spaces already in "{0}
					// {1} {2}". For example, a filter of Greater than 100 gives "and PExpenseCost
					// >  100", which SQL reads the same way.
					strOp=" = ";
					break;
				case 1:
					strOp=" > ";
					break;
				case 2:
					strOp=" < ";
					break;
				case 3:
					strOp=" <> ";
					break;
				default:
					// Unreachable through the list, but it keeps strOp from being empty, which
					// would leave the column and the value next to each other with no operator
					// between them.
					strOp=" = ";
					break;
				}

                // Any index other than 0 or 1 leaves every query string empty. The first database
                // call then fails and the error is shown through the catch block below.
                switch (comboBoxEdit1.SelectedIndex)
                {
                case 0:
                    // Invariant culture keeps a '.' decimal separator in the SQL text whatever the
                    // user's locale. For example, 1234.5 is written as 1234.5, not 1234,5, which
                    // would split into two tokens.
                    expenseAmount = Convert.ToString(spinEdit3.EditValue, CultureInfo.InvariantCulture);
                    // Each cost type is compared on its own amount column. For property insurance
                    // this is the insured amount, not a premium.
                    strSQL              = string.Format(SQL_MAINTENANCE_AND_REPAIR      , "PropMaintenanceCost", strOp, expenseAmount);
                    // The same operator and value string go into every query, and only the
                    // filtered column changes per cost type.
                    strSQLInsurance     = string.Format(SQL_INSURANCE                   , "Insurance.Premium", strOp, expenseAmount);
                    strSQLprop_exp      = string.Format(SQL_PROPERTY_SERVICE_AND_WAGES  , "PExpenseCost", strOp, expenseAmount);
                    strSQLPurchaseFee   = string.Format(SQL_PURCHASE_FEE                , "PurchaseFee.Amount", strOp, expenseAmount);
                    strSQLRate          = string.Format(SQL_RATE                        , "Rate.Amount", strOp, expenseAmount);
                    strSQLSelling       = string.Format(SQL_SELLING                     , "SellingFee.Cost", strOp, expenseAmount);
                    strTravelSQL        = string.Format(SQL_TRAVEL                      , "Travel.Cost", strOp, expenseAmount);
                    strSQLPropRent      = string.Format(SQL_PROPERTY_RENT               , "PropertyDetailPayment.PDPAmmount", strOp, expenseAmount);
                    strSQLPropIns       = string.Format(SQL_PROPERTY_INSURANCE          , "PropertyInsurance.PInsInsuredAmmount", strOp, expenseAmount);
                    strSQLLegal_Prof    = string.Format(SQL_LEGAL_AND_PROF              , "LegalNProf.Cost", strOp, expenseAmount);
                    break;
                case 1:
                    // The date is sent as a DateSerial call that the database evaluates, so no
                    // locale-dependent date literal reaches the SQL. For example, 15 Aug 2008
                    // becomes " DateSerial(2008, 8, 15 ) ".
                    expenseAmount = " DateSerial({0}, {1}, {2} ) ";
                    expenseAmount = string.Format(expenseAmount.ToString(), 
                        dateEdit1.DateTime.Year,
                        dateEdit1.DateTime.Month,
                        dateEdit1.DateTime.Day);
                    // Each cost type filters on its own date column, so "date" means start date
                    // for rates, insurance and expenses, and expiry date for property insurance.
                    strSQL              = string.Format(SQL_MAINTENANCE_AND_REPAIR      , "PropMaintenanceDatePaid", strOp, expenseAmount);
                    // The DateSerial text is inserted as it is, so all ten date columns are
                    // compared against the same day.
                    strSQLInsurance     = string.Format(SQL_INSURANCE                   , "Insurance.StartDate", strOp, expenseAmount);
                    strSQLprop_exp      = string.Format(SQL_PROPERTY_SERVICE_AND_WAGES  , "PExpenseStartDate", strOp, expenseAmount);
                    strSQLPurchaseFee   = string.Format(SQL_PURCHASE_FEE                , "PurchaseFee.DatePaid", strOp, expenseAmount);
                    strSQLRate          = string.Format(SQL_RATE                        , "Rate.DateStart", strOp, expenseAmount);
                    strSQLSelling       = string.Format(SQL_SELLING                     , "SellingFee.DatePaid", strOp, expenseAmount);
                    strTravelSQL        = string.Format(SQL_TRAVEL                      , "Travel.DatePaid", strOp, expenseAmount);
                    strSQLPropRent      = string.Format(SQL_PROPERTY_RENT               , "PropertyDetailPayment.PDPDate", strOp, expenseAmount);
                    strSQLPropIns       = string.Format(SQL_PROPERTY_INSURANCE          , "PropertyInsurance.PInsExpireDate", strOp, expenseAmount);
                    strSQLLegal_Prof    = string.Format(SQL_LEGAL_AND_PROF              , "LegalNProf.DatePaid", strOp, expenseAmount);
                    break;
                }

				// replace Parameters
				string strPorID = (PTMCSession.SessionInstance.Portfolio.PortfolioID ?? "").Replace("'", "''");
				// The portfolio id is replaced only after string.Format has run. If it were
				// substituted first, any brace in the id would be read as a format item and Format
				// would throw.
				strSQL				= strSQL.Replace("#1"		, strPorID);
                // strPorID has each single quote doubled, so an id such as ab'c becomes ab''c and
                // stays inside the quoted '#1' literal. Replace swaps every '#1' in the text, and
                // each query holds exactly one.
                strSQLInsurance     = strSQLInsurance.Replace("#1"	, strPorID);
				strSQLprop_exp		= strSQLprop_exp.Replace("#1"	, strPorID);
				strSQLPurchaseFee	= strSQLPurchaseFee.Replace("#1"	, strPorID);
				strSQLRate			= strSQLRate.Replace("#1"	, strPorID);
				strSQLSelling		= strSQLSelling.Replace("#1"	, strPorID);
				strTravelSQL		= strTravelSQL.Replace("#1"	, strPorID);
				strSQLPropRent		= strSQLPropRent.Replace("#1"	, strPorID);
				strSQLPropIns		= strSQLPropIns.Replace("#1"	, strPorID);
				strSQLLegal_Prof	= strSQLLegal_Prof.Replace("#1"	, strPorID);

				// A single access object runs all ten queries in sequence.
				PTMDBAccess _PTMDBAccess = new PTMDBAccess();
				// The first result table supplies the column names and types for the whole grid.
				// Every later table is forced into this schema.
				DataTable tbl = _PTMDBAccess.TableDataLoadFreeSQL(strSQL, "a", null);

                // The order of these calls sets the row order in the grid: maintenance rows come
                // first, then insurance, expenses, purchase fees, rates, selling fees, travel,
                // rent, property insurance and, last, legal costs. If any query throws, the later
                // ones are not run and the grid keeps its earlier data source.
                tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLInsurance, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLprop_exp, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLPurchaseFee, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLRate, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLSelling, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strTravelSQL, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLPropRent, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLPropIns, "a", null));
				tbl = MergeTables(tbl, _PTMDBAccess.TableDataLoadFreeSQL(strSQLLegal_Prof, "a", null));

				// The merged table is bound in one step, after all ten queries have succeeded.
				gridControl1.DataSource = tbl;
			}
			catch(Exception ex)
			{
				// The message box is owned by this control and takes the main form's title as its
				// caption, so the error appears over the application window.
				System.Windows.Forms.MessageBox.Show(this,
					ex.Message,
					PTMCSession.SessionInstance.MainForm.Text,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				// Adds the class name before the message so the log entry shows which screen
				// failed.
				PTMCSession.LogEventToFile("UCEntityPropertySearch: " + ex.Message);
			}
		}
		#endregion
	}
}

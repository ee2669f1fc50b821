/*
 * Shows two grids of records for one property: legal and professional entries from LegalNProf, and
 * other costs from PropertyExpense rows of type id "2". EntityDataLoad stores the property key,
 * restores the two session checkbox choices and fills both grids. Each grid has Add, Edit and
 * Delete buttons, double-click and Return, which open a modal dialog or delete a row and then
 * reload that grid. Each checkbox switches its grid between all periods and the current tax year
 * and saves the choice in the session. Save and delete for the control itself only report success.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Collections;

using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

using AlteRix.ALVORIAEntity;
using ZalmeRel.ALVORIAEntityForms;

using AlteRix.PTMUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	//@Class (description="Content control for presenting legal and professional expenses, and other costs") 
	public class UCEntityPropertyProLegalOtherCost : UCEntityBase
	{
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private System.Windows.Forms.Panel panel3;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		/// <summary>
		/// LP controls belong to the legal and professional grid (gridView2 inside uiGroupBox1); OC
		/// controls belong to the other-cost grid (gridView3 inside uiGroupBox2).
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControlLP;
		private DevExpress.XtraEditors.CheckEdit checkEditLP;
		private DevExpress.XtraEditors.SimpleButton simpleButtonLPDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonLPEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonLPAdd;
		private DevExpress.XtraGrid.GridControl gridControlOC;
		private DevExpress.XtraEditors.CheckEdit checkEditOC;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOCDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOCEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOCAdd;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UCEntityPropertyProLegalOtherCost()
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

		#region Component Designer generated code
		/// <summary>
		/// Builds two matching boxes: the first fills the control and the second docks at the
		/// bottom. Each box holds a grid filling it and a 100-pixel right panel with a checkbox
		/// under a vertical bar of three buttons. The Tag values 1047, 1048 and 1049 on each bar
		/// are what the click handlers switch on. BeginInit and SuspendLayout come first and
		/// EndInit and ResumeLayout last, so the settings are applied as one batch.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			gridControlLP = new DevExpress.XtraGrid.GridControl();
			gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel2 = new System.Windows.Forms.Panel();
			checkEditLP = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			simpleButtonLPAdd = new DevExpress.XtraEditors.SimpleButton();
			simpleButtonLPEdit = new DevExpress.XtraEditors.SimpleButton();
			simpleButtonLPDel = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			gridControlOC = new DevExpress.XtraGrid.GridControl();
			gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3 = new System.Windows.Forms.Panel();
			checkEditOC = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			simpleButtonOCAdd = new DevExpress.XtraEditors.SimpleButton();
			simpleButtonOCEdit = new DevExpress.XtraEditors.SimpleButton();
			simpleButtonOCDel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlLP).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridView2).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)checkEditLP.Properties).BeginInit();
			this.uiButtonBar2.SuspendLayout();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlOC).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridView3).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)checkEditOC.Properties).BeginInit();
			this.uiButtonBar3.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(gridControlLP);
			this.uiGroupBox1.Controls.Add(this.panel2);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.DockPadding.Bottom = 1;
			this.uiGroupBox1.DockPadding.Left = 8;
			this.uiGroupBox1.DockPadding.Right = 1;
			this.uiGroupBox1.DockPadding.Top = 17;
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(594, 234);
			this.uiGroupBox1.TabIndex = 7;
			this.uiGroupBox1.Tag = "1090";
			// 
			// gridControlLP
			// 
			gridControlLP.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlLP.EmbeddedNavigator
			// 
			gridControlLP.EmbeddedNavigator.Name = "";
			gridControlLP.Location = new System.Drawing.Point(8, 17);
			gridControlLP.MainView = gridView2;
			gridControlLP.Name = "gridControlLP";
			gridControlLP.Size = new System.Drawing.Size(485, 216);
			gridControlLP.TabIndex = 2;
			gridControlLP.Text = "gridControl1";
			// 
			// gridView2
			// 
			gridView2.GridControl = gridControlLP;
			gridView2.Name = "gridView2";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(checkEditLP);
			this.panel2.Controls.Add(this.uiButtonBar2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(493, 17);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(100, 216);
			this.panel2.TabIndex = 1;
			// 
			// checkEditLP
			// 
			checkEditLP.Dock = System.Windows.Forms.DockStyle.Top;
			checkEditLP.Location = new System.Drawing.Point(0, 70);
			checkEditLP.Name = "checkEditLP";
			// 
			// checkEditLP.Properties
			// 
			checkEditLP.Properties.Caption = "1089";
			checkEditLP.Size = new System.Drawing.Size(100, 19);
			checkEditLP.StyleController = this.styleControllerCheckBox;
			checkEditLP.TabIndex = 2;
			checkEditLP.Tag = "1089";
			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(simpleButtonLPAdd);
			this.uiButtonBar2.Controls.Add(simpleButtonLPEdit);
			this.uiButtonBar2.Controls.Add(simpleButtonLPDel);
			this.uiButtonBar2.ControlsAreHoriznontal = false;
			this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar2.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar2.Name = "uiButtonBar2";
			this.uiButtonBar2.PaddingOffsetHorizontal = 8;
			this.uiButtonBar2.PaddingOffsetVertical = 5;
			this.uiButtonBar2.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar2.TabIndex = 0;
			// 
			// simpleButtonLPAdd
			// 
			simpleButtonLPAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			simpleButtonLPAdd.Location = new System.Drawing.Point(12, 0);
			simpleButtonLPAdd.Name = "simpleButtonLPAdd";
			simpleButtonLPAdd.Size = new System.Drawing.Size(76, 20);
			simpleButtonLPAdd.StyleController = this.styleControllerButton;
			simpleButtonLPAdd.TabIndex = 40;
			simpleButtonLPAdd.Tag = "1047";
			simpleButtonLPAdd.Text = "1047";
			// 
			// simpleButtonLPEdit
			// 
			simpleButtonLPEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			simpleButtonLPEdit.Location = new System.Drawing.Point(12, 24);
			simpleButtonLPEdit.Name = "simpleButtonLPEdit";
			simpleButtonLPEdit.Size = new System.Drawing.Size(76, 20);
			simpleButtonLPEdit.StyleController = this.styleControllerButton;
			simpleButtonLPEdit.TabIndex = 41;
			simpleButtonLPEdit.Tag = "1048";
			simpleButtonLPEdit.Text = "1048";
			// 
			// simpleButtonLPDel
			// 
			simpleButtonLPDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			simpleButtonLPDel.Location = new System.Drawing.Point(12, 48);
			simpleButtonLPDel.Name = "simpleButtonLPDel";
			simpleButtonLPDel.Size = new System.Drawing.Size(76, 20);
			simpleButtonLPDel.StyleController = this.styleControllerButton;
			simpleButtonLPDel.TabIndex = 42;
			simpleButtonLPDel.Tag = "1049";
			simpleButtonLPDel.Text = "1049";
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(gridControlOC);
			this.uiGroupBox2.Controls.Add(this.panel3);
			this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uiGroupBox2.DockPadding.Bottom = 1;
			this.uiGroupBox2.DockPadding.Left = 8;
			this.uiGroupBox2.DockPadding.Right = 1;
			this.uiGroupBox2.DockPadding.Top = 17;
			this.uiGroupBox2.Location = new System.Drawing.Point(5, 239);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(594, 145);
			this.uiGroupBox2.TabIndex = 6;
			this.uiGroupBox2.Tag = "1091";
			// 
			// gridControlOC
			// 
			gridControlOC.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControlOC.EmbeddedNavigator
			// 
			gridControlOC.EmbeddedNavigator.Name = "";
			gridControlOC.Location = new System.Drawing.Point(8, 17);
			gridControlOC.MainView = gridView3;
			gridControlOC.Name = "gridControlOC";
			gridControlOC.Size = new System.Drawing.Size(485, 127);
			gridControlOC.TabIndex = 2;
			gridControlOC.Text = "gridControl1";
			// 
			// gridView3
			// 
			gridView3.GridControl = gridControlOC;
			gridView3.Name = "gridView3";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(checkEditOC);
			this.panel3.Controls.Add(this.uiButtonBar3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(493, 17);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(100, 127);
			this.panel3.TabIndex = 1;
			// 
			// checkEditOC
			// 
			checkEditOC.Dock = System.Windows.Forms.DockStyle.Top;
			checkEditOC.Location = new System.Drawing.Point(0, 70);
			checkEditOC.Name = "checkEditOC";
			// 
			// checkEditOC.Properties
			// 
			checkEditOC.Properties.Caption = "1089";
			checkEditOC.Size = new System.Drawing.Size(100, 19);
			checkEditOC.StyleController = this.styleControllerCheckBox;
			checkEditOC.TabIndex = 2;
			checkEditOC.Tag = "1089";
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(simpleButtonOCAdd);
			this.uiButtonBar3.Controls.Add(simpleButtonOCEdit);
			this.uiButtonBar3.Controls.Add(simpleButtonOCDel);
			this.uiButtonBar3.ControlsAreHoriznontal = false;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar3.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(100, 70);
			this.uiButtonBar3.TabIndex = 0;
			// 
			// simpleButtonOCAdd
			// 
			simpleButtonOCAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			simpleButtonOCAdd.Location = new System.Drawing.Point(12, 0);
			simpleButtonOCAdd.Name = "simpleButtonOCAdd";
			simpleButtonOCAdd.Size = new System.Drawing.Size(76, 20);
			simpleButtonOCAdd.StyleController = this.styleControllerButton;
			simpleButtonOCAdd.TabIndex = 37;
			simpleButtonOCAdd.Tag = "1047";
			simpleButtonOCAdd.Text = "1047";
			// 
			// simpleButtonOCEdit
			// 
			simpleButtonOCEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			simpleButtonOCEdit.Location = new System.Drawing.Point(12, 24);
			simpleButtonOCEdit.Name = "simpleButtonOCEdit";
			simpleButtonOCEdit.Size = new System.Drawing.Size(76, 20);
			simpleButtonOCEdit.StyleController = this.styleControllerButton;
			simpleButtonOCEdit.TabIndex = 38;
			simpleButtonOCEdit.Tag = "1048";
			simpleButtonOCEdit.Text = "1048";
			// 
			// simpleButtonOCDel
			// 
			simpleButtonOCDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			simpleButtonOCDel.Location = new System.Drawing.Point(12, 48);
			simpleButtonOCDel.Name = "simpleButtonOCDel";
			simpleButtonOCDel.Size = new System.Drawing.Size(76, 20);
			simpleButtonOCDel.StyleController = this.styleControllerButton;
			simpleButtonOCDel.TabIndex = 39;
			simpleButtonOCDel.Tag = "1049";
			simpleButtonOCDel.Text = "1049";
			// 
			// UCEntityPropertyProLegalOtherCost
			// 
			this.Controls.Add(this.uiGroupBox1);
			this.Controls.Add(this.uiGroupBox2);
			this.DockPadding.All = 5;
			this.Name = "UCEntityPropertyProLegalOtherCost";
			this.Size = new System.Drawing.Size(604, 389);
			this.Load += new System.EventHandler(this.UCEntityPropertyProLegalOtherCost_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlLP).EndInit();
			((System.ComponentModel.ISupportInitialize)gridView2).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)checkEditLP.Properties).EndInit();
			this.uiButtonBar2.ResumeLayout(false);
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlOC).EndInit();
			((System.ComponentModel.ISupportInitialize)gridView3).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)checkEditOC.Properties).EndInit();
			this.uiButtonBar3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// All handlers are attached here at load rather than in InitializeComponent.
		/// </summary>
		private void UCEntityPropertyProLegalOtherCost_Load(object sender, System.EventArgs e)
		{
			// The three buttons of each bar share one handler, which tells them apart by Tag
			// rather than by which button sent the event.
			simpleButtonOCAdd.Click += new System.EventHandler(this.EventHandlerButtonOC);
			simpleButtonOCEdit.Click += new System.EventHandler(this.EventHandlerButtonOC);
			simpleButtonOCDel.Click += new System.EventHandler(this.EventHandlerButtonOC);

			simpleButtonLPAdd.Click += new System.EventHandler(this.EventHandlerButtonLP);
			simpleButtonLPEdit.Click += new System.EventHandler(this.EventHandlerButtonLP);
			simpleButtonLPDel.Click += new System.EventHandler(this.EventHandlerButtonLP);

			checkEditLP.CheckedChanged += new System.EventHandler(this.checkEditLP_CheckedChanged);
			checkEditOC.CheckedChanged += new System.EventHandler(this.checkEditOC_CheckedChanged);

			// Double-click and Return both open the focused row; the handlers at the end of the
			// class differ only in the click check.
			gridControlLP.DoubleClick += new System.EventHandler(this.gridControlLP_DoubleClick);
			gridControlOC.DoubleClick += new System.EventHandler(this.gridControlOC_DoubleClick);

			gridControlLP.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlLP_KeyUp);
			gridControlOC.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControlOC_KeyUp);

			// Keeps the half-height split when the control is resized later; DecorateLayout
			// applies it once on its own.
			this.Resize += new EventHandler(UCEntityPropertyProLegalOtherCost_Resize);
		}

		private void UCEntityPropertyProLegalOtherCost_Resize(object sender, EventArgs e)
		{
			// The other-costs box docks at the bottom with half the height; the legal box fills
			// the rest.
			uiGroupBox2.Height = this.Height / 2;
		}

		/// <summary>
		/// Entries are saved by their own dialogs, so this panel has nothing to save and reports
		/// success.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		/// <summary>
		/// Entries are deleted row by row through the buttons, so this reports success without
		/// acting.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			// Restores the session choice under the same keys the CheckedChanged handlers write.
			// Renaming a key here or there loses the remembered setting.
			checkEditLP.Checked = PTMCSession.GetCheckBoxChecked("checkEditLP2");
			// Once Load has wired the handlers, a change of Checked here raises CheckedChanged, so
			// that grid is loaded and the value is written back to the session.
			checkEditOC.Checked = PTMCSession.GetCheckBoxChecked("checkEditOC2");
			
			// With an empty key nothing is queried and m_EntityPKColValue keeps its previous
			// value.
			if (primaryKeyValue.Length == 0)
				return;

			// Held for the loaders as the query key and for the dialogs as their foreign key.
			m_EntityPKColValue = primaryKeyValue;
			
			// Checked means all periods; unchecked limits the rows to the current tax year.
			EntityDataLoadOtherCost(checkEditOC.Checked);
			EntityDataLoadLegalProf(checkEditLP.Checked);
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout ();
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns (this.gridControlLP, "LegalNProf", false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns (this.gridControlOC, GRID_EXPENSE_COST, false);
			// Applies the half-height split once, since decoration may run without a resize.
			UCEntityPropertyProLegalOtherCost_Resize (null, null);
		}

		/// <summary>
		/// One resource key serves both grid decoration and the delete prompt text.
		/// </summary>
		const string GRID_EXPENSE_COST = "PropertyExpenseCost";

		private void EntityDataLoadLegalProf(bool bLoadAllPeriods)
		{
			string strSQL = "";
			PTMDBAccess dbA = new PTMDBAccess ();
			ArrayList al = new ArrayList(new string[] {this.m_EntityPKColValue});
			
			if (bLoadAllPeriods)
			{
				strSQL = @"
	select
		*
	from
		LegalNProf
	where
		PropertyId = @PARAM_1
	order by
		DatePaid
	";
			}
			else
			{
				strSQL = @"
	select
		*
	from
		LegalNProf
	where
		PropertyId	=	@PARAM_1
	and DatePaid	>=	@PARAM_2
	and DatePaid	<=	@PARAM_3
	order by
		DatePaid
	";
				// Appended after the property key, so these become @PARAM_2 and @PARAM_3. The
				// query treats both bounds as inclusive.
				al.Add (PTMCSession.SessionInstance.CurrentTaxYearDateStart);
				al.Add (PTMCSession.SessionInstance.CurrentTaxYearDateEnd);
			}
			// The loaded table goes to the base FillGridWithData, which puts it into the LP grid.
			System.Data.DataTable dt = dbA.TableDataLoadFreeSQL(strSQL, "LegalNProf", al);
			this.FillGridWithData(this.gridControlLP, dt, true);

			// Edit and Delete stay enabled only while the grid has at least one row.
			this.simpleButtonLPDel.Enabled = (dt.Rows.Count != 0);
			this.simpleButtonLPEdit.Enabled = (dt.Rows.Count != 0);
		}
		/// <summary>
		/// Loads costs of type id "2" for the property with the contact name added. The left join
		/// keeps costs that have no contact, with ContactName empty. The inner join leaves out any
		/// cost whose type id has no TypePropertyExpense row.
		/// </summary>
		private void EntityDataLoadOtherCost(bool bLoadAllPeriods)
		{
			string strSQL = "";
			PTMDBAccess dbA = new PTMDBAccess ();
			// The list order fixes the @PARAM_n numbering: "2" is @PARAM_1 (the PExpenseTypeId
			// filter) and the property key is @PARAM_2.
			ArrayList al = new ArrayList(new string[] {"2", this.m_EntityPKColValue});
			
			if (bLoadAllPeriods)
			{
				strSQL = @"
	select
		PropertyExpense.*,
		ContactName
	from
		(
			PropertyExpense
				inner join TypePropertyExpense
					on PropertyExpense.PExpenseTypeId = TypePropertyExpense.TypePropertyExpenseId
		)
			left join Contact
				on PropertyExpense.PExpenseContactId = Contact.ContactId
	where
		PExpenseTypeId		= @PARAM_1
	and	PExpensePropertyId	= @PARAM_2
	order by
		PExpenseStartDate
	";
			}
			else
			{
				// A cost is kept if its period overlaps the tax year: it ends on or after the year
				// start and starts on or before the year end. A cost running across the year
				// boundary is therefore still listed.
				strSQL = @"
	select
		PropertyExpense.*,
		ContactName
	from
		(
			PropertyExpense
				inner join TypePropertyExpense
					on PropertyExpense.PExpenseTypeId = TypePropertyExpense.TypePropertyExpenseId
		)
			left join Contact
				on PropertyExpense.PExpenseContactId = Contact.ContactId
	where
		PExpenseTypeId		=	@PARAM_1
	and	PExpensePropertyId	=	@PARAM_2
	and PExpenseEndDate		>=	@PARAM_3
	and PExpenseStartDate	<=	@PARAM_4
	order by
		PExpenseStartDate
	";
				// Appended after the two fixed values, so these become @PARAM_3 (year start) and
				// @PARAM_4 (year end).
				al.Add (PTMCSession.SessionInstance.CurrentTaxYearDateStart);
				al.Add (PTMCSession.SessionInstance.CurrentTaxYearDateEnd);
			}
			System.Data.DataTable dt = dbA.TableDataLoadFreeSQL(strSQL, "PropertyExpense", al);
			this.FillGridWithData(this.gridControlOC, dt, true);

			// Follows the same rule as the legal grid: Edit and Delete are enabled only while at
			// least one row is shown.
			this.simpleButtonOCDel.Enabled = (dt.Rows.Count != 0);
			this.simpleButtonOCEdit.Enabled = (dt.Rows.Count != 0);
		}

		void EventHandlerButtonOC (object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton b = sender as DevExpress.XtraEditors.SimpleButton;
			// sender is cast with as, so this handler expects to be attached only to
			// SimpleButtons. A button with no Tag is ignored.
			if (b.Tag == null)	return;
			// Dispatches on the Tag values set in InitializeComponent: 1047 adds, 1048 edits, 1049
			// deletes. Any other Tag throws, so a tag changed in the layout must also change here.
			switch (b.Tag.ToString ())
			{
				case "1047":
					ShowFormOtherCost ("");
					break;
				case "1048":
					// Passes the PExpenseId of the focused row to the dialog, so the dialog edits
					// that cost.
					ShowFormOtherCost (GetEntityColumnValue (this.gridControlOC, "PExpenseId"));
					break;
				case "1049":
					EntityDataDeleteGridRow (this.gridControlOC, "PExpenseId", PTMGUIDecorator.Instance.GetResourceDef(GRID_EXPENSE_COST).resourceText);
					// Reloads so the deleted row disappears, using the current period choice.
					EntityDataLoadOtherCost (checkEditOC.Checked);
					break;
				default :
					throw new Exception ("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}
		/// <summary>
		/// Does the same as EventHandlerButtonOC for the legal grid, with the same Tag values and
		/// key column LegalNProfId. An unknown Tag throws here as well.
		/// </summary>
		void EventHandlerButtonLP (object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton b = sender as DevExpress.XtraEditors.SimpleButton;
			if (b.Tag == null)	return;
			switch (b.Tag.ToString ())
			{
				case "1047":
					ShowFormProfLegal ("");
					break;
				case "1048":
					ShowFormProfLegal (GetEntityColumnValue (this.gridControlLP, "LegalNProfId"));
					break;
				case "1049":
					EntityDataDeleteGridRow (this.gridControlLP, "LegalNProfId", PTMGUIDecorator.Instance.GetResourceDef("LegalNProf").resourceText);
					// Reloads so the deleted row disappears, using the current period choice.
					this.EntityDataLoadLegalProf (checkEditLP.Checked);
					break;
				default :
					throw new Exception ("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		private void ShowFormProfLegal(string strLPPK)
		{
			// No dialog is shown unless TestForExistingRecord passes.
			if (!TestForExistingRecord())	return;
			FormBaseEntity fe = new FormEntityPropertyProfAndLegal ();
			// The property key is passed as the foreign key, so a new entry is tied to this
			// property.
			fe.EntityForeignKeyValue = this.m_EntityPKColValue;
			// An empty key opens the dialog for a new entry; otherwise it edits that row.
			fe.EntityPrimaryKeyValue = strLPPK;
			// ShowDialog blocks until the dialog closes and makes MainForm its owner. A form shown
			// modally is not disposed on close, so Dispose is called here.
			fe.ShowDialog (PTMCSession.SessionInstance.MainForm);
			fe.Dispose ();
			fe = null;
			// Reloads after the dialog closes, whatever the dialog result, so the grid reflects
			// any saved change.
			this.EntityDataLoadLegalProf (checkEditLP.Checked);
		}
		/// <summary>
		/// Uses the same steps as ShowFormProfLegal, with the other-cost dialog and the OC grid
		/// reload.
		/// </summary>
		private void ShowFormOtherCost(string strOtherCostPK)
		{
			if (!TestForExistingRecord())	return;
			FormBaseEntity fe = new FormEntityPropertyOtherCost ();
			fe.EntityForeignKeyValue = this.m_EntityPKColValue;
			fe.EntityPrimaryKeyValue = strOtherCostPK;
			fe.ShowDialog (PTMCSession.SessionInstance.MainForm);
			fe.Dispose ();
			fe = null;
			// Reloads after the dialog closes, whatever the dialog result, so the grid reflects
			// any saved change.
			this.EntityDataLoadOtherCost (checkEditOC.Checked);
		}

		private void checkEditLP_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reloads first, then stores the choice for the rest of the session.
			this.EntityDataLoadLegalProf (checkEditLP.Checked);
			// store settings to session
			PTMCSession.SetCheckBoxChecked("checkEditLP2", checkEditLP.Checked);
		}
		/// <summary>
		/// Works like the legal checkbox: reload first, then store the choice under checkEditOC2,
		/// the key EntityDataLoad reads back.
		/// </summary>
		private void checkEditOC_CheckedChanged(object sender, System.EventArgs e)
		{
			this.EntityDataLoadOtherCost (checkEditOC.Checked);
			// store settings to session
			PTMCSession.SetCheckBoxChecked("checkEditOC2", checkEditOC.Checked);
		}

		/// <summary>
		/// TestForValidClick looks at the event args to decide whether the double-click counts.
		/// Only then is the focused row opened.
		/// </summary>
		private void gridControlLP_DoubleClick (object sender, System.EventArgs e)
		{
			if (TestForValidClick (e))
			{
				ShowFormProfLegal (GetEntityColumnValue (this.gridControlLP, "LegalNProfId"));
			}
		}
		private void gridControlOC_DoubleClick (object sender, System.EventArgs e)
		{
			if (TestForValidClick (e))
			{
				ShowFormOtherCost (GetEntityColumnValue (this.gridControlOC, "PExpenseId"));
			}
		}
		private void gridControlLP_KeyUp (object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return opens the focused row for editing, like a double-click.
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				// No TestForValidClick check is made here, so Return opens the row whose key
				// GetEntityColumnValue returns.
				ShowFormProfLegal (GetEntityColumnValue (this.gridControlLP, "LegalNProfId"));
			}
		}
		private void gridControlOC_KeyUp (object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				// Does the same for the other-cost grid: Return opens the focused row's PExpenseId
				// in the dialog.
				ShowFormOtherCost (GetEntityColumnValue (this.gridControlOC, "PExpenseId"));
			}
		}
	}
}

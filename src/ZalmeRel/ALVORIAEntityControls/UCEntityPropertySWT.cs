/*
 * Shows two grids for one property record: PropertyExpense rows with their contact name in the
 * upper, filling group box, and Travel rows with their type description in the lower group box
 * docked to the bottom. EntityDataLoad restores both check boxes from the session, stores the key,
 * and fills each grid. Each check box switches its grid between every row and rows within the
 * current tax year, and its state is written back to the session. Buttons, double-click and Enter
 * open modal edit forms that receive the stored key, and the grid is reloaded once the form
 * closes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// This is the Wages And Travel User Control. Basically, everything on the right hand side of the
	/// app is and often directly inherits the UCEntityBase class.
	/// </summary>
	public class UCEntityPropertySWT : AlteRix.ALVORIAEntity.UCEntityBase
	{
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private System.Windows.Forms.Panel panel3;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWAdd;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private DevExpress.XtraEditors.SimpleButton simpleButtonTDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonTEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonTAdd;
		/// <summary>
		/// Upper grid of PropertyExpense rows; the key column read from it is PExpenseId.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControlW;
		/// <summary>
		/// Lower grid of Travel rows; the key column read from it is TravelId.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControlT;
		/// <summary>
		/// Checked shows every period in the upper grid, unchecked limits it to the current tax
		/// year; the lower grid's box works the same way.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit checkEditW;
		private DevExpress.XtraEditors.CheckEdit checkEditT;

		private System.ComponentModel.Container components = null;

		public UCEntityPropertySWT()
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
		/// Only Load is hooked here; every other handler is attached in UCEntityPropertySWT_Load.
		/// The button Tag strings set below are the values the two button handlers switch on, so a
		/// changed Tag makes those handlers throw.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlW = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkEditW = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonWAdd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonWEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonWDel = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControlT = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel3 = new System.Windows.Forms.Panel();
			this.checkEditT = new DevExpress.XtraEditors.CheckEdit();
			this.uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonTAdd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonTEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonTDel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlW)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditW.Properties)).BeginInit();
			this.uiButtonBar2.SuspendLayout();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditT.Properties)).BeginInit();
			this.uiButtonBar3.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.gridControlW);
			this.uiGroupBox1.Controls.Add(this.panel2);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.DockPadding.Bottom = 1;
			this.uiGroupBox1.DockPadding.Left = 8;
			this.uiGroupBox1.DockPadding.Right = 1;
			this.uiGroupBox1.DockPadding.Top = 17;
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(441, 180);
			this.uiGroupBox1.TabIndex = 5;
			this.uiGroupBox1.Tag = "1094";
			// 
			// gridControlW
			// 
			this.gridControlW.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlW.EmbeddedNavigator.Name = "";
			this.gridControlW.Location = new System.Drawing.Point(8, 17);
			this.gridControlW.MainView = this.gridView2;
			this.gridControlW.Name = "gridControlW";
			this.gridControlW.Size = new System.Drawing.Size(332, 162);
			this.gridControlW.TabIndex = 2;
			this.gridControlW.Text = "gridControl1";
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlW;
			this.gridView2.Name = "gridView2";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.checkEditW);
			this.panel2.Controls.Add(this.uiButtonBar2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(340, 17);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(100, 162);
			this.panel2.TabIndex = 1;
			// 
			// checkEditW
			// 
			this.checkEditW.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEditW.Location = new System.Drawing.Point(0, 70);
			this.checkEditW.Name = "checkEditW";
			this.checkEditW.Properties.Caption = "1089";
			this.checkEditW.Size = new System.Drawing.Size(100, 19);
			this.checkEditW.StyleController = this.styleControllerCheckBox;
			this.checkEditW.TabIndex = 2;
			this.checkEditW.Tag = "1089";

			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(this.simpleButtonWAdd);
			this.uiButtonBar2.Controls.Add(this.simpleButtonWEdit);
			this.uiButtonBar2.Controls.Add(this.simpleButtonWDel);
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
			// simpleButtonWAdd
			// 
			this.simpleButtonWAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonWAdd.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonWAdd.Name = "simpleButtonWAdd";
			this.simpleButtonWAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonWAdd.StyleController = this.styleControllerButton;
			this.simpleButtonWAdd.TabIndex = 40;
			this.simpleButtonWAdd.Tag = "1047";
			this.simpleButtonWAdd.Text = "1047";
			// 
			// simpleButtonWEdit
			// 
			this.simpleButtonWEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonWEdit.Location = new System.Drawing.Point(12, 25);
			this.simpleButtonWEdit.Name = "simpleButtonWEdit";
			this.simpleButtonWEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonWEdit.StyleController = this.styleControllerButton;
			this.simpleButtonWEdit.TabIndex = 41;
			this.simpleButtonWEdit.Tag = "1048";
			this.simpleButtonWEdit.Text = "1048";
			// 
			// simpleButtonWDel
			// 
			this.simpleButtonWDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonWDel.Location = new System.Drawing.Point(12, 50);
			this.simpleButtonWDel.Name = "simpleButtonWDel";
			this.simpleButtonWDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonWDel.StyleController = this.styleControllerButton;
			this.simpleButtonWDel.TabIndex = 42;
			this.simpleButtonWDel.Tag = "1049";
			this.simpleButtonWDel.Text = "1049";
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.gridControlT);
			this.uiGroupBox2.Controls.Add(this.panel3);
			this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uiGroupBox2.DockPadding.Bottom = 1;
			this.uiGroupBox2.DockPadding.Left = 8;
			this.uiGroupBox2.DockPadding.Right = 1;
			this.uiGroupBox2.DockPadding.Top = 17;
			this.uiGroupBox2.Location = new System.Drawing.Point(5, 185);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(441, 145);
			this.uiGroupBox2.TabIndex = 4;
			this.uiGroupBox2.Tag = "1095";
			// 
			// gridControlT
			// 
			this.gridControlT.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlT.EmbeddedNavigator.Name = "";
			this.gridControlT.Location = new System.Drawing.Point(8, 17);
			this.gridControlT.MainView = this.gridView3;
			this.gridControlT.Name = "gridControlT";
			this.gridControlT.Size = new System.Drawing.Size(332, 127);
			this.gridControlT.TabIndex = 2;
			this.gridControlT.Text = "gridControl1";
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this.gridControlT;
			this.gridView3.Name = "gridView3";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.checkEditT);
			this.panel3.Controls.Add(this.uiButtonBar3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(340, 17);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(100, 127);
			this.panel3.TabIndex = 1;
			// 
			// checkEditT
			// 
			this.checkEditT.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkEditT.Location = new System.Drawing.Point(0, 70);
			this.checkEditT.Name = "checkEditT";
			this.checkEditT.Properties.Caption = "1089";
			this.checkEditT.Size = new System.Drawing.Size(100, 19);
			this.checkEditT.StyleController = this.styleControllerCheckBox;
			this.checkEditT.TabIndex = 2;
			this.checkEditT.Tag = "1089";

			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButtonTAdd);
			this.uiButtonBar3.Controls.Add(this.simpleButtonTEdit);
			this.uiButtonBar3.Controls.Add(this.simpleButtonTDel);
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
			// simpleButtonTAdd
			// 
			this.simpleButtonTAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonTAdd.Location = new System.Drawing.Point(12, 0);
			this.simpleButtonTAdd.Name = "simpleButtonTAdd";
			this.simpleButtonTAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonTAdd.StyleController = this.styleControllerButton;
			this.simpleButtonTAdd.TabIndex = 37;
			this.simpleButtonTAdd.Tag = "1047";
			this.simpleButtonTAdd.Text = "1047";
			// 
			// simpleButtonTEdit
			// 
			this.simpleButtonTEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonTEdit.Location = new System.Drawing.Point(12, 25);
			this.simpleButtonTEdit.Name = "simpleButtonTEdit";
			this.simpleButtonTEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonTEdit.StyleController = this.styleControllerButton;
			this.simpleButtonTEdit.TabIndex = 38;
			this.simpleButtonTEdit.Tag = "1048";
			this.simpleButtonTEdit.Text = "1048";
			// 
			// simpleButtonTDel
			// 
			this.simpleButtonTDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonTDel.Location = new System.Drawing.Point(12, 50);
			this.simpleButtonTDel.Name = "simpleButtonTDel";
			this.simpleButtonTDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonTDel.StyleController = this.styleControllerButton;
			this.simpleButtonTDel.TabIndex = 39;
			this.simpleButtonTDel.Tag = "1049";
			this.simpleButtonTDel.Text = "1049";
			// 
			// UCEntityPropertySWT
			// 
			this.Controls.Add(this.uiGroupBox1);
			this.Controls.Add(this.uiGroupBox2);
			this.DockPadding.All = 5;
			this.Name = "UCEntityPropertySWT";
			this.Size = new System.Drawing.Size(451, 335);
			this.Load += new System.EventHandler(this.UCEntityPropertySWT_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlW)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditW.Properties)).EndInit();
			this.uiButtonBar2.ResumeLayout(false);
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditT.Properties)).EndInit();
			this.uiButtonBar3.ResumeLayout(false);
			this.ResumeLayout(false);

		}	

		// Grid defined
		private	const string	GRID_EXPENSES_WAGE		= "PropertyExpenseWage";

		#region Entity Abstract Methods

		/// <summary>
		/// Attaches all handlers at Load time, so setting the check boxes before Load raises no
		/// reload.
		/// </summary>
		private void UCEntityPropertySWT_Load(object sender, System.EventArgs e)
		{
			this.Resize += new EventHandler(this.UCEntityPropertySWT_Resize);
			this.checkEditT.CheckedChanged	+= new EventHandler(this.checkEditT_CheckedChanged);
			this.checkEditW.CheckedChanged	+= new EventHandler(this.checkEditW_CheckedChanged);
			this.simpleButtonWAdd.Click		+= new EventHandler(this.EventHandlerButtonWage);
			this.simpleButtonWDel.Click		+= new EventHandler(this.EventHandlerButtonWage);
			this.simpleButtonWEdit.Click	+= new EventHandler(this.EventHandlerButtonWage);
			this.simpleButtonTAdd.Click		+= new EventHandler(this.EventHandlerButtonTravel);
			this.simpleButtonTEdit.Click	+= new EventHandler(this.EventHandlerButtonTravel);
			this.simpleButtonTDel.Click		+= new EventHandler(this.EventHandlerButtonTravel);
			this.gridControlT.DoubleClick	+= new EventHandler(this.gridControlT_DoubleClick);
			this.gridControlW.DoubleClick	+= new EventHandler(this.gridControlW_DoubleClick);
			this.gridControlT.KeyUp			+= new KeyEventHandler(this.gridControlT_KeyUp);
			this.gridControlW.KeyUp			+= new KeyEventHandler(this.gridControlW_KeyUp);
		}

		// No single entity data for SWT
		public override bool EntityDataSave()
		{
			// Returns true without saving, because the rows are saved by the modal edit forms.
			return true; 
		}

		// No single entity data for SWT
		public override bool EntityDataDelete()
		{
			return true;
		}

		// Load filtered or unfiltered grids.
		public override void EntityDataLoad(string primaryKeyValue)
		{
			// Once Load has attached the handlers, a value that differs from the current one
			// raises CheckedChanged, which loads that grid as well.
			this.checkEditT.Checked = PTMCSession.GetCheckBoxChecked("checkEditT4");
			this.checkEditW.Checked = PTMCSession.GetCheckBoxChecked("checkEditW4");

			// An empty key returns before m_EntityPKColValue is replaced, so the grids keep their
			// earlier rows.
			if (primaryKeyValue.Length == 0)
				return;
			
			// Perform load according to mode
			m_EntityPKColValue = primaryKeyValue;
			EntityDataLoadGridWage(this.checkEditW.Checked);
			EntityDataLoadGridTravel(this.checkEditT.Checked);
		}

		// Load the wage grid according to the given mode.
		private void EntityDataLoadGridWage(bool bShowAllPeriods)
		{
			PTMDBAccess dbAccess = new PTMDBAccess();
			ArrayList parameters;
			string sqlSelect;
			DataTable results;

			// The fixed string "1" is matched against PExpenseTypeId and the stored key against
			// PExpensePropertyId.
			parameters = new ArrayList(new string[]{"1", m_EntityPKColValue});

			if (bShowAllPeriods)
			{
				sqlSelect = @"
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
				// Keeps a row whose start-to-end period overlaps the tax year, so an expense that
				// starts before the year and ends inside it is still listed.
				sqlSelect = @"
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

				// Appended after the two strings, in the same order as @PARAM_3 and @PARAM_4 in
				// the query.
				parameters.Add(PTMCSession.SessionInstance.CurrentTaxYearDateStart);
				parameters.Add(PTMCSession.SessionInstance.CurrentTaxYearDateEnd);
			}

			results = dbAccess.TableDataLoadFreeSQL(sqlSelect, "PropertyExpense", parameters);
			FillGridWithData(this.gridControlW, results, true);
			// Edit and Delete are disabled for an empty grid; Add stays enabled.
			this.simpleButtonWEdit.Enabled = results.Rows.Count == 0 ? false : true;
			this.simpleButtonWDel.Enabled = results.Rows.Count == 0 ? false : true;
		}

		// Load the travel grid according to the given mode.
		private void EntityDataLoadGridTravel(bool bShowAllPeriods)
		{
			PTMDBAccess dbAccess = new PTMDBAccess();
			ArrayList parameters;
			string sqlSelect;
			DataTable results;

			// Only the key is passed here, so the dates appended below line up with @PARAM_2 and
			// @PARAM_3.
			parameters = new ArrayList(new string[]{m_EntityPKColValue});

			if (bShowAllPeriods)
			{
				sqlSelect = @"
					select
						Travel.*,
						TravelType.Description
					from
						Travel,
						TravelType
					where
						Travel.TravelTypeId = TravelType.TravelTypeId
					and PropertyId = @PARAM_1
					order by
						DatePaid
				";
			}
			else
			{
				// Unlike the wage query, this filters on the single DatePaid column, inclusive at
				// both ends of the tax year.
				sqlSelect = @"
					select
						Travel.*,
						TravelType.Description
					from
						Travel,
						TravelType
					where
						Travel.PropertyId	=	@PARAM_1
					and Travel.TravelTypeId	= TravelType.TravelTypeId
					and Travel.DatePaid		>=	@PARAM_2
					and Travel.DatePaid		<=	@PARAM_3
					order by
						DatePaid
				";
				parameters.Add(PTMCSession.SessionInstance.CurrentTaxYearDateStart);
				parameters.Add(PTMCSession.SessionInstance.CurrentTaxYearDateEnd);
			}

			results = dbAccess.TableDataLoadFreeSQL(sqlSelect, "Travel", parameters);
			FillGridWithData(this.gridControlT, results, true);
			this.simpleButtonTEdit.Enabled = results.Rows.Count == 0 ? false : true;
			this.simpleButtonTDel.Enabled = results.Rows.Count == 0 ? false : true;
		}

		#endregion

		#region Events And UI Stuff

		// Decorate all grids, all controls
		public override void DecorateLayout()
		{
			base.DecorateLayout();
			// These grid names match the names passed to GetResourceDef for the delete prompts.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlW, GRID_EXPENSES_WAGE, false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlT, "Travel", false);
		}

		// Adjust the size on the 1/2 tax travel grid;
		private void UCEntityPropertySWT_Resize(object sender, System.EventArgs e)
		{
			// Integer division gives the lower box half the height, so a 335-pixel control gives
			// it 167 pixels and the filled upper box takes the rest.
			uiGroupBox2.Height = this.Height / 2;
		}

        // various events
        private void checkEditT_CheckedChanged(object sender, System.EventArgs e)
        {
            // Reloads with the new state first, then stores it so the next EntityDataLoad restores
            // it.
            this.EntityDataLoadGridTravel(this.checkEditT.Checked);
            PTMCSession.SetCheckBoxChecked("checkEditT4", this.checkEditT.Checked);
        }

        private void checkEditW_CheckedChanged(object sender, System.EventArgs e)
        {
            this.EntityDataLoadGridWage(this.checkEditW.Checked);
            PTMCSession.SetCheckBoxChecked("checkEditW4", this.checkEditW.Checked);
        }

		// Show the wage Edit form for adding and editing
		// The form gets this Entity's FK.
		private void ShowWageForm(string strPKeyValue)
		{
			// Returns without a form when TestForExistingRecord reports false.
			if (!this.TestForExistingRecord())
				return;

			FormBaseEntity formDialog = new FormEntityPropertyWage();
			
			// Customize data load
			formDialog.EntityForeignKeyValue = m_EntityPKColValue;
			// Add passes an empty key and Edit passes the selected row's PExpenseId.
			formDialog.EntityPrimaryKeyValue = strPKeyValue;

			formDialog.ShowDialog(PTMCSession.SessionInstance.MainForm);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			formDialog.Dispose();
			formDialog = null;

			// Refresh the wages grid
			EntityDataLoadGridWage(this.checkEditW.Checked);
		}
	
		// Show the travel Edit form for adding and editing
		// The form gets this Entity's FK.
		private void ShowTravelForm(string strPKeyValue)
		{
			// Same flow as ShowWageForm, with FormEntityPropertyTravel and the travel grid.
			if (!this.TestForExistingRecord())
				return;

			FormBaseEntity formDialog = new FormEntityPropertyTravel();
			
			// Customize data load
			formDialog.EntityForeignKeyValue = m_EntityPKColValue;
			formDialog.EntityPrimaryKeyValue = strPKeyValue;

			formDialog.ShowDialog(PTMCSession.SessionInstance.MainForm);
			formDialog.Dispose();
			formDialog = null;

			// Refresh the travel grid
			EntityDataLoadGridTravel(this.checkEditT.Checked);
		}

		private void EventHandlerButtonWage(object sender, System.EventArgs e)
		{
			// Only the three wage buttons are hooked to this handler, so the cast always yields a
			// SimpleButton.
			DevExpress.XtraEditors.SimpleButton currentButton = sender as DevExpress.XtraEditors.SimpleButton; 
			// A button without a Tag does nothing; a Tag outside the three cases throws below.
			if (currentButton.Tag == null)
				return;

			switch(currentButton.Tag.ToString())
			{
				case "1047":		// Add
					this.ShowWageForm("");
					break;
				case "1048":		// Edit.
					ShowWageForm(this.GetEntityColumnValue(this.gridControlW, "PExpenseId"));
					break;
				case "1049":		// Delete.
					// The wage grid is reloaded after the delete call, whether or not a row was
					// removed.
					EntityDataDeleteGridRow(this.gridControlW, "PExpenseId", PTMGUIDecorator.Instance.GetResourceDef(GRID_EXPENSES_WAGE).resourceText);
					EntityDataLoadGridWage(this.checkEditW.Checked);
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}

		private void EventHandlerButtonTravel(object sender, System.EventArgs e)
		{
			// Mirrors EventHandlerButtonWage for the travel buttons, with TravelId as the key
			// column.
			DevExpress.XtraEditors.SimpleButton currentButton = sender as DevExpress.XtraEditors.SimpleButton; 
			if (currentButton.Tag == null)
				return;

			switch(currentButton.Tag.ToString())
			{
				case "1047":		// Add
					this.ShowTravelForm("");
					break;
				case "1048":		// Edit.
					ShowTravelForm(this.GetEntityColumnValue(this.gridControlT, "TravelId"));
					break;
				case "1049":		// Delete.
					EntityDataDeleteGridRow(this.gridControlT, "TravelId", PTMGUIDecorator.Instance.GetResourceDef("Travel").resourceText);
					EntityDataLoadGridTravel(this.checkEditT.Checked);
					break;
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}
		
		private void gridControlT_DoubleClick(object sender, System.EventArgs e)
		{
			// The form opens only when TestForValidClick accepts the click event.
			if (TestForValidClick(e))
				this.ShowTravelForm(this.GetEntityColumnValue(this.gridControlT, "TravelId"));
		}

		private void gridControlW_DoubleClick(object sender, System.EventArgs e)
		{
			if (TestForValidClick(e))
				this.ShowWageForm(this.GetEntityColumnValue(this.gridControlW, "PExpenseId"));
		}

		private void gridControlT_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter opens the selected row with no TestForValidClick check, unlike double-click.
			if (e.KeyCode == Keys.Return) 
				this.ShowTravelForm(this.GetEntityColumnValue(this.gridControlT, "TravelId"));
		}

		private void gridControlW_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) 
				this.ShowWageForm(this.GetEntityColumnValue(this.gridControlW, "PExpenseId"));
		}

		#endregion
	}
}

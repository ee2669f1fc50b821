/*
 * Lists one property's income records in a read-only grid, with three buttons to add, edit or
 * delete a record. EntityDataLoad runs a query that joins PropertyIncome to its income type and
 * the contact's name for the given property id. It fills the grid and enables edit and delete only
 * when rows exist. Buttons, a grid double-click and the Enter key open a FormEntityPropertyIncome
 * dialog or delete the selected row, then reload the grid to show the change. These handlers are
 * attached in the Load event. Save and delete of the tab itself do nothing and return true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityPropertyIncome : AlteRix.ALVORIAEntity.UCEntityBase
	{
		private AlteRix.PTMUI.UIGroupBox UIGroupBox1;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private System.ComponentModel.Container components = null;
		
		//private strings
		private string m_sql_query = @"
	select
		*,
		(select ContactName from Contact where ContactId = PropertyIncome.PropertyIncomeContactId) as ContactName
	from
		PropertyIncome,
		TypePropertyIncome
	where
		PropertyIncome.PropertyIncomeTypeId		= TypePropertyIncome.TypePropertyIncomeId
	and PropertyIncome.PropertyIncomePropertyId	= '{0}'
	order by
		PropertyIncome.PropertyIncomeDateStart
			";
		/// <summary>
		/// Holds the property key from the last EntityDataLoad. Dialogs and reloads use it, so
		/// before any load it is an empty string.
		/// </summary>
		private string m_propertyId = "";
		
		public UCEntityPropertyIncome()
		{			
			InitializeComponent();
		}

		#region " Dispose - Clean up any resources being used. "
		protected override void Dispose( bool disposing)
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
		#endregion

		#region " Component Designer generated code "		
		
		private void InitializeComponent()
		{
			this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.uiButtonBar2 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.uiButtonBar2.SuspendLayout();
			this.SuspendLayout();
			// 
			// UIGroupBox1
			// 
			this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox1.Controls.Add(this.gridControl1);
			this.UIGroupBox1.Controls.Add(this.uiButtonBar2);
			this.UIGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIGroupBox1.DockPadding.Bottom = 5;
			this.UIGroupBox1.DockPadding.Left = 5;
			this.UIGroupBox1.DockPadding.Right = 1;
			this.UIGroupBox1.DockPadding.Top = 17;
			this.UIGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.UIGroupBox1.Name = "UIGroupBox1";
			this.UIGroupBox1.Size = new System.Drawing.Size(751, 323);
			this.UIGroupBox1.TabIndex = 1;
			this.UIGroupBox1.Tag = "4048";
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(5, 17);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(653, 301);
			this.gridControl1.TabIndex = 4;
			this.gridControl1.Text = "gridControl1";
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// uiButtonBar2
			// 
			this.uiButtonBar2.Controls.Add(this.simpleButton1);
			this.uiButtonBar2.Controls.Add(this.simpleButton2);
			this.uiButtonBar2.Controls.Add(this.simpleButton3);
			this.uiButtonBar2.ControlsAreHoriznontal = false;
			this.uiButtonBar2.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar2.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiButtonBar2.Location = new System.Drawing.Point(658, 17);
			this.uiButtonBar2.Name = "uiButtonBar2";
			this.uiButtonBar2.PaddingOffsetHorizontal = 0;
			this.uiButtonBar2.PaddingOffsetVertical = 7;
			this.uiButtonBar2.Size = new System.Drawing.Size(92, 301);
			this.uiButtonBar2.TabIndex = 1;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButton1.Location = new System.Drawing.Point(8, 0);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(76, 20);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 0;
			this.simpleButton1.Tag = "1047";
			this.simpleButton1.Text = "1047";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButton2.Location = new System.Drawing.Point(8, 27);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 20);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 1;
			this.simpleButton2.Tag = "1048";
			this.simpleButton2.Text = "1048";
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButton3.Location = new System.Drawing.Point(8, 54);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(76, 20);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 2;
			this.simpleButton3.Tag = "1049";
			this.simpleButton3.Text = "1049";
			// 
			// UCEntityPropertyIncome
			// 
			this.Controls.Add(this.UIGroupBox1);
			this.DockPadding.All = 5;
			this.Name = "UCEntityPropertyIncome";
			this.Size = new System.Drawing.Size(761, 333);
			this.Load += new System.EventHandler(this.UCEntityPropertyIncome_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.uiButtonBar2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void UCEntityPropertyIncome_Load(object sender, System.EventArgs e)
		{
			// All three buttons share one handler that picks the action by the button's Tag, so
			// these tags must match the strings tested in simpleButton_Click.
			simpleButton1.Click += new System.EventHandler(simpleButton_Click);
			simpleButton2.Click += new System.EventHandler(simpleButton_Click);
			simpleButton3.Click += new System.EventHandler(simpleButton_Click);

			gridControl1.DoubleClick	+= new System.EventHandler(this.gridControl1_DoubleClick);
			gridControl1.KeyUp			+= new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyUp);								
		}

		/// <summary>
		/// decorate layout
		/// </summary>
		public override void DecorateLayout()
		{
			base.DecorateLayout ();
			//style grid with columns info
			AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, "PropertyIncome", false);
		}

		/// <summary>
		/// no data - this tab does not store
		/// </summary>
		/// <returns></returns>
		public override bool EntityDataSave()
		{
			return true;
		}

		/// <summary>
		/// not possible to delete this tab
		/// </summary>
		/// <returns></returns>
		public override bool EntityDataDelete()
		{
			return true;
		}
		

		/// <summary>
		/// pull data from db
		/// </summary>
		/// <param name="primaryKeyValue"></param>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			m_EntityFKColValue = primaryKeyValue;
			m_EntityPKColValue = primaryKeyValue;			
			
			m_propertyId = primaryKeyValue;
			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess DBA = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			// The id is placed inside a quoted SQL literal with each single quote doubled, so a'b
			// becomes a''b. A null id becomes an empty string and matches no property.
			System.Data.DataTable DT = DBA.TableDataLoadFreeSQL(string.Format(m_sql_query, (m_propertyId ?? "").Replace("'", "''")), "PropertyIncome", null);			
			// With no rows, edit and delete are disabled, since they act on the selected row; add
			// stays enabled.
			simpleButton2.Enabled	= !(DT.Rows.Count == 0);
			simpleButton3.Enabled	= !(DT.Rows.Count == 0);

			FillGridWithData(gridControl1, DT, false);
		}		


		/// <summary>
		/// generic handler used for all buttons
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void simpleButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Tag 1047 opens an empty dialog to add a record. Tag 1048 opens it for the
				// selected row's PropertyIncomeId. Tag 1049 deletes the selected row.
				string tmpTagId = (sender as SimpleButton).Tag.ToString();
				if (tmpTagId.Equals("1047")) this.FormShowIncomes("");
				if (tmpTagId.Equals("1048")) this.FormShowIncomes(this.GetEntityColumnValue(gridControl1, "PropertyIncomeId"));
				if (tmpTagId.Equals("1049")) this.EntityDataDeleteGridRow  (gridControl1, "PropertyIncomeId", "PropertyIncome");

				//re-initialize if some change in PropertyIncome table might happened
				if (tmpTagId.Length !=0)
				{
					// The reload runs after any button with a non-empty tag, whether or not the
					// dialog changed anything. A null Tag throws above and is reported by the
					// catch below.
					this.EntityDataLoad(m_propertyId);
				}
			}
			catch(Exception xEx)
			{
				MessageBox.Show(this, xEx.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// form show
		/// </summary>
		/// <param name="strKey"></param>
		private void FormShowIncomes(string strKey)
		{			
			// When TestForExistingRecord returns false, no dialog opens and the caller still
			// reloads.
			if (!this.TestForExistingRecord()) return;			  								  

			AlteRix.ALVORIAEntity.FormBaseEntity _DataForm = new ZalmeRel.ALVORIAEntityForms.FormEntityPropertyIncome(); 
			// The dialog gets the property as its foreign key and strKey as its primary key. An
			// empty strKey is what the add button passes.
			_DataForm.EntityForeignKeyValue = m_propertyId;			
			_DataForm.EntityPrimaryKeyValue = strKey;
			// ShowDialog blocks until the dialog closes, so a caller's reload afterwards sees the
			// change. A modal form is not disposed on close, so it is disposed here.
			_DataForm.ShowDialog(PTMCSession.SessionInstance.MainForm);
			_DataForm.Dispose();
			_DataForm = null;
		}


		/// <summary>
		/// grid double click event -  left mouse button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridControl1_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Only a click that TestForValidClick accepts opens the row. Any exception on this
				// path is discarded with no message, unlike the button handler.
				if (this.TestForValidClick(e))
				{
					this.FormShowIncomes(this.GetEntityColumnValue(gridControl1, "PropertyIncomeId"));
					this.EntityDataLoad(m_propertyId);
				}
			}
			catch {}
		}

		
		/// <summary>
		/// Enter key press
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// Acts when the Return key is released. Like a double-click, it opens the selected
				// row and then reloads the grid.
				if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					this.FormShowIncomes(this.GetEntityColumnValue(gridControl1, "PropertyIncomeId"));
					this.EntityDataLoad(m_propertyId);
				}
			}
			catch {}
		}		
	}
}

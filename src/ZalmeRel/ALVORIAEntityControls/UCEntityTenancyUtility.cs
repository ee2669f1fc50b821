/*
 * Shows the utility readings of one tenancy in a grid and edits one reading at a time in four
 * editors that are not data-bound. EntityDataLoad stores the tenancy key, does a one-time setup
 * and calls LoadGridUtilities, which queries the readings and shows the focused one through
 * ShowUtility. m_UtilityId holds the key of the reading in the editors; it is empty for a new one.
 * SaveUtility copies the editors into a row inside a transaction, reloads the grid and refocuses
 * the saved reading. The Add button blanks the editors, and the Delete button removes the focused
 * grid row and reloads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// The utility meter readings of a tenancy (table TenancyUtility): a list, and the reading
	/// selected in it for editing. The editors carry no table tag, so that the agreement form,
	/// which binds its own nested editors, leaves them to this control.
	/// </summary>
	public class UCEntityTenancyUtility : UCEntityBase
	{
		private UIGroupBox uiGroupBox1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorType;
		private DevExpress.XtraEditors.DateEdit dateEditDate;
		private DevExpress.XtraEditors.TextEdit textEditReading;
		private DevExpress.XtraEditors.MemoEdit memoEditNote;
		private UIButtonBar uiButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDel;
		private System.ComponentModel.Container components = null;

		// The reading being edited: its key, empty for a new one
		private string m_UtilityId = "";
		/// <summary>
		/// Keeps the setup in EntityDataLoad to a single run, so the button and row handlers are
		/// not subscribed twice.
		/// </summary>
		private bool m_bLoaded = false;

		public UCEntityTenancyUtility()
		{
			InitializeComponent();
			m_EntityTableName = "TenancyUtility";
			m_EntityPKColName = "TenancyUtilityId";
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.uiLookUpSelectorType = new AlteRix.PTMUI.UILookUpSelector();
			this.dateEditDate = new DevExpress.XtraEditors.DateEdit();
			this.textEditReading = new DevExpress.XtraEditors.TextEdit();
			this.memoEditNote = new DevExpress.XtraEditors.MemoEdit();
			this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonDel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditReading.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEditNote.Properties)).BeginInit();
			this.uiButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.Controls.Add(this.gridControl1);
			this.uiGroupBox1.Controls.Add(this.panel1);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.DockPadding.Bottom = 1;
			this.uiGroupBox1.DockPadding.Left = 8;
			this.uiGroupBox1.DockPadding.Right = 5;
			this.uiGroupBox1.DockPadding.Top = 17;
			this.uiGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(520, 290);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.TabStop = false;
			this.uiGroupBox1.Tag = "1495";
			this.uiGroupBox1.Text = "1495";
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(8, 17);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(287, 272);
			this.gridControl1.TabIndex = 1;
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.uiLookUpSelectorType);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.dateEditDate);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.textEditReading);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.memoEditNote);
			this.panel1.Controls.Add(this.uiButtonBar1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(295, 17);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(220, 272);
			this.panel1.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 2);
			this.label1.Name = "label1";
			this.label1.Tag = "TenancyUtility.TenancyUtilityTypeId";
			this.label1.Text = "TenancyUtility.TenancyUtilityTypeId";
			// 
			// uiLookUpSelectorType
			// 
			this.uiLookUpSelectorType.EditValue = null;
			this.uiLookUpSelectorType.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorType.Location = new System.Drawing.Point(10, 18);
			this.uiLookUpSelectorType.Name = "uiLookUpSelectorType";
			this.uiLookUpSelectorType.Size = new System.Drawing.Size(200, 21);
			this.uiLookUpSelectorType.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorType.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 44);
			this.label2.Name = "label2";
			this.label2.Tag = "TenancyUtility.TenancyUtilityDate";
			this.label2.Text = "TenancyUtility.TenancyUtilityDate";
			// 
			// dateEditDate
			// 
			this.dateEditDate.EditValue = null;
			this.dateEditDate.Location = new System.Drawing.Point(10, 60);
			this.dateEditDate.Name = "dateEditDate";
			this.dateEditDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditDate.Size = new System.Drawing.Size(120, 21);
			this.dateEditDate.StyleController = this.styleControllerInputText;
			this.dateEditDate.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 86);
			this.label3.Name = "label3";
			this.label3.Tag = "TenancyUtility.TenancyUtilityReading";
			this.label3.Text = "TenancyUtility.TenancyUtilityReading";
			// 
			// textEditReading
			// 
			this.textEditReading.Location = new System.Drawing.Point(10, 102);
			this.textEditReading.Name = "textEditReading";
			this.textEditReading.Properties.MaxLength = 64;
			this.textEditReading.Size = new System.Drawing.Size(200, 21);
			this.textEditReading.StyleController = this.styleControllerInputText;
			this.textEditReading.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 128);
			this.label4.Name = "label4";
			this.label4.Tag = "TenancyUtility.TenancyUtilityNote";
			this.label4.Text = "TenancyUtility.TenancyUtilityNote";
			// 
			// memoEditNote
			// 
			this.memoEditNote.Location = new System.Drawing.Point(10, 144);
			this.memoEditNote.Name = "memoEditNote";
			this.memoEditNote.Size = new System.Drawing.Size(200, 60);
			this.memoEditNote.StyleController = this.styleControllerInputText;
			this.memoEditNote.TabIndex = 6;
			// 
			// uiButtonBar1
			// 
			this.uiButtonBar1.Controls.Add(this.simpleButtonAdd);
			this.uiButtonBar1.Controls.Add(this.simpleButtonSave);
			this.uiButtonBar1.Controls.Add(this.simpleButtonDel);
			this.uiButtonBar1.ControlsAreHoriznontal = true;
			this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uiButtonBar1.Location = new System.Drawing.Point(0, 239);
			this.uiButtonBar1.Name = "uiButtonBar1";
			this.uiButtonBar1.PaddingOffsetHorizontal = 5;
			this.uiButtonBar1.PaddingOffsetVertical = 5;
			this.uiButtonBar1.Size = new System.Drawing.Size(220, 33);
			this.uiButtonBar1.TabIndex = 7;
			// 
			// simpleButtonAdd
			// 
			this.simpleButtonAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonAdd.Location = new System.Drawing.Point(5, 5);
			this.simpleButtonAdd.Name = "simpleButtonAdd";
			this.simpleButtonAdd.Size = new System.Drawing.Size(64, 22);
			this.simpleButtonAdd.StyleController = this.styleControllerButton;
			this.simpleButtonAdd.TabIndex = 8;
			this.simpleButtonAdd.Tag = "1047";
			this.simpleButtonAdd.Text = "1047";
			// 
			// simpleButtonSave
			// 
			this.simpleButtonSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonSave.Location = new System.Drawing.Point(77, 5);
			this.simpleButtonSave.Name = "simpleButtonSave";
			this.simpleButtonSave.Size = new System.Drawing.Size(64, 22);
			this.simpleButtonSave.StyleController = this.styleControllerButton;
			this.simpleButtonSave.TabIndex = 9;
			this.simpleButtonSave.Tag = "1012";
			this.simpleButtonSave.Text = "1012";
			// 
			// simpleButtonDel
			// 
			this.simpleButtonDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonDel.Location = new System.Drawing.Point(149, 5);
			this.simpleButtonDel.Name = "simpleButtonDel";
			this.simpleButtonDel.Size = new System.Drawing.Size(64, 22);
			this.simpleButtonDel.StyleController = this.styleControllerButton;
			this.simpleButtonDel.TabIndex = 10;
			this.simpleButtonDel.Tag = "1049";
			this.simpleButtonDel.Text = "1049";
			// 
			// UCEntityTenancyUtility
			// 
			this.Controls.Add(this.uiGroupBox1);
			this.DockPadding.All = 5;
			this.Name = "UCEntityTenancyUtility";
			this.Size = new System.Drawing.Size(530, 300);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateEditDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditReading.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEditNote.Properties)).EndInit();
			this.uiButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// EntityDataLoad subscribes FocusedRowChanged only after this runs, so the handler lands
		/// on the view the decorator installed.
		/// </summary>
		public override void DecorateLayout()
		{
			base.DecorateLayout();
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1, "TenancyUtility", false);
			// The decorator gives the grid a view of its own, the list the user sees; the row picking follows it
			gridView1 = gridControl1.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
		}

		/// <summary>
		/// Loads the readings of the tenancy whose key is given; a tenancy not saved yet has none.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			if (!m_bLoaded)
			{
				DecorateLayout();
				uiLookUpSelectorType.BindLookUpToDataTable("TypeTenancyUtility", "TypeTenancyUtilityId", "TypeTenancyUtilityId", "TypeTenancyUtilityName", null, null);
				// Marks the date and reading as required; SaveUtility enforces these two and the
				// type.
				dateEditDate.BackColor = PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
				textEditReading.BackColor = PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
				simpleButtonAdd.Click += new EventHandler(this.EventHandlerButtonClick);
				simpleButtonSave.Click += new EventHandler(this.EventHandlerButtonClick);
				simpleButtonDel.Click += new EventHandler(this.EventHandlerButtonClick);
				gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
				m_bLoaded = true;
			}
			// The form's designer clears the key name, so the table's columns are named again here
			m_EntityTableName = "TenancyUtility";
			m_EntityPKColName = "TenancyUtilityId";
			// The tenancy key feeds the query filter and the tenancy column of each saved reading.
			m_EntityFKColValue = primaryKeyValue;
			m_EntityPKColValue = primaryKeyValue;
			LoadGridUtilities();
		}

		private void LoadGridUtilities()
		{
			PTMDBAccess dbAccess = new PTMDBAccess();
			// The one-item list supplies the tenancy key for @PARAM_1. The left join keeps
			// readings whose type has no match, and those show a null type name. Newest readings
			// come first.
			DataTable dt = dbAccess.TableDataLoadFreeSQL(@"
	select
		TenancyUtility.TenancyUtilityId,
		TenancyUtility.TenancyUtilityTypeId,
		TenancyUtility.TenancyUtilityDate,
		TenancyUtility.TenancyUtilityReading,
		TenancyUtility.TenancyUtilityNote,
		TypeTenancyUtility.TypeTenancyUtilityName
	from
		TenancyUtility left join TypeTenancyUtility on TenancyUtility.TenancyUtilityTypeId = TypeTenancyUtility.TypeTenancyUtilityId
	where
		TenancyUtility.TenancyUtilityTenancyId = @PARAM_1
	order by
		TenancyUtility.TenancyUtilityDate desc
	", m_EntityTableName, new ArrayList(new string[] {m_EntityFKColValue}));
			FillGridWithData(gridControl1, dt, true);
			// Fills the editors from whichever row the grid focuses after it is filled.
			ShowUtility(GetEntityColumnValue(gridControl1, "TenancyUtilityId"));
		}

		/// <summary>
		/// Puts the reading with the given key (or a blank one) into the editors.
		/// </summary>
		private void ShowUtility(string utilityId)
		{
			// Stores the key even when no row matches it, so a save targets this key.
			m_UtilityId = utilityId;
			DataRow row = null;
			DataTable dt = gridControl1.DataSource as DataTable;
			// An empty key or a grid without a table skips the search and blanks the editors: no
			// type, today's date, and empty reading and note.
			if (utilityId.Length != 0 && dt != null)
			{
				foreach (DataRow r in dt.Rows)
					if (r["TenancyUtilityId"].ToString() == utilityId)
						row = r;
			}
			uiLookUpSelectorType.EditValue	= row == null ? DBNull.Value : row["TenancyUtilityTypeId"];
			// The cast gives both branches of the conditional the same type, object.
			dateEditDate.EditValue			= row == null ? (object)DateTime.Today : row["TenancyUtilityDate"];
			textEditReading.EditValue		= row == null ? "" : row["TenancyUtilityReading"].ToString();
			memoEditNote.EditValue			= row == null ? "" : row["TenancyUtilityNote"].ToString();
		}

		private bool SaveUtility()
		{
			// The type, the date and the reading are required
			if (uiLookUpSelectorType.EditValue == null || uiLookUpSelectorType.EditValue == DBNull.Value || uiLookUpSelectorType.EditValue.ToString().Length == 0
				|| dateEditDate.EditValue == null || dateEditDate.EditValue == DBNull.Value
				|| textEditReading.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5142").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			// A reading is taken, so it cannot lie in the future
			if (dateEditDate.DateTime.Date > DateTime.Today)
			{
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5143").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			PTMDBAccess dbAccess = new PTMDBAccess();
			try
			{
				dbAccess.TransactionStart();
				// Rows[0] is read straight away, so this load must return a row for a stored key
				// and also for the empty key of a new reading.
				DataTable dt = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_UtilityId), true);
				DataRow row = dt.Rows[0];
				row["TenancyUtilityTenancyId"]	= m_EntityFKColValue;
				row["TenancyUtilityTypeId"]		= uiLookUpSelectorType.EditValue;
				row["TenancyUtilityDate"]		= dateEditDate.DateTime.Date;
				row["TenancyUtilityReading"]	= textEditReading.Text.Trim();
				row["TenancyUtilityNote"]		= memoEditNote.Text;
				dt = dbAccess.TableDataSave(dt, m_EntityPKColName, this);
				// Reads the key back from the returned table, so that after a first save of a new
				// reading the editors refer to the stored row.
				m_UtilityId = dt.Rows[0][m_EntityPKColName].ToString();
				dbAccess.TransactionCommit();
			}
			catch (Exception exc)
			{
				// Any failure in the load, save or commit is rolled back, logged and shown, and
				// the grid is not reloaded.
				dbAccess.TransactionRollBack();
				PTMCSession.LogEventToFile(exc.Message);
				MessageBox.Show(this, exc.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// LoadGridUtilities calls ShowUtility and overwrites m_UtilityId, so the saved key is
			// kept in a local first.
			string savedId = m_UtilityId;
			LoadGridUtilities();
			NavigateToUtility(savedId);
			return true;
		}

		private void NavigateToUtility(string utilityId)
		{
			// Looks at row handles 0 to RowCount minus 1. If the key is not found, focus stays
			// where the reload left it.
			for (int i = 0; i < gridView1.RowCount; i++)
			{
				DataRow r = gridView1.GetDataRow(i);
				if (r != null && r["TenancyUtilityId"].ToString() == utilityId)
				{
					gridView1.FocusedRowHandle = i;
					ShowUtility(utilityId);
					return;
				}
			}
		}

		private void EventHandlerButtonClick(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton ctrl = sender as DevExpress.XtraEditors.SimpleButton;
			// A button without a tag does nothing.
			if (ctrl.Tag == null)
				return;
			try
			{
				// The button's tag picks the action, so the tags set in InitializeComponent must
				// match these cases.
				switch (ctrl.Tag.ToString())
				{
					case "1047":
						// Blanks the editors with an empty key, so the next save creates a new
						// reading.
						ShowUtility("");
						break;
					case "1012":
						SaveUtility();
						break;
					case "1049":
						EntityDataDeleteGridRow(gridControl1, "TenancyUtilityId", PTMGUIDecorator.Instance.GetResourceDef("1495").resourceText);
						// Reloads the grid, so it and the editors reflect the deletion.
						LoadGridUtilities();
						break;
					default:
						// This throw is caught just below and shown like any other error.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}
			catch (Exception ex)
			{
				// Shows errors from delete or reload. SaveUtility reports its own failures and
				// returns false, and that result is not used here.
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Each change of focus replaces the editors' content, and unsaved edits are dropped.
			ShowUtility(GetEntityColumnValue(gridControl1, "TenancyUtilityId"));
		}
	}
}

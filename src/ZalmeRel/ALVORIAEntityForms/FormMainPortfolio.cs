/*
 * Lists every portfolio in a bottom grid and edits the selected one in two panes, one for details
 * and one for report header lines and logo, switched by a tab strip. On load it builds the
 * caption, toolbar and tabs, then fills the grid from a Portfolio/owner join. It moves to the
 * session's current portfolio and loads both panes with that row's key. Grid clicks and
 * Return/Up/Down keys reload the panes when the base form allows leaving the record, and toolbar
 * items create, save, delete, show help or close. m_EntityPKColValue holds the key of the loaded
 * record and m_CurrentEntity the visible pane.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAEntity;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormMainPortfolio : FormBaseContainer
	{
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UICaption	UICaption1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel splitter1;
		private System.Windows.Forms.Label labelGrid;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UITabPage uiTabPage1;
		private AlteRix.PTMUI.UIPanel uiPanel3;
		private ZalmeRel.ALVORIAEntityControls.UCEntityPortfolioReport ucEntityPortfolioReport1;
		private ZalmeRel.ALVORIAEntityControls.UCEntityPortfolio ucEntityPortfolio1;

		private System.ComponentModel.Container components = null;

		public FormMainPortfolio()
		{
			InitializeComponent();

			// Key column used to navigate the grid and read its values; it matches the
			// EntityPrimaryKeyName given to both panes in the designer.
			m_EntityPKColName = "PortfolioId";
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
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.uiPanel3 = new AlteRix.PTMUI.UIPanel();
			this.ucEntityPortfolioReport1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPortfolioReport();
			this.ucEntityPortfolio1 = new ZalmeRel.ALVORIAEntityControls.UCEntityPortfolio();
			this.uiTabPage1 = new AlteRix.PTMUI.UITabPage();
			this.splitter1 = new System.Windows.Forms.Panel();
			this.labelGrid = new System.Windows.Forms.Label();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel2.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.uiPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.uiPanel1);
			this.panel2.Controls.Add(this.splitter1);
			this.panel2.Controls.Add(this.labelGrid);
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Controls.Add(this.UICaption1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.DockPadding.All = 5;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(594, 544);
			this.panel2.TabIndex = 29;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.UIPanel2);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(584, 334);
			this.uiPanel1.TabIndex = 23;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.uiPanel3);
			this.UIPanel2.Controls.Add(this.uiTabPage1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.DockPadding.All = 1;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(584, 334);
			this.UIPanel2.TabIndex = 23;
			// 
			// uiPanel3
			// 
			this.uiPanel3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel3.Controls.Add(this.ucEntityPortfolioReport1);
			this.uiPanel3.Controls.Add(this.ucEntityPortfolio1);
			this.uiPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel3.DockPadding.Top = 1;
			this.uiPanel3.Location = new System.Drawing.Point(1, 21);
			this.uiPanel3.Name = "uiPanel3";
			this.uiPanel3.Size = new System.Drawing.Size(582, 312);
			this.uiPanel3.TabIndex = 23;
			// 
			// ucEntityPortfolioReport1
			// 
			this.ucEntityPortfolioReport1.BackColor = System.Drawing.Color.White;
			this.ucEntityPortfolioReport1.DockPadding.All = 5;
			this.ucEntityPortfolioReport1.EntityDataIsModified = false;
			this.ucEntityPortfolioReport1.EntityForeignKeyValue = "";
			this.ucEntityPortfolioReport1.EntityPrimaryKeyName = "PortfolioId";
			this.ucEntityPortfolioReport1.EntityPrimaryKeyValue = "";
			this.ucEntityPortfolioReport1.Location = new System.Drawing.Point(502, 136);
			this.ucEntityPortfolioReport1.Name = "ucEntityPortfolioReport1";
			this.ucEntityPortfolioReport1.Size = new System.Drawing.Size(61, 54);
			this.ucEntityPortfolioReport1.TabIndex = 3;
			this.ucEntityPortfolioReport1.Visible = false;
			// 
			// ucEntityPortfolio1
			// 
			this.ucEntityPortfolio1.AutoScroll = true;
			this.ucEntityPortfolio1.BackColor = System.Drawing.Color.White;
			this.ucEntityPortfolio1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucEntityPortfolio1.EntityDataIsModified = false;
			this.ucEntityPortfolio1.EntityForeignKeyValue = "";
			this.ucEntityPortfolio1.EntityPrimaryKeyName = "PortfolioId";
			this.ucEntityPortfolio1.EntityPrimaryKeyValue = "";
			this.ucEntityPortfolio1.Location = new System.Drawing.Point(0, 1);
			this.ucEntityPortfolio1.Name = "ucEntityPortfolio1";
			this.ucEntityPortfolio1.Size = new System.Drawing.Size(582, 311);
			this.ucEntityPortfolio1.TabIndex = 2;
			// 
			// uiTabPage1
			// 
			this.uiTabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.uiTabPage1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.Size = new System.Drawing.Size(582, 20);
			this.uiTabPage1.TabIndex = 22;
			this.uiTabPage1.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarItemBorderColor = System.Drawing.SystemColors.Control;
			this.uiTabPage1.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarSelectedItem = "";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(5, 359);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(584, 5);
			this.splitter1.TabIndex = 18;
			// 
			// labelGrid
			// 
			this.labelGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.labelGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelGrid.Location = new System.Drawing.Point(5, 364);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(584, 23);
			this.labelGrid.TabIndex = 20;
			this.labelGrid.Tag = "1083";
			this.labelGrid.Text = "1083";
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(5, 387);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(584, 152);
			this.gridControl1.TabIndex = 3;
			this.gridControl1.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(584, 20);
			this.UICaption1.TabIndex = 1;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4005";
			// 
			// FormMainPortfolio
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(594, 544);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMainPortfolio";
			this.Tag = "4005";
			this.Text = "4005";
			this.Load += new System.EventHandler(this.FormMainPortfolio_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel2.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.uiPanel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Load data, resources, other event handles
		/// <summary>
		/// The order matters: the grid is filled before NavigateToRecord, and LoadPortFolioData
		/// runs after navigation so both panes get the navigated row's key. Grid and Closing
		/// handlers are attached only after this first load.
		/// </summary>
		private void FormMainPortfolio_Load(object sender, System.EventArgs e)
		{
			PTMGUIDecorator oS = PTMGUIDecorator.Instance;

			// Create the caption for this screen
			m_Title = oS.GetResourceDef(UICaption1.Tag.ToString()).resourceText;
			UICaption1.Image = oS.GraphicResourceLibrary.GetImage(oS.GetResourceDef(UICaption1.Tag.ToString()));
			UICaption1.Text =  m_Title;

			// Decorate the grid
			oS.DecorateGridAndInitColumns(this.gridControl1, "Portfolio", false);

			// Create and populate the toolbar with appropriate resources
			ArrayList arrToolbarItems = new ArrayList(new string[] { "1011", "1012", "1013", "1160", "1014" });
			// Shortcuts pair with the tags above by position: Ctrl+N with 1011 (wizard), Ctrl+S
			// with 1012 (save), Ctrl+Del with 1013 (delete), Ctrl+F1 with 1160 (help), Ctrl+W with
			// 1014 (close). Both lists must keep the same length and order.
			ArrayList arrToolbarItemsShortcuts = new ArrayList(new Object[] {Shortcut.CtrlN,
																				Shortcut.CtrlS,
																				Shortcut.CtrlDel,
																				Shortcut.CtrlF1,
																				Shortcut.CtrlW});
			CreateToolbar(arrToolbarItems, arrToolbarItemsShortcuts, this.uiPanel1);

			// Load the screen with data from the database
			EntityDataLoadPortfolioGrid();

			// Navigate to the desired PK and populate the entity with data
			NavigateToRecord(this.gridControl1, m_EntityPKColName, PTMCSession.SessionInstance.Portfolio.PortfolioID);

			// Tabs: the portfolio details and its report header lines and logo
			uiTabPage1.ToolbarItemAddRange(new ArrayList(new string[]{"1381", "1382"}), false);
			// Starting on "1381" matches the designer state, where the detail pane is visible and
			// the report pane hidden.
			uiTabPage1.ToolbarSelectedItem = "1381";
			uiTabPage1.TabPageEvent += new PTMEClickEventHandler(this.EventHandlerTabPageEventMain);

			// Decorate the dynamic layout of entities, reports 
			ucEntityPortfolio1.DecorateLayout();
			ucEntityPortfolioReport1.DecorateLayout();

			LoadPortFolioData();

			// Add the event handling so that we know when to react
			gridControl1.DoubleClick += new System.EventHandler(EventHandlerGridMouse);
			gridControl1.Click += new System.EventHandler(EventHandlerGridMouse);
			gridControl1.KeyUp += new KeyEventHandler(gridControl1_KeyUp);
			this.Closing += new CancelEventHandler(this.FormMainPortfolio_Closing);

			// Modify the visual appearance and the sizes of the grid for smooth continuation
			this.gridControl1.Height = 130;
			GridFormatAndCustomize(this.gridControl1, labelGrid);

			// Setup the current entity
			this.m_CurrentEntity = this.ucEntityPortfolio1;

		}

		/// <summary>
		/// Each tab tag maps to one pane. An unknown tag throws, so a tag added in
		/// ToolbarItemAddRange needs a case here.
		/// </summary>
		private void EventHandlerTabPageEventMain(object sender, PTMEControlEventArgs e)
		{
			switch (e.ControlTag)
			{
				case "1381": // Toggle Detail / Report, show ucEntityPortfolio 
					this.ShowHidePane(false);
					break;
				case "1382": // Toggle Detail / Report, show ucEntityPortfolioReport 
					this.ShowHidePane(true);
					break;
				default:
					throw (new Exception("What tag??? Did you changed a tag in the layout without looking here?"));
			}
		}

		/// <summary>
		/// The left join keeps portfolios whose OwnerId has no matching owner type. When the table
		/// is empty, the session portfolio is replaced by a fresh PTMCPortfolio, so it no longer
		/// refers to a row the grid lacks.
		/// </summary>
		private void EntityDataLoadPortfolioGrid()
		{
			PTMDBAccess oS = new PTMDBAccess();
			string sql = @"
	select
	*
	from
		Portfolio
		left join TypePortfolioOwner
			on Portfolio.OwnerId = TypePortfolioOwner.PortfolioOwnerId
	";

			DataTable tbl = oS.TableDataLoadFreeSQL(sql, "Portfolio", null);

			FillGridWithData(this.gridControl1, tbl, true);

			if (tbl.Rows.Count == 0)
			{
				PTMCSession.SessionInstance.Portfolio = new PTMCPortfolio();
			}
		}

		/// <summary>
		/// Validate runs first so the focused editor commits its value before a save or delete. Any
		/// exception becomes an error message box, and the cursor is reset in finally.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e)
		{
			if (e.Item.Tag == null) return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.Validate();
				switch (e.Item.Tag.ToString())
				{
					case "1160":
						HelpHandle(this.Tag.ToString());
						break;
					case "1014":
						Close();
						break;
					case "1011":
						#region Portfolio - New (Wizzard)
						FormDialogWizzard formDialogWizzard = new FormDialogWizzard();
						formDialogWizzard.ShowDialog(this);
						string PortfolioId = formDialogWizzard.PortfolioId;
						formDialogWizzard.Dispose();
						formDialogWizzard = null;
						// An empty PortfolioId from the wizard leaves the grid and panes
						// unchanged. Otherwise the grid is refilled and positioned on the new row
						// before the panes load it.
						if (PortfolioId.Length == 0)
							break;

						EntityDataLoadPortfolioGrid();
						NavigateToRecord(this.gridControl1, m_EntityPKColName, PortfolioId);
						LoadPortFolioData();
						#endregion
						break;
					case "1013":
						#region Portfolio - Delete
						DataTable tblPF = this.gridControl1.DataSource as DataTable;

						// Nothing happens without a row or when either check declines. After a
						// delete, the panes load whatever row the refilled grid is on, and the
						// form closes once no portfolio is left.
						if (tblPF == null || tblPF.Rows.Count == 0) break;
						if (CheckForExistingRecord(PTMGUIDecorator.Instance.GetResourceDef("Portfolio").resourceText) == false) break;
						if (ConfirmDeleteBase(PTMGUIDecorator.Instance.GetResourceDef("Portfolio").resourceText) == false) break;

						if (ucEntityPortfolio1.EntityDataDelete() == true)
						{
							EntityDataLoadPortfolioGrid();
							LoadPortFolioData();
							tblPF = this.gridControl1.DataSource as DataTable;
							if (tblPF == null || tblPF.Rows.Count == 0) this.Close();
						}
						#endregion
						break;
					case "1012":
						#region Portfolio - Save
						this.SaveEntity();
						#endregion
						break;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region Specific used by this class
		/// <summary>
		/// The report pane is saved only after the details save succeeds. Both panes then reload
		/// using the details pane's key, and the grid is refilled and repositioned on that key so
		/// the saved row stays selected. Returns false when the details save fails, which lets
		/// Closing keep the form open.
		/// </summary>
		private bool SaveEntity()
		{
			bool result = false;
			int len = ucEntityPortfolio1.EntityPrimaryKeyValue.Length;
			if (ucEntityPortfolio1.EntityDataSave())
			{
				ucEntityPortfolioReport1.EntityDataSave();
				ucEntityPortfolio1.EntityDataLoad(ucEntityPortfolio1.EntityPrimaryKeyValue);
				ucEntityPortfolioReport1.EntityDataLoad(ucEntityPortfolio1.EntityPrimaryKeyValue);
				EntityDataLoadPortfolioGrid();

				m_EntityPKColValue = ucEntityPortfolio1.EntityPrimaryKeyValue;
				NavigateToRecord(this.gridControl1, m_EntityPKColName, m_EntityPKColValue);
				this.UICaption1.Text = m_Title + " - '" + GetEntityColumnValue(this.gridControl1, "Description") + "'";
				result = true;
			}
			return result;
		}

		/// <summary>
		/// For a GridView, TestForValidClick filters out clicks that should not change the record.
		/// If the panes held a record with an empty key before the move, the grid is refilled from
		/// the database and repositioned on the newly chosen key.
		/// </summary>
		private void EventHandlerGridMouse(object sender, System.EventArgs e)
		{
			if (this.gridControl1.MainView is DevExpress.XtraGrid.Views.Grid.GridView)
				if (TestForValidClick(e) == false) return;
			if (CanChangeCurrentRecord(this.gridControl1) == true)
			{
				bool NewEntry = (m_EntityPKColValue.Length == 0);
				LoadPortFolioData();
				if (NewEntry == true)
				{
					EntityDataLoadPortfolioGrid();
					NavigateToRecord(this.gridControl1, m_EntityPKColName, m_EntityPKColValue);
				}
			}
		}

		/// <summary>
		/// Both panes receive the same key read from the grid's focused row. The caption is the
		/// title followed by the row's Description in quotes, e.g. a Description of Growth gives
		/// the title + " - 'Growth'".
		/// </summary>
		private void LoadPortFolioData()
		{
			m_EntityPKColValue = GetEntityColumnValue(this.gridControl1, m_EntityPKColName);
			ucEntityPortfolio1.EntityDataLoad(m_EntityPKColValue);
			ucEntityPortfolioReport1.EntityDataLoad(m_EntityPKColValue);
			this.UICaption1.Text = m_Title + " - '" + GetEntityColumnValue(this.gridControl1, "Description") + "'";
		}

		/// <summary>
		/// Cancel keeps the form open. Yes saves, and closing is cancelled when that save fails.
		/// Any other answer closes without saving.
		/// </summary>
		private void FormMainPortfolio_Closing(object sender, CancelEventArgs e)
		{
			DialogResult dlgRes = ContinueOperationRegardlessModifiedData();
			if (dlgRes == DialogResult.Cancel)
				e.Cancel = true;
			if (dlgRes == DialogResult.Yes)
				e.Cancel = !SaveEntity();
		}

		/// <summary>
		/// Runs on KeyUp, after the grid has already moved its focused row, then follows the same
		/// reload steps as the mouse handler.
		/// </summary>
		private void gridControl1_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				if (CanChangeCurrentRecord(this.gridControl1) == true)
				{
					bool NewEntry = (m_EntityPKColValue.Length == 0);
					LoadPortFolioData();
					if (NewEntry == true)
					{
						EntityDataLoadPortfolioGrid();
						NavigateToRecord(this.gridControl1, m_EntityPKColName, m_EntityPKColValue);
					}
				}
			}
		}

		/// <summary>
		/// The report pane has no dock in the designer and only a small size, so setting Fill makes
		/// whichever pane is shown occupy uiPanel3. m_CurrentEntity is pointed at the shown pane.
		/// </summary>
		private void ShowHidePane(bool showReportData)
		{
			UCEntityBase pnlShow = this.ucEntityPortfolio1;
			UCEntityBase pnlHide = this.ucEntityPortfolioReport1;

			if (showReportData)
			{
				pnlShow = ucEntityPortfolioReport1;
				pnlHide = ucEntityPortfolio1;
			}

			pnlHide.Visible = false;
			pnlShow.Visible = true;
			pnlShow.Dock = DockStyle.Fill;
			m_CurrentEntity = pnlShow;
		}
		#endregion
	}
}

/*
 * Finds .mdb database backups in the configured backup folder and the program folder and reads
 * each one's SysVersion row to list its date and comment. It restores the file the user picks from
 * the grid or through a file dialog. Load decorates the grid, fills it through EntityDataLoad and
 * then wires the buttons; a double-click and the restore button both pass the focused row's file
 * path to RestoreDatabase. RestoreDatabase checks that the file exists, asks for confirmation and
 * hands the file to ALVORIAUtilsDBBackupRestore. On success it closes the hosting form with
 * DialogResult.OK.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Lists the database backups of the backup folder with the date and comment that each keeps
	/// in its SysVersion row, or takes another file, and restores the chosen one.
	/// </summary>
	public class UCRestoreDatabase : UCEntityBase
	{
		private const string	GRID_NAME		= "RestoreDatabase";
		/// <summary>
		/// Column holding each backup's full path; it is the table's primary key and the value
		/// restore reads from the focused row.
		/// </summary>
		private const string	COL_BACKUP_FILE	= "backupfile";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonBrowse;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRestore;
		private System.ComponentModel.Container components = null;

		public UCRestoreDatabase()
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
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.simpleButtonBrowse = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonRestore = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(5, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(590, 20);
			this.label1.TabIndex = 0;
			this.label1.Tag = "1708";
			this.label1.Text = "1708";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(5, 25);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(590, 200);
			this.panel2.TabIndex = 1;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(590, 200);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Text = "gridControl1";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.simpleButtonBrowse);
			this.panel1.Controls.Add(this.simpleButtonRestore);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.DockPadding.Top = 6;
			this.panel1.Location = new System.Drawing.Point(5, 225);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(590, 34);
			this.panel1.TabIndex = 2;
			// 
			// simpleButtonBrowse
			// 
			this.simpleButtonBrowse.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonBrowse.Dock = System.Windows.Forms.DockStyle.Left;
			this.simpleButtonBrowse.Location = new System.Drawing.Point(0, 6);
			this.simpleButtonBrowse.Name = "simpleButtonBrowse";
			this.simpleButtonBrowse.Size = new System.Drawing.Size(110, 28);
			this.simpleButtonBrowse.StyleController = this.styleControllerButton;
			this.simpleButtonBrowse.TabIndex = 1;
			this.simpleButtonBrowse.Tag = "1709";
			this.simpleButtonBrowse.Text = "1709";
			// 
			// simpleButtonRestore
			// 
			this.simpleButtonRestore.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRestore.Dock = System.Windows.Forms.DockStyle.Right;
			this.simpleButtonRestore.Location = new System.Drawing.Point(480, 6);
			this.simpleButtonRestore.Name = "simpleButtonRestore";
			this.simpleButtonRestore.Size = new System.Drawing.Size(110, 28);
			this.simpleButtonRestore.StyleController = this.styleControllerButton;
			this.simpleButtonRestore.TabIndex = 2;
			this.simpleButtonRestore.Tag = "1710";
			this.simpleButtonRestore.Text = "1710";
			// 
			// UCRestoreDatabase
			// 
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.DockPadding.All = 5;
			this.Name = "UCRestoreDatabase";
			this.Size = new System.Drawing.Size(600, 264);
			this.Load += new System.EventHandler(this.UCRestoreDatabase_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void UCRestoreDatabase_Load(object sender, System.EventArgs e)
		{
			// In the designer the control stops here, before any settings, folders or database are
			// touched.
			if (this.DesignMode)
			{
				return;
			}
			base.DecorateLayout();
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, GRID_NAME, false);
			// The key argument is ignored; the list is built from the folders alone.
			EntityDataLoad("");

			simpleButtonBrowse.Click += new EventHandler(simpleButtonBrowse_Click);
			simpleButtonRestore.Click += new EventHandler(simpleButtonRestore_Click);
			// A double-click on the grid restores the focused backup, the same as the restore
			// button.
			gridControl1.DoubleClick += new EventHandler(simpleButtonRestore_Click);
		}

		/// <summary>
		/// Fills the grid with the backups of the backup folder; a file that is no database of
		/// the program is left out.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			DataTable dtBackups = new DataTable(GRID_NAME);
			dtBackups.Columns.Add(COL_BACKUP_FILE, typeof(String));
			dtBackups.Columns.Add("VersionBackupDate", typeof(DateTime));
			dtBackups.Columns.Add("VersionBackupComment", typeof(String));
			// The path column is the primary key so Rows.Find can skip a file met twice, as when
			// the backup folder is the program folder.
			dtBackups.PrimaryKey = new DataColumn[] { dtBackups.Columns[0] };

			PTMCSession session = PTMCSession.SessionInstance;
			foreach (string folder in BackupFolders())
			{
				foreach (string file in Directory.GetFiles(folder, "*.mdb"))
				{
					string name = Path.GetFileName(file);
					// The live database files, matched by name and ignoring case, are never
					// offered as backups.
					if (name.ToLower() == session.DataBaseFileNamePro.ToLower() || name.ToLower() == session.DataBaseFileNameReg.ToLower()) continue;
					if (dtBackups.Rows.Find(file) != null) continue;
					// A file that cannot be opened, or has no SysVersion row, gives null and is
					// left out.
					DataRow version = ReadBackupVersion(file);
					if (version == null) continue;
					dtBackups.Rows.Add(new object[] { file, version["VersionBackupDate"], version["VersionBackupComment"] });
				}
			}
			// m_EntityData holds the same table the grid shows.
			m_EntityData.Tables.Clear();
			m_EntityData.Tables.Add(dtBackups);
			FillGridWithData(gridControl1, dtBackups, false);
		}

		/// <summary>
		/// The backup folder of the settings and the program's folder.
		/// </summary>
		private static ArrayList BackupFolders()
		{
			ArrayList folders = new ArrayList();
			string backupPath = PTMCSettingsProvider.Settings.DatabaseBackupPath;
			// The backup folder comes first when it is set and exists, so index 0 is where the
			// browse dialog opens. The program folder is always added, so the list is never empty.
			if (backupPath != null && backupPath.Length != 0 && Directory.Exists(backupPath)) folders.Add(backupPath);
			folders.Add(PTMCSession.SessionInstance.ApplicationRootFolder);
			return folders;
		}

		private static DataRow ReadBackupVersion(string file)
		{
			OleDbConnection conn = null;
			try
			{
				// The backup's path fills {0} of the session's connection string format.
				conn = new OleDbConnection(String.Format(PTMCSession.DBConnectionString, file));
				conn.Open();
				DataTable dt = new PTMDBAccess(conn).TableDataLoad("SysVersion", null, false);
				// Only the first SysVersion row is used.
				return dt.Rows.Count == 0 ? null : dt.Rows[0];
			}
			catch
			{
				// Any error, such as a file that is no database or is locked, makes the file count
				// as no backup.
				return null;
			}
			finally
			{
				// The connection is disposed whether reading succeeded or not.
				if (conn != null) conn.Dispose();
			}
		}

		private void simpleButtonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "Database backups (*.mdb)|*.mdb|All files (*.*)|*.*";
			fileDialog.InitialDirectory = (string)BackupFolders()[0];
			if (fileDialog.ShowDialog(this) == DialogResult.OK)
			{
				RestoreDatabase(fileDialog.FileName);
			}
			fileDialog.Dispose();
		}

		private void simpleButtonRestore_Click(object sender, EventArgs e)
		{
			RestoreDatabase(GetEntityColumnValue(gridControl1, COL_BACKUP_FILE));
		}

		/// <summary>
		/// Restores the given backup after the user confirms; true when it was restored.
		/// </summary>
		public bool RestoreDatabase(string backupFile)
		{
			PTMGUIDecorator decorator = PTMGUIDecorator.Instance;
			// A missing, empty or nonexistent path shows a warning and restores nothing.
			if (backupFile == null || backupFile.Length == 0 || !File.Exists(backupFile))
			{
				MessageBox.Show(this, decorator.GetResourceDefFormated("5201"), decorator.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			string fileName = Path.GetFileName(backupFile);
			// The question defaults to No (Button2), so pressing Enter alone does not restore.
			if (MessageBox.Show(this, String.Format(decorator.GetResourceDefFormated("5202"), fileName), decorator.GetApplicationTitle,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return false;
			}

			Cursor = Cursors.WaitCursor;
			bool restored = new ALVORIAUtilsDBBackupRestore().DatabaseRestore(backupFile);
			Cursor = Cursors.Default;
			if (restored)
			{
				MessageBox.Show(this, String.Format(decorator.GetResourceDefFormated("5203"), fileName), decorator.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				// After a successful restore a host form is closed with DialogResult.OK; a control
				// without a parent form stays as it is.
				if (ParentForm != null)
				{
					ParentForm.DialogResult = DialogResult.OK;
					ParentForm.Close();
				}
			}
			return restored;
		}
	}
}

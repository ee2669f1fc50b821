/*
 * Lets the user choose the folder used for database backups. On Load the read-only box shows the
 * saved DatabaseBackupPath, or the application root folder when that setting is empty. The browse
 * button opens a FolderBrowserDialog started at the current text and copies the chosen folder back
 * into the box. EntityDataSave writes the box's text into the settings, so a change persists only
 * when the host calls it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;

using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using ALVORIAUtilsCommon = AlteRix.PTMUtils.PTMUtilsCommon;

using ZalmeRel.ALVORIAReports.ReportForms;
using ZalmeRel.PTMReports.ReportClasses;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for UCSettingsBackupPath.
	/// </summary>
	public class UCSettingsBackupPath : UCEntityBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UCSettingsBackupPath()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label1.Location = new System.Drawing.Point(10, 140);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(368, 79);
			this.label1.TabIndex = 74;
			this.label1.Text = @"You can specify the location where you want to save your backup files. By entering a backup path in this section, you will not need to navigate to your preferred location every time you wish to back up your data.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(10, 10);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(368, 18);
			this.panel2.TabIndex = 75;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = System.Windows.Forms.DockStyle.Left;
			this.label3.Location = new System.Drawing.Point(0, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 16);
			this.label3.TabIndex = 72;
			this.label3.Tag = "1364";
			this.label3.Text = "1364";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.simpleButton1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.DockPadding.Bottom = 20;
			this.panel1.DockPadding.Top = 5;
			this.panel1.Location = new System.Drawing.Point(10, 49);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(368, 52);
			this.panel1.TabIndex = 77;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Dock = System.Windows.Forms.DockStyle.Right;
			this.simpleButton1.Location = new System.Drawing.Point(276, 5);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(92, 27);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 48;
			this.simpleButton1.Tag = "1204";
			this.simpleButton1.Text = "1204";
			// 
			// textEdit1
			// 
			this.textEdit1.Dock = System.Windows.Forms.DockStyle.Top;
			this.textEdit1.EditValue = "1364";
			this.textEdit1.Location = new System.Drawing.Point(10, 28);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.ReadOnly = true;
			this.textEdit1.Size = new System.Drawing.Size(368, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 76;
			this.textEdit1.Tag = "1364";
			// 
			// UCSettingsBackupPath
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label1);
			this.DockPadding.All = 10;
			this.Name = "UCSettingsBackupPath";
			this.Size = new System.Drawing.Size(388, 229);
			this.Load += new System.EventHandler(this.UCSettingsBackupPath_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	
		#region Events
		private void UCSettingsBackupPath_Load(object sender, System.EventArgs e)
		{
			// In the designer it returns before touching settings, the session or DecorateLayout.
			if (this.DesignMode)
			{
				return;
			}	
			base.DecorateLayout();
			
			textEdit1.Text = ALVORIAUtilsCommon.PTMCSettingsProvider.Settings.DatabaseBackupPath;
			if (textEdit1.Text.Length == 0)
			{
				// This fallback also means a later EntityDataSave stores the root folder as the
				// backup path even if the user never browsed.
				textEdit1.Text = ALVORIAUtilsCommon.PTMCSession.SessionInstance.ApplicationRootFolder;
			}
			// Read-only, so the browse dialog is the only way to change the path.
			textEdit1.Properties.ReadOnly = true;

			simpleButton1.Click +=new EventHandler(simpleButton1_Click);

			// Replaces the "1364" placeholder with the explanation; the leading line break moves
			// it down one line.
			label3.Text = "\r\nYou can specify the location where you want to save your backup files. \r\nBy entering a backup path in this section, you will not need to navigate to your preferred location every time you wish to back up your data.";
		}
		#endregion

		#region EntityOverrides
		/// <summary>
		/// Update the setting at the end of the saving operation
		/// </summary>
		/// <returns></returns>
		public override bool EntityDataSave()
		{
			// Always reports success; the text is saved as is, with no check that the folder
			// exists.
			ALVORIAUtilsCommon.PTMCSettingsProvider.Settings.DatabaseBackupPath = textEdit1.Text;
			return true;
		}	
		#endregion

		#region Private Code

		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			try
			{
				FolderBrowserDialog fileDialog = new FolderBrowserDialog();
				fileDialog.ShowNewFolderButton = true;
				// Seeding SelectedPath opens the dialog at the current path.
				fileDialog.SelectedPath  = textEdit1.Text;

				if (fileDialog.ShowDialog(this) == DialogResult.Cancel)
				{
					return;
				}
				else
				{
					// Any exception from the dialog is swallowed by the empty catch, leaving the
					// current path unchanged.
					textEdit1.Text = fileDialog.SelectedPath;
				}
			}
			catch
			{
				// do nothing
			}
		}
		#endregion 
	}
}

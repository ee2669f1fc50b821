/*
 * Shows a fixed-size restore dialog whose tab strip switches between two restore controls,
 * ucRestoreDatabase1 and ucRestoreGallery1, which sit together in uiPanel2 under the tab strip.
 * InitializeComponent builds the layout. The Load handler then fills the tab strip with the tags
 * "1452" and "1453" and subscribes EventHandlerTabPageEventMain. That handler swaps which control
 * is shown, so that one of the two at a time is visible and docked to fill the panel.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ZalmeRel.ALVORIAEntityControls;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;

#endregion

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormDialogRestore.
	/// </summary>
	public class FormDialogRestore : FormBaseEntity
	{
		#region

		private Panel panel1;
		private UIPanel uiPanel1;
		private UIPanel uiPanel2;
		private UITabPage uiTabPage1;
		private UICaption label1;
		private UCRestoreGallery ucRestoreGallery1;
		private UCRestoreDatabase ucRestoreDatabase1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion


		#region Constructors and Destructors

		public FormDialogRestore()
		{
			//
			// Required for Windows Form Designer support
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			panel1 = new Panel();
			uiPanel1 = new UIPanel();
			uiPanel2 = new UIPanel();
			ucRestoreDatabase1 = new UCRestoreDatabase();
			ucRestoreGallery1 = new UCRestoreGallery();
			uiTabPage1 = new UITabPage();
			label1 = new UICaption();
			((ISupportInitialize) (m_EntityData)).BeginInit();
			((ISupportInitialize) (styleControllerButton)).BeginInit();
			((ISupportInitialize) (styleControllerCheckBox)).BeginInit();
			((ISupportInitialize) (styleControllerInputText)).BeginInit();
			((ISupportInitialize) (styleControllerInputNumber)).BeginInit();
			((ISupportInitialize) (styleControllerInputTextRO)).BeginInit();
			((ISupportInitialize) (styleControllerInputNumberRO)).BeginInit();
			panel1.SuspendLayout();
			uiPanel1.SuspendLayout();
			uiPanel2.SuspendLayout();
			SuspendLayout();
			// 
			// panel1
			// 
			panel1.Controls.Add(uiPanel1);
			panel1.Controls.Add(label1);
			panel1.Dock = DockStyle.Fill;
			panel1.DockPadding.All = 5;
			panel1.Location = new Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new Size(620, 350);
			panel1.TabIndex = 1;
			// 
			// uiPanel1
			// 
			uiPanel1.BackColor = Color.White;
			uiPanel1.BorderColor = Color.FromArgb(((Byte) (153)), ((Byte) (153)), ((Byte) (153)));
			uiPanel1.Controls.Add(uiPanel2);
			uiPanel1.Dock = DockStyle.Fill;
			uiPanel1.Location = new Point(5, 25);
			uiPanel1.Name = "uiPanel1";
			uiPanel1.Size = new Size(610, 320);
			uiPanel1.TabIndex = 7;
			// 
			// uiPanel2
			// 
			uiPanel2.BackColor = Color.White;
			uiPanel2.BorderColor = Color.FromArgb(((Byte) (153)), ((Byte) (153)), ((Byte) (153)));
			uiPanel2.Controls.Add(ucRestoreDatabase1);
			uiPanel2.Controls.Add(ucRestoreGallery1);
			uiPanel2.Controls.Add(uiTabPage1);
			uiPanel2.Dock = DockStyle.Fill;
			uiPanel2.DockPadding.All = 1;
			uiPanel2.Location = new Point(0, 0);
			uiPanel2.Name = "uiPanel2";
			uiPanel2.Size = new Size(610, 320);
			uiPanel2.TabIndex = 6;
			// 
			// ucRestoreDatabase1
			// 
			ucRestoreDatabase1.BackColor = Color.White;
			ucRestoreDatabase1.DockPadding.All = 5;
			ucRestoreDatabase1.EntityDataIsModified = false;
			ucRestoreDatabase1.EntityForeignKeyValue = "";
			ucRestoreDatabase1.EntityPrimaryKeyName = "";
			ucRestoreDatabase1.EntityPrimaryKeyValue = "";
			ucRestoreDatabase1.Location = new Point(11, 164);
			ucRestoreDatabase1.Name = "ucRestoreDatabase1";
			ucRestoreDatabase1.Size = new Size(303, 122);
			ucRestoreDatabase1.TabIndex = 12;
			// 
			// ucRestoreGallery1
			// 
			ucRestoreGallery1.BackColor = Color.White;
			ucRestoreGallery1.DockPadding.All = 5;
			ucRestoreGallery1.EntityDataIsModified = false;
			ucRestoreGallery1.EntityForeignKeyValue = "";
			ucRestoreGallery1.EntityPrimaryKeyName = "";
			ucRestoreGallery1.EntityPrimaryKeyValue = "";
			ucRestoreGallery1.Location = new Point(296, 33);
			ucRestoreGallery1.Name = "ucRestoreGallery1";
			ucRestoreGallery1.Size = new Size(300, 123);
			ucRestoreGallery1.TabIndex = 11;
			// 
			// uiTabPage1
			// 
			uiTabPage1.BackColor = Color.White;
			uiTabPage1.Dock = DockStyle.Top;
			uiTabPage1.Location = new Point(1, 1);
			uiTabPage1.Name = "uiTabPage1";
			uiTabPage1.Size = new Size(608, 22);
			uiTabPage1.TabIndex = 10;
			uiTabPage1.ToolbarItemBackColor = Color.Empty;
			uiTabPage1.ToolbarItemBorderColor = Color.White;
			uiTabPage1.ToolbarItemForeColor = Color.Empty;
			uiTabPage1.ToolbarSelectedItem = "";
			// 
			// label1
			// 
			label1.BackColor = Color.Gray;
			label1.Dock = DockStyle.Top;
			label1.ForeColor = Color.White;
			label1.Image = null;
			label1.Location = new Point(5, 5);
			label1.Name = "label1";
			label1.Size = new Size(610, 20);
			label1.TabIndex = 6;
			label1.TabStop = false;
			label1.Tag = "1198";
			// 
			// FormDialogRestore
			// 
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(620, 350);
			Controls.Add(panel1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormDialogRestore";
			Tag = "4040";
			Text = "4040";
			Load += new EventHandler(FormDialogRestore_Load);
			((ISupportInitialize) (m_EntityData)).EndInit();
			((ISupportInitialize) (styleControllerButton)).EndInit();
			((ISupportInitialize) (styleControllerCheckBox)).EndInit();
			((ISupportInitialize) (styleControllerInputText)).EndInit();
			((ISupportInitialize) (styleControllerInputNumber)).EndInit();
			((ISupportInitialize) (styleControllerInputTextRO)).EndInit();
			((ISupportInitialize) (styleControllerInputNumberRO)).EndInit();
			panel1.ResumeLayout(false);
			uiPanel1.ResumeLayout(false);
			uiPanel2.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion


		#region Event Handling Methods

		/// <summary>
		/// Tag "1452" shows the database control and tag "1453" shows the gallery control; any
		/// other tag leaves the layout unchanged. In each branch the control being hidden has its
		/// Dock set to None before the other is set to Fill, so only one control claims the space
		/// below the tab strip.
		/// </summary>
		private void EventHandlerTabPageEventMain(object sender, PTMEControlEventArgs e)
		{
			// An event without a tag carries no selection, so the current view is kept.
			if (e.ControlTag == null)
			{
				return;
			}

			if (e.ControlTag == "1452")
			{
				ucRestoreGallery1.Dock = DockStyle.None;
				ucRestoreGallery1.Visible = false;

				ucRestoreDatabase1.Visible = true;
				ucRestoreDatabase1.Dock = DockStyle.Fill;
			}

			if (e.ControlTag == "1453")
			{
				ucRestoreDatabase1.Dock = DockStyle.None;
				ucRestoreDatabase1.Visible = false;

				ucRestoreGallery1.Visible = true;
				ucRestoreGallery1.Dock = DockStyle.Fill;
			}
		}


		#endregion


		private void FormDialogRestore_Load(object sender, EventArgs e)
		{
			DecorateLayout();

			// The two tags become the tab strip items and "1452" is preselected. The lines after
			// the subscription show the database control directly, so the opening view matches the
			// preselected tab.
			uiTabPage1.ToolbarItemAddRange(new ArrayList(new string[] {"1452", "1453"}), false);
			uiTabPage1.ToolbarSelectedItem = "1452";
			uiTabPage1.ToolbarItemBackColor = Color.White;
			uiTabPage1.TabPageEvent += new PTMEClickEventHandler(EventHandlerTabPageEventMain);

			ucRestoreGallery1.Dock = DockStyle.None;
			ucRestoreGallery1.Visible = false;

			ucRestoreDatabase1.Visible = true;
			ucRestoreDatabase1.Dock = DockStyle.Fill;
		}
	}
}

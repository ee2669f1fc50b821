/*
 * Shows a selection dialog with a caption, a grid of candidate rows, an optional comment label,
 * and OK and Cancel buttons. The caller sets the inherited selector fields before the form loads:
 * title tag, grid name and data, comment tag, and key column name. The Load handler uses them to
 * fill the caption, build the grid columns and load the rows. Choosing with the OK button or an
 * accepted double-click stores the key value read from the grid in m_EntityPKColValue and closes
 * with DialogResult.OK; the Cancel button closes with DialogResult.Cancel.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;

#endregion

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormDialogSelectorCommon.
	/// </summary>
	public class FormDialogSelectorCommon : FormBaseSelector
	{
		#region

		private Panel panel1;
		private UICaption uiCaption1;
		private UIPanel uiPanel1;
		private Panel panel2;
		private UIButtonBar UIButtonBar1;
		private SimpleButton simpleButton1;
		private SimpleButton simpleButton2;
		private GridControl gridControl1;
		private GridView gridView1;
		private Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion


		#region Constructors and Destructors

		public FormDialogSelectorCommon()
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
			gridControl1 = new GridControl();
			gridView1 = new GridView();
			panel2 = new Panel();
			label1 = new Label();
			UIButtonBar1 = new UIButtonBar();
			simpleButton1 = new SimpleButton();
			simpleButton2 = new SimpleButton();
			uiCaption1 = new UICaption();
			((ISupportInitialize) (styleControllerButton)).BeginInit();
			((ISupportInitialize) (styleControllerCheckBox)).BeginInit();
			((ISupportInitialize) (styleControllerInputText)).BeginInit();
			((ISupportInitialize) (styleControllerInputNumber)).BeginInit();
			((ISupportInitialize) (styleControllerInputTextRO)).BeginInit();
			((ISupportInitialize) (styleControllerInputNumberRO)).BeginInit();
			panel1.SuspendLayout();
			uiPanel1.SuspendLayout();
			((ISupportInitialize) (gridControl1)).BeginInit();
			((ISupportInitialize) (gridView1)).BeginInit();
			panel2.SuspendLayout();
			UIButtonBar1.SuspendLayout();
			SuspendLayout();
			// 
			// panel1
			// 
			panel1.Controls.Add(uiPanel1);
			panel1.Controls.Add(uiCaption1);
			panel1.Dock = DockStyle.Fill;
			panel1.DockPadding.All = 5;
			panel1.Location = new Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new Size(586, 343);
			panel1.TabIndex = 0;
			// 
			// uiPanel1
			// 
			uiPanel1.BackColor = Color.White;
			uiPanel1.BorderColor = Color.FromArgb(((Byte) (153)), ((Byte) (153)), ((Byte) (153)));
			uiPanel1.Controls.Add(gridControl1);
			uiPanel1.Controls.Add(panel2);
			uiPanel1.Dock = DockStyle.Fill;
			uiPanel1.DockPadding.All = 5;
			uiPanel1.Location = new Point(5, 25);
			uiPanel1.Name = "uiPanel1";
			uiPanel1.Size = new Size(576, 313);
			uiPanel1.TabIndex = 5;
			// 
			// gridControl1
			// 
			gridControl1.Dock = DockStyle.Fill;
			// gridControl1.EmbeddedNavigator
			// 
			gridControl1.EmbeddedNavigator.Name = "";
			gridControl1.Location = new Point(5, 5);
			gridControl1.MainView = gridView1;
			gridControl1.Name = "gridControl1";
			gridControl1.Size = new Size(566, 267);
			gridControl1.TabIndex = 31;
			gridControl1.Text = "gridControl1";
			gridView1.GridControl = gridControl1;
			gridView1.Name = "gridView1";
			// 
			// panel2
			// 
			panel2.Controls.Add(UIButtonBar1);
			panel2.Controls.Add(label1);
			panel2.Dock = DockStyle.Bottom;
			panel2.Location = new Point(5, 272);
			panel2.Name = "panel2";
			panel2.Size = new Size(566, 36);
			panel2.TabIndex = 30;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(0, 6);
			label1.Name = "label1";
			label1.Size = new Size(0, 16);
			label1.TabIndex = 30;
			// 
			// UIButtonBar1
			// 
			UIButtonBar1.Controls.Add(simpleButton1);
			UIButtonBar1.Controls.Add(simpleButton2);
			UIButtonBar1.ControlsAreHoriznontal = true;
			UIButtonBar1.ControlsHorizAlignment = HorizontalAlignment.Right;
			UIButtonBar1.Dock = DockStyle.Right;
			UIButtonBar1.Location = new Point(394, 0);
			UIButtonBar1.Name = "UIButtonBar1";
			UIButtonBar1.PaddingOffsetHorizontal = 8;
			UIButtonBar1.PaddingOffsetVertical = 5;
			UIButtonBar1.Size = new Size(172, 36);
			UIButtonBar1.TabIndex = 29;
			// 
			// simpleButton1
			// 
			simpleButton1.ButtonStyle = BorderStyles.HotFlat;
			simpleButton1.Location = new Point(96, 6);
			simpleButton1.Name = "simpleButton1";
			simpleButton1.Size = new Size(76, 23);
			simpleButton1.StyleController = styleControllerButton;
			simpleButton1.TabIndex = 41;
			simpleButton1.Tag = "1001";
			simpleButton1.Text = "1001";
			// 
			// simpleButton2
			// 
			simpleButton2.ButtonStyle = BorderStyles.HotFlat;
			simpleButton2.Location = new Point(12, 6);
			simpleButton2.Name = "simpleButton2";
			simpleButton2.Size = new Size(76, 23);
			simpleButton2.StyleController = styleControllerButton;
			simpleButton2.TabIndex = 42;
			simpleButton2.Tag = "1000";
			simpleButton2.Text = "1000";
			// 
			// uiCaption1
			// 
			uiCaption1.Dock = DockStyle.Top;
			uiCaption1.Image = null;
			uiCaption1.Location = new Point(5, 5);
			uiCaption1.Name = "uiCaption1";
			uiCaption1.Size = new Size(576, 20);
			uiCaption1.TabIndex = 4;
			uiCaption1.TabStop = false;
			uiCaption1.Tag = "4019";
			// 
			// FormDialogSelectorCommon
			// 
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(586, 343);
			Controls.Add(panel1);
			Name = "FormDialogSelectorCommon";
			Tag = "4040";
			Text = "4040";
			Load += new EventHandler(FormDialogSelectorCommon_Load);
			((ISupportInitialize) (styleControllerButton)).EndInit();
			((ISupportInitialize) (styleControllerCheckBox)).EndInit();
			((ISupportInitialize) (styleControllerInputText)).EndInit();
			((ISupportInitialize) (styleControllerInputNumber)).EndInit();
			((ISupportInitialize) (styleControllerInputTextRO)).EndInit();
			((ISupportInitialize) (styleControllerInputNumberRO)).EndInit();
			panel1.ResumeLayout(false);
			uiPanel1.ResumeLayout(false);
			((ISupportInitialize) (gridControl1)).EndInit();
			((ISupportInitialize) (gridView1)).EndInit();
			panel2.ResumeLayout(false);
			UIButtonBar1.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion


		#region Event Handling Methods

		/// <summary>
		/// Each button's text, image and tooltip come from the resource definition looked up by its
		/// Tag. Changing a Tag therefore changes both the button's label and which branch of
		/// simpleButton_Click handles it.
		/// </summary>
		private void FormDialogSelectorCommon_Load(object sender, EventArgs e)
		{
			PTMGUIDecorator penv = PTMGUIDecorator.Instance;
			PTMGUIControl resDef = penv.GetResourceDef(m_SelectorTitleTag);
			uiCaption1.Text = resDef.resourceText;
			uiCaption1.Image = penv.GraphicResourceLibrary.GetImage(resDef);

			penv.DecorateGridAndInitColumns(gridControl1, m_SelectorGridName, false);

			FillGridWithData(gridControl1, m_SelectorGridData, false);

			simpleButton1.DialogResult = DialogResult.Cancel;
			simpleButton2.DialogResult = DialogResult.OK;

			ToolTip tt = new ToolTip();
			tt.InitialDelay = 10;

			simpleButton2.Text = penv.GetResourceDef(simpleButton2.Tag.ToString()).resourceText;
			simpleButton1.Text = penv.GetResourceDef(simpleButton1.Tag.ToString()).resourceText;

			simpleButton1.Image = penv.GraphicResourceLibrary.GetImage16(penv.GetResourceDef(simpleButton1.Tag.ToString()).resourceImageIndex);
			simpleButton2.Image = penv.GraphicResourceLibrary.GetImage16(penv.GetResourceDef(simpleButton2.Tag.ToString()).resourceImageIndex);

			tt.SetToolTip(simpleButton1, penv.GetResourceDef(simpleButton1.Tag.ToString()).resourceTooltip);
			tt.SetToolTip(simpleButton2, penv.GetResourceDef(simpleButton2.Tag.ToString()).resourceTooltip);

			simpleButton1.Click += new EventHandler(simpleButton_Click);
			simpleButton2.Click += new EventHandler(simpleButton_Click);
			gridControl1.DoubleClick += new EventHandler(gridControl1_DoubleClick);

			// m_CommentTag must not be null here; an empty tag leaves the label blank instead of
			// looking up a resource.
			if (m_CommentTag.Length == 0)
			{
				label1.Text = "";
			}
			else
			{
				label1.Text = penv.GetResourceDef(m_CommentTag).resourceText;
			}
		}


		/// <summary>
		/// Dispatches on the button's Tag string. "1000" (the OK button) selects and closes; "1001"
		/// (the Cancel button) closes with the Cancel result assigned in the Load handler; any
		/// other tag is ignored.
		/// </summary>
		private void simpleButton_Click(object sender, EventArgs e)
		{
			SimpleButton btn = sender as SimpleButton;
			switch (btn.Tag.ToString())
			{
				case "1000":
					SelectAndClose();
					break;
				case "1001":
					this.DialogResult = btn.DialogResult;
					Close();
					break;
			}
		}


		/// <summary>
		/// The m_EntityPKColName column value is read from the grid before closing, so it remains
		/// in m_EntityPKColValue for the caller after the dialog returns OK.
		/// </summary>
		private void SelectAndClose()
		{
			m_EntityPKColValue = GetEntityColumnValue(gridControl1, m_EntityPKColName);
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void gridControl1_DoubleClick(object sender, EventArgs e)
		{
			// Only double-clicks that TestForValidClick accepts select a row; any other
			// double-click leaves the dialog open.
			if (TestForValidClick(e))
			{
				SelectAndClose();
			}
		}

		#endregion
	}
}

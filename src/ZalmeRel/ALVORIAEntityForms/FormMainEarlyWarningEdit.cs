/*
 * Hosts an early-warning status editor control in nested panels under a caption strip and drives
 * it from a three-item toolbar. On Load the caption and title are resolved from their Tag resource
 * keys, the toolbar is built and data is loaded. After that, data reloads on the refresh item and
 * on every Activated event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsGUI;
using DevExpress.XtraBars;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormMainEarlyWarningEdit.
	/// </summary>
	public class FormMainEarlyWarningEdit : AlteRix.ALVORIAEntity.FormBaseContainer
	{
		private System.Windows.Forms.Panel panel1;
		private UICaption label1;
		private UIPanel uiPanel1;
		private UIPanel UIPanel2;
		private ZalmeRel.ALVORIAEntityControls.UCEarlyWarningEditStatus ucEarlyWarningEditStatus1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public FormMainEarlyWarningEdit()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.ucEarlyWarningEditStatus1 = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningEditStatus();
			this.label1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(742, 573);
			this.panel1.TabIndex = 0;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.UIPanel2);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(732, 543);
			this.uiPanel1.TabIndex = 8;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.ucEarlyWarningEditStatus1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.DockPadding.All = 1;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(732, 543);
			this.UIPanel2.TabIndex = 2;
			// 
			// ucEarlyWarningEditStatus1
			// 
			this.ucEarlyWarningEditStatus1.BackColor = System.Drawing.Color.White;
			this.ucEarlyWarningEditStatus1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucEarlyWarningEditStatus1.DockPadding.All = 3;
			this.ucEarlyWarningEditStatus1.EntityDataIsModified = false;
			this.ucEarlyWarningEditStatus1.EntityForeignKeyValue = "";
			this.ucEarlyWarningEditStatus1.EntityPrimaryKeyName = "";
			this.ucEarlyWarningEditStatus1.EntityPrimaryKeyValue = "";
			this.ucEarlyWarningEditStatus1.Location = new System.Drawing.Point(1, 1);
			this.ucEarlyWarningEditStatus1.Name = "ucEarlyWarningEditStatus1";
			this.ucEarlyWarningEditStatus1.Size = new System.Drawing.Size(730, 541);
			this.ucEarlyWarningEditStatus1.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Gray;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Image = null;
			this.label1.Location = new System.Drawing.Point(5, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(732, 20);
			this.label1.TabIndex = 7;
			this.label1.TabStop = false;
			this.label1.Tag = "1144";
			// 
			// FormMainEarlyWarningEdit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(742, 573);
			this.Controls.Add(this.panel1);
			this.Name = "FormMainEarlyWarningEdit";
			this.Tag = "4032";
			this.Text = "4032";
			this.Load += new System.EventHandler(this.FormMainEarlyWarningEdit_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		private void FormMainEarlyWarningEdit_Load(object sender, System.EventArgs e)
		{
			ucEarlyWarningEditStatus1.DecorateLayout();
			PTMGUIDecorator theDecorator = PTMGUIDecorator.Instance;
			label1.Text = theDecorator.GetResourceDef(label1.Tag.ToString()).resourceText;
			label1.Image = theDecorator.GraphicResourceLibrary.GetImage(theDecorator.GetResourceDef(label1.Tag.ToString()));
			ArrayList items = new ArrayList(new string[]{"1015", "1160", "1014"});
			// Item tags and shortcuts pair by position, so both lists must keep the same length
			// and order. The tags are the strings the click handler switches on.
			CreateToolbar(items, new ArrayList(new object[]{Keys.F5, Shortcut.CtrlF1, Shortcut.CtrlW }), uiPanel1);
			this.Activated += new System.EventHandler(this.FormMainEarlyWarningEdit_Activated);
			// Mono raises no Activated for an MDI child that is shown, so the grids are filled here too.
			ucEarlyWarningEditStatus1.EntityDataLoad("");
			this.Text = PTMGUIDecorator.Instance.GetResourceDef(this.Tag.ToString()).resourceText;
		}

		/// <summary>
		/// Tags other than the three listed do nothing. An exception from any action is shown in an
		/// error box instead of propagating, and the cursor is reset even then.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e)
		{
			if(e.Item.Tag == null)
				return; //This is not a tool item
			try
			{
				switch(e.Item.Tag.ToString())
				{
					case "1015" : ucEarlyWarningEditStatus1.EntityDataLoad(""); break;
					case "1160" : HelpHandle(this.Tag.ToString()); break;
					case "1014" : Close(); break;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Reloads with an empty argument, the same call that Load and the refresh item make.
		/// </summary>
		private void FormMainEarlyWarningEdit_Activated(object sender, System.EventArgs e)
		{
			ucEarlyWarningEditStatus1.EntityDataLoad("");
		}

	}
}

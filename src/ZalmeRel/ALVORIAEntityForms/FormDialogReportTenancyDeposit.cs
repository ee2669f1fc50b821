/*
 * Shows a fixed-size modal dialog that asks for one date and closes with OK or Cancel. The
 * constructor flag is stored before Load runs, and Load uses it to swap the caption tag and prompt
 * text for the alternative wording. Load also sets the date to now and wires both buttons to one
 * shared click handler, which picks the dialog result from the clicked button's tag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormDialogReportTenancyDeposit : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel uiPanel1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private AlteRix.PTMUI.UICaption uiCaption1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Starts as true, but the only constructor overwrites it, and only Load reads it.
		/// </summary>
		bool m_isForHousingAct = true;

		public FormDialogReportTenancyDeposit( bool isForHousingAct )
		{
			InitializeComponent();
			m_isForHousingAct = isForHousingAct;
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.uiCaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.uiCaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(312, 144);
			this.panel1.TabIndex = 3;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.label1);
			this.uiPanel1.Controls.Add(this.dateEdit2);
			this.uiPanel1.Controls.Add(this.UIButtonBar1);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.DockPadding.All = 1;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(302, 114);
			this.uiPanel1.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(247, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = " Enter the date the receipt is to be generated for:";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2005, 10, 9, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(10, 32);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Size = new System.Drawing.Size(120, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 7;
			this.dateEdit2.Tag = "";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButton1);
			this.UIButtonBar1.Controls.Add(this.simpleButton2);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 5;
			this.UIButtonBar1.Location = new System.Drawing.Point(1, 82);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(300, 31);
			this.UIButtonBar1.TabIndex = 29;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(219, 4);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(76, 22);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 11;
			this.simpleButton1.Tag = "1001";
			this.simpleButton1.Text = "1001";
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(130, 4);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(76, 22);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 10;
			this.simpleButton2.Tag = "1000";
			this.simpleButton2.Text = "1000";
			// 
			// uiCaption1
			// 
			this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption1.Image = null;
			this.uiCaption1.Location = new System.Drawing.Point(5, 5);
			this.uiCaption1.Name = "uiCaption1";
			this.uiCaption1.Size = new System.Drawing.Size(302, 20);
			this.uiCaption1.TabIndex = 4;
			this.uiCaption1.TabStop = false;
			this.uiCaption1.Tag = "1494";
			// 
			// FormDialogReportTenancyDeposit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 144);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogReportTenancyDeposit";
			this.Tag = "4085";
			this.Text = "4085";
			this.Load += new System.EventHandler(this.FormDialogReportTenancyDeposit_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton b = sender as DevExpress.XtraEditors.SimpleButton;

			// The button tagged "1001" gives Cancel and the one tagged "1000" gives OK; any other
			// tag closes with the DialogResult already set.
			if( b.Tag.ToString().Equals( "1001" ) )
			{
				this.DialogResult = DialogResult.Cancel;
			}

			if( b.Tag.ToString().Equals( "1000" ) )
			{
				this.DialogResult = DialogResult.OK;
			}

			Close();
		}
		public DateTime TerminationGetDate
		{
			// Load replaces the designer's fixed date with the current date and time, so this
			// returns now unless the user picked another date.
			get { return dateEdit2.DateTime; }
		}

		#region EVENT HANDLERS

		private void FormDialogReportTenancyDeposit_Load(object sender, System.EventArgs e)
		{
			if( m_isForHousingAct )
			{
				uiCaption1.Tag = "1490";
				label1.Text = "Enter the date when possession is required:";
			}
			
			this.DecorateLayout();
			dateEdit2.EditValue = DateTime.Now;
			// Both buttons share this one handler, which tells them apart by Tag.
			simpleButton1.Click += new EventHandler( simpleButton1_Click );
			simpleButton2.Click += new EventHandler( simpleButton1_Click );
		}

		#endregion

	}
}

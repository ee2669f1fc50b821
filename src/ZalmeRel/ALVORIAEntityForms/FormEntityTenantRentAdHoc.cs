/*
 * Records a partial ("ad hoc") payment against an existing TenantRent record. On load, the form
 * fetches that rent row together with its property and tenant rows. It computes how much is still
 * outstanding and prefills the payment box with that amount. On save, it checks the amount and the
 * paid date, then inserts a new TenantRent row copied from the source with the entered amount. In
 * the same transaction it inserts a TenantRentAdHoc row linking the new row (detail) to the source
 * row (master). The payment box's change handler keeps the paid-date field's required flag and
 * colour in step with whether an amount is entered.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Security.Permissions;

using AlteRix.ALVORIAUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using ALVORIAUtilsDB = AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using ALVORIAUtilsGUI = AlteRix.PTMUtils.PTMUtilsGUI;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;


namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Tenant Rent Arrears Ad Hoc!! Bad Debt or Not
	/// </summary>
	public class FormEntityTenantRentAdHoc : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		#region Private members

		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.TextEdit xtextEdit1;
		private DevExpress.XtraEditors.TextEdit xtextEdit2;
		private DevExpress.XtraEditors.TextEdit xtextEdit3;
		private DevExpress.XtraEditors.DateEdit xdateEdit1;
		private DevExpress.XtraEditors.SpinEdit xspinEditSrc;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.SpinEdit spinEditOutstand;

		/// <summary>
		/// AmountPaid as read from the source row at load; it is the fallback "already paid" figure
		/// when no previous ad hoc sum is found.
		/// </summary>
		private decimal m_origPaid =0;
		/// <summary>
		/// Amount still owed on the source record, worked out in EntityDataLoad; save rejects any
		/// payment larger than this.
		/// </summary>
		private decimal m_outstandingSum = 0;
		#endregion


		/// <summary>
		/// Tenant Rent Arrears Ad Hoc
		/// </summary>
		public FormEntityTenantRentAdHoc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Table and key column that EntityDataLoad, EntityDataSave and the clear handler read
			// and write; the key value itself comes from the base form.
			m_EntityTableName = "TenantRent";
		  m_EntityPKColName = "TenantRentId"; 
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEditOutstand = new DevExpress.XtraEditors.SpinEdit();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.xspinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.xdateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.xtextEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.xtextEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.xtextEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditOutstand.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEditSrc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit1.Properties)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 466);
			this.panel1.TabIndex = 10;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(384, 436);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.uiGroupBox2);
			this.UIPanel2.Controls.Add(this.uiGroupBox1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 436);
			this.UIPanel2.TabIndex = 0;
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BackColor = System.Drawing.Color.White;
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.label7);
			this.uiGroupBox2.Controls.Add(this.spinEditOutstand);
			this.uiGroupBox2.Controls.Add(this.simpleButton1);
			this.uiGroupBox2.Controls.Add(this.memoEdit1);
			this.uiGroupBox2.Controls.Add(this.label12);
			this.uiGroupBox2.Controls.Add(this.label8);
			this.uiGroupBox2.Controls.Add(this.spinEdit1);
			this.uiGroupBox2.Controls.Add(this.label6);
			this.uiGroupBox2.Controls.Add(this.dateEdit2);
			this.uiGroupBox2.Controls.Add(this.label4);
			this.uiGroupBox2.Controls.Add(this.xspinEditSrc);
			this.uiGroupBox2.Controls.Add(this.label5);
			this.uiGroupBox2.Controls.Add(this.xdateEdit1);
			this.uiGroupBox2.DockPadding.Bottom = 1;
			this.uiGroupBox2.DockPadding.Left = 8;
			this.uiGroupBox2.DockPadding.Right = 5;
			this.uiGroupBox2.DockPadding.Top = 17;
			this.uiGroupBox2.Location = new System.Drawing.Point(10, 127);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(263, 251);
			this.uiGroupBox2.TabIndex = 1;
			this.uiGroupBox2.Tag = "1113";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(132, 110);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(29, 16);
			this.label7.TabIndex = 18;
			this.label7.Tag = "1362";
			this.label7.Text = "1362";
			// 
			// spinEditOutstand
			// 
			this.spinEditOutstand.EditValue = 0;
			this.spinEditOutstand.Location = new System.Drawing.Point(135, 126);
			this.spinEditOutstand.Name = "spinEditOutstand";
			this.spinEditOutstand.Properties.AutoHeight = false;
			this.spinEditOutstand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																							new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditOutstand.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditOutstand.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditOutstand.Properties.NullText = "0";
			this.spinEditOutstand.Size = new System.Drawing.Size(120, 21);
			this.spinEditOutstand.StyleController = this.styleControllerInputNumberRO;
			this.spinEditOutstand.TabIndex = 19;
			this.spinEditOutstand.Tag = "1362";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(8, 126);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(120, 21);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 16;
			this.simpleButton1.Tag = "1251";
			this.simpleButton1.Text = "Clear Record";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "TenantRent.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(8, 175);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(247, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 17;
			this.memoEdit1.Tag = "TenantRent.Notes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(5, 159);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(96, 16);
			this.label12.TabIndex = 17;
			this.label12.Tag = "TenantRent.Notes";
			this.label12.Text = "TenantRent.Notes";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(132, 65);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(128, 16);
			this.label8.TabIndex = 13;
			this.label8.Tag = "TenantRent.AmountPaid";
			this.label8.Text = "TenantRent.AmountPaid";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = 0;
			this.spinEdit1.Location = new System.Drawing.Point(135, 81);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																							new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.NullText = "0";
			this.spinEdit1.Size = new System.Drawing.Size(120, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 14;
			this.spinEdit1.Tag = "TenantRent.AmountPaid";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 65);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(113, 16);
			this.label6.TabIndex = 11;
			this.label6.Tag = "TenantRent.DatePaid";
			this.label6.Text = "TenantRent.DatePaid";
			// 
			// dateEdit2
			// 
			this.dateEdit2.EditValue = new System.DateTime(2006, 1, 11, 0, 0, 0, 0);
			this.dateEdit2.Location = new System.Drawing.Point(8, 81);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.AutoHeight = false;
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																							new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Size = new System.Drawing.Size(120, 21);
			this.dateEdit2.StyleController = this.styleControllerInputText;
			this.dateEdit2.TabIndex = 12;
			this.dateEdit2.Tag = "TenantRent.DatePaid";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(132, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(135, 16);
			this.label4.TabIndex = 9;
			this.label4.Tag = "TenantRent.AmountOwed";
			this.label4.Text = "TenantRent.AmountOwed";
			// 
			// xspinEditSrc
			// 
			this.xspinEditSrc.EditValue = 0;
			this.xspinEditSrc.Location = new System.Drawing.Point(135, 36);
			this.xspinEditSrc.Name = "xspinEditSrc";
			this.xspinEditSrc.Properties.AutoHeight = false;
			this.xspinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																							 new DevExpress.XtraEditors.Controls.EditorButton()});
			this.xspinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.xspinEditSrc.Properties.NullText = "0";
			this.xspinEditSrc.Size = new System.Drawing.Size(120, 21);
			this.xspinEditSrc.StyleController = this.styleControllerInputNumberRO;
			this.xspinEditSrc.TabIndex = 10;
			this.xspinEditSrc.Tag = "TenantRent.AmountOwed";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 16);
			this.label5.TabIndex = 7;
			this.label5.Tag = "TenantRent.DateOwed";
			this.label5.Text = "TenantRent.DateOwed";
			// 
			// xdateEdit1
			// 
			this.xdateEdit1.EditValue = new System.DateTime(2006, 1, 11, 0, 0, 0, 0);
			this.xdateEdit1.Location = new System.Drawing.Point(8, 36);
			this.xdateEdit1.Name = "xdateEdit1";
			this.xdateEdit1.Properties.AutoHeight = false;
			this.xdateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																							 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.xdateEdit1.Size = new System.Drawing.Size(120, 21);
			this.xdateEdit1.StyleController = this.styleControllerInputText;
			this.xdateEdit1.TabIndex = 8;
			this.xdateEdit1.Tag = "TenantRent.DateOwed";
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BackColor = System.Drawing.Color.White;
			this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox1.Controls.Add(this.xtextEdit3);
			this.uiGroupBox1.Controls.Add(this.label3);
			this.uiGroupBox1.Controls.Add(this.label1);
			this.uiGroupBox1.Controls.Add(this.xtextEdit2);
			this.uiGroupBox1.Controls.Add(this.label2);
			this.uiGroupBox1.Controls.Add(this.xtextEdit1);
			this.uiGroupBox1.DockPadding.Bottom = 1;
			this.uiGroupBox1.DockPadding.Left = 8;
			this.uiGroupBox1.DockPadding.Right = 5;
			this.uiGroupBox1.DockPadding.Top = 17;
			this.uiGroupBox1.Location = new System.Drawing.Point(10, 10);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(263, 110);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.Tag = "1077";
			// 
			// xtextEdit3
			// 
			this.xtextEdit3.EditValue = "PropertyDetail.PropertyName";
			this.xtextEdit3.Location = new System.Drawing.Point(8, 81);
			this.xtextEdit3.Name = "xtextEdit3";
			this.xtextEdit3.Properties.AutoHeight = false;
			this.xtextEdit3.Size = new System.Drawing.Size(247, 21);
			this.xtextEdit3.StyleController = this.styleControllerInputTextRO;
			this.xtextEdit3.TabIndex = 6;
			this.xtextEdit3.Tag = "PropertyDetail.PropertyName";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 65);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 16);
			this.label3.TabIndex = 5;
			this.label3.Tag = "PropertyDetail.PropertyName";
			this.label3.Text = "PropertyDetail.PropertyName";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(132, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 3;
			this.label1.Tag = "Tenant.FName";
			this.label1.Text = "Tenant.FName";
			// 
			// xtextEdit2
			// 
			this.xtextEdit2.EditValue = "Tenant.FName";
			this.xtextEdit2.Location = new System.Drawing.Point(135, 36);
			this.xtextEdit2.Name = "xtextEdit2";
			this.xtextEdit2.Properties.AutoHeight = false;
			this.xtextEdit2.Size = new System.Drawing.Size(120, 21);
			this.xtextEdit2.StyleController = this.styleControllerInputTextRO;
			this.xtextEdit2.TabIndex = 4;
			this.xtextEdit2.Tag = "Tenant.FName";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 16);
			this.label2.TabIndex = 1;
			this.label2.Tag = "Tenant.LName";
			this.label2.Text = "Tenant.LName";
			// 
			// xtextEdit1
			// 
			this.xtextEdit1.EditValue = "Tenant.LName";
			this.xtextEdit1.Location = new System.Drawing.Point(8, 36);
			this.xtextEdit1.Name = "xtextEdit1";
			this.xtextEdit1.Properties.AutoHeight = false;
			this.xtextEdit1.Size = new System.Drawing.Size(120, 21);
			this.xtextEdit1.StyleController = this.styleControllerInputTextRO;
			this.xtextEdit1.TabIndex = 2;
			this.xtextEdit1.Tag = "Tenant.LName";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4047";
			// 
			// FormEntityTenantRentAdHoc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 466);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityTenantRentAdHoc";
			this.Tag = "4025";
			this.Text = "4025";
			this.Load += new System.EventHandler(this.FormEntityTenantRentAdHoc_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEditOutstand.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xspinEditSrc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xdateEdit1.Properties)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtextEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region EVENT HANDLERS

		private void FormEntityTenantRentAdHoc_Load(object sender, System.EventArgs e)
		{
			// The clear button is hidden here, although its click handler is still attached below.
			simpleButton1.Visible=false;

			//XtraGrid inits
			DecorateLayout();
			CreateToolbar(UIPanel1);

			//set ranges
			SpinMaxMinValue(spinEdit1			,0,999999999,true);//amountpaid
			// The owed amount is shown read-only, but it gets the same range as the editable paid
			// amount.
			SpinMaxMinValue(xspinEditSrc		,0,999999999,true);//amountowded
			SpinMaxMinValue(spinEditOutstand	,0,999999999,true);//amount outstanding

			//Set defaults or not, for those controls that are 
			//populated from master to detail or child to parent
			//loads list of ref codes for this lookup code
			SetControlAsReadOnly(xspinEditSrc,true,true);					//amountOwed
			SetControlAsReadOnly(xdateEdit1,	true,true);					//DateOwed
			SetControlAsReadOnly(xtextEdit1	 ,true,true);	//TenantLName
			SetControlAsReadOnly(xtextEdit2	 ,true,true);	//TenantFName
			SetControlAsReadOnly(xtextEdit3	 ,true,true);	//PropertyName
			SetControlAsReadOnly(spinEditOutstand,true,true);			//Sum previous AmountOwed - sum previous paid


			//Load form data, MUST BE AFTER READ ONLYS
			EntityDataLoad();
			
			//EVENTS_ON
			spinEdit1.EditValueChanged	+= new EventHandler(spinEdit1_EditValueChanged);	
			// Both handlers are attached only after the first EntityDataLoad, so the values that
			// load assigns do not fire spinEdit1_EditValueChanged on first open.
			simpleButton1.Click			+= new EventHandler(simpleButton1_Click);

		}
		#endregion

		#region METHODS
		/// <summary>
		/// Loads the rent record with its property and tenant and works out the amount outstanding
		/// </summary>
		private void EntityDataLoad()
		{
			// The rent row is loaded by the base form's key value; the property and tenant rows
			// are then loaded using the PropertyId and TenantId of its first row, so a missing
			// rent row throws at Rows[0].
			ALVORIAUtilsDB.PTMDBAccess db = new ALVORIAUtilsDB.PTMDBAccess();

			//load main parent EXSTING tenant rent table 
			System.Data.DataTable dtSrc		= db.TableDataLoad(m_EntityTableName ,new PTMDBParameterSimple(m_EntityPKColName,m_EntityPKColValue),true);
			//load related parent joined PropertyDetail
			System.Data.DataTable dtSrcP	= db.TableDataLoad("PropertyDetail",new PTMDBParameterSimple("PropertyId",dtSrc.Rows[0]["PropertyId"] ),true);
			//load related parent joined tenant
			System.Data.DataTable dtSrcT	= db.TableDataLoad("Tenant",new PTMDBParameterSimple("TenantId",dtSrc.Rows[0]["TenantId"] ),true);

			// A new DataSet is built on every load, including the reload after clearing, so the
			// old tables are dropped. EntityDataSave later finds the rent table through
			// Tables[m_EntityTableName].
			m_EntityData=new System.Data.DataSet();//seems necessary - below errors if add directly?
			//add all the tables
			m_EntityData.Tables.Add(dtSrc);
			m_EntityData.Tables.Add(dtSrcP);
			m_EntityData.Tables.Add(dtSrcT);

			//transfer net source DATA TWEEKS HERE
			decimal OwedT = System.Convert.ToDecimal(dtSrc.Rows[0]["AmountOwed"]);
			// Example: AmountOwed 500 and no ad hoc sum returned gives outstanding 500 -
			// AmountPaid; with AmountPaid 100 that is 400.
			m_origPaid = System.Convert.ToDecimal(dtSrc.Rows[0]["AmountPaid"]);
			// The query text is formatted with the current record's key and is expected to return
			// one row with a SumAdHocPaid column.
			System.Data.DataTable dtSumAdHocPaid	= db.TableDataLoadFreeSQL(System.String.Format(PTMDBSQL.ALL_PREVIOUS_TENANT_RENT_AD_HOC_PAYMENTS,m_EntityPKColValue),"TenantRent",null );
			// A DBNull sum turns into an empty string through ToString, so it is skipped here
			// rather than passed to Convert.ToDecimal.
			if (dtSumAdHocPaid.Rows.Count == 1 && dtSumAdHocPaid.Rows[0]["SumAdHocPaid"].ToString().Length !=0 )
				m_outstandingSum = System.Convert.ToDecimal(dtSumAdHocPaid.Rows[0]["SumAdHocPaid"]);

			// A previous ad hoc sum of 0 is treated the same as no sum, so the original AmountPaid
			// is used instead. Example: owed 500 with ad hoc sum 200 gives 300.
			if (m_outstandingSum== 0 )
				m_outstandingSum = m_origPaid;

			//takes into account previous ad hoc payments to deduce oustanding, may in any case may well be an entire invoice, then just reset in edit box.
			m_outstandingSum = OwedT - m_outstandingSum; 

			
			//bind controls to record dtSrc
			BindControlsToData();

			// On first load the change handler is not attached yet, so the required flag here
			// reflects the bound AmountPaid rather than the outstanding value assigned to
			// spinEdit1 below.
			ManageEndDateStatus();

			//set outstanding 2 prop
			spinEditOutstand.Value = m_outstandingSum;
			// Assigning this after the handler is attached (the reload after clearing) fires
			// ManageEndDateStatus again.
			spinEdit1.Value= m_outstandingSum;//put in amountpaid as automatic but editable
		}

		private bool EntityDataSave()
		{
			// Stays false on every rejection or exception, so the toolbar handler keeps the form
			// open.
			bool lSaved = false;

			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess db = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			try
			{
				// Message 5105 is shown for a zero payment, and 5104 for a payment above the
				// outstanding sum. Example: outstanding 300 accepts 300 but rejects 300.01.
				if (spinEdit1.Value==0)
				{	
					System.Windows.Forms.MessageBox.Show(this, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5105").resourceText,(AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
					return lSaved;
				}
				else if (spinEdit1.Value > m_outstandingSum )
				{	
					System.Windows.Forms.MessageBox.Show(this, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5104").resourceText,(AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
					return lSaved;
				}

				//get a brand new record to add to sql and use as base for new record
				System.Data.DataTable dtTarget = db.TableDataLoadEmpty(this.m_EntityTableName);

				// Single quotes in TenancyId are doubled so the value stays inside the quoted SQL
				// literal.
				string lsql;
				//hardtye too ... be paranoid
				lsql = "select StartDate, endDate from TenantHistory where TenantHistoryId='" + this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["TenancyId"].ToString().Replace("'", "''") +
					"'";
				// Column 0 is taken as the tenancy start and column 1 as the end. If no
				// TenantHistory row matches, Rows[0] throws and the catch below handles it.
				System.Data.DataTable dt = db.TableDataLoadFreeSQL(lsql,"TenantRent",null);
				System.DateTime lDateStart	= System.Convert.ToDateTime( dt.Rows[0][0]);
				System.DateTime lDateEnd	= System.Convert.ToDateTime( dt.Rows[0][1]);

				//test required datepaid in range - must go and backwards
				bool bb= this.dateEdit2.DateTime.CompareTo(lDateStart) <0 ;
				bb = bb || this.dateEdit2.DateTime.CompareTo(lDateEnd) >0;
				if (bb)
				{	
					System.Windows.Forms.MessageBox.Show(this, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5097").resourceText,(AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
					return false;
				}

				//Copy everything over from source record as per child class form default behaviour
				//gets overwritten with child values if on child form
				System.Data.DataRow dr		= this.m_EntityData.Tables[this.m_EntityTableName].Rows[0];//existing record
				// Relies on TableDataLoadEmpty returning a table with one blank row to fill in.
				System.Data.DataRow dr2		= dtTarget.Rows[0];//new, but just a copy
				dr2["AmountOwed"]			= dr["AmountOwed"];
				//adhoc amount 2 set
				dr2["AmountPaid"]			= this.spinEdit1.EditValue;

				dr2["BadDebt"]				= false;//never bad debt by default
				dr2["DateOwed"]				= dr["DateOwed"];
				dr2["DateOwedEnd"]			= dr["DateOwedEnd"];
				// DatePaid and Notes come from the loaded source row, not directly from the
				// editors; the date range check above read dateEdit2 itself.
				dr2["DatePaid"]				= dr["DatePaid"];//ad hoc 2 set
				dr2["Notes"]				= dr["Notes"];

				dr2["PropertyId"]			= dr["PropertyId"];//NOW ALWAYS POPULATED
				dr2["PropertyName"]			= dr["PropertyName"];//NOW ALWAYS POPULATED
				dr2["TenancyId"]			= dr["TenancyId"];//NOW ALWAYS POPULATED
				dr2["TenantId"]				= dr["TenantId"];//NOW ALWAYS POPULATED
				// Marks the new row as an ad hoc payment; BadDebt is forced to false regardless of
				// the source row.
				dr2["TenantRentAdHoc"]		= true;//remains false if cloned, always set 2 true if adhoc
				
				//lastly, default value for added fields NOT NTL, not saving 4 top
				m_EntityData.Tables[this.m_EntityTableName].Rows[0]["TenantRentAdHoc"]	= true;//remains false if cloned, always set 2 true if adhoc
				// These two assignments change only the in-memory source row; that table is not
				// passed to any save in this method.
				m_EntityData.Tables[this.m_EntityTableName].Rows[0]["TenantRentId"]		= "";//default 2 blank toavoid update master.
				
				//OK now save, two records to merge
				db.TransactionStart();
				
				// Must run before the link row is filled in, because the link reads the new row's
				// generated TenantRentId back from dtSave1.
				System.Data.DataTable dtSave1 = db.TableDataSave(dtTarget,m_EntityPKColName,this);//NEW CODE inserting new record for the base, autoupdates the v key seed value in dtTarget to whatever the insert uses.
				System.Data.DataTable dtSave2 = db.TableDataLoadEmpty("TenantRentAdHoc");
				dtSave2.Rows[0]["TenantRentAdHocRentIdDetail"]	= dtSave1.Rows[0]["TenantRentId"];
				dtSave2.Rows[0]["TenantRentAdHocRentIdMaster"] = this.m_EntityPKColValue;
				// The link row pairs the new payment row (detail) with the record the form was
				// opened on (master).
				db.TableDataSave(dtSave2,"TenantRentAdHocId",this);

				// Both inserts are committed together; if either fails, the catch rolls the
				// transaction back.
				db.TransactionCommit();

				lSaved = true;
			}
			catch (System.Exception ex)
			{
				// Logs the exception along with the loaded rent table, then rolls back and shows
				// the message.
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(ex,m_EntityData.Tables[m_EntityTableName]);	//write to event log the full entity dump, since recreating from users oral description hard.

				db.TransactionRollBack();
				MessageBox.Show(this,ex.Message,(AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
			}
			db = null;

			return lSaved;
		}

		/// <summary>
		/// Handles the toolbar clicks: close, save and help
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			//Check if button has a tag...each form has a tag if your clicking it normally
			if (e.Item.Tag==null)
				return;//like it might be a propmenu tag for a grid maybe

			// The outer try only exists so the finally restores the cursor on every path,
			// including the early return after failed validation.
			try
			{
				try
				{
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					// Validate pushes any pending editor input to its control before the save path
					// reads the values.
					this.Validate();
					bool lSave = false;

					switch (e.Item.Tag.ToString())
					{
						case "1014"://close
							Close();
							break;

						case "1011"://save
							// Tags 1011 and 1012 both lead to the same save path.
							lSave = true;
							break;

						case "1012"://save
							lSave = true;
							break;

						case "1160"://help
							HelpHandle(this.Tag.ToString());
							break;

						default:
							// Unknown tags throw, and the catch below shows the message; the form
							// is not closed.
							throw new System.Exception("What tag??? Did you changed a tag in the layout without looking here?");
					}

					if (lSave)
					{
						// Form-level validation runs before the ad hoc checks in EntityDataSave; a
						// failure returns without saving.
						if (!PerformFormLevelValidation())
							return;

						// The form closes only when EntityDataSave reports success; any rejection
						// leaves it open for correction.
						if (EntityDataSave())
							Close();
					}
				}
				catch (System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this,ex.Message,(AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}


		private void spinEdit1_EditValueChanged(object sender, System.EventArgs e)
		{
			ManageEndDateStatus();
		}

		private void ManageEndDateStatus()
		{
			//Date paid is required when an amount is paid
			ALVORIAUtilsGUI.PTMGUIDecorator lDecorator	= AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance;
			// The shared resource definition for dateEdit2's tag is looked up and written back, so
			// the required flag is held by the decorator and not by the control.
			ALVORIAUtilsGUI.PTMGUIControl lResource		= lDecorator.GetResourceDef(this.dateEdit2.Tag.ToString());
			// The date becomes required whenever the amount paid is non-zero, and the back colour
			// below follows the same test.
			lResource.resourceIsRequred		= (spinEdit1.Value != 0 ? true : false);//is amount paid not zero
			AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.SetResourceDef(lResource);

			try
			{
				if (spinEdit1.Value == 0 )
				{
					dateEdit2.Properties.Appearance.BackColor = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIColors.COLOR_EDITBOX_BACK;
					dateEdit2.Properties.Appearance.Options.UseBackColor = true; 
				}
				else
				{
					dateEdit2.Properties.Appearance.BackColor = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
					dateEdit2.Properties.Appearance.Options.UseBackColor = true; 
				}
			}
			catch{}
		}

		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			//unilaterally unset amountpaid and reload
			ALVORIAUtilsDB.PTMDBAccess db = new ALVORIAUtilsDB.PTMDBAccess();
			try
			{
				// Resets the payment on the loaded row and writes it back under its own key.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["AmountPaid"]		= 0;
				m_EntityData.Tables[m_EntityTableName].Rows[0]["DatePaid"]			= System.DBNull.Value;
				
				db.TransactionStart();//one table so not really necessary to have it.
				db.TableDataSave(m_EntityData.Tables[m_EntityTableName],m_EntityPKColName,this);//update
				db.TransactionCommit();

			}
			catch(Exception ex)
			{
				// After an error only the message is shown; the reload below still runs and
				// recomputes the outstanding sum.
				MessageBox.Show(this ,ex.Message);
			}
			db = null;
			//load entity data
			EntityDataLoad();
		}

		#endregion

	}//eof class
}//eof namespace

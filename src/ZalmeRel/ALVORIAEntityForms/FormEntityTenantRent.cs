/*
 * Edits one TenantRent row in a fixed dialog. On load it reads the row by primary key, along with
 * its PropertyDetail and Tenant rows, into one DataSet and binds the controls through the base
 * class. The tenant, property and owed fields are made read-only. A toolbar save validates the
 * form, then EntityDataSave runs the bad-debt and ad hoc total checks before saving the TenantRent
 * table in a transaction and closing. The clear button zeroes the payment, saves it at once and
 * reloads. m_origPaid links load to save, so EntityDataLoad must run before any save check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityTenantRent : AlteRix.ALVORIAEntity.FormBaseEntity
	{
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
		/// <summary>
		/// Paid amount editor; whether it is zero decides whether the paid date is required.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private DevExpress.XtraEditors.CheckEdit checkEdit3;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.TextEdit xtextEdit1;
		private DevExpress.XtraEditors.TextEdit xtextEdit2;
		private DevExpress.XtraEditors.TextEdit xtextEdit3;
		private DevExpress.XtraEditors.DateEdit xdateEdit1;
		/// <summary>
		/// Owed amount editor; it is read-only after load and is the limit both save checks compare
		/// the paid amount against.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit xspinEditSrc;
		/// <summary>
		/// Clear button; its Click handler is attached only after the first load.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Paid amount as last loaded from the database; every EntityDataLoad resets it, including
		/// the one after a clear.
		/// </summary>
		private decimal m_origPaid = 0;

		/// <summary>
		/// m_EntityPKColValue is not set here; EntityDataLoad reads it at Load, so it must hold the
		/// row key before the form is shown.
		/// </summary>
		public FormEntityTenantRent()
		{
			InitializeComponent();
			
			this.m_EntityTableName = "TenantRent";
			this.m_EntityPKColName = "TenantRentId";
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

	
		/// <summary>
		/// Editor Tags name table.column pairs from the three tables that EntityDataLoad puts into
		/// the DataSet; the Load handler is wired at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(394, 425);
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
			this.UIPanel1.Size = new System.Drawing.Size(384, 395);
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
			this.UIPanel2.Size = new System.Drawing.Size(384, 395);
			this.UIPanel2.TabIndex = 0;
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BackColor = System.Drawing.Color.White;
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.simpleButton1);
			this.uiGroupBox2.Controls.Add(this.memoEdit1);
			this.uiGroupBox2.Controls.Add(this.label12);
			this.uiGroupBox2.Controls.Add(this.checkEdit3);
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
			this.uiGroupBox2.Size = new System.Drawing.Size(263, 231);
			this.uiGroupBox2.TabIndex = 1;
			this.uiGroupBox2.Tag = "1113";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(135, 109);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(120, 21);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 18;
			this.simpleButton1.Tag = "1251";
			this.simpleButton1.Text = "Clear Record";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "TenantRent.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(8, 156);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(247, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 17;
			this.memoEdit1.Tag = "TenantRent.Notes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(5, 140);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(96, 16);
			this.label12.TabIndex = 16;
			this.label12.Tag = "TenantRent.Notes";
			this.label12.Text = "TenantRent.Notes";
			// 
			// checkEdit3
			// 
			this.checkEdit3.Location = new System.Drawing.Point(5, 110);
			this.checkEdit3.Name = "checkEdit3";
			this.checkEdit3.Properties.Caption = "BadDebt";
			this.checkEdit3.Size = new System.Drawing.Size(88, 19);
			this.checkEdit3.StyleController = this.styleControllerCheckBox;
			this.checkEdit3.TabIndex = 15;
			this.checkEdit3.Tag = "TenantRent.BadDebt";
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
			this.spinEdit1.EditValue = new System.Decimal(new int[] {
	0,
	0,
	0,
	0});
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
			this.xspinEditSrc.EditValue = new System.Decimal(new int[] {
	0,
	0,
	0,
	0});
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
			this.UICaption1.Tag = "4025";
			// 
			// FormEntityTenantRent
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 425);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityTenantRent";
			this.Tag = "4025";
			this.Text = "4025";
			this.Load += new System.EventHandler(this.FormEntityTenantRent_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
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

		private void FormEntityTenantRent_Load(object sender, System.EventArgs e)
		{
			this.DecorateLayout();
			this.CreateToolbar(this.UIPanel1);
			// Both amounts are limited to 0 through 999,999,999, so a negative paid amount cannot
			// be entered in the spin editor.
			this.SpinMaxMinValue(this.spinEdit1, 0m, 999999999m, true);
			this.SpinMaxMinValue(this.xspinEditSrc, 0m, 999999999m, true);

			this.SetControlAsReadOnly(this.xspinEditSrc, true,  true);
			this.SetControlAsReadOnly(this.xdateEdit1, true,  true);
			this.SetControlAsReadOnly(this.xtextEdit1, true,  true);
			this.SetControlAsReadOnly(this.xtextEdit2, true,  true);
			this.SetControlAsReadOnly(this.xtextEdit3, true,  true);

			EntityDataLoad();

			// Handlers are attached after the first load so that binding the data does not raise
			// them; the required state is set once by the explicit call in EntityDataLoad.
			this.spinEdit1.EditValueChanged +=new EventHandler(spinEdit1_EditValueChanged);
			this.simpleButton1.Click +=new EventHandler(simpleButton1_Click);
		}

		/// <summary>
		/// Reads the TenantRent row first, then uses its PropertyId and TenantId to read one
		/// related row each; Rows[0] requires the key query to return a row.
		/// </summary>
		private void EntityDataLoad()
		{
			PTMDBAccess PTMDBA = new PTMDBAccess();
			DataTable dtTenantRent = PTMDBA.TableDataLoad(this.m_EntityTableName,
				new PTMDBParameterSimple(this.m_EntityPKColName,  this.m_EntityPKColValue), true);

			DataTable dtPropertyDetail = PTMDBA.TableDataLoad("PropertyDetail",
				new PTMDBParameterSimple("PropertyId", dtTenantRent.Rows[0]["PropertyId"]), true);

			DataTable dtTenant = PTMDBA.TableDataLoad("Tenant",
				new PTMDBParameterSimple("TenantId", dtTenantRent.Rows[0]["TenantId"]), true);

			// A new DataSet is built on every call, so a reload after a clear drops the previous
			// tables instead of adding duplicates.
			this.m_EntityData = new DataSet();
			this.m_EntityData.Tables.Add(dtTenantRent);
			this.m_EntityData.Tables.Add(dtPropertyDetail);
			this.m_EntityData.Tables.Add(dtTenant);

			// Ad hoc rows hide the bad-debt flag and the clear button, so neither can be used on
			// them.
			if(Convert.ToBoolean(dtTenantRent.Rows[0]["TenantRentAdHoc"]))
			{
				this.checkEdit3.Visible = false;
				this.simpleButton1.Visible = false;
			}

			// Kept as the amount stored in the database, so the ad hoc total check can remove this
			// row's share before adding the edited value.
			this.m_origPaid = Convert.ToDecimal(dtTenantRent.Rows[0]["AmountPaid"]);

			this.BindControlsToData();
			ManageEndDateStatus();
		}

		/// <summary>
		/// Returns true only after a commit; either check failing or any exception during the save
		/// returns false.
		/// </summary>
		private bool EntityDataSave()
		{
			bool result = false;

			// A row cannot be flagged as bad debt once the paid amount reaches or passes the
			// amount owed.
			if(this.spinEdit1.Value >= this.xspinEditSrc.Value && this.checkEdit3.Checked)
			{
				// Example: owed 500 and paid 500 with BadDebt checked is rejected; paid 499 is
				// accepted.
				MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5048").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return result;
			}

			PTMDBAccess PTMDBA = new PTMDBAccess();

			// The query is formatted with this row's primary key value.
			DataTable dtAllPreviousAdHocRows = PTMDBA.TableDataLoadFreeSQL(
				string.Format(PTMDBSQL.ALL_PREVIOUS_TENANT_RENT_AD_HOC_PAYMENTS , this.m_EntityPKColValue), "TenantRent", null);

			// The check runs only when the query returns one row with a non-empty sum; with no row
			// or a null sum, any paid amount up to the spin editor maximum is accepted.
			if(dtAllPreviousAdHocRows.Rows.Count == 1 && dtAllPreviousAdHocRows.Rows[0]["SumAdHocPaid"].ToString().Length != 0)
			{
				decimal totPaid = Convert.ToDecimal(dtAllPreviousAdHocRows.Rows[0]["SumAdHocPaid"]);
				// A sum of zero skips the total check, the same as an empty result.
				if(totPaid != 0)
				{
					// The sum from the query includes this row's stored payment, so the amount
					// loaded at open is taken out before the edited value is added back. Example:
					// owed 500, sum 300 with this row at 100, edit to 250: 250 + 200 = 450,
					// allowed.
					totPaid = totPaid - this.m_origPaid;
					if(this.spinEdit1.Value + totPaid > this.xspinEditSrc.Value)
					{
						MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("5104").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return result;
					}
				}
			}

			try
			{
				PTMDBA.TransactionStart();
				// Only the TenantRent table is written; the PropertyDetail and Tenant rows are for
				// display.
				PTMDBA.TableDataSave(this.m_EntityData.Tables[this.m_EntityTableName],
					this.m_EntityPKColName,  this);
				PTMDBA.TransactionCommit();
				result = true;
			}
			catch(Exception ex)
			{
				PTMCSession.LogEventToFile(ex, this.m_EntityData.Tables[this.m_EntityTableName]);
				// The row is logged before rollback so the failing values are recorded.
				PTMDBA.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			PTMDBA = null;
			return result;
		}

		/// <summary>
		/// A tag of 1014 closes the dialog, 1011 and 1012 both save, and 1160 opens help for the
		/// form's own Tag; an item without a tag is ignored.
		/// </summary>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if(e.Item.Tag == null)
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Validate pushes pending editor values into the bound data before any save check
				// reads them.
				this.Validate();

				bool doSave = false;

				switch(e.Item.Tag.ToString())
				{
					case "1014":
						Close();
						break;
					case "1011":
						doSave = true;
						break;
					case "1012":
						doSave = true;
						break;
					case "1160":
						HelpHandle(this.Tag.ToString());
						break;
					default:
						// Every toolbar tag must be handled here; an unknown tag is reported to
						// the user by the catch below.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if(doSave)
				{
					// Form-level validation runs before the amount checks in EntityDataSave, so a
					// missing required paid date stops the save first.
					if(PerformFormLevelValidation())
					{
						// The dialog closes only after a committed save; a failed check or
						// rollback keeps it open for correction.
						if(EntityDataSave())
							Close();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Restores the cursor on every path, including after Close or a caught error.
				this.Cursor = Cursors.Default;
			}
		}

		private void spinEdit1_EditValueChanged(object sender, System.EventArgs e)
		{
			ManageEndDateStatus();
		}

		/// <summary>
		/// Example: paid 0 makes the date optional with the normal edit box color; paid 150 makes
		/// it required with the required color.
		/// </summary>
		private void ManageEndDateStatus()
		{
			PTMGUIDecorator GUIDCor = PTMGUIDecorator.Instance;
			PTMGUIControl resDef = GUIDCor.GetResourceDef(this.dateEdit2.Tag.ToString());

			// The paid date is required only when a non-zero amount is entered; the shared
			// resource definition is updated so form-level validation uses the new rule.
			resDef.resourceIsRequred = this.spinEdit1.Value != 0;
			PTMGUIDecorator.Instance.SetResourceDef(resDef);

			// Any exception while setting the appearance is ignored, so the required flag set
			// above stays in place.
			try
			{
				if(this.spinEdit1.Value == 0)
				{
					this.dateEdit2.Properties.Appearance.BackColor = PTMGUIColors.COLOR_EDITBOX_BACK;
					this.dateEdit2.Properties.Appearance.Options.UseBackColor = true;
				}
				else
				{
					this.dateEdit2.Properties.Appearance.BackColor = PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
					this.dateEdit2.Properties.Appearance.Options.UseBackColor = true;
				}

			}
			catch
			{
			}
		}

		/// <summary>
		/// Zeroing goes straight into the bound row, not through the editors, so the amount checks
		/// in EntityDataSave are never applied.
		/// </summary>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			PTMDBAccess PTMDBA = new PTMDBAccess();
			try
			{
				// Clearing resets the amount to zero and the date to null, then saves at once in
				// its own transaction, independent of the toolbar save and its checks.
				this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["AmountPaid"] = 0;
				this.m_EntityData.Tables[this.m_EntityTableName].Rows[0]["DatePaid"] = DBNull.Value;

				PTMDBA.TransactionStart();
				PTMDBA.TableDataSave(this.m_EntityData.Tables[this.m_EntityTableName],
					this.m_EntityPKColName,  this);
				PTMDBA.TransactionCommit();
			}
			catch(Exception ex)
			{
				// After a rollback, the reload below still runs and replaces the in-memory zeroing
				// with the database values.
				PTMDBA.TransactionRollBack();
				MessageBox.Show(this, ex.Message);
			}
			PTMDBA = null;

			// Reloads from the database, which also resets the original paid amount and rebinds
			// the controls after the clear.
			EntityDataLoad();
		}
	}
}

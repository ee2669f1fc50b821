/*
 * Shows and edits one property record with its address, a room grid, an image path and several
 * lookups, on top of UCEntityBase. EntityDataLoad reads the property row by key and its address
 * row by the property's AddressId into one DataSet, binds the controls, shows the image and fills
 * the room grid. EntityDataSave validates the form, checks a changed name for duplicates within
 * the session's portfolio, and then writes the address and the property in one transaction. Room
 * add, edit and delete go through a modal room form or a grid-row delete, and each one reloads the
 * grid afterwards. The m_bFurnituresLoaded flag is shared between loading and the furniture
 * lookup's changing handler, so the wear-and-tear block applies only once loading has finished.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.ALVORIAEntityForms;


namespace ZalmeRel.ALVORIAEntityControls
{
    /// <summary>
    /// Entity control for the "PropertyDetail" table keyed by "PropertyId". The current key value
    /// lives in m_EntityPKColValue; room loading and the room form both read it, so it must be set
    /// before any room operation.
    /// </summary>
    public class UCEntityPropertyDetail : UCEntityBase
    {
        // Controls **********************************************************************************
		private AlteRix.PTMUI.UIGroupBox UIGroupBox5;
		private DevExpress.XtraEditors.SimpleButton simpleButtonImageClear;
		private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorContactID;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox4;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRoomDelete;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRoomEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRoomAdd;
		private System.Windows.Forms.Label label11;
		private DevExpress.XtraEditors.SpinEdit spinEdit1;
		private DevExpress.XtraGrid.GridControl gridControlRooms;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox3;
		private System.Windows.Forms.Label label15;
		private DevExpress.XtraEditors.TextEdit textEdit7;
		private System.Windows.Forms.Label label14;
		private DevExpress.XtraEditors.TextEdit textEdit6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private DevExpress.XtraEditors.TextEdit textEdit4;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox2;
		private DevExpress.XtraEditors.CheckEdit checkEdit3;
		private DevExpress.XtraEditors.CheckEdit checkEdit4;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraEditors.SpinEdit spinEdit3;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.SpinEdit spinEdit4;
		private AlteRix.PTMUI.UIGroupBox UIGroupBox1;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelector3;
		private System.Windows.Forms.Label label13;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelector1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Property name as last loaded. EntityDataSave compares the edited name against it to
        /// decide whether the duplicate-name query is needed.
        /// </summary>
        private string m_propertyName = "";
		private DevExpress.XtraEditors.SimpleButton simpleButtonImageAdd;
		private System.Windows.Forms.PictureBox pictureBox1;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorCoutry;
        private LinkLabel linkLabel1;
        /// <summary>
        /// False from just before binding until the room grid is loaded in EntityDataLoad. While it
        /// is false, LookUpEditControl_EditValueChanging lets every furniture change through.
        /// </summary>
        private bool m_bFurnituresLoaded;
        //******************************************************************************************

        public UCEntityPropertyDetail()
        {
            // Controls are created first, so the table and key names below are set on a fully
            // built control.
            InitializeComponent();

            // Set the entity table name. ( Change is mandatory )
            m_EntityTableName = "PropertyDetail";

            // Set the entity primary key column name. ( Change is mandatory )
            m_EntityPKColName = "PropertyId"; 			
		}

        /// <summary>
        /// Designer components are released only when disposing is true; base.Dispose runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		

        #region InitializeComponent
        /// <summary>
        /// Creates the controls, sets their styles and places them in group boxes, then attaches
        /// only the Load handler; all other events are wired in UCEntityPropertyDetail_Load. The
        /// BeginInit and SuspendLayout calls at the start are paired with EndInit and ResumeLayout
        /// at the end, so property and layout changes are applied together.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCEntityPropertyDetail));
			this.UIGroupBox5 = new AlteRix.PTMUI.UIGroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.simpleButtonImageAdd = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonImageClear = new DevExpress.XtraEditors.SimpleButton();
			this.UILookUpSelectorContactID = new AlteRix.PTMUI.UILookUpSelectorEx();
			this.label16 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.UIGroupBox4 = new AlteRix.PTMUI.UIGroupBox();
			this.simpleButtonRoomDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonRoomEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonRoomAdd = new DevExpress.XtraEditors.SimpleButton();
			this.label11 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.gridControlRooms = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.UIGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
			this.uiLookUpSelectorCoutry = new AlteRix.PTMUI.UILookUpSelector();
			this.label15 = new System.Windows.Forms.Label();
			this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
			this.label14 = new System.Windows.Forms.Label();
			this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.UIGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
			this.label7 = new System.Windows.Forms.Label();
			this.spinEdit3 = new DevExpress.XtraEditors.SpinEdit();
			this.label8 = new System.Windows.Forms.Label();
			this.spinEdit4 = new DevExpress.XtraEditors.SpinEdit();
			this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.UILookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
			this.label13 = new System.Windows.Forms.Label();
			this.UILookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIGroupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			this.UIGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlRooms)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.UIGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			this.UIGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).BeginInit();
			this.UIGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
			this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.styleControllerButton.Appearance.Options.UseBackColor = true;
			this.styleControllerButton.Appearance.Options.UseBorderColor = true;
			this.styleControllerButton.Appearance.Options.UseFont = true;
			// 
			// styleControllerCheckBox
			// 
			this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
			// 
			// styleControllerInputText
			// 
			this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.Options.UseBackColor = true;
			this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputNumber
			// 
			this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumber.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputTextRO
			// 
			this.styleControllerInputTextRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputTextRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseForeColor = true;
			// 
			// styleControllerInputNumberRO
			// 
			this.styleControllerInputNumberRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputNumberRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseForeColor = true;
			// 
			// UIGroupBox5
			// 
			this.UIGroupBox5.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox5.Controls.Add(this.pictureBox1);
			this.UIGroupBox5.Controls.Add(this.simpleButtonImageAdd);
			this.UIGroupBox5.Controls.Add(this.simpleButtonImageClear);
			this.UIGroupBox5.Location = new System.Drawing.Point(674, 8);
			this.UIGroupBox5.Name = "UIGroupBox5";
			this.UIGroupBox5.Padding = new System.Windows.Forms.Padding(2, 16, 2, 2);
			this.UIGroupBox5.Size = new System.Drawing.Size(153, 109);
			this.UIGroupBox5.TabIndex = 42;
			this.UIGroupBox5.Tag = "1051";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Location = new System.Drawing.Point(2, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(149, 68);
			this.pictureBox1.TabIndex = 34;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			// 
			// simpleButtonImageAdd
			// 
			this.simpleButtonImageAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonImageAdd.Location = new System.Drawing.Point(2, 87);
			this.simpleButtonImageAdd.Margin = new System.Windows.Forms.Padding(0);
			this.simpleButtonImageAdd.Name = "simpleButtonImageAdd";
			this.simpleButtonImageAdd.Size = new System.Drawing.Size(24, 20);
			this.simpleButtonImageAdd.StyleController = this.styleControllerButton;
			this.simpleButtonImageAdd.TabIndex = 32;
			this.simpleButtonImageAdd.Tag = "1045";
			this.simpleButtonImageAdd.Text = "1045";
			// 
			// simpleButtonImageClear
			// 
			this.simpleButtonImageClear.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonImageClear.Location = new System.Drawing.Point(28, 87);
			this.simpleButtonImageClear.Margin = new System.Windows.Forms.Padding(0);
			this.simpleButtonImageClear.Name = "simpleButtonImageClear";
			this.simpleButtonImageClear.Size = new System.Drawing.Size(24, 20);
			this.simpleButtonImageClear.StyleController = this.styleControllerButton;
			this.simpleButtonImageClear.TabIndex = 33;
			this.simpleButtonImageClear.Tag = "1046";
			this.simpleButtonImageClear.Text = "1046";
			// 
			// UILookUpSelectorContactID
			// 
			this.UILookUpSelectorContactID.EditValue = null;
			this.UILookUpSelectorContactID.EntityAlwaysSelectedData = false;
			this.UILookUpSelectorContactID.Location = new System.Drawing.Point(5, 231);
			this.UILookUpSelectorContactID.Name = "UILookUpSelectorContactID";
			this.UILookUpSelectorContactID.Size = new System.Drawing.Size(263, 21);
			this.UILookUpSelectorContactID.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelectorContactID.TabIndex = 15;
			this.UILookUpSelectorContactID.Tag = "PropertyDetail.GroundRentContactId";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(2, 214);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(112, 13);
			this.label16.TabIndex = 15;
			this.label16.Tag = "Contact.ContactName";
			this.label16.Text = "Contact.ContactName";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(2, 261);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(129, 13);
			this.label12.TabIndex = 16;
			this.label12.Tag = "PropertyDetail.Description";
			this.label12.Text = "PropertyDetail.Description";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PropertyDetail.Description";
			this.memoEdit1.Location = new System.Drawing.Point(5, 278);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.memoEdit1.Size = new System.Drawing.Size(263, 59);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 16;
			this.memoEdit1.Tag = "PropertyDetail.Description";
			// 
			// UIGroupBox4
			// 
			this.UIGroupBox4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox4.Controls.Add(this.simpleButtonRoomDelete);
			this.UIGroupBox4.Controls.Add(this.simpleButtonRoomEdit);
			this.UIGroupBox4.Controls.Add(this.simpleButtonRoomAdd);
			this.UIGroupBox4.Controls.Add(this.label11);
			this.UIGroupBox4.Controls.Add(this.spinEdit1);
			this.UIGroupBox4.Controls.Add(this.gridControlRooms);
			this.UIGroupBox4.Location = new System.Drawing.Point(276, 120);
			this.UIGroupBox4.Name = "UIGroupBox4";
			this.UIGroupBox4.Padding = new System.Windows.Forms.Padding(8, 17, 8, 0);
			this.UIGroupBox4.Size = new System.Drawing.Size(551, 159);
			this.UIGroupBox4.TabIndex = 36;
			this.UIGroupBox4.Tag = "1032";
			// 
			// simpleButtonRoomDelete
			// 
			this.simpleButtonRoomDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRoomDelete.Location = new System.Drawing.Point(466, 133);
			this.simpleButtonRoomDelete.Name = "simpleButtonRoomDelete";
			this.simpleButtonRoomDelete.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonRoomDelete.StyleController = this.styleControllerButton;
			this.simpleButtonRoomDelete.TabIndex = 22;
			this.simpleButtonRoomDelete.Tag = "1049";
			this.simpleButtonRoomDelete.Text = "1049";
			// 
			// simpleButtonRoomEdit
			// 
			this.simpleButtonRoomEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRoomEdit.Location = new System.Drawing.Point(386, 133);
			this.simpleButtonRoomEdit.Name = "simpleButtonRoomEdit";
			this.simpleButtonRoomEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonRoomEdit.StyleController = this.styleControllerButton;
			this.simpleButtonRoomEdit.TabIndex = 21;
			this.simpleButtonRoomEdit.Tag = "1048";
			this.simpleButtonRoomEdit.Text = "1048";
			// 
			// simpleButtonRoomAdd
			// 
			this.simpleButtonRoomAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonRoomAdd.Location = new System.Drawing.Point(306, 133);
			this.simpleButtonRoomAdd.Name = "simpleButtonRoomAdd";
			this.simpleButtonRoomAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonRoomAdd.StyleController = this.styleControllerButton;
			this.simpleButtonRoomAdd.TabIndex = 20;
			this.simpleButtonRoomAdd.Tag = "1047";
			this.simpleButtonRoomAdd.Text = "1047";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 135);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(68, 13);
			this.label11.TabIndex = 19;
			this.label11.Tag = "PropertyDetail.NoBedrooms";
			this.label11.Text = "NoBedrooms";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit1.Location = new System.Drawing.Point(89, 132);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.AutoHeight = false;
			this.spinEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit1.Size = new System.Drawing.Size(57, 21);
			this.spinEdit1.StyleController = this.styleControllerInputNumber;
			this.spinEdit1.TabIndex = 20;
			this.spinEdit1.Tag = "PropertyDetail.NoBedrooms";
			// 
			// gridControlRooms
			// 
			this.gridControlRooms.Dock = System.Windows.Forms.DockStyle.Top;
			this.gridControlRooms.EmbeddedNavigator.Name = "";
			this.gridControlRooms.Location = new System.Drawing.Point(8, 17);
			this.gridControlRooms.MainView = this.gridView2;
			this.gridControlRooms.Name = "gridControlRooms";
			this.gridControlRooms.Size = new System.Drawing.Size(535, 110);
			this.gridControlRooms.TabIndex = 17;
			this.gridControlRooms.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlRooms;
			this.gridView2.Name = "gridView2";
			// 
			// UIGroupBox3
			// 
			this.UIGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox3.Controls.Add(this.uiLookUpSelectorCoutry);
			this.UIGroupBox3.Controls.Add(this.label15);
			this.UIGroupBox3.Controls.Add(this.textEdit7);
			this.UIGroupBox3.Controls.Add(this.label14);
			this.UIGroupBox3.Controls.Add(this.textEdit6);
			this.UIGroupBox3.Controls.Add(this.label10);
			this.UIGroupBox3.Controls.Add(this.label9);
			this.UIGroupBox3.Controls.Add(this.textEdit4);
			this.UIGroupBox3.Controls.Add(this.label6);
			this.UIGroupBox3.Controls.Add(this.textEdit3);
			this.UIGroupBox3.Controls.Add(this.label4);
			this.UIGroupBox3.Controls.Add(this.textEdit2);
			this.UIGroupBox3.Location = new System.Drawing.Point(276, 8);
			this.UIGroupBox3.Name = "UIGroupBox3";
			this.UIGroupBox3.Size = new System.Drawing.Size(390, 109);
			this.UIGroupBox3.TabIndex = 1;
			this.UIGroupBox3.Tag = "1031";
			// 
			// uiLookUpSelectorCoutry
			// 
			this.uiLookUpSelectorCoutry.EditValue = null;
			this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = false;
			this.uiLookUpSelectorCoutry.Location = new System.Drawing.Point(262, 81);
			this.uiLookUpSelectorCoutry.Name = "uiLookUpSelectorCoutry";
			this.uiLookUpSelectorCoutry.Size = new System.Drawing.Size(120, 21);
			this.uiLookUpSelectorCoutry.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelectorCoutry.TabIndex = 10;
			this.uiLookUpSelectorCoutry.Tag = "Address.Country";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(132, 64);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(81, 13);
			this.label15.TabIndex = 8;
			this.label15.Tag = "Address.County";
			this.label15.Text = "Address.County";
			// 
			// textEdit7
			// 
			this.textEdit7.EditValue = "Address.County";
			this.textEdit7.Location = new System.Drawing.Point(135, 81);
			this.textEdit7.Name = "textEdit7";
			this.textEdit7.Properties.AutoHeight = false;
			this.textEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit7.Size = new System.Drawing.Size(120, 21);
			this.textEdit7.StyleController = this.styleControllerInputText;
			this.textEdit7.TabIndex = 8;
			this.textEdit7.Tag = "Address.County";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(259, 19);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(94, 13);
			this.label14.TabIndex = 9;
			this.label14.Tag = "Address.PostCode";
			this.label14.Text = "Address.PostCode";
			// 
			// textEdit6
			// 
			this.textEdit6.EditValue = "Address.PostCode";
			this.textEdit6.Location = new System.Drawing.Point(262, 36);
			this.textEdit6.Name = "textEdit6";
			this.textEdit6.Properties.AutoHeight = false;
			this.textEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit6.Size = new System.Drawing.Size(120, 21);
			this.textEdit6.StyleController = this.styleControllerInputText;
			this.textEdit6.TabIndex = 9;
			this.textEdit6.Tag = "Address.PostCode";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(259, 64);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(84, 13);
			this.label10.TabIndex = 10;
			this.label10.Tag = "Address.Country";
			this.label10.Text = "Address.Country";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(132, 19);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(65, 13);
			this.label9.TabIndex = 7;
			this.label9.Tag = "Address.City";
			this.label9.Text = "Address.City";
			// 
			// textEdit4
			// 
			this.textEdit4.EditValue = "Address.City";
			this.textEdit4.Location = new System.Drawing.Point(135, 36);
			this.textEdit4.Name = "textEdit4";
			this.textEdit4.Properties.AutoHeight = false;
			this.textEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit4.Size = new System.Drawing.Size(120, 21);
			this.textEdit4.StyleController = this.styleControllerInputText;
			this.textEdit4.TabIndex = 7;
			this.textEdit4.Tag = "Address.City";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(74, 13);
			this.label6.TabIndex = 6;
			this.label6.Tag = "Address.Line2";
			this.label6.Text = "Address.Line2";
			// 
			// textEdit3
			// 
			this.textEdit3.EditValue = "Address.Line2";
			this.textEdit3.Location = new System.Drawing.Point(8, 81);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Properties.AutoHeight = false;
			this.textEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit3.Size = new System.Drawing.Size(120, 21);
			this.textEdit3.StyleController = this.styleControllerInputText;
			this.textEdit3.TabIndex = 6;
			this.textEdit3.Tag = "Address.Line2";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 19);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(74, 13);
			this.label4.TabIndex = 5;
			this.label4.Tag = "Address.Line1";
			this.label4.Text = "Address.Line1";
			// 
			// textEdit2
			// 
			this.textEdit2.EditValue = "Address.Line1";
			this.textEdit2.Location = new System.Drawing.Point(8, 36);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Properties.AutoHeight = false;
			this.textEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit2.Size = new System.Drawing.Size(120, 21);
			this.textEdit2.StyleController = this.styleControllerInputText;
			this.textEdit2.TabIndex = 5;
			this.textEdit2.Tag = "Address.Line1";
			// 
			// UIGroupBox2
			// 
			this.UIGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox2.Controls.Add(this.checkEdit3);
			this.UIGroupBox2.Controls.Add(this.checkEdit4);
			this.UIGroupBox2.Controls.Add(this.label7);
			this.UIGroupBox2.Controls.Add(this.spinEdit3);
			this.UIGroupBox2.Controls.Add(this.label8);
			this.UIGroupBox2.Controls.Add(this.spinEdit4);
			this.UIGroupBox2.Location = new System.Drawing.Point(5, 120);
			this.UIGroupBox2.Name = "UIGroupBox2";
			this.UIGroupBox2.Size = new System.Drawing.Size(263, 85);
			this.UIGroupBox2.TabIndex = 2;
			this.UIGroupBox2.Tag = "1033";
			// 
			// checkEdit3
			// 
			this.checkEdit3.Location = new System.Drawing.Point(132, 61);
			this.checkEdit3.Name = "checkEdit3";
			this.checkEdit3.Properties.Caption = "PropertyDetail.houseAlarms";
			this.checkEdit3.Size = new System.Drawing.Size(118, 19);
			this.checkEdit3.StyleController = this.styleControllerCheckBox;
			this.checkEdit3.TabIndex = 14;
			this.checkEdit3.Tag = "PropertyDetail.houseAlarms";
			// 
			// checkEdit4
			// 
			this.checkEdit4.Location = new System.Drawing.Point(5, 61);
			this.checkEdit4.Name = "checkEdit4";
			this.checkEdit4.Properties.Caption = "PropertyDetail.Garage";
			this.checkEdit4.Size = new System.Drawing.Size(107, 19);
			this.checkEdit4.StyleController = this.styleControllerCheckBox;
			this.checkEdit4.TabIndex = 13;
			this.checkEdit4.Tag = "PropertyDetail.Garage";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(132, 23);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(35, 13);
			this.label7.TabIndex = 12;
			this.label7.Tag = "PropertyDetail.fireAlarms";
			this.label7.Text = "label4";
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit3.Location = new System.Drawing.Point(135, 40);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.AutoHeight = false;
			this.spinEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEdit3.Properties.NullText = "0";
			this.spinEdit3.Size = new System.Drawing.Size(57, 21);
			this.spinEdit3.StyleController = this.styleControllerInputNumber;
			this.spinEdit3.TabIndex = 12;
			this.spinEdit3.Tag = "PropertyDetail.fireAlarms";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(5, 23);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(87, 13);
			this.label8.TabIndex = 11;
			this.label8.Tag = "PropertyDetail.NumberOfPlaces";
			this.label8.Text = "NumberOfPlaces";
			// 
			// spinEdit4
			// 
			this.spinEdit4.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit4.Location = new System.Drawing.Point(8, 40);
			this.spinEdit4.Name = "spinEdit4";
			this.spinEdit4.Properties.AutoHeight = false;
			this.spinEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.spinEdit4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit4.Size = new System.Drawing.Size(57, 21);
			this.spinEdit4.StyleController = this.styleControllerInputNumber;
			this.spinEdit4.TabIndex = 11;
			this.spinEdit4.Tag = "PropertyDetail.NumberOfPlaces";
			// 
			// UIGroupBox1
			// 
			this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox1.Controls.Add(this.UILookUpSelector3);
			this.UIGroupBox1.Controls.Add(this.label13);
			this.UIGroupBox1.Controls.Add(this.UILookUpSelector1);
			this.UIGroupBox1.Controls.Add(this.label3);
			this.UIGroupBox1.Controls.Add(this.label5);
			this.UIGroupBox1.Controls.Add(this.dateEdit1);
			this.UIGroupBox1.Controls.Add(this.label2);
			this.UIGroupBox1.Controls.Add(this.textEdit1);
			this.UIGroupBox1.Location = new System.Drawing.Point(5, 8);
			this.UIGroupBox1.Name = "UIGroupBox1";
			this.UIGroupBox1.Size = new System.Drawing.Size(263, 109);
			this.UIGroupBox1.TabIndex = 0;
			this.UIGroupBox1.Tag = "1030";
			// 
			// UILookUpSelector3
			// 
			this.UILookUpSelector3.EditValue = null;
			this.UILookUpSelector3.EntityAlwaysSelectedData = false;
			this.UILookUpSelector3.Location = new System.Drawing.Point(135, 81);
			this.UILookUpSelector3.Name = "UILookUpSelector3";
			this.UILookUpSelector3.Size = new System.Drawing.Size(120, 21);
			this.UILookUpSelector3.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelector3.TabIndex = 4;
			this.UILookUpSelector3.Tag = "PropertyDetail.TypePropertyFurnitureId";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(132, 64);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(76, 13);
			this.label13.TabIndex = 4;
			this.label13.Tag = "TypePropertyFurniture.TypePropertyFurnitureName";
			this.label13.Text = "FurnitureName";
			// 
			// UILookUpSelector1
			// 
			this.UILookUpSelector1.EditValue = null;
			this.UILookUpSelector1.EntityAlwaysSelectedData = false;
			this.UILookUpSelector1.Location = new System.Drawing.Point(8, 81);
			this.UILookUpSelector1.Name = "UILookUpSelector1";
			this.UILookUpSelector1.Size = new System.Drawing.Size(120, 21);
			this.UILookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelector1.TabIndex = 3;
			this.UILookUpSelector1.Tag = "PropertyDetail.TypePropertyId";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 13);
			this.label3.TabIndex = 3;
			this.label3.Tag = "PropertyDetail.TypePropertyId";
			this.label3.Text = "PropertyType";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(132, 19);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(89, 13);
			this.label5.TabIndex = 2;
			this.label5.Tag = "PropertyDetail.ConstructionDate";
			this.label5.Text = "ConstructionDate";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2006, 3, 13, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(135, 36);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 2;
			this.dateEdit1.Tag = "PropertyDetail.ConstructionDate";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(74, 13);
			this.label2.TabIndex = 1;
			this.label2.Tag = "PropertyDetail.PropertyName";
			this.label2.Text = "PropertyName";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyDetail.PropertyName";
			this.textEdit1.Location = new System.Drawing.Point(8, 36);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit1.Size = new System.Drawing.Size(120, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 1;
			this.textEdit1.Tag = "PropertyDetail.PropertyName";
			this.linkLabel1.Cursor = Cursors.Hand;
            this.linkLabel1.Image = (System.Drawing.Image)resources.GetObject("linkLabel1.Image");
			this.linkLabel1.Location = new System.Drawing.Point(705, 283);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(120, 60);
			this.linkLabel1.TabIndex = 45;
			this.linkLabel1.Tag = "1430";
            // 
            // UCEntityPropertyDetail
            // 
			this.AutoScroll = true;
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.UIGroupBox5);
			this.Controls.Add(this.UILookUpSelectorContactID);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.memoEdit1);
			this.Controls.Add(this.UIGroupBox4);
			this.Controls.Add(this.UIGroupBox3);
			this.Controls.Add(this.UIGroupBox2);
			this.Controls.Add(this.UIGroupBox1);
			this.Name = "UCEntityPropertyDetail";
			this.Size = new System.Drawing.Size(837, 346);
			this.Load += new System.EventHandler(this.UCEntityPropertyDetail_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIGroupBox5.ResumeLayout(false);
			this.UIGroupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.UIGroupBox4.ResumeLayout(false);
			this.UIGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlRooms)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.UIGroupBox3.ResumeLayout(false);
			this.UIGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			this.UIGroupBox2.ResumeLayout(false);
			this.UIGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).EndInit();
			this.UIGroupBox1.ResumeLayout(false);
			this.UIGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
			
	}
		#endregion
    
        /// <summary>
        /// Wires the control events once the control loads. All five buttons share
        /// EventHandlerButtonClick, which picks the action by the button's Tag.
        /// </summary>
        private void UCEntityPropertyDetail_Load(object sender, System.EventArgs e)
        {
            // Initialize room and image button events 
            this.simpleButtonRoomAdd.Click += new EventHandler(EventHandlerButtonClick);
            // Edit and delete use the same handler; the Tag, not the sender's name, decides what
            // happens.
            this.simpleButtonRoomEdit.Click += new EventHandler(EventHandlerButtonClick);
            this.simpleButtonRoomDelete.Click += new EventHandler(EventHandlerButtonClick);
			this.simpleButtonImageClear.Click += new EventHandler(EventHandlerButtonClick);
			this.simpleButtonImageAdd.Click += new EventHandler(EventHandlerButtonClick);

            // Limit the upper and lower bounds of some numeric edits.
            SpinMaxMinValue(this.spinEdit1, new decimal(0), new decimal(250), false);
            // The fire-alarm and number-of-places spin edits get the same 0 to 250 range as the
            // bedrooms edit.
            SpinMaxMinValue(this.spinEdit3, new decimal(0), new decimal(250), false);
            SpinMaxMinValue(this.spinEdit4, new decimal(0), new decimal(250), false);

            // Register DoubleClick and KeyUp events to the RoomGrid.
            this.gridControlRooms.DoubleClick += new EventHandler(gridControlRooms_DoubleClick);
            // KeyUp lets the Return key open the focused room, as a double-click does.
            this.gridControlRooms.KeyUp += new System.Windows.Forms.KeyEventHandler(gridControlRooms_KeyUp);

            // Puts the cursor in the property name editor when the control first shows.
            this.textEdit1.Focus();

			// Catch an event to block furniture type changes when wear and tear applies
			this.UILookUpSelector3.LookUpEditControl.EditValueChanging+=new DevExpress.XtraEditors.Controls.ChangingEventHandler(LookUpEditControl_EditValueChanging);
            // The link label opens a web search built from the postcode field.
            this.linkLabel1.Click += new EventHandler(linkLabel1_Click);
		}

        /// <summary>
        /// Loads the property with the given key and rebuilds every dependent view. The order
        /// matters: the key is stored first, because RoomGridLoad reads m_EntityPKColValue; the
        /// DataSet is built before binding; and the furniture flag is turned on last.
        /// </summary>
        public override void EntityDataLoad(string primaryKeyValue)
        {
            // Make available the primary key value for data manager.
            m_EntityPKColValue = primaryKeyValue;

            //*************************************************************************************
            // This part was added to allow some controls do not get affected by the UI state event call.
            // The first part of the call will disable the controls you do not want to be enabled in the EntityUIChangeState method.
            // The second part of the call will enable all the items meaning for the PMR that these controls will be enabled when the in a positioning state. 
            // This variable is being used in the EntityUIChangeState method. 
            EntityUIChangeState(this, true);
            //*************************************************************************************

            // Load Data
            PTMDBAccess da = new PTMDBAccess();
            // Reads the PropertyDetail rows whose PropertyId equals the given key.
            DataTable dtProperty = da.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
            // Only row 0 is read, so the key is expected to match exactly one row; an empty result
            // throws here. The loaded name is kept so that EntityDataSave checks for duplicates
            // only when the name has changed.
            m_propertyName = dtProperty.Rows[0]["PropertyName"].ToString();
            // The address row is fetched by the AddressId stored on the property row, so both
            // tables are in the DataSet before controls bind to it.
            DataTable dtAddress = da.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", dtProperty.Rows[0]["AddressId"].ToString()), true);
            // A new DataSet replaces any earlier one, so reloading drops edits held in the
            // previous DataSet.
            m_EntityData = new DataSet();
            m_EntityData.Tables.Add(dtProperty);
            m_EntityData.Tables.Add(dtAddress);

            // Bind controls to data.            
            m_bFurnituresLoaded = false;
            // Binding runs while the flag is false, so values set during binding skip the
            // wear-and-tear check.
            BindControlsToData();
			// A DBNull image column becomes an empty string through ToString, which leaves the
			// picture blank.
			this.LoadImageFile(dtProperty.Rows[0]["PropertyImage"].ToString());

            // Grid Load
            RoomGridLoad(false);
            // Only after this point do user changes to the furniture lookup go through the
            // wear-and-tear check.
            m_bFurnituresLoaded = true;
        }
        
        /// <summary>
        /// The base decoration runs first; then the room grid gets its columns for the "Room"
        /// entity and the lookups are bound to their source tables.
        /// </summary>
        public override void DecorateLayout()
        {
            base.DecorateLayout();
            
            // Decorate grids and initialize columns.
            PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlRooms, "Room", false);

            // Initializing some reference/value entities.
            this.UILookUpSelector1.EntityAlwaysSelectedData = true;
            this.UILookUpSelector1.EntityCanEditEntries = true;
            // Only this lookup and the contact lookup allow editing entries; the furniture lookup
            // below keeps the default.
            this.UILookUpSelector1.BindLookUpToDataTable("PropertyType", "PropertyTypeId", "PropertyTypeId", "Description", null, null);
            this.UILookUpSelector3.BindLookUpToDataTable("TypePropertyFurniture", "TypePropertyFurnitureId", "TypePropertyFurnitureId", "TypePropertyFurnitureName", null, null);       
            this.UILookUpSelectorContactID.EntityCanEditEntries = true;
            // The contact lookup is the only one here that receives an extra column list: first
            // name, last name and telephone.
            this.UILookUpSelectorContactID.BindLookUpToDataTable("Contact", "ContactId", "ContactId", "ContactName", null, new ArrayList(new string[] { "FName", "LName", "Tel" }));
            this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = true;
            // Unlike the other lookups, the country lookup passes CountryName where the others
            // repeat their Id column, and its entries are ordered by CountryName.
            this.uiLookUpSelectorCoutry.BindLookUpToDataTable("Country", "CountryId", "CountryName", "CountryName", null, null);
            this.uiLookUpSelectorCoutry.EntityOrderByColumn = "CountryName";
        }
        
        /// <summary>
        /// Returns true only after the transaction commits. Failed validation, a future
        /// construction date, a duplicate name or any exception returns false, and none of these
        /// change the stored key.
        /// </summary>
        public override bool EntityDataSave()
        {
            bool bReturn = false;
            PTMDBAccess da = new PTMDBAccess();

            try
            {
                // Form Validation
                if (!this.PerformFormLevelValidation())
                    return bReturn;
                
                // Test for future dates...
                if (this.TestForFutureDates(this.dateEdit1))
                    return bReturn;			
                
                // Variables
                DataTable dtAddResult = null;
                DataTable dtMainResult = null;

                // Test for duplicate names...
                string s2 = m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyName"].ToString();
                // The comparison ignores case and surrounding spaces, so renaming "Flat A" to
                // "flat a " does not trigger the duplicate query.
                if (!s2.ToLower().Trim().Equals(m_propertyName.ToLower().Trim()))
                {
                    // The query uses the untrimmed value while the comparison above trims it, so a
                    // name that differs from an existing one only in case or spaces may not count
                    // as a match, depending on how the database compares.
                    PTMDBParameterSimple conditionPropertyName = new PTMDBParameterSimple("PropertyName", m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyName"]);
                    // Duplicate names are checked only within the current session's portfolio;
                    // other portfolios may reuse the name.
                    conditionPropertyName.Add("PortfolioId", PTMCSession.SessionInstance.Portfolio.PortfolioID);
                    // Counts PropertyDetail rows in the current portfolio that already carry the
                    // new name.
                    int iRecordCount = da.TableDataRecordCount(m_EntityTableName, conditionPropertyName);
                    // Any match at all blocks the save. The row being edited already holds its old
                    // name, so it is not counted against itself.
                    if (iRecordCount > 0)
                    {
                        // Shows the resource text for the duplicate case and returns false, before
                        // any transaction has started.
                        MessageBox.Show(
                            this,
                            PTMGUIDecorator.Instance.GetResourceDef("5014").resourceText,
							PTMGUIDecorator.Instance.GetApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return bReturn;
                    }
                }

                // Save Data
                da.TransactionStart();                

                // The portfolio is stamped on every save, so the row always belongs to the
                // session's current portfolio.
                m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioId"] = PTMCSession.SessionInstance.Portfolio.PortfolioID;
                // The address is saved first because the property row needs the AddressId it
                // returns. Both saves share one transaction, so a failure rolls back the address
                // along with the property.
                dtAddResult = da.TableDataSave(m_EntityData.Tables["Address"], "AddressId", this);
                // The key returned for the address is copied into the property row, so a newly
                // inserted address is linked before the property is written.
                m_EntityData.Tables[m_EntityTableName].Rows[0]["AddressId"] = dtAddResult.Rows[0]["AddressId"];

                // The property is saved with the same access object, and therefore inside the same
                // transaction as the address.
                dtMainResult = da.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
                // The key is read back from the save result, so a newly inserted property gets its
                // generated key here, and later room operations use it.
                m_EntityPKColValue = dtMainResult.Rows[0][m_EntityPKColName].ToString();

                // Only a commit that succeeds reaches the line that sets the result to true.
                da.TransactionCommit();
                bReturn = true;
            }
            catch (Exception e)
            {
                // The catch also runs for failures before TransactionStart, so the rollback below
                // may run when no transaction was opened.
                PTMCSession.LogEventToFile(e, m_EntityData.Tables[m_EntityTableName]);
                // Rolls back whatever was written, then shows the exception message to the user.
                da.TransactionRollBack();                
                MessageBox.Show(this, e.Message,
					PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                da = null;
            }
            // Still false here unless the commit succeeded.
            return bReturn;
        }
        
        /// <summary>
        /// Reloads the rooms of the current property and refreshes the state of the buttons. A true
        /// bReposition is passed on to FillGridWithData; callers pass true after editing or
        /// deleting and false on the first load.
        /// </summary>
        private void RoomGridLoad(bool bReposition)
        {
            // Grid Load
            PTMDBAccess da = new PTMDBAccess();
            // The left join keeps rooms whose RoomTypeId has no RoomType match; their Description
            // comes back null. @PARAM_1 takes the single value in the list, which is the current
            // property key.
            DataTable dtGridResult = da.TableDataLoadFreeSQL(
              @"
	select
		Room.*,
		RoomType.Description
	from
		Room
			left join RoomType
				on Room.RoomTypeId = RoomType.RoomTypeId
	where
		Room.PropertyId = @PARAM_1
	", "Room", new ArrayList(new string[1] { this.m_EntityPKColValue }));
            da = null;

            // Change Button's Properties
            this.simpleButtonRoomEdit.Enabled = dtGridResult.Rows.Count > 0;
            // Edit and delete are enabled only when at least one room row was returned; add stays
            // enabled.
            this.simpleButtonRoomDelete.Enabled = dtGridResult.Rows.Count > 0;

            // The grid is filled with the new table every time, replacing the rows it showed
            // before.
            this.FillGridWithData(this.gridControlRooms, dtGridResult, bReposition);
        }
        
        /// <summary>
        /// Reports success for every call; this override does no data access of its own.
        /// </summary>
        public override bool EntityDataDelete()
        {           
            return true;
        }

        /// <summary>
        /// Dispatches the shared click handler by the button's Tag string. Each case returns, so
        /// control leaves the method after one action.
        /// </summary>
        private void EventHandlerButtonClick(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SimpleButton button = sender as DevExpress.XtraEditors.SimpleButton;
            // A button without a Tag does nothing.
            if (button.Tag == null)
                return;

            // Tags here must match the Tag strings set on the buttons in InitializeComponent; any
            // other tag reaches the throw below.
            switch (button.Tag.ToString())
            {
                case "1045": // Set property's image.
		            // The filter offers the common bitmap formats plus all files, so the user can
		            // also pick files that Bitmap cannot read.
		            OpenFileDialog dlg = new OpenFileDialog();
		            dlg.Filter = 
			            "Images (*.BMP;*.JPG;*.JPEG;*.GIF)|*.BMP;*.JPG;*.JPEG;*.GIF|All files (*.*)|*.*";
		            // Cancel leaves the row, the picture and the modified flag unchanged.
		            if(dlg.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel) 
			            return;

		            string filename = dlg.FileName;
					// The stored value is the file path, not the image data, so the picture shows
					// only while that path can be read.
					m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyImage"] = filename;
					this.LoadImageFile(filename);
					// The image path is written straight into the row rather than through a bound
					// control, so the modified flag is set here by hand.
					this.EntityDataIsModified = true;
                    return;
                case "1046": // Clear property's image.
					// Clearing stores an empty string, not DBNull.
					m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyImage"] = "";
					this.EntityDataIsModified = true;
					this.LoadImageFile("");
                    return;
                case "1047": // Add Room
                    this.ShowManageFormRoom("");
                    return;
                case "1048": // Edit Room
                    // Edits the room in the grid's focused row, identified by its RoomId column.
                    this.ShowManageFormRoom(this.GetEntityColumnValue(this.gridControlRooms, "RoomId"));
                    return;
                case "1049": // Delete Room
                    this.EntityDataDeleteGridRow(this.gridControlRooms, "RoomId", PTMGUIDecorator.Instance.GetResourceDef("Room").resourceText);
                    // Reloads the room grid with repositioning after the delete, which also
                    // refreshes the Edit and Delete buttons.
                    this.RoomGridLoad(true);
                    return;
            }
            throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
        }
		
		/// <summary>
		/// Shows the image at the given path in the picture box. Both EntityDataLoad and the image
		/// buttons call it.
		/// </summary>
		private void LoadImageFile(string strImageFilePath)
		{
			// The old image is cleared first, so an empty path or an unreadable file leaves the
			// picture box blank.
			this.pictureBox1.Image = null;
			// A null path and an empty path both return at this point and leave the box blank.
			if (strImageFilePath == null)
				return;
			if (strImageFilePath.Length == 0)
				return;

			try
			{
				// Errors from a missing or unreadable file are swallowed and the picture stays
				// empty.
				this.pictureBox1.Image = new Bitmap(strImageFilePath);
			}
			catch
			{
			}
		}

        /// <summary>
        /// Opens the room form in a modal dialog for the current property and reloads the grid once
        /// the dialog closes.
        /// </summary>
        private void ShowManageFormRoom(string roomPKey)
        {
            // Room forms open only for a property that already exists, since a room needs the
            // property key as its foreign key.
            if (!TestForExistingRecord()) return;

            // Show callback form...
            FormBaseEntity frm = new FormEntityPropertyRoom();
            // An empty roomPKey opens the form to add a room; a key opens it to edit that room.
            frm.EntityForeignKeyValue = this.m_EntityPKColValue;
            frm.EntityPrimaryKeyValue = roomPKey;
            frm.ShowDialog(PTMCSession.SessionInstance.MainForm);
            // The form is disposed as soon as the modal dialog returns, because nothing reads it
            // afterwards.
            frm.Dispose();
            frm = null;
            
            // Refresh grid keeping the position...
            RoomGridLoad(true);
        }

        /// <summary>
        /// TestForValidClick decides whether the double-click counts before the focused room is
        /// opened.
        /// </summary>
        private void gridControlRooms_DoubleClick(object sender, EventArgs e)
        {
            if (TestForValidClick(e))
                ShowManageFormRoom(GetEntityColumnValue(this.gridControlRooms, "RoomId"));
        }

        private void gridControlRooms_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return opens the focused room like a double-click does, but without
            // TestForValidClick.
            if (e.KeyCode == Keys.Return)
                ShowManageFormRoom(GetEntityColumnValue(this.gridControlRooms, "RoomId"));
        }

		/// <summary>
		/// Runs before the furniture lookup value changes, and can veto the change by setting
		/// e.Cancel.
		/// </summary>
		private void LookUpEditControl_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			try
			{
				// Changes made during loading, while the flag is false, are never blocked.
				if (!m_bFurnituresLoaded) return;

				// The cast throws if the column is DBNull; the empty catch then lets the change
				// through without a message.
				if ((bool)m_EntityData.Tables[m_EntityTableName].Rows[0]["TenPercentWearAndTear"])
				{
					MessageBox.Show(
						this,
						PTMGUIDecorator.Instance.GetResourceDef("5037").resourceText,
						PTMGUIDecorator.Instance.GetApplicationTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);

					// Cancelling keeps the previous furniture type while ten-percent wear and tear
					// is set on the property.
					e.Cancel = true;
				}		
			}
			catch {}
		}

        /// <summary>
        /// Builds a web-search link from the postcode and opens it. Any error is shown to the user
        /// instead of being thrown.
        /// </summary>
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            try
            {
                // {0} is replaced by the lid value, and the postcode is appended after searchKey=.
                const string HOMETRACK_SIMPLE_WEB_SEARCH = 
                    "http://www.hometrack.co.uk/hometrack/products/property-search/index.cfm?lid={0}&searchKey=";

                // A new primary key value fills the lid parameter, so each click builds a
                // different link.
                string sLink = String.Format(HOMETRACK_SIMPLE_WEB_SEARCH, PTMDBAccess.NewPrimaryKey);
                // The postcode is trimmed and appended as is, without URL encoding; a null
                // EditValue throws and the error is shown in a message box.
                sLink += this.textEdit6.EditValue.ToString().Trim();
                // Process.Start with a URL opens it in the default browser.
                System.Diagnostics.Process.Start(sLink);
            }
            catch (Exception err)
            {
                MessageBox.Show(
                    this, 
                    err.Message,
                    PTMGUIDecorator.Instance.GetApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }
}

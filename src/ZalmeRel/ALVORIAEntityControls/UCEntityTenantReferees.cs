/*
 * A tenant record and two addresses are edited here: one address is linked by the tenant's
 * EAddressId and shown in the upper group, the other by RefAddressId and shown in the lower group.
 * Loading reads the tenant row by key, then each address row, and puts all three tables in one
 * DataSet, with the second address table renamed to Address2. Saving runs in one transaction: it
 * saves the first address, then renames the second address table back to Address and saves it,
 * copies both address keys into the tenant row, and saves the tenant last. Each editor's Tag names
 * the table and column it shows, such as Address2.City.
 */
namespace ZalmeRel.ALVORIAEntityControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;	
	  
	using AlteRix.PTMUtils.PTMUtilsCommon;
	using AlteRix.PTMUtils.PTMUtilsGUI;
	using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
	using AlteRix.ALVORIAEntity;
	using AlteRix.PTMUI;
   
	/// <summary>
	/// m_EntityData, m_EntityPKColName, m_EntityPKColValue and m_EntityTableName are not declared
	/// here, so they come from UCEntityBase, which also calls the overrides below.
	/// </summary>
	public class UCEntityTenantReferees : AlteRix.ALVORIAEntity.UCEntityBase
	{
    /// <summary>
    /// Name of the DataSet table that holds the RefAddressId address, and the prefix in the lower
    /// group's Tags.
    /// </summary>
    private const string SECOND_ADDRESS = "Address2";
    /// <summary>
    /// Holds the EName and ETel editors and the first address editors, all with Tags such as
    /// Address.City.
    /// </summary>
    private AlteRix.PTMUI.UIGroupBox uiGroupBox3;
    private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorCoutry;
    private System.Windows.Forms.Label label15;
    private DevExpress.XtraEditors.TextEdit textEdit7;
    private System.Windows.Forms.Label label14;
    private DevExpress.XtraEditors.TextEdit textEdit2;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label9;
    private DevExpress.XtraEditors.TextEdit textEdit8;
    private System.Windows.Forms.Label label11;
    private DevExpress.XtraEditors.TextEdit textEdit9;
    private System.Windows.Forms.Label label12;
    private DevExpress.XtraEditors.TextEdit textEdit13;
    private DevExpress.XtraEditors.TextEdit textEdit16;
    private System.Windows.Forms.Label label18;
    private DevExpress.XtraEditors.TextEdit textEdit15;
    private System.Windows.Forms.Label label19;
    /// <summary>
    /// Holds the RefName and RefTel editors and the Address2 editors, laid out at the same
    /// positions as uiGroupBox3 but 162 pixels lower.
    /// </summary>
    private AlteRix.PTMUI.UIGroupBox uiGroupBox1;
    private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;
    private System.Windows.Forms.Label label1;
    private DevExpress.XtraEditors.TextEdit textEdit1;
    private System.Windows.Forms.Label label3;
    private DevExpress.XtraEditors.TextEdit textEdit3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private DevExpress.XtraEditors.TextEdit textEdit4;
    private System.Windows.Forms.Label label6;
    private DevExpress.XtraEditors.TextEdit textEdit5;
    private System.Windows.Forms.Label label7;
    private DevExpress.XtraEditors.TextEdit textEdit6;
    private System.Windows.Forms.Label label8;
    private DevExpress.XtraEditors.TextEdit textEdit10;
    private System.Windows.Forms.Label label10;
    private DevExpress.XtraEditors.TextEdit textEdit11;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
    /// <summary>
    /// Tenant and TenantId tell the load and save code which table and key column belong to this
    /// entity.
    /// </summary>
    public UCEntityTenantReferees()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();


      //######################################################################
      //Begin: Added by Developer Just After Windows Form Designer Support
      m_EntityPKColName = "TenantId";
    m_EntityTableName = "Tenant";
    //End: Added by Developer
      //######################################################################
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only when disposing is true are the managed designer components released; the base class
      // is disposed in both cases.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.uiGroupBox3 = new AlteRix.PTMUI.UIGroupBox();
        this.uiLookUpSelectorCoutry = new AlteRix.PTMUI.UILookUpSelector();
        this.label15 = new System.Windows.Forms.Label();
        this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
        this.label14 = new System.Windows.Forms.Label();
        this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
        this.label2 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
        this.label11 = new System.Windows.Forms.Label();
        this.textEdit9 = new DevExpress.XtraEditors.TextEdit();
        this.label12 = new System.Windows.Forms.Label();
        this.textEdit13 = new DevExpress.XtraEditors.TextEdit();
        this.label19 = new System.Windows.Forms.Label();
        this.textEdit16 = new DevExpress.XtraEditors.TextEdit();
        this.label18 = new System.Windows.Forms.Label();
        this.textEdit15 = new DevExpress.XtraEditors.TextEdit();
        this.uiGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
        this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
        this.label1 = new System.Windows.Forms.Label();
        this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
        this.label3 = new System.Windows.Forms.Label();
        this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
        this.label4 = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
        this.label6 = new System.Windows.Forms.Label();
        this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
        this.label7 = new System.Windows.Forms.Label();
        this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
        this.label8 = new System.Windows.Forms.Label();
        this.textEdit10 = new DevExpress.XtraEditors.TextEdit();
        this.label10 = new System.Windows.Forms.Label();
        this.textEdit11 = new DevExpress.XtraEditors.TextEdit();
        ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
        this.uiGroupBox3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit13.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit16.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit15.Properties)).BeginInit();
        this.uiGroupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit11.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // styleControllerButton
        // 
        this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
        this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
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
        this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
        this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
        this.styleControllerInputText.Appearance.Options.UseBackColor = true;
        this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
        // 
        // styleControllerInputNumber
        // 
        this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
        this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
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
        // uiGroupBox3
        // 
        this.uiGroupBox3.BackColor = System.Drawing.Color.White;
        this.uiGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
        this.uiGroupBox3.Controls.Add(this.uiLookUpSelectorCoutry);
        this.uiGroupBox3.Controls.Add(this.label15);
        this.uiGroupBox3.Controls.Add(this.textEdit7);
        this.uiGroupBox3.Controls.Add(this.label14);
        this.uiGroupBox3.Controls.Add(this.textEdit2);
        this.uiGroupBox3.Controls.Add(this.label2);
        this.uiGroupBox3.Controls.Add(this.label9);
        this.uiGroupBox3.Controls.Add(this.textEdit8);
        this.uiGroupBox3.Controls.Add(this.label11);
        this.uiGroupBox3.Controls.Add(this.textEdit9);
        this.uiGroupBox3.Controls.Add(this.label12);
        this.uiGroupBox3.Controls.Add(this.textEdit13);
        this.uiGroupBox3.Controls.Add(this.label19);
        this.uiGroupBox3.Controls.Add(this.textEdit16);
        this.uiGroupBox3.Controls.Add(this.label18);
        this.uiGroupBox3.Controls.Add(this.textEdit15);
        this.uiGroupBox3.Location = new System.Drawing.Point(10, 10);
        this.uiGroupBox3.Name = "uiGroupBox3";
        this.uiGroupBox3.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
        this.uiGroupBox3.Size = new System.Drawing.Size(391, 156);
        this.uiGroupBox3.TabIndex = 48;
        this.uiGroupBox3.Tag = "1101";
        // 
        // uiLookUpSelectorCoutry
        // 
        this.uiLookUpSelectorCoutry.EditValue = null;
        this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = false;
        this.uiLookUpSelectorCoutry.Location = new System.Drawing.Point(262, 126);
        this.uiLookUpSelectorCoutry.Name = "uiLookUpSelectorCoutry";
        this.uiLookUpSelectorCoutry.Size = new System.Drawing.Size(120, 21);
        this.uiLookUpSelectorCoutry.StyleControllerLookup = this.styleControllerInputText;
        this.uiLookUpSelectorCoutry.TabIndex = 74;
        this.uiLookUpSelectorCoutry.Tag = "Address.Country";
        // 
        // label15
        // 
        this.label15.AutoSize = true;
        this.label15.Location = new System.Drawing.Point(132, 109);
        this.label15.Name = "label15";
        this.label15.Size = new System.Drawing.Size(81, 13);
        this.label15.TabIndex = 69;
        this.label15.Tag = "Address.County";
        this.label15.Text = "Address.County";
        // 
        // textEdit7
        // 
        this.textEdit7.EditValue = "Address.County";
        this.textEdit7.Location = new System.Drawing.Point(135, 126);
        this.textEdit7.Name = "textEdit7";
        this.textEdit7.Properties.AutoHeight = false;
        this.textEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit7.Size = new System.Drawing.Size(120, 21);
        this.textEdit7.StyleController = this.styleControllerInputText;
        this.textEdit7.TabIndex = 70;
        this.textEdit7.Tag = "Address.County";
        // 
        // label14
        // 
        this.label14.AutoSize = true;
        this.label14.Location = new System.Drawing.Point(259, 64);
        this.label14.Name = "label14";
        this.label14.Size = new System.Drawing.Size(94, 13);
        this.label14.TabIndex = 71;
        this.label14.Tag = "Address.PostCode";
        this.label14.Text = "Address.PostCode";
        // 
        // textEdit2
        // 
        this.textEdit2.EditValue = "Address.PostCode";
        this.textEdit2.Location = new System.Drawing.Point(262, 81);
        this.textEdit2.Name = "textEdit2";
        this.textEdit2.Properties.AutoHeight = false;
        this.textEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit2.Size = new System.Drawing.Size(120, 21);
        this.textEdit2.StyleController = this.styleControllerInputText;
        this.textEdit2.TabIndex = 72;
        this.textEdit2.Tag = "Address.PostCode";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(259, 109);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(84, 13);
        this.label2.TabIndex = 73;
        this.label2.Tag = "Address.Country";
        this.label2.Text = "Address.Country";
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(132, 64);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(65, 13);
        this.label9.TabIndex = 67;
        this.label9.Tag = "Address.City";
        this.label9.Text = "Address.City";
        // 
        // textEdit8
        // 
        this.textEdit8.EditValue = "Address.City";
        this.textEdit8.Location = new System.Drawing.Point(135, 81);
        this.textEdit8.Name = "textEdit8";
        this.textEdit8.Properties.AutoHeight = false;
        this.textEdit8.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit8.Size = new System.Drawing.Size(120, 21);
        this.textEdit8.StyleController = this.styleControllerInputText;
        this.textEdit8.TabIndex = 68;
        this.textEdit8.Tag = "Address.City";
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(5, 109);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(74, 13);
        this.label11.TabIndex = 65;
        this.label11.Tag = "Address.Line2";
        this.label11.Text = "Address.Line2";
        // 
        // textEdit9
        // 
        this.textEdit9.EditValue = "Address.Line2";
        this.textEdit9.Location = new System.Drawing.Point(8, 126);
        this.textEdit9.Name = "textEdit9";
        this.textEdit9.Properties.AutoHeight = false;
        this.textEdit9.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit9.Size = new System.Drawing.Size(120, 21);
        this.textEdit9.StyleController = this.styleControllerInputText;
        this.textEdit9.TabIndex = 66;
        this.textEdit9.Tag = "Address.Line2";
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Location = new System.Drawing.Point(5, 64);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(74, 13);
        this.label12.TabIndex = 63;
        this.label12.Tag = "Address.Line1";
        this.label12.Text = "Address.Line1";
        // 
        // textEdit13
        // 
        this.textEdit13.EditValue = "Address.Line1";
        this.textEdit13.Location = new System.Drawing.Point(8, 81);
        this.textEdit13.Name = "textEdit13";
        this.textEdit13.Properties.AutoHeight = false;
        this.textEdit13.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit13.Size = new System.Drawing.Size(120, 21);
        this.textEdit13.StyleController = this.styleControllerInputText;
        this.textEdit13.TabIndex = 64;
        this.textEdit13.Tag = "Address.Line1";
        // 
        // label19
        // 
        this.label19.AutoSize = true;
        this.label19.BackColor = System.Drawing.Color.White;
        this.label19.Location = new System.Drawing.Point(259, 19);
        this.label19.Name = "label19";
        this.label19.Size = new System.Drawing.Size(66, 13);
        this.label19.TabIndex = 62;
        this.label19.Tag = "Tenant.ETel";
        this.label19.Text = "Tenant.ETel";
        // 
        // textEdit16
        // 
        this.textEdit16.EditValue = "Tenant.ETel";
        this.textEdit16.Location = new System.Drawing.Point(262, 36);
        this.textEdit16.Name = "textEdit16";
        this.textEdit16.Properties.AutoHeight = false;
        this.textEdit16.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit16.Size = new System.Drawing.Size(120, 21);
        this.textEdit16.StyleController = this.styleControllerInputText;
        this.textEdit16.TabIndex = 61;
        this.textEdit16.Tag = "Tenant.ETel";
        // 
        // label18
        // 
        this.label18.AutoSize = true;
        this.label18.BackColor = System.Drawing.Color.White;
        this.label18.Location = new System.Drawing.Point(5, 19);
        this.label18.Name = "label18";
        this.label18.Size = new System.Drawing.Size(79, 13);
        this.label18.TabIndex = 52;
        this.label18.Tag = "Tenant.EName";
        this.label18.Text = "Tenant.EName";
        // 
        // textEdit15
        // 
        this.textEdit15.EditValue = "Tenant.EName";
        this.textEdit15.Location = new System.Drawing.Point(8, 36);
        this.textEdit15.Name = "textEdit15";
        this.textEdit15.Properties.AutoHeight = false;
        this.textEdit15.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit15.Size = new System.Drawing.Size(247, 21);
        this.textEdit15.StyleController = this.styleControllerInputText;
        this.textEdit15.TabIndex = 51;
        this.textEdit15.Tag = "Tenant.EName";
        // 
        // uiGroupBox1
        // 
        this.uiGroupBox1.BackColor = System.Drawing.Color.White;
        this.uiGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
        this.uiGroupBox1.Controls.Add(this.uiLookUpSelector1);
        this.uiGroupBox1.Controls.Add(this.label1);
        this.uiGroupBox1.Controls.Add(this.textEdit1);
        this.uiGroupBox1.Controls.Add(this.label3);
        this.uiGroupBox1.Controls.Add(this.textEdit3);
        this.uiGroupBox1.Controls.Add(this.label4);
        this.uiGroupBox1.Controls.Add(this.label5);
        this.uiGroupBox1.Controls.Add(this.textEdit4);
        this.uiGroupBox1.Controls.Add(this.label6);
        this.uiGroupBox1.Controls.Add(this.textEdit5);
        this.uiGroupBox1.Controls.Add(this.label7);
        this.uiGroupBox1.Controls.Add(this.textEdit6);
        this.uiGroupBox1.Controls.Add(this.label8);
        this.uiGroupBox1.Controls.Add(this.textEdit10);
        this.uiGroupBox1.Controls.Add(this.label10);
        this.uiGroupBox1.Controls.Add(this.textEdit11);
        this.uiGroupBox1.Location = new System.Drawing.Point(10, 172);
        this.uiGroupBox1.Name = "uiGroupBox1";
        this.uiGroupBox1.Padding = new System.Windows.Forms.Padding(8, 17, 5, 1);
        this.uiGroupBox1.Size = new System.Drawing.Size(391, 156);
        this.uiGroupBox1.TabIndex = 49;
        this.uiGroupBox1.Tag = "1102";
        // 
        // uiLookUpSelector1
        // 
        this.uiLookUpSelector1.EditValue = null;
        this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
        this.uiLookUpSelector1.Location = new System.Drawing.Point(262, 126);
        this.uiLookUpSelector1.Name = "uiLookUpSelector1";
        this.uiLookUpSelector1.Size = new System.Drawing.Size(120, 21);
        this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
        this.uiLookUpSelector1.TabIndex = 74;
        this.uiLookUpSelector1.Tag = "Address2.Country";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(132, 109);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(87, 13);
        this.label1.TabIndex = 69;
        this.label1.Tag = "Address2.County";
        this.label1.Text = "Address2.County";
        // 
        // textEdit1
        // 
        this.textEdit1.EditValue = "Address2.County";
        this.textEdit1.Location = new System.Drawing.Point(135, 126);
        this.textEdit1.Name = "textEdit1";
        this.textEdit1.Properties.AutoHeight = false;
        this.textEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit1.Size = new System.Drawing.Size(120, 21);
        this.textEdit1.StyleController = this.styleControllerInputText;
        this.textEdit1.TabIndex = 70;
        this.textEdit1.Tag = "Address2.County";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(259, 64);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(100, 13);
        this.label3.TabIndex = 71;
        this.label3.Tag = "Address2.PostCode";
        this.label3.Text = "Address2.PostCode";
        // 
        // textEdit3
        // 
        this.textEdit3.EditValue = "Address2.PostCode";
        this.textEdit3.Location = new System.Drawing.Point(262, 81);
        this.textEdit3.Name = "textEdit3";
        this.textEdit3.Properties.AutoHeight = false;
        this.textEdit3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit3.Size = new System.Drawing.Size(120, 21);
        this.textEdit3.StyleController = this.styleControllerInputText;
        this.textEdit3.TabIndex = 72;
        this.textEdit3.Tag = "Address2.PostCode";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(259, 109);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(90, 13);
        this.label4.TabIndex = 73;
        this.label4.Tag = "Address2.Country";
        this.label4.Text = "Address2.Country";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(132, 64);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(71, 13);
        this.label5.TabIndex = 67;
        this.label5.Tag = "Address2.City";
        this.label5.Text = "Address2.City";
        // 
        // textEdit4
        // 
        this.textEdit4.EditValue = "Address2.City";
        this.textEdit4.Location = new System.Drawing.Point(135, 81);
        this.textEdit4.Name = "textEdit4";
        this.textEdit4.Properties.AutoHeight = false;
        this.textEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit4.Size = new System.Drawing.Size(120, 21);
        this.textEdit4.StyleController = this.styleControllerInputText;
        this.textEdit4.TabIndex = 68;
        this.textEdit4.Tag = "Address2.City";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(5, 109);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(80, 13);
        this.label6.TabIndex = 65;
        this.label6.Tag = "Address2.Line2";
        this.label6.Text = "Address2.Line2";
        // 
        // textEdit5
        // 
        this.textEdit5.EditValue = "Address2.Line2";
        this.textEdit5.Location = new System.Drawing.Point(8, 126);
        this.textEdit5.Name = "textEdit5";
        this.textEdit5.Properties.AutoHeight = false;
        this.textEdit5.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit5.Size = new System.Drawing.Size(120, 21);
        this.textEdit5.StyleController = this.styleControllerInputText;
        this.textEdit5.TabIndex = 66;
        this.textEdit5.Tag = "Address2.Line2";
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(5, 64);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(80, 13);
        this.label7.TabIndex = 63;
        this.label7.Tag = "Address2.Line1";
        this.label7.Text = "Address2.Line1";
        // 
        // textEdit6
        // 
        this.textEdit6.EditValue = "Address2.Line1";
        this.textEdit6.Location = new System.Drawing.Point(8, 81);
        this.textEdit6.Name = "textEdit6";
        this.textEdit6.Properties.AutoHeight = false;
        this.textEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit6.Size = new System.Drawing.Size(120, 21);
        this.textEdit6.StyleController = this.styleControllerInputText;
        this.textEdit6.TabIndex = 64;
        this.textEdit6.Tag = "Address2.Line1";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.BackColor = System.Drawing.Color.White;
        this.label8.Location = new System.Drawing.Point(259, 19);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(76, 13);
        this.label8.TabIndex = 62;
        this.label8.Tag = "Tenant.RefTel";
        this.label8.Text = "Tenant.RefTel";
        // 
        // textEdit10
        // 
        this.textEdit10.EditValue = "Tenant.RefTel";
        this.textEdit10.Location = new System.Drawing.Point(262, 36);
        this.textEdit10.Name = "textEdit10";
        this.textEdit10.Properties.AutoHeight = false;
        this.textEdit10.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit10.Size = new System.Drawing.Size(120, 21);
        this.textEdit10.StyleController = this.styleControllerInputText;
        this.textEdit10.TabIndex = 61;
        this.textEdit10.Tag = "Tenant.RefTel";
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.BackColor = System.Drawing.Color.White;
        this.label10.Location = new System.Drawing.Point(5, 19);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(89, 13);
        this.label10.TabIndex = 52;
        this.label10.Tag = "Tenant.RefName";
        this.label10.Text = "Tenant.RefName";
        // 
        // textEdit11
        // 
        this.textEdit11.EditValue = "Tenant.RefName";
        this.textEdit11.Location = new System.Drawing.Point(8, 36);
        this.textEdit11.Name = "textEdit11";
        this.textEdit11.Properties.AutoHeight = false;
        this.textEdit11.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.textEdit11.Size = new System.Drawing.Size(247, 21);
        this.textEdit11.StyleController = this.styleControllerInputText;
        this.textEdit11.TabIndex = 51;
        this.textEdit11.Tag = "Tenant.RefName";
        // 
        // UCEntityTenantReferees
        // 
        this.AutoScroll = true;
        this.Controls.Add(this.uiGroupBox1);
        this.Controls.Add(this.uiGroupBox3);
        this.Name = "UCEntityTenantReferees";
        this.Size = new System.Drawing.Size(743, 359);
        this.Load += new System.EventHandler(this.UCEntityTenantReferees_Load);
        ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
        this.uiGroupBox3.ResumeLayout(false);
        this.uiGroupBox3.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit13.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit16.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit15.Properties)).EndInit();
        this.uiGroupBox1.ResumeLayout(false);
        this.uiGroupBox1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit11.Properties)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion

    //######################################################################
    //Begin: Developer Specific Method Implementations

    private void UCEntityTenantReferees_Load(object sender, System.EventArgs e)
    {
      
    }

    


    //End: Developer Specific Method Implementations
    //######################################################################

    //######################################################################
    //Begin: Developer Specific Entity Data Managment Implementations

    public override bool EntityDataSave()
    {
      // Stays false on every path except a committed transaction.
      bool toReturn = false;
      PTMDBAccess dbAccess = new PTMDBAccess();

      // The key is set by EntityDataLoad, so no save is attempted until a record has been loaded.
      if (m_EntityPKColValue.Trim().Length == 0)
      {
        return false;
      }

      // A failed validation returns before the transaction starts, so nothing is written.
      if (!PerformFormLevelValidation())
      {
        return toReturn;
      }

      // Holds the second address table once it leaves the DataSet, so the catch block can put it
      // back.
      DataTable detachedAddress2 = null;
      try
      {

        //-------------------------------------------------------------------------
        //Transaction Start: Put all Save logic between TransactionStart and TransactionCommit
        dbAccess.TransactionStart();

        //Set Portfolio of the Tenant
        m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioId"] = PTMCSession.SessionInstance.Portfolio.PortfolioID;

        //Save Address First as it is considered master (one-to-many) for Tenant (many) entity.
        DataTable address = dbAccess.TableDataSave(m_EntityData.Tables["Address"], "AddressId", this);

        //End Edit State for First Address and Second Address
        BindingManagerBase addressBinding2 = BindingContext[m_EntityData, SECOND_ADDRESS];
        // Pushes pending edits from the bound controls into the Address2 rows before that table is
        // saved.
        addressBinding2.EndCurrentEdit();
        // The binding for the Address table is looked up by name, so it has to match the table
        // name used at load.
        BindingManagerBase addressBinding1 = BindingContext[m_EntityData, "Address"];
        addressBinding1.EndCurrentEdit();

        //Save Second Address
        DataTable address2 = m_EntityData.Tables[SECOND_ADDRESS];
        // The DataSet does not allow two tables with the same name, so the second address table
        // must be removed before it is renamed to "Address" for saving. After a successful save,
        // the dataset holds no SECOND_ADDRESS table until EntityDataLoad runs again.
        m_EntityData.Tables.Remove(SECOND_ADDRESS);
        // From here on, a failure leaves detachedAddress2 as the only reference to the table.
        detachedAddress2 = address2;
        // Renamed so that TableDataSave receives it under the same table name as the first
        // address.
        address2.TableName = "Address";
        // The returned table replaces the local one, and the RefAddressId value below is read from
        // it.
        address2 = dbAccess.TableDataSave(address2, "AddressId", this);

        //Assigns foreign key
        m_EntityData.Tables[m_EntityTableName].Rows[0]["EAddressId"] = address.Rows[0]["AddressId"];
        // Both keys are read from the tables that TableDataSave returned, so the tenant row points
        // at the saved address rows.
        m_EntityData.Tables[m_EntityTableName].Rows[0]["RefAddressId"] = address2.Rows[0]["AddressId"];

        //Save Tenant
        DataTable tenantReferee = dbAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
        // Refreshes the stored key from the saved tenant row so that later saves and loads use it.
        m_EntityPKColValue = tenantReferee.Rows[0][m_EntityPKColName].ToString();

        //Transaction Commit
        dbAccess.TransactionCommit();
        //-------------------------------------------------------------------------

        toReturn = true;
      }
      catch (Exception ex)
      {
        //Log the Exceptions to file
        PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);

        // The rollback comes before the restore, so the database is reverted even if the restore
        // throws.
        dbAccess.TransactionRollBack();

        // A DataTable can belong to only one DataSet at a time, so if the detached table still has
        // a DataSet it is removed from it first. It gets its Address2 name back and is added to
        // m_EntityData again so the lower group keeps its data after a failed save.
        if (detachedAddress2 != null && !m_EntityData.Tables.Contains(SECOND_ADDRESS))
        {
          if (detachedAddress2.DataSet != null)
            detachedAddress2.DataSet.Tables.Remove(detachedAddress2);
          detachedAddress2.TableName = SECOND_ADDRESS;
          m_EntityData.Tables.Add(detachedAddress2);
        }

        //Show the message to user
        MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      // Callers get true only after commit, and false for an empty key, failed validation or an
      // exception.
      return toReturn;

    }


    /// <summary>
    /// Nothing is deleted here; the method always reports success.
    /// </summary>
    public override bool EntityDataDelete()
    {
      return true;
    }


    /// <summary>
    /// Every call builds a new DataSet from the database, so unsaved edits and the state left by a
    /// save are discarded.
    /// </summary>
    public override void EntityDataLoad(string primaryKeyValue)
    {

      // An empty key leaves the stored key and the current data as they were.
      if (primaryKeyValue.Length == 0)
      {
        return;
      }

      //Store PK
      m_EntityPKColValue = primaryKeyValue;

      //Load Tenant data
      PTMDBAccess dbAccess = new PTMDBAccess();
      // Rows[0] is read below, so the query must return the tenant row or the address lookups will
      // throw.
      DataTable tenantReferees = dbAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

      //Load First Address using EAddressId in Tenant table
      DataTable firstAddress = dbAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", tenantReferees.Rows[0]["EAddressId"].ToString()), true);

      //Load Second Address using RefAddressId in Tenant table
      DataTable secondAddress = dbAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", tenantReferees.Rows[0]["RefAddressId"].ToString()), true);
      // A DataSet cannot hold two tables with the same name, and the Address2 Tags expect this
      // name.
      secondAddress.TableName = SECOND_ADDRESS; //This is important to set second address table name

      //Fill the dataset
      m_EntityData = new DataSet();
      // The tenant table is added first; the save code only looks these tables up by name.
      m_EntityData.Tables.Add(tenantReferees);
      m_EntityData.Tables.Add(firstAddress);
      m_EntityData.Tables.Add(secondAddress);

      //Bind the controls with dataset created above
      BindControlsToData();

    }
    //End: Developer Specific Entity Data Managment Implementations
    //######################################################################

    //######################################################################
    //Begin: Developer Specific Lookup Binding Implementations

    public override void DecorateLayout()
    {
      // The base layout runs before the two country lookups are bound.
      base.DecorateLayout ();
      // Only the first country selector sets EntityAlwaysSelectedData to true; the Address2
      // selector keeps the false value set in the designer.
      uiLookUpSelectorCoutry.EntityAlwaysSelectedData=true;
      uiLookUpSelectorCoutry.BindLookUpToDataTable("Country", "CountryId", "CountryName", "CountryName", null, null);
      uiLookUpSelectorCoutry.EntityOrderByColumn="CountryName";

      
      // Address2
      uiLookUpSelector1.BindLookUpToDataTable("Country", "CountryId", "CountryName", "CountryName", null, null);
      // Both selectors list Country rows by CountryName, store CountryId, and sort by CountryName.
      uiLookUpSelector1.EntityOrderByColumn="CountryName";
    }
    

    //End: Developer Specific Lookup Binding Implementations
    //######################################################################

  }
}

/*
 * Edits a single safety certificate row from the PropertySafetyCert table in a fixed-size dialog.
 * On load it decorates the layout, builds the toolbar, binds the certificate-type and contact
 * lookups, loads the row by its primary key and binds the controls to it. Only after that does it
 * wire the early-warning checkbox handler. That handler makes the warning-weeks spin edit editable
 * or read-only and resets its value. The toolbar handler either closes the form, opens help, or
 * validates the form and saves the row in a transaction, closing the form only when the save
 * succeeds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;


namespace ZalmeRel.ALVORIAEntityForms 
{
	/// <summary>
	/// Dialog to edit Property Details Safety Certificate.
	/// </summary>
	public class FormEntityPropertySafeCert : FormBaseEntity
	{
  
    #region Windows Form Designer generated code

    private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
    private AlteRix.PTMUI.UICaption UICaption1;
    private AlteRix.PTMUI.UILookUpSelector UILookUpSelectorCertType;
    private AlteRix.PTMUI.UILookUpSelectorEx UILookUpSelectorCont;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label2;
    private DevExpress.XtraEditors.TextEdit textEdit1;
    private DevExpress.XtraEditors.DateEdit dateEdit1;
    private DevExpress.XtraEditors.CheckEdit checkEdit1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label5;
    private AlteRix.PTMUI.UIGroupBox UIGroupBox2;
    private System.Windows.Forms.Label label6;
    private DevExpress.XtraEditors.SpinEdit spinEdit2;
    private DevExpress.XtraEditors.CheckEdit checkEdit2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		public FormEntityPropertySafeCert()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

      // EntityDataLoad and EntityDataSave use the table name and key column name set here; every
      // DataTable lookup on m_EntityData is keyed by this table name.
      this.m_EntityTableName = "PropertySafetyCert";
      this.m_EntityPKColName = "PCSId";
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
			// The base class disposal runs whether or not disposing is true, after the designer
			// container has been released.
			base.Dispose( disposing );
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.panel1 = new System.Windows.Forms.Panel();
      this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
      this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
      this.UIGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
      this.label6 = new System.Windows.Forms.Label();
      this.spinEdit2 = new DevExpress.XtraEditors.SpinEdit();
      this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
      this.label5 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
      this.label4 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
      this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
      this.UILookUpSelectorCont = new AlteRix.PTMUI.UILookUpSelectorEx();
      this.UILookUpSelectorCertType = new AlteRix.PTMUI.UILookUpSelector();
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
      this.UIGroupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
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
      this.panel1.Size = new System.Drawing.Size(379, 275);
      this.panel1.TabIndex = 1;
      // 
      // UIPanel1
      // 
      this.UIPanel1.BackColor = System.Drawing.Color.White;
      this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
      this.UIPanel1.Controls.Add(this.UIPanel2);
      this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.UIPanel1.Location = new System.Drawing.Point(5, 25);
      this.UIPanel1.Name = "UIPanel1";
      this.UIPanel1.Size = new System.Drawing.Size(369, 245);
      this.UIPanel1.TabIndex = 1;
      // 
      // UIPanel2
      // 
      this.UIPanel2.BackColor = System.Drawing.Color.White;
      this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
      this.UIPanel2.Controls.Add(this.UIGroupBox2);
      this.UIPanel2.Controls.Add(this.label5);
      this.UIPanel2.Controls.Add(this.label3);
      this.UIPanel2.Controls.Add(this.checkEdit1);
      this.UIPanel2.Controls.Add(this.label4);
      this.UIPanel2.Controls.Add(this.label2);
      this.UIPanel2.Controls.Add(this.textEdit1);
      this.UIPanel2.Controls.Add(this.dateEdit1);
      this.UIPanel2.Controls.Add(this.UILookUpSelectorCont);
      this.UIPanel2.Controls.Add(this.UILookUpSelectorCertType);
      this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.UIPanel2.Location = new System.Drawing.Point(0, 0);
      this.UIPanel2.Name = "UIPanel2";
      this.UIPanel2.Size = new System.Drawing.Size(369, 245);
      this.UIPanel2.TabIndex = 0;
      // 
      // UIGroupBox2
      // 
      this.UIGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
      this.UIGroupBox2.Controls.Add(this.label6);
      this.UIGroupBox2.Controls.Add(this.spinEdit2);
      this.UIGroupBox2.Controls.Add(this.checkEdit2);
      this.UIGroupBox2.Location = new System.Drawing.Point(224, 90);
      this.UIGroupBox2.Name = "UIGroupBox2";
      this.UIGroupBox2.Size = new System.Drawing.Size(130, 100);
      this.UIGroupBox2.TabIndex = 10;
      this.UIGroupBox2.Tag = "1061";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(5, 55);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(130, 16);
      this.label6.TabIndex = 12;
      this.label6.Tag = "PropertySafetyCert.PCSEarlyWarningWeeks";
      this.label6.Text = "PInsEarlyWarningWeeks";
      // 
      // spinEdit2
      // 
      this.spinEdit2.EditValue = 0;
      this.spinEdit2.Location = new System.Drawing.Point(8, 71);
      this.spinEdit2.Name = "spinEdit2";
      this.spinEdit2.Properties.AutoHeight = false;
      this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                      new DevExpress.XtraEditors.Controls.EditorButton()});
      this.spinEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.spinEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.spinEdit2.Properties.NullText = "0";
      this.spinEdit2.Size = new System.Drawing.Size(90, 21);
      this.spinEdit2.StyleController = this.styleControllerInputNumber;
      this.spinEdit2.TabIndex = 13;
      this.spinEdit2.Tag = "PropertySafetyCert.PCSEarlyWarningWeeks";
      // 
      // checkEdit2
      // 
      this.checkEdit2.Location = new System.Drawing.Point(5, 26);
      this.checkEdit2.Name = "checkEdit2";
      this.checkEdit2.Properties.Caption = "PdInsEarlyWarning";
      this.checkEdit2.Size = new System.Drawing.Size(117, 19);
      this.checkEdit2.StyleController = this.styleControllerCheckBox;
      this.checkEdit2.TabIndex = 11;
      this.checkEdit2.Tag = "PropertySafetyCert.PCSEarlyWarning";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(7, 55);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(116, 16);
      this.label5.TabIndex = 3;
      this.label5.Tag = "Contact.ContactName";
      this.label5.Text = "Contact.ContactName";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(10, 10);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(154, 16);
      this.label3.TabIndex = 1;
      this.label3.Tag = "TypePropertyCertificate.TypePropertyCertificateName";
      this.label3.Text = "TypePropertyCertificateName";
      // 
      // checkEdit1
      // 
      this.checkEdit1.Location = new System.Drawing.Point(229, 27);
      this.checkEdit1.Name = "checkEdit1";
      this.checkEdit1.Properties.Caption = "Print";
      this.checkEdit1.Size = new System.Drawing.Size(59, 19);
      this.checkEdit1.StyleController = this.styleControllerCheckBox;
      this.checkEdit1.TabIndex = 9;
      this.checkEdit1.Tag = "PropertySafetyCert.PCSPrint";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(8, 145);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(88, 16);
      this.label4.TabIndex = 7;
      this.label4.Tag = "PropertySafetyCert.PCSExpireDate";
      this.label4.Text = "PdCsExpireDate";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(7, 100);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(179, 16);
      this.label2.TabIndex = 5;
      this.label2.Tag = "PropertySafetyCert.PCSReference";
      this.label2.Text = "PropertySafetyCert.PCSReference";
      // 
      // textEdit1
      // 
      this.textEdit1.EditValue = "PropertySafetyCert.PCSReference";
      this.textEdit1.Location = new System.Drawing.Point(10, 116);
      this.textEdit1.Name = "textEdit1";
      this.textEdit1.Properties.AutoHeight = false;
      this.textEdit1.Size = new System.Drawing.Size(200, 21);
      this.textEdit1.StyleController = this.styleControllerInputText;
      this.textEdit1.TabIndex = 6;
      this.textEdit1.Tag = "PropertySafetyCert.PCSReference";
      // 
      // dateEdit1
      // 
      this.dateEdit1.EditValue = new System.DateTime(2008, 2, 3, 0, 0, 0, 0);
      this.dateEdit1.Location = new System.Drawing.Point(11, 161);
      this.dateEdit1.Name = "dateEdit1";
      this.dateEdit1.Properties.AutoHeight = false;
      this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.dateEdit1.Size = new System.Drawing.Size(140, 21);
      this.dateEdit1.StyleController = this.styleControllerInputText;
      this.dateEdit1.TabIndex = 8;
      this.dateEdit1.Tag = "PropertySafetyCert.PCSExpireDate";
      // 
      // UILookUpSelectorCont
      // 
      this.UILookUpSelectorCont.EditValue = null;
      this.UILookUpSelectorCont.EntityAlwaysSelectedData = false;
      this.UILookUpSelectorCont.Location = new System.Drawing.Point(10, 71);
      this.UILookUpSelectorCont.Name = "UILookUpSelectorCont";
      this.UILookUpSelectorCont.Size = new System.Drawing.Size(200, 21);
      this.UILookUpSelectorCont.StyleControllerLookup = this.styleControllerInputText;
      this.UILookUpSelectorCont.TabIndex = 4;
      this.UILookUpSelectorCont.Tag = "PropertySafetyCert.PCSContactId";
      // 
      // UILookUpSelectorCertType
      // 
      this.UILookUpSelectorCertType.EditValue = null;
      this.UILookUpSelectorCertType.EntityAlwaysSelectedData = false;
      this.UILookUpSelectorCertType.Location = new System.Drawing.Point(10, 26);
      this.UILookUpSelectorCertType.Name = "UILookUpSelectorCertType";
      this.UILookUpSelectorCertType.Size = new System.Drawing.Size(200, 21);
      this.UILookUpSelectorCertType.StyleControllerLookup = this.styleControllerInputText;
      this.UILookUpSelectorCertType.TabIndex = 2;
      this.UILookUpSelectorCertType.Tag = "PropertySafetyCert.PCSCertTypeId";
      // 
      // UICaption1
      // 
      this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
      this.UICaption1.Image = null;
      this.UICaption1.Location = new System.Drawing.Point(5, 5);
      this.UICaption1.Name = "UICaption1";
      this.UICaption1.Size = new System.Drawing.Size(369, 20);
      this.UICaption1.TabIndex = 0;
      this.UICaption1.TabStop = false;
      this.UICaption1.Tag = "4007";
      // 
      // FormEntityPropertySafeCert
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(379, 275);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormEntityPropertySafeCert";
      this.Tag = "4007";
      this.Text = "4007";
      this.Load += new System.EventHandler(this.FormEntityPropertDetailSafeCert_Load);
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
      this.UIGroupBox2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion
    #endregion

    #region Dialog EVENT HANDLERS

    /// <summary>
    /// The steps run in a fixed order: decoration and toolbar, spin range and lookup binding, data
    /// load, and finally event wiring.
    /// </summary>
    private void FormEntityPropertDetailSafeCert_Load(object sender, EventArgs e)
    {
      //
      // 1. Form decoration 
      //
      // 1.1 Decorate layout (set control display properties, i.e. text, fonts, etc...)
      DecorateLayout();

      // 1.2 Adjust controls view behaviour
      this.UILookUpSelectorCertType.EntityCanEditEntries = true;
      this.UILookUpSelectorCont.EntityCanEditEntries     = true;
      
      // 1.3 Create the tool bar 
      CreateToolbar(this.UIPanel1);

      //
      // 2. Bind all controls with their underlying entity (table) fields. 
      //    Have a carefull look at what kind if lookup's we bind here, as the FormManager might need them precreated.
      //

      // 2.1 bind num edit fields
      SpinMaxMinValue(this.spinEdit2, 0, 10, false);		//Gives all spinedit controls reasonable min max values

      // 2.2 bind lookup select controls.
      UILookUpSelectorCertType.BindLookUpToDataTable("TypePropertyCertificate", "TypePropertyCertificateId",
        "TypePropertyCertificateId", "TypePropertyCertificateName", null, null);

      // The contact lookup passes FName, LName and Tel as an extra column list, which the
      // certificate-type lookup does not.
      UILookUpSelectorCont.BindLookUpToDataTable("Contact", "ContactId",
        "ContactId", "ContactName", null,
        new ArrayList(new string[]{"FName", "LName", "Tel"}));

      //
      // 3. Load entity data
      //
      EntityDataLoad();

      //
      // 4. Wire event handlers
      //
      // !!! Wire it after the entity data is loaded, so the EditValueChanged event
      //     raised while the data is bound does not reach the handler.

      this.checkEdit2.EditValueChanged += new EventHandler(EventHandlerCheckBox);

      // This copies the certificate-type editor's background colour onto the contact editor.
      // DevExpress applies an Appearance BackColor only when UseBackColor is true, so both lines
      // are needed.
      this.UILookUpSelectorCont.LookUpEditControl.Properties.Appearance.BackColor = this.UILookUpSelectorCertType.LookUpEditControl.Properties.Appearance.BackColor;
      this.UILookUpSelectorCont.LookUpEditControl.Properties.Appearance.Options.UseBackColor = true;
    }

    /// <summary>
    /// Builds a new DataSet around the loaded table, replacing any previous m_EntityData, and binds
    /// the controls to it. The code then reads PCSEarlyWarning from row 0. The table must therefore
    /// have at least one row with a non-null boolean there, or the index or the cast throws.
    /// </summary>
    private void EntityDataLoad()
    {
      //
      // 1. load the data
      //
      //   1.1 data from the database
      PTMDBAccess alvoriaDBAccess = new PTMDBAccess();
      System.Data.DataTable table = alvoriaDBAccess.TableDataLoad(this.m_EntityTableName,
        new PTMDBParameterSimple(this.m_EntityPKColName,this.m_EntityPKColValue), true);

      //   1.2. put the data in a new DataSet
      m_EntityData = new System.Data.DataSet();
      // Later code finds this table by m_EntityTableName, so the loaded table's name must equal
      // that value.
      m_EntityData.Tables.Add(table);

      //  1.3 bind cross-tab manager (winform <--> entity data)
      this.BindControlsToData();

      //
      // 2. Adjust controls behaviour according to entity data value, e.g. read-only's etc...
      //
      bool ewEnabled = (bool) m_EntityData.Tables[this.m_EntityTableName].Rows[0]["PCSEarlyWarning"];

      // If early warning is off, the weeks spin edit becomes read-only and its value is forced to
      // 0.
      this.SetControlAsReadOnly(this.spinEdit2, !ewEnabled, false);

      // clear edit controls with readonly set - this stops these fields being validation checked
      if (!ewEnabled)
      {
        this.spinEdit2.EditValue = 0;		//set to 0 to stop DB constraint error for null
      }
    }

    /// <summary>
    /// Saves the entity data in a transaction.
    /// </summary>
    /// <returns>True if editing could continue.</returns>
    private bool EntityDataSave()
    {
      // This stays false unless the commit completes, so the form stays open after any failure.
      bool success = false;

      // EntData is updated via control crosstab manager thru control BindSource.

      //
      // 1. save the entity data
      //
      PTMDBAccess alvoriaDBAccess = new PTMDBAccess();
      try
      {
        alvoriaDBAccess.TransactionStart();

        // [UPGRADE] as a result of using (Detail)Panel's in 3.x entity forms FK lookup column value must be set for new entries
        if (m_EntityData.Tables[this.m_EntityTableName].Rows[0]["PCSPropertyDetailId"].ToString().Length == 0)
        {
          // DBNull.ToString() gives an empty string, so a row with no parent id gets
          // m_EntityFKColValue before it is saved.
          m_EntityData.Tables[this.m_EntityTableName].Rows[0]["PCSPropertyDetailId"] = (object) m_EntityFKColValue;
        }

        // The key is read back from row 0 of the returned table, so m_EntityPKColValue refers to
        // the stored row even after an insert.
        System.Data.DataTable table = alvoriaDBAccess.TableDataSave(m_EntityData.Tables[this.m_EntityTableName], this.m_EntityPKColName, this);

        // get back PK from db (it might be different from the one in the entity data set - 
        // if we inserted a new record >>> new PK was generated)
        this.m_EntityPKColValue = table.Rows[0][this.m_EntityPKColName].ToString();

        alvoriaDBAccess.TransactionCommit();

        success = true;
      }
      catch(Exception exc)
      {
        // Any failure is logged along with the row data, the transaction is rolled back, and the
        // message is shown; nothing is rethrown.
        PTMCSession.LogEventToFile(exc, m_EntityData.Tables[this.m_EntityTableName]);
        alvoriaDBAccess.TransactionRollBack();
        MessageBox.Show(this, 
          exc.Message, 
          PTMGUIDecorator.Instance.GetApplicationTitle,
          MessageBoxButtons.OK, 
          MessageBoxIcon.Error);
      }
      alvoriaDBAccess = null;

      return success;
    }

    /// <summary>
    /// Items with a null Tag are ignored. For the others, Validate() pushes any pending editor
    /// value into the bound data before the tag is examined.
    /// </summary>
    protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
   		if (e.Item.Tag == null)
        return;
   		try 
      { 
      	Cursor = System.Windows.Forms.Cursors.WaitCursor;
  		  this.Validate();

        bool validate = false;

        switch (e.Item.Tag.ToString())
        {
          // 1014 closes the form without saving. Both 1011 and 1012 validate and save, then close
          // on success. 1160 opens help using the form's own Tag.
          case "1014":
            this.Close();
            break;

          case "1011":
            validate = true;
            break;
          
          case "1012":
            validate = true;
            break;

          case "1160":
            this.HelpHandle(this.Tag.ToString());
            break;
          
          default:
            // An unknown tag throws here; the catch below shows the message and the finally block
            // restores the cursor.
            throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
        }

        // check validation results before saving
        if (validate)
        {
          // A failed form-level validation returns early; the finally block still resets the
          // cursor.
          if (!this.PerformFormLevelValidation()) return;
          if (EntityDataSave())
              this.Close();
        }
			}
      catch (Exception ex)
      {
        MessageBox.Show(this, 
          ex.Message, 
          PTMGUIDecorator.Instance.GetApplicationTitle,
          MessageBoxButtons.OK, 
          MessageBoxIcon.Error);
      }
      finally 
      { 
        Cursor = System.Windows.Forms.Cursors.Default;
      }
 	  }

    /// <summary>
    /// Runs only after EntityDataLoad has finished, because it is wired after the load. When the
    /// box is checked the value becomes 4; when unchecked it becomes 0 and the spin edit is
    /// read-only. For example, unchecking on an existing row leaves spinEdit2 read-only at 0.
    /// </summary>
    private void EventHandlerCheckBox(object sender, EventArgs e)
    {
      // If safety cert record is new then populate spinedit 
      // with default early warning period
      if (m_EntityData.Tables[m_EntityTableName].Rows.Count > 0)
        if (m_EntityData.Tables[m_EntityTableName].Rows[0]["PCSId"].ToString().Equals(""))
          this.spinEdit2.EditValue = 4;

      // Because EditValueChanged has already fired, Checked holds the new state of the box.
      bool ewEnabled = this.checkEdit2.Checked;
      this.label6.Enabled = ewEnabled;
      
      SetControlAsReadOnly(this.spinEdit2, !ewEnabled, false);
      
      // clear edit controls with readonly set - this stops these fields being validation checked
      if (ewEnabled)
        this.spinEdit2.EditValue = 4;		//set to 4 to stop DB constraint error for null
      else
        this.spinEdit2.EditValue = 0;		//set to 0 to stop DB constraint error for null
    }
  }
  #endregion
}

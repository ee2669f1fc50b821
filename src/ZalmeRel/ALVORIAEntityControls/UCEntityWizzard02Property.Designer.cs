using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;

using System.Data;


namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityWizzard02Property : AlteRix.ALVORIAEntity.UCEntityBase
	{

        #region Variables declaration

        private AlteRix.PTMUI.UIGroupBox UIGroupBox3;
        #endregion Variables declaration

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Constructor - Destructor
        public UCEntityWizzard02Property()
		{

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            this.m_EntityPKColName	= "PropertyId";
            this.m_EntityTableName	= "PropertyDetail";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#endregion Constructor - Destructor



        #region Web Form Designer generated code

        private AlteRix.PTMUI.UILookUpSelector UILookUpSelector3;
        private System.Windows.Forms.Label label13;
        private AlteRix.PTMUI.UILookUpSelector UILookUpSelector1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private AlteRix.PTMUI.UILookUpSelector uiLookUpSelectorCoutry;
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
        private AlteRix.PTMUI.UIGroupBox UIGroupBox1;

		private void InitializeComponent()
		{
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
            this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
            this.UILookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
            this.label13 = new System.Windows.Forms.Label();
            this.UILookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.UIGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            this.UIGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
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
            // UIGroupBox3
            // 
            this.UIGroupBox3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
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
            this.UIGroupBox3.Location = new System.Drawing.Point(5, 120);
            this.UIGroupBox3.Name = "UIGroupBox3";
            this.UIGroupBox3.Size = new System.Drawing.Size(394, 200);
            this.UIGroupBox3.TabIndex = 1;
            this.UIGroupBox3.Tag = "1031";
            // 
            // uiLookUpSelectorCoutry
            // 
            this.uiLookUpSelectorCoutry.EditValue = null;
            this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = false;
            this.uiLookUpSelectorCoutry.Location = new System.Drawing.Point(8, 171);
            this.uiLookUpSelectorCoutry.Name = "uiLookUpSelectorCoutry";
            this.uiLookUpSelectorCoutry.Size = new System.Drawing.Size(120, 21);
            this.uiLookUpSelectorCoutry.StyleControllerLookup = this.styleControllerInputText;
            this.uiLookUpSelectorCoutry.TabIndex = 6;
            this.uiLookUpSelectorCoutry.Tag = "Address.Country";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(5, 109);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(81, 13);
            this.label15.TabIndex = 4;
            this.label15.Tag = "Address.County";
            this.label15.Text = "Address.County";
            // 
            // textEdit7
            // 
            this.textEdit7.EditValue = "Address.County";
            this.textEdit7.Location = new System.Drawing.Point(8, 126);
            this.textEdit7.Name = "textEdit7";
            this.textEdit7.Properties.AutoHeight = false;
            this.textEdit7.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit7.Size = new System.Drawing.Size(120, 21);
            this.textEdit7.StyleController = this.styleControllerInputText;
            this.textEdit7.TabIndex = 4;
            this.textEdit7.Tag = "Address.County";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(261, 64);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(94, 13);
            this.label14.TabIndex = 3;
            this.label14.Tag = "Address.PostCode";
            this.label14.Text = "Address.PostCode";
            // 
            // textEdit6
            // 
            this.textEdit6.EditValue = "Address.PostCode";
            this.textEdit6.Location = new System.Drawing.Point(264, 81);
            this.textEdit6.Name = "textEdit6";
            this.textEdit6.Properties.AutoHeight = false;
            this.textEdit6.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit6.Size = new System.Drawing.Size(120, 21);
            this.textEdit6.StyleController = this.styleControllerInputText;
            this.textEdit6.TabIndex = 3;
            this.textEdit6.Tag = "Address.PostCode";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(5, 154);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(84, 13);
            this.label10.TabIndex = 5;
            this.label10.Tag = "Address.Country";
            this.label10.Text = "Address.Country";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(261, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 13);
            this.label9.TabIndex = 2;
            this.label9.Tag = "Address.City";
            this.label9.Text = "Address.City";
            // 
            // textEdit4
            // 
            this.textEdit4.EditValue = "Address.City";
            this.textEdit4.Location = new System.Drawing.Point(264, 36);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Properties.AutoHeight = false;
            this.textEdit4.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEdit4.Size = new System.Drawing.Size(120, 21);
            this.textEdit4.StyleController = this.styleControllerInputText;
            this.textEdit4.TabIndex = 2;
            this.textEdit4.Tag = "Address.City";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 64);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 13);
            this.label6.TabIndex = 1;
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
            this.textEdit3.Size = new System.Drawing.Size(247, 21);
            this.textEdit3.StyleController = this.styleControllerInputText;
            this.textEdit3.TabIndex = 1;
            this.textEdit3.Tag = "Address.Line2";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 0;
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
            this.textEdit2.Size = new System.Drawing.Size(247, 21);
            this.textEdit2.StyleController = this.styleControllerInputText;
            this.textEdit2.TabIndex = 0;
            this.textEdit2.Tag = "Address.Line1";
            // 
            // UIGroupBox1
            // 
            this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.UIGroupBox1.Controls.Add(this.UILookUpSelector3);
            this.UIGroupBox1.Controls.Add(this.label13);
            this.UIGroupBox1.Controls.Add(this.UILookUpSelector1);
            this.UIGroupBox1.Controls.Add(this.label3);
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
            this.UILookUpSelector3.TabIndex = 2;
            this.UILookUpSelector3.Tag = "PropertyDetail.TypePropertyFurnitureId";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(132, 64);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(76, 13);
            this.label13.TabIndex = 2;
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
            this.UILookUpSelector1.TabIndex = 1;
            this.UILookUpSelector1.Tag = "PropertyDetail.TypePropertyId";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 1;
            this.label3.Tag = "PropertyDetail.TypePropertyId";
            this.label3.Text = "PropertyType";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 0;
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
            this.textEdit1.TabIndex = 0;
            this.textEdit1.Tag = "PropertyDetail.PropertyName";
            // 
            // UCEntityWizzard02Property
            // 
            this.Controls.Add(this.UIGroupBox3);
            this.Controls.Add(this.UIGroupBox1);
            this.Name = "UCEntityWizzard02Property";
            this.Size = new System.Drawing.Size(411, 335);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.UIGroupBox3.ResumeLayout(false);
            this.UIGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            this.UIGroupBox1.ResumeLayout(false);
            this.UIGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		
		#endregion Web Form Designer generated code

        //override save to handle the extra FK in Address
        public override bool EntityDataSave()
        {
            bool retVal = false;

            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess MyDBAccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
            try
            {
                //perform client form validation
                if (!PerformFormLevelValidation())
                {
                    return retVal;
                }

                //for new record, check if this entry exists, if yes, display error
                System.Data.DataTable myDataTable = null;
                System.Data.DataTable resDataTable = null;
                if (m_EntityPKColValue.Length == 0)
                {
                    int myCount = MyDBAccess.TableDataRecordCount(m_EntityTableName, new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("PropertyName", m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyName"]));
                    if (myCount != 0)
                    {
                        MessageBox.Show(this, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5014").resourceText, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return retVal;
                    }
                }

                MyDBAccess.TransactionStart();

                //save into master table - Address
                m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioId"] = m_EntityFKColValue;
                myDataTable = MyDBAccess.TableDataSave(m_EntityData.Tables["Address"], "AddressId", this);
                m_EntityData.Tables[m_EntityTableName].Rows[0]["AddressId"] = myDataTable.Rows[0]["AddressId"];
                resDataTable = MyDBAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

                m_EntityPKColValue = resDataTable.Rows[0][m_EntityPKColName].ToString();

                MyDBAccess.TransactionCommit();

                retVal = true;
            }
            //declare error handlers
            catch (System.Exception ex)
            {
                //log err
                AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
                MyDBAccess.TransactionRollBack();

                MessageBox.Show(this, ex.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                MyDBAccess = null;
            }

            return retVal;

        }//EntityDataSave

        //Entity Layer: data delete
        public override bool EntityDataDelete()
        {
            return true;
        }//EntityDataDelete

        //Custom Methods
        //----------------
        public override void EntityDataLoad(string primaryKeyValue)
        {
            m_EntityPKColValue = primaryKeyValue;

            //set mode
            this.EntityUIChangeState(this, true);

            //evaluate new or edit row
            //----------------------------
            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess myDBAccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
            System.Data.DataTable ADataTablePD = myDBAccess.TableDataLoad(m_EntityTableName, new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
            System.Data.DataTable ADataTableA = myDBAccess.TableDataLoad("Address", new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("AddressId", ADataTablePD.Rows[0]["AddressId"].ToString()), true);
            if (m_EntityPKColValue.Length == 0)
            {
                ADataTablePD.Rows[0]["TypePropertyId"] = "none";
            }

            //dataset
            m_EntityData = new System.Data.DataSet();
            m_EntityData.Tables.Add(ADataTablePD);
            m_EntityData.Tables.Add(ADataTableA);

            //set UI per new or edit mode of entity
            this.BindControlsToData();
        }//EntityDataLoad

        public override void DecorateLayout()
        {
            base.DecorateLayout();

            //match the lookup back color with the text inputs
            UILookUpSelector3.LookUpEditControl.Properties.Appearance.BackColor = textEdit1.Properties.Appearance.BackColor;
            UILookUpSelector3.LookUpEditControl.Properties.Appearance.Options.UseBackColor = true;

            //Lockups specific setup
            //------------------------
            this.UILookUpSelector1.EntityAlwaysSelectedData = true;
            this.UILookUpSelector1.EntityCanEditEntries = true;
            this.UILookUpSelector1.BindLookUpToDataTable("PropertyType", "PropertyTypeId", "PropertyTypeId", "Description", null, null);
            this.UILookUpSelector3.BindLookUpToDataTable("TypePropertyFurniture", "TypePropertyFurnitureId", "TypePropertyFurnitureId", "TypePropertyFurnitureName", null, null);
            this.uiLookUpSelectorCoutry.EntityAlwaysSelectedData = true;
            this.uiLookUpSelectorCoutry.BindLookUpToDataTable("Country", "CountryId", "CountryName", "CountryName", null, null);
            this.uiLookUpSelectorCoutry.EntityOrderByColumn = "CountryName";
        }


	}//UCEntityWizzard02Property


}

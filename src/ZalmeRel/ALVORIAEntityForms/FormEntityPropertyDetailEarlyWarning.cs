/*
 * Edits the early-warning setting of one PropertyDetail row, found by the primary key held in
 * m_EntityPKColValue. On load the form decorates its layout, builds its toolbar, loads the row
 * into a new DataSet and binds the tagged controls to it. Only after that is the checkbox handler
 * wired up. The checkbox decides whether the weeks spinner is editable, and what value it holds.
 * Toolbar clicks either close the form, show help, or validate and save the row in a transaction,
 * closing the form only when the save succeeds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;

using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
    /// <summary>
    /// Summary description for FormEntityPropertyDetailEarlyWarning.
    /// </summary>
    public class FormEntityPropertyDetailEarlyWarning : FormBaseEntity
    {
        #region Component Designer generated code

        private System.Windows.Forms.Panel panel1;
        private AlteRix.PTMUI.UIPanel UIPanel1;
        private AlteRix.PTMUI.UIPanel UIPanel2;
        private AlteRix.PTMUI.UIGroupBox UIGroupBox1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private AlteRix.PTMUI.UICaption UICaption1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FormEntityPropertyDetailEarlyWarning()
        {
            InitializeComponent();

            // The base class uses these names to find the table in m_EntityData and the key column
            // that selects and saves the row.
            m_EntityTableName   = "PropertyDetail";
            m_EntityPKColName   = "PropertyId";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components stays null unless the designer adds container-owned components, so
                // the check keeps Dispose from throwing.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Each BeginInit and SuspendLayout here is matched by an EndInit or ResumeLayout near the
        /// end, so controls apply their settings in one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
            this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
            this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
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
            this.UIGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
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
            this.panel1.Size = new System.Drawing.Size(392, 273);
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
            this.UIPanel1.Size = new System.Drawing.Size(382, 243);
            this.UIPanel1.TabIndex = 1;
            // 
            // UIPanel2
            // 
            this.UIPanel2.BackColor = System.Drawing.Color.White;
            this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.UIPanel2.Controls.Add(this.UIGroupBox1);
            this.UIPanel2.Controls.Add(this.label2);
            this.UIPanel2.Controls.Add(this.textEdit1);
            this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIPanel2.Location = new System.Drawing.Point(0, 0);
            this.UIPanel2.Name = "UIPanel2";
            this.UIPanel2.Size = new System.Drawing.Size(382, 243);
            this.UIPanel2.TabIndex = 0;
            // 
            // UIGroupBox1
            // 
            this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.UIGroupBox1.Controls.Add(this.label1);
            this.UIGroupBox1.Controls.Add(this.spinEdit1);
            this.UIGroupBox1.Controls.Add(this.checkEdit3);
            this.UIGroupBox1.Location = new System.Drawing.Point(10, 54);
            this.UIGroupBox1.Name = "UIGroupBox1";
            this.UIGroupBox1.Size = new System.Drawing.Size(200, 100);
            this.UIGroupBox1.TabIndex = 12;
            this.UIGroupBox1.Tag = "1061";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(182, 16);
            this.label1.TabIndex = 14;
            this.label1.Tag = "PropertyDetail.EarlyWarningWeeks";
            this.label1.Text = "PropertyDetail.EarlyWarningWeeks";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = 0;
            this.spinEdit1.Location = new System.Drawing.Point(8, 71);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.AutoHeight = false;
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                               new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit1.Properties.NullText = "0";
            this.spinEdit1.Size = new System.Drawing.Size(90, 21);
            this.spinEdit1.StyleController = this.styleControllerInputNumber;
            this.spinEdit1.TabIndex = 15;
            this.spinEdit1.Tag = "PropertyDetail.EarlyWarningWeeks";
            // 
            // checkEdit3
            // 
            this.checkEdit3.Location = new System.Drawing.Point(5, 20);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = "PropertyDetail.EarlyWarning";
            this.checkEdit3.Size = new System.Drawing.Size(106, 19);
            this.checkEdit3.StyleController = this.styleControllerCheckBox;
            this.checkEdit3.TabIndex = 13;
            this.checkEdit3.Tag = "PropertyDetail.EarlyWarning";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 16);
            this.label2.TabIndex = 7;
            this.label2.Tag = "PropertyDetail.PropertyName";
            this.label2.Text = "PropertyDetail.PropertyName";
            // 
            // textEdit1
            // 
            this.textEdit1.EditValue = "PropertyDetail.PropertyName";
            this.textEdit1.Location = new System.Drawing.Point(10, 26);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.AutoHeight = false;
            this.textEdit1.Size = new System.Drawing.Size(200, 21);
            this.textEdit1.StyleController = this.styleControllerInputText;
            this.textEdit1.TabIndex = 8;
            this.textEdit1.Tag = "PropertyDetail.PropertyName";
            // 
            // UICaption1
            // 
            this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.UICaption1.Image = null;
            this.UICaption1.Location = new System.Drawing.Point(5, 5);
            this.UICaption1.Name = "UICaption1";
            this.UICaption1.Size = new System.Drawing.Size(382, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "1119";
            // 
            // FormEntityPropertyDetailEarlyWarning
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(392, 273);
            this.Controls.Add(this.panel1);
            this.Name = "FormEntityPropertyDetailEarlyWarning";
            this.Tag = "4003";
            this.Text = "4003";
            this.Load += new System.EventHandler(this.FormEntityPropertyDetailEarlyWarning_Load);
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
            this.UIGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion /// Component Designer generated code

        /// <summary>
        /// The form loading:
        /// 1) Decorate the UI Layout by coding all tag='TVxxxx' to appropiate text. Do not encord hard coded text in your layout!
        /// 1a) Decorate the formtitle
        /// 3) Create a toolbar
        /// 2) Set controls to default states if needed
        /// 3) Fetch data from database. Find the row through calling AddEntityPK first
        /// 4) Bind the data to the UI
        /// </summary>
        private void FormEntityPropertyDetailEarlyWarning_Load(object sender, System.EventArgs e)
        {
            // Decoration runs before data is bound, so tag-based captions are set before values
            // appear.
            DecorateLayout();

            CreateToolbar(UIPanel1);

            // The property name is shown for reference only and cannot be edited here.
            SetControlAsReadOnly(textEdit1, true, false);
            // Restricts the weeks spinner to the range 0 to 15.
            SpinMaxMinValue(spinEdit1, 0, 15, false);

            EntityDataLoad();

            // During the fetching I don't want the event handler being fired
            checkEdit3.EditValueChanged += new EventHandler(this.EventHandlerCheckBox);
        }

        /// <summary>
        /// Load data
        /// </summary>
        private void EntityDataLoad()
        {                                                          
            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess          dba = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
            // Fetches the rows of m_EntityTableName whose key column equals m_EntityPKColValue.
            DataTable                       dt  = dba.TableDataLoad(this.m_EntityTableName, new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

            // A new DataSet replaces any earlier one, so bindings made next point at freshly
            // loaded data.
            m_EntityData = new DataSet();
            m_EntityData.Tables.Add(dt);

            BindControlsToData();
            // Called directly so the spinner's read-only state and value match the loaded checkbox
            // value before the user acts.
            EventHandlerCheckBox(null, null);
        }

        /// <summary>
        /// Save all data
        /// </summary>
        /// <returns>true if success</returns>
        private bool EntityDataSave()
        {                                                                                                                                        
            // Stays false unless every step of the transaction completes, so any exception makes
            // the method return false.
            bool                            success = false;
            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess          dba = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

            try 
            {
                dba.TransactionStart();

                // The saved table is returned. Its first row supplies the key below, so a newly
                // inserted row keeps its assigned key for later saves.
                DataTable dt = dba.TableDataSave(m_EntityData.Tables[this.m_EntityTableName], m_EntityPKColName, this);
                  
                m_EntityPKColValue = dt.Rows[0][m_EntityPKColName].ToString();
                dba.TransactionCommit();
                
                success = true;
            }
            catch (Exception e)
            {
                // On failure the error and table are logged, the transaction is rolled back, and
                // the message is shown. The form stays open.
                AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(e, m_EntityData.Tables[this.m_EntityTableName]);
                dba.TransactionRollBack();
                MessageBox.Show(this, e.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            dba = null;
            return success;
        }

        /// <summary>
        /// Handle toolbar button events
        /// </summary>
        protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Items without a tag are ignored.
            if (e.Item.Tag == null) return;

            try 
            {
                this.Cursor = Cursors.WaitCursor; 
                // Validate pushes pending editor values into the bound data before any save reads
                // them.
                this.Validate();
                
                bool toUpdateOrInsert = false;

                switch (e.Item.Tag.ToString())
                {
                    // Tag 1014 closes without saving. Tags 1011 and 1012 both lead to validation
                    // and save, and tag 1160 opens help for this form's tag.
                    case "1014":
                        Close();                                                                                                              
                        break;
                    case "1011":
                        toUpdateOrInsert = true;
                         break;
                    case "1012":
                        toUpdateOrInsert = true;
                        break;
                    case "1160":
                        this.HelpHandle(this.Tag.ToString());
                        break;
                    default:
                        // The exception is caught below and shown in a message box, so an unmapped
                        // tag never leaves this method.
                        throw(new Exception("What tag??? Did you changed a tag in the layout without looking here?"));
                }
                
                if (toUpdateOrInsert == true)
                {
                    /// Form valition routine. Check if all conditions are meet. If not return
                    if (this.PerformFormLevelValidation() == false)
                    {
                        // Returning here still runs the finally block, so the cursor is restored.
                        return;
                    }
                    /// If data are saved successully then you can close the window, otherwise the form
                    /// will stay and use can do other action like redo/undo

                    if (EntityDataSave() == true)
                    {
                        /// Close this form                   
                        Close();
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
            finally
            {
                // Runs on every exit path: after a close, a failed validation, a save, or an
                // error.
                this.Cursor = Cursors.Default; 
            }
        }

        /// <summary>
        /// Checkbox Even Handler.
        /// This event handler gets called when the user changes the value of the check box,
        /// and once directly after the data have been loaded. It is associated with the
        /// check box only after the data fetching, so it does not fire during the fetch.
        /// </summary>
        private void EventHandlerCheckBox(object sender, System.EventArgs e)
        {
            // Also called with null arguments after loading, so it reads only the checkbox and
            // ignores sender and e.
            bool earlyWarning = checkEdit3.Checked;

            // per user request, enable/disable the label for weeks...
            label1.Enabled = earlyWarning;
            // The spinner can be edited only while early warning is checked.
            SetControlAsReadOnly(spinEdit1, !earlyWarning, false);

            // if enabling the early warning, and the weeks have not yet been set, default to 4 (weeks) 
            // per user request...
            if (earlyWarning)
            {
                // Checking the box with 0 weeks sets 4, while an existing 7 is kept. Unchecking
                // always resets the value to 0, so a disabled warning is saved with 0 weeks.
                if (spinEdit1.Value == 0)
                    spinEdit1.EditValue = 4;
            }
            else
                spinEdit1.EditValue = 0;

        }  //EventHandlerCheckBox
    }
}

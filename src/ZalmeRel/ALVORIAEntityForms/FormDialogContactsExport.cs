/*
 * Lists the database contacts that are not already in Outlook and exports the ones the user leaves
 * checked into Outlook. On load the form reads all Outlook contacts and the whole Contact table.
 * It drops each table row whose name or email matches an Outlook contact, then resolves each
 * remaining row's title and address with further table loads and adds it, checked, as an
 * ALVORIAOutlookContact item. Both buttons share one click handler, which tells them apart by Tag:
 * the "1000" button sends the checked items to Outlook, the "1001" button cancels, and either
 * closes the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsOutlook;

namespace ZalmeRel.ALVORIAEntityForms
{
    public class FormDialogContactsExport : FormBaseEntity
    {
        private Panel panel1;
        private UIPanel uiPanel1;
        private UIButtonBar UIButtonBar1;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private CheckedListBoxControl checkedListBoxControl1;
        private UICaption uiCaption1;
        /// <summary>
        /// Never assigned in this class, so the check in Dispose finds it null and only the base
        /// dispose runs.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public  FormDialogContactsExport()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// The checked list is anchored to all four sides so it grows with the dialog, between the
        /// caption docked at the top and the button bar docked at the bottom; the inherited data
        /// and style controllers are bracketed by BeginInit and EndInit around the setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.uiPanel1 = new UIPanel();
            this.uiCaption1 = new UICaption();
            this.checkedListBoxControl1 = new CheckedListBoxControl();
            this.UIButtonBar1 = new UIButtonBar();
            this.simpleButton1 = new SimpleButton();
            this.simpleButton2 = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel1.SuspendLayout();
            this.uiPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).BeginInit();
            this.UIButtonBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.uiPanel1);
            this.panel1.DockPadding.All = 5;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(410, 319);
            this.panel1.TabIndex = 3;
            // 
            // uiPanel1
            // 
            this.uiPanel1.BackColor = System.Drawing.Color.White;
            this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
            this.uiPanel1.Controls.Add(this.uiCaption1);
            this.uiPanel1.Controls.Add(this.checkedListBoxControl1);
            this.uiPanel1.Controls.Add(this.UIButtonBar1);
            this.uiPanel1.DockPadding.All = 1;

            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel1.Location = new System.Drawing.Point(5, 5);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(400, 309);
            this.uiPanel1.TabIndex = 2;
            // 
            // uiCaption1
            // 
            this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiCaption1.Image = null;
            this.uiCaption1.Location = new System.Drawing.Point(1, 1);
            this.uiCaption1.Name = "uiCaption1";
            this.uiCaption1.Size = new System.Drawing.Size(398, 20);
            this.uiCaption1.TabIndex = 33;
            this.uiCaption1.TabStop = false;
            this.uiCaption1.Tag = "1376";
            // 
            // checkedListBoxControl1
            // 
            this.checkedListBoxControl1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.checkedListBoxControl1.CheckOnClick = true;
            this.checkedListBoxControl1.Location = new System.Drawing.Point(10, 32);
            this.checkedListBoxControl1.Name = "checkedListBoxControl1";
            this.checkedListBoxControl1.Size = new System.Drawing.Size(380, 242);
            this.checkedListBoxControl1.TabIndex = 31;
            // 
            // UIButtonBar1
            // 
            this.UIButtonBar1.Controls.Add(this.simpleButton1);
            this.UIButtonBar1.Controls.Add(this.simpleButton2);
            this.UIButtonBar1.ControlsAreHoriznontal = true;
            this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UIButtonBar1.DockPadding.Right = 10;
            this.UIButtonBar1.Location = new System.Drawing.Point(1, 274);
            this.UIButtonBar1.Name = "UIButtonBar1";
            this.UIButtonBar1.PaddingOffsetHorizontal = 8;
            this.UIButtonBar1.PaddingOffsetVertical = 5;
            this.UIButtonBar1.Size = new System.Drawing.Size(398, 34);
            this.UIButtonBar1.TabIndex = 30;
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.simpleButton1.Location = new System.Drawing.Point(312, 6);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(76, 22);
            this.simpleButton1.StyleController = this.styleControllerButton;
            this.simpleButton1.TabIndex = 41;
            this.simpleButton1.Tag = "1001";
            this.simpleButton1.Text = "1001";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.simpleButton2.Location = new System.Drawing.Point(218, 6);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(76, 22);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 42;
            this.simpleButton2.Tag = "1000";
            this.simpleButton2.Text = "1000";
            // 
            // FormDialogContactsExport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(410, 319);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogContactsExport";
            this.Text = "FormDialogContactsExport";
            this.Load += new System.EventHandler(this.FormDialogContactsExport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.uiPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).EndInit();
            this.UIButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void FormDialogContactsExport_Load(object sender, EventArgs e)
        {
            // The splash covers the Outlook and database reads and is hidden in the finally block,
            // even after an error.
            this.SplashScreen(true);
            try
            {
                this.DecorateLayout();
                // Both buttons are wired to the same handler, which branches on each button's Tag.
                this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
                this.simpleButton2.Click += new EventHandler(this.simpleButton1_Click);
                //Load contacts from outlook
                ArrayList outlookContacts = ALVORIAOutlookManager.GetAllContacts();
                // One access object serves the Contact load and every per-row title and address
                // lookup below.
                PTMDBAccess tempAccess = new PTMDBAccess();
                DataTable contactsTable = tempAccess.TableDataLoad("Contact");
                string sqlFilter;
                DataRow[] drs;
                foreach(ALVORIAOutlookContact contact in outlookContacts)
                {
                    // A failure on one Outlook contact, such as a null FileAs throwing on Length,
                    // is swallowed so the remaining contacts are still matched.
                    try
                    {
                        // The product is zero when either FileAs or the first email is empty;
                        // lengths 8 and 0 give 0, so the contact is skipped and matches nothing.
                        if(contact.FileAs.Length *contact.Email1Address.Length==0)
                            continue;
                        // Single quotes are doubled so a name like O'Neil stays a valid filter
                        // literal, giving ContactName = 'O''Neil'.
                        sqlFilter = string.Format(@"ContactName = '{0}' OR (Email = '{1}' AND Email <> '')", contact.FileAs.Replace("'", "''"), contact.Email1Address.Replace("'", "''"));
                        drs =contactsTable.Select(sqlFilter);
                        foreach(DataRow dr in drs)
                        {
                            // Rows.Remove takes the row out of the table, so a contact matched by
                            // name or by email is neither listed nor exported.
                            contactsTable.Rows.Remove(dr);
                        }

                    }
                    catch
                    {

                    }
                }
                CheckedListBoxItem ckItem;
                string sqlFilterTitleType, sqlFilterAddress, city, county, country, postCode, add;
                string firstName, lastName, initials, phone, mobile, fax, email, webSite, notes, jobTitle, title, contactName;
                DataTable tableTelTitle, tableAddress;
                // Only rows with no name or email match in Outlook remain here.
                foreach(DataRow dr in contactsTable.Rows)
                {
                    title = string.Empty;
                    city = string.Empty;
                    county = string.Empty;
                    country = string.Empty;
                    postCode = string.Empty;
                    add = string.Empty;
                    // The title id must find a row; if the lookup returns none, Rows[0] throws and
                    // the outer catch ends the listing, keeping the items already added.
                    if(dr["ContactTitleTypeId"] != DBNull.Value)
                    {
                        sqlFilterTitleType = (string)dr["ContactTitleTypeId"];
                        tableTelTitle = tempAccess.TableDataLoad("TypeContactTitle", new PTMDBParameterSimple("TypeContactTitleId", sqlFilterTitleType));
                        title =(string) tableTelTitle.Rows[0]["TypeContactTitleName"];
                    }
                    if(dr["AddressId"] != DBNull.Value)
                    {
                        sqlFilterAddress = (string)dr["AddressId"];
                        tableAddress = tempAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", sqlFilterAddress));
                        city	 = tableAddress.Rows[0]["City"] == DBNull.Value ? string.Empty : (string) tableAddress.Rows[0]["City"];
                        county  = tableAddress.Rows[0]["County"] == DBNull.Value ? string.Empty : (string) tableAddress.Rows[0]["County"];
                        country = tableAddress.Rows[0]["Country"] == DBNull.Value ? string.Empty : (string) tableAddress.Rows[0]["Country"];
                        postCode = tableAddress.Rows[0]["PostCode"] == DBNull.Value ? string.Empty : (string) tableAddress.Rows[0]["PostCode"];
                        add = tableAddress.Rows[0]["Line1"] == DBNull.Value ? string.Empty : (string) tableAddress.Rows[0]["Line1"];
                        // Line2 is joined to Line1 with a newline only when Line1 is not empty: "1
                        // High St" and "Flat 2" give two lines, while an empty Line1 gives just
                        // "Flat 2".
                        if( tableAddress.Rows[0]["Line2"] != DBNull.Value )
                        {
                            if(add.Length >0)
                                add += Environment.NewLine;
                            add += tableAddress.Rows[0]["Line2"].ToString();
                        }

                    }
                    // Each nullable column becomes an empty string, so the contact constructor
                    // gets no DBNull values.
                    contactName = dr["ContactName"] == DBNull.Value ? string.Empty : (string) dr["ContactName"];
                    jobTitle = dr["Occupation"] == DBNull.Value ? string.Empty : (string) dr["Occupation"];
                    firstName = dr["FName"] == DBNull.Value ? string.Empty : (string) dr["FName"];
                    lastName = dr["LName"] == DBNull.Value ? string.Empty : (string) dr["LName"];
                    initials = dr["Initials"] == DBNull.Value ? string.Empty : (string) dr["Initials"];
                    phone = dr["Tel"] == DBNull.Value ? string.Empty : (string) dr["Tel"];
                    mobile = dr["Mobile"] == DBNull.Value ? string.Empty : (string) dr["Mobile"];
                    fax = dr["ContactFax"] == DBNull.Value ? string.Empty : (string) dr["ContactFax"];
                    email = dr["Email"] == DBNull.Value ? string.Empty : (string) dr["Email"];
                    webSite = dr["ContactWebSite"] == DBNull.Value ? string.Empty : (string) dr["ContactWebSite"];
                    notes = dr["Notes"] == DBNull.Value ? string.Empty : (string) dr["Notes"];
                    ALVORIAOutlookContact cont = new ALVORIAOutlookContact(contactName,jobTitle,title,firstName,lastName,initials,phone,mobile,fax,email,webSite,city,county,country,postCode,add,notes);
                    // Items start checked, so every listed contact is exported unless the user
                    // unticks it; the item's Value is the contact read back on export.
                    ckItem = new CheckedListBoxItem(cont, CheckState.Checked);
                    this.checkedListBoxControl1.Items.Add(ckItem);
                }
                // With nothing left to list, the export button is disabled.
                this.simpleButton2.Enabled = this.checkedListBoxControl1.ItemCount == 0 ? false : true;
            }
            catch (Exception ex)
            {
                // Error handling
                //----------------------------------------------------------------
                this.SplashScreen(false);
                // Reports the failure; any items added before it stay in the list.
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.SplashScreen(false);
            }
        }

        /// <summary>
        /// Handles both buttons, choosing the action by the sender's Tag.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            SimpleButton sendButton = sender as SimpleButton;
            if(sendButton.Tag.ToString().Equals("1001"))
            {
                this.DialogResult = DialogResult.Cancel;
            }
            if(sendButton.Tag.ToString().Equals("1000"))
            {
                try
                {
                    // The array is sized to the checked count and filled in CheckedIndices order.
                    ALVORIAOutlookContact[] contacts = new ALVORIAOutlookContact[this.checkedListBoxControl1.CheckedIndices.Count];
                    int idx = 0;
                    foreach (int selIdx in this.checkedListBoxControl1.CheckedIndices)
                    {
                        contacts[idx] = (ALVORIAOutlookContact) this.checkedListBoxControl1.Items[selIdx].Value;
                        idx ++;
                    }
                    ALVORIAOutlookManager.ExportContactsToOutlook(contacts);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // OK is set even when the export threw, after its error has been shown.
                this.DialogResult = DialogResult.OK;
            }
            // The dialog closes for either tag, with DialogResult set by the matching branch.
            this.Close();
        }
    }
}

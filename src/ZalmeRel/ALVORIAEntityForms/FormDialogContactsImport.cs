/*
 * Lists the Outlook contacts that are not yet stored, lets the user tick them, and stores the
 * ticked ones. On Load the handler reads the Contact table once, walks every Outlook contact and
 * adds each new name to the checked list, already ticked. Both buttons share one click handler
 * that tells them apart by Tag. Its import path opens one transaction on a single PTMDBAccess,
 * calls ContactSave for each ticked item, and commits or rolls back the whole set. ContactSave
 * writes three rows per contact, each needing the key made by the one before. ContactsImported
 * tells the caller whether anything was stored.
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
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsOutlook;

namespace ZalmeRel.ALVORIAEntityForms
{
    /// <summary>
    /// Dialog that lists Outlook contacts missing from the stored contacts and copies the ticked
    /// ones into the Contact and Address tables, linked to the current portfolio.
    /// </summary>
    public class FormDialogContactsImport : FormBaseEntity
    {
        private Panel panel1;
        private UIPanel uiPanel1;
        private UIButtonBar UIButtonBar1;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private CheckedListBoxControl checkedListBoxControl1;
        private UICaption uiCaption1;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set only by a committed import with at least one ticked item; it stays false on cancel
        /// or on a failed import.
        /// </summary>
        private bool m_ContactsImported = false;

        /// <summary>
        /// True once at least one Outlook contact has been stored.
        /// </summary>
        public bool ContactsImported
        {
            get { return m_ContactsImported; }
        }

        public  FormDialogContactsImport()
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
            this.uiCaption1.Tag = "1373";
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
            this.simpleButton2.Tag = "1399";
            this.simpleButton2.Text = "1399";
            // 
            // FormDialogContactsImport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(410, 319);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogContactsImport";
            this.Text = "FormDialogContactsImport";
            this.Load += new System.EventHandler(this.FormDialogContactsImport_Load);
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

        private void FormDialogContactsImport_Load(object sender, EventArgs e)
        {
            this.SplashScreen(true);
            try
            {
                this.DecorateLayout();
                // Both buttons go to the same handler, which branches on Tag, so any new button
                // needs its own Tag branch there.
                this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
                this.simpleButton2.Click += new EventHandler(this.simpleButton1_Click);
                // Outlook contacts already stored (same name, or same non-empty e-mail) are left
                // out, and so is a second Outlook entry of a name already listed.
                DataTable contactsTable = new PTMDBAccess().TableDataLoad("Contact");
                // Keys are FileAs values compared without case, so "Ann Lee" and "ann lee" count
                // as one entry and only the first one met is listed.
                Hashtable listedNames = new Hashtable(StringComparer.OrdinalIgnoreCase);
                foreach (ALVORIAOutlookContact contact in ALVORIAOutlookManager.GetAllContacts())
                {
                    // Single quotes are doubled for the DataTable.Select expression syntax, so
                    // O'Brien is matched as 'O''Brien'. The Email <> '' test keeps an Outlook
                    // contact with no address from matching every stored contact whose Email is
                    // empty.
                    string sqlFilter = string.Format(@"ContactName = '{0}' OR (Email = '{1}' AND Email <> '')", contact.FileAs.Replace("'", "''"), contact.Email1Address.Replace("'", "''"));
                    // The hash lookup runs first. Select scans the table loaded once before the
                    // loop, so it compares only against contacts stored before the dialog opened.
                    if (listedNames.ContainsKey(contact.FileAs) || contactsTable.Select(sqlFilter).Length != 0)
                        continue;
                    listedNames[contact.FileAs] = contact;
                    // The Outlook contact object itself is the item value, and the click handler
                    // casts it back to that type.
                    this.checkedListBoxControl1.Items.Add(new CheckedListBoxItem(contact, CheckState.Checked));
                }
                // With nothing to import, the import button is disabled and only cancel is left.
                this.simpleButton2.Enabled = this.checkedListBoxControl1.ItemCount != 0;
            }
            catch (Exception ex)
            {
                this.SplashScreen(false);
                MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.SplashScreen(false);
            }
        }

        /// <summary>
        /// Tag "1001" cancels the dialog and Tag "1399" imports the ticked contacts. Both paths
        /// end by closing the form.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            SimpleButton sendButton = sender as SimpleButton;
            if (sendButton.Tag.ToString().Equals("1001"))
            {
                this.DialogResult = DialogResult.Cancel;
            }
            if (sendButton.Tag.ToString().Equals("1399"))
            {
                PTMDBAccess dbAccess = new PTMDBAccess();
                try
                {
                    dbAccess.TransactionStart();
                    // CheckedIndices gives positions in list order. Every insert uses the same
                    // dbAccess, so all of them belong to the one open transaction.
                    foreach (int selIdx in this.checkedListBoxControl1.CheckedIndices)
                    {
                        ContactSave(dbAccess, (ALVORIAOutlookContact) this.checkedListBoxControl1.Items[selIdx].Value);
                    }
                    dbAccess.TransactionCommit();
                    // Counted after the commit, so with no ticked items an empty transaction is
                    // committed and ContactsImported stays false.
                    m_ContactsImported = this.checkedListBoxControl1.CheckedIndices.Count != 0;
                    PTMCSession.reloadContact = m_ContactsImported;
                }
                catch (Exception ex)
                {
                    PTMCSession.LogEventToFile(ex.Message);
                    dbAccess.TransactionRollBack();
                    MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // OK is set even after a rolled-back failure, so the dialog result alone does not
                // tell whether anything was stored; ContactsImported does.
                this.DialogResult = DialogResult.OK;
            }
            this.Close();
        }

        /// <summary>
        /// Stores one Outlook contact: its address first (the contact row refers to it), then the
        /// contact, then its link to the current portfolio.
        /// </summary>
        private void ContactSave(PTMDBAccess dbAccess, ALVORIAOutlookContact contact)
        {
            // The code expects TableDataLoadEmpty to return a table whose first row is filled in
            // here and then saved.
            DataTable tableAddress = dbAccess.TableDataLoadEmpty("Address");
            DataRow address = tableAddress.Rows[0];
            // The street's first line goes to Line1 and the rest to Line2, the reverse of the export.
            string[] street = contact.BusinessAddressStreet.Replace("\r\n", "\n").Split(new char[] { '\n' }, 2);
            address["Line1"] = street[0];
            // For "12 High St\r\nUnit 4\r\nBlock B" the split gives "12 High St" and "Unit
            // 4\nBlock B", so Line2 becomes "Unit 4 Block B". An empty street gives one empty part
            // and leaves both lines empty.
            address["Line2"] = street.Length > 1 ? street[1].Replace("\n", " ") : string.Empty;
            address["City"] = contact.BusinessAddressCity;
            address["County"] = contact.BusinessAddressState;
            address["Country"] = contact.BusinessAddressCountry;
            address["PostCode"] = contact.BusinessAddressPostalCode;
            dbAccess.TableDataSave(tableAddress, "AddressId", null);

            DataTable tableContact = dbAccess.TableDataLoadEmpty("Contact");
            DataRow dr = tableContact.Rows[0];
            // AddressId is read from the address row after its save, which is why the address must
            // be saved before the contact row is filled.
            dr["AddressId"] = address["AddressId"];
            dr["ContactName"] = contact.FileAs;
            dr["Occupation"] = contact.Profession;
            dr["FName"] = contact.FirstName;
            dr["LName"] = contact.LastName;
            dr["Initials"] = contact.Initials;
            dr["Tel"] = contact.BusinessTelephoneNumber;
            dr["Mobile"] = contact.MobileTelephoneNumber;
            dr["ContactFax"] = contact.BusinessFaxNumber;
            dr["Email"] = contact.Email1Address;
            dr["ContactWebSite"] = contact.WebPage;
            dr["Notes"] = contact.Body;
            // The title is kept only when the title list already holds it.
            if (contact.Title.Length != 0)
            {
                // The lookup is by exact name. With no match, ContactTitleTypeId keeps whatever
                // the empty row held.
                DataTable tableTitle = dbAccess.TableDataLoad("TypeContactTitle", new PTMDBParameterSimple("TypeContactTitleName", contact.Title));
                if (tableTitle.Rows.Count != 0)
                    dr["ContactTitleTypeId"] = tableTitle.Rows[0]["TypeContactTitleId"];
            }
            dbAccess.TableDataSave(tableContact, "ContactId", null);

            DataTable tableLink = dbAccess.TableDataLoadEmpty("SysPortfolioContact");
            // ContactId is read from the saved contact row, in the same way AddressId was read
            // above.
            tableLink.Rows[0]["spcContactId"] = dr["ContactId"];
            tableLink.Rows[0]["spcPortfolioId"] = PTMCSession.SessionInstance.Portfolio.PortfolioID;
            dbAccess.TableDataSave(tableLink, "spcId", null);
        }
    }
}

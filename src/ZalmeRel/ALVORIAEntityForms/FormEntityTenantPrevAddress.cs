/*
 * Edits one previous-address row for a tenant in a fixed dialog. Load decorates the form, builds
 * the default toolbar and loads the row whose PreAddressId equals m_EntityPKColValue into a new
 * DataSet bound to the editors. A save must pass form validation and the future-date test on
 * DateLeft. It then writes the row in one transaction, stamped with the tenant key from
 * m_EntityFKColValue, and closes the dialog only after it succeeds.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// A tenant's previous address (table PreAddress), opened from the identity tab.
	/// </summary>
	public class FormEntityTenantPrevAddress : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UICaption UICaption1;
		private DevExpress.XtraEditors.TextEdit textEditLine1;
		private System.Windows.Forms.Label labelLine1;
		private DevExpress.XtraEditors.TextEdit textEditLine2;
		private System.Windows.Forms.Label labelLine2;
		private DevExpress.XtraEditors.TextEdit textEditCity;
		private System.Windows.Forms.Label labelCity;
		private DevExpress.XtraEditors.TextEdit textEditCounty;
		private System.Windows.Forms.Label labelCounty;
		private DevExpress.XtraEditors.TextEdit textEditPostCode;
		private System.Windows.Forms.Label labelPostCode;
		private DevExpress.XtraEditors.TextEdit textEditCountry;
		private System.Windows.Forms.Label labelCountry;
		private DevExpress.XtraEditors.TextEdit textEditTel;
		private System.Windows.Forms.Label labelTel;
		private DevExpress.XtraEditors.TextEdit textEditContact;
		private System.Windows.Forms.Label labelContact;
		private DevExpress.XtraEditors.DateEdit dateEditDateLeft;
		private System.Windows.Forms.Label labelDateLeft;
		private DevExpress.XtraEditors.CheckEdit checkEditRented;
		private DevExpress.XtraEditors.CheckEdit checkEditVerified;
		private System.ComponentModel.Container components = null;

		public FormEntityTenantPrevAddress()
		{
			InitializeComponent();
			m_EntityTableName = "PreAddress";
			m_EntityPKColName = "PreAddressId";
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.textEditLine1 = new DevExpress.XtraEditors.TextEdit();
			this.labelLine1 = new System.Windows.Forms.Label();
			this.textEditLine2 = new DevExpress.XtraEditors.TextEdit();
			this.labelLine2 = new System.Windows.Forms.Label();
			this.textEditCity = new DevExpress.XtraEditors.TextEdit();
			this.labelCity = new System.Windows.Forms.Label();
			this.textEditCounty = new DevExpress.XtraEditors.TextEdit();
			this.labelCounty = new System.Windows.Forms.Label();
			this.textEditPostCode = new DevExpress.XtraEditors.TextEdit();
			this.labelPostCode = new System.Windows.Forms.Label();
			this.textEditCountry = new DevExpress.XtraEditors.TextEdit();
			this.labelCountry = new System.Windows.Forms.Label();
			this.textEditTel = new DevExpress.XtraEditors.TextEdit();
			this.labelTel = new System.Windows.Forms.Label();
			this.textEditContact = new DevExpress.XtraEditors.TextEdit();
			this.labelContact = new System.Windows.Forms.Label();
			this.dateEditDateLeft = new DevExpress.XtraEditors.DateEdit();
			this.labelDateLeft = new System.Windows.Forms.Label();
			this.checkEditRented = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditVerified = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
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
			this.panel1.Size = new System.Drawing.Size(494, 330);
			this.panel1.TabIndex = 9;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(484, 300);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.labelLine1);
			this.UIPanel2.Controls.Add(this.textEditLine1);
			this.UIPanel2.Controls.Add(this.labelLine2);
			this.UIPanel2.Controls.Add(this.textEditLine2);
			this.UIPanel2.Controls.Add(this.labelCity);
			this.UIPanel2.Controls.Add(this.textEditCity);
			this.UIPanel2.Controls.Add(this.labelCounty);
			this.UIPanel2.Controls.Add(this.textEditCounty);
			this.UIPanel2.Controls.Add(this.labelPostCode);
			this.UIPanel2.Controls.Add(this.textEditPostCode);
			this.UIPanel2.Controls.Add(this.labelCountry);
			this.UIPanel2.Controls.Add(this.textEditCountry);
			this.UIPanel2.Controls.Add(this.labelTel);
			this.UIPanel2.Controls.Add(this.textEditTel);
			this.UIPanel2.Controls.Add(this.labelContact);
			this.UIPanel2.Controls.Add(this.textEditContact);
			this.UIPanel2.Controls.Add(this.labelDateLeft);
			this.UIPanel2.Controls.Add(this.dateEditDateLeft);
			this.UIPanel2.Controls.Add(this.checkEditRented);
			this.UIPanel2.Controls.Add(this.checkEditVerified);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(484, 300);
			this.UIPanel2.TabIndex = 0;
			// 
			// labelLine1
			// 
			this.labelLine1.AutoSize = true;
			this.labelLine1.Location = new System.Drawing.Point(7, 10);
			this.labelLine1.Name = "labelLine1";
			this.labelLine1.Tag = "PreAddress.Line1";
			this.labelLine1.Text = "PreAddress.Line1";
			// 
			// textEditLine1
			// 
			this.textEditLine1.Location = new System.Drawing.Point(10, 26);
			this.textEditLine1.Name = "textEditLine1";
			this.textEditLine1.Size = new System.Drawing.Size(220, 21);
			this.textEditLine1.StyleController = this.styleControllerInputText;
			this.textEditLine1.TabIndex = 1;
			this.textEditLine1.Tag = "PreAddress.Line1";
			// 
			// labelLine2
			// 
			this.labelLine2.AutoSize = true;
			this.labelLine2.Location = new System.Drawing.Point(7, 52);
			this.labelLine2.Name = "labelLine2";
			this.labelLine2.Tag = "PreAddress.Line2";
			this.labelLine2.Text = "PreAddress.Line2";
			// 
			// textEditLine2
			// 
			this.textEditLine2.Location = new System.Drawing.Point(10, 68);
			this.textEditLine2.Name = "textEditLine2";
			this.textEditLine2.Size = new System.Drawing.Size(220, 21);
			this.textEditLine2.StyleController = this.styleControllerInputText;
			this.textEditLine2.TabIndex = 2;
			this.textEditLine2.Tag = "PreAddress.Line2";
			// 
			// labelCity
			// 
			this.labelCity.AutoSize = true;
			this.labelCity.Location = new System.Drawing.Point(7, 94);
			this.labelCity.Name = "labelCity";
			this.labelCity.Tag = "PreAddress.City";
			this.labelCity.Text = "PreAddress.City";
			// 
			// textEditCity
			// 
			this.textEditCity.Location = new System.Drawing.Point(10, 110);
			this.textEditCity.Name = "textEditCity";
			this.textEditCity.Size = new System.Drawing.Size(220, 21);
			this.textEditCity.StyleController = this.styleControllerInputText;
			this.textEditCity.TabIndex = 3;
			this.textEditCity.Tag = "PreAddress.City";
			// 
			// labelCounty
			// 
			this.labelCounty.AutoSize = true;
			this.labelCounty.Location = new System.Drawing.Point(7, 136);
			this.labelCounty.Name = "labelCounty";
			this.labelCounty.Tag = "PreAddress.County";
			this.labelCounty.Text = "PreAddress.County";
			// 
			// textEditCounty
			// 
			this.textEditCounty.Location = new System.Drawing.Point(10, 152);
			this.textEditCounty.Name = "textEditCounty";
			this.textEditCounty.Size = new System.Drawing.Size(220, 21);
			this.textEditCounty.StyleController = this.styleControllerInputText;
			this.textEditCounty.TabIndex = 4;
			this.textEditCounty.Tag = "PreAddress.County";
			// 
			// labelPostCode
			// 
			this.labelPostCode.AutoSize = true;
			this.labelPostCode.Location = new System.Drawing.Point(7, 178);
			this.labelPostCode.Name = "labelPostCode";
			this.labelPostCode.Tag = "PreAddress.PostCode";
			this.labelPostCode.Text = "PreAddress.PostCode";
			// 
			// textEditPostCode
			// 
			this.textEditPostCode.Location = new System.Drawing.Point(10, 194);
			this.textEditPostCode.Name = "textEditPostCode";
			this.textEditPostCode.Size = new System.Drawing.Size(220, 21);
			this.textEditPostCode.StyleController = this.styleControllerInputText;
			this.textEditPostCode.TabIndex = 5;
			this.textEditPostCode.Tag = "PreAddress.PostCode";
			// 
			// labelCountry
			// 
			this.labelCountry.AutoSize = true;
			this.labelCountry.Location = new System.Drawing.Point(7, 220);
			this.labelCountry.Name = "labelCountry";
			this.labelCountry.Tag = "PreAddress.Country";
			this.labelCountry.Text = "PreAddress.Country";
			// 
			// textEditCountry
			// 
			this.textEditCountry.Location = new System.Drawing.Point(10, 236);
			this.textEditCountry.Name = "textEditCountry";
			this.textEditCountry.Size = new System.Drawing.Size(220, 21);
			this.textEditCountry.StyleController = this.styleControllerInputText;
			this.textEditCountry.TabIndex = 6;
			this.textEditCountry.Tag = "PreAddress.Country";
			// 
			// labelTel
			// 
			this.labelTel.AutoSize = true;
			this.labelTel.Location = new System.Drawing.Point(247, 10);
			this.labelTel.Name = "labelTel";
			this.labelTel.Tag = "PreAddress.Tel";
			this.labelTel.Text = "PreAddress.Tel";
			// 
			// textEditTel
			// 
			this.textEditTel.Location = new System.Drawing.Point(250, 26);
			this.textEditTel.Name = "textEditTel";
			this.textEditTel.Size = new System.Drawing.Size(220, 21);
			this.textEditTel.StyleController = this.styleControllerInputText;
			this.textEditTel.TabIndex = 7;
			this.textEditTel.Tag = "PreAddress.Tel";
			// 
			// labelContact
			// 
			this.labelContact.AutoSize = true;
			this.labelContact.Location = new System.Drawing.Point(247, 52);
			this.labelContact.Name = "labelContact";
			this.labelContact.Tag = "PreAddress.Contact";
			this.labelContact.Text = "PreAddress.Contact";
			// 
			// textEditContact
			// 
			this.textEditContact.Location = new System.Drawing.Point(250, 68);
			this.textEditContact.Name = "textEditContact";
			this.textEditContact.Size = new System.Drawing.Size(220, 21);
			this.textEditContact.StyleController = this.styleControllerInputText;
			this.textEditContact.TabIndex = 8;
			this.textEditContact.Tag = "PreAddress.Contact";
			// 
			// labelDateLeft
			// 
			this.labelDateLeft.AutoSize = true;
			this.labelDateLeft.Location = new System.Drawing.Point(247, 94);
			this.labelDateLeft.Name = "labelDateLeft";
			this.labelDateLeft.Tag = "PreAddress.DateLeft";
			this.labelDateLeft.Text = "PreAddress.DateLeft";
			// 
			// dateEditDateLeft
			// 
			this.dateEditDateLeft.Location = new System.Drawing.Point(250, 110);
			this.dateEditDateLeft.Name = "dateEditDateLeft";
			this.dateEditDateLeft.Size = new System.Drawing.Size(220, 21);
			this.dateEditDateLeft.StyleController = this.styleControllerInputText;
			this.dateEditDateLeft.TabIndex = 9;
			this.dateEditDateLeft.Tag = "PreAddress.DateLeft";
			// 
			// checkEditRented
			// 
			this.checkEditRented.Location = new System.Drawing.Point(250, 152);
			this.checkEditRented.Name = "checkEditRented";
			this.checkEditRented.Properties.Caption = "PreAddress.Rented";
			this.checkEditRented.Size = new System.Drawing.Size(220, 19);
			this.checkEditRented.StyleController = this.styleControllerCheckBox;
			this.checkEditRented.TabIndex = 10;
			this.checkEditRented.Tag = "PreAddress.Rented";
			// 
			// checkEditVerified
			// 
			this.checkEditVerified.Location = new System.Drawing.Point(250, 194);
			this.checkEditVerified.Name = "checkEditVerified";
			this.checkEditVerified.Properties.Caption = "PreAddress.Verified";
			this.checkEditVerified.Size = new System.Drawing.Size(220, 19);
			this.checkEditVerified.StyleController = this.styleControllerCheckBox;
			this.checkEditVerified.TabIndex = 11;
			this.checkEditVerified.Tag = "PreAddress.Verified";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(484, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "PreAddress";
			// 
			// FormEntityTenantPrevAddress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(494, 330);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityTenantPrevAddress";
			this.Tag = "PreAddress";
			this.Text = "PreAddress";
			this.Load += new System.EventHandler(this.FormEntityTenantPrevAddress_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void FormEntityTenantPrevAddress_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			CreateToolbar(UIPanel1);
			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			PTMDBAccess db = new PTMDBAccess();
			DataTable dt = db.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			// Each load replaces m_EntityData with a DataSet holding only this table, which the
			// save then finds under m_EntityTableName.
			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dt);
			BindControlsToData();
		}

		private bool EntityDataSave()
		{
			bool rc = false;
			PTMDBAccess db = new PTMDBAccess();
			try
			{
				db.TransactionStart();
				// Only row 0 is edited, and it is tied to the tenant passed in as
				// m_EntityFKColValue. With no row, the indexer throws and the catch rolls back.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["TenantId"] = m_EntityFKColValue;
				DataTable dt = db.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				// The key read back is kept, so a later save of a newly added address updates that
				// same row instead of inserting another.
				m_EntityPKColValue = dt.Rows[0][m_EntityPKColName].ToString();
				db.TransactionCommit();
				rc = true;
			}
			catch (Exception ex)
			{
				// Any failure is logged with the table, rolled back and shown. Returning false
				// keeps the dialog open.
				PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				db.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return rc;
		}

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (null == e.Item.Tag)
				return;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Validate pushes a value still in the focused editor into the bound row before
				// any save.
				this.Validate();
				// Both save tags set this flag. The test after the switch then runs validation,
				// the date test and the save in that order, each only if the one before passed,
				// and closes only when EntityDataSave returns true.
				bool bSaveClose = false;
				switch (e.Item.Tag.ToString())
				{
					// Close and Help use break rather than return, so the test after the switch
					// still runs but finds bSaveClose false.
					case "1014":			// Close
						this.Close();
						break;
					case "1011":			// Save
					case "1012":			// SaveClose
						bSaveClose = true;
						break;
					case "1160":			// Help
						HelpHandle(this.Tag.ToString());
						break;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
				// A date left in the future is refused, as elsewhere for past events
				if (bSaveClose && PerformFormLevelValidation() && !TestForFutureDates(dateEditDateLeft) && EntityDataSave())
					this.Close();
			}
			catch (Exception ex)
			{
				// An unknown tag's exception is shown here, and finally restores the cursor on
				// every path.
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
	}
}

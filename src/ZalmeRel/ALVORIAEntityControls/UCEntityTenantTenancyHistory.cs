/*
 * Lists the tenancies linked to one tenant in a grid, whether as the main tenant or as a
 * co-tenant, each with a computed Expired, Future or Current status. From that grid the user can
 * add, edit or delete tenancies and open reports for them. EntityDataLoad keeps the tenant key in
 * m_EntityPKColValue, and the later actions read that key. Button clicks, grid double-clicks and
 * the Enter key go through EventHandlerTenanciesManage or their own handlers, most of which act on
 * the selected row's TenantHistoryId. After an edit or delete the grid is reloaded with the same
 * key and the parent is notified.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for UCEntityTenantTenancyHistory.
	/// </summary>
	public class UCEntityTenantTenancyHistory : AlteRix.ALVORIAEntity.UCEntityBase
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private AlteRix.PTMUI.UIGroupBox uiGroupBox4;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.SimpleButton simpleButton8;
		private DevExpress.XtraEditors.SimpleButton simpleButton10;
		/// <summary>
		/// simpleButton2, simpleButtonEd, simpleButtonDel and simpleButton8 share one click
		/// handler, which tells them apart only by their Tag string, so changing a Tag in the
		/// layout changes which action a button runs.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.SimpleButton simpleButtonEd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonInventoty;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Event handlers are not attached here but in UCEntityTenantTenancyHistory_Load.
		/// </summary>
		public UCEntityTenantTenancyHistory()
		{
          
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; everything else is left to the base
			// class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCEntityTenantTenancyHistory));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.simpleButton10 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton8 = new DevExpress.XtraEditors.SimpleButton();
            this.uiGroupBox4 = new AlteRix.PTMUI.UIGroupBox();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.uiButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
            this.simpleButtonInventoty = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonEd = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.uiButtonBar1.SuspendLayout();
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
            this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // styleControllerInputText
            // 
            this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.styleControllerInputText.Appearance.Options.UseBackColor = true;
            this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
            this.styleControllerInputText.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.styleControllerInputText.LookAndFeel.UseDefaultLookAndFeel = false;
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
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(718, 302);
            this.panel1.TabIndex = 54;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.uiGroupBox4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(718, 302);
            this.panel2.TabIndex = 60;
            // 
            // simpleButton10
            // 
            this.simpleButton10.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButton10.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton10.Image")));
            this.simpleButton10.Location = new System.Drawing.Point(6, 215);
            this.simpleButton10.Name = "simpleButton10";
            this.simpleButton10.Size = new System.Drawing.Size(152, 38);
            this.simpleButton10.StyleController = this.styleControllerButton;
            this.simpleButton10.TabIndex = 69;
            this.simpleButton10.Tag = "1493";
            this.simpleButton10.Text = "1493_ASHTA";
            // 
            // simpleButton8
            // 
            this.simpleButton8.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButton8.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton8.Image")));
            this.simpleButton8.Location = new System.Drawing.Point(6, 172);
            this.simpleButton8.Name = "simpleButton8";
            this.simpleButton8.Size = new System.Drawing.Size(152, 38);
            this.simpleButton8.StyleController = this.styleControllerButton;
            this.simpleButton8.TabIndex = 66;
            this.simpleButton8.Tag = "1187";
            this.simpleButton8.Text = "1187 Tenancy  agrement report";
            this.simpleButton8.Visible = false;
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.BackColor = System.Drawing.Color.White;
            this.uiGroupBox4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.uiGroupBox4.Controls.Add(this.gridControl1);
            this.uiGroupBox4.Controls.Add(this.uiButtonBar1);
            this.uiGroupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox4.Location = new System.Drawing.Point(0, 0);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.Padding = new System.Windows.Forms.Padding(8, 17, 1, 5);
            this.uiGroupBox4.Size = new System.Drawing.Size(718, 302);
            this.uiGroupBox4.TabIndex = 56;
            this.uiGroupBox4.Tag = "1114";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(8, 17);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(544, 280);
            this.gridControl1.TabIndex = 63;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // uiButtonBar1
            // 
            this.uiButtonBar1.Controls.Add(this.simpleButton2);
            this.uiButtonBar1.Controls.Add(this.simpleButtonEd);
            this.uiButtonBar1.Controls.Add(this.simpleButtonDel);
            this.uiButtonBar1.Controls.Add(this.simpleButtonInventoty);
            this.uiButtonBar1.Controls.Add(this.simpleButton8);
            this.uiButtonBar1.Controls.Add(this.simpleButton10);
            this.uiButtonBar1.ControlsAreHoriznontal = false;
            this.uiButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.uiButtonBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.uiButtonBar1.Location = new System.Drawing.Point(552, 17);
            this.uiButtonBar1.Name = "uiButtonBar1";
            this.uiButtonBar1.PaddingOffsetHorizontal = 8;
            this.uiButtonBar1.PaddingOffsetVertical = 5;
            this.uiButtonBar1.Size = new System.Drawing.Size(165, 280);
            this.uiButtonBar1.TabIndex = 62;
            // 
            // simpleButtonInventoty
            // 
            this.simpleButtonInventoty.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonInventoty.Location = new System.Drawing.Point(6, 129);
            this.simpleButtonInventoty.Name = "simpleButtonInventoty";
            this.simpleButtonInventoty.Size = new System.Drawing.Size(152, 38);
            this.simpleButtonInventoty.StyleController = this.styleControllerButton;
            this.simpleButtonInventoty.TabIndex = 70;
            this.simpleButtonInventoty.Tag = "1432";
            this.simpleButtonInventoty.Text = "1432";
            this.simpleButtonInventoty.Visible = false;
            // 
            // simpleButtonDel
            // 
            this.simpleButtonDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonDel.Location = new System.Drawing.Point(6, 86);
            this.simpleButtonDel.Name = "simpleButtonDel";
            this.simpleButtonDel.Size = new System.Drawing.Size(152, 38);
            this.simpleButtonDel.StyleController = this.styleControllerButton;
            this.simpleButtonDel.TabIndex = 71;
            this.simpleButtonDel.Tag = "1167";
            this.simpleButtonDel.Text = "1167";
            // 
            // simpleButtonEd
            // 
            this.simpleButtonEd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonEd.Location = new System.Drawing.Point(6, 43);
            this.simpleButtonEd.Name = "simpleButtonEd";
            this.simpleButtonEd.Size = new System.Drawing.Size(152, 38);
            this.simpleButtonEd.StyleController = this.styleControllerButton;
            this.simpleButtonEd.TabIndex = 72;
            this.simpleButtonEd.Tag = "1196";
            this.simpleButtonEd.Text = "1196";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButton2.Location = new System.Drawing.Point(6, 0);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(152, 38);
            this.simpleButton2.StyleController = this.styleControllerButton;
            this.simpleButton2.TabIndex = 73;
            this.simpleButton2.Tag = "1195";
            this.simpleButton2.Text = "1195";
            // 
            // UCEntityTenantTenancyHistory
            // 
            this.Controls.Add(this.panel1);
            this.Name = "UCEntityTenantTenancyHistory";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(728, 312);
            this.Load += new System.EventHandler(this.UCEntityTenantTenancyHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.uiButtonBar1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
 #region UCEntityBase Memebers

        /// <summary>
        /// Runs the base decoration first, then lets the shared decorator style gridControl1 and
        /// set up its columns under the "TenantHistory" name.
        /// </summary>
        public override void DecorateLayout()
        {
            base.DecorateLayout();
            AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.
                DecorateGridAndInitColumns(this.gridControl1, "TenantHistory", false);
        }

        /// <summary>
        /// Handlers are attached in Load rather than in InitializeComponent, so they are active
        /// only once the control has loaded.
        /// </summary>
        private void UCEntityTenantTenancyHistory_Load(object sender, System.EventArgs e)
        {

            this.simpleButton2.Click += new System.EventHandler(this.EventHandlerTenanciesManage);
            this.simpleButtonDel.Click += new System.EventHandler(this.EventHandlerTenanciesManage);
            this.simpleButtonEd.Click += new System.EventHandler(this.EventHandlerTenanciesManage);
            this.simpleButtonInventoty.Click += new System.EventHandler(this.simpleButtonInventoty_Click);

            // simpleButton8 is hidden by the designer but still uses the shared handler, where its
            // Tag picks the tenancy agreement report.
            this.simpleButton8.Click += new System.EventHandler(this.EventHandlerTenanciesManage);
            // simpleButton10 has its own handler because its report is keyed by tenant id, not by
            // tenancy id.
            this.simpleButton10.Click += new System.EventHandler(this.simpleButton10_Click);


            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            this.gridControl1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyUp);

            // Word wrap lets the longer captions of these two buttons fit the fixed 152-pixel
            // button width.
            this.simpleButtonDel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.simpleButton8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;


        }

        /// <summary>
        /// Returns true without touching the database, since tenancies are saved through the edit
        /// form instead.
        /// </summary>
        public override bool EntityDataSave()
        {
            return true;
        }

        /// <summary>
        /// Returns true without touching the database, since tenancies are deleted through
        /// DeleteTenancy instead.
        /// </summary>
        public override bool EntityDataDelete()
        {
            return true;
        }

        /// <summary>
        /// Loads every tenancy row for the tenant key and fills the grid, then enables Edit and
        /// Delete only when at least one row came back.
        /// </summary>
        public override void EntityDataLoad(string primaryKeyValue)
        {


            // An empty key returns at once, so the grid and m_EntityPKColValue keep whatever they
            // held before.
            if (primaryKeyValue.Length == 0) return;
            // The key is stored before the query runs because the edit, delete and report handlers
            // reload and filter by it later.
            m_EntityPKColValue = primaryKeyValue;
            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dbaccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

            // A row matches when the tenant is the tenancy's main TenantId or is listed in
            // TenancyPerson for that tenancy. The joins in the where clause drop any tenancy whose
            // property or payment term row is missing. The status tests EndDate first, so a
            // tenancy that ended yesterday is Expired, one starting next month is Future, and one
            // that spans today is Current. Rows are sorted by EndDate descending.
            string strSQL = @"
	select
		Tenant.LName,
		Tenant.FName,
		TenantHistory.TenantHistoryId,
		TenantHistory.StartDate,
		TenantHistory.EndDate,
		TenantHistory.Rent,
		TenantHistory.deposit,
		TenantHistory.PropertyId,
		TypeTenantRentTerm.TypeTenantRentTermName,
		PropertyDetail.PropertyName,
        
        IIF((TenantHistory.EndDate < NOW), 'Expired',
            IIF(TenantHistory.StartDate > NOW, 'Future', 'Current'))    as statusName
	from
		TenantHistory,
		Tenant,
		PropertyDetail,
		TypeTenantRentTerm
	where
		(
			TenantHistory.TenantId = '{0}'
		or
			TenantHistory.TenantHistoryId in
				(select TenancyPersonTenancyId from TenancyPerson where TenancyPersonTenantId = '{0}')
		)
	and TenantHistory.TenantId				= Tenant.TenantId
	and TenantHistory.PropertyId			= PropertyDetail.PropertyId
	and TenantHistory.TenantPaymentTermId	= TypeTenantRentTerm.TypeTenantRentTermId
	order by
		TenantHistory.EndDate Desc
	";


            // Both {0} slots receive the same key, with each single quote doubled so that the key
            // stays inside the string literal; for example, O'Neil becomes O''Neil.
            strSQL = string.Format(strSQL, m_EntityPKColValue.Replace("'", "''"));

            System.Data.DataTable thisDataTable = dbaccess.TableDataLoadFreeSQL(strSQL, "TenantHistory", null);
            this.FillGridWithData(this.gridControl1, thisDataTable, true);

            // With an empty grid there is no selected TenantHistoryId, so Edit and Delete are
            // disabled and only Add stays usable.
            this.simpleButtonEd.Enabled = (thisDataTable.Rows.Count != 0);
            this.simpleButtonDel.Enabled = (thisDataTable.Rows.Count != 0);
        }

        #endregion


        /// <summary>
        /// Chooses the action from the clicked button's Tag. Report and edit cases return straight
        /// away. The delete case breaks out of the switch only after confirmation, which lets it
        /// reach the delete, reload and notify steps below the switch.
        /// </summary>
        private void EventHandlerTenanciesManage(object sender, System.EventArgs e)
        {
            DevExpress.XtraEditors.SimpleButton thisButton = sender as DevExpress.XtraEditors.SimpleButton;
            // A button without a Tag does nothing.
            if (thisButton.Tag == null) return;
            string tenancyId = "";

            switch (thisButton.Tag.ToString())
            {
                case "1159":
                    this.ReportShowTenantWelcomePack();
                    return;
                case "1161":
                    this.ReportShowTenantHistory();
                    return;
                case "1187":
                    this.ReportShowTenancyAgreement();
                    return;
                case "1195":
                    // An empty key opens the edit form for a new tenancy.
                    this.ShowFormTenancyEdit("");
                    return;
                case "1196":
                    this.ShowFormTenancyEdit(this.GetEntityColumnValue(this.gridControl1, "TenantHistoryId"));
                    return;
                case "1167":
                    // The confirmation text is the resource text looked up with uiGroupBox4's Tag,
                    // and a refusal returns before anything is deleted.
                    if (!this.ConfirmDelete(AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef(uiGroupBox4.Tag.ToString()).resourceText)) return;
                    break;
                default:
                    // Any Tag not listed above throws, so a new button added to the shared handler
                    // needs its own case here.
                    throw new System.Exception("What tag??? Did you changed a tag in the layout without looking here?");
            }


            // The id is read from the grid's selected row, then the grid is reloaded with the same
            // tenant key so the deleted row disappears.
            tenancyId = this.GetEntityColumnValue(this.gridControl1, "TenantHistoryId");
            this.DeleteTenancy(tenancyId);
            this.EntityDataLoad(m_EntityPKColValue);
            this.NotifyParentForChangedData();
        }

        /// <summary>
        /// Opens the tenancy form as a modal dialog, with the tenant key as foreign key and the
        /// given tenancy key as primary key, where an empty key means a new tenancy.
        /// </summary>
        private void ShowFormTenancyEdit(string strTenancyPKey)
        {
            // Returns without opening a form when TestForExistingRecord returns false.
            if (!this.TestForExistingRecord()) return;
            System.DateTime endDate = System.Convert.ToDateTime(this.GetEntityColumnValueO(this.gridControl1, "EndDate"));
            // For a new tenancy, the selected row's end date does not apply, so MaxValue places it
            // later than now.
            if (strTenancyPKey.Trim().Length == 0) endDate = System.DateTime.MaxValue;

            AlteRix.ALVORIAEntity.FormBaseEntity formTenancyEdit = null;
            if (endDate.CompareTo(System.DateTime.Now) < 0)
            {
                formTenancyEdit = new ZalmeRel.ALVORIAEntityForms.FormEntityTenantTenancyAgreement();
            }
            else
            {
                formTenancyEdit = new ZalmeRel.ALVORIAEntityForms.FormEntityTenantTenancyAgreement();
            }

            formTenancyEdit.EntityForeignKeyValue = m_EntityPKColValue;
            formTenancyEdit.EntityPrimaryKeyValue = strTenancyPKey;
            // ShowDialog blocks until the form closes, so the form can be disposed and the grid
            // reloaded straight afterwards.
            formTenancyEdit.ShowDialog(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm);

            formTenancyEdit.Dispose();
            formTenancyEdit = null;

            // Reloading after the dialog closes shows any edit made in the form, and the parent is
            // then told that the data changed.
            this.EntityDataLoad(m_EntityPKColValue);
            this.NotifyParentForChangedData();
        }

        private void gridControl1_DoubleClick(object sender, System.EventArgs e)
        {
            // Opens the selected tenancy only when TestForValidClick accepts the click event.
            if (this.TestForValidClick(e))
                this.ShowFormTenancyEdit(this.GetEntityColumnValue(this.gridControl1, "TenantHistoryId"));
        }

        private void gridControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter opens the selected tenancy, the same as a double-click.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.ShowFormTenancyEdit(this.GetEntityColumnValue(this.gridControl1, "TenantHistoryId"));
            }
        }

        /// <summary>
        /// Deletes one tenancy's rent rows, its TenantHistory row and its TenancyPerson rows inside
        /// a single transaction, so that all three deletes happen or none do.
        /// </summary>
        private void DeleteTenancy(string tenancyId)
        {

            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dbaccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
            try
            {
                // The wait cursor is put back to the default in the finally block, whether or not
                // the deletes succeed.
                this.Cursor = Cursors.WaitCursor;
                // Start transaction mode on our data acess layer.
                // This means though that
                // after performing any modifications on the tables it is mandatory
                // to call PTMDBAccess.TransactionCommit or PTMDBAccess.TransactionRollback
                dbaccess.TransactionStart();

                // Rent rows are matched on their TenancyId column, and TenancyPerson rows on
                // TenancyPersonTenancyId, each compared with the same tenancy id.
                dbaccess.TableDataDelete("TenantRent", "TenantRentId", new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("TenancyId", tenancyId), this);
                dbaccess.TableDataDelete("TenantHistory", "TenantHistoryId", new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("TenantHistoryId", tenancyId), this);
                dbaccess.TableDataDelete("TenancyPerson", "TenancyPersonId", new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("TenancyPersonTenancyId", tenancyId), this);

                dbaccess.TransactionCommit();
            }
            catch (System.Exception exc)
            {
                // Any failure rolls back every delete made so far in this transaction and shows
                // the exception message, so the caller still goes on to reload the grid.
                dbaccess.TransactionRollBack();
                MessageBox.Show(this, exc.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// The welcome pack report is keyed by the selected TenantHistoryId and opens as a
        /// non-modal MDI child of the main form.
        /// </summary>
        private void ReportShowTenantWelcomePack()
        {
            ZalmeRel.PTMReports.ReportClasses.PTMReportBase tenancyReport = new ZalmeRel.PTMReports.ReportClasses.PTMReportTenantWelcomePack();
            tenancyReport.ReportParameter = this.GetEntityColumnValue(this.gridControl1, "TenantHistoryId");
            System.Data.DataSet reportData = tenancyReport.ProcessReport();
            ZalmeRel.ALVORIAReports.ReportForms.FormReport formViewReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
            formViewReport.ReportData = reportData;
            formViewReport.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_WELCOME_PACK;
            formViewReport.MdiParent = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm;
            formViewReport.Show();
        }

        /// <summary>
        /// Returns the selected row's TenantHistoryId, and the callers treat an empty string as no
        /// selection.
        /// </summary>
        private string ReportGetTenancy()
        {
            return this.GetEntityColumnValue(this.gridControl1, "TenantHistoryId");
        }
        /// <summary>
        /// Asks for scope and date options in a dialog, then opens either the all-tenancies payment
        /// history keyed by the tenant, or the single-tenancy history keyed by the selected
        /// tenancy.
        /// </summary>
        private void ReportShowTenantHistory()
        {
            ZalmeRel.ALVORIAEntityForms.FormDialogReportTH histDialog = new ZalmeRel.ALVORIAEntityForms.FormDialogReportTH();

            DialogResult dResult = histDialog.ShowDialog(this);
            // The dialog's choices are read before it is disposed, because they are used after it
            // is gone.
            bool bReportUseToDate = histDialog.ReportUseToDate;
            ZalmeRel.ALVORIAEntityForms.PaymentHistoryOptions scope = histDialog.ReportScope;
            histDialog.Dispose();
            histDialog = null;

            if (dResult == DialogResult.Cancel)
                return;

            // These two scope checks are independent, so a scope value that matches neither opens
            // no report.
            if (scope == ZalmeRel.ALVORIAEntityForms.PaymentHistoryOptions.PaymentHistoryOptionsAllTenancies)
            {
                ZalmeRel.PTMReports.ReportClasses.PTMReportBase tenancyReport = null;
                // The to-date option selects the to-date variant of the report class, while the
                // report name stays the same.
                if (bReportUseToDate)
                {
                    tenancyReport = new ZalmeRel.PTMReports.ReportClasses.PTMReportTenantPaymentHistoryAllToDate();
                }
                else
                {
                    tenancyReport = new ZalmeRel.PTMReports.ReportClasses.PTMReportTenantPaymentHistoryAll();
                }
                // The all-tenancies report is keyed by the tenant key rather than by a tenancy id.
                tenancyReport.ReportParameter = this.m_EntityPKColValue;
                System.Data.DataSet reportData = tenancyReport.ProcessReport();
                ZalmeRel.ALVORIAReports.ReportForms.FormReport formViewReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
                formViewReport.ReportData = reportData;
                formViewReport.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_PAYMENT_HISTORY_ALL;
                formViewReport.MdiParent = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm;
                formViewReport.Show();
            }

            if (scope == ZalmeRel.ALVORIAEntityForms.PaymentHistoryOptions.PaymentHistoryOptionsSingleTenancy)
            {
                string thisTenantHistoryId = "";
                AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dbaccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
                thisTenantHistoryId = this.ReportGetTenancy();
                // With no tenancy selected, the single-tenancy report is not opened.
                if (thisTenantHistoryId.Length == 0) return;

                ZalmeRel.PTMReports.ReportClasses.PTMReportBase tenancyReport = null;
                if (bReportUseToDate)
                {
                    tenancyReport = new ZalmeRel.PTMReports.ReportClasses.PTMReportTenantPaymentHistoryToDate();
                }
                else
                {
                    tenancyReport = new ZalmeRel.PTMReports.ReportClasses.ALVORIAReportTenantPaymentHistory();
                }
                tenancyReport.ReportParameter = thisTenantHistoryId;
                System.Data.DataSet reportData = tenancyReport.ProcessReport();
                ZalmeRel.ALVORIAReports.ReportForms.FormReport formViewReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
                formViewReport.ReportData = reportData;
                formViewReport.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_PAYMENT_HISTORY;
                formViewReport.MdiParent = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm;
                formViewReport.Show();
            }
        }

        /// <summary>
        /// Opens the inventory list report with an empty parameter. A null dataset opens nothing,
        /// and any exception is shown to the user and written to the log file.
        /// </summary>
        private void simpleButtonInventoty_Click(object sender, System.EventArgs e)
        {


            try
            {
                ZalmeRel.PTMReports.ReportClasses.PTMReportBase report = new ZalmeRel.PTMReports.ReportClasses.PTMReportInventoryList();
                report.ReportParameter = "";

                DataSet reportData = report.ProcessReport();
                if (reportData == null) return;

                ZalmeRel.ALVORIAReports.ReportForms.FormReport formReportView = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
                formReportView.ReportData = reportData;
                formReportView.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_PROPERTY_INVENTORY;
                formReportView.MdiParent = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm;
                formReportView.Show();
            }

            catch (System.Exception exc)
            {
                MessageBox.Show(this, exc.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(exc.Message);
            }
        }

        private void ReportShowTenancyAgreement()
        {
            AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dbaccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();

            string tenancyHistoryId = this.ReportGetTenancy();
            // Returns without opening a report when no tenancy is selected.
            if (tenancyHistoryId.Length == 0) return;

            ZalmeRel.PTMReports.ReportClasses.PTMReportBase tenancyReport = new ZalmeRel.PTMReports.ReportClasses.PTMReportTenantAgreementEn();
            tenancyReport.ReportParameter = tenancyHistoryId;
            System.Data.DataSet reportData = tenancyReport.ProcessReport();
            ZalmeRel.ALVORIAReports.ReportForms.FormReport formViewReport = new ZalmeRel.ALVORIAReports.ReportForms.FormReport(false, true);
            formViewReport.ReportData = reportData;
            formViewReport.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANCY_AGREEMENT_ENGLISH;
            formViewReport.MdiParent = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm;
            formViewReport.Show();
        }

        /// <summary>
        /// Looks up the selected tenancy's TenantHistory row to get its TenantId, then opens the
        /// legal document report for that tenant. Any exception is shown and logged, including the
        /// one raised by Rows[0] when no row is found.
        /// </summary>
        private void simpleButton10_Click(object sender, System.EventArgs e)
        {
            try
            {
                ZalmeRel.PTMReports.ReportClasses.PTMReportBase report = new ZalmeRel.PTMReports.ReportClasses.ALVORIAReportTenantLegalDocAssuredAgreement();
                AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess dbaccess = new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
                DataTable dt = dbaccess.TableDataLoad("TenantHistory", new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBParameterSimple("TenantHistoryId", GetEntityColumnValue(this.gridControl1, "TenantHistoryId")), true);
                // Only the first returned row is used, and a table with no rows throws here, which
                // the catch below handles.
                string tenantId = dt.Rows[0]["TenantId"].ToString();

                report.ReportParameter = tenantId;

                DataSet reportData = report.ProcessReport();
                if (reportData == null) return;

                ZalmeRel.ALVORIAReports.ReportForms.FormReport formReportView = new ZalmeRel.ALVORIAReports.ReportForms.FormReport(false, true);
                formReportView.ReportData = reportData;
                formReportView.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_LEGAL_DOC_ASURED_AGREEMENT;
                formReportView.MdiParent = AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.MainForm;
                formReportView.Show();
            }

            catch (System.Exception exc)
            {
                MessageBox.Show(this, exc.Message, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(exc.Message);
            }
        }



    }
}

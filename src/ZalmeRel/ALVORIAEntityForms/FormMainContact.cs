/*
 * Shows contacts in a master-detail form: a list at the bottom and a detail editor for the
 * selected contact above it, with a toolbar for new, save, delete, help and close. Every list
 * reload runs one query that joins each contact to its title name and to a link row for the
 * session portfolio, then adds a Boolean PortfolioVisibility column in code. Mouse clicks, arrow
 * and Return keys, toolbar actions, saves, imports and activation all load the focused row's key
 * into the detail control, and reload the list when a new or modified record is left. Two buttons
 * switch the list between a card view and a grid view. When the grid has a row filter, changing it
 * requeries the database with the filter's quoted values passed as parameters.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using ZalmeRel;
using ZalmeRel.ALVORIAEntityControls;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormMainContact.
	/// </summary>
	public class FormMainContact : FormBaseContainer
	{
	   /// <summary>
	   /// True while the grid's main view is the card view; the two view-switching buttons set it
	   /// and each one acts only from the opposite state.
	   /// </summary>
	   private bool m_bIsCard;
	   /// <summary>
	   /// Set when the list was last loaded with a row filter; the filter-changed handler requeries
	   /// only while this is true, and list reloads clear it temporarily.
	   /// </summary>
	   private bool m_bIsFiltered;

		private System.Windows.Forms.Panel panel1;
		private UICaption UICaption1;
		private UIPanel UIPanel1;
		private UIPanel UIPanel2;
		private UCEntityContact ucEntityContact1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel labelGrid;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private System.Windows.Forms.Label labelGrid1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormMainContact()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

         //This call is required to init the entity information
         m_EntityPKColName   = "ContactId";
         // The base form uses these to find the key column and table name and to reach the detail
         // control, so they must be set before any data is loaded below.
         m_EntityTableName   = "Contact";
         m_CurrentEntity     = ucEntityContact1;

         PTMGUIDecorator UIDecorator = PTMGUIDecorator.Instance;
         
         // The form title comes from the resource definition keyed by the caption's Tag, and is
         // reused later as the prefix of the caption text.
         this.m_Title   = UIDecorator.GetResourceDef(UICaption1.Tag.ToString()).resourceText;

         UICaption1.Image = UIDecorator.GraphicResourceLibrary.GetImage(UIDecorator.GetResourceDef(UICaption1.Tag.ToString()));
         UICaption1.Text  = this.m_Title;

         
         //Let the UIDecorator applly the grid decoration and formatting
         UIDecorator.DecorateGridAndInitColumns(gridControl1, m_EntityTableName, false);

         //Add a handler for the filter changed event of the DevXGrid
         GridView grdView = gridControl1.MainView as GridView;
         // Attached to the view that exists now; the handler itself reads the filter from whatever
         // view is current.
         grdView.ColumnFilterChanged +=new EventHandler(grdView_ColumnFilterChanged);

         //Load the (whole list of) Entities for the main grid view
         EntityDataLoadContactsAll
             (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");

         

         //Let's set the primary key value for the current entity
         m_EntityPKColValue = GetEntityColumnValue(gridControl1, m_EntityPKColName);

         //Setup the Event Handler for the Main Grid
         gridControl1.Click      += new EventHandler(this.EventHandlerGridMouse);
         // Click and double-click share one handler, which loads the detail for the row under
         // focus.
         gridControl1.DoubleClick   += new EventHandler(this.EventHandlerGridMouse);
         gridControl1.KeyUp      += new KeyEventHandler(this.gridControl1_KeyUp);
         
         
         // simpleButton1 switches the list to the grid view and simpleButtonCancel switches it to
         // the card view.
         this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
         this.simpleButton1.Click += new System.EventHandler(this.simpleButtonOk_Click);

         // Closing asks about unsaved changes; Activated reloads the list whenever the form
         // regains focus.
         this.Closing   += new System.ComponentModel.CancelEventHandler(this.FormMainContact_Closing);
         this.Activated += new EventHandler(FormMainContact_Activated);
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMainContact));
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.labelGrid = new System.Windows.Forms.Panel();
			this.labelGrid1 = new System.Windows.Forms.Label();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.ucEntityContact1 = new ZalmeRel.ALVORIAEntityControls.UCEntityContact();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.labelGrid.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridControl1);
			this.panel1.Controls.Add(this.labelGrid);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(692, 623);
			this.panel1.TabIndex = 0;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// 
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(5, 375);
			this.gridControl1.MainView = this.gridView2;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(682, 243);
			this.gridControl1.TabIndex = 5;
			this.gridControl1.Text = "gridControl1";
			this.gridControl1.Views.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																							   this.gridView2});
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControl1;
			this.gridView2.Name = "gridView2";
			// 
			// labelGrid
			// 
			this.labelGrid.Controls.Add(this.labelGrid1);
			this.labelGrid.Controls.Add(this.simpleButton1);
			this.labelGrid.Controls.Add(this.simpleButtonCancel);
			this.labelGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelGrid.Location = new System.Drawing.Point(5, 353);
			this.labelGrid.Name = "labelGrid";
			this.labelGrid.Size = new System.Drawing.Size(682, 22);
			this.labelGrid.TabIndex = 4;
			this.labelGrid.Tag = "1085";
			this.labelGrid.Text = "1085";
			// 
			// labelGrid1
			// 
			this.labelGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelGrid1.Location = new System.Drawing.Point(0, 0);
			this.labelGrid1.Name = "labelGrid1";
			this.labelGrid1.Size = new System.Drawing.Size(476, 22);
			this.labelGrid1.TabIndex = 49;
			this.labelGrid1.Tag = "1085";
			this.labelGrid1.Text = "1085";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Dock = System.Windows.Forms.DockStyle.Right;
			this.simpleButton1.Location = new System.Drawing.Point(476, 0);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(103, 22);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 48;
			this.simpleButton1.Tag = "1124";
			this.simpleButton1.Text = "1124";
			// 
			// simpleButtonCancel
			// 
			this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.simpleButtonCancel.Location = new System.Drawing.Point(579, 0);
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			this.simpleButtonCancel.Size = new System.Drawing.Size(103, 22);
			this.simpleButtonCancel.StyleController = this.styleControllerButton;
			this.simpleButtonCancel.TabIndex = 47;
			this.simpleButtonCancel.Tag = "1125";
			this.simpleButtonCancel.Text = "1125";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(5, 348);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(682, 5);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(682, 323);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.ucEntityContact1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.DockPadding.All = 1;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(682, 323);
			this.UIPanel2.TabIndex = 2;
			// 
			// ucEntityContact1
			// 
			this.ucEntityContact1.AutoScroll = true;
			this.ucEntityContact1.BackColor = System.Drawing.Color.White;
			this.ucEntityContact1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucEntityContact1.EntityDataIsModified = false;
			this.ucEntityContact1.EntityForeignKeyValue = "";
			this.ucEntityContact1.EntityPrimaryKeyName = "ContactId";
			this.ucEntityContact1.EntityPrimaryKeyValue = "";
			this.ucEntityContact1.Location = new System.Drawing.Point(1, 1);
			this.ucEntityContact1.Name = "ucEntityContact1";
			this.ucEntityContact1.Size = new System.Drawing.Size(680, 321);
			this.ucEntityContact1.TabIndex = 0;
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = ((System.Drawing.Image)(resources.GetObject("UICaption1.Image")));
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(682, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4008";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = null;
			this.gridView1.Name = "gridView1";
			// 
			// FormMainContact
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(692, 623);
			this.Controls.Add(this.panel1);
			this.Name = "FormMainContact";
			this.Tag = "4008";
			this.Text = "4008";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormMainContact_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.labelGrid.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormMainContact_Load(object sender, System.EventArgs e)
		{
      // Both lists have five entries in the same order and are handed together to the toolbar
      // builder; the tags listed here are the values the toolbar click handler switches on.
      object[] toolbarItemsShortcuts = {Shortcut.CtrlN, Shortcut.CtrlS, Shortcut.CtrlDel, Shortcut.CtrlF1, Shortcut.CtrlW};
      ArrayList toolbarItemsList = new ArrayList(new string[]{"1011", "1012", "1013", "1160", "1014"});
      this.CreateToolbar(toolbarItemsList, new ArrayList(toolbarItemsShortcuts), this.UIPanel1);

      
      //Decorates and initializes grid columns
      GridFormatAndCustomize(this.gridControl1, this.labelGrid1);

      // After an import the list and detail are reloaded so the imported contacts appear.
      ucEntityContact1.ContactsImported += new EventHandler(ucEntityContact1_ContactsImported);

      //Ask the component to build itself
      ucEntityContact1.DecorateLayout();
      
      //Load Contact data
      LoadContactData();

      //Button decoration with default UIDecorator
      PTMGUIDecorator UIDecorator = PTMGUIDecorator.Instance;

      //Apply Decoration to Form
      UIDecorator.DecorateForm(new ArrayList(new Control[]{simpleButton1,simpleButtonCancel }), new ToolTip(), this);
      
      //Establece el titulo del formulario
      this.Text = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef(this.Tag.ToString()).resourceText;
		}

      /// <summary>
      /// Runs a full SELECT, substitutes the session portfolio ID for '#1', adds the Boolean
      /// visibility column and binds the result to the grid; optional parameters are passed through
      /// for filtered queries.
      /// </summary>
      private void EntityDataLoadContactsAll(string strSQL, ArrayList parameters = null)
      {
         // The flag is cleared while the grid is refilled, so any ColumnFilterChanged raised
         // during the refill finds it false and does nothing; it is restored afterwards.
         bool bKeep =m_bIsFiltered;
         m_bIsFiltered = false;
         //Loads Entity data based on a complete sql statement

         //Utilizar SQL Personalizado
         PTMDBAccess oDBAccess = new PTMDBAccess();
         //Replace portfolio Id
         strSQL = strSQL.Replace("#1", PTMCSession.SessionInstance.Portfolio.PortfolioID);

         //Load the whole list
         System.Data.DataTable oData = oDBAccess.TableDataLoadFreeSQL(strSQL, this.m_EntityTableName, parameters);
         DataTable dt = oData;
         // The query yields the TRUE/FALSE value as PortfolioVisibility1; it is copied into a
         // column typed System.Boolean so the grid shows it as a boolean.
         dt.Columns.Add("PortfolioVisibility", Type.GetType("System.Boolean"));
         for (int i = 0; i< dt.Rows.Count; i++)
         {
            dt.Rows[i]["PortfolioVisibility"] = System.Convert.ToBoolean(dt.Rows[i]["PortfolioVisibility1"]);
         }
         
         
         //Decorate Grid and Load in list Grid
         FillGridWithData(this.gridControl1, dt, true);

         m_bIsFiltered = bKeep;

      }

      /// <summary>
      /// Takes the key of the grid's focused row, loads that contact into the detail control and
      /// shows its name in the caption, e.g. "Title - 'Smith'".
      /// </summary>
      private void LoadContactData()
      {
         m_EntityPKColValue = GetEntityColumnValue(this.gridControl1, m_EntityPKColName);
         ucEntityContact1.EntityDataLoad(m_EntityPKColValue);
         UICaption1.Text = this.m_Title + " - '" + GetEntityColumnValue(this.gridControl1, "ContactName") + "'";
      }

      /// <summary>
      /// Validates the click, lets the base form decide whether the current record may be left,
      /// then loads the newly focused contact.
      /// </summary>
      private void EventHandlerGridMouse(object sender, EventArgs e)
      {
         //Si no es valido El clic de grid regresamos
         if (gridControl1.MainView is GridView && !TestForValidClick(e))
            return;


         // Read before the navigation check and the reload, so it describes the record being left,
         // not the one being entered.
         bool bModified = m_CurrentEntity.EntityDataIsModified;

         //Verificamos hacia donde se quiere navegar
         if (CanChangeCurrentRecord(this.gridControl1))
         {
            // An empty key means the detail control was holding a new record that had no key yet.
            bool bCreate = (m_EntityPKColValue.Length == 0);

            LoadContactData();

            // The list is refreshed only when the record being left was new or modified, so the
            // grid shows its saved values.
            if ((bCreate || bModified))
            {
               
               EntityDataLoadContactsAll
                  (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");

               // The refill can move the focus, so the grid is returned to the row whose key
               // LoadContactData just stored.
               NavigateToRecord(this.gridControl1, m_EntityPKColName, m_EntityPKColValue);
            }
         }
      }



      protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e)
      {
         // Toolbar items without a Tag are ignored.
         if (e.Item.Tag == null)
            return;

         this.Cursor = Cursors.WaitCursor;

         try
         {
            // Validates the focused control, so its value reaches the detail control before any
            // save or check below.
            this.Validate();

            switch (e.Item.Tag.ToString())
            {
               case "1011":
                  // New record: Cancel aborts, Yes saves first, any other answer discards the
                  // changes; an empty key is then loaded into the detail control as a blank
                  // record.
                  DialogResult diagRes = ContinueOperationRegardlessModifiedData();
                  if (diagRes == DialogResult.Cancel)
                     break;
                  if (diagRes == DialogResult.Yes)
                     SaveEntity();

                  // Leaving the key empty also makes the next navigation treat the record as new
                  // and reload the list.
                  m_EntityPKColValue = "";
                  ucEntityContact1.EntityDataLoad(m_EntityPKColValue);
                  UICaption1.Text = this.m_Title;
                  break;
               case "1012":
                  SaveEntity();
                  break;
               // Delete runs only if a record exists, the user confirms and the detail control
               // reports success; then the list is reloaded and the detail shows whatever row the
               // refilled grid focuses.
               case "1013":
                  //Verificar si tiene registros la grid
                  //Verificar el mensaje de borrado
                  if (CheckForExistingRecord(PTMGUIDecorator.Instance.GetResourceDef(this.m_EntityTableName).resourceText))
                     if (ConfirmDeleteBase("Contact"))
                        if (ucEntityContact1.EntityDataDelete())
                        {
                           EntityDataLoadContactsAll
                               (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");

                           m_EntityPKColValue = GetEntityColumnValue(this.gridControl1, m_EntityPKColName);
                           ucEntityContact1.EntityDataLoad(m_EntityPKColValue);
                        }
                  break;

               case "1014":
                  // Closing goes through FormMainContact_Closing, which may still cancel it.
                  this.Close();
                  break;
               case "1160":
                  // Help is looked up by the form's Tag.
                  this.HelpHandle(this.Tag.ToString());
                  break;
            }

         }
         catch (Exception ex)
         {
            // Any exception from these actions is shown in a message box; the finally block
            // restores the cursor whether or not one was raised.
            MessageBox.Show(this, ex.Message,
               PTMGUIDecorator.Instance.GetApplicationTitle,
               MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         finally
         {
            this.Cursor = Cursors.Default;
         }
      }

      /// <summary>
      /// Guarda los datos de la entidad (que no son UCEntityGrid)
      /// </summary>
      /// <returns></returns>
      private bool SaveEntity()
      {
         // Returns true only when the detail control reports a successful save, and in that case
         // the whole UI is reloaded first.
         bool bUpdateSuccessful = false;
         int pkLength = this.m_CurrentEntity.EntityPrimaryKeyValue.Length;

         //Entity specific save code
         if (ucEntityContact1.EntityDataSave())
         {
            //Recargar los datos de la UI
            ReloadUIData();
            bUpdateSuccessful = true;
         }

         return bUpdateSuccessful;

      }

      /// <summary>
      /// Reloads the list and then the detail, and puts the caption back in step with the focused
      /// row.
      /// </summary>
      private void ReloadUIData()
      {
         this.EntityDataLoadContactsAll
             (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");

         // The key comes from the detail control, not the grid, so the record it holds is reloaded
         // and then focused in the refilled grid.
         m_EntityPKColValue = ucEntityContact1.EntityPrimaryKeyValue;
         ucEntityContact1.EntityDataLoad(m_EntityPKColValue);

         NavigateToRecord(this.gridControl1, m_EntityPKColName, m_EntityPKColValue);
         UICaption1.Text = this.m_Title + " - '" + GetEntityColumnValue(this.gridControl1, "ContactName") + "'";
      }

      /// <summary>
      /// Switches from card view back to grid view, keeping the focused row handle so the same
      /// position stays selected.
      /// </summary>
      private void simpleButtonOk_Click(object sender, EventArgs e)
      {
         if (m_bIsCard == true)
         {
            CardView cView = gridControl1.MainView as CardView;
            int HandleOfActiveCard = cView.FocusedRowHandle;

            //Keep in mind filtered status
            bool bKeep = m_bIsFiltered;
            m_bIsFiltered = false;

            // The false argument builds the grid view; the filter flag is cleared while this runs,
            // so a filter change raised by the rebuild does not requery, and then restored.
            PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, this.m_EntityTableName, false);

            this.m_bIsCard = false;

            m_bIsFiltered = bKeep;

            GridView gView = gridControl1.MainView as GridView;
            // After the rebuild the main view is a GridView, which is why this cast follows the
            // decoration call.
            gView.FocusedRowHandle = HandleOfActiveCard;
            
            this.gridControl1.Focus();
         }
      }

      /// <summary>
      /// Switches from grid view to card view, reloading the rows with the grid's current sort and
      /// filter so the cards appear in the same order.
      /// </summary>
      private void simpleButtonCancel_Click(object sender, EventArgs e)
      {

         if (this.m_bIsCard == false)
         {
            //Current sorted contacts
            DataTable oData = null;

            GridView gView = gridControl1.MainView as GridView;
            int HandleOfActiveCard = gView.FocusedRowHandle;

            //Sort Order
            oData = GetSortedContacts();

            // The true argument builds the card view; after it the main view is treated as a
            // CardView.
            PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, this.m_EntityTableName, true);

            this.m_bIsCard = true;

            CardView cView = gridControl1.MainView as CardView;
            // The freshly sorted table replaces the grid's data source, and the saved row handle
            // is applied to the card view.
            if (oData != null)
               gridControl1.DataSource = oData;

            cView.FocusedRowHandle = HandleOfActiveCard;

            this.gridControl1.Focus();
         }
      }


      /// <summary>
      /// Rebuilds the list query with the grid's sort order and row filter added as SQL, and
      /// updates the filter flag to match.
      /// </summary>
      private DataTable GetSortedContacts()
      {
         //Sorting
         string strOrderBy = " ";
         string strWhere = " ";
         ArrayList parameters = new ArrayList();

         GridView gView = gridControl1.MainView as GridView;
         // ORDER BY is added only if at least one column is sorted; otherwise it stays a single
         // space.
         if (gView.SortedColumns.Count != 0)
            strOrderBy = "order by";

         for (int i = 0; i < gView.SortedColumns.Count; i++)
         {
            // Example: ContactName ascending then City descending gives "order by ContactName ASC
            // , City DESC ". The column's Name is used, not its FieldName.
            if (i != 0)
               strOrderBy = strOrderBy + ", " + gView.SortedColumns[i].Name;
            else
               strOrderBy = strOrderBy + " " + gView.SortedColumns[i].Name;

            if (gView.Columns[gView.SortedColumns[i].Name].SortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
               strOrderBy += " ASC ";
            else
               strOrderBy += " DESC ";
         }

         // A non-empty row filter becomes an extra "and" condition with its quoted values moved
         // into parameters.
         if (gView.RowFilter != null && gView.RowFilter.Length > 0)
         {
            string spRowFilter = gView.RowFilter;
            //Replace Wild Cards
            spRowFilter = spRowFilter.Replace("*", "%");
            
            // The query ends with "where 1 = 1", so each condition can be appended with a leading
            // "and".
            strWhere = strWhere + " and " + FilterWithParameters(spRowFilter, parameters) + " ";

            m_bIsFiltered = true;
         }
         else
            m_bIsFiltered = false;

         // The same query text as the other list loads, followed by the filter and sort clauses.
         string strSQL =
            @"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	" + strWhere + strOrderBy;


         PTMDBAccess oDBAccess = new PTMDBAccess();
         //Replace portfolio Id
         strSQL = strSQL.Replace("#1", PTMCSession.SessionInstance.Portfolio.PortfolioID);

         System.Data.DataTable oData = oDBAccess.TableDataLoadFreeSQL(strSQL, this.m_EntityTableName, parameters);
         DataTable dt = oData;
         dt.Columns.Add("PortfolioVisibility", Type.GetType("System.Boolean"));
         for (int i = 0; i< dt.Rows.Count; i++)
         {
            dt.Rows[i]["PortfolioVisibility"] = System.Convert.ToBoolean(dt.Rows[i]["PortfolioVisibility1"]);
         }

         return dt;
      }

      /// <summary>
      /// The grid's filter with each quoted value taken out into the parameters, as @PARAM_n
      /// </summary>
      private static string FilterWithParameters(string rowFilter, ArrayList parameters)
      {
         // Matches each single-quoted literal, with a doubled quote inside counted as part of the
         // literal, and replaces it with a numbered parameter name.
         return System.Text.RegularExpressions.Regex.Replace(rowFilter, "'((?:[^']|'')*)'", delegate(System.Text.RegularExpressions.Match value)
         {
            // The literal is stored without its outer quotes and with doubled quotes reduced to
            // one, so 'O''Neil' is stored as O'Neil.
            parameters.Add(value.Groups[1].Value.Replace("''", "'"));
            // Numbering starts at 1 and follows the list's length, e.g. "[A] = 'x' AND [B] = 'y'"
            // becomes "[A] = @PARAM_1 AND [B] = @PARAM_2".
            return "@PARAM_" + parameters.Count;
         });
      }

      /// <summary>
      /// Cancel keeps the form open; Yes keeps it open only if the save fails; any other answer
      /// closes it without saving.
      /// </summary>
      private void FormMainContact_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         DialogResult diagRes = ContinueOperationRegardlessModifiedData();

         if (diagRes == DialogResult.Cancel)
            e.Cancel = true;

         if (diagRes == DialogResult.Yes)
            e.Cancel = !SaveEntity();
      }

      /// <summary>
      /// Refresca el contenido de la vista de tarjeta al utilizar el teclado para moverse enter el contenido de 
      /// la misma
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void gridControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if (gridControl1.MainView is CardView)
         {
            // In card view, Return and all four arrows can move between cards; the list is
            // refreshed when the record left was new or modified.
            if (e.KeyCode == Keys.Return ||
               e.KeyCode == Keys.Up ||
               e.KeyCode == Keys.Left ||
               e.KeyCode == Keys.Right ||
               e.KeyCode == Keys.Down)
            {
               bool bModified = m_CurrentEntity.EntityDataIsModified;
               if (CanChangeCurrentRecord(this.gridControl1))
               {
                  bool bCreate = (m_EntityPKColValue.Length == 0);

                  LoadContactData();
                  if (bCreate || bModified)
                  {
                     EntityDataLoadContactsAll
                        (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");

                     NavigateToRecord(this.gridControl1, m_EntityPKColName, m_EntityPKColValue);
                  }
               }
            }
         }
         else
         {
            // In grid view only Return, Up and Down are handled, and the list is refreshed only
            // when the record left was new.
            if (e.KeyCode == Keys.Return ||
               e.KeyCode == Keys.Up ||
               e.KeyCode == Keys.Down)
            {
               //Verificamos hacia donde se quiere navegar
               if (CanChangeCurrentRecord(this.gridControl1))
               {
                  bool bCreate = (m_EntityPKColValue.Length == 0);

                  LoadContactData();

                  if (bCreate)
                  { 
                     EntityDataLoadContactsAll
                        (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");
                     NavigateToRecord(this.gridControl1, m_EntityPKColName, m_EntityPKColValue);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Si cambio el filtro de la grid, entonces volvemos a cargar el grid
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void grdView_ColumnFilterChanged(object sender, EventArgs e)
      {
         // Does nothing unless the list was last loaded with a filter; filtering in memory on an
         // unfiltered load needs no requery.
         if (m_bIsFiltered)
         {
            GridView v = gridControl1.MainView as GridView;
            // An emptied filter reloads every contact and clears the flag, so later filter changes
            // are ignored until the next filtered load.
            if (v.RowFilter.Length == 0)
            {
               EntityDataLoadContactsAll
                   (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");

               m_bIsFiltered = false;
               return;
            }
            else
            {
               string strSQL =
                  @"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	";
               ArrayList parameters = new ArrayList();
               // The grid's filter is appended as a parameterised condition; the list reload then
               // restores the flag to true.
               strSQL = strSQL + " and " + FilterWithParameters(v.RowFilter, parameters);
               this.EntityDataLoadContactsAll(strSQL, parameters);

            }
         }
      }

      /// <summary>
      /// Reloads the list every time the form is activated, and loads the detail only when the
      /// session asks for it.
      /// </summary>
      private void FormMainContact_Activated(object sender, EventArgs e)
      {
         bool bModified = m_CurrentEntity.EntityDataIsModified;

         this.EntityDataLoadContactsAll
             (@"
	select
		Contact.*,
		(select
			max(SysPortfolioContact.spcId)
		from
			SysPortfolioContact
		where
			SysPortfolioContact.spcContactId	= Contact.ContactId
		and SysPortfolioContact.spcPortfolioId	= '#1')	as PortfolioVisibility_tmp,

		IIF (PortfolioVisibility_tmp IS NULL, FALSE, TRUE) as PortfolioVisibility1,
		(select
			max(TypeContactTitleName)
		from
			TypeContactTitle
		where
			TypeContactTitleID = Contact.ContactTitleTypeId) as TypeContactTitleName
	from
		Contact
	where
		1 = 1
	");

         if (PTMCSession.reloadContact)
            LoadContactData();
         
         // The reload can change the modified flag, so the value captured before it is put back
         // and unsaved edits are still reported as unsaved.
         m_CurrentEntity.EntityDataIsModified = bModified;
         
      }

      /// <summary>
      /// Raised by the detail control after contacts are imported.
      /// </summary>
      private void ucEntityContact1_ContactsImported(object sender, EventArgs e)
      {
         this.ReloadUIData();
      }
	}
}

/*
 * A WinForms user control that lists stored binary documents (SysBinaries rows) for one tenant or
 * one property. It shows the selected document's file name and lets the user add, edit, delete or
 * open it. EntityDataLoad stores the foreign key and calls EntityDataLoadGrid, which queries the
 * current portfolio's rows, fills the grid and loads the focused row through EntityDataLoadInner.
 * Grid clicks and the Enter or arrow keys reload the focused row the same way. IsForProperty
 * should be set before loading and before DecorateLayout, because it chooses the filter column and
 * the captions.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;


using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUI;


namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for UCEntityBinaryData.
	/// </summary>
	public class UCEntityBinaryData : UCEntityBase
	{
		/// <summary>
		/// Picks the property or tenant filter column in EntityDataLoadGrid, the group caption and
		/// the delete prompt text, and is passed on to the add and edit form.
		/// </summary>
		private bool m_isForProperty								=false;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.Windows.Forms.GroupBox groupBox1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private System.Windows.Forms.Panel panel3;
		private AlteRix.PTMUI.UIButtonBar uiButtonBar3;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWEdit;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWDel;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Key of the row last loaded by EntityDataLoadInner; EntityDataDelete deletes by this
		/// value, so it follows the grid only as far as a click, key press or grid reload has
		/// refreshed it.
		/// </summary>
		private string m_sysBynaryID													= "";

		public UCEntityBinaryData()
		{
			InitializeComponent();
			// Used by the grid key lookups, by the delete, and as the table name looked up in
			// m_EntityData by the open handler.
			m_EntityPKColName																= "SysBinariesId";
			m_EntityTableName																= "SysBinaries";
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
				if ( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        //--------------------------------------------------------------------------------------------------
		private void InitializeComponent()
		{
			panel1 = new System.Windows.Forms.Panel();
			label1 = new System.Windows.Forms.Label();
			textEdit2 = new DevExpress.XtraEditors.TextEdit();
			simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			groupBox1 = new System.Windows.Forms.GroupBox();
			gridControl1 = new DevExpress.XtraGrid.GridControl();
			gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			panel3 = new System.Windows.Forms.Panel();
			uiButtonBar3 = new AlteRix.PTMUI.UIButtonBar();
			simpleButtonWAdd = new DevExpress.XtraEditors.SimpleButton();
			simpleButtonWEdit = new DevExpress.XtraEditors.SimpleButton();
			simpleButtonWDel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.panel3.SuspendLayout();
			this.uiButtonBar3.SuspendLayout();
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
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.textEdit2);
			this.panel1.Controls.Add(this.simpleButton1);
			this.panel1.Controls.Add(this.simpleButton2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(5, 5);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5);
			this.panel1.Size = new System.Drawing.Size(809, 64);
			this.panel1.TabIndex = 43;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(162, 13);
			this.label1.TabIndex = 36;
			this.label1.Tag = "SysBinaries.SysBinariesFileName";
			this.label1.Text = "SysBinaries.SysBinariesFileName";
			// 
			// textEdit2
			// 
            this.textEdit2.EditValue = "SysBinaries.SysBinariesFileName";
			this.textEdit2.Location = new System.Drawing.Point(12, 25);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Properties.AutoHeight = false;
            this.textEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.textEdit2.Properties.ReadOnly = true;
			this.textEdit2.Size = new System.Drawing.Size(298, 21);
			this.textEdit2.StyleController = this.styleControllerInputTextRO;
			this.textEdit2.TabIndex = 35;
			this.textEdit2.Tag = "SysBinaries.SysBinariesFileName";
			// 
			// simpleButton1
			// 
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(413, 14);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(88, 27);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 34;
			this.simpleButton1.Tag = "1470";
			this.simpleButton1.Text = "1470";
			this.simpleButton1.Visible = false;
			// 
			// simpleButton2
			// 
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(315, 24);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(83, 23);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 33;
			this.simpleButton2.Tag = "1471";
			this.simpleButton2.Text = "1471";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gridControl1);
			this.groupBox1.Controls.Add(this.panel3);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(5, 69);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(809, 492);
			this.groupBox1.TabIndex = 44;
			this.groupBox1.TabStop = false;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(3, 16);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(715, 473);
			this.gridControl1.TabIndex = 8;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										 this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.uiButtonBar3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(718, 16);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(88, 473);
			this.panel3.TabIndex = 6;
			// 
			// uiButtonBar3
			// 
			this.uiButtonBar3.Controls.Add(this.simpleButtonWAdd);
			this.uiButtonBar3.Controls.Add(this.simpleButtonWEdit);
			this.uiButtonBar3.Controls.Add(this.simpleButtonWDel);
			this.uiButtonBar3.ControlsAreHoriznontal = false;
			this.uiButtonBar3.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.uiButtonBar3.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiButtonBar3.Location = new System.Drawing.Point(0, 0);
			this.uiButtonBar3.Name = "uiButtonBar3";
			this.uiButtonBar3.PaddingOffsetHorizontal = 8;
			this.uiButtonBar3.PaddingOffsetVertical = 5;
			this.uiButtonBar3.Size = new System.Drawing.Size(88, 85);
			this.uiButtonBar3.TabIndex = 0;
			// 
			// simpleButtonWAdd
			// 
            this.simpleButtonWAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonWAdd.Location = new System.Drawing.Point(6, 0);
			this.simpleButtonWAdd.Name = "simpleButtonWAdd";
			this.simpleButtonWAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonWAdd.StyleController = this.styleControllerButton;
			this.simpleButtonWAdd.TabIndex = 43;
			this.simpleButtonWAdd.Tag = "1047";
			this.simpleButtonWAdd.Text = "1047";
			// 
			// simpleButtonWEdit
			// 
            this.simpleButtonWEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonWEdit.Location = new System.Drawing.Point(6, 25);
			this.simpleButtonWEdit.Name = "simpleButtonWEdit";
			this.simpleButtonWEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonWEdit.StyleController = this.styleControllerButton;
			this.simpleButtonWEdit.TabIndex = 44;
			this.simpleButtonWEdit.Tag = "1048";
			this.simpleButtonWEdit.Text = "1048";
			// 
			// simpleButtonWDel
			// 
            this.simpleButtonWDel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonWDel.Location = new System.Drawing.Point(6, 50);
			this.simpleButtonWDel.Name = "simpleButtonWDel";
			this.simpleButtonWDel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonWDel.StyleController = this.styleControllerButton;
			this.simpleButtonWDel.TabIndex = 45;
			this.simpleButtonWDel.Tag = "1049";
			this.simpleButtonWDel.Text = "1049";
			// 
			// UCEntityBinaryData
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panel1);
			this.Name = "UCEntityBinaryData";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(819, 566);
			this.Load += new System.EventHandler(this.UCEntityBinaryData_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.panel3.ResumeLayout(false);
			this.uiButtonBar3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        //--------------------------------------------------------------------------------------------------

		#region Entity Specific Data Methods

		public override bool EntityDataSave()
		{
			// Always returns true without writing anything.
			bool						IsSaved										= true;
			return IsSaved;
		}

		/// <summary>
		/// Returns false if the user declines the confirmation or the delete throws. On failure it
		/// logs the loaded table, rolls back and shows the message instead of rethrowing.
		/// </summary>
		public override bool EntityDataDelete()
		{
			bool IsDeleted																= false;
			PTMDBAccess					dbAccess										= new PTMDBAccess();

            string                      msgDesrc                                        = "Tenant Documents";
            if (m_isForProperty)
                msgDesrc                                                                = "Property Documents";

            if (!ConfirmDelete(msgDesrc))
                return IsDeleted;
  
			try
			{
				dbAccess.TransactionStart();

				dbAccess.TableDataDelete(m_EntityTableName, m_EntityPKColName, new PTMDBParameterSimple("SysBinariesId", m_sysBynaryID), this);
				dbAccess.TransactionCommit();
				IsDeleted																= true;
			}
			catch(Exception ex)
			{
				PTMCSession.LogEventToFile(ex, m_EntityData.Tables[m_EntityTableName]);
				dbAccess.TransactionRollBack();
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return IsDeleted;
		}

		/// <summary>
		/// Write-only. Setting it after EntityDataLoad does not refetch the grid.
		/// </summary>
		public bool IsForProperty
		{
			set
			{
				m_isForProperty														= value;
			}
		}

		/// <summary>
		/// Replaces m_EntityData with a fresh DataSet holding the one SysBinaries row for this key,
		/// then rebinds the controls. An empty key disables both file buttons, overriding the
		/// row-count setting just made by EntityDataLoadGrid.
		/// </summary>
		private void EntityDataLoadInner(string sysBinaryDataId)
		{
			bool								isEmpty								= (sysBinaryDataId.Length == 0);

			simpleButton1.Enabled													= !isEmpty;
			simpleButton2.Enabled													= !isEmpty;

			m_sysBynaryID															= sysBinaryDataId;
			PTMDBAccess							dbAccess							= new PTMDBAccess();
			DataTable							dataTable							= dbAccess.TableDataLoad("SysBinaries", new PTMDBParameterSimple("SysBinariesId", sysBinaryDataId), true);
			m_EntityData															= new DataSet();
			m_EntityData.Tables.Add(dataTable);

			BindControlsToData();
		}

		/// <summary>
		/// The same key is stored as both FK and PK. Add is enabled only for a key that is not
		/// blank after trimming. The modified flag is cleared after the grid load, because that
		/// load rebinds the controls.
		/// </summary>
		public override void EntityDataLoad(string foreignKey)
		{
			textEdit2.Properties.ReadOnly											= true;
			m_EntityFKColValue														= foreignKey;
			m_EntityPKColValue														= foreignKey;
			simpleButtonWAdd.Enabled												= (foreignKey.Trim().Length > 0);
			EntityDataLoadGrid();
			EntityDataIsModified													= false;
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout();
			// Grid columns are set up from the SysBinaries table definition without extra options.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(gridControl1, "SysBinaries", false);

			this.textEdit2.BackColor												= this.BackColor;
			textEdit2.Properties.Appearance.BackColor								= this.BackColor;
			textEdit2.Properties.Appearance.Options.UseBackColor					= true;

            this.groupBox1.Text                                                     = "Tenant Documents";
            if (m_isForProperty)
                this.groupBox1.Text                                                 = "Property Documents";
		}
		#endregion

		private void UCEntityBinaryData_Load(object sender, System.EventArgs e)
		{
			// At design time no handlers are attached, so the designer neither hooks events nor
			// reaches the database.
			if(DesignMode)
				return;

			this.simpleButton2.Click												+= new EventHandler(simpleButton2_Click);

			this.textEdit2.BackColor												= this.BackColor;
			textEdit2.Properties.Appearance.BackColor								= this.BackColor;
			textEdit2.Properties.Appearance.Options.UseBackColor					= true;
			// Clears the designer placeholder text until a row is bound.
			this.textEdit2.Text														= "";
			
			simpleButtonWAdd.Click													+= new EventHandler(this.simpleButtonTAdd_Click);
			simpleButtonWDel.Click													+= new EventHandler(this.simpleButtonTDel_Click);
			simpleButtonWEdit.Click													+= new EventHandler(this.simpleButtonWEdit_Click);
			gridControl1.DoubleClick												+= new EventHandler(this.EventHandlerGridMouse);
			gridControl1.Click														+= new EventHandler(this.EventHandlerGridMouse);
			gridControl1.KeyUp														+=new KeyEventHandler(gridControl1_KeyUp);
		}
		private void gridControl1_KeyUp(object sender, KeyEventArgs e)
		{
			// Runs on KeyUp, after the grid has moved its focused row, so the key read belongs to
			// the newly focused row.
			if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				string keyValue													= GetEntityColumnValue(gridControl1, m_EntityPKColName);
				EntityDataLoadInner(keyValue);
		}
		}

		private void EventHandlerGridMouse(object sender, EventArgs e)
		{
			// For grid views, clicks that TestForValidClick rejects are ignored. Any other view
			// type always reloads.
			if(gridControl1.MainView is GridView)
			{	
				if(!TestForValidClick(e))
					return;
			}

			string											keyValue					= GetEntityColumnValue(gridControl1, m_EntityPKColName);
			EntityDataLoadInner(keyValue);
		}

		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The temp folder is deleted and recreated on each open to drop earlier extracted
				// files. A failed delete, for example because a file is still open, is ignored,
				// and writing continues into the existing folder.
				string							filePath							= PTMCSession.SessionInstance.ApplicationRootFolder+"\\~tmp";
				try
				{
					if(Directory.Exists(filePath))
						Directory.Delete(filePath, true);
				}
				catch{}

				if(!Directory.Exists(filePath))
					Directory.CreateDirectory(filePath);

				// Reads row 0 of the loaded table and takes the extension from the last dot:
				// "report.pdf" gives ".pdf", so the file is written as a new GUID name plus
				// ".pdf". A name without a dot makes Substring throw, and an empty table throws
				// too; both end in the message below.
				string							fileExt								= m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesFileName"].ToString();
				fileExt																= fileExt.Substring(fileExt.LastIndexOf("."));
				filePath															= filePath+"\\"+Guid.NewGuid().ToString()+""+fileExt;
				FileStream						fileWrite							= File.OpenWrite(filePath);
				BinaryWriter					binaryWriter						= new BinaryWriter(fileWrite);
				binaryWriter.Write((byte[]) m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesData"]);
				binaryWriter.Close();
				fileWrite.Close();

				// Opens the written file with the program the shell associates with its extension.
				Process.Start(filePath);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal; null becomes an
		/// empty string.
		/// </summary>
		private static string SqlQuote(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		private void EntityDataLoadGrid()
		{
			// {0} receives the session portfolio id and {1} a tenant or property clause. Only
			// non-system rows are selected, newest first.
			string							strSQL								= @"
select 
	SysBinariesId,
	SysBinariesDate,
	SysBinariesTitle,
	SysBinariesFileName,
	SysBinariesDesc
from 
	SysBinaries
where 
	SysBinariesIsSystem		= false
and SysBinariesPortfolioId	= '{0}'
{1}
order by
	SysBinariesDate desc";

			// Property mode filters on SysBinariesPropertyId, tenant mode on SysBinariesTenantId,
			// both against the stored foreign key.
			if(m_isForProperty)
				strSQL															= string.Format(strSQL,
																				SqlQuote(PTMCSession.SessionInstance.Portfolio.PortfolioID),
																				" and SysBinariesPropertyId = '"+SqlQuote(this.m_EntityFKColValue)+"' "
																				);
			else
				strSQL															= string.Format(strSQL,
					SqlQuote(PTMCSession.SessionInstance.Portfolio.PortfolioID),
					" and SysBinariesTenantId = '"+SqlQuote(this.m_EntityFKColValue)+"' "
					);

			PTMDBAccess							dbAccess						= new PTMDBAccess();
			DataTable							dt								= dbAccess.TableDataLoadFreeSQL(strSQL, "SysBinaries", null);
			this.FillGridWithData(gridControl1, dt, true);
			
			// Buttons follow the row count first; the inner load below can still disable the two
			// file buttons when no key is found.
			simpleButtonWDel.Enabled											= (dt.Rows.Count > 0);
			simpleButtonWEdit.Enabled											= (dt.Rows.Count > 0);
			simpleButton1.Enabled												= (dt.Rows.Count > 0);
			simpleButton2.Enabled												= (dt.Rows.Count > 0);

			EntityDataLoadInner(GetEntityColumnValue(gridControl1, m_EntityPKColName));
		}

		#region Entity Events
		private void simpleButtonTAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				ZalmeRel.ALVORIAEntityForms.FormEntityBinaryData	formEntityBinaryData					= new ZalmeRel.ALVORIAEntityForms.FormEntityBinaryData(this.m_EntityFKColValue, this.m_isForProperty);
				// An empty primary key opens the form for a new record. The grid is reloaded after
				// the dialog closes, whatever its result.
				formEntityBinaryData.EntityPrimaryKeyValue	= "";
				formEntityBinaryData.ShowDialog(this);
				formEntityBinaryData.Dispose();
				formEntityBinaryData										= null;
				EntityDataLoadGrid();
			}

			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void simpleButtonTDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The delete result is ignored; the grid is always reloaded, which also reloads
				// the focused row.
				EntityDataDelete();
				EntityDataLoadGrid();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void simpleButtonWEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Edits the grid's focused row, read fresh here rather than taken from
				// m_sysBynaryID.
				string											strPK							= GetEntityColumnValue(gridControl1, m_EntityPKColName);
				ZalmeRel.ALVORIAEntityForms.FormEntityBinaryData		formEntityBinaryData			= new ZalmeRel.ALVORIAEntityForms.FormEntityBinaryData(this.m_EntityFKColValue, this.m_isForProperty);
				formEntityBinaryData.EntityPrimaryKeyValue		= strPK;
				formEntityBinaryData.ShowDialog(this);
				formEntityBinaryData.Dispose();
				formEntityBinaryData										= null;
				EntityDataLoadGrid();
			}

			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion
    }
}

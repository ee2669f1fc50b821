/*
 * A user control that lists the tenants linked to one tenancy history record and lets the user add
 * or remove them. EntityDataLoad queries TenancyPerson joined with Tenant and TenantHistory for
 * the given id, keeps that id in m_tenancyId and refills the grid. Both buttons share one click
 * handler that branches on the button Tag. Adding inserts a TenancyPerson row and sets the
 * tenant's isSecondaryTenant flag in one transaction, while removing deletes the focused row and
 * may clear the flag. Each branch reloads the grid when it finishes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using System.Data;

using AlteRix.PTMUI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityTenancyPerson : AlteRix.ALVORIAEntity.UCEntityBase
	{
		private AlteRix.PTMUI.UIGroupBox UIGroupBox6;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the TenantHistoryId last passed to EntityDataLoad; the add, count and reload steps
		/// in the click handler all use it, and it is empty until the first load.
		/// </summary>
		private string m_tenancyId = "";		

		public UCEntityTenancyPerson()
		{
			InitializeComponent();

			// Names the table given to the loaded DataTable and to TableDataLoadEmpty when a new
			// link row is created.
			m_EntityTableName = "TenancyPerson";

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.UIGroupBox6 = new AlteRix.PTMUI.UIGroupBox();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIGroupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// UIGroupBox6
			// 
			this.UIGroupBox6.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.gridControl1,
																					  this.UIButtonBar1});
			this.UIGroupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIGroupBox6.DockPadding.Bottom = 1;
			this.UIGroupBox6.DockPadding.Left = 8;
			this.UIGroupBox6.DockPadding.Right = 5;
			this.UIGroupBox6.DockPadding.Top = 17;
			this.UIGroupBox6.Location = new System.Drawing.Point(5, 5);
			this.UIGroupBox6.Name = "UIGroupBox6";
			this.UIGroupBox6.Size = new System.Drawing.Size(326, 340);
			this.UIGroupBox6.TabIndex = 1;
			this.UIGroupBox6.Tag = "1261";
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(8, 17);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(313, 290);
			this.gridControl1.TabIndex = 14;
			this.gridControl1.Text = "gridControl1";
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.simpleButton2,
																					   this.simpleButton1});
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Right = 1;
			this.UIButtonBar1.Location = new System.Drawing.Point(8, 307);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(313, 32);
			this.UIButtonBar1.TabIndex = 10;
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton2.Location = new System.Drawing.Point(176, 4);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(136, 24);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 37;
			this.simpleButton2.Tag = "1257";
			this.simpleButton2.Text = "1257";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
			this.simpleButton1.Location = new System.Drawing.Point(31, 4);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(136, 24);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 36;
			this.simpleButton1.Tag = "1256";
			this.simpleButton1.Text = "1256";
			// 
			// UCEntityTenancyPerson
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.UIGroupBox6});
			this.DockPadding.All = 5;
			this.Name = "UCEntityTenancyPerson";
			this.Size = new System.Drawing.Size(336, 350);
			this.Load += new System.EventHandler(this.UCEntityTenancyPerson_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIGroupBox6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns true without writing anything; link rows are written at once by
		/// simpleButton_Click instead.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		/// <summary>
		/// Returns true without deleting anything; removal happens through the delete button.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}

		/// <summary>
		/// 加载数据
		/// </summary>
		public override void EntityDataLoad(string tenancyId)
		{
			// The same id serves both as the entity key value and as the tenancy id used by the
			// click handler.
			m_EntityPKColValue = tenancyId;
			m_tenancyId = tenancyId;

			// Joins on TenantHistoryId, filters to the given id, adds each tenant's FName and
			// LName, and sorts by first name; the id passes through SqlQuote first.
			string strSql = string.Format(@"
	select
		TenancyPerson.*,
		Tenant.FName,
		Tenant.LName
	from
		TenancyPerson,
		Tenant,
		TenantHistory
	where
		Tenant.TenantId					= TenancyPerson.TenancyPersonTenantId
	and TenantHistory.TenantHistoryId	= TenancyPerson.TenancyPersonTenancyId
	and TenantHistory.TenantHistoryId	= '{0}'
	order by
		Tenant.FName

", SqlQuote(m_tenancyId));

			PTMDBAccess db = new PTMDBAccess();

			DataTable dataTemp = db.TableDataLoadFreeSQL(strSql, "TenancyPerson", null);
			// The table is renamed to m_EntityTableName and then placed in a new DataSet that
			// replaces m_EntityData.
			dataTemp.TableName = m_EntityTableName;

			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(dataTemp);
			
			FillGridWithData(this.gridControl1,dataTemp,false);
		}
		
		public override void DecorateLayout() 
		{
			base.DecorateLayout();

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1,"TenancyPerson",false);
		}

		private void UCEntityTenancyPerson_Load(object sender, System.EventArgs e)
		{
			// The handlers are attached on Load, and both buttons use the same handler, which
			// tells them apart by Tag.
			this.simpleButton1.Click += new EventHandler(this.simpleButton_Click);
			this.simpleButton2.Click += new EventHandler(this.simpleButton_Click);
		}

		private static string SqlQuote(string value)
		{
			// Doubles each single quote so the value stays inside a quoted SQL literal, e.g.
			// O'Neil becomes O''Neil; null is returned as null.
			return value == null ? null : value.Replace("'", "''");
		}

		private void simpleButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				PTMDBAccess db = new PTMDBAccess();

				// Tag "1256" runs the add branch and "1257" runs the remove branch.
				string strTag = ((DevExpress.XtraEditors.SimpleButton)sender).Tag.ToString();

				if(strTag.Equals("1256"))
				{
					string strSql;

					// Lists tenants of the current portfolio, leaving out any tenant with a
					// history whose period contains the current time and any tenant already linked
					// through TenancyPerson to such a history.
					strSql = @"
select * 
from
	Tenant
where
	Tenant.TenantId	not in
	(
		select TenantHistory.TenantId from TenantHistory where EndDate > NOW() and StartDate < NOW()
	)
and 
	Tenant.TenantId	not in
	(
		select 
			TenancyPersonTenantId 
		from 
			TenancyPerson,
			TenantHistory
		where
			TenancyPersonTenancyId	= TenantHistory.TenantHistoryId
		and EndDate					> NOW()
        and StartDate				< NOW()
	)
and Tenant.PortfolioId = '{0}'";

					strSql = string.Format(strSql, SqlQuote(Convert.ToString(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID)));

					DataTable selectorSource = db.TableDataLoadFreeSQL(strSql, "Tenant", null);

					System.Windows.Forms.Form selectorDialog = null;

					selectorDialog = new ZalmeRel.ALVORIAEntityForms.FormDialogSelectorCommon();
					
					((FormDialogSelectorCommon)selectorDialog).EntitySelectorGridName = "TenantSelector";
					((FormDialogSelectorCommon)selectorDialog).EntitySelectorPKColumnName = "TenantId";
					((FormDialogSelectorCommon)selectorDialog).EntitySelectorTitleTag = "1260";

					((FormDialogSelectorCommon)selectorDialog).EntitySelectorGridSource = selectorSource;

					// Cancel leaves the handler with nothing changed.
					if(selectorDialog.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
					{
						return;
					}
					else
					{
						string selectedValue = ((FormDialogSelectorCommon)selectorDialog).EntitySelectorSelectedPKValue;
						selectorDialog.Dispose();
						selectorDialog = null;

						PTMDBParameterSimple ps= new PTMDBParameterSimple("TenancyPersonTenancyId",m_tenancyId);
						ps.Add("TenancyPersonTenantId",selectedValue);

						// If this tenant is already linked to this tenancy, message 5098 is shown
						// and nothing is inserted.
						if(db.TableDataRecordCount("TenancyPerson",ps) != 0)
						{
							MessageBox.Show(this,
											AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5098").resourceText,
											AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,
											MessageBoxButtons.OK,
											MessageBoxIcon.Information);

							return;
						}
						else
						{
							// The code reads row 0 of the returned table and fills it as the new
							// link row.
							DataTable table = db.TableDataLoadEmpty(m_EntityTableName);

							DataRow row = table.Rows[0];

							row["TenancyPersonTenancyId"] = m_tenancyId;
							row["TenancyPersonTenantId"] = selectedValue;

							try
							{
								// The insert and the flag update share one transaction, so a
								// failure rolls back both and shows the error; the grid is
								// reloaded either way.
								db.TransactionStart();
							
								db.TableDataSave(table,"TenancyPersonId",this);
									
								string strSql2 = "update tenant set isSecondaryTenant=1 where TenantId='" + SqlQuote(selectedValue) + "'";
								
								db.PTMDBExecuteFreeSQL(strSql2);

								db.TransactionCommit();
							}
							catch(System.Exception ex)
							{
								db.TransactionRollBack();
								MessageBox.Show(this,ex.Message,PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							
							EntityDataLoad(m_tenancyId);
						}
					}
				}

				if(strTag.Equals("1257")) // delete
				{
					this.EntityDataIsModified = false;

					// The tenant id is read from the focused grid row before the delete call, so
					// the mark is cleared for the row being removed once it is gone.
					// Empty or null means no row, and no update runs.
					string newTenantId = GetEntityColumnValue(gridControl1,"TenancyPersonTenantId");

					this.EntityDataDeleteGridRow(this.gridControl1,"TenancyPersonId","TenancyPerson");

					PTMDBParameterSimple psDel = new PTMDBParameterSimple("TenancyPersonTenancyId",m_tenancyId);
					psDel.Add("TenancyPersonTenantId",newTenantId);

					// The flag is cleared only when a tenant id was read and no link between this
					// tenancy and that tenant remains after the delete.
					if(newTenantId != null && newTenantId.Length > 0 && db.TableDataRecordCount("TenancyPerson",psDel) == 0)
					{
						string strSql2 = "update tenant set isSecondaryTenant=0 where TenantId='" + SqlQuote(newTenantId) + "'";
		
						db.PTMDBExecuteFreeSQL(strSql2);
					}

					EntityDataLoad(m_tenancyId);
				}
			}
			catch(Exception ex)
			{
				// Errors raised outside the inner try, such as from a query or the row delete, are
				// shown here, and no reload follows them.
				MessageBox.Show(this,ex.Message,AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}

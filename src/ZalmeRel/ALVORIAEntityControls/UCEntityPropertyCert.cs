/*
 * Shows the safety certificates of one property in a grid, with add, edit and delete buttons. The
 * buttons, a double-click and the Enter key all lead to a modal certificate form or a row delete,
 * and the grid is reloaded afterwards. EntityDataLoad queries the certificate, contact and
 * certificate-type tables, filtered by the foreign-key value this control holds, and sets the
 * button states. Click handlers are attached on Load rather than in the constructor.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlteRix.PTMUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using DevExpress.XtraEditors;
using AlteRix.ALVORIAEntity;
using DevExpress.XtraGrid.Views.Grid;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityPropertyCert : UCEntityBase
	{
		private UIButtonBar UIButtonBar4;
		private SimpleButton simpleButtonCertAdd;
		private SimpleButton simpleButtonCertEdit;
		private GridView gridView6;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl gridControlCert;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private SimpleButton simpleButtonCertDelete;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UCEntityPropertyCert()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The table and key names set here are used later for the grid layout, the delete call
			// and the selected-row key lookup.
			m_EntityTableName	= "PropertySafetyCert";
			m_EntityPKColName	= "PCSId";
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


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.UIButtonBar4 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonCertDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonCertEdit = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonCertAdd = new DevExpress.XtraEditors.SimpleButton();
			this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridControlCert = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			this.UIButtonBar4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlCert)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// UIButtonBar4
			// 
			this.UIButtonBar4.Controls.Add(this.simpleButtonCertDelete);
			this.UIButtonBar4.Controls.Add(this.simpleButtonCertEdit);
			this.UIButtonBar4.Controls.Add(this.simpleButtonCertAdd);
			this.UIButtonBar4.ControlsAreHoriznontal = true;
			this.UIButtonBar4.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar4.DockPadding.Bottom = 1;
			this.UIButtonBar4.DockPadding.Left = 1;
			this.UIButtonBar4.DockPadding.Right = 1;
			this.UIButtonBar4.DockPadding.Top = 2;
			this.UIButtonBar4.Location = new System.Drawing.Point(5, 276);
			this.UIButtonBar4.Name = "UIButtonBar4";
			this.UIButtonBar4.PaddingOffsetHorizontal = 8;
			this.UIButtonBar4.PaddingOffsetVertical = 5;
			this.UIButtonBar4.Size = new System.Drawing.Size(520, 30);
			this.UIButtonBar4.TabIndex = 6;
			// 
			// simpleButtonCertDelete
			// 
			this.simpleButtonCertDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonCertDelete.Location = new System.Drawing.Point(443, 7);
			this.simpleButtonCertDelete.Name = "simpleButtonCertDelete";
			this.simpleButtonCertDelete.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonCertDelete.StyleController = this.styleControllerButton;
			this.simpleButtonCertDelete.TabIndex = 36;
			this.simpleButtonCertDelete.Tag = "1049";
			this.simpleButtonCertDelete.Text = "1049";
			// 
			// simpleButtonCertEdit
			// 
			this.simpleButtonCertEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonCertEdit.Location = new System.Drawing.Point(358, 7);
			this.simpleButtonCertEdit.Name = "simpleButtonCertEdit";
			this.simpleButtonCertEdit.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonCertEdit.StyleController = this.styleControllerButton;
			this.simpleButtonCertEdit.TabIndex = 34;
			this.simpleButtonCertEdit.Tag = "1048";
			this.simpleButtonCertEdit.Text = "1048";
			// 
			// simpleButtonCertAdd
			// 
			this.simpleButtonCertAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonCertAdd.Location = new System.Drawing.Point(273, 7);
			this.simpleButtonCertAdd.Name = "simpleButtonCertAdd";
			this.simpleButtonCertAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonCertAdd.StyleController = this.styleControllerButton;
			this.simpleButtonCertAdd.TabIndex = 35;
			this.simpleButtonCertAdd.Tag = "1047";
			this.simpleButtonCertAdd.Text = "1047";
			// 
			// gridView6
			// 
			this.gridView6.GridControl = null;
			this.gridView6.Name = "gridView6";
			// 
			// gridControlCert
			// 
			this.gridControlCert.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlCert.EmbeddedNavigator.Name = "";
			this.gridControlCert.Location = new System.Drawing.Point(5, 5);
			this.gridControlCert.MainView = this.gridView2;
			this.gridControlCert.Name = "gridControlCert";
			this.gridControlCert.Size = new System.Drawing.Size(520, 271);
			this.gridControlCert.TabIndex = 0;
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControlCert;
			this.gridView2.Name = "gridView2";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = this.gridControlCert;
			this.gridView1.Name = "gridView1";
			// 
			// UCEntityPropertylCert
			// 
			this.Controls.Add(this.gridControlCert);
			this.Controls.Add(this.UIButtonBar4);
			this.DockPadding.Left = 5;
			this.DockPadding.Right = 5;
			this.DockPadding.Top = 5;
			this.Name = "UCEntityPropertylCert";
			this.Size = new System.Drawing.Size(530, 306);
			this.Load += new System.EventHandler(this.UCEntityPropertylCert_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			this.UIButtonBar4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlCert)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// The designer only wires Load, so the buttons and grid react only after the control has
		/// loaded.
		/// </summary>
		private void UCEntityPropertylCert_Load(object sender, EventArgs e)
		{
			this.simpleButtonCertAdd.Click		+= new EventHandler(this.EventHandlerButtonClick);
			this.simpleButtonCertEdit.Click		+= new EventHandler(this.EventHandlerButtonClick);
			this.simpleButtonCertDelete.Click	+= new EventHandler(this.EventHandlerButtonClick);

			this.gridControlCert.DoubleClick	+= new EventHandler(this.EventHandlerGridClick);
			this.gridControlCert.KeyUp			+= new KeyEventHandler(gridControlCert_KeyUp);
		}

		/// <summary>
		/// Reports success without writing anything, because certificate rows are saved in the
		/// dialog form and deleted row by row.
		/// </summary>
		public override bool EntityDataSave()
		{
			return true;
		}

		public override bool EntityDataDelete()
		{
			return true;
		}

		/// <summary>
		/// The query filters on m_EntityFKColValue, the property the certificates belong to. The
		/// given key is only stored, so later reloads can pass the same value back in.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			m_EntityPKColValue	= primaryKeyValue;

			AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess			dbAccess	= new AlteRix.ALVORIAUtils.ALVORIAUtilsDB.PTMDBAccess();
			System.Data.DataTable									lb_data	=
				dbAccess.TableDataLoadFreeSQL(@"
	select
		ContactName,
		TypePropertyCertificateName,
		PCSCertTypeId,
		PCSContactId,
		PCSEarlyWarning,
		PCSEarlyWarningWeeks,
		PCSExpireDate,
		PCSId,
		PCSPrint,
		PCSPropertyDetailId,
		PCSReference
	from
		PropertySafetyCert,
		Contact,
		TypePropertyCertificate
	where
		PCSPropertyDetailId		= @PARAM_1
	and PCSContactId			= ContactId
	and PCSCertTypeId			= TypePropertyCertificateId
	", m_EntityTableName, new ArrayList(new string[]{m_EntityFKColValue}));
						
			FillGridWithData(this.gridControlCert, lb_data, true);
			// With no rows there is nothing to edit or delete, so both buttons are disabled and
			// only Add stays usable.
			this.simpleButtonCertDelete.Enabled	= (lb_data.Rows.Count != 0);
			this.simpleButtonCertEdit.Enabled	= (lb_data.Rows.Count != 0);
		}


		public override void DecorateLayout()
		{
			base.DecorateLayout ();
	
			// Grid columns are set up from the definitions for the entity table name, not from the
			// columns the query returns.
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns		(this.gridControlCert, this.m_EntityTableName, false);
		}


		#region GUI event handling methods
		private void EventHandlerButtonClick(Object sender, EventArgs e)
		{
			SimpleButton sButton	= sender as SimpleButton;
			if(sButton.Tag	== null)
			{ 
				return; // no tag
			}

			if(!TestForExistingRecord())
			{ 
				return; 
			}

			// Each button's Tag chooses the action: 1047 adds, 1048 edits the selected row and
			// 1049 deletes it. An unknown tag throws rather than being ignored.
			switch(sButton.Tag.ToString())
			{
				case "1047":
					// An empty certificate id tells the form to create a new record.
					ShowManageFormCertificates("");
					break;

				case "1048":
					ShowManageFormCertificates(
						GetEntityColumnValue(this.gridControlCert, m_EntityPKColName)
						);
					break;

				case "1049":
					EntityDataDeleteGridRow(this.gridControlCert, this.m_EntityPKColName, PTMGUIDecorator.Instance.GetResourceDef("PropertySafetyCert").resourceText);
					// Reloads so the grid and the button states match the table after the delete.
					EntityDataLoad(m_EntityPKColValue);
					break;

				default: throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		}


		private void ShowManageFormCertificates(string certificateID)
		{
			if(!TestForExistingRecord())
			{
				return; 
			}

			// The using block disposes the modal form once it closes. The reload after it runs
			// whether the dialog was saved or cancelled.
			using (FormBaseEntity frmNewEntity = new ZalmeRel.ALVORIAEntityForms.FormEntityPropertySafeCert())
			{
				frmNewEntity.EntityForeignKeyValue = this.m_EntityFKColValue;
				frmNewEntity.EntityPrimaryKeyValue = certificateID;
				frmNewEntity.ShowDialog	(PTMCSession.SessionInstance.MainForm);	// always a MDI parent set
			}
			
			EntityDataLoad(m_EntityPKColValue);
		}



		private void EventHandlerGridClick(Object sender, EventArgs e)
		{
			if(TestForValidClick(e))
			{
				ShowManageFormCertificates(GetEntityColumnValue(gridControlCert, this.m_EntityPKColName));
			}
		}
		/// <summary>
		/// Enter opens the selected row like a double-click, but without the TestForValidClick
		/// check.
		/// </summary>
		private void gridControlCert_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				this.ShowManageFormCertificates(GetEntityColumnValue(gridControlCert, this.m_EntityPKColName));
			}
		}
		#endregion

	}
}

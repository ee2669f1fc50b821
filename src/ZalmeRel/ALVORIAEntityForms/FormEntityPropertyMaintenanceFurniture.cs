/*
 * A fixed-size dialog for editing one PropertyMaintenance row: its description, cost, cost type,
 * date paid and notes, each control tagged with its "Table.Column". On load it styles the layout,
 * limits the cost spinner, builds the toolbar, fills the cost-type lookup from TypeCost without
 * ids "3" and "4", then loads the row by key and binds the controls to it. A Save toolbar click
 * runs form validation and the future-date check on the paid date. It then writes the row in one
 * transaction and closes the dialog if the write succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms 
{
	public class FormEntityPropertyMaintenanceFurniture : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label2;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyMaintenanceFurniture()
		{
			InitializeComponent();

			// EntityDataLoad and EntityDataSave find the table and key column through these two
			// fields, so they must be set before the Load handler runs.
			m_EntityTableName		= "PropertyMaintenance";
			m_EntityPKColName		= "PropMaintenanceId";
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(394, 295);
			this.panel1.TabIndex = 0;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(384, 265);
			this.UIPanel1.TabIndex = 0;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.uiLookUpSelector1);
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Controls.Add(this.label5);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 265);
			this.UIPanel2.TabIndex = 0;
			// 
			// uiLookUpSelector1
			// 
			this.uiLookUpSelector1.EditValue = null;
			this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector1.Location = new System.Drawing.Point(220, 71);
			this.uiLookUpSelector1.Name = "uiLookUpSelector1";
			this.uiLookUpSelector1.Size = new System.Drawing.Size(121, 21);
			this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector1.TabIndex = 5;
			this.uiLookUpSelector1.Tag = "PropertyMaintenance.PropMaintenanceTypeCostId";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(217, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(62, 16);
			this.label1.TabIndex = 4;
			this.label1.Tag = "PropertyMaintenance.PropMaintenanceTypeCostId";
			this.label1.Text = "TypeCostId";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(116, 16);
			this.label4.TabIndex = 2;
			this.label4.Tag = "PropertyMaintenance.PropMaintenanceCost";
			this.label4.Text = "PropMaintenanceCost";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "PropertyMaintenance.PropMaintenanceNotes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 161);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(212, 67);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 9;
			this.memoEdit1.Tag = "PropertyMaintenance.PropMaintenanceNotes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 145);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(234, 16);
			this.label12.TabIndex = 8;
			this.label12.Tag = "PropertyMaintenance.PropMaintenanceNotes";
			this.label12.Text = "PropertyMaintenance.PropMaintenanceNotes";
			// 
			// spinEditSrc
			// 
			this.spinEditSrc.EditValue = 0;
			this.spinEditSrc.Location = new System.Drawing.Point(10, 71);
			this.spinEditSrc.Name = "spinEditSrc";
			this.spinEditSrc.Properties.AutoHeight = false;
			this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.NullText = "0";
			this.spinEditSrc.Size = new System.Drawing.Size(121, 21);
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.TabIndex = 3;
			this.spinEditSrc.Tag = "PropertyMaintenance.PropMaintenanceCost";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(251, 16);
			this.label5.TabIndex = 6;
			this.label5.Tag = "PropertyMaintenance.PropMaintenanceDatePaid";
			this.label5.Text = "PropertyMaintenance.PropMaintenanceDatePaid";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2007, 8, 16, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 116);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 7;
			this.dateEdit1.Tag = "PropertyMaintenance.PropMaintenanceDatePaid";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "PropertyMaintenance.PropMaintenanceDescription";
			this.textEdit1.Location = new System.Drawing.Point(10, 26);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(200, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 1;
			this.textEdit1.Tag = "PropertyMaintenance.PropMaintenanceDescription";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(261, 16);
			this.label2.TabIndex = 0;
			this.label2.Tag = "PropertyMaintenance.PropMaintenanceDescription";
			this.label2.Text = "PropertyMaintenance.PropMaintenanceDescription";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 1;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4015";
			// 
			// FormEntityPropertyMaintenanceFurniture
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyMaintenanceFurniture";
			this.Tag = "4015";
			this.Text = "4015";
			this.Load += new System.EventHandler(this.FormEntityPropertyMaintenanceFurniture_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>The maintenance type the dialog saves: "2", furniture.</summary>
		protected virtual string MaintenanceTypeId { get { return "2"; } }

		private void FormEntityPropertyMaintenanceFurniture_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			SpinMaxMinValue(spinEditSrc, -999999999, 999999999, true);
			CreateToolbar(this.UIPanel1);

			this.uiLookUpSelector1.EntityAlwaysSelectedData = true;
			this.uiLookUpSelector1.BindLookUpToDataTable("TypeCost", "TypeCostId", 
				"TypeCostId", "TypeCostName", null, null);
			
			DataTable tDT = this.uiLookUpSelector1.LookUpEditControl.Properties.DataSource 
				as DataTable;
			for(int tCounter = 0; tCounter < tDT.Rows.Count; tCounter++)
			{
				// Equals compares the boxed cell value, so a row matches only when TypeCostId
				// holds the string "3" or "4"; matching rows are deleted so those cost types are
				// not offered.
				if (tDT.Rows[tCounter]["TypeCostId"].Equals("3"))
				{
					tDT.Rows[tCounter].Delete();
				}
				else if (tDT.Rows[tCounter]["TypeCostId"].Equals("4"))
				{
					tDT.Rows[tCounter].Delete();
				}
			}

			// Load Data Back
			EntityDataLoad();
		}

		/// <summary>
		/// Replaces m_EntityData with a new DataSet holding the row whose key equals
		/// m_EntityPKColValue, then binds the controls to it; saving later looks that table up by
		/// m_EntityTableName.
		/// </summary>
		private void EntityDataLoad()
		{
			PTMDBAccess db					= new PTMDBAccess();
			DataTable tDT_Entity			= db.TableDataLoad(m_EntityTableName, 
				new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

			m_EntityData					= new DataSet();
			m_EntityData.Tables.Add(tDT_Entity);
			
			BindControlsToData();
		}

		/// <summary>
		/// Returns true only after the commit. On any exception it logs the table, rolls back,
		/// shows the message and returns false.
		/// </summary>
		private bool EntityDataSave()
		{
			bool tFlag						= false;

			PTMDBAccess db					= new PTMDBAccess();
			try
			{
				db.TransactionStart();

				// The property foreign key and MaintenanceTypeId are written onto the first row on
				// every save, whatever the controls hold; the table must therefore contain at
				// least one row.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropMaintenancePropertyId"] = 
					m_EntityFKColValue;
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropMaintenanceTypeId"] = 
					MaintenanceTypeId;


				DataTable tDT_Entity		= db.TableDataSave(
					m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

				// Reads the key back from the saved table, so a newly inserted row keeps its key
				// in m_EntityPKColValue.
				m_EntityPKColValue			= tDT_Entity.Rows[0][m_EntityPKColName].ToString();

				db.TransactionCommit();
				tFlag							= true;
			}
			catch (Exception ee)
			{
				PTMCSession.LogEventToFile(ee, m_EntityData.Tables[m_EntityTableName]);
				db.TransactionRollBack();
				MessageBox.Show(this, ee.Message, PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			db				= null;

			return tFlag;
		}


		protected override void EventHandlerToolbarItemClicked( object sender, 
			DevExpress.XtraBars.ItemClickEventArgs e )
		{
			// Toolbar items without a tag are ignored.
			if (e.Item.Tag == null)	return;
			try
			{
				// BUSY
				this.Cursor		= Cursors.WaitCursor;

				// Pushes any pending edit in the focused control into the bound data before the
				// tag is acted on.
				this.Validate();

				bool tToSave	= false;
				// "1014" closes without saving, "1011" and "1012" both save, and "1160" opens help
				// for the form's tag. Any other tag throws and ends in the error box below.
				switch ( e.Item.Tag.ToString() ) 
				{
					case "1014":
						Close();
						return;
					case "1011":
						tToSave = true;
						break;
					case "1012":
						tToSave = true;
						break;
						// can extend this by just adding to the switch()
					case "1160":
						HelpHandle(this.Tag.ToString());
						return;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				// add rules to do specific validation
				if(tToSave)
				{
					if (!PerformFormLevelValidation())	return;

					// A true result on the paid date stops the save and leaves the dialog open.
					if (this.TestForFutureDates(this.dateEdit1))	return;

					// On a failed save the dialog stays open; EntityDataSave has already shown the
					// error.
					if (EntityDataSave())	Close ();
				}

			}
			catch (Exception ee)
			{
				MessageBox.Show(this, ee.Message, PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// FREE
				this.Cursor = Cursors.Default;
			}
		}
    }
}

/*
 * Edits a single Room row in a fixed dialog. On load the form sets the spin limits, builds its
 * toolbar and binds the room-type lookup, and only then loads the row with key m_EntityPKColValue
 * and binds the editors, whose Tags name the Room columns. A toolbar save validates the form and
 * writes the row in one transaction, stamped with the owning PropertyId from m_EntityFKColValue.
 * The dialog closes only when that save succeeds.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog for one Room row of a property: name, type, size, habitable flag and notes.
	/// </summary>
	public class FormEntityPropertyRoom : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label2;
		private AlteRix.PTMUI.UILookUpSelector uiLookUpSelector1;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.SpinEdit spinEditLength;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.SpinEdit spinEditWidth;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.SpinEdit spinEditHeight;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyRoom()
		{
			InitializeComponent();

			// The load query and the save both use these names: the row is fetched where RoomId
			// equals m_EntityPKColValue, and TableDataSave is told that RoomId is the key.
			m_EntityTableName		= "Room";
			m_EntityPKColName		= "RoomId";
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
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.label1 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.uiLookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
			this.label3 = new System.Windows.Forms.Label();
			this.spinEditLength = new DevExpress.XtraEditors.SpinEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.spinEditWidth = new DevExpress.XtraEditors.SpinEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.spinEditHeight = new DevExpress.XtraEditors.SpinEdit();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditLength.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditWidth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditHeight.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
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
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.uiLookUpSelector1);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.spinEditLength);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.spinEditWidth);
			this.UIPanel2.Controls.Add(this.label5);
			this.UIPanel2.Controls.Add(this.spinEditHeight);
			this.UIPanel2.Controls.Add(this.checkEdit1);
			this.UIPanel2.Controls.Add(this.label6);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 265);
			this.UIPanel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 10);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Tag = "Room.RoomName";
			this.label1.Text = "Room.RoomName";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "Room.RoomName";
			this.textEdit1.Location = new System.Drawing.Point(10, 26);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(200, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 1;
			this.textEdit1.Tag = "Room.RoomName";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(217, 10);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Tag = "Room.RoomTypeId";
			this.label2.Text = "Room.RoomTypeId";
			// 
			// uiLookUpSelector1
			// 
			this.uiLookUpSelector1.EditValue = null;
			this.uiLookUpSelector1.EntityAlwaysSelectedData = false;
			this.uiLookUpSelector1.Location = new System.Drawing.Point(220, 26);
			this.uiLookUpSelector1.Name = "uiLookUpSelector1";
			this.uiLookUpSelector1.Size = new System.Drawing.Size(150, 21);
			this.uiLookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
			this.uiLookUpSelector1.TabIndex = 3;
			this.uiLookUpSelector1.Tag = "Room.RoomTypeId";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 55);
			this.label3.Name = "label3";
			this.label3.TabIndex = 4;
			this.label3.Tag = "Room.Length";
			this.label3.Text = "Room.Length";
			// 
			// spinEditLength
			// 
			this.spinEditLength.EditValue = 0;
			this.spinEditLength.Location = new System.Drawing.Point(10, 71);
			this.spinEditLength.Name = "spinEditLength";
			this.spinEditLength.Properties.AutoHeight = false;
			this.spinEditLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditLength.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditLength.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditLength.Properties.NullText = "0";
			this.spinEditLength.Size = new System.Drawing.Size(100, 21);
			this.spinEditLength.StyleController = this.styleControllerInputNumber;
			this.spinEditLength.TabIndex = 5;
			this.spinEditLength.Tag = "Room.Length";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(127, 55);
			this.label4.Name = "label4";
			this.label4.TabIndex = 6;
			this.label4.Tag = "Room.Width";
			this.label4.Text = "Room.Width";
			// 
			// spinEditWidth
			// 
			this.spinEditWidth.EditValue = 0;
			this.spinEditWidth.Location = new System.Drawing.Point(130, 71);
			this.spinEditWidth.Name = "spinEditWidth";
			this.spinEditWidth.Properties.AutoHeight = false;
			this.spinEditWidth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditWidth.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditWidth.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditWidth.Properties.NullText = "0";
			this.spinEditWidth.Size = new System.Drawing.Size(100, 21);
			this.spinEditWidth.StyleController = this.styleControllerInputNumber;
			this.spinEditWidth.TabIndex = 7;
			this.spinEditWidth.Tag = "Room.Width";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(247, 55);
			this.label5.Name = "label5";
			this.label5.TabIndex = 8;
			this.label5.Tag = "Room.Height";
			this.label5.Text = "Room.Height";
			// 
			// spinEditHeight
			// 
			this.spinEditHeight.EditValue = 0;
			this.spinEditHeight.Location = new System.Drawing.Point(250, 71);
			this.spinEditHeight.Name = "spinEditHeight";
			this.spinEditHeight.Properties.AutoHeight = false;
			this.spinEditHeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditHeight.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditHeight.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditHeight.Properties.NullText = "0";
			this.spinEditHeight.Size = new System.Drawing.Size(100, 21);
			this.spinEditHeight.StyleController = this.styleControllerInputNumber;
			this.spinEditHeight.TabIndex = 9;
			this.spinEditHeight.Tag = "Room.Height";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(8, 102);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "Habitable";
			this.checkEdit1.Size = new System.Drawing.Size(200, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 10;
			this.checkEdit1.Tag = "Room.RoomIsHabitable";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 130);
			this.label6.Name = "label6";
			this.label6.TabIndex = 11;
			this.label6.Tag = "Room.Notes";
			this.label6.Text = "Room.Notes";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "Room.Notes";
			this.memoEdit1.Location = new System.Drawing.Point(10, 146);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(360, 100);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 12;
			this.memoEdit1.Tag = "Room.Notes";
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
			this.UICaption1.Tag = "4051";
			// 
			// FormEntityPropertyRoom
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertyRoom";
			this.Tag = "4051";
			this.Text = "4051";
			this.Load += new System.EventHandler(this.FormEntityPropertyRoom_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditLength.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditWidth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditHeight.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormEntityPropertyRoom_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			// Length, width and height are limited to 0 through 9999, and through NullText an
			// empty editor shows 0.
			SpinMaxMinValue(spinEditLength, 0, 9999, false);
			SpinMaxMinValue(spinEditWidth, 0, 9999, false);
			SpinMaxMinValue(spinEditHeight, 0, 9999, false);
			CreateToolbar(this.UIPanel1);

			// The selector lists RoomType rows by Description, stores RoomTypeId and lets the user
			// edit its entries.
			this.uiLookUpSelector1.EntityCanEditEntries = true;
			this.uiLookUpSelector1.BindLookUpToDataTable("RoomType", "RoomTypeId", 
				"RoomTypeId", "Description", null, null);

			// This runs last, so the editors and the lookup are already set up when
			// BindControlsToData runs.
			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			PTMDBAccess db					= new PTMDBAccess();
			DataTable tDT_Entity			= db.TableDataLoad(m_EntityTableName, 
				new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

			m_EntityData					= new DataSet();
			m_EntityData.Tables.Add(tDT_Entity);
			
			BindControlsToData();
		}

		private bool EntityDataSave()
		{
			bool tFlag						= false;

			PTMDBAccess db					= new PTMDBAccess();
			try
			{
				// Writing PropertyId and reading row 0 both assume the table has a row. With none,
				// Rows[0] throws inside the try and the transaction is rolled back like any other
				// failure.
				db.TransactionStart();

				// The room belongs to the property that opened the dialog.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue;

				DataTable tDT_Entity		= db.TableDataSave(
					m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);

				// A new room gets its key here, so a second save updates it.
				m_EntityPKColValue			= tDT_Entity.Rows[0][m_EntityPKColName].ToString();

				db.TransactionCommit();
				tFlag							= true;
			}
			catch (Exception ee)
			{
				// On any failure the table is logged, the transaction is rolled back and the error
				// is shown. The method then returns false, so the caller leaves the dialog open.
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
			if (e.Item.Tag == null)	return;
			try
			{
				this.Cursor		= Cursors.WaitCursor;
				// Validate commits a value still being typed in the focused editor before the row
				// is saved.
				this.Validate();

				bool tToSave	= false;
				switch ( e.Item.Tag.ToString() ) 
				{
					case "1014":
						Close();
						return;
					// Both save tags take one path: validate, save, and close when the save
					// returns true. An unknown tag throws and is shown by the catch below.
					case "1011":
					case "1012":
						tToSave = true;
						break;
					case "1160":
						HelpHandle(this.Tag.ToString());
						return;
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if(tToSave)
				{
					// A failed form check returns here without saving. A return inside try still
					// runs finally, so the cursor is restored.
					if (!PerformFormLevelValidation())	return;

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
				this.Cursor = Cursors.Default;
			}
		}
	}
}

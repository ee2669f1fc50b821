/*
 * Edits one row of the SysBinaries table in a dialog. On load, the row is fetched by the base
 * class key, its date is set to now, and it is bound to the editors. The file button reads a
 * chosen file into SysBinariesData and shows its bare name. The toolbar's save tags validate the
 * form, then save inside a transaction and close on success. Every step reads or writes the first
 * row of the shared m_EntityData, so EntityDataLoad must run before the file button or a save.
 */
namespace ZalmeRel.ALVORIAEntityForms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraBars;
	using AlteRix.ALVORIAEntity;
	using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
	using AlteRix.PTMUtils.PTMUtilsCommon;
	using AlteRix.PTMUtils.PTMUtilsGUI;
		

	/// <summary>
	/// Uses m_EntityTableName, m_EntityPKColName, m_EntityPKColValue and m_EntityData from
	/// FormBaseEntity, along with its helpers for layout, toolbar, binding, validation and help.
	/// </summary>
	public class FormEntityBinaryData : FormBaseEntity
	{
		#region Private Fields
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRoomAdd;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Key of the owning record, written on save into either the property id or the tenant id
		/// column, as m_isForProperty chooses.
		/// </summary>
		private string m_key = "";
		private bool m_isForProperty;
		#endregion Private Fields

		#region Constructors

		/// <summary>
		/// Sets only the table and key column names; the key value used by EntityDataLoad is the
		/// one m_EntityPKColValue holds when the form loads.
		/// </summary>
		public FormEntityBinaryData(string entityKey, bool isForProperty)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_EntityTableName = "SysBinaries"; //The name of the Table in the database
			m_EntityPKColName = "SysBinariesId"; //The primary key of the Table
			m_key = entityKey;
			m_isForProperty = isForProperty;
		}
		#endregion Constructors

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null  )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Component Designer generated code

		#region Methods
		#region Layout setup

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.label12 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.simpleButtonRoomAdd = new DevExpress.XtraEditors.SimpleButton();
			this.label3 = new System.Windows.Forms.Label();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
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
			this.panel1.Size = new System.Drawing.Size(433, 333);
			this.panel1.TabIndex = 1;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(423, 303);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.simpleButtonRoomAdd);
			this.UIPanel2.Controls.Add(this.label3);
			this.UIPanel2.Controls.Add(this.textEdit3);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.label2);
			this.UIPanel2.Controls.Add(this.textEdit1);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(423, 303);
			this.UIPanel2.TabIndex = 0;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 145);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(153, 16);
			this.label12.TabIndex = 23;
			this.label12.Tag = "SysBinaries.SysBinariesDesc";
			this.label12.Text = "SysBinaries.SysBinariesDesc";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "SysBinaries.SysBinariesDesc";
			this.memoEdit1.Location = new System.Drawing.Point(10, 161);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(359, 91);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 22;
			this.memoEdit1.Tag = "SysBinaries.SysBinariesDesc";
			// 
			// simpleButtonRoomAdd
			// 
			this.simpleButtonRoomAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonRoomAdd.Location = new System.Drawing.Point(293, 26);
			this.simpleButtonRoomAdd.Name = "simpleButtonRoomAdd";
			this.simpleButtonRoomAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonRoomAdd.StyleController = this.styleControllerButton;
			this.simpleButtonRoomAdd.TabIndex = 21;
			this.simpleButtonRoomAdd.Tag = "1204";
			this.simpleButtonRoomAdd.Text = "1204";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(149, 16);
			this.label3.TabIndex = 11;
			this.label3.Tag = "SysBinaries.SysBinariesTitle";
			this.label3.Text = "SysBinaries.SysBinariesTitle";
			// 
			// textEdit3
			// 
			this.textEdit3.EditValue = "SysBinaries.SysBinariesTitle";
			this.textEdit3.Location = new System.Drawing.Point(10, 116);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Properties.AutoHeight = false;
			this.textEdit3.Size = new System.Drawing.Size(359, 21);
			this.textEdit3.StyleController = this.styleControllerInputText;
			this.textEdit3.TabIndex = 12;
			this.textEdit3.Tag = "SysBinaries.SysBinariesTitle";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(151, 16);
			this.label4.TabIndex = 5;
			this.label4.Tag = "SysBinaries.SysBinariesDate";
			this.label4.Text = "SysBinaries.SysBinariesDate";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(176, 16);
			this.label2.TabIndex = 7;
			this.label2.Tag = "SysBinaries.SysBinariesFileName";
			this.label2.Text = "SysBinaries.SysBinariesFileName";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "SysBinaries.SysBinariesFileName";
			this.textEdit1.Location = new System.Drawing.Point(10, 26);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(278, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 8;
			this.textEdit1.Tag = "SysBinaries.SysBinariesFileName";
			// 
			// dateEdit1
			// 
			this.dateEdit1.EditValue = new System.DateTime(2005, 8, 22, 0, 0, 0, 0);
			this.dateEdit1.Location = new System.Drawing.Point(10, 71);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(140, 21);
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.TabIndex = 6;
			this.dateEdit1.Tag = "SysBinaries.SysBinariesDate";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(423, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4081";
			// 
			// FormEntityBinaryData
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(433, 333);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityBinaryData";
			this.Tag = "4081";
			this.Text = "4081";
			this.Load += new System.EventHandler(this.FormEntityBinaryData_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Layout setup

		#region Data Management
		private void FormEntityBinaryData_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();
			CreateToolbar(this.UIPanel1);
			EntityDataLoad();
			// Making the file name editor read-only means the name changes only through the file
			// button.
			textEdit1.Properties.ReadOnly = true;
		}

		/// <summary>
		/// Loads the Data for the Entity based on the PK. - Entity Data Access method
		/// </summary>
		private void EntityDataLoad()
		{
			PTMDBAccess db = new PTMDBAccess();
			// Fetches the rows whose primary key equals m_EntityPKColValue; later code reads
			// Rows[0], so at least one row must come back.
			System.Data.DataTable dt = db.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);
			m_EntityData = new System.Data.DataSet();
			m_EntityData.Tables.Add(dt);
			// The file button starts responding only once this load has attached the handler.
			this.simpleButtonRoomAdd.Click+=new EventHandler(simpleButtonRoomAdd_Click);
			// The stored date is replaced with the current time before binding, so the editor
			// shows the time of opening.
			this.m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesDate"]=DateTime.Now;
			BindControlsToData();
		}
		
		/// <summary>
		/// Saves Data for the Entity. - Entity Data Access method
		/// </summary>
		/// <returns></returns>
		private bool EntityDataSave()
		{
			bool result=false;
			PTMDBAccess db = new PTMDBAccess();
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				db.TransactionStart();
				// These columns are filled in the row just before saving, whatever the user
				// entered.
				m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesPortfolioId"]=PTMCSession.SessionInstance.Portfolio.PortfolioID;
				m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesCode"]="1";
				m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesIsSystem"]=false;
				if(m_isForProperty)
					m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesPropertyId"]=this.m_key;
				else
					m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesTenantId"]=this.m_key;
				// The table returned by TableDataSave carries the row's key, and copying it into
				// m_EntityPKColValue gives a newly inserted row's id to the form.
				System.Data.DataTable dt = db.TableDataSave(m_EntityData.Tables[m_EntityTableName],m_EntityPKColName, this);
				m_EntityPKColValue = dt.Rows[0][m_EntityPKColName].ToString();
				db.TransactionCommit();
				result = true;
			}
			catch(Exception ex)
			{
				// On any failure the row is logged, the transaction is rolled back and the message
				// shown; false is returned so the caller keeps the form open.
				PTMCSession.LogEventToFile(ex,m_EntityData.Tables[m_EntityTableName]);
				db.TransactionRollBack();
				System.Windows.Forms.MessageBox.Show(this, ex.Message , PTMGUIDecorator.Instance.GetApplicationTitle ,System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				db = null;
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			return result;
		}
		#endregion Data Management

		#region Event Handlers
		/// <summary>
		/// Always handles the ItemClick event of the tool bar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		
			// Toolbar items with no tag do nothing.
			if(e.Item.Tag == null) { return; }

			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// Validate pushes pending editor values into the bound row before the switch acts
				// on them.
				this.Validate(); //So the "real" values inside the editors are set
				
				bool performFormLevelValidation = false;
				switch(e.Item.Tag.ToString()) 
				{
					//Exit button hit
					case "1014":
						this.Close();
						break;
					// Tags 1011 and 1012 both lead to validate, save and close.
					case "1011":
						performFormLevelValidation = true;
						break;
					case "1012":
						performFormLevelValidation = true;
						break;
					//Help button hit
					case "1160":
						HelpHandle(this.Tag.ToString());
						break;
					// An unknown tag throws; the catch below shows the message in a box.
					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if(performFormLevelValidation)
				{
					//If there are errors inform the user and bail out (do not close the
					//form. Other wise carry on and if the save Data method executed
					//sccessfully then close the form	

					if (PerformFormLevelValidation() == false)
					{
						return;
					}

					// The form closes only when EntityDataSave returns true; after a failed save
					// it stays open for another try.
					if(EntityDataSave() == true)
					{
						this.Close();
					}
				}
			}
			catch(Exception ex)
			{		
				System.Windows.Forms.MessageBox.Show(this, ex.Message , PTMGUIDecorator.Instance.GetApplicationTitle ,System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}			
		}
		#endregion Event Handlers
		
		
		/// <summary>
		/// Any failure in picking or reading the file is swallowed by the empty catch, so the name
		/// fields are left as they were.
		/// </summary>
		private void simpleButtonRoomAdd_Click(object sender, EventArgs e)
		{
			try
			{
				System.Windows.Forms.OpenFileDialog of=new OpenFileDialog();
				of.CheckPathExists=true;
				of.InitialDirectory=".";
				of.Filter="Documents (*.DOC;*.DOCX;*.XLS;*.XLSX;*.EML;*.PDF;*.ODT;*.BMP;*.JPG;*.JPEG;*.JPE;*.PNG;*.TIFF)|*.DOC;*.XLS;*.DOCX;*.XLSX;*.EML;*.ODT;*.EML;*.PDF;*.BMP;*.JPG;*.JPEG;*.JPE;*.PNG;*.TIFF";
				if(of.ShowDialog(this)==DialogResult.Cancel)
					return;
				string filename=of.FileName;
				if (filename != null && of.FileName.Length != 0)
				{
					// The bytes are stored before the name, so if reading throws, the name is not
					// set.
					doInsertBinaryData(filename);
					// Keeps the text after the last backslash or directory separator, for example
					// C:\Docs\lease.pdf gives lease.pdf. With neither, LastIndexOfAny returns -1 and
					// the whole string is kept.
					filename=filename.Substring(filename.LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar })+1);
					this.textEdit1.EditValue=filename;
					m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesFileName"]=filename;
				}
			}
			catch{}
		}
		/// <summary>
		/// Reads the whole file into one array sized to its length and stores it in
		/// SysBinariesData; for a 2,048 byte file the array holds 2,048 bytes.
		/// </summary>
		private void doInsertBinaryData(string fileName)
		{
			System.IO.FileStream fs=null;
			System.IO.BinaryReader binaryReader=null;
			try
			{
				fs=System.IO.File.OpenRead(fileName);
				byte[] BinaryData=new byte[fs.Length];
				binaryReader= new System.IO.BinaryReader(fs);
				binaryReader.Read(BinaryData,0,BinaryData.Length);
				this.m_EntityData.Tables[m_EntityTableName].Rows[0]["SysBinariesData"]=BinaryData;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message , PTMGUIDecorator.Instance.GetApplicationTitle ,System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Error);
				// Rethrowing after the message lets the caller skip setting the file name.
				throw;
			}
			finally
			{
				// The reader is closed before the stream, and each is closed only if it was
				// created.
				if(binaryReader!=null)
					binaryReader.Close();
				if(fs!=null)
					fs.Close();
			}
		}
		#endregion Methods
	}
}

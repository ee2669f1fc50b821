/*
 * Edits one selling-fee record that belongs to a property, in a fixed-size dialog. When the form
 * loads, it styles the layout, limits the cost spinner, builds a toolbar and fills the description
 * lookup, then loads the record's row by primary key and binds the tagged controls to it. Toolbar
 * clicks go through EventHandlerToolbarItemClicked, which closes the form, opens help, or
 * validates and saves. m_EntityData is the shared state: EntityDataLoad fills it and
 * EntityDataSave writes it, so a load must come before any save.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using System.Data;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormEntityPropertySellingFee.
	/// </summary>
	public class FormEntityPropertySellingFee : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelector3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UICaption UICaption1;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormEntityPropertySellingFee()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set entity info
			m_EntityTableName  = "SellingFee";
			// Both names are read by EntityDataLoad and EntityDataSave. They are set in the
			// constructor, so they are ready before Load fires.
			m_EntityPKColName  = "SellingFeeId";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.label1 = new System.Windows.Forms.Label();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.UILookUpSelector3 = new AlteRix.PTMUI.UILookUpSelector();
			this.label13 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.DockPadding.All = 5;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 295);
			this.panel1.TabIndex = 5;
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
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.label1);
			this.UIPanel2.Controls.Add(this.dateEdit1);
			this.UIPanel2.Controls.Add(this.UILookUpSelector3);
			this.UIPanel2.Controls.Add(this.label13);
			this.UIPanel2.Controls.Add(this.label4);
			this.UIPanel2.Controls.Add(this.memoEdit1);
			this.UIPanel2.Controls.Add(this.label12);
			this.UIPanel2.Controls.Add(this.spinEditSrc);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(384, 265);
			this.UIPanel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 16);
			this.label1.TabIndex = 2;
			this.label1.Tag = "SellingFee.DatePaid";
			this.label1.Text = "SellingFee.DatePaid";
			// 
			// dateEdit1
			// 
			this.dateEdit1.StyleController = this.styleControllerInputText;
			this.dateEdit1.Location = new System.Drawing.Point(10, 116);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AutoHeight = false;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Size = new System.Drawing.Size(120, 21);
			this.dateEdit1.TabIndex = 2;
			this.dateEdit1.Tag = "SellingFee.DatePaid";
			// 
			// UILookUpSelector3
			// 
			this.UILookUpSelector3.EditValue = null;
			this.UILookUpSelector3.EntityAlwaysSelectedData = false;
			this.UILookUpSelector3.Location = new System.Drawing.Point(10, 26);
			this.UILookUpSelector3.Name = "UILookUpSelector3";
			this.UILookUpSelector3.Size = new System.Drawing.Size(212, 21);
			this.UILookUpSelector3.StyleControllerLookup = this.styleControllerInputText;
			this.UILookUpSelector3.TabIndex = 0;
			this.UILookUpSelector3.Tag = "SellingFee.SellingFeeDescId";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(7, 10);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(150, 16);
			this.label13.TabIndex = 0;
			this.label13.Tag = "SellingFee.SellingFeeDescId";
			this.label13.Text = "SellingFee.SellingFeeDescId";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 55);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 16);
			this.label4.TabIndex = 1;
			this.label4.Tag = "SellingFee.Cost";
			this.label4.Text = "SellingFee.Cost";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "SellingFee.Notes";
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.Location = new System.Drawing.Point(10, 161);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(212, 67);
			this.memoEdit1.TabIndex = 3;
			this.memoEdit1.Tag = "SellingFee.Notes";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 145);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(91, 16);
			this.label12.TabIndex = 3;
			this.label12.Tag = "SellingFee.Notes";
			this.label12.Text = "SellingFee.Notes";
			// 
			// spinEditSrc
			// 
			this.spinEditSrc.EditValue = 0;
			this.spinEditSrc.StyleController = this.styleControllerInputNumber;
			this.spinEditSrc.Location = new System.Drawing.Point(10, 71);
			this.spinEditSrc.Name = "spinEditSrc";
			this.spinEditSrc.Properties.AutoHeight = false;
			this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinEditSrc.Properties.NullText = "0";
			this.spinEditSrc.Size = new System.Drawing.Size(121, 21);
			this.spinEditSrc.TabIndex = 1;
			this.spinEditSrc.Tag = "SellingFee.Cost";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4012";
			// 
			// FormEntityPropertySellingFee
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 295);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEntityPropertySellingFee";
			this.Tag = "4012";
			this.Text = "4012";
			this.Load += new System.EventHandler(this.FormEntityPropertySellingFee_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The steps run in order: layout and toolbar first, then the lookup's item source, and the
		/// entity data load last.
		/// </summary>
		private void FormEntityPropertySellingFee_Load(object sender, System.EventArgs e)
		{
			DecorateLayout(); 
			
			// Decorate entity controls
			SpinMaxMinValue(spinEditSrc, -999999999, 999999999,true);
			
			// Create entity toolbar
			CreateToolbar(UIPanel1);

			// Always tells Lookup selector that it has to set the selected value from entity
			// to each lookup, even if it finds an inconsistency between the data and the Items list		
			UILookUpSelector3.EntityCanEditEntries = true;

			// Load the data for lookups
			UILookUpSelector3.BindLookUpToDataTable("SellingFeeDesc", "SellingFeeDescId", "SellingFeeDescId", "Description");

			// In other forms (edit forms), it has to load the entity data to fill 
			// the controls values
			EntityDataLoad();
		}

		private void EntityDataLoad()
		{
			// Access Database Helper
			PTMDBAccess oDBAccess			= new PTMDBAccess();
			
			// Get the data from the entity
			DataTable dt =	oDBAccess.TableDataLoad(m_EntityTableName,
				new PTMDBParameterSimple(m_EntityPKColName, this.m_EntityPKColValue), true);
			
			// Create the data set
			m_EntityData		= new DataSet();
			// Save later reads Rows[0] of the table named m_EntityTableName, so this load must
			// return at least one row. Without one, that indexing throws inside Save's try and is
			// reported as an error.
			m_EntityData.Tables.Add(dt);

			// Bind controls tagged as "...entity.field..." to "...Entity.Field..." value
			BindControlsToData();		
		}

		/// <summary>
		/// Returns true only after the commit succeeds. On any exception it logs the table, rolls
		/// back, shows the message and returns false, so the caller leaves the form open. On
		/// success, m_EntityPKColValue is refreshed from the saved row, which gives a newly
		/// inserted record its stored key.
		/// </summary>
		private bool EntityDataSave()
		{
			// Default method return value
			bool		bResult			= false;
			
			// Access Database Helper
			PTMDBAccess oDBAccess		= new PTMDBAccess();

			try
			{
				// Perform all entity data updating/inserting/deleting (represented by m_EntityData dataset)
				// inside of a transaction
				oDBAccess.TransactionStart();

				// The PropertyId field isnt loaded in any control, so needs to be assigned before saving
				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue;


				// Performs data processing of all tables in the EntityData dataset
				DataTable	dtResult				= oDBAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName,this);

				// Update the entity pk col value (usefull for new entities storage)
				m_EntityPKColValue				= dtResult.Rows[0][m_EntityPKColName].ToString();

				// Confirm all data processing if it worked
				oDBAccess.TransactionCommit();
		
				// Indicates that all data has been saved
				bResult							= true;
			}
			catch(Exception exc)
			{
				// Log error
				PTMCSession.LogEventToFile(exc,this.m_EntityData.Tables[this.m_EntityTableName]);

				// Cancel all data processing if error ocurred
				oDBAccess.TransactionRollBack();

				// Error message 
				MessageBox.Show(this,exc.Message, 
						PTMGUIDecorator.Instance.GetApplicationTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
			}	
			
			// Unallocate resources
			oDBAccess				= null;
			
			// Return method result
			return bResult;
		}

		protected override void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e)
		{
			// Toolbar items without a Tag are ignored.
			if(e.Item.Tag == null)
				return;

			try
			{
				// The wait cursor is restored in finally, including on the early return when
				// validation fails.
				this.Cursor			= Cursors.WaitCursor;

				// Do these each time you handle events on the toolbar
				this.Validate();

				// Indicador que controla se deve gravar entidade ou nao
				bool	bDoSave		= false;


				//Toolbar-default actions here
				switch(e.Item.Tag.ToString())
				{
					case "1014":
						Close();
						break;
					case "1011":
						bDoSave		= true;
						break;
					case "1012":
						bDoSave		= true;
						break;			
					case "1160":
						HelpHandle(this.Tag.ToString());
						break;
					default:
						// An unrecognised tag throws; the catch below shows it as an error
						// message.
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");			
				}

				// Grava a entidade
				if(bDoSave)
				{
					// If form-level validation fails, nothing is written and the dialog stays
					// open.
					if(! PerformFormLevelValidation()) 
						return;


					// The form closes only after a successful save. On failure, EntityDataSave has
					// already shown its own message.
					if(EntityDataSave())
					{
						Close();
					}
				}
			}
			catch (Exception exc)
			{
				// Reports exceptions from Close, HelpHandle or an unknown tag; save errors are
				// handled inside EntityDataSave.
				MessageBox.Show(this,exc.Message, 
					PTMGUIDecorator.Instance.GetApplicationTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor			= Cursors.Default;
			}
		}
	}
}

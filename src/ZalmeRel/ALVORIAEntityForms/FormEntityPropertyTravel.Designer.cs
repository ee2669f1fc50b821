namespace ZalmeRel.ALVORIAEntityForms
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;

    using ZalmeRel.ALVORIAEntityForms;

    using AlteRix.ALVORIAEntity;
    using AlteRix.PTMUI;
    using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
    using AlteRix.PTMUtils.PTMUtilsCommon;
    using AlteRix.PTMUtils.PTMUtilsGUI;

    using DevExpress.XtraEditors;

    public class FormEntityPropertyTravel : FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		private AlteRix.PTMUI.UIPanel UIPanel2;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SpinEdit spinEditSrc;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UILookUpSelector UILookUpSelector1;
		private System.ComponentModel.Container components = null;

		public FormEntityPropertyTravel()
		{
			InitializeComponent();
			m_EntityTableName = "Travel";
			m_EntityPKColName = "TravelId";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            this.label2 = new System.Windows.Forms.Label();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.UILookUpSelector1 = new AlteRix.PTMUI.UILookUpSelector();
            this.label16 = new System.Windows.Forms.Label();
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
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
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
            this.UIPanel2.Controls.Add(this.label2);
            this.UIPanel2.Controls.Add(this.dateEdit2);
            this.UIPanel2.Controls.Add(this.UILookUpSelector1);
            this.UIPanel2.Controls.Add(this.label16);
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 16);
            this.label2.TabIndex = 4;
            this.label2.Tag = "Travel.DatePaid";
            this.label2.Text = "Travel.DatePaid";
            // 
            // dateEdit2
            // 
            this.dateEdit2.Location = new System.Drawing.Point(10, 116);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.AutoHeight = false;
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Size = new System.Drawing.Size(120, 21);
            this.dateEdit2.StyleController = this.styleControllerInputText;
            this.dateEdit2.TabIndex = 5;
            this.dateEdit2.Tag = "Travel.DatePaid";
            // 
            // UILookUpSelector1
            // 
            this.UILookUpSelector1.EditValue = null;
            this.UILookUpSelector1.Location = new System.Drawing.Point(10, 26);
            this.UILookUpSelector1.Name = "UILookUpSelector1";
            this.UILookUpSelector1.Size = new System.Drawing.Size(220, 21);
            this.UILookUpSelector1.StyleControllerLookup = this.styleControllerInputText;
            this.UILookUpSelector1.TabIndex = 1;
            this.UILookUpSelector1.Tag = "Travel.TravelTypeId";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(7, 10);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(105, 16);
            this.label16.TabIndex = 0;
            this.label16.Tag = "Travel.TravelTypeId";
            this.label16.Text = "Travel.TravelTypeId";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 16);
            this.label4.TabIndex = 2;
            this.label4.Tag = "Travel.Cost";
            this.label4.Text = "Travel.Cost";
            // 
            // memoEdit1
            // 
            this.memoEdit1.EditValue = "Travel.Notes";
            this.memoEdit1.Location = new System.Drawing.Point(10, 161);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(220, 67);
            this.memoEdit1.StyleController = this.styleControllerInputText;
            this.memoEdit1.TabIndex = 6;
            this.memoEdit1.Tag = "Travel.Notes";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(7, 145);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(68, 16);
            this.label12.TabIndex = 6;
            this.label12.Tag = "Travel.Notes";
            this.label12.Text = "Travel.Notes";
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
            this.spinEditSrc.Size = new System.Drawing.Size(120, 21);
            this.spinEditSrc.StyleController = this.styleControllerInputNumber;
            this.spinEditSrc.TabIndex = 3;
            this.spinEditSrc.Tag = "Travel.Cost";
            // 
            // UICaption1
            // 
            this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
            this.UICaption1.Location = new System.Drawing.Point(5, 5);
            this.UICaption1.Name = "UICaption1";
            this.UICaption1.Size = new System.Drawing.Size(384, 20);
            this.UICaption1.TabIndex = 0;
            this.UICaption1.TabStop = false;
            this.UICaption1.Tag = "4011";
            // 
            // FormEntityPropertyTravel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(394, 295);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEntityPropertyTravel";
            this.Tag = "4011";
            this.Text = "4011";
            this.Load += new System.EventHandler(this.FormEntityPropertyTravel_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		// -------------------------------
		private void FormEntityPropertyTravel_Load(object sender, System.EventArgs e)
		{
			DecorateLayout();

			SpinMaxMinValue(this.spinEditSrc, -999999999, 999999999, true);

			CreateToolbar(UIPanel1);

			UILookUpSelector1.EntityCanEditEntries = true ;
			UILookUpSelector1.BindLookUpToDataTable("TravelType", "TravelTypeId", "TravelTypeId", "Description", null, null);

			EntityDataLoad();
		}
		// -------------------------------
		private void EntityDataLoad()
		{
			PTMDBAccess l_DBAccess = new PTMDBAccess();
			DataTable l_EntityTable = l_DBAccess.TableDataLoad(m_EntityTableName, new PTMDBParameterSimple(m_EntityPKColName, m_EntityPKColValue), true);

			m_EntityData = new DataSet();
			m_EntityData.Tables.Add(l_EntityTable);
			
			BindControlsToData();
		}
		// -------------------------------
		private bool EntityDataSave()
		{
			bool l_Result = false;
			PTMDBAccess l_DBAccess = new PTMDBAccess();

			try
			{
				l_DBAccess.TransactionStart();

				m_EntityData.Tables[m_EntityTableName].Rows[0]["PropertyId"] = m_EntityFKColValue;
		        DataTable l_EntityTable = l_DBAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], m_EntityPKColName, this);
				m_EntityPKColValue = l_EntityTable.Rows[0][m_EntityPKColName].ToString();

				l_DBAccess.TransactionCommit();
				l_Result = true;
			}
			catch (Exception l_SaveException) 
			{
                PTMCSession.LogEventToFile(l_SaveException, m_EntityData.Tables[m_EntityTableName]);			
				l_DBAccess.TransactionRollBack();

				MessageBox.Show(this, l_SaveException.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			l_DBAccess = null;
			return l_Result;
		}
		// -------------------------------
		#region toolbar methods
		// -------------------------------
		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item.Tag == null)
				return;

			try
			{
				Cursor = Cursors.WaitCursor;
				Validate();

				bool l_DoCloseActiveWindow = false;

				switch (e.Item.Tag.ToString())
				{
					case "1014":		
						Close();
						break;
					case "1011":			
						l_DoCloseActiveWindow = true;
						break;
					case "1012":		
						l_DoCloseActiveWindow = true;
						break;
					case "1160":			
						HelpHandle(this.Tag.ToString());
						break;
					default:								
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}

				if (l_DoCloseActiveWindow)
				{	
					if (!PerformFormLevelValidation())
						return;

					if (EntityDataSave())
						Close();
				}
			}
			catch (Exception l_HandleException)
			{
				MessageBox.Show(this, l_HandleException.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		#endregion
	}
}

/*
 * A user control that edits a portfolio's report header: three text lines bound to the Portfolio
 * table, plus a logo held in a picture box. EntityDataLoad reads the single Portfolio row for a
 * key, binds the controls, and decodes the stored logo bytes or shows a default image.
 * EntityDataSave writes the current picture back as bytes, refreshes the session portfolio when it
 * is the same one, and saves the table inside a transaction. The button handlers are attached on
 * Load, and every handler that touches m_EntityData reads row 0, so a load must come first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using AlteRix.ALVORIAUtils;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityPortfolioReport : UCEntityBase
	{
		private UIGroupBox UIGroupBox1;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private UIGroupBox uiGroupBox2;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.TextEdit textEdit6;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		private System.ComponentModel.Container components = null;
		public UCEntityPortfolioReport()
		{
			InitializeComponent();

			// The save and button code use these two values to find the table and key column,
			// while EntityDataLoad loads "Portfolio" by literal name, so the two names must stay
			// equal.
			this.m_EntityPKColName = "PortfolioId";
			this.m_EntityTableName = "Portfolio";
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.UIGroupBox1 = new AlteRix.PTMUI.UIGroupBox();
			this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.uiGroupBox2 = new AlteRix.PTMUI.UIGroupBox();
			this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIGroupBox1.SuspendLayout();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// UIGroupBox1
			// 
			this.UIGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIGroupBox1.Controls.Add(this.simpleButton3);
			this.UIGroupBox1.Controls.Add(this.simpleButton1);
			this.UIGroupBox1.Controls.Add(this.pictureBox1);
			this.UIGroupBox1.Controls.Add(this.simpleButton2);
			this.UIGroupBox1.Location = new System.Drawing.Point(5, 5);
			this.UIGroupBox1.Name = "UIGroupBox1";
			this.UIGroupBox1.Size = new System.Drawing.Size(267, 214);
			this.UIGroupBox1.TabIndex = 0;
			this.UIGroupBox1.Tag = "1379";
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton3.Location = new System.Drawing.Point(180, 181);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(77, 24);
			this.simpleButton3.StyleController = this.styleControllerButton;
			this.simpleButton3.TabIndex = 2;
			this.simpleButton3.Tag = "1377";
			this.simpleButton3.Text = "1377";
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton1.Location = new System.Drawing.Point(8, 181);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(77, 24);
			this.simpleButton1.StyleController = this.styleControllerButton;
			this.simpleButton1.TabIndex = 0;
			this.simpleButton1.Tag = "1254";
			this.simpleButton1.Text = "1254";
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(8, 23);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(250, 150);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 11;
			this.pictureBox1.TabStop = false;
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton2.Location = new System.Drawing.Point(94, 181);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(77, 24);
			this.simpleButton2.StyleController = this.styleControllerButton;
			this.simpleButton2.TabIndex = 1;
			this.simpleButton2.Tag = "1365";
			this.simpleButton2.Text = "1365";
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiGroupBox2.Controls.Add(this.simpleButton5);
			this.uiGroupBox2.Controls.Add(this.memoEdit1);
			this.uiGroupBox2.Controls.Add(this.simpleButton4);
			this.uiGroupBox2.Controls.Add(this.label2);
			this.uiGroupBox2.Controls.Add(this.label1);
			this.uiGroupBox2.Controls.Add(this.textEdit1);
			this.uiGroupBox2.Controls.Add(this.label6);
			this.uiGroupBox2.Controls.Add(this.textEdit6);
			this.uiGroupBox2.Location = new System.Drawing.Point(280, 5);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(279, 214);
			this.uiGroupBox2.TabIndex = 1;
			this.uiGroupBox2.Tag = "1380";
			// 
			// simpleButton5
			// 
			this.simpleButton5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton5.Location = new System.Drawing.Point(106, 181);
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size(77, 24);
			this.simpleButton5.StyleController = this.styleControllerButton;
			this.simpleButton5.TabIndex = 3;
			this.simpleButton5.Tag = "1384";
			this.simpleButton5.Text = "1384";
			// 
			// memoEdit1
			// 
			this.memoEdit1.EditValue = "Portfolio.ReportLine3";
			this.memoEdit1.Location = new System.Drawing.Point(8, 126);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(262, 49);
			this.memoEdit1.StyleController = this.styleControllerInputText;
			this.memoEdit1.TabIndex = 2;
			this.memoEdit1.Tag = "Portfolio.ReportLine3";
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButton4.Location = new System.Drawing.Point(193, 181);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(77, 24);
			this.simpleButton4.StyleController = this.styleControllerButton;
			this.simpleButton4.TabIndex = 4;
			this.simpleButton4.Tag = "1383";
			this.simpleButton4.Text = "1383";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 110);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(111, 16);
			this.label2.TabIndex = 2;
			this.label2.Tag = "Portfolio.ReportLine3";
			this.label2.Text = "Portfolio.ReportLine3";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 65);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(111, 16);
			this.label1.TabIndex = 1;
			this.label1.Tag = "Portfolio.ReportLine2";
			this.label1.Text = "Portfolio.ReportLine2";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "Portfolio.ReportLine2";
			this.textEdit1.Location = new System.Drawing.Point(8, 81);
			this.textEdit1.Name = "textEdit1";
			// 
			// textEdit1.Properties
			// 
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Properties.MaxLength = 300;
			this.textEdit1.Size = new System.Drawing.Size(262, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 1;
			this.textEdit1.Tag = "Portfolio.ReportLine2";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(111, 16);
			this.label6.TabIndex = 0;
			this.label6.Tag = "Portfolio.ReportLine1";
			this.label6.Text = "Portfolio.ReportLine1";
			// 
			// textEdit6
			// 
			this.textEdit6.EditValue = "Portfolio.ReportLine1";
			this.textEdit6.Location = new System.Drawing.Point(8, 36);
			this.textEdit6.Name = "textEdit6";
			// 
			// textEdit6.Properties
			// 
			this.textEdit6.Properties.AutoHeight = false;
			this.textEdit6.Properties.MaxLength = 300;
			this.textEdit6.Size = new System.Drawing.Size(262, 21);
			this.textEdit6.StyleController = this.styleControllerInputText;
			this.textEdit6.TabIndex = 0;
			this.textEdit6.Tag = "Portfolio.ReportLine1";
			// 
			// UCEntityPortfolioReport
			// 
			this.Controls.Add(this.uiGroupBox2);
			this.Controls.Add(this.UIGroupBox1);
			this.DockPadding.All = 5;
			this.Name = "UCEntityPortfolioReport";
			this.Size = new System.Drawing.Size(577, 252);
			this.Load += new System.EventHandler(this.UCEntityPortfolioReport_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIGroupBox1.ResumeLayout(false);
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Entity Data Load Save Delete
		/// <summary>
		/// Handlers are attached here rather than in the designer code, so the buttons do nothing
		/// until the control's Load event has fired.
		/// </summary>
		private void UCEntityPortfolioReport_Load(object sender, System.EventArgs e)
		{
			simpleButton1.Click +=new EventHandler(simpleButton1_Click);
			simpleButton2.Click +=new EventHandler(simpleButton2_Click);
			simpleButton3.Click +=new EventHandler(simpleButton3_Click);
			simpleButton4.Click +=new EventHandler(simpleButton4_Click);
			simpleButton5.Click +=new EventHandler(simpleButton5_Click);
		}

		/// <summary>
		/// Lets the user choose an image file for the logo; cancelling keeps the current picture,
		/// and any failure shows resource message 5096 instead of throwing.
		/// </summary>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();

				openFileDialog1.CheckPathExists = true;
				openFileDialog1.InitialDirectory = ".";
				openFileDialog1.Filter = "Images (*.BMP;*.JPG;*.JPEG;*.JPE;*.PNG;*.TIFF)|*.BMP;*.JPG;*.JPEG;*.PNG;*.TIFF;*.JPE";

				if (openFileDialog1.ShowDialog(this) == DialogResult.Cancel)
					return;

				if ( openFileDialog1.FileName != null && openFileDialog1.FileName.Length != 0 )
					pictureBox1.Image = Image.FromFile( openFileDialog1.FileName );

			}
			catch
			{
				MessageBox.Show(this,PTMGUIDecorator.Instance.GetResourceDef("5096").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// After a Yes to resource prompt 5110, replaces the logo with the library's empty image. A
		/// later save stores that image as bytes, because only a null image skips the logo column.
		/// </summary>
		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MessageBox.Show(this,PTMGUIDecorator.Instance.GetResourceDef("5110").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

				pictureBox1.Image = PTMGUIDecorator.Instance.GraphicResourceLibrary.GetEmptyImage();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// After a Yes to prompt 5116, restores the default image, which is the same one
		/// EntityDataLoad shows when no logo is stored.
		/// </summary>
		private void simpleButton3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MessageBox.Show(this,PTMGUIDecorator.Instance.GetResourceDef("5116").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

				pictureBox1.Image = PTMGUIDecorator.Instance.GraphicResourceLibrary.GetMiscResource();

			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		public override bool EntityDataSave()
		{
			PTMDBAccess objAccess = new PTMDBAccess();
            try
            {
                if(!PerformFormLevelValidation())
                    return false;
                // Any failure converting the logo is swallowed, so the text lines are still saved.
                try
                {
                    if (pictureBox1.Image != null)
                        m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioReportLogo"] = PTMCHelpers.ConvertorImage2Bytes(pictureBox1.Image);
                }
                catch
                {
                }
                string portfolioID = m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioId"].ToString();
                
                // The session's portfolio is rebuilt from the edited row before the database
                // write, so the session holds the new values even if the commit below fails.
                if (PTMCSession.SessionInstance.Portfolio.PortfolioID.Equals(portfolioID)) 
                {
                    PTMCSession.SessionInstance.Portfolio = new PTMCPortfolio(m_EntityData.Tables[m_EntityTableName].Rows[0]);
                }

                objAccess.TransactionStart();
                objAccess.TableDataSave(m_EntityData.Tables[m_EntityTableName], this.m_EntityPKColName, this);
                objAccess.TransactionCommit();
            }
            catch
            {
                if (objAccess.TransactionIsRunning)
                    objAccess.TransactionRollBack();
                return false;
            }
			// Returns false when form validation or the save fails.
			return true;
		}

		/// <summary>
		/// Nothing is deleted here; the method always reports success.
		/// </summary>
		public override bool EntityDataDelete()
		{
			return true;
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			this.m_EntityPKColValue = primaryKeyValue;
			PTMDBAccess objAccess = new PTMDBAccess();
			// A fresh DataSet replaces any previously loaded one, and the controls are rebound to
			// it.
			DataTable objGlobals = objAccess.TableDataLoad("Portfolio", new PTMDBParameterSimple("PortfolioId", this.m_EntityPKColValue), true);
			this.m_EntityData = new DataSet();
			this.m_EntityData.Tables.Add(objGlobals);
			BindControlsToData();

            // A DBNull logo falls back to the default image; any other failure, such as an empty
            // result with no row 0, leaves the picture box as it was.
            try
            {
                if (m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioReportLogo"] != System.DBNull.Value)
                {
                    byte[] picData = (byte[])(m_EntityData.Tables[m_EntityTableName].Rows[0]["PortfolioReportLogo"]);
                    pictureBox1.Image = PTMCHelpers.ConvertorBytes2Image(picData);
                }
                else
                {
                    pictureBox1.Image = PTMGUIDecorator.Instance.GraphicResourceLibrary.GetMiscResource();
                }
            }
            catch
            { 
            }
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout ();
		}

		#endregion

		/// <summary>
		/// Overwrites the three report lines with fixed default text and saves at once. The save's
		/// result is ignored, and exceptions, such as no loaded row, are swallowed.
		/// </summary>
		private void simpleButton4_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_EntityData.Tables[m_EntityTableName].Rows[0]["ReportLine1"] = "Example Lettings Suite - Reports Made Simple";
				m_EntityData.Tables[m_EntityTableName].Rows[0]["ReportLine2"] = "http://www.lettings-suite.example/";
				m_EntityData.Tables[m_EntityTableName].Rows[0]["ReportLine3"] = "";
				this.EntityDataSave();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Blanks all three report lines to empty strings rather than DBNull, then saves at once,
		/// ignoring the result just as the handler above does.
		/// </summary>
		private void simpleButton5_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_EntityData.Tables[m_EntityTableName].Rows[0]["ReportLine1"] = "";
				m_EntityData.Tables[m_EntityTableName].Rows[0]["ReportLine2"] = "";
				m_EntityData.Tables[m_EntityTableName].Rows[0]["ReportLine3"] = "";
				this.EntityDataSave();
			}
			catch
			{
			}

		}

	}
}

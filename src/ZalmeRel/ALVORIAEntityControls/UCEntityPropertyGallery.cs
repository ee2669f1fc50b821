/*
 * Manages the photo gallery of one property. The grid lists the PropertyGallery rows, and the
 * picture box previews the focused row's file. Add and Delete share one click handler that
 * dispatches on the button's Tag and then reloads. Adding checks the file is a picture, copies it
 * into GalleryFolder under a new unique name and inserts a row. Deleting removes the row first and
 * the file afterwards. Every change is committed at once, so the entity save and delete hooks do
 * nothing.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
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
	/// <summary>
	/// Photo gallery of a property: PropertyGallery rows name the picture files kept in the
	/// gallery folder beside the program, where the backup zips them.
	/// </summary>
	public class UCEntityPropertyGallery : UCEntityBase
	{
		private UIButtonBar UIButtonBar1;
		private SimpleButton simpleButtonAdd;
		private SimpleButton simpleButtonDelete;
		private DevExpress.XtraGrid.GridControl gridControlGallery;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components = null;

		public UCEntityPropertyGallery()
		{
			InitializeComponent();

			// The table name also selects the grid layout in DecorateLayout.
			m_EntityTableName	= "PropertyGallery";
			m_EntityPKColName	= "PropertyGalleryId";
		}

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
		private void InitializeComponent()
		{
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonDelete = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
			this.gridControlGallery = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlGallery)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			this.UIButtonBar1.Controls.Add(this.simpleButtonDelete);
			this.UIButtonBar1.Controls.Add(this.simpleButtonAdd);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Bottom = 1;
			this.UIButtonBar1.DockPadding.Left = 1;
			this.UIButtonBar1.DockPadding.Right = 1;
			this.UIButtonBar1.DockPadding.Top = 2;
			this.UIButtonBar1.Location = new System.Drawing.Point(5, 276);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(520, 30);
			this.UIButtonBar1.TabIndex = 2;
			this.simpleButtonDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonDelete.Location = new System.Drawing.Point(443, 7);
			this.simpleButtonDelete.Name = "simpleButtonDelete";
			this.simpleButtonDelete.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonDelete.StyleController = this.styleControllerButton;
			this.simpleButtonDelete.TabIndex = 1;
			this.simpleButtonDelete.Tag = "1049";
			this.simpleButtonDelete.Text = "1049";
			this.simpleButtonAdd.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			this.simpleButtonAdd.Location = new System.Drawing.Point(358, 7);
			this.simpleButtonAdd.Name = "simpleButtonAdd";
			this.simpleButtonAdd.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonAdd.StyleController = this.styleControllerButton;
			this.simpleButtonAdd.TabIndex = 0;
			this.simpleButtonAdd.Tag = "1047";
			this.simpleButtonAdd.Text = "1047";
			this.gridControlGallery.Dock = System.Windows.Forms.DockStyle.Left;
			this.gridControlGallery.EmbeddedNavigator.Name = "";
			this.gridControlGallery.Location = new System.Drawing.Point(5, 5);
			this.gridControlGallery.MainView = this.gridView1;
			this.gridControlGallery.Name = "gridControlGallery";
			this.gridControlGallery.Size = new System.Drawing.Size(220, 271);
			this.gridControlGallery.TabIndex = 0;
			this.gridView1.GridControl = this.gridControlGallery;
			this.gridView1.Name = "gridView1";
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(225, 5);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(300, 271);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.gridControlGallery);
			this.Controls.Add(this.UIButtonBar1);
			this.DockPadding.Left = 5;
			this.DockPadding.Right = 5;
			this.DockPadding.Top = 5;
			this.Name = "UCEntityPropertyGallery";
			this.Size = new System.Drawing.Size(530, 306);
			this.Load += new System.EventHandler(this.UCEntityPropertyGallery_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlGallery)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>The folder that the backup zips: gallery beside the program.</summary>
		public static string GalleryFolder
		{
			// The folder is built from the session's application root each time it is read.
			get { return PTMCSession.SessionInstance.ApplicationRootFolder + @"\gallery"; }
		}

		private void UCEntityPropertyGallery_Load(object sender, EventArgs e)
		{
			this.simpleButtonAdd.Click		+= new EventHandler(this.EventHandlerButtonClick);
			this.simpleButtonDelete.Click	+= new EventHandler(this.EventHandlerButtonClick);
			this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
		}

		public override bool EntityDataSave()
		{
			return true;
		}

		public override bool EntityDataDelete()
		{
			return true;
		}

		public override void EntityDataLoad(string primaryKeyValue)
		{
			// The key is only stored. The list is selected by m_EntityFKColValue, the property,
			// and sorted by description.
			m_EntityPKColValue	= primaryKeyValue;

			PTMDBAccess	dbAccess	= new PTMDBAccess();
			DataTable	dt			= dbAccess.TableDataLoadFreeSQL(@"
	select
		*
	from
		PropertyGallery
	where
		PropertyGalleryPropertyId = @PARAM_1
	order by
		PropertyGalleryDesc
	", m_EntityTableName, new ArrayList(new string[]{m_EntityFKColValue}));

			FillGridWithData(this.gridControlGallery, dt, true);
			// Delete is enabled only when there are rows. The preview then shows whichever row the
			// grid focuses after filling.
			this.simpleButtonDelete.Enabled	= (dt.Rows.Count != 0);
			ShowSelectedPicture();
		}

		public override void DecorateLayout()
		{
			base.DecorateLayout ();

			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControlGallery, this.m_EntityTableName, false);
		}

		private void EventHandlerButtonClick(Object sender, EventArgs e)
		{
			SimpleButton sButton	= sender as SimpleButton;
			if(sButton.Tag == null)
				return;

			if(!TestForExistingRecord())
				return;

			// These cases must match the Tag values set on the buttons in InitializeComponent. Any
			// other tag reaches the default branch and throws.
			switch(sButton.Tag.ToString())
			{
				case "1047":
					PictureAdd();
					break;
				case "1049":
					PictureDelete();
					break;
				default: throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
			// The list is reloaded after either action, even when the user cancelled.
			EntityDataLoad(m_EntityPKColValue);
		}

		/// <summary>
		/// Copies the chosen picture into the gallery folder under a new file name and records it.
		/// </summary>
		private void PictureAdd()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = 
				"Images (*.BMP;*.JPG;*.JPEG;*.GIF;*.PNG)|*.BMP;*.JPG;*.JPEG;*.GIF;*.PNG|All files (*.*)|*.*";
			if(dlg.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel) 
				return;
			PictureAdd(dlg.FileName);
		}

		public void PictureAdd(string sourceFile)
		{
			// Only a file that loads as a picture joins the gallery.
			using (Image test = LoadPicture(sourceFile)) {}

			if (!Directory.Exists(GalleryFolder))
				Directory.CreateDirectory(GalleryFolder);

			// Example: "photo.JPG" becomes 32 hex digits plus ".jpg". Two source files with the
			// same name therefore never clash, and the original name is kept as the description.
			string fileName	= Guid.NewGuid().ToString("N") + Path.GetExtension(sourceFile).ToLower();
			File.Copy(sourceFile, GalleryFolder + @"\" + fileName);

			PTMDBAccess	dbAccess	= new PTMDBAccess();
			try
			{
				dbAccess.TransactionStart();
				// The load with an empty key and true is relied on to return one row, Rows[0], to
				// fill as the new record.
				DataTable dt	= dbAccess.TableDataLoad(m_EntityTableName, 
					new PTMDBParameterSimple(m_EntityPKColName, ""), true);
				string desc		= Path.GetFileName(sourceFile);
				dt.Rows[0]["PropertyGalleryPropertyId"]	= m_EntityFKColValue;
				dt.Rows[0]["PropertyGalleryName"]		= fileName;
				// The description keeps at most the first 255 characters of the source file name.
				dt.Rows[0]["PropertyGalleryDesc"]		= desc.Length > 255 ? desc.Substring(0, 255) : desc;
				dbAccess.TableDataSave(dt, m_EntityPKColName, this);
				dbAccess.TransactionCommit();
			}
			catch
			{
				// The copied file is removed so that no file is left without a row. The exception
				// is then rethrown to the click handler, which does not catch it.
				dbAccess.TransactionRollBack();
				File.Delete(GalleryFolder + @"\" + fileName);
				throw;
			}
		}

		/// <summary>Removes the selected picture's row and its file, after the user confirms.</summary>
		private void PictureDelete()
		{
			// The key and file name are read before deleting, while the row is still focused. With
			// no key, nothing happens.
			string key		= GetEntityColumnValue(this.gridControlGallery, m_EntityPKColName);
			string fileName	= GetEntityColumnValue(this.gridControlGallery, "PropertyGalleryName");
			if(key.Length == 0)
				return;
			// The confirmation text is looked up under resource key 1450.
			if(!ConfirmDelete(PTMGUIDecorator.Instance.GetResourceDef("1450").resourceText))
				return;

			PTMDBAccess	dbAccess	= new PTMDBAccess();
			try
			{
				dbAccess.TransactionStart();
				dbAccess.TableDataDelete(m_EntityTableName, m_EntityPKColName, 
					new PTMDBParameterSimple(m_EntityPKColName, key), this);
				dbAccess.TransactionCommit();
			}
			catch (Exception ee)
			{
				dbAccess.TransactionRollBack();
				MessageBox.Show(this, ee.Message, PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// If the row cannot be deleted, the file is kept, so the row and its file still
				// match.
				return;
			}
			this.pictureBox1.Image = null;
			// The file is deleted only after the row delete has committed. A file already missing
			// is simply skipped.
			if(fileName.Length > 0 && File.Exists(GalleryFolder + @"\" + fileName))
				File.Delete(GalleryFolder + @"\" + fileName);
		}

		private static Image LoadPicture(string path)
		{
			// The picture is copied out of the stream, so the file stays free to delete.
			using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
			using (Image img = Image.FromStream(ms))
			{
				// An image from Image.FromStream needs its stream for as long as it lives. Copying
				// it into a new Bitmap lets both the stream and the source image be disposed here.
				return new Bitmap(img);
			}
		}

		private void ShowSelectedPicture()
		{
			// The old image is detached from the picture box before it is disposed, so the box
			// never paints a disposed image.
			Image old = this.pictureBox1.Image;
			this.pictureBox1.Image = null;
			if (old != null) old.Dispose();

			string fileName = GetEntityColumnValue(this.gridControlGallery, "PropertyGalleryName");
			// When no row is focused or the file is missing, the preview stays empty.
			if (fileName.Length == 0 || !File.Exists(GalleryFolder + @"\" + fileName))
				return;
			// A file that fails to load also leaves the preview empty instead of raising an error.
			try
			{
				this.pictureBox1.Image = LoadPicture(GalleryFolder + @"\" + fileName);
			}
			catch
			{
			}
		}

		private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Each change of the focused row reloads the preview from disk.
			ShowSelectedPicture();
		}
	}
}

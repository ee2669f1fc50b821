/*
 * Hosts a DevExpress chart inside decorated panels and gives it a toolbar for switching the
 * chart's appearance, exporting, printing and closing the form. A derived form sets the data
 * through the write-only properties and then calls InitGUI with its chart control. InitGUI stores
 * the chart and routes every toolbar item to one click handler, which acts on the item's Tag. On
 * load the form is decorated and the "Show Labels" check box is hooked up to show or hide the
 * labels of each series. Until InitGUI runs, chartControl1 is null, and ExportTo returns early in
 * that case.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using ZalmeRel.PTMReports;

using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Printing;
using DevExpress.XtraBars;

namespace ZalmeRel.ALVORIAReports.ReportForms
{
	/// <summary>
	/// Base form for graphic (chart) reports.
	/// </summary>
	public class FormGraphicReportBase : AlteRix.ALVORIAEntity.FormBase
	{
		protected AlteRix.PTMUI.UIPanel UIPanel1;
		protected AlteRix.PTMUI.UIPanel UIPanel2;
		
		private DevExpress.XtraCharts.ChartControl chartControl1;

		private DevExpress.XtraBars.BarManager m_BarManager;
		private AlteRix.PTMUI.UICaption UICaption1;
		/// <summary>
		/// The report inputs are protected so derived forms can read them; this class only stores
		/// them through the setters below.
		/// </summary>
		protected ReportParameter	    m_reportParameter 	= null;
		protected System.Data.DataTable m_helperData 		= null;
		protected System.Data.DataTable	m_data 				= null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The click handler compares each item's Tag with these strings, so they have to match the
		/// values the decorator puts on the export and print items.
		/// </summary>
		const string EXPORT_PDF = "Export To PDF Document";
		const string EXPORT_BMP = "Export To BMP Image";
		const string EXPORT_JPG = "Export To JPG Image";
		const string EXPORT_PNG = "Export To PNG Image";
		const string EXPORT_PRN = "Print";

		public FormGraphicReportBase()
		{
			InitializeComponent();
		}

		public DataTable ReportData
		{
			set { m_data = value;}
		}

		public ReportParameter ReportParameters
		{
			set {m_reportParameter = value;}
		}

		public DataTable ReportHelperData
		{
			set{m_helperData = value;}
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
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.UIPanel2 = new AlteRix.PTMUI.UIPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.UIPanel1.SuspendLayout();
			this.UIPanel2.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.UIPanel2);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(638, 503);
			this.UIPanel1.TabIndex = 1;
			// 
			// UIPanel2
			// 
			this.UIPanel2.BackColor = System.Drawing.Color.White;
			this.UIPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel2.Controls.Add(this.panel2);
			this.UIPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel2.DockPadding.All = 6;
			this.UIPanel2.Location = new System.Drawing.Point(0, 0);
			this.UIPanel2.Name = "UIPanel2";
			this.UIPanel2.Size = new System.Drawing.Size(638, 503);
			this.UIPanel2.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.checkEdit1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(6, 6);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(626, 40);
			this.panel2.TabIndex = 2;
			// 
			// checkEdit1
			// 
			this.checkEdit1.EditValue = true;
			this.checkEdit1.Location = new System.Drawing.Point(11, 11);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "Show Labels";
			this.checkEdit1.Size = new System.Drawing.Size(105, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 5;
			this.checkEdit1.Tag = "";
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(638, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "4062";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(648, 533);
			this.panel1.TabIndex = 2;
			// 
			// FormGraphicReportBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(648, 533);
			this.Controls.Add(this.panel1);
			this.Name = "FormGraphicReportBase";
			this.Tag = "4060";
			this.Text = "4060";
			this.Load += new System.EventHandler(this.FormGraphicReport_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.UIPanel1.ResumeLayout(false);
			this.UIPanel2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}		
		#endregion

		private void FormGraphicReport_Load(object sender, System.EventArgs e)
		{
			// Skips decoration and event wiring when the form is opened in the designer.
			if (DesignMode) return;

			AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator gvd = 
				AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance;
			gvd.DecorateForm(this, false);

			// The handler is attached here, after InitializeComponent, so the designer's EditValue
			// = true does not raise a label change.
			checkEdit1.CheckedChanged += new EventHandler(this.checkEdit1_CheckedChanged);
		}

		/// <summary>
		/// Must be called by the derived form once its chart exists. Each CreateMenu call receives
		/// the BarManager and returns it, so all three menus end up on the same manager. The first
		/// menu lists the chart's appearance names, the second the export and print captions, and
		/// the third, "1014", closes the form.
		/// </summary>
		protected void InitGUI(ChartControl chartControl)
		{
			AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator gvd = 
				AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance;

			chartControl1 = chartControl;
		
			//Create a menu item for each appearance specific to the current chart type.
			//
			m_BarManager			=  gvd.CreateMenu(UIPanel1, m_BarManager,
				"3092",new ArrayList(chartControl1.GetAppearanceNames()),null);

			//Create a menu item for exports and print.
			//
			m_BarManager			=  gvd.CreateMenu(UIPanel1, m_BarManager,
				"3093",new ArrayList(new string[]{EXPORT_PDF,EXPORT_BMP,EXPORT_JPG,EXPORT_PNG,EXPORT_PRN})
				,new ArrayList(new object[]{false,true,false,false,true,true}));

			//Create a menu item for closing the interaction form.
			//
			m_BarManager			=  gvd.CreateMenu(UIPanel1, m_BarManager,
				"1014",null,null);

			// The caption text and its 16-pixel icon come from the resource named by this form's
			// Tag, which is "4060" unless a derived form changes it.
			UICaption1.Text				=	gvd.GetResourceDef(Tag.ToString()).resourceText;
			UICaption1.Image			=	gvd.GraphicResourceLibrary.GetImage16(
				gvd.GetResourceDef(Tag.ToString()).resourceImageIndex);

			this.Text					= UICaption1.Text;

			//Assign a common event handler to all toolbar items.
			//
			for (int i=0;i<m_BarManager.Items.Count;i++)
			{
				m_BarManager.Items[i].ItemClick+= new ItemClickEventHandler(
					EventHandlerToolbarItemClicked2);
			}
		}

		/// <summary>
		/// Runs a linear, case-sensitive exact match against the current chart's appearance names.
		/// </summary>
		private bool isChartStyle(string cStyle)
		{
			foreach (string sname in chartControl1.GetAppearanceNames())
			{
				if (sname.Equals(cStyle)) return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a full file name chosen by the user with the Save File dialog.
		/// </summary>
		private string ShowSaveFileDialog(string title, string filter)
		{
			SaveFileDialog dialog	= new SaveFileDialog();
			string caption 			= Application.ProductName;
			int pos					= caption.LastIndexOf(".") + 1;

			if (pos > 0)
				caption				= caption.Substring(pos, caption.Length - pos);

			dialog.Title			= title;
			dialog.FileName			= "";
			dialog.Filter			= filter;

			// Returns an empty string when the dialog is cancelled, and ExportTo treats that as
			// nothing to do.
			return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
		}

		private void ExportTo(string title, string filter, string exportFormat, System.Drawing.Imaging.ImageFormat format, bool checkPrinterAvailable)
		{
             
			if (chartControl1== null)
				return;

			string path = ShowSaveFileDialog(title, filter);

			if (path != "")
			{
				Cursor currentCursor	= Cursor.Current;
				Cursor.Current			= Cursors.WaitCursor;
				switch (exportFormat)
				{
					case "HTML":
						chartControl1.ExportToHtml(path);
						break;
					case "MHT":
						chartControl1.ExportToMht(path);
						break;
					case "PDF":
						// PDF output is taken from a clone set to a fixed 620×400 undocked size.
						// This keeps the on-screen chart from being resized, and the using block
						// disposes the clone afterwards.
						using (ChartControl clone = (ChartControl)chartControl1.Clone())
						{							
							clone.Dock = DockStyle.None;
							clone.Width = 620;
							clone.Height = 400;
							clone.ExportToPdf(path); 
						}
						break;
					case "XLS":
						chartControl1.ExportToXls(path);
						break;
					case "IMAGE":
						// format is only used in this branch. An exportFormat that matches no case
						// writes nothing.
						chartControl1.ExportToImage(path, format);
						break;
				}
				Cursor.Current		= currentCursor;
			}
		}

		/// <summary>
		/// Toolbar item click event handler.
		/// </summary>
		private void EventHandlerToolbarItemClicked2(object sender, ItemClickEventArgs e)
		{
			try
			{
				// Items without a Tag are ignored.
				if (e.Item.Tag == null) return; //Don't want to catch serie view changes

				string tag = e.Item.Tag.ToString();

				if (tag == "1014")
				{
					this.Close();
					return;
				}

				//Assign apparence style:
				if (isChartStyle(tag))
				{
					chartControl1.AppearanceName = tag;
				}
				
				if (tag.Equals(EXPORT_BMP))
					ExportTo("Bitmap Image", "BMP Images (*.bmp)|*.bmp", "IMAGE", System.Drawing.Imaging.ImageFormat.Bmp, false);

				if (tag.Equals(EXPORT_JPG))
					ExportTo("JPEG Image", "JPEG Images (*.jpg; *.jpeg)|*.jpg; *.jpeg", "IMAGE", System.Drawing.Imaging.ImageFormat.Jpeg, false);

				if (tag.Equals(EXPORT_PDF))
					ExportTo("PDF Document", "PDF Documents (*.pdf)|*.pdf;", "PDF", null, false);

				if (tag.Equals(EXPORT_PNG))
					ExportTo("PNG Image", "PNG Images (*.png)|*.png", "IMAGE", System.Drawing.Imaging.ImageFormat.Png, false);

				// Prints only after the user answers Yes to the prompt from resource "4067"; Zoom
				// scales the chart to fit the page.
				if (tag.Equals(EXPORT_PRN))
					if (MessageBox.Show(this, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("4067").resourceText, AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						chartControl1.Print(PrintSizeMode.Zoom);

			}
			catch (Exception ex)
			{
				// Any failure, such as a file write error, is shown as an error box rather than
				// being passed on.
				MessageBox.Show(this,ex.Message,AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle,MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}

		private void checkEdit1_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
                // Applies the check box state to every series label. Exceptions are swallowed, for
                // example when no chart has been assigned yet.
                foreach (DevExpress.XtraCharts.Series s in chartControl1.Series)
				{
					s.Label.Visible = checkEdit1.Checked;
				}
			}
			catch {}
		}
	}

}

/*
 * Shows an ActiveReports report in a viewer inside a form, with a toolbar of export and close
 * buttons. On Load, the form decorates itself, builds the toolbar chosen by the constructor flags,
 * wires every bar item to one click handler, then loads the layout and runs the report. Layouts
 * come either from base64 files under the PTMRep folder beside the executable, named by
 * ReportName, or from a hashtable of base64 strings keyed "MAIN" and by subreport tag. ReportData
 * must be set before the form loads, and ReportName must also be set when no hashtable is given.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Management;

using PTMUI = AlteRix.PTMUI;
using PTMEntity = AlteRix.ALVORIAEntity;
using PTMUtilsCommon = AlteRix.PTMUtils.PTMUtilsCommon;
using PTMUtilsGUI = AlteRix.PTMUtils.PTMUtilsGUI;

using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Export.Html;
using DataDynamics.ActiveReports.Export.Pdf;
using DataDynamics.ActiveReports.Export.Xls;
using DataDynamics.ActiveReports.Export.Rtf;

namespace ZalmeRel.ALVORIAReports.ReportForms
{
	/// <summary>
	/// Subclasses can override FormReport_Format to act on each detail section of every bound
	/// subreport.
	/// </summary>
	public class FormReport: PTMEntity.FormBase
	{	
		protected DataDynamics.ActiveReports.Viewer.Viewer viewer1;
		protected string m_ReportName="";
		protected string m_ReportRootFolderPath="";
		/// <summary>
		/// Holds the last report built by ReportLoadAndPrepare; before Load it is a fresh, empty
		/// report.
		/// </summary>
		protected ActiveReport3 m_acticeReport = new ActiveReport3();
		/// <summary>
		/// Owned by the form once assigned: Dispose disposes it, and ReportLoadAndPrepare may add a
		/// blank row to its first table.
		/// </summary>
		protected DataSet m_ReportData;
		private DevExpress.XtraBars.BarManager m_BarManager;
		/// <summary>
		/// Checked first in Load, so it wins over m_isLegalDocument when both are true.
		/// </summary>
		private bool m_exportPDFOnly;
		private bool m_isLegalDocument;
		/// <summary>
		/// When set, layouts are read from this table of base64 strings instead of files: the key
		/// "MAIN" for the main report and the subreport tags for subreports.
		/// </summary>
		private Hashtable m_htReportLayouts; 
		private System.Windows.Forms.Panel panel1;
		private PTMUI.UICaption UICaption1;
		private PTMUI.UIPanel uiPanel1;
		private PTMUI.UIPanel uiPanel2;
		private System.ComponentModel.Container components = null;
		private System.Drawing.Image m_img;

		public FormReport(bool exportToPDFOnly)
		{
			InitializeComponent();
			m_ReportRootFolderPath = Application.StartupPath+"\\PTMRep\\";
			// Collapses a doubled backslash, which appears when StartupPath already ends in one,
			// e.g. "C:\" gives "C:\\PTMRep\", which becomes "C:\PTMRep\".
			m_ReportRootFolderPath = m_ReportRootFolderPath.Replace("\\\\","\\");
			m_exportPDFOnly = exportToPDFOnly;
		}

		public FormReport(bool exportToPDFOnly, bool isLegalDocument)
		{
			m_isLegalDocument = isLegalDocument;
			InitializeComponent();
			m_ReportRootFolderPath = Application.StartupPath+"\\PTMRep\\";
			m_ReportRootFolderPath = m_ReportRootFolderPath.Replace("\\\\","\\");
			m_exportPDFOnly = exportToPDFOnly;
		}

		/// <summary>
		/// Leaves m_ReportRootFolderPath empty and forces the PDF-only toolbar; ReportName is not
		/// needed because every layout comes from the hashtable.
		/// </summary>
		public FormReport(Hashtable reportXMLDataHashTable)
		{
			InitializeComponent();
			m_htReportLayouts = reportXMLDataHashTable;
			m_exportPDFOnly = true;
		}

		public FormReport()
		{
			InitializeComponent();
			m_ReportRootFolderPath = Application.StartupPath+"\\PTMRep\\";
			m_ReportRootFolderPath = m_ReportRootFolderPath.Replace("\\\\","\\");
		}
		
		public string ReportName
		{
			get { return m_ReportName; }
			set { m_ReportName = value; }
		}

		public DataSet ReportData
		{
			get { return m_ReportData; }
			set
			{
				m_ReportData = value;
			}
		}

		//======================================================================================
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}

			// Dispose image
			if(m_img != null) { m_img.Dispose(); }
			m_img = null;
    
			// The data set passed through ReportData is disposed with the form, so callers must
			// not reuse it afterwards.
			if(m_ReportData != null) { m_ReportData.Dispose(); }
			m_ReportData = null;
    
			// Dispose report viewer and its document
			if(viewer1 != null)
			{
				// The viewer may have no Document if the report never ran.
				if(viewer1.Document != null)
				{
					// This is the document produced by aReport.Run; it is disposed before the
					// viewer that shows it.
					viewer1.Document.Dispose();
					viewer1.Document = null;
				}
				viewer1.Dispose();
				viewer1 = null;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormReport));
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.uiPanel2 = new AlteRix.PTMUI.UIPanel();
			this.viewer1 = new DataDynamics.ActiveReports.Viewer.Viewer();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.panel1.SuspendLayout();
			this.uiPanel1.SuspendLayout();
			this.uiPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(781, 616);
			this.panel1.TabIndex = 2;
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.uiPanel2);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(771, 586);
			this.uiPanel1.TabIndex = 9;
			// 
			// uiPanel2
			// 
			this.uiPanel2.BackColor = System.Drawing.Color.White;
			this.uiPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel2.Controls.Add(this.viewer1);
			this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel2.DockPadding.All = 1;
			this.uiPanel2.Location = new System.Drawing.Point(0, 0);
			this.uiPanel2.Name = "uiPanel2";
			this.uiPanel2.Size = new System.Drawing.Size(771, 586);
			this.uiPanel2.TabIndex = 10;
			// 
			// viewer1
			// 
			this.viewer1.BackColor = System.Drawing.SystemColors.Control;
			this.viewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewer1.Location = new System.Drawing.Point(1, 1);
			this.viewer1.Name = "viewer1";
			this.viewer1.ReportViewer.CurrentPage = 0;
			this.viewer1.ReportViewer.MultiplePageCols = 3;
			this.viewer1.ReportViewer.MultiplePageRows = 2;
			this.viewer1.Size = new System.Drawing.Size(769, 584);
			this.viewer1.TabIndex = 0;
			this.viewer1.TableOfContents.Text = "Table Of Contents";
			this.viewer1.TableOfContents.Width = 200;
			this.viewer1.Toolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(771, 20);
			this.UICaption1.TabIndex = 8;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "1140";
			// 
			// FormReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(781, 616);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormReport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "4030";
			this.Text = "4030";
			this.Load += new System.EventHandler(this.FormReport_Load);
			this.panel1.ResumeLayout(false);
			this.uiPanel1.ResumeLayout(false);
			this.uiPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormReport_Load(object sender, System.EventArgs e)
		{
			// Return here if we are in design mode into visual studio.
			if(DesignMode == true) 
				return;

			// A bar manager is created only if none exists yet, then handed to DecorateToolbar
			// together with the tag and shortcut lists below.
			if(m_BarManager == null) { m_BarManager = new DevExpress.XtraBars.BarManager();	}

			// Decorate the report form
			PTMUtilsGUI.PTMGUIDecorator oPTMGUIDecorator = PTMUtilsGUI.PTMGUIDecorator.Instance;
			oPTMGUIDecorator.DecorateForm(this,false);

			// Button sets by mode: PDF-only gets 1468 and 1014; legal documents get all four
			// export tags plus 1014; otherwise the three non-PDF exports plus 1014. Each shortcut
			// list pairs one to one with its tag list.
			if(m_exportPDFOnly == true)
			{
				// Decorate Toolbar export pdf button(1468)
				// => and hide the others
				oPTMGUIDecorator.DecorateToolbar(m_BarManager, new ArrayList(new string[]{"1468","1014"}), 
					new ArrayList(new object[]{Shortcut.Ctrl1, Shortcut.AltF4}), this.uiPanel1);
			}
			else if(m_isLegalDocument == true)
			{
				// Decorate Toolbar all export buttons(1131, 1132, 1133, 1468)
				// => 1131 default export excel button
				oPTMGUIDecorator.DecorateToolbar(m_BarManager, new ArrayList(new string[]{"1131","1132","1133","1468","1014"}), 
					new ArrayList(new object[]{Shortcut.Ctrl1, Shortcut.Ctrl2, Shortcut.Ctrl3, Shortcut.Ctrl4, Shortcut.AltF4}), this.uiPanel1);
			}
			else
			{
				// Decorate Toolbar export buttons(1131, 1132, 1133)
				// => 1131 default export excel button
				oPTMGUIDecorator.DecorateToolbar(m_BarManager, new ArrayList(new string[]{"1131","1132","1133","1014"}), 
					new ArrayList(new object[]{Shortcut.Ctrl1, Shortcut.Ctrl2, Shortcut.Ctrl3, Shortcut.AltF4}), this.uiPanel1);
			}

			// Every item in the bar manager gets the same handler, which dispatches on the item's
			// Tag; the cast to CollectionBase is only used to read the count.
			for(int i = 0; i < ((CollectionBase)m_BarManager.Items).Count; i++)
			{
				m_BarManager.Items[i].ItemClick +=new ItemClickEventHandler(this.EventHandlerToolbarItemClicked2);
			}

			// Runs after the toolbar is built. Failures inside its try block are shown in a
			// message box, but its null-data and missing-name checks throw out of Load.
			this.ReportLoadAndPrepare();

			// Decorate Title
			this.UICaption1.Text = oPTMGUIDecorator.GetResourceDef(this.UICaption1.Tag.ToString()).resourceText;
			this.UICaption1.Image = oPTMGUIDecorator.GraphicResourceLibrary.GetImage(oPTMGUIDecorator.GetResourceDef(this.UICaption1.Tag.ToString()));
			//Click on Help button
			this.HelpRequested += new  HelpEventHandler(this.FormReport_HelpRequested);
			
			// Update Form Title
			this.Text = PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef(this.Tag.ToString()).resourceText;
		}


		//======================================================================================
		private void EventHandlerToolbarItemClicked2(object sender, ItemClickEventArgs e)
		{
			// Items without a Tag are ignored.
			if (e.Item.Tag == null) return;

			try
			{
				// Get Tool Name
				string toolName = e.Item.Tag.ToString();

				// Any failure in an export, or a tag not listed here, ends in the catch below,
				// which shows the message text of resource 5095.
				switch(toolName)
				{
					case "1468": // Export As PDF
						this.ExportToPDF();
						break;

					case "1131": // Export As EXCEL
						this.ExportToExcel();
						break;

					case "1132": // Export As Word
						this.ExportToWord();
						break;

					case "1133": // Export As HTML
						this.ExportToHTML();
						break;

					case "1014": // Exit
						// Errors from Close are swallowed here, so they never show the export
						// error message.
						try{Close();}catch{};
						break;

					default:
						throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(this, PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("5095").resourceText, 
					PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
		//======================================================================================

		//--------------------------------
		private void ExportToHTML()
		{
			// Each export opens a save dialog owned by the session's main form, and Cancel returns
			// without writing. Each one writes viewer1.Document, so it holds the pages rendered in
			// ReportLoadAndPrepare.
			System.Windows.Forms.SaveFileDialog fileToSaveDlg = new System.Windows.Forms.SaveFileDialog();
			fileToSaveDlg.Filter = "HTML files(*.html;*.htm)|*.html;*.htm|All files (*.*)|*.*";
			if(fileToSaveDlg.ShowDialog(PTMUtilsCommon.PTMCSession.SessionInstance.MainForm) == System.Windows.Forms.DialogResult.Cancel)
				return;

			HtmlExport HTMLExport = new HtmlExport();
			HTMLExport.Export(this.viewer1.Document, fileToSaveDlg.FileName);
		}
		//--------------------------------

		//--------------------------------
		private void ExportToPDF()
		{
			System.Windows.Forms.SaveFileDialog fileToSaveDlg = new System.Windows.Forms.SaveFileDialog();
			fileToSaveDlg.Filter = "PDF files(*.pdf)|*.pdf;|All files (*.*)|*.*";
			if(fileToSaveDlg.ShowDialog(PTMUtilsCommon.PTMCSession.SessionInstance.MainForm) == System.Windows.Forms.DialogResult.Cancel)
				return;

			// Exceptions from the exporter propagate to the toolbar handler, which shows the error
			// message.
			PdfExport PDFExport = new PdfExport();
			PDFExport.Export(this.viewer1.Document, fileToSaveDlg.FileName);
		}
		//--------------------------------

		//--------------------------------
		private void ExportToExcel()
		{
			System.Windows.Forms.SaveFileDialog fileToSaveDlg = new System.Windows.Forms.SaveFileDialog();
			fileToSaveDlg.Filter = "Excel files(*.xls)|*.xls;|All files (*.*)|*.*";
			if(fileToSaveDlg.ShowDialog(PTMUtilsCommon.PTMCSession.SessionInstance.MainForm) == System.Windows.Forms.DialogResult.Cancel)
				return;

			XlsExport xlsExport = new XlsExport();
			xlsExport.Export(this.viewer1.Document, fileToSaveDlg.FileName);
		}
		//--------------------------------

		//--------------------------------
		private void ExportToWord()
		{
			System.Windows.Forms.SaveFileDialog fileToSaveDlg = new System.Windows.Forms.SaveFileDialog();
			// The Word option writes RTF content whatever extension the user picks.
			fileToSaveDlg.Filter = "Doc(RTF) Files(*.doc;*.rtf)|*.doc;*.rtf|All files (*.*)|*.*";
			if(fileToSaveDlg.ShowDialog(PTMUtilsCommon.PTMCSession.SessionInstance.MainForm) == System.Windows.Forms.DialogResult.Cancel)
				return;

			RtfExport rtfExport = new RtfExport();
			rtfExport.Export(this.viewer1.Document, fileToSaveDlg.FileName);
		}
		//--------------------------------
		
		//======================================================================================
		private void ReportLoadAndPrepare()
		{
			// Both checks sit outside the try, so they throw to FormReport_Load instead of showing
			// a message box. A name is required only when layouts come from files.
			if(this.m_ReportData == null) { throw new Exception("Report Error: Report data is null..."); }
			if(this.m_htReportLayouts == null)
			{
				if(m_ReportName == null || m_ReportName.Length==0) { throw new Exception("Report Error: Report name is missing..."); }
			}

			try
			{
				// Reset in the finally block whether or not loading fails.
				this.Cursor = Cursors.WaitCursor;

				ActiveReport3 aReport = new ActiveReport3();
                   
				if (m_htReportLayouts != null)
				{
					// Load the main report layout from the supplied layouts
					string dataLayout = m_htReportLayouts["MAIN"].ToString();

					byte[] xmlByteArray = Convert.FromBase64String(dataLayout);
					aReport.LoadLayout(new MemoryStream(xmlByteArray));
				}
				else
				{
					// Load report layout file into a data stream and assign it to report
					aReport.LoadLayout(DecryptLayout(m_ReportRootFolderPath+m_ReportName));
				}

                // Runs while m_ReportData is already assigned, because subreport binding inside
                // reads its tables by name.
                DecorateReportLabelsAndInitSubreport(aReport);
                                
				// With no tables, the report runs without a data source.
				if(this.m_ReportData.Tables.Count != 0)
				{
					// Work around an ActiveReports problem: when the report has more than
					// one table and the main table holds no records, an empty record is added
					// so that the report header can still be shown.
					if(this.m_ReportData.Tables.Count != 1
                        && this.m_ReportData.Tables[0].Rows.Count == 0)
					{
						// E.g. two tables with the first one empty: one blank row is added to
						// Tables[0]. A single empty table gets no row.
						this.m_ReportData.Tables[0].Rows.Add(this.m_ReportData.Tables[0].NewRow());
					}
                    
					//Assigns dataset to report
					aReport.DataSource = this.m_ReportData;
					// The first table drives the main report's detail; other tables are used only
					// by subreports whose ReportName matches their names.
					aReport.DataMember = this.m_ReportData.Tables[0].TableName;
				}

				this.m_acticeReport = aReport;
              
				// Run renders the pages before the finished document is handed to the viewer.
				aReport.Run();
				this.viewer1.Document = aReport.Document;
			}
			catch(Exception oEx)
			{
				System.Windows.Forms.MessageBox.Show(this, oEx.Message, 
					PTMUtilsGUI.PTMGUIDecorator.Instance.GetApplicationTitle, 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void FixTheFuckingMarginProblem()
		{
		}

		//======================================================================================
		// This function decorates all labels and initialises all subreports inside an active report
		//======================================================================================
		private void DecorateReportLabelsAndInitSubreport(ActiveReport3 aReport)
		{
			// Decorate Report
			PTMUtilsGUI.PTMGUIDecorator oPTMGUIDecorator = PTMUtilsGUI.PTMGUIDecorator.Instance;

			//Loop report sections
			for(int i = 0; i < aReport.Sections.Count; i++)
			{	//Loop report controls
				DataDynamics.ActiveReports.Section reportSection = aReport.Sections[i];
				foreach(DataDynamics.ActiveReports.ARControl rc in reportSection.Controls)
				{
					// Compares the exact runtime type name, so subclasses of Label or SubReport
					// are not matched.
					string reportControlType = rc.GetType().ToString();

					//Decorate Report Label
					if(reportControlType.Equals("DataDynamics.ActiveReports.Label"))
					{
						// The label's text is replaced by GetResourceDefReport of its Tag; labels
						// with a null or empty Tag keep their designed text.
						DataDynamics.ActiveReports.Label reportLabel = rc as DataDynamics.ActiveReports.Label;
						
						// IF Tag is NULL skip this label
						if(null == reportLabel.Tag) continue;
				
						// If Tag is empty Skip this label
						if(reportLabel.Tag.ToString().Length == 0) continue;

						// Decorate label text with string resource 
						reportLabel.Text = oPTMGUIDecorator.GetResourceDefReport(reportLabel.Tag.ToString());
					}

					//Init Report Subreport
					if(reportControlType.Equals("DataDynamics.ActiveReports.SubReport"))
					{
						// Get Subreport
						DataDynamics.ActiveReports.SubReport aSubReport = rc as DataDynamics.ActiveReports.SubReport;
				
						// If tag is empty!!! Skip this subreport
						if(null == aSubReport.Tag || aSubReport.Tag.ToString().Length == 0 ) continue;

						// Legal documents skip the common header when the portfolio has no report headers
						if(this.m_isLegalDocument == true)
							if (!PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioReportHasHeaders)
								if(aSubReport.Tag.ToString().ToLower().Equals("rep_common_header.rpx"))
									continue;
				
						// Init sub Report
						aSubReport.Report = new ActiveReport3();

						/* Get Report File Name From Sub Report. Load report in SubReport */
						/* Here we will use the hash table to load each subrelated report*/
						if(m_htReportLayouts != null)
						{
							 string reportSubReportName = aSubReport.Tag.ToString();
                            
							// If the hashtable lacks the tag, the subreport keeps its new, empty
							// report with no layout loaded.
							if (m_htReportLayouts.ContainsKey(reportSubReportName))
							{
								string dataLayout = m_htReportLayouts[reportSubReportName].ToString();

								byte[] xmlByteArray = Convert.FromBase64String(dataLayout);
								aSubReport.Report.LoadLayout(new MemoryStream(xmlByteArray));
							}						
						}
						else
						{
							// The subreport's Tag is the layout file name under the root folder.
							aSubReport.Report.LoadLayout(DecryptLayout(m_ReportRootFolderPath + aSubReport.Tag.ToString()));
						}
						

						// Check if this sub report is REP_COMMON_HEADER
						// if yes - then update the port report headers
						if(null != aSubReport.Tag && aSubReport.Tag.ToString().ToLower().Equals("rep_common_header.rpx"))
						{
							// The header layout must hold controls named repCommonHeader1 to
							// repCommonHeader3 in Sections[1]. The tag match above ignores case,
							// e.g. "REP_COMMON_HEADER.RPX" also matches.
							DataDynamics.ActiveReports.Label repCommonHeader1 = aSubReport.Report.Sections[1].Controls["repCommonHeader1"] as DataDynamics.ActiveReports.Label;
							repCommonHeader1.Text = PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioReportLine1;

							DataDynamics.ActiveReports.Label repCommonHeader2 = aSubReport.Report.Sections[1].Controls["repCommonHeader2"] as DataDynamics.ActiveReports.Label;
							repCommonHeader2.Text = PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioReportLine2;
							
							DataDynamics.ActiveReports.TextBox repCommonHeader3 = aSubReport.Report.Sections[1].Controls["repCommonHeader3"] as DataDynamics.ActiveReports.TextBox;
							repCommonHeader3.Value = PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioReportLine3;

							// Picture switch-off
							DataDynamics.ActiveReports.Picture repCommonHeaderImage = aSubReport.Report.Sections[1].Controls["Picture"] as DataDynamics.ActiveReports.Picture;
							// The header picture is optional; without it the header texts keep
							// their designed positions.
							if(repCommonHeaderImage != null)
							{
								Image portfolioReportsLogo = null;
								Image DefaultPortfolioReportsLogo = PTMUtilsGUI.PTMGUIDecorator.Instance.GraphicResourceLibrary.GetEmptyImage();

								// An empty PortfolioLogo byte array falls back to the empty image.
								if (PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioLogo.Length>0)
									portfolioReportsLogo = PTMUtilsCommon.PTMCHelpers.ConvertorBytes2Image(PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioLogo);
								else
									portfolioReportsLogo = DefaultPortfolioReportsLogo;					
					
								// Comparing MD5 hashes of both images' bytes detects a logo
								// identical to the empty default, including the fallback case.
								string hash1 = PTMUtilsCommon.PTMCHelpers.MD5(PTMUtilsCommon.PTMCHelpers.ConvertorImage2Bytes(portfolioReportsLogo));
								string hash2 = PTMUtilsCommon.PTMCHelpers.MD5(PTMUtilsCommon.PTMCHelpers.ConvertorImage2Bytes(DefaultPortfolioReportsLogo));
								
								if(hash1.Equals(hash2))
								{
									// When the logo is empty, the texts take over the picture's
									// space, e.g. picture Left 0.1 and Width 1.0 with label Width
									// 5.0 give label Left 0.1 and Width 6.1; labels 2 and 3 copy
									// these values.
									repCommonHeader1.Left = repCommonHeaderImage.Left;
									repCommonHeader1.Width = repCommonHeader1.Width + repCommonHeaderImage.Width + repCommonHeaderImage.Left;
									repCommonHeader2.Left = repCommonHeader1.Left;
									repCommonHeader2.Width = repCommonHeader1.Width;
									repCommonHeader3.Left = repCommonHeader1.Left;
									repCommonHeader3.Width = repCommonHeader1.Width;
									repCommonHeaderImage.Visible = false;
								}
								else
									repCommonHeaderImage.Image = portfolioReportsLogo.Clone() as System.Drawing.Image;
							}
						}

						// Now init the subreport, if any
						// This must be done after the dataset is initiated / applied
						if(aSubReport.ReportName != null && aSubReport.ReportName.Length != 0)
						{
							// Check if there is a matching dataset
							DataTable aTable = m_ReportData.Tables[aSubReport.ReportName];
							// The DataTableCollection indexer returns null when no table has the
							// subreport's ReportName, so such subreports are hidden rather than
							// left unbound.
							if(aTable == null)
							{
								// Make table invisible
								aSubReport.Visible = false;
							}
							else
							{
								// Attach report data set
								aSubReport.Report.DataSource = (DataTable)aTable;
								// The data source is the matching table itself, and the data
								// member repeats its name.
								aSubReport.Report.DataMember = aSubReport.ReportName; // Name of sub report config

								// Format event
								aSubReport.Report.Sections["Detail"].Format +=new EventHandler(FormReport_Format);

								// Recursive call to itself
								DecorateReportLabelsAndInitSubreport(aSubReport.Report);
							}
						}
					} // End if report sub report
				} // End for each controls in a section
			} // End for each section
		} // End process method

		//======================================================================================
		protected virtual void FormReport_Format(object sender, System.EventArgs e)
		{
		}

		//======================================================================================
		private void FormReport_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			if(sender == null) return;
			// The help topic is chosen by the full type name of the sender.
			PTMUtilsGUI.PTMGUIDecorator.HelpProviderShowTopic(sender.GetType().ToString(), this);
			hlpevent.Handled = true;
		}

		//======================================================================================
		// This function decodes the stored report layout back to a clear XML stream.
		//======================================================================================
		private Stream DecryptLayout(string fileName)
		{
			try
			{
				// Reads the whole file as text and decodes it from base64. Any failure, such as a
				// missing file or invalid base64, is rethrown with the original as the inner
				// exception.
				StreamReader sr = new StreamReader(fileName);
				string s = sr.ReadToEnd();
				sr.Close();

				sr = null;
				// The returned stream is handed to LoadLayout by both callers.
				MemoryStream ms = new MemoryStream(Convert.FromBase64String(s));
				return ms;
			}
			catch(Exception oEx)
			{
				/* Missing, incorrect or corrupted file */
				throw new Exception("Incorrect, missing or corrupted report file.",oEx);
			}
		}
	}
}

// Stand-in for DataDynamics.ActiveReports.Viewer.Viewer of ActiveReports 3: shows the pages of a
// run report's document and prints them through the Windows Forms print path.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports.Viewer
{
	public class Viewer : UserControl
	{
		private global::DataDynamics.ActiveReports.Document.Document m_document = new global::DataDynamics.ActiveReports.Document.Document();
		private readonly ToolStrip m_strip = new ToolStrip();
		private readonly Panel m_pages = new Panel();
		public readonly ReportViewerSettings ReportViewer = new ReportViewerSettings();
		public readonly TableOfContentsSettings TableOfContents = new TableOfContentsSettings();
		public readonly ToolbarSettings Toolbar;

		public Viewer()
		{
			Toolbar = new ToolbarSettings(m_strip);
			m_pages.Dock = DockStyle.Fill;
			m_pages.AutoScroll = true;
			m_pages.BackColor = SystemColors.ControlDark;
			m_strip.Dock = DockStyle.Top;
			// The toolbar holds only a Print button, unlike the ActiveReports viewer, which also
			// has page navigation, zoom and find tools.
			m_strip.Items.Add(new ToolStripButton("Print", null, (s, e) => PrintClicked()) { Name = "Print" });
			Controls.Add(m_pages);
			Controls.Add(m_strip);
		}

		public global::DataDynamics.ActiveReports.Document.Document Document
		{
			get { return m_document; }
			set { m_document = value; ShowPages(); }
		}

		private void ShowPages()
		{
			m_pages.Controls.Clear();
			if (m_document == null) return;
			int y = 10;
			foreach (Page p in m_document.Pages)
			{
				PageView view = new PageView(p) { Location = new Point(10, y) };
				m_pages.Controls.Add(view);
				y += view.Height + 10;
			}
		}

		private void PrintClicked()
		{
			try { Print(true); }
			catch (InvalidPrinterException ex) { MessageBox.Show(this, ex.Message, "Print", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
		}

		/// <summary>Prints the document's pages, asking for the printer first when showDialog is set.</summary>
		public void Print(bool showDialog)
		{
			if (m_document == null || m_document.Pages.Count == 0) return;
			using (PrintDocument pd = new PrintDocument())
			{
				pd.DocumentName = m_document.Name;
				int next = 0;
				pd.BeginPrint += (s, e) => next = 0;
				pd.PrintPage += (s, e) =>
				{
					e.Graphics.PageUnit = GraphicsUnit.Inch;
					PageView.Draw(e.Graphics, m_document.Pages[next++], 1f);
					e.HasMorePages = next < m_document.Pages.Count;
				};
				if (showDialog)
				{
					using (PrintDialog dlg = new PrintDialog { Document = pd, UseEXDialog = true })
						if (dlg.ShowDialog(this) != DialogResult.OK) return;
				}
				pd.Print();
			}
		}

		private class PageView : Control
		{
			private const float Dpi = 96f;
			private readonly Page m_page;

			public PageView(Page page)
			{
				m_page = page;
				DoubleBuffered = true;
				BackColor = Color.White;
				Size = new Size((int)(page.Width * Dpi), (int)(page.Height * Dpi));
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				Draw(e.Graphics, m_page, Dpi);
			}

			/// <summary>Draws a page; scale is units per inch of the graphics.</summary>
			internal static void Draw(Graphics g, Page page, float scale)
			{
				foreach (PageItem i in page.Items)
				{
					RectangleF r = new RectangleF(i.Left * scale, i.Top * scale, i.Width * scale, i.Height * scale);
					if (i.Image != null) { g.DrawImage(i.Image, r); continue; }
					float em = i.FontSize / 72f * scale;
					// Every item is drawn in the generic sans-serif family, whatever font the
					// report control was given.
					using (Font f = new Font(FontFamily.GenericSansSerif, em, i.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.World))
					using (StringFormat sf = new StringFormat())
					{
						sf.Alignment = i.Alignment == "Right" ? StringAlignment.Far : i.Alignment == "Center" ? StringAlignment.Center : StringAlignment.Near;
						float lh = i.FontSize * 1.25f / 72f * scale;
						for (int n = 0; n < i.Lines.Length; n++)
							g.DrawString(i.Lines[n], f, Brushes.Black, new RectangleF(r.X, r.Y + n * lh, r.Width, lh), sf);
					}
				}
			}
		}
	}

	public class ReportViewerSettings
	{
		/// <summary>
		/// These settings are only held: setting CurrentPage or the page grid here neither moves
		/// nor changes the shown pages, as it does in the ActiveReports viewer.
		/// </summary>
		public int CurrentPage;
		public int MultiplePageCols = 1;
		public int MultiplePageRows = 1;
	}

	public class TableOfContentsSettings
	{
		public string Text = "";
		public int Width = 200;
	}

	public class ToolbarSettings
	{
		private readonly ToolStrip m_strip;

		internal ToolbarSettings(ToolStrip strip) { m_strip = strip; }

		public Font Font
		{
			get { return m_strip.Font; }
			set { m_strip.Font = value; }
		}
	}
}

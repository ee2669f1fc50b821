// Part of the ActiveReports 3 stand-in: lays a report's sections out for each data row and
// flows the resulting bands onto pages (page header and footer on each page).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
	internal class Band
	{
		public float Height;
		public readonly List<PageItem> Items = new List<PageItem>();
	}

	internal class ReportRenderer
	{
		private readonly ActiveReport3 m_report;
		private Page m_page;
		private float m_y, m_bodyTop;
		private global::DataDynamics.ActiveReports.Document.Document m_doc;
		private DataRow m_pageRow;

		public ReportRenderer(ActiveReport3 report)
		{
			m_report = report;
		}

		/// <summary>The report's content as bands: report header, detail per row, report footer (page sections apart).</summary>
		public List<Band> RenderBands()
		{
			DataTable table = m_report.BoundTable();
			List<DataRow> rows = new List<DataRow>();
			if (table == null) rows.Add(null);
			else foreach (DataRow r in table.Rows) rows.Add(r);
			DataRow first = rows.Count > 0 ? rows[0] : null, last = rows.Count > 0 ? rows[rows.Count - 1] : null;

			List<Band> bands = new List<Band>();
			foreach (Section s in m_report.Sections)
			{
				if (s.Type == SectionType.PageHeader || s.Type == SectionType.PageFooter)
					continue;
				if (s.Type == SectionType.Detail)
				{
					foreach (DataRow r in rows)
					{
						Bind(s, r);
						// Only detail sections raise Format in this stub, once per row before the
						// section is laid out; in ActiveReports every section, headers and footers
						// included, raises Format each time it is laid out.
						s.RaiseFormat();
						if (s.Visible) bands.AddRange(RenderSection(s));
					}
				}
				else
				{
					// Group headers and footers are laid out once here, bound to the first or last
					// row, whereas ActiveReports repeats them for each group of rows.
					DataRow r = s.Type < SectionType.Detail ? first : last;
					Bind(s, r);
					if (s.Visible) bands.AddRange(RenderSection(s));
				}
			}
			return bands;
		}

		public void RenderPages(global::DataDynamics.ActiveReports.Document.Document doc)
		{
			m_doc = doc;
			DataTable table = m_report.BoundTable();
			m_pageRow = table != null && table.Rows.Count > 0 ? table.Rows[0] : null;
			List<Band> bands = RenderBands();
			NewPage();
			foreach (Band band in bands)
			{
				Band b = band;
				while (m_y + b.Height > Bottom())
				{
					if (m_y <= m_bodyTop + 0.001f)
					{
						// Taller than a page: what fits stays here, the rest moves on
						float cut = float.MaxValue;
						foreach (PageItem i in b.Items)
							if (m_y + i.Top + i.Height > Bottom()) cut = Math.Min(cut, i.Top);
						if (cut <= 0f || cut == float.MaxValue) break;
						Band rest = new Band { Height = b.Height - cut };
						foreach (PageItem i in b.Items.FindAll(i => i.Top >= cut))
						{
							b.Items.Remove(i);
							i.Top -= cut;
							rest.Items.Add(i);
						}
						b.Height = cut;
						Place(b);
						b = rest;
					}
					EndPage();
					NewPage();
				}
				Place(b);
			}
			EndPage();
		}

		private float Bottom()
		{
			Section footer = Find(SectionType.PageFooter);
			return m_report.PageHeight - m_report.Margin - (footer != null ? footer.Height : 0f);
		}

		private Section Find(SectionType t)
		{
			foreach (Section s in m_report.Sections) if (s.Type == t) return s;
			return null;
		}

		private void NewPage()
		{
			m_page = new Page { Width = m_report.PageWidth, Height = m_report.PageHeight };
			m_doc.Pages.Add(m_page);
			m_y = m_report.Margin;
			Section header = Find(SectionType.PageHeader);
			if (header != null && header.Visible)
			{
				Bind(header, m_pageRow);
				foreach (Band b in RenderSection(header)) Place(b);
			}
			m_bodyTop = m_y;
		}

		private void EndPage()
		{
			Section footer = Find(SectionType.PageFooter);
			if (footer == null || !footer.Visible) return;
			Bind(footer, m_pageRow);
			m_y = m_report.PageHeight - m_report.Margin - footer.Height;
			foreach (Band b in RenderSection(footer)) Place(b);
		}

		private void Place(Band b)
		{
			foreach (PageItem i in b.Items)
			{
				i.Left += m_report.Margin;
				i.Top += m_y;
				m_page.Items.Add(i);
			}
			m_y += b.Height;
		}

		private static void Bind(Section s, DataRow row)
		{
			if (row == null) return;
			foreach (ARControl c in s.Controls)
			{
				TextBox t = c as TextBox;
				if (t != null && t.DataField.Length > 0 && row.Table.Columns.Contains(t.DataField))
					t.Value = row[t.DataField];
			}
		}

		/// <summary>A section's controls as bands, with each sub-report's content flowed in at its place.</summary>
		private List<Band> RenderSection(Section s)
		{
			List<Band> bands = new List<Band>();
			List<SubReport> subs = new List<SubReport>();
			foreach (ARControl c in s.Controls)
				if (c is SubReport && c.Visible && ((SubReport)c).Report != null) subs.Add((SubReport)c);
			subs.Sort((a, b) => a.Top.CompareTo(b.Top));

			float cursor = 0f;
			foreach (SubReport sub in subs)
			{
				bands.Add(StaticBand(s, cursor, Math.Max(sub.Top, cursor)));
				foreach (Band b in new ReportRenderer(sub.Report).RenderBands())
				{
					foreach (PageItem i in b.Items) i.Left += sub.Left;
					bands.Add(b);
				}
				cursor = Math.Max(cursor, sub.Top + sub.Height);
			}
			bands.Add(StaticBand(s, cursor, Math.Max(s.Height, cursor)));
			return bands;
		}

		/// <summary>The controls whose top lies in [from, to) (or below, for the last band); a text
		/// that wraps grows and pushes down the controls under it.</summary>
		private static Band StaticBand(Section s, float from, float to)
		{
			Band band = new Band { Height = to - from };
			bool last = to >= s.Height;
			List<ARControl> controls = new List<ARControl>();
			foreach (ARControl c in s.Controls)
				if (c.Visible && !(c is SubReport) && c.Top >= from && (last || c.Top < to)) controls.Add(c);
			controls.Sort((a, b) => a.Top.CompareTo(b.Top));
			List<float[]> grown = new List<float[]>();
			foreach (ARControl c in controls)
			{
				float shift = 0f;
				foreach (float[] g in grown) if (g[0] <= c.Top + 0.001f) shift = Math.Max(shift, g[1]);
				PageItem item = new PageItem
				{
					Left = c.Left, Top = c.Top - from + shift, Width = c.Width, Height = c.Height,
					FontSize = c.FontSize, Bold = c.Bold, Alignment = c.Alignment
				};
				if (c is Picture)
				{
					Image img = ((Picture)c).Image;
					if (img == null) continue;
					item.Image = (Image)img.Clone();
				}
				else
				{
					string text = c is Label ? ((Label)c).Text : ((TextBox)c).Text;
					item.Lines = Wrap(text ?? "", c.Width, c.FontSize);
					item.Height = Math.Max(c.Height, item.Lines.Length * LineHeight(c.FontSize));
				}
				grown.Add(new float[] { c.Top + c.Height, shift + item.Height - c.Height });
				band.Items.Add(item);
				band.Height = Math.Max(band.Height, item.Top + item.Height);
			}
			return band;
		}

		internal static float LineHeight(float fontSize)
		{
			return fontSize * 1.25f / 72f;
		}

		/// <summary>Breaks a text into lines that fit the width (average glyph half the font size).</summary>
		internal static string[] Wrap(string text, float width, float fontSize)
		{
			// Line breaks come from an estimate of half the font size per glyph, not from
			// measuring the font as ActiveReports does, so wrapping and grown heights can differ
			// from the real report.
			int perLine = Math.Max(1, (int)(width * 72f / (fontSize * 0.5f)));
			List<string> lines = new List<string>();
			foreach (string para in text.Replace("\r\n", "\n").Split('\n'))
			{
				string line = "";
				foreach (string word in para.Split(' '))
				{
					if (line.Length > 0 && line.Length + 1 + word.Length > perLine)
					{
						lines.Add(line);
						line = word;
					}
					else line = line.Length > 0 ? line + " " + word : word;
				}
				lines.Add(line);
			}
			return lines.ToArray();
		}
	}
}

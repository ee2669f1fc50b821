// Stand-in for the ActiveReports 3 exports (DataDynamics.ActiveReports.Export.Html/Pdf/Xls/Rtf):
// each writes the text of a run report's document, line by line, to a file of its format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using DataDynamics.ActiveReports.Document;
using ReportDocument = DataDynamics.ActiveReports.Document.Document;

namespace DataDynamics.ActiveReports.Export.Html
{
	public class HtmlExport
	{
		/// <summary>Writes a plain HTML page: one table per report page, one row per line.</summary>
		public void Export(ReportDocument document, string filePath)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>")
				.Append(WebUtility.HtmlEncode(document.Name)).Append("</title></head><body>\n");
			foreach (Page page in document.Pages)
			{
				sb.Append("<table style=\"page-break-after:always\">\n");
				// Only text goes into the HTML in this stub; the ActiveReports HTML export also
				// writes out the report's pictures.
				foreach (List<PageItem> row in page.TextRows())
				{
					sb.Append("<tr>");
					foreach (PageItem i in row)
					{
						string text = WebUtility.HtmlEncode(string.Join("\n", i.Lines)).Replace("\n", "<br>");
						sb.Append("<td>").Append(i.Bold ? "<b>" + text + "</b>" : text).Append("</td>");
					}
					sb.Append("</tr>\n");
				}
				sb.Append("</table>\n");
			}
			sb.Append("</body></html>\n");
			File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Rtf
{
	public class RtfExport
	{
		/// <summary>Writes a plain RTF document: one paragraph per line, tabs between its texts.</summary>
		public void Export(ReportDocument document, string filePath)
		{
			StringBuilder sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\f0\\fs18\n");
			for (int p = 0; p < document.Pages.Count; p++)
			{
				if (p > 0) sb.Append("\\page\n");
				foreach (List<PageItem> row in document.Pages[p].TextRows())
				{
					List<string> cells = new List<string>();
					foreach (PageItem i in row)
						cells.Add((i.Bold ? "{\\b " : "{") + Escape(string.Join("\n", i.Lines)) + "}");
					sb.Append(string.Join("\\tab ", cells)).Append("\\par\n");
				}
			}
			sb.Append("}\n");
			File.WriteAllText(filePath, sb.ToString(), Encoding.ASCII);
		}

		private static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c == '\n') sb.Append("\\line ");
				else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Xls
{
	public class XlsExport
	{
		/// <summary>Writes an Excel 2003 XML spreadsheet: one row per line, one cell per text.</summary>
		public void Export(ReportDocument document, string filePath)
		{
			StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n");
			sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n");
			sb.Append("<Worksheet ss:Name=\"Report\"><Table>\n");
			foreach (Page page in document.Pages)
			{
				foreach (List<PageItem> row in page.TextRows())
				{
					sb.Append("<Row>");
					foreach (PageItem i in row)
					{
						string text = System.Text.RegularExpressions.Regex.Replace(string.Join("\n", i.Lines), "[\\x00-\\x08\\x0B\\x0C\\x0E-\\x1F]", "");
						double d;
						bool num = double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out d);
						sb.Append("<Cell><Data ss:Type=\"").Append(num ? "Number" : "String").Append("\">")
							.Append(num ? d.ToString(CultureInfo.InvariantCulture) : WebUtility.HtmlEncode(text)).Append("</Data></Cell>");
					}
					sb.Append("</Row>\n");
				}
			}
			sb.Append("</Table></Worksheet></Workbook>\n");
			File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Pdf
{
	public class PdfExport
	{
		/// <summary>Writes a PDF of the pages' texts at their places, in Helvetica.</summary>
		public void Export(ReportDocument document, string filePath)
		{
			Encoding latin1 = Encoding.GetEncoding(28591);
			MemoryStream ms = new MemoryStream();
			List<long> offsets = new List<long>();
			Action<string> write = s => { byte[] b = latin1.GetBytes(s); ms.Write(b, 0, b.Length); };
			Action<string> obj = s => { offsets.Add(ms.Position); write((offsets.Count) + " 0 obj\n" + s + "\nendobj\n"); };

			int pages = document.Pages.Count;
			write("%PDF-1.4\n");
			StringBuilder kids = new StringBuilder();
			for (int p = 0; p < pages; p++) kids.Append(5 + 2 * p).Append(" 0 R ");
			obj("<< /Type /Catalog /Pages 2 0 R >>");
			obj("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
			obj("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			obj("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
			foreach (Page page in document.Pages)
			{
				string content = Content(page);
				obj(string.Format(CultureInfo.InvariantCulture,
					"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>",
					page.Width * 72, page.Height * 72, offsets.Count + 2));
				obj("<< /Length " + latin1.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream");
			}
			long xref = ms.Position;
			StringBuilder sb = new StringBuilder("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
			foreach (long o in offsets) sb.Append(o.ToString("0000000000")).Append(" 00000 n \n");
			sb.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			write(sb.ToString());
			File.WriteAllBytes(filePath, ms.ToArray());
		}

		private static string Content(Page page)
		{
			StringBuilder sb = new StringBuilder();
			foreach (PageItem i in page.Items)
			{
				// Pictures are left out of the PDF in this stub, unlike the ActiveReports PDF
				// export, which draws them.
				if (i.Image != null) continue;
				float lh = i.FontSize * 1.25f;
				for (int n = 0; n < i.Lines.Length; n++)
				{
					string line = i.Lines[n];
					if (line.Length == 0) continue;
					float x = i.Left * 72, textWidth = line.Length * i.FontSize * 0.5f;
					if (i.Alignment == "Right") x += Math.Max(0, i.Width * 72 - textWidth);
					else if (i.Alignment == "Center") x += Math.Max(0, (i.Width * 72 - textWidth) / 2);
					float y = (page.Height - i.Top) * 72 - i.FontSize - n * lh;
					sb.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1:0.#} Tf {2:0.##} {3:0.##} Td ({4}) Tj ET\n",
						i.Bold ? "F2" : "F1", i.FontSize, x, y, Escape(line));
				}
			}
			return sb.ToString();
		}

		private static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '\\' || c == '(' || c == ')') sb.Append('\\').Append(c);
				else if (c == '\u20AC') sb.Append("\\200");
				else sb.Append(c > 255 || c < 32 ? '?' : c);
			}
			return sb.ToString();
		}
	}
}

// Stand-in for DevExpress.XtraCharts.ChartControl: holds titles, series and a diagram, draws them
// plainly with System.Drawing (bars on an XY diagram, or a pie), exports the drawing and prints it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraCharts.Printing;

namespace DevExpress.XtraCharts
{
	public class ChartControl : Control, ISupportInitialize, ICloneable
	{
		// name, background, diagram background, series colours
		static readonly object[][] appearances = {
			new object[] { "Default", Color.White, Color.WhiteSmoke, new[] { Color.SteelBlue, Color.IndianRed, Color.OliveDrab, Color.Goldenrod, Color.MediumPurple, Color.Teal, Color.Chocolate, Color.SlateGray } },
			new object[] { "Light", Color.White, Color.White, new[] { Color.LightSkyBlue, Color.LightCoral, Color.PaleGreen, Color.Khaki, Color.Plum, Color.PaleTurquoise, Color.PeachPuff, Color.Silver } },
			new object[] { "Dark", Color.FromArgb(64, 64, 64), Color.FromArgb(48, 48, 48), new[] { Color.Orange, Color.DeepSkyBlue, Color.LimeGreen, Color.Gold, Color.HotPink, Color.Cyan, Color.Tomato, Color.White } },
			new object[] { "Gray", Color.Gainsboro, Color.WhiteSmoke, new[] { Color.DimGray, Color.Gray, Color.DarkGray, Color.Silver, Color.SlateGray, Color.LightSlateGray, Color.Black, Color.LightGray } },
		};

		readonly SeriesCollection series;
		readonly ChartTitleCollection titles;
		readonly Series seriesTemplate = new Series();
		Diagram diagram;
		string appearanceName = "Default";

		public ChartControl()
		{
			series = new SeriesCollection(this);
			titles = new ChartTitleCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public SeriesCollection Series { get { return series; } }
		public ChartTitleCollection Titles { get { return titles; } }
		public Series SeriesTemplate { get { return seriesTemplate; } }
		public Diagram Diagram { get { return diagram; } set { diagram = value; Invalidate(); } }

		/// <summary>
		/// Only the four names of the appearances table are known here, and any other name is
		/// ignored so the current appearance stays; the library offers many more appearances, such
		/// as Nature Colors and Pastel Kit.
		/// </summary>
		public string AppearanceName
		{
			get { return appearanceName; }
			set { if (Appearance(value) != null) { appearanceName = value; Invalidate(); } }
		}

		public string[] GetAppearanceNames()
		{
			string[] names = new string[appearances.Length];
			for (int i = 0; i < names.Length; i++) names[i] = (string)appearances[i][0];
			return names;
		}

		static object[] Appearance(string name)
		{
			foreach (object[] a in appearances) if ((string)a[0] == name) return a;
			return null;
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { Invalidate(); }

		public object Clone()
		{
			ChartControl c = new ChartControl();
			c.Size = Size;
			c.Dock = Dock;
			c.diagram = diagram;
			c.appearanceName = appearanceName;
			foreach (ChartTitle t in titles) c.titles.Add(t);
			foreach (Series s in series) c.series.Add(s.Copy());
			return c;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Render(e.Graphics, ClientRectangle);
			base.OnPaint(e);
		}

		Size ExportSize { get { return new Size(Width > 0 ? Width : 620, Height > 0 ? Height : 400); } }

		Bitmap DrawToBitmap()
		{
			Size size = ExportSize;
			Bitmap bmp = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(bmp)) Render(g, new Rectangle(Point.Empty, size));
			return bmp;
		}

		public void ExportToImage(string filePath, ImageFormat format)
		{
			using (Bitmap bmp = DrawToBitmap()) bmp.Save(filePath, format);
		}

		/// <summary>Writes a one-page PDF that holds the drawn chart as a JPEG picture.</summary>
		public void ExportToPdf(string filePath)
		{
			// The stub rasterizes the chart: the page holds one JPEG of the drawn bitmap, one
			// point per pixel, whereas the library's PDF export keeps the chart as vector drawing.
			byte[] jpeg;
			Size size;
			using (Bitmap bmp = DrawToBitmap())
			using (MemoryStream ms = new MemoryStream())
			{
				size = bmp.Size;
				bmp.Save(ms, ImageFormat.Jpeg);
				jpeg = ms.ToArray();
			}
			using (FileStream f = new FileStream(filePath, FileMode.Create))
			{
				List<long> offsets = new List<long>();
				Action<string> write = s => { byte[] b = Encoding.ASCII.GetBytes(s); f.Write(b, 0, b.Length); };
				string content = string.Format(CultureInfo.InvariantCulture, "q {0} 0 0 {1} 0 0 cm /Im1 Do Q", size.Width, size.Height);
				write("%PDF-1.4\n");
				offsets.Add(f.Position); write("1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n");
				offsets.Add(f.Position); write("2 0 obj << /Type /Pages /Kids [3 0 R] /Count 1 >> endobj\n");
				offsets.Add(f.Position); write(string.Format("3 0 obj << /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /XObject << /Im1 4 0 R >> >> /Contents 5 0 R >> endobj\n", size.Width, size.Height));
				offsets.Add(f.Position); write(string.Format("4 0 obj << /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {2} >>\nstream\n", size.Width, size.Height, jpeg.Length));
				f.Write(jpeg, 0, jpeg.Length);
				write("\nendstream endobj\n");
				offsets.Add(f.Position); write(string.Format("5 0 obj << /Length {0} >>\nstream\n{1}\nendstream endobj\n", content.Length, content));
				long xref = f.Position;
				write("xref\n0 6\n0000000000 65535 f \n");
				foreach (long o in offsets) write(o.ToString("D10") + " 00000 n \n");
				write("trailer << /Size 6 /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			}
		}

		string PngBase64()
		{
			using (Bitmap bmp = DrawToBitmap())
			using (MemoryStream ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Png);
				return Convert.ToBase64String(ms.ToArray(), Base64FormattingOptions.InsertLineBreaks);
			}
		}

		string TitleText { get { return titles.Count > 0 ? System.Net.WebUtility.HtmlEncode(titles[0].Text) : "Chart"; } }

		/// <summary>Writes an HTML page with the drawn chart inside it.</summary>
		public void ExportToHtml(string filePath)
		{
			File.WriteAllText(filePath, "<html><head><title>" + TitleText + "</title></head><body><img alt=\"" + TitleText
				+ "\" src=\"data:image/png;base64," + PngBase64().Replace("\r\n", "") + "\"/></body></html>");
		}

		/// <summary>Writes a single-file web archive: the page and the drawn chart as its picture.</summary>
		public void ExportToMht(string filePath)
		{
			const string b = "----=_chart";
			File.WriteAllText(filePath, "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"" + b + "\"; type=\"text/html\"\r\n\r\n--" + b
				+ "\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Location: chart.htm\r\n\r\n<html><head><title>" + TitleText
				+ "</title></head><body><img src=\"chart.png\"/></body></html>\r\n\r\n--" + b
				+ "\r\nContent-Type: image/png\r\nContent-Transfer-Encoding: base64\r\nContent-Location: chart.png\r\n\r\n" + PngBase64() + "\r\n\r\n--" + b + "--\r\n");
		}

		/// <summary>Writes the chart's data (argument and value of every point of every series) as an Excel XML sheet.</summary>
		public void ExportToXls(string filePath)
		{
			// Here the sheet gets the data as SpreadsheetML text, a row with each series name
			// followed by one argument and value row per point; the library's XLS export puts the
			// chart's picture into an XLS workbook instead.
			StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Chart\"><Table>\n");
			foreach (Series s in series)
			{
				sb.Append("<Row><Cell><Data ss:Type=\"String\">").Append(System.Net.WebUtility.HtmlEncode(s.Name)).Append("</Data></Cell></Row>\n");
				foreach (SeriesPoint p in s.GetPoints())
					sb.Append("<Row><Cell><Data ss:Type=\"String\">").Append(System.Net.WebUtility.HtmlEncode(p.Argument))
						.Append("</Data></Cell><Cell><Data ss:Type=\"Number\">").Append(p.Value.ToString(CultureInfo.InvariantCulture)).Append("</Data></Cell></Row>\n");
			}
			File.WriteAllText(filePath, sb.Append("</Table></Worksheet></Workbook>\n").ToString());
		}

		/// <summary>Prints the chart on the default printer, sized to the page as the mode says.</summary>
		public void Print(PrintSizeMode sizeMode)
		{
			using (PrintDocument doc = new PrintDocument())
			{
				doc.DocumentName = titles.Count > 0 ? titles[0].Text : "Chart";
				doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					Size size = ExportSize;
					Rectangle m = e.MarginBounds;
					float sx = (float)m.Width / size.Width, sy = (float)m.Height / size.Height;
					if (sizeMode == PrintSizeMode.None) sx = sy = 1;
					else if (sizeMode == PrintSizeMode.Zoom) sx = sy = Math.Min(sx, sy);
					e.Graphics.TranslateTransform(m.Left, m.Top);
					e.Graphics.ScaleTransform(sx, sy);
					Render(e.Graphics, new Rectangle(Point.Empty, size));
					e.HasMorePages = false;
				};
				doc.Print();
			}
		}

		/// <summary>Draws the titles, the diagram with every series, and a legend into the given bounds.</summary>
		internal void Render(Graphics g, Rectangle bounds)
		{
			object[] look = Appearance(appearanceName);
			Color back = (Color)look[1], plot = (Color)look[2];
			Color[] colors = (Color[])look[3];
			Color text = back.GetBrightness() < 0.5f ? Color.White : Color.Black;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, bounds);

			int top = bounds.Top + 6;
			using (Brush tb = new SolidBrush(text))
			{
				foreach (ChartTitle t in titles)
				{
					if (t.Text.Length == 0) continue;
					SizeF s = g.MeasureString(t.Text, t.Font, bounds.Width);
					g.DrawString(t.Text, t.Font, tb, new RectangleF(bounds.Left, top, bounds.Width, s.Height), new StringFormat { Alignment = StringAlignment.Center });
					top += (int)Math.Ceiling(s.Height) + 2;
				}
			}
			Rectangle area = new Rectangle(bounds.Left + 8, top + 4, bounds.Width - 16, bounds.Bottom - top - 12);
			if (area.Width < 40 || area.Height < 40) return;

			// Only the first series decides the kind of chart, and as a pie only that series is
			// drawn, while every other view is drawn as bars; the library draws each series with
			// its own view, for example lines for a line view and one pie per series.
			bool pie = series.Count > 0 && series[0].View is PieSeriesView;
			using (Font font = new Font("Tahoma", 8F))
			{
				if (pie) RenderPie(g, area, series[0], colors, text, font);
				else RenderBars(g, area, colors, plot, text, font);
			}
		}

		void RenderPie(Graphics g, Rectangle area, Series s, Color[] colors, Color text, Font font)
		{
			List<SeriesPoint> points = s.GetPoints();
			double total = 0;
			foreach (SeriesPoint p in points) total += Math.Abs(p.Value);
			List<string> names = new List<string>();
			foreach (SeriesPoint p in points) names.Add(p.Argument);
			int legendWidth = LegendNames(g, area, names, colors, text, font);
			Rectangle plotArea = new Rectangle(area.Left, area.Top, area.Width - legendWidth, area.Height);
			int d = Math.Min(plotArea.Width, plotArea.Height) * 3 / 5;
			Rectangle circle = new Rectangle(plotArea.Left + (plotArea.Width - d) / 2, plotArea.Top + (plotArea.Height - d) / 2, d, d);
			if (total == 0 || d <= 0) return;
			float start = -90;
			for (int i = 0; i < points.Count; i++)
			{
				float sweep = (float)(Math.Abs(points[i].Value) / total * 360);
				using (Brush b = new SolidBrush(colors[i % colors.Length])) g.FillPie(b, circle, start, sweep);
				g.DrawPie(Pens.White, circle, start, sweep);
				if (s.Label.Visible)
				{
					double mid = (start + sweep / 2) * Math.PI / 180;
					float r = d / 2f, cx = circle.Left + r, cy = circle.Top + r;
					PointF edge = new PointF(cx + (float)Math.Cos(mid) * r, cy + (float)Math.Sin(mid) * r);
					PointF at = new PointF(cx + (float)Math.Cos(mid) * (r + 18), cy + (float)Math.Sin(mid) * (r + 18));
					string label = s.PointOptions.GetText(points[i].Argument, points[i].Value, total);
					SizeF ls = g.MeasureString(label, font);
					using (Pen pen = new Pen(text)) g.DrawLine(pen, edge, at);
					float lx = Math.Cos(mid) >= 0 ? at.X + 2 : at.X - ls.Width - 2;
					using (Brush tb = new SolidBrush(text)) g.DrawString(label, font, tb, lx, at.Y - ls.Height / 2);
				}
				start += sweep;
			}
		}

		void RenderBars(Graphics g, Rectangle area, Color[] colors, Color plot, Color text, Font font)
		{
			XYDiagram xy = diagram as XYDiagram ?? new XYDiagram();
			List<List<SeriesPoint>> all = new List<List<SeriesPoint>>();
			List<string> args = new List<string>();
			double min = 0, max = 0;
			foreach (Series s in series)
			{
				List<SeriesPoint> pts = s.GetPoints();
				all.Add(pts);
				foreach (SeriesPoint p in pts)
				{
					if (!args.Contains(p.Argument)) args.Add(p.Argument);
					min = Math.Min(min, p.Value);
					max = Math.Max(max, p.Value);
				}
			}
			if (max == min) max = min + 1;
			double pad = (max - min) * 0.08;
			if (max > 0) max += pad;
			if (min < 0) min -= pad;
			double step = NiceStep((max - min) / 5);
			min = Math.Floor(min / step) * step;
			max = Math.Ceiling(max / step) * step;

			List<string> names = new List<string>();
			foreach (Series s in series) names.Add(s.Name);
			int legendWidth = series.Count > 0 ? LegendNames(g, area, names, colors, text, font) : 0;

			int yLabelWidth = 0;
			for (double v = min; v <= max + step / 2; v += step)
				yLabelWidth = Math.Max(yLabelWidth, (int)g.MeasureString(v.ToString("N0"), font).Width);
			int left = area.Left + yLabelWidth + 8;
			if (xy.AxisY.Title.Visible && !string.IsNullOrEmpty(xy.AxisY.Title.Text)) left += font.Height + 6;
			int argHeight = 0;
			float angle = xy.AxisX.Label.Angle;
			foreach (string a in args)
			{
				SizeF s = g.MeasureString(a, font);
				double rad = angle * Math.PI / 180;
				argHeight = Math.Max(argHeight, (int)(Math.Abs(s.Width * Math.Sin(rad)) + Math.Abs(s.Height * Math.Cos(rad))));
			}
			Rectangle plotRect = new Rectangle(left, area.Top + 4, area.Right - legendWidth - left - 8, area.Height - argHeight - 12);
			if (plotRect.Width < 10 || plotRect.Height < 10) return;
			using (Brush pb = new SolidBrush(plot)) g.FillRectangle(pb, plotRect);
			Func<double, float> y = v => (float)(plotRect.Bottom - (v - min) / (max - min) * plotRect.Height);

			using (Brush tb = new SolidBrush(text))
			using (Pen axis = new Pen(text))
			using (Pen grid = new Pen(Color.FromArgb(80, text)) { DashStyle = DashStyle.Dot })
			{
				for (double v = min; v <= max + step / 2; v += step)
				{
					float yy = y(v);
					if (xy.AxisY.GridLines.Visible) g.DrawLine(grid, plotRect.Left, yy, plotRect.Right, yy);
					string s = v.ToString("N0");
					SizeF ss = g.MeasureString(s, font);
					g.DrawString(s, font, tb, plotRect.Left - ss.Width - 4, yy - ss.Height / 2);
				}
				if (xy.AxisY.Title.Visible && !string.IsNullOrEmpty(xy.AxisY.Title.Text))
				{
					GraphicsState st = g.Save();
					g.TranslateTransform(area.Left, plotRect.Top + plotRect.Height / 2);
					g.RotateTransform(-90);
					g.DrawString(xy.AxisY.Title.Text, font, tb, 0, 0, new StringFormat { Alignment = StringAlignment.Center });
					g.Restore(st);
				}
				float slot = args.Count == 0 ? plotRect.Width : (float)plotRect.Width / args.Count;
				float barWidth = slot * 0.7f / Math.Max(1, series.Count);
				for (int i = 0; i < args.Count; i++)
				{
					float x0 = plotRect.Left + i * slot;
					if (xy.AxisX.GridLines.Visible && i > 0) g.DrawLine(grid, x0, plotRect.Top, x0, plotRect.Bottom);
					SizeF s = g.MeasureString(args[i], font);
					GraphicsState st = g.Save();
					g.TranslateTransform(x0 + slot / 2, plotRect.Bottom + 4);
					g.RotateTransform(angle);
					g.DrawString(args[i], font, tb, angle > 0 ? 0 : -s.Width / 2, angle > 0 ? -s.Height / 2 : 0);
					g.Restore(st);
				}
				float zero = y(0);
				for (int si = 0; si < all.Count; si++)
				{
					using (Brush bb = new SolidBrush(colors[si % colors.Length]))
					{
						foreach (SeriesPoint p in all[si])
						{
							int i = args.IndexOf(p.Argument);
							float x = plotRect.Left + i * slot + slot * 0.15f + si * barWidth;
							float yv = y(p.Value);
							RectangleF r = new RectangleF(x, Math.Min(yv, zero), barWidth, Math.Abs(zero - yv));
							g.FillRectangle(bb, r);
							if (series[si].Label.Visible)
							{
								string label = series[si].PointOptions.GetText(p.Argument, p.Value, 0);
								SizeF ls = g.MeasureString(label, font);
								g.DrawString(label, font, tb, x + barWidth / 2 - ls.Width / 2, p.Value >= 0 ? r.Top - ls.Height : r.Bottom);
							}
						}
					}
				}
				g.DrawLine(axis, plotRect.Left, plotRect.Top, plotRect.Left, plotRect.Bottom);
				g.DrawLine(axis, plotRect.Left, zero, plotRect.Right, zero);
			}
		}

		static double NiceStep(double raw)
		{
			double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double f = raw / mag;
			return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * mag;
		}

		/// <summary>Draws a legend box at the right of the area and returns its width.</summary>
		static int LegendNames(Graphics g, Rectangle area, List<string> names, Color[] colors, Color text, Font font)
		{
			if (names.Count == 0) return 0;
			int w = 0;
			foreach (string n in names) w = Math.Max(w, (int)g.MeasureString(n, font).Width);
			w = Math.Min(w + 26, area.Width / 3);
			int h = names.Count * (font.Height + 4) + 6;
			Rectangle box = new Rectangle(area.Right - w, area.Top + 4, w, h);
			using (Pen pen = new Pen(Color.FromArgb(120, text))) g.DrawRectangle(pen, box);
			using (Brush tb = new SolidBrush(text))
			{
				for (int i = 0; i < names.Count; i++)
				{
					int yy = box.Top + 4 + i * (font.Height + 4);
					using (Brush b = new SolidBrush(colors[i % colors.Length])) g.FillRectangle(b, box.Left + 4, yy + 2, 10, 10);
					g.DrawString(names[i], font, tb, new RectangleF(box.Left + 18, yy, w - 20, font.Height + 2));
				}
			}
			return w + 8;
		}
	}
}

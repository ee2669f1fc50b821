// Stand-in for DataDynamics.ActiveReports report controls (ARControl, Label, TextBox, Picture,
// SubReport) of ActiveReports 3. Positions and sizes are in inches, as in the original.
using System;
using System.Drawing;

namespace DataDynamics.ActiveReports
{
	public abstract class ARControl
	{
		public string Name = "";
		public object Tag;
		public float Left, Top, Width, Height;
		public bool Visible = true;
		public float FontSize = 9f;
		public bool Bold;
		public string Alignment = "Left";

		internal virtual ARControl Copy()
		{
			return (ARControl)MemberwiseClone();
		}
	}

	public class Label : ARControl
	{
		public string Text = "";
	}

	public class TextBox : ARControl
	{
		private object m_value;
		private string m_text = "";
		public string DataField = "";
		public string OutputFormat = "";

		public object Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public string Text
		{
			get { return m_value == null ? m_text : FormatValue(m_value); }
			set { m_text = value ?? ""; m_value = null; }
		}

		internal string FormatValue(object v)
		{
			if (v == null || v is DBNull) return "";
			IFormattable f = v as IFormattable;
			if (f != null && OutputFormat.Length > 0) return f.ToString(OutputFormat, null);
			return v.ToString();
		}
	}

	public class Picture : ARControl
	{
		public Image Image;
	}

	public class SubReport : ARControl
	{
		public ActiveReport3 Report;
		public string ReportName = "";
	}
}

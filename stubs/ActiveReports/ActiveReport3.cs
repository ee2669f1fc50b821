// Stand-in for DataDynamics.ActiveReports.ActiveReport3 of ActiveReports 3: loads a layout
// (sections of labels, text boxes bound by DataField, pictures, sub-reports), binds it to its
// data source and member, and runs it into a document of pages.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Xml;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
	public class ActiveReport3 : IDisposable
	{
		public readonly SectionCollection Sections = new SectionCollection();
		public object DataSource;
		public string DataMember = "";
		public float PageWidth = 8.27f, PageHeight = 11.69f, Margin = 0.5f;
		private global::DataDynamics.ActiveReports.Document.Document m_document = new global::DataDynamics.ActiveReports.Document.Document();

		public global::DataDynamics.ActiveReports.Document.Document Document
		{
			get { return m_document; }
		}

		/// <summary>Reads a layout: a Report element holding Section elements of controls.</summary>
		public void LoadLayout(Stream stream)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(stream);
			XmlElement root = xml.DocumentElement;
			Sections.Clear();
			PageWidth = Num(root, "PageWidth", PageWidth);
			PageHeight = Num(root, "PageHeight", PageHeight);
			Margin = Num(root, "Margin", Margin);
			m_document.Name = root.GetAttribute("Name");
			foreach (XmlElement xs in root.SelectNodes("Section"))
			{
				Section s = new Section();
				s.Type = (SectionType)Enum.Parse(typeof(SectionType), xs.GetAttribute("Type"));
				s.Name = xs.HasAttribute("Name") ? xs.GetAttribute("Name") : xs.GetAttribute("Type");
				s.Height = Num(xs, "Height", 0.25f);
				foreach (XmlElement xc in xs.ChildNodes.OfType<XmlElement>())
					s.Controls.Add(ReadControl(xc));
				Sections.Add(s);
			}
		}

		private static ARControl ReadControl(XmlElement x)
		{
			ARControl c;
			switch (x.Name)
			{
				case "Label": c = new Label { Text = x.GetAttribute("Text") }; break;
				case "TextBox":
					TextBox t = new TextBox { DataField = x.GetAttribute("DataField"), OutputFormat = x.GetAttribute("OutputFormat") };
					if (x.HasAttribute("Text")) t.Text = x.GetAttribute("Text");
					c = t; break;
				case "Picture": c = new Picture(); break;
				case "SubReport": c = new SubReport { ReportName = x.GetAttribute("ReportName") }; break;
				default: throw new XmlException("Unknown report control: " + x.Name);
			}
			c.Name = x.GetAttribute("Name");
			if (x.HasAttribute("Tag")) c.Tag = x.GetAttribute("Tag");
			c.Left = Num(x, "Left", 0f);
			c.Top = Num(x, "Top", 0f);
			c.Width = Num(x, "Width", 1f);
			c.Height = Num(x, "Height", 0.2f);
			c.FontSize = Num(x, "FontSize", 9f);
			c.Bold = x.GetAttribute("Bold") == "true";
			if (x.HasAttribute("Alignment")) c.Alignment = x.GetAttribute("Alignment");
			return c;
		}

		private static float Num(XmlElement x, string name, float def)
		{
			return x.HasAttribute(name) ? float.Parse(x.GetAttribute(name), CultureInfo.InvariantCulture) : def;
		}

		/// <summary>Runs the report into its Document.</summary>
		public void Run()
		{
			m_document.Pages.Clear();
			new ReportRenderer(this).RenderPages(m_document);
		}

		/// <summary>The table the detail section repeats over, or null when the report is unbound.</summary>
		internal DataTable BoundTable()
		{
			DataTable table = DataSource as DataTable;
			DataSet set = DataSource as DataSet;
			if (set != null)
			{
				table = !string.IsNullOrEmpty(DataMember) ? set.Tables[DataMember] : (set.Tables.Count > 0 ? set.Tables[0] : null);
				if (table == null) throw new DataException("Report data member not found: " + DataMember);
			}
			return table;
		}

		public void Dispose()
		{
			m_document.Dispose();
		}
	}
}

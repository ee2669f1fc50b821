// Stand-in for DataDynamics.ActiveReports.Section of ActiveReports 3: a band of the report
// (report/page header, detail, page/report footer) holding its controls and raising Format.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports
{
	public enum SectionType { ReportHeader, PageHeader, GroupHeader, Detail, GroupFooter, PageFooter, ReportFooter }

	public class Section
	{
		public string Name = "";
		public SectionType Type = SectionType.Detail;
		public float Height;
		public bool Visible = true;
		public ControlCollection Controls = new ControlCollection();
		/// <summary>
		/// Only Format exists here; ActiveReports sections also raise BeforePrint and AfterPrint.
		/// </summary>
		public event EventHandler Format;

		internal void RaiseFormat()
		{
			if (Format != null) Format(this, EventArgs.Empty);
		}
	}

	public class ControlCollection : IEnumerable
	{
		private readonly List<ARControl> m_list = new List<ARControl>();

		public int Count { get { return m_list.Count; } }
		public ARControl this[int index] { get { return m_list[index]; } }
		public ARControl this[string name]
		{
			get { return m_list.Find(c => c.Name == name); }
		}
		public void Add(ARControl c) { m_list.Add(c); }
		public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
	}

	public class SectionCollection : IEnumerable
	{
		private readonly List<Section> m_list = new List<Section>();

		public int Count { get { return m_list.Count; } }
		public Section this[int index] { get { return m_list[index]; } }
		public Section this[string name]
		{
			get { return m_list.Find(s => s.Name == name); }
		}
		internal void Clear() { m_list.Clear(); }
		internal void Add(Section s) { m_list.Add(s); }
		public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
	}
}

// Stand-in for DataDynamics.ActiveReports.Document (the run report's document and its pages)
// of ActiveReports 3: each page holds the texts and pictures placed on it, in inches.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DataDynamics.ActiveReports.Document
{
	public class PageItem
	{
		public float Left, Top, Width, Height;
		public string[] Lines = new string[0];
		public Image Image;
		public float FontSize = 9f;
		public bool Bold;
		public string Alignment = "Left";

		public string Text { get { return string.Join(" ", Lines); } }
	}

	public class Page
	{
		public float Width = 8.27f, Height = 11.69f;
		public readonly List<PageItem> Items = new List<PageItem>();

		/// <summary>The page's text items grouped into lines (same top), each line left to right.</summary>
		public List<List<PageItem>> TextRows()
		{
			List<PageItem> texts = Items.FindAll(i => i.Image == null && i.Text.Length > 0);
			texts.Sort((a, b) => a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left));
			List<List<PageItem>> rows = new List<List<PageItem>>();
			foreach (PageItem it in texts)
			{
				if (rows.Count == 0 || Math.Abs(rows[rows.Count - 1][0].Top - it.Top) > 0.05f)
					rows.Add(new List<PageItem>());
				rows[rows.Count - 1].Add(it);
			}
			return rows;
		}
	}

	public class PagesCollection : List<Page>
	{
	}

	public class Document : IDisposable
	{
		public readonly PagesCollection Pages = new PagesCollection();
		public string Name = "";

		public void Dispose()
		{
			foreach (Page p in Pages)
				foreach (PageItem i in p.Items)
					if (i.Image != null) i.Image.Dispose();
			Pages.Clear();
		}
	}
}

// Stand-in for DevExpress.XtraGrid.Columns (DevExpress XtraGrid): grid columns, their collection,
// options and footer summary.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
	/// <summary>
	/// Each column keeps its own settings and notifies its owning view when one of them changes,
	/// through OnColumnsChanged or ColumnSortChanged. The summary item computes its value again
	/// from the view's rows each time SummaryValue is read.
	/// </summary>
	public class GridColumn
	{
		private string m_fieldName = "";
		private string m_caption;
		private int m_width = 75;
		private int m_visibleIndex = -1;
		private ColumnSortOrder m_sortOrder = ColumnSortOrder.None;
		private int m_sortIndex = -1;
		private readonly OptionsColumn m_options = new OptionsColumn();
		private readonly OptionsColumnFilter m_optionsFilter = new OptionsColumnFilter();
		private readonly FormatInfo m_displayFormat = new FormatInfo();
		private readonly AppearanceObject m_appearanceCell = new AppearanceObject();
		private readonly AppearanceObject m_appearanceHeader = new AppearanceObject();
		private readonly GridColumnSummaryItem m_summary;

		public GridColumn()
		{
			m_summary = new GridColumnSummaryItem(this);
		}

		internal ColumnView View { get; set; }

		public string Name { get; set; }
		public string StyleName { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public OptionsColumn OptionsColumn { get { return m_options; } }
		public OptionsColumnFilter OptionsFilter { get { return m_optionsFilter; } }
		public FormatInfo DisplayFormat { get { return m_displayFormat; } }
		public AppearanceObject AppearanceCell { get { return m_appearanceCell; } }
		public AppearanceObject AppearanceHeader { get { return m_appearanceHeader; } }
		public GridColumnSummaryItem SummaryItem { get { return m_summary; } }

		public string FieldName
		{
			get { return m_fieldName; }
			set { m_fieldName = value ?? ""; Changed(); }
		}

		public string Caption
		{
			get { return m_caption ?? m_fieldName; }
			set { m_caption = value; Changed(); }
		}

		public int Width
		{
			get { return m_width; }
			set { m_width = value; Changed(); }
		}

		// -1 hides the column; shown columns are ordered by this index.
		public int VisibleIndex
		{
			get { return m_visibleIndex; }
			set { m_visibleIndex = value; Changed(); }
		}

		public ColumnSortOrder SortOrder
		{
			get { return m_sortOrder; }
			set
			{
				if (value != ColumnSortOrder.None && m_sortIndex < 0) m_sortIndex = View == null ? 0 : View.SortedColumns.Count;
				if (value == ColumnSortOrder.None) m_sortIndex = -1;
				m_sortOrder = value;
				if (View != null) View.ColumnSortChanged();
			}
		}

		internal int SortIndex
		{
			get { return m_sortIndex; }
			set { m_sortIndex = value; }
		}

		internal void ClearSort()
		{
			m_sortOrder = ColumnSortOrder.None;
			m_sortIndex = -1;
		}

		private void Changed()
		{
			if (View != null) View.OnColumnsChanged();
		}
	}

	public class GridColumnCollection : IEnumerable
	{
		private readonly List<GridColumn> m_list = new List<GridColumn>();
		private readonly ColumnView m_view;

		internal GridColumnCollection(ColumnView view)
		{
			m_view = view;
		}

		public int Count { get { return m_list.Count; } }

		public GridColumn this[int index] { get { return m_list[index]; } }

		// The column of that field name (or, failing that, of that name); null when there is none.
		public GridColumn this[string fieldName]
		{
			get
			{
				GridColumn byName = null;
				foreach (GridColumn c in m_list)
				{
					if (c.FieldName == fieldName) return c;
					if (byName == null && c.Name == fieldName) byName = c;
				}
				return byName;
			}
		}

		public void Add(GridColumn column)
		{
			column.View = m_view;
			m_list.Add(column);
			m_view.OnColumnsChanged();
		}

		public void Clear()
		{
			foreach (GridColumn c in m_list) c.View = null;
			m_list.Clear();
			m_view.OnColumnsChanged();
		}

		public IEnumerator GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		// Shown columns in their VisibleIndex order.
		internal List<GridColumn> VisibleColumns
		{
			get
			{
				List<GridColumn> shown = m_list.FindAll(c => c.VisibleIndex >= 0);
				shown.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : m_list.IndexOf(a).CompareTo(m_list.IndexOf(b)));
				return shown;
			}
		}
	}

	public class OptionsColumn
	{
		public OptionsColumn()
		{
			AllowEdit = true;
			AllowSort = DefaultBoolean.Default;
		}

		public bool AllowEdit { get; set; }
		public bool ReadOnly { get; set; }
		public bool FixedWidth { get; set; }
		public DefaultBoolean AllowSort { get; set; }
	}

	public class OptionsColumnFilter
	{
		public OptionsColumnFilter()
		{
			AllowFilter = true;
		}

		public bool AllowFilter { get; set; }
	}

	// The column's footer summary: its value is worked out from the view's rows when asked for.
	public class GridColumnSummaryItem
	{
		private readonly GridColumn m_column;

		internal GridColumnSummaryItem(GridColumn column)
		{
			m_column = column;
			SummaryType = SummaryItemType.None;
		}

		public string FieldName { get; set; }
		public SummaryItemType SummaryType { get; set; }
		public string DisplayFormat { get; set; }

		public object SummaryValue
		{
			get
			{
				ColumnView view = m_column.View;
				if (view == null || SummaryType == SummaryItemType.None) return null;
				string fieldName = string.IsNullOrEmpty(FieldName) ? m_column.FieldName : FieldName;
				GridColumn source = new GridColumn { FieldName = fieldName };
				int count = 0;
				decimal sum = 0;
				object min = null, max = null;
				for (int h = 0; h < view.RowCount; h++)
				{
					object v = view.GetRowCellValue(h, source);
					if (v == null || v == DBNull.Value) continue;
					count++;
					if (SummaryType == SummaryItemType.Sum || SummaryType == SummaryItemType.Average) sum += Convert.ToDecimal(v);
					IComparable c = v as IComparable;
					if (c != null && (min == null || c.CompareTo(min) < 0)) min = v;
					if (c != null && (max == null || c.CompareTo(max) > 0)) max = v;
				}
				switch (SummaryType)
				{
					case SummaryItemType.Sum: return sum;
					case SummaryItemType.Average: return count == 0 ? (object)null : sum / count;
					case SummaryItemType.Count: return count;
					case SummaryItemType.Min: return min;
					case SummaryItemType.Max: return max;
				}
				return null;
			}
		}

		internal string DisplayText
		{
			get
			{
				object v = SummaryValue;
				if (v == null) return "";
				try { return string.IsNullOrEmpty(DisplayFormat) ? v.ToString() : string.Format(DisplayFormat, v); }
				catch (FormatException) { return v.ToString(); }
			}
		}
	}
}

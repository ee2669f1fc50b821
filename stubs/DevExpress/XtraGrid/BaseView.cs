// Stand-in for DevExpress.XtraGrid.Views.Base (DevExpress XtraGrid): the base views and their events.
// A ColumnView reads its rows through the grid's CurrencyManager, keeps them in its own sorted and
// filtered order (row handle = index in that order) and keeps the manager's Position on its focused row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
	/// <summary>
	/// A ColumnView copies the bound list into its own row list, filtered and sorted, and focus,
	/// cell reads and writes and validation all use handles into that list. Unlike DevExpress,
	/// where RowCount also counts group rows, RowCount and DataRowCount are equal here because the
	/// stub has no grouping. The filter is a DataColumn expression, not DevExpress criteria syntax,
	/// and it takes effect only when the source list is a DataView.
	/// </summary>
	public class ViewAppearances
	{
		private readonly Dictionary<string, AppearanceObject> m_items = new Dictionary<string, AppearanceObject>();

		public AppearanceObject GetAppearance(string name)
		{
			AppearanceObject a;
			if (!m_items.TryGetValue(name, out a))
				m_items[name] = a = new AppearanceObject();
			return a;
		}

		internal AppearanceObject Find(string name)
		{
			AppearanceObject a;
			m_items.TryGetValue(name, out a);
			return a;
		}
	}

	public class BaseView : Component, ISupportInitialize
	{
		private GridControl m_grid;
		private readonly ViewAppearances m_appearance = new ViewAppearances();

		public string Name { get; set; }
		public string PaintStyleName { get; set; }
		public ViewAppearances Appearance { get { return m_appearance; } }

		public GridControl GridControl
		{
			get { return m_grid; }
			set { m_grid = value; }
		}

		public event InvalidValueExceptionEventHandler InvalidValueException;
		public event BaseContainerValidateEditorEventHandler ValidatingEditor;

		public void BeginInit() { }
		public void EndInit() { }

		public virtual void ValidateEditor() { }
		/// <summary>
		/// In this base class CloseEditor and ValidateEditor have empty bodies, while DevExpress
		/// closes or validates the active in-place editor and saves its value.
		/// </summary>
		public virtual void CloseEditor() { }
		public virtual void UpdateCurrentRow() { }

		// The view's own control, shown by the grid while this view is its main view.
		internal virtual Control ViewControl { get { return null; } }
		// The control inside ViewControl that takes the mouse and the keys.
		internal virtual Control InputControl { get { return ViewControl; } }
		internal virtual void DataChanged() { }
		internal virtual void ApplyAppearance() { }

		protected override void Dispose(bool disposing)
		{
			if (disposing && ViewControl != null) ViewControl.Dispose();
			base.Dispose(disposing);
		}

		// Raises ValidatingEditor, then InvalidValueException when the value is refused; false when refused.
		internal bool ValidateValue(object value, string errorText)
		{
			if (errorText == null)
			{
				BaseContainerValidateEditorEventArgs ve = new BaseContainerValidateEditorEventArgs(value);
				if (ValidatingEditor != null) ValidatingEditor(this, ve);
				if (ve.Valid) return true;
				errorText = "Invalid value";
			}
			InvalidValueExceptionEventArgs ie = new InvalidValueExceptionEventArgs(errorText, null);
			if (InvalidValueException != null) InvalidValueException(this, ie);
			// The message box is shown after the handlers whatever they did, while DevExpress lets
			// a handler set ExceptionMode to stop the message.
			MessageBox.Show(ViewControl, ie.ErrorText, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}
	}

	public class ColumnView : BaseView
	{
		internal const int InvalidRowHandle = int.MinValue;

		private readonly GridColumnCollection m_columns;
		private CurrencyManager m_cm;
		private PropertyDescriptorCollection m_props;
		private readonly List<object> m_rows = new List<object>();
		private object m_focusedKey;
		private int m_focused = InvalidRowHandle;
		private string m_rowFilter = "";
		private bool m_syncing;
		private BindingContext m_ownContext;

		public ColumnView()
		{
			m_columns = new GridColumnCollection(this);
		}

		public GridColumnCollection Columns { get { return m_columns; } }

		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event CellValueChangedEventHandler CellValueChanged;
		public event ValidateRowEventHandler ValidateRow;
		public event EventHandler ColumnFilterChanged;

		public int RowCount { get { return m_rows.Count; } }
		/// <summary>
		/// DataRowCount gives the same count as RowCount because this stub has no group rows.
		/// </summary>
		public int DataRowCount { get { return m_rows.Count; } }

		public int FocusedRowHandle
		{
			get { return m_focused; }
			set { SetFocusedRow(value); }
		}

		// The columns that sort the rows, by SortIndex.
		public List<GridColumn> SortedColumns
		{
			get
			{
				List<GridColumn> sorted = new List<GridColumn>();
				foreach (GridColumn c in m_columns)
					if (c.SortOrder != ColumnSortOrder.None && c.SortIndex >= 0) sorted.Add(c);
				sorted.Sort((a, b) => a.SortIndex.CompareTo(b.SortIndex));
				return sorted;
			}
		}

		// Filter of the view, in DataColumn expression syntax ("[Field] = 'value'"); empty for none.
		public string RowFilter
		{
			get { return m_rowFilter; }
			internal set
			{
				value = value ?? "";
				if (value == m_rowFilter) return;
				m_rowFilter = value;
				Rebuild();
				if (ColumnFilterChanged != null) ColumnFilterChanged(this, EventArgs.Empty);
			}
		}

		public object GetRow(int rowHandle)
		{
			if (!IsDataRow(rowHandle)) return null;
			return m_rows[rowHandle];
		}

		public DataRow GetDataRow(int rowHandle)
		{
			DataRowView drv = GetRow(rowHandle) as DataRowView;
			return drv == null ? null : drv.Row;
		}

		public void SelectRow(int rowHandle)
		{
			if (IsDataRow(rowHandle)) SelectRowCore(rowHandle);
		}

		public override void UpdateCurrentRow()
		{
			CloseEditor();
			if (m_cm != null && m_cm.Count > 0)
			{
				try { m_cm.EndCurrentEdit(); }
				catch (Exception ex) { ValidateValue(null, ex.Message); }
			}
		}

		internal bool IsDataRow(int rowHandle)
		{
			return rowHandle >= 0 && rowHandle < m_rows.Count;
		}

		internal override void DataChanged()
		{
			Bind(GridControl);
		}

		internal virtual void SelectRowCore(int rowHandle) { }
		internal virtual void OnRowsChanged() { }
		internal virtual void OnFocusedRowShown() { }
		internal virtual void OnRowValueChanged(int rowHandle) { }
		internal virtual void OnColumnsChanged() { }

		internal PropertyDescriptor GetProperty(string fieldName)
		{
			if (m_props == null || string.IsNullOrEmpty(fieldName)) return null;
			return m_props.Find(fieldName, true);
		}

		internal object GetRowCellValue(int rowHandle, GridColumn column)
		{
			object row = GetRow(rowHandle);
			PropertyDescriptor pd = column == null ? null : GetProperty(column.FieldName);
			return row == null || pd == null ? null : pd.GetValue(row);
		}

		// Writes a cell value into the row, then raises CellValueChanged.
		internal void SetCellValue(int rowHandle, GridColumn column, object value)
		{
			object row = GetRow(rowHandle);
			PropertyDescriptor pd = GetProperty(column.FieldName);
			if (row == null || pd == null || pd.IsReadOnly) return;
			pd.SetValue(row, value == null ? DBNull.Value : value);
			if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle));
			OnRowValueChanged(rowHandle);
		}

		// Raises ValidateRow for the focused row; false when the row is refused.
		internal bool RaiseValidateRow(int rowHandle)
		{
			if (ValidateRow == null || !IsDataRow(rowHandle)) return true;
			ValidateRowEventArgs e = new ValidateRowEventArgs();
			ValidateRow(this, e);
			return e.Valid || ValidateValue(null, "Invalid row");
		}

		internal string GetDisplayText(int rowHandle, GridColumn column)
		{
			return FormatValue(column, GetRowCellValue(rowHandle, column));
		}

		internal static string FormatValue(GridColumn column, object value)
		{
			if (value == null || value == DBNull.Value) return "";
			// The format string is applied whatever the column's FormatType is, while DevExpress
			// applies DisplayFormat.FormatString only when FormatType is not None.
			string format = column == null ? null : column.DisplayFormat.FormatString;
			if (string.IsNullOrEmpty(format))
			{
				if (value is DateTime) return ((DateTime)value).ToString("d", CultureInfo.CurrentCulture);
				return Convert.ToString(value, CultureInfo.CurrentCulture);
			}
			try
			{
				if (format.IndexOf("{0", StringComparison.Ordinal) >= 0) return string.Format(format, value);
				IFormattable f = value as IFormattable;
				return f != null ? f.ToString(format, CultureInfo.CurrentCulture) : value.ToString();
			}
			catch (FormatException)
			{
				return value.ToString();
			}
		}

		// Called by the grid when its data source or binding context changes.
		internal void Bind(GridControl grid)
		{
			if (m_cm != null)
			{
				m_cm.ListChanged -= OnListChanged;
				m_cm.PositionChanged -= OnPositionChanged;
				m_cm = null;
			}
			m_props = null;
			m_rows.Clear();
			object ds = grid == null ? null : grid.DataSource;
			if (ds != null)
			{
				BindingContext bc = grid.BindingContext;
				if (bc == null) bc = m_ownContext ?? (m_ownContext = new BindingContext());
				m_cm = bc[ds, grid.DataMember ?? ""] as CurrencyManager;
			}
			if (m_cm != null)
			{
				m_props = m_cm.GetItemProperties();
				m_cm.ListChanged += OnListChanged;
				m_cm.PositionChanged += OnPositionChanged;
				if (m_columns.Count == 0)
				{
					int i = 0;
					foreach (PropertyDescriptor pd in m_props)
						m_columns.Add(new GridColumn { FieldName = pd.Name, Name = pd.Name, Caption = pd.DisplayName, VisibleIndex = i++ });
				}
			}
			OnColumnsChanged();
			Rebuild();
		}

		internal void Unbind()
		{
			if (m_cm == null) return;
			m_cm.ListChanged -= OnListChanged;
			m_cm.PositionChanged -= OnPositionChanged;
			m_cm = null;
			m_props = null;
			m_rows.Clear();
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				int h = e.NewIndex >= 0 && e.NewIndex < m_cm.List.Count ? HandleOf(m_cm.List[e.NewIndex]) : -1;
				if (h >= 0) OnRowValueChanged(h);
				return;
			}
			if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
				|| e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
			{
				m_props = m_cm.GetItemProperties();
				OnColumnsChanged();
			}
			Rebuild();
		}

		private void OnPositionChanged(object sender, EventArgs e)
		{
			if (m_syncing || m_cm == null) return;
			int h = m_cm.Position >= 0 && m_cm.Position < m_cm.List.Count ? HandleOf(m_cm.List[m_cm.Position]) : -1;
			if (h >= 0) SetFocusedRow(h);
		}

		private static object RowKey(object row)
		{
			DataRowView drv = row as DataRowView;
			return drv != null ? drv.Row : row;
		}

		private int HandleOf(object row)
		{
			object key = RowKey(row);
			for (int h = 0; h < m_rows.Count; h++)
				if (Equals(RowKey(m_rows[h]), key)) return h;
			return -1;
		}

		// Rebuilds the rows from the source with the view's filter and sort, keeping the focused row.
		internal void Rebuild()
		{
			int prev = m_focused;
			object prevKey = m_focusedKey;
			List<int> order = new List<int>();
			IList list = m_cm == null ? null : m_cm.List;
			if (list != null)
			{
				HashSet<DataRow> allowed = null;
				DataView dv = list as DataView;
				if (m_rowFilter.Length > 0 && dv != null && dv.Table != null)
					allowed = new HashSet<DataRow>(dv.Table.Select(m_rowFilter));
				for (int i = 0; i < list.Count; i++)
					if (allowed == null || allowed.Contains(((DataRowView)list[i]).Row)) order.Add(i);
				GridColumn[] sorted = SortedColumns.ToArray();
				if (sorted.Length > 0)
				{
					PropertyDescriptor[] pds = Array.ConvertAll(sorted, c => GetProperty(c.FieldName));
					order.Sort((x, y) =>
					{
						for (int k = 0; k < sorted.Length; k++)
						{
							if (pds[k] == null) continue;
							int r = CompareValues(pds[k].GetValue(list[x]), pds[k].GetValue(list[y]));
							if (r != 0) return sorted[k].SortOrder == ColumnSortOrder.Descending ? -r : r;
						}
						return x.CompareTo(y);
					});
				}
			}
			m_rows.Clear();
			foreach (int i in order) m_rows.Add(list[i]);
			OnRowsChanged();
			int handle = InvalidRowHandle;
			if (m_rows.Count > 0)
			{
				int h = prevKey == null ? -1 : HandleOf(prevKey);
				if (h < 0 && prevKey == null && m_cm.Position >= 0 && m_cm.Position < list.Count) h = HandleOf(list[m_cm.Position]);
				handle = h >= 0 ? h : Math.Min(Math.Max(prev, 0), m_rows.Count - 1);
			}
			SetFocusedRow(handle, prev, prevKey);
		}

		private static int CompareValues(object a, object b)
		{
			bool na = a == null || a == DBNull.Value, nb = b == null || b == DBNull.Value;
			if (na || nb) return na == nb ? 0 : (na ? -1 : 1);
			if (a is string && b is string) return string.Compare((string)a, (string)b, StringComparison.CurrentCultureIgnoreCase);
			IComparable ca = a as IComparable;
			if (ca != null && a.GetType() == b.GetType()) return ca.CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}

		private void SetFocusedRow(int handle)
		{
			if (m_rows.Count == 0) handle = InvalidRowHandle;
			else handle = Math.Min(Math.Max(handle, 0), m_rows.Count - 1);
			SetFocusedRow(handle, m_focused, m_focusedKey);
		}

		private void SetFocusedRow(int handle, int prev, object prevKey)
		{
			m_focused = handle;
			m_focusedKey = IsDataRow(handle) ? RowKey(m_rows[handle]) : null;
			if (IsDataRow(handle) && m_cm != null)
			{
				int index = m_cm.List.IndexOf(m_rows[handle]);
				if (index >= 0 && m_cm.Position != index)
				{
					m_syncing = true;
					try { m_cm.Position = index; }
					finally { m_syncing = false; }
				}
			}
			OnFocusedRowShown();
			if ((prev != handle || !Equals(prevKey, m_focusedKey)) && FocusedRowChanged != null)
				FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, handle));
		}

		internal void ColumnSortChanged()
		{
			Rebuild();
		}
	}

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			PrevFocusedRowHandle = prevFocusedRowHandle;
			FocusedRowHandle = focusedRowHandle;
		}

		public int PrevFocusedRowHandle { get; private set; }
		public int FocusedRowHandle { get; private set; }
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class CellValueChangedEventArgs : EventArgs
	{
		/// <summary>
		/// These args carry only the row handle, while the DevExpress args also carry the column
		/// and the new value.
		/// </summary>
		public CellValueChangedEventArgs(int rowHandle)
		{
			RowHandle = rowHandle;
		}

		public int RowHandle { get; private set; }
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class ValidateRowEventArgs : EventArgs
	{
		/// <summary>
		/// Handlers get no row handle, row or error text here, unlike the DevExpress
		/// ValidateRowEventArgs, so they can only set Valid.
		/// </summary>
		public ValidateRowEventArgs()
		{
			Valid = true;
		}

		public bool Valid { get; set; }
	}

	public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
}

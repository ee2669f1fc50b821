// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView (DevExpress XtraGrid): the tabular view,
// shown in a Windows Forms DataGridView whose rows follow the view's row handles, with its options.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum DrawFocusRectStyle
	{
		None,
		CellFocus,
		RowFocus,
		RowFullFocus
	}

	public class GridOptionsView
	{
		public GridOptionsView()
		{
			ColumnAutoWidth = ShowGroupPanel = ShowFilterPanel = ShowIndicator = ShowHorzLines = true;
		}

		public bool ColumnAutoWidth { get; set; }
		/// <summary>
		/// XtraGrid shows a group panel above the column headers when ShowGroupPanel is true. This
		/// view keeps the flag but builds no group panel; its host holds only the DataGridView and
		/// the footer.
		/// </summary>
		public bool ShowGroupPanel { get; set; }
		public bool ShowFilterPanel { get; set; }
		public bool ShowIndicator { get; set; }
		public bool ShowHorzLines { get; set; }
		public bool ShowFooter { get; set; }
		public FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
	}

	public class GridOptionsCustomization
	{
		public GridOptionsCustomization()
		{
			AllowGroup = AllowRowSizing = true;
		}

		public bool AllowGroup { get; set; }
		public bool AllowRowSizing { get; set; }
	}

	public class GridOptionsMenu
	{
		public GridOptionsMenu()
		{
			EnableColumnMenu = EnableGroupPanelMenu = EnableFooterMenu = true;
		}

		public bool EnableColumnMenu { get; set; }
		public bool EnableGroupPanelMenu { get; set; }
		public bool EnableFooterMenu { get; set; }
	}

	public class GridOptionsNavigation
	{
		public GridOptionsNavigation()
		{
			UseTabKey = true;
		}

		public bool UseTabKey { get; set; }
	}

	public class GridView : ColumnView
	{
		private readonly GridOptionsView m_optionsView = new GridOptionsView();
		private readonly GridOptionsCustomization m_optionsCustomization = new GridOptionsCustomization();
		private readonly GridOptionsMenu m_optionsMenu = new GridOptionsMenu();
		private readonly GridOptionsNavigation m_optionsNavigation = new GridOptionsNavigation();
		private readonly Panel m_host = new Panel();
		private readonly DataGridView m_dgv = new DataGridView();
		private readonly Panel m_footer = new Panel();
		private bool m_filling;
		private int m_dirtyRow = -1;
		private ContextMenuStrip m_filterMenu;

		public GridView()
		{
			FocusRectStyle = DrawFocusRectStyle.CellFocus;
			m_dgv.Dock = DockStyle.Fill;
			m_dgv.AllowUserToAddRows = false;
			m_dgv.AllowUserToDeleteRows = false;
			// Users cannot drag headers to reorder columns in this stub, whereas XtraGrid lets
			// them move columns by default.
			m_dgv.AllowUserToOrderColumns = false;
			m_dgv.MultiSelect = false;
			m_dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			m_dgv.BackgroundColor = SystemColors.Window;
			m_dgv.BorderStyle = BorderStyle.None;
			m_dgv.EnableHeadersVisualStyles = false;
			m_dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			m_dgv.RowHeadersWidth = 20;
			m_dgv.CurrentCellChanged += OnCurrentCellChanged;
			m_dgv.CellValueChanged += OnCellValueChanged;
			m_dgv.CellMouseClick += OnCellMouseClick;
			m_dgv.KeyDown += OnKeyDown;
			m_dgv.RowValidating += OnRowValidating;
			m_dgv.DataError += (s, e) => { e.ThrowException = false; e.Cancel = !ValidateValue(null, e.Exception == null ? null : e.Exception.Message); };
			m_dgv.ColumnHeaderMouseClick += OnHeaderMouseClick;
			m_dgv.ColumnWidthChanged += (s, e) => m_footer.Invalidate();
			m_dgv.Scroll += (s, e) => m_footer.Invalidate();
			m_footer.Dock = DockStyle.Bottom;
			m_footer.Height = 20;
			m_footer.Visible = false;
			m_footer.Paint += OnFooterPaint;
			m_host.Controls.Add(m_dgv);
			m_host.Controls.Add(m_footer);
		}

		public GridOptionsView OptionsView { get { return m_optionsView; } }
		public GridOptionsCustomization OptionsCustomization { get { return m_optionsCustomization; } }
		public GridOptionsMenu OptionsMenu { get { return m_optionsMenu; } }
		public GridOptionsNavigation OptionsNavigation { get { return m_optionsNavigation; } }
		public DrawFocusRectStyle FocusRectStyle { get; set; }

		internal override Control ViewControl { get { return m_host; } }
		internal override Control InputControl { get { return m_dgv; } }

		public override void ValidateEditor()
		{
			if (m_dgv.IsCurrentCellInEditMode) m_dgv.EndEdit();
		}

		public override void CloseEditor()
		{
			if (m_dgv.IsCurrentCellInEditMode && !m_dgv.EndEdit()) m_dgv.CancelEdit();
		}

		public override void UpdateCurrentRow()
		{
			base.UpdateCurrentRow();
			if (m_dirtyRow >= 0 && RaiseValidateRow(m_dirtyRow)) m_dirtyRow = -1;
		}

		internal override void SelectRowCore(int rowHandle)
		{
			if (rowHandle < m_dgv.Rows.Count) m_dgv.Rows[rowHandle].Selected = true;
		}

		// Makes the DataGridView's columns from the view's shown columns.
		internal override void OnColumnsChanged()
		{
			m_filling = true;
			try
			{
				m_dgv.Rows.Clear();
				m_dgv.Columns.Clear();
				foreach (GridColumn c in Columns.VisibleColumns)
				{
					PropertyDescriptor pd = GetProperty(c.FieldName);
					Type type = DataType(c);
					bool check = c.ColumnEdit is RepositoryItemCheckEdit || type == typeof(bool);
					DataGridViewColumn dc = check ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					dc.Tag = c;
					dc.Name = c.Name ?? c.FieldName;
					dc.HeaderText = c.Caption;
					// Text cells hold the display text; OnCellValueChanged turns what the user types into the field's type.
					dc.ValueType = check ? typeof(bool) : typeof(string);
					dc.Width = Math.Max(c.Width, 5);
					dc.FillWeight = Math.Max(c.Width, 1);
					dc.Resizable = c.OptionsColumn.FixedWidth ? DataGridViewTriState.False : DataGridViewTriState.True;
					// Check boxes are toggled by the view itself (OnCellMouseClick, OnKeyDown).
					dc.ReadOnly = check || !IsEditable(c, pd);
					dc.SortMode = c.OptionsColumn.AllowSort == DefaultBoolean.False ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Programmatic;
					dc.DefaultCellStyle.Alignment = Align(c.AppearanceCell.TextOptions.HAlignment, !check && IsNumeric(type));
					if (c.AppearanceHeader.Options.UseTextOptions)
						dc.HeaderCell.Style.Alignment = Align(c.AppearanceHeader.TextOptions.HAlignment, false);
					m_dgv.Columns.Add(dc);
				}
			}
			finally
			{
				m_filling = false;
			}
			ApplyAppearance();
			OnRowsChanged();
			OnFocusedRowShown();
		}

		private Type DataType(GridColumn c)
		{
			PropertyDescriptor pd = GetProperty(c.FieldName);
			return pd == null ? typeof(string) : (Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType);
		}

		private static bool IsEditable(GridColumn c, PropertyDescriptor pd)
		{
			return c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly && pd != null && !pd.IsReadOnly;
		}

		private static DataGridViewContentAlignment Align(HorzAlignment a, bool numeric)
		{
			switch (a)
			{
				case HorzAlignment.Center: return DataGridViewContentAlignment.MiddleCenter;
				case HorzAlignment.Far: return DataGridViewContentAlignment.MiddleRight;
				case HorzAlignment.Near: return DataGridViewContentAlignment.MiddleLeft;
			}
			return numeric ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
		}

		private static bool IsNumeric(Type t)
		{
			return t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte);
		}

		// Refills the DataGridView's rows, one per row handle.
		internal override void OnRowsChanged()
		{
			m_filling = true;
			try
			{
				m_dirtyRow = -1;
				m_dgv.Rows.Clear();
				List<DataGridViewRow> rows = new List<DataGridViewRow>(RowCount);
				for (int h = 0; h < RowCount; h++)
				{
					DataGridViewRow r = new DataGridViewRow();
					r.CreateCells(m_dgv);
					FillRow(r, h);
					rows.Add(r);
				}
				if (rows.Count > 0) m_dgv.Rows.AddRange(rows.ToArray());
				foreach (DataGridViewColumn dc in m_dgv.Columns)
				{
					GridColumn c = (GridColumn)dc.Tag;
					dc.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
						: c.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
				}
			}
			finally
			{
				m_filling = false;
			}
			ApplyAppearance();
			m_footer.Invalidate();
		}

		private void FillRow(DataGridViewRow r, int h)
		{
			for (int i = 0; i < m_dgv.Columns.Count; i++)
			{
				object v = GetRowCellValue(h, (GridColumn)m_dgv.Columns[i].Tag);
				r.Cells[i].Value = m_dgv.Columns[i] is DataGridViewCheckBoxColumn ? (object)IsChecked(v) : FormatValue((GridColumn)m_dgv.Columns[i].Tag, v);
			}
		}

		internal override void OnRowValueChanged(int rowHandle)
		{
			if (m_filling || rowHandle >= m_dgv.Rows.Count) return;
			m_filling = true;
			try { FillRow(m_dgv.Rows[rowHandle], rowHandle); }
			finally { m_filling = false; }
			m_footer.Invalidate();
		}

		// Moves the DataGridView's current cell to the focused row.
		internal override void OnFocusedRowShown()
		{
			int h = FocusedRowHandle;
			if (m_filling || h < 0 || h >= m_dgv.Rows.Count || m_dgv.Columns.Count == 0) return;
			if (m_dgv.CurrentCell != null && m_dgv.CurrentCell.RowIndex == h) return;
			int col = m_dgv.CurrentCell != null ? m_dgv.CurrentCell.ColumnIndex : 0;
			m_filling = true;
			try
			{
				m_dgv.CurrentCell = m_dgv.Rows[h].Cells[col];
				m_dgv.Rows[h].Selected = true;
			}
			catch (InvalidOperationException) { }
			finally { m_filling = false; }
		}

		private void OnCurrentCellChanged(object sender, EventArgs e)
		{
			if (m_filling || m_dgv.CurrentCell == null) return;
			int row = m_dgv.CurrentCell.RowIndex;
			if (row == FocusedRowHandle) return;
			// Leaving an edited row validates it first; a refused row keeps the focus.
			if (m_dirtyRow >= 0 && m_dirtyRow != row)
			{
				int dirty = m_dirtyRow;
				if (!RaiseValidateRow(dirty))
				{
					m_dgv.BeginInvoke((MethodInvoker)OnFocusedRowShown);
					return;
				}
				m_dirtyRow = -1;
			}
			FocusedRowHandle = row;
		}

		private static bool IsChecked(object v)
		{
			if (v == null || v == DBNull.Value) return false;
			if (v is bool) return (bool)v;
			if (v is string) return (string)v == "1" || string.Equals((string)v, "true", StringComparison.OrdinalIgnoreCase);
			try { return Convert.ToDecimal(v) != 0; }
			catch (Exception) { return false; }
		}

		private GridColumn ColumnAt(int index)
		{
			return index >= 0 && index < m_dgv.Columns.Count ? (GridColumn)m_dgv.Columns[index].Tag : null;
		}

		// Turns the text typed in a cell into a value of the field's type; false when it is not one.
		private static bool TryParse(Type type, object formatted, out object value)
		{
			value = formatted;
			if (type == typeof(bool) || !(formatted is string)) return true;
			string text = ((string)formatted).Trim();
			value = DBNull.Value;
			if (text.Length == 0 || type == null) return true;
			if (type == typeof(string)) { value = formatted; return true; }
			if (type == typeof(DateTime))
			{
				DateTime d;
				if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return false;
				value = d;
				return true;
			}
			decimal n;
			string plain = text.Replace(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol, "").Replace("%", "");
			if (IsNumeric(type) && decimal.TryParse(plain, NumberStyles.Any, CultureInfo.CurrentCulture, out n))
			{
				try { value = Convert.ChangeType(n, type, CultureInfo.CurrentCulture); return true; }
				catch (OverflowException) { return false; }
			}
			try { value = Convert.ChangeType(text, type, CultureInfo.CurrentCulture); return true; }
			catch (Exception) { return false; }
		}

		private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.RowIndex >= 0) ToggleCheck(e.RowIndex, e.ColumnIndex);
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space && m_dgv.CurrentCell != null && !m_dgv.IsCurrentCellInEditMode)
				e.Handled = ToggleCheck(m_dgv.CurrentCell.RowIndex, m_dgv.CurrentCell.ColumnIndex);
		}

		// Flips an editable check box cell; false when the cell is not one.
		private bool ToggleCheck(int row, int column)
		{
			GridColumn c = ColumnAt(column);
			if (c == null || !(m_dgv.Columns[column] is DataGridViewCheckBoxColumn) || !IsEditable(c, GetProperty(c.FieldName))) return false;
			m_dgv.Rows[row].Cells[column].Value = !IsChecked(m_dgv.Rows[row].Cells[column].Value);
			return true;
		}

		// Writes an edited cell into its row.
		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			GridColumn c = ColumnAt(e.ColumnIndex);
			if (m_filling || c == null || e.RowIndex < 0) return;
			object v = m_dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			Type type = DataType(c);
			if (v is bool)
			{
				if (type != typeof(bool)) v = type == typeof(string) ? (object)((bool)v ? "1" : "0") : Convert.ChangeType((bool)v ? 1 : 0, type);
			}
			else
			{
				if (v as string == GetDisplayText(e.RowIndex, c)) return;
				object parsed;
				bool ok = TryParse(type, v ?? "", out parsed);
				if (!(ok ? ValidateValue(parsed, null) : ValidateValue(null, "Invalid value")))
				{
					OnRowValueChanged(e.RowIndex);
					return;
				}
				v = parsed;
			}
			object old = GetRowCellValue(e.RowIndex, c);
			if (Equals(old, v) || ((old == null || old == DBNull.Value) && (v == null || v == DBNull.Value))) return;
			m_dirtyRow = e.RowIndex;
			SetCellValue(e.RowIndex, c, v);
		}

		private void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (m_filling || e.RowIndex != m_dirtyRow) return;
			if (RaiseValidateRow(e.RowIndex)) m_dirtyRow = -1;
			else e.Cancel = true;
		}

		// A left click on a header sorts by that column (Ctrl adds it to the sort); a right click
		// offers the column's values as a filter.
		private void OnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			GridColumn c = ColumnAt(e.ColumnIndex);
			if (c == null) return;
			// In XtraGrid a right click on a header opens the column menu, governed by
			// OptionsMenu.EnableColumnMenu. This stub never reads that option and instead pops up
			// a list of the column's distinct values, which stops collecting once 200 are found.
			if (e.Button == MouseButtons.Right)
			{
				if (c.OptionsFilter.AllowFilter) ShowFilterMenu(c, e.ColumnIndex);
				return;
			}
			if (e.Button != MouseButtons.Left || c.OptionsColumn.AllowSort == DefaultBoolean.False) return;
			ColumnSortOrder order = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
			// In XtraGrid, Shift+click adds a column to the sort and Ctrl+click clears that
			// column's sort. Here Ctrl+click adds the column to the sort, and Shift has no effect.
			if ((Control.ModifierKeys & Keys.Control) == 0)
				foreach (GridColumn s in Columns) if (s != c) s.ClearSort();
			if (c.SortOrder == ColumnSortOrder.None) c.SortIndex = SortedColumns.Count;
			c.SortOrder = order;
		}

		private void ShowFilterMenu(GridColumn c, int columnIndex)
		{
			PropertyDescriptor pd = GetProperty(c.FieldName);
			if (pd == null) return;
			if (m_filterMenu == null) m_filterMenu = new ContextMenuStrip();
			ContextMenuStrip menu = m_filterMenu;
			menu.Items.Clear();
			menu.Items.Add("(All)", null, (s, a) => RowFilter = "");
			SortedDictionary<string, object> values = new SortedDictionary<string, object>();
			for (int h = 0; h < RowCount && values.Count < 200; h++)
			{
				object v = GetRowCellValue(h, c);
				if (v != null && v != DBNull.Value) values[FormatValue(c, v)] = v;
			}
			foreach (KeyValuePair<string, object> kv in values)
			{
				object v = kv.Value;
				menu.Items.Add(kv.Key, null, (s, a) => RowFilter = "[" + c.FieldName + "] = " + Literal(v));
			}
			Rectangle r = m_dgv.GetCellDisplayRectangle(columnIndex, -1, false);
			menu.Show(m_dgv, new Point(r.Left, r.Bottom));
		}

		private static string Literal(object v)
		{
			if (v is string) return "'" + ((string)v).Replace("'", "''") + "'";
			if (v is DateTime) return "#" + ((DateTime)v).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#";
			if (v is bool) return (bool)v ? "True" : "False";
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		private void OnFooterPaint(object sender, PaintEventArgs e)
		{
			for (int i = 0; i < m_dgv.Columns.Count; i++)
			{
				GridColumn c = (GridColumn)m_dgv.Columns[i].Tag;
				if (c.SummaryItem.SummaryType == SummaryItemType.None) continue;
				Rectangle r = m_dgv.GetColumnDisplayRectangle(i, false);
				if (r.Width <= 0) continue;
				TextRenderer.DrawText(e.Graphics, c.SummaryItem.DisplayText, m_dgv.Font, new Rectangle(r.Left, 0, r.Width, m_footer.Height),
					m_footer.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
		}

		// Applies the options and the appearances that change what the view shows or allows.
		internal override void ApplyAppearance()
		{
			m_dgv.RowHeadersVisible = m_optionsView.ShowIndicator;
			m_dgv.CellBorderStyle = m_optionsView.ShowHorzLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleVertical;
			m_dgv.AutoSizeColumnsMode = m_optionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
			m_dgv.AllowUserToResizeRows = m_optionsCustomization.AllowRowSizing;
			m_dgv.StandardTab = !m_optionsNavigation.UseTabKey;
			m_footer.Visible = m_optionsView.ShowFooter;
			// Only the FocusedRow, HeaderPanel, Empty and FooterPanel appearances are applied
			// here. Other appearances that XtraGrid honours, such as Row, EvenRow or GroupRow,
			// have no effect in this stub.
			AppearanceObject a = Appearance.Find("FocusedRow");
			if (a != null)
			{
				if (!a.BackColor.IsEmpty) m_dgv.DefaultCellStyle.SelectionBackColor = a.BackColor;
				if (!a.ForeColor.IsEmpty) m_dgv.DefaultCellStyle.SelectionForeColor = a.ForeColor;
			}
			a = Appearance.Find("HeaderPanel");
			if (a != null)
			{
				if (!a.BackColor.IsEmpty) m_dgv.ColumnHeadersDefaultCellStyle.BackColor = m_dgv.RowHeadersDefaultCellStyle.BackColor = a.BackColor;
				if (a.Options.UseFont) m_dgv.ColumnHeadersDefaultCellStyle.Font = a.Font;
			}
			a = Appearance.Find("Empty");
			if (a != null && !a.BackColor.IsEmpty) m_dgv.BackgroundColor = a.BackColor;
			a = Appearance.Find("FooterPanel");
			if (a != null && !a.BackColor.IsEmpty) m_footer.BackColor = a.BackColor;
		}
	}
}

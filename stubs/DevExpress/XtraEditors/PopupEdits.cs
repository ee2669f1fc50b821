// Stand-in for the DevExpress.XtraEditors drop-down editors: DateEdit (a TextBox with a MonthCalendar
// drop-down), ComboBoxEdit and LookUpEdit (on a ComboBox), PopupContainerEdit and PopupContainerControl.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	/// <summary>An editor with a drop-down opened by its Combo button; QueryPopUp and QueryCloseUp may cancel the opening and closing.</summary>
	public class PopupBaseEdit : ButtonEdit {
		Form popupForm;
		bool popupOpen, closing;

		public PopupBaseEdit() {
			Inner.Click += delegate { if(Properties.TextEditStyle != TextEditStyles.Standard && !Properties.ReadOnly) ShowPopup(); };
			Inner.KeyDown += delegate(object s, KeyEventArgs e) {
				KeyShortcut key = Properties.CloseUpKey;
				if(e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) {
					if(popupOpen) ClosePopup(); else ShowPopup();
					e.Handled = true;
				} else if(popupOpen && (e.KeyCode == Keys.Escape || (key != null && e.KeyCode == key.Key))) {
					ClosePopup();
					e.Handled = true;
				}
			};
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }
		public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }

		public event CancelEventHandler QueryPopUp;
		public event CancelEventHandler QueryCloseUp;
		protected bool OnQueryPopUp() { CancelEventArgs e = new CancelEventArgs(); QueryPopUp?.Invoke(this, e); return !e.Cancel; }
		protected bool OnQueryCloseUp() { CancelEventArgs e = new CancelEventArgs(); QueryCloseUp?.Invoke(this, e); return !e.Cancel; }

		protected internal override void OnEditorButtonClick(EditorButton button) {
			if(button.Kind == ButtonPredefines.Combo && !Properties.ReadOnly) {
				if(popupOpen) ClosePopup(); else ShowPopup();
			}
			base.OnEditorButtonClick(button);
		}

		/// <summary>The control shown in the drop-down; null when the editor has none.</summary>
		protected virtual Control GetPopupContent() { return null; }

		public void ShowPopup() {
			if(popupOpen) return;
			Control content = GetPopupContent();
			if(content == null || !OnQueryPopUp() || popupOpen) return;
			if(popupForm == null) {
				popupForm = new Form();
				popupForm.FormBorderStyle = FormBorderStyle.None;
				popupForm.ShowInTaskbar = false;
				popupForm.StartPosition = FormStartPosition.Manual;
				popupForm.Deactivate += delegate { if(popupOpen) ClosePopup(); };
			}
			if(content.Parent != popupForm) content.Parent = popupForm;
			content.Location = Point.Empty;
			if(Properties.PopupWidth > content.Width) content.Width = Properties.PopupWidth;
			popupForm.ClientSize = content.Size;
			popupForm.Location = PointToScreen(new Point(0, Height));
			popupOpen = true;
			content.Visible = true;
			Form owner = FindForm();
			if(owner != null && popupForm.Owner != owner) popupForm.Owner = owner;
			popupForm.Show();
			content.Focus();
		}

		public void ClosePopup() {
			if(!popupOpen || closing) return;
			closing = true;
			try {
				if(!OnQueryCloseUp()) return;
				popupOpen = false;
				popupForm.Hide();
				if(ContainsFocus || popupForm.ContainsFocus) Inner.Focus();
			} finally { closing = false; }
		}

		internal bool IsPopupOpen { get { return popupOpen; } }

		protected override void Dispose(bool disposing) {
			if(disposing && popupForm != null) popupForm.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>A date editor: EditValue is a DateTime, or null when the text is empty; the Combo button drops down a calendar.</summary>
	public class DateEdit : PopupBaseEdit {
		MonthCalendar calendar;
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
		public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
		protected override bool CommitOnLeave { get { return true; } }

		public DateTime DateTime {
			get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
			set { EditValue = value; }
		}

		protected override bool ParseText(string text, out object value) {
			value = null;
			text = text.Trim();
			if(text.Length == 0 || IsEmptyMaskText(text)) {
				if(Properties.AllowNullInput == DefaultBoolean.False) return false;
				return true;
			}
			DateTime d;
			string format = Properties.EditFormat.FormatString;
			if(format.Length > 1 && DateTime.TryParseExact(text, format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d)) { value = d; return true; }
			if(DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d)) { value = d; return true; }
			return false;
		}
		protected override bool IsCompleteText(string text) {
			DateTime d;
			string format = Properties.EditFormat.FormatString;
			return text.Trim().Length != 0 && DateTime.TryParseExact(text.Trim(), format.Length != 0 ? format : "d", CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d);
		}
		bool IsEmptyMaskText(string text) {
			foreach(char c in text) if(char.IsLetterOrDigit(c)) return false;
			return true;
		}

		protected override Control GetPopupContent() {
			if(calendar == null) {
				calendar = new MonthCalendar();
				calendar.MaxSelectionCount = 1;
				calendar.DateSelected += delegate(object s, DateRangeEventArgs e) {
					SetEditValue(e.Start.Date, true);
					ClosePopup();
				};
			}
			if(EditValue is DateTime) calendar.SetDate((DateTime)EditValue);
			calendar.Size = calendar.SingleMonthSize;
			return calendar;
		}
	}

	/// <summary>A combo box of Properties.Items; EditValue is the picked item or the typed text.</summary>
	public class ComboBoxEdit : PopupBaseEdit {
		public ComboBoxEdit() {
			ComboBox box = (ComboBox)Inner;
			box.SelectedIndexChanged += delegate {
				if(updatingDisplay) return;
				if(box.SelectedIndex >= 0) SetEditValue(box.SelectedItem, true);
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			};
		}
		protected override Control CreateInnerControl() { return new ComboBox(); }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
		public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
		protected override bool IsOwnButton(EditorButton button) { return button.Kind == ButtonPredefines.Combo; }

		public event EventHandler SelectedIndexChanged;

		public int SelectedIndex {
			get { return ((ComboBox)Inner).SelectedIndex; }
			set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
		}

		protected override void OnPropertiesChanged() {
			ComboBox box = (ComboBox)Inner;
			updatingDisplay = true;
			try {
				box.Items.Clear();
				foreach(object item in Properties.Items) box.Items.Add(item);
				box.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
				box.Enabled = OwnButtonsEnabled();
			} finally { updatingDisplay = false; }
			base.OnPropertiesChanged();
		}

		protected override void UpdateDisplay() {
			ComboBox box = (ComboBox)Inner;
			int index = EditValue == null ? -1 : ((IList)Properties.Items).IndexOf(EditValue);
			bool changed = box.SelectedIndex != index;
			updatingDisplay = true;
			try {
				box.SelectedIndex = index;
				if(index < 0 && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = EditValue == null || EditValue == DBNull.Value ? Properties.NullText : EditValue.ToString();
			} finally { updatingDisplay = false; }
			if(changed) SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A lookup on a drop-down list box: it lists the rows of Properties.DataSource by DisplayMember,
	/// holds the ValueMember of the picked row in EditValue, and shows NullText when it holds nothing.
	/// </summary>
	public class LookUpEdit : PopupBaseEdit {
		sealed class Entry {
			public object Value;
			public string Text;
			public string[] Columns;
			public override string ToString() { return Text; }
		}

		public LookUpEdit() {
			ComboBox box = (ComboBox)Inner;
			// The lookup list is a plain combo box in drop-down-list style, not a separate popup
			// window as in DevExpress. GetPopupContent is not overridden and returns null, so
			// PopupBaseEdit's own popup form never opens for a lookup.
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.SelectedIndexChanged += delegate {
				if(updatingDisplay || box.SelectedIndex < 0) return;
				SetEditValue(((Entry)box.SelectedItem).Value, true);
			};
			box.DrawItem += DrawEntry;
			// The Cancel flag that handlers set on these two events is ignored here, so the list
			// opens and closes anyway. In DevExpress, a cancelled QueryPopUp or QueryCloseUp keeps
			// the popup as it was.
			box.DropDown += delegate { OnQueryPopUp(); };
			box.DropDownClosed += delegate { OnQueryCloseUp(); };
		}
		protected override Control CreateInnerControl() { return new ComboBox(); }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }
		public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
		protected override bool IsOwnButton(EditorButton button) { return button.Kind == ButtonPredefines.Combo; }
		protected override bool TextIsValue { get { return false; } }

		IEnumerable Rows() {
			object ds = Properties.DataSource;
			if(ds is DataTable) return ((DataTable)ds).DefaultView;
			if(ds is DataSet && ((DataSet)ds).Tables.Count > 0) return ((DataSet)ds).Tables[0].DefaultView;
			return ds as IEnumerable;
		}
		static object Field(object row, string member) {
			if(member.Length == 0) return row;
			DataRowView rv = row as DataRowView;
			if(rv != null) return rv.Row.Table.Columns.Contains(member) ? rv[member] : null;
			PropertyDescriptor pd = TypeDescriptor.GetProperties(row)[member];
			return pd != null ? pd.GetValue(row) : row;
		}

		protected override void OnPropertiesChanged() {
			ComboBox box = (ComboBox)Inner;
			updatingDisplay = true;
			try {
				box.Items.Clear();
				IEnumerable rows = Rows();
				if(rows != null) {
					foreach(object row in rows) {
						Entry entry = new Entry();
						entry.Value = Field(row, Properties.ValueMember);
						entry.Text = Convert.ToString(Field(row, Properties.DisplayMember.Length != 0 ? Properties.DisplayMember : Properties.ValueMember));
						entry.Columns = new string[Properties.Columns.Count];
						for(int i = 0; i < entry.Columns.Length; i++) entry.Columns[i] = Convert.ToString(Field(row, Properties.Columns[i].FieldName));
						box.Items.Add(entry);
					}
				}
				box.Enabled = OwnButtonsEnabled();
				if(Properties.PopupWidth > 0) box.DropDownWidth = Properties.PopupWidth;
				box.DrawMode = Properties.Columns.Count > 1 ? DrawMode.OwnerDrawFixed : DrawMode.Normal;
			} finally { updatingDisplay = false; }
			base.OnPropertiesChanged();
		}

		/// <summary>Draws a row of the drop-down list with one cell per lookup column; the edit box shows the display text only.</summary>
		void DrawEntry(object sender, DrawItemEventArgs e) {
			// No header row is drawn, whatever Properties.ShowHeader says, whereas a DevExpress
			// lookup shows its column captions above the rows when ShowHeader is true.
			e.DrawBackground();
			if(e.Index >= 0) {
				Entry entry = (Entry)((ComboBox)Inner).Items[e.Index];
				Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : e.ForeColor;
				if((e.State & DrawItemState.ComboBoxEdit) != 0 || entry.Columns.Length == 0)
					TextRenderer.DrawText(e.Graphics, entry.Text, e.Font, e.Bounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
				else {
					int width = e.Bounds.Width / entry.Columns.Length;
					for(int i = 0; i < entry.Columns.Length; i++) {
						Rectangle cell = new Rectangle(e.Bounds.X + i * width, e.Bounds.Y, width, e.Bounds.Height);
						TextRenderer.DrawText(e.Graphics, entry.Columns[i], e.Font, cell, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
					}
				}
			}
			e.DrawFocusRectangle();
		}

		int IndexOfValue(object value) {
			if(value == null || value == DBNull.Value) return -1;
			ComboBox box = (ComboBox)Inner;
			for(int i = 0; i < box.Items.Count; i++) {
				object v = ((Entry)box.Items[i]).Value;
				if(Equals(v, value) || (v != null && v != DBNull.Value && v.ToString() == value.ToString())) return i;
			}
			return -1;
		}

		protected override void UpdateDisplay() {
			ComboBox box = (ComboBox)Inner;
			updatingDisplay = true;
			try { box.SelectedIndex = IndexOfValue(EditValue); } finally { updatingDisplay = false; }
		}

		public override string Text {
			get { ComboBox box = (ComboBox)Inner; return box.SelectedIndex >= 0 ? box.Text : Properties.NullText; }
			set { base.Text = value; }
		}
	}

	/// <summary>An editor whose drop-down is the PopupContainerControl named in Properties.PopupControl.</summary>
	public class PopupContainerEdit : PopupBaseEdit {
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }
		public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

		protected override void OnPropertiesChanged() {
			PopupContainerControl popup = Properties.PopupControl;
			if(popup != null && !IsPopupOpen) popup.Visible = false;
			base.OnPropertiesChanged();
		}
		protected override Control GetPopupContent() { return Properties.PopupControl; }
	}

	/// <summary>The panel that a PopupContainerEdit drops down.</summary>
	public class PopupContainerControl : Panel {
		public PopupContainerControl() { BorderStyle = BorderStyle.FixedSingle; }
	}
}

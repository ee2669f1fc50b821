// Stand-in for DevExpress.XtraEditors.Controls (editor buttons, editor event args, editor enums, lookup columns, list items).
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls {
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Office = Office2003, Style = Style3D }
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Plus, Minus, Redo, Undo, OK, Delete, DropDown = Combo }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	public enum ProgressViewStyle { Broken, Solid }
	public enum FilterButtonShowMode { Default, SmartTag, Button }

	/// <summary>A button shown at the right of a button edit; its Kind picks the glyph.</summary>
	public class EditorButton {
		readonly ButtonPredefines kind;
		bool enabled = true;
		internal event EventHandler Changed;
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }
		public EditorButton(ButtonPredefines kind) { this.kind = kind; }
		/// <summary>
		/// Kind is fixed when the button is constructed in this stub, unlike DevExpress, where
		/// EditorButton.Kind can also be set later.
		/// </summary>
		public ButtonPredefines Kind { get { return kind; } }
		public bool Enabled { get { return enabled; } set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public object Tag { get; set; }

		internal string GlyphText {
			get {
				switch(kind) {
					case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.SpinDown: return "\u25BC";
					case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25B2";
					case ButtonPredefines.Close: case ButtonPredefines.Delete: return "x";
					case ButtonPredefines.Plus: return "+";
					case ButtonPredefines.Minus: return "-";
					case ButtonPredefines.OK: return "OK";
					default: return "...";
				}
			}
		}
	}

	public class EditorButtonCollection : CollectionBase {
		internal event EventHandler CollectionChanged;
		public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
		public int Add(EditorButton button) { return List.Add(button); }
		public void AddRange(EditorButton[] buttons) { foreach(EditorButton b in buttons) List.Add(b); }
		void Changed(object sender, EventArgs e) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
		protected override void OnInsertComplete(int index, object value) { ((EditorButton)value).Changed += Changed; Changed(this, EventArgs.Empty); }
		protected override void OnRemoveComplete(int index, object value) { ((EditorButton)value).Changed -= Changed; Changed(this, EventArgs.Empty); }
		protected override void OnClear() { foreach(EditorButton b in InnerList) b.Changed -= Changed; }
		protected override void OnClearComplete() { Changed(this, EventArgs.Empty); }
	}

	public class ChangingEventArgs : CancelEventArgs {
		/// <summary>
		/// The old value passed in is dropped, so handlers here see only NewValue, unlike
		/// DevExpress, whose ChangingEventArgs also exposes OldValue.
		/// </summary>
		public ChangingEventArgs(object oldValue, object newValue) { NewValue = newValue; }
		public object NewValue { get; set; }
	}
	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	public class ButtonPressedEventArgs : EventArgs {
		readonly EditorButton button;
		public ButtonPressedEventArgs(EditorButton button) { this.button = button; }
		public EditorButton Button { get { return button; } }
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class InvalidValueExceptionEventArgs : EventArgs {
		public InvalidValueExceptionEventArgs(string errorText, object value) { ErrorText = errorText; }
		public string ErrorText { get; set; }
	}
	public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

	public class BaseContainerValidateEditorEventArgs : EventArgs {
		public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; }
		/// <summary>
		/// Value is read-only and there is no ErrorText in this stub, unlike DevExpress, where a
		/// validating handler can replace the value and set an error message.
		/// </summary>
		public object Value { get; }
		public bool Valid { get; set; }
	}
	public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

	/// <summary>A column of a lookup's drop-down list: the data field it shows and its caption.</summary>
	public class LookUpColumnInfo {
		public LookUpColumnInfo(string fieldName) { FieldName = fieldName; Caption = fieldName; }
		public string FieldName { get; set; }
		public string Caption { get; set; }
	}

	public class LookUpColumnInfoCollection : CollectionBase {
		internal event EventHandler CollectionChanged;
		public LookUpColumnInfo this[int index] { get { return (LookUpColumnInfo)List[index]; } }
		public int Add(LookUpColumnInfo column) { return List.Add(column); }
		protected override void OnInsertComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
		protected override void OnRemoveComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
		protected override void OnClearComplete() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
	}

	/// <summary>An item of a checked list box: a value, shown by its ToString(), and its check state.</summary>
	public class CheckedListBoxItem {
		public CheckedListBoxItem(object value, CheckState checkState) { Value = value; CheckState = checkState; }
		public object Value { get; set; }
		public CheckState CheckState { get; set; }
		public override string ToString() { return Convert.ToString(Value); }
	}
}

// Stand-in for DevExpress.XtraEditors.Controls (editor buttons, editor event args, editor enums).
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls {
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Office = Office2003, Style = Style3D }
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Plus, Minus, Redo, Undo, OK, Delete, DropDown = Combo }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	public enum ProgressViewStyle { Broken, Solid }
	public enum FilterButtonShowMode { Default, SmartTag, Button }

	public class EditorButton {
	}

	public class ChangingEventArgs : CancelEventArgs {
	}
	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	public class ButtonPressedEventArgs : EventArgs {
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class InvalidValueExceptionEventArgs : EventArgs {
	}
	public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

	public class BaseContainerValidateEditorEventArgs : CancelEventArgs {
	}
	public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

	public class LookUpColumnInfo {
	}

	public class CheckedListBoxItem {
	}
}

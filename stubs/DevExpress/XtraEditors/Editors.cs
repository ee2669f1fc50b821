// Stand-in for the DevExpress.XtraEditors editors, each hosting the matching Windows Forms control.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public class BaseEdit : Control { }
	public class TextEdit : BaseEdit { }
	public class MemoEdit : TextEdit { }
	public class ButtonEdit : TextEdit { }
	public class PopupBaseEdit : ButtonEdit { }
	public class ComboBoxEdit : PopupBaseEdit { }
	public class DateEdit : PopupBaseEdit { }
	public class LookUpEdit : PopupBaseEdit { }
	public class PopupContainerEdit : PopupBaseEdit { }
	public class SpinEdit : ButtonEdit { }
	public class CheckEdit : BaseEdit { }
	public class ProgressBarControl : BaseEdit { }
	public class PopupContainerControl : Panel { }
	public class SimpleButton : Button { }
	public class ListBoxControl : ListBox { }
	public class CheckedListBoxControl : CheckedListBox { }
	public class StyleController : System.ComponentModel.Component { }
}

// Stand-in for DevExpress.XtraEditors.TextEdit, MemoEdit, ButtonEdit and SpinEdit, built on a TextBox
// with Windows Forms buttons at the right for the editor buttons.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	/// <summary>
	/// A text box editor. It shows EditValue through DisplayFormat (NullText when empty) and,
	/// while focused, through EditFormat. Typed text becomes EditValue at once, or, for editors
	/// that parse (dates, numbers), when the user leaves the editor or presses Enter.
	/// </summary>
	public class TextEdit : BaseEdit {
		bool editing, typing;

		public TextEdit() {
			Control box = Inner;
			box.TextChanged += delegate { if(!updatingDisplay) OnUserTextChanged(); };
			box.Enter += delegate { editing = true; UpdateDisplay(); };
			box.Leave += delegate { CommitText(); editing = false; UpdateDisplay(); };
			box.Validating += delegate { CommitText(); };
			box.KeyPress += delegate(object s, KeyPressEventArgs e) {
				if(!e.Handled && !Properties.Mask.Accepts(e.KeyChar, NumberFormatInfo.CurrentInfo)) e.Handled = true;
			};
			box.KeyDown += delegate(object s, KeyEventArgs e) { if(e.KeyCode == Keys.Enter && !(box is TextBox && ((TextBox)box).Multiline)) CommitText(); };
		}

		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
		protected override Control CreateInnerControl() { return new TextBox(); }
		public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

		/// <summary>Whether typed text is parsed only when leaving the editor (dates, numbers).</summary>
		protected virtual bool CommitOnLeave { get { return false; } }
		/// <summary>Whether the text of the hosted control is the editor's value (not so for a lookup, which holds a key).</summary>
		protected virtual bool TextIsValue { get { return true; } }
		/// <summary>Turns the typed text into a value; false when the text is not a valid value.</summary>
		protected virtual bool ParseText(string text, out object value) {
			value = text;
			return true;
		}
		protected virtual string FormatValue(object value, bool forEdit) {
			if(value == null || value == DBNull.Value) return forEdit ? "" : Properties.NullText;
			return (forEdit ? Properties.EditFormat : Properties.DisplayFormat).GetDisplayText(value);
		}

		/// <summary>Whether a parsing editor takes the typed text as its value while the user types (a complete number or date).</summary>
		protected virtual bool IsCompleteText(string text) { return true; }

		void OnUserTextChanged() {
			base.OnTextChanged(EventArgs.Empty);
			object value;
			if(Properties.ReadOnly || !TextIsValue || (CommitOnLeave && !IsCompleteText(Inner.Text)) || !ParseText(Inner.Text, out value)) return;
			typing = true;
			try { SetEditValue(value, true); } finally { typing = false; }
		}

		/// <summary>Makes the typed text the editor's value; a text that does not parse brings the old value back.</summary>
		internal void CommitText() {
			// A text that only shows the value (nothing typed) leaves it as it is
			if(Properties.ReadOnly || !TextIsValue || Inner.Text == FormatValue(EditValue, true) || Inner.Text == FormatValue(EditValue, false)) return;
			object value;
			if(!ParseText(Inner.Text, out value)) {
				UpdateDisplay();
				return;
			}
			SetEditValue(value, true);
		}

		protected override void UpdateDisplay() {
			if(typing) return;
			string text = FormatValue(EditValue, editing);
			if(Inner.Text == text) return;
			updatingDisplay = true;
			try { Inner.Text = text; } finally { updatingDisplay = false; }
		}

		public override string Text {
			get { return Inner.Text; }
			set {
				object v;
				if(ParseText(value ?? "", out v)) EditValue = v;
			}
		}

		protected override void OnPropertiesChanged() {
			TextBox box = Inner as TextBox;
			if(box != null) {
				box.ReadOnly = Properties.ReadOnly;
				box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
				box.PasswordChar = Properties.PasswordChar;
			}
			base.OnPropertiesChanged();
		}

		protected override void ApplyBorder(BorderStyles border) {
			TextBox box = Inner as TextBox;
			if(box == null) return;
			box.BorderStyle = border == BorderStyles.NoBorder ? BorderStyle.None : border == BorderStyles.Style3D || border == BorderStyles.Default ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
		}

		public void SelectAll() {
			TextBox box = Inner as TextBox;
			if(box != null) box.SelectAll();
		}
	}

	public class MemoEdit : TextEdit {
		public MemoEdit() {
			TextBox box = (TextBox)Inner;
			box.Multiline = true;
			box.AcceptsReturn = true;
			box.ScrollBars = ScrollBars.Vertical;
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
		public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
	}

	/// <summary>A text editor with the buttons of Properties.Buttons at its right; a click raises ButtonClick.</summary>
	public class ButtonEdit : TextEdit {
		readonly Panel buttonPanel = new Panel();

		public ButtonEdit() {
			buttonPanel.Dock = DockStyle.Right;
			buttonPanel.Width = 0;
			Controls.Add(buttonPanel);
			buttonPanel.SendToBack();
			Inner.BringToFront();
		}

		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
		public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

		public event ButtonPressedEventHandler ButtonClick;

		/// <summary>Whether a button is drawn by the hosted control itself (the arrow of a combo box).</summary>
		protected virtual bool IsOwnButton(EditorButton button) { return false; }

		/// <summary>Whether the hosted control can be used: not read-only, and its own drop-down button, if any, enabled.</summary>
		protected bool OwnButtonsEnabled() {
			if(Properties.ReadOnly) return false;
			foreach(EditorButton eb in Properties.Buttons) if(IsOwnButton(eb) && !eb.Enabled) return false;
			return true;
		}

		protected internal virtual void OnEditorButtonClick(EditorButton button) {
			ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
		}

		protected override void OnPropertiesChanged() {
			TextBox box = Inner as TextBox;
			if(box != null && Properties.TextEditStyle != TextEditStyles.Standard) box.ReadOnly = true;
			RebuildButtons();
			base.OnPropertiesChanged();
			if(box != null && Properties.TextEditStyle != TextEditStyles.Standard) box.ReadOnly = true;
		}

		void RebuildButtons() {
			for(int i = buttonPanel.Controls.Count - 1; i >= 0; i--) buttonPanel.Controls[i].Dispose();
			int x = 0;
			foreach(EditorButton eb in Properties.Buttons) {
				if(IsOwnButton(eb)) continue;
				Control b = CreateButtonControl(eb);
				b.Location = new Point(x, 0);
				b.Height = Math.Max(Height, 16);
				b.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
				b.Enabled = eb.Enabled;
				x += b.Width;
				buttonPanel.Controls.Add(b);
			}
			buttonPanel.Width = x;
		}

		protected virtual Control CreateButtonControl(EditorButton eb) {
			Button b = new Button();
			b.Text = eb.GlyphText;
			b.Width = 18;
			b.FlatStyle = FlatStyle.Flat;
			b.Font = new Font(FontFamily.GenericSansSerif, 6f);
			b.TabStop = false;
			b.Click += delegate { if(eb.Enabled) OnEditorButtonClick(eb); };
			return b;
		}
	}

	/// <summary>A numeric editor: EditValue is a decimal kept between MinValue and MaxValue (when they differ), stepped by its spin buttons and the Up/Down keys.</summary>
	public class SpinEdit : ButtonEdit {
		public SpinEdit() {
			Inner.KeyDown += delegate(object s, KeyEventArgs e) {
				if(e.KeyCode == Keys.Up) { Step(1); e.Handled = true; }
				if(e.KeyCode == Keys.Down) { Step(-1); e.Handled = true; }
			};
			((TextBox)Inner).TextAlign = HorizontalAlignment.Right;
			base.EditValue = 0m;
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
		public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
		protected override bool CommitOnLeave { get { return true; } }

		public decimal Value {
			get { return ToDecimal(EditValue); }
			set { EditValue = value; }
		}

		public override object EditValue {
			get { return base.EditValue; }
			set { base.EditValue = value == null || value == DBNull.Value ? value : (object)Clamp(ToDecimal(value)); }
		}

		static decimal ToDecimal(object value) {
			if(value == null || value == DBNull.Value) return 0m;
			try { return Convert.ToDecimal(value, CultureInfo.CurrentCulture); } catch(FormatException) { return 0m; } catch(InvalidCastException) { return 0m; }
		}
		decimal Clamp(decimal v) {
			RepositoryItemSpinEdit p = Properties;
			if(p.MaxValue > p.MinValue) v = Math.Max(p.MinValue, Math.Min(p.MaxValue, v));
			return v;
		}

		protected override bool ParseText(string text, out object value) {
			NumberFormatInfo nf = NumberFormatInfo.CurrentInfo;
			string t = text.Replace(nf.CurrencySymbol, "").Replace(nf.PercentSymbol, "").Trim();
			decimal d;
			if(t.Length == 0) d = 0m;
			else if(!decimal.TryParse(t, NumberStyles.Number, nf, out d)) { value = null; return false; }
			value = Clamp(d);
			return true;
		}

		void Step(int direction) {
			if(Properties.ReadOnly) return;
			CommitText();
			SetEditValue(Clamp(Value + direction), true);
		}

		protected override bool IsOwnButton(EditorButton button) { return false; }
		protected override Control CreateButtonControl(EditorButton eb) {
			Panel pair = new Panel();
			pair.Width = 16;
			Button up = new Button(), down = new Button();
			foreach(Button b in new Button[] { up, down }) {
				b.FlatStyle = FlatStyle.Flat;
				b.Font = new Font(FontFamily.GenericSansSerif, 5f);
				b.TabStop = false;
				b.Dock = b == up ? DockStyle.Top : DockStyle.Fill;
				pair.Controls.Add(b);
			}
			up.Text = "\u25B2";
			down.Text = "\u25BC";
			up.Height = Math.Max(Height / 2, 8);
			up.Click += delegate { Step(1); };
			down.Click += delegate { Step(-1); };
			return pair;
		}
	}
}

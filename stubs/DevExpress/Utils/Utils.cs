// Stand-in for DevExpress.Utils (appearance, formats, alignment, shortcuts, DX mouse args).
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils {
	public enum DefaultBoolean { True, False, Default }
	public enum FormatType { None, Numeric, DateTime, Custom }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum WordWrap { Default, Wrap, NoWrap }

	public class AppearanceOptions {
		bool useBackColor, useForeColor, useFont, useBorderColor, useTextOptions;
		internal event EventHandler Changed;
		void Set(ref bool field, bool value) { if(field == value) return; field = value; Changed?.Invoke(this, EventArgs.Empty); }
		public bool UseBackColor { get { return useBackColor; } set { Set(ref useBackColor, value); } }
		public bool UseForeColor { get { return useForeColor; } set { Set(ref useForeColor, value); } }
		public bool UseFont { get { return useFont; } set { Set(ref useFont, value); } }
		public bool UseBorderColor { get { return useBorderColor; } set { Set(ref useBorderColor, value); } }
		public bool UseTextOptions { get { return useTextOptions; } set { Set(ref useTextOptions, value); } }
		public void Reset() {
			useBackColor = useForeColor = useFont = useBorderColor = useTextOptions = false;
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Only horizontal alignment and word wrap are kept here; the DevExpress class also has
	/// VAlignment, Trimming and HotkeyPrefix.
	/// </summary>
	public class TextOptions {
		HorzAlignment hAlignment;
		WordWrap wordWrap;
		internal event EventHandler Changed;
		public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; Changed?.Invoke(this, EventArgs.Empty); } }

		internal ContentAlignment ToContentAlignment() {
			switch(hAlignment) {
				case HorzAlignment.Near: return ContentAlignment.MiddleLeft;
				case HorzAlignment.Far: return ContentAlignment.MiddleRight;
				default: return ContentAlignment.MiddleCenter;
			}
		}
	}

	/// <summary>Colours, font and text layout of a control or a part of it; raises Changed so owners repaint.</summary>
	public class AppearanceObject {
		Color backColor = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
		Font font;
		readonly AppearanceOptions options = new AppearanceOptions();
		readonly TextOptions textOptions = new TextOptions();
		public event EventHandler Changed;

		public AppearanceObject() {
			options.Changed += delegate { OnChanged(); };
			textOptions.Changed += delegate { OnChanged(); };
		}
		void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

		public AppearanceOptions Options { get { return options; } }
		public TextOptions TextOptions { get { return textOptions; } }
		public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = true; OnChanged(); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = true; OnChanged(); } }
		public Color BorderColor { get { return borderColor; } set { borderColor = value; options.UseBorderColor = true; OnChanged(); } }
		/// <summary>
		/// With no font set, this stub falls back to the Windows Forms default font, whereas
		/// DevExpress uses the appearance default font.
		/// </summary>
		public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; options.UseFont = value != null; OnChanged(); } }

		/// <summary>Applies the colours and font that are in use to a Windows Forms control.</summary>
		internal void ApplyTo(Control control) {
			if(options.UseBackColor && !backColor.IsEmpty) control.BackColor = backColor;
			if(options.UseForeColor && !foreColor.IsEmpty) control.ForeColor = foreColor;
			if(options.UseFont && font != null) control.Font = font;
		}
	}

	/// <summary>Display or edit format of a value: the kind of value and its .NET format string.</summary>
	public class FormatInfo {
		FormatType formatType;
		string formatString = "";
		internal event EventHandler Changed;
		public FormatType FormatType { get { return formatType; } set { formatType = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public string FormatString { get { return formatString; } set { formatString = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }

		internal string GetDisplayText(object value) {
			if(value == null || value == DBNull.Value) return "";
			IFormattable f = value as IFormattable;
			if(f != null && formatString.Length != 0 && (formatType != FormatType.None || value is DateTime))
				return f.ToString(formatString, CultureInfo.CurrentCulture);
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}
	}

	public class KeyShortcut {
		readonly Keys key;
		public KeyShortcut(Keys key) { this.key = key; }
		public Keys Key { get { return key; } }
	}

	public class DXMouseEventArgs : MouseEventArgs {
		public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
	}
}

// Stand-in for DevExpress.XtraEditors.Mask (edit mask kinds and settings).
using System;

namespace DevExpress.XtraEditors.Mask {
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	/// <summary>The edit mask of a text editor: its kind and, for simple masks, the pattern (0 and 9 digits, L and ? letters, other characters literal).</summary>
	public class MaskProperties {
		MaskType maskType;
		string editMask = "";
		internal event EventHandler Changed;
		public MaskType MaskType { get { return maskType; } set { maskType = value; Changed?.Invoke(this, EventArgs.Empty); } }
		public string EditMask { get { return editMask; } set { editMask = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }

		/// <summary>Whether a typed character is allowed by the mask.</summary>
		internal bool Accepts(char c, System.Globalization.NumberFormatInfo nf) {
			if(char.IsControl(c)) return true;
			switch(maskType) {
				case MaskType.Numeric:
					return char.IsDigit(c) || nf.NumberDecimalSeparator.IndexOf(c) >= 0 || nf.NegativeSign.IndexOf(c) >= 0 || nf.NumberGroupSeparator.IndexOf(c) >= 0;
				case MaskType.Simple:
				case MaskType.DateTime:
				case MaskType.DateTimeAdvancingCaret:
					foreach(char m in editMask) {
						if((m == '0' || m == '9' || m == '#' || m == 'd' || m == 'M' || m == 'y' || m == 'H' || m == 'm') && char.IsDigit(c)) return true;
						if((m == 'L' || m == '?' || m == 'A' || m == 'a') && char.IsLetterOrDigit(c)) return true;
						if(m == c) return true;
					}
					return editMask.Length == 0;
				default:
					return true;
			}
		}
	}
}

// Stand-in for DevExpress.XtraEditors.Mask (edit mask kinds and settings).
using System;

namespace DevExpress.XtraEditors.Mask {
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	/// <summary>The edit mask of a text editor: its kind and, for simple masks, the pattern (0, 9 and # digits, L and ? letters, other characters literal); date masks take digits and separators.</summary>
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
					foreach(char m in editMask) {
						if((m == '0' || m == '9' || m == '#') && char.IsDigit(c)) return true;
						if((m == 'L' || m == '?' || m == 'A' || m == 'a') && char.IsLetterOrDigit(c)) return true;
						if(m == c) return true;
					}
					return editMask.Length == 0;
				case MaskType.DateTime:
				case MaskType.DateTimeAdvancingCaret:
					return char.IsDigit(c) || char.IsPunctuation(c) || c == ' ' || (editMask.Contains("MMM") && char.IsLetter(c));
				default:
					return true;
			}
		}
	}
}

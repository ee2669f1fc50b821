// Stand-in for DevExpress.XtraEditors.Mask (edit mask kinds and settings).
namespace DevExpress.XtraEditors.Mask {
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
}

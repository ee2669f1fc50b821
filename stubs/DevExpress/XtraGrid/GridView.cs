// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView (DevExpress XtraGrid): the tabular view.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridView : ColumnView
	{
	}

	public enum DrawFocusRectStyle
	{
		None,
		CellFocus,
		RowFocus,
		RowFullFocus
	}
}

// Stand-in for DevExpress.XtraGrid.Columns.GridColumn (DevExpress XtraGrid): one column of a grid view.
namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn
	{
	}
}

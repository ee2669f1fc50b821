// Stand-in for DevExpress.XtraGrid.GridControl (DevExpress XtraGrid): a grid control built on
// Windows Forms that shows the rows of its data source through its main view.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
	public class GridControl : UserControl
	{
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Card.CardView (DevExpress XtraGrid): the card view.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
	public class CardView : ColumnView
	{
	}
}

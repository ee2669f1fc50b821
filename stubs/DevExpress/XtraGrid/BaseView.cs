// Stand-in for DevExpress.XtraGrid.Views.Base (DevExpress XtraGrid): the base views and their events.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView
	{
	}

	public class ColumnView : BaseView
	{
	}

	public class FocusedRowChangedEventArgs : EventArgs
	{
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class CellValueChangedEventArgs : EventArgs
	{
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class ValidateRowEventArgs : EventArgs
	{
	}

	public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
}

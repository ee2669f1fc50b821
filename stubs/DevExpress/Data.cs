// Stand-in for DevExpress.Data (sort order and summary kinds used by grid columns).
namespace DevExpress.Data {
	public enum ColumnSortOrder { None, Ascending, Descending }
	public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

// Stand-in for DevExpress.XtraCharts (chart control, series, diagrams): type names first.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
	public class ChartControl : Control { }
	public class ChartTitle { }
	public class Series { }
	public class SimpleDiagram { }
	public class XYDiagram { }
	public class PieSeriesView { }
	public class PiePointOptions { }
	public enum NumericFormat { General, Currency }
	public enum PointView { Argument, ArgumentAndValues }
}

namespace DevExpress.XtraCharts.Printing
{
	public enum PrintSizeMode { None, Zoom }
}

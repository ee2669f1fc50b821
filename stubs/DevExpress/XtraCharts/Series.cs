// Stand-in for DevExpress.XtraCharts series, views, point options, titles and diagrams: they hold
// what the chart draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
	/// <summary>
	/// Only two formats exist here, unlike DevExpress, whose NumericFormat also offers Scientific,
	/// FixedPoint, Percent and Number.
	/// </summary>
	public enum NumericFormat { General, Currency }
	public enum PointView { Values, ArgumentAndValues }

	public class NumericOptions
	{
		public NumericFormat Format { get; set; }

		internal string FormatValue(double v)
		{
			// Currency always shows two decimals in this stub, because NumericOptions here has no
			// Precision property, unlike DevExpress, where Precision sets the number of digits.
			return v.ToString(Format == NumericFormat.Currency ? "C2" : "G", CultureInfo.CurrentCulture);
		}
	}

	public class PercentOptions
	{
		public bool ValueAsPercent { get; set; }
	}

	/// <summary>What a point's label says: its argument, its value or both, and how the value is written.</summary>
	public class PointOptions
	{
		readonly NumericOptions valueNumericOptions = new NumericOptions();
		public PointView PointView { get; set; }
		public NumericOptions ValueNumericOptions { get { return valueNumericOptions; } }
		public string HiddenSerializableString { get; set; }

		internal virtual string GetText(string argument, double value, double total)
		{
			string v = valueNumericOptions.FormatValue(value);
			return PointView == PointView.ArgumentAndValues ? argument + ": " + v : v;
		}
	}

	public class PiePointOptions : PointOptions
	{
		readonly PercentOptions percentOptions = new PercentOptions();
		public PiePointOptions() { percentOptions.ValueAsPercent = true; }
		public PercentOptions PercentOptions { get { return percentOptions; } }

		internal override string GetText(string argument, double value, double total)
		{
			if (!percentOptions.ValueAsPercent || total == 0) return base.GetText(argument, value, total);
			string v = (value / total).ToString("P2", CultureInfo.CurrentCulture);
			return PointView == PointView.ArgumentAndValues ? argument + ": " + v : v;
		}
	}

	public abstract class SeriesViewBase { }

	/// <summary>Draws its series as a pie; without a view a series is drawn as bars.</summary>
	public class PieSeriesView : SeriesViewBase, ISupportInitialize
	{
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class SeriesLabel
	{
		internal Series Owner;
		bool visible = true;
		public bool Visible { get { return visible; } set { visible = value; if (Owner != null) Owner.Changed(); } }
	}

	public class ValueDataMemberCollection : CollectionBase
	{
		internal Series Owner;
		public string this[int index] { get { return (string)List[index]; } }
		public void AddRange(string[] members) { foreach (string m in members) List.Add(m); if (Owner != null) Owner.Changed(); }
	}

	internal struct SeriesPoint
	{
		internal string Argument;
		internal double Value;
	}

	/// <summary>A series of points, read from its data source by argument and value members.</summary>
	public class Series : ISupportInitialize
	{
		internal ChartControl Chart;
		readonly SeriesLabel label = new SeriesLabel();
		readonly ValueDataMemberCollection valueDataMembers = new ValueDataMemberCollection();
		object dataSource;
		string argumentDataMember = "", name = "";
		SeriesViewBase view;
		PointOptions pointOptions;

		public Series() { label.Owner = this; valueDataMembers.Owner = this; }

		public string Name { get { return name; } set { name = value ?? ""; Changed(); } }
		public string PointOptionsTypeName { get; set; }
		public SeriesViewBase View { get { return view; } set { view = value; Changed(); } }
		public PointOptions PointOptions { get { return pointOptions ?? (pointOptions = view is PieSeriesView ? new PiePointOptions() : new PointOptions()); } set { pointOptions = value; Changed(); } }
		public SeriesLabel Label { get { return label; } }
		public object DataSource { get { return dataSource; } set { dataSource = value; Changed(); } }
		public string ArgumentDataMember { get { return argumentDataMember; } set { argumentDataMember = value ?? ""; Changed(); } }
		public ValueDataMemberCollection ValueDataMembers { get { return valueDataMembers; } }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		internal void Changed() { if (Chart != null) Chart.Invalidate(); }

		/// <summary>The points as the data source holds them now.</summary>
		internal List<SeriesPoint> GetPoints()
		{
			List<SeriesPoint> points = new List<SeriesPoint>();
			if (dataSource == null || valueDataMembers.Count == 0) return points;
			IEnumerable rows = ListBindingHelper.GetList(dataSource) as IEnumerable;
			PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(dataSource);
			PropertyDescriptor arg = props.Find(argumentDataMember, true), val = props.Find(valueDataMembers[0], true);
			if (rows == null || val == null) return points;
			foreach (object row in rows)
			{
				object v = val.GetValue(row);
				if (v == null || v == DBNull.Value) continue;
				SeriesPoint p;
				object a = arg == null ? null : arg.GetValue(row);
				p.Argument = a is DateTime ? ((DateTime)a).ToShortDateString() : Convert.ToString(a, CultureInfo.CurrentCulture);
				p.Value = Convert.ToDouble(v, CultureInfo.InvariantCulture);
				points.Add(p);
			}
			return points;
		}

		internal Series Copy()
		{
			Series s = (Series)MemberwiseClone();
			s.Chart = null;
			return s;
		}
	}

	public class SeriesCollection : CollectionBase
	{
		readonly ChartControl owner;
		internal SeriesCollection(ChartControl owner) { this.owner = owner; }
		public Series this[int index] { get { return (Series)List[index]; } }
		public int Add(Series s) { if (s.Chart == null) s.Chart = owner; owner.Invalidate(); return List.Add(s); }
		public void AddRange(Series[] series) { foreach (Series s in series) Add(s); }
	}

	public class ChartTitle
	{
		internal ChartControl Chart;
		string text = "";
		Font font = new Font("Tahoma", 12F);
		public string Text { get { return text; } set { text = value ?? ""; if (Chart != null) Chart.Invalidate(); } }
		public Font Font { get { return font; } set { font = value; if (Chart != null) Chart.Invalidate(); } }
	}

	public class ChartTitleCollection : CollectionBase
	{
		readonly ChartControl owner;
		internal ChartTitleCollection(ChartControl owner) { this.owner = owner; }
		public ChartTitle this[int index] { get { return (ChartTitle)List[index]; } }
		public int Add(ChartTitle t) { if (t.Chart == null) t.Chart = owner; owner.Invalidate(); return List.Add(t); }
	}

	public abstract class Diagram { }

	/// <summary>The diagram of pie series: no axes.</summary>
	public class SimpleDiagram : Diagram { }

	public class GridLines
	{
		public bool Visible { get; set; }
		public bool MinorVisible { get; set; }
	}

	public class AxisLabel
	{
		public int Angle { get; set; }
		public bool Antialiasing { get; set; }
	}

	public class AxisTitle
	{
		public bool Visible { get; set; }
		public string Text { get; set; }
	}

	public class Axis
	{
		readonly GridLines gridLines = new GridLines();
		readonly AxisLabel label = new AxisLabel();
		readonly AxisTitle title = new AxisTitle();
		public GridLines GridLines { get { return gridLines; } }
		public AxisLabel Label { get { return label; } }
		public AxisTitle Title { get { return title; } }
	}

	/// <summary>The diagram of bar series: an argument axis (X) and a value axis (Y).</summary>
	public class XYDiagram : Diagram, ISupportInitialize
	{
		readonly Axis axisX = new Axis(), axisY = new Axis();
		public XYDiagram() { axisY.GridLines.Visible = true; }
		public Axis AxisX { get { return axisX; } }
		public Axis AxisY { get { return axisY; } }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

namespace DevExpress.XtraCharts.Printing
{
	/// <summary>
	/// Stretch is missing here, unlike the DevExpress PrintSizeMode, which also has it.
	/// </summary>
	public enum PrintSizeMode { None, Zoom }
}

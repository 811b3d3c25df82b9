// Stand-in for the data part of System.Windows.Forms.DataVisualization.Charting (the chart
// library of .NET Framework), used by builds off Windows where Mono ships an empty shell of it.
// Only the members the program calls are here.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Keeps each series' points in a plain list; adding, removing or clearing points and setting
    /// Enabled all raise the series' Changed event, which is how anything drawing the series learns
    /// to redraw. A DataPoint stores only its X value, its Y values and a label.
    /// </summary>
    public enum SeriesChartType { Point, Line }

    public enum ChartValueType { Auto, Double, DateTime }

    public enum DateTimeIntervalType { Auto, Number, Milliseconds, Seconds, Minutes, Hours, Days }

    public class DataPoint
    {
        public DataPoint() { YValues = new double[] { 0 }; }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new double[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public string Label { get; set; }
    }

    public class DataPointCollection : IEnumerable<DataPoint>
    {
        private readonly List<DataPoint> _points = new List<DataPoint>();
        private readonly Series _series;

        internal DataPointCollection(Series series) { _series = series; }

        public int Count { get { return _points.Count; } }

        public DataPoint this[int index]
        {
            get { return _points[index]; }
            set { _points[index] = value; }
        }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return _points.Count - 1;
        }

        /// <summary>A DateTime X is kept as its OLE date, as the chart library does.</summary>
        public int AddXY(DateTime xValue, double yValue)
        {
            return AddXY(xValue.ToOADate(), yValue);
        }

        public void Add(DataPoint point) { _points.Add(point); _series.OnChanged(); }
        public void RemoveAt(int index) { _points.RemoveAt(index); _series.OnChanged(); }
        public void Clear() { _points.Clear(); _series.OnChanged(); }

        public IEnumerator<DataPoint> GetEnumerator() { return _points.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _points.GetEnumerator(); }
    }

    public class Series : IDisposable
    {
        private bool _enabled = true;

        public Series() { Points = new DataPointCollection(this); BorderWidth = 1; }
        public Series(string name) : this() { Name = name; }

        public DataPointCollection Points { get; private set; }
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public ChartValueType XValueType { get; set; }
        public string YValueMembers { get; set; }
        public string LabelFormat { get; set; }
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public Color MarkerColor { get; set; }
        public Color LabelForeColor { get; set; }
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnChanged(); }
        }
        public string Legend { get; set; }

        public void Dispose() { }

        /// <summary>Raised when points or the visibility change, so that the charts showing the series redraw.</summary>
        internal event EventHandler Changed;
        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class Legend
    {
        public string Name { get; set; }
    }
}

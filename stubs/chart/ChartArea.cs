// Stand-in for ChartArea and Axis of System.Windows.Forms.DataVisualization.Charting (the chart
// library of .NET Framework), used by builds off Windows where Mono ships an empty shell of it.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea
    {
        public ChartArea() : this(null) { }

        public ChartArea(string name)
        {
            Name = name;
            AxisX = new Axis(this, true);
            AxisY = new Axis(this, false);
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        internal Chart Chart { get; set; }
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public string Format { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class TickMark
    {
        private readonly Axis _axis;
        private double _interval = double.NaN;

        internal TickMark(Axis axis) { _axis = axis; }

        public bool Enabled { get; set; } = true;

        /// <summary>Automatic (NaN or 0): a step of 1, 2 or 5 times a power of ten that gives about five steps.</summary>
        public double Interval
        {
            get
            {
                if (_interval > 0) return _interval;
                double range = _axis.Maximum - _axis.Minimum;
                if (!(range > 0)) return 1;
                double raw = range / 5, power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
                double factor = raw / power;
                return (factor < 1.5 ? 1 : factor < 3.5 ? 2 : factor < 7.5 ? 5 : 10) * power;
            }
            set { _interval = value; }
        }
    }

    public class Axis
    {
        private readonly ChartArea _area;
        private readonly bool _isX;
        private double _minimum = double.NaN;
        private double _maximum = double.NaN;

        internal Axis(ChartArea area, bool isX)
        {
            _area = area;
            _isX = isX;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            MajorTickMark = new TickMark(this);
            LineWidth = 1;
        }

        /// <summary>NaN sets the limit to automatic; an automatic limit reports the smallest shown value.</summary>
        public double Minimum
        {
            get { return double.IsNaN(_minimum) ? DataRange().Item1 : _minimum; }
            set { _minimum = value; _area.Chart?.Invalidate(); }
        }

        /// <summary>NaN sets the limit to automatic; an automatic limit reports the largest shown value.</summary>
        public double Maximum
        {
            get { return double.IsNaN(_maximum) ? DataRange().Item2 : _maximum; }
            set { _maximum = value; _area.Chart?.Invalidate(); }
        }

        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public double IntervalOffset { get; set; }
        public int LineWidth { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public TickMark MajorTickMark { get; private set; }

        /// <summary>The axis value at a pixel position of the chart control.</summary>
        public double PixelPositionToValue(double position)
        {
            if (_area.Chart == null) return double.NaN;
            var plot = _area.Chart.PlotRectangle(_area);
            double share = _isX ? (position - plot.Left) / plot.Width : (plot.Bottom - position) / plot.Height;
            return Minimum + share * (Maximum - Minimum);
        }

        /// <summary>Widens fixed limits to whole multiples of Interval (in IntervalType units on a date axis).</summary>
        public void RoundAxisValues()
        {
            double step = Interval;
            switch (IntervalType)
            {
                case DateTimeIntervalType.Milliseconds: step /= 86400000.0; break;
                case DateTimeIntervalType.Seconds: step /= 86400.0; break;
                case DateTimeIntervalType.Minutes: step /= 1440.0; break;
                case DateTimeIntervalType.Hours: step /= 24.0; break;
            }
            if (!(step > 0)) return;
            if (!double.IsNaN(_minimum)) _minimum = Math.Floor(_minimum / step) * step;
            if (!double.IsNaN(_maximum)) _maximum = Math.Ceiling(_maximum / step) * step;
            _area.Chart?.Invalidate();
        }

        internal string FormatLabel(double value)
        {
            if (_isX && _area.Chart != null && _area.Chart.Series.Any(s => s.XValueType == ChartValueType.DateTime))
            {
                if (value < DateTime.MinValue.ToOADate() || value > DateTime.MaxValue.ToOADate()) return "";
                return DateTime.FromOADate(value).ToString(string.IsNullOrEmpty(LabelStyle.Format) ? "G" : LabelStyle.Format);
            }
            return string.IsNullOrEmpty(LabelStyle.Format) ? value.ToString("G6") : value.ToString(LabelStyle.Format);
        }

        private Tuple<double, double> DataRange()
        {
            IEnumerable<double> values = Enumerable.Empty<double>();
            if (_area.Chart != null)
                values = _area.Chart.Series.Where(s => s.Enabled)
                    .SelectMany(s => s.Points.Select(p => _isX ? p.XValue : p.YValues[0]))
                    .Where(v => !double.IsNaN(v) && !double.IsInfinity(v));
            double min = double.NaN, max = double.NaN;
            foreach (double v in values)
            {
                if (double.IsNaN(min) || v < min) min = v;
                if (double.IsNaN(max) || v > max) max = v;
            }
            if (double.IsNaN(min)) return Tuple.Create(0.0, 1.0);
            if (min == max) return Tuple.Create(min - (_isX ? 0 : 1), max + (_isX ? 1.0 / 1440 : 1));
            return Tuple.Create(min, max);
        }
    }
}

// Stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting (the chart
// library of .NET Framework), used by builds off Windows where Mono ships an empty shell of it.
// It draws plainly: each enabled series as a line (or as points) between the axis limits.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette =
        {
            Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkOrchid, Color.Goldenrod,
            Color.Teal, Color.Crimson, Color.SaddleBrown, Color.SlateGray, Color.DeepPink
        };

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }

        internal void SeriesChanged(object sender, EventArgs e)
        {
            if (InvokeRequired) { if (IsHandleCreated) BeginInvoke(new Action(Invalidate)); }
            else Invalidate();
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Gives each series without a colour one of its own.</summary>
        public void ApplyPaletteColors()
        {
            int next = 0;
            foreach (Series s in Series.Where(s => s.Color.IsEmpty))
            {
                while (next < Palette.Length - 1 && Series.Any(o => o.Color == Palette[next]))
                    next++;
                s.Color = Palette[next];
            }
        }

        internal Rectangle PlotRectangle(ChartArea area)
        {
            int left = area.AxisY.LabelStyle.Enabled ? 50 : 2;
            int bottom = area.AxisX.LabelStyle.Enabled ? 20 : 2;
            int top = area.AxisY.LabelStyle.Enabled ? 8 : 2;
            int right = area.AxisX.LabelStyle.Enabled ? 30 : 2;
            return new Rectangle(left, top, Math.Max(1, ClientSize.Width - left - right), Math.Max(1, ClientSize.Height - top - bottom));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            ChartArea area = ChartAreas[0];
            Rectangle plot = PlotRectangle(area);
            Graphics g = e.Graphics;
            double xmin = area.AxisX.Minimum, xmax = area.AxisX.Maximum;
            double ymin = area.AxisY.Minimum, ymax = area.AxisY.Maximum;
            if (!(xmax > xmin) || !(ymax > ymin)) return;

            Func<double, float> px = x => (float)(plot.Left + (x - xmin) / (xmax - xmin) * plot.Width);
            Func<double, float> py = y => (float)(plot.Bottom - (y - ymin) / (ymax - ymin) * plot.Height);

            DrawAxis(g, area.AxisX, plot, true, px);
            DrawAxis(g, area.AxisY, plot, false, py);

            g.SetClip(plot);
            foreach (Series s in Series.Where(s => s.Enabled && s.Points.Count > 0))
            {
                Color c = s.Color.IsEmpty ? Palette[Series.IndexOf(s) % Palette.Length] : s.Color;
                PointF[] points = s.Points.Select(p => new PointF(px(p.XValue), py(p.YValues[0]))).ToArray();
                if (s.ChartType == SeriesChartType.Point || points.Length == 1)
                {
                    using (Brush b = new SolidBrush(s.MarkerColor.IsEmpty ? c : s.MarkerColor))
                        foreach (PointF p in points) g.FillEllipse(b, p.X - 2, p.Y - 2, 4, 4);
                }
                else
                {
                    using (Pen pen = new Pen(c, Math.Max(1, s.BorderWidth)))
                        g.DrawLines(pen, points);
                }
            }
            g.ResetClip();
        }

        private void DrawAxis(Graphics g, Axis axis, Rectangle plot, bool isX, Func<double, float> pos)
        {
            if (axis.LineWidth > 0)
            {
                using (Pen pen = new Pen(Color.Black, axis.LineWidth))
                {
                    if (isX) g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                    else g.DrawLine(pen, plot.Left, plot.Top, plot.Left, plot.Bottom);
                }
            }
            if (!axis.LabelStyle.Enabled && !axis.MajorGrid.Enabled) return;
            double step = axis.MajorTickMark.Interval;
            if (!(step > 0)) return;
            double first = Math.Ceiling(axis.Minimum / step) * step;
            SizeF widest = g.MeasureString(axis.FormatLabel(axis.Maximum), Font);
            float spacing = Math.Abs(pos(first + step) - pos(first));
            int labelEvery = Math.Max(1, (int)Math.Ceiling((isX ? widest.Width + 10 : widest.Height + 4) / Math.Max(1f, spacing)));
            int n = 0;
            for (double v = first; v <= axis.Maximum + step / 1000; v += step, n++)
            {
                float p = pos(v);
                if (axis.MajorGrid.Enabled)
                {
                    if (isX) g.DrawLine(Pens.LightGray, p, plot.Top, p, plot.Bottom);
                    else g.DrawLine(Pens.LightGray, plot.Left, p, plot.Right, p);
                }
                if (axis.LabelStyle.Enabled && n % labelEvery == 0)
                {
                    string text = axis.FormatLabel(v);
                    SizeF size = g.MeasureString(text, Font);
                    if (isX) g.DrawString(text, Font, Brushes.Black, p - size.Width / 2, plot.Bottom + 2);
                    else g.DrawString(text, Font, Brushes.Black, plot.Left - size.Width - 2, p - size.Height / 2);
                }
            }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart _chart;

        internal SeriesCollection(Chart chart) { _chart = chart; }

        protected override void InsertItem(int index, Series item)
        {
            item.Changed += _chart.SeriesChanged;
            base.InsertItem(index, item);
            _chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed -= _chart.SeriesChanged;
            base.RemoveItem(index);
            _chart.Invalidate();
        }

        public Series this[string name]
        {
            get { return this.FirstOrDefault(s => s.Name == name); }
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart _chart;

        internal ChartAreaCollection(Chart chart) { _chart = chart; }

        public ChartArea this[string name]
        {
            get { return this.FirstOrDefault(a => a.Name == name); }
        }

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
        }

        public void Invalidate() { _chart.Invalidate(); }
    }
}

/*
 * Extends a chart series so that other series can feed it. Points added through AddXY or Add are
 * stored shifted by XOffset and then passed on unshifted through OnPointAdded, whose handlers can
 * be the Add, Summand, Subtrahend, AddMittelwert or SubMittelwert methods of further series. The
 * combining handlers keep two lists, newest entry first: PointsBuffer holds incoming points that
 * still await the other sources' values, and PreviousPoints holds each source's last point, from
 * which that source's value at any buffered X is found by linear interpolation. A buffered point
 * is written to the series once its source reports again and it is the oldest entry. MinY and MaxY
 * are updated lazily from the points added since the last query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms.DataVisualization.Charting;
using AlreTia.Devices;
using System.Windows.Forms;

namespace AlreTia
{
    /// <summary>
    /// Carries the point as passed to AddXY or Add, without this series' XOffset.
    /// </summary>
    public class SeriesEventArgs : EventArgs
    {
        public SeriesEventArgs(DataPoint dp)
        {
            DP = dp;
        }
        public DataPoint DP { get; set; }
    }

    public class Seriesclass : System.Windows.Forms.DataVisualization.Charting.Series
    {
        public event EventHandler<EventArgs> OnPointAdded;
        public event EventHandler<EventArgs> OnNameChanged;

        public object Parent { get; private set; }
        public int n_Mittelwert { get; set; }
        public string Formula { get; set; }
        public bool Visible { get; set; }
        public Boolean Deletable { get; private set; }

        /// <summary>
        /// Deletable ends up false when the point had listeners and true when it had none, so it
        /// reflects the last added point, even after an earlier UsedBy call.
        /// </summary>
        protected virtual void _pointadded(object Sender, EventArgs e)
        {
            if (OnPointAdded != null)
            {
                Deletable = false;
                OnPointAdded(Sender, e);
            }
            else
            {
                Deletable = true;
            }
        }
        public void PointAdded(object Sender, EventArgs e)
        {
            this._pointadded(Sender, e);
        }
        protected virtual void _namechanged(object Sender, EventArgs e)
        {
            if (OnNameChanged != null)
                OnNameChanged(Sender, e);
        }
        public void NameChanged(object Sender, EventArgs e)
        {
            this._namechanged(Sender, e);
        }
        private List<object> seriesusedby = new List<object>();
        public string OldName { get; private set; }
        private string _name = String.Empty;
        /// <summary>
        /// Shadows the base chart Name, which this setter leaves unchanged; every set moves the
        /// previous value to OldName and raises OnNameChanged with this series as sender and null
        /// args.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.OldName = this._name; this._name = value; this._namechanged(this, null); }
        }
        private int _i_minmaxy;
        private double _miny = double.MaxValue;
        public double MinY
        {
            get { this.SearchExtrema(); return this._miny; }
        }
        private double _maxy = double.MinValue;
        public double MaxY
        {
            get { this.SearchExtrema(); return this._maxy; }
        }
        public double XOffset { get; private set; }
        public void SetXOffset(double Offset)
        {
            // Shifts stored points by the change in offset, not the whole offset, because they
            // already carry the old one. Example: moving the offset from 2 to 5 gives a difference
            // of -3, so a point stored at X 12 (raw 10) moves to 15.
            var difference = this.XOffset - Offset;
            if (difference != 0)
            {
                foreach (var point in this.Points) point.XValue -= difference;
            }
            this.XOffset = Offset;
        }

        /// <summary>
        /// Scans only the points from index _i_minmaxy on and then advances that index, so each
        /// point is looked at once. The extrema never shrink, and with no points MinY stays
        /// double.MaxValue and MaxY double.MinValue. Only Y values below 350 can become the
        /// maximum: Y values 5, 400 and 20 give MinY 5 and MaxY 20.
        /// </summary>
        private void SearchExtrema()
        {
            int j = this._i_minmaxy;
            while (j < Points.Count())
            {
                if (Points[j].YValues[0] < this._miny)
                {
                    this._miny = Points[j].YValues[0];
                }
                if (Points[j].YValues[0] > this._maxy & Points[j].YValues[0] < 350)
                {
                    this._maxy = Points[j].YValues[0];
                }
                j++;
            }
            this._i_minmaxy = j;
        }

        private List<KeyValuePair<Seriesclass, DataPoint>> PointsBuffer;
        private List<KeyValuePair<Seriesclass, DataPoint>> PreviousPoints;
        private List<DataPoint> CalcBuffer;
        public Seriesclass(object parent)
        {
            this.Parent = parent;
            PointsBuffer = new List<KeyValuePair<Seriesclass, DataPoint>>();
            PreviousPoints = new List<KeyValuePair<Seriesclass, DataPoint>>();
            CalcBuffer = new List<DataPoint>();
        }

        public void ChangeName(object sender, EventArgs e)
        {
            if (sender == null) return;
            // Only exact runtime types match, so subclasses are ignored. The Name setter already
            // raises OnNameChanged with this series as sender, and the explicit call raises it a
            // second time with the original sender and args.
            if (sender.GetType() == typeof(Channelclass))
            {
                this.Name = (sender as Channelclass).Name;
                this._namechanged(sender, e);
            }
            if (sender.GetType() == typeof(Seriesclass))
            {
                this.OldName = this.Name;
                this.Name = (sender as Seriesclass).Name;
                this._namechanged(sender, e);
            }
        }
        public Seriesclass UsedBy(object Adder)
        {
            // Returns this for chaining. Each call appends, so an adder added twice needs two
            // FreedFrom calls, and FreedFrom leaves Deletable as it is.
            this.Deletable = false;
            this.seriesusedby.Add(Adder);
            return this;
        }
        public Seriesclass FreedFrom(object Freer)
        {
            this.seriesusedby.Remove(Freer);
            return this;
        }

        public void AddXY(double XValue, double YValue)
        {
            // Stores X plus XOffset but raises OnPointAdded with the raw X, so listening series
            // apply only their own offset.
            Points.AddXY(XValue + this.XOffset, YValue);
            this.PointAdded(this, new SeriesEventArgs(new DataPoint(XValue, YValue)));
        }
        public void Add(DataPoint DP)
        {
            Points.Add(new DataPoint(DP.XValue + this.XOffset, DP.YValues[0]));
            this.PointAdded(this, new SeriesEventArgs(DP));
        }
        public void Add(object sender, EventArgs e)
        {
            // Handler form for another series' OnPointAdded; e must not be null, since its type is
            // read, and only args of exactly SeriesEventArgs are copied.
            if (sender == null) return;
            if (e.GetType() == typeof(SeriesEventArgs))
            {
                this.Add((e as SeriesEventArgs).DP);
            }
        }

        public void Summand(object Sender, EventArgs e)
        {
            Seriesclass _senderseries = (Sender as Seriesclass);
            DataPoint dp = new DataPoint((e as SeriesEventArgs).DP.XValue, (e as SeriesEventArgs).DP.YValues[0]);
            // Find returns a default pair with a null Value when this source has not reported yet.
            // Points buffered before its first point can never get its value, so they are dropped.
            DataPoint _previouspoint = this.PreviousPoints.Find(p => p.Key == _senderseries).Value;
            if (_previouspoint != null)
            {
                // Example: previous (0, 10), new (2, 14), buffered X 1 gets 14 - 4*(2-1)/2 = 12,
                // the line value at X 1.
                var diffx = dp.XValue - _previouspoint.XValue;
                var diffy = dp.YValues[0] - _previouspoint.YValues[0];
                // Adds this source's interpolated value to each buffered entry newer than the
                // source's own last entry. A source must not repeat an X, because diffx is a
                // divisor and would make the added values infinite or NaN.
                foreach (var point in this.PointsBuffer)
                {
                    // Entries from here on already received this source's value when its earlier
                    // points arrived.
                    if (_senderseries == point.Key)
                    {
                        break;
                    }
                    point.Value.YValues[0] += dp.YValues[0]
                        - diffy * (dp.XValue - point.Value.XValue) / diffx;
                }

                // Emits from the oldest end while entries belong to the reporting source, keeping
                // one so that Last stays valid. These entries have by then received the values of
                // the sources that reported after them.
                while (this.PointsBuffer.Last().Key == _senderseries & this.PointsBuffer.Count > 1)
                {
                    this.Add(this.PointsBuffer.Last().Value);
                    this.PointsBuffer.Remove(this.PointsBuffer.Last());
                }
                // Find returns the front entry, so only the newest previous point per source is
                // read, and older ones from this source are trimmed from the back.
                while (this.PreviousPoints.Last().Key == _senderseries & this.PreviousPoints.Count > 1)
                {
                    this.PreviousPoints.Remove(this.PreviousPoints.Last());
                }
            }
            else this.PointsBuffer.Clear();
            // The source's own point enters the buffer as it is, since its own value is already in
            // it.
            this.PointsBuffer.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, dp));
            this.PreviousPoints.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, (e as SeriesEventArgs).DP));
        }
        public void Subtrahend(object Sender, EventArgs e)
        {
            Seriesclass _senderseries = (Sender as Seriesclass);
            DataPoint dp = new DataPoint((e as SeriesEventArgs).DP.XValue, -(e as SeriesEventArgs).DP.YValues[0]);
            DataPoint _previouspoint = this.PreviousPoints.Find(p => p.Key == _senderseries).Value;
            if (_previouspoint != null)
            {
                var diffx = dp.XValue - _previouspoint.XValue;
                // PreviousPoints holds the raw, unnegated point, so the slope is dp plus previous.
                // Example: previous raw 10 at X 0 and new raw 14 at X 2 give dp -14 and diffy -4,
                // so a buffered X 1 gains -14 + 4*1/2 = -12.
                var diffy = dp.YValues[0] + _previouspoint.YValues[0];
                foreach (var point in this.PointsBuffer)
                {
                    if (_senderseries == point.Key)
                    {
                        break;
                    }
                    point.Value.YValues[0] += dp.YValues[0]
                        - diffy * (dp.XValue - point.Value.XValue) / diffx;
                }

                while (this.PointsBuffer.Last().Key == _senderseries & this.PointsBuffer.Count > 1)
                {
                    this.Add(this.PointsBuffer.Last().Value);
                    this.PointsBuffer.Remove(this.PointsBuffer.Last());
                }
                while (this.PreviousPoints.Last().Key == _senderseries & this.PreviousPoints.Count > 1)
                {
                    this.PreviousPoints.Remove(this.PreviousPoints.Last());
                }
            }
            else this.PointsBuffer.Clear();
            this.PointsBuffer.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, dp));
            this.PreviousPoints.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, (e as SeriesEventArgs).DP));
        }
        public void AddMittelwert(object Sender, EventArgs e)
        {
            Seriesclass _senderseries = (Sender as Seriesclass);
            DataPoint dp = new DataPoint((e as SeriesEventArgs).DP.XValue, (e as SeriesEventArgs).DP.YValues[0]);
            // Sums the newest point plus up to n_Mittelwert-1 earlier points of the source (the
            // newest is already its last point); index 0 is never included. n_Mittelwert must be
            // nonzero.
            for (int i = _senderseries.Points.Count() - 2; i > 0 & i > _senderseries.Points.Count() - 1 - this.n_Mittelwert; i--)
            {
                dp.YValues[0] += _senderseries.Points[i].YValues[0];
            }
            // Divides by n_Mittelwert even when fewer points were summed. With n_Mittelwert 3, a
            // source with 10 points sums indices 9, 8 and 7. With only 2 points the loop does not
            // run, so a newest Y of 6 gives 2.
            dp.YValues[0] /= this.n_Mittelwert;
            DataPoint _previouspoint = this.PreviousPoints.Find(p => p.Key == _senderseries).Value;
            if (_previouspoint != null)
            {
                var diffx = dp.XValue - _previouspoint.XValue;
                // Because the stored previous point is the average, the slope and the interpolated
                // values are the averaged ones.
                var diffy = dp.YValues[0] - _previouspoint.YValues[0];
                foreach (var point in this.PointsBuffer)
                {
                    if (_senderseries == point.Key)
                    {
                        break;
                    }
                    point.Value.YValues[0] += dp.YValues[0]
                        - diffy * (dp.XValue - point.Value.XValue) / diffx;
                }

                while (this.PointsBuffer.Last().Key == _senderseries & this.PointsBuffer.Count > 1)
                {
                    this.Add(this.PointsBuffer.Last().Value);
                    this.PointsBuffer.Remove(this.PointsBuffer.Last());
                }
                while (this.PreviousPoints.Last().Key == _senderseries & this.PreviousPoints.Count > 1)
                {
                    this.PreviousPoints.Remove(this.PreviousPoints.Last());
                }
            }
            else this.PointsBuffer.Clear();
            this.PointsBuffer.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, dp));
            // The stored previous point is the average, the value this series interpolates.
            this.PreviousPoints.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, new DataPoint(dp.XValue, dp.YValues[0])));
        }
        public void SubMittelwert(object Sender, EventArgs e)
        {
            Seriesclass _senderseries = (Sender as Seriesclass);
            DataPoint dp = new DataPoint((e as SeriesEventArgs).DP.XValue, -(e as SeriesEventArgs).DP.YValues[0]);
            // Builds the negated average: the newest Y is negated and earlier ones are subtracted
            // before dividing. The rest therefore matches AddMittelwert with negative values, so
            // here the slope uses a minus.
            for (int i = _senderseries.Points.Count() - 2; i > 0 & i > _senderseries.Points.Count() - 1 - this.n_Mittelwert; i--)
            {
                dp.YValues[0] -= _senderseries.Points[i].YValues[0];
            }
            dp.YValues[0] /= this.n_Mittelwert;
            DataPoint _previouspoint = this.PreviousPoints.Find(p => p.Key == _senderseries).Value;
            if (_previouspoint != null)
            {
                var diffx = dp.XValue - _previouspoint.XValue;
                var diffy = dp.YValues[0] - _previouspoint.YValues[0];
                foreach (var point in this.PointsBuffer)
                {
                    if (_senderseries == point.Key)
                    {
                        break;
                    }
                    // Adds the interpolated value, which is already negated, so the net effect is
                    // subtracting the source's average.
                    point.Value.YValues[0] += dp.YValues[0]
                        - diffy * (dp.XValue - point.Value.XValue) / diffx;
                }

                while (this.PointsBuffer.Last().Key == _senderseries & this.PointsBuffer.Count > 1)
                {
                    this.Add(this.PointsBuffer.Last().Value);
                    this.PointsBuffer.Remove(this.PointsBuffer.Last());
                }
                while (this.PreviousPoints.Last().Key == _senderseries & this.PreviousPoints.Count > 1)
                {
                    this.PreviousPoints.Remove(this.PreviousPoints.Last());
                }
            }
            else this.PointsBuffer.Clear();
            this.PointsBuffer.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, dp));
            // As in AddMittelwert, the stored previous point is the (here negated) average, not the
            // raw source point.
            this.PreviousPoints.Insert(0, new KeyValuePair<Seriesclass, DataPoint>(_senderseries, new DataPoint(dp.XValue, dp.YValues[0])));
        }      
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using syteNix;
using zaltaVia;

namespace AlreTia
{
    /// <summary>
    /// One chart with its series, the polling jobs for its channels, and the serial ports that must
    /// be pulsed on each timer tick.
    /// </summary>
    public class Diagramclass : IDisposable
    {
        private Dictionary<string, COMclass> dicCOMstoPulse = new Dictionary<string, COMclass>();
        private Timer timerUpdateValues = new Timer();
        private List<Seriesclass> serien = new List<Seriesclass>();
        /// <summary>Source series given to AddSeries, released again by DelSeries.</summary>
        private List<Seriesclass> sources = new List<Seriesclass>();
        private List<Jobclass> Jobs = new List<Jobclass>();
        private int mTimeIntervalMin = 1000; // time between read Temps ( delay)
        private maxmin_class<double> _yscale = new maxmin_class<double>(100, 0);
        /// <summary>
        /// Starts as an inverted range (Max is the lowest double, Min the highest), so the first
        /// real X value replaces the bound on either side.
        /// </summary>
        private maxmin_class<double> _xscale = new maxmin_class<double>(double.MinValue,double.MaxValue);
        public visDiagramclass visuals;
        private object parent;
        private string name;
        private int _dianumber;

        private TimeSpan mLogInterval;
        private bool mSaveMilliSeconds;
        public TimeSpan RollDifference;
        private bool _yscaleupdateneeded ;
        private bool _xscaleupdateneeded;

        public maxmin_class<double> YScale
        {
            get
            {
                if (_yscaleupdateneeded == true)
                {
                    foreach (var serie in serien)
                    {
                        // Only widens the range and never shrinks it, so removing a series keeps
                        // the old extremes. The range starts at 0 to 100.
                        if (serie.MaxY > _yscale.Max)
                            _yscale.Max = serie.MaxY;
                        if (serie.MinY < _yscale.Min)
                            _yscale.Min = serie.MinY;
                    }

                }
                return _yscale;
            }
        }
        public maxmin_class<DateTime> XScale
        {
            get
            {
                if (_xscaleupdateneeded == true)
                {
                    // The range spans the points of all series, from the inverted start values.
                    _xscale = new maxmin_class<double>(double.MinValue, double.MaxValue);
                    foreach (var serie in serien)
                    {
                        if (serie.Points.Count > 0)
                        {
                            _xscale.Min = Math.Min(_xscale.Min, serie.Points[0].XValue);
                            _xscale.Max = Math.Max(_xscale.Max, serie.Points.Last().XValue);
                        }
                    }
                }
                try
                {
                    return new maxmin_class<DateTime>(DateTime.FromOADate(_xscale.Max), DateTime.FromOADate(_xscale.Min));
                }
                catch (ArgumentException)
                {
                    // FromOADate throws on the inverted start values or other out-of-range
                    // numbers; the result is then the widest possible date range.
                    return new maxmin_class<DateTime>(DateTime.MaxValue, DateTime.MinValue);
                }
            }
        }

        public Diagramclass(int timeIntervMin)
        {
            Initialize();
            mTimeIntervalMin = timeIntervMin;

        }
        public Diagramclass(object Parent)
        {
            parent = Parent;
            Initialize();
        }
        public void Initialize()
        {

            timerUpdateValues.Interval = 2000;
            LogInterval = TimeSpan.FromMilliseconds(timerUpdateValues.Interval);
            timerUpdateValues.Tick += timerUpdateValues_Tick;
            // Integer division: 2000 / 1000 * 30 gives 30 seconds, which is 30 ticks of the
            // default interval.
            this.RollDifference = TimeSpan.FromSeconds(timerUpdateValues.Interval / 1000 * 30);
            _dianumber = 1;
            // Counts up Diagramm_001, Diagramm_002 and so on until MainFrm reports the name as
            // unused.
            do
            {
                name = "Diagramm_" + String.Format("{0:D3}", _dianumber);
                _dianumber++;
            } while (MainFrm.ObjectNameExists(this, null) == true);

            visuals = new visDiagramclass(this);
        }

        protected virtual void _dodispose(object Sender, EventArgs e)
        {
            var handler = willDispose;
            if (handler != null)
                handler(Sender, e);
        }

        public void DoDispose(object Sender, EventArgs e)
        {
            this._dodispose(Sender, e);
        }
        //Eigene Eventdeklaration
        public event EventHandler<EventArgs> WillDispose
        {
            add { willDispose += value; }
            remove { willDispose -= value; }
        }
        //mit "add" und "Remove" überschriebene Events
        EventHandler<EventArgs> willDispose;

        #region Dispose
        private bool disposed; // to detect redundant calls
        /// <summary>
        /// Oeffentliche Implemantierung von IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Eigentliche Dispose-Methode
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Stop the timer before tearing down, so no tick enqueues jobs whose series or
                // jobs are already disposed.
                this.Stop();
                // Dispose-Event
                this.DoDispose(this, null);

                // The source series stop feeding this chart's twins and forget this chart; the
                // twins, owned by this chart, are disposed as below.
                foreach (Seriesclass source in sources.ToArray())
                {
                    Seriesclass twin = serien.Find(s => s.Name == source.Name);
                    DelSeries(source);
                    twin?.Dispose();
                }
                
                visuals.Dispose();  // delete all visualstuff evtl. needed from the user

                while (Jobs.Count > 0)
                {
                    Jobs[0].Dispose(); // delete all jobs
                    Jobs.RemoveAt(0);
                }

                while (serien.Count > 0)
                {
                    // Only series owned by this chart are disposed. FreedFrom then drops this
                    // chart from the series' user list in both cases.
                    if (serien[0].Parent == this ) serien[0].Dispose();
                    serien.Remove(serien[0].FreedFrom(this)); // delete all series
                }

               
                timerUpdateValues.Dispose();

            }
            disposed = true;
        }
        #endregion
        /// <summary>
        /// Diese Funktion löscht das Diagramm. 
        /// Dabei wird auch die Subseriesliste geleert und es werden auch eventuell vorhandene Serien mit Parent=this.Diagramm.Series
        ///  gelöscht.
        /// </summary>
        public void Delete(object sender, EventArgs e)
        {
            Dispose();
        }

        public void AddLogValue(object sender, EventArgs e)
        {
            //we have noe have to find the serie with the same name as the module channel
            if (sender.GetType() == typeof(Devices.Channelclass))
            {
                Devices.Channelclass _ch_with_newvalue = sender as Devices.Channelclass;
                Seriesclass _s = serien.Find(S => S.Name == _ch_with_newvalue.Name);
                if (_s != null)
                {
                    _s.Add(_ch_with_newvalue.Temperature);

                    // The X maximum grows with each value, while the Y range is recomputed lazily
                    // on the next YScale read.
                    if (_xscale.Max < _ch_with_newvalue.Temperature.XValue)
                        _xscale.Max = _ch_with_newvalue.Temperature.XValue;

                    _yscaleupdateneeded = true;

                    //neuzeichnen des Diagramms
					visuals.UpdatePreview();
                }
                else
                    COMclass.Fehler.Enqueue(DateTime.Now + " Kanal " + _ch_with_newvalue.Name + " nicht in der Kanalliste des Logjobs gefunden!");
            }

        }
        /// <summary>
        /// Diese Funktion added eine Serie zu den Subserien, welche beim Updaten der Werte abgefragt wird
        /// </summary>
        /// <param name="Serie"></param>
        public void AddSeries(Seriesclass Serie)
        {
            // check for existence
            if (serien.Exists(s => s.Name == Serie.Name)) return;

            // first create a twin to this series
            Seriesclass myNewSeries = new Seriesclass(this);
            myNewSeries.SetXOffset(this.TimeOffset);
            myNewSeries.Name = Serie.Name;
            myNewSeries.XValueType = ChartValueType.DateTime;
            myNewSeries.YValueMembers = "Temperatur";

            // now connect some events depending on the series type. If the series is a source of data, we subscribe for events that
            // tells us to update the visuals.
            Serie.OnNameChanged += myNewSeries.ChangeName;
            Serie.OnNameChanged += this.visuals.ChangeName;
			Serie.OnPointAdded += myNewSeries.Add;
			
            // Registers this chart as a user of the source series, paired with FreedFrom in
            // DelSeries and Dispose.
            Serie.UsedBy(this);   // add myself to the reference list of the "source" series
            sources.Add(Serie);

            //finally add the mySeries to the things we need to manage
            visuals.AddSeries(myNewSeries);
            serien.Add(myNewSeries);

            _yscaleupdateneeded = true;
            _xscaleupdateneeded = true;
        }
        public void DelSeries(Seriesclass Serie)
        {
            Seriesclass mySerie;
            if ((mySerie = serien.Find(s => s.Name == Serie.Name)) != null)
            {
                Serie.OnNameChanged -= mySerie.ChangeName;
                Serie.OnNameChanged -= visuals.ChangeName;
                Serie.OnPointAdded -= mySerie.Add;
                Serie.FreedFrom(this); // remove the reference
                sources.Remove(Serie);

                visuals.DelSeries(mySerie);
                serien.Remove(mySerie);
                _yscaleupdateneeded = true;
                _xscaleupdateneeded = true;
            }
        }
        /// <summary>
        /// Diese Funktion wird beim Erstellen eines neuen Diagramms aufgerufen
        /// </summary>
        /// <param name="Channel">Referenz auf den Kanal</param>
        public void AddChannel(Devices.Channelclass Channel)
        {
            Seriesclass mySerie;

            //PortName wird benutzt um in das Dictionary dicCOMstoPulse zu schreiben
            mySerie = new Seriesclass(this);
            mySerie.SetXOffset(this.TimeOffset);
            mySerie.Name = Channel.Name;
            mySerie.XValueType = ChartValueType.DateTime;
            mySerie.YValueMembers = "Temperatur";

            Channel.NameChanged += mySerie.ChangeName;
            Channel.NameChanged += this.visuals.ChangeName;

            serien.Add(mySerie);
            visuals.AddSeries(mySerie);

            // Several channels can share one port. The duplicate-key exception only means the port
            // is already registered for pulsing.
            try
            {
                dicCOMstoPulse.Add(Channel.Module.PortName, Channel.Module.COM);
            }
            catch (ArgumentException)
            {
            }
            var job = new Jobclass(Channel, new JobEventArgs(true));
            job.Job += Channel.ReadTemperature;

            job.visJob += AddLogValue;
            Jobs.Add(job);

            _yscaleupdateneeded = true;
            _xscaleupdateneeded = true;

        }
        /// <summary>
        /// Diese Funktion löscht alle Referenzen und Einträge die mit dem Kanal zusammen hängen.
        /// </summary>
        /// <param name="Channel">Referenz auf den Kanal der aus dem Diagramm gelöscht werden soll</param>
        public void DelChannel(Devices.Channelclass Channel)
        {
            // Assumes every job's Sender is a channel, otherwise the lambda throws.
            Jobclass mySerie = Jobs.Find(_j => (_j.Sender as Devices.Channelclass).Name == Channel.Name);
            if (mySerie != null)
            {
                Jobs.Remove(mySerie);
                mySerie.Dispose();
            }
            Seriesclass sameName=serien.Find(_s => _s.Name== Channel.Name);
			if (sameName != null)
			{
                serien.Remove(sameName);
				visuals.DelSeries(sameName);
                Channel.NameChanged -= sameName.ChangeName;
                Channel.NameChanged -= visuals.ChangeName;
				sameName.Dispose();
				_yscaleupdateneeded = true;
				_xscaleupdateneeded = true;

			}
            
        }

        /// <summary>
        /// this Func deletes all references to a Device Object
        /// </summary>
        /// <param name="Serie"></param>
        public void DelSourceSeries(Seriesclass Serie)
        {
            Seriesclass mySerie;
                try
                {
                    // If no series matches, Find returns null and the call throws
                    // NullReferenceException, which is reported like a missing argument.
                    mySerie = serien.Find(S => S.Name == Serie.Name).FreedFrom(this);  // break reference to this object
                    if (mySerie.Deletable == true)
                    {
                        Serie.OnNameChanged -= mySerie.ChangeName;
                        Serie.OnPointAdded -= mySerie.Add;
                        serien.Remove(mySerie);
                        mySerie.Dispose();
                    }
                }
                catch (Exception ex) when (ex is ArgumentNullException || ex is NullReferenceException)
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " Die Serie " + Serie.Name + " befindet sich nicht im Diagramm " + this.Name + "!");
                }
        }

        /// <summary>
        /// Funktion wird vom timerUpdateValues aufgerufen;Diese Funktion erstellt für jeden Job, den es in der Jobqueue gibt, einen
        /// JobQueueItem und reiht dieses in die JobQueue ein
        /// </summary>
        private void timerUpdateValues_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while enqueuing and pulsing, so a slow pass cannot overlap the
            // next tick.
            timerUpdateValues.Stop();
            foreach (Jobclass job in Jobs)
            {
                (job.Sender as Devices.Channelclass).Module.COM.JobQueue.Enqueue(job);
            }
            foreach (KeyValuePair<string, COMclass> comandChannels in dicCOMstoPulse)
            {
                comandChannels.Value.JobPulse();
            }
            timerUpdateValues.Start();
        }

        public void Start()
        {
            timerUpdateValues.Start();
        }

        public void Stop()
        {
            timerUpdateValues.Stop();
        }

        public bool ParseFormula(string Formel, string Name)
        {
            Seriesclass myNewSeries = new Seriesclass(this);
            myNewSeries.SetXOffset(this.TimeOffset);
            bool created = false;
            // Tokens are split on spaces. In each token, the operators are taken from the end so
            // that their left-to-right order is kept in the list and the series name remains.
            // '#(Name,n)' builds an average over n values.
            Char[] OPERATORS = { '=', '+', '-', '#', };
            string mw_serienName;
            short anzMittelwertzeiten;
            Seriesclass summand;
            Seriesclass subtrahend;


            string block = Formel.Trim(' ');

            string[] bl = block.Split(' ');
            foreach (string s in bl)
            {
                List<char> operand = new List<char>();
                string _s = s;
                while (_s.LastIndexOfAny(OPERATORS) > -1)
                {
                    operand.Insert(0, _s[_s.LastIndexOfAny(OPERATORS)]);
                    _s = _s.Remove(_s.LastIndexOfAny(OPERATORS), 1);
                }
                while (operand.Count() > 0)
                {
                    switch (operand.Last())
                    {
                        case '#':
                            // '#(T1,5)' gives the name T1 and the count 5. A term without a comma,
                            // a whole-number count or an operator before '#' is refused.
                            if (_s.IndexOf(',') < 0 || !Int16.TryParse(_s.Remove(0, _s.IndexOf(',') + 1).TrimEnd(')'), out anzMittelwertzeiten) || operand.Count() < 2)
                                return false;
                            mw_serienName = _s.Remove(_s.IndexOf(',')).TrimStart('(');
                            summand = serien.Find(S => mw_serienName == S.Name);
                            if (summand != null)
                            {
                                switch (operand[operand.Count() - 2])
                                {
                                    case '=':
                                    case '+':
                                        myNewSeries.n_Mittelwert = anzMittelwertzeiten;
                                        summand.OnPointAdded += myNewSeries.AddMittelwert;
                                        operand.RemoveAt(operand.Count() - 1);
                                        created = true;
                                        break;
                                    case '-':
                                        myNewSeries.n_Mittelwert = anzMittelwertzeiten;
                                        summand.OnPointAdded += myNewSeries.SubMittelwert;
                                        operand.RemoveAt(operand.Count() - 1);
                                        created = true;
                                        break;
                                    default:
                                        return false;
                                }
                            }
                            else return false;
                            operand.RemoveAt(operand.Count() - 1);
                            break;
                        case'-':
                            string subseriename = _s.Trim(' ');
                            subtrahend = serien.Find(S => subseriename == S.Name);
                            if (subtrahend != null)
                            {
                                subtrahend.OnPointAdded += myNewSeries.Subtrahend;
                                created = true;
                            }
                            else return false;
                            operand.RemoveAt(operand.Count() - 1);
                            break;
                        case'+':
                        case'=':
                            string sumseriename = _s.Trim(' ');
                            summand = serien.Find(S => sumseriename == S.Name);
                            if (summand != null)
                            {
                                summand.OnPointAdded += myNewSeries.Summand;
                                created = true;
                            }
                            else return false;
                            operand.RemoveAt(operand.Count() - 1);
                            break;
                        case ',':
                            break;
                    }
                }
            }
            if (created == true)
            {
                myNewSeries.Name = Name;
                myNewSeries.ChartType = SeriesChartType.Line;
                visuals.AddSeries(myNewSeries);
                serien.Add(myNewSeries);
                MainFrm.AddChannelName(myNewSeries, null);
            }
            // False for an unknown series or operator combination, and when nothing was created.
            return created;

        }

        /// <summary>
        /// LogInterval
        /// die Zeit zwischen den Channel-Loggs
        /// </summary>
        public TimeSpan LogInterval
        {
            get
            {
                return mLogInterval;
            }
            set
            {
                mLogInterval = value;
                // Setting the interval also changes the poll period. Below one second, millisecond
                // saving is switched on but never switched off here.
                timerUpdateValues.Interval = Convert.ToInt32(value.TotalMilliseconds);
                if (timerUpdateValues.Interval < 1000) mSaveMilliSeconds = true;
            }
        }

        /// <summary>
        /// Name
        /// der Name des Diagrammes
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {

                name = value;
                visuals.DiagramMenuItem.Name = name;
                visuals.DiagramMenuItem.Text = name;
            }
        }
        public double TimeOffset { get; private set; }
        public void SetTimeOffset(double Offset)
        {
            foreach (Seriesclass serie in serien)
            {
                serie.SetXOffset(Offset);
            }
            TimeOffset = Offset;
        }

        /// <summary>
        /// TimeMin
        /// Der Zeitpunkt der Ersten Temperatur im Diagramm
        /// </summary>
        public double TimeMin
        {
            get
            {
                double val = Double.MaxValue;
                foreach (Seriesclass serie in serien)
                {
                    // Series without points yet are left out, here and in TimeMax.
                    if (serie.Points.Count > 0 && val > serie.Points[0].XValue)
                    {
                        val = serie.Points[0].XValue;
                    }
                }
                return val + TimeOffset;
            }
        }

        /// <summary>
        /// TimeMax
        /// Der Zeitpunkt der letzen Temperature im Diagramm
        /// </summary>
        public double TimeMax
        {
            get
            {
                double val = Double.MinValue;
                foreach (var serie in serien)
                {
                    if (serie.Points.Count > 0 && val < serie.Points.Last().XValue)
                    {
                        val = serie.Points.Last().XValue;
                    }
                }
                return val + TimeOffset;
            }
        }
        /// <summary>
        /// TimeIntervalMin
        /// Die Pause in Sekunden bevor die Messung neu gescanned wird.
        /// </summary>
        public int TimeIntervalMin
        {
            get
            {
                return mTimeIntervalMin;
            }
            set
            {
                mTimeIntervalMin = value;
            }
        }
        public bool SaveMilliSeconds
        {
            get
            {
                return mSaveMilliSeconds;
            }
            set
            {
                mSaveMilliSeconds = value;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AlreTia.Devices;
using AlreTia.LogJob;
using syteNix;

namespace AlreTia
{
    /// <summary>
    /// Ein Logjob: fragt seine Kanäle alle LogInterval ab, sammelt die Werte in je einer Serie und
    /// schreibt sie alle LogWriteInterval über LogJobToFile in die Logdatei. Endet von selbst, wenn
    /// eine LogDuration über 0 erreicht ist.
    /// </summary>
    public class LogJobclass : IDisposable
    {
        private Dictionary<string, COMclass> dicCOMstoPulse = new Dictionary<string, COMclass>();
        private Timer timerLog = new Timer();
        private Timer timerWrite = new Timer();
        private List<Seriesclass> serien = new List<Seriesclass>();
        private List<Jobclass> Jobs = new List<Jobclass>();
        private LogJobToFile logfile;
        private TimeSpan _loggedBefore;
        private DateTime _startedAt;
        private int _samples;

        /// <summary>Sperre für die Serien, solange LogJobToFile sie liest.</summary>
        public object LockChannels = new object();
        public UCLogJobclass visuals;

        public string Name { get; set; }
        public int TimeIntervalMin { get; set; }
        public TimeSpan LogInterval { get; set; }
        public TimeSpan LogWriteInterval { get; set; }
        public TimeSpan LogDuration { get; set; }
        public bool LogElapsed { get; set; }
        public bool IsRunning { get; private set; }
        public bool HasEnded { get; private set; }
        public List<Seriesclass> Series { get { return serien; } }

        /// <summary>Ein Job ohne Werte hat nichts ungespeichert.</summary>
        public bool AllDataSaved
        {
            get { return logfile.AllDataSaved || serien.All(s => s.Points.Count == 0); }
        }

        public string Log_File
        {
            get { return Path.Combine(logfile.FilePath, logfile.FileName + logfile.FileType); }
        }

        /// <summary>Geloggte Zeit ohne Pausen.</summary>
        public TimeSpan LoggingDuration
        {
            get { return IsRunning ? _loggedBefore + (DateTime.Now - _startedAt) : _loggedBefore; }
        }

        public TimeSpan LogDurationLeft
        {
            get { return LogDuration - LoggingDuration; }
        }

        public LogJobclass()
        {
            int jobnumber = 1;
            do
            {
                Name = "LogJob_" + String.Format("{0:D3}", jobnumber);
                jobnumber++;
            } while (MainFrm.ObjectNameExists(this, null) == true);

            userdataclass ud = MainFrm.FT_UserData;
            TimeIntervalMin = ud.LogIntervalMin;
            if (ud.Log_UseLastLogSettings)
            {
                LogInterval = TimeSpan.FromSeconds(ud.Log_LastLogInterval);
                LogWriteInterval = TimeSpan.FromSeconds(ud.Log_LastLogWriteInterval);
                LogDuration = TimeSpan.FromSeconds(ud.Log_LastLogDuration);
            }
            else
            {
                LogInterval = TimeSpan.FromSeconds(ud.Log_StandardLogInterval);
                LogWriteInterval = TimeSpan.FromSeconds(ud.Log_StandardLogWriteInterval);
                LogDuration = TimeSpan.FromSeconds(ud.Log_StandardLogDuration);
            }

            logfile = new LogJobToFile(this);
            SetLogFile(Path.Combine(logfile.FilePath, DateTime.Today.ToString("yyyy_MM_dd") + " " + Name + ".xlsx"));

            timerLog.Tick += timerLog_Tick;
            timerWrite.Tick += WriteLog;

            visuals = new UCLogJobclass(this);
        }

        /// <summary>
        /// Übergibt Ordner, Endung und Name an LogJobToFile; lehnt eines davon ab, bleibt die
        /// bisherige Datei und das Ergebnis ist false.
        /// </summary>
        public bool SetLogFile(string path)
        {
            string oldPath = logfile.FilePath, oldType = logfile.FileType;
            if (logfile.SetFilePath(Path.GetDirectoryName(path))
                && logfile.SetFileExtension(Path.GetExtension(path))
                && logfile.SetFileName(Path.GetFileNameWithoutExtension(path), true))
            {
                return true;
            }
            logfile.SetFilePath(oldPath);
            logfile.SetFileExtension(oldType);
            return false;
        }

        public void AddChannel(Channelclass Channel)
        {
            Seriesclass mySerie = new Seriesclass(this);
            mySerie.Name = Channel.Name;
            mySerie.XValueType = ChartValueType.DateTime;
            mySerie.YValueMembers = "Temperatur";

            Channel.NameChanged += mySerie.ChangeName;
            Channel.NameChanged += visuals.ChannelNameChange;
            Channel.NameChanged += ChangeNameInFile;
            serien.Add(mySerie);

            if (!dicCOMstoPulse.ContainsKey(Channel.Module.PortName))
                dicCOMstoPulse.Add(Channel.Module.PortName, Channel.Module.COM);

            var job = new Jobclass(Channel, new JobEventArgs(true));
            job.Job += Channel.ReadTemperature;
            job.visJob += AddLogValue;
            Jobs.Add(job);

            visuals.AddChannel(Channel.Name);
        }

        private void ChangeNameInFile(object sender, EventArgs e)
        {
            Channelclass ch = sender as Channelclass;
            if (ch != null)
                logfile.ChangeNameInFile.Enqueue(new KeyValuePair<Channelclass, string>(ch, ch.OldName));
        }

        public void AddLogValue(object sender, EventArgs e)
        {
            Channelclass ch = sender as Channelclass;
            if (ch == null) return;
            Seriesclass s = serien.Find(S => S.Name == ch.Name);
            if (s == null)
            {
                COMclass.Fehler.Enqueue(DateTime.Now + " Kanal " + ch.Name + " nicht in der Kanalliste des Logjobs gefunden!");
                return;
            }
            lock (LockChannels)
            {
                s.Add(ch.Temperature);
            }
        }

        public void AddChannelsToPreviewDiagramm()
        {
            foreach (Seriesclass s in serien)
                visuals.AddSeries(s);
        }

        public bool CreateLogFile()
        {
            return logfile.CreateFile(serien);
        }

        public void WriteLog(object sender, EventArgs e)
        {
            logfile.WriteLog(serien);
        }

        public bool SaveAllDataToNewLog(string file)
        {
            return logfile.DumpLogToXLS(file, serien);
        }

        public void Start()
        {
            if (IsRunning || HasEnded) return;
            IsRunning = true;
            _startedAt = DateTime.Now;
            // "Verstrichene Zeit loggen": die Zeiten der Serien zählen ab dem ersten Start.
            if (LogElapsed && _samples == 0)
                foreach (Seriesclass s in serien)
                    s.SetXOffset(-_startedAt.ToOADate());
            timerLog.Interval = Math.Max(1, (int)LogInterval.TotalMilliseconds);
            timerWrite.Interval = Math.Max(1, (int)LogWriteInterval.TotalMilliseconds);
            visuals.JobStarted();
            if (LogDuration.TotalSeconds > 0)
                visuals.SetProgressBar(_samples, (int)(LogDuration.TotalMilliseconds / LogInterval.TotalMilliseconds));
            Poll();
            timerLog.Start();
            timerWrite.Start();
        }

        public void Stop()
        {
            if (!IsRunning) return;
            Halt();
            visuals.JobPaused();
        }

        /// <summary>Hält die Timer an und schreibt die geloggte Zeit fort.</summary>
        private void Halt()
        {
            timerLog.Stop();
            timerWrite.Stop();
            _loggedBefore = LoggingDuration;
            IsRunning = false;
        }

        private void timerLog_Tick(object sender, EventArgs e)
        {
            if (LogDuration.TotalSeconds > 0 && LoggingDuration >= LogDuration)
            {
                Halt();
                HasEnded = true;
                visuals.JobEnded();
                return;
            }
            Poll();
        }

        /// <summary>Die Abfragen aller Kanäle in die Warteschlangen ihrer Ports, jeder Port einmal angestoßen.</summary>
        private void Poll()
        {
            foreach (Jobclass job in Jobs)
                (job.Sender as Channelclass).Module.COM.JobQueue.Enqueue(job);
            foreach (COMclass com in dicCOMstoPulse.Values)
                com.JobPulse();
            _samples++;
            visuals.ProgressStep();
        }

        public void Delete(object sender, EventArgs e)
        {
            Dispose();
        }

        public event EventHandler<EventArgs> WillDispose;

        private bool disposed;

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Halt();
            WillDispose?.Invoke(this, null);
            for (int i = 0; i < Jobs.Count; i++)
            {
                Channelclass ch = Jobs[i].Sender as Channelclass;
                ch.NameChanged -= serien[i].ChangeName;
                ch.NameChanged -= visuals.ChannelNameChange;
                ch.NameChanged -= ChangeNameInFile;
                Jobs[i].Dispose();
            }
            Jobs.Clear();
            visuals.Dispose();
            foreach (Seriesclass s in serien)
                s.Dispose();
            serien.Clear();
            timerLog.Dispose();
            timerWrite.Dispose();
        }
    }
}

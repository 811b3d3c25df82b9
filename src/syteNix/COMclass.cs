/*
 * Connects a program to bus modules over a serial port and then carries commands and replies for
 * them. The constructor opens the port at 57600 baud, 8N1, with CR line endings. It then starts a
 * worker thread that runs queued jobs, and a Windows Forms timer that probes addresses until the
 * found modules are all accepted or the tick budget runs out. AskCOM writes one command and then
 * calls ReadCOM on the same thread. ReadCOM routes each reply either to a handler registered under
 * its address-plus-command key or to the command's own callback. State flags are shared under
 * LockDEVandCOM, the module count under LockParams, and the static queues Fehler and Updated are
 * shared by every instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using AlreTia;
using AlreTia.Ports;
using AlreTia.Devices;

using Timer = System.Windows.Forms.Timer;

namespace syteNix
{
    /// <summary>
    /// Klasse zur Kommunikation mit beliebigen für briveto entwickelten Geräten über RS485 Bus.
    /// </summary>
    public class COMclass : IDisposable
    {
        /// <summary>
        /// Nur zu Testzecken !!!
        /// </summary>
        public static ConcurrentQueue<Jobclass> Updated = new ConcurrentQueue<Jobclass>();	//Instanz zur zyklischen Abarbeitung/Verwaltung von Aufgaben
        /// <summary>
        /// Static, so log lines from every instance land in one queue; entries are only added here,
        /// each prefixed with DateTime.Now.
        /// </summary>
        public static ConcurrentQueue<string> Fehler = new ConcurrentQueue<string>();	//Ringpuffer für Fehlerspeicherung

        /// <summary>
        /// Built with 10 and not used anywhere else in this class.
        /// </summary>
        public DateTimePrecise DTP;										//Instanz zur genauen Berechnung einer DateTime-Instanz
        public UCCOMclass visuals = null;
        public Thread Worker;

        /// <summary>
        /// During the search this list holds probe modules as well as accepted ones. The search
        /// ends only when every entry has been accepted, so failed probes must be removed from it.
        /// </summary>
        public List<Moduleclass> Modules = new List<Moduleclass>();                      //Liste verfügbarer Module (Bussegmente)

        private Timer InitTimer = null;

        private SerialPort COMPort = null;								//Instanz zur Kommunikation mit COM-Schnittstelle

        /// <summary>
        /// Guards _modulecount and the module iteration in InitTimer_Tick; InitTimer_Tick locks it
        /// again inside its own lock, which Monitor allows on the same thread.
        /// </summary>
        private object LockParams;

        /// <summary>
        /// Addresses already probed or queued for probing; the search uses it to skip those
        /// addresses when it picks new ones.
        /// </summary>
        private List<byte> _testadresses = null;
        private int _modulecount;

        /// <summary>
        /// Tick budget for the search: 40 ticks at 500 ms is about 20 s without a newly accepted
        /// module, and each acceptance resets it to 40.
        /// </summary>
        private int _cominitcnt = 40;
        private bool DEVisOK = false;										//THREAD_LOCK: LockDEVandCOM; Alle Geräte wurden als soweit ok akzeptiert
        private bool COMhasFailed = false;									//THREAD_LOCK: LockDEVandCOM; Port ist fehlerhaft

        private bool _initializing;							//THREAD_LOCK: LockDEVandCOM; Module werden noch initialisiert
        /// <summary>
        /// Read-and-clear through the Timeout getter, so a true value is reported to one reader
        /// only.
        /// </summary>
        private bool _timeout;								//THREAD_LOCK: LockDEVandCOM; Paramater _timeout enthält immer letzten, nicht abgeholten Timeoutstatus
        /// <summary>
        /// Set when ClearCOM fails; the Invalid getter returns it once and then clears it.
        /// </summary>
        private bool _invalid;								//THREAD_LOCK: LockDEVandCOM; Paramater _invalid enthält immer letzten, nicht abgeholten Invalidstatus
        private bool _jobrunning;							//THREAD_LOCK: LockDEVandCOM; Dient zur internen Kennzeichnung das der JobThread aktiv ist
        private bool _jobexit;                                //THREAD_LOCK: LockDEVandCOM; Wird von aussen auf true gesetzt falls JobThread enden soll
        private bool disposed = false;									//THREAD_LOCK: LockDEVandCOM;

        /// <summary>
        /// Keyed by address text plus command text, exactly as AddDeviceAnswer joins them; ReadCOM
        /// rebuilds the same key from a reply to find the handler.
        /// </summary>
        private ConcurrentDictionary<string, EventHandler<EventArgs>> DeviceAnswers = new ConcurrentDictionary<string, EventHandler<EventArgs>>();

        /// <summary>
        /// Only filled while DEBUG is true: AskCOM adds one " W " line per command and ReadCOM adds
        /// one " R " trace per read.
        /// </summary>
        public ConcurrentQueue<string> COMRead = new ConcurrentQueue<string>();                    // Temporärer Ringpuffer für unformatierte Antworten vom DEV auf Anforderungen des PC
        /// <summary>
        /// Filled by other code and emptied one job per pass by JobThread; Dispose drains it before
        /// stopping the thread.
        /// </summary>
        public ConcurrentQueue<Jobclass> JobQueue = new ConcurrentQueue<Jobclass>();	// Instanz des Ringpuffers für noch abzuarbeitende Jobs

        private object LockDEVandCOM = new object();			        //Eine diesen Typs ist die je nach Bedarf Thread übergreifende Sperrklinke für object COMclass
        /// <summary>
        /// JobThread waits on the monitor only while this is false and JobQueue is empty. JobPulse
        /// sets it, and JobThread clears it after each pass.
        /// </summary>
        private bool _go = true;							            //THREAD_LOCK: LockDEVandCOM; JobThread muss vor Job kontrolle NICHT zurückkehren
        private object LockDEBUG = new object();				        //Eine diesen Typs ist die je nach Bedarf Thread übergreifende Sperrklinke für Statusanzeigenvariablen zu Debugzwecken
        private bool _debug = true;							            //THREAD_LOCK: LockDEVandCOM, LockDEBUG; Legt fest ob bestimmte, Formularansichten beeinflussende Tätigkeiten zu Debugzwecken ausgeführt werden

        //---------------------------------------------------------------------------

        public COMclass(string COM, ushort rto)
        {
            // Only this constructor writes the creation line to Fehler.
            Fehler.Enqueue(DateTime.Now + " Create COMclass-Object COM=" + COM + "TO=" + rto.ToString()+"sec");

            COMPort = new SerialPort(COM, 57600, Parity.None, 8, StopBits.One);
            // SerialPort reads ReadTimeout in milliseconds. It bounds every ReadLine in ReadCOM.
            COMPort.ReadTimeout = rto;
            // WriteLine appends this CR to each command, and ReadLine returns at the first CR.
            COMPort.NewLine = "\r";

            PortName = COM;
            LockParams = new object();
            // Default probe addresses, used if the single initial probe fails.
            _testadresses = new List<byte>(new byte[] { 1, 2, 3, 11, 12, 13 });
            _modulecount = 0;

            DTP = new DateTimePrecise(10);

            visuals = new UCCOMclass(COMPort.PortName);

            // If the port does not open, no thread or timer starts, and OpenPort has already set
            // COMhasFailed and cleared _initializing.
            if (OpenPort())
            {
                Worker = new Thread(JobThread);
                Worker.Name = "JobThread";
                // Set before Start, so Dispose sees a running worker even if the thread has not
                // yet reached its own assignment.
                _jobrunning = true;

                _initializing = true;
                InitTimer = new Timer();
                InitTimer.Interval = 500;
                InitTimer.Tick += new EventHandler(InitTimer_Tick);
                // The search starts with this one module; the first tick branch of InitTimer_Tick
                // handles the case where it is the only entry.
                Modules.Add(new Moduleclass(this, 0, 1));
                Worker.Start();
                // A Windows Forms timer raises Tick through the message loop of the thread that
                // created it, so the search runs on that UI thread.
                InitTimer.Start();
            }
            else
                Fehler.Enqueue(DateTime.Now + " Konnte Port " + PortName + " nicht öffnen!");

        }

        //------------------------------------------------------------

        public COMclass(string COM, ushort rto, byte maxAddr) //Adresssuchbereich explizit setzen
        {

            COMPort = new SerialPort(COM, 57600, Parity.None, 8, StopBits.One);
            COMPort.ReadTimeout = rto;
            COMPort.NewLine = "\r";

            PortName = COM;
            LockParams = new object();
            _testadresses = new List<byte>();
            // Probes 1 up to maxAddr − 1: maxAddr 5 gives 1..4, and maxAddr 0 or 1 leaves the list
            // empty.
            for (byte i = 1; i < maxAddr; i++)
                _testadresses.Add(i);
            _modulecount = 0;

            DTP = new DateTimePrecise(10);

            visuals = new UCCOMclass(COMPort.PortName);

            if (OpenPort())
            {
                Worker = new Thread(JobThread);
                Worker.Name = "JobThread";
                _jobrunning = true;

                _initializing = true;
                InitTimer = new Timer();
                InitTimer.Interval = 500;
                InitTimer.Tick += new EventHandler(InitTimer_Tick);
                Modules.Add(new Moduleclass(this, 0, 1));
                Worker.Start();
                InitTimer.Start();
            }
            else
                Fehler.Enqueue(DateTime.Now + " Konnte Port " + PortName + " nicht öffnen!");

        }
        //------------------------------------------------------------

        private bool OpenPort()
        {
            // An already open port returns true without touching the failure flags.
            if (COMPort.IsOpen)
                return true;

            try
            {
                COMPort.Open();
                lock (LockDEVandCOM)
                {
                    COMhasFailed = false;
                }
                return true;
            }
            catch
            {
                lock (LockDEVandCOM)
                {
                    COMhasFailed = true;
                    DEVisOK = false;
                    // Clearing _initializing lets callers that poll Initializing stop waiting
                    // after a failed open.
                    _initializing = false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the port is already closed. It returns false only after Close throws,
        /// and then also marks the port failed.
        /// </summary>
        private bool ClosePort()
        {
            if (COMPort.IsOpen)
            {
                try
                {
                    COMPort.Close();
                    return true;
                }
                catch
                {
                    lock (LockDEVandCOM)
                    {
                        COMhasFailed = true;
                        DEVisOK = false;
                    }
                }
                return false;
            }
            else return true;
        }

        //--------------------------------------------------------------

        private void InitTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps ticks from piling up while the work below runs; the timer
            // restarts only at the end, and only if the search goes on.
            InitTimer.Stop();
            _cominitcnt--;

            // An empty list can only follow the removal of every probe, so the search ends as a
            // failure.
            if (Modules.Count == 0)
            {
                lock (LockDEVandCOM)
                {
                    DEVisOK = false;
                    COMhasFailed = true;
                    _initializing = false;
                }
                InitTimer.Dispose();
                return;
            }

            // First phase, while the initial probe module is still the only entry and its Address
            // is empty.
            if (Modules.Count == 1 && Modules[0].Address == String.Empty)
            {
                lock (LockParams)
                {
                    // A probe that is still initializing is left alone; control falls through to
                    // the count check, which restarts the timer.
                    if (!Modules[0].Initializing)
                    {
                        // The initial probe succeeded: its panel is shown, it is started, the
                        // search is marked complete, and the method returns before the common
                        // count check.
                        if (Modules[0].InitOk)
                        {
                            lock (LockDEVandCOM)
                            { DEVisOK = true; }
                            _cominitcnt = 40;

                            Fehler.Enqueue(DateTime.Now
                            + " "
                            + Modules[0].PortName
                            + ", Modulname: "
                            + Modules[0].Name
                            + ", Adresse: "
                            + Modules[0].Address
                            + ", Cc: "
                            + Modules[0].ChannelCount
                            + ". "
                            );

                            visuals.BoxControls.Add(Modules[0].visuals);
                            visuals.Searching = false;
                            foreach (Channelclass ch in Modules[0].Channels)
                                ch.Name = ch.visuals.SeriesName_Text;

                            // Sizes the container to the last box's right and bottom edges plus a
                            // 4 px margin.
                            visuals.Size = new Size(visuals.BoxControls[visuals.BoxControls.Count - 1].Right + 4, visuals.BoxControls[visuals.BoxControls.Count - 1].Bottom + 4);
                            visuals.ArrangeModules(null, null);
                            visuals.ResumeLayout(false);

                            // Null arguments because Start has an event-handler signature.
                            Modules[0].Start(null, null);

                            lock (LockParams)
                            {
                                _modulecount++;
                                visuals.SetStatus(PortName + ": " + _modulecount.ToString(), 15000, UCCOMclass.StatusType.OK);
                            }

                            lock (LockDEVandCOM)
                            {
                                DEVisOK = true;
                                COMhasFailed = false;
                                _initializing = false;
                            }
                            InitTimer.Dispose();
                            return;
                        }
                        else
                        {
                            // The initial probe failed, so it is replaced by one probe per test
                            // address; the defaults 1, 2, 3, 11, 12, 13 give six modules, and
                            // later ticks take the second branch.
                            Moduleclass tmp = Modules[0];
                            Modules.Clear();
                            tmp.Dispose();

                            foreach (byte testaddress in _testadresses)
                                Modules.Add(new Moduleclass(this, testaddress, testaddress));
                        }
                    }
                }
            }
            else
            {
                // Second phase: each tick acts on the first finished module it meets and then
                // breaks. The break is needed because Add or Remove on Modules during the foreach
                // would make the next MoveNext throw.
                lock (LockParams)
                {
                    foreach (Moduleclass module in Modules)
                    {
                        if (!module.Initializing)
                        {
                            if (module.InitOk)
                            {
                                lock (LockDEVandCOM)
                                { DEVisOK = true; }
                                _cominitcnt = 40;

                                if (visuals == null && Application.OpenForms["MainFrm"] != null)
                                    Application.OpenForms["MainFrm"].Controls.Add(visuals);

                                // Modules already accepted are skipped with continue, so the loop
                                // can reach the next newly finished one.
                                if (visuals.BoxControls.Contains(module.visuals))
                                    continue;

                                Fehler.Enqueue(DateTime.Now
                                    + " "
                                    + module.PortName
                                    + ", Modulname: "
                                    + module.Name
                                    + ", Adresse: "
                                    + module.Address
                                    + ", Cc: "
                                    + module.ChannelCount
                                    + ". "
                                    );

                                visuals.BoxControls.Add(module.visuals);
                                visuals.Searching = false;
                                int cnt;
                                if ((cnt = visuals.BoxControls.Count) > 0)
                                    visuals.Size = new Size(visuals.BoxControls[cnt - 1].Right + 4, visuals.BoxControls[cnt - 1].Bottom + 4);
                                visuals.ArrangeModules(null, null);
                                visuals.Invalidate();
                                visuals.ResumeLayout(false);

                                foreach (Channelclass ch in module.Channels)
                                    ch.Name = ch.visuals.SeriesName_Text;

                                lock (LockParams)
                                {
                                    _modulecount++;
                                    // StatusType.Init here, unlike the OK in the first phase,
                                    // because further probes are still being queued.
                                    visuals.SetStatus(PortName + ": " + _modulecount.ToString(), 15000, UCCOMclass.StatusType.Init);
                                }

                                //Weitersuche vorbereiten
                                byte address;
                                // The Address after its first character is parsed as a byte in
                                // hex. After finding address 12 with the defaults, 12 and 13 are
                                // taken, so probes 14 and 15 are added. If the parse fails, no new
                                // probes are queued.
                                if ( hexvalue2int(module.Address.Substring(1), out address) )
                                {
                                    while (_testadresses.Contains(address))
                                        address++;
                                    Modules.Add(new Moduleclass(this, address, address));
                                    Fehler.Enqueue(DateTime.Now
                                        + " "
                                        + module.PortName
                                        + ": Modul mit Adresse "
                                        + address
                                        + " zur Suche hinzugefügt. "
                                        );
                                    _testadresses.Add(address);
                                    address++;
                                    while (_testadresses.Contains(address))
                                        address++;
                                    Modules.Add(new Moduleclass(this, address, address));
                                    Fehler.Enqueue(DateTime.Now
                                        + " "
                                        + module.PortName
                                        + ": Modul mit Adresse "
                                        + address
                                        + " zur Suche hinzugefügt. "
                                        );
                                    _testadresses.Add(address);
                                }
                                // The break is needed because Modules was just extended while it
                                // is being enumerated.
                                break;
                            }
                            else
                            {
                                // A failed probe is disposed and removed so that the count check
                                // below can reach equality.
                                module.Dispose();
                                Modules.Remove(module);
                                break;
                            }

                        }
                    }
                }
            }

            // Read under LockParams to match the writers of _modulecount.
            int modcnt;
            lock (LockParams)
            { modcnt = _modulecount; }

            // Complete when every listed module has been accepted, for example 3 accepted out of 3
            // entries; leftover probes keep the counts apart until they resolve.
            if ((modcnt == Modules.Count) && (modcnt > 0))
            {
                lock (LockDEVandCOM)
                {
                    DEVisOK = true;
                    COMhasFailed = false;
                    _initializing = false;
                }
                InitTimer.Dispose();
                visuals.SetStatus(PortName, 0, UCCOMclass.StatusType.OK);
            }
            else if (_cominitcnt < 1)
            {
                visuals.SetStatus(PortName + " TimeOut", 5000, UCCOMclass.StatusType.Error);
                Fehler.Enqueue(DateTime.Now + " " + PortName + " Initialisierungs-Timeout");

                lock (LockDEVandCOM)
                {
                    DEVisOK = false;
                    COMhasFailed = true;
                    _initializing = false;
                }
                InitTimer.Dispose();
            }
            else { InitTimer.Start(); }

        }

        public void JobThread()
        {
            // If the port cannot be opened, the method returns at once and changes no flags.
            if (OpenPort())
            {
                Jobclass job;
                bool exit;

                lock (LockDEVandCOM)
                {
                    exit = _jobexit;
                    _jobrunning = true;
                }

                do
                {
                    // Waits only when the queue is empty and no pulse is pending; with jobs queued
                    // it keeps running passes without waiting.
                    if (JobQueue.Count == 0) //keine anstehenden Transaktionen
                        lock (LockDEVandCOM) { while (!_go) Monitor.Wait(LockDEVandCOM); }

                    if (JobQueue.TryDequeue(out job))
                    {
                        job.DoJob();
                        // Assumes the job's Args is a JobEventArgs; jobs that ask for an update
                        // are handed on through the static Updated queue.
                        if (((JobEventArgs)job.Args).Update)
                            Updated.Enqueue(job);
                    }

                    lock (LockDEVandCOM)
                    {
                        // Clearing _go after every pass means one pulse lets the thread drain the
                        // queue, after which it waits for the next pulse. _jobexit is read in the
                        // same lock, so Dispose has to pulse as well, or a waiting thread never
                        // sees the exit request.
                        _go = false;
                        exit = _jobexit;
                    }

                } while (!exit);

                lock (LockDEVandCOM)
                {
                    _jobrunning = false;
                }

            }
        }
        //-----------------------------------------------------------
        public void JobPulse()
        {
            // Sets the flag and wakes the waiting JobThread in one lock, so the wakeup cannot slip
            // between the thread's check and its Wait.
            lock (LockDEVandCOM)
            {
                _go = true;
                Monitor.Pulse(LockDEVandCOM);
            }
        }
        /// <summary>
        /// Same as JobPulse(), with a signature that can be attached to an EventHandler.
        /// </summary>
        public void JobPulse(object sender, EventArgs e)
        {
            lock (LockDEVandCOM)
            {
                _go = true;
                Monitor.Pulse(LockDEVandCOM);
            }
        }
        //------------------------------------------------------------
        public bool AddDeviceAnswer(string Address, string Command, EventHandler<EventArgs> Function)
        {
            // Fails and keeps the existing handler when the joined key is already registered.
            return DeviceAnswers.TryAdd(Address + Command, Function);
        }
        public bool DelDeviceAnswer(string Address, string Command)
        {
            EventHandler<EventArgs> eh;
            // Returns false when nothing is registered under the joined key.
            return DeviceAnswers.TryRemove(Address + Command, out eh);
        }

        //------------------------------------------------

        public void AskCOM(object Sender, cmdEventargs e)
        {
            try
            {
                // Writes address and command with a trailing CR.
                COMPort.WriteLine(e.Address + e.Command);
            }
            catch (Exception ex)
            {
                // Only an exact InvalidOperationException leads to a reopen. If the reopen works,
                // the command is not written again, and the method still goes on to ReadCOM.
                if (ex.GetType() == typeof(InvalidOperationException))
                {
                    Fehler.Enqueue(DateTime.Now + " " + PortName + " AskCOM: InvalidOperationException");
                    if ( !COMPort.IsOpen )
                    {
                        try
                        {
                            COMPort.Open();
                        }
                        catch (Exception ero)
                        {
                            Fehler.Enqueue(DateTime.Now + " " + PortName + " AskCOM - COMPort Reopen: " + ero.Message);
                            return;
                        }
                    }
                }
                else
                {
                    // Any other write failure is logged and the method returns without calling the
                    // command's callback.
                    Fehler.Enqueue(DateTime.Now + " " + PortName + " AskCOM COMPort.Writeline: " + ex.GetType().ToString());
                    return;
                }

            }

            if (DEBUG) { COMRead.Enqueue(PortName + " W " + e.Address + e.Command); }

            // Replies are read synchronously on the calling thread right after the write.
            ReadCOM(Sender, e);
        }

        private void ReadCOM(object sender, EventArgs e)
        {
            // cnt counts polling passes: 31 empty passes of about 5 ms each end the wait. After a
            // line is read, cnt is set to 28, which leaves two more passes for follow-up lines
            // before cnt++ < 30 fails.
            byte cnt = 0;
            bool timeout = true;
            string answer = String.Empty;
            string address = String.Empty;
            string nack = String.Empty;
            string tmp = PortName + " R";

            do
            {
                Thread.Sleep(5);
                // At least 4 buffered bytes are needed before ReadLine is tried.
                if (COMPort.BytesToRead > 3)
                {
                    try
                    {
                        answer = COMPort.ReadLine(); //NewLine = "\r" liest bis er CR Empfängt oder ReadTimeout abgelaufen ist
                        timeout = false;
                    }
                    catch (TimeoutException)
                    {
                        tmp += " BytesToRead: " + COMPort.BytesToRead + " Readline-Timeout! '" + COMPort.ReadExisting() + "'\n";
                        // Sets cnt to 30 and breaks, but timeout stays true, so the callback still
                        // receives the failure result below.
                        cnt = 30;
                        break;
                    }
                    tmp += cnt.ToString().PadLeft(3, ' ') + " " + answer + " ";
                    cnt = 28;
                    // A line holding either marker goes whole to the command's callback as Error
                    // with GotAnswer true; the non-short-circuit | evaluates both checks.
                    if (answer.Contains("*00") | answer.Contains("*FF"))
                    {
                        ((cmdEventargs)e).Function(this, new COMEventArgs(answer, true));
                    }
                    else
                    {
                        //ein zusätzliches A führt hier zu falscher Adresse
                        int posOfAI;
                        int posOfA = 0;
                        // Looks for 'A' only in the first five characters. A line shorter than
                        // five, or one with no 'A' (where Substring(-1) throws), is left
                        // unchanged.
                        try { answer = answer.Substring(answer.IndexOf('A', 0, 5)); }
                        catch (ArgumentOutOfRangeException) { }

                        // Example: in "A123#XY 45" the '#' is at 4 and answer[0] is 'A', so the
                        // key is "A123#XY", up to the space at 7. The text passed on starts at
                        // index 8, "45".
                        if ((posOfAI = answer.IndexOf('#')) > -1)
                        {
                            posOfA = posOfAI;
                            //# ist wichtig, da eine Antwort auch nur aus * odeer # bestehen kann
                            if ((posOfAI >= 4) && (answer[posOfAI - 4] == 'A'))
                                posOfA = (posOfAI - 4);

                            // The text from posOfA up to the space after '#' is the lookup key in
                            // DeviceAnswers. If there is no space after '#', the key is empty and
                            // the line is dropped.
                            try { address = answer.Substring(posOfA, answer.IndexOf(' ', posOfAI) - posOfA); }
                            catch (ArgumentOutOfRangeException) { address = String.Empty; }

                            if (address != String.Empty)
                            {
                                EventHandler<EventArgs> Deviceanswer;

                                // A registered handler gets the following line cut from its first
                                // '*'. A line without '*' gives "*00", a ReadLine timeout gives
                                // "*FF", and this instance is passed as Sender.
                                if (DeviceAnswers.TryGetValue(address, out Deviceanswer))
                                {
                                    Thread.Sleep(5);
                                    try { nack = COMPort.ReadLine(); tmp += nack; nack = nack.Substring(nack.IndexOf('*')); }
                                    catch (ArgumentOutOfRangeException) { nack = "*00"; }
                                    catch (TimeoutException) { nack = "*FF"; }

                                    Deviceanswer(this, new COMEventArgs(this, answer.Substring(posOfAI + 4), nack, true));
                                }
                                else
                                {
                                    Thread.Sleep(5);
                                    // Unregistered replies go to the command's own callback, with
                                    // the same "*00" and "*FF" fallbacks for the following line.
                                    try { nack = COMPort.ReadLine(); }
                                    catch (TimeoutException) { nack = "*FF"; }
                                    tmp += nack;
                                    try { nack = nack.Substring(nack.IndexOf('*')); }
                                    catch (ArgumentOutOfRangeException) { nack = "*00"; }

                                    ((cmdEventargs)e).Function(this, new COMEventArgs(answer.Substring(posOfAI + 4), nack, true));

                                    //Können Botschaften ungerufen in den Bus gelegt werden? (z.B. im STOP-Mode)
                                }
                            }
                        }
                        else
                        {
                            // The line is only traced. Because a line was read, timeout is already
                            // false, so no failure callback follows.
                            tmp += " Unbekannte Antwort!\n";
                        }
                    }
                    Thread.Sleep(15); //(begünstigt ein weiteres Eintreffen weiterer Bytes, bzw soll evtl. nach einem Timeout abwarten)
                }
            } while (cnt++ < 30);

            // Still true only if no line was read at all, or if ReadLine timed out; the callback
            // then gets an empty Error and GotAnswer false.
            if (timeout)
            {
                tmp += " Timeout!\n";
                ((cmdEventargs)e).Function(this, new COMEventArgs("", false));
            }
            if (DEBUG) { COMRead.Enqueue(tmp); }
        }

        public void ClearCOM()
        {
            try
            {
                // Discards whatever is buffered. A failure sets _invalid, which the Invalid getter
                // reports once.
                COMPort.ReadExisting();
            }
            catch (Exception ex)
            {
                lock (LockDEVandCOM)
                { _invalid = true; }
                Fehler.Enqueue(DateTime.Now + "ClearCOM: COMPort.ReadExisting() = " + ex.Message);
            }
        }
        //------------------------------------------------
        public void Dispose()
        {
            // SuppressFinalize is called although the class has no finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {

                    //falls noch Jobs in der Warteschlange für den COMJobThread stehen, -> löschen
                    Jobclass item;
                    // Draining first means the worker cannot pick up another job while it is being
                    // stopped.
                    while (JobQueue.TryDequeue(out item)){}

                    // JobThread muss danach sofort terminieren, maximal 0,5 Sekunden warten dann auf COM-Jobabarbeitung konzentrieren
                    byte cnt = 25;
                    // cnt is checked at 25 down to 0, so there are up to 26 pulses with 25 sleeps
                    // of 20 ms, and the loop then gives up even if the thread is still running.
                    while (JobRunning)
                    {
                        JobExit = true;
                        JobPulse();
                        if (cnt-- == 0) break;
                        Thread.Sleep(20);
                    }

                    // A search still running must not tick into disposed modules.
                    if (InitTimer != null)
                        InitTimer.Dispose();

                    if (Modules != null)
                        foreach (Moduleclass m in Modules) m.Dispose();

                    visuals.Dispose();

                    byte closetry = 0;
                    // The non-short-circuit & calls ClosePort on every check, giving up to 11
                    // close attempts with 10 sleeps. The port is then disposed either way.
                    while (!ClosePort() & closetry < 10)
                    {
                        closetry++;
                        System.Threading.Thread.Sleep(20);
                    }
                    COMPort.Dispose();

                }
                // Set even when disposing is false, so a later Dispose(true) does nothing.
                disposed = true;
            }
        }

        /// <summary>
        /// Funktion zur Konvertierung von uInt-Hexa-Ascii in uint-Dezimal (bei Fehler = 0)
        /// </summary>
        /// <param name="in_str">Hexa-String</param>
        /// <param name="intValue">Dezimal-Wert</param>
        /// <returns>Konvertierung ok = TRUE</returns>
        public static bool hexvalue2int(string in_str, out int intValue)
        {
            // NumberStyles.HexNumber accepts bare hex digits without a "0x" prefix. For a signed
            // type all 8 digits set the sign bit, so "FFFFFFFF" gives -1. On failure TryParse
            // leaves 0.
            if (!int.TryParse(in_str, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out intValue))
                return false;
            return true;
        }

        /// <summary>
        /// Funktion zur Konvertierung von ushort-Hexa-Ascii in ushort-Dezimal (bei Fehler = 0)
        /// </summary>
        /// <param name="in_str">Hexa-String</param>
        /// <param name="ushortValue">Dezimal-Wert</param>
        /// <returns>Konvertierung ok = TRUE</returns>
        public static bool hexvalue2int(string in_str, out ushort ushortValue)
        {
            // Four hex digits at most: "FFFF" gives 65535, and "10000" fails with 0.
            if (!ushort.TryParse(in_str, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out ushortValue))
                return false;
            return true;
        }

        /// <summary>
        /// Funktion zur Konvertierung von short-Hexa-Ascii in short-Dezimal (bei Fehler = 0)
        /// </summary>
        /// <param name="in_str">Hexa-String</param>
        /// <param name="shortValue">Dezimal-Wert</param>
        /// <returns>Konvertierung ok = TRUE</returns>
        public static bool hexvalue2int(string in_str, out short shortValue)
        {
            // "8000" gives -32768 because the hex digits fill the short's bits directly.
            if (!short.TryParse(in_str, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out shortValue))
                return false;
            return true;
        }

        /// <summary>
        /// Funktion zur Konvertierung von byte-Hexa-Ascii in byte-Dezimal (bei Fehler = 0)
        /// </summary>
        /// <param name="in_str">Hexa-String</param>
        /// <param name="byteValue">Dezimal-Wert</param>
        /// <returns>Konvertierung ok = TRUE</returns>
        public static bool hexvalue2int(string in_str, out byte byteValue)
        {
            // This is the overload InitTimer_Tick uses, so module addresses above FF fail to parse
            // there.
            if (!byte.TryParse(in_str, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out byteValue))
                return false;
            return true;
        }

        /// <summary>
        /// Diese Funktion wandelt eine durch Leerzeichen getrennte Folge von Hexadezimalwerten in einen String um; ungültige Werte werden übersprungen.
        /// </summary>
        /// <param name="in_str"></param>
        /// <returns>Der zurückgegebene String enthält die umgewandelten Zeichen</returns>
        public static string hexarray2str(string in_str)
        {
            string out_str = "";

            if (in_str != null)
            {

                // Split() with no arguments splits on whitespace; the empty pieces from repeated
                // spaces fail TryParse and are skipped.
                string[] inStrArray = in_str.Split();

                for (int i = 0; i < inStrArray.Count(); i++)
                {
                    byte _byte;
                    // Each byte becomes the char with the same code, so "41 42" gives "AB" and
                    // values above 7F map straight to those Unicode code points.
                    if (byte.TryParse(inStrArray.ElementAt(i), System.Globalization.NumberStyles.HexNumber, null, out _byte))
                        out_str += Convert.ToChar(_byte);
                }
            }
            return out_str;
        }

        /// <summary>
        /// Set by the constructors to the name passed in and used as the prefix of every log and
        /// trace line.
        /// </summary>
        public string PortName { get; set; }

        //THREAD_LOCK_NOTICE: LockParams; Gibt die Anzahl der Initialisierten Module
        public int ModuleCount
        {
            // Counts modules accepted by the search, read under LockParams.
            get
            {
                int value;
                lock (LockParams) 
                { value = _modulecount; }
                return value;
            }
        }
        //THREAD_LOCK_NOTICE: LockDEVandCOM; Gibt an ob die Module noch initialisiert werden
        public bool Initializing
        {
            get
            {
                bool value;
                lock (LockDEVandCOM)
                {  value = _initializing;  }
                return value;
            }
        }
        //THREAD_LOCK_NOTICE: LockDEVandCOM; Gibt an ob Module am Bus vorhanden sind und alle akzeptiert wurden
        public bool DevInitOk
        {
            // True once at least one module has been accepted. A later timeout or failure sets it
            // back to false.
            get
            {
                bool value;
                lock (LockDEVandCOM)
                {  value = DEVisOK;  }
                return value;
            }
        }
        /// <summary>
        /// True after a failed open or close, a search that ended empty, or a search timeout.
        /// </summary>
        public bool COMInitFailed
        {
            get
            {
                bool value;
                lock (LockDEVandCOM)
                { value = COMhasFailed; }
                return value;
            }
        }

        //THREAD_LOCK_NOTICE: LockDEVandCOM; Timeout-Kennzeichnung
        public bool Timeout
        {
            // Read-and-clear: a second read returns false until the value is set again.
            get {
                bool ret; 
                lock (LockDEVandCOM)
                { ret = _timeout; 
                    _timeout = false;}
                return ret; }
            private set { lock (LockDEVandCOM) { _timeout = value; } }
        }
        //THREAD_LOCK_NOTICE: LockDEVandCOM; Invalidkennzeichnung
        public bool Invalid
        {
            // Read-and-clear like Timeout; ClearCOM is what sets it to true.
            get {
                bool ret; 
                lock (LockDEVandCOM)
                { ret = _invalid; 
                _invalid = false;}
                return ret;}
            private set { lock(LockDEVandCOM) { _invalid = value; } }
        }
        //THREAD_LOCK_NOTICE: LockDEVandCOM; Kennzeichnung laufender JobThread
        public bool JobRunning
        {
            // Turns false only when JobThread leaves its loop, which Dispose polls for.
            get
            {
                bool ret;
                lock (LockDEVandCOM)
                { ret = _jobrunning; }
                return ret;
            }
        }

        /// <summary>
        /// Setting this alone does not wake a waiting JobThread; a JobPulse call is needed as well.
        /// </summary>
        public bool JobExit
        {
            get
            {
                bool ret;
                lock (LockDEVandCOM)
                { ret = _jobexit; }
                return ret;
            }
            set
            {
                lock (LockDEVandCOM)
                { _jobexit = value; }
            }
        }

        /// <summary>
        /// Guarded by LockDEBUG and read on every AskCOM and ReadCOM call to decide whether to
        /// trace into COMRead.
        /// </summary>
        public bool DEBUG
        {
            get
            {
                bool ret;
                lock (LockDEBUG)
                { ret = _debug; }
                return ret;
            }
            set
            {
                lock (LockDEBUG)
                { _debug = value; }
            }
        }

    }

    //________________________________________________

    public class COMEventArgs : EventArgs
    {
        /// <summary>
        /// Properties that a constructor does not set stay null or false. ReadCOM uses the
        /// two-argument form for marker lines and timeouts, the three-argument form for command
        /// callbacks, and the four-argument form with this instance as Sender for registered
        /// handlers.
        /// </summary>
        public COMEventArgs(bool gotans) { GotAnswer = gotans; }
        public COMEventArgs(string err, bool gotans) { Error = err; GotAnswer = gotans; }
        public COMEventArgs(string ans, string err, bool gotans) { Answer = ans; Error = err; GotAnswer = gotans; }
        public COMEventArgs(object sender, string ans, string err, bool gotans) { Sender = sender; Answer = ans; Error = err; GotAnswer = gotans; }

        public object Sender { get; private set; }
        public string Error { get; private set; }
        public string Answer { get; private set; }
        public bool GotAnswer { get; private set; }
    }

}

/*
 * Models one measuring channel of a module. It keeps the channel's temperature series, the
 * configuration values last read from the device, the values waiting to be written, and the
 * channel's control in the module's panel. The Read/Write handlers that take (sender, e) each
 * serve two sides: called by anything other than a COMclass, they queue a command through AskCOM
 * with themselves as callback; called back by COMclass with a COMEventArgs, they check the error
 * markers, parse the answer and store the result. LockParams guards the configuration fields and
 * LockMess guards the series. The constructor registers answer handlers, Dispose removes them, and
 * errors are queued as text in COMclass.Fehler instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using syteNix;
using zaltaVia;
using System.Windows.Forms;

namespace AlreTia.Devices
{
    /// <summary>
    /// Messkanalklasse
    /// </summary>
    public class Channelclass:IDisposable
    {
        #region Event

        /// <summary>
        /// Setzt neuen Namen und stöst das Ereignis NameChanged an.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected virtual void _NameChanged(object Sender, EventArgs e) { if (NameChanged != null) { NameChanged(Sender, new ChannelEventArgs(true)); } }

        /// <summary>
        /// Erstellt das Event NameChanged
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        public void OnNameChanged(object Sender, EventArgs e) { this._NameChanged(Sender, e); }
        /// <summary>
        /// Wird ausgelöst, wenn ein neuer Name gesetzt wird.
        /// </summary>
        public event EventHandler<System.EventArgs> NameChanged;
        #endregion

        #region visuals

        /// <summary>
        /// Auftrag für Updates für sichtbare Temperatur
        /// </summary>
        Jobclass ShowTemperature;

        /// <summary>
        /// Visuelle Darstellung des Kanals
        /// </summary>
        public UCChannelclass visuals;

        #endregion visuals

        #region datamember

        /// <summary>
        /// COM-Adresse
        /// </summary>
        private string _address;

        /// <summary>
        /// Schutz für Zugriffe auf die Parameter.
        /// </summary>
        private Object LockParams;

        /// <summary>
        /// Referenz zum Modul
        /// </summary>
        private Moduleclass _inmodule;

        /// <summary>
        /// Kanalnummer
        /// </summary>
        private byte _chnr;

        /// <summary>
        /// Kennung, ob geloggt werden soll.
        /// </summary>
        private bool _dolog;

        /// <summary>
        /// Einlesewerte für Wertebereich des 0-20mA-Ausgangs
        /// </summary>
        private maxmin_class<double> _analog;

        /// <summary>
        /// Setzwerte für Wertebereich des 0-20mA-Ausgangs
        /// </summary>
        private maxmin_class<double> _setanalog;

        /// <summary>
        /// Einlesewerte für Wertebereich des Relaisausgangs
        /// </summary>
        private maxmin_class<double> _relais;

        /// <summary>
        /// Setzwerte für Wertebereich des Relaisausgangs
        /// </summary>
        private maxmin_class<double> _setrelais;

        /// <summary>
        /// Einlesewert für Temperaturerhöhung.
        /// </summary>
        private float _toffset;

        /// <summary>
        /// Temperaturerhöhung, die gesetzt werden soll
        /// </summary>
        private float _toffset_changeto;

        /// <summary>
        /// Einlesewert, des Temperaturmittelwerts.
        /// </summary>
        private Int16 _average;

        /// <summary>
        /// Temperaturmittelwert, der gesetzt werden soll.
        /// </summary>
        private Int16 _average_changeto;

        /// <summary>
        /// Einlesewert der aktuellen Kalibriernummer.
        /// </summary>
        private Int16 _calinr = -1;

        /// <summary>
        /// Einzulesender Wert der Kalibrierung
        /// </summary>
        private Int16 _calinr_changeto;
            
        /// <summary>
        /// Kennung, ob der Messkanal direkt ausgelesen werden soll.
        /// </summary>
        private bool _active;

        /// <summary>
        /// Messkanalitegrationszeit in ms
        /// </summary>
        private int _integtime;

        /// <summary>
        /// Plotreihe für Spektrumsdarstellung.
        /// </summary>
        private Series _spectrum;

        /// <summary>
        /// Plotreihe für Kalibrierungsdarstellung
        /// </summary>
        private Series _calipoints;

        /// <summary>
        /// für 'ReadSpectrum'
        /// </summary>
        string _bytesperstring;

        /// <summary>
        /// Kennung, ob sichtbare Updates gemacht werden sollen oder nicht.
        /// </summary>
        private bool _visualupdates;

        /// <summary>
        /// Locker für Zugriffe auf _messwerte
        /// </summary>
        private Object LockMess;

        /// <summary>
        /// Plotreihe für Temperaturdarstellung.
        /// </summary>
        private Seriesclass _messwerte;

        /// <summary>
        /// Kennung, ob neue Temperatur oder dieselbe wie beim letzten Einlesen, nur bei Alter.
        /// </summary>
        private bool _newtemp;

        /// <summary>
        /// Anzahl der neuen Werte seit dem letzten Löschen der Punkte.
        /// </summary>
        private int _newvalues;

        #endregion datamember

        #region consructors

        /// <summary>
        /// Konstruktor der Messkanalklasse.
        /// </summary>
        /// <param name="index">Kanalnummer</param>
        /// <param name="inmodule">Referenz zum Modul</param>
        public Channelclass(byte index, Moduleclass inmodule)
        {
            //set params
            _chnr = index;
            // The module reference is stored first, because the address, series name, COM
            // delegate, layout and command registration below all read from it. The address is
            // captured once here, and every later command and registration uses this copy.
            _inmodule = inmodule;
            _address = _inmodule.Address;
            // LockParams guards the configuration fields: channel number, ranges, offsets,
            // averaging, calibration, activity and logging flag. It must exist before
            // RegisterCommands runs at the end of the constructor, because that method enters it.
            LockParams = new Object();

            //initializing
            _spectrum = new Series(_inmodule.Name + "Ch" + _chnr);
            // LockMess guards the temperature series _messwerte. It is created before the
            // AddTemperature call below, which enters a Monitor on it.
            LockMess = new Object();
            // All four output ranges start with both bounds at zero. A Read...OutputRange answer
            // or a SetAnalog/SetRelais call replaces them later.
            _relais = new maxmin_class<double>(0, 0);
            _setrelais = new maxmin_class<double>(0, 0);
            _analog = new maxmin_class<double>(0, 0);
            _setanalog = new maxmin_class<double>(0, 0);
            // The measurement series is linked to this channel. Its X values are date-times and
            // its Y values are bound to the member named Temperatur.
            _messwerte = new Seriesclass(this);
            _messwerte.XValueType = ChartValueType.DateTime;
            _messwerte.YValueMembers = "Temperatur";

            //add first temperature
            AddTemperature(_inmodule.COM.DTP.UtcNow.ToLocalTime(), 999.9);
            // The 999.9 placeholder point is added just above, before this subscription, so it is
            // not announced to the display. ReadTemperature uses the same 999.9 value to mark
            // failed readings. This subscription matches _visualupdates being set to true further
            // down.
            _messwerte.OnPointAdded += new EventHandler<EventArgs>(ShowTempJob);
            // Every request branch of the Read/Write handlers goes through this delegate, which
            // hands a cmdEventargs (address, command text, callback) to the module's COM object.
            AskCOM = new AskCOMDelegate(_inmodule.COM.AskCOM);

            //define visual grafx
            visuals = new UCChannelclass(this, inmodule);
            int i;
            // Places the channel control in the module's Channels panel relative to the controls
            // already there. i is the count of those controls, so the last one sits at index i-1.
            if ((i = _inmodule.visuals.Channels.Controls.Count) > 0) //wenn schon Kanäle in der Liste in Module sind
            {
                // Channels numbered below 5 continue the row to the right of the last control;
                // higher ones go under the control four places back. Example: with channels 1 to 4
                // already placed, channel 5 sees i = 4 and sits under Controls[0], and channel 6
                // sees i = 5 and sits under Controls[1]. For ChNr of 5 or more, at least four
                // controls must already exist so that i - 4 is a valid index.
                if (ChNr < 5)//Die ersten 4
                { visuals.Location = new System.Drawing.Point(_inmodule.visuals.Channels.Controls[i - 1].Right,_inmodule.visuals.Channels.Controls[i - 1].Top); }

                else //Die letzen 4
                { visuals.Location = new System.Drawing.Point(_inmodule.visuals.Channels.Controls[i - 4].Left,_inmodule.visuals.Channels.Controls[i - 4].Bottom); }
            
            }

            else //Bingo der erste Channel
            {visuals.Location = new System.Drawing.Point(0,0);}
            
            // The control is added only after its location is set. _visualupdates is set true to
            // match the OnPointAdded subscription made earlier.
            _inmodule.visuals.Channels.Controls.Add(visuals); //Jetzt visuelles hinzufügen.
            _visualupdates = true;

            //Vorbereitung sichtbare Temperatur
            ShowTemperature = new Jobclass(this, new JobEventArgs(false));
            // ShowTempJob enqueues this job into COMclass.Updated whenever a point is added. The
            // job's visJob event is wired here to visuals.ShowTemperature.
            ShowTemperature.visJob += new EventHandler<EventArgs>(visuals.ShowTemperature);    //Auftrag hinzufügen

            //Wenn der Name geändert wird Job dafür starten
            NameChanged += new EventHandler<EventArgs>(MainFrm.ChangeChannelName);

            ///REGISTER
            RegisterCommands();

        }

        /// <summary>
        /// Befehle registrieren, wird NICHT spontan supported!
        /// </summary>
        /// <returns></returns>
        bool RegisterCommands()
        {
            // Registers callbacks with the module's COM object for answers keyed by this channel's
            // address and a '#NN' prefix. The channel number is formatted as hex with at least one
            // digit, so channel 3 gives '#01 3' and channel 10 gives '#01 A'. The first failed
            // registration is logged and the remaining ones are not attempted. The constructor
            // discards the returned bool.
            bool isLocked = false; byte tmp;
            try
            {
                // Monitor.Enter with the ref flag sets isLocked only once the lock is actually
                // taken, so the finally block releases it only in that case. The properties below
                // use the same pattern.
                System.Threading.Monitor.Enter(LockParams, ref isLocked);
                tmp = _chnr;
            }
            finally
            { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }



            if(!_inmodule.COM.AddDeviceAnswer(_address, "#01 " + tmp.ToString("X1"), ReadTemperature))
            {
                // Failures are queued as time-stamped text in COMclass.Fehler, which is reached
                // through the type name. Nothing is thrown.
                COMclass.Fehler.Enqueue(DateTime.Now + "  RegisterCommands(): Registrierung von ReadAveragedTemperatures() fehlgeschlagen");
                return false;
            }
            // The averaging and output-range answers are registered only when NewImplementation
            // for that name is greater than or equal to FirmwareF. The temperature and calibration
            // keys are registered without such a check.
            if (_inmodule.NewImplementation("ReadTemperatureAveraging")>=_inmodule.FirmwareF)
            {
                if (!_inmodule.COM.AddDeviceAnswer(_address, "#53 " + tmp.ToString("X1"), ReadTemperatureAveraging))
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " RegisterCommands(): Registrierung von ReadTemperatureAveraging() fehlgeschlagen");
                    return false;
                }
            }
            // The calibration key carries no channel number, so every channel on the same address
            // asks to register the same key '#76'.
            if (!_inmodule.COM.AddDeviceAnswer(_address, "#76", ReadActiveCalibration))
            {
                COMclass.Fehler.Enqueue(DateTime.Now + " RegisterCommands(): Registrierung von ReadActiveCalibration() fehlgeschlagen");
                return false;
            }
            if (_inmodule.NewImplementation("ReadAnalogOutputRange") >= _inmodule.FirmwareF)
            {
                if (!_inmodule.COM.AddDeviceAnswer(_address, "#81 " + tmp.ToString("X1"), ReadAnalogOutputRange))
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " RegisterCommands(): Registrierung von ReadAnalogOutputRange() fehlgeschlagen");
                    return false;
                }
            }
            if (_inmodule.NewImplementation("ReadRelaisOutputRange") >= _inmodule.FirmwareF)
            {
                if (!_inmodule.COM.AddDeviceAnswer(_address, "#82 " + tmp.ToString("X1"), ReadRelaisOutputRange))
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " RegisterCommands(): Registrierung von ReadRelaisOutputRange() fehlgeschlagen");
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Deregistrierung der registrierten Befehle.
        /// </summary>
        void DeRegisterCommands()
        {
            // Removes the five keys RegisterCommands may have added, including those it skipped by
            // the firmware check. Unlike registration, each failure is only logged and the next
            // removal is still attempted, so one failed key does not keep the others registered.
            bool isLocked = false; byte tmp;
            try
            {
                System.Threading.Monitor.Enter(LockParams, ref isLocked);
                tmp = _chnr;
            }
            finally
            { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }



            if (!_inmodule.COM.DelDeviceAnswer(_address, "#01 " + tmp.ToString("X1")))
            {                COMclass.Fehler.Enqueue(DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadAveragedTemperatures() fehlgeschlagen");            }

            if (!_inmodule.COM.DelDeviceAnswer(_address, "#53 " + tmp.ToString("X1")))
            {            COMclass.Fehler.Enqueue(DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadTemperatureAveraging() fehlgeschlagen");            }

            if (!_inmodule.COM.DelDeviceAnswer(_address, "#76"))
            {                COMclass.Fehler.Enqueue(DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadActiveCalibration() fehlgeschlagen");            }

            if (!_inmodule.COM.DelDeviceAnswer(_address, "#81 " + tmp.ToString("X1")))
            {                COMclass.Fehler.Enqueue(DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadAnalogOutputRange() fehlgeschlagen");            }
           
            if (!_inmodule.COM.DelDeviceAnswer(_address, "#82 " + tmp.ToString("X1")))
            {                COMclass.Fehler.Enqueue(DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadRelaisOutputRange() fehlgeschlagen");            }
        }
        #endregion consructors

        #region client


        #region private

        #region interface IDisposable Members

        /// <summary>
        /// Für das Dispose-Pattern
        /// </summary>
        bool disposed;

        /// <summary>
        /// IDisposable-Pattern public Member
        /// </summary>
        public void Dispose()
        {
         // Dispose(true) does the actual cleanup, and SuppressFinalize tells the runtime that this
         // object needs no finalization.
         Dispose(true);
         GC.SuppressFinalize(this);
        }

        #endregion


        #region IDisposable-Pattern
        /// <summary>
        /// IDisposable-Pattern
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here, so commands are not deregistered twice and the
            // series and control are not disposed twice.
            if (disposed)
            { return; }


            // Answer registrations are removed and the series and control released only when
            // disposing is true. With false, only the flag is set.
            if (disposing)
            {
                // The port must no longer hand answers to this channel.
                DeRegisterCommands();

                // _spectrum is created in the constructor but _calipoints is not, so both are
                // checked for null before disposing.
                if (_spectrum != null)
                {_spectrum.Dispose();}
              
                if (_calipoints != null)
                {_calipoints.Dispose();}

                visuals.Dispose();
            }
            


            // The flag is set after the cleanup, so an exception during cleanup leaves it false
            // and a later Dispose runs the cleanup again.
            disposed = true;
            //Hier kein Framwork-Dispose aufrufen!
        }
        #endregion



        #endregion private

        #region public methods

        /// <summary>
        /// löscht die Messreihe
        /// </summary>
        public void ClearMessreihe()
        {
            // Empties the temperature series under LockMess. Until a new point is added, the
            // Temperature property has no last point to return.
            bool isLocked = false;
            try
            {
                System.Threading.Monitor.Enter(LockMess, ref isLocked);
                _messwerte.Points.Clear();
            }
            finally
            {
                if (isLocked) { System.Threading.Monitor.Exit(LockMess); }
            }
        }

        /// <summary>
        /// Kennung, ob in ShowTemperatur gezeichnet werden darf.
        /// </summary>
        public bool visualUpdates
        {
            get { return _visualupdates; }
            set 
            { 
                    // Each true assignment adds one OnPointAdded subscription and each false
                    // assignment removes one. The constructor has already subscribed once with the
                    // flag set to true.
                    _visualupdates = value;
                    if (_visualupdates)
                    {_messwerte.OnPointAdded += new EventHandler<EventArgs>(ShowTempJob);}
                    else
                    {_messwerte.OnPointAdded -= new EventHandler<EventArgs>(ShowTempJob);}
            }
        }





        #endregion

        #region job-asks
        /// <summary>
        /// Auftrag von ausprobiert2-Form die Temperatur des Kanals auszulesen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ShowTempJob(object sender, EventArgs e)
        {COMclass.Updated.Enqueue(ShowTemperature);}

        #endregion job-asks

        #region interface-work and programing


        #region interface-read-edit


        #region read

        /// <summary>
        /// Fragt die Temperatur ab, diese steht dann in 
        /// der Temperaturliste als letzter Wert, sie kann mit dem Property Temperature ausgelesen werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ReadTemperature(object sender, System.EventArgs e)
        {
            // Called by COMclass (exactly that type, not a subclass), it parses the answer. Called
            // by anyone else, including a null sender, it queues '?01' plus the channel number in
            // decimal, with itself as callback. The key registered in RegisterCommands uses hex,
            // so for channel 10 the query is '?01 10' while the key is '#01 A'.
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                // When COMclass is the sender, e must be a COMEventArgs; otherwise args is null
                // and reading GotAnswer throws.
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        // An '*FF' marker in the error field means the device rejected the
                        // command. Unlike every other failure path here, no point is added.
                        COMclass.Fehler.Enqueue(_inmodule.PortName + "." + _address + ".ReadTemperature(): Fehler im Befehl!");
                        return;
                    }
                    else
                    {
                        // Split() without arguments splits on whitespace. A valid answer has
                        // exactly two tokens: a status token and the temperature in tenths of a
                        // degree. Any other count appends the 999.9 marker with _newtemp set
                        // false.
                        string[] strtemp = args.Answer.Split();
                        if (strtemp.Count() != 2)
                        {
                            //add temerature only
                            lock (LockMess)
                            {
                                // Time stamps come from the module's COM.DTP clock, converted from
                                // UTC to local time and stored as an OLE date to match the
                                // DateTime X axis.
                                _messwerte.AddXY(_inmodule.COM.DTP.UtcNow.ToLocalTime().ToOADate(), Convert.ToDouble(999.9));
                                _newtemp = false;
                            }

                            COMclass.Fehler.Enqueue(DateTime.Now + " String.Split in " + _inmodule.PortName + "." + _address + ".ReadTemperature() schlug fehl!");
                            return;
                        }

                        float tempval; //Y-Antwortwert

                        // Example: answer '1 235' stores 23.5 with _newtemp true; '0 235' stores
                        // 23.5 with _newtemp false. The status test is Contains('1'), so any
                        // status token containing a 1, such as '10', counts as new.
                        if (float.TryParse(strtemp[1], out tempval))
                        {
                            //add temerature only
                            lock (LockMess)
                            {
                                _messwerte.AddXY(_inmodule.COM.DTP.UtcNow.ToLocalTime().ToOADate(), Convert.ToDouble(tempval / 10.0f));
                                if (strtemp[0].Contains('1'))
                                { _newtemp = true; }
                                else
                                { _newtemp = false; }
                            }
                            return;
                        }
                        else
                        {
                            //add temerature only
                            lock (LockMess)
                            {
                                // An unparsable value appends the 999.9 marker but sets _newtemp
                                // to true, as the no-answer path below also does.
                                _messwerte.AddXY(_inmodule.COM.DTP.UtcNow.ToLocalTime().ToOADate(), Convert.ToDouble(999.9));
                                _newtemp = true;
                            }

                            COMclass.Fehler.Enqueue(DateTime.Now + " Single.TryParse von strtemp[1] in " + _inmodule.PortName + "." + _address + ".ReadTemperature() schlug fehl!");
                            return;
                        }
                    }
                }
                else
                {
                    //add temerature only
                    lock (LockMess)
                    {
                        // With no answer, the 999.9 marker is still appended so the series keeps a
                        // point for this query, and then the miss is logged.
                        _messwerte.AddXY(_inmodule.COM.DTP.UtcNow.ToLocalTime().ToOADate(), Convert.ToDouble(999.9));
                        _newtemp = true;
                    }
                    COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".ReadTemperature()!");
                    return;
                }
            }
            else//Job erstellen
            { AskCOM(this, new cmdEventargs(_address, "?01 " + _chnr.ToString(), ReadTemperature)); }
        }
            
        /// <summary>
        /// Only logs that the operation is not implemented; nothing is sent to the device.
        /// </summary>
        public void WriteErrorCounter()
        {
	        COMclass.Fehler.Enqueue(DateTime.Now + " WriteError wird nicht implementiert!");
	        return;
        }

        /// <summary>
        /// The request side sends '?53', adding the channel as a hex digit when FirmwareF is not
        /// below NewImplementation for the given name. The answer side takes the last
        /// whitespace-separated token as a decimal Int16 and stores it in _average. Example: answer
        /// '2 16' stores 16.
        /// </summary>
        public void ReadTemperatureAveraging(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(_inmodule.PortName + "." + _address + ".ReadTemperatureAveraging(): Fehler im Befehl!");
                        return;
                    }
                    string[] strtemp = args.Answer.Split();
                    if(strtemp.Count()<1)
                    {
                        lock (LockParams)
                        { _average = 0; }

                        COMclass.Fehler.Enqueue(DateTime.Now + " String.Split in " + _inmodule.PortName + "." + _address + ".ReadTemperatureAveraging() schlug fehl!");
                        return;
                    }
                    // This local ChNr hides the ChNr property within this block. The request
                    // branch below uses the property, which is the channel number.
                    string ChNr = strtemp.Last();

                    // Convert.ToInt16 throws FormatException on text such as 'x' or an empty
                    // token, and OverflowException outside -32768..32767. Both cases reset
                    // _average to 0 and log the error.
                    Int16 tmp;
                    try
                    { tmp = Convert.ToInt16(ChNr); }
                    catch (FormatException)
                    { lock (LockParams) { _average = 0; }
                      COMclass.Fehler.Enqueue(DateTime.Now + " Convert zu _averaging in " + _inmodule.PortName + "." + _address + "Ch" + _chnr + ".ReadTemperatureAveraging(): FormatException!"); return;
                    }
                    catch (OverflowException)
                    { lock (LockParams) { _average = 0; } COMclass.Fehler.Enqueue(DateTime.Now + " Convert zu _averaging in " + _inmodule.PortName + "." + _address + "Ch" + _chnr + ".ReadTemperatureAveraging(): OverflowException!"); return; }
                    lock (LockParams)
                    { _average = tmp; }
                    
                }
                else
                { COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".ReadTemperatureAveraging()!"); }
                return;
            }
            else//Job
            {
                    // Older firmware gets the command without a channel number. Example: channel 2
                    // on newer firmware sends '?53 2'.
                    if(_inmodule.FirmwareF< _inmodule.NewImplementation("ReadTemperaturAveraging"))
                    { AskCOM(this, new cmdEventargs(_address, "?53", ReadTemperatureAveraging));}
                    else
                    { AskCOM(this, new cmdEventargs(_address, "?53 " + ChNr.ToString("X1"), ReadTemperatureAveraging));}
            }

        }

        /// <summary>
        /// The answer side only checks the reply: '*FF' means rejected, '*00' means accepted, and
        /// anything else is logged. _average is not updated on success, so ReadedAverage shows the
        /// new value only after another ReadTemperatureAveraging.
        /// </summary>
        public void WriteTemperatureAveraging(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteTemperatureAveraging(): Fehler im Befehl!");
                        return;
                    }
                    if (args.Error.Contains("*00"))
                    { return; }
                    else
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteTemperatureAveraging(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".WriteTemperatureAveraging()!");
                    return;
                }
            }
            else//Job erstellen
            {
                string cmd;
                // The value comes from SetAverage; newer firmware puts the channel first, both in
                // decimal. Example: channel 3 with SetAverage 8 gives ':53 3 8' on newer firmware
                // and ':53 8' on older.
                if(_inmodule.FirmwareF< _inmodule.NewImplementation("WriteTemperaturAveraging"))
                { cmd = ":53 " + _average_changeto.ToString();
                }
                else
                { cmd = ":53 " + _chnr.ToString() + " " + _average_changeto.ToString();
                }
                AskCOM(this, new cmdEventargs(_address, cmd, WriteTemperatureAveraging));

            }

        }



        /// <summary>
        /// Sends '?76' without a channel number for every firmware. The last answer token is parsed
        /// as a decimal Int16 into _calinr, which starts at -1 until an answer arrives and becomes
        /// 0 after a failed conversion.
        /// </summary>
        public void ReadActiveCalibration(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(_inmodule.PortName + "." + _address + ".ReadActiveCalibration(): Fehler im Befehl!");
                        return;
                    }
                    string[] strtemp = args.Answer.Split();
                    if (strtemp.Count() < 1)
                    {
                        lock (LockParams)
                        { _calinr = 0; }

                        COMclass.Fehler.Enqueue(DateTime.Now + " String.Split in " + _inmodule.PortName + "." + _address + ".ReadActiveCalibration() schlug fehl!");
                        return;
                    }
                    // This local ChNr again hides the property; it holds the calibration number
                    // text, not a channel.
                    string ChNr = strtemp.Last();

                    Int16 tmp;
                    try
                    { tmp = Convert.ToInt16(ChNr); }
                    catch (FormatException)
                    { lock (LockParams) { _calinr = 0; }
                      COMclass.Fehler.Enqueue(DateTime.Now + " Convert zu _calinr in " + _inmodule.PortName + "." + _address + "Ch" + _chnr + ".ReadActiveCalibration(): FormatException!"); return;
                    }
                    catch (OverflowException)
                    { lock (LockParams) { _calinr = 0; } COMclass.Fehler.Enqueue(DateTime.Now + " Convert zu _calinr in " + _inmodule.PortName + "." + _address + "Ch" + _chnr + ".ReadActiveCalibration(): OverflowException!"); return; }
                    lock (LockParams)
                    { _calinr = tmp; }

                }
                else
                { COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".ReadActiveCalibration()!"); }
                return;
            }
            else//Job
            { AskCOM(this, new cmdEventargs(_address, "?76", ReadActiveCalibration)); }
        }
        /// <summary>
        /// Same reply check as the other write handlers. _calinr is left unchanged on success, so
        /// ReadedCaliNr updates only after another ReadActiveCalibration.
        /// </summary>
        public void WriteActiveCalibration(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteActiveCalibration(): Fehler im Befehl!");
                        return;
                    }
                    if (args.Error.Contains("*00"))
                    { return; }
                    else
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteActiveCalibration(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".WriteActiveCalibration()!");
                    return;
                }
            }
            else//Job erstellen
            {
                string cmd;
                // The value comes from SetCaliNr in decimal; newer firmware puts the channel
                // first. Example: channel 2 with SetCaliNr 5 gives ':76 2 5' on newer firmware and
                // ':76 5' on older.
                if(_inmodule.FirmwareF< _inmodule.NewImplementation("WriteActiveCalibration"))
                { cmd = ":76 " + _calinr_changeto.ToString();
                }
                else
                { cmd = ":76 " + _chnr.ToString() + " " + _calinr_changeto.ToString();
                }
                AskCOM(this, new cmdEventargs(_address, cmd, WriteActiveCalibration));
            }
        }

        /// <summary>
        /// Queries '?75' with the channel in decimal. There is no '#75' registration, so answers
        /// reach this method only as the callback of its own query. COMclass.hexvalue2int turns the
        /// answer into tenths of a degree; for instance, a converted value of 15 becomes an offset
        /// of 1.5.
        /// </summary>
        public void ReadTemperatureOffset(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".ReadTemperatureOffset(): Fehler im Befehl!");
                       return;
                    }
                    // Unlike the other read handlers, the value is taken only when the error field
                    // also contains '*00'. A failed conversion is logged and keeps the previous
                    // _toffset, and any other reply is logged as unexpected.
                    if (args.Error.Contains ("*00"))
                    {
                        Int16 tempdoubled;
                        lock (LockParams)
                        {
                            if (COMclass.hexvalue2int(args.Answer, out tempdoubled))
                            { _toffset = tempdoubled / 10.0f; }
                            else
                            { COMclass.Fehler.Enqueue(DateTime.Now + " hexvalue2int() in " + _inmodule.PortName + "." + _address + ".ReadTemperatureOffset() schlug fehl!"); }
                        }
                        return;
                    }
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".ReadTemperatureOffset(): Unerwartete Antwort!");
                        return;
                    
                }
                else
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".ReadTemperatureOffset()!");
                    return;
                }
            }
            else
            { AskCOM(this, new cmdEventargs(_address, "?75 "+ _chnr.ToString(), (ReadTemperatureOffset))); }

        }
        /// <summary>
        /// Reply handling is the same as for the other writes. _toffset is not updated, so a new
        /// ReadTemperatureOffset is needed to see the result.
        /// </summary>
        public void WriteTemperatureOffset(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteTemperatureOffset(): Fehler im Befehl!");
                        return;
                    }
                    if (args.Error.Contains("*00"))
                    { return; }
                    else
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteTemperatureOffset(): Antwortstringfehler ....!");
                        return;
                    }
                }
                else
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".WriteTemperatureOffset()!");
                    return;
                }
            }
            else
            {
                // Both values are copied under one lock so the difference is computed from a
                // consistent pair.
                float onthisChannel, tooffset;
	            Int16 oldtempdoubled;
                lock (LockParams)
                { onthisChannel = _toffset; tooffset = _toffset_changeto; }

	            // The device receives the change relative to the last read offset in tenths of a
	            // degree, not the target itself. Example: read 1.5 and target 2.0 give 10 * 0.5 =
	            // 5, sent as '0005'; target 1.0 gives -5, which X4 formats as the 16-bit two's
	            // complement 'FFFB'. Because the base is _toffset, ReadTemperatureOffset should
	            // complete first; with the initial 0, the whole target is sent. Convert.ToInt16
	            // rounds to the nearest integer and throws OverflowException outside the Int16
	            // range.
	            oldtempdoubled=Convert.ToInt16(10.0f*(tooffset - onthisChannel));

                // Here the channel is formatted as hex while the query uses decimal; the two forms
                // differ only from channel 10 upward.
                AskCOM(this, new cmdEventargs(_address, ":75 " + _chnr.ToString("X1") + " " + oldtempdoubled.ToString("X4") , WriteTemperatureOffset));                
            }
        }

        /// <summary>
        /// The answer side accepts two or three tokens. With three, the first must be this channel
        /// in decimal, followed by min and max; with two, they are just min and max. Any other
        /// count, or a channel mismatch, sets the range to 0..0 and logs the problem.
        /// </summary>
        public void ReadAnalogOutputRange(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".ReadAnalogOutputRange(): Fehler im Befehl!");
                        return;
                    }
                    else
                    {
                        string[] strtemp; strtemp = args.Answer.Split(); Int16 returnmax, returnmin; int pos = strtemp.Count();
                        switch (pos)
                        {
                            case 3: bool sameChannel = false;
                                    try
                                    { sameChannel = Convert.ToByte(strtemp[0]) == _chnr; }
                                    catch (FormatException) { }
                                    catch (OverflowException) { }
                                    if (sameChannel)
                                    { goto case 2; }
                                    else
                                    { lock (LockParams) { _analog.Max = 0; _analog.Min = 0; } COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + "." + _chnr + ".ReadAnalogOutputRange(): Fehlerhafte Kanalnummer!"); return; }
                            // pos starts at the token count and is decremented before each index,
                            // so max is the last token and min the one before it. Example: '2 0000
                            // 03E8' on channel 2 has pos 3, so max comes from strtemp[2] and min
                            // from strtemp[1]. A failed hexvalue2int conversion is logged, but its
                            // out value is still stored.
                            case 2: if (!COMclass.hexvalue2int (strtemp[--pos], out returnmax))
                                    { COMclass.Fehler.Enqueue(DateTime.Now + " hexvalue2int(_rls.max) in " + _inmodule.PortName + "." + _address + ".ReadAnalogOutputRange() schlug fehl!"); }
                                    if (!COMclass.hexvalue2int (strtemp[--pos], out returnmin))
                                    { COMclass.Fehler.Enqueue(DateTime.Now + " hexvalue2int(_rls.min) in " + _inmodule.PortName + "." + _address + ".ReadAnalogOutputRange() schlug fehl!"); }
                                    lock (LockParams) { _analog.Max = returnmax; _analog.Min = returnmin; }
                                    break;
                            default: lock (LockParams) { _analog.Max = 0; _analog.Min = 0;} COMclass.Fehler.Enqueue(_inmodule.PortName + "." + _address + ".ReadAnalogOutputRange(): Unbekannte Wert(Menge)!"); break;
                        }
                    }                    
                }
                else
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".ReadAnalogOutputRange()!");
                    return;
                }
            }
            else//Job erstellen
            {
                // Only newer firmware takes a channel number in the query; D1 writes it in decimal
                // with at least one digit.
                if(_inmodule.FirmwareF<_inmodule.NewImplementation("ReadAnalogOutputRange"))
                {//Kanalnr. in Befehl gibt nur bei neuester Firmware.
                    AskCOM(this, new cmdEventargs(_address, "?81", ReadAnalogOutputRange));
                }
                else
                {
                    AskCOM(this, new cmdEventargs(_address, "?81 " + _chnr.ToString("D1"), ReadAnalogOutputRange));

                }
            }
	        

        }
        /// <summary>
        /// When FirmwareF is below NewImplementation for this name, the request carries no channel
        /// number and replies are passed on to the module's WriteAnalogOutputRange. Otherwise the
        /// usual '*FF' / '*00' check runs here.
        /// </summary>
        public void WriteAnalogOutputRange(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                if (_inmodule.FirmwareF<_inmodule.NewImplementation("WriteAnalogOutputRange"))
                {
                    //dann das Module-Pendant aufrufen
                    _inmodule.WriteAnalogOutputRange(sender, e);
                }
                else
                {
                    COMEventArgs args = e as COMEventArgs;
                    if (args.GotAnswer)
                    {
                        ///Fehler abfangen
                        if (args.Error.Contains("*FF"))
                        {
                            COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteAnalogOutputRange(): Fehler im Befehl!");
                            return;
                        }
                        else
                        {
                            if (args.Error.Contains("*00"))
                            {return;}
                            else
                            { COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteAnalogOutputRange(): Unerwartete Antwort!"); return; }
                        }
                    }
                    else
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".Beispielbefehl()!");
                        return;
                    }
                }
            }
            else//Job erstellen
            {
                // The range set by SetAnalog is copied under LockParams. Convert.ToInt16 rounds
                // the double bounds and throws OverflowException if they fall outside the Int16
                // range.
                short max, min; byte chnr;
                lock (LockParams)
                {max = Convert.ToInt16(_setanalog.Max);min = Convert.ToInt16(_setanalog.Min);chnr=_chnr;}
                
                // Older firmware sends ':81 min max' with both values as four hex digits and no
                // channel.
                if (_inmodule.FirmwareF < _inmodule.NewImplementation("WriteAnalogOutputRange"))
                { AskCOM(this, new cmdEventargs(_address, ":81 " + min.ToString ("X4") + " " + max.ToString("X4"), WriteAnalogOutputRange)); 
                  return;}
                 

                string minstr, maxstr;
                // Newer firmware sends a negative min as four hex digits in two's complement (-1
                // gives 'FFFF') and a non-negative min with at least three digits; max ends up
                // with four digits in both cases. Example: channel 1 with min 4 and max 20 gives
                // ':81 1 004 0014'.
                if (min < 0) //Falls negativ der Wert sein sollte
                {
                    minstr = min.ToString("X4");
                    maxstr = max.ToString("X3");
                }
                else
                { minstr = min.ToString("X3"); }
                maxstr = max.ToString("X4");

                AskCOM(this, new cmdEventargs(_address, ":81 " + chnr.ToString("X1") + " " + minstr + " " + maxstr, WriteAnalogOutputRange));
            }

        }

        /// <summary>
        /// Same parsing as ReadAnalogOutputRange, but for the relay range: it uses the '?82' query
        /// and stores the result in _relais.
        /// </summary>
        public void ReadRelaisOutputRange(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                COMEventArgs args = e as COMEventArgs;
                if (args.GotAnswer)
                {
                    ///Fehler abfangen
                    if (args.Error.Contains("*FF"))
                    {
                        COMclass.Fehler.Enqueue(_inmodule.PortName + "." + _address + ".ReadRelaisOutputRange(): Fehler im Befehl!");
                        return;
                    }
                    else
                    {
                        string[] strtemp; strtemp = args.Answer.Split(); Int16 returnmax, returnmin; int pos = strtemp.Count();
                        switch (pos)
                        {
                            case 3: bool sameChannel = false;
                                    try
                                    { sameChannel = Convert.ToByte(strtemp[0]) == _chnr; }
                                    catch (FormatException) { }
                                    catch (OverflowException) { }
                                    if (sameChannel)
                                    { goto case 2; }
                                    else
                                    { lock (LockParams) { _relais.Max = 0; _relais.Min = 0; } COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + "." + _chnr + ".ReadRelaisOutputRange(): Fehlerhafte Kanalnummer!"); return; }
                            // Same index trace as for the analog range: max comes from the last
                            // token and min from the one before it.
                            case 2: if (!COMclass.hexvalue2int (strtemp[--pos], out returnmax))
                                    { COMclass.Fehler.Enqueue(DateTime.Now + " hexvalue2int(_rls.max) in " + _inmodule.PortName + "." + _address + ".ReadRelaisOutputRange() schlug fehl!"); }
                                    if (!COMclass.hexvalue2int(strtemp[--pos], out returnmin))
                                    { COMclass.Fehler.Enqueue(DateTime.Now + " hexvalue2int(_rls.min) in " + _inmodule.PortName + "." + _address + ".ReadRelaisOutputRange() schlug fehl!"); }
                                    lock (LockParams) { _relais.Max = returnmax; _relais.Min = returnmin; }
                                    break;
                            default: lock (LockParams) { _relais.Max = 0; _relais.Min = 0;} COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".ReadRelaisOutputRange(): Unbekannte Wert(Menge)!"); break;
                        }
                    }
                }
                else
                {
                    COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".ReadRelaisOutputRange()!");
                    return;
                }
            }
            else//Job erstellen
            {
                if(_inmodule.FirmwareF<_inmodule.NewImplementation("ReadRelaisOutputRange"))
                {
                    AskCOM(this, new cmdEventargs(_address, "?82", ReadRelaisOutputRange));
                }
                else
                {
                    AskCOM(this, new cmdEventargs(_address, "?82 " + _chnr.ToString("D1"), ReadRelaisOutputRange));
                }
            }

        }
        /// <summary>
        /// Write handler for the relay range. On older firmware, replies are passed to the module's
        /// WriteRelaisOutputRange.
        /// </summary>
        public void WriteRelaisOutputRange(object sender, System.EventArgs e)
        {
            if (sender != null && sender.GetType() == typeof(COMclass))
            {
                if (_inmodule.FirmwareF < _inmodule.NewImplementation("WriteRelaisOutputRange"))
                {
                    //dann das modul-pendant aufrufen
                    _inmodule.WriteRelaisOutputRange(sender, e);
                }
                else
                {
                    COMEventArgs args = e as COMEventArgs;
                    if (args.GotAnswer)
                    {
                        ///Fehler abfangen
                        if (args.Error.Contains("*FF"))
                        {
                            COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteRelaisOutputRange(): Fehler im Befehl!");
                            return;
                        }
                        else
                        {
                            if (args.Error.Contains("*00")) { return; }
                            else
                            {
                                COMclass.Fehler.Enqueue(DateTime.Now + " " + _inmodule.PortName + "." + _address + ".WriteRelaisOutputRange(): Unerwartete Antwort!");
                                return;
                            }
                        }
                    }
                    else
                    {
                        COMclass.Fehler.Enqueue(DateTime.Now + " Keine Antwort auf " + _inmodule.PortName + "." + _address + ".WriteRelaisOutputRange()!");
                        return;
                    }
                }
            }
            else
            {
                // The range from SetRelais is rounded to Int16 under LockParams, and both bounds
                // are always sent as four hex digits. Example: channel 2 with min 10 and max 50
                // gives ':82 2 000A 0032' on newer firmware and ':82 000A 0032' on older.
                Int16 max, min; byte chnr;
                lock (LockParams)
                {
                    max = Convert.ToInt16(_setrelais.Max);
                    min = Convert.ToInt16(_setrelais.Min);
                    chnr = _chnr;
                }
               
                if (_inmodule.FirmwareF < _inmodule.NewImplementation("WriteRelaisOutputRange"))
                { AskCOM(this, new cmdEventargs(_address, ":82 " + min.ToString("X4") + " " + max.ToString("X4"), WriteRelaisOutputRange));
                  return;
                }

                AskCOM(this, new cmdEventargs(_address, ":82 " + chnr.ToString("X1") + " " + min.ToString("X4") + " " + max.ToString("X4"), WriteRelaisOutputRange));
            }


        }












        #endregion read-write


        /// <summary>
        /// Löscht Messpunkte. Muss so sein, da Erfahrungsgemäß die letzten Punkte sonst wieder unten eingehängt würden.
        /// </summary>
        /// <param name="cnt">Anzahl der zu löschenden Punkte</param>
        /// <returns>Anzahl der gelöschten Punkte. -1 wenn Datenreihe nicht vorhanden ist.</returns>
        public int RemoveMessItems(int cnt)
        {
            // Removes the oldest cnt points from the front of the series under LockMess. If the
            // series has fewer than cnt points, nothing is removed and -1 is returned. Example: 10
            // points and cnt 3 leave the newest 7 and return 3; cnt 12 returns -1; cnt 0 returns 0
            // without change.
            int i;
            bool isLocked = false;
            try
            {
                System.Threading.Monitor.Enter(LockMess, ref isLocked);
                
                if (_messwerte.Points.Count < cnt)
                {return -1;}

                // Each RemoveAt(0) shifts the remaining points up, so index 0 always holds the
                // next oldest point.
                for (i = 0; i < cnt; i++) {_messwerte.Points.RemoveAt(0);}
                return cnt;
            }
            finally
            {if (isLocked) { System.Threading.Monitor.Exit(LockMess); }}
        }
       
        #endregion interface-read-edit

        #endregion interface-work and prograning

        #region properties

        #region readonly

        /// <summary>Modulklasse der der Kannaklasse verweist.</summary>
        public Moduleclass Module
        { get { return _inmodule; } }

        /// <summary>Der Kannal in der Modulklasse, die der Modulklasse verweist</summary>
        public byte ChNr
        { get { return _chnr; } }

        #endregion readonly




        /// <summary>
        /// Kennung, ob der Kanal geloggt werden soll oder nicht.
        /// </summary>
        public bool DoLog
        {
            get
            {
                bool isLocked = false, ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _dolog;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _dolog = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }

        /// <summary>
        /// Letzte einglesene Temperatur
        /// </summary>
        public DataPoint Temperature
        {
            // Reading this property clears _newtemp, so IsNewTemp turns false after the first read
            // of a new point. Last() throws InvalidOperationException when the series is empty,
            // for example after ClearMessreihe.
            get { bool isLocked = false;DataPoint ret;try{System.Threading.Monitor.Enter(LockMess, ref isLocked);_newtemp = false;ret = _messwerte.Points.Last();}finally{if (isLocked) { System.Threading.Monitor.Exit(LockMess); }}return ret;}
        }

        /// <summary>
        /// Neue Temperatur hinzufügen
        /// </summary>
        /// <param name="Time"></param>
        /// <param name="Temperature"></param>
        public void AddTemperature(DateTime Time, double Temperature)
        {
	        // Appends through Points.AddXY and marks the temperature as new. The constructor uses
	        // this overload for the initial 999.9 point.
	        bool isLocked = false;
            try
            {
                System.Threading.Monitor.Enter(LockMess, ref isLocked);
                _newtemp = true;
                _messwerte.Points.AddXY(Time, Temperature);}
            finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockMess); } }
        }

        /// <summary>
        /// Letzte einglesene Temperatur übertragen
        /// </summary>
        /// <param name="Time">Zeit</param>
        /// <param name="Temperature">Temperatur</param>
        /// <param name="NewTemperature">Kennung, ob 'Old' geworden ist.</param>
        public void AddTemperature(DateTime Time, double Temperature, bool NewTemperature)
        {
            // Same as the other overload, except that the caller decides whether the point counts
            // as new.
            bool isLocked = false;
            try
            {
	            System.Threading.Monitor.Enter(LockMess, ref isLocked);
                _newtemp = NewTemperature; 
                _messwerte.Points.AddXY(Time, Temperature);
            }
            finally
            { if (isLocked) { System.Threading.Monitor.Exit(LockMess); } }
        }

        /// <summary>
        /// Zeigt an, ob seitdem letzen <see cref="RemoveMessItems"/> neue Werte zur Anzeige
        /// hinzugefügt wurden.
        /// </summary>
        public int NewValues
        {
            get { bool isLocked = false; int ret; try { System.Threading.Monitor.Enter(LockMess, ref isLocked);ret = _newvalues; } finally { if (isLocked) { System.Threading.Monitor.Exit(LockMess); } }return ret;}
        }

        /// <summary>
        /// Kennung, ob aktuelle Temperatur noch der letzten einglesenen entspricht. Wird bei LoadMesswerteLastDay() gesetzt.
        /// </summary>
        public bool IsNewTemp
        {
            // True after AddTemperature, after ReadTemperature stores a value with a status
            // containing 1, or after a parse or no-answer failure. False after reading Temperature
            // or after a status without a 1.
            get { bool isLocked = false; bool ret; try { System.Threading.Monitor.Enter(LockParams, ref isLocked);ret = _newtemp; } finally { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }return ret;}
        }

        /// <summary>
        /// Temperaturerhöhung, die für diesen Kanal eingestellt wurde.
        /// </summary>
        public float ReadedTempOffset
        {
            // The last offset read from the device. WriteTemperatureOffset uses it as the base of
            // the difference it sends.
            get
            {
                bool isLocked = false;float ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _toffset;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _toffset = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }
    
        /// <summary>
        /// Setzt eine neue Temeraturerhöhung
        /// </summary>
        public float SetTempOffset
        {
            // Write-only target offset in degrees. WriteTemperatureOffset sends the target minus
            // ReadedTempOffset.
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _toffset_changeto = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }

        /// <summary>
        /// Ausgelesener Wert der Temperaturmittelung
        /// </summary>
        public Int16 ReadedAverage
        {
            // Averaging value from the last ReadTemperatureAveraging answer, or 0 after a failed
            // conversion.
            get
            {
                bool isLocked = false;Int16 ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _average;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _average = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }
        
        /// <summary>
        /// Neuer Wert für Temperaturmittelung
        /// </summary>
        public Int16 SetAverage
        {
            // Write-only; WriteTemperatureAveraging sends this value.
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _average_changeto = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }
        
        /// <summary>
        /// Ausgelesene Kalibriernummer
        /// </summary>
        public Int16 ReadedCaliNr
        {
            // -1 until the first successful read, 0 after a failed conversion.
            get
            {
                bool isLocked = false;Int16 ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _calinr;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _calinr = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }
        
        /// <summary>
        /// Neue Kalibriernummer
        /// </summary>
        public Int16 SetCaliNr
        {
            // Write-only; WriteActiveCalibration sends this value.
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _calinr_changeto = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }
        
        /// <summary>
        /// Ausgelesener Bereich des Stromausgangs
        /// </summary>
        public maxmin_class<double> ReadedAnalog
        {
            // Range from the last ReadAnalogOutputRange answer: 0..0 initially and after invalid
            // answers.
            get
            {
                bool isLocked = false;maxmin_class<double> ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _analog;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _analog = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }
        
        /// <summary>
        /// Neuer Wert eines 0-20mA-Ausgangsbereichs
        /// </summary>
        /// <param name="AnalogValues"></param>
        public void SetAnalog(maxmin_class<double> AnalogValues)
        {
	        // Stores the range for WriteAnalogOutputRange and forwards it to the module after the
	        // lock is released.
	        bool isLocked = false;
            try
            {
                System.Threading.Monitor.Enter(LockParams, ref isLocked);
                _setanalog = AnalogValues;
            }
            finally
            { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
	        Module.SetAnalog=AnalogValues;
        }

        /// <summary>
        /// Neuer Wert eines 0-20mA-Ausgangsbereichs
        /// </summary>
        /// <param name="AnalogValues"></param>
        public void SetAnalog(maxmin_class<Int16> AnalogValues)
        {
	        // Converts the Int16 bounds into a new double range (constructor order Max, Min) and
	        // forwards it to the module while still holding LockParams.
	        bool isLocked = false;
            try
            {
                System.Threading.Monitor.Enter(LockParams, ref isLocked);
                _setanalog = new maxmin_class<double>(Convert.ToDouble(AnalogValues.Max), Convert.ToDouble(AnalogValues.Min));
                Module.SetAnalog=_setanalog;
            }
            finally
            { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
           
        }

        /// <summary>
        /// Ausgelesener Wert des Relaisausgangsbereichs
        /// </summary>
        public maxmin_class<double> ReadedRelais
        {
            // Range from the last ReadRelaisOutputRange answer: 0..0 initially and after invalid
            // answers.
            get
            {
                bool isLocked = false;maxmin_class<double> ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _relais;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _relais = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }
        
        /// <summary>
        /// Neuer Wert des Relaisausgangsbereichs
        /// </summary>
        /// <param name="RelaisValue"></param>
        public void SetRelais(maxmin_class<double> RelaisValue)
        {
            // Stores the range for WriteRelaisOutputRange and forwards it to the module after the
            // lock is released.
            bool isLocked = false;
            try
            {
                System.Threading.Monitor.Enter(LockParams, ref isLocked);
                _setrelais = RelaisValue;
            }
            finally
            { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            Module.SetRelais=RelaisValue;
        }
        
        /// <summary>
        /// Neuer Wert des Relaisausgangsbereichs
        /// </summary>
        /// <param name="RelaisValue"></param>
        public void SetRelais(maxmin_class<Int16> RelaisValue)
        {
	        // Unlike the Int16 SetAnalog, this overwrites Max and Min of the existing _setrelais
	        // instead of creating a new range, then forwards it to the module inside the lock.
	        bool isLocked = false;
            try
            {
                System.Threading.Monitor.Enter(LockParams, ref isLocked);
                _setrelais.Max = Convert.ToDouble(RelaisValue.Max);
                _setrelais.Min = Convert.ToDouble(RelaisValue.Min);
                Module.SetRelais=_setrelais;
            }
            finally
            { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
        }







        /// <summary>
        /// MEsskanalintegrationszeit in ms (5-16380ms)
        /// </summary>
        public int IntegrationTime
        {
            // The setter stores any value; the 5-16380 ms range in the summary is not checked
            // here.
            get
            {
                bool isLocked = false;int ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _integtime;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _integtime = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
            }
        }

        /// <summary>
        /// Interne Kennung, ob der Messkanal aktiv ist. Ist es ein looser Channel und die Verbindung
        /// ist hergestellt, wann diese Kennung gesetzt.
        /// </summary>
        public void Update_Active()
        {
            // Reads bit ChNr-1 of Module.Active. Subtraction binds tighter than shift, and shift
            // tighter than &. Example: ChNr 3 and Active 5 (binary 101) give mask 4, and 4 & 5 =
            // 4, so the channel is active; ChNr 2 gives mask 2, and 2 & 5 = 0, so it is inactive.
            // It writes _active directly, without the module notification that the IsActive setter
            // sends.
            if ((1 << ChNr-1 & Module.Active) == 1 << ChNr-1)
            { _active = true; }
            else
            { _active = false; }
        }

        /// <summary>
        /// Zeigt an, oder setzt, ob der Messkanal aktiv ist.
        /// </summary>
        public bool IsActive
        {
            // The setter stores the flag under LockParams and then, outside the lock, tells the
            // module through SetActiveChannel or SetInactiveChannel. This happens on every
            // assignment, even when the value is unchanged.
            get
            {
                bool isLocked = false;bool ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _active;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
            set
            {
                bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    _active = value;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                
                if (value == true)
                { _inmodule.SetActiveChannel(this, new ChannelEventArgs(true)); }
                else
                { _inmodule.SetInactiveChannel(this, new ChannelEventArgs(true)); }
            }
        }

        /// <summary>
        /// Letztes ReadSpec als String
        /// </summary>
        public string Bytes
        {
            get
            {
                bool isLocked = false;string ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _bytesperstring;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }

        }

        /// <summary>
        /// Series des Spektrums des Kanals
        /// </summary>
        public Series Spectrum
        {
            // The spectrum series is named after the module name + 'Ch' + channel number. The lock
            // covers only fetching the reference.
            get
            {
        	    bool isLocked = false;Series ret;
                try
                {
                    System.Threading.Monitor.Enter(LockParams, ref isLocked);
                    ret = _spectrum;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockParams); } }
                return ret;
            }
        }

        /// <summary>
        /// Spaltungsname es Kanals, das bedeutet, Modulname + 'Channel' + Kanalkennung+ Messkanaltemperatur oder
        /// Modulname + 'Channel' + Kanalkennung+ Messkanalname
        /// </summary>
        public string Name
        {
            // The channel name lives in the measurement series' Name, guarded by LockMess. Setting
            // it raises NameChanged while LockMess is still held, so subscribers such as
            // MainFrm.ChangeChannelName run inside that lock. They receive ChannelEventArgs(true);
            // the null passed here is not forwarded.
            get
            {
        	    bool isLocked = false;string name;
                try
                {
                    System.Threading.Monitor.Enter(LockMess, ref isLocked);
                    name = _messwerte.Name;
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockMess); } }
                return name;
            }
            set
            {
        	    bool isLocked = false;
                try
                {
                    System.Threading.Monitor.Enter(LockMess, ref isLocked);
                    _messwerte.Name = value;
                    _NameChanged(this,null);
                }
                finally
                { if (isLocked) { System.Threading.Monitor.Exit(LockMess); } }
                
            }
        }

        /// <summary>
        /// Spaltungsname der in der Serie vorher stand.
        /// </summary>
        public string OldName
        {
            // The name the series had before, as kept by the channel's visual control.
            get
            {return visuals.SeriesName_OldName;}
        }


        /// <summary>
        /// Stellung, wenn ein neuer Messname für den Kanal 
        /// </summary>
        public EventHandler newMessName{get;set;}



        #endregion properties

        #endregion

        /// <summary>
        /// Matches the signature of the module COM object's AskCOM, which the constructor binds to
        /// this delegate.
        /// </summary>
        delegate void AskCOMDelegate(object Sender, cmdEventargs e);

        /// <summary>
        /// Setzt das Ding in die Queue.
        /// </summary>
        private AskCOMDelegate AskCOM;
    }
}

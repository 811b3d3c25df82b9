/*
 * Drives one addressed measurement module over a shared COMclass link: it queues jobs, sends
 * command strings through COM.AskCOM and parses the answers into module fields and its
 * Channelclass list. Most command methods play two roles. Called by anything other than a
 * COMclass, they send a query such as "?42" and name themselves as the callback. Called back with
 * a COMclass sender and COMEventArgs, they parse the answer, store results under LockParams and
 * log problems to Fehler. Construction registers the "#40" and "#0F" answer handlers and queues a
 * model-name read; CheckInit then retries the model name and channel count before registering the
 * full handler set, building the channels and queuing the serial, firmware, output-range and
 * calibration reads. After Start, a WinForms timer re-enqueues the temperature jobs in
 * ReadTempJobs, ShownTemperatures swaps the averaged and live read between them, and Dispose
 * removes the handlers and disposes the channels and visuals.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlreTia;
using static syteNix.COMclass;
using zaltaVia;
using syteNix;

namespace AlreTia.Devices
{
    /// <summary>
    /// Selects which temperature query the polling timer repeats: ST_AVERAGED uses
    /// ReadAveragedTemperatures with "?02", and ST_LIVE uses ReadTemperatures with "?04".
    /// ST_AVERAGED is the zero value, so a new module starts in averaged mode, which matches the
    /// job the constructor puts into ReadTempJobs.
    /// </summary>
    public enum ShownTemp_t : byte { ST_AVERAGED, ST_LIVE }

    /// <summary>
    /// One instance exists per module address on a port. Two locks split the state: LockParams
    /// guards the module parameters that the property getters copy out, and LockCom guards
    /// _maxretry, _comerror and the mask edits in SetActiveChannel and SetInactiveChannel. Channels
    /// stays null until CheckInit has confirmed both the model name and the channel count.
    /// </summary>
    public class Moduleclass : IDisposable
    {
        // Structs
        private struct _fwstep
        {
            /// <summary>
            /// One row of fwsteps pairs the command method name as a string with the lowest
            /// firmware version that supports it. That version is compared against FirmwareF.
            /// </summary>
            public string changedcommand;
            public float fwversion;
        }

        /// <summary>
        /// Read handlers add these flags to _moduleErrors. The matching Check* follow-up tests for
        /// its own flag and then removes it, so each flag reports one failed read.
        /// </summary>
        private enum ErrorState : byte
        {
            ES_NOANSWER = 0,
            ES_READRELAISOUTPUTRANGE = 1,
            ES_READANALOGOUTPUTRANGE = 2,
            ES_READTEMPLIMIT = 3,
        }

        /// <summary>
        /// States of the CheckInit state machine. initstate starts at IS_CHECK_MODELNAME because
        /// that is the enum's zero value; IS_FAILED and IS_INIT_OK are end states.
        /// </summary>
        private enum InitState : byte
        {
            IS_CHECK_MODELNAME = 0,
            IS_CHECK_CHCNT = 1,
            IS_FAILED = 2,
            IS_INIT_OK = 3,
        }

        // Variablen
        private int mTimeoutsCnt;

        private bool mTimeoutEnbl;

        public bool TimeoutState { get; set; }

        /// <summary>
        /// UI control owned by this module: it is created in the constructor, activated by
        /// CheckInit, fed by the temperature jobs through UpdateTemperatures, and disposed in
        /// Dispose.
        /// </summary>
        public UCModuleclass visuals;
        /// <summary>
        /// Null until CheckInit reaches IS_INIT_OK. After that it holds one Channelclass per
        /// channel with ChNr 1 to ChannelCount, so Channels[i] is ChNr i+1; handlers either index
        /// it by position or search it by ChNr.
        /// </summary>
        public List<Channelclass> Channels;
        private COMclass _COM;

        /// <summary>
        /// Guards the module parameters below: answer handlers write them under this lock, and the
        /// property getters copy them out under it.
        /// </summary>
        private object LockParams;
        private string _portname;
        private string _modulename;
        private string _serialnum;
        private string _firmware;
        private float _firmwareF;
        private string _firmwarelibs;
        private float _firmwarelibsF;
        /// <summary>
        /// Prefix placed in front of every command: "A", the address as two hex digits, and a
        /// space, or empty for address 0. It is also the key under which the answer handlers are
        /// registered with COMclass.
        /// </summary>
        private string _address;
        /// <summary>
        /// Holds 1 to 8 once read. 0 means the count has not been read yet or was rejected, and
        /// CheckInit treats 0 as a reason to retry.
        /// </summary>
        private byte _channelcount;
        private byte _modulenb;
        /// <summary>
        /// Sixteen slots, which ReadDebugvars fills in token order.
        /// </summary>
        private Int16[] _debugvars = new Int16[16];
        /// <summary>
        /// Operating temperature limits: ReadOperationTemperatureLimits fills them and
        /// WriteOperationTemperatureLimits sends them back.
        /// </summary>
        private maxmin_class<Int16> _optemp = new maxmin_class<Int16>(0, 0);
        private bool _hasanalog;
        private maxmin_class<double> _analog = new maxmin_class<double>(0, 0);
        /// <summary>
        /// Target range for WriteAnalogOutputRange. It stays null until SetAnalog is assigned.
        /// </summary>
        private maxmin_class<double> _setanalog;
        private bool _hasrelais;
        private maxmin_class<double> _relais = new maxmin_class<double>(0, 0);
        /// <summary>
        /// Target range for WriteRelaisOutputRange. It stays null until SetRelais is assigned.
        /// </summary>
        private maxmin_class<double> _setrelais;

        /// <summary>
        /// Second lock, used for _maxretry, _comerror and the bit edits of _setactivech in
        /// SetActiveChannel and SetInactiveChannel.
        /// </summary>
        private object LockCom;
        /// <summary>
        /// Channel mask last confirmed by the module. Bit n-1 stands for ChNr n, so 0x05 means
        /// channels 1 and 3 are active.
        /// </summary>
        private ushort _activech;
        private byte _debugflags;
        private byte _setdebugflag;
        private bool _comerror;
        /// <summary>
        /// SingleActiveCh saves the current mask here before it narrows the module to one channel,
        /// and ReactivateCh sends this mask back.
        /// </summary>
        private ushort _chtoreact;
        /// <summary>
        /// One-bit mask of the channel that SingleActiveCh switched to. ReactivateCh resets it to
        /// 0.
        /// </summary>
        private ushort _singleactive;
        private bool _hasMultical;
        /// <summary>
        /// Which temperature read the polling uses; the ShownTemperatures setter changes it.
        /// </summary>
        private ShownTemp_t _showntemp;

        /// <summary>
        /// Retry counters for CheckInit. They are post-incremented and compared against _maxretry.
        /// </summary>
        private byte read_modelname_counter;
        private byte read_channelcnt_counter;
        private InitState initstate;
        /// <summary>
        /// Error flags shared between the read handlers and their Check* follow-ups. CheckAnalog
        /// and CheckRelais replace the bag with a filtered copy, because ConcurrentBag has no way
        /// to remove a given item.
        /// </summary>
        private ConcurrentBag<ErrorState> _moduleErrors;

        // Weitere Deklarationen
        private System.Windows.Forms.Timer timerUpdateTemperatures = new System.Windows.Forms.Timer();
        /// <summary>
        /// Matches COMclass.AskCOM, which takes the request as cmdEventargs carrying the address
        /// prefix, the command text and the method to call with the answer.
        /// </summary>
        private delegate void AskCOMDelegate(object Sender, cmdEventargs e);
        private AskCOMDelegate AskCOM;

        /// <summary>
        /// Raised by Start before the temperature timer begins.
        /// </summary>
        public event EventHandler Started;

        protected virtual void OnStarted(EventArgs e)
        {
            // Copying the delegate first means that a handler removed between the null test and
            // the call cannot cause a call on null.
            var evt = Started;
            if (evt != null)
                evt(this, e);
        }

        /// <summary>
        /// Raised by Stop before the temperature timer halts.
        /// </summary>
        public event EventHandler Stopped;

        protected virtual void OnStopped(EventArgs e)
        {
            var evt = Stopped;
            if (evt != null)
                evt(this, e);
        }

        /// <summary>
        /// Sets up state and then starts initialisation. The "#40" and "#0F" answer handlers are
        /// registered before the first job is queued, so the model-name answer can be routed back.
        /// Address 0x1F gives the prefix "A1F "; Address 0 gives no prefix.
        /// </summary>
        public Moduleclass(COMclass COM, byte Address, byte ModNb)
        {
            LockParams = new object();
            LockCom = new object();
            _moduleErrors = new ConcurrentBag<ErrorState>();
            visuals = new UCModuleclass(this);
            _COM = COM;
            AskCOM = new AskCOMDelegate(COM.AskCOM);
            // 2500 ms between temperature polls; TemperatureUpdateInterval can change this.
            timerUpdateTemperatures.Interval = 2500;
            // The first polling job reads averaged temperatures, matching ST_AVERAGED. Its name is
            // what the ShownTemperatures setter uses to remove it again.
            var tempjob = new Jobclass(this, new JobEventArgs(true)) { Name = "averagedModuleTemps" };
            tempjob.Job += ReadAveragedTemperatures;
            tempjob.visJob += visuals.UpdateTemperatures;
            ReadTempJobs.Add(tempjob);
            timerUpdateTemperatures.Tick += timerUpdateTemperatures_Tick;
            lock (LockParams)
            {
                _portname = COM.PortName;
                _modulename = string.Empty;
                _serialnum = string.Empty;
                _firmware = string.Empty;
                if (Address != 0)
                    _address = "A" + Address.ToString("X2") + " ";
                else
                    _address = string.Empty;
                _modulenb = ModNb;
                _debugflags = 0;
                _setdebugflag = 0;
            }
            // Initializing stays true until CheckInit reaches IS_INIT_OK or IS_FAILED.
            Initializing = true;
            InitOk = false;
            RegisterInitCommands();
            // The model-name job carries CheckInit as its visJob handler, and CheckInit decides
            // every further init step.
            var job = new Jobclass(this, new JobEventArgs(true));
            job.Job += ReadModelname;
            job.visJob += CheckInit;
            _COM.JobQueue.Enqueue(job);
            _COM.JobPulse();
        }

        // Commands
        public void ReadTemperature(Object sender, EventArgs e)
        {
            // A COMclass sender means the answer to "?01" has arrived in COMEventArgs. Any other
            // sender takes the else branch, which only sends the query. The answer is expected as
            // two whitespace-separated tokens, a flag and a temperature in tenths. A missing
            // answer, a wrong token count or an unparsable value stores 999.9 for the channel
            // instead of a reading.
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    // An answer marked "*FF", or one without payload, is only logged. Unlike the
                    // other failure paths below, no 999.9 value is stored for the channel.
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadTemperature(): Fehler im Befehl!");
                        return;
                    }
                    // Split() with no arguments splits on any whitespace. Adjacent separators
                    // produce empty tokens, and those count toward the length check.
                    string[] strtemp = comargs.Answer.Split();
                    if (strtemp.Count() != 2)
                    {
                        ((Channelclass)(comargs.Sender)).AddTemperature(_COM.DTP.UtcNow.ToLocalTime(), 999.9d);
                        Fehler.Enqueue(System.DateTime.Now + " String.Split in " + _portname + "." + _address + ".ReadTemperature() schlug fehl!");
                        return;
                    }

                    Single temp;
                    if (Single.TryParse(strtemp[1], out temp))
                    {
                        // The value arrives in tenths, and float division by 10 turns 235 into
                        // 23.5. A '1' anywhere in the flag token passes true as the third
                        // argument, so "1 235" stores 23.5 with true.
                        if (strtemp[0].Contains('1'))
                            ((Channelclass)(comargs.Sender)).AddTemperature(_COM.DTP.UtcNow.ToLocalTime(), System.Convert.ToDouble(temp / 10), true);
                        else
                            ((Channelclass)(comargs.Sender)).AddTemperature(_COM.DTP.UtcNow.ToLocalTime(), System.Convert.ToDouble(temp / 10), false);
                    }
                    else
                    {
                        ((Channelclass)(comargs.Sender)).AddTemperature(_COM.DTP.UtcNow.ToLocalTime(), 999.9d);
                        Fehler.Enqueue(System.DateTime.Now + " Single.TryParse von strtemp[1] in " + _portname + "." + _address + ".ReadTemperature() schlug fehl!");
                        return;
                    }
                }
                else
                {
                    ((Channelclass)(comargs.Sender)).AddTemperature(_COM.DTP.UtcNow.ToLocalTime(), 999.9d);
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadTemperature()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?01", ReadTemperature));
            }
        }
        

        // Besondere Befehle
        public void ReadAveragedTemperatures(Object sender, EventArgs e)
        {
            // Handles "?02" and its answer, which carries one token per channel in channel order,
            // in tenths. For example, with three channels the answer "235 --- 240" gives channel 1
            // the value 23.5, channel 2 the value 999.9 for the "---" marker, and channel 3 the
            // value 24.0.
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                // A single timestamp, taken from the link's DTP clock and converted to local time,
                // is shared by every channel in this answer.
                DateTime now = _COM.DTP.UtcNow.ToLocalTime();
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadAveragedTemperatures(): Fehler im Befehl!");
                        return;
                    }
                    string[] strtemparray = comargs.Answer.Split();
                    // Taking the smaller count keeps the loop inside both the tokens and Channels.
                    // With 4 channels and 3 tokens, only channels 1 to 3 get a value and channel 4
                    // gets nothing for this poll.
                    var count = _channelcount < strtemparray.Count() ? _channelcount : strtemparray.Count();
                    for (byte i = 0; i < count; i++)
                    {
                        // A token containing "---" stores 999.9 without a log entry.
                        if (strtemparray[i].Contains("---"))
                        {
                            Channels[i].AddTemperature(now, 999.9);
                            continue;
                        }
                        Single temp;
                        // A token that fails to parse also stores 999.9 and is logged. The loop
                        // then continues with the next channel instead of stopping.
                        if (Single.TryParse(strtemparray[i], out temp))
                            Channels[i].AddTemperature(now, System.Convert.ToDouble(temp / 10));
                        else
                        {
                            Channels[i].AddTemperature(now, 999.9d);
                            Fehler.Enqueue(System.DateTime.Now + " Single.TryParse von strtemparray[" + i + "] in " + PortName + "." + _address + ".ReadAveragedTemperatures() schlug fehl!");
                        }
                    }
                }
                else
                {
                    // Without an answer, every channel up to ChannelCount receives 999.9 at the
                    // shared timestamp, and one log entry covers them all.
                    for (byte i = 0; i < _channelcount; i++)
                    {
                        Channels[i].AddTemperature(now, 999.9d);
                    }
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadAveragedTemperatures()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?02", ReadAveragedTemperatures));
            }
        }

        /// <summary>
        /// Same parsing as ReadAveragedTemperatures, but it sends "?04" for live values.
        /// ShownTemperatures puts this method into the polling list for ST_LIVE.
        /// </summary>
        public void ReadTemperatures(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                DateTime now = _COM.DTP.UtcNow.ToLocalTime();
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadTemperatures(): Fehler im Befehl!");
                        return;
                    }
                    string[] strtemparray = comargs.Answer.Split();
                    var count = _channelcount < strtemparray.Count() ? _channelcount : strtemparray.Count();
                    for (byte i = 0; i < count; i++)
                    {
                        if (strtemparray[i].Contains("---"))
                        {
                            Channels[i].AddTemperature(now, 999.9);
                            continue;
                        }
                        Single temp;
                        if (Single.TryParse(strtemparray[i], out temp))
                            Channels[i].AddTemperature(now, System.Convert.ToDouble(temp / 10));
                        else
                        {
                            Channels[i].AddTemperature(now, 999.9d);
                            Fehler.Enqueue(System.DateTime.Now + " Single.TryParse von strtemparray[" + i + "] in " + PortName + "." + _address + ".ReadTemperatures() schlug fehl!");
                        }
                    }
                }
                else
                {
                    for (byte i = 0; i < _channelcount; i++)
                    {
                        Channels[i].AddTemperature(now, 999.9d);
                    }
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadTemperatures()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?04", ReadTemperatures));
            }
        }

        /// <summary>
        /// Looks up the lowest firmware version that supports the named command. Find on a list of
        /// structs returns the default _fwstep when nothing matches, so an unlisted name yields 0,
        /// and any non-negative FirmwareF passes a FirmwareF &lt; result test. Example:
        /// "ReadFirmwarelibsversion" returns 2.07.
        /// </summary>
        public float NewImplementation(string ChangedCommand)
        {
            try
            { return fwsteps.Find(step => step.changedcommand == ChangedCommand).fwversion; }
            catch (ArgumentNullException) { return 2.9979245e+08f; }
        }

        /// <summary>
        /// Version gate per command name. The lookup compares with ==, so the names must match the
        /// strings given to NewImplementation exactly, including case.
        /// </summary>
        private static readonly List<_fwstep> fwsteps = new List<_fwstep>
{ 
  new _fwstep{changedcommand="ReadTemperaturAveraging", fwversion=2.101f},
  new _fwstep{changedcommand="WriteTemperaturAveraging", fwversion=2.101f},
  new _fwstep{changedcommand="ReadFirmwarelibsversion",  fwversion=2.07f},
  new _fwstep{changedcommand="ReadLastEdge", fwversion=2.101f},
  new _fwstep{changedcommand="ReadTemperatureOffset", fwversion=2.101f},
  new _fwstep{changedcommand="WriteTemperatureOffset", fwversion=2.101f},
  new _fwstep{changedcommand="ReadAnalogOutputRange", fwversion=2.104f},
  new _fwstep{changedcommand="WriteAnalogOutputRange", fwversion=2.104f},
  new _fwstep{changedcommand="ReadRelaisOutputRange", fwversion=2.102f},
  new _fwstep{changedcommand="WriteRelaisOutputRange", fwversion=2.102f},
};

        /// <summary>
        /// Registers the two handlers that COMclass uses to route init answers, keyed by this
        /// module's address and the answer codes "#40" and "#0F". It stops at the first failed
        /// registration and returns false, so if the first fails the second stays unregistered.
        /// </summary>
        private bool RegisterInitCommands()
        {
            if (!_COM.AddDeviceAnswer(_address, "#40", ReadModelname))
            {
                Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _modulenb + ".RegisterInitCommands(): Registrierung von ReadModelname() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#0F", ReadCountChannels))
            {
                Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _modulenb + ".RegisterInitCommands(): Registrierung von ReadCountChannels() fehlgeschlagen!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Undoes RegisterInitCommands. Unlike registration, it tries both removals even when the
        /// first fails, and logs each failure separately.
        /// </summary>
        private void DeRegisterInitCommands()
        {
            if (!_COM.DelDeviceAnswer(_address, "#40"))
            {
                Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _modulenb + ".DeRegisterInitCommands(): Deregistrierung von ReadModelname() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#0F"))
            {
                Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _modulenb + ".DeRegisterInitCommands(): Deregistrierung von ReadCountChannels() fehlgeschlagen!");
            }
        }

        /// <summary>
        /// Registers the full set of answer handlers once CheckInit has confirmed the module. Each
        /// answer code maps to the method that parses it, and both "#02" and "#04" are routed to
        /// ReadAveragedTemperatures. Registration stops at the first failure, which leaves the
        /// remaining codes unregistered, and returns false.
        /// </summary>
        private bool RegisterCommands()
        {
            if (!_COM.AddDeviceAnswer(_address, "#02", ReadAveragedTemperatures))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadAveragedTemperatures() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#04", ReadAveragedTemperatures))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadAveragedTemperatures() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#41", ReadSerialnumber))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von (ReadSerialnumber) fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#42", ReadFirmwareversion))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadFirmwareversion() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#43", ReadFirmwarelibsversion))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadFirmwarelibsversion() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#23", ReadIntegrationTimes))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadIntegrationTimes() fehlgeschlagen");
                return false;
            }

            if (!_COM.AddDeviceAnswer(_address, "#10", ReadActiveChannels))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadActiveChannels() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#72", ReadDebugvars))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadDebugvars() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#73", ReadLastEdge))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadLastEdge() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#80", ReadOperationTemperatureLimits))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadOperationTemperatureLimits() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#81", ReadAnalogOutputRange))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadAnalogOutputRange() fehlgeschlagen");
                return false;
            }
            if (!_COM.AddDeviceAnswer(_address, "#82", ReadRelaisOutputRange))
            {
                Fehler.Enqueue(System.DateTime.Now + " RegisterCommands(): Registrierung von ReadRelaisOutputRange() fehlgeschlagen");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes every code that RegisterCommands adds. It continues past failures, so one
        /// missing entry does not leave the others registered. Dispose calls it only when Channels
        /// exists.
        /// </summary>
        private void DeRegisterCommands()
        {
            if (!_COM.DelDeviceAnswer(_address, "#02"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadAveragedTemperatures() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#04"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadAveragedTemperatures() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#41"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von (ReadSerialnumber) fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#42"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadFirmwareversion() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#43"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadFirmwarelibsversion() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#23"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadIntegrationTimes() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#10"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadActiveChannels() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#72"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadDebugvars() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#73"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadLastEdge() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#80"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadOperationTemperatureLimits() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#81"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadAnalogOutputRange() fehlgeschlagen");
            }
            if (!_COM.DelDeviceAnswer(_address, "#82"))
            {
                Fehler.Enqueue(System.DateTime.Now + " DeRegisterCommands(): Deregistrierung von ReadRelaisOutputRange() fehlgeschlagen");
            }
        }

        // Initialleser
        public void ReadModelname(Object sender, EventArgs e)
        {
            // Sends "?40" and stores the model name decoded by hexarray2str. Answers of three
            // characters or fewer are rejected before decoding, and an empty decoded name is
            // rejected too. In both cases _modulename stays empty, which makes CheckInit retry.
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadModelName(): Fehler im Befehl!");
                        return;
                    }
                    string temp;
                    if (comargs.Answer.Length > 3)
                    {
                        temp = COMclass.hexarray2str(comargs.Answer);
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadModelname(): Antwortstring zu kurz!");
                        return;
                    }
                    if (temp.Length > 0)
                    {
                        lock (LockParams)
                        {
                            _modulename = temp;
                        }

                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadModelname(): Kein bekannter Modellname!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadModelname()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?40", ReadModelname));
            }
        }

        /// <summary>
        /// Sends "?41" and stores the decoded answer under LockParams. There is no length check as
        /// in ReadModelname, so an empty decoded result is stored as it is.
        /// </summary>
        public void ReadSerialnumber(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadSerialnumber(): Fehler im Befehl!");
                        return;
                    }

                    lock (LockParams)
                    {
                        _serialnum = COMclass.hexarray2str(comargs.Answer);
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadSerialnumber()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?41", ReadSerialnumber));
            }
        }

        /// <summary>
        /// Sends "?42". The full decoded text becomes Firmware, and the part after the first '_' is
        /// parsed into FirmwareF with en-US rules, so the decimal point is '.' whatever the
        /// machine's culture. Example: "abc_2.104" stores 2.104. Without a '_', IndexOf returns -1,
        /// Substring(0) keeps the whole text, and that text is parsed.
        /// </summary>
        public void ReadFirmwareversion(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadFirmwareversion(): Fehler im Befehl!");
                        return;
                    }
                    Single temp;
                    // An empty decoded answer is logged, and Firmware and FirmwareF keep their old
                    // values. The two fields change together, and only when parsing succeeds.
                    if (COMclass.hexarray2str(comargs.Answer).Length != 0)
                    {
                        string t = COMclass.hexarray2str(comargs.Answer);
                        t = t.Substring(t.IndexOf('_') + 1);
                        if (Single.TryParse(t, NumberStyles.Float, new CultureInfo("en-US"), out temp))
                        {
                            lock (LockParams)
                            {
                                _firmware = COMclass.hexarray2str(comargs.Answer);
                                _firmwareF = temp;
                            }
                        }
                        else
                        {
                            Fehler.Enqueue(System.DateTime.Now + " Single.TryParse(Firmwareversion) in " + _portname + "." + _address + ".ReadFirmwareversion() schlug fehl!");
                            return;
                        }
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " hexarray2str(Answer) in " + _portname + "." + _address + ".ReadFirmwareversion() schlug fehl!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadFirmwarelibsversion()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?42", ReadFirmwareversion));
            }
        }

        /// <summary>
        /// Only calls MainFrm.NotImplemented; it sends no command.
        /// </summary>
        public void WriteFirmwareversion(Object sender, EventArgs e)
        {
            MainFrm.NotImplemented("WriteFirmwareversion()");
        }

        /// <summary>
        /// Same decoding as ReadFirmwareversion, for "?43", filling FirmwareLibs and FirmwareLibsF.
        /// Before sending, it checks FirmwareF against the 2.07 entry in fwsteps. While the
        /// firmware version is unread, FirmwareF is 0, so ReadFirmwareversion must have succeeded
        /// first or the query is refused with a log entry.
        /// </summary>
        public void ReadFirmwarelibsversion(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadFirmwarelibsversion(): Fehler im Befehl!");
                        return;
                    }
                    Single temp;
                    if (COMclass.hexarray2str(comargs.Answer).Length != 0)
                    {
                        string t = COMclass.hexarray2str(comargs.Answer);
                        t = t.Substring(t.IndexOf('_') + 1);
                        if (Single.TryParse(t, NumberStyles.Float, new CultureInfo("en-US"), out temp))
                        {
                            lock (LockParams)
                            {
                                _firmwarelibs = COMclass.hexarray2str(comargs.Answer);
                                _firmwarelibsF = temp;
                            }
                        }
                        else
                        {
                            Fehler.Enqueue(System.DateTime.Now + " Single.TryParse(Firmwarelibsversion) in " + _portname + "." + _address + ".ReadFirmwarelibsversion() schlug fehl!");
                            return;
                        }
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " hexarray2str(Answer) in " + _portname + "." + _address + ".ReadFirmwarelibsversion() schlug fehl!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadFirmwarelibsversion()!");
                    return;
                }
            }
            else
            {
                if (FirmwareF < NewImplementation("ReadFirmwarelibsversion"))
                {
                    Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + " kennt den Befehl ReadFirmwarelibsversion() nicht!");
                    return;
                }
                AskCOM(this, new cmdEventargs(_address, "?43", ReadFirmwarelibsversion));
            }
        }

        /// <summary>
        /// Only calls MainFrm.NotImplemented, as does WriteTemperatureResolution below.
        /// </summary>
        public void ReadTemperatureResolution(Object sender, EventArgs e)
        {
            MainFrm.NotImplemented("ReadTemperaturResolution()");
        }

        public void WriteTemperatureResolution(Object sender, EventArgs e)
        {
            MainFrm.NotImplemented("WriteTemperaturResolution()");
        }


        /// <summary>
        /// Sends "?23". The answer holds hex values in channel order, and the i-th value goes to
        /// Channels[i].IntegrationTime. Tokens of one character or less are skipped without a log
        /// entry. A token that fails hexvalue2int is logged, and the remaining tokens are still
        /// applied.
        /// </summary>
        public void ReadIntegrationTimes(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadIntegrationTimes(): Fehler im Befehl!");
                        return;
                    }
                    // Antwort analysieren
                    var strtintarray = comargs.Answer.Split();
                    // A count that differs from ChannelCount discards the whole answer, so no
                    // channel gets a partial update.
                    if (strtintarray.Count() != _channelcount)
                    {
                        Fehler.Enqueue(PortName + "." + Address + ".ReadIntegTimes(): Anzahl der Integrationszeiten stimmt nicht mit der Kanalzahl überein!");
                        return;
                    }
                    int temp;
                    for (byte i = 0; i < strtintarray.Count(); i++)
                    {
                        if (strtintarray[i].Length > 1)
                        {
                            if (!COMclass.hexvalue2int(strtintarray[i], out temp))
                            {
                                Fehler.Enqueue(System.DateTime.Now + " int-Parsen von _stritarray[" + i + "] in " + PortName + "." + Address + ".ReadIntegTimes() schlug fehl!");
                            }
                            else
                            {
                                Channels[i].IntegrationTime = temp;
                            }
                        }
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadIntegTimes()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?23", ReadIntegrationTimes));
            }
        }

        /// <summary>
        /// Only calls MainFrm.NotImplemented; it sends no command.
        /// </summary>
        public void WriteIntegrationTimes(Object sender, EventArgs e)
        {
            MainFrm.NotImplemented("WriteIntegrationTimes()");
        }

        /// <summary>
        /// Sends "?0F" and parses the answer as a decimal byte. Only 1 to 8 is kept. The value 0,
        /// values 9 to 255, text that is not a number, and values above 255 all set _channelcount
        /// to 0, which CheckInit reads as a reason to retry. Example: "4" stores 4, while "12"
        /// stores 0 and is logged.
        /// </summary>
        private void ReadCountChannels(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadCountChannels(): Fehler im Befehl!");
                        return;
                    }

                    try
                    {
                        // Convert.ToByte(string) parses decimal text with the current culture. It
                        // throws FormatException or OverflowException, and both are caught below.
                        byte chc = Convert.ToByte(comargs.Answer);
                        if (chc > 0 & chc < 9)
                        {
                            lock (LockParams)
                            {
                                _channelcount = chc;
                            }
                        }
                        else
                        {
                            Fehler.Enqueue(System.DateTime.Now + " channelcount=" + chc + " in " + _portname + "." + _address + ".ReadActiveChannels(): Wert größer als 8!");
                            lock (LockParams)
                            {
                                _channelcount = 0;
                            }
                        }
                    }
                    catch (FormatException)
                    {
                        lock (LockParams)
                        {
                            _channelcount = 0;
                        }
                        Fehler.Enqueue(System.DateTime.Now + " Convert.ToByte(" + comargs.Answer + ") in " + _portname + "." + _address + ".ReadActiveChannels(): FormatException!");
                    }
                    catch (OverflowException)
                    {
                        lock (LockParams)
                        {
                            _channelcount = 0;
                        }
                        Fehler.Enqueue(System.DateTime.Now + " _channelcount=Convert.ToByte(" + comargs.Answer + ") in " + _portname + "." + _address + ".ReadActiveChannels(): OverflowException!");
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadCountChannels()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?0F", ReadCountChannels));
            }
        }

        /// <summary>
        /// Sends "?10" and parses the mask with hexvalue2int. The value goes into both _activech
        /// and _setactivech, so later SetActiveChannel and SetInactiveChannel edits start from the
        /// module's real mask. Each channel then refreshes through Update_Active.
        /// </summary>
        public void ReadActiveChannels(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadActiveChannels(): Fehler im Befehl!");
                        return;
                    }
                    ushort temp;
                    // If parsing fails, both masks and the channel states stay unchanged, and only
                    // a log entry is written.
                    if (COMclass.hexvalue2int(comargs.Answer, out temp))
                    {
                        lock (LockParams)
                        {
                            _activech = temp;
                            _setactivech = temp;
                        }
                        foreach (var ch in Channels)
                        {
                            ch.Update_Active();
                        }
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " hexvalue2int in " + _portname + "." + _address + ".ReadActiveChannels() schlug fehl!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadActiveChannels()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?10", ReadActiveChannels));
            }
        }

        /// <summary>
        /// Sends the pending mask _setactivech as ":10 " followed by at least two hex digits;
        /// channels 1 and 3 give ":10 05". _activech takes over the pending mask only when the
        /// reply contains "*00".
        /// </summary>
        public void WriteActiveChannels(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    // The "*00" test comes before the "*FF"/null check, so an acknowledgement
                    // without payload still counts as success.
                    if (comargs.Error.Contains("*00"))
                    {
                        lock (LockParams)
                        {
                            _activech = _setactivech;
                        }
                    }
                    else if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteActiveChannels(): Fehler im Befehl!");
                        return;
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteActiveChannels(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".WriteActiveChannels()!");
                    return;
                }
            }
            else
            {
                ushort act;
                lock (LockParams)
                {
                    act = _setactivech;
                }
                AskCOM(this, new cmdEventargs(_address, ":10 " + act.ToString("X2"), WriteActiveChannels));
            }
        }

        /// <summary>
        /// Narrows the module to one channel. With a Channelclass sender, it saves the current mask
        /// in _chtoreact, records the one-bit mask and sends it; ChNr 3 gives 1 &lt;&lt; 2 = 0x04
        /// and ":10 04". The same method receives the answer with a COMclass sender, and on "*00"
        /// makes the one-bit mask current. ReactivateCh restores the saved mask.
        /// </summary>
        public void SingleActiveCh(Object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(Channelclass))
            {
                var Ch = (Channelclass)sender;
                lock (LockParams)
                {
                    _chtoreact = _activech;
                    // Convert.ToByte in the command text allows ChNr 1 to 8. For ChNr 9, 1 << 8 =
                    // 256 makes it throw OverflowException.
                    _singleactive = Convert.ToUInt16(1 << (Ch.ChNr - 1));
                }
                AskCOM(this, new cmdEventargs(_address, ":10 " + Convert.ToByte(1 << (Ch.ChNr - 1)).ToString("X2"), SingleActiveCh));
            }
            if (sender.GetType() == typeof(COMclass))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".SingleActiveCh(): Fehler im Befehl!");
                        return;
                    }
                    if (comargs.Error.Contains("*00"))
                    {
                        lock (LockParams)
                        {
                            _activech = _singleactive;
                        }
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".SingleActiveCh(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".SingleActiveCh()!");
                    return;
                }
            }
        }

        /// <summary>
        /// Sends the mask that SingleActiveCh saved in _chtoreact, using ":10". On "*00" that mask
        /// becomes current and _singleactive returns to 0. Without an earlier SingleActiveCh,
        /// _chtoreact is still 0 and ":10 00" is sent.
        /// </summary>
        public void ReactivateCh(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReactivateCh(): Fehler im Befehl!");
                        return;
                    }
                    if (comargs.Error.Contains("*00"))
                    {
                        lock (LockParams)
                        {
                            _activech = _chtoreact;
                            _singleactive = 0;
                        }
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReactivateCh(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReactivateCh()!");
                    return;
                }
            }
            else
            {
                ushort ch;
                lock (LockParams)
                {
                    ch = _chtoreact;
                }
                AskCOM(this, new cmdEventargs(_address, ":10 " + ch.ToString("X2"), ReactivateCh));
            }
        }

        /// <summary>
        /// Sends "?72". Answers longer than five characters are split into tokens, and each token
        /// is parsed as a decimal Int16 into _debugvars in order. A token that does not parse,
        /// including the empty tokens that doubled spaces produce, stores 0 in its slot and is
        /// logged. Shorter answers change nothing.
        /// </summary>
        public void ReadDebugvars(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadDebugvars(): Fehler im Befehl!");
                        return;
                    }
                    if (comargs.Answer.Length > 5)
                    {
                        byte cnt = 0;
                        string[] strarray = new string[16];
                        try
                        {
                            strarray = comargs.Answer.Split();
                        }
                        catch (ArgumentException) { }
                        foreach (var s in strarray)
                        {
                            Int16 temp;
                            try
                            {
                                temp = Convert.ToInt16(s);
                            }
                            catch (FormatException)
                            {
                                temp = 0;
                                Fehler.Enqueue(System.DateTime.Now + " _debugvars[" + cnt + "]=Convert.ToInt16 in " + _portname + "." + _address + ".ReadDebugvars(): Formatexception!");
                            }
                            catch (OverflowException)
                            {
                                temp = 0;
                                Fehler.Enqueue(System.DateTime.Now + " _debugvars[" + cnt + "]=Convert.ToInt16 in " + _portname + "." + _address + ".ReadDebugvars(): OverflowException!");
                            }
                            lock (LockParams)
                            {
                                _debugvars[cnt] = temp;
                            }
                            cnt++;
                        }
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadDebugvars()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?72", ReadDebugvars));
            }
        }

        /// <summary>
        /// Sends "?73" and checks that the answer parses with hexvalue2int. The parsed value is
        /// held only in the local variable, and a failed parse is logged.
        /// </summary>
        public void ReadLastEdge(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadLastEdge(): Fehler im Befehl!");
                        return;
                    }
                    short temp;
                    if (!COMclass.hexvalue2int(comargs.Answer, out temp))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " hexvalue2int() in " + _portname + "." + _address + ".ReadLastEdge() schlug fehl!");
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadLastEdge()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?73", ReadLastEdge));
            }
        }

        /// <summary>
        /// Sends "?80". The answer must be two hex tokens, maximum first and minimum second. A
        /// token that fails to parse is logged, but the limits are still replaced with whatever
        /// hexvalue2int wrote to its out value.
        /// </summary>
        public void ReadOperationTemperatureLimits(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadOperationTemperatureLimits(): Fehler im Befehl!");
                        return;
                    }

                    string[] strtemp = comargs.Answer.Split();
                    // Any token count other than two resets both limits to 0 before logging.
                    if (strtemp.Count() != 2)
                    {
                        lock (LockParams)
                        {
                            _optemp.Max = 0;
                            _optemp.Min = 0;
                        }
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadOperationTemperatureLimits(): Unbekannte Wert(Menge)!");
                        return;
                    }
                    Int16 max, min;
                    if (!COMclass.hexvalue2int(strtemp[0], out max))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " hexvalue2int(_optemp.max) in " + _portname + "." + _address + ".ReadOperationTemperaturLimits() schlug fehl!");
                    }
                    if (!COMclass.hexvalue2int(strtemp[1], out min))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " hexvalue2int(_optemp.min) in " + _portname + "." + _address + ".ReadOperationTemperaturLimits() schlug fehl!");
                    }
                    lock (LockParams)
                    {
                        _optemp = new maxmin_class<Int16>(max, min);
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadOperationTemperatureLimits()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?80", ReadOperationTemperatureLimits));
            }
        }

        /// <summary>
        /// Sends _optemp as decimal text, maximum before minimum; 80 and -10 give ":80 80 -10". The
        /// read side parses hex instead. A "*00" reply ends quietly, and anything else is logged.
        /// </summary>
        public void WriteOperationTemperatureLimits(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteOperationTemperatureLimits(): Fehler im Befehl!");
                        return;
                    }
                    if (comargs.Error.Contains("*00"))
                        return;
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteOperationTemperatureLimits(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".WriteOperationTemperatureLimits()!");
                    return;
                }
            }
            else
            {
                short min, max;
                lock (LockParams)
                {
                    max = _optemp.Max;
                    min = _optemp.Min;
                }
                AskCOM(this, new cmdEventargs(_address, ":80 " + max.ToString() + " " + min.ToString(), WriteOperationTemperatureLimits));
            }
        }

        /// <summary>
        /// Sends "?81". Two tokens are one range for the whole module, and every channel's
        /// ReadAnalogOutputRange gets the answer. Three tokens start with a hex channel number, and
        /// only the matching channel gets the answer. Any other count, a channel number that no
        /// channel has, or a "*FF" or empty answer adds ES_READANALOGOUTPUTRANGE, which CheckAnalog
        /// turns into HasAnalog false.
        /// </summary>
        public void ReadAnalogOutputRange(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        _moduleErrors.Add(ErrorState.ES_READANALOGOUTPUTRANGE);
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadAnalogOutputRange(): Fehler im Befehl!");
                        return;
                    }

                    string[] strtemp = comargs.Answer.Split();
                    int count = strtemp.Count();
                    if (count == 2)
                    {
                        foreach (var ch in Channels)
                        {
                            ch.ReadAnalogOutputRange(sender, comargs);
                        }
                        return;
                    }
                    else if (count == 3)
                    {
                        byte _chnr;
                        // The channel number token is hex, so "0A" stands for ChNr 10. A number
                        // that no channel has falls through to the reset and the flag below.
                        if (!COMclass.hexvalue2int(strtemp[0], out _chnr))
                        {
                            Fehler.Enqueue(System.DateTime.Now + " hexvalue2int(ChannelNr) in " + _portname + "." + _address + ".ReadAnalogOutputRange() schlug fehl!");
                            return;
                        }
                        var Ch = Channels.Find(C => C.ChNr == _chnr);
                        if (Ch != null)
                        {
                            Ch.ReadAnalogOutputRange(sender, comargs);
                            return;
                        }
                    }
                    lock (LockParams)
                    {
                        _analog.Max = 0;
                        _analog.Min = 0;
                    }
                    _moduleErrors.Add(ErrorState.ES_READANALOGOUTPUTRANGE);
                    Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadAnalogOutputRange(): Unbekannte Wert(Menge)!");
                    return;

                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadAnalogOutputRange()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?81", ReadAnalogOutputRange));
            }
        }

        /// <summary>
        /// Sends _setanalog, rounded to Int16, as four hex digits each, minimum first; 0 and 1000
        /// give ":81 0000 03E8". Negative values print in two's complement, so -1 becomes FFFF.
        /// SetAnalog must have been assigned first. Convert.ToInt16 throws OverflowException for
        /// values outside -32768 to 32767.
        /// </summary>
        public void WriteAnalogOutputRange(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteAnalogOutputRange(): Fehler im Befehl!");
                        return;
                    }
                    if (comargs.Error.Contains("*00"))
                    {
                        return;
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteAnalogOutputRange(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".WriteRelaisOutputRange()!");
                    return;
                }
            }
            else
            {
                Int16 min, max;
                lock (LockParams)
                {
                    max = Convert.ToInt16(_setanalog.Max);
                    min = Convert.ToInt16(_setanalog.Min);
                }
                AskCOM(this, new cmdEventargs(_address, ":81 " + min.ToString("X4") + " " + max.ToString("X4"), WriteAnalogOutputRange));
            }
        }

        /// <summary>
        /// Sends "?82". Two hex tokens, minimum first, give every channel a new ReadedRelais range.
        /// Three tokens start with a channel number, and the answer goes to that channel. Only a
        /// "*FF" or empty answer adds ES_READRELAISOUTPUTRANGE. An unexpected token count resets
        /// _relais to 0/0 and is logged without that flag, so CheckRelais then sets HasRelais true.
        /// </summary>
        public void ReadRelaisOutputRange(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Answer == null) | (comargs.Error.Contains("*FF")))
                    {
                        _moduleErrors.Add(ErrorState.ES_READRELAISOUTPUTRANGE);
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadRelaisOutputRange(): Fehler im Befehl!");
                        return;
                    }

                    string[] strtemp = comargs.Answer.Split();
                    int count = strtemp.Count();
                    if (count == 2)
                    {
                        Int16 min, max;
                        if (!COMclass.hexvalue2int(strtemp[1], out max))
                        {
                            Fehler.Enqueue(System.DateTime.Now + " hexvalue2int(_rls.max) in " + _portname + "." + _address + ".ReadRelaisOutputRange() schlug fehl!");
                        }
                        if (!COMclass.hexvalue2int(strtemp[0], out min))
                        {
                            Fehler.Enqueue(System.DateTime.Now + " hexvalue2int(_rls.min) in " + _portname + "." + _address + ".ReadRelaisOutputRange() schlug fehl!");
                        }
                        foreach (var ch in this.Channels)
                        {
                            // A separate maxmin_class instance is built for each channel, so no
                            // two channels share one range object.
                            ch.ReadedRelais = new maxmin_class<double>(Convert.ToDouble(max), Convert.ToDouble(min));
                        }
                        return;
                    }
                    else if (count == 3)
                    {
                        byte _chnr;
                        if (!COMclass.hexvalue2int(strtemp[0], out _chnr))
                        {
                            Fehler.Enqueue(System.DateTime.Now + " hexvalue2int(ChannelNr) in " + _portname + "." + _address + ".ReadRelaisOutputRange() schlug fehl!");
                            return;
                        }
                        var Ch = Channels.Find(C => C.ChNr == _chnr);
                        if (Ch != null)
                        {
                            Ch.ReadRelaisOutputRange(sender, comargs);
                            return;
                        }
                    }
                    lock (LockParams)
                    {
                        _relais.Max = 0;
                        _relais.Min = 0;
                    }
                    Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".ReadRelaisOutputRange(): Unbekannte Wert(Menge)!");
                    return;
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".ReadRelaisOutputRange()!");
                    return;
                }
            }
            else
            {
                AskCOM(this, new cmdEventargs(_address, "?82", ReadRelaisOutputRange));
            }
        }

        /// <summary>
        /// Works like WriteAnalogOutputRange, but with the command ":82" and the target in
        /// _setrelais, which SetRelais must have filled first.
        /// </summary>
        public void WriteRelaisOutputRange(Object sender, EventArgs e)
        {
            if ((sender != null) && (sender.GetType() == typeof(COMclass)))
            {
                COMEventArgs comargs = e as COMEventArgs;
                if (comargs.GotAnswer)
                {
                    if ((comargs.Error.Contains("*FF")) | (comargs.Answer == null))
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteRelaisOutputRange(): Fehler im Befehl!");
                        return;
                    }
                    if (comargs.Error.Contains("*00"))
                    {
                        return;
                    }
                    else
                    {
                        Fehler.Enqueue(System.DateTime.Now + " " + _portname + "." + _address + ".WriteRelaisOutputRange(): Unerwartete Antwort!");
                        return;
                    }
                }
                else
                {
                    Fehler.Enqueue(System.DateTime.Now + " Keine Antwort auf " + _portname + "." + _address + ".WriteRelaisOutputRange()!");
                    return;
                }
            }
            else
            {
                Int16 min, max;
                lock (LockParams)
                {
                    max = Convert.ToInt16(_setrelais.Max);
                    min = Convert.ToInt16(_setrelais.Min);
                }
                AskCOM(this, new cmdEventargs(_address, ":82 " + min.ToString("X4") + " " + max.ToString("X4"), WriteRelaisOutputRange));
            }
        }

        public Int32 TimeoutCnt
        {
            get { return this.mTimeoutsCnt; }
            set { this.mTimeoutsCnt = value; }
        }

        /// <summary>
        /// Runs as the follow-up of every init job and advances initstate. The blocks are plain ifs
        /// in order, so one call can pass through several states; a name that is found moves
        /// straight on to the channel-count test in the same call. Each retry queues a new job that
        /// carries CheckInit again. With _maxretry 5, the post-incremented counter allows the
        /// values 0 to 4, which means five retries after the first attempt before IS_FAILED.
        /// </summary>
        private void CheckInit(object sender, System.EventArgs e)
        {
            string name; int channelcnt;
            // Copies the values under LockParams, so the tests below see one consistent snapshot
            // of what the answer handlers wrote.
            lock (LockParams)
            {
                name = _modulename;
                channelcnt = _channelcount;
            }
            if (initstate == InitState.IS_CHECK_MODELNAME)
            {
                if (name.Length > 0)
                    initstate = InitState.IS_CHECK_CHCNT;
                else if (read_modelname_counter++ < _maxretry)
                {
                    Fehler.Enqueue(DateTime.Now + " " + _COM.PortName + " " + _address + " Versuch " + read_modelname_counter);
                    var job = new Jobclass(this, new JobEventArgs(true));
                    job.Job += ReadModelname;
                    job.visJob += CheckInit;
                    _COM.JobQueue.Enqueue(job);
                    _COM.JobPulse();
                    
                }
                else initstate = InitState.IS_FAILED;
            }
            if (initstate == InitState.IS_CHECK_CHCNT)
            {
                // Only ReadCountChannels writes _channelcount, and no such job has run before the
                // first pass. That pass therefore normally finds 0 and queues the first count
                // read.
                if (channelcnt > 0 && channelcnt < 9)
                    initstate = InitState.IS_INIT_OK;
                // ReadCountChannels stores 0 for every value outside 1 to 8, so 0 and 1 to 8 are
                // the only values seen here.
                if (channelcnt == 0)
                {
                    if (read_channelcnt_counter++ < _maxretry)
                    {
                        var job = new Jobclass(this, new JobEventArgs(true));
                        job.Job += ReadCountChannels;
                        job.visJob += CheckInit;
                        _COM.JobQueue.Enqueue(job);
                        _COM.JobPulse();
                    }
                    else initstate = InitState.IS_FAILED;
                }
            }
            // Success path. The handlers are registered before the follow-up reads are queued, so
            // their answers can be routed. The channels are built before any queued job uses
            // Channels[0].
            if (initstate == InitState.IS_INIT_OK)
            {
                InitOk = true;
                Initializing = false;
                Fehler.Enqueue(DateTime.Now + " " + _COM.PortName + " " + _address + " Kanalzahl gültig! (" + read_channelcnt_counter + ")");
                RegisterCommands();
                Channels = new List<Channelclass>();
                // ChNr starts at 1, which matches the bit n-1 mapping used by the mask code.
                for (byte i = 1; i <= channelcnt; i++)
                {
                    Channels.Add(new Channelclass(i, this));
                }
                visuals.Activate();
                var ucjob = new Jobclass(this, new JobEventArgs(false));
                ucjob.Job += ReadActiveChannels;
                ucjob.visJob += UpdateActiveChannels;
                ucjob = new Jobclass(this, new JobEventArgs(false));
                ucjob.Job += ReadSerialnumber;
                _COM.JobQueue.Enqueue(ucjob);
                ucjob = new Jobclass(this, new JobEventArgs(false));
                ucjob.Job += ReadFirmwareversion;
                _COM.JobQueue.Enqueue(ucjob);
                ucjob = new Jobclass(this, new JobEventArgs(false));
                ucjob.Job += ReadSerialnumber;
                _COM.JobQueue.Enqueue(ucjob);
                // The analog and relais reads carry CheckAnalog and CheckRelais, which turn any
                // error flag from the read into HasAnalog or HasRelais. The calibration read on
                // channel 1 carries CheckMultical.
                var job = new Jobclass(this, new JobEventArgs(true));
                job.Job += ReadAnalogOutputRange;
                job.visJob += CheckAnalog;
                _COM.JobQueue.Enqueue(job);
                job = new Jobclass(this, new JobEventArgs(true));
                job.Job += ReadRelaisOutputRange;
                job.visJob += CheckRelais;
                _COM.JobQueue.Enqueue(job);
                job = new Jobclass(this, new JobEventArgs(true));
                job.Job += Channels[0].ReadActiveCalibration;
                job.visJob += CheckMultical;
                _COM.JobQueue.Enqueue(job);
                Initializing = false;
                _COM.JobPulse();
            }
            // Init gives up here. Channels stays null, so the full handler set is never registered
            // and Dispose skips DeRegisterCommands.
            if (initstate == InitState.IS_FAILED)
            {
                InitOk = false;
                Initializing = false;
            }
        }

        /// <summary>
        /// Jobs that the temperature timer enqueues again on every tick. ShownTemperatures swaps
        /// the averaged and live entries in this list.
        /// </summary>
        private List<Jobclass> ReadTempJobs = new List<Jobclass>();
        /// <summary>
        /// When false, the next timer tick stops polling and does not restart the timer.
        /// </summary>
        private bool _enabled = true;

        /// <summary>
        /// Pending channel mask. SetActiveChannel and SetInactiveChannel edit it bit by bit, and
        /// WriteActiveChannels sends it. It starts as 0xff, all eight channels, until
        /// ReadActiveChannels copies in the module's mask.
        /// </summary>
        private ushort _setactivech = 0xff;
        /// <summary>
        /// Number of extra attempts CheckInit allows for the model name and, separately, for the
        /// channel count.
        /// </summary>
        private byte _maxretry = 5;

        /// <summary>
        /// Standard dispose pattern: the work runs in Dispose(true), and finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        /// <summary>
        /// Runs once, guarded by disposed. The timer is disposed first, so no further tick enqueues
        /// jobs for this module. The init handlers are always removed; the full set is removed only
        /// when Channels exists, which is the case in which CheckInit registered them.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                timerUpdateTemperatures.Dispose();
                DeRegisterInitCommands();
                if (Channels != null)
                {
                    DeRegisterCommands();
                    foreach (var ch in Channels)
                    {
                        ch.Dispose();
                    }
                    Channels.Clear();
                }
                visuals.Dispose();
            }
            disposed = true;
        }

        /// <summary>
        /// Follow-up of the relais range read. If ES_READRELAISOUTPUTRANGE is present, HasRelais
        /// becomes false; otherwise it becomes true. The bag is rebuilt without that flag so a
        /// later read starts clean, and other flags are kept.
        /// </summary>
        private void CheckRelais(object sender, EventArgs e)
        {
            if (_moduleErrors.Contains(ErrorState.ES_READRELAISOUTPUTRANGE))
            {
                lock (LockParams)
                {
                    _hasrelais = false;
                }
                _moduleErrors = new ConcurrentBag<ErrorState>(_moduleErrors.Where(E => E != ErrorState.ES_READRELAISOUTPUTRANGE));
            }
            else
            { lock (LockParams) { _hasrelais = true; } }
        }

        /// <summary>
        /// Works like CheckRelais, but for the analog flag and HasAnalog.
        /// </summary>
        private void CheckAnalog(object sender, EventArgs e)
        {
            if (_moduleErrors.Contains(ErrorState.ES_READANALOGOUTPUTRANGE))
            {
                lock (LockParams)
                {
                    _hasanalog = false;
                }
                _moduleErrors = new ConcurrentBag<ErrorState>(_moduleErrors.Where(E => E != ErrorState.ES_READANALOGOUTPUTRANGE));
            }
            else
            { lock (LockParams) { _hasanalog = true; } }
        }

        /// <summary>
        /// Sets HasMultical when channel 1 reports a calibration number above 0. Nothing here ever
        /// resets it to false.
        /// </summary>
        public void CheckMultical(object sender, EventArgs e)
        {
            if (Channels[0].ReadedCaliNr > 0)
                HasMultical = true;
        }

        /// <summary>
        /// Adds the sender channel's bit to the pending mask; ChNr 2 ORs in 0x02. With UpdateNow,
        /// the mask is written at once through WriteActiveChannels, followed by
        /// UpdateActiveChannels. Otherwise several channels can be changed first and sent together
        /// later.
        /// </summary>
        public void SetActiveChannel(object sender, ChannelEventArgs e)
        {
            lock (LockCom)
            {
                _setactivech |= Convert.ToUInt16(1 << ((sender as Channelclass).ChNr - 1));
            }
            if (e.UpdateNow)
            {
                Jobclass job = new Jobclass(this, new JobEventArgs(true));
                job.Job += WriteActiveChannels;
                job.visJob += UpdateActiveChannels;
                _COM.JobQueue.Enqueue(job);
                _COM.JobPulse();
            }
        }

        /// <summary>
        /// Clears the sender channel's bit; ChNr 2 turns 0x07 into 0x05. Sending follows the same
        /// UpdateNow rule as SetActiveChannel.
        /// </summary>
        public void SetInactiveChannel(object sender, ChannelEventArgs e)
        {
            lock (LockCom)
            {
                _setactivech &= (ushort)~(1 << ((sender as Channelclass).ChNr - 1));
            }
            if (e.UpdateNow)
            {
                Jobclass job = new Jobclass(this, new JobEventArgs(true));
                job.Job += WriteActiveChannels;
                job.visJob += UpdateActiveChannels;
                _COM.JobQueue.Enqueue(job);
                _COM.JobPulse();
            }
        }

        /// <summary>
        /// Applies the confirmed mask _activech, not the pending one, to the channel controls. With
        /// 0x05, channels 1 and 3 are enabled and the rest are disabled; each channel then runs
        /// Update_Active.
        /// </summary>
        public void UpdateActiveChannels(object sender, EventArgs e)
        {
            foreach (var ch in Channels)
            {
                if ((1 << (ch.ChNr - 1) & _activech) == (1 << (ch.ChNr - 1)))
                    ch.visuals.Enabled = true;
                else
                    ch.visuals.Enabled = false;
                ch.Update_Active();
            }
        }

        /// <summary>
        /// Stopping the timer while jobs are enqueued means ticks never overlap, and the next
        /// interval counts from after queuing. Returning early when Enabled is false leaves the
        /// timer stopped until Start is called.
        /// </summary>
        private void timerUpdateTemperatures_Tick(object sender, EventArgs e)
        {
            timerUpdateTemperatures.Stop();
            if (!_enabled) return;
            // The same Jobclass objects are enqueued again on every tick; no new ones are created.
            foreach (Jobclass Job in ReadTempJobs)
            {
                _COM.JobQueue.Enqueue(Job);
            }
            _COM.JobPulse();
            timerUpdateTemperatures.Start();
        }

        /// <summary>
        /// Raises Started and then begins polling. A WinForms timer first ticks after one full
        /// interval, so the first temperature jobs are queued only then.
        /// </summary>
        public void Start(Object sender, EventArgs e)
        {
            Started(this, null);
            timerUpdateTemperatures.Start();
        }

        /// <summary>
        /// Raises Stopped and then halts polling. Jobs already in the queue are not removed.
        /// </summary>
        public void Stop(Object sender, EventArgs e)
        {
            Stopped(this, null);
            timerUpdateTemperatures.Stop();
        }

        /// <summary>
        /// Appends channels, starting at index 0, up to the stored channel count. It adds to
        /// Channels, so the list must already exist.
        /// </summary>
        private void InitChannels()
        {
            Int32 _chancount;
            lock (LockParams)
            {
                _chancount = _channelcount;
            }
            for (byte i = 0; i < _chancount; i++)
            {
                Channels.Add(new Channelclass(i, this));
            }
        }

        /// <summary>
        /// Returns the channel whose ChNr matches, or null. First throws InvalidOperationException
        /// when nothing matches and ArgumentNullException while Channels is still null, and both
        /// are mapped to null.
        /// </summary>
        public Channelclass ChannelByNr(byte ChannelNr)
        {
            try
            {
                return Channels.First(C => C.ChNr == ChannelNr);
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        // Properties
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Like most getters below, it copies the field under LockParams, the same lock the answer
        /// handlers write with.
        /// </summary>
        public string PortName
        {
            get
            {
                string pname;
                lock (LockParams)
                {
                    pname = _portname;
                }
                return pname;
            }
        }

        public string Name
        {
            get
            {
                string name;
                lock (LockParams)
                {
                    name = _modulename;
                }
                return name;
            }
        }

        public string Serial
        {
            get
            {
                string serial;
                lock (LockParams)
                {
                    serial = _serialnum;
                }
                return serial;
            }
        }

        public string Firmware
        {
            get
            {
                string tmp;
                lock (LockParams)
                {
                    tmp = _firmware;
                }
                return tmp;
            }
        }

        public float FirmwareF
        {
            get
            {
                float tmp;
                lock (LockParams)
                {
                    tmp = _firmwareF;
                }
                return tmp;
            }
        }

        public string FirmwareLibs
        {
            get
            {
                string tmp;
                lock (LockParams)
                {
                    tmp = _firmwarelibs;
                }
                return tmp;
            }
        }

        public float FirmwareLibsF
        {
            get
            {
                float tmp;
                lock (LockParams)
                {
                    tmp = _firmwarelibsF;
                }
                return tmp;
            }
        }

        public string Address
        {
            get
            {
                string address;
                lock (LockParams)
                {
                    address = _address;
                }
                return address;
            }
        }

        public Byte ChannelCount
        {
            get
            {
                byte count;
                lock (LockParams)
                {
                    count = _channelcount;
                }
                return count;
            }
        }

        public UInt16 Active
        {
            get
            {
                return _activech;
            }
        }

        public ShownTemp_t ShownTemperatures
        {
            get
            {
                ShownTemp_t tmp;
                lock (LockParams)
                {
                    tmp = _showntemp;
                }
                return tmp;
            }

            // Changing the mode pauses polling, swaps the polling job, and restarts polling only
            // if the timer was running. The other mode's job is removed by passing a new Jobclass
            // that carries only its name, so List.Remove finds the entry only if Jobclass equality
            // compares by Name.
            set
            {
                bool timerenabled = timerUpdateTemperatures.Enabled;
                timerUpdateTemperatures.Stop();
                lock (LockParams)
                {
                    _showntemp = value;
                }
                var job = new Jobclass(this, new JobEventArgs(true));
                switch (value)
                {
                    case ShownTemp_t.ST_AVERAGED:
                        job.Job += ReadAveragedTemperatures;
                        job.Name = "averagedModuleTemps";
                        ReadTempJobs.Remove(new Jobclass { Name = "liveModuleTemps" });
                        break;
                    case ShownTemp_t.ST_LIVE:
                        job.Job += ReadTemperatures;
                        job.Name = "liveModuleTemps";
                        ReadTempJobs.Remove(new Jobclass { Name = "averagedModuleTemps" });
                        break;
                    // Reached only for values outside the two enum members, such as a cast number.
                    // The unused job is disposed and the method returns without restarting the
                    // timer.
                    default:
                        job.Dispose();
                        return;
                }
                job.visJob += visuals.UpdateTemperatures;
                ReadTempJobs.Add(job);
                if (timerenabled) timerUpdateTemperatures.Start();
            }
        }

        public byte ModuleNb
        {
            get
            {
                byte nb;
                lock (LockParams)
                {
                    nb = _modulenb;
                }
                return nb;
            }
        }

        /// <summary>
        /// Guarded by LockCom. CheckInit reads _maxretry directly, without the lock.
        /// </summary>
        public Byte MaxRetry
        {
            get
            {
                byte max;
                lock (LockCom)
                {
                    max = _maxretry;
                }
                return max;
            }
            set
            {
                lock (LockCom)
                {
                    _maxretry = value;
                }
            }
        }

        public Boolean HasAnalog
        {
            get
            {
                bool tmp;
                lock (LockParams)
                {
                    tmp = _hasanalog;
                }
                return tmp;
            }
        }

        /// <summary>
        /// Write-only; it must be set before WriteAnalogOutputRange sends.
        /// </summary>
        public maxmin_class<double> SetAnalog
        {
            set
            {
                lock (LockParams)
                {
                    _setanalog = value;
                }
            }
        }

        public Boolean HasRelais
        {
            get
            {
                bool tmp;
                lock (LockParams)
                {
                    tmp = _hasrelais;
                }
                return tmp;
            }
        }

        /// <summary>
        /// Write-only; it must be set before WriteRelaisOutputRange sends.
        /// </summary>
        public maxmin_class<double> SetRelais
        {
            set
            {
                lock (LockParams)
                {
                    _setrelais = value;
                }
            }
        }

        /// <summary>
        /// Only CheckMultical sets it.
        /// </summary>
        public bool HasMultical
        {
            get { lock (LockParams) { return _hasMultical; } }
            private set { lock (LockParams) { _hasMultical = value; } }
        }

        /// <summary>
        /// Mask written by SingleActiveCh; it is 0 again after ReactivateCh succeeds.
        /// </summary>
        public UInt16 SingleActive
        {
            get { lock (LockParams) { return _singleactive; } }
            private set { lock (LockParams) { _singleactive = value; } }
        }

        /// <summary>
        /// Milliseconds between temperature polls; 2500 unless changed.
        /// </summary>
        public int TemperatureUpdateInterval
        {
            get { return this.timerUpdateTemperatures.Interval; }
            set { this.timerUpdateTemperatures.Interval = value; }
        }

        public COMclass COM { get { return _COM; } }

        /// <summary>
        /// Reading returns the flag and clears it. A raised error therefore reads true once and
        /// then false until it is set again.
        /// </summary>
        public Boolean COMError
        {
            get
            {
                lock (LockCom)
                {
                    if (_comerror)
                    {
                        _comerror = false;
                        return true;
                    }
                    else
                        return false;
                }
            }
            set
            {
                lock (LockCom)
                {
                    _comerror = value;
                }
            }
        }

        /// <summary>
        /// True only once CheckInit has reached IS_INIT_OK.
        /// </summary>
        public Boolean InitOk { get; private set; }

        /// <summary>
        /// True from construction until CheckInit reaches IS_INIT_OK or IS_FAILED.
        /// </summary>
        public Boolean Initializing { get; private set; }
    }
}

/*
 * Edits and reads back the parameters of one measurement channel: analog and relay output limits,
 * temperature offset, averaging count and, on modules that support it, the active calibration
 * number. Each field has a Changed handler, a Read handler and an Update handler. The Changed
 * handler hands a valid value to the Channel object and sets a pending flag. The Read handler,
 * started by a mouse double-click, queues a read job, and that job's visJob calls the Update
 * handler to show the value read back. btnSetChanges_Click turns every pending flag into a write
 * job followed by a read job on the module's JobQueue, and SetChannel must be called first because
 * nearly every handler works through Channel. Context menu entries copy one field's value to all
 * channels of the module, or of every module on the same COM, and then refresh that field on every
 * page in the parent FModuleProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using zaltaVia;

namespace AlreTia.ModuleProperties
{
    public partial class UCChannelProperties : UserControl
    {
        /// <summary>
        /// Only SetChannel assigns this. The Read, Changed, Update and write paths all dereference
        /// it, so SetChannel has to run before user input or a queued job reaches them.
        /// </summary>
        public Devices.Channelclass Channel { get; private set; }
        /// <summary>
        /// Hides UserControl.Text and forwards to the group box caption, so the frame title shows
        /// the channel (designer default "Kanal").
        /// </summary>
        new public string Text { get { return gBChannel.Text; } set { gBChannel.Text = value; } }

        /// <summary>
        /// One pending flag per parameter. A Changed handler sets it to the result of LimitOK; the
        /// Written and Update handlers and SetChannel clear it. btnSetChanges_Click queues writes
        /// only for flags that are still true.
        /// </summary>
        bool analog_Update_waiting = false;
        bool relais_Update_waiting = false;
        bool toffset_Update_waiting = false;
        bool average_Update_waiting = false;
        bool calinr_Update_waiting = false;

        /// <summary>
        /// Holds the jobs btnSetChanges_Click builds until PutParameterJobsInJobQueue queues them.
        /// Clean disposes whatever is still in it when the control is disposed.
        /// </summary>
        List<syteNix.Jobclass> ParameterJobs = new List<syteNix.Jobclass>();       
        List<classTimedJobs> TimedJobs = new List<classTimedJobs>();

        /// <summary>
        /// Unterseite für Parameter eines Kanals                
        /// Übernahme für weitere Kanäle über das Kontextmenü.
        /// Lesen erfolgt über Maus - DoubleClick
        /// </summary>
        public UCChannelProperties()
        {
            // Creates the child controls and wires their events, so it must come before any of the
            // property settings below.
            InitializeComponent();

            uc2Analog.AutomaticCorrection = false;
            uc2Analog.AllowEqual = false;
            uc2Analog.DecimalPlaces = 0;
            // maxmin_class takes (max, min), the same order uc2Analog_Update uses with Max and
            // Min, so this bounds the limits to -200..300.
            uc2Analog.SetAbsoluteLimits(new maxmin_class<double>(300, -200));

            uc2Relais.AutomaticCorrection = false;
            uc2Relais.AllowEqual = false;
            uc2Relais.DecimalPlaces = 0;
            uc2Relais.SetAbsoluteLimits(new maxmin_class<double>(300, -200));

            uc1TempOffset.Text = "Temperatur-Offset";
            uc1TempOffset.SetAbsoluteLimits(new maxmin_class<double>(300, -200));

            uc1Averaging.Text = "Mittelwert aus";
            // An averaging count between 2 and 20; the designer default of 4 lies inside this
            // range.
            uc1Averaging.SetAbsoluteLimits(new maxmin_class<double>(20, 2));

            uc1CaliNr.Text = "Kalibrierung";

            // Places averaging directly right of the offset field and calibration right of
            // averaging. With the designer sizes unchanged, the offset field at Left 7 and Width
            // 102 ends at 109, so averaging moves from 159 to 109 and, with Width 86, calibration
            // starts at 195.
            Layout(null, null);

            uc2Analog.ContextMenu = new ContextMenu();
            uc2Analog.ContextMenuStrip = new ContextMenuStrip();
            // The menu gets the control's Name because SetValuesForModule and SetValuesForDevice
            // read MenuItem.Parent.Name to decide which field was right-clicked. Renaming a
            // control therefore also requires changing the case labels there.
            uc2Analog.ContextMenu.Name = uc2Analog.Name;
            uc2Analog.ContextMenu.MenuItems.Add("Analogwerte:");
            uc2Analog.ContextMenu.MenuItems.Add("für dieses Modul übernehmen", SetValuesForModule);
            uc2Analog.ContextMenu.MenuItems.Add("für dieses Gerät übernehmen", SetValuesForDevice);

            uc2Relais.ContextMenu = new ContextMenu();
            uc2Relais.ContextMenuStrip = new ContextMenuStrip();
            uc2Relais.ContextMenu.Name = uc2Relais.Name;
            uc2Relais.ContextMenu.MenuItems.Add("Relaiswerte:");
            // The first entry serves as a heading; disabling it keeps it from being clicked like
            // the copy entries below.
            uc2Relais.ContextMenu.MenuItems[0].Enabled = false;
            uc2Relais.ContextMenu.MenuItems.Add("für dieses Modul übernehmen", SetValuesForModule);
            uc2Relais.ContextMenu.MenuItems.Add("für dieses Gerät übernehmen", SetValuesForDevice);

            uc1TempOffset.ContextMenu = new ContextMenu();
            uc1TempOffset.ContextMenuStrip = new ContextMenuStrip();
            uc1TempOffset.ContextMenu.Name = uc1TempOffset.Name;
            uc1TempOffset.ContextMenu.MenuItems.Add("Temperatur-Offset:");
            uc1TempOffset.ContextMenu.MenuItems[0].Enabled = false;
            uc1TempOffset.ContextMenu.MenuItems.Add("für dieses Modul übernehmen", SetValuesForModule);
            uc1TempOffset.ContextMenu.MenuItems.Add("für dieses Gerät übernehmen", SetValuesForDevice);

            uc1Averaging.ContextMenu = new ContextMenu();
            uc1Averaging.ContextMenuStrip = new ContextMenuStrip();
            uc1Averaging.ContextMenu.Name = uc1Averaging.Name;
            uc1Averaging.ContextMenu.MenuItems.Add("Mittelwertbildung:");
            uc1Averaging.ContextMenu.MenuItems[0].Enabled = false;
            uc1Averaging.ContextMenu.MenuItems.Add("für dieses Modul übernehmen", SetValuesForModule);
            uc1Averaging.ContextMenu.MenuItems.Add("für dieses Gerät übernehmen", SetValuesForDevice);

            // Ties disposal of the control to disposing any jobs still held in ParameterJobs.
            Disposed += new EventHandler(Clean);
        }

        /// <summary>
        /// Public so it can also be called directly. It has the EventHandler signature so it can
        /// serve as the Disposed handler.
        /// </summary>
        public void Clean(object sender, EventArgs e)
        {
            foreach (syteNix.Jobclass job in ParameterJobs)
            {
                job.Dispose();
            }
            // Emptying the list keeps a later btnSetChanges_Click from re-queuing or touching
            // disposed jobs.
            ParameterJobs.Clear();
        }

        /// <summary>
        /// Neuen Kanal ins Konfigfenster übernehmen/aktuallisieren
        /// </summary>
        /// <param name="Ch"></param>
        public void SetChannel(Devices.Channelclass Ch)
        {
            // Pending flags are reset right after the switch, so an edit made on the previous
            // channel is never written to this one.
            Channel = Ch;
            // Changes not yet written belong to the channel shown before.
            analog_Update_waiting = relais_Update_waiting = toffset_Update_waiting = average_Update_waiting = calinr_Update_waiting = false;

            // Everything is disabled first; each Update handler re-enables its own field, and the
            // buttons come back only through enableButtonsJob.
            ClearDisplay();

            // For example, ChNr 3 and Name "Probe" give "Kanal 3 / Probe"; "D1" pads to at least
            // one digit, so it never adds a leading zero.
            Text = "Kanal " + Channel.ChNr.ToString("D1") + " / " + Channel.Name;

            #region Werte des Kanals aus dem Gerät lesen
            // A module without analog outputs gets no read, and the field stays disabled because
            // no Update runs for it.
            if (Channel.Module.HasAnalog)
                uc2Analog_Read(Channel, null);
            else
                uc2Analog.Enabled = false;
            if (Channel.Module.HasRelais)
                uc2Relais_Read(Channel, null);
            else
                uc2Relais.Enabled = false;

            uc1TempOffset_Read(Channel, null);
            uc1Averaging_Read(Channel, null);
            // The calibration field appears only on modules that report HasMultical, and only then
            // is its two-stage read started.
            if (Channel.Module.HasMultical)
            {
                uc1CaliNr.Visible = true;
                uc1CaliNr_Read(Channel, null);
            }
            else
                uc1CaliNr.Visible = false;

            #region  Buttons nach dem Lesen aktivieren
            // Queued after every read job of this method, so the two buttons are enabled by this
            // job's visJob, not before. Unlike the Read handlers, it is enqueued without its own
            // JobPulse call.
            syteNix.Jobclass enableButtonsJob = new syteNix.Jobclass(Channel, new syteNix.JobEventArgs(true));
            enableButtonsJob.visJob += new EventHandler<EventArgs>(btnSetChanges_Enable);
            enableButtonsJob.visJob += new EventHandler<EventArgs>(btnActivate_Update);
            // In this file JobEventArgs(true) is passed exactly for jobs that carry visJob
            // handlers, and false for jobs that only run Job handlers.
            Channel.Module.COM.JobQueue.Enqueue(enableButtonsJob);
            #endregion

            #endregion
        }       

        /// <summary>
        /// Left of each field is set from Right of the one before it, so the order offset,
        /// averaging, calibration must stay as coded.
        /// </summary>
        public void Layout(object sender, EventArgs e)       
        {
            uc1Averaging.Left = uc1TempOffset.Right;
            uc1CaliNr.Left = uc1Averaging.Right;
        }

        #region Analogout
        /// <summary>
        /// The assignment inside the condition is deliberate: the flag takes LimitOK's result, and
        /// SetAnalog runs only when the limits are valid. Nothing goes to the device here; the
        /// write is queued when btnSetChanges_Click finds the flag set.
        /// </summary>
        public void uc2Analog_Changed(object sender, EventArgs e)
        {
            if (analog_Update_waiting = uc2Analog.LimitOK)
                Channel.SetAnalog(uc2Analog.Limits);
        }

        /// <summary>
        /// Runs as visJob of the write job built in btnSetChanges_Click.
        /// </summary>
        public void uc2Analog_Written(object sender, EventArgs e)
        {
            analog_Update_waiting = false;
        }

        /// <summary>
        /// Builds but does not queue the job; uc2Analog_Read queues it at once, while
        /// btnSetChanges_Click appends it after the write job.
        /// </summary>
        syteNix.Jobclass uc2Analog_ReadJob()
        {
            syteNix.Jobclass ReadJobAnalog = new syteNix.Jobclass(Channel, new syteNix.JobEventArgs(true));
            // Firmware at or above the version returned for "ReadAnalogOutputRange" reads through
            // the channel. Older firmware uses the module-level reader instead.
            if (Channel.Module.FirmwareF >= Channel.Module.NewImplementation("ReadAnalogOutputRange"))
                ReadJobAnalog.Job += new EventHandler<EventArgs>(Channel.ReadAnalogOutputRange);

            else ReadJobAnalog.Job += new EventHandler<EventArgs>(Channel.Module.ReadAnalogOutputRange);

            // The visual step shows the result; it runs only when this job's visJob handlers are
            // invoked.
            ReadJobAnalog.visJob += new EventHandler<EventArgs>(uc2Analog_Update);
            return ReadJobAnalog;
        }

        /// <summary>
        /// Gelesene Analog-Werte in der Limit-Anzeige darstellen
        /// </summary>
        public void uc2Analog_Update(object sender, EventArgs e)
        {
            // Copies the values the read job stored in ReadedAnalog into the control, again in
            // (max, min) order.
            uc2Analog.Limits = new maxmin_class<double>(Channel.ReadedAnalog.Max, Channel.ReadedAnalog.Min);
            
            // Re-enables the field only on modules with analog outputs, so on others it stays off
            // after a refresh from a sibling page.
            uc2Analog.Enabled = Channel.Module.HasAnalog;

            analog_Update_waiting = false;
        }

        /// <summary>
        /// sender and e are ignored, which lets SetChannel call this with (Channel, null) as well
        /// as the double-click event.
        /// </summary>
        private void uc2Analog_Read(object sender, MouseEventArgs e)
        {
            uc2Analog.Enabled = false;
            Channel.Module.COM.JobQueue.Enqueue(uc2Analog_ReadJob());
            // The field stays disabled from here until uc2Analog_Update runs for this job.
            Channel.Module.COM.JobPulse();
        }
        #endregion Analogout

        #region Relaisout
        /// <summary>
        /// Same pattern as the analog limits: the flag records whether the relay limits are valid,
        /// and SetRelais receives them only in that case.
        /// </summary>
        public void uc2Relais_Changed(object sender, EventArgs e)
        {
            if (relais_Update_waiting = uc2Relais.LimitOK)
                Channel.SetRelais(uc2Relais.Limits);
        }
        
        private void uc2Relais_Written(object sender, EventArgs e)
        {
            relais_Update_waiting = false;
        }

        /// <summary>
        /// Same firmware switch as the analog read, keyed on "ReadRelaisOutputRange".
        /// </summary>
        syteNix.Jobclass uc2Relais_ReadJob()
        {
            syteNix.Jobclass ReadJobRelais = new syteNix.Jobclass(Channel, new syteNix.JobEventArgs(true));
            if (Channel.Module.FirmwareF >= Channel.Module.NewImplementation("ReadRelaisOutputRange"))
                ReadJobRelais.Job += new EventHandler<EventArgs>(Channel.ReadRelaisOutputRange);
            else ReadJobRelais.Job += new EventHandler<EventArgs>(Channel.Module.ReadRelaisOutputRange);

            ReadJobRelais.visJob += new EventHandler<EventArgs>(uc2Relais_Update);
            return ReadJobRelais;
        }

        /// <summary>
        /// Shows ReadedRelais in (max, min) order and clears the relay pending flag.
        /// </summary>
        public void uc2Relais_Update(object sender, EventArgs e)
        {
            uc2Relais.Limits = new maxmin_class<double>(Channel.ReadedRelais.Max, Channel.ReadedRelais.Min);

            // Stays disabled on modules without relays even when called for every page after a
            // copy.
            uc2Relais.Enabled = Channel.Module.HasRelais;
            relais_Update_waiting = false;
        }

        /// <summary>
        /// Disables the field until the queued read job's visJob calls uc2Relais_Update.
        /// </summary>
        private void uc2Relais_Read(object sender, MouseEventArgs e)
        {
            uc2Relais.Enabled = false;
            Channel.Module.COM.JobQueue.Enqueue(uc2Relais_ReadJob());
            Channel.Module.COM.JobPulse();
        }
        #endregion Relaisout

        #region TempOffset
        /// <summary>
        /// Fired by Leave, so the value is taken when focus leaves the field. Convert.ToSingle
        /// narrows the double, for example 1.25 stays 1.25 as a float.
        /// </summary>
        public void uc1TempOffset_Changed(object sender, EventArgs e)
        {
            if (toffset_Update_waiting = uc1TempOffset.LimitOK)
                Channel.SetTempOffset =Convert.ToSingle( uc1TempOffset.Value) ;
        }

        private void uc1TempOffset_Written(object sender, EventArgs e)
        {
            toffset_Update_waiting = false;
        }

        syteNix.Jobclass uc1TempOffset_ReadJob()
        {
            syteNix.Jobclass ReadJobTempOffset = new syteNix.Jobclass(Channel, new syteNix.JobEventArgs(true));
            ReadJobTempOffset.Job += new EventHandler<EventArgs>(Channel.ReadTemperatureOffset);
            ReadJobTempOffset.visJob += new EventHandler<EventArgs>(uc1TempOffset_Update);
            return ReadJobTempOffset;
        }

        /// <summary>
        /// Shows the offset read back, re-enables the field and drops any pending offset change.
        /// </summary>
        public void uc1TempOffset_Update(object sender, EventArgs e)
        {
            uc1TempOffset.Value = Channel.ReadedTempOffset;
            uc1TempOffset.Enabled = true;
            toffset_Update_waiting = false;
        }

        /// <summary>
        /// Same disable, enqueue and pulse sequence as the other Read handlers.
        /// </summary>
        private void uc1TempOffset_Read(object sender, MouseEventArgs e)
        {
            uc1TempOffset.Enabled = false;
            Channel.Module.COM.JobQueue.Enqueue(uc1TempOffset_ReadJob());
            Channel.Module.COM.JobPulse();
        }
        #endregion TempOffset

        #region Average
        /// <summary>
        /// Convert.ToInt16 rounds half to even, so a typed 4.5 becomes 4 and 5.5 becomes 6 before
        /// SetAverage receives it.
        /// </summary>
        public void uc1Averaging_Changed(object sender, EventArgs e)
        {
            if (average_Update_waiting = uc1Averaging.LimitOK)
                Channel.SetAverage = Convert.ToInt16 (uc1Averaging.Value );
        }

        private void uc1Averaging_Written(object sender, EventArgs e)
        {
            average_Update_waiting = false;
        }

        syteNix.Jobclass uc1Averaging_ReadJob()
        {
            syteNix.Jobclass ReadJobAverage = new syteNix.Jobclass(Channel, new syteNix.JobEventArgs(true));
            ReadJobAverage.Job += new EventHandler<EventArgs>(Channel.ReadTemperatureAveraging);
            ReadJobAverage.visJob += new EventHandler<EventArgs>(uc1Averaging_Update);
            return ReadJobAverage;
        }

        /// <summary>
        /// Besides setting Value, this forces a repaint with Invalidate, which only the averaging
        /// field does here.
        /// </summary>
        public void uc1Averaging_Update(object sender, EventArgs e)
        {
            uc1Averaging.Value = Channel.ReadedAverage;
            uc1Averaging.Enabled = true;
            // Requests a repaint of the field after its value and enabled state have been set.
            uc1Averaging.Invalidate();
            average_Update_waiting = false;
        }
        private void uc1Averaging_Read(object sender, MouseEventArgs e)
        {
            uc1Averaging.Enabled = false;
            Channel.Module.COM.JobQueue.Enqueue(uc1Averaging_ReadJob());
            Channel.Module.COM.JobPulse();
        }
        #endregion Average

        #region Calibration------------------------------
        /// <summary>
        /// Same Int16 rounding as the averaging field applies to the calibration number.
        /// </summary>
        public void uc1CaliNr_Changed(object sender, EventArgs e)
        {
            if (calinr_Update_waiting = uc1CaliNr.LimitOK)
                Channel.SetCaliNr = Convert.ToInt16(uc1CaliNr.Value);
        }

        private void uc1CaliNr_Written(object sender, EventArgs e)
        {
            calinr_Update_waiting = false;
        }

        /// <summary>
        /// Runs as a Job handler of the first-stage job from uc1CaliNr_ReadJob, so the second stage
        /// is only built once that job is being processed.
        /// </summary>
        private void uc1CaliNr_CreateTimedJob(object sender, EventArgs e)
        {
            syteNix.Jobclass ReadJobCALINR = new syteNix.Jobclass(Channel, new syteNix.JobEventArgs(true));
            ReadJobCALINR.Job += new EventHandler<EventArgs>(Channel.ReadActiveCalibration);
            // Multicast handlers run in the order added: ReadActiveCalibration first, then
            // ReactivateCh, then uc1CaliNr_Update as the visual step.
            ReadJobCALINR.Job += new EventHandler<EventArgs>(Channel.Module.ReactivateCh);
            ReadJobCALINR.visJob += new EventHandler<EventArgs>(uc1CaliNr_Update);

            // Wraps the second stage in classTimedJobs with 300, the same value used for the
            // averaging read-back. Its TimeforJob event is wired to JobPulse.
            classTimedJobs TimedJob = new classTimedJobs(300, ReadJobCALINR, Channel.Module.COM.JobQueue);
            TimedJob.TimeforJob += new EventHandler<EventArgs>( Channel.Module.COM.JobPulse);

            // Only TimerJob is queued here; the wrapped read job reaches the queue through
            // classTimedJobs, which was given the same JobQueue.
            Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
            Channel.Module.COM.JobPulse();
        }

        /// <summary>
        /// First stage of the calibration read: SingleActiveCh, then creation of the timed second
        /// stage. There is no visJob, so the field is re-enabled only by uc1CaliNr_Update in the
        /// second stage.
        /// </summary>
        syteNix.Jobclass uc1CaliNr_ReadJob()
        {
            syteNix.Jobclass ReadJobCALINR = new syteNix.Jobclass(Channel, new syteNix.JobEventArgs(false));
            ReadJobCALINR.Job += new EventHandler<EventArgs>(Channel.Module.SingleActiveCh);
            ReadJobCALINR.Job += new EventHandler<EventArgs>(uc1CaliNr_CreateTimedJob);
            return ReadJobCALINR;
        }

        /// <summary>
        /// Shows ReadedCaliNr, re-enables the field and clears the calibration pending flag.
        /// </summary>
        public void uc1CaliNr_Update(object sender, EventArgs e)
        {
            uc1CaliNr.Value = Channel.ReadedCaliNr;
            uc1CaliNr.Enabled = true;
            calinr_Update_waiting = false;
        }

        /// <summary>
        /// Starts the two-stage read; SetChannel calls this only for HasMultical modules.
        /// </summary>
        private void uc1CaliNr_Read(object sender, MouseEventArgs e)
        {
            uc1CaliNr.Enabled = false;
            Channel.Module.COM.JobQueue.Enqueue(uc1CaliNr_ReadJob());
            Channel.Module.COM.JobPulse();
        }
        #endregion Calibration

        /// <summary>
        /// Used by SetChannel before the first reads so no field or button can be used while values
        /// from the device are still missing.
        /// </summary>
        public void ClearDisplay()
        {
            btnactivate.Enabled = false;
            btnSetChanges.Enabled = false;
            uc2Analog.Enabled = false;
            uc1TempOffset.Enabled = false;
            uc1Averaging.Enabled = false;
            uc1CaliNr.Enabled = false;
        }

        /// <summary>
        /// Used as a visJob handler, so the button is re-enabled only when the job carrying it is
        /// processed.
        /// </summary>
        public void btnSetChanges_Enable(object sender, EventArgs e)
        {
            btnSetChanges.Enabled = true;
        }

        /// <summary>
        /// Pending parameters are handled in a fixed order: analog, relay, offset, averaging,
        /// calibration. Each contributes a write job and then a read-back job, and its field is
        /// disabled until that read's Update runs.
        /// </summary>
        private void btnSetChanges_Click(object sender, EventArgs e)
        {
            #region  Jobs anlegen
            // Set only if the last uc2Analog_Changed saw valid limits and no read or write has
            // cleared it since.
            if (analog_Update_waiting)
            {
                uc2Analog.Enabled = false;
                // The button (sender) is passed as the job's first argument here, where the read
                // jobs pass Channel.
                syteNix.Jobclass WriteJobAnalog = new syteNix.Jobclass(sender, new syteNix.JobEventArgs(true));
                if (Channel.Module.FirmwareF >= Channel.Module.NewImplementation("WriteAnalogOutputRange"))
                    WriteJobAnalog.Job += new EventHandler<EventArgs>(Channel.WriteAnalogOutputRange);
                else WriteJobAnalog.Job += new EventHandler<EventArgs>(Channel.Module.WriteAnalogOutputRange);

                // Clears the pending flag once the write's visual step runs; the read-back
                // appended next also clears it and refreshes the display.
                WriteJobAnalog.visJob += new EventHandler<EventArgs>(this.uc2Analog_Written);
                ParameterJobs.Add(WriteJobAnalog);
                // Wert im Gerät holen und anzeigen
                ParameterJobs.Add(uc2Analog_ReadJob());
            }
            if (relais_Update_waiting)
            {
                uc2Relais.Enabled = false;
                syteNix.Jobclass WriteJobRelais = new syteNix.Jobclass(sender, new syteNix.JobEventArgs(true));
                if (Channel.Module.FirmwareF >= Channel.Module.NewImplementation("WriteRelaisOutputRange"))
                    WriteJobRelais.Job += new EventHandler<EventArgs>(Channel.WriteRelaisOutputRange);
                else WriteJobRelais.Job += new EventHandler<EventArgs>(Channel.Module.WriteRelaisOutputRange);

                WriteJobRelais.visJob += new EventHandler<EventArgs>(this.uc2Relais_Written);
                ParameterJobs.Add(WriteJobRelais);
                // Wert im Gerät holen und anzeigen
                ParameterJobs.Add(uc2Relais_ReadJob());
            }

            // Write then read-back for the offset, in the same shape as the analog and relay
            // blocks.
            if (toffset_Update_waiting)
            {
                uc1TempOffset.Enabled = false;
                syteNix.Jobclass WriteJobToffset = new syteNix.Jobclass(sender, new syteNix.JobEventArgs(true));
                WriteJobToffset.Job += new EventHandler<EventArgs>(Channel.WriteTemperatureOffset);
                WriteJobToffset.visJob += new EventHandler<EventArgs>(uc1TempOffset_Written);
                ParameterJobs.Add(WriteJobToffset);
                // Wert im Gerät holen und anzeigen
                ParameterJobs.Add(uc1TempOffset_ReadJob());
            }
            if (average_Update_waiting)
            {
                uc1Averaging.Enabled = false;
                syteNix.Jobclass WriteJobAverage = new syteNix.Jobclass(sender, new syteNix.JobEventArgs(true));
                WriteJobAverage.Job += new EventHandler<EventArgs>(Channel.WriteTemperatureAveraging);
                WriteJobAverage.visJob += new EventHandler<EventArgs>(uc1Averaging_Written);
                ParameterJobs.Add(WriteJobAverage);

                // Unlike the other parameters, the averaging read-back is wrapped in
                // classTimedJobs with 300 and its TimeforJob event is wired to JobPulse.
                classTimedJobs JobAverage = new classTimedJobs(300, uc1Averaging_ReadJob(), Channel.Module.COM.JobQueue);
                JobAverage.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                // Only TimerJob goes into ParameterJobs, so it takes the read's place in the queue
                // order.
                ParameterJobs.Add(JobAverage.TimerJob);
            }
            // The calibration read-back is the two-stage uc1CaliNr_ReadJob, so when calibration is
            // pending the last list entry is its first stage.
            if (calinr_Update_waiting)
            {
                uc1CaliNr.Enabled = false;
                syteNix.Jobclass WriteJobCALINR = new syteNix.Jobclass(sender, new syteNix.JobEventArgs(true));
                WriteJobCALINR.Job += new EventHandler<EventArgs>(Channel.WriteActiveCalibration);
                WriteJobCALINR.visJob += new EventHandler<EventArgs>(uc1CaliNr_Written);
                ParameterJobs.Add(WriteJobCALINR);
                // Wert im Gerät holen und anzeigen
                ParameterJobs.Add(uc1CaliNr_ReadJob());
            }
            #endregion
            // With nothing pending, no job is queued and both buttons keep their current state.
            if (ParameterJobs.Count > 0)
            {
                btnSetChanges.Enabled = false;
                btnactivate.Enabled = false;

                // The buttons come back when the last collected job runs its visual step. For
                // example, with only the offset changed the list is [offset write, offset read],
                // so the handlers are attached to the offset read.
                ParameterJobs.Last().visJob += new EventHandler<EventArgs>(btnSetChanges_Enable);
                ParameterJobs.Last().visJob += new EventHandler<EventArgs>(btnActivate_Update);

                PutParameterJobsInJobQueue();
            }

        }

        /// <summary>
        /// Enqueues in list order, so each write sits before its own read-back. It pulses once
        /// after all jobs are queued.
        /// </summary>
        void PutParameterJobsInJobQueue()
        {
            foreach (syteNix.Jobclass aJob in ParameterJobs)
                Channel.Module.COM.JobQueue.Enqueue(aJob);
            Channel.Module.COM.JobPulse();
            // Clearing after queuing leaves the list empty until the next click builds new jobs.
            ParameterJobs.Clear();
        }

        // Übertragung des Wertes dieses Kanals auf alle Kanäle des Moduls
        private void SetAnalogValuesForModule(Devices.Moduleclass Module)
        {
            // Each channel's value is set, then a write job is queued and pulsed, then a timed
            // read job with 200 is queued. All jobs go to Channel.Module.COM's queue even when
            // Module is another module on that COM.
            foreach (Devices.Channelclass TempCh in Module.Channels)
            {
                // Limit setzen 
                TempCh.SetAnalog(uc2Analog.Limits);
                // Limit schreiben
                syteNix.Jobclass WriteJobAnalog = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                // The channel-level writer and reader are used here for every channel, with no
                // firmware check like the one in btnSetChanges_Click.
                WriteJobAnalog.Job += new EventHandler<EventArgs>(TempCh.WriteAnalogOutputRange);
                Channel.Module.COM.JobQueue.Enqueue(WriteJobAnalog);
                Channel.Module.COM.JobPulse();

                // Wert im Gerät holen und anzeigen
                WriteJobAnalog = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                WriteJobAnalog.Job += new EventHandler<EventArgs>(TempCh.ReadAnalogOutputRange);
                // The read job has no visJob; the caller refreshes the pages afterwards with one
                // shared display job.
                classTimedJobs TimedJob = new classTimedJobs(200, WriteJobAnalog, Channel.Module.COM.JobQueue);
                TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
            }
        }

        private void SetRelaisValuesForModule(Devices.Moduleclass Module)
        {
            // Same per-channel set, write and timed read sequence as the analog version, using the
            // relay limits.
            foreach (Devices.Channelclass TempCh in Module.Channels)
            {
                // Limit setzen 
                TempCh.SetRelais(uc2Relais.Limits);
                // Limit schreiben
                syteNix.Jobclass WriteJobRelais = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                WriteJobRelais.Job += new EventHandler<EventArgs>(TempCh.WriteRelaisOutputRange);
                Channel.Module.COM.JobQueue.Enqueue(WriteJobRelais);
                Channel.Module.COM.JobPulse();

                // Wert im Gerät holen und anzeigen
                WriteJobRelais = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                WriteJobRelais.Job += new EventHandler<EventArgs>(TempCh.ReadRelaisOutputRange);
                classTimedJobs TimedJob = new classTimedJobs(200, WriteJobRelais, Channel.Module.COM.JobQueue);
                TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
            }
        }

        private void SetAverageValuesForModule(Devices.Moduleclass Module)
        {
            // Every channel gets the Int16-rounded averaging value; read-backs use classTimedJobs
            // with 300.
            foreach (Devices.Channelclass TempCh in Module.Channels)
            {
                // Wert setzen 
                TempCh.SetAverage =Convert.ToInt16(uc1Averaging.Value );
                // Wert schreiben
                syteNix.Jobclass WriteJobAverage = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                WriteJobAverage.Job += new EventHandler<EventArgs>(TempCh.WriteTemperatureAveraging);
                Channel.Module.COM.JobQueue.Enqueue(WriteJobAverage);
                Channel.Module.COM.JobPulse();

                // Wert im Gerät holen und anzeigen
                WriteJobAverage = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                WriteJobAverage.Job += new EventHandler<EventArgs>(TempCh.ReadTemperatureAveraging);
                // The read-back is queued only as TimerJob; JobPulse for it comes from TimeforJob.
                classTimedJobs TimedJob = new classTimedJobs(300, WriteJobAverage, Channel.Module.COM.JobQueue);
                TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
            }
        }

        private void SetTempOffsetValuesForModule(Devices.Moduleclass Module)
        {
            // Every channel gets the offset converted to float, followed by a write and a timed
            // read-back with 300.
            foreach (Devices.Channelclass TempCh in Module.Channels)
            {
                // Wert setzen 
                TempCh.SetTempOffset = Convert.ToSingle(uc1TempOffset.Value );
                // Wert schreiben
                syteNix.Jobclass WriteJobToffset = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                WriteJobToffset.Job += new EventHandler<EventArgs>(TempCh.WriteTemperatureOffset);
                Channel.Module.COM.JobQueue.Enqueue(WriteJobToffset);
                Channel.Module.COM.JobPulse();

                // Wert im Gerät holen und anzeigen
                WriteJobToffset = new syteNix.Jobclass(TempCh, new syteNix.JobEventArgs(false));
                WriteJobToffset.Job += new EventHandler<EventArgs>(TempCh.ReadTemperatureOffset);
                classTimedJobs TimedJob = new classTimedJobs(300, WriteJobToffset, Channel.Module.COM.JobQueue);
                TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
            }
        }

        /// <summary>
        /// Handler for the "für dieses Modul übernehmen" entries of all four menus. Which field's
        /// value is copied depends on the menu's Name set in the constructor.
        /// </summary>
        private void SetValuesForModule(object sender, EventArgs e)
        {
            // A null sender returns before the cast below.
            if (sender == null) return;
            // MenuItem.Parent is the ContextMenu the entry was added to, whose Name equals the
            // right-clicked control's Name.
            string ContextmenuName = (sender as MenuItem).Parent.Name;
            switch (ContextmenuName)
            {
                #region Analog
                // Matches the Name of uc2Analog from the designer and constructor.
                case "uc2Analog":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc2Analog.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle des Moduls + mein Limit schreiben
                    SetAnalogValuesForModule(Channel.Module);
                    #endregion
                    //Alle anderen Kanalseiten holen
                    List<UCChannelProperties> ListOfControls
                        = (this.Parent  as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    // The list comes from the controls of the parent FModuleProperties and
                    // contains this page as well, so this page's own field is refreshed and
                    // re-enabled by the display job too.
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobAnalogDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        // One display job carries the Update handler of every page; each Update
                        // reads the value its own page's Channel holds.
                        foreach (UCChannelProperties aUC in ListOfControls)
                        {
                            JobAnalogDisplay.visJob += new EventHandler<EventArgs>(aUC.uc2Analog_Update);
                            aUC.uc2Analog.Enabled = false;
                        }
                        // The display job uses 200, the same value as the per-channel read-backs
                        // queued by SetAnalogValuesForModule.
                        classTimedJobs TimedJob = new classTimedJobs(200, JobAnalogDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
                        Channel.Module.COM.JobPulse();
                    }
                    break;
                #endregion
                #region Relais
                // Relay limits follow the same copy, write, read-back and page refresh steps as
                // the analog case.
                case "uc2Relais":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc2Relais.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle des Moduls + mein Limit schreiben
                    SetRelaisValuesForModule(Channel.Module);
                    #endregion
                    //Alle anderen Kanalseiten holen
                    ListOfControls = (this.Parent  as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobRelaisDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        foreach (UCChannelProperties aUC in ListOfControls)
                        {
                            JobRelaisDisplay.visJob += new EventHandler<EventArgs>(aUC.uc2Relais_Update);
                            aUC.uc2Relais.Enabled = false;
                        }
                        classTimedJobs TimedJob = new classTimedJobs(200, JobRelaisDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
                        Channel.Module.COM.JobPulse();
                    }
                    break;
                #endregion
                #region Averaging
                // Averaging uses 350 for the display job, while each channel's read-back in
                // SetAverageValuesForModule uses 300.
                case "uc1Averaging":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc1Averaging.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle des Moduls + mein Limit schreiben
                    SetAverageValuesForModule(Channel.Module);
                    #endregion
                    //Alle anderen Kanalseiten holen
                    ListOfControls = (this.Parent  as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobAverageDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        foreach (UCChannelProperties aUC in ListOfControls)
                        {
                            JobAverageDisplay.visJob += new EventHandler<EventArgs>(aUC.uc1Averaging_Update);
                            aUC.uc1Averaging.Enabled = false;
                        }
                        // The timed display job re-enables every page's averaging field through
                        // uc1Averaging_Update.
                        classTimedJobs TimedJob = new classTimedJobs(350, JobAverageDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);

                        Channel.Module.COM.JobPulse();
                    }
                    break;
                #endregion
                #region TempOffset
                // Offset uses 400 for the display job, against 300 for the per-channel read-backs.
                case "uc1TempOffset":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc1TempOffset.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle des Moduls + mein Limit schreiben
                    SetTempOffsetValuesForModule(Channel.Module);
                    #endregion
                    //Alle anderen Kanalseiten holen
                    ListOfControls  = (this.Parent  as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobOffsetDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        foreach (UCChannelProperties aUC in ListOfControls)
                        {
                            JobOffsetDisplay.visJob += new EventHandler<EventArgs>(aUC.uc1TempOffset_Update);
                            aUC.uc1TempOffset.Enabled=false;
                        }
                        // The same offset display sequence as for averaging, with its own
                        // classTimedJobs value.
                        classTimedJobs TimedJob = new classTimedJobs(400, JobOffsetDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);

                        Channel.Module.COM.JobPulse();
                    }
                    break;
                #endregion
                // Any other menu name, including a field without a case here, leaves values and
                // display unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Handler for the "für dieses Gerät übernehmen" entries. It copies to every module listed
        /// in Channel.Module.COM.Modules, but refreshes only the pages inside this parent form.
        /// </summary>
        private void SetValuesForDevice(object sender, EventArgs e)
        {
            if (sender == null) return;
            string ContextmenuName = (sender as MenuItem).Parent.Name;
            switch (ContextmenuName)
            {
                #region Analog
                case "uc2Analog":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc2Analog.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle/alle Module + mein Limit schreiben
                    // Each module runs the same per-channel write and timed read sequence as the
                    // single-module case.
                    foreach (Devices.Moduleclass TempModule in Channel.Module.COM.Modules)
                    { SetAnalogValuesForModule(TempModule); }
                    #endregion
                    //Alle anderen Kanalseiten holen
                    List<UCChannelProperties> ListOfControls
                        = (this.Parent as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    // Only pages of the current FModuleProperties are refreshed; channels of other
                    // modules get written and read back without a display update here.
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobAnalogDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        foreach (UCChannelProperties LeftCh in ListOfControls)
                        {
                            JobAnalogDisplay.visJob += new EventHandler<EventArgs>(LeftCh.uc2Analog_Update);
                            LeftCh.uc2Analog.Enabled = false;
                        }
                        classTimedJobs TimedJob = new classTimedJobs(200, JobAnalogDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
                        Channel.Module.COM.JobPulse();
                    }
                    break;
                #endregion
                #region Relais
                case "uc2Relais":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc2Relais.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle aller Module + mein Limit schreiben
                    // All modules on this COM receive the relay limits of this page.
                    foreach (Devices.Moduleclass TempModule in Channel.Module.COM.Modules)
                        SetRelaisValuesForModule(TempModule);
                    #endregion
                    //Alle anderen Kanalseiten holen
                    ListOfControls = (this.Parent as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobRelaisDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        foreach (UCChannelProperties LeftCh in ListOfControls)
                        {
                            JobRelaisDisplay.visJob += new EventHandler<EventArgs>(LeftCh.uc2Relais_Update);
                            LeftCh.uc2Relais.Enabled = false;
                        }
                        classTimedJobs TimedJob = new classTimedJobs(200, JobRelaisDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
                        Channel.Module.COM.JobPulse();
                    }
                    break;
                #endregion
                #region Averaging
                case "uc1Averaging":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc1Averaging.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle aller Module 
                    foreach (Devices.Moduleclass TempModule in Channel.Module.COM.Modules)
                        SetAverageValuesForModule(TempModule);
                    // An extra JobPulse after queuing jobs for all modules; the analog and relay
                    // branches do not have it.
                    Channel.Module.COM.JobPulse();
                    #endregion
                    //Alle anderen Kanalseiten holen
                    ListOfControls = (this.Parent as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobAverageDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        foreach (UCChannelProperties LeftCh in ListOfControls)
                        {
                            JobAverageDisplay.visJob += new EventHandler<EventArgs>(LeftCh.uc1Averaging_Update);
                            LeftCh.uc1Averaging.Enabled = false;
                        }
                        classTimedJobs TimedJob = new classTimedJobs(300, JobAverageDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);

                        Channel.Module.COM.JobPulse();
                    }
                    break;
                #endregion
                #region TempOffset
                case "uc1TempOffset":
                    // Werte auf ihre Richtigkeit überprüfen und limit schreiben
                    uc1TempOffset.TestForNewValues(null, null);
                    #region  Übersetzung auf alle Kanäle aller Module 
                    foreach (Devices.Moduleclass TempModule in Channel.Module.COM.Modules)
                        SetTempOffsetValuesForModule(TempModule);
                    Channel.Module.COM.JobPulse();
                    #endregion
                    //Alle anderen Kanalseiten holen
                    ListOfControls = (this.Parent as FModuleProperties).Controls.OfType<UCChannelProperties>().ToList();
                    if (ListOfControls != null)
                    {
                        // Links in der Liste aktuallisieren lassen
                        syteNix.Jobclass JobOffsetDisplay = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
                        foreach (UCChannelProperties LeftCh in ListOfControls)
                        {
                            JobOffsetDisplay.visJob += new EventHandler<EventArgs>(LeftCh.uc1TempOffset_Update);
                            LeftCh.uc1TempOffset.Enabled=false;
                        }
                        classTimedJobs TimedJob = new classTimedJobs(400, JobOffsetDisplay, Channel.Module.COM.JobQueue);
                        TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
                        Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);

                        Channel.Module.COM.JobPulse();
                    }                     
                    break;
                #endregion
                default:
                    break;
            }
        }

        /// <summary>
        /// Aktuellen Kanal aktivieren
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            btnactivate.Enabled = false;
            // Toggles the channel in the module's active set; ChannelEventArgs(false) is passed in
            // both directions.
            if (Channel.IsActive) Channel.Module.SetInactiveChannel(Channel, new AlreTia.Devices.ChannelEventArgs(false));
            else Channel.Module.SetActiveChannel(Channel, new AlreTia.Devices.ChannelEventArgs(false));

            // The write job has no visJob and is pulsed at once.
            syteNix.Jobclass ActiveChannelsJob = new syteNix.Jobclass(this, new syteNix.JobEventArgs(false));
            ActiveChannelsJob.Job += new EventHandler<EventArgs>(Channel.Module.WriteActiveChannels);
            Channel.Module.COM.JobQueue.Enqueue(ActiveChannelsJob);
            Channel.Module.COM.JobPulse();

            // Reads the active channels back, then updates the module and this button's label in
            // the visual step.
            ActiveChannelsJob = new syteNix.Jobclass(this, new syteNix.JobEventArgs(true));
            ActiveChannelsJob.Job += new EventHandler<EventArgs>(Channel.Module.ReadActiveChannels);
            ActiveChannelsJob.visJob += new EventHandler<EventArgs>(Channel.Module.UpdateActiveChannels);
            ActiveChannelsJob.visJob += new EventHandler<EventArgs>(btnActivate_Update);

            // The read-back is delayed through classTimedJobs with 300; the button stays disabled
            // until btnActivate_Update runs.
            classTimedJobs TimedJob = new classTimedJobs(300, ActiveChannelsJob, Channel.Module.COM.JobQueue);
            TimedJob.TimeforJob += new EventHandler<EventArgs>(Channel.Module.COM.JobPulse);
            Channel.Module.COM.JobQueue.Enqueue(TimedJob.TimerJob);
        }

        // Beschriftung des Aktivieren-Buttons setzen und Button freigeben
        public void btnActivate_Update(object sender, EventArgs e)
        {
            // The label names the action a click would take, so an active channel shows
            // "Deaktivieren".
            if (Channel.IsActive) btnactivate.Text = "Deaktivieren";
            else btnactivate.Text = "Aktivieren";
            btnactivate.Enabled = true;
        }
    }
}

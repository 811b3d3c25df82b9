/*
 * Runs the main window. It scans the serial ports, creates a COM object for each new port, and
 * polls on a timer until each one finishes initializing; ports with found devices are kept and the
 * rest are discarded. COM objects, log jobs and diagrams all live in the static Elements
 * dictionary, whose enumeration order sets the stacked box layout and whose keys serve as the name
 * check; series names are tracked separately in dicSerie. Profiles are DataTables written and read
 * as XML and matched to modules by serial number. Two timers drain static queues on the UI thread,
 * and closing tears down diagrams, log jobs and COM objects in that order.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Ports;

using System.Collections;
using System.Collections.Generic;

using System.Drawing;

using System.Threading;
using System.Linq;

using System.Windows.Forms;
using System.Reflection;

using System.Diagnostics;
using System.ComponentModel;

using AlreTia.Devices;

namespace AlreTia
{
    /// <summary>
    /// 
    /// </summary>
    public partial class MainFrm : System.Windows.Forms.Form
    {


        /// <summary>
        /// Maps each registered series or channel name to the object that owns it, so the static
        /// name methods below can keep names unique. It is created in the constructor, so those
        /// methods need a MainFrm to exist first, or they hit a null dictionary.
        /// </summary>
        static Dictionary<string, object> dicSerie;
        
        /// <summary>
        /// One key space for everything the window shows: COM objects keyed by port name, log jobs
        /// and diagrams keyed by their Name. Log-job diagrams use "Diagramm " plus the log job's
        /// name. A port, log job and diagram therefore cannot share a name, and ReArrangeBoxes
        /// stacks boxes in this dictionary's enumeration order.
        /// </summary>
        static Dictionary<string, object> Elements;


        /// <summary>
        /// Ports still waiting for their initialization result. The initializer reads the ports
        /// present at construction, and neuSuchenTSMItem_Click replaces the list. InitTimer_Tick
        /// removes each port once it has finished, whether it succeeded or failed.
        /// </summary>
        List<string> InitPortNames = SerialPort.GetPortNames().ToList();
        /// <summary>
        /// Ports whose initialization found devices; InitTimer_Tick moves them here from
        /// InitPortNames.
        /// </summary>
        List<string> PortNames = new List<string>();

        /// <summary>
        /// Kept as a field and reused by every LoadProfile call, which clears its rows before
        /// reading.
        /// </summary>
        DataTable dt_Profile = new DataTable();

        List<UCModuleclass> HiddenModules = new List<UCModuleclass>();

        #region Properties:

        /// <summary>
        /// Shared user settings: profile paths, the autoload flag and the log interval used by this
        /// form. They are saved in FMain_FormClosing before closing can still be cancelled.
        /// </summary>
        public static userdataclass FT_UserData = new userdataclass();

        /// <summary>
        /// The getter reports only the scan menu item, while the setter switches that item and the
        /// whole menu strip together. It is set to false for the duration of a port scan and back
        /// to true when the scan ends.
        /// </summary>
        bool EnableUI
        {
            get
            {
                return neuSuchenTSMItem.Enabled;
            }
            set
            {
                neuSuchenTSMItem.Enabled = value;
                menuStrip.Enabled = value;
            }
            
        }

        

        /// <summary>
        /// Mirrors the debug menu item's Checked state. It chooses where timerCOMRead_Tick sends
        /// messages (text boxes or the activity log file) and the timer interval (100 ms or 5000
        /// ms).
        /// </summary>
        public static bool DEBUG { get; private set; }

        /// <summary>
        /// Empty when debug mode was on at start or the file could not be created;
        /// timerCOMRead_Tick writes to the file only when this is non-empty.
        /// </summary>
        public static string ActivityLogFileName { get; private set; }

        #endregion

        #region constructor
        /// <summary>
        /// The order matters: controls exist only after InitializeComponent, and both dictionaries
        /// must exist before the scan call adds COM objects to Elements and before the debug
        /// handler enumerates them.
        /// </summary>
        public MainFrm()
        {
            
            LoadPlugins();

            //Initialisierung der GUI
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
            // The UI culture was set to German just before this call, so the
            // ComponentResourceManager applies the German resource texts to every control.
            this.InitializeComponent();

			//Default Path for Profiles
			
			string documents_Path = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            
			this.Name = "MainFrm";
			
			// The window title carries the executing assembly's version.
			String Title = "Belsator-Assistent 2 (" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")";
			
			this.Text = Title;
			this.Refresh();

            
            
            // These are static, so each new MainFrm replaces both dictionaries and drops any
            // earlier entries.
            dicSerie = new Dictionary<string, object>();
            Elements = new Dictionary<string, object>();


			// Starts the first port scan directly; the handler ignores its arguments. It either
			// starts InitTimer or, when no free port exists, closes the splash screen and
			// re-enables the menus.
			this.neuSuchenTSMItem_Click(null, null);
			
			// Drains the queue of visual jobs on the UI thread; see timerUpdate_Tick.
			timerUpdate.Start();

            // The menu item is passed as sender because the handler casts sender to
            // ToolStripMenuItem to read Checked, so a null sender would throw. The handler also
            // sets the interval and starts timerCOMRead, so the timer is already running after
            // this line.
            this.debugToolStripMenuItem_Click(this.debugToolStripMenuItem, null);

            MainFrm.DEBUG = debugToolStripMenuItem.Checked;

            if (DEBUG)
            {
                // In debug mode queued messages reach the text boxes every 100 ms.
                timerCOMRead.Interval = 100;
                timerCOMRead.Start();
            }
            else
            {
                //Init Activity log file
                MainFrm.ActivityLogFileName = string.Empty;

                // Outside debug mode messages are appended to the log file every 5 seconds.
                timerCOMRead.Interval = 5000;

                // The file name holds the start time, e.g. "05.03.2024 02_15_07 Belsator-Assistent 2
                // log.txt". Underscores replace the colons, which are not allowed in file names.
                // "hh" is a 12-hour clock, so morning and evening starts differ only by date and
                // minutes.
                MainFrm.ActivityLogFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DateTime.Now.ToString("dd.MM.yyyy hh_mm_ss") + " Belsator-Assistent 2 log.txt");

                // Creating the file writes a header line with the start time and product version.
                // Only ArgumentException and UnauthorizedAccessException are caught; other
                // exceptions, such as IOException, leave the constructor.
                try
                {
                    StreamWriter s = new StreamWriter(MainFrm.ActivityLogFileName);
                    s.WriteLine(DateTime.Now.ToString("dd.MM.yyyy hh:mm:ss") + " Belsator-Assistent 2 (" + Application.ProductVersion.ToString() + ")", s);
                    s.Close();

                    timerCOMRead.Start();
                }
                catch (ArgumentException)
                {
                    // With the name cleared, timerCOMRead_Tick writes nothing outside debug mode,
                    // and messages stay in the queue.
                    MainFrm.ActivityLogFileName = string.Empty;
                }
                catch (UnauthorizedAccessException)
                {
                    MainFrm.ActivityLogFileName = string.Empty;
                }
                
            }
		}
        private void LoadPlugins()
        {

        }
        #endregion


        #region Initialisierung
		
		#region Init Methods

        /// <summary>
        /// Polls the pending ports on each tick. Ports still initializing are skipped. The first
        /// finished port is either kept or torn down, and then the loop ends, so one port is
        /// handled per tick. The timer restarts whenever any pending port still has an Elements
        /// entry. Example: with COM1 and COM3 pending, tick 1 keeps a finished COM3, tick 2
        /// discards a failed COM1, and tick 3 finds no pending entry, so it loads the profile,
        /// closes the splash screen and re-enables the menus.
        /// </summary>
        private void InitTimer_Tick(object sender, System.EventArgs e)
        {

            InitTimer.Stop();

            bool InitTimerStartAgain = false;

            // Keeps the menus blocked for as long as the scan is running.
            EnableUI = false;

            this.ReArrangeBoxes(this, null);

            object element;

            foreach (string portName in this.InitPortNames)
            {

                if (Elements.TryGetValue(portName, out element))
                {
                    InitTimerStartAgain = true;
                    // This is an exact type comparison. The first pending port whose entry is not
                    // exactly a COMclass ends the whole loop for this tick.
                    if (element.GetType() != typeof(syteNix.COMclass))
                    {
                        break;
                    }

                    syteNix.COMclass com = element as syteNix.COMclass;

                    if (!com.Initializing)
                    {
                        // Fehler is the shared message queue that timerCOMRead_Tick drains to the
                        // debug box or the log file.
                        syteNix.COMclass.Fehler.Enqueue($"{DateTime.Now} {com.PortName} beendet - ");
                        // The else-if below is the exact complement of this test, so every
                        // finished port takes one of the two branches.
                        if (!com.COMInitFailed && com.DevInitOk)
                        {
                            syteNix.COMclass.Fehler.Enqueue($"{ com.Modules.Count() } Geräte auf { com.PortName } gefunden.");
                            com.DEBUG = DEBUG;
                            foreach (var m in com.Modules)
                            {
                                // A module whose context menu has a checked "tempupdate" item,
                                // searched through all submenus, is started as soon as its port is
                                // confirmed.
                                var GraphCheckItem = m.visuals.CMSModule.MenuItems.Find("tempupdate", true);
                                if (GraphCheckItem.Count() > 0 && GraphCheckItem[0].Checked)
                                {
                                    m.Start(this, null);
                                }
                            }
                            // Changing InitPortNames inside its own foreach is only possible
                            // because the loop breaks right after. Without the break, the next
                            // iteration would throw InvalidOperationException.
                            this.PortNames.Add(com.PortName);
                            this.InitPortNames.Remove(com.PortName);
                            this.ReArrangeBoxes(this, null);
                            this.ResumeLayout(true);
                            break;
                        }
                        else if (com.COMInitFailed | !com.DevInitOk)
                        {
                            syteNix.COMclass.Fehler.Enqueue($"{ DateTime.Now } keine Geräte auf { com.PortName } gefunden.");

                            this.Refresh();
                            // Tear-down of a port without devices: set the exit flag, empty the
                            // job queue, call JobPulse, then wait 5 ms before removing its
                            // controls.
                            com.JobExit = true;

                            // Dequeues until Count reaches zero and discards every job.
                            while (com.JobQueue.Count > 0)
                            {
                                syteNix.Jobclass job;

                                com.JobQueue.TryDequeue(out job);
                            }

                            com.JobPulse();

                            Thread.Sleep(5);
                            if (this.Controls.Contains(com.visuals))
                            {
                                this.Controls.Remove(com.visuals);
                            }

                            // The port leaves both Elements and InitPortNames, so a later "Neu
                            // suchen" scan treats it as new and tries it again.
                            Elements.Remove(com.PortName);

                            this.InitPortNames.Remove(com.PortName);

                            if (statusStrip.Items.Contains(com.visuals.TSLabelCOM))
                            {
                                statusStrip.Items.Remove(com.visuals.TSLabelCOM);
                            }

                            // Disposed only after its box and status label have been taken off the
                            // form.
                            com.Dispose();
                            
                            ReArrangeBoxes(this, null);
                            this.ResumeLayout(true);

                            break;
                        }
                    }
                }
                
            }

            

            // At least one pending port had an entry this tick, so there is another tick to check;
            // this also gives the port just handled one more pass.
            if (InitTimerStartAgain)
            {
                InitTimer.Start();
                return;
            }

            // Autoload waits until every port is done, because profile rows can only match modules
            // that have already been found.
            if (FT_UserData.Profile_AutoloadLastProfile)
            {
                this.LoadProfile(FT_UserData.Profile_LastProfileFile);
            }

            Program.splashScreenClose(null, null);

            EnableUI = true;

        }

        /// <summary>
        /// Re-reads the system port list and drops ports that already have an Elements key, whether
        /// found earlier or still initializing. Each remaining port gets a new COM object whose box
        /// and status label are added to the form, and then InitTimer starts the polling.
        /// </summary>
        private void neuSuchenTSMItem_Click(object sender, EventArgs e)
        {
            

            EnableUI = false;

            this.InitPortNames = SerialPort.GetPortNames().ToList();

            // Elements keys also hold log job and diagram names, so a port whose name equals one
            // of them is skipped as well. The exclusion also keeps Elements.Add below from
            // throwing on a duplicate key.
            List<string> UsedCOMPorts = InitPortNames.Intersect(Elements.Keys.ToList<string>()).ToList(); 

            foreach (string port in UsedCOMPorts)
            {
                this.InitPortNames.Remove(port);
            }

            if (InitPortNames.Count > 0)
            {
                for (byte i = 0; i < this.InitPortNames.Count; i++)
                {
                    // Constructed once per remaining port, and registered under the port name.
                    syteNix.COMclass com = new syteNix.COMclass(this.InitPortNames[i], 100);
                    Elements.Add(this.InitPortNames[i], com);
                    this.Controls.Add(com.visuals);
                    this.statusStrip.Items.Add(com.visuals.TSLabelCOM);

                    syteNix.COMclass.Fehler.Enqueue($"{DateTime.Now} Port: {this.InitPortNames[i]}");
                }
                ReArrangeBoxes(this, null);
                InitTimer.Start();
            }
            else
            {
                // No new port was found, so no polling follows and the scan ends at once.
                Program.splashScreenClose(null, null);
                EnableUI = true;
            }
        }
		#endregion
		
		#region openProfileDialog_FileOk
		/// <summary>
		///
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void openProfileDialog_FileOk(object sender, CancelEventArgs e)
		{
		    // Runs after the user confirms a file. The result of LoadProfile is not used here; a
		    // format error has already shown its own message box.
		    this.LoadProfile(this.openProfileDialog.FileName);
		}

        /// <summary>
        /// Returns false when the file is missing or is not a readable profile. Otherwise it
        /// matches each row to a connected module by serial number, applies that module's
        /// visibility and channel names, records the file for autoload and returns true, even when
        /// no row matched.
        /// </summary>
        private bool LoadProfile(string ProfileFileName)
        {
            
            if (!File.Exists(ProfileFileName))
            {
               return false;
            }
            try
            {
                // dt_Profile is a field; the rows of an earlier load are cleared first, so only this
                // profile is applied.
                dt_Profile.Clear();
                // A DataTable without columns cannot infer a schema from XML, so reading relies on
                // the inline schema that saveProfileDialog_FileOK writes with
                // XmlWriteMode.WriteSchema.
                dt_Profile.ReadXml(ProfileFileName);
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is System.Xml.XmlException)
            {
                // The message names the file without its folder or extension.
                MessageBox.Show("Konnte Datei '" + Path.GetFileNameWithoutExtension(ProfileFileName) + "' nicht lesen, falsches Format!", "Feher!", MessageBoxButtons.OK);
                return false;
            }
            
            
            // Flattens the modules of every COM object into one list, so a serial can be looked up
            // across all ports.
            List<syteNix.COMclass> Coms = Elements.Values.OfType<syteNix.COMclass>().ToList();

            List<Moduleclass> Devs = new List<Moduleclass>();

            foreach (syteNix.COMclass com in Coms)
            {
                foreach (Moduleclass device in com.Modules)
                {
                    Devs.Add(device);
                }
            }
            

            foreach (DataRow Row in dt_Profile.Rows)
            {
                string serial = string.Empty;
                // Indexing a missing column throws ArgumentException, which counts as no serial. A
                // null cell also turns into an empty string through ToString.
                try
                {
                    serial = Row["SerialNb"].ToString();
                }
                catch (ArgumentException)
                {
                    serial = string.Empty;
                }

                // Rows without a serial cannot be matched and are skipped.
                if (serial == string.Empty)
                {
                    continue;
                }

                // Only the first module with this serial is updated. Rows for modules that are not
                // connected are ignored.
                Moduleclass device = Devs.Find(m => m.Serial == serial);

                if (device != null)
                {
                    
                    try
                    {
                        // The parsed value is assigned to device.Enabled, and that same value then
                        // chooses between hiding and showing. "True" and "False", the form written
                        // on save, parse in any case.
                        if (!(device.Enabled = Convert.ToBoolean(Row["Visible"])))
                        {
                            device.visuals.HideModule(null, null);
                        }
                        else
                        {
                            device.visuals.ShowModule(null, null);
                        }
                    }
                    catch (FormatException)
                    {
                        // An unparsable value leaves the module enabled without changing its
                        // visuals.
                        device.Enabled = true;
                    }

                    

                    string newChName = string.Empty;

                    foreach (Channelclass ch in device.Channels)
                    {

                        try
                        {
                            // The column name follows the channel number, for example ChNr 3 reads
                            // "Channel3_Name". A missing column throws ArgumentException, which
                            // leaves the current name in place.
                            newChName = Row["Channel" + ch.ChNr.ToString() + "_Name"].ToString();
                        }
                        catch (ArgumentException)
                        {
                            //no Name specified

                            newChName = string.Empty;
                        }
                        // Renames only when a name is given and it differs from the one shown, so
                        // an unchanged name causes no SetSeriesName_Text call.
                        if (newChName != string.Empty && newChName != ch.visuals.SeriesName_Text)
                        {
                            ch.visuals.SetSeriesName_Text(newChName);
                        }

                        
                    }

                    // This runs after each matched row, so a port box ends up hidden exactly when
                    // its EnabledCount is 0 after its last matching row. Ports with no matching
                    // row keep their state.
                    if (device.COM.visuals.EnabledCount == 0)
                    {
                        device.COM.visuals.Visible = false;
                    }
                    else
                    {
                        device.COM.visuals.Visible = true;
                    }
                }

            }
            // Relays out the window, since module and port boxes may have changed visibility.
            ReArrangeBoxes(null, null);

            // Remembered for autoload at the next start and as the open dialog's starting path.
            FT_UserData.Profile_LastProfilePath = Path.GetDirectoryName(ProfileFileName);
            FT_UserData.Profile_LastProfileFile = ProfileFileName;

            return true;
        }
        #endregion
		
		#region saveProfileDialog_FileOK
		/// <summary>
		///
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void saveProfileDialog_FileOK(object sender, CancelEventArgs e)
		{
			// The dialog's file name gets the ".ftprofile" extension, and the two values stored
			// below keep the name of the file that is written.
			if (Path.GetExtension(this.saveProfileDialog.FileName) != ".ftprofile")
			{
				// For example "setup.txt" becomes "setup.txt.ftprofile", because only the last
				// extension is checked.
				this.saveProfileDialog.FileName = this.saveProfileDialog.FileName + ".ftprofile";
			}
			FT_UserData.Profile_LastProfilePath = Path.GetDirectoryName(this.saveProfileDialog.FileName);
            FT_UserData.Profile_LastProfileFile = this.saveProfileDialog.FileName;

            // Collects the modules of every COM object, so that each one gets a row in the
            // profile.
            List<syteNix.COMclass> Coms = Elements.Values.OfType<syteNix.COMclass>().ToList();

            List<Moduleclass> Devs = new List<Moduleclass>();

            foreach (syteNix.COMclass com in Coms)
            {
                foreach (Moduleclass device in com.Modules)
                {
                    Devs.Add(device);
                }
            }

            // WriteXml needs a table name, so the table is named "Profile".
            DataTable dt = new DataTable("Profile");

            for (int i = 1; i<9; i++)
            {
                dt.Columns.Add("Channel" + i.ToString("D1") + "_Name");
            }

            
            dt.Columns.Add("SerialNb");
            dt.Columns.Add("Visible");

            DataRow Row;
            
            foreach (Moduleclass device in Devs)
            {
                Row = dt.NewRow();
                Row["SerialNb"] = device.Serial;

                // Stored as "True" or "False", which Convert.ToBoolean reads back in LoadProfile.
                Row["Visible"] = device.Enabled.ToString();

                foreach (Channelclass ch in device.Channels)
                {
                    // Saves the channel's Name, which LoadProfile compares against the series name
                    // text shown.
                    Row["Channel" + ch.ChNr.ToString("D1") + "_Name"] = ch.Name;
                }

                dt.Rows.Add(Row);
            }

            // The inline schema lets LoadProfile read the file into an empty table; write errors
            // are not caught here.
            dt.WriteXml(saveProfileDialog.FileName, XmlWriteMode.WriteSchema);
        }
        #endregion
		
		#region Timer (Update, Sekunde)

        /// <summary>
        /// Drains the message queues. In debug mode raw COM input goes to txtBoxCOMRead and Fehler
        /// messages to txtBoxDebug; otherwise the messages are appended to the activity log file.
        /// The timer is stopped while this runs and restarted at the end, so the next interval
        /// counts from the end of this work. FMain_FormClosing also calls this handler directly to
        /// flush the final messages.
        /// </summary>
        private void timerCOMRead_Tick(object sender, System.EventArgs e)
        {

            var COMS = Elements.Select(item => item.Value).OfType<syteNix.COMclass>();

            timerCOMRead.Stop();
            if (MainFrm.DEBUG)
            {
                string cmdReceive;
                foreach (var com in COMS)
                {
                    if (com.COMRead != null)
                    {
                        // Reading stops at the first null or empty entry; that entry has already
                        // been dequeued and is dropped, and later entries wait for the next tick.
                        while (com.COMRead.TryDequeue(out cmdReceive) && !(string.IsNullOrEmpty(cmdReceive)))
                        {
                            this.txtBoxCOMRead.AppendText(cmdReceive + ". \n");

                            cmdReceive = "";
                        }
                    }
                }

                string Message;
                while (syteNix.COMclass.Fehler.TryDequeue(out Message))
                {
                    this.txtBoxDebug.AppendText(Message + Environment.NewLine);
                }
            }
            else if (!string.IsNullOrEmpty(ActivityLogFileName))
            {
                try
                {
                    // The file is opened for appending on each tick and closed again. Only
                    // UnauthorizedAccessException is caught.
                    StreamWriter ActLog = File.AppendText(ActivityLogFileName);
                    string strMessage;
                    while (syteNix.COMclass.Fehler.TryDequeue(out strMessage))
                    {
                        ActLog.WriteLine(strMessage);
                    }
                    ActLog.Close();
                }
                catch (UnauthorizedAccessException)
                {
                    // StatusMessage replaces any earlier error label, so repeated failures show
                    // one label only.
                    StatusMessage("Konnte Belsator Assistent 2 log.txt nicht schreiben!");
                }
            }
			
			timerCOMRead.Start();
        }

        /// <summary>
        /// Runs every queued visual job on the UI thread until the Updated queue is empty. No
        /// interval is set in the shown code, so the Windows Forms default of 100 ms applies.
        /// </summary>
        private void timerUpdate_Tick(object sender, System.EventArgs e)
        {
            timerUpdate.Stop();
            //Visous Updaten

            syteNix.Jobclass Job;
            // TryDequeue returns false once the queue is empty, which ends the loop.
            while (syteNix.COMclass.Updated.TryDequeue(out Job))
            {
                Job.DoVisJob();
            }

            timerUpdate.Start();
        }
        #endregion
		#endregion

		#region ChannelNameDuplicateCheck
		/// <summary>
		///
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		
		public static bool CheckChannelNameDuplicates(object sender, EventArgs e)
		{
            // The sender must not be null, because GetType is called on it. These are exact type
            // checks, so subclasses of TextBoxRevert fall through to the final false.
            const bool bNameIsDuplicate = true;
		
			// An empty or already registered text counts as a duplicate; the text box is reverted
			// before true is returned.
			if (sender.GetType() == typeof(TextBoxRevert) && (dicSerie.ContainsKey((sender as TextBoxRevert).Text) || (sender as TextBoxRevert).Text == string.Empty))
			{
				(sender as TextBoxRevert).Revert();
				return bNameIsDuplicate;
			}
			else if (sender.GetType() == typeof(string) && dicSerie.ContainsKey(sender as string))
			{
				return bNameIsDuplicate;
			}

            return !bNameIsDuplicate;
		}
		
		#endregion
		
		#region AddChannelName
		/// <summary>
		///
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public static bool AddChannelName(object sender, EventArgs e)
		{

            // Registers a name in dicSerie under its owner and returns whether it was added.
            // Example: two series both named "T1" give true for the first and false for the
            // second.
            string strName = string.Empty;

            // Channel objects are never registered here; the call returns false without adding
            // them.
            if (sender.GetType() == typeof(Channelclass))
            {
                return false;
            }
            if (sender.GetType() == typeof(Seriesclass))
            {
                strName = (sender as Seriesclass).Name;
            }
            if (sender.GetType() == typeof(TextBoxRevert))
            {
                strName = (sender as TextBoxRevert).Text;
            }

            // An empty name, or a sender of any other type, which leaves strName empty, is not
            // registered.
            if (strName == string.Empty)
            {
                return false;
            }
            try
            {
                // Dictionary.Add throws ArgumentException on a duplicate key; that is turned into
                // false.
                dicSerie.Add(strName, sender);
            }
            catch(ArgumentException)
            {
                return false;
            }
            
            return true;
        }
		#endregion
		
		#region ObjectNameExists
		/// <summary>
		///
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		
		public static bool ObjectNameExists(object sender, EventArgs e)
		{
			//Check if name already exists.
			if (sender.GetType() == typeof(TextBoxRevert))
			{
				// Names are checked against Elements, the key space shared by ports, log jobs and
				// diagrams.
				return (Elements.ContainsKey((sender as TextBoxRevert).Text));
			}

            else if (sender.GetType() == typeof(LogJobclass))
            {
                return (Elements.ContainsKey((sender as LogJobclass).Name));
            }
            else if (sender.GetType() == typeof(Diagramclass))
            {
                return (Elements.ContainsKey((sender as Diagramclass).Name));
            }

			// A sender of any other type is reported as a clash.
			return true;
		}
		
		#endregion
		
		#region ChangeChannelName
		
		/// <summary>
		///
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void ChangeChannelName(object sender, EventArgs e)
		{
            // Moves a channel or series from its old name to its new name in dicSerie. A sender of
            // any other type leaves newName empty and changes nothing.
            string oldName = string.Empty;
            string newName = string.Empty;

            if (sender == null)
            {
                return;
            }
			if (sender.GetType() == typeof(Channelclass))
			{
                oldName = (sender as Channelclass).OldName;
                newName = (sender as Channelclass).Name;
			}
			if (sender.GetType() == typeof(Seriesclass))
			{
                oldName = (sender as Seriesclass).OldName;
                newName = (sender as Seriesclass).Name;
			}

            if (newName != string.Empty)
            {
                //Remove old Name
                try
                {
                    // Removing a null key throws ArgumentNullException, which is ignored, so a
                    // null OldName only skips the removal.
                    dicSerie.Remove(oldName);
                }
                catch (ArgumentNullException)
                {
                }

                //Add new Name
                dicSerie.Add(newName, sender);
            }
			
		}
		#endregion
		
		
		#region Statusmeldung
		/// <summary>
		///
		/// </summary>
		/// <param name="Message"></param>
		private void StatusMessage(String Message)
		{
			// At most one error label is shown: an earlier label named "Error" is removed before
			// the new one is added.
			ToolStripStatusLabel ErrorStatus = new ToolStripStatusLabel();
			ErrorStatus.Image = Icons.Error_18;
			ErrorStatus.Name = "Error";
			ErrorStatus.Size = new Size(134, 18);
			ErrorStatus.Text = Message;
			if (statusStrip.Items.Find("Error", true).Count() > 0)
			{
                statusStrip.Items.RemoveByKey("Error");
			}
			statusStrip.Items.Add(ErrorStatus);
		}
		#endregion

		#region FMain_FormClosing
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{

            // Settings are saved before the log-job check, so they are written even when closing
            // is cancelled.
            Program.splashScreenClose(null, null);

            FT_UserData.Save();

            IEnumerable<LogJobclass> LogJobs = Elements.Values.OfType<LogJobclass>();

            // Check if overriden!
            foreach (LogJobclass l in LogJobs)
            {
                // OfType also yields subclasses, but only instances of exactly LogJobclass can
                // cancel the close. A running log job or unsaved data keeps the window open.
                if (l.GetType() == typeof(LogJobclass))
                {
                    if (l.IsRunning || !l.AllDataSaved)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            InitTimer.Stop();

            syteNix.COMclass.Fehler.Enqueue(DateTime.Now + " Beende Diagramme");



            // The query is re-run on each pass because DiagramDelete removes the entry; changing a
            // Dictionary during enumeration would throw.
            while (Elements.Values.OfType<Diagramclass>().Count() > 0)
            {
                IEnumerable<Diagramclass> Diagrams = Elements.Values.OfType<Diagramclass>();

                Diagramclass TheDiag = Diagrams.First();

                TheDiag.Stop();

                DiagramDelete(TheDiag, null);
                
            }

            syteNix.COMclass.Fehler.Enqueue(DateTime.Now + " Beende Logjobs");

            // LogJobs is a lazy query over Elements.Values, so Count() re-evaluates after each
            // removal and the loop ends when no log job remains.
            while (LogJobs.Count() > 0)
            {
                LogJobs = Elements.Values.OfType<LogJobclass>();
                LogJobclass TheLogJob = LogJobs.First();


                TheLogJob.Stop();
                Elements.Remove(TheLogJob.Name);
                TheLogJob.Dispose();
            }

			syteNix.COMclass.Fehler.Enqueue(DateTime.Now + " Beende COMs");
			
			while (Elements.Values.OfType<syteNix.COMclass>().Count() > 0)
			{
				
                IEnumerable<syteNix.COMclass> Coms = Elements.Values.OfType<syteNix.COMclass>();
                syteNix.COMclass com = Coms.First<syteNix.COMclass>();

                // Each port is stopped in turn. The exit flag is set and the worker pulsed if it
                // is running; then the UI thread blocks in 200 ms steps until JobRunning turns
                // false, logging a wait message each time.
                com.JobExit = true;

                if (com.JobRunning)
                {
                    com.JobPulse();
                }

                this.InitPortNames.Remove(com.PortName);

                while (com.JobRunning)
                {
                    syteNix.COMclass.Fehler.Enqueue(DateTime.Now + " Warte auf " + com.PortName + "!");

                    Thread.Sleep(200);
                }

				Elements.Remove(com.PortName);

				com.Dispose();
				
			}

            // Removes any remaining entries that none of the loops above handled.
            Elements.Clear();

            timerUpdate.Stop();
            timerCOMRead.Stop();

			syteNix.COMclass.Fehler.Enqueue(DateTime.Now + " Anwendung normal beendet.");
			// Flushes the final messages to the log file or debug boxes. The handler ends by
			// starting timerCOMRead again.
			timerCOMRead_Tick(null, null);
		}
		#endregion
        
        /// <summary>
        /// Only one properties window exists, found by its form Name. A repeated call only switches
        /// its tab and brings it to the front.
        /// </summary>
        public void ModulePropertiesFormOpen(object sender, EventArgs e)
        {
            string TabPagename = string.Empty;
            // Only a context-menu MenuItem supplies a tab page name, taken from its parent menu's
            // Name. The main-menu entry is a ToolStripMenuItem, so it leaves the name empty.
            if (sender.GetType() == typeof(MenuItem))
            {
                TabPagename = (sender as MenuItem).Parent.Name;
            }
            if (Application.OpenForms["ModulePropertiesForm"] != null)
            {
                (Application.OpenForms["ModulePropertiesForm"] as FModuleProperties).SwitchToModule(TabPagename);
                Application.OpenForms["ModulePropertiesForm"].BringToFront();
            }
            else
            {
                List<syteNix.COMclass> COMs = new List<syteNix.COMclass>();

                foreach (syteNix.COMclass com in Elements.Select(item => item.Value).OfType<syteNix.COMclass>())
                {
                    COMs.Add(com);
                }

                // The COM list is copied when the window opens; ports added later are not passed
                // to it.
                FModuleProperties moduleProperties = new FModuleProperties(COMs);

                moduleProperties.Name = "ModulePropertiesForm";
                moduleProperties.SwitchToModule(TabPagename);
                moduleProperties.Show();
            }
        }

        /// <summary>
        /// Adds a "hidden modules" menu entry that re-shows the module when clicked. The entry's
        /// key and text are "Name Nb (Serial)", for example "X 2 (123)". A module that is already
        /// listed returns early, with no relayout.
        /// </summary>
        public void HideModule(UCModuleclass ucM)
        {
            string MenuName = ucM.ModuleName + " " + ucM.ModuleNb.ToString() + " (" + ucM.ModuleSerial + ")";
            if (hiddenModulesTSMItem.DropDownItems.ContainsKey(MenuName))
            {
                return;
            }
            // The text also serves as the item key, which ContainsKey and ShowModule's Find rely
            // on. Both HideModule overloads must build the same string.
            hiddenModulesTSMItem.DropDownItems.Add(new ToolStripMenuItem(MenuName, null, ucM.ShowModule, MenuName));
            hiddenModulesTSMItem.Visible = true;
            this.ReArrangeBoxes(null, null);
        }

        public void HideModule(Moduleclass M)
        {
            string MenuName = M.Name + " " + M.ModuleNb.ToString() + " (" + M.Serial + ")";
            if (hiddenModulesTSMItem.DropDownItems.ContainsKey(MenuName))
            {
                return;
            }
            hiddenModulesTSMItem.DropDownItems.Add(new ToolStripMenuItem(MenuName, null, M.visuals.ShowModule, MenuName));
            hiddenModulesTSMItem.Visible = true;
            ReArrangeBoxes(null, null);
        }

        /// <summary>
        /// Removes the module's hidden-menu entry, looked up by the same "Name Nb (Serial)" key
        /// that HideModule built.
        /// </summary>
        public void ShowModule(UCModuleclass ucM)
        {
            var modules = hiddenModulesTSMItem.DropDownItems.Find(ucM.ModuleName + " " + ucM.ModuleNb.ToString() + " (" + ucM.ModuleSerial + ")", true);
            if (modules.Count() > 0)
            {
                hiddenModulesTSMItem.DropDownItems.Remove(modules[0]);
            }
            // The hidden-modules menu is shown only while it holds at least one entry.
            if (hiddenModulesTSMItem.DropDownItems.Count == 0)
            {
                hiddenModulesTSMItem.Visible = false;
            }
            this.ReArrangeBoxes(null, null);
        }

        #region Logging

        /// <summary>
        /// Opens a single dialog for a new log job; if it is already open, the call brings it to
        /// the front.
        /// </summary>
        public void newLogJob_Click(object sender, EventArgs e)
        {

            if (Application.OpenForms["newLogJobForm"] != null)
            {
                Application.OpenForms["newLogJobForm"].BringToFront();
            }
            else
            {
                List<syteNix.COMclass> COMs = new List<syteNix.COMclass>();

                foreach (var Elem in Elements)
                {
                    if (Elem.Value.GetType() == typeof(syteNix.COMclass))
                    {
                        COMs.Add(Elem.Value as syteNix.COMclass);
                    }
                }

                // The dialog receives a snapshot of the exact COMclass entries and the interval
                // from the user settings.
                frmLogJob LJob = new frmLogJob(COMs, FT_UserData.LogIntervalMin);

                LJob.Name = "newLogJobForm";

                LJob.FormClosed += new FormClosedEventHandler(LogJobFormClosed);

                LJob.Show();
            }
        }

        /// <summary>
        /// When the dialog closed with OK, the handler builds a diagram for the new log job and
        /// registers both in Elements and in the menus, then relays out the window. The dialog is
        /// disposed whatever its result.
        /// </summary>
        private void LogJobFormClosed(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(frmLogJob))
            {
                frmLogJob form = sender as frmLogJob;

                if (form.DialogResult == DialogResult.OK)
                {
                    LogJobclass logJob = form.NewLogJob;

                    // The paired diagram is named "Diagramm " plus the log job name, the key that
                    // OpenJobDiagram and LogJobDelete look up.
                    Diagramclass diag = new Diagramclass(logJob);

                    diag.Name = "Diagramm " + logJob.Name;
                    diag.visuals.Text = diag.visuals.Name = diag.Name;

                    // When the log job is disposed, the diagram deletes itself first, and then
                    // LogJobDelete removes both Elements entries and the menu items.
                    logJob.WillDispose += new EventHandler<EventArgs>(diag.Delete);
                    logJob.WillDispose += new EventHandler<EventArgs>(LogJobDelete);

                    foreach (Seriesclass serie in logJob.Series)
                    {
                        diag.AddSeries(serie);
                    }

                    // New boxes go 6 px below the lowest existing box, for example at y 206 when
                    // the lowest bottom is 200; ReArrangeBoxes then repacks them.
                    logJob.visuals.BoxLocation = new Point(6, FindLowestBox() + 6);

                    // Add throws ArgumentException when either name is already a key, so names
                    // must be free; ObjectNameExists tests this.
                    Elements.Add(logJob.Name, logJob);
                    Elements.Add(diag.Name, diag);

                    this.Controls.Add(logJob.visuals);

                    // OpenJobDiagram looks up "Diagramm " plus the clicked item's Name, so it
                    // finds the diagram only when the item is named after the log job.
                    logJob.visuals.LogJobMenuItem.Click += new EventHandler(OpenJobDiagram);
                    diag.visuals.DiagramMenuItem.Click += new EventHandler(OpenJobDiagram);

                    //After starting will be drawn even if box is invisible!
                    diag.visuals.Box.Visible = false;

                    logJobsTSMItem.DropDownItems.Add(logJob.visuals.LogJobMenuItem);
                    diagramsTSMItem.DropDownItems.Add(diag.visuals.DiagramMenuItem);

                    logJob.visuals.PerformLayout();
                    ReArrangeBoxes(null, null);
                }

                form.Dispose();
            }
        }

        /// <summary>
        /// The sender supplies the log job name, either as a ToolStripMenuItem's Name or a
        /// LogJobclass's Name. The matching diagram window is shown, or a message is queued when
        /// there is none.
        /// </summary>
        public void OpenJobDiagram(object sender, EventArgs e)
        {
            object Diag;
            string strName = string.Empty;

            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                strName = (sender as ToolStripMenuItem).Name;
            }
            if (sender.GetType() == typeof(LogJobclass))
            {
                strName = (sender as LogJobclass).Name;
            }

            // A miss leaves Diag null, which takes the message branch below.
            Elements.TryGetValue("Diagramm " + strName, out Diag);

            if (Diag != null)
            {
                if (Diag.GetType() == typeof(Diagramclass))
                {
                    (Diag as Diagramclass).visuals.Show();
                }
            }
            else
            {
                syteNix.COMclass.Fehler.Enqueue($"{DateTime.Now} Kein Diagramm-Form Diagramm {strName} gefunden!");
            }

        }

        /// <summary>
        /// Tears down the log job's box and menu item and both Elements entries, the log job and
        /// its "Diagramm " diagram. It also removes the diagram's menu item when the diagram was
        /// still registered.
        /// </summary>
        public void LogJobDelete(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(LogJobclass))
            {
                LogJobclass logjob = sender as LogJobclass;

                object DiagX;

                try
                {
                    // A null Name makes these calls throw ArgumentNullException, which the catch
                    // reports before leaving.
                    Elements.TryGetValue("Diagramm " + logjob.Name, out DiagX);
                    Elements.Remove(logjob.Name);
                    Elements.Remove("Diagramm " + logjob.Name);
                }
                catch (ArgumentNullException)
                {
                    syteNix.COMclass.Fehler.Enqueue($"{DateTime.Now} Kein gültiger LogJob!: { (sender as LogJobclass).Name }");
                    return;
                }
                this.Controls.Remove(logjob.visuals);
                logJobsTSMItem.DropDownItems.Remove(logjob.visuals.LogJobMenuItem);
                if (DiagX != null)
                {
                    diagramsTSMItem.DropDownItems.Remove((DiagX as Diagramclass).visuals.DiagramMenuItem);
                }

                ReArrangeBoxes(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Only queues a message in Fehler; it does not throw.
        /// </summary>
        public static void NotImplemented(string Function)
        {
            syteNix.COMclass.Fehler.Enqueue($"{DateTime.Now} Die Funktion { Function }ist noch nicht implementiert!");
        }



        #region newDiagram

        /// <summary>
        /// Opens a single new-diagram dialog, passing a snapshot of the exact COMclass entries.
        /// </summary>
        public void newDiagram_Click(object sender, EventArgs e)
        {
            if (Application.OpenForms["newDiagramForm"] != null)
            {
                Application.OpenForms["newDiagramForm"].BringToFront();
            }
            else
            {
                List<syteNix.COMclass> COMs = new List<syteNix.COMclass>();

                foreach (var Elem in Elements)
                {
                    if (Elem.Value.GetType() == typeof(syteNix.COMclass))
                    {
                        COMs.Add(Elem.Value as syteNix.COMclass);
                    }
                }

                frmDiagram form = new frmDiagram(COMs);

                form.Name = "newDiagramForm";

                form.FormClosed += new FormClosedEventHandler(DiagramFormClosed);

                form.Show();
            }
        }

        /// <summary>
        /// When the dialog closed with OK, the handler labels the new diagram, registers it under
        /// its Name, adds its box to the form, starts it and adds its menu item. The dialog is
        /// disposed afterwards.
        /// </summary>
        private void DiagramFormClosed(object sender, EventArgs e)
        {

            if (sender.GetType() == typeof(frmDiagram))
            {
                frmDiagram form = sender as frmDiagram;

                if (form.DialogResult == DialogResult.OK)
                {
                    Diagramclass diag = form.NewDiagram;

                    // The box and the window were labelled when the diagram was built, before the
                    // dialog took its name and interval.
                    diag.visuals.Text = diag.Name;
                    diag.visuals.Box.Text = "Diagramm: " + diag.Name;
                    // The box must contain a control named "lblInterval". Example: a 90-second
                    // interval shows "Interval: 90 s".
                    diag.visuals.Box.Controls["lblInterval"].Text = "Interval: " + diag.LogInterval.TotalSeconds.ToString() + " s";

                    // Disposing the diagram later runs DiagramDelete, which removes its entry, box
                    // and menu items.
                    diag.WillDispose += new EventHandler<EventArgs>(DiagramDelete);

                    diag.visuals.BoxLocation = new Point(6, FindLowestBox() + 6);

                    Elements.Add(diag.Name, diag);

                    // Unlike diagrams made with a log job, this diagram's box is placed on the
                    // main form.
                    this.Controls.Add(diag.visuals.Box);

                    this.PerformLayout();

                    // The diagram starts before its menu item is wired and listed.
                    diag.Start();

                    diag.visuals.DiagramMenuItem.Click += new EventHandler(OpenJobDiagram);

                    diagramsTSMItem.DropDownItems.Add(diag.visuals.DiagramMenuItem);

                    ReArrangeBoxes(null, null);
                }

                form.Dispose();

            }
        }

        /// <summary>
        /// Removes the diagram's Elements entry, box and menu item, then relays out the window.
        /// FMain_FormClosing relies on the entry being removed to end its loop.
        /// </summary>
        private void DiagramDelete(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(Diagramclass))
            {
                Diagramclass DiagX = sender as Diagramclass;

               try
                {
                    Elements.Remove(DiagX.Name);
                }
                catch (ArgumentNullException)
                {
                    syteNix.COMclass.Fehler.Enqueue($"{DateTime.Now} Kein gültiges Diagramm!: { DiagX.Name }");
                    return;
                }
                this.Controls.Remove(DiagX.visuals.Box);
                // The menu item is removed from both menus, since a diagram's item may sit in
                // either one.
                logJobsTSMItem.DropDownItems.Remove(DiagX.visuals.DiagramMenuItem);
                diagramsTSMItem.DropDownItems.Remove(DiagX.visuals.DiagramMenuItem);

                ReArrangeBoxes(sender, e);
                
            }
        }
        #endregion

        #region Visuals

        /// <summary>
        /// Returns the largest Bottom of any log-job, diagram or port box, visible or not, or 0
        /// when Elements is empty.
        /// </summary>
        public int FindLowestBox()
        {
            int MaxTop = 0;

            if (Elements.Count() != 0)
            {
                foreach (var Elem in Elements)
                {
                    if (Elem.Value.GetType() == typeof(LogJobclass) && MaxTop < (Elem.Value as LogJobclass).visuals.Bottom)
                    {
                        MaxTop = (Elem.Value as LogJobclass).visuals.Bottom;
                    }
                    if (Elem.Value.GetType() == typeof(Diagramclass) && MaxTop < (Elem.Value as Diagramclass).visuals.Bottom)
                    {
                        MaxTop = (Elem.Value as Diagramclass).visuals.Bottom;
                    }
                    if (Elem.Value.GetType() == typeof(syteNix.COMclass) && MaxTop < (Elem.Value as syteNix.COMclass).visuals.Bottom)
                    {
                        MaxTop = (Elem.Value as syteNix.COMclass).visuals.Bottom;
                    }
                }
            }
            return MaxTop;
        }

        /// <summary>
        /// Returns the largest Right among visible boxes only, or 0 when nothing qualifies;
        /// ReArrangeBoxes adds 20 px to it for the window width.
        /// </summary>
        public int GetMinWidth()
        {
            if (Elements.Count > 0)
            {
                int MaxRight = 0;

                foreach (var Elem in Elements)
                {
                    if (Elem.Value.GetType() == typeof(syteNix.COMclass) && (Elem.Value as syteNix.COMclass).visuals.Right > MaxRight & (Elem.Value as syteNix.COMclass).visuals.Visible)
                    {
                        MaxRight = (Elem.Value as syteNix.COMclass).visuals.Right;
                    }
                    if (Elem.Value.GetType() == typeof(LogJobclass) && (Elem.Value as LogJobclass).visuals.Right > MaxRight & (Elem.Value as LogJobclass).visuals.Visible)
                    {
                        MaxRight = (Elem.Value as LogJobclass).visuals.Right;
                    }
                    if (Elem.Value.GetType() == typeof(Diagramclass) && (Elem.Value as Diagramclass).visuals.Right > MaxRight & (Elem.Value as Diagramclass).visuals.Box.Visible)
                    {
                        MaxRight = (Elem.Value as Diagramclass).visuals.Right;
                    }
                }
                return MaxRight;
            }
            return 0;
        }

        /// <summary>
        /// Stacks visible boxes with a positive Bottom at x 6, each 6 px below the previous one,
        /// starting under the menu strip and in Elements order. It then sizes the window to fit.
        /// Example: with a 24 px menu strip, one 100 px port box lands at y 30 and ends at 130; a
        /// 22 px status strip gives 156, which is raised to the 180 minimum.
        /// </summary>
        private void ReArrangeBoxes(object sender, EventArgs e)
        {
            // x1 holds the running bottom edge, starting at the menu strip's bottom.
            int x1 = this.menuStrip.Height;

            const int x0 = 6;

            if (Elements.Count() != 0)
            {
                foreach (var Elem in Elements)
                {
                    // Log-job boxes need an extra PerformLayout before their height is read for
                    // the next position.
                    if (Elem.Value.GetType() == typeof(LogJobclass) && (Elem.Value as LogJobclass).visuals.Bottom > 0 && (Elem.Value as LogJobclass).visuals.Visible)
                    {
                        (Elem.Value as LogJobclass).visuals.Location = new Point(x0, x1 + 6);
                        this.PerformLayout();
                        x1 = (Elem.Value as LogJobclass).visuals.Top + (Elem.Value as LogJobclass).visuals.Height;
                    }
                    if (Elem.Value.GetType() == typeof(Diagramclass) && (Elem.Value as Diagramclass).visuals.Bottom > 0 && (Elem.Value as Diagramclass).visuals.Box.Visible)
                    {
                        (Elem.Value as Diagramclass).visuals.BoxLocation = new Point(x0, x1 + 6);
                        x1 = (Elem.Value as Diagramclass).visuals.Bottom;
                    }
                    if (Elem.Value.GetType() == typeof(syteNix.COMclass) && (Elem.Value as syteNix.COMclass).visuals.Bottom > 0 && (Elem.Value as syteNix.COMclass).visuals.Visible)
                    {
                        (Elem.Value as syteNix.COMclass).visuals.Location = new Point(x0, x1 + 6);
                        x1 = (Elem.Value as syteNix.COMclass).visuals.Bottom;
                    }
                }
            }
            // If nothing was placed, x1 still equals the menu height, so with a menu strip of 24
            // px or less the window keeps its size.
            if (x1 <= 24)
            {
                return;
            }
            int X_width = 300;

            int X_height = 180;

            // The minimum is lowered first, because the earlier minimum, which is set to the
            // current size at the end, would otherwise stop the window from shrinking.
            this.MinimumSize = new Size(X_width, X_height);

            // Width is the rightmost visible box plus 20 px, but at least 300. For example, a
            // right edge of 406 gives 426.
            if ((X_width = GetMinWidth() + 20) < 300)
            {
                X_width = 300;
            }
            Rectangle area = System.Windows.Forms.Screen.FromControl(this).WorkingArea;
            // When the width or height does not fit the screen's working area, the window is
            // maximized and keeps its current minimum size.
            if (area.Width < X_width + 20)
            {
                this.WindowState = FormWindowState.Maximized;
                return;

            }
            if ((X_height = x1 + this.statusStrip.Height + 4) < 180)
            {
                X_height = 180;
            }
            if (X_height > Screen.FromControl(this).WorkingArea.Height)
            {
                this.WindowState = FormWindowState.Maximized;
                return;

            }

            // SetClientSizeCore wg. Performance anstatt ClientSize
            SetClientSizeCore(X_width, X_height);
            // The new size becomes the minimum, so the user cannot shrink the window below the
            // arranged boxes.
            this.MinimumSize = this.Size;
        }

		#endregion
		


        #region GUI
        /// <summary>
        /// Reads the menu item's current Checked state. CheckOnClick toggles it before Click fires,
        /// so a click sees the new state. The sender must be a ToolStripMenuItem, because it is
        /// cast to one below.
        /// </summary>
        private void debugToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MainFrm.DEBUG = debugToolStripMenuItem.Checked;
            // Both debug text boxes are shown only in debug mode.
            txtBoxCOMRead.Visible = (sender as ToolStripMenuItem).Checked;
            txtBoxDebug.Visible = (sender as ToolStripMenuItem).Checked;
            if (DEBUG)
            {
                timerCOMRead.Interval = 100;
            }
            else
            {
                timerCOMRead.Interval = 5000;
            }
            // Each COM object gets the new mode, so its own debug output follows the menu.
            foreach (var com in Elements.Select(item => item.Value).OfType<syteNix.COMclass>())
            {
                com.DEBUG = MainFrm.DEBUG;
            }
            timerCOMRead.Start();
        }

        private void profilSpeichernToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The actual saving happens in saveProfileDialog_FileOK once a name is confirmed.
            this.saveProfileDialog.ShowDialog();
        }

        private void profilLadenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (FT_UserData.Profile_RememberLastProfilePath)
            {
                // The dialog starts with the remembered or standard profile folder as its file
                // name. Path.GetFullPath throws ArgumentException on an empty path, so the chosen
                // setting must be set.
                openProfileDialog.FileName = Path.GetFullPath(FT_UserData.Profile_LastProfilePath);
            }
            else
            {
                openProfileDialog.FileName = Path.GetFullPath(FT_UserData.Profile_StandardProfilePath);
            }
            this.openProfileDialog.ShowDialog();
        }

        private void infoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Only one About window is kept, found by its form Name.
            if (Application.OpenForms["AboutAlreTia"] != null)
            {
                Application.OpenForms["AboutAlreTia"].BringToFront();
            }
            else
            {
                AboutAlreTia info = new AboutAlreTia();
                info.Name = "AboutAlreTia";

                info.FormClosed += new FormClosedEventHandler(infoToolStripMenuItem_Close);

                info.Show();
            }
        }
        /// <summary>
        /// The About window is disposed once closed, so the next click creates a new one.
        /// </summary>
        private void infoToolStripMenuItem_Close(object sender, System.EventArgs e)
        {
            (sender as AboutAlreTia).Dispose();
        }


        private void optionenTSMItem_Click(object sender, EventArgs e)
        {
            // A new, non-modal options dialog is created on each click.
            dlgOptions options = new dlgOptions();
            options.Name = "OptionsDialog";
            options.Show();
        }



		#endregion

        private void logJobsTSMItem_Click(object sender, EventArgs e)
        {

        }

    }
}

using System;
using System.Windows.Forms;
using System.Linq;
using syteNix;

namespace AlreTia.Devices
{
	/// <summary>
	/// Description of UCModuleclass.
	/// </summary>
	public partial class UCModuleclass : UserControl
    {
        #region public Eigenschaften
        /// <summary>
        /// Returns the Name of the Module (e.g. FGM96DK)
        /// </summary>
        public string ModuleName { get { return _modul.Name; } }
        /// <summary>
        /// returns the modulenumber
        /// </summary>
        public byte ModuleNb { get { return _modul.ModuleNb; } }
        /// <summary>
        /// Returns the Serialnumber of the Module as String
        /// </summary>
        public string ModuleSerial { get { return _modul.Serial; } }
        /// <summary>
        /// Returns whether the module is shown, whatever the Enabled state of its parents
        /// </summary>
        public bool ModuleEnabled { get { return _modul.Enabled; } }
        /// <summary>
        /// returns the Adress of the Hosting SplitterPanel
        /// </summary>
        public SplitterPanel Channels { get { return ModuleContainer.Panel2; } }
        #endregion
        #region public Methoden
        /// <summary>
        /// can be called to update Serialnumber and Firmwareversion after they have been read from the module
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UpdateModuleData(object sender, EventArgs e)
        {
            // The serial number also becomes the context menu's Name, so the menu can be told
            // apart by module serial.
            lblSeriennummer.Text = _modul.Serial;
            CMSModule.Name = _modul.Serial;
            lblModulname.Text = _modul.Name + " " + _modul.ModuleNb.ToString("D1");
        }
        /// <summary>
        /// can be called to update the Temperature displayed on the Channels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UpdateTemperatures(object sender, EventArgs e)
        {
            foreach (Channelclass ch in _modul.Channels)
            {
                ch.visuals.ShowTemperature(this, e);
            }
        }
        /// <summary>
        /// activate this module and start reading the operational settings
        /// </summary>
        public void Activate()
        {
            this.CMSModule = new ContextMenu();

            // Needs a form named "MainFrm" to be open when Activate runs, because its handler is
            // bound here.
            this.CMSModule.MenuItems.Add(new MenuItem("Moduleinstellungen", new EventHandler((Application.OpenForms["MainFrm"] as MainFrm).ModulePropertiesFormOpen))
            {
                Name = "Moduleproperties"
            });

            // The menu item starts checked and bound to Stop. setStarted and setStopped swap Click
            // between Start and Stop, so its check mark always matches the next action.
            CMSModule.MenuItems.Add(new MenuItem("aut. Temperatur Update", new EventHandler(_modul.Stop))
            {
                Name = "tempupdate",
                Checked = true
            });

            // Add Menu for Averaged/Live temperature update
            var miChangeTemp = new MenuItem("Temperaturanzeige")
            {
                Name = "typeTemp"
            };
            // "averagedTemp" and "liveTemp" act as a radio pair in ChangeShownTemperature.
            // Averaged is the starting choice, and only one is ever checked.
            miChangeTemp.MenuItems.Add(new MenuItem("gemittelte Temperatur", new EventHandler(ChangeShownTemperature))
            { 
                Name = "averagedTemp",
                Checked = true
            });
            miChangeTemp.MenuItems.Add(new MenuItem("Live-Temperatur", new EventHandler(ChangeShownTemperature))
            { 
                Name = "liveTemp",
                Checked = false
            });
            CMSModule.MenuItems.Add(miChangeTemp);


            var miSortModules = new MenuItem("Sortieren")
            {
                Name = "sortModules"
            };
            miSortModules.MenuItems.Add(new MenuItem("aufsteigend", new EventHandler(_modul.COM.visuals.SortModules))
            {
                Name = "sortmodasc"
            });
            miSortModules.MenuItems.Add(new MenuItem("absteigend", new EventHandler(_modul.COM.visuals.SortModules))
            {
                Name = "sortmoddesc"
            });

            CMSModule.MenuItems.Add(miSortModules);           
            
            CMSModule.MenuItems.Add(new MenuItem("Ausblenden", new EventHandler(HideModule))
            {
                Name = "hideModule"
            });

            this.ModuleContainer.Panel1.ContextMenu = CMSModule;
            lblModulname.Text = _modul.Name + " " + _modul.Address;
            //Activate all and start updating
            this.ReadModulParameter(this, null);
            
            // The control starts disabled in the designer and is enabled only after the menu is
            // built and the reads are queued.
            Enabled = true;
        }

        private void ChangeShownTemperature(object sender, EventArgs e) 
        {
            // Only MenuItem senders are handled. The exact type is compared, so subclasses are
            // ignored.
            if (sender.GetType() != typeof(MenuItem))
                return;

            if ((sender as MenuItem).Name == "liveTemp")
            {
                // Find with searchAllChildren reaches items inside the "Temperaturanzeige"
                // submenu.
                MenuItem miTemp = CMSModule.MenuItems.Find("averagedTemp", true)[0];
                if (miTemp != null)
                {
                    miTemp.Checked = false;
                    (sender as MenuItem).Checked = true;

                    _modul.ShownTemperatures = ShownTemp_t.ST_LIVE;
                }
            }
            if ((sender as MenuItem).Name == "averagedTemp")
            {
                MenuItem miTemp = CMSModule.MenuItems.Find("liveTemp", true)[0];
                if (miTemp != null)
                {
                    miTemp.Checked = false;
                    (sender as MenuItem).Checked = true;

                    _modul.ShownTemperatures = ShownTemp_t.ST_AVERAGED;
                }
            }
        }

        /// <summary>
        /// Jobs are queued on the port's shared queue in this order. Jobs built with
        /// JobEventArgs(true) also get a visJob: active channels update the channel display, the
        /// firmware read updates the module labels, and the calibration read runs CheckMultical.
        /// </summary>
        private void ReadModulParameter(object sender, EventArgs e)
        {
            //Activate all
            Jobclass activeChannelsJob = new Jobclass(this, new JobEventArgs(true));
            activeChannelsJob.Job += new EventHandler<EventArgs>(_modul.ReadActiveChannels);
            activeChannelsJob.visJob += new EventHandler<EventArgs>(_modul.UpdateActiveChannels);
            _modul.COM.JobQueue.Enqueue(activeChannelsJob);
            //read serial number
            Jobclass serialJob = new Jobclass(this, new JobEventArgs(false));
            serialJob.Job += new EventHandler<EventArgs>(_modul.ReadSerialnumber);
            _modul.COM.JobQueue.Enqueue(serialJob);

            // read firmware version
            Jobclass firmwareJob = new Jobclass(this, new JobEventArgs(true));
            firmwareJob.Job += new EventHandler<EventArgs>(_modul.ReadFirmwareversion);
            firmwareJob.visJob += new EventHandler<EventArgs>(UpdateModuleData);
            _modul.COM.JobQueue.Enqueue(firmwareJob);
            //read operation limits
            Jobclass limitsJob = new Jobclass(this, new JobEventArgs(false));
            limitsJob.Job += new EventHandler<EventArgs>(_modul.ReadOperationTemperatureLimits);
            _modul.COM.JobQueue.Enqueue(limitsJob);

            Jobclass analogRangeJob = new Jobclass(this, new JobEventArgs(false));
            analogRangeJob.Job += new EventHandler<EventArgs>(_modul.ReadAnalogOutputRange);
            _modul.COM.JobQueue.Enqueue(analogRangeJob);

            //channel.ReadActiveCalibration + module.CheckMultical
            Jobclass calibrationJob = new Jobclass(this, new JobEventArgs(true));
            // The calibration is read only through the first channel. The module must therefore
            // have at least one channel.
            calibrationJob.Job += new EventHandler<EventArgs>(_modul.Channels[0].ReadActiveCalibration);
            calibrationJob.visJob += new EventHandler<EventArgs>(_modul.CheckMultical);
            _modul.COM.JobQueue.Enqueue(calibrationJob);
        }
        /// <summary>
        /// removes this module from the visualisation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HideModule(object sender, EventArgs e)
        {
            Visible = false;
            Enabled = false;
            _modul.Enabled = false;
            // The port-level display is hidden once no module on it is enabled. The modules are
            // then rearranged and MainFrm is told.
            if (_modul.COM.visuals.EnabledCount == 0)
                _modul.COM.visuals.Visible = false;
            else
                _modul.COM.visuals.Visible = true;
            _modul.COM.visuals.ArrangeModules(null,null);
			Parent.Invalidate();
			(Application.OpenForms["MainFrm"] as MainFrm).HideModule(this);
        }
        /// <summary>
        /// shows this module in the visualisation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ShowModule(object sender, EventArgs e)
        {
            Visible = true;
            Enabled = true;
            _modul.Enabled = true;
            // A hidden module stopped polling; it starts again when its automatic update is on.
            MenuItem[] tempupdate = CMSModule.MenuItems.Find("tempupdate", true);
            if (tempupdate.Length > 0 && tempupdate[0].Checked)
                _modul.Start(this, null);
            // Same visibility rule as HideModule, run after this module is re-enabled.
            if (_modul.COM.visuals.EnabledCount == 0)
                _modul.COM.visuals.Visible = false;
            else
                _modul.COM.visuals.Visible = true;
            _modul.COM.visuals.ArrangeModules(null,null);
			Parent.Invalidate();
			(Application.OpenForms["MainFrm"] as MainFrm).ShowModule(this);
        }
        private void setStarted(object sender, EventArgs e)
        {
            // Runs when the module starts. Swapping the handlers makes the next click call Stop,
            // and only once, however often the module was started before.
            MenuItem[] r = CMSModule.MenuItems.Find("tempupdate", true);
            if (r[0] != null)
            {
                r[0].Checked = true;
                r[0].Click -= _modul.Start;
                r[0].Click -= _modul.Stop;
                r[0].Click += _modul.Stop;
            }
        }
        /// <summary>
        /// Handler for Moduleclass.Stopped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void setStopped(object sender, EventArgs e)
        {
            // Runs when the module stops. The next click on "tempupdate" calls Start, once.
            MenuItem[] r = CMSModule.MenuItems.Find("tempupdate", true);
            if (r[0] != null)
            {
                r[0].Checked = false;
                r[0].Click -= _modul.Start;
                r[0].Click += _modul.Start;
                r[0].Click -= _modul.Stop;
            }
        }
        #endregion
        private Moduleclass _modul;
        /// <summary>
        /// context menu of the module UC
        /// </summary>
        public ContextMenu CMSModule;
        
        /// <summary>
        /// Creates a new instance of the module UC
        /// </summary>
        /// <param name="Modul">Module that is shown</param>
		public UCModuleclass(Moduleclass Modul)
		{
			_modul = Modul;
			InitializeComponent();
			
			this.lblModulname.Text = _modul.Name +" " + _modul.ModuleNb.ToString("D1");
			// Subscribes to the module's start and stop events so the "tempupdate" item stays in
			// step. CMSModule must exist before either event fires, so Activate has to run first.
			_modul.Started += new EventHandler(setStarted);
            _modul.Stopped += new EventHandler(setStopped);
        }
		/// <summary>
		/// Refreshes the child components
		/// </summary>
		public override void Refresh()
		{
			ModuleContainer.Refresh();
		}
		
		void ModuleContainer_Panel2_ControlAdded(object sender, ControlEventArgs e)
		{
			// The height follows the last added channel. With more than four channels, the width
			// stops at the fourth (index 3), so the second row fits in the same width. The value 3
			// is a margin, and SplitterDistance adds the label panel.
			int x = ModuleContainer.Panel2.Controls.Count;
            if (x > 0)
            {
                this.Height = ModuleContainer.Panel2.Controls[x - 1].Bottom + 3;
                if (x > 4)
                    this.Width = ModuleContainer.Panel2.Controls[3].Right + 3 + ModuleContainer.SplitterDistance;
                else
                    this.Width = ModuleContainer.Panel2.Controls[x - 1].Right + 3 + ModuleContainer.SplitterDistance;
            }

		}
		
		/// <summary>
		/// Returns the Modulenumber as integer
		/// </summary>
		public int NumericModuleAddress
		{
			get {
				// An empty address gives 0. Otherwise characters 1 and 2 are read as hex, so "A1F"
				// gives 0x1F = 31. The address must have at least three characters.
				if (_modul.Address == "")
					return 0;
				return Convert.ToInt16(_modul.Address.Substring(1, 2), 16); }
		}
	}
}

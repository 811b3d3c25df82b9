/*
 * Displays one channel's temperature, on/off state and editable series name inside a module's
 * panel. The constructor stores the channel and module, lays out and places the control, builds a
 * one-item context menu and gives the channel a default name. ShowTemperature and the Enabled
 * setter both rewrite the temperature label, so whichever runs last decides its text. Name edits
 * reach the channel only through ChannelNameChange, which rejects unchanged names and those the
 * main form reports as duplicates.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

namespace AlreTia.Devices
{
	/// <summary>
	/// Description of UCChannelclass.
	/// </summary>
	public partial class UCChannelclass : UserControl
	{
        #region startup methods
        /// <summary>
        /// Set by the constructor and read by every method, so none of them may run before
        /// construction.
        /// </summary>
        private Channelclass _ch;
        private Moduleclass _mod;

        /// <summary>
        /// Reads only the first Y value of the channel's temperature series and finishes by calling
        /// Refresh on the module's visuals.
        /// </summary>
        public void ShowTemperature(object sender, EventArgs e)
        {
            if (_ch.visuals.Enabled)
            {
                double tVal = _ch.Temperature.YValues[0];
                // Readings of 351.0 or more show as dashes; 350.9 shows as "350.9°C", formatted
                // with the current culture's decimal separator.
                if (tVal < 351.0)
                    lblTemperature.Text = _ch.Temperature.YValues[0].ToString("0.0°C");
                else
                    lblTemperature.Text = "---.-°C"; 
            }
            else
            {
                // Any UI culture whose name starts with "en" gets English text; every other
                // culture gets German.
                if (CultureInfo.CurrentUICulture.Name.StartsWith("en"))
                    lblTemperature.Text = "off";
                else
                    lblTemperature.Text = "aus";
            }
            _mod.visuals.Refresh();
        }
        #endregion

        #region public Methoden
        /// <summary>
        /// can be called whenever reordering is necessary and arrange the Channels from left to right/down
        /// </summary>
        public void Arrange()
        {

            // Channels 1 to 4 go in the first row and channels 5 and up in the second. Each slot
            // is one control width, so channel 6 lands at x = Width, y = Height.
            int row = 0;
            if (_ch.ChNr > 4)
                row = 1;
            this.Location = new Point(((_ch.ChNr - 1) % 4) * this.Width, row * this.Height);
        }

        /// <summary>
        /// Only flips the channel flag; the display changes when GetActive copies the flag into
        /// Enabled.
        /// </summary>
        private void ToggleActive(object sender, EventArgs e)
        {
            if (!_ch.IsActive)
            {
                _ch.IsActive = true;
            }
            else
            {
                _ch.IsActive = false;
            }
        }

        public void GetActive(object sender, EventArgs e)
        {
            Enabled = _ch.IsActive;
        }
        #endregion
        #region public Eigenschaften
        /// <summary>
        /// if True the Channel is Shown on the screen
        /// </summary>
        public bool Enabled
        {
            // Reports the temperature label's state, which the setter changes together with the
            // other two child controls.
            get { return lblTemperature.Enabled; }
            set
            {
                if (value == true)
                {
                    // The constructor adds the "switchonoff" item, so find[0] exists once
                    // construction is done.
                    MenuItem[] find = CMSChannel.MenuItems.Find("switchonoff", true);

                    if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("en"))
                        find[0].Text = "Switch Off";
                    else
                        find[0].Text = "ausschalten";

                    lblChannelNb.Enabled = true;

                    lblTemperature.Enabled = true;


                    txtSeriesName.Enabled = true;
                    // Overwrites the label with the current reading, or with "off"/"aus" if the
                    // channel's visuals are disabled.
                    ShowTemperature(null, null);// show the recent temperature, if possible
                }
                else
                {
                    MenuItem[] find = CMSChannel.MenuItems.Find("switchonoff", true);
                    if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("en"))
                    {
                        find[0].Text = "Switch On";
                        lblChannelNb.Enabled = false;

                        lblTemperature.Enabled = false;
                        lblTemperature.Text = "Off";

                        txtSeriesName.Enabled = false;
                    }
                    else
                    {
                        find[0].Text = "einschalten";
                        lblChannelNb.Enabled = false;

                        lblTemperature.Enabled = false;
                        lblTemperature.Text = "aus";

                        txtSeriesName.Enabled = false;
                    }

                }
            }
        }
        #endregion
		public UCChannelclass(Channelclass Channel, Moduleclass Module)
		{
            // Assigned before Arrange, which reads the channel number.
            _ch = Channel;
            _mod = Module;
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

            // Placed once InitializeComponent has set Width and Height.
            Arrange();
			
            // Created after InitializeComponent; the Enabled setter looks its item up by name.
            CMSChannel = new ContextMenu();

            MenuItem miSwitchOnOff;
            if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("en"))
            {
                miSwitchOnOff = new MenuItem("Switch Off", new EventHandler(ToggleActive));
            }
            else
            {
                miSwitchOnOff = new MenuItem("abschalten", new EventHandler(ToggleActive));
            }
            miSwitchOnOff.Name = "switchonoff";
            CMSChannel.MenuItems.Add(miSwitchOnOff);

            this.ContextMenu = CMSChannel;

            this.lblChannelNb.Text = "Kanal " + _ch.ChNr;
            // Skips the first three characters of the port name; for example, port "COM7", module
            // 2 and channel 3 give "C7M2_Ch3".
            txtSeriesName.Text = "C" + _mod.PortName.Substring(3) + "M" + _mod.ModuleNb + "_Ch" + _ch.ChNr;
            // Written directly, without the duplicate check that ChannelNameChange applies.
            _ch.Name = txtSeriesName.Text;
        }
        #region Visuelle Rückkopplung
        /// <summary>
        /// When the main form reports a duplicate, the channel keeps its previous name while the
        /// box still shows the new text.
        /// </summary>
        public void ChannelNameChange(object sender, EventArgs e)
        {
            if (_ch.Name != txtSeriesName.Text)
            {
                if (!MainFrm.CheckChannelNameDuplicates(sender, e))
                    _ch.Name = txtSeriesName.Text;
            }

        }
        /// <summary>
        /// =>seriesName.text (de) =>channel.name (e)
        /// </summary>
        public string SeriesName_Text
        {
            get { return txtSeriesName.Text; }
             
        }
        /// <summary>
        /// Sets the box text, then sends it through the same duplicate check as a manual edit.
        /// </summary>
        public void SetSeriesName_Text(string NewName)
        {
            // The name shown so far becomes the old name, as entering the box does.
            txtSeriesName.SaveText(null, null);
            txtSeriesName.Text = NewName;
            ChannelNameChange(txtSeriesName, null);
        }
        public string SeriesName_OldName
        {
            get { return txtSeriesName.OldName; }
        }
        #endregion

        /// <summary>
        /// Pressing Return raises Leave, which runs ChannelNameChange, then saves the current text
        /// as the old name.
        /// </summary>
        private void txtSeriesName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                (sender as TextBoxRevert).OnLeave(e);
                (sender as TextBoxRevert).SaveText(null, null);
            }
        }

    }
}

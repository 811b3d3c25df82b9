/*
 * Shows one device module at a time, drawn from every module of every port in the given list: a
 * header with name, number, firmware and serial, and below it one UCChannelProperties panel per
 * channel. _module is a flat list built by ResetModuleList, and _mi indexes the module shown. Each
 * module switch calls DrawHeader, DrawChannels and Arrange_ChannelProperties in that order,
 * because the layout step needs the final set of panels. Firmware and active-channel reads are
 * queued as Jobclass items on the module's port JobQueue, and the firmware job's visJob callback
 * refreshes the header later. UpdateAnalog and UpdateRelais forward outside updates to every
 * channel panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using syteNix;
using AlreTia.Devices;
using AlreTia.ModuleProperties;

namespace AlreTia
{
    public class FModuleProperties : Form
    {
        private IContainer components;
        private Button btnPrevModule;
        private Button btnNextModule;
        private Label lblModulname;
        private Label lblModulnummer;
        private Label lblFirmware;
        private Label lblSN;
        private Label lblFirmwareversion;
        private Label lblserial;
        /// <summary>
        /// Port list given to the constructor; ResetModuleList rebuilds _module from it.
        /// </summary>
        List<COMclass> COMS;
        /// <summary>
        /// Modules in port order, then by module index within each port.
        /// </summary>
        private List<Moduleclass> _module = new List<Moduleclass>();
        /// <summary>
        /// Index into _module of the module on screen; Update_FormHeader reads it, so it must be
        /// valid whenever a queued header callback runs.
        /// </summary>
        private int _mi;
        /// <summary>
        /// Y position of the first channel panel. With the designer layout the button bottom is 13
        /// + 31 = 44, so panels start at 54.
        /// </summary>
        private int HeaderBottom { get { return btnNextModule.Bottom+10; } }

        public FModuleProperties(List<COMclass> COM)
        {
            COMS = COM;
            _mi = 0;

            this.InitializeComponent();
            ResetModuleList();
            // With no modules, no panel is added and Arrange_ChannelProperties returns at once,
            // leaving the designer size.
            if (_module.Count() > _mi)
            {
                // The module must have at least one channel. DrawChannels then reuses this panel
                // as index 0 and binds it again.
                UCChannelProperties mcp = new UCChannelProperties();
                mcp.SetChannel(_module[_mi].Channels[0]);
                Controls.Add(mcp);
                DrawHeader(_mi);
                DrawChannels(_mi);
            }
            Arrange_ChannelProperties();
        }

        /// <summary>
        /// Ports that are null or report zero modules add nothing.
        /// </summary>
        private void ResetModuleList()
        {
            _module.Clear();

            foreach (COMclass com in COMS)
            {
                if (com != null && com.ModuleCount > 0)
                {
                    for (byte m = 0; m < com.ModuleCount; m++)
                    {
                        _module.Add(com.Modules[m]);
                    }
                }
            }
        }

        private void Arrange_ChannelProperties()
        {
            // Panels are stacked in their order in Controls, each directly under the one before.
            // The height is the last panel's bottom plus a 7 pixel margin.
            var uccp = this.Controls.OfType<UCChannelProperties>().ToList();
            if (uccp == null || uccp.Count == 0)
                return;
            uccp[0].Top = HeaderBottom;
            for (int c = 1; c < uccp.Count(); c++)
                uccp[c].Top = uccp[c - 1].Bottom;

            int h = uccp.Last().Bottom + 7;
            int screenheight = Screen.GetWorkingArea(this).Height;
            int top = this.Top;
            // Scrolling is switched on when the form top plus content height passes the working
            // area height; h is then clamped to the working area.
            if (screenheight < (h + top))   // Form doesn't fit on Screen
            {
                // Example: the last panel's bottom is 354, so h = 361. On an 800 pixel working
                // area with the form top at 500, 861 > 800, so h becomes 300 and scrolling turns
                // on.
                h = screenheight - top;
                if (h < (uccp[0].Bottom + 7))
                    h = (uccp[0].Bottom + 7);   //Don't allow smaller hight than header to be visible

                AutoScroll = true;
                VScroll = true;
            }
            else
            {
                AutoScroll = false;
                VScroll = false;
            }
            // The client height is h, so a tall module scrolls within the working area.
            SetClientSizeCore(uccp.Last().Right + 7, h);
            this.PerformLayout();
        }

        /// <summary>
        /// An unknown or empty serial leaves the form unchanged. This method only turns the buttons
        /// on; DrawHeader has already set both from _mi.
        /// </summary>
        public void SwitchToModule(string SerialNumber)
        {
            if (SerialNumber.Equals(string.Empty))
                return;
            int i;
            if ((i = _module.FindIndex(m => m.Serial == SerialNumber)) > -1)
            {
                _mi = i;
                DrawHeader(_mi);
                DrawChannels(_mi);
                VScroll = false;
                if (_mi > 0)
                    btnPrevModule.Enabled = true;
                if (_mi < _module.Count - 1)
                    btnNextModule.Enabled = true;
                Arrange_ChannelProperties();
            }
        }

        #region Draw Things
        /// <summary>
        /// Firmware equal to "" counts as not read yet. A job then reads it, and Update_FormHeader
        /// runs as its visual callback. The queue is not pulsed here; DrawChannels always follows
        /// and calls JobPulse after adding its own job.
        /// </summary>
        private void DrawHeader(int iModul)
        {
            //Module Header
            if (_module[iModul].Firmware == "")
            {
                Jobclass j = new Jobclass(_module[iModul], new JobEventArgs(true));
                j.Job += _module[iModul].ReadFirmwareversion;
                j.visJob += Update_FormHeader;
                _module[iModul].COM.JobQueue.Enqueue(j);
            }
            else
            {
                // The handler ignores both arguments and always shows the module at _mi.
                Update_FormHeader(this, null);
            }
            btnPrevModule_Enable(null, null);
            btnNextModule_Enable(null, null);
        }

        /// <summary>
        /// Keeps the number of panels equal to ChannelCount and reuses existing panels. Example:
        /// with 4 panels and a 2-channel module, the last two are disposed and the first two
        /// rebound; with 2 panels and 5 channels, 0 and 1 are rebound and 2 to 4 created.
        /// </summary>
        private void DrawChannels(int iModul)
        {
            //reading Active Channels in BackgroundWorker
            Jobclass ReadChannels = new Jobclass(_module[iModul], new JobEventArgs(false));
            ReadChannels.Job += _module[iModul].ReadActiveChannels;
            _module[iModul].COM.JobQueue.Enqueue(ReadChannels);
            _module[iModul].COM.JobPulse();

            //Removing Channels from List
            var mcp = this.Controls.OfType<UCChannelProperties>().ToList();
            if (mcp == null)
                return;
            while (mcp.Count > _module[iModul].ChannelCount)
            {
                // The panel leaves Controls before it is disposed, then leaves the local list so
                // Last() names the next one.
                this.Controls.Remove(mcp.Last());
                mcp.Last().Dispose();
                mcp.RemoveAt(mcp.Count - 1);
            }

            //Adding necessary Channels to List
            for (byte ch = 0; ch < _module[iModul].ChannelCount; ch++)
            {
                // True when no panel exists yet at index ch.
                if (ch > mcp.Count() - 1)
                {
                    UCChannelProperties mcp1 = new UCChannelProperties();
                    mcp1.SetChannel(_module[iModul].Channels[ch]);
                    Controls.Add(mcp1);
                }
                else
                {
                    mcp[ch].SetChannel(_module[iModul].Channels[ch]);
                }
            }
        }
        #endregion

        #region Update Module Informations
        /// <summary>
        /// Lays the header out left to right. Each label's width is measured from its text with a
        /// temporary font of the same name and size, and the next label starts at that right edge.
        /// Example: a name at x 67 measuring 80 pixels puts the number at 147.
        /// </summary>
        private void Update_FormHeader(object sender, EventArgs e)
        {
            lblModulname.Text = _module[_mi].Name;
            using (Font font = new Font(lblModulname.Font.Name, lblModulname.Font.Size))
                lblModulname.Width = TextRenderer.MeasureText(_module[_mi].Name, font).Width;
            lblModulnummer.Left = lblModulname.Location.X + lblModulname.Width;
            lblModulnummer.Text = _module[_mi].ModuleNb.ToString();
            using (Font font = new Font(lblModulnummer.Font.Name, lblModulnummer.Font.Size))
                lblModulnummer.Width = TextRenderer.MeasureText(_module[_mi].ModuleNb.ToString(), font).Width;
            lblFirmwareversion.Text = _module[_mi].Firmware;
            using (Font font = new Font(lblFirmwareversion.Font.Name, lblFirmwareversion.Font.Size))
                lblFirmwareversion.Width = TextRenderer.MeasureText(_module[_mi].Firmware, font).Width;
            // The firmware and s/n captions share one left edge right of the number, each with its
            // value after it, giving two small rows.
            lblFirmware.Left = lblModulnummer.Location.X + lblModulnummer.Width;
            lblFirmwareversion.Left = lblFirmware.Location.X + lblFirmware.Width;
            lblserial.Text = _module[_mi].Serial;
            using (Font font = new Font(lblFirmwareversion.Font.Name, lblFirmwareversion.Font.Size))
                lblserial.Width = TextRenderer.MeasureText(_module[_mi].Firmware, font).Width;
            lblSN.Left = lblModulnummer.Location.X + lblModulnummer.Width;
            lblserial.Left = lblSN.Location.X + lblSN.Width;
            btnNextModule_Enable(null, null);
            btnPrevModule_Enable(null, null);
        }
        #endregion

        #region Next Previous Module
        /// <summary>
        /// Looks only at the index, not at whether later modules are initialized.
        /// </summary>
        private void btnNextModule_Enable(object sender, EventArgs e)
        {
            if (_mi < _module.Count() - 1)
                btnNextModule.Enabled = true;
            else
                btnNextModule.Enabled = false;
        }

        //switch to next Module
        private void btnNextModule_Click(object sender, EventArgs e)
        {
            // Both buttons stay off during the switch; the _Enable calls at the end set them again
            // from the new _mi.
            btnNextModule.Enabled = false;
            btnPrevModule.Enabled = false;
            bool refreshlist = false;
            // i is the start index, restored when the search runs past the end.
            var i = _mi;
            // Skips modules that are still initializing or failed init. Past the end it falls back
            // to the start index and rebuilds the list, and stops there.
            do
            {
                _mi++;
                if (_mi > _module.Count() - 1)
                {
                    _mi = i;
                    refreshlist = true;
                }
            } while (!refreshlist && (_module[_mi].Initializing || (!_module[_mi].InitOk)));
            
            // The list is rebuilt but _mi keeps the restored index. Example: at _mi 1 of 4
            // modules, with modules 2 and 3 initializing, _mi goes 2, 3, then 4, falls back to 1
            // and the list is reloaded.
            if (refreshlist)
                ResetModuleList();

            DrawHeader(_mi);
            DrawChannels(_mi);
            Arrange_ChannelProperties();
            btnNextModule_Enable(null, null);
            btnPrevModule_Enable(null, null);
            btnNextModule.Invalidate();
            this.PerformLayout();
        }

        private void btnPrevModule_Enable(object sender, EventArgs e)
        {
            if (_mi > 0)
                btnPrevModule.Enabled = true;
            else
                btnPrevModule.Enabled = false;
        }

        //switch to prev Module
        private void btnPrevModule_Click(object sender, EventArgs e)
        {
            btnNextModule.Enabled = false;
            btnPrevModule.Enabled = false;
            bool refreshlist = false;
            var i = _mi;
            // Mirrors the next-module search but walks down and falls back when it goes below
            // zero.
            do
            {
                _mi--;
                if (_mi < 0)
                {
                    _mi = i;
                    refreshlist = true;
                }
            } while (!refreshlist && (_module[_mi].Initializing || (!_module[_mi].InitOk)));
            
            if (refreshlist)
                ResetModuleList();

            DrawHeader(_mi);
            DrawChannels(_mi);
            Arrange_ChannelProperties();
            btnNextModule_Enable(null, null);
            btnPrevModule_Enable(null, null);
            btnPrevModule.Invalidate();
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// The client height is compared with the content bottom. The extra 16 pixels leave room for
        /// the vertical scrollbar. At exactly equal heights neither branch runs.
        /// </summary>
        private void FModuleProperties_ResizeEnd(object sender, EventArgs e)
        {
            var uc = this.Controls.OfType<UCChannelProperties>().ToList();
            if (uc == null || uc.Count == 0)
                return;
            // Widens by 16 pixels for the scrollbar and keeps the dragged height.
            if (this.ClientSize.Height < (uc.Last().Bottom + 7))
            {
                AutoScroll = true;
                VScroll = true;
                SetClientSizeCore(uc.Last().Right + 7 + 16, ClientSize.Height);
            }
            if (this.ClientSize.Height > (uc.Last().Bottom + 7))
            {
                AutoScroll = false;
                VScroll = false;
                // When dragged taller than the content, the client area snaps back to the content
                // size.
                SetClientSizeCore(uc.Last().Right + 7, uc.Last().Bottom + 7);
            }
        }

        /// <summary>
        /// Passes sender and e unchanged to every channel panel.
        /// </summary>
        public void UpdateAnalog(object sender, EventArgs e)
        {
            var uc = this.Controls.OfType<UCChannelProperties>().ToList();
            if (uc == null)
                return;
            foreach (UCChannelProperties c in uc)
                c.uc2Analog_Update(sender, e);
        }

        public void UpdateRelais(object sender, EventArgs e)
        {
            var uc = this.Controls.OfType<UCChannelProperties>().ToList();
            if (uc == null)
                return;
            foreach (UCChannelProperties c in uc)
                c.uc2Relais_Update(sender, e);
        }

        public void UpdateSpectrum(object sender, EventArgs e)
        {
            //not yet in use
        }

        private void FModuleProperties_FormClosing(object sender, FormClosingEventArgs e)
        {
            var uc = this.Controls.OfType<UCChannelProperties>().ToList();
            if (uc == null)
                return;
            // Panels are removed and disposed from last to first.
            while (uc.Count() > 0)
            {
                var panel = uc.Last();
                this.Controls.Remove(panel);
                uc.RemoveAt(uc.Count - 1);
                panel.Dispose();
            }

            if (_module != null && _module.Count > 0)
                _module.Clear();

            // The remaining buttons and labels are disposed, as the form's Dispose would do.
            foreach (Control c in this.Controls.Cast<Control>().ToList())
                c.Dispose();
            this.Controls.Clear();

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrevModule = new System.Windows.Forms.Button();
            this.btnNextModule = new System.Windows.Forms.Button();
            this.lblModulname = new System.Windows.Forms.Label();
            this.lblModulnummer = new System.Windows.Forms.Label();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.lblSN = new System.Windows.Forms.Label();
            this.lblFirmwareversion = new System.Windows.Forms.Label();
            this.lblserial = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnPrevModule
            // 
            this.btnPrevModule.Enabled = false;
            this.btnPrevModule.Location = new System.Drawing.Point(13, 13);
            this.btnPrevModule.Name = "btnPrevModule";
            this.btnPrevModule.Size = new System.Drawing.Size(46, 31);
            this.btnPrevModule.TabIndex = 0;
            this.btnPrevModule.Text = "<<";
            this.btnPrevModule.UseVisualStyleBackColor = true;
            this.btnPrevModule.Click += new System.EventHandler(this.btnPrevModule_Click);
            // 
            // btnNextModule
            // 
            this.btnNextModule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNextModule.Location = new System.Drawing.Point(546, 13);
            this.btnNextModule.Name = "btnNextModule";
            this.btnNextModule.Size = new System.Drawing.Size(46, 31);
            this.btnNextModule.TabIndex = 1;
            this.btnNextModule.Text = ">>";
            this.btnNextModule.UseVisualStyleBackColor = true;
            this.btnNextModule.Click += new System.EventHandler(this.btnNextModule_Click);
            // 
            // lblModulname
            // 
            this.lblModulname.AutoSize = true;
            this.lblModulname.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModulname.Location = new System.Drawing.Point(67, 15);
            this.lblModulname.Name = "lblModulname";
            this.lblModulname.Size = new System.Drawing.Size(80, 29);
            this.lblModulname.TabIndex = 2;
            this.lblModulname.Text = "FTMS";
            // 
            // lblModulnummer
            // 
            this.lblModulnummer.AutoSize = true;
            this.lblModulnummer.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModulnummer.Location = new System.Drawing.Point(141, 15);
            this.lblModulnummer.Name = "lblModulnummer";
            this.lblModulnummer.Size = new System.Drawing.Size(26, 29);
            this.lblModulnummer.TabIndex = 3;
            this.lblModulnummer.Text = "1";
            // 
            // lblFirmware
            // 
            this.lblFirmware.AutoSize = true;
            this.lblFirmware.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirmware.Location = new System.Drawing.Point(170, 16);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(52, 13);
            this.lblFirmware.TabIndex = 4;
            this.lblFirmware.Text = "Firmware:";
            // 
            // lblSN
            // 
            this.lblSN.AutoSize = true;
            this.lblSN.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSN.Location = new System.Drawing.Point(170, 30);
            this.lblSN.Name = "lblSN";
            this.lblSN.Size = new System.Drawing.Size(24, 13);
            this.lblSN.TabIndex = 5;
            this.lblSN.Text = "s/n:";
            // 
            // lblFirmwareversion
            // 
            this.lblFirmwareversion.AutoSize = true;
            this.lblFirmwareversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirmwareversion.Location = new System.Drawing.Point(225, 16);
            this.lblFirmwareversion.Name = "lblFirmwareversion";
            this.lblFirmwareversion.Size = new System.Drawing.Size(34, 13);
            this.lblFirmwareversion.TabIndex = 6;
            this.lblFirmwareversion.Text = "_.___";
            this.lblFirmwareversion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblserial
            // 
            this.lblserial.AutoSize = true;
            this.lblserial.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblserial.Location = new System.Drawing.Point(210, 30);
            this.lblserial.Name = "lblserial";
            this.lblserial.Size = new System.Drawing.Size(49, 13);
            this.lblserial.TabIndex = 7;
            this.lblserial.Text = "_______";
            this.lblserial.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FModuleProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 175);
            this.Controls.Add(this.lblserial);
            this.Controls.Add(this.lblFirmwareversion);
            this.Controls.Add(this.lblSN);
            this.Controls.Add(this.lblFirmware);
            this.Controls.Add(this.lblModulnummer);
            this.Controls.Add(this.lblModulname);
            this.Controls.Add(this.btnNextModule);
            this.Controls.Add(this.btnPrevModule);
            this.MinimumSize = new System.Drawing.Size(16, 170);
            this.Name = "FModuleProperties";
            this.Text = "Module-Einstellungen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FModuleProperties_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.FModuleProperties_ResizeEnd);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

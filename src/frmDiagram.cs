/*
 * Builds one new diagram from user-picked channels. The constructor gathers every channel of each
 * COM object that is not initializing into _channels and shows only their names in the available
 * list. The add and delete handlers move names between the two list boxes. On OK, MakeDiagram maps
 * the chosen names back to channel objects and adds them to _newdiagram. The two text boxes
 * validate on Leave, revert bad input, and write good values into _newdiagram; Cancel disposes it,
 * while OK leaves it to the caller through NewDiagram.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using syteNix;
using AlreTia.Devices;

namespace AlreTia
{
    public partial class frmDiagram : Form
    {

        /// <summary>
        /// Holds every collected channel, picked or not; the list boxes hold only names.
        /// </summary>
        public List<Channelclass> Channels { get { return _channels; } }
        private List<Channelclass> _channels;
        /// <summary>
        /// Created with the minimum log interval from user data, edited by the Leave handlers and
        /// filled by MakeDiagram.
        /// </summary>
        private Diagramclass _newdiagram;

        public frmDiagram(List<COMclass> COMs )
        {
            InitializeComponent();
            
            _channels = new List<Channelclass>();
            _newdiagram = new Diagramclass(MainFrm.FT_UserData.LogIntervalMin);
            txtDiagramName.Text = _newdiagram.Name;
            txtLogInterval.Text = _newdiagram.LogInterval.ToString();

            foreach (COMclass COM in COMs)
            {
                if (!COM.Initializing)
                {
                    foreach (Moduleclass mod in COM.Modules)
                    {
                        foreach (Channelclass channel in mod.Channels)
                        {
                            _channels.Add(channel);
                            lBAvailChannels.Items.Add(channel.Name);
                        }
                    }
                }
            }           
            // Empties the caller's own list after the channels are copied, so the caller sees an
            // empty COMs list afterwards.
            COMs.Clear();
        }
        
        private void btnadd_Click(object sender, EventArgs e)
        {
            if (lBAvailChannels.SelectedItems.Count > 0)
            {
                List<String> strChanlist = new List<string>();
                foreach (Object strCh in lBAvailChannels.SelectedItems)
                {                  
                    lBDiagramChannels.Items.Add(strCh as string);
                    strChanlist.Add(strCh as string);
                }
                // Removal runs in a second loop because taking items out of Items while
                // enumerating SelectedItems would change the collection being walked.
                foreach (string strCh in strChanlist)
                {
                    lBAvailChannels.Items.Remove(strCh);
                }
            }
        }

        private void btndel_Click(object sender, EventArgs e)
        {
            if (lBDiagramChannels.SelectedItems.Count > 0)
            {
                List<String> strChanlist = new List<string>();
                foreach (Object strCh in lBDiagramChannels.SelectedItems)
                {
                    lBAvailChannels.Items.Add(strCh as string);
                    strChanlist.Add(strCh as string);
                }
                // Same two-pass move as btnadd_Click, in the opposite direction.
                foreach (string strCh in strChanlist)
                {
                    lBDiagramChannels.Items.Remove(strCh);
                }
            }
        }

        private void lBXChannels_MouseDoubleClick(object sender, MouseEventArgs e)
        {            
            // The direction is chosen by the control's Name string, so renaming either list box
            // stops its double-click move.
            if ((sender as ListBox).Name == "lBAvailChannels")
            {
                btnadd_Click(sender,null);
            }
            if((sender as ListBox).Name == "lBDiagramChannels")
            {
                btndel_Click(sender, null);
            }
        }

        private Boolean MakeDiagram() 
        {
            // An empty diagram list returns false, so OK leaves the dialog open.
            if (lBDiagramChannels.Items.Count == 0)
            {
                return false;
            }
            foreach(Object strch in lBDiagramChannels.Items)
            {
                Channelclass chan;
                // Names are matched by equality; with duplicate names Find returns the first
                // match, and unmatched names are skipped.
                if ((chan = _channels.Find(C=> C.Name == strch as string))!= null)
                {
                    _newdiagram.AddChannel(chan);
                }
            }            
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if(MakeDiagram())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only Cancel disposes the diagram; after OK the caller takes it through NewDiagram.
            _newdiagram.Dispose();
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        private void setOK(Boolean state)
        {
            btnOk.Enabled = state;
        }

        private void txtLogInterval_Leave(object sender, EventArgs e)
        {
            TimeSpan log_time;
            // Parses text such as "00:00:05" as 5 seconds, which is 5000 ms for the check below.
            Boolean res = TimeSpan.TryParse(txtLogInterval.Text, out log_time);
            if (res == false)
            {
                MessageBox.Show(txtLogInterval.Text, "Keine gültige Intervalangabe!");
                this.txtLogInterval.Revert();
                this.ePLoginterval.SetError(this.txtLogInterval, "keine gültige Intervalangabe!");
                COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtLogInterval)=ERROR");
                return;
            }
            long min = _newdiagram.TimeIntervalMin;
            // The minimum is in milliseconds; with a minimum of 1000, "00:00:00.5" gives 500 ms
            // and is rejected.
            if (log_time.TotalMilliseconds < min)
            {
                string strMsg = string.Format("Interval muß größer sein als {0} Millisekunden", min);
                MessageBox.Show(strMsg, "Interval zu klein");
                this.txtLogInterval.Revert();
                this.ePLoginterval.SetError(this.txtLogInterval, "keine gültige Intervalangabe!"); 
                COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtLogInterval)=ERROR");
                return;
            }
            // Reached only for a parsed value at or above the minimum, which also clears the error
            // icon.
            _newdiagram.LogInterval = log_time;
            this.ePLoginterval.SetError(this.txtLogInterval, string.Empty);
            COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtLogInterval)=" + log_time.TotalSeconds + " Sekunden.");
        }

        public Diagramclass NewDiagram { get { return this._newdiagram; } }

        private void txtDiagramName_Leave(object sender, EventArgs e)
        {
            // A name already in use is reverted; otherwise the diagram takes the new name.
            if (MainFrm.ObjectNameExists(this.txtDiagramName,null))
            {
                this.txtDiagramName.Revert();
            }
            else this._newdiagram.Name = this.txtDiagramName.Text;
        }
    }
}

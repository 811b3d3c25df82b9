/*
 * Builds one logging job from user input and hands it back to the caller. The constructor gathers
 * the channels of every ready COM port into a list and shows their names as available. The user
 * moves names between the two lists, and each text box is parsed when it loses focus (or on
 * Enter), writing into the pending job. OK and OK+Run map the chosen names back to channel
 * objects, create the log file, save the last-used settings and close. Cancel disposes the job.
 * Callers read NewLogJob and Channels afterwards.
 */
using AlreTia.Devices;
using syteNix;
using zaltaVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AlreTia
{
    public partial class frmLogJob : Form
    {

        /// <summary>
        /// Holds every channel gathered in the constructor; the list boxes hold only names, and
        /// MakeJob maps a name back to the first channel with that name.
        /// </summary>
        List<Channelclass> _channels;
        public List<Channelclass> Channels
        {
            get
            {
                return _channels;
            }
        }
        private LogJobclass _newlogjob;
        /// <summary>
        /// Stays false until the user picks or types a log file; while false, renaming the job also
        /// renames the file.
        /// </summary>
        private Boolean FilenameChangedByUser;

        /// <summary>
        /// logTimeMin becomes the job's minimum log interval in milliseconds, checked in
        /// txtLogInterval_Leave. The caller's COMs list is empty after this constructor returns.
        /// </summary>
        public frmLogJob(List<COMclass> COMs,Int32 logTimeMin)
        {
            InitializeComponent();
            _channels = new List<Channelclass>();
            _newlogjob = new LogJobclass();
           
            _newlogjob.TimeIntervalMin = logTimeMin;

            txtJobName.Text = _newlogjob.Name;
            txtLogInterval.Text = _newlogjob.LogInterval.ToString();
            txtWriteInterval.Text = _newlogjob.LogWriteInterval.ToString();
            txtDuration.Text = _newlogjob.LogDuration.ToString();
            txtLogFile.Text = _newlogjob.Log_File;

            cBLogelapsed.Checked = MainFrm.FT_UserData.Log_LogElapsedTime;
            // Setting Checked raises CheckedChanged only when the value changes, so the flag is
            // copied here to cover the unchanged case.
            _newlogjob.LogElapsed = cBLogelapsed.Checked;

            foreach (COMclass com in COMs)
            {
                // Ports that are still initializing contribute no channels at all.
                if (!com.Initializing)
                {
                    foreach (Moduleclass mod in com.Modules)
                    {
                        foreach (Channelclass c in mod.Channels)
                        {
                            _channels.Add(c);
                            lBAvailChannels.Items.Add(c.Name);
                        }
                    }
                }
            }
            COMs.Clear();
        }


       


        /// <summary>
        /// Enter commits a text box by calling its OnLeave, so the same validation runs as when
        /// focus leaves the field.
        /// </summary>
        private void CheckKeyIsEnterAndCallSendersOnLeave(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                (sender as TextBoxRevert).OnLeave(e);               
            }

        }

        /// <summary>
        /// Selected names are gathered first and removed in a second loop, because removing items
        /// while enumerating SelectedItems would change the collection being walked. Remove drops
        /// the first equal name.
        /// </summary>
        private void btnadd_Click(object sender, EventArgs e)
        {

            if (lBAvailChannels.SelectedItems.Count > 0)
            {
                List<String> removeItems = new List<string>();
                foreach(Object s in lBAvailChannels.SelectedItems)
                {
                     lBJobChannels.Items.Add(s as String);
                    removeItems.Add(s as String);
                }
                foreach(String s in removeItems)
                {
                    lBAvailChannels.Items.Remove(s);
                }
                
            }
        }

        /// <summary>
        /// Mirror of btnadd_Click: moves the selected job names back to the available list.
        /// </summary>
        private void btndel_Click(object sender, EventArgs e)
        {

            if (lBJobChannels.SelectedItems.Count > 0)
            {
                List<String> removeItems = new List<string>();
                foreach (Object s in lBJobChannels.SelectedItems)
                {
                    lBAvailChannels.Items.Add(s as String);
                    removeItems.Add(s as String);
                }
                foreach (String s in removeItems)
                {
                    lBJobChannels.Items.Remove(s);
                }

            }
        }

        /// <summary>
        /// Returns false for an empty job list or a failed log file. Names with no matching channel
        /// are skipped.
        /// </summary>
        private bool MakeJob()
        {
            if(lBJobChannels.Items.Count == 0)
            {
                return false;
            }
            Channelclass channel;
            foreach (var strch in lBJobChannels.Items)
            {
               channel = _channels.Find(C => C.Name == strch as string);
                // A channel added by an earlier OK whose log file failed is not added again.
                if(channel != null && !_newlogjob.Series.Exists(S => S.Name == channel.Name))
                {
                  _newlogjob.AddChannel(channel);
                }
            }
            // The job is only reported as made once its log file is created; a failure keeps the
            // dialog open, and the channels already added stay on the job for the next OK.
            if (! _newlogjob.CreateLogFile() )
            {
                return false;
            }
            
            return true;
        }



        /// <summary>
        /// The log interval is rounded to whole seconds and raised to at least 1. For example, 0.4
        /// s gives 0, which is stored as 1. Convert.ToInt32 rounds halves to even, so 2.5 s gives
        /// 2. The write interval and duration are not clamped. Only the directory of the log file
        /// is kept.
        /// </summary>
        private void SaveUserData()
        {
            userdataclass ud = MainFrm.FT_UserData;

            Int32 sec = Convert.ToInt32(_newlogjob.LogInterval.TotalSeconds);
            if (sec <= 0) { sec = 1; }

            ud.Log_LastLogInterval = sec;
           
            ud.Log_LastLogWriteInterval = Convert.ToInt32(_newlogjob.LogWriteInterval.TotalSeconds);
            ud.Log_LastLogPath =  Path.GetDirectoryName(_newlogjob.Log_File);
            ud.Log_LastLogDuration = Convert.ToInt32(_newlogjob.LogDuration.TotalSeconds);
            ud.Save();
        }




        /// <summary>
        /// Settings are saved and the dialog closes only after MakeJob succeeds; otherwise the
        /// dialog stays open for correction.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {


            if(MakeJob())
            {

                SaveUserData();

                _newlogjob.visuals.LogJobVisualization();
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Same as OK, but also starts the job after its visualization is set up.
        /// </summary>
        private void btnOk_Run_Click(object sender, EventArgs e)
        {
            if (MakeJob())
            {


                SaveUserData();

                _newlogjob.visuals.LogJobVisualization();
                _newlogjob.Start();


                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        
        /// <summary>
        /// The pending job is disposed, so NewLogJob must not be used after a cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _newlogjob.Dispose();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Enables or disables both confirming buttons together.
        /// </summary>
        private void setOK(Boolean state)
        {

            btnOk.Enabled = state;
            btnOk_Run.Enabled = state;

        }
        #region TextBoxZeitangaben

        /// <summary>
        /// The text is parsed in TimeSpan format, and the minimum is compared in milliseconds. With
        /// TimeIntervalMin 500, "00:00:00.2" is 200 ms and is rejected. On either failure the box
        /// reverts, an error marker is set and the job keeps its previous interval. Each outcome is
        /// queued to COMclass.Fehler.
        /// </summary>
        private void txtLogInterval_Leave(object sender, EventArgs e)
        {
            TimeSpan val;
            Boolean success = TimeSpan.TryParse(txtLogInterval.Text, out val);
            if (!success)
            {
                MessageBox.Show(txtLogInterval.Text, "Keine gültige Intervalangabe");
                txtLogInterval.Revert();
                ePLoginterval.SetError(txtLogInterval, "keine gültige Intervalangabe!");
                COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtLogInterval)=ERROR");
                return;
            }
            if(val.TotalMilliseconds < _newlogjob.TimeIntervalMin)
            {
                MessageBox.Show(String.Format("Interval muß größer sein als {0} Millisekunden", _newlogjob.TimeIntervalMin), "Interval zu klein");

                txtLogInterval.Revert();
                ePLoginterval.SetError(txtLogInterval, "keine gültige Intervalangabe!");
                COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtLogInterval)=ERROR");
                return;
            }
            _newlogjob.LogInterval = val;
            ePLoginterval.SetError(txtLogInterval, string.Empty);
            COMclass.Fehler.Enqueue(DateTime.Now +" newLogJob: TryParse(txtLogInterval)="+ val.TotalSeconds + " Sekunden.");
        }

        /// <summary>
        /// TextToTime_class.txtTimeValue_Correction runs first; when it returns false, nothing here
        /// changes. On success the text is rewritten in normalized form, so "1:0:0" becomes
        /// "01:00:00". No minimum applies.
        /// </summary>
        private void txtWriteInterval_Leave(object sender, EventArgs e)
        {
            if (TextToTime_class.txtTimeValue_Correction(sender, true))
            {

                TimeSpan val;
                Boolean success = TimeSpan.TryParse(txtWriteInterval.Text, out val);
                if (success)
                {
                    
                    _newlogjob.LogWriteInterval = val;
                    ePWriteInterval.SetError(txtWriteInterval, string.Empty);
                   txtWriteInterval.Text = _newlogjob.LogWriteInterval.ToString();

                    COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtWriteInterval)=" + val.TotalSeconds + " Sekunden.");
                    return;
                }
                else
                {
                    txtWriteInterval.Revert();
                    ePWriteInterval.SetError(txtWriteInterval, "keine gültige Intervalangabe!");
                    COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtWriteInterval)=ERROR");
                }

            }
        }
        /// <summary>
        /// Same steps as txtWriteInterval_Leave, applied to the job's duration.
        /// </summary>
        private void txtDuration_Leave(object sender, EventArgs e)
        {
            if (TextToTime_class.txtTimeValue_Correction(sender, true))
            {

                TimeSpan val;
                Boolean success = TimeSpan.TryParse(txtDuration.Text, out val);
                if (success)
                {
                    _newlogjob.LogDuration = val;
                    ePDuration.SetError(txtDuration, string.Empty);
                    txtDuration.Text = _newlogjob.LogDuration.ToString();
                    COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtDuration)=" + val.TotalSeconds + " Sekunden.");
                    return;
                }
                else
                {
                    txtDuration.Revert();
                    ePDuration.SetError(txtDuration, "keine gültige Angabe!");
                    COMclass.Fehler.Enqueue(DateTime.Now + " newLogJob: TryParse(txtDuration)=ERROR");
                }

            }
        }


        #endregion

        /// <summary>
        /// The pending job, read by the caller after the dialog closes.
        /// </summary>
        public LogJobclass NewLogJob
        {
            get
            {
                return _newlogjob;
            }
        }

        /// <summary>
        /// A name that MainFrm.ObjectNameExists reports as taken is reverted. Otherwise, the file
        /// becomes the old directory, a separator, today's date as yyyy_MM_dd, a space, the job
        /// name and the old extension. For example, job "Test" with a .csv file gives "yyyy_MM_dd
        /// Test.csv".
        /// </summary>
        private void txtJobName_Leave(object sender, EventArgs e)
        {
            if(MainFrm.ObjectNameExists(txtJobName, null))
            {
                txtJobName.Revert();
            }
            else
            {
                _newlogjob.Name = txtJobName.Text;
                //if not changed by the User, rename the file with the jobname
                if (!FilenameChangedByUser)
                {
                    _newlogjob.SetLogFile(Path.GetDirectoryName(_newlogjob.Log_File) + Path.DirectorySeparatorChar
                        + DateTime.Today.ToString("yyyy_MM_dd") + " " + txtJobName.Text + Path.GetExtension(_newlogjob.Log_File));

                    txtLogFile.Text = _newlogjob.Log_File;
                }

            }



        }

        /// <summary>
        /// The dialog starts from the current path. FilterIndex is 1-based, so 3 selects the third
        /// filter from resources. The result is handled in saveFDLogFile_FileOk, not through the
        /// return value of ShowDialog.
        /// </summary>
        private void btnChangeFile_Click(object sender, EventArgs e)
        {
            saveFDLogFile.FileName = Path.GetFileNameWithoutExtension(txtLogFile.Text);
            saveFDLogFile.InitialDirectory = Path.GetDirectoryName(txtLogFile.Text);
            saveFDLogFile.FilterIndex = 3;
            saveFDLogFile.CheckFileExists = false;
            saveFDLogFile.CheckPathExists = true;
            saveFDLogFile.ValidateNames = true;
           
            saveFDLogFile.ShowDialog();
        }

        /// <summary>
        /// Choosing the same path as already shown resets the flag to false, so renaming the job
        /// renames the file again. The result of SetLogFile is not checked here.
        /// </summary>
        private void saveFDLogFile_FileOk(object sender, CancelEventArgs e)
        {
            if(this.txtLogFile.Text != this.saveFDLogFile.FileName)
            {
                FilenameChangedByUser = true;
            }
            else
            {
                FilenameChangedByUser = false;
            }
            txtLogFile.Text = saveFDLogFile.FileName;
            _newlogjob.SetLogFile(saveFDLogFile.FileName);
        }

        /// <summary>
        /// The list is chosen by its Name string. EventArgs is passed as null, which neither click
        /// handler reads.
        /// </summary>
        private void lBXChannels_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((sender as ListBox).Name == "lBAvailChannels")
            {
                btnadd_Click(sender, null);
            }
            if ((sender as ListBox).Name == "lBJobChannels")
            {
                btndel_Click(sender, null);
            }
        }

        /// <summary>
        /// Acts only when the text differs from OldName. If the job rejects the path, the box
        /// reverts and the flag is left unchanged.
        /// </summary>
        private void txtLogFile_Leave(object sender, EventArgs e)
        {
            if(txtLogFile.Text != txtLogFile.OldName)
            {
                if(_newlogjob.SetLogFile(txtLogFile.Text))
                {
                    FilenameChangedByUser = true;
                }
                else
                {
                    txtLogFile.Revert();
                }
            }
        }

        /// <summary>
        /// Keeps the job's elapsed-time flag in step with the check box.
        /// </summary>
        private void cBLogelapsed_CheckedChanged(object sender, EventArgs e)
        {
            _newlogjob.LogElapsed = cBLogelapsed.Checked;
        }

       

    }
}

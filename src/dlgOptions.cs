using AlreTia.Properties;
using Microsoft.Win32;
using zaltaVia;
using System;
using System.IO;
using System.Windows.Forms;

namespace AlreTia
{
    public partial class dlgOptions : Form
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="dlgOptions"/> class.
        /// </summary>
        public dlgOptions()
        {
            InitializeComponent();

            // see if we need to load the last profile on startup
            cBuseLastProfile.Checked = MainFrm.FT_UserData.Profile_AutoloadLastProfile;
            // Setting Checked from code does not raise Click, so the handler is called directly to
            // bring the user data into line with the checkbox.
            cBuseLastProfile_Click(cBuseLastProfile, null);

            // see if we have to load a standard profile path
            cBuseLastProfilePath.Checked = MainFrm.FT_UserData.Profile_RememberLastProfilePath;
            // Calling the handler sets the enabled state of panelProfilePath. When unchecked, it
            // also refills the path box from the stored path.
            cBuseLastProfilePath_Click(cBuseLastProfilePath, null);
            txtStandardProfilePath.Text = Path.GetFullPath(MainFrm.FT_UserData.Profile_StandardProfilePath);
            // The Leave handler keeps the stored path only if the directory exists. Otherwise the
            // box reverts to its last accepted text.
            txtStandardProfilePath_Leave(txtStandardProfilePath, null);


            // see which format the user wants to use
            rBDataFormat1.Checked = MainFrm.FT_UserData.Log_IndividualTimeColumns;
            // The designer checks rBDataFormat1 by default. When the stored choice is false, the
            // other button must be checked explicitly. CheckedChanged then updates both the
            // preview image and the user data.
            if (!rBDataFormat1.Checked)
                rBDataFormat2.Checked = true;

            // get info if we need to log elapsed time
            cBElapsed.Checked = MainFrm.FT_UserData.Log_LogElapsedTime;

            // now load the logging options
            txtStandardLogInterval.Text = MainFrm.FT_UserData.Log_StandardLogInterval.ToString();
            // The log interval is applied before the write interval. If the stored log interval is
            // larger, this call raises the write interval to match before the write interval is
            // set.
            txtStandardLogInterval_Leave(txtStandardLogInterval, null);
            txtStandardLogWriteInterval.Text = MainFrm.FT_UserData.Log_StandardLogWriteInterval.ToString();
            txtStandardLogWriteInterval_Leave(txtStandardLogWriteInterval, null);
            txtStandardLogDuration.Text = MainFrm.FT_UserData.Log_StandardLogDuration.ToString();
            txtStandardLogDuration_Leave(txtStandardLogDuration, null);
            txtStandardLogPath.Text = Path.GetFullPath(MainFrm.FT_UserData.Log_StandardLogPath);
            txtStandardLogPath_Leave(txtStandardLogPath, null);

            cBRememberLastLogSettings.Checked = MainFrm.FT_UserData.Log_UseLastLogSettings;
            // When the box is unchecked, the handler reloads both interval boxes from the user
            // data and runs their Leave handlers again. When checked, it only disables the panel.
            cBRememberLastLogSettings_Click(cBRememberLastLogSettings, null);

            //get the value from the userdata
            try
            {
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside
                // Minimum..Maximum (100..1000). A stored value outside that range therefore falls
                // back to 1000. Setting Value raises ValueChanged, which writes the value back to
                // the user data.
                nudLogIntervalMin.Value = MainFrm.FT_UserData.LogIntervalMin;
            }
            catch (Exception)
            {
                //set standard value
                nudLogIntervalMin.Value = 1000;
            }
        }


        #endregion Constructors

        #region Methods

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// This explicitly sets all options needed and saves the UserData via the FT_UserData class
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // u refers to the same object as MainFrm.FT_UserData, so the assignments below go to
            // the object that is saved.
            userdataclass u = MainFrm.FT_UserData;

            //profile
            u.Profile_AutoloadLastProfile = cBuseLastProfile.Checked;

            u.Profile_RememberLastProfilePath = cBuseLastProfilePath.Checked;
            u.Profile_StandardProfilePath = txtStandardProfilePath.Text;

            //logging
            u.Log_IndividualTimeColumns = rBDataFormat1.Checked;
            u.Log_LogElapsedTime = cBElapsed.Checked;

            u.Log_UseLastLogSettings = cBRememberLastLogSettings.Checked;
            // The handler ignores sender, so null is accepted. If the box is unchecked, the
            // interval boxes are refreshed from the user data before saving.
            cBRememberLastLogSettings_Click(null, null);

            u.Log_StandardLogPath = txtStandardLogPath.Text;
            u.Log_UseLastLogSettings = cBRememberLastLogSettings.Checked;

            // Close raises FormClosing, which saves again and then reloads the user data from the
            // saved file.
            MainFrm.FT_UserData.Save();
            this.Close();
        }

        /// <summary>
        /// Handles the FormClosing event of the dlgOption control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void dlgOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving here covers every way of closing, including the title bar. The handlers have
            // already written each change to the user data as it was made.
            MainFrm.FT_UserData.Save();

            //reload userdata from saved file
            MainFrm.FT_UserData.Reload();

            this.DialogResult = DialogResult.None;
        }


        /// <summary>
        /// Handles the Click event of the cBuseLastProfilePath control.
        /// we have to save all options immediately, as we could have an invalid last profile path,
        /// so keeping the default settings is the safest way to get a valid last profile path
        /// while the dlgOption is opened and still be able to save a new valid path
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cBuseLastProfilePath_Click(object sender, EventArgs e)
        {
            // Each change is written to the user data immediately, not only when the dialog is
            // closed. The panel stays disabled while the last profile path is remembered.
            if (cBuseLastProfilePath.Checked)
            {
                panelProfilePath.Enabled = false;
                MainFrm.FT_UserData.Profile_RememberLastProfilePath = true;
                return;
            }
            panelProfilePath.Enabled = true;
            // The box shows the last accepted path, not unsaved input, because a new path only
            // counts once a profile has been saved there.
            MainFrm.FT_UserData.Profile_RememberLastProfilePath = false;
            //revert last path entry to last good setting, as user has to first save a profile at the new path to get the value correct
            txtStandardProfilePath.Text = MainFrm.FT_UserData.Profile_StandardProfilePath;
        }

        /// <summary>
        /// Handles the Click event of the cBuseLastProfile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cBuseLastProfile_Click(object sender, EventArgs e)
        {
            MainFrm.FT_UserData.Profile_AutoloadLastProfile = cBuseLastProfile.Checked;
        }

        /// <summary>
        /// Handles the Leave event of the txtStandardProfilePath control.
        /// perform a path check if we really have a valid path
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtStandardProfilePath_Leave(object sender, EventArgs e)
        {
            //check if we really have a valid path
            if (Directory.Exists(txtStandardProfilePath.Text))
                MainFrm.FT_UserData.Profile_StandardProfilePath = txtStandardProfilePath.Text;
            else
                //revert last path entry to last good setting
                txtStandardProfilePath.Revert();
        }

        /// <summary>
        /// Checks if the last key in a textbox was an ENTERKEY.
        /// If that was the case, it calls the Senders OnLeave method
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void CheckKeyIsEnterAndCallSendersOnLeave(object sender, KeyEventArgs e)
        {
            // Enter runs the same validation as leaving the box, without moving focus. This
            // handler is only attached to TextBoxRevert controls, which the cast relies on.
            if (e.KeyCode == Keys.Return)
                (sender as TextBoxRevert).OnLeave(e);
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rBDataFormat1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rBDataFormat1_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so one toggle calls it twice. The result
            // depends only on rBDataFormat1.Checked, so both calls agree.
            if (rBDataFormat1.Checked)
            {
                pBExcelFormat.Image = Resources.ExcelIndividuell;
                MainFrm.FT_UserData.Log_IndividualTimeColumns = true;
            }
            else
            {
                pBExcelFormat.Image = Resources.Excelgemeinsam;
                MainFrm.FT_UserData.Log_IndividualTimeColumns = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the cBRememberLastLogSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cBRememberLastLogSettings_Click(object sender, EventArgs e)
        {
            if (cBRememberLastLogSettings.Checked)
            {
                panelStandardLogging.Enabled = false;
                MainFrm.FT_UserData.Log_UseLastLogSettings = true;
            }
            else
            {
                panelStandardLogging.Enabled = true;
                //revert last setting if user is switchting back from using the last log settings
                txtStandardLogInterval.Text = MainFrm.FT_UserData.Log_StandardLogInterval.ToString();
                txtStandardLogInterval_Leave(txtStandardLogInterval, null);
                txtStandardLogWriteInterval.Text = MainFrm.FT_UserData.Log_StandardLogWriteInterval.ToString();
                txtStandardLogWriteInterval_Leave(txtStandardLogWriteInterval, null);
                MainFrm.FT_UserData.Log_UseLastLogSettings = false;
            }
        }

        /// <summary>
        /// Handles the Leave event of the txtStandardLogInterval control.
        /// use TimeSpan.TryParse and TimeSpan.ToString to convert and set the log interval
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtStandardLogInterval_Leave(object sender, EventArgs e)
        {
            // When the correction helper returns false, neither the text nor the user data
            // changes.
            if (TextToTime_class.txtTimeValue_Correction(sender, true))
            {
                TimeSpan ts = new TimeSpan();

                if (TimeSpan.TryParse(txtStandardLogInterval.Text, out ts))
                {
                    //we need to check if the logging interval is larger than the writing interval
                    //so we set both intervals equal to reduce redundancies
                    if (ts.TotalSeconds  > MainFrm.FT_UserData.Log_StandardLogWriteInterval)
                    {
                        MainFrm.FT_UserData.Log_StandardLogWriteInterval = Convert.ToInt32(ts.TotalSeconds);
                        txtStandardLogWriteInterval.Text = (ts).ToString();
                    }

                    // Convert.ToInt32 rounds fractional seconds to the nearest whole number, with
                    // halves going to the even value. For example, 2.5 s is stored as 2.
                    MainFrm.FT_UserData.Log_StandardLogInterval = Convert.ToInt32(ts.TotalSeconds);
                    // TimeSpan.ToString gives the canonical form, so 90 seconds is shown as
                    // "00:01:30".
                    txtStandardLogInterval.Text = ts.ToString();
                }
                else
                    txtStandardLogInterval.Revert();
            }
        }

        /// <summary>
        /// Handles the Leave event of the txtStandardLogWriteInterval control.
        /// use TimeSpan.TryParse and TimeSpan.ToString to convert and set the log write interval
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtStandardLogWriteInterval_Leave(object sender, EventArgs e)
        {
            if (TextToTime_class.txtTimeValue_Correction(sender, true))
            {
                TimeSpan ts = new TimeSpan();

                if (TimeSpan.TryParse(txtStandardLogWriteInterval.Text, out ts))
                {
                    //we need to check if the writing interval is smaller than the logging interval
                    //so we set both intervals equal to reduce redundancies
                    if (ts.TotalSeconds < MainFrm.FT_UserData.Log_StandardLogInterval)
                    {
                        MainFrm.FT_UserData.Log_StandardLogInterval = Convert.ToInt32(ts.TotalSeconds);
                        txtStandardLogInterval.Text = (ts).ToString();
                    }

                    MainFrm.FT_UserData.Log_StandardLogWriteInterval = Convert.ToInt32(ts.TotalSeconds);
                    txtStandardLogWriteInterval.Text = ts.ToString();
                }
                else
                    txtStandardLogWriteInterval.Revert();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnChangeProfilePath control.
        /// select a new folder for profile data
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnChangeProfilePath_Click(object sender, EventArgs e)
        {
            //now choose a write path for the profile data
            if (DialogResult.OK == folderBrowserDialog.ShowDialog())
            {
                // The folder comes from the browser, so no Directory.Exists check is done here.
                txtStandardProfilePath.Text = folderBrowserDialog.SelectedPath;
                MainFrm.FT_UserData.Profile_StandardProfilePath = txtStandardProfilePath.Text;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnLogPath control.
        /// select a new folder for log data
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnLogPath_Click(object sender, EventArgs e)
        {
            //now choose a write path for the logvalues to file
            if (DialogResult.OK == folderBrowserDialog.ShowDialog())
            {
                txtStandardLogPath.Text = folderBrowserDialog.SelectedPath;
                MainFrm.FT_UserData.Log_StandardLogPath = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Handles the Leave event of the txtStandardLogPath control.
        /// perform a path check if we really have a valid path
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtStandardLogPath_Leave(object sender, EventArgs e)
        {
            //check if we really have a valid path
            if (Directory.Exists(txtStandardLogPath.Text))
                MainFrm.FT_UserData.Log_StandardLogPath = txtStandardLogPath.Text;
            else
                //revert last path entry to last good setting
                txtStandardLogPath.Revert();
        }

        /// <summary>
        /// Handles the Leave event of the txtStandardLogDuration control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtStandardLogDuration_Leave(object sender, EventArgs e)
        {
            if (TextToTime_class.txtTimeValue_Correction(sender, true))
            {
                TimeSpan ts = new TimeSpan();

                if (TimeSpan.TryParse(txtStandardLogDuration.Text, out ts))
                {
                    // The duration is stored in whole seconds and is not compared with either
                    // interval.
                    MainFrm.FT_UserData.Log_StandardLogDuration = Convert.ToInt32(ts.TotalSeconds);
                    txtStandardLogDuration.Text = (ts).ToString();
                }
                else
                    txtStandardLogDuration.Revert();
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the cBElapsed control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cBElapsed_CheckedChanged(object sender, EventArgs e)
        {
            MainFrm.FT_UserData.Log_LogElapsedTime = cBElapsed.Checked;
        }

        /// <summary>
        /// Handles the ValueChanged event of the nudLogIntervalMin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void nudLogIntervalMin_ValueChanged(object sender, EventArgs e)
        {
            decimal value = nudLogIntervalMin.Value;
            // The control steps by 50 within 100..1000, so the value is whole and the conversion
            // does not round.
            MainFrm.FT_UserData.LogIntervalMin = Convert.ToInt32(value);
        }


        #endregion Methods
    }
}

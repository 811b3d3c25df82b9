/*
 * Shows one log job as a control: a group box with the channel list, play/pause and delete
 * buttons, either a progress bar or an elapsed-time label, end-time and interval labels, and a
 * small preview chart that scrolls along with new points. Callers fill it through AddChannel and
 * AddSeries, write the job's settings into it with LogJobVisualization, and report state changes
 * through JobStarted, JobPaused, ProgressStep and JobEnded. User actions go back to the job
 * through PlayPause, the delete button, the context-menu save dialog and a double-click on the
 * chart. ArrangeTexts lays out the bottom row from left to right after each text change and
 * resizes the control to fit it.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.IO;
using System.Linq;
using AlreTia.Devices;

namespace AlreTia
{
    public partial class UCLogJobclass : UserControl
    {
        /// <summary>
        /// The job this control displays; every state query and every action in this class goes
        /// through it.
        /// </summary>
        private LogJobclass _LogJob;
        /// <summary>
        /// Semicolon-separated channel names in the order they were added; AddChannel appends to it
        /// and ChannelNameChange edits it in place.
        /// </summary>
        private string _channelnames = "";
        public Chart previewdiagram;
        /// <summary>
        /// Area of the preview chart; RollDiagram moves the Minimum and Maximum of its X axis.
        /// </summary>
        private ChartArea defaultChA;
        public ToolStripMenuItem LogJobMenuItem;
        /// <summary>
        /// Index of the first point shown in the preview. It only ever grows, one step per call to
        /// RollDiagram, once the shown span passes 30 points.
        /// </summary>
        private int axisXmin;
        /// <summary>
        /// Index of the last point of the first series, or -1 before RollDiagram has run.
        /// </summary>
        private int axisXmax = -1;
        public ContextMenu CMLogJob;
        /// <summary>
        /// Channel part of the group box tooltip, set by AddChannel and joined with the file name
        /// in LogJobVisualization.
        /// </summary>
        private string ToolTipText_Channels;
        private string ToolTipText_LastSaved;
        private string ToolTipText_Filename;

        public UCLogJobclass(LogJobclass LogJob)
        {
            _LogJob = LogJob;

            InitializeComponent();

            btnPlayPause.Image = Icons.PlayHS;

            //previewdiagram
            defaultChA = new ChartArea("default");
            // Labels, ticks, grid and axis lines are turned off on both axes, so the small preview
            // shows only the data lines.
            defaultChA.AxisX.LabelStyle.Enabled = false;
            defaultChA.AxisX.Interval = 1;
            defaultChA.AxisX.IntervalType = DateTimeIntervalType.Seconds;
            defaultChA.AxisX.IntervalOffset = 1;
            defaultChA.AxisX.LineWidth = 0;
            defaultChA.AxisX.MajorGrid.Enabled = false;
            defaultChA.AxisX.MajorTickMark.Enabled = false;
            defaultChA.AxisX.LabelStyle.Enabled = false;
            defaultChA.AxisY.LineWidth = 0;
            defaultChA.AxisY.MajorGrid.Enabled = false;
            defaultChA.AxisY.MajorTickMark.Enabled = false;
            defaultChA.AxisY.LabelStyle.Enabled = false;

            Legend defaultLe = new Legend();
            defaultLe.Name = "Legende";

            previewdiagram = new Chart();
            previewdiagram.MouseDoubleClick += new MouseEventHandler(previewdiagram_MouseDoubleClick);
            
            previewdiagram.ChartAreas.Add(defaultChA);
            // The height follows the progress bar's bottom edge, so the chart spans from the title
            // down to the bottom row; ArrangeTexts recomputes the same position and height later.
            previewdiagram.Size = new Size(170, progressBarJob.Bottom - 4);
            previewdiagram.Location = new Point(Width - previewdiagram.Width, 12);
            previewdiagram.TabStop = false;
            // Anchored to the right, so the chart stays at the right edge when ArrangeTexts widens
            // the control.
            previewdiagram.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            _JobBox.Controls.Add(previewdiagram);

            btnDelete.BackgroundImage  = Icons.error_red_12X12;
            btnDelete.BackgroundImageLayout = ImageLayout.Center;

            CMLogJob = new ContextMenu();
            // The only menu entry opens the save dialog; confirming a file there reaches
            // saveFDLogFile_FileOk, which writes the data.
            CMLogJob.MenuItems.Add(new MenuItem("Log Speichern unter...", new EventHandler(SaveLogAs_Open)) { Name = "SaveLogJobtoUserFile" });
            this.ContextMenu = CMLogJob;
        }

        /// <summary>
        /// Copies the job's current state into the control: play/pause icon, end time or "never",
        /// interval, chart name, title, menu item and tooltip, and then lays everything out again.
        /// </summary>
        public void LogJobVisualization()
        {
            // Icons
            if (_LogJob.IsRunning)
            {
                btnPlayPause.Image = Icons.PauseHS;
            }
            else
            {
                btnPlayPause.Image = Icons.PlayHS;
            }
            
            btnDelete.Click += _LogJob.Delete;

            //logduration
            if (_LogJob.LogDuration.TotalSeconds == 0) // Logduration is set to 0 --> no end time --> no progress bar
            {
                // A zero duration means the job has no end time, so the info label takes the
                // progress bar's place in the row.
                progressBarJob.Visible = false;
                lblJobInfo.Visible = true;
                lblEndDateTime.Text = "nie   ";
            }
            else
            {
                progressBarJob.Visible = true;
                lblJobInfo.Visible = false;

                // The end time is now plus the time left. For example, 90 s left at 12:00:00 shows
                // 12:01:30. This is a snapshot that ProgressStep does not update.
                DateTime _EndDateTime = DateTime.Now.Add(_LogJob.LogDurationLeft);
                lblEndDateTime.Text = _EndDateTime.ToString();
            }

            //interval
            lblIntervalTime.Text = string.Format("{0} s", _LogJob.LogInterval.TotalSeconds);

            // diagram
            previewdiagram.Name = "dia" + _LogJob.Name;
            // The job adds its series to the preview chart; Invalidate then forces a repaint with
            // them.
            _LogJob.AddChannelsToPreviewDiagramm();
            previewdiagram.Invalidate();

            // text
            _JobBox.Text = "Job: " + _LogJob.Name;
            // Run after the title and end-time texts change, because the widths of those texts
            // decide where every later label in the row goes.
            ArrangeTexts(this, null);

            // LogJobMenuItem
            LogJobMenuItem = new ToolStripMenuItem(_LogJob.Name);
            // The item's Name is set to the job name, the same as its text.
            LogJobMenuItem.Name = _LogJob.Name;

            //Messages for Tooltip
            ToolTipText_Filename = "Log-Datei: " + Path.GetFullPath(_LogJob.Log_File);
            // The tooltip is rebuilt from the channel text last set by AddChannel. If no channel
            // has been added yet, that field is null and adds nothing to the string.
            tTJobInfo.SetToolTip(_JobBox, ToolTipText_Channels + "\r\n" + ToolTipText_Filename);
        }

        #region Arrange 

        /// <summary>
        /// Returns the pixel width of a control's text, measured with a new font of the same name
        /// and size in regular style. The type test is exact, so only Label, TextBox and
        /// TextBoxRevert are measured; any other type, including other subclasses, returns 0.
        /// </summary>
        private int TextLen(object sender)
        {
            if (sender.GetType() == typeof(Label))
            {
                // The temporary Font is disposed as soon as the text has been measured.
                using (Font font = new Font((sender as Label).Font.Name, (sender as Label).Font.Size))
                    return TextRenderer.MeasureText((sender as Label).Text, font).Width;
            }
            else if (sender.GetType() == typeof(TextBox))
            {
                using (Font font = new Font((sender as TextBox).Font.Name, (sender as TextBox).Font.Size))
                    return TextRenderer.MeasureText((sender as TextBox).Text, font).Width;
            }
            else if (sender.GetType() == typeof(TextBoxRevert))
            {
                using (Font font = new Font((sender as TextBoxRevert).Font.Name, (sender as TextBoxRevert).Font.Size))
                    return TextRenderer.MeasureText((sender as TextBoxRevert).Text, font).Width;
            }
            return 0;
        }

        /// <summary>
        /// Wird aufgerufen wenn Textlaenge veraendert wurde, ein Text geloescht, hinzugefuegt, oder die UC breiter/schmaler werden soll
        /// </summary>
        /// <param name="sender">egal</param>
        /// <param name="e">egal</param>
        private void ArrangeTexts(object sender, EventArgs e)
        {
            // | play-button | progressBarJob/lblJobInfo | lblEnd | lblEndDateTime |
            btnPlayPause.Top = lblChannels.Bottom + 8;

            // The bar sits 1 px above the 21 px button and the labels 4 px below its top, so both
            // line up roughly with the button's middle.
            progressBarJob.Top = btnPlayPause.Top - 1;

            // Whichever of the bar or the info label is visible starts 5 px to the right of what
            // precedes it, so the hidden one takes up no room.
            if (progressBarJob.Visible) lblJobInfo.Left = progressBarJob.Right + 5;
            else lblJobInfo.Left = btnPlayPause.Right + 5;
            // The labels are AutoSize, but the width is set here from the measured text so that
            // Right is current before the next label is placed from it.
            lblJobInfo.Width = TextLen(lblJobInfo);
            lblJobInfo.Top = btnPlayPause.Top + 4;

            // Each label is placed from the Right of the one before it, so these steps must stay
            // in this order. For example, lblJobInfo at Left 300 with width 60 puts lblEnd at 363.
            lblEnd.Left = lblJobInfo.Right + 3;
            lblEnd.Top = lblJobInfo.Top;

            lblEndDateTime.Left = lblEnd.Right;
            lblEndDateTime.Top = lblEnd.Top;
            lblEndDateTime.Width = TextLen(lblEndDateTime);

            lblInterval.Left = lblEndDateTime.Right + 6;
            lblInterval.Top = lblEndDateTime.Top;
            // The "Interval" caption gets a fixed size instead of a measured one.
            lblInterval.Size = new Size(38, 13);

            lblIntervalTime.Left = lblInterval.Right + 3;
            lblIntervalTime.Top = lblInterval.Top;
            lblIntervalTime.Width = TextLen(lblIntervalTime);

            // | previewdiagram |
            previewdiagram.Left = _JobBox.Width - previewdiagram.Width - 3;
            // The chart is pinned 3 px from the group box's right edge, and its height again
            // follows the progress bar's bottom.
            previewdiagram.Top = 8;
            previewdiagram.Height = progressBarJob.Bottom - 4;

            // | lblIntervalTime |
            // | lblChannels |
            if (lblChannels.Right > lblIntervalTime.Right)
            {
                // The width is the wider of the channel line and the bottom row, plus 10 px and
                // the chart width; the height ends 6 px below the bar. For example, channels
                // ending at 250 and the interval at 400 give 400 + 10 + 170 = 580.
                this.Size = new Size(lblChannels.Right + 10 + previewdiagram.Width, progressBarJob.Bottom + 6);
            }
            else
            {
                this.Size = new Size(lblIntervalTime.Right + 10 + previewdiagram.Width, progressBarJob.Bottom + 6);
            }
            // Forces a layout pass on the group box's children, then repaints the control.
            _JobBox.ResumeLayout(true);
            Invalidate();
        }

        #endregion

        #region Interactive

        /// <summary>
        /// Handles the control's MouseEnter from the designer: while the job is not running,
        /// hovering shows the delete button.
        /// </summary>
        private void JobBox_Enter(object sender, EventArgs e)
        {
            if (!_LogJob.IsRunning && !btnDelete.Visible)
            {
                btnDelete.Show();
            }
        }

        private void JobBox_Leave(object sender, EventArgs e)
        {
            if (!_LogJob.IsRunning)
            {
                // MouseLeave also fires when the pointer moves onto a child control, so the button
                // is hidden only when the pointer really lies outside the group box on screen.
                if (!_JobBox.RectangleToScreen(_JobBox.ClientRectangle).Contains(MousePosition))
                {
                    btnDelete.Hide();
                }
            }
        }

        #endregion

        #region Add Contents

        /// <summary>
        /// Appends a name with "; " between entries, so "A" then "B" gives "A; B". The label has a
        /// maximum width of 450 px and wraps, which moves its Bottom down; ArrangeTexts places the
        /// bottom row from that Bottom.
        /// </summary>
        public void AddChannel(string ChannelName)
        {
            if (_channelnames.Length != 0) _channelnames = _channelnames + "; " + ChannelName;
            else _channelnames += ChannelName;

            if (lblChannels != null) lblChannels.Text = "Kanäle: " + _channelnames;

            ToolTipText_Channels = "Kanäle: " + _channelnames;
            ArrangeTexts(null, null);
        }

        /// <summary>
        /// Draws the series as a line, and subscribes RollDiagram so that each added point scrolls
        /// the preview.
        /// </summary>
        public void AddSeries(Seriesclass Serie)
        {
            Serie.ChartType = SeriesChartType.Line;
            Serie.OnPointAdded += RollDiagram;

            previewdiagram.Series.Add(Serie);
        }

        #endregion

        #region Diagram

        /// <summary>
        /// Vorschaudiagramm auf die letzten Punkte mitrollen
        /// </summary>
        /// <param name="sender">egal</param>
        /// <param name="e">egal</param>
        private void RollDiagram(object sender, EventArgs e)
        {
            // Only the first series decides the window; with n points the last index is n - 1.
            axisXmax = previewdiagram.Series.First().Points.Count - 1;

            // Advances the left edge by at most one index per call, so with one call per point the
            // window holds 31 points. For example, with 32 points max is 31 and the span 31 > 30
            // moves min to 1, which shows points 1 to 31.
            if ((axisXmax - axisXmin) > 30)
            {
                axisXmin++;
            }

            // An index outside the series, such as max = -1 while the series is still empty,
            // throws ArgumentOutOfRangeException; it is caught and the axis keeps its previous
            // range.
            try
            {
                defaultChA.AxisX.Minimum = previewdiagram.Series.First().Points[axisXmin].XValue;
                defaultChA.AxisX.Maximum = previewdiagram.Series.First().Points[axisXmax].XValue;
            }
            catch (ArgumentOutOfRangeException)
            {
                
            }
        }

        /// <summary>
        /// Doppelklick aufs Diagram --> Jobdiagramm ein- ausblenden
        /// </summary>
        /// <param name="sender">egal</param>
        /// <param name="e">egal</param>
        void previewdiagram_MouseDoubleClick(object sender, EventArgs e)
        {
            // Open forms are looked up by the name "Diagramm " plus the job name. An existing
            // window toggles its visibility; otherwise the main form is asked to open one, and if
            // neither form exists nothing happens.
            Form frmDiagramm;

            if ((frmDiagramm = Application.OpenForms["Diagramm " + _LogJob.Name]) != null) // Diagramm offen? --> ausblenden, sonst Einblenden
            {
                if (frmDiagramm.Visible) frmDiagramm.Hide();
                else
                {
                    frmDiagramm.Show();
                    frmDiagramm.BringToFront();
                }
            }
            else if ((frmDiagramm = Application.OpenForms["MainFrm"]) != null) // Jobdiagramm öffnen, sofern noch nicht vorhanden
            {
                (frmDiagramm as MainFrm).OpenJobDiagram(_LogJob,null);
            }
        }

        #endregion

        #region Position

        /// <summary>
        /// Position des LogUC absolut innerhalb des LogPanels holen oder einstellen
        /// </summary>
        public Point BoxLocation
        {
            // The setter also invalidates, so the control repaints at its new place.
            get { return Location; }
            set { this.Location = value; this.Invalidate(); }
        }

        /// <summary>
        /// Linke Kante der UC
        /// </summary>
        public int BoxLeft
        {
            get { return Left; }
            set { Left = value; }
        }

        /// <summary>
        /// Rechte Kante der UC
        /// </summary>
        public int BoxRight
        {
            get { return Right; }
        }

        /// <summary>
        /// Obere Kante der UC
        /// </summary>
        public int BoxTop
        {
            get { return Top; }
            set { Top = value; }
        }

        /// <summary>
        /// Untere Kante der UC
        /// </summary>
        public int BoxBottom
        {
            get
            {
                if (this != null)
                {
                    return Bottom;
                }
                return -1;
            }
        }

        #endregion

        #region Field management

        public void ChannelNameChange(object sender, EventArgs e)
        {
            // Plain text replacement: if the old name also appears inside another channel name,
            // that part is changed too. The tooltip follows at the next AddChannel.
            if (sender.GetType() == typeof(Channelclass) && lblChannels.Text.Contains((sender as Channelclass).OldName))
            {
                lblChannels.Text = lblChannels.Text.Replace((sender as Channelclass).OldName, (sender as Channelclass).Name);
                _channelnames = _channelnames.Replace((sender as Channelclass).OldName, (sender as Channelclass).Name);
            }
        }

        #endregion

        #region LogJob

        /// <summary>
        /// Logging Starten oder Stoppen
        /// </summary>
        /// <param name="sender">egal</param>
        /// <param name="e">egal</param>
        public void PlayPause(object sender, EventArgs e)
        {
            // Changes only the job's state; the icons and labels change when JobStarted or
            // JobPaused run. A job whose HasEnded is true is never started again from here.
            if (_LogJob.IsRunning) _LogJob.Stop();
            else if (!_LogJob.HasEnded) _LogJob.Start();
        }

        /// <summary>
        /// Progressbar der LogUC einstellen
        /// </summary>
        /// <param name="StartWith">Progressbarwert bei Beginn</param>
        /// <param name="Max">Progerssbarmaximalwert</param>
        public void SetProgressBar(int StartWith, int Max)
        {
            // A Max of 0 or less hides the bar and shows the info label instead. The range starts
            // at 1 and StartWith is raised to at least 1, so (0, 100) gives 1 of 1..100. StartWith
            // must not exceed Max, or setting Value throws.
            if (Max > 0)
            {
                progressBarJob.Visible = true;

                progressBarJob.Minimum = 1;
                progressBarJob.Maximum = Max;

                if (StartWith < 1) StartWith = 1;

                progressBarJob.Value = StartWith;
                // A step of 1 makes each ProgressStep advance one unit; PerformStep stops at
                // Maximum.
                progressBarJob.Step = 1;

                lblJobInfo.Visible = false;
            }
            else
            {
                progressBarJob.Visible = false;
                lblJobInfo.Visible = true;
            }
        }

        /// <summary>
        /// One step up in Progressbar
        /// </summary>
        public void ProgressStep()
        {
            // Without a bar, each step writes the job's elapsed logging duration into the label.
            if (progressBarJob.Visible) progressBarJob.PerformStep();
            else lblJobInfo.Text = "Logdauer: " + _LogJob.LoggingDuration.ToString();
        }

        /// <summary>
        /// Log Job wurde gestartet
        /// </summary>
        public void JobStarted()
        {
            // The delete button is hidden while the job runs, and JobBox_Enter shows it again only
            // when the job is not running.
            btnPlayPause.Image = Icons.PauseHS;
            btnDelete.Visible = false;

            // ColoredProgressBar fills with a vertical gradient from BackColor to ForeColor, so
            // this changes the lower colour of the fill.
            progressBarJob.ForeColor = SystemColors.Highlight;

            if (_LogJob.LogDuration.TotalSeconds == 0)  // Logduration is set to 0 --> no end time --> no progress bar
            {
                lblEndDateTime.Text = "nie     ";
            }
            else
            {
                // The end time is recomputed from the time left at the moment of starting.
                lblEndDateTime.Text = (DateTime.Now.Add(_LogJob.LogDurationLeft)).ToString();
            }

            // A new layout is needed because the end-time text now has a different width.
            ArrangeTexts(null, null);
        }

        /// <summary>
        /// Log Job wurde pausiert
        /// </summary>
        public void JobPaused()
        {
            btnPlayPause.Image = Icons.PlayHS;
            // The job writes its log while the control changes to its paused look; this control is
            // passed as the sender.
            _LogJob.WriteLog(this, null);

            // Goes back to the inactive colour the designer sets at the start.
            progressBarJob.ForeColor = SystemColors.InactiveCaptionText;
            btnDelete.Visible = true;

            lblEndDateTime.Text = "Pause!";
        }

        /// <summary>
        /// Log Job ist zu Ende (z.B. Zeit abgelaufen)
        /// </summary>
        public void JobEnded()
        {
            // Mouseevent aufheben
            _JobBox.MouseEnter -= JobBox_Enter;
            _JobBox.MouseLeave -= JobBox_Leave;
            btnDelete.Visible = true;

            //finished Log-Messages
            _LogJob.WriteLog(this, null); 

            // Icons
            btnPlayPause.Image = Icons.PlayHS;
            // PlayPause also refuses to start an ended job through HasEnded, so this is a second
            // guard.
            btnPlayPause.Enabled = false; // LogJob ist beendet, kann nicht mehr gestartet werden

            lblEndDateTime.Text = "Fertig!";
        }

        /// <summary>
        /// Öffnen einer Speicherlocation für Log
        /// </summary>
        /// <param name="sender">egal</param>
        /// <param name="e">egal</param>
        public void SaveLogAs_Open(object sender, EventArgs e) {
            // The dialog's result is ignored; saving happens in the FileOk handler, which runs
            // only when the user confirms a file.
            saveFDLogFile.ShowDialog();
        }

        /// <summary>
        /// Kann auch im LogJobCLass, Code hat der Übersichtlichkeit wegen aber hier hin gerutscht
        /// </summary>
        /// <param name="sender">egal</param>
        /// <param name="e">egal</param>
        private void saveFDLogFile_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
            // The dialog's filter offers only .xlsx files, and the path chosen is passed on
            // unchanged.
            _LogJob.SaveAllDataToNewLog(saveFDLogFile.FileName);
        }
        #endregion

    }
}

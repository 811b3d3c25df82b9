namespace AlreTia
{
    partial class UCLogJobclass
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._JobBox = new System.Windows.Forms.GroupBox();
            this.lblIntervalTime = new System.Windows.Forms.Label();
            this.lblInterval = new System.Windows.Forms.Label();
            this.lblEndDateTime = new System.Windows.Forms.Label();
            this.lblEnd = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnPlayPause = new System.Windows.Forms.Button();
            this.lblChannels = new System.Windows.Forms.Label();
            this.lblJobInfo = new System.Windows.Forms.Label();
            this.progressBarJob = new AlreTia.ColoredProgressBar();
            this.tTJobInfo = new System.Windows.Forms.ToolTip(this.components);
            this.saveFDLogFile = new System.Windows.Forms.SaveFileDialog();
            this._JobBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _JobBox
            // 
            this._JobBox.Controls.Add(this.lblIntervalTime);
            this._JobBox.Controls.Add(this.lblInterval);
            this._JobBox.Controls.Add(this.lblEndDateTime);
            this._JobBox.Controls.Add(this.lblEnd);
            this._JobBox.Controls.Add(this.btnDelete);
            this._JobBox.Controls.Add(this.btnPlayPause);
            this._JobBox.Controls.Add(this.lblChannels);
            this._JobBox.Controls.Add(this.lblJobInfo);
            this._JobBox.Controls.Add(this.progressBarJob);
            this._JobBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._JobBox.Location = new System.Drawing.Point(0, 0);
            this._JobBox.Name = "_JobBox";
            this._JobBox.Size = new System.Drawing.Size(504, 68);
            this._JobBox.TabIndex = 0;
            this._JobBox.TabStop = false;
            this._JobBox.Text = "LogJobName";
            this.tTJobInfo.SetToolTip(this._JobBox, "Kanäle: \r\nzuletzt gespeichert: \r\nLog-Datei: ");
            // 
            // lblIntervalTime
            // 
            this.lblIntervalTime.AutoSize = true;
            this.lblIntervalTime.Location = new System.Drawing.Point(477, 44);
            this.lblIntervalTime.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.lblIntervalTime.Name = "lblIntervalTime";
            this.lblIntervalTime.Size = new System.Drawing.Size(21, 13);
            this.lblIntervalTime.TabIndex = 9;
            this.lblIntervalTime.Text = "4 s";
            //
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(432, 44);
            this.lblInterval.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(42, 13);
            this.lblInterval.TabIndex = 8;
            this.lblInterval.Text = "Interval";
            // 
            // lblEndDateTime
            // 
            this.lblEndDateTime.AutoSize = true;
            this.lblEndDateTime.Location = new System.Drawing.Point(405, 44);
            this.lblEndDateTime.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.lblEndDateTime.Name = "lblEndDateTime";
            this.lblEndDateTime.Size = new System.Drawing.Size(36, 13);
            this.lblEndDateTime.TabIndex = 7;
            this.lblEndDateTime.Text = "Never";
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(375, 44);
            this.lblEnd.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(26, 13);
            this.lblEnd.TabIndex = 6;
            this.lblEnd.Text = "End";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = global::AlreTia.Properties.Resources.error_red_12X12;
            this.btnDelete.Location = new System.Drawing.Point(482, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(17, 17);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnPlayPause
            // 
            this.btnPlayPause.Location = new System.Drawing.Point(5, 39);
            this.btnPlayPause.Name = "btnPlayPause";
            this.btnPlayPause.Size = new System.Drawing.Size(21, 21);
            this.btnPlayPause.TabIndex = 4;
            this.btnPlayPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnPlayPause.UseVisualStyleBackColor = true;
            this.btnPlayPause.Click += new System.EventHandler(this.PlayPause);
            // 
            // lblChannels
            // 
            this.lblChannels.AutoSize = true;
            this.lblChannels.Location = new System.Drawing.Point(6, 19);
            this.lblChannels.MaximumSize = new System.Drawing.Size(450, 0);
            this.lblChannels.MinimumSize = new System.Drawing.Size(80, 0);
            this.lblChannels.Name = "lblChannels";
            this.lblChannels.Size = new System.Drawing.Size(80, 13);
            this.lblChannels.TabIndex = 3;
            this.lblChannels.Text = "Channel Name";
            // 
            // lblJobInfo
            // 
            this.lblJobInfo.AutoSize = true;
            this.lblJobInfo.Location = new System.Drawing.Point(301, 44);
            this.lblJobInfo.Name = "lblJobInfo";
            this.lblJobInfo.Size = new System.Drawing.Size(68, 13);
            this.lblJobInfo.TabIndex = 2;
            this.lblJobInfo.Text = "Log Duration";
            // 
            // progressBarJob
            // 
            this.progressBarJob.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.progressBarJob.Location = new System.Drawing.Point(34, 39);
            this.progressBarJob.Name = "progressBarJob";
            this.progressBarJob.Size = new System.Drawing.Size(260, 23);
            this.progressBarJob.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarJob.TabIndex = 1;
            this.progressBarJob.Value = 30;
            this.progressBarJob.Visible = false;
            // 
            // saveFDLogFile
            // 
            this.saveFDLogFile.Filter = "Excel-Dateien|*.xlsx";
            this.saveFDLogFile.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFDLogFile_FileOk);
            // 
            // UCLogJobclass
            //
            this.AccessibleName = "";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._JobBox);
            this.Name = "UCLogJobclass";
            this.Size = new System.Drawing.Size(504, 68);
            this.MouseEnter += new System.EventHandler(this.JobBox_Enter);
            this.MouseLeave += new System.EventHandler(this.JobBox_Leave);
            this._JobBox.ResumeLayout(false);
            this._JobBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox _JobBox;
        private ColoredProgressBar progressBarJob;
        private System.Windows.Forms.ToolTip tTJobInfo;
        private System.Windows.Forms.Label lblChannels;
        private System.Windows.Forms.Label lblJobInfo;
        private System.Windows.Forms.Button btnPlayPause;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.Label lblEndDateTime;
        private System.Windows.Forms.Label lblIntervalTime;
        private System.Windows.Forms.Label lblInterval;
        public System.Windows.Forms.SaveFileDialog saveFDLogFile;

    }
}

namespace AlreTia
{
    partial class dlgOptions
    {
        #region Fields

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabC1;
        private System.Windows.Forms.TabPage tabPageProfile;
        private System.Windows.Forms.CheckBox cBuseLastProfile;
        private System.Windows.Forms.TabPage tabPageLogging;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox gBMeasurementData;
        private System.Windows.Forms.RadioButton rBDataFormat2;
        private System.Windows.Forms.RadioButton rBDataFormat1;
        private System.Windows.Forms.PictureBox pBExcelFormat;
        private System.Windows.Forms.CheckBox cBRememberLastLogSettings;
        private System.Windows.Forms.Panel panelStandardLogging;
        private TextBoxRevert txtStandardLogWriteInterval;
        private TextBoxRevert txtStandardLogInterval;
        private System.Windows.Forms.Label lblStandardLogWriteInterval;
        private System.Windows.Forms.Label lblStandardLogInterval;
        private System.Windows.Forms.Label lblLogIntervalMin;
        private System.Windows.Forms.NumericUpDown nudLogIntervalMin;
        private System.Windows.Forms.Panel panelProfilePath;
        private System.Windows.Forms.Button btnChangeProfilePath;
        private TextBoxRevert txtStandardProfilePath;
        private System.Windows.Forms.Label lblStandardProfilePath;
        private System.Windows.Forms.CheckBox cBuseLastProfilePath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button btnLogPath;
        private TextBoxRevert txtStandardLogPath;
        private System.Windows.Forms.Label lblStandardLogPath;
        private TextBoxRevert txtStandardLogDuration;
        private System.Windows.Forms.Label lblStandardLogDuration;
        private System.Windows.Forms.CheckBox cBElapsed;

        #endregion Fields

        #region Methods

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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgOptions));
            this.tabC1 = new System.Windows.Forms.TabControl();
            this.tabPageProfile = new System.Windows.Forms.TabPage();
            this.panelProfilePath = new System.Windows.Forms.Panel();
            this.btnChangeProfilePath = new System.Windows.Forms.Button();
            this.txtStandardProfilePath = new TextBoxRevert();
            this.lblStandardProfilePath = new System.Windows.Forms.Label();
            this.cBuseLastProfilePath = new System.Windows.Forms.CheckBox();
            this.cBuseLastProfile = new System.Windows.Forms.CheckBox();
            this.tabPageLogging = new System.Windows.Forms.TabPage();
            this.panelStandardLogging = new System.Windows.Forms.Panel();
            this.txtStandardLogDuration = new TextBoxRevert();
            this.lblStandardLogDuration = new System.Windows.Forms.Label();
            this.btnLogPath = new System.Windows.Forms.Button();
            this.txtStandardLogPath = new TextBoxRevert();
            this.lblStandardLogPath = new System.Windows.Forms.Label();
            this.txtStandardLogWriteInterval = new TextBoxRevert();
            this.txtStandardLogInterval = new TextBoxRevert();
            this.lblStandardLogWriteInterval = new System.Windows.Forms.Label();
            this.lblStandardLogInterval = new System.Windows.Forms.Label();
            this.lblLogIntervalMin = new System.Windows.Forms.Label();
            this.nudLogIntervalMin = new System.Windows.Forms.NumericUpDown();
            this.cBRememberLastLogSettings = new System.Windows.Forms.CheckBox();
            this.gBMeasurementData = new System.Windows.Forms.GroupBox();
            this.cBElapsed = new System.Windows.Forms.CheckBox();
            this.rBDataFormat2 = new System.Windows.Forms.RadioButton();
            this.rBDataFormat1 = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.pBExcelFormat = new System.Windows.Forms.PictureBox();
            this.tabC1.SuspendLayout();
            this.tabPageProfile.SuspendLayout();
            this.panelProfilePath.SuspendLayout();
            this.tabPageLogging.SuspendLayout();
            this.panelStandardLogging.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogIntervalMin)).BeginInit();
            this.gBMeasurementData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBExcelFormat)).BeginInit();
            this.SuspendLayout();
            // 
            // tabC1
            // 
            resources.ApplyResources(this.tabC1, "tabC1");
            this.tabC1.Controls.Add(this.tabPageProfile);
            this.tabC1.Controls.Add(this.tabPageLogging);
            this.tabC1.Name = "tabC1";
            this.tabC1.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabC1, resources.GetString("tabC1.ToolTip"));
            // 
            // tabPageProfile
            // 
            resources.ApplyResources(this.tabPageProfile, "tabPageProfile");
            this.tabPageProfile.Controls.Add(this.panelProfilePath);
            this.tabPageProfile.Controls.Add(this.cBuseLastProfilePath);
            this.tabPageProfile.Controls.Add(this.cBuseLastProfile);
            this.tabPageProfile.Name = "tabPageProfile";
            this.toolTip1.SetToolTip(this.tabPageProfile, resources.GetString("tabPageProfile.ToolTip"));
            this.tabPageProfile.UseVisualStyleBackColor = true;
            // 
            // panelProfilePath
            // 
            resources.ApplyResources(this.panelProfilePath, "panelProfilePath");
            this.panelProfilePath.Controls.Add(this.btnChangeProfilePath);
            this.panelProfilePath.Controls.Add(this.txtStandardProfilePath);
            this.panelProfilePath.Controls.Add(this.lblStandardProfilePath);
            this.panelProfilePath.Name = "panelProfilePath";
            this.toolTip1.SetToolTip(this.panelProfilePath, resources.GetString("panelProfilePath.ToolTip"));
            // 
            // btnChangeProfilePath
            // 
            resources.ApplyResources(this.btnChangeProfilePath, "btnChangeProfilePath");
            this.btnChangeProfilePath.Name = "btnChangeProfilePath";
            this.toolTip1.SetToolTip(this.btnChangeProfilePath, resources.GetString("btnChangeProfilePath.ToolTip"));
            this.btnChangeProfilePath.UseVisualStyleBackColor = true;
            this.btnChangeProfilePath.Click += new System.EventHandler(this.btnChangeProfilePath_Click);
            // 
            // txtStandardProfilePath
            // 
            resources.ApplyResources(this.txtStandardProfilePath, "txtStandardProfilePath");
            this.txtStandardProfilePath.Name = "txtStandardProfilePath";
            this.toolTip1.SetToolTip(this.txtStandardProfilePath, resources.GetString("txtStandardProfilePath.ToolTip"));
            this.txtStandardProfilePath.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtStandardProfilePath.Leave += new System.EventHandler(this.txtStandardProfilePath_Leave);
            // 
            // lblStandardProfilePath
            // 
            resources.ApplyResources(this.lblStandardProfilePath, "lblStandardProfilePath");
            this.lblStandardProfilePath.Name = "lblStandardProfilePath";
            this.toolTip1.SetToolTip(this.lblStandardProfilePath, resources.GetString("lblStandardProfilePath.ToolTip"));
            // 
            // cBuseLastProfilePath
            // 
            resources.ApplyResources(this.cBuseLastProfilePath, "cBuseLastProfilePath");
            this.cBuseLastProfilePath.Name = "cBuseLastProfilePath";
            this.toolTip1.SetToolTip(this.cBuseLastProfilePath, resources.GetString("cBuseLastProfilePath.ToolTip"));
            this.cBuseLastProfilePath.UseVisualStyleBackColor = true;
            this.cBuseLastProfilePath.Click += new System.EventHandler(this.cBuseLastProfilePath_Click);
            // 
            // cBuseLastProfile
            // 
            resources.ApplyResources(this.cBuseLastProfile, "cBuseLastProfile");
            this.cBuseLastProfile.Name = "cBuseLastProfile";
            this.toolTip1.SetToolTip(this.cBuseLastProfile, resources.GetString("cBuseLastProfile.ToolTip"));
            this.cBuseLastProfile.UseVisualStyleBackColor = true;
            this.cBuseLastProfile.Click += new System.EventHandler(this.cBuseLastProfile_Click);
            // 
            // tabPageLogging
            // 
            resources.ApplyResources(this.tabPageLogging, "tabPageLogging");
            this.tabPageLogging.Controls.Add(this.panelStandardLogging);
            this.tabPageLogging.Controls.Add(this.cBRememberLastLogSettings);
            this.tabPageLogging.Controls.Add(this.gBMeasurementData);
            this.tabPageLogging.Name = "tabPageLogging";
            this.toolTip1.SetToolTip(this.tabPageLogging, resources.GetString("tabPageLogging.ToolTip"));
            this.tabPageLogging.UseVisualStyleBackColor = true;
            // 
            // panelStandardLogging
            // 
            resources.ApplyResources(this.panelStandardLogging, "panelStandardLogging");
            this.panelStandardLogging.Controls.Add(this.txtStandardLogDuration);
            this.panelStandardLogging.Controls.Add(this.lblStandardLogDuration);
            this.panelStandardLogging.Controls.Add(this.btnLogPath);
            this.panelStandardLogging.Controls.Add(this.txtStandardLogPath);
            this.panelStandardLogging.Controls.Add(this.lblStandardLogPath);
            this.panelStandardLogging.Controls.Add(this.txtStandardLogWriteInterval);
            this.panelStandardLogging.Controls.Add(this.txtStandardLogInterval);
            this.panelStandardLogging.Controls.Add(this.lblStandardLogWriteInterval);
            this.panelStandardLogging.Controls.Add(this.lblStandardLogInterval);
            this.panelStandardLogging.Controls.Add(this.lblLogIntervalMin);
            this.panelStandardLogging.Controls.Add(this.nudLogIntervalMin);
            this.panelStandardLogging.Name = "panelStandardLogging";
            this.toolTip1.SetToolTip(this.panelStandardLogging, resources.GetString("panelStandardLogging.ToolTip"));
            // 
            // txtStandardLogDuration
            // 
            resources.ApplyResources(this.txtStandardLogDuration, "txtStandardLogDuration");
            this.txtStandardLogDuration.Name = "txtStandardLogDuration";
            this.toolTip1.SetToolTip(this.txtStandardLogDuration, resources.GetString("txtStandardLogDuration.ToolTip"));
            this.txtStandardLogDuration.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtStandardLogDuration.Leave += new System.EventHandler(this.txtStandardLogDuration_Leave);
            // 
            // lblStandardLogDuration
            // 
            resources.ApplyResources(this.lblStandardLogDuration, "lblStandardLogDuration");
            this.lblStandardLogDuration.Name = "lblStandardLogDuration";
            this.toolTip1.SetToolTip(this.lblStandardLogDuration, resources.GetString("lblStandardLogDuration.ToolTip"));
            // 
            // btnLogPath
            // 
            resources.ApplyResources(this.btnLogPath, "btnLogPath");
            this.btnLogPath.Name = "btnLogPath";
            this.toolTip1.SetToolTip(this.btnLogPath, resources.GetString("btnLogPath.ToolTip"));
            this.btnLogPath.UseVisualStyleBackColor = true;
            this.btnLogPath.Click += new System.EventHandler(this.btnLogPath_Click);
            // 
            // txtStandardLogPath
            // 
            resources.ApplyResources(this.txtStandardLogPath, "txtStandardLogPath");
            this.txtStandardLogPath.Name = "txtStandardLogPath";
            this.toolTip1.SetToolTip(this.txtStandardLogPath, resources.GetString("txtStandardLogPath.ToolTip"));
            this.txtStandardLogPath.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtStandardLogPath.Leave += new System.EventHandler(this.txtStandardLogPath_Leave);
            // 
            // lblStandardLogPath
            // 
            resources.ApplyResources(this.lblStandardLogPath, "lblStandardLogPath");
            this.lblStandardLogPath.Name = "lblStandardLogPath";
            this.toolTip1.SetToolTip(this.lblStandardLogPath, resources.GetString("lblStandardLogPath.ToolTip"));
            // 
            // txtStandardLogWriteInterval
            // 
            resources.ApplyResources(this.txtStandardLogWriteInterval, "txtStandardLogWriteInterval");
            this.txtStandardLogWriteInterval.Name = "txtStandardLogWriteInterval";
            this.toolTip1.SetToolTip(this.txtStandardLogWriteInterval, resources.GetString("txtStandardLogWriteInterval.ToolTip"));
            this.txtStandardLogWriteInterval.Leave += new System.EventHandler(this.txtStandardLogWriteInterval_Leave);
            // 
            // txtStandardLogInterval
            // 
            resources.ApplyResources(this.txtStandardLogInterval, "txtStandardLogInterval");
            this.txtStandardLogInterval.Name = "txtStandardLogInterval";
            this.toolTip1.SetToolTip(this.txtStandardLogInterval, resources.GetString("txtStandardLogInterval.ToolTip"));
            this.txtStandardLogInterval.Leave += new System.EventHandler(this.txtStandardLogInterval_Leave);
            // 
            // lblStandardLogWriteInterval
            // 
            resources.ApplyResources(this.lblStandardLogWriteInterval, "lblStandardLogWriteInterval");
            this.lblStandardLogWriteInterval.Name = "lblStandardLogWriteInterval";
            this.toolTip1.SetToolTip(this.lblStandardLogWriteInterval, resources.GetString("lblStandardLogWriteInterval.ToolTip"));
            // 
            // lblStandardLogInterval
            // 
            resources.ApplyResources(this.lblStandardLogInterval, "lblStandardLogInterval");
            this.lblStandardLogInterval.Name = "lblStandardLogInterval";
            this.toolTip1.SetToolTip(this.lblStandardLogInterval, resources.GetString("lblStandardLogInterval.ToolTip"));
            // 
            // lblLogIntervalMin
            // 
            resources.ApplyResources(this.lblLogIntervalMin, "lblLogIntervalMin");
            this.lblLogIntervalMin.Name = "lblLogIntervalMin";
            this.toolTip1.SetToolTip(this.lblLogIntervalMin, resources.GetString("lblLogIntervalMin.ToolTip"));
            // 
            // nudLogIntervalMin
            // 
            resources.ApplyResources(this.nudLogIntervalMin, "nudLogIntervalMin");
            this.nudLogIntervalMin.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudLogIntervalMin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudLogIntervalMin.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudLogIntervalMin.Name = "nudLogIntervalMin";
            this.toolTip1.SetToolTip(this.nudLogIntervalMin, resources.GetString("nudLogIntervalMin.ToolTip"));
            this.nudLogIntervalMin.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudLogIntervalMin.ValueChanged += new System.EventHandler(this.nudLogIntervalMin_ValueChanged);
            // 
            // cBRememberLastLogSettings
            // 
            resources.ApplyResources(this.cBRememberLastLogSettings, "cBRememberLastLogSettings");
            this.cBRememberLastLogSettings.Name = "cBRememberLastLogSettings";
            this.toolTip1.SetToolTip(this.cBRememberLastLogSettings, resources.GetString("cBRememberLastLogSettings.ToolTip"));
            this.cBRememberLastLogSettings.UseVisualStyleBackColor = true;
            this.cBRememberLastLogSettings.Click += new System.EventHandler(this.cBRememberLastLogSettings_Click);
            // 
            // gBMeasurementData
            // 
            resources.ApplyResources(this.gBMeasurementData, "gBMeasurementData");
            this.gBMeasurementData.Controls.Add(this.cBElapsed);
            this.gBMeasurementData.Controls.Add(this.pBExcelFormat);
            this.gBMeasurementData.Controls.Add(this.rBDataFormat2);
            this.gBMeasurementData.Controls.Add(this.rBDataFormat1);
            this.gBMeasurementData.Name = "gBMeasurementData";
            this.gBMeasurementData.TabStop = false;
            this.toolTip1.SetToolTip(this.gBMeasurementData, resources.GetString("gBMeasurementData.ToolTip"));
            // 
            // cBElapsed
            // 
            resources.ApplyResources(this.cBElapsed, "cBElapsed");
            this.cBElapsed.Name = "cBElapsed";
            this.toolTip1.SetToolTip(this.cBElapsed, resources.GetString("cBElapsed.ToolTip"));
            this.cBElapsed.UseVisualStyleBackColor = true;
            this.cBElapsed.CheckedChanged += new System.EventHandler(this.cBElapsed_CheckedChanged);
            // 
            // rBDataFormat2
            // 
            resources.ApplyResources(this.rBDataFormat2, "rBDataFormat2");
            this.rBDataFormat2.Name = "rBDataFormat2";
            this.toolTip1.SetToolTip(this.rBDataFormat2, resources.GetString("rBDataFormat2.ToolTip"));
            this.rBDataFormat2.UseVisualStyleBackColor = true;
            this.rBDataFormat2.CheckedChanged += new System.EventHandler(this.rBDataFormat1_CheckedChanged);
            // 
            // rBDataFormat1
            // 
            resources.ApplyResources(this.rBDataFormat1, "rBDataFormat1");
            this.rBDataFormat1.Checked = true;
            this.rBDataFormat1.Name = "rBDataFormat1";
            this.rBDataFormat1.TabStop = true;
            this.toolTip1.SetToolTip(this.rBDataFormat1, resources.GetString("rBDataFormat1.ToolTip"));
            this.rBDataFormat1.UseVisualStyleBackColor = true;
            this.rBDataFormat1.CheckedChanged += new System.EventHandler(this.rBDataFormat1_CheckedChanged);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.toolTip1.SetToolTip(this.btnClose, resources.GetString("btnClose.ToolTip"));
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // folderBrowserDialog
            // 
            resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
            // 
            // pBExcelFormat
            // 
            resources.ApplyResources(this.pBExcelFormat, "pBExcelFormat");
            this.pBExcelFormat.Image = global::AlreTia.Properties.Resources.ExcelIndividuell;
            this.pBExcelFormat.Name = "pBExcelFormat";
            this.pBExcelFormat.TabStop = false;
            this.toolTip1.SetToolTip(this.pBExcelFormat, resources.GetString("pBExcelFormat.ToolTip"));
            // 
            // dlgOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabC1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "dlgOptions";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dlgOptions_FormClosing);
            this.tabC1.ResumeLayout(false);
            this.tabPageProfile.ResumeLayout(false);
            this.tabPageProfile.PerformLayout();
            this.panelProfilePath.ResumeLayout(false);
            this.panelProfilePath.PerformLayout();
            this.tabPageLogging.ResumeLayout(false);
            this.tabPageLogging.PerformLayout();
            this.panelStandardLogging.ResumeLayout(false);
            this.panelStandardLogging.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogIntervalMin)).EndInit();
            this.gBMeasurementData.ResumeLayout(false);
            this.gBMeasurementData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBExcelFormat)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Methods
    }
}

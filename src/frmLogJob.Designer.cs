using System.ComponentModel;
using System.Windows.Forms;

namespace AlreTia
{
    partial class frmLogJob
    {
        private IContainer components = null;

        private ListBox lBAvailChannels;
        private ListBox lBJobChannels;
        private Button btnadd;
        private Button btndel;
        private Label lblLogInterval;
        private Label lblWriteInterval;
        private Label lblFile;
        private TextBoxRevert txtLogFile;
        private Button btnChangeFile;
        private Button btnOk;
        private Button btnCancel;
        private NotifyIcon notifyIcon1;
        private Label lblJobname;
        private Button btnOk_Run;
        private ErrorProvider ePLoginterval;
        private ErrorProvider ePWriteInterval;
        private ErrorProvider ePLogFile;
        private TextBoxRevert txtJobName;
        private TextBoxRevert txtWriteInterval;
        private TextBoxRevert txtLogInterval;
        private Label lblDuration;
        private TextBoxRevert txtDuration;
        private ErrorProvider ePDuration;
        private SaveFileDialog saveFDLogFile;
        private CheckBox cBLogelapsed;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static void ApplyErrorProviderResources(ComponentResourceManager resources, Control control, string name,
            ErrorProvider[] errorProviders, ErrorProvider[] alignmentProviders, ErrorProvider[] paddingProviders)
        {
            for (int i = 0; i < errorProviders.Length; i++)
            {
                string suffix = i == 0 ? string.Empty : i.ToString();
                errorProviders[i].SetError(control, resources.GetString(name + ".Error" + suffix));
            }
            for (int i = 0; i < alignmentProviders.Length; i++)
            {
                string suffix = i == 0 ? string.Empty : i.ToString();
                alignmentProviders[i].SetIconAlignment(control, (ErrorIconAlignment)resources.GetObject(name + ".IconAlignment" + suffix));
            }
            for (int i = 0; i < paddingProviders.Length; i++)
            {
                string suffix = i == 0 ? string.Empty : i.ToString();
                paddingProviders[i].SetIconPadding(control, (int)resources.GetObject(name + ".IconPadding" + suffix));
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLogJob));
            this.lBAvailChannels = new ListBox();
            this.lBJobChannels = new ListBox();
            this.btnadd = new Button();
            this.btndel = new Button();
            this.lblLogInterval = new Label();
            this.lblWriteInterval = new Label();
            this.lblFile = new Label();
            this.btnChangeFile = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.lblJobname = new Label();
            this.btnOk_Run = new Button();
            this.ePLoginterval = new ErrorProvider(this.components);
            this.lblDuration = new Label();
            this.cBLogelapsed = new CheckBox();
            this.txtDuration = new TextBoxRevert();
            this.txtWriteInterval = new TextBoxRevert();
            this.txtLogInterval = new TextBoxRevert();
            this.txtJobName = new TextBoxRevert();
            this.txtLogFile = new TextBoxRevert();
            this.ePWriteInterval = new ErrorProvider(this.components);
            this.ePLogFile = new ErrorProvider(this.components);
            this.ePDuration = new ErrorProvider(this.components);
            this.saveFDLogFile = new SaveFileDialog();
            ((ISupportInitialize)(this.ePLoginterval)).BeginInit();
            ((ISupportInitialize)(this.ePWriteInterval)).BeginInit();
            ((ISupportInitialize)(this.ePLogFile)).BeginInit();
            ((ISupportInitialize)(this.ePDuration)).BeginInit();
            this.SuspendLayout();

            ErrorProvider[] listErrors = { ePDuration, ePLogFile, ePWriteInterval, ePLoginterval };
            ErrorProvider[] listAlignments = { ePWriteInterval, ePDuration, ePLogFile, ePLoginterval };
            ErrorProvider[] listPaddings = { ePLogFile, ePLoginterval, ePWriteInterval, ePDuration };

            ErrorProvider[] buttonErrors = { ePLogFile, ePWriteInterval, ePLoginterval, ePDuration };
            ErrorProvider[] buttonAlignments = { ePLoginterval, ePWriteInterval, ePDuration, ePLogFile };
            ErrorProvider[] buttonPaddings = { ePWriteInterval, ePLoginterval, ePLogFile, ePDuration };

            ErrorProvider[] labelErrors = { ePLogFile, ePDuration, ePWriteInterval, ePLoginterval };
            ErrorProvider[] labelAlignments = { ePLogFile, ePWriteInterval, ePDuration, ePLoginterval };
            ErrorProvider[] labelPaddings = { ePDuration, ePLogFile, ePWriteInterval, ePLoginterval };

            ErrorProvider[] checkErrors = { ePDuration, ePWriteInterval, ePLoginterval, ePLogFile };
            ErrorProvider[] checkAlignments = { ePLoginterval, ePWriteInterval, ePLogFile, ePDuration };
            ErrorProvider[] checkPaddings = { ePLoginterval, ePDuration, ePLogFile, ePWriteInterval };

            ErrorProvider[] textOrder = { ePWriteInterval, ePLoginterval, ePDuration, ePLogFile };
            // 
            // lBAvailChannels
            // 
            resources.ApplyResources(this.lBAvailChannels, "lBAvailChannels");
            ApplyErrorProviderResources(resources, this.lBAvailChannels, "lBAvailChannels", listErrors, listAlignments, listPaddings);
            this.lBAvailChannels.FormattingEnabled = true;
            this.lBAvailChannels.Name = "lBAvailChannels";
            this.lBAvailChannels.SelectionMode = SelectionMode.MultiExtended;
            this.lBAvailChannels.MouseDoubleClick += new MouseEventHandler(this.lBXChannels_MouseDoubleClick);
            // 
            // lBJobChannels
            // 
            resources.ApplyResources(this.lBJobChannels, "lBJobChannels");
            ApplyErrorProviderResources(resources, this.lBJobChannels, "lBJobChannels", listErrors, listAlignments, listPaddings);
            this.lBJobChannels.FormattingEnabled = true;
            this.lBJobChannels.Name = "lBJobChannels";
            this.lBJobChannels.SelectionMode = SelectionMode.MultiExtended;
            this.lBJobChannels.MouseDoubleClick += new MouseEventHandler(this.lBXChannels_MouseDoubleClick);
            // 
            // btnadd
            // 
            resources.ApplyResources(this.btnadd, "btnadd");
            ApplyErrorProviderResources(resources, this.btnadd, "btnadd", buttonErrors, buttonAlignments, buttonPaddings);
            this.btnadd.Name = "btnadd";
            this.btnadd.UseVisualStyleBackColor = true;
            this.btnadd.Click += new System.EventHandler(this.btnadd_Click);
            // 
            // btndel
            // 
            resources.ApplyResources(this.btndel, "btndel");
            ApplyErrorProviderResources(resources, this.btndel, "btndel", buttonErrors, buttonAlignments, buttonPaddings);
            this.btndel.Name = "btndel";
            this.btndel.UseVisualStyleBackColor = true;
            this.btndel.Click += new System.EventHandler(this.btndel_Click);
            // 
            // lblLogInterval
            // 
            resources.ApplyResources(this.lblLogInterval, "lblLogInterval");
            ApplyErrorProviderResources(resources, this.lblLogInterval, "lblLogInterval", labelErrors, labelAlignments, labelPaddings);
            this.lblLogInterval.Name = "lblLogInterval";
            // 
            // lblWriteInterval
            // 
            resources.ApplyResources(this.lblWriteInterval, "lblWriteInterval");
            ApplyErrorProviderResources(resources, this.lblWriteInterval, "lblWriteInterval", labelErrors, labelAlignments, labelPaddings);
            this.lblWriteInterval.Name = "lblWriteInterval";
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            ApplyErrorProviderResources(resources, this.lblFile, "lblFile", labelErrors, labelAlignments, labelPaddings);
            this.lblFile.Name = "lblFile";
            // 
            // btnChangeFile
            // 
            resources.ApplyResources(this.btnChangeFile, "btnChangeFile");
            ApplyErrorProviderResources(resources, this.btnChangeFile, "btnChangeFile", buttonErrors, buttonAlignments, buttonPaddings);
            this.btnChangeFile.Name = "btnChangeFile";
            this.btnChangeFile.UseVisualStyleBackColor = true;
            this.btnChangeFile.Click += new System.EventHandler(this.btnChangeFile_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            ApplyErrorProviderResources(resources, this.btnOk, "btnOk", buttonErrors, buttonAlignments, buttonPaddings);
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            ApplyErrorProviderResources(resources, this.btnCancel, "btnCancel", buttonErrors, buttonAlignments, buttonPaddings);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            // 
            // lblJobname
            // 
            resources.ApplyResources(this.lblJobname, "lblJobname");
            ApplyErrorProviderResources(resources, this.lblJobname, "lblJobname", labelErrors, labelAlignments, labelPaddings);
            this.lblJobname.Name = "lblJobname";
            // 
            // btnOk_Run
            // 
            resources.ApplyResources(this.btnOk_Run, "btnOk_Run");
            ApplyErrorProviderResources(resources, this.btnOk_Run, "btnOk_Run", buttonErrors, buttonAlignments, buttonPaddings);
            this.btnOk_Run.Name = "btnOk_Run";
            this.btnOk_Run.UseVisualStyleBackColor = true;
            this.btnOk_Run.Click += new System.EventHandler(this.btnOk_Run_Click);
            // 
            // ePLoginterval
            // 
            this.ePLoginterval.ContainerControl = this;
            resources.ApplyResources(this.ePLoginterval, "ePLoginterval");
            // 
            // lblDuration
            // 
            resources.ApplyResources(this.lblDuration, "lblDuration");
            ApplyErrorProviderResources(resources, this.lblDuration, "lblDuration", labelErrors, labelAlignments, labelPaddings);
            this.lblDuration.Name = "lblDuration";
            // 
            // cBLogelapsed
            // 
            resources.ApplyResources(this.cBLogelapsed, "cBLogelapsed");
            ApplyErrorProviderResources(resources, this.cBLogelapsed, "cBLogelapsed", checkErrors, checkAlignments, checkPaddings);
            this.cBLogelapsed.Name = "cBLogelapsed";
            this.cBLogelapsed.UseVisualStyleBackColor = true;
            this.cBLogelapsed.CheckedChanged += new System.EventHandler(this.cBLogelapsed_CheckedChanged);
            // 
            // txtDuration
            // 
            resources.ApplyResources(this.txtDuration, "txtDuration");
            ApplyErrorProviderResources(resources, this.txtDuration, "txtDuration", textOrder, textOrder, textOrder);
            this.txtDuration.Name = "txtDuration";
            this.txtDuration.KeyUp += new KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtDuration.Leave += new System.EventHandler(this.txtDuration_Leave);
            // 
            // txtWriteInterval
            // 
            resources.ApplyResources(this.txtWriteInterval, "txtWriteInterval");
            ApplyErrorProviderResources(resources, this.txtWriteInterval, "txtWriteInterval", textOrder, textOrder, textOrder);
            this.txtWriteInterval.Name = "txtWriteInterval";
            this.txtWriteInterval.KeyUp += new KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtWriteInterval.Leave += new System.EventHandler(this.txtWriteInterval_Leave);
            // 
            // txtLogInterval
            // 
            resources.ApplyResources(this.txtLogInterval, "txtLogInterval");
            ApplyErrorProviderResources(resources, this.txtLogInterval, "txtLogInterval", textOrder, textOrder, textOrder);
            this.txtLogInterval.Name = "txtLogInterval";
            this.txtLogInterval.KeyUp += new KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtLogInterval.Leave += new System.EventHandler(this.txtLogInterval_Leave);
            // 
            // txtJobName
            // 
            resources.ApplyResources(this.txtJobName, "txtJobName");
            ApplyErrorProviderResources(resources, this.txtJobName, "txtJobName", textOrder, textOrder, textOrder);
            this.txtJobName.Name = "txtJobName";
            this.txtJobName.KeyUp += new KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtJobName.Leave += new System.EventHandler(this.txtJobName_Leave);
            // 
            // txtLogFile
            // 
            resources.ApplyResources(this.txtLogFile, "txtLogFile");
            ApplyErrorProviderResources(resources, this.txtLogFile, "txtLogFile", textOrder, textOrder, textOrder);
            this.txtLogFile.Name = "txtLogFile";
            this.txtLogFile.KeyUp += new KeyEventHandler(this.CheckKeyIsEnterAndCallSendersOnLeave);
            this.txtLogFile.Leave += new System.EventHandler(this.txtLogFile_Leave);
            // 
            // ePWriteInterval
            // 
            this.ePWriteInterval.ContainerControl = this;
            resources.ApplyResources(this.ePWriteInterval, "ePWriteInterval");
            // 
            // ePLogFile
            // 
            this.ePLogFile.ContainerControl = this;
            resources.ApplyResources(this.ePLogFile, "ePLogFile");
            // 
            // ePDuration
            // 
            this.ePDuration.ContainerControl = this;
            resources.ApplyResources(this.ePDuration, "ePDuration");
            // 
            // saveFDLogFile
            // 
            resources.ApplyResources(this.saveFDLogFile, "saveFDLogFile");
            this.saveFDLogFile.FileOk += new CancelEventHandler(this.saveFDLogFile_FileOk);
            // 
            // frmLogJob
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cBLogelapsed);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.txtDuration);
            this.Controls.Add(this.txtWriteInterval);
            this.Controls.Add(this.txtLogInterval);
            this.Controls.Add(this.txtJobName);
            this.Controls.Add(this.btnOk_Run);
            this.Controls.Add(this.lblJobname);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnChangeFile);
            this.Controls.Add(this.txtLogFile);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lblWriteInterval);
            this.Controls.Add(this.lblLogInterval);
            this.Controls.Add(this.btndel);
            this.Controls.Add(this.btnadd);
            this.Controls.Add(this.lBJobChannels);
            this.Controls.Add(this.lBAvailChannels);
            this.Name = "frmLogJob";
            ((ISupportInitialize)(this.ePLoginterval)).EndInit();
            ((ISupportInitialize)(this.ePWriteInterval)).EndInit();
            ((ISupportInitialize)(this.ePLogFile)).EndInit();
            ((ISupportInitialize)(this.ePDuration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

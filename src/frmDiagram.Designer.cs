namespace AlreTia
{
    partial class frmDiagram
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiagram));
            this.lBAvailChannels = new System.Windows.Forms.ListBox();
            this.lBDiagramChannels = new System.Windows.Forms.ListBox();
            this.btnadd = new System.Windows.Forms.Button();
            this.btndel = new System.Windows.Forms.Button();
            this.lblLogInterval = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.lblDiagramName = new System.Windows.Forms.Label();
            this.sFDLogfile = new System.Windows.Forms.SaveFileDialog();
            this.ePLoginterval = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtLogInterval = new TextBoxRevert();
            this.txtDiagramName = new TextBoxRevert();
            ((System.ComponentModel.ISupportInitialize)(this.ePLoginterval)).BeginInit();
            this.SuspendLayout();
            // 
            // lBAvailChannels
            // 
            resources.ApplyResources(this.lBAvailChannels, "lBAvailChannels");
            this.ePLoginterval.SetError(this.lBAvailChannels, resources.GetString("lBAvailChannels.Error"));
            this.lBAvailChannels.FormattingEnabled = true;
            this.ePLoginterval.SetIconAlignment(this.lBAvailChannels, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lBAvailChannels.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.lBAvailChannels, ((int)(resources.GetObject("lBAvailChannels.IconPadding"))));
            this.lBAvailChannels.Name = "lBAvailChannels";
            this.lBAvailChannels.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lBAvailChannels.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lBXChannels_MouseDoubleClick);
            // 
            // lBDiagramChannels
            // 
            resources.ApplyResources(this.lBDiagramChannels, "lBDiagramChannels");
            this.ePLoginterval.SetError(this.lBDiagramChannels, resources.GetString("lBDiagramChannels.Error"));
            this.lBDiagramChannels.FormattingEnabled = true;
            this.ePLoginterval.SetIconAlignment(this.lBDiagramChannels, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lBDiagramChannels.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.lBDiagramChannels, ((int)(resources.GetObject("lBDiagramChannels.IconPadding"))));
            this.lBDiagramChannels.Name = "lBDiagramChannels";
            this.lBDiagramChannels.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lBDiagramChannels.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lBXChannels_MouseDoubleClick);
            // 
            // btnadd
            // 
            resources.ApplyResources(this.btnadd, "btnadd");
            this.ePLoginterval.SetError(this.btnadd, resources.GetString("btnadd.Error"));
            this.ePLoginterval.SetIconAlignment(this.btnadd, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnadd.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.btnadd, ((int)(resources.GetObject("btnadd.IconPadding"))));
            this.btnadd.Name = "btnadd";
            this.btnadd.UseVisualStyleBackColor = true;
            this.btnadd.Click += new System.EventHandler(this.btnadd_Click);
            // 
            // btndel
            // 
            resources.ApplyResources(this.btndel, "btndel");
            this.ePLoginterval.SetError(this.btndel, resources.GetString("btndel.Error"));
            this.ePLoginterval.SetIconAlignment(this.btndel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btndel.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.btndel, ((int)(resources.GetObject("btndel.IconPadding"))));
            this.btndel.Name = "btndel";
            this.btndel.UseVisualStyleBackColor = true;
            this.btndel.Click += new System.EventHandler(this.btndel_Click);
            // 
            // lblLogInterval
            // 
            resources.ApplyResources(this.lblLogInterval, "lblLogInterval");
            this.ePLoginterval.SetError(this.lblLogInterval, resources.GetString("lblLogInterval.Error"));
            this.ePLoginterval.SetIconAlignment(this.lblLogInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblLogInterval.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.lblLogInterval, ((int)(resources.GetObject("lblLogInterval.IconPadding"))));
            this.lblLogInterval.Name = "lblLogInterval";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.ePLoginterval.SetError(this.btnOk, resources.GetString("btnOk.Error"));
            this.ePLoginterval.SetIconAlignment(this.btnOk, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnOk.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.btnOk, ((int)(resources.GetObject("btnOk.IconPadding"))));
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.ePLoginterval.SetError(this.btnCancel, resources.GetString("btnCancel.Error"));
            this.ePLoginterval.SetIconAlignment(this.btnCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnCancel.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.btnCancel, ((int)(resources.GetObject("btnCancel.IconPadding"))));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            // 
            // lblDiagramName
            // 
            resources.ApplyResources(this.lblDiagramName, "lblDiagramName");
            this.ePLoginterval.SetError(this.lblDiagramName, resources.GetString("lblDiagramName.Error"));
            this.ePLoginterval.SetIconAlignment(this.lblDiagramName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblDiagramName.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.lblDiagramName, ((int)(resources.GetObject("lblDiagramName.IconPadding"))));
            this.lblDiagramName.Name = "lblDiagramName";
            // 
            // sFDLogfile
            // 
            resources.ApplyResources(this.sFDLogfile, "sFDLogfile");
            // 
            // ePLoginterval
            // 
            this.ePLoginterval.ContainerControl = this;
            resources.ApplyResources(this.ePLoginterval, "ePLoginterval");
            // 
            // txtLogInterval
            // 
            resources.ApplyResources(this.txtLogInterval, "txtLogInterval");
            this.ePLoginterval.SetError(this.txtLogInterval, resources.GetString("txtLogInterval.Error"));
            this.ePLoginterval.SetIconAlignment(this.txtLogInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtLogInterval.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.txtLogInterval, ((int)(resources.GetObject("txtLogInterval.IconPadding"))));
            this.txtLogInterval.Name = "txtLogInterval";
            this.txtLogInterval.Leave += new System.EventHandler(this.txtLogInterval_Leave);
            // 
            // txtDiagramName
            // 
            resources.ApplyResources(this.txtDiagramName, "txtDiagramName");
            this.ePLoginterval.SetError(this.txtDiagramName, resources.GetString("txtDiagramName.Error"));
            this.ePLoginterval.SetIconAlignment(this.txtDiagramName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtDiagramName.IconAlignment"))));
            this.ePLoginterval.SetIconPadding(this.txtDiagramName, ((int)(resources.GetObject("txtDiagramName.IconPadding"))));
            this.txtDiagramName.Name = "txtDiagramName";
            this.txtDiagramName.Leave += new System.EventHandler(this.txtDiagramName_Leave);
            // 
            // frmDiagram
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtLogInterval);
            this.Controls.Add(this.txtDiagramName);
            this.Controls.Add(this.lblDiagramName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblLogInterval);
            this.Controls.Add(this.btndel);
            this.Controls.Add(this.btnadd);
            this.Controls.Add(this.lBDiagramChannels);
            this.Controls.Add(this.lBAvailChannels);
            this.Name = "frmDiagram";
            ((System.ComponentModel.ISupportInitialize)(this.ePLoginterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lBAvailChannels;
        private System.Windows.Forms.ListBox lBDiagramChannels;
        private System.Windows.Forms.Button btnadd;
        private System.Windows.Forms.Button btndel;
        private System.Windows.Forms.Label lblLogInterval;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Label lblDiagramName;
        private System.Windows.Forms.SaveFileDialog sFDLogfile;
        private System.Windows.Forms.ErrorProvider ePLoginterval;
        private TextBoxRevert txtDiagramName;
        private TextBoxRevert txtLogInterval;
    }
}

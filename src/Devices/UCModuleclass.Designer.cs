namespace AlreTia.Devices
{
    partial class UCModuleclass
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ModuleContainer = new System.Windows.Forms.SplitContainer();
            this.lblSeriennummer = new System.Windows.Forms.Label();
            this.lblModulname = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleContainer)).BeginInit();
            this.ModuleContainer.Panel1.SuspendLayout();
            this.ModuleContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // ModuleContainer
            // 
            this.ModuleContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.ModuleContainer.Location = new System.Drawing.Point(0, 0);
            this.ModuleContainer.MinimumSize = new System.Drawing.Size(150, 40);
            this.ModuleContainer.Name = "ModuleContainer";
            // 
            // ModuleContainer.Panel1
            // 
            this.ModuleContainer.Panel1.Controls.Add(this.lblSeriennummer);
            this.ModuleContainer.Panel1.Controls.Add(this.lblModulname);
            this.ModuleContainer.Panel1MinSize = 70;
            // 
            // ModuleContainer.Panel2
            // 
            this.ModuleContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.ModuleContainer.Panel2.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.ModuleContainer_Panel2_ControlAdded);
            this.ModuleContainer.Panel2MinSize = 70;
            this.ModuleContainer.Size = new System.Drawing.Size(395, 40);
            this.ModuleContainer.SplitterDistance = 100;
            this.ModuleContainer.SplitterWidth = 1;
            this.ModuleContainer.TabIndex = 0;
            // 
            // lblSeriennummer
            // 
            this.lblSeriennummer.AutoSize = true;
            this.lblSeriennummer.Location = new System.Drawing.Point(6, 21);
            this.lblSeriennummer.Name = "lblSeriennummer";
            this.lblSeriennummer.Size = new System.Drawing.Size(38, 13);
            this.lblSeriennummer.TabIndex = 1;
            this.lblSeriennummer.Text = "serial#";
            // 
            // lblModulname
            // 
            this.lblModulname.AutoSize = true;
            this.lblModulname.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModulname.Location = new System.Drawing.Point(3, 2);
            this.lblModulname.Margin = new System.Windows.Forms.Padding(3);
            this.lblModulname.Name = "lblModulname";
            this.lblModulname.Size = new System.Drawing.Size(65, 15);
            this.lblModulname.TabIndex = 0;
            this.lblModulname.Text = "ModulNb";
            // 
            // UCModuleclass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ModuleContainer);
            this.Enabled = false;
            this.MinimumSize = new System.Drawing.Size(0, 40);
            this.Name = "UCModuleclass";
            this.Size = new System.Drawing.Size(395, 40);
            this.ModuleContainer.Panel1.ResumeLayout(false);
            this.ModuleContainer.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleContainer)).EndInit();
            this.ModuleContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer ModuleContainer;
        private System.Windows.Forms.Label lblSeriennummer;
        private System.Windows.Forms.Label lblModulname;
    }
}

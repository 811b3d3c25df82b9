namespace AlreTia.Devices
{
    partial class UCChannelclass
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
            this.lblChannelNb = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.txtSeriesName = new TextBoxRevert();
            this.SuspendLayout();
            // 
            // lblChannelNb
            // 
            this.lblChannelNb.AutoSize = true;
            this.lblChannelNb.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.lblChannelNb.Location = new System.Drawing.Point(103, 3);
            this.lblChannelNb.Name = "lblChannelNb";
            this.lblChannelNb.Size = new System.Drawing.Size(59, 13);
            this.lblChannelNb.TabIndex = 1;
            this.lblChannelNb.Text = "ChannelNb";
            // 
            // lblTemperature
            // 
            this.lblTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.lblTemperature.Location = new System.Drawing.Point(3, 4);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(95, 26);
            this.lblTemperature.TabIndex = 2;
            this.lblTemperature.Text = "999,9°C";
            this.lblTemperature.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtSeriesName
            // 
            this.txtSeriesName.Location = new System.Drawing.Point(100, 18);
            this.txtSeriesName.Name = "txtSeriesName";
            this.txtSeriesName.Size = new System.Drawing.Size(80, 20);
            this.txtSeriesName.TabIndex = 0;

            this.txtSeriesName.Leave += new System.EventHandler(this.ChannelNameChange);
            this.txtSeriesName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSeriesName_KeyUp);

            // 
            // UCChannelclass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            this.Controls.Add(this.lblTemperature);
            this.Controls.Add(this.lblChannelNb);
            this.Controls.Add(this.txtSeriesName);
            this.Name = "UCChannelclass";
            this.Size = new System.Drawing.Size(183, 41);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// The CMS channel.
        /// </summary>
        public System.Windows.Forms.ContextMenu CMSChannel;
        private TextBoxRevert txtSeriesName;
        private System.Windows.Forms.Label lblChannelNb;
        private System.Windows.Forms.Label lblTemperature;
    }
}

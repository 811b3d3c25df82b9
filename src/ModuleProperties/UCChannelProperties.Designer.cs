using zaltaVia;

namespace AlreTia.ModuleProperties
{
    partial class UCChannelProperties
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

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.gBChannel = new System.Windows.Forms.GroupBox();
            this.uc2Analog = new UC2Limits_Double();
            this.btnactivate = new System.Windows.Forms.Button();
            this.uc2Relais = new UC2Limits_Double();
            this.btnSetChanges = new System.Windows.Forms.Button();
            this.uc1TempOffset = new UC1Value_Double();
            this.uc1Averaging = new UC1Value_Double();
            this.uc1CaliNr = new UC1Value_Double();
            this.gBChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gBChannel
            // 
            this.gBChannel.AutoSize = true;
            this.gBChannel.Controls.Add(this.uc2Analog);
            this.gBChannel.Controls.Add(this.btnactivate);
            this.gBChannel.Controls.Add(this.uc2Relais);
            this.gBChannel.Controls.Add(this.btnSetChanges);
            this.gBChannel.Controls.Add(this.uc1TempOffset);
            this.gBChannel.Controls.Add(this.uc1Averaging);
            this.gBChannel.Controls.Add(this.uc1CaliNr);
            this.gBChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gBChannel.Location = new System.Drawing.Point(0, 0);
            this.gBChannel.Name = "gBChannel";
            this.gBChannel.Size = new System.Drawing.Size(526, 90);
            this.gBChannel.TabIndex = 0;
            this.gBChannel.TabStop = false;
            this.gBChannel.Text = "Kanal";
            // 
            // uc2Analog
            // 
            this.uc2Analog.AllowEqual = false;
            this.uc2Analog.AutomaticCorrection = false;
            this.uc2Analog.DecimalPlaces = 0;
            this.uc2Analog.LimitKind = limit_kind.ANALOG;
            this.uc2Analog.Location = new System.Drawing.Point(6, 14);
            this.uc2Analog.Name = "uc2Analog";
            this.uc2Analog.Size = new System.Drawing.Size(385, 21);
            this.uc2Analog.TabIndex = 1;
            this.uc2Analog.LowChanged += new System.EventHandler<System.EventArgs>(this.uc2Analog_Changed);
            this.uc2Analog.HighChanged += new System.EventHandler<System.EventArgs>(this.uc2Analog_Changed);
            this.uc2Analog.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uc2Analog_Read);
            // 
            // btnactivate
            // 
            this.btnactivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnactivate.Location = new System.Drawing.Point(398, 13);
            this.btnactivate.Name = "btnactivate";
            this.btnactivate.Size = new System.Drawing.Size(115, 23);
            this.btnactivate.TabIndex = 7;
            this.btnactivate.Text = "Deaktivieren";
            this.btnactivate.UseVisualStyleBackColor = true;
            this.btnactivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // uc2Relais
            // 
            this.uc2Relais.AllowEqual = false;
            this.uc2Relais.AutomaticCorrection = false;
            this.uc2Relais.DecimalPlaces = 0;
            this.uc2Relais.LimitKind = limit_kind.RELAIS;
            this.uc2Relais.Location = new System.Drawing.Point(6, 36);
            this.uc2Relais.Name = "uc2Relais";
            this.uc2Relais.Size = new System.Drawing.Size(385, 21);
            this.uc2Relais.TabIndex = 2;
            this.uc2Relais.LowChanged += new System.EventHandler<System.EventArgs>(this.uc2Relais_Changed);
            this.uc2Relais.HighChanged += new System.EventHandler<System.EventArgs>(this.uc2Relais_Changed);
            this.uc2Relais.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uc2Relais_Read);
            // 
            // btnSetChanges
            // 
            this.btnSetChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetChanges.Location = new System.Drawing.Point(398, 39);
            this.btnSetChanges.Name = "btnSetChanges";
            this.btnSetChanges.Size = new System.Drawing.Size(115, 23);
            this.btnSetChanges.TabIndex = 6;
            this.btnSetChanges.Text = "Werte übernehmen";
            this.btnSetChanges.UseVisualStyleBackColor = true;
            this.btnSetChanges.Click += new System.EventHandler(this.btnSetChanges_Click);
            // 
            // uc1TempOffset
            // 
            this.uc1TempOffset.DecimalPlaces = 1;
            this.uc1TempOffset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uc1TempOffset.Location = new System.Drawing.Point(7, 65);
            this.uc1TempOffset.Name = "uc1TempOffset";
            this.uc1TempOffset.Size = new System.Drawing.Size(102, 21);
            this.uc1TempOffset.TabIndex = 3;
            this.uc1TempOffset.Unit = "K";
            this.uc1TempOffset.Value = 0D;
            this.uc1TempOffset.Leave += new System.EventHandler(this.uc1TempOffset_Changed);
            this.uc1TempOffset.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uc1TempOffset_Read);
            // 
            // uc1Averaging
            // 
            this.uc1Averaging.DecimalPlaces = 0;
            this.uc1Averaging.Location = new System.Drawing.Point(159, 65);
            this.uc1Averaging.Name = "uc1Averaging";
            this.uc1Averaging.Size = new System.Drawing.Size(86, 21);
            this.uc1Averaging.TabIndex = 4;
            this.uc1Averaging.Unit = "";
            this.uc1Averaging.Value = 4D;
            this.uc1Averaging.Leave += new System.EventHandler(this.uc1Averaging_Changed);
            this.uc1Averaging.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uc1Averaging_Read);
            // 
            // uc1CaliNr
            // 
            this.uc1CaliNr.DecimalPlaces = 0;
            this.uc1CaliNr.Location = new System.Drawing.Point(310, 65);
            this.uc1CaliNr.Name = "uc1CaliNr";
            this.uc1CaliNr.Size = new System.Drawing.Size(86, 21);
            this.uc1CaliNr.TabIndex = 5;
            this.uc1CaliNr.Unit = "";
            this.uc1CaliNr.Value = 0D;
            this.uc1CaliNr.Leave += new System.EventHandler(this.uc1CaliNr_Changed);
            this.uc1CaliNr.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uc1CaliNr_Read);
            // 
            // UCChannelProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gBChannel);
            this.Name = "UCChannelProperties";
            this.Size = new System.Drawing.Size(526, 90);
            this.gBChannel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox gBChannel;
        private UC2Limits_Double uc2Relais;
        private UC2Limits_Double uc2Analog;
        private UC1Value_Double uc1TempOffset;
        private UC1Value_Double uc1Averaging;
        private UC1Value_Double uc1CaliNr;
        private System.Windows.Forms.Button btnSetChanges;
        private System.Windows.Forms.Button btnactivate;
    }
}

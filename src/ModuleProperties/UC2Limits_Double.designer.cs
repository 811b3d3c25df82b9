using System;
using System.Windows.Forms;
using System.Drawing;

namespace AlreTia.ModuleProperties {
    public partial class UC2Limits_Double {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblHighUnit;
        private System.Windows.Forms.Label lblHigh;
        private System.Windows.Forms.Label lblLowUnit;
        private System.Windows.Forms.Label lblLow;
        private System.Windows.Forms.Label lbl;
        private AlreTia.TextBoxRevert txtHigh;
        private AlreTia.TextBoxRevert txtLow;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        public void Dispose() {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblHighUnit = new System.Windows.Forms.Label();
            this.lblHigh = new System.Windows.Forms.Label();
            this.lblLowUnit = new System.Windows.Forms.Label();
            this.lblLow = new System.Windows.Forms.Label();
            this.lbl = new System.Windows.Forms.Label();
            this.txtHigh = new AlreTia.TextBoxRevert();
            this.txtLow = new AlreTia.TextBoxRevert();
            this.SuspendLayout();
            // 
            // lblHighUnit
            // 
            this.lblHighUnit.AutoSize = true;
            this.lblHighUnit.Location = new System.Drawing.Point(357, 3);
            this.lblHighUnit.Name = "lblHighUnit";
            this.lblHighUnit.Size = new System.Drawing.Size(18, 13);
            this.lblHighUnit.TabIndex = 13;
            this.lblHighUnit.Text = "°C";
            this.lblHighUnit.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClicked);
            // 
            // lblHigh
            // 
            this.lblHigh.AutoSize = true;
            this.lblHigh.Location = new System.Drawing.Point(259, 3);
            this.lblHigh.Name = "lblHigh";
            this.lblHigh.Size = new System.Drawing.Size(25, 13);
            this.lblHigh.TabIndex = 12;
            this.lblHigh.Text = "an :";
            this.lblHigh.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClicked);
            // 
            // lblLowUnit
            // 
            this.lblLowUnit.AutoSize = true;
            this.lblLowUnit.Location = new System.Drawing.Point(210, 3);
            this.lblLowUnit.Name = "lblLowUnit";
            this.lblLowUnit.Size = new System.Drawing.Size(18, 13);
            this.lblLowUnit.TabIndex = 11;
            this.lblLowUnit.Text = "°C";
            this.lblLowUnit.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClicked);
            // 
            // lblLow
            // 
            this.lblLow.AutoSize = true;
            this.lblLow.Location = new System.Drawing.Point(108, 3);
            this.lblLow.Name = "lblLow";
            this.lblLow.Size = new System.Drawing.Size(30, 13);
            this.lblLow.TabIndex = 10;
            this.lblLow.Text = "aus :";
            this.lblLow.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClicked);
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(6, 3);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(64, 13);
            this.lbl.TabIndex = 9;
            this.lbl.Text = "Grenzwerte:";
            this.lbl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClicked);
            // 
            // txtHigh
            // 
            this.txtHigh.Location = new System.Drawing.Point(290, 0);
            this.txtHigh.Name = "txtHigh";
            this.txtHigh.Size = new System.Drawing.Size(64, 20);
            this.txtHigh.TabIndex = 8;
            this.txtHigh.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckEnterKey);
            this.txtHigh.Leave += new System.EventHandler(this.txtHigh_Leave);
            // 
            // txtLow
            // 
            this.txtLow.Location = new System.Drawing.Point(144, 0);
            this.txtLow.Name = "txtLow";
            this.txtLow.Size = new System.Drawing.Size(64, 20);
            this.txtLow.TabIndex = 7;
            this.txtLow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckEnterKey);
            this.txtLow.Leave += new System.EventHandler(this.txtLow_Leave);
            // 
            // UC2Limits_Double
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblHighUnit);
            this.Controls.Add(this.lblHigh);
            this.Controls.Add(this.lblLowUnit);
            this.Controls.Add(this.lblLow);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.txtHigh);
            this.Controls.Add(this.txtLow);
            this.Name = "UC2Limits_Double";
            this.Size = new System.Drawing.Size(385, 21);
            this.ContextMenuStripChanged += new System.EventHandler(this.UC2Limits_Double_ContextMenuStripChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

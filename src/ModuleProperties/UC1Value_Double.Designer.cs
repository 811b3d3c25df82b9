using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;

namespace AlreTia.ModuleProperties
{
    public partial class UC1Value_Double
    {
        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Fields for Designer
        private Label lblUnit;
        private Label lbl;
        private TextBoxRevert txt;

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

        #region Vom Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUnit = new System.Windows.Forms.Label();
            this.lbl = new System.Windows.Forms.Label();
            this.txt = new TextBoxRevert();
            this.SuspendLayout();

            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(216, 3);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(14, 13);
            this.lblUnit.TabIndex = 15;
            this.lblUnit.Text = "K";
            this.lblUnit.MouseDoubleClick += new MouseEventHandler(MouseDoubleClicked);
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(12, 3);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(33, 13);
            this.lbl.TabIndex = 13;
            this.lbl.Text = "Wert:";
            this.lbl.MouseDoubleClick += new MouseEventHandler(MouseDoubleClicked);
            // 
            // txt
            // 
            this.txt.Location = new System.Drawing.Point(150, 0);
            this.txt.Name = "txt";
            this.txt.Size = new System.Drawing.Size(40, 20);
            this.txt.TabIndex = 12;
            this.txt.KeyUp += new KeyEventHandler(CheckEnterKey);
            this.txt.Leave += new System.EventHandler(txt_Leave);
            // 
            // UC1Value_Double
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.txt);
            this.Name = "UC1Value_Double";
            this.Size = new System.Drawing.Size(243, 21);
			this.ContextMenuStripChanged += new EventHandler(UC1Value_Double_ContextMenuStripChanged);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(UC1Value_Double_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

        #endregion
    }
}

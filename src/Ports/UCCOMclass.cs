/*
 * Shows one port as a WinForms control: a group box titled with the port name that holds module
 * controls, stacks them vertically and resizes itself to fit them. Modules can be reordered by
 * numeric module address from a context menu item, after which the stack is rebuilt. The port's
 * status lives in a separate strip label, whose text and background color SetStatus changes, with
 * a one-shot timer that later blanks the text. Searching shows or hides a hint label inside the
 * group box.
 */
#region - Usings -

using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlreTia.Devices;
using System.Linq;
using System.Drawing;

#endregion

namespace AlreTia.Ports
{
    public class UCCOMclass : UserControl
    {
        private IContainer components;
        private GroupBox groupBox;
        private Label lblsuche;

        /// <summary>
        /// The 15000 ms here is only a default, because SetStatus sets Interval before each start.
        /// </summary>
        private Timer AutoClearTSLabelCOM = new Timer { Interval = 15000, Enabled = false };

        /// <summary>
        /// The label is created here but never added to a strip by this control, so the host must
        /// place it.
        /// </summary>
        public System.Windows.Forms.ToolStripStatusLabel TSLabelCOM { get; private set; }

        public System.Windows.Forms.Control.ControlCollection BoxControls
        { get { return groupBox.Controls; } }

        private string _portname;
        /// <summary>
        /// InitializeComponent must run first, because it creates the group box that the next lines
        /// rename and retitle.
        /// </summary>
        public UCCOMclass(string Portname)
        {
            InitializeComponent();

            _portname = Portname;
            groupBox.Name = "groupBox" + _portname;
            groupBox.Text = _portname;
            TSLabelCOM = new ToolStripStatusLabel(_portname + ": *") { Name = _portname };

            AutoClearTSLabelCOM.Tick += AutoClearTSLabelCOM_Tick;
        }

        public int EnabledCount
        {
            get
            {
                int c = 0;
                // Each module counts by its own flag, which HideModule, ShowModule and LoadProfile
                // set; Control.Enabled also reads false while a parent or the form is disabled.
                foreach (UCModuleclass w in groupBox.Controls.OfType<UCModuleclass>())
                    if (w.ModuleEnabled) c++;
                return c;
            }
        }

        /// <summary>
        /// Places each visible control whose exact type is UCModuleclass below the previous one,
        /// with no gap, starting at (7,14) to match the group box padding. Subclasses and hidden
        /// modules are skipped. With two 30-pixel modules, tops are 14 and 44 and Height becomes
        /// 76. With none, Height becomes 16.
        /// </summary>
        public void ArrangeModules(object sender, EventArgs e)
        {
            int top = 14, left = 7;
            foreach (Control ctl in BoxControls)
            {
                if (ctl.GetType() == typeof(UCModuleclass) && ctl.Visible)
                {
                    ctl.Left = left;
                    // If a module's right edge passes the width, Width becomes 14 plus that edge.
                    if (ctl.Right > Width) Width = left * 2 + ctl.Right;
                    ctl.Top = top; top = ctl.Bottom;
                }
            }

            Height = top + 2;
        }

        /// <summary>
        /// Sortiert die Module abhängig von der Moduladresse auf und absteigend
        /// </summary>
        public void SortModules(object sender, EventArgs e)
        {
            // Only menu items named sortmodasc or sortmoddesc reorder anything; any other sender
            // returns early with the order unchanged.
            if (sender.GetType() != typeof(System.Windows.Forms.MenuItem)) return;
            IOrderedEnumerable<UCModuleclass> items = null;
            if ((sender as System.Windows.Forms.MenuItem).Name == "sortmodasc")
                items = BoxControls.OfType<UCModuleclass>().OrderBy(ucm => ucm.NumericModuleAddress);
            if ((sender as System.Windows.Forms.MenuItem).Name == "sortmoddesc")
                items = BoxControls.OfType<UCModuleclass>().OrderByDescending(ucm => ucm.NumericModuleAddress);
            if (items == null) return;

            // OrderBy buffers its source when enumeration starts, so removing and re-adding during
            // the loop is allowed. Each re-add moves the module to the end, leaving the collection
            // in sorted order, and equal addresses keep their previous relative order.
            foreach (UCModuleclass ucm in items)
            {
                BoxControls.Remove(ucm);
                BoxControls.Add(ucm);
            }
            ArrangeModules(null, null);
            Invalidate();
        }

        private void AutoClearTSLabelCOM_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once, and the back color stays as it was.
            AutoClearTSLabelCOM.Stop();
            TSLabelCOM.Text = string.Empty;
        }

        /// <summary>
        /// Setzt den Status dieses Ports, welcher in der Statusleiste angezeigt wird und bestimmt die Hintergrundfarbe dieses
        /// Statusfensters
        /// </summary>
        /// <param name="StatusText">Statustext, welcher angezeigt werden soll</param>
        /// <param name="AutoClear">Zeit in ms, bis der Statustext gelöscht wird. Wenn -1, dann wird autoclear nicht genutzt</param>
        public void SetStatus(string StatusText, int AutoClear, StatusType type)
        {
            TSLabelCOM.Text = StatusText;
            // Any other StatusType value leaves the previous color.
            switch (type)
            {
                case StatusType.OK:
                    TSLabelCOM.BackColor = Color.LightGreen;
                    break;

                case StatusType.Init:
                    TSLabelCOM.BackColor = Color.Yellow;
                    break;

                case StatusType.Error:
                    TSLabelCOM.BackColor = Color.LightPink;
                    break;
            }
            // Both 0 and -1 switch off auto-clear and cancel one already pending, so a permanent
            // status is never blanked by an earlier request.
            if (AutoClear > 0)
            {
                AutoClearTSLabelCOM.Interval = AutoClear;
                AutoClearTSLabelCOM.Start();
            }
            if (AutoClear <= 0)
            {
                AutoClearTSLabelCOM.Stop();
            }
        }

        /// <summary>
        /// Statusanzeige
        /// </summary>
        public string Status
        {
            get { return TSLabelCOM.Text; }
            // Unlike SetStatus, this setter touches neither color nor timer, so a pending
            // auto-clear still blanks the new text.
            set { TSLabelCOM.Text = value; }
        }

        /// <summary>
        /// Zeigt den Hinweis für die Suche an
        /// </summary>
        public bool Searching
        {
            get { return lblsuche.Visible; }
            set { lblsuche.Visible = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox = new GroupBox();
            lblsuche = new Label();
            groupBox.SuspendLayout();
            SuspendLayout();

            groupBox.AutoSize = true;
            groupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            groupBox.Controls.Add(lblsuche);
            groupBox.Dock = DockStyle.Fill;
            groupBox.Location = new Point(0, 0);
            groupBox.Name = "groupBox";
            groupBox.Padding = new Padding(7, 14, 7, 7);
            groupBox.Size = new Size(443, 59);
            groupBox.TabIndex = 0;
            groupBox.TabStop = false;
            groupBox.Text = "_PORT";

            lblsuche.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblsuche.ForeColor = SystemColors.InactiveCaptionText;
            lblsuche.Location = new Point(104, 14);
            lblsuche.Name = "lblsuche";
            lblsuche.Size = new Size(329, 25);
            lblsuche.TabIndex = 0;
            lblsuche.Text = "Suche...";

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(groupBox);
            Name = "UCCOMclass";
            Size = new Size(443, 59);
            groupBox.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Hintergrundfarben für die vorhandenen Statuscontrols
        /// </summary>
        public enum StatusType { OK, Init, Error }
    }
}

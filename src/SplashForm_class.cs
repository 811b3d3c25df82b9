using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AlreTia
{
    /// <summary>
    /// Startbildschirm mit dem Programmnamen; läuft in einem eigenen Thread, solange MainFrm die
    /// Ports durchsucht, und wird von Program.splashScreenClose geschlossen.
    /// </summary>
    public class SplashForm_class : Form
    {
        /// <summary>
        /// Unter Mono verdirbt eine Schrift, die ein zweiter Thread zuerst benutzt: der
        /// Startbildschirm wartet (höchstens 3 s) auf das Hauptfenster. Als Feldinitialisierer läuft
        /// das vor dem Konstruktor von Form, der schon die Standardschrift misst.
        /// </summary>
        private readonly bool mainFormShown = WaitForMainForm();

        private static bool WaitForMainForm()
        {
            for (int i = 0; i < 60; i++)
            {
                if (Application.OpenForms["MainFrm"] != null) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        public SplashForm_class()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            Size = new Size(300, 100);
            Controls.Add(new Label
            {
                Text = Application.ProductName + "\r\n\r\nSuche nach Modulen...",
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle
            });
        }

        /// <summary>
        /// Endet die Suche, bevor es den Startbildschirm gibt (etwa ganz ohne seriellen Port), ging
        /// Program.splashScreenClose ins Leere; das Hauptmenü ist dann schon wieder frei, und der
        /// Startbildschirm schließt sich selbst.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Form main = Application.OpenForms["MainFrm"];
            if (main != null && main.MainMenuStrip.Enabled)
                BeginInvoke(new Action(() => Program.splashScreenClose(this, e)));
        }
    }
}

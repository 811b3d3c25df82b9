using System.Drawing;
using System.Windows.Forms;

namespace AlreTia
{
    /// <summary>
    /// Startbildschirm mit dem Programmnamen; läuft in einem eigenen Thread, solange MainFrm die
    /// Ports durchsucht, und wird von Program.splashScreenClose geschlossen.
    /// </summary>
    public class SplashForm_class : Form
    {
        public SplashForm_class()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            Size = new Size(360, 140);
            Controls.Add(new Label
            {
                Text = Application.ProductName + "\r\n\r\nSuche nach Modulen...",
                Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle
            });
        }
    }
}

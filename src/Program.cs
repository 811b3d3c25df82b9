using System;
using System.Threading;
using System.Windows.Forms;

namespace AlreTia
{
    internal static class Program
    {
        public static SplashForm_class splashForm;

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The splash form runs its own message loop on a separate STA thread so it stays
            // responsive while the main form is being constructed.
            var backgroundTask = new System.Threading.Thread(delegate()
            {
                splashForm = new SplashForm_class();
                Application.Run(splashForm);
            });
            backgroundTask.SetApartmentState(ApartmentState.STA);
            // A splash that is still open never keeps the program alive.
            backgroundTask.IsBackground = true;
            backgroundTask.Start();
            MainFrm mainForm = new MainFrm();
            Application.Run(mainForm);
        }

        /// <summary>
        /// Shaped as an event handler so it can be attached to an event; repeated calls return
        /// early once the splash is gone. A splash without its window yet closes itself when it is
        /// shown (SplashForm_class.OnShown).
        /// </summary>
        public static void splashScreenClose(object sender, EventArgs e)
        {
            if (splashForm == null || !splashForm.IsHandleCreated) return;
            // Close must run on the thread that owns the splash form, hence Invoke instead of a
            // direct call.
            splashForm.Invoke(new Action(splashForm.Close));
            splashForm.Dispose();
            splashForm = null;
        }
    }
}

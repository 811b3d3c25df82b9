using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Drawing.Drawing2D;
using AlreTia.Devices;

namespace AlreTia
{
    /// <summary>
    /// Textbox that come back to the saved name, if clicked in, than pressed ESC
    /// </summary>
    public class TextBoxRevert : TextBox
    {
        private string _oldname;

        /// <summary>
        /// Starts event for saving name on entering
        /// </summary>
        public TextBoxRevert()
        {
            // The text is saved each time the box gets focus, so Revert restores the value from
            // the last time it was entered.
            this.Enter += new EventHandler(SaveText);
        }

        /// <summary>
        /// Leaving
        /// </summary>
        /// <param name="e"></param>
        public void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// Save text at the moment of entering
        /// </summary>
        /// <param name="sender">nothing</param>
        /// <param name="e">nothing</param>
        public void SaveText(object sender, EventArgs e)
        {
            _oldname = this.Text;
        }
        
        /// <summary>
        /// Revert to old name
        /// </summary>
        public void Revert()
        {
            // Before the box has first been entered, _oldname is null.
            this.Text = _oldname;
        }

        /// <summary>
        /// the last saved name
        /// </summary>
        public string OldName { get { return _oldname; } }
    }


    /// <summary>
    /// Progressbar wich can change colour
    /// </summary>
    public static class ModifyProgressBarColor  // Nutzungsbeispiel: progressBarCurrent.SetState(2);
    {
        /// <summary>
        /// Progressbar wich can change colour, part 1
        /// </summary>
        /// <param name="hWnd">Handle</param>
        /// <param name="Msg">Messages</param>
        /// <param name="w">parameter</param>
        /// <param name="l">parameter 2</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr w, IntPtr l);

        /// <summary>
        /// Progressbar wich can change colour, part 2
        /// </summary>
        /// <param name="pBar">Progressbar to set colour</param>
        /// <param name="state">colour to set: 1: normal (green), 2: error (red), 3: paused (yellow), 4: indeterminate (marquee)</param>
        public static void SetState(this ProgressBar pBar, int state)
        {
            // Sends the message to the control's native handle, so reading Handle creates the
            // window if it doesn't exist yet.
            SendMessage(pBar.Handle, 1040, (IntPtr)state, IntPtr.Zero);
        }
    }

    /// <summary>
    /// own Progressbar
    /// </summary>
    public class ColoredProgressBar : ProgressBar
    {
        /// <summary>
        /// Initalize ColouredProgressBar
        /// </summary>
        public ColoredProgressBar()
        {
            // UserPaint hands all drawing to the OnPaint below, which also makes the designer's
            // ForeColor visible.
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Make BG invisible
        /// </summary>
        /// <param name="pevent">some paintevents</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // None... Helps control the flicker.
        }

        /// <summary>
        /// Draw the Progressbar
        /// </summary>
        /// <param name="e">PaintEvents</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            const int inset = 2; // A single inset value to control teh sizing of the inner rect.

            // Drawing into an off-screen bitmap first and copying it in one step avoids flicker.
            using (Image offscreenImage = new Bitmap(this.Width, this.Height))
            {
                using (Graphics offscreen = Graphics.FromImage(offscreenImage))
                {
                    Rectangle rect = new Rectangle(0, 0, Width, Height);

                    if (ProgressBarRenderer.IsSupported)
                        ProgressBarRenderer.DrawHorizontalBar(offscreen, rect);

                    rect.Inflate(new Size(-inset, -inset)); // Deflate inner rect.
                    // Fill width is the fraction of the way from Minimum to Maximum. Example:
                    // inner width 256, Min 1, Max 11, Value 6 gives 256 * 5/10 = 128 px.
                    rect.Width = (int)(rect.Width * (((double)Value - Minimum) / ((double)Maximum - Minimum)));
                    // Gradient brushes need a non-zero rectangle, so at least 1 px is drawn.
                    if (rect.Width == 0) rect.Width = 1; // Can't draw rec with width of 0.

                    // The gradient runs vertically from BackColor to ForeColor; the state methods
                    // change ForeColor to show running or paused.
                    LinearGradientBrush brush = new LinearGradientBrush(rect, this.BackColor, this.ForeColor, LinearGradientMode.Vertical);
                    offscreen.FillRectangle(brush, inset, inset, rect.Width, rect.Height);
                    brush.Dispose();

                    e.Graphics.DrawImage(offscreenImage, 0, 0);
                    offscreenImage.Dispose();
                }
            }
        }
    }
}

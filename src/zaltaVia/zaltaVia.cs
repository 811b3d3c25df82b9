/*
 * Small helpers: a Max and Min pair, text measuring without a control, and text-to-time
 * normalisers for TextBoxRevert boxes. The time helpers accept only that exact type. On success
 * they may rewrite the box text to a standard form; on failure they call Revert and return false.
 * Elapsed input may be plain seconds, colon-separated h:m:s, or a day count before a period, and
 * hours above 23 are carried into days. Date input is only checked, never rewritten.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Drawing;
using AlreTia;

#region Helpers
namespace zaltaVia
{
    #region Maximum & Minimumclass
    /// <summary>
    /// Holds two values; it does not check that Min is at most Max.
    /// </summary>
    public class maxmin_class<T>
    {
        public T Max { get; set; }
        public T Min { get; set; }
        public maxmin_class(T maximum, T minimum)
        {
            Max = maximum;
            Min = minimum;
        }
    }
    #endregion

    #region Graphics Helper
    public static class GraphicsHelper
    {
        public static SizeF MeasureString(string s, Font font)
        {
            SizeF result;
            // GDI+ measuring through a throwaway 1x1 bitmap needs no window. The bitmap and
            // Graphics are disposed before the size is returned.
            using (var image = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    result = g.MeasureString(s, font);
                }
            }
            return result;
        }
    }
    #endregion

    #region Time Helper
    public static class TextToTime_class
    {
        public static bool txtTimeValue_Correction(object sender, bool elapsed)
        {
            if (elapsed)
                return txtTimeElapsed_Correction(sender);
            else
                return txtTimeDate_Correction(sender);
        }

        public static bool txtTimeElapsed_Correction(object sender)
        {
            // An exact type match, so subclasses of TextBoxRevert are refused too.
            if (sender.GetType() != typeof(TextBoxRevert))
                return false;
            TextBoxRevert tb = sender as TextBoxRevert;
            string buffer = tb.Text;
            TimeSpan ts;
            // period marks the day separator, dotpoint the first colon, and ddcount the number of
            // colons.
            int period = buffer.IndexOf('.');
            int dotpoint = buffer.IndexOf(':');
            int ddcount = buffer.Count(x => x.Equals(':'));
            if (period > -1)
            {
                if (ddcount < 2)
                {   //make valid Timestring
                    // Text with one colon gets the missing one; text without any is done below.
                    if (ddcount == 1 && buffer.Length > period + 3)
                    {
                        if (buffer[period + 3] != ':')
                            buffer = buffer.Insert(period + 3, ":");
                        else if (buffer.Length > period + 6)
                        {
                            if (buffer[period + 6] != ':')
                                buffer = buffer.Insert(period + 6, ":");
                        }
                    }
                    if (ddcount < 1)
                    {
                        // Example: "1.5" is padded to "1.500000", then colons go in at 6 and 4,
                        // giving "1.50:00:00".
                        if (buffer.Length < period + 6)
                        {
                            for (int i = buffer.Length - period - 1; i < 6; i++)
                                buffer += "0";
                        }
                        else
                            buffer = buffer.Substring(0, period + 6);
                        buffer = buffer.Insert(period + 5, ":");
                        buffer = buffer.Insert(period + 3, ":"); //final insert to make 00:00:00 basevalue
                    }
                }
                int hour = 0;
                double Day = 0;
                dotpoint = buffer.IndexOf(':');
                try
                {
                    //******* move over 24 hours to days
                    if (period < dotpoint)
                        Day = System.Convert.ToDouble(buffer.Substring(0, period));

                    // Continuing the example, Day = 1 and the hour field is 50, so Day becomes 3,
                    // hour becomes 2, and the text ends as "3.02:00:00".
                    if ((hour = System.Convert.ToInt32(buffer.Substring(period + 1, 2))) > 23)
                    {
                        Day += Math.Floor(System.Convert.ToDouble(hour / 24));
                        hour %= 24;
                        buffer = Day.ToString("0") + "." + hour.ToString("D2") + buffer.Substring(dotpoint);
                    }
                }
                catch (FormatException)
                { tb.Revert(); return false; }
                if (!TimeSpan.TryParse(buffer, out ts))
                { tb.Revert(); return false; }
                tb.Text = ts.ToString(@"d\.hh\:mm\:ss");
            }
            else if (ddcount == 0)
            {
                int secs;
                // Plain seconds. Example: "90" becomes "00:01:30" and "100000" becomes
                // "1.03:46:40". Non-numbers and values outside int range revert.
                try { secs = System.Convert.ToInt32(buffer); }
                catch (FormatException)
                { tb.Revert(); return false; }
                catch (OverflowException)
                { tb.Revert(); return false; }
                ts = new TimeSpan(0, 0, secs);
                tb.Text = ts.ToString();
            }
            else
            {
                for (int i = ddcount; i < 2; i++)
                    tb.Text = "00:" + tb.Text;

                //******* move over 24 hours to days
                int hour = 0;
                double Day = 0;

                try
                {
                    // Hours come from the text before the first colon. Example: "30:15:00" gives
                    // Day 1 and hour 6, shown as "1.06:15:00".
                    if ((hour = System.Convert.ToInt32(buffer.Substring(0, dotpoint))) > 23)
                    {
                        Day += Math.Floor(System.Convert.ToDouble(hour / 24));
                        hour %= 24;
                        buffer = Day.ToString("0") + "." + hour.ToString("D2") + buffer.Substring(dotpoint);
                    }
                }
                catch (FormatException)
                { tb.Revert(); return false; }

                if (!TimeSpan.TryParse(buffer, out ts))
                { tb.Revert(); return false; }
                tb.Text = ts.ToString(@"d\.hh\:mm\:ss");
            }

            return true;
        }

        public static bool txtTimeDate_Correction(object sender)
        {
            if (sender.GetType() != typeof(TextBoxRevert))
                return false;
            TextBoxRevert tb = sender as TextBoxRevert;
            DateTime dt;

            // Parses with the current culture; on success the text is left as typed.
            if (!DateTime.TryParse(tb.Text, out dt))
            { tb.Revert(); return false; }
            return true;
        }
    }
    #endregion


}
#endregion

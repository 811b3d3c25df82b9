/*
 * Writes channel settings through the module properties dialog and checks what the module reports
 * back. Panel opens the dialog for the first four-channel module and waits until the chosen
 * channel's panel has read the module. Type enters a value in a box and then leaves the control,
 * and Write presses the write button. Each test puts its values back in finally, because the
 * module is shared by every test in the collection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AlreTia.Devices;
using AlreTia.ModuleProperties;
using Xunit;

namespace AlreTia.Tests
{
    [Collection("program")]
    public class ModuleSettingsTests
    {
        private readonly ProgramFixture app;
        public ModuleSettingsTests(ProgramFixture fixture) { app = fixture; }

        internal UCChannelProperties Panel(int chnr)
        {
            var panel = app.OnUi(() =>
            {
                var module = app.Com.Modules.First(m => m.ChannelCount == 4);
                MenuItem item = module.visuals.CMSModule.MenuItems.Find("Moduleproperties", true)[0];
                item.PerformClick();
                var form = (FModuleProperties)Application.OpenForms["ModulePropertiesForm"];
                return form.Controls.OfType<UCChannelProperties>().First(p => p.Channel.ChNr == chnr);
            });
            // The panel counts as ready when the write button is enabled and both the job queue
            // and Updated are empty, polled for up to 10 s.
            Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => panel.Controls.Find("btnSetChanges", true)[0].Enabled
                && app.Com.JobQueue.IsEmpty && syteNix.COMclass.Updated.IsEmpty), 10000), "panel did not read the module");
            System.Threading.Thread.Sleep(500);
            return panel;
        }

        /// <summary>Types into a box of a value control and leaves the box and the control, as focus does.</summary>
        internal void Type(Control value, string box, string text) => app.OnUi(() =>
        {
            ProgramFixture.Type(ProgramFixture.Find<TextBoxRevert>(value, box), text);
            // OnLeave is protected on Control, so it is reached through reflection and raised on
            // the value control itself, not on the box.
            typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(value, new object[] { EventArgs.Empty });
        });

        private void Write(UCChannelProperties panel) =>
            app.OnUi(() => ((Button)panel.Controls.Find("btnSetChanges", true)[0]).PerformClick());

        [Fact]
        public void ChangedOffsetAndAnalogRangeAreWrittenAndReadBack()
        {
            var panel = Panel(2);
            Channelclass ch = panel.Channel;
            Assert.Equal(4, app.OnUi(() => ch.Module.ChannelCount));
            try
            {
                Type(panel.Controls.Find("uc1TempOffset", true)[0], "txt", "1.5");
                Type(panel.Controls.Find("uc2Analog", true)[0], "txtHigh", "50");
                Write(panel);
                // 1.5 is exactly representable as a float, so comparing ReadedTempOffset with ==
                // can succeed. On failure, the message shows the values read back.
                Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => ch.ReadedTempOffset == 1.5f && ch.ReadedAnalog.Max == 50), 10000), "values not read back: " + app.OnUi(() => ch.ReadedTempOffset + " " + ch.ReadedAnalog.Min + ".." + ch.ReadedAnalog.Max));
            }
            finally
            {
                Type(panel.Controls.Find("uc1TempOffset", true)[0], "txt", "0");
                Type(panel.Controls.Find("uc2Analog", true)[0], "txtHigh", "100");
                Write(panel);
                // The result is not asserted, so a slow restore cannot replace the test's own
                // failure.
                ProgramFixture.WaitFor(() => app.OnUi(() => ch.ReadedTempOffset == 0f && ch.ReadedAnalog.Max == 100), 10000);
            }
        }

        [Fact]
        public void AnalogRangeWhoseUpperValueIsNotAboveTheLowerIsMarkedAndNotWritten()
        {
            var panel = Panel(3);
            Channelclass ch = panel.Channel;
            var analog = app.OnUi(() => (UC2Limits_Double)panel.Controls.Find("uc2Analog", true)[0]);
            Type(analog, "txtLow", "60");
            Type(analog, "txtHigh", "50");
            // A low of 60 above a high of 50 marks the range as not OK.
            Assert.False(app.OnUi(() => analog.LimitOK));
            Write(panel);

            // Reads the analog range straight from the module. A job with ReadAnalogOutputRange as
            // its handler is queued and the queue is pulsed, and With attaches the handler within
            // the expression.
            app.OnUi(() => { ch.Module.COM.JobQueue.Enqueue(new syteNix.Jobclass(ch, new syteNix.JobEventArgs(false)).With(j => j.Job += ch.ReadAnalogOutputRange)); ch.Module.COM.JobPulse(); });
            System.Threading.Thread.Sleep(2000);
            // The module still reports 0 to 100, so the inverted range was not written.
            Assert.Equal(0, app.OnUi(() => ch.ReadedAnalog.Min));
            Assert.Equal(100, app.OnUi(() => ch.ReadedAnalog.Max));
        }
    }

    [Collection("program")]
    public class ModuleSettingsCopyTests
    {
        private readonly ProgramFixture app;
        public ModuleSettingsCopyTests(ProgramFixture fixture) { app = fixture; }

        [Fact]
        public void RelayRangeTakenForTheModuleReachesEveryChannel()
        {
            // A ModuleSettingsTests built on the same fixture supplies its Panel and Type helpers.
            var settings = new ModuleSettingsTests(app);
            var panel = settings.Panel(1);
            var module = panel.Channel.Module;
            var relais = app.OnUi(() => (UC2Limits_Double)panel.Controls.Find("uc2Relais", true)[0]);
            void CopyToModule(string low, string high)
            {
                settings.Type(relais, "txtLow", low);
                settings.Type(relais, "txtHigh", high);
                // The relay control's second context-menu item takes the range for the whole
                // module.
                app.OnUi(() => relais.ContextMenu.MenuItems[1].PerformClick());
            }
            bool AllAre(double low, double high) => app.OnUi(() => module.Channels.All(c => c.ReadedRelais.Min == low && c.ReadedRelais.Max == high));
            // Records the activity log's length before the test, so only text written after this
            // point is checked.
            long logged = new System.IO.FileInfo(MainFrm.ActivityLogFileName).Length;
            try
            {
                CopyToModule("22", "33");
                Assert.True(ProgramFixture.WaitFor(() => AllAre(22, 33), 10000), "relay range not on every channel");
                // The module's acknowledgements of the writes are no error in the activity log.
                System.Threading.Thread.Sleep(1500);
                // FileShare.ReadWrite lets the log be opened even while another handle has it open
                // for writing.
                using (var log = new System.IO.StreamReader(new System.IO.FileStream(MainFrm.ActivityLogFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
                {
                    log.BaseStream.Seek(logged, System.IO.SeekOrigin.Begin);
                    Assert.DoesNotContain("WriteRelaisOutputRange(): Fehler", log.ReadToEnd());
                }
            }
            finally
            {
                // Puts the relay range back to 20 to 30 on every channel.
                CopyToModule("20", "30");
                ProgramFixture.WaitFor(() => AllAre(20, 30), 10000);
            }
        }
    }

    internal static class JobExtensions
    {
        /// <summary>
        /// Runs set on the job and returns the same job, so a job can be set up inside a single
        /// expression.
        /// </summary>
        public static syteNix.Jobclass With(this syteNix.Jobclass job, Action<syteNix.Jobclass> set) { set(job); return job; }
    }
}

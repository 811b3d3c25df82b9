/*
 * Clicks a module's menu items and a channel's menu items in the running program, then checks the
 * effect on the module's state and its serial traffic. Module picks a module by its channel count.
 * Traffic empties the COMRead queue, waits and returns what arrived in the meantime, so a test
 * sees only lines logged after its click. The tests switch DEBUG off again, restart automatic
 * updating, and rename and switch the channel back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlreTia.Devices;
using Xunit;

namespace AlreTia.Tests
{
    [Collection("program")]
    public class ModuleMenuTests
    {
        private readonly ProgramFixture app;
        public ModuleMenuTests(ProgramFixture fixture) { app = fixture; }

        /// <summary>
        /// First throws when no module has that many channels.
        /// </summary>
        private Moduleclass Module(byte channels) => app.OnUi(() => app.Com.Modules.First(m => m.ChannelCount == channels));

        private List<string> Traffic(int ms)
        {
            app.OnUi(() => { string s; while (app.Com.COMRead.TryDequeue(out s)) { } });
            System.Threading.Thread.Sleep(ms);
            return app.OnUi(() => app.Com.COMRead.ToList());
        }

        [Fact]
        public void LiveAndAveragedDisplayEachPollWithTheirOwnCommandAndOnlyOneRuns()
        {
            var module = Module(4);
            string address = module.Address.Trim();
            app.OnUi(() => app.Com.DEBUG = true);
            try
            {
                app.OnUi(() => module.visuals.CMSModule.MenuItems.Find("liveTemp", true)[0].PerformClick());
                // Keeps only the lines that hold " W " followed by this module's trimmed address.
                var live = Traffic(6000).Where(l => l.Contains(" W " + address + " ")).ToList();
                Assert.Contains(live, l => l.EndsWith("?04"));
                // Live display polls end in "?04" only. After the averaged item is clicked, the
                // same lines end in "?02" only, so one poll replaces the other.
                Assert.DoesNotContain(live, l => l.EndsWith("?02"));

                app.OnUi(() => module.visuals.CMSModule.MenuItems.Find("averagedTemp", true)[0].PerformClick());
                var averaged = Traffic(6000).Where(l => l.Contains(" W " + address + " ")).ToList();
                Assert.Contains(averaged, l => l.EndsWith("?02"));
                Assert.DoesNotContain(averaged, l => l.EndsWith("?04"));
            }
            finally { app.OnUi(() => app.Com.DEBUG = false); }
        }

        [Fact]
        public void AutomaticUpdateStopsAndStartsOncePerClick()
        {
            var module = Module(8);
            int stopped = 0, started = 0;
            EventHandler onStop = (s, e) => stopped++, onStart = (s, e) => started++;
            MenuItem item = app.OnUi(() => module.visuals.CMSModule.MenuItems.Find("tempupdate", true)[0]);
            app.OnUi(() => { module.Stopped += onStop; module.Started += onStart; });
            try
            {
                app.OnUi(() => item.PerformClick());
                // The first click stops updating once and unchecks the item. The second click
                // starts updating once and checks the item again.
                Assert.Equal((1, 0, false), app.OnUi(() => (stopped, started, item.Checked)));
                app.OnUi(() => item.PerformClick());
                Assert.Equal((1, 1, true), app.OnUi(() => (stopped, started, item.Checked)));
            }
            finally
            {
                // Removes the handlers and restarts updating if the item was left unchecked, so
                // the module keeps polling for later tests.
                app.OnUi(() => { module.Stopped -= onStop; module.Started -= onStart; if (!item.Checked) module.Start(null, null); });
            }
        }

        [Fact]
        public void ChannelNameTakesANewNameAndRevertsAUsedOrEmptyOne()
        {
            var module = Module(8);
            Channelclass ch = module.Channels[2], other = module.Channels[3];
            string otherName = app.OnUi(() => other.Name);
            string newName = "Rücklauf " + Guid.NewGuid().ToString("N").Substring(0, 4);
            TextBoxRevert box = app.OnUi(() => (TextBoxRevert)ch.visuals.Controls.Find("txtSeriesName", true)[0]);
            // Types into the channel's name box and returns the channel's name once the box has
            // taken the text.
            string Rename(string text) => app.OnUi(() => { ProgramFixture.Type(box, text); return ch.Name; });

            string oldName = app.OnUi(() => ch.Name);
            Assert.Equal(newName, Rename(newName));
            // The other channel's name is refused, so the channel keeps the new name and the box
            // shows it again.
            Assert.Equal(newName, Rename(otherName));
            Assert.Equal(newName, app.OnUi(() => box.Text));
            Assert.Equal(newName, Rename(""));
            Assert.Equal(newName, app.OnUi(() => box.Text));
            Assert.Equal(oldName, Rename(oldName));
        }

        [Fact]
        public void SwitchingAChannelOffAndOnGoesToTheModule()
        {
            var module = Module(4);
            Channelclass ch = module.Channels[1];
            MenuItem Switch() => app.OnUi(() => ch.visuals.ContextMenu.MenuItems.Find("switchonoff", true)[0]);

            app.OnUi(() => Switch().PerformClick());
            // Channel index 1 is bit 1 of Active, with value 2. Switching off clears that bit (an
            // Active of 15 would become 13) and disables the channel's control.
            Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => (module.Active & 2) == 0 && !ch.visuals.Enabled), 10000), "not switched off");
            Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => ch.Temperature.YValues[0]) > 999, 10000), "module still reports the channel");
            // While the channel is off, the item's text reads "einschalten".
            Assert.Equal("einschalten", app.OnUi(() => Switch().Text));

            app.OnUi(() => Switch().PerformClick());
            Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => (module.Active & 2) == 2 && ch.visuals.Enabled), 10000), "not switched on");
            // Switching on sets the bit again, and a reading below 100 returns.
            Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => ch.Temperature.YValues[0]) < 100, 10000), "no temperature after switching on");
        }
    }
}

/*
 * Checks the state right after start-up, shared through the program fixture. Two modules with 4
 * and 8 channels are found, each with a serial starting with "SIM". The Com visuals are among the
 * main form's controls, and a channel's readings keep advancing.
 */
using System.Linq;
using AlreTia.Devices;
using Xunit;

namespace AlreTia.Tests
{
    [Collection("program")]
    public class StartTests
    {
        private readonly ProgramFixture app;
        public StartTests(ProgramFixture fixture) { app = fixture; }

        [Fact]
        public void StartFindsBothModulesOnTheBusAndShowsTheirReadings()
        {
            var modules = app.OnUi(() => app.Com.Modules.ToList());
            Assert.Equal(new[] { "TM-4", "TM-8" }, modules.Select(m => m.Name).OrderBy(n => n));
            Assert.Equal(new byte[] { 4, 8 }, modules.Select(m => m.ChannelCount).OrderBy(c => c));
            Assert.All(modules, m => Assert.StartsWith("SIM", m.Serial));
            Assert.Contains(app.Com.visuals, app.OnUi(() => app.Main.Controls.Cast<object>().ToList()));

            Channelclass ch = modules.First().Channels[1];
            double first = app.OnUi(() => ch.Temperature.XValue);
            // A larger X value within 10 seconds shows that polling runs. The Y value must then
            // lie between 10 and 40.
            Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => ch.Temperature.XValue) > first, 10000), "no new reading");
            Assert.InRange(app.OnUi(() => ch.Temperature.YValues[0]), 10, 40);
        }
    }
}

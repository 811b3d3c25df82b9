/*
 * Checks how the program reacts to a request to close its main window. One class uses the shared
 * "program" fixture. It starts a log job on the first channel of the first module, asks the main
 * form to close and expects the form to stay open and visible while the job runs. The other class
 * builds its own fixture and closes it for good. It then expects the port worker thread to have
 * ended and the job flag to be cleared. The serial port must open again, and the activity log must
 * end with the expected closing line.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlreTia.Tests
{
    [Collection("program")]
    public class ClosingRefusedTests
    {
        private readonly ProgramFixture app;
        public ClosingRefusedTests(ProgramFixture fixture) { app = fixture; }

        [Fact]
        public void ClosingIsRefusedWhileALogJobRuns()
        {
            string file = Path.Combine(Path.GetTempPath(), "schliessen_" + Guid.NewGuid().ToString("N") + ".csv");
            var job = app.OnUi(() =>
            {
                var j = new LogJobclass();
                j.AddChannel(app.Com.Modules[0].Channels[0]);
                Assert.True(j.SetLogFile(file) && j.CreateLogFile());
                // The job goes into MainFrm's static Elements dictionary, the same one the harness
                // reads by reflection, so the form can find it when the close is requested.
                ProgramFixture.Elements.Add(j.Name, j);
                j.Start();
                return j;
            });
            try
            {
                app.OnUi(() => app.Main.Close());
                Assert.False(app.OnUi(() => app.Main.IsDisposed));
                Assert.True(app.OnUi(() => app.Main.Visible));
            }
            finally
            {
                // Stops, unregisters and disposes the job on the UI thread, so the shared fixture
                // is left without a running job for the tests that follow.
                app.OnUi(() => { job.Stop(); ProgramFixture.Elements.Remove(job.Name); job.Dispose(); });
                File.Delete(file);
            }
        }
    }

    [Collection("closing")]
    public class ClosingTests
    {
        [Fact]
        public void ClosingEndsEveryPortsJobThreadAndReleasesThePort()
        {
            // A fixture of its own on a separate port, because closing ends its UI thread for good
            // and the shared "program" fixture would be unusable afterwards.
            var app = new ProgramFixture("/dev/ttyUSB8");
            try
            {
                var com = app.Com;
                Assert.True(com.Worker.IsAlive);
                Assert.True(app.Close(), "the program did not end");
                Assert.False(com.Worker.IsAlive);
                Assert.False(com.JobRunning);
                // SerialPort.Open throws if the port cannot be opened, so reaching the next line
                // shows the program released it.
                using (var port = new SerialPort(app.Bus.Port)) port.Open();
                Assert.EndsWith("Anwendung normal beendet.", File.ReadLines(MainFrm.ActivityLogFileName).Last());
            }
            finally { app.Dispose(); }
        }
    }
}

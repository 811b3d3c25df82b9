/*
 * Drives the log job dialog and LogJobclass through the running program held by ProgramFixture.
 * Every control access goes through app.OnUi, which runs the call on the UI thread and hands back
 * its result. Long waits poll with ProgramFixture.WaitFor. StartJob fills the dialog and starts
 * the job, and the tests then check what the job writes to a temporary .csv or .xlsx file. The job
 * and the file are removed in finally, so later tests in the shared program start clean.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace AlreTia.Tests
{
    /// <summary>
    /// Tests in the "program" collection share one ProgramFixture, and xUnit runs them one after
    /// another, so they never touch the program at the same time.
    /// </summary>
    [Collection("program")]
    public class LogJobTests
    {
        private readonly ProgramFixture app;
        public LogJobTests(ProgramFixture fixture) { app = fixture; }

        /// <summary>
        /// Calls the main form's new-log-job click handler directly, with null sender and args, and
        /// then fetches the dialog it opened by its form name.
        /// </summary>
        private frmLogJob OpenForm() =>
            app.OnUi(() => { app.Main.newLogJob_Click(null, null); return (frmLogJob)Application.OpenForms["newLogJobForm"]; });

        private void Enter(frmLogJob form, string box, string text) => app.OnUi(() => ProgramFixture.Type(ProgramFixture.Find<TextBoxRevert>(form, box), text));

        /// <summary>Logjobs → Neu erstellen with an interval of 1 s into a .csv file, then "OK und Starten".</summary>
        private LogJobclass StartJob(string file, string writeInterval, string duration, bool elapsed)
        {
            var form = OpenForm();
            Enter(form, "txtLogInterval", "00:00:01");
            Enter(form, "txtWriteInterval", writeInterval);
            Enter(form, "txtDuration", duration);
            Enter(form, "txtLogFile", file);
            app.OnUi(() => ProgramFixture.Find<CheckBox>(form, "cBLogelapsed").Checked = elapsed);
            app.OnUi(() => ProgramFixture.PickChannelsAndPress(form, "btnOk_Run"));
            return form.NewLogJob;
        }

        [Fact]
        public void LogJobWritesItsFileAndEndsAfterItsDuration()
        {
            // A GUID in the file name keeps separate runs from reading or deleting each other's
            // files.
            string file = Path.Combine(Path.GetTempPath(), "logjobtest_" + Guid.NewGuid().ToString("N") + ".csv");
            LogJobclass job = StartJob(file, "00:00:02", "00:00:05", false);
            try
            {
                Assert.Same(job, ProgramFixture.Elements[job.Name]);
                Assert.True(app.OnUi(() => job.IsRunning));
                Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => job.HasEnded), 20000), "job did not end");
                Assert.False(app.OnUi(() => job.IsRunning));
                Assert.True(app.OnUi(() => job.AllDataSaved));

                // The log is read as UTF-16 (Encoding.Unicode), the encoding the test expects the
                // job to write.
                string[] lines = File.ReadAllLines(file, Encoding.Unicode);
                // Splitting on "time" gives one part more than the number of occurrences. For
                // example, "time;a;time;b" splits into three parts, so the header must hold
                // exactly two time columns.
                Assert.Equal(2, lines[0].Split(new[] { "time" }, StringSplitOptions.None).Length - 1);
                // At a one-second interval over five seconds, about five data rows follow the
                // header. The range 4 to 6 allows one sample more or fewer at the start and the
                // end.
                Assert.InRange(lines.Length - 1, 4, 6);
                foreach (string row in lines.Skip(1))
                {
                    string[] cells = row.Split(';');
                    // Columns 1 and 3 hold the values, with the time cells in columns 0 and 2.
                    // double.Parse uses the current culture.
                    Assert.InRange(double.Parse(cells[1]), 10, 40);
                    Assert.InRange(double.Parse(cells[3]), 10, 40);
                }
            }
            finally
            {
                app.OnUi(() => job.Delete(null, null));
                File.Delete(file);
            }
            Assert.False(ProgramFixture.Elements.ContainsKey(job.Name));
        }

        [Fact]
        public void ElapsedTimeIsLoggedFromTheJobsStart()
        {
            string file = Path.Combine(Path.GetTempPath(), "logjobelapsed_" + Guid.NewGuid().ToString("N") + ".csv");
            LogJobclass job = StartJob(file, "00:00:01", "00:00:02", true);
            try
            {
                // Waits for AllDataSaved as well as HasEnded, so the last rows are in the file
                // before it is read.
                Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => job.HasEnded && job.AllDataSaved), 20000), "job did not end");
                string firstTime = File.ReadAllLines(file, Encoding.Unicode)[1].Split(';')[0];
                // With elapsed time on, the first time cell must parse as less than a minute after
                // DateTime.FromOADate(0), so time counts from the job's start.
                Assert.InRange(DateTime.Parse(firstTime) - DateTime.FromOADate(0), TimeSpan.Zero, TimeSpan.FromMinutes(1));
            }
            finally
            {
                app.OnUi(() => job.Delete(null, null));
                File.Delete(file);
            }
        }

        [Fact]
        public void SheetRemovedFromTheLogFileIsCreatedAgainAndWritten()
        {
            string file = Path.Combine(Path.GetTempPath(), "logjobsheet_" + Guid.NewGuid().ToString("N") + ".xlsx");
            LogJobclass job = StartJob(file, "00:00:01", "00:00:30", false);
            // Opens the workbook anew on each call and counts the sheets that match which. The
            // package is disposed before the count returns.
            int Sheets(Func<OfficeOpenXml.ExcelWorksheet, bool> which) => app.OnUi(() =>
            {
                using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(file)))
                    return package.Workbook.Worksheets.Count(which);
            });
            // A sheet counts as written when it is not the renamed one and uses more than six
            // rows.
            bool Written(OfficeOpenXml.ExcelWorksheet sheet) => sheet.Name != "Umbenannt" && sheet.Dimension != null && sheet.Dimension.End.Row > 6;
            try
            {
                Assert.True(ProgramFixture.WaitFor(() => Sheets(Written) == 1, 20000), "no rows written");
                app.OnUi(() =>
                {
                    // The job is stopped while the workbook is renamed and saved, then started
                    // again, all in the same UI-thread call.
                    job.Stop();
                    using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(file)))
                    {
                        package.Workbook.Worksheets.First().Name = "Umbenannt";
                        package.Save();
                    }
                    job.Start();
                });
                // The job's only sheet now has another name, so after the restart the job must
                // create a sheet again and write rows into it.
                Assert.True(ProgramFixture.WaitFor(() => Sheets(Written) == 1, 20000), "sheet not created again");
                Assert.Equal(2, Sheets(sheet => true));
            }
            finally
            {
                app.OnUi(() => job.Delete(null, null));
                File.Delete(file);
            }
        }

        [Fact]
        public void SecondOkAfterAFailedLogFileAddsEachChannelOnce()
        {
            // The folder is created, used in the log file path and then deleted, so the first OK
            // meets a log file that cannot be created.
            string dir = Path.Combine(Path.GetTempPath(), "logjobdir_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var form = OpenForm();
            LogJobclass job = form.NewLogJob;
            Enter(form, "txtLogFile", Path.Combine(dir, "log.csv"));
            Directory.Delete(dir);
            try
            {
                app.OnUi(() => ProgramFixture.PickChannelsAndPress(form, "btnOk"));
                Assert.False(app.OnUi(() => form.IsDisposed), "dialog closed without a log file");
                Directory.CreateDirectory(dir);
                app.OnUi(() => ProgramFixture.Find<Button>(form, "btnOk").PerformClick());
                Assert.Same(job, ProgramFixture.Elements[job.Name]);
                // The second press uses the channels picked before the failed one, and each is
                // added once, so two picked channels give two series.
                Assert.Equal(2, app.OnUi(() => job.Series.Count));
            }
            finally
            {
                // If the dialog is still open it is cancelled. If it has closed, the job was
                // created, so the job is deleted instead.
                app.OnUi(() => { if (!form.IsDisposed) ProgramFixture.Find<Button>(form, "btnCancel").PerformClick(); else job.Delete(null, null); });
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DurationWithADayAndNoColonsIsCompleted()
        {
            var form = OpenForm();
            try
            {
                // A day count comes before the dot and hhmm after it, so "1.0203" becomes 1 day, 2
                // hours and 3 minutes.
                Enter(form, "txtDuration", "1.0203");
                Assert.Equal(new TimeSpan(1, 2, 3, 0), app.OnUi(() => form.NewLogJob.LogDuration));
            }
            finally { app.OnUi(() => ProgramFixture.Find<Button>(form, "btnCancel").PerformClick()); }
        }

        /// <summary>The log box's "save as" dumps all values of the job into a new file, in either layout.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AllValuesPastAnUnsignedShortAreSavedToANewFile(bool individual)
        {
            string file = Path.Combine(Path.GetTempPath(), "logjobdump_" + Guid.NewGuid().ToString("N") + ".xlsx");
            // The layout option is global. It is set before the job is built and put back right
            // after, so the test relies on the job taking the layout while it is built and its
            // channel is added.
            bool before = MainFrm.FT_UserData.Log_IndividualTimeColumns;
            MainFrm.FT_UserData.Log_IndividualTimeColumns = individual;
            LogJobclass job = app.OnUi(() =>
            {
                var j = new LogJobclass();
                j.AddChannel(app.Com.Modules[0].Channels[0]);
                return j;
            });
            MainFrm.FT_UserData.Log_IndividualTimeColumns = before;
            try
            {
                // 65540 points is past the 65535 that an unsigned short holds. Each X value lies
                // one second (1/86400 of a day) after the previous one.
                for (int i = 0; i < 65540; i++)
                    job.Series[0].Points.AddXY(45000 + i / 86400.0, 20);
                bool saved = false;
                // The dump runs on its own background thread with a two-minute join, so a hang
                // fails the test instead of blocking it.
                var dump = new System.Threading.Thread(() => saved = job.SaveAllDataToNewLog(file)) { IsBackground = true };
                dump.Start();
                Assert.True(dump.Join(120000), "dump does not end");
                Assert.True(saved);
                using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(file)))
                    Assert.Equal(65540 + 5, package.Workbook.Worksheets.First().Dimension.End.Row);
            }
            finally
            {
                app.OnUi(() => job.Dispose());
                File.Delete(file);
            }
        }

        [Fact]
        public void DoubleClickOnThePreviewShowsAndHidesTheJobDiagram()
        {
            var form = OpenForm();
            app.OnUi(() => ProgramFixture.PickChannelsAndPress(form, "btnOk"));
            LogJobclass job = form.NewLogJob;
            var doubleClick = typeof(UCLogJobclass).GetMethod("previewdiagram_MouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            try
            {
                app.OnUi(() => doubleClick.Invoke(job.visuals, new object[] { null, null }));
                // The job's diagram sits in Elements under "Diagramm " plus the job name. The
                // first double click shows it and the second hides it.
                Assert.True(app.OnUi(() => ((Diagramclass)ProgramFixture.Elements["Diagramm " + job.Name]).visuals.Visible));
                app.OnUi(() => doubleClick.Invoke(job.visuals, new object[] { null, null }));
                Assert.False(app.OnUi(() => ((Diagramclass)ProgramFixture.Elements["Diagramm " + job.Name]).visuals.Visible));
            }
            finally
            {
                app.OnUi(() => job.Delete(null, null));
            }
        }

        [Fact]
        public void IntervalBelowTheSmallestIsRefusedWithTheFormsMessage()
        {
            var form = OpenForm();
            try
            {
                TimeSpan before = app.OnUi(() => form.NewLogJob.LogInterval);
                // The entry is posted with BeginInvoke rather than run through OnUi, so the test
                // thread is free to find and close the message form that the refused value opens.
                app.Main.BeginInvoke(new Action(() => Enter(form, "txtLogInterval", "00:00:00.1")));
                Form message = null;
                Assert.True(ProgramFixture.WaitFor(() => (message = app.OnUi(() =>
                    Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Interval zu klein"))) != null, 5000), "no message");
                app.OnUi(() => message.Close());
                // After the message closes, the box shows the previous interval again, in
                // TimeSpan's text form.
                Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => ProgramFixture.Find<TextBoxRevert>(form, "txtLogInterval").Text) == before.ToString(), 5000));
                Assert.Equal(before, app.OnUi(() => form.NewLogJob.LogInterval));
            }
            finally
            {
                app.OnUi(() => ProgramFixture.Find<Button>(form, "btnCancel").PerformClick());
            }
        }
    }
}

/*
 * Drives the options dialog of the running program. Closing the dialog stores its values, which a
 * fresh userdataclass reads back and a new LogJobclass takes as its defaults. An entry that is not
 * a time, or a folder that does not exist, is reverted in its box. The first test restores the
 * stored options and saves them in finally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AlreTia.Tests
{
    [Collection("program")]
    public class OptionsTests
    {
        private readonly ProgramFixture app;
        public OptionsTests(ProgramFixture fixture) { app = fixture; }

        private static T Find<T>(Control form, string name) where T : Control => ProgramFixture.Find<T>(form, name);

        private void Enter(Form form, string box, string text) => app.OnUi(() => ProgramFixture.Type(Find<TextBoxRevert>(form, box), text));

        /// <summary>
        /// Opens the dialog through its menu item and finds it by its form name.
        /// </summary>
        private Form Open()
        {
            app.Click("optionenTSMItem");
            return app.OnUi(() => Application.OpenForms["OptionsDialog"]);
        }

        [Fact]
        public void OptionsSetInTheDialogAreKeptAndOfferedToANewLogJob()
        {
            // Built before the dialog runs, it holds the stored options to restore later.
            var before = new userdataclass();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "optionen_" + Guid.NewGuid().ToString("N"))).FullName;
            var form = Open();
            try
            {
                // Intervals are entered as seconds. The duration is entered as a time span of one
                // minute and stored as 60.
                Enter(form, "txtStandardLogInterval", "10");
                Enter(form, "txtStandardLogWriteInterval", "30");
                Enter(form, "txtStandardLogDuration", "00:01:00");
                Enter(form, "txtStandardLogPath", folder);
                // Choosing rBDataFormat2 turns individual time columns off. Closing the form is
                // what stores the values.
                app.OnUi(() => { Find<RadioButton>(form, "rBDataFormat2").Checked = true; Find<CheckBox>(form, "cBElapsed").Checked = true; form.Close(); });

                var saved = new userdataclass();
                Assert.Equal(10, saved.Log_StandardLogInterval);
                Assert.Equal(30, saved.Log_StandardLogWriteInterval);
                Assert.Equal(60, saved.Log_StandardLogDuration);
                Assert.Equal(folder, saved.Log_StandardLogPath);
                Assert.False(saved.Log_IndividualTimeColumns);
                Assert.True(saved.Log_LogElapsedTime);

                // A new job takes its interval, write interval, duration and log folder from the
                // stored options.
                var job = app.OnUi(() => new LogJobclass());
                Assert.Equal(TimeSpan.FromSeconds(10), job.LogInterval);
                Assert.Equal(TimeSpan.FromSeconds(30), job.LogWriteInterval);
                Assert.Equal(TimeSpan.FromMinutes(1), job.LogDuration);
                Assert.Equal(folder, Path.GetDirectoryName(job.Log_File));
                app.OnUi(() => job.Dispose());

                var again = Open();
                // The stored 60 s shows again as "00:01:00" when the dialog reopens.
                Assert.Equal("00:01:00", app.OnUi(() => Find<TextBoxRevert>(again, "txtStandardLogDuration").Text));
                app.OnUi(() => again.Close());
            }
            finally
            {
                var u = MainFrm.FT_UserData;
                u.Log_StandardLogInterval = before.Log_StandardLogInterval;
                u.Log_StandardLogWriteInterval = before.Log_StandardLogWriteInterval;
                u.Log_StandardLogDuration = before.Log_StandardLogDuration;
                u.Log_StandardLogPath = "";
                u.Log_IndividualTimeColumns = before.Log_IndividualTimeColumns;
                u.Log_LogElapsedTime = before.Log_LogElapsedTime;
                // Save writes the restored options back, so later tests see them.
                u.Save();
                // The temporary folder is removed last, once the stored log path no longer names
                // it.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void IntervalThatIsNoTimeAndFolderThatDoesNotExistAreReverted()
        {
            var form = Open();
            try
            {
                string interval = app.OnUi(() => Find<TextBoxRevert>(form, "txtStandardLogInterval").Text);
                string path = app.OnUi(() => Find<TextBoxRevert>(form, "txtStandardLogPath").Text);
                Enter(form, "txtStandardLogInterval", "abc");
                Enter(form, "txtStandardLogPath", "/gibt/es/nicht");
                // Both boxes show their earlier text again after the bad entries.
                Assert.Equal(interval, app.OnUi(() => Find<TextBoxRevert>(form, "txtStandardLogInterval").Text));
                Assert.Equal(path, app.OnUi(() => Find<TextBoxRevert>(form, "txtStandardLogPath").Text));
            }
            finally { app.OnUi(() => form.Close()); }
        }
    }
}

/*
 * Checks that saving and loading a profile restores channel names and which modules are hidden,
 * and that a file which is not a profile is refused. The private handlers of the fixture's main
 * form are called by reflection. Both tests share that one main form and its modules, so each puts
 * names and visibility back in a finally block. Saving sets the dialog's FileName without an
 * extension and fires its FileOK handler. The assertions then expect the file at file +
 * ".ftprofile".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlreTia.Devices;
using Xunit;

namespace AlreTia.Tests
{
    [Collection("program")]
    public class ProfileTests
    {
        private readonly ProgramFixture app;
        public ProfileTests(ProgramFixture fixture) { app = fixture; }

        /// <summary>
        /// Runs a non-public instance method of MainFrm on the fixture's main form through
        /// app.OnUi, and returns what it returns.
        /// </summary>
        private object Call(string method, params object[] args) => app.OnUi(() =>
            typeof(MainFrm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Main, args));

        /// <summary>
        /// Fires the FileOK handler directly with a fresh CancelEventArgs, so no dialog is ever
        /// shown.
        /// </summary>
        private void Save(string file)
        {
            app.Field<SaveFileDialog>("saveProfileDialog").FileName = file;
            Call("saveProfileDialog_FileOK", null, new System.ComponentModel.CancelEventArgs());
        }

        [Fact]
        public void SavedProfileBringsBackChannelNamesAndHiddenModules()
        {
            string file = Path.Combine(Path.GetTempPath(), "profil_" + Guid.NewGuid().ToString("N"));
            // Sorting by ChannelCount makes modules[1] the one with at least as many channels, and
            // Channels[5] needs it to have six or more.
            var modules = app.OnUi(() => app.Com.Modules.OrderBy(m => m.ChannelCount).ToList());
            Channelclass a = modules[0].Channels[0], b = modules[1].Channels[5];
            // The original names are kept so the finally block can restore them for other tests on
            // the same fixture.
            string nameA = app.OnUi(() => a.Name), nameB = app.OnUi(() => b.Name);
            var hidden = app.Field<ToolStripMenuItem>("hiddenModulesTSMItem");
            try
            {
                app.OnUi(() => { a.visuals.SetSeriesName_Text("Kessel"); b.visuals.SetSeriesName_Text("Speicher"); modules[1].visuals.HideModule(null, null); });
                Save(file);
                Assert.True(File.Exists(file + ".ftprofile"));
                Assert.Equal(file + ".ftprofile", MainFrm.FT_UserData.Profile_LastProfileFile);

                // Everything is reset before loading, so the asserts below can pass only if the
                // load itself brings the saved state back.
                app.OnUi(() => { a.visuals.SetSeriesName_Text(nameA); b.visuals.SetSeriesName_Text(nameB); modules[1].visuals.ShowModule(null, null); });
                Assert.False(app.OnUi(() => hidden.Visible));

                // Geräte → Profil laden: FileOk runs while the dialog is open, and Mono then disables the main window.
                app.OnUi(() => { app.Main.Enabled = false; app.Field<OpenFileDialog>("openProfileDialog").FileName = file + ".ftprofile"; });
                try { Call("openProfileDialog_FileOk", null, new System.ComponentModel.CancelEventArgs()); }
                finally { app.OnUi(() => app.Main.Enabled = true); }
                Assert.Equal("Kessel", app.OnUi(() => a.Name));
                Assert.Equal("Speicher", app.OnUi(() => b.Name));
                // The hidden module must be both disabled and invisible. The other module stays
                // enabled and shown, and the hidden-modules menu lists exactly one entry.
                Assert.False(app.OnUi(() => modules[1].Enabled || modules[1].visuals.Visible));
                Assert.True(app.OnUi(() => modules[0].Enabled && modules[0].visuals.Visible));
                Assert.True(app.OnUi(() => hidden.Visible && hidden.DropDownItems.Count == 1));
            }
            finally
            {
                app.OnUi(() => { a.visuals.SetSeriesName_Text(nameA); b.visuals.SetSeriesName_Text(nameB); });
                // Clicking the single menu entry shows the hidden module again.
                app.OnUi(() => { if (hidden.DropDownItems.Count > 0) hidden.DropDownItems[0].PerformClick(); });
                File.Delete(file + ".ftprofile");
            }
            // After restoring, the module must be enabled again and its channel's X value must
            // grow within 10 seconds, which shows that polling resumed.
            Assert.True(app.OnUi(() => modules[1].Enabled && !hidden.Visible));
            double shownAt = app.OnUi(() => b.Temperature.XValue);
            Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => b.Temperature.XValue) > shownAt, 10000), "shown module does not poll");
        }

        [Fact]
        public void FileThatIsNotAProfileIsRefusedWithAMessageAndChangesNothing()
        {
            string file = Path.Combine(Path.GetTempPath(), "kein_profil_" + Guid.NewGuid().ToString("N") + ".ftprofile");
            File.WriteAllText(file, "Messwerte 1;2;3");
            var names = app.OnUi(() => app.Com.Modules.SelectMany(m => m.Channels).Select(c => c.Name).ToList());
            try
            {
                // BeginInvoke is used instead of OnUi because LoadProfile shows a message box that
                // blocks until closed. The test waits up to 5 seconds for a form titled "Feher!"
                // and closes it.
                var result = app.Main.BeginInvoke(new Func<object>(() => Call("LoadProfile", file)));
                Form message = null;
                Assert.True(ProgramFixture.WaitFor(() => (message = app.OnUi(() =>
                    Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Feher!"))) != null, 5000), "no message");
                app.OnUi(() => message.Close());
                // LoadProfile must return false and leave every channel name as it was.
                Assert.False((bool)app.Main.EndInvoke(result));
                Assert.Equal(names, app.OnUi(() => app.Com.Modules.SelectMany(m => m.Channels).Select(c => c.Name).ToList()));
            }
            finally { File.Delete(file); }
        }
    }
}

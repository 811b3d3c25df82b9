using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlreTia;
using syteNix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlreTia.Tests
{
    /// <summary>Runs the device stand-in (stubs/device/simulator.py) on a port of its own.</summary>
    public sealed class Simulator : IDisposable
    {
        private readonly Process _process;
        public string Port { get; }

        public Simulator(string port, params string[] modules)
        {
            Port = port;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "device", "simulator.py")))
                dir = Path.GetDirectoryName(dir);
            _process = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(dir, "stubs", "device", "simulator.py") + "\" " + port + " " + string.Join(" ", modules))
            { UseShellExecute = false, RedirectStandardOutput = true });
            _process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            if (!_process.HasExited) { _process.Kill(); _process.WaitForExit(); }
            if (File.Exists(Port)) File.Delete(Port);
        }
    }

    /// <summary>
    /// The program as Program.Main joins it: a MainFrm with its own message loop on a UI thread,
    /// started against the simulator. Tests act on it through OnUi.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public Simulator Bus { get; }
        public MainFrm Main { get; private set; }
        private readonly Thread _ui;

        public ProgramFixture() : this("/dev/ttyUSB9") { }

        internal ProgramFixture(string port)
        {
            Bus = new Simulator(port, "1:4", "2:8");
            var shown = new ManualResetEventSlim();
            _ui = new Thread(() =>
            {
                Main = new MainFrm();
                Main.Shown += (s, e) => shown.Set();
                Application.Run(Main);
            });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            Assert.True(shown.Wait(60000), "MainFrm did not open");
            Assert.True(WaitFor(() => OnUi(() => Com != null && !Com.Initializing && Com.ModuleCount == 2), 90000), "port search did not end");
        }

        public COMclass Com => Elements.TryGetValue(Bus.Port, out object o) ? o as COMclass : null;

        public static Dictionary<string, object> Elements =>
            (Dictionary<string, object>)typeof(MainFrm).GetField("Elements", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public T OnUi<T>(Func<T> f) => (T)Main.Invoke(f);
        public void OnUi(Action a) => Main.Invoke(a);

        public T Field<T>(string name) => OnUi(() => (T)typeof(MainFrm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main));

        public void Click(string menuItem) => OnUi(() => Field<ToolStripMenuItem>(menuItem).PerformClick());

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

        /// <summary>Types into a box and leaves it, as the user does (Enter or focus change).</summary>
        public static void Type(TextBoxRevert box, string text)
        {
            box.SaveText(null, null);
            box.Text = text;
            box.OnLeave(EventArgs.Empty);
        }

        /// <summary>Moves the first and the last available channel of a channel dialog to its own list and presses a button.</summary>
        public static void PickChannelsAndPress(Form dialog, string button)
        {
            var available = Find<ListBox>(dialog, "lBAvailChannels");
            available.SelectedIndices.Add(0);
            available.SelectedIndices.Add(available.Items.Count - 1);
            Find<Button>(dialog, "btnadd").PerformClick();
            Find<Button>(dialog, button).PerformClick();
        }

        public static bool WaitFor(Func<bool> condition, int timeoutMs)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>Closes the main window as its user does and waits for the UI thread to end.</summary>
        public bool Close()
        {
            if (Main != null && !Main.IsDisposed)
                Main.BeginInvoke(new Action(Main.Close));
            return _ui.Join(30000);
        }

        public void Dispose()
        {
            Close();
            Bus.Dispose();
        }
    }

    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
}

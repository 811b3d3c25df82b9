/*
 * Tests diagrams against the shared program fixture. One diagram is built through the new-diagram
 * dialog and polls live channels. The others are built by DiagramOf from source Seriesclass
 * objects, and the test feeds points straight into those sources. These tests cover formula series
 * (sums, moving averages, refusals), the formula dialog, the elapsed-time view, saving to CSV and
 * disposal. Every control access goes through app.OnUi, so it runs on the form's UI thread.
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
    public class DiagramTests
    {
        private readonly ProgramFixture app;
        public DiagramTests(ProgramFixture fixture) { app = fixture; }

        [Fact]
        public void DiagramFromTheDialogPollsItsChannelsAndScalesToTheirValues()
        {
            // The click handler opens the dialog, which is then looked up by name among the open
            // forms.
            var form = app.OnUi(() => { app.Main.newDiagram_Click(null, null); return (frmDiagram)Application.OpenForms["newDiagramForm"]; });
            app.OnUi(() =>
            {
                ProgramFixture.Type(ProgramFixture.Find<TextBoxRevert>(form, "txtDiagramName"), "Heizung");
                ProgramFixture.Type(ProgramFixture.Find<TextBoxRevert>(form, "txtLogInterval"), "00:00:01");
                // Picks the first and the last available channel, which is why exactly two series
                // are expected below.
                ProgramFixture.PickChannelsAndPress(form, "btnOk");
            });
            Diagramclass diagram = form.NewDiagram;
            try
            {
                Assert.Same(diagram, ProgramFixture.Elements[diagram.Name]);
                Assert.Equal(TimeSpan.FromSeconds(1), diagram.LogInterval);
                Assert.Equal(("Heizung", "Diagramm: Heizung", "Interval: 1 s"), app.OnUi(() =>
                    (diagram.visuals.Text, diagram.visuals.Box.Text, diagram.visuals.Box.Controls["lblInterval"].Text)));
                // Counts only chart series whose Parent is this diagram.
                List<Seriesclass> series() => app.OnUi(() => diagram.visuals.Diagram.Series.OfType<Seriesclass>().Where(s => s.Parent == diagram).ToList());
                Assert.Equal(2, series().Count);
                // With a one-second interval, three points per series should arrive within a few
                // seconds. The wait allows up to 15 s and polls every 50 ms.
                Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => series().All(s => s.Points.Count >= 3)), 15000), "diagram did not poll");

                var values = app.OnUi(() => series().SelectMany(s => s.Points.Select(p => p.YValues[0])).ToList());
                Assert.All(values, v => Assert.InRange(v, 10, 40));
                // The Y scale maximum must reach at least the largest polled value but stay at or
                // below 100.
                Assert.InRange(app.OnUi(() => diagram.YScale.Max), values.Max(), 100);
                // The newest X must lie within the last ten seconds, allowing one second ahead for
                // clock steps.
                Assert.InRange(app.OnUi(() => diagram.XScale.Max), DateTime.Now.AddSeconds(-10), DateTime.Now.AddSeconds(1));
            }
            finally
            {
                app.OnUi(() => diagram.Delete(null, null));
            }
            // Delete must also remove the diagram from the shared Elements dictionary.
            Assert.False(ProgramFixture.Elements.ContainsKey(diagram.Name));
        }

        /// <summary>
        /// Builds a diagram whose sources have no parent and returns them by name. Points added to
        /// a source later show up in the diagram's series of the same name, which PointsOf reads.
        /// </summary>
        private (Diagramclass, Dictionary<string, Seriesclass>) DiagramOf(params string[] names)
        {
            return app.OnUi(() =>
            {
                var d = new Diagramclass(1000);
                var sources = names.ToDictionary(n => n, n => new Seriesclass(null) { Name = n });
                foreach (var s in sources.Values) d.AddSeries(s);
                return (d, sources);
            });
        }

        /// <summary>
        /// Copies X and the first Y value out on the UI thread, so the assertions run on the test
        /// thread against plain values.
        /// </summary>
        private List<DataPoint2> PointsOf(Diagramclass d, string name) => app.OnUi(() =>
            d.visuals.Diagram.Series.OfType<Seriesclass>().First(s => s.Name == name).Points
                .Select(p => new DataPoint2(p.XValue, p.YValues[0])).ToList());

        public struct DataPoint2 { public double X, Y; public DataPoint2(double x, double y) { X = x; Y = y; } }

        [Fact]
        public void FormulaSumsAndSubtractsItsSeriesPointForPoint()
        {
            var (diagram, src) = DiagramOf("T1", "T2", "T3");
            try
            {
                Assert.True(app.OnUi(() => diagram.ParseFormula("=T1 +T2 -T3", "Rechnung")));
                app.OnUi(() =>
                {
                    // T1 = 10+x, T2 = 5-0.5x and T3 = 3+2x, at X offsets 0, 0.3 and 0.6. T1+T2-T3
                    // is 12-1.5x at every x; for example, at x = 2 it gives 12+4-7 = 9 = 12-3.
                    // Every computed point can only pass the check below if it combines the three
                    // lines' values at its own X.
                    for (int k = 1; k <= 12; k++)
                    {
                        src["T1"].AddXY(k, 10 + k);
                        src["T2"].AddXY(k + 0.3, 5 - 0.5 * (k + 0.3));
                        src["T3"].AddXY(k + 0.6, 3 + 2 * (k + 0.6));
                    }
                });
                var computed = PointsOf(diagram, "Rechnung");
                // Each source adds 12 points, 36 in all, and more than 20 of them must reach the
                // result.
                Assert.True(computed.Count > 20);
                // Used as the failure message, so a failing point shows the whole computed series.
                var dump = string.Join(" ", computed.Select(p => p.X + ":" + p.Y));
                foreach (var p in computed)
                    Assert.True(Math.Abs(12 - 1.5 * p.X - p.Y) < 1e-6, dump);
            }
            finally { app.OnUi(() => diagram.Dispose()); }
        }

        [Fact]
        public void FormulaAveragesTheLastValuesOfASeries()
        {
            var (diagram, src) = DiagramOf("T1");
            try
            {
                Assert.True(app.OnUi(() => diagram.ParseFormula("=#(T1,3)", "Mittel")));
                double[] values = { 20, 21, 23, 26, 30, 35, 41, 48 };
                app.OnUi(() => { for (int k = 0; k < values.Length; k++) src["T1"].AddXY(k, values[k]); });
                var computed = PointsOf(diagram, "Mittel");
                // Eight values give six averages, starting at the third value, where three values
                // first exist. For example, k = 3 gives (26+23+21)/3 = 23.333.
                Assert.Equal(values.Length - 2, computed.Count);
                foreach (var p in computed.Where(p => p.X >= 3))
                {
                    int k = (int)p.X;
                    Assert.Equal((values[k] + values[k - 1] + values[k - 2]) / 3, p.Y, 6);
                }
            }
            finally { app.OnUi(() => diagram.Dispose()); }
        }

        [Fact]
        public void FormulaWithAnUnknownSeriesIsRefused()
        {
            var (diagram, _) = DiagramOf("T1");
            try
            {
                // These are refused in turn: an unknown series, a missing leading '=', an average
                // without a count and a non-numeric count.
                foreach (var formula in new[] { "=T1 -T9", "#(T1,5)", "=#(T15)", "=#(T1,x)" })
                    Assert.False(app.OnUi(() => diagram.ParseFormula(formula, "Falsch")), formula);
            }
            finally { app.OnUi(() => diagram.Dispose()); }
        }

        /// <summary>Diagramm → Neue Serie: the buttons build the formula, OK hands it to the diagram.</summary>
        [Fact]
        public void FormulaDialogAppendsEachOperandAndStaysOpenForARefusedFormula()
        {
            var (diagram, _) = DiagramOf("T1", "T2", "T3");
            Form form = null;
            try
            {
                form = app.OnUi(() =>
                {
                    ((ToolStripMenuItem)typeof(visDiagramclass).GetField("newSeriesTSMI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(diagram.visuals)).PerformClick();
                    return Application.OpenForms["frmNeueMessreihe"];
                });
                // Selects a series in the list, then clicks an operand button, which appends that
                // operand to txtFormula.
                void Press(string button, string series) => app.OnUi(() =>
                {
                    ProgramFixture.Find<ListBox>(form, "lBMessreihen").SelectedItem = series;
                    ProgramFixture.Find<Button>(form, button).PerformClick();
                });
                Press("btnplus", "T1");
                Press("btnplus", "T2");
                Press("btnminus", "T3");
                Press("btnMittelwert", "T1");
                Press("btnplus", "T3");
                // The first operand carries no sign, and the average button appends the count 5.
                Assert.Equal("=T1 +T2 -T3 +#(T1,5) +T3", app.OnUi(() => ProgramFixture.Find<TextBox>(form, "txtFormula").Text));

                // T9 does not exist in the diagram, so the diagram refuses the formula and the
                // dialog must remain open.
                app.OnUi(() => { ProgramFixture.Find<TextBox>(form, "txtFormula").Text = "=T1 +T9"; ProgramFixture.Find<Button>(form, "btnOk").PerformClick(); });
                Assert.True(app.OnUi(() => !form.IsDisposed && form.Visible), "dialog closed on a refused formula");
            }
            finally
            {
                // Cancel is pressed only if the refused dialog is still open.
                app.OnUi(() => { if (form != null && !form.IsDisposed) ProgramFixture.Find<Button>(form, "btnCancel").PerformClick(); diagram.Dispose(); });
            }
        }

        /// <summary>"vergangene Zeit" while a computed series has no point yet.</summary>
        [Fact]
        public void ElapsedTimeCountsFromTheFirstPointWhileASeriesIsStillEmpty()
        {
            var (diagram, src) = DiagramOf("T1");
            try
            {
                // The X values are day numbers, and k/86400 adds k seconds.
                app.OnUi(() => { for (int k = 1; k <= 3; k++) src["T1"].AddXY(45000 + k / 86400.0, 20 + k); });
                Assert.True(app.OnUi(() => diagram.ParseFormula("=T1", "Kopie")));
                var elapsed = app.OnUi(() => ProgramFixture.Find<CheckBox>(diagram.visuals, "cBelapsed"));
                // OnClick is protected, so it is invoked by reflection; it toggles the box the way
                // a user click does.
                app.OnUi(() => typeof(CheckBox).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(elapsed, new object[] { EventArgs.Empty }));
                Assert.True(app.OnUi(() => elapsed.Checked));
                // In elapsed mode the first point moves to 0, and the third to two seconds
                // expressed in days.
                Assert.Equal(0, PointsOf(diagram, "T1")[0].X, 6);
                Assert.Equal(2 / 86400.0, PointsOf(diagram, "T1")[2].X, 9);
            }
            finally { app.OnUi(() => diagram.Dispose()); }
        }

        /// <summary>Diagramm → Speichere Serie, into a .csv file through the save dialog.</summary>
        [Fact]
        public void SavedSeriesKeepTheirColumnsWhenOneEndsEarlier()
        {
            var (diagram, src) = DiagramOf("T1", "T2");
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "serien_" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                app.OnUi(() => { src["T1"].AddXY(45000.5, 21); for (int k = 1; k <= 3; k++) src["T2"].AddXY(45000.5 + k / 86400.0, 30 + k); });
                // BeginInvoke is used because the save dialog is modal and blocks the UI thread.
                // Invoke would not return until the dialog closed.
                var save = app.Main.BeginInvoke(new Action(() => ((ToolStripMenuItem)typeof(visDiagramclass).GetField("saveSeriesTSMI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(diagram.visuals)).PerformClick()));
                Form dialog = null;
                Assert.True(ProgramFixture.WaitFor(() => (dialog = app.OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Save As"))) != null, 5000), "no save dialog");
                app.OnUi(() =>
                {
                    // The file-name box is the plain ComboBox with empty text. The exact type
                    // check excludes derived combo boxes.
                    dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                // Waits until the menu click handler, and with it the save, has returned.
                app.Main.EndInvoke(save);

                string[] rows = System.IO.File.ReadAllLines(file);
                Assert.Equal("TimeStamp;T1;TimeStamp;T2", rows[0]);
                Assert.Equal(4, rows.Length);
                Assert.All(rows, row => Assert.Equal(4, row.Split(';').Length));
                // T1 has only one point, so its two columns are empty in the last row. T2's third
                // value is 30+3 = 33.
                Assert.Equal(new[] { "", "" }, rows[3].Split(';').Take(2));
                Assert.Equal(33, double.Parse(rows[3].Split(';')[3]));
            }
            finally
            {
                app.OnUi(() => diagram.Dispose());
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void DisposedDiagramNoLongerFollowsItsSourceSeries()
        {
            var (diagram, src) = DiagramOf("T1");
            // The chart's copy of the source; after Dispose, points added to the source must no
            // longer reach it.
            var twin = app.OnUi(() => diagram.visuals.Diagram.Series.OfType<Seriesclass>().First(s => s.Name == "T1"));
            app.OnUi(() => diagram.Dispose());
            app.OnUi(() => src["T1"].AddXY(1, 20));
            Assert.Equal(0, app.OnUi(() => twin.Points.Count));
        }
    }
}

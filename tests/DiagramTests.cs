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
            var form = app.OnUi(() => { app.Main.newDiagram_Click(null, null); return (frmDiagram)Application.OpenForms["newDiagramForm"]; });
            app.OnUi(() =>
            {
                ProgramFixture.Type(ProgramFixture.Find<TextBoxRevert>(form, "txtDiagramName"), "Heizung");
                ProgramFixture.Type(ProgramFixture.Find<TextBoxRevert>(form, "txtLogInterval"), "00:00:01");
                ProgramFixture.PickChannelsAndPress(form, "btnOk");
            });
            Diagramclass diagram = form.NewDiagram;
            try
            {
                Assert.Same(diagram, ProgramFixture.Elements[diagram.Name]);
                Assert.Equal(TimeSpan.FromSeconds(1), diagram.LogInterval);
                Assert.Equal(("Heizung", "Diagramm: Heizung", "Interval: 1 s"), app.OnUi(() =>
                    (diagram.visuals.Text, diagram.visuals.Box.Text, diagram.visuals.Box.Controls["lblInterval"].Text)));
                List<Seriesclass> series() => app.OnUi(() => diagram.visuals.Diagram.Series.OfType<Seriesclass>().Where(s => s.Parent == diagram).ToList());
                Assert.Equal(2, series().Count);
                Assert.True(ProgramFixture.WaitFor(() => app.OnUi(() => series().All(s => s.Points.Count >= 3)), 15000), "diagram did not poll");

                var values = app.OnUi(() => series().SelectMany(s => s.Points.Select(p => p.YValues[0])).ToList());
                Assert.All(values, v => Assert.InRange(v, 10, 40));
                Assert.InRange(app.OnUi(() => diagram.YScale.Max), values.Max(), 100);
                Assert.InRange(app.OnUi(() => diagram.XScale.Max), DateTime.Now.AddSeconds(-10), DateTime.Now.AddSeconds(1));
            }
            finally
            {
                app.OnUi(() => diagram.Delete(null, null));
            }
            Assert.False(ProgramFixture.Elements.ContainsKey(diagram.Name));
        }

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
                    for (int k = 1; k <= 12; k++)
                    {
                        src["T1"].AddXY(k, 10 + k);
                        src["T2"].AddXY(k + 0.3, 5 - 0.5 * (k + 0.3));
                        src["T3"].AddXY(k + 0.6, 3 + 2 * (k + 0.6));
                    }
                });
                var computed = PointsOf(diagram, "Rechnung");
                Assert.True(computed.Count > 20);
                var dump = string.Join(" ", computed.Select(p => p.X + ":" + p.Y));
                foreach (var p in computed.Skip(3))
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
            try { Assert.False(app.OnUi(() => diagram.ParseFormula("=T1 -T9", "Falsch"))); }
            finally { app.OnUi(() => diagram.Dispose()); }
        }
    }
}

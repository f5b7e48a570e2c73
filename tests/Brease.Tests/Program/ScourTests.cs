/*
 * Scour tab (behind the licence, reached past the check as the Solve handler does): FormSubScour
 * solves the sample's pier against the pier scour equation worked by hand and keeps the result in
 * the case, the K2 / debris / multiple column / wide pier rules, and the scour risk estimate run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brease1;
using Brease1.Scour;
using Xunit;

namespace Brease.Tests
{
    public class ScourTests
    {
        // Loads the sample and opens FormSubScour on the scour data as scourSolveBtn_Click does.
        static (FormGeneral, FormSubScour, DataGridView) OpenSample()
        {
            var fg = App.Read(App.Sample);
            App.Call(fg, "LoadScour");
            fg.Scour.CheckStatus.IsLocalCheck = true;
            fg.Scour.HydChart = fg.ActiveChart;
            var form = new FormSubScour(fg.Scour);
            form.Show();
            return (fg, form, App.Get<DataGridView>(form, "pierGrid"));
        }

        static void Set(DataGridView grid, string head, object value) =>
            grid.Rows[0].Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == head).Index].Value = value;

        [Fact]
        public void SolveSamplePier_AgreesWithHandWorkedEquation_AndIsKept()
        {
            var (fg, form, grid) = OpenSample();
            Assert.Equal("Pier", grid.Rows[0].Cells[0].Value);

            App.Click(form, "solveBtn_Click");

            // a = 3, y1 = 6, V = 4.5 ft/s, K1 = 1.0 (round), K2 = 1 (no skew), K3 = 1.1 (clear water):
            // Fr = 4.5 / sqrt(32.2 * 6) = 0.32375; ys = 2.0 * 1.1 * 3 * (6/3)^0.35 * 0.32375^0.43 = 5.1796
            LocalPierScour pier = fg.Scour.ScourModelList[0].LocalPierS[0];
            Assert.Equal(5.1796, pier.Result.ScourDepth, 3);
            Assert.Equal(86.8 - 5.1796, pier.Result.ScourElevation, 3);
            Assert.Equal("5.18", Convert.ToString(grid.Rows[0].Cells[1].Value));

            var sw = new StringWriter();
            App.Call(fg, "WriteScour", sw);
            Assert.Contains("Scour Depth=5.179", sw.ToString());
        }

        [Fact]
        public void TwoScourCases_AreSavedAndReopenedWithTheirPiers()
        {
            var fg = App.Read(App.Sample);
            fg.Scour.ScourModelList.Add(new ScourModel { Name = "SC2", HydCase = "Q100", LocalPierS = { new LocalPierScour { Pier = "Pier", PierWidth = 4, FlowDepth = 7 } } });
            var reopened = App.SaveAndOpen(fg);
            Assert.Equal(new[] { "Scour Q100|Q100|Pier,3,6", "SC2|Q100|Pier,4,7" }, reopened.Scour.ScourModelList.Select(s =>
                s.Name + "|" + s.HydCase + "|" + string.Join(";", s.LocalPierS.Select(p => p.Pier + "," + p.PierWidth + "," + p.FlowDepth))));
        }

        [Fact]
        public void SolveRules_SkewDebrisColumnsAndWidePier()
        {
            var (fg, form, grid) = OpenSample();
            LocalPierScour pier = fg.Scour.ScourModelList[0].LocalPierS[0];
            double baseDepth = 5.17958;
            Func<double> solve = () => { App.Click(form, "solveBtn_Click"); return pier.Result.ScourDepth; };

            // A single round pier ignores the skew.
            Set(grid, "Hydraulic Skew", "30");
            Assert.Equal(baseDepth, solve(), 3);

            // Pier wall, L/a = 4 at 30°: K2 = (cos 30 + 4 sin 30)^0.65 = 1.98259.
            Set(grid, "Pier Type", "Pier Wall");
            Set(grid, "Pier Length", "12");
            Assert.Equal(baseDepth * 1.98259, solve(), 3);
            Assert.Equal(1.98259, pier.K2, 4);

            // L/a = 20 is taken as 12: K2 = (cos 30 + 12 sin 30)^0.65 = 3.49831.
            Set(grid, "Pier Length", "60");
            Assert.Equal(3.49831, solve() / baseDepth, 4);

            // Skewed multiple columns spaced 5a or more: 1.2 times; at 14 < 15 not.
            // K2 = (cos 30 + 1 sin 30)^0.65 = 1.22475.
            Set(grid, "Pier Type", "Multiple Column");
            Set(grid, "Pier Length", "3");
            Set(grid, "Column Spacing", "15");
            Assert.Equal(baseDepth * 1.22475 * 1.2, solve(), 3);
            Set(grid, "Column Spacing", "14");
            Assert.Equal(baseDepth * 1.22475, solve(), 3);

            // Rectangular debris H = 2, W = 10: ae = (0.79*2*10 + (6 - 0.79*2)*3) / 6 = 4.84333;
            // ys = 2.0 * 1.1 * 4.84333 * (6/4.84333)^0.35 * 0.32375^0.43 = 7.07146.
            Set(grid, "Pier Type", "Single Column");
            Set(grid, "Has Debris", true);
            Set(grid, "Debris Shape", "Rectangular");
            Set(grid, "Debris Height", "2");
            Set(grid, "Debris Width", "10");
            Assert.Equal(7.07146, solve(), 4);
            Assert.Equal(4.84333, pier.DebrisData.EffectivePierWidth, 4);

            // Wide pier a = 10 (y/a = 0.6, a/D50 = 5000, Fr < 1), V/Vc = 4.5/1.8971 >= 1:
            // Kw = 0.6^0.13 * 0.32375^0.25 = 0.70585; ys = 2.0 * 1.1 * 10 * 0.6^0.35 * 0.32375^0.43 * Kw = 7.9961.
            Set(grid, "Has Debris", false);
            Set(grid, "Pier Width", "10");
            Assert.Equal(7.9961, solve(), 3);
            Assert.True(pier.Extra.HasWidePier);
            Assert.Equal(0.70585, pier.Kw, 4);
        }

        [Fact]
        public void RiskEstimate_RunsTrials_ShowsStatisticsAndHistogram()
        {
            var (fg, form, grid) = OpenSample();
            ScourRiskEstimate risk = null;
            string[] stats = null;
            double[] spread = null;
            int count = 0, red = 0;
            bool started = false;
            DateTime deadline = DateTime.Now.AddSeconds(60);

            // Drives the modal risk estimate that Risk Estimate opens: run it, wait for the trials,
            // read the results, close it.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            App.WithDialog(() => App.Click(form, "riskBtn_Click"), () =>
            {
                risk = risk ?? Application.OpenForms.OfType<ScourRiskEstimate>().FirstOrDefault();
                if (risk == null) return false;
                if (!started)
                {
                    started = true;
                    App.Click(risk, "solveBtn_Click");
                    return false;
                }
                if (App.Get<object>(risk, "ScourElevationSortedData") == null && DateTime.Now < deadline) return false;
                if (stats != null)
                {
                    if (App.Get<BackgroundWorker>(risk, "scourRiskBW").IsBusy && DateTime.Now < deadline) return false;
                    spread = new[] { "percentSD", "percentSE" }.Select(n => double.Parse(App.Get<Label>(risk, n).Text)).ToArray();
                    risk.Close();
                    return true;
                }
                stats = new[] { "minSD", "maxSD", "meanSD", "percentSD", "meanSE" }.Select(n => App.Get<Label>(risk, n).Text).ToArray();
                count = App.Get<SRData>(risk, "Data").Count;
                Panel panel = App.Get<Panel>(risk, "histogramPanel");
                using (var bmp = new Bitmap(panel.Width, panel.Height))
                {
                    panel.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                            if (bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
                }
                // A second run with the equation uncertainty spread uniformly from 0.5 to 1.5.
                App.Get<ComboBox>(risk, "eqUncertCombo").SelectedIndex = 1;
                App.Get<TextBox>(risk, "eu1").Text = "0.5";
                App.Get<TextBox>(risk, "eu2").Text = "1.5";
                App.Click(risk, "solveBtn_Click");
                return false;
            });

            // The elevation at the confidence level lies under the depth at that level.
            Assert.True(spread[0] > 6.5);
            Assert.Equal(86.8 - spread[0], spread[1], 1);
            // Constant inputs (the pier's own depth, velocity, skew; uncertainty 1): every trial
            // gives the Solve depth 5.18 and elevation 86.8 - 5.18.
            Assert.Equal(5000, count);
            Assert.Equal(new[] { "5.18", "5.18", "5.18", "5.18", "81.62" }, stats);
            Assert.True(red > 0);
        }
    }
}

/*
 * Hydraulics tab (behind the licence, reached here past the check): the sample's case Q100 solved
 * for WSEL and for flow rate, and Risk Analysis (MonteCarloForm) whose file the scour risk
 * estimate reads back as its depth and velocity samples.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brease1;
using Brease1.Scour;
using Xunit;

namespace Brease.Tests
{
    public class HydraulicsTests
    {
        /// <summary>
        /// Reads the sample, loads the Hydraulics tab and presses Solve.
        /// </summary>
        private static FormGeneral SolvedSample()
        {
            FormGeneral form = App.Read(App.Sample);
            form.LoadHydraulics();
            App.Click(form, "solveButton_Click");
            return form;
        }

        [Fact]
        public void CaseSolvesForWselAndBackForFlowRate()
        {
            FormGeneral form = SolvedSample();
            Channel c = form.ActiveChart.ActiveSection.Hydraulic.Channel;
            double wsel = c.Wsel;
            // Q = 1500 in a channel with its bed at 86.8 and banks near 95.
            Assert.InRange(wsel, 88.0, 95.6);
            Assert.Equal(1500, c.Q, 0);
            Assert.Contains(form.ActiveChart.OverbankedHydraulics, h => h.Name == OverbankType.LOB);

            // Solving for the flow rate at the WSEL shown (two decimals) gives the case's flow back.
            App.Get<ComboBox>(form, "solveHydraulicsCombo").SelectedItem = "Flow Rate";
            App.Click(form, "solveButton_Click");
            c = form.ActiveChart.ActiveSection.Hydraulic.Channel;
            Assert.Equal(Math.Round(wsel, 2), c.Wsel, 6);
            Assert.InRange(c.Q, 1500 * 0.99, 1500 * 1.01);
            Assert.Equal(c.Q, form.ActiveChart.OverbankedHydraulics.Sum(h => h.Q), 3);
            // The report reads one LOB, MC and ROB row per case, from the latest solve.
            Assert.Equal(3, form.cList[0].HydOut.Overbanks.Count);
        }

        [Fact]
        public void SolveKeepsTheSelectedCaseOnTheTab_WithAnotherCaseAfterIt()
        {
            string file = App.SampleCopy();
            File.WriteAllText(file, File.ReadAllText(file).Replace("Hydraulics Cases=1", "Hydraulics Cases=2").Replace("\n#SCOUR DATA#",
                "\nName=QE2\nXS=7/1/2020\nSolve=WSEL\nQ=2500\nWSEL=0\nManning Type=Single Value\nManning Value=0.03\nSlope=0.0015\n"
                + "Overbanks=None\nNormalization Angle=0\nBackWater=0\nXS Split=1\n\nNumber of Manning values=0\n\tBegSta\n\n#SCOUR DATA#"));
            FormGeneral form = App.Read(file);
            form.LoadHydraulics();
            Assert.Equal("Q100", App.Get<ComboBox>(form, "chartHydraulicsCombo").SelectedItem);
            App.Click(form, "solveButton_Click");
            // Q100's section with its two Manning zones, solved; both cases' report charts are rebuilt.
            Chart.InterSection shown = form.ActiveChart.ActiveSection;
            Assert.Equal(("6/15/2018", 2, 1500.0), (shown.Name, shown.Hydraulic.NList.Count, Math.Round(shown.Hydraulic.Channel.Q)));
            Assert.Equal(new[] { "Q100", "QE2" }, form.CaseNames);
            Assert.DoesNotContain(form.ActiveChart, form.CaseChartList);
        }

        [Fact]
        public void FlowRateAtAWselOnAGroundPoint_TakesTheWholeWettedChannel()
        {
            var chart = new Chart(App.Read(App.Sample)) { ActiveSection = new Chart.InterSection() };
            foreach (var (s, e) in new[] { (1050.0, 96.0), (1065, 90), (1090, 85), (1130, 85), (1160, 90), (1175, 96) })
                chart.ActiveSection.Data.Add(new Chart.InterSectionData { Station = s, Elevation = e });
            // The water surface meets the ground at 1065 and 1160 (checked first: a polygon cut there never solves).
            Assert.Equal(95, chart.TopWidth(chart.GetChannelHydraulics(90, chart.ActiveSection)), 6);
            chart.SolveHydraulics(1, 0, 90, 0.0015, 0.03, false, 1, "English", 0, 0);
            Channel c = chart.ActiveSection.Hydraulic.Channel;
            // A = (95 + 40) / 2 * 5 = 337.5, P = 2 * sqrt(25^2 + 5^2) + 40 + 2 * sqrt(30^2 + 5^2) = 95.91,
            // Q = 1.486 / 0.03 * A * (A / P)^(2/3) * 0.0015^(1/2) = 1498.
            Assert.Equal((337.5, 95.91, 1498), (Math.Round(c.Area, 2), Math.Round(c.Wet, 2), Math.Round(c.Q)));
            // Multiple Value roughness with no zones drawn solves with the single value.
            chart.SolveHydraulics(1, 0, 90, 0.0015, 0.03, true, 1, "English", 0, 0);
            Assert.Equal(1498, Math.Round(chart.ActiveSection.Hydraulic.Channel.Q));
        }

        [Fact]
        public void CaseSlopeIsSavedAsEntered()
        {
            string file = App.SampleCopy();
            File.WriteAllText(file, File.ReadAllText(file).Replace("\nSlope=0.002", "\nSlope=0.0015"));
            FormGeneral reopened = App.SaveAndOpen(App.Open(file, false));
            Assert.Equal(0.0015, reopened.cList[0].Slope);
            // Where the decimal separator is a comma, the overbank and Manning rows keep their values.
            reopened = App.SaveAndReadWithDecimalComma(reopened);
            Manning zone = reopened.cList[0].MultipleManningValue[0];
            Assert.Equal((1050.0, 1070.0, 95.6, 0.045), (reopened.cList[0].LeftOverbank.BegSta, reopened.cList[0].LeftOverbank.EndSta, zone.BegEl, zone.Value));
            reopened.Dispose();
        }

        [Fact]
        public void CreateNewAddsANamedCase_AlsoBeforeAnyCrossSection()
        {
            foreach (FormGeneral form in new[] { App.Read(App.Sample), new FormGeneral { SuppressReadErrorDialogs = true } })
            {
                form.LoadHydraulics();
                var combo = App.Get<ComboBox>(form, "chartHydraulicsCombo");
                App.WithDialog(() => combo.SelectedIndex = combo.Items.Count - 1, () =>
                {
                    Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Case");
                    if (prompt == null) return false;
                    prompt.Controls.OfType<TextBox>().Single().Text = "Q50";
                    prompt.DialogResult = DialogResult.OK;
                    return true;
                });
                Assert.Equal("Q50", form.cList.Last().Name);
                Assert.Equal("Q50", combo.SelectedItem);
                form.Dispose();
            }
        }

        [Fact]
        public void TwoLowAreasUnderTheWaterSurface_BothAreWetted()
        {
            var chart = new Chart(App.Read(App.Sample)) { ActiveSection = new Chart.InterSection() };
            foreach (var (s, e) in new[] { (0.0, 100.0), (10, 90), (20, 100), (30, 90), (40, 100) })
                chart.ActiveSection.Data.Add(new Chart.InterSectionData { Station = s, Elevation = e });
            // Each pocket at WSEL 95 is a triangle 10 wide and 5 deep.
            Assert.Equal(new[] { 25.0, 25.0 }, chart.GetHydraulicSection(95, chart.ActiveSection).Select(h => Math.Round(chart.GetArea(h, 0), 6)));
        }

        [Fact]
        public void RiskAnalysisFileFeedsScourRiskEstimate()
        {
            FormGeneral form = SolvedSample();
            string file = Path.Combine(Path.GetTempPath(), "h8-risk-" + Guid.NewGuid().ToString("N") + ".cbz");
            DataAnalyzationList data = null;
            string[][] stats = null;
            App.WithDialog(() => App.Click(form, "estimeRiskBtn_Click"), () =>
            {
                Form mc = Application.OpenForms.OfType<MonteCarloForm>().Single();
                DataGridView inputs = App.Get<DataGridView>(mc, "inputGrid");
                // Flow rate 1200 to 1800 (uniform), the rest constant; Low effort.
                inputs.Rows[0].Cells[1].Value = "Uniform";
                inputs.Rows[0].Cells[2].Value = "1200";
                inputs.Rows[0].Cells[3].Value = "1800";
                App.Click(mc, "runBtn_Click");
                data = App.Get<DataAnalyzationList>(mc, "Data");
                stats = App.Get<DataGridView>(mc, "resultGrid").Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(x => Convert.ToString(x.Value)).ToArray()).ToArray();
                App.Call(mc, "WriteResults", file);
                mc.Close();
                return true;
            });

            Assert.Equal((int)SimulationEffort.Low, data.Count);
            Assert.InRange(data.Min(a => a.FlowRate), 1199, 1300);
            Assert.InRange(data.Max(a => a.FlowRate), 1700, 1801);
            // The pier's depth and velocity follow the flow, and its statistics are shown.
            Assert.True(data.Select(a => a.PierVel[0].Depth).Distinct().Count() > 100);
            Assert.True(data.Select(a => a.PierVel[0].Velocity).Distinct().Count() > 100);
            string[] depthRow = stats.Single(r => r[0] == "Pier Depth");
            Assert.True(double.Parse(depthRow[2]) > double.Parse(depthRow[1]));
            // The chart is left with the case's own solution.
            Assert.Equal(1500, form.ActiveChart.ActiveSection.Hydraulic.Channel.Q, 0);

            // The scour risk estimate loads the file through its own file picker.
            var piers = new LocalPierData();
            piers.AddRange(form.Scour.ScourModelList[0].LocalPierS);
            piers[0].ElevationType = BedElevation.Local;
            var risk = new ScourRiskEstimate(piers, 0);
            App.WithDialog(() => App.Click(risk, "selectFileBtn_Click"), () =>
            {
                Form dialogForm = Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "DialogForm");
                object dialog = App.Get<object>(dialogForm, "owner");
                App.Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                App.Get<Button>(dialog, "openSaveButton").PerformClick();
                return true;
            });
            double[] depths = (double[])App.Call(risk, "GetSamplesFromFile", "depth");
            double[] velocities = (double[])App.Call(risk, "GetSamplesFromFile", "velocity");
            Assert.Equal(data.Count, depths.Length);
            for (int i = 0; i < data.Count; i++)
            {
                Assert.Equal(data[i].PierVel[0].Depth, depths[i], 1e-5);
                Assert.Equal(data[i].PierVel[0].Velocity, velocities[i], 1e-5);
            }
            File.Delete(file);
        }
    }
}

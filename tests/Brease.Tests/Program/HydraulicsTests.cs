/*
 * Hydraulics tab (behind the licence, reached here past the check): the sample's case Q100 solved
 * for WSEL and for flow rate, and Risk Analysis (MonteCarloForm) whose file the scour risk
 * estimate reads back as its depth and velocity samples.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brease1;
using Brease1.Scour;
using Xunit;

namespace Brease.Tests
{
    public class HydraulicsTests
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, All).Invoke(o, args);
        }

        private static T Get<T>(object o, string name)
        {
            // Private fields of a base class are looked up on that class.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return (T)f.GetValue(o);
            }
            return (T)o.GetType().GetProperty(name, All).GetValue(o);
        }

        /// <summary>
        /// Opens the sample as File > Open does, loads the Hydraulics tab and presses Solve.
        /// </summary>
        private static FormGeneral SolvedSample()
        {
            var form = new FormGeneral();
            Call(form, "ReadInCbzFile", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "samples", "example.cbz"));
            form.LoadHydraulics();
            Call(form, "solveButton_Click", null, EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// Runs a timer tick action while a modal dialog opened by <paramref name="open"/> is up.
        /// </summary>
        private static void WithDialog(Action open, Action tick)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) => { timer.Stop(); tick(); };
            timer.Start();
            open();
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
            Get<ComboBox>(form, "solveHydraulicsCombo").SelectedItem = "Flow Rate";
            Call(form, "solveButton_Click", null, EventArgs.Empty);
            c = form.ActiveChart.ActiveSection.Hydraulic.Channel;
            Assert.Equal(Math.Round(wsel, 2), c.Wsel, 6);
            Assert.InRange(c.Q, 1500 * 0.99, 1500 * 1.01);
            Assert.Equal(c.Q, form.ActiveChart.OverbankedHydraulics.Sum(h => h.Q), 3);
        }

        [Fact]
        public void RiskAnalysisFileFeedsScourRiskEstimate()
        {
            FormGeneral form = SolvedSample();
            string file = Path.Combine(Path.GetTempPath(), "h8-risk-" + Guid.NewGuid().ToString("N") + ".cbz");
            DataAnalyzationList data = null;
            string[][] stats = null;
            WithDialog(() => Call(form, "estimeRiskBtn_Click", null, EventArgs.Empty), () =>
            {
                Form mc = Application.OpenForms.OfType<MonteCarloForm>().Single();
                DataGridView inputs = Get<DataGridView>(mc, "inputGrid");
                // Flow rate 1200 to 1800 (uniform), the rest constant; Low effort.
                inputs.Rows[0].Cells[1].Value = "Uniform";
                inputs.Rows[0].Cells[2].Value = "1200";
                inputs.Rows[0].Cells[3].Value = "1800";
                Call(mc, "runBtn_Click", null, EventArgs.Empty);
                data = Get<DataAnalyzationList>(mc, "Data");
                stats = Get<DataGridView>(mc, "resultGrid").Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(x => Convert.ToString(x.Value)).ToArray()).ToArray();
                Call(mc, "WriteResults", file);
                mc.Close();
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
            WithDialog(() => Call(risk, "selectFileBtn_Click", null, EventArgs.Empty), () =>
            {
                Form dialogForm = Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "DialogForm");
                object dialog = Get<object>(dialogForm, "owner");
                Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            });
            double[] depths = (double[])Call(risk, "GetSamplesFromFile", "depth");
            double[] velocities = (double[])Call(risk, "GetSamplesFromFile", "velocity");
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

/*
 * Risk Analysis of a hydraulic case (Monte Carlo). Each uncertain input of the case (flow rate or
 * WSEL, Manning's n, slope, backwater) gets a distribution; every trial solves the case with the
 * chart's own SolveHydraulics and keeps the flow depth and velocity at each pier. The form shows
 * their statistics and a histogram, and saves the trials in the "## RISK ESTIMATE ##" layout that
 * ScourRiskEstimate loads as its depth and velocity samples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.Statistics;
using Soldero;

namespace Brease1
{
    /// <summary>
    /// Each trial writes its sampled values into the chart's active section and re-solves it in
    /// place, so the form shares that section with the main window and restores the case's own
    /// solution after every run.
    /// </summary>
    public class MonteCarloForm : Form
    {
        /// <summary>
        /// List order sets the pier columns in the results grid and the file, and the index into
        /// each trial's PierVel list.
        /// </summary>
        private readonly List<PierStnEle> Piers;
        private readonly Chart chart;
        private readonly HydraulicCases hCase;
        // 1: solve for flow rate (WSEL given), 2: solve for WSEL (flow rate given), as in Solve().
        private readonly int problem;
        /// <summary>
        /// When true, there is one input row per Manning zone in the section's NList instead of one
        /// single n row.
        /// </summary>
        private readonly bool composite;
        /// <summary>
        /// Holds one entry per input grid row, at the same index. It seeds a row's parameters when
        /// its distribution changes, and it is solved before and after every run.
        /// </summary>
        private readonly List<double> baseValues = new List<double>();
        private DataAnalyzationList Data = new DataAnalyzationList();
        /// <summary>
        /// Pairs of a result label and a selector over one trial. The list index equals the row
        /// index in resultGrid, which the histogram uses to find the selected result.
        /// </summary>
        private List<KeyValuePair<string, Func<DataAnalyzation, double>>> Results;

        private ComboBox effortCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 38), Width = 180 };
        private DataGridView inputGrid = new DataGridView { Location = new Point(12, 70), Size = new Size(660, 150) };
        private DataGridView resultGrid = new DataGridView { Location = new Point(12, 290), Size = new Size(660, 170) };
        private Panel histogramPanel = new Panel { Location = new Point(12, 470), Size = new Size(660, 200), BackColor = Color.White };
        private ProgressBar progressBar = new ProgressBar { Location = new Point(12, 252), Size = new Size(500, 20) };
        private Label progressLabel = new Label { Location = new Point(520, 254), AutoSize = true };
        private Button runBtn = new Button { Text = "Run", Location = new Point(330, 36) };
        private Button saveBtn = new Button { Text = "Save Results", Location = new Point(420, 36), Width = 100, Enabled = false };

        public MonteCarloForm(List<PierStnEle> piers, Chart chart, string caseName)
        {
            Piers = piers;
            this.chart = chart;
            // First throws if no case has this name, so the form cannot be built for an unknown
            // case.
            hCase = chart.Brease.cList.First(c => c.Name == caseName);
            // Any Solve text other than "Flow Rate" is treated as solving for WSEL.
            problem = hCase.Solve == "Flow Rate" ? 1 : 2;
            composite = hCase.ManningType == "Multiple Value";

            Text = "Risk Analysis - " + caseName;
            ClientSize = new Size(684, 682);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Controls.Add(new Label { Text = "Hydraulic case " + caseName + ", solved for " + (problem == 1 ? "flow rate" : "WSEL") + "; " + piers.Count + " pier(s).", Location = new Point(12, 12), AutoSize = true });
            Controls.Add(new Label { Text = "Simulation effort", Location = new Point(12, 41), AutoSize = true });
            Controls.Add(new Label { Text = "Constant: value; Uniform: lower, upper; Triangular: lower, mode, upper; Normal, LogNormal: mean, std. dev.", Location = new Point(12, 228), AutoSize = true });
            Controls.AddRange(new Control[] { effortCombo, runBtn, saveBtn, inputGrid, progressBar, progressLabel, resultGrid, histogramPanel });

            // Each enum value, cast to int, is its trial count. The combo keeps Enum.GetValues
            // order, which runBtn_Click relies on to turn SelectedIndex back into a count.
            foreach (SimulationEffort s in Enum.GetValues(typeof(SimulationEffort)))
                effortCombo.Items.Add(s + " (" + (int)s + " trials)");
            effortCombo.SelectedIndex = 0;

            inputGrid.AllowUserToAddRows = false;
            inputGrid.RowHeadersVisible = false;
            inputGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            inputGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Input", ReadOnly = true, FillWeight = 160 });
            var distColumn = new DataGridViewComboBoxColumn { HeaderText = "Distribution" };
            distColumn.Items.AddRange(Enum.GetNames(typeof(Distribution)));
            inputGrid.Columns.Add(distColumn);
            inputGrid.Columns.Add("p1", "Parameter 1");
            inputGrid.Columns.Add("p2", "Parameter 2");
            inputGrid.Columns.Add("p3", "Parameter 3");

            // Rows in the order RunTrial reads them.
            AddInput(problem == 1 ? "WSEL" : "Flow Rate", problem == 1 ? hCase.Wsel : hCase.Q);
            // For example, a composite case solved for WSEL with three zones gets six rows: Flow
            // Rate, three n rows, Slope and Backwater.
            if (composite)
                foreach (Manning n in chart.ActiveSection.Hydraulic.NList)
                    AddInput("Manning's n (" + n.BegSta + " - " + n.EndSta + ")", n.Value);
            else
                AddInput("Manning's n", hCase.SingleManningValue);
            AddInput("Slope", hCase.Slope);
            if (problem == 2) AddInput("Backwater", hCase.BackWater);

            resultGrid.AllowUserToAddRows = false;
            resultGrid.ReadOnly = true;
            resultGrid.RowHeadersVisible = false;
            resultGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            resultGrid.MultiSelect = false;
            resultGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (string h in new[] { "Result", "Minimum", "Maximum", "Mean", "Std. Dev." })
                resultGrid.Columns.Add(h, h);

            // Commits a combo choice at once, so CellValueChanged fires when a distribution is
            // picked rather than when the cell loses focus.
            inputGrid.CurrentCellDirtyStateChanged += (s, e) => inputGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            inputGrid.CellValueChanged += inputGrid_CellValueChanged;
            resultGrid.SelectionChanged += (s, e) => histogramPanel.Invalidate();
            histogramPanel.Paint += histogramPanel_Paint;
            runBtn.Click += runBtn_Click;
            saveBtn.Click += saveBtn_Click;
        }

        private void AddInput(string name, double value)
        {
            baseValues.Add(value);
            inputGrid.Rows.Add(name, Distribution.Constant.ToString(), value.ToString(), "", "");
        }

        /// <summary>
        /// A new distribution starts from the case's value: as the value, the mean or the mode.
        /// </summary>
        private void inputGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only a change in the Distribution column resets the parameters; edits to the
            // parameter cells themselves are left alone.
            if (e.RowIndex < 0 || e.ColumnIndex != 1) return;
            DataGridViewRow row = inputGrid.Rows[e.RowIndex];
            string v = baseValues[e.RowIndex].ToString();
            Distribution d = RowDistribution(row);
            // With a base value of 0.035, Normal or LogNormal gives p1 0.035 (the mean) and
            // Constant gives p1 0.035 (the value). Triangular gives p2 0.035 (the mode), and
            // Uniform leaves every parameter blank.
            row.Cells[2].Value = d == Distribution.Triangular || d == Distribution.Uniform ? "" : v;
            row.Cells[3].Value = d == Distribution.Triangular ? v : "";
            row.Cells[4].Value = "";
        }

        private static Distribution RowDistribution(DataGridViewRow row)
        {
            // Enum.Parse throws on an empty or unknown name, and runBtn_Click's catch reports it.
            return (Distribution)Enum.Parse(typeof(Distribution), Convert.ToString(row.Cells[1].Value));
        }

        private static double Cell(DataGridViewRow row, int i)
        {
            // An empty or unparsable cell yields 0, because TryParse leaves v at 0 when it fails.
            double.TryParse(Convert.ToString(row.Cells[i].Value), out double v);
            return v;
        }

        /// <summary>
        /// count samples of one input row; bad parameters make Math.NET throw.
        /// </summary>
        private static double[] GetSamples(DataGridViewRow row, int count)
        {
            // a, b and c are parameters 1, 2 and 3, read the way the hint label lists them for
            // each distribution.
            double a = Cell(row, 2), b = Cell(row, 3), c = Cell(row, 4);
            IContinuousDistribution dist;
            switch (RowDistribution(row))
            {
                case Distribution.Uniform: dist = new ContinuousUniform(a, b); break;
                // Math.NET takes (lower, upper, mode).
                case Distribution.Triangular: dist = new Triangular(a, c, b); break;
                case Distribution.Normal: dist = new Normal(a, b); break;
                // WithMeanVariance takes the mean and variance of the sampled values themselves,
                // so the standard deviation is squared. For example, sd 0.005 gives a variance of
                // 0.000025.
                case Distribution.LogNormal: dist = LogNormal.WithMeanVariance(a, b * b); break;
                // Constant, and any other name not listed above, repeats parameter 1 count times.
                default: return Enumerable.Repeat(a, count).ToArray();
            }
            double[] samples = new double[count];
            // Each row is sampled independently, so the inputs carry no correlation between them.
            for (int i = 0; i < count; i++) samples[i] = dist.Sample();
            return samples;
        }

        private void runBtn_Click(object sender, EventArgs e)
        {
            // The combo index maps back to the enum value in the same order it was listed, and
            // that value is the trial count.
            int count = (int)(SimulationEffort)Enum.GetValues(typeof(SimulationEffort)).GetValue(effortCombo.SelectedIndex);
            try
            {
                // Commits a value still being typed, so sampling reads it.
                inputGrid.EndEdit();
                // Every sample is drawn before any solve, so bad parameters throw before the first
                // trial runs.
                double[][] samples = inputGrid.Rows.Cast<DataGridViewRow>().Select(r => GetSamples(r, count)).ToArray();
                runBtn.Enabled = false;
                // The first solve with the case's own values also gives the chart its own copy of
                // the Manning zones, so the trials never change the case's list.
                RunTrial(baseValues.ToArray());
                Data = new DataAnalyzationList();
                // Trials run on this thread: SolveHydraulics works on the chart's section, which
                // the main window also paints.
                for (int t = 0; t < count; t++)
                {
                    // Takes column t across all rows, giving one value per input in grid order for
                    // this trial.
                    Data.Add(RunTrial(samples.Select(s => s[t]).ToArray()));
                    // Refreshes about every 1% of trials and on the last one. For example, 1000
                    // trials refresh every 10, and fewer than 100 trials refresh after every one,
                    // because Math.Max keeps the step at least 1.
                    if ((t + 1) % Math.Max(1, count / 100) == 0 || t == count - 1)
                    {
                        // Integer arithmetic, so the bar reaches exactly 100 on the last trial.
                        progressBar.Value = (t + 1) * 100 / count;
                        progressLabel.Text = (t + 1) + "/" + count;
                        // Update repaints now, because the loop blocks the message loop until it
                        // ends.
                        progressBar.Update();
                        progressLabel.Update();
                    }
                }
                ShowStatistics();
                saveBtn.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Leaves the chart with the case's own solution.
                RunTrial(baseValues.ToArray());
                runBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Solves the case once with the input values in grid order and returns the results.
        /// </summary>
        private DataAnalyzation RunTrial(double[] v)
        {
            // The same Hydraulics object is reused by every trial, so Manning zone values are
            // overwritten in place each time.
            Hydraulics hyd = chart.ActiveSection.Hydraulic;
            // Starts at 1 because v[0] is the given flow rate or WSEL.
            int k = 1;
            double man = hCase.SingleManningValue;
            if (composite)
                foreach (Manning n in hyd.NList) n.Value = v[k++];
            else
                man = v[k++];
            double slope = v[k++];
            // Backwater is sampled only when solving for WSEL; otherwise the case's value is
            // passed unchanged.
            double backWater = problem == 2 ? v[k] : hCase.BackWater;
            // v[0] is passed as the flow rate when solving for WSEL, and as the WSEL when solving
            // for flow rate.
            chart.SolveHydraulics(problem, problem == 2 ? v[0] : hCase.Q, problem == 1 ? v[0] : hCase.Wsel, slope, man,
                composite, hCase.XsSplit, chart.Brease.UnitSystem, hCase.Normalization, backWater);

            // Results are read back from the channel that SolveHydraulics just filled.
            Channel c = hyd.Channel;
            var d = new DataAnalyzation
            {
                FlowRate = c.Q,
                LobManning = RegionManning(OverbankType.LOB),
                McManning = RegionManning(OverbankType.MC),
                RobManning = RegionManning(OverbankType.ROB),
                Slope = c.Slope,
                Backwater = backWater,
                Wsel = c.Wsel,
                Velocity = c.Q / c.Area,
                MaxVelocity = c.MaximumVelocity,
                MaxDepth = c.MaximumFlowDepth
            };
            // The pier's velocity is that of the velocity section holding its station, or of its
            // overbank region when the case has no velocity sections; a dry pier gets 0.
            List<HydraulicSection> sections = hyd.HydSections.Count > 1 ? hyd.HydSections : chart.OverbankedHydraulics;
            foreach (PierStnEle p in Piers)
            {
                // Station bounds are inclusive, so a pier on a shared boundary goes to the first
                // matching section in list order.
                HydraulicSection s = sections.FirstOrDefault(h => h.HData.Count > 0 &&
                    p.Station >= h.HData.Min(a => a.Station) && p.Station <= h.HData.Max(a => a.Station));
                // For example, WSEL 102.5 and pier elevation 100 give depth 2.5; elevation 103
                // gives 0.
                d.PierVel.Add(new PierVelocityMc { Name = p.Name, Depth = Math.Max(0, c.Wsel - p.Elevation), Velocity = s?.Velocity ?? 0 });
            }
            return d;
        }

        private double RegionManning(OverbankType type)
        {
            // Returns 0 when the solve produced no region of this type.
            return chart.OverbankedHydraulics.FirstOrDefault(a => a.Name == type)?.Manning ?? 0;
        }

        private void ShowStatistics()
        {
            // This order sets the rows of the results grid; the pier rows are appended after it.
            Results = new List<KeyValuePair<string, Func<DataAnalyzation, double>>>
            {
                new KeyValuePair<string, Func<DataAnalyzation, double>>("WSEL", a => a.Wsel),
                new KeyValuePair<string, Func<DataAnalyzation, double>>("Flow Rate", a => a.FlowRate),
                new KeyValuePair<string, Func<DataAnalyzation, double>>("Maximum Flow Depth", a => a.MaxDepth),
                new KeyValuePair<string, Func<DataAnalyzation, double>>("Channel Velocity", a => a.Velocity),
                new KeyValuePair<string, Func<DataAnalyzation, double>>("Maximum Velocity", a => a.MaxVelocity)
            };
            for (int i = 0; i < Piers.Count; i++)
            {
                // Copies i so each lambda captures its own pier index. The loop variable is
                // shared, and its value is Piers.Count once the loop ends.
                int p = i;
                Results.Add(new KeyValuePair<string, Func<DataAnalyzation, double>>(Piers[p].Name + " Depth", a => a.PierVel[p].Depth));
                Results.Add(new KeyValuePair<string, Func<DataAnalyzation, double>>(Piers[p].Name + " Velocity", a => a.PierVel[p].Velocity));
            }
            resultGrid.Rows.Clear();
            foreach (var r in Results)
            {
                // Each statistic is taken over every trial of the last run.
                var st = new DescriptiveStatistics(Data.Select(r.Value));
                resultGrid.Rows.Add(r.Key, st.Minimum.ToString("0.###"), st.Maximum.ToString("0.###"), st.Mean.ToString("0.###"), st.StandardDeviation.ToString("0.###"));
            }
            histogramPanel.Invalidate();
        }

        /// <summary>
        /// Histogram (20 bins) of the result selected in the results grid.
        /// </summary>
        private void histogramPanel_Paint(object sender, PaintEventArgs e)
        {
            // Draws nothing until a run has produced results and a row is selected.
            if (Results == null || Data.Count == 0 || resultGrid.CurrentRow == null) return;
            var r = Results[resultGrid.CurrentRow.Index];
            double[] values = Data.Select(r.Value).ToArray();
            // For example, values from 2 to 4 give a width of 0.1, so bin i spans 2 + 0.1·i to 2 +
            // 0.1·(i + 1).
            double min = values.Min(), width = (values.Max() - min) / 20;
            var bins = new mcHistogramList();
            for (int i = 0; i < 20; i++)
                bins.Add(new mcHistogram { Start = min + i * width, End = min + (i + 1) * width });
            foreach (double v in values)
                bins[width == 0 ? 0 : Math.Min(19, (int)((v - min) / width))].Magnitude++;

            Graphics g = e.Graphics;
            Font font = Control.DefaultFont;
            float left = 10, bottom = histogramPanel.Height - 20, barWidth = (histogramPanel.Width - 20) / 20f;
            // This is at least 1, because values is non-empty, so the division below is safe from
            // zero.
            int most = bins.Max(b => b.Magnitude);
            for (int i = 0; i < bins.Count; i++)
            {
                // The tallest bin fills the panel height less 25 pixels, leaving room for the
                // title.
                float h = (bottom - 25) * bins[i].Magnitude / most;
                g.FillRectangle(Brushes.SteelBlue, left + i * barWidth, bottom - h, barWidth - 2, h);
            }
            g.DrawString(r.Key + " (" + values.Length + " trials)", font, Brushes.Black, left, 4);
            g.DrawString(bins[0].Start.ToString("0.###"), font, Brushes.Black, left, bottom + 3);
            string end = bins[19].End.ToString("0.###");
            // The end label is right-aligned by subtracting its measured width.
            g.DrawString(end, font, Brushes.Black, histogramPanel.Width - 10 - g.MeasureString(end, font).Width, bottom + 3);
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "C-BrEase Files|*.cbz" };
            if (dialog.ShowDialog() != DialogResult.OK) return;
            // The file is overwritten, not appended to, because the writer opens with append set
            // to false.
            WriteResults(dialog.FileName);
            MessageBox.Show("Data has been successfully saved.");
        }

        /// <summary>
        /// The layout ScourRiskEstimate reads: header, blank, count, blank, column names, then one
        /// row per trial; after "Maximum Flow Depth" come the channel and maximum velocity and a
        /// velocity, depth pair per pier.
        /// </summary>
        private void WriteResults(string file)
        {
            using (var sw = new StreamWriter(file, false))
            {
                sw.WriteLine("## RISK ESTIMATE ##");
                sw.WriteLine("");
                sw.WriteLine("Number of analyzed cases = " + Data.Count);
                sw.WriteLine("");
                sw.WriteLine("Flow Rate, LOB Manning, MC Manning, ROB Manning, Slope, Backwater, WSEL, Maximum Flow Depth, Channel Velocity, Maximum Velocity"
                    + string.Concat(Piers.Select(p => ", " + p.Name + " Velocity, " + p.Name + " Depth")));
                foreach (DataAnalyzation a in Data)
                {
                    // Values follow the header's column order. Each pier is written velocity
                    // first, then depth, to match its header pair.
                    var values = new List<double> { a.FlowRate, a.LobManning, a.McManning, a.RobManning, a.Slope, a.Backwater, a.Wsel, a.MaxDepth, a.Velocity, a.MaxVelocity };
                    foreach (PierVelocityMc p in a.PierVel)
                        values.AddRange(new[] { p.Velocity, p.Depth });
                    // Each value is rounded to 5 decimal places and separated by ", ", as in the
                    // header.
                    sw.WriteLine(string.Join(", ", values.Select(v => Math.Round(v, 5))));
                }
            }
        }
    }
}

/*
 * Drives the hydraulics tab of the main form. It reads case inputs from the text boxes and passes
 * them to the active Chart's SolveHydraulics, then writes the solved flow, WSEL, Manning and
 * output values back into the controls. Each pick in the case combo rebuilds ActiveChart from
 * scratch and loads the HydraulicCases entry in cList at the same index; the combo's last item is
 * reserved for adding a new case. HydraulicValidators, keyed by case name, controls
 * IsFormValidToSolve: a case only reports field errors after its Solve button has been pressed.
 * Paint and mouse handlers point ActiveChart.Panel at their panel before handing drawing and
 * editing to the Chart, and CreateCaseChartListForReport re-solves every case to fill report
 * outputs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Each box is parsed and the parsed value is written back, so the box shows exactly what
        /// the solver received. The solve-mode combo index plus one is passed as the solution mode.
        /// After solving, the channel's Q, Wsel and Manning overwrite the boxes: Q as a whole
        /// number, Wsel with two decimals and Manning with four. For example, a solved Q of 1234.6
        /// shows as 1235.
        /// </summary>
        private void Solve()
        {
            if (ActiveChart == null) return;
            double flowrateAss = ParseToDouble(flowRateTextBox.Text);
            flowRateTextBox.Text = flowrateAss.ToString();
            double wselAss = ParseToDouble(wselTextBox.Text);
            wselTextBox.Text = wselAss.ToString();
            double nAss = ParseToDouble(manningsTextBox.Text);
            manningsTextBox.Text = nAss.ToString();
            double sAss = ParseToDouble(slopeTextBox.Text);
            slopeTextBox.Text = sAss.ToString();
            double norm = ParseToDouble(normalizationTextBox.Text);
            normalizationTextBox.Text = norm.ToString();
            double back = ParseToDouble(backWaterTextBox.Text);
            backWaterTextBox.Text = back.ToString();

            // assign start conditions
            int xsSplittingValue = (int)xsSlices.Value;

            ActiveChart.SolveHydraulics(solveHydraulicsCombo.SelectedIndex + 1, flowrateAss, wselAss, sAss, nAss, multipleManButton.Checked,
                xsSplittingValue, UnitSystem, norm, back);

            // Results come back through the active section's Channel rather than as a return
            // value.
            Channel ch = ActiveChart.ActiveSection.Hydraulic.Channel;
            flowRateTextBox.Text = string.Format("{0:0}", ch.Q);
            wselTextBox.Text = string.Format("{0:0.00}", ch.Wsel);
            manningsTextBox.Text = string.Format("{0:0.0000}", ch.Manning);
        }

        /// <summary>
        /// Resets every TextBox directly inside solveGroupBox to editable black on white, then
        /// locks and greys only txtBox, so at most one box in the group is disabled at a time. The
        /// exact type comparison skips controls that derive from TextBox, and txtBox is changed
        /// even if it sits outside the group.
        /// </summary>
        private void MakeReadOnly(TextBoxBase txtBox)
        {
            foreach (Control t in solveGroupBox.Controls)
            {
                if (t.GetType() != typeof(TextBox))
                    continue;

                var textBox = (TextBox)t;
                textBox.ReadOnly = false;
                textBox.Enabled = true;
                textBox.BackColor = Color.White;
                textBox.ForeColor = Color.Black;
            }
            txtBox.ReadOnly = true;
            txtBox.Enabled = false;
            txtBox.BackColor = Color.LightGray;
            txtBox.ForeColor = Color.Black;
        }

        /// <summary>
        /// ActiveChart.Panel is set before drawing so later mouse handling works against this same
        /// surface. Exceptions from BuildChart are swallowed here, so a failed render does not
        /// escape the paint event.
        /// </summary>
        private void hydraulicsPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ActiveChart == null) return;
            ActiveChart.Panel = hydraulicsPanel;
            try
            {
                ActiveChart.BuildChart(g, hydraulicsPanel);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Paints the chart for the temporary hydraulics panel used during report generation.
        /// Unlike the main panel handler, exceptions from BuildChart propagate.
        /// </summary>
        private void hydraulicsPanelTemp_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ActiveChart == null) return;
            ActiveChart.Panel = hydraulicsPanelTemp;
            ActiveChart.BuildChart(g, hydraulicsPanel);
        }

        /// <summary>
        /// Paints the scour view through the same chart: Panel is set to the temp scour panel while
        /// scourPanelMain is passed to BuildChart.
        /// </summary>
        private void scourPanelTemp_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ActiveChart == null) return;
            ActiveChart.Panel = scourPanelTemp;
            ActiveChart.BuildChart(g, scourPanelMain);
        }

        /// <summary>
        /// Mouse movement is forwarded only while the chart is in Manning, left-overbank or
        /// right-overbank drawing mode. manningsButton_Click and the overbank buttons switch those
        /// modes on.
        /// </summary>
        private void hydraulicsPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (ActiveChart == null) return;
            if (ActiveChart.Mannings || ActiveChart.OverLeft || ActiveChart.OverRight)
            {
                ActiveChart.Panel = hydraulicsPanel;
                ActiveChart.MouseMoving(e);
            }
        }

        /// <summary>
        /// Every mouse press reaches the chart, which decides from its own mode flags what the
        /// click does.
        /// </summary>
        private void hydraulicsPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (ActiveChart == null) return;
            ActiveChart.Panel = hydraulicsPanel;
            ActiveChart.MouseDwn(e);
        }

        private void hydraulicsPanel_CursorChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selection is recorded and recalculation blocked first, so control events raised while a
        /// case loads do not trigger solves. The last item is the add-case entry, and its index is
        /// the next free slot. Inserting at Count - 1 in both cList and the combo therefore keeps
        /// the two lists aligned index for index.
        /// </summary>
        private void chartHydraulicsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectedCaseIndex = chartHydraulicsCombo.SelectedIndex;
            this.AllowedToCalculateHydraulics = false;
            if (chartHydraulicsCombo.SelectedIndex == -1)
                return;

            // handle add newcase selection
            if (chartHydraulicsCombo.SelectedIndex == chartHydraulicsCombo.Items.Count - 1)
            {
                // A null result is handled as cancel below, and the selection falls back to the
                // first case.
                var inputCaseName = Prompt.ShowDialog("Enter a name for the case", "Case");

                // user clicks cancel
                if (inputCaseName == null)
                {
                    chartHydraulicsCombo.SelectedIndex = 0;
                    return;
                }

                // validations
                if (inputCaseName.Trim() == String.Empty)
                {
                    MessageBox.Show("Please enter a valid case name");
                    chartHydraulicsCombo.SelectedIndex = 0;
                    return;
                }

                // update drop down and list of cases
                cList.Insert(chartHydraulicsCombo.Items.Count - 1, CreateCaseWithDefaultValues(inputCaseName));
                // Inserted just before the add-case item, at the same index as the cList entry
                // above, which keeps combo index equal to cList index.
                chartHydraulicsCombo.Items.Insert(chartHydraulicsCombo.Items.Count - 1, inputCaseName);

                // create an exact copy of chart to manipulate
                ActiveChart = new Chart(this);
                // A fresh chart starts on the first cross-section, if any. TempActiveSectionData is a
                // separate list filled with that section's points, so adding or removing entries
                // in it leaves the section's own Data list unchanged.
                ActiveChart.CreateInterSections();
                ActiveChart.ActiveSection = ActiveChart.XSectionList.FirstOrDefault();
                ActiveChart.TempActiveSectionData = new List<Chart.InterSectionData>();
                ActiveChart.TempActiveSectionData.AddRange(ActiveChart.ActiveSection?.Data ?? new List<Chart.InterSectionData>());
                // Selecting the new case raises this handler again with a non-trailing index. That
                // takes the edit path below, which loads the default values and adds the validator
                // entry.
                chartHydraulicsCombo.SelectedIndex = chartHydraulicsCombo.Items.Count - 2;

                // Usually already added by the nested selection event above; the check keeps the
                // key from being added twice.
                if (!this.HydraulicValidators.ContainsKey(inputCaseName))
                    this.HydraulicValidators.Add(inputCaseName, false);

                return;
            }

            // handle edit existing case selection
            var selCase = cList[chartHydraulicsCombo.SelectedIndex];

            // create an exact copy of chart to manipulate
            ActiveChart = new Chart(this);
            // Every case switch builds a new Chart. The form-level rating, velocity, stress and
            // discharge flags are copied onto it so view choices survive the switch.
            ActiveChart.CreateInterSections();
            ActiveChart.IsRatingChartEnabled = IsRatingChartVisible;
            ActiveChart.IsVelocityChecked = IsVelocityVisible;
            ActiveChart.IsStressChecked = IsStressVisible;
            ActiveChart.IsDischargeChecked = IsDischargeVisible;

            // Setting controls here can raise their change events; the recalculating handlers
            // check AllowedToCalculateHydraulics, which is still false at this point. The flag is
            // set afterward, and exactly one recalculation runs with the loaded case.
            PopulateControlsWithCaseData(selCase);
            AllowedToCalculateHydraulics = true;
            // A newly opened case gets a false entry, so IsFormValidToSolve refuses it until
            // solveButton_Click sets the entry to true.
            if (!this.HydraulicValidators.ContainsKey(selCase.Name))
                this.HydraulicValidators.Add(selCase.Name, false);
            RecalculateHydraulics();
        }

        /// <summary>
        /// Makes the chosen section the only visible one and the active one. When recalculation is
        /// allowed, Manning mode is forced back to single value before solving.
        /// </summary>
        private void XSHydraulicsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ActiveChart == null) return;
            ModifyXSectionList(XSHydraulicsCombo.SelectedItem.ToString());
            hydraulicsPanel.Refresh();
            if (AllowedToCalculateHydraulics)
            {
                singleManButton.Checked = true;
                RecalculateHydraulics();
            }
        }

        /// <summary>
        /// Index 0 shows only the WSEL input and clears the backwater text. Index 1 shows flow rate
        /// and backwater and hides WSEL. Any other index leaves the controls as they are.
        /// </summary>
        private void solveHydraulicsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (solveHydraulicsCombo.SelectedIndex)
            {
                // Solve WSEL
                case 0:
                    flowRateLabel.Visible = false;
                    flowRateTextBox.Visible = false;
                    wselLabel.Visible = true;
                    wselTextBox.Visible = true;
                    wselTextBox.Visible = true;
                    labelBackWater.Visible = false;
                    backWaterTextBox.Visible = false;
                    backWaterTextBox.Text = String.Empty;
                    break;
                // Solve Flow rate
                case 1:
                    flowRateLabel.Visible = true;
                    flowRateTextBox.Visible = true;
                    wselLabel.Visible = false;
                    wselTextBox.Visible = false;
                    labelBackWater.Visible = true;
                    backWaterTextBox.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// The two radio handlers set opposite visibility for the Manning button and the Manning
        /// text box. They update these controls even with no chart, and set Composite only when a
        /// chart exists.
        /// </summary>
        private void singleManButton_CheckedChanged(object sender, EventArgs e)
        {
            var isSingleManningEnabled = singleManButton.Checked;
            manningsButton.Visible = !isSingleManningEnabled;
            manningsTextBox.Visible = isSingleManningEnabled;
            if (ActiveChart == null) return;
            ActiveChart.Composite = !isSingleManningEnabled;
        }

        private void multipleManButton_CheckedChanged(object sender, EventArgs e)
        {
            var isMultipleManningEnabled = multipleManButton.Checked;
            manningsButton.Visible = isMultipleManningEnabled;
            manningsTextBox.Visible = !isMultipleManningEnabled;
            if (ActiveChart == null) return;
            ActiveChart.Composite = isMultipleManningEnabled;
        }

        /// <summary>
        /// Restarts Manning drawing. If segments already exist, it removes from the section data
        /// every point that lies within 0.01 of some segment's EndSta and whose station text
        /// matches no first token of a StaElev entry in the matching XList section. It then clears
        /// the segments and turns drawing mode on.
        /// </summary>
        private void manningsButton_Click(object sender, EventArgs e)
        {
            if (ActiveChart == null)
                return;

            try
            {
                if (ActiveChart.ActiveSection.Hydraulic.NList.Count > 0)
                {
                    var manningList = ActiveChart.ActiveSection.Hydraulic.NList;

                    // First throws when no XList entry has a Date equal to the section name. The
                    // catch then skips everything after it, leaving the segments and drawing mode
                    // unchanged.
                    var existingXSection = XList.First(x => x.Date == ActiveChart.ActiveSection.Name);
                    var dataList = ActiveChart.ActiveSection.Data;
                    var indicesToRemove = dataList.SelectMany(pt => manningList,
                                (pt, n) => new { pt, n })
                            .Where(a => Math.Abs(a.n.EndSta - a.pt.Station) < 0.01 &&
                                        !existingXSection.Data.Any(y =>
                                            y.StaElev.Split(Constants.SplitCharacters)[0] == a.pt.Station.ToString()))
                            .Select(a => dataList.IndexOf(a.pt))
                            .ToList();

                    // Indices come out in ascending order of the data points, so each removal
                    // shifts later positions down by one. For example, indices 3 and 7 remove
                    // position 3 and then position 6.
                    int offset = 0;
                    foreach (int i in indicesToRemove)
                    {
                        dataList.RemoveAt(i - offset);
                        offset++;
                    }

                    manningList.Clear();
                }

                ActiveChart.Mannings = true;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Keeps the overbank buttons' enabled state in step with OLeft and ORight visibility on
        /// the active section. An index outside 0 to 3 changes neither but still repaints.
        /// Exceptions, such as having no active chart, are swallowed after whatever button changes
        /// already ran.
        /// </summary>
        private void overBanksComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var overbank = overBanksComboBox.SelectedIndex;
                if (overbank == 0) // no OBs
                {
                    leftOverbankBtn.Enabled = false;
                    rightOverbankBtn.Enabled = false;
                    ActiveChart.ActiveSection.Hydraulic.ORight.IsVisible = false;
                    ActiveChart.ActiveSection.Hydraulic.OLeft.IsVisible = false;
                }
                else if (overbank == 1) // only LOB
                {
                    leftOverbankBtn.Enabled = true;
                    rightOverbankBtn.Enabled = false;
                    ActiveChart.ActiveSection.Hydraulic.ORight.IsVisible = false;
                    ActiveChart.ActiveSection.Hydraulic.OLeft.IsVisible = true;
                }
                else if (overbank == 2) // only ROB
                {
                    leftOverbankBtn.Enabled = false;
                    rightOverbankBtn.Enabled = true;
                    ActiveChart.ActiveSection.Hydraulic.ORight.IsVisible = true;
                    ActiveChart.ActiveSection.Hydraulic.OLeft.IsVisible = false;
                }
                else if (overbank == 3) // both LOB and ROB
                {
                    leftOverbankBtn.Enabled = true;
                    rightOverbankBtn.Enabled = true;
                    ActiveChart.ActiveSection.Hydraulic.ORight.IsVisible = true;
                    ActiveChart.ActiveSection.Hydraulic.OLeft.IsVisible = true;
                }

                hydraulicsPanel.Refresh();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Puts the chart in left-overbank editing mode. The two flags are always set as opposites,
        /// so mouse handling targets one bank at a time.
        /// </summary>
        private void leftOverbankBtn_Click(object sender, EventArgs e)
        {
            ActiveChart.OverLeft = true;
            ActiveChart.OverRight = false;
        }

        private void rightOverbankBtn_Click(object sender, EventArgs e)
        {
            ActiveChart.OverLeft = false;
            ActiveChart.OverRight = true;
        }

        /// <summary>
        /// Runs on slice-count changes. Exactly one slice hides the per-slice velocity, discharge
        /// and stress check boxes; more slices shows them. Values below one do nothing, including
        /// no recalculation.
        /// </summary>
        private void velocityUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (xsSlices.Value >= 1)
            {
                if (xsSlices.Value == 1)
                {
                    ShowHideSlicedCheckbox(false);
                }
                else
                {
                    ShowHideSlicedCheckbox(true);
                }

                if (AllowedToCalculateHydraulics)
                    RecalculateHydraulics();
            }
        }

        /// <summary>
        /// Each overlay toggle is stored both on the chart and in a form-level flag, because charts
        /// rebuilt on a case switch read their initial state from those flags.
        /// </summary>
        private void velocityCheck_Changed(object sender, EventArgs e)
        {
            ActiveChart.IsVelocityChecked = ((CheckBox)sender).Checked;
            IsVelocityVisible = ActiveChart.IsVelocityChecked;
            hydraulicsPanel.Refresh();
        }

        private void dischargeCheck_Changed(object sender, EventArgs e)
        {
            ActiveChart.IsDischargeChecked = ((CheckBox)sender).Checked;
            IsDischargeVisible = ActiveChart.IsDischargeChecked;
            hydraulicsPanel.Refresh();
        }

        private void stressCheck_Changed(object sender, EventArgs e)
        {
            ActiveChart.IsStressChecked = ((CheckBox)sender).Checked;
            IsStressVisible = ActiveChart.IsStressChecked;
            hydraulicsPanel.Refresh();
        }

        /// <summary>
        /// Marks the selected case as validated before checking inputs, so from here on
        /// IsFormValidToSolve reports field errors for it. A valid form is recalculated, and then
        /// every case is re-solved to refresh report outputs and saved charts.
        /// </summary>
        private void solveButton_Click(object sender, EventArgs e)
        {
            if (AllowedToCalculateHydraulics)
            {
                var selCase = cList[chartHydraulicsCombo.SelectedIndex];
                if (!this.HydraulicValidators.ContainsKey(selCase.Name))
                    this.HydraulicValidators.Add(selCase.Name, true);
                else
                    this.HydraulicValidators[selCase.Name] = true;

                if (!IsFormValidToSolve()) //show error messages
                    return;

                RecalculateHydraulics();
                CreateCaseChartListForReport();
            }
        }

        /// <summary>
        /// Collects every sub-item whose name contains "Pier". For each it takes the left station
        /// and the ground elevation at that station, rounded to three decimals. The simulation
        /// dialog then opens modally with the active chart and the selected case name. Any
        /// exception ends the handler without showing the dialog.
        /// </summary>
        private void estimeRiskBtn_Click(object sender, EventArgs e)
        {
            try
            {
                var pierDetails = new List<PierStnEle>();
                foreach (var subItem in SubItemsList)
                {
                    if (subItem.Name.Contains("Pier"))
                    {
                        var pierName = subItem.Name;
                        var pierStation = subItem.LStation;
                        var point = GetStationXSectionIntersection(pierStation);

                        // note: point.Y will be in the unit of currently selected hydraulic input. If it is English, Y will be in ft
                        // if it is in metric, Y will be in meters.
                        var pierElevation = RoundToNDecimalPlace(point.Y, 3);
                        pierDetails.Add(new PierStnEle
                        { Name = pierName, Station = pierStation, Elevation = pierElevation });
                    }
                }

                using (var monteTest = new MonteCarloForm(pierDetails, ActiveChart, chartHydraulicsCombo.SelectedItem.ToString()))
                    monteTest.ShowDialog();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Finds the first ground segment whose start is at or before the station and whose end is
        /// beyond it, then intersects that segment's line with a vertical line at the station.
        /// Example: points (10, 100) and (20, 90) at station 15 give a line pair whose intersection
        /// is (15, 95). If no segment matches, the last segment's line is used, extended to the
        /// station.
        /// </summary>
        private PointF GetStationXSectionIntersection(double station)
        {
            var data = ActiveChart.ActiveSection.Data;
            double sx = 0;
            double ex = 0;
            double sy = 0;
            double ey = 0;
            for (int i = 0; i < data.Count - 1; i++) // don't check for the last point
            {
                sx = data[i].Station;
                ex = data[i + 1].Station;
                sy = data[i].Elevation;
                ey = data[i + 1].Elevation;
                if (station >= sx && station < ex)
                {
                    break;
                }
            }

            var slopeLine = new[] { new PointF((float)sx, (float)sy), new PointF((float)ex, (float)ey) };
            var supportingLine = new[] { new PointF((float)station, 0), new PointF((float)station, 1000) }; // 1000 will be bigger number than any Y-axis in any channel
            var intersection = GetIntersectionPointOfLines(slopeLine, supportingLine); // this point will be in selected input unit
            return intersection;
        }

        /// <summary>
        /// Writes each line as a·x + b·y = c and solves the pair by Cramer's rule. Trace for the
        /// example above: a1 = -10, b1 = -10, c1 = -1100, a2 = 1000, b2 = 0, c2 = 15000,
        /// determinant = 10000, giving x = 15 and y = 95. Parallel or degenerate input gives a zero
        /// determinant and PointF.Empty, which is (0, 0).
        /// </summary>
        private PointF GetIntersectionPointOfLines(PointF[] line1, PointF[] line2)
        {
            // Line AB represented as a1x + b1y = c1
            float x1 = line1[0].X;
            float y1 = line1[0].Y;
            float x2 = line1[1].X;
            float y2 = line1[1].Y;
            float a1 = y2 - y1;
            float b1 = x1 - x2;
            float c1 = a1 * x1 + b1 * y1;

            // Line CD represented as a2x + b2y = c2
            float xx1 = line2[0].X;
            float yy1 = line2[0].Y;
            float xx2 = line2[1].X;
            float yy2 = line2[1].Y;
            float a2 = yy2 - yy1;
            float b2 = xx1 - xx2;
            float c2 = a2 * xx1 + b2 * yy1;

            float determinant = a1 * b2 - a2 * b1;

            if (determinant == 0)
            {
                return PointF.Empty;
            }

            float x = (b2 * c1 - b1 * c2) / determinant;
            float y = (a1 * c2 - a2 * c1) / determinant;
            return new PointF(x, y);
        }

        /// <summary>
        /// Flips the rating-chart view and mirrors the new state into the form flag, so rebuilt
        /// charts keep it. The button text names the view that the next click will show.
        /// </summary>
        private void toggleRatingCurveBtn_Click(object sender, EventArgs e)
        {
            IsRatingChartVisible = !ActiveChart.IsRatingChartEnabled;
            ActiveChart.IsRatingChartEnabled = !ActiveChart.IsRatingChartEnabled;
            if (ActiveChart.IsRatingChartEnabled)
                toggleRatingCurveBtn.Text = "Show Hydraulics";
            else
                toggleRatingCurveBtn.Text = "Show Rating Chart";
            hydraulicsPanel.Refresh();
        }

        /// <summary>
        /// Shows only the section whose Name equals xsDate and makes it active, with a fresh temp
        /// list of its points. If no name matches, every section is hidden and ActiveSection keeps
        /// its previous value.
        /// </summary>
        private void ModifyXSectionList(string xsDate)
        {
            foreach (Chart.InterSection s in ActiveChart.XSectionList)
            {
                if (s.Name == xsDate)
                {
                    s.Visible = true;
                    ActiveChart.ActiveSection = s;
                    ActiveChart.TempActiveSectionData = new List<Chart.InterSectionData>();
                    ActiveChart.TempActiveSectionData.AddRange(s.Data);
                }
                else s.Visible = false;
            }
        }

        /// <summary>
        /// Shows or hides the three per-slice overlay check boxes together.
        /// </summary>
        private void ShowHideSlicedCheckbox(bool IsVisible)
        {
            velocityCheckbox.Visible = IsVisible;
            dischargeCheckbox.Visible = IsVisible;
            stressCheckbox.Visible = IsVisible;
        }

        /// <summary>
        /// Re-solves every stored case on its own new Chart, fills the case's HydOut with rounded
        /// values plus unit labels, and saves the chart under the case name. Cases whose XS matches
        /// no section are skipped. ActiveChart is left holding the chart of the last case
        /// processed.
        /// </summary>
        public void CreateCaseChartListForReport()
        {
            foreach (HydraulicCases item in cList)
            {
                ActiveChart = new Chart(this);
                ActiveChart.CreateInterSections();
                ActiveChart.ActiveSection = ActiveChart.XSectionList.FirstOrDefault(a => a.Name == item.XS);

                if (ActiveChart.ActiveSection == null)
                    continue;

                // The case's stored Manning segments and overbanks are attached before the solid
                // earth is built and the section is solved.
                ActiveChart.ActiveSection.Hydraulic.NList.AddRange(item.MultipleManningValue);
                ActiveChart.ActiveSection.Hydraulic.OLeft = item.LeftOverbank;
                ActiveChart.ActiveSection.Hydraulic.ORight = item.RightOverbank;

                ActiveChart.CreateSolidEarth();
                // The stored Solve text picks the mode: "Flow Rate" gives 1, "WSEL" gives 2, and
                // anything else, including the empty default, gives 3.
                var solutionVia = item.Solve == "Flow Rate" ? 1 : item.Solve == "WSEL" ? 2 : 3;
                var selectedXsAt = ActiveChart.XSectionList.IndexOf(ActiveChart.ActiveSection);
                var flowrate = item.Q;
                var wsel = item.Wsel;
                var slope = item.Slope;
                var manning = item.SingleManningValue;
                var multipleManning = item.ManningType == "Multiple Value";
                var xssplit = item.XsSplit;
                var norm = item.Normalization;
                var back = item.BackWater;

                // update XS date in case of new project
                ModifyXSectionList(item.XS);

                ActiveChart.SolveHydraulics(solutionVia, flowrate, wsel, slope, manning, multipleManning,
                    xssplit, UnitSystem, norm, back);
                // Refresh paints synchronously, so the just-solved chart is drawn through
                // hydraulicsPanelTemp_Paint before its values are read.
                hydraulicsPanelTemp.Refresh();

                item.HydOut.TotalFlowRate =
                    RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Q, 0) + " " + FlowRateUnit;
                item.HydOut.Wsel =
                    RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Wsel, 2) + " " + DistanceUnit;
                item.HydOut.MaximumFlowDepth = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumFlowDepth, 2) + " " + DistanceUnit;
                item.HydOut.MaximumVelocity = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumVelocity, 2) + " " + VelocityUnit;
                item.HydOut.TopWid =
                    RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.TopWid, 1) + " " + DistanceUnit;
                item.HydOut.HydRad =
                    RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.HydRad, 2) + " " + DistanceUnit;
                item.HydOut.Froude =
                    RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Froude, 2).ToString();
                item.HydOut.CriticalDep =
                    RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.CriticalDep, 2) + " " +
                    DistanceUnit;

                // Adds one OBoutput per OverbankType value, in enum order. A type with no computed
                // hydraulics still gets an empty entry, so each region's position in Overbanks is
                // the same for every case.
                item.HydOut.Overbanks.Clear();
                foreach (object obtype in Enum.GetValues(typeof(OverbankType)))
                {
                    var data = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == (OverbankType)obtype);
                    OBoutput obData = new OBoutput();
                    if (data != null)
                    {
                        obData.Q = RoundToNDecimalPlace(data.Q, 0) + " " + FlowRateUnit;
                        obData.AvgVel = RoundToNDecimalPlace(data.Velocity, 2) + " " + VelocityUnit;
                        obData.Area = RoundToNDecimalPlace(data.Area, 0) + " " + AreaUnit;
                        obData.Wet = RoundToNDecimalPlace(data.Wet, 1) + " " + DistanceUnit;
                        obData.Man = RoundToNDecimalPlace(data.Manning, 3).ToString();
                        obData.Depth = RoundToNDecimalPlace(data.HydraulicDepth, 2) + " " + DistanceUnit;
                        obData.Stress = RoundToNDecimalPlace(data.ShearStress, 2) + " " + ShearStressUnit;
                    }

                    item.HydOut.Overbanks.Add(obData);
                }

                ActiveChart.SaveCaseChart(item.Name);
            }
        }

        /// <summary>
        /// Empties the case list and inputs and drops the chart. Handlers above that test
        /// ActiveChart for null then return early until a case is selected again.
        /// </summary>
        public void Delete_All_Hydraulics()
        {
            cList.Clear();
            ClearHydraulicControls();
            chartHydraulicsCombo.Text = string.Empty;
            XSHydraulicsCombo.Text = string.Empty;
            ActiveChart = null;
        }

        /// <summary>
        /// A new case points at the current chart's first section, or at an empty name when XList
        /// has no entries. Every number starts at zero except a split of one slice. Empty
        /// ManningType later loads as multiple-value Manning, because only "Single Value" checks
        /// the single button.
        /// </summary>
        private HydraulicCases CreateCaseWithDefaultValues(string caseName)
        {
            return new HydraulicCases
            {
                Name = caseName,
                XS = XList.Count == 0 ? string.Empty : ActiveChart.XSectionList[0].Name,
                Solve = string.Empty,
                Q = 0,
                Wsel = 0,
                ManningType = string.Empty,
                SingleManningValue = 0,
                MultipleManningValue = new List<Manning>(),
                Slope = 0,
                Overbanks = string.Empty,
                Normalization = 0,
                BackWater = 0,
                XsSplit = 1
            };
        }

        /// <summary>
        /// The section is made active through ModifyXSectionList before NList and the overbanks are
        /// assigned to it. The case's Manning list is assigned itself, not copied into a new list,
        /// so later edits to the section's NList also change the stored case.
        /// </summary>
        private void PopulateControlsWithCaseData(HydraulicCases caseData)
        {
            XSHydraulicsCombo.SelectedItem = caseData.XS;
            ModifyXSectionList(caseData.XS);
            solveHydraulicsCombo.SelectedItem = caseData.Solve;
            flowRateTextBox.Text = caseData.Q.ToString();
            wselTextBox.Text = caseData.Wsel.ToString();
            singleManButton.Checked = caseData.ManningType == "Single Value";
            multipleManButton.Checked = !(singleManButton.Checked);
            manningsTextBox.Text = caseData.SingleManningValue.ToString();
            ActiveChart.Composite = multipleManButton.Checked;
            slopeTextBox.Text = caseData.Slope.ToString();
            overBanksComboBox.SelectedItem = caseData.Overbanks;
            normalizationTextBox.Text = caseData.Normalization.ToString();
            backWaterTextBox.Text = caseData.BackWater.ToString();
            xsSlices.Value = caseData.XsSplit;
            ActiveChart.ActiveSection.Hydraulic.NList = caseData.MultipleManningValue;
            ActiveChart.ActiveSection.Hydraulic.OLeft = caseData.LeftOverbank;
            ActiveChart.ActiveSection.Hydraulic.ORight = caseData.RightOverbank;
        }

        /// <summary>
        /// Stores the active section's Manning list in the selected case. Exceptions, such as no
        /// selection or no chart, are ignored.
        /// </summary>
        public void UpdateManningValuesInList()
        {
            try
            {
                var manningList = ActiveChart.ActiveSection.Hydraulic.NList;
                cList[chartHydraulicsCombo.SelectedIndex].MultipleManningValue = manningList;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Stores the active section's left and right overbank objects in the selected case,
        /// ignoring the same failures.
        /// </summary>
        public void UpdateOverbankValuesInList()
        {
            try
            {
                cList[chartHydraulicsCombo.SelectedIndex].LeftOverbank = ActiveChart.ActiveSection.Hydraulic.OLeft;
                cList[chartHydraulicsCombo.SelectedIndex].RightOverbank = ActiveChart.ActiveSection.Hydraulic.ORight;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Returns false without any message when there are no cases, no chart or section, or when
        /// the case's validator entry is missing or false. Otherwise it checks every field,
        /// collecting all errors through errorProvider1 rather than stopping at the first. WSEL
        /// must be strictly above the section's lowest ground point, so with a minimum of 95.0 a
        /// WSEL of 95.0 fails. Manning and slope must lie strictly between their limits.
        /// </summary>
        public bool IsFormValidToSolve()
        {
            if (cList == null || cList.Count == 0)
                return false;

            if (ActiveChart == null)
                return false;

            if (ActiveChart.ActiveSection == null)
                return false;

            var selCase = cList[chartHydraulicsCombo.SelectedIndex];
            if ((!this.HydraulicValidators.ContainsKey(selCase.Name)) || !this.HydraulicValidators[selCase.Name])
                return false;

            errorProvider1.Clear();
            bool isFormValid = true;
            double minElevation = ActiveChart.ActiveSection.Data.Min(a => a.Elevation); // get min. elevation of crosssection line
            if ((solveHydraulicsCombo.SelectedIndex == 0) && ((string.IsNullOrWhiteSpace(wselTextBox.Text)) || (ParseToDouble(wselTextBox.Text) <= minElevation)))
            {
                errorProvider1.SetError(wselTextBox, "Enter a valid value for WSEL.\n" +
                    "Note: It should be greater than the minimum elevation value of cross-section.\n" +
                    "Minimum elevation value for this case is " + minElevation);
                isFormValid = false;
            }

            if ((solveHydraulicsCombo.SelectedIndex == 1) && ((string.IsNullOrWhiteSpace(flowRateTextBox.Text)) || (ParseToDouble(flowRateTextBox.Text) <= 0)))
            {
                errorProvider1.SetError(flowRateTextBox, "Enter a valid value for Flow Rate.\n" +
                  "Note: It should be greater than 0");
                isFormValid = false;
            }

            if ((singleManButton.Checked) && ((string.IsNullOrWhiteSpace(manningsTextBox.Text)) ||
                (ParseToDouble(manningsTextBox.Text) <= Constants.MinManning) || (ParseToDouble(manningsTextBox.Text) >= Constants.MaxManning)))
            {
                errorProvider1.SetError(manningsTextBox, string.Format("Enter a valid value for Manning.\n" +
                   "Note: It should be greater than {0} and less than {1}", Constants.MinManning, Constants.MaxManning));
                isFormValid = false;
            }

            if ((string.IsNullOrWhiteSpace(slopeTextBox.Text)) || (ParseToDouble(slopeTextBox.Text) <= Constants.MinSlope) || (ParseToDouble(slopeTextBox.Text) >= Constants.MaxSlope))
            {
                errorProvider1.SetError(slopeTextBox, string.Format("Enter a valid value for Slope.\n" +
                     "Note: It should be greater than {0} and less than {1}(corresponds to {2}%)", Constants.MinSlope, Constants.MaxSlope, (Constants.MaxSlope * 100)));
                isFormValid = false;
            }

            // Fails even when the user agrees to draw, since drawing happens after this returns;
            // Solve must then be pressed again.
            if (multipleManButton.Checked && ActiveChart.ActiveSection.Hydraulic.NList.Count == 0)
            {
                if (MessageBox.Show("Draw multiple mannings over the chart?", "Multiple Manning", MessageBoxButtons.YesNo)
                        == DialogResult.Yes)
                {
                    manningsButton.PerformClick();
                }
                else
                {
                    MessageBox.Show("Unable to solve hydraulics. Please either select 'Single Manning' or draw multiple manning on chart.");
                }
                isFormValid = false;
            }


            return isFormValid;
        }

        /// <summary>
        /// Copies the control values into the selected case. SelectedItem?.ToString stores null
        /// when a combo has no selection, and the case index comes straight from the case combo.
        /// </summary>
        public void AssignControlsDataToList()
        {
            if (cList == null || cList.Count == 0)
                return;

            var selCase = cList[chartHydraulicsCombo.SelectedIndex];
            selCase.XS = XSHydraulicsCombo.SelectedItem?.ToString();
            selCase.Solve = solveHydraulicsCombo.SelectedItem?.ToString();
            selCase.Q = ParseToDouble(flowRateTextBox.Text);
            selCase.Wsel = ParseToDouble(wselTextBox.Text);
            selCase.ManningType = singleManButton.Checked ? "Single Value" : "Multiple Value";
            selCase.SingleManningValue = ParseToDouble(manningsTextBox.Text);
            UpdateManningValuesInList();
            selCase.Slope = ParseToDouble(slopeTextBox.Text);
            selCase.Overbanks = overBanksComboBox.SelectedItem?.ToString();
            UpdateOverbankValuesInList();
            selCase.Normalization = ParseToDouble(normalizationTextBox.Text);
            selCase.BackWater = ParseToDouble(backWaterTextBox.Text);
            selCase.XsSplit = ParseToInteger(xsSlices.Value.ToString());
        }

        /// <summary>
        /// Writes the solved channel values to the output labels, then looks up LOB, ROB and MC
        /// results. Each Refresh*Values call receives the matching result, or null when that region
        /// has none.
        /// </summary>
        public void RefreshOutputValues()
        {
            flowRateOutput.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Q, 0) + " " + FlowRateUnit;
            wselOutput.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Wsel, 2) + " " + DistanceUnit;
            maxFlowDepth.Text = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumFlowDepth, 2) + " " + DistanceUnit;
            maxVelocity.Text = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumVelocity, 2) + " " + VelocityUnit;
            topWidth.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.TopWid, 1) + " " + DistanceUnit;
            hydraulicRadius.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.HydRad, 2) + " " + DistanceUnit;
            froudeNumber.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Froude, 2).ToString();
            criticalDepth.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.CriticalDep, 2) + " " + DistanceUnit;

            var dataOfTypeLOB = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == OverbankType.LOB);
            var dataOfTypeROB = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == OverbankType.ROB);
            var dataOfTypeMC = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == OverbankType.MC);

            if (dataOfTypeLOB == null) RefreshLobValues(dataOfTypeLOB);
            else RefreshLobValues(dataOfTypeLOB);

            if (dataOfTypeROB == null) RefreshRobValues(dataOfTypeROB);
            else RefreshRobValues(dataOfTypeROB);

            if (dataOfTypeMC == null) RefreshMcValues(dataOfTypeMC);
            else RefreshMcValues(dataOfTypeMC);
        }
    }
}

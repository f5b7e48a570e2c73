/*
 * Runs the hydraulics tab of the form. Event handlers read the solve inputs from text boxes,
 * combos and up-down controls, keep ActiveChart in step with them, and call its SolveHydraulics
 * and BuildChart. Cases live in cList, whose indices line up with chartHydraulicsCombo's items
 * except the trailing add-case entry. PopulateControlsWithCaseData copies a case into the
 * controls, and AssignControlsDataToList copies the controls back into it.
 * AllowedToCalculateHydraulics and the per-name HydraulicValidators flags decide when
 * recalculation may run. CreateCaseChartListForReport re-solves every case on a fresh Chart for
 * the report, and pier elevations found on the section line are passed to a Monte Carlo dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using System.Runtime.Remoting.Messaging;

namespace Brease1
{
    public partial class FormGeneral
    {
        /// <summary>
        /// Parses each input and writes it back, so every box shows the number actually used. It
        /// then solves, and overwrites the flow, WSEL and Manning boxes with the solved channel
        /// values.
        /// </summary>
        private void Solve()
        {
            // Returning before any parsing leaves every text box untouched while no case chart
            // exists.
            if (ActiveChart == null) return;

            double flowRate = ParseToDouble(flowRateTextBox.Text);
            flowRateTextBox.Text = flowRate.ToString();

            double wsel = ParseToDouble(wselTextBox.Text);
            wselTextBox.Text = wsel.ToString();

            double manningValue = ParseToDouble(manningsTextBox.Text);
            manningsTextBox.Text = manningValue.ToString();

            double slopeValue = ParseToDouble(slopeTextBox.Text);
            slopeTextBox.Text = slopeValue.ToString();

            double normalization = ParseToDouble(normalizationTextBox.Text);
            normalizationTextBox.Text = normalization.ToString();

            double backWater = ParseToDouble(backWaterTextBox.Text);
            backWaterTextBox.Text = backWater.ToString();

            int splitIntoMultipleSectionsValue = (int)xsSlices.Value;
            // The solve mode is the combo index plus one. Index 0 shows the WSEL box and hides the
            // flow-rate box, so it is passed as mode 1; index 1 asks for a flow rate and is passed
            // as mode 2.
            ActiveChart.SolveHydraulics((solveHydraulicsCombo.SelectedIndex + 1), flowRate, wsel, slopeValue, manningValue, multipleManButton.Checked, splitIntoMultipleSectionsValue, UnitSystem, normalization, backWater);

            Channel c = ActiveChart.ActiveSection.Hydraulic.Channel;
            // The format "{0:0}" rounds to a whole number, so a solved Q of 1234.6 appears as
            // "1235". WSEL keeps two decimals and Manning keeps four.
            flowRateTextBox.Text = string.Format("{0:0}", c.Q);
            wselTextBox.Text = string.Format("{0:0.00}", c.Wsel);
            manningsTextBox.Text = string.Format("{0:0.0000}", c.Manning);
        }

        /// <summary>
        /// Enables every control in solveGroupBox whose exact type is TextBox, since subclasses
        /// fail the GetType comparison. Then it greys out and locks only the given box, so at most
        /// one of them stays locked after each call.
        /// </summary>
        private void MakeReadOnly(TextBoxBase txtBox)
        {
            foreach (Control c in solveGroupBox.Controls)
            {
                if (c.GetType() != typeof(TextBox)) continue;

                TextBox t = (TextBox)c;
                t.ReadOnly = false;
                t.Enabled = true;
                t.BackColor = Color.White;
                t.ForeColor = Color.Black;
            }

            txtBox.ReadOnly = true;
            txtBox.Enabled = false;
            txtBox.BackColor = Color.LightGray;
            txtBox.ForeColor = Color.Black;
        }

        #region Chart_Events

        /// <summary>
        /// One Chart serves several panels, so Panel is reassigned before each draw. Any exception
        /// thrown while building the chart is swallowed here, and the panel simply stays undrawn.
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
            }
        }

        /// <summary>
        /// Painting of the off-screen panel is triggered by hydraulicsPanelTemp.Refresh in
        /// CreateCaseChartListForReport while each case is being solved.
        /// </summary>
        private void hydraulicsPanelTemp_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ActiveChart == null) return;
            ActiveChart.Panel = hydraulicsPanelTemp;
            ActiveChart.BuildChart(g, hydraulicsPanel);
        }

        private void scourPanelTemp_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (ActiveChart == null) return;
            ActiveChart.Panel = scourPanelTemp;
            ActiveChart.BuildChart(g, scourPanelMain);
        }

        private void hydraulicsPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (ActiveChart == null) return;
            // Moves are forwarded only while the chart is in Manning-drawing mode or
            // overbank-placing mode. Those flags are set by manningsButton_Click and the two
            // overbank buttons.
            if (ActiveChart.Mannings == false && ActiveChart.OverLeft == false && ActiveChart.OverRight == false) return;
            ActiveChart.Panel = hydraulicsPanel;
            ActiveChart.MouseMoving(e);
        }

        /// <summary>
        /// Mouse-down is always forwarded when a chart exists, whatever drawing mode is active.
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

        #endregion Chart_Events

        #region Solve_GroupBox_Events

        /// <summary>
        /// The last combo item is the add-case entry; any other index is an existing case at the
        /// same index in cList.
        /// </summary>
        private void chartHydraulicsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedCaseIndex = chartHydraulicsCombo.SelectedIndex;
            // The flag stays false while controls are being filled, so handlers that check it,
            // such as the section and slice handlers, do not recalculate part-way through.
            AllowedToCalculateHydraulics = false;
            if (chartHydraulicsCombo.SelectedIndex == -1) return;

            // If Add case is selected
            if (chartHydraulicsCombo.SelectedIndex == chartHydraulicsCombo.Items.Count - 1)
            {
                string caseName = Prompt.ShowDialog("Enter a name for the case", "Case");
                // A cancelled prompt returns null. Both that and a blank name fall back to the
                // first case.
                if (caseName == null)
                {
                    chartHydraulicsCombo.SelectedIndex = 0;
                    return;
                }
                else if (caseName.Trim() == string.Empty)
                {
                    MessageBox.Show("Please enter a valid case name");
                    chartHydraulicsCombo.SelectedIndex = 0;
                    return;
                }
                // Inserting at Items.Count - 1 places the new case just before the add-case entry,
                // in both cList and the combo, which keeps their indices aligned.
                cList.Insert(chartHydraulicsCombo.Items.Count - 1, CreateCaseWithDefaultValues(caseName));
                chartHydraulicsCombo.Items.Insert(chartHydraulicsCombo.Items.Count - 1, caseName);
                ActiveChart = new Chart(this);
                ActiveChart.CreateInterSections();
                ActiveChart.ActiveSection = ActiveChart.XSectionList.FirstOrDefault();
                ActiveChart.TempActiveSectionData = new List<Chart.InterSectionData>();
                // The ?. and ?? guards give an empty working copy when the chart has no
                // intersections.
                ActiveChart.TempActiveSectionData.AddRange(ActiveChart.ActiveSection?.Data ?? new List<Chart.InterSectionData>());
                // After the insert, the new case sits second to last, just above the add-case
                // entry.
                chartHydraulicsCombo.SelectedIndex = chartHydraulicsCombo.Items.Count - 2;
                // Every case gets a false validator entry. Only solveButton_Click sets it to true,
                // and IsFormValidToSolve refuses a case whose entry is not true. Cases with the
                // same name share one entry.
                if (!HydraulicValidators.ContainsKey(caseName))
                    HydraulicValidators.Add(caseName, false);
            }
            else
            {
                HydraulicCases caseData = cList[chartHydraulicsCombo.SelectedIndex];
                ActiveChart = new Chart(this);
                ActiveChart.CreateInterSections();
                // A fresh Chart is built for each case, so the graph options are copied from the
                // form-level flags that the checkbox handlers keep up to date.
                ActiveChart.IsRatingChartEnabled = IsRatingChartVisible;
                ActiveChart.IsVelocityChecked = IsVelocityVisible;
                ActiveChart.IsStressChecked = IsStressVisible;
                ActiveChart.IsDischargeChecked = IsDischargeVisible;
                PopulateControlsWithCaseData(caseData);
                AllowedToCalculateHydraulics = true;
                if (!HydraulicValidators.ContainsKey(caseData.Name))
                    HydraulicValidators.Add(caseData.Name, false);
                RecalculateHydraulics();
            }
        }

        /// <summary>
        /// Shows only the chosen cross-section. While recalculation is allowed, it also switches
        /// back to a single Manning value, because a drawn Manning list belongs to the section that
        /// was active before.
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

        private void solveHydraulicsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only indices 0 and 1 change the layout; any other index leaves the controls as they
            // were. Selecting index 0 also clears the backwater text.
            switch (solveHydraulicsCombo.SelectedIndex)
            {
                case 0:
                    flowRateLabel.Visible = false;
                    flowRateTextBox.Visible = false;
                    wselLabel.Visible = true;
                    wselTextBox.Visible = true;
                    wselTextBox.Visible = true;
                    labelBackWater.Visible = false;
                    backWaterTextBox.Visible = false;
                    backWaterTextBox.Text = string.Empty;
                    break;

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
        /// This handler and multipleManButton_CheckedChanged mirror each other. The Manning button
        /// shows only in composite mode, and the single-value box shows only otherwise.
        /// </summary>
        private void singleManButton_CheckedChanged(object sender, EventArgs e)
        {
            bool enable = singleManButton.Checked;
            manningsButton.Visible = !enable;
            manningsTextBox.Visible = enable;
            if (ActiveChart == null) return;
            ActiveChart.Composite = !enable;
        }

        private void multipleManButton_CheckedChanged(object sender, EventArgs e)
        {
            bool enable = multipleManButton.Checked;
            manningsButton.Visible = enable;
            manningsTextBox.Visible = !enable;
            if (ActiveChart == null) return;
            ActiveChart.Composite = enable;
        }

        /// <summary>
        /// Enters Manning-drawing mode after removing any drawn Manning list. The search for the
        /// section in XList throws when no Date matches, and that exception, like any other, is
        /// swallowed before Mannings is set.
        /// </summary>
        private void manningsButton_Click(object sender, EventArgs e)
        {
            if (ActiveChart == null) return;
            try
            {
                if (ActiveChart.ActiveSection.Hydraulic.NList.Count > 0)
                {
                    List<Manning> nList = ActiveChart.ActiveSection.Hydraulic.NList;
                    Section xs = XList.First(x => x.Date == ActiveChart.ActiveSection.Name);
                    List<Chart.InterSectionData> target = ActiveChart.ActiveSection.Data;

                    // Picks the indices of section points that lie within 0.01 of some Manning
                    // segment's end station and have no exact station match in the original
                    // section data. These are the points that were inserted at Manning boundaries.
                    List<int> ret = target
                        .SelectMany(pt => nList, (pt, n) => new { pt, n })
                        .Where(a => Math.Abs(a.n.EndSta - a.pt.Station) < 0.01 && !(xs.Data.Any(p => p.Station - a.pt.Station == 0)))
                        .Select(a => target.IndexOf(a.pt))
                        .ToList();

                    // Each removal shifts the later points down by one, so t offsets the ascending
                    // indices. With ret = [3, 7], index 3 is removed first and then index 6, which
                    // is the point that was at 7.
                    int t = 0;
                    foreach (int i in ret)
                    {
                        target.RemoveAt((i - t));
                        t++;
                    }

                    nList.Clear();
                }
                ActiveChart.Mannings = true;
            }
            catch (Exception)
            {
            }
        }

        private void overBanksComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 means no overbanks, 1 left only, 2 right only, 3 both. The buttons are
                // enabled before the chart is touched, so their state changes even when a missing
                // chart throws and the exception is swallowed.
                int index = overBanksComboBox.SelectedIndex;
                if (index == 0)
                {
                    leftOverbankBtn.Enabled = false;
                    rightOverbankBtn.Enabled = false;
                    ActiveChart.ActiveSection.Hydraulic.ORight.IsVisible = false;
                    ActiveChart.ActiveSection.Hydraulic.OLeft.IsVisible = false;
                }
                else if (index == 1)
                {
                    leftOverbankBtn.Enabled = true;
                    rightOverbankBtn.Enabled = false;
                    ActiveChart.ActiveSection.Hydraulic.ORight.IsVisible = false;
                    ActiveChart.ActiveSection.Hydraulic.OLeft.IsVisible = true;
                }
                else if (index == 2)
                {
                    leftOverbankBtn.Enabled = false;
                    rightOverbankBtn.Enabled = true;
                    ActiveChart.ActiveSection.Hydraulic.ORight.IsVisible = true;
                    ActiveChart.ActiveSection.Hydraulic.OLeft.IsVisible = false;
                }
                else if (index == 3)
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
            }
        }

        /// <summary>
        /// Exactly one overbank flag is on after either button's click, which turns on mouse-move
        /// forwarding for placing that bank.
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
        /// One slice hides the velocity, discharge and stress checkboxes, and more slices show
        /// them. A value below one changes nothing.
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

        #endregion Solve_GroupBox_Events

        #region Graph_GroupBox_Events

        private void velocityCheck_Changed(object sender, EventArgs e)
        {
            // The form-level copy lets a Chart created later for another case start with the same
            // option. The discharge and stress handlers follow the same pattern.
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

        private void solveButton_Click(object sender, EventArgs e)
        {
            // The validator is set to true before validation runs, because IsFormValidToSolve
            // rejects any case whose entry is not true.
            if (AllowedToCalculateHydraulics)
            {
                HydraulicCases currentHydCase = cList[chartHydraulicsCombo.SelectedIndex];
                if (!HydraulicValidators.ContainsKey(currentHydCase.Name))
                    HydraulicValidators.Add(currentHydCase.Name, true);
                else HydraulicValidators[currentHydCase.Name] = true;
                if (!IsFormValidToSolve())
                    return;
                RecalculateHydraulics();
                // The report charts are rebuilt on a new ActiveChart for every case; the tab keeps
                // the selected case's chart.
                Chart solved = ActiveChart;
                CreateCaseChartListForReport();
                ActiveChart = solved;
            }
        }

        /// <summary>
        /// Collects every substructure item whose name contains "Pier" (a case-sensitive match),
        /// places it at its left station, and reads its elevation on the active section line
        /// rounded to three decimals. Any exception, including a missing chart, is swallowed.
        /// </summary>
        private void estimeRiskBtn_Click(object sender, EventArgs e)
        {
            try
            {
                List<PierStnEle> pierPointsList = new List<PierStnEle>();

                foreach (SubstructureItem si in SubItemsList)
                {
                    if (si.Name.Contains("Pier"))
                    {
                        string name = si.Name;
                        double station = si.LStation;
                        PointF intersectionPoint = GetStationXSectionIntersection(station);
                        double elevation = RoundToNDecimalPlace(intersectionPoint.Y, 3);
                        pierPointsList.Add(new PierStnEle { Name = name, Station = station, Elevation = elevation });
                    }
                }
                // The using block disposes the modal dialog once it closes.
                using (MonteCarloForm mc = new MonteCarloForm(pierPointsList, ActiveChart, chartHydraulicsCombo.SelectedItem.ToString()))
                    mc.ShowDialog();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Get Pier Station Elevation on the XS line
        /// </summary>
        /// <param name="station">Station of the bottom of the pier</param>
        /// <returns>Exact intersection of the pier and XS line</returns>
        private PointF GetStationXSectionIntersection(double station)
        {
            // The pier station is matched to a segment between consecutive section points, and
            // that segment is intersected with a vertical line at the station.
            List<Chart.InterSectionData> data = ActiveChart.ActiveSection.Data;
            double xSecPointbStation = 0, xSecPointeStation = 0;
            double xSecPointbElevation = 0, xSecPointeElevation = 0;

            //Extracting the line between which clamp index falls eg:line = 5th point to 6th point
            for (int i = 0; i < data.Count - 1; i++)
            {
                xSecPointbStation = data[i].Station;
                xSecPointeStation = data[i + 1].Station;
                xSecPointbElevation = data[i].Elevation;
                xSecPointeElevation = data[i + 1].Elevation;
                // A segment includes its start and excludes its end. If no segment matches, for
                // example a station equal to the last point's, the loop ends holding the last
                // segment. With fewer than two points, every coordinate stays 0.
                if (station >= xSecPointbStation && station < xSecPointeStation)
                {
                    break;
                }
            }
            PointF[] xSectionLine = { new PointF((float)xSecPointbStation, (float)xSecPointbElevation), new PointF((float)xSecPointeStation, (float)xSecPointeElevation) };
            // Only the direction of this line matters, because the intersection formula treats
            // both lines as unbounded. 0 and 1000 simply fix it as vertical at the station.
            PointF[] pierLine = { new PointF((float)station, 0), new PointF((float)station, 1000) };
            PointF intersectionPoint = GetIntersectionPointOfLines(xSectionLine, pierLine);
            return intersectionPoint;
        }

        /// <summary>
        /// Calculate intersection point of two lines
        /// </summary>
        /// <param name="line1">Line 1 Points x represents from point and y represents to point of a line</param>
        /// <param name="line2">Line 2 Points x represents from point and y represents to point of a line</param>
        /// <returns>Intersection point of two lines</returns>
        private PointF GetIntersectionPointOfLines(PointF[] line1, PointF[] line2)
        {
            // calculating line1's properties
            float x1 = line1[0].X;
            float y1 = line1[0].Y;
            float x2 = line1[1].X;
            float y2 = line1[1].Y;

            // calculating line2's properties
            float x3 = line2[0].X;
            float y3 = line2[0].Y;
            float x4 = line2[1].X;
            float y4 = line2[1].Y;

            //Using Slope formula
            float a1 = y2 - y1;
            // Each line is written as a*x + b*y = c. For a section segment from (10,100) to
            // (20,90): a1 = -10, b1 = -10, c1 = -1100. For a pier at 15: a2 = 1000, b2 = 0, c2 =
            // 15000.
            float b1 = x1 - x2;
            float c1 = a1 * x1 + b1 * y1;
            float a2 = y4 - y3;
            float b2 = x3 - x4;
            float c2 = a2 * x3 + b2 * y3;

            // Continuing the example, the determinant is 0 - 1000*(-10) = 10000, so x =
            // 150000/10000 = 15 and y = 950000/10000 = 95.
            float determinant = a1 * b2 - a2 * b1;

            // A zero determinant, which includes a degenerate segment whose two points coincide,
            // returns PointF.Empty. The pier elevation then becomes 0.
            if (determinant == 0) //Lines are parallel
                return PointF.Empty;
            else
            {
                float x = (b2 * c1 - b1 * c2) / determinant;
                float y = (a1 * c2 - a2 * c1) / determinant;

                return new PointF(x, y);
            }
        }

        private void toggleRatingCurveBtn_Click(object sender, EventArgs e)
        {
            // The form flag is set from the negated current state first, so it ends up equal to
            // the chart's new state.
            IsRatingChartVisible = !ActiveChart.IsRatingChartEnabled;
            ActiveChart.IsRatingChartEnabled = !ActiveChart.IsRatingChartEnabled;
            if (ActiveChart.IsRatingChartEnabled)
                toggleRatingCurveBtn.Text = "Show Hydraulics";
            else toggleRatingCurveBtn.Text = "Show Rating Chart";

            hydraulicsPanel.Refresh();
        }

        #endregion Graph_GroupBox_Events

        #region Extra_Methods

        /// <summary>
        /// Makes the named intersection visible and active and hides all the others. If no name
        /// matches, every section is hidden and ActiveSection keeps its old value. If several names
        /// match, the last one wins.
        /// </summary>
        private void ModifyXSectionList(string xsDate)
        {
            foreach (Chart.InterSection item in ActiveChart.XSectionList)
            {
                if (item.Name == xsDate)
                {
                    item.Visible = true;
                    ActiveChart.ActiveSection = item;
                    // A new list is used, so adding or removing points in the section's Data later
                    // does not change this working copy.
                    ActiveChart.TempActiveSectionData = new List<Chart.InterSectionData>();
                    ActiveChart.TempActiveSectionData.AddRange(item.Data);
                }
                else
                {
                    item.Visible = false;
                }
            }
        }

        private void ShowHideSlicedCheckbox(bool IsVisible)
        {
            velocityCheckbox.Visible = IsVisible;
            dischargeCheckbox.Visible = IsVisible;
            stressCheckbox.Visible = IsVisible;
        }

        /// <summary>
        ///  Solves every case and saves its chart for the report generation
        /// </summary>
        public void CreateCaseChartListForReport()
        {
            foreach (HydraulicCases item in cList)
            {
                ActiveChart = new Chart(this);
                ActiveChart.CreateInterSections();
                ActiveChart.ActiveSection = ActiveChart.XSectionList.FirstOrDefault(a => a.Name == item.XS);
                if (ActiveChart.ActiveSection == null)
                {
                    continue;
                }
                foreach (var o in item.MultipleManningValue)
                {
                    ActiveChart.ActiveSection.Hydraulic.NList.Add(o);
                }
                ActiveChart.ActiveSection.Hydraulic.OLeft = item.LeftOverbank;
                ActiveChart.ActiveSection.Hydraulic.ORight = item.RightOverbank;
                ActiveChart.CreateSolidEarth();
                // "Flow Rate" maps to mode 1 and "WSEL" to mode 2. Any other text, including the
                // empty default of a new case, maps to 3.
                int solve = item.Solve == "Flow Rate" ? 1 : item.Solve == "WSEL" ? 2 : 3;
                int index = ActiveChart.XSectionList.IndexOf(ActiveChart.ActiveSection);
                double q = item.Q;
                double wsel = item.Wsel;
                double slope = item.Slope;
                double mannings = item.SingleManningValue;
                bool composite = item.ManningType == "Multiple Value";
                int xSplit = item.XsSplit;
                double normal = item.Normalization;
                double backWater = item.BackWater;
                ModifyXSectionList(item.XS);
                ActiveChart.SolveHydraulics(solve, q, wsel, slope, mannings, composite, xSplit, UnitSystem, normal, backWater);
                // Refresh repaints the off-screen panel immediately, drawing this case's solved
                // chart before SaveCaseChart stores it under the case name.
                hydraulicsPanelTemp.Refresh();

                //Assigning Output
                item.HydOut.TotalFlowRate = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Q, 0) + " " + FlowRateUnit;
                item.HydOut.Wsel = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Wsel, 2) + " " + DistanceUnit;
                item.HydOut.MaximumFlowDepth = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumFlowDepth, 2) + " " + DistanceUnit;
                item.HydOut.MaximumVelocity = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumVelocity, 2) + " " + VelocityUnit;
                item.HydOut.TopWid = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.TopWid, 1) + " " + DistanceUnit;
                item.HydOut.HydRad = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.HydRad, 2) + " " + DistanceUnit;
                item.HydOut.Froude = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Froude, 2) + "";
                item.HydOut.CriticalDep = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.CriticalDep, 2) + " " + DistanceUnit;

                // One OBoutput is added for each OverbankType value, in enum order. A type with no
                // solved section gets an empty entry, so list positions always match the enum.
                item.HydOut.Overbanks.Clear();
                foreach (var obtype in Enum.GetValues(typeof(OverbankType)))
                {
                    HydraulicSection obcase = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == (OverbankType)obtype);
                    OBoutput obop = new OBoutput();
                    if (obcase != null)
                    {
                        obop.Q = RoundToNDecimalPlace(obcase.Q, 0) + " " + FlowRateUnit;
                        obop.AvgVel = RoundToNDecimalPlace(obcase.Velocity, 2) + " " + VelocityUnit;
                        obop.Area = RoundToNDecimalPlace(obcase.Area, 0) + " " + AreaUnit;
                        obop.Wet = RoundToNDecimalPlace(obcase.Wet, 1) + " " + DistanceUnit;
                        obop.Man = RoundToNDecimalPlace(obcase.Manning, 3) + "";
                        obop.Depth = RoundToNDecimalPlace(obcase.HydraulicDepth, 2) + " " + DistanceUnit;
                        obop.Stress = RoundToNDecimalPlace(obcase.ShearStress, 2) + " " + ShearStressUnit;
                    }
                    item.HydOut.Overbanks.Add(obop);
                }

                ActiveChart.SaveCaseChart(item.Name);
            }
        }

        /// <summary>
        /// Leaving ActiveChart null makes the paint, mouse and most solve handlers return early
        /// until a case is chosen again.
        /// </summary>
        public void Delete_All_Hydraulics()
        {
            cList.Clear();
            // Scour cases belong to the hydraulic cases; a new form has no list.
            Scour.ScourModelList = null;
            ClearHydraulicControls();
            chartHydraulicsCombo.Text = string.Empty;
            XSHydraulicsCombo.Text = string.Empty;
            ActiveChart = null;
        }

        private HydraulicCases CreateCaseWithDefaultValues(string caseName)
        {
            HydraulicCases h = new HydraulicCases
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
            return h;
        }

        /// <summary>
        /// The reverse of AssignControlsDataToList. The Manning type strings must match the ones
        /// written there. XsSplit must lie within xsSlices' range, or the NumericUpDown setter
        /// throws.
        /// </summary>
        private void PopulateControlsWithCaseData(HydraulicCases caseData)
        {
            XSHydraulicsCombo.SelectedItem = caseData.XS;
            // This runs before the section's Hydraulic members are used at the end, so they belong
            // to the case's cross-section.
            ModifyXSectionList(caseData.XS);
            solveHydraulicsCombo.SelectedItem = caseData.Solve;
            flowRateTextBox.Text = caseData.Q.ToString();
            wselTextBox.Text = caseData.Wsel.ToString();
            singleManButton.Checked = caseData.ManningType == "Single Value";
            multipleManButton.Checked = !singleManButton.Checked;
            manningsTextBox.Text = caseData.SingleManningValue.ToString();
            ActiveChart.Composite = multipleManButton.Checked;
            slopeTextBox.Text = caseData.Slope.ToString();
            overBanksComboBox.SelectedItem = caseData.Overbanks;
            normalizationTextBox.Text = caseData.Normalization.ToString();
            backWaterTextBox.Text = caseData.BackWater.ToString();
            xsSlices.Value = caseData.XsSplit;
            //Pass the existing values after population
            ActiveChart.ActiveSection.Hydraulic.NList = caseData.MultipleManningValue;
            // Setting overBanksComboBox above fires its handler against the overbank objects
            // present at that moment. The case's own objects replace them here.
            ActiveChart.ActiveSection.Hydraulic.OLeft = caseData.LeftOverbank;
            ActiveChart.ActiveSection.Hydraulic.ORight = caseData.RightOverbank;
        }

        /// <summary>
        /// Stores a reference to the section's list in the selected case. A missing chart or an
        /// index of -1 throws, and the swallowed exception leaves the case unchanged.
        /// </summary>
        public void UpdateManningValuesInList()
        {
            try
            {
                List<Manning> mList = ActiveChart.ActiveSection.Hydraulic.NList;
                cList[chartHydraulicsCombo.SelectedIndex].MultipleManningValue = mList;
            }
            catch (Exception)
            {
            }
        }

        public void UpdateOverbankValuesInList()
        {
            try
            {
                cList[chartHydraulicsCombo.SelectedIndex].LeftOverbank = ActiveChart.ActiveSection.Hydraulic.OLeft;
                cList[chartHydraulicsCombo.SelectedIndex].RightOverbank = ActiveChart.ActiveSection.Hydraulic.ORight;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every field check runs even after one fails, so all invalid boxes get their error
        /// markers at once. The early returns set no marker.
        /// </summary>
        public bool IsFormValidToSolve()
        {
            if (cList == null || cList.Count == 0)
                return false;
            else if (ActiveChart == null)
                return false;
            else if (ActiveChart.ActiveSection == null)
                return false;

            HydraulicCases currentHydCase = cList[chartHydraulicsCombo.SelectedIndex];
            if (!HydraulicValidators.ContainsKey(currentHydCase.Name) || !HydraulicValidators[currentHydCase.Name])
                return false;
            errorProvider1.Clear();
            bool valid = true;
            // Enumerable.Min throws on an empty sequence, so the section must have at least one
            // point. With a minimum of 100.5, a WSEL of exactly 100.5 is rejected because the test
            // is <=.
            double min = ActiveChart.ActiveSection.Data.Min(a => a.Elevation);
            if (solveHydraulicsCombo.SelectedIndex == 0 && (string.IsNullOrWhiteSpace(wselTextBox.Text) || ParseToDouble(wselTextBox.Text) <= min))
            {
                errorProvider1.SetError(wselTextBox, "Enter a valid value for WSEL.\nNote: It should be greater than the minimum elevation value of cross-section.\nMinimum elevation value for this case is " + min);
                valid = false;
            }

            if (solveHydraulicsCombo.SelectedIndex == 1 && (string.IsNullOrWhiteSpace(flowRateTextBox.Text) || ParseToDouble(flowRateTextBox.Text) <= 0))
            {
                errorProvider1.SetError(flowRateTextBox, "Enter a valid value for Flow Rate.\nNote: It should be greater than 0");
                valid = false;
            }

            if (singleManButton.Checked && (string.IsNullOrWhiteSpace(manningsTextBox.Text) || ParseToDouble(manningsTextBox.Text) <= Constants.MinManning || ParseToDouble(manningsTextBox.Text) >= Constants.MaxManning))
            {
                errorProvider1.SetError(manningsTextBox, string.Format("Enter a valid value for Manning.\nNote: It should be greater than {0} and less than {1}", Constants.MinManning, Constants.MaxManning));
                valid = false;
            }

            if (string.IsNullOrWhiteSpace(slopeTextBox.Text) || ParseToDouble(slopeTextBox.Text) <= Constants.MinSlope || ParseToDouble(slopeTextBox.Text) >= Constants.MaxSlope)
            {
                // The upper slope limit is shown both as a ratio and, multiplied by 100, as a
                // percent.
                errorProvider1.SetError(slopeTextBox, string.Format("Enter a valid value for Slope.\nNote: It should be greater than {0} and less than {1}(corresponds to {2}%)", Constants.MinSlope, Constants.MaxSlope, Constants.MaxSlope * 100));
                valid = false;
            }

            // Composite mode with no drawn segments always fails validation. Answering Yes only
            // starts drawing mode, so Solve must be pressed again after drawing.
            if (multipleManButton.Checked && ActiveChart.ActiveSection.Hydraulic.NList.Count == 0)
            {
                if (MessageBox.Show("Draw multiple mannings over the chart?", "Multiple Manning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    manningsButton.PerformClick();
                }
                else
                {
                    MessageBox.Show("Unable to solve hydraulics. Please either select 'Single Manning' or draw multiple manning on chart.");
                }

                valid = false;
            }

            return valid;
        }

        #endregion Extra_Methods

        #region Menu_Methods

        /// <summary>
        /// Requires a valid combo index into cList; an index of -1 would throw here, because no try
        /// block surrounds this method. Text fields are stored through ParseToDouble, and the
        /// Manning list and overbanks through the two Update helpers.
        /// </summary>
        public void AssignControlsDataToList()
        {
            if (cList == null || cList.Count == 0) return;
            HydraulicCases currentHydCase = cList[chartHydraulicsCombo.SelectedIndex];
            currentHydCase.XS = XSHydraulicsCombo.SelectedItem?.ToString();
            currentHydCase.Solve = solveHydraulicsCombo.SelectedItem?.ToString();
            currentHydCase.Q = ParseToDouble(flowRateTextBox.Text);
            currentHydCase.Wsel = ParseToDouble(wselTextBox.Text);

            currentHydCase.ManningType = singleManButton.Checked ? "Single Value" : "Multiple Value";
            currentHydCase.SingleManningValue = ParseToDouble(manningsTextBox.Text);
            UpdateManningValuesInList();
            currentHydCase.Slope = ParseToDouble(slopeTextBox.Text);
            currentHydCase.Overbanks = overBanksComboBox.SelectedItem?.ToString();
            UpdateOverbankValuesInList();

            currentHydCase.Normalization = ParseToDouble(normalizationTextBox.Text);
            currentHydCase.BackWater = ParseToDouble(backWaterTextBox.Text);
            // The decimal slice count is converted to text and then parsed back into an integer.
            currentHydCase.XsSplit = ParseToInteger(xsSlices.Value.ToString());
        }

        /// <summary>
        /// Uses the same rounding and units as the report outputs in CreateCaseChartListForReport.
        /// Each overbank pane is refreshed even when no section of that type exists, in which case
        /// its helper receives null.
        /// </summary>
        public void RefreshOutputValues()
        {
            flowRateOutput.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Q, 0) + " " + FlowRateUnit;
            wselOutput.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Wsel, 2) + " " + DistanceUnit;
            maxFlowDepth.Text = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumFlowDepth, 2) + " " + DistanceUnit;
            maxVelocity.Text = Math.Round(ActiveChart.ActiveSection.Hydraulic.Channel.MaximumVelocity, 2) + " " + VelocityUnit;
            topWidth.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.TopWid, 1) + " " + DistanceUnit;
            hydraulicRadius.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.HydRad, 2) + " " + DistanceUnit;
            froudeNumber.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.Froude, 2) + "";
            criticalDepth.Text = RoundToNDecimalPlace(ActiveChart.ActiveSection.Hydraulic.Channel.CriticalDep, 2) + " " + DistanceUnit;

            HydraulicSection lcase = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == OverbankType.LOB);
            HydraulicSection rcase = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == OverbankType.ROB);
            HydraulicSection ccase = ActiveChart.OverbankedHydraulics.FirstOrDefault(a => a.Name == OverbankType.MC);
            if (lcase == null) RefreshLobValues(lcase);
            else RefreshLobValues(lcase);
            if (rcase == null) RefreshRobValues(rcase);
            else RefreshRobValues(rcase);

            if (ccase == null) RefreshMcValues(ccase);
            else RefreshMcValues(ccase);
        }

        #endregion Menu_Methods
    }
}

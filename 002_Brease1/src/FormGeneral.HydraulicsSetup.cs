/*
 * Holds the hydraulics tab's shared chart and unit labels, plus the steps that load, clear and
 * re-solve a hydraulic case. The unit label properties pick English or SI symbols from UnitSystem.
 * LoadHydraulics empties the controls, creates ActiveChart only if needed and fills the
 * cross-section and case combos. RecalculateHydraulics validates, rebuilds the ground, solves,
 * repaints and stores the chart under the selected case name.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        #region Properties
        /// <summary>
        /// Also replaced by the scour tab and the report chart builder, so the case it holds
        /// depends on which of them ran last.
        /// </summary>
        public Chart ActiveChart { get; set; }

        public string DistanceUnit
        {
            // Only the exact text "English" selects English units; any other value, including
            // null, yields the SI symbol. The five properties below follow the same rule.
            get { return UnitSystem == "English" ? "ft" : "m"; }
        }

        public string VelocityUnit
        {
            get { return UnitSystem == "English" ? "ft/s" : "m/s"; }
        }

        public string FlowRateUnit
        {
            get { return UnitSystem == "English" ? "cfs" : "m³/s"; }
        }

        public string ShearStressUnit
        {
            get { return UnitSystem == "English" ? "lb/ft²" : "N/m²"; }
        }

        public string AreaUnit
        {
            get { return UnitSystem == "English" ? "ft²" : "m²"; }
        }

        public string UnitDischargeUnit
        {
            get { return UnitSystem == "English" ? "cfs/ft" : "m²/s"; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This method loads all the hydraulics data so as to paint and process them
        /// </summary>

        public void LoadHydraulics()
        {
            // Clearing first means a call with no cross-sections leaves the case combo holding
            // only "--Create New--". Such a call also returns before hydraulicsPanel's protected
            // DoubleBuffered property is switched on through reflection.
            ClearHydraulicControls();

            if (XList.Count() != 0)
            {
                // ActiveChart is built only when absent, so an existing chart, possibly left by
                // another case, is reused as is.
                if (ActiveChart == null)
                {
                    ActiveChart = new Chart(this);
                    ActiveChart.CreateInterSections();
                }

                foreach (var name in ActiveChart.XSectionList.Select(d => d.Name).ToList())
                {
                    XSHydraulicsCombo.Items.Add(name);
                }
            }
            else
            {
                return;
            }

            if (cList.Count == 0)
            {
                chartHydraulicsCombo.SelectedIndex = -1;
            }
            else
            {
                foreach (HydraulicCases item in cList)
                {
                    // Inserting at Count - 1 keeps "--Create New--" last; for example, cases A and
                    // B give [A, B, --Create New--].
                    chartHydraulicsCombo.Items.Insert(chartHydraulicsCombo.Items.Count - 1, item.Name);
                }

                // SelectedCaseIndex must lie between -1 and the last index, or the ComboBox throws
                // ArgumentOutOfRangeException.
                chartHydraulicsCombo.SelectedIndex = SelectedCaseIndex;
            }

            //Make DoubleBuffered
            typeof(Panel).InvokeMember("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty, null,
                hydraulicsPanel, new object[] { true });
        }

        public void ClearHydraulicControls()
        {
            chartHydraulicsCombo.Items.Clear();
            // "--Create New--" is re-added at once so the case combo always ends with it, which
            // LoadHydraulics relies on when inserting case names ahead of it.
            chartHydraulicsCombo.Items.Add("--Create New--");
            XSHydraulicsCombo.Items.Clear();
            flowRateTextBox.Text = string.Empty;
            wselTextBox.Text = string.Empty;
            manningsTextBox.Text = string.Empty;
            slopeTextBox.Text = string.Empty;
            normalizationTextBox.Text = string.Empty;
            backWaterTextBox.Text = string.Empty;
            xsSlices.Value = 1;
        }

        /// <summary>
        /// This function recalculates the hydraulics values of the current case
        /// </summary>

        private void RecalculateHydraulics()
        {
            //Get the user data first
            bool isFormValid = IsFormValidToSolve();

            // Stops silently when the form fails validation or no solve mode is chosen.
            if (!isFormValid)
                return;

            int combo = solveHydraulicsCombo.SelectedIndex;
            if (combo == -1)
                return;

            //Create the solid earth
            ActiveChart.CreateSolidEarth();

            //Solve the Current case
            Solve();
            // Refresh repaints the panel at once, before the new values are copied into the case
            // and shown.
            hydraulicsPanel.Refresh();

            //Bring the new values in and display
            AssignControlsDataToList();
            // After this refresh, the chart is saved under the selected case's text, so a case
            // must be selected in chartHydraulicsCombo.
            RefreshOutputValues();

            //Save the current XS to the chart list
            ActiveChart.SaveCaseChart(chartHydraulicsCombo.SelectedItem.ToString());
        }

        private void ClearAllSlicedCheckbox()
        {
            velocityCheckbox.Checked = false;
            dischargeCheckbox.Checked = false;
            stressCheckbox.Checked = false;
        }
        #endregion
    }
}

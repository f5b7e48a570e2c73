/*
 * Drives the scour tab. Three combo boxes are filled from the scour case list, the hydraulic cases
 * and the cross-sections; each box's index matches its source list, and the first two end with a
 * special entry ("--Create New--" or "--User Defined--") that the handlers detect as the last
 * index. Choosing a scour case selects its hydraulic case. That selection in turn selects and
 * locks the case's cross-section, which switches ActiveChart to the matching entry of
 * CaseChartList. The Solve button validates the selections, copies the checkbox states into the
 * shared Scour object and opens FormSubScour on it as a modal dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System;
using System.Drawing;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// An item count of 1 means only "--Create New--" exists, so nothing is selected.
        /// Otherwise, selecting index 0 fires scourCaseCombo_SelectedIndexChanged for the first
        /// case.
        /// </summary>
        internal void LoadScour()
        {
            PopulateScourCombos();
            if (scourCaseCombo.Items.Count != 1)
                scourCaseCombo.SelectedIndex = 0;

            ClearAllScourCheckbox();
            // Exceptions are swallowed: a null ActiveChart or an empty CaseChartList leaves
            // ActiveChart as it was.
            try
            {
                ActiveChart.ScourData = Scour;
                if (xSectionCombo.SelectedIndex == -1)
                    ActiveChart = CaseChartList[0];
            }
            catch (Exception) { }
            // Scour.SubstructureData ends up referring to SubItemsList, from which new scour cases
            // take their pier list.
            Scour.SubstructureData = new SubstructureItemsList();
            Scour.SubstructureData = SubItemsList;
        }

        void PopulateScourCombos()
        {
            PopulateScourCases();
            PopulateHydraulicCases();
            PopulateXSections();
        }

        /// <summary>
        /// Combo position i stands for Scour.ScourModelList[i]. A null list makes Select throw; the
        /// exception is caught, leaving only the create entry.
        /// </summary>
        private void PopulateScourCases()
        {
            scourCaseCombo.Items.Clear();
            try
            {
                string[] scourCases = Scour.ScourModelList.Select(a => a.Name).ToArray();
                scourCaseCombo.Items.AddRange(scourCases);
            }
            catch (Exception)
            { }

            scourCaseCombo.Items.Add("--Create New--");
        }

        /// <summary>
        /// Position i stands for cList[i]; the hydraulic case handler relies on this when it reads
        /// cList[selectedIndex].XS.
        /// </summary>
        void PopulateHydraulicCases()
        {
            hydCasesCombo.Items.Clear();

            try
            {
                foreach (HydraulicCases hc in cList)
                    hydCasesCombo.Items.Add(hc.Name);
            }
            catch (Exception) { }

            hydCasesCombo.Items.Add("--User Defined--");
        }

        void PopulateXSections()
        {
            xSectionCombo.Items.Clear();
            // Entries are each section's Date value; the hydraulic case handler picks the
            // cross-section by setting SelectedItem to the case's XS string.
            foreach (Section section in XList)
                xSectionCombo.Items.Add(section.Date);
        }

        void ClearAllScourCheckbox()
        {
            degradationCheck.Checked = false;
            abutmentCheck.Checked = false;
            contractionCheck.Checked = false;
            localPierCheck.Checked = false;
        }

        void ToggleXSectionCombo(bool status)
        {
            xSectionCombo.Enabled = status;
        }

        /// <summary>
        /// Index -1 (a cleared selection) is ignored. The last entry starts a new case, and any
        /// other index loads an existing one.
        /// </summary>
        private void scourCaseCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = scourCaseCombo.SelectedIndex;
            int itemsCount = scourCaseCombo.Items.Count;

            if (selectedIndex == -1)
                return;

            if (selectedIndex == itemsCount - 1)
            {
                string name = Prompt.ShowDialog("Enter a name for the case", "Scour Case");
                // A null result from Prompt.ShowDialog is treated as cancel and resets the
                // selection without a message, while an all-blank name shows a message first.
                if(name == null)
                {
                    scourCaseCombo.SelectedIndex = -1;
                    return;
                }
                if (name.Trim() == string.Empty)
                {
                    MessageBox.Show("Please enter a valid case name");
                    scourCaseCombo.SelectedIndex = -1;
                    return;
                }

                // A new case gets one pier record per substructure item whose Name contains "Pier"
                // (case-sensitive). Each record's width is parsed from ColumnBottomWidth and no
                // other fields are set.
                var piers = Scour.SubstructureData.Where(a=>a.Name.Contains("Pier")).ToList();
                List<Brease1.Scour.LocalPierScour> list = new List<Brease1.Scour.LocalPierScour>();
                for (int i = 0; i < piers.Count; i++)
                {
                    list.Add(new Brease1.Scour.LocalPierScour()
                    {
                        PierWidth = ParseToDouble(piers[i].ColumnBottomWidth),
                        Pier = piers[i].Name
                    });
                }

                var s = new Brease1.Scour.ScourModel
                {
                    Name = name.Trim(),
                    LocalPierS = list
                };
                if (Scour.ScourModelList == null) Scour.ScourModelList = new List<Brease1.Scour.ScourModel>();
                Scour.ScourModelList.Add(s);
                // The name is inserted just before "--Create New--" so that entry stays last. For
                // example, with [A, B, --Create New--] (count 3), the name goes in at 2 and index
                // 2 is then selected. That selection re-enters this handler through the else
                // branch for the new case.
                scourCaseCombo.Items.Insert(itemsCount - 1, name);
                scourCaseCombo.SelectedIndex = scourCaseCombo.Items.Count - 2;
                ActiveChart.SaveScourCaseChart(name);
            }
            else
            {
                // Relies on combo index i matching ScourModelList[i].
                string selectedCase = Scour.ScourModelList[selectedIndex].HydCase;
                hydCasesCombo.SelectedItem = selectedCase;
            }
        }

        private void hydCasesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = hydCasesCombo.SelectedIndex;
            int itemsCount = hydCasesCombo.Items.Count;

            if (selectedIndex == -1)
                return;

            // "--User Defined--" clears the cross-section and unlocks it for manual choice. A
            // named case instead writes its name into the selected scour case and locks the
            // cross-section to the one that case was defined on.
            if (selectedIndex == itemsCount - 1)
            {
                xSectionCombo.SelectedIndex = -1;
                ToggleXSectionCombo(true);
            }
            else
            {
                // Needs a real scour case selected, since scourCaseCombo's index is used directly
                // on ScourModelList.
                if (scourCaseCombo.SelectedIndex != -1)
                    Scour.ScourModelList[scourCaseCombo.SelectedIndex].HydCase = hydCasesCombo.SelectedItem.ToString();
                string selectedXS = cList[selectedIndex].XS;
                ToggleXSectionCombo(false);
                xSectionCombo.SelectedIndex = -1;
                xSectionCombo.SelectedItem = selectedXS;
            }
        }

        private void xSectionCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = xSectionCombo.SelectedIndex;
            if (selectedIndex == -1)
                return;

            // Update the hydraulic case as well
            if (hydCasesCombo.SelectedIndex != hydCasesCombo.Items.Count - 1)
            {
                // CaseChartList is indexed by the hydraulic case's position, so it must stay
                // parallel to cList. The panel is invalidated so that it redraws with the switched
                // chart.
                ActiveChart = CaseChartList[hydCasesCombo.SelectedIndex];
                scourPanelMain.Invalidate();
            }
        }

        /// <summary>
        /// A failed check only shows the message. On success, the four checkbox states and the
        /// current ActiveChart are stored in Scour before the modal FormSubScour opens, and the
        /// panel is repainted once that dialog closes.
        /// </summary>
        private void scourSolveBtn_Click(object sender, EventArgs e)
        {
            Response response = IsScourFormValidToSolve();
            if (!response.IsValid)
            {
                MessageBox.Show(response.Message);
                return;
            }

            Scour.CheckStatus.IsAbutCheck = abutmentCheck.Checked;
            Scour.CheckStatus.IsContCheck = contractionCheck.Checked;
            Scour.CheckStatus.IsDegCheck = degradationCheck.Checked;
            Scour.CheckStatus.IsLocalCheck = localPierCheck.Checked;
            Scour.HydChart = ActiveChart;

            Brease1.Scour.FormSubScour fFormSubScour = new Brease1.Scour.FormSubScour(Scour);
            fFormSubScour.ShowDialog();
            scourPanelMain.Invalidate();
        }

        /// <summary>
        /// Checks run in this order: scour case, hydraulic case, cross-section, then at least one
        /// scour type. The first failure's message is returned.
        /// </summary>
        Response IsScourFormValidToSolve()
        {
            if (scourCaseCombo.SelectedIndex == -1)
                return new Response { IsValid = false, Message = "Please select the scour case." };

            if (hydCasesCombo.SelectedIndex == -1)
                return new Response { IsValid = false, Message = "Please select the hydraulic case." };

            if (xSectionCombo.SelectedIndex == -1)
                return new Response { IsValid = false, Message = "Please select the cross-section." };

            if (!abutmentCheck.Checked && !contractionCheck.Checked && !degradationCheck.Checked && !localPierCheck.Checked)
            {
                return new Response { IsValid = false, Message = "Please check atleast 1 scour.", };
            }

            return new Response { IsValid = true, Message = "Success." };
        }

        /// <summary>
        /// Each paint reconfigures ActiveChart for scour drawing on scourPanelMain. Any exception,
        /// such as one from a null ActiveChart, is swallowed, so painting never throws.
        /// </summary>
        private void scourPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                ActiveChart.Panel = scourPanelMain;
                ActiveChart.IsRatingChartEnabled = false;
                ActiveChart.IsScour = true;
                ActiveChart.BuildChart(g, scourPanelMain);
            }
            catch (Exception) { }
        }
    }
}

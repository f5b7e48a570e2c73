/*
 * Holds the road cross-slope in form state, either as one constant fraction or as a list of
 * station and slope entries in VCSList. It moves that data between the tab's controls, a text
 * project file and slope lookups. AssignCrossSlopeToVariables copies the controls into the shared
 * fields, and LoadCrossSlopeForm copies them back. ReadInCrossSlope and WriteCrossSlope share one
 * line layout, so they must change together. VCSList is kept sorted by station, and only
 * Reorder_VCSList fills the list view from it, so a row index is also the VCSList index that the
 * edit and delete menu items depend on.
 */
using Fenvafen.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        #region Cross Slope Form Controls
        /// <summary>
        /// Shows only the constant-slope group and hides the station list. The box gets the same
        /// position and size as the varying group, so the two occupy the same spot.
        /// </summary>
        private void radioConstantCrossSlope_CheckedChanged(object sender, EventArgs e)
        {
            ToggleSlopeRadio(true, false);
            listViewVariableCrossSlope.Visible = false;
            MoveAndResizeBox(gboxConstantCrossSlope, 206, 92, 344, 377);
        }
        /// <summary>
        /// Shows the varying group, and shows the station list only when VCSList already has
        /// entries (see ToggleSlopeRadio). The list is placed to the right of the input box.
        /// </summary>
        private void radioVaryingCrossSlope_CheckedChanged(object sender, EventArgs e)
        {
            ToggleSlopeRadio(false, true);
            MoveAndResizeBox(gboxVaryingCrossSlope, 206, 92, 344, 377);
           MoveAndResizeBox(listViewVariableCrossSlope, 572, 92, 192, 377);
        }
        /// <summary>
        /// Unchecking both radio buttons leaves no type chosen in the form; the stored type,
        /// distance and slope go back to a new form's values too.
        /// </summary>
        public void Delete_All_CrossSlopeValues()
        {
            ClearControlsText(tabCrossSlope.Controls);
            VCSList.Clear();
            editingSlope = null;
            listViewVariableCrossSlope.Items.Clear();
            radioConstantCrossSlope.Checked = false;
            radioVaryingCrossSlope.Checked = false;
            CrossSlopeType = null;
            CrossSlopeHorizDist = ConstCrossSlope = 0;
        }
        private void deleteCrossSlopeEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The focused row index is used directly as the VCSList index. This holds because
            // Reorder_VCSList builds the rows in VCSList order, and the re-sort afterwards
            // rebuilds the rows.
            ListViewItem item = listViewVariableCrossSlope.FocusedItem;
            VCSList.RemoveAt(item.Index);
            Reorder_VCSList();
        }
        private void editCrossSlopeEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem item = listViewVariableCrossSlope.FocusedItem;
            // Only remembers the entry being edited. The old entry is removed from VCSList when
            // the edited values are saved in AssignCrossSlopeToVariables.
            editingSlope = VCSList[item.Index];
            tbVaryCrossSlopeStation.Text = listViewVariableCrossSlope.FocusedItem.SubItems[0].Text;
            tbVaryCrossSlope.Text = listViewVariableCrossSlope.FocusedItem.SubItems[1].Text;
            btnSaveCrossSlope.Text = "Update Cross Slope";
        }
        private void btnSaveCrossSlope_Click(object sender, EventArgs e)
        {
            // Restores the button's save caption here, before AssignCrossSlopeToVariables clears
            // editingSlope.
            if (editingSlope != null) { btnSaveCrossSlope.Text = "Save Cross Slope Values"; }
            listViewVariableCrossSlope.Visible = true;
            AssignCrossSlopeToVariables();
            ClearVaryingBoxes();
        }
        private void tbVaryCrossSlopeStation_Validated(object sender, EventArgs e)
        {
            // Stations are shown in formatted form. UnformatStationString turns them back into
            // plain numbers before they are converted on save.
            tbVaryCrossSlopeStation.Text = FormatStationString(tbVaryCrossSlopeStation.Text);
        }
        #endregion
        private void LoadCrossSlopeForm()
        {
            tbCSHorizDist.Text = CrossSlopeHorizDist.ToString();
            // Constant is checked first as the default, so a type string other than the two known
            // ones still opens on the constant group.
            radioConstantCrossSlope.Checked = true;

            if (CrossSlopeType == "Constant")
            {
                // ConstCrossSlope is stored as a fraction and shown as a percent, so 0.02 displays
                // as 2.
                tbConstantCrossSlope.Text = (ConstCrossSlope * 100).ToString();
            }
            else if (CrossSlopeType == "Varying Cross Slope")
            {
                radioConstantCrossSlope.Checked = false;
                radioVaryingCrossSlope.Checked = true;
                // Re-sorting here also refills the list view from VCSList.
                if (VCSList.Count > 0) { listViewVariableCrossSlope.Visible = true; Reorder_VCSList(); }
                ClearVaryingBoxes();

            }
        }
        private void AssignCrossSlopeToVariables()
        {
            // An empty horizontal distance is stored as 0. The distance is saved on every call,
            // whichever type is selected.
            CrossSlopeHorizDist = (tbCSHorizDist.Text == "") ? 0 : Convert.ToDouble(tbCSHorizDist.Text);

            if (radioConstantCrossSlope.Checked)
            {
                // If CheckControlsText returns true, the save stops here; only the horizontal
                // distance has been changed by then.
                if (CheckControlsText(gboxConstantCrossSlope.Controls, true)) return;

                CrossSlopeType = "Constant";
                // The value is entered as a percent and stored as a fraction, so 2.5 becomes
                // 0.025.
                ConstCrossSlope = Convert.ToDouble(tbConstantCrossSlope.Text) / 100;

            }
            else
            {
                // The input boxes are checked while the list is empty or a station is entered. With
                // entries already present, the button can be pressed with blank boxes to set the type without
                // adding an entry, because a blank station skips the add below.
                if (listViewVariableCrossSlope.Items.Count == 0 || tbVaryCrossSlopeStation.Text != "")
                    if (CheckControlsText(gboxVaryingCrossSlope.Controls, true)) return;
                CrossSlopeType = "Varying Cross Slope";

                string newStation = UnformatStationString(tbVaryCrossSlopeStation.Text);
                if (newStation != "")
                {
                    VaryingCrossSlope newVCS = new VaryingCrossSlope(Convert.ToDouble(newStation), Convert.ToDouble(tbVaryCrossSlope.Text), "percent");
                    // An edit drops the old entry and adds a new one instead of changing it in
                    // place. The re-sort then puts the replacement at its station's position.
                    if (editingSlope != null) VCSList.Remove(editingSlope);
                    editingSlope = null;
                    VCSList.Add(newVCS); Reorder_VCSList();
                }
            }
        }
        public void ToggleSlopeRadio(bool a, bool b)
        {
            gboxConstantCrossSlope.Visible = a;
            gboxVaryingCrossSlope.Visible = b;
            // The station list is only ever shown here, never hidden; the constant-slope handler
            // hides it separately.
            if (b && VCSList.Count > 0) listViewVariableCrossSlope.Visible = true;
        }
        private void ClearVaryingBoxes()
        {
            ClearControlsText(gboxVaryingCrossSlope.Controls);
        }
        /// <summary>
        /// Returns 0 when CrossSlopeType is neither known string, for example after a reset with no
        /// type saved. For the varying type, the evaluator receives a null constant slope and the
        /// converted station list.
        /// </summary>
        public double GetCrossSlope(double currentStation)
        {
            if (CrossSlopeType == "Constant")
            {
                return ConstCrossSlope;
            }
            else if (CrossSlopeType == "Varying Cross Slope")
            {
                return CrossSlopeEvaluator.GetSlope((Fenvafen.Core.Models.ConstantCrossSlope)null, GetCoreVaryingCrossSlopes(), currentStation);
            }
            return 0;
        }
        private void Reorder_VCSList()
        {
            // Each swap of an out-of-order neighbour pair restarts the scan from the front, and
            // the loop ends after a full pass with no swap. For stations 200, 100, 150: the first
            // swap gives 100, 200, 150, the next pass swaps to 100, 150, 200, and the following
            // pass finds nothing. With fewer than two entries the for loop never runs and sorted
            // stays false.
            int items = VCSList.Count;
            bool sorted = false;
            do
            {
                for (int i = 0; i < items - 1; i++)
                {
                    sorted = false;
                    if (Convert.ToDouble(UnformatStationString(VCSList[i + 1].Station.ToString())) < Convert.ToDouble(UnformatStationString(VCSList[i].Station.ToString())))
                    {
                        VCSList.Swap(VCSList, i, i + 1);
                        sorted = true;
                        break;
                    }
                }
            }
            while (sorted);

            // The rows are rebuilt in sorted order, which keeps each row index equal to its
            // VCSList index.
            listViewVariableCrossSlope.Items.Clear();
            foreach (VaryingCrossSlope item in VCSList)
            {
                ListViewItem eachItem = new ListViewItem(FormatStationString(Convert.ToString(item.Station)));
                eachItem.SubItems.Add(item.Percent.ToString());
                // An entry with no unit and a nonzero slope of magnitude at most 1 gets a tooltip.
                // ReadInCrossSlope produces a null unit when a line's third field is missing or
                // not a known unit.
                if (item.Unit == null && item.Slope != 0 && Math.Abs(item.Slope) <= 1)
                    eachItem.ToolTipText = "Legacy stored slope: " + item.Slope.ToString() + ". Displayed as its effective percentage. Edit to correct.";
                listViewVariableCrossSlope.ShowItemToolTips = true;
                listViewVariableCrossSlope.Items.Add(eachItem);
            }
        }

        private void WriteCrossSlope(StreamWriter sw)
        {
            // The block is written as: a blank line, a marker line, the horizontal distance, the
            // type, and then either the constant value or a count, a header line and one
            // "station,slope[,unit]" line per entry. ReadInCrossSlope reads back in this order.
            sw.WriteLine("");
            sw.WriteLine("#CROSS SLOPE DATA#");
            sw.WriteLine("Cross Slope Horizontal Distance=" + CrossSlopeHorizDist.ToString());
            sw.WriteLine("Cross Slope Type=" + CrossSlopeType);

            switch (CrossSlopeType)
            {
                case "Constant":
                    sw.WriteLine("Constant Cross Slope=" + ConstCrossSlope.ToString());
                    break;

                case "Varying Cross Slope":
                    int numVaryingPoints = VCSList.Count;
                    sw.WriteLine("Number of Cross Slope Pts=" + numVaryingPoints.ToString());

                    sw.WriteLine("Sta, Slope");
                    foreach (VaryingCrossSlope s in VCSList)
                    {
                        // The slope is written with the round-trip "R" format in the invariant
                        // culture, so ReadInCrossSlope's invariant parse gets back the same double
                        // in any locale.
                        double storedSlope = s.Slope;
                        string storedUnit = s.Unit;
                        // Small percentages are written as ratios.
                        if (storedUnit == "percent" && Math.Abs(storedSlope) <= 1) { storedSlope = s.Ratio; storedUnit = "ratio"; }
                        // The unit field is left off entirely when the entry has no unit, and
                        // ReadInCrossSlope reads such a line back with a null unit.
                        sw.WriteLine(FormatStationString(s.Station.ToString()) + "," + storedSlope.ToString("R", CultureInfo.InvariantCulture) + ((storedUnit != null) ? "," + storedUnit : ""));
                    }
                    break;
            }

        }
        private void ReadInCrossSlope(StreamReader sr, string val)
        {
            // Clearing first means a loaded file replaces any existing entries and any pending
            // edit instead of adding to them.
            VCSList.Clear(); listViewVariableCrossSlope.Items.Clear();
            editingSlope = null;
            // val is the value after "=" on the horizontal-distance line, which the caller has
            // already read. The next line must be the type line.
            CrossSlopeHorizDist = Convert.ToDouble(val);
            _readLine = sr.ReadLine();
            string[] split = _readLine.Split('=');
            CrossSlopeType = split[1];

            switch (CrossSlopeType)
            {
                case "Constant":
                    _readLine = sr.ReadLine();
                    split = _readLine.Split('=');
                    ConstCrossSlope = Convert.ToDouble(split[1]);
                    listViewVariableCrossSlope.Visible = false;
                    break;

                case "Varying Cross Slope":
                    _readLine = sr.ReadLine();
                    split = _readLine.Split('=');
                    int Number_CSPoints = Convert.ToInt32(split[1]);
                    // Skips the "Sta, Slope" header line written by WriteCrossSlope.
                    _readLine = sr.ReadLine();
                    for (int i = 0; i < Number_CSPoints; i++)
                    {
                        _readLine = sr.ReadLine();
                        split = _readLine.Split(',');
                        string station = UnformatStationString(split[0]);
                        double slope = double.Parse(split[1], CultureInfo.InvariantCulture);
                        // A third field is kept only if it is exactly "percent" or "ratio" after
                        // trimming. Anything else, or no third field, gives a null unit.
                        VCSList.Add(new VaryingCrossSlope(Convert.ToDouble(station), slope, (split.Length > 2 && (split[2].Trim() == "percent" || split[2].Trim() == "ratio")) ? split[2].Trim() : null));
                    }
                    // The file may list entries in any order, so sorting here restores the station
                    // order that the list view relies on.
                    Reorder_VCSList();
                    listViewVariableCrossSlope.Visible = true;
                    break;
            }
        }
    }
}

/*
 * Drives the vertical alignment tab, where the user picks one of three alignment kinds and enters
 * its data. The radio handlers lay out the panel and set Alignment.TypeOfAlignment to 1, 2 or 3.
 * AssignVerticalAlignmentFormToVariables reads that number to copy the matching text boxes into
 * LGrade, CGrade or VertCurveList. For vertical curves, the combo box lists curve numbers plus any
 * unsaved new entry. VIndex and currentVCIndex track the selected curve, and FillListView mirrors
 * VertCurveList in the list view in the same order. LoadVerticalAlignmentForm performs the reverse
 * copy, from stored values back into the controls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Shows the panel sized for the single Level elevation box and records alignment kind 1.
        /// AssignVerticalAlignmentFormToVariables uses kind 1 to read tbLevelElevation.
        /// </summary>
        private void radioLevel_CheckedChanged(object sender, EventArgs e)
        {
            pnlAlignment.Visible = true;
            HideShowVerticalAlignment();
            MoveAndResizeBox(pnlAlignment, 200, 110, 330, 130);
            MoveAndResizeBox(gboxLevel, 10, 10, 310, 110);
            Alignment.TypeOfAlignment = 1;
        }

        /// <summary>
        /// Resets the tab to no selected alignment kind and zeroes the level and constant-grade
        /// values. Only the list view of curves is emptied here, not VertCurveList itself.
        /// </summary>
        public void Delete_All_VerticalAlignment()
        {
            ClearControlsText(tabVerticalAlignment.Controls);
            listViewVCs.Items.Clear();
            radioConstantGrade.Checked = false;
            radioLevel.Checked = false;
            radioVerticalCurves.Checked = false;
            LGrade.Elevation = 0;
            CGrade.Elevation = 0;
            CGrade.Station = 0;
            CGrade.Grade = 0;
        }

        /// <summary>
        /// Works like the Level handler but for constant grade, kind 2, with a taller panel for
        /// station, elevation and grade.
        /// </summary>
        private void radioConstantGrade_CheckedChanged(object sender, EventArgs e)
        {
            HideShowVerticalAlignment();
            pnlAlignment.Visible = true;
            MoveAndResizeBox(pnlAlignment, 200, 110, 330, 235);
            MoveAndResizeBox(gboxConstantGrade, 10, 10, 310, 215);
            Alignment.TypeOfAlignment = 2;
        }

        private void radioVerticalCurves_CheckedChanged(object sender, EventArgs e)
        {
            SetupVerticalCurves();
            // Lists the stored curve numbers, or a placeholder for the first curve when none exist.
            FillVerticalCurveNumbers();
            // FillVerticalCurveNumbers leaves at least one item, so index 0 always exists. The
            // selection change runs comboVerticalCurveNumber_SelectedIndexChanged, which loads
            // curve 1 or clears the fields.
            comboVerticalCurveNumber.SelectedIndex = 0;
            Alignment.TypeOfAlignment = 3;
        }

        private void tbCGStation_Validated(object sender, EventArgs e)
        {
            // Rewrites the entry in the form FormatStationString produces. UnformatStationString
            // reverses this before the station is parsed as a number.
            tbCGStation.Text = FormatStationString(tbCGStation.Text);
        }

        private void tbBVCStation_Validated(object sender, EventArgs e)
        {
            tbBVCStation.Text = FormatStationString(tbBVCStation.Text);
        }

        private void tbEVCStation_Validated(object sender, EventArgs e)
        {
            tbEVCStation.Text = FormatStationString(tbEVCStation.Text);
        }

        private void tbCGGrade_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the BVC/EVC fields first, then appends the next number (item count + 1) and
        /// selects it. Example: with items 1 and 2 listed, item 3 is added and selected. The combo
        /// box then has more items than VertCurveList has curves, so the next save adds a new curve
        /// instead of editing one.
        /// </summary>
        private void btnCreateVerticalCurve_Click(object sender, EventArgs e)
        {
            ClearVerticalCurveData();
            comboVerticalCurveNumber.Items.Add(comboVerticalCurveNumber.Items.Count + 1);
            comboVerticalCurveNumber.SelectedIndex = comboVerticalCurveNumber.Items.Count - 1;
        }

        private void btnSaveVerticalCurve_Click(object sender, EventArgs e)
        {
            // Uses | rather than || so both group boxes are checked even when the first check
            // returns true. Nothing is stored if either check returns true.
            var f = CheckControlsText(gboxBVC.Controls, true);
            var b = CheckControlsText(gboxEVC.Controls, false);
            if (f|b)
                return;
            AssignVerticalAlignmentFormToVariables();
            FillListView();
        }

        private void deleteVerticalCurveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The focused row's index is used directly as the VertCurveList index. This holds
            // because FillListView adds rows in list order. The combo box is then rebuilt from the
            // new count and set to its first entry.
            var f = listViewVCs.FocusedItem;
            if (f == null)
                return;
            VertCurveList.RemoveAt(f.Index);
            ClearVerticalCurveData();
            FillVerticalCurveNumbers();
            comboVerticalCurveNumber.SelectedIndex = 0;
            FillListView();
        }

        /// <summary>
        /// Runs the save before VIndex changes. AssignVerticalAlignmentFormToVariables writes to
        /// currentVCIndex, which is updated only at the end of this handler, so the form is stored
        /// into the previously loaded curve.
        /// </summary>
        private void comboVerticalCurveNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            AssignVerticalAlignmentFormToVariables();

            var cb = comboVerticalCurveNumber;
            VIndex = cb.SelectedIndex;
            int NumFormItems = cb.Items.Count, NumCurves = VertCurveList.Count;

            // More combo items than curves means the last item is an unsaved new entry, and
            // choosing any other item removes it. Example: with curves 1 and 2 saved and item 3
            // added by Create, picking item 1 drops item 3.
            if (NumCurves != NumFormItems)
                if (VIndex != NumFormItems - 1) // if not the last item to add to list
                    cb.Items.RemoveAt(NumFormItems - 1); // remove temp item so we don't have extra


            // A selection inside VertCurveList loads that curve's values. Selecting the position
            // just past the last curve, the new entry, clears the fields instead.
            if (NumCurves > 0)
            {
                if (VIndex <= NumCurves - 1)
                {
                    tbBVCStation.Text = FormatStationString(VertCurveList[VIndex].BvcStation.ToString());
                    tbBVCElevation.Text = VertCurveList[VIndex].BvcElevation.ToString();
                    tbBVCGrade.Text = VertCurveList[VIndex].BvcGrade.ToString();
                    tbEVCStation.Text = FormatStationString(VertCurveList[VIndex].EvcStation.ToString());
                    tbEVCElevation.Text = VertCurveList[VIndex].EvcElevation.ToString();
                    tbEVCGrade.Text = VertCurveList[VIndex].EvcGrade.ToString();
                }
                else if (VIndex == VertCurveList.Count)
                    ClearVerticalCurveData();

                currentVCIndex = VIndex;
            }
        }

        /// <summary>
        /// Copies stored values into the controls according to the saved alignment kind. Setting
        /// Checked to true raises the radio button's CheckedChanged handler when the state changes,
        /// and that handler lays out the panel. In the curves case, VIndex must point at an
        /// existing curve.
        /// </summary>
        private void LoadVerticalAlignmentForm()
        {
            switch (Alignment.TypeOfAlignment)
            {
                case (int)Alignment.TypesOfAlignments.Level:
                    radioLevel.Checked = true;
                    tbLevelElevation.Text = LGrade.Elevation.ToString();
                    break;
                case (int)Alignment.TypesOfAlignments.CGrade:
                    radioConstantGrade.Checked = true;
                    tbCGStation.Text = FormatStationString(CGrade.Station.ToString());
                    tbCGElevation.Text = CGrade.Elevation.ToString();
                    // Grade is stored as a fraction and shown as a percent, so 0.025 displays as
                    // 2.5. AssignVerticalAlignmentFormToVariables divides by 100 on the way back.
                    tbCGGrade.Text = (CGrade.Grade * 100).ToString();
                    break;
                case (int)Alignment.TypesOfAlignments.VerticalCurves:
                    radioVerticalCurves.Checked = true;
                    if (VertCurveList.Count > 0)
                    {
                        comboVerticalCurveNumber.Items.Clear();
                        for (var num = 1; num <= VertCurveList.Count; num++)
                            comboVerticalCurveNumber.Items.Add(num);
                        {
                            var TempVerticalCurve = VertCurveList[VIndex];
                            tbBVCStation.Text = FormatStationString(TempVerticalCurve.BvcStation.ToString());
                            tbBVCElevation.Text = TempVerticalCurve.BvcElevation.ToString();
                            tbBVCGrade.Text = TempVerticalCurve.BvcGrade.ToString();
                            tbEVCStation.Text = FormatStationString(TempVerticalCurve.EvcStation.ToString());
                            tbEVCElevation.Text = TempVerticalCurve.EvcElevation.ToString();
                            tbEVCGrade.Text = TempVerticalCurve.EvcGrade.ToString();

                            comboVerticalCurveNumber.Text = TempVerticalCurve.Number.ToString();
                        }
                        FillListView();
                    }
                    else
                        ClearVerticalCurveData();
                    break;
            }
        }

        public void AssignVerticalAlignmentFormToVariables()
        {
            switch (Alignment.TypeOfAlignment)
            {
                case 1:
                    {
                        if (CheckControlsText(gboxLevel.Controls, true))
                            return;
                        LGrade.Elevation = Convert.ToDouble(tbLevelElevation.Text);
                        break;
                    }
                case 2:
                    {
                        if (CheckControlsText(gboxConstantGrade.Controls, true))
                            return;
                        string aa = UnformatStationString(tbCGStation.Text);
                        CGrade.Station = Convert.ToDouble(aa);
                        CGrade.Elevation = Convert.ToDouble(tbCGElevation.Text);
                        CGrade.Grade = Convert.ToDouble(tbCGGrade.Text) / 100;
                        break;
                    }
                case 3:
                    {
                        bool f = CheckControlsText(gboxEVC.Controls, true);
                        bool b = CheckControlsText(gboxBVC.Controls, false);
                        if (f | b)
                            return;
                        string BVCStation = UnformatStationString(tbBVCStation.Text);
                        string EVCStation = UnformatStationString(tbEVCStation.Text);
                        //add a new curve if it isn't in the list, otherwise just modify the current values
                        if (VertCurveList.Count !=  comboVerticalCurveNumber.Items.Count)
                        { 
                            // The new curve's number is parsed as an int from the combo text,
                            // which btnCreateVerticalCurve_Click set to the item count + 1.
                            VertCurveList.Add(new VerticalCurve(int.Parse(comboVerticalCurveNumber.Text),
                                                        Convert.ToDouble(BVCStation),
                                                        Convert.ToDouble(tbBVCElevation.Text),
                                                        Convert.ToDouble(tbBVCGrade.Text),
                                                        Convert.ToDouble(EVCStation),
                                                        Convert.ToDouble(tbEVCElevation.Text),
                                                        Convert.ToDouble(tbEVCGrade.Text)));
                        }
                        else
                        {
                            // Edits the curve at currentVCIndex, the one last loaded into the
                            // form, which may differ from the one now selected in the combo box.
                            VertCurveList[currentVCIndex].BvcStation = Convert.ToDouble(UnformatStationString(tbBVCStation.Text));
                            VertCurveList[currentVCIndex].BvcElevation = Convert.ToDouble(tbBVCElevation.Text);
                            VertCurveList[currentVCIndex].BvcGrade = Convert.ToDouble(tbBVCGrade.Text);
                            VertCurveList[currentVCIndex].EvcStation = Convert.ToDouble(UnformatStationString(tbEVCStation.Text));
                            VertCurveList[currentVCIndex].EvcElevation = Convert.ToDouble(tbEVCElevation.Text);
                            VertCurveList[currentVCIndex].EvcGrade = Convert.ToDouble(tbEVCGrade.Text);
                        }
                        FillListView();
                        break;
                    }
            }
        }

        /// <summary>
        /// Rebuilds every row from VertCurveList in this order: number, BVC station, elevation and
        /// grade, then the same three for EVC. Stations are formatted as in the text boxes.
        /// </summary>
        private void FillListView()
        {
            listViewVCs.Items.Clear();
            foreach (var vc in VertCurveList)
            {
                var lvi = new ListViewItem(vc.Number.ToString());
                var formatSta = FormatStationString(vc.BvcStation.ToString());
                lvi.SubItems.Add(formatSta);
                lvi.SubItems.Add(vc.BvcElevation.ToString());
                lvi.SubItems.Add(vc.BvcGrade.ToString());
                formatSta = FormatStationString(vc.EvcStation.ToString());
                lvi.SubItems.Add(formatSta);
                lvi.SubItems.Add(vc.EvcElevation.ToString());
                lvi.SubItems.Add(vc.EvcGrade.ToString());
                listViewVCs.Items.Add(lvi);
            }
        }
        /// <summary>
        /// Numbers come from list positions, not from each curve's Number property.
        /// </summary>
        private void FillVerticalCurveNumbers()
        {
            comboVerticalCurveNumber.Items.Clear();
            for (var num = 1; num <= VertCurveList.Count; num++)
                comboVerticalCurveNumber.Items.Add(num);
            if (VertCurveList.Count == 0)
                comboVerticalCurveNumber.Items.Add(1);
        }

        private void ClearVerticalCurveData()
        {
            ClearControlsText(gboxBVC.Controls);
            ClearControlsText(gboxEVC.Controls);
        }

        /// <summary>
        /// Lays out the larger panel used for curves, with the BVC and EVC boxes side by side above
        /// the summary label and the curve list view.
        /// </summary>
        public void SetupVerticalCurves()
        {
            pnlAlignment.Visible = true;
            MoveAndResizeBox(pnlAlignment, 200, 26, 680, 445);
            MoveAndResizeBox(gboxBVC, 10, 50, 320, 180);
            MoveAndResizeBox(gboxEVC, 350, 50, 320, 180);
            MoveAndResizeBox(listViewVCs, 10, 275, 660, 160);
            MoveAndResizeBox(lblVCSummary, 190, 245, 336, 24);
            lblVerticalCurve.Location = new Point(20, 10);
            comboVerticalCurveNumber.Location = new Point(260, 10);
            HideShowVerticalAlignment();
        }
    }
}

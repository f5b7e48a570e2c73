/*
 * Drives the cross-slope and cross-section tabs of the form: it keeps the cross-slope settings and
 * the dated survey sections in shared lists, shows them in list views and combo boxes, and turns
 * point entries into stations and elevations. Cross-slope points live in VCSList, and the list
 * view is rebuilt from it after every change, so row positions match list positions. Sections live
 * in XList, and the date combo is rebuilt from XList in list order, because the combo's selected
 * index doubles as XIndex into XList. Each point's station comes from CalculateEdgeStation, and
 * its elevation comes from CalculateXElevation, which reads the cross slope through GetCrossSlope.
 * The three Refresh methods only format one section's computed values into labels.
 */
using iTextSharp.text;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        #region METHODS

        // REFRESH METHODS

        private void RefreshLobValues(HydraulicSection channel)
        {
            // A null section puts "N/A" in every label. Otherwise each value is rounded to a fixed
            // number of places (flow and area 0, velocity, depth and shear 2, Wet 1, Manning 3)
            // and followed by its unit text; Manning has no unit.
            fr1.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Q, 0) + " " + FlowRateUnit;
            av1.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Velocity, 2) + " " + VelocityUnit;
            fa1.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Area, 0) + " " + AreaUnit;
            wp1.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Wet, 1) + " " + DistanceUnit;
            cm1.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Manning, 3).ToString();
            hd1.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.HydraulicDepth, 2) + " " + DistanceUnit;
            ss1.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.ShearStress, 2) + " " + ShearStressUnit;
        }

        /// <summary>
        /// Same formatting as RefreshLobValues, written to the labels with suffix 3.
        /// </summary>
        private void RefreshRobValues(HydraulicSection channel)
        {
            fr3.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Q, 0) + " " + FlowRateUnit;
            av3.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Velocity, 2) + " " + VelocityUnit;
            fa3.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Area, 0) + " " + AreaUnit;
            wp3.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Wet, 1) + " " + DistanceUnit;
            cm3.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Manning, 3).ToString();
            hd3.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.HydraulicDepth, 2) + " " + DistanceUnit;
            ss3.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.ShearStress, 2) + " " + ShearStressUnit;
        }

        /// <summary>
        /// Same formatting as RefreshLobValues, written to the labels with suffix 2.
        /// </summary>
        private void RefreshMcValues(HydraulicSection channel)
        {
            fr2.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Q, 0) + " " + FlowRateUnit;
            av2.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Velocity, 2) + " " + VelocityUnit;
            fa2.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Area, 0) + " " + AreaUnit;
            wp2.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Wet, 1) + " " + DistanceUnit;
            cm2.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.Manning, 3).ToString();
            hd2.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.HydraulicDepth, 2) + " " + DistanceUnit;
            ss2.Text = channel == null ? "N/A" : RoundToNDecimalPlace(channel.ShearStress, 2) + " " + ShearStressUnit;
        }

        // CROSS SLOPE METHODS
        private void radioConstantCrossSlope_CheckedChanged(object sender, EventArgs e)
        {
            // This runs whenever the radio's Checked state changes, whether it turns on or off.
            // Both group boxes are moved to the same position and size, so only their visibility
            // tells them apart.
            ToggleSlopeRadio(true, false);
            listViewVariableCrossSlope.Visible = false;
            MoveAndResizeBox(gboxConstantCrossSlope, 206, 92, 344, 377);
        }


        private void radioVaryingCrossSlope_CheckedChanged(object sender, EventArgs e)
        {
            // The list view sits to the right of the varying group box. ToggleSlopeRadio shows it
            // only when there are already entries.
            ToggleSlopeRadio(false, true);
            MoveAndResizeBox(gboxVaryingCrossSlope, 206, 92, 344, 377);
            MoveAndResizeBox(listViewVariableCrossSlope, 572, 92, 192, 377);
        }


        public void Delete_All_CrossSlopeValues()
        {
            ClearControlsText(tabCrossSlope.Controls);
            listViewVariableCrossSlope.Items.Clear();
            VCSList.Clear();
            radioConstantCrossSlope.Checked = false;
            radioVaryingCrossSlope.Checked = false;
        }

        /// <summary>
        /// This assumes a focused row, and it removes by row index. That works because
        /// Reorder_VCSList rebuilds the list view in VCSList order; the rebuild afterwards also
        /// drops the deleted row from the view.
        /// </summary>
        private void deleteCrossSlopeEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem li = listViewVariableCrossSlope.FocusedItem;
            VCSList.RemoveAt(li.Index);
            Reorder_VCSList();
        }

        private void editCrossSlopeEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Editing copies the row into the input boxes and removes the entry from VCSList at
            // once. Saving then re-adds it as a new entry, and the rebuild in Reorder_VCSList
            // clears the old row that is still in the view.
            ListViewItem li = listViewVariableCrossSlope.FocusedItem;
            string x = li.SubItems[0].Text;
            tbVaryCrossSlopeStation.Text = listViewVariableCrossSlope.FocusedItem.SubItems[0].Text;
            tbVaryCrossSlope.Text = listViewVariableCrossSlope.FocusedItem.SubItems[1].Text;
            edit_VCS_Flag = true;
            btnSaveCrossSlope.Text = "Update Cross Slope";
            VCSList.RemoveAt(li.Index);
        }

        private void btnSaveCrossSlope_Click(object sender, EventArgs e)
        {
            // Leaves edit mode before saving, so the next save adds an entry instead of finishing
            // an edit.
            if (edit_VCS_Flag)
            {
                edit_VCS_Flag = false;
                btnSaveCrossSlope.Text = "Save Cross Slope Values";
            }

            listViewVariableCrossSlope.Visible = true;
            // Adds the boxed values to VCSList and the view first. Reorder_VCSList then sorts by
            // station and redraws the view, and only after that are the input boxes cleared.
            AssignCrossSlopeToVariables();
            Reorder_VCSList();
            ClearVaryingBoxes();
        }


        private void tbVaryCrossSlopeStation_Validated(object sender, EventArgs e)
        {
            // Normalizes whatever was typed into the displayed station format when focus leaves
            // the box.
            tbVaryCrossSlopeStation.Text = FormatStationString(tbVaryCrossSlopeStation.Text);
        }

        /// <summary>
        /// Pushes the stored cross-slope settings into the controls. The constant radio is checked
        /// first as the default and is then switched off when the stored type is varying.
        /// </summary>
        private void LoadCrossSlopeForm()
        {
            tbCSHorizDist.Text = CrossSlopeHorizDist.ToString();
            radioConstantCrossSlope.Checked = true;

            if (CrossSlopeType == "Constant")
            {
                // ConstCrossSlope is stored as a fraction and shown as a percent, so 0.02 displays
                // as 2.
                tbConstantCrossSlope.Text = (ConstCrossSlope * 100.0).ToString();
            }

            else if (CrossSlopeType == "Varying Cross Slope")
            {
                radioConstantCrossSlope.Checked = false;
                radioVaryingCrossSlope.Checked = true;

                if (VCSList.Count > 0)
                {
                    listViewVariableCrossSlope.Visible = true;
                    Reorder_VCSList();
                }

                ClearVaryingBoxes();
            }
        }

        /// <summary>
        /// Reads the controls back into the cross-slope fields. CrossSlopeHorizDist is set before
        /// any validation, so it changes even when the method returns early. A blank distance box
        /// becomes 0.
        /// </summary>
        private void AssignCrossSlopeToVariables()
        {

            CrossSlopeHorizDist = tbCSHorizDist.Text == "" ? 0 : Convert.ToDouble(tbCSHorizDist.Text);

            if (radioConstantCrossSlope.Checked)
            {

                // When CheckControlsText returns true, the method stops and the constant slope is
                // left unchanged.
                if (CheckControlsText(gboxConstantCrossSlope.Controls, true))
                {
                    return;
                }

                CrossSlopeType = "Constant";
                // A typed percent becomes a fraction here, so 2 is stored as 0.02. GetCrossSlope
                // returns this value as is.
                ConstCrossSlope = Convert.ToDouble(tbConstantCrossSlope.Text) / 100.0;
            }

            else
            {

                // Empty boxes are rejected only while no point exists yet. Once the list has
                // entries, saving with a blank station just adds nothing.
                if (listViewVariableCrossSlope.Items.Count == 0)
                {
                    if (CheckControlsText(gboxVaryingCrossSlope.Controls, true))
                    {
                        return;
                    }
                }

                CrossSlopeType = "Varying Cross Slope";

                // The station is stored unformatted as a double, while the view shows the
                // formatted string and the slope exactly as typed. Varying slopes stay in percent.
                string printString = UnformatStationString(tbVaryCrossSlopeStation.Text);

                if (printString != "")
                {
                    VCSList.Add(new VaryingCrossSlope(Convert.ToDouble(printString),
                        Convert.ToDouble(tbVaryCrossSlope.Text)));

                    ListViewItem li = new ListViewItem(FormatStationString(
                        tbVaryCrossSlopeStation.Text));

                    li.SubItems.Add(tbVaryCrossSlope.Text);
                    listViewVariableCrossSlope.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// The list view is only ever switched on here, never off. Hiding it is left to the
        /// callers.
        /// </summary>
        public void ToggleSlopeRadio(bool visiblea, bool visibleb)
        {
            gboxConstantCrossSlope.Visible = visiblea;
            gboxVaryingCrossSlope.Visible = visibleb;

            if (visibleb && VCSList.Count > 0)
            {
                listViewVariableCrossSlope.Visible = true;
            }
        }

        private void ClearVaryingBoxes()
        {
            ClearControlsText(gboxVaryingCrossSlope.Controls);
        }

        /// <summary>
        /// Returns the cross slope as a fraction at a station. A constant slope is returned
        /// directly. A varying slope is interpolated from the sorted station points and held flat
        /// beyond the first and last points. Any other type gives 0.
        /// </summary>
        public double GetCrossSlope(double currentStation)
        {
            double crossSlopePerc = 0;

            if (CrossSlopeType == "Constant")
            {
                return ConstCrossSlope;
            }

            if (CrossSlopeType == "Varying Cross Slope")
            {
                List<double> stations = VCSList.Cast<VaryingCrossSlope>().Select(vcs => vcs.Station).ToList();

                stations.Sort();

                // Before the first station or after the last one, the end point's slope is used.
                // When several entries share a station, Find returns the first of them.
                if (currentStation <= stations.First())
                {
                    crossSlopePerc = VCSList.Find(x => x.Station == stations.First()).Slope;
                }

                else if (currentStation >= stations.Last())
                {
                    crossSlopePerc = VCSList.Find(x => x.Station == stations.Last()).Slope;
                }

                else
                {

                    // Every station at or below currentStation overwrites the result, so the last
                    // one wins, and that one starts the bracketing segment. Because currentStation
                    // is below the last station here, i+1 is always in range. Example: points
                    // (100, 2%) and (200, 4%) at station 150 give 2 + 2/100·50 = 3, and the method
                    // returns 0.03.
                    for (int i = 0; i < stations.Count(); i++)
                    {

                        if (currentStation >= stations[i])
                        {
                            double yL = VCSList.Find(x => x.Station == stations[i]).Slope;
                            double yH = VCSList.Find(x => x.Station == stations[i + 1]).Slope;

                            crossSlopePerc = yL + (yH - yL) / (stations[i + 1] - stations[i]) *
                                (currentStation - stations[i]);
                        }
                    }

                }
            }

            return crossSlopePerc / 100.0;
        }

        /// <summary>
        /// Sorts VCSList by station in place, then rebuilds the list view from it. Lists of zero or
        /// one entry skip the loop.
        /// </summary>
        private void Reorder_VCSList()
        {
            int itemCount = VCSList.Count;
            bool loop = false;

            do
            {

                // Each pass stops at the first adjacent pair that is out of order, calls Swap on
                // positions i and i+1, and starts again from the beginning. loop is reset on every
                // comparison, so it stays true only when a swap caused the break. The sort ends
                // after a full pass with no swap.
                for (int i = 0; i < itemCount - 1; i++)
                {

                    loop = false;

                    // The station is converted to a string, unformatted and parsed back into a
                    // double before the two stations are compared.
                    if (Convert.ToDouble(UnformatStationString(VCSList[i + 1].Station.ToString())) <
                        Convert.ToDouble(UnformatStationString(VCSList[i].Station.ToString())))
                    {
                        VCSList.Swap(VCSList, i, i + 1);
                        loop = true;
                        break;
                    }
                }

            } while (loop);

            // Time to re-populate listViewVariableCrossSlope

            listViewVariableCrossSlope.Items.Clear();

            foreach (VaryingCrossSlope varCrossSlope in VCSList)
            {

                ListViewItem listItem = new ListViewItem(FormatStationString(Convert.ToString(varCrossSlope.Station)));

                listItem.SubItems.Add(varCrossSlope.Slope.ToString());
                listViewVariableCrossSlope.Items.Add(listItem);

            }
        }

        /// <summary>
        /// Writes the cross-slope block of the project file. ReadInCrossSlope reads the same lines
        /// in the same order.
        /// </summary>
        private void WriteCrossSlope(StreamWriter sw)
        {

            sw.WriteLine("");
            sw.WriteLine("#CROSS SLOPE DATA#");
            sw.WriteLine("Cross Slope Horizontal Distance=" + CrossSlopeHorizDist);
            sw.WriteLine("Cross Slope Type=" + CrossSlopeType);

            switch (CrossSlopeType)
            {
                case "Constant":
                    // ConstCrossSlope is written as the stored fraction, not the percent shown on
                    // screen.
                    sw.WriteLine("Constant Cross Slope=" + ConstCrossSlope);
                    break;

                case "Varying Cross Slope":

                    // The rows are written from the list view, not from VCSList. Each station is
                    // written as its formatted display text, and each slope goes through double
                    // parsing.
                    int count = listViewVariableCrossSlope.Items.Count;
                    sw.WriteLine("Number of Cross Slope Pts=" + count);
                    sw.WriteLine("Sta, Slope");

                    for (int j = 0; j < count; j++)
                    {
                        sw.WriteLine(listViewVariableCrossSlope.Items[j].Text + "," +
                            Convert.ToDouble(listViewVariableCrossSlope.Items[j].SubItems[1].Text));
                    }

                    break;
            }
        }

        /// <summary>
        /// val is the horizontal distance already taken from the line the caller read. The lines
        /// after it must follow WriteCrossSlope's order exactly: the type line, then the constant
        /// value, or a count, a header and that many station, slope rows.
        /// </summary>
        private void ReadInCrossSlope(StreamReader sr, string val)
        {
            CrossSlopeHorizDist = Convert.ToDouble(val);

            _readLine = sr.ReadLine();                  // Cross Slope Type=x where x equals:
            string[] readID = _readLine.Split('=');     // Constant or Varying Cross Slope
            // The text after '=' must exactly match one of the case labels. Any other type reads
            // no further lines.
            CrossSlopeType = readID[1];

            switch (CrossSlopeType)
            {
                case "Constant":

                    _readLine = sr.ReadLine();          // Constant Cross Slope=x
                    readID = _readLine.Split('=');      // where x equals someValue
                    ConstCrossSlope = Convert.ToDouble(readID[1]);

                    listViewVariableCrossSlope.Visible = false;
                    break;

                case "Varying Cross Slope":

                    // read in number of VCS pts
                    _readLine = sr.ReadLine();          // Number of Cross Slope Pts=x
                    string[] readCount = _readLine.Split('=');      // where x equals someValue
                    int count = Convert.ToInt32(readCount[1]);
                    // Skips the "Sta, Slope" header line without checking it.
                    _readLine = sr.ReadLine();          // Station, Slope

                    // read in station and slope values
                    for (int i = 0; i < count; i++)
                    {
                        _readLine = sr.ReadLine();
                        string[] readLine = _readLine.Split(',');
                        // Stations are saved in display format, so they are unformatted before
                        // parsing. The points are added to whatever VCSList already holds.
                        string station = UnformatStationString(readLine[0]);
                        double slope = Convert.ToDouble(readLine[1]);

                        VCSList.Add(new VaryingCrossSlope(Convert.ToDouble(station), Convert.ToDouble(slope)));
                    }

                    // Now time to display it on screen..

                    foreach (VaryingCrossSlope vcs in VCSList)
                    {

                        // The rows are added in file order without calling Reorder_VCSList, so row
                        // positions match VCSList only if the file was written sorted and the list
                        // was empty before.
                        ListViewItem lstVCS = new ListViewItem();
                        lstVCS.SubItems[0].Text = FormatStationString(vcs.Station.ToString());
                        lstVCS.SubItems.Add(vcs.Slope.ToString());

                        listViewVariableCrossSlope.Items.Add(lstVCS);
                        listViewVariableCrossSlope.Visible = true;
                    }

                    break;
            }
        }

        // X-SECTION METHODS

        // Properties
        public string Date { get; set; }
        public int XIndex { get; set; }

        /// <summary>
        /// Selecting a date makes that section current. Date and XIndex are updated first, because
        /// ChangeXSTypeRadioButton, FillXItem and the radio handlers all read them. An index of -1,
        /// which Items.Clear can cause, stops the method early.
        /// </summary>
        private void comboXSDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            Date = comboXSDate.Text;
            XIndex = comboXSDate.SelectedIndex;

            if (XIndex < 0)
                return;

            Section xs = XList[XIndex];
            List<XData> listxD = xs.Data;

            ChangeXSTypeRadioButton(XIndex);
            FillXItem();

            // With no points and no point number typed in, point entry is turned off. Otherwise
            // the point inputs and list are filled from the section.
            if (listxD.Count == 0 && tbXSPtNo.Text == "")
            {
                TogglePointInput(false);
            }

            else
            {

                if (XIndex <= XList.Count - 1)
                    FillXData(xs.Type, listxD.Count);

                FillXListView();
            }
        }

        /// <summary>
        /// Entering or clicking the combo first saves the header fields into the section that is
        /// still current, so they are not lost when another date is picked.
        /// </summary>
        private void comboXSDate_Enter(object sender, EventArgs e)
        {
            AssignXSectionToVariables(XList[XIndex]);
        }

        private void comboXSDate_Click(object sender, EventArgs e)
        {
            AssignXSectionToVariables(XList[XIndex]);
        }

        /// <summary>
        /// A date typed into the combo becomes the current section's date. The list is then
        /// re-sorted by date, and the matching entry is selected again; that selection fires
        /// SelectedIndexChanged, which reloads the section.
        /// </summary>
        private void comboXSDate_Validated(object sender, EventArgs e)
        {
            string addedDate = comboXSDate.Text;
            XList[XIndex].Date = addedDate;
            int index;

            Reorder_XList();

            for (index = 0; index < comboXSDate.Items.Count; index++)
            {
                if (comboXSDate.Items[index].ToString() == addedDate)
                {
                    comboXSDate.SelectedIndex = index;
                    comboXSDate.Text = addedDate;
                    break;
                }
            }
        }

        private void calendarXS_Validated(object sender, EventArgs e)
        {

        }

        private void calendarXS_CloseUp(object sender, EventArgs e)
        {
            AddNewCalendarDate();
        }

        /// <summary>
        /// Adds an empty section for the calendar date, sorts by date, and selects it. Selecting it
        /// sets XIndex to the new section before radioXSection is checked. So if the radio changes
        /// state, its handler writes Channel X-Section to the new section.
        /// </summary>
        private void AddNewCalendarDate()
        {
            string reselectDate = calendarXS.Text;
            comboXSDate.Items.Add(reselectDate);

            // XList is appended and the date is set on its last entry, because Reorder_XList may
            // then move the new section to its place in date order.
            XList.Add(new Section(XIndex));
            int index = XList.Count();
            XList[index - 1].Date = calendarXS.Text;

            if (XList[index - 1].Date != null)
                Reorder_XList();

            comboXSDate.SelectedIndex = comboXSDate.FindStringExact(reselectDate);

            ToggleCreateXVisible(true);
            calendarXS.Visible = false;
            radioXSection.Checked = true;
            btnExportXSection.Visible = false;
            buttonImportXSection.Visible = true;
        }


        /// <summary>
        /// Sorts XList by date using the same restart-on-first-swap pass as Reorder_VCSList, with
        /// dates parsed by Convert.ToDateTime. The combo is then rebuilt in XList order, skipping
        /// sections whose Date is null.
        /// </summary>
        private void Reorder_XList()
        {
            int itemCount = XList.Count();
            bool loop = false;

            do
            {

                for (int i = 0; i < itemCount - 1; i++)
                {

                    loop = false;

                    if (Convert.ToDateTime(XList[i + 1].Date) < Convert.ToDateTime(XList[i].Date))
                    {
                        XList.Swap(XList, i, i + 1);
                        loop = true;
                        break;
                    }
                }

            } while (loop);

            // Time to re-populate combobox...

            comboXSDate.Items.Clear();

            foreach (Section xs in XList)
            {

                if (xs.Date != null)
                {
                    comboXSDate.Items.Add(xs.Date);
                }
            }
        }

        /// <summary>
        /// This runs on both check and uncheck. The channel layout shows the offset and adjustment
        /// inputs, and the vertical column reads as a distance.
        /// </summary>
        private void radioXSection_CheckedChanged(object sender, EventArgs e)
        {
            // THESE ARE THE LABELS
            lblXSVertOffset.Visible = true;
            tbXSVertOffset.Visible = true;

            lblXSVertAdjustment.Visible = true;
            tbXSVertAdjust.Visible = true;

            lblXSReferenceItemYesNo.Visible = true;
            cboxRefFace.Visible = true;

            lblXSFromItem.Visible = true;
            comboXSFromItem.Visible = true;

            lblXSHDist.Text = "Horizontal\nDist. " + UnitL;
            lblXSVDist.Text = "Vertical\nDist. " + UnitL;
            listViewXS.Columns[3].Text = "Vertical Dist.";

            lblXSAddVAdj.Visible = true;
            cboxAddVerticalAdjust.Visible = true;

            // Only the radio that has just been checked writes its type to the current section.
            if (radioXSection.Checked)
                XList[XIndex].Type = "Channel X-Section";

        }

        /// <summary>
        /// In plans mode the vertical input is an elevation taken as entered, so the offset and
        /// per-point adjustment controls are hidden. This matches the "Engineering Plans" path in
        /// AssignXPointsToVariables.
        /// </summary>
        private void radioPlans_CheckedChanged(object sender, EventArgs e)
        {
            // THESE ARE THE LABELS
            lblXSVertOffset.Visible = false;
            tbXSVertOffset.Visible = false;

            lblXSVertAdjustment.Visible = false;
            tbXSVertAdjust.Visible = false;

            lblXSReferenceItemYesNo.Visible = true;
            cboxRefFace.Visible = true;

            lblXSFromItem.Visible = true;
            comboXSFromItem.Visible = true;

            lblXSHDist.Text = "Horizontal\nDist. " + UnitL;
            lblXSVDist.Text = "Elevation\n" + UnitL;
            listViewXS.Columns[3].Text = "Elevation";

            lblXSAddVAdj.Visible = false;
            cboxAddVerticalAdjust.Visible = false;

            if (radioPlans.Checked)
                XList[XIndex].Type = "Engineering Plans";

        }

        /// <summary>
        /// Starts a new section. It hides the collection fields, opens the calendar for a date and
        /// clears the inputs; AddNewCalendarDate creates the section when the calendar closes.
        /// </summary>
        public void btnCreateXSection_Click(object sender, EventArgs e)
        {
            ToggleCreateXVisible(false);
            calendarXS.Visible = true;
            calendarXS.Open();
            calendarXS.Select();
            TogglePointInput(false);
            listViewXS.Items.Clear();

            ClearControlsText(gboxXSCollectionInfo.Controls);
            ClearControlsText(gboxXSInput.Controls);

            // comboXSFromItem must hold at least one item, or setting index 0 throws.
            comboXSFromItem.SelectedIndex = 0;
            cboxAddVerticalAdjust.Checked = false;


            comboXSPtDescription.Text = "";
        }

        public void btnAddNewXSPoints_Click(object sender, EventArgs e)
        {
            // A section is created only if the calendar's date is not already listed, so pressing
            // this twice for one date does not add a duplicate.
            if (!comboXSDate.Items.Contains(calendarXS.Text))
            {
                AddNewCalendarDate();
            }

            TogglePointInput(true);
            AssignXSectionToVariables(XList[XIndex]);
            calendarXS.Visible = false;
            // Point numbering for a new section starts at 1.
            tbXSPtNo.Text = "1";
            btnAddNewXSPoints.Visible = false;
            btnExportXSection.Visible = true;
        }

        public void Delete_All_XSections()
        {
            listViewXS.Items.Clear();
            XList.Clear();
            comboXSDate.Items.Clear();

            ClearControlsText(tabCrossSection.Controls);
            cboxRefFace.Checked = false;
        }

        /// <summary>
        /// Removes the section whose Date equals the current Date. The combo entry is removed at
        /// the selected index, so the selected item must be that section's date. Resetting
        /// SelectedIndex fires SelectedIndexChanged, which reloads Date, XIndex and the fields for
        /// the new selection.
        /// </summary>
        public void btnDeleteXSection_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < XList.Count; i++)
            {
                if (XList[i].Date != Date)
                {
                    continue;
                }

                int index = XList.FindIndex(x => x.Date == Date);
                listViewXS.Items.Clear();

                ClearControlsText(gboxXSCollectionInfo.Controls);

                comboXSDate.Items.RemoveAt(comboXSDate.SelectedIndex);
                XList.RemoveAt(index);
                cboxRefFace.Checked = false;

                comboXSDate.SelectedIndex = comboXSDate.Items.Count == 0 ? -1 : 0;
            }

            // Point entry stays on only if a section is still selected. Chart is refreshed only
            // when it exists.
            TogglePointInput(comboXSDate.SelectedIndex != -1);
            Chart?.Update();
            Chart?.Refresh();
        }

        /// <summary>
        /// The button has two modes that share its text. "Save Edit" overwrites the point that has
        /// the typed number. "Next Point" adds a point and renumbers all points in station order.
        /// Validation failures return before anything changes.
        /// </summary>
        private void btnNextPt_Click(object sender, EventArgs e)
        {
            if (CheckControlsText(gboxXSInput.Controls, true))
            {
                return;
            }

            int ptNo = Convert.ToInt32(tbXSPtNo.Text);
            int index = XList[XIndex].Data.FindIndex(i => i.Point == ptNo);

            if (btnNextPt.Text == "Save Edit")
            {
                // The edited point gets its new values and station in place. Unlike the add path,
                // it is not re-sorted or renumbered.
                AssignXPointsToVariables(XList[XIndex], XList[XIndex].Data[index]);

                FillXListView();
                tbXSPtNo.Text = (XList[XIndex].Data.Count + 1).ToString();
                tbXSHorizDist.Text = "";
                tbXSVerticalDist.Text = "";
                comboXSPtDescription.Text = "";

                Chart?.Update();
                Chart?.Refresh();

                btnNextPt.Text = "Next Point";
            }

            else
            {
                // XIndex is reloaded from the combo, because AssignXPointsToVariables and the
                // count below both index XList with it.
                XIndex = comboXSDate.SelectedIndex;
                XData xD = new XData();

                AssignXPointsToVariables(XList[XIndex], xD);

                // The new point is added to every section whose Date matches. The section's points
                // are then sorted by computed station and renumbered from 1, so the typed point
                // number does not decide the final order. Example: points at stations 100 and 120
                // plus a new one at 110 end up numbered 1, 2, 3 with the new point as 2.
                foreach (Section xs in XList)
                {
                    if (xs.Date != Date)
                    {
                        continue;
                    }

                    int xsIndex = XList.IndexOf(xs);
                    XList[xsIndex].Data.Add(xD);

                    // Reorder by station
                    XList[xsIndex].Data = XList[xsIndex].Data.
                        OrderBy(i => Convert.ToDouble(i.Station)).ToList();

                    int count = 1;

                    // Redo numbering based on station order
                    foreach (XData xdPt in XList[xsIndex].Data)
                    {
                        xdPt.Point = count;
                        count++;
                    }
                }

                FillXListView();
                tbXSPtNo.Text = (XList[XIndex].Data.Count + 1).ToString();
                tbXSHorizDist.Text = "";
                tbXSVerticalDist.Text = "";
                comboXSPtDescription.Text = "";

                Chart?.Update();
                Chart?.Refresh();

                btnNextPt.Text = "Next Point";
            }
        }

        /// <summary>
        /// The point is found by the number in the row's first column, not by row position. The
        /// button is then switched into "Save Edit" mode for btnNextPt_Click.
        /// </summary>
        private void editThisDataPointToolStripMenuItem_Click(object sender, EventArgs e)
        {

            ListViewItem li = listViewXS.FocusedItem;
            string number = li.SubItems[0].Text;
            int index = XList[XIndex].Data.FindIndex(i => i.Point.ToString() == number);

            FillXData(XList[XIndex].Type, index);

            btnNextPt.Text = "Save Edit";
        }

        /// <summary>
        /// Each selected row is matched to its point by number, so the order of removal does not
        /// affect the lookup. The remaining points are then renumbered 1 to n in their current
        /// order.
        /// </summary>
        private void deleteThisDataPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var selectedItem = listViewXS.SelectedItems;

            for (int i = selectedItem.Count - 1; i >= 0; i--)
            {
                string number = selectedItem[i].SubItems[0].Text;
                int index = XList[XIndex].Data.FindIndex(x => x.Point.ToString() == number);
                XList[XIndex].Data.RemoveAt(index);
            }

            for (int i = 0; i < XList[XIndex].Data.Count; i++)
            {
                XList[XIndex].Data[i].Point = i + 1;
            }

            FillXListView();
            FillXData(XList[XIndex].Type, XList[XIndex].Data.Count);

            // Refresh Chart
            Chart?.Refresh();
        }

        /// <summary>
        /// All stations and elevations are recomputed first, so they reflect the current
        /// substructure and cross-slope data. The combo is then filled in XList order, and
        /// selecting index 0 fires SelectedIndexChanged to load the first section.
        /// </summary>
        private void LoadCrossSectionForm()
        {
            int xCount = XList.Count;

            ToggleCreateXVisible(xCount != 0);

            if (xCount == 0)
                return;

            CalculateAllXSections();
            calendarXS.Visible = false;

            comboXSDate.Items.Clear();

            foreach (Section xs in XList)
                comboXSDate.Items.Add(xs.Date);

            lblConstVertElev.Visible = false;

            comboXSDate.SelectedIndex = 0;
            ChangeXSTypeRadioButton(0);
            btnAddNewXSPoints.Visible = false;
        }

        /// <summary>
        /// Survey and plans sections both map to the plans radio, and an unknown type changes
        /// nothing. If this changes the radio state, the radio's handler writes its own type string
        /// to XList[XIndex]; a section typed "Engineering Survey" is then stored as "Engineering
        /// Plans".
        /// </summary>
        private void ChangeXSTypeRadioButton(int xs)
        {
            switch (XList[xs].Type)
            {
                case "Channel X-Section":
                    radioXSection.Checked = true;
                    break;

                case "Engineering Survey":
                    radioPlans.Checked = true;
                    break;

                case "Engineering Plans":
                    radioPlans.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Shows or hides every control in the collection group except the create button and the
        /// date label, which always stay as they are.
        /// </summary>
        private void ToggleCreateXVisible(bool visible)
        {
            foreach (Control c in gboxXSCollectionInfo.Controls)
            {
                switch (c.Name)
                {
                    case "btnCreateXSection":
                    case "lblCurrentSectionDate":
                        break;

                    default:
                        c.Visible = visible;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the header controls into a section. The date comes from the Date property, the
        /// last combo selection, not from the combo's current text. Blank offset and adjustment
        /// boxes become 0.
        /// </summary>
        private void AssignXSectionToVariables(Section item)
        {
            item.Date = Date;

            if (radioXSection.Checked)
            {
                item.Type = "Channel X-Section";
            }

            else if (radioPlans.Checked)
            {
                item.Type = "Engineering Plans";
            }

            item.Comments = tbXSComments.Text;
            item.Collector = tbXSCollectedBy.Text;
            item.VertOffset = tbXSVertOffset.Text != "" ? Convert.ToDouble(tbXSVertOffset.Text) : 0;
            item.VertAdjustment = tbXSVertAdjust.Text != "" ? Convert.ToDouble(tbXSVertAdjust.Text) : 0;
            item.RefFace = cboxRefFace.Checked;
            item.RefConstantVertical = Convert.ToBoolean(cboxVertRef.Checked);
        }

        /// <summary>
        /// Fills one point from the inputs and computes its station and elevation. Distances are
        /// rounded to 2 places before use. For channel sections, blank distances count as 0. For
        /// plans or survey sections, the vertical box is parsed as an absolute elevation and must
        /// not be blank.
        /// </summary>
        private void AssignXPointsToVariables(Section xs, XData pt)
        {
            pt.Point = Convert.ToInt32(tbXSPtNo.Text);
            pt.FromItemNumber = comboXSFromItem.Text;
            pt.FromItem = comboXSFromItem.SelectedIndex;
            pt.Description = comboXSPtDescription.Text;

            switch (xs.Type)
            {
                case "Channel X-Section":
                    pt.HDist = tbXSHorizDist.Text != "" ? Convert.ToDouble(tbXSHorizDist.Text) : 0;
                    pt.HDist = Math.Round(pt.HDist, 2);
                    pt.VDist = tbXSVerticalDist.Text != "" ? Convert.ToDouble(tbXSVerticalDist.Text) : 0;
                    pt.VDist = Math.Round(pt.VDist, 2);
                    pt.VAdjustment = cboxAddVerticalAdjust.Checked;
                    pt.Station = CalculateEdgeStation(xs, pt);
                    pt.StationString = FormatStationString(pt.Station.ToString());
                    // The elevation is taken from the section selected in the combo, which is the
                    // same as xs whenever the combo index equals XIndex.
                    pt.Elevation = CalculateXElevation(XList[comboXSDate.SelectedIndex], pt);
                    pt.ElevationString = pt.Elevation.ToString("F2");

                    break;

                case "Engineering Plans":
                case "Engineering Survey":
                    pt.HDist = tbXSHorizDist.Text != "" ? Convert.ToDouble(tbXSHorizDist.Text) : 0;
                    pt.HDist = Math.Round(pt.HDist, 2);
                    pt.Station = CalculateEdgeStation(xs, pt);
                    pt.StationString = FormatStationString(pt.Station.ToString());
                    pt.Elevation = Convert.ToDouble(tbXSVerticalDist.Text);
                    pt.ElevationString = pt.Elevation.ToString("F2");
                    break;
            }
        }

        /// <summary>
        /// Recomputes derived values for every point. Channel sections get both station and
        /// elevation. Plans sections get only the station, and their entered elevations are kept.
        /// Survey sections are left as they are. "F" uses the culture's default number of decimal
        /// places, while the entry path uses "F2".
        /// </summary>
        public void CalculateAllXSections()
        {

            foreach (Section xs in XList)
            {

                foreach (XData xdPt in xs.Data)
                {

                    switch (xs.Type)
                    {
                        case "Channel X-Section":

                            xdPt.Station = CalculateEdgeStation(xs, xdPt);
                            xdPt.StationString = FormatStationString(xdPt.Station.ToString());
                            xdPt.Elevation = CalculateXElevation(xs, xdPt);
                            xdPt.ElevationString = xdPt.Elevation.ToString("F");

                            break;

                        case "Engineering Plans":
                            xdPt.Station = CalculateEdgeStation(xs, xdPt);
                            xdPt.StationString = FormatStationString(xdPt.Station.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike CalculateAllXSections, this recomputes station and elevation for every point
        /// whatever the section type.
        /// </summary>
        public void CalculateXSection(Section section)
        {
            foreach (XData xdPt in section.Data)
            {
                xdPt.Station = CalculateEdgeStation(section, xdPt);
                xdPt.StationString = FormatStationString(xdPt.Station.ToString());
                xdPt.Elevation = CalculateXElevation(section, xdPt);
                xdPt.ElevationString = xdPt.Elevation.ToString("F");
            }
        }

        /// <summary>
        /// Station equals the reference item's station, plus the skew shift across the cross-slope
        /// distance, plus the point's horizontal distance, plus half the column bottom width toward
        /// the point's side when measuring from the face. If no item matches FromItem, the first
        /// item is used. Example: station 1000, skew 30°, CrossSlopeHorizDist 20, HDist 12.5, width
        /// 3 gives 1000 + 11.547 + 12.5 + 1.5 = 1025.55.
        /// </summary>
        public double CalculateEdgeStation(Section xs, XData xD)
        {
            int fromItem = xD.FromItem;
            int si = 0;

            foreach (SubstructureItem item in SubItemsList)
            {
                if (item.ItemIndex == fromItem)
                {
                    si = SubItemsList.IndexOf(item);
                    break;
                }
            }

            string fromStationString = UnformatStationString(SubItemsList[si].StationString);
            double fromStation = Convert.ToDouble(fromStationString);
            double skew = Convert.ToDouble(SubItemsList[si].BridgeSkew);
            double faceOfColumnAdjust = 0.0;

            // A point with HDist of 0 gets no face adjustment.
            if (xs.RefFace)
            {
                if (xD.HDist > 0)
                {
                    faceOfColumnAdjust = Convert.ToDouble(SubItemsList[si].ColumnBottomWidth) / 2.0;
                }

                else if (xD.HDist < 0)
                {
                    faceOfColumnAdjust = -1 * Convert.ToDouble(SubItemsList[si].ColumnBottomWidth) / 2.0;
                }
            }

            fromStation = fromStation + Math.Tan(Math.PI / 180.0 * skew) * CrossSlopeHorizDist + xD.HDist + faceOfColumnAdjust;
            fromStation = Math.Round(fromStation, 2);

            return fromStation;
        }

        /// <summary>
        /// Computes the elevation, stores it on the point and returns it. With a constant vertical
        /// reference, it subtracts the optional section adjustment and the point's vertical
        /// distance from that elevation. Otherwise it starts from the centerline elevation at the
        /// station, adds the cross slope times CrossSlopeHorizDist and the section offset, and
        /// subtracts the adjustment and distance.
        /// </summary>
        public double CalculateXElevation(Section xs, XData pt)
        {
            if (xs.RefConstantVertical)
            {
                double d = (pt.VAdjustment) ? xs.VertAdjustment : 0;
                pt.Elevation = xs.RefConstantVerticalElevation - d - pt.VDist;
            }


            else
            {
                double centerLineElev = GetCenterLineElev(pt.Station);
                double crossSlope = GetCrossSlope(pt.Station);
                // GetCrossSlope returns a fraction. Example: centerline 100, slope 0.02 and
                // distance 20 give 100.4; with offset 5, no adjustment and a VDist of 8 the point
                // sits at 97.4.
                double verticalChange = centerLineElev + crossSlope * CrossSlopeHorizDist;
                double upOrDown = (pt.VAdjustment) ? xs.VertAdjustment : 0;
                pt.Elevation = verticalChange + xs.VertOffset - upOrDown - pt.VDist;
            }

            return pt.Elevation;
        }

        public void UpdateFromItemNumber()
        {
            // Update from Item Number if there has been a change in Substructure form.

            foreach (Section item in XList)
            {

                foreach (XData data in item.Data)
                {

                    // Points are matched by the stored item index, so only the displayed item
                    // number changes.
                    if (data.FromItem == SubItem.ItemIndex)
                    {
                        data.FromItemNumber = SubItem.ItemNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the header fields of the first section whose date equals Date, and does nothing if
        /// none matches. The constant elevation box is filled only when the constant reference is
        /// on. The button text tells whether the section already has points.
        /// </summary>
        public void FillXItem()
        {
            Section item = XList.Find(i => i.Date == Date);

            if (item == null) return;

            tbXSComments.Text = item.Comments;
            tbXSCollectedBy.Text = item.Collector;
            tbXSVertOffset.Text = item.VertOffset.ToString();
            tbXSVertAdjust.Text = item.VertAdjustment.ToString();
            cboxRefFace.Checked = item.RefFace;
            cboxVertRef.Checked = item.RefConstantVertical;

            if (cboxVertRef.Checked)
            {
                tbConstantVerticalElevation.Text = item.RefConstantVerticalElevation.ToString();
            }

            btnAddNewXSPoints.Text = item.Data.Count > 0 ? "Update Info" : "Add Points";
        }
    }
}
#endregion

/*
 * Manages the dated cross-sections in XList and their points, linking the date combo box, the type
 * radio buttons, the point inputs and the point list view. The selected combo index also serves as
 * the XList index (XIndex). That holds as long as the combo is filled from XList in the same
 * order, as Reorder_XList and LoadCrossSectionForm do. Points typed into the form are copied into
 * XData by AssignXPointsToVariables and given a station and elevation through
 * ApplyCalculatedPoint. Channel sections use vertical offsets, and plans use stored elevations.
 * Renaming a section's date updates hydraulic cases, charts and other combo boxes, with selection
 * handlers detached so that refills do not fire during the update.
 */
using System;
using System.Windows.Forms;
using Brease1;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Data;
using Fenvafen.Core.Geometry;
using Fenvafen.Core.Models;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        // Combobox that controls the data being shown from the XSection
        // gives context to datafields below
        public string Date { get; set; }
        /// <summary>
        /// Index into XList of the section shown in the form. It is set from the combo's selected
        /// index and looked up again after a re-sort.
        /// </summary>
        public int XIndex { get; set; }

        #region Cross Section Form Controls
        private void comboXSDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while the combo is empty or has no selection, and nothing is
            // loaded then.
            if (comboXSDate.SelectedIndex < 0) return;
            Date = comboXSDate.Text;
            XIndex = comboXSDate.SelectedIndex;
            Section XSection = XList[XIndex];
            List<XData> dataList = XSection.Data;

            ChangeXSTypeRadioButton(XIndex);
            FillXItem();

            // A section with no points and no point number in progress disables the point inputs.
            // Otherwise the inputs are filled and the list view is redrawn.
            if (dataList.Count == 0 && tbXSPtNo.Text == "")
            {
                TogglePointInput(false);
            }
            else
            {
                if (XIndex <= XList.Count - 1) FillXData(XSection.Type, dataList.Count);
                FillXListView();
            }
        }

        /// <summary>
        /// Saves the form's section fields into the section currently shown before the user picks
        /// another date, because SelectedIndexChanged refills those fields from the newly chosen
        /// section.
        /// </summary>
        private void comboXSDate_Enter(object sender, EventArgs e)
        {
            if (XIndex < 0 || XIndex >= XList.Count) return;
            AssignXSectionToVariables(XList[XIndex]);
        }

        private void comboXSDate_Click(object sender, EventArgs e)
        {
            if (XIndex < 0 || XIndex >= XList.Count) return;
            AssignXSectionToVariables(XList[XIndex]);
        }

        private void btnChangeXSDate_Click(object sender, EventArgs e)
        {
            if (comboXSDate.SelectedIndex < 0) return;
            Section selectedXSection = XList[comboXSDate.SelectedIndex];
            using (ChangeSectionDateDialog dialog = new ChangeSectionDateDialog(selectedXSection, XList))
            {
                // Nothing changes unless the dialog closes with OK. The dialog is given XList, and
                // its ConfirmedDate is used as it stands.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                ChangeSectionDate(selectedXSection, dialog.ConfirmedDate);
            }
        }

        private void ChangeSectionDate(Section section, string newDate)
        {
            string oldDate = section.Date;

            // Cases are matched with Section.SameDate rather than plain equality, and are moved to
            // the new date string.
            foreach (var hydraulicCase in cList.Where(c => Section.SameDate(c.XS, oldDate)))
                hydraulicCase.XS = newDate;

            // Charts are gathered from the chart lists, the single chart fields and every open
            // Chart form. Nulls from the single fields are dropped, the rest are limited to charts
            // tied to this form, and duplicates are removed so each chart is renamed once.
            var chartsToRename = ChartList
                .Concat(CaseChartList)
                .Concat(ScourCaseChartList)
                .Concat(new Chart[] { Chart, ActiveChart, Scour?.HydChart })
                .Concat(Application.OpenForms.OfType<Chart>())
                .Where(chart => chart != null && chart.Brease == this)
                .Distinct()
                .ToList();

            foreach (var chart in chartsToRename) chart.RenameSection(oldDate, newDate);

            RenameComboItem(XSHydraulicsCombo, XSHydraulicsCombo_SelectedIndexChanged, oldDate, newDate);
            RenameComboItem(xSectionCombo, xSectionCombo_SelectedIndexChanged, oldDate, newDate);

            // The handler is detached so that selecting the renamed entry does not reload the form
            // during the update. The finally block reattaches it even if sorting throws.
            comboXSDate.SelectedIndexChanged -= comboXSDate_SelectedIndexChanged;
            try
            {
                section.Date = Date = newDate;
                // A new date can move the section in date order, so the list is sorted and XIndex
                // is looked up again rather than kept.
                Reorder_XList();
                XIndex = XList.IndexOf(section);
                comboXSDate.SelectedIndex = comboXSDate.Items.IndexOf(newDate);
            }
            finally
            {
                comboXSDate.SelectedIndexChanged += comboXSDate_SelectedIndexChanged;
            }
        }

        private static void RenameComboItem(ComboBox combo, EventHandler handler, string oldDate, string newDate)
        {
            // Detaching the handler stops the item text replacement from running the combo's
            // selection logic.
            combo.SelectedIndexChanged -= handler;
            try
            {
                for (int i = 0; i < combo.Items.Count; i++)
                    if (Section.SameDate(combo.Items[i].ToString(), oldDate)) combo.Items[i] = newDate;
            }
            finally
            {
                combo.SelectedIndexChanged += handler;
            }
        }

        private void calendarXS_Validated(object sender, EventArgs e)
        {

        }

        private void calendarXS_CloseUp(object sender, EventArgs e)
        {
            AddNewCalendarDate();
        }
        private void AddNewCalendarDate()
        {
            // Dates are stored as invariant "M/d/yyyy" strings, so Reorder_XList and the combo
            // lookups below parse and match the same text in any locale.
            string newDate = calendarXS.Value.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
            // A date that already has a section selects that section instead of adding another.
            int existing = comboXSDate.FindStringExact(newDate);
            if (existing >= 0)
            {
                // Going through -1 raises SelectedIndexChanged for the section already shown too,
                // which refills the boxes that creating a section cleared.
                comboXSDate.SelectedIndex = -1;
                comboXSDate.SelectedIndex = existing;
                ToggleCreateXVisible(true);
                calendarXS.Visible = false;
                return;
            }
            // This item is short-lived, because Reorder_XList clears the combo and rebuilds it
            // from XList.
            comboXSDate.Items.Add(newDate);

            XList.Add(new Section(XIndex));
            int xs = XList.Count();
            XList[xs - 1].Date = newDate;

            if (XList[xs - 1].Date != null) Reorder_XList();
            // The new entry is found by its text because sorting may have placed it anywhere.
            // Selecting it fires SelectedIndexChanged, which points XIndex and Date at the new
            // section.
            comboXSDate.SelectedIndex = comboXSDate.FindStringExact(newDate);
            ToggleCreateXVisible(true);

            calendarXS.Visible = false;
            // New sections default to the channel type, and checking this radio also writes that
            // type into XList[XIndex].
            radioXSection.Checked = true;
            btnExportXSection.Visible = false;
            buttonImportXSection.Visible = true;
        }
        private void Reorder_XList()
        {
            // Uses the same restart-on-swap sort as the cross-slope list, but compares parsed
            // dates rather than strings, because "M/d/yyyy" text does not sort in date order
            // (month 10 would come before month 9). Sections with a null Date stay in XList but
            // are left out of the combo.
            int items = XList.Count();
            bool sorted = false;
            do
            {
                for (int i = 0; i < items - 1; i++)
                {
                    sorted = false;
                    if (Convert.ToDateTime(XList[i + 1].Date, CultureInfo.InvariantCulture) < Convert.ToDateTime(XList[i].Date, CultureInfo.InvariantCulture))
                    {
                        XList.Swap(XList, i, i + 1);
                        sorted = true;
                        break;
                    }
                }
            }
            while (sorted);

            comboXSDate.Items.Clear();
            foreach (Section x in XList)
            {
                if (x.Date != null)
                {
                    comboXSDate.Items.Add(x.Date);
                }
            }
        }
        private void radioXSection_CheckedChanged(object sender, EventArgs e)
        {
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
            // The column 3 header follows the input mode: vertical distance for channel sections.
            listViewXS.Columns[3].Text = "Vertical Dist.";
            lblXSAddVAdj.Visible = true;
            cboxAddVerticalAdjust.Visible = true;

            // CheckedChanged also fires when the button is unchecked, so the type is written only
            // when this button has just become checked.
            if (radioXSection.Checked) XList[XIndex].Type = "Channel X-Section";
        }
        private void radioPlans_CheckedChanged(object sender, EventArgs e)
        {
            // Plans points carry absolute elevations, so the vertical offset and adjustment inputs
            // are hidden and column 3 shows elevation.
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

            if (radioPlans.Checked) XList[XIndex].Type = "Engineering Plans";
        }
        public void btnCreateXSection_Click(object sender, EventArgs e)
        {
            ToggleCreateXVisible(false);
            calendarXS.Visible = true;
            // The section itself is created when the calendar closes, through calendarXS_CloseUp.
            calendarXS.Open();
            calendarXS.Select();
            TogglePointInput(false);

            listViewXS.Items.Clear();
            ClearControlsText(gboxXSCollectionInfo.Controls);
            ClearControlsText(gboxXSInput.Controls);
            // Resets the reference-item choice to its first entry, which requires the combo to
            // hold at least one item.
            comboXSFromItem.SelectedIndex = 0;
            cboxAddVerticalAdjust.Checked = false;
            comboXSPtDescription.Text = "";
        }

        public void btnAddNewXSPoints_Click(object sender, EventArgs e)
        {
            // Creates the section first if the calendar's date has none yet, so that XList[XIndex]
            // below refers to it.
            if (!comboXSDate.Items.Contains(calendarXS.Value.ToString("M/d/yyyy", CultureInfo.InvariantCulture)))
            {
                AddNewCalendarDate();
            }
            TogglePointInput(true);
            AssignXSectionToVariables(XList[XIndex]);
            calendarXS.Visible = false;

            // Point numbering starts at 1 for a new section.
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
        public void btnDeleteXSection_Click(object sender, EventArgs e)
        {
            // Removes the section whose date equals Date, together with the combo entry at the
            // current selection, then selects the first remaining date or none.
            for (int i = 0; i < XList.Count; i++)
            {
                if (XList[i].Date != Date)
                {
                    continue;
                }
                else
                {
                    int j = XList.FindIndex(x => x.Date == Date);
                    listViewXS.Items.Clear();
                    ClearControlsText(gboxXSCollectionInfo.Controls);
                    comboXSDate.Items.RemoveAt(comboXSDate.SelectedIndex);
                    XList.RemoveAt(j);
                    cboxRefFace.Checked = false;
                    comboXSDate.SelectedIndex = (comboXSDate.Items.Count == 0) ? -1 : 0;
                }
            }

            // Point input stays enabled only when some date is still selected.
            TogglePointInput((comboXSDate.SelectedIndex == -1) ? false : true);
            Chart?.Update();
            Chart?.Refresh();
        }

        private void btnNextPt_Click(object sender, EventArgs e)
        {
            // Stops when CheckControlsText reports true for the point inputs.
            if (CheckControlsText(gboxXSInput.Controls, true)) return;
            int ptNo = Convert.ToInt32(tbXSPtNo.Text);
            // In edit mode, the point being edited is found by its number.
            int i = XList[XIndex].Data.FindIndex(x => x.Point == ptNo);

            if (btnNextPt.Text == "Save Edit")
            {
                // An edited point is overwritten in place and is not re-sorted or renumbered.
                AssignXPointsToVariables(XList[XIndex], XList[XIndex].Data[i]);
                // The next point number offered is always one more than the current count.
                FillXListView(); tbXSPtNo.Text = (XList[XIndex].Data.Count + 1).ToString();
                tbXSHorizDist.Text = ""; tbXSVerticalDist.Text = ""; comboXSPtDescription.Text = "";
                Chart?.Update();
                Chart?.Refresh();
                btnNextPt.Text = "Next Point";
            }
            else
            {
                // The combo selection is read again as XIndex so the new point is built against
                // the section that is shown.
                XIndex = comboXSDate.SelectedIndex;
                XData newXPoint = new XData();
                AssignXPointsToVariables(XList[XIndex], newXPoint);

                foreach (Section x in XList)
                {
                    if (x.Date != Date) { continue; }
                    int sectionIndex = XList.IndexOf(x);
                    XList[sectionIndex].Data.Add(newXPoint);
                    // Points are ordered by station. After sorting, points are renumbered from 1
                    // to n, so a point's number matches its position.
                    XList[sectionIndex].Data = XList[sectionIndex].Data.OrderBy(p => Convert.ToDouble(p.Station)).ToList();
                    int pointCount = 1;
                    foreach (XData point in XList[sectionIndex].Data)
                    {
                        point.Point = pointCount;
                        pointCount++;
                    }
                }
                FillXListView(); tbXSPtNo.Text = (XList[XIndex].Data.Count + 1).ToString();
                tbXSHorizDist.Text = ""; tbXSVerticalDist.Text = ""; comboXSPtDescription.Text = "";
                Chart?.Update();
                Chart?.Refresh();
                btnNextPt.Text = "Next Point";
            }
 
        }

        private void editThisDataPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem item = listViewXS.FocusedItem;
            string number = item.SubItems[0].Text;
            // The first column holds the point number, which is matched as text.
            int i = XList[XIndex].Data.FindIndex(x => x.Point.ToString() == number);

            FillXData(XList[XIndex].Type, i);
            btnNextPt.Text = "Save Edit";
        }
        private void deleteThisDataPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection SelectedItems = listViewXS.SelectedItems;

            // Each selected row is looked up by its old point number, which is why renumbering
            // waits until all deletions are done. Deleting points 2 and 4 from 1 to 5 leaves 1, 3
            // and 5, which are then renumbered 1, 2 and 3.
            for (int i = SelectedItems.Count - 1; i >= 0; i--)
            {
                string number = SelectedItems[i].SubItems[0].Text;
                int j = XList[XIndex].Data.FindIndex(x => x.Point.ToString() == number);
                XList[XIndex].Data.RemoveAt(j);
            }

            for (int i = 0; i < XList[XIndex].Data.Count; i++)
            {
                XList[XIndex].Data[i].Point = i + 1;
            }
            FillXListView();
            FillXData(XList[XIndex].Type, XList[XIndex].Data.Count);
            Chart?.Refresh();
        }
        #endregion
        private void LoadCrossSectionForm()
        {
            int itemCount = XList.Count;
            // With no sections, only the create button and the date label stay visible, and
            // nothing else is loaded.
            ToggleCreateXVisible(itemCount != 0);
            if (itemCount == 0) return;

            // All points are recomputed before the combo is filled and index 0 is selected, so
            // their station and elevation strings are current when the first section is shown.
            CalculateAllXSections();
            calendarXS.Visible = false;
            comboXSDate.Items.Clear();
            foreach (Section xSection in XList) comboXSDate.Items.Add(xSection.Date);
            lblConstVertElev.Visible = false;
            comboXSDate.SelectedIndex = 0;
            ChangeXSTypeRadioButton(0);
            btnAddNewXSPoints.Visible = false;
        }
        private void ChangeXSTypeRadioButton(int xs)
        {
            // The survey and plans types both map to the plans button. An unknown type leaves the
            // radios as they are.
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
                default:
                    break;
            }
        }
        private void ToggleCreateXVisible(bool visible)
        {
            // The create button and the current-date label are skipped, so they stay visible
            // whatever the flag.
            foreach (Control x in gboxXSCollectionInfo.Controls)
            {
                switch (x.Name)
                {
                    case "btnCreateXSection":
                        break;
                    case "lblCurrentSectionDate":
                        break;
                    default:
                        x.Visible = visible;
                        break;
                }
            }
        }

        private void AssignXSectionToVariables(Section item)
        {
            // The type follows whichever radio is checked, and with neither checked the existing
            // type is kept.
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
            // Empty offset or adjustment text is stored as 0, and text that is not a number keeps
            // the stored value.
            item.VertOffset = (tbXSVertOffset.Text != "") ? (double.TryParse(tbXSVertOffset.Text, out double vertOffset) ? vertOffset : item.VertOffset) : 0;
            item.VertAdjustment = (tbXSVertAdjust.Text != "") ? (double.TryParse(tbXSVertAdjust.Text, out double vertAdjustment) ? vertAdjustment : item.VertAdjustment) : 0;
            item.RefFace = cboxRefFace.Checked;
            item.RefConstantVertical = Convert.ToBoolean(cboxVertRef.Checked);
        }

        private void AssignXPointsToVariables(Section xs, XData pt)
        {
            pt.Point = Convert.ToInt32(tbXSPtNo.Text);
            pt.FromItemNumber = comboXSFromItem.Text;
            pt.FromItem = comboXSFromItem.SelectedIndex;
            pt.Description = comboXSPtDescription.Text;

            switch (xs.Type)
            {
                case "Channel X-Section":
                    // Channel points store horizontal and vertical distances, with empty text read
                    // as 0, and derive their station and elevation from them.
                    pt.HDist = (tbXSHorizDist.Text != "") ? Convert.ToDouble(tbXSHorizDist.Text) : 0;
                    pt.VDist = (tbXSVerticalDist.Text != "") ? Convert.ToDouble(tbXSVerticalDist.Text) : 0;
                    pt.VAdjustment = cboxAddVerticalAdjust.Checked;
                    CalculateFieldPoint(xs, pt);
                    break;

                case "Engineering Survey":
                case "Engineering Plans":
                    pt.HDist = (tbXSHorizDist.Text != "") ? Convert.ToDouble(tbXSHorizDist.Text) : 0;
                    // Plans and survey points take the typed value as an absolute elevation. This
                    // box has no empty default, so the inputs must first pass CheckControlsText,
                    // as btnNextPt_Click does.
                    pt.HDist = Math.Round(pt.HDist, 2);
                    pt.Elevation = Convert.ToDouble(tbXSVerticalDist.Text);
                    ApplyCalculatedPoint(xs, pt, pt.Elevation, Fenvafen.Core.Geometry.CrossSectionPointElevationMode.AbsoluteElevation);
                    pt.StationString = FormatStationString(pt.Station.ToString());
                    pt.ElevationString = pt.Elevation.ToString("F2");
                    break;

                default:
                    break;
            }

        }
        internal void CalculateFieldPoint(Section section, XData point)
        {
            // Inputs are rounded to two decimals before the calculation, so 3.14159 is both used
            // and stored as 3.14.
            point.HDist = Math.Round(point.HDist, 2);
            point.VDist = Math.Round(point.VDist, 2);
            ApplyCalculatedPoint(section, point, null, Fenvafen.Core.Geometry.CrossSectionPointElevationMode.VerticalOffset);
            point.StationString = FormatStationString(point.Station.ToString());
            point.ElevationString = point.Elevation.ToString("F2");
        }
        public void CalculateAllXSections()
        {
            foreach (Section x in XList)
            {
                foreach (XData pt in x.Data)
                {
                    // Survey points are skipped and keep their stored values. Plans points keep
                    // their elevation, and only their station and station string are refreshed.
                    if (x.Type == "Channel X-Section")
                    {
                        ApplyCalculatedPoint(x, pt, null, Fenvafen.Core.Geometry.CrossSectionPointElevationMode.VerticalOffset);
                        pt.StationString = FormatStationString(pt.Station.ToString());
                        pt.ElevationString = pt.Elevation.ToString("F");
                    }
                    else if (x.Type == "Engineering Survey")
                    {
                        continue;
                    }
                    else if (x.Type == "Engineering Plans")
                    {
                        ApplyCalculatedPoint(x, pt, pt.Elevation, Fenvafen.Core.Geometry.CrossSectionPointElevationMode.AbsoluteElevation);
                        pt.StationString = FormatStationString(pt.Station.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes every point of one section in the mode its type requires, then refreshes both
        /// display strings.
        /// </summary>
        public void CalculateXSection(Section section)
        {
            foreach (XData point in section.Data)
            {
                // Recalculated XS might come from old version of Brease
                ApplyCalculatedPointForLegacySectionRecalculation(section, point);
                point.StationString = FormatStationString(point.Station.ToString());
                point.ElevationString = point.Elevation.ToString("F");
            }
        }
        public double CalculateEdgeStation(Section xs, XData xD)
        {
            // Converts the section and point to the core models and returns only the station,
            // without storing it on the point.
            return Fenvafen.Core.Geometry.CrossSectionPointCalculator.CalculateStation(this.ToCoreSectionForCalculation(xs), this.ToCorePointForCalculation(xD), this.GetCoreSubstructureForPoint(xD), this.CrossSlopeHorizDist);
        }
        public double CalculateXElevation(Section xs, XData pt)
        {
            // Reads pt.Station, so the station must already be set. The result is always computed
            // in vertical-offset mode and is both stored on the point and returned.
            pt.Elevation = Fenvafen.Core.Geometry.CrossSectionPointCalculator.CalculateElevation(this.ToCoreSectionForCalculation(xs), this.ToCorePointForCalculation(pt), pt.Station, this.BuildCoreVerticalAlignmentListForEvaluation(), this.GetCoreConstantCrossSlope(), this.GetCoreVaryingCrossSlopes(), this.CrossSlopeHorizDist, null, CrossSectionPointElevationMode.VerticalOffset, true);
            return pt.Elevation;
        }
        private void ApplyCalculatedPointForLegacySectionRecalculation(Section section, XData point)
        {
            // Only plans sections pass their stored elevation, which is used as an absolute value.
            // Every other type, survey included, is recomputed from vertical offsets with no
            // stored elevation.
            double? storedElevation = (section.Type == "Engineering Plans")
                ? (double?)point.Elevation
                : null;
            CrossSectionPointElevationMode elevationMode = section.Type == "Engineering Plans"
                ? CrossSectionPointElevationMode.AbsoluteElevation
                : CrossSectionPointElevationMode.VerticalOffset;
            ApplyCalculatedPoint(section, point, storedElevation, elevationMode);
        }
    }
}

/*
 * The cross-section and substructure parts of the bridge form: they fill the point-entry controls,
 * keep the per-date cross sections in XList in step with the form, write and read both the
 * cross-section block and the project-information block of the text data file, swap unit suffixes
 * in labels, and manage the list of piers, abutments and bents in SubItemsList. Most cross-section
 * handlers find the working section by matching its Date against the form's Date; they pass it to
 * CalculateXSection and then rebuild the list view with FillXListView. ReadInCrossSection works
 * line by line on the shared _readLine and expects the exact layout WriteCrossSection produces.
 * Substructure editing moves through SubItem and SubIndex, which follow the selection in
 * comboSubEntryNumber. Saving re-sorts SubItemsList by station and renumbers each item's ItemIndex
 * to its new position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CBrease1.Analysis;
using CBrease1.General;

namespace Brease1
{
	/// <summary>
	///     Summary description for FormGeneral.
	/// </summary>
	public partial class FormGeneral : Form
    {
        /// <summary>
        /// Fills the point-entry controls for one point of the section at XIndex. When dataIndex
        /// equals the point count, the call is for a new point and only the point number is
        /// proposed. Otherwise every field of that point is copied into the controls, and xsType
        /// decides which values go into the two distance boxes.
        /// </summary>
        public void FillXData(string xsType, int dataIndex)
        {
            List<XData> xData;

            var xList = XList;
            // The section is taken by XIndex here, whereas the event handlers below find it by
            // matching Date.
            xData = xList[XIndex].Data;
            // For example, with 3 points and dataIndex 3, the box shows "4" and the other controls
            // keep their current contents.
            if (dataIndex == xData.Count)
                tbXSPtNo.Text = (xData.Count + 1).ToString();
            else
            {
                tbXSPtNo.Text = xData[dataIndex].Point.ToString();
                comboXSFromItem.SelectedIndex = xData[dataIndex].FromItem;
                var description = xData[dataIndex].Description;
                comboXSPtDescription.Text = description;
                // Any xsType other than these three names leaves the distance boxes and the
                // adjustment check box as they were.
                switch (xsType)
                {
                    case "Channel X-Section":
                        tbXSHorizDist.Text = xData[dataIndex].HDist.ToString();
                        tbXSVerticalDist.Text = xData[dataIndex].VDist.ToString();
                        cboxAddVerticalAdjust.Checked = xData[dataIndex].VAdjustment;
                        break;
                    case "Engineering Survey":
                        // Survey data shows the station and elevation strings instead of the
                        // numeric offsets, and the vertical adjustment does not apply, so the box
                        // is cleared.
                        tbXSHorizDist.Text = xData[dataIndex].StationString;
                        tbXSVerticalDist.Text = xData[dataIndex].ElevationString;
                        cboxAddVerticalAdjust.Checked = false;
                        break;
                    case "Engineering Plans":
                        tbXSHorizDist.Text = xData[dataIndex].HDist.ToString();
                        tbXSVerticalDist.Text = xData[dataIndex].ElevationString;
                        cboxAddVerticalAdjust.Checked = false;
                        break;
                }
            }
        }

        private void tbXSComments_Validated(object sender, EventArgs e)
        {
            // Find returns the first section whose Date equals the form's Date; the text goes into
            // that section without any other check.
            var section = XList.Find(i => i.Date == Date);
            section.Comments = tbXSComments.Text;
        }

        private void tbXSCollectedBy_Validated(object sender, EventArgs e)
        {
            var section = XList.Find(i => i.Date == Date);
            section.Collector = tbXSCollectedBy.Text;
        }

        private void tbXSVertOffset_Validated(object sender, EventArgs e)
        {
            var section = XList.Find(i => i.Date == Date);
            // The value is applied only when the text differs from the stored value's string and
            // parses as a number. Typing "2.50" over a stored 2.5 still counts as a change,
            // because "2.50" is not "2.5", so the section is recalculated with the same value.
            if (tbXSVertOffset.Text != section.VertOffset.ToString() &&
                double.TryParse(tbXSVertOffset.Text, out var vertOffset))
            {
                section.VertOffset = vertOffset;
                CalculateXSection(section);
                FillXListView();
            }
        }

        private void tbXSVertAdjust_Validated(object sender, EventArgs e)
        {
            var section = XList.Find(i => i.Date == Date);
            if (tbXSVertAdjust.Text != section.VertAdjustment.ToString())
            {
                section.VertAdjustment = Convert.ToDouble(tbXSVertAdjust.Text);
                CalculateXSection(section);
                FillXListView();
            }
        }

        private void cboxRefFace_CheckedChanged(object sender, EventArgs e)
        {
            var section = XList.Find(i => i.Date == Date);
            if (cboxRefFace.Checked != section.RefFace)
            {
                section.RefFace = cboxRefFace.Checked;
                CalculateXSection(section);
                FillXListView();
            }
        }

        private void cboxVertRef_CheckedChanged(object sender, EventArgs e)
        {
            // The elevation label and box are shown only while a constant vertical reference is
            // selected.
            lblConstVertElev.Visible = cboxVertRef.Checked;
            tbConstantVerticalElevation.Visible = cboxVertRef.Checked;
            // The flag is stored on the section at XIndex, while the recalculation below uses the
            // section found by Date.
            XList[XIndex].RefConstantVertical = cboxVertRef.Checked;
            var section = XList.Find(i => i.Date == Date);
            // Turning the option on only empties the elevation box, and recalculation waits until
            // an elevation is entered and validated. Turning it off recalculates at once.
            if (cboxVertRef.Checked)
            {
                tbConstantVerticalElevation.Text = "";
            }
            else
            {
                CalculateXSection(section);
                FillXListView();
            }
        }

        private void tbConstantVerticalElevation_Validated(object sender, EventArgs e)
        {
            var section = XList.Find(i => i.Date == Date);
            // The else below belongs to the inner if. The message appears only when the box is
            // empty, and an empty box always differs from the stored number's string.
            if (tbConstantVerticalElevation.Text != section.RefConstantVerticalElevation.ToString())
                if (tbConstantVerticalElevation.Text != "")
                {
                    section.RefConstantVerticalElevation = Convert.ToDouble(tbConstantVerticalElevation.Text);
                    CalculateXSection(section);
                    FillXListView();
                }
                else
                    MessageBox.Show("Missing Constant Elevation Value.  Please Correct.");
        }

        /// <summary>
        /// Rebuilds the list view from the first section whose Date matches the form's Date; later
        /// sections with the same Date are not shown. Each point becomes one row with these
        /// columns: point, from-item number, horizontal distance, vertical distance, Yes/No
        /// adjustment, description, formatted station and elevation string.
        /// </summary>
        public void FillXListView()
        {
            listViewXS.Items.Clear();
            foreach (var section in XList)
            {
                // Only the section for the selected date is displayed.
                if (section.Date != Date) continue;
                foreach (var xD in section.Data)
                {
                    var lvi = new ListViewItem(Convert.ToString(xD.Point));
                    lvi.SubItems.Add(xD.FromItemNumber);
                    // The rounding is stored back into the point itself, not only into the
                    // displayed text, so a value such as 12.345 is kept as 12.35 from here on.
                    xD.HDist = Math.Round(xD.HDist, 2);
                    lvi.SubItems.Add(xD.HDist.ToString());
                    xD.VDist = Math.Round(xD.VDist, 2);
                    lvi.SubItems.Add(xD.VDist.ToString());
                    lvi.SubItems.Add(xD.VAdjustment ? "Yes" : "No");
                    lvi.SubItems.Add(xD.Description);
                    lvi.SubItems.Add(FormatStationString(xD.StationString));
                    lvi.SubItems.Add(xD.ElevationString);
                    listViewXS.Items.Add(lvi);
                }

                // The input group and the list are only ever shown here, never hidden.
                if (section.Data.Count > 0) TogglePointInput(true);

                // The columns are sized to their content first and then to their headers.
                listViewXS.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                listViewXS.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                // Column 5 holds the description, and its width is capped at 500 pixels so a long
                // description cannot make the list too wide.
                var descriptionWidth = listViewXS.Columns[5].Width;
                if (descriptionWidth > 500) listViewXS.Columns[5].Width = 500;
                // The loop stops after the first matching section.
                break;
            }

            // Once points are visible, the import and add-points buttons are hidden and export is
            // offered.
            if (listViewXS.Visible)
            {
                buttonImportXSection.Visible = false;
                btnAddNewXSPoints.Visible = false;
                btnExportXSection.Visible = true;
            }
        }

        /// <summary>
        /// The point input group and the list view are always shown or hidden together.
        /// </summary>
        public void TogglePointInput(bool visible)
        {
            gboxXSInput.Visible = visible;
            listViewXS.Visible = visible;
        }

        /// <summary>
        /// Writes the cross-section block: a header line and a count, then for each section its
        /// key=value lines, the point count, a column header and one tab-indented comma-separated
        /// line per point. ReadInCrossSection reads these lines back in this exact order, so any
        /// line added, removed or moved here must be matched there.
        /// </summary>
        private void WriteCrossSection(TextWriter sw)
        {
            sw.WriteLine("");
            sw.WriteLine("#CROSS SECTION DATA#");
            sw.WriteLine("Number of Cross Section Items=" + XList.Count);
            sw.WriteLine("");

            foreach (var section in XList)
            {
                sw.WriteLine("Cross Section Date=" + section.Date);
                sw.WriteLine("Section Type=" + section.Type);
                sw.WriteLine("Comments=" + section.Comments);
                sw.WriteLine("Collector=" + section.Collector);
                sw.WriteLine("Vertical Offset=" + section.VertOffset);
                sw.WriteLine("Vertical Adjustment=" + section.VertAdjustment);
                sw.WriteLine("Ref Face=" + section.RefFace);
                sw.WriteLine("Ref Constant Elevation=" + section.RefConstantVertical);
                // The constant elevation line is written only when the flag is true, and the
                // reader reads it under the same condition.
                if (section.RefConstantVertical)
                    sw.WriteLine("Constant Elevation=" + section.RefConstantVerticalElevation);
                sw.WriteLine();
                sw.WriteLine("Number of Points=" + section.Data.Count);
                // The header names eight columns, but each point line carries a ninth field,
                // FromItemNumber. The reader uses that ninth field to tell this layout apart from
                // the eight-field one.
                sw.WriteLine(
                    "\tPoint Number, From Item, Horiz. Dist., Vert. Dist., Add Adjust., Description, Station, Elev.");
                foreach (var xData in section.Data)
                {
                    // The description is wrapped in double quotes, and the reader splits on quotes
                    // to get it back, so a description containing a comma still reads correctly.
                    var description = "\"" + xData.Description + "\"";
                    sw.WriteLine("\t" + xData.Point + "," + xData.FromItem + "," + xData.HDist + "," + xData.VDist +
                                 "," + xData.VAdjustment + "," + description + "," + xData.Station + "," +
                                 xData.ElevationString + "," + xData.FromItemNumber);
                }

                sw.WriteLine("");
            }
        }

        /// <summary>
        /// Precondition: _readLine already holds the "Number of Cross Section Items=N" line when
        /// this is called. The method rebuilds each section from the fixed line order written by
        /// WriteCrossSection and appends it to XList, which is then reordered. A count of zero or
        /// less reads one more line and returns without adding anything.
        /// </summary>
        public void ReadInCrossSection(StreamReader sr)
        {
            var readLine = _readLine;
            var items = readLine.Split('=');
            var numItems = Convert.ToInt32(items[1]);
            // Consumes the blank line that follows the count line.
            _readLine = sr.ReadLine();
            if (numItems <= 0) return;

            for (var j = 0; j < numItems; j++)
            {
                var section = new Section(j + 1);
                // Skips blank lines until the section's date line. A null line at the end of the
                // stream also stops the skipping.
                do
                    _readLine = sr.ReadLine();
                while (_readLine == "");

                items = _readLine?.Split('=');
                if (items != null && items.Length > 1)
                {
                    // The date text is everything after the first '='.
                    var dateString = items[1]?.Trim();

                    // Define a broad range of date formats
                    string[] dateFormats = {
                        // Year-only formats
                        "yyyy", "yy",

                        // Month/Year formats (slash or dash separators)
                        "M/yyyy", "MM/yyyy", "M/yy", "MM/yy",
                        "M-yyyy", "MM-yyyy",

                        // Month/Day/Year formats
                        "MM/dd/yyyy", "M/dd/yyyy", "MM/d/yyyy", "M/d/yyyy",

                        // ISO and international formats
                        "yyyy-MM-dd", "yyyy-M-d",
                        "dd-MM-yyyy", "d-M-yyyy", "d-MM-yyyy",
                        "yyyy.MM.dd", "MM.dd.yyyy",

                        // Month/Day formats (no year)
                        "MM/dd", "M/d", "dd-MM", "d-M",

                        // European formats
                        "dd/MM/yyyy", "d/MM/yyyy", "dd/MM/yy", "d/MM/yy",

                        // Month/Year formats (dash separators)
                        "MM-yyyy", "MM/yyyy",

                        // String month formats (less likely but included for completeness)
                        "yyyy/MM", "MMM yyyy", "MMM dd, yyyy"
                    };

                    // The listed exact formats are tried first, and a general invariant-culture
                    // parse is the fallback. If both fail, this code leaves Date unassigned.
                    if (DateTime.TryParseExact(dateString, dateFormats, System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out var date) ||
                        DateTime.TryParse(dateString, 
                            System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out date))
                    {
                        // The parsed date is always normalized to month/day/year without leading
                        // zeros, so a year-first or two-digit-month date from an older file
                        // matches the form used elsewhere. The formatted string contains no space,
                        // so the Split leaves it whole.
                        var dateEntry = date.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture).Split(' ');
                        section.Date = dateEntry[0];
                    }
                }

                // The next seven lines are read by position, not by key: type, comments,
                // collector, vertical offset, vertical adjustment, reference face and the
                // constant-elevation flag. Only the text between the first and second '=' is kept,
                // so a comment that contains '=' is cut short.
                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                section.Type = items?[1];

                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                section.Comments = items?[1];

                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                section.Collector = items?[1];

                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                section.VertOffset = Convert.ToDouble(items?[1]);

                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                section.VertAdjustment = Convert.ToDouble(items?[1]);

                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                section.RefFace = Convert.ToBoolean(items?[1]);

                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                section.RefConstantVertical = Convert.ToBoolean(items?[1]);
                // This mirrors the conditional write, so the elevation line is read only when the
                // flag is true.
                if (section.RefConstantVertical)
                {
                    _readLine = sr.ReadLine();
                    items = _readLine?.Split('=');
                    section.RefConstantVerticalElevation = Convert.ToDouble(items?[1]);
                }

                // The first read consumes the blank line after the header values, and the second
                // reads the point-count line.
                _readLine = sr.ReadLine();
                _readLine = sr.ReadLine();
                items = _readLine?.Split('=');
                var numPoints = Convert.ToInt32(items?[1]);

                // Skips the column header line.
                _readLine = sr.ReadLine();
                for (var i = 0; i < numPoints; i++)
                {
                    var xData = new XData();
                    _readLine = sr.ReadLine();
                    // Splitting on quotes separates the numeric head, the description and the
                    // tail. For example, the line \t3,1,12.5,4.2,True,"Toe",105,98.4,2 gives a
                    // head of \t3,1,12.5,4.2,True, a description of Toe, and a tail of
                    // ,105,98.4,2.
                    var its = _readLine.Split('"');

                    items = its[0].Split(',');

                    xData.Point = Convert.ToInt32(items[0].Replace("\t", ""));
                    xData.FromItem = Convert.ToInt32(items[1]);
                    xData.HDist = Convert.ToDouble(items[2]);
                    xData.VDist = Convert.ToDouble(items[3]);
                    xData.VAdjustment = items[4].ToLower() == "true" ? true : false;
                    xData.Description = its[1];
                    // The tail starts with a comma, so items[0] is empty, items[1] is the station
                    // and items[2] is the elevation. A fourth element exists only when the ninth
                    // FromItemNumber field was written.
                    items = its[2].Split(',');
                    xData.StationString = items[1];
                    xData.ElevationString = items[2];
                    xData.Station = Convert.ToDouble(xData.StationString);
                    xData.Elevation = Convert.ToDouble(xData.ElevationString);
                    // With the ninth field present, the second column is an index into
                    // SubItemsList, and the number is taken from that item rather than from the
                    // file. SubItemsList must therefore already be loaded and must contain that
                    // index.
                    if (items.Length >= 4)
                        xData.FromItemNumber = SubItemsList[xData.FromItem].ItemNumber;
                    else
                    {
                        xData.FromItemNumber = xData.FromItem.ToString();
                        // Without the ninth field, the second column is taken to be an item
                        // number. Its position in SubItemsList becomes FromItem, which is -1 when
                        // no item has that number.
                        xData.FromItem = SubItemsList.IndexOf(
                            SubItemsList.Where(p => p.ItemNumber == xData.FromItemNumber).FirstOrDefault());
                    }

                    section.Data.Add(xData);
                }

                XList.Add(section);
            }

            // Reorder_XList is called after every section has been added.
            Reorder_XList();
        }

        /// <summary>
        /// Copies the project-information controls into the shared fields. Any state other than
        /// English counts as metric, and any state other than upstream counts as downstream.
        /// </summary>
        private void AssignProjectInfoFormToVariables()
        {
            BridgeLocation = tbBridgeLocation.Text;
            BridgeName = tbBridgeName.Text;
            BridgeId = tbBridgeID.Text;
            if (radioEnglish.Checked)
            {
                UnitSystem = "English";
                UnitL = "(ft)";
            }
            else
            {
                UnitSystem = "Metric";
                UnitL = "(m)";
            }

            XSectionSide = radioUpstream.Checked ? "Upstream" : "Downstream";
            CurrentUser = tbCurrentUser.Text;
            OriginalUser = tbOriginalUser.Text;
        }

        private void LoadProjectInfoForm()
        {
            tbBridgeID.Text = BridgeId;
            tbBridgeName.Text = BridgeName;
            tbBridgeLocation.Text = BridgeLocation;
            // A value that is neither expected string leaves the radio buttons as they are.
            if (XSectionSide == "Upstream")
                radioUpstream.Checked = true;
            else if (XSectionSide == "Downstream")
                radioDownstream.Checked = true;

            if (UnitSystem == "English")
                radioEnglish.Checked = true;
            else if (UnitSystem == "Metric")
                radioMetric.Checked = true;

            tbOriginalUser.Text = OriginalUser;
            tbCurrentUser.Text = CurrentUser;
            ResizeForm(tabGeneralForm, 850, 650);
        }

        /// <summary>
        /// Sets the new and old unit suffixes, then rewrites the text of every label on every tab.
        /// Only the label text changes; no stored values are converted. Clicking English when it is
        /// already in use replaces "(m)" with "(ft)" in labels that already read "(ft)", so nothing
        /// changes.
        /// </summary>
        private void radioEnglish_Click(object sender, EventArgs e)
        {
            if (radioEnglish.Checked)
            {
                UnitSystem = "English";
                NewUnitL = "(ft)";
                OldUnitL = "(m)";
            }
            else
            {
                UnitSystem = "Metric";
                NewUnitL = "(m)";
                OldUnitL = "(ft)";
            }

            // Each tab's top-level controls are passed to SwitchUnitLabels, which descends into
            // nested containers.
            for (var i = 0; i < tabGeneralForm.TabCount; i++)
            {
                var tab = tabGeneralForm.TabPages[i];
                var controls = tab.Controls;
                foreach (Control c in controls) SwitchUnitLabels(tab, c, OldUnitL, NewUnitL);
            }
        }


        private void radioMetric_Click(object sender, EventArgs e)
        {
            if (radioMetric.Checked)
            {
                UnitSystem = "Metric";
                NewUnitL = "(m)";
                OldUnitL = "(ft)";
            }
            else
            {
                UnitSystem = "English";
                NewUnitL = "(ft)";
                OldUnitL = "(m)";
            }

            for (var i = 0; i < tabGeneralForm.TabCount; i++)
            {
                var tab = tabGeneralForm.TabPages[i];
                var controls = tab.Controls;
                foreach (Control c in controls) SwitchUnitLabels(tab, c, OldUnitL, NewUnitL);
            }
        }

        /// <summary>
        /// Walks the control tree depth-first and replaces the old suffix with the new one in each
        /// Label's text. For example, "Width (m)" becomes "Width (ft)". A Label's own child
        /// controls are not visited.
        /// </summary>
        public void SwitchUnitLabels(object tab, Control c, string OldUnitL, string NewUnitL)
        {
            if (c is Label)
            {
                var l = (Label)c;
                var newText = l.Text.Replace(OldUnitL, NewUnitL);
                l.Text = newText;
            }
            else
            {
                foreach (Control d in c.Controls)
                {
                    SwitchUnitLabels(tab, d, OldUnitL, NewUnitL);
                }
            }
        }

        public void WriteProjectInfo(StreamWriter sw)
        {
            sw.WriteLine("#PROJECT INFORMATION#");
            sw.WriteLine("Bridge Number=" + BridgeId);
            sw.WriteLine("Bridge Name=" + BridgeName);
            sw.WriteLine("Location=" + BridgeLocation);
            sw.WriteLine("X-Section Side=" + XSectionSide);
            sw.WriteLine("Unit System=" + UnitSystem);
            sw.WriteLine("Original User=" + OriginalUser);
            sw.WriteLine("Current User=" + CurrentUser);
        }

        /// <summary>
        /// Assigns one project-information value by its key name; an unknown name is ignored.
        /// </summary>
        private void ReadInProjectData(string header, string name, string val)
        {
            switch (name)
            {
                case "Bridge Number":
                    BridgeId = val;
                    break;
                case "Bridge Name":
                    BridgeName = val;
                    break;
                case "Location":
                    BridgeLocation = val;
                    break;
                case "X-Section Side":
                    XSectionSide = val;
                    break;
                case "Unit System":
                    UnitSystem = val;
                    break;
                case "Original User":
                    OriginalUser = val;
                    break;
                case "Current User":
                    CurrentUser = val;
                    break;
            }
            // The window title is reset on every call, including calls with an unknown name, so it
            // ends up showing the last BridgeId read.
            this.Text = "Bridge " + BridgeId;
        }

        // 4.0	Substructure
        public bool IsUpdatingSubForm { get; set; }

        public int SubIndex { get; set; }

        public SubstructureItem SubItem { get; set; }

        /// <summary>
        /// Sorts SubItemsList by station in ascending order. Each pass stops at the first pair
        /// found out of order, swaps it and starts again from the beginning, and the loop ends
        /// after a full pass with no swap. Items with equal stations are never swapped, so they
        /// keep their relative order.
        /// </summary>
        private void Reorder_SubItemsList()
        {
            //  Re-orders items in SubItemList (pier, abutment and bent) in ascending order    
            var count = SubItemsList.Count;
            var didSwap = false;
            do
            {
                // With fewer than two items this loop never runs, didSwap stays false and the do
                // loop exits at once.
                for (var i = 0; i < count - 1; i++)
                {
                    didSwap = false;
                    // Stations are compared as numbers after UnformatStationString, not as text.
                    if (Convert.ToDouble(UnformatStationString(SubItemsList[i + 1].LStation.ToString())) <
                        Convert.ToDouble(UnformatStationString(SubItemsList[i].LStation.ToString())))
                    {
                        SubItemsList.Swap(SubItemsList, i, i + 1);
                        didSwap = true;
                        break;
                    }
                }
            } while (didSwap);

            // After sorting, ItemIndex is renumbered to match each item's position. This keeps
            // SubItemsList[i].ItemIndex equal to i, which the combo-box selection relies on.
            for (var i = 0; i < SubItemsList.Count; i++)
            {
                SubItemsList[i].ItemIndex = i;
            }

            dataGridSummaryBridgeItems.Rows.Clear();
            DisplayDataGridItems();
        }

        private void tbSubItemStation_Validated(object sender, EventArgs e)
        {
            tbSubItemStation.Text = FormatStationString(tbSubItemStation.Text);
        }

        /// <summary>
        /// Ignores an empty box and the case where no item with a number is being edited.
        /// </summary>
        private void tbSubNumber_TextChanged(object sender, EventArgs e)
        {
            if (tbSubNumber.Text == "") return;

            if (SubItem == null || SubItem.ItemNumber == null) return;

            // If the typed number sits in the combo's mirror position of the current item, the
            // whole numbering is reversed. For example, with 4 items and the current item at index
            // 0, typing the entry found at combo index 3 gives 4 - 0 - 1 = 3, so ReverseNumbering
            // runs.
            var subEntryCount = comboSubEntryNumber.Items.IndexOf(tbSubNumber.Text);
            if (subEntryCount == SubItemsList.Count() - SubItem.ItemIndex - 1)
                ReverseNumbering();

            // The new number is stored, the combo entries are rebuilt, and the current item is
            // selected again by its index.
            SubItem.ItemNumber = tbSubNumber.Text;
            UpdateComboSubItemNumber();
            comboSubEntryNumber.SelectedIndex = SubItem.ItemIndex;
            UpdateFromItemNumber();
        }

        private void btnCreateNewSubItem_Click(object sender, EventArgs e)
        {
            //  Create new SubstructureItem object. 
            //  Assign an item number. Increment the item number, if possible.
            //  Otherwise just add 1 to the list count
            //  Add item to the list and clear the form

            SubItem = new SubstructureItem(SubItemsList.Count);
            if (SubItemsList.Count > 0)
            {
                // A numeric last item number is incremented: a last number of "3" gives "4".
                // Otherwise the list count is used, so three items with a last number of "A" give
                // "3". An empty list starts at "1".
                SubItem.ItemNumber = int.TryParse(SubItemsList.Last().ItemNumber, out var val) ? 
                    (val + 1).ToString() : SubItemsList.Count.ToString();
            }
            else
                SubItem.ItemNumber = (SubItemsList.Count + 1).ToString();

            SubItem.Name = "Pier";
            // The item is added to the list before any of its data is entered, and it defaults to
            // a pier.
            SubItemsList.Add(SubItem);

            ClearSubstructureData();
            MainVisible(true);
            btnCreateNewSubItem.Visible = false;
            btnDeleteSubItem.Visible = true;
            btnDuplicateSubItem.Visible = true;
            btnSaveDataForSubItem.Visible = true;
            btnPreviewBridgeItem.Visible = true;
            // Setting this text raises the number-changed handler, and SubItem is already the new
            // item at that point.
            tbSubNumber.Text = SubItem.ItemNumber;

            UpdateComboSubItemNumber();
            comboSubEntryNumber.SelectedIndex = comboSubEntryNumber.Items.Count - 1;
        }

        public void Delete_All_Substructure_Items()
        {
            SubItemsList.Clear();
            dataGridSummaryBridgeItems.Rows.Clear();
            ClearControlsText(tabSubstructure.Controls);

            comboSubEntryNumber.Text = "";
            comboSubEntryNumber.Items.Clear();

            radioAbutment.Checked = false;
            radioBent.Checked = false;
            radioPier.Checked = false;

            comboApplyVaryDepthLt.Text = "";
            comboApplyVaryDepthRt.Text = "";
            comboApplyVaryDepthLt.Items.Clear();
            comboApplyVaryDepthRt.Items.Clear();

            comboFoundationType.Text = "";
            btnCreateNewSubItem.Visible = true;
        }

        /// <summary>
        /// Removes the current item and its combo entry at SubIndex. The selection then moves to
        /// the previous entry, or to the first entry when the first was deleted, or to none when
        /// the list is empty.
        /// </summary>
        private void btnDeleteSubItem_Click(object sender, EventArgs e)
        {
            if (SubItemsList.Count == 0) return;

            SubItemsList.Remove(SubItem);
            comboSubEntryNumber.Items.RemoveAt(SubIndex);
            UpdateComboSubItemNumber();
            ClearSubstructureData();
            // Changing the selection raises comboSubEntryNumber_SelectedIndexChanged, which
            // updates SubIndex and SubItem before the form is reloaded below.
            if (SubIndex == 0 && comboSubEntryNumber.Items.Count == 0)
                comboSubEntryNumber.SelectedIndex = -1;
            else if (SubIndex == 0)
                comboSubEntryNumber.SelectedIndex = 0;
            else
                comboSubEntryNumber.SelectedIndex = SubIndex - 1;

            btnCreateNewSubItem.Visible = true;

            LoadSubstructureForm(SubIndex);
            UpdateCalculations();
            this.Chart?.Refresh();
        }

        /// <summary>
        /// The current item is saved first so that the copy takes its values from the form. The
        /// copy is appended at the end of the list and given the index of that position.
        /// </summary>
        private void btnDuplicateSubItem_Click(object sender, EventArgs e)
        {
            // CheckValues returns true when a visible field is blank, and that stops the
            // duplication.
            if (CheckValues()) return;
            AssignSubstructureToVariables(SubItem, true);

            // The copy is built from the form after the current item has been saved, so it takes
            // the same values.
            var copyItem = new SubstructureItem(SubItemsList.Count);

            AssignSubstructureToVariables(copyItem, false);
            SubItemsList.Add(copyItem);

            UpdateComboSubItemNumber();
            comboSubEntryNumber.SelectedIndex = copyItem.ItemIndex;
            DisplayDataGridItems();
            // The station box is emptied, leaving the copy's station to be entered.
            tbSubItemStation.Clear();
            btnCreateNewSubItem.Visible = false;
        }

        private void btnSaveDataForSubItem_Click(object sender, EventArgs e)
        {
            // A true result from AssignSubstructureToVariables means the values were not accepted,
            // and nothing else runs.
            if (AssignSubstructureToVariables(SubItem, true)) return;

            // Saving re-sorts the items by station and renumbers their indexes, so the saved item
            // may move to another position in the list.
            Reorder_SubItemsList();
            btnCreateNewSubItem.Visible = true;

            this.Chart?.Refresh();
        }

        private void btnPreviewBridgeItem_Click(object sender, EventArgs e)
        {
            if (CheckValues()) return;

            var fBridgePicture = new FormBridgeItemPicture();
            fBridgePicture.Show();
            fBridgePicture.DrawSubstructureItem(SubItem);
        }

        /// <summary>
        /// Keeps SubIndex and SubItem in step with the combo. The form is reloaded only when the
        /// combo has focus, which means the user changed the selection. A change made in code
        /// updates only the index and the item.
        /// </summary>
        private void comboSubEntryNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // IsUpdatingSubForm is set back to false only on the path that reloads the form; the
            // two early returns leave it true.
            IsUpdatingSubForm = true;
            SubIndex = comboSubEntryNumber.SelectedIndex;
            if (SubItemsList.Count == 0) return;

            SubItem = SubItemsList[SubIndex];
            if (!comboSubEntryNumber.Focused) return;

            LoadSubstructureForm(SubIndex);
            IsUpdatingSubForm = false;
        }

        private void comboFoundationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the footing, pile, seal and pile-count controls that fit the chosen
            // foundation. The column group is shown first for every choice and is hidden again
            // only by the default case.
            var foundationText = comboFoundationType.Text;
            gboxColumn.Visible = true;
            switch (foundationText)
            {
                case "Spreadfooting (SF)":
                    gboxFooting.Visible = true;
                    gboxPiles.Visible = false;
                    tbBOTremie.Visible = false;
                    lblBOTremie.Visible = false;
                    break;
                case "Spreadfooting on Seal (SFS)":
                    gboxFooting.Visible = true;
                    gboxPiles.Visible = false;
                    tbBOTremie.Visible = true;
                    lblBOTremie.Visible = true;
                    break;
                case "Pile Cap (PC)":
                    gboxFooting.Visible = true;
                    gboxPiles.Visible = true;
                    tbBOTremie.Visible = false;
                    lblBOTremie.Visible = false;
                    tbPileSpacing.Visible = true;
                    lblPileSpacing.Visible = true;
                    tbNumPiles.Visible = true;
                    lblNumPiles.Visible = true;
                    break;
                case "Pile Cap on Seal (PCS)":
                    gboxFooting.Visible = true;
                    gboxPiles.Visible = true;
                    tbBOTremie.Visible = true;
                    lblBOTremie.Visible = true;
                    tbPileSpacing.Visible = true;
                    lblPileSpacing.Visible = true;
                    tbNumPiles.Visible = true;
                    lblNumPiles.Visible = true;
                    break;
                // The seal bottom-elevation controls are not touched here or for shafts, so they
                // keep the visibility set by the previous choice.
                case "Pile Extension (PE)":
                    gboxFooting.Visible = false;
                    gboxPiles.Visible = true;
                    tbPileSpacing.Visible = false;
                    lblPileSpacing.Visible = false;
                    tbNumPiles.Visible = false;
                    lblNumPiles.Visible = false;
                    break;
                case "Shafts (Sft)":
                    gboxFooting.Visible = false;
                    gboxPiles.Visible = true;
                    tbPileSpacing.Visible = false;
                    lblPileSpacing.Visible = false;
                    tbNumPiles.Visible = false;
                    lblNumPiles.Visible = false;
                    break;
                // For "Unknown (?)", the group visibility stays as it was, apart from the column
                // group shown above.
                case "Unknown (?)":
                    break;
                // Any other text, including an empty box, hides the footing, column and pile
                // groups.
                default:
                    gboxFooting.Visible = false;
                    gboxColumn.Visible = false;
                    gboxPiles.Visible = false;
                    break;
            }
        }

        private void copyBridgeItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }


        private void deleteSelectedBridgeItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the substructure tab for the item at itemIndex. The left and right template
        /// combos are rebuilt first, then the type, number, station, skew, template choices,
        /// foundation type and dimensions are filled in, and the summary grid is refreshed last.
        /// With no items, only the main controls are hidden.
        /// </summary>
        private void LoadSubstructureForm(int itemIndex)
        {
            //  Refill Variable Depth Templates combo boxes with remaining VarDepth templates.  This list can vary for
            //  each substructure item and the control must reload with boxes from the substructure item's collection
            //  of left and right-bank templates

            var vdl = comboApplyVaryDepthLt;
            var vdr = comboApplyVaryDepthRt;

            vdl.Items.Clear();
            vdr.Items.Clear();

            // The combo box lists all variable templates
            vdl.Items.Add("None");
            vdr.Items.Add("None");
            // A template name containing "Left" goes only to the left combo, even if it also
            // contains "Right". A name containing neither, or a null name, is not listed.
            foreach (VariableTemplate variableTemplate in VSDList)
            {
                if (variableTemplate.NameOfVsd != null && variableTemplate.NameOfVsd.Contains("Left"))
                    vdl.Items.Add(variableTemplate.NameOfVsd);
                else if (variableTemplate.NameOfVsd != null && variableTemplate.NameOfVsd.Contains("Right"))
                    vdr.Items.Add(variableTemplate.NameOfVsd);
            }

            // Both combos start on "None", which is always at index 0.
            vdl.SelectedIndex = vdr.SelectedIndex = 0;

            if (SubItemsList.Count == 0) // No data yet
            {
                MainVisible(false);
                btnDeleteSubItem.Visible = false;
                btnDuplicateSubItem.Visible = false;
                btnSaveDataForSubItem.Visible = false;
                btnPreviewBridgeItem.Visible = false;
            }
            else
            {
                btnDeleteSubItem.Visible = true;
                btnDuplicateSubItem.Visible = true;
                btnSaveDataForSubItem.Visible = true;
                btnPreviewBridgeItem.Visible = true;

                vdl.SelectedIndex = comboVariableDepthTemplate.FindStringExact(SubItemsList[itemIndex].VsdLeft);
                vdr.SelectedIndex = comboVariableDepthTemplate.FindStringExact(SubItemsList[itemIndex].VsdRight);


                if (itemIndex > -1 && SubItemsList.Count != 0)
                {
                    // An item name other than these three ends the method here, before its fields
                    // and the grid are loaded.
                    switch (SubItemsList[itemIndex].Name)
                    {
                        case "Abut.":
                            radioAbutment.Checked = true;
                            break;
                        case "Bent":
                            radioBent.Checked = true;
                            break;
                        case "Pier":
                            radioPier.Checked = true;
                            break;
                        default:
                            return;
                    }

                    tbSubNumber.Text = SubItemsList[itemIndex].ItemNumber;
                    tbSubItemStation.Text = SubItemsList[itemIndex].StationString;
                    tbBridgeSkew.Text = SubItemsList[itemIndex].BridgeSkew;

                    var left = SubItemsList[itemIndex].VsdLeft;

                    if (left != null)
                    {
                        // IndexOf gives -1 for a template no longer in the list, and the ternary
                        // turns that into index 0, "None". The right-bank template is restored
                        // only when a left-bank template name is stored.
                        var l = comboApplyVaryDepthLt.Items.IndexOf(left);
                        comboApplyVaryDepthLt.SelectedIndex = l > 0 ? l : 0;
                        l = comboApplyVaryDepthRt.Items.IndexOf(SubItemsList[itemIndex].VsdRight);
                        comboApplyVaryDepthRt.SelectedIndex = l > 0 ? l : 0;
                    }

                    // Each stored foundation code is mapped to a fixed combo position from 1 to 7.
                    // For example, "PC" gives 3, and an unrecognized code stays at 0.
                    var foundationIndex = 0;
                    var fType = SubItemsList[itemIndex].FoundationType;
                    if (fType != null)
                    {
                        switch (fType)
                        {
                            case "SF":
                                foundationIndex = 1;
                                break;
                            case "SFS":
                                foundationIndex = 2;
                                break;
                            case "PC":
                                foundationIndex = 3;
                                break;
                            case "PCS":
                                foundationIndex = 4;
                                break;
                            case "PE":
                                foundationIndex = 5;
                                break;
                            case "Sft":
                                foundationIndex = 6;
                                break;
                            case "?":
                                foundationIndex = 7;
                                break;
                        }
                        var fInd = comboFoundationType.Items.IndexOf(fType);
                        comboFoundationType.SelectedIndex = foundationIndex > 0 ? foundationIndex : 0;

                        // The dimension boxes are filled only when a foundation type is stored.
                        // Otherwise they keep whatever text they already had.
                        tbColTopWidth.Text = SubItemsList[itemIndex].ColumnTopWidth;
                        tbColBottomWidth.Text = SubItemsList[itemIndex].ColumnBottomWidth;
                        tbFootingWidth.Text = SubItemsList[itemIndex].FootingWidth;
                        tbFootingThickness.Text = SubItemsList[itemIndex].FootingThickness;

                        tbBOF.Text = SubItemsList[itemIndex].FootingBottomElevation;
                        tbBOTremie.Text = SubItemsList[itemIndex].TremieSealBottomElevation;

                        tbPileWidth.Text = SubItemsList[itemIndex].PileWidth;
                        tbPTE.Text = SubItemsList[itemIndex].PileTipElevation;
                        tbNumPiles.Text = SubItemsList[itemIndex].PileNumber;
                        tbPileSpacing.Text = SubItemsList[itemIndex].PileSpacing;
                    }
                }
                else
                {
                    ClearSubstructureData();
                    comboSubEntryNumber.SelectedIndex = 0;
                }

                DisplayDataGridItems();
            }
        }

        /// <summary>
        /// Clears the earlier check state, then checks each visible GroupBox placed directly on the
        /// left panel. It returns true when any of them reports a blank field, and callers stop
        /// when it is true. Fields in hidden groups, such as the pile group for a spread footing,
        /// are not required.
        /// </summary>
        private bool CheckValues()
        {
            #region Check Substructure Values

            //  Check for blank values in Substructure Tab
            //  Reinitialize check boolean - check all controls on tab
            CheckControlsText(null, true);
            var result = false; // Don't stop process if false
            foreach (Control c in splitContainer1.Panel1.Controls)
            {
                if (c.GetType() != typeof(GroupBox) || !c.Visible) continue;
                if (CheckControlsText(c.Controls, false)) result = true;
            }

            return result;

            #endregion
        }

        private void MainVisible(bool visible)
        {
            gboxSubstructureData.Visible = visible;
            // The foundation combo is reset to its first entry whether the main controls are being
            // shown or hidden.
            comboFoundationType.SelectedIndex = 0;
            gboxFoundationType.Visible = visible;
            dataGridSummaryBridgeItems.Visible = visible;
        }

    }
}

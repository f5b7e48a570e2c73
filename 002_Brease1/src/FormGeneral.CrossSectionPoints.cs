/*
 * Handles the cross-section, substructure and project-info tabs, keeping the shared lists XList
 * and SubItemsList in step with the controls and the project file. Cross-section blocks are read
 * one line at a time through the shared _readLine field into Section objects with XData points.
 * Those points are recalculated by copying each section, point and referenced substructure item,
 * plus the alignment and cross-slope settings, into Brease.Core models and passing them to
 * CrossSectionPointCalculator. Edit handlers find the section for the current Date, change one
 * value, recalculate and refill the list view. Substructure items are kept sorted by station, with
 * ItemIndex equal to list position, and XData.FromItem refers to that index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        #region Fields

        // Substructure Item Indices
        public int SubIndex { get; set; }

        // Substructure Item
        public SubstructureItem SubItem { get; set; }

        // Event Changing Values 
        public bool IsUpdatingSubForm { get; set; }


        #endregion

        #region XCalculations
        /// <summary>
        /// Builds new core copies of the section, the point and its substructure item on every
        /// call, so the calculator gets only core models. Only Station and Elevation are copied
        /// back onto the point; the entered offsets and description are left as they were. Exactly
        /// one cross-slope input can be non-null, depending on CrossSlopeType, and the other is
        /// passed as null.
        /// </summary>
        private void ApplyCalculatedPoint(Section section, XData point, double? directElevation, Fenvafen.Core.Geometry.CrossSectionPointElevationMode elevationMode)
        {
            var calculated = Fenvafen.Core.Geometry.CrossSectionPointCalculator.Calculate(
                ToCoreSectionForCalculation(section),
                ToCorePointForCalculation(point),
                GetCoreSubstructureForPoint(point),
                BuildCoreVerticalAlignmentListForEvaluation(),
                GetCoreConstantCrossSlope(),
                GetCoreVaryingCrossSlopes(),
                CrossSlopeHorizDist,
                directElevation,
                elevationMode,
                true);
            point.Station = calculated.Station;
            point.Elevation = calculated.Elevation;
        }

        /// <summary>
        /// Copies only the six fields the calculation uses; comments, collector, date and the point
        /// list are not copied.
        /// </summary>
        private Fenvafen.Core.Models.Section ToCoreSectionForCalculation(Section section)
        {
            return new Fenvafen.Core.Models.Section
            {
                Type = section.Type,
                VertOffset = section.VertOffset,
                VertAdjustment = section.VertAdjustment,
                RefFace = section.RefFace,
                RefConstantVertical = section.RefConstantVertical,
                RefConstantVerticalElevation = section.RefConstantVerticalElevation
            };
        }

        private Fenvafen.Core.Models.XData ToCorePointForCalculation(XData point)
        {
            return MapCrossSectionPointToCore(point);
        }

        /// <summary>
        /// Finds the item by ItemIndex, not by list position, and falls back to the first item when
        /// none matches. For example, FromItem 7 with items indexed 0 to 3 uses item 0. With an
        /// empty list an empty core item is returned instead of null.
        /// </summary>
        private Fenvafen.Core.Models.SubstructureItem GetCoreSubstructureForPoint(XData point)
        {
            SubstructureItem subItem = SubItemsList.Count > 0 ? SubItemsList[0] : null;
            foreach (SubstructureItem currentSub in SubItemsList)
            {
                if (currentSub.ItemIndex == point.FromItem)
                {
                    subItem = currentSub;
                    break;
                }
            }

            if (subItem == null) return new Fenvafen.Core.Models.SubstructureItem();

            double stationValue;
            return new Fenvafen.Core.Models.SubstructureItem
            {
                Name = subItem.Name,
                StationString = subItem.StationString,
                Station = double.TryParse(UnformatStationString(subItem.StationString), out stationValue) ? (double?)stationValue : null,
                BridgeSkew = subItem.BridgeSkew,
                ColumnBottomWidth = subItem.ColumnBottomWidth
            };
        }

        private Fenvafen.Core.Models.ConstantCrossSlope GetCoreConstantCrossSlope()
        {
            // The type string must match exactly, including case; every other type, including
            // varying slopes, gives null.
            if (CrossSlopeType != "Constant") return null;

            return new Fenvafen.Core.Models.ConstantCrossSlope
            {
                Slope = ConstCrossSlope
            };
        }

        private Fenvafen.Core.Models.VaryCrossSlopeList GetCoreVaryingCrossSlopes()
        {
            if (CrossSlopeType != "Varying Cross Slope") return null;

            var slopes = new Fenvafen.Core.Models.VaryCrossSlopeList();
            // A null VCSList counts as empty, so the varying type with no stations gives an empty
            // list, not null.
            foreach (VaryingCrossSlope slope in VCSList ?? new VaryCrossSlopeList())
            {
                slopes.Add(new Fenvafen.Core.Models.VaryingCrossSlope
                {
                    Station = slope.Station,
                    Slope = slope.Ratio
                });
            }
            return slopes;
        }

        #endregion

        #region SubItems

        /// <summary>
        /// Points are linked to the current SubItem by ItemIndex, which stays fixed when the item
        /// is renumbered, so only their displayed FromItemNumber label is rewritten.
        /// </summary>
        public void UpdateFromItemNumber()
        {
            //Update the form index if the user changes a SubItem
            foreach (Section section in XList)
            {
                foreach (XData data in section.Data)
                {
                    if (data.FromItem == SubItem.ItemIndex)
                    {
                        data.FromItemNumber = SubItem.ItemNumber;
                    }
                }
            }
        }


        #endregion

        #region XItem
        /// <summary>
        /// Sections are identified by their Date string; the first section with the current Date is
        /// loaded, and nothing changes when none matches.
        /// </summary>
        public void FillXItem()
        {
            Section section = XList.Find(i => i.Date == Date);
            if (section == null) return;

            tbXSComments.Text = section.Comments;
            tbXSCollectedBy.Text = section.Collector;
            tbXSVertOffset.Text = section.VertOffset.ToString();
            tbXSVertAdjust.Text = section.VertAdjustment.ToString();
            cboxRefFace.Checked = section.RefFace;
            cboxVertRef.Checked = section.RefConstantVertical;
            // The elevation box is filled only when the constant reference is on; otherwise its
            // text keeps what it held before.
            if (cboxVertRef.Checked)
            {
                tbConstantVerticalElevation.Text = section.RefConstantVerticalElevation.ToString();
            }

            // The caption shows whether the section already has points.
            btnAddNewXSPoints.Text = section.Data.Count > 0
                ? "Update Info"
                : "Add Points";
        }

        /// <summary>
        /// A dataIndex equal to the point count means a new point. Only the next point number is
        /// shown, for example 4 when there are 3 points, and the other boxes keep their contents.
        /// This method reads XList[XIndex], while the edit handlers use the Date lookup.
        /// </summary>
        public void FillXData(string xsType, int dataIndex)
        {
            XSectionsList xList = XList;
            List<XData> dataList = xList[XIndex].Data;

            if (dataIndex == dataList.Count)
            {
                tbXSPtNo.Text = (dataList.Count + 1).ToString();
                return;
            }

            //fill in the rest of the data
            tbXSPtNo.Text = dataList[dataIndex].Point.ToString();
            // FromItem is used directly as the combo position, so the combo entries must be in
            // ItemIndex order.
            comboXSFromItem.SelectedIndex = dataList[dataIndex].FromItem;
            string s = dataList[dataIndex].Description;
            comboXSPtDescription.Text = s;

            // The same two boxes hold different values for each section type: offsets for a
            // channel section, station and elevation text for a survey, and horizontal distance
            // with elevation for plans. Any other type leaves the boxes unchanged.
            switch (xsType)
            {
                case "Channel X-Section":
                    tbXSHorizDist.Text = dataList[dataIndex].HDist.ToString();
                    tbXSVerticalDist.Text = dataList[dataIndex].VDist.ToString();
                    cboxAddVerticalAdjust.Checked = dataList[dataIndex].VAdjustment;
                    break;
                case "Engineering Survey":
                    tbXSHorizDist.Text = dataList[dataIndex].StationString;
                    tbXSVerticalDist.Text = dataList[dataIndex].ElevationString;
                    cboxAddVerticalAdjust.Checked = false;
                    break;
                case "Engineering Plans":
                    tbXSHorizDist.Text = dataList[dataIndex].HDist.ToString();
                    tbXSVerticalDist.Text = dataList[dataIndex].ElevationString;
                    cboxAddVerticalAdjust.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Text fields are stored as typed and need no recalculation, because neither value enters
        /// the point calculation.
        /// </summary>
        private void tbXSComments_Validated(object sender, EventArgs e)
        {
            Section section = XList.Find(i => i.Date == Date);
            section.Comments = tbXSComments.Text;
        }
        private void tbXSCollectedBy_Validated(object sender, EventArgs e)
        {
            Section section = XList.Find(i => i.Date == Date);
            section.Collector = tbXSCollectedBy.Text;
        }
        private void tbXSVertOffset_Validated(object sender, EventArgs e)
        {
            Section section = XList.Find(i => i.Date == Date);
            if (tbXSVertOffset.Text != section.VertOffset.ToString() && double.TryParse(tbXSVertOffset.Text, out double vertOffset))
            {
                section.VertOffset = vertOffset;
                CalculateXSection(section);
                FillXListView();
            }
        }
        /// <summary>
        /// Works like the vertical offset handler, for the vertical adjustment value.
        /// </summary>
        private void tbXSVertAdjust_Validated(object sender, EventArgs e)
        {
            Section section = XList.Find(i => i.Date == Date);
            if (tbXSVertAdjust.Text != section.VertAdjustment.ToString() && double.TryParse(tbXSVertAdjust.Text, out double vertAdjustment))
            {
                section.VertAdjustment = vertAdjustment;
                CalculateXSection(section);
                FillXListView();
            }
        }
        /// <summary>
        /// The event also fires when FillXItem loads the stored value into the box; the comparison
        /// then finds no change and skips the recalculation.
        /// </summary>
        private void cboxRefFace_CheckedChanged(object sender, EventArgs e)
        {
            Section section = XList.Find(i => i.Date == Date);
            if (cboxRefFace.Checked != section.RefFace)
            {
                section.RefFace = cboxRefFace.Checked;
                CalculateXSection(section);
                FillXListView();
            }
        }
        /// <summary>
        /// Turning the reference on clears the box and waits for a value in
        /// tbConstantVerticalElevation_Validated before recalculating. Turning it off recalculates
        /// at once without a constant elevation.
        /// </summary>
        private void cboxVertRef_CheckedChanged(object sender, EventArgs e)
        {
            lblConstVertElev.Visible = cboxVertRef.Checked;
            tbConstantVerticalElevation.Visible = cboxVertRef.Checked;
            XList[XIndex].RefConstantVertical = cboxVertRef.Checked;

            Section section = XList.Find(i => i.Date == Date);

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
        /// <summary>
        /// An empty box shows a message and keeps the stored elevation. Text equal to the stored
        /// value's ToString does nothing.
        /// </summary>
        private void tbConstantVerticalElevation_Validated(object sender, EventArgs e)
        {
            Section section = XList.Find(i=>i.Date == Date);
            if (tbConstantVerticalElevation.Text != section.RefConstantVerticalElevation.ToString())
            {
                if (tbConstantVerticalElevation.Text != "")
                {
                    if (!double.TryParse(tbConstantVerticalElevation.Text, out double constantElevation)) return;
                    section.RefConstantVerticalElevation = constantElevation;
                    CalculateXSection(section);
                    FillXListView();
                }
                else
                {
                    MessageBox.Show("Missing Constant Elevation Value.  Please Correct.");
                }
            }
        }
        /// <summary>
        /// Lists only the first section whose Date matches, and the break ends the loop after it.
        /// HDist and VDist are rounded to two decimals only for display. Stations are formatted for
        /// display, while elevations are shown as stored.
        /// </summary>
        public void FillXListView()
        {
            listViewXS.Items.Clear();

            foreach (Section section in XList)
            {
                if (section.Date != Date) continue;

                foreach (XData data in section.Data)
                {
                    var item = new ListViewItem(Convert.ToString(data.Point));
                    item.SubItems.Add(data.FromItemNumber);
                    item.SubItems.Add(Math.Round(data.HDist, 2).ToString());
                    item.SubItems.Add(Math.Round(data.VDist, 2).ToString());
                    item.SubItems.Add(data.VAdjustment ? "Yes" : "No");
                    item.SubItems.Add(data.Description);
                    item.SubItems.Add(FormatStationString(data.StationString));
                    item.SubItems.Add(data.ElevationString);
                    listViewXS.Items.Add(item);
                }

                // Point input and the list are only ever made visible here, once the section has
                // points.
                if (section.Data.Count > 0)
                {
                    TogglePointInput(true);
                }
                // Columns are sized to their content and then to their headers. Column 5 holds the
                // description and is capped at 500 pixels, so one long description cannot widen
                // the list without limit.
                listViewXS.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                listViewXS.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                int width = listViewXS.Columns[5].Width;
                if (width > 500)
                    listViewXS.Columns[5].Width = 500;
                break;
            }

            // Once the list is visible, points are managed through import and export, and the add
            // button is hidden.
            if (listViewXS.Visible)
            {
                buttonImportXSection.Visible = true;
                btnAddNewXSPoints.Visible = false;
                btnExportXSection.Visible = true;
            }

        }
        public void TogglePointInput(bool visible)
        {
            gboxXSInput.Visible = visible;
            listViewXS.Visible = visible;
        }

        /// <summary>
        /// The blank line separates this block from the one before it. The serializer receives
        /// every section in XList, not only the current Date.
        /// </summary>
        private void WriteCrossSection(TextWriter sw)
        {
            sw.WriteLine("");
            sw.Write(Fenvafen.Core.Services.CbzCrossSectionSerializer.BuildCrossSectionSection(XList.Select(ToCoreSection)));
        }

        private static Fenvafen.Core.Models.Section ToCoreSection(Section xs)
        {
            return MapCrossSectionToCore(xs);
        }

        /// <summary>
        /// _readLine must already hold the block header, in the form key=count, so the caller has
        /// to read that line first. Each section is a date line (blank lines before it are
        /// skipped), then header lines up to Number of Points, one line that is skipped, and one
        /// line per point. Sections are numbered from 1 in file order, and Reorder_XList sorts them
        /// at the end.
        /// </summary>
        public void ReadInCrossSection(StreamReader sr)
        {
            string[] valString = _readLine.Split('=');
            int count = Convert.ToInt32(valString[1]);
            _readLine = sr.ReadLine(); //advance past the header line

            // A count of zero or less leaves XList unchanged and skips Reorder_XList.
            if (count <= 0) return;

            for (int i = 0; i < count; i++)
            {
                var xItem = new Section(i + 1);

                do
                {
                    _readLine = sr.ReadLine();
                } while (_readLine == "");

                // The date value is tried against the fixed formats first and then the general
                // invariant parser. A parsed date is stored as M/d/yyyy, without leading zeros. If
                // the line has no '=' or neither parser succeeds, Date is not assigned.
                valString = _readLine?.Split('=');
                if (valString != null && valString.Length > 1)
                {
                    string dateText = valString[1]?.Trim();
                    string[] dateFormats =
                    {
                        "yyyy", "yy", "M/yyyy", "MM/yyyy", "M/yy", "MM/yy", "M-yyyy", "MM-yyyy",
                        "MM/dd/yyyy", "M/dd/yyyy", "MM/d/yyyy", "M/d/yyyy", "yyyy-MM-dd", "yyyy-M-d",
                        "dd-MM-yyyy", "d-M-yyyy", "d-MM-yyyy", "yyyy.MM.dd", "MM.dd.yyyy", "MM/dd",
                        "M/d", "dd-MM", "d-M", "dd/MM/yyyy", "d/MM/yyyy", "dd/MM/yy", "d/MM/yy",
                        "MM-yyyy", "MM/yyyy", "yyyy/MM", "MMM yyyy", "MMM dd, yyyy"
                    };
                    DateTime parsedDate;
                    if (DateTime.TryParseExact(dateText, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate)
                        || DateTime.TryParse(dateText, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                    {
                        xItem.Date = parsedDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                    }
                }
                // This is the default type; a Section Type header line overrides it.
                xItem.Type = "Channel X-Section";

                int dataCount = ReadCrossSectionHeader(sr, xItem);

                // The line after Number of Points is skipped before the point rows.
                _readLine = sr.ReadLine();

                for (int j = 0; j < dataCount; j++)
                {
                    var xD = new XData();

                    _readLine = sr.ReadLine();

                    // In a point row, the fields before the first double quote are Point,
                    // FromItem, HDist, VDist and VAdjustment. The description lies between the
                    // first and last quote, and station and elevation follow after it. Because the
                    // description is cut at the outer quotes and doubled quotes are undone, commas
                    // and quotes inside it are kept.
                    int commaIndex = _readLine.IndexOf('"');
                    int lastQuoteIndex = _readLine.LastIndexOf('"');
                    // The comma before the opening quote leaves an empty sixth field, which is
                    // ignored.
                    valString = _readLine.Substring(0, commaIndex).Split(',');
                    xD.Point = Convert.ToInt32(valString[0].Replace("\t", ""));  //clean up vb6 issue
                    xD.FromItem = Convert.ToInt32(valString[1]); //connects to Section.Data.fromitem index
                    xD.HDist = Convert.ToDouble(valString[2], CultureInfo.InvariantCulture);
                    xD.VDist = Convert.ToDouble(valString[3], CultureInfo.InvariantCulture);
                    // Only the text true, in any case, gives true; any other text gives false.
                    xD.VAdjustment = valString[4].ToLower() == "true";
                    xD.Description = _readLine.Substring(commaIndex + 1, lastQuoteIndex - commaIndex - 1).Replace("\"\"", "\"");

                    // The text after the closing quote begins with a comma, so field 0 is empty,
                    // field 1 is the station and field 2 is the elevation.
                    valString = _readLine.Substring(lastQuoteIndex + 1).Split(',');
                    xD.StationString = valString[1];
                    xD.ElevationString = valString[2];
                    xD.Station = Convert.ToDouble(xD.StationString, CultureInfo.InvariantCulture);
                    xD.Elevation = Convert.ToDouble(xD.ElevationString, CultureInfo.InvariantCulture);
                    // Rows with a field after the elevation store a list index in the FromItem
                    // column. Shorter rows store the item number there, so that text is kept as
                    // the label and FromItem becomes the position of the first item with that
                    // number. Both cases look items up in SubItemsList, so substructure items must
                    // be read before cross-sections.
                    if (valString.Length >= 4)
                    {
                        xD.FromItemNumber = SubItemsList[xD.FromItem].ItemNumber;
                    }
                    else
                    {
                        xD.FromItemNumber = xD.FromItem.ToString();  //keep the item number set in SubItemsList
                        xD.FromItem = SubItemsList.IndexOf(SubItemsList.Where(p => p.ItemNumber == xD.FromItemNumber).FirstOrDefault());
                    }
                    xItem.Data.Add(xD);
                }

                XList.Add(xItem);
            }
            Reorder_XList();
        }

        /// <summary>
        /// Header keys are trimmed and compared without regard to case. Values are split at the
        /// first '=' only, so a value may contain '='. Blank lines, lines without '=' and unknown
        /// keys are skipped. Type, Comments and Collector keep the untrimmed value, while numbers
        /// and booleans are trimmed before conversion.
        /// </summary>
        private int ReadCrossSectionHeader(StreamReader sr, Section xItem)
        {
            while ((_readLine = sr.ReadLine()) != null)
            {
                if (_readLine == "") continue;

                string[] parts = _readLine.Split(new[] { '=' }, 2);
                if (parts.Length < 2) continue;

                string headerKey = parts[0].Trim();
                string headerValue = parts[1];
                string headerValueTrimmed = headerValue.Trim();

                if (headerKey.Equals("Number of Points", StringComparison.OrdinalIgnoreCase))
                    return Convert.ToInt32(headerValueTrimmed);
                if (headerKey.Equals("Section Type", StringComparison.OrdinalIgnoreCase))
                {
                    // A blank Section Type keeps the default type.
                    if (!string.IsNullOrWhiteSpace(headerValue))
                        xItem.Type = headerValue;
                }
                else if (headerKey.Equals("Comments", StringComparison.OrdinalIgnoreCase))
                {
                    xItem.Comments = headerValue;
                }
                else if (headerKey.Equals("Collector", StringComparison.OrdinalIgnoreCase))
                {
                    xItem.Collector = headerValue;
                }
                else if (headerKey.Equals("Vertical Offset", StringComparison.OrdinalIgnoreCase))
                {
                    xItem.VertOffset = Convert.ToDouble(headerValueTrimmed, CultureInfo.InvariantCulture);
                }
                else if (headerKey.Equals("Vertical Adjustment", StringComparison.OrdinalIgnoreCase))
                {
                    xItem.VertAdjustment = Convert.ToDouble(headerValueTrimmed, CultureInfo.InvariantCulture);
                }
                else if (headerKey.Equals("Ref Face", StringComparison.OrdinalIgnoreCase))
                {
                    xItem.RefFace = Convert.ToBoolean(headerValueTrimmed);
                }
                else if (headerKey.Equals("Ref Constant Elevation", StringComparison.OrdinalIgnoreCase))
                {
                    xItem.RefConstantVertical = Convert.ToBoolean(headerValueTrimmed);
                }
                else if (headerKey.Equals("Constant Elevation", StringComparison.OrdinalIgnoreCase))
                {
                    // The constant elevation is applied only if a Ref Constant Elevation line set
                    // to true came earlier, so line order matters.
                    if (xItem.RefConstantVertical)
                        xItem.RefConstantVerticalElevation = Convert.ToDouble(headerValueTrimmed, CultureInfo.InvariantCulture);
                }
            }

            // Reaching the end of the stream without a Number of Points line stops the whole read
            // with this exception.
            throw new InvalidDataException("Missing Number of Points in cross-section data.");
        }

        #endregion

        #region ProjectInfo
        /// <summary>
        /// Copies the project tab into the shared fields. Metric is chosen whenever English is not
        /// checked, and Downstream whenever Upstream is not.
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
        /// <summary>
        /// Does the reverse of AssignProjectInfoFormToVariables. An unrecognised side or unit
        /// string leaves the radio buttons as they were.
        /// </summary>
        private void LoadProjectInfoForm()
        {
            tbBridgeID.Text = BridgeId;
            tbBridgeName.Text = BridgeName;
            tbBridgeLocation.Text = BridgeLocation;
            if (XSectionSide == "Upstream") radioUpstream.Checked = true;
            else if (XSectionSide == "Downstream") radioDownstream.Checked = true;
            if (UnitSystem == "English") radioEnglish.Checked = true;
            else if (UnitSystem == "Metric") radioMetric.Checked = true;
            // Setting Checked raises no Click, so the labels are relabelled for the loaded units here.
            radioMetric_Click(radioMetric, EventArgs.Empty);
            tbOriginalUser.Text = OriginalUser;
            tbCurrentUser.Text = CurrentUser;
            ResizeForm(tabGeneralForm, 850, 650);
        }
        /// <summary>
        /// Only relabels units. Every label containing the old suffix is rewritten, so "(m)" in a
        /// label becomes "(ft)". Stored numbers are not converted by this handler.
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
            for (int i = 0; i < tabGeneralForm.TabCount; i++)
            {
                TabPage tab = tabGeneralForm.TabPages[i];
                Control.ControlCollection cc = tab.Controls;
                foreach (Control c in cc)
                    SwitchUnitLabels(tab, c, OldUnitL, NewUnitL);
            }
        }
        /// <summary>
        /// Mirrors radioEnglish_Click; both handlers set UnitSystem from the radio state at the
        /// moment of the click.
        /// </summary>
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
            for (int i = 0; i < tabGeneralForm.TabCount; i++)
            {
                TabPage tab = tabGeneralForm.TabPages[i];
                Control.ControlCollection cc = tab.Controls;
                foreach (Control c in cc)
                    SwitchUnitLabels(tab, c, OldUnitL, NewUnitL);
            }
        }
        /// <summary>
        /// Walks the control tree depth first. Labels are rewritten, and every other control is
        /// searched for nested labels, so labels inside group boxes on a tab are reached too.
        /// </summary>
        public void SwitchUnitLabels(object tab, Control c, string OldUnitL, string NewUnitL)
        {
            if (c is Label)
            {
                var label = (Label)c;
                string labelText = label.Text.Replace(OldUnitL, NewUnitL);
                label.Text = labelText;
            }
            else
            {
                foreach (Control c1 in c.Controls)
                {
                    SwitchUnitLabels(tab, c1, OldUnitL, NewUnitL);
                }
            }
        }
        /// <summary>
        /// The keys written here are the names ReadInProjectData switches on, so a saved file reads
        /// back into the same fields.
        /// </summary>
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

            return;
        }
        /// <summary>
        /// Called once for each key/value line, and unknown names are ignored. The window title is
        /// rebuilt on every call, so it ends up showing the last BridgeId read.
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
            this.Text = "C-BrEase Desktop 1.5.0 — Bridge " + BridgeId;
        }
        #endregion

        #region UserInput

        /// <summary>
        /// Sorts by LStation with a bubble sort that starts over: each pass stops at the first
        /// out-of-order pair, swaps it and begins again. Sorting ends when a full pass finds no
        /// such pair. Equal stations are never swapped, so their order is kept.
        /// </summary>
        private void Reorder_SubItemsList()
        {
            //Just sorts SubItemsList in geometric order when the user changes it stations.
            int max = SubItemsList.Count;
            bool switched = false;
            do
            {
                for (int i = 0; i < max - 1; i++)
                {
                    switched = false;
                    // Stations are compared as numbers after unformatting, not as text.
                    if (Convert.ToDouble(UnformatStationString(SubItemsList[i + 1].LStation.ToString())) <
                        Convert.ToDouble(UnformatStationString(SubItemsList[i].LStation.ToString())))
                    {
                        SubItemsList.Swap(SubItemsList, i, (i + 1));
                        switched = true;
                        break;
                    }
                }
            } while (switched == true);
            RemapFromItems();
            // After sorting, ItemIndex is reset to list position, the value that FromItem and the
            // combo selection use.
            for (int i = 0; i < SubItemsList.Count; i++)
            {
                SubItemsList[i].ItemIndex = i;
            }
            // The grid is cleared before it is redrawn, so rows are not duplicated.
            dataGridSummaryBridgeItems.Rows.Clear();
            DisplayDataGridItems();
        }

        private void RemapFromItems()
        {
            var newIndex = new Dictionary<int, int>();
            for (int i = 0; i < SubItemsList.Count; i++)
                newIndex[SubItemsList[i].ItemIndex] = i;
            foreach (Section section in XList)
                foreach (XData data in section.Data)
                    if (newIndex.TryGetValue(data.FromItem, out int position))
                        data.FromItem = position;
        }

        private void tbSubItemStation_Validated(object sender, EventArgs e)
        {
            // Puts the typed station into display format once the user leaves the box.
            tbSubItemStation.Text = FormatStationString(tbSubItemStation.Text);
        }

        /// <summary>
        /// Nothing happens while the box is empty or when there is no current item with a number.
        /// </summary>
        private void tbSubNumber_TextChanged(object sender, EventArgs e)
        {
            if (tbSubNumber.Text == "")
            {
                return;
            }

            if (SubItem == null || SubItem.ItemNumber == null)
            {
                return;
            }
            // Compares the typed number with the combo entry at the mirrored position, count -
            // ItemIndex - 1. With 4 items, typing at item 0 the number shown at position 3 runs
            // ReverseNumbering first. The new number is then stored, the combo is rebuilt and
            // reselected, and point labels are updated.
            if (comboSubEntryNumber.Items.IndexOf(tbSubNumber.Text) == SubItemsList.Count() - SubItem.ItemIndex - 1)
            {
                ReverseNumbering();
            }

            SubItem.ItemNumber = tbSubNumber.Text;
            UpdateComboSubItemNumber();
            comboSubEntryNumber.SelectedIndex = SubItem.ItemIndex;
            UpdateFromItemNumber();         //update FromItemNumber in XSectionList.Data
        }

        #endregion

        #region CreateSubItem
        /// <summary>
        /// The new item gets the next index, equal to the count. Its number is one above the last
        /// item's number when that parses as an integer, so 12 gives 13; otherwise the count is
        /// used. The very first item gets 1.
        /// </summary>
        private void btnCreateNewSubItem_Click(object sender, EventArgs e)
        {
            SubItem = new SubstructureItem(SubItemsList.Count);
            if (SubItemsList.Count > 0)
            {
                SubItem.ItemNumber = Int32.TryParse(SubItemsList.Last().ItemNumber, out int newItemNumber)
                     ? (newItemNumber + 1).ToString()
                     : SubItemsList.Count.ToString();
            }
            else SubItem.ItemNumber = (SubItemsList.Count + 1).ToString();
            SubItem.Name = "Pier";
            // The item is added before the form is cleared, so the combo rebuilt below already
            // includes it and its last entry can be selected.
            SubItemsList.Add(SubItem);
            ClearSubstructureData();
            MainVisible(true);
            btnCreateNewSubItem.Visible = false;
            btnDeleteSubItem.Visible = true;
            btnDuplicateSubItem.Visible = true;
            btnSaveDataForSubItem.Visible = true;
            btnPreviewBridgeItem.Visible = true;
            tbSubNumber.Text = SubItem.ItemNumber;
            UpdateComboSubItemNumber();
            comboSubEntryNumber.SelectedIndex = comboSubEntryNumber.Items.Count - 1;
        }        //create new substructure item

        /// <summary>
        /// Clears the list, the boring logs and every substructure control. Cross-section points that
        /// refer to items are left as they are.
        /// </summary>
        public void Delete_All_Substructure_Items()
        {
            SubItemsList.Clear();
            ProjectLotbs.Clear();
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

        #endregion

        #region SubStructureEditing
        /// <summary>
        /// Removes the current SubItem by reference and its combo entry by SubIndex, so both must
        /// refer to the same item. The selection then moves to the previous entry, stays at 0, or
        /// becomes -1 when no entries remain. The form then reloads for SubIndex.
        /// </summary>
        private void btnDeleteSubItem_Click(object sender, EventArgs e)
        {
            if (SubItemsList.Count == 0) return;
            SubItemsList.Remove(SubItem);
            RemapFromItems();
            comboSubEntryNumber.Items.RemoveAt(SubIndex);
            UpdateComboSubItemNumber();
            ClearSubstructureData();
            if (SubIndex == 0 && comboSubEntryNumber.Items.Count == 0)
                comboSubEntryNumber.SelectedIndex = -1;
            else if (SubIndex == 0)
                comboSubEntryNumber.SelectedIndex = 0;
            else
                comboSubEntryNumber.SelectedIndex = SubIndex - 1;
            btnCreateNewSubItem.Visible = true;
            LoadSubstructureForm(SubIndex);
            UpdateCalculations();
            Chart?.Refresh();
        }
        /// <summary>
        /// CheckValues returning true means the input is invalid, and then nothing is copied. The
        /// current item is saved first. The same control values are then written into a new item
        /// with the next index, equal to the count, and the station box is cleared for the copy.
        /// </summary>
        private void btnDuplicateSubItem_Click(object sender, EventArgs e)
        {
            if (CheckValues()) return;
            AssignSubstructureToVariables(SubItem, true);
            var duplicate = new SubstructureItem(SubItemsList.Count);
            //Skip copying ItemNumber.
            AssignSubstructureToVariables(duplicate, false);
            SubItemsList.Add(duplicate);
            UpdateComboSubItemNumber();
            comboSubEntryNumber.SelectedIndex = duplicate.ItemIndex;
            DisplayDataGridItems();
            tbSubItemStation.Clear();
            btnCreateNewSubItem.Visible = false;
        }
        private void btnSaveDataForSubItem_Click(object sender, EventArgs e)
        {
            if (AssignSubstructureToVariables(SubItem, true)) return; //true for wrong info

            // Sorting again after a save keeps the list in station order, with ItemIndex equal to
            // position.
            Reorder_SubItemsList();
            btnCreateNewSubItem.Visible = true;
            Chart?.Refresh();
        }
        private void btnPreviewBridgeItem_Click(object sender, EventArgs e)
        {
            // Invalid input stops the preview; the picture form is shown before the item is drawn.
            if (CheckValues()) return;
            var preview = new FormBridgeItemPicture();
            preview.Show();
            preview.DrawSubstructureItem(SubItem);
        }
        /// <summary>
        /// Updates the current item for every selection. The form fields reload only when the combo
        /// itself has focus, so a SelectedIndex set from code does not overwrite what the fields
        /// show.
        /// </summary>
        private void comboSubEntryNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsUpdatingSubForm = true;
            // Mono also raises this with -1 when the selected entry is removed or the entries
            // cleared; the current index is kept, as Delete Item goes on to use it.
            if (comboSubEntryNumber.SelectedIndex < 0) return;
            SubIndex = comboSubEntryNumber.SelectedIndex;
            // With an empty list, indexing would fail, so the handler returns before SubItem is
            // touched.
            if (SubItemsList.Count == 0) return;
            SubItem = SubItemsList[SubIndex];
            if (!comboSubEntryNumber.Focused) return;
            LoadSubstructureForm(SubIndex);
            IsUpdatingSubForm = false;
        }
        /// <summary>
        /// The column group is shown for every listed type. The column, footing and pile groups are
        /// all hidden for text not in the list.
        /// </summary>
        private void comboFoundationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nextFoundationType = comboFoundationType.Text;
            gboxColumn.Visible = true;
            switch (nextFoundationType)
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
                // Pile extension and shafts hide the footing and the spacing and count fields, and
                // leave the tremie box as it was.
                case "Pile Extension (PE)":
                case "Shafts (Sft)":
                    gboxFooting.Visible = false;
                    gboxPiles.Visible = true;
                    tbPileSpacing.Visible = false;
                    lblPileSpacing.Visible = false;
                    tbNumPiles.Visible = false;
                    lblNumPiles.Visible = false;
                    break;
                // Unknown (?) leaves every group as it was, except that the column group is shown.
                case "Unknown (?)":
                    break;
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

        #endregion

    }
}

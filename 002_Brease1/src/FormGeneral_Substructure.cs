/*
 * Keeps the substructure supports (abutments, bents and piers) in SubItemsList and moves them
 * between the tab's controls, the summary grid and the project text file.
 * AssignSubstructureToVariables validates the inputs and fills one item from the controls. Using
 * the chosen foundation type, it works out the skewed station (EStation) and the footing, column
 * bottom and item bottom elevations. LoadSubstructureForm does the reverse for one item.
 * Update_Column_Elevation subtracts the structural depth at an item's EStation, taken from the
 * superstructure's constant thickness or from StationDepthList, from the edge elevation.
 * WriteSubstructure and ReadInSubstructure share a fixed line layout, so the reader depends on the
 * exact number and order of lines the writer produces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral
    {
        /// <summary>
        /// Fills the Left and Right template combos with "None" followed by the matching side's
        /// template names, then shows the item at itemIndex. With an empty SubItemsList, the data
        /// controls and item buttons are hidden instead.
        /// </summary>
        private void LoadSubstructureForm(int itemIndex)
        {
            var comboApplyBackLeft = comboApplyVaryDepthLt;
            var comboApplyBackRight = comboApplyVaryDepthRt;
            //Add None, Varying file names to the combo boxes
            comboApplyBackLeft.Items.Clear();
            comboApplyBackRight.Items.Clear();

            comboApplyBackLeft.Items.Add("None");
            comboApplyBackRight.Items.Add("None");

            foreach (var names in VSDList)
            {
                if (names.NameOfVsd != null && names.NameOfVsd.Contains("Left"))
                {
                    comboApplyBackLeft.Items.Add(names.NameOfVsd);
                }
                else if (names.NameOfVsd != null && names.NameOfVsd.Contains("Right"))
                {
                    comboApplyBackRight.Items.Add(names.NameOfVsd);
                }
            }

            comboApplyBackLeft.SelectedIndex = comboApplyBackRight.SelectedIndex = 0;

            if (SubItemsList.Count == 0)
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

                // FindStringExact gives -1 for a name that is not in the combo, which clears the
                // selection; the IndexOf block below falls back to "None" only when VsdLeft is not
                // null.
                comboApplyBackLeft.SelectedIndex = comboApplyBackLeft.FindStringExact(SubItemsList[itemIndex].VsdLeft);
                comboApplyBackRight.SelectedIndex = comboApplyBackRight.FindStringExact(SubItemsList[itemIndex].VsdRight);

                if (itemIndex > -1 && SubItemsList.Count != 0)
                {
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
                        // An unrecognised Name stops loading here, so the remaining fields and the
                        // summary grid are not refreshed.
                        default:
                            return;
                    }
                    tbSubNumber.Text = SubItemsList[itemIndex].ItemNumber;
                    tbSubItemStation.Text = SubItemsList[itemIndex].StationString;
                    tbBridgeSkew.Text = SubItemsList[itemIndex].BridgeSkew;

                    var varyLt = SubItemsList[itemIndex].VsdLeft;
                    if (varyLt != null)
                    {
                        int index = comboApplyBackLeft.Items.IndexOf(varyLt);
                        comboApplyBackLeft.SelectedIndex = index > 0 ? index : 0;

                        index = comboApplyBackRight.Items.IndexOf(SubItemsList[itemIndex].VsdRight);
                        comboApplyBackRight.SelectedIndex = index > 0 ? index : 0;
                    }

                    // Get the FoundationType property value
                    int foundationTypeValue = 0;
                    string foundationType = SubItemsList[itemIndex].FoundationType;

                    if (foundationType != null)
                    {
                        // Maps the stored foundation code to its combo position, 1 through 7. A
                        // code with no match leaves the value at 0, the first combo entry.
                        switch (foundationType)
                        {
                            case "SF":
                                foundationTypeValue = 1;
                                break;
                            case "SFS":
                                foundationTypeValue = 2;
                                break;
                            case "PC":
                                foundationTypeValue = 3;
                                break;
                            case "PCS":
                                foundationTypeValue = 4;
                                break;
                            case "PE":
                                foundationTypeValue = 5;
                                break;
                            case "Sft":
                                foundationTypeValue = 6;
                                break;
                            case "?":
                                foundationTypeValue = 7;
                                break;
                        }

                        // Select the corresponding item in the ComboBox
                        comboFoundationType.SelectedIndex = foundationTypeValue > 0 ? foundationTypeValue : 0;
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
        /// Returns true when any visible GroupBox in the left panel fails the text check. Hidden
        /// group boxes, such as those for an unused foundation type, are skipped so that their
        /// empty fields do not count as errors.
        /// </summary>
        private bool CheckValues()
        {
            // The result of this whole-form check is not used; only the per-group checks below
            // decide the return value.
            CheckControlsText(null, true);

            bool valueBad = false;
            foreach (Control ctrlGbox in splitContainer1.Panel1.Controls)
            {
                if (ctrlGbox.GetType() != typeof(GroupBox))
                    continue;
                else if (!ctrlGbox.Visible)
                    continue;
                else if (CheckControlsText(ctrlGbox.Controls, false))
                    valueBad = true;
            }

            return valueBad;
        }

        /// <summary>
        /// The foundation combo is reset to its first entry whether the controls are being shown or
        /// hidden.
        /// </summary>
        private void MainVisible(bool visible)
        {
            gboxSubstructureData.Visible = visible;
            comboFoundationType.SelectedIndex = 0;
            gboxFoundationType.Visible = visible;
            dataGridSummaryBridgeItems.Visible = visible;
        }

        /// <summary>
        /// Fills item from the controls. It returns true, the same value as bad input, when
        /// validation fails or item is null, and otherwise returns the result of
        /// FindMissingItemData(true).
        /// </summary>
        private bool AssignSubstructureToVariables(SubstructureItem item, bool newItem)
        {
            if (CheckValues())
                return true;
            
            if (item == null) return true;
            string name = "";
            if (radioAbutment.Checked) name = "Abut.";
            else if (radioBent.Checked) name = "Bent";
            else if (radioPier.Checked) name = "Pier";

            //Get and assign the entry number
            string number = SubItem.ItemNumber;
            item.ItemNumber = number;
            item.Name = name;
            // The station text is reformatted only for new items; existing items keep their stored
            // string, and LStation is parsed back from it.
            if (newItem) item.StationString = FormatStationString(tbSubItemStation.Text);
            item.LStation = Convert.ToDouble(UnformatStationString(item.StationString));
            item.BridgeSkew = tbBridgeSkew.Text;
            var skew = Convert.ToDouble(item.BridgeSkew);
            // The skew shifts the station along the cross-slope distance. Example: LStation 1000,
            // CrossSlopeHorizDist 20 and skew 30° give tan 0.5774, so EStation = 1011.547. A skew
            // of 0 gives EStation = LStation.
            item.EStation = item.LStation + CrossSlopeHorizDist * Math.Tan((skew * Math.PI / 180));

            item.VsdLeft = comboApplyVaryDepthLt.Text;
            item.VsdRight = comboApplyVaryDepthRt.Text;

            //Modified so that if there is a second column width, AKA BottomColumnWidth != 0, then that will be the
            //base width all other calculations use.
            item.ColumnTopWidth = tbColTopWidth.Text;
            // A blank bottom width falls back to the top width, so the column is treated as
            // prismatic.
            item.ColumnBottomWidth = tbColBottomWidth.Text == "" ? tbColTopWidth.Text : tbColBottomWidth.Text;

            // Check which radio button is selected
            string foundationVal = "";
            // Each foundation type fills only its own groups of data. ItemBottomElevation comes
            // from the footing bottom (SF), the seal bottom (SFS) or the pile tip (PC, PCS, PE).
            // Shafts and Unknown set no elevations, and a combo text with no matching case stores
            // an empty foundation code.
            switch (comboFoundationType.Text)
            {
                case "Spreadfooting (SF)":
                    foundationVal = "SF";
                    AssignFooting(item);
                    item.ItemBottomElevation = Convert.ToDouble(item.FootingBottomElevation);
                    break;
                case "Spreadfooting on Seal (SFS)":
                    foundationVal = "SFS";
                    AssignFooting(item);
                    AssignSeal(item);
                    item.ItemBottomElevation = Convert.ToDouble(item.TremieSealBottomElevation);
                    break;
                case "Pile Cap (PC)":
                    foundationVal = "PC";
                    AssignFooting(item);
                    AssignPiles(item);
                    item.ItemBottomElevation = Convert.ToDouble(item.PileTipElevation);
                    break;
                case "Pile Cap on Seal (PCS)":
                    foundationVal = "PCS";
                    AssignFooting(item);
                    AssignSeal(item);
                    AssignPiles(item);
                    item.ItemBottomElevation = Convert.ToDouble(item.PileTipElevation);
                    break;
                case "Pile Extension (PE)":
                    foundationVal = "PE";
                    AssignPiles(item);
                    // A pile extension has no footing, so the column runs straight down to the
                    // pile tip.
                    item.ColumnBottomElevation = item.ItemBottomElevation = Convert.ToDouble(item.PileTipElevation);
                    break;
                case "Shafts (Sft)":
                    foundationVal = "Sft";
                    break;
                case "Unknown (?)":
                    foundationVal = "?";
                    break;
            }
            item.FoundationType = foundationVal;

            return (item.FindMissingItemData(true));
        }

        private void AssignFooting(SubstructureItem item)
        {
            item.FootingWidth = tbFootingWidth.Text;
            item.FootingThickness = tbFootingThickness.Text;
            item.FootingBottomElevation = tbBOF.Text;

            // increment the TOC by the footing thickness
            item.FootingTopElevation = Convert.ToDouble(item.FootingBottomElevation) +
                                       Convert.ToDouble(item.FootingThickness);

            // set the column bottom elevation to match the footing top elevation
            item.ColumnBottomElevation = item.FootingTopElevation;
        }

        /// <summary>
        /// Recomputes ColumnTopElevation for every item; StationDepthList should be current for
        /// variable depth.
        /// </summary>
        public void Update_All_Column_Elevations()
        {
            foreach (SubstructureItem item in SubItemsList)
            {
                Update_Column_Elevation(item);
            }
        }

        /// <summary>
        /// Depth is the superstructure thickness for constant depth. For variable depth it is the
        /// deepest sample at exactly EStation; failing that, the first sample at or past EStation,
        /// or else the last sample. With an empty list the method returns and the item's old
        /// elevation is kept. Example: edge elevation 120 and depth 4.5 give a column top of 115.5.
        /// </summary>
        private void Update_Column_Elevation(SubstructureItem item)
        {
            double maxStructuralDepth;
            if (BridgeSuperstructure.StructuralDepthType == "Constant Structural Depth")
            {
                maxStructuralDepth = BridgeSuperstructure.Thickness;
            }
            else
            {
                // Assume StationDepthList is sorted by Station
                var matchingPoints = StationDepthList.Where(p => p.Station == item.EStation).ToList();

                if (matchingPoints.Count > 0)
                {
                    // Use the deepest matching depth
                    maxStructuralDepth = matchingPoints.Max(p => p.Depth);
                }
                else
                {
                    // Find the first matching station point manually
                    StationDepthPoint nextItem = StationDepthList.FirstOrDefault(p => p.Station >= item.EStation)
                        ?? StationDepthList.LastOrDefault();

                    if (nextItem == null)
                        return;

                    maxStructuralDepth = nextItem.Depth;
                }
            }

            // Calculate and assign the item top elevation
            item.ColumnTopElevation = GetEdgeElevation(item.EStation) - maxStructuralDepth;
        }

        private void AssignSeal(SubstructureItem item)
        {
            item.TremieSealBottomElevation = tbBOTremie.Text;
        }

        private void AssignPiles(SubstructureItem item)
        {
            item.PileWidth = tbPileWidth.Text;
            item.PileTipElevation = tbPTE.Text;
            item.PileNumber = tbNumPiles.Text;
            item.PileSpacing = tbPileSpacing.Text;
        }

        /// <summary>
        /// Defaults the item type to Pier and blanks every text field in the left panel.
        /// </summary>
        private void ClearSubstructureData()
        {
            radioAbutment.Checked = false;
            radioBent.Checked = false;
            radioPier.Checked = true;
            comboFoundationType.SelectedIndex = 0;

            ClearControlsText(splitContainer1.Panel1.Controls);
        }

        /// <summary>
        /// Sorts by ItemIndex and renumbers the items 0, 1, 2 … so that gaps disappear, for example
        /// 0, 2, 5 becomes 0, 1, 2. Both combos then list ItemNumber in that order. List.Sort is
        /// not stable, so the order of items with equal indexes is not guaranteed.
        /// </summary>
        private void UpdateComboSubItemNumber()
        {
            // Skips the rebuild when there are no items and the combo already holds a single
            // entry.
            if (comboSubEntryNumber.Items.Count == 1 && SubItemsList.Count == 0) return;
            comboSubEntryNumber.Items.Clear();
            comboXSFromItem.Items.Clear();

            // Sort the SubItemsList based on the item index
            SubItemsList.Sort((s1, s2) => s1.ItemIndex.CompareTo(s2.ItemIndex));

            int index = 0;
            foreach (var item in SubItemsList)
            {
                item.ItemIndex = index++;
                comboSubEntryNumber.Items.Add(item.ItemNumber);
                comboXSFromItem.Items.Add(item.ItemNumber);
            }
        }

        private void ReverseNumbering()
        {
            // Reverse the order of the ItemNumber property values
            if (SubItem.ItemIndex != 0)
                return;

            DialogResult dialogResult = MessageBox.Show("Would you like to reverse the substructure item numbering for all bridge items?\n\n Note: Reversing the labels will only affect the text on the Charts!", "Reverse Item Numbers", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                // Reverse the ItemNumber property values
                List<string> itemNumbers = SubItemsList.Select(item => item.ItemNumber).ToList();
                itemNumbers.Reverse();

                // Assign the reversed ItemNumber values to the corresponding items
                for (int i = 0; i < SubItemsList.Count; i++)
                {
                    SubItemsList[i].ItemNumber = itemNumbers[i];
                }
            }
        }

        private void DisplayDataGridItems()
        {
            dataGridSummaryBridgeItems.Visible = true;
            dataGridSummaryBridgeItems.Rows.Clear();
            // Iterate the SubstructureList and add rows to the data grid view
            foreach (SubstructureItem item in SubItemsList)
            {
                // The value order must match the grid's column order, 17 values per row.
                dataGridSummaryBridgeItems.Rows.Add(
                    item.Name,
                    item.ItemNumber,
                    item.StationString,
                    item.BridgeSkew,
                    item.FoundationType,
                    item.ColumnTopWidth,
                    item.ColumnBottomWidth,
                    item.FootingWidth,
                    item.FootingThickness,
                    item.FootingBottomElevation,
                    item.TremieSealBottomElevation,
                    item.PileWidth,
                    item.PileTipElevation,
                    item.PileNumber,
                    item.PileSpacing,
                    item.VsdLeft,
                    item.VsdRight
                    );
            }

        }

        /// <summary>
        /// Writes a section header, the item count and a blank line. Each item follows as
        /// "Key=value" lines and then three blocks (column, footing, piles). Each block is a title
        /// line, a column-names line and a tab-indented comma-separated data line, and
        /// ReadInSubstructure depends on this layout line for line.
        /// </summary>
        private void WriteSubstructure(System.IO.StreamWriter sw)
        {
            sw.WriteLine("");
            sw.WriteLine("#SUBSTRUCTURE DATA#");
            sw.WriteLine("Number of Substructure Items=" + SubItemsList.Count);
            sw.WriteLine("");
            foreach (SubstructureItem item in SubItemsList)
            {
                sw.WriteLine("Item Index=" + item.ItemIndex);
                sw.WriteLine("Item Number=" + item.ItemNumber);
                sw.WriteLine("Name Type=" + item.Name);
                sw.WriteLine("Station=" + item.StationString);
                sw.WriteLine("Bridge Skew=" + item.BridgeSkew);
                sw.WriteLine("Variable Structural Depth Left=" + item.VsdLeft);
                sw.WriteLine("Variable Structural Depth Right=" + item.VsdRight);
                sw.WriteLine("Foundation Type=" + item.FoundationType);
                //Column data
                sw.WriteLine("\tColumn Information");
                sw.WriteLine("\t\tTop Width, Bottom Width, Top El.");
                sw.WriteLine("\t\t" + item.ColumnTopWidth +
                    "," + item.ColumnBottomWidth + "," + item.ColumnTopElevation.ToString(CultureInfo.InvariantCulture));

                //Footing data
                sw.WriteLine("\tFooting Information");
                sw.WriteLine("\t\tWidth, Thickness, TOF El., BOF El., BOTremie El.");
                sw.WriteLine("\t\t" + item.FootingWidth + "," + item.FootingThickness + "," +
                             item.FootingTopElevation.ToString(CultureInfo.InvariantCulture) + "," + item.FootingBottomElevation + "," +
                             item.TremieSealBottomElevation
                            );

                //Pile data
                sw.WriteLine("\tPile Information");
                sw.WriteLine("\t\tWidth, PTE, Number, Spacing");
                sw.WriteLine("\t\t" + item.PileWidth + "," + item.PileTipElevation + "," +
                             item.PileNumber + "," + item.PileSpacing);

            }
        }


        /// <summary>
        /// Expects _readLine to already hold the "Number of Substructure Items=N" line. The next
        /// read consumes the blank line after it, and each item is then read in the same fixed
        /// order the writer uses.
        /// </summary>
        public void ReadInSubstructure(System.IO.StreamReader sr)
        {
            string[] splitLine = _readLine.Split('=');
            int NumberOfSub = Convert.ToInt32(splitLine[1]);
            _readLine = sr.ReadLine();

            if (NumberOfSub > 0)
            {
                for (int i = 0; i < NumberOfSub; i++)
                {
                    _readLine = sr.ReadLine();
                    //check to see if original old format
                    splitLine = _readLine.Split('=');
                    SubstructureItem substructureData = new SubstructureItem(-1);
                    // Files that start each item with "Item Index" give the index and the item
                    // number. Files that start with "Item Number" use the loop position as the
                    // index and i + 1 as the number, ignoring the stored value. Any other first
                    // line leaves an item with index -1 and no number.
                    if (splitLine[0] == "Item Index")
                    {
                        substructureData = new SubstructureItem(Convert.ToInt32(splitLine[1]));
                        _readLine = sr.ReadLine();
                        splitLine = _readLine.Split('=');
                        substructureData.ItemNumber = splitLine[1];
                    }
                    else if (splitLine[0] == "Item Number")
                    {
                        substructureData = new SubstructureItem(i);
                        substructureData.ItemNumber = string.Format("{0}", (i + 1));
                    }

                    _readLine = sr.ReadLine();
                    splitLine = _readLine.Split('=');
                    substructureData.Name = splitLine[1];

                    _readLine = sr.ReadLine();
                    splitLine = _readLine.Split('=');
                    substructureData.StationString = splitLine[1];
                    substructureData.LStation = Convert.ToDouble(UnformatStationString(substructureData.StationString));

                    _readLine = sr.ReadLine();
                    splitLine = _readLine.Split('=');
                    substructureData.BridgeSkew = splitLine[1];
                    //calculate EStation from skew and CrossSlopeHorizDist
                    substructureData.EStation = substructureData.LStation + CrossSlopeHorizDist * Math.Tan((Convert.ToDouble(substructureData.BridgeSkew) * Math.PI / 180));

                    _readLine = sr.ReadLine();
                    splitLine = _readLine.Split('=');
                    substructureData.VsdLeft = splitLine[1];

                    _readLine = sr.ReadLine();
                    splitLine = _readLine.Split('=');
                    substructureData.VsdRight = splitLine[1];

                    _readLine = sr.ReadLine();
                    splitLine = _readLine.Split('=');
                    substructureData.FoundationType = splitLine[1];

                    // Skips the block title and the column-names line; the third read is the data
                    // line.
                    _readLine = sr.ReadLine();
                    _readLine = sr.ReadLine();
                    _readLine = sr.ReadLine();

                    //read the column data
                    splitLine = _readLine.Split(',');
                    substructureData.ColumnTopWidth = splitLine[0].Replace("\t", "");
                    substructureData.ColumnBottomWidth = splitLine[1];
                    substructureData.ColumnTopElevation = Convert.ToDouble(splitLine[2], CultureInfo.InvariantCulture);

                    string foundationTypeVal = substructureData.FoundationType;
                    _readLine = sr.ReadLine();
                    _readLine = sr.ReadLine();
                    _readLine = sr.ReadLine();
                    //read in the footing data
                    splitLine = _readLine.Split(',');
                    // The footing line is always read to stay aligned with the file, but it is
                    // applied only to foundation types other than PE and Unknown.
                    if (foundationTypeVal != "PE" && foundationTypeVal != "?")
                    {
                        substructureData.FootingWidth = splitLine[0].Replace("\t", "");
                        substructureData.FootingThickness = splitLine[1];
                        substructureData.FootingTopElevation = Convert.ToDouble(splitLine[2], CultureInfo.InvariantCulture);
                        substructureData.ColumnBottomElevation = substructureData.FootingTopElevation;
                        substructureData.FootingBottomElevation = splitLine[3];

                        substructureData.TremieSealBottomElevation = splitLine[4];
                    }

                    // read in the pile data
                    _readLine = sr.ReadLine();
                    _readLine = sr.ReadLine();
                    _readLine = sr.ReadLine();
                    splitLine = _readLine.Split(',');
                    substructureData.PileWidth = splitLine[0].Replace("\t", "");
                    substructureData.PileTipElevation = splitLine[1];
                    substructureData.PileNumber = splitLine[2];
                    substructureData.PileSpacing = splitLine[3];

                    // Picks the item bottom from the code: any 'P' (PC, PCS, PE) uses the pile
                    // tip, "FS" (SFS) the seal bottom, exactly "SF" the footing bottom, and '?'
                    // the centerline elevation at EStation. Sft gets no value.
                    if (foundationTypeVal.Any(array => array == 'P'))
                        substructureData.ItemBottomElevation = Convert.ToDouble(substructureData.PileTipElevation);
                    else if (foundationTypeVal.Contains("FS"))
                        substructureData.ItemBottomElevation = Convert.ToDouble(substructureData.TremieSealBottomElevation);
                    else if (foundationTypeVal == "SF")
                        substructureData.ItemBottomElevation = Convert.ToDouble(substructureData.FootingBottomElevation);
                    else if (foundationTypeVal.Any(array => array == '?'))
                        substructureData.ItemBottomElevation = GetCenterLineElev(substructureData.EStation);

                    // A pile extension with no pile width takes the column bottom width.
                    if (foundationTypeVal == "PE" && substructureData.PileWidth == "")
                        substructureData.PileWidth = substructureData.ColumnBottomWidth;

                    SubItemsList.Add(substructureData);
                }

                // Renumbers ItemIndex consecutively and refills the item combos once all items are
                // loaded.
                UpdateComboSubItemNumber();
            }
        }
    }
}

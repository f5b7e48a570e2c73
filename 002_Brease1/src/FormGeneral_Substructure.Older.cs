/*
 * Moves substructure item data between the Substructure tab controls, the SubItemsList collection,
 * the summary grid and the brease input file. AssignSubstructureToVariables reads the controls
 * into an item. AssignFooting, AssignSeal and AssignPiles fill in the parts that its foundation
 * type needs, and the result goes to the item's missing-data check. WriteSubstructure and
 * ReadInSubstructure share one fixed line layout per item, so the reader walks the file in the
 * exact order the writer emits it. After items are read, UpdateComboSubItemNumber sorts the list
 * by ItemIndex and renumbers it. Column top elevations for a varying depth are read from
 * StationDepthList, so that list must be built first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using static System.Convert;
using static System.Math;

namespace Brease1
{
    // This class contains code for creating the substructure items
    public partial class FormGeneral : Form
    {
        // This subroutine assigns the substructure gui data to the item
        private bool AssignSubstructureToVariables(SubstructureItem item, bool newItem)
        {
            // Check that all the text data boxes are filled in  - then assign the variables
            if (CheckValues()) return true;
            // A null item returns true, the same value as failed input, so it reads as a failed
            // assignment.
            if (item == null) return true;

            // Get the name of the substructure type
            var newName = "";
            // With no radio button checked the name stays empty.
            if (radioAbutment.Checked) newName = "Abut.";
            else if (radioBent.Checked) newName = "Bent";
            else if (radioPier.Checked) newName = "Pier";

            // Assign these variables
            var n1 = SubItem.ItemNumber;
            // The item number is taken from SubItem, not from the item passed in, and n1 is reused
            // below to hold the foundation code.
            item.ItemNumber = n1;
            item.Name = newName;
            // An existing item keeps its stored StationString and only a new item takes the
            // station box, yet LStation is recomputed from the stored string in both cases.
            if (newItem) item.StationString = FormatStationString(tbSubItemStation.Text);
            item.LStation = Convert.ToDouble(UnformatStationString(item.StationString));

            item.BridgeSkew = tbBridgeSkew.Text;
            var rad1 = Convert.ToDouble(item.BridgeSkew);
            item.EStation = item.LStation + CrossSlopeHorizDist*Tan(rad1*PI/180.00);
            item.VsdLeft = comboApplyVaryDepthLt.Text;
            item.VsdRight = comboApplyVaryDepthRt.Text;
            item.ColumnTopWidth = tbColTopWidth.Text;
            // An empty bottom width falls back to the top width, giving a column of one width.
            item.ColumnBottomWidth = tbColBottomWidth.Text == "" ? tbColTopWidth.Text : tbColBottomWidth.Text;
            n1 = "";
            // The combobox text picks the foundation code and which helpers run; text matching no
            // case leaves FoundationType empty, and Sft and ? leave ItemBottomElevation as it was.
            switch (comboFoundationType.Text)
            {
                case "Spreadfooting (SF)":
                    n1 = "SF";
                    AssignFooting(item);
                    item.ItemBottomElevation = Convert.ToDouble(item.FootingBottomElevation);
                    break;
                case "Spreadfooting on Seal (SFS)":
                    n1 = "SFS";
                    AssignFooting(item);
                    AssignSeal(item);
                    // The seal lies below the footing, so its bottom is the item bottom;
                    // AssignFooting runs first because it also sets the column bottom.
                    item.ItemBottomElevation = Convert.ToDouble(item.TremieSealBottomElevation);
                    break;
                case "Pile Cap (PC)":
                    n1 = "PC";
                    AssignFooting(item);
                    AssignPiles(item);
                    // The piles reach below the footing, so the pile tip is the item bottom.
                    item.ItemBottomElevation = Convert.ToDouble(item.PileTipElevation);
                    break;
                case "Pile Cap on Seal (PCS)":
                    n1 = "PCS";
                    AssignFooting(item);
                    AssignSeal(item);
                    AssignPiles(item);
                    item.ItemBottomElevation = Convert.ToDouble(item.PileTipElevation);
                    break;
                case "Pile Extension (PE)":
                    n1 = "PE";
                    AssignPiles(item);
                    // With no footing the column runs down to the pile tip, so the column bottom
                    // and the item bottom share that elevation.
                    item.ColumnBottomElevation = item.ItemBottomElevation = Convert.ToDouble(item.PileTipElevation);
                    break;
                case "Shafts (Sft)":
                    n1 = "Sft";
                    break;
                case "Unknown (?)":
                    n1 = "?";
                    break;
            }
            item.FoundationType = n1;
            // Returns true when the item lacks data its foundation type needs, listing the missing
            // values in a message box.
            return item.FindMissingItemData(true);
        }

        /// <summary>
        /// Footing top is bottom plus thickness, e.g. BOF 100.0 and thickness 3.5 give 103.5, which
        /// also becomes the column bottom; both texts must parse as numbers.
        /// </summary>
        private void AssignFooting(SubstructureItem item)
        {
            item.FootingWidth = tbFootingWidth.Text;
            item.FootingThickness = tbFootingThickness.Text;
            item.FootingBottomElevation = tbBOF.Text;

            item.FootingTopElevation = Convert.ToDouble(item.FootingBottomElevation)
                                       + Convert.ToDouble(item.FootingThickness);

            item.ColumnBottomElevation = item.FootingTopElevation;
        }

        public void Update_All_Column_Elevations()
        {
            // With a variable depth each result is read from StationDepthList, so
            // MakeStationDepthList must have run first.
            foreach (var item in SubItemsList) Update_Column_Elevation(item);
        }
        private void Update_Column_Elevation(SubstructureItem item)
        {
            var crossSlopeAtStation = GetCrossSlope(item.EStation);
            var sd = 0D;
            if (BridgeSuperstructure.StructuralDepthType == "Constant Structural Depth")
                sd = BridgeSuperstructure.Thickness;
            else
            {
                // Takes the first depth point at or past the item's station; if none exists the
                // last depth point is used.
                var subStructureIndex =
                    StationDepthList.FindIndex(x => x.Station >= item.EStation);
                if (subStructureIndex < 0) subStructureIndex = StationDepthList.Count - 1;
                sd = StationDepthList[subStructureIndex].Depth;
            }

            // Column top is the edge elevation at the item's edge station less the superstructure
            // depth, e.g. edge 120.0 and depth 6.0 give 114.0.
            item.ColumnTopElevation = GetEdgeElevation(item.EStation) - sd;
        }

        private void AssignSeal(SubstructureItem item)
        {           
            // Only the seal bottom is stored; SubstructureItem derives the seal top from the
            // footing bottom.
            item.TremieSealBottomElevation = tbBOTremie.Text;
        }

        private void AssignPiles(SubstructureItem item)
        {
            // Values stay as typed text; blanks are caught later by the item's missing-data
            // checks.
            item.PileWidth = tbPileWidth.Text;
            item.PileTipElevation = tbPTE.Text;
            item.PileNumber = tbNumPiles.Text;
            item.PileSpacing = tbPileSpacing.Text;
        }

        // This code resets all the variables for substructure gui data
        private void ClearSubstructureData()
        {
            radioAbutment.Checked = false;
            radioBent.Checked = false;
            // Resets to the Pier default with the first foundation type and empties every text
            // control in the left panel.
            radioPier.Checked = true;
            comboFoundationType.SelectedIndex = 0;
            ClearControlsText(splitContainer1.Panel1.Controls);
        }

        // This updates the substructure items within the sub data form combobox
        private void UpdateComboSubItemNumber()
        {
            // Nothing to update when the combobox holds a single entry and there are no substructure items
            if (comboSubEntryNumber.Items.Count == 1 && SubItemsList.Count == 0) return;

            // Both comboboxes are rebuilt from the sorted list, so a combobox index equals the
            // item's position in SubItemsList.
            comboSubEntryNumber.Items.Clear();
            comboXSFromItem.Items.Clear();
            SubItemsList.Sort((s1, s2) => s1.ItemIndex.CompareTo(s2.ItemIndex));

            // Renumber the item indexes in their sorted order
            var cnt = 0;
            foreach (var item in SubItemsList)
            {
                // Indexes become contiguous from zero and keep their order, e.g. 0, 2, 5 become 0,
                // 1, 2.
                item.ItemIndex = cnt++;
                comboSubEntryNumber.Items.Add(item.ItemNumber);
                comboXSFromItem.Items.Add(item.ItemNumber);
            }

        }

        private void ReverseNumbering()
        {            
            // Offered only while the first item, ItemIndex 0, is selected.
            if (SubItem.ItemIndex != 0) return;
            var result = MessageBox.Show("Would you like to reverse the substructure item numbering for all bridge items?\n\n Note: Reversing the labels will only affect the text on the Charts!", @"Reverse Item Numbers", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // Only the labels are reversed, e.g. 1, 2, 3 become 3, 2, 1; ItemIndex and list
                // order stay the same, so each item keeps its place.
                var newNames = SubItemsList.Select(item => item.ItemNumber).ToList();
                newNames.Reverse();
                for (var i = 0; i < SubItemsList.Count; i++)
                {
                    SubItemsList[i].ItemNumber = newNames[i];
                }
            }
            else if (result == DialogResult.No)
            {
                return;
            }
        }

        // This is the main data grid that displays the substructure information
        private void DisplayDataGridItems()
        {
            dataGridSummaryBridgeItems.Visible = true;
            dataGridSummaryBridgeItems.Rows.Clear();
            foreach (var item in SubItemsList)
            {
                // Rows.Add fills columns in argument order, so these seventeen values must stay in
                // the grid's column order.
                dataGridSummaryBridgeItems.Rows.Add(
                    item.Name,
                    item.ItemNumber,
                    item.StationString,
                    item.BridgeSkew,
                    item.FoundationType,
                    item.ColumnTopWidth, item.ColumnBottomWidth,
                    item.FootingWidth, item.FootingThickness, item.FootingBottomElevation, item.TremieSealBottomElevation,
                    item.PileWidth, item.PileTipElevation, item.PileNumber, item.PileSpacing,
                    item.VsdLeft, item.VsdRight
                );
            }
        }

        // This writes the bridge section data to the brease input file
        private void WriteSubstructure(StreamWriter sw)
        {
            // ReadInSubstructure reads this layout back line by line, so adding, removing or
            // moving a line here breaks reading unless both change together.
            sw.WriteLine("");
            sw.WriteLine("#SUBSTRUCTURE DATA#");
            // The reader takes the item count from the text after the equals sign.
            sw.WriteLine(@"Number of Substructure Items=" + SubItemsList.Count);
            sw.WriteLine("");
            foreach (var item in SubItemsList)
            {
                sw.WriteLine("Item Index=" + item.ItemIndex);
                sw.WriteLine(@"Item Number=" + item.ItemNumber);
                sw.WriteLine(@"Name Type=" + item.Name);
                sw.WriteLine(@"Station=" + item.StationString);
                sw.WriteLine(@"Bridge Skew=" + item.BridgeSkew);
                sw.WriteLine(@"Variable Structural Depth Left=" + item.VsdLeft);
                sw.WriteLine(@"Variable Structural Depth Right=" + item.VsdRight);
                sw.WriteLine(@"Foundation Type=" + item.FoundationType);
                // Each group is a heading line, a label line and a comma-separated data line; the
                // reader skips the first two and splits the third.
                sw.WriteLine("\t" + @"Column Information");
                sw.WriteLine("\t\tTop Width, Bottom Width, Top El.");
                // The column top elevation is saved as computed, and the reader restores it
                // without recomputing.
                sw.WriteLine("\t\t" + item.ColumnTopWidth + "," + item.ColumnBottomWidth + "," +
                    item.ColumnTopElevation);
                
                sw.WriteLine("\t" + @"Footing Information");
                sw.WriteLine("\t\tWidth, Thickness, TOF El., BOF El., BOTremie El.");
                // All five footing values are written for every item, blanks included, so the line
                // always splits into five fields.
                sw.WriteLine("\t\t" + item.FootingWidth + "," + item.FootingThickness + "," +
                             item.FootingTopElevation + "," + item.FootingBottomElevation + "," +
                    item.TremieSealBottomElevation);

                sw.WriteLine("\t" + @"Pile Information");
                sw.WriteLine("\t\tWidth, PTE, Number, Spacing");
                sw.WriteLine("\t\t" + item.PileWidth + "," + item.PileTipElevation + "," + item.PileNumber + "," +
                             item.PileSpacing);
            }
        }

        // This subroutine reads in the substructure file from a brease input file
        public void ReadInSubstructure(StreamReader sr)
        {
            // Expects _readLine to already hold the "Number of Substructure Items=" line; the next
            // read consumes the blank line written after it.
            var subSplit = _readLine.Split('=');
            var numItems = Convert.ToInt32(subSplit[1]);
            _readLine = sr.ReadLine();
            // With no items nothing more is read and the comboboxes are not rebuilt.
            if (numItems <= 0) return;
            for (var i = 0; i < numItems; i++)
            {
                _readLine = sr.ReadLine();
                subSplit = _readLine.Split('=');
                // The placeholder index of -1 stays when the first line is neither key.
                var subItem = new SubstructureItem(-1);

                // Files with an Item Index line keep their saved index and label; files starting
                // with Item Number get the loop position as index and position + 1 as label, e.g.
                // the third item becomes index 2, label 3, and the saved number is not used.
                if (subSplit[0] == @"Item Index")
                {
                    subItem = new SubstructureItem(Convert.ToInt32(subSplit[1]));
                    _readLine = sr.ReadLine();
                    subSplit = _readLine.Split('=');
                    subItem.ItemNumber = subSplit[1];
                }
                else if (subSplit[0] == @"Item Number")
                {
                    subItem = new SubstructureItem(i);
                    subItem.ItemNumber = $"{i + 1}";
                }

                _readLine = sr.ReadLine();
                subSplit = _readLine.Split('=');
                subItem.Name = subSplit[1];
                _readLine = sr.ReadLine();
                subSplit = _readLine.Split('=');
                subItem.StationString = subSplit[1];
                subItem.LStation = Convert.ToDouble(UnformatStationString(subItem.StationString));
                _readLine = sr.ReadLine();
                subSplit = _readLine.Split('=');
                subItem.BridgeSkew = subSplit[1];
                var rad1 = Convert.ToDouble(subItem.BridgeSkew);
                // Uses the same edge station formula as AssignSubstructureToVariables, so a loaded
                // item matches one entered by hand.
                subItem.EStation = subItem.LStation + CrossSlopeHorizDist*Tan(rad1*PI/180.00);
                _readLine = sr.ReadLine();
                subSplit = _readLine.Split('=');
                subItem.VsdLeft = subSplit[1];
                _readLine = sr.ReadLine();
                subSplit = _readLine.Split('=');
                subItem.VsdRight = subSplit[1];
                _readLine = sr.ReadLine();
                subSplit = _readLine.Split('=');
                subItem.FoundationType = subSplit[1];
                // Skips the Column Information heading and the label line to reach the data line.
                _readLine = sr.ReadLine();
                _readLine = sr.ReadLine();
                _readLine = sr.ReadLine();
                var sub2Split = _readLine.Split(',');
                // Leading tabs are removed only from the first field; the others are taken as
                // written.
                subItem.ColumnTopWidth = sub2Split[0].Replace("\t", "");
                subItem.ColumnBottomWidth = sub2Split[1];
                subItem.ColumnTopElevation = Convert.ToDouble(sub2Split[2]);
                var type = subItem.FoundationType;
                _readLine = sr.ReadLine();
                _readLine = sr.ReadLine();
                _readLine = sr.ReadLine();
                sub2Split = _readLine.Split(',');
                // The footing line is read for every type to keep the reader aligned, but PE and ?
                // items ignore its values.
                if (type != @"PE" && type != "?")
                {
                    subItem.FootingWidth = sub2Split[0].Replace("\t", "");
                    subItem.FootingThickness = sub2Split[1];
                    subItem.FootingTopElevation = Convert.ToDouble(sub2Split[2]);
                    subItem.ColumnBottomElevation =  subItem.FootingTopElevation;
                    subItem.FootingBottomElevation = sub2Split[3];
                    subItem.TremieSealBottomElevation = sub2Split[4];
                }

                _readLine = sr.ReadLine();
                _readLine = sr.ReadLine();
                _readLine = sr.ReadLine();
                sub2Split = _readLine.Split(',');
                subItem.PileWidth = sub2Split[0].Replace("\t", "");
                subItem.PileTipElevation = sub2Split[1];
                subItem.PileNumber = sub2Split[2];
                subItem.PileSpacing = sub2Split[3];
                // A pile extension runs the column down to the pile tip, as when entered by hand.
                if (type == "PE") subItem.ColumnBottomElevation = Convert.ToDouble(subItem.PileTipElevation);

                // Bottom elevation by code: any code with P (PC, PCS, PE) uses the pile tip, SFS
                // (which contains FS) the seal bottom, SF the footing bottom and ? the centerline
                // elevation at the edge station; Sft matches none and keeps the default 0.
                if (type.Contains('P')) subItem.ItemBottomElevation = Convert.ToDouble(subItem.PileTipElevation);
                else if (type.Contains("FS")) subItem.ItemBottomElevation = Convert.ToDouble(subItem.TremieSealBottomElevation);
                else if (type == "SF") subItem.ItemBottomElevation = Convert.ToDouble(subItem.FootingBottomElevation);
                else if (type.Contains('?')) subItem.ItemBottomElevation = GetCenterLineElev(subItem.EStation);
                // A PE item saved without a pile width takes the column bottom width.
                if (type == "PE" && subItem.PileWidth == "") subItem.PileWidth = subItem.ColumnBottomWidth;
                SubItemsList.Add(subItem);
            }

            // Sorts the loaded items by ItemIndex, renumbers them and refills both comboboxes.
            UpdateComboSubItemNumber();
        }
    }
}

/*
 * Manages the superstructure's structural depth: either one constant thickness or a set of named
 * variable-depth templates in VSDList, each a list of distance and depth points. The checkboxes,
 * template combobox, side radios and key point list view are kept in step with VSDList.
 * TemplateIndex and VariableTemplate point at the template being edited, and the combobox holds
 * the names in VSDList order. Template names take the form number-side, and leftCnt and rightCnt,
 * recounted from the combobox, supply the next number. MakeStationDepthList then walks
 * SubItemsList in pairs and turns the chosen depth model into StationDepthList, the station,
 * elevation and depth points from which column top elevations are read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static System.Convert;
using static System.Math;

namespace Brease1
{
    // This class contains code for creating the superstructure items in the "General" tab of the application
    public partial class FormGeneral : Form
    {
        #region Global declarations
        /// <summary>
        /// Position in VSDList of the template being edited; it is -1 when the combobox text names
        /// no template.
        /// </summary>
        public int TemplateIndex { get; set; }        
        /// <summary>
        /// The template being edited, set together with TemplateIndex to VSDList[TemplateIndex].
        /// </summary>
        public VariableTemplate VariableTemplate { get; set; }
        public List<string> ListViewKeyPts { get; set; }
        public double ConstantStructuralDepth { get; set; }
        /// <summary>
        /// Set whenever a key point is added.
        /// </summary>
        public bool KeyPtDataModified { get; set; }
        #endregion

        #region Subrountine graphical updates
        // This code is for the constant structural depth selection graphical items
        private void cboxConstantStructuralDepth_CheckedChanged(object sender, EventArgs e)
        {
            // The two checkboxes work as a pair; CheckedChanged fires only on a real change, so
            // setting the other box and having it set this one back stops after one round.
            cboxVaryingStructuralDepth.Checked = !(cboxConstantStructuralDepth.Checked);
            HideShowStructuralDepth();
        }

        // This code is for the varying structural depth selection graphical items
        private void cboxVaryingStructuralDepth_CheckedChanged(object sender, EventArgs e)
        {
            btnCreateNewSDTemplate.Visible = cboxVaryingStructuralDepth.Checked;
            if (cboxVaryingStructuralDepth.Checked)
            {
                // Use 1150 pixel width instead of 800 when add in schematic picture
                ResizeForm(tabGeneralForm, 1150, 700);

                cboxConstantStructuralDepth.Checked = false;
                btnCreateNewSDTemplate.Visible = true;

                // With no templates yet only the create button shows; the rest waits for the first
                // template.
                if (VSDList.Count == 0) return;
                    
                HideShowStructuralDepth();
                UpdateComboVariableDepthNames();
                   
                // Selecting index 0 raises SelectedIndexChanged, which looks the template up by
                // name, and TemplateIndex and VariableTemplate are then also set directly from the
                // first entry.
                comboVariableDepthTemplate.SelectedIndex = 0;
                TemplateIndex = comboVariableDepthTemplate.SelectedIndex;
                VariableTemplate = VSDList[TemplateIndex];
                if ((VSDList[0] != null) && (VSDList[0].Count > 1)) btnCopyVaryingDepth.Visible = true;
                // The side radio follows the template name, e.g. 2-Left checks the left radio; any
                // other name checks the right one.
                if ((VSDList[0].NameOfVsd != null) && VSDList[0].NameOfVsd.Contains("Left")) radioLtSide.Checked = true;
                else radioRtSide.Checked = true;
            }
            else
            {
                // Going back to constant depth shrinks the form and clears the template list view,
                // combobox and inputs, while VSDList keeps its templates.
                ResizeForm(tabGeneralForm, 800, 700);

                listViewVariableKeyPts.Items.Clear();
                comboVariableDepthTemplate.Items.Clear();
                HideShowStructuralDepth();

                tbVariableDepthDistance.Text = "";
                tbVariableDepth.Text = "";
                btnCopyVaryingDepth.Visible = false;
                btnCreateNewSDTemplate.Visible = false;
            }
        }

        public void Delete_All_Superstructure()
        {
            listViewVariableKeyPts.Items.Clear();
            comboVariableDepthTemplate.Items.Clear();
            comboVariableDepthTemplate.Text = "";
            radioLtSide.Checked = false;
            radioRtSide.Checked = false;

            cboxConstantStructuralDepth.Checked = true;
            cboxVaryingStructuralDepth.Checked = false;
            // Only here are the templates themselves removed; the varying-depth handler clears
            // just the controls.
            VSDList.Clear();
            ClearControlsText(tabSuperstructure.Controls);
        }

        // This code is for the VSD template combobox and what it does when changed
        private void comboVariableDepthTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The template is found by name, so combobox entries must match NameOfVsd; an
            // unmatched name sets TemplateIndex to -1 and changes nothing else.
            TemplateIndex = VSDList.FindIndex(i => i.NameOfVsd == comboVariableDepthTemplate.Text);
            if (TemplateIndex == -1) return;
            VariableTemplate = VSDList[TemplateIndex];
            UpdateListViewVariableKeyPts(VariableTemplate);
            if (VariableTemplate.NameOfVsd.Contains("Left")) radioLtSide.Checked = true;
            else radioRtSide.Checked = true;
            // A profile needs at least two points to be drawn.
            if (VariableTemplate.Count > 1) DrawVariableDepth(VariableTemplate);
        }

        private void radioLtSide_Click(object sender, EventArgs e)
        {
            if (VariableTemplate == null) return;
            UpdateListViewVariableKeyPts(VariableTemplate);
            DrawVariableDepth(VariableTemplate);
            // Renames the current template to the left side if it is not already a left one, then
            // refreshes the combobox and the picture.
            ChangeSideOfVariableSdTemplate("Left");
        }

        /// <summary>
        /// Does nothing until VariableTemplate has been set.
        /// </summary>
        private void radioRtSide_Click(object sender, EventArgs e)
        {
            if (VariableTemplate == null) return;
            if (VariableTemplate.Count != 0)
            {
                UpdateListViewVariableKeyPts(VariableTemplate);
                DrawVariableDepth(VariableTemplate);
            }
            ChangeSideOfVariableSdTemplate("Right");
        }

        // This code for adding a point  into the variable depth template
        public void btnAddVariableDepthPt_Click(object sender, EventArgs e)
        {
            // Returns early when CheckControlsText reports true for the picture group's controls.
            if (CheckControlsText(gboxVariableDepthPicture.Controls, true)) return;
            // In modify mode the selected point is removed first, so a modify is a delete followed
            // by the add below.
            if (btnAddVariableDepthPt.Text == "Modify Variable Depth Value")
            {
                DeleteKeyPt(selectedItem);
                btnAddVariableDepthPt.Text = "Add Variable Depth Pt.";
            }
            var vPts = new VariablePts(Convert.ToDouble(tbVariableDepthDistance.Text), 
                                       Convert.ToDouble(tbVariableDepth.Text));
            VariableTemplate.Add(vPts);
            // Points stay sorted by distance because InVsdRightRange and InVsdLeftRange take the
            // last point as the farthest; e.g. adding 15 to 0 and 30 gives 0, 15, 30 with 30 last.
            VariableTemplate.Sort((x, y) => x.Distance.CompareTo(y.Distance));
            listViewVariableKeyPts.Items.Clear();
            UpdateListViewVariableKeyPts(VariableTemplate);
            tbVariableDepthDistance.Text = "";
            tbVariableDepth.Text = "";
            // Copying and drawing are offered only once the template has two or more points.
            if (VariableTemplate.Count > 1)
            {
                btnCopyVaryingDepth.Visible = true;
                btnCreateNewSDTemplate.Visible = true;
                DrawVariableDepth(VariableTemplate);
            }
            KeyPtDataModified = true;
            gboxVariableDepthValues.Visible = true;
        }

        private void btnCreateNewSDTemplate_Click(object sender, EventArgs e)
        {
            // A new template always starts on the left side.
            SetBlankVariableStructuralDepth();
            listViewVariableKeyPts.Items.Clear();
            picVariableDepth.Refresh();
            radioLtSide.Checked = true;
            AddNewStructuralDepthTemplate("Left", "New VSD");
            HideShowStructuralDepth();
        }
        
        private void btnCopyVaryingDepth_Click(object sender, EventArgs e)
        {
            var side = radioLtSide.Checked ? "Left" : "Right";
            // The copy takes the side of the checked radio, so a left template can be copied as a
            // right one.
            AddNewStructuralDepthTemplate(side, "Copy VSD");
            // Refilling the combobox selects the copy, since TemplateIndex now points at it.
            UpdateComboVariableDepthNames();
        }

        private void toolStripModifySelection_Click(object sender, EventArgs e)
        {
            // List view rows are in template order, so the selected row's position is also its
            // index in VSDList[TemplateIndex].
            selectedItem = listViewVariableKeyPts.SelectedItems[0];
            var index = 0;
            var v1 = VSDList[TemplateIndex];
            foreach (ListViewItem item in listViewVariableKeyPts.Items)
            {
                index++;
                if (!item.Selected) continue;
                tbVariableDepthDistance.Text = v1[index-1].Distance.ToString();
                tbVariableDepth.Text = v1[index-1].Depth.ToString();
                // This button text switches the next add into modify mode.
                btnAddVariableDepthPt.Text = "Modify Variable Depth Value";
            }
        }

        private void toolStripDeleteSelection_Click(object sender, EventArgs e)
        {
            selectedItem = listViewVariableKeyPts.SelectedItems[0];
            DeleteKeyPt(selectedItem);
        }
        #endregion

        #region Subroutines that write/read superstructure general data
        // When a project is opened, this code loads the saved general form info
        private void LoadSuperstructureForm()
        {
            // A nonzero thickness means a constant depth was saved; a saved variable depth below
            // overrides it, because checking the varying box unchecks the constant one.
            if (BridgeSuperstructure.Thickness != 0)
            {
                cboxConstantStructuralDepth.Checked = true;
                tbConstantStructuralDepth.Text = BridgeSuperstructure.Thickness.ToString();
            }

            if (VSDList.Count != 0)
            {
                cboxVaryingStructuralDepth.Checked = true;
                comboVariableDepthTemplate.SelectedIndex = 0;
                // Names have the form number-side, e.g. 1-Left, and the text after the hyphen
                // picks the schematic picture.
                var s = VSDList[0].NameOfVsd.Split('-');
                var side = s[1];
                UpdateSchematicePictureOfSideOfVsd(side);
            }
        }

        // This code updates the variables that store the superstructure data
        private void AssignSuperstructureToVariables()
        {
            // Variable depth wins when checked; only the constant branch validates its box and
            // stores the thickness.
            if (cboxVaryingStructuralDepth.Checked)
                BridgeSuperstructure.StructuralDepthType = "Variable Structural Depth";

            else if (cboxConstantStructuralDepth.Checked)
            {
                BridgeSuperstructure.StructuralDepthType = "Constant Structural Depth";
                // The type is set before the check, so on a failed check the type changes but the
                // old thickness stays.
                if (CheckControlsText(gboxTypeStructuralDepth.Controls, true)) return;
                BridgeSuperstructure.Thickness = Convert.ToDouble(tbConstantStructuralDepth.Text);
            }
        }

        private void UpdateListViewVariableKeyPts(VariableTemplate template)
        {
            // Rows are added in template order, which DeleteKeyPt and the modify handler rely on
            // to map a row to its point.
            listViewVariableKeyPts.Items.Clear();

            foreach (var item in template)
            {
                var lvItem = new ListViewItem();
                lvItem.SubItems[0].Text = item.Distance.ToString();
                lvItem.SubItems.Add(item.Depth.ToString());
                listViewVariableKeyPts.Items.Add(lvItem);
            }
        }

        private void SetBlankVariableStructuralDepth()
        {
            radioRtSide.Checked = false;
            radioLtSide.Checked = false;
            pnlVSDPictureLeft.Visible = false;
            pnlVSDPictureRight.Visible = false;
            // Clears both side radios and hides both schematic panels before a new template is
            // created.
            HideShowStructuralDepth();
        }
        #endregion

        #region Add/delete key points
        // This subroutine is for deleting a key point from the variable depth form
        private void DeleteKeyPt(ListViewItem selectedItem)
        {
            // The row position counted here equals the point's index in the current template, so
            // the row and the point are removed together.
            var index = 0;
            foreach (ListViewItem item in listViewVariableKeyPts.Items)
            {
                index++;
                if (item == selectedItem)
                {
                    listViewVariableKeyPts.Items.Remove(item);
                    VSDList[TemplateIndex].RemoveAt(index - 1);
                }
            }
        }

        // This code adds a new structural depth template
        public void AddNewStructuralDepthTemplate(string side, string reason)
        {
            VariableTemplate template = new VariableTemplate();
            // The new template is appended last, so the current count is also its index in the
            // combobox.
            var comboIndex = VSDList.Count;
            // Recounts left and right names so the new name gets the next number, e.g. with 1-Left
            // and 2-Left present a new one is 3-Left.
            CountNumberVSDSides();
            switch (reason)
            {
                case "New VSD":
                    template.NameOfVsd = (++leftCnt).ToString() + "-Left";                 
                    listViewVariableKeyPts.Items.Clear();
                    UpdateSchematicePictureOfSideOfVsd("Left");
                    break;
                case "Copy VSD":
                    // A copy takes the current template's points and is named for the chosen side.
                    template.AddRange(VSDList[TemplateIndex]);
                    if (side == "Left") template.NameOfVsd = (++leftCnt).ToString() + "-Left";
                    else template.NameOfVsd = (++rightCnt).ToString() + "-Right";
                    break;
            }
            VSDList.Add(template);
            // The new template becomes the current one, and its name is shown in the combobox.
            TemplateIndex = VSDList.Count - 1;
            VariableTemplate = VSDList[TemplateIndex];
            comboVariableDepthTemplate.Items.Add(VariableTemplate.NameOfVsd);
            comboVariableDepthTemplate.Text = comboVariableDepthTemplate.Items[comboIndex].ToString();
        }
   
        // This code is for when you click the left/right radio buttons
        public void ChangeSideOfVariableSdTemplate(string side)
        {
            var s = comboVariableDepthTemplate.Text ?? "1-Left";
            VariableTemplate template = VSDList[TemplateIndex];

            // Renames only when the side changes and moves one count across, e.g. 1-Right with
            // leftCnt 2 and rightCnt 1 becomes 3-Left and leaves rightCnt at 0.
            if (side == "Left" && !template.NameOfVsd.Contains("Left"))
            {
                VSDList[TemplateIndex].NameOfVsd = (++leftCnt).ToString() + "-Left";
                rightCnt--;
            }
            else if (side == "Right" && !template.NameOfVsd.Contains("Right"))
            {
                VSDList[TemplateIndex].NameOfVsd = (++rightCnt).ToString() + "-Right";
                leftCnt--;
            }

            // Refills the combobox so it shows the new name at TemplateIndex.
            UpdateComboVariableDepthNames();
           
            UpdateSchematicePictureOfSideOfVsd(side);
            if (template.Count > 1) DrawVariableDepth(template);
        }

        // Code to count the number of right and left profile depths that are in the combobox
        private void CountNumberVSDSides()
        {
            leftCnt = 0;
            rightCnt = 0;
            foreach (var item in comboVariableDepthTemplate.Items)
            {
                // A name containing neither word is not counted.
                if (item.ToString().Contains("Left"))
                {
                    leftCnt++;
                }
                else if (item.ToString().Contains("Right"))
                {
                    rightCnt++;
                }
            }
        }

        // This code refills the combobox with the names of the variable depth templates
        private void UpdateComboVariableDepthNames()
        {
            // Refilled in VSDList order so combobox positions equal template indexes; setting
            // SelectedIndex after the clear to 0 or more raises SelectedIndexChanged, which
            // reloads that template's points.
            comboVariableDepthTemplate.Items.Clear();

            foreach (var item in VSDList)
            {
                var name = item.NameOfVsd;
                comboVariableDepthTemplate.Items.Add(name);
            }

            comboVariableDepthTemplate.SelectedIndex = TemplateIndex;
        }
        #endregion

        #region Variable depth creation code
        // This is the code that creates the list of variable station depth points
        public void MakeStationDepthList()
        {
            // Rebuilt from scratch on each call; each item covers the span from its own edge
            // station to the next item's.
            StationDepthList.Clear();
            foreach (var subItem in SubItemsList)
            {
                var index = SubItemsList.IndexOf(subItem);
                // The last item pairs with itself, so its span is only its own half column width.
                var nextItem = index == SubItemsList.Count - 1 ? SubItemsList[index] : SubItemsList[index + 1];
                var pier = Convert.ToDouble(SubItemsList[index].ColumnTopWidth) / 2;

                // These are the beginning/ending station for this segment of the bridge
                // The first column being drawn starts half the column width before its station,
                // the last one ends half the column width after it
                var start = subItem.EStation - (index == 0 ? pier : 0);
                // E.g. items at edge stations 100, 200 and 300 with top widths of 4 give spans 98
                // to 200, 200 to 300 and 300 to 302.
                var end = nextItem.EStation + (nextItem == subItem ? pier : 0);
                // A zero span at station 0 stops the whole build, and the grid is not refreshed.
                if (end == start && start == 0) return;

                // With no depth type chosen the item adds no points.
                if (BridgeSuperstructure.StructuralDepthType == null) continue;
                if (BridgeSuperstructure.StructuralDepthType.Contains("Constant"))
                {
                    // Here the interval is used so that the stations draw on the schematic picture of an abutment
                    var interval = Round(end - start, 4);
                    if (interval == 0) continue;
                    // The step grows with the item count: a span from 100 to 200 with 3 items
                    // gives a step of 100/50*3 = 6, so 17 points from 100 to 196.
                    for (var i = start; i <= end; i += interval /50 * SubItemsList.Count)
                    {
                        var z = new StationDepthPoint
                        {
                            Depth = BridgeSuperstructure.Thickness,
                            Station = i,
                        };

                        double eElev = GetEdgeElevation(i);
                        z.Elevation = eElev;
                        StationDepthList.Add(z);
                    }
                }
                else
                {
                    // This item's VsdRight shapes the depth after it and the next item's VsdLeft
                    // the depth before that item; None means no template on that side.
                    var vStructuralRight = subItem.VsdRight == "None"
                        ? null : VSDList[VSDList.FindIndex(x => x.NameOfVsd == subItem.VsdRight)];

                    var vStructuralLeft = nextItem.VsdLeft == "None"
                        ? null : VSDList[VSDList.FindIndex(x => x.NameOfVsd == nextItem.VsdLeft)];

                    // maxMinSub ends up as the smallest depth across all templates and maxMinNext
                    // as the largest; -1 marks not yet set. Templates with no points are skipped.
                    var maxMinSub = -1D;
                    var maxMinNext = -1D;
                    foreach (var template in VSDList)
                    {
                        if (template.Count == 0) continue;
                        var min = template.Min(i => i.Depth);
                        if (Abs(maxMinSub - -1D) <= 0) maxMinSub = min;
                        maxMinSub = (maxMinSub < min) ? maxMinSub : min;
                        var max = template.Max(i => i.Depth);
                        if (Abs(maxMinNext - -1D) <= 0) maxMinNext = max;
                        maxMinNext = (maxMinNext < max) ? max : maxMinNext;
                    }

                    var endSideLt = false;
                    var endSideRt = false;
                    // The segment is sampled in 20 steps; a zero span is skipped, since its step
                    // would be zero.
                    if (end == start) continue;
                    // Each template is inserted once, at the first sample inside its range.
                    for (var i = start; i <= end; i += (end - start) / 20)
                    {
                        var h = new StationDepthPoint {Station = i};
                        double eElev = GetEdgeElevation(i);
                        h.Elevation = eElev;

                        // Once a side's template has been inserted, later samples in its range are
                        // dropped, so the template's own points stand alone.
                        if (InVsdRightRange(subItem.EStation, h.Station, vStructuralRight) && endSideRt) continue;
                        if (InVsdLeftRange(nextItem.EStation, h.Station, vStructuralLeft) && endSideLt) continue;

                        // The first sample inside the right range inserts every right point at the
                        // item's edge station plus that point's distance.
                        if (InVsdRightRange(subItem.EStation, i, vStructuralRight) && !endSideRt)
                        {
                            // Adds every point of the right side template as a station depth point
                            foreach (var pt in vStructuralRight)
                            {
                                h = new StationDepthPoint();
                                h.Station = subItem.EStation + pt.Distance;
                                h.Elevation = GetEdgeElevation(h.Station);
                                h.Depth = pt.Depth;
                                StationDepthList.Add(h);
                            }

                            // The column top uses the edge elevation of that sample and the depth
                            // of the last point added, the template's farthest when sorted.
                            subItem.ColumnTopElevation = eElev - h.Depth;
                            endSideRt = true;
                        }
                        else if (InVsdLeftRange(nextItem.EStation, h.Station, vStructuralLeft) && !endSideLt)
                        {
                            // Left points are added from the farthest in, so stations rise, e.g.
                            // distances 0, 10, 25 before station 200 give 175, 190, 200.
                            for (var j = vStructuralLeft.Count - 1; j >= 0; j--)
                            {
                                h = new StationDepthPoint();
                                var item1 = vStructuralLeft[j];
                                h.Station = nextItem.EStation - item1.Distance;
                                h.Elevation = GetEdgeElevation(h.Station);
                                h.Depth = item1.Depth;
                                StationDepthList.Add(h);
                            }

                            // Here the last point added is the template's first point, the nearest
                            // one.
                            nextItem.ColumnTopElevation = eElev - h.Depth;
                            endSideLt = true;
                        }
                        else
                        {
                            if (!InVsdLeftRange(nextItem.EStation, h.Station, vStructuralLeft) &&
                                !InVsdRightRange(subItem.EStation, h.Station, vStructuralRight))
                            {
                                // Sets the interior values to the smallest depth along the variable depth templates
                                // and the values in a column range to the largest depth of the adjacent template
                                
                                // This checks if the point is in the column range
                                if (InColumnRange(subItem.EStation, h.Station, 
                                    Convert.ToDouble(subItem.ColumnTopWidth)))
                                {
                                    // Within this item's column top width the depth is the right
                                    // template's largest, or the smallest depth of all templates
                                    // when the side has none.
                                    h.Depth = vStructuralRight != null
                                        ? vStructuralRight.Max(d => d.Depth)
                                        : maxMinSub;
                                }
                                else if (InColumnRange(nextItem.EStation, h.Station,
                                    Convert.ToDouble(nextItem.ColumnTopWidth)))
                                    h.Depth = vStructuralLeft != null
                                        ? vStructuralLeft.Max(d => d.Depth)
                                        : maxMinSub;
                                else
                                    h.Depth = maxMinSub;
                            }
                            // Samples outside every template range keep their own station and edge
                            // elevation.
                            StationDepthList.Add(h);
                        }
                    }
                }
            }
            // Refreshes the summary grid once all the segments have been built.
            DisplayDataGridItems();
        }

        // This package of code finds if the pointStation input (the point being considered) is in different ranges
        // around the substructure item
        public bool InColumnRange(double subStation, double pointStation, double colWid) =>
            pointStation >= subStation - colWid / 2 && pointStation <= subStation + colWid / 2;
        /// <summary>
        /// True strictly between the edge station and that station plus the last point's distance,
        /// e.g. station 200 and a last distance of 30 give 200 to 230, both ends excluded; a null
        /// template makes the lifted comparison false.
        /// </summary>
        public bool InVsdRightRange(double subStation, double pointStation, VariableTemplate template) =>
            pointStation < subStation + template?[template.Count - 1].Distance && pointStation > subStation;
        /// <summary>
        /// Mirrors the right range before the edge station, e.g. station 200 and a last distance of
        /// 30 give 170 to 200, both ends excluded.
        /// </summary>
        public bool InVsdLeftRange(double subStation, double pointStation, VariableTemplate template) =>
            pointStation > subStation - template?[template.Count - 1].Distance && pointStation < subStation;

        // This code is for when the side of an existing template is changed
        private void UpdateSchematicePictureOfSideOfVsd(string side)
        {
            // Only one side's panel is shown, and both are placed at the same spot on the form.
            if (side == "Left")
            {
                pnlVSDPictureLeft.Visible = true;
                pnlVSDPictureRight.Visible = false;
                pnlVSDPictureLeft.Location = new Point(40, 119);
            }
            else
            {
                pnlVSDPictureLeft.Visible = false;
                pnlVSDPictureRight.Visible = true;
                pnlVSDPictureRight.Location = new Point(40, 119);
            }

            HideShowStructuralDepth();
        }
        #endregion
    }
}

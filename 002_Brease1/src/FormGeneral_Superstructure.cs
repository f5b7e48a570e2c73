/*
 * Lets the user give the superstructure either one constant depth or a set of variable-depth
 * templates. Templates are held in VSDList; each is a list of distance/depth points kept sorted by
 * distance and named "<n>-Left" or "<n>-Right". The side part of the name drives the side radio
 * buttons and the side picture. TemplateIndex and VariableTemplate point at the template being
 * edited, and the combo box lists VSDList names in the same order, so a combo index is also a
 * VSDList index. leftCnt and rightCnt are recounted from the combo names before new names are
 * made. MakeStationDepthList turns the chosen depth type into StationDepthList samples, which the
 * column top elevation code reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Position of the edited template in VSDList; it is -1 after a combo name that matches no
        /// template.
        /// </summary>
        public int TemplateIndex { get; set; }
        public VariableTemplate VariableTemplate { get; set; }
        public List<string> ListViewKeyPts { get; set; }
        public double ConstantStructuralDepth { get; set; }
        /// <summary>
        /// Set to true whenever a key point is added or modified through the add button.
        /// </summary>
        public bool KeyPtDataModified { get; set; } = false;

        /// <summary>
        /// Keeps the two depth check boxes opposite to each other. Setting the other box raises its
        /// own CheckedChanged, which assigns the same value back here and so raises nothing
        /// further.
        /// </summary>
        private void cboxConstantStructuralDepth_CheckedChanged(object sender, EventArgs e)
        {
            cboxVaryingStructuralDepth.Checked = !cboxConstantStructuralDepth.Checked;
            HideShowStructuralDepth();
        }

        private void cboxVaryingStructuralDepth_CheckedChanged(object sender, EventArgs e)
        {
            btnCreateNewSDTemplate.Visible = cboxVaryingStructuralDepth.Checked;
            if (cboxVaryingStructuralDepth.Checked)//Variable Structural Depths selected
            {
                // Widens the form to make room for the variable-depth list, picture and chart.
                ResizeForm(tabGeneralForm, 1150, 700);
                cboxConstantStructuralDepth.Checked = false;
                btnCreateNewSDTemplate.Visible = true;

                // With no templates yet, only the create button is shown; the side radios and the
                // combo are left as they are.
                if (VSDList.Count == 0) return;

                HideShowStructuralDepth();
                UpdateComboVariableDepthNames();
                comboVariableDepthTemplate.SelectedIndex = 0;
                TemplateIndex = comboVariableDepthTemplate.SelectedIndex;

                VariableTemplate = VSDList[TemplateIndex];
                // Copying is offered only once the first template has at least two points, which
                // is enough to draw a profile.
                if (VSDList[0] != null && VSDList[0].Count > 1)
                    btnCopyVaryingDepth.Visible = true;

                if (VSDList[0].NameOfVsd != null && VSDList[0].NameOfVsd.Contains("Left"))
                    radioLtSide.Checked = true;
                else
                    radioRtSide.Checked = true;
            }
            else //Variable Structural Depths not used
            {
                // Switching back to constant depth restores the narrow form and clears every
                // variable-depth input. VSDList itself is kept.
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

        /// <summary>
        /// Resets the tab to its default constant-depth state. Checking the constant box fires the
        /// handlers that clear the variable-depth controls before VSDList is emptied.
        /// </summary>
        public void Delete_All_Superstructure()
        {
            listViewVariableKeyPts.Items.Clear();
            comboVariableDepthTemplate.Items.Clear();

            comboVariableDepthTemplate.Text = "";
            radioLtSide.Checked = false;
            radioRtSide.Checked = false;

            cboxConstantStructuralDepth.Checked = true;
            cboxVaryingStructuralDepth.Checked = false;
            VSDList.Clear();
            BridgeSuperstructure.Thickness = 0;

            ClearControlsText(tabSuperstructure.Controls);
        }

        private void comboVariableDepthTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks the template up by its displayed name rather than by combo index. A name with
            // no match, for example while the combo is being refilled, returns early and leaves
            // VariableTemplate as it was.
            TemplateIndex = VSDList.FindIndex(i => i.NameOfVsd == comboVariableDepthTemplate.Text);
            if (TemplateIndex == -1) return;

            VariableTemplate = VSDList[TemplateIndex];

            //Update sides
            UpdateListViewVariableKeyPts(VariableTemplate);
            if (VariableTemplate.NameOfVsd.Contains("Left"))
                radioLtSide.Checked = true;
            else
                radioRtSide.Checked = true;

            //Draw chart
            if (VariableTemplate.Count > 1)
                DrawVariableDepth(VariableTemplate);
        }

        private void radioLtSide_Click(object sender, EventArgs e)
        {
            // Refreshes the view, then renames the current template to the next free Left number.
            if(VariableTemplate != null)
            {
                UpdateListViewVariableKeyPts(VariableTemplate);
                DrawVariableDepth(VariableTemplate);
                ChangeSideOfVariableSdTemplate("Left");
            }
        }

        private void radioRtSide_Click(object sender, EventArgs e)
        {
            if (VariableTemplate.Count != 0)
            {
                UpdateListViewVariableKeyPts(VariableTemplate);
                DrawVariableDepth(VariableTemplate);
            }
            ChangeSideOfVariableSdTemplate("Right");
        }

        /// <summary>
        /// A true result from CheckControlsText is treated as invalid input, so nothing is added.
        /// </summary>
        public void btnAddVariableDepthPt_Click(object sender, EventArgs e)
        {
            if (CheckControlsText(gboxVariableDepthPicture.Controls, true)) return;

            // In modify mode the selected point is removed first, then re-added with the edited
            // values, so modifying is a delete followed by an insert.
            if (btnAddVariableDepthPt.Text == "Modify Variable Depth Value")
            {
                DeleteKeyPt(selectedItem);
                btnAddVariableDepthPt.Text = "Add Variable Depth Pt.";
            }

            var newpoint = new VariablePts(Convert.ToDouble(tbVariableDepthDistance.Text), Convert.ToDouble(tbVariableDepth.Text));

            VariableTemplate.Add(newpoint);
            // Re-sorting keeps the template in distance order. Example: with points at 0 and 100,
            // adding 50 puts it between them. The list view is rebuilt in the same order, so row k
            // always matches point k, which the modify and delete handlers rely on.
            VariableTemplate.Sort((x, y) => x.Distance.CompareTo(y.Distance));

            listViewVariableKeyPts.Items.Clear();
            UpdateListViewVariableKeyPts(VariableTemplate);

            tbVariableDepthDistance.Text = "";
            tbVariableDepth.Text = "";

            // A profile needs at least two points before it can be drawn or copied.
            if (VariableTemplate.Count > 1)
            {
                btnCopyVaryingDepth.Visible = true;
                btnCreateNewSDTemplate.Visible = true;
                DrawVariableDepth(VariableTemplate);
            }

            KeyPtDataModified = true;
            gboxVariableDepthValues.Visible = true;
        }

        /// <summary>
        /// A new template always starts on the Left side with an empty point list and a cleared
        /// picture.
        /// </summary>
        private void btnCreateNewSDTemplate_Click(object sender, EventArgs e)
        {
            SetBlankVariableStructuralDepth();
            listViewVariableKeyPts.Items.Clear();
            picVariableDepth.Refresh();
            radioLtSide.Checked = true;
            AddNewStructuralDepthTemplate("Left", "New VSD");
            HideShowStructuralDepth();
        }

        /// <summary>
        /// Copies the current template's points under the next free number for the chosen side,
        /// then rebuilds the combo names.
        /// </summary>
        private void btnCopyVaryingDepth_Click(object sender, EventArgs e)
        {
            string side = radioLtSide.Checked ? "Left" : "Right";
            AddNewStructuralDepthTemplate(side, "Copy VSD");
            UpdateComboVariableDepthNames();
        }

        private void toolStripModifySelection_Click(object sender, EventArgs e)
        {
            if (listViewVariableKeyPts.SelectedItems.Count == 0) return;
            // Get the selected ListViewItem
            selectedItem = listViewVariableKeyPts.SelectedItems[0];

            // Counts rows up to the selected one; because rows and template points share the same
            // order, cnt - 1 is that point's index in the template.
            int cnt = 0;
            // Access the selected item
            VariableTemplate template = VSDList[TemplateIndex];
            foreach (ListViewItem item in listViewVariableKeyPts.Items)
            {
                cnt++;
                if (item.Selected)
                {
                    tbVariableDepthDistance.Text = template[cnt - 1].Distance.ToString();
                    tbVariableDepth.Text = template[cnt - 1].Depth.ToString();
                    btnAddVariableDepthPt.Text = "Modify Variable Depth Value";
                }
            }
        }

        private void toolStripDeleteSelection_Click(object sender, EventArgs e)
        {
            if (listViewVariableKeyPts.SelectedItems.Count == 0) return;
            // Get the selected ListViewItem
            selectedItem = listViewVariableKeyPts.SelectedItems[0];

            DeleteKeyPt(selectedItem);
        }

        /// <summary>
        /// Puts the saved superstructure back into the controls. A thickness of zero is taken to
        /// mean that no constant depth was saved.
        /// </summary>
        private void LoadSuperstructureForm()
        {
            if (BridgeSuperstructure.Thickness != 0)
            {
                cboxConstantStructuralDepth.Checked = true;
                tbConstantStructuralDepth.Text = BridgeSuperstructure.Thickness.ToString();
            }

            if (VSDList.Count != 0)
            {
                // Checking the varying box also unchecks the constant box through the check-box
                // handlers, so the varying mode wins when both kinds of data exist.
                cboxVaryingStructuralDepth.Checked = true;

                comboVariableDepthTemplate.SelectedIndex = 0;

                var splitNames = VSDList[0].NameOfVsd.Split('-');
                string side = splitNames[1];  //if Left side then splitNames[1] = "Left", otherwise "Right"
                UpdateSchematicePictureOfSideOfVsd(side);
            }
        }

        /// <summary>
        /// Copies the tab's choice into BridgeSuperstructure. When both boxes are checked, varying
        /// takes precedence. For constant depth the type string is set even when the input check
        /// fails, but Thickness is then left unchanged.
        /// </summary>
        private void AssignSuperstructureToVariables()
        {
            if (cboxVaryingStructuralDepth.Checked)
                BridgeSuperstructure.StructuralDepthType = "Variable Structural Depth";
            else if (cboxConstantStructuralDepth.Checked)
            {
                BridgeSuperstructure.StructuralDepthType = "Constant Structural Depth";
                if (CheckControlsText(gboxTypeStructuralDepth.Controls, true))
                    return;

                BridgeSuperstructure.Thickness = Convert.ToDouble(tbConstantStructuralDepth.Text);
            }
        }

        /// <summary>
        /// Rebuilds the rows from scratch: distance in the first column and depth in the second, in
        /// template order.
        /// </summary>
        private void UpdateListViewVariableKeyPts(VariableTemplate template)
        {
            listViewVariableKeyPts.Items.Clear();
            foreach (VariablePts point in template)
            {
                ListViewItem lvItem = new ListViewItem();
                lvItem.SubItems[0].Text = point.Distance.ToString();
                lvItem.SubItems.Add(point.Depth.ToString());
                listViewVariableKeyPts.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// Clears the side selection and hides both side pictures before a new template is created.
        /// </summary>
        private void SetBlankVariableStructuralDepth()
        {
            radioRtSide.Checked = false;
            radioLtSide.Checked = false;
            pnlVSDPictureLeft.Visible = false;
            pnlVSDPictureRight.Visible = false;
            HideShowStructuralDepth();
        }

        /// <summary>
        /// Removes both the matching row and the template point at the same position, keeping rows
        /// and points in step.
        /// </summary>
        private void DeleteKeyPt(ListViewItem selectedItem)
        {
            int cnt = 0;
            foreach (ListViewItem item in listViewVariableKeyPts.Items)
            {
                cnt++;
                // Check if the current ListViewItem is the selected one
                if (item == selectedItem)
                {
                    listViewVariableKeyPts.Items.Remove(item);
                    VSDList[TemplateIndex].RemoveAt(cnt - 1);
                }
            }
        }

        /// <summary>
        /// Appends a template and makes it current. It is either empty ("New VSD", always Left) or
        /// a copy of the current template's points ("Copy VSD", on the given side). Numbers are one
        /// past the side's highest number in the combo. Example: combo names "1-Left", "2-Left", "1-Right"
        /// give leftCnt 2, so the new Left template is "3-Left".
        /// </summary>
        public void AddNewStructuralDepthTemplate(string side, string reason)
        {
            // Create a new VariableTemplate for the copied list
            VariableTemplate newStructuralDepthTemplate = new VariableTemplate();

            //Save the previous number of items in combobox so the new item can be selected
            int varyDepthCnt = VSDList.Count;
            // Counting has to happen before naming so that the number is one past the highest
            // existing number for that side.
            CountNumberVSDSides();

            switch (reason)
            {
                case "New VSD":
                    newStructuralDepthTemplate.NameOfVsd = (++leftCnt).ToString() + "-Left";
                    listViewVariableKeyPts.Items.Clear();
                    UpdateSchematicePictureOfSideOfVsd("Left");
                    break;

                case "Copy VSD":
                    newStructuralDepthTemplate.AddRange(VSDList[TemplateIndex]);

                    if (side == "Left")
                        newStructuralDepthTemplate.NameOfVsd = (++leftCnt).ToString() + "-Left";
                    else
                        newStructuralDepthTemplate.NameOfVsd = (++rightCnt).ToString() + "-Right";
                    break;
            }

            VSDList.Add(newStructuralDepthTemplate);
            TemplateIndex = VSDList.Count - 1;
            VariableTemplate = VSDList[TemplateIndex];

            // Add the new template name to the ComboBox
            comboVariableDepthTemplate.Items.Add(VariableTemplate.NameOfVsd);
            // varyDepthCnt was saved before the add, so it is the combo index of the new name.
            // Setting Text selects it, which raises SelectedIndexChanged for the new template.
            comboVariableDepthTemplate.Text = comboVariableDepthTemplate.Items[varyDepthCnt].ToString();
        }

        /// <summary>
        /// Renames the current template with the next number on the new side, counted afresh from
        /// the combo. Example: "1-Left", "2-Left" and "1-Right", switching "1-Right" to Left gives
        /// "3-Left". A template already on that side keeps its name.
        /// </summary>
        public void ChangeSideOfVariableSdTemplate(string side)
        {
            VariableTemplate template = VSDList[TemplateIndex];
            if (template.NameOfVsd != null && template.NameOfVsd.Contains(side)) return;
            CountNumberVSDSides();
            if (side == "Left")
            {
                VSDList[TemplateIndex].NameOfVsd = (++leftCnt).ToString() + "-Left";
            }
            else if (side == "Right")
            {
                VSDList[TemplateIndex].NameOfVsd = (++rightCnt).ToString() + "-Right";
            }

            UpdateComboVariableDepthNames();
            UpdateSchematicePictureOfSideOfVsd(side);
            if (template.Count > 1)
                DrawVariableDepth(template);
        }

        /// <summary>
        /// Counts from the combo box entries, not from VSDList, so the combo must be up to date
        /// first.
        /// </summary>
        private void CountNumberVSDSides()
        {
            leftCnt = 0;
            rightCnt = 0;
            foreach (var item in comboVariableDepthTemplate.Items)
            {
                int.TryParse(item.ToString().Split('-')[0], out int number);
                if (item.ToString().Contains("Left"))
                {
                    leftCnt = Math.Max(leftCnt + 1, number);
                }
                else if (item.ToString().Contains("Right"))
                {
                    rightCnt = Math.Max(rightCnt + 1, number);
                }
            }
        }

        /// <summary>
        /// Refills the combo in VSDList order, keeping combo index equal to VSDList index.
        /// </summary>
        private void UpdateComboVariableDepthNames()
        {
            // Clear the ComboBox before updating combobox names
            comboVariableDepthTemplate.Items.Clear();

            // Iterate through the vsdList to get the name of each VSD side
            foreach (var item in VSDList)
            {
                string name = item.NameOfVsd;

                // Add the name of the side to the ComboBox
                comboVariableDepthTemplate.Items.Add(name);
            }

            // Selecting TemplateIndex raises SelectedIndexChanged, which reloads the point list
            // and the chart for that template.
            comboVariableDepthTemplate.SelectedIndex = TemplateIndex;
        }

        /// <summary>
        /// Rebuilds StationDepthList from scratch. Any non-null depth type not containing
        /// "Constant" is sampled as variable depth, and a null type leaves the list empty. The
        /// summary grid is refreshed in every case.
        /// </summary>
        public void MakeStationDepthList()
        {
            this.StationDepthList.Clear();

            if (BridgeSuperstructure.StructuralDepthType?.Contains("Constant") == true)
            {
                AddConstantDepthSamples();
            }
            else if (BridgeSuperstructure.StructuralDepthType != null)
            {
                AddVariableDepthSamples();
            }

            DisplayDataGridItems();
        }

        /// <summary>
        /// Samples the constant thickness along each span, from one support's EStation to the next.
        /// The first span starts half a column top width before the first support, and the last
        /// ends half a width past the last support. Example: three supports, span 100 to 200: step
        /// = 100 / 50 * 3 = 6, giving samples at 100, 106, …, 196.
        /// </summary>
        private void AddConstantDepthSamples()
        {
            for (int i = 0; i < SubItemsList.Count; i++)
            {
                var itemFirst = SubItemsList[i];

                Chart.TryParseFiniteDouble(itemFirst.ColumnTopWidth, out var colFirstTop);
                double item1Top = itemFirst.EStation - (i == 0 ? colFirstTop / 2 : 0);

                // Use the next item's station, or the column edge if it's the last one
                double item2Top = (i + 1 < SubItemsList.Count)
                    ? SubItemsList[i + 1].EStation
                    : itemFirst.EStation + colFirstTop / 2;

                // If both stations are zero, exit early
                if (item1Top == item2Top && item1Top == 0)
                    return;

                // interval for displaying stations bewteen item1Top and item2Top
                double step = Math.Round(item2Top - item1Top, 4) / 50 * SubItemsList.Count;

                // A zero, tiny or non-finite step would never advance the loop, so a single sample
                // is written at the span start instead.
                if (!IsFinite(step) || Math.Abs(step) < 1e-6)
                {
                    AddStationDepthPoint(item1Top, BridgeSuperstructure.Thickness);
                }
                else
                {
                    for (double s = item1Top; s <= item2Top; s += step)
                        AddStationDepthPoint(s, BridgeSuperstructure.Thickness);
                }
            }
        }

        /// <summary>
        /// Samples each span in 20 steps from one support to the next. Where a support names a
        /// template (VsdRight for the span after it, the next support's VsdLeft for the span
        /// before that one), the template's points are added once in place of the samples in its
        /// range. Other samples take the largest depth of the adjacent template inside a column,
        /// else the smallest depth of all templates.
        /// </summary>
        private void AddVariableDepthSamples()
        {
            for (int index = 0; index < SubItemsList.Count; index++)
            {
                var subItem = SubItemsList[index];
                // The last item is paired with itself, so its span covers only its own column.
                var nextItem = index == SubItemsList.Count - 1 ? subItem : SubItemsList[index + 1];
                Chart.TryParseFiniteDouble(subItem.ColumnTopWidth, out var colWidth);
                var pier = colWidth / 2;

                var start = subItem.EStation - (index == 0 ? pier : 0);
                var end = nextItem.EStation + (nextItem == subItem ? pier : 0);
                if (end == start && start == 0) return;

                // "None", a blank (an item never saved since templates were made) or a name no
                // template has gives no template.
                var vRight = VSDList.Find(x => x.NameOfVsd == subItem.VsdRight);
                var vLeft = VSDList.Find(x => x.NameOfVsd == nextItem.VsdLeft);

                // Every template must hold at least one point, or Min throws.
                var minDepth = VSDList.Count > 0 ? VSDList.Min(t => t.Min(p => p.Depth)) : -1D;

                var endSideLt = false;
                var endSideRt = false;
                var step = (end - start) / 20;
                // A zero span would never advance, so one sample is taken at its start, as the
                // constant path does.
                if (!IsFinite(step) || Math.Abs(step) < 1e-6) step = double.PositiveInfinity;
                for (var i = start; i <= end; i += step)
                {
                    bool inRight = InVsdRightRange(subItem.EStation, i, vRight);
                    bool inLeft = InVsdLeftRange(nextItem.EStation, i, vLeft);
                    // Once a template has been added in full, later samples in its range are skipped.
                    if ((inRight && endSideRt) || (inLeft && endSideLt)) continue;

                    if (inRight)
                    {
                        foreach (var pt in vRight)
                            AddStationDepthPoint(subItem.EStation + pt.Distance, pt.Depth);
                        // The edge elevation at the sample that met the template, less the depth
                        // of the last template point added.
                        subItem.ColumnTopElevation = GetEdgeElevation(i) - vRight[vRight.Count - 1].Depth;
                        endSideRt = true;
                    }
                    else if (inLeft)
                    {
                        // Left templates are measured back from the next item's station, so the
                        // points are walked in reverse to keep the stations increasing.
                        for (var j = vLeft.Count - 1; j >= 0; j--)
                            AddStationDepthPoint(nextItem.EStation - vLeft[j].Distance, vLeft[j].Depth);
                        subItem.ColumnTopElevation = GetEdgeElevation(i) - vLeft[0].Depth;
                        endSideLt = true;
                    }
                    else if (InColumnRange(subItem.EStation, i, colWidth))
                        AddStationDepthPoint(i, vRight != null ? vRight.Max(d => d.Depth) : minDepth);
                    else if (InColumnRange(nextItem.EStation, i, colWidth))
                        AddStationDepthPoint(i, vLeft != null ? vLeft.Max(d => d.Depth) : minDepth);
                    else
                        AddStationDepthPoint(i, minDepth);
                }
            }
        }

        /// <summary>
        /// Adds a point with the deck edge elevation at the station.
        /// </summary>
        private void AddStationDepthPoint(double station, double depth)
        {
            StationDepthList.Add(new StationDepthPoint { Station = station, Elevation = GetEdgeElevation(station), Depth = depth });
        }

        // These find whether the point considered is in a range around the substructure item.
        public bool InColumnRange(double subStation, double pointStation, double colWid) =>
            pointStation >= subStation - colWid / 2 && pointStation <= subStation + colWid / 2;
        /// <summary>
        /// A null template makes the lifted comparison false, so the point is never in range when
        /// there is no template.
        /// </summary>
        public bool InVsdRightRange(double subStation, double pointStation, VariableTemplate template) =>
            pointStation < subStation + template?[template.Count - 1].Distance && pointStation > subStation;
        public bool InVsdLeftRange(double subStation, double pointStation, VariableTemplate template) =>
            pointStation > subStation - template?[template.Count - 1].Distance && pointStation < subStation;

        // This code is for when the side of an existing template is changed
        private void UpdateSchematicePictureOfSideOfVsd(string side)
        {
            if (side == "Left")
            {
                pnlVSDPictureLeft.Visible = true;
                pnlVSDPictureRight.Visible = false;
                // Both side pictures share this location; only one of them is shown at a time.
                pnlVSDPictureLeft.Location = new System.Drawing.Point(40, 119);
            }
            else
            {
                pnlVSDPictureLeft.Visible = false;
                pnlVSDPictureRight.Visible = true;
                pnlVSDPictureRight.Location = new System.Drawing.Point(40, 119);
            }

            HideShowStructuralDepth();
        }
    }
}

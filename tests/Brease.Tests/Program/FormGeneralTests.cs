/*
 * FormGeneral as the user drives it: the sample opened through the form's reader fills every tab
 * and, saved through File > Save, opens again to the same tab values; a cross-section point added
 * through the point input; a substructure item saved, duplicated and given its own station, and
 * previewed; empty and non-numeric inputs; a project file with a malformed Station/Elev. field;
 * missing pile data when the chart is asked for.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brease1;
using Xunit;

namespace Brease.Tests
{
    public class FormGeneralTests
    {
        private static TextBox Box(FormGeneral f, string name) => App.Get<TextBox>(f, name);

        private static void ShowTab(FormGeneral f, string text)
        {
            var tabs = App.Get<TabControl>(f, "tabGeneralForm");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => p.Text == text);
        }

        // What each tab shows, read tab by tab as the user would switch to them.
        private static List<string> TabValues(FormGeneral f)
        {
            var v = new List<string>();
            ShowTab(f, "Project Info");
            v.AddRange(new[] { "tbBridgeID", "tbBridgeName", "tbBridgeLocation", "tbOriginalUser", "tbCurrentUser" }.Select(n => Box(f, n).Text));
            ShowTab(f, "Vertical Alignment");
            v.AddRange(App.Get<ListView>(f, "listViewVCs").Items.Cast<ListViewItem>().Select(Row));
            ShowTab(f, "Cross Slope");
            v.Add(Box(f, "tbCSHorizDist").Text + " " + Box(f, "tbConstantCrossSlope").Text);
            ShowTab(f, "Superstructure");
            v.Add(Box(f, "tbConstantStructuralDepth").Text);
            ShowTab(f, "Substructure");
            v.AddRange(App.Get<DataGridView>(f, "dataGridSummaryBridgeItems").Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))));
            ShowTab(f, "Cross-Sections");
            v.AddRange(App.Get<ComboBox>(f, "comboXSDate").Items.Cast<object>().Select(Convert.ToString));
            v.AddRange(App.Get<ListView>(f, "listViewXS").Items.Cast<ListViewItem>().Select(Row));
            return v;
        }

        private static string Row(ListViewItem i) => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

        [Fact]
        public void SampleFillsEveryTabAndSavedFileReopensToTheSameValues()
        {
            var form = App.Open(App.Sample);
            Assert.Empty(form.ReadErrorMessages);
            var values = TabValues(form);
            Assert.Equal(new[] { "B-101", "Example Creek Bridge", "County Road 12", "jdoe", "jdoe" }, values.Take(5));
            Assert.Contains(values, v => v.StartsWith("2,12+00.00,101,-1,14+00.00,101,1"));
            Assert.Contains("20 2", values);
            Assert.Contains("4", values);
            Assert.Contains(values, v => v.StartsWith("Pier,2,11+50.00,0,PC,3,3,10,3,85,,1,60,4,3"));
            Assert.Contains("7/1/2020", values);
            Assert.Contains(values, v => v.StartsWith("4,2,20,6,No,Top of Bank,11+70.00,95.63"));

            FormGeneral.BreaseFile = Path.GetTempFileName();
            string saved = App.AnswerMessageBox(() => App.Click(form, "saveToolStripMenuItem_Click"), DialogResult.OK);
            Assert.Contains("Data was successfully written to file", saved);
            var reopened = App.Open(FormGeneral.BreaseFile);
            Assert.Empty(reopened.ReadErrorMessages);
            Assert.Equal(values, TabValues(reopened));
            Assert.Equal("B-1", reopened.ProjectLotbs.Single().Name);
            form.Dispose(); reopened.Dispose();
        }

        [Fact]
        public void PointInputAddsAPointWithItsStationAndElevation_AndAnEmptyDistanceAddsNone()
        {
            var form = App.Open(App.Sample);
            ShowTab(form, "Cross-Sections");
            App.Get<ComboBox>(form, "comboXSFromItem").SelectedIndex = 1;    // item 2, the pier at 11+50
            Box(form, "tbXSPtNo").Text = "5";
            Box(form, "tbXSHorizDist").Text = "";
            Box(form, "tbXSVerticalDist").Text = "6";
            App.Click(form, "btnNextPt_Click");
            Assert.Equal(4, form.XList[0].Data.Count);

            Box(form, "tbXSHorizDist").Text = "10";
            App.Click(form, "btnNextPt_Click");
            // Station 1150 + 10. The deck at 1160 lies on curve 1 (BVC 1000, el. 100, +2% to -1% over
            // 200 ft): 100 + 3.2 - 1.92 = 101.28, plus 2% of the 20 ft to the edge, less 6 ft measured.
            XData point = form.XList[0].Data[3];
            Assert.Equal((4, 1160.0, "11+60.00", "95.68"), (point.Point, point.Station, point.StationString, point.ElevationString));
            Assert.Equal(5, App.Get<ListView>(form, "listViewXS").Items.Count);
            form.Dispose();
        }

        [Fact]
        public void SavedItemIsDuplicatedAndTheCopyTakesItsOwnStation()
        {
            var form = App.Open(App.Sample);
            ShowTab(form, "Substructure");
            Box(form, "tbFootingWidth").Text = "9";
            App.Click(form, "btnSaveDataForSubItem_Click");
            Assert.Equal(("9", 92.0), (form.SubItemsList[0].FootingWidth, form.SubItemsList[0].FootingTopElevation));

            App.Click(form, "btnDuplicateSubItem_Click");
            Assert.Equal(3, form.SubItemsList.Count);
            Assert.Equal("", Box(form, "tbSubItemStation").Text);
            Box(form, "tbSubItemStation").Text = "1100";
            App.Click(form, "btnSaveDataForSubItem_Click");
            // Saving sorts the items by station, so the copy comes between the abutment and the pier.
            Assert.Equal(new[] { "10+50.00", "11+00.00", "11+50.00" }, form.SubItemsList.Select(i => i.StationString));
            SubstructureItem copy = form.SubItemsList[1];
            Assert.Equal(("Abut.", "SF", "9", "90", 1100.0), (copy.Name, copy.FoundationType, copy.FootingWidth, copy.FootingBottomElevation, copy.LStation));
            // Top of Bank is still measured from the pier.
            Assert.Equal("11+50.00", form.SubItemsList[form.XList[0].Data[3].FromItem].StationString);
            form.Dispose();
        }

        [Fact]
        public void PreviewDrawsTheWholeItemInsideThePicture()
        {
            var form = App.Open(App.Sample);
            ShowTab(form, "Substructure");
            App.Get<ComboBox>(form, "comboSubEntryNumber").SelectedIndex = 1;    // the pier on piles
            App.Click(form, "btnPreviewBridgeItem_Click");
            var preview = Application.OpenForms.OfType<FormBridgeItemPicture>().Single();
            var panel = App.Get<Panel>(preview, "panelSubItem");
            // The column, then the footing and four piles, all within the panel.
            Assert.Single(preview.SubElementPoints);
            Assert.Equal(5, preview.SubElementRectangles.Count);
            Assert.All(preview.SubElementRectangles, r => Assert.True(panel.ClientRectangle.Contains(r), r.ToString()));
            // A repaint draws them again: the middle of the footing is grey.
            Rectangle footing = preview.SubElementRectangles[0];
            using (var bitmap = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(bitmap, panel.ClientRectangle);
                Assert.Equal(Color.Gray.ToArgb(), bitmap.GetPixel(footing.X + footing.Width / 2, footing.Y + footing.Height / 2).ToArgb());
            }
            // A second preview draws the same picture.
            var drawn = preview.SubElementRectangles.ToList();
            preview.Close();
            App.Click(form, "btnPreviewBridgeItem_Click");
            preview = Application.OpenForms.OfType<FormBridgeItemPicture>().Single();
            Assert.Equal(drawn, preview.SubElementRectangles);
            preview.Close();
            form.Dispose();
        }

        [Fact]
        public void EmptyAndNonNumericInputs()
        {
            var form = App.Open(App.Sample);
            // An empty required box on the Substructure tab stops the save.
            ShowTab(form, "Substructure");
            Box(form, "tbFootingWidth").Text = "";
            App.Click(form, "btnSaveDataForSubItem_Click");
            Assert.Equal("8", form.SubItemsList[0].FootingWidth);
            // The Project Info tab cannot be left while the project number, the file name, is empty.
            ShowTab(form, "Project Info");
            Box(form, "tbBridgeID").Text = "";
            ShowTab(form, "Cross Slope");
            Assert.Equal("Project Info", App.Get<TabControl>(form, "tabGeneralForm").SelectedTab.Text);
            Box(form, "tbBridgeID").Text = "B-101";

            // Texts that are not numbers reach the core project as no value.
            form.SubItemsList[1].FootingBottomElevation = "abc";
            form.SubItemsList[1].PileTipElevation = "";
            var core = form.ToBreaseProject().Substructures[1];
            Assert.Equal((1150.0, (double?)null, (double?)null, (double?)3), (core.Station, core.FootingBottomElevation, core.PileTipElevation, core.FootingThickness));
            // A non-numeric column width keeps the chart from being drawn.
            form.SubItemsList[1].ColumnTopWidth = "x";
            string message = App.AnswerMessageBox(() => App.Click(form, "viewChartToolStripMenuItem_Click"), DialogResult.OK);
            Assert.StartsWith("Chart Cannot Be Drawn: You are missing substructure data at: \nPier 2", message);
            Assert.Null(form.Chart);
            form.Dispose();
        }

        [Fact]
        public void MalformedStationOrElevationIsReportedWithTheReadError()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, File.ReadAllText(App.Sample).Replace("1070,88.7,1", "1070,8x.7,1"));
            var form = App.Open(file);
            string error = Assert.Single(form.ReadErrorMessages);
            Assert.Contains("#CROSS SECTION DATA#", error);
            Assert.Contains("\"Toe of Bank\",1070,8x.7,1", error);
            Assert.Contains("Malformed cross-section Station/Elev. fields detected:", error);
            // What came before the bad row is kept.
            Assert.Equal(2, form.SubItemsList.Count);
            Assert.Single(form.ProjectLotbs);
            form.Dispose();
        }

        [Fact]
        public void MissingPileDataAsksFirstAndDecliningShowsTheItem()
        {
            var form = App.Open(App.Sample);
            form.SubItemsList[1].PileSpacing = "";
            string question = App.AnswerMessageBox(() => App.Click(form, "viewChartToolStripMenuItem_Click"), DialogResult.No);
            Assert.StartsWith("Important Question: You are missing pile data (i.e., pile width, number or spacing) at: \nPier 2", question);
            Assert.True(form.SubItemsList[1].MissingPileData);
            Assert.False(form.SubItemsList[0].MissingPileData);
            Assert.Equal("Substructure", App.Get<TabControl>(form, "tabGeneralForm").SelectedTab.Text);
            Assert.Equal(1, App.Get<ComboBox>(form, "comboSubEntryNumber").SelectedIndex);
            Assert.Null(form.Chart);
            form.Dispose();
        }
    }
}

/*
 * The Project Info, Vertical Alignment and Cross Slope tabs as the user drives them: project
 * details and the unit system kept through File > Save, with every tab's labels relabelled;
 * vertical curves created, saved, picked, edited and deleted on a new form; a varying cross slope
 * entered, edited and deleted, then a constant one. Then the rules these rest on: Start New
 * dropping the old curves, switching the alignment type, empty boxes stopping a save, and the
 * units of varying cross slope entries as read and written.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brease1;
using Xunit;

namespace Brease.Tests
{
    public class ProjectInfoAlignmentCrossSlopeTests
    {
        static void ShowTab(FormGeneral f, string text)
        {
            var tabs = App.Get<TabControl>(f, "tabGeneralForm");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => p.Text == text);
        }

        static void Type(FormGeneral f, params string[] boxAndText)
        {
            for (int i = 0; i < boxAndText.Length; i += 2) App.Get<TextBox>(f, boxAndText[i]).Text = boxAndText[i + 1];
        }

        static void Check(FormGeneral f, string radio) => App.Get<RadioButton>(f, radio).Checked = true;
        static string Label(FormGeneral f, string name) => App.Get<Label>(f, name).Text;

        static void Curve(FormGeneral f, string bvcSta, string bvcEl, string bvcGrade, string evcSta, string evcEl, string evcGrade) =>
            Type(f, "tbBVCStation", bvcSta, "tbBVCElevation", bvcEl, "tbBVCGrade", bvcGrade, "tbEVCStation", evcSta, "tbEVCElevation", evcEl, "tbEVCGrade", evcGrade);

        static string Curves(FormGeneral f) => string.Join(";", f.VertCurveList.Select(c =>
            string.Join(",", c.Number, c.BvcStation, c.BvcElevation, c.BvcGrade, c.EvcStation, c.EvcElevation, c.EvcGrade)));

        static string Combo(FormGeneral f) => string.Join(",", App.Get<ComboBox>(f, "comboVerticalCurveNumber").Items.Cast<object>());

        static string Slopes(FormGeneral f) => string.Join(";", App.Get<ListView>(f, "listViewVariableCrossSlope").Items.Cast<ListViewItem>()
            .Select(i => i.Text + "," + i.SubItems[1].Text));

        // Picks a row of a list view and runs its context menu item.
        static void RowMenu(FormGeneral f, string list, int row, string handler)
        {
            var lv = App.Get<ListView>(f, list);
            lv.FocusedItem = lv.Items[row];
            App.Click(f, handler);
        }

        [Fact]
        public void ProjectInfoIsSavedAndMetricRelabelsEveryTab()
        {
            var form = App.OpenSample();
            Type(form, "tbBridgeName", "Mill Brook Bridge", "tbBridgeLocation", "Route 9", "tbCurrentUser", "asmith");
            Check(form, "radioDownstream");
            Check(form, "radioMetric");
            App.Click(form, "radioMetric_Click");
            Assert.Equal(("Elevation (m)", "Distance from Layout Line to Edge of Deck (m)", "Top Width (m)", "Horizontal\r\nDistance (m)"),
                (Label(form, "lblBVCElevation"), Label(form, "lblHorizDistToLayout"), Label(form, "lblColTopWidth"), Label(form, "lblXSHDist")));

            Assert.Contains("successfully written", App.AnswerMessageBox(() => App.Click(form, "saveToolStripMenuItem_Click"), DialogResult.OK));
            Assert.Equal(new[] { "Bridge Name=Mill Brook Bridge", "Location=Route 9", "X-Section Side=Downstream", "Unit System=Metric", "Original User=jdoe", "Current User=asmith" },
                File.ReadAllLines(FormGeneral.BreaseFile).Skip(3).Take(6));

            // Opened again, the radios and the labels follow the file's units.
            var reopened = App.Open(FormGeneral.BreaseFile);
            Assert.True(App.Get<RadioButton>(reopened, "radioMetric").Checked && App.Get<RadioButton>(reopened, "radioDownstream").Checked);
            Assert.Equal("Station (m)", Label(reopened, "lblCGStation"));
            Check(reopened, "radioEnglish");
            App.Click(reopened, "radioEnglish_Click");
            Assert.Equal(("English", "Station (ft)"), (reopened.UnitSystem, Label(reopened, "lblCGStation")));
            form.Dispose(); reopened.Dispose();
        }

        [Fact]
        public void VerticalCurvesAreCreatedPickedEditedAndDeleted()
        {
            var form = new FormGeneral { SuppressReadErrorDialogs = true };
            form.Show();
            Type(form, "tbBridgeID", "N-1");
            ShowTab(form, "Vertical Alignment");
            Check(form, "radioVerticalCurves");
            Curve(form, "1000", "100", "2", "1200", "101", "-1");
            App.Click(form, "btnSaveVerticalCurve_Click");
            App.Click(form, "btnCreateVerticalCurve_Click");
            Assert.Equal("", App.Get<TextBox>(form, "tbBVCStation").Text);
            Curve(form, "1200", "101", "-1", "1400", "102", "1");
            App.Click(form, "btnSaveVerticalCurve_Click");
            Assert.Equal("1,2", Combo(form));

            // Picking curve 1 shows it and leaves both curves as saved.
            App.Get<ComboBox>(form, "comboVerticalCurveNumber").SelectedIndex = 0;
            Assert.Equal(("10+00.00", "101"), (App.Get<TextBox>(form, "tbBVCStation").Text, App.Get<TextBox>(form, "tbEVCElevation").Text));
            Assert.Equal("1,1000,100,2,1200,101,-1;2,1200,101,-1,1400,102,1", Curves(form));
            Type(form, "tbEVCElevation", "101.2");
            App.Click(form, "btnSaveVerticalCurve_Click");
            Assert.Equal("101.2", App.Get<ListView>(form, "listViewVCs").Items[0].SubItems[5].Text);
            // On curve 1 (BVC 1000, el. 100, +2% to -1% over 200 ft): 100 + 2 - 0.75 = 101.25.
            Assert.Equal(101.25, form.GetCenterLineElev(1100), 9);

            // Deleting curve 1 renumbers the other and shows it; a save then edits it in place.
            RowMenu(form, "listViewVCs", 0, "deleteVerticalCurveToolStripMenuItem_Click");
            Assert.Equal(("1", "12+00.00"), (Combo(form), App.Get<TextBox>(form, "tbBVCStation").Text));
            Type(form, "tbEVCGrade", "0.5");
            App.Click(form, "btnSaveVerticalCurve_Click");
            Assert.Equal("1,1200,101,-1,1400,102,0.5", Curves(form));
            form.Dispose();
        }

        [Fact]
        public void VaryingCrossSlopeEntriesAreAddedEditedAndDeleted_ThenAConstantOne()
        {
            var form = App.OpenSample();
            ShowTab(form, "Cross Slope");
            Check(form, "radioVaryingCrossSlope");
            foreach (var (station, slope) in new[] { ("1200", "3"), ("1000", "1"), ("1100", "-2") })
            {
                Type(form, "tbVaryCrossSlopeStation", station, "tbVaryCrossSlope", slope);
                App.Click(form, "tbVaryCrossSlopeStation_Validated");
                App.Click(form, "btnSaveCrossSlope_Click");
            }
            Assert.Equal("10+00.00,1;11+00.00,-2;12+00.00,3", Slopes(form));
            Assert.Equal(0.005, form.GetCrossSlope(1150), 9);

            // Edit moves 11+00 to 13+00 with 4%; the rows stay in station order.
            RowMenu(form, "listViewVariableCrossSlope", 1, "editCrossSlopeEntryToolStripMenuItem_Click");
            Assert.Equal(("11+00.00", "-2", "Update Cross Slope"), (App.Get<TextBox>(form, "tbVaryCrossSlopeStation").Text,
                App.Get<TextBox>(form, "tbVaryCrossSlope").Text, App.Get<Button>(form, "btnSaveCrossSlope").Text));
            Type(form, "tbVaryCrossSlopeStation", "13+00.00", "tbVaryCrossSlope", "4");
            App.Click(form, "btnSaveCrossSlope_Click");
            Assert.Equal("10+00.00,1;12+00.00,3;13+00.00,4", Slopes(form));
            RowMenu(form, "listViewVariableCrossSlope", 0, "deleteCrossSlopeEntryToolStripMenuItem_Click");
            Assert.Equal(("12+00.00,3;13+00.00,4", 0.03), (Slopes(form), form.GetCrossSlope(1000)));

            Check(form, "radioConstantCrossSlope");
            Type(form, "tbConstantCrossSlope", "2.5", "tbCSHorizDist", "18");
            ShowTab(form, "Superstructure");
            Assert.Equal(("Constant", 0.025, 18.0, 0.025), (form.CrossSlopeType, form.ConstCrossSlope, form.CrossSlopeHorizDist, form.GetCrossSlope(1000)));
            form.Dispose();
        }

        [Fact]
        public void StartNewDropsTheOldCurves_AndTheAlignmentTypesStoreTheirValues()
        {
            var form = App.OpenSample();
            ShowTab(form, "Vertical Alignment");
            Check(form, "radioConstantGrade");
            Check(form, "radioVerticalCurves");
            Check(form, "radioLevel");
            Check(form, "radioVerticalCurves");
            // Switching back and forth adds no curve numbers, so a save edits curve 1 in place.
            Assert.Equal("1,2", Combo(form));
            App.Click(form, "btnSaveVerticalCurve_Click");
            Assert.Equal(2, form.VertCurveList.Count);
            // An empty box stops the save.
            Type(form, "tbEVCGrade", "");
            App.Click(form, "btnSaveVerticalCurve_Click");
            Assert.Equal(-1, form.VertCurveList[0].EvcGrade);

            // Constant grade: the station is typed as a station, the grade as a percent.
            Check(form, "radioConstantGrade");
            Type(form, "tbCGStation", "10+00", "tbCGElevation", "100", "tbCGGrade", "1.5");
            ShowTab(form, "Cross Slope");
            Assert.Equal((2, 1000.0, 0.015), (form.Alignment.TypeOfAlignment, form.CGrade.Station, form.CGrade.Grade));
            Assert.Equal(103.0, form.GetCenterLineElev(1200), 9);
            ShowTab(form, "Vertical Alignment");
            Assert.Equal(("10+00.00", "1.5"), (App.Get<TextBox>(form, "tbCGStation").Text, App.Get<TextBox>(form, "tbCGGrade").Text));
            Check(form, "radioLevel");
            Type(form, "tbLevelElevation", "98.4");
            ShowTab(form, "Cross Slope");
            Assert.Equal((1, 98.4), (form.Alignment.TypeOfAlignment, form.GetCenterLineElev(1200)));

            // Start New: no curves, rows or stale boxes are left, and the summary keeps its columns.
            ShowTab(form, "Project Info");
            form.startNewBridgeToolStripMenuItem_Click(null, EventArgs.Empty);
            Type(form, "tbBridgeID", "N-2");
            ShowTab(form, "Vertical Alignment");
            Check(form, "radioVerticalCurves");
            var list = App.Get<ListView>(form, "listViewVCs");
            Assert.Equal((0, 0, 7, "", "1"), (form.VertCurveList.Count, list.Items.Count, list.Columns.Count, App.Get<TextBox>(form, "tbBVCStation").Text, Combo(form)));
            Curve(form, "500", "90", "1", "700", "91", "0");
            App.Click(form, "btnSaveVerticalCurve_Click");
            App.Click(form, "btnSaveVerticalCurve_Click");
            Assert.Equal("1,500,90,1,700,91,0", Curves(form));
            form.Dispose();
        }

        [Fact]
        public void VaryingCrossSlopeUnitsAreReadAndWrittenAsStored()
        {
            // A legacy entry without a unit, a ratio and a percent, listed out of station order.
            string file = App.SampleCopy();
            File.WriteAllText(file, File.ReadAllText(file).Replace("Cross Slope Type=Constant\nConstant Cross Slope=0.02",
                "Cross Slope Type=Varying Cross Slope\nNumber of Cross Slope Pts=3\nSta, Slope\n12+00.00,0.02\n10+00.00,0.005,ratio\n11+00.00,2,percent"));
            var form = App.Open(file);
            ShowTab(form, "Cross Slope");
            Assert.True(App.Get<RadioButton>(form, "radioVaryingCrossSlope").Checked);
            Assert.Equal("10+00.00,0.5;11+00.00,2;12+00.00,2", Slopes(form));
            var rows = App.Get<ListView>(form, "listViewVariableCrossSlope").Items;
            Assert.Equal(("", "Legacy stored slope: 0.02. Displayed as its effective percentage. Edit to correct."), (rows[0].ToolTipText, rows[2].ToolTipText));
            Assert.Equal(0.0125, form.GetCrossSlope(1050), 9);

            // With entries listed, blank boxes keep the list; a 0.8% entry is written as a ratio.
            App.Click(form, "btnSaveCrossSlope_Click");
            Type(form, "tbVaryCrossSlopeStation", "13+00", "tbVaryCrossSlope", "0.8");
            App.Click(form, "btnSaveCrossSlope_Click");
            Assert.Contains("successfully written", App.AnswerMessageBox(() => App.Click(form, "saveToolStripMenuItem_Click"), DialogResult.OK));
            string[] lines = File.ReadAllLines(file);
            int at = Array.IndexOf(lines, "Number of Cross Slope Pts=4");
            Assert.Equal(new[] { "10+00.00,0.005,ratio", "11+00.00,2,percent", "12+00.00,0.02", "13+00.00,0.008,ratio" }, lines.Skip(at + 2).Take(4));
            var reopened = App.Open(file);
            ShowTab(reopened, "Cross Slope");
            Assert.Equal("10+00.00,0.5;11+00.00,2;12+00.00,2;13+00.00,0.8", Slopes(reopened));
            form.Dispose(); reopened.Dispose();
        }
    }
}

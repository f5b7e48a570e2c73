/*
 * Superstructure tab and boring logs as the user drives them: a depth template built point by
 * point (add, edit, delete, copy to the other side) applied to an item gives the station/depth
 * list and is kept in the project file; items created and deleted with the summary grid; a log
 * entered in FormLOTB, previewed, saved, picked again and kept in the project file. Then empty
 * depth boxes, constant depth samples, the log's station and layer checks, and log numbering.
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
    public class SuperstructureLotbTests
    {
        static void ShowTab(FormGeneral f, string page) => App.Get<TabControl>(f, "tabGeneralForm").SelectedTab = App.Get<TabPage>(f, page);

        static void Type(object f, params string[] boxAndText)
        {
            for (int i = 0; i < boxAndText.Length; i += 2)
                App.Get<TextBox>(f, boxAndText[i]).Text = boxAndText[i + 1];
        }

        static void AddPoint(FormGeneral f, string distance, string depth)
        {
            Type(f, "tbVariableDepthDistance", distance, "tbVariableDepth", depth);
            App.Click(f, "btnAddVariableDepthPt_Click");
        }

        static string Points(VariableTemplate t) => t.NameOfVsd + ":" + string.Join(";", t.Select(p => p.Distance + "," + p.Depth));
        static string Layers(LotbLog l) => string.Join(";", l.Layers.Select(x => x.TopElev + "," + x.BotElev + "," + x.MaterialKey));

        // Runs act while a timer answers each message box (their texts go to texts) and otherwise calls tick.
        static List<string> Answering(Action act, Action<List<string>> tick = null)
        {
            var texts = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
                    if (box == null) { tick?.Invoke(texts); return; }
                    texts.Add(App.Get<string>(box, "msgbox_text"));
                    box.DialogResult = DialogResult.OK;
                };
                timer.Start();
                act();
            }
            return texts;
        }

        [Fact]
        public void VariableDepthTemplateBuiltPointByPointGivesTheStationDepthListAndIsSaved()
        {
            var form = App.OpenSample();
            ShowTab(form, "tabSuperstructure");
            App.Get<CheckBox>(form, "cboxVaryingStructuralDepth").Checked = true;
            App.Click(form, "btnCreateNewSDTemplate_Click");
            AddPoint(form, "0", "4");
            AddPoint(form, "20", "6");
            AddPoint(form, "10", "5");
            // Edit the middle point, then delete the first, as the list's right-click menu does.
            var list = App.Get<ListView>(form, "listViewVariableKeyPts");
            list.Items[1].Selected = true;
            App.Click(form, "toolStripModifySelection_Click");
            Assert.Equal("10 5", App.Get<TextBox>(form, "tbVariableDepthDistance").Text + " " + App.Get<TextBox>(form, "tbVariableDepth").Text);
            AddPoint(form, "10", "5.5");
            list.Items[0].Selected = true;
            App.Click(form, "toolStripDeleteSelection_Click");
            Assert.Equal(new[] { "10 5.5", "20 6" }, list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
            // Copied, then moved to the right side.
            App.Click(form, "btnCopyVaryingDepth_Click");
            App.Get<RadioButton>(form, "radioRtSide").Checked = true;
            App.Click(form, "radioRtSide_Click");
            Assert.Equal(new[] { "1-Left:10,5.5;20,6", "1-Right:10,5.5;20,6" }, form.VSDList.Select(Points));

            // The abutment at 10+50 takes 1-Right ahead of it; the pier keeps the blank the sample holds.
            ShowTab(form, "tabSubstructure");
            App.Get<ComboBox>(form, "comboApplyVaryDepthRt").SelectedItem = "1-Right";
            App.Click(form, "btnSaveDataForSubItem_Click");
            form.UpdateCalculations();
            var samples = form.StationDepthList.Select(p => (p.Station, p.Depth)).ToList();
            // Inside the abutment column the template's deepest point, then its points in place of
            // the samples they cover, elsewhere the shallowest depth of all templates.
            Assert.Equal((1048.5, 6.0), samples[0]);
            Assert.Equal(new[] { (1060.0, 5.5), (1070.0, 6.0) }, samples.Where(p => p.Station > 1050 && p.Station <= 1070));
            Assert.All(samples.Where(p => p.Station > 1070), p => Assert.Equal(5.5, p.Depth));

            var reopened = App.SaveAndOpen(form);
            Assert.Equal(new[] { "1-Left:10,5.5;20,6", "1-Right:10,5.5;20,6" }, reopened.VSDList.Select(Points));
            Assert.Equal(samples, reopened.StationDepthList.Select(p => (p.Station, p.Depth)));
            ShowTab(reopened, "tabSuperstructure");
            Assert.Equal((true, "1-Left"), (App.Get<CheckBox>(reopened, "cboxVaryingStructuralDepth").Checked, App.Get<ComboBox>(reopened, "comboVariableDepthTemplate").Text));
            // Saved and read where the decimal separator is a comma, the key points and a footing
            // top keep their values.
            reopened.SubItemsList[0].FootingTopElevation = 92.5;
            reopened = App.SaveAndReadWithDecimalComma(reopened);
            Assert.Equal(new[] { "1-Left:10,5.5;20,6", "1-Right:10,5.5;20,6" }, reopened.VSDList.Select(Points));
            Assert.Equal((92.5, "90"), (reopened.SubItemsList[0].FootingTopElevation, reopened.SubItemsList[0].FootingBottomElevation));
            reopened.Dispose();
        }

        [Fact]
        public void EmptyPointOrDepthBoxesAddNothing_AndConstantDepthIsSampledAlongTheSpans()
        {
            var form = App.OpenSample();
            ShowTab(form, "tabSuperstructure");
            // An empty constant depth is flagged and the saved 4 kept when the tab is left.
            Type(form, "tbConstantStructuralDepth", "");
            ShowTab(form, "tabSubstructure");
            Assert.Equal(4, form.BridgeSuperstructure.Thickness);
            ShowTab(form, "tabSuperstructure");
            Type(form, "tbConstantStructuralDepth", "5");
            ShowTab(form, "tabCrossSlope");
            form.UpdateCalculations();
            // From half the abutment column (3 ft) before 10+50 on, in steps of 101.5 / 50 x 2 items.
            var samples = form.StationDepthList;
            Assert.Equal(new[] { 1048.5, 1052.56 }, samples.Take(2).Select(p => Math.Round(p.Station, 6)));
            Assert.All(samples, p => Assert.Equal(5, p.Depth));
            // The deck elevation at a sample's station is that sample's, and halfway to the next, halfway between.
            var (a, b) = (samples[5], samples[6]);
            Assert.Equal(a.Elevation, form.GetDeckElevation(a.Station), 3);
            Assert.Equal((a.Elevation + b.Elevation) / 2, form.GetDeckElevation((a.Station + b.Station) / 2), 3);
            ShowTab(form, "tabSuperstructure");
            App.Get<CheckBox>(form, "cboxVaryingStructuralDepth").Checked = true;
            App.Click(form, "btnCreateNewSDTemplate_Click");
            AddPoint(form, "", "4");
            AddPoint(form, "5", "");
            Assert.Empty(form.VSDList.Single());
            form.Dispose();
        }

        [Fact]
        public void ItemsCreatedAndDeletedInTheSummaryGrid_AndBoringLogsEnteredPreviewedAndSaved()
        {
            var form = App.OpenSample();
            ShowTab(form, "tabSubstructure");
            var grid = App.Get<DataGridView>(form, "dataGridSummaryBridgeItems");
            Func<IEnumerable<string>> rows = () => grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>().Take(10).Select(c => Convert.ToString(c.Value))));
            App.Click(form, "btnCreateNewSubItem_Click");
            App.Get<ComboBox>(form, "comboFoundationType").SelectedIndex = 1;   // Spreadfooting (SF)
            Type(form, "tbSubItemStation", "1250", "tbBridgeSkew", "0", "tbColTopWidth", "3", "tbFootingWidth", "8", "tbFootingThickness", "2", "tbBOF", "88");
            App.Click(form, "btnSaveDataForSubItem_Click");
            Assert.Equal("Pier,3,12+50.00,0,SF,3,3,8,2,88", rows().Last());
            App.Click(form, "btnDeleteSubItem_Click");
            Assert.Equal(new[] { "10+50.00", "11+50.00" }, rows().Select(r => r.Split(',')[2]));
            // Log of Test Borings: a log typed in, previewed and saved; the sample's log picked; closed.
            FormLOTB dialog = null;
            int step = 0, materials = 0, white = Color.White.ToArgb();
            string preview = null, picked = null;
            var messages = Answering(() => App.Click(form, "btnLOTB_Click"), texts =>
            {
                dialog = dialog ?? Application.OpenForms.OfType<FormLOTB>().FirstOrDefault();
                if (dialog == null) return;
                var layers = App.Get<DataGridView>(dialog, "gridLayers");
                if (step == 0)
                {
                    // The test host runs from the SDK's folder, so the material pictures are read
                    // from beside the tests, as the program reads them beside Brease1.exe.
                    LotbMaterialCatalog.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LOTB Images"));
                    App.Call(dialog, "BindMaterialColumn");
                    materials = LotbMaterialCatalog.Materials.Count;
                    Type(dialog, "txtStation", "12+00", "txtLotbDescription", "East bank");
                    layers.Rows[0].SetValues("88", "70", "SM");
                    layers.Rows.Add("70", "50.5", "CL");
                    layers.Rows.Add("50.5", "40", "Igneous Rock");
                    var panel = App.Get<Panel>(dialog, "panelPreview");
                    using (var bmp = new Bitmap(panel.Width, panel.Height))
                    {
                        panel.DrawToBitmap(bmp, panel.ClientRectangle);
                        // The tube runs 45-95 px across and 15 px from the top and bottom; each
                        // layer is filled with its material's (blank placeholder) pattern.
                        preview = bmp.GetPixel(70, 100).ToArgb() + " " + bmp.GetPixel(70, 300).ToArgb();
                    }
                    step = 1;
                    dialog.BeginInvoke((Action)(() => App.Click(dialog, "btnSaveLotb_Click")));
                }
                else if (step == 1 && texts.Count == 1)
                {
                    App.Get<ComboBox>(dialog, "cmbLotbs").SelectedIndex = 0;
                    picked = App.Get<TextBox>(dialog, "txtStation").Text + " " + layers.Rows[1].Cells[1].Value;
                    step = 2;
                    dialog.Close();
                }
            });
            Assert.Equal((33, white + " " + white), (materials, preview));
            Assert.Equal(("Saved: LOTB 1 – Station 12+00 – East bank", "11+50.00 55"), (messages.Single(), picked));
            Assert.Equal(new[] { "B-1", "LOTB 1 – Station 12+00 – East bank" }, form.ProjectLotbs.Select(l => l.Name));

            var reopened = App.SaveAndOpen(form);
            LotbLog log = reopened.ProjectLotbs[1];
            Assert.Equal(("LOTB 1 – Station 12+00 – East bank", "12+00", "East bank", "88,70,SM;70,50.5,CL;50.5,40,Igneous Rock"), (log.Name, log.Station, log.Description, Layers(log)));
            reopened.Dispose();
        }

        [Fact]
        public void LogChecksStationAndLayerElevations_AndTakesTheNumberAfterTheHighestSaved()
        {
            var logs = new List<LotbLog> { new LotbLog { Name = "LOTB 3 – Station 1+00" } };
            var dialog = new FormLOTB(logs) { Visible = true };
            var grid = App.Get<DataGridView>(dialog, "gridLayers");
            Func<string> save = () => string.Join("|", Answering(() => App.Click(dialog, "btnSaveLotb_Click")));
            Type(dialog, "txtStation", "85");
            grid.Rows[0].SetValues("150", "140", "SM");
            Assert.Equal("Station must be in format like 85+23.75.", save());
            Type(dialog, "txtStation", "85+23.75");
            grid.Rows[0].SetValues("150", "150", "SM");
            Assert.Equal("Row 1: Bottom Elevation must be LESS than Top Elevation.", save());
            grid.Rows[0].SetValues("140", "", "");
            grid.Rows.Add("140", "130", "SM");
            Assert.Equal("Row 1 is incomplete. Fill Top, Bottom, and Material or clear the row.", save());
            // A partial row with no complete row after it is left out.
            grid.Rows[0].SetValues("150", "140", "SM");
            grid.Rows[1].SetValues("140", "", "");
            Assert.Equal("Saved: LOTB 4 – Station 85+23.75", save());
            Assert.Equal("150,140,SM", Layers(logs[1]));
            // While typing: a bottom above the top is refused; one accepted fills the next blank top.
            grid.Rows[1].SetValues("", "", "");
            Func<string, string> typeBottom = text =>
            {
                var e = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), App.Any, null, new object[] { 1, 0, text }, null);
                string shown = string.Join("|", Answering(() => App.Call(dialog, "GridLayers_CellValidating", grid, e)));
                Application.DoEvents();
                return e.Cancel + " " + shown;
            };
            Assert.Equal("True Bottom Elevation must be LESS than Top Elevation.", typeBottom("155"));
            Assert.Equal("False ", typeBottom("120"));
            Assert.Equal("120", grid.Rows[1].Cells[0].Value);
            dialog.Close();
        }
    }
}

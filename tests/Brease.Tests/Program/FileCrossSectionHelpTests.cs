/*
 * File menu, Cross-Sections tab and status-bar help as the user drives them: Save As keeps the
 * open tab's edits, Start New leaves a new form's project and asks for a name, Open Existing, the
 * AutoSave timer; Open Existing after an item made in a new project holds only the file, Start New
 * turns AutoSave off; sections created, re-dated (a date in use refused) and deleted, points edited
 * and deleted, a section exported and imported into a new one, an import file with a bad row or
 * an unknown item refused; hover texts where the status bar shows. A timer answers the dialogs.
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
    public class FileCrossSectionHelpTests
    {
        private static string NewFile(string ext) => Path.Combine(Path.GetTempPath(), "brease_" + Guid.NewGuid().ToString("N") + ext);
        private static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];
        private static void Menu(FormGeneral f, string item) => App.Get<ToolStripMenuItem>(f, item).PerformClick();
        private static void ShowSections(FormGeneral f) => App.Get<TabControl>(f, "tabGeneralForm").SelectedTab = App.Get<TabPage>(f, "tabCrossSection");

        // Runs open() while a timer answers each form it opens: a file dialog with the file, a
        // message box with OK (its text is returned), any other form through other.
        private static List<string> Run(Action open, string file = null, Action<Form> other = null)
        {
            var texts = new List<string>();
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(seen.Add).ToList())
                {
                    if (f.GetType().Name == "DialogForm")
                    {
                        App.Get<ComboBox>(App.Get<object>(f, "owner"), "fileNameComboBox").Text = file;
                        App.Get<Button>(App.Get<object>(f, "owner"), "openSaveButton").PerformClick();
                    }
                    else if (f.GetType().Name == "MessageBoxForm") { texts.Add(App.Get<string>(f, "msgbox_text")); f.DialogResult = DialogResult.OK; }
                    else other?.Invoke(f);
                }
            };
            timer.Start();
            try { open(); } finally { timer.Stop(); }
            return texts;
        }

        // Create New, then a date picked in the calendar: its CloseUp makes the section.
        private static void CreateSection(FormGeneral f, DateTime date)
        {
            App.Click(f, "btnCreateXSection_Click");
            App.Get<DateTimePicker>(f, "calendarXS").Value = date;
            App.Click(f, "calendarXS_CloseUp");
        }

        [Fact]
        public void SaveAsStartNewOpenExistingAndAutoSave()
        {
            FormGeneral form = App.OpenSample();
            string original = FormGeneral.BreaseFile, copy = NewFile(".cbz");
            // An edit on the open tab, saved under a new name without leaving the tab.
            App.Get<TextBox>(form, "tbBridgeName").Text = "Renamed Bridge";
            Assert.Equal(new[] { "Data was successfully written to file" }, Run(() => Menu(form, "saveAsToolStripMenuItem"), copy));
            Assert.Equal((copy, true), (FormGeneral.BreaseFile, File.ReadAllLines(copy).Contains("Bridge Name=Renamed Bridge")));
            Assert.Contains("Bridge Name=Example Creek Bridge", File.ReadAllLines(original));

            // Start New clears every tab's data; its first Save asks for a name and leaves the
            // last file alone; what it writes is what a new form writes.
            Menu(form, "startNewBridgeToolStripMenuItem");
            Assert.Equal(("New Project", 0, 0, 0), (form.Text, form.XList.Count, form.SubItemsList.Count, form.ProjectLotbs.Count));
            string started = NewFile(".cbz"), fresh = NewFile(".cbz");
            Run(() => Menu(form, "saveToolStripMenuItem"), started);
            Assert.Contains("Bridge Name=Renamed Bridge", File.ReadAllLines(copy));
            var blank = new FormGeneral { TimerAutoSaveOn = true };    // saving without the message box
            FormGeneral.BreaseFile = fresh;
            Menu(blank, "saveToolStripMenuItem");
            Assert.Equal(File.ReadAllText(fresh), File.ReadAllText(started));
            blank.Dispose();

            // Open Existing reads the saved file back into the tabs.
            Run(() => Menu(form, "openExistingBridgeToolStripMenuItem"), copy);
            Assert.Empty(form.ReadErrorMessages);
            Assert.Equal(("Renamed Bridge", 2, 2), (App.Get<TextBox>(form, "tbBridgeName").Text, form.XList.Count, form.SubItemsList.Count));

            // AutoSave: the timer's first tick saves the open tab's edit without a message box,
            // then ticks a minute apart; a second click stops it.
            App.Get<TextBox>(form, "tbBridgeLocation").Text = "Route 9";
            var timer = App.Get<Timer>(form, "timerAutoSave");
            Assert.Empty(Run(() =>
            {
                Menu(form, "autoSavetoolStripMenuItem");
                Assert.True(form.TimerAutoSaveOn && timer.Enabled);
                DateTime until = DateTime.Now.AddSeconds(10);
                while (!File.ReadAllText(copy).Contains("Location=Route 9") && DateTime.Now < until) Application.DoEvents();
            }));
            Assert.Contains("Location=Route 9", File.ReadAllLines(copy));
            Assert.Equal(60000, timer.Interval);
            Menu(form, "autoSavetoolStripMenuItem");
            Assert.False(form.TimerAutoSaveOn || timer.Enabled);
            form.Dispose();
        }

        [Fact]
        public void OpenExistingAfterAnItemMadeInANewProject_HoldsOnlyTheFile()
        {
            FormGeneral.IsFileLoaded = false;   // as at the start
            var form = new FormGeneral { TimerAutoSaveOn = true };
            form.Show();
            // The first item asks whether to reverse the numbering (answered No).
            Run(() => App.Click(form, "btnCreateNewSubItem_Click"));
            Run(() => { Menu(form, "openExistingBridgeToolStripMenuItem"); Menu(form, "saveToolStripMenuItem"); }, App.SampleCopy());
            string[] saved = File.ReadAllLines(FormGeneral.BreaseFile);
            Assert.Contains("Number of Substructure Items=2", saved);
            // The sections' points measure from the file's item 1 (at 1050).
            Assert.Contains(saved, l => l.StartsWith("\t1,0,0,5,False,\"Face of Abutment\",1050,"));
            form.Dispose();
        }

        [Fact]
        public void StartNewTurnsAutoSaveOff()
        {
            FormGeneral form = App.OpenSample();
            var timer = App.Get<Timer>(form, "timerAutoSave");
            var item = App.Get<ToolStripMenuItem>(form, "autoSavetoolStripMenuItem");
            Menu(form, "autoSavetoolStripMenuItem");
            Assert.True(form.TimerAutoSaveOn && timer.Enabled && item.Checked);
            Menu(form, "startNewBridgeToolStripMenuItem");
            Assert.Equal((false, false, false, false), (form.TimerAutoSaveOn, timer.Enabled, item.Checked, item.Enabled));
            form.Dispose();
        }

        [Fact]
        public void SectionsAreCreatedRedatedAndDeleted_PointsEditedAndDeleted()
        {
            FormGeneral form = App.OpenSample();
            ShowSections(form);
            var combo = App.Get<ComboBox>(form, "comboXSDate");
            CreateSection(form, new DateTime(2019, 3, 5));
            Assert.Equal(new[] { "6/15/2018", "3/5/2019", "7/1/2020" }, form.XList.Select(s => s.Date));
            Assert.Equal("3/5/2019", combo.Text);

            // A point edited through the list's menu: 2 ft less below the deck is 2 ft higher.
            combo.SelectedIndex = 0;
            var list = App.Get<ListView>(form, "listViewXS");
            list.FocusedItem = list.Items[1];
            App.Click(form, "editThisDataPointToolStripMenuItem_Click");
            Assert.Equal(("20", "12"), (App.Get<TextBox>(form, "tbXSHorizDist").Text, App.Get<TextBox>(form, "tbXSVerticalDist").Text));
            double before = form.XList[0].Data[1].Elevation;
            App.Get<TextBox>(form, "tbXSVerticalDist").Text = "10";
            App.Click(form, "btnNextPt_Click");
            Assert.Equal(before + 2, form.XList[0].Data[1].Elevation, 6);
            Assert.Equal(("Next Point", 4), (App.Get<Button>(form, "btnNextPt").Text, form.XList[0].Data.Count));
            // Points 1 and 3 deleted; the rest are numbered again.
            list.Items[0].Selected = list.Items[2].Selected = true;
            App.Click(form, "deleteThisDataPointToolStripMenuItem_Click");
            Assert.Equal(new[] { (1, 1070.0), (2, 1170.0) }, form.XList[0].Data.Select(p => (p.Point, p.Station)));
            // Import XS and Export XS both offered, side by side.
            Button import = App.Get<Button>(form, "buttonImportXSection"), export = App.Get<Button>(form, "btnExportXSection");
            Assert.True(list.Items.Count == 2 && import.Visible && export.Visible && !import.Bounds.IntersectsWith(export.Bounds));

            // Edit date: a date another section has is refused; a new one moves the section.
            string refused = null;
            Run(() => App.Click(form, "btnChangeXSDate_Click"), other: d =>
            {
                var box = Find<TextBox>(d, "newDate");
                box.Text = "7/1/2020";
                refused = Find<Label>(d, "dateStatus").Text + " " + Find<Button>(d, "confirmDate").Enabled;
                box.Text = "1/2/2021";
                Find<Button>(d, "confirmDate").PerformClick();
            });
            Assert.Equal("Another cross-section already uses that date. False", refused);
            Assert.Equal(new[] { "3/5/2019", "7/1/2020", "1/2/2021" }, form.XList.Select(s => s.Date));
            Assert.Equal(("1/2/2021", 2), (combo.Text, form.XList[2].Data.Count));

            App.Click(form, "btnDeleteXSection_Click");
            Assert.Equal(new[] { "3/5/2019", "7/1/2020" }, form.XList.Select(s => s.Date));
            Assert.Equal(("3/5/2019 7/1/2020", "3/5/2019"), (string.Join(" ", combo.Items.Cast<string>()), combo.Text));
            form.Dispose();
        }

        [Fact]
        public void ExportedSectionImportsIntoANewSectionWithTheSamePoints()
        {
            FormGeneral form = App.OpenSample();
            ShowSections(form);
            string csv = NewFile(".csv");
            App.Click(form, "btnExportXSection_Click");
            var export = Application.OpenForms.OfType<ExportXSection>().Single();
            // Distances from each point's own item, with the descriptions.
            App.Get<CheckBox>(export, "checkBoxHorizontalDistance").Checked = false;
            App.Get<CheckBox>(export, "checkBoxDescriptions").Checked = true;
            Assert.Equal(new[] { "Data was successfully written to CSV file: \r\n\r\n" + csv }, Run(() => App.Click(export, "buttonExportXSection_Click"), csv));
            Assert.True(export.IsDisposed);

            // Imported as field measurements, each row from the item the file names.
            CreateSection(form, new DateTime(2022, 1, 1));
            string status = null;
            Run(() => App.Click(form, "buttonImportXSection_Click"), other: d =>
            {
                if (!(d is ImportXSection import)) return;
                import.LoadFile(csv);
                App.Get<ComboBox>(import, "dataType").SelectedIndex = 1;
                App.Get<CheckBox>(import, "useLocationAsItem").Checked = true;
                App.Get<NumericUpDown>(import, "commentsColumn").Value = 6;
                App.Get<CheckBox>(import, "confirmReference").Checked = true;
                status = App.Get<Label>(import, "status").Text;
                App.Get<Button>(import, "import").PerformClick();
                if (import.DialogResult != DialogResult.OK) import.DialogResult = DialogResult.Cancel;
            });
            Assert.StartsWith("4 valid point(s) of 4 data row(s), 0 invalid", status);
            Section source = form.XList[0], imported = form.XList.Single(s => s.Date == "1/1/2022");
            Assert.Equal(source.Data.Select(p => (p.Point, p.FromItem, p.Station, Math.Round(p.Elevation, 2))),
                imported.Data.Select(p => (p.Point, p.FromItem, p.Station, Math.Round(p.Elevation, 2))));
            Assert.Equal(4, App.Get<ListView>(form, "listViewXS").Items.Count);
            form.Dispose();
        }

        [Fact]
        public void ImportFileWithABadRowOrAnUnknownItemIsRefused()
        {
            FormGeneral form = App.OpenSample();
            string csv = NewFile(".csv");
            using (var import = new ImportXSection(form, 1))
            {
                Button accept = App.Get<Button>(import, "import");
                Label status = App.Get<Label>(import, "status");
                App.Get<ComboBox>(import, "format").SelectedIndex = 1;    // Simple CSV
                File.WriteAllLines(csv, new[] { "0,95,\"Face, left\"", "25,8x.5,Toe", "60,87" });
                import.LoadFile(csv);
                Assert.Equal(("Row 2, column 2 (elevation) requires a finite number. Found '8x.5'.  2 valid point(s).", false), (status.Text, accept.Enabled));
                File.WriteAllLines(csv, new[] { "0,95,\"Face, left\"", "60,87" });
                import.LoadFile(csv);
                Assert.True(accept.Enabled);

                // Field rows naming an item the bridge does not have.
                File.WriteAllLines(csv, new[] { "From,Horizontal,Vertical", "1,0,5", "P9,10,6" });
                import.LoadFile(csv);
                App.Get<ComboBox>(import, "dataType").SelectedIndex = 1;
                App.Get<NumericUpDown>(import, "commentsColumn").Value = 0;
                App.Get<CheckBox>(import, "useLocationAsItem").Checked = true;
                App.Get<CheckBox>(import, "confirmReference").Checked = true;
                Assert.False(accept.Enabled);
                Assert.StartsWith("Row 3, column 1 (From / Location) reference 'P9' is unknown in this project.", status.Text);
            }
            Assert.Equal(3, form.XList[1].Data.Count);
            form.Dispose();
        }

        [Fact]
        public void HoverTextsShowInTheVisibleStatusBarAndLeavingClearsThem()
        {
            FormGeneral form = App.OpenSample();
            var strip = App.Get<StatusStrip>(form, "statusStrip1");
            var tabs = App.Get<TabControl>(form, "tabGeneralForm");
            void Raise(string control, string evt) => App.Call(App.Get<Control>(form, control), evt, EventArgs.Empty);
            Raise("tbBridgeID", "OnMouseHover");
            Assert.Equal("Enter the Bridge ID or Number.", strip.Items[0].Text);
            // The text is drawn across the middle of the label, which must lie below the tabs.
            Rectangle label = strip.RectangleToScreen(strip.Items[0].Bounds), page = tabs.RectangleToScreen(tabs.ClientRectangle);
            Assert.True(label.Top + label.Height / 2 > page.Bottom, label + " under " + page);
            Raise("tbBridgeID", "OnMouseLeave");
            Assert.Equal("", strip.Items[0].Text);
            ShowSections(form);
            Raise("comboXSDate", "OnMouseHover");
            Assert.Equal("Choose the Cross-Section that you want to change", strip.Items[0].Text);
            form.Dispose();
        }
    }
}

/*
 * The Chart window: View Chart on the sample draws the dated sections, the bridge and
 * the axes; the view menus change the drawing; Cycle X-Sections steps through the sections; a
 * saved chart keeps its series and window in the project file; a date change and a solved case
 * reach the chart's series and its hydraulics drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brease1;
using Xunit;

namespace Brease.Tests
{
    public class ChartTests
    {
        // File > View Chart, as the program opens the window.
        private static Chart ViewChart(FormGeneral form)
        {
            App.Click(form, "viewChartToolStripMenuItem_Click");
            Application.DoEvents();
            return form.Chart;
        }

        private static T Control<T>(Chart c, string name) where T : System.Windows.Forms.Control => (T)c.Controls.Find(name, true)[0];

        private static ToolStripMenuItem Item(ToolStripItemCollection items, string text) =>
            items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Item(i.DropDownItems))).First(i => i.Text == text);

        private static IEnumerable<ToolStripMenuItem> Item(ToolStripItemCollection items) =>
            items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Item(i.DropDownItems)));

        private static void Click(Chart c, string text) => Item(c.MainMenuStrip.Items, text).PerformClick();

        private static Bitmap Draw(Chart c, Panel panel)
        {
            var bmp = new Bitmap(panel.Width, panel.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                c.Panel = panel;
                c.BuildChart(g, panel);
            }
            return bmp;
        }

        // Whether a pixel within 2 of the chart point (station, elevation) passes the test.
        private static bool Near(Bitmap bmp, Chart c, double station, double elevation, Func<Color, bool> test)
        {
            PointF p = c.P(station, elevation);
            for (int x = (int)p.X - 2; x <= (int)p.X + 2; x++)
                for (int y = (int)p.Y - 2; y <= (int)p.Y + 2; y++)
                    if (x >= 0 && y >= 0 && x < bmp.Width && y < bmp.Height && test(bmp.GetPixel(x, y))) return true;
            return false;
        }

        private static bool Red(Color c) => c.R > 180 && c.G < 90 && c.B < 90;
        private static bool Gray(Color c) => Math.Abs(c.R - 128) < 6 && Math.Abs(c.G - 128) < 6 && Math.Abs(c.B - 128) < 6;
        private static bool White(Color c) => c.R > 250 && c.G > 250 && c.B > 250;

        [Fact]
        public void ViewChartDrawsEachDatedSectionTheBridgeAndStationLabels()
        {
            FormGeneral form = App.OpenSample(false);
            Chart chart = ViewChart(form);
            Assert.Equal(form.XList.Select(s => s.Date), chart.XSectionList.Select(x => x.Name));
            Assert.Same(chart.XSectionList[0], chart.ActiveSection);
            Assert.Equal(chart.ActiveSection.Data.Select(d => d.Station), chart.TempActiveSectionData.Select(d => d.Station));
            Assert.All(chart.XSectionList, x => Assert.Equal(x.Data.OrderBy(d => d.Station).Select(d => d.Station), x.Data.Select(d => d.Station)));

            Panel panel = Control<Panel>(chart, "chartPanel");
            Bitmap bmp = Draw(chart, panel);
            List<Chart.InterSectionData> first = chart.XSectionList[0].Data;
            Assert.True(Near(bmp, chart, (first[2].Station + first[3].Station) / 2, (first[2].Elevation + first[3].Elevation) / 2, Red));
            // Deck, abutment column and the piles under the pier's footing (four at 3 ft about 11+50).
            var deck = form.StationDepthList.First(p => p.Station > 1100);
            Assert.True(Near(bmp, chart, deck.Station, deck.Elevation - deck.Depth / 2, Gray));
            Assert.True(Near(bmp, chart, 1050, 94, Gray));
            Assert.True(Near(bmp, chart, 1148.5, 70, Gray));
            Assert.False(Near(bmp, chart, 1150, 70, Gray));
            Assert.Equal(new[] { "Abut. 1", "Pier 2" }, chart.AnnotationList.Where(a => a.Type == "Bridge Label").Select(a => a.Name));
            // The station labels along the bottom: dark text under the 11+00 tick.
            PointF tick = chart.P(1100, chart.MinE);
            Assert.Contains(Enumerable.Range((int)tick.X - 12, 24).SelectMany(x => Enumerable.Range((int)tick.Y - 14, 12).Select(y => bmp.GetPixel(x, y))),
                c => c.R < 100 && c.G < 100 && c.B < 100);
            // The Cross Sections menu has one checked entry per section.
            Assert.All(form.XList, s => Assert.True(Item(chart.MainMenuStrip.Items, s.Date).Checked));
            // Closing the window only hides it, but an exit goes through.
            var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            App.Call(chart, "FormChart_FormClosing", chart, exit);
            Assert.False(exit.Cancel);
            // Piles with no tip are drawn as the placeholder, and a seal below all else lowers the chart.
            form.SubItemsList[1].PileTipElevation = "";
            form.SubItemsList[0].FoundationType = "SFS";
            form.SubItemsList[0].TremieSealBottomElevation = "40";
            Draw(chart, panel);
            Assert.True(form.SubItemsList[1].UsePileSymbol);
            Assert.True(chart.MinY <= 40);
        }

        [Fact]
        public void ViewMenusChangeWhatIsDrawn()
        {
            FormGeneral form = App.OpenSample(false);
            Chart chart = ViewChart(form);
            Panel panel = Control<Panel>(chart, "chartPanel");
            Draw(chart, panel);
            double span = chart.DetermineDomain();

            // Solid earth fills below the ground; without it the ground is bare.
            Assert.False(Near(Draw(chart, panel), chart, 1103, 73.3, White));
            Click(chart, "Solid Earth");
            Assert.True(Near(Draw(chart, panel), chart, 1103, 73.3, White));

            // A hidden section is no longer drawn.
            List<Chart.InterSectionData> first = chart.XSectionList[0].Data;
            Click(chart, form.XList[0].Date);
            Assert.False(Near(Draw(chart, panel), chart, (first[2].Station + first[3].Station) / 2, (first[2].Elevation + first[3].Elevation) / 2, Red));

            // Trace Values draws the tracer line at the mouse.
            chart.CurMouse = new Point(300, 40);
            Bitmap before = Draw(chart, panel);
            Click(chart, "Trace Values");
            Bitmap after = Draw(chart, panel);
            Assert.Contains(Enumerable.Range(299, 3), x => after.GetPixel(x, 200).GetBrightness() < before.GetPixel(x, 200).GetBrightness() - 0.15);

            // A zoom box becomes the window, with YBuffer above and below; Original View undoes it.
            Click(chart, "Box");
            chart.CreateNewWindow(new[] { 1080.0, 1120.0, 95.0, 85.0 });
            Assert.Equal(40, chart.DetermineDomain(), 3);
            Assert.Equal(1080, chart.MinS, 3);
            Assert.Equal(10 + 2 * chart.YBuffer, chart.DetermineRange(), 3);
            Assert.Equal(85 - chart.YBuffer, chart.MinE, 3);
            Click(chart, "Original View");
            Assert.Equal(span, chart.DetermineDomain(), 3);

            Click(chart, "Light/Dark Mode");
            Assert.Equal(Color.FromArgb(37, 37, 38).ToArgb(), panel.BackColor.ToArgb());
            Click(chart, "Light/Dark Mode");
            Assert.Equal(Color.White.ToArgb(), panel.BackColor.ToArgb());
        }

        [Fact]
        public void CycleFadesThroughTheSectionsStopsAtTheLastAndQuitRestores()
        {
            Chart chart = ViewChart(App.OpenSample(false));
            chart.XSectionList[1].Visible = false;
            HScrollBar speed = Control<HScrollBar>(chart, "cycleScrollBar");
            speed.Value = speed.Maximum;
            Click(chart, "Cycle X-Sections");
            Assert.True(Control<GroupBox>(chart, "cycles_gbox").Visible);
            Assert.Equal(new[] { true, false }, chart.XSectionList.Select(x => x.Visible));

            // Without Loop the cycle stops with the last section fully shown.
            DateTime until = DateTime.Now.AddSeconds(10);
            while (chart.start_stop_btn_state == "Stop" && DateTime.Now < until) Application.DoEvents();
            Assert.Equal("Start", chart.start_stop_btn_state);
            Assert.Equal(new[] { false, true }, chart.XSectionList.Select(x => x.Visible));
            Assert.Equal(255, chart.XSectionList[1].Opacity);

            // With Loop it goes on past the last section back to the first.
            Control<CheckBox>(chart, "loop_chBox").Checked = true;
            Control<Button>(chart, "start_stop_btn").PerformClick();
            until = DateTime.Now.AddSeconds(10);
            while (chart.x1Index != 0 && DateTime.Now < until) Application.DoEvents();
            Assert.Equal(0, chart.x1Index);
            Assert.Equal("Stop", chart.start_stop_btn_state);

            Control<Button>(chart, "quit_btn").PerformClick();
            Assert.Equal("Start", chart.start_stop_btn_state);
            Assert.False(Control<GroupBox>(chart, "cycles_gbox").Visible);
            Assert.Equal(new[] { true, false }, chart.XSectionList.Select(x => x.Visible));
            Assert.All(chart.XSectionList, x => Assert.Equal(255, x.Opacity));
        }

        [Fact]
        public void SavedChartKeepsItsSeriesAndWindowInTheProjectFile()
        {
            string file = App.SampleCopy();
            FormGeneral form = App.Open(file, false);
            Chart chart = ViewChart(form);
            Draw(chart, Control<Panel>(chart, "chartPanel"));
            chart.XSectionList[0].Color = Color.FromArgb(255, 10, 20, 30);
            chart.XSectionList[0].Thickness = 4;
            chart.XSectionList[0].LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            chart.XSectionList[1].Visible = false;
            chart.CreateNewWindow(new[] { 1080.0, 1120.0, 95.0, 85.0 });
            chart.SaveChart("Profile");
            form.TimerAutoSaveOn = true;
            FormGeneral.BreaseFile = file;
            form.WriteCbzFile();

            var reopened = App.Read(file);
            Chart saved = Assert.Single(reopened.ChartList);
            Assert.Equal("Profile", saved.Text);
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), saved.XSectionList[0].Color.ToArgb());
            Assert.Equal(4, saved.XSectionList[0].Thickness);
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dash, saved.XSectionList[0].LineStyle);
            Assert.Equal(new[] { true, false }, saved.XSectionList.Select(x => x.Visible));
            Assert.Equal(chart.WBuffer.Select(v => (float)(int)v), saved.WBuffer);
            // It opens again and draws in its saved window.
            saved.Show();
            Application.DoEvents();
            Draw(saved, Control<Panel>(saved, "chartPanel"));
            Assert.InRange(saved.MinS - chart.MinS, -1, 1);
        }

        [Fact]
        public void DateChangeAndImportReachTheChartSeries()
        {
            FormGeneral form = App.OpenSample(false);
            Chart chart = ViewChart(form);
            Chart.InterSection second = chart.XSectionList[1];
            second.Color = Color.Purple;
            Section section = form.XList[1];

            App.Call(form, "ChangeSectionDate", section, "8/1/2021");
            Assert.Equal("8/1/2021", second.Name);
            Assert.Equal(Color.Purple, second.Color);
            Assert.True(Item(chart.MainMenuStrip.Items, "8/1/2021").Checked);
            Assert.Same(second, chart.SeriesInProjectOrder().Single(x => x.Name == "8/1/2021"));

            // New points in the section reach its series in station order; the style stays.
            section.Data.Add(new XData { Station = 1080, Elevation = 88 });
            chart.RefreshImportedSection(section);
            Assert.Equal(section.Data.Select(d => d.Station).OrderBy(s => s), second.Data.Select(d => d.Station));
            Assert.Equal(Color.Purple, second.Color);
        }

        [Fact]
        public void SolvedCaseChartDrawsItsWaterOnTheHydraulicsPanel()
        {
            FormGeneral form = App.OpenSample(false);
            form.LoadHydraulics();
            form.CreateCaseChartListForReport();
            Chart chart = Assert.Single(form.CaseChartList);
            Assert.Single(chart.XSectionList, x => x.Visible);
            Channel c = chart.ActiveSection.Hydraulic.Channel;

            // The Hydraulics tab is hidden without a licence, so its panel is taken from the form.
            var panel = App.Get<Panel>(form, "hydraulicsPanel");
            Bitmap bmp = Draw(chart, panel);
            // The view spans the case's section only, and the water fills it below the WSEL.
            Assert.Equal(chart.ActiveSection.Data.Last().Station - chart.ActiveSection.Data[0].Station + 20, chart.DetermineDomain(), 3);
            Assert.True(Near(bmp, chart, 1100, c.Wsel - 1, p => p.B > 200 && p.R < 180));
            Assert.True(Near(bmp, chart, 1100, c.Wsel + 1.5, White));
        }
    }
}

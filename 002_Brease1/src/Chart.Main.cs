/*
 * The chart's main part: the controls that InitializeComponent creates, the owning form and the
 * active section, the series built from the project's dated cross sections (with their entries in
 * the Cross Sections menu), the solid earth under them, the view window (DetermineDomain and
 * DetermineRange turn the data extents and the WBuffer trims into MinS, MinE and the spans that
 * set Xscale and Yscale), and BuildChart, which draws the profile on the chart window's panel and
 * on FormGeneral's hydraulics and scour panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        private MenuStrip chartMenu;
        private ToolStripMenuItem fileToolStripMenuItem, saveImageToolStripMenuItem, saveChartAsToolStripMenuItem,
            deleteThisChartToolStripMenuItem, printChartToolStripMenuItem, lightDarkModeToolStripMenuItem;
        // FormGeneral enables it on charts read from the project file.
        internal ToolStripMenuItem saveChartToolStripMenuItem;
        private ToolStripTextBox toolStripSaveAsTextBox;
        private ToolStripMenuItem zoomToolStripMenuItem, boxToolStripMenuItem, originalViewToolStripMenuItem, bridgeToolStripMenuItem;
        private ToolStripMenuItem crossSectionToolStripMenuItem, traceValuesToolStripMenuItem, toggleAllToolStripMenuItem,
            cycleXSectionsToolStripMenuItem, solidEarthToolStripMenuItem;
        private ToolStripMenuItem addToolStripMenuItem, commentsToolStripMenuItem, linesToolStripMenuItem, rockToolStripMenuItem,
            polygonToolStripMenuItem, circleToolStripMenuItem, rectangleToolStripMenuItem, freePolygonToolStripMenuItem,
            selectAnnotationModeToolStripMenuItem, editAnnotationsToolStripMenuItem, undoLastAnnotationToolStripMenuItem,
            clearAllAnnotationsToolStripMenuItem, penToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem, userManualToolStripMenuItem, panningAndZoomingToolStripMenuItem,
            comparingValuesToolStripMenuItem, modifyingTheBridgeToolStripMenuItem, togglingTheCrossSectionsToolStripMenuItem,
            changingTheCrossSectionLinesToolStripMenuItem, annotatingTheChartToolStripMenuItem;
        private ContextMenuStrip chartContextMenuStrip;
        private ToolStripMenuItem traceToolStripMenuItem1, selectAnnotationsToolStripMenuItem;
        private BackgroundWorker chartBackground;
        private PageSetupDialog chartPageSetup;
        private PrintDocument printChart;
        private PrintDialog chartPrintDialog, printDialog1;
        private PrintPreviewDialog printPreviewChart;
        private StatusStrip chartStatusStrip;
        private ToolStripStatusLabel chartStatusLabel;
        private System.Windows.Forms.Timer timerXSCycles;
        private GroupBox cycles_gbox;
        private CheckBox loop_chBox;
        private Label label2, label1;
        private Button start_stop_btn, quit_btn;
        private HScrollBar cycleScrollBar;
        private Panel chartPanel;

        public FormGeneral Brease { get; set; }

        /// <summary>
        /// The section the hydraulics work on; TempActiveSectionData keeps its ground points as
        /// they were before any roughness points were added to it.
        /// </summary>
        public InterSection ActiveSection { get; set; }

        public List<InterSectionData> TempActiveSectionData { get; set; } = new List<InterSectionData>();

        /// <summary>
        /// Station of the substructure item being drawn.
        /// </summary>
        public double Sta { get; set; }

        public bool SuperUseMaterial { get; set; }

        public bool IsVelocityChecked { get; set; }

        public bool IsDischargeChecked { get; set; }

        public bool IsStressChecked { get; set; }

        public ScourData ScourData { get; set; }

        private double _xscale;

        /// <summary>
        /// Gravity in the unit system of the running solve: 32.1737 ft/s² or 9.80665 m/s².
        /// </summary>
        private double Gravity => _Unit == "English" ? 32.1737 : 9.80665;

        // Station extents of the data, set with MinY and MaxY by FindExtents.
        private double _staLo, _staHi;

        private bool HydraulicView => IsHydraulics || (Panel?.Name.StartsWith("hydraulicsPanel") ?? false);

        /// <summary>
        /// Builds one series per dated cross section of the project, in project order, from its
        /// points sorted by station; sections without points give none. The colour follows the
        /// section's place in the project. The active section keeps its name if it still exists,
        /// else it is the first series.
        /// </summary>
        public void CreateInterSections()
        {
            string active = ActiveSection?.Name;
            XSectionList.Clear();
            int i = 0;
            foreach (Section section in Brease.XList)
            {
                var x = new InterSection { Name = section.Date, Color = Colors[i++ % Colors.Count] };
                FillSeries(x, section);
                if (x.Data.Count > 0) XSectionList.Add(x);
            }
            ActiveSection = XSectionList.FirstOrDefault(x => x.Name == active) ?? XSectionList.FirstOrDefault();
            TempActiveSectionData = new List<InterSectionData>(ActiveSection?.Data ?? new List<InterSectionData>());
            AddSectionMenuItems();
        }

        private static void FillSeries(InterSection x, Section section)
        {
            x.Data = section.Data
                .Where(d => !double.IsNaN(d.Station) && !double.IsInfinity(d.Station) && !double.IsNaN(d.Elevation) && !double.IsInfinity(d.Elevation))
                .OrderBy(d => d.Station)
                .Select(d => new InterSectionData { Station = d.Station, Elevation = d.Elevation }).ToList();
        }

        /// <summary>
        /// One entry per series after the four fixed entries of the Cross Sections menu; a click
        /// shows or hides that series, and the check marks follow the series when the menu opens.
        /// </summary>
        private void AddSectionMenuItems()
        {
            if (crossSectionToolStripMenuItem == null) return;
            var items = crossSectionToolStripMenuItem.DropDownItems;
            while (items.Count > 4) items.RemoveAt(4);
            foreach (InterSection x in XSectionList)
            {
                var item = new ToolStripMenuItem { Text = x.Name, Tag = x, Checked = x.Visible, ForeColor = x.Color };
                item.Click += (a, b) =>
                {
                    x.Visible = !x.Visible;
                    item.Checked = x.Visible;
                    Refresh();
                };
                items.Add(item);
            }
            crossSectionToolStripMenuItem.DropDownOpening -= SyncSectionMenu;
            crossSectionToolStripMenuItem.DropDownOpening += SyncSectionMenu;
        }

        private void SyncSectionMenu(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in crossSectionToolStripMenuItem.DropDownItems)
                if (item.Tag is InterSection x) ((ToolStripMenuItem)item).Checked = x.Visible;
        }

        /// <summary>
        /// The series in the order of the project's cross sections, as the project file keeps
        /// their styles.
        /// </summary>
        public List<InterSection> SeriesInProjectOrder()
        {
            return Brease.XList.Select(s => XSectionList.FirstOrDefault(x => x.Name == s.Date)).Where(x => x != null).ToList();
        }

        /// <summary>
        /// Takes the points of a section just imported into its series, keeping the series' style;
        /// a section that had no series yet gets one at its project place.
        /// </summary>
        public void RefreshImportedSection(Section section)
        {
            InterSection x = XSectionList.FirstOrDefault(s => s.Name == section.Date);
            if (x == null)
            {
                int index = Brease.XList.IndexOf(section);
                x = new InterSection { Name = section.Date, Color = Colors[Math.Max(index, 0) % Colors.Count] };
                FillSeries(x, section);
                if (x.Data.Count == 0) return;
                XSectionList.Insert(XSectionList.Count(s => Brease.XList.FindIndex(p => p.Date == s.Name) < index), x);
                AddSectionMenuItems();
            }
            else FillSeries(x, section);
            if (x == ActiveSection) TempActiveSectionData = new List<InterSectionData>(x.Data);
            Refresh();
        }

        /// <summary>
        /// Follows a section's change of date: the series and its menu entry take the new name.
        /// </summary>
        public void RenameSection(string oldDate, string newDate)
        {
            foreach (InterSection x in XSectionList.Where(x => Section.SameDate(x.Name, oldDate)))
                x.Name = newDate;
            if (crossSectionToolStripMenuItem != null)
                foreach (ToolStripItem item in crossSectionToolStripMenuItem.DropDownItems)
                    if (item.Tag is InterSection x) item.Text = x.Name;
            Refresh();
        }

        /// <summary>
        /// The ground under each series, down to the bottom of the view. A series with roughness
        /// zones gets one piece per zone in the zone's colour, plus the rest of the series past
        /// the last zone. Alphas are scaled by the series' opacity.
        /// </summary>
        public void CreateSolidEarth()
        {
            MyEarthList.Clear();
            foreach (InterSection x in XSectionList)
            {
                if (x.Data.Count < 2) continue;
                double first = x.Data[0].Station, last = x.Data[x.Data.Count - 1].Station;
                double end = first;
                foreach (Manning n in x.Hydraulic.NList)
                {
                    AddEarth(x, Math.Max(n.BegSta, first), Math.Min(n.EndSta, last), n.Roughness);
                    end = Math.Max(end, n.EndSta);
                }
                if (end < last) AddEarth(x, end, last, new EarthSection().Roughness);
            }
        }

        private void AddEarth(InterSection x, double beg, double end, Color color)
        {
            if (end <= beg) return;
            double bottom = Math.Min(MinE, x.Data.Min(d => d.Elevation)) - 1;
            var earth = new EarthSection { Visible = x.Visible, Roughness = Color.FromArgb(color.A * x.Opacity / 255, color) };
            earth.EData.Add(new EarthData { Station = beg, Elevation = bottom });
            earth.EData.Add(new EarthData { Station = beg, Elevation = FindStationElevation(x, beg) });
            foreach (InterSectionData d in x.Data.Where(d => d.Station > beg && d.Station < end))
                earth.EData.Add(new EarthData { Station = d.Station, Elevation = d.Elevation });
            earth.EData.Add(new EarthData { Station = end, Elevation = FindStationElevation(x, end) });
            earth.EData.Add(new EarthData { Station = end, Elevation = bottom });
            MyEarthList.Add(earth);
        }

        /// <summary>
        /// Station span of the view: the data's span less the left and right WBuffer trims
        /// (negative trims widen it). Sets MinS, the station at the panel's left edge, which the
        /// pan offset XOffset moves.
        /// </summary>
        public double DetermineDomain()
        {
            FindExtents();
            MinS = _staLo + WBuffer[0] + XOffset;
            return _staHi - _staLo - WBuffer[0] - WBuffer[1];
        }

        /// <summary>
        /// Elevation span of the view: the data's span less the bottom and top WBuffer trims. Sets
        /// MinE, the elevation at the panel's bottom edge, which the pan offset YOffset moves.
        /// </summary>
        public double DetermineRange()
        {
            FindExtents();
            MinE = MinY + WBuffer[2] + YOffset;
            return MaxY - MinY - WBuffer[2] - WBuffer[3];
        }

        /// <summary>
        /// Data extents: every series, the deck and soffit, and the substructure items with their
        /// footings, seals and pile tips. The hydraulics panels take only the active section, its
        /// water and the deck's elevations. YBuffer is a tenth of the elevation span; a chart
        /// without a window yet gets the original view (10 stations and YBuffer beyond the data).
        /// </summary>
        private void FindExtents()
        {
            _staLo = MinY = double.PositiveInfinity;
            _staHi = MaxY = double.NegativeInfinity;
            bool hydraulic = HydraulicView && ActiveSection != null;
            foreach (InterSection x in hydraulic ? new InterSectionsList { ActiveSection } : XSectionList)
                foreach (InterSectionData d in x.Data) Widen(d.Station, d.Elevation);
            if (hydraulic)
                foreach (HydraulicSection h in ActiveSection.Hydraulic.HydSections)
                    foreach (HydraulicSectionPoints p in h.HData) Widen(double.NaN, p.Elevation);
            foreach (StationDepthPoint p in Brease.StationDepthList)
            {
                Widen(hydraulic ? double.NaN : p.Station, p.Elevation);
                Widen(double.NaN, p.Elevation - p.Depth);
            }
            if (!hydraulic)
            {
                foreach (SubstructureItem item in Brease.SubItemsList)
                {
                    double half = FindMaxItemWidth(item) / 2;
                    Widen(Math.Min(item.LStation, item.EStation) - half, item.ColumnTopElevation);
                    Widen(Math.Max(item.LStation, item.EStation) + half, double.NaN);
                    FindMaxItemHeight(item);
                }
            }
            YBuffer = (float)((MaxY - MinY) / 10);
            if (WBuffer == null) WBuffer = new[] { -10f, -10f, -YBuffer, -YBuffer };
        }

        private void Widen(double station, double elevation)
        {
            if (!double.IsNaN(station) && !double.IsInfinity(station))
            {
                _staLo = Math.Min(_staLo, station);
                _staHi = Math.Max(_staHi, station);
            }
            if (!double.IsNaN(elevation) && !double.IsInfinity(elevation))
            {
                MinY = Math.Min(MinY, elevation);
                MaxY = Math.Max(MaxY, elevation);
            }
        }

        private void chartPanel_Paint(object sender, PaintEventArgs e)
        {
            Panel = chartPanel;
            BuildChart(e.Graphics, chartPanel);
        }

        /// <summary>
        /// Draws the chart on g at the size of panel: grid, solid earth, roughness zones, water,
        /// the series, overbanks, the bridge, annotations, axis labels, the case title,
        /// and the tracer. A chart drawn for the first time builds its series and its Bridge and
        /// Annotate menus. With the rating chart switched on (and solved) it draws that instead.
        /// </summary>
        public void BuildChart(Graphics g, Panel panel)
        {
            if (Panel == null) Panel = panel;
            if (XSectionList.Count == 0) CreateInterSections();
            if (bridgeToolStripMenuItem != null && bridgeToolStripMenuItem.DropDownItems.Count == 0)
            {
                ConfigureBridgeMenu();
                ConfigureAddMenu();
            }
            if (panel.Width <= 0 || panel.Height <= 0) return;

            double domain = DetermineDomain();
            double range = DetermineRange();
            Xscale = panel.Width / domain;
            Yscale = panel.Height / range;
            Aspect = Yscale / Xscale;
            MinP = P(MinS, MinE);
            MaxP = P(MinS + domain, MinE + range);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (IsRatingChartEnabled && RatingList.Count > 1)
            {
                DrawRatingChart(g, panel);
                return;
            }

            DrawAxes(g, MinE + range, range, domain, panel, panel.Width, panel.Height, false);
            if (SolidEarth)
            {
                CreateSolidEarth();
                foreach (EarthSection earth in MyEarthList.Where(a => a.Visible))
                    using (var brush = new SolidBrush(earth.Roughness))
                        g.FillPolygon(brush, earth.EData.Select(d => P(d.Station, d.Elevation)).ToArray());
            }
            if (ActiveSection != null)
            {
                if (HydraulicView) DrawRoughnessZones(g);
                DrawHydraulicSections(g);
            }
            DrawSections(g);
            if (HydraulicView && ActiveSection != null)
            {
                DrawOverBanks(g, true);
                DrawOverBanks(g, false);
            }
            if (Brease.SubItemsList.Count > 0 && Brease.StationDepthList.Count > 1) DrawBridge(g);
            if (SelectAnnotationFlag) SelectAnnotations(g);
            DrawAnnotations(g);
            DrawAxes(g, MinE + range, range, domain, panel, panel.Width, panel.Height, true);

            if (Brease.CaseChartList.Contains(this) || Brease.ScourCaseChartList.Contains(this))
            {
                // The case title is drawn at the top of the panel rather than above it.
                GraphicsState state = g.Save();
                g.TranslateTransform(0, 22 - panel.Top);
                DrawCaseTitle(g, panel);
                g.Restore(state);
            }

            if (Trace && (BridgePolygon != null || !SuperVisible || Mannings || OverLeft || OverRight)) Tracer(g);
        }

        /// <summary>
        /// Each visible series as a line in its colour, thickness and dash style, at its opacity,
        /// with a marker at every point: "Circle", "None", or otherwise a square. MarkerSize is a
        /// pixel size, or "Dynamic" for one that follows the line thickness.
        /// </summary>
        private void DrawSections(Graphics g)
        {
            foreach (InterSection x in XSectionList.Where(s => s.Visible && s.Data.Count > 0))
            {
                PointF[] points = x.Data.Select(d => P(d.Station, d.Elevation)).ToArray();
                Color color = Color.FromArgb(x.Opacity, x.Color);
                using (var pen = new Pen(color, x.Thickness) { DashStyle = x.LineStyle })
                    if (points.Length > 1) g.DrawLines(pen, points);
                float size = int.TryParse(x.MarkerSize, out int s) ? s : x.Thickness + 4;
                using (var brush = new SolidBrush(color))
                    foreach (PointF p in points)
                    {
                        if (x.ShapeStyle == "Circle") g.FillEllipse(brush, p.X - size / 2, p.Y - size / 2, size, size);
                        else if (x.ShapeStyle != "None") g.FillRectangle(brush, p.X - size / 2, p.Y - size / 2, size, size);
                    }
            }
        }

        /// <summary>
        /// The n value of each roughness zone of the active section under the ground at its middle,
        /// and a line at the zone's end down to the bottom of the view.
        /// </summary>
        private void DrawRoughnessZones(Graphics g)
        {
            foreach (Manning n in ActiveSection.Hydraulic.NList)
            {
                double station = (n.BegSta + n.EndSta) / 2;
                PointF mid = P(station, FindStationElevation(ActiveSection, station));
                string text = n.Value.ToString("0.000");
                float width = g.MeasureString(text, n.Font).Width;
                g.DrawString(text, n.Font, TextBrush, mid.X - width / 2, mid.Y + 4);
                PointF end = P(n.EndSta, n.EndEl);
                g.DrawLine(Pens.SaddleBrown, end, new PointF(end.X, MinP.Y));
            }
        }

        /// <summary>
        /// The rating curve of the active section: water surface against flow rate, one point per
        /// row of RatingList, with the overbank rows named.
        /// </summary>
        private void DrawRatingChart(Graphics g, Panel panel)
        {
            const float left = 60, top = 20, right = 20, bottom = 45;
            float w = panel.Width - left - right, h = panel.Height - top - bottom;
            double qMax = Math.Max(RatingList.Max(r => r.FlowRate), 1);
            double eMin = RatingList.Min(r => r.Wsel), eMax = Math.Max(RatingList.Max(r => r.Wsel), eMin + 1);
            PointF Map(double q, double el) => new PointF(left + (float)(q / qMax) * w, top + (float)((eMax - el) / (eMax - eMin)) * h);
            using (var pen = new Pen(LightDarkModeColor))
            {
                g.DrawRectangle(pen, left, top, w, h);
                for (int i = 0; i <= 5; i++)
                {
                    string q = (qMax * i / 5).ToString("0"), el = (eMin + (eMax - eMin) * i / 5).ToString("0.0");
                    PointF pq = Map(qMax * i / 5, eMin), pe = Map(0, eMin + (eMax - eMin) * i / 5);
                    g.DrawString(q, DefaultFont, TextBrush, pq.X - g.MeasureString(q, DefaultFont).Width / 2, pq.Y + 3);
                    g.DrawString(el, DefaultFont, TextBrush, pe.X - g.MeasureString(el, DefaultFont).Width - 3, pe.Y - 6);
                }
            }
            g.DrawString("Flow Rate (" + Brease.FlowRateUnit + ")", DefaultFont, TextBrush, left + w / 2 - 40, top + h + 22);
            g.DrawString("WSEL (" + Brease.DistanceUnit + ")", DefaultFont, TextBrush, 2, 2);
            PointF[] points = RatingList.Select(r => Map(r.FlowRate, r.Wsel)).ToArray();
            g.DrawLines(Pens.DodgerBlue, points);
            for (int i = 0; i < points.Length; i++)
            {
                g.FillEllipse(Brushes.DodgerBlue, points[i].X - 3, points[i].Y - 3, 6, 6);
                if (RatingList[i].Description != "")
                    g.DrawString(RatingList[i].Description, DefaultFont, TextBrush, points[i].X + 5, points[i].Y - 14);
            }
        }

        /// <summary>
        /// The window's own surface carries the titles around the panel.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (chartPanel != null) DrawTitlesAxes(e.Graphics, chartPanel);
        }

        #region Cycle X-Sections

        /// <summary>
        /// Shows the cycle controls and starts stepping through the dated sections from the first:
        /// each step fades the shown section out while the next fades in. The sections' visibility
        /// is kept to be restored on Quit.
        /// </summary>
        private void cycleXSectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (XSectionList.Count < 2) return;
            if (!cycles_gbox.Visible) existXS = XSectionList.Select(x => x.Visible).ToList();
            x1Index = 0;
            x2Index = 1;
            X1Trans = 255;
            X2Trans = 0;
            ShowCycle();
            cycles_gbox.Visible = true;
            cycles_gbox.BringToFront();
            SetCycleRunning(true);
        }

        /// <summary>
        /// One fade step of 15 in alpha. When the next section is fully shown it becomes the
        /// shown one; after the last section the cycle starts again from the first when Loop is
        /// checked, and stops otherwise.
        /// </summary>
        private void timerXSCycles_Tick(object sender, EventArgs e)
        {
            X1Trans = Math.Max(0, X1Trans - 15);
            X2Trans = Math.Min(255, X2Trans + 15);
            if (X1Trans == 0)
            {
                bool atEnd = x2Index == XSectionList.Count - 1;
                x1Index = x2Index;
                x2Index = atEnd ? 0 : x2Index + 1;
                X1Trans = 255;
                X2Trans = 0;
                if (atEnd && !loopCycles) SetCycleRunning(false);
            }
            ShowCycle();
            chartPanel.Refresh();
        }

        private void ShowCycle()
        {
            for (int i = 0; i < XSectionList.Count; i++)
            {
                XSectionList[i].Visible = i == x1Index || (i == x2Index && X2Trans > 0);
                XSectionList[i].Opacity = i == x1Index ? X1Trans : X2Trans;
            }
            chartStatusLabel.Text = "Cross Section " + XSectionList[X1Trans >= X2Trans ? x1Index : x2Index].Name;
        }

        private void SetCycleRunning(bool run)
        {
            timerXSCycles.Interval = CycleInterval(cycleScrollBar.Value);
            if (run) timerXSCycles.Start();
            else timerXSCycles.Stop();
            start_stop_btn_state = run ? "Stop" : "Start";
            start_stop_btn.BackgroundImage = Utilities.BitmapFromResource(start_stop_btn_state + "_Button.jpg");
        }

        /// <summary>
        /// Timer interval for a scroll bar value: 210 ms at the Slow end down to 10 ms at the
        /// Fast end.
        /// </summary>
        private int CycleInterval(int value)
        {
            return 10 + 2 * (cycleScrollBar.Maximum - Math.Min(value, cycleScrollBar.Maximum));
        }

        private void loop_chBox_CheckedChanged(object sender, EventArgs e)
        {
            loopCycles = loop_chBox.Checked;
        }

        private void start_stop_btn_Click(object sender, EventArgs e)
        {
            SetCycleRunning(start_stop_btn_state == "Start");
        }

        /// <summary>
        /// Stops cycling, hides the controls and gives the sections back their visibility.
        /// </summary>
        private void quit_btn_Click(object sender, EventArgs e)
        {
            SetCycleRunning(false);
            cycles_gbox.Visible = false;
            for (int i = 0; i < XSectionList.Count; i++)
            {
                XSectionList[i].Visible = i >= existXS.Count || existXS[i];
                XSectionList[i].Opacity = byte.MaxValue;
            }
            chartStatusLabel.Text = "";
            Refresh();
        }

        private void cycleScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            timerXSCycles.Interval = CycleInterval(e.NewValue);
        }

        #endregion
    }
}

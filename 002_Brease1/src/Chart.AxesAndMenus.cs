/*
 * Draws the chart's grid, axis labels, titles and overbank markers, and handles the chart form's
 * menu commands for toggles, view reset, saving, printing and help. The drawing methods take a
 * Graphics and place every point through P, using the shared bounds MinS, MinE and MaxP. Before
 * saving or printing, the code drops any annotation selection and refreshes. DrawFormToBitMap then
 * copies the chart area into SavedImage, which chartDocument_PrintPage scales onto the page. The
 * save methods keep each Brease name list and its chart list in step at matching indices, and
 * SelectAnnotations hit-tests annotations to pick a single active one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        //===========================================================
        //
        // Rounding Decimal Places On The Axes
        //
        //===========================================================
        private void DrawAxes(Graphics g, double ygrid, double yE, double xS, Control panel, int xWindow, int yWindow, bool numbers)
        {
            // Extra pixel offsets for hydraulics panels only: labels on the y axis shift right by
            // yAxisWidth, and vertical grid lines and x labels shift up by xAxisHeight; both stay
            // zero for ordinary charts.
            int yAxisWidth = 0;
            int xAxisHeight = 0;

            if (panel.Name == "hydraulicsPanel" || panel.Name == "hydraulicsPanelTemp" || IsHydraulics)
            {
                yAxisWidth = 10;
                xAxisHeight = 25;
            }

            // The width is 2 divided by the horizontal DPI, e.g. 2/96 ≈ 0.02, which is below one
            // unit, so the grid draws at the thinnest line GDI+ allows.
            Pen gridPen = new Pen(Color.Black, 2f / g.DpiX);
            // Light mode swaps in a steel-blue pen, disposing the black one first so it is not
            // leaked.
            if (LightMode) { gridPen.Dispose(); gridPen = new Pen(Color.LightSteelBlue, 2f / g.DpiX); }

            Font legendFont = new Font(FontFamily.GenericSansSerif, (float)(LegendFontSize), FontStyle.Regular);
            Font axesFont = new Font(FontFamily.GenericSansSerif, (float)(AxesFontSize), FontStyle.Regular);

            Pen axesPen = new Pen(Color.Black, 2f);
            //====================
            // Draws y-axis
            //===================

            double increment;
            // Picks the elevation step: up to 10 the step is 1; above that it is 10 ×
            // round(yE/100), so yE = 350 gives round(3.5) = 4 and a step of 40.
            if (yE <= 10)
            {
                increment = 1;
            }
            else
            {
                // Math.Round rounds halves to even, so yE = 250 gives round(2.5) = 2 and a step of
                // 20, not 30.
                increment = (int)Math.Round(yE / 100f) * 10;
                int count = 10;
                // When the first guess rounds to zero (yE between 10 and 50), the step becomes
                // round(yE/10); e.g. yE = 40 gives 4. Because yE > 10 here, yE/10 rounds to at
                // least 1, so the loop runs at most once.
                while (Math.Abs(increment) <= 0)
                {
                    increment = (int)Math.Round(yE / count);
                    count *= 10;
                }
            }

            // Twenty-one elevation levels, from begE up to begE + 20 steps, are visited from the
            // top down.
            for (int i = 20; i >= 0; i--)
            {
                // For a positive MinE this is the next multiple of the step strictly above it,
                // e.g. MinE 103, step 20 gives (5+1)×20 = 120 (an exact 100 also gives 120). For
                // zero or negative MinE the remainder truncates toward zero, e.g. −13 with step 5
                // gives −13 − (−3) = −10.
                double begE = MinE > 0 ? (((int)(MinE / increment)) + 1) * increment : (MinE - MinE % increment);
                double y = begE + (i * increment);

                PointF p1_y = P(MinS + yAxisWidth, y);
                // The numbers flag chooses what one call draws: false draws the horizontal grid
                // line from MaxP.X to the axis point, true draws only the label.
                if (!numbers) g.DrawLine(gridPen, new PointF(MaxP.X, p1_y.Y), p1_y);

                // Labels are whole numbers, rounded half-to-even.
                string zy = Math.Round((begE + i * increment)).ToString();
                float ys = g.MeasureString(zy, legendFont).Height;

                PointF p2_y = P(MinS, y);
                // The label sits yAxisWidth + 5 to the right of the axis point and is centred on
                // the grid line by lifting it half its measured height.
                if (numbers) g.DrawString(zy, legendFont, TextBrush, p2_y.X + (yAxisWidth + 5), p2_y.Y - ys / 2);
            }

            //====================
            // Draws x-axis
            //===================
            double xincrement = xS /10f;

            // Picks the station step from a tenth of xS: xS = 300 gives 30, which falls in (17.5,
            // 37.5] and gives 25. Zero, negative and anything over 150 all give 200.
            int xincr;
            if (xincrement > 0 && xincrement <= 7.5) xincr = 5; 
            else if (xincrement > 7.5 && xincrement <= 17.5) xincr = 10; 
            else if (xincrement > 17.5 && xincrement <= 37.5) xincr = 25; 
            else if (xincrement > 37.5 && xincrement <= 75) xincr = 50;
            else if (xincrement > 75 && xincrement <= 150) xincr = 100;
            else xincr = 200;

            // 101 station positions are visited, from begS to begS + 100 steps, last to first.
            for (int i = 100; i >= 0; i--)
            {
                // Same start rule as begE: MinS 130 with step 25 gives (5+1)×25 = 150; MinS −30
                // gives −30 − (−5) = −25.
                double begS = MinS > 0 ? (((int)(MinS / xincr)) + 1) * xincr : (MinS - MinS % xincr);

                double x = begS + (i * xincr);

                PointF p1_x = P(x, ygrid);
                // Vertical grid line from xAxisHeight above the panel's bottom edge up to the
                // point at elevation ygrid.
                if (!numbers) g.DrawLine(gridPen, new PointF(p1_x.X, panel.Height - xAxisHeight), p1_x);

                // The label is centred on the tick by half its width and raised above the MinE
                // point by 1.5 × LegendFontSize (truncated) plus xAxisHeight; e.g. size 8 lifts it
                // by 12 plus the offset.
                string zx = Brease.FormatStationStringNoDecimal((begS + i * xincr).ToString());
                float zs = g.MeasureString(zx, legendFont).Width;
                PointF p2_x = P(x, MinE);
                if (numbers) g.DrawString(zx, legendFont, TextBrush, p2_x.X - zs / 2, p2_x.Y - (int)(LegendFontSize*1.5) - xAxisHeight);
            }
            // Records the default control font height, not the legend font height, as the station
            // number height.
            StaNumberHeight = System.Windows.Forms.Control.DefaultFont.Height; 

            if (panel.Name == "hydraulicsPanel" || panel.Name == "hydraulicsPanelTemp" || IsHydraulics)
            {
                string units = Brease.DistanceUnit;
                // The station title starts at half of xWindow (integer division) and at
                // xAxisHeight above yWindow.
                g.DrawString("Station (" + units + ")", axesFont, TextBrush, new PointF(xWindow / 2, yWindow - xAxisHeight));
                string title = "Elevation (" + units + ")";
                int top = panel.Top;
                int height = panel.Height;
                float size = g.MeasureString(title, axesFont).Width;
                // After RotateTransform(−90) a drawing point (x, y) lands on screen at (y, −x),
                // assuming no earlier transform. Negating top + height/2 + size/2 therefore starts
                // the string at that screen height, reading upward, which centres the title on the
                // panel's mid-height at the left edge.
                float yDraw = -(float)(top + height / 2f + size / 2f);
                g.RotateTransform(-90);
                g.DrawString(title, axesFont, TextBrush, yDraw, 0);
                // Rotating back by +90 restores the Graphics so later drawing is upright.
                g.RotateTransform(+90);
            }

            axesPen.Dispose();
            gridPen.Dispose();
            axesFont.Dispose();
            legendFont.Dispose();

        }
        /// <summary>
        /// Draws three header strings one subtitle line above the panel: the bridge number at the
        /// left edge, name and side centred, location flush right. It also places rotated and
        /// horizontal axis titles in UnitL and stores their font height in YTitleHeight and
        /// XTitleHeight.
        /// </summary>
        private void DrawTitlesAxes(Graphics g, Control panel)
        {
            Font axesFont = new Font(FontFamily.GenericSansSerif, (float)(AxesFontSize), FontStyle.Regular);
            Font subtitleFont = new Font(FontFamily.GenericSansSerif, (float)(TitleFontSize), FontStyle.Regular);

            int subtitleFontHeight = subtitleFont.Height;

            string title1 = "Br. No." + Brease.BridgeId;
            string title2 = Brease.BridgeName + "-" + Brease.XSectionSide;
            string title3 = Brease.BridgeLocation;
            int left = panel.Left;
            int top = panel.Top;
            int height = panel.Height;
            int width = panel.Width;
            g.DrawString(title1, subtitleFont, TextBrush, new PointF(left, top - subtitleFontHeight));
            float size = g.MeasureString(title2, subtitleFont).Width;

            // Centres the string over the panel, e.g. left 50, width 400, text width 100 gives 50
            // + 200 − 50 = 200.
            PointF pt = new PointF(left + width / 2f - size / 2f, top - subtitleFontHeight);
            g.DrawString(title2, subtitleFont, TextBrush, pt);
            size = g.MeasureString(title3, subtitleFont).Width;
            PointF pt2 = new PointF(left + width - size, top - subtitleFontHeight);
            g.DrawString(title3, subtitleFont, TextBrush, pt2);

            string units = Brease.UnitL;
            //draw elevation axis title vertical
            string title = "Elevation, " + units;
            size = g.MeasureString(title, axesFont).Width;
            // In rotated space the second coordinate becomes the screen x, so this puts the
            // elevation title one font height plus 5 pixels left of the panel.
            int x = left - axesFont.Height - 5;
            // Same centring trick as in DrawAxes: the title starts at top + height/2 + size/2 and
            // reads upward.
            float yDraw = -(top + height / 2f + size / 2f);
            g.RotateTransform(-90);
            g.DrawString(title, axesFont, TextBrush, yDraw, x);
            g.RotateTransform(+90);
            YTitleHeight = axesFont.Height;

            string title4 = "Station, " + units;
            size = g.MeasureString(title4, axesFont).Width;
            // The station title is centred under the panel and placed 5 pixels below its bottom
            // edge.
            yDraw = (int)(left + width / 2f - size / 2f);
            x = panel.Bottom + 5;
            g.DrawString(title4, axesFont, TextBrush, yDraw, x);
            XTitleHeight = axesFont.Height;

            subtitleFont.Dispose();
            axesFont.Dispose();
        }
        /// <summary>
        /// Draws the form's own title text in a fixed 13-point font, starting at half the panel
        /// width and one font height above the panel's top.
        /// </summary>
        private void DrawCaseTitle(Graphics g, Control panel)
        {
            Font caseFont = new Font(FontFamily.GenericSansSerif, (float)(13), FontStyle.Regular);
            int caseFontHeight = caseFont.Height;

            string caseTitle = this.Text;
            int width = panel.Width / 2;
            int top = panel.Top;

            g.DrawString(caseTitle, caseFont, TextBrush, new PointF(width, top - caseFontHeight));

            caseFont.Dispose();
        }
        /// <summary>
        /// Draws the overbank marker for the side chosen by left, and only when that side's
        /// overbank exists and IsVisible. The marker has a plain vertical line at one boundary and
        /// an arrow-tipped vertical line at the other, both running from the EndElev point to
        /// MaxP.Y. Below them, 20 units past MaxP.Y, an arrow-tipped horizontal line joins them
        /// next to a LOB or ROB label.
        /// </summary>
        private void DrawOverBanks(Graphics g, bool left)
        {
            double begSta = 0;
            double endSta = 0;
            double begElev = 0;
            double endElev = 0;

            if (ActiveSection.Hydraulic.OLeft != null & left && ActiveSection.Hydraulic.OLeft.IsVisible)
            {
                Overbank over = ActiveSection.Hydraulic.OLeft;
                begSta = over.BegSta;
                endSta = over.EndSta;
                begElev = over.EndElev;
                endElev = over.EndElev;
                Font overFont = new Font(FontFamily.GenericSansSerif, (float)13, FontStyle.Regular);
                string overTitle = "LOB";
                Pen axesPen = new Pen(Color.Black);
                Pen overPen = new Pen(Brushes.Black, (float)LineSize);
                // A 5-by-5 arrowhead set as the start cap, so the arrow appears at the first point
                // of each overPen line.
                AdjustableArrowCap cap = new AdjustableArrowCap(5, 5);
                overPen.CustomStartCap = cap;

                PointF overElev = P(endSta, endElev);
                g.DrawLine(axesPen, P(begSta, 0).X, overElev.Y, P(begSta, 0).X, MaxP.Y);
                // For the left overbank the arrow-tipped lines start at EndSta, so both arrowheads
                // sit on that boundary; the label goes 45 units to its left.
                g.DrawLine(overPen, P(endSta, 0).X, overElev.Y, P(endSta, 0).X, MaxP.Y);
                g.DrawLine(overPen, P(endSta, 0).X, MaxP.Y + 20, P(begSta, 0).X, MaxP.Y + 20);
                g.DrawString(overTitle, overFont, TextBrush, P(endSta, 0).X - 45, MaxP.Y + 20);
                overFont.Dispose();
                axesPen.Dispose();
                overPen.Dispose();
                cap.Dispose();
            }
            if (ActiveSection.Hydraulic.ORight != null && !left && ActiveSection.Hydraulic.ORight.IsVisible)
            {
                Overbank over = ActiveSection.Hydraulic.ORight;
                begSta = over.BegSta;
                endSta = over.EndSta;
                begElev = over.EndElev;
                endElev = over.EndElev;
                Font overFont = new Font(FontFamily.GenericSansSerif, (float)13, FontStyle.Regular);
                string overTitle = "ROB";
                Pen axesPen = new Pen(Color.Black);
                Pen overPen = new Pen(Brushes.Black, (float)LineSize);
                AdjustableArrowCap cap = new AdjustableArrowCap(5, 5);
                overPen.CustomStartCap = cap;

                PointF overElev = P(endSta, endElev);
                // For the right overbank the arrow-tipped lines start at BegSta instead, and the
                // label sits 10 units to its right.
                g.DrawLine(overPen, P(begSta, 0).X, overElev.Y, P(begSta, 0).X, MaxP.Y);
                g.DrawLine(axesPen, P(endSta, 0).X, overElev.Y, P(endSta, 0).X, MaxP.Y);
                g.DrawLine(overPen, P(begSta, 0).X, MaxP.Y + 20, P(endSta, 0).X, MaxP.Y + 20);
                g.DrawString(overTitle, overFont, TextBrush, P(begSta, 0).X + 10, MaxP.Y + 20);
                overFont.Dispose();
                axesPen.Dispose();
                overPen.Dispose();
                cap.Dispose();
            }

        }
        private void solidEarthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the menu item's current check state into SolidEarth, then redraws.
            SolidEarth = solidEarthToolStripMenuItem.Checked;
            this.Refresh();
        }
        private void traceValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips Trace and mirrors it into both menu items that show it, so the two stay
            // consistent.
            Trace = !Trace;
            traceValuesToolStripMenuItem.Checked = Trace;
            traceToolStripMenuItem1.Checked = Trace;
            this.Refresh();
        }
        private void boxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only sets the flag; nothing is redrawn here.
            Zoom = true;
        }
        private void originalViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Resets the four view buffers to −10, −10, −YBuffer, −YBuffer and clears both pan
            // offsets before redrawing.
            WBuffer = new float[] { -10f, -10f, -YBuffer, -YBuffer };
            XOffset = 0f;
            YOffset = 0f;
            this.Refresh();
        }
        private void toggleAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If any section is hidden, all become visible; only when every section is already
            // visible are all hidden.
            bool visible = XSectionList.Any(item => item.Visible == false);
            foreach (InterSection item in XSectionList)
            {
                item.Visible = visible;
            }
            foreach (ToolStripMenuItem item in crossSectionToolStripMenuItem.DropDownItems)
            {
                // Section items get the new visibility as their check; the Toggle item itself is
                // never checked, and its text names the action the next click performs.
                item.Checked = !item.Text.Contains("Toggle") && visible;
                item.Text = item.Text = item.Text.Contains("Toggle") ? visible ? "Toggle All Off" : "Toggle All On" : item.Text;

            }
            this.Refresh();
        }
        private void saveImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog { Filter = "Png (*.png) | *.png" };
            if (save.ShowDialog() != DialogResult.OK) return;
            // Waits 200 ms after the dialog closes, then clears the annotation selection and
            // redraws before capturing.
            System.Threading.Thread.Sleep(200);
            if (SelectAnnotationFlag) ToggleAnnotationSelection();
            this.Refresh();

            int width = this.Width;
            int height = this.Height;
            Rectangle bounds = new Rectangle(0, 0, width, height);

            SavedImage = new Bitmap(width, height);
            // DrawFormToBitMap replaces and disposes this form-wide bitmap. What is saved is its
            // screen copy of the chart area between the menu and the status label.
            this.DrawToBitmap(SavedImage, bounds);
            DrawFormToBitMap();
            SavedImage.Save(save.FileName, System.Drawing.Imaging.ImageFormat.Png);
        }
        public void SaveChart(string name)
        {
            if (SelectAnnotationFlag) ToggleAnnotationSelection();
            this.Refresh();

            // Charts and names live in two parallel lists at matching indices. Re-saving an
            // existing name removes its entry and appends this chart at the end, so its position
            // moves and the menu is not rebuilt.
            if (Brease.ChartNames.Contains(name))
            {
                int index = Brease.ChartNames.FindIndex(s => s == name);
                Brease.ChartList.RemoveAt(index);
                Brease.ChartNames.RemoveAt(index);
                Brease.ChartList.Add(this);
                Brease.ChartNames.Add(name);
                this.Text = name;
            }
            else
            {
                // A new name is appended to both lists and the chart menu is rebuilt.
                this.Text = name;
                Brease.ChartList.Add(this);
                Brease.ChartNames.Add(name);
                Brease.UpdateMenuListOfChart();
                this.Text = name;
                if (saveChartToolStripMenuItem != null) saveChartAsToolStripMenuItem.Enabled = true;
            }
        }
        public void SaveCaseChart(string name)
        {
            this.Refresh();

            // Unlike SaveChart, an existing case name is replaced in place at the same index,
            // keeping list order, and no annotation selection is cleared first.
            if (Brease.CaseNames.Contains(name))
            {
                int index = Brease.CaseNames.FindIndex(s => s == name);
                Brease.CaseChartList.RemoveAt(index);
                Brease.CaseNames.RemoveAt(index);
                Brease.CaseChartList.Insert(index, this);
                Brease.CaseNames.Insert(index, name);
            }
            else
            {
                Brease.CaseChartList.Add(this);
                Brease.CaseNames.Add(name);
            }
            this.Text = name;
        }
        public void SaveScourCaseChart(string name)
        {
            this.Refresh();

            // Same in-place replacement as SaveCaseChart, applied to the scour case lists.
            if (Brease.ScourCaseNames.Contains(name))
            {
                int index = Brease.ScourCaseNames.FindIndex(s => s == name);
                Brease.ScourCaseChartList.RemoveAt(index);
                Brease.ScourCaseNames.RemoveAt(index);
                Brease.ScourCaseChartList.Insert(index, this);
                Brease.ScourCaseNames.Insert(index, name);
            }
            else
            {
                Brease.ScourCaseChartList.Add(this);
                Brease.ScourCaseNames.Add(name);
            }
            this.Text = name;
        }
        /// <summary>
        /// Appends this form (not myChart) under name without looking for an existing entry,
        /// rebuilds the menu, and gives both forms the title.
        /// </summary>
        public void AddSavedChartName(Chart myChart, string name)
        {
            this.Text = name;
            Brease.ChartList.Add(this);
            Brease.ChartNames.Add(name);
            
            Brease.UpdateMenuListOfChart();
            myChart.Text = name;
        }
        public void DeleteSavedChart()
        {
            int count = 0;
            int index = 0;
            // Finds the first chart whose title equals this form's title. The same index is then
            // removed from both parallel lists, the menu is rebuilt and the form closes.
            foreach (Chart val in Brease.ChartList)
            {
                if (Brease.ChartList[index].Text == this.Text)
                {
                    break;
                }

                index++;
            }

            count = index;
            Brease.ChartList.RemoveAt(count);
            Brease.ChartNames.RemoveAt(count);

            Brease.UpdateMenuListOfChart();
            Close();
        }
        private void deleteThisChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSavedChart();
        }
        private void saveChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectAnnotationFlag) ToggleAnnotationSelection();
            this.Refresh();

            // Looks up the form's current title and re-saves under it, which moves this chart to
            // the end of ChartList via SaveChart.
            int index = Brease.ChartNames.FindIndex(s => s == this.Text);
            SaveChart(Brease.ChartNames[index]);
        }
        private void toolStripSaveAsTextBox_Click(object sender, EventArgs e)
        {
            // Clicking clears the box so a new name can be typed.
            toolStripSaveAsTextBox.Text = "";
        }
        private void toolStripSaveAsTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Enter key saves. The typed text becomes the chart name, a confirmation is
            // shown, and the drop-down that owns the text box is closed.
            if (e.KeyCode != Keys.Return) return;
            if (toolStripSaveAsTextBox.TextBox == null) return;
            string name = toolStripSaveAsTextBox.TextBox.Text;
            SaveChart(name);
            System.Windows.Forms.MessageBox.Show("Chart Saved as " + name);
            ToolStripItem item = (ToolStripItem)sender;
            ToolStripDropDown parent = (ToolStripDropDown)item.Owner;
            parent.Close();
        }
        private void printChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintPreviewDialog printPreview = new PrintPreviewDialog();
            if (SelectAnnotationFlag) ToggleAnnotationSelection();
            this.Refresh();
            // PrintPage reads SavedImage, so it is refreshed here, after clearing the selection
            // and redrawing, before the dialog opens.
            DrawFormToBitMap();

            chartPrintDialog.Document.DefaultPageSettings.Landscape = true;
            DialogResult result = chartPrintDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // With OriginAtMargins false, the page Graphics origin is the printable area's
                // corner, not the margin corner, which the fixed 50-unit offsets in PrintPage rely
                // on.
                printChart.OriginAtMargins = false;
                printChart.Print();
            }
        }
        /// <summary>
        /// Captures the form with DrawToBitmap, hands that bitmap to GetFormImageWithoutBorders,
        /// and paints the returned screen copy onto chartPanel at its origin. The result is
        /// disposed afterwards, so SavedImage must be rebuilt, e.g. by DrawFormToBitMap, before it
        /// is read again.
        /// </summary>
        private void UpdateBitMap()
        {
            int width = this.Width;
            int height = this.Height;
            Rectangle bounds = new Rectangle(0, 0, width, height);
            SavedImage = new Bitmap(width, height);
            this.DrawToBitmap(SavedImage, bounds);
            SavedImage = GetFormImageWithoutBorders(this, SavedImage);
            PaintEventArgs pe = new PaintEventArgs(chartPanel.CreateGraphics(), chartPanel.ClientRectangle);
            Graphics g = pe.Graphics;
            g.DrawImage(SavedImage, 0, 0);
            SavedImage.Dispose();
            g.Dispose();
        }
        private void DrawFormToBitMap()
        {
            // A hidden temporary panel at the default (0, 0) location supplies a Graphics and the
            // screen position of the client origin; it is removed and disposed at the end.
            Panel myChartPanel = new Panel();
            myChartPanel.Visible = false;
            this.Controls.Add(myChartPanel);

            Size panelSize = this.ClientSize;
            // Height excludes the menu, the status label and 5 more pixels, so only the chart area
            // is kept.
            panelSize.Height = panelSize.Height - chartMenu.Height - chartStatusLabel.Height - 5;
            Graphics panelGraphics = myChartPanel.CreateGraphics();
            Bitmap previousImage = SavedImage;
            // The new bitmap takes the panel Graphics' resolution; the previous SavedImage is
            // disposed only after the replacement exists.
            SavedImage = new Bitmap(panelSize.Width, panelSize.Height, panelGraphics);
            if (previousImage != null) previousImage.Dispose();
            panelGraphics.Dispose();
            panelGraphics = Graphics.FromImage(SavedImage);
            Point point1_arc = this.PointToScreen(myChartPanel.Location);
            
            // Copies pixels from the screen, starting one menu height below the client origin.
            // Whatever is on screen there at that moment is what ends up in SavedImage.
            panelGraphics.CopyFromScreen(point1_arc.X, point1_arc.Y + chartMenu.Height, 0, 0, panelSize);
            using (Pen framePen = new Pen(Brushes.Black, 3))
            {
                // Adds a 3-pixel black frame around the captured image.
                panelGraphics.DrawRectangle(framePen, new Rectangle(0, 0, panelSize.Width, panelSize.Height));
            }
            panelGraphics.Dispose();
            this.Controls.Remove(myChartPanel);
            myChartPanel.Dispose();
        }
        public Bitmap GetFormImageWithoutBorders(Form frm, Bitmap img)
        {
            // The using block takes ownership of img and disposes it on return; the returned
            // bitmap is copied from the screen at frm's client origin, sized to this form's Width
            // and Height, so callers must not touch img afterwards.
            using (img)
            {
                int n = 0;

                Point ptCB = frm.PointToScreen(new Point(n, n));
                Rectangle bounds = new Rectangle(n, n, this.Width, this.Height);

                Bitmap bmp = new Bitmap(bounds.Width, bounds.Height);
                using (Graphics gfx = Graphics.FromImage(bmp))
                {
                    gfx.CopyFromScreen(ptCB, Point.Empty, bounds.Size);
                }

                return bmp;
            }
        }


        //===========================================================
        // PRINTING
        //===========================================================
        private void chartDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Scales SavedImage to 9.75 × 7.75 inches at its own resolution, e.g. 936 × 744 pixels
            // at 96 dpi.
            double width = SavedImage.HorizontalResolution * 9.75;
            double height = SavedImage.VerticalResolution * 7.75;
            Size nSize = new Size((int)width, (int)height);
            Bitmap newImage = new Bitmap(SavedImage, nSize);

            Margins margin = new Margins(0, 0, 0, 0);
            
            
            // Page units are hundredths of an inch. With 1-inch margins on landscape letter,
            // MarginBounds is 900 × 650; moving it to (50, 50) and growing it by 50 each way draws
            // the image at 950 × 700.
            RectangleF newBounds = e.MarginBounds;
            newBounds.X = 50;
            newBounds.Y = 50;
            newBounds.Height = newBounds.Height + 50;
            newBounds.Width = newBounds.Width + 50;
    
           
            e.Graphics.DrawImage(newImage, newBounds);
            newImage.Dispose();
        }

        private void panningAndZoomingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each help item opens the compiled help file at its own topic page.
            Help.ShowHelp(this,"C-BrEase.chm", HelpNavigator.Topic, "PanningandZooming.htm");
        }
        private void userManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "C-BrEase.chm");

        }
        private void comparingValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "C-BrEase.chm", HelpNavigator.Topic, "ComparingValues.htm");
        }

        private void modifyingTheBridgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "C-BrEase.chm", HelpNavigator.Topic, "ModifyingtheBridge.htm");
        }

        private void togglingTheCrossSectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "C-BrEase.chm", HelpNavigator.Topic, "TogglingtheCrossSections.htm");
        }

        private void changingTheCrossSectionLinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "C-BrEase.chm", HelpNavigator.Topic, "CustomizingtheLines.htm");
        }
        //========================================
        // ANNOTATIONS
        //========================================================
        public int AnnotationPtNo { get; set; }
        //===========================================================
        //
        // COMMENTS
        //
        //===========================================================
        public bool Comments { get; set; }

        public string Words { get; set; }

        public PointF CommentLocation { get; set; }

        /// <summary>
        /// Defaults to 10.
        /// </summary>
        public double FontSize { get; set; } = 10;

        //===========================================================
        //
        // Lines
        //
        //===========================================================
        public bool Lines { get; set; }

        public string LineType { get; set; }

        /// <summary>
        /// Defaults to 1; DrawOverBanks also uses it as the width of the arrow pen.
        /// </summary>
        public double LineSize { get; set; } = 1;

        //===========================================================
        //
        // Rocks
        //
        //===========================================================
        public bool Rocks { get; set; }

        public double RockSize { get; set; }

        public bool Shp { get; set; }

        public bool Poly { get; set; }

        public bool PolyActive { get; set; }

        public bool Penn { get; set; }

        public bool Circ { get; set; }

        public bool Rect { get; set; }

        /// <summary>
        /// Hit-tests every annotation against the mouse through WithinCommentRange or
        /// WithinAnnotationRange. A hit sets the first active annotation when none of the three
        /// kinds is active, then adds its context-menu items. Comments and bridge labels use a box
        /// around their text. Lines, rocks, circles and rectangles use 10-pixel boxes at the start,
        /// end and midpoint, while pencils and polygons use one box at the centre of their extent.
        /// </summary>
        private void SelectAnnotations(Graphics g)
        {
            bool no_comment = false;
            bool no_line = false;
            foreach (Annotation annotation in AnnotationList)
            {
                if (annotation.Type == "Comment" || annotation.Type == "Bridge Label")
                {
                    double begSta = annotation.BegSta;
                    double begElev = annotation.BegElev;
                    // Builds the text box from the anchor point, its measured width and twice the
                    // font size in height; e.g. text 60 wide at size 10 gives a 60 × 20 box
                    // extending down from the anchor.
                    PointF[] box = { P(begSta, begElev), P(begSta, begElev), P(begSta, begElev), P(begSta, begElev) };

                    FontStyle style = FontStyle.Regular;
                    if (annotation == ActiveAnnotation) style = FontStyle.Italic;

                    Font font = new Font(FontFamily.GenericSansSerif, (float)annotation.Size, style);

                    float words = g.MeasureString(annotation.Attribute, font).Width;

                    box[1].X += words;
                    box[2].Y += (float)annotation.Size*2;
                    box[2].X += words;
                    box[3].Y += (float)annotation.Size*2;

                    if (WithinCommentRange(box, annotation, g))
                    {
                        if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null) ActiveAnnotation = annotation;
                        // A pencil or polygon is already active, so nothing else can be selected
                        // and the scan stops.
                        if (ActiveAnnotation == null) break;

                        if (ActiveAnnotation.Type == "Comment")
                        {
                            // Comments get delete, move and rotate items (menu limit 4); bridge
                            // labels get only move and rotate (limit 3).
                            DeleteAnnotation();
                            MoveAnnotation(4);
                            RotateAnnotation(4);
                            break;
                        }
                        if (ActiveAnnotation.Type == "Bridge Label")
                        {
                            MoveAnnotation(3);
                            RotateAnnotation(3);
                            break;
                        }
                    }
                    // Reached only when this comment or label was missed, because a hit breaks out
                    // of the loop first.
                    no_comment = true;
                }
                else if (annotation.Type == "Line" || annotation.Type == "Rock" || annotation.Type == "Circle" || annotation.Type == "Rectangle")
                {
                    double begSta = annotation.BegSta;
                    double begElev = annotation.BegElev;
                    PointF[] box1 = CreateBox(begSta, begElev, 10);

                    double endSta = annotation.EndSta;
                    double endElev = annotation.EndElev;
                    PointF[] box2 = CreateBox(endSta, endElev, 10);

                    double midSta = (begSta + endSta) / 2f;
                    double midElev = (begElev + endElev) / 2f;
                    PointF[] box3 = CreateBox(midSta, midElev, 10);


                    if (WithinAnnotationRange(box1))
                    {
                        if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null) ActiveAnnotation = annotation;
                        if (ActiveAnnotation == null) break;

                        // ActiveNode records which box was hit: 1 start, 2 end, 3 midpoint. The 10
                        // × 10 NodeRectangle's top-left corner is box corner 0.
                        annotation.ActiveNode = 1;
                        ActiveAnnotation.NodeRectangle = new Rectangle((int)box1[0].X, (int)box1[0].Y, 10, 10);
                        DeleteAnnotation();
                        chartStatusLabel.Text = "Click Node and Drag to Change Node Location or Rotate Mouse Wheel to Change Its Size";
                        chartStatusStrip.Refresh();
                        break;

                    }
                    if (WithinAnnotationRange(box2))
                    {
                        if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null) ActiveAnnotation = annotation;
                        if (ActiveAnnotation == null) break;

                        annotation.ActiveNode = 2;
                        ActiveAnnotation.NodeRectangle = new Rectangle((int)box2[0].X, (int)box2[0].Y, 10, 10);
                        DeleteAnnotation();
                        chartStatusLabel.Text = "Click Node and Drag to Change Node Location or Rotate Mouse Wheel to Change Its Size";
                        chartStatusStrip.Refresh();
                        break;

                    }
                    if (WithinAnnotationRange(box3))
                    {
                        if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null)
                        {
                            ActiveAnnotation = annotation;
                        }
                        if (ActiveAnnotation == null) break;
                        annotation.ActiveNode = 3;
                        ActiveAnnotation.NodeRectangle = new Rectangle((int)box3[0].X, (int)box3[0].Y, 10, 10);
                        DeleteAnnotation();
                        chartStatusLabel.Text = "Click Node and Drag to Move Entire Annotation or Rotate Mouse Wheel to Change Its Size";
                        chartStatusStrip.Refresh();
                        break;
                    }
                    else no_line = true;

                    chartStatusLabel.Text = "Hover Mouse over Word or Annotion Node to Make Changes";
                    chartStatusStrip.Refresh();

                }
                // When every annotation is a comment or label, no line-type miss can ever occur,
                // so no_line is forced true.
                if (AnnotationList.Count(b => b.Type == "Comment" || b.Type == "Bridge Label") == AnnotationList.Count) no_line = true;
                // After a miss, the active annotation is cleared once a comment or label and a
                // line-type annotation (or the lack of any) have both been missed.
                if (no_comment && no_line)
                {
                    ActiveAnnotation = null;
                }
            }
            foreach (Pencil pencil in AnnotationPencilList)
            {
                // Min and Max throw on an empty sequence, so each pencil and polygon needs at
                // least one station and elevation.
                double minSta = pencil.Stations.Min();
                double maxSta = pencil.Stations.Max();
                double minElev = pencil.Elevations.Min();
                double maxElev = pencil.Elevations.Max();
                double midSta = (minSta + maxSta) / 2f;
                double midElev = (minElev + maxElev) / 2f;
                PointF[] box = CreateBox(midSta, midElev, 10);

                if (WithinAnnotationRange(box))
                {
                    // A pencil is selected only when nothing else is active; otherwise the scan
                    // stops.
                    if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null) ActivePencilAnnotation = pencil;
                    else break;

                    ActivePencilAnnotation.NodeRectangle = new Rectangle((int)box[0].X, (int)box[0].Y, 10, 10);
                    DeleteAnnotation();
                    chartStatusLabel.Text = "Delete";
                    chartStatusStrip.Refresh();
                    break;

                }
                // Each pencil that is missed clears the pencil selection and resets the status
                // text, so only the pencil hit on this pass stays active.
                ActivePencilAnnotation = null;
                chartStatusLabel.Text = "Hover Mouse over Word or Annotion Node to Make Changes";
                chartStatusStrip.Refresh();
            }

            foreach (Polyg polygon in AnnotationPolygonList)
            {
                double minSta = polygon.Stations.Min();
                double maxSta = polygon.Stations.Max();
                double minElev = polygon.Elevations.Min();
                double maxElev = polygon.Elevations.Max();
                double midSta = (minSta + maxSta) / 2f;
                double midElev = (minElev + maxElev) / 2f;
                PointF[] box = CreateBox(midSta, midElev, 10);

                if (WithinAnnotationRange(box))
                {
                    if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null) ActivePolygonAnnotation = polygon;
                    else break;

                    ActivePolygonAnnotation.NodeRectangle = new Rectangle((int)box[0].X, (int)box[0].Y, 10, 10);
                    DeleteAnnotation();
                    chartStatusLabel.Text = "Delete";
                    chartStatusStrip.Refresh();
                    break;

                }
                // Same per-polygon reset as for pencils.
                ActivePolygonAnnotation = null;
                chartStatusLabel.Text = "Hover Mouse over Word or Annotion Node to Make Changes";
                chartStatusStrip.Refresh();
            }
        }

        /// <summary>
        /// Returns the corners of a square centred on the point, in the order top-left, top-right,
        /// bottom-right, bottom-left. Size 10 gives a half-width of 5, so the corners sit at ±5;
        /// Convert.ToInt32 rounds the size half-to-even before halving.
        /// </summary>
        private PointF[] CreateBox(double x, double y, double size)
        {
            PointF[] box = { P(x, y), P(x, y), P(x, y), P(x, y) };
            int sizet = Convert.ToInt32(size) / 2;

            // Each chained assignment shifts one corner and copies the result to its neighbour;
            // e.g. corner 3 moves left by 5 and corner 0 takes the same X.
            box[0].X = box[3].X -= sizet;
            box[1].X = box[2].X += sizet;
            box[0].Y = box[1].Y -= sizet;
            box[2].Y = box[3].Y += sizet;

            return box;
        }
        private void MoveAnnotation(int maxMenuSize)
        {
            // The item is added only while the menu holds fewer than maxMenuSize − 1 items, e.g.
            // at most 2 existing items for a comment's limit of 4, so repeated hovers do not stack
            // duplicates.
            if (this.ContextMenuStrip.Items.Count > maxMenuSize-1) return;
            var moveMenuItem = new ToolStripMenuItem
            {
                Name = "Move",
                Text = "Move Annotations Mode",
                Checked = !RotationFlag
            };
            // The handler captures this item, switches to move mode by clearing RotationFlag and
            // checks the item; the item's initial check shows whether rotation was off.
            moveMenuItem.Click += (a, b) =>
            {
                RotationFlag = false;
                moveMenuItem.Checked = true;
            };
            this.ContextMenuStrip.Items.Add(moveMenuItem);
        }
    }
}

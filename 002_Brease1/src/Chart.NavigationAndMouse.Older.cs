/*
 * Handles mouse and keyboard input on the chart panels. Pressing, dragging, releasing and
 * scrolling drive panning, box zoom, wheel zoom and resizing of annotations, and they also enter
 * comments, lines, rocks, shapes, pencil strokes, polygons, overbanks and Manning's n values.
 * chartPanel_MouseDown routes into MouseDwn, which records OldMouse and sets MouseD. MouseMoving
 * reads those two to pan through MoveWindow or to draw a zoom box through ZoomBox, and mouse-up
 * passes the stored NewWindow to CreateNewWindow. The view is held in the four WBuffer values plus
 * XOffset and YOffset, which the wheel, zoom and pan code all change before redrawing. Tracer
 * draws the cursor line and an elevation legend, and the remaining helpers color n-value segments
 * and edit a single n value in a temporary text box.
 */
using LogicNP.CryptoLicensing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public sealed partial class Chart
    {
        /// <summary>
        /// Points the shared Panel at the chart panel before dispatching, because MouseDwn and
        /// MouseMoving act on Panel, which can also be the hydraulics panel.
        /// </summary>
        private void chartPanel_MouseDown (object sender, MouseEventArgs e)
        {
            Panel = chartPanel;
            MouseDwn(e);
        }

        /// <summary>
        /// Ends any drag. In zoom mode it applies the rectangle that ZoomBox stored in NewWindow
        /// and clears Zoom, so each box zoom is one-shot.
        /// </summary>
        private void chartPanel_MouseUp (object sender, MouseEventArgs e)
        {
            MouseD = false;
            if (Zoom)
            {
                Zoom = false;
                CreateNewWindow(NewWindow);
            }
            this.Cursor = DefaultCursor;
        }

        /// <summary>
        /// The wheel's meaning depends on the active mode, checked in order: resize the comment
        /// font, line width or rock size being drawn, then the selected annotation's size, and
        /// otherwise zoom the view around the cursor. Freeze blocks all of these.
        /// </summary>
        private void chartPanel_MouseWheel (object sender, MouseEventArgs e)
        {
            if (Freeze) { return; }
            if (Comments)
            {
                // Graphics are taken straight from the panel so the comment preview can be painted
                // over the refreshed chart without going through Paint.
                PaintEventArgs pea = new PaintEventArgs(chartPanel.CreateGraphics(), chartPanel.ClientRectangle);
                Graphics g = pea.Graphics;
                int oldFontHeight = Convert.ToInt16(CommentFont.Size);
                // Integer division: one standard notch of 120 changes the font by 3 points,
                // clamped to the range 4 to 40.
                int var = e.Delta / 40;
                NewFontHeight = oldFontHeight + var;
                if (NewFontHeight > 40)
                {
                    NewFontHeight = 40;
                }
                else if (NewFontHeight < 4)
                {
                    NewFontHeight = 4;
                }
                // UpdateBitMap is called before FontSize and CommentFont change.
                UpdateBitMap();
                FontSize = NewFontHeight;
                CommentFont = new Font(FontFamily.GenericSansSerif, FontSize, FontStyle.Regular);
                chartPanel.Refresh();
                // Redraws the comment being typed at the cursor in its new size, because Refresh
                // wiped the previous preview.
                g.DrawString(Words, CommentFont, TextBrush, CurMouse);
                g.Dispose();
            }
            else if (Lines)
            {
                double oldFontHeight = LineSize;
                // 120 / 40 gives 3 per notch, so the line width jumps across its range of 1 to 6
                // in two notches.
                int var = e.Delta / 40;
                NewLineSize = oldFontHeight + var;
                if (NewLineSize > 6)
                {
                    NewLineSize = 6;
                }
                else if (NewLineSize < 1)
                {
                    NewLineSize = 1;
                }
                UpdateBitMap();
                LineSize = NewLineSize;
                chartPanel.Refresh();
            }
            else if (Rocks)
            {
                double oldsize = RockSize;
                // Divides as a double, so one 120 notch changes the rock size by 0.6, clamped to
                // the range 0.3 to 6.
                double var = Convert.ToDouble(e.Delta) / 200;
                NewRockSize = oldsize + var;
                if (NewRockSize > 6)
                {
                    NewRockSize = 6;
                }
                else if (NewRockSize < 0.3)
                {
                    NewRockSize = 0.3;
                }
                RockSize = NewRockSize;
                chartPanel.Refresh();
            }
            else if (ActiveAnnotation?.Type == "Comment" || ActiveAnnotation?.Type == "Bridge Label")
            {
                // The new size is clamped after it is added, so a large scroll can never leave a
                // comment or label outside 4 to 40.
                ActiveAnnotation.Size += e.Delta / 40;
                var size = ActiveAnnotation.Size;
                if (size > 40)
                    ActiveAnnotation.Size = 40;
                else if (size < 4)
                    ActiveAnnotation.Size = 4;
                
                chartPanel.Refresh();
            }
            else if (ActiveAnnotation?.Type == "Line")
            {
                // One notch changes a selected line's width by 1. The result is copied to LineSize
                // so the next new line uses it.
                ActiveAnnotation.Size += e.Delta / 120;
                if (ActiveAnnotation.Size > 6)
                    ActiveAnnotation.Size = 6;
                else if (ActiveAnnotation.Size < 1)
                    ActiveAnnotation.Size = 1;
                LineSize = ActiveAnnotation.Size;

                chartPanel.Refresh();
            }
            else if (ActiveAnnotation?.Type == "Rock")
            {
                // Same 0.6-per-notch step as rock drawing. The result is copied to RockSize so the
                // next new rock matches.
                ActiveAnnotation.Size += Convert.ToDouble(e.Delta) / 200;
                if (ActiveAnnotation.Size > 6)
                    ActiveAnnotation.Size = 6;
                else if (ActiveAnnotation.Size < 0.3)
                    ActiveAnnotation.Size = 0.3;
                RockSize = ActiveAnnotation.Size;

                chartPanel.Refresh();
            }
            else
            {
                CurMouse = e.Location;
                // The cursor's fractional position across the plot. NormdY grows upward from the
                // bottom edge MinP.Y.
                var NormdX = (CurMouse.X - MinP.X) / (MaxP.X - MinP.X);
                var NormdY = (MinP.Y - CurMouse.Y) / (MinP.Y - MaxP.Y);

                var Increment = e.Delta;

                // With integer division, a 120 delta gives an xInc of 2. The y step is also
                // divided by Aspect.
                var yInc = Increment / 50 / Aspect;
                var xInc = Increment / 50;

                // Each margin grows by its share of the step, split by the cursor's position. With
                // the cursor a quarter of the way across, the left margin gets 0.25 of the x step
                // and the right gets 0.75, so the point under the cursor stays about where it was.
                // Scrolling backward gives a negative delta and shrinks the margins.
                WBuffer[0] += (float)(NormdX * xInc * 10 / Xscale);
                WBuffer[1] += (float)((1 - NormdX) * xInc * 10 / Xscale);
                WBuffer[2] += (float)(NormdY * yInc * 10 / Xscale);
                WBuffer[3] += (float)((1 - NormdY) * yInc * 10 / Xscale);

                var dom = DetermineDomain();
                var ran = DetermineRange();
                // If the new visible domain is 10 or less, or the range is 1 or less, the same
                // amounts are subtracted again, so zooming in stops at that limit and never gets
                // narrower.
                if (dom <= 10 || ran <= 1)
                {
                    WBuffer[0] -= (float)(NormdX * xInc * 10 / Xscale);
                    WBuffer[1] -= (float)((1 - NormdX) * xInc * 10 / Xscale);
                    WBuffer[2] -= (float)(NormdY * yInc * 10 / Xscale);
                    WBuffer[3] -= (float)((1 - NormdY) * yInc * 10 / Xscale);
                }
                chartPanel.Refresh();
                Refresh();
            }
        }

        /// <summary>
        /// Modifiers must be exactly Control, so Ctrl+Shift+Z does not undo.
        /// </summary>
        private void chartPanel_KeyDown (object sender, KeyEventArgs e)
        {
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.Z))
            {
                UndoLastAnnotation();
            }
        }

        private void chartPanel_KeyPress (object sender, KeyPressEventArgs e)
        {       // adds words for comments
            // Escape leaves n-value entry mode. Because of the return, that Escape press does
            // nothing else.
            if (Mannings)
            {
                if (e.KeyChar == (char)27) { Mannings = false; return; }
            }
            if (Comments)
            {
                PaintEventArgs pea = new PaintEventArgs(chartPanel.CreateGraphics(), chartPanel.ClientRectangle);
                Graphics g = pea.Graphics;
                // Refresh clears the previous preview before the updated text is drawn directly
                // onto the panel at CurMouse.
                Refresh();
                Char c = e.KeyChar;
                // Escape (27) ends comment mode and clears the status message. The typed Words are
                // kept.
                if (e.KeyChar == (char)27)
                {
                    Comments = false;
                    chartStatusLabel.Text = "";
                    chartStatusStrip.Refresh();
                }
                else
                {
                    // Only letters, digits, space, Enter and the punctuation listed below are
                    // accepted, and any other key is ignored. Enter stores a newline followed by a
                    // carriage return.
                    if (Char.IsLetterOrDigit(c))
                    {
                        Words += c.ToString();
                    }
                    else if (e.KeyChar == ' ')
                    {
                        Words += ' ';
                    }
                    else if (e.KeyChar == (char)13)
                    {
                        Words += "\n" + (char)13;
                    }
                    else if (e.KeyChar == 40)
                    {
                        Words += "(";
                    }
                    else if (e.KeyChar == 41)
                    {
                        Words += ")";
                    }
                    else if (e.KeyChar == 43)
                    {
                        Words += "+";
                    }
                    else if (e.KeyChar == 45)
                    {
                        Words += "-";
                    }
                    else if (e.KeyChar == 46)
                    {
                        Words += ".";
                    }
                    else if (e.KeyChar == 47)
                    {
                        Words += "/";
                    }
                    else if (e.KeyChar == 58)
                    {
                        Words += ":";
                    }
                    else if (e.KeyChar == 59)
                    {
                        Words += ";";
                    }
                    else if (e.KeyChar == 61)
                    {
                        Words += "=";
                    }
                    else if (e.KeyChar == 92)
                    {
                        Words += "\\";
                    }
                    else if ((e.KeyChar == (char)0) || (e.KeyChar == (char)8))
                    {
                        if (Words.Length > 0)
                        {
                            Words = Words.Substring(0, Words.Length - 1);
                        }
                    }
                    using (Font myFont = new Font(FontFamily.GenericSansSerif, FontSize, FontStyle.Regular))
                        g.DrawString(Words, myFont, TextBrush, CurMouse);
                }
                g.Dispose();
            }
            else if (SelectAnnotationFlag)
            {
                // While an annotation is selected, 'r' switches dragging to rotation and 'm' back
                // to moving. Escape drops the selection and rotation both.
                if (e.KeyChar == 'r')
                {
                    RotationFlag = true;
                }
                else if (e.KeyChar == 'm')
                {
                    RotationFlag = false;
                }
                else if (e.KeyChar == (char)27)
                {
                    SelectAnnotationFlag = false;
                    RotationFlag = false;
                }
            }
            else if (Lines && e.KeyChar == (char)27) // same as above with lines
            {
                Lines = false;
                AnnotationPtNo = 1;
                TempLine = false;
                Refresh();
            }
            else if (Rocks && e.KeyChar == (char)27) // same as above with rocks
            {
                Rocks = false;
                AnnotationPtNo = 1;
                TempLine = false;
                Refresh();
            }
            else if (Shp && e.KeyChar == (char)27)   // same as above with shapes
            {
                Shp = false;
                Circ = false;
                Rect = false;
                AnnotationPtNo = 1;
                TempLine = false;
                Refresh();
            }
            else if (Penn && e.KeyChar == (char)27)
            {
                Penn = false;
                AnnotationPtNo = 1;
                TempLine = false;
                Refresh();
            }
            else if (Poly && e.KeyChar == (char)27)
            {
                Poly = false;
                AnnotationPtNo = 1;
                TempLine = false;
                // An unfinished polygon, which is always the last entry, is removed so that no
                // open outline is kept.
                if (PolyActive)
                    AnnotationPolygonList.RemoveAt(AnnotationPolygonList.Count - 1);
                PolyActive = false;
                Refresh();
            }
        }

        /// <summary>
        /// Colors each Manning's n segment on a brown scale with alpha 100. The highest n gets
        /// SaddleBrown and the lowest gets SandyBrown. It does nothing while n values are being
        /// entered or when there are none.
        /// </summary>
        private void Gradient ()
        {
            if (Mannings || ActiveSection.Hydraulic.NList.Count == 0) { }
            else
            {
                var C1 = Color.SaddleBrown;
                var C2 = Color.SandyBrown;

                var MinVal = ActiveSection.Hydraulic.NList.Min(i => i.Value);
                var MaxVal = ActiveSection.Hydraulic.NList.Max(i => i.Value);
                var Range = MaxVal - MinVal;

                var r1 = C1.R;
                var r2 = C2.R;

                var b1 = C1.B;
                var b2 = C2.B;

                var g1 = C1.G;
                var g2 = C2.G;

                int newR, newB, newG;
                // When all n values are equal, every segment gets the midpoint of the two colors.
                if (Range == 0)     // check to avoid divide by zero
                {
                    foreach (Manning man in ActiveSection.Hydraulic.NList)
                    {
                        newR = (r1 + r2) / 2;
                        newG = (g1 + g2) / 2;
                        newB = (b1 + b2) / 2;
                        man.Roughness = Color.FromArgb(100, newR, newG, newB);
                    }
                }
                else
                {
                    int i = 0;
                    foreach (Manning man in ActiveSection.Hydraulic.NList)
                    {
                        // val is the distance below the maximum, so val / Range runs from 0 at the
                        // highest n to 1 at the lowest. For n values from 0.03 to 0.07, a value of
                        // 0.05 lands halfway between the two colors.
                        var val = MaxVal - man.Value;

                        newR = r1 + (int)((r2 - r1) * val / Range);
                        newG = g1 + (int)((g2 - g1) * val / Range);
                        newB = b1 + (int)((b2 - b1) * val / Range);

                        man.Roughness = Color.FromArgb(100, newR, newG, newB);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the drag from OldMouse to the cursor into a station/elevation window in the order
        /// start station, end station, start elevation, end elevation. It stores this in NewWindow
        /// for mouse-up, then draws the faint box directly onto the panel after a Refresh.
        /// </summary>
        private void ZoomBox (MouseEventArgs e)
        {
            var startPoint = OldMouse;
            var endPoint = e.Location;
            double startSta = FindMouseStation(startPoint);
            double endSta = FindMouseStation(endPoint);
            double startElev = FindMouseElevation(startPoint);
            double endElev = FindMouseElevation(endPoint);
            Refresh();
            NewWindow = new[] { startSta, endSta, startElev, endElev };

            PaintEventArgs pea = new PaintEventArgs(chartPanel.CreateGraphics(), chartPanel.ClientRectangle);
            using (Graphics g = pea.Graphics)
            {
                var points = new[] { startPoint, new PointF(endPoint.X, startPoint.Y), endPoint, new PointF(startPoint.X, endPoint.Y) };
                g.DrawPolygon(Pens.Black, points);
                g.FillPolygon(new SolidBrush(Color.FromArgb(10, Color.Black)), points);
            }
        }

        /// <summary>
        /// Converts a station/elevation window into the four WBuffer values: the distances from the
        /// data's minimum station to the window start, from the window end to the domain end, and
        /// the matching elevation gaps less YBuffer. The view then shows only that window after
        /// Refresh.
        /// </summary>
        public void CreateNewWindow (IReadOnlyList<double> window)
        {
            WBuffer = new float[4];

            var dom = DetermineDomain();
            var ran = DetermineRange();
            WBuffer = new[] { (float)(window[0] - MinS), (float)(MinS + dom - window[1]), (float)(window[3] - MinE - YBuffer), (float)(MinE + ran - window[2] - YBuffer) };

            Refresh();
        }

        /// <summary>
        /// Pans by the pixel movement since the last event divided by the scale. X is subtracted
        /// and Y added because screen Y grows downward. OldMouse is updated each time, so every
        /// call applies only the new increment.
        /// </summary>
        private void MoveWindow (MouseEventArgs e)
        {
            var newPoint = e.Location;
            var OldX = OldMouse.X;
            var OldY = OldMouse.Y;
            XOffset -= (float)((newPoint.X - OldX) / Xscale);
            YOffset += (float)((newPoint.Y - OldY) / Yscale);
            OldMouse = e.Location;
            Refresh();
        }

        /// <summary>
        /// Draws the cursor tracer. In overbank mode it draws an arrowed vertical line up from the
        /// ground at the cursor station. Otherwise it draws a vertical line, the station label, and
        /// a legend of the deck, soffit and each visible section's elevation at that station.
        /// </summary>
        private void Tracer (Graphics g)
        {
            var p1 = Pens.Black;
            var sta = FindMouseStation(CurMouse);
            var Xval = Brease.FormatStationString(Math.Round(sta).ToString());

            // During n-value entry the tracer only appears once the cursor is past the end of
            // every existing n segment.
            if (Mannings)
                if (ActiveSection.Hydraulic.NList.Any(i => i.EndSta > sta)) return;

            if (OverLeft || OverRight)
            {
                var narrowLine = new[] { new Pen(Brushes.Black, (float)LineSize) };
                var myCap = new[] { new AdjustableArrowCap(5, 5) };

                narrowLine[0].CustomStartCap = myCap[0];
                var elevation = FindStationElevation(ActiveSection, FindMouseStation(CurMouse));
                var tPt = P(sta, elevation);
                var bPt = P(sta, 0);
                // The arrow is drawn only strictly inside the section's station range, where a
                // ground elevation exists.
                if (sta > ActiveSection.Data.Min(a => a.Station) && sta < ActiveSection.Data.Max(a => a.Station))
                {
                    g.DrawLine(p1, (float)bPt.X, (float)tPt.Y, (float)bPt.X, MaxP.Y);
                    g.DrawLine(narrowLine[0], (float)bPt.X, (float)tPt.Y, (float)bPt.X, MaxP.Y);
                }
            }
            else
            {
                g.DrawLine(p1, CurMouse.X, MinP.Y, CurMouse.X, MaxP.Y);
                g.DrawString(Xval, DefaultFont, TextBrush, CurMouse.X, MaxP.Y);

                var rectPoints = new List<List<object>>();
                var textData = new List<List<object>>();
                var i = 1;
                if (SuperVisible && !Mannings)
                {
                    var x = CurMouse.X;
                    var index = 0;
                    // Nothing is traced when the cursor is outside the bridge outline
                    // horizontally.
                    if (x > BridgePolygon.Max(p => p.X) || x < BridgePolygon.Min(p => p.X)) return;
                    // The first scan moves past vertices left of the cursor and takes the Y of the
                    // first vertex beyond it as the deck pixel height. The second scan continues
                    // to the first vertex back at or left of the cursor, which sets the soffit
                    // height.
                    while (BridgePolygon[index].X <= x)
                    {
                        index++;
                    }
                    var deckLin = BridgePolygon[index].Y;
                    while (BridgePolygon[index].X >= x)
                    {
                        index++;
                    }
                    var soffitLin = BridgePolygon[index].Y;
                    // Only the soffit is interpolated linearly between that vertex and the
                    // previous one. The deck uses a vertex's Y as is.
                    var soffitSlope = (BridgePolygon[index].Y - BridgePolygon[index - 1].Y) / (BridgePolygon[index].X - BridgePolygon[index - 1].X);
                    soffitLin += soffitSlope * (CurMouse.X - BridgePolygon[index].X);

                    // Each marker entry holds the elevation, the pixel Y and the color. Each
                    // legend entry holds the label, the elevation, the row offset of 15 px per
                    // row, the x offset and the color.
                    rectPoints.Add(new List<object> { FindMouseElevation(new PointF(x, deckLin)), (int)deckLin, SuperColor });
                    rectPoints.Add(new List<object> { FindMouseElevation(new PointF(x, soffitLin)), (int)soffitLin, SuperColor });

                    textData.Add(new List<object> { "Deck", (float)FindMouseElevation(new PointF(x, deckLin)), 15 * i++, 0, SuperColor });
                    textData.Add(new List<object> { "Soffit", (float)FindMouseElevation(new PointF(x, soffitLin)), 15 * i++, 0, SuperColor });
                }
                foreach (var intsection in XSectionList)
                {
                    if (Mannings || OverLeft || OverRight) break;
                    if (!intsection.Visible) continue;
                    var j = XSectionList.IndexOf(intsection);
                    var original = intsection.Data;

                    // Sorting by station lets the cursor station be bracketed by the last point at
                    // or before it and the next point. Sections where the cursor lies before the
                    // first point, or at or after the last, are skipped.
                    var temp = intsection.Data.OrderBy(d => Convert.ToDouble(d.Station)).ToList();
                    var index = temp.FindLastIndex(x => Convert.ToDouble(x.Station) <= sta);
                    var finalIndex = index == temp.Count - 1 ? -1 : index + 1;
                    if (finalIndex == -1) continue;
                    if (index == -1) continue;

                    double elev1, elev2, sta1, sta2;
                    bool flag;
                    do
                    {
                        elev2 = Convert.ToDouble(temp[index].Elevation);
                        elev1 = Convert.ToDouble(temp[finalIndex].Elevation);
                        sta1 = Convert.ToDouble(temp[index].Station);
                        sta2 = Convert.ToDouble(temp[finalIndex].Station);
                        flag = Equals(sta1, sta2) && finalIndex < temp.Count;
                    } while (flag);

                    // Linear interpolation between the bracketing points, with slope 0 if they
                    // share a station. For example, points (100, 50) and (110, 48) at station 104
                    // give a slope of -0.2 and an elevation of 49.2.
                    var slope = Equals(sta1, sta2) ? 0 : (elev1 - elev2) / (sta2 - sta1);
                    var el = elev2 + slope * (sta - sta1);

                    rectPoints.Add(new List<object> {el, Convert.ToInt32(P(0, el).Y), intsection.Color});
                    textData.Add(new List<object> { intsection.Name, (float)el, 15 * i, 0, intsection.Color});

                    i++;
                }
                // The legend width is the widest "name : elevation" string plus 6 px. Its height
                // is 15 px per row plus 20.
                var x0 = 0;
                foreach (var date in textData)
                {
                    var textSize = (int)g.MeasureString(string.Format("{0} : {1:0.0}", date[0], date[1]), DefaultFont).Width;
                    x0 = textSize > x0 ? textSize : x0;
                }
                x0 += 6;
                var height = 15 * textData.Count + 20;

                // The legend box flips to the left of the cursor near the right edge, and is held
                // above the bottom edge MinP.Y near the bottom.
                var x1 = CurMouse.X > MaxP.X - x0 - 25 ? CurMouse.X - x0 - 10 : CurMouse.X + 20;
                var y1 = CurMouse.Y > MinP.Y - height - 10 ? (int)MinP.Y - height : CurMouse.Y + 10;
                using (var path = RoundedRect(new Rectangle(x1 - 6, y1 - 10, x0, 15 * textData.Count + 20), 5))
                using (var fill = new SolidBrush(Color.FromArgb(200, BackColor)))
                {
                    g.DrawPath(p1, path);
                    g.FillPath(fill, path);
                }
                g.DrawString(Xval, DefaultFont, TextBrush, x1, y1 - 5);
                foreach (var point in rectPoints)
                {
                    DrawTraceRect(g, (double)point[0], (int)point[1], (Color)point[2]);
                }
                foreach (var element in textData)
                {
                    DrawTraceLegendRect(g, (string)element[0], (float)element[1], (int)element[2] + y1, (int)element[3] + x1, (Color)element[4]);
                }
            }
        }

        /// <summary>
        /// Draws a 6 px square centered on the cursor's X at pixel height p, marking where a traced
        /// line crosses.
        /// </summary>
        private void DrawTraceRect (Graphics g, double el, int p, Color c)
        {
            var rect1 = new Rectangle(CurMouse.X - 3, p - 3, 6, 6);
            g.DrawRectangle(new Pen(Color.Black), rect1);
            g.FillRectangle(new SolidBrush(c), rect1);
            var Yval = string.Format("{0:0.0}", el);
        }

        /// <summary>
        /// Draws a legend row: a 6 px color square at (x, p) with "name : elevation" to its right,
        /// rounded to one decimal.
        /// </summary>
        private void DrawTraceLegendRect (Graphics g, string date, double el, int p, int x, Color c)
        {
            var rect1 = new Rectangle(x - 3, p - 3, 6, 6);
            g.DrawRectangle(new Pen(Color.Black), rect1);
            g.FillRectangle(new SolidBrush(c), rect1);
            var Xval = string.Format("{0} : {1:0.0}", date, el);
            g.DrawString(Xval, DefaultFont, TextBrush, rect1.Right, rect1.Y - 3);
        }

        /// <summary>
        /// Builds a rectangle path with corners rounded to the given radius. It does this by moving
        /// one 2-radius square to each corner in turn, clockwise from the top left, and adding a
        /// 90° arc in each; a radius of 5 uses 10 px squares. A radius of 0 gives a plain
        /// rectangle.
        /// </summary>
        public static GraphicsPath RoundedRect (Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            var size = new Size(diameter, diameter);
            var arc = new Rectangle(bounds.Location, size);
            var path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Dispatches mouse motion. Dragging a selected annotation moves it. Otherwise it refreshes
        /// the rubber-band previews of the drawing modes, records pencil points, or pans, zooms or
        /// traces the plain view. Freeze and comment typing stop it before CurMouse is updated.
        /// </summary>
        public void MouseMoving (MouseEventArgs e)
        {
            if (Freeze) { return; }
            if (Comments) { return; }
            CurMouse = e.Location; 
            if (ActiveAnnotation != null && MouseD)
            {
                switch (ActiveAnnotation.Type)
                {
                    case "Comment":
                        MoveCommentsAndLabels();
                        break;
                    case "Bridge Label":
                        MoveCommentsAndLabels();
                        break;
                    case "Line":
                        MoveLine();
                        break;
                    case "Rock":
                        MoveLine();
                        break;
                    case "Circle":
                        MoveLine();
                        break;
                    case "Rectangle":
                        MoveLine();
                        break;
                }
            }
            else
            {
                if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null)
                {
                    // With nothing selected, any context menu item past the first two is removed.
                    if (ContextMenuStrip.Items.Count > 2)
                    {
                        ContextMenuStrip.Items.RemoveAt(2);
                    }
                }

                if (AnnotationList.Count != 0)
                {
                    if (SelectAnnotationFlag)
                    {
                        //refresh without the select box
                        Refresh();
                    }
                }

                if (Lines && TempLine)
                {
                    Refresh();
                }
                else if (Circ && TempLine)
                {
                    Refresh();
                }
                else if (Rect && TempLine)
                {
                    Refresh();
                }
                else if (Penn && MouseD)
                {
                    // While the button is held, each move appends the cursor's station and
                    // elevation to the pencil stroke being drawn, which is always the last in the
                    // list.
                    Refresh();
                    AnnotationPencilList.Last().Stations.Add(FindMouseStation(e.Location));
                    AnnotationPencilList.Last().Elevations.Add(FindMouseElevation(e.Location));
                }
                else if (Poly && TempLine)
                {
                    Refresh();
                    // TestSnapping signals no snap target by returning an X of -1, in which case
                    // the preview follows the raw cursor.
                    PointF p = TestSnapping();
                    if (p.X != -1)
                    {
                        SnappableMouse = new Point((int)p.X, (int)p.Y);
                    }
                    else
                    {
                        SnappableMouse = CurMouse;
                    }
                }
                else if (Rocks && TempLine)
                {
                    Refresh();
                }
                else
                {
                    if (Mannings && ActiveSection != null)
                    {
                        Refresh();
                        AddNValues();
                        Trace = true;
                        MouseD = false;
                    }
                    if (OverLeft || OverRight && ActiveSection != null)
                    {
                        Refresh();
                        MouseD = false;
                        Trace = true;
                    }
                    // An infinite Yscale would make the pixel conversions in ZoomBox and
                    // MoveWindow meaningless, so motion handling stops here.
                    if (double.IsPositiveInfinity(Yscale)) return;
                    // makes faint rectangle when holding down mouse
                    if (Zoom && MouseD)
                    {
                        ZoomBox(e);
                    }
                    else if (MouseD && !RotationFlag)
                    {
                        // A plain drag pans, unless rotation mode is on.
                        MoveWindow(e);
                        Cursor = Cursors.Hand;
                        Refresh();
                    }
                    else
                    {
                        //If the traceback boolean is true, refresh the screen
                        if (!Trace) return;
                        Panel.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// A right click in the hydraulics panel on an n segment opens an inline editor for that
        /// value. A left click records OldMouse and MouseD for dragging, then starts or extends
        /// whatever drawing or entry mode is active.
        /// </summary>
        public void MouseDwn (MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (Panel.Name != "hydraulicsPanel") return;    // if not in hydro panel, don't run
                IndexMan = GetClickedManningIndex(e.Location);
                // Clicks outside the section or outside every n segment open no editor.
                if (IndexMan == -1) return;

                // Only one editor exists at a time, so any previous box named nValueUpd is removed
                // first.
                foreach (Control item in Panel.Controls)
                {
                    if (item.Name == "nValueUpd")
                    {
                        Panel.Controls.Remove(item);
                    }
                }
                var bx = new TextBox { Name = "nValueUpd", Location = new Point(e.Location.X, e.Location.Y), Size = new Size(50, 20), Text = ActiveSection.Hydraulic.NList[IndexMan].Value.ToString() };
                TextBox tb = bx;
                // Losing focus discards the box, and Enter commits it through
                // UpdateManningKeyDown.
                tb.LostFocus += DeleteUpdateManningBox;
                tb.KeyPress += UpdateManningKeyDown;
                tb.SelectAll();
                Panel.Controls.Add(tb);
                tb.Focus();
                Refresh();

                // Cleared so that the right click never starts a pan.
                MouseD = false;
            }
            else
            {
                if (Freeze) { return; }
                OldMouse = e.Location;
                MouseD = true;
                MouseR = false;
                Panel.Focus();
                if (Comments)
                {
                    CurMouse = e.Location;
                    CreateComment(e);
                }
                else if (Lines)
                {
                    CurMouse = e.Location;
                    CreateLine(e);
                }
                else if (Rocks)
                {
                    CurMouse = e.Location;
                    CreateRocks(e);
                }
                else if (Shp)
                {
                    CurMouse = e.Location;
                    CreateShapes(e);
                }
                else if (Penn)
                {
                    CurMouse = e.Location;
                    CreatePencil(e);
                }
                else if (Poly)
                {
                    // The first click creates the polygon. Each later click adds a vertex, and a
                    // snapped click adds a copy of the first vertex to close the shape.
                    if ((PolyActive == false))
                    {
                        SnappableMouse = CurMouse = e.Location;
                        CreatePolygon(e);
                        PolyActive = true;
                    }
                    else if (PolyActive)
                    {
                        Refresh();
                        if (TestSnapping().X != -1)
                        {
                            AnnotationPolygonList.Last().Stations.Add(AnnotationPolygonList.Last().Stations.First());
                            AnnotationPolygonList.Last().Elevations.Add(AnnotationPolygonList.Last().Elevations.First());
                        }
                        else
                        {
                            AnnotationPolygonList.Last().Stations.Add(FindMouseStation(e.Location));
                            AnnotationPolygonList.Last().Elevations.Add(FindMouseElevation(e.Location));
                        }
                        StartPoint = e.Location;
                    }

                    // The polygon is finished when the last vertex's station equals the first
                    // one's and there are more than two vertices. Only stations are compared.
                    if (AnnotationPolygonList.Last().Stations.Last() == AnnotationPolygonList.Last().Stations.First() & AnnotationPolygonList.Last().Stations.Count > 2 & PolyActive)
                    {
                        PolyActive = false;
                        Poly = false;
                        TempLine = false;
                        DrawnAnnotations.Add(AnnotationPolygonList.Last());
                    }

                }
                else if (OverLeft && ActiveSection != null)
                {
                    // Overbank placement takes one click and then the mode turns itself off.
                    AddOverbanks(e.Location, true);
                    OverLeft = false;
                }
                else if (OverRight && ActiveSection != null)
                {
                    AddOverbanks(e.Location, false);
                    OverRight = false;
                }
                else if (Mannings)
                {
                    AddMannings(e.Location);
                }
                else
                {
                    chartStatusLabel.Text = "";
                    chartStatusStrip.Refresh();
                }
                Panel.Refresh();
            }
        }

        /// <summary>
        /// Removes the n-value editor box when it loses focus, which abandons any uncommitted text.
        /// </summary>
        private void DeleteUpdateManningBox (object sender, EventArgs e)
        {
            foreach (Control item in Panel.Controls)
            {
                if (item.Name == "nValueUpd")
                {
                    Panel.Controls.Remove(item);
                }
            }
        }

        /// <summary>
        /// On Enter the box's text is parsed, and the value is stored only if it lies strictly
        /// between 0.01 and 0.3. For example, 0.035 is accepted and 0.5 is rejected. On rejection a
        /// message is shown and the box stays open for correction.
        /// </summary>
        private void UpdateManningKeyDown (object sender, KeyPressEventArgs e)
        {
            var updatedBox = new TextBox();
            foreach (Control item in Panel.Controls)
            {
                if (item is TextBox box && box.Name == "nValueUpd")
                    updatedBox = box;
            }

            if (e.KeyChar == 13)
            {
                double val = 0;
                if (double.TryParse(updatedBox.Text, out val))
                {
                    if (val>0.01 && val < 0.3)
                        ActiveSection.Hydraulic.NList[IndexMan].Value = Convert.ToDouble(updatedBox.Text);
                    else
                    {
                        MessageBox.Show($"Value should be greater than {Constants.MinManning} and less than {Constants.MaxManning}");
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Value is not a number.");
                    return;
                }
                Panel.Controls.Remove(updatedBox);
                Panel.Refresh();
            }
        }

        /// <summary>
        /// Returns the index of the n segment under a point, or -1. The section ground is closed
        /// down to elevation 0 under its first and last stations, so only points inside that area
        /// count.
        /// </summary>
        private int GetClickedManningIndex (Point e)
        {
            var section = new List<PointF>();
            foreach (var i in ActiveSection.Data)
            {
                section.Add(new PointF((float)i.Station, (float)i.Elevation));
            }

            section.Add(new PointF((float)ActiveSection.Data[ActiveSection.Data.Count - 1].Station, 0));
            section.Add(new PointF((float)ActiveSection.Data[0].Station, 0));
            var x = (float)FindMouseStation(e);
            var y = (float)FindMouseElevation(e);
            var inSection = IsPointInPolygon(section, new PointF(x, y));
            if (!inSection)
                return -1;
            var i0 = 0;
            foreach (var manning in ActiveSection.Hydraulic.NList)
            {
                // The bounds are strict, so a click exactly on a segment boundary matches no
                // segment and returns -1.
                if (x > manning.BegSta && x < manning.EndSta)
                    return i0;
                i0++;
            }
            return -1;
        }
    }
}

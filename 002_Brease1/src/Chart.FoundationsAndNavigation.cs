/*
 * Builds the chart's substructure geometry and handles its mouse and keyboard interaction.
 * Footings, tremie seals and piles are turned from elevation and width fields into pixel polygons,
 * which are appended to shared point lists for later drawing. Wheel, key and mouse handlers read a
 * set of mode flags (comment, line, rock, shape, pen, polygon, zoom, roughness) and either resize
 * the active annotation, leave a mode, or zoom and pan by changing the WBuffer trims and offsets.
 * ZoomBox records a drag rectangle that MouseUp turns into a new window through CreateNewWindow.
 * Tracer draws the station line and a legend of deck, soffit and ground elevations under the
 * cursor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MathNet.Numerics.Statistics;

namespace Brease1 {
    public partial class Chart : Form {

        /// <summary>
        /// Adds one rectangle for the footing to FootingPoints, with corners in the order top-left,
        /// top-right, bottom-right, bottom-left so the polygon does not cross itself. An empty
        /// bottom elevation means there is no footing, and nothing is added.
        /// </summary>
        private void CreateFooting(SubstructureItem subItem) {

            if (subItem.FootingBottomElevation == "")
                return;

            var top = subItem.FootingTopElevation;
            var width = subItem.FootingWidth;
            var bottom = Convert.ToDouble(subItem.FootingBottomElevation);

            // The top elevation is passed to FindYPxlChart as it stands, while the bottom is
            // converted from text first; both sides come from the footing width centered on Sta.
            var ytop = FindYPxlChart(top);
            var xleft = FindXPxlChart(width, Sta, "Left");
            Point A = new(xleft, ytop);
            var xright = FindXPxlChart(width, Sta, "Right");
            Point B = new(xright, ytop);

            var ybot = FindYPxlChart(bottom);
            xright = FindXPxlChart(width, Sta, "Right");
            Point C = new(xright, ybot);
            xleft = FindXPxlChart(width, Sta, "Left");
            Point D = new(xleft, ybot);

            List<PointF> pointList = new() { A, B, C, D };
            PointF[] Footing = pointList.ToArray();

            FootingPoints.Add(Footing);

        }
        /// <summary>
        /// Adds the seal rectangle under the footing to TremieSealPoints. Its top is the footing
        /// bottom, so FootingBottomElevation must hold a number whenever a seal bottom is given. An
        /// empty seal bottom adds nothing.
        /// </summary>
        private void CreateTremieSeal(SubstructureItem subItem) {

            if (subItem.TremieSealBottomElevation == "")
                return;

            var top = Convert.ToDouble(subItem.FootingBottomElevation);
            var width = subItem.FootingWidth;
            var bottom = Convert.ToDouble(subItem.TremieSealBottomElevation);

            var ytop = FindYPxlChart(top);
            var xleft = FindXPxlChart(width, Sta, "Left");
            Point A = new(xleft, ytop);
            var xright = FindXPxlChart(width, Sta, "Right");
            Point B = new(xright, ytop);

            var ybot = FindYPxlChart(bottom);
            xright = FindXPxlChart(width, Sta, "Right");
            Point C = new(xright, ybot);
            xleft = FindXPxlChart(width, Sta, "Left");
            Point D = new(xleft, ybot);

            List<PointF> pointList = new() { A, B, C, D };
            PointF[] Footing = pointList.ToArray();

            TremieSealPoints.Add(Footing);

        }
        /// <summary>
        /// Adds one pile outline per pile to PilePoints, with the vertical extent chosen by
        /// foundation type. When the pile fields are incomplete, UsePileSymbol is set and one pile
        /// of width 1 with spacing 1 is drawn at EStation as a placeholder; with no pile tip it
        /// runs down to MinY.
        /// </summary>
        private void CreatePiles(SubstructureItem subItem) {
            subItem.UsePileSymbol = !HasCompletePileGeometry(subItem);
            int start;
            int end;
            int drawnum = 1;
            double spacing = 1;
            PointF P1, P2, P3, P4;
            var width = subItem.UsePileSymbol ? 1.0 : Convert.ToDouble(subItem.PileWidth);
            var pnum = subItem.EStation;

            switch (subItem.FoundationType) {

                // Piles under a footing run from the footing bottom down to the pile tip.
                case "PC":

                    start = FindYPxlChart(Convert.ToDouble(subItem.FootingBottomElevation));
                    end = FindYPxlChart(subItem.PileTipElevation == "" ? MinY : Convert.ToDouble(subItem.PileTipElevation));

                    if (!subItem.UsePileSymbol) {
                        drawnum = (int)Convert.ToDouble(subItem.PileNumber);
                        spacing = Convert.ToDouble(subItem.PileSpacing);
                    }


                    for (var j = 1; j <= drawnum; j++) {

                        // Centers the pile group on pnum: the group width is n*w + (s-w)*(n-1),
                        // the first pile's center is half of that minus w/2 to the left, and each
                        // next pile is s further right. For example n=3, w=1, s=4 gives a width of
                        // 9, so the centers fall at pnum-4, pnum and pnum+4. With the placeholder
                        // (n=1, w=1) the single center is pnum.
                        var station = pnum - ((drawnum * width) + ((spacing - width) * (drawnum - 1))) / 2 + width / 2 + ((j - 1) * spacing);

                        var left = FindXPxlChart(width.ToString(), station, "Left");
                        var right = FindXPxlChart(width.ToString(), station, "Right");


                        P1 = new PointF(left, start);
                        P2 = new PointF(right, start);
                        P3 = new PointF(left, end);
                        P4 = new PointF(right, end);

                        // Listing the corners as P1, P2, P4, P3 gives top-left, top-right,
                        // bottom-right, bottom-left, a closed outline with no crossing edges.
                        PointF[] pile = { P1, P2, P4, P3 };
                        PilePoints.Add(pile);

                    }

                    break;

                // Piles under a tremie seal start at the seal bottom. The horizontal extent is
                // taken from the PileWidth text, while the centers use the parsed width.
                case "PCS":

                    start = FindYPxlChart(Convert.ToDouble(subItem.TremieSealBottomElevation));
                    end = FindYPxlChart(subItem.PileTipElevation == "" ? MinY : Convert.ToDouble(subItem.PileTipElevation));

                    if (!subItem.UsePileSymbol) {
                        drawnum = (int)Convert.ToDouble(subItem.PileNumber);
                        spacing = Convert.ToDouble(subItem.PileSpacing);
                    }

                    for (var j = 1; j <= drawnum; j++) {

                        var station = pnum - ((drawnum * width + (spacing - width) * (drawnum - 1))) / 2 + width / 2 + ((j - 1) * spacing);

                        var left = FindXPxlChart(subItem.PileWidth, station, "Left");
                        var right = FindXPxlChart(subItem.PileWidth, station, "Right");


                        P1 = new PointF(left, start);
                        P2 = new PointF(right, start);
                        P3 = new PointF(left, end);
                        P4 = new PointF(right, end);

                        PointF[] pile = { P1, P2, P4, P3 };
                        PilePoints.Add(pile);

                    }
                    break;

                // A pile extension gets a single outline from the column bottom to the pile tip.
                // Its left edge is found from station2 with no width or side, and its right edge
                // from the pile center station with the full width.
                case "PE":

                    start = FindYPxlChart(Convert.ToDouble(subItem.ColumnBottomElevation));
                    end = FindYPxlChart(Convert.ToDouble(subItem.PileTipElevation));

                    var station2 = pnum - width / 2;
                    var left2 = FindXPxlChart("", station2, null);
                    var right2 = FindXPxlChart(width.ToString(), station2 + width / 2, "Right");


                    P1 = new PointF(left2, start);
                    P2 = new PointF(right2, start);
                    P3 = new PointF(left2, end);
                    P4 = new PointF(right2, end);

                    PointF[] pile2 = { P1, P2, P4, P3 };

                    PilePoints.Add(pile2);

                    break;

                // For this type the vertical extent is computed, but no outline is added to
                // PilePoints.
                case "Sft":

                    start = FindYPxlChart(Convert.ToDouble(subItem.ColumnTopElevation));
                    end = FindYPxlChart(Convert.ToDouble(subItem.PileTipElevation));

                    break;

                case "?":

                    break;

                default:
                    break;

            }

        }

        /// <summary>
        /// Draws a bold "?" next to a pile symbol, 4 pixels right of and 6 pixels above the center
        /// of the symbol's bounding box. A null or empty point array draws nothing.
        /// </summary>
        private static void DrawUnknownPileQuestionMark(Graphics g, PointF[] pileSymbol) {
            if (pileSymbol == null || pileSymbol.Length == 0)
                return;

            var left = pileSymbol.Min(point => point.X);
            var right = pileSymbol.Max(point => point.X);
            var top = pileSymbol.Min(point => point.Y);
            var bottom = pileSymbol.Max(point => point.Y);
            var centerX = (left + right) / 2f;
            var centerY = (top + bottom) / 2f;

            using (Font font = new(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
            using (SolidBrush textBrush = new(Color.Black)) {
                g.DrawString("?", font, textBrush, centerX + 4f, centerY - 6f);
            }
        }

        /// <summary>
        /// Decides whether the pile fields can drive a real pile layout: the tip elevation must be
        /// present, the width must be a positive number, the count a positive integer, and the
        /// spacing a number of at least 0. A spacing of 0 passes only for a single pile. For
        /// example, count 3 with spacing 0 returns false, so CreatePiles falls back to the
        /// placeholder symbol.
        /// </summary>
        private static bool HasCompletePileGeometry(SubstructureItem subItem) {
            if (subItem.PileTipElevation == "")
                return false;

            if (!TryParsePositiveDouble(subItem.PileWidth, out var pileWidth))
                return false;
            if (!TryParsePositiveInt(subItem.PileNumber, out var pileCount))
                return false;
            if (!TryParseNonNegativeDouble(subItem.PileSpacing, out var spacing))
                return false;

            return pileCount == 1 || spacing > 0;
        }

        /// <summary>
        /// Accepts whole numbers directly. Otherwise it parses a finite double greater than 0 and
        /// no larger than int.MaxValue, and truncates it. "2.7" yields 2, while "0.5" truncates to
        /// 0 and is rejected.
        /// </summary>
        private static bool TryParsePositiveInt(string text, out int value) {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            if (int.TryParse(text.Trim(), out value))
                return value > 0;

            if (!double.TryParse(text.Trim(), out var doubleValue) || double.IsNaN(doubleValue) ||
                double.IsInfinity(doubleValue) || doubleValue <= 0 || doubleValue > int.MaxValue) {
                return false;
            }

            value = (int)doubleValue;
            return value > 0;
        }

        private static bool TryParsePositiveDouble(string text, out double value) {
            return TryParseDouble(text, out value) && value > 0;
        }

        private static bool TryParseNonNegativeDouble(string text, out double value) {
            return TryParseDouble(text, out value) && value >= 0;
        }

        /// <summary>
        /// Empty or whitespace text, NaN and infinity all fail, and value is left at 0 in the first
        /// two cases.
        /// </summary>
        private static bool TryParseDouble(string text, out double value) {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            return double.TryParse(text.Trim(), out value) && !double.IsNaN(value) &&
                   !double.IsInfinity(value);
        }

        /// <summary>
        /// Widens the shared MinY and MaxY elevation bounds with this item's footing, seal and pile
        /// tip values. Each part is considered only when its text is not empty.
        /// </summary>
        private void FindMaxItemHeight(SubstructureItem subItem) {

            if (subItem.FootingBottomElevation != "") {
                var FootingBottomElevation = Convert.ToDouble(subItem.FootingBottomElevation);
                var FootingTopElevation = Convert.ToDouble(subItem.FootingTopElevation);

                MinY = FootingBottomElevation < MinY ? FootingBottomElevation : MinY;
                MaxY = FootingTopElevation > MaxY ? FootingTopElevation : MaxY;
            }

            if (subItem.TremieSealBottomElevation != "") {

                var FootingTopElevation = Convert.ToDouble(subItem.FootingTopElevation);
                var TremieSealBottomElevation = Convert.ToDouble(subItem.TremieSealBottomElevation);

                MinY = TremieSealBottomElevation < MinY ? TremieSealBottomElevation : MinY;
                MaxY = FootingTopElevation > MaxY ? FootingTopElevation : MaxY;

            }

            if (subItem.PileTipElevation == "")
                return;

            var PileTipElevation = Convert.ToDouble(subItem.PileTipElevation);

            // The pile tip can extend either bound, and it is the last value checked.
            MinY = PileTipElevation < MinY ? PileTipElevation : MinY;
            MaxY = PileTipElevation > MaxY ? PileTipElevation : MaxY;
        }

        /// <summary>
        /// Returns the widest horizontal extent among the column top, column bottom, footing and
        /// pile group, starting from 0. Fields that are not finite numbers are ignored.
        /// </summary>
        private static double FindMaxItemWidth(SubstructureItem subItem) {
            double width = 0;
            if (TryParseFiniteDouble(subItem.ColumnTopWidth, out var columnTopWidth))
                width = columnTopWidth > width ? columnTopWidth : width;

            if (TryParseFiniteDouble(subItem.ColumnBottomWidth, out var columnBottomWidth))
                width = columnBottomWidth > width ? columnBottomWidth : width;

            if (TryParseFiniteDouble(subItem.FootingWidth, out var footingWidth))
                width = footingWidth > width ? footingWidth : width;

            if (subItem.PileSpacing != "" && subItem.PileWidth != "" && subItem.PileNumber != "") {

                // The pile group width is taken as width times count plus spacing times (count -
                // 1). For example width 1, count 3 and spacing 4 give 3 + 8 = 11.
                var pileWidth = Convert.ToDouble(subItem.PileWidth) * Convert.ToDouble(subItem.PileNumber) + Convert.ToDouble(subItem.PileSpacing) * (Convert.ToDouble(subItem.PileNumber) - 1);
                width = pileWidth > width ? pileWidth : width;
            }

            return width;
        }

        /// <summary>
        /// Like TryParseDouble, except that it does not trim or reject empty text beforehand. Any
        /// parse failure leaves result at 0.
        /// </summary>
        internal static bool TryParseFiniteDouble(string value, out double result) {
            if (double.TryParse(value, out result))
                return !double.IsNaN(result) && !double.IsInfinity(result);

            result = 0;
            return false;
        }



        /// <summary>
        /// Intersects the two infinite lines through s1-e1 and s2-e2, not the segments. Each line
        /// is written as A*x + B*y = C and solved by Cramer's rule. Parallel or coincident lines
        /// make the denominator 0, and the result is then (NaN, NaN).
        /// </summary>
        private static PointF FindIntersection(PointF s1, PointF e1, PointF s2, PointF e2) {
            var A1 = e1.Y - s1.Y;
            var B1 = s1.X - e1.X;
            var C1 = A1 * s1.X + B1 * s1.Y;

            var A2 = e2.Y - s2.Y;
            var B2 = s2.X - e2.X;
            var C2 = A2 * s2.X + B2 * s2.Y;

            var denominator = A1 * B2 - A2 * B1;

            return denominator == 0
                ? new PointF(float.NaN, float.NaN)
                : new PointF((B2 * C1 - B1 * C2) / denominator, (A1 * C2 - A2 * C1) / denominator);
        }

        /// <summary>
        /// Set while a mouse button is down and cleared on mouse up.
        /// </summary>
        public bool MouseD { get; set; }
        public bool MouseR { get; set; }
        public bool MouseM { get; set; }
        public bool Freeze { get; set; }
        /// <summary>
        /// The panel the handlers act on. It is reassigned to chartPanel before each move and down
        /// event is forwarded.
        /// </summary>
        public Panel Panel { get; set; }
        public bool Hydraulics { get; set; }


        private void chartPanel_MouseMove(object sender, MouseEventArgs e) {
            Panel = chartPanel;
            MouseMoving(e);
        }

        private void chartPanel_MouseDown(object sender, MouseEventArgs e) {
            Panel = chartPanel;
            MouseDwn(e);
        }

        /// <summary>
        /// Ends a drag. If a zoom box was being drawn, the window that ZoomBox stored in NewWindow
        /// is applied here.
        /// </summary>
        private void chartPanel_MouseUp(object sender, MouseEventArgs e) {
            MouseD = false;

            if (Zoom) {
                Zoom = false;
                CreateNewWindow(NewWindow);
            }

            Cursor = DefaultCursor;
        }

        /// <summary>
        /// Wheel input is handled in a fixed order, and the first active mode consumes it: frozen
        /// chart, comment entry, line drawing, rock placement, then resizing of the selected
        /// annotation. Only when none applies does the wheel zoom the chart about the mouse. One
        /// notch of 120 gives steps of 3 for text sizes, 3 or 1 for line widths, and 0.6 for rock
        /// sizes.
        /// </summary>
        private void chartPanel_MouseWheel(object sender, MouseEventArgs e) {

            if (Freeze)
                return;

            if (Comments) {

                var pe = new PaintEventArgs(chartPanel.CreateGraphics(), chartPanel.ClientRectangle);
                var g = pe.Graphics;

                // The new comment font size is clamped to 4 through 40, for example 12 + 120/40 =
                // 15. The bitmap is updated before the size changes, and the typed words are
                // redrawn at CurMouse as a preview.
                var height = Convert.ToInt16(CommentFont.Size);
                var dHeight = e.Delta / 40;
                NewFontHeight = height + dHeight;

                if (NewFontHeight > 40) {
                    NewFontHeight = 40;
                } else if (NewFontHeight < 4) {
                    NewFontHeight = 4;
                }

                UpdateBitMap();
                FontSize = NewFontHeight;
                CommentFont = new Font(FontFamily.GenericSansSerif, (float)FontSize, FontStyle.Regular);
                chartPanel.Refresh();
                g.DrawString(Words, CommentFont, TextBrush, CurMouse);
                g.Dispose();
                return;
            }

            if (Lines) {
                var oldSize = LineSize;
                var dHeight = e.Delta / 40;
                NewLineSize = oldSize + dHeight;

                if (NewLineSize > 6) {
                    NewLineSize = 6;
                } else if (NewLineSize < 1) {
                    NewLineSize = 1;
                }

                UpdateBitMap();
                LineSize = NewLineSize;
                chartPanel.Refresh();
                return;

            }
            if (Rocks) {
                var oldSize = RockSize;
                // The delta is converted to double before dividing, so a notch changes the rock
                // size by 0.6 instead of truncating to 0. The result is kept between 0.3 and 6.
                var dHeight = Convert.ToDouble(e.Delta) / 200;
                NewRockSize = oldSize + dHeight;

                if (NewRockSize > 6) {
                    NewRockSize = 6;
                } else if (NewRockSize < 0.3) {
                    NewRockSize = 0.3;
                }

                RockSize = NewRockSize;
                chartPanel.Refresh();
                return;

            }

            if (ActiveAnnotation?.Type == "Comment" || ActiveAnnotation?.Type == "Bridge Label") {
                ActiveAnnotation.Size += e.Delta / 40;
                var newh = ActiveAnnotation.Size;

                if (newh > 40) ActiveAnnotation.Size = 40;
                else if (newh < 4) ActiveAnnotation.Size = 4;

                chartPanel.Refresh();
                return;
            }


            if (ActiveAnnotation?.Type == "Line") {

                // The selected line's width moves by one per notch, within 1 to 6. It is copied to
                // LineSize so the next line drawn uses the same width.
                ActiveAnnotation.Size += e.Delta / 120;

                if (ActiveAnnotation.Size > 6) ActiveAnnotation.Size = 6;
                else if (ActiveAnnotation.Size < 1) ActiveAnnotation.Size = 1;

                LineSize = ActiveAnnotation.Size;

                chartPanel.Refresh();
                return;

            }

            if (ActiveAnnotation?.Type == "Rock") {
                ActiveAnnotation.Size += Convert.ToDouble(e.Delta) / 200;

                if (ActiveAnnotation.Size > 6) ActiveAnnotation.Size = 6;
                else if (ActiveAnnotation.Size < 0.3) ActiveAnnotation.Size = 0.3;

                RockSize = ActiveAnnotation.Size;

                chartPanel.Refresh();
                return;
            }

            CurMouse = e.Location;

            // wx and wy are the mouse position as a fraction of the plot, 0 at the left or bottom
            // edge. They split each zoom step between opposite trims, so the point under the
            // cursor stays roughly fixed.
            var wx = (CurMouse.X - MinP.X) / (MaxP.X - MinP.X);
            var wy = (MinP.Y - CurMouse.Y) / (MinP.Y - MaxP.Y);

            var delta = e.Delta;

            // Integer division makes a 120 notch give dy = 2. The total station step of 20/Xscale
            // is then shared: with wx = 0.25, a quarter goes to the left trim WBuffer[0] and three
            // quarters to the right trim WBuffer[1]. dx is scaled by Aspect and applied to the
            // elevation trims.
            var dx = delta / 50 / Aspect;
            var dy = delta / 50;

            WBuffer[0] += wx * (dy) * 10 / (float)Xscale;
            WBuffer[1] += (1 - wx) * (dy) * 10 / (float)Xscale;
            WBuffer[2] += (float)(wy * (dx) * 10 / (float)Xscale);
            WBuffer[3] += (float)((1 - wy) * (dx) * 10 / (float)Xscale);

            var Domain = DetermineDomain();
            var Range = DetermineRange();

            // If the step would shrink the view to 10 or fewer station units or to 1 or less of
            // elevation, the same amounts are subtracted again, so zooming stops at that size.
            if (Domain <= 10 || Range <= 1) {
                WBuffer[0] -= wx * (dy) * 10 / (float)Xscale;
                WBuffer[1] -= (1 - wx) * (dy) * 10 / (float)Xscale;
                WBuffer[2] -= (float)(wy * (dx) * 10 / (float)Xscale);
                WBuffer[3] -= (float)((1 - wy) * (dx) * 10 / (float)Xscale);
            }

            chartPanel.Refresh();
            Refresh();
        }
        /// <summary>
        /// Ctrl+Z removes the most recent annotation.
        /// </summary>
        private void chartPanel_KeyDown(object sender, KeyEventArgs e) {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Z) {
                UndoLastAnnotation();
            }
        }

        /// <summary>
        /// Escape (27) leaves whichever mode is active, and each mode returns early so a key
        /// affects only one mode. In comment mode, letters, digits and a fixed set of symbols are
        /// appended to Words, Enter appends "\n\r", and backspace (8) or a null character removes
        /// the last character. The text is then drawn straight onto the panel.
        /// </summary>
        private void chartPanel_KeyPress(object sender, KeyPressEventArgs e) {

            if (Mannings) {
                if (e.KeyChar == 27) {
                    Mannings = false;
                    return;
                }
            }

            if (Comments) {
                var pe = new PaintEventArgs(chartPanel.CreateGraphics(), chartPanel.ClientRectangle);
                var g = pe.Graphics;
                Refresh();
                var c = e.KeyChar;

                if (e.KeyChar == 27) {
                    Comments = false;

                    chartStatusLabel.Text = "";
                    chartStatusStrip.Refresh();

                } else {
                    if (char.IsLetterOrDigit(c)) {
                        Words += c;
                    } else if (e.KeyChar == ' ') {
                        Words += " ";
                    } else if (e.KeyChar == '\r') {
                        Words += "\n\r";
                    } else if (e.KeyChar == '(') {
                        Words += "(";
                    } else if (e.KeyChar == ')') {
                        Words += ")";
                    } else if (e.KeyChar == '+') {
                        Words += "+";
                    } else if (e.KeyChar == '-') {
                        Words += "-";
                    } else if (e.KeyChar == '.') {
                        Words += ".";
                    } else if (e.KeyChar == '/') {
                        Words += "/";
                    } else if (e.KeyChar == ':') {
                        Words += ":";
                    } else if (e.KeyChar == ';') {
                        Words += ";";
                    } else if (e.KeyChar == '=') {
                        Words += "=";
                    } else if (e.KeyChar == '\\') {
                        Words += "\\";
                    } else if (e.KeyChar == 0 || e.KeyChar == 8) {
                        if (Words.Length > 0) {
                            Words = Words.Substring(0, Words.Length - 1);
                        }

                    }

                    using (var CommentFont2 = new Font(FontFamily.GenericSansSerif, (float)FontSize, FontStyle.Regular))
                        g.DrawString(Words, CommentFont2, TextBrush, CurMouse);
                    g.Dispose();
                    return;

                }

                g.Dispose();
                return;
            }

            // While an annotation is selected, 'r' switches to rotating it and 'm' back to moving
            // it.
            if (SelectAnnotationFlag) {
                if (e.KeyChar == 'r') {
                    RotationFlag = true;
                } else if (e.KeyChar == 'm') {
                    RotationFlag = false;
                } else if (e.KeyChar == 27) {
                    SelectAnnotationFlag = false;
                    RotationFlag = false;
                }

                return;
            }

            if (Lines) {
                if (e.KeyChar == 27) {
                    Lines = false;
                    AnnotationPtNo = 1;
                    TempLine = false;
                    Refresh();
                }
                return;
            }
            if (Rocks) {
                if (e.KeyChar == 27) {
                    Rocks = false;
                    AnnotationPtNo = 1;
                    TempLine = false;
                    Refresh();
                }
                return;
            }

            if (Shp) {
                if (e.KeyChar == 27) {
                    Shp = false;
                    Circ = false;
                    Rect = false;
                    AnnotationPtNo = 1;
                    TempLine = false;
                    Refresh();
                }
                return;
            }

            if (Penn) {
                if (e.KeyChar == 27) {
                    Penn = false;
                    AnnotationPtNo = 1;
                    TempLine = false;
                    Refresh();
                }
                return;
            }

            if (!Poly) return;

            // Escape during polygon drawing also discards the polygon in progress, the last entry
            // of AnnotationPolygonList, once its first vertex has been clicked.
            if (e.KeyChar == 27) {
                Poly = false;
                AnnotationPtNo = 1;
                TempLine = false;
                if (PolyActive) AnnotationPolygonList.RemoveAt(AnnotationPolygonList.Count - 1);
                PolyActive = false;
                Refresh();
            }
        }

        /// <summary>
        /// Gives every roughness segment a semi-transparent color (alpha 100) between SaddleBrown
        /// and SandyBrown, scaled linearly by its n value. The largest n gets SaddleBrown and the
        /// smallest gets SandyBrown. When all n values are equal, every segment gets the midpoint
        /// color, which also avoids dividing by zero.
        /// </summary>
        private void Gradient() {
            if (Mannings || ActiveSection.Hydraulic.NList.Count == 0) {
                return;
            }

            var c1 = Color.SaddleBrown;
            var c2 = Color.SandyBrown;

            var minn = ActiveSection.Hydraulic.NList.Min(i => i.Value);
            var maxn = ActiveSection.Hydraulic.NList.Max(i => i.Value);

            var del = maxn - minn;

            var r1 = c1.R;
            var r2 = c2.R;

            var b1 = c1.B;
            var b2 = c2.B;

            var g1 = c1.G;
            var g2 = c2.G;

            int r, b, g;

            if (del == 0) {
                foreach (var item in ActiveSection.Hydraulic.NList) {
                    r = (r1 + r2) / 2;
                    g = (g1 + g2) / 2;
                    b = (b1 + b2) / 2;

                    item.Roughness = Color.FromArgb(100, r, g, b);
                }
            } else {
                foreach (var item in ActiveSection.Hydraulic.NList) {
                    var dif = maxn - item.Value;

                    // dif/del is 0 at the largest n and 1 at the smallest. For example, n halfway
                    // between the two gives each channel halfway between c1 and c2.
                    r = r1 + (int)((r2 - r1) * dif / del);
                    g = g1 + (int)((g2 - g1) * dif / del);
                    b = b1 + (int)((b2 - b1) * dif / del);

                    item.Roughness = Color.FromArgb(100, r, g, b);
                }
            }

            return;
        }

        /// <summary>
        /// Converts the drag from OldMouse to the current point into stations and elevations, and
        /// stores them in NewWindow for MouseUp to apply. A translucent box is drawn directly on
        /// the panel. The Refresh call first erases the box drawn on the previous move.
        /// </summary>
        private void ZoomBox(MouseEventArgs e) {
            var minpnt = OldMouse;
            var maxpnt = e.Location;

            var minsta = FindMouseStation(minpnt);
            var maxsta = FindMouseStation(maxpnt);
            var minel = FindMouseElevation(minpnt);
            var maxel = FindMouseElevation(maxpnt);

            Refresh();
            NewWindow = new[] { minsta, maxsta, minel, maxel };
            using (var g = new PaintEventArgs(chartPanel.CreateGraphics(), chartPanel.ClientRectangle).Graphics) {
                PointF[] box = { minpnt, new PointF(maxpnt.X, minpnt.Y), maxpnt, new PointF(minpnt.X, maxpnt.Y) };
                g.DrawPolygon(Pens.Black, box);
                g.FillPolygon(new SolidBrush(Color.FromArgb(10, Color.Black)), box);
            }

        }

        /// <summary>
        /// Turns a window of {start station, end station, elevation at the drag start, elevation at
        /// the drag end} into trims. WBuffer[0] and WBuffer[1] cut stations from the left and right
        /// of the full domain, and WBuffer[2] and WBuffer[3] cut elevations, less YBuffer. The
        /// domain and range are read after WBuffer has been replaced with zeros.
        /// </summary>
        public void CreateNewWindow(IReadOnlyList<double> window) {
            WBuffer = new float[4];

            var domain = DetermineDomain();
            var range = DetermineRange();

            WBuffer[0] = (float)(window[0] - MinS);
            WBuffer[1] = (float)(MinS + domain - window[1]);
            WBuffer[2] = (float)(window[3] - MinE - YBuffer);
            WBuffer[3] = (float)(MinE + range - window[2] - YBuffer);

            Refresh();
        }

        /// <summary>
        /// Pans by the pixel distance moved since the last event, converted to chart units with
        /// Xscale and Yscale. Y is added rather than subtracted because screen y grows downward.
        /// OldMouse is updated so each event applies only its own step.
        /// </summary>
        private void MoveWindow(MouseEventArgs e) {
            XOffset -= (float)((e.X - OldMouse.X) / Xscale);
            YOffset += (float)((e.Y - OldMouse.Y) / Yscale);

            OldMouse = e.Location;

            Refresh();
        }

        /// <summary>
        /// Draws the cursor tracer. In overbank mode it draws only an arrow from the ground at the
        /// mouse station up to the plot top, and only between the section's first and last
        /// stations. Otherwise it draws a vertical line with the station label, gathers deck,
        /// soffit and ground elevations at that station, and draws them in a legend box. Each
        /// traceRect entry is [elevation, pixel y, color]; each traceString entry is [name,
        /// elevation, y offset, x offset, color].
        /// </summary>
        private void Tracer(Graphics g) {

            var pen = Pens.Black;
            var sta = FindMouseStation(CurMouse);
            var trace = Brease.FormatStationString(Math.Round(sta, 1).ToString());

            if (Mannings) {
                // In roughness mode nothing is traced while any roughness segment ends past the
                // mouse station.
                if (ActiveSection.Hydraulic.NList.Any(i => i.EndSta > sta)) return;
            }

            List<List<object>> traceRect, traceString;

            if (OverLeft || OverRight) {

                var wpen = new Pen(Brushes.Black, (float)LineSize);
                AdjustableArrowCap wBlueArrow = new(5, 5);
                wpen.CustomStartCap = wBlueArrow;

                var curEL = FindStationElevation(ActiveSection, FindMouseStation(CurMouse));
                var curP = P(sta, curEL);
                var curB = P(sta, 0);
                if (sta > ActiveSection.Data.Min(a => a.Station) &&
                    sta < ActiveSection.Data.Max(a => a.Station)) {
                    g.DrawLine(pen, curB.X, curP.Y, curB.X, MaxP.Y);
                    g.DrawLine(wpen, curB.X, curP.Y, curB.X, MaxP.Y);
                }

                return;
            } else {
                g.DrawLine(pen, CurMouse.X, MinP.Y, CurMouse.X, MaxP.Y);
                g.DrawString(trace, DefaultFont, TextBrush, CurMouse.X, MaxP.Y);
                traceRect = new List<List<object>>();
                traceString = new List<List<object>>();
            }

            var stationtoshow = 1;

            // The deck and soffit come from BridgePolygon, read as points running left to right
            // along the deck and then back along the soffit. If the mouse is outside the polygon's
            // horizontal extent, the method returns before any legend is drawn.
            if (SuperVisible && !Mannings)

            {
                var x = CurMouse.X;
                var p = 0;

                //Get Y values of bridge deck top and bottom.

                if (x > BridgePolygon.Select(p => p.X).Max() || x < BridgePolygon.Select(p => p.X).Min()) {
                    return;
                }

                // The first walk stops at the first deck point right of x, and its y is used as
                // the deck without interpolation. The second walk continues to the first return
                // point left of x, which lies on the soffit.
                while (BridgePolygon[p].X <= x) {
                    p++;
                }

                var ydeck = BridgePolygon[p].Y;

                while (BridgePolygon[p].X >= x) {
                    p++;
                }

                var ysoffit = BridgePolygon[p].Y;

                var slope = (BridgePolygon[p].Y - BridgePolygon[p - 1].Y) /
                            (BridgePolygon[p].X - BridgePolygon[p - 1].X);

                // Interpolates the soffit between that point and the one before it, so the soffit
                // value is exact at x even where it slopes.
                ysoffit += slope * (CurMouse.X - BridgePolygon[p].X);


                traceRect.Add(new List<object> {
                    FindMouseElevation(new PointF(x, ydeck)),
                    (int)ydeck,
                    SuperColor
                });

                traceRect.Add(new List<object> {
                    FindMouseElevation(new PointF(x, ysoffit)),
                    (int)ysoffit,
                    SuperColor
                });

                // Legend rows are 15 pixels apart, so Deck is at 15, Soffit at 30, and cross
                // sections follow from there.
                traceString.Add(new List<object> {
                    "Deck",
                    (float)FindMouseElevation(new PointF(x, ydeck)),
                    15 * stationtoshow++,
                    0,
                    SuperColor
                });

                traceString.Add(new List<object> {
                    "Soffit",
                    (float)FindMouseElevation(new PointF(x, ysoffit)),
                    15 * stationtoshow++,
                    0,
                    SuperColor
                });

            }


            foreach (var item in XSectionList) {
                if (Mannings || OverLeft || OverRight) {
                    break;
                }

                if (!item.Visible) continue;

                var dataList = item.Data;

                // Points are sorted by station. The index search finds the last point at or left
                // of the mouse. The mouse station
                // must lie inside the section: nothing is added before the first point or at or
                // after the last one.
                var data = dataList.OrderBy(i => Convert.ToDouble(i.Station)).ToList();

                var index = data.FindLastIndex(x => Convert.ToDouble(x.Station) <= sta);
                var nextIndex = index == data.Count - 1 ? -1 : index + 1;

                if (nextIndex == -1) continue;
                if (index == -1) continue;

                double sta1;

                double el1;
                double el2;
                double sta2;
                // Skips forward past points with the same station, such as vertical walls, so the
                // slope never divides by zero. If the end of the list is reached first, the slope
                // falls back to 0.
                do {
                    el1 = Convert.ToDouble(data[index].Elevation);
                    el2 = Convert.ToDouble(data[nextIndex].Elevation);
                    sta1 = Convert.ToDouble(data[index].Station);
                    sta2 = Convert.ToDouble(data[nextIndex].Station);
                } while (Equals(sta1, sta2) && ++nextIndex < data.Count);

                var slope1 = Equals(sta1, sta2) ? 0 : (el2 - el1) / (sta2 - sta1);

                // Linear interpolation: stations 100 and 110 at elevations 10 and 12 give a slope
                // of 0.2, so a mouse station of 105 shows elevation 11.
                el1 += slope1 * (sta - sta1);

                traceRect.Add(new List<object> {
                    el1, Convert.ToInt32(P(0, el1).Y), item.Color
                });

                traceString.Add(new List<object> {
                    item.Name, (float)el1, 15 * stationtoshow, 0, item.Color
                });

                stationtoshow++;
            }

            // The box height allows 15 pixels per row plus 20 for the station header. The width is
            // the widest "name : elevation" text plus 6.
            var rheight = 15 * traceString.Count + 20;
            var width = 0;
            foreach (var item in traceString) {
                var w = (int)g.MeasureString($"{item[0]} : {item[1]:0.0}", DefaultFont).Width;
                width = w > width ? w : width;
            }

            width += 6;

            // The box sits 20 pixels right of the cursor, or flips to its left within 25 pixels of
            // the plot's right edge. Near the bottom of the plot it is moved up so it stays
            // inside.
            var x1 = CurMouse.X > MaxP.X - width - 25 ? CurMouse.X - width - 10 : CurMouse.X + 20;
            var y1 = CurMouse.Y > MinP.Y - rheight - 10 ? (int)MinP.Y - rheight : CurMouse.Y + 10;

            using (var path = RoundedRect(new Rectangle(x1 - 6, y1 - 10, width, 15 * traceString.Count + 20), 5))
            using (var fill = new SolidBrush(Color.FromArgb(200, BackColor)))
            {
                g.DrawPath(pen, path);
                g.FillPath(fill, path);
            }

            g.DrawString(trace, DefaultFont, TextBrush, x1, y1 - 5);


            foreach (var item in traceRect) {
                DrawTraceRect(g, (double)item[0], (int)item[1], (Color)item[2]);
            }

            foreach (var item in traceString) {
                DrawTraceLegendRect(g, (string)item[0], (float)item[1], (int)item[2] + y1, (int)item[3] + x1, (Color)item[4]);
            }

        }


    }

}

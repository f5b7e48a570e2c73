/*
 * Handles chart mouse input and the drawing helpers behind it, and converts between data space
 * (station, elevation) and panel pixels. MouseDwn picks an action from the active mode flags:
 * start an annotation, add a polygon vertex, place an overbank marker or a roughness zone, or open
 * a text box to edit an n value. MouseMoving then drags, pans, zooms or repaints while the button
 * is held. Both share CurMouse, MouseD and Freeze with the rest of the class. P, FindMouseStation
 * and FindMouseElevation share MinS, MinE, Xscale and Yscale, so each one undoes the other's
 * mapping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public sealed partial class Chart
    {

        #region Mouse Boxes

        /// <summary>
        /// Draw mouse square cursor.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="el"></param>
        /// <param name="p"></param>
        /// <param name="c"></param>
        private void DrawTraceRect(Graphics g, double el, int p, Color c)
        {

            // The 6 by 6 square is centred on the mouse's X pixel and the given Y pixel p, so the
            // marker follows the cursor horizontally and sits on the traced value vertically.
            Rectangle r = new Rectangle(CurMouse.X - 3, p - 3, 6, 6);
            using (Pen pen = new Pen(Color.Black))
            using (SolidBrush brush = new SolidBrush(c))
            {
                g.DrawRectangle(pen, r);
                g.FillRectangle(brush, r);
            }
        }
        /// <summary>
        /// Desc.: Draws outline and text in legend.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="date"></param>
        /// <param name="el">elevation (dep var)</param>
        /// <param name="p"></param>
        /// <param name="c"></param>
        /// <param name="x"></param>
        private void DrawTraceLegendRect(Graphics g, String date, double el, int p, int x, Color c)
        {
            Rectangle r = new Rectangle(x - 3, p - 3, 6, 6);
            using (Pen pen = new Pen(Color.Black))
            using (SolidBrush brush = new SolidBrush(c))
            {
                g.DrawRectangle(pen, r);
                g.FillRectangle(brush, r);
            }
            // The legend reads "label : elevation" with one decimal, so an elevation of 12.345
            // shows as 12.3.
            string s = string.Format("{0} : {1:0.0}", date, el);
            // The text starts at the square's right edge and 3 pixels above its top, which lines
            // it up roughly with the marker.
            g.DrawString(s, Control.DefaultFont, TextBrush, r.Right, r.Y - 3);
        }

        #endregion
        #region Shapes

        /// <summary>
        /// Returns a GraphicsPath for a rectangle.
        /// </summary>
        /// <param name="bounds"></param>
        /// <param name="radius"></param>
        /// <returns>Returns the path of the rectangle.</returns>
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            // Each corner arc is drawn inside a square of side 2 × radius. With radius 5, a 10 by
            // 10 box is moved to each corner in turn.
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            // A zero radius would give degenerate arcs, so a plain rectangle path is returned.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc
            path.AddArc(arc, 180, 90);

            // top right arc
            arc.X = bounds.Right - diameter;
            // The arc box keeps its Y and only moves across; each later corner changes one
            // coordinate. This walks clockwise from top left to bottom left.
            path.AddArc(arc, 270, 90);

            // bottom right arc
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            // CloseFigure joins the last arc back to the first, and GDI+ fills in the straight
            // sides between the arcs.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Add station and elevation to tempLine list for Polyline, Pencil, Lines, Circles, and Rectangles.
        /// </summary>
        /// <param name="e"> mouse location event </param>
        public void MouseMoving(MouseEventArgs e)
        {
            // While Freeze is set, for example while an n value box is waiting for input, mouse
            // moves are ignored.
            if (Freeze) return;
            if (Comments) return;


            CurMouse = e.Location;
            // Dragging with the button down moves the selected annotation. Comments and labels
            // have their own mover, and the shape types share MoveLine.
            if (ActiveAnnotation != null && MouseD)
            {
                switch (ActiveAnnotation.Type)
                {
                    case "Comment":
                    case "Bridge Label":
                        MoveCommentsAndLabels();
                        break;
                }

                switch (ActiveAnnotation.Type)
                {
                    case "Line":
                    case "Rock":
                    case "Circle":
                    case "Rectangle":
                        MoveLine();
                        break;
                }
            }
            else
            {
                //// The "Delete Annotation" choice should not be available when there aren't any annotations selected.
                if (ActiveAnnotation == null && ActivePencilAnnotation == null && ActivePolygonAnnotation == null
                    && ContextMenuStrip.Items.Count > 2)
                    ContextMenuStrip.Items.RemoveAt(2);

                //// Looks for selectable items.
                if (AnnotationList.Count != 0 && SelectAnnotationFlag)
                {
                    Refresh();
                }


                // For line, circle, rectangle and rock modes a repaint is enough, because the
                // rubber-band preview is drawn from CurMouse during painting.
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
                    Refresh();
                    // Pencil mode records a freehand point in data units on every move while the
                    // button is held. Points go to the newest pencil annotation, which
                    // CreatePencil started on mouse down.
                    AnnotationPencilList.Last().Stations.Add(FindMouseStation(e.Location));
                    AnnotationPencilList.Last().Elevations.Add(FindMouseElevation(e.Location));
                }
                else if (Poly && TempLine)
                {

                    Refresh();
                    // TestSnapping returns X = -1 when no snap target is near. Otherwise the
                    // preview end jumps to the snap point, so the polygon can be closed exactly.
                    PointF test = TestSnapping();
                    if (test.X != -1)
                    {
                        SnappableMouse = new Point((int)test.X, (int) test.Y);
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
                    // In the n value and overbank modes, moving the mouse turns on the trace
                    // display and clears MouseD, so a held button is not read as a pan.
                    if (Mannings && ActiveSection != null)
                    {
                        Refresh();
                        AddNValues();
                        Trace = true;
                        MouseD = false;
                    }

                    if ((OverLeft || OverRight) && ActiveSection != null)
                    {
                        Refresh();
                        MouseD = false;
                        Trace = true;
                    }

                    // With an infinite vertical scale the pixel conversions can't give usable
                    // elevations, so zoom and pan are skipped.
                    if (double.IsPositiveInfinity(Yscale)) return;

                    // Dragging in zoom mode draws a zoom box. Dragging otherwise, when not
                    // rotating, pans the view and shows the hand cursor.
                    if (Zoom && MouseD)
                        ZoomBox(e);
                    else if (MouseD && !RotationFlag)
                    {
                        MoveWindow(e);
                        Cursor = Cursors.Hand;
                        Refresh();
                    }
                    else
                    {
                        // With no button held, the panel is repainted only when tracing is on, to
                        // avoid constant redraws.
                        if (!Trace) return;
                        Panel.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Explores what type of action user wants to do by mouse down: adding a line, zoombox, next xs, etc.
        /// </summary>
        /// <param name="e"></param>
        public void MouseDwn(MouseEventArgs e)
        {
            // A right click only works on the hydraulics panel. It opens an in-place box for
            // editing the n value of the roughness zone under the cursor.
            if (e.Button == MouseButtons.Right)
            {
                if (Panel.Name != "hydraulicsPanel") return;
                IndexMan = GetClickedManningIndex(e.Location);
                if (IndexMan == -1) return;
                // Any earlier edit box is removed first, so at most one box named "nValueUpd"
                // exists. Both handlers find the box by that name.
                foreach (Control c in Panel.Controls)
                {
                    if (c.Name == "nValueUpd") 
                    {
                        Panel.Controls.Remove(c);
                    }
                }
                TextBox _t = new TextBox { Name = "nValueUpd", Location = new Point(e.Location.X, e.Location.Y), Size = new Size(50, 20), Text = ActiveSection.Hydraulic.NList[IndexMan].Value.ToString() };

                TextBox t = _t;
                // Update nValue key down event = UpdateManningKeyDown.
                t.LostFocus += DeleteUpdateManningBox;
                // Losing focus throws the box away without saving. Only Enter in
                // UpdateManningKeyDown commits the value.
                t.KeyPress += new KeyPressEventHandler(UpdateManningKeyDown);
                t.SelectAll();
                Panel.Controls.Add(t);
                t.Focus();
                Refresh();
                MouseD = false;
            }
            else
            {

                if (Freeze) return;

                // OldMouse holds the press point, which the drag handlers need as the start of a
                // pan or zoom box.
                OldMouse = e.Location;
                MouseD = true;
                MouseR = false;

                Panel.Focus();

                // Only one mode acts per click. They are checked in this order: comments, lines,
                // rocks, shapes, pencil, polygon, left overbank, right overbank, n values.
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
                    // The first click starts a new polygon with one vertex. Each later click adds
                    // a vertex at the mouse, or at the polygon's first vertex when snapping
                    // succeeds.
                    if (!PolyActive)
                    {
                        SnappableMouse = CurMouse = e.Location;
                        CreatePolygon(e);
                        PolyActive = true;
                    }
                    else if (PolyActive)
                    {
                        Refresh();
                        PointF test = TestSnapping();
                        if (test.X != -1)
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

                    // The polygon is finished when the last station equals the first and there are
                    // more than two vertices. This normally happens when a click snaps back to the
                    // start. Finishing leaves polygon mode and stores the polygon with the drawn
                    // annotations.
                    if (AnnotationPolygonList.Last().Stations.Last() == AnnotationPolygonList.Last().Stations.First()
                    & AnnotationPolygonList.Last().Stations.Count > 2 & PolyActive)
                    {
                        PolyActive = false;
                        Poly = false;
                        TempLine = false;

                        DrawnAnnotations.Add(AnnotationPolygonList.Last());
                    }

                }
                else if (OverLeft && ActiveSection != null)
                {
                    // Overbank modes place one marker and then switch off. n value mode stays on,
                    // so several zones can be added in a row.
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
        ///  On lost focus of nValueBox, delete the box.
        /// </summary>
        /// <param name="sender"> Event sender </param>
        /// <param name="e"> Event arguments </param>
        private void DeleteUpdateManningBox(object sender, EventArgs e)
        {
            // The same name search as in MouseDwn removes the n value edit box once it loses
            // focus.
            foreach (Control c in Panel.Controls)
            {
                if (c.Name == "nValueUpd")
                {
                    Panel.Controls.Remove(c);
                }
            }
        }

        /// <summary>
        /// On Enter key of "nValue" text box, retrieve the input and do the necessary functions, etc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateManningKeyDown(object sender, KeyPressEventArgs e)
        {
            // A fresh TextBox is a fallback that is replaced by the panel's "nValueUpd" box when
            // that box exists.
            TextBox nBox = new TextBox();
            foreach (Control b in Panel.Controls)
            {
                if (b is TextBox && b.Name == "nValueUpd") nBox = (TextBox)b;
            }
            // Character 13 is the carriage return sent by the Enter key. Other keys are left for
            // normal typing.
            if (e.KeyChar == 13)
            {
                double value = 0;
                if (double.TryParse(nBox.Text, out value))
                {
                    // Values outside the open range 0.01 to 0.30, or text that is not a number,
                    // show a message and return. The box stays open so the user can try again.
                    if (value > 0.01 && value < 0.30)
                        ActiveSection.Hydraulic.NList[IndexMan].Value = Convert.ToDouble(nBox.Text);
                    else
                    {
                        MessageBox.Show(string.Format("Value should be greater than {0} and less than {1}", Constants.MinManning, Constants.MaxManning));
                        return;
                    }
                }
                else { MessageBox.Show("Value is not a number."); return; }
                Panel.Controls.Remove(nBox);
                Panel.Refresh();
            }
        }

        /// <summary>
        /// Gets the index of the n value box drawn that the curMouse is in.
        /// </summary>
        /// <param name="e">Mouse Coordinates</param>
        /// <returns>Index of the (i) n value box clicked on. Returns -1 if not found.</returns>
        private int GetClickedManningIndex(Point e)
        {
            // The test polygon is the ground profile closed down to elevation 0 at both end
            // stations. A right click counts only between the ground line and zero, not in the air
            // above the section.
            List<PointF> polyg= new List<PointF>();
            foreach (InterSectionData d in ActiveSection.Data)
            {
                polyg.Add(new PointF((float)d.Station, (float)d.Elevation));
            }
            polyg.Add(new PointF((float)ActiveSection.Data[ActiveSection.Data.Count-1].Station, 0));
            polyg.Add(new PointF((float)ActiveSection.Data[0].Station, 0));
            
            float curSta = (float)FindMouseStation(e);
            float curEl = (float)FindMouseElevation(e);
            bool test = IsPointInPolygon(polyg, new PointF(curSta, curEl));

            if (!test) return -1;

            int i = 0;
            foreach (Manning n in ActiveSection.Hydraulic.NList)
            {
                // The first zone whose stations strictly contain the mouse station wins. A click
                // exactly on a zone boundary matches no zone and returns -1.
                if (curSta > n.BegSta && curSta < n.EndSta) return i;
                i += 1;
            }
            return -1;
        }

        /// <summary>
        /// Even-odd ray casting: each edge that crosses the horizontal line through the point, left
        /// of the point, flips the result. For the square (0,0),(4,0),(4,4),(0,4) and the point
        /// (2,2), only the edge at x = 0 counts, so the result is true. The &lt; and &gt;= pair
        /// counts a vertex on that line only once.
        /// </summary>
        public static bool IsPointInPolygon(List<PointF> polygon, PointF testPoint)
        {
            bool result = false;
            int j = polygon.Count() - 1;
            for (int i = 0; i < polygon.Count(); i++)
            {
                if (polygon[i].Y < testPoint.Y && polygon[j].Y >= testPoint.Y ||
                    polygon[j].Y < testPoint.Y && polygon[i].Y >= testPoint.Y)
                {
                    if (polygon[i].X + (testPoint.Y - polygon[i].Y) /
                        (polygon[j].Y - polygon[i].Y) * (polygon[j].X - polygon[i].X) < testPoint.X)
                    {
                        result = !result;
                    }
                }
                j = i;
            }
            return result;
        }

        /// <summary>
        /// Adds overbank station markers (left or right) point at mouse position.
        /// </summary>
        /// <param name="mousePoint"> Mouse Point </param>
        /// <param name="left"> True <- Left Marker, False <- Right Marker </param>
        private void AddOverbanks(Point mousePoint, bool left)
        {
            CurMouse = mousePoint;
            // The overbank elevation is the ground elevation at the clicked station, not the mouse
            // height. FlowRateOverbanks treats an elevation of 0 as "no overbank".
            double elevation = FindStationElevation(ActiveSection, FindMouseStation(CurMouse));
            double xStation = FindMouseStation(CurMouse);

            // Clicks outside the section's station range are ignored.
            if (xStation < ActiveSection.Data.Min(a => a.Station) || xStation > ActiveSection.Data.Max(a => a.Station)) return;

            if (left)
            {
                // The left overbank spans from the first ground station to the click, and the
                // right one from the click to the last station. Setting a marker replaces any
                // earlier one on that side.
                var lob = new Overbank
                {
                    BegSta = ActiveSection.Data.First().Station,
                    EndSta = xStation,
                    EndElev = elevation
                };
                ActiveSection.Hydraulic.OLeft = lob;
            }
            else
            {
                var rob = new Overbank
                {
                    BegSta = xStation,
                    EndSta = ActiveSection.Data.Last().Station,
                    EndElev = elevation
                };
                ActiveSection.Hydraulic.ORight = rob;
            }
        }

        /// <summary>
        /// Add manning's "n" values line at mouse position.
        /// </summary>
        /// <param name="mousePoint"> Mouse Point </param>
        private void AddMannings(Point mousePoint)
        {
            CurMouse = mousePoint;
            // Zones are laid end to end. A new zone starts where the last one ended, or at the
            // first station of the first visible section when the list is empty.
            double ss = ActiveSection.Hydraulic.NList.Count <= 0 ?
                XSectionList.Find(i => i.Visible).Data.First().Station :
                ActiveSection.Hydraulic.NList.Last().EndSta;

            double se = FindMouseStation(CurMouse);
            double maxsta = XSectionList.Find(i => i.Visible).Data.Last().Station;
            
            // A click at or left of the start would make an empty or reversed zone, so it is
            // ignored.
            if (se <= ss)
            {
                MouseD = false;
                return;
            }

            // The end is clamped to the last station, so a click past the section's right edge
            // closes the final zone there.
            if (se >= maxsta)
            {
                se = maxsta;
            }

            double ee = FindStationElevation(ActiveSection, se);
            double es = FindStationElevation(ActiveSection, ss);
            var n = new Manning
            {
                BegSta = ss,
                BegEl = es,
                EndSta = se,
                EndEl = ee
            };
            ActiveSection.Hydraulic.NList.Add(n);
            // The zone is added before its value is known. Freeze blocks mouse moves and left
            // clicks while the "nValue" box waits for input.
            Freeze = true;
            TextBox _t = new TextBox { Name = "nValue", Location = new Point(CurMouse.X, CurMouse.Y), Size = new Size(50, 20) };
            TextBox t = _t;
            t.KeyPress += new KeyPressEventHandler(ManningKeyDown);
            t.Text = "value";
            t.SelectAll();
            Panel.Controls.Add(t);
            Refresh();
            MouseD = false;
        }

        /// <summary>
        /// P uses set station and elevation to set location of pixel in panel.
        /// </summary>
        /// <param name="x"> Sets x position </param>
        /// <param name="y"> Sets y position </param>
        public PointF P(double x, double y)
        {
            // Station and elevation are scaled and then shifted so MinS maps to the left edge and
            // MinE to the bottom edge, with Y flipped for screen space. For example, with Xscale 2
            // and MinS 100, station 150 gives X 100. With panel height 400, Yscale 4 and MinE 50,
            // elevation 60 gives Y 360.
            float xl = (float)(x * Xscale);
            float ym = (float)(y * Yscale);
            PointF p = new PointF
            {
                X = xl - (float)(MinS * Xscale),
                Y = Panel.Height - ym + (float)(MinE * Yscale)
            };
            return p;
        }

        /// <summary>
        /// Desc.: Finds station at mouse position.
        /// </summary>
        /// <param name="mouse"> mouse location event </param>
        /// <returns> Mouse station </returns>
        private double FindMouseStation(PointF mouse)
        {
            // This is the inverse of P's X mapping: with MinS 100 and Xscale 2, pixel 100 gives
            // station 150.
            double sta = MinS + mouse.X / Xscale;
            return sta;
        }

        /// <summary>
        /// Finds elevation at mouse position.
        /// </summary>
        /// <param name="mouse"> mouse location event </param>
        /// <returns> Mouse elevation </returns>
        public double FindMouseElevation(PointF mouse)
        {
            // This is the inverse of P's Y mapping: with height 400, MinE 50 and Yscale 4, pixel
            // 360 gives elevation 60.
            double el = MinE + (Panel.Height - mouse.Y) / Yscale;
            return el;
        }

        /// <summary>
        /// Finds an elevation at a specific station.
        /// </summary>
        /// <param name="xItem"></param>
        /// <param name="sta"></param>
        /// <returns></returns>
        public double FindStationElevation(InterSection xItem, double sta)
        {
            var xd = xItem.Data;
            var min = xd.Min(a => a.Station);
            var max = xd.Max(a => a.Station);
            // Stations outside the surveyed range return 0, not an extrapolated value.
            if (sta > max || sta < min)
            {
                return 0;
            }

            // The loop stops at the first point whose station is at or beyond sta, so sta lies
            // between points i−1 and i.
            int i = 0;
            while (Convert.ToDouble(xd[i < xd.Count ? i : (xd.Count - 1)].Station) < sta) i++;
            double e = xd[i].Elevation;
            // A station equal to the first point's station returns that point's elevation
            // directly, since there is no earlier point to interpolate from.
            if (i == 0) return e;
            double x0 = xd[i - 1].Station;
            double x1 = xd[i].Station;
            double y0 = xd[i - 1].Elevation;
            // Linear interpolation: for points (0,10) and (10,0), sta 4 gives slope −1 and
            // elevation 6.
            double m = Equals(sta, x0) ? 0 : ((e - y0) / (x1 - x0));
            return y0 + m * (sta - x0);
        }

        /// <summary>
        /// Desc.: Finds all stations of a specific elevation.
        /// </summary>
        /// <param name="xItem"></param>
        /// <param name="el"></param>
        /// <returns></returns>
        public List<double> FindElevationStations(InterSection xItem, double el)
        {
            var xd = xItem.Data;
            int i = 0;
            bool up = true;
            var hits = new List<double>();
            foreach (InterSectionData xD in xd)
            {
                // A point counts when its elevation is at or below el while up is true, or at or
                // above el while up is false, and each hit flips up. For each such point, the
                // crossing station is interpolated on the segment from the previous point to it;
                // the first point has no previous point, so its own station is used.
                if (xD.Elevation <= el && up || xD.Elevation >= el && !up)
                {

                    double xInterp = i == 0 ? xD.Station : InterpolateEl(xd[i - 1], xD, el);
                    hits.Add(xInterp);
                    up = !up;
                }
                i++;
            }
            return hits;
        }

        /// <summary>
        /// Finds the station at a specific elevation.
        /// </summary>
        /// <param name="xD1"></param>
        /// <param name="xD2"></param>
        /// <param name="el"></param>
        /// <returns></returns>
        private double InterpolateEl(InterSectionData xD1, InterSectionData xD2, double el)
        {
            double x1 = xD1.Station;
            double x2 = xD2.Station;
            double y1 = xD1.Elevation;
            double y2 = xD2.Elevation;
            // This is the inverse of linear interpolation, giving the station for an elevation.
            // For points (0,10) and (10,0), el 4 gives slope −1 and station 6.
            double m = ((x2 - x1) / (y2 - y1));
            double xInterp = x1 + m * (el - y1);
            return xInterp;
        }

        /// <summary>
        /// Moves the windows from 1 to the "target" and reset the width of the window.
        /// </summary>
        private void MoveWindow(bool hydro, int problem)
        {
            // By default the panel moves right 5 pixels per step and the form grows 10 pixels. The
            // negative multipliers reverse both for a non-hydraulic view when problem is 0.
            int mult1 = 1;
            int mult2 = 2;
            if (!hydro && problem == 0)
            {
                mult1 = -1;
                mult2 = -2;
            }
            // Gets the width from the smaller to the larger.
            for (int i = 0; i < 230; i += 5)
            {
                if (Math.Abs(chartPanel.Left - 258) < 0.01 & hydro)
                {
                    break;
                }
                else if (Math.Abs(chartPanel.Left - 28) < 0.01 & !hydro)
                {
                    break;
                }
                chartPanel.Left += 5 * mult1;
                chartPanel.Width -= 5 * mult1;
                this.Width += 5 * mult2;

                // Invalidating inside the loop makes the slide show as an animation, not a single
                // jump.
                chartPanel.Invalidate();
                chartPanel.Visible = true;
            }
            Refresh();
            chartPanel.Refresh();
        }

        #endregion
    }
}

/*
 * The chart's annotations: placing them with the mouse (text, lines, rocks, circles, rectangles,
 * pencil strokes, free polygons), drawing them, moving and rotating the selected one, the
 * context-menu entries for a selection, and undo. Points are kept in chart units (station,
 * elevation), so annotations follow pans and zooms; sizes of text are in points, of lines and
 * shapes in pixels, and of rocks in chart units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        public Annotation ActiveAnnotation { get; set; }

        public Pencil ActivePencilAnnotation { get; set; }

        public Polyg ActivePolygonAnnotation { get; set; }

        public AnnotationForm AnnoForm;

        public double NewFontHeight { get; set; }

        public double NewLineSize { get; set; }

        public double NewRockSize { get; set; }

        /// <summary>
        /// A click stores the text typed since the previous click at that click's point, then
        /// starts a new comment here. Esc leaves the mode and drops the text not yet stored.
        /// </summary>
        private void CreateComment(MouseEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Words))
            {
                double sta = FindMouseStation(CommentLocation), el = FindMouseElevation(CommentLocation);
                AddAnnotation(new Annotation { Type = "Comment", Name = Words, Attribute = Words, Size = FontSize, XScale = Xscale,
                    X = sta, Y = el, BegSta = sta, BegElev = el, EndSta = sta, EndElev = el });
            }
            CommentLocation = e.Location;
            FontSize = CommentFont.Size;
            Words = "";
        }

        private void CreateLine(MouseEventArgs e)
        {
            CreateTwoPointAnnotation(e, "Line", LineType, LineSize);
        }

        private void CreateRocks(MouseEventArgs e)
        {
            CreateTwoPointAnnotation(e, "Rock", "", RockSize);
        }

        private void CreateShapes(MouseEventArgs e)
        {
            CreateTwoPointAnnotation(e, Circ ? "Circle" : "Rectangle", "", LineSize);
        }

        /// <summary>
        /// The first click keeps the start point and shows a preview up to the mouse; the second
        /// stores the annotation from the start point to the click.
        /// </summary>
        private void CreateTwoPointAnnotation(MouseEventArgs e, string type, string attribute, double size)
        {
            if (AnnotationPtNo == 1)
            {
                StartPoint = e.Location;
                TempLine = true;
                AnnotationPtNo = 2;
                return;
            }
            double sta = FindMouseStation(StartPoint), el = FindMouseElevation(StartPoint);
            AddAnnotation(new Annotation { Type = type, Attribute = attribute, Size = size, XScale = Xscale, X = sta, Y = el,
                BegSta = sta, BegElev = el, EndSta = FindMouseStation(e.Location), EndElev = FindMouseElevation(e.Location) });
            TempLine = false;
            AnnotationPtNo = 1;
        }

        private void AddAnnotation(Annotation annotation)
        {
            AnnotationList.Add(annotation);
            DrawnAnnotations.Add(annotation);
        }

        /// <summary>
        /// Starts a stroke at the mouse; MouseMoving adds its points while the button is held.
        /// </summary>
        private void CreatePencil(MouseEventArgs e)
        {
            var pencil = new Pencil();
            pencil.Stations.Add(FindMouseStation(e.Location));
            pencil.Elevations.Add(FindMouseElevation(e.Location));
            AnnotationPencilList.Add(pencil);
            DrawnAnnotations.Add(pencil);
        }

        /// <summary>
        /// Starts a polygon with its first vertex; MouseDwn adds the others and closes it.
        /// </summary>
        private void CreatePolygon(MouseEventArgs e)
        {
            var polygon = new Polyg();
            polygon.Stations.Add(FindMouseStation(e.Location));
            polygon.Elevations.Add(FindMouseElevation(e.Location));
            AnnotationPolygonList.Add(polygon);
            TempLine = true;
        }

        /// <summary>
        /// Drags the selected comment or bridge label by the mouse step, or in rotation mode turns
        /// it about its anchor by the angle the mouse swept around that point.
        /// </summary>
        private void MoveCommentsAndLabels()
        {
            Annotation a = ActiveAnnotation;
            if (RotationFlag)
            {
                PointF o = P(a.BegSta, a.BegElev);
                double turn = Math.Atan2(CurMouse.Y - o.Y, CurMouse.X - o.X) - Math.Atan2(OldMouse.Y - o.Y, OldMouse.X - o.X);
                if (turn > Math.PI) turn -= 2 * Math.PI;
                else if (turn < -Math.PI) turn += 2 * Math.PI;
                a.Angle = (float)((a.Angle + turn * 180 / Math.PI) % 360);
            }
            else
            {
                a.BegSta += FindMouseStation(CurMouse) - FindMouseStation(OldMouse);
                a.BegElev += FindMouseElevation(CurMouse) - FindMouseElevation(OldMouse);
            }
            a.X = a.EndSta = a.BegSta;
            a.Y = a.EndElev = a.BegElev;
            OldMouse = CurMouse;
            Refresh();
        }

        /// <summary>
        /// Drags the selected node of a line, rock line or shape: node 1 is the start, node 2 the
        /// end, node 3 (the middle) moves both.
        /// </summary>
        private void MoveLine()
        {
            Annotation a = ActiveAnnotation;
            double dSta = FindMouseStation(CurMouse) - FindMouseStation(OldMouse);
            double dEl = FindMouseElevation(CurMouse) - FindMouseElevation(OldMouse);
            if (a.ActiveNode != 2)
            {
                a.BegSta += dSta;
                a.BegElev += dEl;
            }
            if (a.ActiveNode != 1)
            {
                a.EndSta += dSta;
                a.EndElev += dEl;
            }
            a.X = a.BegSta;
            a.Y = a.BegElev;
            OldMouse = CurMouse;
            Refresh();
        }

        /// <summary>
        /// Adds a "Delete Annotation" entry as the context menu's third item (MouseMoving removes
        /// it again when nothing is selected). It deletes whatever is selected when clicked.
        /// </summary>
        private void DeleteAnnotation()
        {
            if (ContextMenuStrip.Items.Count > 2) return;
            var deleteMenuItem = new ToolStripMenuItem { Name = "Delete", Text = "Delete Annotation" };
            deleteMenuItem.Click += (a, b) =>
            {
                if (ActiveAnnotation != null) AnnotationList.Remove(ActiveAnnotation);
                else if (ActivePencilAnnotation != null) AnnotationPencilList.Remove(ActivePencilAnnotation);
                else if (ActivePolygonAnnotation != null) AnnotationPolygonList.Remove(ActivePolygonAnnotation);
                ActiveAnnotation = null;
                ActivePencilAnnotation = null;
                ActivePolygonAnnotation = null;
                Refresh();
            };
            ContextMenuStrip.Items.Add(deleteMenuItem);
        }

        /// <summary>
        /// Adds the rotation entry after the Move entry, with the same guard against duplicates
        /// one item later.
        /// </summary>
        private void RotateAnnotation(int maxMenuSize)
        {
            if (ContextMenuStrip.Items.Count > maxMenuSize) return;
            var rotateMenuItem = new ToolStripMenuItem { Name = "Rotate", Text = "Rotate Annotations Mode", Checked = RotationFlag };
            rotateMenuItem.Click += (a, b) =>
            {
                RotationFlag = true;
                rotateMenuItem.Checked = true;
            };
            ContextMenuStrip.Items.Add(rotateMenuItem);
        }

        /// <summary>
        /// True when the mouse is inside a handle box from CreateBox (corner 0 top-left, corner 2
        /// bottom-right).
        /// </summary>
        private bool WithinAnnotationRange(PointF[] box)
        {
            return CurMouse.X >= box[0].X && CurMouse.X <= box[2].X && CurMouse.Y >= box[0].Y && CurMouse.Y <= box[2].Y;
        }

        /// <summary>
        /// True when the mouse is over the text box turned by the annotation's angle about its
        /// anchor (corner 0); the box of a hovered text is outlined.
        /// </summary>
        private bool WithinCommentRange(PointF[] box, Annotation annotation, Graphics g)
        {
            PointF[] pts = (PointF[])box.Clone();
            using (var m = new Matrix())
            using (var path = new GraphicsPath())
            {
                m.RotateAt(annotation.Angle, box[0]);
                m.TransformPoints(pts);
                path.AddPolygon(pts);
                if (!path.IsVisible(CurMouse)) return false;
            }
            using (var pen = new Pen(LightDarkModeColor) { DashStyle = DashStyle.Dot })
                g.DrawPolygon(pen, pts);
            return true;
        }

        /// <summary>
        /// Takes back the newest annotation drawn in this window that is still on the chart.
        /// </summary>
        public void UndoLastAnnotation()
        {
            while (DrawnAnnotations.Count > 0)
            {
                object last = DrawnAnnotations[DrawnAnnotations.Count - 1];
                DrawnAnnotations.RemoveAt(DrawnAnnotations.Count - 1);
                if ((last is Annotation a && AnnotationList.Remove(a)) || (last is Pencil p && AnnotationPencilList.Remove(p))
                    || (last is Polyg q && AnnotationPolygonList.Remove(q)))
                    break;
            }
            ActiveAnnotation = null;
            ActivePencilAnnotation = null;
            ActivePolygonAnnotation = null;
            Refresh();
        }

        /// <summary>
        /// Draws every visible annotation, the one being placed, and in select mode the handles
        /// of the selectable ones (the selected handle filled). Outside select mode nothing stays
        /// selected.
        /// </summary>
        private void DrawAnnotations(Graphics g)
        {
            if (!SelectAnnotationFlag)
            {
                ActiveAnnotation = null;
                ActivePencilAnnotation = null;
                ActivePolygonAnnotation = null;
            }
            foreach (Annotation a in AnnotationList)
            {
                if (!a.Visible) continue;
                PointF beg = P(a.BegSta, a.BegElev), end = P(a.EndSta, a.EndElev);
                if (a.Type == "Comment" || a.Type == "Bridge Label")
                    DrawText(g, a.Attribute, a.Size, a.Angle, beg, a == ActiveAnnotation ? FontStyle.Italic : FontStyle.Regular);
                else
                    DrawTwoPoint(g, a.Type, a.Attribute, a.Size, beg, end);
            }
            foreach (Pencil pencil in AnnotationPencilList)
            {
                if (pencil.Stations.Count < 2) continue;
                using (var pen = new Pen(pencil.Color.IsEmpty ? LightDarkModeColor : pencil.Color, pencil.Thickness) { LineJoin = LineJoin.Round })
                    g.DrawLines(pen, ToPoints(pencil.Stations, pencil.Elevations));
            }
            foreach (Polyg polygon in AnnotationPolygonList)
            {
                PointF[] pts = ToPoints(polygon.Stations, polygon.Elevations);
                using (var pen = new Pen(polygon.Color.IsEmpty ? LightDarkModeColor : polygon.Color, polygon.Thickness))
                {
                    // The polygon being drawn is open and ends in a preview line to the mouse.
                    if (Poly && PolyActive && polygon == AnnotationPolygonList.Last())
                    {
                        if (pts.Length > 1) g.DrawLines(pen, pts);
                        g.DrawLine(pen, pts.Last(), SnappableMouse);
                    }
                    else if (pts.Length > 2)
                    {
                        using (var fill = new SolidBrush(Color.FromArgb(30, pen.Color)))
                            g.FillPolygon(fill, pts);
                        g.DrawPolygon(pen, pts);
                    }
                }
            }
            if (Comments && !string.IsNullOrEmpty(Words))
                DrawText(g, Words, FontSize, 0, CommentLocation, FontStyle.Regular);
            if (TempLine && (Lines || Rocks || Shp))
                DrawTwoPoint(g, Lines ? "Line" : Rocks ? "Rock" : Circ ? "Circle" : "Rectangle", LineType, Rocks ? RockSize : LineSize, StartPoint, CurMouse);
            if (!SelectAnnotationFlag) return;
            MarkAllAnnotations();
            using (var pen = new Pen(LightDarkModeColor))
                foreach (Rectangle r in AnnotationRectList) g.DrawRectangle(pen, r);
            Rectangle? node = ActiveAnnotation?.NodeRectangle ?? ActivePencilAnnotation?.NodeRectangle ?? ActivePolygonAnnotation?.NodeRectangle;
            if (node.HasValue && ActiveAnnotation?.Type != "Comment" && ActiveAnnotation?.Type != "Bridge Label")
                g.FillRectangle(Brushes.Red, node.Value);
        }

        private PointF[] ToPoints(List<double> stations, List<double> elevations)
        {
            return stations.Select((s, i) => P(s, elevations[i])).ToArray();
        }

        private void DrawText(Graphics g, string text, double size, float angle, PointF at, FontStyle style)
        {
            GraphicsState state = g.Save();
            g.TranslateTransform(at.X, at.Y);
            g.RotateTransform(angle);
            using (var font = new Font(FontFamily.GenericSansSerif, (float)size, style))
                g.DrawString(text, font, TextBrush, 0, 0);
            g.Restore(state);
        }

        /// <summary>
        /// A line (with arrow heads per its attribute), a row of rocks of size (chart units) from
        /// start to end, a circle whose diameter runs from start to end, or a rectangle with those
        /// corners.
        /// </summary>
        private void DrawTwoPoint(Graphics g, string type, string attribute, double size, PointF beg, PointF end)
        {
            using (var pen = new Pen(LightDarkModeColor, (float)size))
            {
                switch (type)
                {
                    case "Line":
                        if (attribute == "Single Arrow" || attribute == "Double Arrow") pen.CustomEndCap = new AdjustableArrowCap(5, 5);
                        if (attribute == "Double Arrow") pen.CustomStartCap = new AdjustableArrowCap(5, 5);
                        g.DrawLine(pen, beg, end);
                        break;
                    case "Circle":
                        float r = (float)(Math.Sqrt(Math.Pow(end.X - beg.X, 2) + Math.Pow(end.Y - beg.Y, 2)) / 2);
                        g.DrawEllipse(pen, (beg.X + end.X) / 2 - r, (beg.Y + end.Y) / 2 - r, 2 * r, 2 * r);
                        break;
                    case "Rectangle":
                        g.DrawRectangle(pen, Math.Min(beg.X, end.X), Math.Min(beg.Y, end.Y), Math.Abs(end.X - beg.X), Math.Abs(end.Y - beg.Y));
                        break;
                    case "Rock":
                        DrawRocks(g, beg, end, size);
                        break;
                }
            }
        }

        /// <summary>
        /// Rocks of diameter size (chart units, at least 3 pixels) side by side along the line;
        /// each is a rounded stone whose outline varies in a fixed pattern so they look rough.
        /// </summary>
        private void DrawRocks(Graphics g, PointF beg, PointF end, double size)
        {
            float d = Math.Max(3f, (float)(size * Xscale));
            double length = Math.Sqrt(Math.Pow(end.X - beg.X, 2) + Math.Pow(end.Y - beg.Y, 2));
            int count = Math.Max(1, (int)(length / d));
            double[] rough = { 1.0, 0.75, 0.9, 0.7, 0.95, 0.65, 0.85, 0.8 };
            using (var pen = new Pen(LightDarkModeColor))
            using (var fill = new SolidBrush(Color.Gray))
            {
                for (int i = 0; i < count; i++)
                {
                    float t = count == 1 ? 0.5f : (i + 0.5f) / count;
                    float cx = beg.X + (end.X - beg.X) * t, cy = beg.Y + (end.Y - beg.Y) * t;
                    var stone = new PointF[8];
                    for (int k = 0; k < 8; k++)
                    {
                        double rad = d / 2 * rough[(k + 3 * i) % 8], ang = k * Math.PI / 4;
                        stone[k] = new PointF(cx + (float)(rad * Math.Cos(ang)), cy + (float)(rad * Math.Sin(ang)));
                    }
                    g.FillClosedCurve(fill, stone);
                    g.DrawClosedCurve(pen, stone);
                }
            }
        }
    }
}

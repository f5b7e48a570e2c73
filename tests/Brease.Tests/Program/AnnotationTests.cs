/*
 * Chart annotations: placed, moved and undone through the chart's own mouse handlers
 * on the sample project's chart, and kept in the project file with a saved chart.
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
    public class AnnotationTests
    {
        /// <summary>
        /// Shows the chart and pumps pending messages before chartPanel is looked up. Find searches
        /// nested controls, and [0] throws if no such panel exists.
        /// </summary>
        private static Chart ShowChart(FormGeneral form)
        {
            var chart = new Chart(form);
            chart.Show();
            Application.DoEvents();
            chart.Panel = (Panel)chart.Controls.Find("chartPanel", true)[0];
            chart.Refresh();
            return chart;
        }

        // A click as the panel gets it: the mouse moves there, is pressed and released.
        private static void Down(Chart c, int x, int y)
        {
            c.MouseMoving(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            c.MouseDwn(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            // MouseD is cleared directly in place of a mouse-up, so the next press starts a new
            // gesture.
            c.MouseD = false;
        }

        private static void Drag(Chart c, int x0, int y0, int x1, int y1)
        {
            c.MouseMoving(new MouseEventArgs(MouseButtons.None, 0, x0, y0, 0));
            c.MouseDwn(new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
            // This move carries the left button, so it is handled as a drag from (x0, y0) to (x1,
            // y1).
            c.MouseMoving(new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
            c.MouseD = false;
        }

        /// <summary>
        /// Bridge Label entries are in AnnotationList without any drawing, so Drawn leaves them out
        /// to count only what a test adds.
        /// </summary>
        private static IEnumerable<Chart.Annotation> Drawn(Chart c) => c.AnnotationList.Where(a => a.Type != "Bridge Label");

        [Fact]
        public void LinePlacedMovedBySelectionAndUndone()
        {
            var chart = ShowChart(App.OpenSample(false));
            chart.InitiateAnnotation("Lines", new List<string> { "", "Single Arrow" });
            // The first click only starts the line; the second click completes it at (200, 160).
            Down(chart, 100, 100);
            Assert.Empty(Drawn(chart));
            Down(chart, 200, 160);
            var line = Assert.Single(Drawn(chart));
            Assert.Equal("Line", line.Type);
            Assert.Equal("Single Arrow", line.Attribute);
            // P maps station and elevation back to panel pixels, and the result is compared after
            // rounding to whole pixels.
            Assert.Equal(new PointF(200, 160), Round(chart.P(line.EndSta, line.EndElev)));

            // In select mode the middle handle moves the whole line, an end handle only that end.
            chart.Lines = false;
            chart.SelectAnnotationFlag = true;
            // The drag starts at the line's midpoint (150, 130) and moves by (+20, -10). Both ends
            // shift: (100, 100) goes to (120, 90) and (200, 160) to (220, 150).
            Drag(chart, 150, 130, 170, 120);
            Assert.Equal(new PointF(120, 90), Round(chart.P(line.BegSta, line.BegElev)));
            Assert.Equal(new PointF(220, 150), Round(chart.P(line.EndSta, line.EndElev)));
            // ActiveAnnotation is cleared so the next press picks its handle afresh. The drag from
            // the end at (220, 150) then moves only that end, to (250, 150).
            chart.ActiveAnnotation = null;
            Drag(chart, 220, 150, 250, 150);
            Assert.Equal(new PointF(120, 90), Round(chart.P(line.BegSta, line.BegElev)));
            Assert.Equal(new PointF(250, 150), Round(chart.P(line.EndSta, line.EndElev)));

            chart.UndoLastAnnotation();
            Assert.Empty(Drawn(chart));
        }

        [Fact]
        public void EachKindSavedWithTheChartReopensFromTheProjectFile()
        {
            var form = App.OpenSample(false);
            var chart = ShowChart(form);
            chart.InitiateAnnotation("Comments", new List<string> { "" });
            // The comment's text is set between its two clicks and is stored as its Attribute.
            Down(chart, 60, 60);
            chart.Words = "Scour hole";
            Down(chart, 300, 300);
            chart.InitiateAnnotation("Rocks", new List<string> { "" });
            Down(chart, 100, 200); Down(chart, 160, 200);
            chart.InitiateAnnotation("Shp", new List<string> { "", "Circle" });
            Down(chart, 100, 100); Down(chart, 120, 100);
            chart.InitiateAnnotation("Shp", new List<string> { "", "Rectangle" });
            Down(chart, 200, 100); Down(chart, 240, 130);
            chart.InitiateAnnotation("Penn", new List<string> { "" });
            // The pencil is pressed once and moved twice, which records three stations.
            chart.MouseDwn(new MouseEventArgs(MouseButtons.Left, 1, 300, 100, 0));
            chart.MouseMoving(new MouseEventArgs(MouseButtons.Left, 0, 310, 110, 0));
            chart.MouseMoving(new MouseEventArgs(MouseButtons.Left, 0, 320, 105, 0));
            chart.MouseD = false;
            chart.InitiateAnnotation("Poly", new List<string> { "" });
            // The fourth click, close to the first at (400, 100), ends polygon mode, and the
            // polygon keeps four stations.
            Down(chart, 400, 100); Down(chart, 450, 100); Down(chart, 450, 150); Down(chart, 402, 101);
            Assert.False(chart.Poly);

            // Pencil and polygon strokes are kept in their own lists, not in AnnotationList.
            Assert.Equal(new[] { "Comment", "Rock", "Circle", "Rectangle" }, Drawn(chart).Select(a => a.Type));
            Assert.Equal("Scour hole", Drawn(chart).First().Attribute);
            Assert.Equal(3, Assert.Single(chart.AnnotationPencilList).Stations.Count);
            Assert.Equal(4, Assert.Single(chart.AnnotationPolygonList).Stations.Count);
            // These are edited after drawing, so the save must carry the later angle and text.
            Drawn(chart).First().Angle = 30;
            Drawn(chart).First().Attribute = "Scour hole, left bank";

            // TimerAutoSaveOn lets the save run without a message box. App.Read then opens the
            // written file with the reader alone.
            chart.SaveChart("With notes");
            form.TimerAutoSaveOn = true;
            form.WriteCbzFile();
            var reopened = App.Read(FormGeneral.BreaseFile);
            var saved = Assert.Single(reopened.ChartList);
            // Live stations and elevations are rounded to two decimals to match the saved values,
            // which are compared as read. Pencil and polygon points are compared to six decimals.
            Assert.Equal(Drawn(chart).Select(a => a.Type + a.Attribute + Math.Round(a.BegSta, 2) + Math.Round(a.EndElev, 2)),
                Drawn(saved).Select(a => a.Type + a.Attribute + a.BegSta + a.EndElev));
            Assert.Equal(30, Drawn(saved).First().Angle);
            Assert.Equal(chart.AnnotationPencilList[0].Elevations.Select(v => Math.Round(v, 6)), saved.AnnotationPencilList[0].Elevations.Select(v => Math.Round(v, 6)));
            Assert.Equal(chart.AnnotationPolygonList[0].Stations.Select(v => Math.Round(v, 6)), saved.AnnotationPolygonList[0].Stations.Select(v => Math.Round(v, 6)));

            // Undo goes back in drawing order across the kinds.
            chart.UndoLastAnnotation();
            Assert.Empty(chart.AnnotationPolygonList);
            // After the polygon goes, the next undo removes the pencil stroke and leaves the four
            // drawn annotations.
            chart.UndoLastAnnotation();
            Assert.Empty(chart.AnnotationPencilList);
            Assert.Equal(4, Drawn(chart).Count());
        }

        [Fact]
        public void TextIsRotatedMovedAndDeletedThroughItsSelectionAndUndoSkipsWhatIsGone()
        {
            var chart = ShowChart(App.OpenSample(false));
            chart.InitiateAnnotation("Rocks", new List<string> { "" });
            Down(chart, 100, 200); Down(chart, 160, 200);
            chart.InitiateAnnotation("Comments", new List<string> { "" });
            Down(chart, 60, 60);
            chart.Words = "Riprap";
            Down(chart, 300, 300);
            // Turning comment mode off keeps the presses that follow from placing another comment.
            chart.Comments = false;
            var text = Drawn(chart).Last();

            // Hovering the text selects it and offers Delete, Move and Rotate on the context menu;
            // a drag in rotation mode turns it about its anchor by the angle swept.
            chart.SelectAnnotationFlag = true;
            chart.RotationFlag = true;
            // The text is rotated about its anchor at (60, 60). The press at (80, 65) lies about
            // 14.04° from that anchor and the release at (75, 80) about 53.13°, so the text turns
            // by about 39.1°.
            Drag(chart, 80, 65, 75, 80);
            Assert.Same(text, chart.ActiveAnnotation);
            Assert.InRange(text.Angle, 38.5, 39.5);
            // The first two menu items are skipped; the selection offers Delete, Move and Rotate
            // after them.
            Assert.Equal(new[] { "Delete", "Move", "Rotate" }, chart.ContextMenuStrip.Items.Cast<ToolStripItem>().Skip(2).Select(i => i.Name));
            chart.RotationFlag = false;
            Drag(chart, 75, 80, 85, 90);
            // Out of rotation mode, the drag moves the text by (+10, +10), from (60, 60) to (70,
            // 70).
            Assert.Equal(new PointF(70, 70), Round(chart.P(text.BegSta, text.BegElev)));
            // Items[2] is Delete, the first entry after the two skipped above.
            chart.ContextMenuStrip.Items[2].PerformClick();
            Assert.DoesNotContain(text, chart.AnnotationList);

            // Undo passes over the deleted text and takes back the rocks; bridge labels stay.
            chart.UndoLastAnnotation();
            Assert.Empty(Drawn(chart));
            Assert.Contains(chart.AnnotationList, a => a.Type == "Bridge Label");
        }

        private static PointF Round(PointF p) => new PointF((float)Math.Round(p.X), (float)Math.Round(p.Y));
    }
}

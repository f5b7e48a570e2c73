using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        //This section is concerned with annotating the chart after the appropriate "Annotate" menu item is selected

        public void InitiateAnnotation(string type, List<string> args)
        {
            // args[0] must always be present; every caller passes the status text first, and only
            // "Lines" and "Shp" read args[1].
            string lineStatus = args[0];
            // Every mode flag is reset first so that at most one drawing mode is active after this
            // call, even if the previous mode was never finished.
            Rocks = Lines = Comments = Shp = Poly = Penn = false;
            // LineType falls back to "Line Only" for non-line modes, so a stale arrow type never
            // carries into the next Lines session.
            LineType = "Line Only";
            // Drawing restarts at the first point of the new annotation.
            AnnotationPtNo = 1;
            switch (type)
            {
                case "Lines":
                    Lines = true;
                    LineType = args[1]; //which line type is selected ("Line Only", "Single Arrow", and "Double Arrow")
                    break;
                case "Rocks":
                    Rocks = true;
                    // Rock mode always restarts at size 2.0 rather than keeping the last size
                    // used.
                    RockSize = 2.0;
                    break;
                case "Comments":
                    Comments = true;
                    // The comment text buffer is emptied so typing starts fresh.
                    Words = "";
                    Cursor = Cursors.IBeam;
                    break;
                case "Shp":
                    Shp = true;
                    // Circ and Rect are both derived from args[1]; any other text leaves both
                    // false.
                    Circ = args[1] == "Circle"; //if true, then circle was selected
                    Rect = args[1] == "Rectangle"; //if true, then rectangle was selected
                    break;
                case "Penn":
                    Penn = true;
                    break;
                case "Poly":
                    Poly = true;
                    break;
            }
            // An unknown type string matches no case, leaving all modes off while still showing
            // the status text.
            chartStatusLabel.Text = lineStatus;
            chartStatusStrip.Refresh();
        }

        //Toggles annotation selection in the "Select Annotation" dropdown menu 
        private void ToggleAnnotationSelection()
        {
            //This section toggles between the "Select Annotation" menu item in the main "Annotate" dropdown menu and the Main toolbar
            selectAnnotationModeToolStripMenuItem.Checked = !selectAnnotationModeToolStripMenuItem.Checked;
            // Both menu items are flipped rather than set, so they stay in step only if they start
            // in the same checked state.
            selectAnnotationsToolStripMenuItem.Checked = !selectAnnotationsToolStripMenuItem.Checked;
            // The flag follows the menu check state, overriding whatever the click handlers just
            // set before calling this.
            SelectAnnotationFlag = selectAnnotationModeToolStripMenuItem.Checked;

            //This section toggles the chartStatusLabel when the "Select Annotation" menu item is clicked
            if (SelectAnnotationFlag)
            {
                chartStatusLabel.Text = "Select Annotation On  -- Click on an annotation to change it";
                chartStatusStrip.Refresh();
                chartPanel.Refresh();
            }
            else
            {
                chartStatusLabel.Text = "Select Annotation Off";
                chartStatusStrip.Refresh();
                chartPanel.Refresh();
            }
        }

        /* This function builds the selectable rectangles for every annotation that is not currently active
         * and stores them in AnnotationRectList
         */
        private void MarkAllAnnotations()
        {
            // The list is rebuilt from scratch each call, so its order is: three boxes per
            // point-based annotation, then one per pencil, then one per polygon.
            AnnotationRectList.Clear();
            foreach (Annotation ann in AnnotationList)
            {
                // The annotation being edited gets no selection boxes, so it cannot be picked
                // again while active.
                if (ActiveAnnotation == ann)
                    continue;
                else if (ann.Type == "Line" || ann.Type == "Rock" || ann.Type == "Circle" || ann.Type == "Rectangle")
                {
                    //First, the selectable "box" for the beginning point of the annotation (Station & Elevation of the start of the line) is calculated
                    #region
                    double x0 = ann.BegSta; double y0 = ann.BegElev;
                    // CreateBox corners 0 and 2 are used as opposite corners; width and height
                    // come from their difference after rounding to pixels.
                    PointF[] ssbox_BEG = CreateBox(x0, y0, 10);
                    int width_BEG = Convert.ToInt32(ssbox_BEG[2].X) - Convert.ToInt32(ssbox_BEG[0].X);
                    int height_BEG = Convert.ToInt32(ssbox_BEG[2].Y) - Convert.ToInt32(ssbox_BEG[0].Y);
                    Rectangle rect_BEG = new Rectangle(Convert.ToInt32(ssbox_BEG[0].X), Convert.ToInt32(ssbox_BEG[0].Y), width_BEG, height_BEG);
                    AnnotationRectList.Add(rect_BEG);

                    double x1 = ann.EndSta; double y1 = ann.EndElev;

                    //Second, the selectable "box" for the ending point (Station & Elevation of the end of the line) is then calculated
                    PointF[] ssbox_END = CreateBox(x1, y1, 10);
                    // The _BEG variables are reused for the end and middle boxes, so each Add must
                    // happen before the next reassignment.
                    width_BEG = Convert.ToInt32(ssbox_END[2].X) - Convert.ToInt32(ssbox_END[0].X);
                    height_BEG = Convert.ToInt32(ssbox_END[2].Y) - Convert.ToInt32(ssbox_END[0].Y);
                    rect_BEG = new Rectangle(Convert.ToInt32(ssbox_END[0].X), Convert.ToInt32(ssbox_END[0].Y), width_BEG, height_BEG);
                    AnnotationRectList.Add(rect_BEG);

                    // Midpoint in chart units, e.g. stations 10 and 30 with elevations 100 and 120
                    // give (20, 110).
                    double x2 = (x0 + x1) / 2.0; double y2 = (y0 + y1) / 2.0; //Calculates the Station and Elevation for the middle of the line
                    PointF[] ssbox_MID = CreateBox(x2, y2, 10);
                    width_BEG = Convert.ToInt32(ssbox_MID[2].X) - Convert.ToInt32(ssbox_MID[0].X);
                    height_BEG = Convert.ToInt32(ssbox_MID[2].Y) - Convert.ToInt32(ssbox_MID[0].Y);
                    rect_BEG = new Rectangle(Convert.ToInt32(ssbox_MID[0].X), Convert.ToInt32(ssbox_MID[0].Y), width_BEG, height_BEG);
                    AnnotationRectList.Add(rect_BEG);
                    #endregion
                }
            }
            // Pencil strokes get one box at the centre of their bounding extent, not at any stroke
            // point.
            foreach (Pencil Pen in AnnotationPencilList)
            {
                if (ActivePencilAnnotation == Pen)
                    continue;
                //Find min and max station value, and min and max elevation value
                #region
                double minStationValue = Pen.Stations.Min();
                double maxStationValue = Pen.Stations.Max();
                double minElevationValue = Pen.Elevations.Min();
                double maxElevationValue = Pen.Elevations.Max();
                #endregion
                //Find the mean of the min/max stations and min/max elevations individually
                #region
                double xCenter = (minStationValue + maxStationValue) / 2.0; double yCenter = (minElevationValue + maxElevationValue) / 2.0;
                //This next section determines the center for the selection rectangle for each annotation
                //This mean value is then used to generate the PointF[] array for the creation of the Selection Rectangle
                PointF[] ssbox = CreateBox(xCenter, yCenter, 10);
                int width = Convert.ToInt32(ssbox[2].X) - Convert.ToInt32(ssbox[0].X);
                int height = Convert.ToInt32(ssbox[2].Y) - Convert.ToInt32(ssbox[0].Y);
                Rectangle rect = new Rectangle(Convert.ToInt32(ssbox[0].X), Convert.ToInt32(ssbox[0].Y), width, height);
                AnnotationRectList.Add(rect);
                #endregion
            }
            // Polygons follow the same single-centre-box rule as pencil strokes, with the same
            // non-empty requirement.
            foreach (Polyg Pol in AnnotationPolygonList)
            {
                if (ActivePolygonAnnotation == Pol)
                    continue;
                //Find min and max station value, and min and max elevation value
                #region
                double minStationValue = Pol.Stations.Min();
                double maxStationValue = Pol.Stations.Max();
                double minElevationValue = Pol.Elevations.Min();
                double maxElevationValue = Pol.Elevations.Max();
                double xCenter = (minStationValue + maxStationValue) / 2.0; double yCenter = (minElevationValue + maxElevationValue) / 2.0;
                PointF[] ssbox = CreateBox(xCenter, yCenter, 10);
                int width = Convert.ToInt32(ssbox[2].X) - Convert.ToInt32(ssbox[0].X);
                int height = Convert.ToInt32(ssbox[2].Y) - Convert.ToInt32(ssbox[0].Y);
                Rectangle rect = new Rectangle(Convert.ToInt32(ssbox[0].X), Convert.ToInt32(ssbox[0].Y), width, height);
                AnnotationRectList.Add(rect);
                #endregion
            }
        }

        //Returns the first point of the last polygon annotation if the mouse is within 10 pixels of it, otherwise (-1, -1)
        private PointF TestSnapping()
        {
            // Snapping tests only the most recent polygon, and Last/First throw if that list or
            // its first polygon is empty.
            int mouseX = CurMouse.X;
            int mouseY = CurMouse.Y;
            double firstElev = AnnotationPolygonList.Last().Elevations.First(); //calculates the last annotation poly's first elevation
            double firstStat = AnnotationPolygonList.Last().Stations.First(); //calculates the last annotation poly's first station
            // The test is done in pixels, so the snap distance stays 10 pixels at any zoom.
            PointF first = P(firstStat, firstElev); //converts from Chart units to the annotation poly's first elevation + station to pixels
            // Both axes must be under 10 pixels, making a square snap zone; the non-short-circuit
            // & has no effect here since both sides are plain comparisons.
            if (Math.Abs(mouseX - first.X) < 10f & Math.Abs(mouseY - first.Y) < 10f)
                return first;

            // (-1, -1) means no snap, so callers must treat that value as a sentinel rather than a
            // real point.
            return new PointF(-1, -1);
        }
        #region
        //Removes the last drawn annotation only
        private void undoLastAnnotationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UndoLastAnnotation();
        }
        #endregion
        //Clears all annotations that have been drawn
        private void clearAllAnnotationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // All three annotation lists are cleared together, which includes Bridge Label entries
            // held in AnnotationList.
            AnnotationList.Clear();
            AnnotationPencilList.Clear();
            AnnotationPolygonList.Clear();
            Refresh();
        }

        private void selectAnnotationsModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This flip is overwritten by ToggleAnnotationSelection, which sets the flag from the
            // menu check state.
            SelectAnnotationFlag = !SelectAnnotationFlag;
            // Drawing and rotation modes are cancelled so selection never runs alongside a drawing
            // mode.
            Rocks = Lines = Comments = Shp = Poly = Penn = RotationFlag = false;
            ToggleAnnotationSelection();
        }

        //This subroutine calls the selection mode as well as its opposite action of deselection
        private void selectAnnotationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectAnnotationFlag = !SelectAnnotationFlag;
            Rocks = Lines = Comments = Shp = Poly = Penn = RotationFlag = false;
            ToggleAnnotationSelection();
        }

        //This subroutine calls the form for the selection of annotations
        private void editAnnotationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new form is created on every click, and the previous AnnoForm reference is
            // replaced.
            AnnoForm = new AnnotationForm(this);
            AnnoForm.Show();
        }

        private void annotatingTheChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this, "C-BrEase.chm", HelpNavigator.Topic, "AnnotatingtheChart.htm");
        }
        #region
        private void rockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitiateAnnotation("Rocks", new List<string> { "Click where you would like to start drawing your line of Rocks.  Hit Esc to Cancel." });
        }

        private void commentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitiateAnnotation("Comments", new List<string>  { "Click where you would like to start typing your Comment.  Hit Esc to Cancel." });
        }

        private void penToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitiateAnnotation("Penn", new List<string>  { "Start your scribble.  Hit Esc to Cancel." });
        }

        private void freePolygonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitiateAnnotation("Poly", new List<string>  { "Click where you would like to start drawing your free polygon.  Hit Esc to Cancel." });
        }

        private void circleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitiateAnnotation("Shp", new List<string>  { "Click where you would like to start drawing your Shape.  Hit Esc to Cancel.", "Circle" });
        }

        private void rectangleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitiateAnnotation("Shp", new List<string>  { "Click where you would like to start drawing your Shape.  Hit Esc to Cancel.", "Rectangle" });
        }
        #endregion
    }
}

/*
 * Draws a scaled side view of one substructure item on a panel. DrawSubstructureItem measures the
 * item, picks pixels per unit so it fits inside the border and fixes the elevation at the panel
 * top; the Create methods then turn column, footing, seal and pile data into polygons and
 * rectangles in panel pixels. Those shapes are stored in SubElementPoints and SubElementRectangles
 * and painted by DrawShapes, right after building and again on every later Paint of the panel.
 * FindMaxItemHeight must run before the column top is set, because that top is built from the MaxY
 * it leaves. ScaleFactor and TopFormElev are read by all four Create methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace Brease1
{
    /// <summary>
    /// Form used to view the details of the bridge substructure items in a picture. 
    /// </summary>
    public class FormBridgeItemPicture : Form
    {
        public double FormVerticalLength;
        /// <summary>
        /// Elevation that maps to pixel row 0 at the panel's top edge; FindYPxl measures every
        /// other elevation down from it.
        /// </summary>
        public double TopFormElev;
        public double Station;
        Panel panelSubItem;


        /// <summary>
        /// Shapes in panel pixel coordinates waiting to be painted; the Create methods only append
        /// to these lists, and DrawShapes paints whatever they hold.
        /// </summary>
        public List<PointF[]> SubElementPoints = new List<PointF[]>();
        public List<Rectangle> SubElementRectangles = new List<Rectangle>();
        /// <summary>
        /// Margin in pixels kept free on each side of the panel when the scale is computed.
        /// </summary>
        public int BorderSize = 20;
        /// <summary>
        /// Pixels per unit of item length, used on both axes so the item keeps its proportions.
        /// </summary>
        public double ScaleFactor = 1;

        /// <summary>
        /// Starting at the infinities lets the first elevation compared replace them.
        /// </summary>
        public double MinY = double.PositiveInfinity;
        public double MaxY = double.NegativeInfinity;

        private IContainer components = null;

        public FormBridgeItemPicture()
        {
            InitializeComponent();
        }

        public void DrawSubstructureItem(SubstructureItem subItem)
        {
            Graphics g = panelSubItem.CreateGraphics();

            Pen myPen = new Pen(Color.DarkGray, 2);
            Pen blackPen = new Pen(Color.Black, 2);
            SolidBrush myBrush = new SolidBrush(Color.Gray);
            SolidBrush concreteBrush = new SolidBrush(Color.DarkGray);
            SolidBrush sealBrush = new SolidBrush(Color.Black);

            // When FindMissingItemData(true) returns true, the method stops before any shape is
            // built and disposes what it has created.
            if (subItem.FindMissingItemData(true))
            {
                myPen.Dispose();
                blackPen.Dispose();
                myBrush.Dispose();
                concreteBrush.Dispose();
                sealBrush.Dispose();
                g.Dispose();
                return;
            }

            double itemWidth = FindMaxItemWidth(subItem);
            double itemHeight = FindMaxItemHeight(subItem);
            // The height includes the 20 units the column top is raised by below, so the whole
            // item fits. Example: a 625 x 440 panel with border 20 and an item 30 wide and 60 high
            // gives min(585 / 30, 400 / 80) = min(19.5, 5) = 5.
            ScaleFactor = FindScaleFactor(itemWidth, itemHeight + 20, BorderSize);

            // With the 440-pixel panel, border 20 and scale 5 this gives 440 / 400 * 5 = 5.5.
            this.FormVerticalLength = (panelSubItem.Height / ((double)panelSubItem.Height - 2 * BorderSize)) * ScaleFactor;

            subItem.ColumnTopElevation = MaxY + 20; // Rough estimate of column top elevation independent of the maximum bottom depth so the shaft diameter can be shown properly.
            // Adding BorderSize / ScaleFactor places the column top exactly BorderSize pixels
            // below the panel top: with scale 5 and border 20, TopFormElev is the column top plus
            // 4, and FindYPxl gives 4 * 5 = 20.
            this.TopFormElev = subItem.ColumnTopElevation + BorderSize / ScaleFactor;

            // The foundation type decides which parts are built. Rectangles are painted in list
            // order, so the footing is added before the seal and the seal before the piles, and
            // later parts draw over earlier ones. "PE" builds only its column, which reaches down
            // to the pile tip, and "Sft", "?" and any other code add no shapes.
            switch (subItem.FoundationType)
            {
                case "SF":
                    CreateColumn(subItem);
                    CreateFooting(subItem);
                    break;
                case "SFS":
                    CreateColumn(subItem);
                    CreateFooting(subItem);
                    CreateTremieSeal(subItem);
                    break;
                case "PC":
                    CreateColumn(subItem);
                    CreateFooting(subItem);
                    CreatePiles(subItem);
                    break;
                case "PCS":
                    CreateColumn(subItem);
                    CreateFooting(subItem);
                    CreateTremieSeal(subItem);
                    CreatePiles(subItem);
                    break;
                case "PE":
                    CreateColumn(subItem);
                    break;
                case "Sft":
                    break;
                case "?":
                    break;
                default:
                    break;
            }


            this.Refresh();
            // Done last into order to draw above the any transparent panels:
            DrawShapes(g);

            myPen.Dispose();
            blackPen.Dispose();
            myBrush.Dispose();
            concreteBrush.Dispose();
            sealBrush.Dispose();
            g.Dispose();
        }

        public void CreateColumn(SubstructureItem subItem)
        {
            if(subItem.FoundationType == "PE")
            {
                subItem.ColumnBottomElevation = Convert.ToDouble(subItem.PileTipElevation);
            }

            // Corners go top-left, top-right, bottom-right, bottom-left so the polygon outlines
            // the column without crossing itself; different top and bottom widths give a tapered
            // shape centred on the panel.
            int yPxl = FindYPxl(subItem.ColumnTopElevation, ScaleFactor, TopFormElev);

            int xPxl = FindXPxl(subItem.ColumnTopWidth, ScaleFactor, "Left");
            Point columnTopLeftPoint = new Point(xPxl, yPxl);

            xPxl = FindXPxl(subItem.ColumnTopWidth, ScaleFactor, "Right");
            Point columnTopRightPoint = new Point(xPxl, yPxl);

            yPxl = FindYPxl(subItem.ColumnBottomElevation, ScaleFactor, TopFormElev);

            xPxl = FindXPxl(subItem.ColumnBottomWidth, ScaleFactor, "Right");
            Point columnBottomRightPoint = new Point(xPxl, yPxl);

            xPxl = FindXPxl(subItem.ColumnBottomWidth, ScaleFactor, "Left");
            Point columnBottomLeftPoint = new Point(xPxl, yPxl);

            List<PointF> columnPoints = new List<PointF>
            {
                columnTopLeftPoint,
                columnTopRightPoint,
                columnBottomRightPoint,
                columnBottomLeftPoint
            };
            PointF[] footingPoints = columnPoints.ToArray();

            // Store column poly data (to be drawn later so it is above the transparent panels)
            SubElementPoints.Add(footingPoints);
        }

        private void CreateFooting(SubstructureItem subItem)
        {
            // An empty bottom elevation means there is no footing; only that field is checked, so
            // the other footing fields must parse whenever it is set.
            if (subItem.FootingBottomElevation == "")
            {
                return;
            }

            // Footing properties
            int yPxl = FindYPxl(subItem.FootingTopElevation, ScaleFactor, TopFormElev);

            int xPxl = FindXPxl(subItem.FootingWidth, ScaleFactor, "Left");
            Point footingTopLeftPoint = new Point(xPxl, yPxl);

            // Width and height are scaled and truncated to whole pixels; for example, a footing
            // 12.3 wide at scale 5 is 61 pixels wide.
            Size footingSize = new Size(
                (int)(Convert.ToDouble(subItem.FootingWidth) * ScaleFactor),
                (int)(Convert.ToDouble(subItem.FootingThickness) * ScaleFactor));

            Rectangle footRect = new Rectangle(footingTopLeftPoint, footingSize);

            // Store footing rectangle data (to be drawn later so it is above the transparent panels)
            SubElementRectangles.Add(footRect);
        }

        private void CreateTremieSeal(SubstructureItem subItem)
        {
            if (subItem.TremieSealBottomElevation == "")
            {
                return;
            }
            // Tremie Seal properties
            int yPxl = FindYPxl(subItem.TremieSealTopElevation, ScaleFactor, TopFormElev);

            // The seal uses the footing's width and left edge, so it lines up under the footing;
            // its height comes from TremieSealThickness.
            int xPxl = FindXPxl(subItem.FootingWidth, ScaleFactor, "Left");
            Point sealTopLeftPoint = new Point(xPxl, yPxl);

            Size sealSize = new Size(
                (int)(Convert.ToDouble(subItem.FootingWidth) * ScaleFactor),
                (int)(Convert.ToDouble(subItem.TremieSealThickness) * ScaleFactor));

            Rectangle sealRect = new Rectangle(sealTopLeftPoint, sealSize);

            // Store footing rectangle data (to be drawn later so it is above the transparent panels)
            SubElementRectangles.Add(sealRect);
        }

        private void CreatePiles(SubstructureItem subItem)
        {
            int yPxl;
            int yPxl2;
            int xPxl;
            Point location;
            

            double footingWidth = Convert.ToDouble(subItem.FootingWidth);
            double pileWidth = Convert.ToDouble(subItem.PileWidth);
            // PileNumber is parsed as a double and then truncated, so "3.0" gives 3.
            int pileNumber = (int)Convert.ToDouble(subItem.PileNumber);
            double pileSpacing = Convert.ToDouble(subItem.PileSpacing);
            this.Station = subItem.LStation;

            Size pileSize;
            switch (subItem.FoundationType)
            {
                case "PC":
                    yPxl = FindYPxl(Convert.ToDouble(subItem.FootingBottomElevation), ScaleFactor, TopFormElev);
                    yPxl2 = FindYPxl(Convert.ToDouble(subItem.PileTipElevation), ScaleFactor, TopFormElev);
                    // Pile height in pixels runs from the footing bottom down to the pile tip; a
                    // lower tip gives a larger y and so a positive height.
                    pileSize = new Size((int)(Convert.ToDouble(subItem.PileWidth) * ScaleFactor), yPxl2 - yPxl);

                    for (int z = 1; z <= pileNumber; z++)
                    {
                        // Pile centres sit at offsets -(n - 2z + 1) * spacing / 2, spread evenly
                        // about the panel centre, and half a pile width is subtracted to get the
                        // left edge. With 3 piles, spacing 10 and width 2, the centres are -10, 0
                        // and 10 and the left edges are -11, -1 and 9 units.
                        double x = -(pileNumber - 2 * z + 1) * (pileSpacing / 2) - (pileWidth / 2);
                        xPxl = (int)(panelSubItem.Width / 2.0 + x * ScaleFactor);
                        location = new Point(xPxl, yPxl);
                        Rectangle r = new Rectangle(location, pileSize);

                        // Store pile rectangle data (to be drawn later so it is above the transparent panels)
                        SubElementRectangles.Add(r);
                    }
                    break;
                case "PCS":
                    // Same as "PC", except the piles hang from the seal bottom rather than the
                    // footing bottom.
                    yPxl = FindYPxl(Convert.ToDouble(subItem.TremieSealBottomElevation), ScaleFactor, TopFormElev);
                    yPxl2 = FindYPxl(Convert.ToDouble(subItem.PileTipElevation), ScaleFactor, TopFormElev);
                    pileSize = new Size((int)(Convert.ToDouble(subItem.PileWidth) * ScaleFactor), yPxl2 - yPxl);

                    for (int z = 1; z <= pileNumber; z++)
                    {
                        double x = -(pileNumber - 2 * z + 1) * (pileSpacing / 2) - (pileWidth / 2);
                        xPxl = (int)(panelSubItem.Width / 2.0 + x * ScaleFactor);
                        location = new Point(xPxl, yPxl);
                        Rectangle r = new Rectangle(location, pileSize);

                        // Store pile rectangle data (to be drawn later so it is above the transparent panels)
                        SubElementRectangles.Add(r);
                    }
                    break;
                case "PE":
                    yPxl = FindYPxl(Convert.ToDouble(subItem.ColumnTopElevation), ScaleFactor, TopFormElev);
                    yPxl2 = FindYPxl(Convert.ToDouble(subItem.PileTipElevation), ScaleFactor, TopFormElev);
                    pileSize = new Size((int)(Convert.ToDouble(subItem.PileWidth) * ScaleFactor), yPxl - yPxl2);
                    break;
                case "Sft":
                    yPxl = FindYPxl(Convert.ToDouble(subItem.ColumnTopElevation), ScaleFactor, TopFormElev);
                    yPxl2 = FindYPxl(Convert.ToDouble(subItem.PileTipElevation), ScaleFactor, TopFormElev);
                    pileSize = new Size((int)(Convert.ToDouble(subItem.PileWidth) * ScaleFactor), yPxl - yPxl2);
                    break;
                case "?":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// y grows downward from TopFormElev, and an elevation above it gives a negative row. For
        /// example, top 104, elevation 90 and scale 5 give 70; the cast truncates toward zero.
        /// </summary>
        private static int FindYPxl(double elev, double scaleFactor, double topFormElev)
        {
            int y = (int)((topFormElev - elev) * scaleFactor);

            return y;
        }

        /// <summary>
        /// Gives the pixel column of the left or right edge of a part centred on the panel; any
        /// side other than "Left" gives the right edge. With the 625-pixel panel (integer half
        /// 312), width 30 and scale 5, the edges are 237 and 387.
        /// </summary>
        private int FindXPxl(string itemWidth, double scaleFactor, string side)
        {
            int x;
            if (side == "Left")
            {
                x = panelSubItem.Width / 2 - (int)((Convert.ToDouble(itemWidth) / 2) * scaleFactor);
            }
            else
            {
                x = panelSubItem.Width / 2 + (int)((Convert.ToDouble(itemWidth) / 2) * scaleFactor);
            }

            return x;
        }

        private double FindMaxItemHeight(SubstructureItem subItem)
        {
            double maxItemHeight;
            if (subItem.FootingBottomElevation != "")
            {
                double elev = Convert.ToDouble(subItem.FootingBottomElevation);
                double top = Convert.ToDouble(subItem.FootingTopElevation);
                MinY = (elev < MinY) ? elev : MinY;
                // MaxY changes only when the bottom elevation exceeds it, and then takes the
                // footing top. Since MaxY starts at negative infinity, the first non-empty footing
                // sets it to FootingTopElevation. The seal block also uses FootingTopElevation as
                // its top.
                MaxY = (elev > MaxY) ? top : MaxY;
            }

            if (subItem.TremieSealBottomElevation != "")
            {
                double elev = Convert.ToDouble(subItem.TremieSealBottomElevation);
                double top = Convert.ToDouble(subItem.FootingTopElevation);
                MinY = (elev < MinY) ? elev : MinY;
                MaxY = (elev > MaxY) ? top : MaxY;
            }

            if (subItem.PileTipElevation != "")
            {
                double elev = Convert.ToDouble(subItem.PileTipElevation);
                MinY = (elev < MinY) ? elev : MinY;
                MaxY = (elev > MaxY) ? elev : MaxY;
            }

            // The returned height runs from the top of the footing, seal or pile tip down to
            // ItemBottomElevation; an item with none of them measures from its column top. MaxY is
            // left there for DrawSubstructureItem to build the column top from.
            if (double.IsInfinity(MaxY)) MaxY = subItem.ColumnTopElevation;
            MinY = subItem.ItemBottomElevation;

            maxItemHeight = MaxY - MinY;
            return maxItemHeight;
        }

        private double FindMaxItemWidth(SubstructureItem subItem)
        {
            // Starting at zero means an item with every width field empty returns 0;
            // FindScaleFactor then gets an infinite x scale, so the height alone sets the scale.
            double maxItemWidth = 0;
            double test = 0;

            // Find max width for top part of column
            if (subItem.ColumnTopWidth != "")
            {
                test = Convert.ToDouble(subItem.ColumnTopWidth);
                maxItemWidth = (test > maxItemWidth) ? test : maxItemWidth;
            }

            // Find max width for bottom part of column
            if (subItem.ColumnBottomWidth != "")
            {
                test = Convert.ToDouble(subItem.ColumnBottomWidth);
                maxItemWidth = (test > maxItemWidth) ? test : maxItemWidth;
            }

            // Find max width for footing, seal and pile width
            if (subItem.FootingWidth != "")
            {
                test = Convert.ToDouble(subItem.FootingWidth);
                maxItemWidth = (test > maxItemWidth) ? test : maxItemWidth;
            }

            // Find max width for piles
            if (subItem.PileSpacing != "" && subItem.PileWidth != "" && subItem.PileNumber != "")
            {
                // The pile group is n piles plus n - 1 spacings wide, so 3 piles 2 wide with
                // spacing 10 measure 6 + 20 = 26.
                test = Convert.ToDouble(subItem.PileWidth) * Convert.ToDouble(subItem.PileNumber) + Convert.ToDouble(subItem.PileSpacing) * (Convert.ToDouble(subItem.PileNumber) - 1);
                maxItemWidth = (test > maxItemWidth) ? test : maxItemWidth;
            }

            return maxItemWidth;

        }

        private double FindScaleFactor(double itemWidth, double itemHeight, int border)
        {
            // The panel size minus the border on both sides is divided by the item size; the
            // smaller ratio wins so that both dimensions fit.
            double xAxisScale = (panelSubItem.Width - (2 * border)) / itemWidth;
            double yAxisScale = (panelSubItem.Height - (2 * border)) / itemHeight;
            double scaleFactor = (xAxisScale < yAxisScale) ? xAxisScale : yAxisScale;
            return scaleFactor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws the stored shapes again on every repaint of the panel, so a picture drawn before
        /// the window was first painted, or later covered, does not stay blank.
        /// </summary>
        private void panelSubItem_Paint(object sender, PaintEventArgs e)
        {
            DrawShapes(e.Graphics);
        }

        private void DrawShapes(Graphics g)
        {
            using (Pen blackPen = new Pen(Color.Black, 2))
            using (SolidBrush myBrush = new SolidBrush(Color.Gray))
            {
                // Column polygons are painted before rectangles, so footings, seals and piles
                // cover the column where they overlap; each shape is outlined in black and then
                // filled in gray.
                foreach (PointF[] polyPoints in SubElementPoints)
                {
                    g.DrawPolygon(blackPen, polyPoints);
                    g.FillPolygon(myBrush, polyPoints);
                }
                foreach (Rectangle subElRect in SubElementRectangles)
                {
                    g.DrawRectangle(blackPen, subElRect);
                    g.FillRectangle(myBrush, subElRect);
                }
            }
        }

        /// <summary>
        /// The 625 by 440 pixel panel sets the area that FindScaleFactor and FindXPxl work from,
        /// and its Paint event is wired here to redraw the stored shapes.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSubItem = new Panel();
            this.SuspendLayout();
            // 
            // panelSubItem
            // 
            this.panelSubItem.BackColor = Color.FromArgb(192, 255, 255);
            this.panelSubItem.Location = new Point(0, 0);
            this.panelSubItem.Name = "panelSubItem";
            this.panelSubItem.Size = new Size(625, 440);
            this.panelSubItem.TabIndex = 0;
            this.panelSubItem.Paint += new PaintEventHandler(this.panelSubItem_Paint);
            // 
            // FormBridgeItemPicture
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(192, 255, 255);
            this.ClientSize = new Size(622, 435);
            this.Controls.Add(this.panelSubItem);
            this.Name = "FormBridgeItemPicture";
            this.Text = "Bridge Item:";
            this.ResumeLayout(false);
        }
    }
}

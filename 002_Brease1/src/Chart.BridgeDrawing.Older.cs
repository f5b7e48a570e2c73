/*
 * Builds the right-click menu entries that restyle substructure groups and paints the bridge
 * elevation onto a chart Graphics. DrawBridge walks Brease.SubItemsList in order. For each item,
 * DrawSubstructureItem computes the skewed station and the Create* methods append pixel polygons
 * to the shared ColumnPoints, FootingPoints, TremieSealPoints and PilePoints lists. DrawBridge
 * then fills those polygons using the style objects at the same index in colList, ftgList,
 * tremieList and pileList, and clears the lists before the next item. The superstructure polygon
 * is rebuilt from Brease.StationDepthList on every paint. The menu handlers only change the
 * Visible, Color, MatType and UseMaterial fields on those style objects and call Refresh, so every
 * visible change happens in the next DrawBridge pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        /// <summary>
        /// Adds toolAdd to toolBase and hangs Color, Material (with Concrete, Timber and Steel)
        /// and, for "Entire Substructure" only, a Visible item under it. The handlers are closures
        /// over toolAdd, toolEntire and the new items, so they act on the group that was current
        /// when this method ran. Child positions differ by group: in the entire group Visible is at
        /// 0, Color at 1 and Material at 2; in the other groups Color is at 0 and Material at 1.
        /// </summary>
        public void CreateSubMenuItems(ToolStripMenuItem toolEntire, ToolStripItemCollection toolBase, ToolStripMenuItem toolAdd)
        {
            ToolStripMenuItem toolColor = new ToolStripMenuItem
            {
                Text = "Color"
            };
            ToolStripMenuItem toolVisible = new ToolStripMenuItem
            {
                Text = "Visible"
            };
            ToolStripMenuItem toolMaterial = new ToolStripMenuItem
            {
                Text = "Material"
            };

            ToolStripMenuItem toolConcrete = new ToolStripMenuItem
            {
                Text = "Concrete"
            };
            ToolStripMenuItem toolTimber = new ToolStripMenuItem
            {
                Text = "Timber"
            };
            ToolStripMenuItem toolSteel = new ToolStripMenuItem
            {
                Text = "Steel"
            };

            // The insertion order here fixes the child indexes that later code reads by position,
            // such as DropDownItems[1] in the material handlers and in SetColorOfSubstructure.
            toolBase.Add(toolAdd);
            if (toolAdd.Text == "Entire Substructure")
                toolAdd.DropDownItems.Add(toolVisible);
            toolAdd.DropDownItems.Add(toolColor);
            toolAdd.DropDownItems.Add(toolMaterial);
            toolMaterial.DropDownItems.Add(toolConcrete);
            toolMaterial.DropDownItems.Add(toolTimber);
            toolMaterial.DropDownItems.Add(toolSteel);

            // The Visible item starts checked, matching substructures being drawn by default.
            toolVisible.Checked = true;

            if (EntireVisible)
                toolVisible.Checked = true;

            // A cancelled dialog leaves the styles unchanged, but the chart is still refreshed.
            toolColor.Click += delegate
            {
                SetColorOfSubstructure(toolAdd);
                Refresh();
            };

            // The helper flips toolVisible.Checked and pushes that state to every matching
            // element. Afterwards Checked is overwritten with the newly flipped SubVisible, so the
            // box ends up matching SubVisible. Example: SubVisible true → the helper unchecks and
            // hides the elements, SubVisible becomes false, and the box stays unchecked.
            toolVisible.Click += delegate
            {
                SetCheckForVisibilityOfSubstructure(toolAdd, toolVisible);

                if (toolVisible.Checked == false)
                    EntireVisible = false;

                SubVisible = !SubVisible;
                toolVisible.Checked = SubVisible;

                // The entire-bridge flag and the first child of toolEntire are checked only when
                // both superstructure and substructure are shown. That child must be a
                // ToolStripMenuItem, or the cast throws.
                if (SuperVisible & SubVisible)
                {
                    EntireVisible = true;
                    ((ToolStripMenuItem)toolEntire.DropDownItems[0]).Checked = true;
                }
                else
                {
                    EntireVisible = false;
                    ((ToolStripMenuItem)toolEntire.DropDownItems[0]).Checked = false;
                }
                Refresh();
            };

            // SetMaterialType applies the texture. The BackColor reset then clears the colour
            // swatch at child index 1, which SetColorOfSubstructure may have tinted.
            toolConcrete.Click += delegate
            {
                var img = Utilities.BitmapFromResource("Concrete.jpg");
                SetMaterialType(img, toolMaterial, toolAdd, toolConcrete, "concrete");
                toolAdd.DropDownItems[1].BackColor = Color.Transparent;
            };

            toolTimber.Click += delegate
            {   
                var img = Utilities.BitmapFromResource("RoughWoodVert.jpg");
                SetMaterialType(img, toolMaterial, toolAdd, toolTimber, "timber");
                toolAdd.DropDownItems[1].BackColor = Color.Transparent;
            };

            toolSteel.Click += delegate
            {
                var img = Utilities.BitmapFromResource("RustedSteel.jpg");
                SetMaterialType(img, toolMaterial, toolAdd, toolSteel, "steel");
                toolAdd.DropDownItems[1].BackColor = Color.Transparent;
            };
        }

        /// <summary>
        /// toolAdd.ToString() returns the menu item's text, and that text selects which element
        /// lists to change. "Entire Substructure" matches all four branches. The non-short-circuit
        /// | simply evaluates both string comparisons. Hydraulics1 and Hydraulics2 start true and
        /// become false as soon as any matched group is hidden.
        /// </summary>
        private void SetCheckForVisibilityOfSubstructure(ToolStripMenuItem toolAdd,ToolStripMenuItem toolVisible )
        {
            toolVisible.Checked = !toolVisible.Checked;
            var Hydraulics1 = true;
            var Hydraulics2 = true;
            if (toolAdd.ToString() == "Columns" | toolAdd.ToString() == "Entire Substructure")
            {
                foreach (ChartColumn colobj in colList)
                    colobj.Visible = toolVisible.Checked;
                if (toolVisible.Checked == false)
                {
                    Hydraulics1 = toolVisible.Checked;
                    Hydraulics2 = toolVisible.Checked;
                }
            }
            if (toolAdd.ToString() == "Footings" | toolAdd.ToString() == "Entire Substructure")
            {
                foreach (ChartFooting ftgobj in ftgList)
                    ftgobj.Visible = toolVisible.Checked;
                if (toolVisible.Checked == false)
                {
                    Hydraulics1 = false;
                    Hydraulics2 = false;
                }
            }
            if (toolAdd.ToString() == "Tremie Seals" | toolAdd.ToString() == "Entire Substructure")
            {
                foreach (var tremobj in tremieList)
                    tremobj.Visible = toolVisible.Checked;
                if (toolVisible.Checked == false)
                {
                    Hydraulics1 = false;
                    Hydraulics2 = false;
                }
            }
            if (toolAdd.ToString() == "Piles" | toolAdd.ToString() == "Entire Substructure")
            {
                foreach (ChartPile pilobj in pileList)
                    pilobj.Visible = toolVisible.Checked;
                if (toolVisible.Checked == false)
                {
                    Hydraulics1 = false;
                    Hydraulics2 = false;
                }
            }

            if (toolAdd.ToString() != "Entire Substructure")
            {
                ToolStripMenuItem toolAdd1 = (ToolStripMenuItem)toolVisible.OwnerItem;
                ToolStripMenuItem toolEntire = (ToolStripMenuItem)toolAdd1.OwnerItem;
                ToolStripMenuItem toolBase = (ToolStripMenuItem)toolEntire.OwnerItem;
                ToolStripMenuItem toolTop = (ToolStripMenuItem)toolBase.DropDownItems[0];
                ToolStripMenuItem toolHydraulics1 = (ToolStripMenuItem)toolTop.DropDownItems[0];
                toolHydraulics1.Checked = Hydraulics1;
                ToolStripMenuItem toolGroup2 = (ToolStripMenuItem)toolEntire.DropDownItems[0];
                ToolStripMenuItem toolHydraulics2 = (ToolStripMenuItem)toolGroup2.DropDownItems[0];
                toolHydraulics2.Checked = Hydraulics2;
            }
        }

        /// <summary>
        /// The colour is applied only after the modal dialog returns OK. Each matched element gets
        /// the colour, MatType "None" and UseMaterial false, so DrawBridge fills it solid instead
        /// of with its texture.
        /// </summary>
        private void SetColorOfSubstructure(ToolStripMenuItem toolAdd)
        {
            ColorDialog colorDialog = new ColorDialog();
            DialogResult dr = colorDialog.ShowDialog();
            if (dr != DialogResult.OK)
                return;

            if (toolAdd.ToString() == "Columns" | toolAdd.ToString() == "Entire Substructure")
            {
                
                foreach (ChartColumn colobj in colList)
                {
                    colobj.Color = colorDialog.Color;
                    colobj.MatType = "None";
                    colobj.UseMaterial = false;
                }
                
                // Only the Columns and entire branches tint the swatch at child index 1.
                toolAdd.DropDownItems[1].BackColor = colorDialog.Color;
            }

            if (toolAdd.ToString() == "Footings" | toolAdd.ToString() == "Entire Substructure")
            {
                foreach (ChartFooting ftgobj in ftgList)
                {
                    ftgobj.Color = colorDialog.Color;
                    ftgobj.MatType = "None";
                    ftgobj.UseMaterial = false;
                }
            }

            if (toolAdd.ToString() == "Tremie Seals" | toolAdd.ToString() == "Entire Substructure")
            {
                foreach (ChartTremieSeal tremobj in tremieList)
                {
                    tremobj.Color = colorDialog.Color;
                    tremobj.MatType = "None";
                    tremobj.UseMaterial = false;
                }
            }

            if (toolAdd.ToString() == "Piles" | toolAdd.ToString() == "Entire Substructure")
            {
                foreach (ChartPile pilobj in pileList)
                {
                    pilobj.Color = colorDialog.Color;
                    pilobj.MatType = "None";
                    pilobj.UseMaterial = false;
                }
            }

            // For the entire group, the owner's children 1 to 3 each get their child 1 tinted and
            // unchecked, along with that child's first three sub-items. This requires at least
            // four children on the owner, at least two on each of those, and at least three under
            // each child 1; otherwise indexing throws. Index 0 of the owner is left untouched.
            if (toolAdd.ToString() == "Entire Substructure")
            {
                ToolStripMenuItem toolBase = (ToolStripMenuItem)toolAdd.OwnerItem;
                for (int i = 1; i < 4; i++)
                {
                    ToolStripMenuItem toolEntire = (ToolStripMenuItem)toolBase.DropDownItems[i];
                    toolEntire.DropDownItems[1].BackColor = colorDialog.Color;
                    ToolStripMenuItem toolMat = (ToolStripMenuItem)toolEntire.DropDownItems[1];
                    toolMat.Checked = false;
                    for (int ii = 0; ii < 3; ii++)
                    {
                        ToolStripMenuItem toolSurface = (ToolStripMenuItem)toolMat.DropDownItems[ii];
                        toolSurface.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Both pens are 2 px wide. The dashed pen's 4,2 pattern is measured in pen widths, giving
        /// 8 px dashes and 4 px gaps. It outlines piles drawn as symbols.
        /// </summary>
        private void DrawBridge(Graphics g)
        {
            Pen BoundaryPen = new Pen(Color.Black, 2f);
            Pen BoundaryPen1 = new Pen(Color.Black, 2f);
            float[] dashValues = { 4f, 2f };
            BoundaryPen1.DashPattern = dashValues;

            int i = 0;

            if (SubVisible)
            {

                // Items are matched to their styles by position, so colList, ftgList, tremieList
                // and pileList must each hold at least as many entries as SubItemsList, or
                // indexing throws.
                foreach (SubstructureItem subitem in Brease.SubItemsList)
                {
                    DrawSubstructureItem(subitem);
                    ChartColumn col = colList[i];
                    ChartFooting ftg = ftgList[i];
                    ChartTremieSeal tremie = tremieList[i];
                    ChartPile pile = pileList[i];
                    // Maps SubTransparency from the 0–10 scale to alpha 255–0; for example, 4
                    // gives 255 − 102 = 153. Values outside 0–10 give an alpha outside 0–255, and
                    // Color.FromArgb then throws.
                    int Transparency = Convert.ToInt32(255d - SubTransparency * 25.5d);
                    Color MyColor = Color.FromArgb(Transparency, col.Color);
                    SolidBrush FillBrush = new SolidBrush(MyColor);
                    // A separate brush is needed because pile symbols use a fixed alpha of 30, set
                    // below, independent of the transparency setting.
                    SolidBrush FillBrushPiles = new SolidBrush(MyColor);

                    // Each visible polygon is outlined before it is filled, so a translucent fill
                    // overlays the inner half of the 2 px border. A TextureBrush is built from
                    // col.Material for every visible column even when a solid fill is used, so
                    // Material must hold a valid image.
                    foreach (PointF[] colPoints in ColumnPoints)
                    {
                        if (col.Visible) 
                        {
                            g.DrawPolygon(BoundaryPen, colPoints);
                            Brush = new TextureBrush(col.Material);
                            if (!col.UseMaterial)
                            {
                                g.FillPolygon(FillBrush, colPoints);
                            }
                            else
                            {
                                g.FillPolygon(Brush, colPoints);
                            }
                            Brush.Dispose();
                        }
                    }
                    // The same brush is reused by changing its colour, which avoids creating one
                    // brush per group.
                    FillBrush.Color = Color.FromArgb(Transparency, ftg.Color);
                    foreach (PointF[] footingPoints in FootingPoints)
                    {
                        if (ftg.Visible)
                        {
                            g.DrawPolygon(BoundaryPen, footingPoints);
                            if (!ftg.UseMaterial)
                            {
                                g.FillPolygon(FillBrush, footingPoints);

                            }
                            else
                            {
                                Brush = new TextureBrush(ftg.Material);
                                g.FillPolygon(Brush, footingPoints);
                                Brush.Dispose();
                            }
                        }
                    }
                    FillBrush.Color = Color.FromArgb(Transparency, tremie.Color);
                    foreach (PointF[] tremieSealPoints in TremieSealPoints)
                    {
                        if (tremie.Visible)
                        {
                            g.DrawPolygon(BoundaryPen, tremieSealPoints);
                            if (!tremie.UseMaterial)
                            {
                                g.FillPolygon(FillBrush, tremieSealPoints);
                            }
                            else
                            {
                                Brush = new TextureBrush(tremie.Material);
                                g.FillPolygon(Brush, tremieSealPoints);
                                Brush.Dispose();
                            }
                        }
                    }
                    FillBrush.Color = Color.FromArgb(Transparency, pile.Color);
                    FillBrushPiles.Color = Color.FromArgb(30, pile.Color);
                    foreach (PointF[] pilePoints in PilePoints)
                    {
                        if (pile.Visible)
                        {
                            if (!pile.UseMaterial)
                            {
                                // UsePileSymbol is set in CreatePiles when pile size data is
                                // incomplete. Such piles get the dashed outline and the faint
                                // fixed-alpha fill, so they read as placeholders rather than sized
                                // piles.
                                if (subitem.UsePileSymbol)
                                {
                                    g.DrawPolygon(BoundaryPen1, pilePoints);
                                    g.FillPolygon(FillBrushPiles, pilePoints);
                                }
                                else
                                {
                                    g.DrawPolygon(BoundaryPen, pilePoints);
                                    g.FillPolygon(FillBrush, pilePoints);
                                }
                            }
                            else
                            {
                                g.DrawPolygon(BoundaryPen, pilePoints);
                                Brush = new TextureBrush(pile.Material);
                                g.FillPolygon(Brush, pilePoints);
                                Brush.Dispose();
                            }
                        }
                    }
                    foreach (Rectangle rectangle in SubElementRectangles)
                    {
                        g.DrawRectangle(BoundaryPen, rectangle);
                        using (var rectBrush = new SolidBrush(Color.FromArgb(Transparency, col.Color)))
                            g.FillRectangle(rectBrush, rectangle);
                    }
                    // The point lists are shared by all items. Clearing them here means the next
                    // item's DrawSubstructureItem starts empty. Without this, earlier items'
                    // polygons would be redrawn in later items' colours.
                    ColumnPoints.Clear();
                    FootingPoints.Clear();
                    TremieSealPoints.Clear();
                    PilePoints.Clear();
                    SubElementRectangles.Clear();
                    FillBrush.Dispose();
                    FillBrushPiles.Dispose();
                    i++;
                }
                // Labels are created only while no "Bridge Label" annotation exists. The first
                // paint with annotations visible adds one label per item, at its EStation and
                // ItemBottomElevation, and later paints find the existing label and skip this
                // block.
                var bl = AnnotationList.FirstOrDefault((item => item.Type == "Bridge Label"));
                if (bl == null)
                {
                    if (annotation.Visible)
                    {
                        foreach (SubstructureItem subitem in Brease.SubItemsList)
                        {
                            string ba = subitem.Name + " " + subitem.ItemNumber;
                            var a = new Annotation
                            {
                                XScale = Xscale,
                                X = subitem.EStation,
                                Y = subitem.ItemBottomElevation,
                                BegSta = subitem.EStation,
                                BegElev = subitem.ItemBottomElevation,
                                Name = ba,
                                Type = "Bridge Label",
                                Attribute = ba,
                                Size = DefaultFont.Size
                            };
                            a.UpdateGraphics(g);
                            AnnotationList.Add(a);
                        }
                    }
                }
            }

            // With the superstructure hidden, the pens are released here because the method
            // returns before the disposal at its end.
            if (SuperVisible == false)
            {
                BoundaryPen.Dispose();
                BoundaryPen1.Dispose();
                return;
            }
            // The polygon is recomputed on each paint, so edits to StationDepthList appear on the
            // next refresh.
            CreateSuperstructure();
            g.DrawPolygon(BoundaryPen, BridgePolygon);
            if (!SuperUseMaterial)
            {
                // Uses the same 0–10 to alpha mapping as the substructure; for example, 2 gives
                // 255 − 51 = 204.
                int Transparency = Convert.ToInt32(255d - SuperTransparency * 25.5d);
                Color MyColor = Color.FromArgb(Transparency, SuperColor);
                SolidBrush FillBrush = new SolidBrush(MyColor);
                g.FillPolygon(FillBrush, BridgePolygon);
                FillBrush.Dispose();
            }
            else
            {
                Brush = new TextureBrush(SuperMaterial);
                g.FillPolygon(Brush, BridgePolygon);
                Brush.Dispose();
            }
            BoundaryPen.Dispose();
            BoundaryPen1.Dispose();
            Brush.Dispose();
        }

        /// <summary>
        /// The effective station shifts LStation by CrossSlopeHorizDist × tan(skew in degrees); for
        /// example, LStation 100, distance 20 and skew 45° give 100 + 20 × 1 = 120. That value goes
        /// into the shared Sta field, which the Create* methods read as the horizontal centre.
        /// FindMaxItemHeight widens the MinY/MaxY extents before the shapes are built.
        /// </summary>
        public void DrawSubstructureItem(SubstructureItem subItem)
        {
            subItem.EStation = subItem.LStation + Brease.CrossSlopeHorizDist * Math.Tan(Convert.ToDouble(subItem.BridgeSkew) * Math.PI / 180d);
            Sta = subItem.EStation;
            // Calculate max width
            double ItemMaxWidth = FindMaxItemWidth(subItem);
            // Calculate max height
            FindMaxItemHeight(subItem);
            // The foundation code decides which shapes are built. "Sft" and any code not listed
            // here produce no polygons, so nothing is drawn for that item apart from its label.
            switch (subItem.FoundationType)
            {
                case "SF":
                    {
                        CreateColumn(subItem);
                        CreateFooting(subItem);
                        break;
                    }
                case "SFS":
                    {
                        CreateColumn(subItem);
                        CreateFooting(subItem);
                        CreateTremieSeal(subItem);
                        break;
                    }
                case "PC":
                    {
                        CreateColumn(subItem);
                        CreateFooting(subItem);
                        CreatePiles(subItem);
                        break;
                    }
                case "PCS":
                    {
                        CreateColumn(subItem);
                        CreateFooting(subItem);
                        CreateTremieSeal(subItem);
                        CreatePiles(subItem);
                        break;
                    }
                case "PE":
                    {
                        CreateColumn(subItem);
                        break;
                    }
                case "Sft":
                    {
                        break;
                    }
                case "?":
                    {
                        CreateColumn(subItem);
                        break;
                    }
            }
        }

        /// <summary>
        /// The polygon has 2n points. The first n trace the top profile left to right; the last n
        /// return right to left at elevation minus depth, closing the outline. SubItemsList must
        /// hold at least one item because its first entry is read.
        /// </summary>
        public void CreateSuperstructure()
        {

            int numPts = Brease.StationDepthList.Count;
            BridgePolygon = new PointF[numPts * 2];
            var fsubitem = Brease.SubItemsList[0];
            var lsubitem = Brease.SubItemsList[Brease.SubItemsList.Count - 1];
            double fStaWAM = Brease.StationDepthList[0].Station + Math.Tan(Convert.ToDouble(fsubitem.BridgeSkew) * Math.PI / 180d) * Brease.CrossSlopeHorizDist;
            double lStaWAM = Brease.StationDepthList[numPts - 1].Station + Math.Tan(Convert.ToDouble(lsubitem.BridgeSkew) * Math.PI / 180d) * Brease.CrossSlopeHorizDist;

            // Entries are used in list order, so StationDepthList is expected to run in increasing
            // station for the outline not to cross itself.
            for (int p = 0, loopTo = numPts - 1; p <= loopTo; p++)
            {
                double plotSta = Brease.StationDepthList[p].Station;
                double plotElev = Brease.StationDepthList[p].Elevation;
                BridgePolygon[p] = P(plotSta, plotElev);
            }

            // p runs from n down to 1 and writes slot 2n − p from point p − 1. For n = 3, slots 3,
            // 4 and 5 receive points 2, 1 and 0.
            for (int p = numPts; p >= 1; p -= 1)
            {
                double plotSta = Brease.StationDepthList[p - 1].Station;
                double plotElev = Brease.StationDepthList[p - 1].Elevation;
                // FindIndex always succeeds, because the point's own station satisfies >=. With
                // repeated stations it returns the first one, so its depth is used.
                int index = Brease.StationDepthList.FindIndex((StationDepthPoint x) => x.Station >= plotSta);
                if (index >= Brease.StationDepthList.Count)
                    return;
                double plotThickness = Brease.StationDepthList[index].Depth;
                BridgePolygon[numPts * 2 - p] = P(plotSta, plotElev - plotThickness);
            }
        }

        /// <summary>
        /// Builds one quadrilateral per column in the order top-left, top-right, bottom-right,
        /// bottom-left, so the corners trace the outline without crossing. FindXPxlChart is given a
        /// width string, the shared Sta and a side name.
        /// </summary>
        public void CreateColumn(SubstructureItem subItem)
        {

            double ColumnBottomWidth = Convert.ToDouble(subItem.ColumnBottomWidth);

            // colTC

            int YPxl;
            int XPxl;
            YPxl = FindYPxlChart(subItem.ColumnTopElevation);
            XPxl = FindXPxlChart(subItem.ColumnTopWidth, Sta, "Left");
            var colTC = new Point(XPxl, YPxl);
            XPxl = FindXPxlChart(subItem.ColumnTopWidth, Sta, "Right");
            var colTD = new Point(XPxl, YPxl);

            // For "PE" the column runs down to the pile tip. ItemBottomElevation is set too, and
            // the bridge label is placed at that elevation.
            if (subItem.FoundationType == "PE")
            {
                subItem.ItemBottomElevation = subItem.ColumnBottomElevation = Convert.ToDouble(subItem.PileTipElevation);
            }

            // For "?" the bottom follows the ground at the column's right edge, LStation plus half
            // the bottom width, taken from the first visible cross section. Beyond that section's
            // last station, the last point's elevation is used. Example: LStation 200 and width 10
            // give 205; if the section ends at 203, the elevation at 203 is used. With no visible
            // section, the bottom stays at 0.
            if (subItem.FoundationType == "?")
            {
                double colX2 = subItem.LStation + ColumnBottomWidth / 2d;
                double yOrg = 0d;
                double lastSta = 0d;
                double lastElev = 0d;
                foreach (InterSection xs in XSectionList)
                {
                    if (!xs.Visible)
                        continue;
                    lastSta = xs.Data.Max((i) => i.Station);
                    lastElev = xs.Data.Find((i) => i.Station >= lastSta).Elevation;
                    if (lastSta <= colX2)
                    {
                        yOrg = lastElev;
                    }
                    else
                    {
                        yOrg = xs.Data.Find((i) => i.Station >= colX2).Elevation;
                    }
                    break;
                }
                subItem.ItemBottomElevation = subItem.ColumnBottomElevation = yOrg;
            }

            // colBC
            YPxl = FindYPxlChart(subItem.ColumnBottomElevation);
            XPxl = FindXPxlChart(subItem.ColumnBottomWidth, Sta, "Right");
            var colBC = new Point(XPxl, YPxl);

            // The same search repeats at the left edge, LStation minus half the width. It
            // overwrites ColumnBottomElevation before the left corner is placed, so each bottom
            // corner follows the ground under its own edge.
            if (subItem.FoundationType == "?")
            {
                double colX2 = subItem.LStation - ColumnBottomWidth / 2d;
                double yOrg = 0d;
                double lastSta = 0d;
                double lastElev = 0d;
                foreach (InterSection xs in XSectionList)
                {
                    if (!xs.Visible)
                        continue;
                    lastSta = xs.Data.Max((i) => i.Station);
                    lastElev = xs.Data.Find((i) => i.Station >= lastSta).Elevation;
                    if (lastSta <= colX2)
                    {
                        yOrg = lastElev;
                    }
                    else
                    {
                        yOrg = xs.Data.Find((i) => i.Station >= colX2).Elevation;
                    }
                    break;
                }
                subItem.ItemBottomElevation = subItem.ColumnBottomElevation = yOrg;
            }

            // colBD
            YPxl = FindYPxlChart(subItem.ColumnBottomElevation);
            XPxl = FindXPxlChart(subItem.ColumnBottomWidth, Sta, "Left");
            var colBD = new Point(XPxl, YPxl);

            // Plot
            var colPlotPoints = new List<PointF>();
            colPlotPoints.Add(colTC);
            colPlotPoints.Add(colTD);
            colPlotPoints.Add(colBC);
            colPlotPoints.Add(colBD);

            var colPoints = colPlotPoints.ToArray();
            ColumnPoints.Add(colPoints);

            // Only "SFS" columns are also recorded in ColumnData, as a list copy of the corners;
            // ColumnPoints is cleared per item by DrawBridge.
            if (subItem.FoundationType == "SFS")
            {
                ColumnData.Add(colPoints.ToList());
            }
        }

        /// <summary>
        /// An empty bottom elevation means the item has no footing, so no polygon is added. The
        /// corners A, B, C, D run top-left, top-right, bottom-right, bottom-left.
        /// </summary>
        private void CreateFooting(SubstructureItem subItem)
        {
            if (subItem.FootingBottomElevation == "")
            {
                return;
            }

            double ftgTopElev = subItem.FootingTopElevation;
            string ftgWidth = subItem.FootingWidth;
            double ftgBotElev = Convert.ToDouble(subItem.FootingBottomElevation);

            int YPxl = FindYPxlChart(ftgTopElev);
            int XPxl = FindXPxlChart(ftgWidth, Sta, "Left");
            var ftgA = new Point(XPxl, YPxl);
            XPxl = FindXPxlChart(ftgWidth, Sta, "Right");
            var ftgB = new Point(XPxl, YPxl);

            YPxl = FindYPxlChart(ftgBotElev);
            XPxl = FindXPxlChart(ftgWidth, Sta, "Right");
            var ftgC = new Point(XPxl, YPxl);
            XPxl = FindXPxlChart(ftgWidth, Sta, "Left");
            var ftgD = new Point(XPxl, YPxl);

            // Plot
            var ftgPlotPoints = new List<PointF>();
            ftgPlotPoints.Add(ftgA);
            ftgPlotPoints.Add(ftgB);
            ftgPlotPoints.Add(ftgC);
            ftgPlotPoints.Add(ftgD);

            var ftgPoints = ftgPlotPoints.ToArray();
            FootingPoints.Add(ftgPoints);
        }

        /// <summary>
        /// The seal hangs directly below the footing: its top is the footing's bottom elevation and
        /// it uses the footing width. FootingBottomElevation must therefore parse as a number
        /// whenever a seal bottom is given.
        /// </summary>
        private void CreateTremieSeal(SubstructureItem subItem)
        {
            if (subItem.TremieSealBottomElevation == "")
            {
                return;
            }

            double ftgTopElev = Convert.ToDouble(subItem.FootingBottomElevation);
            string ftgWidth = subItem.FootingWidth;
            double ftgBotElev = Convert.ToDouble(subItem.TremieSealBottomElevation);

            int YPxl = FindYPxlChart(ftgTopElev);
            int XPxl = FindXPxlChart(ftgWidth, Sta, "Left");
            var ftgA = new Point(XPxl, YPxl);
            XPxl = FindXPxlChart(ftgWidth, Sta, "Right");
            var ftgB = new Point(XPxl, YPxl);

            YPxl = FindYPxlChart(ftgBotElev);
            XPxl = FindXPxlChart(ftgWidth, Sta, "Right");
            var ftgC = new Point(XPxl, YPxl);
            XPxl = FindXPxlChart(ftgWidth, Sta, "Left");
            var ftgD = new Point(XPxl, YPxl);

            // Plot
            var ftgPlotPoints = new List<PointF>();
            ftgPlotPoints.Add(ftgA);
            ftgPlotPoints.Add(ftgB);
            ftgPlotPoints.Add(ftgC);
            ftgPlotPoints.Add(ftgD);

            var ftgPoints = ftgPlotPoints.ToArray();
            TremieSealPoints.Add(ftgPoints);
        }

        /// <summary>
        /// Symbol mode applies when width or spacing is blank, or when the pile count is blank. In
        /// that mode a single pile of width 1 is drawn centred on the station.
        /// </summary>
        private void CreatePiles(SubstructureItem subItem)
        {
            subItem.UsePileSymbol = !(subItem.PileWidth != "" & subItem.PileSpacing != "") || subItem.PileNumber == "";

            int YPxl, 
                XPxl, 
                Width;

            // These defaults, one pile with spacing 1 and width 1, are what symbol mode draws
            // with. Real values replace them only for sized piles.
            int PN = 1;
            double PS = 1.0d, 
                PW = subItem.UsePileSymbol ? 1d : Convert.ToDouble(subItem.PileWidth);
            PointF PA, 
                PB, 
                PC, 
                PD;
            
            double SubSta = subItem.EStation;
            double minSta;
            switch (subItem.FoundationType)
            {
                case "PC":
                    {
                        // The piles hang from the footing bottom. Width actually holds the pixel
                        // row of the pile tip, not a width.
                        YPxl = FindYPxlChart(Convert.ToDouble(subItem.FootingBottomElevation));
                        Width = FindYPxlChart(Convert.ToDouble(subItem.PileTipElevation));
                        if (!subItem.UsePileSymbol)
                        {
                            // The count is parsed as a double and truncated, so "3.7" gives 3
                            // piles.
                            PN = (int)Convert.ToDouble(subItem.PileNumber);
                            PS = Convert.ToDouble(subItem.PileSpacing);
                        }

                        for (int P = 1; P <= PN; P++)
                        {
                            // The group is centred on SubSta with centres PS apart, because the
                            // start offset reduces to (PN − 1) × PS / 2. Example: PN 3, PS 5, PW
                            // 1, SubSta 100 gives centres at 95, 100 and 105.
                            minSta = SubSta - ((PN) * (PW) + (PS - PW) * (PN - 1)) / 2d + (PW) / 2d + (P - 1) * PS;
                            XPxl = FindXPxlChart(PW.ToString(), minSta, "Left");
                            int XPxl2 = FindXPxlChart(PW.ToString(), minSta, "Right");
                            PA = new PointF(XPxl, YPxl);
                            PB = new PointF(XPxl2, YPxl);
                            PC = new PointF(XPxl, Width);
                            PD = new PointF(XPxl2, Width);
                            // Points are ordered PA, PB, PD, PC (top-left, top-right,
                            // bottom-right, bottom-left) so the polygon traces the perimeter
                            // instead of crossing itself.
                            var PP = new[]
                            {
                                PA,
                                PB,
                                PD,
                                PC
                            };
                            PilePoints.Add(PP);

                        }

                        return;
                    }

                case "PCS":
                    {
                        // With a seal, the piles start at the seal's bottom rather than the
                        // footing's.
                        YPxl = FindYPxlChart(Convert.ToDouble(subItem.TremieSealBottomElevation));
                        Width = FindYPxlChart(Convert.ToDouble(subItem.PileTipElevation));
                        if (!subItem.UsePileSymbol)
                        {
                            PN = (int)Convert.ToDouble(subItem.PileNumber);
                            PS = Convert.ToDouble(subItem.PileSpacing);
                        }

                        for (int P = 1; P <= PN; P++)
                        {
                            minSta = SubSta - ((PN) * (PW) + (PS - PW) * (PN - 1)) / 2d + (PW) / 2d + (P - 1) * PS;
                            XPxl = FindXPxlChart(subItem.PileWidth, minSta, "Left");
                            int XPxl2 = FindXPxlChart(subItem.PileWidth, minSta, "Right");
                            PA = new PointF(XPxl, YPxl);
                            PB = new PointF(XPxl2, YPxl);
                            PC = new PointF(XPxl, Width);
                            PD = new PointF(XPxl2, Width);
                            var PP = new[]
                            {
                                PA,
                                PB,
                                PD,
                                PC
                            };
                            PilePoints.Add(PP);

                        }
                        return;
                    }

                case "PE":
                    {
                        YPxl = FindYPxlChart(Convert.ToDouble(subItem.ColumnBottomElevation));
                        Width = FindYPxlChart(Convert.ToDouble(subItem.PileTipElevation));
                        minSta = SubSta - (PW) / 2d;
                        XPxl = FindXPxlChart("", minSta, null);
                        int XPxl2 = FindXPxlChart(PW.ToString(), minSta + (PW) / 2d, "Right");
                        PA = new PointF(XPxl, YPxl);
                        PB = new PointF(XPxl2, YPxl);
                        PC = new PointF(XPxl, Width);
                        PD = new PointF(XPxl2, Width);
                        var PP = new[]
                        {
                            PA,
                            PB,
                            PD,
                            PC
                        };
                        PilePoints.Add(PP);
                        break;
                    }

                case "Sft":
                    {
                        YPxl= FindYPxlChart(Convert.ToDouble(subItem.ColumnTopElevation));
                        Width = FindYPxlChart(Convert.ToDouble(subItem.PileTipElevation));

                        break;
                    }

                case "?":
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Only ever pushes the shared MinY/MaxY extents outward; blank elevation strings are
        /// skipped. The seal block uses the footing top as its upper bound. The pile tip can raise
        /// MaxY as well as lower MinY.
        /// </summary>
        private void FindMaxItemHeight(SubstructureItem subItem)
        {
            if (subItem.FootingBottomElevation != "")
            {
                double ftgBotElev = Convert.ToDouble(subItem.FootingBottomElevation);
                double ftgTopElev = Convert.ToDouble(subItem.FootingTopElevation);
                MinY = ftgBotElev < MinY ? ftgBotElev : MinY;
                MaxY = ftgTopElev > MaxY ? ftgTopElev : MaxY;
            }

            if (subItem.TremieSealBottomElevation != "")
            {
                double ftgTopElev = Convert.ToDouble(subItem.FootingTopElevation);
                double ftgBotElev = Convert.ToDouble(subItem.TremieSealBottomElevation);
                MinY = ftgBotElev < MinY ? ftgBotElev : MinY;
                MaxY = ftgTopElev > MaxY ? ftgTopElev : MaxY;
            }

            if (subItem.PileTipElevation == "")
                return;
            double pileTipElev = Convert.ToDouble(subItem.PileTipElevation);
            MinY = pileTipElev < MinY ? pileTipElev : MinY;
            MaxY = pileTipElev > MaxY ? pileTipElev : MaxY;
        }

        /// <summary>
        /// Returns the largest of the column top width, column bottom width, footing width and
        /// pile-group width, or 0 when all are blank. The group width is PileWidth × count +
        /// spacing × (count − 1); for example, 1 × 3 + 5 × 2 = 13.
        /// </summary>
        private static double FindMaxItemWidth(SubstructureItem subItem)
        {
            double MxWidth = 0d;
            double ItmWidth = 0d;
            if (subItem.ColumnTopWidth != "")
            {
                ItmWidth = Convert.ToDouble(subItem.ColumnTopWidth);
                MxWidth = ItmWidth > MxWidth ? ItmWidth : MxWidth;
            }

            if (subItem.ColumnBottomWidth != "")
            {
                ItmWidth = Convert.ToDouble(subItem.ColumnBottomWidth);
                MxWidth = ItmWidth > MxWidth ? ItmWidth : MxWidth;
            }

            if (subItem.FootingWidth != "")
            {
                ItmWidth = Convert.ToDouble(subItem.FootingWidth);
                MxWidth = ItmWidth > MxWidth ? ItmWidth : MxWidth;
            }

            if (subItem.PileSpacing != "" && subItem.PileWidth != "" && subItem.PileNumber != "")
            {
                ItmWidth = Convert.ToDouble(subItem.PileWidth) * Convert.ToDouble(subItem.PileNumber)
                                                               + Convert.ToDouble(subItem.PileSpacing) * (Convert.ToDouble(subItem.PileNumber) - 1d);
                MxWidth = ItmWidth > MxWidth ? ItmWidth : MxWidth;
            }
            return MxWidth;
        }

        /// <summary>
        /// Intersects the infinite lines through the two point pairs by writing each as a·x + b·y =
        /// c and solving with Cramer's rule. The result can lie outside both segments. Example:
        /// (0,0)–(2,2) and (0,2)–(2,0) give delta −8 and the point (1,1). Only an exact zero delta
        /// is treated as parallel; nearly parallel lines yield very large coordinates.
        /// </summary>
        private static PointF FindIntersection(PointF s1, PointF e1, PointF s2, PointF e2)
        {
            float a1 = e1.Y - s1.Y;
            float b1 = s1.X - e1.X;
            float c1 = a1 * s1.X + b1 * s1.Y;
            float a2 = e2.Y - s2.Y;
            float b2 = s2.X - e2.X;
            float c2 = a2 * s2.X + b2 * s2.Y;
            float delta = a1 * b2 - a2 * b1;
            //If lines are parallel, intersection point will contain NaN
            return delta == 0 ? new PointF(float.NaN, float.NaN) : new PointF((b2 * c1 - b1 * c2) / delta, (a1 * c2 - a2 * c1) / delta);
        }

        public bool MouseD { get; set; }

        public bool MouseR { get; set; }

        public bool MouseM { get; set; }

        public bool Freeze { get; set; }

        public Panel Panel { get; set; }

        public bool Hydraulics { get; set; } 

        /// <summary>
        /// Panel is set to chartPanel before MouseMoving runs, so Panel refers to this panel for
        /// the whole call.
        /// </summary>
        private void chartPanel_MouseMove(object sender, MouseEventArgs e)
        {
            Panel = chartPanel;
            MouseMoving(e);
        }
    }
}

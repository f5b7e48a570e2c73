/*
 * Holds the data types the cross-section chart draws, plus its hydraulic-section drawing and
 * Manning n entry. DrawHydraulicSections fills each hydraulic section of the active cross-section
 * as a polygon and marks its water surface with a triangle symbol. When there are several
 * sections, it also stacks velocity, unit-discharge and shear-stress labels under each one.
 * AddNValues snaps the mouse to a nearby ground point, and ManningKeyDown stores the typed n value
 * in the last NList entry. LotbMaterialCatalog must be loaded from a folder of pattern bitmaps
 * before its lookups return anything, and the brushes it caches live until the next Load.
 */
using MathNet.Numerics.Distributions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using static Brease1.FormLOTB;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        public class ColorsList : List<Color> { }

        public class InterSectionsList : List<Chart.InterSection> { }

        /// <summary>
        /// One plotted cross-section: its ground points in Data plus the hydraulic results drawn
        /// over it.
        /// </summary>
        public class InterSection
        {
            public bool Visible = true;
            public Color Color;
            public string Name;
            public int Thickness = 2;
            public DashStyle LineStyle = DashStyle.Solid;
            public string ShapeStyle = "Rectangle";
            public string MarkerSize = "Dynamic";
            /// <summary>
            /// Alpha value from 0 to 255; the default of byte.MaxValue (255) is fully opaque.
            /// </summary>
            public int Opacity = byte.MaxValue;
            public List<Chart.InterSectionData> Data = new List<Chart.InterSectionData>();
            public HydraulicList HList = new HydraulicList();
            public Hydraulics Hydraulic = new Hydraulics();
        }

        public class InterSectionData
        {
            public double Station { get; set; }

            public double Elevation { get; set; }
        }

        public class EarthList : List<Chart.EarthSection> { }

        /// <summary>
        /// A ground layer drawn as a polygon from EData.
        /// </summary>
        public class EarthSection
        {
            public bool Visible = true;
            /// <summary>
            /// Fill color with alpha 100 of 255, so whatever is drawn underneath stays partly
            /// visible.
            /// </summary>
            public Color Roughness = Color.FromArgb(100, Color.Sienna);
            public List<Chart.EarthData> EData = new List<Chart.EarthData>();
        }

        public class EarthData
        {
            public double Station;
            public double Elevation;
        }

        public static class LotbCatalog
        {
            /// <summary>
            /// Gives "key - description" for a known code and the key unchanged otherwise, e.g.
            /// "sc" gives "sc - Clayey Sand" because the lookup ignores case but the caller's text
            /// is returned as given. A blank key gives an empty string.
            /// </summary>
            public static string GetMaterialDisplay(string key)
            {
                if (string.IsNullOrWhiteSpace(key)) return string.Empty;

                if (_materialDescriptions.TryGetValue(key, out var description))
                    return key + " - " + description;

                return key;
            }

            // Known LOTB material descriptions
            private static readonly Dictionary<string, string> _materialDescriptions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "SM", "Silty Sand" },
                { "SC", "Clayey Sand" },
                { "GP", "Poorly-Graded Gravel (w Sand)" }
            };
        }

        public class Annotation
        {
            public double X {  get; set; }
            public double Y { get; set; }
            public Graphics Graphics { get; private set; }
            public double XScale { get; set; }
            public string Name { get; set; }
            public bool Visible { get; set; } = true;
            public float Angle { get; set; }

            public string Type { get; set; }

            public double BegSta { get; set; }

            public double BegElev { get; set; }

            public double EndSta { get; set; }

            public double EndElev { get; set; }

            public double Size { get; set; }

            public string Attribute { get; set; }

            public int ActiveNode { get; set; }

            public Rectangle NodeRectangle { get; set; }        

            /// <summary>
            /// Sets BegSta, BegElev, EndSta and EndElev to the rounded anchor point, so both ends
            /// are the same point. For a Bridge Label, the text is also centred on X: the text
            /// width in pixels is truncated to an int, divided by XScale to get station units, and
            /// halved. For example, a width of 80 and an XScale of 4 move the point 10 units left,
            /// so an X of 100.004 becomes 90.0. X itself is overwritten with that value.
            /// </summary>
            public void UpdateGraphics(Graphics g)
            {
                Font font = new Font(Control.DefaultFont.FontFamily, (float)this.Size, FontStyle.Regular);

                if (this.Type == "Bridge Label")
                {
                    BegSta = X = Math.Round(this.X, 2) - ((int)g.MeasureString(this.Name, font).Width / this.XScale / 2.0);
                }
                else
                {
                    BegSta = Math.Round(this.X, 2);
                }

                font.Dispose();
                BegElev = Math.Round(this.Y, 2);
                EndSta = BegSta;
                EndElev = BegElev;
            }

        }

        public class Pencil
        {
            public List<double> Stations { get; set; }
            public List<double> Elevations { get; set; }
            public Rectangle NodeRectangle { get; set; }
            public int Thickness { get; set; }
            public Color Color { get; set; }

            public Pencil()
            {
                this.Stations = new List<double>();
                this.Elevations = new List<double>();
                this.Thickness = 3;
            }
        }

        public class Polyg
        {
            public List<double> Stations { get; set; }
            public List<double> Elevations { get; set; }
            public Rectangle NodeRectangle { get; set; }
            public int Thickness { get; set; }
            public Color Color { get; set; }

            public Polyg()
            {
                this.Stations = new List<double>();
                this.Elevations = new List<double>();
                this.Thickness = 3;
            }
        }

        public class ChartColumn : ChartSubItems { }

        public class ChartFooting : ChartSubItems { }

        public class ChartTremieSeal : ChartSubItems { }

        public class ChartPile : ChartSubItems { }

        public class BridgeLayer
        {
            public List<Sub> SubList { get; set; } = new List<Sub>();
            public List<Super> SuperList { get; set; } = new List<Super>();
        }

        public class Sub
        {
            public bool Visible { get; set; }
            public Color Color { get; set; }
        }

        public class Super
        {
            public bool Visible { get; set; }
            public Color Color { get; set; }
        }

        public class ChartColumnList : List<ChartColumn> { }

        public class ChartFootingList : List<ChartFooting> { }

        public class ChartTremieSealList : List<ChartTremieSeal> { }

        public class ChartPileList : List<ChartPile> {}
        
        /// <summary>
        /// Shared display settings for the substructure parts (columns, footings, tremie seals,
        /// piles).
        /// </summary>
        public class ChartSubItems
        {
            public bool Visible { get; set; } = true;
            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Gray;
            public bool UseMaterial { get; set; } = false;
            /// <summary>
            /// Every new item calls BitmapFromResource for its default image.
            /// </summary>
            public System.Drawing.Image Material { get; set; } = Utilities.BitmapFromResource("None.jpg");
            public string MatType { get; set; } = "None";
        }

        /// <summary>
        /// Draws nothing when the active section has no hydraulic sections. It also draws nothing
        /// when more than one cross-section is visible: in that case the hydraulic sections are
        /// cleared and must be computed again before anything shows.
        /// </summary>
        private void DrawHydraulicSections(Graphics g)
        {
            if (this.ActiveSection?.Hydraulic.HydSections.Count == 0)
                return;

            if ((this.XSectionList.Where<InterSection>(i => i.Visible).Count() <= 1) == false)
            {
                this.ActiveSection?.Hydraulic.HydSections.Clear();
            }
            else
            {
                List<double> source1 = new List<double>();
                List<double> source2 = new List<double>();
                // Max and Min throw on an empty HData list, so a section with no points stops the
                // whole drawing pass instead of throwing out of the paint.
                try
                {
                    source1 = this.ActiveSection.Hydraulic.HydSections.Select<HydraulicSection, double>(
                        hS => hS.HData.Max<HydraulicSectionPoints>(i => i.Station)).ToList<double>();
                    source2 = this.ActiveSection.Hydraulic.HydSections.Select<HydraulicSection, double>(
                        hS => hS.HData.Min<HydraulicSectionPoints>(i => i.Station)).ToList<double>();
                }
                catch (Exception)
                {
                    return;
                }

                // Midpoint of the full span of all hydraulic sections, used as the water-surface
                // symbol's station. For example, sections spanning 10–40 and 40–90 give (90 + 10)
                // / 2 = 50.
                double station = (source1.Max<double>(i => i) + source2.Min<double>(i => i)) / 2.0;
                List<PointF[]> pointFArrayList = new List<PointF[]>();
                int index = -1;

                foreach (HydraulicSection hydSection in this.ActiveSection.Hydraulic.HydSections)
                {
                    ++index;
                    List<HydraulicSectionPoints> hdata = hydSection.HData;

                    if (hydSection.Visible)
                    {
                        PointF[] points = new PointF[hdata.Count];
                        int num1 = 0;
                        // The water surface elevation for the symbol is the highest point of this
                        // section's outline.
                        double wsel = hdata.Max<HydraulicSectionPoints>(i => i.Elevation);
                        PointF pointF1 = new PointF();

                        foreach (HydraulicSectionPoints hydraulicSectionPoints in hdata)
                        {
                            double elevation = hydraulicSectionPoints.Elevation;
                            double station1 = hydraulicSectionPoints.Station;
                            // P converts station and elevation to panel coordinates. The last
                            // point is kept separately as the vertical anchor for the labels.
                            PointF pointF2 = this.P(station1, elevation);

                            if (num1 == hdata.Count - 1)
                                pointF1 = this.P(station1, elevation);

                            points[num1++] = pointF2;
                        }

                        pointFArrayList.Add(points);
                        SolidBrush solidBrush = new SolidBrush(hydSection.Color);
                        Pen pen = new Pen(Color.Transparent);
                        g.DrawPolygon(pen, points);
                        g.FillPolygon(solidBrush, points);
                        solidBrush.Dispose();
                        pen.Dispose();
                        // Vertical black line at the section's right end, from the water surface
                        // down to EndEl, separating it from the next section.
                        g.DrawLine(Pens.Black, this.P(hydSection.EndSta, hydSection.Wsel), this.P(hydSection.EndSta, hydSection.EndEl));

                        // Labels are drawn only when there are several sections; a single section
                        // gets only its fill and boundary line.
                        if (this.ActiveSection.Hydraulic.HydSections.Count > 1)
                        {
                            PointF pointF3 = pointF1;
                            double num2 = (double)points.Max<PointF>(i => i.X);
                            double num3 = (double)points.Min<PointF>(i => i.X);
                            // The labels are centred on the midpoint of the polygon's screen X
                            // range.
                            double x1 = (num2 + num3) / 2.0;

                            if (this.IsVelocityChecked)
                            {
                                string s = string.Format("{0:0.00} ", (object)hydSection.Velocity) + this.Brease.VelocityUnit;
                                float width = g.MeasureString(s, Control.DefaultFont).Width;
                                // Velocity, discharge and stress go in fixed rows one, two and
                                // three font heights below the last outline point, so unchecked
                                // rows leave gaps rather than moving the others up.
                                g.DrawString(s, Control.DefaultFont, this.TextBrush, (float)(x1 - width / 2.0), (pointF3.Y + (float)Control.DefaultFont.Height));
                            }

                            if (this.IsDischargeChecked)
                            {
                                string s = string.Format("{0:0} ", (object)hydSection.UnitDischarge) + this.Brease.UnitDischargeUnit;
                                float width = g.MeasureString(s, Control.DefaultFont).Width;
                                g.DrawString(s, Control.DefaultFont, this.TextBrush, (float)(x1 - width / 2.0), (pointF3.Y + (float)(Control.DefaultFont.Height * 2)));
                            }

                            if (this.IsStressChecked)
                            {
                                string s = string.Format("{0:0.00} ", (object)hydSection.ShearStress) + this.Brease.ShearStressUnit;
                                float width = g.MeasureString(s, Control.DefaultFont).Width;
                                g.DrawString(s, Control.DefaultFont, this.TextBrush, (float)(x1 - width / 2.0), (pointF3.Y + (float)(Control.DefaultFont.Height * 3)));
                            }
                        }

                        double num4 = 1.0;
                        double num5 = num4 / 3.0;
                        // Inverted triangle whose tip sits on the water surface, 0.7 units wide on
                        // each side and 0.7 units tall in chart units. It therefore scales with
                        // the zoom rather than keeping a fixed pixel size.
                        PointF[] pointFArray = new PointF[4]
                        {
                            this.P(station, wsel),
                            this.P(station + 0.7, wsel + 0.7),
                            this.P(station - 0.7, wsel + 0.7),
                            this.P(station, wsel)
                        };

                        g.DrawPolygon(Pens.Black, pointFArray);
                        g.FillPolygon(Brushes.Black, pointFArray);
                        // Two lines under the triangle: a long one spanning ±1 station at a third
                        // of a unit below, and a short one spanning ±0.25 (1 / 2 / 2) at two
                        // thirds below.
                        g.DrawLine(Pens.Black, this.P(station - num4, wsel - num5), this.P(station + num4, wsel - num5));
                        g.DrawLine(Pens.Black, this.P(station - num4 / 2.0 / 2.0, wsel - num5 * 2.0), this.P(station + num4 / 2.0 / 2.0, wsel - num5 * 2.0));
                    }
                }
            }
        }

        /// <summary>
        /// Takes the Manning n typed into the panel's "nValue" text box when Enter (character 13)
        /// is pressed. Other keys are ignored.
        /// </summary>
        private void ManningKeyDown(object sender, KeyPressEventArgs e)
        {
            // If no "nValue" box is on the panel, this empty stand-alone box is read instead, and
            // its text fails to parse.
            TextBox textBox = new TextBox();

            foreach (Control control in this.Panel.Controls)
            {
                if (control is TextBox && control.Name == "nValue")
                    textBox = (TextBox)control;
            }

            if (e.KeyChar == 13)
            {
                double result = 0.0;

                if (double.TryParse(textBox.Text, out result))
                {
                    // Only values strictly between 0.01 and 0.3 are accepted, and they overwrite
                    // the last NList entry. On a rejected value, the box stays on the panel and
                    // the chart stays frozen, so the user can retype.
                    if (result > 0.01 && result < 0.3)
                        this.ActiveSection.Hydraulic.NList.Last().Value = result;
                    else
                    {
                        MessageBox.Show(string.Format("Value should be greater than {0} and less than {1}", (object)Constants.MinManning, (object)Constants.MaxManning));
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Value is not a number.");
                    return;
                }

                // After a valid entry the box is removed and mouse tracking resumes.
                this.Panel.Controls.Remove((Control)textBox);
                this.Freeze = false;
                // If the mouse is past the last ground point, entry of n values ends and Gradient
                // is called before the redraw.
                if (this.FindMouseStation((PointF)this.CurMouse) > this.ActiveSection.Data.Last<InterSectionData>().Station)
                {
                    this.Gradient();
                    this.Mannings = false;
                }
                this.Panel.Refresh();
            }
        }

        /// <summary>
        /// Snaps to the first ground point whose station is within a tolerance of the mouse
        /// station. The tolerance is DetermineRange() / 50; a range of 200 gives ±4, so a mouse at
        /// 102 snaps to a point at 100. Flag blocks further snapping until the mouse leaves the
        /// tolerance around SnapData, so SnapData must already be set whenever Flag is false.
        /// </summary>
        private void AddNValues()
        {
            double num1 = this.FindMouseStation((PointF)this.CurMouse);

            foreach (InterSectionData data in this.ActiveSection.Data)
            {
                double num2 = this.DetermineRange() / 50.0;
                if (num1 <= data.Station + num2 && num1 >= data.Station - num2 && this.Flag)
                {
                    this.SnapData = data;
                    PointF pointF = this.P(data.Station, data.Elevation);
                    Point point = new Point((int)pointF.X, (int)pointF.Y);
                    point.X += this.Brease.Left + this.Panel.Left + 3;
                    point.Y += this.Brease.Top + this.Panel.Top + 18;
                    this.Flag = false;
                }
                else if (num1 >= this.SnapData.Station + num2 || num1 <= this.SnapData.Station - num2)
                {
                    this.Flag = true;
                }
            }
        }
    }

    public class XStationList : List<double> { }

    public class XElevationList : List<double> { }

    /// <summary>
    /// Soil and rock pattern catalog. It is filled by Load and looked up by code, description or
    /// display text, ignoring case.
    /// </summary>
    public static class LotbMaterialCatalog
    {
        public static IReadOnlyList<FormLOTB.MaterialItem> Materials => _materials;

        /// <summary>
        /// Rebuilds the catalog from the bitmaps in baseDir. Cached brushes are disposed first, so
        /// a brush handed out earlier must not be used after a reload.
        /// </summary>
        public static void Load(string baseDir)
        {
            _materials.Clear();
            _byKey.Clear();

            foreach (var kv in _brushCache)
                kv.Value?.Dispose();
            _brushCache.Clear();

            // add to catalog
            Add("GW", "Well-Graded Gravel (w Sand)", "GW.bmp");
            Add("GP", "Poorly-Graded Gravel (w Sand)", "GP.bmp");
            Add("GW-GM", "Well-Graded Gravel w Silt or Sand", "GW-GM.bmp");
            Add("GW-GC", "Well-Graded Gravel w Clay (and Silt/Sand)", "GW-GC.bmp");
            Add("GP-GM", "Poorly-Graded Gravel w Silt (and Sand)", "GP-GM.bmp");
            Add("GP-GC", "Poorly-Graded Gravel w Clay (and Silt/Sand)", "GP-GC.bmp");
            Add("GM", "Silty Gravel (w Sand)", "GM.bmp");
            Add("GC", "Clayey Gravel (w Sand)", "GC.bmp");
            Add("GC-GM", "Silty, Clayey Gravel (w Sand)", "GC-GM.bmp");
            Add("SW", "Well-Graded Sand (w Gravel)", "SW.bmp");
            Add("SP", "Poorly-Graded Sand (w Gravel)", "SP.bmp");
            Add("SW-SM", "Well-Graded Sand w Silt (and Gravel)", "SW-SM.bmp");
            Add("SW-SC", "Well-Graded Sand w Clay (Sand and Gravel)", "SW-SC.bmp");
            Add("SP-SM", "Poorly-Graded Sand w Silt (Gravel)", "SP-SM.bmp");
            Add("SP-SC", "Poorly-Graded Sand w Clay (Sand and Gravel)", "SP-SC.bmp");
            Add("SM", "Silty Sand", "SM.bmp");
            Add("SC", "Clayey Sand (Gravel)", "SC.bmp");
            Add("SC-SM", "Silty, Clayey Sand (Gravel)", "SC-SM.bmp");
            Add("PT", "Peat", "PT.bmp");
            Add("Cobbles", "Cobbles and/or Boulders", "Cobbles.bmp");
            Add("Igneous Rock", "Igneous Rock", "Igneous Rock.bmp");
            Add("Metamorphic Rock", "Metamorphic Rock", "Metamorphic Rock.bmp");
            Add("Sedimentary Rock", "Sedimentary Rock", "Sedimentary Rock.bmp");
            Add("CL", "Lean Clay (various)", "CL.bmp");
            Add("CL-ML", "Silty Clay (various)", "CL-ML.bmp");
            Add("ML", "Silt (w Sand, Gravel)", "ML.bmp");
            Add("OL-Clay", "Organic Lean Clay (various)", "OL-Clay.bmp");
            Add("OL-Silt", "Organic Silt (various)", "OL-Silt.bmp");
            Add("CH", "Fat Clay (various)", "CH.bmp");
            Add("MH", "Elastic Silt (various)", "MH.bmp");
            Add("OH-Clay", "Organic Fat Clay (various)", "OH-Clay.bmp");
            Add("OH-Silt", "Organic Elastic Silt (various)", "OH-Silt.bmp");
            Add("OL-OH", "Organic Soil (various)", "OL-OH.bmp");

            // Skips a material whose bitmap file is missing. The same item is indexed under its
            // Key, Code, Description and Display text, and when two items share a text, the one
            // added later wins.
            void Add(string code, string description, string fileName)
            {
                var path = Path.Combine(baseDir, fileName);

                if (!File.Exists(path))
                    return;

                var item = new FormLOTB.MaterialItem(code, description, Image.FromFile(path));
                _materials.Add(item);

                var k = (item.Key ?? string.Empty).Trim();
                if (k.Length > 0) _byKey[k] = item;
                if (!string.IsNullOrWhiteSpace(item.Code)) _byKey[item.Code.Trim()] = item;
                if (!string.IsNullOrWhiteSpace(item.Description)) _byKey[item.Description.Trim()] = item;

                var d = (item.Display ?? string.Empty).Trim();
                if (d.Length > 0) _byKey[d] = item;
            }
        }

        private static readonly List<FormLOTB.MaterialItem> _materials = new List<FormLOTB.MaterialItem>();
        private static readonly Dictionary<string, FormLOTB.MaterialItem> _byKey = new Dictionary<string, FormLOTB.MaterialItem>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, TextureBrush> _brushCache = new Dictionary<string, TextureBrush>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Cuts a display string at the first en dash, or at " - " or " – ", and keeps the code
        /// before it. For example, "GW - Well-Graded Gravel (w Sand)" gives "GW", while "GW-GM"
        /// stays whole because its hyphen has no spaces. A separator at position 0 is not cut.
        /// </summary>
        private static string NormalizeKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                return "";

            var t = key.Trim();

            var sep = t.IndexOf('–');
            if (sep < 0) sep = t.IndexOf(" - ", StringComparison.Ordinal);
            if (sep < 0) sep = t.IndexOf(" – ", StringComparison.Ordinal);
            if (sep > 0) t = t.Substring(0, sep).Trim();

            return t;
        }

        /// <summary>
        /// Returns null for a blank key. Otherwise it looks up the normalized key, then scans the
        /// list, comparing Display against the trimmed but not normalized key.
        /// </summary>
        public static MaterialItem Find(string key)
        {
            var k = NormalizeKey(key);
            if (k.Length == 0) return null;

            if (_byKey.TryGetValue(k, out var found))
                return found;

            // fallback for older profile strings
            return _materials.FirstOrDefault(m =>
                string.Equals(m.Key, k, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(m.Code, k, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(m.Description, k, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(m.Display, key?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public static string GetDescription(string key)
        {
            var m = Find(key);
            return m?.Description ?? "";
        }

        /// <summary>
        /// Rebuilds "code - description" from the item. It falls back to the description alone when
        /// there is no code, and to the code alone when there is no description. An unknown key
        /// gives an empty string.
        /// </summary>
        public static string GetDisplay(string key)
        {
            var m = Find(key);
            if (m == null) return "";

            if (string.IsNullOrWhiteSpace(m.Code)) return (m.Description ?? "").Trim();
            var d = (m.Description ?? "").Trim();
            return d.Length == 0 ? m.Code.Trim() : (m.Code.Trim() + " - " + d);
        }

        public static Image GetImage(string key)
        {
            return Find(key)?.Pattern;
        }

        /// <summary>
        /// Brushes are cached by normalized key, so "GW" and "GW - …" share one brush. The caller
        /// gets the cached instance and does not own it: it is disposed on the next Load.
        /// </summary>
        public static TextureBrush GetBrush(string key)
        {
            var k = NormalizeKey(key);
            if (string.IsNullOrWhiteSpace(k))
                return null;

            if (_brushCache.TryGetValue(k, out var cached) && cached != null)
                return cached;

            var img = GetImage(k);
            if (img == null)
                return null;

            var brush = new TextureBrush(img, WrapMode.Tile);
            _brushCache[k] = brush;
            return brush;
        }
    }
}

/*
 * Holds the state of a chart window for a channel cross-section and works out its hydraulics,
 * drawing scale and display mode. AddManningPerimeter clips the section's ground points to each
 * Manning roughness zone and adds up the wetted length inside each zone. ConfigureData can raise
 * the water surface, recalculates hydraulic radius, Froude number and slope, and then searches for
 * the critical depth by trial water levels. The constructor wires painting and key events and
 * requires the owning form to already hold cross-sections. The pixel helpers, annotation scaling
 * and the light or dark switch all use the shared scale, colour and annotation fields declared
 * here.
 */
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Brease1
{
	public sealed partial class Chart : Form
    {
        void AddManningPerimeter(List<Manning> nList, HydraulicSection hSection)
        {               //This method adds those cross section points that are within the Manning polygons but because these points may not equal positions of existing
                        //points in the cross section then the point is made up, estimated, as part of the hydrostatic head and then used to compute the perimeter of the subsection
            ActiveSection.Data.Clear();
            ActiveSection.Data.AddRange(TempActiveSectionData);
            
            double minSta = hSection.HData.Min(a => a.Station);
            double maxSta = hSection.HData.Max(a => a.Station);
            // The end elevations use the lowest point found at the first and last station, since a
            // vertical wall can put several points at one station.
            double minE = hSection.HData.Where(a => a.Station == minSta).Min(b => b.Elevation);
            double maxE = hSection.HData.Where(a => a.Station == maxSta).Min(b => b.Elevation);

            List<InterSectionData> newPerim = ActiveSection.Data.OrderBy(a => a.Station).ToList();
            // Only points strictly between the ends are kept; the two end points are then added
            // back, so no end station appears twice.
            List<InterSectionData> holderData = newPerim.Where(a => a.Station > minSta && a.Station < maxSta).ToList();
            holderData.Insert(0, new InterSectionData() { Station = minSta, Elevation = minE });
            holderData.Add(new InterSectionData() { Station = maxSta, Elevation = maxE });
            foreach (Manning man in nList)
            {           //List of Manning polygons are checked with respect to each channel point; and then the perimeters are determined

                // The perimeter is reset first because it is built up with += below; zones that
                // are skipped are left at 0.
                man.P = 0;

                // A zone that lies wholly outside the station range has no wetted length.
                if (man.EndSta <= minSta || man.BegSta >= maxSta) continue;
                List<InterSectionData> manningData = new List<InterSectionData>();

                //Determine the channel station and elevation either inside or beyond the bounds of the Manning polygon
                manningData = holderData.Where(a => a.Station > man.BegSta && a.Station < man.EndSta).ToList();
                // Zone ends beyond the section are pulled back to the section ends and take the
                // section's end elevations; ends inside the section keep the zone's own BegEl and
                // EndEl.
                double tempBegX = man.BegSta < minSta ? minSta : man.BegSta;
                double tempBegY = man.BegSta < minSta ? minE : man.BegEl;
                double tempEndX = man.EndSta > maxSta ? maxSta : man.EndSta;
                double tempEndY = man.EndSta > maxSta ? maxE : man.EndEl;
                manningData.Insert(0,new InterSectionData() { Station = tempBegX, Elevation = tempBegY });
                manningData.Add(new InterSectionData() { Station= tempEndX , Elevation = tempEndY });

                // The loop adds the straight-line length of each consecutive pair and stops after
                // the pair ending at the last point. For example, a zone from 10 to 30 with
                // section points at 15 and 25 gives the segments 10 to 15, 15 to 25 and 25 to 30.
                int i = 0;
                if (manningData.Count == 0) continue;
                    while (true)
                    {
                        double firstEl = manningData[i].Elevation;
                        double secondEl = manningData[i + 1].Elevation;
                        double firstSta = manningData[i].Station;
                        double secondSta = manningData[i + 1].Station;

                        man.P += Distance(new HydraulicSectionPoints() { Elevation = firstEl, Station = firstSta }, new HydraulicSectionPoints() { Elevation = secondEl, Station = secondSta });
                        i++;

                            if (i == manningData.Count - 1)
                            {
                                break;
                            }
                    }
                }
        }

        /// <summary>
        /// Straight-line length between two station and elevation points; for example (0,0) and
        /// (3,4) give 5.
        /// </summary>
        static double Distance(HydraulicSectionPoints pt1, HydraulicSectionPoints pt2)       //calculates distance between 2 points in Cartesian coordinates
        {
            var x1 = pt1.Station;
            var x2 = pt2.Station;
            var y1 = pt1.Elevation;
            var y2 = pt2.Elevation;
            double ret = Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));

            return ret;
        }

        void ConfigureData(double slope, string unitSystem, double normAngle, double backWater)
        {   //this method computes critical depth, slope, or wsel
            // The Manning factor is 1.486 in English units and 1.0 otherwise, and gravity is
            // 32.1737 ft/s² or 9.80665 m/s². Any value other than "English" selects the metric
            // values.
            double unit1 = unitSystem == "English" ? 1.486 : 1.0;
            double unitWt = unitSystem == "English" ? 62.4 : 1000.0 * 9.81;
            double accGravity = unitSystem == "English" ? 32.1737 : 9.80665;

            if (backWater != 0)
            {   //When a rigid boundary adjustment is set a flatly sloped water surface is assumed and
                //this algorithm computes the additional wsel to account for the effect of the rigid boundary
                _Wsel += backWater;
                // After the water surface is raised, the channel hydraulics are rebuilt at the new
                // level before the area and width are used below.
                _HydChannel = GetChannelHydraulics(_Wsel, ActiveSection);
                RefreshAreaWetWidth();
            }

            // Hydraulic radius is area over wetted perimeter, and hydraulic depth is area over top
            // width.
            _HydRadius = _ChannelArea / _ChannelWet;
            double depth = _ChannelArea / _TopWidth;
            _FroudeNum = FroudeNumber(_FlowRate, depth, _ChannelArea);

            // Manning's equation is solved for slope, S = (nQ / (k·A·R^(2/3)))². This runs only
            // when a backwater rise was applied.
            if (backWater != 0) _Slope = Math.Pow(_Manning * _FlowRate / (unit1 * _ChannelArea * Math.Pow(_HydRadius, 2.0 / 3.0)), 2.0);

            double currentWSEL = _Wsel;
            int count = 1;
            double FrNum = 0;
            double FrWSEL = 0;
            // The search starts from the Froude number at the current water surface. If that value
            // is already within 0.01 of 1, the current level is taken as critical.
            double FrWet = _FroudeNum;
            double minOrdinate = ActiveSection.Data.Min(a => a.Elevation);


            //This bit of code solves for critical depth by trial and error using Froude # of 1 as the condition
            if (Math.Abs(FrWet - 1) >= 0.01)
            {
                while (true)
                {
                    // The search gives up after 5000 trials and keeps the last finite trial.
                    if (count > 5000) break;

                    HydraulicSection tempHyd = GetChannelHydraulics(currentWSEL, ActiveSection);
                    double tempArea = GetArea(tempHyd, normAngle);
                    double tempTopWidth = TopWidth(tempHyd);
                    double tempDepth = tempArea / tempTopWidth;
                    FrWet = FroudeNumber(_FlowRate, tempDepth, tempArea);

                    // A trial with zero area or zero width gives NaN or infinity, which ends the
                    // search. FrWSEL then keeps the last finite trial, or its starting value of 0
                    // if no trial was finite.
                    if (double.IsNaN(FrWet) || double.IsInfinity(FrWet)) break;

                    FrNum = FrWet;
                    FrWSEL = currentWSEL;

                    if (Math.Abs(FrWet - 1) < 0.01) break;

                    // The next trial level moves by (Q·√T / (√g·√A) − A) / T, which is zero at a
                    // Froude number of 1. For example, Q=10, T=4, A=2 and g=9.80665 give
                    // (20/4.4287 − 2)/4 ≈ 0.629, which raises the water surface.
                    double addAmount = (_FlowRate * Math.Pow(tempTopWidth, 0.5) / (Math.Pow(accGravity, 0.5) * Math.Pow(tempArea, 0.5)) - tempArea) / tempTopWidth;
                    currentWSEL += addAmount;

                    count++;
                }

                // Critical depth is measured from the lowest elevation in the section to the
                // accepted water surface.
                _CriticalDepth = FrWSEL - minOrdinate;
            }
            else
            {
                _CriticalDepth = _Wsel - minOrdinate;
            }
        }

        /// <summary>
        /// Calls the single-section TopWidth for each entry and adds up each entry's TopWid field.
        /// An empty list gives 0.
        /// </summary>
        double TopWidth(List<HydraulicSection> hydSection)
        {
            double topWidth = 0;
            foreach (var r in hydSection)
            {
                double top = TopWidth(r);
                topWidth += r.TopWid;
            }

            return topWidth;
        }

        /// <summary>
        /// Fr = Q / (A·√(g·D)), which is mean velocity over wave celerity. For example, Q=10, A=2,
        /// D=1 and g=9.81 give 5/3.132 ≈ 1.60. Zero area or depth gives infinity or NaN.
        /// </summary>
        double FroudeNumber(double q, double depth, double area)
		{
			return q / (area * Math.Sqrt(Gravity * depth));
		}		

        public List<LotbLog> LotbLogs { get; set; }

        public double MinE { get; set; }

        public double MinS { get; set; }

        public double Xscale
        {
            // Setting the horizontal scale also pushes the new value to every annotation, so the
            // annotations stay in step with the chart.
            get => _xscale; set
            {
                _xscale = value;
                OnXScaleChanged(value);
            }
        }

        private void OnXScaleChanged(double value)
        {
            // The list can be null here, because the property can be set before the field has a
            // list.
            if (AnnotationList == null) return;

            foreach (Annotation aItem in AnnotationList)
            {
                aItem.XScale = value;
            }

        }

        public double Yscale { get; set; }

        public double Aspect { get; set; }

        public float XOffset { get; set; }

        public float YOffset { get; set; }

        public PointF MaxP { get; set; }

        public PointF MinP { get; set; }

        public Point OldMouse { get; set; }

        public Point CurMouse { get; set; }

        public Point SnappableMouse { get; set; }

        public Point StartPoint { get; set; }

        public double[] NewWindow { get; set; }

        public float YBuffer { get; set; }

        public float XBuffer { get; set; }

        public float[] WBuffer { get; set; }

        public Bitmap SavedImage { get; set; }

        /// <summary>
        /// The copy shares this chart's AnnotationList object rather than a new list, so edits to
        /// annotations show in both. The copy takes the current light or dark mode before it is
        /// returned.
        /// </summary>
        public Chart Copy()
        {
            var chart = new Chart(Brease);
            chart.LightMode = LightMode;
            chart.AnnotationList = AnnotationList;
            chart.LightSwitch();
            return chart;
        }

        public Boolean SolidEarth { get; set; } = true;

        public bool Composite = false;

        public bool TempLine { get; set; }

        public double OldWsel { get; set; } = 0.1;

        public bool Trace { get; set; }

        public bool Zoom { get; set; }

        public bool IsRatingChartEnabled { get; set; } = false;

        public bool IsHydraulics { get; set; } = false;

        public bool IsScour { get; set; } = false;

        public int AxesFontSize { get; set; } = 12;

        public int TitleFontSize { get; set; } = 20;

        public int LegendFontSize { get; set; } = 8;

        /// <summary>
        /// Caches keyed by string, so tile images and texture brushes are built once and then
        /// reused on later paints.
        /// </summary>
        readonly Dictionary<string, Image> _lotbTileCache = new Dictionary<string, Image>();

        readonly Dictionary<string, TextureBrush> _lotbBrushCache = new Dictionary<string, TextureBrush>();

        public bool SolveVelocities = false;

        public List<object> DrawnAnnotations = new List<object>();

        public List<Annotation> AnnotationList = new List<Annotation>();

        public List<Rectangle> AnnotationRectList = new List<Rectangle>();

        public List<Pencil> AnnotationPencilList = new List<Pencil>();

        public List<Polyg> AnnotationPolygonList = new List<Polyg>();

        public Annotation annotation = new Annotation();

        public bool SelectAnnotationFlag = false;

        public bool RotationFlag = false;

        public string AType = "";

        public string aAttribute = "";

        public double aBegSta = 0;

        public double aBegElev = 0;

        public Font CommentFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

        public Color SuperColor { get; set; } = Color.Gray;

        public Image SuperMaterial { get; set; } = Utilities.BitmapFromResource("None.jpg");

        public String SuperMatType { get; set; } = "None";

        public Boolean SuperVisible { get; set; } = true;

        public Boolean SubVisible { get; set; } = true;

        public Boolean EntireVisible { get; set; } = true;

        public double SuperTransparency = 0;

        public int SubTransparency = 0;

        public ChartColumnList colList = new ChartColumnList();

        public ChartFootingList ftgList = new ChartFootingList();

        public ChartTremieSealList tremieList = new ChartTremieSealList();

        public ChartPileList pileList = new ChartPileList();

        public List<List<PointF>> ColumnData = new List<List<PointF>>();

        public List<List<PointF>> CrossSectionData = new List<List<PointF>>();

        public List<PointF[]> ColumnPoints = new List<PointF[]>();

        public List<PointF[]> FootingPoints = new List<PointF[]>();

        public List<PointF[]> TremieSealPoints = new List<PointF[]>();

        public List<PointF[]> PilePoints = new List<PointF[]>();

        public List<Rectangle> SubElementRectangles = new List<Rectangle>();

        /// <summary>
        /// The minimum and maximum start at the infinities, the identity values for a running
        /// minimum and maximum.
        /// </summary>
        public double MinY = double.PositiveInfinity;

        public double MaxY = double.NegativeInfinity;

        public List<HydraulicSection> OverbankedHydraulics { get; set; } = new List<HydraulicSection>();

        public int IndexMan = -1;

        public HydraulicRatingList RatingList { get; set; } = new HydraulicRatingList();

        /// <summary>
        /// Default trial limit of 5000, the same count that ConfigureData uses as its literal
        /// cutoff.
        /// </summary>
        public int IterationCount { get; set; } = 5000;

        public bool LightMode = true;

        public Color LightDarkModeColor = Color.Black;

        public Brush LightDarkModeBrush = Brushes.Black;

        public Brush TextBrush { get; set; } = new SolidBrush(Color.Black);

        public TextureBrush Brush = new TextureBrush(Utilities.BitmapFromResource("None.jpg"));

        public EarthList MyEarthList = new EarthList();

        public InterSectionsList XSectionList = new InterSectionsList();

        public int XTitleHeight = 0;

        public int LegendHeight = 0;

        public int StaNumberHeight = 0;

        public int YTitleHeight = 0;

        public Color ScourColor = Color.FromArgb(198, Color.DarkGray);

        public string start_stop_btn_state = "";

        public List<bool> existXS = new List<bool>();

        public int X1Trans = 255;

        public int X2Trans = 0;

        public int x1Index = 0;

        public int x2Index = 0;

        public bool loopCycles = false;

        public bool Flag = true;

        public InterSectionData SnapData = new InterSectionData();

        /// <summary>
        /// Default drawing colours for sub-elements, kept until the user picks other colours.
        /// </summary>
        public ColorsList Colors = new ColorsList()
        {
            Color.Red,        //the color each sub-element is initially drawn in until the user selects different colors
            Color.Orange,
            Color.Green,
            Color.Blue,
            Color.Purple,
            Color.Chocolate,
            Color.DarkBlue,
            Color.Black,
            Color.DarkGray
        };

        private IContainer components = null;

        public Chart(FormGeneral brease)
        {
            Brease = brease;

            // With no cross-sections on the owning form, the constructor returns before
            // InitializeComponent, so the form's controls are never created.
            if (Brease.XList.Count == 0) return;

            InitializeComponent();

            chartStatusLabel.Text = "";

            SetChartSubItems();

            ResizeRedraw = true;
            BackColor = Color.White;
            chartPanel.Focus();
            // Panel.DoubleBuffered is protected, so it is set through reflection to stop the panel
            // flickering when it repaints.
            typeof(Panel).InvokeMember(
            nameof(DoubleBuffered),
            System.Reflection.BindingFlags.SetProperty |
            System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.NonPublic,
            null, chartPanel, new object[] { true });

            chartPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            DoubleBuffered = true;
            // Each handler is removed before it is added, so running this code more than once
            // never attaches a handler twice.
            KeyPress -= new KeyPressEventHandler(chartPanel_KeyPress);
            KeyPress += new KeyPressEventHandler(chartPanel_KeyPress);
            KeyDown -= new KeyEventHandler(chartPanel_KeyDown);
            KeyDown += new KeyEventHandler(chartPanel_KeyDown);
            Brease.UpdateCalculations();
            start_stop_btn_state = "Start";
            start_stop_btn.BackgroundImage = Utilities.BitmapFromResource("Start_Button.jpg");
        }
		
		/// <summary>
		/// Converts an elevation to a vertical pixel through P, using station 0 because only Y is
		/// needed.
		/// </summary>
		public Int32 FindYPxlChart(Double elev)
        {
            float pxlY = P(0, elev).Y;
            return (Int32)pxlY;
        }
		
        public Int32 FindXPxlChart(String itemWidth, Double sta, string side)
        {  
            Int32 pxlX = 0;

            // An empty width gives the pixel at the station itself.
            if (itemWidth == "") return (Int32)P(sta, 0).X;

            Double itemDoubleWid = Convert.ToDouble(itemWidth);

            // "Left" and "Right" give the element's edges at half the width either side. For
            // example, station 100 with width "4" and side "Left" maps station 98; any other side
            // gives 0.
            if (side == "Left")
            {
                pxlX = (Int32)P(sta - itemDoubleWid / 2, 0).X;
            }
            else if (side == "Right")
            {
                pxlX = (Int32)P(sta + itemDoubleWid / 2, 0).X;
            }

            return pxlX;
        }

        private void FormChart_Load(object sender, EventArgs e)
        {
            Refresh();
            chartPanel.Refresh();
            Refresh();
        }

        private void FormChart_FormClosing(object sender, FormClosingEventArgs e)
        {

            // A close by the user is cancelled and the window is only hidden, so the same Chart
            // instance and its state can be shown again.
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
        }

        private void FormChart_Resize(object sender, EventArgs e)
        {
            // Repaints the panel and the form right away after a resize, instead of waiting for
            // queued paint messages.
            chartPanel.Invalidate();
            chartPanel.Update();
            chartPanel.Refresh();
            Update();

            Refresh();

            chartPanel.Update();
            chartPanel.Refresh();

        }

        private void lightDarkModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LightMode = !LightMode;
            LightSwitch();
        }

        private void LightSwitch()
        {
            // Dark mode uses a near-black background with white text and lines; light mode uses a
            // white background with black.
            if (!LightMode)
            {
                BackColor = Color.FromArgb(37, 37, 38); //#252526
                chartPanel.BackColor = Color.FromArgb(37, 37, 38);
                // A new SolidBrush is made on each switch while the old one is simply replaced.
                TextBrush = new SolidBrush(Color.White);
                LightDarkModeColor = Color.White;
                LightDarkModeBrush = Brushes.White;
            }
            else
            {
                BackColor = Color.White;
                chartPanel.BackColor = Color.White;
                TextBrush = new SolidBrush(Color.Black);
                LightDarkModeColor = Color.Black;
                LightDarkModeBrush = Brushes.Black;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created component container, then lets the base Form release
            // its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

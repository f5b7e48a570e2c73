/*
 * Holds the chart form's display state: visibility and transparency switches, font sizes, colours
 * and brushes, annotation lists, point lists for columns, footings, tremie seals and piles, and
 * hydraulic rating data. It also holds the form's start-up, resize, close and light/dark handlers,
 * plus two helpers that turn a station or elevation into a panel pixel through the P mapping. The
 * constructor returns before any controls exist when the parent's XList is empty, so every other
 * member here assumes InitializeComponent has run. Closing only hides the form, so this state
 * lives as long as the instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        #region ============================================= PROPERTIES
        public bool SolidEarth { get; set; } = true;
        public double OldWsel { get; set; } = 0.1;
        public bool IsRatingChartEnabled { get; set; } = false;
        public bool IsHydraulics { get; set; } = false;
        public bool IsScour { get; set; } = false;
        public List<object> DrawnAnnotations = new List<object>();
        public List<Annotation> AnnotationList = new List<Annotation>();
        public List<Rectangle> AnnotationRectList = new List<Rectangle>();
        public List<Pencil> AnnotationPencilList = new List<Pencil>();
        public List<Polyg> AnnotationPolygonList = new List<Polyg>();
        public int AxesFontSize { get; set; } = 12;
        public int TitleFontSize { get; set; } = 20;
        public int LegendFontSize { get; set; } = 8;
        public List<HydraulicSection> OverbankedHydraulics { get; set; } = new List<HydraulicSection>();
        public HydraulicRatingList RatingList { get; set; } = new HydraulicRatingList();
        public int IterationCount { get; set; } = 5000;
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
        public string SuperMatType { get; set; } = "None";
        public int IndexMan = -1;
        public bool SuperVisible { get; set; } = true;
        public bool SubVisible { get; set; } = true;
        public bool EntireVisible { get; set; } = true;
        public double SuperTransparency = 0;
        public int SubTransparency = 0;
        public ChartColumnList colList = new ChartColumnList();
        public ChartFootingList ftgList = new ChartFootingList();
        public ChartTremieSealList tremieList = new ChartTremieSealList();
        public ChartPileList pileList = new ChartPileList();
        public List<PointF[]> ColumnPoints = new List<PointF[]>();
        public List<List<PointF>> ColumnData = new List<List<PointF>>();
        public List<List<PointF>> CrossSectionData = new List<List<PointF>>();
        public List<PointF[]> FootingPoints = new List<PointF[]>();
        public List<PointF[]> TremieSealPoints = new List<PointF[]>();
        public List<PointF[]> PilePoints = new List<PointF[]>();
        public List<Rectangle> SubElementRectangles = new List<Rectangle>();
        /// <summary>
        /// MinY starts at positive infinity and MaxY at negative infinity, so the first finite
        /// value passed through a min or max comparison replaces each of them.
        /// </summary>
        public double MinY = Double.PositiveInfinity;
        public double MaxY = Double.NegativeInfinity;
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
        public bool Composite = false;
        public bool SolveVelocities = false;
        public InterSectionData SnapData = new InterSectionData();
        /// <summary>
        /// Nine colours in a fixed order: red, orange, green, blue, purple, chocolate, dark blue,
        /// black and dark gray.
        /// </summary>
        public ColorsList Colors = new ColorsList() { Color.Red, Color.Orange, Color.Green, Color.Blue, Color.Purple, Color.Chocolate, Color.DarkBlue, Color.Black, Color.DarkGray };
        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// Keeps the parent form as Brease, then builds the controls and hooks up painting, key
        /// handling and the start/stop button.
        /// </summary>
        public Chart(FormGeneral brease)
        {
            Brease = brease;

            // With no entries in XList the constructor stops here, before InitializeComponent. The
            // panel, status label and button stay null, no handlers are attached and
            // UpdateCalculations is not called.
            if (Brease.XList.Count == 0) return;
            InitializeComponent();

            chartStatusLabel.Text = "";

            SetChartSubItems();

            this.ResizeRedraw = true; //enables the form to rearrage itself if size changes...
            this.BackColor = Color.White;
            chartPanel.Focus();
            // DoubleBuffered is protected on Panel, so reflection sets it on chartPanel to cut
            // flicker during the frequent repaints below.
            typeof(Panel).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty, null, chartPanel, new object[] { true });
            chartPanel.Paint += new PaintEventHandler(chartPanel_Paint);
            chartPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.DoubleBuffered = true;
            // Removing each handler before adding it leaves exactly one subscription, even if this
            // code runs again on the same instance.
            this.KeyPress -= new KeyPressEventHandler(chartPanel_KeyPress);
            this.KeyPress += new KeyPressEventHandler(chartPanel_KeyPress);
            this.KeyDown -= new KeyEventHandler(chartPanel_KeyDown);
            this.KeyDown += new KeyEventHandler(chartPanel_KeyDown);
            Brease.UpdateCalculations();

            // The state string and the button image both start at "Start" and need to be changed
            // together.
            start_stop_btn_state = "Start";
            start_stop_btn.BackgroundImage = Utilities.BitmapFromResource("Start_Button.jpg");
        }
        #region ================================================== PIXEL GRAPHICS
        /// <summary>
        /// Maps an elevation to a panel row by taking the Y of P at station 0. The cast truncates
        /// toward zero, so a Y of 123.7 gives 123.
        /// </summary>
        public int FindYPxlChart(double elev)
        {
            float a = P(0, elev).Y;
            return (int)a;
        }
        /// <summary>
        /// With an empty width the station's own X is returned. Otherwise the width is halved and
        /// used as an offset: station 50 with width "4" gives P(48,0).X for "Left" and P(52,0).X
        /// for "Right". Any other side value returns 0.
        /// </summary>
        public int FindXPxlChart(string itemWidth, double sta, string side)
        {
            int a = 0;
            double b;
            if (itemWidth == "") return (int)P(sta, 0).X;
            b = Convert.ToDouble(itemWidth);
            if (side == "Left")
            {
                a = (int)P(sta - (b / 2), 0).X;
            }
            else if (side == "Right")
            {
                a = (int)P(sta + (b / 2), 0).X;
            }
            return a;
        }
        #endregion
        private void FormChart_Load(object sender, EventArgs e)
        {
            // Repaints the form and the panel right away so the chart is drawn as soon as the form
            // loads.
            this.Refresh();
            chartPanel.Refresh();
            this.Refresh();
        }
        private void FormChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled and the form only hidden, so the instance and its
            // annotations, lists and mode settings survive to be shown again.
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            this.Hide();
        }
        /// <summary>
        /// Invalidates the panel and then forces synchronous repaints of both the panel and the
        /// form, so the chart is redrawn at the new size during the resize, not after it.
        /// </summary>
        private void FormChart_Resize(object sender, EventArgs e)
        {
            chartPanel.Invalidate();
            chartPanel.Update();
            chartPanel.Refresh();
            this.Update();
            this.Refresh();
            chartPanel.Update();
            chartPanel.Refresh();
        }

        private void lightDarkModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the mode first, because LightSwitch reads LightMode to decide which colours to
            // apply.
            LightMode = !LightMode;
            LightSwitch();
        }
        /// <summary>
        /// Sets the form and panel backgrounds, the text brush, the mode colour and the mode brush
        /// together. Dark mode uses near-black RGB(37,37,38) with white ink, and light mode uses
        /// white with black ink. LightDarkModeBrush uses the shared Brushes objects, while
        /// TextBrush gets a newly allocated SolidBrush on each call.
        /// </summary>
        private void LightSwitch()
        {
            if (!LightMode)
            {
                this.BackColor = Color.FromArgb(37, 37, 38);
                chartPanel.BackColor = Color.FromArgb(37, 37, 38);
                TextBrush = new SolidBrush(Color.White);
                LightDarkModeColor = Color.White;
                LightDarkModeBrush = Brushes.White;
            }
            else
            {
                this.BackColor = Color.White;
                chartPanel.BackColor = Color.White;
                TextBrush = new SolidBrush(Color.Black);
                LightDarkModeColor = Color.Black;
                LightDarkModeBrush = Brushes.Black;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, if it was created, before handing off to
        /// the base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

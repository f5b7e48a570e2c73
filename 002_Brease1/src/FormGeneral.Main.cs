/*
 * Drives a multi-tab bridge project editor: it shows or hides the structural-depth controls, draws
 * a variable-depth template to scale, writes and reads the superstructure part of the project
 * file, marks empty inputs with error icons, resizes the form for each tab, handles new, open and
 * save, and rebuilds the menu of saved charts. When the tab changes, the form is resized and the
 * new tab's controls are loaded. Before a tab is left, its inputs are checked and its values are
 * copied into the model objects. Saving does the same copy for the visible tab first, then
 * recalculates the cross-sections and writes the file. VSDList, the Errors list and the paired
 * ChartList and ChartNames lists are shared across these methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Font = System.Drawing.Font;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// The constant-depth text box and label follow the constant-depth checkbox. The
        /// variable-depth pictures, lists, inputs and buttons are shown only when that box is
        /// unchecked and VSDList holds at least one template, so an empty template list hides them
        /// all.
        /// </summary>
        public void HideShowStructuralDepth()
        {
            bool state;
            state = cboxConstantStructuralDepth.Checked;
            tbConstantStructuralDepth.Visible = state;
            lblConstantStructuralDepth.Visible = state;

            state = !cboxConstantStructuralDepth.Checked;
            if (VSDList.Count == 0) state = false;
            gboxVariableDepthPicture.Visible = state;
            gboxVariableDepthNumber.Visible = state;
            picVariableDepth.Visible = state;
            gboxVariableDepthNumber.Visible = state;
            listViewVariableKeyPts.Visible = state;
            gboxVariableDepthValues.Visible = state;
            lblVariableDepth.Visible = state;
            lblVariableDepthDirections.Visible = state;
            pnlVSDPictureRight.Visible = state;
            btnAddVariableDepthPt.Visible = state;
            btnCreateNewSDTemplate.Visible = state;
            if (VSDList.Count > 0 || !state) btnCopyVaryingDepth.Visible = state;
            lblVSDDistance.Visible = state;
            tbVariableDepth.Visible = state;
            tbVariableDepthDistance.Visible = state;
        }

        /// <summary>
        /// Draws one template as a filled profile below a top line, scaled to fit the picture box
        /// and centred in it. On the right side, distances grow to the right of the centerline. On
        /// the left side, sign is -1, so the same data is mirrored to grow leftward from an origin
        /// near the right edge.
        /// </summary>
        private void DrawVariableDepth(VariableTemplate vPtList)
        {
            string sideOfRoadway = radioLtSide.Checked ? "Left" : "Right";

            int border = 20;
            int sign = 1;
            int originX, endX;
            Point p1, p2, textPt, p3;

            float scaleFactor = FindScaleFactor(picVariableDepth, vPtList, border);
            float offSetValueX = FindXOffsetValue(picVariableDepth, vPtList, scaleFactor, border);
            float offSetValueY = FindYOffsetValue(picVariableDepth, vPtList, scaleFactor, border);
            // The end rectangle's width comes from the first key point's distance, scaled like the
            // profile.
            float endValueX = (float)vPtList[0].Distance * scaleFactor;

            if (sideOfRoadway == "Left")
            {
                endX = picVariableDepth.Width - border - (int)offSetValueX;
                sign = -1;

                originX = endX;

                p1 = new Point(endX, (int)offSetValueY);
                p2 = new Point(endX, picVariableDepth.Height - border);

                textPt = new Point(originX - 12, picVariableDepth.Height / 2);
                // On the left side the rectangle starts endValueX left of the origin, so it spans
                // from there back to the centerline; on the right side it starts at the origin and
                // extends right.
                p3 = new Point(originX - (int)endValueX, (int)offSetValueY + border);
            }
            else
            {
                originX = border + (int)offSetValueX;
                endX = originX + (int)endValueX;

                p1 = new Point(originX, (int)offSetValueY);
                p2 = new Point(originX, picVariableDepth.Height - border);

                textPt = new Point(originX - 12, picVariableDepth.Height / 2);
                p3 = new Point(originX, (int)offSetValueY + border);
            }

            // Graphics from CreateGraphics draws straight onto the control and is not kept, so the
            // picture holds only until the control repaints.
            Graphics g = picVariableDepth.CreateGraphics();

            Pen fillBorderPen = new Pen(Color.DarkGray, 2);
            Pen borderPen = new Pen(Color.Black, 2);

            SolidBrush solBrush = new SolidBrush(Color.Gray);
            SolidBrush solBrushWhite = new SolidBrush(Color.DarkGray);
            SolidBrush solBrushBlack = new SolidBrush(Color.Black);

            List<PointF> keyDrawPointList = new List<PointF>();

            for (int pt = 0; pt < vPtList.Count; pt++)
            {
                // Worked example: with originX 40, scaleFactor 2, offSetValueY 15 and border 20, a
                // point at distance 10 and depth 5 lands at x 60 on the right side (20 on the
                // left) and y 10 + 15 + 20 = 45.
                float pointX = (originX + sign * (float)vPtList[pt].Distance * scaleFactor);
                float pointY = (float)vPtList[pt].Depth * scaleFactor + offSetValueY + border;

                // An extra point on the top line, before the first key point and after the last,
                // closes the polygon along the top so the depth area is filled as one shape.
                if (pt == 0) { keyDrawPointList.Add(new PointF(pointX, offSetValueY + border)); }

                keyDrawPointList.Add(new PointF(pointX, pointY));

                if (pt == vPtList.Count - 1) keyDrawPointList.Add(new PointF(pointX, offSetValueY + border));
            }

            PointF[] drawPoints = keyDrawPointList.ToArray();

            // Refresh repaints the box first, which clears any earlier drawing before the new
            // shapes go on.
            picVariableDepth.Refresh();
            g.DrawPolygon(borderPen, drawPoints);
            g.FillPolygon(solBrush, drawPoints);

            var endDimension = new Size((int)endValueX, picVariableDepth.Height - (int)offSetValueY - border);
            var endRectangle = new Rectangle(p3, endDimension);

            g.DrawRectangle(borderPen, endRectangle);
            g.FillRectangle(solBrushWhite, endRectangle);

            float[] dashValues = { 5, 2, 15, 4 };

            // The dash pattern is set only after the polygon and rectangle are drawn, so only the
            // centerline is dashed. GDI+ scales these lengths by the pen width of 2.
            borderPen.DashPattern = dashValues;

            g.DrawLine(borderPen, p1, p2);

            string drawString = "C/L";

            var drawFont = new Font("Arial", 10);
            g.DrawString(drawString, drawFont, solBrushBlack, textPt);

            drawFont.Dispose();
            solBrushBlack.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Takes the last key point's distance and depth as the extents and keeps the smaller of
        /// the width and height factors, so both fit inside the border. Example: a 300 by 200 box
        /// with border 20 leaves 260 by 160; a last distance of 130 gives 2 and a depth of 40 gives
        /// 4, so 2 is used. With a positive space, a zero distance or depth gives an infinite
        /// factor on that axis, so the other axis decides. The list must have at least one point.
        /// </summary>
        private static float FindScaleFactor(Control picBox, IReadOnlyList<VariablePts> vKeyPtsList, int border)
        {
            float picBoxWidthFactor = (picBox.Width - 2 * border) / (float)vKeyPtsList[vKeyPtsList.Count - 1].Distance;
            float picBoxHeightFactor = (picBox.Height - 2 * border) / (float)vKeyPtsList[vKeyPtsList.Count - 1].Depth;
            float scaleFactor = picBoxWidthFactor < picBoxHeightFactor ? picBoxWidthFactor : picBoxHeightFactor;

            return scaleFactor;
        }

        /// <summary>
        /// Finds the largest distance, starting from 0 so negative distances never count. Returns
        /// half the width left over after scaling, which centres the profile. Example: 260 wide,
        /// max distance 100, scale 2 gives (260 - 200) / 2 = 30.
        /// </summary>
        private static float FindXOffsetValue(Control picBox, IEnumerable<VariablePts> vKeyPtsList, float scaleFactor, int border)
        {
            float L_length = vKeyPtsList.Aggregate(0f, (current, item) => (float)item.Distance > current ? (float)item.Distance : current);

            float lengthX = (picBox.Width - 2 * border - L_length * scaleFactor) * 0.5f;

            return lengthX;
        }

        /// <summary>
        /// Does the same for depth on the vertical axis. Example: 160 high, max depth 40, scale 2
        /// gives (160 - 80) / 2 = 40.
        /// </summary>
        private static float FindYOffsetValue(Control picBox, IEnumerable<VariablePts> vKeyPtsList, float scaleFactor, int border)
        {
            float maxDepth = vKeyPtsList.Aggregate(0f, (current, item) => (float)item.Depth > current ? (float)item.Depth : current);

            float lengthY = (picBox.Height - 2 * border - maxDepth * scaleFactor) * 0.5f;

            return lengthY;
        }

        /// <summary>
        /// Writes the block that ReadInSuperstructure expects, line by line: a blank line, the
        /// header, the thickness, the template count, and then for each template its name, its
        /// point count, a column-heading line and one "distance,depth" line per key point.
        /// </summary>
        private void WriteSuperstructure(StreamWriter sw)
        {
            sw.WriteLine("");
            sw.WriteLine("#SUPERSTRUCTURE DATA#");
            sw.WriteLine("Constant Structural Depth=" + BridgeSuperstructure.Thickness.ToString());
            sw.WriteLine("Number of Variable Structural Depth Templates=" + VSDList.Count.ToString());
            foreach (VariableTemplate template in VSDList)
            {
                sw.WriteLine("VSD Template Name=" + template.NameOfVsd);
                sw.WriteLine("Number of Key Points=" + template.Count.ToString());
                sw.WriteLine("Distance, Depth");
                // Numbers are written in the invariant culture, as the reader splits on commas.
                foreach (VariablePts keyPt in template) sw.WriteLine(keyPt.Distance.ToString(CultureInfo.InvariantCulture) + "," + keyPt.Depth.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// val is the text after "=" on the thickness line, and _readLine is a shared field that
        /// always holds the last line read. Lines must come in exactly the order
        /// WriteSuperstructure writes them. A count of zero or less only sets the constant type and
        /// leaves VSDList as it was. A positive count replaces VSDList with a new list.
        /// </summary>
        private void ReadInSuperstructure(StreamReader sr, string val)
        {
            BridgeSuperstructure.Thickness = Convert.ToDouble(val);
            _readLine = sr.ReadLine();
            string[] lineParts = _readLine.Split('=');
            int templateCount = Convert.ToInt32(lineParts[1]);
            if (templateCount <= 0)
            {
                BridgeSuperstructure.StructuralDepthType = "Constant Structural Depth";
            }
            else
            {
                BridgeSuperstructure.StructuralDepthType = "Variable Structural Depth";
                VSDList = new VSDList();
                for (int t = 0; t < templateCount; t++)
                {
                    VariableTemplate template = new VariableTemplate();
                    _readLine = sr.ReadLine();
                    lineParts = _readLine.Split('=');
                    // Only the text between the first and second "=" is kept, so a name containing
                    // "=" is cut there.
                    template.NameOfVsd = lineParts[1];
                    _readLine = sr.ReadLine();
                    lineParts = _readLine.Split('=');
                    int keyPtCount = Convert.ToInt32(lineParts[1]);
                    // This read skips the "Distance, Depth" heading line before the key points.
                    _readLine = sr.ReadLine();
                    for (int k = 0; k < keyPtCount; k++)
                    {
                        _readLine = sr.ReadLine();
                        string[] values = _readLine.Split(',');
                        VariablePts keyPt = new VariablePts(Convert.ToDouble(values[0], CultureInfo.InvariantCulture), Convert.ToDouble(values[1], CultureInfo.InvariantCulture));
                        template.Add(keyPt);
                    }
                    VSDList.Add(template);
                }
            }
        }
        
        private readonly List<Double> _slopeArea = new List<double>();

        private bool AllowedToCalculateHydraulics = false;

        /// <summary>
        /// Holds the hydraulic cases that the Hydraulics tab loads and saves.
        /// </summary>
        public HydraulicCaseList cList { get; set; } = new HydraulicCaseList();

        public ScourData Scour { get; set; } = new ScourData();

        public XSectionsList XList { get; set; } = new XSectionsList();

        public bool edit_VCS_Flag = false;
        public VaryCrossSlopeList VCSList = new VaryCrossSlopeList();
        public string CurrentUser = "";
        public string OriginalUser = "";
        public StationDepthList StationDepthList { get; set; } = new StationDepthList();
        public SubstructureItemsList SubItemsList = new SubstructureItemsList();
        public Superstructure BridgeSuperstructure { get; set; } = new Superstructure();
        /// <summary>
        /// Each entry is one variable-depth template, an ordered list of distance and depth key
        /// points. Its count decides whether the variable-depth controls are shown.
        /// </summary>
        public VSDList VSDList { get; set; } = new VSDList();
        /// <summary>
        /// Parallel to ChartList by index. UpdateMenuListOfChart reads ChartNames[i] for the i-th
        /// chart, so it needs at least as many names as charts.
        /// </summary>
        public List<string> ChartNames { get; set; } = new List<string>();
        public List<Chart> ChartList = new List<Chart>();
        public List<string> CaseNames { get; set; } = new List<string>();
        public List<Chart> CaseChartList = new List<Chart>();
        public List<string> ScourCaseNames { get; set; } = new List<string>();
        public List<Chart> ScourCaseChartList = new List<Chart>();
        /// <summary>
        /// Holds every ErrorProvider that CheckControlsText creates, so later calls and the
        /// tab-leaving handler can clear their marks.
        /// </summary>
        public List<ErrorProvider> Errors = new List<ErrorProvider>();

        private IContainer components = null;

        #region Class Declarations

        private string _group = "";
        private string _header = "";
        public VerticalAlignment Alignment = new VerticalAlignment();
        public LevelGrade LGrade = new LevelGrade();
        public ConstantGrade CGrade = new ConstantGrade();
        public VerticalCurveList VertCurveList = new VerticalCurveList();
        public int currentVCIndex = 0;
        public bool TimerAutoSaveOn = false;

        #endregion Class Declarations

        /// <summary>
        /// The order matters. The controls must exist before SetupInitialForm hides them and
        /// selects tab 0, and LoadValuesToForm then fills whichever tab is selected, which is
        /// Project Info.
        /// </summary>
        public FormGeneral()
        {
            InitializeComponent();
            SetupInitialForm();
            LoadValuesToForm();
        }

        #region FUNCTIONS

        /// <summary>
        /// Only shows a message box; it changes no data.
        /// </summary>
        private void RemoveDeactivatedLicense()
        {
            MessageBox.Show("Deactivation Removed");
        }

        /// <summary>
        /// Puts the form into its new-project state: title, size, cleared ID fields, the default
        /// upstream and English choices, and every alignment, slope, depth and substructure section
        /// hidden until the user picks a type.
        /// </summary>
        public void SetupInitialForm()
        {
            Text = "New Project";

            ResizeForm(tabGeneralForm, 850, 650);

            tbBridgeID.Clear();
            tbBridgeName.Clear();
            tbBridgeLocation.Clear();
            radioUpstream.Checked = true;
            radioEnglish.Checked = true;

            pnlAlignment.Visible = false;
            gboxConstantGrade.Visible = false;
            gboxBVC.Visible = false;
            gboxEVC.Visible = false;
            gboxLevel.Visible = false;
            lblVerticalCurve.Visible = false;
            comboVerticalCurveNumber.Visible = false;
            btnSaveVerticalCurve.Visible = false;

            gboxConstantCrossSlope.Visible = false;
            gboxVaryingCrossSlope.Visible = false;
            listViewVariableCrossSlope.Visible = false;
            lblVCSummary.Visible = false;
            listViewVCs.Visible = false;

            tbConstantStructuralDepth.Visible = false;
            lblConstantStructuralDepth.Visible = false;
            gboxVariableDepthPicture.Visible = false;
            gboxVariableDepthValues.Visible = false;
            btnCopyVaryingDepth.Visible = false;
            btnCreateNewSDTemplate.Visible = false;

            picVariableDepth.Visible = false;
            btnCopyVaryingDepth.Visible = false;
            btnCreateNewSDTemplate.Visible = false;
            listViewVariableKeyPts.Visible = false;
            lblVariableDepth.Visible = false;
            lblVariableDepthDirections.Visible = false;
            pnlVSDPictureRight.Visible = false;
            btnAddVariableDepthPt.Visible = false;
            lblVSDDistance.Visible = false;
            tbVariableDepth.Visible = false;
            tbVariableDepthDistance.Visible = false;
            pnlVSDPictureLeft.Visible = false;
            pnlVSDPictureRight.Visible = false;

            gboxColumn.Visible = false;
            gboxFooting.Visible = false;
            gboxPiles.Visible = false;
            lblSummaryBridgeItems.Visible = false;
            dataGridSummaryBridgeItems.Visible = false;
            tabGeneralForm.SelectedIndex = 0;

            // AutoSave stays unavailable until the project has a file name; savefile enables it
            // once one is chosen.
            autoSavetoolStripMenuItem.Enabled = false;


            // Both tabs are removed and then re-added only when the hydraulics license flag is
            // set. This keeps each tab present at most once and always places them last,
            // Hydraulics before Scour.
            tabGeneralForm.TabPages.Remove(tabHydraulics);
            tabGeneralForm.TabPages.Remove(tabScour);
            if (Program.hydLicenseEnabled)
            {
                tabGeneralForm.TabPages.Add(tabHydraulics);
                tabGeneralForm.TabPages.Add(tabScour);
            }
        }

        /// <summary>
        /// Dispatches on the selected tab's caption text, so a renamed tab caption would match no
        /// case and load nothing.
        /// </summary>
        public void LoadValuesToForm()
        {
            var currentTab = tabGeneralForm.SelectedTab.Text;
            switch (currentTab)
            {
                case "Project Info":
                    LoadProjectInfoForm();
                    break;

                case "Vertical Alignment":
                    LoadVerticalAlignmentForm();
                    break;

                case "Cross Slope":
                    LoadCrossSlopeForm();
                    // The constant cross slope is kept as a fraction and shown as a percent, so
                    // 0.02 appears as "2".
                    if (CrossSlopeType == "Constant") tbConstantCrossSlope.Text = (ConstCrossSlope * 100).ToString(); else { }
                    break;

                case "Superstructure":
                    LoadSuperstructureForm();
                    break;

                case "Substructure":
                    LoadSubstructureForm(0);
                    UpdateComboSubItemNumber();
                    // Selects the first substructure entry, or -1 when there are none, so an empty
                    // list never gets an out-of-range index.
                    comboSubEntryNumber.SelectedIndex = comboSubEntryNumber.Items.Count == 0 ? -1 : 0;
                    break;

                case "Cross-Sections":
                    LoadCrossSectionForm();
                    break;

                case "Hydraulics":
                    LoadHydraulics();
                    break;

                case "Scour":
                    LoadScour();
                    break;
            }
        }

        /// <summary>
        /// Matches exact types only, so subclasses are skipped. It recurses into group boxes but
        /// not into panels or other containers. For a CheckBox it blanks the caption and leaves the
        /// checked state unchanged.
        /// </summary>
        public void ClearControlsText(Control.ControlCollection area)
        {
            foreach (var ctr in area.Cast<Control>())
            {
                if (ctr.GetType() == typeof(GroupBox)) ClearControlsText(ctr.Controls);
                if (ctr.GetType() == typeof(TextBox)) ctr.Text = "";
                if (ctr.GetType() == typeof(CheckBox)) ctr.Text = "";
            }
        }

        /// <summary>
        /// Returns true when any required input is empty, here or in a visible nested group box.
        /// The rules are picked from the selected tab's caption, not from the area passed in. Combo
        /// boxes count even when hidden, while text boxes count only when visible; each tab names
        /// its own optional boxes. Nested calls pass false, so only the outer call clears old
        /// marks.
        /// </summary>
        public bool CheckControlsText(Control.ControlCollection area, bool clear)
        {
            List<Control> missingControls = new List<Control>();
            var haveErrors = false;
            if (area != null)
            {
                switch (tabGeneralForm.SelectedTab.Text)
                {
                    case "Project Info":
                        foreach (var ctr in area.Cast<Control>())
                        {
                            // Each visible group box is checked in turn, and a missing field in
                            // any of them counts.
                            if (ctr.GetType() == typeof(GroupBox) && ctr.Visible) haveErrors |= CheckControlsText(ctr.Controls, false);
                            if (ctr.GetType() == typeof(ComboBox)) if (ctr.Text == "") missingControls.Add(ctr);
                            if (ctr.GetType() != typeof(TextBox)) continue;
                            if (ctr.Text == "" && ctr.Visible && ctr.Name != "tbBridgeName" && ctr.Name != "tbBridgeLocation") missingControls.Add(ctr);
                        }
                        // Side and unit system are radio pairs with no text, so the group box
                        // itself gets the mark when neither radio is checked.
                        if (!radioUpstream.Checked && !radioDownstream.Checked)
                        {
                            missingControls.Add(gboxSide);
                        }
                        if (!radioEnglish.Checked && !radioMetric.Checked)
                        {
                            missingControls.Add(gboxUnitSystem);
                        }
                        break;

                    case "Substructure":
                        foreach (var ctr in area.Cast<Control>())
                        {
                            if (ctr.GetType() == typeof(GroupBox) && ctr.Visible) haveErrors |= CheckControlsText(ctr.Controls, false);
                            if (ctr.GetType() == typeof(ComboBox)) if (ctr.Text == "") missingControls.Add(ctr);
                            if (ctr.GetType() != typeof(TextBox)) continue;
                            if (ctr.Text == "" && ctr.Visible && ctr.Name != "tbColBottomWidth") missingControls.Add(ctr);
                        }
                        break;

                    case "Cross-Sections":
                        foreach (var ctr in area.Cast<Control>())
                        {
                            if (ctr.GetType() == typeof(GroupBox) && ctr.Visible) haveErrors |= CheckControlsText(ctr.Controls, false);
                            if (ctr.GetType() == typeof(ComboBox)) if (ctr.Text == "" && ctr.Name != "comboXSPtDescription") missingControls.Add(ctr);
                            if (ctr.GetType() != typeof(TextBox)) continue;
                            if (ctr.Text == "" && ctr.Visible && ctr.Name != "tbXSComments" && ctr.Name != "tbXSCollectedBy") missingControls.Add(ctr);
                        }
                        break;

                    default:
                        foreach (var ctr in area.Cast<Control>())
                        {
                            if (ctr.GetType() == typeof(GroupBox) && ctr.Visible) haveErrors |= CheckControlsText(ctr.Controls, false);
                            if (ctr.GetType() == typeof(ComboBox)) if (ctr.Text == "") missingControls.Add(ctr);
                            if (ctr.GetType() != typeof(TextBox)) continue;
                            if (ctr.Text == "" && ctr.Visible) missingControls.Add(ctr);
                        }
                        break;
                }
            }
            // Old marks are cleared before new providers are added, so a clear call removes only
            // earlier marks and keeps this pass's marks.
            foreach (var err in Errors)
                if (clear)
                    err.Clear();
            foreach (var ctr in missingControls)
            {
                ErrorProvider err = new ErrorProvider();
                err.SetError(ctr, "Missing Information");
                Errors.Add(err);
            }
            // The non-short-circuit "|" gives the same result as "||" here, since both operands
            // are plain bools.
            return (missingControls.Count > 0 | haveErrors);
        }

        #endregion FUNCTIONS

        #region Event Code

        /// <summary>
        /// Sets the whole form to the given width and height in pixels.
        /// </summary>
        private void ResizeForm(Control ctr, int width, int height)
        {
            int newHeight = Height;
            int newWidth = Width;
            int deltaY = height - newHeight == 0 ? 1 : height - newHeight;
            int deltaX = width - newWidth == 0 ? 1 : width - newWidth;
            double ratio = Math.Abs(deltaX) > Math.Abs(deltaY) ? deltaY / (double)deltaX : deltaX / (double)deltaY;

            Size = new Size(width, height);
        }

        private void MoveAndResizeBox(Control box, int x, int y, int width, int height)
        {
            box.Location = new Point(x, y);
            box.Size = new Size(width, height);
        }

        /// <summary>
        /// Each tab gets a fixed form size. The Superstructure tab is larger when varying depth is
        /// checked, and any caption not listed falls to the default size. The new tab's values are
        /// then loaded.
        /// </summary>
        private void tabGeneralForm_SelectedIndexChanged(object sender, EventArgs e)
        {
            var currentTab = tabGeneralForm.SelectedTab.Text;
            TabControl sender1 = tabGeneralForm;
            switch (currentTab)
            {
                case "Project Info":
                    ResizeForm(sender1, 850, 650);
                    break;

                case "Vertical Alignment":
                    ResizeForm(sender1, 1000, 700);
                    break;

                case "Cross Slope":
                    ResizeForm(sender1, 850, 700);
                    break;

                case "Superstructure":
                    if (cboxVaryingStructuralDepth.Checked) ResizeForm(sender1, 1000, 800); else ResizeForm(sender1, 850, 600);
                    break;

                case "Substructure":
                    ResizeForm(sender1, 1150, 710);
                    break;

                case "Cross-Sections":
                    ResizeForm(sender1, 1150, 650);
                    break;

                case "Hydraulics":
                    ResizeForm(sender1, 1140, 735);
                    break;

                case "Scour":
                    ResizeForm(sender1, 850, 735);
                    break;

                default:
                    ResizeForm(sender1, 1150, 750);
                    break;
            }
            LoadValuesToForm();
        }

        /// <summary>
        /// Runs before the current tab is left. On the first tab, an empty Bridge ID blocks
        /// leaving, since the ID becomes the file name. Otherwise the inputs are checked, and the
        /// page being left has its values copied into the model even when leaving is cancelled.
        /// </summary>
        private void tabGeneralForm_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (tbBridgeID.Text == "" && tabGeneralForm.SelectedIndex == 0)
            {
                errorProvider1.SetError(tbBridgeID, "Missing Required Information! \n Enter the Project Number / ID! \n This will be your file name.");
                e.Cancel = true;
            }
            else
            {
                if (CheckControlsText(gboxSide.Controls, false)) e.Cancel = true; else { foreach (var err in Errors) err.Clear(); }
                var pg = e.TabPage.Name;
                AssignCurrentPageToVariables(pg);
            }
        }

        /// <summary>
        /// Keys on the page's Name, not its caption. Pages not listed here have no copy step.
        /// </summary>
        private void AssignCurrentPageToVariables(string page)
        {
            switch (page)
            {
                case "tabProjectInfo":
                    AssignProjectInfoFormToVariables();
                    break;

                case "tabVerticalAlignment":
                    AssignVerticalAlignmentFormToVariables();
                    break;

                case "tabCrossSlope":
                    AssignCrossSlopeToVariables();
                    break;

                case "tabSuperstructure":
                    AssignSuperstructureToVariables();
                    break;

                case "tabHydraulics":
                    AssignControlsDataToList();
                    break;
            }
        }

        public string FormatStationString(string sta)
        {
            if (sta.Contains("+") || sta == "")
                return sta;
            else
            {
                string formattedSta = (Math.Truncate(Convert.ToDouble(sta) / 100)).ToString() + "+" + ((Convert.ToDouble(sta) % 100)).ToString("00.00");
                return formattedSta;

            }
        }

        /// <summary>
        /// Same as FormatStationString, but the remainder is rounded to whole units: "12345.6"
        /// becomes "123+46".
        /// </summary>
        public string FormatStationStringNoDecimal(string sta)
        {
            if (sta.Contains("+") || sta == "")
                return sta;
            else
            {
                string formattedSta = (Math.Truncate(Convert.ToDouble(sta) / 100)).ToString() + "+" + ((Convert.ToDouble(sta) % 100)).ToString("00");
                return formattedSta;

            }
        }

        /// <summary>
        /// Removes the "+" by joining the first two parts, so "123+45.60" becomes "12345.60". Null
        /// or text without "+" is returned as given.
        /// </summary>
        public string UnformatStationString(string sta)
        {
            if (sta != null)
            {
                if (sta.Contains("+") && sta != "")
                {
                    string[] strSplit = sta.Split('+');
                    string unformattedSta = strSplit[0] + strSplit[1];
                    return unformattedSta;
                }
                else
                    return sta;
            }
            else
                return sta;
        }
        
        /// <summary>
        /// Scales a numeric string to pixels, truncating toward zero: "12.3" at scale 4 gives 49.2,
        /// which becomes 49.
        /// </summary>
        public static int FindPxl(string stringVal, double scaleFactor)
        {
            int pixel = (int)(Convert.ToDouble(stringVal) * scaleFactor);
            return pixel;
        }

        /// <summary>
        /// Leaving the ID box stores the ID and puts it in the window title, after clearing the
        /// missing-ID mark that tabGeneralForm_Deselecting may have set.
        /// </summary>
        private void tbBridgeID_Leave(object sender, EventArgs e)
        {
            errorProvider1.Clear();
            BridgeId = tbBridgeID.Text;
            Text = "Bridge " + BridgeId;
        }

        #endregion Event Code

        /// <summary>
        /// Returns to the first tab with focus on the ID box and wipes all project data, so the
        /// next entry starts from an empty project.
        /// </summary>
        public void startNewBridgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tabGeneralForm.SelectedIndex = 0;
            tbBridgeID.Focus();
            Delete_All_Data();
            Text = "New Project";
            // The new project has no file yet, so its first save asks for a name, and AutoSave is
            // off until it has one, as at the start.
            BreaseFile = null;
            timerAutoSave.Stop();
            TimerAutoSaveOn = false;
            autoSavetoolStripMenuItem.Checked = false;
            autoSavetoolStripMenuItem.Enabled = false;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            savefile();
        }

        /// <summary>
        /// The visible tab's controls are copied to the model first, so edits not yet committed by
        /// a tab change are saved too. With no file name yet, cancelling the dialog writes nothing;
        /// choosing a name stores it and enables AutoSave.
        /// </summary>
        private void savefile()
        {
            var pg = tabGeneralForm.SelectedTab.Name;
            AssignCurrentPageToVariables(pg);
            CalculateAllXSections();
            if (BreaseFile != null)
            {
                WriteCbzFile();
            }
            else
            {
                SaveFileDialog s = new SaveFileDialog();
                s.Filter = "C-BrEase Files|*.cbz";
                if (s.ShowDialog() != DialogResult.OK) return;
                BreaseFile = s.FileName;
                WriteCbzFile();
                autoSavetoolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Asks for the name before anything else, so cancelling leaves BreaseFile and the data
        /// untouched. Otherwise it copies the current page, recalculates and writes to the new
        /// name.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog s = new SaveFileDialog();
            s.Filter = "C-BrEase Files|*.cbz";
            if (s.ShowDialog() != DialogResult.OK) return;
            BreaseFile = s.FileName;

            AssignCurrentPageToVariables(tabGeneralForm.SelectedTab.Name);
            CalculateAllXSections();
            WriteCbzFile();

        }

        /// <summary>
        /// Cancelling the dialog leaves the current project as it is. After reading the file, only
        /// the visible tab's controls are reloaded; other tabs load when selected.
        /// </summary>
        private void openExistingBridgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "CBZ Files|*.cbz";

            if (ofd.ShowDialog() != DialogResult.OK) return;
            // Old data is cleared before loading, so the opened project holds only its file.
            Delete_All_Data();
            string fileName = ofd.FileName;
            ReadInCbzFile(fileName);
            LoadValuesToForm();
            IsFileLoaded = true;
        }

        /// <summary>
        /// Clears each data area in turn, then the saved-chart menu and its lists. Project info is
        /// cleared only through its controls' text.
        /// </summary>
        public void Delete_All_Data()
        {
            Delete_All_XSections();
            Delete_All_Substructure_Items();
            Delete_All_Superstructure();
            Delete_All_CrossSlopeValues();
            Delete_All_VerticalAlignment();
            Delete_All_ProjectInfo();
            Delete_All_Hydraulics();
            Delete_Menu_Of_Saved_Charts();
        }

        /// <summary>
        /// Keeps the first drop-down item and removes every item after it, which are the
        /// saved-chart entries. The chart list and its name list are cleared together so they stay
        /// paired.
        /// </summary>
        private void Delete_Menu_Of_Saved_Charts()
        {
            var mit = chartToolStripMenuItem.DropDownItems;

            while (mit.Count > 1)
            {
                mit.RemoveAt(1);
            }

            ChartList.Clear();
            ChartNames.Clear();
        }

        public void Delete_All_ProjectInfo() { ClearControlsText(tabProjectInfo.Controls); }

        /// <summary>
        /// Closing this form ends the whole application.
        /// </summary>
        private void FormGeneral_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        #region Chart Code

        /// <summary>
        /// Before drawing, the visible page is copied and the calculations are updated. Any
        /// substructure item missing its own data blocks the chart. Missing pile data only asks:
        /// answering No jumps to tab index 4 and selects the first item lacking pile data, while
        /// Yes goes on to open the chart.
        /// </summary>
        private void viewChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AssignCurrentPageToVariables(tabGeneralForm.SelectedTab.Name);
            UpdateCalculations();

            string missingString = "";
            string pileString = "";
            // 999 marks that no item with missing pile data has been found yet, so only the first
            // such item's index is kept.
            int pileIndex = 999;
            foreach (var subItem in SubItemsList)
            {
                if (subItem.FindMissingItemData(false)) missingString = missingString + subItem.Name + " " + subItem.ItemNumber + " \n";
                if (subItem.FindMissingPileData(false))
                {
                    if (pileIndex == 999)
                        pileIndex = subItem.ItemIndex;
                    pileString = pileString + subItem.Name + " " + subItem.ItemNumber + " \n";
                }
            }
            if (missingString.Length > 0)
            {
                MessageBox.Show("You are missing substructure data at: \n" + missingString, "Chart Cannot Be Drawn");
                return;
            }

            if (pileString.Length > 0)
            {
                DialogResult result = MessageBox.Show("You are missing pile data (i.e., pile width, number or spacing) at: \n" + pileString + " \n\nWould you like to draw the chart with pile symbols only?", "Important Question", MessageBoxButtons.YesNo);
                if (result != DialogResult.Yes)
                {
                    tabGeneralForm.SelectedIndex = 4;
                    comboSubEntryNumber.SelectedIndex = pileIndex;
                    dataGridSummaryBridgeItems.ClearSelection();
                    return;
                }
            }

            Chart = new Chart(this);
            Chart.Show();
        }

        /// <summary>
        /// Rebuilds the saved-chart entries after the first menu item. Since C# 5, each foreach
        /// pass has its own savedChart variable, so each menu item shows the chart it was created
        /// for.
        /// </summary>
        public void UpdateMenuListOfChart()
        {
            var mit = chartToolStripMenuItem.DropDownItems;

            while (mit.Count > 1)
            {
                mit.RemoveAt(1);
            }

            int i = 0;
            foreach (var savedChart in ChartList)
            {
                var savedMenuItem = new ToolStripMenuItem { Text = ChartNames[i++] };
                savedMenuItem.Click += delegate
                                           {
                                               savedChart.Show();
                                           };
                mit.Add(savedMenuItem);
            }
        }

        #endregion Chart Code

        /// <summary>
        /// Has no body; calling it does nothing.
        /// </summary>
        private void UnloadForm()
        {
        }
    }
}

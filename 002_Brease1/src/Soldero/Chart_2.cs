/*
 * Part of the chart form that converts between panel pixels and station/elevation values, lets the
 * user mark overbank limits and Manning roughness segments by clicking, and solves open-channel
 * flow for the active cross-section with Manning's equation. SolveHydraulics is the entry point.
 * It first stores its inputs in the private fields below, because FlowRateOverbanks and
 * CalculateOverbanks read those fields directly. It then splits the section into left overbank,
 * main channel and right overbank subsections and computes flow and per-subsection statistics for
 * each. Next it builds a rating curve, and finally it writes the results back to
 * ActiveSection.Hydraulic. The coordinate helpers depend on MinS, MinE, Xscale, Yscale and
 * Panel.Height describing the current view.
 */
using MathNet.Numerics.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using iTextSharp.text.pdf;
using System.Management;

namespace Soldero
{
    public sealed partial class Chart : Form
    {
        #region Members
        /// <summary>
        /// Set at the start of SolveHydraulics; FlowRateOverbanks and CalculateOverbanks read it to
        /// decide whether subsection roughness comes from the segment list or from the single
        /// Manning value.
        /// </summary>
        private bool _Composite { get; set; }
        private double _Slope { get; set; }
        private double _Backwater { get; set; }
        private double _Normalization { get; set; }
        private string _Unit { get; set; }
        /// <summary>
        /// Working copy of the active section's roughness segments, so edits during a solve reach
        /// ActiveSection.Hydraulic.NList only through the copy written back at the end of
        /// SolveHydraulics.
        /// </summary>
        private List<Manning> _ManningList { get; set; }
        /// <summary>
        /// Single roughness value; when composite mode is on and segments exist, SolveHydraulics
        /// replaces it with the composite or single segment value before the overbank and velocity
        /// calculations use it.
        /// </summary>
        private double _Manning { get; set; }
        private double _FlowRate { get; set; }
        private double _Wsel { get; set; }
        private int _Sections { get; set; }

        /// <summary>
        /// Whole-channel hydraulic section at the current water surface; it is rebuilt when problem
        /// 2 changes the water surface and becomes the first entry of _HydSections.
        /// </summary>
        private HydraulicSection _HydChannel { get; set; }

        /// <summary>
        /// Sections stored into ActiveSection.Hydraulic.HydSections; starts with the whole channel
        /// and is passed to SolveVelProf when more than one velocity section is requested.
        /// </summary>
        private List<HydraulicSection> _HydSections { get; set; }

        /// <summary>
        /// Channel results copied into ActiveSection.Hydraulic.Channel at the end of
        /// SolveHydraulics.
        /// </summary>
        private double _ChannelArea { get; set; }
        private double _ChannelWet { get; set; }
        private double _HydRadius { get; set; }
        private double _FroudeNum { get; set; }
        private double _TopWidth { get; set; }
        private double _CriticalDepth { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Determines Whether a Given Point is Inside A Polygon
        /// </summary>
        /// <param name="polygon">Points of the Polygon</param>
        /// <param name="testPoint">Test Point to Test Within Polygon Regions</param>
        /// <returns>True if the point lies inside the polygon</returns>
        public static bool IsPointInPolygon(List<PointF> polygon, PointF testPoint)
        {
            // Even-odd ray casting: each polygon edge crossed by a horizontal ray running left
            // from the test point flips the result, so an odd count means inside. An empty list
            // skips the loop and returns false. Example: for the square (0,0),(2,0),(2,2),(0,2)
            // and point (1,1), only the left edge crosses left of x=1, so the result is true.
            bool result = false;
            int j = polygon.Count() - 1;
            for (int i = 0; i < polygon.Count(); i++)
            {
                // The edge counts only when its endpoints lie on opposite sides of the test Y (one
                // below, one at or above). Because of that, the two Y values always differ and the
                // division below cannot be by zero.
                if (polygon[i].Y < testPoint.Y && polygon[j].Y >= testPoint.Y || polygon[j].Y < testPoint.Y && polygon[i].Y >= testPoint.Y)
                {
                    // X where the edge meets the horizontal line through the test point; the
                    // crossing counts only when it lies left of the point.
                    if (polygon[i].X + (testPoint.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) * (polygon[j].X - polygon[i].X) < testPoint.X)
                    {
                        result = !result;
                    }
                }
                // j trails i by one, and starting j at the last index makes the first edge run
                // from the last vertex back to the first, which closes the polygon.
                j = i;
            }
            return result;
        }

        /// <summary>
        /// Add Overbanks
        /// </summary>
        private void AddOverbanks(Point mousePoint, bool left)
        {
            // Elevation and station come from the clicked pixel; the range check below matters
            // because FindStationElevation returns 0 for stations outside the section.
            CurMouse = mousePoint;
            double el = FindStationElevation(ActiveSection, FindMouseStation(CurMouse));
            double b = FindMouseStation(CurMouse);

            // Clicks beyond the first or last ground station leave the existing overbanks
            // untouched.
            if (b < ActiveSection.Data.Min(a => a.Station) || b > ActiveSection.Data.Max(a => a.Station))
                return;

            if (left)
            {
                var Oleft = new Overbank();

                // A left overbank always starts at the first data point and ends at the click,
                // with EndElev taken from the ground at the click; it replaces any earlier left
                // overbank.
                Oleft.BegSta = ActiveSection.Data.First().Station;
                Oleft.EndSta = FindMouseStation(CurMouse);
                Oleft.EndElev = el;

                ActiveSection.Hydraulic.OLeft = Oleft;
            }
            else
            {
                var OlRight = new Overbank();

                // A right overbank mirrors the left one, running from the click to the last data
                // point.
                OlRight.BegSta = FindMouseStation(CurMouse);
                OlRight.EndSta = ActiveSection.Data.Last().Station;
                OlRight.EndElev = el;

                ActiveSection.Hydraulic.ORight = OlRight;
            }
        }

        /// <summary>
        /// Add Mannings
        /// </summary>
        /// <param name="mousePoint">The point clicked by mouse</param>
        private void AddMannings(Point mousePoint)
        {
            CurMouse = mousePoint;
            double leftSta;
            // Segments chain left to right: the first starts at the first station of the first
            // visible cross-section, and each later one starts where the previous one ended, so
            // there are no gaps between them.
            if (ActiveSection.Hydraulic.NList.Count <= 0)
            {
                var xs = XSectionList.Find(i => i.Visible);
                leftSta = xs.Data.First().Station;

            }
            else
                leftSta = ActiveSection.Hydraulic.NList.Last().EndSta;

            var rightSta = FindMouseStation(CurMouse);
            var xsRight = XSectionList.Find(i => i.Visible);
            var stationRight = xsRight.Data.Last().Station;
            // A click at or left of the chain's current end adds nothing and ends the mouse-down
            // state.
            if (rightSta <= leftSta)
            {
                MouseD = false;
                return;
            }
            // Clicks past the last ground station are clamped to it, so the final segment ends
            // exactly at the section edge.
            if (rightSta >= stationRight)
            {
                rightSta = stationRight;
            }
            double eightSte = FindStationElevation(ActiveSection, rightSta);
            var leftSte = FindStationElevation(ActiveSection, leftSta);

            var man = new Manning();

            man.BegSta = leftSta;
            man.BegEl = leftSte;
            man.EndSta = rightSta;
            man.EndEl = eightSte;

            // The segment is stored before its roughness is known; Freeze is set while the value
            // box below is waiting for input.
            ActiveSection.Hydraulic.NList.Add(man);
            Freeze = true;

            // Text box placed at the click for entering the segment's value; its key presses go to
            // ManningKeyDown, and "value" is preselected so the first keystroke replaces it.
            var b = new TextBox() { Name = "nValue", Location = new Point(CurMouse.X, CurMouse.Y), Size = new Size(50, 20) };
            b.KeyPress += new KeyPressEventHandler(ManningKeyDown);
            b.Text = "value";
            b.SelectAll();
            Panel.Controls.Add(b);
            Refresh();
            MouseD = false;
        }

        /// <summary>
        /// Accepts an (x,y) pair in the chart's absolute logical coordinate system
        /// and returns a Point object representing the (x,y) pair in the Panel's
        /// pixel display coordinate system.
        /// </summary>
        /// <param name="x">Input x value.</param>
        /// <param name="y">Input y value.</param>
        public PointF P(double x, double y)
        {
            // Logical-to-pixel mapping: x pixel = (x - MinS) * Xscale. Example: MinS = 100, Xscale
            // = 2, x = 150 gives 100.
            float x1 = (float)(x * Xscale);
            float y1 = (float)(y * Yscale);

            // Y is flipped because pixel rows grow downward: y pixel = Panel.Height - (y - MinE) *
            // Yscale, so elevation MinE sits on the bottom edge.
            return new PointF((float)x1 - (float)(MinS * Xscale), (float)Panel.Height + (-y1 + (float)(MinE * Yscale)));
        }

        /// <summary>
        /// Station of the Point where Mouse is Clicked
        /// </summary>
        /// <param name="mouse">Location of Mouse Pointer in Chart</param>
        /// <returns>Station of the Point where mouse clicked</returns>
        private double FindMouseStation(PointF mouse)
        {
            // Inverse of the x mapping in P. Example: MinS = 100, Xscale = 2, pixel 100 gives
            // station 150.
            var userStation = MinS + ((mouse.X) / Xscale);

            return userStation;
        }

        /// <summary>
        /// Elevation of the Point where Mouse is Clicked
        /// </summary>
        /// <param name="mouse">Location of Mouse Pointer in Chart</param>
        /// <returns>Elevation of the Point where mouse clicked</returns>
        public double FindMouseElevation(PointF mouse)
        {
            // Inverse of the y mapping in P. Example: MinE = 50, Panel.Height = 400, Yscale = 4,
            // pixel 200 gives 50 + 200/4 = 100.
            var userElevation = MinE + (Panel.Height - mouse.Y) / Yscale;
            return userElevation;
        }

        /// <summary>
        /// Finds Elevation of Corresponding Station
        /// </summary>
        /// <param name="xItem">The Cross-Section</param>
        /// <param name="sta">Station in which the Elevation is to be Found</param>
        /// <returns>The Elevation of the Given Station</returns>
        public double FindStationElevation(InterSection xItem, double sta)
        {
            var d = xItem.Data;
            var xL = d.Min(a => a.Station);
            var xR = d.Max(a => a.Station);

            // Stations outside the data range return 0 rather than an extrapolated elevation.
            if (sta > xR || sta < xL)
            {
                return 0;
            }
            int i = 0;
            while (Convert.ToDouble(d[i < d.Count ? i : d.Count - 1].Station) < sta) i++;
            double el = d[i].Elevation;
            // i is 0 only when sta equals the first station, so the first point's elevation is
            // returned directly.
            if (i == 0) return el;
            double x1 = d[i - 1].Station;
            double x2 = d[i].Station;
            double y1 = d[i - 1].Elevation;
            double slope = (x1.Equals(sta)) ? 0 : (el - y1) / (x2 - x1);
            // Linear interpolation between the bracketing points. Example: points (0,10) and
            // (10,20) with sta = 4 give slope 1 and elevation 14.
            return (y1 + slope * (sta - x1));
        }

        /// <summary>
        /// Find the Stations corresponding to a Given Elevations
        /// </summary>
        /// <param name="xItem">The Cross-Section</param>
        /// <param name="el">The Given Elevation</param>
        /// <returns>The List of Stations corresponding to a Given Elevation</returns>
        public List<double> FindElevationStations(InterSection xItem, double el)
        {
            var dt = xItem.Data;
            int t = 0;
            bool flag = true;
            var seArray = new List<double>();
            // Iterates over a snapshot because each match appends a new point to dt, which is the
            // section's own Data list.
            foreach (var item in dt.ToList())
            {
                if ((item.Elevation <= el && flag) || (item.Elevation >= el && !flag))
                {
                    var sta = InterpolateEl(dt[(t - 1) < 0 ? 0 : (t - 1)], item, el);
                    // The interpolated point is appended to xItem.Data as well as returned, so the
                    // section gains these points after the call.
                    dt.Add(new InterSectionData() { Elevation = el, Station = sta });
                    seArray.Add(sta);
                }
                t++;
            }
            return seArray;
        }

        /// <summary>
        /// Linear interpolation to Find Station
        /// </summary>
        /// <param name="xD1">The First Cross-section Data including stations and elevations</param>
        /// <param name="xD2">The Second Cross-section Data including stations and elevations</param>
        /// <param name="el">The elevation utilized</param>
        /// <returns>The station corresponding to a given elevation</returns>
        private double InterpolateEl(InterSectionData xD1, InterSectionData xD2, double el)
        {
            var x1 = xD1.Station;
            var x2 = xD2.Station;
            var y1 = xD1.Elevation;
            var y2 = xD2.Elevation;

            // Inverse interpolation of station from elevation. Example: (0,10) and (10,20) at el =
            // 15 give scale 1 and station 5.
            var scale = (x2 - x1) / (y2 - y1);
            var sta = x1 + scale * (el - y1);

            return sta;
        }

        private void MoveWindow(bool hydro, int problem)
        {
            // Hydro mode slides the chart panel right and widens the form. Non-hydro mode with
            // problem 0 reverses both moves.
            int UDModifier = 1, LRModifier = 2;
            if (!hydro && problem == 0) { UDModifier = -1; LRModifier = -2; }

            // At most 46 steps of 5 pixels (230 in total), the distance between the two stop
            // positions; the loop ends early once the panel's Left reaches 258 in hydro mode or 28
            // otherwise.
            for (int i = 0; i < 230; i = i + 5)
            {
                if ((Math.Abs(chartPanel.Left - 258) < 0.01) & hydro) break;
                if ((Math.Abs(chartPanel.Left - 28) < 0.01) && !hydro) break;
                chartPanel.Left = chartPanel.Left + 5 * UDModifier;

                chartPanel.Width = chartPanel.Width - 5 * UDModifier;
                // The form changes by twice the step while the panel shifts and shrinks by one
                // step, so the form grows by 10 pixels per step going right.
                this.Width = this.Width + 5 * LRModifier;
                chartPanel.Invalidate();
                chartPanel.Visible = true;
            }
            // Repainted once after the loop so the final layout is drawn.
            this.Refresh();
            chartPanel.Refresh();
        }

        /// <summary>
        /// problem 1 computes flow from the given water surface, problem 2 computes the water
        /// surface from the given flow, and any other value keeps both as given. All results end up
        /// on ActiveSection.Hydraulic.
        /// </summary>
        public void SolveHydraulics(int problem, double flowRate, double ws, double slope,
            double man, bool composite, int velSections,
            string unitSystem, double normAngle, double backWater)
        {
            //Setting Variables
            _Composite = composite;
            // These fields must be assigned before the calls below, because FlowRateOverbanks and
            // CalculateOverbanks read _Composite, _ManningList and _FlowRate from the fields
            // rather than from their parameters.
            _Slope = slope;
            _Backwater = backWater;
            _Normalization = normAngle;
            _Unit = unitSystem;
            _Manning = man;
            _FlowRate = flowRate;
            _Wsel = ws;
            _Sections = velSections;
            _ManningList = new List<Manning>();
            // Works on copied segments; the section's list is replaced by a copy of this one at
            // the end.
            _ManningList = CopyMannings(ActiveSection.Hydraulic.NList);

            // Channel geometry and derived values at the given water surface; problem 2 recomputes
            // these after it changes the water surface.
            var channelHyd = GetChannelHydraulics(_Wsel, ActiveSection);
            _HydChannel = channelHyd;
            RefreshAreaWetWidth();

            // Problem 1 replaces _FlowRate with the summed flow of the overbank and main-channel
            // subsections at _Wsel.
            switch (problem)
            {
                case 1: _FlowRate = FlowRateOverbanks(_Wsel, _Slope, _Manning, _Unit,
                    _Normalization, channelHyd); break;

                // Problem 2 replaces _Wsel, so the channel section and its derived values are
                // rebuilt at the new surface.
                case 2: _Wsel = SolveWselUpdated(_FlowRate, _Slope, _Manning, _Unit,
                    _Normalization);
                    channelHyd = GetChannelHydraulics(_Wsel, ActiveSection);
                    _HydChannel = channelHyd;
                    RefreshAreaWetWidth(); break;
            }

            // With no segments, composite mode falls back to the passed Manning value; one segment
            // uses its value directly; several are combined by CompositeMannings.
            if (_Composite)
            {
                if (_ManningList.Count > 1)
                    _Manning = CompositeMannings(_ManningList);
                else if (_ManningList.Count == 1)
                    _Manning = _ManningList[0].Value;
            }

            // Runs after the roughness is resolved, so it and CalculateOverbanks see the final
            // _Manning.
            ConfigureData(_Slope, _Unit, _Normalization, _Backwater);

            OverbankedHydraulics = CalculateOverbanks(_Wsel, _Slope, _Manning,
                _Unit, _Normalization, channelHyd);

            // Velocity profile over the channel at 20 slices; its results supply MaximumVelocity
            // below.
            var hydSectionsArr = GetHydraulicSection(_Wsel, ActiveSection);
            SolveVelProf(20, _Slope, _Manning, _Unit, _Normalization, hydSectionsArr);

            // The whole channel is always the first entry, and more velocity sections are produced
            // only when more than one is requested.
            _HydSections = new List<HydraulicSection>();
            _HydSections.Add(_HydChannel); //Sec 1
            if (velSections > 1)
                SolveVelProf(_Sections, _Slope, _Manning, _Unit, _Normalization, _HydSections);

            // Rebuilds RatingList for this slope, roughness and unit system.
            SolveHydraulicsRating(_Slope, _Manning, _Unit, _Normalization);

            // Write-back of every input and result onto the active section's channel record.
            ActiveSection.Hydraulic.Channel.Composite = _Composite;
            ActiveSection.Hydraulic.Channel.Slope = _Slope;
            ActiveSection.Hydraulic.Channel.Manning = _Manning;
            ActiveSection.Hydraulic.NList = CopyMannings(_ManningList);
            ActiveSection.Hydraulic.Channel.Wsel = _Wsel;
            ActiveSection.Hydraulic.Channel.Q = _FlowRate;
            ActiveSection.Hydraulic.Channel.Area = _ChannelArea;
            ActiveSection.Hydraulic.Channel.Wet = _ChannelWet;
            ActiveSection.Hydraulic.HydSections = _HydSections;
            ActiveSection.Hydraulic.Channel.MaximumVelocity =
                hydSectionsArr.Max(a => a.Velocity);
            // Maximum depth is the water surface minus the lowest ground point. Example: water
            // surface 105 and lowest ground 100 give 5.
            ActiveSection.Hydraulic.Channel.MaximumFlowDepth =
                _Wsel - ActiveSection.Data.Min(a =>
                a.Elevation);
            ActiveSection.Hydraulic.Channel.HydRad = _HydRadius;
            ActiveSection.Hydraulic.Channel.Froude = _FroudeNum;
            ActiveSection.Hydraulic.Channel.TopWid = _TopWidth;
            ActiveSection.Hydraulic.Channel.CriticalDep = _CriticalDepth;
            ActiveSection.Hydraulic.Channel.UnitSystem = _Unit;
        }

        /// <summary>
        /// Builds new Manning objects with the listed properties assigned, so adding, removing or
        /// replacing entries in the copy leaves the source list unchanged.
        /// </summary>
        private List<Manning> CopyMannings(List<Manning> mannings)
        {
            var newList = new List<Manning>();
            foreach (var item in mannings)
            {
                newList.Add(new Manning()
                {
                    BegEl = item.BegEl,
                    BegSta = item.BegSta,
                    EndEl = item.EndEl,
                    EndSta = item.EndSta,
                    Font = item.Font,
                    P = item.P,
                    Roughness = item.Roughness,
                    Value = item.Value
                });
            }
            return newList;
        }

        /// <summary>
        /// Splits the wetted section into left overbank, main channel and right overbank at the
        /// overbank stations, computes Manning flow for each part, and returns their sum.
        /// </summary>
        private double FlowRateOverbanks(double wsel, double slope,
            double man, string unitSys, double normAngle, HydraulicSection hydSec)
        {
            var isOverLeft = ActiveSection.Hydraulic.OLeft.IsVisible;
            var isOverRight = ActiveSection.Hydraulic.ORight.IsVisible;
            var leftES = ActiveSection.Hydraulic.OLeft.EndSta;
            var leftEE = ActiveSection.Hydraulic.OLeft.EndElev;
            var rightBS = ActiveSection.Hydraulic.ORight.BegSta;
            var rightEE = ActiveSection.Hydraulic.ORight.EndElev;

            // Since & binds tighter than &&, an overbank is flooded only when its end elevation is
            // nonzero, the water is above it, and the overbank is visible.
            var leftLevel = leftEE != 0 && wsel > leftEE & isOverLeft;
            var rightLevel = rightEE != 0 && wsel > rightEE & isOverRight;

            var LOB = new HydraulicSection() { Name = OverbankType.LOB };
            var ROB = new HydraulicSection() { Name = OverbankType.ROB };
            var MC = new HydraulicSection() { Name = OverbankType.MC };
            var hydSections = new List<HydraulicSection>();

            // Duplicate points are dropped before the split so they are not counted twice.
            var allPoints = hydSec.HData.Distinct().ToList();

            if (!leftLevel && !rightLevel)
            {
                MC.HData.AddRange(allPoints);
                hydSections.Add(MC);
            }
            else
            {
                if (leftLevel)
                {
                    // Example: overbank end at station 20, elevation 105, water surface 107. The
                    // left overbank gets the points left of station 20 plus (20,105) and (20,107),
                    // and the channel gets the points right of 20 plus the same pair; a ground
                    // point exactly at 20 is replaced by these boundary points.
                    var p1 = allPoints.Where(a => a.Station <
                            (leftES)).ToList();
                    LOB.HData.AddRange(p1);
                    LOB.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = leftEE });
                    LOB.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = wsel });
                    hydSections.Add(LOB);
                }
                if (leftLevel && !rightLevel)
                {
                    var p2 = allPoints.Where(a =>
                        a.Station > leftES).ToList();
                    MC.HData.AddRange(p2);
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = wsel });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = leftEE });
                    hydSections.Add(MC);
                }
                else if (!leftLevel && rightLevel)
                {
                    var p3 = allPoints.Where(a =>
                        a.Station < rightBS).ToList();
                    MC.HData.AddRange(p3);
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = rightEE });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = wsel });
                    hydSections.Add(MC);
                }
                else if (rightLevel && leftLevel)
                {
                    // With both sides flooded, the channel keeps only the points between the two
                    // overbank stations and is closed by a vertical edge on each side.
                    var p4 = allPoints.Where(a =>
                        a.Station < rightBS && a.Station > leftES).ToList();
                    MC.HData.AddRange(p4);
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = rightEE });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = wsel });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = wsel });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = leftEE });
                    hydSections.Add(MC);
                }

                if (rightLevel)
                {
                    var ps = allPoints.Where(a =>
                        a.Station > rightBS).ToList();
                    ROB.HData.AddRange(ps);
                    ROB.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = wsel });
                    ROB.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = rightEE });
                    hydSections.Add(ROB);
                }
            }

            foreach (var item in hydSections)
            {
                // Each part is re-sorted by station so the added boundary points fall into place;
                // OrderBy is stable, so two points at the same station keep their insertion order.
                item.HData = item.HData.OrderBy(a => a.Station).ToList();
            }
            // Roughness per part: several segments are distributed by
            // CompositeManningsVelocitySection, one segment applies to every part, and otherwise
            // the passed value is used.
            if (_Composite && _ManningList.Count > 1)
                CompositeManningsVelocitySection(hydSections, _ManningList);
            else if (_Composite && _ManningList.Count == 1)
            {
                foreach (var item in hydSections)
                    item.Manning = _ManningList[0].Value;
            }
            else
                foreach (var item in hydSections) item.Manning = man;
            foreach (var item in hydSections)
            {
                var q = SolveIndividualQ(item, slope, item.Manning, unitSys, normAngle);
                item.Q = q;
            }

            // Total flow is the sum of the per-part flows, each computed with that part's own
            // area, perimeter and roughness.
            var flowRateTotal = hydSections.Sum(a => a.Q);
            return flowRateTotal;
        }

        /// <summary>
        /// Solves flow rate q (Q = (1/man) * A * R^(2/3) * s^(1/2))
        /// </summary>
        /// <param name="wsel">Water surface elevation</param>
        /// <param name="slope">Slope</param>
        /// <param name="mannings">Manning's Roughness value</param>
        /// <param name="unitSys">English or Metric</param>
        /// <param name="normAngle">Normalization angle</param>
        /// <param name="isCreateHydraulics">Whether or Not Check for
        /// Overbanks and form hydraulic sections in <paramref name="hydSec"/>.
        /// ( <see langword="false"/> when called in SolveVelProf methods)</param>
        /// <param name="hydSec">The Hydraulic Section List to form</param>
        /// <returns>Flow Rate solution</returns>
        public double SolveQ(double wsel, double slope,
            double mannings, string unitSys, double normAngle,
            List<HydraulicSection> hydSec, bool isCreateHydraulics = true)
        {
            // Manning's equation applied to the total area and total wetted perimeter of every
            // section in hydSec. Example (English): A = 10, P = 5, n = 0.03, S = 0.001 give
            // 1.486/0.03 * 10 * 2^(2/3) * 0.0316, about 24.9.
            if (isCreateHydraulics)
            {
                hydSec.Clear();
                hydSec.AddRange(GetHydraulicSection(wsel, ActiveSection));
            }
            double wetTemp = 0; double areaTemp = 0;
            foreach (var item in hydSec)
            {
                var w = WettedPerimeter(item, normAngle);
                item.Wet = w;
                wetTemp += w;
                var a = GetArea(item, normAngle);
                item.Area = a;
                areaTemp += a;
            }
            // The totals are also written onto the active section's channel record, so calling
            // this changes that record.
            ActiveSection.Hydraulic.Channel.Wet = wetTemp;
            ActiveSection.Hydraulic.Channel.Area = areaTemp;
            // 1.486 converts Manning's equation to English units; any other unit string uses 1.
            var multiC = unitSys == "English" ? 1.486 : 1;

            //To temporarily deal with NaN issue
            var q = (multiC / mannings * areaTemp *
                Math.Pow((areaTemp / wetTemp), 2.0 / 3.0) *
                Math.Pow(slope, 0.5));
            // A zero wetted perimeter (0/0) or a zero roughness yields NaN or Infinity, and either
            // is returned as 1.
            q = (double.IsNaN(q) || double.IsInfinity(q)) ? 1 : q;
            return q;
        }

        /// <summary>
        /// Uses the same split as FlowRateOverbanks, then adds hydraulic radius, top width,
        /// hydraulic depth, shear stress and velocity to each part and returns the parts.
        /// </summary>
        private List<HydraulicSection> CalculateOverbanks(double wsel, double slope,
            double man, string unitSys, double normAngle, HydraulicSection hydSec)
        {
            var isOverLeft = ActiveSection.Hydraulic.OLeft.IsVisible;
            var isOverRight = ActiveSection.Hydraulic.ORight.IsVisible;
            var leftES = ActiveSection.Hydraulic.OLeft.EndSta;
            var leftEE = ActiveSection.Hydraulic.OLeft.EndElev;
            var rightBS = ActiveSection.Hydraulic.ORight.BegSta;
            var rightEE = ActiveSection.Hydraulic.ORight.EndElev;

            var leftLevel = leftEE != 0 && wsel > leftEE & isOverLeft;
            var rightLevel = rightEE != 0 && wsel > rightEE & isOverRight;

            var LOB = new HydraulicSection() { Name = OverbankType.LOB };
            var ROB = new HydraulicSection() { Name = OverbankType.ROB };
            var MC = new HydraulicSection() { Name = OverbankType.MC };
            var hydSections = new List<HydraulicSection>();

            var allPoints = hydSec.HData.Distinct().ToList();

            if (!leftLevel && !rightLevel)
            {
                MC.HData.AddRange(allPoints);
                hydSections.Add(MC);
            }
            else
            {
                if (leftLevel)
                {
                    var p1 = allPoints.Where(a => a.Station <
                            (leftES)).ToList();
                    LOB.HData.AddRange(p1);
                    LOB.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = leftEE });
                    LOB.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = wsel });
                    hydSections.Add(LOB);
                }
                if (leftLevel && !rightLevel)
                {
                    var p2 = allPoints.Where(a =>
                        a.Station > leftES).ToList();
                    MC.HData.AddRange(p2);
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = wsel });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = leftEE });
                    hydSections.Add(MC);
                }
                else if (!leftLevel && rightLevel)
                {
                    var p3 = allPoints.Where(a =>
                        a.Station < rightBS).ToList();
                    MC.HData.AddRange(p3);
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = rightEE });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = wsel });
                    hydSections.Add(MC);
                }
                else if (rightLevel && leftLevel)
                {
                    var p4 = allPoints.Where(a =>
                        a.Station < rightBS && a.Station > leftES).ToList();
                    MC.HData.AddRange(p4);
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = rightEE });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = wsel });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = wsel });
                    MC.HData.Add(new HydraulicSectionPoints
                    { Station = (leftES), Elevation = leftEE });
                    hydSections.Add(MC);
                }

                if (rightLevel)
                {
                    var ps = allPoints.Where(a =>
                        a.Station > rightBS).ToList();
                    ROB.HData.AddRange(ps);
                    ROB.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = wsel });
                    ROB.HData.Add(new HydraulicSectionPoints
                    { Station = (rightBS), Elevation = rightEE });
                    hydSections.Add(ROB);
                }
            }

            foreach (var item in hydSections)
            {
                item.HData = item.HData.OrderBy(a => a.Station).ToList();
            }
            // Roughness is applied from a copy, so whatever CompositeManningsVelocitySection does
            // to its list stays out of _ManningList.
            var mannings = CopyMannings(_ManningList);
            if (_Composite && mannings.Count > 1)
                CompositeManningsVelocitySection(hydSections, mannings);
            else if (_Composite && mannings.Count == 1)
            {
                foreach (var item in hydSections)
                    item.Manning = mannings[0].Value;
            }
            else
                foreach (var item in hydSections) item.Manning = man;
            // Unit weight of water: 62.4 lb/ft³ for English, otherwise 9810 N/m³.
            var weight = unitSys == "English" ? 62.4 : 9810;

            // SolveIndividualQ also stores Wet and Area on each part, and the loop below reads
            // those values, so it must run first.
            foreach (var item in hydSections)
            {
                var q = SolveIndividualQ(item, slope, item.Manning, unitSys, normAngle);
                item.Q = q;
            }
            var flowRateTotal = hydSections.Sum(a => a.Q);
            foreach (var item in hydSections)
            {
                var q = item.Q;
                var wet = item.Wet; var area = item.Area;
                // R = A/P and hydraulic depth = A/T. Example: A = 12, P = 8, T = 6 give R = 1.5
                // and depth 2.
                var rh = area / wet;
                item.HydRad = rh;
                var t = TopWidth(item);
                item.TopWid = t;
                var hd = area / t;
                item.HydraulicDepth = hd;
                // Boundary shear τ = γ·R·S. Example (English): R = 1.5, S = 0.002 give 62.4 × 1.5
                // × 0.002 ≈ 0.187.
                var t1 = weight * rh * slope;
                item.ShearStress = t1;
                // Example of the scaling: parts carrying 30 and 10 (sum 40) with _FlowRate 80; the
                // first part with area 10 has v = 3, which becomes 6.
                var v = q / area;
                // The velocity from this subsection's own Q is scaled by the ratio of the stored
                // _FlowRate to the summed subsection flow, so the subsection velocities follow the
                // flow rate set for the problem.
                item.Velocity = v * _FlowRate / flowRateTotal;
            }
            return hydSections;
        }

        /// <summary>
        /// Manning flow for one section. Unlike SolveQ, it leaves the channel totals alone and
        /// stores Wet and Area only on the given section.
        /// </summary>
        public double SolveIndividualQ(HydraulicSection hydraulicSection, double slope, double mannings, string unitSys, double normAngle)
        {
            var w = WettedPerimeter(hydraulicSection, normAngle);
            var a = GetArea(hydraulicSection, normAngle);
            hydraulicSection.Wet = w;
            hydraulicSection.Area = a;
            var multiC = unitSys == "English" ? 1.486 : 1;

            //To temporarily deal with NaN issue
            var q = (multiC / mannings * a *
                Math.Pow((a / w), 2.0 / 3.0) *
                Math.Pow(slope, 0.5));
            q = (double.IsNaN(q) || double.IsInfinity(q)) ? 1 : q;
            return q;
        }

        /// <summary>
        /// Rating curve at whole-unit depth steps above the lowest ground point, plus points at the
        /// overbank end elevations, sorted by depth.
        /// </summary>
        private void SolveHydraulicsRating(double slope, double mannings,
            string unitSys, double normAngle)
        {
            RatingList.Clear();
            var elevMin = ActiveSection.Data.Min(a => a.Elevation);

            var elevMax = ActiveSection.Data.Max(a => a.Elevation);
            double i = 1;
            // Depth i runs 1, 2, 3 and so on until the surface passes the highest ground. Example:
            // ground from 100 to 103.5 gives depths 1, 2 and 3, with nothing added when the relief
            // is under 1.
            while (true)
            {
                var wsel = elevMin + i;
                if (wsel > elevMax)
                    break;
                var rating = GetRatingPoint(wsel, slope, mannings, unitSys,
                    normAngle, i);
                RatingList.Add(rating);
                i++;
            }

            // A visible left overbank with a nonzero end elevation gets a rating point labelled
            // "LOB" at its depth.
            var leftEElev = ActiveSection.Hydraulic.OLeft.EndElev;
            if (leftEElev != 0 && ActiveSection.Hydraulic.OLeft.IsVisible)
            {
                var leftOb_depth = leftEElev - elevMin;

                // An existing point is relabelled only when its depth matches exactly as a double,
                // so a fractional overbank depth always adds a new point.
                var findDepth = RatingList.FirstOrDefault(a => a.Depth == leftOb_depth);

                if (findDepth != null)
                    findDepth.Description = "LOB";
                else
                {

                    var obRating = GetRatingPoint(leftEElev, slope, mannings,
                    unitSys, normAngle, leftOb_depth);
                    obRating.Description = "LOB";
                    RatingList.Add(obRating);
                }
            }
            var rightEElev = ActiveSection.Hydraulic.ORight.EndElev;
            if (rightEElev != 0 && ActiveSection.Hydraulic.ORight.IsVisible)
            {
                var rightOb_depth = rightEElev - elevMin;

                var findDepth = RatingList.FirstOrDefault(a => a.Depth == rightOb_depth);

                if (findDepth != null)
                    findDepth.Description = "ROB";
                else
                {
                    var obRating = GetRatingPoint(rightEElev, slope,
                        mannings, unitSys, normAngle, rightOb_depth);
                    obRating.Description = "ROB";
                    RatingList.Add(obRating);
                }
            }
            // Overbank points are appended after the whole-unit steps, so the list is re-sorted by
            // depth to keep the curve monotonic.
            var newRating = RatingList.OrderBy(a => a.Depth).ToList();
            RatingList.Clear();
            RatingList.AddRange(newRating);
        }
        #endregion
    }
}

/*
 * Computes hydraulics for a channel cross-section on the chart form. For a given water-surface
 * elevation, the ground points of ActiveSection are cut into wetted polygons. Their area, wetted
 * perimeter and top width feed a water-surface solver, a critical-depth search and a sliced
 * velocity profile. GetChannelHydraulics yields one wetted region and GetHydraulicSection yields
 * all of them; SplitHydSection then cuts regions into vertical slices that SolveVelProf colours by
 * velocity. Results are cached in shared fields such as _HydChannel, _ChannelArea, _ChannelWet and
 * _TopWidth, so RefreshAreaWetWidth has to run after _HydChannel changes and before code reads
 * those fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Soldero
{
    public sealed partial class Chart : Form
    {
        /// <summary>
        /// Builds one rating-curve point: the flows CalculateOverbanks returns at this
        /// water-surface elevation are summed into FlowRate, while Depth is stored exactly as
        /// passed in, not derived from wsel.
        /// </summary>
        private HydraulicRating GetRatingPoint(double wsel, double slope, double mannings, string unitSys, double normAngle, double depth)
        {
            var channelHydraulics = GetChannelHydraulics(wsel, ActiveSection);
            var hydraulics = CalculateOverbanks(wsel, slope, mannings, unitSys, normAngle, channelHydraulics);
            double q = hydraulics.Sum(a => a.Q);
            return new HydraulicRating { Depth = depth, FlowRate = q, Wsel = wsel };
        }

        public double SolveWselUpdated(double Q_desired, double slope, double mannings, string unitSystem, double normAngle)
        {
            // The starting guess is the mean of all ground elevations of the active section.
            var wselList = new XElevationList();
            wselList.AddRange(ActiveSection.Data.Select(pt => Convert.ToDouble(pt.Elevation)));
            var wsel = wselList.Average(i => i);

            int iter = 0;
            HydraulicSection hydraulicSection = new HydraulicSection();
            while (true)
            {
                // iter is advanced both here and at the end of each pass, so the cap of 5000
                // allows about 2500 passes.
                if(iter < 5000) iter++;
                else break;

                hydraulicSection = GetChannelHydraulics(wsel, ActiveSection);
                double q = FlowRateOverbanks(wsel, slope, mannings, unitSystem, normAngle, hydraulicSection);
                // Converges when the flow is within 0.01 percent of the target, e.g. within 0.05
                // for a target of 500.
                if (Math.Abs(q - Q_desired) < 0.0001 * Q_desired) break;

                var topWidth = TopWidth(hydraulicSection);
                var area = GetArea(hydraulicSection, normAngle);
                // Area over top width is the hydraulic depth; the update assumes flow grows with
                // that depth to the 5/3 power, as Manning's equation gives for a wide channel.
                var normArea = area / topWidth;
                // manSum is the factor that makes q = manSum·depth^(5/3) hold now, and
                // changeAmount is the depth that factor would need to carry Q_desired. Example:
                // depth 2, q 100 and target 200 give manSum about 31.5 and changeAmount about
                // 3.03, so wsel rises by about 1.03.
                var manSum = q / Math.Pow(normArea, 1.6666666666666667);
                var changeAmount = Math.Pow(Q_desired / manSum, 0.6);
                wsel = wsel - normArea + changeAmount;
                iter++;
            }
            // The last computed section is cached so the shared area, perimeter and top-width
            // fields follow it; on convergence it belongs to the returned wsel.
            _HydChannel = hydraulicSection;
            RefreshAreaWetWidth();

            return wsel;
        }

        /// <summary>
        /// Recomputes area, wetted perimeter and top width of _HydChannel with _Normalization and
        /// writes them both to the cached fields and onto the section itself; with no channel, the
        /// fields keep their old values.
        /// </summary>
        void RefreshAreaWetWidth()
        {
            if (_HydChannel == null) return;
            _ChannelArea = GetArea(_HydChannel, _Normalization);
            _ChannelWet = WettedPerimeter(_HydChannel, _Normalization);
            _TopWidth = TopWidth(_HydChannel);
            _HydChannel.Area = _ChannelArea;
            _HydChannel.Wet = _ChannelWet;
            _HydChannel.TopWid = _TopWidth;
        }

        /// <summary>
        /// Cuts hydSec into about `sections` vertical slices and gives each slice a roughness,
        /// flow, unit discharge, velocity, average depth and shear stress, then a colour by
        /// velocity. hydSec is replaced in place by the slices, and _TopWidth must already hold the
        /// full top width.
        /// </summary>
        private void SolveVelProf(int sections, double slope, double man, string unitSystem, double normAngle, List<HydraulicSection> hydSec)
        {
            var maxWSEL = _Wsel;
            // Runs before SolveQ so that the overall flow is computed over the slices rather than
            // over the wetted regions.
            SplitHydSection(sections, hydSec);
            double flowRateOverlay = SolveQ(maxWSEL, slope, man, unitSystem, normAngle, hydSec, false);

            // The composite branch overwrites P on each entry of manningStore while weighting.
            var manningStore = CopyMannings(_ManningList);

            // Several zones give each slice a perimeter-weighted composite; a single zone applies
            // its value everywhere; without composite mode every slice takes man.
            if (_Composite && manningStore.Count > 1) CompositeManningsVelocitySection(hydSec, manningStore);
            else if (_Composite && manningStore.Count == 1)
            {
                foreach (var t in hydSec) t.Manning = manningStore[0].Value;
            }
            else
            {
                foreach (var hydraulicSection in hydSec) hydraulicSection.Manning = man;
            }

            foreach (var t in hydSec)
            {
                // Each slice's flow uses the roughness just assigned to that slice.
                var oQ = SolveIndividualQ(t, slope, t.Manning, unitSystem, normAngle);
                t.Q = oQ;
            }
            var totalQ = hydSec.Sum(a => a.Q);
            foreach (var t in hydSec)
            {
                var indQ = t.Q;
                // Every slice gets the same width, the total top width over the slice count,
                // rather than its own station span.
                var width = _TopWidth / sections;
                t.TopWid = width;
                t.UnitDischarge = indQ / width;
                // Area and Wet are read here but not set in this method; the slice's mean velocity
                // is then scaled by the summed slice flow over flowRateOverlay.
                var indVel = indQ / t.Area;
                t.Velocity = indVel * totalQ / flowRateOverlay;
                t.AveDepth = t.Area / width;
                var radIndi = t.Area / t.Wet;
                // Unit weight of water is 62.4 lb/ft³ for English units and 9810 N/m³ otherwise;
                // shear stress is that times hydraulic radius times slope.
                var gamma = unitSystem == "English" ? 62.4 : 9810.0;
                t.ShearStress = gamma * radIndi * slope;
            }
            var minV = hydSec.Min(a => a.Velocity);
            var maxV = hydSec.Max(a => a.Velocity);
            var rangeV = maxV - minV;
            // A zero spread would divide by zero; with it set to 1, every slice gets the lowest
            // colour.
            if (rangeV == 0) rangeV = 1;
            foreach (var t in hydSec)
            {
                // Maps velocity onto 50..200, so the slowest slice gets red 50 and blue 205, the
                // fastest red 200 and blue 55. Example: min 1, max 3, velocity 2 gives 125 and
                // colour (150,125,0,130). A NaN value leaves the slice's existing Color.
                var addCol = (t.Velocity - minV) * 150.0 / rangeV + 50;
                if (double.IsNaN(addCol))
                {
                    // keep the default color
                }
                else t.Color = Color.FromArgb(150, (int)addCol, 0, 255 - (int)addCol);
            }
        }

        /// <summary>
        /// Scales diff down by a thousand times wsel; e.g. diff 5 and wsel 100 give 0.00005.
        /// </summary>
        static double Increment(double diff, double wsel)
        {
            var divisor = 1000.0 * wsel;
            return diff / divisor;
        }

        /// <summary>
        /// Walks the ground points in pairs and traces the polygon of water below wsel. noHits is
        /// true while the walk is outside water. Entering adds the surface crossing, submerged
        /// points are added as the previous point, and leaving adds the bed point and exit
        /// crossing. A later entry starts a new section and drops the earlier one, so only the last
        /// region reached is returned. Returns null with fewer than two points or no point at or
        /// below wsel.
        /// </summary>
        public HydraulicSection GetChannelHydraulics(double wsel, InterSection section)
        {
            bool noHits = true;
            InterSectionData prevPt = null;
            HydraulicSection hSection = null;
            foreach (var currPt in section.Data)
            {
                // Positions come from IndexOf, so each step rescans the list, and a point equal to
                // an earlier one reports the earlier index.
                if (section.Data.IndexOf(currPt) == 0)
                {
                    prevPt = currPt;
                    continue;
                }
                bool lastPt = section.Data.IndexOf(currPt) == section.Data.Count - 1;

                var prevEl = Convert.ToDouble(prevPt?.Elevation);
                var currEl = Convert.ToDouble(currPt.Elevation);
                var prevSt = Convert.ToDouble(prevPt?.Station);
                var currSt = Convert.ToDouble(currPt.Station);

                prevPt = currPt;

                HydraulicSectionPoints newPt = new HydraulicSectionPoints();
                #region Wsel
                // A submerged left point met while outside water starts the section with a
                // vertical edge: first the surface point above it, then the point itself through a
                // branch below.
                if (prevEl <= wsel & noHits)
                {
                    noHits = false;
                    hSection = new HydraulicSection();
                    var hsx = prevSt;
                    var hsy = wsel;
                    newPt.Station = hsx;
                    newPt.Elevation = hsy;
                    hSection.HData.Add(newPt);
                    newPt = new HydraulicSectionPoints();
                }
                if (currEl <= wsel & noHits)
                {
                    noHits = false;
                    hSection = new HydraulicSection();

                    // Solves prevEl + slope2·(station − prevSt) = wsel for the crossing station.
                    // Example: (0,10) to (5,2) with wsel 6 gives slope −1.6 and station 2.5.
                    var slope2 = (currEl - prevEl) / (currSt - prevSt);
                    var ySt = (wsel - prevEl + slope2 * prevSt) / slope2;

                    // A crossing that falls outside the segment is replaced by prevSt.
                    ySt = ySt < prevSt || ySt > currSt ? prevSt : ySt;

                    var newy = wsel;
                    newPt.Station = ySt;
                    newPt.Elevation = newy;
                }

                else if (currEl >= wsel && !noHits)
                {
                    // On leaving the water, adds the last submerged point and the exit crossing,
                    // then holds the first point for closing. Continuing the example, (5,2) to
                    // (10,10) adds (5,2) and (7.5,6), giving the polygon
                    // (2.5,6),(5,2),(7.5,6),(2.5,6).
                    noHits = true;
                    newPt.Station = prevSt;
                    newPt.Elevation = prevEl;
                    hSection.HData.Add(newPt);

                    var slope2 = (currEl - prevEl) / (currSt - prevSt);
                    var hsx = (wsel - prevEl + slope2 * prevSt) / slope2;

                    var hsy = wsel;
                    newPt = new HydraulicSectionPoints { Station = hsx, Elevation = hsy };
                    hSection.HData.Add(newPt);
                    newPt = hSection.HData[0];
                }
                else if (currEl <= wsel && !noHits)
                {
                    // Still under water, so the previous point joins the polygon at the add at the
                    // loop's end.
                    newPt.Station = prevSt;
                    newPt.Elevation = prevEl;
                }

                // When the exit happens on the final segment, the first point is re-added to close
                // the polygon before returning.
                if (currEl >= wsel & noHits & lastPt && prevEl <= wsel)
                {
                    hSection?.HData.Add(newPt);
                    return hSection;
                }
                // If the final point is above water and the walk is already outside, the last
                // section is returned, which may be null.
                if (currEl >= wsel & noHits & lastPt)
                {
                    return hSection;
                }
                // Outside water and not yet re-entered, so nothing is added.
                if (currEl >= wsel & noHits)
                {
                    continue;
                }
                #endregion
                // With the right end still submerged, adds the bed points and then, through the
                // add below, a surface point above the last station, so the polygon has a vertical
                // right edge.
                if (lastPt)
                {
                    if (noHits) return hSection;
                    hSection?.HData.Add(newPt);

                    newPt = new HydraulicSectionPoints { Station = currSt, Elevation = currEl };
                    hSection?.HData.Add(newPt);

                    if (!noHits)
                    {
                        newPt = new HydraulicSectionPoints { Station = currSt, Elevation = wsel };
                    }
                    else
                    {
                        break;
                    }
                }

                hSection?.HData.Add(newPt);
            }

            return hSection;
        }

        /// <summary>
        /// Runs the same walk as GetChannelHydraulics but keeps every wetted region: a new entry
        /// files the previous section, and each stored section gets TopWid from its station span.
        /// Sections closed by a mid-walk exit are not re-closed to their first point; GetArea
        /// closes the polygon itself.
        /// </summary>
        public List<HydraulicSection> GetHydraulicSection(double wsel, InterSection section)
        {
            var hydraulicSections = new List<HydraulicSection>();
            bool noHits = true;
            InterSectionData prevPt = null;
            HydraulicSection hSection = null;
            foreach (var currPt in section.Data)
            {
                if (section.Data.IndexOf(currPt) == 0)
                {
                    prevPt = currPt;
                    continue;
                }
                bool lastPt = section.Data.IndexOf(currPt) == section.Data.Count - 1;

                var prevEl = Convert.ToDouble(prevPt?.Elevation);
                var currEl = Convert.ToDouble(currPt.Elevation);
                var prevSt = Convert.ToDouble(prevPt?.Station);
                var currSt = Convert.ToDouble(currPt.Station);

                prevPt = currPt;

                HydraulicSectionPoints newPt = new HydraulicSectionPoints();
                #region Wsel
                if (prevEl <= wsel & noHits)
                {
                    noHits = false;
                    hSection = new HydraulicSection();
                    var hsx = prevSt;
                    var hsy = wsel;
                    newPt.Station = hsx;
                    newPt.Elevation = hsy;
                    hSection.HData.Add(newPt);
                    newPt = new HydraulicSectionPoints();
                }
                if (currEl <= wsel & noHits)
                {
                    noHits = false;
                    // Entering a further region stores the one just left before starting a new
                    // one.
                    if (hSection != null)
                    {
                        hSection.TopWid = TopWidth(hSection);
                        hydraulicSections.Add(hSection);
                    }
                    hSection = new HydraulicSection();

                    var slope2 = (currEl - prevEl) / (currSt - prevSt);
                    var ySt = (wsel - prevEl + slope2 * prevSt) / slope2;

                    ySt = ySt < prevSt || ySt > currSt ? prevSt : ySt;

                    var newy = wsel;
                    newPt.Station = ySt;
                    newPt.Elevation = newy;
                }

                else if (currEl >= wsel && !noHits)
                {
                    noHits = true;
                    newPt.Station = prevSt;
                    newPt.Elevation = prevEl;
                    hSection.HData.Add(newPt);

                    var slope2 = (currEl - prevEl) / (currSt - prevSt);
                    var hsx = (wsel - prevEl + slope2 * prevSt) / slope2;

                    var hsy = wsel;
                    newPt = new HydraulicSectionPoints { Station = hsx, Elevation = hsy };
                    hSection.HData.Add(newPt);
                    newPt = hSection.HData[0];
                }
                else if (currEl <= wsel && !noHits)
                {
                    newPt.Station = prevSt;
                    newPt.Elevation = prevEl;
                }

                if (currEl >= wsel & noHits & lastPt && prevEl <= wsel)
                {
                    hSection?.HData.Add(newPt);
                    hydraulicSections.Add(hSection);
                    if (hSection != null) hSection.TopWid = TopWidth(hSection);
                    return hydraulicSections;
                }
                if (currEl >= wsel & noHits & lastPt)
                {
                    if (hSection != null) hydraulicSections.Add(hSection);
                    if (hSection != null) hSection.TopWid = TopWidth(hSection);
                    return hydraulicSections;
                }
                if (currEl >= wsel & noHits)
                {
                    continue;
                }
                #endregion
                if (lastPt)
                {
                    if (noHits) return hydraulicSections;
                    hSection?.HData.Add(newPt);

                    newPt = new HydraulicSectionPoints { Station = currSt, Elevation = currEl };
                    hSection?.HData.Add(newPt);

                    if (!noHits)
                    {
                        newPt = new HydraulicSectionPoints { Station = currSt, Elevation = wsel };
                    }
                    else
                    {
                        break;
                    }
                }

                hSection?.HData.Add(newPt);
            }
            // Reached when the walk ends with the right edge under water; the open section is
            // stored last.
            if (hSection == null) return hydraulicSections;
            hSection.TopWid = TopWidth(hSection);
            hydraulicSections.Add(hSection);

            return hydraulicSections;
        }

        /// <summary>
        /// Replaces each wetted region in hydSec with vertical slices. A region gets floor(sections
        /// × its share of _TopWidth) slices of equal width. Example: 20 sections, total width 100
        /// and region width 25 give 5 slices of 5. Each slice holds the bed points between two cut
        /// stations and is closed by points at the water surface, so GetArea can measure it.
        /// </summary>
        void SplitHydSection(double sections, List<HydraulicSection> hydSec)
        {
            var dist = hydSec.Select(section => section.TopWid / _TopWidth).ToList();
            var i = 0;
            // j keeps the original count. Slices are appended behind the regions, so the loop
            // never visits them and the final loop removes exactly the j regions at the front.
            var j = hydSec.Count;
            for (; i < j; i++)
            {
                HydraulicSectionPoints prevPt = null;
                HydraulicSection hydraulicSection = new HydraulicSection();
                HydraulicSection secI = hydSec[i];
                int noSecs = (int)(sections * dist[i]);
                // If a region's share rounds down to zero slices, the increment is infinite or NaN
                // and no slice is made for it.
                var secStaInc = secI.TopWid / noSecs;

                double wsel = 0;
                double beg = 0;
                foreach (var currPt in secI.HData)
                {
                    if (secI.HData.IndexOf(currPt) == 0)
                    {
                        prevPt = currPt;
                        beg = currPt.Station + secStaInc;
                        hydraulicSection.EndSta = beg;
                        // A region's first point lies on the water surface, so its elevation
                        // serves as the top of every slice.
                        wsel = prevPt.Elevation;
                        continue;
                    }

                    hydraulicSection.Wsel = wsel;
                    var prevEl = Convert.ToDouble(prevPt?.Elevation);
                    var currEl = Convert.ToDouble(currPt.Elevation);
                    var prevSt = Convert.ToDouble(prevPt?.Station);
                    var currSt = Convert.ToDouble(currPt.Station);
                    prevPt = currPt;
                    var newPt = new HydraulicSectionPoints { Station = prevSt, Elevation = prevEl };
                    hydraulicSection.HData.Add(newPt);

                    // Each cut station inside this segment closes a slice; the 0.01 tolerance lets
                    // a cut landing on the segment end, up to rounding, still count.
                    while (beg <= currSt + 0.01) // tolerance step change
                    {
                        hydraulicSection.Wsel = wsel;
                        var slope2 = (currEl - prevEl) / (currSt - prevSt);
                        var hsx = beg;
                        // Bed elevation at the cut is interpolated linearly along the ground
                        // segment.
                        var hsy = slope2 * (hsx - prevSt) + prevEl;
                        newPt = new HydraulicSectionPoints { Station = hsx, Elevation = hsy };
                        var tempPt = newPt;
                        hydraulicSection.HData.Add(newPt);
                        hydraulicSection.EndEl = hsy;

                        newPt = new HydraulicSectionPoints { Station = hsx, Elevation = wsel };
                        hydraulicSection.HData.Add(newPt);

                        // Closing along the surface back to the slice's first station gives a
                        // closed polygon of bed points, the cut, up to the surface and back.
                        newPt = new HydraulicSectionPoints { Station = hydraulicSection.HData[0].Station, Elevation = wsel };
                        hydraulicSection.HData.Add(newPt);

                        hydSec.Add(hydraulicSection);
                        hydraulicSection = new HydraulicSection();
                        // The next slice starts at the bed point of this cut.
                        hydraulicSection.HData.Add(tempPt);

                        beg += secStaInc;

                        hydraulicSection.EndSta = beg;
                    }

                    newPt = new HydraulicSectionPoints { Station = currSt, Elevation = currEl };
                    hydraulicSection.HData.Add(newPt);
                }
            }
            for (; j > 0; j--) hydSec.RemoveAt(0);
        }

        /// <summary>
        /// Measures the ground line of ActiveSection between the section's lowest and highest
        /// station, leaving out the water surface and vertical slice sides. At each end the lowest
        /// elevation at that station is used, which for a slice is the bed point. The length is
        /// scaled by cos(normAngle in degrees) and rounded to 3 decimals. Example: polygon
        /// (2.5,6),(5,2),(7.5,6) over ground point (5,2) gives two 4.717 legs, 9.434. Empty HData
        /// throws from Min.
        /// </summary>
        public double WettedPerimeter(HydraulicSection hSection, double normAngle)
        {
            if (hSection == null) return 0.0;
            double perim = 0;

            double minSta = hSection.HData.Min(a => a.Station);
            double maxSta = hSection.HData.Max(a => a.Station);
            double minEl = hSection.HData.Where(a => a.Station == minSta).Min(b => b.Elevation);
            double maxEl = hSection.HData.Where(a => a.Station == maxSta).Min(b => b.Elevation);

            var dataSorted = ActiveSection.Data.OrderBy(a => a.Station).ToList();

            List<InterSectionData> outData = dataSorted.Where(a => a.Station > minSta && a.Station < maxSta).ToList();
            outData.Insert(0, new InterSectionData { Station = minSta, Elevation = minEl });
            outData.Add(new InterSectionData { Station = maxSta, Elevation = maxEl });

            int i = 0;
            do
            {
                double el1 = outData[i].Elevation;
                double el2 = outData[i + 1].Elevation;
                double sta1 = outData[i].Station;
                double sta2 = outData[i + 1].Station;
                perim += Distance(new HydraulicSectionPoints { Elevation = el1, Station = sta1 }, new HydraulicSectionPoints { Elevation = el2, Station = sta2 });
                i++;
            } while (i != outData.Count - 1);
            var perim2 = perim * Math.Cos(normAngle * Math.PI / 180);
            var perim3 = Math.Round(perim2, 3);
            return perim3;
        }

        /// <summary>
        /// Takes the shoelace area of the HData polygon, closed by repeating the first point, in
        /// absolute value so point order does not matter. It is then scaled by cos(normAngle in
        /// degrees) and rounded to 3 decimals. Example: (2.5,6),(5,2),(7.5,6),(2.5,6) gives terms
        /// 20, 20, −60, 0, a sum of −20 and area 10. Empty HData throws at points[0].
        /// </summary>
        public double GetArea(HydraulicSection hSection, double normAngle)
        {
            if (hSection == null) return 0.0;
            var points = new List<HydraulicSectionPoints>();
            points.AddRange(hSection.HData);
            points.Add(points[0]);
            var area = Math.Abs(points.Take(points.Count - 1).Select((p, i) => (points[i + 1].Station - p.Station) * (points[i + 1].Elevation + p.Elevation)).Sum() / 2);
            var area2 = area * Math.Cos(normAngle * Math.PI / 180);
            var area3 = Math.Round(area2, 3);
            return area3;
        }

        /// <summary>
        /// Width is the station span of all points, whatever their elevation.
        /// </summary>
        public double TopWidth(HydraulicSection hydroSection)
        {
            if (hydroSection == null || hydroSection.HData == null) return 0.0;
            var width = hydroSection.HData.Max(i => i.Station) - hydroSection.HData.Min(i => i.Station);
            return width;
        }

        /// <summary>
        /// For each slice, sets the wetted length of every roughness zone inside it and combines
        /// the zones as (Σ n^1.5·P / Σ P)^(2/3). Example: n 0.03 over 4 and n 0.05 over 6 give
        /// about 0.0426. If no zone touches the slice, every P is zero and the result is NaN.
        /// </summary>
        private void CompositeManningsVelocitySection(List<HydraulicSection> hydSec, List<Manning> mannings)
        {
            foreach (var hydArea in hydSec)
            {
                AddManningPerimeter(mannings, hydArea);
                var howlv = 0.0;
                var howl = 0.0;
                foreach (var man in mannings)
                {
                    howlv += Math.Pow(man.Value, 1.5) * man.P;
                    howl += man.P;
                }
                howlv /= howl;
                howlv = Math.Pow(howlv, 0.6666666666666666);
                hydArea.Manning = howlv;
            }
        }

        /// <summary>
        /// Applies the same weighting as the slice version, using the P values already set on the
        /// entries.
        /// </summary>
        private double CompositeMannings(List<Manning> mannings)
        {
            double howlv = 0.0;
            double howl = 0.0;
            foreach (var man in mannings)
            {
                howlv += Math.Pow(man.Value, 1.5) * man.P;
                howl += man.P;
            }
            howlv /= howl;
            howlv = Math.Pow(howlv, 0.6666666666666666);
            return howlv;
        }

        /// <summary>
        /// Sets P on each roughness zone to its ground length within the slice's station span, and
        /// zero for zones outside it. ActiveSection.Data is first reset from TempActiveSectionData,
        /// a side effect every later reader sees. Where the slice edge cuts a zone, the slice's end
        /// elevation is used; otherwise the zone's own BegEl or EndEl.
        /// </summary>
        private void AddManningPerimeter(List<Manning> nList, HydraulicSection hSection)
        {
            ActiveSection.Data.Clear();
            ActiveSection.Data.AddRange(TempActiveSectionData);
            double minSta = hSection.HData.Min(a => a.Station);
            double maxSta = hSection.HData.Max(a => a.Station);
            double minEl = hSection.HData.Where(a => a.Station == minSta).Min(b => b.Elevation);
            double maxEl = hSection.HData.Where(a => a.Station == maxSta).Min(b => b.Elevation);

            var dataSorted = ActiveSection.Data.OrderBy(a => a.Station).ToList();
            List<InterSectionData> outData = dataSorted.Where(a => a.Station > minSta && a.Station < maxSta).ToList();

            outData.Insert(0, new InterSectionData { Station = minSta, Elevation = minEl });
            outData.Add(new InterSectionData { Station = maxSta, Elevation = maxEl });

            foreach (var man in nList)
            {
                man.P = 0;
                // A zone that only touches the span at one end contributes nothing.
                if (man.EndSta <= minSta || man.BegSta >= maxSta) continue;
                var possible = new List<InterSectionData>();
                possible = outData.Where(a => a.Station > man.BegSta && a.Station < man.EndSta).ToList();
                var startSta = man.BegSta < minSta ? minSta : man.BegSta;
                var startEl = man.BegSta < minSta ? minEl : man.BegEl;
                var endSta = man.EndSta > maxSta ? maxSta : man.EndSta;
                var endEl = man.EndSta > maxSta ? maxEl : man.EndEl;
                possible.Insert(0, new InterSectionData { Station = startSta, Elevation = startEl });
                possible.Add(new InterSectionData { Station = endSta, Elevation = endEl });

                var i = 0;
                if (possible.Count == 0) continue;
                do
                {
                    double el1 = possible[i].Elevation;
                    double el2 = possible[i + 1].Elevation;
                    double sta1 = possible[i].Station;
                    double sta2 = possible[i + 1].Station;
                    man.P += Distance(new HydraulicSectionPoints { Elevation = el1, Station = sta1 }, new HydraulicSectionPoints { Elevation = el2, Station = sta2 });
                    i++;
                } while (i != possible.Count - 1);
            }
        }

        /// <summary>
        /// Returns the straight-line length between two points in station–elevation space.
        /// </summary>
        private static double Distance(HydraulicSectionPoints pt1, HydraulicSectionPoints pt2)
        {
            var x1 = pt1.Station;
            var x2 = pt2.Station;
            var y1 = pt1.Elevation;
            var y2 = pt2.Elevation;
            var result = Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));

            return result;
        }

        /// <summary>
        /// Derives hydraulic radius, Froude number and critical depth from the cached channel
        /// fields. A nonzero backWater raises _Wsel, refreshes the cached geometry and recomputes
        /// _Slope from Manning's equation as (nQ / (k·A·R^(2/3)))², with k 1.486 in English units
        /// and 1 otherwise.
        /// </summary>
        private void ConfigureData(double slope, string unitSystem, double normAngle, double backWater)
        {
            var coeff = unitSystem == "English" ? 1.486 : 1;
            var gamma = unitSystem == "English" ? 62.4 : 9810.0;
            var grav = unitSystem == "English" ? 32.1737 : 9.80665;

            if (backWater != 0)
            {
                _Wsel += backWater;
                _HydChannel = GetChannelHydraulics(_Wsel, ActiveSection);
                RefreshAreaWetWidth();
            }
            // Both ratios read the cached fields, so they must describe the current channel before
            // this runs.
            _HydRadius = _ChannelArea / _ChannelWet;
            var depth = _ChannelArea / _TopWidth;
            _FroudeNum = FroudeNumber(_FlowRate, depth, _ChannelArea);
            if (backWater != 0)
            {
                _Slope = Math.Pow(_Manning * _FlowRate / (coeff * _ChannelArea * Math.Pow(_HydRadius, 0.6666666666666666)), 2);
            }
            var E1 = _Wsel;
            var loops = 1;
            double E0;
            var S0 = 0.0;
            var FroudeNum2 = _FroudeNum;
            var minChannel = ActiveSection.Data.Min(a => a.Elevation);
            // Unless the flow is already within 0.01 of critical, the water surface is moved until
            // the Froude number is near 1, for up to 5000 passes. The last tried elevation minus
            // the lowest ground point becomes the critical depth.
            if (Math.Abs(FroudeNum2 - 1) >= .01)
            {
                while (loops <= 5000)
                {
                    var topHydSection = GetChannelHydraulics(E1, ActiveSection);
                    var topHydSectionArea = GetArea(topHydSection, normAngle);
                    var topHydSectionPerim = WettedPerimeter(topHydSection, normAngle);
                    var topHydSectionTW = TopWidth(topHydSection);
                    var depth2 = topHydSectionArea / topHydSectionTW;
                    FroudeNum2 = FroudeNumber(_FlowRate, depth2, topHydSectionArea);
                    // A NaN or infinite Froude number stops the search; S0 then keeps the previous
                    // elevation, or 0 on the first pass.
                    if (double.IsNaN(FroudeNum2) || double.IsInfinity(FroudeNum2))
                        break;
                    E0 = FroudeNum2;
                    S0 = E1;
                    if (Math.Abs(FroudeNum2 - 1) < .01)
                        break;
                    // At critical flow Q²T/(gA³) = 1, so Q·√(T/(gA)) equals A; the area gap spread
                    // over the top width is the elevation step. Example: Q 100, A 20, T 10 and
                    // English g give about 12.47, a step of about −0.75.
                    var newerSqr = _FlowRate * Math.Pow(topHydSectionTW, .5) / (Math.Pow(grav, .5) * Math.Pow(topHydSectionArea, .5));
                    var newer = (newerSqr - topHydSectionArea) / topHydSectionTW;
                    E1 += newer;
                    loops++;
                }
                _CriticalDepth = S0 - minChannel;
            }
            else
            {
                _CriticalDepth = _Wsel - minChannel;
            }
        }

        /// <summary>
        /// Sums the stored TopWid of each section rather than their measured spans.
        /// </summary>
        private double TopWidth(List<HydraulicSection> hydSection)
        {
            double width = 0.0;
            foreach (var hydSec in hydSection)
            {
                var hTW = TopWidth(hydSec);
                width += hydSec.TopWid;
            }
            return width;
        }

        /// <summary>
        /// Fr = Q / (A·√(g·D)), with g from the Gravity member. Example: Q 100, A 20, D 2 and g
        /// 32.1737 give about 0.62.
        /// </summary>
        private double FroudeNumber(double q, double depth, double area)
        {
            var froudeNumber = q / (area * Math.Sqrt(Gravity * depth));
            return froudeNumber;
        }
        public double MinE { get; set; }
        public double MinS { get; set; }
        /// <summary>
        /// Setting it pushes the new scale to every annotation; with no annotation list, only the
        /// field changes.
        /// </summary>
        public double Xscale
        {
            get { return _xscale; }
            set
            {
                _xscale = value;
                OnXScaleChanged(value);
            }
        }

        private void OnXScaleChanged(double value)
        {
            if (AnnotationList == null) return;
            foreach (var annotation in AnnotationList)
            {
                annotation.XScale = value;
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
        public bool TempLine { get; set; }
        public bool Trace { get; set; }
        public bool Zoom { get; set; }

        /// <summary>
        /// Builds a new chart from Fenvafen with this chart's LightMode and AnnotationList assigned
        /// to it, and calls LightSwitch only after LightMode has been copied.
        /// </summary>
        public Chart Copy()
        {
            var chart = new Chart(Fenvafen);
            chart.LightMode = LightMode;
            chart.AnnotationList = AnnotationList;
            chart.LightSwitch();
            return chart;
        }
    }
}

/*
 * Computes open-channel hydraulics for ActiveSection by cutting its ground profile at a water
 * surface elevation into wetted polygons, then measuring each polygon's area (shoelace), wetted
 * perimeter and top width and applying Manning's equation. GetChannelHydraulics and
 * GetHydraulicSection build the polygons, and CalculateOverbanks splits one polygon at the
 * overbank stations and assigns roughness from _ManningList and _Composite. SolveHydraulicsRating
 * and GetRatingPoint repeat that split at stepped depths, and SolveWselUpdated iterates the
 * elevation until the summed flow meets a target. SolveWselUpdated ends by storing _HydChannel and
 * calling RefreshAreaWetWidth, which sets the _TopWidth that SplitHydSection and SolveVelProf
 * later divide by, so a velocity profile depends on an earlier water surface solve for the same
 * section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Brease1
{
    // ReSharper disable once InconsistentNaming
    public sealed partial class Chart
    {

        #region Topsail

        /// <summary>
        /// Solve FlowRate from hydraulic properities
        /// </summary>
        /// <param name="wsel">water surface elevation</param>
        /// <param name="slope">slope</param>
        /// <param name="mannings">mannings</param>
        /// <param name="unitSys">unit system - English</param>
        /// <returns>flow rate</returns>
        public double SolveQ(double wsel, double slope, double mannings, string unitSys, double normAngle, List<HydraulicSection> hydSec, bool isCreateHydraulics = true)
        {
            #region Plot Chart
            // When isCreateHydraulics is true, the caller's list is cleared and refilled in place
            // from GetHydraulicSection, so the caller sees the new polygons. When it is false, the
            // list is used as given, as SolveVelProf does with its pre-split slices.
            if (isCreateHydraulics)
            {
                hydSec.Clear();
                hydSec.AddRange(GetHydraulicSection(wsel, ActiveSection));
            }
            #region CALC WET AND AREA
            var totalWet = 0.0;
            var totalArea = 0.0;

            //LOOK THROUGH EACH LINE SEGMENT
            foreach (var subSection in hydSec)
            {
                // Each piece keeps its own Wet and Area, but only the totals feed the single
                // Manning evaluation below, so the whole wetted section is treated as one
                // conveyance.
                var wsPerimeter = WettedPerimeter(subSection, normAngle);
                subSection.Wet = wsPerimeter;
                totalWet += wsPerimeter;
                var wsArea = GetArea(subSection, normAngle);
                subSection.Area = wsArea;
                totalArea += wsArea;
            }

            // Writes the totals into the shared ActiveSection channel record as a side effect of
            // every SolveQ call.
            ActiveSection.Hydraulic.Channel.Wet = totalWet;
            ActiveSection.Hydraulic.Channel.Area = totalArea;
            #endregion


            #region SOLVE FOR FLOW RATE
            // Any unit string other than "English" uses the SI coefficient 1.
            var k = unitSys == "English" ? 1.486 : 1;

            // Manning's equation Q = (k/n)·A·(A/P)^(2/3)·S^(1/2); e.g. English, n 0.04, A 10, P
            // 10, S 0.0004 gives 37.15·10·1·0.02 = 7.43.
            var flow = (k / mannings) * totalArea * Math.Pow((totalArea / totalWet), (2.0 / 3.0)) * Math.Pow(slope, 0.5);
            // A dry section (area 0 and wet 0) makes 0/0 = NaN, and this guard then returns 1
            // rather than NaN or infinity.
            if (double.IsNaN(flow) || double.IsInfinity(flow))
                return 1;
            #endregion
            #endregion

            return flow;

        }

        /// <summary>
        /// Calculate flow rate for overbanks
        /// </summary>
        /// <param name="wsel">Water surface elevation</param>
        /// <param name="slope">Slope</param>
        /// <param name="man">Mannings</param>
        /// <param name="unitSys">Unit system - English</param>
        /// <param name="normAngle">Normalization angle</param>
        /// <param name="hydSec">Channel hydraulic</param>
        /// <returns></returns>
        private List<HydraulicSection> CalculateOverbanks(double wsel, double slope, double man,
            string unitSys, double normAngle, HydraulicSection hydSec)
        {
            // An overbank takes part only when it is visible, its end elevation is non-zero and
            // the water rises above that elevation.
            var isLOB = ActiveSection.Hydraulic.OLeft.IsVisible;
            var isROB = ActiveSection.Hydraulic.ORight.IsVisible;

            // lobElev holds the left overbank's EndSta, the station where the split wall is
            // placed, and lobPointElev holds the bank-top elevation at that station.
            double lobElev = ActiveSection.Hydraulic.OLeft.EndSta;
            double lobPointElev = ActiveSection.Hydraulic.OLeft.EndElev;

            double robBegSta = ActiveSection.Hydraulic.ORight.BegSta;
            double robEndElev = ActiveSection.Hydraulic.ORight.EndElev;

            // E.g. with a left bank end elevation of 102 and wsel 104 the left overbank is valid,
            // but at wsel 101 all of its water stays in the main channel.
            var isLOBValid = lobPointElev != 0 && wsel > lobPointElev && isLOB;
            var isROBValid = robEndElev != 0 && wsel > robEndElev && isROB;

            var lob = new HydraulicSection() { Name = OverbankType.LOB };
            var rob = new HydraulicSection() { Name = OverbankType.ROB };
            var main = new HydraulicSection() { Name = OverbankType.MC };
            var list = new List<HydraulicSection>();

            // Drops the closing point that repeats HData[0], so the station sort below does not
            // add a duplicate vertex.
            var HData = hydSec.HData.Distinct().ToList();

            // With no valid overbank, the whole wetted polygon becomes the main channel.
            if (!isLOBValid && !isROBValid)
            {
                main.HData.AddRange(HData);
                list.Add(main);
            }
            else
            {
                if (isLOBValid)
                {
                    // The left part keeps the ground left of the split station, then rises up a
                    // vertical wall from the bank elevation to wsel. After the station sort, the
                    // shoelace closure runs back across the water surface to its first point.
                    var lobPoints = HData.Where(a => a.Station < lobElev).ToList();
                    lob.HData.AddRange(lobPoints);
                    lob.HData.Add(new HydraulicSectionPoints() { Station = lobElev, Elevation = lobPointElev });
                    lob.HData.Add(new HydraulicSectionPoints() { Station = lobElev, Elevation = wsel });

                    list.Add(lob);
                }

                // Main channel wall points are added wsel first and bank elevation second, so
                // after the stable sort the polygon starts at the surface, drops down the wall and
                // then follows the ground to the right.
                if (isLOBValid && !isROBValid)
                {
                    var points = HData.Where(a => a.Station > lobElev).ToList();
                    main.HData.AddRange(points);
                    main.HData.Add(new HydraulicSectionPoints() { Station = lobElev, Elevation = wsel });
                    main.HData.Add(new HydraulicSectionPoints() { Station = lobElev, Elevation = lobPointElev });

                    list.Add(main);
                }
                else if (!isLOBValid && isROBValid)
                {
                    // With only the right overbank, the main channel ends in a wall that rises
                    // from the bank elevation to wsel at robBegSta, which is the mirror of the
                    // left case.
                    var points = HData.Where(a => a.Station < robBegSta).ToList();
                    main.HData.AddRange(points);
                    main.HData.Add(new HydraulicSectionPoints() { Station = robBegSta, Elevation = robEndElev });
                    main.HData.Add(new HydraulicSectionPoints() { Station = robBegSta, Elevation = wsel });

                    //makes sure ROB comes right after main channel when plotting
                    list.Add(main);
                }
                else if (isROBValid && isLOBValid)
                {
                    // With both overbanks, the main channel keeps only the points strictly between
                    // the two split stations and gets a wall on each side, in the order the stable
                    // sort needs.
                    var points = HData.Where(a => a.Station < robBegSta && a.Station > lobElev).ToList();
                    main.HData.AddRange(points);
                    main.HData.Add(new HydraulicSectionPoints() { Station = robBegSta, Elevation = robEndElev });
                    main.HData.Add(new HydraulicSectionPoints() { Station = robBegSta, Elevation = wsel });
                    main.HData.Add(new HydraulicSectionPoints() { Station = lobElev, Elevation = wsel });
                    main.HData.Add(new HydraulicSectionPoints() { Station = lobElev, Elevation = lobPointElev });

                    list.Add(main);
                }

                if (isROBValid)
                {
                    // The right part starts at the surface on its wall, goes down to the bank
                    // elevation, then follows the ground to the right.
                    var robPoints = HData.Where(a => a.Station > robBegSta).ToList();
                    rob.HData.AddRange(robPoints);
                    rob.HData.Add(new HydraulicSectionPoints() { Station = robBegSta, Elevation = wsel });
                    rob.HData.Add(new HydraulicSectionPoints() { Station = robBegSta, Elevation = robEndElev });
                    list.Add(rob);
                }
            }

            foreach (var hydraulicSection in list)
            {
                // OrderBy is stable, so points sharing a wall station keep the order they were
                // added in, and that order decides the polygon's direction down or up each wall.
                hydraulicSection.HData = hydraulicSection.HData.OrderBy(a => a.Station).ToList();
            }

            // assign active mannings and composite, if set
            var manningList = CopyMannings(_ManningList);
            // Composite roughness is only worked out when more than one Manning value exists. A
            // single value is applied to every part, and otherwise the man argument is used.
            if (_Composite && manningList.Count > 1)
                CompositeManningsVelocitySection(list, manningList);
            else if (_Composite && manningList.Count == 1)
            {
                foreach (var hydraulicSection in list)
                    hydraulicSection.Manning = manningList[0].Value;
            }
            else
            {
                foreach (var hydraulicSection in list)
                    hydraulicSection.Manning = man;
            }

            // Unit weight of water: 62.4 lb/ft³ for English, 9810 N/m³ otherwise.
            var forceUnit = unitSys == "English" ? 62.4 : 9810;

            // solve for individual manning and flow rates
            foreach (var hydraulicSection in list)
            {
                // Each part gets its own Q from its own n, and SolveIndividualQ also stores each
                // part's Wet and Area, which the loop below reads.
                var q = SolveIndividualQ(hydraulicSection, slope, hydraulicSection.Manning, unitSys, normAngle);
                hydraulicSection.Q = q;
            }

            // solve for total flow of sum of each section
            var totalQ = list.Sum(a => a.Q);

            // populate extra info
            foreach (var hydraulicSection in list)
            {
                var q = hydraulicSection.Q;
                var wet = hydraulicSection.Wet;
                var area = hydraulicSection.Area;


                // calculate hydraulic radius
                var hydRad = area / wet;
                // Hydraulic radius; e.g. area 20 over wet 10 gives 2.
                hydraulicSection.HydRad = hydRad;

                // solve for section top width
                var topWid = TopWidth(hydraulicSection);
                // Top width spans the part's lowest to highest station, including wall points.
                hydraulicSection.TopWid = topWid;

                // calculate hydraulic depth
                var hydDepth = area / topWid;
                // Hydraulic depth is mean depth over the top width; e.g. area 20 over top width 8
                // gives 2.5.
                hydraulicSection.HydraulicDepth = hydDepth;

                // calculate shear stress
                var shearStress = forceUnit * hydRad * slope;
                // Boundary shear stress γ·R·S; e.g. English, R 1, S 0.0004 gives 62.4·1·0.0004 =
                // 0.02496.
                hydraulicSection.ShearStress = shearStress;

                // calculate velocity
                var velocity = q / area;
                // q/area is scaled by _FlowRate/totalQ, so the velocities carry the set flow rate;
                // when the two are equal the factor is 1, so q 40 over area 20 gives 2.
                hydraulicSection.Velocity = velocity * _FlowRate / totalQ;
            }

            return list;
        }

        /// <summary>
        /// Solve the flow rate from hydraulics
        /// </summary>
        /// <param name="hydraulicSection">Input hydraulic section</param>
        /// <param name="slope">Slope</param>
        /// <param name="mannings">Mannings</param>
        /// <param name="unitSys">Unit system - English</param>
        /// <param name="normAngle">Normalization angle</param>
        /// <returns>Flow Rate</returns>
        public double SolveIndividualQ(HydraulicSection hydraulicSection, double slope, double mannings,
            string unitSys, double normAngle)
        {
            // Writes Wet and Area back onto the section, so callers can read them after taking the
            // returned flow.
            var wet = WettedPerimeter(hydraulicSection, normAngle);
            var area = GetArea(hydraulicSection, normAngle);

            hydraulicSection.Wet = wet;
            hydraulicSection.Area = area;

            var k = unitSys == "English" ? 1.486 : 1;

            // Same Manning form as SolveQ, but applied to one part with that part's own n.
            var flow = k / mannings * area * Math.Pow((area / wet), (2.0 / 3.0)) * Math.Pow(slope, 0.5);
            if (double.IsNaN(flow) || double.IsInfinity(flow))
                return 1;

            return flow;
        }

        /// <summary>
        /// Build the rating table of flow rate by depth
        /// </summary>
        private void SolveHydraulicsRating(double slope, double mannings, string unitSys, double normAngle)
        {
            // Rebuilds the shared RatingList from scratch on every call.
            RatingList.Clear();

            // Depth is measured from the lowest ground point, and the table stops at the highest
            // ground point.
            var min = ActiveSection.Data.Min(a => a.Elevation);
            var max = ActiveSection.Data.Max(a => a.Elevation);
            double step = 1;
            while (true)
            {
                // Depths step by whole units; e.g. min 100, max 104.5 gives rows at wsel 101 to
                // 104 with depths 1 to 4, and 105 ends the loop.
                var wsel = min + step;
                if (wsel > max)
                    break;

                RatingList.Add(GetRatingPoint(wsel, slope, mannings, unitSys, normAngle, step));
                step += 1;
            }


            #region calculate overbank values
            // Adds or tags a row at each valid overbank's bank elevation, so the table shows where
            // flow starts spilling.
            var leftOb_elev = ActiveSection.Hydraulic.OLeft.EndElev;

            if (leftOb_elev != 0 && ActiveSection.Hydraulic.OLeft.IsVisible)
            {
                var leftOb_depth = leftOb_elev - min;
                // The match needs an exact floating-point equality, so only a bank that lies
                // exactly on a whole-unit depth tags an existing row. Any other bank adds a new
                // row.
                var lobExists = RatingList.FirstOrDefault(a => a.Depth == leftOb_depth);
                if (lobExists != null)
                {
                    lobExists.Description = "LOB";
                }
                else
                {
                    var hydRating = GetRatingPoint(leftOb_elev, slope, mannings, unitSys, normAngle, leftOb_depth);
                    hydRating.Description = "LOB";
                    RatingList.Add(hydRating);
                }
            }

            var rightOb_elev = ActiveSection.Hydraulic.ORight.EndElev;
            if (rightOb_elev != 0 && ActiveSection.Hydraulic.ORight.IsVisible)
            {
                var rightOb_depth = rightOb_elev - min;
                var robExists = RatingList.FirstOrDefault(a => a.Depth == rightOb_depth);
                if (robExists != null)
                {
                    robExists.Description = "ROB";
                }
                else
                {
                    var hydRating = GetRatingPoint(rightOb_elev, slope, mannings, unitSys, normAngle, rightOb_depth);
                    hydRating.Description = "ROB";
                    RatingList.Add(hydRating);
                }
            }
            #endregion

            // Re-sorts by depth so that any added overbank rows fall between the stepped rows.
            var list = RatingList.OrderBy(a=>a.Depth).ToList();
            RatingList.Clear();
            RatingList.AddRange(list);
        }

        private HydraulicRating GetRatingPoint(double wsel, double slope, double mannings, string unitSys, double normAngle
            , double depth)
        {
            // Each rating row builds the wetted polygon at wsel, splits it into overbanks, and
            // sums their flows.
            var hydSec = GetChannelHydraulics(wsel, ActiveSection);

            var list = CalculateOverbanks(wsel, slope, mannings, unitSys, normAngle, hydSec);
            var totalFlow = list.Sum(a => a.Q);

            return new HydraulicRating
            {
                Depth = depth,
                FlowRate = totalFlow,
                Wsel = wsel,
            };
        }



        /// <summary>
        /// Solve for the water surface elevation from flow rate
        /// </summary>
        /// <param name="Q_desired">flow rate</param>
        /// <param name="slope">slope</param>
        /// <returns>WSEL value</returns>
        public double SolveWselUpdated(double Q_desired, double slope, double mannings, string unitSystem,
            double normAngle)
        {
            // Starts the search at the average ground elevation of ActiveSection.
            var z_values = new XElevationList();

            z_values.AddRange(from InterSectionData pt in ActiveSection.Data
                              select (Convert.ToDouble(pt.Elevation)));

            var z_wsel = z_values.Average(i => i);
            var counter = 0;

            var hyd = new HydraulicSection();
            while (true)
            {
                // Caps the loop on counter reaching 5000, so the method always returns even
                // without convergence.
                if (counter < 5000)
                    counter++;
                else
                    break;

                // FlowRateOverbanks supplies the flow at the current guess.
                hyd = GetChannelHydraulics(z_wsel, ActiveSection);
                double Q_solved = FlowRateOverbanks(z_wsel, slope, mannings, unitSystem, normAngle, hyd);

                // The relative tolerance is 0.01% of the target; e.g. Q_desired 500 stops once the
                // solved flow is within 0.05.
                if (Math.Abs(Q_solved - Q_desired) < Q_desired * 0.0001)
                    break;

                // solve for top width
                var tw = TopWidth(hyd);

                var area = GetArea(hyd, normAngle);

                var hydDepth = area / tw;

                // Treats flow as proportional to hydraulic depth to the 5/3 power: velocity holds
                // Q_solved/D^(5/3), and ySquared is the depth that would carry Q_desired under
                // that same coefficient.
                var velocity = Q_solved / Math.Pow(hydDepth, 5.0 / 3.0);
                var ySquared = Math.Pow((Q_desired / velocity), 3.0 / 5.0);

                // E.g. D 2, Q_solved 100, Q_desired 200: velocity ≈ 31.5, ySquared ≈ 3.03, so the
                // water surface rises by about 1.03.
                z_wsel = z_wsel - hydDepth + ySquared;
                counter++;
            }
            // Keeps the last polygon computed, so RefreshAreaWetWidth caches its area, wet
            // perimeter and top width for SplitHydSection and SolveVelProf.
            _HydChannel = hyd;
            RefreshAreaWetWidth();

            return z_wsel;
        }


        /// <summary>
        /// Refresh values - area, wet, topwidth
        /// </summary>
        private void RefreshAreaWetWidth()
        {
            // Leaves the cached values unchanged when no channel polygon exists yet.
            if (_HydChannel == null) return;

            // Uses the _Normalization field rather than a parameter, so the cached values follow
            // whatever angle that field holds.
            _ChannelArea = GetArea(_HydChannel, _Normalization);
            _ChannelWet = WettedPerimeter(_HydChannel, _Normalization);
            _TopWidth = TopWidth(_HydChannel);

            _HydChannel.Area = _ChannelArea;
            _HydChannel.Wet = _ChannelWet;
            _HydChannel.TopWid = _TopWidth;

        }

        /// <summary>
        /// Solve for Velocity Profile
        /// </summary>
        /// <param name="sections"> Sections amounts - (5 - 1000)</param>
        /// <param name="slope">Slope of channel</param>
        /// <param name="man">Mannings</param>
        /// <param name="unitSystem">English or SI units</param>
        /// <param name="normAngle">Normalization Angle</param>
        /// <param name="hydSec">active cross section</param>
        private void SolveVelProf(int sections, double slope, double man, string unitSystem, double normAngle,
            List<HydraulicSection> hydSec)
        {
            // Reads the stored _Wsel rather than taking an elevation argument.
            var wsel = _Wsel;

            // Replaces the list's polygons with vertical slices. SplitHydSection divides by
            // _TopWidth, so RefreshAreaWetWidth must have run for this section first.
            SplitHydSection(sections, hydSec);

            // Passing false keeps the slices, and flow is the Manning flow of all slices taken
            // together as one section.
            var flow = SolveQ(wsel, slope, man, unitSystem, normAngle, hydSec, false);

            // assign active mannings and composite, if set
            var manningList = CopyMannings(_ManningList);
            // Roughness is assigned the same way as in CalculateOverbanks, but per slice.
            if (_Composite && manningList.Count > 1)
                CompositeManningsVelocitySection(hydSec, manningList);
            else if (_Composite && manningList.Count == 1)
            {
                foreach (var hydraulicSection in hydSec)
                    hydraulicSection.Manning = manningList[0].Value;
            }
            else
            {
                foreach (var hydraulicSection in hydSec)
                    hydraulicSection.Manning = man;
            }

            // solve individual q's to all sum to total
            foreach (var hydraulicSection in hydSec)
            {
                // Each slice's own Q also stores its Wet and Area, which the velocity loop reads.
                var q = SolveIndividualQ(hydraulicSection, slope, hydraulicSection.Manning, unitSystem, normAngle);
                hydraulicSection.Q = q;
            }

            var ttlQ = hydSec.Sum(a => a.Q);
            // solve for velocity in each section
            foreach (var hydraulicSection in hydSec)
            {
                var q = hydraulicSection.Q;
                // Every slice is given an equal share of the total top width; e.g. _TopWidth 120
                // over 100 sections gives 1.2.
                var tw = _TopWidth / sections;
                hydraulicSection.TopWid = tw;
                // Unit discharge is flow per unit top width; e.g. q 6 over 1.2 gives 5.
                hydraulicSection.UnitDischarge = q / tw;
                var velocity = q / hydraulicSection.Area;
                // Scales each slice velocity by the sum of the slice flows over the whole-section
                // flow.
                hydraulicSection.Velocity = velocity * ttlQ / flow;
                hydraulicSection.AveDepth = hydraulicSection.Area / tw;
                var hydRad = hydraulicSection.Area / hydraulicSection.Wet;
                // Unit weight of water: 62.4 for English, 9810 otherwise.
                var forceUnit = unitSystem == "English" ? 62.4 : 9810;
                hydraulicSection.ShearStress = forceUnit * hydRad * slope;
            }

            // Colours each slice on a linear scale between the slowest and fastest slice velocity.
            var minVel = hydSec.Min(a => a.Velocity);
            var maxVel = hydSec.Max(a => a.Velocity);
            var interval = maxVel - minVel;
            // When every slice has the same velocity, interval becomes 1 to avoid dividing by
            // zero, and every slice then gets the low end of the scale.
            if (interval == 0) interval = 1;
            foreach (var hydraulicSection in hydSec)
            {
                // colorSize runs from 50 to 200; e.g. velocities 1 to 3 and a slice at 2 give 125
                // and ARGB (150,125,0,130). The slowest slice is bluish (50 red, 205 blue) and the
                // fastest is reddish (200 red, 55 blue).
                var colorSize = (hydraulicSection.Velocity - minVel) * 150.0 / interval + 50;
                // A NaN velocity skips the slice, leaving its Color unchanged.
                if (double.IsNaN(colorSize))
                {
                    continue;
                }
                hydraulicSection.Color = Color.FromArgb(150, (int)colorSize, 0, 255 - (int)colorSize);
            }
        }

        /// <summary>
        /// Equal distance between two input numbers.
        /// </summary>
        /// <param name="diff">Difference - Low and high</param>
        /// <param name="wsel">Water Surface Elevation</param>
        /// <returns></returns>
        private static double Increment(double diff, double wsel)
        {
            // E.g. diff 5 and wsel 100 give 5/(1000·100) = 0.00005; a wsel of 0 gives infinity.
            return diff / (1000 * wsel);
        }

        #region Section Creation
        /// <summary>
        /// Create Hydraulic Channel.
        /// </summary>
        /// <param name="wsel">Water surface elevation</param>
        /// <param name="section">Active Section (Interpolated or Input)</param>
        /// <returns></returns>
        public HydraulicSection GetChannelHydraulics(double wsel, InterSection section)
        {
            // _start true means the walk is on dry ground and looking for where the ground drops
            // to the water surface. false means it is inside a wetted region.
            var _start = true;
            InterSectionData beforePoints = null;
            HydraulicSection hSection = null;
            foreach (var interSectionData in section.Data)
            {
                // The first ground point only seeds beforePoints, and each pass then handles the
                // segment from beforePoints to the current point.
                if (section.Data.IndexOf(interSectionData) == 0)
                {
                    beforePoints = interSectionData;
                    continue;
                }

                var isLastPoint = section.Data.IndexOf(interSectionData) == section.Data.Count - 1;

                var afterPoints = interSectionData;
                var eBefore = Convert.ToDouble(beforePoints?.Elevation);
                var eAfter = Convert.ToDouble(afterPoints.Elevation);
                var sBefore = Convert.ToDouble(beforePoints?.Station);
                var sAfter = Convert.ToDouble(afterPoints.Station);
                beforePoints = interSectionData;
                var point = new HydraulicSectionPoints();

                // If the segment starts below the water, the polygon opens with a surface point
                // directly above the start station.
                if (eBefore < wsel & _start)
                {
                    _start = false;
                    hSection = new HydraulicSection();
                    point = new HydraulicSectionPoints
                    {
                        Station = sBefore,
                        Elevation = wsel,
                    };
                    hSection.HData.Add(point);
                    point = new HydraulicSectionPoints();
                }

                // Finds where a falling segment crosses wsel by solving the segment's line for
                // that elevation; e.g. (10,105) to (20,95) at wsel 100 gives m = -1 and x = 15.
                if (eAfter <= wsel & _start)
                {
                    _start = false;
                    hSection = new HydraulicSection();
                    var m = (eAfter - eBefore) / (sAfter - sBefore);
                    var x = (wsel - eBefore + m * sBefore) / m;
                    // A crossing outside the segment falls back to the start station.
                    x = x < sBefore || x > sAfter ? sBefore : x;
                    point = new HydraulicSectionPoints
                    {
                        Station = x,
                        Elevation = wsel,
                    };
                }
                else if (eAfter >= wsel && !_start)
                {
                    // Ground rising out of the water ends the wetted region: the start point of
                    // the segment, the crossing on the water surface, then the first polygon point
                    // are appended, and the last of these closes the ring.
                    _start = true;
                    point = new HydraulicSectionPoints
                    {
                        Station = sBefore,
                        Elevation = eBefore,
                    };

                    hSection.HData.Add(point);

                    var m = (eAfter - eBefore) / (sAfter - sBefore);
                    var x = (wsel - eBefore + m * sBefore) / m;

                    point = new HydraulicSectionPoints
                    {
                        Station = x,
                        Elevation = wsel
                    };

                    hSection.HData.Add(point);

                    // point now refers to the polygon's first vertex, so the add at the loop's end
                    // repeats it as the closing vertex.
                    point = hSection.HData[0];
                }
                else if (eAfter <= wsel && !_start)
                {
                    // Still underwater, so the start point of the segment is the next ground
                    // vertex.
                    point.Station = sBefore;
                    point.Elevation = eBefore;
                }

                // end conditions

                if (eAfter >= wsel & _start & isLastPoint & eBefore < wsel)
                {

                    // The bank at the last point rises above the water, so the closing vertex is
                    // added and the polygon is returned.
                    hSection?.HData.Add(point);
                    return hSection;
                }

                // The last segment is dry, so the polygon is returned without adding a point.
                if (eAfter >= wsel & _start & isLastPoint)
                {
                    return hSection;
                }

                // Dry ground with no crossing: no vertex is added for this segment.
                if (eAfter >= wsel & _start)
                {
                    continue;
                }

                // The profile ends while still underwater: the ground end point is added, then a
                // vertical wall up to wsel at the last station, which the add after this block
                // appends.
                if (isLastPoint)
                {
                    if (_start) return hSection;
                    hSection?.HData.Add(point);
                    point = new HydraulicSectionPoints
                    {
                        Station = sAfter,
                        Elevation = eAfter,
                    };

                    hSection?.HData.Add(point);

                    if (!_start)
                    {
                        point = new HydraulicSectionPoints
                        {
                            Station = sAfter,
                            Elevation = wsel,
                        };
                    }
                    else
                    {
                        break;
                    }
                }

                // Appends the vertex chosen by the branches above, when a polygon exists.
                hSection?.HData.Add(point);
            }

            // Is null when the ground never reaches the water surface.
            return hSection;
        }

        /// <summary>
        /// Acquire Hydraulic Section segments
        /// </summary>
        /// <param name="wsel"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public List<HydraulicSection> GetHydraulicSection(double wsel, InterSection section)
        {
            // Walks the ground the same way as GetChannelHydraulics, but wraps the polygon in a
            // list and sets its TopWid. The list stays empty when the ground never gets wet.
            var list = new List<HydraulicSection>();
            var _start = true;
            InterSectionData beforePoints = null;
            HydraulicSection hSection = null;
            foreach (var interSectionData in section.Data)
            {
                if (section.Data.IndexOf(interSectionData) == 0)
                {
                    beforePoints = interSectionData;
                    continue;
                }

                var isLastPoint = section.Data.IndexOf(interSectionData) == section.Data.Count - 1;

                var afterPoints = interSectionData;
                var eBefore = Convert.ToDouble(beforePoints?.Elevation);
                var eAfter = Convert.ToDouble(afterPoints.Elevation);
                var sBefore = Convert.ToDouble(beforePoints?.Station);
                var sAfter = Convert.ToDouble(afterPoints.Station);
                beforePoints = interSectionData;
                var point = new HydraulicSectionPoints();

                if (eBefore < wsel & _start)
                {
                    _start = false;
                    hSection = new HydraulicSection();
                    point = new HydraulicSectionPoints
                    {
                        Station = sBefore,
                        Elevation = wsel,
                    };
                    hSection.HData.Add(point);
                    point = new HydraulicSectionPoints();
                }

                if (eAfter <= wsel & _start)
                {
                    _start = false;
                    if (hSection != null)
                    {
                        hSection.TopWid = TopWidth(hSection);
                        list.Add(hSection);
                    }
                    hSection = new HydraulicSection();
                    var m = (eAfter - eBefore) / (sAfter - sBefore);
                    var x = (wsel - eBefore + m * sBefore) / m;
                    x = x < sBefore || x > sAfter ? sBefore : x;
                    point = new HydraulicSectionPoints
                    {
                        Station = x,
                        Elevation = wsel,
                    };

                }
                else if (eAfter >= wsel && !_start)
                {
                    _start = true;
                    point = new HydraulicSectionPoints
                    {
                        Station = sBefore,
                        Elevation = eBefore,
                    };

                    hSection.HData.Add(point);

                    var m = (eAfter - eBefore) / (sAfter - sBefore);
                    var x = (wsel - eBefore + m * sBefore) / m;

                    point = new HydraulicSectionPoints
                    {
                        Station = x,
                        Elevation = wsel
                    };

                    hSection.HData.Add(point);

                    point = hSection.HData[0];
                }
                else if (eAfter <= wsel && !_start)
                {
                    point.Station = sBefore;
                    point.Elevation = eBefore;
                }

                // end conditions
                if (eAfter >= wsel & _start & isLastPoint && eBefore < wsel)
                {
                    // TopWid is set here because SplitHydSection reads it to share slices out
                    // between polygons.
                    hSection?.HData.Add(point);
                    list.Add(hSection);
                    if (hSection != null)
                        hSection.TopWid = TopWidth(hSection);
                    return list;
                }

                if (eAfter >= wsel & _start & isLastPoint)
                {
                    if (hSection != null) list.Add(hSection);
                    if (hSection != null)
                        hSection.TopWid = TopWidth(hSection);
                    return list;
                }

                if (eAfter >= wsel & _start)
                {
                    continue;
                }

                if (isLastPoint)
                {
                    // A profile that ends dry returns the list without adding the current polygon.
                    if (_start) return list;
                    hSection?.HData.Add(point);
                    point = new HydraulicSectionPoints
                    {
                        Station = sAfter,
                        Elevation = eAfter,
                    };

                    hSection?.HData.Add(point);

                    if (!_start)
                    {
                        point = new HydraulicSectionPoints
                        {
                            Station = sAfter,
                            Elevation = wsel,
                        };
                    }
                    else
                    {
                        break;
                    }
                }

                hSection?.HData.Add(point);
            }

            // No wetted polygon means an empty list.
            if (hSection == null) return list;
            hSection.TopWid = TopWidth(hSection);
            list.Add(hSection);

            return list;
        }

        /// <summary>
        /// Split the input hydraulic section into sub-segments by section input. 
        /// Used when solving Velocity Profiles.
        /// </summary>
        /// <param name="sections">Input Sections</param>
        /// <param name="hydSec">Active cross section</param>
        private void SplitHydSection(double sections, List<HydraulicSection> hydSec)
        {
            // Each polygon's share of the total top width; e.g. 30 of 120 gives 0.25.
            var widthProportion = hydSec.Select(section => section.TopWid / _TopWidth).ToList();

            var channels = hydSec.Count;
            for (var h = 0; h < channels; h++)
            {
                HydraulicSectionPoints ptBefore = null;
                // increment the topwidth splits
                var hydSecTemp = new HydraulicSection();
                var channel = hydSec[h];
                // The cast truncates the slice count; e.g. 100 sections × 0.25 gives 25 slices of
                // 30/25 = 1.2 each.
                var divide = (int)(sections * widthProportion[h]);
                var topwidth_increment = channel.TopWid / divide;

                // create dividers in topwith and solve for new elevation values
                var sta = 0.0;
                var wsel = 0.0;
                foreach (var point in channel.HData)
                {
                    // The first vertex sets the first slice boundary one increment to its right,
                    // and its elevation becomes the slice water level, because GetHydraulicSection
                    // starts each polygon on the water surface.
                    if (channel.HData.IndexOf(point) == 0)
                    {
                        ptBefore = point;
                        sta = point.Station + topwidth_increment;
                        hydSecTemp.EndSta = sta;
                        wsel = ptBefore.Elevation;
                        continue;
                    }

                    hydSecTemp.Wsel = wsel;
                    var ptAfter = point;
                    var eBefore = Convert.ToDouble(ptBefore?.Elevation);
                    var eAfter = Convert.ToDouble(ptAfter.Elevation);
                    var sBefore = Convert.ToDouble(ptBefore?.Station);
                    var sAfter = Convert.ToDouble(ptAfter.Station);
                    ptBefore = point;

                    var pt = new HydraulicSectionPoints { Station = sBefore, Elevation = eBefore, };
                    hydSecTemp.HData.Add(pt);

                    if (sta <= sAfter + 0.01)
                    {
                        while (sta <= sAfter + 0.01) // add small number to not make any valleys to create/split section
                        {
                            hydSecTemp.Wsel = wsel;
                            // Interpolates the ground elevation at the slice boundary along the
                            // current segment.
                            var slope = (eAfter - eBefore) / (sAfter - sBefore);
                            var stationLocation = sta;
                            var elevation = slope * (stationLocation - sBefore) + eBefore;
                            pt = new HydraulicSectionPoints { Station = stationLocation, Elevation = elevation };
                            var p1 = pt;
                            hydSecTemp.HData.Add(pt);
                            hydSecTemp.EndEl = elevation;
                            pt = new HydraulicSectionPoints { Station = stationLocation, Elevation = wsel };
                            hydSecTemp.HData.Add(pt);
                            // Closes the slice up a vertical line to the water surface and back
                            // across to the slice's first station.
                            pt = new HydraulicSectionPoints { Station = hydSecTemp.HData[0].Station, Elevation = wsel };
                            hydSecTemp.HData.Add(pt);

                            // Finished slices are appended after the original polygons, and the
                            // loop bound uses the original count, so new slices are never
                            // re-split.
                            hydSec.Add(hydSecTemp);
                            hydSecTemp = new HydraulicSection();
                            // The next slice starts at the ground point of the boundary just
                            // closed, so neighbouring slices share that edge.
                            hydSecTemp.HData.Add(p1);
                            sta += topwidth_increment;
                            hydSecTemp.EndSta = sta;
                        }
                    }
                    // The segment's end ground point belongs to whichever slice is still open.
                    pt = new HydraulicSectionPoints { Station = sAfter, Elevation = eAfter };
                    hydSecTemp.HData.Add(pt);
                }
            }

            // The original polygons sit at the front of the list, so removing index 0 channels
            // times leaves only the slices.
            while (channels > 0) // remove old entries
            {
                hydSec.RemoveAt(0);
                channels--;
            }
        }
        #endregion


        #region Hydraulic Properties
        /// <summary>
        /// Return Wet perimeter of input hydraulic section
        /// </summary>
        /// <param name="hSection">CSection</param>
        /// <param name="normAngle">Normalization Angle</param>
        /// <returns></returns>
        public double WettedPerimeter(HydraulicSection hSection, double normAngle)
        {
            if (hSection == null)
                return 0;

            var ttlWet = 0.0;
            // The perimeter runs between the section's outermost stations.
            var minSta = hSection.HData.Min(a => a.Station);
            var maxSta = hSection.HData.Max(a => a.Station);
            // Min picks the lowest point at an edge station, which is the ground point and not a
            // wall or surface point, so vertical walls and the water surface are never counted.
            var min = hSection.HData.Where(a => a.Station == minSta).Min(b => b.Elevation);
            var max = hSection.HData.Where(a => a.Station == maxSta).Min(b => b.Elevation);
            // The path follows ActiveSection's ground points lying strictly between the edge
            // stations, not the section's own vertices, so slices and overbank parts measure the
            // real ground between their bounds.
            var data = ActiveSection.Data.OrderBy(a => a.Station).ToList();
            var dataCleaned = data.Where(a => a.Station > minSta && a.Station < maxSta).ToList();
            dataCleaned.Insert(0, new InterSectionData { Station = minSta, Elevation = min });
            dataCleaned.Add(new InterSectionData { Station = maxSta, Elevation = max });

            int i = 0;
            // dataCleaned always holds at least the two edge points, so the do-while runs at least
            // once and ends at the last segment.
            do
            {
                // find wet from data
                var q1 = dataCleaned[i].Elevation;
                var q2 = dataCleaned[i + 1].Elevation;

                var z1 = dataCleaned[i].Station;
                var z2 = dataCleaned[i + 1].Station;

                ttlWet += Distance(new HydraulicSectionPoints { Elevation = q1, Station = z1 },
                                   new HydraulicSectionPoints { Elevation = q2, Station = z2 });
                i++;

            } while (i != dataCleaned.Count - 1);

            // Multiplies by the cosine of the angle in degrees; e.g. 60° halves the length and 0°
            // leaves it unchanged.
            var normalization = ttlWet * Math.Cos(normAngle * Math.PI / 180);

            // Rounds to three decimals, so very small slices can report a zero perimeter.
            var wet = Math.Round(normalization, 3);
            return wet;
        }

        /// <summary>
        /// Return Area of input hydraulic section
        /// </summary>
        public double GetArea(HydraulicSection hSection, double normAngle)
        {
            if (hSection == null)
                return 0;

            // Repeats the first vertex at the end, so the sum below includes the closing edge.
            var points = new List<HydraulicSectionPoints>();
            points.AddRange(hSection.HData);
            points.Add(points[0]);

            //do the shoelace formula
            var area = Math.Abs(points.Take(points.Count - 1)
                                      .Select((p, i) => (points[i + 1].Station - p.Station) *
                                                        (points[i + 1].Elevation + p.Elevation))
                                      .Sum()) / 2.0;


            // Same cosine scaling as WettedPerimeter; e.g. an area of 4 at 60° becomes 2.
            var normalization = area * Math.Cos(normAngle * Math.PI / 180);

            var areaN = Math.Round(normalization, 3);
            return areaN;
        }

        /// <summary>
        /// Top Width of a HDSection.
        /// </summary>
        public double TopWidth(HydraulicSection hydroSection)
        {
            if (hydroSection == null || hydroSection.HData == null)
                return 0;

            // E.g. stations from 12.5 to 47.5 give 35; an empty HData makes Max throw
            // InvalidOperationException.
            return hydroSection.HData.Max(i => i.Station) - hydroSection.HData.Min(i => i.Station);
        }

        /// <summary>
        /// Perform composite maning's n-value
        /// </summary>
        /// <param name="hydSec"></param>
        /// <param name="mannings"></param>
        private void CompositeManningsVelocitySection(List<HydraulicSection> hydSec, List<Manning> mannings)
        {
            // composite solve manning's
            foreach (var hydraulicSection in hydSec)
            {
                // Each Manning's P is read after AddManningPerimeter has been given this section.
                AddManningPerimeter(mannings, hydraulicSection);

                double ttlN = 0.0, ttlP = 0.0;
                foreach (var man in mannings)
                {
                    // Composite n = (Σ P·n^1.5 / Σ P)^(2/3); e.g. n 0.03 and 0.05 each over P 10
                    // give (0.16376/20)^(2/3) ≈ 0.0406.
                    ttlN += Math.Pow(man.Value, 1.5) * man.P;
                    ttlP += man.P;
                }

                ttlN /= ttlP;
                ttlN = Math.Pow(ttlN, 2.0 / 3.0);
                hydraulicSection.Manning = ttlN;
            }
        }

        /// <summary>
        /// Same composite formula as CompositeManningsVelocitySection, but it uses the P values
        /// already on the list and returns one n instead of setting it on sections.
        /// </summary>
        private double CompositeMannings(List<Manning> mannings)
        {
            double ttlN = 0.0, ttlP = 0.0;
            foreach (var man in mannings)
            {
                ttlN += Math.Pow(man.Value, 1.5) * man.P;
                ttlP += man.P;
            }

            ttlN /= ttlP;
            ttlN = Math.Pow(ttlN, 2.0 / 3.0);

            return ttlN;
        }

        #endregion

        #endregion
    }
}

/*
 * Runs one hydraulic solve for the active cross section and stores the results on it.
 * SolveHydraulics copies its inputs into the private fields below and copies the roughness zones.
 * It builds the channel geometry at the given water surface, then either computes discharge
 * (problem 1) or solves for the water surface (problem 2). After that it applies composite
 * roughness, runs the overbank, velocity-profile and rating calculations, and writes everything
 * into ActiveSection.Hydraulic. FlowRateOverbanks splits the wetted geometry into left overbank,
 * main channel and right overbank pieces, gives each a roughness, and sums their Manning
 * discharges.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MathNet.Numerics;
using MathNet.Numerics.Integration;

namespace Brease1
{
    public sealed partial class Chart
    {
        #region Properties

       
        /// <summary>
        /// These fields hold the state of a single solve. They are overwritten on every
        /// SolveHydraulics call and shared with the helper methods it calls. The geometric results,
        /// such as area, wetted perimeter, radius, Froude number, top width and critical depth, are
        /// read back at the end of the solve.
        /// </summary>
        private bool _Composite { get; set; }
        private double _Slope { get; set; }
        private double _Backwater { get; set; }
        private double _Normalization { get; set; }
        private string _Unit { get; set; }
        private List<Manning> _ManningList { get; set; }
        private double _Manning { get; set; }
        private double _FlowRate { get; set; }
        private double _Wsel { get; set; }
        private int _Sections { get; set; }
        private HydraulicSection _HydChannel { get; set; }
        private List<HydraulicSection> _HydSections { get; set; }
        private double _ChannelArea { get; set; }
        private double _ChannelWet { get; set; }
        private double _HydRadius { get; set; }
        private double _FroudeNum { get; set; }
        private double _TopWidth { get; set; }
        private double _CriticalDepth { get; set; }
        #endregion

        #region Hydraulic Methods
        /// <summary>
        /// Desc.: Main routine to obtain a problem, creates cross section on a panel, and solve hydraulics.
        /// </summary>
        /// <param name="problem">  1: Solve for Q, 2: Solve for wsel </param>
        /// <param name="ws">       Set water surface elevation to solve. </param>
        /// <param name="slope">    Slope of channel </param>
        /// <param name="man">      Set roughness </param>
        /// <param name="composite">if user wants composite roughness </param>
        /// <param name="velSections">Number of velocity sections the user sets</param>
        public void SolveHydraulics(int problem, double flowRate, double ws, double slope, double man,
            bool composite, int velSections, string unitSystem, double normAngle, double backWater)
        {
            // Variable settings
            _Composite = composite;
            _Slope = slope;
            _Backwater = backWater;
            _Normalization = normAngle;
            _Unit = unitSystem;
            _Manning = man;
            _FlowRate = flowRate;
            _Wsel = ws;
            _Sections = velSections;

            // Composite / "n" Estimation settings
            _ManningList = new List<Manning>();
            // Working on a copy keeps the section's own zone list unchanged until the results are
            // written back.
            _ManningList = CopyMannings(ActiveSection.Hydraulic.NList);

            // The channel geometry is built at the input water surface. For problem 2, that is the
            // value before the solve.
            _HydChannel = GetChannelHydraulics(_Wsel, ActiveSection);

            // The geometric background will change through this method.
            RefreshAreaWetWidth();

            // Any problem number other than 1 or 2 skips both branches, so the input discharge and
            // water surface are kept as they are.
            switch (problem)
            {
                case 1:
                    _FlowRate = FlowRateOverbanks(_Wsel, _Slope, _Manning, _Unit, _Normalization, _HydChannel);
                    break;
                case 2:
                    _Wsel = SolveWselUpdated(_FlowRate, _Slope, _Manning, _Unit, _Normalization);
                    break;
            }

            if (_Composite)
            {
                // With several zones a single composite n replaces the input roughness. With one
                // zone, its value is used.
                if (_ManningList.Count > 1) _Manning = CompositeMannings(_ManningList);
                else if (_ManningList.Count == 1) _Manning = _ManningList[0].Value;

            }

            // Overbankks is able to find manning and discharge for individual cross sections because it also solves for the channel.
            // The solution for  the overbank discharges and the main channel discharge is verified that they add up together.
            ConfigureData(_Slope, _Unit, _Normalization, _Backwater);
            // The overbank breakdown, the 20-slice full-width velocity profile and the rating all
            // use the final water surface and n from the steps above.
            OverbankedHydraulics = CalculateOverbanks(_Wsel, _Slope, _Manning, _Unit, _Normalization, _HydChannel);
            List<HydraulicSection> overALL = GetHydraulicSection(_Wsel, ActiveSection);
            SolveVelProf(20, _Slope, _Manning, _Unit, _Normalization, overALL);

            _HydSections = new List<HydraulicSection>();
            _HydSections.Add(_HydChannel);
            // The user's velocity sections are solved only when more than one is asked for.
            // Otherwise _HydSections holds just the channel.
            if (velSections > 1) SolveVelProf(_Sections, _Slope, _Manning, _Unit, _Normalization, _HydSections);
            SolveHydraulicsRating(_Slope, _Manning, _Unit, _Normalization);

            ActiveSection.Hydraulic.Channel.Composite = _Composite;
            ActiveSection.Hydraulic.Channel.Slope = _Slope;
            ActiveSection.Hydraulic.Channel.Manning = _Manning;
            ActiveSection.Hydraulic.NList = CopyMannings(_ManningList);
            ActiveSection.Hydraulic.Channel.Wsel = _Wsel;
            ActiveSection.Hydraulic.Channel.Q = _FlowRate;
            ActiveSection.Hydraulic.Channel.Area = _ChannelArea;
            ActiveSection.Hydraulic.Channel.Wet = _ChannelWet;
            ActiveSection.Hydraulic.HydSections = _HydSections;
            // The maximum velocity comes from the 20-slice full-width profile, not from the user's
            // sections.
            ActiveSection.Hydraulic.Channel.MaximumVelocity = overALL.Max(a => a.Velocity);
            // Maximum depth is the water surface minus the lowest ground point: 105.2 − 100.0
            // gives 5.2.
            ActiveSection.Hydraulic.Channel.MaximumFlowDepth = _Wsel - ActiveSection.Data.Min(a => a.Elevation);
            ActiveSection.Hydraulic.Channel.HydRad = _HydRadius;
            ActiveSection.Hydraulic.Channel.Froude = _FroudeNum;
            ActiveSection.Hydraulic.Channel.TopWid = _TopWidth;
            ActiveSection.Hydraulic.Channel.CriticalDep = _CriticalDepth;
            ActiveSection.Hydraulic.Channel.UnitSystem = _Unit;
        }

        /// <summary>
        /// Copies the inputed mannings into a new list.
        /// </summary>
        /// <param name="mannings"></param>
        /// <returns></returns>
        private List<Manning> CopyMannings(List<Manning> mannings)
        {
            // New Manning objects are built field by field, so the returned list never holds the
            // same Manning instances as the input.
            List<Manning> mList = new List<Manning>();
            foreach (Manning n in mannings)
            {
                mList.Add(new Manning
                {
                    BegEl = n.BegEl,
                    BegSta = n.BegSta,
                    EndEl = n.EndEl,
                    EndSta = n.EndSta,
                    Font = n.Font,
                    P = n.P,
                    Roughness = n.Roughness,
                    Value = n.Value
                });
            }
            return mList;
        }

        /// <summary>
        /// Calculates the total discharge and the discharge per overbank.
        /// </summary>
        /// <param name="wsel"></param>
        /// <param name="slope"></param>
        /// <param name="man"></param>
        /// <param name="unitSys"></param>
        /// <param name="normAngle"></param>
        /// <param name="hydSec"></param>
        /// <returns></returns>
        private double FlowRateOverbanks(double wsel, double slope, double man, string unitSys, double normAngle, HydraulicSection hydSec)
        {
            bool loVis = ActiveSection.Hydraulic.OLeft.IsVisible;
            bool roVis = ActiveSection.Hydraulic.ORight.IsVisible;
            double leftES = ActiveSection.Hydraulic.OLeft.EndSta;
            double leftEl = ActiveSection.Hydraulic.OLeft.EndElev;
            double rightBS = ActiveSection.Hydraulic.ORight.BegSta;
            double rightEl = ActiveSection.Hydraulic.ORight.EndElev;
            // An overbank is active only when its marker is visible, its elevation is nonzero and
            // the water is above it. With leftEl 102 and wsel 103, the left side is split off.
            bool leftOB = leftEl != 0 && wsel > leftEl && loVis;
            bool rightOB = rightEl != 0 && wsel > rightEl && roVis;

            HydraulicSection leftHS = new HydraulicSection { Name = OverbankType.LOB };
            HydraulicSection rightHS = new HydraulicSection { Name = OverbankType.ROB };
            HydraulicSection mainHS = new HydraulicSection { Name = OverbankType.MC };
            List<HydraulicSection> overbanks = new List<HydraulicSection>();

            var stations = hydSec.HData.Distinct().ToList();

            // Exlusion of observed data for the overbank sections.
            if (!leftOB && !rightOB)
            {
                // With no active overbank, the whole wetted section is one main-channel piece.
                mainHS.HData.AddRange(stations);
                overbanks.Add(mainHS);
            }
            else
            {
                if (leftOB)
                {
                    var loData = stations.Where(a => a.Station < leftES).ToList();
                    leftHS.HData.AddRange(loData);
                    // Each split adds a vertical wall at the overbank station, from ground up to
                    // the water surface. The neighbouring piece gets the same wall, so the two
                    // pieces meet on a shared boundary.
                    leftHS.HData.Add(new HydraulicSectionPoints { Station = leftES, Elevation = leftEl });
                    leftHS.HData.Add(new HydraulicSectionPoints { Station = leftES, Elevation = wsel });
                    overbanks.Add(leftHS);
                }
                if (leftOB && !rightOB)
                {
                    var mcData = stations.Where(a => a.Station > leftES).ToList();
                    mainHS.HData.AddRange(mcData);
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = leftES, Elevation = wsel });
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = leftES, Elevation = leftEl });
                    overbanks.Add(mainHS);
                }
                else if (!leftOB && rightOB)
                {
                    var mcData = stations.Where(a => a.Station < rightBS).ToList();
                    mainHS.HData.AddRange(mcData);
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = rightBS, Elevation = rightEl });
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = rightBS, Elevation = wsel });
                    overbanks.Add(mainHS);
                }
                else if (rightOB && leftOB)
                {
                    // With both overbanks active, the main channel keeps only the points strictly
                    // between the two overbank stations and is closed by walls on both sides.
                    var mcData = stations.Where(a => a.Station < rightBS && a.Station > leftES).ToList();
                    mainHS.HData.AddRange(mcData);
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = rightBS, Elevation = rightEl });
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = rightBS, Elevation = wsel });
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = leftES, Elevation = wsel });
                    mainHS.HData.Add(new HydraulicSectionPoints { Station = leftES, Elevation = leftEl });
                    overbanks.Add(mainHS);
                }
                if (rightOB)
                {
                    var roData = stations.Where(a => a.Station > rightBS).ToList();
                    rightHS.HData.AddRange(roData);
                    rightHS.HData.Add(new HydraulicSectionPoints { Station = rightBS, Elevation = wsel });
                    rightHS.HData.Add(new HydraulicSectionPoints { Station = rightBS, Elevation = rightEl });
                    overbanks.Add(rightHS);
                }
            }

            foreach (HydraulicSection hs in overbanks)
            {
                // The added wall points are appended at the end, so each piece is sorted by
                // station. OrderBy is stable, so the two points at the wall station keep their
                // appended order and the outline runs along the wall in the right direction.
                hs.HData = hs.HData.OrderBy(a => a.Station).ToList();
            }
            
            // Finds hydraulics for each section using Q = (1/n)*A*R^(2/3)*s^0.5

            if (_Composite && _ManningList.Count > 1) CompositeManningsVelocitySection(overbanks, _ManningList);
            else if (_Composite && _ManningList.Count == 1)
            {
                foreach (HydraulicSection oB in overbanks) oB.Manning = _ManningList[0].Value;
            }
            else
            {
                foreach(HydraulicSection oB in overbanks) oB.Manning = man;
            }

            foreach (HydraulicSection oB in overbanks)
            {
                // Each piece's discharge is computed on its own with its own n. The total is their
                // sum, for example 12.0 + 85.5 + 7.5 = 105.0.
                double Q = SolveIndividualQ(oB, slope, oB.Manning, unitSys, normAngle);
                oB.Q = Q;
            }

            double sum = overbanks.Sum(a => a.Q);
            return sum;
        }

        #endregion
    }
}

/*
 * Evaluates deck geometry at a station. Edge elevation is the centre-line elevation from the
 * vertical alignment plus cross slope times horizontal distance. Soffit elevation subtracts a
 * depth, given as a number or as a function of station. Each elevation helper has a form taking a
 * ready alignment list and a form taking level grade, constant grade and curves, which BuildVA
 * turns into a list while the VerticalAlignment argument goes unused. Station helpers place edges
 * and cross-section points relative to a substructure from width, face reference, skew and side,
 * and nothing keeps state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvafen.Core.Utilities;
using Fenvafen.Core.Models;

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// High-level geometry for deck-type items and cross-sections.
    /// Centralizes VA/Cross-slope/VSD behavior consistent with
    /// BrEaseModule/Cross-Section and VSD code paths.
    /// </summary>
    public static class DeckElevationEvaluator
    {
        /// <summary>
        /// Builds a VerticalAlignmentList with priority:
        /// 1) Explicit VerticalCurves
        /// 2) ConstantGrade
        /// 3) LevelGrade
        /// 4) Empty
        /// </summary>
        private static VerticalAlignmentList BuildVA(
    LevelGrade? level,
    ConstantGrade? constantGrade,
    IReadOnlyList<VerticalCurve>? verticalCurves)
        {
            // Exactly one source is used: curves beat a constant grade, which beats a level grade,
            // even when several are supplied.
            var va = new VerticalAlignmentList();

            if (verticalCurves != null && verticalCurves.Count > 0)
            {
                // Curves are added in the given order; VerticalAlignmentEvaluator sorts them by
                // PVC station itself.
                foreach (var c in verticalCurves)
                    va.Add(c);
                return va;
            }

            if (constantGrade != null)
            {
                va.Add(constantGrade);
                return va;
            }

            if (level != null)
            {
                va.Add(level);
                return va;
            }

            // An empty list makes every centre-line elevation 0.
            return va; // empty list
        }

        private static VerticalAlignmentList NormalizeVA(
        VerticalAlignmentList? alignments,
            LevelGrade? level,
            ConstantGrade? constantGrade,
            IReadOnlyList<VerticalCurve>? verticalCurves)
        {
            if (alignments != null && alignments.Count > 0)
                return alignments;

            return BuildVA(level, constantGrade, verticalCurves);
        }

        // ---------------------------------------------------------
        // 1) Existing list-based methods (delegates to evaluator)
        // ---------------------------------------------------------

        public static double GetCenterLineElevation(
VerticalAlignmentList? alignments,
          double station)
        {
            // Old behavior: simply delegate to VerticalAlignmentEvaluator.
            return VerticalAlignmentEvaluator.GetCenterLineElevation(alignments!, station);
        }

        // ---------------------------------------------------------
        // 2) Convenience overloads (alignment + level + constant + curves)
        // ---------------------------------------------------------

        public static double GetCenterLineElevation(
            VerticalAlignment? alignment,
            LevelGrade? level,
            ConstantGrade? constantGrade,
            IReadOnlyList<VerticalCurve>? verticalCurves,
            double station)
        {
            // Old behavior:
            //  - If a single VerticalAlignment is passed, it is ignored
            //    and a list is built from level/constant/curves.
            var va = BuildVA(level, constantGrade, verticalCurves);
            // The result depends only on level, constant grade and curves; the alignment argument
            // never reaches the evaluator.
            return VerticalAlignmentEvaluator.GetCenterLineElevation(va, station);
        }

        /// <summary>
        /// Edge of deck / slab point elevation at station + cross slope.
        /// </summary>
        public static double GetEdgeElevation(
        VerticalAlignmentList? alignments,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizDist,
            double station)
        {
            // A null list makes VerticalAlignmentEvaluator throw ArgumentNullException, while an
            // empty list gives a centre line of 0.
            double center = VerticalAlignmentEvaluator.GetCenterLineElevation(alignments, station);
            double slope = CrossSlopeEvaluator.GetSlope(constantCrossSlope, varyingCrossSlopes, station);

            return center + crossSlopeHorizDist * slope;
        }

        public static double GetEdgeElevation(
            VerticalAlignment? alignment,              // ignored, kept for compatibility
            LevelGrade? level,
            ConstantGrade? constantGrade,
            IReadOnlyList<VerticalCurve>? verticalCurves,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizDist,
            double station)
        {
            var va = BuildVA(level, constantGrade, verticalCurves);
            // Builds the list from the grade inputs, then follows the list-based path, so both
            // forms agree for the same inputs.
            return GetEdgeElevation(va, constantCrossSlope, varyingCrossSlopes, crossSlopeHorizDist, station);
        }

        /// <summary>
        /// Soffit elevation = edge elevation - thickness (already combined in 'thicknessOrDepth').
        /// </summary>
        public static double GetSoffitElevation(
            VerticalAlignmentList? alignments,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizDist,
            double station,
            double thicknessOrDepth)
        {
            double edge = GetEdgeElevation(alignments, constantCrossSlope, varyingCrossSlopes, crossSlopeHorizDist, station);
            // Example: edge 100.50 and depth 1.80 give a soffit of 98.70; the depth is subtracted
            // as given, with no sign check.
            return edge - thicknessOrDepth;
        }

        public static double GetSoffitElevation(
            VerticalAlignment? alignment,           // ignored, same as above
            LevelGrade? level,
            ConstantGrade? constantGrade,
            IReadOnlyList<VerticalCurve>? verticalCurves,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizDist,
            double station,
            double thicknessOrDepth)
        {
            var va = BuildVA(level, constantGrade, verticalCurves);
            return GetSoffitElevation(va, constantCrossSlope, varyingCrossSlopes,
                                      crossSlopeHorizDist, station, thicknessOrDepth);
        }

        // ---------------------------------------------------------
        // 3) Station / offset helpers (for cross-section & X-sections)
        // ---------------------------------------------------------

        public static double GetEdgeStation(
            double itemStation,
            double itemWidth,
            bool referenceFaceOfBridgeItem,
            double offsetFromFaceToEdge,
            double skewDegrees,
            int sideSign) // -1 = Upstream (left), +1 = Downstream / ref face on right
        {
            // Example: station 500, width 4 with the face referenced, offset 10, skew 30 and
            // sideSign -1 give 500 - 2 - 5.77 = 492.23.
            double station = itemStation;
            // Without the face reference the edge is measured from the item's centre station, so
            // no half width is added.
            if (referenceFaceOfBridgeItem)
                station += sideSign * itemWidth / 2.0;

            double radians = 0.017453292519943295 * skewDegrees;
            // A sideSign of 0, as returned for an unknown side, cancels both the half width and
            // the skew shift.
            station += sideSign * offsetFromFaceToEdge * Math.Tan(radians);
            return station;
        }

        public static int GetCrossSectionSideSign(string? xSectionSide)
        {
            string? s = xSectionSide?.Trim();
            // The text is trimmed and compared ignoring case; null or any other text gives 0.
            if (string.Equals(s, "Upstream", StringComparison.OrdinalIgnoreCase))
                return -1;
            if (string.Equals(s, "Downstream", StringComparison.OrdinalIgnoreCase))
                return 1;
            return 0;
        }

        public static double GetCrossSectionStation(
            SubstructureItem substructure,
            bool referenceFaceOfBridgeItem,
            double horizontalDistance,
            double? pointElevation = null)
        {
            if (substructure == null) throw new ArgumentNullException(nameof(substructure));

            // Unlike CrossSectionPointCalculator.CalculateStation, a missing Station counts as 0
            // without parsing StationString, and no skew term is added.
            double stationBase = substructure.Station ?? 0.0;

            // Without a face reference, or at zero distance, the point is simply offset from the
            // support station.
            if (!referenceFaceOfBridgeItem || horizontalDistance == 0.0)
                return stationBase + horizontalDistance;

            double sign = horizontalDistance < 0.0 ? -1.0 : 1.0;
            // Half the column width at the point's elevation is added on the point's side.
            // Example: station 1000, distance -3 and width 4 give 1000 - 2 - 3 = 995.
            double width = GetColumnWidthAtElevation(substructure, pointElevation);

            return stationBase + sign * (width / 2.0) + horizontalDistance;
        }

        public static double GetColumnWidthAtElevation(
            SubstructureItem substructure,
            double? pointElevation)
        {
            if (substructure == null) throw new ArgumentNullException(nameof(substructure));

            // Widths are parsed with NumericParsing rather than the current-culture-first parse
            // used in CrossSectionPointCalculator.
            double topWidth = ParseDoubleOrZero(substructure.ColumnTopWidth);
            // A blank bottom width takes the top width, so the column then has one width at every
            // elevation.
            double bottomWidth = string.IsNullOrWhiteSpace(substructure.ColumnBottomWidth)
                ? topWidth
                : ParseDoubleOrZero(substructure.ColumnBottomWidth);

            // With no point elevation, either column elevation missing, or both elevations nearly
            // equal, the top width is used. This keeps the division below away from zero.
            if (!pointElevation.HasValue ||
                !substructure.ColumnTopElevation.HasValue ||
                !substructure.ColumnBottomElevation.HasValue ||
                Math.Abs(substructure.ColumnTopElevation.Value - substructure.ColumnBottomElevation.Value) < 1e-6)
            {
                return topWidth;
            }

            // Interpolation runs from ColumnBottomElevation, where t = 0 gives the bottom width,
            // to ColumnTopElevation, where t = 1 gives the top width.
            double topElevation = substructure.ColumnBottomElevation.Value;
            double bottomElevation = substructure.ColumnTopElevation.Value;

            // Example: bottom at 100, top at 110, bottom width 4, top width 2 and a point at 105
            // give t = 0.5 and width 3.
            double t = (pointElevation.Value - topElevation) /
                       (bottomElevation - topElevation);

            // clamp to [0,1]
            t = Math.Max(0.0, Math.Min(1.0, t));

            // Points above or below the column keep the end width because t was clamped.
            return bottomWidth + t * (topWidth - bottomWidth);
        }

        /// <summary>
        /// The project is only null-checked. With zero distance GetCrossSectionStation returns
        /// early, so the result is the support station, or 0 without one, whatever the face flag.
        /// </summary>
        public static double GetCrossSectionReferenceStation(
            BreaseProject project,
            SubstructureItem substructure,
            bool referenceFaceOfBridgeItem)
        {
            if (project == null) throw new ArgumentNullException(nameof(project));
            if (substructure == null) throw new ArgumentNullException(nameof(substructure));

            // Base support station, without any horizontal distance.
            return GetCrossSectionStation(
                substructure,
                referenceFaceOfBridgeItem,
                horizontalDistance: 0.0,
                pointElevation: null);
        }

        // ---------------------------------------------------------
        // 4) Soffit with a depth evaluated at the station
        // ---------------------------------------------------------

        /// <summary>
        /// Soffit elevation using the depth returned by 'depthAtStation' for the station.
        /// </summary>
        public static double GetSoffitElevation(
            VerticalAlignmentList? alignments,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizDist,
            double station,
            Func<double, double> depthAtStation)
        {
            if (depthAtStation == null) throw new ArgumentNullException(nameof(depthAtStation));
            // The callback runs once, at the same station used for centre line and slope, so a
            // station-based depth lines up with the edge.
            double depth = depthAtStation(station);
            return GetSoffitElevation(alignments, constantCrossSlope, varyingCrossSlopes, crossSlopeHorizDist, station, depth);
        }

        public static double GetSoffitElevation(
            VerticalAlignment? alignment,                // ignored, kept for compatibility
            LevelGrade? level,
            ConstantGrade? constantGrade,
            IReadOnlyList<VerticalCurve>? verticalCurves,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizDist,
            double station,
            Func<double, double> depthAtStation)
        {
            if (depthAtStation == null) throw new ArgumentNullException(nameof(depthAtStation));
            // The callback is checked before the list is built, so a null depth function fails at
            // once.
            var va = BuildVA(level, constantGrade, verticalCurves);
            return GetSoffitElevation(va, constantCrossSlope, varyingCrossSlopes, crossSlopeHorizDist, station, depthAtStation);
        }

        // ---------------------------------------------------------
        // Private helpers
        // ---------------------------------------------------------

        private static double ParseDoubleOrZero(string? text)
        {
            return NumericParsing.ParseDoubleOrZeroInvariantAllowThousands(text);
        }
    }
}

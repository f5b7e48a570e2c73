/*
 * Returns the centre-line elevation at a station from a vertical alignment list. If any vertical
 * curves are present, only they are used. Sorted by PVC station, each curve gives a parabolic arc
 * between its PVC and PVT, with straight grade lines before, between and after them. Otherwise
 * level and constant-grade segments are sorted by start station, and the one covering the station
 * is evaluated.
 */
using System;
using System.Linq;
using Fenvafen.Core.Models;

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Computes center-line elevation from a VerticalAlignmentList:
    /// - Uses VerticalCurves when present (piecewise-linear + parabolic)
    /// - Falls back to LevelGrade/ConstantGrade segments otherwise
    /// </summary>
    public static class VerticalAlignmentEvaluator
    {
        /// <summary>
        /// Returns center-line elevation at station.
        /// State: 1:1 port of iOS/OS X semantics (VerticalCurves preferred, else Level/Constant).
        /// </summary>
        public static double GetCenterLineElevation(VerticalAlignmentList alignments, double station)
        {
            if (alignments == null)
                throw new ArgumentNullException(nameof(alignments));

            // An empty list always gives elevation 0.
            if (alignments.Count == 0)
                return 0.0;

            var curves = alignments
                         .OfType<VerticalCurve>()
                         .OrderBy(c => c.PVCStation)
                         .ToList();

            // Level and constant-grade entries in the same list are ignored once any curve is
            // present.
            if (curves.Count > 0)
                return EvalWithVerticalCurves(curves, station);

            return EvalWithoutCurves(alignments, station);
        }

        private static double EvalWithVerticalCurves(
            System.Collections.Generic.IReadOnlyList<VerticalCurve> curves,
            double station)
        {
            var last = curves[^1];

            foreach (var c in curves)
            {
                double s1 = c.PVCStation;
                double s2 = c.PVTStation;

                // 1) Approaching: before this curve, use tangent (grade) line
                //    to its PVC.
                if (station <= s1)
                {
                    // A station before this curve, including one in the gap after the previous
                    // curve, follows this curve's entry grade back from its PVC. Example: PVC at
                    // 100 with elevation 50 and grade 0.02 gives 49.8 at station 90.
                    return c.PVCElevation - (s1 - station) * c.PVCGrade;
                }

                // 2) Inside curve: parabolic arc
                if (station <= s2)
                {
                    double span = s2 - s1;
                    // A zero-length curve returns its PVC elevation instead of dividing by zero.
                    if (Math.Abs(span) < 1e-12)
                        return c.PVCElevation;

                    // Curvature (2nd derivative of elevation vs station)
                    double k = (c.PVTGrade - c.PVCGrade) / span;

                    double ds = station - s1;
                    // Example: PVC at 100, elevation 50, grade 0.02 and PVT at 200 with grade
                    // -0.02 give k = -0.0004. At station 150 that is 50 + 1 - 0.5 = 50.5.
                    return c.PVCElevation
                           + ds * c.PVCGrade
                           + ds * ds * k / 2.0;
                }

                // 3) Past this curve: check the next one
            }

            // 4) Beyond last curve: tangent from last PVT
            return last.PVTElevation + (station - last.PVTStation) * last.PVTGrade;
        }

        private static double EvalWithoutCurves(
        VerticalAlignmentList alignments,
        double station)
        {
            // 1) Sort by start station
            var ordered = alignments
                          .OrderBy(a => a.StartStation)
                          .ToList();

            // 2) Find any segment that covers this station based on its geometry:
            //    - segments with EndStation > StartStation use [StartStation, EndStation]
            //    - plain LevelGrade entries (End=0) are effectively infinite in length
            VerticalAlignment? seg;
            // A segment has a real extent only when its EndStation exceeds its StartStation; if
            // none does, the first segment serves every station.
            bool hasRealExtent = ordered.Any(s => s.EndStation > s.StartStation);

            if (hasRealExtent)
            {
                // The first segment whose range contains the station wins. A station before all
                // ranges uses the first segment, and one in a gap or past the end uses the last. A
                // constant grade then extends its line from its own start, a level grade gives its
                // fixed elevation, and any other type gives 0.
                seg = ordered.FirstOrDefault(a =>
                          station >= a.StartStation &&
                          station <= a.EndStation)
                      ?? (station < ordered[0].StartStation
                              ? ordered[0]
                              : ordered[^1]);
            }
            else
            {
                // All segments have no explicit end (or EndStation == 0):
                // treat the alignment chain as one long infinite segment that
                // looks backwards to the first alignment for any station.
                seg = ordered[0];
            }

            // 3) Evaluate that segment in its own local geometry
            return seg switch
            {
                LevelGrade lg => lg.Elevation,
                ConstantGrade cg => cg.StartElevation + (station - cg.StartStation) * cg.Grade,
                _ => 0.0
            };
        }
    }
}

/*
 * Finds the cross slope at a station. A constant slope always wins. Otherwise the varying points
 * are sorted by station, held flat before the first and after the last point, and linearly
 * interpolated between neighbours. A missing or empty list means zero slope, and values come back
 * with no unit conversion.
 */
using System;
using System.Linq;
using Fenvafen.Core.Models;
using Fenvafen.Core.Utilities;

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Shared slope evaluator ported from CrossSection.cs.GetSlope.
    /// </summary>
    public static class CrossSlopeEvaluator
    {
        /// <summary>
        /// Returns the cross slope at a given station.
        /// </summary>
        /// <param name="constant">Constant cross slope (if defined).</param>
        /// <param name="varying">Varying cross slope list (if defined).</param>
        /// <param name="station">Station value.</param>
        public static double GetSlope(
ConstantCrossSlope? constant,
VaryCrossSlopeList? varying,
    double station)
        {
            // 1) If constant cross slope is used, always return its Slope
            if (constant != null)
                return constant.Slope;

            // 2) If no varying data, treat as zero slope
            if (varying == null || varying.Count == 0)
                return 0.0;

            // Order by Station
            var ordered = varying.OrderBy(p => p.Station).ToList();

            // Before first point: use first slope
            if (station <= ordered[0].Station)
                return ordered[0].Slope;

            // After last point: use last slope
            if (station >= ordered[^1].Station)
                return ordered[^1].Slope;

            // Interior interpolation
            for (int i = 0; i < ordered.Count - 1; i++)
            {
                var p1 = ordered[i];
                var p2 = ordered[i + 1];

                if (station >= p1.Station && station <= p2.Station)
                {
                    double diff = p2.Station - p1.Station;

                    // Two points at the same station return the first one's slope instead of
                    // dividing by zero.
                    if (Math.Abs(diff) < 1e-12)
                        return p1.Slope;

                    // Example: points (100, 0.02) and (200, 0.04) at station 150 give t = 0.5 and
                    // slope 0.03.
                    double t = (station - p1.Station) / diff;
                    return p1.Slope + (p2.Slope - p1.Slope) * t;
                }
            }

            // Shouldn't normally reach here, but return last slope as fallback
            return ordered[^1].Slope;
        }
    }
}

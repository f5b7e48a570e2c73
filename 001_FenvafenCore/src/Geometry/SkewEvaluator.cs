/*
 * Converts a transverse offset and a skew in degrees into a station shift of offset × tan(skew).
 * For example, 10 at 30 degrees gives about 5.77, and zero skew gives no shift.
 */
using System;

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Provides skew-related helpers that are safe for cross-platform
    /// use (Windows, iOS). Centralizes betablk β with atan(0) → 0.
    /// </summary>
    public static class SkewEvaluator
    {
        /// <summary>
        /// Returns the station shift on the cross-slope line due to skew:
        ///   shift = offsetPerpendicular * tan(skew°)
        ///
        /// This does NOT change the intersection station with the substructure,
        /// it purely computes the offset along the cross-slope.
        /// </summary>
        public static double GetSkewStationShift(double transverseOffset, double skewDegrees)
        {
            double skewRad = skewDegrees * Math.PI / 180.0;
            // Near 90 degrees the tangent grows without bound, and so does the shift.
            return transverseOffset * Math.Tan(skewRad);
        }
    }
}

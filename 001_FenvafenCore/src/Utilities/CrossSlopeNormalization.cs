/*
 * Converts cross-slope values to ratios, treating magnitudes above 1 as percents unless the unit
 * is given.
 */
using System;

namespace Fenvafen.Core.Utilities
{
    public static class CrossSlopeNormalization
    {
        public static double VaryingRatio(double value, string unit)
        {
            if (unit == "percent")
                return value / 100.0;
            if (unit == "ratio")
                return value;
            return NormalizeSlopePercentIfNeeded(value);
        }

        public static double NormalizeSlopePercentIfNeeded(double rawSlope)
        {
            // 2.0 becomes 0.02, while 0.5 and exactly 1.0 stay unchanged.
            return Math.Abs(rawSlope) > 1.0 ? rawSlope / 100.0 : rawSlope;
        }
    }
}

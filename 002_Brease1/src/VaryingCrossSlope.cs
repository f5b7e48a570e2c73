/*
 * One entry of a varying cross slope: a station and the slope there, stored as entered with its
 * unit ("percent" or "ratio"). Entries from older files carry no unit; such a slope of magnitude
 * at most 1 is taken as a ratio, a larger one as a percent. Percent and Ratio give the slope in
 * either unit.
 */
using System;

namespace Brease1
{
    public class VaryingCrossSlope
    {
        public VaryingCrossSlope(double station, double slope, string unit)
        {
            Station = station;
            Slope = slope;
            Unit = unit;
        }

        public double Station { get; }
        public double Slope { get; }
        public string Unit { get; }

        private bool IsRatio => Unit == "ratio" || (Unit == null && Math.Abs(Slope) <= 1);
        public double Percent => IsRatio ? Slope * 100 : Slope;
        public double Ratio => IsRatio ? Slope : Slope / 100;
    }
}

/*
 * Local pier scour equations (CSU / HEC-18 form): ys = 2.0 K1 K2 K3 a (y1/a)^0.35 Fr^0.43, with
 * the attack angle factor K2, the Froude number of the approach flow and the effective width of a
 * pier carrying a debris raft; plus the text and rounding helpers the scour forms share.
 */
using System;

namespace Brease1.Scour
{
    public static class ScourCalculations
    {
        /// <summary>
        /// Text that is no number (empty, a placeholder) reads as 0.
        /// </summary>
        public static double ToDouble(string text)
        {
            double.TryParse(text, out double value);
            return value;
        }

        public static double RoundTo(double value, int digits)
        {
            return Math.Round(value, digits);
        }

        /// <summary>
        /// Effective width of a pier with debris: ae = (Kd H W + (y - Kd H) a) / y, where Kd is the
        /// debris shape factor (0.21 triangular, 0.79 rectangular), H and W the debris height and
        /// width, y the flow depth and a the pier width.
        /// </summary>
        public static double EffectivePierWidthDebris(double shape, double height, double width, double depth, double pierWidth)
        {
            return (shape * height * width + (depth - shape * height) * pierWidth) / depth;
        }

        /// <summary>
        /// K2 = (cos θ + L/a sin θ)^0.65 with θ the skew in degrees; L/a is taken as 12 at most.
        /// </summary>
        public static double CalculateK2(double length, double width, double skew)
        {
            double ratio = Math.Min(length / width, 12.0);
            double theta = skew * Math.PI / 180.0;
            return Math.Pow(Math.Cos(theta) + ratio * Math.Sin(theta), 0.65);
        }

        /// <summary>
        /// Fr = V / sqrt(g y), g = 32.2 ft/s² for "English" units, else 9.81 m/s².
        /// </summary>
        public static double CalculateFroude(double velocity, string unit, double depth)
        {
            double g = unit == "English" ? 32.2 : 9.81;
            return velocity / Math.Sqrt(g * depth);
        }

        /// <summary>
        /// ys = 2.0 K1 K2 K3 a (y1/a)^0.35 Fr^0.43 for pier width a and flow depth y1.
        /// </summary>
        public static double CalculateScourDepth(double width, double k1, double k2, double k3, double depth, double froude)
        {
            return 2.0 * k1 * k2 * k3 * width * Math.Pow(depth / width, 0.35) * Math.Pow(froude, 0.43);
        }
    }
}

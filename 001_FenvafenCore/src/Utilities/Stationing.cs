/*
 * Converts between numeric stations and "3+25" text. TryParse splits on the plus sign or parses a
 * plain number, ToString writes a fixed number of decimals, and FormatLabel builds axis or decimal
 * labels for stations that are not negative.
 */
using System;
using System.Globalization;

namespace Fenvafen.Core.Utilities
{
    public static class Stationing
    {
        public static bool TryParse(string text, out double station)
        {
            station = 0;
            if (text == null) return false;

            var s = text.Trim();
            if (s.Length == 0) return false;

            // 3+25 style
            int idx = s.IndexOf('+');
            if (idx >= 0)
            {
                var a = s.Substring(0, idx).Trim();        // 3
                var b = s.Substring(idx + 1).Trim();       // 25.0000 or 25

                // Both halves use NumberStyles.Float without thousands, so "1,000+25" fails even
                // though plain text like "1,234.56" is accepted below.
                if (!double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out double i))
                    return false;
                if (!double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out double f))
                    return false;

                station = a.StartsWith("-", StringComparison.Ordinal) && f >= 0 ? i * 100.0 - f : i * 100.0 + f; // 3+25.x -> 325.x, -3+25 -> -325
                return true;
            }

            // plain station like 325.456 or 325
            s = s.Replace(",", ""); // allow 1,234.56
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out station);
        }

        public static string ToString(double station, int decimals = 2)
        {
            string sign = station < 0 ? "-" : "";
            double a = Math.Round(Math.Abs(station), decimals);
            // The value is rounded first, so a remainder that rounds up carries into the station:
            // 325.456 gives "3+25.46" and 1099.999 gives "11+00.00". A value of 5.5 gives "0+05.50".
            int i = (int)Math.Floor(a / 100.0);
            double f = a - i * 100.0;
            var fStr = f.ToString("00." + new string('0', decimals), CultureInfo.InvariantCulture);
            return $"{sign}{i}+{fStr}";
        }

        public static string FormatLabel(double station, StationLabelDisplayMode mode)
        {
            if (station < 0)
                throw new ArgumentOutOfRangeException(nameof(station), "Station label formatting supports non-negative project stations.");

            var whole = Math.Floor(station / 100.0);
            var remainder = station - whole * 100.0;
            // WholeStationAxis rounds the remainder, so 1250 becomes "12+50". DecimalStation keeps
            // up to two decimals, so 1234.5 becomes "12+34.5".
            var remainderFormat = mode switch
            {
                StationLabelDisplayMode.WholeStationAxis => "00",
                StationLabelDisplayMode.DecimalStation => "00.##",
                _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, "Unsupported station label display mode.")
            };
            var remainderText = remainder.ToString(remainderFormat, CultureInfo.InvariantCulture);
            if (remainderText.StartsWith("100", StringComparison.Ordinal))
            {
                whole += 1;
                remainderText = remainderText.Substring(1);
            }
            return whole.ToString("0", CultureInfo.InvariantCulture)
                + "+"
                + remainderText;
        }
    }
}

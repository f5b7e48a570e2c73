/*
 * Scans survey text for point blocks in cross-section data sections and builds one result per
 * point row, recording the raw Station and Elevation text and whether each one parses as a number.
 * ValidateLines tracks the current section and the most recent date and type. Each "Number of
 * Points=" line hands its rows to ValidatePointLine, which splits out the fields and passes each
 * one to ClassifyRequiredNumericField. Every point row found is returned, valid or not, so callers
 * filter on IsMalformed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fenvafen.Core.Validation
{
    /// <summary>
    /// Holds one point row's raw text and status, together with the section date and type that were
    /// current when the row was read.
    /// </summary>
    public sealed class CbzCrossSectionStationElevationValidationResult
    {
        public string SectionDate { get; set; } = string.Empty;
        public string SectionType { get; set; } = string.Empty;
        public string PointNumber { get; set; }
        public string RawStation { get; set; }
        public CbzNumericFieldStatus StationStatus { get; set; }
        public string RawElevation { get; set; }
        public CbzNumericFieldStatus ElevationStatus { get; set; }

        /// <summary>
        /// True when either field is Missing, Blank or NonNumeric, so a row with a good station and
        /// a blank elevation still counts.
        /// </summary>
        public bool IsMalformed
        {
            get
            {
                return StationStatus != CbzNumericFieldStatus.Valid ||
                    ElevationStatus != CbzNumericFieldStatus.Valid;
            }
        }
    }

    public static class CbzCrossSectionStationElevationValidator
    {
        public static IReadOnlyList<CbzCrossSectionStationElevationValidationResult> ValidateLines(
            IEnumerable<string> lines)
        {
            var results = new List<CbzCrossSectionStationElevationValidationResult>();
            // A null input gives an empty result. The lines are copied into a list so the point
            // loop can index ahead and advance i.
            var sourceLines = lines == null ? new List<string>() : new List<string>(lines);
            var inCrossSection = false;
            var sectionDate = string.Empty;
            var sectionType = string.Empty;

            for (var i = 0; i < sourceLines.Count; i++)
            {
                var line = (sourceLines[i] ?? string.Empty).Trim();

                // Any line starting with # ends the current section, and only an exact
                // case-insensitive "#CROSS SECTION DATA#" starts one.
                if (line.StartsWith("#", StringComparison.Ordinal))
                {
                    inCrossSection = string.Equals(line, "#CROSS SECTION DATA#", StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                if (!inCrossSection)
                    continue;

                // The date and type are not reset between sections, so later point blocks keep the
                // last values seen until new ones replace them.
                if (line.StartsWith("Cross Section Date=", StringComparison.OrdinalIgnoreCase))
                {
                    sectionDate = line.Substring("Cross Section Date=".Length).Trim();
                    continue;
                }

                if (line.StartsWith("Section Type=", StringComparison.OrdinalIgnoreCase))
                {
                    sectionType = line.Substring("Section Type=".Length).Trim();
                    continue;
                }

                if (!line.StartsWith("Number of Points=", StringComparison.OrdinalIgnoreCase))
                    continue;

                int pointCount;
                if (!int.TryParse(
                    line.Substring("Number of Points=".Length).Trim(),
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out pointCount))
                {
                    // If the count does not parse, the block is skipped, and its rows are then
                    // read as ordinary lines that match none of the prefixes.
                    continue;
                }

                // Skips the column header row. The bound i + 1 < Count stops at end of file: with
                // the count line at 10, 15 lines and a count of 5, only rows 12 to 14 are
                // validated.
                i++; // header row
                for (var pointIndex = 0; pointIndex < pointCount && i + 1 < sourceLines.Count; pointIndex++)
                {
                    i++;
                    results.Add(ValidatePointLine(sectionDate, sectionType, sourceLines[i]));
                }
            }

            return results;
        }

        public static CbzCrossSectionStationElevationValidationResult ValidatePointLine(
            string sectionDate,
            string sectionType,
            string pointLine)
        {
            var result = new CbzCrossSectionStationElevationValidationResult
            {
                SectionDate = sectionDate,
                SectionType = sectionType
            };

            // For 7,"EP",12.5,100.2 the text before the first quote gives point 7, and the text
            // after the last quote splits into "", "12.5", "100.2", giving the station and
            // elevation. Fewer than two quotes leaves both null, which is classified as Missing.
            var quoteSplit = (pointLine ?? string.Empty).Split('"');
            var beforeQuoteParts = quoteSplit.Length > 0 ? quoteSplit[0].Split(',') : new string[0];
            if (beforeQuoteParts.Length > 0)
                result.PointNumber = beforeQuoteParts[0].Replace("\t", string.Empty).Trim();

            var afterQuoteParts = quoteSplit.Length >= 3 ? quoteSplit[quoteSplit.Length - 1].Split(',') : new string[0];
            if (afterQuoteParts.Length > 1)
                result.RawStation = afterQuoteParts[1];
            if (afterQuoteParts.Length > 2)
                result.RawElevation = afterQuoteParts[2];

            result.StationStatus = ClassifyRequiredNumericField(result.RawStation);
            result.ElevationStatus = ClassifyRequiredNumericField(result.RawElevation);

            return result;
        }

        /// <summary>
        /// Null gives Missing and whitespace gives Blank. NumberStyles.Any also accepts thousands
        /// separators, parentheses and exponents, so "(1,200)" is Valid.
        /// </summary>
        public static CbzNumericFieldStatus ClassifyRequiredNumericField(string raw)
        {
            if (raw == null)
                return CbzNumericFieldStatus.Missing;
            if (string.IsNullOrWhiteSpace(raw))
                return CbzNumericFieldStatus.Blank;
            double ignored;
            return double.TryParse(raw.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out ignored)
                ? CbzNumericFieldStatus.Valid
                : CbzNumericFieldStatus.NonNumeric;
        }
    }
}

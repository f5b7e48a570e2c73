/*
 * Turns validation results into readable report lines, keeping only malformed rows and capping how
 * many are listed. FormatIssueBlock builds on FormatIssueLines, which filters through
 * GetMalformedIssues and formats each row with FormatIssue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvafen.Core.Validation
{
    public static class CbzCrossSectionStationElevationValidationFormatter
    {
        public const string DefaultHeader = "Malformed cross-section Station/Elev. fields detected:";

        public static string FormatIssue(CbzCrossSectionStationElevationValidationResult issue)
        {
            if (issue == null)
                throw new ArgumentNullException(nameof(issue));

            // Statuses print by enum name, for example "Date <blank>, Type XS, Point 7: Station
            // Valid, Elev. Blank".
            return "Date " + DisplayField(issue.SectionDate) +
                ", Type " + DisplayField(issue.SectionType) +
                ", Point " + DisplayField(issue.PointNumber) +
                ": Station " + issue.StationStatus +
                ", Elev. " + issue.ElevationStatus;
        }

        public static string FormatMoreLine(int remainingCount)
        {
            return remainingCount + " more malformed cross-section point row(s).";
        }

        public static IReadOnlyList<string> FormatIssueLines(
            IEnumerable<CbzCrossSectionStationElevationValidationResult> issues,
            int maxRows)
        {
            // A negative maxRows lists no rows. With 7 malformed rows and maxRows 5, the output is
            // 5 rows plus "2 more malformed cross-section point row(s)."
            var malformedIssues = GetMalformedIssues(issues);
            var lines = malformedIssues
                .Take(Math.Max(maxRows, 0))
                .Select(FormatIssue)
                .ToList();

            if (malformedIssues.Count > Math.Max(maxRows, 0))
                lines.Add(FormatMoreLine(malformedIssues.Count - Math.Max(maxRows, 0)));

            return lines;
        }

        public static string FormatIssueBlock(
            IEnumerable<CbzCrossSectionStationElevationValidationResult> issues,
            int maxRows = 5,
            string header = DefaultHeader)
        {
            var lines = FormatIssueLines(issues, maxRows);
            // When nothing is malformed the block is empty, so a header never appears on its own.
            if (lines.Count == 0)
                return string.Empty;

            var blockLines = new List<string>();
            // A blank or null header is left out and only the issue lines are joined.
            if (!string.IsNullOrWhiteSpace(header))
                blockLines.Add(header);
            blockLines.AddRange(lines);

            return string.Join(Environment.NewLine, blockLines);
        }

        private static List<CbzCrossSectionStationElevationValidationResult> GetMalformedIssues(
            IEnumerable<CbzCrossSectionStationElevationValidationResult> issues)
        {
            return (issues ?? Enumerable.Empty<CbzCrossSectionStationElevationValidationResult>())
                .Where(issue => issue != null && issue.IsMalformed)
                .ToList();
        }

        private static string DisplayField(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? "<blank>" : value;
        }
    }
}

/*
 * Writes cross sections as the "#CROSS SECTION DATA#" block of a project file, in the layout that
 * the program's reader and CbzBreaseProjectLoader read back: the count and a blank line, then per
 * section its date and header lines, a blank line, the point count, a column-names line and one
 * tab-led row per point, and a closing blank line. Numbers use the invariant culture and
 * round-trip formatting, so reading gives back the same values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fenvafen.Core.Models;

namespace Fenvafen.Core.Services
{
    public static class CbzCrossSectionSerializer
    {
        /// <summary>
        /// A point row holds Point, FromItem (the item's list index), HDist, VDist, the
        /// VAdjustment flag, the quoted description with inner quotes doubled, the numeric station
        /// and elevation, and FromItemNumber. Missing distances are written as 0. The constant
        /// elevation line is written only when the section refers to one.
        /// </summary>
        public static string BuildCrossSectionSection(IEnumerable<Section> sections)
        {
            var list = sections.ToList();
            var sb = new StringBuilder();
            sb.AppendLine("#CROSS SECTION DATA#");
            sb.AppendLine("Number of Cross Section Items=" + list.Count);
            sb.AppendLine();
            foreach (var s in list)
            {
                sb.AppendLine("Cross Section Date=" + s.Date);
                sb.AppendLine("Section Type=" + s.Type);
                sb.AppendLine("Comments=" + s.Comments);
                sb.AppendLine("Collector=" + s.Collector);
                sb.AppendLine("Vertical Offset=" + Number(s.VertOffset));
                sb.AppendLine("Vertical Adjustment=" + Number(s.VertAdjustment));
                sb.AppendLine("Ref Face=" + s.RefFace);
                sb.AppendLine("Ref Constant Elevation=" + s.RefConstantVertical);
                if (s.RefConstantVertical && s.RefConstantVerticalElevation.HasValue)
                    sb.AppendLine("Constant Elevation=" + Number(s.RefConstantVerticalElevation.Value));
                sb.AppendLine();
                sb.AppendLine("Number of Points=" + s.Data.Count);
                sb.AppendLine("\tPoint Number, From Item, Horiz. Dist., Vert. Dist., Add Adjust., Description, Station, Elev.");
                foreach (var p in s.Data)
                {
                    sb.AppendLine("\t" + p.Point + "," + p.FromItem + "," + Number(p.HDist ?? 0) + "," + Number(p.VDist ?? 0) + "," +
                        p.VAdjustment + ",\"" + (p.Description ?? "").Replace("\"", "\"\"") + "\"," +
                        Number(p.Station) + "," + Number(p.Elevation) + "," + p.FromItemNumber);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        private static string Number(double value) => value.ToString("R", CultureInfo.InvariantCulture);
    }
}

/*
 * Vertical alignment segments share a name, a description and a start and end station. Each
 * subclass adds its own parameters: one elevation, a start elevation with a grade, or curve end
 * points, grades, length and K value. Because the list holds mixed kinds, consumers must test each
 * entry's runtime type.
 */
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public abstract class VerticalAlignment
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public double StartStation { get; set; }
        public double EndStation { get; set; }

        protected VerticalAlignment()
        {
        }
    }

    public class LevelGrade : VerticalAlignment
    {
        public double Elevation { get; set; }
    }

    public class ConstantGrade : VerticalAlignment
    {
        public double StartElevation { get; set; }
        public double Grade { get; set; }
    }

    /// <summary>
    /// Length and KValue are stored apart from the stations and grades; nothing here derives one
    /// from another or checks that they agree.
    /// </summary>
    public class VerticalCurve : VerticalAlignment
    {
        public double PVCStation { get; set; }
        public double PVCElevation { get; set; }
        public double PVTStation { get; set; }
        public double PVTElevation { get; set; }
        public double PVCGrade { get; set; }
        public double PVTGrade { get; set; }
        public double Length { get; set; }
        public double KValue { get; set; }
    }

    public class VerticalAlignmentList : List<VerticalAlignment>
    {
        public VerticalAlignmentList()
        {
        }

        public VerticalAlignmentList(IEnumerable<VerticalAlignment> items)
            : base(items)
        {
        }
    }
}

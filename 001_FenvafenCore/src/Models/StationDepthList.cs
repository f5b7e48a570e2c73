/*
 * A plain list of points, each pairing a station with an elevation and a depth.
 */
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class StationDepthPoint
    {
        public double Station { get; set; }
        public double Elevation { get; set; }
        public double Depth { get; set; }
    }

    public class StationDepthList : List<StationDepthPoint>
    {
    }
}

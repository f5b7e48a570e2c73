/*
 * Result records for analyses. Each DataAnalyzation holds the flow rate, three Manning values,
 * slope, backwater, water surface and the velocity and depth maxima. It also keeps per-pier
 * velocity and depth rows in a list that starts empty, so it is never null unless replaced.
 */
using System.Collections.Generic;

namespace Brease1
{
    public class DataAnalyzation
    {
        public double FlowRate { get; set; }
        public double LobManning { get; set; }
        public double McManning { get; set; }
        public double RobManning { get; set; }
        public double Slope { get; set; }
        public double Backwater { get; set; }
        public double Wsel { get; set; }
        public double Velocity { get; set; }
        public double MaxVelocity { get; set; }
        public double MaxDepth { get; set; }
        public List<PierVelocityMc> PierVel { get; set; } = new List<PierVelocityMc>();

    }
    public class PierVelocityMc
    {
        public string Name { get; set; }
        public double Velocity { get; set; }
        public double Depth { get; set; }
    }
    public class DataAnalyzationList : List<DataAnalyzation> { }
}

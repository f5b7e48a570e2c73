/*
 * Data holders for scour risk: ScourRisk keeps one set of hydraulic, debris and sediment inputs
 * with its scour depth and elevation, SRData lists them, and HydRiskData groups pier velocity
 * entries with flow maxima.
 */
using System.Collections.Generic;

namespace Brease1.Scour
{
    public class ScourRisk
    {
        public double EquationUncertainty { get; set; }
        public double Depth { get; set; }
        public double Velocity { get; set; }
        public double HydSkew { get; set; }
        /// <summary>
        /// A numeric shape factor, not a debris shape enum member.
        /// </summary>
        public double DebrisShape { get; set; }
        public double DebrisWidth { get; set; }
        public double DebrisHeight { get; set; }
        public double DFifty { get; set; }
        public double ScourDepth { get; set; }
        public double ScourElevation { get; set; }
    }

    public class SRData : List<ScourRisk>
    {
    }

    public class HydRiskData
    {
        /// <summary>
        /// Starts as an empty list, so entries can be added without creating it first.
        /// </summary>
        public List<PierVelocityMc> PierVelDep { get; set; } = new List<PierVelocityMc>();
        public double MaxFlowDepth { get; set; }
        public double ChannelVel { get; set; }
        public double MaxVelocity { get; set; }
    }
}

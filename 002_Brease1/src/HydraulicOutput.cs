/*
 * Holds the results of a hydraulic case as text, so each value is stored already formatted rather
 * than as a number; overbank results sit in a list that starts empty.
 */
using System.Collections.Generic;

namespace Brease1
{
    public class HydraulicOutput
    {
        public string TotalFlowRate { get; set; }
        public string Wsel { get; set; }
        public string TopWid { get; set; }
        public string HydRad { get; set; }
        public string Froude { get; set; }
        public string CriticalDep { get; set; }
        public string MaximumVelocity { get; set; }
        public string MaximumFlowDepth { get; set; }

        public List<OBoutput> Overbanks { get; set; } = new List<OBoutput>();

    }
}

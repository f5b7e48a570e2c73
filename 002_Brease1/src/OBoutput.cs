/*
 * Formatted results (value and unit) of one overbank region of a hydraulic case.
 */
namespace Brease1
{
    public class OBoutput
    {
        public string Q { get; set; }
        public string AvgVel { get; set; }
        public string Area { get; set; }
        public string Wet { get; set; }
        public string Man { get; set; }
        public string Depth { get; set; }
        public string Stress { get; set; }
    }
}

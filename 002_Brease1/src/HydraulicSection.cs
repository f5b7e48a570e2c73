/*
 * One wetted piece of a cross section (overbank, main channel or velocity slice): its outline
 * points and the hydraulic results the chart's solve stores on it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Brease1
{
    public class HydraulicSection
    {
        public OverbankType Name { get; set; }
        public List<HydraulicSectionPoints> HData { get; set; } = new List<HydraulicSectionPoints>();
        public double Q { get; set; }
        public double Area { get; set; }
        public double Wet { get; set; }
        public double HydRad { get; set; }
        public double TopWid { get; set; }
        public double HydraulicDepth { get; set; }
        public double AveDepth { get; set; }
        public double ShearStress { get; set; }
        public double Velocity { get; set; }
        public double UnitDischarge { get; set; }
        public double Manning { get; set; }
        // Slice water surface and its right-hand boundary (station, ground elevation).
        public double Wsel { get; set; }
        public double EndSta { get; set; }
        public double EndEl { get; set; }
        public Color Color { get; set; } = Color.FromArgb(150, Color.DodgerBlue);
        public bool Visible { get; set; } = true;
    }
}

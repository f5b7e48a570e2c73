/*
 * Data holders for a hydraulic computation, with no logic of their own. A Hydraulics object groups
 * the Channel results, the hydraulic sections, the Manning roughness segments and the left and
 * right overbank limits. Rating rows pair depth, flow rate and water surface with a description.
 * Other code sets and reads these values.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Brease1
{
    public class HydraulicList : List<Hydraulics> { }

    public class Hydraulics
    {
        /// <summary>
        /// Channel, HydSections, NList and both overbanks are created with the object, so they are
        /// never null unless replaced.
        /// </summary>
        public Channel Channel { get; set; } = new Channel();

        public List<HydraulicSection> HydSections { get; set; } = new List<HydraulicSection>();

        public List<Manning> NList = new List<Manning>();

        public Overbank OLeft = new Overbank();
        public Overbank ORight = new Overbank();

    }

    public class Channel
    {
        public double Q { get; set; }
        public double Wsel { get; set; }
        public double Wet { get; set; }
        public double Area { get; set; }
        public double TopWid { get; set; }
        public double HydRad { get; set; }
        public double Froude { get; set; }
        public double Manning { get; set; }
        public bool Composite { get; set; }
        public double HydDepth { get; set; }
        public double CriticalDep { get; set; }
        public double AvgShearStress { get; set; }
        public double MaximumVelocity { get; set; }
        public double MaximumFlowDepth { get; set; }
        public double Slope { get; set; }
        public double Backwater { get; set; }
        public double Normalization { get; set; }
        /// <summary>
        /// UnitSystem is free text; the numeric members above carry no unit of their own.
        /// </summary>
        public string UnitSystem { get; set; }
    }

    public class HydraulicSectionPoints
    {
        public double Station { get; set; }
        public double Elevation { get; set; }
    }

    /// <summary>
    /// Roughness segment bounded by BegSta and EndSta, with an elevation at each end; Value and P
    /// are stored alongside.
    /// </summary>
    public class Manning
    {
        public double BegSta;
        public double EndSta;
        public double BegEl;
        public double EndEl;
        public double P;
        public double Value;
        /// <summary>
        /// Sienna at alpha 100 out of 255, so the fill is partly see-through; each instance also
        /// creates its own 13-point generic sans-serif Font.
        /// </summary>
        public Color Roughness = Color.FromArgb(100, Color.Sienna);
        public Font Font = new Font(FontFamily.GenericSansSerif, 13);
    }

    public class Overbank
    {
        public double BegSta;
        public double EndSta;
        public double EndElev;
        /// <summary>
        /// Overbanks start visible.
        /// </summary>
        public bool IsVisible = true;
    }

    public class HydraulicRating
    {
        public double Depth;
        public double FlowRate;
        public double Wsel;
        /// <summary>
        /// Description starts as empty text rather than null.
        /// </summary>
        public string Description = string.Empty;
    }

    public class HydraulicRatingList : List<HydraulicRating> { }




}

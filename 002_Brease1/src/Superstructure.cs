/*
 * The bridge deck as the Superstructure tab and the profile builder keep it: the depth type
 * ("Constant Structural Depth" or "Variable Structural Depth"), the constant depth, the bridge
 * begin and end stations, and the deck and soffit outlines rounded to whole points.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Brease1
{
    public class Superstructure
    {
        public string StructuralDepthType { get; set; }
        public double Thickness { get; set; }
        public double BeginBridge { get; set; }
        public double EndBridge { get; set; }
        public List<Point> DeckPoints { get; set; } = new List<Point>();
        public List<Point> SoffitPoints { get; set; } = new List<Point>();
    }
}

/*
 * Describes the superstructure: the bridge start and end, a thickness, deck and soffit profiles as
 * X/Y point lists, and named variable-depth templates. A template is itself a list of
 * distance/depth points carrying a name, so a VSDList is a list of point lists.
 */
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class ProfilePoint
    {
        public double X { get; set; }
        public double Y { get; set; }

        public ProfilePoint() { }
        public ProfilePoint(double x, double y) { X = x; Y = y; }
    }

    public class Superstructure
    {
        public string StructuralDepthType { get; set; }
        public double BeginBridge { get; set; }
        public double EndBridge { get; set; }
        public double Thickness { get; set; }
        public List<ProfilePoint> DeckProfile { get; set; } = new List<ProfilePoint>();
        public List<ProfilePoint> SoffitProfile { get; set; } = new List<ProfilePoint>();
        /// <summary>
        /// A separate list from BreaseProject.VsdTemplates; changing one does not change the other.
        /// </summary>
        public VSDList VariableDepthTemplates { get; set; } = new VSDList();
    }

    public class VSDList : List<VariableTemplate>
    {
        public VSDList()
        {
        }

        public VSDList(IEnumerable<VariableTemplate> collection)
            : base(collection)
        {
        }
    }

    /// <summary>
    /// The points are the list's own items, and NameOfVsd is the only extra data.
    /// </summary>
    public class VariableTemplate : List<VariablePts>
    {
        public string NameOfVsd { get; set; }

        public VariableTemplate()
        {
        }

        public VariableTemplate(string name)
        {
            NameOfVsd = name;
        }
    }

    public class VariablePts
    {
        public double Distance { get; set; }
        public double Depth { get; set; }

        public VariablePts()
        {
        }

        public VariablePts(double distance, double depth)
        {
            Distance = distance;
            Depth = depth;
        }
    }
}

/*
 * A scour case: its name, the hydraulic case it rests on, and its lists of degradation, abutment,
 * contraction and local pier scour records. Degradation and abutment records carry no data yet;
 * the project file writes only their section titles.
 */
using System.Collections.Generic;

namespace Brease1.Scour
{
    public class ScourModel
    {
        public string Name { get; set; }

        public string HydCase { get; set; }

        /// <summary>
        /// Lists start empty, so the project file reader can add records straight away.
        /// </summary>
        public List<DegradationScour> DegradationS { get; set; } = new List<DegradationScour>();

        public List<AbutmentScour> AbutmentS { get; set; } = new List<AbutmentScour>();

        public List<ContractionScour> ContractionS { get; set; } = new List<ContractionScour>();

        public List<LocalPierScour> LocalPierS { get; set; } = new List<LocalPierScour>();
    }

    public class DegradationScour
    {
    }

    public class AbutmentScour
    {
    }
}

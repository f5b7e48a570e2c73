using Brease1.Scour;
using System.Collections.Generic;
using static Brease1.FormGeneral;

namespace Brease1
{
    /// <summary>
    /// Groups substructure items, a chart, check box states and scour models. Only CheckStatus
    /// starts non-null.
    /// </summary>
    public class ScourData
    {
        public SubstructureItemsList SubstructureData { get; set; }
        public Chart HydChart { get; set; }
        public CheckboxStatus CheckStatus { get; set; } = new CheckboxStatus();
        public List<ScourModel> ScourModelList { get; set; }
    }
}

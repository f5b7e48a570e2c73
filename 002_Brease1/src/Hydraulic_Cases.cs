/*
 * Describes each hydraulic case to solve and the list that holds them. A case carries discharge
 * and water surface inputs, roughness given either as one value or as a list of segments, slope
 * and overbanks, plus an output block created with the case for its results.
 */
using System.Collections.Generic;

namespace Brease1
{
    public class HydraulicCases
    {
        public string Name { get; set; }
        public string XS { get; set; }
        public string Solve { get; set; }
        public double Q { get; set; }// discharge

        public double Wsel { get; set; } // wsel



        public string ManningType { get; set; }

        public double SingleManningValue { get; set; }
        /// <summary>
        /// Unlike the two overbanks and HydOut, this list starts as null until something assigns
        /// it.
        /// </summary>
        public List<Manning> MultipleManningValue { get; set; }
        public double Slope { get; set; }


        public string Overbanks { get; set; }
        public Overbank LeftOverbank { get; set; } = new Overbank();
        public Overbank RightOverbank { get; set; } = new Overbank();

        public double Normalization { get; set; }

        public double BackWater { get; set; }

        public HydraulicOutput HydOut { get; set; } = new HydraulicOutput();

        public int XsSplit { get; set; }
    }

    public class HydraulicCaseList : List<HydraulicCases> { }
}

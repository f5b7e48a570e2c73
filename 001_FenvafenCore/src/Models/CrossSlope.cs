/*
 * Models cross slopes as a base type with one slope value. The constant variant adds nothing, and
 * the varying variant adds a station and is kept in a list.
 */
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class CrossSlope
    {
        public double Slope { get; set; }
    }

    public class ConstantCrossSlope : CrossSlope
    {
    }

    public class VaryingCrossSlope : CrossSlope
    {
        public double Station { get; set; }

        public VaryingCrossSlope()
        {
        }

        public VaryingCrossSlope(double station, double slope)
        {
            Station = station;
            Slope = slope;
        }
    }

    public class VaryCrossSlopeList : List<VaryingCrossSlope>
    {
        public VaryCrossSlopeList()
        {
        }

        public VaryCrossSlopeList(IEnumerable<VaryingCrossSlope> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Swaps two entries in place. Equal indices return at once; an index out of range throws
        /// from the List indexer.
        /// </summary>
        internal void Swap(int indexA, int indexB)
        {
            if (indexA == indexB)
                return;

            var temp = this[indexA];
            this[indexA] = this[indexB];
            this[indexB] = temp;
        }
    }
}

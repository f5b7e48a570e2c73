using Brease1;
using System.Collections.Generic;

namespace Brease1
{
    // Created 5/15/2022 4:10:30 PM

    /// <summary>
    /// Represents a list of vertical curves.
    /// </summary>
    /// <seealso cref="System.Collections.Generic.List{T}">List{VerticalCurve}</seealso>
    public class VerticalCurveList : List<VerticalCurve>
    {
        /// <summary>
        /// Gets or sets the number of vertical curves in the list.
        /// </summary>
        public int Number { get; set; }
    }
}

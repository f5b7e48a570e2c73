/*
 * Carries one substructure's computed geometry. It holds inputs echoed from the item, the skew
 * shift, the three evaluation stations and the soffit elevation at each, plus any column top
 * elevation read with the item.
 */
namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Geometry result for a single substructure item:
    /// - eval stations for left/center/right (after cross-slope + skew shift)
    /// - soffit elevations at those stations
    /// - meta info (skew, column width, etc.)
    /// </summary>
    public sealed class SubstructureGeometryResult
    {
        public string? Name { get; set; }
        public double CenterStation { get; set; }
        public double SkewDegrees { get; set; }
        public double ColumnTopWidth { get; set; }

        /// <summary>
        /// Already added to all three evaluation stations; zero when the skew is 0 or blank.
        /// </summary>
        public double SkewShift { get; set; }

        // Evaluation stations (after skew shift)
        public double LeftEvaluationStation { get; set; }
        public double CenterEvaluationStation { get; set; }
        public double RightEvaluationStation { get; set; }

        // Computed soffit elevations at each line
        public double SoffitLeftElevation { get; set; }
        public double SoffitCenterElevation { get; set; }
        public double SoffitRightElevation { get; set; }

        // Column top elevation as imported, if any
        public double? ImportedColumnTopElevation { get; set; }
    }
}

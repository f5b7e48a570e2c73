/*
 * Enumerations for bridge scour inputs, where many members carry a Description attribute with
 * display text and a Value attribute with a numeric factor. Related enums share factors: both
 * debris shape enums give 0.21 for triangular and 0.79 for rectangular.
 */
using System;
using System.ComponentModel;

namespace Brease1.Scour
{
    public enum RiskDebrisShape
    {
        [Value(0.21)]
        Triangular,
        [Value(0.79)]
        Rectangular,
        /// <summary>
        /// Variable is the only debris shape with a zero factor, unlike the fixed shapes.
        /// </summary>
        [Value(0)]
        Variable,
    }

    /// <summary>
    /// Chooses which bed elevation is used, with readable names given through Description.
    /// </summary>
    public enum BedElevation
    {
        [Description("Thalweg")]
        Thalweg,
        [Description("Local Pier")]
        Local,
        [Description("User Defined")]
        User,
    }

    // Pier equation 
    public enum LocalPierEquation
    {
        [Description("CSU Equation")]
        CSU,
        [Description("Florida DOT Equation")]
        FloridaDOT,
        [Description("Coarse Bed Scour Equation")]
        CBS
    }

    // Distribution Type
    public enum TypeDistribution
    {
        /// <summary>
        /// Offers only the first three kinds of Distribution, without Normal or LogNormal.
        /// </summary>
        Constant,
        Uniform,
        Triangular
    }
    // Pier Type
    public enum PierType
    {
        [Description("Single Column")]
        Single,
        [Description("Pier Wall")]
        PierWall,
        [Description("Multiple Column")]
        Multiple
    }

    // Pier Shape
    public enum PierShape
    {
        /// <summary>
        /// Factors fall from square (1.1) through round (1.0) to sharp (0.9).
        /// </summary>
        [Description("Square Nose"), Value(1.1)]
        Square,
        [Description("Round Nose"), Value(1.0)]
        Round,
        [Description("Sharp Nose"), Value(0.9)]
        Sharp
    }

    // Debris Shape
    public enum DebrisShape
    {
        [Description("Triangular"), Value(0.21)]
        Triangular,
        [Description("Rectangular"), Value(0.79)]
        Rectangular,
    }

    // BedForms
    public enum BedForms
    {
        /// <summary>
        /// The first three bed forms share 1.1, and the factor rises to 1.2 for medium dunes and
        /// 1.3 for large dunes.
        /// </summary>
        [Description("Clear-Water Scour"), Value(1.1)]
        CWS, //Clear-water scour
        [Description("Plane bed and Antidune flow"), Value(1.1)]
        PBAF,//Plane bed and antidune flow
        [Description("Small Dunes"), Value(1.1)]
        SD,//Small Dunes
        [Description("Medium Dunes"), Value(1.2)]
        MD,//Medium Dunes
        [Description("Large Dunes"), Value(1.3)]
        LD //Large Dunes
    }
}

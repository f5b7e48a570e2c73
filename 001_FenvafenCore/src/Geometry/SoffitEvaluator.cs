namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Placeholder for reusable soffit depth evaluation helpers.
    /// </summary>
    internal class SoffitEvaluator
    {
    }
}

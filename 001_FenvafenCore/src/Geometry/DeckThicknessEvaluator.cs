namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Placeholder for reusable deck/soffit thickness evaluation helpers.
    /// </summary>
    internal class DeckThicknessEvaluator
    {
    }
}

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Placeholder for generic cross-section shared rendering helpers.
    /// </summary>
    internal class CrossSectionSvgRenderer
    {
    }
}

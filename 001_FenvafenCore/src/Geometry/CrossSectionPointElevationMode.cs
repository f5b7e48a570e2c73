namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Selects how the elevation of a cross-section point is obtained.
    /// </summary>
    public enum CrossSectionPointElevationMode
    {
        /// <summary>Decided by the section type.</summary>
        SectionTypeDefault = 0,

        /// <summary>Uses the directly entered elevation.</summary>
        DirectEnteredElevation = 1,

        /// <summary>Derives the elevation from the deck geometry.</summary>
        DeckBasedElevation = 2
    }
}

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
        DeckBasedElevation = 2,

        /// <summary>Same as DirectEnteredElevation: the entered value is the point's absolute elevation.</summary>
        AbsoluteElevation = DirectEnteredElevation,

        /// <summary>Same as DeckBasedElevation: built from the deck and the point's vertical distance below it.</summary>
        VerticalOffset = DeckBasedElevation
    }
}

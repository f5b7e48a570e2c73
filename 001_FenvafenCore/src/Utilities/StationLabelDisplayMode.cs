namespace Fenvafen.Core.Utilities
{
    /// <summary>
    /// Controls the GRAPHIC label format used by the Cross-Section page, separate from
    /// project import and table display formatting.
    /// </summary>
    public enum StationLabelDisplayMode
    {
        /// <summary>
        /// Shows the project station as whole feet/meters, matching the desktop's legacy
        /// graphic labels.
        /// </summary>
        WholeStationAxis,

        /// <summary>
        /// Shows a decimal station value when it is useful as a debugging/comparison aid.
        /// Avoid relying on this for normal desktop parity.
        /// </summary>
        DecimalStation
    }
}

/*
 * Holds the two switches that decide whether cross-section station and elevation checks run while
 * a project loads.
 */
namespace Fenvafen.Core.Readers
{
    public sealed class CbzLoadOptions
    {
        public bool ValidateCrossSectionStationElevation { get; set; }

        /// <summary>
        /// Implies validation runs.
        /// </summary>
        public bool StrictCrossSectionStationElevation { get; set; }

        /// <summary>
        /// True when either flag is set.
        /// </summary>
        internal bool ShouldValidateCrossSectionStationElevation =>
            ValidateCrossSectionStationElevation || StrictCrossSectionStationElevation;

        /// <summary>
        /// One shared instance with both flags false; its setters change it for every caller that
        /// uses Default.
        /// </summary>
        public static CbzLoadOptions Default { get; } = new CbzLoadOptions();
    }
}

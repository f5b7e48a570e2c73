/*
 * One cross-section point: its number, a reference to its source item, optional horizontal and
 * vertical distances, and the station and elevation both as text and as numbers.
 */
namespace Fenvafen.Core.Models
{
    public class XData
    {
        /// <summary>
        /// Section.RenumberPoints overwrites this with the point's 1-based position.
        /// </summary>
        public int Point { get; set; }
        public int FromItem { get; set; }
        public string FromItemNumber { get; set; }
        public double? HDist { get; set; }
        public double? VDist { get; set; }
        public bool VAdjustment { get; set; }
        public string Description { get; set; }
        public string StationString { get; set; }
        public string ElevationString { get; set; }
        public double Station { get; set; }
        public double Elevation { get; set; }
    }
}

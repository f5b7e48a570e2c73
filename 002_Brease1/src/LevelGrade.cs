using Brease1;
using System.Windows.Forms;

namespace Brease1
{
    // Created 5/15/2022 3:40:35 PM

    /// <summary>
    /// Represents a level grade.
    /// </summary>
    public class LevelGrade : VerticalAlignment
    {
        /// <summary>
        /// Gets or sets the elevation of the level grade.
        /// </summary>
        public double Elevation { get; set; }
    }
}

/*
 * FormGeneral's project lists and reader state: the project's boring logs and the cursor the LOTB
 * table reader keeps across lines, the read error messages and cross-section field issues of the
 * last load, the elevation fallback messages, the last BreaseProject built from the form, and the
 * finite-number test.
 */
using System.Collections.Generic;
using Fenvafen.Core.Validation;

namespace Brease1
{
    public partial class FormGeneral
    {
        /// <summary>
        /// The project's boring logs; FormLOTB edits this list and the cbz file saves it.
        /// </summary>
        public List<LotbLog> ProjectLotbs { get; } = new List<LotbLog>();

        // LOTB table reader: the log the rows belong to, whether rows are expected, and how many.
        private int _currentLotbIdx = -1;
        private bool _inLotbTable;
        private int _tableExpectedRows;
        private int _tableRowsRead;

        /// <summary>
        /// Every read error reported while loading, in the order met.
        /// </summary>
        public List<string> ReadErrorMessages { get; } = new List<string>();

        private IReadOnlyList<CbzCrossSectionStationElevationValidationResult> _crossSectionStationElevationReadIssues =
            new List<CbzCrossSectionStationElevationValidationResult>();

        private readonly List<string> _elevationFallbackHitMessages = new List<string>();

        /// <summary>
        /// The project that ToBreaseProject built last.
        /// </summary>
        public Fenvafen.Core.Models.BreaseProject CurrentProject { get; private set; }

        private static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
    }
}

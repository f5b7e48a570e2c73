/*
 * Reports the outcome of loading a project: either a project or a fatal exception, plus any
 * cross-section station/elevation issues found along the way. The private constructor is reached
 * only through Success and Failure, which guard their key argument. Both paths turn a null issue
 * list into an empty array, so callers can iterate issues without a null check.
 */
using System;
using System.Collections.Generic;
using Fenvafen.Core.Models;
using Fenvafen.Core.Validation;

namespace Fenvafen.Core.Readers
{
    public sealed class CbzLoadResult
    {
        private CbzLoadResult(
            BreaseProject project,
            IReadOnlyList<CbzCrossSectionStationElevationValidationResult> crossSectionStationElevationIssues,
            Exception fatalException)
        {
            Project = project;
            CrossSectionStationElevationIssues = crossSectionStationElevationIssues
                                                 ?? Array.Empty<CbzCrossSectionStationElevationValidationResult>();
            FatalException = fatalException;
        }

        /// <summary>
        /// Needs both conditions; a result built by Failure always has a null Project, so this is
        /// false for it.
        /// </summary>
        public bool Succeeded => FatalException == null && Project != null;

        public BreaseProject Project { get; }

        /// <summary>Rows that failed station/elevation checks (empty when none were supplied).</summary>
        public IReadOnlyList<CbzCrossSectionStationElevationValidationResult> CrossSectionStationElevationIssues { get; }

        public Exception FatalException { get; }

        /// <summary>
        /// Null on success, because FatalException is null there.
        /// </summary>
        public string ErrorMessage => FatalException?.Message;

        public static CbzLoadResult Success(
            BreaseProject project,
            IReadOnlyList<CbzCrossSectionStationElevationValidationResult> crossSectionStationElevationIssues)
        {
            // Refusing null keeps Succeeded true for every Success result.
            if (project == null) throw new ArgumentNullException(nameof(project));
            return new CbzLoadResult(project, crossSectionStationElevationIssues, fatalException: null);
        }

        public static CbzLoadResult Failure(
            Exception fatalException,
            IReadOnlyList<CbzCrossSectionStationElevationValidationResult> crossSectionStationElevationIssues = null)
        {
            if (fatalException == null) throw new ArgumentNullException(nameof(fatalException));
            // Issues found before the failure are kept, so a caller can still show them.
            return new CbzLoadResult(null, crossSectionStationElevationIssues, fatalException);
        }
    }
}

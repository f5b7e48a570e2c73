/*
 * An exception that carries the cross-section station/elevation issues beside its message, so code
 * that catches it can list each failing row. A null list becomes an empty array.
 */
using System;
using System.Collections.Generic;
using Fenvafen.Core.Validation;

namespace Fenvafen.Core.Readers
{
    /// <summary>
    /// Deriving from InvalidOperationException means handlers for that type also catch this one.
    /// </summary>
    public sealed class CbzLoadValidationException : InvalidOperationException
    {
        public CbzLoadValidationException(
            string message,
            IReadOnlyList<CbzCrossSectionStationElevationValidationResult> crossSectionStationElevationIssues)
            : base(message)
        {
            CrossSectionStationElevationIssues = crossSectionStationElevationIssues ?? Array.Empty<CbzCrossSectionStationElevationValidationResult>();
        }

        public IReadOnlyList<CbzCrossSectionStationElevationValidationResult> CrossSectionStationElevationIssues { get; }
    }
}

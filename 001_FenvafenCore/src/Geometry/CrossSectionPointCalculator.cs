/*
 * Computes the station and elevation of one cross-section point relative to a substructure. The
 * result is a copy of the point with numeric and formatted values filled in. Calculate runs
 * CalculateStation first and passes its two-decimal result into CalculateElevation, so alignment
 * and cross slope are read at the rounded station. The station is built from the substructure
 * station, a skew term, the point's horizontal distance and an optional column-face offset. The
 * elevation is either the entered value or is built from alignment, cross slope and section
 * offsets. The class holds no state.
 */
using System;
using System.Globalization;
using Fenvafen.Core.Models;
using Fenvafen.Core.Utilities;

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Ports the iOS/Desktop cross-section station and elevation formulas without
    /// touching any WPF dialogs or interactive editing state.
    /// </summary>
    public static class CrossSectionPointCalculator
    {
        public static XData Calculate(
            Section section,
            XData point,
            SubstructureItem substructure,
            VerticalAlignmentList? verticalAlignment,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizontalDistance,
            double? directElevation = null,
            CrossSectionPointElevationMode elevationMode = CrossSectionPointElevationMode.SectionTypeDefault,
            bool varyingSlopesAreRatios = false)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));
            if (point == null)
                throw new ArgumentNullException(nameof(point));
            if (substructure == null)
                throw new ArgumentNullException(nameof(substructure));

            // Working on a copy leaves the caller's point unchanged; only Station, Elevation and
            // their strings differ from the input.
            var result = CopyPoint(point);
            double station = CalculateStation(
                section,
                point,
                substructure,
                crossSlopeHorizontalDistance);
            double elevation = CalculateElevation(
                section,
                point,
                station,
                verticalAlignment,
                constantCrossSlope,
                varyingCrossSlopes,
                crossSlopeHorizontalDistance,
                directElevation,
                elevationMode,
                varyingSlopesAreRatios);

            result.Station = station;
            result.Elevation = elevation;
            result.StationString = Stationing.ToString(station, 2);
            // Elevation text always has two decimals and a period separator, whatever the current
            // culture.
            result.ElevationString = elevation.ToString("F2", CultureInfo.InvariantCulture);
            return result;
        }

        public static double CalculateStation(
            Section section,
            XData point,
            SubstructureItem substructure,
            double crossSlopeHorizontalDistance)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));
            if (point == null)
                throw new ArgumentNullException(nameof(point));
            if (substructure == null)
                throw new ArgumentNullException(nameof(substructure));

            // Prefers the numeric Station, falls back to parsing StationString, and uses 0 when
            // neither gives a value.
            double substructureStation = GetSubstructureStation(substructure);
            double horizontalDistance = point.HDist ?? 0.0;
            // A blank or unparsable skew counts as 0, which removes the skew term below.
            double skew = ParseDoubleOrZero(substructure.BridgeSkew);
            double faceOffset = 0.0;

            // With RefFace the distance is taken from the column face, so half the column bottom
            // width is added on the point's side. A point at zero distance gets no face offset.
            if (section.RefFace)
            {
                double columnBottomWidth = ParseDoubleOrZero(substructure.ColumnBottomWidth);
                if (horizontalDistance > 0)
                {
                    faceOffset = columnBottomWidth / 2.0;
                }
                else if (horizontalDistance < 0)
                {
                    faceOffset = -columnBottomWidth / 2.0;
                }
            }

            // The factor converts the skew in degrees to radians. Example: station 1000, skew 30,
            // cross-slope distance 10, HDist 3 and RefFace with bottom width 4 give 1000 + 5.77 +
            // 3 + 2 = 1010.77.
            double station = substructureStation
                             + Math.Tan(0.017453292519943295 * skew) * crossSlopeHorizontalDistance
                             + horizontalDistance
                             + faceOffset;

            // Rounding here means every station-dependent value in CalculateElevation is evaluated
            // at the rounded station when called through Calculate.
            return Math.Round(station, 2);
        }

        public static double CalculateElevation(
            Section section,
            XData point,
            double roundedStation,
            VerticalAlignmentList? verticalAlignment,
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double crossSlopeHorizontalDistance,
            double? directElevation = null,
            CrossSectionPointElevationMode elevationMode = CrossSectionPointElevationMode.SectionTypeDefault,
            bool varyingSlopesAreRatios = false)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));
            if (point == null)
                throw new ArgumentNullException(nameof(point));

            // Direct elevation ignores alignment, slope and all offsets; an explicit
            // directElevation takes precedence over the point's stored Elevation.
            if (UsesDirectElevation(section, elevationMode))
                return directElevation ?? point.Elevation;

            double pointElevation = point.VDist ?? 0.0;
            // The point's flag only switches the section's VertAdjustment on or off; the amount
            // belongs to the section.
            double vertAdjustment = point.VAdjustment ? section.VertAdjustment : 0.0;

            // A constant vertical reference replaces alignment and cross slope entirely. A missing
            // reference elevation counts as 0, leaving only the negated adjustment and VDist.
            if (section.RefConstantVertical)
                return (section.RefConstantVerticalElevation ?? 0.0) - vertAdjustment - pointElevation;

            // A null alignment becomes an empty list, which the evaluator maps to elevation 0
            // instead of throwing.
            double centerline = VerticalAlignmentEvaluator.GetCenterLineElevation(
                verticalAlignment ?? new VerticalAlignmentList(),
                roundedStation);
            // A constant cross slope comes back unchanged on both paths. The flag only decides
            // whether varying slopes go through percent normalisation before interpolation.
            double slope = varyingSlopesAreRatios
                ? CrossSlopeEvaluator.GetSlope(constantCrossSlope, varyingCrossSlopes, roundedStation)
                : GetDesktopCrossSlope(constantCrossSlope, varyingCrossSlopes, roundedStation);

            return centerline
                   + slope * crossSlopeHorizontalDistance
                   + section.VertOffset
                   - vertAdjustment
                   - pointElevation;
        }

        /// <summary>
        /// An explicit mode always decides. Only SectionTypeDefault looks at the section type, and
        /// the two type names must match exactly, including case.
        /// </summary>
        private static bool UsesDirectElevation(Section section, CrossSectionPointElevationMode elevationMode)
        {
            if (elevationMode == CrossSectionPointElevationMode.DirectEnteredElevation)
                return true;
            if (elevationMode == CrossSectionPointElevationMode.DeckBasedElevation)
                return false;

            return string.Equals(section.Type, "Engineering Plans", StringComparison.Ordinal)
                   || string.Equals(section.Type, "Engineering Survey", StringComparison.Ordinal);
        }

        private static double GetDesktopCrossSlope(
            ConstantCrossSlope? constantCrossSlope,
            VaryCrossSlopeList? varyingCrossSlopes,
            double station)
        {
            // A constant slope bypasses normalisation; a null varying list makes the evaluator
            // return 0.
            if (constantCrossSlope != null)
                return constantCrossSlope.Slope;
            if (varyingCrossSlopes == null)
                return CrossSlopeEvaluator.GetSlope(null, null, station);

            // A new list is built so the caller's varying slopes keep their values; each slope
            // passes through NormalizeSlopePercentIfNeeded before interpolation.
            var normalized = new VaryCrossSlopeList();
            foreach (var point in varyingCrossSlopes)
            {
                normalized.Add(new VaryingCrossSlope
                {
                    Station = point.Station,
                    Slope = CrossSlopeNormalization.NormalizeSlopePercentIfNeeded(point.Slope)
                });
            }

            return CrossSlopeEvaluator.GetSlope(null, normalized, station);
        }

        private static double GetSubstructureStation(SubstructureItem substructure)
        {
            if (substructure.Station.HasValue)
                return substructure.Station.Value;
            if (Stationing.TryParse(substructure.StationString, out double parsed))
                return parsed;
            return 0.0;
        }

        /// <summary>
        /// Tries the current culture before the invariant culture, so text valid in both is read
        /// the current-culture way; blank or unparsable text gives 0.
        /// </summary>
        private static double ParseDoubleOrZero(string? value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return 0.0;
            if (double.TryParse(
                value,
                NumberStyles.Float,
                CultureInfo.CurrentCulture,
                out double parsed))
            {
                return parsed;
            }
            if (double.TryParse(
                value,
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out parsed))
            {
                return parsed;
            }
            return 0.0;
        }

        /// <summary>
        /// Only the members listed here are carried over, so any XData member not named keeps its
        /// default in the copy.
        /// </summary>
        private static XData CopyPoint(XData point)
        {
            return new XData
            {
                Point = point.Point,
                FromItem = point.FromItem,
                FromItemNumber = point.FromItemNumber,
                HDist = point.HDist,
                VDist = point.VDist,
                VAdjustment = point.VAdjustment,
                Description = point.Description,
                Station = point.Station,
                StationString = point.StationString,
                Elevation = point.Elevation,
                ElevationString = point.ElevationString
            };
        }
    }
}

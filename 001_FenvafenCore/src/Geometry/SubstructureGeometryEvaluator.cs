/*
 * Computes three evaluation stations across one substructure's column top and the soffit elevation
 * at each. It returns them, with the inputs, in a SubstructureGeometryResult. All three stations
 * are shifted by the same skew amount, the project's cross-slope horizontal distance times
 * tan(skew). Soffits come from DeckElevationEvaluator with the project's alignment and cross
 * slopes. Depth comes from the variable depth template named in VsdLeft or VsdRight, looked up by
 * distance from the support station, or from the project's constant structural depth when no
 * template applies.
 */
using System;
using System.Linq;
using Fenvafen.Core.Models;
using Fenvafen.Core.Utilities;

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Computes per-substructure geometry for the substructure editor:
    /// skew shift and soffit elevations at left, center, and right support lines.
    /// </summary>
    public static class SubstructureGeometryEvaluator
    {
        /// <summary>
        /// Computes skew and soffit elevations for a single substructure item
        /// using the current project's vertical alignment, cross slopes, and
        /// variable sectional depth (VSD) templates.
        /// </summary>
        public static SubstructureGeometryResult Compute(
            BreaseProject project,
            SubstructureItem sub)
        {
            if (project == null) throw new ArgumentNullException(nameof(project));
            if (sub == null) throw new ArgumentNullException(nameof(sub));

            // A missing support station counts as 0 here, while the template lookups below fall
            // back to the evaluation station instead.
            double centerStation = sub.Station ?? 0.0;
            double skew = ParseDoubleOrZero(sub.BridgeSkew);
            // Only the column top width sets the spacing of the left and right lines.
            double columnTopWidth = ParseDoubleOrZero(sub.ColumnTopWidth);

            // Station offset caused by skew (betablk = atan(0) => 0)
            double delta = SkewEvaluator.GetSkewStationShift(
                project.CrossSlopeHorizontalDistance,
                skew);

            // Example: station 1200, top width 4 and shift 5.77 give 1203.77, 1205.77 and 1207.77.
            double leftStation = centerStation - columnTopWidth / 2.0 + delta;
            double centerEvalStation = centerStation + delta;
            double rightStation = centerStation + columnTopWidth / 2.0 + delta;

            // Soffit elevations at each line, using same VSD logic as the
            // substructure editor's RecalculateSoffit.
            double soffitLeft = ComputeSoffitAtStation(project, sub, leftStation, sub.VsdLeft);
            // Left and right each use their own template, while the centre line combines both.
            double soffitCenter = ComputeSoffitAtSupportCenter(project, sub, centerEvalStation);
            double soffitRight = ComputeSoffitAtStation(project, sub, rightStation, sub.VsdRight);

            var result = new SubstructureGeometryResult
            {
                Name = sub.Name,
                CenterStation = centerStation,
                SkewDegrees = skew,
                ColumnTopWidth = columnTopWidth,

                SkewShift = delta,

                LeftEvaluationStation = leftStation,
                CenterEvaluationStation = centerEvalStation,
                RightEvaluationStation = rightStation,

                SoffitLeftElevation = soffitLeft,
                SoffitCenterElevation = soffitCenter,
                SoffitRightElevation = soffitRight,

                // If ColumnTopElevation was imported from CBZ, we can show it too.
                ImportedColumnTopElevation = sub.ColumnTopElevation
            };

            return result;
        }

        /// <summary>
        /// Computes a soffit elevation at a specific station using either
        /// variable templates (left/right) or constant depth as a fallback.
        /// </summary>
        private static double ComputeSoffitAtStation(
            BreaseProject project,
            SubstructureItem sub,
            double station,
            string? vsdName)
        {
            // A missing alignment becomes an empty list, giving a centre line of 0 rather than an
            // exception.
            var va = project.VerticalAlignment ?? new VerticalAlignmentList();

            // Try to find the matching variable template
            var template = FindTemplate(project, vsdName);

            // An empty template counts as none. Depth is looked up by distance from the support
            // station, so the skew shift is part of that distance. With no support station the
            // distance is 0, and the first template depth applies.
            if (template != null && template.Count > 0)
            {
                // Use template-based depth + cross-slope logic
                return DeckElevationEvaluator.GetSoffitElevation(
                    va,
                    project.ConstantCrossSlope,
                    project.VaryingCrossSlopes,
                    project.CrossSlopeHorizontalDistance,
                    station,
                    s => GetDepthFromTemplate(
                        template,
                        s,
                        sub.Station ?? station));
            }

            // Fallback: constant depth for the whole project
            double depth = project.ConstantStructuralDepth ?? 0.0;
            // Without a usable template, the project's constant depth applies; if that is missing
            // too, depth is 0 and the soffit equals the edge elevation.
            return DeckElevationEvaluator.GetSoffitElevation(
                va,
                project.ConstantCrossSlope,
                project.VaryingCrossSlopes,
                project.CrossSlopeHorizontalDistance,
                station,
                depth);
        }

        private static VariableTemplate? FindTemplate(BreaseProject project, string? vsdName)
        {
            // Null, blank or "None" in any letter case means no template. Otherwise the first
            // template whose trimmed name matches, ignoring case, is returned.
            if (vsdName == null)
                return null;

            string name = vsdName.Trim();
            if (name.Length == 0)
                return null;

            if (name.Equals("None", StringComparison.OrdinalIgnoreCase))
                return null;

            var vsdList = project.VsdTemplates;
            if (vsdList == null)
                return null;

            return vsdList.FirstOrDefault(t =>
                string.Equals(t.NameOfVsd?.Trim(), name, StringComparison.OrdinalIgnoreCase));
        }

        private static double GetDepthFromTemplate(
            VariableTemplate template,
            double evalStation,
            double itemCenterStation)
        {
            // Works on a sorted copy, so the template's stored order does not matter; an empty
            // template gives depth 0.
            var ordered = template.OrderBy(p => p.Distance).ToList();
            if (ordered.Count == 0)
                return 0.0;

            // Use absolute distance from the item center
            double dist = Math.Abs(evalStation - itemCenterStation);

            // Outside bounds → clamp to nearest point
            if (dist <= ordered[0].Distance)
                return ordered[0].Depth;
            if (dist >= ordered[^1].Distance)
                return ordered[^1].Depth;

            // Linear interpolation between neighbors
            for (int i = 0; i < ordered.Count - 1; i++)
            {
                var p1 = ordered[i];
                var p2 = ordered[i + 1];

                if (dist >= p1.Distance && dist <= p2.Distance)
                {
                    double diff = p2.Distance - p1.Distance;
                    // Two points at the same distance return the first one's depth instead of
                    // dividing by zero.
                    if (Math.Abs(diff) < 1e-12)
                        return p1.Depth;

                    // Example: points (0, 1.5) and (10, 2.5) at distance 3.77 give t = 0.377 and
                    // depth 1.877.
                    double t = (dist - p1.Distance) / diff;
                    return p1.Depth + t * (p2.Depth - p1.Depth);
                }
            }

            // fallback (shouldn't normally hit)
            return ordered[^1].Depth;
        }

        private static double ParseDoubleOrZero(string? text)
        {
            return NumericParsing.ParseDoubleOrZeroInvariantAllowThousands(text);
        }

        private static double ComputeSoffitAtSupportCenter(
            BreaseProject project,
            SubstructureItem sub,
            double station)
        {
            var va = project.VerticalAlignment ?? new VerticalAlignmentList();

            var templateLeft = FindTemplate(project, sub.VsdLeft);
            var templateRight = FindTemplate(project, sub.VsdRight);

            double? depthLeft = null;
            double? depthRight = null;

            // Without a support station the distance is measured from the evaluated station
            // itself, so it is 0.
            double itemCenterStation = sub.Station ?? station;

            if (templateLeft != null && templateLeft.Count > 0)
                depthLeft = GetDepthFromTemplate(templateLeft, station, itemCenterStation);

            if (templateRight != null && templateRight.Count > 0)
                depthRight = GetDepthFromTemplate(templateRight, station, itemCenterStation);

            double depth;

            if (depthLeft.HasValue && depthRight.HasValue)
            {
                // With both templates the larger depth wins, which gives the lower soffit.
                depth = Math.Max(depthLeft.Value, depthRight.Value);
            }
            else if (depthLeft.HasValue)
            {
                depth = depthLeft.Value;
            }
            else if (depthRight.HasValue)
            {
                depth = depthRight.Value;
            }
            else
            {
                // With neither template the project's constant depth is used, or 0 when it has
                // none.
                depth = project.ConstantStructuralDepth ?? 0.0;
            }

            return DeckElevationEvaluator.GetSoffitElevation(
                va,
                project.ConstantCrossSlope,
                project.VaryingCrossSlopes,
                project.CrossSlopeHorizontalDistance,
                station,
                depth);
        }
    }
}

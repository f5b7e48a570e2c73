/*
 * Turns a bridge project into an SVG side profile in two stages: it builds an immutable render
 * model, then writes SVG elements from it in a fixed paint order. BuildRenderModel keeps the
 * substructures that have a station and sorts them by computed center station. It samples deck-top
 * and soffit elevations between the first and last of them, pads the station and elevation ranges,
 * and fixes a PlotScale that maps both into pixels. Every drawing step reads only the model's
 * MapX, MapY and memoized geometry lookup, so all shapes share one coordinate frame.
 * Variable-depth templates feed both the sampled soffit and separate window polylines, while cross
 * sections and a draft point list become marker overlays.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fenvafen.Core.Models;
using Fenvafen.Core.Utilities;

namespace Fenvafen.Core.Geometry
{
    /// <summary>
    /// Generates a plain SVG string for the widget preview panel.
    /// </summary>
    public static class BridgeProfileSvgRenderer
    {
        // -------------------------------------------------------------------------
        // Constants
        // -------------------------------------------------------------------------

        private const double SvgWidth = 1200;
        /// <summary>
        /// Canvas height in pixels. Together with the width above it is also written as the
        /// viewBox, so every coordinate produced below is in these units.
        /// </summary>
        private const double SvgHeight = 500;
        /// <summary>
        /// The padding leaves room for the axis labels and titles. The plot area is 1110 by 415
        /// pixels: 1200 minus 60 minus 30 wide, and 500 minus 30 minus 55 high.
        /// </summary>
        private const double PadLeft = 60;
        private const double PadRight = 30;
        private const double PadTop = 30;
        private const double PadBottom = 55;

        /// <summary>
        /// Elevation gridline spacing in drawing units. The elevation range is snapped outward to
        /// multiples of it, so the top and bottom gridlines sit exactly on the frame.
        /// </summary>
        private const double YGridStep = 5.0;
        /// <summary>
        /// Tolerance for treating stations or elevations as equal. It prevents zero-width ranges
        /// and keeps breakpoints that land a hair outside the deck span.
        /// </summary>
        private const double Epsilon = 1e-9;
        /// <summary>
        /// Number of equal intervals across the deck span. It gives 401 evenly spaced stations,
        /// both ends included, before template breakpoints are merged in.
        /// </summary>
        private const int ProfileSampleCount = 400;


        // -------------------------------------------------------------------------
        // Public entry point
        // -------------------------------------------------------------------------

        public static string Render(
            BreaseProject project,
            Func<Section, bool>? isSectionVisible = null,
            List<XData>? draftPoints = null)
        {
            // A null project returns an HTML message div instead of SVG, so callers receive one of
            // two kinds of markup.
            if (project == null)
            {
                return EmptyMessage("No project loaded.");
            }

            // All geometry and pixel mapping are resolved here. The render methods below only read
            // the model and never recompute scales.
            var model = BuildRenderModel(project, isSectionVisible, draftPoints);

            // A model that carries a message has no usable geometry, and its geometry lookup
            // throws, so none of the drawing steps may run for it.
            if (model.EmptyMessage != null)
            {
                return EmptyMessage(model.EmptyMessage);
            }

            var svg = new SvgBuilder();

            svg.BeginSvg(SvgWidth, SvgHeight, "Bridge profile");

            // Order matters because later SVG elements paint over earlier ones. The grid sits
            // under the deck, the deck fill sits under the soffit and end lines, substructures
            // cover the deck, and overlays and axis titles end on top.
            RenderFrame(svg, model);
            RenderGrid(svg, model);
            RenderDeck(svg, model);
            RenderSoffit(svg, model);
            RenderDeckEnds(svg, model);
            RenderSubstructures(svg, model);
            RenderHistoricalSections(svg, model);
            RenderDraftOverlay(svg, model);
            RenderAxes(svg, model);

            svg.EndSvg();

            return svg.Build();
        }

        /// <summary>
        /// Gives callers the same per-index styling the cross-section overlays use. The index is a
        /// section's position in the project's full cross-section list, with skipped and hidden
        /// entries still counted, so a list entry can be colored to match its plotted line.
        /// </summary>
        public static string GetSeriesColor(int index)
        {
            var symbol = CrossSectionOverlaySymbolProvider.GetSymbol(index);
            return symbol.Color;
        }
        public static string GetSeriesSymbol(int index)
        {
            var symbol = CrossSectionOverlaySymbolProvider.GetSymbol(index);
            return symbol.Symbol;
        }


        // -------------------------------------------------------------------------
        // Model building
        // -------------------------------------------------------------------------

        private static RenderModel BuildRenderModel(
            BreaseProject project,
            Func<Section, bool>? isSectionVisible,
            List<XData>? draftPoints)
        {
            // The substructures set the horizontal extent of the whole drawing, so without them
            // there is nothing to scale against.
            if (project.Substructures == null || project.Substructures.Count == 0)
            {
                return RenderModel.Empty(project, "No substructures to draw.");
            }

            // Only items with a station take part. The rest are left out of every later step,
            // including the elevation range and the labels.
            var subs = project.Substructures
                .Where(s => s.Station.HasValue)
                .ToList();

            if (subs.Count == 0)
            {
                return RenderModel.Empty(project, "No substructure stations available.");
            }

            // Memoizes geometry per substructure, so SubstructureGeometryEvaluator.Compute runs
            // once per key even though sorting, range finding, sampling and drawing all ask for it
            // repeatedly. The local function is stored in the model and RenderSubstructures reuses
            // it.
            var geomCache = new Dictionary<SubstructureItem, SubstructureGeometryResult>();

            SubstructureGeometryResult GetSubGeom(SubstructureItem sub)
            {
                if (!geomCache.TryGetValue(sub, out var g))
                {
                    g = SubstructureGeometryEvaluator.Compute(project, sub);
                    geomCache[sub] = g;
                }
                return g;
            }

            // Sorting uses the computed center evaluation station, not the raw Station value, so
            // the first and last items are the outermost ones on the plotted axis.
            var sortedSubs = subs.OrderBy(s => GetSubGeom(s).CenterEvaluationStation).ToList();
            var firstSub = sortedSubs.First();
            var lastSub = sortedSubs.Last();
            var alignments = project.VerticalAlignment ?? new VerticalAlignmentList();

            var lengthUnit = GetLengthUnitLabel(project.UnitSystem);

            // Plot area inside the padding, which is 1110 by 415 pixels for the constants above.
            const double plotWidth = SvgWidth - PadLeft - PadRight;
            const double plotHeight = SvgHeight - PadTop - PadBottom;

            // The horizontal range spans the substructure centers, padded on each side by 5% or at
            // least 10 units. For example, centers at 1000 and 1400 give a range of 400, a pad of
            // 20 and an axis from 980 to 1420.
            var staData = sortedSubs.Min(s => GetSubGeom(s).CenterEvaluationStation);
            var staMax = sortedSubs.Max(s => GetSubGeom(s).CenterEvaluationStation);
            var staRange = staMax - staData;
            // A single substructure gives a zero range. Forcing 1.0 keeps the grid choice finite,
            // and the pad then falls back to its 10-unit minimum.
            if (Math.Abs(staRange) < Epsilon) staRange = 1.0;

            var pad = Math.Max(10.0, staRange * 0.05);
            staData -= pad;
            staMax += pad;
            // Guards the padded range once more, because PlotScale divides by it.
            if (Math.Abs(staMax - staData) < Epsilon) staMax = staData + 1.0;

            // The spacing is chosen from the unpadded range. Start and end are then snapped inward
            // to multiples of it, so every labelled line lies inside the padded axis. In the 980
            // to 1420 example a spacing of 50 gives lines from 1000 through 1400.
            var stationGrid = ChooseStationGrid(staRange);
            var stationGridStart = Math.Ceiling(staData / stationGrid) * stationGrid;
            var stationGridEnd = Math.Floor(staMax / stationGrid) * stationGrid;

            var firstGeom = GetSubGeom(firstSub);
            var lastGeom = GetSubGeom(lastSub);
            // The deck runs between the first and last substructure centers. With only one
            // substructure it gets a nominal length of 1, so sampling has a non-empty interval.
            var deckStaStart = firstGeom.CenterEvaluationStation;
            var deckStaEnd = lastGeom.CenterEvaluationStation;
            if (deckStaEnd <= deckStaStart) deckStaEnd = deckStaStart + 1.0;

            var sampled = BuildSampledProfile(project, sortedSubs, alignments, GetSubGeom, deckStaStart, deckStaEnd);
            if (sampled.Count == 0)
            {
                return RenderModel.Empty(project, "No profile data could be generated.");
            }

            // The vertical range must cover the deck, the soffit and every known foundation
            // elevation, so deep piles enlarge the plot. The padding is 8% of the span but at
            // least 2 units; for example, 90 to 140 becomes 86 to 144.
            var yValues = CollectElevations(sampled, sortedSubs, GetSubGeom);
            var eMin = yValues.Min();
            var eMax = yValues.Max();
            var ePad = Math.Max(2.0, (eMax - eMin) * 0.08);
            eMin -= ePad;
            eMax += ePad;
            if (Math.Abs(eMax - eMin) < Epsilon) eMax = eMin + 1.0;

            // The elevation limits snap outward to the 5-unit grid, so 86 to 144 becomes 85 to 145
            // and the frame's top and bottom edges coincide with gridlines.
            var yMinGrid = Math.Floor(eMin / YGridStep) * YGridStep;
            var yMaxGrid = Math.Ceiling(eMax / YGridStep) * YGridStep;
            if (Math.Abs(yMaxGrid - yMinGrid) < Epsilon) yMaxGrid = yMinGrid + YGridStep;

            // The two axes scale independently, so a horizontal unit and a vertical unit usually
            // have different pixel lengths. pxPerFtX converts horizontal sizes, such as column,
            // footing and pile widths, into pixels.
            var scale = new PlotScale(staData, staMax, yMinGrid, yMaxGrid, plotWidth, plotHeight);
            var pxPerFtX = scale.PxPerFtX;

            // The sampled list is in ascending station order, so these two entries are the deck's
            // ends.
            var first = sampled.First();
            var last = sampled.Last();
            var firstSubCenterSta = GetSubGeom(firstSub).CenterEvaluationStation;
            var lastSubCenterSta = GetSubGeom(lastSub).CenterEvaluationStation;

            // The deck outline extends past the end substructure centers by half of their outer
            // width: the footing width when a footing exists, otherwise the column width. The deck
            // therefore covers the end supports. For example, a 14 px footing moves xStart 7 px
            // left of the first center.
            var c0X = scale.MapX(firstSubCenterSta);
            var c1X = scale.MapX(lastSubCenterSta);
            var end0WidthPx = GetEndOuterWidthPx(firstSub, pxPerFtX);
            var end1WidthPx = GetEndOuterWidthPx(lastSub, pxPerFtX);
            var xStart = c0X - end0WidthPx / 2.0;
            var xEnd = c1X + end1WidthPx / 2.0;

            // The end extensions reuse the first and last sampled elevations, so the deck is drawn
            // level from the outermost sample out to each edge.
            var yDeckStart = scale.MapY(first.deckTop);
            var ySoffitStart = scale.MapY(first.soffit);
            var yDeckEnd = scale.MapY(last.deckTop);
            var ySoffitEnd = scale.MapY(last.soffit);

            var deckShape = BuildDeckShape(
                sampled,
                scale.MapX, scale.MapY,
                xStart, xEnd,
                yDeckStart, yDeckEnd,
                ySoffitStart, ySoffitEnd);

            // Windows mark the station spans governed by a variable-depth template. The plain
            // soffit line is split around them so it does not duplicate the template polylines
            // drawn later.
            var windows = BuildVsdWindows(project, sortedSubs, GetSubGeom);
            var outsideSegments = SplitSampledOutsideWindows(sampled, windows);

            // Overlays are mapped with the same scale as the deck. No clipping is applied, so
            // points outside the padded ranges plot beyond the frame.
            var sectionOverlays = BuildHistoricalSectionOverlays(
                project,
                isSectionVisible,
                scale.MapX,
                scale.MapY);

            var draftOverlay = BuildDraftOverlay(
                draftPoints,
                scale.MapX,
                scale.MapY);

            return new RenderModel(
                project: project,
                alignments: alignments,
                substructures: sortedSubs,
                getGeometry: GetSubGeom,
                lengthUnit: lengthUnit,
                plotWidth: plotWidth,
                plotHeight: plotHeight,
                pxPerFtX: pxPerFtX,
                stationGrid: stationGrid,
                stationGridStart: stationGridStart,
                stationGridEnd: stationGridEnd,
                yMinGrid: yMinGrid,
                yMaxGrid: yMaxGrid,
                mapX: scale.MapX,
                mapY: scale.MapY,
                sampledProfile: sampled,
                deckTopPoints: deckShape.DeckTopPoints,
                soffitBoundaryPoints: deckShape.SoffitBoundaryPoints,
                deckPolygonPoints: deckShape.DeckPolygonPoints,
                vsdWindows: windows,
                outsideSoffitSegments: outsideSegments,
                sectionOverlays: sectionOverlays,
                draftOverlay: draftOverlay,
                xStart: xStart,
                xEnd: xEnd,
                yDeckStart: yDeckStart,
                ySoffitStart: ySoffitStart,
                yDeckEnd: yDeckEnd,
                ySoffitEnd: ySoffitEnd,
                emptyMessage: null);
        }

        /// <summary>
        /// Builds the deck outline in pixels. The top edge and the soffit edge each run from xStart
        /// through every sample to xEnd. The polygon is the top edge followed by the soffit edge
        /// reversed, so the ring goes out along the top and comes back along the bottom without
        /// crossing itself.
        /// </summary>
        private static DeckShape BuildDeckShape(
            List<(double sta, double deckTop, double soffit)> sampled,
            Func<double, double> mapX,
            Func<double, double> mapY,
            double xStart,
            double xEnd,
            double yDeckStart,
            double yDeckEnd,
            double ySoffitStart,
            double ySoffitEnd)
        {
            var deckTop = new List<(double X, double Y)>
            {
                (xStart, yDeckStart)
            };

            deckTop.AddRange(sampled.Select(p => (mapX(p.sta), mapY(p.deckTop))));

            deckTop.Add((xEnd, yDeckEnd));

            var soffitBoundary = new List<(double X, double Y)>
            {
                (xStart, ySoffitStart)
            };

            soffitBoundary.AddRange(sampled.Select(p => (mapX(p.sta), mapY(p.soffit))));

            soffitBoundary.Add((xEnd, ySoffitEnd));

            var polygon = deckTop
                .Concat(soffitBoundary.AsEnumerable().Reverse())
                .ToList();

            return new DeckShape(
                deckTop,
                soffitBoundary,
                polygon);
        }

        /// <summary>
        /// Fills the deck polygon without an outline and then strokes only its top edge. The bottom
        /// edge is left to RenderSoffit and the variable-depth window lines.
        /// </summary>
        private static void RenderDeck(SvgBuilder svg, RenderModel model)
        {
            svg.Polygon(
                model.DeckPolygonPoints,
                fill: "#8c8c8c",
                stroke: "none",
                strokeWidth: 0);

            svg.Polyline(
                model.DeckTopPoints,
                stroke: "#333",
                strokeWidth: 2,
                lineCap: "square",
                lineJoin: "miter");
        }

        /// <summary>
        /// Closes the deck's two ends with vertical lines from the deck top to the soffit at xStart
        /// and xEnd, using the elevations of the outermost samples.
        /// </summary>
        private static void RenderDeckEnds(SvgBuilder svg, RenderModel model)
        {
            svg.Line(
                model.XStart,
                model.YDeckStart,
                model.XStart,
                model.YSoffitStart,
                stroke: "#666",
                strokeWidth: 1.5,
                lineCap: "square");

            svg.Line(
                model.XEnd,
                model.YDeckEnd,
                model.XEnd,
                model.YSoffitEnd,
                stroke: "#666",
                strokeWidth: 1.5,
                lineCap: "square");
        }

        /// <summary>
        /// Gathers every elevation that should be visible so the vertical range can be fitted. The
        /// sampled profile is non-empty whenever this runs, so the caller's Min and Max never see
        /// an empty list.
        /// </summary>
        private static List<double> CollectElevations(
            List<(double sta, double deckTop, double soffit)> sampled,
            List<SubstructureItem> subs,
            Func<SubstructureItem, SubstructureGeometryResult> getGeom)
        {
            var list = new List<double>();
            list.AddRange(sampled.Select(p => p.deckTop));
            list.AddRange(sampled.Select(p => p.soffit));

            foreach (var sub in subs)
            {
                if (sub.ColumnTopElevation.HasValue) list.Add(sub.ColumnTopElevation.Value);
                if (sub.FootingTopElevation.HasValue) list.Add(sub.FootingTopElevation.Value);
                if (sub.FootingBottomElevation.HasValue) list.Add(sub.FootingBottomElevation.Value);
                if (sub.TremieSealTopElevation.HasValue) list.Add(sub.TremieSealTopElevation.Value);
                if (sub.TremieSealBottomElevation.HasValue) list.Add(sub.TremieSealBottomElevation.Value);
                if (sub.PileTopElevation.HasValue) list.Add(sub.PileTopElevation.Value);
                if (sub.PileTipElevation.HasValue) list.Add(sub.PileTipElevation.Value);
                if (sub.ItemBottomElevation.HasValue) list.Add(sub.ItemBottomElevation.Value);
                // These soffit values come from the substructure's computed geometry, which can
                // differ from the sampled soffit used for the deck fill. Including them keeps the
                // column tops inside the plot.
                var geom = getGeom(sub);
                list.Add(geom.SoffitLeftElevation);
                list.Add(geom.SoffitCenterElevation);
                list.Add(geom.SoffitRightElevation);
            }
            return list;
        }

        /// <summary>
        /// Samples deck-top and soffit elevations along the deck. Template points become exact
        /// breakpoints, and uniform samples that fall inside a template's reach are dropped, so the
        /// template shape is carried only by its own points. Each retained station takes its depth
        /// from the nearest substructure's template on that side, or from the constant depth.
        /// </summary>
        private static List<(double sta, double deckTop, double soffit)> BuildSampledProfile(
            BreaseProject project,
            List<SubstructureItem> subs,
            VerticalAlignmentList alignments,
            Func<SubstructureItem, SubstructureGeometryResult> getGeom,
            double deckStaStart,
            double deckStaEnd)
        {
            // The SortedSet removes exact duplicate stations, such as a point shared by two
            // templates.
            var breakpoints = new SortedSet<double>();
            var excludedZones = new List<(double zoneStart, double zoneEnd)>();

            foreach (var sub in subs)
            {
                var centerSta = getGeom(sub).CenterEvaluationStation;
                var leftTemplate = FindTemplate(project, sub.VsdLeft);
                var rightTemplate = FindTemplate(project, sub.VsdRight);

                double? leftReach = null;
                double? rightReach = null;

                if (leftTemplate != null && leftTemplate.Count > 0)
                {
                    var leftSorted = leftTemplate.OrderBy(p => p.Distance).ToList();
                    leftReach = leftSorted.Last().Distance;

                    foreach (var p in leftSorted)
                    {
                        // Left template distances measure backward from the center. With a center
                        // of 1200 and left distances 0, 20 and 40, the breakpoints are 1200, 1180
                        // and 1160.
                        breakpoints.Add(centerSta - p.Distance);
                    }
                }

                if (rightTemplate != null && rightTemplate.Count > 0)
                {
                    var rightSorted = rightTemplate.OrderBy(p => p.Distance).ToList();
                    rightReach = rightSorted.Last().Distance;

                    foreach (var p in rightSorted)
                    {
                        // Right template distances measure forward from the same center.
                        breakpoints.Add(centerSta + p.Distance);
                    }
                }

                // With no template on either side, only the center becomes a breakpoint and no
                // zone is excluded. Otherwise the zone runs to the farthest reach on each side,
                // and a missing side counts as 0. The left-only example above gives a zone from
                // 1160 to 1200.
                if (leftTemplate == null && rightTemplate == null)
                {
                    breakpoints.Add(centerSta);
                }
                else
                {
                    var leftD = leftReach ?? 0.0;
                    var rightD = rightReach ?? 0.0;
                    var zoneStart = centerSta - leftD;
                    var zoneEnd = centerSta + rightD;
                    excludedZones.Add((zoneStart, zoneEnd));
                    breakpoints.Add(centerSta);
                }
            }

            // Collects the stations that will be evaluated: uniform samples outside every zone,
            // plus every breakpoint inside the deck span.
            var excludedSet = new SortedSet<double>();
            const int SAMPLES = ProfileSampleCount;
            for (int i = 0; i <= SAMPLES; i++)
            {
                // Sample i lies at start plus span times i over 400, so i = 0 and i = 400 land
                // exactly on the deck ends. A 400-unit deck gives 1-unit steps.
                var sta = deckStaStart + (deckStaEnd - deckStaStart) * i / SAMPLES;
                if (!IsInExcludedZone(sta, excludedZones))
                {
                    excludedSet.Add(sta);
                }
            }

            // Breakpoints outside the deck span are dropped, such as the outer reach of the end
            // substructures' templates. The Epsilon margin keeps breakpoints that land on the
            // ends.
            foreach (var bp in breakpoints)
            {
                if (bp >= deckStaStart - Epsilon && bp <= deckStaEnd + Epsilon)
                    excludedSet.Add(bp);
            }

            var sampled = new List<(double sta, double deckTop, double soffit)>();
            // A missing constant depth counts as 0 wherever no template supplies a depth.
            var constantDepth = project.ConstantStructuralDepth ?? 0.0;

            foreach (var sta in excludedSet.OrderBy(s => s))
            {
                var edge = DeckElevationEvaluator.GetEdgeElevation(
                    alignments,
                    project.ConstantCrossSlope,
                    project.VaryingCrossSlopes,
                    project.CrossSlopeHorizontalDistance,
                    sta);

                var structDepth = constantDepth;
                // Depth comes from the substructure whose center is nearest, so between two
                // supports the governing side switches at the midpoint. A station past a
                // template's last distance keeps that template's last depth, not the constant one.
                var nearestSub = subs.OrderBy(s => Math.Abs(GetPlotStation(getGeom(s)) - sta)).FirstOrDefault();
                if (nearestSub != null)
                {
                    var subCenterSta = GetPlotStation(getGeom(nearestSub));
                    // Stations within Epsilon of the center fall through to the center case
                    // instead of picking one side.
                    if (sta < subCenterSta - Epsilon)
                    {
                        var t = FindTemplate(project, nearestSub.VsdLeft);
                        if (t != null && t.Count > 0)
                        {
                            structDepth = GetDepthFromTemplate(t, sta, subCenterSta, constantDepth, isLeftSide: true);
                        }
                    }
                    else if (sta > subCenterSta + Epsilon)
                    {
                        var t = FindTemplate(project, nearestSub.VsdRight);
                        if (t != null && t.Count > 0)
                        {
                            structDepth = GetDepthFromTemplate(t, sta, subCenterSta, constantDepth, isLeftSide: false);
                        }
                    }
                    else
                    {
                        // At a center both sides meet, and the deeper of the two depths at the
                        // smallest distance wins. A side without a template uses the constant
                        // depth, so a left depth of 8 with a constant depth of 5 gives 8.
                        var leftT = FindTemplate(project, nearestSub.VsdLeft);
                        var rightT = FindTemplate(project, nearestSub.VsdRight);
                        var leftFirst = leftT?.Count > 0 ? leftT.OrderBy(p => p.Distance).First().Depth : constantDepth;
                        var rightFirst = rightT?.Count > 0 ? rightT.OrderBy(p => p.Distance).First().Depth : constantDepth;
                        structDepth = Math.Max(leftFirst, rightFirst);
                    }
                }

                var soffit = DeckElevationEvaluator.GetSoffitElevation(
                    alignments,
                    project.ConstantCrossSlope,
                    project.VaryingCrossSlopes,
                    project.CrossSlopeHorizontalDistance,
                    sta,
                    structDepth);

                // Stations arrive in ascending order, so the list stays sorted. The deck polygon,
                // the end lines and the soffit splitting all rely on that order.
                sampled.Add((sta, edge, soffit));
            }

            return sampled;
        }

        /// <summary>
        /// Each zone is widened by 0.02 on both sides and tested with strict bounds. A uniform
        /// sample within 0.02 of a zone end is therefore removed too, which leaves the breakpoint
        /// there as the only point.
        /// </summary>
        private static bool IsInExcludedZone(double sta, List<(double zoneStart, double zoneEnd)> excludedZones)
        {
            foreach (var zone in excludedZones)
            {
                if (sta > zone.zoneStart - 0.02 && sta < zone.zoneEnd + 0.02)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Escapes ampersands, double quotes and angle brackets for element text and attribute
        /// values. The ampersand is replaced first so the entities created by the later
        /// replacements are not escaped again.
        /// </summary>
        private static string EscapeXml(string value)
        {
            return value
                .Replace("&", "&amp;")
                .Replace("\"", "&quot;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;");
        }

        /// <summary>
        /// Decides the station at which a substructure is drawn and from which its templates are
        /// measured. Sampling, windows and drawing all go through this method.
        /// </summary>
        private static double GetPlotStation(SubstructureGeometryResult geom)
        {
            return geom.CenterEvaluationStation;
        }

        /// <summary>
        /// Maps stations and elevations to pixels. x grows with station, starting at PadLeft. y is
        /// inverted, so the top grid elevation lands at PadTop and the bottom one at PadTop plus
        /// the plot height. BuildRenderModel guarantees that both ranges are non-zero.
        /// </summary>
        private sealed class PlotScale
        {
            private readonly double _stationMin;
            private readonly double _stationRange;
            private readonly double _elevationMaxGrid;
            private readonly double _scaleY;
            private readonly double _plotWidth;

            public PlotScale(
                double stationMin,
                double stationMax,
                double elevationMinGrid,
                double elevationMaxGrid,
                double plotWidth,
                double plotHeight)
            {
                _stationMin = stationMin;
                _stationRange = stationMax - stationMin;
                _elevationMaxGrid = elevationMaxGrid;
                _scaleY = plotHeight / (elevationMaxGrid - elevationMinGrid);
                _plotWidth = plotWidth;
            }

            /// <summary>
            /// Pixels per horizontal unit over the padded station range. For example, 1110 px over
            /// 440 units is about 2.52.
            /// </summary>
            public double PxPerFtX => _plotWidth / _stationRange;

            public double MapX(double station)
            {
                // In the running example, station 980 maps to x 60 and station 1420 maps to x
                // 1170.
                return PadLeft + (station - _stationMin) / _stationRange * _plotWidth;
            }

            public double MapY(double elevation)
            {
                // With a grid from 85 to 145 the scale is 415/60, so elevation 145 maps to y 30
                // and elevation 85 maps to y 445.
                return PadTop + (_elevationMaxGrid - elevation) * _scaleY;
            }
        }

        // -------------------------------------------------------------------------
        // Rendering helpers
        // -------------------------------------------------------------------------

        private static void RenderFrame(SvgBuilder svg, RenderModel model)
        {
            // The frame matches the plot area exactly, so its edges line up with the outermost
            // gridlines.
            svg.Rect(
                x: PadLeft,
                y: PadTop,
                width: model.PlotWidth,
                height: model.PlotHeight,
                fill: "none",
                stroke: "#bbb",
                strokeWidth: 1);
        }

        private static void RenderGrid(SvgBuilder svg, RenderModel model)
        {
            // Elevation gridlines run from the bottom grid value to the top one in 5-unit steps.
            // The 0.001 slack keeps the last line even when repeated addition drifts slightly
            // above it.
            for (double yv = model.YMinGrid; yv <= model.YMaxGrid + 0.001; yv += YGridStep)
            {
                var py = model.MapY(yv);

                svg.Line(
                    x1: PadLeft,
                    y1: py,
                    x2: PadLeft + model.PlotWidth,
                    y2: py,
                    stroke: "#e3e3e3",
                    strokeWidth: 1,
                    lineCap: "butt");

                // Short dark tick from x 55 to x 60, ending at the frame's left edge beside each
                // elevation label.
                svg.Line(
                    x1: PadBottom,
                    y1: py,
                    x2: PadLeft,
                    y2: py,
                    stroke: "#666",
                    strokeWidth: 1,
                    lineCap: "butt");

                // Labels are right-aligned 8 px left of the frame and shifted 4 px down to center
                // them on the line. The format drops trailing zeros, so 85 prints as 85 and 87.5
                // as 87.5.
                svg.Text(
                    x: PadLeft - 8,
                    y: py + 4,
                    text: yv.ToString("0.##", CultureInfo.InvariantCulture),
                    fontSize: 11,
                    fill: "#222",
                    anchor: "end");
            }

            // Station gridlines use the same slack. If the snapped start exceeds the end, no
            // vertical lines are drawn.
            for (double staV = model.StationGridStart; staV <= model.StationGridEnd + 0.001; staV += model.StationGrid)
            {
                var px = model.MapX(staV);

                svg.Line(
                    x1: px,
                    y1: PadTop,
                    x2: px,
                    y2: PadTop + model.PlotHeight,
                    stroke: "#e3e3e3",
                    strokeWidth: 1,
                    lineCap: "butt");

                // A 6 px tick hangs below the frame, and the station label sits 20 px below the
                // frame's bottom edge.
                svg.Line(
                    x1: px,
                    y1: PadTop + model.PlotHeight,
                    x2: px,
                    y2: PadTop + model.PlotHeight + 6,
                    stroke: "#666",
                    strokeWidth: 1,
                    lineCap: "butt");

                svg.Text(
                    x: px,
                    y: PadTop + model.PlotHeight + 20,
                    text: FormatStation(staV),
                    fontSize: 10,
                    fill: "#222",
                    anchor: "middle");
            }
        }

        /// <summary>
        /// Axis titles show only the unit label. Values are plotted as stored and are never
        /// converted.
        /// </summary>
        private static void RenderAxes(SvgBuilder svg, RenderModel model)
        {
            svg.Text(
                x: SvgWidth / 2.0,
                y: PadTop + model.PlotHeight + 43,
                text: $"Station, {model.LengthUnit}",
                fontSize: 12,
                fill: "#222",
                anchor: "middle");

            svg.RotatedText(
                x: 18,
                y: SvgHeight / 2.0,
                text: $"Elevation, {model.LengthUnit}",
                angle: -90,
                fontSize: 12,
                fill: "#222",
                anchor: "middle");
        }

        /// <summary>
        /// Picks the candidate spacing closest to a tenth of the range. A tie keeps the smaller
        /// spacing, because only a strictly smaller difference replaces the current choice. A range
        /// of 400 targets 40 and gets 50, and 800 targets 80 and gets 100. Any range above 5000
        /// stays at 500.
        /// </summary>
        private static double ChooseStationGrid(double staRange)
        {
            var target = staRange / 10.0;
            double[] choices = { 25, 50, 100, 200, 500 };
            var best = choices[0];
            var bestDiff = Math.Abs(choices[0] - target);

            for (int i = 1; i < choices.Length; i++)
            {
                var d = Math.Abs(choices[i] - target);
                if (d < bestDiff)
                {
                    bestDiff = d;
                    best = choices[i];
                }
            }
            return best;
        }

        /// <summary>
        /// Null, blank and unrecognized values all give ft. Four spellings, matched
        /// case-insensitively after trimming, give m.
        /// </summary>
        private static string GetLengthUnitLabel(string? unitSystem)
        {
            if (unitSystem == null) return "ft";

            unitSystem = unitSystem.Trim();

            if (unitSystem.Length == 0) return "ft";

            if (unitSystem.Equals("Metric", StringComparison.OrdinalIgnoreCase)
                || unitSystem.Equals("SI", StringComparison.OrdinalIgnoreCase)
                || unitSystem.Equals("Meters", StringComparison.OrdinalIgnoreCase)
                || unitSystem.Equals("Metres", StringComparison.OrdinalIgnoreCase))
            {
                return "m";
            }

            return "ft";
        }

        /// <summary>
        /// Station label text comes from the shared Stationing formatter in its axis mode, so the
        /// axis labels follow the same formatting rules as the rest of the program.
        /// </summary>
        private static string FormatStation(double station)
        {
            return Stationing.FormatLabel(station, StationLabelDisplayMode.WholeStationAxis);
        }

        /// <summary>
        /// The empty state is an HTML div, not SVG, and its message is escaped before insertion.
        /// </summary>
        private static string EmptyMessage(string message) =>
            $"<div class=\"text-muted\">{EscapeXml(message)}</div>";

        /// <summary>
        /// Immutable pixel-space point shared by the cross-section and draft overlays.
        /// </summary>
        private sealed class PlotPoint
        {
            public PlotPoint(double x, double y)
            {
                X = x;
                Y = y;
            }

            public double X { get; }
            public double Y { get; }
        }

        private static void RenderLegend(SvgBuilder svg, RenderModel model)
        {
            if (model.SectionOverlays.Count == 0)
            {
                return;
            }

            var itemWidth = 120d;
            var totalW = model.SectionOverlays.Count * itemWidth;
            var x0 = PadLeft + (model.PlotWidth - totalW) / 2d;
            var yBase = SvgHeight - 32d;

            for (var i = 0; i < model.SectionOverlays.Count; i++)
            {
                var section = model.SectionOverlays[i];
                var x = x0 + i * itemWidth;
                var y = yBase;

                svg.Line(
                    x,
                    y,
                    x + 18,
                    y,
                    section.Color,
                    2.5,
                    lineCap: "round");

                svg.Text(
                    x: x + 24,
                    y: y + 4,
                    text: EscapeXml(section.Label),
                    fontSize: 10,
                    fill: "#222",
                    anchor: "start");
            }
        }

        /// <summary>
        /// Draws each overlay as a rounded polyline with a marker at every point. The count check
        /// repeats the two-point rule used when the overlays were built.
        /// </summary>
        private static void RenderHistoricalSections(SvgBuilder svg, RenderModel model)
        {
            foreach (var section in model.SectionOverlays)
            {
                if (section.Points.Count < 2)
                {
                    continue;
                }

                svg.Polyline(
                    section.Points,
                    stroke: section.Color,
                    strokeWidth: 1.8,
                    lineCap: "round",
                    lineJoin: "round");

                foreach (var pt in section.Points)
                {
                    // Markers are appended after their polyline so they sit on top of the line.
                    svg.Raw(RenderPlotMarker(pt.X, pt.Y, section.Symbol, section.Color));
                }
            }
        }

        /// <summary>
        /// The draft is drawn after the historical sections, so it stays visible where they
        /// overlap.
        /// </summary>
        private static void RenderDraftOverlay(SvgBuilder svg, RenderModel model)
        {
            var draft = model.DraftOverlay;
            if (draft == null || draft.Points.Count == 0)
            {
                return;
            }

            // A single draft point gets only its marker, because the dashed line needs at least
            // two points.
            if (draft.Points.Count >= 2)
            {
                svg.Polyline(
                    draft.Points,
                    stroke: draft.Color,
                    strokeWidth: 3.4,
                    dashArray: "6,4",
                    lineCap: "round",
                    lineJoin: "round");
            }

            for (var i = 0; i < draft.Points.Count; i++)
            {
                var pt = draft.Points[i];
                // Only the final point, in station order, gets the enlarged pulsing marker. It
                // marks the highest-station point, not the most recently entered one.
                var isLast = i == draft.Points.Count - 1;
                svg.Raw(RenderDraftPlotMarker(pt.X, pt.Y, draft.Symbol, draft.Color, isLast));
            }
        }

        /// <summary>
        /// Turns the project's cross sections into pixel polylines. Sections with fewer than two
        /// data entries, or rejected by the visibility filter, are skipped. Their index is still
        /// counted, so each section keeps a fixed symbol and color whether or not the others are
        /// shown.
        /// </summary>
        private static List<SectionOverlay> BuildHistoricalSectionOverlays(
            BreaseProject project,
            Func<Section, bool>? isSectionVisible,
            Func<double, double> mapX,
            Func<double, double> mapY)
        {
            var overlays = new List<SectionOverlay>();

            if (project.CrossSections == null || project.CrossSections.Count == 0)
            {
                return overlays;
            }

            for (var i = 0; i < project.CrossSections.Count; i++)
            {
                var section = project.CrossSections[i];
                if (section == null || section.Data == null || section.Data.Count < 2)
                {
                    continue;
                }

                if (isSectionVisible != null && !isSectionVisible(section))
                {
                    continue;
                }

                // Non-finite entries are dropped and the rest are sorted by station, so the line
                // runs left to right whatever order the data was entered in. A section can still
                // be skipped here if fewer than two finite points remain.
                var points = section.Data
                    .Where(IsFiniteDataPoint)
                    .OrderBy(pt => pt.Station)
                    .Select(pt => new PlotPoint(mapX(pt.Station), mapY(pt.Elevation)))
                    .ToList();

                if (points.Count < 2)
                {
                    continue;
                }

                var symbol = CrossSectionOverlaySymbolProvider.GetSymbol(i);
                // A blank date falls back to a label built from the section number.
                var label = !string.IsNullOrWhiteSpace(section.Date)
                    ? section.Date
                    : $"XS {section.Number}";

                overlays.Add(new SectionOverlay(
                    label: label,
                    color: symbol.Color,
                    symbol: symbol.Symbol,
                    points: points));
            }

            return overlays;
        }

        /// <summary>
        /// Returns null both for a missing list and for a list with no finite points, so
        /// RenderDraftOverlay treats these cases alike.
        /// </summary>
        private static DraftOverlay? BuildDraftOverlay(
            List<XData>? draftPoints,
            Func<double, double> mapX,
            Func<double, double> mapY)
        {
            if (draftPoints == null)
            {
                return null;
            }

            var pts = draftPoints
                .Where(IsFiniteDataPoint)
                .OrderBy(pt => pt.Station)
                .Select(pt => new PlotPoint(mapX(pt.Station), mapY(pt.Elevation)))
                .ToList();

            if (pts.Count == 0)
            {
                return null;
            }

            // A fixed near-black color and the x symbol set the draft apart from the indexed
            // section styles.
            return new DraftOverlay(
                color: "#111111",
                symbol: "x",
                points: pts);
        }

        /// <summary>
        /// Rejects null entries and any NaN or infinite coordinate, because such values would
        /// produce unusable SVG numbers.
        /// </summary>
        private static bool IsFiniteDataPoint(XData pt)
        {
            return pt != null
                && !double.IsNaN(pt.Station)
                && !double.IsNaN(pt.Elevation)
                && !double.IsInfinity(pt.Station)
                && !double.IsInfinity(pt.Elevation);
        }

        /// <summary>
        /// Returns one marker element, about 6 px across, centered on the point, with coordinates
        /// written to at most three decimals. The triangle's apex is above the point because y
        /// grows downward. Any unknown symbol falls back to a circle.
        /// </summary>
        private static string RenderPlotMarker(double x, double y, string symbol, string color)
        {
            switch (symbol)
            {
                case "circle":
                    return FormattableString.Invariant($@"<circle cx=""{x:0.###}"" cy=""{y:0.###}"" r=""2.9""
                fill=""{color}"" stroke=""black"" stroke-width=""0.7"" />");

                case "square":
                    return FormattableString.Invariant($@"<rect x=""{x - 2.9:0.###}"" y=""{y - 2.9:0.###}""
                width=""5.8"" height=""5.8""
                fill=""{color}"" stroke=""black"" stroke-width=""0.7"" />");

                case "triangle":
                    return FormattableString.Invariant($@"<polygon points=""{x:0.###},{y - 3.3:0.###} {x + 3.1:0.###},{y + 2.7:0.###} {x - 3.1:0.###},{y + 2.7:0.###}""
                fill=""{color}"" stroke=""black"" stroke-width=""0.7"" />");

                case "diamond":
                    return FormattableString.Invariant($@"<polygon points=""{x:0.###},{y - 3.3:0.###} {x + 3.3:0.###},{y:0.###} {x:0.###},{y + 3.3:0.###} {x - 3.3:0.###},{y:0.###}""
                fill=""{color}"" stroke=""black"" stroke-width=""0.7"" />");

                case "x":
                    return FormattableString.Invariant($@"<g>
                <line x1=""{x - 3:0.###}"" y1=""{y - 3:0.###}"" x2=""{x + 3:0.###}"" y2=""{y + 3:0.###}""
                      stroke=""{color}"" stroke-width=""1.3"" />
                <line x1=""{x + 3:0.###}"" y1=""{y - 3:0.###}"" x2=""{x - 3:0.###}"" y2=""{y + 3:0.###}""
                      stroke=""{color}"" stroke-width=""1.3"" />
               </g>");

                default:
                    return FormattableString.Invariant($@"<circle cx=""{x:0.###}"" cy=""{y:0.###}"" r=""2.9""
                fill=""{color}"" stroke=""black"" stroke-width=""0.7"" />");
            }
        }

        /// <summary>
        /// Every point except the last uses the ordinary marker. The last one gets a larger shape
        /// inside a ring whose radius pulses between 6 and 10 px and whose opacity pulses between
        /// 0.15 and 1 once a second, using SVG animate elements.
        /// </summary>
        private static string RenderDraftPlotMarker(
            double x,
            double y,
            string symbol,
            string color,
            bool isLast)
        {
            if (!isLast)
            {
                return RenderPlotMarker(x, y, symbol, color);
            }

            // The x symbol doubles in size and line width here. Any other symbol becomes a filled
            // 5.5 px circle.
            if (symbol == "x")
            {
                return FormattableString.Invariant($@"<g>
    <line x1=""{x - 6:0.###}"" y1=""{y - 6:0.###}"" x2=""{x + 6:0.###}"" y2=""{y + 6:0.###}""
          stroke=""{color}"" stroke-width=""2.6"" />
    <line x1=""{x + 6:0.###}"" y1=""{y - 6:0.###}"" x2=""{x - 6:0.###}"" y2=""{y + 6:0.###}""
          stroke=""{color}"" stroke-width=""2.6"" />

    <circle cx=""{x:0.###}"" cy=""{y:0.###}"" r=""9""
            fill=""none"" stroke=""{color}"" stroke-width=""1.6"" opacity=""0.9"">
      <animate attributeName=""opacity"" values=""0.15;1;0.15"" dur=""1s"" repeatCount=""indefinite"" />
      <animate attributeName=""r"" values=""6;10;6"" dur=""1s"" repeatCount=""indefinite"" />
    </circle>
</g>");
            }

            return FormattableString.Invariant($@"<g>
    <circle cx=""{x:0.###}"" cy=""{y:0.###}"" r=""5.5""
            fill=""{color}"" stroke=""black"" stroke-width=""1.2"" />
    <circle cx=""{x:0.###}"" cy=""{y:0.###}"" r=""9""
            fill=""none"" stroke=""{color}"" stroke-width=""1.6"" opacity=""0.9"">
      <animate attributeName=""opacity"" values=""0.15;1;0.15"" dur=""1s"" repeatCount=""indefinite"" />
      <animate attributeName=""r"" values=""6;10;6"" dur=""1s"" repeatCount=""indefinite"" />
    </circle>
</g>");
        }

        /// <summary>
        /// Pixel points and styling for one cross section, ready to draw.
        /// </summary>
        private sealed class SectionOverlay
        {
            public SectionOverlay(string label, string color, string symbol, List<PlotPoint> points)
            {
                Label = label;
                Color = color;
                Symbol = symbol;
                Points = points;
            }

            public string Label { get; }
            public string Color { get; }
            public string Symbol { get; }
            public List<PlotPoint> Points { get; }
        }

        /// <summary>
        /// Pixel points and styling for the draft overlay. Its points are sorted by station, and
        /// the last one is the highlighted point.
        /// </summary>
        private sealed class DraftOverlay
        {
            public DraftOverlay(string color, string symbol, List<PlotPoint> points)
            {
                Color = color;
                Symbol = symbol;
                Points = points;
            }

            public string Color { get; }
            public string Symbol { get; }
            public List<PlotPoint> Points { get; }
        }
        /// <summary>
        /// Draws the plain soffit only between windows. Runs with fewer than two points cannot form
        /// a line.
        /// </summary>
        private static void RenderSoffit(SvgBuilder svg, RenderModel model)
        {
            foreach (var seg in model.OutsideSoffitSegments)
            {
                if (seg.Count < 2)
                {
                    continue;
                }

                svg.Polyline(
                    BuildSoffitSegmentPoints(model, seg),
                    stroke: "#555",
                    strokeWidth: 1.5,
                    lineCap: "square",
                    lineJoin: "miter");
            }

            // Stitch vertical segment + bottom segment across each VSD window.
            // Template distances are relative to substructure centerline.
            foreach (var window in model.VsdWindows)
            {
                RenderVsdWindow(svg, model, window);
            }
        }

        /// <summary>
        /// Maps one run of samples to pixel soffit points. Each run is already in station order.
        /// </summary>
        private static List<(double X, double Y)> BuildSoffitSegmentPoints(
            RenderModel model,
            List<(double sta, double deckTop, double soffit)> seg)
        {
            return seg
                .Select(p => (model.MapX(p.sta), model.MapY(p.soffit)))
                .ToList();
        }

        /// <summary>
        /// Draws both sides of a window from the template points themselves. Each side needs at
        /// least two points to draw. Left distances are negated into local offsets and ordered from
        /// farthest to nearest, so both polylines run in increasing station.
        /// </summary>
        private static void RenderVsdWindow(SvgBuilder svg, RenderModel model, VsdWindow window)
        {
            (double X, double Y)? leftInner = null;
            (double X, double Y)? rightInner = null;

            if (window.LeftTemplate != null && window.LeftTemplate.Count >= 2)
            {
                var localLeft = window.LeftTemplate
                    .OrderByDescending(p => p.Distance)
                    .Select(p => (-p.Distance, p.Depth))
                    .ToList();

                var leftPts = BuildLocalVsdPolylinePoints(
                    model.Project,
                    model.Alignments,
                    window.CenterSta,
                    localLeft,
                    model.MapX,
                    model.MapY);

                svg.RawPolyline(
                    leftPts,
                    stroke: "#222",
                    strokeWidth: 1.5,
                    lineCap: "round",
                    lineJoin: "round");

                // The inner point is the one nearest the center. On the left that is the largest
                // local offset, which is the smallest distance negated. On the right it is the
                // smallest distance.
                leftInner = localLeft
                    .OrderByDescending(p => p.Item1)
                    .First();
            }

            if (window.RightTemplate != null && window.RightTemplate.Count >= 2)
            {
                var localRight = window.RightTemplate
                    .OrderBy(p => p.Distance)
                    .Select(p => (p.Distance, p.Depth))
                    .ToList();

                var rightPts = BuildLocalVsdPolylinePoints(
                    model.Project,
                    model.Alignments,
                    window.CenterSta,
                    localRight,
                    model.MapX,
                    model.MapY);

                svg.RawPolyline(
                    rightPts,
                    stroke: "#222",
                    strokeWidth: 1.5,
                    lineCap: "round",
                    lineJoin: "round");

                rightInner = localRight
                    .OrderBy(p => p.Item1)
                    .First();
            }

            // The stitch joins the two sides, so it is drawn only when both polylines were drawn.
            if (leftInner == null || rightInner == null)
            {
                return;
            }

            RenderVsdStitch(svg, model, window, leftInner.Value, rightInner.Value);
        }

        /// <summary>
        /// Joins the inner ends of the two template polylines. The higher of the two inner soffits
        /// drops vertically at its own station to the lower one, and a horizontal line then runs at
        /// the lower soffit to the other station. For example, left 1195 at 92 and right 1205 at 90
        /// give a drop at 1195 and a line at 90.
        /// </summary>
        private static void RenderVsdStitch(
            SvgBuilder svg,
            RenderModel model,
            VsdWindow window,
            (double X, double Y) leftInner,
            (double X, double Y) rightInner)
        {
            var leftSta = window.CenterSta + leftInner.Item1;
            var rightSta = window.CenterSta + rightInner.Item1;

            var leftEdgeElev = DeckElevationEvaluator.GetEdgeElevation(
                model.Alignments,
                model.Project.ConstantCrossSlope,
                model.Project.VaryingCrossSlopes,
                model.Project.CrossSlopeHorizontalDistance,
                leftSta);

            var rightEdgeElev = DeckElevationEvaluator.GetEdgeElevation(
                model.Alignments,
                model.Project.ConstantCrossSlope,
                model.Project.VaryingCrossSlopes,
                model.Project.CrossSlopeHorizontalDistance,
                rightSta);

            // Soffit equals edge elevation minus depth, the same formula
            // BuildLocalVsdPolylinePoints uses, so the stitch meets the polyline ends exactly.
            var leftSoffit = leftEdgeElev - leftInner.Item2;
            var rightSoffit = rightEdgeElev - rightInner.Item2;

            var sIn = leftSoffit;
            var rOut = rightSoffit;

            if (sIn > rOut)
            {
                svg.Line(
                    model.MapX(leftSta),
                    model.MapY(sIn),
                    model.MapX(leftSta),
                    model.MapY(rOut),
                    stroke: "#222",
                    strokeWidth: 1.5,
                    lineCap: "round");

                svg.Line(
                    model.MapX(leftSta),
                    model.MapY(rOut),
                    model.MapX(rightSta),
                    model.MapY(rOut),
                    stroke: "#222",
                    strokeWidth: 1.5,
                    lineCap: "round");
            }
            else if (rOut > sIn)
            {
                svg.Line(
                    model.MapX(rightSta),
                    model.MapY(rOut),
                    model.MapX(rightSta),
                    model.MapY(sIn),
                    stroke: "#222",
                    strokeWidth: 1.5,
                    lineCap: "round");

                svg.Line(
                    model.MapX(leftSta),
                    model.MapY(sIn),
                    model.MapX(rightSta),
                    model.MapY(sIn),
                    stroke: "#222",
                    strokeWidth: 1.5,
                    lineCap: "round");
            }
            else
            {
                svg.Line(
                    model.MapX(leftSta),
                    model.MapY(sIn),
                    model.MapX(rightSta),
                    model.MapY(rOut),
                    stroke: "#222",
                    strokeWidth: 1.5,
                    lineCap: "round");
            }
        }

        /// <summary>
        /// Null, blank or "None" (in any case) means no template. Otherwise the first template
        /// whose trimmed name matches case-insensitively wins, so duplicate names resolve to the
        /// earlier entry.
        /// </summary>
        private static Models.VariableTemplate? FindTemplate(BreaseProject project, string? vsdName)
        {
            if (vsdName == null) return null;
            var name = vsdName.Trim();
            if (name.Length == 0) return null;
            if (name.Equals("None", StringComparison.OrdinalIgnoreCase)) return null;

            var templates = project.VsdTemplates;
            if (templates == null) return null;

            return templates.FirstOrDefault(t =>
                string.Equals(t.NameOfVsd?.Trim(), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Interpolates depth linearly by distance from the reference station on the given side.
        /// For points (0,6), (20,4) and (40,3), a left-side station 10 units before the center
        /// gives t = 0.5 and depth 5. A distance of 50 returns the last depth, 3.
        /// </summary>
        private static double GetDepthFromTemplate(
            Models.VariableTemplate template,
            double evalStation,
            double referenceStation,
            double constantStructuralDepth,
            bool isLeftSide)
        {
            var pts = template.OrderBy(p => p.Distance).ToList();
            if (pts.Count == 0)
            {
                return constantStructuralDepth;
            }

            double distance = isLeftSide
                ? referenceStation - evalStation
                : evalStation - referenceStation;

            // A negative distance means the station lies on the other side of the reference
            // station, so this template does not apply and the constant depth is used.
            if (distance < 0.0)
            {
                return constantStructuralDepth;
            }

            if (distance <= pts[0].Distance)
            {
                return pts[0].Depth;
            }

            for (int i = 0; i < pts.Count - 1; i++)
            {
                var p1 = pts[i];
                var p2 = pts[i + 1];

                if (distance >= p1.Distance && distance <= p2.Distance)
                {
                    var span = p2.Distance - p1.Distance;
                    // Two points at the same distance would divide by zero, so the first point's
                    // depth is used instead.
                    if (Math.Abs(span) < 1e-12)
                    {
                        return p1.Depth;
                    }

                    var t = (distance - p1.Distance) / span;
                    return p1.Depth + t * (p2.Depth - p1.Depth);
                }
            }

            return pts[pts.Count - 1].Depth;
        }

        /// <summary>
        /// Converts local offsets and depths into a ready-formatted points string at absolute
        /// stations. Each depth is measured down from the deck edge elevation at that station.
        /// </summary>
        private static string BuildLocalVsdPolylinePoints(
            BreaseProject project,
            VerticalAlignmentList alignments,
            double centerSta,
            List<(double local, double depth)> localProfile,
            Func<double, double> mapX,
            Func<double, double> mapY)
        {
            var parts = new List<string>();

            foreach (var p in localProfile)
            {
                var sta = centerSta + p.local;

                var edgeElev = DeckElevationEvaluator.GetEdgeElevation(
                    alignments,
                    project.ConstantCrossSlope,
                    project.VaryingCrossSlopes,
                    project.CrossSlopeHorizontalDistance,
                    sta);

                var y = edgeElev - p.depth;

                parts.Add(FormattableString.Invariant($"{mapX(sta):0.###},{mapY(y):0.###}"));
            }

            return string.Join(" ", parts);
        }

        /// <summary>
        /// Station span, with both ends inclusive, where a variable-depth template governs the
        /// soffit, plus the templates and the center station they are measured from.
        /// </summary>
        private sealed class VsdWindow
        {
            public VsdWindow(
                double start,
                double end,
                Models.VariableTemplate? leftTemplate,
                Models.VariableTemplate? rightTemplate,
                double centerSta)
            {
                Start = start;
                End = end;
                LeftTemplate = leftTemplate;
                RightTemplate = rightTemplate;
                CenterSta = centerSta;
            }

            public double Start { get; }
            public double End { get; }
            public Models.VariableTemplate? LeftTemplate { get; }
            public Models.VariableTemplate? RightTemplate { get; }
            public double CenterSta { get; }
        }

        /// <summary>
        /// Pixel outlines of the deck. The top and soffit lists share the same x values in the same
        /// order.
        /// </summary>
        private sealed class DeckShape
        {
            public DeckShape(
                List<(double X, double Y)> deckTopPoints,
                List<(double X, double Y)> soffitBoundaryPoints,
                List<(double X, double Y)> deckPolygonPoints)
            {
                DeckTopPoints = deckTopPoints;
                SoffitBoundaryPoints = soffitBoundaryPoints;
                DeckPolygonPoints = deckPolygonPoints;
            }

            public List<(double X, double Y)> DeckTopPoints { get; }

            public List<(double X, double Y)> SoffitBoundaryPoints { get; }

            public List<(double X, double Y)> DeckPolygonPoints { get; }
        }

        /// <summary>
        /// Creates a window for each substructure whose templates reach past its center on either
        /// side. A template whose distances are all zero or less creates no window, and its
        /// stations stay on the plain soffit line.
        /// </summary>
        private static List<VsdWindow> BuildVsdWindows(
            BreaseProject project,
            List<SubstructureItem> subs,
            Func<SubstructureItem, SubstructureGeometryResult> getGeom)
        {
            var windows = new List<VsdWindow>();

            foreach (var sub in subs)
            {
                var centerSta = GetPlotStation(getGeom(sub));

                var leftTemplate = FindTemplate(project, sub.VsdLeft);
                var rightTemplate = FindTemplate(project, sub.VsdRight);

                double leftReach = 0.0;
                double rightReach = 0.0;

                if (leftTemplate != null && leftTemplate.Count > 0)
                {
                    leftReach = leftTemplate.Max(p => p.Distance);
                }

                if (rightTemplate != null && rightTemplate.Count > 0)
                {
                    rightReach = rightTemplate.Max(p => p.Distance);
                }

                if (leftReach > 0.0 || rightReach > 0.0)
                {
                    windows.Add(new VsdWindow(
                        centerSta - leftReach,
                        centerSta + rightReach,
                        leftTemplate,
                        rightTemplate,
                        centerSta));
                }
            }

            return windows;
        }

        /// <summary>
        /// Walks the samples in station order and collects runs that lie outside every window. A
        /// sample inside any window closes the current run. Window bounds are inclusive with no
        /// slack, so breakpoints at a window's ends belong to the window. Runs shorter than two
        /// points are discarded.
        /// </summary>
        private static List<List<(double sta, double deckTop, double soffit)>> SplitSampledOutsideWindows(
            List<(double sta, double deckTop, double soffit)> sampled,
            List<VsdWindow> windows)
        {
            bool IsInsideWindow(double sta)
            {
                foreach (var w in windows)
                {
                    if (sta >= w.Start && sta <= w.End)
                    {
                        return true;
                    }
                }
                return false;
            }

            var segments = new List<List<(double sta, double deckTop, double soffit)>>();
            var current = new List<(double sta, double deckTop, double soffit)>();

            foreach (var pt in sampled.OrderBy(p => p.sta))
            {
                if (IsInsideWindow(pt.sta))
                {
                    if (current.Count >= 2)
                    {
                        segments.Add(current);
                    }
                    current = new List<(double sta, double deckTop, double soffit)>();
                }
                else
                {
                    current.Add(pt);
                }
            }

            if (current.Count >= 2)
            {
                segments.Add(current);
            }

            return segments;
        }

        /// <summary>
        /// Draws each support as column, footing, seal and piles, with a label underneath. Each
        /// part is skipped when the elevations it needs are missing.
        /// </summary>
        private static void RenderSubstructures(SvgBuilder svg, RenderModel model)
        {
            foreach (var sub in model.Substructures)
            {
                var geom = model.GetGeometry(sub);
                var plotSta = GetPlotStation(geom);
                var xSub = model.MapX(plotSta);
                // Blank or unparsable widths fall back to 1.2 units, and the drawn column is never
                // narrower than 6 px.
                var colWidthFt = ParseDoubleOrDefault(sub.ColumnTopWidth, 1.2);
                var colWidthPx = Math.Max(6.0, colWidthFt * model.PxPerFtX);

                DrawColumn(svg, model, sub, geom, xSub, colWidthPx);
                DrawFooting(svg, model, sub, xSub, colWidthPx);
                DrawTremieSeal(svg, model, sub, xSub, colWidthPx);
                DrawPiles(svg, model, sub, xSub);

                var label = GetSubstructureLabel(sub);
                var labelElevation = GetLabelElevation(sub, geom);
                // The label sits 18 px below the lowest known elevation and is clamped to y 492 so
                // it stays on the canvas.
                var labelY = Math.Min(SvgHeight - 8, model.MapY(labelElevation) + 18);

                svg.Text(
                    x: xSub,
                    y: labelY,
                    text: EscapeXml(label),
                    fontSize: 11,
                    fill: "#222",
                    anchor: "middle");
            }
        }

        /// <summary>
        /// The column runs from the computed soffit elevation at the center down to the footing
        /// top, so it is drawn only when a footing top exists.
        /// </summary>
        private static void DrawColumn(
            SvgBuilder svg,
            RenderModel model,
            SubstructureItem sub,
            SubstructureGeometryResult geom,
            double xSub,
            double colWidthPx)
        {
            if (!sub.FootingTopElevation.HasValue)
            {
                return;
            }

            var yColumnBottom = model.MapY(geom.SoffitCenterElevation);
            var yFootingTop = model.MapY(sub.FootingTopElevation.Value);

            DrawVerticalRect(svg, xSub, yColumnBottom, yFootingTop, colWidthPx,
                fill: "#cfcfcf", stroke: "#444", strokeWidth: 1.0);
        }

        private static void DrawFooting(
            SvgBuilder svg,
            RenderModel model,
            SubstructureItem sub,
            double xSub,
            double colWidthPx)
        {
            if (!sub.FootingTopElevation.HasValue || !sub.FootingBottomElevation.HasValue)
            {
                return;
            }

            var footingWidthFt = ParseDoubleOrDefault(sub.FootingWidth, 2.5);
            // A footing is at least 8 px wider than the column so it reads as a separate block.
            // With a 6 px column it is at least 14 px.
            var footingWidthPx = Math.Max(colWidthPx + 8, footingWidthFt * model.PxPerFtX);

            var yFootingTop = model.MapY(sub.FootingTopElevation.Value);
            var yFootingBottom = model.MapY(sub.FootingBottomElevation.Value);

            DrawVerticalRect(svg, xSub, yFootingTop, yFootingBottom, footingWidthPx,
                fill: "#9a9a9a", stroke: "#444", strokeWidth: 1.0);
        }

        /// <summary>
        /// The seal uses the footing width rule, so it lines up with the footing drawn above it.
        /// </summary>
        private static void DrawTremieSeal(
            SvgBuilder svg,
            RenderModel model,
            SubstructureItem sub,
            double xSub,
            double colWidthPx)
        {
            if (!sub.TremieSealTopElevation.HasValue || !sub.TremieSealBottomElevation.HasValue)
            {
                return;
            }

            var footingWidthFt = ParseDoubleOrDefault(sub.FootingWidth, 2.5);
            var sealWidthPx = Math.Max(colWidthPx + 8, footingWidthFt * model.PxPerFtX);

            var yTop = model.MapY(sub.TremieSealTopElevation.Value);
            var yBottom = model.MapY(sub.TremieSealBottomElevation.Value);

            DrawVerticalRect(svg, xSub, yTop, yBottom, sealWidthPx,
                fill: "#7f7f7f", stroke: "#444", strokeWidth: 1.0);
        }

        private static void DrawPiles(
                    SvgBuilder svg,
                    RenderModel model,
                    SubstructureItem sub,
                    double xSub)
        {
            if (!sub.PileTipElevation.HasValue)
            {
                return;
            }

            // Piles start at the seal bottom, otherwise at the footing bottom, otherwise at the
            // tip itself, which gives a zero-length pile.
            var elevationTopPile = sub.TremieSealBottomElevation ?? sub.FootingBottomElevation ?? sub.PileTipElevation.Value;
            var elevationBottomPile = sub.PileTipElevation.Value;

            // Incomplete pile data draws a dashed line over the pile's height with a question mark
            // beside it, instead of guessing sizes.
            if (!TryGetCompletePileGeometry(sub, out var pileDiaFt, out var pileCount, out var pileCenterSpacingFt))
            {
                var yTopFallback = model.MapY(elevationTopPile);
                var yBottomFallback = model.MapY(elevationBottomPile);

                svg.Line(xSub,
                    yTopFallback,
                    xSub,
                    yBottomFallback,
                    stroke: "#4f4f4f",
                    strokeWidth: 1.8,
                    lineCap: "butt",
                    dashArray: "4 3");

                svg.Text(xSub + 6,
                    (yTopFallback + yBottomFallback) / 2 + 4,
                    "?",
                    fontSize: 11,
                    fill: "#4f4f4f",
                    anchor: "start");

                return;
            }

            // Piles are spread symmetrically about the support. Three piles at 5 units spacing
            // with 2.5 px per unit sit at -12.5, 0 and +12.5 px. Each pile is at least 4 px wide.
            var pileCenterSpacingPx = pileCenterSpacingFt * model.PxPerFtX;
            var pileWidthPx = Math.Max(4.0, pileDiaFt * model.PxPerFtX);
            var xStartCenter = xSub - (pileCount - 1) * pileCenterSpacingPx / 2.0;
            var yTop = model.MapY(elevationTopPile);
            var yBottom = model.MapY(elevationBottomPile);

            for (var i = 0; i < pileCount; i++)
            {
                var xPileCenter = xStartCenter + i * pileCenterSpacingPx;
                DrawVerticalRect(svg, xPileCenter, yTop, yBottom, pileWidthPx,
                    fill: "#4f4f4f", stroke: "#444", strokeWidth: 0.8);
            }
        }

        /// <summary>
        /// Repeats the width rules of DrawColumn and DrawFooting so the deck edge lines up with the
        /// drawn support. A seal alone does not widen it.
        /// </summary>
        private static double GetEndOuterWidthPx(SubstructureItem sub, double pxPerFtX)
        {
            var colWidthFt = ParseDoubleOrDefault(sub.ColumnTopWidth, 1.2);
            var colWidthPx = Math.Max(6.0, colWidthFt * pxPerFtX);

            if (sub.FootingTopElevation.HasValue && sub.FootingBottomElevation.HasValue)
            {
                var footingWidthFt = ParseDoubleOrDefault(sub.FootingWidth, 2.5);
                return Math.Max(colWidthPx + 8.0, footingWidthFt * pxPerFtX);
            }

            return colWidthPx;
        }

        /// <summary>
        /// Name keywords are checked in the order Abut, Pier, Bent, so a name containing both Pier
        /// and Abut is labelled Abut. A non-blank item number is appended after a space.
        /// </summary>
        private static string GetSubstructureLabel(SubstructureItem sub)
        {
            var name = sub.Name ?? string.Empty;

            if (name.IndexOf("Abut", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                if (string.IsNullOrWhiteSpace(sub.ItemNumber))
                {
                    return "Abut";
                }

                return $"Abut {sub.ItemNumber}";
            }

            if (name.IndexOf("Pier", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                if (string.IsNullOrWhiteSpace(sub.ItemNumber))
                {
                    return "Pier";
                }

                return $"Pier {sub.ItemNumber}";
            }

            if (name.IndexOf("Bent", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                if (string.IsNullOrWhiteSpace(sub.ItemNumber))
                {
                    return "Bent";
                }

                return $"Bent {sub.ItemNumber}";
            }

            if (string.IsNullOrWhiteSpace(sub.ItemNumber))
            {
                return "Item";
            }

            return $"Item {sub.ItemNumber}";
        }

        /// <summary>
        /// Chooses the lowest elevation that is known, trying the pile tip first and the computed
        /// soffit last.
        /// </summary>
        private static double GetLabelElevation(SubstructureItem sub, SubstructureGeometryResult geom)
        {
            if (sub.PileTipElevation.HasValue) return sub.PileTipElevation.Value;
            if (sub.ItemBottomElevation.HasValue) return sub.ItemBottomElevation.Value;
            if (sub.TremieSealBottomElevation.HasValue) return sub.TremieSealBottomElevation.Value;
            if (sub.FootingBottomElevation.HasValue) return sub.FootingBottomElevation.Value;
            if (sub.FootingTopElevation.HasValue) return sub.FootingTopElevation.Value;
            return geom.SoffitCenterElevation;
        }

        /// <summary>
        /// Draws a rectangle centered on centerX. The top and bottom can be given in either order,
        /// and the height is never negative.
        /// </summary>
        private static void DrawVerticalRect(
            SvgBuilder svg,
            double centerX,
            double yTop,
            double yBottom,
            double width,
            string fill,
            string stroke,
            double strokeWidth)
        {
            var y = Math.Min(yTop, yBottom);
            var h = Math.Abs(yBottom - yTop);

            svg.Rect(
                x: centerX - width / 2.0,
                y: y,
                width: width,
                height: h,
                fill: fill,
                stroke: stroke,
                strokeWidth: strokeWidth);
        }

        /// <summary>
        /// Succeeds only with a positive diameter, a positive count and a non-negative spacing. The
        /// spacing must also be positive unless there is a single pile, so two piles with spacing 0
        /// fall back to the dashed line.
        /// </summary>
        private static bool TryGetCompletePileGeometry(
            SubstructureItem sub,
            out double pileDiaFt,
            out int pileCount,
            out double pileCenterSpacingFt)
        {
            pileDiaFt = 0.0;
            pileCount = 0;
            pileCenterSpacingFt = 0.0;

            if (!TryParsePositiveDouble(sub.PileWidth, out pileDiaFt))
            {
                return false;
            }

            if (!TryParsePositiveInt(sub.PileNumber, out pileCount))
            {
                return false;
            }

            if (!TryParseNonNegativeDouble(sub.PileSpacing, out pileCenterSpacingFt))
            {
                return false;
            }

            return pileCount == 1 || pileCenterSpacingFt > 0.0;
        }

        /// <summary>
        /// Parses with the invariant culture and allows thousands separators, so "1,200" reads as
        /// 1200. Null, blank or unparsable text gives the default.
        /// </summary>
        private static double ParseDoubleOrDefault(string? text, double defaultValue)
        {
            if (text == null)
            {
                return defaultValue;
            }

            text = text.Trim();

            if (text.Length == 0)
            {
                return defaultValue;
            }

            if (double.TryParse(
                text,
                NumberStyles.Float | NumberStyles.AllowThousands,
                CultureInfo.InvariantCulture,
                out var value))
            {
                return value;
            }

            return defaultValue;
        }

        private static int ParseIntOrDefault(string? text, int defaultValue)
        {
            if (text == null)
            {
                return defaultValue;
            }

            text = text.Trim();

            if (text.Length == 0)
            {
                return defaultValue;
            }

            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intValue))
            {
                return intValue;
            }

            if (double.TryParse(
                text,
                NumberStyles.Float | NumberStyles.AllowThousands,
                CultureInfo.InvariantCulture,
                out var dblValue)
                && !double.IsNaN(dblValue)
                && !double.IsInfinity(dblValue)
                && dblValue >= int.MinValue
                && dblValue <= int.MaxValue)
            {
                return (int)dblValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// Accepts whole numbers directly and truncates decimals, so "3.7" gives 3 and "0.5" gives
        /// 0, which fails.
        /// </summary>
        private static bool TryParsePositiveInt(string? text, out int value)
        {
            value = 0;

            if (text == null)
            {
                return false;
            }

            text = text.Trim();

            if (text.Length == 0)
            {
                return false;
            }

            // Integer style rejects separators and decimals, which then fall through to the double
            // parse below. A parsed value of zero or less fails but stays in the out value.
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value > 0;
            }

            // The double path also accepts thousands separators, so "1,000" gives 1000.
            if (double.TryParse(
                text,
                NumberStyles.Float | NumberStyles.AllowThousands,
                CultureInfo.InvariantCulture,
                out var dblValue)
                && !double.IsNaN(dblValue)
                && !double.IsInfinity(dblValue)
                && dblValue > 0
                && dblValue <= int.MaxValue)
            {
                value = (int)dblValue;
                return value > 0;
            }

            return false;
        }

        /// <summary>
        /// Success requires both a finite parse and a value above zero. On failure the out value
        /// may still hold the parsed number.
        /// </summary>
        private static bool TryParsePositiveDouble(string? text, out double value)
        {
            return TryParseDouble(text, out value) && value > 0.0;
        }

        /// <summary>
        /// Like the positive check but admits zero, which pile spacing needs when there is a single
        /// pile.
        /// </summary>
        private static bool TryParseNonNegativeDouble(string? text, out double value)
        {
            return TryParseDouble(text, out value) && value >= 0.0;
        }

        /// <summary>
        /// Fails on null, blank, unparsable, NaN or infinite input, with value left at 0 or at the
        /// parsed number.
        /// </summary>
        private static bool TryParseDouble(string? text, out double value)
        {
            value = 0.0;

            if (text == null)
            {
                return false;
            }

            text = text.Trim();

            if (text.Length == 0)
            {
                return false;
            }

            return double.TryParse(
                text,
                NumberStyles.Float | NumberStyles.AllowThousands,
                CultureInfo.InvariantCulture,
                out value)
                && !double.IsNaN(value)
                && !double.IsInfinity(value);
        }

        /// <summary>
        /// Immutable snapshot that passes everything computed by BuildRenderModel to the draw
        /// methods. It holds source data, pixel outlines, windows, overlays and the mapping
        /// functions.
        /// </summary>
        private sealed class RenderModel
        {
            public RenderModel(
                BreaseProject project,
                VerticalAlignmentList alignments,
                List<SubstructureItem> substructures,
                Func<SubstructureItem, SubstructureGeometryResult> getGeometry,
                string lengthUnit,
                double plotWidth,
                double plotHeight,
                double pxPerFtX,
                double stationGrid,
                double stationGridStart,
                double stationGridEnd,
                double yMinGrid,
                double yMaxGrid,
                Func<double, double> mapX,
                Func<double, double> mapY,
                List<(double sta, double deckTop, double soffit)> sampledProfile,
                List<(double X, double Y)> deckTopPoints,
                List<(double X, double Y)> soffitBoundaryPoints,
                List<(double X, double Y)> deckPolygonPoints,
                List<VsdWindow> vsdWindows,
                List<List<(double sta, double deckTop, double soffit)>> outsideSoffitSegments,
                List<SectionOverlay> sectionOverlays,
                DraftOverlay? draftOverlay,
                double xStart,
                double xEnd,
                double yDeckStart,
                double ySoffitStart,
                double yDeckEnd,
                double ySoffitEnd,
                string? emptyMessage)
            {
                Project = project;
                Alignments = alignments;
                Substructures = substructures;
                GetGeometry = getGeometry;
                LengthUnit = lengthUnit;
                PlotWidth = plotWidth;
                PlotHeight = plotHeight;
                PxPerFtX = pxPerFtX;
                StationGrid = stationGrid;
                StationGridStart = stationGridStart;
                StationGridEnd = stationGridEnd;
                YMinGrid = yMinGrid;
                YMaxGrid = yMaxGrid;
                MapX = mapX;
                MapY = mapY;
                SampledProfile = sampledProfile;
                DeckTopPoints = deckTopPoints;
                SoffitBoundaryPoints = soffitBoundaryPoints;
                DeckPolygonPoints = deckPolygonPoints;
                VsdWindows = vsdWindows;
                OutsideSoffitSegments = outsideSoffitSegments;
                SectionOverlays = sectionOverlays;
                DraftOverlay = draftOverlay;
                XStart = xStart;
                XEnd = xEnd;
                YDeckStart = yDeckStart;
                YSoffitStart = ySoffitStart;
                YDeckEnd = yDeckEnd;
                YSoffitEnd = ySoffitEnd;
                EmptyMessage = emptyMessage;
            }

            public BreaseProject Project { get; }
            public VerticalAlignmentList Alignments { get; }
            public List<SubstructureItem> Substructures { get; }
            public Func<SubstructureItem, SubstructureGeometryResult> GetGeometry { get; }
            public string LengthUnit { get; }
            public double PlotWidth { get; }
            public double PlotHeight { get; }
            public double PxPerFtX { get; }
            public double StationGrid { get; }
            public double StationGridStart { get; }
            public double StationGridEnd { get; }
            public double YMinGrid { get; }
            public double YMaxGrid { get; }
            public Func<double, double> MapX { get; }
            public Func<double, double> MapY { get; }
            public List<(double sta, double deckTop, double soffit)> SampledProfile { get; }
            public List<(double X, double Y)> DeckTopPoints { get; }
            public List<(double X, double Y)> SoffitBoundaryPoints { get; }
            public List<(double X, double Y)> DeckPolygonPoints { get; }
            public List<VsdWindow> VsdWindows { get; }
            public List<List<(double sta, double deckTop, double soffit)>> OutsideSoffitSegments { get; }
            public List<SectionOverlay> SectionOverlays { get; }
            public DraftOverlay? DraftOverlay { get; }
            public double XStart { get; }
            public double XEnd { get; }
            public double YDeckStart { get; }
            public double YSoffitStart { get; }
            public double YDeckEnd { get; }
            public double YSoffitEnd { get; }
            public string? EmptyMessage { get; }

            /// <summary>
            /// Builds a placeholder model that only carries a message. Its mappings return 0 and
            /// its geometry lookup throws, so Render must stop before drawing.
            /// </summary>
            public static RenderModel Empty(BreaseProject project, string message)
            {
                return new RenderModel(
                    project: project,
                    alignments: new VerticalAlignmentList(),
                    substructures: new List<SubstructureItem>(),
                    getGeometry: _ => throw new InvalidOperationException("No geometry available."),
                    lengthUnit: "ft",
                    plotWidth: 0,
                    plotHeight: 0,
                    pxPerFtX: 1.0,
                    stationGrid: 25,
                    stationGridStart: 0,
                    stationGridEnd: 0,
                    yMinGrid: 0,
                    yMaxGrid: 0,
                    mapX: _ => 0,
                    mapY: _ => 0,
                    sampledProfile: new List<(double sta, double deckTop, double soffit)>(),
                    deckTopPoints: new List<(double X, double Y)>(),
                    soffitBoundaryPoints: new List<(double X, double Y)>(),
                    deckPolygonPoints: new List<(double X, double Y)>(),
                    vsdWindows: new List<VsdWindow>(),
                    outsideSoffitSegments: new List<List<(double sta, double deckTop, double soffit)>>(),
                    sectionOverlays: new List<SectionOverlay>(),
                    draftOverlay: null,
                    xStart: 0,
                    xEnd: 0,
                    yDeckStart: 0,
                    ySoffitStart: 0,
                    yDeckEnd: 0,
                    ySoffitEnd: 0,
                    emptyMessage: message);
            }
        }

        // -------------------------------------------------------------------------
        // SVG string builder
        // -------------------------------------------------------------------------

        private sealed class SvgBuilder
        {
            /// <summary>
            /// Accumulates the SVG markup. Each element is appended on its own line in call order,
            /// which determines stacking.
            /// </summary>
            private readonly StringBuilder _sb = new StringBuilder();

            /// <summary>
            /// The canvas size is also the viewBox, so pixel coordinates elsewhere map one to one.
            /// The border and white background are set with inline style.
            /// </summary>
            public void BeginSvg(double width, double height, string ariaLabel)
            {
                _sb.AppendLine($@"
<svg xmlns=""http://www.w3.org/2000/svg""
     width=""{width}"" height=""{height}"" viewBox=""0 0 {width} {height}""
     role=""img"" aria-label=""{EscapeXml(ariaLabel)}""
     style=""border:1px solid #ccc; background:#fff;"">");
            }

            public void EndSvg() => _sb.AppendLine("</svg>");

            /// <summary>
            /// Positions and sizes are written with one decimal. Stroke width uses the invariant
            /// culture.
            /// </summary>
            public void Rect(double x, double y, double width, double height, string fill, string stroke, double strokeWidth)
            {
                _sb.AppendLine(FormattableString.Invariant($@"
  <rect x=""{x:F1}"" y=""{y:F1}"" width=""{width:F1}"" height=""{height:F1}""
        fill=""{fill}"" stroke=""{stroke}"" stroke-width=""{strokeWidth.ToString(CultureInfo.InvariantCulture)}"" />"));
            }

            /// <summary>
            /// The dash attribute is written only when a pattern is given.
            /// </summary>
            public void Line(double x1, double y1, double x2, double y2, string stroke, double strokeWidth, string lineCap = "butt", string? dashArray = null)
            {
                var dash = string.IsNullOrWhiteSpace(dashArray) ? string.Empty : $" stroke-dasharray=\"{dashArray}\"";
                _sb.AppendLine(FormattableString.Invariant($@"
  <line x1=""{x1:F1}"" y1=""{y1:F1}"" x2=""{x2:F1}"" y2=""{y2:F1}""
        stroke=""{stroke}"" stroke-width=""{strokeWidth.ToString(CultureInfo.InvariantCulture)}"" stroke-linecap=""{lineCap}""{dash} />"));
            }

            /// <summary>
            /// The text is written as given, so callers escape any content that needs it.
            /// </summary>
            public void Text(double x, double y, string text, double fontSize, string fill, string anchor = "start")
            {
                _sb.AppendLine(FormattableString.Invariant($@"
  <text x=""{x:F1}"" y=""{y:F1}""
        text-anchor=""{anchor}"" font-size=""{fontSize.ToString(CultureInfo.InvariantCulture)}"" fill=""{fill}"">{text}</text>"));
            }

            /// <summary>
            /// Rotates the text about its own anchor point, so a -90 angle reads bottom to top and
            /// stays centered on (x, y).
            /// </summary>
            public void RotatedText(double x, double y, string text, double angle, double fontSize, string fill, string anchor = "start")
            {
                _sb.AppendLine(FormattableString.Invariant($@"
  <text x=""{x:F1}"" y=""{y:F1}""
        text-anchor=""{anchor}""
        transform=""rotate({angle.ToString(CultureInfo.InvariantCulture)} {x:F1} {y:F1})""
        font-size=""{fontSize.ToString(CultureInfo.InvariantCulture)}"" fill=""{fill}"">{EscapeXml(text)}</text>"));
            }

            public void Polyline(IEnumerable<PlotPoint> points, string stroke, double strokeWidth, string? dashArray = null, string lineCap = "butt", string lineJoin = "miter")
            {
                RawPolyline(FormatPoints(points.Select(p => (p.X, p.Y))), stroke, strokeWidth, lineCap, lineJoin, dashArray);
            }

            public void Polyline(IEnumerable<(double X, double Y)> points, string stroke, double strokeWidth, string? dashArray = null, string lineCap = "butt", string lineJoin = "miter")
            {
                RawPolyline(FormatPoints(points), stroke, strokeWidth, lineCap, lineJoin, dashArray);
            }

            /// <summary>
            /// Takes a points string that is already formatted. The fill is always none, so a
            /// polyline never paints an area.
            /// </summary>
            public void RawPolyline(string points, string stroke, double strokeWidth, string lineCap, string lineJoin, string? dashArray = null)
            {
                var dash = string.IsNullOrWhiteSpace(dashArray) ? string.Empty : $" stroke-dasharray=\"{dashArray}\"";
                _sb.AppendLine(@"
  <polyline points=""" + points + @"""
            fill=""none"" stroke=""" + stroke + @""" stroke-width=""" + strokeWidth.ToString(CultureInfo.InvariantCulture) + @"""
            stroke-linecap=""" + lineCap + @""" stroke-linejoin=""" + lineJoin + @"""" + dash + @" />");
            }

            public void Polygon(IEnumerable<(double X, double Y)> points, string fill, string stroke, double strokeWidth)
            {
                _sb.AppendLine(@"
  <polygon points=""" + FormatPoints(points) + @"""
           fill=""" + fill + @"""
           stroke=""" + stroke + @"""
           stroke-width=""" + strokeWidth.ToString(CultureInfo.InvariantCulture) + @""" />");
            }

            /// <summary>
            /// Appends markup as given. Marker strings use it because they are assembled elsewhere.
            /// </summary>
            public void Raw(string raw)
            {
                _sb.AppendLine(raw);
            }

            public string Build() => _sb.ToString();

            /// <summary>
            /// Writes points as x,y pairs with at most three decimals, separated by spaces, as the
            /// SVG points attribute expects.
            /// </summary>
            private static string FormatPoints(IEnumerable<(double X, double Y)> points)
            {
                return string.Join(" ",
                    points.Select(p => FormattableString.Invariant($"{p.X:0.###},{p.Y:0.###}")));
            }
        }
    }
}

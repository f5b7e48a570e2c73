/*
 * Geometry tests: the sample project rendered as SVG, the station and elevation of cross section
 * points, centre line elevations from vertical curves and grades, interpolated cross slopes with
 * deck edge and soffit elevations, and substructure geometry with skew. Most expected values come
 * from one crest curve running from station 100 to 200 at elevation 50, with grades of +0.02 and
 * -0.02.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Fenvafen.Core.Geometry;
using Fenvafen.Core.Models;
using Fenvafen.Core.Readers;
using Xunit;

namespace Brease.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Loaded afresh on each call, so a test that changes the project affects no other test.
        /// </summary>
        private static BreaseProject Sample() => new CbzBreaseProjectLoader().LoadFromCbz(LoaderTests.Sample);

        /// <summary>
        /// At 150 the curve gives 50 + 50 × 0.02 − (0.04 / 200) × 50² = 50.5.
        /// </summary>
        private static VerticalAlignmentList Curve() => new VerticalAlignmentList
        {
            new VerticalCurve { PVCStation = 100, PVCElevation = 50, PVCGrade = 0.02, PVTStation = 200, PVTElevation = 50, PVTGrade = -0.02 }
        };

        [Fact]
        public void RendersProfileAsSvgWithSections()
        {
            string svg = BridgeProfileSvgRenderer.Render(Sample());
            var root = XDocument.Parse(svg).Root;
            Assert.Equal("svg", root.Name.LocalName);
            Assert.Contains(root.Descendants(), e => e.Name.LocalName == "polyline" || e.Name.LocalName == "path");
            // A null project yields a fragment opening with a div rather than an svg document.
            Assert.StartsWith("<div", BridgeProfileSvgRenderer.Render(null).Trim());
        }

        [Fact]
        public void CrossSectionPointStationAndElevation()
        {
            var section = new Section { Type = "Channel X-Section", VertOffset = 1, VertAdjustment = 0.5, RefFace = true };
            var point = new XData { HDist = 3, VDist = 2, VAdjustment = true };
            var sub = new SubstructureItem { Station = 150, BridgeSkew = "0", ColumnBottomWidth = "4" };
            var slope = new ConstantCrossSlope { Slope = 0.02 };

            var result = CrossSectionPointCalculator.Calculate(section, point, sub, Curve(), slope, null, 10);
            Assert.Equal(155, result.Station);
            // centre line at 155: 50 + 55*0.02 - 0.0002*55^2 = 50.495; + 0.2 slope + 1 offset - 0.5 - 2
            Assert.Equal(49.195, result.Elevation, 6);
            // Station 155 is written in hundreds, plus the rest to two places.
            Assert.Equal("1+55.00", result.StationString);

            section.Type = "Engineering Plans";
            point.Elevation = 88;
            // For this section type the point's own elevation wins, unless deck based elevation
            // mode is asked for.
            Assert.Equal(88, CrossSectionPointCalculator.Calculate(section, point, sub, Curve(), slope, null, 10).Elevation);
            Assert.Equal(49.195, CrossSectionPointCalculator.Calculate(section, point, sub, Curve(), slope, null, 10,
                elevationMode: CrossSectionPointElevationMode.DeckBasedElevation).Elevation, 6);
        }

        [Fact]
        public void VerticalCurvesWinOverGradesAndTangentsExtend()
        {
            var list = Curve();
            Assert.Equal(50.5, VerticalAlignmentEvaluator.GetCenterLineElevation(list, 150), 9);
            // Beyond the curve the tangents extend: at 90, 50 − 10 × 0.02 = 49.8; at 210, 50 − 10
            // × 0.02 = 49.8.
            Assert.Equal(49.8, VerticalAlignmentEvaluator.GetCenterLineElevation(list, 90), 9);
            Assert.Equal(49.8, VerticalAlignmentEvaluator.GetCenterLineElevation(list, 210), 9);
            list.Add(new LevelGrade { Elevation = 10 });
            // The added level grade does not change the value at 150, because the curve there
            // takes precedence.
            Assert.Equal(50.5, VerticalAlignmentEvaluator.GetCenterLineElevation(list, 150), 9);

            var grades = new VerticalAlignmentList
            {
                new ConstantGrade { StartStation = 0, EndStation = 100, StartElevation = 10, Grade = 0.01 },
                new LevelGrade { StartStation = 100, EndStation = 200, Elevation = 20 },
            };
            // 10 + 50 × 0.01 = 10.5; an empty list gives 0.
            Assert.Equal(10.5, VerticalAlignmentEvaluator.GetCenterLineElevation(grades, 50), 9);
            Assert.Equal(20, VerticalAlignmentEvaluator.GetCenterLineElevation(grades, 150));
            Assert.Equal(0, VerticalAlignmentEvaluator.GetCenterLineElevation(new VerticalAlignmentList(), 5));
        }

        [Fact]
        public void DeckElevationsFollowInterpolatedVaryingCrossSlope()
        {
            var varying = new VaryCrossSlopeList
            {
                new VaryingCrossSlope { Station = 100, Slope = 0.02 },
                new VaryingCrossSlope { Station = 200, Slope = 0.04 },
            };
            // Halfway between 0.02 and 0.04 gives 0.03; beyond either end the slope stays at that
            // end's value.
            Assert.Equal(0.03, CrossSlopeEvaluator.GetSlope(null, varying, 150), 9);
            Assert.Equal(0.02, CrossSlopeEvaluator.GetSlope(null, varying, 50), 9);
            Assert.Equal(0.04, CrossSlopeEvaluator.GetSlope(null, varying, 250), 9);
            // A constant slope, when given, takes precedence over the varying list.
            Assert.Equal(0.01, CrossSlopeEvaluator.GetSlope(new ConstantCrossSlope { Slope = 0.01 }, varying, 150));

            double edge = DeckElevationEvaluator.GetEdgeElevation(Curve(), null, varying, 10, 150);
            // At offset 10 the edge is 50.5 + 10 × 0.03 = 50.8.
            Assert.Equal(50.5 + 0.3, edge, 9);
            Assert.Equal(edge - 4, DeckElevationEvaluator.GetSoffitElevation(Curve(), null, varying, 10, 150, 4), 9);
        }

        [Fact]
        public void SubstructureGeometryAndSkew()
        {
            var project = Sample();
            var pier = project.Substructures[1];
            var g = SubstructureGeometryEvaluator.Compute(project, pier);
            Assert.Equal(1150, g.CenterStation);
            Assert.Equal(0, g.SkewDegrees);
            Assert.True(g.SoffitLeftElevation < g.SoffitCenterElevation + 1 && g.SoffitCenterElevation > 90);
            // The shift is tan 30° × 10 ≈ 5.774.
            Assert.Equal(Math.Tan(Math.PI / 6) * 10, SkewEvaluator.GetSkewStationShift(10, 30), 9);
            pier.BridgeSkew = "30";
            // The changed skew must move the left evaluation station away from its zero skew
            // value.
            Assert.NotEqual(g.LeftEvaluationStation, SubstructureGeometryEvaluator.Compute(project, pier).LeftEvaluationStation);
        }
    }
}

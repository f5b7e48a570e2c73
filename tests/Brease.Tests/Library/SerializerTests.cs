/*
 * CbzCrossSectionSerializer writes the sample's cross-section block as it stands, and a section
 * with quotes, a constant elevation and fractional values reads back unchanged; the program's
 * elevation mode names pick the calculator's direct and deck-based elevations.
 */
using System.IO;
using System.Text;
using Fenvafen.Core.Geometry;
using Fenvafen.Core.Models;
using Fenvafen.Core.Readers;
using Fenvafen.Core.Services;
using Xunit;

namespace Brease.Tests
{
    public class SerializerTests
    {
        [Fact]
        public void WritesSampleCrossSectionBlockAsTheFileHoldsIt()
        {
            var project = new CbzBreaseProjectLoader().LoadFromCbz(LoaderTests.Sample);
            // The block is searched for in the sample after CRLF is turned into LF, so it must
            // match the file's text exactly and use LF line endings.
            string block = CbzCrossSectionSerializer.BuildCrossSectionSection(project.CrossSections);
            // The program writes a blank line before the next block's header.
            Assert.Contains("\n" + block + "\n#CHART DATA#", File.ReadAllText(LoaderTests.Sample).Replace("\r\n", "\n"));
        }

        [Fact]
        public void QuotedDescriptionConstantElevationAndFractionsReadBack()
        {
            // One third has no short decimal form, so reading VertAdjustment back equal checks
            // that the writer keeps full double precision. Comments "a=b" checks that a value may
            // contain the "=" used in the block's key=value lines.
            var section = new Section(1)
            {
                Date = "3/7/2021", Type = "Channel X-Section", Comments = "a=b", Collector = "me",
                VertOffset = 0.1, VertAdjustment = 1.0 / 3, RefConstantVertical = true, RefConstantVerticalElevation = 101.25
            };
            // The description holds a comma and quotes inside a comma-separated row; VDist is left
            // unset here and reads back as 0.
            section.Data.Add(new XData { Point = 1, FromItem = 0, FromItemNumber = "1", HDist = -12.345, VAdjustment = true,
                Description = "toe, \"left\" bank", Station = 1037.655, Elevation = 88.123456789 });
            string text = CbzCrossSectionSerializer.BuildCrossSectionSection(new[] { section });

            // The text holds only the cross-section block, and the loader reads it on its own.
            var read = new CbzBreaseProjectLoader().LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes(text)), "x.cbz").CrossSections;
            var s = Assert.Single(read);
            Assert.Equal(("a=b", 0.1, 1.0 / 3, true, (double?)101.25), (s.Comments, s.VertOffset, s.VertAdjustment, s.RefConstantVertical, s.RefConstantVerticalElevation));
            var p = Assert.Single(s.Data);
            Assert.Equal("toe, \"left\" bank", p.Description);
            Assert.Equal((-12.345, 0.0, true, 1037.655, 88.123456789), (p.HDist.Value, p.VDist.Value, p.VAdjustment, p.Station, p.Elevation));
        }

        [Fact]
        public void ProgramModeNamesSelectDirectAndDeckBasedElevation()
        {
            var channel = new Section { Type = "Channel X-Section" };
            var plans = new Section { Type = "Engineering Plans" };
            var point = new XData { VDist = 2, Elevation = 88 };
            var level = new VerticalAlignmentList { new LevelGrade { Elevation = 100 } };

            // Both calls pass the same point and inputs. AbsoluteElevation gives 90, the value
            // passed in, not the point's stored 88. VerticalOffset gives 98, the level grade's 100
            // less the point's VDist of 2.
            Assert.Equal(90, CrossSectionPointCalculator.CalculateElevation(channel, point, 0, level, null, null, 0, 90, CrossSectionPointElevationMode.AbsoluteElevation));
            Assert.Equal(98, CrossSectionPointCalculator.CalculateElevation(plans, point, 0, level, null, null, 0, 90, CrossSectionPointElevationMode.VerticalOffset));
        }
    }
}

/*
 * Checks CbzCrossSectionStationElevationValidator and its issue formatter on hand-built point
 * rows. It then tests the text helpers, each with worked values: Stationing parsing and formatting
 * of station text, invariant number parsing and cross-slope normalization.
 */
using System.Linq;
using Fenvafen.Core.Utilities;
using Fenvafen.Core.Validation;
using Xunit;

namespace Brease.Tests
{
    public class ValidationAndTextTests
    {
        [Fact]
        public void ValidatorClassifiesStationElevationFieldsAndFormatterListsThem()
        {
            // The three rows cover a valid point, a non-numeric station with a blank elevation,
            // and a row that ends after its description so that both fields are missing.
            var lines = new[]
            {
                "#CROSS SECTION DATA#",
                "Cross Section Date=1/1/2020",
                "Section Type=XS",
                "Number of Points=3",
                "\tPoint Number, From Item, Horiz. Dist., Vert. Dist., Add Adjust., Description, Station, Elev.",
                "\t1,0,0,5,False,\"A\",1050,95.6,1",
                "\t2,0,0,5,False,\"B\",x1,,1",
                "\t3,0,0,5,False,\"C\"",
            };
            var results = CbzCrossSectionStationElevationValidator.ValidateLines(lines);
            // Every point row gets a result, the valid first row included.
            Assert.Equal(3, results.Count);
            Assert.False(results[0].IsMalformed);
            Assert.Equal(CbzNumericFieldStatus.NonNumeric, results[1].StationStatus);
            Assert.Equal(CbzNumericFieldStatus.Blank, results[1].ElevationStatus);
            Assert.Equal(CbzNumericFieldStatus.Missing, results[2].StationStatus);

            // With maxRows 1, only the first malformed row (point 2) is written out, and point 3
            // becomes the count line. Trimming '\r' lets either line ending pass.
            string block = CbzCrossSectionStationElevationValidationFormatter.FormatIssueBlock(results, maxRows: 1);
            Assert.Equal(new[]
            {
                CbzCrossSectionStationElevationValidationFormatter.DefaultHeader,
                "Date 1/1/2020, Type XS, Point 2: Station NonNumeric, Elev. Blank",
                "1 more malformed cross-section point row(s).",
            }, block.Split('\n').Select(l => l.TrimEnd('\r')));
            // A list with no malformed row gives an empty string, without even the header.
            Assert.Equal(string.Empty, CbzCrossSectionStationElevationValidationFormatter.FormatIssueBlock(results.Take(1)));
        }

        /// <summary>
        /// For "3+25.5", 3 × 100 + 25.5 = 325.5. A thousands comma is accepted without a plus. A
        /// leading minus negates the whole station, and a second minus on the offset still gives
        /// -325.
        /// </summary>
        [Theory]
        [InlineData("3+25.5", 325.5)]
        [InlineData("1,234.5", 1234.5)]
        [InlineData("-3+25.00", -325)]
        [InlineData("-3+-25.00", -325)]
        public void StationTextParses(string text, double expected)
        {
            Assert.True(Stationing.TryParse(text, out double station));
            // Compared to six decimal places.
            Assert.Equal(expected, station, 6);
        }

        [Fact]
        public void StationTextFormatsAndRejects()
        {
            // A comma in the part before the plus, or blank text, fails to parse.
            Assert.False(Stationing.TryParse("1,000+25", out _));
            Assert.False(Stationing.TryParse(" ", out _));
            // Output has two decimals with carry: 1099.999 rounds to 1100.00 and prints as
            // "11+00.00". -5.5 keeps its sign in front of "0+05.50".
            Assert.Equal("3+25.46", Stationing.ToString(325.456));
            Assert.Equal("11+00.00", Stationing.ToString(1099.999));
            Assert.Equal("-0+05.50", Stationing.ToString(-5.5));
            // WholeStationAxis rounds to a whole number, so 1299.6 shows as "13+00";
            // DecimalStation keeps the fraction, as in "12+34.5".
            Assert.Equal("12+50", Stationing.FormatLabel(1250, StationLabelDisplayMode.WholeStationAxis));
            Assert.Equal("13+00", Stationing.FormatLabel(1299.6, StationLabelDisplayMode.WholeStationAxis));
            Assert.Equal("12+34.5", Stationing.FormatLabel(1234.5, StationLabelDisplayMode.DecimalStation));
        }

        [Fact]
        public void NumericParsingAndCrossSlopeNormalization()
        {
            // Spaces are trimmed and a thousands comma is allowed; parentheses are not read as a
            // negative and give 0.
            Assert.Equal(1234.5, NumericParsing.ParseDoubleOrZeroInvariantAllowThousands(" 1,234.5 "));
            Assert.Equal(0, NumericParsing.ParseDoubleOrZeroInvariantAllowThousands("(5)"));
            // 2.0 is taken as a percent and becomes 0.02, while 1.0 is returned unchanged.
            // VaryingRatio divides 0.5 by 100 for "percent" and leaves 2.0 as it is for "ratio".
            Assert.Equal(0.02, CrossSlopeNormalization.NormalizeSlopePercentIfNeeded(2.0), 10);
            Assert.Equal(1.0, CrossSlopeNormalization.NormalizeSlopePercentIfNeeded(1.0));
            Assert.Equal(0.005, CrossSlopeNormalization.VaryingRatio(0.5, "percent"), 10);
            Assert.Equal(2.0, CrossSlopeNormalization.VaryingRatio(2.0, "ratio"));
        }
    }
}

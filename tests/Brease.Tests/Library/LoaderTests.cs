/*
 * Runs CbzBreaseProjectLoader on the sample project and on edited text copies of it. The tests
 * cover a plain load, strict and lenient station/elevation validation, the Try forms' failure
 * results, and point rows of eight or nine fields. Text turns any edited string into a UTF-8
 * stream for LoadFromStream.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Fenvafen.Core.Readers;
using Fenvafen.Core.Validation;
using Xunit;

namespace Brease.Tests
{
    public class LoaderTests
    {
        /// <summary>
        /// Resolved against the test assembly's base directory, so samples/example.cbz must sit in
        /// the output folder; the other test classes open the same path.
        /// </summary>
        internal static readonly string Sample = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory, "samples", "example.cbz");

        private static Stream Text(string s) => new MemoryStream(Encoding.UTF8.GetBytes(s));

        /// <summary>
        /// Breaks two sample points: one elevation becomes non-numeric and the other blank, so the
        /// validation test expects exactly two issues. Replace does nothing if a snippet is absent,
        /// so editing those sample rows changes the counts.
        /// </summary>
        private static string WithBadElevation() =>
            File.ReadAllText(Sample).Replace("1070,88.7,1", "1070,abc,1").Replace("1100,86,1", "1100,,1");

        [Fact]
        public void LoadsSampleProject()
        {
            var project = new CbzBreaseProjectLoader().LoadFromCbz(Sample);
            Assert.Equal("Example Creek Bridge", project.ProjectName);
            Assert.Equal(new[] { "1", "2" }, project.Substructures.Select(s => s.ItemNumber));
            Assert.Equal(2, project.CrossSections.Count);
            // Data[1] is the second point of the first section, the row at station 1070 that
            // WithBadElevation edits.
            var toe = project.CrossSections[0].Data[1];
            Assert.Equal("Toe of Bank", toe.Description);
            Assert.Equal(1070, toe.Station);
            Assert.Equal(88.7, toe.Elevation);
            Assert.Single(project.LotbLogs);
        }

        [Fact]
        public void StrictValidationFailsWithIssueListWhileLenientLoads()
        {
            var loader = new CbzBreaseProjectLoader();
            var strict = new CbzLoadOptions { StrictCrossSectionStationElevation = true };

            // With StrictCrossSectionStationElevation the loader throws, and the exception carries
            // the issue list and a message that starts with the formatter's header.
            var ex = Assert.Throws<CbzLoadValidationException>(
                () => loader.LoadFromStream(Text(WithBadElevation()), "x.cbz", strict));
            Assert.Equal(2, ex.CrossSectionStationElevationIssues.Count);
            Assert.StartsWith(CbzCrossSectionStationElevationValidationFormatter.DefaultHeader, ex.Message);

            // The Try form with the same strict options returns the exception in FatalException
            // instead of throwing, and still lists both issues.
            var failed = loader.TryLoadFromStream(Text(WithBadElevation()), "x.cbz", strict);
            Assert.False(failed.Succeeded);
            Assert.IsType<CbzLoadValidationException>(failed.FatalException);
            Assert.Equal(2, failed.CrossSectionStationElevationIssues.Count);

            // Validating without strictness loads the project, reports the same two issues and
            // reads the non-numeric elevation at station 1070 as 0.
            var lenient = loader.TryLoadFromStream(Text(WithBadElevation()), "x.cbz",
                new CbzLoadOptions { ValidateCrossSectionStationElevation = true });
            Assert.True(lenient.Succeeded);
            Assert.Equal(2, lenient.CrossSectionStationElevationIssues.Count);
            Assert.Equal(0, lenient.Project.CrossSections[0].Data[1].Elevation);
        }

        [Fact]
        public void TryFormsReportMissingFileAndEmptyText()
        {
            var loader = new CbzBreaseProjectLoader();
            var missing = loader.TryLoadFromCbz(Path.Combine(Path.GetTempPath(), "no-such-project.cbz"));
            Assert.False(missing.Succeeded);
            Assert.IsType<FileNotFoundException>(missing.FatalException);

            // Whitespace-only text is a fatal InvalidDataException, with no validation issues
            // listed.
            var empty = loader.TryLoadFromStream(Text("   \n"));
            Assert.False(empty.Succeeded);
            Assert.IsType<InvalidDataException>(empty.FatalException);
            Assert.Empty(empty.CrossSectionStationElevationIssues);
        }

        [Fact]
        public void PointRowsWithEightFieldsReadFromItemAsItemNumber()
        {
            // Nine fields: FromItem is an index into the items. Eight fields: it is an item number.
            string nine = File.ReadAllText(Sample);
            // The edited row writes FromItem as 2 and drops the ninth field. In the nine-field
            // row, FromItem 1 is an index and names the second item, "2". In the eight-field row,
            // 2 is that item number and maps back to index 1, so both rows give FromItem 1 and
            // FromItemNumber "2".
            string eight = nine.Replace("\t4,1,20,6,False,\"Top of Bank\",1170,94.8,2", "\t4,2,20,6,False,\"Top of Bank\",1170,94.8");
            var loader = new CbzBreaseProjectLoader();

            var p9 = loader.LoadFromStream(Text(nine)).CrossSections[0].Data[3];
            Assert.Equal(1, p9.FromItem);
            Assert.Equal("2", p9.FromItemNumber);

            var p8 = loader.LoadFromStream(Text(eight)).CrossSections[0].Data[3];
            Assert.Equal(1, p8.FromItem);
            Assert.Equal("2", p8.FromItemNumber);
            // The elevation still comes from the eighth field once the trailing field is gone.
            Assert.Equal(94.8, p8.Elevation);
        }
    }
}

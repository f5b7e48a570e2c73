/*
 * Example for the library: loads a .cbz project (strict Station/Elev. validation with --strict),
 * prints its name, substructure items with their geometry, cross sections and any validation
 * issues, and writes the bridge profile as SVG.
 * Usage: dotnet run --project 001_FenvafenCore/example -- samples/example.cbz [profile.svg] [--strict]
 */
using System;
using System.IO;
using System.Linq;
using Fenvafen.Core.Geometry;
using Fenvafen.Core.Readers;
using Fenvafen.Core.Validation;

namespace Fenvafen.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Arguments starting with "--" are flags; the others are positional, with the first
            // being the project path and the optional second the SVG output path.
            var files = args.Where(a => !a.StartsWith("--")).ToList();
            if (files.Count == 0)
            {
                Console.Error.WriteLine("usage: Fenvafen.Example <project.cbz> [profile.svg] [--strict]");
                // Exit codes: 2 for a usage error, 1 for a failed load, 0 for success.
                return 2;
            }
            // Station/Elev. validation of cross sections is always on; --strict only turns on its
            // strict variant.
            var options = new CbzLoadOptions
            {
                ValidateCrossSectionStationElevation = true,
                StrictCrossSectionStationElevation = args.Contains("--strict")
            };
            // Project is read only after Succeeded is checked, so a failed load never reaches the
            // printing code.
            CbzLoadResult result = new CbzBreaseProjectLoader().TryLoadFromCbz(files[0], options);
            if (!result.Succeeded)
            {
                Console.Error.WriteLine("Load failed: " + result.ErrorMessage);
                return 1;
            }

            var project = result.Project;
            Console.WriteLine($"Project: {project.ProjectName} ({project.BridgeId}), {project.Location}");
            Console.WriteLine("Substructure items:");
            foreach (var sub in project.Substructures)
            {
                // Geometry is computed per item from the whole project together with that
                // substructure.
                var g = SubstructureGeometryEvaluator.Compute(project, sub);
                Console.WriteLine($"  {sub.ItemNumber} {sub.Name} at {sub.StationString}: skew {g.SkewDegrees}, " +
                    $"soffit L/C/R {g.SoffitLeftElevation:F2}/{g.SoffitCenterElevation:F2}/{g.SoffitRightElevation:F2}");
            }
            Console.WriteLine("Cross sections:");
            foreach (var section in project.CrossSections)
            {
                Console.WriteLine($"  {section.Date} {section.Type}: {section.Data.Count} points");
                foreach (var p in section.Data)
                    Console.WriteLine($"    {p.Point} {p.Description}: {p.StationString} / {p.ElevationString}");
            }
            // Validation issues are printed only when present and do not change the exit code, so
            // a load with issues still returns 0.
            if (result.CrossSectionStationElevationIssues.Count > 0)
                Console.WriteLine(CbzCrossSectionStationElevationValidationFormatter.FormatIssueBlock(
                    result.CrossSectionStationElevationIssues));

            // Without a second path, the SVG is written next to the project with its extension
            // replaced; for example, samples/example.cbz gives samples/example.svg.
            string svgPath = files.Count > 1 ? files[1] : Path.ChangeExtension(files[0], ".svg");
            File.WriteAllText(svgPath, BridgeProfileSvgRenderer.Render(project));
            Console.WriteLine("SVG profile written to " + svgPath);
            return 0;
        }
    }
}

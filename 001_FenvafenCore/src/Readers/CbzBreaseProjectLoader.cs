/*
 * Turns sectioned CBZ text into a BreaseProject in one forward pass over its lines. The public
 * entry points read the whole file or stream into a string, can check the cross-section
 * Station/Elev. fields, and then hand the text to LoadFromText; the Try variants return a
 * CbzLoadResult instead of throwing. During the pass, a line starting with '#' sets the current
 * group, and key=value lines go by group to section readers. Those readers pull more lines
 * straight from the same reader, so each one must consume exactly its block's layout. LOTB table
 * state passes by ref between two helpers, and vertical alignment extents are fixed only after
 * every line has been read.
 */
using Fenvafen.Core.Models;
using Fenvafen.Core.Utilities;
using Fenvafen.Core.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CrossSection = Fenvafen.Core.Models.Section;

namespace Fenvafen.Core.Readers
{
  // CbzBreaseProjectLoader.cs (Core)
  // Loads a BREASE project from a CBZ file.
  // Notes:
  //  1) X-Section reader expects a line: "Number of Sections=N" after the "#CROSS SECTION#" header.
  //  2) Each section reports "Number of Points=M" and then M point rows.
  //  3) Point row is 9 comma-separated fields in this exact order:
  //        PointNumber, FromItem, HDist, VDist, VAdj, Description, Station, Elevation, FromItemNumber
  public sealed class CbzBreaseProjectLoader : IBreaseProjectLoader
  {
    private static int _tableExpectedRows = 0;
    private static int _tableRowsRead = 0;

    /// <summary>
    /// Opens the file and passes only its file name, not the directory, as the hint, with default
    /// options. Every exception, including a validation failure, propagates to the caller, and the
    /// file is closed whether loading returns or throws.
    /// </summary>
    public BreaseProject LoadFromCbz(string filePath)
    {
      if (string.IsNullOrWhiteSpace(filePath))
        throw new ArgumentException("File path is required.", nameof(filePath));

      using var s = File.OpenRead(filePath);
      return this.LoadFromStream(s, Path.GetFileName(filePath));
    }

    /// <summary>
    /// Works like the single-argument overload but takes caller options; LoadFromStream replaces
    /// null options with CbzLoadOptions.Default.
    /// </summary>
    public BreaseProject LoadFromCbz(string filePath, CbzLoadOptions options)
    {
      if (string.IsNullOrWhiteSpace(filePath))
        throw new ArgumentException("File path is required.", nameof(filePath));

      using var s = File.OpenRead(filePath);
      return this.LoadFromStream(s, Path.GetFileName(filePath), options);
    }

    /// <summary>
    /// Never throws. A blank path, a file that cannot be opened or any load error comes back as a
    /// failed CbzLoadResult; only failures built inside TryLoadFromStream carry a list of
    /// cross-section issues.
    /// </summary>
    public CbzLoadResult TryLoadFromCbz(string filePath, CbzLoadOptions options = null)
    {
      try
      {
        if (string.IsNullOrWhiteSpace(filePath))
          throw new ArgumentException("File path is required.", nameof(filePath));

        using FileStream stream = File.OpenRead(filePath);
        return this.TryLoadFromStream(stream, Path.GetFileName(filePath), options);
      }
      catch (Exception ex)
      {
        return CbzLoadResult.Failure(ex);
      }
    }

    public BreaseProject LoadFromStream(Stream cbzStream, string fileNameHint = null)
    {
      return this.LoadFromStream(cbzStream, fileNameHint, CbzLoadOptions.Default);
    }

    public BreaseProject LoadFromStream(Stream cbzStream, string fileNameHint, CbzLoadOptions options)
    {
      if (cbzStream == null)
        throw new ArgumentNullException(nameof(cbzStream));

      options = options ?? CbzLoadOptions.Default;

      // Disposing this StreamReader also closes the caller's stream. The whole stream is read into
      // memory because validation and loading each make their own pass over the text.
      using var reader = new StreamReader(cbzStream);
      string text = reader.ReadToEnd();
      // With strict checking on and at least one malformed Station/Elev. field, this throws
      // CbzLoadValidationException and nothing is loaded; otherwise the issues are discarded on
      // this path.
      ValidateBeforeLoad(text, options);
      return LoadFromText(text, fileNameHint);
    }

    /// <summary>
    /// Unlike LoadFromStream, this first rejects empty or section-less text. It also keeps the
    /// cross-section issues it finds on both success and failure results, so a caller in non-strict
    /// mode can still show them as warnings.
    /// </summary>
    public CbzLoadResult TryLoadFromStream(Stream cbzStream, string fileNameHint = null, CbzLoadOptions options = null)
    {
      try
      {
        if (cbzStream == null)
          throw new ArgumentNullException(nameof(cbzStream));

        options = options ?? CbzLoadOptions.Default;
        using StreamReader reader = new StreamReader(cbzStream);
        string text = reader.ReadToEnd();
        // Throws InvalidDataException for blank text or text with no '#' line and no Version=
        // line; the general catch below turns that into a failure without issues.
        ValidateBasicStructureForResultLoad(text);

        IReadOnlyList<CbzCrossSectionStationElevationValidationResult> malformed =
          GetCrossSectionStationElevationIssues(text, options);

        // Strict mode turns any issue into a failure. The message lists at most five issues under
        // a fixed heading, while the full list stays on both the exception and the result.
        if (options.StrictCrossSectionStationElevation && malformed.Count > 0)
        {
          string message = CbzCrossSectionStationElevationValidationFormatter.FormatIssueBlock(
              malformed,
              maxRows: 5,
              header: "Malformed cross-section Station/Elev. fields detected:");

          return CbzLoadResult.Failure(
              new CbzLoadValidationException(message, malformed),
              malformed);
        }

        // When strict mode is off, issues do not stop loading; they are returned alongside the
        // loaded project.
        return CbzLoadResult.Success(LoadFromText(text, fileNameHint), malformed);
      }
      catch (CbzLoadValidationException ex)
      {
        // Copies the issue list carried by the exception onto the failure result; the generic
        // catch below has no such list to copy.
        return CbzLoadResult.Failure(ex, ex.CrossSectionStationElevationIssues);
      }
      catch (Exception ex)
      {
        return CbzLoadResult.Failure(ex);
      }
    }

    /// <summary>
    /// Header lines switch the group, key lines are dispatched, and bare lines are used only as
    /// LOTB layer rows. Readers called from here may consume more lines from sr, so the loop always
    /// resumes after whatever they read.
    /// </summary>
    private static BreaseProject LoadFromText(string cbzText, string fileNameHint)
    {
      // ProjectName starts as the hint without its extension, so "Main.cbz" gives "Main"; a later
      // "Bridge Name" key under project information replaces it.
      var project = new BreaseProject
      {
        FilePath = fileNameHint,
        ProjectName = fileNameHint != null ? Path.GetFileNameWithoutExtension(fileNameHint) : null
      };

      // The group is empty until the first header, so key lines before any header match no group
      // and are ignored.
      var group = string.Empty;
      string line;
      // These four locals are the LOTB table state shared by ref between ReadInLotbData and
      // ReadInLotbTableLine; -1 means no block is selected.
      int currentLotbIndex = -1;
      bool inLotbTable = false;
      int tableExpectedRows = 0;
      int tableRowsRead = 0;

      using var sr = new StringReader(cbzText);
      while ((line = sr.ReadLine()) != null)
      {
        // A header must have '#' in the first column; an indented '#' line is not a header and is
        // handled as an ordinary line.
        if (line.StartsWith("#"))
        {
          // The group is stored trimmed, and the dispatcher matches on prefixes, so extra text
          // after the section name still selects the same reader.
          group = line.Trim();
          System.Console.WriteLine($"CBZ GROUP: [{group}]");
          continue;
        }

        if (string.IsNullOrWhiteSpace(line))
          continue;

        // Requiring eqIndex > 0 means a line that begins with '=' is not a key line; it falls
        // through to the LOTB table check.
        var eqIndex = line.IndexOf('=');
        if (eqIndex > 0)
        {
          // The split is at the first '=' only, so a value may itself contain '='; for example
          // "A=B=C" gives the name "A" and the value "B=C".
          var parameter = line.Substring(0, eqIndex).Trim();
          var val = line.Substring(eqIndex + 1).Trim();
          if (!string.IsNullOrEmpty(parameter))
          {
            AssignValueToVariable(sr, project, group, line, parameter, val, ref currentLotbIndex, ref inLotbTable, ref tableExpectedRows, ref tableRowsRead);
          }
          continue;
        }

        // Non-key line encountered. Only consume table lines inside #LOTB DATA#.
        if (string.Equals(group, "#LOTB DATA#", StringComparison.OrdinalIgnoreCase))
        {
          // Table rows are accepted only under a header that is exactly "#LOTB DATA#" (ignoring
          // case), while LOTB key lines are accepted under any group starting with "#LOTB".
          ReadInLotbTableLine(project, line, ref currentLotbIndex, ref inLotbTable, ref tableExpectedRows, ref tableRowsRead);
        }
      }

      // This runs after the whole text is read, so all substructure and cross-section stations are
      // known wherever the vertical alignment group sits.
      NormalizeVerticalAlignmentExtents(project);
      return project;
    }

    /// <summary>
    /// A quick structural check used only by TryLoadFromStream. The text must be non-blank and have
    /// at least one line that, after trimming, starts with '#' or with "Version=" (ignoring case).
    /// </summary>
    private static void ValidateBasicStructureForResultLoad(string cbzText)
    {
      if (string.IsNullOrWhiteSpace(cbzText))
        throw new InvalidDataException("CBZ text is empty.");

      string[] nonEmptyTrimmedLines = ReadLines(cbzText)
        .Select(line => (line ?? string.Empty).Trim())
        .ToArray();

      bool hasGroup = nonEmptyTrimmedLines.Any(line =>
        line.StartsWith("#", StringComparison.Ordinal) ||
        line.StartsWith("Version=", StringComparison.OrdinalIgnoreCase));

      if (!hasGroup)
        throw new InvalidDataException("CBZ text does not contain a recognized CBZ section.");
    }

    /// <summary>
    /// Throws only when strict checking is on and issues exist; otherwise it returns with no
    /// effect, so non-strict loads through LoadFromStream never report issues.
    /// </summary>
    private static void ValidateBeforeLoad(string cbzText, CbzLoadOptions options)
    {
      IReadOnlyList<CbzCrossSectionStationElevationValidationResult> malformed =
        GetCrossSectionStationElevationIssues(cbzText, options);

      if (!options.StrictCrossSectionStationElevation || malformed.Count == 0)
        return;

      string message = CbzCrossSectionStationElevationValidationFormatter.FormatIssueBlock(
          malformed,
          maxRows: 5,
          header: "Malformed cross-section Station/Elev. fields detected:");

      throw new CbzLoadValidationException(message, malformed);
    }

    /// <summary>
    /// Returns an empty list when the options switch Station/Elev. validation off, so strict mode
    /// then has nothing to fail on. Only results flagged IsMalformed are kept.
    /// </summary>
    private static IReadOnlyList<CbzCrossSectionStationElevationValidationResult> GetCrossSectionStationElevationIssues(
      string cbzText,
      CbzLoadOptions options)
    {
      if (!options.ShouldValidateCrossSectionStationElevation)
        return Array.Empty<CbzCrossSectionStationElevationValidationResult>();

      return CbzCrossSectionStationElevationValidator.ValidateLines(ReadLines(cbzText))
        .Where(issue => issue.IsMalformed)
        .ToList();
    }

    /// <summary>
    /// Stretches vertical alignment items that were read without real extents. A level grade is set
    /// to run from the smallest known station to the largest. A constant grade whose start and end
    /// are equal keeps its start and has its end moved to the largest station. Vertical curves keep
    /// their stations.
    /// </summary>
    private static void NormalizeVerticalAlignmentExtents(BreaseProject project)
    {
      if (project.VerticalAlignment == null || project.VerticalAlignment.Count == 0)
        return;

      var allStations = new List<double>();

      // Only substructures whose station text parsed add a station here.
      allStations.AddRange(
        project.Substructures
          .Where(s => s.Station.HasValue)
          .Select(s => s.Station.Value));

      if (project.CrossSections != null)
      {
        foreach (var cross in project.CrossSections)
        {
          if (cross.Data == null)
            continue;

          // Every point adds its Station; a point whose Station field did not parse holds 0 and so
          // counts as station 0.
          allStations.AddRange(cross.Data.Select(p => p.Station));
        }
      }

      // With no stations at all, the alignment is left exactly as read.
      if (allStations.Count == 0)
        return;

      double minStation = allStations.Min();
      double maxStation = allStations.Max();

      // Example: stations 950, 1200 and 1800, a level grade and a constant grade read at 1000 give
      // a level grade from 950 to 1800 and a constant grade from 1000 to 1800.
      foreach (var item in project.VerticalAlignment)
      {
        if (item is LevelGrade level)
        {
          level.StartStation = minStation;
          level.EndStation = maxStation;
        }
        else if (item is ConstantGrade constant)
        {
          // Start and end within 1e-9 count as equal, which is how ReadInVerticalAlignment leaves
          // a newly read constant grade.
          if (Math.Abs(constant.EndStation - constant.StartStation) < 0.000000001)
          {
            constant.EndStation = maxStation;
          }
        }
      }
    }

    /// <summary>
    /// Sends one key line to a section reader chosen by the prefix of the current group; the first
    /// matching prefix wins, and groups with no match are ignored. The substructure and
    /// cross-section readers take the whole line instead of name and value because they split it
    /// again themselves.
    /// </summary>
    private static void AssignValueToVariable(
      TextReader sr,
      BreaseProject project,
      string group,
      string currentLine,
      string name,
      string val,
      ref int currentLotbIndex,
      ref bool inLotbTable,
      ref int tableExpectedRows,
      ref int tableRowsRead)
    {
      string g = (group ?? string.Empty).Trim();

      if (g.StartsWith("#PROJECT INFORMATION", StringComparison.OrdinalIgnoreCase))
      {
        ReadInProjectData(project, name, val);
        return;
      }

      if (g.StartsWith("#CROSS SLOPE", StringComparison.OrdinalIgnoreCase))
      {
        ReadInCrossSlopeData(sr, project, name, val);
        return;
      }

      if (g.StartsWith("#SUPERSTRUCTURE", StringComparison.OrdinalIgnoreCase))
      {
        ReadInSuperstructureData(sr, project, name, val);
        return;
      }

      if (g.StartsWith("#SUBSTRUCTURE", StringComparison.OrdinalIgnoreCase))
      {
        // Every key line in this group is treated as an item-count line. A key line after the item
        // blocks therefore starts another read, and a value that is not a positive integer only
        // skips the line after it.
        ReadInSubstructure(sr, project, currentLine);
        return;
      }

      if (g.StartsWith("#CROSS SECTION", StringComparison.OrdinalIgnoreCase))
      {
        ReadInCrossSection(sr, project, currentLine);
        return;
      }

      if (g.StartsWith("#LOTB", StringComparison.OrdinalIgnoreCase))
      {
        ReadInLotbData(project, name, val, ref currentLotbIndex, ref inLotbTable, ref tableExpectedRows, ref tableRowsRead);
        return;
      }

      if (g.StartsWith("#VERTICAL ALIGNMENT", StringComparison.OrdinalIgnoreCase))
      {
        // Only the alignment type key starts a read, and its spellings are compared ignoring case.
        // Other keys in this group are ignored because the reader pulls its own value lines.
        if (name.Equals("TypeOfAlignment", StringComparison.OrdinalIgnoreCase)
          || name.Equals("Type Of Alignment", StringComparison.OrdinalIgnoreCase)
          || name.Equals("AlignmentType", StringComparison.OrdinalIgnoreCase)
          || name.Equals("Vertical Alignment Type", StringComparison.OrdinalIgnoreCase)
          || name.Equals("VerticalAlignmentType", StringComparison.OrdinalIgnoreCase))
        {
          ReadInVerticalAlignment(sr, project, val);
        }
        return;
      }

      // Ignore other groups/parameters.
    }

    /// <summary>
    /// Keys must match exactly, including case and spacing. Unknown keys are ignored, and values
    /// are stored as the caller trimmed them.
    /// </summary>
    private static void ReadInProjectData(BreaseProject project, string name, string val)
    {
      switch (name)
      {
        case "Bridge Number":
          project.BridgeId = val;
          break;

        case "Bridge Name":
          project.ProjectName = val;
          break;

        case "Location":
          project.Location = val;
          break;

        case "X-Section Side":
          project.XSectionSide = val;
          break;

        case "Unit System":
          project.UnitSystem = val;
          break;

        case "Original User":
          project.OriginalUser = val;
          break;

        case "Current User":
          project.CurrentUser = val;
          break;
      }
    }

    /// <summary>
    /// An unparseable constant depth leaves the previous value in place.
    /// </summary>
    private static void ReadInSuperstructureData(TextReader sr, BreaseProject project, string name, string val)
    {
      switch (name)
      {
        case "Constant Structural Depth":
          if (double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out double constStructDepth))
            project.ConstantStructuralDepth = constStructDepth;
          break;

        // Clearing first means a repeated count key replaces the templates instead of appending to
        // them; a count of zero, or one that is not a number, leaves the list empty.
        case "Number of Variable Structural Depth Templates":
          project.VsdTemplates.Clear();

          if (!int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int numVarDepthTemplates))
            numVarDepthTemplates = 0;

          // Each template block is read straight from sr: a "VSD Template Name=" line, a count
          // line, one header line, then that many "distance,coefficient" rows. A blank or
          // unexpected first line ends the whole loop, and that line has already been consumed.
          for (int vStructCount = 0; vStructCount < numVarDepthTemplates; vStructCount++)
          {
            string headerLine = sr.ReadLine();
            if (string.IsNullOrWhiteSpace(headerLine))
              break;

            var headerSplit = headerLine.Split('=');
            if (headerSplit.Length < 2)
              break;

            if (!headerSplit[0].Trim().Equals("VSD Template Name", StringComparison.OrdinalIgnoreCase))
              break;

            var templateName = headerSplit[1].Trim();

            var count = new VariableTemplate
            {
              NameOfVsd = templateName
            };

            string numLine = sr.ReadLine();
            if (string.IsNullOrWhiteSpace(numLine))
              break;

            var numSplit = numLine.Split('=');
            int numOfPts = 0;
            if (numSplit.Length >= 2)
            {
              // A count line with no '=' or a non-numeric value gives zero points, but the header
              // line after it is still skipped.
              int.TryParse(numSplit[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out numOfPts);
            }

            string skip = sr.ReadLine(); // column header line

            // Short or unparseable rows are skipped but still use up one expected row, so a count
            // of 3 with one bad row yields a template with 2 points. A blank row ends the template
            // early.
            for (int i = 0; i < numOfPts; i++)
            {
              string line = sr.ReadLine();
              if (string.IsNullOrWhiteSpace(line))
                break;

              var parts = line.Split(',');
              if (parts.Length < 2)
                continue;

              if (double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double dist) &&
                  double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double depthCoefficient))
              {
                count.Add(new VariablePts(dist, depthCoefficient));
              }
            }

            // A template is kept even when it ends up with no points.
            project.VsdTemplates.Add(count);
          }
          break;
      }
    }

    /// <summary>
    /// Reads a fixed-layout block of substructure items from sr, starting at the "...=N" count line
    /// and one skipped unit-comment line. Each item is an id line, then six key lines (name,
    /// station, skew, left VSD, right VSD, foundation type). These are followed by three groups,
    /// for column, foundation and bearing values, each made of a comment line, a header line and a
    /// comma-separated row. A missing line shifts every later field onto the wrong line.
    /// </summary>
    private static void ReadInSubstructure(TextReader sr, BreaseProject project, string firstLine)
    {
      // Helper to read a line and extract the value part after '='
      string ReadValueOrEmpty(TextReader reader)
      {
        var l = reader.ReadLine();
        if (l == null)
          return string.Empty;

        var p = l.Split('=');
        if (p.Length <= 1)
          return string.Empty;

        return p[1];
      }

      var vals = firstLine.Split('=');
      if (vals.Length < 2)
      {
        return;
      }

      // A count that is not a positive integer skips only the unit-comment line and reads no
      // items.
      if (!int.TryParse(vals[1], out int numItems)
        || numItems <= 0)
      {
        // Read and skip until the subsection of items...
        sr.ReadLine();
        return;
      }

      // skip comment for unit system
      sr.ReadLine();

      for (var g = 0; g < numItems; g++)
      {
        var line = sr.ReadLine();
        if (line == null)
          break; // Protect against unexpected EOF

        vals = line.Split('=');
        var item = new SubstructureItem();

        // There are two id layouts: "Item Index=i" followed by a line holding the item number, or
        // a single "Item Number=" line. Any other first line is still consumed; ItemIndex keeps
        // its default and ItemNumber stays unset.
        if (vals[0].Trim().Equals("Item Index", StringComparison.OrdinalIgnoreCase))
        {
          if (vals.Length > 1
            && int.TryParse(vals[1], out int index))
          {
            item.ItemIndex = index;
          }

          if (int.TryParse(ReadValueOrEmpty(sr).Trim(), out int number))
          {
            // The number is formatted again from an int, so "007" is stored as "7"; a non-numeric
            // number line leaves ItemNumber unset.
            item.ItemNumber = number.ToString();
          }
        }
        else if (vals[0].Trim().Equals("Item Number", StringComparison.OrdinalIgnoreCase))
        {
          // The value on this line is never read: the item's position sets both fields, so the
          // third item gets index 2 and number "3".
          item.ItemIndex = g;
          item.ItemNumber = (g + 1).ToString();
        }

        // Typed reads: each field is consumed in a fixed order, regardless of the value.
        item.Name             = ReadValueOrEmpty(sr).Trim();
        item.StationString    = ReadValueOrEmpty(sr).Trim();
        // Plus notation is accepted, so "12+50" gives 1250; blank text gives null.
        item.Station          = ParseStationNullable(item.StationString);
        item.BridgeSkew       = ReadValueOrEmpty(sr).Trim();
        item.VsdLeft          = ReadValueOrEmpty(sr).Trim();
        item.VsdRight         = ReadValueOrEmpty(sr).Trim();
        item.FoundationType   = ReadValueOrEmpty(sr).Trim();

        string foundationType = item.FoundationType ?? string.Empty;

        // Item Column parameters row
        sr.ReadLine(); // comment line
        sr.ReadLine(); // column-header line
        line = sr.ReadLine() ?? "";
        var columnParams = line.Split(',');

        item.ColumnTopWidth = null;
        item.ColumnBottomWidth = null;
        item.ColumnTopElevation = null;
        item.ColumnBottomElevation = null;

        // Widths stay as text and only the top elevation is parsed; a short row leaves the
        // remaining fields null because they were reset above.
        if (columnParams.Length >= 1) item.ColumnTopWidth = columnParams[0].Trim('\t', ' ');
        if (columnParams.Length >= 2) item.ColumnBottomWidth = columnParams[1].Trim();
        if (columnParams.Length >= 3) item.ColumnTopElevation = ParseNullableDouble(columnParams[2]);

        // Foundation-area parameters row (footing/pile). Empty/missing for some types — must still advance the reader.
        sr.ReadLine(); // comment line
        sr.ReadLine(); // column-header line
        line = sr.ReadLine() ?? "";
        var foundationParams = line.Split(',');

        // For foundation type "PE" or "?", the foundation row is still read so the reader stays
        // aligned, but its values are ignored.
        bool hasFootingColumns =
          !foundationType.Equals("PE", StringComparison.OrdinalIgnoreCase) &&
          !foundationType.Equals("?", StringComparison.OrdinalIgnoreCase);

        if (hasFootingColumns)
        {
          if (foundationParams.Length >= 1) item.FootingWidth = foundationParams[0].Trim('\t', ' ');
          if (foundationParams.Length >= 2) item.FootingThickness = ParseNullableDouble(foundationParams[1]);
          if (foundationParams.Length >= 3) item.FootingTopElevation = ParseNullableDouble(foundationParams[2]);
          if (foundationParams.Length >= 4) item.FootingBottomElevation = ParseNullableDouble(foundationParams[3]);
          if (foundationParams.Length >= 5) item.TremieSealBottomElevation = ParseNullableDouble(foundationParams[4]);

          // When both bottoms are present, the seal top is set to the footing bottom: a footing
          // bottom of 95.0 and a seal bottom of 92.0 give a seal top of 95.0.
          if (item.TremieSealBottomElevation != null && item.FootingBottomElevation != null)
          {
            item.TremieSealTopElevation = item.FootingBottomElevation;
          }
        }

        // Bearing-area parameters row (pile). Always advance with two ReadLines plus the comma-split read,
        // otherwise the subsequent section assignments end up applied to the wrong lines.
        sr.ReadLine(); // comment line
        sr.ReadLine(); // column-header line
        line = sr.ReadLine() ?? "";
        var bearingParams = line.Split(',');

        if (bearingParams.Length >= 1) item.PileWidth = bearingParams[0].Trim('\t', ' ');
        if (bearingParams.Length >= 2) item.PileTipElevation = ParseNullableDouble(bearingParams[1]);
        if (bearingParams.Length >= 3) item.PileNumber = bearingParams[2].Trim();
        if (bearingParams.Length >= 4) item.PileSpacing = bearingParams[3].Trim();

        // pile top elevation is derived: prefer tremie-seal top, fall back to footing bottom
        if (item.TremieSealTopElevation != null)
        {
          item.PileTopElevation = item.TremieSealTopElevation;
        }
        else if (item.FootingBottomElevation != null)
        {
          item.PileTopElevation = item.FootingBottomElevation;
        }

        // default: bottom of the item is the bottom of the foundation
        if (!string.IsNullOrWhiteSpace(foundationType))
        {
          if (foundationType.IndexOf("P", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            if (item.PileTipElevation != null)
              item.ItemBottomElevation = item.PileTipElevation;
          }
          else if (foundationType.IndexOf("FS", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            if (item.TremieSealBottomElevation != null)
              item.ItemBottomElevation = item.TremieSealBottomElevation;
            else if (item.FootingBottomElevation != null)
              item.ItemBottomElevation = item.FootingBottomElevation;
          }
          else if (foundationType.Equals("SF", StringComparison.OrdinalIgnoreCase))
          {
            if (item.FootingBottomElevation != null)
              item.ItemBottomElevation = item.FootingBottomElevation;
          }
        }

        // Pile-extension assignment: only PE items use ColumnBottomWidth as PileWidth; other types leave PileWidth as authored.
        if (foundationType.Equals("PE", StringComparison.OrdinalIgnoreCase) && string.IsNullOrWhiteSpace(item.PileWidth))
        {
          item.PileWidth = item.ColumnBottomWidth;
        }

        // fallback column bottom elevation = tremie-seal/footing top
        //(applies to everything)
        if (item.ColumnBottomElevation == null && item.FootingTopElevation != null)
        {
          item.ColumnBottomElevation = item.FootingTopElevation;
        }

        project.Substructures.Add(item);
      }
    }

    /// <summary>
    /// Returns null, not 0, for blank or unparseable text, so absent values stay distinguishable.
    /// Parsing uses the invariant culture and allows a sign, a decimal point, an exponent,
    /// thousands separators and surrounding whitespace, so " -1.25e2 " gives -125.
    /// </summary>
    private static double? ParseNullableDouble(string s)
    {
      if (string.IsNullOrWhiteSpace(s))
        return null;

      s = s.Trim();

      if (double.TryParse(
        s,
        NumberStyles.AllowDecimalPoint |
        NumberStyles.AllowExponent |
        NumberStyles.AllowLeadingSign |
        NumberStyles.AllowLeadingWhite |
        NumberStyles.AllowThousands |
        NumberStyles.AllowTrailingWhite,
        CultureInfo.InvariantCulture,
        out double v))
      {
        return v;
      }

      return null;
    }


    private static void ReadInCrossSlopeData(TextReader sr, BreaseProject project, string name, string val)
    {
      switch (name)
      {
        case "Cross Slope Horizontal Distance":
          if (double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out double hdist))
            project.CrossSlopeHorizontalDistance = hdist;
          break;

        // Only "Varying" or "Varying Cross Slope" (ignoring case) makes this reader pull the point
        // table from sr; "Constant" or any other type reads nothing more.
        case "Cross Slope Type":
          string trimmedCslopeType = val.Trim();

          if (!trimmedCslopeType.Equals("Constant", StringComparison.OrdinalIgnoreCase) &&
              (trimmedCslopeType.Equals("Varying", StringComparison.OrdinalIgnoreCase) ||
               trimmedCslopeType.Equals("Varying Cross Slope", StringComparison.OrdinalIgnoreCase)))
          {
            ReadVaryingCrossSlopes(sr, project);
          }
          break;

        case "Constant Cross Slope":
          if (double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out double constSlope))
          {
            project.ConstantCrossSlope = new ConstantCrossSlope
            {
              Slope = CrossSlopeNormalization.NormalizeSlopePercentIfNeeded(constSlope)
            };
          }
          break;
      }
    }

    /// <summary>
    /// Scans forward for "Number of Cross Slope Pts=N", passing over blank lines and other key
    /// lines, which are consumed here and never reach the main loop. A '#' line or the end of the
    /// text stops the scan with no points, and that '#' line is consumed as well.
    /// </summary>
    private static void ReadVaryingCrossSlopes(TextReader sr, BreaseProject project)
    {
      string line;
      int numPts = 0;

      while ((line = sr.ReadLine()) != null)
      {
        line = line.Trim();
        if (string.IsNullOrWhiteSpace(line))
          continue;

        if (line.StartsWith("#"))
          break;

        int eq = line.IndexOf('=');
        if (eq >= 0)
        {
          string key = line.Substring(0, eq).Trim();
          string value = line.Substring(eq + 1).Trim();

          if (key.Equals("Number of Cross Slope Pts", StringComparison.OrdinalIgnoreCase))
          {
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out numPts);
            break;
          }
        }
      }

      // With no count, or a count that is not positive, existing varying slopes are left untouched
      // because the clear below is not reached.
      if (numPts <= 0)
        return;

      // skip the header line
      line = sr.ReadLine();

      project.VaryingCrossSlopes.Clear();

      // Blank, short or unparseable rows are skipped, but each still uses up one of the N expected
      // rows.
      for (int i = 0; i < numPts; i++)
      {
        line = sr.ReadLine();
        if (string.IsNullOrWhiteSpace(line))
          continue;

        var parts = line.Split(',');
        if (parts.Length < 2)
          continue;

        // Only a blank station gives null here; non-blank text that does not parse comes back from
        // UnformatStationStringAsDouble as 0 and is kept.
        var station = ParseStationNullable(parts[0].Trim());
        if (!station.HasValue)
          continue;

        if (!double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double slope))
          continue;

        project.VaryingCrossSlopes.Add(
          new VaryingCrossSlope
          {
            Station = station.Value,
            Slope = CrossSlopeNormalization.VaryingRatio(
              slope,
              parts.Length > 2 ? parts[2].Trim() : null)
          });
      }
    }

    /// <summary>
    /// Reads N channel cross-sections from sr after the "Number of Sections=N" line and one skipped
    /// unit-comment line. Each section has a date line, header key lines up to "Number of
    /// Points=M", then M point rows, and sections are numbered from 1 in the order read. Point rows
    /// link to the substructures already in the project, so those links resolve only if the
    /// substructure group came earlier in the text.
    /// </summary>
    private static void ReadInCrossSection(TextReader sr, BreaseProject project, string firstLine)
    {
      // Expect "Number of Sections=N"
      var vals = firstLine.Split('=');
      if (vals.Length < 2)
        return;

      if (!int.TryParse(vals[1], out int numSections) || numSections <= 0)
      {
        // still protect reader alignment: skip the next unit comment line if present
        sr.ReadLine();
        return;
      }

      // skip comment for unit system
      sr.ReadLine();

      for (int i = 0; i < numSections; i++)
      {
        var xItem = new CrossSection(i + 1);

        string line;
        // First non-empty line carries the section date.

        do
        {
          // Only truly empty lines are skipped. A line of spaces is taken as the date line, and
          // the end of the text yields null, which the next steps handle.
          line = sr.ReadLine();
        } while (line == "");

        // The date text is whatever lies between the first '=' and the next one.
        var parts = line?.Split('=');
        if (parts != null && parts.Length > 1)
        {
          string lineDate = parts[1]?.Trim();

          if (!string.IsNullOrWhiteSpace(lineDate))
          {
            string[] fmts =
            {
              "yyyy", "yy",
              "M/yyyy", "MM/yyyy", "M/yy", "MM/yy", "M-yyyy", "MM-yyyy",
              "MM/dd/yyyy", "M/dd/yyyy", "MM/d/yyyy", "M/d/yyyy",
              "yyyy-MM-dd", "yyyy-M-d",
              "dd-MM-yyyy", "d-M-yyyy", "d-MM-yyyy",
              "yyyy.MM.dd", "MM.dd.yyyy",
              "MM/dd", "M/d",
              "dd-MM", "d-M",
              "dd/MM/yyyy", "d/MM/yyyy", "dd/MM/yy", "d/MM/yy",
              "MM-yyyy", "MM/yyyy", "yyyy/MM",
              "MMM yyyy", "MMM dd, yyyy"
            };

            // Exact formats are tried first, then a general invariant parse; a date matching
            // neither leaves Date unset. A parsed date is stored as month/day/year without leading
            // zeros.
            if (DateTime.TryParseExact(lineDate, fmts, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dtm) ||
              DateTime.TryParse(lineDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtm))
            {
              // Normalize to M/d/yyyy
              string[] split = dtm.ToString("M/d/yyyy", CultureInfo.InvariantCulture).Split(' ');
              xItem.Date = split[0];
            }
          }
        }
        // The default type is set before the header is read, so a "Section Type" key can override
        // it.
        xItem.Type = "Channel X-Section";
        var cntPts = ReadCrossSectionHeader(sr, xItem);

        // A point count of zero, or one that failed to parse, still adds the section, with no
        // points.
        if (cntPts <= 0)
        {
          project.CrossSections.Add(xItem);
          continue;
        }

        // Read point rows (skip any non-point lines defensively)
        var items = project.Substructures;

        // k counts only rows that parsed as points; blank lines, "Point Number," headers and short
        // lines do not count. If fewer than M valid rows follow, reading continues into later
        // lines until M are found or the text ends.
        int k = 0;
        while (k < cntPts)
        {
          line = sr.ReadLine();
          if (line == null)
            break;

          if (string.IsNullOrWhiteSpace(line))
            continue;

          if (IsCrossSectionPointHeaderLine(line))
            continue;

          if (TryParseCrossSectionPointLine(line, items, out XData xD))
          {
            xItem.Data.Add(xD);
            k++; // count as a point row only when we successfully parsed a point row
          }
          // else: Stray CBZ line; ignore
        }

        project.CrossSections.Add(xItem);
      }
    }

    private static bool IsCrossSectionPointHeaderLine(string readLine)
    {
      return readLine
        .TrimStart()
        .StartsWith("Point Number,", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds one XData from a CSV row of at least six fields. Numeric fields that fail to parse
    /// become 0 without error, and VAdjustment is true only for "true" or "yes". With nine or more
    /// fields and FromItem a valid list index, FromItem is an index: FromItem 2 over items numbered
    /// "1", "2", "5" gives FromItemNumber "5".
    /// </summary>
    private static bool TryParseCrossSectionPointLine(
      string readLine,
      IList<SubstructureItem> subItems,
      out XData xD)
    {
      xD = null;

      // Require at least PointNumber..Description (idx 0..5) for a valid point row.
      List<string> items = SplitCsv(readLine);
      if (items.Count < 6)
        return false;

      string pt = items[0].Replace("\t", "").Trim();
      string pFromItem = items[1].Trim();
      string pHDist = items[2].Trim();
      string pVDist = items[3].Trim();
      string pVAdj = items[4].Trim();
      // items[5] is Description → XData.Description

      // guard against missing optional columns
      string pStation = items.Count > 6 ? items[6] : null;
      string pElev = items.Count > 7 ? items[7] : null;

      xD = new XData();

      _ = int.TryParse(pt, out int pointNumber);
      xD.Point = pointNumber;

      _ = int.TryParse(pFromItem, out int fromItem);
      xD.FromItem = fromItem;

      _ = double.TryParse(pHDist, NumberStyles.Any, CultureInfo.InvariantCulture, out double hDist);
      xD.HDist = hDist;

      _ = double.TryParse(pVDist, NumberStyles.Any, CultureInfo.InvariantCulture, out double vDist);
      xD.VDist = vDist;

      xD.VAdjustment =
        string.Equals(pVAdj, "true", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(pVAdj, "yes", StringComparison.OrdinalIgnoreCase);

      // Description, Station and Elevation text keep their raw spacing; only the numeric copies
      // below go through parsing.
      xD.Description = items[5];
      xD.StationString = pStation;
      xD.ElevationString = pElev;

      // A missing Station or Elevation column leaves the text null, the parse fails, and the
      // number falls back to 0.
      _ = double.TryParse(xD.StationString, NumberStyles.Any, CultureInfo.InvariantCulture, out double dStation);
      _ = double.TryParse(xD.ElevationString, NumberStyles.Any, CultureInfo.InvariantCulture, out double dElevation);

      xD.Station = dStation;
      xD.Elevation = dElevation;

      // FromItemNumber may be legacy (present when items.Count >= 9).
      if (items.Count >= 9 && xD.FromItem >= 0 && xD.FromItem < subItems.Count)
      {
        // index based, preferred for modern CBZ
        xD.FromItemNumber = subItems[xD.FromItem].ItemNumber;
      }
      else
      {
        // legacy meaning: FromItem
        // was actually FromItemNumber
        xD.FromItemNumber = xD.FromItem.ToString(CultureInfo.InvariantCulture);

        // In this branch FromItem is read as an item number. An eight-field row with FromItem 5
        // over items numbered "1", "2", "5" gives FromItemNumber "5" and FromItem 2; a number with
        // no match gives -1.
        string fromItemNumber = xD.FromItemNumber;
        SubstructureItem sItem = subItems
          .FirstOrDefault(p => p.ItemNumber == fromItemNumber);

        xD.FromItem = sItem != null ? subItems.IndexOf(sItem) : -1;
      }

      return true;
    }

    /// <summary>
    /// Splits on commas outside double quotes. Quotes are removed, "" inside quotes yields one
    /// quote, and fields are not trimmed. For example a,"b,c",d gives the three fields a, b,c and
    /// d; an empty line gives one empty field, and a trailing comma adds an empty last field.
    /// </summary>
    private static List<string> SplitCsv(string line)
    {
      var result = new List<string>();
      var sb = new StringBuilder();
      bool inQuotes = false;

      for (int i = 0; i < line.Length; i++)
      {
        char c = line[i];

        if (c == '"')
        {
          // Quote-escape: "" inside a quoted field is a literal quote
          if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
          {
            sb.Append('"');
            i++;
          }
          else
          {
            inQuotes = !inQuotes;
          }
        }
        else if (c == ',' && !inQuotes)
        {
          result.Add(sb.ToString());
          sb.Clear();
        }
        else
        {
          sb.Append(c);
        }
      }

      result.Add(sb.ToString());
      return result;
    }

    /// <summary>
    /// Reads header key lines from sr until "Number of Points=" and returns that count, or 0 if the
    /// count does not parse or the text ends first. Lines without '=' are skipped, unknown keys are
    /// ignored, and each line is split at its first '=' only.
    /// </summary>
    private static int ReadCrossSectionHeader(TextReader sr, CrossSection xItem)
    {
      // Parse section header lines until we hit "Number of Points=".
      string line;

      while ((line = sr.ReadLine()) != null)
      {
        if (string.IsNullOrWhiteSpace(line))
          continue;

        // Only split once
        var parts = line.Split(new[] { '=' }, 2);
        if (parts.Length < 2)
          continue;

        string key = parts[0].Trim();
        string valueRaw = parts[1];
        string value = valueRaw.Trim();

        if (key.Equals("Number of Points", StringComparison.OrdinalIgnoreCase))
        {
          if (!int.TryParse(value, out int cntPnts))
            return 0;
          return cntPnts;
        }

        // Section Type, Comments and Collector keep the raw value, including leading spaces and
        // any later '='.
        if (key.Equals("Section Type", StringComparison.OrdinalIgnoreCase))
        {
          // Keep raw section string (including embedded '=') intact.
          if (!string.IsNullOrWhiteSpace(valueRaw))
            xItem.Type = valueRaw;

          continue;
        }
        if (key.Equals("Comments", StringComparison.OrdinalIgnoreCase))
        {
          xItem.Comments = valueRaw;
          continue;
        }
        if (key.Equals("Collector", StringComparison.OrdinalIgnoreCase))
        {
          xItem.Collector = valueRaw;
          continue;
        }
        if (key.Equals("Vertical Offset", StringComparison.OrdinalIgnoreCase))
        {
          if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double vOffset))
            xItem.VertOffset = vOffset;
          continue;
        }
        if (key.Equals("Vertical Adjustment", StringComparison.OrdinalIgnoreCase))
        {
          if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double vAdj))
            xItem.VertAdjustment = vAdj;
          continue;
        }
        if (key.Equals("Ref Face", StringComparison.OrdinalIgnoreCase))
        {
          // bool.TryParse accepts only "true" or "false" in any case, so other text leaves the
          // flag unchanged.
          if (bool.TryParse(value, out bool refFace))
            xItem.RefFace = refFace;
          continue;
        }
        if (key.Equals("Ref Constant Elevation", StringComparison.OrdinalIgnoreCase))
        {
          if (bool.TryParse(value, out bool refConst))
            xItem.RefConstantVertical = refConst;
          continue;
        }
        // The constant elevation is stored only if "Ref Constant Elevation=true" appeared earlier
        // in the same header; in the reverse order it is dropped.
        if (key.Equals("Constant Elevation", StringComparison.OrdinalIgnoreCase))
        {
          if (xItem.RefConstantVertical &&
              double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double constElev))
          {
            xItem.RefConstantVerticalElevation = constElev;
          }
          continue;
        }
      }

      return 0;
    }

    /// <summary>
    /// Rebuilds the vertical alignment from the type value and the lines after it in sr. Type 1
    /// reads one elevation line. Type 2 reads station, elevation and grade lines. Type 3 reads a
    /// curve count, a header line and that many curve rows. The list is cleared first, so an
    /// unknown or unparseable type leaves the alignment empty.
    /// </summary>
    private static void ReadInVerticalAlignment(TextReader sr, BreaseProject project, string typeValue)
    {
      if (project == null)
        return;

      // Drop the loaded vertical alignment, then rebuild it from the file.
      project.VerticalAlignment?.Clear();

      if (!int.TryParse(typeValue, out int type))
        return;

      switch (type)
      {
        default:
          return;

        case 1:
        {
          string elevLine = sr.ReadLine();
          if (string.IsNullOrWhiteSpace(elevLine))
            return;

          string[] elevSplit = elevLine.Split('=');
          if (elevSplit.Length < 2)
            return;

          if (!double.TryParse(elevSplit[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double elev))
            return;

          // Stations stay 0 here; NormalizeVerticalAlignmentExtents later spans the level grade
          // over all known stations.
          var level = new LevelGrade
          {
            Name = "Level grade",
            Description = null,
            StartStation = 0.0,
            EndStation = 0.0,
            Elevation = elev
          };

          project.VerticalAlignment.Add(level);
          return;
        }

        case 2:
        {
          // Each of the three lines is taken by position as key=value, and the key text is not
          // checked. A blank line stops the read, and nothing is added.
          string cstLine = sr.ReadLine();
          if (string.IsNullOrWhiteSpace(cstLine))
            return;

          string[] cstSplit = cstLine.Split('=');
          double station = 0.0;
          // The station accepts plus notation, so "10+00" gives 1000; an elevation or grade that
          // fails to parse stays 0.
          if (cstSplit.Length >= 2)
            station = UnformatStationStringAsDouble(cstSplit[1]);

          string cstElevLine = sr.ReadLine();
          if (string.IsNullOrWhiteSpace(cstElevLine))
            return;

          string[] cstElevSplit = cstElevLine.Split('=');
          double cstElev = 0.0;
          if (cstElevSplit.Length >= 2)
            double.TryParse(cstElevSplit[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out cstElev);

          string gradeLine = sr.ReadLine();
          if (string.IsNullOrWhiteSpace(gradeLine))
            return;

          string[] gradeSplit = gradeLine.Split('=');
          double grade = 0.0;
          if (gradeSplit.Length >= 2)
            double.TryParse(gradeSplit[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out grade);

          // Start and end are equal here, which is the condition NormalizeVerticalAlignmentExtents
          // uses to move EndStation to the largest known station.
          var constant = new ConstantGrade
          {
            Name = "Constant grade",
            Description = null,
            StartStation = station,
            EndStation = station,
            StartElevation = cstElev,
            Grade = grade
          };

          project.VerticalAlignment.Add(constant);
          return;
        }

        case 3:
        {
          string numLine = sr.ReadLine();
          if (string.IsNullOrWhiteSpace(numLine))
            return;

          string[] numSplit = numLine.Split('=');
          int numCurves = 0;
          if (numSplit.Length >= 2)
            int.TryParse(numSplit[1].Trim(), out numCurves);

          // skip the column header line
          sr.ReadLine();

          // The header line has already been consumed even when the count is zero or missing.
          if (numCurves <= 0)
            return;

          for (int i = 0; i < numCurves; i++)
          {
            // Each row holds a label, then PVC station, elevation and grade, then PVT station,
            // elevation and grade. Blank rows and rows with fewer than seven fields are skipped
            // but still use up one expected row.
            string curveLine = sr.ReadLine();
            if (string.IsNullOrWhiteSpace(curveLine))
              continue;

            string[] v = curveLine.Split(',');
            if (v.Length < 7)
              continue;

            string pvcStation = v[0].Trim();
            double lPvc = UnformatStationStringAsDouble(v[1]);
            double pvcElev = 0.0;
            double.TryParse(v[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pvcElev);
            double pvcGrade = 0.0;
            double.TryParse(v[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pvcGrade);
            double lPvt = UnformatStationStringAsDouble(v[4]);
            double pvtElev = 0.0;
            double.TryParse(v[5].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pvtElev);
            double pvtGrade = 0.0;
            double.TryParse(v[6].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pvtGrade);

            // PVC 10+00 and PVT 14+00 with grades -2 and 3 give a length of 400 and K = 400 / 5 =
            // 80. K keeps the sign of the grade change and is 0 when the grades are equal.
            double lenStation = lPvt - lPvc;
            double gradeDiff = pvtGrade - pvcGrade;
            double vcK = Math.Abs(gradeDiff) > 0.0 ? lenStation / gradeDiff : 0.0;

            var coord = new VerticalCurve
            {
              Name = "VC " + pvcStation,
              Description = null,
              StartStation = lPvc,
              EndStation = lPvt,

              PVCStation = lPvc,
              PVCElevation = pvcElev,
              PVCGrade = pvcGrade,
              PVTStation = lPvt,
              PVTElevation = pvtElev,
              PVTGrade = pvtGrade,
              Length = lenStation,
              KValue = vcK
            };

            project.VerticalAlignment.Add(coord);
          }

          return;
        }
      }
    }

    /// <summary>
    /// "LotbCount" only resets the list and table state; its value is not used. Other keys have the
    /// form "Lotb&lt;n&gt;_&lt;Field&gt;" with n counting from 1, and any such key also makes that
    /// block the target for later table rows.
    /// </summary>
    private static void ReadInLotbData(BreaseProject project, string name, string val,
      ref int currentLotbIndex, ref bool inLotbTable, ref int tableExpectedRows, ref int tableRowsRead)
    {
      if (name.Equals("LotbCount", StringComparison.OrdinalIgnoreCase))
      {
        project.LotbLogs.Clear();
        currentLotbIndex = -1;
        inLotbTable = false;
        tableExpectedRows = 0;
        tableRowsRead = 0;
        return;
      }

      if (!name.StartsWith("Lotb", StringComparison.OrdinalIgnoreCase))
        return;

      var underscore = name.IndexOf('_');
      if (underscore < 0)
        return;

      var prefix = name.Substring(0, underscore);                 // Lotb1
      var suffix = name.Substring(underscore + 1);                // Name / Description / LayerCount / Station

      // The number sits between the four-letter prefix and the underscore, so "Lotb12_Name" gives
      // 12 and list index 11; "Lotb0_..." gives -1 and is ignored.
      if (!int.TryParse(prefix.Substring(4), out int idx1))
        return;

      int i = idx1 - 1;
      if (i < 0)
        return;

      // Blocks are numbered consecutively; an index may open at most the next block.
      if (i > project.LotbLogs.Count)
        return;

      // With two blocks loaded, "Lotb3_..." appends a third block, while "Lotb4_..." was rejected
      // above because it would skip one.
      while (project.LotbLogs.Count <= i)
        project.LotbLogs.Add(new LotbLog());

      // Track the active block so the table scanner can append rows into the right one.
      currentLotbIndex = i;

      var log = project.LotbLogs[i];

      // Field names are compared case-sensitively; an unknown field still selects the block but
      // changes nothing.
      if (suffix == "Name")
      {
        log.Name = val;
        return;
      }

      if (suffix == "Description")
      {
        log.Description = val;
        return;
      }

      if (suffix == "Station")
      {
        // An unparseable station leaves the previous value.
        if (Stationing.TryParse(val, out double station))
          log.Station = station;
        return;
      }

      // Opens the layer table for this block by dropping its old layers. A count of zero, or text
      // that is not a number, leaves the table closed, so bare lines are ignored.
      if (suffix == "LayerCount")
      {
        if (!int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int layerCount))
          layerCount = 0;

        log.Layers.Clear();
        tableExpectedRows = layerCount;
        tableRowsRead = 0;
        inLotbTable = layerCount > 0;
      }
    }

    /// <summary>
    /// Adds one "top,bottom,material" row to the selected block while a table is open. Lines
    /// starting with "Top" are treated as the column header and skipped, and rows whose elevations
    /// fail to parse are skipped without being counted.
    /// </summary>
    private static void ReadInLotbTableLine(BreaseProject project, string line,
      ref int currentLotbIndex, ref bool inLotbTable, ref int tableExpectedRows, ref int tableRowsRead)
    {
      if (!inLotbTable)
        return;

      if (string.IsNullOrWhiteSpace(line))
        return;

      if (line.TrimStart().StartsWith("Top", StringComparison.OrdinalIgnoreCase))
        return;

      if (currentLotbIndex < 0 || currentLotbIndex >= project.LotbLogs.Count)
        return;

      var log = project.LotbLogs[currentLotbIndex];
      var parts = line.Split(',');

      if (parts.Length < 3)
        return;

      if (!float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float top))
        return;

      if (!float.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float bot))
        return;

      // Material key may itself contain commas, so rejoin from index 2.
      var matKey = string.Join(",", parts, 2, parts.Length - 2).Trim();

      // "10.5,8,Sand, silty" gives top 10.5, bottom 8 and material "Sand, silty".
      log.Layers.Add(new LotbLayer
      {
        TopElev = top,
        BotElev = bot,
        MaterialKey = matKey
      });

      tableRowsRead++;

      // Once the expected number of rows is read, the table closes and the block is deselected, so
      // further bare lines are ignored until another LayerCount key.
      if (tableExpectedRows > 0 && tableRowsRead >= tableExpectedRows)
      {
        inLotbTable = false;
        currentLotbIndex = -1;
        tableExpectedRows = 0;
        tableRowsRead = 0;
      }
    }

    private static string Unescape(string s)
    {
      if (s == null)
        return string.Empty;

      // The writer escapes:
      // '$' -> "$$"
      // '\n' -> "\\n"
      // '\r' -> "\\r"
      // '\t' -> "\\t"
      // '=' -> "\\="
      // ',' -> "\\,"
      // '#' -> "\\#"
      return s
        .Replace("$$", "$")
        .Replace("\\r", "\r")
        .Replace("\\n", "\n")
        .Replace("\\t", "\t")
        .Replace("\\=", "=")
        .Replace("\\,", ",")
        .Replace("\\#", "#");
    }

    /// <summary>
    /// Converts station text to a number, with the part before '+' counted in hundreds: "20+00"
    /// gives 2000 and "17+50.5" gives 1750.5. Plain numbers are taken as they are. Text with more
    /// than one '+', or text that does not parse, gives 0 instead of an error.
    /// </summary>
    private static double UnformatStationStringAsDouble(string station)
    {
      if (string.IsNullOrWhiteSpace(station))
        return 0.0;

      // Examples:
      // "20+00"  -> 2000.0
      // "20.5"   -> 20.5
      // "2000"   -> 2000.0
      station = station.Trim();

      // Some BREASE files may include spaces
      // inside station parts (e.g. "17+50 " or "17+ 50")
      if (station.Contains("+"))
      {
        var p = station.Split('+');
        if (p.Length == 2)
        {
          if (double.TryParse(p[0], NumberStyles.Any, CultureInfo.InvariantCulture, out double sta) &&
              double.TryParse(p[1], NumberStyles.Any, CultureInfo.InvariantCulture, out double offset))
          {
            return (sta * 100.0) + offset;
          }
        }
      }

      if (double.TryParse(station, NumberStyles.Any, CultureInfo.InvariantCulture, out double vAsIs))
        return vAsIs;

      return 0.0;
    }

    /// <summary>
    /// Blank text gives null. Any other text goes through UnformatStationStringAsDouble, which
    /// returns 0 instead of throwing, so non-blank input always yields a number.
    /// </summary>
    private static double? ParseStationNullable(string s)
    {
      if (string.IsNullOrWhiteSpace(s))
        return null;

      s = s.Trim();
      try
      {
        return UnformatStationStringAsDouble(s);
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Yields lines lazily. The reader is disposed when enumeration finishes or the enumerator is
    /// disposed, and null text yields no lines.
    /// </summary>
    private static IEnumerable<string> ReadLines(string text)
    {
      using (var reader = new StringReader(text ?? string.Empty))
      {
        string line;
        while ((line = reader.ReadLine()) != null)
          yield return line;
      }
    }
  }
}

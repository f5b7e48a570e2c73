/*
 * Writes a bridge project as plain text lines and rebuilds it from such a file, and also handles
 * the vertical alignment choice controls. On save, a version line comes first, then a series of
 * sections, each opened by a line wrapped in # marks and filled with name=value lines and tab-led
 * rows. On load, the file is read twice: once for line one, then line by line. Header lines set
 * the current group, and AssignValueToVariable sends key lines to section readers that may pull
 * more lines from the same reader. Loose lines in the LOTB group go to the table row reader. The
 * fields _readLine, _strVal and _group, and the LOTB cursor fields, are shared state across these
 * calls, so the chart and section readers must consume lines in exactly the order the writers
 * produce them.
 */
using Fenvafen.Core;
using Fenvafen.Core.Validation;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static Brease1.Utilities;

namespace Brease1
{
    /// <summary>
    /// The brease user interface that contains all the visualization components for displaying the results of the Breslau analysis in
    /// graphs, tables and plots inside the main screen of the application 
    /// </summary>
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// When true, ReportReadError still records every message in ReadErrorMessages but shows no
        /// message box, so a load can run without anyone at the screen.
        /// </summary>
        public bool SuppressReadErrorDialogs { get; set; } = false;



        /// <summary>
        /// Writes the data read from the file one line at a time and is used to send the data to the proper variables inside a subroutine
        /// based upon the category the data is being read  in for.  When a category such as #Project Information# is encountered the data
        /// following that header line is passed to another subroutine in order to execute the proper functions based upon that data.
        /// </summary>
        public void WriteCbzFile()
        {
            // Any exception from any section writer lands in the catch below as one generic
            // message, and the exception's details are discarded.
            try
            {
                // The false argument means an existing file at BreaseFile is overwritten rather
                // than appended to.
                using StreamWriter sw = new(BreaseFile, false);

                // ReadInCbzFile looks for this "Version" key on line one and falls back to "1.0"
                // when the first key is anything else.
                sw.WriteLine("Version=1.4.0");
                // The reader picks a section by its header line, but inside each section it
                // consumes lines by position, so each writer's line order must match its reader.
                WriteProjectInfo(sw);
                WriteVerticalAlignment(sw);
                WriteCrossSlope(sw);
                WriteSuperstructure(sw);
                WriteSubstructure(sw);
                WriteLotbData(sw);
                WriteCrossSection(sw);
                WriteSavedCharts(sw);
                WriteHydraulics(sw);
                WriteScour(sw);
                // Closing flushes the buffered text to disk; text still in the buffer is not in
                // the file until this runs.
                sw.Close();
                // The success box is skipped while timer-driven autosave is on, so saving in the
                // background raises no dialog.
                if (!TimerAutoSaveOn) MessageBox.Show("Data was successfully written to file");
            }
            catch (Exception) { MessageBox.Show("Data cannot be written to the file"); }

        }
        /// <summary>
        /// Writes the saved chart configurations to the cbz file
        /// 
        /// </summary>
        /// <param name="sw">The file that the data will be saved to</param>

        public void WriteSavedCharts(StreamWriter sw)
        {
            // The blank line after the count line is part of the format: AssignValueToVariable
            // reads the count and then skips exactly one line before looking for the first "Chart
            // Name=" line.
            sw.WriteLine("");
            sw.WriteLine("#CHART DATA#");
            sw.WriteLine("Number of Saved Charts=" + ChartNames.Count.ToString());
            sw.WriteLine("");
            // Each chart block follows a fixed order that CreateChartsFromFile reads back by
            // position: name, annotations, pencils, polygons, series styles, superstructure, the
            // four substructure lists, and the plot buffer.
            foreach (Chart c in ChartList)
            {
                Chart r = c;
                sw.WriteLine("Chart Name=" + c.Text.ToString());
                sw.WriteLine("Number of Annotations=" + r.AnnotationList.Count.ToString());
                // The column header is written only when there are annotations, and the reader
                // skips one line only when the count is above zero, so the two checks must stay in
                // step.
                if (r.AnnotationList.Count > 0)
                    sw.WriteLine("\tType,Attribute,Beg Sta, Beg Elev, End Sta, End Elev, Size, Visible, Rotation Angle");

                foreach (Chart.Annotation item in r.AnnotationList)
                {
                    // Bridge labels store their start point in X and Y and write their real
                    // Visible flag. Other types write BegSta and BegElev and a fixed visible
                    // field, and the reader copies columns 2 and 3 into both X and BegSta, so
                    // either form loads back.
                    if (item.Type == "Bridge Label")
                    {
                        sw.WriteLine("\t" + item.Type + "," + item.Attribute + "," + Math.Round(item.X, 2).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(item.Y, 2).ToString(CultureInfo.InvariantCulture) + "," +
                        Math.Round(item.EndSta, 2).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(item.EndElev, 2).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(item.Size, 2).ToString(CultureInfo.InvariantCulture) + "," + item.Visible.ToString() + "," +
                        Math.Round(item.Angle, 2).ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        sw.WriteLine("\t" + item.Type + "," + item.Attribute + "," + Math.Round(item.BegSta, 2).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(item.BegElev, 2).ToString(CultureInfo.InvariantCulture) + "," +
                        Math.Round(item.EndSta, 2).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(item.EndElev, 2).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(item.Size, 2).ToString(CultureInfo.InvariantCulture) + "," + " True" + "," +
                        Math.Round(item.Angle, 2).ToString(CultureInfo.InvariantCulture));
                    }

                }

                // Each pencil becomes two tab-led lines, stations then elevations, with a comma
                // after every value. For example, "\t10,20," splits on tab and comma into "",
                // "10", "20", "", and the reader drops the first and last entries to get 10 and
                // 20.
                sw.WriteLine("Number of Pencils=" + r.AnnotationPencilList.Count.ToString());
                foreach (Chart.Pencil item1 in r.AnnotationPencilList)
                {
                    string line = "\t";
                    foreach (double d in item1.Stations) line += string.Format(CultureInfo.InvariantCulture, "{0},", d);
                    sw.WriteLine(line);
                    line = "\t";
                    foreach (double d in item1.Elevations) line += string.Format(CultureInfo.InvariantCulture, "{0},", d);
                    sw.WriteLine(line);

                }

                // Polygons use the same two-line layout as pencils, and the reader parses them the
                // same way.
                sw.WriteLine("Number of Free Polygons=" + r.AnnotationPolygonList.Count.ToString());
                foreach (Chart.Polyg item2 in r.AnnotationPolygonList)
                {
                    string line = "\t";
                    foreach (double d in item2.Stations) line += string.Format(CultureInfo.InvariantCulture, "{0},", d);
                    sw.WriteLine(line);
                    line = "\t";
                    foreach (double d in item2.Elevations) line += string.Format(CultureInfo.InvariantCulture, "{0},", d);
                    sw.WriteLine(line);

                }
                // The count line is followed by one header line and then one style line per
                // series. The reader skips the header and reads style lines until it runs out of
                // series or meets the "Superstructure" label.
                sw.WriteLine("Number of Cross-Sections=" + XList.Count.ToString());
                sw.WriteLine("\tVisible,LineStyle, Color in ARGB, Thickness, ShapeStyle, MarkerSize");
                foreach (Chart.InterSection item3 in r.SeriesInProjectOrder())
                {
                    // Color.ToString gives either "Color [A=255, R=0, G=0, B=255]" for an unnamed
                    // colour or "Color [Red]" for a named one. The unnamed form holds commas, so
                    // it spreads over four comma-separated fields, and the reader handles both
                    // forms.
                    sw.WriteLine("\t" + item3.Visible.ToString() + "," + item3.LineStyle.ToString() + "," + item3.Color.ToString() + "," + item3.Thickness.ToString() + "," +
                    item3.ShapeStyle + "," + item3.MarkerSize);
                }
                sw.WriteLine("Superstructure");
                sw.WriteLine("\tVisible, Color in ARGB, Material");
                // ToArgb packs alpha, red, green and blue into one int, which is negative when
                // alpha is 128 or more. Color.FromArgb(int) in the reader turns it back into the
                // same colour.
                int supclr = r.SuperColor.ToArgb();
                sw.WriteLine("\t" + r.SuperVisible.ToString() + "," + supclr.ToString() + "," + r.SuperMatType);
                sw.WriteLine("");
                // The reader skips the blank line and reads this line's value by splitting on '=',
                // but it walks the columns, footings, seals and piles by the chart's own lists,
                // not by this count.
                sw.WriteLine(" Number of Substructure Items=" + XList.Count.ToString());
                sw.WriteLine("\tColumns");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                // The item number restarts at 1 for each list. The reader ignores this first field
                // and matches rows to items by order alone.
                int n = 1;
                foreach (Chart.ChartColumn s in r.colList)
                {
                    int sclr = s.Color.ToArgb();
                    sw.WriteLine("\t\t" + n.ToString() + "," + s.Visible.ToString() + "," + sclr.ToString() + "," + s.MatType);
                    n += 1;
                }

                sw.WriteLine("\tFootings");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                n = 1;
                foreach (Chart.ChartFooting s in r.ftgList)
                {
                    int sclr = s.Color.ToArgb();
                    sw.WriteLine("\t\t" + n.ToString() + "," + s.Visible.ToString() + "," + sclr.ToString() + "," + s.MatType);
                    n += 1;
                }
                sw.WriteLine("\tTremieSeals");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                n = 1;
                foreach (Chart.ChartTremieSeal s in r.tremieList)
                {
                    int sclr = s.Color.ToArgb();
                    sw.WriteLine("\t\t" + n.ToString() + "," + s.Visible.ToString() + "," + sclr.ToString() + "," + s.MatType);
                    n += 1;
                }
                sw.WriteLine("\tPiles");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                n = 1;
                foreach (Chart.ChartPile s in r.pileList)
                {
                    int sclr = s.Color.ToArgb();
                    sw.WriteLine("\t\t" + n.ToString() + "," + s.Visible.ToString() + "," + sclr.ToString() + "," + s.MatType);
                    n += 1;
                }
                sw.WriteLine("");
                sw.WriteLine("WBUFFER Values for Plot Area");
                // The four plot buffer values are cast to int before writing, so any fraction is
                // dropped, and the reader casts them to int again on load.
                sw.WriteLine("\t" + ((int)r.WBuffer[0]).ToString() + "," + ((int)r.WBuffer[1]).ToString() + "," + ((int)r.WBuffer[2]).ToString() + "," + ((int)r.WBuffer[3]).ToString());
                sw.WriteLine("");

            }
        }
        /// <summary>
        /// Reads in one line at a time from the cbz file and proceeds to send the variables to a subroutine that assigns the 
        /// proper values to the data structures based upon the line read from the stream reader
        /// </summary>
        /// <param name="fileName"> The name of the brease project file to be read into the program </param>
        public bool ReadInCbzFile(String fileName)
        {

            // UnloadForm is called before BreaseFile changes and before any line is parsed.
            UnloadForm();
            BreaseFile = fileName;
            // The whole file is checked once up front and only the malformed results are kept, so
            // that every later error report can add the same list of bad cross-section fields.
            _crossSectionStationElevationReadIssues = ValidateCrossSectionStationElevationFields(fileName);

            // This first pass only looks at line one. If the file is empty, ReadLine returns null,
            // Split throws, the error is reported, and loading still goes on to the second pass.
            StreamReader streamReader = new StreamReader(BreaseFile);

            try
            {
                _readLine = streamReader.ReadLine();
                _strVal = _readLine.Split('=');
                string version;
                if (_strVal[0] == "Version")
                    version = _strVal[1];
                else version = "1.0";


            }
            catch
            {
                string message = "The file cannot be opened,\r\n                                  or was not completely read.\r\n                                  \r\n                                  The line" + _readLine + "seemed to cause the problem";
                ReportReadError(message);
            }
            finally { streamReader.Close(); }
            // The second pass starts again from the top, so it sees the version line again. With
            // _group still empty, that line reaches AssignValueToVariable, where no case matches,
            // and it is ignored.
            StreamReader sr = new StreamReader(BreaseFile);
            try
            {
                _group = string.Empty;
                while (!sr.EndOfStream)
                {
                    _readLine = sr.ReadLine();

                    // Blank lines separate sections and blocks; the main loop skips them, but the
                    // section readers called below read their own lines and count blank lines by
                    // position.
                    if (string.IsNullOrWhiteSpace(_readLine)) continue;

                    // The whole header line, # marks included, becomes the group. It has to match
                    // the case labels in AssignValueToVariable exactly, because that switch is
                    // case-sensitive, unlike the LOTB test below.
                    if (_readLine.IndexOf("#", StringComparison.Ordinal) == 0)
                    {
                        _group = _readLine;
                        continue;
                    }

                    // An index above zero requires at least one character before '=', so a line
                    // starting with '=' falls through. Splitting into at most two parts keeps
                    // later '=' marks in the value: "Lotb1_Name=a\=b" gives the name "Lotb1_Name"
                    // and the value "a\=b", which Unescape turns into "a=b".
                    if (_readLine.IndexOf("=", StringComparison.Ordinal) > 0)
                    {
                        _strVal = _readLine.Split(new[] { '=' }, 2);
                        // Section readers get the same reader and may consume many more lines; the
                        // loop carries on from wherever they stopped.
                        AssignValueToVariable(sr, _group, _strVal[0], _strVal[1]);
                        continue;
                    }

                    // A line with no '=' that is not a header is used only inside the LOTB group,
                    // for table rows; in any other group it is dropped without notice.
                    if (string.Equals(_group, "#LOTB DATA#", StringComparison.OrdinalIgnoreCase))
                    {
                        ReadInLotbTableLine(_readLine);
                    }
                }

            }
            catch (Exception)
            {
                // Any exception stops parsing at the current line. The message names the group and
                // the raw line, so the user can find where reading stopped.
                string message = "The cbz file cannot be opened,or was not completely read.\r\n" + "\r\n" + "The line in the section " +
                  _group + "\r\n" + "\r\n" + _readLine + "\r\n" + "\r\n" + "seemed to cause the problem";
                ReportReadError(message);
            }
            finally
            {
                sr.Close();

                // Autosave is re-enabled in the finally block, so it comes back on even after a
                // failed read.
                autoSavetoolStripMenuItem.Enabled = true;
            }
            // ToBreaseProject runs and true is returned after a reported read error too, so the
            // return value does not tell whether the parse succeeded.
            ToBreaseProject();
            return true;
        }

        private void ReportReadError(string message)
        {
            // Every read error passes through here, so the up-front cross-section check results
            // are added to each message, both the stored one and the shown one.
            string detailedMessage = AppendCrossSectionStationElevationValidationDetails(message);
            ReadErrorMessages.Add(detailedMessage);
            if (!SuppressReadErrorDialogs) MessageBox.Show(detailedMessage);
        }

        private static IReadOnlyList<CbzCrossSectionStationElevationValidationResult> ValidateCrossSectionStationElevationFields(string fileName)
        {
            try
            {
                // File.ReadLines streams the file for the validator, and only malformed results
                // are kept. Any exception, such as a file that can't be opened, gives an empty
                // list, so the load goes on without extra details.
                return CbzCrossSectionStationElevationValidator
                    .ValidateLines(File.ReadLines(fileName))
                    .Where(result => result.IsMalformed)
                    .ToList();
            }
            catch
            {
                return new List<CbzCrossSectionStationElevationValidationResult>();
            }
        }

        private string AppendCrossSectionStationElevationValidationDetails(string message)
        {
            string details = CbzCrossSectionStationElevationValidationFormatter.FormatIssueBlock(_crossSectionStationElevationReadIssues, 5, "Malformed cross-section Station/Elev. fields detected:");

            // When there are no issue details, the message is returned unchanged; otherwise the
            // message, a blank line and the details are joined with newlines.
            if (string.IsNullOrWhiteSpace(details)) return message;
            return string.Join(Environment.NewLine, new[] { message, string.Empty, details });
        }

        /// <summary>
        /// Method used to create a chart for saved charts once the file is read in for viewing the contents of a project file
        /// </summary>
        /// <param name="sr"> The streamreader being used to read the project informationn from the cbz file</param>
        /// <param name="val">The value of the chart name</param>
        public void CreateChartsFromFile(StreamReader sr, string val)
        {
            // The caller has already consumed the "Chart Name=" line, so reading here starts at
            // the annotation count line.
            Chart CBChart = new(this);
            // Only a chart with a non-empty name gets its save menu item enabled.
            if (val != "")
                CBChart.saveChartToolStripMenuItem.Enabled = true;

            CBChart.AddSavedChartName(CBChart, val);

            _readLine = sr.ReadLine();
            _strVal = _readLine.Split('=');
            int xcount = Convert.ToInt32(_strVal[1]);
            // The annotation column header exists only when the count is above zero, matching the
            // writer.
            if (xcount > 0)
            {
                _readLine = sr.ReadLine();

            }
            for (int i = 1; i <= xcount; i++)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                if (_strVal.Length > 9) _strVal = new[] { _strVal[0], string.Join(",", _strVal, 1, _strVal.Length - 8) }.Concat(_strVal.Skip(_strVal.Length - 7)).ToArray();
                anno = new Chart.Annotation();
                CBChart.AnnotationList.Add(anno);
                // Each row starts with a tab, which is stripped from the type. Fields 2 through 6
                // always hold start station, start elevation, end station, end elevation and size.
                anno.Type = _strVal[0].Replace("\t", "");
                anno.Attribute = _strVal[1];
                anno.X = anno.BegSta = Convert.ToDouble(_strVal[2], CultureInfo.InvariantCulture);
                anno.Y = anno.BegElev = Convert.ToDouble(_strVal[3], CultureInfo.InvariantCulture);
                anno.EndSta = Convert.ToDouble(_strVal[4], CultureInfo.InvariantCulture);
                anno.EndElev = Convert.ToDouble(_strVal[5], CultureInfo.InvariantCulture);
                anno.Size = Convert.ToDouble(_strVal[6], CultureInfo.InvariantCulture);
                // A nine-field Comment row takes its rotation from field 8.
                if (_strVal.Length == 9 && anno.Type == "Comment") { anno.Angle = (float)Convert.ToDouble(_strVal[8], CultureInfo.InvariantCulture); }


                List<int> results = _strVal.Select(p => p.Count()).ToList();
                // Only bridge labels read the visible flag from field 7; other types keep the
                // default Visible of a new Annotation.
                if (anno.Type == "Bridge Label")
                {
                    anno.Visible = Convert.ToBoolean(_strVal[7]);
                    if (_strVal.Length == 9) anno.Angle = (float)Convert.ToDouble(_strVal[8], CultureInfo.InvariantCulture);
                }

            }
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split('=');

            // The block is chosen by a text match on the key, so a file with no pencil line still
            // parses: the same line is then tested as the polygon count.
            if (_strVal[0].Contains("Pencil"))
            {
                // The count is re-read from _strVal on each pass, which the loop body doesn't
                // change, because it builds its lists in locals.
                for (int i = 0; i < Convert.ToInt32(_strVal[1]); i++)
                {
                    List<string> stations = sr.ReadLine().Split(new char[2] { '\t', ',' }).ToList();
                    // Splitting "\t1.5,2.5," on tab and comma gives "", "1.5", "2.5", "", so the
                    // first and last entries are removed. A line without the trailing comma would
                    // lose a real value here.
                    stations.RemoveAt(0);
                    stations.RemoveAt(stations.Count - 1);
                    List<string> elevations = sr.ReadLine().Split(new char[2] { '\t', ',' }).ToList();
                    elevations.RemoveAt(0);
                    elevations.RemoveAt(elevations.Count - 1);
                    pencil = new Chart.Pencil();
                    foreach (string p in stations) pencil.Stations.Add(Convert.ToDouble(p, CultureInfo.InvariantCulture));
                    foreach (string p in elevations) pencil.Elevations.Add(Convert.ToDouble(p, CultureInfo.InvariantCulture));
                    CBChart.AnnotationPencilList.Add(pencil);

                }
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split('=');


            }
            if (_strVal[0].Contains("Polygon"))
            {
                for (int i = 0; i < Convert.ToInt32(_strVal[1]); i++)
                {
                    List<string> stations = sr.ReadLine().Split(new char[2] { '\t', ',' }).ToList();
                    stations.RemoveAt(0);
                    stations.RemoveAt(stations.Count - 1);
                    List<string> elevations = sr.ReadLine().Split(new char[2] { '\t', ',' }).ToList();
                    elevations.RemoveAt(0);
                    elevations.RemoveAt(elevations.Count - 1);
                    polyg = new Chart.Polyg();
                    foreach (string p in stations) polyg.Stations.Add(Convert.ToDouble(p, CultureInfo.InvariantCulture));
                    foreach (string p in elevations) polyg.Elevations.Add(Convert.ToDouble(p, CultureInfo.InvariantCulture));
                    CBChart.AnnotationPolygonList.Add(polyg);
                }
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split('=');

            }
            // This read skips the series style header; the count line itself was read just before.
            // The reader takes the number of series from the new chart's own list.
            _readLine = sr.ReadLine();
            CBChart.CreateInterSections();
            foreach (Chart.InterSection x in CBChart.XSectionList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                // The superstructure label has no leading tab and no commas, so its first field
                // equals "Superstructure" exactly, and that ends the loop early when the file has
                // fewer style lines than the chart has series.
                if (_strVal[0] == "Superstructure")
                {
                    break;
                }
                x.Visible = Convert.ToBoolean(_strVal[0]);
                string lineStyle = _strVal[1];
                // The unnamed colour form is spotted by its '='. For "\tTrue,Dash,Color [A=255,
                // R=0, G=0, B=255],2,Circle,5", fields 2 to 5 are joined back together and split
                // on '=' and ','. The result has 255, 0, 0 and 255 at positions 1, 3, 5 and 7, and
                // thickness, shape and marker then sit in fields 6, 7 and 8.
                if (_strVal[2].Contains('='))
                {
                    string check = _strVal[2] + "," + _strVal[3] + "," + _strVal[4] + "," + _strVal[5].TrimEnd(']');

                    string[] strSplit = check.Split('=', ',');

                    x.Color = Color.FromArgb(Convert.ToInt32(strSplit[1]), Convert.ToInt32(strSplit[3]),
                                            Convert.ToInt32(strSplit[5]), Convert.ToInt32(strSplit[7]));
                    x.Thickness = Convert.ToInt32(_strVal[6]);
                    if (_strVal.Length > 7) x.ShapeStyle = _strVal[7];
                    if (_strVal.Length > 8) x.MarkerSize = _strVal[8];
                }

                else
                {
                    // For "Color [Red]", splitting on '[' and trimming the ']' leaves "Red" for
                    // Color.FromName, and thickness, shape and marker sit in fields 3, 4 and 5.
                    string[] strSplit = _strVal[2].Split('[');
                    string strColor = strSplit[1].TrimEnd(']');
                    x.Color = Color.FromName(strColor);
                    x.Thickness = Convert.ToInt32(_strVal[3]);
                    if (_strVal.Length > 4) x.ShapeStyle = _strVal[4];
                    if (_strVal.Length > 5) x.MarkerSize = _strVal[5];

                }
                byte alpha = x.Color.A;
                // Only the Solid, Dash and DashDot style names are mapped; any other name leaves
                // the series' LineStyle unchanged.
                switch (lineStyle)
                {
                    case "Solid":
                        x.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    case "Dash":
                        x.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case "DashDot":
                        x.LineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                }
            }
            // When the loop ended because the series list ran out, the "Superstructure" label line
            // has not been read yet and is consumed here. Both paths then skip the header and land
            // on the values line.
            if (_strVal[0] != "Superstructure")
            {
                _readLine = sr.ReadLine();
            }
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split(',');
            CBChart.SuperVisible = Convert.ToBoolean(_strVal[0]);
            CBChart.SuperColor = Color.FromArgb(Convert.ToInt32(_strVal[1]));
            // Concrete, timber and steel each load a texture. Any other key keeps the None image
            // and turns material drawing off, but MatType ends up holding the raw file value
            // either way.
            Image img = BitmapFromResource("None.jpg");
            CBChart.SuperUseMaterial = true;
            switch (_strVal[2])
            {
                case "concrete":
                    img = BitmapFromResource("Concrete.jpg");
                    break;
                case "timber":
                    img = BitmapFromResource("RoughWoodVert.jpg");
                    break;
                case "steel":
                    img = BitmapFromResource("RustedSteel.jpg");
                    break;
                default:
                    CBChart.SuperMatType = "None";
                    CBChart.SuperUseMaterial = false;
                    break;
            }
            CBChart.SuperMatType = _strVal[2];
            CBChart.SuperMaterial = img;

            // Skips the blank line, then reads the substructure count line; the next two reads
            // skip the "Columns" label and its header.
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split('=');
            int subcount = Convert.ToInt32(_strVal[1]);
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();

            // One row is read for each column already in the chart's list. A row such as
            // "\t\t1,True,-16777216,concrete" gives Visible from field 1, the packed colour from
            // field 2 (opaque black here) and the material key from field 3.
            foreach (Chart.ChartColumn col in CBChart.colList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");
                col.Visible = Convert.ToBoolean(_strVal[1]);
                col.Color = Color.FromArgb(Convert.ToInt32(_strVal[2]));
                switch (_strVal[3])
                {
                    case "concrete":
                        img = BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        img = BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        img = BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        col.MatType = "None";
                        col.UseMaterial = false;
                        break;
                }
                col.MatType = _strVal[3];
                col.Material = img;
            }
            // These two reads skip the "Footings" label and its header. The seal and pile blocks
            // below skip their label and header the same way.
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            foreach (Chart.ChartFooting ftg in CBChart.ftgList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");
                ftg.Visible = Convert.ToBoolean(_strVal[1]);
                ftg.Color = Color.FromArgb(Convert.ToInt32(_strVal[2]));
                switch (_strVal[3])
                {
                    case "concrete":
                        img = BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        img = BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        img = BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        ftg.MatType = "None";
                        ftg.UseMaterial = false;
                        break;
                }
                ftg.MatType = _strVal[3];
                ftg.Material = img;
            }

            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            foreach (Chart.ChartTremieSeal tremie in CBChart.tremieList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");
                tremie.Visible = Convert.ToBoolean(_strVal[1]);
                tremie.Color = Color.FromArgb(Convert.ToInt32(_strVal[2]));
                switch (_strVal[3])
                {
                    case "concrete":
                        img = BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        img = BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        img = BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        tremie.MatType = "None";
                        tremie.UseMaterial = false;
                        break;
                }
                tremie.MatType = _strVal[3];
                tremie.Material = img;
            }
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            foreach (Chart.ChartPile pile in CBChart.pileList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");
                pile.Visible = Convert.ToBoolean(_strVal[1]);

                pile.Color = Color.FromArgb(Convert.ToInt32(_strVal[2]));
                switch (_strVal[3])
                {
                    case "concrete":
                        img = BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        img = BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        img = BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        pile.MatType = "None";
                        pile.UseMaterial = false;
                        break;
                }
                pile.MatType = _strVal[3];
                pile.Material = img;
            }
            // Skips the blank line and the WBUFFER label; the third read gets the four
            // comma-separated buffer values.
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split(',');
            _strVal[0].Replace("\t", "");
            CBChart.WBuffer = new float[4];
            for (int j = 0; j < 4; j++)
            {
                CBChart.WBuffer[j] = (int)Convert.ToSingle(_strVal[j]);
            }
            // The menus are built only after every list and the buffer are filled from the file.
            CBChart.ConfigureBridgeMenu();
            CBChart.ConfigureAddMenu();

        }
        /// <summary>
        /// Method that recieves a value and a variable from the file being read and assigns the value to the proper variable inside of the group or data
        /// structure  given as an argument.  
        /// </summary>
        /// <param name="sr"> The stream reader being used to do the reading of the file</param>
        /// <param name="group">The group or header of the data value being assigned</param>
        /// <param name="name">The variable to recieve the value</param>
        /// <param name="val">The value read from the file</param>
        private void AssignValueToVariable(StreamReader sr, string group, string name, string val)
        {
            int j;

            // For most sections, the first key line under a header triggers a reader that consumes
            // the rest of the section itself, so only that first key matters. Project information
            // and LOTB keys come through here one line at a time.
            switch (group)
            {
                case "#PROJECT INFORMATION#":
                    ReadInProjectData(group, name, val);
                    break;
                case "#VERTICAL ALIGNMENT DATA#":
                    ReadInVerticalAlignment(sr, val);
                    break;
                case "#CROSS SLOPE DATA#":
                    ReadInCrossSlope(sr, val);
                    break;
                case "#SUPERSTRUCTURE DATA#":
                    ReadInSuperstructure(sr, val);
                    break;
                case "#SUBSTRUCTURE DATA#":
                    ReadInSubstructure(sr);
                    break;
                case "#LOTB DATA#":
                    ReadInLotbData(name, val);
                    break;
                case "#CROSS SECTION DATA#":
                    ReadInCrossSection(sr);
                    break;
                case "#HYDRAULICS DATA#":
                    ReadHydraulicsCases(sr);
                    break;
                case "#SCOUR DATA#":
                    ReadScourData(sr);
                    break;
                case "#CHART DATA#":
                    // Only the saved chart count starts chart loading; any other key in this group
                    // is ignored.
                    if (name == "Number of Saved Charts")
                    {
                        // UpdateCalculations runs before any chart is created from the file.
                        UpdateCalculations();
                        // Skips the blank line the writer puts after the count line.
                        _readLine = sr.ReadLine();
                        for (j = 1; j <= Convert.ToInt32(val); j++)
                        {
                            _readLine = sr.ReadLine();
                            _strVal = _readLine.Split('=');
                            // Each pass consumes one line. If it isn't a "Chart Name=" line, that
                            // pass is used up without building a chart.
                            if (_strVal[0] == "Chart Name")
                            {
                                CreateChartsFromFile(sr, _strVal[1]);
                                // Skips the blank line the writer puts after each chart's buffer
                                // values.
                                _readLine = sr.ReadLine();
                            }

                        }
                        break;
                    }
                    else break;
            }
        }
        /// <summary>
        /// Reads project LOTB scalar fields (count, name, description, station, layer count).
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="val">Field value.</param>
        /// <returns>Void; updates in-memory LOTB state and sets layer-table mode.</returns>
        public void ReadInLotbData(string name, string val)
        {
            // New-format counters/scalars
            if (name == "LotbCount")
            {
                // A count that fails to parse becomes 0 and leaves an empty list. Blank logs are
                // added as placeholders, and the cursor and table mode are reset so no earlier
                // table rows spill over.
                int.TryParse(val, out int c);
                ProjectLotbs.Clear();
                for (int i = 0; i < c; i++) ProjectLotbs.Add(new LotbLog());
                _currentLotbIdx = -1;
                _inLotbTable = false;
            }
            else if (name.StartsWith("Lotb", StringComparison.OrdinalIgnoreCase))
            {
                // Parse "Lotb<n>_<Field>"
                int us = name.IndexOf('_');
                // Keys without an underscore are ignored; "LotbCount" never gets this far because
                // the branch above takes it.
                if (us < 0) return;
                string lotbNumberString = name.Substring(0, us);          // "Lotb1"
                string fieldName = name.Substring(us + 1);                // "Name" | "Description" | "Station" | "LayerCount"
                // Removing the four-letter prefix leaves the number. "Lotb3_Station" gives n = 3
                // and index 2, and a non-numeric or zero number is ignored. The prefix test
                // ignores case, so "LOTB3_Station" parses too.
                if (!int.TryParse(lotbNumberString.Substring(4), out int n)) return;

                int idx = n - 1;                                          // 0-based
                if (idx < 0) return;

                while (ProjectLotbs.Count <= idx) ProjectLotbs.Add(new LotbLog());
                _currentLotbIdx = idx;

                var cur = ProjectLotbs[_currentLotbIdx];

                if (fieldName == "Name")
                {
                    cur.Name = Unescape(val);
                }
                else if (fieldName == "Description")
                {
                    cur.Description = Unescape(val);
                }
                else if (fieldName == "Station")
                {
                    cur.Station = Unescape(val);
                }
                else if (fieldName == "LayerCount")
                {
                    // LayerCount resets this log's layers to that many blanks and arms table mode,
                    // so the next non-key lines in the group are taken as this log's rows. A count
                    // of zero leaves table mode off, and any rows that follow are ignored.
                    if (!int.TryParse(val, out int lc)) lc = 0;
                    cur.Layers.Clear();
                    for (int k = 0; k < lc; k++) cur.Layers.Add(new LotbLayer());

                    _tableExpectedRows = lc;
                    _tableRowsRead = 0;
                    _inLotbTable = (lc > 0);
                }
            }
        }
        /// <summary>
        /// Consumes one table row (Top, Bottom, Material) for the current LOTB.
        /// </summary>
        /// <param name="line">Raw line from file.</param>
        /// <returns>Void; updates current LOTB layers and closes table when complete.</returns>
        private void ReadInLotbTableLine(string line)
        {
            // We're expecting a CSV header and N rows for the current LOTB
            if (!_inLotbTable) return;
            if (string.IsNullOrWhiteSpace(line)) return;
            // This skips the "Top Elev, Bottom Elev, Material" header that WriteLotbData puts
            // before each table.
            if (line.TrimStart().StartsWith("Top", StringComparison.OrdinalIgnoreCase)) return;
            if (_currentLotbIdx < 0 || _currentLotbIdx >= ProjectLotbs.Count) return;

            var L = ProjectLotbs[_currentLotbIdx];

            // Top, Bottom, Material
            var parts = line.Split(',');
            // Lines with fewer than three fields, or whose numbers fail to parse, are skipped
            // without moving the row counter, so the next good line fills the same row.
            if (parts.Length < 3) return;

            // Parsing uses the invariant culture, the same as the writer, so '.' is always the
            // decimal mark whatever the machine settings.
            if (!float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float top)) return;
            if (!float.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float bot)) return;

            // Joining everything after the second comma keeps a material name that has commas.
            // "12.5, 8, Sand, silty" gives "Sand, silty" after trimming.
            string mat = string.Join(",", parts.Skip(2)).Trim();

            while (L.Layers.Count <= _tableRowsRead) L.Layers.Add(new LotbLayer());
            L.Layers[_tableRowsRead].TopElev = top;
            L.Layers[_tableRowsRead].BotElev = bot;
            L.Layers[_tableRowsRead].MaterialKey = mat;

            _tableRowsRead++;

            // When we've read the declared number of rows, end table mode
            if (_tableRowsRead >= _tableExpectedRows) _inLotbTable = false;
        }
        /// <summary>
        /// Writes LOTB count, scalars (Name/Description/Station), and layer table.
        /// </summary>
        /// <param name="sw">Output stream.</param>
        /// <returns>Void; appends LOTB section.</returns>
        private void WriteLotbData(StreamWriter sw)
        {
            sw.WriteLine("#LOTB DATA#");

            // A null list is written as a count of zero.
            int count = ProjectLotbs?.Count ?? 0;
            sw.WriteLine("LotbCount=" + count);

            for (int i = 0; i < count; i++)
            {
                var L = ProjectLotbs[i];
                int lotbIndex = i + 1;

                // Free text is escaped so that an '=' or a line break inside a name can't split or
                // end the key line when it is read back.
                sw.WriteLine(string.Format("Lotb{0}_Name={1}", lotbIndex, Escape(L.Name ?? "")));
                sw.WriteLine(string.Format("Lotb{0}_Description={1}", lotbIndex, Escape(L.Description ?? "")));
                sw.WriteLine(string.Format("Lotb{0}_Station={1}", lotbIndex, Escape(L.Station ?? "")));
                int lyrCount = (L.Layers?.Count ?? 0);
                sw.WriteLine(string.Format("Lotb{0}_LayerCount={1}", lotbIndex, lyrCount));

                // The header is written even for a log with no layers; the reader recognises it by
                // its "Top" start and skips it.
                sw.WriteLine("Top Elev, Bottom Elev, Material");
                for (int j = 0; j < (L.Layers?.Count ?? 0); j++)
                {
                    var r = L.Layers[j];
                    // The invariant culture keeps '.' as the decimal mark, which
                    // ReadInLotbTableLine expects. Fields are joined with ", " and the reader
                    // trims each one.
                    string top = r.TopElev.ToString(CultureInfo.InvariantCulture);
                    string bot = r.BotElev.ToString(CultureInfo.InvariantCulture);
                    string mat = (r.MaterialKey ?? "").Trim();
                    sw.WriteLine(top + ", " + bot + ", " + mat);
                }
            }


        }
        /// <summary>
        /// Escapes reserved characters and newlines when writing free-text into the cbz line format.
        /// </summary>
        /// <param name="s">Input string (may be empty).</param>
        /// <returns>Escaped string.</returns>
        private static string Escape(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            // Backslashes are doubled first, so the backslashes added by later replacements are
            // not doubled again. The text a=b, a line break, then c becomes "a\=b\nc" written as
            // plain characters. A literal backslash followed by n becomes "\\n", which Unescape
            // turns back into a backslash followed by n.
            return s
                .Replace("\\", "\\\\")   // backslash first
                .Replace("\r", "\\r")
                .Replace("\n", "\\n")
                .Replace("=", "\\=");    // so we don’t split on the inner '='
        }
        /// <summary>
        /// Reverses <see cref="Escape(string)"/> to restore original content after reading a line.
        /// </summary>
        /// <param name="s">Escaped string (may be empty).</param>
        /// <returns>Unescaped string.</returns>
        private static string Unescape(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                // A lone backslash at the very end is kept as it is.
                if (ch != '\\' || i + 1 >= s.Length) { sb.Append(ch); continue; }
                // The index moves past the escaped character so it isn't handled twice. An unknown
                // pair such as backslash and t is kept as both characters.
                char next = s[++i];
                if (next == 'n') sb.Append('\n');
                else if (next == 'r') sb.Append('\r');
                else if (next == '\\' || next == '=') sb.Append(next);
                else sb.Append(ch).Append(next);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the number of materialized centerline <c>YList</c> rows that reused the last previous
        /// station-keyed centerline elevation for a <c>CrossSectionLocationKind.Other</c> location with
        /// a missing or non-finite station coordinate and no authored marker link.
        /// </summary>
        public int CenterLineElevationFallbackHitCount { get; private set; }

        /// <summary>
        /// Gets the number of girder edge <c>Elev</c> cells that reused the last previous station-keyed
        /// centerline elevation for a <c>CrossSectionLocationKind.Other</c> location with a missing or
        /// non-finite station coordinate and no authored marker link.
        /// </summary>
        public int EdgeElevationFallbackHitCount { get; private set; }

        /// <summary>
        /// Gets a readable list of <c>PropertyName: OriginalStationValue -> FallbackElevation(ElevationSourceLabel)</c>
        /// strings (one per fallback hit recorded during materialization).
        /// </summary>
        public IReadOnlyList<string> ElevationFallbackHitMessages => _elevationFallbackHitMessages;

        /// <summary>
        /// Method for displaying level grade  of alignment when selected and hiding all the controls for the two other
        /// alignment controls
        /// </summary>
        private void radioLevel_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged is raised both when a radio is checked and when it is unchecked, and
            // this handler doesn't test Checked, so it runs in both cases.
            pnlAlignment.Visible = true;
            HideShowVerticalAlignment();
            MoveAndResizeBox(pnlAlignment, 200, 110, 330, 130);
            MoveAndResizeBox(gboxLevel, 10, 10, 310, 110);
            // The alignment type is stored as a number: 1 for level, 2 for constant grade and 3
            // for vertical curves, as set in the three handlers.
            Alignment.TypeOfAlignment = 1;
        }
        /// <summary>
        /// removes the vertical alignment controls from the pge and resets varables back to zero
        /// </summary>
        public void Delete_All_VerticalAlignment()
        {
            // Field texts are cleared before the radios are unchecked and the stored level and
            // constant grade values are zeroed.
            ClearControlsText(tabVerticalAlignment.Controls);

            // Unchecking a radio that was checked raises its CheckedChanged handler, so the
            // handlers above may run during this reset and set TypeOfAlignment again.
            radioConstantGrade.Checked = false;
            radioLevel.Checked = false;
            radioVerticalCurves.Checked = false;
            // After those handlers: the old project's curves, their boxes (in a panel, which
            // ClearControlsText skips) and rows go, and the combo offers curve 1 as on a new form.
            // Items only: listViewVCs.Clear() would also drop the columns.
            VertCurveList.Clear();
            ClearVerticalCurveData();
            listViewVCs.Items.Clear();
            comboVerticalCurveNumber.Items.Clear();
            comboVerticalCurveNumber.Items.Add(1);
            LGrade.Elevation = 0;
            CGrade.Elevation = 0;
            CGrade.Station = 0;
            CGrade.Grade = 0;
            Alignment.TypeOfAlignment = 0;
        }
        /// <summary>
        /// Method for displaying the constant alignment controls and removomg the other alignment controls.
        /// </summary>
        private void radioConstantGrade_CheckedChanged(object sender, EventArgs e)
        {
            HideShowVerticalAlignment();
            pnlAlignment.Visible = true;
            MoveAndResizeBox(pnlAlignment, 200, 110, 330, 235);

            MoveAndResizeBox(gboxConstantGrade, 10, 10, 310, 215);
            Alignment.TypeOfAlignment = 2;
        }
        /// <summary>
        /// Method for settinsg the numnber of vertical curves to one when the user likes the vertical curved line type
        /// without this the combo box displaying the no. of curves is blank
        /// </summary>
        private void radioVerticalCurves_CheckedChanged(object sender, EventArgs e)
        {
            SetupVerticalCurves();
            // Only an empty combo gets a number: this runs on every check and uncheck, and a number
            // added each time left more numbers than curves, so the next save appended a copy.
            // Selecting index 0 picks the first item in the list.
            if (comboVerticalCurveNumber.Items.Count == 0)
                comboVerticalCurveNumber.Items.Add(VertCurveList.Count);
            comboVerticalCurveNumber.SelectedIndex = 0;
            Alignment.TypeOfAlignment = 3;
        }
        /// <summary>
        /// Validation to convert the sta string for constant grade to stattions
        /// </summary>
        private void tbCGStation_Validated(object sender, EventArgs e)
        {
            // Validated is raised only after focus leaves the box and validation succeeds. The
            // typed text is then replaced with the formatted station string, and the two curve
            // station boxes below do the same.
            tbCGStation.Text = FormatStationString(tbCGStation.Text);
        }
        /// <summary>
        /// Validation to convert the sta string for VC curves to stattions
        /// </summary>
        private void tbBVCStation_Validated(object sender, EventArgs e)
        {
            tbBVCStation.Text = FormatStationString(tbBVCStation.Text);
        }
        /// <summary>
        /// Validation to convert the sta string for VC curves to stattions
        /// </summary>
        private void tbEVCStation_Validated(object sender, EventArgs e)
        {
            tbEVCStation.Text = FormatStationString(tbEVCStation.Text);
        }
        /// <summary>
        /// Handles text changes of the constant grade entry
        /// </summary>
        private void tbCGGrade_TextChanged(object sender, EventArgs e)
        {
        }
    }


}

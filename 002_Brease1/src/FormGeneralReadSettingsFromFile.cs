/*
 * Saves and loads the bridge project as a line-based text file of 'Name=value' entries grouped
 * under '#SECTION#' header lines. WriteCbzFile writes a version line and then each section in a
 * fixed order. ReadInCbzFile scans the file, tracks the current section header and hands each
 * key/value line to AssignValueToVariable, whose section readers may pull further lines from the
 * same reader. Saved charts are the most tightly coupled part: WriteSavedCharts and
 * CreateChartsFromFile must agree line for line, because the reader skips header lines by position
 * rather than by content. The shared fields _readLine and _strVal hold the last line read and its
 * split, so error messages can show where reading stopped.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Overwrites BreaseFile with the complete project, because the append argument is false.
        /// The section order here is the order in which ReadInCbzFile meets the '#...#' headers.
        /// Any exception from the section writers is caught below and reported with a message.
        /// </summary>
        public void WriteCbzFile()
        {
            // Writes a file with the current bridge data

            try
            {
                using (var outFile = new StreamWriter(BreaseFile, false))
                {

                // ReadInCbzFile reads this first line in a separate pass and looks only for the
                // 'Version' key.
                outFile.WriteLine("Version=" + Program.LicenseVersion);

                WriteProjectInfo(outFile);

                WriteVerticalAlignment(outFile);

                WriteCrossSlope(outFile);

                WriteSuperstructure(outFile);

                WriteSubstructure(outFile);

                WriteCrossSection(outFile);

                WriteSavedCharts(outFile);

                WriteHydraulics(outFile);

                WriteScour(outFile);

                outFile.Close(); // Close the stream
                }

                // The success message is shown only when TimerAutoSaveOn is false, while a failure
                // always shows the message in the catch block.
                if (!TimerAutoSaveOn) MessageBox.Show("Data was successfully written to file");
            }

            catch (Exception)
            {
                MessageBox.Show("Data cannot be written to the file");
            }
        }

        /// <summary>
        /// Writes the '#CHART DATA#' section as a count line followed by one block per chart in
        /// ChartList. Each block holds annotations, pencils, free polygons, cross-section line
        /// styles, the superstructure style, substructure item styles and the plot-area buffers.
        /// CreateChartsFromFile consumes this layout, including every header line, by position.
        /// Adding, removing or reordering a line here therefore needs the same change there.
        /// </summary>
        public void WriteSavedCharts(StreamWriter sw)
        {
            // Write the charts to file

            sw.WriteLine("");
            sw.WriteLine("#CHART DATA#");
            // In AssignValueToVariable this count sets how many lines are tried as 'Chart Name='
            // entries.
            sw.WriteLine("Number of Saved Charts=" + ChartNames.Count.ToString());
            sw.WriteLine("");

            foreach (var MChart in ChartList)
            {
                var c = MChart;

                sw.WriteLine("Chart Name=" + MChart.Text.ToString());
                sw.WriteLine("Number of Annotations=" + c.AnnotationList.Count.ToString());
                // The header is written only when there are annotations, and the reader skips it
                // under the same condition.
                if (c.AnnotationList.Count > 0) sw.WriteLine("\tType,Attribute,Beg Sta, Beg Elev, End Sta, End Elev, Size, Visible, Rotation Angle");

                foreach (Chart.Annotation an in c.AnnotationList)
                {
                    // Bridge labels store their position in X/Y and write their own Visible flag,
                    // while other annotations write BegSta/BegElev and always write True. Both
                    // forms have nine comma-separated fields. The reader loads fields 2 and 3 into
                    // both X and BegSta, and into both Y and BegElev. Example: a BegSta of 105.456
                    // is written as 105.46.
                    if (an.Type == "Bridge Label")
                        sw.WriteLine("\t" + an.Type + "," + an.Attribute + "," + Math.Round(an.X, 2) + "," + Math.Round(an.Y, 2) + "," +
                            Math.Round(an.EndSta, 2) + "," + Math.Round(an.EndElev, 2) + "," + Math.Round(an.Size, 2) + "," + an.Visible + "," + Math.Round(an.Angle, 2));
                    else
                        sw.WriteLine("\t" + an.Type + "," + an.Attribute + "," + Math.Round(an.BegSta, 2) + "," + Math.Round(an.BegElev, 2) + "," + Math.Round(an.EndSta, 2) + "," + Math.Round(an.EndElev, 2) + "," + Math.Round(an.Size, 2) + ", True," + Math.Round(an.Angle, 2));
                }
                // Write out the free pencils
                sw.WriteLine("Number of Pencils=" + c.AnnotationPencilList.Count.ToString());
                // Each pencil takes two lines, all stations and then all elevations, each line
                // starting with a tab and each value followed by a comma. Example: stations 10 and
                // 20 give a tab followed by '10,20,'. The reader splits this into '', '10', '20',
                // '' and drops the first and last entries.
                foreach (var pc in c.AnnotationPencilList)
                {
                    var al = "\t";
                    foreach (var sta in pc.Stations) { al += string.Format("{0},", sta); }
                    sw.WriteLine(al);
                    al = "\t";
                    foreach (var el in pc.Elevations) { al += string.Format("{0},", el); }
                    sw.WriteLine(al);
                }
                // Write out the free polygons
                sw.WriteLine("Number of Free Polygons=" + c.AnnotationPolygonList.Count.ToString());
                // Free polygons use the same two-line layout as pencils.
                foreach (var pc in c.AnnotationPolygonList)
                {
                    var al = "\t";
                    foreach (var sta in pc.Stations) { al += string.Format("{0},", sta); }
                    sw.WriteLine(al);
                    al = "\t";
                    foreach (var el in pc.Elevations) { al += string.Format("{0},", el); }
                    sw.WriteLine(al);
                }
                sw.WriteLine("Number of Cross-Sections=" + c.XSectionList.Count.ToString());
                sw.WriteLine("\tVisible,LineStyle, Color in ARGB, Thickness, ShapeStyle, MarkerSize");

                foreach (var MIntersection in c.XSectionList)
                {
                    // Color is written in its string form, either 'Color [A=.., R=.., G=.., B=..]'
                    // or 'Color [Name]'. The ARGB form contains commas of its own, which
                    // CreateChartsFromFile allows for when it splits the row.
                    sw.WriteLine("\t" + MIntersection.Visible + "," + MIntersection.LineStyle + "," + MIntersection.Color + "," + MIntersection.Thickness + "," + MIntersection.ShapeStyle + "," + MIntersection.MarkerSize);
                }

                sw.WriteLine("Superstructure");
                sw.WriteLine("\tVisible, Color in ARGB, Material");
                // Superstructure and substructure colors are stored as one signed ARGB integer and
                // read back with Color.FromArgb(int). Any color with alpha 255 comes out negative.
                var a = c.SuperColor.ToArgb();
                sw.WriteLine("\t" + c.SuperVisible + "," + a + "," + c.SuperMatType);
                sw.WriteLine("");
                // CreateChartsFromFile reads this count, but its loops run over the chart's own
                // colList, ftgList, tremieList and pileList.
                sw.WriteLine(" Number of Substructure Items=" + XList.Count.ToString());
                sw.WriteLine("\tColumns");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                // Item numbers start at 1 on each list. The reader matches rows to items by order
                // and does not use this number.
                var j = 1;

                foreach (var col in c.colList)
                {
                    var d = col.Color.ToArgb();
                    sw.WriteLine("\t\t" + j + "," + col.Visible + "," + d + "," + col.MatType);
                    j += 1;
                }

                sw.WriteLine("\tFootings");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                var k = 1;

                foreach (var ft in c.ftgList)
                {
                    var d = ft.Color.ToArgb();
                    sw.WriteLine("\t\t" + k + "," + ft.Visible + "," + d + "," + ft.MatType);
                    k += 1;
                }

                sw.WriteLine("\tTremieSeals");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                var tremieSealNumber = 1;

                foreach (var ts in c.tremieList)
                {
                    var d = ts.Color.ToArgb();
                    sw.WriteLine("\t\t" + tremieSealNumber + "," + ts.Visible + "," + d + "," + ts.MatType);
                    tremieSealNumber += 1;
                }

                sw.WriteLine("\tPiles");
                sw.WriteLine("\t\tItem, Visible, Color in ARGB, Material");
                var m = 1; // reset to 1 for each chart

                foreach (var p in c.pileList)
                {
                    var d = p.Color.ToArgb();
                    sw.WriteLine("\t\t" + m + "," + p.Visible + "," + d + "," + p.MatType);
                    m += 1;
                }

                // write out the plot area buffers

                sw.WriteLine("");
                sw.WriteLine("WBUFFER Values for Plot Area");
                // The four buffer values are truncated to integers here. The reader parses them as
                // floats and truncates them again.
                sw.WriteLine("\t" + ((int)c.WBuffer[0]) + "," + ((int)c.WBuffer[1]) + "," + ((int)c.WBuffer[2]) + "," + ((int)c.WBuffer[3]));
                sw.WriteLine("");
            }
        }

        /// <summary>
        /// Clears the form, makes fileName the current BreaseFile and loads the file in two passes.
        /// The first pass reads only the first line, looking for a 'Version' entry, and uses '1.0'
        /// when the key is absent. The second pass reopens the file from the top and dispatches
        /// every entry. Errors inside either pass are shown in a message box rather than thrown,
        /// and every path that reaches the end returns true. An exception from constructing a
        /// StreamReader is not caught here.
        /// </summary>
        public bool ReadInCbzFile(string fileName)
        {
            // This sub reads each line in the input file,
            // and passes the values to the subs and functions
            // that will assign them to the variables needed
            // to render the file.

            UnloadForm();

            // WriteCbzFile writes to BreaseFile, so later saves go to the file just opened.
            BreaseFile = fileName;

            var sr = new StreamReader(BreaseFile);

            try
            {
                _readLine = sr.ReadLine();
                // An empty file gives a null line, so Split throws and control passes to the catch
                // below.
                _strVal = _readLine.Split('=');
                var version = "";
                if (_strVal[0] == "Version") version = _strVal[1]; else version = "1.0";
            }
            catch
            {
                MessageBox.Show("The file cannot be opened,\r\n" +
                                "                                  or was not completely read.\r\n" +
                                "                                  \r\n" +
                                "                                  The line" + _readLine + "seemed to cause the problem");
            }

            finally
            {
                sr.Close();
            }

            // we reopen so that we start at the top of the file

            var sr2 = new StreamReader(BreaseFile);

            try
            {
                // Lines before the first '#' header, including the version line, are dispatched
                // with an empty group. An empty group matches no case in AssignValueToVariable and
                // is ignored.
                _group = string.Empty;

                while (!sr2.EndOfStream)
                {
                    _readLine = sr2.ReadLine();

                    // A line beginning with '#' becomes the current section, and a line with '='
                    // after its first character is split and dispatched. Lines with neither, and
                    // lines that start with '=', are skipped. Only the text before the first '='
                    // and between the first and second '=' is passed on. Section readers receive
                    // sr2 and may read more lines themselves, so this loop continues after
                    // whatever lines they consumed.
                    if (_readLine.IndexOf("#", StringComparison.Ordinal) == 0)
                        _group = _readLine;
                    else if (_readLine.IndexOf("=", StringComparison.Ordinal) > 0)
                    {
                        _strVal = _readLine.Split('=');
                        AssignValueToVariable(sr2, _group, _strVal[0], _strVal[1]);
                    }
                }
            }

            catch (Exception)
            {
                // Any exception stops the loop at once. Values assigned before that point remain,
                // and the message names the section and the last line read.
                MessageBox.Show("The cbz file cannot be opened,or was not completely read.\r\n\r\nThe line in the section " + _group + "\r\n\r\n" + _readLine + "\r\n\r\nseemed to cause the problem");
            }
            finally
            {
                sr2.Close();

                // Runs whether or not reading failed.
                autoSavetoolStripMenuItem.Enabled = true;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds one saved chart window from the block that follows its 'Chart Name=' line,
        /// reading sr strictly in the order WriteSavedCharts wrote it. val is the chart name, and a
        /// non-empty name enables the chart's save menu item. Annotations, pencils and polygons are
        /// created from the counts stored in the file. Cross-section, superstructure and
        /// substructure styles are applied to items the chart already holds, so the number of rows
        /// read for those follows the chart's own lists.
        /// </summary>
        public void CreateChartsFromFile(StreamReader sr, string val)
        {
            // create forms with information in the file and display them
            var chart = new Chart(this);
            if (val != "") chart.saveChartToolStripMenuItem.Enabled = true;
            chart.AddSavedChartName(chart, val);

            _readLine = sr.ReadLine();
            _strVal = _readLine.Split('=');
            // This expects a 'Number of Annotations=N' line. A line without '=' or with a
            // non-numeric count throws.
            var annoCnt = Convert.ToInt32(_strVal[1]);
            if (annoCnt > 0)
            {
                // skip the annotation header line
                _readLine = sr.ReadLine();
            }

            for (int num = 1; num <= annoCnt; num++)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                anno = new Chart.Annotation();
                chart.AnnotationList.Add(anno);
                anno.Type = _strVal[0].Replace("\t", "");
                anno.Attribute = _strVal[1];
                anno.X = anno.BegSta = Convert.ToDouble(_strVal[2]);
                anno.Y = anno.BegElev= Convert.ToDouble(_strVal[3]);
                anno.EndSta = Convert.ToDouble(_strVal[4]);
                anno.EndElev = Convert.ToDouble(_strVal[5]);
                anno.Size = Convert.ToDouble(_strVal[6]);
                // All nine fields are written for every annotation, but only comments and bridge
                // labels take the angle, and only bridge labels take Visible. Other types leave
                // those members as the new Annotation set them.
                if (_strVal.Length == 9 && anno.Type == "Comment")
                {
                    anno.Angle = (float)Convert.ToDouble(_strVal[8] );
                }

                if (anno.Type == "Bridge Label")
                {
                    anno.Visible = bool.Parse(_strVal[7]);
                    if (_strVal.Length == 9) anno.Angle = (float)Convert.ToDouble(_strVal[8]);
                }
               
            }
            // If this line is not a pencil count, it is tested for 'Polygon' next. A block with
            // neither pencils nor polygons therefore leaves the cross-section count line in
            // _strVal.
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split('=');
            // get the pencils
            if (_strVal[0].Contains("Pencil"))
            {
                for (int num = 0; num < Convert.ToInt32(_strVal[1]); num++)
                {
                    // Each row is split on tabs and commas. The leading empty entry from the tab
                    // and the trailing empty entry from the final comma are removed before the
                    // values are parsed.
                    var lst = sr.ReadLine().Split('\t', ',').ToList();
                    lst.RemoveAt(0); lst.RemoveAt(lst.Count - 1);
                    var lst2 = sr.ReadLine().Split('\t', ',').ToList();
                    lst2.RemoveAt(0); lst2.RemoveAt(lst2.Count - 1);

                    pencil = new Chart.Pencil();
                    foreach (var item in lst) pencil.Stations.Add(Convert.ToDouble(item));
                    foreach (var item in lst2) pencil.Elevations.Add(Convert.ToDouble(item));
                    chart.AnnotationPencilList.Add(pencil);

                }
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split('=');
            }

            if (_strVal[0].Contains("Polygon"))
            {
                for (int num = 0; num < Convert.ToInt32(_strVal[1]); num++)
                {
                    var lst = sr.ReadLine().Split('\t', ',').ToList();
                    lst.RemoveAt(0); lst.RemoveAt(lst.Count - 1);
                    var lst2 = sr.ReadLine().Split('\t', ',').ToList();
                    lst2.RemoveAt(0); lst2.RemoveAt(lst2.Count - 1);

                    polyg = new Chart.Polyg();
                    foreach (var item in lst) polyg.Stations.Add(Convert.ToDouble(item));
                    foreach (var item in lst2) polyg.Elevations.Add(Convert.ToDouble(item));
                    chart.AnnotationPolygonList.Add(polyg);

                }
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split('=');
            }
            // Skips the cross-section header line, because the count line has already been read
            // into _strVal.
            _readLine = sr.ReadLine(); // skip a line

            // CreateInterSections fills XSectionList, and the file's rows are matched to its
            // entries by position. If the file holds fewer rows, the loop reaches the
            // 'Superstructure' line and stops early.
            chart.CreateInterSections();

            foreach (var MIntersection in chart.XSectionList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');

                // handles case for bridges with files without substructures
                if (_strVal[0] == "Superstructure")
                {
                    break;
                }

                MIntersection.Visible = Convert.ToBoolean(_strVal[0]);
                // color can have form: Color[A=255,R=128,G=128,B=128 or Color[DarkCyan]
                if (_strVal[2].Contains('='))
                {
                    var m = _strVal[2] + "," + _strVal[3] + "," + _strVal[4] + "," + _strVal[5].TrimEnd(']');
                    var n = m.Split('=', ',');
                    MIntersection.Color = Color.FromArgb(Convert.ToInt32(n[1]), Convert.ToInt32(n[3]), Convert.ToInt32(n[5]), Convert.ToInt32(n[7]));
                    MIntersection.Thickness = Convert.ToInt32(_strVal[6]);
                    if (_strVal.Length > 7) MIntersection.ShapeStyle = _strVal[7];
                    if (_strVal.Length > 8) MIntersection.MarkerSize = _strVal[8];
                }
                else
                {
                    // A named color such as 'Color [DarkCyan]' is cut at '[' and its trailing ']'
                    // removed, which gives 'DarkCyan' for Color.FromName.
                    var n = _strVal[2].Split('[');
                    var u = n[1].TrimEnd(']'); // gets just the color
                    MIntersection.Color = Color.FromName(u);
                    MIntersection.Thickness = Convert.ToInt32(_strVal[3]);
                    if (_strVal.Length > 4) MIntersection.ShapeStyle = _strVal[4];
                    if (_strVal.Length > 5) MIntersection.MarkerSize = _strVal[5];

                }

                // Only Solid, Dash and DashDot are recognized, and any other text leaves LineStyle
                // as it was.
                switch (_strVal[1])
                {
                    case "Solid":
                        {
                            MIntersection.LineStyle = DashStyle.Solid;
                            break;
                        }

                    case "Dash":
                        {
                            MIntersection.LineStyle = DashStyle.Dash;
                            break;
                        }

                    case "DashDot":
                        {
                            MIntersection.LineStyle = DashStyle.DashDot;
                            break;
                        }
                }
            }

            // After an early break the 'Superstructure' line has already been consumed. Otherwise
            // it is read here. The next two reads take its header and then the values row.
            if (_strVal[0] != "Superstructure") _readLine = sr.ReadLine(); // skip a line
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split(',');

            chart.SuperVisible = Convert.ToBoolean(_strVal[0]);
            chart.SuperColor = Color.FromArgb(Convert.ToInt32(_strVal[1]));
            // b starts as the 'None' image and is replaced only for concrete, timber and steel. In
            // those three cases SuperUseMaterial stays true. The default branch sets SuperMatType
            // to 'None', but the assignment after the switch always replaces it with the file's
            // text.
            var b = Utilities.BitmapFromResource("None.jpg");
            chart.SuperUseMaterial = true;
            switch (_strVal[2])
            {
                case "concrete":
                    b = Utilities.BitmapFromResource("Concrete.jpg");
                    break;
                case "timber":
                    b = Utilities.BitmapFromResource("RoughWoodVert.jpg");
                    break;
                case "steel":
                    b = Utilities.BitmapFromResource("RustedSteel.jpg");
                    break;
                default:
                    chart.SuperMatType = "None";
                    chart.SuperUseMaterial = false;
                    break;
            }

            chart.SuperMatType = _strVal[2];
            chart.SuperMaterial = b;

            // Skips the blank line and then reads the substructure count line. The next two reads
            // pass over the 'Columns' label and its header.
            _readLine = sr.ReadLine(); // skip a line
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split('=');
            var num1 = Convert.ToInt32(_strVal[1]); // number of columns
            // skip the column headers
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();

            // Rows are applied to colList in order, and field 0, the item number, is not used.
            // Field 1 is Visible, field 2 the ARGB integer and field 3 the material name.
            // Footings, tremie seals and piles below repeat this handling on their own lists.
            foreach (var MChartColumn in chart.colList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");
                
                MChartColumn.Visible = Convert.ToBoolean(_strVal[1]);
                MChartColumn.Color = Color.FromArgb(Convert.ToInt32(_strVal[2])); // int32 to work with negative numbers
                
                switch (_strVal[3])
                {
                    case "concrete":
                        b = Utilities.BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        b = Utilities.BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        b = Utilities.BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        MChartColumn.MatType = "None";
                        MChartColumn.UseMaterial = false;
                        break;
                }
                MChartColumn.MatType = _strVal[3];
                MChartColumn.Material = b;
            }

            // Reads the 'Footings' label and its header.
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine(); // skip a line
            foreach (var MChartFooting in chart.ftgList)
            {
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");
                MChartFooting.Visible = Convert.ToBoolean(_strVal[1]);
                MChartFooting.Color = Color.FromArgb(Convert.ToInt32(_strVal[2]));
                switch (_strVal[3])
                {
                    case "concrete":
                        b = Utilities.BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        b = Utilities.BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        b = Utilities.BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        MChartFooting.MatType = "None";
                        MChartFooting.UseMaterial = false;
                        break;
                }
                MChartFooting.MatType = _strVal[3];
                MChartFooting.Material = b;
      
            }

            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine(); // skip a line

            Chart.ChartTremieSeal MChartTremieSeal;
            foreach (var MChartTremieSeal2 in chart.tremieList)
            {
                MChartTremieSeal = MChartTremieSeal2;
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");
                MChartTremieSeal.Visible = Convert.ToBoolean(_strVal[1]);
                MChartTremieSeal.Color = Color.FromArgb(Convert.ToInt32(_strVal[2]));
                switch (_strVal[3])
                {
                    case "concrete":
                        b = Utilities.BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        b = Utilities.BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        b = Utilities.BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        MChartTremieSeal.MatType = "None";
                        MChartTremieSeal.UseMaterial = false;
                        break;
                }
                MChartTremieSeal.MatType = _strVal[3];
                MChartTremieSeal.Material = b;
              
            }

            _readLine = sr.ReadLine(); // skip a line
            _readLine = sr.ReadLine();

            Chart.ChartPile MPile;
            foreach (var MPile2 in chart.pileList)
            {
                MPile = MPile2;
                _readLine = sr.ReadLine();
                _strVal = _readLine.Split(',');
                _strVal[1] = _strVal[1].Replace("\t\t", "");

                MPile.Visible = Convert.ToBoolean(_strVal[1]);
                MPile.Color = Color.FromArgb(Convert.ToInt32(_strVal[2]));
                
                switch (_strVal[3])
                {
                    case "concrete":
                        b = Utilities.BitmapFromResource("Concrete.jpg");
                        break;
                    case "timber":
                        b = Utilities.BitmapFromResource("RoughWoodVert.jpg");
                        break;
                    case "steel":
                        b = Utilities.BitmapFromResource("RustedSteel.jpg");
                        break;
                    default:
                        MPile.MatType = "None";
                        MPile.UseMaterial = false;
                        break;
                }
                MPile.MatType = _strVal[3];
                MPile.Material = b;
   
            }

            // Skips the blank line and the 'WBUFFER' title, then reads the four buffer values.
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            _readLine = sr.ReadLine();
            _strVal = _readLine.Split(',');

            chart.WBuffer = new float[4];
            for (int num = 0; num < 4; num++)
            {
                // Each value is parsed as a float and truncated to a whole number before it is
                // stored in the float array.
                chart.WBuffer[num] = (int)Convert.ToSingle(_strVal[num]);
            }
            chart.ConfigureBridgeMenu();
            chart.ConfigureAddMenu();
        }

        /// <summary>
        /// Routes one key/value line to the reader for its section. Only the project information
        /// reader is called with both name and val. The other readers receive the stream, some with
        /// val as well, and may read more lines from it. Lines under an unlisted section are
        /// ignored. In the chart section, only the 'Number of Saved Charts' key starts reading, and
        /// other keys there do nothing.
        /// </summary>
        private void AssignValueToVariable(StreamReader sr, string group, string name, string val)
        {
            switch (group)
            {
                case "#PROJECT INFORMATION#":
                    {
                        ReadInProjectData(group, name, val);
                        break;
                    }

                case "#VERTICAL ALIGNMENT DATA#":
                    {
                        ReadInVerticalAlignment(sr, val);
                        break;
                    }

                case "#CROSS SLOPE DATA#":
                    {
                        ReadInCrossSlope(sr, val);
                        break;
                    }

                case "#SUPERSTRUCTURE DATA#":
                    {
                        ReadInSuperstructure(sr, val);
                        break;
                    }

                case "#SUBSTRUCTURE DATA#":
                    {
                        ReadInSubstructure(sr);
                        break;
                    }

                case "#CROSS SECTION DATA#":
                    {
                        ReadInCrossSection(sr);
                        break;
                    }

                case "#HYDRAULICS DATA#":
                    {
                        ReadHydraulicsCases(sr);
                        break;
                    }

                case "#SCOUR DATA#":
                    {
                        ReadScourData(sr);
                        break;
                    }

                case "#CHART DATA#":
                    {
                        if (name == "Number of Saved Charts")
                        {
                            UpdateCalculations();
                            _readLine = sr.ReadLine(); // run the calculations first and skip a line
                            var i = 1; // need it to start at 1
                            // The loop makes val attempts. Each attempt reads a line, builds a
                            // chart if the line is a 'Chart Name=' entry, and then skips the blank
                            // line after that chart's block. A line with any other key still uses
                            // up one attempt. Example: val 2 with blocks named 'Plan' and
                            // 'Profile' creates two charts and leaves the reader just past the
                            // second block.
                            while (i <= Convert.ToInt32(val))
                            {
                                _readLine = sr.ReadLine();
                                _strVal = _readLine.Split('=');
                                if (_strVal[0] == "Chart Name")
                                {
                                    CreateChartsFromFile(sr, _strVal[1]);
                                    _readLine = sr.ReadLine(); // skip a line
                                }
                                i += 1; // increment the counter
                            }
                        }
                        break;
                    }
            }
        }
    }
}

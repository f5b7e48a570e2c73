/*
 * Produces PDF report content, runs the main form's menu, timer and cross-section import/export
 * actions, and shows input help text. Static helpers flatten model objects (vertical curves, cross
 * slopes, depth templates, substructure items, section data, hydraulic cases, Manning values, pier
 * scour) into ordered string sequences. AddToTable turns those sequences into centered PdfPTable
 * cells, AddTableHeader heads them with a gray spanning cell, and AddWaterMark rewrites a finished
 * PDF in place with a diagonal stamp. The cross-section buttons find the selected entry of XList
 * by matching comboXSDate's text against each section's Date. The auto-save menu keeps
 * TimerAutoSaveOn and timerAutoSave in step, and each input's MouseHover handler writes its help
 * text into the first status strip item.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Brease1.Licensing;
using System.Linq;
using System;

namespace Brease1
{
    public partial class FormGeneral : Form
    {

        /// <summary>
        /// Overwrites the PDF at fileName with a light gray "DEMO Document" stamp, 80 points high,
        /// centered on every page and rotated 45 degrees. The stamp is placed on the over-content
        /// layer, so it is drawn on top of the existing page content.
        /// </summary>
        private static void AddWaterMark(string fileName)
        {
            // The whole file is read into memory first because the next line opens the same path
            // with FileMode.Create, which truncates it. A reader still pointed at the file would
            // then see an empty or half-written document.
            PdfReader pdfReader = new PdfReader(File.ReadAllBytes(fileName));
            FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            PdfStamper pdfStamper = new PdfStamper(pdfReader, fileStream);

            // The loop counter is zero-based, but iTextSharp page numbers start at 1, hence i + 1
            // in both page calls.
            for (int i = 0; i < pdfStamper.Reader.NumberOfPages; i++)
            {
                PdfContentByte content = pdfStamper.GetOverContent(i + 1);
                BaseFont baseFont = BaseFont.CreateFont("Helvetica", BaseFont.CP1252, true);
                content.BeginText();
                content.SetColorFill(BaseColor.LightGray);
                content.SetFontAndSize(baseFont, 80f);
                // Each page's own size is used, so mixed page sizes still get a centered stamp.
                // For a 612 x 792 point page with its origin at 0,0, the center is x = 306 and y =
                // 396.
                Rectangle pageSize = pdfReader.GetPageSize(i + 1);
                var x = (pageSize.Right + pageSize.Left) / 2;
                var y = (pageSize.Bottom + pageSize.Top) / 2;
                content.ShowTextAligned(PdfContentByte.ALIGN_CENTER, "DEMO Document", x, y, 45f);
                content.EndText();
            }

            // The stamper is closed first, which writes the stamped pages to fileStream. The
            // reader and the file are released afterwards (closing the stamper leaves the file open).
            pdfStamper.Close();
            pdfReader.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Appends seven strings per curve in a fixed order: number, then BVC station, elevation
        /// and grade, then EVC station, elevation and grade. Values use ToString with the current
        /// culture and are not rounded.
        /// </summary>
        private static void AddCurveToList(VerticalCurve vc, ICollection<string> list)
        {
            list.Add(vc.Number.ToString());
            list.Add(vc.BvcStation.ToString());
            list.Add(vc.BvcElevation.ToString());
            list.Add(vc.BvcGrade.ToString());
            list.Add(vc.EvcStation.ToString());
            list.Add(vc.EvcElevation.ToString());
            list.Add(vc.EvcGrade.ToString());
        }

        /// <summary>
        /// Appends one station and percent pair, so the list grows by two strings per varying
        /// cross-slope entry.
        /// </summary>
        private static void AddCrossToList(VaryingCrossSlope cs, ICollection<string> list)
        {
            list.Add(cs.Station.ToString());
            list.Add(cs.Percent.ToString());
        }

        /// <summary>
        /// Writes a "Distance" and "Depth" header pair, then one distance and depth pair per
        /// template point. An empty template yields only the two headers.
        /// </summary>
        private static void AddTemplateToList(VariableTemplate vt, ICollection<string> list)
        {
            list.Add("Distance");
            list.Add("Depth");
            foreach (VariablePts vp in vt)
            {
                list.Add(vp.Distance.ToString());
                list.Add(vp.Depth.ToString());
            }
        }

        /// <summary>
        /// Appends the item's seventeen string properties as they are stored, with no parsing or
        /// formatting, starting with Name and ending with VsdLeft and VsdRight. Null properties are
        /// added as null entries.
        /// </summary>
        private static void AddSubItemToList(SubstructureItem sb, ICollection<string> list)
        {
            list.Add(sb.Name);
            list.Add(sb.ItemNumber);
            list.Add(sb.StationString);
            list.Add(sb.BridgeSkew);
            list.Add(sb.FoundationType);
            list.Add(sb.ColumnTopWidth);
            list.Add(sb.ColumnBottomWidth);
            list.Add(sb.FootingWidth);
            list.Add(sb.FootingThickness);
            list.Add(sb.FootingBottomElevation);
            list.Add(sb.TremieSealBottomElevation);
            list.Add(sb.PileWidth);
            list.Add(sb.PileTipElevation);
            list.Add(sb.PileNumber);
            list.Add(sb.PileSpacing);
            list.Add(sb.VsdLeft);
            list.Add(sb.VsdRight);
        }

        /// <summary>
        /// Returns six label and value pairs for a section's header data. Numbers use plain
        /// ToString, so they are not rounded here.
        /// </summary>
        private static IEnumerable<string> AddXInfoToList(Section x)
        {
            return new List<string>
            {
                "Section Type",
                x.Type,
                "Comments",
                x.Comments,
                "Collector",
                x.Collector,
                "Vertical Offset",
                x.VertOffset.ToString(),
                "Vertical Adjustment",
                x.VertAdjustment.ToString(),
                "Reference Face",
                x.RefFace.ToString()
            };
        }

        /// <summary>
        /// These eight column titles match, position for position, the eight values that
        /// AddPointToList returns for each point.
        /// </summary>
        private static IEnumerable<string> AddDataHeader()
        {
            return new List<string>
            {
                "Pt. No.",
                "From",
                "Horiz. Dist.",
                "Vert. Dist.",
                "Vert. Adjust.",
                "Description",
                "Station",
                "Elevation"
            };
        }

        /// <summary>
        /// Converts one measured point into a row that matches AddDataHeader. The
        /// vertical-adjustment flag becomes "Yes" or "No", the station passes through
        /// FormatStationString, and the elevation string is used unchanged.
        /// </summary>
        private IEnumerable<string> AddPointToList(XData d)
        {
            return new List<string>
            {
                d.Point.ToString(),
                d.FromItem.ToString(),
                d.HDist.ToString(),
                d.VDist.ToString(),
                d.VAdjustment ? "Yes" : "No",
                d.Description,
                FormatStationString(d.StationString),
                d.ElevationString
            };
        }

        /// <summary>
        /// Builds label and value pairs describing a hydraulic case's inputs. Only the exact
        /// ManningType "Multiple Value" selects "Composite". Any other text, including null,
        /// reports "Single" with the plain "Manning Value" label. Q, WSEL, Manning value, slope,
        /// normalization and backwater are rounded to three places.
        /// </summary>
        private IEnumerable<string> AddHydraulicsInfoToList(HydraulicCases x)
        {
            var solve = x.ManningType == "Multiple Value" ? "Composite" : "Single";
            var singleOrComposite =
                x.ManningType == "Multiple Value" ? "Composite Manning Value" : "Manning Value";
            var hydraulicInfoList = new List<string>();
            // Each visible overbank adds one label and value pair, whose value is a station and
            // elevation text, each rounded to three decimals.
            if (x.LeftOverbank.IsVisible)
                hydraulicInfoList.AddRange(new List<string>
                {
                    "Left Overbank",
                    "S: " + RoundToNDecimalPlace(x.LeftOverbank.EndSta) + ", E: " +
                    RoundToNDecimalPlace(x.LeftOverbank.EndElev)
                });
            if (x.RightOverbank.IsVisible)
                hydraulicInfoList.AddRange(new List<string>
                {
                    "Right Overbank",
                    "S: " + RoundToNDecimalPlace(x.RightOverbank.BegSta) + ", E: " +
                    RoundToNDecimalPlace(x.RightOverbank.EndElev)
                });
            var list = new List<string>
            {
                "Cross-Section",
                x.XS,
                "Solve",
                x.Solve,
                "Flow Rate (Q)",
                RoundToNDecimalPlace(x.Q).ToString(),
                "WSEL",
                RoundToNDecimalPlace(x.Wsel).ToString(),
                "Manning Type",
                solve,
                singleOrComposite,
                RoundToNDecimalPlace(x.SingleManningValue).ToString(),
                "Slope",
                RoundToNDecimalPlace(x.Slope).ToString(),
                "Overbank",
                x.Overbanks,
                "Normalization",
                RoundToNDecimalPlace(x.Normalization).ToString(),
                "Backwater",
                RoundToNDecimalPlace(x.BackWater).ToString(),
                "Velocity Split",
                x.XsSplit.ToString()
            };
            // Index 16 sits just after the "Overbank" pair and before "Normalization", so the
            // overbank pairs keep the label and value alternation. With both overbanks visible,
            // four strings are inserted and "Normalization" moves from index 16 to 20.
            if (hydraulicInfoList.Count != 0) list.InsertRange(16, hydraulicInfoList);
            return list;
        }

        /// <summary>
        /// The sequence is laid out in groups of six cells. The first group is "Total Flow Rate",
        /// its value, a blank, and the LOB, MC and ROB headings. Each later group is a
        /// whole-section label and value, followed by a per-subarea label and the values of
        /// Overbanks[0], [1] and [2], which line up under LOB, MC and ROB. HydOut.Overbanks must
        /// hold at least three entries, or the indexing throws an out-of-range exception.
        /// </summary>
        private IEnumerable<string> AddHydraulicsOutputToList(HydraulicCases x)
        {
            return new List<string>
            {
                "Total Flow Rate",
                x.HydOut.TotalFlowRate,
                "",
                "LOB",
                "MC",
                "ROB",
                "WSEL",
                x.HydOut.Wsel,
                "Flow Rate",
                x.HydOut.Overbanks[0].Q,
                x.HydOut.Overbanks[1].Q,
                x.HydOut.Overbanks[2].Q,
                "Maximum Velocity",
                x.HydOut.MaximumVelocity,
                "Average Velocity",
                x.HydOut.Overbanks[0].AvgVel,
                x.HydOut.Overbanks[1].AvgVel,
                x.HydOut.Overbanks[2].AvgVel,
                "Maximum Flow Depth",
                x.HydOut.MaximumFlowDepth,
                "Flow Area",
                x.HydOut.Overbanks[0].Area,
                x.HydOut.Overbanks[1].Area,
                x.HydOut.Overbanks[2].Area,
                "Critical Depth",
                x.HydOut.CriticalDep,
                "Wetted Perimeter",
                x.HydOut.Overbanks[0].Wet,
                x.HydOut.Overbanks[1].Wet,
                x.HydOut.Overbanks[2].Wet,
                "Top Width",
                x.HydOut.TopWid,
                "Composite Manning",
                x.HydOut.Overbanks[0].Man,
                x.HydOut.Overbanks[1].Man,
                x.HydOut.Overbanks[2].Man,
                "Froude Number",
                x.HydOut.Froude,
                "Hydraulic Depth",
                x.HydOut.Overbanks[0].Depth,
                x.HydOut.Overbanks[1].Depth,
                x.HydOut.Overbanks[2].Depth,
                "Hydraulic Radius",
                x.HydOut.HydRad,
                "Average Shear Stress",
                x.HydOut.Overbanks[0].Stress,
                x.HydOut.Overbanks[1].Stress,
                x.HydOut.Overbanks[2].Stress
            };
        }

        /// <summary>
        /// These four titles match the order of the four rounded values that AddManningValuesToList
        /// returns.
        /// </summary>
        private static IEnumerable<string> AddManningHeader()
        {
            return new List<string>
            {
                "Start Stn.",
                "End Stn.",
                "P",
                "Value"
            };
        }

        /// <summary>
        /// Rounds begin station, end station, P and value to three decimals. For example, a value
        /// of 0.03549 is shown as 0.035.
        /// </summary>
        private IEnumerable<string> AddManningValuesToList(Manning d)
        {
            return new List<string>
            {
                RoundToNDecimalPlace(d.BegSta).ToString(),
                RoundToNDecimalPlace(d.EndSta).ToString(),
                RoundToNDecimalPlace(d.P).ToString(),
                RoundToNDecimalPlace(d.Value).ToString()
            };
        }

        /// <summary>
        /// Yields a single label and value pair naming the hydraulic case the scour model uses.
        /// </summary>
        private IEnumerable<string> AddScourInfoToList(Scour.ScourModel x)
        {
            return new List<string>
            {
                "Hydraulic Case",
                x.HydCase
            };
        }

        /// <summary>
        /// Builds label and value pairs for a local pier scour case. Optional column and debris
        /// pairs are spliced into fixed positions, so the base list's indices must not change
        /// without updating the insert points.
        /// </summary>
        private IEnumerable<string> AddLocalPierDataToList(Scour.LocalPierScour x)
        {
            var debrisInfoList = new List<string>();
            var columnInfo = new List<string>();
            // Debris pairs are built only when HasDebris is true. Otherwise the list stays empty
            // and its insert does nothing.
            if (x.DebrisData.HasDebris)
                debrisInfoList.AddRange(new List<string>
                {
                    "Debris Shape",
                    Brease1.Scour.EnumExtensions.GetDescription(x.DebrisData.Shape),
                    "Debris Height",
                    Convert.ToString(x.DebrisData.Height),
                    "Debris Width",
                    Convert.ToString(x.DebrisData.Width),
                    "Effective Pier Width",
                    Convert.ToString(x.DebrisData.EffectivePierWidth)
                });
            // Column count and spacing appear only for the Multiple pier type. Any other type
            // leaves columnInfo empty.
            if (x.Type == Brease1.Scour.PierType.Multiple)
                columnInfo.AddRange(new List<string>
                {
                    "Number of Columns",
                    Convert.ToString(x.NumColumns),
                    "Column Spacing",
                    Convert.ToString(x.ColumnSpacing)
                });
            var list = new List<string>
            {
                "Equation",
                Brease1.Scour.EnumExtensions.GetDescription(x.Equation),
                "Pier Width",
                Convert.ToString(x.PierWidth),
                "Pier Type (K1)",
                Brease1.Scour.EnumExtensions.GetDescription(x.Type),
                "Hydraulic Skew",
                Convert.ToString(x.Skew),
                "Pier Length",
                Convert.ToString(x.PierLength),
                "K2",
                Convert.ToString(x.K2),
                "Bed Forms (K3)",
                Brease1.Scour.EnumExtensions.GetDescription(x.K3),
                "Bed Elevation",
                Convert.ToString(x.Elevation),
                "Flow Depth",
                Convert.ToString(x.FlowDepth),
                "Velocity",
                Convert.ToString(x.Velocity),
                "Median Diameter (D50)",
                Convert.ToString(x.MedianD),
                "Wide Pier Reduction (Kw)",
                Convert.ToString(x.Kw),
                "Has Debris",
                x.DebrisData.HasDebris ? "Yes" : "No",
                "Scour Depth",
                Convert.ToString(x.Result.ScourDepth),
                "Scour Elevation",
                Convert.ToString(x.Result.ScourElevation)
            };
            // Index 8 is just after the "Hydraulic Skew" pair, so column data follows the skew and
            // precedes "Pier Length".
            list.InsertRange(8, columnInfo);
            // In the base list, "Scour Depth" sits at index 26, right after the "Has Debris" pair.
            // Any column pairs inserted earlier push it along by their count. For a Multiple pier
            // with debris, the columns fill indices 8 to 11, the debris pairs start at 30, and
            // "Scour Depth" ends up at 38.
            var debrisIndex = 26 + columnInfo.Count;
            list.InsertRange(debrisIndex, debrisInfoList);
            return list;
        }

        /// <summary>
        /// Adds one gray (170,170,170) header cell that spans colSpan columns. colSpan should equal
        /// the table's column count so the header fills a whole row.
        /// </summary>
        private static void AddTableHeader(PdfPTable table, string header, Font font, int colSpan)
        {
            var fontHeader = new Phrase(header, font);
            var cell = new PdfPCell(fontHeader)
            {
                BackgroundColor = new BaseColor(170, 170, 170),
                Colspan = colSpan,
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_MIDDLE
            };
            table.AddCell(cell);
        }

        /// <summary>
        /// Each string becomes one centered cell. PdfPTable fills cells left to right and row by
        /// row, so the list's order and the table's column count together decide which values share
        /// a row.
        /// </summary>
        private static void AddToTable(PdfPTable table, IEnumerable<string> list)
        {
            foreach (var element in list)
            {
                var cell = new PdfPCell(new Phrase(element));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);
            }
        }

        /// <summary>
        /// Adds one paragraph with the given alignment and font. doc can be any iTextSharp element
        /// listener, such as a Document.
        /// </summary>
        private static void Write(IElementListener doc, string str, int align, Font font)
        {
            doc.Add(new Paragraph(str, font)
            {
                Alignment = align
            });
        }

        private static Font Normal(float size)
        {
            return FontFactory.GetFont("Arial", size, iTextSharp.text.Font.NORMAL);
        }

        private static Font Bold(float size)
        {
            return FontFactory.GetFont("Arial", size, iTextSharp.text.Font.BOLD);
        }

        private static Font Italic(float size)
        {
            return new Font(iTextSharp.text.Font.TIMES_ROMAN, size, iTextSharp.text.Font.ITALIC);
        }

        public void ReadInChart(StreamReader sr, string name, string val)
        {
        }

        private void WriteChart(StreamWriter sw)
        {
            sw.WriteLine("");
        }

        /// <summary>
        /// Runs the recalculation steps in a fixed sequence: cross-sections, then the station-depth
        /// list, then column elevations, then the superstructure.
        /// </summary>
        public void UpdateCalculations()
        {
            CalculateAllXSections();
            MakeStationDepthList();
            Update_All_Column_Elevations();
            CreateSuperstructure();                                  //update H&H elevations
        }

        #region Form close and exit stuff.  Separated region and moved from CBrease1.Designer.cs

        private void FormGeneral_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// The cross-sections are recalculated immediately before the report is written, so the
        /// report reflects the latest edits even if no other update ran.
        /// </summary>
        public void writeReportToolStripMenuItem_Click(object sender, EventArgs e)  // write report.rtf file
        {
            CalculateAllXSections();  //just to be thorough
            WriteReport();
        }

        private void FormGeneral_Load(object sender, EventArgs e)
        {

        }

        private void minimizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void FormGeneral_Load_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Flips auto-save on each click. Starting or stopping the timer and setting
        /// TimerAutoSaveOn happen together, so the flag always matches the timer's state.
        /// </summary>
        private void autoSavetoolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!TimerAutoSaveOn)
            {
                timerAutoSave.Start();
                TimerAutoSaveOn = true;
            }
            else
            {
                timerAutoSave.Stop();
                TimerAutoSaveOn = false;
            }
        }

        /// <summary>
        /// The flag is checked again so a tick that arrives after auto-save was turned off saves
        /// nothing.
        /// </summary>
        private void timerAutoSave_Tick_1(object sender, EventArgs e)
        {
            if (TimerAutoSaveOn)
            {
                // The interval is set to 60000 ms on every tick. The first save therefore comes
                // after whatever interval the timer started with, and later saves about one minute
                // apart.
                timerAutoSave.Interval = 60000;        //60000=60sec, needs to be great variable or 
                savefile();                                       //looping at 60 sec will spew "file port in use" errors
            }
        }

        /// <summary>
        /// Offers a save, then always exits. With only Yes and No buttons, the dialog cannot cancel
        /// the exit, and any answer other than Yes skips the save.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)    //added to allow save before exit.
        {
            var result = System.Windows.Forms.MessageBox.Show(
                "Would you like to Save the File before Exiting Now?", "Save Now?", MessageBoxButtons.YesNo);
            switch (result)
            {
                case DialogResult.Yes:
                    savefile();                            //save it if they want to 
                    break;
                case DialogResult.No:
                    break;                                 //exit w/o saving
            }
            Application.Exit();
        }

        private void calendarXS_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The dialog is disposed by the using block. Licensed features are refreshed only when it
        /// returns OK.
        /// </summary>
        private void registrationStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (RegisteredStatusForm dialog = new RegisteredStatusForm())
            {
                var r = dialog.ShowDialog(this);
                if (r == DialogResult.OK)
                    RefreshLicensedFeatures();
            }
        }

        /// <summary>
        /// SignedLicenseImport.Show returns true when features should be refreshed. A false result
        /// leaves the current feature state untouched.
        /// </summary>
        private void registerProgramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SignedLicenseImport.Show(this)) RefreshLicensedFeatures();
        }

        #endregion ^^^ end problem code segment ^^^


        #region parsing and rounding methods
        /// <summary>
        /// Parses with the current culture, or the one given. Because TryParse sets its out value
        /// to zero on failure, null, empty or non-numeric text returns 0.
        /// </summary>
        public double ParseToDouble(string value, IFormatProvider culture = null)
        {
            double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture, out var t);
            return t;
        }

        /// <summary>
        /// Returns 0 for any text int.TryParse rejects, such as null, "3.5" or a value beyond the
        /// Int32 range like "99999999999". A real 0 and a failed parse cannot be told apart.
        /// </summary>
        public int ParseToInteger(string value)
        {
            int.TryParse(value, out var t);
            return t;
        }

        /// <summary>
        /// Uses Math.Round's default midpoint rule, which rounds ties to the even digit. With the
        /// default N = 3, 1.23456 becomes 1.235.
        /// </summary>
        public double RoundToNDecimalPlace(double value, int N = 3)
        {
            return Math.Round(value, N);
        }

        #endregion end  --- parsing and rounding methods

        #region Status Strip Code

        /// <summary>
        /// Every hover handler below writes into statusStrip1.Items[0], so the status strip must
        /// have at least one item. This MouseLeave handler clears that item's text.
        /// </summary>
        private void StatusStrip1Clear_MouseLeave(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = string.Empty;
        }

        /// <summary>
        /// The help texts are fixed literals shown while the pointer rests on the matching control.
        /// </summary>
        private void tbBridgeID_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Bridge ID or Number.";
        }

        private void tbBridgeName_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter a Name to Identify the Bridge";
        }

        private void tbBridgeLocation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Location of the Bridge";
        }

        private void radioUpstream_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the X-Sections are taken on the Upstream side of the Bridge";
        }

        private void radioDownstream_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the X-Sections are taken on the Downstream side of the Bridge";
        }

        private void radioEnglish_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the Units are in the English System (a.k.a., Imperial System)";
        }

        private void radioMetric_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the Units are in the Metric System (a.k.a., S.I. System)";
        }

        private void tbOriginalUser_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Name of the Original Creater of this File";
        }

        private void tbCurrentUser_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Name of the CURRENT User of this File";
        }

        private void radioLevel_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if deck elevation is flat or level";
        }

        private void radioConstant_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if deck elevation follows a constant grade";
        }

        private void radioVerticalCurves_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if deck elevation follows one or more vertical curves";
        }

        private void tbLevelElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the elevation of the deck";
        }

        private void tbCGStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter station at a point of known elevation";
        }

        private void tbCGElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the elevation at the correspondign station";
        }

        private void tbCGGrade_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Grade of the roadway profile";
        }

        private void comboVerticalCurveNumber_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "If Multiple Vertical Curves are used, select which Curve No. you want to input";
        }

        private void tbBVCStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter station at the beginning of the vertical curve";
        }

        private void tbBVCElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter elevation at the beginning of the vertical curve";
        }

        private void tbBVCGrade_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the profile grade coming into the vertical curve";
        }

        private void tbEVCStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter station at the end of the vertical curve";
        }

        private void tbEVCElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter elevation at the end of the vertical curve";
        }

        private void tbEVCGrade_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the profile grade coming out of the vertical curve";
        }

        private void tbCSHorizDist_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Horizontal Distance from the Layout Line of the Profile Grade to the Edge of Deck";
        }

        private void radioConstantCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the cross slope of the bridge does not vary";
        }

        private void radioVaryingCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the cross slope of the bridge is not a single value but varies along the length of the bridge";
        }

        private void tbConstantCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the cross slope of the bridge (+ or - % depending on the direction)";
        }

        private void tbVaryCrossSlopeStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the station where the cross slope is known";
        }

        private void tbVaryCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the cross slope corresponding to the station above";
        }

        private void cboxConstantStructuralDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if all or part of the bridge has constant depth spans";
        }

        private void tbConstantStructuralDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the constant depth of the superstructure";
        }

        private void cboxVaryingStructuralDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if any part of the bridge has varying superstructure depths";
        }

        private void radioLtSide_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select to enter varying depths on the Left side of substructure element";
        }

        private void radioRtSide_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select to enter varying depths on the Right side of substructure element";
        }

        private void tbVariableDepthDistance_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Horizontal Distance from the C/L of the substructure element to the depth value";
        }

        private void tbVariableDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Depth from the top of deck to the bottom of the deck or arch at the distance shown above";
        }

        private void comboVariableDepthTemplate_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select to choose which Varying Structural Depth template to view or edit";
        }

        private void comboSubEntryNumber_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select the Substructure Item for which you want to add/edit data";
        }

        private void radioAbutment_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this if your Substructure Item is referred to as a Abutment (used for labeling on Chart Only)";
        }

        private void radioBent_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this if your Substructure Item is referred to as a Bent (used for labeling on Chart Only)";
        }

        private void radioPier_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this if your Substructure Item is referred to as a Pier (used for labeling on Chart Only)";
        }

        private void tbSubItemStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Station at the Layout Line of the Substructure Item ";
        }

        private void tbBridgeSkew_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Skew angle of the Subsructure Item with respect to the Layout Line.  Enter positive angle if location of item is ahead on station at point of X-Section Measurements or negative if behind on station";
        }

        private void comboApplyVaryDepthLt_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose Template if you want to Apply a Varying Structure Depth to the LEFT Side of this Substructure Item";
        }

        private void comboApplyVaryDepthRt_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose Template if you want to Apply a Varying Structure Depth to the RIGHT Side of this Substructure Item";
        }

        private void comboFoundationType_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Type of Foundation for this Substructure Item";
        }

        private void tbColTopWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Wdith at the TOP of the column near the superstructure or bent cap";
        }

        private void tbColBottomWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Wdith at the BOTTOM of the column (if different from the Top Width)";
        }

        private void tbFootingWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Footing Width";
        }

        private void tbFootingThickness_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Footing Thickness or Height ignoring the Tremie Seal (if appropriate)";
        }

        private void tbBOF_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Botomm of Footing Elevation";
        }

        private void tbBOTremie_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Bottom the Tremie Seal Elevation";
        }

        private void tbPileWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Nominal Pile Width dimension";
        }

        private void tbPTE_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Pile Tip Elevation";
        }

        private void tbNumPiles_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Number of Piles at the Substructure along the direction of the length of the bridge";
        }

        private void tbPileSpacing_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Center to Center Spacing between piles in the direction of the length of the bridge";
        }

        /// <summary>
        /// The index passed on is -1 when no section's Date equals the combo text, because
        /// FindIndex returns -1 on no match.
        /// </summary>
        private void btnExportXSection_Click(object sender, EventArgs e)
        {
            var export = new ExportXSection(this, XList.FindIndex(x => x.Date == comboXSDate.Text));
            export.Show();
        }



        /// <summary>
        /// The combo's text must name an existing dated section. FindIndex runs first, and the
        /// blank-text check still rejects a match on an empty or whitespace date.
        /// </summary>
        private void buttonImportXSection_Click(object sender, EventArgs e)
        {
            var idx = XList.FindIndex(x => x.Date == comboXSDate.Text);

            if (idx < 0 || string.IsNullOrWhiteSpace(comboXSDate.Text))
            {
                MessageBox.Show(this, @"Select or create a dated cross-section before importing.");
                return;
            }

            // The import dialog is disposed by the using block. All UI syncing and chart
            // refreshing happens only after it returns OK.
            using (var import = new ImportXSection(this, idx))
            {
                if (import.ShowDialog(this) != DialogResult.OK) return;

                // Sync the UI to whatever the imported section is now.
                ChangeXSTypeRadioButton(idx);
                // Only a "Channel X-Section" reloads the item fields. The radio buttons and the
                // list view are refreshed for every section type.
                if (XList[idx].Type == "Channel X-Section")
                    FillXItem();
                FillXListView();

                // Refresh every open PREVIEW chart that belongs to this project.
                // ToList() snapshots the enumerable so removals can't disturb it.
                var previewCharts = Application.OpenForms
                    .OfType<Chart>()
                    .Concat(ChartList)
                    .Concat(CaseChartList)
                    .Concat(ScourCaseChartList)
                    .Distinct()
                    .ToList();
                // Distinct ensures a chart that is both open and held in a list is refreshed once.
                // Disposed charts and charts whose Brease is another form are skipped.
                foreach (var chart in previewCharts)
                    if (!chart.IsDisposed && chart.Brease == this)
                        chart.RefreshImportedSection(XList[idx]);
            }
        }

        /// <summary>
        /// This hover text is shared with calendarXS, since both controls select which dated
        /// section to edit.
        /// </summary>
        private void comboXSDate_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Cross-Section that you want to change";
        }

        private void calendarXS_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Cross-Section that you want to change";
        }

        private void radioXSection_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this option if you have taken a traditional bridge Cross-Section by measuring long a bridge face";
        }

        private void radioPlans_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this option if you will be scaling from Plans and will enter data by a Horizontal Distance and Elevation";
        }

        private void tbXSComments_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Optional:  Enter any pertinent information about the X-Section (Weather Conditions, References, etc.)";
        }

        private void tbXSCollectedBy_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the person resonsible for taking the Cross-Section";
        }

        private void tbXSVertOffset_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the offset relative to the bridge deck by which you will be entering your vertical data (e.g., Rail Height, Structural Depth, etc.)";
        }

        private void tbXSVertAdjust_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter a value of a consistent offset related to your measurements (e.g., tape leader, rod height, etc) which you can choose to add if you want to the measurement";
        }

        private void cboxRefFace_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check this box if you will be referencing the face of Substructure elements for Horizontal measurements such as measuring with a laser to the face of a pier wall";
        }

        private void cboxVertRef_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check this box if your vertical measurements are not directly tied to the bridge deck (e.g., when measureing depths from the water surface) using negative when referencing below the deck";
        }

        private void tbConstantVerticalElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the value of constant height referenced for vertical measurements when not referencing the bridge deck";
        }

        /// <summary>
        /// An empty string clears the status text, so hovering the point-number box shows no help.
        /// </summary>
        private void tbXSPtNo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "";
        }

        private void comboXSFromItem_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Subtructure Item from which this Points Horizontal Measurement is referenced";
        }

        private void tbXSHorizDist_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Horizonatl Distal for this Measurement";
        }

        private void tbXSVerticalDist_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Verical Measurement";
        }

        private void cboxAddVerticalAdjust_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check this box if you want to apply the vertical adjustment (e.g., tape leader, rod height, etc.";
        }

        private void comboXSPtDescription_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Optional: choose from the dropdown list or enter your own description for this point";
        }

        private void chartHydraulicsCombo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select previously stored Hydraulic Simulation";
        }

        private void XSHydraulicsCombo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Cross-Section to be used for the Normal Depth Calculation";
        }

        private void solveHydraulicsCombo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose whether to solve for Discharge or Water Surface Elevation";
        }

        /// <summary>
        /// This is the last hover handler. Like the others, its text stays until
        /// StatusStrip1Clear_MouseLeave or another hover replaces it.
        /// </summary>
        private void flowRateTextBox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Flow Rate for which you would like Water Surface Elevation";
        }

        #endregion end---Status Strip Code
    }
}

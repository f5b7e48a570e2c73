/*
 * File > Write Report: FormReportPickList picks the parts, saved charts, hydraulic cases and scour
 * cases; WriteReportFile then writes them to a PDF with the table helpers of FormGeneral.ReportTablesAndMenus.cs.
 * Each part starts a new page. Charts are drawn through Chart.BuildChart into a bitmap and placed
 * as PNG pictures. Without a paid licence every page gets the "DEMO Document" watermark.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        private void WriteReport()
        {
            // A new picker is built on each call from the current chart and case lists. It is kept
            // in rptPick because WriteReportFile reads its check boxes and lists after the dialog
            // closes.
            rptPick = new FormReportPickList(ChartList, ChartNames, CaseChartList, CaseNames, ScourCaseChartList, ScourCaseNames, this);
            if (rptPick.ShowDialog(this) != DialogResult.OK) return;
            var save = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", DefaultExt = "pdf" };
            if (save.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                // Only IOException is caught here, so any other exception raised while writing
                // reaches the caller, and the success message is not shown.
                WriteReportFile(save.FileName);
                MessageBox.Show("Report was successfully written to file");
            }
            catch (IOException) { MessageBox.Show("The report cannot be written to the file"); }
        }

        /// <summary>
        /// Writes the parts ticked in rptPick to fileName (the hydraulic and scour cases only with
        /// their licence), then stamps the watermark unless the licence is paid.
        /// </summary>
        public void WriteReportFile(string fileName)
        {
            var pick = rptPick;
            // The page is Letter size with 36-point margins on every side, so the usable width is
            // 612 - 36 - 36 = 540 points. AddChartPicture fits its images to that width.
            var doc = new Document(PageSize.Letter, 36, 36, 36, 36);
            // FileMode.Create truncates any existing file. AddWaterMark runs only after this
            // block, once the stream is closed and the PDF is complete.
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                // A picture too tall for the rest of a page moves to the next one ahead of what follows.
                PdfWriter.GetInstance(doc, fs).StrictImageSequence = true;
                doc.Open();
                // Each part below opens with StartPart's NewPage, so these three title lines stay
                // alone on the first page.
                Write(doc, "Bridge Report", Element.ALIGN_CENTER, Bold(18));
                Write(doc, "Br. No. " + BridgeId + "  " + BridgeName, Element.ALIGN_CENTER, Normal(12));
                Write(doc, DateTime.Now.ToShortDateString(), Element.ALIGN_CENTER, Italic(10));
                if (pick.cbx_ProjectInfo.Checked) ReportProjectInfo(doc);
                if (pick.cbx_VerticalAlign.Checked) ReportVerticalAlignment(doc);
                if (pick.cbx_CrossSlope.Checked) ReportCrossSlope(doc);
                if (pick.cbx_Superstructure.Checked) ReportSuperstructure(doc);
                if (pick.cbx_Substructure.Checked) ReportSubstructure(doc);
                if (pick.cbx_XSections.Checked) ReportCrossSections(doc);
                // The index i is used for both the list box items and pickCharts, so the two must
                // hold the same charts in the same order.
                foreach (int i in pick.ChartListBox.CheckedIndices)
                {
                    // With no saved charts the one item stands for a new chart of all sections.
                    var chart = pick.pickChartNames.Count == 0 ? (XList.Count > 0 ? new Chart(this) : null) : pick.pickCharts[i];
                    if (chart == null) continue;
                    // The same 1000 x 620 panel is passed as both arguments, so the bitmap is 1000
                    // x 620. Fitted to 540 x 420, it scales by 0.54 to 540 x 334.8, so the width
                    // is the limit.
                    var panel = new Panel { Name = "chartPanel", Size = new System.Drawing.Size(1000, 620) };
                    StartPart(doc, "Chart: " + pick.ChartListBox.Items[i]);
                    AddChartPicture(doc, chart, panel, panel);
                }
                // A case appears only if both its check box and its licence flag are set. First
                // throws if no entry in cList has the picked name.
                if (pick.cbx_Hydraulics.Checked && Program.hydLicenseEnabled)
                    foreach (int i in pick.CasesListBox.CheckedIndices)
                        ReportHydraulicCase(doc, cList.First(c => c.Name == pick.pickCasesNames[i]), pick.pickCases[i]);
                if (pick.cbx_Scour.Checked && Program.scourLicenseEnabled)
                    foreach (int i in pick.ScourListBox.CheckedIndices)
                        ReportScourCase(doc, Scour.ScourModelList.First(s => s.Name == pick.pickScourNames[i]), pick.pickScourCases[i]);
                doc.Close();
            }
            // Any status other than exactly "Paid" gets the watermark. AddWaterMark rereads and
            // rewrites the closed file.
            if (LicenseValidationForm.License.StatusOfLicense != "Paid") AddWaterMark(fileName);
        }

        private static void StartPart(Document doc, string title)
        {
            doc.NewPage();
            Write(doc, title, Element.ALIGN_LEFT, Bold(14));
        }

        /// <summary>
        /// A table of label and value pairs, two pairs to a row.
        /// </summary>
        private static void AddPairTable(Document doc, string header, IEnumerable<string> pairs)
        {
            // Four columns hold two label and value pairs per row. iTextSharp does not render an
            // incomplete last row, so CompleteRow pads it. For example, project information gives
            // 14 strings: three full rows plus two cells, and two padding cells finish the row.
            var table = NewTable(4, header);
            AddToTable(table, pairs);
            table.CompleteRow();
            doc.Add(table);
        }

        private static PdfPTable NewTable(int columns, string header)
        {
            // WidthPercentage 100 spans the full width between the margins. A null header adds no
            // header cell.
            var table = new PdfPTable(columns) { WidthPercentage = 100, SpacingBefore = 8 };
            if (header != null) AddTableHeader(table, header, Bold(11), columns);
            return table;
        }

        /// <summary>
        /// Draws the chart with BuildChart at panel's scale, as the paint handler of shownOn (the
        /// chart's Panel) does, into a bitmap that holds both panels, and adds it as a picture
        /// fitted to the page width.
        /// </summary>
        private static void AddChartPicture(Document doc, Chart chart, Panel panel, Panel shownOn)
        {
            byte[] png;
            // The bitmap takes the larger width and the larger height of the two panels, so a
            // drawing sized to either panel fits.
            using (var bmp = new System.Drawing.Bitmap(Math.Max(panel.Width, shownOn.Width), Math.Max(panel.Height, shownOn.Height)))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(System.Drawing.Color.White);
                // chart.Panel is left set to shownOn after this call returns.
                chart.Panel = shownOn;
                chart.BuildChart(g, panel);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                png = ms.ToArray();
            }
            var picture = Image.GetInstance(png);
            // ScaleToFit keeps the aspect ratio and stays within both the width between the
            // margins and a height of 420 points.
            picture.ScaleToFit(doc.PageSize.Width - doc.LeftMargin - doc.RightMargin, 420);
            picture.Alignment = Element.ALIGN_CENTER;
            doc.Add(picture);
        }

        private void ReportProjectInfo(Document doc)
        {
            StartPart(doc, "Project Information");
            AddPairTable(doc, null, new List<string>
            {
                "Bridge Number", BridgeId, "Bridge Name", BridgeName, "Location", BridgeLocation,
                "X-Section Side", XSectionSide, "Unit System", UnitSystem, "Original User", OriginalUser,
                "Current User", CurrentUser
            });
        }

        private void ReportVerticalAlignment(Document doc)
        {
            StartPart(doc, "Vertical Alignment");
            // Any TypeOfAlignment other than 1, 2 or 3 leaves the part with only its title.
            switch (Alignment.TypeOfAlignment)
            {
                case 1:
                    AddPairTable(doc, "Level", new List<string> { "Elevation", LGrade.Elevation.ToString() });
                    break;
                case 2:
                    AddPairTable(doc, "Constant Grade", new List<string>
                    {
                        "Station", FormatStationString(CGrade.Station.ToString()), "Elevation", CGrade.Elevation.ToString(),
                        "Grade", CGrade.Grade.ToString()
                    });
                    break;
                case 3:
                    var table = NewTable(7, "Vertical Curves");
                    var list = new List<string> { "Curve No.", "BVC Sta.", "BVC Elev.", "BVC Grade", "EVC Sta.", "EVC Elev.", "EVC Grade" };
                    // Each curve adds seven strings, one full row, after the seven column titles.
                    // Every row is therefore complete, and no CompleteRow is needed.
                    foreach (VerticalCurve vc in VertCurveList) AddCurveToList(vc, list);
                    AddToTable(table, list);
                    doc.Add(table);
                    break;
            }
        }

        private void ReportCrossSlope(Document doc)
        {
            StartPart(doc, "Cross Slope");
            var info = new List<string> { "Horizontal Distance", CrossSlopeHorizDist.ToString(), "Type", CrossSlopeType };
            // For "Constant", a third pair is added, giving 6 strings. AddPairTable then pads the
            // second row with two empty cells.
            if (CrossSlopeType == "Constant") info.AddRange(new[] { "Cross Slope", ConstCrossSlope.ToString() });
            AddPairTable(doc, null, info);
            // Only the exact text "Varying Cross Slope" adds the station table.
            if (CrossSlopeType != "Varying Cross Slope") return;
            var table = NewTable(2, "Varying Cross Slope");
            var list = new List<string> { "Station", "Percent" };
            foreach (VaryingCrossSlope cs in VCSList) AddCrossToList(cs, list);
            AddToTable(table, list);
            doc.Add(table);
        }

        private void ReportSuperstructure(Document doc)
        {
            StartPart(doc, "Superstructure");
            AddPairTable(doc, null, new List<string>
            {
                "Structural Depth Type", BridgeSuperstructure.StructuralDepthType,
                "Constant Structural Depth", BridgeSuperstructure.Thickness.ToString()
            });
            foreach (VariableTemplate vt in VSDList)
            {
                // Two columns put the Distance and Depth titles on the first row and one point on
                // each row after it.
                var table = NewTable(2, vt.NameOfVsd);
                var list = new List<string>();
                AddTemplateToList(vt, list);
                AddToTable(table, list);
                doc.Add(table);
            }
        }

        /// <summary>
        /// These 17 labels are in the same order as the 17 values that AddSubItemToList appends.
        /// </summary>
        private static readonly string[] SubItemLabels =
        {
            "Name", "Item Number", "Station", "Bridge Skew", "Foundation Type", "Column Top Width",
            "Column Bottom Width", "Footing Width", "Footing Thickness", "Footing Bottom Elev.",
            "Tremie Seal Bottom Elev.", "Pile Width", "Pile Tip Elev.", "Number of Piles", "Pile Spacing",
            "VSD Left", "VSD Right"
        };

        private void ReportSubstructure(Document doc)
        {
            StartPart(doc, "Substructure");
            foreach (SubstructureItem sb in SubItemsList)
            {
                var values = new List<string>();
                AddSubItemToList(sb, values);
                // Zip joins each label with its value, and SelectMany flattens the pairs into
                // label, value order. The 34 strings fill eight rows plus half a row, which
                // AddPairTable pads.
                AddPairTable(doc, sb.Name, SubItemLabels.Zip(values, (l, v) => new[] { l, v }).SelectMany(p => p));
            }
        }

        private void ReportCrossSections(Document doc)
        {
            StartPart(doc, "Cross-Sections");
            foreach (Section x in XList)
            {
                AddPairTable(doc, "Cross-Section " + x.Date, AddXInfoToList(x));
                var table = NewTable(8, null);
                // The table has no header cell, so its first row is AddDataHeader's titles.
                // HeaderRows = 1 repeats that row on each page the table spans.
                table.HeaderRows = 1;
                AddToTable(table, AddDataHeader());
                foreach (XData d in x.Data) AddToTable(table, AddPointToList(d));
                doc.Add(table);
            }
        }

        private void ReportHydraulicCase(Document doc, HydraulicCases hc, Chart chart)
        {
            StartPart(doc, "Hydraulic Case: " + hc.Name);
            AddPairTable(doc, "Input", AddHydraulicsInfoToList(hc));
            // The Manning table appears only for the exact type "Multiple Value", matching
            // AddHydraulicsInfoToList's Composite case.
            if (hc.ManningType == "Multiple Value")
            {
                var manning = NewTable(4, "Manning Values");
                AddToTable(manning, AddManningHeader());
                foreach (Manning m in hc.MultipleManningValue) AddToTable(manning, AddManningValuesToList(m));
                doc.Add(manning);
            }
            // Six columns match the groups of six strings in AddHydraulicsOutputToList, so LOB, MC
            // and ROB values line up under their headings.
            var output = NewTable(6, "Output");
            AddToTable(output, AddHydraulicsOutputToList(hc));
            doc.Add(output);
            // Drawn as the hydraulics tab's report panel draws it.
            AddChartPicture(doc, chart, hydraulicsPanel, hydraulicsPanelTemp);
        }

        private void ReportScourCase(Document doc, Brease1.Scour.ScourModel model, Chart chart)
        {
            StartPart(doc, "Scour Case: " + model.Name);
            AddPairTable(doc, null, AddScourInfoToList(model));
            // Each local pier gets its own pair table, headed with its pier name.
            foreach (var pier in model.LocalPierS) AddPairTable(doc, "Local Pier Scour: " + pier.Pier, AddLocalPierDataToList(pier));
            // The picture is drawn at scourPanelMain's scale, with scourPanelTemp set as the
            // chart's Panel.
            AddChartPicture(doc, chart, scourPanelMain, scourPanelTemp);
        }
    }
}

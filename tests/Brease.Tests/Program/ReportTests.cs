/*
 * File > Write Report: the sample project written as a PDF through FormReportPickList's choices
 * (FormGeneral.WriteReportFile), read back with iTextSharp's PdfReader; the hydraulic and scour cases
 * only with their licence.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Brease1;
using iTextSharp.text.pdf;
using Xunit;

namespace Brease.Tests
{
    /// <summary>
    /// Each test writes the report to a temporary file and searches the raw page content streams,
    /// where shown text is a parenthesised string operand, so every expected label is written as
    /// "(…)".
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Brease1.Program is found by name through reflection; its licence flags are static
        /// fields, so a value set in LoadSample stays for later tests in the same process until it
        /// is changed.
        /// </summary>
        static readonly Type Program = typeof(FormGeneral).Assembly.GetType("Brease1.Program");

        // licensed sets the feature flags as the start does with a licence for hydraulics and scour.
        private static FormGeneral LoadSample(bool licensed, params string[] savedCharts)
        {
            LicenseValidationForm.License.CheckLicense();
            Program.GetField("hydLicenseEnabled").SetValue(null, licensed);
            Program.GetField("scourLicenseEnabled").SetValue(null, licensed);
            var form = App.Read(App.Sample);
            // The charts are saved before the pick list is made, because the list is built from
            // the form's chart list at that moment.
            foreach (var name in savedCharts) new Chart(form).SaveChart(name);
            form.rptPick = new FormReportPickList(form.ChartList, form.ChartNames, form.CaseChartList, form.CaseNames,
                form.ScourCaseChartList, form.ScourCaseNames, form);
            return form;
        }

        // Every page's content streams as text, one string per page.
        private static string[] Pages(string file)
        {
            var reader = new PdfReader(file);
            // PdfReader numbers pages from 1; code page 1252 turns the content bytes into text one
            // byte per character, so literal strings can be matched.
            var pages = Enumerable.Range(1, reader.NumberOfPages)
                .Select(p => Encoding.GetEncoding(1252).GetString(reader.GetPageContent(p))).ToArray();
            // The reader is closed before returning, so the caller can delete the file afterwards.
            reader.Close();
            return pages;
        }

        [Fact]
        public void EveryPartChosen_WritesTablesChartsAndUnlicensedWatermark()
        {
            var form = LoadSample(true);
            var file = Path.GetTempFileName();
            form.WriteReportFile(file);
            var pages = Pages(file);
            var all = string.Join("\n", pages);
            foreach (var text in new[] { "(Project Information)", "(Vertical Alignment)", "(Cross Slope)", "(Superstructure)",
                "(Substructure)", "(Cross-Sections)", "(Chart: All X-Sections)", "(Hydraulic Case: Q100)", "(Scour Case: Scour Q100)",
                "(Bridge Name)", "(BVC Sta.)", "(Pile Tip Elev.)", "(Elevation)", "(Total Flow Rate)", "(Scour Depth)" })
                Assert.Contains(text, all);
            // The chart pictures: all sections, the hydraulic case and the scour case.
            Assert.Equal(3, pages.Count(p => Regex.IsMatch(p, @"/\S+ Do\b")));
            // The watermark is checked on every page, not only on the first.
            Assert.All(pages, p => Assert.Contains("(DEMO Document)", p));
            File.Delete(file);
        }

        [Fact]
        public void WithoutLicence_HydraulicAndScourCasesAreLeftOut()
        {
            var form = LoadSample(false);
            var file = Path.GetTempFileName();
            form.WriteReportFile(file);
            var all = string.Join("\n", Pages(file));
            foreach (var text in new[] { "(Hydraulic Case: ", "(Total Flow Rate)", "(Scour Case: ", "(Scour Depth)" })
                Assert.DoesNotContain(text, all);
            // With both flags false, the cross-section chart and the watermark still appear, so
            // only the licensed cases drop out.
            Assert.Contains("(Chart: All X-Sections)", all);
            Assert.Contains("(DEMO Document)", all);
            File.Delete(file);
        }

        [Fact]
        public void UntickedParts_AreLeftOut()
        {
            var form = LoadSample(true, "Profile", "Zoomed");
            form.rptPick.cbx_Substructure.Checked = false;
            form.rptPick.cbx_Hydraulics.Checked = false;
            // This is item 1 of the chart list box; the assertions below expect "Zoomed" to drop
            // out and "Profile" to stay.
            form.rptPick.ChartListBox.SetItemChecked(1, false);
            var file = Path.GetTempFileName();
            form.WriteReportFile(file);
            var pages = Pages(file);
            var all = string.Join("\n", pages);
            Assert.DoesNotContain("(Substructure)", all);
            Assert.DoesNotContain("(Pile Tip Elev.)", all);
            // Unticking Hydraulics unticks its cases.
            Assert.DoesNotContain("(Hydraulic Case: ", all);
            Assert.Contains("(Chart: Profile)", all);
            Assert.DoesNotContain("(Chart: Zoomed)", all);
            // There are fewer picture pages than in the full report, because a chart and the
            // hydraulic cases are unticked.
            Assert.Equal(2, pages.Count(p => Regex.IsMatch(p, @"/\S+ Do\b")));
            Assert.Contains("(Scour Case: Scour Q100)", all);
            Assert.Contains("(Superstructure)", all);
            File.Delete(file);
        }
    }
}

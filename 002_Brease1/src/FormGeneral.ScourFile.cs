/*
 * Persists the local pier scour section of a project text file and rebuilds every scour case's
 * chart for the report. WriteScour emits a scour header and case count, then for each case its
 * name, its hydraulic case name and four section blocks, of which only the pier block carries
 * records. WriteSinglePierData writes each pier as "Key=Value" lines in a fixed order, and
 * ReadLocalPierData consumes those lines strictly by position, so the two must change together.
 * Enum fields are stored as description text and turned back into values by RetrieveEnumVal.
 * CreateScourCaseChartListForReport links each scour case to its hydraulic case by name, re-solves
 * that case on a fresh chart and saves the picture under the scour case name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brease1;
using Brease1.Scour;

namespace Brease1
{
    public partial class FormGeneral
    {
        /// <summary>
        /// Expects _readLine to be the "Number of Piers=N" line the caller already read, with sr
        /// sitting just after it. Keys are ignored and only the text after the first '=' of each
        /// line is used, so fields are matched by position alone. Each pier is appended to
        /// hItem.LocalPierS. Because _readLine is a by-value parameter, the caller does not see the
        /// line this method stops on.
        /// </summary>
        void ReadLocalPierData(string _readLine, StreamReader sr, Brease1.Scour.ScourModel hItem)
        {
            string[] temp = _readLine?.Split('=');
            // The count line must contain '=', or indexing temp[1] throws
            // IndexOutOfRangeException. A count of 0 returns before any further line is read.
            int n = ParseToInteger(temp?[1]);
            if (n == 0) return;

            // Skips the blank lines written after the count, so _readLine holds the first pier's
            // Name line when the loop starts. At end of stream ReadLine returns null, which ends
            // the skip, and the null-conditional chains below then pass null on.
            do _readLine = sr.ReadLine();
            while (_readLine == "");

            for (int i = 0; i < n; i++)
            {
                // Each pass starts with _readLine already holding the Name line, taken either from
                // the skip above or from the blank-line skip at the end of the previous pier.
                Brease1.Scour.LocalPierScour pier = new Brease1.Scour.LocalPierScour();

                temp = _readLine?.Split('=');
                pier.Pier = temp?[1].Trim();

                _readLine = sr.ReadLine();// Pier Equation
                temp = _readLine?.Split('=');
                // The trimmed text must equal a DescriptionAttribute on the target enum exactly;
                // RetrieveEnumVal below describes what happens when it does not.
                pier.Equation = (Brease1.Scour.LocalPierEquation)RetrieveEnumVal(temp?[1].Trim(), typeof(Brease1.Scour.LocalPierEquation));

                _readLine = sr.ReadLine(); // "Pier Width"
                temp = _readLine?.Split('=');
                pier.PierWidth = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine(); // Pier Type
                temp = _readLine?.Split('=');
                pier.Type = (Brease1.Scour.PierType)RetrieveEnumVal(temp?[1].Trim(), typeof(Brease1.Scour.PierType));

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                // The "Pier Shape" line fills K1 and the "Bed Forms" line further down fills K3,
                // both as enums read through their descriptions, while K2 is a plain number.
                pier.K1 = (Brease1.Scour.PierShape)RetrieveEnumVal(temp?[1].Trim(), typeof(Brease1.Scour.PierShape));

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.Skew = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.NumColumns = ParseToInteger(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.ColumnSpacing = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.PierLength = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.K2 = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.K3 = (Brease1.Scour.BedForms)RetrieveEnumVal(temp?[1].Trim(), typeof(Brease1.Scour.BedForms));

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.ElevationType = (Brease1.Scour.BedElevation)RetrieveEnumVal(temp?[1].Trim(), typeof(Brease1.Scour.BedElevation));

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.Elevation = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.FlowDepth = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.Velocity = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.MedianD = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                pier.Kw = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                // Only the exact text "Yes", after Trim, turns debris on; any other value,
                // including "yes", reads as no debris.
                pier.DebrisData.HasDebris = (temp?[1].Trim() == "Yes");

                // The four debris lines are in the file only when Has Debris was written as "Yes",
                // so this branch must mirror the test in WriteSinglePierData; otherwise every
                // later field shifts by four lines.
                if (pier.DebrisData.HasDebris)
                {
                    _readLine = sr.ReadLine();
                    temp = _readLine?.Split('=');
                    pier.DebrisData.Shape = (Brease1.Scour.DebrisShape)RetrieveEnumVal(temp?[1].Trim(), typeof(Brease1.Scour.DebrisShape));

                    _readLine = sr.ReadLine();// "Height"
                    temp = _readLine?.Split('=');
                    pier.DebrisData.Height = ParseToDouble(temp?[1]);

                    _readLine = sr.ReadLine(); // "Width"
                    temp = _readLine?.Split('=');
                    pier.DebrisData.Width = ParseToDouble(temp?[1]);

                    _readLine = sr.ReadLine(); // "Effective Pier Width"
                    temp = _readLine?.Split('=');
                    pier.DebrisData.EffectivePierWidth = ParseToDouble(temp?[1]);
                }

                // The last two lines of a record are stored solve results, read into pier.Result
                // rather than recomputed.
                _readLine = sr.ReadLine(); // "Scour Depth"
                temp = _readLine?.Split('=');
                pier.Result.ScourDepth = ParseToDouble(temp?[1]);

                _readLine = sr.ReadLine(); // "Scour Elevation"
                temp = _readLine?.Split('=');
                pier.Result.ScourElevation = ParseToDouble(temp?[1]);

                // Between piers, consumes the blank line written after the pier, plus any extra
                // blanks, and stops on the next pier's Name line, which the next pass uses without
                // reading it again. After the last pier the caller skips the blanks itself.
                if (i < n - 1)
                    do _readLine = sr.ReadLine(); // Read a blank line.
                    while (_readLine == "");

                hItem.LocalPierS.Add(pier);
            }
        }

        /// <summary>
        /// Rebuilds and saves a chart for every scour case whose hydraulic case and cross-section
        /// can both be found. The hydraulic case is matched by name in cList, and the cross-section
        /// by that case's XS in the chart's section list. The solution is built on a new Chart and
        /// saved through SaveScourCaseChart under the scour case name. Cases with no match are
        /// skipped silently. ActiveChart is replaced on each pass, so afterwards it holds the chart
        /// of the last case processed.
        /// </summary>
        public void CreateScourCaseChartListForReport()
        {
            foreach (Brease1.Scour.ScourModel scCase in Scour.ScourModelList)
            {
                var item = cList.FirstOrDefault(a => a.Name == scCase.HydCase);
                if (item == null)
                    continue;

                ActiveChart = new Chart(this);
                ActiveChart.CreateInterSections();
                ActiveChart.ActiveSection = ActiveChart.XSectionList.FirstOrDefault(a => a.Name == item.XS);

                if (ActiveChart.ActiveSection == null)
                {
                    continue;
                }
                
                // The hydraulic case's Manning segments and overbank limits are copied onto the
                // section before CreateSolidEarth runs.
                ActiveChart.ActiveSection.Hydraulic.NList.AddRange(item.MultipleManningValue);
                ActiveChart.ActiveSection.Hydraulic.OLeft = item.LeftOverbank;
                ActiveChart.ActiveSection.Hydraulic.ORight = item.RightOverbank;

                ActiveChart.CreateSolidEarth();

                // Maps the stored Solve text to the solver's mode code: "Flow Rate" gives 1,
                // "WSEL" gives 2, and any other text gives 3. For example, a case saved with
                // Solve=WSEL is solved in mode 2.
                int solve = (item.Solve == "Flow Rate") ? 1 : (item.Solve == "WSEL") ? 2 : 3;
                int selectedItem = ActiveChart.XSectionList.IndexOf(ActiveChart.ActiveSection);
                double q = item.Q;
                double wsel = item.Wsel;
                double slope = item.Slope;
                double manning = item.SingleManningValue;
                // isMultiple is true only when ManningType is exactly "Multiple Value".
                bool isMultiple = (item.ManningType == "Multiple Value");
                int slices = item.XsSplit;
                double norm = item.Normalization;
                double backWater = item.BackWater;

                //Modify the XSectionList
                ModifyXSectionList(item.XS);

                ActiveChart.SolveHydraulics(solve, q, wsel, slope, manning, isMultiple, slices, UnitSystem, norm, backWater);
                ActiveChart.ScourData = Scour;
                // ScourData is attached and scourPanelTemp repainted before SaveScourCaseChart, so
                // the save is the last step after this case's solve.
                scourPanelTemp.Refresh();
                ActiveChart.SaveScourCaseChart(scCase.Name);
            }
        }

        /// <summary>
        /// Turns an enum description back into its numeric value by scanning the public fields of
        /// _enum for a DescriptionAttribute whose Description equals _description exactly, case
        /// included. If no field matches, selectedField is null and the return line throws
        /// NullReferenceException. If two fields share the description, SingleOrDefault throws
        /// InvalidOperationException. The (int) cast unboxes the raw constant, so the enum's
        /// underlying type must be int. Callers cast the result back to the enum type they passed.
        /// </summary>
        int RetrieveEnumVal(string _description, Type _enum)
        {
            // Get fields in type--no instance needed for a static enum
            // Obviously, we're using reflection here.
            FieldInfo[] fields = _enum.GetFields();

            // Run through the fields looking for those that have a DescriptionAttribute
            var selectedField = fields.SelectMany(f => f.GetCustomAttributes(typeof(Brease1.Scour.DescriptionAttribute), false),
                            (f, a) => new { Field = f, Att = a })
                    .Where(a => ((Brease1.Scour.DescriptionAttribute)a.Att).Description == _description).SingleOrDefault();

            // Get the constant value for the field
            return (int)selectedField.Field.GetRawConstantValue();
        }

        /// <summary>
        /// Writes nothing when Scour or its case list is null. Otherwise it writes "#SCOUR DATA#",
        /// the case count and a blank line, then each case's name, hydraulic case name and four
        /// section blocks, ending with one blank line.
        /// </summary>
        void WriteScour(TextWriter sw)
        {
            if (Scour == null || Scour.ScourModelList==null)
                return;
            sw.WriteLine("#SCOUR DATA#");
            sw.WriteLine("Number of Scour Cases=" + Scour.ScourModelList.Count.ToString());
            sw.WriteLine("");

            foreach (Brease1.Scour.ScourModel scCase in Scour.ScourModelList)
            {
                sw.WriteLine("Scour Case=" + scCase.Name);
                sw.WriteLine("Hydraulic Case=" + scCase.HydCase);
                WriteDegradationData(sw, scCase.DegradationS);
                WriteAbutmentData(sw, scCase.AbutmentS);
                WriteContractionData(sw, scCase.ContractionS);
                WriteLocalPierData(sw, scCase.LocalPierS);
            }
            sw.WriteLine("");
        }

        void WriteDegradationData(TextWriter sw, List<Brease1.Scour.DegradationScour> ds)
        {
            sw.WriteLine("");
            sw.WriteLine("#Degradation Analysis#");
        }

        void WriteAbutmentData(TextWriter sw, List<Brease1.Scour.AbutmentScour> abs)
        {
            sw.WriteLine("");
            sw.WriteLine("#Abutment Scour#");
        }

        void WriteContractionData(TextWriter sw, List<Brease1.Scour.ContractionScour> cs)
        {
            sw.WriteLine("");
            sw.WriteLine("#Contraction Scour#");
        }

        /// <summary>
        /// Writes "Number of Piers=N" and a blank line, then each pier followed by a blank line. An
        /// empty list still writes N=0, which ReadLocalPierData treats as no piers.
        /// </summary>
        void WriteLocalPierData(TextWriter sw, List<Brease1.Scour.LocalPierScour> lps)
        {
            sw.WriteLine("");
            sw.WriteLine("#Local Pier Scour#");
            sw.WriteLine("Number of Piers=" + lps.Count.ToString());
            sw.WriteLine("");

            foreach (var pier in lps)
            {
                WriteSinglePierData(sw, pier);
                sw.WriteLine("");
            }
        }

        /// <summary>
        /// The key order here is the order in which ReadLocalPierData reads values. Enums are
        /// written through GetDescription, and numbers are written by string concatenation, which
        /// formats them with the current culture.
        /// </summary>
        void WriteSinglePierData(TextWriter sw, Brease1.Scour.LocalPierScour pier)
        {
            sw.WriteLine("Name=" + pier.Pier);
            sw.WriteLine("Equation=" + pier.Equation.GetDescription());
            sw.WriteLine("Pier Width=" + pier.PierWidth);
            sw.WriteLine("Pier Type=" + pier.Type.GetDescription());
            sw.WriteLine("Pier Shape=" + pier.K1.GetDescription());
            sw.WriteLine("Hydraulic Skew=" + pier.Skew);
            sw.WriteLine("Number of Columns=" + pier.NumColumns);
            sw.WriteLine("Column Spacing=" + pier.ColumnSpacing);
            sw.WriteLine("Pier Length=" + pier.PierLength);
            sw.WriteLine("K2=" + pier.K2);
            sw.WriteLine("Bed Forms=" + pier.K3.GetDescription());
            sw.WriteLine("Bed Elevation Type=" + pier.ElevationType.GetDescription());
            sw.WriteLine("Bed Elevation=" + pier.Elevation);
            sw.WriteLine("FlowDepth=" + pier.FlowDepth);
            sw.WriteLine("Velocity=" + pier.Velocity);
            sw.WriteLine("Median Diameter=" + pier.MedianD);
            sw.WriteLine("Wide Pier Reduction=" + pier.Kw);
            // Writes "Yes" or "No"; the reader tests only for "Yes", and the four debris lines
            // below follow only in that case.
            sw.WriteLine("Has Debris=" + (pier.DebrisData.HasDebris ? "Yes": "No"));

            if (pier.DebrisData.HasDebris)
            {
                sw.WriteLine("Debris Shape=" + pier.DebrisData.Shape.GetDescription());
                sw.WriteLine("Debris Height=" + pier.DebrisData.Height);
                sw.WriteLine("Debris Width=" + pier.DebrisData.Width);
                sw.WriteLine("Effective Pier Width=" + pier.DebrisData.EffectivePierWidth);
            }
            sw.WriteLine("Scour Depth=" + pier.Result.ScourDepth);
            sw.WriteLine("Scour Elevation=" + pier.Result.ScourElevation);
        }
    }
}

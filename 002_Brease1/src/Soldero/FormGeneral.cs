/*
 * Reads and writes the hydraulics and local pier scour sections of a line-based project file,
 * fills the scour and hydraulics combo boxes, and keeps ActiveChart pointing at the chart for the
 * selected case. Each file line is "key=value", but readers take values by position and never
 * check the key, so WriteSinglePierData and WriteHydraulics must emit lines in exactly the order
 * that ReadLocalPierData and ReadHydraulicsCases consume them. The readers share the _readLine
 * field with their caller: it supplies the section's count line on entry and holds the next unread
 * line on exit. Choosing a scour case cascades through the hydraulic case and cross-section
 * handlers, which end by taking ActiveChart from CaseChartList and repainting the scour panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Soldero.Scour;
using MathNet.Numerics.LinearAlgebra.Double;
using Soldero.Backwater;

namespace Soldero
{
    public partial class FormGeneral : Form
    {
        #region Properties
        /// <summary>
        /// Chart that scourPanel_Paint draws; the combo handlers, LoadScour and
        /// CreateScourCaseChartListForReport replace it, so it always reflects the most recent
        /// selection or build.
        /// </summary>
        public Chart ActiveChart { get; set; }
        /// <summary>
        /// The unit labels return English strings only when UnitSystem is exactly "English"; any
        /// other value, null included, gives the SI label.
        /// </summary>
        public string DistanceUnit
        {
            get { return UnitSystem == "English" ? "ft" : "m"; }
        }
        public string VelocityUnit
        {
            get { return UnitSystem == "English" ? "ft/s" : "m/s"; }
        }
        public string FlowRateUnit
        {
            get { return UnitSystem == "English" ? "cfs" : "m³/s"; }
        }
        public string ShearStressUnit
        {
            get { return UnitSystem == "English" ? "lb/ft²" : "N/m²"; }
        }
        public string AreaUnit
        {
            get { return UnitSystem == "English" ? "ft²" : "m²"; }
        }
        public string UnitDischargeUnit
        {
            get { return UnitSystem == "English" ? "cfs/ft" : "m²/s"; }
        }
        #endregion

        /// <summary>
        /// Parses one "Number of Piers=N" block into hItem.LocalPierS. _readLine is the count line
        /// already read by the caller, and the remaining lines must follow the order of
        /// WriteSinglePierData.
        /// </summary>
        private void ReadLocalPierData(string _readLine, StreamReader sr, ScourModel hItem)
        {
            string[] parameters = _readLine?.Split('=');
            int pierCount = ParseToInteger(parameters?[1]);

            // With no piers, nothing more is read and the shared _readLine field is left
            // unchanged.
            if (pierCount == 0) return;

            // Skips the blank line(s) after the count so that _readLine holds the first pier's
            // Name line; at end of stream ReadLine returns null, which ends the loop.
            do
            {
                _readLine = sr.ReadLine();
            }
            while (_readLine == "");


            for (int i = 0; i < pierCount; i++)
            {
                LocalPierScour lp = new LocalPierScour();

                // The Name line has already been read, either by the skip loop above or by the one
                // that ends the previous iteration.
                parameters = _readLine?.Split('=');
                lp.Pier = parameters?[1].Trim();


                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                // Enum values are stored by their Description text, so RetrieveEnumVal maps the
                // text back to the member that GetDescription wrote.
                lp.Equation = (LocalPierEquation)RetrieveEnumVal(parameters?[1].Trim(), typeof(LocalPierEquation));


                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.PierWidth = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.Type = (PierType)RetrieveEnumVal(parameters?[1].Trim(), typeof(PierType));

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.K1 = (PierShape)RetrieveEnumVal(parameters?[1].Trim(), typeof(PierShape));

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.Skew = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.NumColumns = ParseToInteger(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.ColumnSpacing = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.PierLength = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.K2 = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.K3 = (BedForms)RetrieveEnumVal(parameters?[1].Trim(), typeof(BedForms));

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.ElevationType = (BedElevation)RetrieveEnumVal(parameters?[1].Trim(), typeof(BedElevation));

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.Elevation = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.FlowDepth = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.Velocity = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.MedianD = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.Kw = ParseToDouble(parameters?[1]);



                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                // Only the exact text "Yes" after trimming turns debris on; any other value leaves
                // it off and the four debris lines are not read, matching the writer.
                lp.DebrisData.HasDebris = parameters?[1].Trim() == "Yes";

                if (lp.DebrisData.HasDebris)
                {
                    _readLine = sr.ReadLine();
                    parameters = _readLine?.Split('=');
                    lp.DebrisData.Shape = (DebrisShape)RetrieveEnumVal(parameters?[1].Trim(), typeof(DebrisShape));

                    _readLine = sr.ReadLine();
                    parameters = _readLine?.Split('=');
                    lp.DebrisData.Height = ParseToDouble(parameters?[1]);

                    _readLine = sr.ReadLine();
                    parameters = _readLine?.Split('=');
                    lp.DebrisData.Width = ParseToDouble(parameters?[1]);

                    _readLine = sr.ReadLine();
                    parameters = _readLine?.Split('=');
                    lp.DebrisData.EffectivePierWidth = ParseToDouble(parameters?[1]);

                }

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.Result.ScourDepth = ParseToDouble(parameters?[1]);

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                lp.Result.ScourElevation = ParseToDouble(parameters?[1]);


                // Skips the blank line that follows each pier, so the next iteration starts on the
                // next Name line; after the last pier, _readLine holds the first non-blank line of
                // whatever follows.
                do
                {
                    _readLine = sr.ReadLine();
                }
                while (_readLine == "");

                hItem.LocalPierS.Add(lp);
            }
            // Hands the current position back to the caller through the field, since the parameter
            // shadows it.
            this._readLine = _readLine;
        }
        /// <summary>
        /// Builds and saves one chart per scour case. For each case it finds the hydraulic case and
        /// cross-section by name, re-solves the hydraulics on a fresh Chart and saves it under the
        /// scour case name. Cases whose hydraulic case or section is not found are skipped, and
        /// ActiveChart is left set to the last chart built.
        /// </summary>
        public void CreateScourCaseChartListForReport()
        {
            foreach (var scCase in Scour.ScourModelList)
            {
                HydraulicCases hItem = cList.FirstOrDefault(a => a.Name == scCase.HydCase);
                if (hItem == null) continue;
                // A new Chart is created on every pass, so no section, Manning or overbank data
                // carries over from one scour case to the next.
                ActiveChart = new Chart(this);
                ActiveChart.CreateInterSections();
                ActiveChart.ActiveSection = ActiveChart.XSectionList.FirstOrDefault(a => a.Name == hItem.XS);
                if (ActiveChart.ActiveSection == null) continue;
                // Manning values and overbanks must be attached before CreateSolidEarth and
                // SolveHydraulics run on this section.
                ActiveChart.ActiveSection.Hydraulic.NList.AddRange(hItem.MultipleManningValue);
                ActiveChart.ActiveSection.Hydraulic.OLeft = hItem.LeftOverbank;
                ActiveChart.ActiveSection.Hydraulic.ORight = hItem.RightOverbank;
                ActiveChart.CreateSolidEarth();

                // Maps the stored Solve text to the solver mode: "Flow Rate" gives 1, "WSEL" gives
                // 2, and any other text gives 3.
                int solve = hItem.Solve == "Flow Rate" ? 1 : (hItem.Solve == "WSEL" ? 2 : 3);
                int activeXSIndex = ActiveChart.XSectionList.IndexOf(ActiveChart.ActiveSection);
                double q = hItem.Q;
                double wsel = hItem.Wsel;
                double slope = hItem.Slope;
                double mnn = hItem.SingleManningValue;
                bool isMVal = hItem.ManningType == "Multiple Value";
                int xSplit = hItem.XsSplit;
                double norml = hItem.Normalization;
                double bWater = hItem.BackWater;
                ModifyXSectionList(hItem.XS);
                ActiveChart.SolveHydraulics(solve, q, wsel, slope, mnn, isMVal, xSplit, UnitSystem, norml, bWater);
                ActiveChart.ScourData = Scour;

                // Refresh repaints the panel synchronously, so the drawing happens before
                // SaveScourCaseChart runs.
                scourPanelTemp.Refresh();

                ActiveChart.SaveScourCaseChart(scCase.Name);
            }
        }
        /// <summary>
        /// Finds the enum member whose DescriptionAttribute text equals _description and returns
        /// its value. This is the inverse of the GetDescription calls in WriteSinglePierData.
        /// </summary>
        private int RetrieveEnumVal(string _description, Type _enum)
        {
            var fi = _enum.GetFields();
            // Pairs each field with each DescriptionAttribute it carries and keeps the pairs whose
            // text matches; SingleOrDefault throws if two members share the same description.
            var v = fi.SelectMany(f => f.GetCustomAttributes(typeof(DescriptionAttribute), false), (f, a) => new { Field = f, Att = a }).Where(a => ((DescriptionAttribute)a.Att).Description == _description).SingleOrDefault();

            // The (int) cast unboxes the raw constant, so it works only for enums whose underlying
            // type is int.
            return (int)v.Field.GetRawConstantValue();
        }

        /// <summary>
        /// Writes the scour section: a header, the case count, then for each case its name, its
        /// hydraulic case and the four sub-sections in a fixed order.
        /// </summary>
        private void WriteScour(TextWriter sw)
        {
            // When there is no scour data, nothing is written, not even the header.
            if (Scour == null || Scour.ScourModelList == null) return;

            sw.WriteLine("#SCOUR DATA#");
            sw.WriteLine("Number of Scour Cases=" + Scour.ScourModelList.Count);
            sw.WriteLine("");

            foreach (var item in Scour.ScourModelList)
            {
                sw.WriteLine("Scour Case=" + item.Name);
                sw.WriteLine("Hydraulic Case=" + item.HydCase);

                WriteDegradationData(sw, item.DegradationS);
                WriteAbutmentData(sw, item.AbutmentS);
                WriteContractionData(sw, item.ContractionS);
                WriteLocalPierData(sw, item.LocalPierS);
            }

            sw.WriteLine("");
        }
        /// <summary>
        /// Writes a blank line and the degradation header; the ds list is not read here.
        /// </summary>
        private void WriteDegradationData(TextWriter sw, List<DegradationScour> ds)
        {
            sw.WriteLine("");
            sw.WriteLine("#Degradation Analysis#");
        }
        /// <summary>
        /// Writes a blank line and the abutment header; the abs list is not read here.
        /// </summary>
        private void WriteAbutmentData(TextWriter sw, List<AbutmentScour> abs)
        {
            sw.WriteLine("");
            sw.WriteLine("#Abutment Scour#");
        }
        /// <summary>
        /// Writes a blank line and the contraction header; the cs list is not read here.
        /// </summary>
        private void WriteContractionData(TextWriter sw, List<ContractionScour> cs)
        {

            sw.WriteLine("");
            sw.WriteLine("#Contraction Scour#");
        }
        private void WriteLocalPierData(TextWriter sw, List<LocalPierScour> lps)
        {
            sw.WriteLine("");
            sw.WriteLine("#Local Pier Scour#");
            // ReadLocalPierData receives this count line as its _readLine argument and parses the
            // number after '='.
            sw.WriteLine("Number of Piers=" + lps.Count);
            sw.WriteLine("");

            foreach (var lp in lps)
            {
                WriteSinglePierData(sw, lp);
                // The blank line after each pier is the one consumed by the skip loop at the end
                // of each ReadLocalPierData iteration.
                sw.WriteLine("");
            }
        }

        /// <summary>
        /// Line order here is the exact order ReadLocalPierData reads. Enums are written as
        /// description text, numbers with the current culture's ToString, and the four debris lines
        /// appear only when HasDebris is true.
        /// </summary>
        private void WriteSinglePierData(TextWriter sw, LocalPierScour pier)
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
            sw.WriteLine("Has Debris=" + (pier.DebrisData.HasDebris ? "Yes" : "No"));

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

        /// <summary>
        /// Fills the scour combos, selects the first existing case and resets the scour checkboxes,
        /// then points ActiveChart at the first case chart and attaches the substructure list.
        /// </summary>
        internal void LoadScour()
        {
            PopulateScourCombos();
            // PopulateScourCases always adds "--Create New--", so a count of 1 means no saved
            // cases. Otherwise selecting index 0 fires scourCaseCombo_SelectedIndexChanged, which
            // cascades into the hydraulic case and cross-section selections.
            if (scourCaseCombo.Items.Count != 1)
                scourCaseCombo.SelectedIndex = 0;
            ClearAllScourCheckbox();

            // ScourData is set on the chart current before the switch. If ActiveChart is null or
            // CaseChartList is empty, the exception is swallowed and ActiveChart stays as it was.
            try
            {
                ActiveChart.ScourData = Scour;
                ActiveChart = CaseChartList[0];
            }
            catch (Exception) { /* pass */}


            Scour.SubstructureData = new SubstructureItemsList();
            Scour.SubstructureData = SubItemsList;
        }
        private void PopulateScourCombos()
        {
            PopulateScourCases();
            PopulateHydraulicCases();
            PopulateXSections();
        }
        /// <summary>
        /// Items are added in ScourModelList order, so combo index i matches ScourModelList[i]; the
        /// selection handlers rely on this.
        /// </summary>
        private void PopulateScourCases()
        {
            scourCaseCombo.Items.Clear();

            // If ScourModelList is null, Select throws and the exception is swallowed, leaving
            // only the create entry.
            try
            {
                string[] caseNames = Scour.ScourModelList.Select(a => a.Name).ToArray();
                scourCaseCombo.Items.AddRange(caseNames);
            }
            catch (Exception) { /* pass */}

            // This entry is always last, and the selection handler treats the last index as a
            // request to create a new case.
            scourCaseCombo.Items.Add("--Create New--");
        }
        /// <summary>
        /// Names are added in cList order, so combo index i matches cList[i]. The "--User
        /// Defined--" entry is kept last.
        /// </summary>
        private void PopulateHydraulicCases()
        {
            hydCasesCombo.Items.Clear();
            try
            {
                foreach (var item in cList)
                {
                    hydCasesCombo.Items.Add(item.Name);
                }
            }
            catch (Exception) { /* pass */}

            hydCasesCombo.Items.Add("--User Defined--");
        }
        private void PopulateXSections()
        {
            xSectionCombo.Items.Clear();

            // The combo is filled with each XList item's Date value.
            foreach (var item in XList)
            {
                xSectionCombo.Items.Add(item.Date);
            }
        }

        private void ClearAllScourCheckbox()
        {
            degradationCheck.Checked = false;
            abutmentCheck.Checked = false;
            contractionCheck.Checked = false;
            localPierCheck.Checked = false;
        }
        /// <summary>
        /// The cross-section combo is enabled only for the user-defined hydraulic case; a saved
        /// case dictates its own section.
        /// </summary>
        private void ToggleXSectionCombo(bool status)
        {
            xSectionCombo.Enabled = status;
        }

        /// <summary>
        /// Handles a scour case selection. The last entry prompts for a name and creates a new
        /// ScourModel; any other entry pushes that case's hydraulic case into hydCasesCombo.
        /// </summary>
        private void scourCaseCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectIdx = scourCaseCombo.SelectedIndex;
            int count = scourCaseCombo.Items.Count;
            // Programmatic resets to -1 below also re-enter this handler and stop here.
            if (selectIdx == -1) return;
            if (selectIdx == count - 1)
            {
                string caseName = Prompt.ShowDialog("Enter a name for the case", "Scour Case");

                // Prompt.ShowDialog returns null when the dialog is cancelled; the selection is
                // cleared so the create entry does not stay selected.
                if (caseName == null)
                {
                    scourCaseCombo.SelectedIndex = -1;
                    return;
                }
                else if (caseName.Trim() == string.Empty)
                {
                    MessageBox.Show("Please enter a valid case name");
                    scourCaseCombo.SelectedIndex = -1;
                    return;
                }

                // Each substructure item whose name contains "Pier" (a case-sensitive match) seeds
                // one LocalPierScour, with its width parsed from ColumnBottomWidth.
                List<SubstructureItem> items = Scour.SubstructureData.Where(a => a.Name.Contains("Pier")).ToList();
                List<LocalPierScour> List = new List<LocalPierScour>();

                for (int i = 0; i < items.Count; i++)
                {
                    List.Add(new LocalPierScour()
                    {
                        PierWidth = ParseToDouble(items[i].ColumnBottomWidth),
                        Pier = items[i].Name
                    });
                }

                if (Scour.ScourModelList == null) Scour.ScourModelList = new List<ScourModel>();
                Scour.ScourModelList.Add(new ScourModel()
                {
                    Name = caseName.Trim(),
                    LocalPierS = List
                });


                // Inserting before the create entry keeps combo and list indices aligned. For
                // example, with items A, B, Create (count 3), the model is appended at index 2,
                // the name is inserted at index 2, and index 4 - 2 = 2 is selected, which runs
                // this handler again through the else branch.
                scourCaseCombo.Items.Insert(count - 1, caseName);
                scourCaseCombo.SelectedIndex = scourCaseCombo.Items.Count - 2;

                // Runs after the selection change, so it saves the chart that is active once the
                // cascade has finished.
                ActiveChart.SaveScourCaseChart(caseName);
            }
            else
            {
                // Setting SelectedItem fires hydCasesCombo_SelectedIndexChanged, which selects the
                // case's cross-section in turn.
                string hyd = Scour.ScourModelList[selectIdx].HydCase;
                hydCasesCombo.SelectedItem = hyd;
            }
        }
        /// <summary>
        /// Handles a hydraulic case selection. The last entry (user defined) clears and unlocks the
        /// cross-section combo; any other entry records the case on the selected scour model and
        /// locks the combo to that case's section.
        /// </summary>
        private void hydCasesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectIdx = hydCasesCombo.SelectedIndex;
            int count = hydCasesCombo.Items.Count;
            if (selectIdx == -1) return;
            if (selectIdx == count - 1)
            {
                xSectionCombo.SelectedIndex = -1;
                ToggleXSectionCombo(true);
            }
            else
            {
                // The hydraulic case is stored only when a scour case is selected.
                if (scourCaseCombo.SelectedIndex != -1)
                    Scour.ScourModelList[scourCaseCombo.SelectedIndex].HydCase = hydCasesCombo.SelectedItem.ToString();
                // cList is indexed by the combo index, which is valid because
                // PopulateHydraulicCases adds names in cList order before the user-defined entry.
                string value = cList[selectIdx].XS;
                ToggleXSectionCombo(false);
                // Setting the selection fires xSectionCombo_SelectedIndexChanged even though the
                // combo was just disabled, and that handler switches ActiveChart.
                xSectionCombo.SelectedItem = value;
            }
        }
        private void xSectionCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectIdx = xSectionCombo.SelectedIndex;
            if (selectIdx == -1)
                return;
            // For a user-defined hydraulic case there is no stored chart, so ActiveChart is left
            // unchanged.
            if (hydCasesCombo.SelectedIndex == hydCasesCombo.Items.Count - 1)
                return;

            // CaseChartList is indexed with the hydraulic case index, so its order must match
            // cList.
            ActiveChart = CaseChartList[hydCasesCombo.SelectedIndex];
            // Invalidate queues a repaint that runs scourPanel_Paint with the new chart.
            scourPanelMain.Invalidate();
        }
        /// <summary>
        /// Validates the selections, copies the four checkbox states and the current chart into
        /// Scour, then opens FormSubScour modally and repaints the panel after it closes.
        /// </summary>
        private void scourSolveBtn_Click(object sender, EventArgs e)
        {
            Response response = IsScourFormValidToSolve();
            if (!response.IsValid)
            {
                MessageBox.Show(response.Message);
                return;
            }

            Scour.CheckStatus.IsAbutCheck = abutmentCheck.Checked;
            Scour.CheckStatus.IsContCheck = contractionCheck.Checked;
            Scour.CheckStatus.IsDegCheck = degradationCheck.Checked;
            Scour.CheckStatus.IsLocalCheck = localPierCheck.Checked;

            Scour.HydChart = ActiveChart;
            var scourClass = new FormSubScour(Scour);
            scourClass.ShowDialog();
            scourPanelMain.Invalidate();
        }
        /// <summary>
        /// Checks run in order and the first failure's message is returned: scour case, then
        /// hydraulic case, then cross-section, then at least one of the four scour types.
        /// </summary>
        private Response IsScourFormValidToSolve()
        {
            if (scourCaseCombo.SelectedIndex == -1)
                return new Response() { IsValid = false, Message = "Please select the scour case." };
            else if (hydCasesCombo.SelectedIndex == -1)
                return new Response() { IsValid = false, Message = "Please select the hydraulic case." };
            else if (xSectionCombo.SelectedIndex == -1)
                return new Response() { IsValid = false, Message = "Please select the cross-section." };
            else if (!abutmentCheck.Checked && !contractionCheck.Checked && !degradationCheck.Checked && !localPierCheck.Checked)
            {
                return new Response() { IsValid = false, Message = "Please check atleast 1 scour." };
            }

            return new Response() { IsValid = true, Message = "Success." };
        }
        /// <summary>
        /// Configures ActiveChart for scour display on every paint, then draws it. Any exception,
        /// including a null ActiveChart, is swallowed, so the panel stays blank instead of failing.
        /// </summary>
        private void scourPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Retrieve the graphics object.
                Graphics g = e.Graphics;
                ActiveChart.Panel = scourPanelMain;
                ActiveChart.IsRatingChartEnabled = false;
                ActiveChart.IsScour = true;
                ActiveChart.BuildChart(g, scourPanelMain);
            }
            catch (Exception) { /* pass */}
        }

        #region Read Methods
        /// <summary>
        /// Reads the hydraulics section. The _readLine field must already hold the "Number of
        /// Hydraulics Cases=N" line, and the lines that follow must match the order of
        /// WriteHydraulics.
        /// </summary>
        public void ReadHydraulicsCases(StreamReader sr)
        {
            string[] parameters = _readLine.Split('=');
            int caseCount = ParseToInteger(parameters[1]);

            // Consumes the line after the count (a blank line in written files) before the count
            // check, so even a zero count advances the reader by one line.
            _readLine = sr.ReadLine();
            if (caseCount <= 0) return;

            for (int i = 0; i < caseCount; i++)
            {
                HydraulicCases hItem = new HydraulicCases();

                // Skips the blank lines before each case, including the one left after the
                // previous case's Manning rows, so that _readLine lands on the Name line.
                do
                {
                    _readLine = sr.ReadLine();
                }
                while (_readLine == "");


                parameters = _readLine?.Split('=');
                hItem.Name = parameters?[1].Trim();

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.XS = parameters?[1].Trim();

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.Solve = parameters?[1].Trim();

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.Q = ParseToDouble(parameters?[1].Trim());

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.Wsel = ParseToDouble(parameters?[1].Trim());

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.ManningType = parameters?[1].Trim();

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.SingleManningValue = ParseToDouble(parameters?[1].Trim());

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.Slope = ParseToDouble(parameters?[1].Trim());

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.Overbanks = parameters?[1].Trim();

                // Overbank lines exist only for these Overbanks values, under the same conditions
                // WriteHydraulics uses; any other value means no overbank lines are read.
                if (hItem.Overbanks == "Left" || hItem.Overbanks == "Both")
                {
                    _readLine = sr.ReadLine();
                    parameters = _readLine?.Split('=');
                    string[] lParams = parameters?[1]?.Split(',');
                    // The overbank values are comma-separated and parsed in the invariant culture,
                    // matching the writer, so a culture whose decimal separator is a comma does
                    // not break the split.
                    hItem.LeftOverbank.BegSta = ParseToDouble(lParams?[0].Trim(), CultureInfo.InvariantCulture);
                    hItem.LeftOverbank.EndSta = ParseToDouble(lParams?[1].Trim(), CultureInfo.InvariantCulture);
                    hItem.LeftOverbank.EndElev = ParseToDouble(lParams?[2].Trim(), CultureInfo.InvariantCulture);
                }


                if (hItem.Overbanks == "Right" || hItem.Overbanks == "Both")
                {
                    _readLine = sr.ReadLine();
                    parameters = _readLine?.Split('=');
                    string[] rParams = parameters?[1]?.Split(',');
                    hItem.RightOverbank.BegSta = ParseToDouble(rParams?[0].Trim(), CultureInfo.InvariantCulture);
                    hItem.RightOverbank.EndSta = ParseToDouble(rParams?[1].Trim(), CultureInfo.InvariantCulture);
                    hItem.RightOverbank.EndElev = ParseToDouble(rParams?[2].Trim(), CultureInfo.InvariantCulture);
                }



                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.Normalization = ParseToDouble(parameters?[1].Trim());

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.BackWater = ParseToDouble(parameters?[1].Trim());

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                hItem.XsSplit = ParseToInteger(parameters?[1].Trim());
                // Discards the blank line that WriteHydraulics puts before the Manning count.
                _readLine = sr.ReadLine();

                _readLine = sr.ReadLine();
                parameters = _readLine?.Split('=');
                int count = ParseToInteger(parameters?[1]);
                // Discards the "BegSta, EndSta, ..." column header line.
                _readLine = sr.ReadLine();



                hItem.MultipleManningValue = new List<Manning>();

                for (int j = 0; j < count; j++)
                {
                    _readLine = sr.ReadLine();
                    // Each row starts with a tab and uses ", " separators; Trim removes both
                    // before parsing.
                    parameters = _readLine?.Split(',');

                    Manning manning = new Manning();
                    manning.BegSta = ParseToDouble(parameters?[0]?.Trim(), CultureInfo.InvariantCulture);
                    manning.EndSta = ParseToDouble(parameters?[1]?.Trim(), CultureInfo.InvariantCulture);
                    manning.BegEl = ParseToDouble(parameters?[2]?.Trim(), CultureInfo.InvariantCulture);
                    manning.EndEl = ParseToDouble(parameters?[3]?.Trim(), CultureInfo.InvariantCulture);
                    manning.P = ParseToDouble(parameters?[4]?.Trim(), CultureInfo.InvariantCulture);
                    manning.Value = ParseToDouble(parameters?[5]?.Trim(), CultureInfo.InvariantCulture);
                    // Roughness is stored as the integer from Color.ToArgb, so FromArgb restores
                    // the same colour.
                    manning.Roughness = Color.FromArgb(ParseToInteger(parameters?[6]?.Trim()));
                    hItem.MultipleManningValue.Add(manning);
                }

                cList.Add(hItem);
            }
            // Runs once, after every case has been added to cList.
            CreateCaseChartListForReport();
        }
        #endregion
        #region Write Methods
        /// <summary>
        /// Values other than the slope are rounded to 3 decimals when saved, so a case reloaded from file can differ
        /// slightly from the one that was in memory. For example, 0.0004 is written as 0.
        /// </summary>
        private void WriteHydraulics(TextWriter sw)
        {
            sw.WriteLine("#HYDRAULICS DATA#");
            sw.WriteLine("Number of Hydraulics Cases=" + cList.Count);
            sw.WriteLine("");

            foreach (var hItem in cList)
            {
                sw.WriteLine("Name=" + hItem.Name);
                sw.WriteLine("XS=" + hItem.XS);
                sw.WriteLine("Solve=" + hItem.Solve);
                // Single values use the current culture's ToString and are read back with
                // ParseToDouble; the comma-separated lines below are written and read in the
                // invariant culture.
                sw.WriteLine("Q=" + RoundToNDecimalPlace(hItem.Q, 3).ToString());
                // Example: a WSEL of 123.45678 is written as 123.457.
                sw.WriteLine("WSEL=" + RoundToNDecimalPlace(hItem.Wsel, 3).ToString());

                sw.WriteLine("Manning Type=" + hItem.ManningType);
                sw.WriteLine("Manning Value=" + RoundToNDecimalPlace(hItem.SingleManningValue, 3).ToString());

                sw.WriteLine("Slope=" + hItem.Slope.ToString());
                sw.WriteLine("Overbanks=" + hItem.Overbanks);

                if (hItem.Overbanks == "Left" || hItem.Overbanks == "Both")
                {
                    // These lines use "," with no spaces, while Manning rows use ", "; the reader
                    // trims each piece, so both forms parse.
                    sw.WriteLine("Left Overbank="
                        + RoundToNDecimalPlace(hItem.LeftOverbank.BegSta, 3).ToString(CultureInfo.InvariantCulture) + ","
                        + RoundToNDecimalPlace(hItem.LeftOverbank.EndSta, 3).ToString(CultureInfo.InvariantCulture) + ","
                        + RoundToNDecimalPlace(hItem.LeftOverbank.EndElev, 3).ToString(CultureInfo.InvariantCulture));
                }
                if (hItem.Overbanks == "Right" || hItem.Overbanks == "Both")
                {
                    sw.WriteLine("Right Overbank="
                        + RoundToNDecimalPlace(hItem.RightOverbank.BegSta, 3).ToString(CultureInfo.InvariantCulture) + ","
                        + RoundToNDecimalPlace(hItem.RightOverbank.EndSta, 3).ToString(CultureInfo.InvariantCulture) + ","
                        + RoundToNDecimalPlace(hItem.RightOverbank.EndElev, 3).ToString(CultureInfo.InvariantCulture));
                }

                sw.WriteLine("Normalization Angle=" + RoundToNDecimalPlace(hItem.Normalization, 3).ToString());
                sw.WriteLine("BackWater=" + RoundToNDecimalPlace(hItem.BackWater, 3).ToString());
                sw.WriteLine("XS Split=" + hItem.XsSplit);

                sw.WriteLine("");
                sw.WriteLine("Number of Manning values=" + hItem.MultipleManningValue.Count);
                sw.WriteLine("\tBegSta, EndSta, BegEl, EndEl, P, Value, Roughness");

                foreach (var item in hItem?.MultipleManningValue)
                {
                    sw.WriteLine("\t"
                        + RoundToNDecimalPlace(item.BegSta, 3).ToString(CultureInfo.InvariantCulture) + ", "
                        + RoundToNDecimalPlace(item.EndSta, 3).ToString(CultureInfo.InvariantCulture) + ", "
                        + RoundToNDecimalPlace(item.BegEl, 3).ToString(CultureInfo.InvariantCulture) + ", "
                        + RoundToNDecimalPlace(item.EndEl, 3).ToString(CultureInfo.InvariantCulture) + ", "
                        + RoundToNDecimalPlace(item.P, 3).ToString(CultureInfo.InvariantCulture) + ", "
                        + RoundToNDecimalPlace(item.Value, 3).ToString(CultureInfo.InvariantCulture) + ", "
                        + item.Roughness.ToArgb().ToString());
                }
                // This blank line ends the case and is skipped by the loop at the start of the
                // next ReadHydraulicsCases iteration.
                sw.WriteLine("");
            }

            sw.WriteLine("");
            return;
        }
        #endregion

        #region Load and Clear methods
        /// <summary>
        /// Refills the hydraulics controls. With no cross-sections it stops after clearing;
        /// otherwise it lists section names, inserts the case names and restores the selected case.
        /// </summary>
        public void LoadHydraulics()
        {
            ClearHydraulicControls();

            if (XList.Count() != 0)
            {
                // The chart is created only when none exists, so an existing ActiveChart and its
                // sections are reused.
                if (ActiveChart == null)
                {
                    ActiveChart = new Chart(this);
                    ActiveChart.CreateInterSections();
                }

                var list = ActiveChart.XSectionList.Select(d => d.Name).ToList();
                foreach (var item in list)
                {
                    XSHydraulicsCombo.Items.Add(item);
                }
            }
            else { return; }


            if (cList.Count == 0)
            {
                chartHydraulicsCombo.SelectedIndex = -1;
            }
            else
            {
                foreach (var item in cList)
                {
                    // Inserting at Count - 1 keeps "--Create New--" last. For example, with two
                    // cases the list becomes case1, case2, --Create New--.
                    chartHydraulicsCombo.Items.Insert(chartHydraulicsCombo.Items.Count - 1, item.Name);
                }

                chartHydraulicsCombo.SelectedIndex = SelectedCaseIndex;
            }

            // DoubleBuffered is a protected Control property, so it is set through reflection to
            // reduce flicker on repaint. The early return above skips this step when there are no
            // cross-sections.
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, hydraulicsPanel, new object[] { true });

        }
        /// <summary>
        /// Clears every hydraulics input and leaves only the "--Create New--" entry, which
        /// LoadHydraulics then inserts the case names in front of.
        /// </summary>
        public void ClearHydraulicControls()
        {
            chartHydraulicsCombo.Items.Clear();
            chartHydraulicsCombo.Items.Add("--Create New--");
            XSHydraulicsCombo.Items.Clear();
            flowRateTextBox.Text = string.Empty;
            wselTextBox.Text = string.Empty;
            manningsTextBox.Text = string.Empty;
            slopeTextBox.Text = string.Empty;
            normalizationTextBox.Text = string.Empty;
            backWaterTextBox.Text = string.Empty;
            xsSlices.Value = 1;
        }
        #endregion

        /// <summary>
        /// Re-solves the current case. Solving and the synchronous Refresh happen before the
        /// control values are stored in the list and before the chart is saved under the selected
        /// case name.
        /// </summary>
        private void RecalculateHydraulics()
        {
            // Nothing runs unless the form validates and a solve mode is selected.
            if (!IsFormValidToSolve()) return;
            int select = solveHydraulicsCombo.SelectedIndex;
            if (select == -1) return;

            ActiveChart.CreateSolidEarth();
            Solve();
            hydraulicsPanel.Refresh();
            AssignControlsDataToList();
            RefreshOutputValues();
            ActiveChart.SaveCaseChart(chartHydraulicsCombo.SelectedItem.ToString());
        }
        #region Assign Controls Data to List

        /// <summary>
        /// Unchecks the velocity, discharge and stress checkboxes.
        /// </summary>
        private void ClearAllSlicedCheckbox()
        {
            velocityCheckbox.Checked = false;
            dischargeCheckbox.Checked = false;
            stressCheckbox.Checked = false;
        }

        #endregion

    }
}

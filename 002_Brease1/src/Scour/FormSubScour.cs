/*
 * The scour Solve window. It lists the local pier records of a scour case in a grid, one row per
 * pier, with their inputs (editable) and results. Solve reads the grid back into the records and
 * works each pier's scour depth and elevation with ScourCalculations into its Result, so the
 * project file and the report keep them; Risk Estimate opens ScourRiskEstimate for the chosen pier.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Brease1.Scour
{
    /// <summary>
    /// The window edits the records of Case in place: Solve writes every editable cell straight
    /// into the LocalPierScour objects the project holds, so nothing is copied back on OK.
    /// </summary>
    public class FormSubScour : Form
    {
        /// <summary>
        /// One grid column: its heading, how it shows a pier's value and, unless read-only, how
        /// it writes the cell text back. Items holds the choices of an enum column.
        /// </summary>
        private class Field
        {
            /// <summary>
            /// Column heading text.
            /// </summary>
            public string Head;
            /// <summary>
            /// The value put into the cell: a description string for enum columns, a bool for the
            /// check column, else a number.
            /// </summary>
            public Func<LocalPierScour, object> Get;
            /// <summary>
            /// A null Set makes the column read-only in InitializeComponent and makes Solve skip
            /// that cell.
            /// </summary>
            public Action<LocalPierScour, string> Set;
            /// <summary>
            /// When not null, the column is a combo box column listing these descriptions.
            /// </summary>
            public List<string> Items;
            /// <summary>
            /// Marks a check box column; its Set compares the text with bool.TrueString because
            /// Solve turns the cell's bool into "True" or "False" through Convert.ToString.
            /// </summary>
            public bool Check;
        }

        private readonly ScourData Data;
        private readonly List<Field> Fields;
        /// <summary>
        /// Chosen through caseCombo_SelectedIndexChanged; FillGrid, Solve and the risk button all
        /// work on it.
        /// </summary>
        private ScourModel Case;
        /// <summary>
        /// Passed to SolvePier, where "English" selects g = 32.2 and Ku = 11.17 and any other text
        /// selects g = 9.81 and Ku = 6.19.
        /// </summary>
        private string UnitSystem;

        private ComboBox caseCombo;
        private DataGridView pierGrid;
        private Button solveBtn;
        private Button riskBtn;
        private Button okBtn;
        private Button closeBtn;

        public FormSubScour(ScourData data)
        {
            Data = data;
            // Falls back to "English" when the chart, its Brease or its unit system is null.
            UnitSystem = data.HydChart?.Brease?.UnitSystem ?? "English";
            // The position of each Field is both its grid column and the cell index Solve reads
            // back, so reordering this list moves columns and writes together.
            Fields = new List<Field>
            {
                Out("Pier", p => p.Pier),
                Out("Scour Depth", p => ScourCalculations.RoundTo(p.Result.ScourDepth, 2)),
                Out("Scour Elevation", p => ScourCalculations.RoundTo(p.Result.ScourElevation, 2)),
                Choice<PierType>("Pier Type", p => p.Type, (p, i) => p.Type = (PierType)i),
                Choice<PierShape>("Pier Shape (K1)", p => p.K1, (p, i) => p.K1 = (PierShape)i),
                Num("Hydraulic Skew", p => p.Skew, (p, v) => p.Skew = v),
                Num("Number of Columns", p => p.NumColumns, (p, v) => p.NumColumns = (int)v),
                Num("Column Spacing", p => p.ColumnSpacing, (p, v) => p.ColumnSpacing = v),
                Num("Pier Length", p => p.PierLength, (p, v) => p.PierLength = v),
                Num("Pier Width", p => p.PierWidth, (p, v) => p.PierWidth = v),
                Choice<BedForms>("Bed Forms (K3)", p => p.K3, (p, i) => p.K3 = (BedForms)i),
                Choice<BedElevation>("Bed Elevation Type", p => p.ElevationType, (p, i) => p.ElevationType = (BedElevation)i),
                Num("Bed Elevation", p => p.Elevation, (p, v) => p.Elevation = v),
                Num("Flow Depth", p => p.FlowDepth, (p, v) => p.FlowDepth = v),
                Num("Velocity", p => p.Velocity, (p, v) => p.Velocity = v),
                Num("Median Diameter (D50)", p => p.MedianD, (p, v) => p.MedianD = v),
                new Field { Head = "Has Debris", Check = true, Get = p => p.DebrisData.HasDebris, Set = (p, s) => p.DebrisData.HasDebris = s == bool.TrueString },
                Choice<DebrisShape>("Debris Shape", p => p.DebrisData.Shape, (p, i) => p.DebrisData.Shape = (DebrisShape)i),
                Num("Debris Height", p => p.DebrisData.Height, (p, v) => p.DebrisData.Height = v),
                Num("Debris Width", p => p.DebrisData.Width, (p, v) => p.DebrisData.Width = v),
                Out("K2", p => ScourCalculations.RoundTo(p.K2, 3)),
                Out("Kw", p => ScourCalculations.RoundTo(p.Kw, 3)),
                Out("Froude", p => ScourCalculations.RoundTo(p.Extra.Froude, 3)),
            };
            // InitializeComponent builds the columns from Fields, so Fields must be filled first;
            // it also hooks SelectedIndexChanged, so setting SelectedIndex below fills the grid.
            InitializeComponent();

            // The case shown first is the one whose name or hydraulic case the chart carries.
            caseCombo.Items.AddRange(Data.ScourModelList.Select(a => a.Name).ToArray());
            string chartName = Data.HydChart?.Text;
            int index = Data.ScourModelList.FindIndex(a => a.Name == chartName);
            if (index == -1)
                index = Data.ScourModelList.FindIndex(a => a.HydCase == chartName);
            // When neither the name nor the hydraulic case matches the chart, the first case is
            // shown.
            caseCombo.SelectedIndex = Math.Max(index, 0);
        }

        /// <summary>
        /// With no Set, the column is read-only and never written back.
        /// </summary>
        private static Field Out(string head, Func<LocalPierScour, object> get)
        {
            return new Field { Head = head, Get = get };
        }

        private static Field Num(string head, Func<LocalPierScour, double> get, Action<LocalPierScour, double> set)
        {
            return new Field { Head = head, Get = p => get(p), Set = (p, s) => set(p, ScourCalculations.ToDouble(s)) };
        }

        /// <summary>
        /// An enum column shows the descriptions; the enums run 0, 1, 2, ... so a description's
        /// position is its value.
        /// </summary>
        private static Field Choice<T>(string head, Func<LocalPierScour, Enum> get, Action<LocalPierScour, int> set)
        {
            List<string> items = EnumExtensions.GetEnumDescription<T>();
            // The combo cell holds the description itself, so Set turns the chosen text back into
            // its position with IndexOf.
            return new Field { Head = head, Items = items, Get = p => get(p).GetDescription(), Set = (p, s) => set(p, items.IndexOf(s)) };
        }

        /// <summary>
        /// Works one pier the way the scour risk estimate does for each trial: the debris
        /// effective width, K2 (no skew for a single round pier), the Froude number, the pier
        /// equation, 1.2 times for skewed multiple columns spaced five widths or more, then the
        /// wide pier factor Kw where y/a < 0.8, a/D50 > 50 and Fr < 1.
        /// </summary>
        private static void SolvePier(LocalPier p, string unit)
        {
            // a is the width used by K2, the pier equation, the column spacing test and y/a, so
            // debris changes every one of them.
            double a = p.PierWidth;
            if (p.DebrisData.HasDebris)
            {
                // The shape's value serves as Kd; for example Kd 0.79, H 2, W 10, y 8 and a 3 give
                // (15.8 + 6.42 × 3) / 8 ≈ 4.38.
                a = ScourCalculations.EffectivePierWidthDebris(p.DebrisData.Shape.GetValue(), p.DebrisData.Height, p.DebrisData.Width, p.FlowDepth, p.PierWidth);
                p.DebrisData.EffectivePierWidth = a;
            }

            // A zero skew makes K2 = (cos 0 + r sin 0)^0.65 = 1.
            double skew = (p.Type == PierType.Single && p.K1 == PierShape.Round) ? 0 : p.Skew;
            p.K2 = ScourCalculations.CalculateK2(p.PierLength, a, skew);
            double fr = ScourCalculations.CalculateFroude(p.Velocity, unit, p.FlowDepth);
            double ys = ScourCalculations.CalculateScourDepth(a, p.K1.GetValue(), p.K2, p.K3.GetValue(), p.FlowDepth, fr);
            // The 1.2 factor needs multiple columns, no debris, spacing of at least 5a and a
            // nonzero skew; with a = 2 the spacing must be 10 or more.
            if (p.Type == PierType.Multiple && !p.DebrisData.HasDebris && p.ColumnSpacing >= 5 * a && skew != 0)
                ys *= 1.20;

            // Critical velocity Vc = Ku y^(1/6) D50^(1/3) sets which wide pier factor applies.
            double ya = p.FlowDepth / a;
            p.Extra.Froude = fr;
            // For example y = 9 ft and D50 = 0.01 ft give Vc ≈ 11.17 × 1.442 × 0.2154 ≈ 3.47 ft/s.
            p.Extra.CriticalVelocity = (unit == "English" ? 11.17 : 6.19) * Math.Pow(p.FlowDepth, 1.0 / 6.0) * Math.Pow(p.MedianD, 1.0 / 3.0);
            p.Extra.HasWidePier = ya < 0.8 && a / p.MedianD > 50 && fr < 1;
            // Kw is 1 unless every wide pier condition holds; below Vc the first formula applies,
            // at or above it the second.
            if (!p.Extra.HasWidePier)
                p.Kw = 1;
            else if (p.Velocity / p.Extra.CriticalVelocity < 1)
                p.Kw = 2.58 * Math.Pow(ya, 0.34) * Math.Pow(fr, 0.65);
            else
                p.Kw = Math.Pow(ya, 0.13) * Math.Pow(fr, 0.25);
            // Kw scales ys after the multiple column factor, so both factors compound.
            ys *= p.Kw;

            p.Extra.LocalElevation = p.Elevation;
            p.Result.ScourDepth = ys;
            // Depth and elevation are stored unrounded; the grid rounds them to two places only
            // for display.
            p.Result.ScourElevation = p.Elevation - ys;
        }

        private void FillGrid()
        {
            // Rows are rebuilt in list order, so row i is always pier i, which Solve and the risk
            // button rely on.
            pierGrid.Rows.Clear();
            foreach (LocalPierScour pier in Case.LocalPierS)
                pierGrid.Rows.Add(Fields.Select(f => f.Get(pier)).ToArray());
        }

        /// <summary>
        /// Reads the grid into the case's piers, solves each and shows the results.
        /// </summary>
        private void Solve()
        {
            // Commits the cell being edited so that its text is in Cells[j].Value before it is
            // read.
            pierGrid.EndEdit();
            for (int i = 0; i < Case.LocalPierS.Count; i++)
            {
                for (int j = 0; j < Fields.Count; j++)
                    Fields[j].Set?.Invoke(Case.LocalPierS[i], Convert.ToString(pierGrid.Rows[i].Cells[j].Value));
                SolvePier(Case.LocalPierS[i], UnitSystem);
            }
            // Refilling shows the new results and the rounded outputs.
            FillGrid();
        }

        private void caseCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edits in the previous case that were not solved are dropped, since only Solve writes
            // the grid back.
            Case = Data.ScourModelList[caseCombo.SelectedIndex];
            FillGrid();
        }

        private void solveBtn_Click(object sender, EventArgs e)
        {
            Solve();
        }

        private void riskBtn_Click(object sender, EventArgs e)
        {
            if (pierGrid.CurrentRow == null)
            {
                MessageBox.Show("Please select a pier.");
                return;
            }
            // The row index is taken before Solve, because FillGrid clears the rows and resets the
            // current row.
            int pier = pierGrid.CurrentRow.Index;
            // Solving first hands the risk estimate the inputs as they now stand in the grid.
            Solve();
            LocalPierData piers = new LocalPierData();
            piers.AddRange(Case.LocalPierS);
            new ScourRiskEstimate(piers, pier).ShowDialog(this);
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // Close only cancels, so on that path grid edits never reach the records.
            Solve();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A column with Items becomes a combo box, one with Check a check box, and any other a
        /// text box; read-only columns get the control background.
        /// </summary>
        private void InitializeComponent()
        {
            Label caseLabel = new Label { Text = "Scour Case", Location = new Point(12, 15), AutoSize = true };
            caseCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 12), Width = 200 };
            pierGrid = new DataGridView
            {
                Location = new Point(12, 45),
                Size = new Size(960, 260),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
            };
            foreach (Field f in Fields)
            {
                DataGridViewColumn column;
                if (f.Items != null)
                {
                    var combo = new DataGridViewComboBoxColumn();
                    combo.Items.AddRange(f.Items.ToArray());
                    column = combo;
                }
                else if (f.Check)
                    column = new DataGridViewCheckBoxColumn();
                else
                    column = new DataGridViewTextBoxColumn();
                column.HeaderText = f.Head;
                column.ReadOnly = f.Set == null;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (column.ReadOnly)
                    column.DefaultCellStyle.BackColor = SystemColors.Control;
                pierGrid.Columns.Add(column);
            }

            solveBtn = new Button { Text = "Solve", Location = new Point(12, 315), Width = 90 };
            riskBtn = new Button { Text = "Risk Estimate", Location = new Point(110, 315), Width = 110 };
            okBtn = new Button { Text = "OK", Location = new Point(800, 315), Width = 80 };
            closeBtn = new Button { Text = "Close", Location = new Point(892, 315), Width = 80, DialogResult = DialogResult.Cancel };
            foreach (Button b in new[] { solveBtn, riskBtn, okBtn, closeBtn })
                b.Anchor = AnchorStyles.Bottom | (b == okBtn || b == closeBtn ? AnchorStyles.Right : AnchorStyles.Left);

            caseCombo.SelectedIndexChanged += caseCombo_SelectedIndexChanged;
            solveBtn.Click += solveBtn_Click;
            riskBtn.Click += riskBtn_Click;
            okBtn.Click += okBtn_Click;

            ClientSize = new Size(984, 350);
            Controls.AddRange(new Control[] { caseLabel, caseCombo, pierGrid, solveBtn, riskBtn, okBtn, closeBtn });
            CancelButton = closeBtn;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Local Pier Scour";
        }
    }
}

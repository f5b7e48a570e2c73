/*
 * Lets a user build a boring log as grid rows of top elevation, bottom elevation and material key,
 * checks edits as they are made, and paints a scaled column preview from whichever rows currently
 * parse. The constructor loads the material catalog, builds the three grid columns, binds the
 * material drop-down and hooks grid events in that order, because binding looks up the Material
 * column by name. Every paint rereads the grid through ReadLayersFromGrid, so the grid, not a
 * cached list, is what the preview shows. Saving turns the grid into a LotbLog, appends it to the
 * shared project list and renumbers from the highest saved LOTB number. Picking a saved entry from
 * the drop-down loads it back into the grid.
 */
using Fenvafen.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormLOTB : Form
    {
        /// <summary>
        /// Only NewLotb and LoadLotbToUi assign this; saving builds a separate LotbLog and leaves
        /// it unchanged.
        /// </summary>
        public LotbLog CurrentLotb => _currentLotb;
        public string Station { get; set; }
        /// <summary>
        /// Chains with an empty list, so the form then works on a list of its own.
        /// </summary>
        public FormLOTB()
            : this(new List<LotbLog>()) { }

        private int _pendingBotRow = -1;
        private string _pendingBotText = null;
        /// <summary>
        /// Rectangles of labels already drawn in the current paint, in layer order; later labels
        /// are pushed down when they would overlap one of these.
        /// </summary>
        private readonly List<Rectangle> _labelRects = new List<Rectangle>();
        /// <summary>
        /// Keyed by row index, so the whole cache is dropped whenever rows are removed and indices
        /// shift.
        /// </summary>
        private readonly Dictionary<int, string> _lastBotTextByRow = new Dictionary<int, string>(); // keeps track of last committed BotElev per source row

        private LotbLog _currentLotb = new LotbLog();
        /// <summary>
        /// Number used in the next saved name; recomputed from the saved names before and after
        /// each save.
        /// </summary>
        private int _lotbCounter = 1;

        // class-level layer model
        private class Layer
        {
            /// <summary>
            /// Top and Bot hold values as parsed from the grid, with no check that Top is above
            /// Bot; the painter swaps the y values when they come out reversed.
            /// </summary>
            public float Top;
            public float Bot;
            public string Material;
        }

        // material entry shown in the Material drop-down
        public class MaterialItem
        {
            public string Code { get; }
            public string Description { get; }
            public Image Pattern { get; }

            /// <summary>
            /// Code "A" with description "Fill" gives "A – Fill"; a blank code shows the
            /// description alone.
            /// </summary>
            public string Display => string.IsNullOrWhiteSpace(Code) ? Description : Code + " – " + Description;
            /// <summary>
            /// Used as the combo ValueMember, so grid Material cells and saved MaterialKey values
            /// hold this; with a blank code it falls back to the description.
            /// </summary>
            public string Key => string.IsNullOrWhiteSpace(Code) ? Description : Code;

            public MaterialItem(string code, string description, Image pattern)
            {
                // Nulls become empty strings so Display and Key never see null.
                Code = code ?? "";
                Description = description ?? "";
                Pattern = pattern;
            }

            /// <summary>
            /// Lets the item read as its Display text wherever it is formatted without a
            /// DisplayMember.
            /// </summary>
            public override string ToString() => Display;
        }


        /// <summary>
        /// A null list is replaced by a new one; otherwise saves are added to the caller's own list
        /// instance, so the caller sees them.
        /// </summary>
        public FormLOTB(List<LotbLog> projectLotbs)
        {
            InitializeComponent();
            // Loaded before BindMaterialColumn reads LotbMaterialCatalog.Materials as the
            // drop-down source.
            LotbMaterialCatalog.Load(System.IO.Path.Combine(Application.StartupPath, "LOTB Images"));

            _projectLotbs = projectLotbs ?? new List<LotbLog>();

            InitializeLayerGrid();
            BindMaterialColumn();
            HookGridEvents();

            // Binds the saved logs with nothing selected, so no log loads on open.
            RefreshSavedLotbDropdown();
        }

        private void InitializeLayerGrid()
        {
            gridLayers.AutoGenerateColumns = false;
            // With the grid's own new row off, blank rows are added explicitly here, after a
            // Bottom edit and on load, and the row.IsNewRow skips elsewhere never match.
            gridLayers.AllowUserToAddRows = false;   // <-- CRITICAL
            gridLayers.Columns.Clear();

            // Create columns explicitly first
            var colTop = new DataGridViewTextBoxColumn
            {
                Name = "TopElev",
                HeaderText = "Top Elevation",
                Width = 80
            };

            var colBot = new DataGridViewTextBoxColumn
            {
                Name = "BotElev",
                HeaderText = "Bottom Elevation",
                Width = 80
            };

            var colMat = new DataGridViewComboBoxColumn
            {
                Name = "Material",
                HeaderText = "Material",
                Width = 300
            };

            gridLayers.Columns.Add(colTop);
            gridLayers.Columns.Add(colBot);
            gridLayers.Columns.Add(colMat);

            // Alignment + header alignment
            gridLayers.Columns["TopElev"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            gridLayers.Columns["BotElev"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            gridLayers.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Explicit value types
            gridLayers.Columns["TopElev"].ValueType = typeof(string);
            // Both elevation columns keep text exactly as typed; readers and validators parse it
            // on every use.
            gridLayers.Columns["BotElev"].ValueType = typeof(string);

            gridLayers.Rows.Clear();
            // Gives the user a row to type into, since the grid won't add one itself.
            gridLayers.Rows.Add(); // blank row for typing
        }


        private static Bitmap MakePlaceholderTile()
        {
            var bmp = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Width and height 15 put the border on the last pixel row and column of the 16x16
                // bitmap; 16 would fall outside it.
                g.DrawRectangle(Pens.Black, 0, 0, 15, 15);
                g.DrawLine(Pens.Black, 0, 0, 15, 15);
            }
            return bmp;
        }

        private void BindMaterialColumn()
        {
            var col = (DataGridViewComboBoxColumn)gridLayers.Columns["Material"];
            // The cell Value becomes the item's Key string, which ReadLayersFromGrid,
            // GetMaterialDisplay and saving all treat as the material key. A value not in this
            // list raises DataError, which the empty handler below ignores.
            col.DataSource = LotbMaterialCatalog.Materials;
            col.DisplayMember = "Display";
            col.ValueMember = "Key";
        }

        private void HookGridEvents()
        {
            // A combo change reaches here only once committed, which is why the dirty-state
            // handler below commits combo edits at once.
            gridLayers.CellValueChanged += (_, __) => panelPreview.Invalidate();
            // RowsRemoved has two handlers: this repaint and GridLayers_RowsRemoved, which clears
            // the bottom-elevation cache.
            gridLayers.RowsRemoved += (_, __) => panelPreview.Invalidate();

            // drive preview from Station box too
            txtStation.TextChanged += (_, __) =>
            {
                // Only a parsable station repaints; a partly typed "85+" splits into "85" and "",
                // fails to parse and is ignored.
                if (TryParseStation(txtStation.Text, out double _))
                    panelPreview.Invalidate();
            };

            // Commit combo edits immediately so the drop-down actually sticks.
            gridLayers.CurrentCellDirtyStateChanged += (_, __) =>
            {
                // Only combo cells commit on each change; text cells stay in edit until the user
                // leaves them, so CellValidating still sees their pending text.
                if (!gridLayers.IsCurrentCellDirty) return;
                if (gridLayers.CurrentCell is DataGridViewComboBoxCell)
                    gridLayers.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };

            // Swallow data errors instead of throwing
            gridLayers.DataError += (_, __) => { };

            // Bottom elevation validation and next-row Top cloning
            gridLayers.CellValidating += GridLayers_CellValidating;
            gridLayers.RowsRemoved += GridLayers_RowsRemoved;
        }

        /// <summary>
        /// Read rows ? Layers each time, so manual edits in the grid are respected.
        /// </summary>
        private List<Layer> ReadLayersFromGrid()
        {
            // Rows with any missing, blank or non-numeric cell are skipped without a message, so a
            // half-typed row drops out of the preview; unlike BuildLotbFromUi, nothing here checks
            // that Bot is below Top.
            var layers = new List<Layer>();

            foreach (DataGridViewRow row in gridLayers.Rows)
            {
                if (row.IsNewRow)
                    continue;

                var topObj = row.Cells["TopElev"].Value;
                var botObj = row.Cells["BotElev"].Value;
                var matObj = row.Cells["Material"].Value;

                if (topObj == null || botObj == null || matObj == null)
                    continue;

                // float.TryParse follows the current culture, so the decimal separator is the
                // user's locale one.
                if (!float.TryParse(topObj.ToString(), out float top))
                    continue;
                if (!float.TryParse(botObj.ToString(), out float bot))
                    continue;

                string matKey = matObj.ToString();
                if (string.IsNullOrWhiteSpace(matKey))
                    continue;

                layers.Add(new Layer
                {
                    Top = top,
                    Bot = bot,
                    Material = matKey
                });
            }

            // Always sort by Top DESC so numbering is deterministic
            layers.Sort((a, b) => b.Top.CompareTo(a.Top));
            // Rows entered with tops 140, 150, 145 come back as 150, 145, 140, which is also the
            // order their labels are placed in the preview.
            return layers;
        }


        private Image GetMaterialImage(string materialKey)
        {
            if (string.IsNullOrWhiteSpace(materialKey)) return null;
            return LotbMaterialCatalog.GetImage(materialKey); // full soil image
        }

        private TextureBrush GetSoilBrush(string materialKey)
        {
            if (string.IsNullOrWhiteSpace(materialKey)) return null;
            // Null only for a blank key here; when the catalog also returns null, the painter
            // falls back to a light gray fill.
            var brush = LotbMaterialCatalog.GetBrush(materialKey);
            return brush;
        }

        private Image GetTileImage(string materialKey)
        {
            if (string.IsNullOrWhiteSpace(materialKey)) return null;
            return LotbMaterialCatalog.GetImage(materialKey);
        }

        private Bitmap MakeFallbackTile()
        {
            // simple 16x16 white tile with thin border and a diagonal (fallback only)
            var bmp = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 0, 0, 15, 15);
                // The diagonal runs from bottom-left to top-right, the reverse of
                // MakePlaceholderTile's.
                g.DrawLine(Pens.Black, 0, 15, 15, 0);
            }
            return bmp;
        }

        private void panelPreview_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(panelPreview.BackColor);
            g.SmoothingMode = SmoothingMode.None;
            // Nearest-neighbor sampling with a half-pixel offset keeps pattern pixels and 1-pixel
            // outlines from being blended at band edges.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;

            var layers = ReadLayersFromGrid();
            if (layers == null || layers.Count == 0)
            {
                DrawEmptyPreview(g);
                return;
            }

            // Layers 150–140 and 140–128 give topElev 150 and botElev 128, a 22 ft span.
            float topElev = layers.Max(l => l.Top);
            float botElev = layers.Min(l => l.Bot);

            // Covers a zero or negative span, such as a single row with top 100 and bottom 100,
            // which would divide by zero in elevToY.
            if (topElev <= botElev)
            {
                DrawEmptyPreview(g);
                return;
            }

            var panel = panelPreview.ClientRectangle;
            // The 45 px left margin leaves room for the tick marks and elevation numbers drawn
            // left of the tube.
            int leftMargin = 45;
            int topMargin = 15;
            int bottomMargin = 15;
            int logWidth = 50;

            // Height is held to at least 10 px so a very small panel still gets a tube.
            var logRect = new Rectangle(
                leftMargin,
                topMargin,
                logWidth,
                Math.Max(10, panel.Height - topMargin - bottomMargin)
            );

            var clip = panel;

            g.DrawRectangle(Pens.Black, logRect);

            // Linear map with topElev at the tube's top edge and botElev at its bottom; for a 376
            // px tube starting at y 15 with span 150 to 128, elevation 139 maps to 15 + 11 × 376 /
            // 22 = 203.
            Func<float, float> elevToY =
                elev => logRect.Top + (topElev - elev) * logRect.Height / (topElev - botElev);

            float x = logRect.Left;
            float y = logRect.Top;

            _labelRects.Clear();
            foreach (var layer in layers)
            {

                float y1 = elevToY(layer.Top);
                float y2 = elevToY(layer.Bot);
                // Handles rows whose Bot is above their Top, which the grid reader lets through.
                if (y2 < y1) { var tmp = y1; y1 = y2; y2 = tmp; }

                var rect = RectangleF.FromLTRB(logRect.Left, y1, logRect.Right, y2);
                // Bands thinner than 1 px are skipped entirely, label included.
                if (rect.Height < 1f) continue;

                var soil = GetSoilBrush(layer.Material);
                if (soil != null)
                {
                    // Reset first because TranslateTransform adds to whatever transform the brush
                    // already carries, and the same catalog brush is used again on later paints;
                    // anchoring it to the tube corner lines the pattern up across layers.
                    soil.ResetTransform();
                    soil.TranslateTransform(logRect.Left, logRect.Top);
                    g.FillRectangle(soil, rect);
                }
                else
                {
                    using (var gray = new SolidBrush(Color.LightGray))
                        g.FillRectangle(gray, rect);
                }

                g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);

                // --- label placement: start at middle band, then step down to avoid overlap, keep inside panel ---
                var label = GetMaterialDisplay(layer.Material);

                int xText = logRect.Right + 8;                       // to the right of the tube
                // Centers the text on the band: the band's middle y minus half the font height.
                int yText = (int)(rect.Top + rect.Height / 2f) - Font.Height / 2;  // center of band
                int clipTop = clip.Top + 2;
                // Keeps one font height plus 2 px clear at the bottom so the label stays inside
                // the panel.
                int clipBottom = clip.Bottom - Font.Height - 2;
                if (yText < clipTop) yText = clipTop;
                if (yText > clipBottom) yText = clipBottom;

                // Measure ? maybe bump Y to avoid collisions
                var measured = TextRenderer.MeasureText(label, Font);
                // testRect pads the text by 2 px each side and 1 px top and bottom; the same
                // padded box is both the white plate and the collision box.
                var testRect = new Rectangle(xText - 2, yText - 1, measured.Width + 4, measured.Height + 2);
                // A single forward pass: each clash moves the label 2 px below that rectangle, and
                // later entries are tested against the moved position. A label at y 100 that hits
                // a rectangle ending at 110 moves to y 112.
                for (int i = 0; i < _labelRects.Count; i++)
                {
                    if (!testRect.IntersectsWith(_labelRects[i])) continue;
                    yText = _labelRects[i].Bottom + 2;
                    if (yText > clipBottom) yText = clipBottom;

                    testRect = new Rectangle(xText - 2, yText - 1, measured.Width + 4, measured.Height + 2);
                }

                // White plate behind text so it’s readable over soil
                using (var plate = new SolidBrush(Color.FromArgb(220, Color.White)))
                    g.FillRectangle(plate, testRect);

                // Draw text on top
                TextRenderer.DrawText(g, label, Font,
                    new Point(xText, yText),
                    Color.Black);

                // record so the next label can avoid overlapping this one
                _labelRects.Add(testRect);

            }


            // Uses the same topElev and botElev as the bands, so ticks line up with band edges.
            DrawYAxisTicks(g, logRect, topElev, botElev);
        }

        private string GetMaterialDisplay(string key)
        {
            // Blank keys give an empty label rather than a lookup.
            if (string.IsNullOrWhiteSpace(key)) return "";
            var m = LotbMaterialCatalog.Materials.FirstOrDefault(
                x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
            return m != null ? m.Display : key; // returns combo text if present; else the key (e.g., # AG)
        }

        private void DrawEmptyPreview(Graphics g)
        {
            var panel = panelPreview.ClientRectangle;
            TextRenderer.DrawText(
                g,
                "Enter layers to preview LOTB",
                Font,
                panel,
                Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            );
        }

        /// <summary>
        /// Ticks at every multiple of 5 inside the span: botElev 128 and topElev 150 give start
        /// 130, end 150 and ticks 130, 135, 140, 145, 150.
        /// </summary>
        private void DrawYAxisTicks(Graphics g, Rectangle logRect, float topElev, float botElev)
        {
            // Ticks every 5 ft.
            float step = 5f;

            // Choose sensible start/end inside [botElev, topElev]
            // Start from the nearest step >= botElev, end at nearest step <= topElev
            float start = (float)Math.Ceiling(botElev / step) * step;
            float end = (float)Math.Floor(topElev / step) * step;
            // botElev 141 and topElev 144 give start 145 and end 140, so no ticks are drawn.
            if (end < start) return; // no full step fits

            // Must stay identical to the painter's mapping or ticks drift away from the band
            // edges.
            Func<float, float> elevToY =
                elev => logRect.Top + (topElev - elev) * logRect.Height / (topElev - botElev);

            // Tick marks + numbers on LEFT of log
            for (float h = start; h <= end + 0.0001f; h += step)
            {
                // The loop bound allows 0.0001 extra so rounding in the repeated float addition
                // can't drop the last tick.
                int y = (int)Math.Round(elevToY(h));

                // short tick to the left of the log tube
                g.DrawLine(Pens.Black, logRect.Left - 5, y, logRect.Left, y);

                // number text, right-aligned just left of the tick
                string txt = h.ToString("0"); // show "145", "140", ...
                // Numbers are right-aligned to end 8 px left of the tube and centered vertically
                // on their tick.
                var size = TextRenderer.MeasureText(txt, Font);
                TextRenderer.DrawText(
                    g,
                    txt,
                    Font,
                    new Point(logRect.Left - 8 - size.Width, y - size.Height / 2),
                    Color.Black
                );
            }
        }


        /// <summary>
        /// Checks only Bottom Elevation, in order: blank allowed, must be numeric, Top in the same
        /// row must already be numeric, and Bottom must be strictly below Top. Each failure
        /// cancels, keeping the user in the cell, and shows a message.
        /// </summary>
        private void GridLayers_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            string col = gridLayers.Columns[e.ColumnIndex].Name;
            if (col != "BotElev") return;

            // FormattedValue is the pending text; the cell's Value is not yet updated at this
            // point.
            string newBot = (e.FormattedValue ?? "").ToString().Trim();

            // allow clearing
            if (string.IsNullOrWhiteSpace(newBot)) return;

            // must be numeric
            float botVal;
            if (!TryParseFloat(newBot, out botVal))
            {
                e.Cancel = true;
                MessageBox.Show("Bottom Elevation must be a number.", "Input Error");
                return;
            }

            var src = gridLayers.Rows[e.RowIndex];
            // Top is read from the committed value of the same row, so it must have been entered
            // and left before Bottom is validated.
            string topTxt = Convert.ToString(src.Cells["TopElev"].Value)?.Trim();

            float topVal;
            if (!TryParseFloat(topTxt, out topVal))
            {
                e.Cancel = true;
                MessageBox.Show("Enter Top Elevation first (numeric) before Bottom Elevation.", "Input Error");
                return;
            }

            // must be less than top
            if (!(botVal < topVal))
            {
                e.Cancel = true;
                MessageBox.Show("Bottom Elevation must be LESS than Top Elevation.", "Input Error");
                return;
            }

            // IMPORTANT: don't touch the grid here.
            // Wait for the edit to commit, then clone into the next row.

            // Remember what we tried to commit for this source row
            int srcRow = e.RowIndex;
            // If row 0's bottom was "140" and row 1's top is still "140", changing row 0's bottom
            // to "138" also sets row 1's top to "138"; had the user typed "139" into row 1's top,
            // it is kept.
            string newBotText = newBot;

            // The last committed Bot for this row (if we've seen one before)
            string oldBotText = _lastBotTextByRow.TryGetValue(srcRow, out var prev) ? prev : null;

            // Update the cache to the new text
            _lastBotTextByRow[srcRow] = newBotText;

            // After this edit commits, ensure the next row exists and only inherit if it's blank or still
            // equal to the OLD Bot we just replaced.
            BeginInvoke((Action)(() =>
            {
                // Queued with BeginInvoke so it runs on the UI thread after this validation and
                // the commit have finished; srcRow, oldBotText and newBotText are captured values.
                int nextIndex = srcRow + 1;
                // When the edited row is the last one, a row is appended so the chain of layers
                // can continue.
                if (nextIndex >= gridLayers.Rows.Count)
                    gridLayers.Rows.Add();

                if (nextIndex >= gridLayers.Rows.Count) return;

                var next = gridLayers.Rows[nextIndex];
                string nextTopText = Convert.ToString(next.Cells["TopElev"].Value)?.Trim();

                // The next row inherits when its Top is blank or still equals the old Bottom as
                // text; the comparison is ordinal, so "140" and "140.0" count as different.
                bool shouldInherit =
                    string.IsNullOrWhiteSpace(nextTopText) ||
                    (!string.IsNullOrWhiteSpace(oldBotText) &&
                     string.Equals(nextTopText, oldBotText, StringComparison.Ordinal));

                if (shouldInherit)
                    next.Cells["TopElev"].Value = newBotText;

                panelPreview.Invalidate();
            }));
        }

        private bool TryGetCellFloat(object value, out float result)
        {
            result = 0f;
            if (value == null) return false;
            var s = value.ToString().Trim();
            if (s.Length == 0) return false;
            // Null, empty or whitespace-only values return false with result 0.
            return float.TryParse(s, out result);
        }

        private bool TryParseFloat(string s, out float v)
        {
            // v is 0 whenever parsing fails; leading and trailing spaces are trimmed first.
            v = 0;
            if (string.IsNullOrWhiteSpace(s)) return false;
            return float.TryParse(s.Trim(), out v);
        }

        /// <summary>
        /// The mirror of the Bottom check: a numeric Top must be strictly greater than the same
        /// row's Bottom when that Bottom parses; a blank or non-numeric Bottom lets any numeric Top
        /// through.
        /// </summary>
        private void GridLayers_TopElev_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Ignore header/invalid indices
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            // Only validate TopElev
            var colName = gridLayers.Columns[e.ColumnIndex].Name;
            if (colName != "TopElev") return;

            string newTopStr = (e.FormattedValue ?? "").ToString().Trim();

            // Allow clearing the cell
            if (string.IsNullOrWhiteSpace(newTopStr)) return;

            // Parse new Top as number
            float newTop;
            if (!TryParseFloat(newTopStr, out newTop))
            {
                e.Cancel = true;
                MessageBox.Show("Top Elevation must be a number.", "Input Error");
                return;
            }

            // Read current Bot from this row
            var row = gridLayers.Rows[e.RowIndex];
            string botStr = System.Convert.ToString(row.Cells["BotElev"].Value)?.Trim();
            float currentBot;

            if (TryParseFloat(botStr, out currentBot))
            {
                // Enforce: Top must be strictly greater than Bot
                if (!(newTop > currentBot))
                {
                    e.Cancel = true;
                    MessageBox.Show("Top Elevation must be GREATER than Bottom Elevation.", "Input Error");
                    return;
                }
            }
            // If Bot is blank/invalid, allow entry now.
        }

        // handler: forget cached bottoms once rows are removed
        private void GridLayers_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Clears everything because removal shifts row indices; afterwards the next row
            // inherits a new Bottom only if its Top is blank.
            _lastBotTextByRow.Clear();
        }






        // helper
        private bool IsEmpty(object v)
        {
            return v == null || string.IsNullOrWhiteSpace(v.ToString());
        }



        private void btnSaveLotb_Click(object sender, EventArgs e)
        {
            // Recounting first makes the name use the highest saved number plus one; saved "LOTB 1
            // …" and "LOTB 3 …" give "LOTB 4 – Station …".
            UpdateLotbCounterFromSaved();

            var lotb = BuildLotbFromUi();
            if (lotb == null)
                return;

            // Always appends; re-saving a loaded log adds a new entry with a new number rather
            // than replacing the old one.
            _projectLotbs.Add(lotb);

            UpdateLotbCounterFromSaved();
            // Rebinding clears the drop-down selection, so the just-saved log isn't reloaded into
            // the grid.
            RefreshSavedLotbDropdown();

            MessageBox.Show("Saved: " + lotb.Name, "LOTB Saved");
        }

        private void RefreshLotbList()
        {
            // The flag stops the DataSource changes from loading a log through
            // cmbLotbs_SelectedIndexChanged.
            _suppressLotbSelection = true;

            cmbLotbs.DataSource = null;
            cmbLotbs.DataSource = _projectLotbs;
            cmbLotbs.DisplayMember = "Name";

            _suppressLotbSelection = false;
        }

        private void UpdateLotbCounterFromSaved()
        {
            int maxN = 0;

            foreach (var lotb in _projectLotbs)
            {
                if (lotb == null) continue;

                var name = lotb.Name ?? "";
                // Matches names that start with optional spaces, "LOTB" in any case, optional
                // spaces and digits: "LOTB 12 – Station …" gives 12 and "lotb7" gives 7; other
                // names don't count.
                var m = Regex.Match(name, @"^\s*LOTB\s*(\d+)\b", RegexOptions.IgnoreCase);
                if (!m.Success) continue;

                int n;
                // A digit run too large for int fails to parse and is ignored.
                if (int.TryParse(m.Groups[1].Value, out n))
                    if (n > maxN) maxN = n;
            }

            _lotbCounter = maxN + 1;
            // maxN is never negative, so this only fires when maxN + 1 wraps past int.MaxValue.
            if (_lotbCounter < 1) _lotbCounter = 1;
        }


        private void btnNewLotb_Click(object sender, EventArgs e)
        {
            NewLotb();
        }

        /// <summary>
        /// Clears the form for a fresh log; the saved list, the drop-down and the counter are left
        /// as they are.
        /// </summary>
        private void NewLotb()
        {
            _currentLotb = new LotbLog();

            txtStation.Text = "";
            txtLotbDescription.Text = "";

            gridLayers.Rows.Clear();
            gridLayers.Rows.Add(); // Ready for first layer

            panelPreview.Invalidate();
        }

        /// <summary>
        /// Returns null after showing a message on any error, otherwise a new LotbLog. Its layers
        /// are in grid order, not sorted, and overlaps or gaps between layers are not checked.
        /// </summary>
        private LotbLog BuildLotbFromUi()
        {
            LotbLog lotb = new LotbLog();

            string stationText = (txtStation.Text ?? "").Trim();
            if (string.IsNullOrWhiteSpace(stationText))
            {
                MessageBox.Show("Station is required (example: 85+23.75).", "Save Error");
                return null;
            }

            double st;
            if (!TryParseStation(stationText, out st))
            {
                MessageBox.Show("Station must be in format like 85+23.75.", "Save Error");
                return null;
            }

            lotb.Station = stationText;
            lotb.Description = (txtLotbDescription.Text ?? "").Trim();

            // Before saving: define who is LOTB N+1
            string baseName = $"LOTB {_lotbCounter} – Station {stationText}";
            // With description "East side" the name becomes "LOTB 4 – Station 85+23.75 – East
            // side"; with no description the last part is left off.
            lotb.Name = string.IsNullOrWhiteSpace(lotb.Description) ? baseName : (baseName + " – " + lotb.Description);


            // build layers from UI rows (ALL rows, including the first one)
            foreach (DataGridViewRow r in gridLayers.Rows)
            {
                if (r.IsNewRow) continue;

                // One-based row number, used only in the messages.
                int displayRow = r.Index + 1;

                string topTxt = Convert.ToString(r.Cells["TopElev"].Value)?.Trim();
                string botTxt = Convert.ToString(r.Cells["BotElev"].Value)?.Trim();
                string matKey = Convert.ToString(r.Cells["Material"].Value)?.Trim();

                bool rowEmpty = string.IsNullOrWhiteSpace(topTxt)
                             && string.IsNullOrWhiteSpace(botTxt)
                             && string.IsNullOrWhiteSpace(matKey);

                if (rowEmpty)
                {
                    // If there are other rows after this, skip silently.
                    // If this is the LAST row and ALL rows are empty, we'll treat it as "nothing to save" later.
                    continue;
                }

                bool rowComplete =
                    !string.IsNullOrWhiteSpace(topTxt) &&
                    !string.IsNullOrWhiteSpace(botTxt) &&
                    !string.IsNullOrWhiteSpace(matKey);

                bool rowPartial = !rowComplete;

                // A partial row blocks saving only if a complete row follows it. Rows [150, 140,
                // A], [140, blank, blank] save one layer; rows [140, blank, blank], [140, 130, B]
                // fail with "Row 1 is incomplete".
                if (rowPartial)
                {
                    // BLOCK partial rows (covers Top-only, Bot-only, Material-only, etc.)
                    bool hasAnyComplete = false;

                    for (int i = r.Index + 1; i < gridLayers.Rows.Count; i++)
                    {
                        var row = gridLayers.Rows[i];
                        if (row.IsNewRow) continue;

                        string t = Convert.ToString(row.Cells["TopElev"].Value)?.Trim();
                        string b = Convert.ToString(row.Cells["BotElev"].Value)?.Trim();
                        string m = Convert.ToString(row.Cells["Material"].Value)?.Trim();

                        bool isEmpty =
                            string.IsNullOrWhiteSpace(t) &&
                            string.IsNullOrWhiteSpace(b) &&
                            string.IsNullOrWhiteSpace(m);

                        if (isEmpty) continue;

                        bool isComplete =
                            !string.IsNullOrWhiteSpace(t) &&
                            !string.IsNullOrWhiteSpace(b) &&
                            !string.IsNullOrWhiteSpace(m);

                        if (isComplete)
                        {
                            hasAnyComplete = true;
                            break;
                        }
                    }

                    if (hasAnyComplete)
                    {
                        MessageBox.Show(
                            $"Row {displayRow} is incomplete. Fill Top, Bottom, and Material or clear the row.",
                            "Save Error");
                        return null;
                    }

                    // partial but no other complete rows found -> ignore this trailing partial row
                    continue;
                }

                // Rows reaching this point have all three cells filled, but the text may still not
                // parse.
                if (!TryParseFloat(topTxt, out float top) ||
                    !TryParseFloat(botTxt, out float bot))
                {
                    MessageBox.Show(
                        $"Row {displayRow}: Top and Bottom elevations must be numeric.",
                        "Save Error");
                    return null;
                }

                if (!(bot < top))
                {
                    MessageBox.Show(
                        $"Row {displayRow}: Bottom Elevation must be LESS than Top Elevation.",
                        "Save Error");
                    return null;
                }


                lotb.Layers.Add(new LotbLayer
                {
                    TopElev = top,
                    BotElev = bot,
                    MaterialKey = matKey
                });
            }

            if (lotb.Layers.Count == 0)
            {
                MessageBox.Show("No complete layers to save.", "Save Error");
                return null;
            }

            return lotb;
        }
        /// <summary>
        /// Ignores the selection events raised while the list is being rebound.
        /// </summary>
        private void cmbLotbs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_suppressLotbSelection) return;

            var selected = cmbLotbs.SelectedItem as LotbLog;
            if (selected == null) return;

            LoadLotbToUi(selected);
        }

        private void LoadLotbToUi(LotbLog lotb)
        {
            if (lotb == null) return;

            // Keeps a reference to the list's own entry, not a copy.
            _currentLotb = lotb;

            // Load header fields
            txtStation.Text = lotb.Station ?? "";
            txtLotbDescription.Text = lotb.Description ?? "";

            // Reset layer grid
            gridLayers.Rows.Clear();

            // Populate layer rows
            foreach (var layer in lotb.Layers)
            {
                int idx = gridLayers.Rows.Add();
                var row = gridLayers.Rows[idx];

                // float.ToString and the later float.TryParse both use the current culture, so the
                // text parses back to the saved value.
                row.Cells["TopElev"].Value = layer.TopElev.ToString();
                row.Cells["BotElev"].Value = layer.BotElev.ToString();
                // The key must match a catalog Key to show in the combo; otherwise the DataError
                // raised is ignored.
                row.Cells["Material"].Value = layer.MaterialKey;
            }

            // Add blank row for new entry
            gridLayers.Rows.Add();

            panelPreview.Invalidate();
        }

        private bool TryParseStation(string text, out double value)
        {
            value = 0;
            // Spaces are removed before splitting, so "85 + 23.75" is read as "85+23.75".
            text = (text ?? "").Replace(" ", "");
            var parts = text.Split('+');
            // Exactly one "+" is required; "85" and "8+5+2" are rejected.
            if (parts.Length != 2) return false;

            if (!double.TryParse(parts[1], out double plus100)) return false;
            // The part after "+" must lie in [0, 100): "85+23.75" passes, "85+123" fails.
            if (plus100 < 0 || plus100 >= 100) return false;

            // The returned value comes from Stationing.TryParse on the space-stripped text.
            return Stationing.TryParse(text, out value);
        }


        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
        }

        private void gridLayers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// SetLotbs empties and refills this same instance, so a list passed to the constructor is
        /// changed too.
        /// </summary>
        private readonly System.Collections.Generic.List<LotbLog> _projectLotbs;

        private bool _suppressLotbSelection = false;

        /// <summary>
        /// Replaces the whole saved list, then renumbers and rebinds the drop-down with nothing
        /// selected.
        /// </summary>
        public void SetLotbs(List<LotbLog> lotbs)
        {
            var incoming = lotbs?.ToList();
            _projectLotbs.Clear();
            if (incoming != null) _projectLotbs.AddRange(incoming);

            UpdateLotbCounterFromSaved();
            RefreshSavedLotbDropdown();
        }


        /// <summary>
        /// Each log and its layers are copied, so callers can change what they receive without
        /// touching the form's list.
        /// </summary>
        public List<LotbLog> GetLotbs()
        {
            // return a deep-ish clone so caller doesn't mutate form state directly
            return _projectLotbs.Select(l => CloneLotb(l)).ToList();
        }

        private static LotbLog CloneLotb(LotbLog src)
        {
            // A null src still gives a log, with null text fields, no layers and Created set to
            // the current time.
            var dst = new LotbLog
            {
                Name = src?.Name,
                Description = src?.Description,
                Station = src?.Station,
                Created = src?.Created ?? DateTime.Now
            };

            if (src?.Layers != null)
            {
                foreach (var L in src.Layers)
                {
                    dst.Layers.Add(new LotbLayer
                    {
                        TopElev = L.TopElev,
                        BotElev = L.BotElev,
                        MaterialKey = L.MaterialKey
                    });
                }
            }

            return dst;
        }
        private const int LabelGapPx = 8;         // space between tube and labels
        private const int MinLabelHeightPx = 14;  // rough text height for collision checks


        private void RefreshSavedLotbDropdown()
        {
            // Setting DataSource raises SelectedIndexChanged, which the flag makes
            // cmbLotbs_SelectedIndexChanged ignore; the finally resets the flag and ends the
            // update even if binding throws.
            _suppressLotbSelection = true;
            cmbLotbs.BeginUpdate();
            try
            {
                cmbLotbs.DataSource = null;
                cmbLotbs.DisplayMember = "Name";
                cmbLotbs.ValueMember = null;

                cmbLotbs.DataSource = _projectLotbs;
                // Binding selects the first item by default; -1 keeps any log from being shown as
                // picked.
                cmbLotbs.SelectedIndex = -1; // show placeholder/empty selection default
            }
            finally
            {
                cmbLotbs.EndUpdate();
                _suppressLotbSelection = false;
            }
        }
        private void btnDone_Click(object sender, EventArgs e)
        {
            // Closing with OK lets the caller read the logs back through GetLotbs.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A close that has no result set yet, such as the title-bar close button, also reports
            // OK, so callers only see another result if one was set elsewhere.
            if (this.DialogResult == DialogResult.None)
                this.DialogResult = DialogResult.OK;

            base.OnFormClosing(e);
        }
    }
}

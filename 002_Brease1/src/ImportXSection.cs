/*
 * Reads a delimited text file into memory, parses its rows into cross-section points and, on
 * acceptance, writes them into one Section of the bridge. Every settings change calls
 * UpdatePreview, which sets which controls show, rebuilds the grid columns, parses all stored
 * lines again into points and rowErrors, and enables Import only when every row passes.
 * Known-elevation rows become stations measured from the referenced support. Field rows are
 * converted to project units and passed to bridge.CalculateFieldPoint with a scratch Section.
 * AcceptImport then appends or replaces, renumbers, and copies the field offset settings onto the
 * live Section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
public class ImportXSection : Form
{
    /// <summary>
    /// Supplies the unit system, the XList of sections, the SubItemsList of supports and
    /// CalculateFieldPoint.
    /// </summary>
    private readonly FormGeneral bridge;
    /// <summary>
    /// The live Section. Only AcceptImport changes it; preview work goes into points and
    /// fieldSection.
    /// </summary>
    private readonly Section section;
    /// <summary>
    /// Points parsed by the latest preview. AcceptImport imports exactly this list, so any settings
    /// change must rebuild it through UpdatePreview.
    /// </summary>
    private readonly List<XData> points = new List<XData>();
    /// <summary>
    /// The whole file, held so it can be parsed again on each settings change without reading the
    /// disk. An empty array means no file was chosen, the file is empty or the read failed.
    /// </summary>
    private string[] lines = Array.Empty<string>();
    /// <summary>
    /// Holds the message for a failed read and is null after a successful one; PopulatePreview
    /// shows it when lines is empty.
    /// </summary>
    private string readError;
    /// <summary>
    /// Scratch settings built by ReadFieldSettings during a field-mode preview.
    /// ChooseImportOperation compares against it and AcceptImport copies from it, so both rely on a
    /// field preview having run.
    /// </summary>
    private Section fieldSection;
    private FlowLayoutPanel fieldMapping;
    private FlowLayoutPanel fieldSettings;
    private FlowLayoutPanel fieldReference;
    /// <summary>
    /// Collects every failed row's message, but only in field mode; elevation mode reports just the
    /// first error in status.
    /// </summary>
    private readonly List<string> rowErrors = new List<string>();
    /// <summary>
    /// Shows all collected row errors in a modal read-only text box, one per line.
    /// </summary>
    private void ShowRowErrors(object sender, EventArgs e)
    {
        using (var form = new Form { Text = "Measurement row errors", Width=640, Height=320, StartPosition=FormStartPosition.CenterParent })
        { form.Controls.Add(new TextBox{Multiline=true,ReadOnly=true,Dock=DockStyle.Fill,ScrollBars=ScrollBars.Vertical,Lines=rowErrors.ToArray()}); form.ShowDialog(this); }
    }
    /// <summary>
    /// Index 1 of dataType is the field-measurement entry. Index 0, and -1 before any selection,
    /// count as known elevations.
    /// </summary>
    private bool FieldMode => dataType.SelectedIndex == 1;
    /// <summary>
    /// Any unit system other than "Metric" is treated as feet.
    /// </summary>
    private string ProjectUnits => bridge.UnitSystem == "Metric" ? "m" : "ft";
    private readonly ComboBox dataType = new ComboBox{Name="dataType",DropDownStyle=ComboBoxStyle.DropDownList,Width=320};
    private readonly ComboBox sourceUnits = new ComboBox{Name="sourceUnits",DropDownStyle=ComboBoxStyle.DropDownList,Width=75};
    /// <summary>
    /// A minimum of 0 lets the From / Location column be left unmapped.
    /// </summary>
    private readonly NumericUpDown fromColumn = ColumnSelector("fromColumn", 0, 1);
    /// <summary>
    /// The distance columns must be at least 1 because every row needs both numbers. Comments may
    /// be 0, which means no column.
    /// </summary>
    private readonly NumericUpDown horizontalColumn = ColumnSelector("horizontalColumn", 1, 2), verticalColumn=ColumnSelector("verticalColumn",1,3), commentsColumn=ColumnSelector("commentsColumn",0,4);
    private readonly CheckBox useLocationAsItem = new CheckBox{Name="useLocationAsItem",Text="Use From / Location as individual C-BrEase reference items",AutoSize=true};
    private readonly ComboBox fieldHeader = new ComboBox{Name="fieldHeader",DropDownStyle=ComboBoxStyle.DropDownList,Width=165};
    private readonly Label headerLabel = Caption("Header row");
    private readonly TextBox verticalOffset=new TextBox{Name="verticalOffset",Width=65},adjustment=new TextBox{Name="adjustment",Width=65}; private readonly CheckBox applyAdjustment=new CheckBox{Name="applyAdjustment",Text="Apply to imported points",AutoSize=true},confirmReference=new CheckBox{Name="confirmReference",Text="I confirm the reference and offset",AutoSize=true}; private readonly Label formatLabel=Caption("Format"),offsetLabel=Caption("Horizontal offset"),modeNote=Caption("");
    /// <summary>
    /// delimiter is not a DropDownList, so besides Comma and Tab the user can type a single
    /// character.
    /// </summary>
    private readonly ComboBox format=new ComboBox{DropDownStyle=ComboBoxStyle.DropDownList,Name="format"}, delimiter=new ComboBox{Name="delimiter"}, reference=new ComboBox{DropDownStyle=ComboBoxStyle.DropDownList,Name="reference"};
    private readonly TextBox offset=new TextBox{Text="0",Width=95,Name="offset"};
    private readonly CheckBox header=new CheckBox{Text="First row is a header",AutoSize=true,Name="header"}, showDetails=new CheckBox{Text="Show details",AutoSize=true,Name="showDetails"};
    private readonly Label fileLabel=new Label{AutoEllipsis=true,Width=500,Height=25};private readonly FlowLayoutPanel mapping=new FlowLayoutPanel{AutoSize=true,WrapContents=false};
    /// <summary>
    /// Custom mapping defaults to distance in column 1, elevation in column 2 and no description.
    /// </summary>
    private readonly NumericUpDown distanceColumn=ColumnSelector("distanceColumn",1,1),elevationColumn=ColumnSelector("elevationColumn",1,2),descriptionColumn=ColumnSelector("descriptionColumn",0,0);
    private readonly DataGridView preview=new DataGridView{Name="preview",Dock=DockStyle.Fill,ReadOnly=true,AllowUserToAddRows=false,AllowUserToDeleteRows=false,RowHeadersVisible=false,AutoSizeColumnsMode=DataGridViewAutoSizeColumnsMode.Fill};
    private readonly Button import=new Button{Text="Import",Name="import",AutoSize=true}; private readonly Label status=new Label{Name="status",Dock=DockStyle.Fill,AutoSize=true}; private readonly Button showErrors=new Button{Text="View row errors…",AutoSize=true,Visible=false};

    /// <summary>
    /// The handlers are already wired by InitializeComponent, so each assignment below that changes
    /// a control fires a preview. Those early previews stop at the empty-file check because lines
    /// is still empty. InitializeComponent must run first because it creates the panels that
    /// UpdateModeControls touches.
    /// </summary>
    public ImportXSection(FormGeneral bridge, int sectionIndex)
    {
        this.bridge = bridge;
        section = bridge.XList[sectionIndex];
        InitializeComponent();
        // The entries follow the order of SubItemsList, so reference.SelectedIndex indexes that
        // list directly in PopulatePreview.
        reference.Items.AddRange(bridge.SubItemsList.Select(s => (object)($"{s.Name} {s.ItemNumber} @ Sta. {s.EStation}")).ToArray());
        if (reference.Items.Count > 0) reference.SelectedIndex = 0;
        // File units start equal to project units, so InProjectUnits converts nothing until the
        // user changes them.
        sourceUnits.SelectedIndex = bridge.UnitSystem == "Metric" ? 1 : 0;
        // The "R" format round-trips the double, so parsing the text back gives the same value.
        // This matters for the two-decimal check in ReadFieldSettings and for the exact
        // comparisons that decide whether Append is allowed.
        verticalOffset.Text = section.VertOffset.ToString("R");
        adjustment.Text = section.VertAdjustment.ToString("R");
        dataType.SelectedIndex = 0; format.SelectedIndex = 0; delimiter.SelectedIndex = 0;
        UpdatePreview();
    }

    /// <summary>
    /// A file is loaded only when the user confirms the dialog with OK.
    /// </summary>
    private void Browse(object sender, EventArgs e)
    {
        using (var open = new OpenFileDialog { Filter = "Cross-section files|*.csv;*.tsv;*.txt|All files|*.*", RestoreDirectory = true })
            if (open.ShowDialog(this) == DialogResult.OK) LoadFile(open.FileName);
    }
    /// <summary>
    /// New data clears the confirmation first, so a field import needs fresh confirmation before
    /// Import is enabled again.
    /// </summary>
    public void LoadFile(string path)
    {
        confirmReference.Checked = false;
        fileLabel.Text = Path.GetFileName(path);
        try {
            // The share flags allow reading a file that another process still holds open for
            // writing or deletion.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
            using (var reader = new StreamReader(stream)) {
                // StreamReader splits on line breaks. A quoted field can therefore never span
                // lines, and SplitRecord rejects such a row as an unclosed quote.
                var content = new List<string>(); string line; while ((line = reader.ReadLine()) != null) content.Add(line); lines = content.ToArray();
            }
            readError = null;
        } catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException) {
            lines = Array.Empty<string>();
            readError = "Could not read " + fileLabel.Text + ". " + exception.Message + " Choose the file again to retry.";
        }
        UpdatePreview();
    }
    private void SettingsChanged(object sender, EventArgs e) => UpdatePreview();
    /// <summary>
    /// Changes that alter what the measurements mean clear the confirmation box. Import then stays
    /// disabled in field mode until the user confirms again.
    /// </summary>
    private void ReferenceChanged(object sender, EventArgs e) { confirmReference.Checked=false; UpdatePreview(); }

    /// <summary>
    /// The order matters. Columns must exist before PopulatePreview adds rows, and the final
    /// visibility step inspects the freshly parsed points.
    /// </summary>
    private void UpdatePreview()
    {
        UpdateModeControls();
        ConfigurePreviewColumns();
        PopulatePreview();
        UpdatePreviewColumns();
    }
    private void UpdateModeControls()
    {
        fieldReference.Visible=fieldSettings.Visible=FieldMode;
        format.Visible=formatLabel.Visible=offsetLabel.Visible=offset.Visible=!FieldMode;
        // The vertical offset box is editable only when the section is not referenced to a
        // constant elevation. ReadFieldSettings still validates its text either way.
        verticalOffset.Enabled=!section.RefConstantVertical;
        fieldMapping.Visible = headerLabel.Visible = fieldHeader.Visible = FieldMode;
        header.Visible = !FieldMode;
        // Using locations as reference items needs a mapped From / Location column.
        useLocationAsItem.Enabled = fromColumn.Value != 0;
        modeNote.Text = FieldMode ? (section.RefConstantVertical ? $"Constant elevation {section.RefConstantVerticalElevation} {ProjectUnits}" : "Deck-edge elevation + vertical offset")+ (section.RefFace ? " / support face" : " / support station") :
            (section.Data.Count > 0 && section.Type != "Engineering Plans" ? "Import changes this section to Engineering Plans." : "Imports points as Engineering Plans elevations.");
        // The column mapping row shows only for the Custom columns format (index 2).
        mapping.Visible = !FieldMode && format.SelectedIndex == 2;
    }
    private void ConfigurePreviewColumns()
    {
        // Columns are rebuilt only when the mode changes, detected by whether a "location" column
        // exists. Elevation headers embed project units, which stay fixed while the dialog is
        // open.
        if (preview.Columns.Count == 0 || !(preview.Columns.Contains("location") == FieldMode))
        {
            preview.Columns.Clear();
            if (FieldMode) {
                preview.Columns.Add("location","Source From / Location");
                preview.Columns.Add("distance","Horizontal Distance");
                preview.Columns.Add("vertical","Vertical Distance");
                preview.Columns.Add("comments","Comments / Description");
                preview.Columns.Add("fromItem","Resolved C-BrEase From Item");
            } else {
            preview.Columns.Add("distance", "Horizontal Distance (" + ProjectUnits + ")");
            preview.Columns.Add("adjusted", "Adjusted Distance (" + ProjectUnits + ")");
            preview.Columns.Add("elevation", "Elevation (" + ProjectUnits + ")");
            preview.Columns.Add("description", "Description");
            preview.Columns.Add("station", "Station (" + ProjectUnits + ")");
            }
            foreach (DataGridViewColumn column in preview.Columns) column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }
        // Field headers are retitled on every pass because the file-units choice can change
        // without a mode change.
        if(FieldMode){string u=sourceUnits.SelectedIndex==1?"m":"ft"; preview.Columns["distance"].HeaderText="Horizontal Distance ("+u+")"; preview.Columns["vertical"].HeaderText="Vertical Distance ("+u+")";}
    }
    private void UpdatePreviewColumns()
    {
        // legacy is true for format index 1 (Simple CSV). For that format the adjusted and station
        // columns show only with Show details checked.
        bool legacy = !FieldMode && format.SelectedIndex == 1;
        showDetails.Visible = legacy;
        if (FieldMode) return;
        preview.Columns["adjusted"].Visible = !legacy || showDetails.Checked;
        preview.Columns["station"].Visible = !legacy || showDetails.Checked;
        // For that same format, the description column appears only when some parsed point has
        // non-blank text.
        preview.Columns["description"].Visible = !legacy || points.Any(p => !string.IsNullOrWhiteSpace(p.Description));
    }

    private void PopulatePreview()
    {
        // Formats map to indices 0 Legacy SMS, 1 Simple CSV and 2 Custom columns.
        bool custom = format.SelectedIndex == 2;
        // A preview failure must leave the control disabled even if the previous file or settings were valid.
        import.Enabled = false;
        // The grid, points and errors are cleared together, so a failed pass leaves nothing from
        // an earlier file.
        points.Clear(); preview.Rows.Clear();
        rowErrors.Clear(); showErrors.Visible = false;
        // A read error takes priority. An empty fileLabel means no file was ever chosen; otherwise
        // the file had no lines.
        if (lines.Length == 0) { status.Text = readError ?? (fileLabel.Text.Length == 0 ? "Choose a file to preview." : "The file is empty."); return; }
        try {
            // A reference is required in both modes, even when field rows may name their own
            // support.
            if (reference.SelectedIndex < 0) throw new FormatException("Select a referenced substructure.");
            // Field mode validates offset and adjustment into a scratch Section. Elevation mode
            // instead needs the horizontal offset added to each distance.
            double shift = 0; if(FieldMode) fieldSection=ReadFieldSettings(); else if(!TryNumber(offset.Text,out shift)) throw new FormatException("Enter a finite numeric horizontal offset.");
            char separator;
            // A double quote cannot be the delimiter because SplitRecord treats a leading quote as
            // the start of a quoted field.
            if (delimiter.Text == "Comma") separator = ','; else if (delimiter.Text == "Tab") separator = '\t';
            else if (delimiter.Text.Length == 1 && delimiter.Text[0] != '"') separator = delimiter.Text[0];
            else throw new FormatException("Select Comma or Tab, or enter one delimiter character.");
            // Columns are 1-based and 0 means unmapped. Legacy SMS reads distance, elevation and
            // description from columns 3, 4 and 5. Simple CSV reads them from 1, 2 and 3. Custom
            // uses the selectors.
            int horizontal = custom ? (int)distanceColumn.Value : (format.SelectedIndex == 0 ? 3 : 1);
            int vertical = custom ? (int)elevationColumn.Value : horizontal+1;
            int description = custom ? (int)descriptionColumn.Value : vertical+1;
            if(FieldMode){horizontal=(int)horizontalColumn.Value;vertical=(int)verticalColumn.Value;description=(int)commentsColumn.Value;}
            int locationColumn=FieldMode?(int)fromColumn.Value:0;
            // Only mapped columns are compared, so several zeros are allowed. For example,
            // horizontal 2 and vertical 2 give [2,2], which has one distinct value, and the
            // settings are rejected.
            var selected=new[]{horizontal,vertical,description,locationColumn}.Where(c => c > 0).ToList();
            if (selected.Distinct().Count() != selected.Count) throw new FormatException("Assign a different input column to each mapped value.");

            SubstructureItem item = bridge.SubItemsList[reference.SelectedIndex];
            // In field mode only "First row is a header" (index 1) skips a row here. Detection
            // (index 0) skips the header by moving measurementStart instead.
            bool hasHeader = FieldMode ? fieldHeader.SelectedIndex == 1 : header.Checked;
            // Field mode also trims trailing notes. Elevation mode parses every line.
            int measurementStart = FieldMode && fieldHeader.SelectedIndex == 0 ? FindMeasurementStart(separator, horizontal, vertical) : 0;
            int measurementEnd = FieldMode ? FindMeasurementEnd(separator, measurementStart) : lines.Length;
            string firstError = null;
            int dataRows = 0, invalidRows = 0;
            SubstructureItem previousLocation = null;
            for (int i = measurementStart; i < measurementEnd; i++)
            {
                // Blank lines are skipped before the header check, so the header is the first
                // non-blank line in range.
                if (string.IsNullOrWhiteSpace(lines[i])) continue;
                if (hasHeader) { hasHeader = false; continue; }
                // dataRows is used only in the field-mode status text.
                dataRows++;
                try
                {
                    var fields = SplitRecord(lines[i], separator);
                    // In field mode a row of only blank fields, such as ",,,", is neither counted
                    // nor reported. In elevation mode the same row fails ReadNumber and becomes an
                    // error.
                    if (FieldMode && fields.All(string.IsNullOrWhiteSpace)) { dataRows--; continue; }
                    double distance = ReadNumber(fields, horizontal, "horizontal distance"), elevation = ReadNumber(fields, vertical, FieldMode ? "vertical distance" : "elevation");
                    // A mapped column must be useful; don't silently ignore a wrong delimiter for mapped input.
                    if ((custom || FieldMode) && description > fields.Count) { throw new FormatException($"column {description} (description) is missing."); }
                    // Simple CSV allows at most three fields. For example, "1,5,2,3" split on
                    // commas yields four fields and is rejected rather than misread.
                    if (!FieldMode && format.SelectedIndex == 1 && fields.Count > 3) throw new FormatException("column 4 is unexpected in simple format. Check the delimiter or choose custom mapping.");

                    // With no mapped description, or a short row in Simple or Legacy format, the
                    // label is empty.
                    string label = description > 0 && description <= fields.Count ? fields[description - 1] : "";
                    if (FieldMode)
                    {
                        // A short row is rejected whenever a location column is mapped, even if
                        // locations are not used as reference items.
                        if(locationColumn>fields.Count) throw new FormatException($"column {locationColumn} (From / Location) is missing.");
                        string location=locationColumn>0?fields[locationColumn-1]:"";
                        SubstructureItem origin=item;
                        // A blank location reuses the last resolved item, so a support named once
                        // applies to the rows below it. The first data row must name one. A row
                        // that fails to resolve throws before previousLocation changes.
                        if(useLocationAsItem.Checked) {
                            if(string.IsNullOrWhiteSpace(location)) {
                                if(previousLocation==null) throw new FormatException($"column {locationColumn} (From / Location) is blank with no preceding reference.");
                                origin=previousLocation;
                            } else {
                                origin=ResolveFromItem(location,locationColumn);
                                previousLocation=origin;
                            }
                        }
                        AddFieldPoint(origin,distance,elevation,location,label);
                    }
                    else AddElevationPoint(item,distance,shift,elevation,label,horizontal);
                }
                catch (FormatException exception) {
                    // Row numbers are 1-based file line numbers, counting skipped and blank lines.
                    // Every failing row is counted, but only the first message is shown in status.
                    invalidRows++; string error=$"Row {i+1}, {exception.Message}"; if(FieldMode) rowErrors.Add(error); if(firstError==null) firstError=error;
                }
            }
            // The grid shows at most 200 rows, but all valid points are counted and imported.
            string valid=$"{points.Count} valid point(s)"+(points.Count>200?" (first 200 shown)":"");
            if(FieldMode)valid+=$" of {dataRows} data row(s), {invalidRows} invalid";
            // The errors button appears only for two or more errors, because a single error is
            // already shown in status.
            showErrors.Visible=rowErrors.Count>1;
            status.Text = firstError == null ? valid : firstError + "  " + valid + ".";
            import.Enabled = firstError == null && points.Count > 0;
            // Field mode also requires the confirmation box to be checked.
            if(FieldMode&&import.Enabled&&!confirmReference.Checked){status.Text+=". Confirm the measurement reference and offset before importing.";import.Enabled=false;}
        }
        catch (FormatException exception) { status.Text = exception.Message; }
    }

    /// <summary>
    /// The description joins location and comments. For example, "P1" and "toe" give "P1 / toe"; if
    /// either is blank, the other is used alone.
    /// </summary>
    private void AddFieldPoint(SubstructureItem origin,double distance,double vertical,string location,string comments)
    {
        string description=string.IsNullOrWhiteSpace(location)?comments:string.IsNullOrWhiteSpace(comments)?location:location+" / "+comments;
        // Distances are stored in project units, and the adjustment flag is stored per point. No
        // point number is set here because AcceptImport numbers all points.
        var point=new XData{FromItem=origin.ItemIndex,FromItemNumber=origin.ItemNumber,HDist=InProjectUnits(distance),VDist=InProjectUnits(vertical),VAdjustment=applyAdjustment.Checked,Description=description};
        // Conversion can overflow. For example, 1e308 metres divided by 0.3048 for a feet project
        // becomes infinity.
        if(!IsFinite(point.HDist)||!IsFinite(point.VDist)) throw new FormatException("measurement exceeds the project unit range.");
        // The scratch section carries this import's offsets, so the live Section is unchanged
        // during preview. The resulting Station and Elevation are checked right after the call.
        bridge.CalculateFieldPoint(fieldSection,point);
        if(!IsFinite(point.Station)||!IsFinite(point.Elevation)) throw new FormatException("measurement produces a non-finite station or elevation.");
        // The grid shows the raw source values, not the converted ones.
        points.Add(point); if(points.Count<=200)preview.Rows.Add(location,distance,vertical,comments,origin.Name+" "+origin.ItemNumber);
    }

    /// <summary>
    /// The station is the support's station plus the distance plus the offset. For example,
    /// EStation 100, distance 12.5 and offset -2 give hDist 10.5 and station 110.5.
    /// </summary>
    private void AddElevationPoint(SubstructureItem item,double rawDistance,double shift,double height,string label,int column)
    {
        double hDist = rawDistance + shift;
        double station = item.EStation + hDist;
        // The inputs are finite, so only overflow or an infinite EStation can reach this branch.
        if (double.IsInfinity(hDist) || double.IsInfinity(station) || double.IsNaN(station))
            throw new FormatException($"column {column} produces a non-finite station with this offset and reference.");
        // The point number here is provisional; AcceptImport renumbers every point. The "R"
        // strings keep the exact parsed values.
        points.Add(new XData { Point = section.Data.Count + points.Count + 1, FromItem = item.ItemIndex, FromItemNumber = item.ItemNumber, HDist = hDist, Elevation = height, Station = station, StationString = station.ToString("R"), ElevationString = height.ToString("R"), Description = label });
        if (points.Count <= 200) preview.Rows.Add(rawDistance, hDist, height, label, station);
    }
    /// <summary>
    /// Reads the typed offset and adjustment and returns them in a new Section. All other reference
    /// settings are copied from the live section.
    /// </summary>
    private Section ReadFieldSettings()
    {
        // Field measurements need a dated section.
        if(string.IsNullOrWhiteSpace(section.Date)) throw new FormatException("Select or create a dated cross-section before importing measurements.");
        if(!TryNumber(verticalOffset.Text,out double vertical)||!TryNumber(adjustment.Text,out double adjust)) throw new FormatException("Enter finite vertical offset and adjustment values in project units.");
        // Only values with at most two decimals pass. For example, 1.25 is accepted and 1.255 is
        // rejected.
        if(Math.Round(vertical,2)!=vertical||Math.Round(adjust,2)!=adjust)
            throw new FormatException("CBZ stores vertical offset and adjustment to two decimal places in project units.");
        // Validate into this scratch Section; the live Section takes the values only when the import is accepted.
        return new Section(section.Number){Type="Channel X-Section",RefFace=section.RefFace,RefConstantVertical=section.RefConstantVertical,RefConstantVerticalElevation=section.RefConstantVerticalElevation,VertOffset=vertical,VertAdjustment=adjust};
    }

    /// <summary>
    /// Finds the single support that a location text names. It first matches exactly on the item
    /// number, or on "Name ItemNumber", ignoring case. If the text reads as a support type and
    /// number, those matches are replaced by items with the same number whose own name parses to
    /// the same type. Numbers compare as text, so "P02" does not match item number "2".
    /// </summary>
    private SubstructureItem ResolveFromItem(string location,int column)
    {
        string value=location.Trim();var parsed=ParseSupport(value);
        var matches=bridge.SubItemsList.Where(s=>string.Equals(s.ItemNumber,value,StringComparison.OrdinalIgnoreCase)||string.Equals(s.Name+" "+s.ItemNumber,value,StringComparison.OrdinalIgnoreCase)).ToList();
        if(parsed!=null){
            var sameNumber=bridge.SubItemsList.Where(s=>string.Equals(s.ItemNumber?.Trim(),parsed.Item2,StringComparison.OrdinalIgnoreCase)).ToList();
            matches=sameNumber.Where(s=>ParseSupport(s.Name+" "+s.ItemNumber)?.Item1==parsed.Item1).ToList();
            // Bent and pier stand in for each other only when exactly one item has that number and
            // it is itself a bent or pier. For example, "B2" resolves to the only item numbered 2,
            // "Pier 2".
            if(matches.Count==0&&(parsed.Item1=="bent"||parsed.Item1=="pier")&&sameNumber.Count==1)
            { var existing=ParseSupport(sameNumber[0].Name+" "+sameNumber[0].ItemNumber); if(existing!=null&&(existing.Item1=="bent"||existing.Item1=="pier"))matches=sameNumber; }
        }
        // Zero matches report the location as unknown and several report it as ambiguous. Either
        // way the row fails.
        if(matches.Count!=1) throw new FormatException($"column {column} (From / Location) reference '{location}' is {(matches.Count==0?"unknown":"ambiguous")} in this project.");
        return matches[0];
    }
    /// <summary>
    /// Returns the normalized type and the digits, or null when the text is not a prefix, optional
    /// spaces, dots, hyphens or '#', and digits. For example, "p-3" gives ("pier","3"). A null
    /// value is treated as empty.
    /// </summary>
    private static System.Tuple<string,string> ParseSupport(string value)
    {
        var match=System.Text.RegularExpressions.Regex.Match(value??"","^\\s*(a|abut|abutment|b|bent|p|pier)[\\s.\\-#]*(\\d+)\\s*$",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if(!match.Success)return null;string type=match.Groups[1].Value.ToLowerInvariant();
        type=type=="a"||type=="abut"||type=="abutment"?"abutment":type=="b"||type=="bent"?"bent":"pier";
        return Tuple.Create(type,match.Groups[2].Value);
    }

    /// <summary>
    /// In detect mode, returns the line after the first row whose mapped columns are named like
    /// horizontal and vertical distances. For example, if the header is on index 2 after two title
    /// lines, it returns 3. Scanning stops at the first row with a number in either column, or at
    /// an unclosed quote, and 0 means parse from the top.
    /// </summary>
    private int FindMeasurementStart(char separator,int horizontal,int vertical)
    {
        for(int i=0;i<lines.Length;i++)
        {
            List<string> fields;try{fields=SplitRecord(lines[i],separator);}catch(FormatException){break;}
            if(IsMeasurementHeader(fields,horizontal,vertical))return i+1;
            if(horizontal<=fields.Count&&TryNumber(fields[horizontal-1],out _)||vertical<=fields.Count&&TryNumber(fields[vertical-1],out _))break;
        }
        return 0;
    }

    /// <summary>
    /// Moves the end up past trailing blank rows and a closing transcription note, stopping at any
    /// other row or at an unclosed quote. The first field always exists because SplitRecord returns
    /// at least one.
    /// </summary>
    private int FindMeasurementEnd(char separator,int start)
    {
        int end=lines.Length;
        while(end>start)
        {
            List<string> fields;try{fields=SplitRecord(lines[end-1],separator);}catch(FormatException){break;}
            // Trailing blank rows and a closing transcription note are not measurement rows.
            if(!(fields[0].TrimStart().StartsWith("Source transcription note:",StringComparison.OrdinalIgnoreCase)&&fields.Skip(1).All(string.IsNullOrWhiteSpace))&&!fields.All(string.IsNullOrWhiteSpace))break;
            end--;
        }
        return end;
    }
    /// <summary>
    /// Each name keeps only the text before '(', drops trailing dots and is lowercased. For
    /// example, "Horiz. (ft)" becomes "horiz".
    /// </summary>
    private static bool IsMeasurementHeader(List<string> fields,int horizontal,int vertical)
    {
        if(horizontal>fields.Count||vertical>fields.Count)return false;
        string ColumnName(int column)=>fields[column-1].Split('(')[0].Trim().TrimEnd('.').Trim().ToLowerInvariant();
        string horizontalName=ColumnName(horizontal),verticalName=ColumnName(vertical);
        return (horizontalName=="horizontal distance"||horizontalName=="horizontal"||horizontalName=="horiz"||horizontalName=="horz")&&
            (verticalName=="vertical distance"||verticalName=="vertical"||verticalName=="vert");
    }

    /// <summary>
    /// Converts a source value into project units. For example, 10 ft in a metric project gives
    /// 3.048 m, and 3 m in a feet project gives about 9.8425 ft.
    /// </summary>
    private double InProjectUnits(double value)
    {
        bool metersIn=sourceUnits.SelectedIndex==1;
        if(metersIn==(bridge.UnitSystem=="Metric"))return value;
        return metersIn?value/0.3048:value*0.3048;
    }

    private static bool IsFinite(double value) => !double.IsInfinity(value) && !double.IsNaN(value);
    /// <summary>
    /// Tries the current culture first, then the invariant culture. In a culture that writes
    /// decimal commas, both "1,5" and "1.5" parse. Float style has no thousands separators, so
    /// "1,000" fails. Parsed NaN or infinity is rejected.
    /// </summary>
    private static bool TryNumber(string text, out double value)
    {
        return (double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value)
            || double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            && !double.IsNaN(value) && !double.IsInfinity(value);
    }
    /// <summary>
    /// The column is 1-based. A row that is too short and a field that is not a finite number give
    /// different messages.
    /// </summary>
    private static double ReadNumber(List<string> fields, int column, string name)
    {
        if (column > fields.Count) throw new FormatException($"column {column} ({name}) is missing.");
        if (!TryNumber(fields[column - 1], out double value)) throw new FormatException($"column {column} ({name}) requires a finite number. Found '{fields[column - 1]}'.");
        return value;
    }

    /// <summary>
    /// Splits one line at separator. A field that starts with a quote runs to the closing quote,
    /// and "" inside it stands for one quote. Unquoted fields are taken verbatim, untrimmed. For
    /// example, "a ""b""",2 gives [a "b", 2], and 1,2, gives ["1","2",""].
    /// </summary>
    private static List<string> SplitRecord(string line, char separator)
    {
        var fields = new List<string>();
        int position = 0;
        while (true)
        {
            int fieldStart = position;
            if (position < line.Length && line[position] == '"')
            {
                var value = new System.Text.StringBuilder();
                position++;
                while (true) {
                    // Reaching the line end inside quotes is an error because a field cannot
                    // continue onto the next line.
                    if (position == line.Length) throw new FormatException($"column {fields.Count + 1} has an unclosed quote.");
                    char current = line[position++];
                    if (current != '"') { value.Append(current); continue; }
                    if (position == line.Length || line[position] != '"') break;
                    value.Append('"'); position++;
                }
                // Spaces after a closing quote are skipped; any other text before the delimiter is rejected.
                while (position < line.Length && line[position] == ' ' && separator != ' ') position++;
                // Only the separator, or the end of the line, may follow a closed quoted field.
                if (position < line.Length && line[position] != separator) throw new FormatException($"column {fields.Count + 1} has text after its closing quote.");
                fields.Add(value.ToString());
                // fieldStart now points at the separator or the line end, matching the unquoted
                // branch.
                fieldStart = position;
            }
            else
            {
                fieldStart = line.IndexOf(separator, position);
                if (fieldStart < 0) fieldStart = line.Length;
                fields.Add(line.Substring(position, fieldStart - position));
            }
            // Returning only at the line end guarantees at least one field, and a trailing
            // separator adds a final empty field.
            if (fieldStart == line.Length) return fields;
            position = fieldStart + 1;
        }
    }

    /// <summary>
    /// Yes means Append and No means Replace. A section with no points skips the question and takes
    /// the replace path. Cancel, or closing the chooser, changes nothing.
    /// </summary>
    private void AcceptImport(object sender, EventArgs e)
    {
        if (!import.Enabled) return;
        var operation = section.Data.Count == 0 ? DialogResult.No : ChooseImportOperation();
        if (operation != DialogResult.Yes && operation != DialogResult.No) return;
        var accepted = new List<XData>();
        // On append, existing points are renumbered from 1 through WithNumber, and the incoming
        // points continue the sequence.
        if (operation == DialogResult.Yes) accepted.AddRange(section.Data.Select((point, i) => point.WithNumber(i + 1)));
        foreach (var point in points) accepted.Add(point.WithNumber(accepted.Count + 1));
        // Field points are ordered by station, so stations 10.7, 10.2 and 9.9 give the order 9.9,
        // 10.2, 10.7. The points are then renumbered and the scratch offsets are copied onto the
        // section.
        if(FieldMode){accepted=accepted.OrderBy(p=>p.Station).Select((p,i)=>p.WithNumber(i+1)).ToList(); section.VertOffset=fieldSection.VertOffset; section.VertAdjustment=fieldSection.VertAdjustment;}
        section.Type = FieldMode ? "Channel X-Section" : "Engineering Plans";
        section.Data = accepted;
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Asks whether to append or replace and returns the chosen button's DialogResult. Closing the
    /// window returns Cancel.
    /// </summary>
    private DialogResult ChooseImportOperation()
    {
        using (var dialog = new Form { Name = "importOperation", Text = "Import cross-section points",
            StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog,
            MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false,
            AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(12) })
        {
            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
            layout.Controls.Add(new Label { Name = "counts", AutoSize = true,
                Text = $"Existing points: {section.Data.Count}    Incoming points: {points.Count}" });
            layout.Controls.Add(new Label { AutoSize = true, Margin = new Padding(3, 8, 3, 8),
                Text = "Append keeps the existing points and adds the incoming points.\r\nReplace uses only the incoming points." });
            var append = new Button { Text = "Append", DialogResult = DialogResult.Yes, AutoSize = true, TabIndex = 1 };
            // Append is disabled in field mode when the live section's type, offset or adjustment
            // differs from the new values. AcceptImport overwrites those settings, so they would
            // also apply to the existing points.
            if(FieldMode&&(section.Type!=fieldSection.Type||section.VertOffset!=fieldSection.VertOffset||section.VertAdjustment!=fieldSection.VertAdjustment)){
                append.Enabled=false;layout.Controls.Add(new Label{AutoSize=true,Text="Append requires the existing Channel X-Section type, vertical offset and adjustment."});}
            var replace = new Button { Text = "Replace", DialogResult = DialogResult.No, AutoSize = true, TabIndex = 2 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true, TabIndex = 0 };
            layout.Controls.Add(Row(append, replace, cancel));
            dialog.Controls.Add(layout); dialog.CancelButton = cancel;
            // Focus starts on Cancel, so a stray Enter press triggers Cancel rather than Append or
            // Replace.
            dialog.Shown += (s, e) => cancel.Focus();
            return dialog.ShowDialog(this);
        }
    }

    /// <summary>
    /// Maximum is int.MaxValue, so PopulatePreview's casts of Value to int cannot overflow.
    /// </summary>
    private static NumericUpDown ColumnSelector(string name, int min, int initial)
    {
        return new NumericUpDown { Name = name, Minimum = min, Maximum = int.MaxValue, Value = initial, Width = 63 };
    }
    private static Label Caption(string text) { return new Label { Text = text, AutoSize = true, Margin = new Padding(4, 7, 4, 3) }; }
    private static FlowLayoutPanel Row(params Control[] controls) { var row = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, WrapContents = true }; row.Controls.AddRange(controls); return row; }

    /// <summary>
    /// Builds a ten-row layout whose row 7, the preview grid, takes all remaining height. It
    /// creates the field panels that UpdateModeControls needs. Inputs that change what field
    /// measurements mean (data type, file units, location use, From column, reference, vertical
    /// offset) use ReferenceChanged, which clears confirmation. All other inputs, including
    /// adjustment, use SettingsChanged.
    /// </summary>
    private void InitializeComponent()
    {
        this.Text = "Import cross-section points"; this.AutoScaleMode = AutoScaleMode.Font;
        StartPosition = FormStartPosition.CenterParent; ClientSize = new System.Drawing.Size(850, 570); this.MinimumSize = new System.Drawing.Size(730,460);
        var panel = new TableLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10), ColumnCount = 1, RowCount = 10 };
        this.Controls.Add(panel);
        for (int row = 0; row < panel.RowCount; row++) panel.RowStyles.Add(row == 7 ? new RowStyle(SizeType.Percent,100) : new RowStyle(SizeType.AutoSize));
        var browse = new Button { Text = "Choose file…", AutoSize = true }; browse.Click += Browse;
        dataType.Items.AddRange(new object[]{"Known Elevations (Plans / Survey / SMS)","Field Measurements (Horizontal + Vertical)"});
        panel.Controls.Add(Row(Caption("Import data type"),dataType),0,0);
        panel.Controls.Add(Row(browse, fileLabel), 0, 1);
        format.Items.AddRange(new object[] { "Legacy SMS", "Simple CSV", "Custom columns" });
        delimiter.Items.AddRange(new object[] { "Comma", "Tab" }); delimiter.Width=83; fieldHeader.Items.AddRange(new object[]{"Detect measurement header","First row is a header","No header"}); fieldHeader.SelectedIndex=0;
        panel.Controls.Add(Row(formatLabel, format, Caption("Delimiter"), delimiter, header, headerLabel, fieldHeader), 0, 2);
        mapping.Controls.AddRange(new Control[] { Caption("Distance column"), distanceColumn, Caption("Elevation column"), elevationColumn, Caption("Description column (0 = none)"), descriptionColumn });
        fieldMapping=Row(Caption("From / Location"),fromColumn,Caption("Horizontal Distance"),horizontalColumn,Caption("Vertical Distance"),verticalColumn,Caption("Comments / Description"),commentsColumn);
        panel.Controls.Add(Row(mapping,fieldMapping), 0, 3);
        reference.Width=240; panel.Controls.Add(Row(Caption("Referenced substructure"), reference, offsetLabel, offset, showDetails), 0, 4);
        var u=bridge.UnitSystem=="Metric"?"(m)":"(ft)";sourceUnits.Items.AddRange(new object[]{"Feet","Meters"});
        fieldSettings=Row(Caption("File units"),sourceUnits,useLocationAsItem,Caption("0 omits a location or comments column."));panel.Controls.Add(fieldSettings,0,5);
        fieldReference=Row(Caption("Vertical offset "+u),verticalOffset,Caption("Adjustment "+u),adjustment,applyAdjustment,confirmReference);panel.Controls.Add(fieldReference,0,6);
        showDetails.CheckedChanged += (s, e) => UpdatePreviewColumns();
        panel.Controls.Add(preview, 0, 7);
        panel.Controls.Add(status, 0, 8);
        var cancel = new Button { Text = "Cancel", AutoSize = true, DialogResult = DialogResult.Cancel };
        var help=new Button{Text="Import help",AutoSize=true};help.Click+=(s,e)=>ShowImportHelp();
        HelpRequested+=(s,e)=>{ShowImportHelp();e.Handled=true;};
        import.Click += AcceptImport;
        showErrors.Click+=ShowRowErrors;
        panel.Controls.Add(Row(import, cancel,help,showErrors,modeNote), 0, 9);
        dataType.SelectedIndexChanged+=ReferenceChanged;sourceUnits.SelectedIndexChanged+=ReferenceChanged;useLocationAsItem.CheckedChanged+=ReferenceChanged;horizontalColumn.ValueChanged+=SettingsChanged;verticalColumn.ValueChanged+=SettingsChanged;commentsColumn.ValueChanged+=SettingsChanged;fieldHeader.SelectedIndexChanged+=SettingsChanged;fromColumn.ValueChanged+=ReferenceChanged;verticalOffset.TextChanged+=ReferenceChanged;adjustment.TextChanged+=SettingsChanged;confirmReference.CheckedChanged+=SettingsChanged;applyAdjustment.CheckedChanged+=SettingsChanged;
        CancelButton = cancel;
        format.SelectedIndexChanged += SettingsChanged; delimiter.TextChanged += SettingsChanged; header.CheckedChanged += SettingsChanged; reference.SelectedIndexChanged+=ReferenceChanged;
        offset.TextChanged += SettingsChanged; distanceColumn.ValueChanged += SettingsChanged; elevationColumn.ValueChanged += SettingsChanged; descriptionColumn.ValueChanged += SettingsChanged;
    }
    /// <summary>
    /// Opens C-BrEase.chm from the application folder at the cross-section import topic.
    /// </summary>
    private void ShowImportHelp(){Help.ShowHelp(this,Path.Combine(Application.StartupPath,"C-BrEase.chm"),HelpNavigator.Topic,"importingcross-sections.htm");}
}
}

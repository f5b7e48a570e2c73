/*
 * Holds the state and controls of the main bridge-editing form, converts cross sections, their
 * points and vertical curves from the form's own model into Brease.Core.Models types, and reads
 * the scour-case block of a project file. The converters are static field-for-field copies:
 * MapCrossSectionToCore calls MapCrossSectionPointToCore once per point, and
 * MapVerticalCurveToCore derives length, fractional grades and a K value from the two ends of the
 * curve. Reading goes line by line through the shared _readLine field. ReadScourData expects that
 * field to already hold the scour count line, rebuilds Scour.ScourModelList from the stream and
 * then rebuilds the report chart list once every case is in.
 */
using Fenvafen.Core.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brease1.Licensing;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        private Brease1.Licensing.SignedGrant displayedLicense;
        public string CrossSlopeType;
        public double CrossSlopeHorizDist;
        public double ConstCrossSlope;
        VaryingCrossSlope editingSlope;
        public string BridgeId;
        public string BridgeLocation;
        public string BridgeName;
        public string UnitSystem;
        public string UnitL;
        public string OldUnitL;
        public string NewUnitL;
        public string XSectionSide;
        public int rightCnt;
        public int leftCnt;
        public ListViewItem selectedItem;
        public Chart Chart; // Chart class to store chart-related information
        public FormReportPickList rptPick;

        /// <summary>
        /// Static, so every FormGeneral instance and any other code that reads it see one shared
        /// flag rather than a per-form value.
        /// </summary>
        public static bool IsFileLoaded;

        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuGeneral;
        private ToolStripMenuItem startNewBridgeToolStripMenuItem;
        private ToolStripMenuItem openExistingBridgeToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ErrorProvider errorProvider1;
        private StatusStrip statusStrip1;
        private ToolStripMenuItem chartToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private OpenFileDialog openFileDialog1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private TextBox tbVerticalAdjustment;
        private TextBox tbVerticalOffset;
        private ContextMenuStrip contextMenuXSData;
        private ContextMenuStrip contextMenuVariableStructuralDepth;
        private ToolStripMenuItem toolStripModifySelection;
        private ToolStripMenuItem toolStripDeleteSelection;
        private ContextMenuStrip contextMenuBridgeItems;
        private ToolStripMenuItem copyBridgeItemToolStripMenuItem;
        private ToolStripMenuItem deleteSelectedBridgeItemToolStripMenuItem;
        private ToolStripMenuItem viewChartToolStripMenuItem;
        private ToolStripMenuItem editThisDataPointToolStripMenuItem;
        private ToolStripMenuItem deleteThisDataPointToolStripMenuItem;
        private ToolStripMenuItem writeReportToolStripMenuItem;
        private ToolStripMenuItem minimizeToolStripMenuItem;
        private HelpProvider helpProvider1;
        private TabControl tabGeneralForm;
        private TabPage tabProjectInfo;
        private GroupBox gboxBridgeInfo;
        public TextBox tbBridgeLocation;
        private Label lblBridgeName;
        public TextBox tbBridgeName;
        private Label lblBridgeLocation;
        public TextBox tbBridgeID;
        private Label lblBrideID;
        private GroupBox gboxUnitSystem;
        public RadioButton radioMetric;
        public RadioButton radioEnglish;
        private GroupBox gboxSide;
        public RadioButton radioDownstream;
        public RadioButton radioUpstream;
        private TabPage tabVerticalAlignment;
        private Button btnCreateVerticalCurve;
        private Button btnSaveVerticalCurve;
        private Panel pnlAlignment;
        public ListView listViewVCs;
        private ColumnHeader columnNo;
        private ColumnHeader columnBVCSta;
        private ColumnHeader columnBVCEl;
        private ColumnHeader columnBVCGrade;
        private ColumnHeader columnEVCSta;
        private ColumnHeader columnEVCEl;
        private ColumnHeader columnEVCGrade;
        private Label lblVCSummary;
        private ComboBox comboVerticalCurveNumber;
        private Label lblVerticalCurve;
        private GroupBox gboxBVC;
        private TextBox tbBVCGrade;
        private Label lblBVCGrade;
        private TextBox tbBVCElevation;
        private Label lblBVCElevation;
        private TextBox tbBVCStation;
        private Label lblDefineBVC;
        private Label lblBVCStation;
        private GroupBox gboxEVC;
        private TextBox tbEVCGrade;
        private Label lblEVCGrade;
        private TextBox tbEVCElevation;
        private Label lblEVCElevation;
        private TextBox tbEVCStation;
        private Label lblDefineEVC;
        private Label lblEVCStation;
        private GroupBox gboxConstantGrade;
        private TextBox tbCGGrade;
        private Label lblCGGrade;
        private TextBox tbCGElevation;
        private Label lblCGElevation;
        private TextBox tbCGStation;
        private Label lblDefineConstantGrade;
        private Label lblCGStation;
        private GroupBox gboxLevel;
        private TextBox tbLevelElevation;
        private Label lblDefineLevel;
        private Label lblLevelGrade;
        private GroupBox gboxVerticalAlignment;
        private RadioButton radioVerticalCurves;
        private RadioButton radioConstantGrade;
        private RadioButton radioLevel;
        private Label lblSelectVA;
        private TabPage tabCrossSlope;
        private TextBox tbCSHorizDist;
        private Label lblHorizDistToLayout;
        private GroupBox gboxConstantCrossSlope;
        private Label lblCCSDirections;
        private Panel pnlConstantCrossSlope;
        private TextBox tbConstantCrossSlope;
        private Label lblConstCrossSlope;
        private ListView listViewVariableCrossSlope;
        private ColumnHeader Station;
        private ColumnHeader CrossSlope;
        private Label lblSelectCrossSlopeType;
        private GroupBox gboxVaryingCrossSlope;
        private Label lblVaryCrossSlope;
        private Button btnSaveCrossSlope;
        private Label lblVaryCSDirections;
        private Panel pnlVaryCrossSlope;
        private TextBox tbVaryCrossSlope;
        private TextBox tbVaryCrossSlopeStation;
        private Label lblVCSStation;
        private GroupBox gboxCloseSlopeType;
        private RadioButton radioVaryingCrossSlope;
        private RadioButton radioConstantCrossSlope;
        private TabPage tabSuperstructure;
        private Button btnCreateNewSDTemplate;
        private GroupBox gboxVariableDepthValues;
        private Label lblVariableDepthSummary;
        private ListView listViewVariableKeyPts;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private PictureBox picVariableDepth;
        private GroupBox gboxVariableDepthNumber;
        private Label lblVariableDepthNumber;
        private ComboBox comboVariableDepthTemplate;
        private GroupBox gboxTypeStructuralDepth;
        private CheckBox cboxVaryingStructuralDepth;
        private CheckBox cboxConstantStructuralDepth;
        private TextBox tbConstantStructuralDepth;
        private Label lblConstantStructuralDepth;
        private Label lblSelectTypeSD;
        private Button btnCopyVaryingDepth;
        private GroupBox gboxVariableDepthPicture;
        private Panel pnlVSDPictureLeft;
        private Label lblVariableStructuralDepthData;
        private TextBox tbVariableDepth;
        private Button btnAddVariableDepthPt;
        private TextBox tbVariableDepthDistance;
        private Label lblVSDDistance;
        private Label lblVariableDepth;
        private GroupBox gbBoxVaryDepthSide;
        private RadioButton radioRtSide;
        private RadioButton radioLtSide;
        private Panel pnlVSDPictureRight;
        private Label lblVariableDepthDirections;
        private TabPage tabSubstructure;
        private SplitContainer splitContainer1;
        private Button btnCreateNewSubItem;
        private Button btnPreviewBridgeItem;
        private GroupBox gboxFoundationType;
        private ComboBox comboFoundationType;
        private Button btnSaveDataForSubItem;
        private GroupBox gboxColumn;
        private TextBox tbColBottomWidth;
        private TextBox tbColTopWidth;
        private Label lblColBottomWidth;
        private Label lblColTopWidth;
        private GroupBox gboxFooting;
        private TextBox tbBOTremie;
        private Label lblBOTremie;
        private TextBox tbBOF;
        private Label lblBOF;
        private TextBox tbFootingThickness;
        private Label lblFootingThickness;
        private TextBox tbFootingWidth;
        private Label lblFootingWidth;
        private GroupBox gboxPiles;
        private TextBox tbPileSpacing;
        private Label lblPileSpacing;
        private TextBox tbNumPiles;
        private Label lblPTE;
        private TextBox tbPTE;
        private Label lblPileWidth;
        private TextBox tbPileWidth;
        private Label lblNumPiles;
        private GroupBox gboxSubstructureData;
        private ComboBox comboApplyVaryDepthLt;
        private GroupBox gboxSubNameType;
        private Label lblSubNameType;
        private RadioButton radioPier;
        private RadioButton radioAbutment;
        private RadioButton radioBent;
        private Label lblApplyVariableDepth;
        private Label lblRtSide;
        private Label lblLtSide;
        private ComboBox comboApplyVaryDepthRt;
        private Label lblBridgeSkew;
        private TextBox tbBridgeSkew;
        private ComboBox comboSubEntryNumber;
        private Label lblEntryNo;
        private TextBox tbSubItemStation;
        private Label lblCLStation;
        private DataGridView dataGridSummaryBridgeItems;
        private DataGridViewTextBoxColumn ColItem;
        private DataGridViewTextBoxColumn Number;
        private DataGridViewTextBoxColumn colStation;
        private DataGridViewTextBoxColumn ColSkew;
        private DataGridViewTextBoxColumn FoundationType;
        private DataGridViewTextBoxColumn ColColTopWidth;
        private DataGridViewTextBoxColumn ColColBotWidth;
        private DataGridViewTextBoxColumn ColFtgWidth;
        private DataGridViewTextBoxColumn ColFtgHt;
        private DataGridViewTextBoxColumn ColBOF;
        private DataGridViewTextBoxColumn ColBOT;
        private DataGridViewTextBoxColumn ColPileWidth;
        private DataGridViewTextBoxColumn ColPTE;
        private DataGridViewTextBoxColumn ColNumPiles;
        private DataGridViewTextBoxColumn ColPileSpacing;
        private DataGridViewTextBoxColumn ColVarDepthLt;
        private DataGridViewTextBoxColumn ColVarDepthRt;
        private Label lblSummaryBridgeItems;
        private TabPage tabCrossSection;
        private GroupBox gboxXSInput;
        private ComboBox comboXSPtDescription;
        private Button btnNextPt;
        private Label lblXSDescription;
        private CheckBox cboxAddVerticalAdjust;
        private Label lblXSAddVAdj;
        private TextBox tbXSVerticalDist;
        private TextBox tbXSHorizDist;
        private Label lblXSVDist;
        private Label lblXSHDist;
        private ComboBox comboXSFromItem;
        private Label lblXSFromItem;
        private TextBox tbXSPtNo;
        private Label lblXSPtNo;
        private ListView listViewXS;
        private ColumnHeader columnPtNo;
        private ColumnHeader columnFromItem;
        private ColumnHeader columnHorizDist;
        private ColumnHeader columnVertDist;
        private ColumnHeader columnAddVertAdjust;
        private ColumnHeader columnXSDescription;
        private ColumnHeader columnXSStation;
        private ColumnHeader columnXSElev;
        private GroupBox gboxXSCollectionInfo;
        private Button btnCreateXSection;
        private DateTimePicker calendarXS;
        private Button btnDeleteXSection;
        private Button btnAddNewXSPoints;
        private TextBox tbXSVertAdjust;
        private TextBox tbXSVertOffset;
        private ComboBox comboXSDate;
        private Button btnChangeXSDate;
        private Label lblXSComments;
        private TextBox tbXSComments;
        private TextBox tbXSCollectedBy;
        private Label lblXSCollectedBy;
        private Label lblXSVertOffset;
        private Label lblXSVertAdjustment;
        private Label lblXSReferenceItemYesNo;
        private Label lblCurrentSectionDate;
        private CheckBox cboxRefFace;
        private Button btnDeleteSubItem;
        private Button btnDuplicateSubItem;
        private ContextMenuStrip contextVCSMenuStrip;
        private ToolStripMenuItem deleteCrossSlopeEntryToolStripMenuItem;
        private ToolStripMenuItem editCrossSlopeEntryToolStripMenuItem;
        private ContextMenuStrip contextVCMenuStrip;
        private ToolStripMenuItem deleteVerticalCurveToolStripMenuItem;
        private ToolStripMenuItem autoSavetoolStripMenuItem;
        private Timer timerAutoSave;
        private GroupBox gBoxUserInfo;
        private Label lblCurrentUser;
        public TextBox tbCurrentUser;
        public TextBox tbOriginalUser;
        private Label lblOriginalUser;
        private ToolStripMenuItem exitToolStripMenuItem;
        private GroupBox gboxXSType;
        private RadioButton radioPlans;
        private RadioButton radioXSection;
        private Label lblConstVertElev;
        private CheckBox cboxVertRef;
        private Label lblReferenceConstantVerticalElevation;
        private TextBox tbConstantVerticalElevation;
        private TextBox tbConstVertElev;
        private ToolStripMenuItem registrationToolStripMenuItem;
        private ToolStripMenuItem registrationStatusToolStripMenuItem;
        private ToolStripMenuItem registerProgramToolStripMenuItem;
        private TabPage tabHydraulics;
        private GroupBox caseGroupBox;
        private Panel hydraulicsPanel;
        private ComboBox chartHydraulicsCombo;
        private ComboBox XSHydraulicsCombo;
        private GroupBox solveGroupBox;
        private Label knownHydraulicsLabel3;
        private ComboBox overBanksComboBox;
        private Label solveHydraulicsLabel;
        private Label XSHydraulicsLabel;
        private Label chartHydraulicsLabel;
        private ComboBox solveHydraulicsCombo;
        private Label knownHydraulicsLabel4;
        private TextBox wselTextBox;
        private Label wselLabel;
        private Button hydraulicsButton;
        private TextBox manningsTextBox;
        private TextBox slopeTextBox;
        private TextBox flowRateTextBox;
        private Label flowRateLabel;
        private Label velLabel;
        private NumericUpDown xsSlices;
        private Button manningsButton;
        private GroupBox manGroupBox;
        private RadioButton multipleManButton;
        private RadioButton singleManButton;
        private Label labelBackWater;
        private TextBox backWaterTextBox;
        private Label label12;
        private Label label8;
        private Label label11;
        private Label label6;
        private Label label10;
        private Label label7;
        private Label label5;
        private Label label9;
        private Label label4;
        private Label label3;
        private Label label1;
        private Label maxFlowDepth;
        private Label maxVelocity;
        private Label hydraulicRadius;
        private Label froudeNumber;
        private Label criticalDepth;
        private Label topWidth;
        private GroupBox groupBox1;
        private TextBox normalizationTextBox;
        private Label label14;
        private Label label2;
        private Label flowRateOutput;
        private Label wselOutput;
        private Label label17;
        private Button rightOverbankBtn;
        private Button leftOverbankBtn;
        private Label label13;
        private Button toggleRatingCurveBtn;
        private CheckBox stressCheckbox;
        private CheckBox dischargeCheckbox;
        private CheckBox velocityCheckbox;
        private Button estimeRiskBtn;
        private Label label18;
        private Label label16;
        private Label label15;
        private Label label19;
        private Panel panel1;
        private Label ss3;
        private Label ss2;
        private Label ss1;
        private Label hd3;
        private Label hd2;
        private Label hd1;
        private Label wp3;
        private Label wp2;
        private Label cm3;
        private Label cm2;
        private Label wp1;
        private Label fa3;
        private Label fa2;
        private Label av3;
        private Label cm1;
        private Label av2;
        private Label fr3;
        private Label fa1;
        private Label fr2;
        private Label av1;
        private Label fr1;
        private TabPage tabScour;
        private Panel scourPanelMain;
        private GroupBox groupBox3;
        private Button scourSolveBtn;
        private CheckBox localPierCheck;
        private CheckBox contractionCheck;
        private CheckBox abutmentCheck;
        private CheckBox degradationCheck;
        private ComboBox hydCasesCombo;
        private ComboBox xSectionCombo;
        private ComboBox scourCaseCombo;
        private Panel panel3;
        private ContextMenuStrip contextMenuStrip1;
        private Panel hydraulicsPanelTemp;
        private Panel scourPanelTemp;
        private Label label22;
        private Label label21;
        private Label label20;
        private Button btnExportXSection;
        private Button buttonImportXSection;
        private TextBox tbSubNumber;
        private Label label23;
        private Button btnLOTB;

        /// <summary>
        /// Read cursor shared by the file readers: each reader leaves the last line it read here,
        /// and ReadScourData starts from the line already stored in it rather than reading a fresh
        /// one from the stream.
        /// </summary>
        private string _readLine;
        private string[] _strVal;
        /// <summary>
        /// Static like IsFileLoaded, so the current project file path is shared across all
        /// instances of the form.
        /// </summary>
        public static string BreaseFile;
        public Chart.Annotation anno;
        public Chart.InterSection intersection;
        public Chart.Pencil pencil;
        public Chart.Polyg polyg;
        public int VIndex;

        // Convert original cross-section format to core format.

        static Fenvafen.Core.Models.Section MapCrossSectionToCore(Section xs)
        {
            // The section number goes through the constructor, and the metadata, offsets and
            // reference settings are copied one field at a time. Nothing is converted or
            // recomputed, so the core section carries exactly the values of the form's section.
            var core = new Fenvafen.Core.Models.Section(xs.Number)
            {
                Date = xs.Date,
                Type = xs.Type,
                Comments = xs.Comments,
                Collector = xs.Collector,
                VertOffset = xs.VertOffset,
                VertAdjustment = xs.VertAdjustment,
                RefFace = xs.RefFace,
                RefConstantVertical = xs.RefConstantVertical,
                RefConstantVerticalElevation = xs.RefConstantVerticalElevation
            };
            // A section with no point list converts to a core section with no points added instead
            // of throwing. Add is called on core.Data directly, so the core constructor must leave
            // that collection non-null.
            if (xs.Data != null)
            {
                // Points are converted one at a time in list order, so the order of the core
                // points matches the recorded order. Each point becomes a new core object built by
                // MapCrossSectionPointToCore.
                foreach (var d in xs.Data)
                    core.Data.Add(MapCrossSectionPointToCore(d));
            }

            return core;
        }

        /// <summary>
        /// Copies one surveyed point field for field. Both the text forms (StationString,
        /// ElevationString) and the numeric Station and Elevation are carried over, so neither form
        /// is rebuilt from the other here and any mismatch between them passes through unchanged.
        /// </summary>
        static Fenvafen.Core.Models.XData MapCrossSectionPointToCore(XData point)
        {
            return new Fenvafen.Core.Models.XData
            {
                Point = point.Point,
                FromItem = point.FromItem,
                FromItemNumber = point.FromItemNumber,
                HDist = point.HDist,
                VDist = point.VDist,
                VAdjustment = point.VAdjustment,
                Description = point.Description,
                StationString = point.StationString,
                ElevationString = point.ElevationString,
                Station = point.Station,
                Elevation = point.Elevation
            };
        }

        /// <summary>
        /// Builds a core curve from the two ends of a chart vertical curve, with name and
        /// description left null when callers omit them. PVC values come from the BVC end and PVT
        /// values from the EVC end, and StartStation/EndStation repeat the same two stations.
        /// </summary>
        static Fenvafen.Core.Models.VerticalCurve MapVerticalCurveToCore(VerticalCurve curve, string name = null, string description = null)
        {
            // Preserve the chart curve fields, but also store explicit
            // station/elevation endpoints for the core model.
            double length = curve.EvcStation - curve.BvcStation;
            // Grades are treated as percent on the chart curve and divided by 100 here, so a
            // BvcGrade of 2.5 becomes 0.025 in PVCGrade. Length is the EVC station minus the BVC
            // station, for example 1400 - 1000 = 400, and it turns negative if the stations are
            // entered in reverse order.
            double g1 = curve.BvcGrade / 100.0;
            double g2 = curve.EvcGrade / 100.0;
            // Change in grade from start to end: positive when the profile bends upward, negative
            // when it bends downward, for example -0.01 - 0.02 = -0.03.
            double deltaG = g2 - g1;

            // KValue is length divided by the fractional grade change, and 0 when the two grades
            // are equal, so a straight grade gives 0 rather than an infinite value. For example,
            // 400 from +2 to -1 percent gives deltaG -0.03 and KValue 400 / -0.03 ≈ -13333.3,
            // which keeps the sign of deltaG.
            var core = new Fenvafen.Core.Models.VerticalCurve
            {
                Name = name,
                Description = description,
                StartStation = curve.BvcStation,
                EndStation = curve.EvcStation,
                PVCStation = curve.BvcStation,
                PVCElevation = curve.BvcElevation,
                PVCGrade = g1,
                PVTStation = curve.EvcStation,
                PVTElevation = curve.EvcElevation,
                PVTGrade = g2,
                Length = length,
                KValue = Math.Abs(deltaG) > 0 ? length / deltaG : 0
            };

            return core;
        }


        #region Scour file I/O

        /// <summary>
        /// Rebuilds the scour cases from a project file. On entry _readLine must hold the count
        /// header, with the integer after an '='; a header with no '=' throws
        /// IndexOutOfRangeException at split[1]. Each case is then read as a name line, a hydraulic
        /// case line and four sections. Each section is a title line, possibly preceded by blank
        /// lines, followed by one line whose content decides whether a section body is parsed.
        /// </summary>
        private void ReadScourData(StreamReader sr)
        {
            // The static list is replaced rather than cleared in place, so cases from an earlier
            // file are dropped even when this file has zero cases. Any code still holding the old
            // list keeps its old contents.
            Scour.ScourModelList = new List<Scour.ScourModel>();
            string[] split = _readLine.Split('=');
            // The count comes from the text after the first '='. Any further '=' pieces on the
            // line are ignored.
            int numberOfCases = ParseToInteger(split[1]);
            // One line past the header is read before the count check, so the stream advances the
            // same way whether or not cases follow.
            _readLine = sr.ReadLine();
            // A zero or negative count returns here, which leaves an empty list and also skips the
            // report chart rebuild at the end.
            if (numberOfCases <= 0) return;

            for (int i = 0; i < numberOfCases; i++)
            {
                // A fresh model per case, so values from one case never carry into the next.
                Scour.ScourModel model = new Scour.ScourModel();
                // Skips blank separator lines. The loop also stops at end of stream, because
                // ReadLine then returns null, which is not equal to the empty string.
                do
                {
                    _readLine = sr.ReadLine();
                }
                while (_readLine == "");
                // With the null-conditional operators, a missing line yields a null Name instead
                // of a NullReferenceException. A line present without '=' still throws at index 1.
                // Trim drops the spaces around the value, so a line "Key = Case A" gives "Case A".
                split = _readLine?.Split('=');
                model.Name = split?[1].Trim();

                // The hydraulic case reference is read from the line directly after the name, with
                // no blank-line skip, so the two lines must be adjacent in the file.
                _readLine = sr.ReadLine();
                split = _readLine?.Split('=');
                model.HydCase = split?[1].Trim();

                // Read Degradation Data
                do
                {
                    _readLine = sr.ReadLine();
                }
                while (_readLine == "");
                _readLine = sr.ReadLine();
                if (!string.IsNullOrWhiteSpace(_readLine)) ReadDegradationData();

                // Read Contraction Data
                do
                {
                    _readLine = sr.ReadLine();
                }
                while (_readLine == "");
                // The line after each section title decides whether that section has a body: a
                // blank or whitespace-only line means nothing is parsed. Either way, the next
                // section's blank-skip loop reads a new line first, so this line is consumed and
                // never reread.
                _readLine = sr.ReadLine();
                if (!string.IsNullOrWhiteSpace(_readLine)) ReadContractionData();

                // Read Abutment Data
                do
                {
                    _readLine = sr.ReadLine();
                }
                while (_readLine == "");
                _readLine = sr.ReadLine();
                if (!string.IsNullOrWhiteSpace(_readLine)) ReadAbutmentData();
                
                // Read LocalPier Data
                do
                {
                    _readLine = sr.ReadLine();
                }
                while (_readLine == "");
                _readLine = sr.ReadLine();
                // The local pier reader receives the current line, the stream and this case's
                // model, so it can go on consuming lines itself. Wherever it leaves the stream
                // position is where the next case's blank-line skip begins, so it must stop at the
                // end of its own block.
                if (!string.IsNullOrWhiteSpace(_readLine)) ReadLocalPierData(_readLine, sr, model);
                
                // The model is added only after all four sections are read, so list order matches
                // file order. A case whose name repeats an earlier one is added again, not merged
                // with it.
                Scour.ScourModelList.Add(model);
            }
            // Runs once, after every case is in the list, so the report chart list is built from
            // the complete set; it is not reached when the count is zero or negative.
            CreateScourCaseChartListForReport();
        }

        private void ReadDegradationData()
        {
        }

        private void ReadAbutmentData()
        {
        }

        private void ReadContractionData()
        {
        }

        #endregion
    }
}

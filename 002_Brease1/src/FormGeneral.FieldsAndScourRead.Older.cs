/*
 * Declares the main form's public state (bridge identity, unit system, cross-slope settings, chart
 * helpers, a static loaded flag and file path) and the control fields for its tabs, and reads the
 * scour-case section of a saved text file. ReadScourData walks the file line by line through the
 * shared _readLine field. It builds one ScourModel per case from a name line, a hydraulic-case
 * line and four sections found by position: X contraction, Y contraction, abutments and local
 * piers. Each non-empty section is handed to its own reader, and the local pier reader also gets
 * the stream and the model. The caller must already have read the case-count line into _readLine,
 * and after all cases are read the report's scour chart list is built from the finished list.
 */
using System;
using System.Windows.Forms;
using Brease1.Superstructure;
using Brease1.XSectionData;
using System.IO;
using LogicNP.CryptoLicensing;
using Brease1.Superstructure.GeneralEditTools;
using Brease1.Displays;
using Brease1.Chart;
using Brease1.AppSetting;
using Brease1.Hydraulics;
using Brease1.Hydraulics.ScourAll;
using System.Collections.Generic;
using Brease1.Scour;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        public string CrossSlopeType;
        public double CrossSlopeHorizDist;
        public double ConstCrossSlope;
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
        /// <summary>
        /// The type is written as Chart.Chart to name the Chart class inside the Brease1.Chart
        /// namespace, since the field itself is also called Chart.
        /// </summary>
        public Chart.Chart Chart;
        public LicenseValidationForm ValidationForm;
        public FormReportPickList rptPick;
        /// <summary>
        /// Static, so one flag is shared by every FormGeneral instance rather than held per window.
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
        private System.Windows.Forms.Timer timerAutoSave;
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
        private ToolStripMenuItem deactivateLicenseToolStripMenuItem;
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
        /// <summary>
        /// Acts as the reader's cursor. ReadScourData expects it to hold the already-read count
        /// line on entry, overwrites it with every line it consumes, and passes it to
        /// ReadLocalPierData, so it is state shared between the read methods rather than a local.
        /// </summary>
        private string _readLine;
        private string[] _strVal;
        /// <summary>
        /// Static like IsFileLoaded, so the path is one value for the whole process, not one per
        /// form.
        /// </summary>
        public static string BreaseFile;
        /// <summary>
        /// These chart helper types are qualified with the Chart namespace for the same reason as
        /// the Chart field above.
        /// </summary>
        public Chart.Annotation anno;
        public Chart.InterSection intersection;
        public Chart.Pencil pencil;
        public Chart.Polyg polyg;
        public int VIndex;
        /// <summary>
        /// Consumes lines strictly in file order and never looks back, so the layout must match
        /// exactly: count line (already in _readLine), one separator line, then for each case a
        /// name line, a hydraulic case line, and four sections that are each a header followed by
        /// either a blank line or their data. Ends with _readLine holding the last line it read.
        /// </summary>
        private void ReadScourData(StreamReader sr)
        {
            // The list is replaced before the count is parsed, so any previously loaded cases are
            // dropped even when the file has zero cases or parsing later throws.
            Scour.ScourModelList = new List<ScourModel>();
            // Example: "Scour Cases = 2" splits into "Scour Cases " and " 2", and element 1 is
            // parsed as the count. A line without '=' throws IndexOutOfRangeException here, and a
            // null _readLine throws NullReferenceException.
            var tempObject = _readLine.Split('=');
            //number of scour cases
            var numberOfScourCases = ParseToInteger(tempObject[1]);
            // Exactly one line is discarded whatever its content, even when the count is zero, so
            // the line after the count must be the separator and not the first case.
            _readLine = sr.ReadLine(); //get off blank line
            // With a zero or negative count, nothing more is read and the report chart list is not
            // rebuilt, leaving only the empty list from above.
            if (numberOfScourCases > 0)
            {
                for (var i = 0; i < numberOfScourCases; i++)
                {
                    ScourModel m = new ScourModel();
                    // The do-while always reads at least one line and stops at the first line that
                    // is not exactly empty. A whitespace-only line therefore stops it, and at end
                    // of stream ReadLine returns null, which also ends the loop.
                    do
                    {
                        _readLine = sr.ReadLine();
                    } while (_readLine == "");//read blanks too
                    // The null-conditional operators mean that at end of stream Name becomes null
                    // instead of throwing. Only element 1 is kept: "Name = A=B" splits into "Name
                    // ", " A" and "B", so Name is "A".
                    tempObject = _readLine?.Split('=');
                    m.Name = tempObject?[1].Trim();
                    // The hydraulic case is taken from the very next line with no blank skipping,
                    // so it must follow the name line directly. For example, "Hydraulic Case =
                    // Q100" gives "Q100", while a blank line there would throw on tempObject[1].
                    _readLine = sr.ReadLine(); //hydraulic case
                    tempObject = _readLine?.Split('=');
                    m.HydCase = tempObject?[1].Trim();
                    // The header's text is never checked; the loop just lands on the next
                    // non-empty line. Sections are recognised only by their order: X contraction,
                    // Y contraction, abutments, local piers.
                    do
                    {
                        _readLine = sr.ReadLine();
                    } while (_readLine == ""); //to an "X contraction"
                    // This is the line right after the header. IsNullOrWhiteSpace is true for a
                    // blank line, a whitespace-only line or end of stream (null), so in those
                    // cases the section reader is skipped.
                    _readLine = sr.ReadLine();
                    if (!string.IsNullOrWhiteSpace(_readLine))
                    {
                        //if there IS contraction data in this scour, read it
                        ReadContractionData();
                    }
                    // If the X section was empty, _readLine is the blank line that followed its
                    // header, and this loop skips it and any further blanks to reach the Y
                    // contraction header.
                    do
                    {
                        _readLine = sr.ReadLine();
                    } while (_readLine == ""); //to a "Y contraction"
                    // Same header-then-first-line check as the X section: a blank here means the
                    // case has no Y contraction data.
                    _readLine = sr.ReadLine();
                    if (!string.IsNullOrWhiteSpace(_readLine))
                    {
                        //if there IS contraction data in this scour,
                        ReadContractionData();
                    }
                    // Skips the blank lines between the previous section and the abutment header,
                    // mirroring the two contraction sections.
                    do
                    {
                        _readLine = sr.ReadLine();
                    } while (_readLine == ""); //to abutments
                    // A blank line after the abutment header marks the case as having no abutment
                    // data.
                    _readLine = sr.ReadLine();
                    if (!string.IsNullOrWhiteSpace(_readLine))
                    {
                        //if there IS abutment data in this scour, read it
                        ReadAbutmentData();
                    }
                    // The local pier header is the fourth non-empty line after the hydraulic case
                    // line when the earlier sections are empty.
                    do
                    {
                        _readLine = sr.ReadLine();
                    } while (_readLine == ""); //to local Piers
                    // The line after the pier header is kept in _readLine and, when non-blank,
                    // becomes the first pier data line handed to the reader below.
                    _readLine = sr.ReadLine();
                    if (!string.IsNullOrWhiteSpace(_readLine))
                    {
                        //if there IS local pier data in this scour, read it
                        ReadLocalPierData(_readLine, sr, m);
                    }
                    // Models are added after all four sections, in file order, so the list index
                    // of a case matches its position in the file.
                    Scour.ScourModelList.Add(m);
                }//End for loop through scourCase Data
                // Runs once after the last case, only when the count is positive, so the report
                // chart list is built from the complete set of cases just read.
                CreateScourCaseChartListForReport();
            }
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
    }
}

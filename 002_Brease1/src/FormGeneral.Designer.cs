using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Creates every control first, then suspends layout before setting any properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this.startNewBridgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openExistingBridgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoSavetoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registrationStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minimizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuVariableStructuralDepth = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripModifySelection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDeleteSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuXSData = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editThisDataPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteThisDataPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbVerticalAdjustment = new System.Windows.Forms.TextBox();
            this.tbVerticalOffset = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuBridgeItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyBridgeItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedBridgeItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.gboxXSCollectionInfo = new System.Windows.Forms.GroupBox();
            this.buttonImportXSection = new System.Windows.Forms.Button();
            this.tbConstantVerticalElevation = new System.Windows.Forms.TextBox();
            this.lblConstVertElev = new System.Windows.Forms.Label();
            this.cboxVertRef = new System.Windows.Forms.CheckBox();
            this.lblReferenceConstantVerticalElevation = new System.Windows.Forms.Label();
            this.gboxXSType = new System.Windows.Forms.GroupBox();
            this.radioPlans = new System.Windows.Forms.RadioButton();
            this.radioXSection = new System.Windows.Forms.RadioButton();
            this.btnCreateXSection = new System.Windows.Forms.Button();
            this.btnDeleteXSection = new System.Windows.Forms.Button();
            this.btnAddNewXSPoints = new System.Windows.Forms.Button();
            this.tbXSVertAdjust = new System.Windows.Forms.TextBox();
            this.tbXSVertOffset = new System.Windows.Forms.TextBox();
            this.lblXSComments = new System.Windows.Forms.Label();
            this.tbXSComments = new System.Windows.Forms.TextBox();
            this.tbXSCollectedBy = new System.Windows.Forms.TextBox();
            this.lblXSCollectedBy = new System.Windows.Forms.Label();
            this.lblXSVertOffset = new System.Windows.Forms.Label();
            this.lblXSVertAdjustment = new System.Windows.Forms.Label();
            this.lblXSReferenceItemYesNo = new System.Windows.Forms.Label();
            this.cboxRefFace = new System.Windows.Forms.CheckBox();
            this.btnExportXSection = new System.Windows.Forms.Button();
            this.calendarXS = new System.Windows.Forms.DateTimePicker();
            this.comboXSDate = new System.Windows.Forms.ComboBox();
            this.btnChangeXSDate = new System.Windows.Forms.Button();
            this.lblCurrentSectionDate = new System.Windows.Forms.Label();
            this.gboxXSInput = new System.Windows.Forms.GroupBox();
            this.comboXSPtDescription = new System.Windows.Forms.ComboBox();
            this.btnNextPt = new System.Windows.Forms.Button();
            this.lblXSDescription = new System.Windows.Forms.Label();
            this.cboxAddVerticalAdjust = new System.Windows.Forms.CheckBox();
            this.lblXSAddVAdj = new System.Windows.Forms.Label();
            this.tbXSVerticalDist = new System.Windows.Forms.TextBox();
            this.tbXSHorizDist = new System.Windows.Forms.TextBox();
            this.lblXSVDist = new System.Windows.Forms.Label();
            this.lblXSHDist = new System.Windows.Forms.Label();
            this.comboXSFromItem = new System.Windows.Forms.ComboBox();
            this.lblXSFromItem = new System.Windows.Forms.Label();
            this.tbXSPtNo = new System.Windows.Forms.TextBox();
            this.lblXSPtNo = new System.Windows.Forms.Label();
            this.tbSubItemStation = new System.Windows.Forms.TextBox();
            this.comboSubEntryNumber = new System.Windows.Forms.ComboBox();
            this.tbBridgeSkew = new System.Windows.Forms.TextBox();
            this.comboApplyVaryDepthRt = new System.Windows.Forms.ComboBox();
            this.radioBent = new System.Windows.Forms.RadioButton();
            this.radioAbutment = new System.Windows.Forms.RadioButton();
            this.radioPier = new System.Windows.Forms.RadioButton();
            this.comboApplyVaryDepthLt = new System.Windows.Forms.ComboBox();
            this.tbPileWidth = new System.Windows.Forms.TextBox();
            this.tbPTE = new System.Windows.Forms.TextBox();
            this.tbNumPiles = new System.Windows.Forms.TextBox();
            this.tbPileSpacing = new System.Windows.Forms.TextBox();
            this.tbFootingWidth = new System.Windows.Forms.TextBox();
            this.tbFootingThickness = new System.Windows.Forms.TextBox();
            this.tbBOF = new System.Windows.Forms.TextBox();
            this.tbBOTremie = new System.Windows.Forms.TextBox();
            this.tbColTopWidth = new System.Windows.Forms.TextBox();
            this.tbColBottomWidth = new System.Windows.Forms.TextBox();
            this.btnSaveDataForSubItem = new System.Windows.Forms.Button();
            this.comboFoundationType = new System.Windows.Forms.ComboBox();
            this.btnPreviewBridgeItem = new System.Windows.Forms.Button();
            this.btnCreateNewSubItem = new System.Windows.Forms.Button();
            this.radioLtSide = new System.Windows.Forms.RadioButton();
            this.radioRtSide = new System.Windows.Forms.RadioButton();
            this.tbVariableDepthDistance = new System.Windows.Forms.TextBox();
            this.btnAddVariableDepthPt = new System.Windows.Forms.Button();
            this.tbVariableDepth = new System.Windows.Forms.TextBox();
            this.btnCopyVaryingDepth = new System.Windows.Forms.Button();
            this.tbConstantStructuralDepth = new System.Windows.Forms.TextBox();
            this.cboxConstantStructuralDepth = new System.Windows.Forms.CheckBox();
            this.cboxVaryingStructuralDepth = new System.Windows.Forms.CheckBox();
            this.comboVariableDepthTemplate = new System.Windows.Forms.ComboBox();
            this.btnCreateNewSDTemplate = new System.Windows.Forms.Button();
            this.radioConstantCrossSlope = new System.Windows.Forms.RadioButton();
            this.radioVaryingCrossSlope = new System.Windows.Forms.RadioButton();
            this.tbVaryCrossSlopeStation = new System.Windows.Forms.TextBox();
            this.tbVaryCrossSlope = new System.Windows.Forms.TextBox();
            this.btnSaveCrossSlope = new System.Windows.Forms.Button();
            this.tbConstantCrossSlope = new System.Windows.Forms.TextBox();
            this.tbCSHorizDist = new System.Windows.Forms.TextBox();
            this.radioLevel = new System.Windows.Forms.RadioButton();
            this.radioConstantGrade = new System.Windows.Forms.RadioButton();
            this.radioVerticalCurves = new System.Windows.Forms.RadioButton();
            this.tbLevelElevation = new System.Windows.Forms.TextBox();
            this.tbCGStation = new System.Windows.Forms.TextBox();
            this.tbCGElevation = new System.Windows.Forms.TextBox();
            this.tbCGGrade = new System.Windows.Forms.TextBox();
            this.tbEVCStation = new System.Windows.Forms.TextBox();
            this.tbEVCElevation = new System.Windows.Forms.TextBox();
            this.tbEVCGrade = new System.Windows.Forms.TextBox();
            this.tbBVCStation = new System.Windows.Forms.TextBox();
            this.tbBVCElevation = new System.Windows.Forms.TextBox();
            this.tbBVCGrade = new System.Windows.Forms.TextBox();
            this.comboVerticalCurveNumber = new System.Windows.Forms.ComboBox();
            this.btnSaveVerticalCurve = new System.Windows.Forms.Button();
            this.btnCreateVerticalCurve = new System.Windows.Forms.Button();
            this.gboxSide = new System.Windows.Forms.GroupBox();
            this.radioDownstream = new System.Windows.Forms.RadioButton();
            this.radioUpstream = new System.Windows.Forms.RadioButton();
            this.gboxUnitSystem = new System.Windows.Forms.GroupBox();
            this.radioMetric = new System.Windows.Forms.RadioButton();
            this.radioEnglish = new System.Windows.Forms.RadioButton();
            this.tbBridgeID = new System.Windows.Forms.TextBox();
            this.tbBridgeName = new System.Windows.Forms.TextBox();
            this.tbBridgeLocation = new System.Windows.Forms.TextBox();
            this.btnDuplicateSubItem = new System.Windows.Forms.Button();
            this.btnDeleteSubItem = new System.Windows.Forms.Button();
            this.btnLOTB = new System.Windows.Forms.Button();
            this.tbCurrentUser = new System.Windows.Forms.TextBox();
            this.tbOriginalUser = new System.Windows.Forms.TextBox();
            this.tabGeneralForm = new System.Windows.Forms.TabControl();
            this.tabProjectInfo = new System.Windows.Forms.TabPage();
            this.gBoxUserInfo = new System.Windows.Forms.GroupBox();
            this.lblCurrentUser = new System.Windows.Forms.Label();
            this.lblOriginalUser = new System.Windows.Forms.Label();
            this.gboxBridgeInfo = new System.Windows.Forms.GroupBox();
            this.scourPanelTemp = new System.Windows.Forms.Panel();
            this.lblBridgeName = new System.Windows.Forms.Label();
            this.lblBridgeLocation = new System.Windows.Forms.Label();
            this.lblBrideID = new System.Windows.Forms.Label();
            this.hydraulicsPanelTemp = new System.Windows.Forms.Panel();
            this.tabVerticalAlignment = new System.Windows.Forms.TabPage();
            this.pnlAlignment = new System.Windows.Forms.Panel();
            this.listViewVCs = new System.Windows.Forms.ListView();
            this.columnNo = new System.Windows.Forms.ColumnHeader();
            this.columnBVCSta = new System.Windows.Forms.ColumnHeader();
            this.columnBVCEl = new System.Windows.Forms.ColumnHeader();
            this.columnBVCGrade = new System.Windows.Forms.ColumnHeader();
            this.columnEVCSta = new System.Windows.Forms.ColumnHeader();
            this.columnEVCEl = new System.Windows.Forms.ColumnHeader();
            this.columnEVCGrade = new System.Windows.Forms.ColumnHeader();
            this.contextVCMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteVerticalCurveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblVCSummary = new System.Windows.Forms.Label();
            this.lblVerticalCurve = new System.Windows.Forms.Label();
            this.gboxBVC = new System.Windows.Forms.GroupBox();
            this.lblBVCGrade = new System.Windows.Forms.Label();
            this.lblBVCElevation = new System.Windows.Forms.Label();
            this.lblDefineBVC = new System.Windows.Forms.Label();
            this.lblBVCStation = new System.Windows.Forms.Label();
            this.gboxEVC = new System.Windows.Forms.GroupBox();
            this.lblEVCGrade = new System.Windows.Forms.Label();
            this.lblEVCElevation = new System.Windows.Forms.Label();
            this.lblDefineEVC = new System.Windows.Forms.Label();
            this.lblEVCStation = new System.Windows.Forms.Label();
            this.gboxConstantGrade = new System.Windows.Forms.GroupBox();
            this.lblCGGrade = new System.Windows.Forms.Label();
            this.lblCGElevation = new System.Windows.Forms.Label();
            this.lblDefineConstantGrade = new System.Windows.Forms.Label();
            this.lblCGStation = new System.Windows.Forms.Label();
            this.gboxLevel = new System.Windows.Forms.GroupBox();
            this.lblDefineLevel = new System.Windows.Forms.Label();
            this.lblLevelGrade = new System.Windows.Forms.Label();
            this.gboxVerticalAlignment = new System.Windows.Forms.GroupBox();
            this.lblSelectVA = new System.Windows.Forms.Label();
            this.tabCrossSlope = new System.Windows.Forms.TabPage();
            this.lblHorizDistToLayout = new System.Windows.Forms.Label();
            this.gboxConstantCrossSlope = new System.Windows.Forms.GroupBox();
            this.lblCCSDirections = new System.Windows.Forms.Label();
            this.pnlConstantCrossSlope = new System.Windows.Forms.Panel();
            this.lblConstCrossSlope = new System.Windows.Forms.Label();
            this.listViewVariableCrossSlope = new System.Windows.Forms.ListView();
            this.Station = new System.Windows.Forms.ColumnHeader();
            this.CrossSlope = new System.Windows.Forms.ColumnHeader();
            this.contextVCSMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteCrossSlopeEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCrossSlopeEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblSelectCrossSlopeType = new System.Windows.Forms.Label();
            this.gboxVaryingCrossSlope = new System.Windows.Forms.GroupBox();
            this.lblVaryCrossSlope = new System.Windows.Forms.Label();
            this.lblVaryCSDirections = new System.Windows.Forms.Label();
            this.pnlVaryCrossSlope = new System.Windows.Forms.Panel();
            this.lblVCSStation = new System.Windows.Forms.Label();
            this.gboxCloseSlopeType = new System.Windows.Forms.GroupBox();
            this.tabSuperstructure = new System.Windows.Forms.TabPage();
            this.gboxVariableDepthValues = new System.Windows.Forms.GroupBox();
            this.lblVariableDepthSummary = new System.Windows.Forms.Label();
            this.listViewVariableKeyPts = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.picVariableDepth = new System.Windows.Forms.PictureBox();
            this.gboxVariableDepthNumber = new System.Windows.Forms.GroupBox();
            this.lblVariableDepthNumber = new System.Windows.Forms.Label();
            this.gboxTypeStructuralDepth = new System.Windows.Forms.GroupBox();
            this.lblConstantStructuralDepth = new System.Windows.Forms.Label();
            this.lblSelectTypeSD = new System.Windows.Forms.Label();
            this.gboxVariableDepthPicture = new System.Windows.Forms.GroupBox();
            this.pnlVSDPictureLeft = new System.Windows.Forms.Panel();
            this.lblVariableStructuralDepthData = new System.Windows.Forms.Label();
            this.lblVSDDistance = new System.Windows.Forms.Label();
            this.lblVariableDepth = new System.Windows.Forms.Label();
            this.gbBoxVaryDepthSide = new System.Windows.Forms.GroupBox();
            this.pnlVSDPictureRight = new System.Windows.Forms.Panel();
            this.lblVariableDepthDirections = new System.Windows.Forms.Label();
            this.tabSubstructure = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gboxFoundationType = new System.Windows.Forms.GroupBox();
            this.gboxColumn = new System.Windows.Forms.GroupBox();
            this.lblColBottomWidth = new System.Windows.Forms.Label();
            this.lblColTopWidth = new System.Windows.Forms.Label();
            this.gboxFooting = new System.Windows.Forms.GroupBox();
            this.lblBOTremie = new System.Windows.Forms.Label();
            this.lblBOF = new System.Windows.Forms.Label();
            this.lblFootingThickness = new System.Windows.Forms.Label();
            this.lblFootingWidth = new System.Windows.Forms.Label();
            this.gboxPiles = new System.Windows.Forms.GroupBox();
            this.lblPileSpacing = new System.Windows.Forms.Label();
            this.lblPTE = new System.Windows.Forms.Label();
            this.lblPileWidth = new System.Windows.Forms.Label();
            this.lblNumPiles = new System.Windows.Forms.Label();
            this.gboxSubstructureData = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.tbSubNumber = new System.Windows.Forms.TextBox();
            this.gboxSubNameType = new System.Windows.Forms.GroupBox();
            this.lblSubNameType = new System.Windows.Forms.Label();
            this.lblApplyVariableDepth = new System.Windows.Forms.Label();
            this.lblRtSide = new System.Windows.Forms.Label();
            this.lblLtSide = new System.Windows.Forms.Label();
            this.lblBridgeSkew = new System.Windows.Forms.Label();
            this.lblEntryNo = new System.Windows.Forms.Label();
            this.lblCLStation = new System.Windows.Forms.Label();
            this.dataGridSummaryBridgeItems = new System.Windows.Forms.DataGridView();
            this.ColItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSkew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FoundationType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColColTopWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColColBotWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFtgWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFtgHt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBOF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBOT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPileWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPTE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColNumPiles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPileSpacing = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColVarDepthLt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColVarDepthRt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSummaryBridgeItems = new System.Windows.Forms.Label();
            this.tabCrossSection = new System.Windows.Forms.TabPage();
            this.listViewXS = new System.Windows.Forms.ListView();
            this.columnPtNo = new System.Windows.Forms.ColumnHeader();
            this.columnFromItem = new System.Windows.Forms.ColumnHeader();
            this.columnHorizDist = new System.Windows.Forms.ColumnHeader();
            this.columnVertDist = new System.Windows.Forms.ColumnHeader();
            this.columnAddVertAdjust = new System.Windows.Forms.ColumnHeader();
            this.columnXSDescription = new System.Windows.Forms.ColumnHeader();
            this.columnXSStation = new System.Windows.Forms.ColumnHeader();
            this.columnXSElev = new System.Windows.Forms.ColumnHeader();
            this.tabHydraulics = new System.Windows.Forms.TabPage();
            this.stressCheckbox = new System.Windows.Forms.CheckBox();
            this.estimeRiskBtn = new System.Windows.Forms.Button();
            this.hydraulicsButton = new System.Windows.Forms.Button();
            this.dischargeCheckbox = new System.Windows.Forms.CheckBox();
            this.toggleRatingCurveBtn = new System.Windows.Forms.Button();
            this.velocityCheckbox = new System.Windows.Forms.CheckBox();
            this.solveGroupBox = new System.Windows.Forms.GroupBox();
            this.backWaterTextBox = new System.Windows.Forms.TextBox();
            this.labelBackWater = new System.Windows.Forms.Label();
            this.rightOverbankBtn = new System.Windows.Forms.Button();
            this.leftOverbankBtn = new System.Windows.Forms.Button();
            this.manGroupBox = new System.Windows.Forms.GroupBox();
            this.multipleManButton = new System.Windows.Forms.RadioButton();
            this.singleManButton = new System.Windows.Forms.RadioButton();
            this.manningsButton = new System.Windows.Forms.Button();
            this.manningsTextBox = new System.Windows.Forms.TextBox();
            this.velLabel = new System.Windows.Forms.Label();
            this.xsSlices = new System.Windows.Forms.NumericUpDown();
            this.flowRateTextBox = new System.Windows.Forms.TextBox();
            this.flowRateLabel = new System.Windows.Forms.Label();
            this.normalizationTextBox = new System.Windows.Forms.TextBox();
            this.slopeTextBox = new System.Windows.Forms.TextBox();
            this.knownHydraulicsLabel4 = new System.Windows.Forms.Label();
            this.wselTextBox = new System.Windows.Forms.TextBox();
            this.wselLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.knownHydraulicsLabel3 = new System.Windows.Forms.Label();
            this.overBanksComboBox = new System.Windows.Forms.ComboBox();
            this.caseGroupBox = new System.Windows.Forms.GroupBox();
            this.solveHydraulicsLabel = new System.Windows.Forms.Label();
            this.XSHydraulicsLabel = new System.Windows.Forms.Label();
            this.chartHydraulicsLabel = new System.Windows.Forms.Label();
            this.solveHydraulicsCombo = new System.Windows.Forms.ComboBox();
            this.XSHydraulicsCombo = new System.Windows.Forms.ComboBox();
            this.chartHydraulicsCombo = new System.Windows.Forms.ComboBox();
            this.hydraulicsPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.criticalDepth = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.ss3 = new System.Windows.Forms.Label();
            this.ss2 = new System.Windows.Forms.Label();
            this.ss1 = new System.Windows.Forms.Label();
            this.hd3 = new System.Windows.Forms.Label();
            this.hd2 = new System.Windows.Forms.Label();
            this.hd1 = new System.Windows.Forms.Label();
            this.wp3 = new System.Windows.Forms.Label();
            this.wp2 = new System.Windows.Forms.Label();
            this.cm3 = new System.Windows.Forms.Label();
            this.cm2 = new System.Windows.Forms.Label();
            this.wp1 = new System.Windows.Forms.Label();
            this.fa3 = new System.Windows.Forms.Label();
            this.fa2 = new System.Windows.Forms.Label();
            this.av3 = new System.Windows.Forms.Label();
            this.cm1 = new System.Windows.Forms.Label();
            this.av2 = new System.Windows.Forms.Label();
            this.fr3 = new System.Windows.Forms.Label();
            this.fa1 = new System.Windows.Forms.Label();
            this.fr2 = new System.Windows.Forms.Label();
            this.av1 = new System.Windows.Forms.Label();
            this.fr1 = new System.Windows.Forms.Label();
            this.flowRateOutput = new System.Windows.Forms.Label();
            this.maxVelocity = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.hydraulicRadius = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.froudeNumber = new System.Windows.Forms.Label();
            this.topWidth = new System.Windows.Forms.Label();
            this.wselOutput = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.maxFlowDepth = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabScour = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.hydCasesCombo = new System.Windows.Forms.ComboBox();
            this.xSectionCombo = new System.Windows.Forms.ComboBox();
            this.scourCaseCombo = new System.Windows.Forms.ComboBox();
            this.scourPanelMain = new System.Windows.Forms.Panel();
            this.scourSolveBtn = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.localPierCheck = new System.Windows.Forms.CheckBox();
            this.contractionCheck = new System.Windows.Forms.CheckBox();
            this.abutmentCheck = new System.Windows.Forms.CheckBox();
            this.degradationCheck = new System.Windows.Forms.CheckBox();
            this.tbConstVertElev = new System.Windows.Forms.TextBox();
            this.timerAutoSave = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.contextMenuVariableStructuralDepth.SuspendLayout();
            this.contextMenuXSData.SuspendLayout();
            this.contextMenuBridgeItems.SuspendLayout();
            this.gboxXSCollectionInfo.SuspendLayout();
            this.gboxXSType.SuspendLayout();
            this.gboxXSInput.SuspendLayout();
            this.gboxSide.SuspendLayout();
            this.gboxUnitSystem.SuspendLayout();
            this.tabGeneralForm.SuspendLayout();
            this.tabProjectInfo.SuspendLayout();
            this.gBoxUserInfo.SuspendLayout();
            this.gboxBridgeInfo.SuspendLayout();
            this.tabVerticalAlignment.SuspendLayout();
            this.pnlAlignment.SuspendLayout();
            this.contextVCMenuStrip.SuspendLayout();
            this.gboxBVC.SuspendLayout();
            this.gboxEVC.SuspendLayout();
            this.gboxConstantGrade.SuspendLayout();
            this.gboxLevel.SuspendLayout();
            this.gboxVerticalAlignment.SuspendLayout();
            this.tabCrossSlope.SuspendLayout();
            this.gboxConstantCrossSlope.SuspendLayout();
            this.contextVCSMenuStrip.SuspendLayout();
            this.gboxVaryingCrossSlope.SuspendLayout();
            this.gboxCloseSlopeType.SuspendLayout();
            this.tabSuperstructure.SuspendLayout();
            this.gboxVariableDepthValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVariableDepth)).BeginInit();
            this.gboxVariableDepthNumber.SuspendLayout();
            this.gboxTypeStructuralDepth.SuspendLayout();
            this.gboxVariableDepthPicture.SuspendLayout();
            this.gbBoxVaryDepthSide.SuspendLayout();
            this.tabSubstructure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gboxFoundationType.SuspendLayout();
            this.gboxColumn.SuspendLayout();
            this.gboxFooting.SuspendLayout();
            this.gboxPiles.SuspendLayout();
            this.gboxSubstructureData.SuspendLayout();
            this.gboxSubNameType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSummaryBridgeItems)).BeginInit();
            this.tabCrossSection.SuspendLayout();
            this.tabHydraulics.SuspendLayout();
            this.solveGroupBox.SuspendLayout();
            this.manGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xsSlices)).BeginInit();
            this.caseGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabScour.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuGeneral,
            this.chartToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
            this.menuStrip1.Size = new System.Drawing.Size(1121, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuGeneral
            // 
            this.menuGeneral.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startNewBridgeToolStripMenuItem,
            this.openExistingBridgeToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.autoSavetoolStripMenuItem,
            this.writeReportToolStripMenuItem,
            this.registrationToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.menuGeneral.Name = "menuGeneral";
            this.menuGeneral.Size = new System.Drawing.Size(37, 19);
            this.menuGeneral.Text = "File";
            // 
            // startNewBridgeToolStripMenuItem
            // 
            this.startNewBridgeToolStripMenuItem.Name = "startNewBridgeToolStripMenuItem";
            this.startNewBridgeToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.startNewBridgeToolStripMenuItem.Text = "Start New Project";
            this.startNewBridgeToolStripMenuItem.Click += new System.EventHandler(this.startNewBridgeToolStripMenuItem_Click);
            // 
            // openExistingBridgeToolStripMenuItem
            // 
            this.openExistingBridgeToolStripMenuItem.Name = "openExistingBridgeToolStripMenuItem";
            this.openExistingBridgeToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.openExistingBridgeToolStripMenuItem.Text = "Open Existing Project";
            this.openExistingBridgeToolStripMenuItem.Click += new System.EventHandler(this.openExistingBridgeToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // autoSavetoolStripMenuItem
            // 
            this.autoSavetoolStripMenuItem.CheckOnClick = true;
            this.autoSavetoolStripMenuItem.Name = "autoSavetoolStripMenuItem";
            this.autoSavetoolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.autoSavetoolStripMenuItem.Text = "AutoSave (1 minute)";
            this.autoSavetoolStripMenuItem.Click += new System.EventHandler(this.autoSavetoolStripMenuItem_Click);
            // 
            // writeReportToolStripMenuItem
            // 
            this.writeReportToolStripMenuItem.Name = "writeReportToolStripMenuItem";
            this.writeReportToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.writeReportToolStripMenuItem.Text = "Write Report";
            this.writeReportToolStripMenuItem.Click += new System.EventHandler(this.writeReportToolStripMenuItem_Click);
            // 
            // registrationToolStripMenuItem
            // 
            this.registrationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.registrationStatusToolStripMenuItem,
            this.registerProgramToolStripMenuItem});
            this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
            this.registrationToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.registrationToolStripMenuItem.Text = "Registration";
            // 
            // registrationStatusToolStripMenuItem
            // 
            this.registrationStatusToolStripMenuItem.Name = "registrationStatusToolStripMenuItem";
            this.registrationStatusToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.registrationStatusToolStripMenuItem.Text = "Registration Status";
            this.registrationStatusToolStripMenuItem.Click += new System.EventHandler(this.registrationStatusToolStripMenuItem_Click);
            // 
            // registerProgramToolStripMenuItem
            // 
            this.registerProgramToolStripMenuItem.Name = "registerProgramToolStripMenuItem";
            this.registerProgramToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.registerProgramToolStripMenuItem.Text = "Register Program";
            this.registerProgramToolStripMenuItem.Click += new System.EventHandler(this.registerProgramToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // chartToolStripMenuItem
            // 
            this.chartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewChartToolStripMenuItem});
            this.chartToolStripMenuItem.Name = "chartToolStripMenuItem";
            this.chartToolStripMenuItem.Size = new System.Drawing.Size(48, 19);
            this.chartToolStripMenuItem.Text = "Chart";
            // 
            // viewChartToolStripMenuItem
            // 
            this.viewChartToolStripMenuItem.Name = "viewChartToolStripMenuItem";
            this.viewChartToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.viewChartToolStripMenuItem.Text = "View Chart";
            this.viewChartToolStripMenuItem.Click += new System.EventHandler(this.viewChartToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.minimizeToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(63, 19);
            this.helpToolStripMenuItem.Text = "Window";
            // 
            // minimizeToolStripMenuItem
            // 
            this.minimizeToolStripMenuItem.Name = "minimizeToolStripMenuItem";
            this.minimizeToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.minimizeToolStripMenuItem.Text = "Minimize";
            this.minimizeToolStripMenuItem.Click += new System.EventHandler(this.minimizeToolStripMenuItem_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 572);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1121, 25);
            this.statusStrip1.TabIndex = 9;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 165);
            // 
            // contextMenuVariableStructuralDepth
            // 
            this.contextMenuVariableStructuralDepth.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuVariableStructuralDepth.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripModifySelection,
            this.toolStripDeleteSelection});
            this.contextMenuVariableStructuralDepth.Name = "contextMenuVariableStructuralDepth";
            this.contextMenuVariableStructuralDepth.Size = new System.Drawing.Size(108, 48);
            // 
            // toolStripModifySelection
            // 
            this.toolStripModifySelection.Name = "toolStripModifySelection";
            this.toolStripModifySelection.Size = new System.Drawing.Size(107, 22);
            this.toolStripModifySelection.Text = "Edit";
            this.toolStripModifySelection.Click += new System.EventHandler(this.toolStripModifySelection_Click);
            // 
            // toolStripDeleteSelection
            // 
            this.toolStripDeleteSelection.Name = "toolStripDeleteSelection";
            this.toolStripDeleteSelection.Size = new System.Drawing.Size(107, 22);
            this.toolStripDeleteSelection.Text = "Delete";
            this.toolStripDeleteSelection.Click += new System.EventHandler(this.toolStripDeleteSelection_Click);
            // 
            // contextMenuXSData
            // 
            this.contextMenuXSData.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuXSData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editThisDataPointToolStripMenuItem,
            this.deleteThisDataPointToolStripMenuItem});
            this.contextMenuXSData.Name = "contextMenuStrip1";
            this.contextMenuXSData.Size = new System.Drawing.Size(108, 48);
            // 
            // editThisDataPointToolStripMenuItem
            // 
            this.editThisDataPointToolStripMenuItem.Name = "editThisDataPointToolStripMenuItem";
            this.editThisDataPointToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.editThisDataPointToolStripMenuItem.Text = "Edit";
            this.editThisDataPointToolStripMenuItem.Click += new System.EventHandler(this.editThisDataPointToolStripMenuItem_Click);
            // 
            // deleteThisDataPointToolStripMenuItem
            // 
            this.deleteThisDataPointToolStripMenuItem.Name = "deleteThisDataPointToolStripMenuItem";
            this.deleteThisDataPointToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteThisDataPointToolStripMenuItem.Text = "Delete";
            this.deleteThisDataPointToolStripMenuItem.Click += new System.EventHandler(this.deleteThisDataPointToolStripMenuItem_Click);
            // 
            // tbVerticalAdjustment
            // 
            this.tbVerticalAdjustment.ForeColor = System.Drawing.Color.Black;
            this.tbVerticalAdjustment.Location = new System.Drawing.Point(278, 319);
            this.tbVerticalAdjustment.Name = "tbVerticalAdjustment";
            this.tbVerticalAdjustment.Size = new System.Drawing.Size(49, 20);
            this.tbVerticalAdjustment.TabIndex = 21;
            // 
            // tbVerticalOffset
            // 
            this.tbVerticalOffset.ForeColor = System.Drawing.Color.Black;
            this.tbVerticalOffset.Location = new System.Drawing.Point(278, 268);
            this.tbVerticalOffset.Name = "tbVerticalOffset";
            this.tbVerticalOffset.Size = new System.Drawing.Size(49, 20);
            this.tbVerticalOffset.TabIndex = 19;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // contextMenuBridgeItems
            // 
            this.contextMenuBridgeItems.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuBridgeItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyBridgeItemToolStripMenuItem,
            this.deleteSelectedBridgeItemToolStripMenuItem});
            this.contextMenuBridgeItems.Name = "contextMenuBridgeItems";
            this.contextMenuBridgeItems.Size = new System.Drawing.Size(219, 48);
            // 
            // copyBridgeItemToolStripMenuItem
            // 
            this.copyBridgeItemToolStripMenuItem.Name = "copyBridgeItemToolStripMenuItem";
            this.copyBridgeItemToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.copyBridgeItemToolStripMenuItem.Text = "Copy Selected Bridge Item";
            this.copyBridgeItemToolStripMenuItem.Click += new System.EventHandler(this.copyBridgeItemToolStripMenuItem_Click);
            // 
            // deleteSelectedBridgeItemToolStripMenuItem
            // 
            this.deleteSelectedBridgeItemToolStripMenuItem.Name = "deleteSelectedBridgeItemToolStripMenuItem";
            this.deleteSelectedBridgeItemToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.deleteSelectedBridgeItemToolStripMenuItem.Text = "Delete Selected Bridge Item";
            this.deleteSelectedBridgeItemToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedBridgeItemToolStripMenuItem_Click);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,
    "C-BrEase.chm");
            // 
            // gboxXSCollectionInfo
            // 
            this.gboxXSCollectionInfo.BackColor = System.Drawing.Color.Transparent;
            this.gboxXSCollectionInfo.Controls.Add(this.buttonImportXSection);
            this.gboxXSCollectionInfo.Controls.Add(this.tbConstantVerticalElevation);
            this.gboxXSCollectionInfo.Controls.Add(this.lblConstVertElev);
            this.gboxXSCollectionInfo.Controls.Add(this.cboxVertRef);
            this.gboxXSCollectionInfo.Controls.Add(this.lblReferenceConstantVerticalElevation);
            this.gboxXSCollectionInfo.Controls.Add(this.gboxXSType);
            this.gboxXSCollectionInfo.Controls.Add(this.btnCreateXSection);
            this.gboxXSCollectionInfo.Controls.Add(this.btnDeleteXSection);
            this.gboxXSCollectionInfo.Controls.Add(this.btnAddNewXSPoints);
            this.gboxXSCollectionInfo.Controls.Add(this.tbXSVertAdjust);
            this.gboxXSCollectionInfo.Controls.Add(this.tbXSVertOffset);
            this.gboxXSCollectionInfo.Controls.Add(this.lblXSComments);
            this.gboxXSCollectionInfo.Controls.Add(this.tbXSComments);
            this.gboxXSCollectionInfo.Controls.Add(this.tbXSCollectedBy);
            this.gboxXSCollectionInfo.Controls.Add(this.lblXSCollectedBy);
            this.gboxXSCollectionInfo.Controls.Add(this.lblXSVertOffset);
            this.gboxXSCollectionInfo.Controls.Add(this.lblXSVertAdjustment);
            this.gboxXSCollectionInfo.Controls.Add(this.lblXSReferenceItemYesNo);
            this.gboxXSCollectionInfo.Controls.Add(this.cboxRefFace);
            this.gboxXSCollectionInfo.Controls.Add(this.btnExportXSection);
            this.gboxXSCollectionInfo.Controls.Add(this.calendarXS);
            this.gboxXSCollectionInfo.Controls.Add(this.comboXSDate);
            this.gboxXSCollectionInfo.Controls.Add(this.btnChangeXSDate);
            this.gboxXSCollectionInfo.Controls.Add(this.lblCurrentSectionDate);
            this.helpProvider1.SetHelpNavigator(this.gboxXSCollectionInfo, System.Windows.Forms.HelpNavigator.TopicId);
            this.gboxXSCollectionInfo.Location = new System.Drawing.Point(17, 20);
            this.gboxXSCollectionInfo.Name = "gboxXSCollectionInfo";
            this.helpProvider1.SetShowHelp(this.gboxXSCollectionInfo, true);
            this.gboxXSCollectionInfo.Size = new System.Drawing.Size(385, 478);
            this.gboxXSCollectionInfo.TabIndex = 17;
            this.gboxXSCollectionInfo.TabStop = false;
            // 
            // buttonImportXSection
            // 
            this.buttonImportXSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonImportXSection.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.buttonImportXSection, "60");
            this.helpProvider1.SetHelpNavigator(this.buttonImportXSection, System.Windows.Forms.HelpNavigator.TopicId);
            this.buttonImportXSection.Location = new System.Drawing.Point(290, 445);
            this.buttonImportXSection.Name = "buttonImportXSection";
            this.helpProvider1.SetShowHelp(this.buttonImportXSection, true);
            this.buttonImportXSection.Size = new System.Drawing.Size(89, 27);
            this.buttonImportXSection.TabIndex = 18;
            this.buttonImportXSection.Text = "Import XS";
            this.buttonImportXSection.UseVisualStyleBackColor = true;
            this.buttonImportXSection.Click += new System.EventHandler(this.buttonImportXSection_Click);
            // 
            // tbConstantVerticalElevation
            // 
            this.helpProvider1.SetHelpKeyword(this.tbConstantVerticalElevation, "46");
            this.helpProvider1.SetHelpNavigator(this.tbConstantVerticalElevation, System.Windows.Forms.HelpNavigator.TopicId);
            this.tbConstantVerticalElevation.Location = new System.Drawing.Point(305, 400);
            this.tbConstantVerticalElevation.Name = "tbConstantVerticalElevation";
            this.helpProvider1.SetShowHelp(this.tbConstantVerticalElevation, true);
            this.tbConstantVerticalElevation.Size = new System.Drawing.Size(61, 22);
            this.tbConstantVerticalElevation.TabIndex = 35;
            this.tbConstantVerticalElevation.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.tbConstantVerticalElevation.MouseHover += new System.EventHandler(this.tbConstantVerticalElevation_MouseHover);
            this.tbConstantVerticalElevation.Validated += new System.EventHandler(this.tbConstantVerticalElevation_Validated);
            // 
            // lblConstVertElev
            // 
            this.lblConstVertElev.AutoSize = true;
            this.lblConstVertElev.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConstVertElev.Location = new System.Drawing.Point(225, 408);
            this.lblConstVertElev.Name = "lblConstVertElev";
            this.lblConstVertElev.Size = new System.Drawing.Size(60, 13);
            this.lblConstVertElev.TabIndex = 34;
            this.lblConstVertElev.Text = "Elevation";
            this.lblConstVertElev.Visible = false;
            // 
            // cboxVertRef
            // 
            this.cboxVertRef.AutoSize = true;
            this.helpProvider1.SetHelpKeyword(this.cboxVertRef, "46");
            this.helpProvider1.SetHelpNavigator(this.cboxVertRef, System.Windows.Forms.HelpNavigator.TopicId);
            this.cboxVertRef.Location = new System.Drawing.Point(199, 408);
            this.cboxVertRef.Name = "cboxVertRef";
            this.helpProvider1.SetShowHelp(this.cboxVertRef, true);
            this.cboxVertRef.Size = new System.Drawing.Size(15, 14);
            this.cboxVertRef.TabIndex = 33;
            this.cboxVertRef.UseVisualStyleBackColor = true;
            this.cboxVertRef.CheckedChanged += new System.EventHandler(this.cboxVertRef_CheckedChanged);
            this.cboxVertRef.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.cboxVertRef.MouseHover += new System.EventHandler(this.cboxVertRef_MouseHover);
            // 
            // lblReferenceConstantVerticalElevation
            // 
            this.lblReferenceConstantVerticalElevation.AutoSize = true;
            this.lblReferenceConstantVerticalElevation.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReferenceConstantVerticalElevation.Location = new System.Drawing.Point(24, 400);
            this.lblReferenceConstantVerticalElevation.Name = "lblReferenceConstantVerticalElevation";
            this.lblReferenceConstantVerticalElevation.Size = new System.Drawing.Size(143, 26);
            this.lblReferenceConstantVerticalElevation.TabIndex = 32;
            this.lblReferenceConstantVerticalElevation.Text = "Use Constant Elevation \r\nfor Vertical Reference";
            this.lblReferenceConstantVerticalElevation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gboxXSType
            // 
            this.gboxXSType.Controls.Add(this.radioPlans);
            this.gboxXSType.Controls.Add(this.radioXSection);
            this.gboxXSType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gboxXSType.ForeColor = System.Drawing.Color.White;
            this.helpProvider1.SetHelpKeyword(this.gboxXSType, "45");
            this.helpProvider1.SetHelpNavigator(this.gboxXSType, System.Windows.Forms.HelpNavigator.TopicId);
            this.gboxXSType.Location = new System.Drawing.Point(8, 48);
            this.gboxXSType.Name = "gboxXSType";
            this.helpProvider1.SetShowHelp(this.gboxXSType, true);
            this.gboxXSType.Size = new System.Drawing.Size(371, 78);
            this.gboxXSType.TabIndex = 2;
            this.gboxXSType.TabStop = false;
            this.gboxXSType.Text = "Type";
            // 
            // radioPlans
            // 
            this.radioPlans.AutoSize = true;
            this.radioPlans.Location = new System.Drawing.Point(220, 25);
            this.radioPlans.Name = "radioPlans";
            this.radioPlans.Size = new System.Drawing.Size(131, 38);
            this.radioPlans.TabIndex = 2;
            this.radioPlans.TabStop = true;
            this.radioPlans.Text = "Plans / Survey\r\n(Hor + El)";
            this.radioPlans.UseVisualStyleBackColor = true;
            this.radioPlans.CheckedChanged += new System.EventHandler(this.radioPlans_CheckedChanged);
            this.radioPlans.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.radioPlans.MouseHover += new System.EventHandler(this.radioPlans_MouseHover);
            // 
            // radioXSection
            // 
            this.radioXSection.AutoSize = true;
            this.radioXSection.Location = new System.Drawing.Point(13, 25);
            this.radioXSection.Name = "radioXSection";
            this.radioXSection.Size = new System.Drawing.Size(113, 38);
            this.radioXSection.TabIndex = 0;
            this.radioXSection.TabStop = true;
            this.radioXSection.Text = "X-Section\r\n(Hor + Vert)";
            this.radioXSection.UseVisualStyleBackColor = true;
            this.radioXSection.CheckedChanged += new System.EventHandler(this.radioXSection_CheckedChanged);
            this.radioXSection.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.radioXSection.MouseHover += new System.EventHandler(this.radioXSection_MouseHover);
            // 
            // btnCreateXSection
            // 
            this.btnCreateXSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateXSection.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.btnCreateXSection, "37");
            this.helpProvider1.SetHelpNavigator(this.btnCreateXSection, System.Windows.Forms.HelpNavigator.TopicId);
            this.btnCreateXSection.Location = new System.Drawing.Point(6, 445);
            this.btnCreateXSection.Name = "btnCreateXSection";
            this.helpProvider1.SetShowHelp(this.btnCreateXSection, true);
            this.btnCreateXSection.Size = new System.Drawing.Size(89, 27);
            this.btnCreateXSection.TabIndex = 7;
            this.btnCreateXSection.Text = "Create New";
            this.btnCreateXSection.UseVisualStyleBackColor = true;
            this.btnCreateXSection.Click += new System.EventHandler(this.btnCreateXSection_Click);
            // 
            // btnDeleteXSection
            // 
            this.btnDeleteXSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteXSection.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.btnDeleteXSection, "37");
            this.helpProvider1.SetHelpNavigator(this.btnDeleteXSection, System.Windows.Forms.HelpNavigator.TopicId);
            this.btnDeleteXSection.Location = new System.Drawing.Point(100, 445);
            this.btnDeleteXSection.Name = "btnDeleteXSection";
            this.helpProvider1.SetShowHelp(this.btnDeleteXSection, true);
            this.btnDeleteXSection.Size = new System.Drawing.Size(89, 27);
            this.btnDeleteXSection.TabIndex = 8;
            this.btnDeleteXSection.Text = "Delete";
            this.btnDeleteXSection.UseVisualStyleBackColor = true;
            this.btnDeleteXSection.Click += new System.EventHandler(this.btnDeleteXSection_Click);
            // 
            // btnAddNewXSPoints
            // 
            this.btnAddNewXSPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddNewXSPoints.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.btnAddNewXSPoints, "38");
            this.helpProvider1.SetHelpNavigator(this.btnAddNewXSPoints, System.Windows.Forms.HelpNavigator.TopicId);
            this.btnAddNewXSPoints.Location = new System.Drawing.Point(195, 445);
            this.btnAddNewXSPoints.Name = "btnAddNewXSPoints";
            this.helpProvider1.SetShowHelp(this.btnAddNewXSPoints, true);
            this.btnAddNewXSPoints.Size = new System.Drawing.Size(89, 27);
            this.btnAddNewXSPoints.TabIndex = 9;
            this.btnAddNewXSPoints.Text = "Add Points";
            this.btnAddNewXSPoints.UseVisualStyleBackColor = true;
            this.btnAddNewXSPoints.Click += new System.EventHandler(this.btnAddNewXSPoints_Click);
            // 
            // tbXSVertAdjust
            // 
            this.helpProvider1.SetHelpKeyword(this.tbXSVertAdjust, "46");
            this.helpProvider1.SetHelpNavigator(this.tbXSVertAdjust, System.Windows.Forms.HelpNavigator.TopicId);
            this.tbXSVertAdjust.Location = new System.Drawing.Point(283, 303);
            this.tbXSVertAdjust.Name = "tbXSVertAdjust";
            this.helpProvider1.SetShowHelp(this.tbXSVertAdjust, true);
            this.tbXSVertAdjust.Size = new System.Drawing.Size(96, 22);
            this.tbXSVertAdjust.TabIndex = 5;
            this.tbXSVertAdjust.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.tbXSVertAdjust.MouseHover += new System.EventHandler(this.tbXSVertAdjust_MouseHover);
            this.tbXSVertAdjust.Validated += new System.EventHandler(this.tbXSVertAdjust_Validated);
            // 
            // tbXSVertOffset
            // 
            this.tbXSVertOffset.AcceptsTab = true;
            this.helpProvider1.SetHelpKeyword(this.tbXSVertOffset, "46");
            this.helpProvider1.SetHelpNavigator(this.tbXSVertOffset, System.Windows.Forms.HelpNavigator.TopicId);
            this.tbXSVertOffset.Location = new System.Drawing.Point(283, 248);
            this.tbXSVertOffset.Name = "tbXSVertOffset";
            this.helpProvider1.SetShowHelp(this.tbXSVertOffset, true);
            this.tbXSVertOffset.Size = new System.Drawing.Size(96, 22);
            this.tbXSVertOffset.TabIndex = 4;
            this.tbXSVertOffset.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.tbXSVertOffset.MouseHover += new System.EventHandler(this.tbXSVertOffset_MouseHover);
            this.tbXSVertOffset.Validated += new System.EventHandler(this.tbXSVertOffset_Validated);
            // 
            // lblXSComments
            // 
            this.lblXSComments.AutoSize = true;
            this.lblXSComments.BackColor = System.Drawing.Color.Transparent;
            this.lblXSComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold);
            this.lblXSComments.Location = new System.Drawing.Point(4, 150);
            this.lblXSComments.Name = "lblXSComments";
            this.lblXSComments.Size = new System.Drawing.Size(64, 13);
            this.lblXSComments.TabIndex = 13;
            this.lblXSComments.Text = "Comments";
            this.lblXSComments.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbXSComments
            // 
            this.tbXSComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.tbXSComments.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.tbXSComments, "46");
            this.helpProvider1.SetHelpNavigator(this.tbXSComments, System.Windows.Forms.HelpNavigator.TopicId);
            this.tbXSComments.Location = new System.Drawing.Point(120, 146);
            this.tbXSComments.Name = "tbXSComments";
            this.helpProvider1.SetShowHelp(this.tbXSComments, true);
            this.tbXSComments.Size = new System.Drawing.Size(259, 22);
            this.tbXSComments.TabIndex = 2;
            this.tbXSComments.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.tbXSComments.MouseHover += new System.EventHandler(this.tbXSComments_MouseHover);
            this.tbXSComments.Validated += new System.EventHandler(this.tbXSComments_Validated);
            // 
            // tbXSCollectedBy
            // 
            this.tbXSCollectedBy.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.tbXSCollectedBy, "46");
            this.helpProvider1.SetHelpNavigator(this.tbXSCollectedBy, System.Windows.Forms.HelpNavigator.TopicId);
            this.tbXSCollectedBy.Location = new System.Drawing.Point(120, 193);
            this.tbXSCollectedBy.Name = "tbXSCollectedBy";
            this.helpProvider1.SetShowHelp(this.tbXSCollectedBy, true);
            this.tbXSCollectedBy.Size = new System.Drawing.Size(259, 22);
            this.tbXSCollectedBy.TabIndex = 3;
            this.tbXSCollectedBy.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.tbXSCollectedBy.MouseHover += new System.EventHandler(this.tbXSCollectedBy_MouseHover);
            this.tbXSCollectedBy.Validated += new System.EventHandler(this.tbXSCollectedBy_Validated);
            // 
            // lblXSCollectedBy
            // 
            this.lblXSCollectedBy.AutoSize = true;
            this.lblXSCollectedBy.BackColor = System.Drawing.Color.Transparent;
            this.lblXSCollectedBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold);
            this.lblXSCollectedBy.Location = new System.Drawing.Point(4, 199);
            this.lblXSCollectedBy.Name = "lblXSCollectedBy";
            this.lblXSCollectedBy.Size = new System.Drawing.Size(77, 13);
            this.lblXSCollectedBy.TabIndex = 16;
            this.lblXSCollectedBy.Text = "Collected By";
            this.lblXSCollectedBy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblXSVertOffset
            // 
            this.lblXSVertOffset.AutoSize = true;
            this.lblXSVertOffset.BackColor = System.Drawing.Color.Transparent;
            this.lblXSVertOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold);
            this.lblXSVertOffset.Location = new System.Drawing.Point(6, 246);
            this.lblXSVertOffset.Name = "lblXSVertOffset";
            this.lblXSVertOffset.Size = new System.Drawing.Size(237, 26);
            this.lblXSVertOffset.TabIndex = 18;
            this.lblXSVertOffset.Text = "Vert. Dist. from Deck to Measuring Pt.(ft)\r\n(\"+\" for Rail and \"-\" for Soffit)";
            this.lblXSVertOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblXSVertAdjustment
            // 
            this.lblXSVertAdjustment.AutoSize = true;
            this.lblXSVertAdjustment.BackColor = System.Drawing.Color.Transparent;
            this.lblXSVertAdjustment.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold);
            this.lblXSVertAdjustment.Location = new System.Drawing.Point(6, 301);
            this.lblXSVertAdjustment.Name = "lblXSVertAdjustment";
            this.lblXSVertAdjustment.Size = new System.Drawing.Size(214, 26);
            this.lblXSVertAdjustment.TabIndex = 20;
            this.lblXSVertAdjustment.Text = "Vertical Measurement Adjustment (ft)\r\n(e.g., Tape Leader, Rod Height)";
            this.lblXSVertAdjustment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblXSReferenceItemYesNo
            // 
            this.lblXSReferenceItemYesNo.AutoSize = true;
            this.lblXSReferenceItemYesNo.BackColor = System.Drawing.Color.Transparent;
            this.lblXSReferenceItemYesNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold);
            this.lblXSReferenceItemYesNo.Location = new System.Drawing.Point(24, 348);
            this.lblXSReferenceItemYesNo.Name = "lblXSReferenceItemYesNo";
            this.lblXSReferenceItemYesNo.Size = new System.Drawing.Size(182, 26);
            this.lblXSReferenceItemYesNo.TabIndex = 22;
            this.lblXSReferenceItemYesNo.Text = "Reference Face of Bridge Item \r\nfor Horizontal Distances";
            this.lblXSReferenceItemYesNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboxRefFace
            // 
            this.cboxRefFace.AutoSize = true;
            this.helpProvider1.SetHelpKeyword(this.cboxRefFace, "46");
            this.helpProvider1.SetHelpNavigator(this.cboxRefFace, System.Windows.Forms.HelpNavigator.TopicId);
            this.cboxRefFace.Location = new System.Drawing.Point(283, 356);
            this.cboxRefFace.Name = "cboxRefFace";
            this.helpProvider1.SetShowHelp(this.cboxRefFace, true);
            this.cboxRefFace.Size = new System.Drawing.Size(15, 14);
            this.cboxRefFace.TabIndex = 6;
            this.cboxRefFace.UseVisualStyleBackColor = true;
            this.cboxRefFace.CheckedChanged += new System.EventHandler(this.cboxRefFace_CheckedChanged);
            this.cboxRefFace.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.cboxRefFace.MouseHover += new System.EventHandler(this.cboxRefFace_MouseHover);
            // 
            // btnExportXSection
            // 
            this.btnExportXSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportXSection.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.btnExportXSection, "60");
            this.helpProvider1.SetHelpNavigator(this.btnExportXSection, System.Windows.Forms.HelpNavigator.TopicId);
            this.btnExportXSection.Location = new System.Drawing.Point(195, 445);
            this.btnExportXSection.Name = "btnExportXSection";
            this.helpProvider1.SetShowHelp(this.btnExportXSection, true);
            this.btnExportXSection.Size = new System.Drawing.Size(89, 27);
            this.btnExportXSection.TabIndex = 10;
            this.btnExportXSection.Text = "Export XS";
            this.btnExportXSection.UseVisualStyleBackColor = true;
            this.btnExportXSection.Click += new System.EventHandler(this.btnExportXSection_Click);
            // 
            // calendarXS
            // 
            this.calendarXS.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.helpProvider1.SetHelpKeyword(this.calendarXS, "37");
            this.helpProvider1.SetHelpNavigator(this.calendarXS, System.Windows.Forms.HelpNavigator.TopicId);
            this.calendarXS.Location = new System.Drawing.Point(250, 18);
            this.calendarXS.Name = "calendarXS";
            this.helpProvider1.SetShowHelp(this.calendarXS, true);
            this.calendarXS.Size = new System.Drawing.Size(129, 22);
            this.calendarXS.TabIndex = 1;
            this.calendarXS.CloseUp += new System.EventHandler(this.calendarXS_CloseUp);
            this.calendarXS.Leave += new System.EventHandler(this.calendarXS_Leave);
            this.calendarXS.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.calendarXS.MouseHover += new System.EventHandler(this.calendarXS_MouseHover);
            // 
            // comboXSDate
            // 
            this.comboXSDate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }
    }
}

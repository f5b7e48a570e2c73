/*
 * Adds the licensing menu actions, numeric parsing helpers, hover help text, cross-section import
 * and export launchers, hydraulic input checks and deck geometry to the main form. Most hover
 * handlers write a fixed hint into the first status strip item, and one MouseLeave handler clears
 * it, so all of them share that one label. The three TextChanged handlers read the case selected
 * in chartHydraulicsCombo from cList and check input only when the static HydraulicValidators map
 * holds true for that case's name; errors are shown through errorProvider1. CreateSuperstructure
 * turns StationDepthList into a closed outline: top edge first, then underside in reverse.
 * GetDeckElevation interpolates along the first half of that outline.
 */
using MathNet.Numerics;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows.Forms;
using CBrease1.Classes;
using System.Management;
using System.Runtime;
using System.Windows.Forms.DataVisualization.Charting;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Opens a new, modeless status window on each click, so several copies can be open at once
        /// and none of them blocks this form.
        /// </summary>
        private void registrationStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegisteredStatusForm regstatus = new RegisteredStatusForm();
            regstatus.Show();
        }


        /// <summary>
        /// Runs the same license dialog as Registration_check, so the Paid-status exit rule below
        /// applies to this menu path as well.
        /// </summary>
        private void registerProgramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Registration_check();
        }

        /// <summary>
        /// Shows the license dialog modally with the days-remaining box filled in first from the
        /// static License object. Any result other than Yes closes the dialog; the program then
        /// exits only when the license status is the exact string "Paid".
        /// </summary>
        public void Registration_check()
        {
            LicenseValidationForm LVF = new LicenseValidationForm();
            // This runs before ShowDialog so the count is already in the box when the dialog first
            // appears.
            LVF.tbNumDays.Text = LicenseValidationForm.License.LicenseDaysRemaining.ToString();

            // ShowDialog blocks until the dialog closes, so the status test below reads License
            // after the user has acted in the dialog.
            if (LVF.ShowDialog() != DialogResult.Yes)
            {
                LVF.Close();
                // The comparison is ordinal and case-sensitive, so "paid" or "Paid " with a
                // trailing space does not trigger the exit.
                if (LicenseValidationForm.License.StatusOfLicense == "Paid")
                {
                    Application.Exit();
                }
            }

        }

        /// <summary>
        /// Routes the menu click to the confirmation and deactivation sequence below.
        /// </summary>
        private void deactivateLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeactivateLicense();
        }

        /// <summary>
        /// Asks for a Yes/No confirmation first. Only Yes opens the modal deactivation dialog.
        /// Answering No returns without any other action.
        /// </summary>
        private void DeactivateLicense()
        {
            DialogResult DR = MessageBox.Show("Are you sure you want to Deactivate your C-BrEase License?" +
                "\n\nOnce Deactivated, C-BrEase wil no longer run on this computer!\n\n",
                                              "Warning!", MessageBoxButtons.YesNo);
            if (DR == DialogResult.Yes)
            {
                // The dialog is shown modally, so the lines after ShowDialog run only once it has
                // been dismissed.
                DeactivationForm DF = new DeactivationForm();

                {
                    if (DF.ShowDialog() != DialogResult.OK)
                        this.Close();

                    // This message and the Close after it run after the dialog returns, whatever
                    // result it gives.
                    MessageBox.Show("The License has been deactivated and the program will now close.");
                    this.Close();
                }
            }

        }

        /// <summary>
        /// Returns 0 for null, empty or unparsable text, because TryParse sets its out value to 0
        /// when it fails. Callers cannot tell a failed parse from a real "0". Parsing uses the
        /// current culture's number format.
        /// </summary>
        public double ParseToDouble(string value)
        {
            double result;
            double.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Same rule as ParseToDouble: text that is not a whole number in Int32 range, such as
        /// "2.5" or "", gives 0.
        /// </summary>
        public int ParseToInteger(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Math.Round with no MidpointRounding argument rounds exact halves to the even digit. For
        /// example, Math.Round(0.125, 2) gives 0.12, not 0.13. N must be between 0 and 15, or
        /// Math.Round throws ArgumentOutOfRangeException.
        /// </summary>
        public double RoundToNDecimalPlace(double value, int N = 3)
        {
            return Math.Round(value, N);
        }

        /// <summary>
        /// Shared MouseLeave handler that empties the hint label, so a hint stays visible only
        /// while the pointer is over the control that set it.
        /// </summary>
        private void StatusStrip1Clear_MouseLeave(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "";
        }

        /// <summary>
        /// Each MouseHover handler overwrites Items[0].Text, so the most recent hover wins. The
        /// status strip must contain at least one item, or the indexer throws.
        /// </summary>
        private void tbBridgeID_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Bridge ID or Number.";
        }

        private void tbBridgeName_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter a Name to Identify the Bridge";
        }

        private void tbBridgeLocation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Location of the Bridge";
        }

        private void radioUpstream_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the X-Sections are taken on the Upstream side of the Bridge";
        }

        private void radioDownstream_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the X-Sections are taken on the Downstream side of the Bridge";
        }

        private void radioEnglish_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the Units are in the English System (a.k.a., Imperial System)";
        }

        private void radioMetric_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the Units are in the Metric System (a.k.a., S.I. System)";
        }

        private void tbOriginalUser_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Name of the Original Creater of this File";
        }

        private void tbCurrentUser_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Name of the CURRENT User of this File";
        }

        private void radioLevel_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if deck elevation is flat or level";
        }

        private void radioConstant_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if deck elevation follows a constant grade";
        }

        private void radioVerticalCurves_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if deck elevation follows one or more vertical curves";
        }

        private void tbLevelElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the elevation of the deck";
        }

        private void tbCGStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter station at a point of known elevation";
        }

        private void tbCGElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the elevation at the correspondign station";
        }

        private void tbCGGrade_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Grade of the roadway profile";
        }

        private void comboVerticalCurveNumber_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "If Multiple Vertical Curves are used, select which Curve No. you want to input";
        }

        private void tbBVCStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter station at the beginning of the vertical curve";
        }

        private void tbBVCElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter elevation at the beginning of the vertical curve";
        }

        private void tbBVCGrade_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the profile grade coming into the vertical curve";
        }
        
        private void tbEVCStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter station at the end of the vertical curve";
        }

        private void tbEVCElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter elevation at the end of the vertical curve";
        }

        private void tbEVCGrade_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the profile grade coming out of the vertical curve";
        }

        private void tbCSHorizDist_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Horizontal Distance from the Layout Line of the Profile Grade to the Edge of Deck";
        }

        private void radioConstantCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the cross slope of the bridge does not vary";
        }

        private void radioVaryingCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if the cross slope of the bridge is not a single value but varies along the length of the bridge";
        }

        private void tbConstantCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the cross slope of the bridge (+ or - % depending on the direction)";
        }

        private void tbVaryCrossSlopeStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the station where the cross slope is known";
        }

        private void tbVaryCrossSlope_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the cross slope corresponding to the station above";
        }

        private void cboxConstantStructuralDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if all or part of the bridge has constant depth spans";
        }

        private void tbConstantStructuralDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the constant depth of the superstructure";
        }

        private void cboxVaryingStructuralDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if any part of the bridge has varying superstructure depths";
        }

        private void radioLtSide_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select to enter varying depths on the Left side of substructure element";
        }

        private void radioRtSide_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select to enter varying depths on the Right side of substructure element";
        }

        private void tbVariableDepthDistance_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Horizontal Distance from the C/L of the substructure element to the depth value";
        }

        private void tbVariableDepth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Depth from the top of deck to the bottom of the deck or arch at the distance shown above";
        }

        private void comboVariableDepthTemplate_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select to choose which Varying Structural Depth template to view or edit";
        }

        private void comboSubEntryNumber_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select the Substructure Item for which you want to add/edit data";
        }

        private void radioAbutment_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this if your Substructure Item is referred to as a Abutment (used for labeling on Chart Only)";
        }

        private void radioBent_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this if your Substructure Item is referred to as a Bent (used for labeling on Chart Only)";
        }

        private void radioPier_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this if your Substructure Item is referred to as a Pier (used for labeling on Chart Only)";
        }

        /// <summary>
        /// Writes the station hint for the substructure item's layout line; the trailing space in
        /// the string is shown as written.
        /// </summary>
        private void tbSubItemStation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Station at the Layout Line of the Substructure Item ";
        }

        /// <summary>
        /// Builds the skew hint from two concatenated literals into one status line. The text gives
        /// the sign rule: positive ahead on station, negative behind.
        /// </summary>
        private void tbBridgeSkew_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Skew angle of the Subsructure Item with respect to the Layout Line.  " +
                "Enter positive angle if location of item is ahead on station at point of X-Section Measurements or negative if behind on station";
        }

        private void comboApplyVaryDepthLt_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose Template if you want to Apply a Varying Structure Depth to the LEFT Side of this Substructure Item";
        }

        private void comboApplyVaryDepthRt_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose Template if you want to Apply a Varying Structure Depth to the RIGHT Side of this Substructure Item";
        }

        private void comboFoundationType_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Type of Foundation for this Substructure Item";
        }

        private void tbColTopWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Wdith at the TOP of the column near the superstructure or bent cap";
        }

        private void tbColBottomWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Wdith at the BOTTOM of the column (if different from the Top Width)";
        }

        private void tbFootingWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Footing Width";
        }

        private void tbFootingThickness_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Footing Thickness or Height ignoring the Tremie Seal (if appropriate)";
        }

        private void tbBOF_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Botomm of Footing Elevation";
        }

        private void tbBOTremie_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Bottom the Tremie Seal Elevation";
        }

        private void tbPileWidth_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Nominal Pile Width dimension";
        }

        private void tbPTE_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Pile Tip Elevation";
        }

        private void tbNumPiles_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Number of Piles at the Substructure along the direction of the length of the bridge";
        }

        private void tbPileSpacing_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Center to Center Spacing between piles in the direction of the length of the bridge";
        }

        /// <summary>
        /// Finds the cross-section whose Date string equals the combo text exactly. FindIndex
        /// returns -1 when none matches, and that -1 is passed to the export form unchanged. The
        /// export form is modeless, so this form stays usable while it is open.
        /// </summary>
        private void btnExportXSection_Click(object sender, EventArgs e)
        {
            ExportXSection NextForm = new ExportXSection(this, XList.FindIndex(x => x.Date == comboXSDate.Text));
            NextForm.Show();
        }

        /// <summary>
        /// Looks up the index with the same Date match as export, so -1 reaches the import form
        /// when the combo text matches no entry.
        /// </summary>
        private void buttonImportXSection_Click(object sender, EventArgs e)
        {
            ImportXSection NextForm = new ImportXSection(this, XList.FindIndex(x => x.Date == comboXSDate.Text));
            // Checking radioPlans here raises any CheckedChanged handling on this form before the
            // import window appears, so the form is already in plans-entry mode.
            radioPlans.Checked = true;
            NextForm.Show();
        }

        private void comboXSDate_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Cross-Section that you want to change";
        }

        /// <summary>
        /// Uses the same hint as comboXSDate, so both date controls give identical help.
        /// </summary>
        private void calendarXS_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Cross-Section that you want to change";
        }

        private void radioXSection_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this option if you have taken a traditional bridge Cross-Section by measuring long a bridge face";
        }

        private void radioPlans_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose this option if you will be scaling from Plans and will enter data by a Horizontal Distance and Elevation";
        }

        private void tbXSComments_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Optional:  Enter any pertinent information about the X-Section (Weather Conditions, References, etc.)";
        }

        private void tbXSCollectedBy_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the person resonsible for taking the Cross-Section";
        }

        private void tbXSVertOffset_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the offset relative to the bridge deck by which you will be entering your vertical data (e.g., Rail Height, Structural Depth, etc.)";
        }

        private void tbXSVertAdjust_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter a value of a consistent offset related to your measurements (e.g., tape leader, rod height, etc) which you can choose to add if you want to the measurement";
        }

        private void cboxRefFace_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check this box if you will be referencing the face of Substructure elements for Horizontal measurements such as measuring with a laser to the face of a pier wall";
        }

        private void cboxVertRef_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check this box if your vertical measurements are not directly tied to the bridge deck (e.g., when measureing depths from the water surface) using negative when referencing below the deck";
        }

        private void tbConstantVerticalElevation_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the value of constant height referenced for vertical measurements when not referencing the bridge deck";
        }

        /// <summary>
        /// Writing an empty string has the same effect as the MouseLeave handler, leaving the
        /// status line blank while over the point number box.
        /// </summary>
        private void tbXSPtNo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "";
        }

        private void comboXSFromItem_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Subtructure Item from which this Points Horizontal Measurement is referenced";
        }

        private void tbXSHorizDist_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Horizonatl Distal for this Measurement";
        }

        private void tbXSVerticalDist_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Verical Measurement";
        }

        private void cboxAddVerticalAdjust_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check this box if you want to apply the vertical adjustment (e.g., tape leader, rod height, etc.";
        }

        private void comboXSPtDescription_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Optional: choose from the dropdown list or enter your own description for this point";
        }

        private void chartHydraulicsCombo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select previously stored Hydraulic Simulation";
        }

        private void XSHydraulicsCombo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose the Cross-Section to be used for the Normal Depth Calculation";
        }

        private void solveHydraulicsCombo_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose whether to solve for Discharge or Water Surface Elevation";
        }

        private void flowRateTextBox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Flow Rate for which you would like Water Surface Elevation";
        }

        private void wselTextBox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Water Surface for which you would like to determine the Flow Rate";
        }

        private void singleManButton_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if a Single Mannings N-Value will be used to describe the entire channels roughness";
        }

        private void multipleManButton_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select if more than 1 Mannings Value will be used to describe the channel roughness";
        }

        private void manningsTextBox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Single Value for Mannings that best describes the channel roughness";
        }

        private void manningsButton_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Click to graphically delineate on the chart the location and value of multiple Manning's Values";
        }

        private void slopeTextBox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Enter the Slope of the channel.  Note: For the normal depth assumption, the ground slope, water slope and energy slope are all equal.";
        }

        private void overBanksComboBox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Choose to define whether overbanks exist in the channel which is critical for obtaining an accurate depth and velocity solution";
        }

        private void leftOverbankBtn_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Click to define graphically on the chart where the LEFT Overbank begins";
        }

        private void rightOverbankBtn_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Click to define graphically on the chart where the RIGHT Overbank begins";
        }

        /// <summary>
        /// Joins the two literals into one long status line. ToolStrip text is shown on a single
        /// line, so long hints may be cut off at the strip's width.
        /// </summary>
        private void normalizationTextBox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "IF the X-Section is not perpendicular to the flow (such as when the bridge crosses the waterway at a skewed angle), "
                    + "enter the angle which describes the degree of non-perpendicularity to adjust the flow area";
        }

        /// <summary>
        /// Joins two literals the same way as the normalization hint. The help says the value may
        /// be positive or negative.
        /// </summary>
        private void backWaterTextBox_MouseHover_1(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "If the flow is believed to be flowing as gradually varied flow instead of Uniform flow (i.e., due to changes in slope, bends, "
                + "channel geometry, obstructions, or changes in roughness), enter the estimated amount (+ or -) of the deviation from Normal Depth";
        }

        private void velLabel_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Select or Enter how many slices (aka, streamtubes) into which  you would like to divide the flow area";
        }

        private void velocityCheckbox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check to show the Average Velocity in each Slice";
        }

        private void dischargeCheckbox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check to show the Unit Discharge in each Slice";
        }

        private void stressCheckbox_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Check to show the Average Shear Stress in each Slice";
        }

        private void toggleRatingCurveBtn_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Click to show the Rating Curve for the prescibed slow parameters (i.e., slope, Mannings Values, etc)";
        }

        private void hydraulicsButton_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Click to solve the Hydraulic Simulation";
        }

        private void estimeRiskBtn_MouseHover(object sender, EventArgs e)
        {
            statusStrip1.Items[0].Text = "Click to evaluate the Risk associated with the estimated parameters (Flow Rate, Mannings Values, Slope and Backwater)";
        }

        

        /// <summary>
        /// Validates slope only for a selected case whose HydraulicValidators entry exists and is
        /// true; otherwise it returns and leaves any error icon as it was. The bounds are
        /// exclusive: a value equal to MinSlope or MaxSlope is flagged. Text that does not parse
        /// becomes 0 and is judged as 0.
        /// </summary>
        private void slopeTextBox_TextChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and indexing cList with it would
            // throw.
            if (chartHydraulicsCombo.SelectedIndex < 0)
                return;
            // Assumes the combo's item positions match cList positions one to one.
            HydraulicCases obj = this.cList[chartHydraulicsCombo.SelectedIndex];
            // ContainsKey is checked first, so a case name missing from the map returns here
            // instead of throwing KeyNotFoundException on the indexer.
            if (!HydraulicValidators.ContainsKey(obj.Name)
                || !FormGeneral.HydraulicValidators[obj.Name])
                return;

            // The text is parsed twice, once per bound. Both parses give the same value, since
            // nothing changes between them.
            if (ParseToDouble(this.slopeTextBox.Text) <= Constants.MinSlope
                || ParseToDouble(this.slopeTextBox.Text) >= Constants.MaxSlope)
            {
                // The message shows MaxSlope as a fraction and then as a percent. For example, a
                // MaxSlope of 0.1 would be shown as 10%.
                errorProvider1.SetError(this.slopeTextBox, string.Format("Enter a valid value for Slope.\nNote: It should be greater than {0} and less than {1}(corresponds to {2}%)",
                    Constants.MinSlope, Constants.MaxSlope, Constants.MaxSlope * 100.0));
            }
            else
            {
                // An empty message string removes the error icon from the textbox.
                errorProvider1.SetError(this.slopeTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Flags a non-positive flow rate only when the second entry (index 1) of
        /// solveHydraulicsCombo is selected. With any other solve choice the error is cleared, even
        /// for 0 or unparsable text.
        /// </summary>
        private void flowRateTextBox_TextChanged(object sender, EventArgs e)
        {
            if (chartHydraulicsCombo.SelectedIndex < 0)
                return;
            HydraulicCases obj = this.cList[chartHydraulicsCombo.SelectedIndex];
            if (!HydraulicValidators.ContainsKey(obj.Name)
                || !FormGeneral.HydraulicValidators[obj.Name])
                return;

            // Unparsable text parses to 0, so with index 1 selected an empty box shows the error.
            if (ParseToDouble(this.flowRateTextBox.Text) <= 0.0 && this.solveHydraulicsCombo.SelectedIndex == 1)
            {
                errorProvider1.SetError(this.flowRateTextBox, "Enter a valid value for Flow Rate.\nNote: It should be greater than 0");
            }
            else
            {
                errorProvider1.SetError(this.flowRateTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Checks Manning's value against exclusive bounds only in single-value mode. When
        /// singleManButton is unchecked the error is always cleared, because multiple values are
        /// entered elsewhere.
        /// </summary>
        private void manningsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (chartHydraulicsCombo.SelectedIndex < 0)
                return;
            HydraulicCases obj = this.cList[chartHydraulicsCombo.SelectedIndex];
            if (!HydraulicValidators.ContainsKey(obj.Name)
                || !FormGeneral.HydraulicValidators[obj.Name])
                return;


            // The && binds after the parenthesised OR, so out-of-range text is ignored unless
            // single mode is on.
            if ((ParseToDouble(this.manningsTextBox.Text) <= Constants.MinManning
                || ParseToDouble(this.manningsTextBox.Text) >= Constants.MaxManning) && this.singleManButton.Checked)
            {
                errorProvider1.SetError(this.manningsTextBox, string.Format("Enter a valid value for Manning.\nNote: It should be greater than {0} and less than {1}",
                Constants.MinManning, Constants.MaxManning));
            }
            else
            {
                errorProvider1.SetError(this.manningsTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Returns the deck elevation at the station, on the line between the top-edge points
        /// either side of it. With top-edge stations 0, 100, 200, a station of 50 returns the
        /// elevation halfway between those stored at 0 and 100, and 100 itself the one at 100.
        /// </summary>
        public double GetDeckElevation(double station)
        {
            // Rebuilds the whole outline on every call, so the cost grows with the size of
            // StationDepthList. Only the first half, Length / 2 points, is the top edge walked
            // below.
            PointF[] superstructure = (CreateSuperstructure());
            int i = 0;
            // The walk relies on the top edge being in ascending station order. It stops at the
            // last top-edge point for a station at or beyond the last top-edge station, because
            // the underside repeats stations that are not greater.
            while(i < superstructure.Length / 2 - 1 && superstructure[i].X <= station)
            {
                i++;
            }

            // A station before the first top-edge station leaves i at 0. The interpolation is then
            // skipped and the first elevation is returned, so the deck is extended flat on that
            // side.
            float elevation = superstructure[i].Y;
            // Worked case: top points (0, 10) and (100, 20) with station 50 stop at i = 1. The
            // code adds (50 − 100) × (20 − 10) / (100 − 0) = −5 to 20, giving 15. The arithmetic
            // is done in float before widening to double, so the result carries float precision.
            if (i > 0 && superstructure[i].X > station)
                elevation += (float)((station - superstructure[i].X) * (superstructure[i].Y - superstructure[i - 1].Y) / (superstructure[i].X - superstructure[i - 1].X));
            return elevation;
        }

        

        /// <summary>
        /// Returns 2 × N points for N entries in StationDepthList. Indexes 0 to N−1 hold each
        /// entry's (Station, Elevation) in list order. Indexes N to 2N−1 hold (Station, Elevation −
        /// Depth) in reverse list order, so consecutive points trace a closed outline. SubItemsList
        /// and StationDepthList must each hold at least one entry, or the [0] indexing throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PointF[] CreateSuperstructure()
        {
            var NoOfPoints = StationDepthList.Count;
            var points = new PointF[NoOfPoints * 2];
            var sItemBegin = SubItemsList[0];
            var sItemEnd = SubItemsList[SubItemsList.Count - 1];
            // Shifts the first station by tan(skew in degrees) × CrossSlopeHorizDist, converting
            // degrees to radians with π/180. For example, a 45° skew with a distance of 20 adds
            // 20.
            var stationBegin = StationDepthList[0].Station + Math.Tan(Convert.ToDouble(sItemBegin.BridgeSkew) *
                               Math.PI / 180.0) * CrossSlopeHorizDist;
            var stationEnd = (StationDepthList[(NoOfPoints - 1)].Station) + Math.Tan((Convert.ToDouble(sItemEnd.BridgeSkew) *
                             Math.PI / 180.0)) * CrossSlopeHorizDist;
            var stationsSpan = stationEnd - stationBegin;
            var slices = stationsSpan / NoOfPoints;

            for (var i = 0; i < NoOfPoints; i++)
            {
                var station = StationDepthList[i].Station;
                var elevation = StationDepthList[i].Elevation;
                points[i] = new PointF((float)station, (float)elevation);
            }
            // Counts i down from N to 1 and writes to index 2N − i. With N = 3, entries 2, 1 and 0
            // land at indexes 3, 4 and 5, so the underside runs back from the last station to the
            // first.
            for (var i = NoOfPoints; i > 0; i--)
            {
                var direction = StationDepthList[(i - 1)].Station;
                var elevation = StationDepthList[(i - 1)].Elevation;

                // FindIndex returns the first entry whose station is at least this one's. With
                // strictly ascending stations that is the entry itself. With repeated stations,
                // the depth of the first entry at that station is used for every duplicate.
                var sectionIndex = StationDepthList.FindIndex(x => x.Station >= direction);
                if (sectionIndex >= StationDepthList.Count)
                    return null;
                var depth = StationDepthList[sectionIndex].Depth;
                // The bottom point keeps the entry's own elevation and subtracts the depth found
                // above. For example, an elevation of 100 and a depth of 6 give a bottom Y of 94.
                points[(NoOfPoints * 2 - i)] = new PointF((float)direction, (float)(elevation - depth));
            }

            return points;
        }

        /// <summary>
        /// Disposes the components container only on explicit disposal (disposing true) and only
        /// when it exists. base.Dispose runs in every case, so the form's own window and controls
        /// are always released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

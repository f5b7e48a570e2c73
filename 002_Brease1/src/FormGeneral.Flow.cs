/*
 * Fills three groups of seven result labels from a HydraulicSection, one method per group. Each
 * value is rounded with RoundToNDecimalPlace and followed by its unit string. The three methods
 * differ only in which labels they write, so any change to rounding or formatting has to be made
 * in all three to keep the groups consistent.
 */
using System;
using System.Windows.Forms;
using Brease1;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Management;
using System.Media;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// A null section writes "N/A" to every label in the group. Callers can pass null to blank
        /// a zone that has no result; otherwise the labels would keep the text from an earlier run.
        /// </summary>
        private void RefreshLobValues(HydraulicSection channel)
        {
            // Decimal places differ by quantity: Q and Area use 0, Wet uses 1, Velocity,
            // HydraulicDepth and ShearStress use 2, and Manning uses 3.
            fr1.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Q, 0)) + " " + FlowRateUnit;
            av1.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Velocity, 2)) + " " + VelocityUnit;
            fa1.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Area, 0)) + " " + AreaUnit;
            wp1.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Wet, 1)) + " " + DistanceUnit;
            // Manning is the only value written without a unit suffix.
            cm1.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Manning, 3));
            hd1.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.HydraulicDepth, 2)) + " " + DistanceUnit;
            ss1.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.ShearStress, 2)) + " " + ShearStressUnit;
        }
        /// <summary>
        /// Uses the same null handling and rounding as RefreshLobValues, and writes to the labels
        /// numbered 3.
        /// </summary>
        private void RefreshRobValues(HydraulicSection channel)
        {
            fr3.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Q, 0)) + " " + FlowRateUnit;
            av3.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Velocity, 2)) + " " + VelocityUnit;
            fa3.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Area, 0)) + " " + AreaUnit;
            wp3.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Wet, 1)) + " " + DistanceUnit;
            cm3.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Manning, 3));
            hd3.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.HydraulicDepth, 2)) + " " + DistanceUnit;
            ss3.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.ShearStress, 2)) + " " + ShearStressUnit;
        }
        /// <summary>
        /// Uses the same null handling and rounding as the other two, and writes to the labels
        /// numbered 2, so label numbers do not follow the order of the methods.
        /// </summary>
        private void RefreshMcValues(HydraulicSection channel)
        {
            fr2.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Q, 0)) + " " + FlowRateUnit;
            av2.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Velocity, 2)) + " " + VelocityUnit;
            fa2.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Area, 0)) + " " + AreaUnit;
            wp2.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Wet, 1)) + " " + DistanceUnit;
            cm2.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.Manning, 3));
            hd2.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.HydraulicDepth, 2)) + " " + DistanceUnit;
            ss2.Text = (channel == null) ? "N/A" : Convert.ToString(RoundToNDecimalPlace(channel.ShearStress, 2)) + " " + ShearStressUnit;
        }
    }
}

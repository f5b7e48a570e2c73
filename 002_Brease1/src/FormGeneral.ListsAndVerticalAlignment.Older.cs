/*
 * Covers the vertical-alignment part of the main form and two list types that can swap entries.
 * Alignment.TypeOfAlignment selects which data is used: type 1 uses LGrade, type 2 uses CGrade and
 * type 3 uses VertCurveList. Elevation lookup, file writing and file reading all branch on that
 * type. ReadInVerticalAlignment consumes lines in exactly the order WriteVerticalAlignment emits
 * them, so the two must change together.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using Brease1.Patterns;
using Brease1.Commands;
using static Brease1.Units;
using Brease1.Pages_StormDrain;
using Brease1.Pages_Roughness;
using Brease1.Pages_Superelevation;
using static Brease1.Pages_Superelevation.SensitivityAnalysis;
using Brease1.Pages_VerticalAlignment;
using static Brease1.Pages_VerticalAlignment.VerticalAlignment;
using Brease1.Pages_Masking;
using static Brease1.General_Info;
using Brease1.Pages_Spread;
using Brease1.Pages_Footing;
using Brease1.Pages_Shear;
using Brease1.Pages_Flexure;
using static Brease1.Pages_Shear.LongitudinalTendons;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Static, so these values are shared by every FormGeneral instance rather than held per
        /// window.
        /// </summary>
        private static int SelectedCaseIndex { get; set; } = 0;
        private static bool IsRatingChartVisible { get; set; } = false;
        private static bool IsVelocityVisible { get; set; } = false;
        private static bool IsDischargeVisible { get; set; } = false;
        private static bool IsStressVisible { get; set; } = false;
        private static Dictionary<string, bool> HydraulicValidators = new Dictionary<string, bool>();

        public class VaryCrossSlopeList : List<VaryingCrossSlope>
        {
            public VaryCrossSlopeList() : base()
            {

            }
            public VaryCrossSlopeList(IEnumerable<VaryingCrossSlope> collection) : base(collection)
            {

            }
            /// <summary>
            /// Swaps the two entries of the list passed in, not necessarily of this instance; an
            /// index outside 0..Count-1 throws.
            /// </summary>
            internal void Swap(VaryCrossSlopeList list, int indexA, int indexB)
            {
                VaryingCrossSlope tmp = list[indexA];
                list[indexA] = list[indexB];
                list[indexB] = tmp;
            }
        }
        public class SubstructureItemsList : List<SubstructureItem>
        {
            public string ItemNumber { get; set; }
            public SubstructureItemsList() : base()
            {

            }
            public SubstructureItemsList(IEnumerable<SubstructureItem> collection) : base(collection)
            {

            }
            /// <summary>
            /// Works like the other Swap: it acts on the argument list, and both indexes must be
            /// valid.
            /// </summary>
            internal void Swap(SubstructureItemsList list , int indexA , int indexB)
            {
                SubstructureItem tmp = list[indexA];
                list[indexA] = list[indexB];
                list[indexB] = tmp;
            }

        }

        #region VERTICAL_ALIGNMENT

        /// <summary>
        /// Each radio button shows only its own group; the vertical-curve editing controls show
        /// together, only when curves are chosen.
        /// </summary>
        public void HideShowVerticalAlignment()
        {
            bool check = (radioLevel.Checked);
            gboxLevel.Visible = check;

            check = (radioConstantGrade.Checked);
            gboxConstantGrade.Visible = check;

            check = (radioVerticalCurves.Checked);
            gboxBVC.Visible = check;
            gboxEVC.Visible = check;
            lblVerticalCurve.Visible = check;
            comboVerticalCurveNumber.Visible = check;
            btnSaveVerticalCurve.Visible = check;
            btnCreateVerticalCurve.Visible = check;
            lblVCSummary.Visible = check;
            listViewVCs.Visible = check;

        }

        /// <summary>
        /// Returns the profile elevation at a station, or 0 when the alignment type is not 1, 2 or
        /// 3.
        /// </summary>
        public double GetCenterLineElev(double ptSta)
        {
            double elev = 0;

            if (Alignment.TypeOfAlignment == 1)
            {
                elev = LGrade.Elevation;
            }
            else if (Alignment.TypeOfAlignment == 2)
            {
                double sta = ptSta;
                // Here the grade is used as stored, with no division by 100, unlike the curve
                // branch below.
                elev = CGrade.Elevation + (sta - CGrade.Station) * CGrade.Grade;
            }
            else if (Alignment.TypeOfAlignment == 3)
            {
                double sta = ptSta;

                // Type 3 needs at least one curve; with an empty list the lookup at index Count-1
                // throws.
                int curves = VertCurveList.Count - 1;

                double lastvcsta = VertCurveList[curves].EvcStation;
                // Curves are checked in list order, so they are expected to be sorted by station;
                // the first curve whose BVC is at or past the station decides the result.
                for (int k = 0; k <= curves; k++)
                {
                    double vcsta = VertCurveList[k].BvcStation;
                    double evcsta = VertCurveList[k].EvcStation;
                    if (sta <= vcsta)
                    {
                        // Before this curve's BVC, including gaps between curves, the elevation is
                        // projected back along the incoming tangent (grade in percent).
                        elev = VertCurveList[k].BvcElevation - (vcsta - sta) * VertCurveList[k].BvcGrade / 100.0;
                        return elev;
                    }
                    else if (sta >= vcsta && sta <= evcsta)
                    {
                        // Parabola with rate of grade change r = (g2 - g1) / L. For example, g1 =
                        // 2, g2 = -2, L = 200 and 100 into the curve give r = -0.02, so elev = BVC
                        // elev + 2 - 1 = BVC elev + 1.
                        double r = (VertCurveList[k].EvcGrade - VertCurveList[k].BvcGrade) / (evcsta - vcsta);
                        double dif = sta - vcsta;
                        elev = VertCurveList[k].BvcElevation + dif * VertCurveList[k].BvcGrade / 100.0 + dif * dif * r / 200.0;
                        return elev;
                    }
                    else if (sta > lastvcsta)
                    {
                        // Past the last EVC, the elevation follows the outgoing tangent; this
                        // branch does not return, so the value is returned after the loop.
                        elev = VertCurveList[curves].EvcElevation + (sta - VertCurveList[curves].EvcStation) * VertCurveList[curves].EvcGrade / 100.0;
                    }
                }
            }
            return elev;
        }

        public double GetEdgeElevation(double edgeSta)
        {
            // Edge elevation = centerline elevation + horizontal distance × cross slope at that
            // station.
            double x = (double)CrossSlopeHorizDist;
            double ya = GetCenterLineElev(edgeSta);
            double z = GetCrossSlope(edgeSta);
            double yb = ya + x * z;
            return yb;
        }

        private void WriteVerticalAlignment(StreamWriter sw)
        {
            sw.WriteLine("");
            sw.WriteLine("#VERTICAL ALIGNMENT DATA#");
            sw.WriteLine("Vertical Alignment Type=" + Alignment.TypeOfAlignment);
            if (Alignment.TypeOfAlignment == 1)
            {
                sw.WriteLine("Elevation=" + LGrade.Elevation);
            }
            else if (Alignment.TypeOfAlignment == 2)
            {
                sw.WriteLine("Station=" + CGrade.Station);
                sw.WriteLine("Elevation=" + CGrade.Elevation);
                sw.WriteLine("Grade=" + CGrade.Grade);
            }
            else if (Alignment.TypeOfAlignment == 3)
            {
                int numCurves = VertCurveList.Count;
                sw.WriteLine("Number of Vertical Curves=" + numCurves);
                sw.WriteLine("Curve No. , BVC Sta, BVC El, BVC Grade, EVC Sta, EVC El, EVC Grade");
                // Curve rows use the invariant culture so the decimal separator never clashes with
                // the comma delimiter; grades are written as fractions (percent / 100).
                for (int k = 0; k < numCurves; k++)
                {
                    string dataline = VertCurveList[k].Number.ToString();
                    dataline = dataline + "," + VertCurveList[k].BvcStation.ToString(CultureInfo.InvariantCulture);
                    dataline = dataline + "," + VertCurveList[k].BvcElevation.ToString(CultureInfo.InvariantCulture);
                    dataline = dataline + "," + (VertCurveList[k].BvcGrade / 100.0).ToString(CultureInfo.InvariantCulture);
                    dataline = dataline + "," + VertCurveList[k].EvcStation.ToString(CultureInfo.InvariantCulture);
                    dataline = dataline + "," + VertCurveList[k].EvcElevation.ToString(CultureInfo.InvariantCulture);
                    dataline = dataline + "," + (VertCurveList[k].EvcGrade / 100.0).ToString(CultureInfo.InvariantCulture);
                    sw.WriteLine(dataline);
                }
            }
        }

        /// <summary>
        /// The caller has already parsed the type line and passes its value in val; the lines that
        /// follow must match the writer's layout.
        /// </summary>
        public void ReadInVerticalAlignment(StreamReader sr, string val)
        {
            Alignment.TypeOfAlignment = Convert.ToInt32(val);
            if (Alignment.TypeOfAlignment == 1)
            {
                _readLine = sr.ReadLine();
                string[] data = _readLine.Split('=');
                // Each key=value line is split on '=' and only the value part is parsed.
                LGrade.Elevation = Convert.ToDouble(data[1]);
            }
            else if (Alignment.TypeOfAlignment == 2)
            {
                _readLine = sr.ReadLine();
                string[] data = _readLine.Split('=');
                CGrade.Station = Convert.ToDouble(UnformatStationString(data[1]));
                _readLine = sr.ReadLine();
                data = _readLine.Split('=');
                CGrade.Elevation = Convert.ToDouble(data[1]);
                _readLine = sr.ReadLine();
                data = _readLine.Split('=');
                CGrade.Grade = Convert.ToDouble(data[1]);
            }
            else if (Alignment.TypeOfAlignment == 3)
            {
                _readLine = sr.ReadLine();
                string[] data = _readLine.Split('=');
                int numVC = Convert.ToInt32(data[1]);
                // The column header line is read and kept but not parsed.
                _header = sr.ReadLine();
                // Existing curves are discarded so that a load replaces the list rather than
                // appending to it.
                VertCurveList.Clear();
                for (int k = 1; k <= numVC; k++)
                {
                    _readLine = sr.ReadLine();
                    string[] vcItem = _readLine.Split(',');
                    // Elevations are rounded to 2 decimals and grades are multiplied by 100,
                    // restoring the percent form used by GetCenterLineElev.
                    VertCurveList.Add(new VerticalCurve
                   (
                       Convert.ToInt32(vcItem[0]),
                       Convert.ToDouble(UnformatStationString(vcItem[1]), CultureInfo.InvariantCulture),
                       Math.Round(Convert.ToDouble(vcItem[2], CultureInfo.InvariantCulture), 2),
                       Convert.ToDouble(vcItem[3], CultureInfo.InvariantCulture) * 100.0,
                       Convert.ToDouble(UnformatStationString(vcItem[4]), CultureInfo.InvariantCulture),
                       Math.Round(Convert.ToDouble(vcItem[5], CultureInfo.InvariantCulture), 2),
                       Convert.ToDouble(vcItem[6], CultureInfo.InvariantCulture) * 100.0
                   ));
                }
            }
        }
        #endregion
    }
}

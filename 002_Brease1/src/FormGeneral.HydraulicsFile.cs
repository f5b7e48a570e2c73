/*
 * Reads and writes the hydraulics section of the project text file. WriteHydraulics emits a
 * "#HYDRAULICS DATA#" header and a case count. Each case follows as a run of "Key=Value" lines,
 * optional overbank lines chosen by the Overbanks text, and a Manning table made of a count line,
 * a column caption line and one comma-separated row per segment. ReadHydraulicsCases walks the
 * same layout purely by position and appends each case to cList, so any change to line order or
 * conditions in one method must be made in the other. After reading, CreateCaseChartListForReport
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        #region Read Hydraulics
        /// <summary>
        /// Read the Hyd cases
        /// </summary>
        /// <param name="sr">Streamreader</param>

        public void ReadHydraulicsCases(StreamReader sr)
        {
            //Split it
            string[] temp = _readLine.Split('=');
            // Works on the form's _readLine field, which the caller must have left on the "Number
            // of Hydraulics Cases=N" line. The blank line after the count is consumed even when N
            // is 0 or negative, in which case the method returns before anything is added.
            int n = ParseToInteger(temp[1]);
            _readLine = sr.ReadLine(); //Empty Line
            if (n <= 0) return; //Return if no Hyd cases exist 

            for (int i = 0; i < n; i++)
            {
                HydraulicCases item = new HydraulicCases();

                // Skips one or more blank lines so that _readLine holds the Name line, absorbing
                // the blank written after the count and after every case.
                do _readLine = sr.ReadLine(); // Read a blank line. :)
                while (_readLine == "");

                temp = _readLine?.Split('=');
                item.Name = temp?[1].Trim();

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.XS = temp?[1].Trim();

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.Solve = temp?[1].Trim();

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.Q = ParseToDouble(temp?[1].Trim());

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.Wsel = ParseToDouble(temp?[1].Trim());

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.ManningType = temp?[1].Trim();

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.SingleManningValue = ParseToDouble(temp?[1].Trim());

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.Slope = ParseToDouble(temp?[1].Trim());

                // Overbanks decides which optional lines follow: "Left" gives only the left line,
                // "Right" only the right, "Both" gives both in left-then-right order, and any
                // other text gives neither.
                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.Overbanks = temp?[1].Trim();

                //Read Left Overbank
                if (item.Overbanks == "Left" || item.Overbanks == "Both")
                {
                    _readLine = sr.ReadLine();
                    temp = _readLine?.Split('=');
                    // The value splits on ',' into BegSta, EndSta and EndElev. For example, "Left
                    // Overbank=10,45.5,102.3" gives the parts "10", "45.5" and "102.3". Fewer than
                    // three parts makes xs[2] throw.
                    string[] xs = temp?[1].Split(',');
                    item.LeftOverbank.BegSta = ParseToDouble(xs?[0].Trim(), CultureInfo.InvariantCulture);
                    item.LeftOverbank.EndSta = ParseToDouble(xs?[1].Trim(), CultureInfo.InvariantCulture);
                    item.LeftOverbank.EndElev = ParseToDouble(xs?[2].Trim(), CultureInfo.InvariantCulture);
                }

                //Read Right Overbank
                if (item.Overbanks == "Right" || item.Overbanks == "Both")
                {
                    _readLine = sr.ReadLine();
                    temp = _readLine?.Split('=');
                    string[] xs = temp?[1].Split(',');
                    item.RightOverbank.BegSta = ParseToDouble(xs?[0].Trim(), CultureInfo.InvariantCulture);
                    item.RightOverbank.EndSta = ParseToDouble(xs?[1].Trim(), CultureInfo.InvariantCulture);
                    item.RightOverbank.EndElev = ParseToDouble(xs?[2].Trim(), CultureInfo.InvariantCulture);
                }

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.Normalization = ParseToDouble(temp?[1].Trim());

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.BackWater = ParseToDouble(temp?[1].Trim());

                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                item.XsSplit = ParseToInteger(temp?[1].Trim());

                //Blank Line
                _readLine = sr.ReadLine();

                //Read Manning Values
                _readLine = sr.ReadLine();
                temp = _readLine?.Split('=');
                var mLen = ParseToInteger(temp?[1]);
                // Skips the column caption line written under the count; it is never parsed.
                _readLine = sr.ReadLine();

                // A count of 0 leaves the case with an empty, non-null Manning list.
                item.MultipleManningValue = new List<Manning>();

                for (int j = 0; j < mLen; j++)
                {
                    _readLine = sr.ReadLine();
                    // Each row holds seven comma-separated fields in caption order. Trim strips
                    // the leading tab and the spaces after each comma that WriteHydraulics writes.
                    // Roughness is a colour stored as its ARGB integer and rebuilt with
                    // Color.FromArgb.
                    temp = _readLine?.Split(',');
                    Manning manning = new Manning();
                    manning.BegSta = ParseToDouble(temp?[0]?.Trim(), CultureInfo.InvariantCulture);
                    manning.EndSta = ParseToDouble(temp?[1]?.Trim(), CultureInfo.InvariantCulture);
                    manning.BegEl = ParseToDouble(temp?[2]?.Trim(), CultureInfo.InvariantCulture);
                    manning.EndEl = ParseToDouble(temp?[3]?.Trim(), CultureInfo.InvariantCulture);
                    manning.P = ParseToDouble(temp?[4]?.Trim(), CultureInfo.InvariantCulture);
                    manning.Value = ParseToDouble(temp?[5]?.Trim(), CultureInfo.InvariantCulture);
                    manning.Roughness = Color.FromArgb(ParseToInteger(temp?[6]?.Trim()));
                    item.MultipleManningValue.Add(manning);
                }

                cList.Add(item);
            }

            CreateCaseChartListForReport();
        }
        #endregion

        #region Write Hydraulics
        /// <summary>
        /// This function writes the hydraulics data for export
        /// </summary>
        /// <param name="sw">Stream Writer object</param>

        void WriteHydraulics(TextWriter sw)
        {
            // Every double is written through RoundToNDecimalPlace with an argument of 3. The line
            // layout must match the order in which ReadHydraulicsCases reads.
            sw.WriteLine("#HYDRAULICS DATA#");
            sw.WriteLine("Number of Hydraulics Cases=" + cList.Count.ToString());
            sw.WriteLine("");

            foreach (HydraulicCases item in cList)
            {
                sw.WriteLine("Name=" + item.Name);
                sw.WriteLine("XS=" + item.XS);
                sw.WriteLine("Solve=" + item.Solve);
                sw.WriteLine("Q=" + RoundToNDecimalPlace(item.Q, 3));
                sw.WriteLine("WSEL=" + RoundToNDecimalPlace(item.Wsel, 3));
                sw.WriteLine("Manning Type=" + item.ManningType);
                sw.WriteLine("Manning Value=" + RoundToNDecimalPlace(item.SingleManningValue, 3));
                sw.WriteLine("Slope=" + item.Slope);
                sw.WriteLine("Overbanks=" + item.Overbanks);

                // Uses the same Overbanks test as the reader, so the optional lines appear exactly
                // when they will be read back.
                if (item.Overbanks == "Left" || item.Overbanks == "Both")
                {
                    sw.WriteLine("Left Overbank=" + RoundToNDecimalPlace(item.LeftOverbank.BegSta, 3).ToString(CultureInfo.InvariantCulture) + "," + RoundToNDecimalPlace(item.LeftOverbank.EndSta, 3).ToString(CultureInfo.InvariantCulture) + "," + RoundToNDecimalPlace(item.LeftOverbank.EndElev, 3).ToString(CultureInfo.InvariantCulture));
                }

                if (item.Overbanks == "Right" || item.Overbanks == "Both")
                {
                    sw.WriteLine("Right Overbank=" + RoundToNDecimalPlace(item.RightOverbank.BegSta, 3).ToString(CultureInfo.InvariantCulture) + "," + RoundToNDecimalPlace(item.RightOverbank.EndSta, 3).ToString(CultureInfo.InvariantCulture) + "," + RoundToNDecimalPlace(item.RightOverbank.EndElev, 3).ToString(CultureInfo.InvariantCulture));
                }

                sw.WriteLine("Normalization Angle=" + RoundToNDecimalPlace(item.Normalization, 3));
                sw.WriteLine("BackWater=" + RoundToNDecimalPlace(item.BackWater, 3));
                sw.WriteLine("XS Split=" + item.XsSplit);
                // The reader consumes this blank line explicitly before reading the count line.
                sw.WriteLine("");
                sw.WriteLine("Number of Manning values=" + item.MultipleManningValue.Count);
                // The caption documents the column order and is skipped on reading, so the rows
                // below must keep that order.
                sw.WriteLine("\tBegSta, EndSta, BegEl, EndEl, P, Value, Roughness");

                foreach (Manning manning in item?.MultipleManningValue)
                {
                    // Rows start with a tab and separate fields with ", ". Roughness is written as
                    // the colour's ARGB integer so Color.FromArgb can restore its ARGB value.
                    sw.WriteLine("\t" + RoundToNDecimalPlace(manning.BegSta, 3).ToString(CultureInfo.InvariantCulture) + ", " + RoundToNDecimalPlace(manning.EndSta, 3).ToString(CultureInfo.InvariantCulture) + ", " + RoundToNDecimalPlace(manning.BegEl, 3).ToString(CultureInfo.InvariantCulture) +
                        ", " + RoundToNDecimalPlace(manning.EndEl, 3).ToString(CultureInfo.InvariantCulture) + ", " + RoundToNDecimalPlace(manning.P, 3).ToString(CultureInfo.InvariantCulture) + ", " + RoundToNDecimalPlace(manning.Value, 3).ToString(CultureInfo.InvariantCulture) + ", " + manning.Roughness.ToArgb());
                }

                // One blank line after each case, which the reader's blank-skipping loop absorbs.
                sw.WriteLine("");
            }

            sw.WriteLine("");
        }
        #endregion
    }
}

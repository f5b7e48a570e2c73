/*
 * Exports one cross-section of the main form to a CSV file chosen through a save dialog. The
 * constructor reads the main form's unit system and substructure numbering to set labels and the
 * reverse-order option. The export button writes either relative distances and elevations for each
 * point or survey coordinates laid out along a bearing. The two radio handlers keep only the
 * matching option group visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Brease1
{
    public partial class ExportXSection : Form
    {
        /// <summary>
        /// Main form that supplies the unit system, bridge id, section list, substructure items and
        /// deck edge elevations used by the export.
        /// </summary>
        public FormGeneral Brease { get; set; }
        private readonly Section section;
        private string unitLabel = "";

        public ExportXSection(FormGeneral brs, int curSectionIndex)
        {
            InitializeComponent();
            Brease = brs;
            // The section is fixed when the form opens; later index changes in the main form do
            // not affect this export.
            section = brs.XList[curSectionIndex];

            // Any unit system other than "English" is labeled and converted as metric.
            if (Brease.UnitSystem == "English")
            {
                checkBoxUnits.Text = "Export with Metric Units";
                labelEasting.Text = "Easting (ft)";
                labelNorthing.Text = "Northing (ft)";
                unitLabel = " (ft)";
            }
            else
            {
                checkBoxUnits.Text = "Export with English Units";
                labelEasting.Text = "Easting (m)";
                labelNorthing.Text = "Northing (m)";
                unitLabel = " (m)";
            }

            FormGeneral.SubstructureItemsList items = Brease.SubItemsList;
            // Only the first item is compared: if index 0 carries number "1", labels are in
            // natural order and the reverse option is cleared and hidden; otherwise it is shown
            // and checked.
            if (Convert.ToString(items[0].ItemIndex + 1) == items[0].ItemNumber)
            {
                checkBoxReverseLabels.Checked = false;
                checkBoxReverseLabels.Visible = false;
            }
            else
            {
                checkBoxReverseLabels.Checked = true;
                checkBoxReverseLabels.Visible = true;
            }
        }

        private void buttonExportXSection_Click(object sender, EventArgs e)
        {
            Section xs = section;
            List<XData> myData = xs.Data;

            // The date is parsed with the current culture and reformatted, so "3/7/2021" gives a
            // default name like BridgeId_xs_03072021.csv.
            string dateString = DateTime.Parse(xs.Date).ToString("MMddyyyy");
            string csvFileName = Brease.BridgeId + "_xs_" + dateString + ".csv";

            // Default export location: the directory containing the currently loaded project file.
            string outFilePath = Path.GetDirectoryName(FormGeneral.BreaseFile);
            // Path.GetDirectoryName returns null for a root or null path, and the export then
            // stops before any dialog opens.
            if (outFilePath == null) return;

            SaveFileDialog saveFileWindow = new SaveFileDialog();
            saveFileWindow.FileName = csvFileName;
            saveFileWindow.Filter = "CSV Files|*.csv";
            saveFileWindow.InitialDirectory = outFilePath;

            if (saveFileWindow.ShowDialog() != DialogResult.OK) return;

            csvFileName = saveFileWindow.FileName;
            outFilePath = Path.GetDirectoryName(csvFileName);
            // false overwrites an existing file rather than appending.
            using (StreamWriter csvFile = new StreamWriter(csvFileName, false))
            {

            if (radioExportXS.Checked)
            {
                bool verticalDistanceFromDeck = checkBoxVerticalOffset.Checked;
                bool horizontalDistanceFromStation = checkBoxHorizontalDistance.Checked;
                bool conversion = checkBoxUnits.Checked;
                bool reverseLabelsCheck = checkBoxReverseLabels.Checked;

                csvFile.WriteLine("{0}", Brease.BridgeId ?? "");
                csvFile.WriteLine("{0}", xs.Date ?? "");

                double conversionFactor = 1.0;
                if (conversion)
                {
                    // Factors convert feet to metres and metres to feet, so 10 ft exports as 3.05;
                    // unitLabel switches to the target unit so the column headers match.
                    conversionFactor = Brease.UnitSystem == "English" ? 0.3048 : 3.28084;
                    unitLabel = Brease.UnitSystem == "English" ? " (m)" : " (ft)";
                }
                // The header reports 0 when vertical distances are measured from the deck, since
                // the offset is already subtracted from them, and else the offset in the exported
                // unit.
                csvFile.WriteLine("{0}", $"Vertical Offset: {(verticalDistanceFromDeck ? 0.0 : xs.VertOffset * conversionFactor)}");
                if (reverseLabelsCheck)
                {
                    csvFile.WriteLine("Data is written out according to reversed bridge substructure label orientation.");
                }

                csvFile.Write("From Item, Horizontal Distance" + unitLabel + ", Vertical Distance" + unitLabel + ", Station" + unitLabel + ", Elevation" + unitLabel);
                if (checkBoxDescriptions.Checked)
                {
                    csvFile.Write(", Description");
                }
                // Channel rows also end with "\n", which lets the optional description be appended
                // before the line ends.
                csvFile.Write("\n");

                int fromItem = 1;
                double verticalDist = 0;
                double horzDist = 0;
                if (reverseLabelsCheck)
                {
                    int lastBentNum = Brease.SubItemsList.Count;
                    // In reversed order, points are written last to first and distances are
                    // measured from the last item's station.
                    double lastStaLocation = Brease.SubItemsList[lastBentNum - 1].EStation;
                    for (int i = myData.Count - 1; i >= 0; i--)
                    {
                        if (horizontalDistanceFromStation)
                        {
                            fromItem = 1;
                            // For example, last item at station 500 and a point at 420 give 80.
                            horzDist = lastStaLocation - myData[i].Station;
                        }
                        else
                        {
                            // Item numbers (list index + 1) are mirrored: with 5 items, item 1
                            // (FromItem 0) becomes 5 and item 5 becomes 1.
                            fromItem = lastBentNum - myData[i].FromItem;
                            horzDist = Brease.SubItemsList[myData[i].FromItem].EStation - myData[i].HDist;
                        }
                        if (verticalDistanceFromDeck)
                        {
                            // For example, VDist 12, VertOffset 3 and a flagged adjustment of 0.5
                            // give 9.5.
                            verticalDist = myData[i].VDist - xs.VertOffset + (myData[i].VAdjustment ? xs.VertAdjustment : 0);
                        }
                        else
                        {
                            verticalDist = myData[i].VDist;
                        }

                        // Only these three section types produce rows; any other type writes the
                        // header but no points.
                        switch (xs.Type)
                        {
                            case "Channel X-Section":
                                csvFile.Write("{0}, {1}, {2}, {3}, {4}", fromItem, Math.Round(horzDist * conversionFactor, 2), Math.Round(verticalDist * conversionFactor, 2), Math.Round(myData[i].Station * conversionFactor, 2), Math.Round(myData[i].Elevation * conversionFactor, 2));
                                if (checkBoxDescriptions.Checked)
                                {
                                    csvFile.Write(", " + myData[i].Description);
                                }
                                csvFile.Write("\n");
                                break;
                            case "Engineering Survey":
                            case "Engineering Plans":
                                // The engineering types discard the distances computed above. They
                                // recompute vertical distance as deck edge elevation minus point
                                // elevation, and horizontal distance from the first item's station
                                // even in reversed order. They write no description column.
                                verticalDist = Brease.GetEdgeElevation(myData[i].Station) - myData[i].Elevation;
                                horzDist = myData[i].Station - Brease.SubItemsList[0].EStation;
                                csvFile.WriteLine("{0}, {1}, {2}, {3}, {4}", fromItem, Math.Round(horzDist * conversionFactor, 2), Math.Round(verticalDist * conversionFactor, 2), Math.Round(myData[i].Station * conversionFactor, 2), Math.Round(myData[i].Elevation * conversionFactor, 2));
                                break;
                        }
                    }
                }
                else
                {
                    foreach (XData item in myData)
                    {
                        if (horizontalDistanceFromStation)
                        {
                            fromItem = 1;
                            horzDist = item.Station - Brease.SubItemsList[0].EStation;
                        }
                        else
                        {
                            // FromItem is the item's list index; the column shows its number.
                            // The horizontal distance is written as stored.
                            fromItem = item.FromItem + 1;
                            horzDist = item.HDist;
                        }
                        if (verticalDistanceFromDeck)
                        {
                            verticalDist = item.VDist - xs.VertOffset + (item.VAdjustment ? xs.VertAdjustment : 0);
                        }
                        else
                        {
                            verticalDist = item.VDist;
                        }

                        switch (xs.Type)
                        {
                            case "Channel X-Section":
                                csvFile.Write("{0}, {1}, {2}, {3}, {4}", fromItem, Math.Round(horzDist * conversionFactor, 2), Math.Round(verticalDist * conversionFactor, 2), Math.Round(item.Station * conversionFactor, 2), Math.Round(item.Elevation * conversionFactor, 2));
                                if (checkBoxDescriptions.Checked)
                                {
                                    csvFile.Write(", " + item.Description);
                                }
                                csvFile.Write("\n");
                                break;
                            case "Engineering Survey":
                            case "Engineering Plans":
                                verticalDist = Brease.GetEdgeElevation(item.Station) - item.Elevation;
                                horzDist = item.Station - Brease.SubItemsList[0].EStation;
                                csvFile.WriteLine("{0}, {1}, {2}, {3}, {4}", fromItem, Math.Round(horzDist * conversionFactor, 2), Math.Round(verticalDist * conversionFactor, 2), Math.Round(item.Station * conversionFactor, 2), Math.Round(item.Elevation * conversionFactor, 2));
                                break;
                        }
                    }
                }
            }
            else
            {
                double northing, easting, bearingAngle;
                double newEasting = 0;
                double newNorthing = 0;
                // The first point is the coordinate origin, so this branch needs at least one
                // point.
                double startingStation = myData[0].Station;

                easting = Convert.ToDouble(tbEasting.Text);
                northing = Convert.ToDouble(tbNorthing.Text);
                bearingAngle = Convert.ToDouble(tbBearing.Text);

                csvFile.WriteLine("{0}", labelEasting.Text + ", " + labelNorthing.Text + ", Elevation" + unitLabel);
                foreach (XData item in myData)
                {
                    // The bearing is in degrees counterclockwise from east. A station difference
                    // of 100 at bearing 90 leaves easting unchanged and adds 100 to northing.
                    newEasting = easting + (item.Station - startingStation) * Math.Cos(bearingAngle * (Math.PI / 180));
                    newNorthing = northing + (item.Station - startingStation) * Math.Sin(bearingAngle * (Math.PI / 180));
                    // No unit conversion applies here; the header keeps the native unit suffix.
                    csvFile.WriteLine(Math.Round(newEasting, 2).ToString() + "," + Math.Round(newNorthing, 2).ToString() + "," + Math.Round(item.Elevation, 2).ToString());
                }
            }

            // Closing flushes the buffered rows to disk before the confirmation is shown.
            csvFile.Close();
            }
            MessageBox.Show("Data was successfully written to CSV file: " + "\r\n\r\n" + csvFileName, "Export Status");
            Close();
        }

        /// <summary>
        /// Both handlers fire when the selection moves between the two radio buttons, and each
        /// leaves exactly one option group visible.
        /// </summary>
        private void radioExportXS_CheckedChanged(object sender, EventArgs e)
        {
            gboxSurveyExportFormat.Visible = !radioExportXS.Checked;
            gboxXSExportOptions.Visible = radioExportXS.Checked;
        }

        private void radioExportSurvey_CheckedChanged(object sender, EventArgs e)
        {
            gboxSurveyExportFormat.Visible = radioExportSurvey.Checked;
            gboxXSExportOptions.Visible = !radioExportSurvey.Checked;
        }
    }
}

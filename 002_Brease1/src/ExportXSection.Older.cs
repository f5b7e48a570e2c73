/*
 * Writes one cross-section of the loaded bridge to a CSV file that the user picks in a save
 * dialog. The constructor sets the unit labels from the host form's unit system. It shows the
 * reverse-labels option only when substructure items are numbered out of step with their
 * positions. The export handler writes one of two formats. The bridge cross-section table has
 * header lines and then one row per point, optionally walked in reverse and converted between feet
 * and metres. The survey format projects points from a start easting and northing along a bearing.
 * The radio handlers switch which option group is visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Brease1
{
	public partial class ExportXSection : Form
	{
		public FormGeneral Brease { get; set; }

		public int CurSectionIndex { get; set; }

		/// <summary>
		/// Suffix for column headers, set from the unit system here and swapped to the other unit
		/// by the export handler when conversion is checked.
		/// </summary>
		private string unitLabel = "";

		public ExportXSection(FormGeneral brs, int curSectionIndex)
		{
			InitializeComponent();
			Brease = brs;
			CurSectionIndex = curSectionIndex;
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
			FormGeneral.SubstructureItemsList subItemsList = Brease.SubItemsList;
			// If the first item's number equals its index plus one (index 0 numbered "1"), labels
			// run forward, so the reverse option is cleared and hidden; otherwise it is shown and
			// checked by default.
			if (Convert.ToString(subItemsList[0].ItemIndex + 1) == subItemsList[0].ItemNumber)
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
			Section section = Brease.XList[CurSectionIndex];
			List<XData> data = section.Data;
			// DateTime.Parse throws if the section date can't be parsed, before any dialog opens.
			string text = DateTime.Parse(section.Date).ToString("MMddyyyy");
			string text2 = Brease.BridgeId + "_xs_" + text + ".csv";
			string directoryName = Path.GetDirectoryName(FormGeneral.BreaseFile);
			// GetDirectoryName returns null for a root path, and the export then ends silently.
			if (directoryName == null)
			{
				return;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog
			{
				FileName = text2,
				Filter = "CSV Files|*.csv",
				InitialDirectory = directoryName
			};
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			text2 = saveFileDialog.FileName;
			// Overwrites any existing file; the finally block closes it even when a write throws,
			// and the success message is then skipped.
			StreamWriter streamWriter = new StreamWriter(text2, append: false);
			try
			{
			if (radioExportXS.Checked)
			{
				bool onlyRelativeAltitude = checkBoxVerticalOffset.Checked;
				bool relativeTo = checkBoxHorizontalDistance.Checked;
				bool flag = checkBoxUnits.Checked;
				bool isChecked = checkBoxReverseLabels.Checked;
				streamWriter.WriteLine(Brease.BridgeId ?? "");
				streamWriter.WriteLine(section.Date ?? "");
				double num = 1.0;
				if (flag)
				{
					// Factor for every length written, e.g. 10 ft × 0.3048 = 3.048, printed as
					// 3.05 after rounding.
					num = ((Brease.UnitSystem == "English") ? 0.3048 : 3.28084);
					unitLabel = ((!(Brease.UnitSystem == "English")) ? " (ft)" : " (m)");
				}
				streamWriter.WriteLine($"Vertical Offset: {(onlyRelativeAltitude ? 0.0 : section.VertOffset * num)}");
				if (isChecked)
				{
					streamWriter.WriteLine("Data is written out according to reversed bridge substructure label orientation.");
				}
				streamWriter.Write("From Item, Horizontal Distance" + unitLabel + ", Vertical Distance" + unitLabel + ", Station" + unitLabel + ", Elevation" + unitLabel);
				if (checkBoxDescriptions.Checked)
				{
					streamWriter.Write(", Description");
				}
				streamWriter.Write("\n");
				// num3 is the item column, num5 the horizontal distance, num4 the vertical
				// distance.
				int num3 = 1;
				double num4 = 0.0;
				double num5 = 0.0;
				if (isChecked)
				{
					int count = Brease.SubItemsList.Count;
					FormGeneral.SubstructureItemsList subItemsList = Brease.SubItemsList;
					double eStation = subItemsList[count - 1].EStation;
					// Walks the points last to first. With horizontal distance checked, it
					// measures back from the last item's station: station 100, point 40 → 60.
					// Otherwise, with 5 items, FromItem 2 becomes 4.
					for (int num2 = data.Count - 1; num2 >= 0; num2--)
					{
						if (relativeTo)
						{
							num3 = 1;
							num5 = eStation - data[num2].Station;
						}
						else
						{
							num3 = count - data[num2].FromItem + 1;
							subItemsList = Brease.SubItemsList;
							num5 = subItemsList[data[num2].FromItem].EStation - data[num2].HDist;
						}
						// When checked, distances are taken from the deck: VDist 12, offset 2,
						// flagged adjustment 0.5 → 10.5.
						num4 = ((!onlyRelativeAltitude) ? data[num2].VDist : (data[num2].VDist - section.VertOffset + (data[num2].VAdjustment ? section.VertAdjustment : 0.0)));
						switch (section.Type)
						{
						case "Channel X-Section":
							streamWriter.Write($"{num3}, {Math.Round(num5 * num, 2)}, {Math.Round(num4 * num, 2)}, {Math.Round(data[num2].Station * num, 2)}, {Math.Round(data[num2].Elevation * num, 2)}");
							if (checkBoxDescriptions.Checked)
							{
								streamWriter.Write(", " + data[num2].Description);
							}
							streamWriter.Write("\n");
							break;
						// These types override both options: vertical is edge elevation minus
						// point elevation, horizontal is measured from the first item's station,
						// and no description is written. Any other type writes no row.
						case "Engineering Survey":
						case "Engineering Plans":
							num4 = Brease.GetEdgeElevation(data[num2].Station) - data[num2].Elevation;
							num5 = data[num2].Station - Brease.SubItemsList[0].EStation;
							streamWriter.WriteLine($"{num3}, {Math.Round(num5 * num, 2)}, {Math.Round(num4 * num, 2)}, {Math.Round(data[num2].Station * num, 2)}, {Math.Round(data[num2].Elevation * num, 2)}");
							break;
						}
					}
				}
				else
				{
					foreach (XData datum in data)
					{
						if (relativeTo)
						{
							num3 = 1;
							num5 = datum.Station - Brease.SubItemsList[0].EStation;
						}
						else
						{
							num3 = datum.FromItem;
							num5 = datum.HDist;
						}
						num4 = ((!onlyRelativeAltitude) ? datum.VDist : (datum.VDist - section.VertOffset + (datum.VAdjustment ? section.VertAdjustment : 0.0)));
						switch (section.Type)
						{
						case "Channel X-Section":
							streamWriter.Write($"{num3}, {Math.Round(num5 * num, 2)}, {Math.Round(num4 * num, 2)}, {Math.Round(datum.Station * num, 2)}, {Math.Round(datum.Elevation * num, 2)}");
							if (checkBoxDescriptions.Checked)
							{
								streamWriter.Write(", " + datum.Description);
							}
							streamWriter.Write("\n");
							break;
						case "Engineering Survey":
						case "Engineering Plans":
							num4 = Brease.GetEdgeElevation(datum.Station) - datum.Elevation;
							num5 = datum.Station - Brease.SubItemsList[0].EStation;
							streamWriter.WriteLine($"{num3}, {Math.Round(num5 * num, 2)}, {Math.Round(num4 * num, 2)}, {Math.Round(datum.Station * num, 2)}, {Math.Round(datum.Elevation * num, 2)}");
							break;
						}
					}
				}
			}
			else
			{
				double num6 = Convert.ToDouble(tbEasting.Text);
				double num7 = Convert.ToDouble(tbNorthing.Text);
				double num8 = Convert.ToDouble(tbBearing.Text);
				double num9 = 0.0;
				double num10 = 0.0;
				// The first point is the origin, so data must not be empty.
				double station = data[0].Station;
				streamWriter.WriteLine(labelEasting.Text + ", " + labelNorthing.Text + ", Elevation" + unitLabel);
				foreach (XData item in data)
				{
					// Bearing is in degrees counter-clockwise from east, and survey values are not
					// unit-converted. Start E 1000, N 500, bearing 90, point 20 past the first → E
					// 1000, N 520.
					num9 = num6 + (item.Station - station) * Math.Cos(num8 * (Math.PI / 180.0));
					num10 = num7 + (item.Station - station) * Math.Sin(num8 * (Math.PI / 180.0));
					streamWriter.WriteLine($"{Math.Round(num9, 2)},{Math.Round(num10, 2)},{Math.Round(item.Elevation, 2)}");
				}
			}
			}
			finally
			{
				streamWriter.Close();
			}
			MessageBox.Show("Data was successfully written to CSV file: \r\n\r\n" + text2, "Export Status");
			Close();
		}

		private void radioExportXS_CheckedChanged(object sender, EventArgs e)
		{
			// Both radios share one group box, so toggling fires both handlers; each sets both
			// panels, so either alone keeps them consistent.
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

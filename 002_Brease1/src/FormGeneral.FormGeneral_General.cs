/*
 * Keeps the deck's vertical profile in form state as a level elevation, a constant grade or a list
 * of vertical curves, chosen by Alignment.TypeOfAlignment, and moves it between the text boxes,
 * the curve list view and project files. Curves are edited one at a time through the curve-number
 * combo. Selecting a number first saves the boxes into the previously shown curve, then loads the
 * chosen one. Elevation queries rebuild a Core alignment list from the stored fields on every call
 * and pass it to the Core evaluators. Failures are counted, traced and rethrown. Writing and
 * reading use the same line order, so a saved section reloads in place.
 */
#region using

using System;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using Fenvafen.Core.Geometry;
using Fenvafen.Core.Models;
using Fenvafen.Core.Validation;
using MathNet.Numerics;

#endregion

namespace Brease1
{
	public partial class FormGeneral
	{
		#region Vc Methods

		/// <summary>
		/// Clears the BVC and EVC boxes, appends the next curve number to the combo and selects it.
		/// Setting SelectedIndex raises comboVerticalCurveNumber_SelectedIndexChanged, and the new
		/// number stays unsaved until AssignVerticalAlignmentFormToVariables adds a curve for it.
		/// Example: with 3 curves the combo gains 4 and index 3 is selected.
		/// </summary>
		void btnCreateVerticalCurve_Click(object sender, EventArgs e)
		{
			//must clear out boxes so that when changing pages to enter multiple Vc's, everything isn't dumped out and reprinted
			ClearVerticalCurveData();

			comboVerticalCurveNumber.Items.Add(comboVerticalCurveNumber.Items.Count + 1);
			comboVerticalCurveNumber.SelectedIndex = comboVerticalCurveNumber.Items.Count - 1;
		}

		void btnSaveVerticalCurve_Click(object sender, EventArgs e)
		{
			var hasConstantGradeInput = CheckControlsText(gboxBVC.Controls, true);
			var hasVaryingGradeInput = CheckControlsText(gboxEVC.Controls, false);
			// Both checks always run because | does not short-circuit, and if either reports true
			// the save stops before anything is written.
			if(hasConstantGradeInput | hasVaryingGradeInput) return;
			// A new curve is appended when the combo holds more numbers than VertCurveList;
			// otherwise the curve at currentVCIndex is overwritten.
			AssignVerticalAlignmentFormToVariables();
			FillListView();
		}

		void deleteVerticalCurveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var listViewItem = listViewVCs.FocusedItem;
			if(listViewItem == null) return;

			// The row index matches the VertCurveList position because FillListView adds one row
			// per curve in list order.
			VertCurveList.RemoveAt(listViewItem.Index);
			// The curves are renumbered 1..Count and the combo and boxes rebuilt to show curve 1,
			// so the combo again holds one number per curve and the next save edits the curve
			// shown instead of appending a copy.
			for(var j = 0; j < VertCurveList.Count; j++)
				VertCurveList[j].Number = j + 1;
			VIndex = currentVCIndex = 0;
			LoadVerticalAlignmentForm();
			FillListView();
		}
		#endregion

		#region User input methods
		//to display the cc entered
		void comboVerticalCurveNumber_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Runs before VIndex changes, so the boxes, which still show the previously selected
			// curve, are saved into VertCurveList at currentVCIndex.
			AssignVerticalAlignmentFormToVariables();
			ComboBox vcComboBox = comboVerticalCurveNumber;
			var i = vcComboBox.SelectedIndex;
			VIndex = i;
			var count = vcComboBox.Items.Count;
			// Read after the save above, so a curve that was just appended is counted.
			var count2 = VertCurveList.Count;
			// When the counts differ and the last combo entry is not the one selected, that last
			// entry is removed. Example: 3 saved curves and combo 1..4; selecting 2 (index 1)
			// removes 4.
			if(count2 != count)
				if(VIndex != count - 1)
					vcComboBox.Items.RemoveAt(count - 1);

			// The next save edits this curve, even after VIndex moves on. Set before the return
			// below, so that with one saved curve the new one's save does not go into the first.
			currentVCIndex = VIndex;
			// With no saved curve the boxes are left as they are.
			if(count2 < 1) return;

			if(VIndex <= count2 - 1)
			{
				tbBVCStation.Text = FormatStationString(VertCurveList[VIndex].BvcStation.ToString()); 
				tbBVCElevation.Text = VertCurveList[VIndex].BvcElevation.ToString();
				tbBVCGrade.Text = VertCurveList[VIndex].BvcGrade.ToString();
				tbEVCStation.Text = FormatStationString(VertCurveList[VIndex].EvcStation.ToString());
				tbEVCElevation.Text = VertCurveList[VIndex].EvcElevation.ToString();
				tbEVCGrade.Text = VertCurveList[VIndex].EvcGrade.ToString();
			}
			//when clicking creat new vertical curve
			else if(VIndex == VertCurveList.Count)
				ClearVerticalCurveData();
		}
		#endregion

		#region Vertical Alignment Form and File IO Methods

		/// <summary>
		/// Loads appropriate vert align
		/// </summary>
		private void LoadVerticalAlignmentForm()
		{
			// Type 1 is level, 2 is constant grade and 3 is vertical curves; any other value
			// leaves the form untouched.
			switch(Alignment.TypeOfAlignment)
			{
				case 1:
					radioLevel.Checked = true;
					tbLevelElevation.Text = LGrade.Elevation.ToString();
					break;

				case 2:
					radioConstantGrade.Checked = true;
					tbCGStation.Text = FormatStationString(CGrade.Station.ToString());
					tbCGElevation.Text = CGrade.Elevation.ToString();
					// Constant grade is stored as a fraction and shown as a percent, so 0.02 shows
					// as 2. AssignVerticalAlignmentFormToVariables divides by 100 on the way back.
					tbCGGrade.Text = (CGrade.Grade * 100).ToString();
					break;

				case 3:
					radioVerticalCurves.Checked = true;
					if(VertCurveList.Count > 0)
					{
						// The combo is rebuilt as 1..Count so its count equals
						// VertCurveList.Count, which is how the save path tells an edit from a new
						// curve.
						comboVerticalCurveNumber.Items.Clear();
						for(var j = 1; j <= VertCurveList.Count; j++)
							comboVerticalCurveNumber.Items.Add(j);

						// VIndex must already be in 0..Count-1; an index past the end throws
						// ArgumentOutOfRangeException from the list indexer.
						var v = VertCurveList[VIndex];
						tbBVCStation.Text = FormatStationString(v.BvcStation.ToString());
						tbBVCElevation.Text = v.BvcElevation.ToString();
						tbBVCGrade.Text = v.BvcGrade.ToString();
						tbEVCStation.Text = FormatStationString(v.EvcStation.ToString());
						tbEVCElevation.Text = v.EvcElevation.ToString();
						tbEVCGrade.Text = v.EvcGrade.ToString();
						comboVerticalCurveNumber.Text = v.Number.ToString();
						FillListView();
					}
					else
						ClearVerticalCurveData();

					break;
			}
		}

		/// <summary>
		/// Transfers the vertical alignment form information to variables.
		/// </summary>
		public void AssignVerticalAlignmentFormToVariables()
		{
			switch(Alignment.TypeOfAlignment)
			{
				case 1:
					// When the check reports true, the method returns without changing LGrade; the
					// constant grade below is guarded the same way.
					if(CheckControlsText(gboxLevel.Controls, true)) return;
					LGrade.Elevation = Convert.ToDouble(tbLevelElevation.Text);
					break;
				case 2:
					if(CheckControlsText(gboxConstantGrade.Controls, true)) return;
					var cgStationString = UnformatStationString(tbCGStation.Text);
					CGrade.Station = Convert.ToDouble(cgStationString);
					CGrade.Elevation = Convert.ToDouble(tbCGElevation.Text);
					CGrade.Grade = Convert.ToDouble(tbCGGrade.Text) / 100;
					break;
				case 3:
					var hasVaryingGradeInput = CheckControlsText(gboxEVC.Controls, true);
					var hasConstantGradeInput = CheckControlsText(gboxBVC.Controls, false);
					if(hasVaryingGradeInput | hasConstantGradeInput) return;
					var bvcStationString = UnformatStationString(tbBVCStation.Text);
					var evcStationString = UnformatStationString(tbEVCStation.Text);
					//if create new VC then must add new VC to VertCurveList
					if(VertCurveList.Count != comboVerticalCurveNumber.Items.Count)
						VertCurveList.Add(new VerticalCurve(Convert.ToInt32(comboVerticalCurveNumber.Text), Convert.ToDouble(bvcStationString),Convert.ToDouble(tbBVCElevation.Text), Convert.ToDouble(tbBVCGrade.Text),Convert.ToDouble(evcStationString), Convert.ToDouble(tbEVCElevation.Text),Convert.ToDouble(tbEVCGrade.Text)));
					else//if editing an exiting VC then edit it 
					{
						// Edits go to currentVCIndex, not VIndex. Curve grades are kept as
						// entered, without the /100 applied to constant grade.
						VertCurveList[currentVCIndex].BvcStation = Convert.ToDouble(UnformatStationString(tbBVCStation.Text));
						VertCurveList[currentVCIndex].BvcElevation = Convert.ToDouble(tbBVCElevation.Text);
						VertCurveList[currentVCIndex].BvcGrade = Convert.ToDouble(tbBVCGrade.Text);
						VertCurveList[currentVCIndex].EvcStation = Convert.ToDouble(UnformatStationString(tbEVCStation.Text));
						VertCurveList[currentVCIndex].EvcElevation = Convert.ToDouble(tbEVCElevation.Text);
						VertCurveList[currentVCIndex].EvcGrade = Convert.ToDouble(tbEVCGrade.Text);
					}
					FillListView();
					break;

			}
			
		}

		/// <summary>
		/// Fills the vertical curve list view
		/// </summary>
		void FillListView()
		{
			// The list view is rebuilt from scratch in list order, so row i always shows
			// VertCurveList[i].
			listViewVCs.Items.Clear();
			foreach (var vert in VertCurveList)
			{
				// Columns are the number, then station, elevation and grade for BVC, then the same
				// three for EVC. Only stations are formatted.
				var listItem = new ListViewItem(vert.Number.ToString());
				var formattedBVCSta = FormatStationString(vert.BvcStation.ToString());
				listItem.SubItems.Add(formattedBVCSta);
				listItem.SubItems.Add(vert.BvcElevation.ToString());
				listItem.SubItems.Add(vert.BvcGrade.ToString());
				formattedBVCSta = FormatStationString(vert.EvcStation.ToString());
				listItem.SubItems.Add(formattedBVCSta);
				listItem.SubItems.Add(vert.EvcElevation.ToString());
				listItem.SubItems.Add(vert.EvcGrade.ToString());
				listViewVCs.Items.Add(listItem);
			}
		}

		private void ClearVerticalCurveData()
		{
			// Empties only the BVC and EVC boxes; the combo and VertCurveList are untouched.
			ClearControlsText(gboxBVC.Controls);
			ClearControlsText(gboxEVC.Controls);
		}

		/// <summary>
		/// Sets up the form when the alignment is Vertical Curves.
		/// </summary>
		public void SetupVerticalCurves()
		{
			pnlAlignment.Visible = true;
			MoveAndResizeBox(pnlAlignment, 200, 26, 680, 445);			
			MoveAndResizeBox(gboxBVC, 10, 50, 320, 180);
			MoveAndResizeBox(gboxEVC, 350, 50, 320, 180);
			MoveAndResizeBox(listViewVCs, 10, 275, 660, 160);
			MoveAndResizeBox(lblVCSummary, 190, 245, 336, 24);
			lblVerticalCurve.Location = new Point(20, 10);
			comboVerticalCurveNumber.Location = new Point(260, 10);

			HideShowVerticalAlignment();
		}

		/// <summary>
		/// Hides and shows the appropriate groupboxes/panels based on the alignment type (radiobutton selected).
		/// </summary>
		public void HideShowVerticalAlignment()
		{
			// Each group is visible exactly when its radio button is checked. All curve-editing
			// controls follow radioVerticalCurves.
			var level = radioLevel.Checked;
			gboxLevel.Visible = level;
			var constant = radioConstantGrade.Checked;
			gboxConstantGrade.Visible = constant;
			var vcs = radioVerticalCurves.Checked;
			gboxBVC.Visible = vcs;
			gboxEVC.Visible = vcs;
			lblVerticalCurve.Visible = vcs;
			comboVerticalCurveNumber.Visible = vcs;
			btnSaveVerticalCurve.Visible = vcs;
			btnCreateVerticalCurve.Visible = vcs;
			lblVCSummary.Visible = vcs;
			listViewVCs.Visible = vcs;
		}
		#endregion

		#region Centerline and Deck Elevation calcs
		/// <summary>
		/// Calculates the elevation of the "station" + "00" based on the type of vertical alignment it is.
		/// </summary>
		public double GetCenterLineElev(double ptSta)
		{
			try
			{
				// Rebuilt on every call from the stored fields, not from the text boxes.
				var verticalAlignments = BuildCoreVerticalAlignmentListForEvaluation();
				return VerticalAlignmentEvaluator.GetCenterLineElevation(verticalAlignments, ptSta);
			}
			catch(Exception exception)
			{
				// The failure is counted and traced, then rethrown as InvalidOperationException
				// with the original as its inner exception. No substitute elevation is returned.
				RecordElevationFallbackHit("GetCenterLineElev", ptSta, exception, false);
				throw new InvalidOperationException(string.Format("Core centerline elevation evaluation failed at station {0}. See elevation fallback trace output for details.", ptSta), exception);
			}
		}
		/// <summary>
		/// Adapter-only bridge from WinForms VC*/LevelGrade/ConstantGrade state
		/// into the isolated Core model before production elevation math is used.
		/// </summary>
		private Fenvafen.Core.Models.VerticalAlignmentList BuildCoreVerticalAlignmentListForEvaluation()
		{
			var verticalAlignments = new Fenvafen.Core.Models.VerticalAlignmentList();

			// Type 1 yields one LevelGrade and type 2 one ConstantGrade with the grade as a stored
			// fraction. Type 3 yields one entry per curve in list order, and any other type yields
			// an empty list.
			switch(Alignment.TypeOfAlignment)
			{
				case 1:
					verticalAlignments.Add(new Fenvafen.Core.Models.LevelGrade
					{
						Elevation = LGrade.Elevation
					});
					break;
				case 2:
					verticalAlignments.Add(new Fenvafen.Core.Models.ConstantGrade
					{
						StartStation = CGrade.Station,
						StartElevation = CGrade.Elevation,
						Grade = CGrade.Grade
					});
					break;
				case 3:
					foreach(var vc in VertCurveList)
						verticalAlignments.Add(MapVerticalCurveToCore(vc));
					break;
			}

			return verticalAlignments;
		}

		/// <summary>
		/// Adapter-only production bridge for edge deck elevation.
		/// The Core evaluator remains isolated from WinForms and owns the math.
		/// </summary>
		public double GetEdgeElevation(double edgeSta)
		{
			try
			{
				var verticalAlignments = BuildCoreVerticalAlignmentListForEvaluation();
				// The deck evaluator gets the same alignment list plus the constant and varying
				// cross slopes and CrossSlopeHorizDist.
				return DeckElevationEvaluator.GetEdgeElevation(
					verticalAlignments,
					GetCoreConstantCrossSlope(),
					GetCoreVaryingCrossSlopes(),
					CrossSlopeHorizDist,
					edgeSta);
			}
			catch(Exception exception)
			{
				RecordElevationFallbackHit("GetEdgeElevation", edgeSta, exception, true);
				throw new InvalidOperationException(string.Format("Core edge elevation evaluation failed at station {0}. See elevation fallback trace output for details.", edgeSta), exception);
			}
		}

		private void RecordElevationFallbackHit(string methodName, double station, Exception exception, bool isEdgeElevation)
		{
			// The counter is incremented before the message is built, so the reported value
			// includes this hit. Example: the first edge failure at station 1250 reports
			// EdgeElevationFallbackHitCount=1.
			if(isEdgeElevation)
				EdgeElevationFallbackHitCount++;
			else
				CenterLineElevationFallbackHitCount++;

			var elevationCounterValue = isEdgeElevation
				? EdgeElevationFallbackHitCount
				: CenterLineElevationFallbackHitCount;
			var elevationCounterName = isEdgeElevation
				? nameof(EdgeElevationFallbackHitCount)
				: nameof(CenterLineElevationFallbackHitCount);
			var message = string.Format(
				"[CBrease elevation fallback] {0} fallback hit; station={1}; exception={2}: {3}; {4}={5}",
				methodName,
				station,
				exception.GetType().Name,
				exception.Message,
				elevationCounterName,
				elevationCounterValue);

			// Every message is kept in _elevationFallbackHitMessages and also written to the trace
			// output.
			_elevationFallbackHitMessages.Add(message);
			WriteElevationFallbackDebugMessage(message);
		}

		private void LogElevationFallbackCountersReset()
		{
			// Reports both counters as 0 without reading or changing them.
			var message = string.Format(
				"[CBrease elevation fallback] counters reset; {0}=0; {1}=0",
				nameof(CenterLineElevationFallbackHitCount),
				nameof(EdgeElevationFallbackHitCount));

			WriteElevationFallbackDebugMessage(message);
		}

		private void LogElevationFallbackSummary()
		{
			var message = string.Format(
				"[CBrease elevation fallback] summary; {0}={1}; {2}={3}",
				nameof(CenterLineElevationFallbackHitCount),
				CenterLineElevationFallbackHitCount,
				nameof(EdgeElevationFallbackHitCount),
				EdgeElevationFallbackHitCount);

			WriteElevationFallbackDebugMessage(message);
		}

		private static void WriteElevationFallbackDebugMessage(string message)
		{
			// Trace.WriteLine sends the text to every registered trace listener.
			Trace.WriteLine(message);
		}

		#endregion

		#region Write/Read in Vertical Alignment
		/// <summary>
		/// Writes instance vintical alignment information out to file tagged with '#VERTICAL ALIGNMENT DATA#'.
		/// </summary>
		private void WriteVerticalAlignment(StreamWriter sw)
		{
			// The layout is a blank line, the tag, the type line, then type-specific lines.
			// ReadInVerticalAlignment expects the lines after the type line in exactly this order.
			sw.WriteLine("");
			sw.WriteLine("#VERTICAL ALIGNMENT DATA#");
			sw.WriteLine("Vertical Alignment Type=" + Alignment.TypeOfAlignment);
			switch(Alignment.TypeOfAlignment)
			{
				case 1:
					sw.WriteLine("Elevation=" + LGrade.Elevation);
					break;
				case 2:
					sw.WriteLine("Station=" + CGrade.Station);
					sw.WriteLine("Elevation=" + CGrade.Elevation);
					// Grade is written as the stored fraction and read back unchanged.
					sw.WriteLine("Grade=" + CGrade.Grade);
					break;

				case 3:
					var vcs = VertCurveList.Count;
					sw.WriteLine("Number of Vertical Curves=" + vcs);
					// Column header line; the reader consumes it without using it.
					sw.WriteLine("Curve No. , BVC Sta, BVC El, BVC Grade, EVC Sta, EVC El, EVC Grade");

					for(var i = 0; i < vcs; i++)
					{
						var info = VertCurveList[i].Number.ToString();
						info = info + "," + VertCurveList[i].BvcStation.ToString(CultureInfo.InvariantCulture);
						info = info + "," + VertCurveList[i].BvcElevation.ToString(CultureInfo.InvariantCulture);
						// Curve grades are divided by 100 here and multiplied by 100 on read, so
						// 2.5 is written as 0.025 and restored as 2.5. Stations are written
						// unformatted.
						info = info + "," + (VertCurveList[i].BvcGrade / 100).ToString(CultureInfo.InvariantCulture);
						info = info + "," + VertCurveList[i].EvcStation.ToString(CultureInfo.InvariantCulture);
						info = info + "," + VertCurveList[i].EvcElevation.ToString(CultureInfo.InvariantCulture);
						info = info + "," + (VertCurveList[i].EvcGrade / 100).ToString(CultureInfo.InvariantCulture);
						sw.WriteLine(info);
					}
					break;
			}
		}

		public void ReadInVerticalAlignment(StreamReader sr, string val)
		{
			// val is the text after '=' on the type line, and sr must be positioned just after
			// that line.
			Alignment.TypeOfAlignment = Convert.ToInt32(val);
			switch(Alignment.TypeOfAlignment)
			{
				case 1:
					_readLine = sr.ReadLine();
					// Each key=value line keeps only the text after '='. If the file ends early,
					// ReadLine returns null and Split throws NullReferenceException.
					var split = _readLine.Split(new[] { '=' });
					LGrade.Elevation = Convert.ToDouble(split[1]);
					break;
				case 2:
					_readLine = sr.ReadLine();
					split = _readLine.Split(new[] { '=' });
					CGrade.Station = Convert.ToDouble(UnformatStationString(split[1]));
					_readLine = sr.ReadLine();
					split = _readLine.Split(new[] { '=' });
					CGrade.Elevation = Convert.ToDouble(split[1]);
					_readLine = sr.ReadLine();
					split = _readLine.Split(new[] { '=' });
					CGrade.Grade = Convert.ToDouble(split[1]);
					break;

				case 3:
					_readLine = sr.ReadLine();
					split = _readLine.Split(new[] { '=' });
					var numVertCurves = Convert.ToInt32(split[1]);
					_header = sr.ReadLine();	//read in vc header lines and throw away
					// Cleared first so a load replaces any curves already in the form.
					VertCurveList.Clear();
					for(var i = 1; i <= numVertCurves; i++)
					{
						_readLine = sr.ReadLine();
						var csvSplit = _readLine.Split(new[] { ',' });
						// Fields are read in write order. Elevations are rounded to 2 decimals,
						// grades are scaled by 100 back to entered units, and stations pass
						// through UnformatStationString.
						VertCurveList.Add(new VerticalCurve(Convert.ToInt32(csvSplit[0]),Convert.ToDouble(UnformatStationString(csvSplit[1]), CultureInfo.InvariantCulture),Math.Round(Convert.ToDouble(csvSplit[2], CultureInfo.InvariantCulture),2),Convert.ToDouble(csvSplit[3], CultureInfo.InvariantCulture) * 100, Convert.ToDouble(UnformatStationString(csvSplit[4]), CultureInfo.InvariantCulture), Math.Round(Convert.ToDouble(csvSplit[5], CultureInfo.InvariantCulture), 2), Convert.ToDouble(csvSplit[6], CultureInfo.InvariantCulture) * 100));
					}
					break;
			}
		}
		#endregion

		#region Static Properties

		/// <summary>
		/// Being static, these values and the dictionary are shared by every FormGeneral instance
		/// and persist between instances.
		/// </summary>
		private static int SelectedCaseIndex { get; set; } = 0;
		private static bool IsRatingChartVisible { get; set; } = false;
		private static bool IsVelocityVisible { get; set; } = false;
		private static bool IsDischargeVisible { get; set; } = false;
		private static bool IsStressVisible { get; set; } = false;
		private static Dictionary<string, bool> HydraulicValidators = new Dictionary<string, bool>();

		#endregion
	}
}

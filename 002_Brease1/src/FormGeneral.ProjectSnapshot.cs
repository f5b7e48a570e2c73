/*
 * Shows hover help in the status bar, checks slope, flow-rate and Manning's n entries against the
 * bounds in Constants, builds the bridge deck and soffit outline, and copies the form's state into
 * a BreaseProject. Each validator reads the case selected in chartHydraulicsCombo and runs only
 * when HydraulicValidators holds a true flag for that case's name. CreateSuperstructure reads
 * StationDepthList and SubItemsList, writes the bridge limits and rounded profiles into
 * BridgeSuperstructure, and returns the outline. GetDeckElevation rebuilds that outline on every
 * call. ToBreaseProject copies BridgeSuperstructure's deck and soffit lists as they stand, so
 * CreateSuperstructure must run first for those profiles to be current, and it also sets
 * CurrentProject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Fenvafen.Core.Services;
using System.Linq;
using System.Windows.Forms;
using Fenvafen.Core.Models;
using static System.Math;
using Math_NET = MathNet.Numerics.Statistics.Statistics;

namespace Brease1
{
	public partial class FormGeneral : Form
	{
		#region Status Strip Descriptions
		/// <summary>
		/// Each hover handler overwrites the first status strip item with help text for the control
		/// under the pointer, replacing whatever text another handler left there.
		/// </summary>
		private void wselTextBox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Enter the Water Surface for which you would like to determine the Flow Rate"; }
		private void singleManButton_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Select if a Single Mannings N-Value will be used to describe the entire channels roughness"; }
		private void multipleManButton_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Select if more than 1 Mannings Value will be used to describe the channel roughness"; }
		private void manningsTextBox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Enter the Single Value for Mannings that best describes the channel roughness"; }
		private void manningsButton_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Click to graphically delineate on the chart the location and value of multiple Manning's Values"; }
		private void slopeTextBox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Enter the Slope of the channel.  Note: For the normal depth assumption, the ground slope, water slope and energy slope are all equal."; }
		private void overBanksComboBox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Choose to define whether overbanks exist in the channel which is critical for obtaining an accurate depth and velocity solution"; }
		private void leftOverbankBtn_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Click to define graphically on the chart where the LEFT Overbank begins"; }
		private void rightOverbankBtn_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Click to define graphically on the chart where the RIGHT Overbank begins"; }
		private void normalizationTextBox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "IF the X-Section is not perpendicular to the flow (such as when the bridge crosses the waterway at a skewed angle), enter the angle which describes the degree of non-perpendicularity to adjust the flow area"; }
		private void backWaterTextBox_MouseHover_1(object sender, EventArgs e) { statusStrip1.Items[0].Text = "If the flow is believed to be flowing as gradually varied flow instead of Uniform flow (i.e., due to changes in slope, bends, channel geometry, obstructions, or changes in roughness), enter the estimated amount (+ or -) of the deviation from Normal Depth"; }
		private void velLabel_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Select or Enter how many slices (aka, streamtubes) into which  you would like to divide the flow area"; }
		private void velocityCheckbox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Check to show the Average Velocity in each Slice"; }
		private void dischargeCheckbox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Check to show the Unit Discharge in each Slice"; }
		private void stressCheckbox_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Check to show the Average Shear Stress in each Slice"; }
		private void toggleRatingCurveBtn_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Click to show the Rating Curve for the prescibed slow parameters (i.e., slope, Mannings Values, etc)"; }
		private void hydraulicsButton_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Click to solve the Hydraulic Simulation"; }
		private void estimeRiskBtn_MouseHover(object sender, EventArgs e) { statusStrip1.Items[0].Text = "Click to evaluate the Risk associated with the estimated parameters (Flow Rate, Mannings Values, Slope and Backwater)"; }
		#endregion

		#region Hydraulic Parameters Validating
		/// <summary>
		/// When no case is selected or the case has no true validator flag, this returns early and
		/// leaves any error already on the box unchanged.
		/// </summary>
		private void slopeTextBox_TextChanged(object sender, EventArgs e)
		{
			if (chartHydraulicsCombo.SelectedIndex < 0)
				return;

			// cList is indexed by the combo's selected index, so both must list the hydraulic
			// cases in the same order.
			var selHydraulicCase = cList[chartHydraulicsCombo.SelectedIndex];
			if (!HydraulicValidators.ContainsKey(selHydraulicCase.Name) || !HydraulicValidators[selHydraulicCase.Name])
				return;

			// Both bounds are exclusive, so a slope exactly equal to MinSlope or MaxSlope is
			// flagged. The message shows MaxSlope times 100 as a percent, so a MaxSlope of 0.1
			// reads as 10%. Setting an empty string clears the error icon.
			if (ParseToDouble(slopeTextBox.Text) <= Constants.MinSlope || ParseToDouble(slopeTextBox.Text) >= Constants.MaxSlope)
				errorProvider1.SetError(
					slopeTextBox,
					string.Format("Enter a valid value for Slope.\nNote: It should be greater than {0} and less than {1}(corresponds to {2}%)", Constants.MinSlope, Constants.MaxSlope, Constants.MaxSlope * 100));
			else
				errorProvider1.SetError(slopeTextBox, string.Empty);
		}

		private void flowRateTextBox_TextChanged(object sender, EventArgs e)
		{
			if (chartHydraulicsCombo.SelectedIndex < 0)
				return;

			var selHydraulicCase = cList[chartHydraulicsCombo.SelectedIndex];
			if (!HydraulicValidators.ContainsKey(selHydraulicCase.Name) || !HydraulicValidators[selHydraulicCase.Name])
				return;

			// Flow rate is required only when solveHydraulicsCombo is at index 1. Zero and
			// negative values are flagged there, and in any other solve mode the error is cleared.
			if (ParseToDouble(flowRateTextBox.Text) <= 0 && solveHydraulicsCombo.SelectedIndex == 1)
				errorProvider1.SetError(
					flowRateTextBox,
					"Enter a valid value for Flow Rate.\nNote: It should be greater than 0");
			else
				errorProvider1.SetError(flowRateTextBox, string.Empty);
		}

		private void manningsTextBox_TextChanged(object sender, EventArgs e)
		{
			if (chartHydraulicsCombo.SelectedIndex < 0)
				return;

			var selHydraulicCase = cList[chartHydraulicsCombo.SelectedIndex];
			if (!HydraulicValidators.ContainsKey(selHydraulicCase.Name) || !HydraulicValidators[selHydraulicCase.Name])
				return;

			// The range check applies only while the single-Manning option is checked. In
			// multiple-value mode the box's error is cleared whatever it holds, and both bounds
			// are exclusive.
			if ((ParseToDouble(manningsTextBox.Text) <= Constants.MinManning || ParseToDouble(manningsTextBox.Text) >= Constants.MaxManning) && singleManButton.Checked == true)
				errorProvider1.SetError(
					manningsTextBox,
					string.Format("Enter a valid value for Manning.\nNote: It should be greater than {0} and less than {1}", Constants.MinManning, Constants.MaxManning));
			else
				errorProvider1.SetError(manningsTextBox, string.Empty);
		}

		#endregion

		#region for creating, drawing and modeling
		/// <summary>
		/// Returns the deck elevation at station, on the line between the outline points either
		/// side of it. With deck stations 100, 150 and 200, a station of 120 stops at index 1 and
		/// takes 2/5 of the way from the elevation at 100 to the one at 150. Outside the deck the
		/// end elevation is returned. Because CreateSuperstructure runs on each call, this also
		/// rewrites BridgeSuperstructure.
		/// </summary>
		public double GetDeckElevation(double station)
		{
			var _arrPts = CreateSuperstructure();
			var index = 0;
			while (index < _arrPts.Length / 2 - 1 && _arrPts[index].X <= station)
			{
				index++;
			}
			var region = _arrPts[index].Y;
			if (index > 0 && _arrPts[index].X > station)
				region += (float)((station - _arrPts[index].X) * (_arrPts[index].Y - _arrPts[index - 1].Y) / (_arrPts[index].X - _arrPts[index - 1].X));

			return region;
		}

		/// <summary>
		/// Needs at least one entry in both StationDepthList and SubItemsList. The returned array
		/// holds 2n points: the n deck points in list order, then the n soffit points in reverse
		/// order, so the points trace the deck forward and come back along the underside.
		/// </summary>
		public PointF[] CreateSuperstructure()
		{
			var count = StationDepthList.Count;
			var arrPts = new PointF[count * 2]; //create elements for the entire arrPts

			var begItem = SubItemsList[0];
			var endItem = SubItemsList[SubItemsList.Count - 1];

			// The bridge ends are shifted from the first and last stations by tan(skew) times
			// CrossSlopeHorizDist, after the skew is converted from degrees to radians. For
			// example, a 45° skew gives tan = 1, so with a distance of 10 a first station of 100
			// becomes 110.
			var begWs = StationDepthList[0].Station + Tan(Convert.ToDouble(begItem.BridgeSkew) * PI / 180) * CrossSlopeHorizDist; //begin of bridge
			var endWs = StationDepthList[count - 1].Station + Tan(Convert.ToDouble(endItem.BridgeSkew) * PI / 180) * CrossSlopeHorizDist; //end of bridge

			for (var i = 0; i < count; i++) //deck points
			{
				var x = StationDepthList[i].Station;
				var y = StationDepthList[i].Elevation; 

				arrPts[i] = new PointF((float)x, (float)y); 
			}

			// i runs from count down to 1, so index (2n − i) fills n through 2n−1. With n = 3, i =
			// 3 writes index 3 from entry 2, and i = 1 writes index 5 from entry 0.
			for (var i = count; i > 0; i--) //soffit points
			{
				var x = StationDepthList[i - 1].Station;
				var y = StationDepthList[i - 1].Elevation;
				var depth = StationDepthList[i - 1].Depth;

				// The soffit elevation is the deck elevation minus that station's structural
				// depth.
				arrPts[(count * 2) - i] = new PointF((float)x, (float)(y - depth));
			}

			BridgeSuperstructure.BeginBridge = begWs;
			BridgeSuperstructure.EndBridge = endWs;
            // New lists replace the old ones, so repeated calls do not pile up duplicate points.
            BridgeSuperstructure.DeckPoints = new List<System.Drawing.Point>();
            BridgeSuperstructure.SoffitPoints = new List<System.Drawing.Point>();

            // Points are rounded to whole numbers for System.Drawing.Point. Math.Round uses
            // banker's rounding by default, so 101.6 becomes 102 and 2.5 becomes 2, and fractional
            // stations are lost in the stored profiles.
            for (var i = 0; i < count * 2; i++)
			{
				var p = arrPts[i];
				if (i < count)
				{
					BridgeSuperstructure.DeckPoints.Add(new System.Drawing.Point((int)Math.Round(p.X), (int)Math.Round(p.Y)));
				}
				else
				{
					BridgeSuperstructure.SoffitPoints.Add(new System.Drawing.Point((int)Math.Round(p.X), (int)Math.Round(p.Y)));
				}
			}

			return arrPts;
		}

		/// <summary>
		/// Builds a new project on each call. Each source collection is skipped when it is null,
		/// which leaves the matching project collection as the BreaseProject constructor made it.
		/// </summary>
		public BreaseProject ToBreaseProject()
		{
			var project = new BreaseProject { FilePath = BreaseFile };

			if (XList != null)
			{
				foreach (var xs in XList)
					project.CrossSections.Add(MapCrossSectionToCore(xs));
			}

			if (ProjectLotbs != null)
			{
				foreach (var log in ProjectLotbs)
				{
					var core = new Fenvafen.Core.Models.LotbLog(log.Name) { Description = log.Description };
					// The station is stored as text on the log. It is set only when it parses, so
					// otherwise the core log keeps its default station.
					if (double.TryParse(log.Station, out var st)) core.Station = st;
					if (log.Layers != null)
						foreach (var layer in log.Layers)
							core.Layers.Add(new Fenvafen.Core.Models.LotbLayer
							{
								TopElev = layer.TopElev,
								BotElev = layer.BotElev,
								MaterialKey = layer.MaterialKey
							});
					project.LotbLogs.Add(core);
				}
			}

			if (SubItemsList != null)
			{
				foreach (var item in SubItemsList)
				{
					// Text fields that fail to parse map to null instead of throwing, and the
					// station string is unformatted before parsing. All other members are copied
					// unchanged.
					var coreItem = new Fenvafen.Core.Models.SubstructureItem
					{
						Name = item.Name,
						StationString = item.StationString,
						Station = double.TryParse(UnformatStationString(item.StationString), out var s) ? (double?)s : null,
						FoundationType = item.FoundationType,
						ItemNumber = item.ItemNumber,
						ItemIndex = item.ItemIndex,
						BridgeSkew = item.BridgeSkew,
						ColumnBottomElevation = item.ColumnBottomElevation,
						ColumnBottomWidth = item.ColumnBottomWidth,
						ColumnTopElevation = item.ColumnTopElevation,
						ColumnTopWidth = item.ColumnTopWidth,
						FootingBottomElevation = double.TryParse(item.FootingBottomElevation, out var fb) ? (double?)fb : null,
						FootingThickness = double.TryParse(item.FootingThickness, out var ft) ? (double?)ft : null,
						FootingTopElevation = item.FootingTopElevation,
						FootingWidth = item.FootingWidth,
						ItemBottomElevation = item.ItemBottomElevation,
						MissingPileData = item.MissingPileData,
						PileNumber = item.PileNumber,
						PileSpacing = item.PileSpacing,
						PileTipElevation = double.TryParse(item.PileTipElevation, out var pt) ? (double?)pt : null,
						PileTopElevation = item.PileTopElevation,
						PileWidth = item.PileWidth,
						TremieSealBottomElevation = double.TryParse(item.TremieSealBottomElevation, out var tb) ? (double?)tb : null,
						TremieSealThickness = item.TremieSealThickness,
						TremieSealTopElevation = item.TremieSealTopElevation,
						UsePileSymbol = item.UsePileSymbol,
						VsdLeft = item.VsdLeft,
						VsdRight = item.VsdRight
					};
					project.Substructures.Add(coreItem);
				}
			}

			// The horizontal distance is always copied. A constant slope is written, to both
			// ConstantCrossSlope and CrossSlope, only when it is neither NaN nor zero, so a slope
			// of 0 leaves both unset.
			project.CrossSlopeHorizontalDistance = CrossSlopeHorizDist;
			if (!double.IsNaN(ConstCrossSlope) && ConstCrossSlope != 0)
			{
				project.ConstantCrossSlope = new Fenvafen.Core.Models.ConstantCrossSlope { Slope = ConstCrossSlope };
				project.CrossSlope = new Fenvafen.Core.Models.CrossSlope { Slope = ConstCrossSlope };
			}

			if (VCSList != null && VCSList.Count > 0)
			{
				// Each varying cross slope's Ratio becomes the core Slope at the same station.
				project.VaryingCrossSlopes = new Fenvafen.Core.Models.VaryCrossSlopeList(VCSList.Select(v => new Fenvafen.Core.Models.VaryingCrossSlope
				{
					Station = v.Station,
					Slope = v.Ratio
				}));
			}

			// Map BridgeSuperstructure to Core.Superstructure type
			if (BridgeSuperstructure != null)
			{
				// Persist the thickness as constant structural depth when the depth type is Constant or the thickness is a valid positive value
				if ((BridgeSuperstructure.StructuralDepthType?.Contains("Constant") ?? false) || (IsFinite(BridgeSuperstructure.Thickness) && BridgeSuperstructure.Thickness > 0))
					project.ConstantStructuralDepth = BridgeSuperstructure.Thickness;
				// Clearing first keeps repeated exports from duplicating templates. This happens
				// only when BridgeSuperstructure is not null.
				project.VsdTemplates.Clear();
				var coreSuperstructure = new Fenvafen.Core.Models.Superstructure
				{
					StructuralDepthType = BridgeSuperstructure.StructuralDepthType,
					BeginBridge = BridgeSuperstructure.BeginBridge,
					EndBridge = BridgeSuperstructure.EndBridge,
					Thickness = BridgeSuperstructure.Thickness,
					DeckProfile = BridgeSuperstructure.DeckPoints != null
						? BridgeSuperstructure.DeckPoints
							.Select(p => new Fenvafen.Core.Models.ProfilePoint(p.X, p.Y))
							.ToList()
						: new List<Fenvafen.Core.Models.ProfilePoint>(),
					SoffitProfile = BridgeSuperstructure.SoffitPoints != null
						? BridgeSuperstructure.SoffitPoints
							.Select(p => new Fenvafen.Core.Models.ProfilePoint(p.X, p.Y))
							.ToList()
						: new List<Fenvafen.Core.Models.ProfilePoint>(),
					VariableDepthTemplates = new Fenvafen.Core.Models.VSDList()
				};

				// Map variable depth templates from FormGeneral.VSDList
				if (VSDList != null && VSDList.Count > 0)
				{
					// Each template is copied twice into separate objects, so the superstructure's
					// list and the project's list share no instances and editing one leaves the
					// other unchanged.
					foreach (var vtFormGeneral in VSDList)
					{
						var vtCore = new Fenvafen.Core.Models.VariableTemplate { NameOfVsd = vtFormGeneral.NameOfVsd };
						foreach (var pt in vtFormGeneral)
						{
							vtCore.Add(new Fenvafen.Core.Models.VariablePts { Distance = pt.Distance, Depth = pt.Depth });
						}
						coreSuperstructure.VariableDepthTemplates.Add(vtCore);
						var vtCore2 = new Fenvafen.Core.Models.VariableTemplate { NameOfVsd = vtFormGeneral.NameOfVsd };
						foreach (var pt in vtFormGeneral)
						{
							vtCore2.Add(new Fenvafen.Core.Models.VariablePts { Distance = pt.Distance, Depth = pt.Depth });
						}
						project.VsdTemplates.Add(vtCore2);
					}
				}

				project.Superstructure = coreSuperstructure;
			}

			// The station range spans every data point of every cross section and stays 0 to 0
			// when there is no data.
			var minStation = 0d;
			var maxStation = 0d;
			if (XList != null && XList.Count > 0)
			{
				var dataEnumerable = XList
							.Where(xs => xs.Data != null)
							.SelectMany(xs => xs.Data);

				// This check is needed because Min and Max throw on an empty sequence.
				if (dataEnumerable.Any())
				{

					minStation = dataEnumerable.Min(d => d.Station);
					maxStation = dataEnumerable.Max(d => d.Station);
				}
			}

			// The alignment is rebuilt from TypeOfAlignment. Any value other than 1, 2 or 3 leaves
			// it empty.
			project.VerticalAlignment.Clear();

			switch (Alignment.TypeOfAlignment)
			{
				// A level grade covers the whole cross-section station range at a single
				// elevation.
				case 1:
					project.VerticalAlignment.Add(new Fenvafen.Core.Models.LevelGrade { Name = "Level Grade", Description = string.Empty, StartStation = minStation, EndStation = maxStation, Elevation = LGrade.Elevation });
					break;
				// A constant grade starts at CGrade's own station and elevation but ends at the
				// largest cross-section station.
				case 2:
					project.VerticalAlignment.Add(new Fenvafen.Core.Models.ConstantGrade { Name = "Constant Grade", Description = string.Empty, StartStation = CGrade.Station, EndStation = maxStation, StartElevation = CGrade.Elevation, Grade = CGrade.Grade });
					break;
				// Each vertical curve becomes its own entry, named with its number.
				case 3:
					if (VertCurveList != null && VertCurveList.Count > 0)
					{
						foreach (var curve in VertCurveList)
							project.VerticalAlignment.Add(MapVerticalCurveToCore(curve, $"Vertical Curve {curve.Number}", string.Empty));
					}
					break;
			}

			// Stores the result on the form as well as returning it.
			CurrentProject = project;

			return project;
		}

		#endregion

        /// <summary>
        /// Frees the designer's components container, when it exists, only on an explicit dispose,
        /// then lets the base Form release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
    }
}

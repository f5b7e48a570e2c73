/*
 * Runs a Monte Carlo estimate of scour at one pier and shows the results. The solve button copies
 * the distribution choices into fields and starts a background worker. The worker draws 5000
 * values for each input and runs one trial per index, passing each set of values through
 * ScourCalculations to get a scour depth and elevation. Depth and velocity come either from the
 * text boxes or from rows read out of a hydraulic risk file. On completion the form fills in the
 * statistics, a percentile readout and a histogram from the shared Data list, and it can write
 * every trial to a text file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using MathNet.Numerics.Distributions;
using MathNet.Numerics.Statistics;

namespace Brease1.Scour
{
	/// <summary>
	/// Combo boxes, text boxes and the ConstantValues list are matched by position, so adding an
	/// input means adding it in the same place in Combos, TxtBoxes and ConstantValues.
	/// </summary>
	public class ScourRiskEstimate : Form
	{
		#region Properties
		/// <summary>
		/// Percent used for the percentile readout. It is read from confidenceTxt when Solve is
		/// clicked and copied into confidenceRsltTxt once the run completes.
		/// </summary>
		private double ConfidenceValue { get; set; } = 95;
		/// <summary>
		/// Trial results shared by the worker, the statistics, the histogram and the save routine.
		/// Each run and each failed run replaces it with an empty SRData.
		/// </summary>
		private SRData Data { get; set; } = new SRData();

		/// <summary>
		/// Distribution choices copied from the combo boxes in solveBtn_Click, so the worker uses
		/// the choices made when Solve was clicked.
		/// </summary>
		private TypeDistribution _EU;
		private TypeDistribution _Depth;
		private TypeDistribution _Velocity;
		private TypeDistribution _Skew;
		private RiskDebrisShape _Shape;
		private TypeDistribution _Width;
		private TypeDistribution _Height;
		private TypeDistribution _D50;

		private LocalPierData ScourData { get; set; }

		private Label label1;
		private Label label2;
		private ComboBox pierNumCombo;
		private GroupBox groupBox3;
		private Button selectFileBtn;
		private RadioButton selectFileRadio;
		private RadioButton userInputRadio;
		private Label label5;
		private ComboBox hydSkewCombo;
		private GroupBox debrisGroup;
		private GroupBox channelPropGroup;
		private GroupBox groupBox4;
		private ExtendedTextBox hydSkew3;
		private ExtendedTextBox hydSkew2;
		private ExtendedTextBox hydSkew1;
		private TextBox confidenceTxt;
		private Panel histogramPanel;
		private ExtendedTextBox dHeight3;
		private Label label7;
		private ExtendedTextBox dWidth3;
		private Label label6;
		private ComboBox debrisShapeCombo;
		private ExtendedTextBox dHeight2;
		private ComboBox debrisWidthCombo;
		private ExtendedTextBox dWidth2;
		private ComboBox debrisHeightCombo;
		private ExtendedTextBox dShape2;
		private Label label8;
		private ExtendedTextBox dHeight1;
		private ExtendedTextBox dShape1;
		private ExtendedTextBox dWidth1;
		private Label fileNameLbl;
		private Panel depthVelocityPanel;
		private ExtendedTextBox velocity3;
		private ExtendedTextBox depth3;
		private ExtendedTextBox velocity2;
		private ExtendedTextBox depth2;
		private ExtendedTextBox velocity1;
		private ExtendedTextBox depth1;
		private ComboBox velocityCombo;
		private ComboBox depthCombo;
		private Label label4;
		private Label label3;

		private ExtendedTextBox dFifty3;
		private Label label10;
		private ExtendedTextBox dFifty1;
		private ComboBox dFiftyCombo;
		private ExtendedTextBox dFifty2;
		private Button solveBtn;
		private Button saveResultBtn;
		private Label label13;
		private Label label12;
		private Label label11;
		private Label label16;
		private Label label15;
		private Label label9;
		private Label minSD;
		private Label percentSE;
		private Label percentSD;
		private Label skewSE;
		private Label skewSD;
		private Label meanSE;
		private Label maxSE;
		private Label meanSD;
		private Label minSE;
		private Label maxSD;
		private ExtendedTextBox eu2;
		private ExtendedTextBox eu1;
		private ComboBox eqUncertCombo;
		private Label label27;
		private ExtendedTextBox eu3;

		/// <summary>
		/// Position i here selects text boxes 3i to 3i+2 in TxtBoxes and ConstantValues[i], so this
		/// order must match both. Each get builds a new list.
		/// </summary>
		private List<ComboBox> Combos
		{
			get
			{
				return new List<ComboBox> {
					eqUncertCombo,
					depthCombo,
					velocityCombo,
					hydSkewCombo,
					debrisWidthCombo,
					debrisHeightCombo,
					dFiftyCombo,
				};
			}
		}
		/// <summary>
		/// Three boxes per combo, in the same order as Combos. A box's role (value, lower, mode or
		/// upper) is set by combo_SelectedIndexChanged.
		/// </summary>
		private List<ExtendedTextBox> TxtBoxes
		{
			get
			{
				return new List<ExtendedTextBox> {
					eu1, eu2, eu3,
					depth1, depth2, depth3,
					velocity1, velocity2, velocity3,
					hydSkew1, hydSkew2, hydSkew3,
					dWidth1, dWidth2, dWidth3,
					dHeight1, dHeight2, dHeight3,
					dFifty1, dFifty2, dFifty3
				};
			}
		}


		/// <summary>
		/// Copies of Data sorted on completion, read by UpdateConfidenceText whenever the
		/// confidence text changes.
		/// </summary>
		private List<ScourRisk> ScourDepthSortedData { get; set; }
		private List<ScourRisk> ScourElevationSortedData { get; set; }
		private int SelectedPierIndex { get; set; }
		/// <summary>
		/// Default value for each Combos position, rebuilt for every pier. The first entry, 1, is
		/// the equation-uncertainty default, which leaves the computed depth unchanged.
		/// </summary>
		private List<double> ConstantValues { get; set; }
		/// <summary>
		/// Rows parsed from the last accepted file. It stays null until a file passes the header
		/// check, and in that case file sampling returns nothing.
		/// </summary>
		private List<HydRiskData> HydRiskFileData { get; set; }
		/// <summary>
		/// One seed serves both the depth and the velocity resampling, so both draw the same row
		/// indices and each trial's depth and velocity come from the same row.
		/// </summary>
		private int FileSampleSeed { get; set; }
		private bool IsDataFromFile { get; set; }
		/// <summary>
		/// Trial count. Every sample array has this length, and the progress handler divides by it.
		/// </summary>
		private readonly int SimulationNum = 5000;

		private System.ComponentModel.BackgroundWorker scourRiskBW;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private ProgressBar progressBar;
		private Label iterationLabel;
		private TextBox confidenceRsltTxt;
		private Label label17;
		private Label label14;
		private Label label18;
		private TextBox bedElevTxt;

		private System.ComponentModel.IContainer components = null;

		private string IterationCountString
		{
			get
			{
				return "{0}/{1}";
			}
		}
		#endregion

		/// <summary>
		/// The order matters. Populating the piers sets the pier index, which fires
		/// pierNumCombo_SelectedIndexChanged and fills ConstantValues before any distribution combo
		/// handler reads it.
		/// </summary>
		public ScourRiskEstimate(LocalPierData Data, int SelectedPier)
		{
			InitializeComponent();
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;

			this.SelectedPierIndex = SelectedPier;
			this.ScourData = Data;

			PopulateAllCombos();
			ToggleIterationVisibility(false);
			// Stays hidden until a run completes, so there is never an empty result to save.
			saveResultBtn.Visible = false;

			confidenceTxt.Text = this.ConfidenceValue.ToString();
			// Fires userInputRadio_CheckedChanged, which starts the form in manual-input mode with
			// the depth and velocity panel shown.
			this.userInputRadio.Checked = true;
		}


		#region GenericMethods
		private void PopulateAllCombos()
        {
			// Shapes must be loaded first, because the pier handler fired by PopulatePiers sets
			// debrisShapeCombo.SelectedIndex.
			PopulateDebrisShapeCombo();
			PopulatePiers();
			PopulateDistributionCombos();
        }
		private void PopulatePiers()
		{
			// Names are added in ScourData order, so the combo index doubles as the ScourData
			// index.
			string[] PierNames = ScourData.Select(a => a.Pier).ToArray();
			pierNumCombo.Items.AddRange(PierNames);
			pierNumCombo.SelectedIndex = SelectedPierIndex;
		}
		/// <summary>
		/// Every combo gets the TypeDistribution names in enum order, which solveBtn_Click relies
		/// on when it casts SelectedIndex back to the enum. Clear leaves no selection, so setting
		/// index 0 always fires combo_SelectedIndexChanged and resets the text boxes for each
		/// combo.
		/// </summary>
		private void PopulateDistributionCombos()
		{
			string[] distributionTypes = Enum.GetNames(typeof(TypeDistribution));

			foreach (var Combo in this.Combos)
			{
				Combo.Items.Clear();
				Combo.Items.AddRange(distributionTypes);
				Combo.SelectedIndex = 0;
			}

			// Drops the last enum name from the equation-uncertainty list only, so that choice
			// cannot be picked there.
			eqUncertCombo.Items.RemoveAt(distributionTypes.Length - 1);
		}
		/// <summary>
		/// Names come in enum order, matching the cast in solveBtn_Click and the (int) cast of
		/// DebrisData.Shape in InitializeValuesBasedOnScour.
		/// </summary>
		private void PopulateDebrisShapeCombo()
		{
			string[] DebrisShapes = Enum.GetNames(typeof(RiskDebrisShape));
			debrisShapeCombo.Items.AddRange(DebrisShapes);
		}
		#endregion

		#region BackgroundWorkerMethods
		/// <summary>
		/// Runs on the worker thread. It builds one array of SimulationNum values per input, then
		/// runs trial i on element i of every array, so the inputs of a trial are drawn
		/// independently except when depth and velocity come from the same file rows.
		/// </summary>
		private void scourRiskBW_DoWork(object sender, DoWorkEventArgs e)
		{
			var ScourLocalData = ScourData[SelectedPierIndex];

			// Each scour depth is subtracted from this elevation. For example, 100 minus a depth
			// of 3.2 gives an elevation of 96.8.
			double ZeroTerm = ScourLocalData.Extra.LocalElevation;

			// Arrays start empty. The debris and D50 arrays are filled and read only under the
			// same HasDebris and HasWidePier flags.
			double[] DebrisShape = new double[] { };
			double[] DebrisWidth = new double[] { };
			double[] DebrisHeight = new double[] { };
			double[] DFifty = new double[] { };

			double[] DepthSample = new double[] { };
			double[] VelocitySample = new double[] { };

			double[] EquationUncertaintySample = GetSamples(this._EU, ScourCalculations.ToDouble(eu1.Text), ScourCalculations.ToDouble(eu2.Text), ScourCalculations.ToDouble(eu3.Text), SimulationNum);
			if (IsDataFromFile)
			{
				// The seed is set once, before both file reads, so the two calls pick the same
				// rows.
				FileSampleSeed = Environment.TickCount;
				DepthSample = GetSamplesFromFile("depth");
				VelocitySample = GetSamplesFromFile("velocity");
			}
			else
			{
				DepthSample = GetSamples(this._Depth, ScourCalculations.ToDouble(depth1.Text), ScourCalculations.ToDouble(depth2.Text), ScourCalculations.ToDouble(depth3.Text), SimulationNum);
				VelocitySample = GetSamples(this._Velocity, ScourCalculations.ToDouble(velocity1.Text), ScourCalculations.ToDouble(velocity2.Text), ScourCalculations.ToDouble(velocity3.Text), SimulationNum);
			}
			double[] HydskewSample = GetSamples(this._Skew, ScourCalculations.ToDouble(hydSkew1.Text), ScourCalculations.ToDouble(hydSkew2.Text), ScourCalculations.ToDouble(hydSkew3.Text), SimulationNum);

			// An empty array means an unhandled type, a caught sampling exception, or no file
			// data. CancelAsync sets CancellationPending at once, so the loop returns at its first
			// check before indexing any array.
			if (EquationUncertaintySample.Length == 0 || DepthSample.Length == 0 || VelocitySample.Length == 0 || HydskewSample.Length == 0)
			{
				this.scourRiskBW.CancelAsync();
			}

			if (ScourLocalData.DebrisData.HasDebris)
			{
				DebrisShape = GetShapeSamples(this._Shape, ScourCalculations.ToDouble(dShape1.Text), ScourCalculations.ToDouble(dShape2.Text), SimulationNum);
				DebrisWidth = GetSamples(this._Width, ScourCalculations.ToDouble(dWidth1.Text), ScourCalculations.ToDouble(dWidth2.Text), ScourCalculations.ToDouble(dWidth3.Text), SimulationNum);
				DebrisHeight = GetSamples(this._Height, ScourCalculations.ToDouble(dHeight1.Text), ScourCalculations.ToDouble(dHeight2.Text), ScourCalculations.ToDouble(dHeight3.Text), SimulationNum);

				if (DebrisShape.Length == 0 || DebrisWidth.Length == 0 || DebrisHeight.Length == 0)
				{
					this.scourRiskBW.CancelAsync();
				}
			}

			if (ScourLocalData.Extra.HasWidePier)
			{
				DFifty = GetSamples(this._D50, ScourCalculations.ToDouble(dFifty1.Text), ScourCalculations.ToDouble(dFifty2.Text), ScourCalculations.ToDouble(dFifty3.Text), SimulationNum);

				if (DFifty.Length == 0)
				{
					this.scourRiskBW.CancelAsync();
				}

			}

			// Trials are numbered from 1, so arrays are read at iteration - 1 and the loop stops
			// once iteration passes SimulationNum.
			int iteration = 1;
			Data = new SRData();

			while (true)
			{
				if (this.scourRiskBW.CancellationPending) return;

				if (iteration > SimulationNum) return;

				double DSF = 0;
				double DW = 0, DH = 0;
				double DFT = 0.0;

				// Starts as the plain pier width. With debris, EffectivePierWidthDebris replaces
				// it for that trial, and the result also feeds K2 and the 5x spacing test below.
				double EffectivePierWidth_EPW = ScourLocalData.PierWidth;

				double EquationUncertainty = EquationUncertaintySample[iteration - 1];
				double FlowDepth = DepthSample[iteration - 1];
				double MaximumVelocityAtPier = VelocitySample[iteration - 1];
				double HydraulicSkew = HydskewSample[iteration - 1];

				if (ScourLocalData.DebrisData.HasDebris)
				{
					DSF = DebrisShape[iteration - 1];
					DW = DebrisWidth[iteration - 1];
					DH = DebrisHeight[iteration - 1];
					EffectivePierWidth_EPW =
						ScourCalculations.EffectivePierWidthDebris(DSF, DH, DW, FlowDepth, ScourLocalData.PierWidth);
				}

				if(ScourLocalData.Extra.HasWidePier)
                {
					DFT = DFifty[iteration - 1];
                }

				// For a single round pier the skew is forced to 0 before K2, so the stored HydSkew
				// is 0 too.
				if (ScourLocalData.Type == PierType.Single && ScourLocalData.K1 == PierShape.Round)
					HydraulicSkew = 0;

				double K2 = ScourCalculations.CalculateK2(ScourLocalData.PierLength,
				                                          EffectivePierWidth_EPW,
				                                          HydraulicSkew);

				double FroudeNumber = ScourCalculations.CalculateFroude(MaximumVelocityAtPier,
				                                                        "English",
				                                                        FlowDepth);

				double _ScourDepth = ScourCalculations.CalculateScourDepth(EffectivePierWidth_EPW,
																		   ScourLocalData.K1.GetValue(),
																		   K2,
																		   ScourLocalData.K3.GetValue(),
																		   FlowDepth,
																		   FroudeNumber);

				// A multiple-column pier without debris, with spacing of at least five effective
				// widths and a nonzero skew, gets 20% more depth. For example, width 2 and spacing
				// 10 meet the test, so 4.0 becomes 4.8.
				if (ScourLocalData.Type == PierType.Multiple &&
				   !ScourLocalData.DebrisData.HasDebris &&
				   ScourLocalData.ColumnSpacing >= 5 * EffectivePierWidth_EPW &&
				   HydraulicSkew != 0)
				{
					_ScourDepth *= 1.20;
				}

				// Uncertainty scales the depth. For example, 4.8 × 1.1 = 5.28, giving an elevation
				// of 100 − 5.28 = 94.72.
				double ScourDepth = _ScourDepth * EquationUncertainty;
				double ScourElevation = ZeroTerm - ScourDepth;

				Data.Add(new ScourRisk
				{
					EquationUncertainty = EquationUncertainty,
					Depth = FlowDepth,
					Velocity = MaximumVelocityAtPier,
					HydSkew = HydraulicSkew,
					DebrisShape = DSF,
					DebrisWidth = DW,
					DebrisHeight = DH,
                    DFifty = DFT,
					ScourDepth = ScourDepth,
					ScourElevation = ScourElevation
				});

				// The iteration count, not a percent, is sent. The ProgressChanged handler runs on
				// the UI thread and converts it.
				scourRiskBW.ReportProgress(iteration);

				iteration++;
			}
		}
		/// <summary>
		/// For example, iteration 2500 gives 2500*100/5000 = 50. Integer division keeps the value
		/// within the bar's default 0 to 100 range.
		/// </summary>
		private void scourRiskBW_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			int currCount = e.ProgressPercentage;
			int Percentage = (currCount * 100) / (this.SimulationNum);

			this.progressBar.Value = Percentage;
			iterationLabel.Text = String.Format(this.IterationCountString, currCount, SimulationNum);
			iterationLabel.Update();
		}
		/// <summary>
		/// Runs on the UI thread. On an error, Data is emptied so the paint handler draws nothing
		/// and saving stays hidden.
		/// </summary>
		private void scourRiskBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				Data = new SRData();
				this.saveResultBtn.Visible = false;
				histogramPanel.Invalidate();
				MessageBox.Show(e.Error.Message);
				return;
			}
			histogramPanel.Invalidate();
			// Sorted copies feed the percentile lookup in UpdateConfidenceText, the elevations from
			// the highest down, as a deeper scour lies lower.
			ScourDepthSortedData = Data
				.OrderBy(a => a.ScourDepth)
				.ToList();
			// MathNet's DescriptiveStatistics supplies the minimum, maximum, mean and skewness,
			// each rounded to two places for display.
			var ScourDepthStatistics = new DescriptiveStatistics(Data.Select(a => a.ScourDepth));

			this.minSD.Text = ScourCalculations.RoundTo(ScourDepthStatistics.Minimum, 2).ToString();
			this.maxSD.Text = ScourCalculations.RoundTo(ScourDepthStatistics.Maximum, 2).ToString();
			this.meanSD.Text = ScourCalculations.RoundTo(ScourDepthStatistics.Mean, 2).ToString();
			this.skewSD.Text = ScourCalculations.RoundTo(ScourDepthStatistics.Skewness, 2).ToString();

			ScourElevationSortedData = Data
				.OrderByDescending(a => a.ScourElevation)
				.ToList();
			var ScourElevationStatistics = new DescriptiveStatistics(Data.Select(a => a.ScourElevation));

			this.minSE.Text = ScourCalculations.RoundTo(ScourElevationStatistics.Minimum, 2).ToString();
			this.maxSE.Text = ScourCalculations.RoundTo(ScourElevationStatistics.Maximum, 2).ToString();
			this.meanSE.Text = ScourCalculations.RoundTo(ScourElevationStatistics.Mean, 2).ToString();
			this.skewSE.Text = ScourCalculations.RoundTo(ScourElevationStatistics.Skewness, 2).ToString();

			// Setting this text can also fire confidenceRsltTxt_TextChanged. The direct call then
			// makes sure the percentile uses the value entered before the run.
			confidenceRsltTxt.Text = this.ConfidenceValue.ToString();
			UpdateConfidenceText(this.ConfidenceValue);

			this.saveResultBtn.Visible = true;
		}
		#endregion
		#region Distribution
		/// <summary>
		/// MathNet validates the bounds when the distribution is built. If lower exceeds upper it
		/// throws, and GetSamples catches the exception.
		/// </summary>
		private double[] UniformDistribution(double lower, double upper, int count)
		{
			ContinuousUniform _dist = new ContinuousUniform(lower, upper);

			double[] _samples = new double[count];
			_dist.Samples(_samples);

			return _samples;
		}
		/// <summary>
		/// MathNet's Triangular takes (lower, upper, mode), so the mode argument is passed last.
		/// The values must satisfy lower ≤ mode ≤ upper, or the constructor throws.
		/// </summary>
		private double[] TriangularDistribution(double lower, double mode, double upper, int count)
		{
			Triangular _dist = new Triangular(lower, upper, mode);

			double[] _samples = new double[count];
			_dist.Samples(_samples);

			return _samples;
		}
		/// <summary>
		/// Shows the debris and channel groups only for piers that use them. Selecting the pier's
		/// debris shape fires shapeCombo_SelectedIndexChanged, which fills the shape box.
		/// </summary>
		private void InitializeValuesBasedOnScour()
		{
			LocalPier ScourLocalData = ScourData[SelectedPierIndex];
			debrisGroup.Visible = ScourLocalData.DebrisData.HasDebris;
			channelPropGroup.Visible = ScourLocalData.Extra.HasWidePier;

			// The order matches Combos: equation uncertainty, depth, velocity, skew, debris width,
			// debris height, D50.
			ConstantValues = new List<double>
			{
				1,
				ScourLocalData.FlowDepth,
				ScourLocalData.Velocity,
				ScourLocalData.Skew,
				ScourLocalData.DebrisData.Width,
				ScourLocalData.DebrisData.Height,
				ScourLocalData.MedianD
			};

			debrisShapeCombo.SelectedIndex = (int)ScourLocalData.DebrisData.Shape;
			bedElevTxt.Text = ScourLocalData.Elevation.ToString();
		}
		/// <summary>
		/// Returns SimulationNum values taken from the loaded rows. If the row count differs, rows
		/// are drawn at random with replacement, so 1000 rows become 5000 draws with repeats. If
		/// the counts are equal, rows are used in file order. The pier's ElevationType picks the
		/// column. An unknown key or elevation type returns an empty array, which cancels the run.
		/// </summary>
		private double[] GetSamplesFromFile(string key)
		{
			double[] SampleData = new double[] { };

			if (HydRiskFileData == null || HydRiskFileData.Count == 0) return SampleData;

			List<HydRiskData> ReferenceData = new List<HydRiskData>();

			if (HydRiskFileData.Count != SimulationNum)
			{
				Random rand = new Random(FileSampleSeed);

				for (int i = 0; i < SimulationNum; i++)
				{
					int index = rand.Next(0, HydRiskFileData.Count);
					var item = HydRiskFileData[index];

					ReferenceData.Add(item);
				}
			}
			else
			{
				ReferenceData.AddRange(HydRiskFileData);
			}

			BedElevation elevType = ScourData[SelectedPierIndex].ElevationType;

			if (elevType == BedElevation.Thalweg)
			{
				if (key == "velocity")
					SampleData = ReferenceData.Select(a => a.MaxVelocity).ToArray();
				else if (key == "depth")
					SampleData = ReferenceData.Select(a => a.MaxFlowDepth).ToArray();
			}
			else if (elevType == BedElevation.Local)
			{
				// Each row's pier pairs are indexed by the selected pier index, so their file
				// order must follow ScourData order.
				var PierData = ReferenceData.Select(a => a.PierVelDep[SelectedPierIndex]).ToList();

				if (key == "velocity")
					SampleData = PierData.Select(b => b.Velocity).ToArray();
				else if (key == "depth")
					SampleData = PierData.Select(b => b.Depth).ToArray();
			}
			else if (elevType == BedElevation.User)
			{
				if (key == "velocity")
					SampleData = ReferenceData.Select(a => a.ChannelVel).ToArray();
				else if (key == "depth")
					SampleData = Enumerable.Repeat(ScourData[SelectedPierIndex].FlowDepth, SimulationNum).ToArray();
			}

			return SampleData;
		}
		/// <summary>
		/// Constant uses first only. Uniform uses first as lower and second as upper. Triangular
		/// uses first as lower, second as mode and third as upper. Any exception is shown and
		/// turned into an empty array.
		/// </summary>
		private double[] GetSamples(TypeDistribution type, double first, double second, double third, int count)
		{
			try
			{
				switch (type)
				{
					case TypeDistribution.Constant:
						return Enumerable.Repeat(first, count).ToArray();
					case TypeDistribution.Uniform:
						return UniformDistribution(first, second, count);
					case TypeDistribution.Triangular:
						return TriangularDistribution(first, second, third, count);
					default:
						return new double[] { };
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				return new double[] { };
			}
		}
		/// <summary>
		/// Only Variable is random, uniform between the two shape boxes. Other shapes repeat the
		/// read-only value that shapeCombo_SelectedIndexChanged put in the first box.
		/// </summary>
		private double[] GetShapeSamples(RiskDebrisShape type, double first, double second, int count)
		{
			if (type == RiskDebrisShape.Variable)
			{
				return GetSamples(TypeDistribution.Uniform, first, second, 0, count);
			}
			else // Constant is triangular and rectangular both.
			{
				return GetSamples(TypeDistribution.Constant, first, second, 0, count);
			}
		}
		#endregion
		/// <summary>
		/// Picks the depth below which confVal percent of the trials fall, and the elevation above
		/// which they fall. For example, 95 with 5000 trials gives index 4750 and reads the 4750th
		/// smallest depth and the 4750th highest elevation. Values of 100 or more, or ones giving
		/// an index below 1, leave the previous text.
		/// </summary>
		private void UpdateConfidenceText(double confVal)
        {
			if (ScourDepthSortedData == null || ScourDepthSortedData.Count == 0) return;

			int DepthConfIndex = (int)((confVal / 100.0) * ScourDepthSortedData.Count());

			if (DepthConfIndex >= 1 && DepthConfIndex < ScourDepthSortedData.Count)
			{
				double ScourDepth = ScourDepthSortedData[DepthConfIndex - 1].ScourDepth;
				percentSD.Text = ScourCalculations.RoundTo(ScourDepth, 2).ToString();
			}


			if (ScourElevationSortedData == null || ScourElevationSortedData.Count == 0) return;

			int SurfaceConfIndex = (int)((confVal / 100.0) * ScourElevationSortedData.Count());
			if (SurfaceConfIndex >= 1 && SurfaceConfIndex < ScourElevationSortedData.Count)
			{
				double ScourElevation = ScourElevationSortedData[SurfaceConfIndex - 1].ScourElevation;
				percentSE.Text = ScourCalculations.RoundTo(ScourElevation, 2).ToString();
			}
		}
		/// <summary>
		/// Overwrites the file with a header, the trial count and a comma-separated column line,
		/// then one row per trial rounded to two places. The debris and D50 columns appear in both
		/// the header and the rows only when the pier uses them, so the columns stay aligned.
		/// </summary>
		private void WriteAnalyzedDataInFile(string file)
		{
			StreamWriter outFile = new StreamWriter(file, false);
			outFile.WriteLine("## SCOUR RISK ESTIMATE ##");
			outFile.WriteLine("");
			outFile.WriteLine("Number of analyzed cases = " + Data.Count().ToString());
			outFile.WriteLine("");

			bool HasDebris = ScourData[SelectedPierIndex].DebrisData.HasDebris;
			bool HasWidePier = ScourData[SelectedPierIndex].Extra.HasWidePier;

            string debrisParam = HasDebris ? ", Shape(Value), Debris Width, Debris Height" : string.Empty;
            string D50Param = HasWidePier ? ", Median Diameter(D50)" : string.Empty ;
			outFile.WriteLine($"Equation Uncertainty, Depth, Velocity, Hydraulic Skew{debrisParam}{D50Param}, Scour Depth, Scour Elevation");

			foreach (var a in Data)
			{
				string debrisData = HasDebris ? $", {ScourCalculations.RoundTo(a.DebrisShape, 2)}, {ScourCalculations.RoundTo(a.DebrisWidth, 2)}, {ScourCalculations.RoundTo(a.DebrisHeight, 2)}" : string.Empty;
				string channelPropData = HasWidePier ? $", {ScourCalculations.RoundTo(a.DFifty, 2)}" : string.Empty;

				outFile.WriteLine($"{ScourCalculations.RoundTo(a.EquationUncertainty, 2)}, {ScourCalculations.RoundTo(a.Depth, 2)}, {ScourCalculations.RoundTo(a.Velocity, 2)}, {ScourCalculations.RoundTo(a.HydSkew, 2)}{debrisData}{channelPropData}, {ScourCalculations.RoundTo(a.ScourDepth, 2)}, {ScourCalculations.RoundTo(a.ScourElevation, 2)}");
			}

			outFile.Close();
			MessageBox.Show("Data has been successfully saved.");
		}
		#region Clicks
		/// <summary>
		/// Clicks are ignored while a run is active. Each cast assumes the combo lists the enum
		/// names in enum order.
		/// </summary>
		private void solveBtn_Click(object sender, EventArgs e)
		{
			if (this.scourRiskBW.IsBusy) return;
			this._EU = (TypeDistribution)eqUncertCombo.SelectedIndex;
			this._Depth = (TypeDistribution)depthCombo.SelectedIndex;
			this._Velocity = (TypeDistribution)velocityCombo.SelectedIndex;
			this._Skew = (TypeDistribution)hydSkewCombo.SelectedIndex;

			this._Shape = (RiskDebrisShape)debrisShapeCombo.SelectedIndex;
			this._Width = (TypeDistribution)debrisWidthCombo.SelectedIndex;
			this._Height = (TypeDistribution)debrisHeightCombo.SelectedIndex;
			this._D50 = (TypeDistribution)dFiftyCombo.SelectedIndex;

			// Enlarges the form past its 479-pixel client height, bringing the histogram and
			// statistics area at y 481 into view.
			this.Height = 727;
			ToggleIterationVisibility(true);

			this.ConfidenceValue = ScourCalculations.ToDouble(confidenceTxt.Text);
			this.scourRiskBW.RunWorkerAsync();
		}

		private void saveResultBtn_Click(object sender, EventArgs e)
		{
			SaveFileDialog ScourFileData = new SaveFileDialog
			{
				Filter = "C-BrEase Files|*.cbz"
			};

			if (ScourFileData.ShowDialog() != DialogResult.OK) return;

			var file = ScourFileData.FileName;

			WriteAnalyzedDataInFile(file);
		}

		/// <summary>
		/// Expected layout: a marker line, two more lines with the trial count after '=' on the
		/// third, a skipped line, then column names. After the "Maximum Flow Depth" column come
		/// channel velocity, maximum velocity, then velocity/depth pairs per pier. For example,
		/// depth at column 2 puts the pairs at 5/6, 7/8 and so on.
		/// </summary>
		private void selectFileBtn_Click(object sender, EventArgs e)
		{
			OpenFileDialog selectedFile = new OpenFileDialog
			{
				Filter = "AllFiles|*.cbz"
			};

			if (selectedFile.ShowDialog() == DialogResult.OK)
			{
				string path = selectedFile.FileName;

				using (StreamReader reader = new StreamReader(path))
				{
					string oneLine = reader.ReadLine();

					if (oneLine == "## RISK ESTIMATE ##")
					{
						oneLine = reader.ReadLine();
						oneLine = reader.ReadLine();

						string[] splittedLine = oneLine.Split('=');
						int simulationCount = int.Parse(splittedLine?[1]);

						oneLine = reader.ReadLine();
						string columnNames = reader.ReadLine();
						string[] splittedColumnNames = columnNames.Split(',');

						int DepthIndex = Array.FindIndex(splittedColumnNames, x => x.Trim() == "Maximum Flow Depth");
						if (DepthIndex == -1)
						{
							MessageBox.Show("It seems like you are not loading the correct file. Please make sure you are selecting the updated version of the file.");
							return;
						}

						// The old data is replaced only after the header checks pass.
						HydRiskFileData = new List<HydRiskData>();
						// Exactly simulationCount rows are read, however many follow in the file.
						for (int j = 0; j < simulationCount; j++)
						{
							oneLine = reader.ReadLine();
							splittedLine = oneLine.Split(',');

							HydRiskData dataItem = new HydRiskData();

							dataItem.MaxFlowDepth = ScourCalculations.ToDouble(splittedLine?[DepthIndex]);
							dataItem.ChannelVel = ScourCalculations.ToDouble(splittedLine?[DepthIndex + 1]);
							dataItem.MaxVelocity = ScourCalculations.ToDouble(splittedLine?[DepthIndex + 2]);

							int startIndex = DepthIndex + 3;
							while (startIndex < splittedLine.Length)
							{
								string strVel = splittedLine?[startIndex];
								string strDep = splittedLine?[startIndex + 1];

								dataItem.PierVelDep.Add(new PierVelocityMc { Depth = ScourCalculations.ToDouble(strDep), Velocity = ScourCalculations.ToDouble(strVel) });
								startIndex += 2;
							}

							HydRiskFileData.Add(dataItem);
						}

						this.fileNameLbl.Text = selectedFile.SafeFileName;
					}
					else
					{
						MessageBox.Show("It seems like you are not loading correct file. Please chose the one that was generated while calculating hydraulic risk estimate.");
					}
				}

			}
		}

		private void ToggleIterationVisibility(bool status)
		{
			progressBar.Visible = status;
			iterationLabel.Visible = status;
		}
		/// <summary>
		/// In file mode, depth and velocity come from the file, so their manual inputs are hidden
		/// and the browse controls are shown.
		/// </summary>
		private void ToggleStoredHydRadio(bool status)
		{
			selectFileBtn.Enabled = status;
			fileNameLbl.Visible = status;

			depthVelocityPanel.Visible = !status;
		}

		/// <summary>
		/// Constants must be rebuilt before the combos are repopulated, because repopulating fires
		/// combo_SelectedIndexChanged, which reads ConstantValues.
		/// </summary>
		private void pierNumCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelectedPierIndex = pierNumCombo.SelectedIndex;

			InitializeValuesBasedOnScour();
			PopulateDistributionCombos();
		}

		/// <summary>
		/// The sender's position in Combos picks its text boxes and default value. For example,
		/// velocityCombo is position 2, so it uses boxes 6 to 8 and ConstantValues[2]. Constant
		/// fills in the default, Triangular puts the default in the mode box, and Uniform keeps the
		/// current text.
		/// </summary>
		private void combo_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox selectedCombo = sender as ComboBox;
			var SelectedCombo = Combos.Where(a => a.Name == selectedCombo.Name).First();
			int index = Combos.IndexOf(SelectedCombo);

			int BoxTxtStart = index * 3;
			int BoxTxt2 = BoxTxtStart + 1;
			int BoxTxt3 = BoxTxtStart + 2;

			ExtendedTextBox Texbox1 = TxtBoxes[BoxTxtStart];
			ExtendedTextBox TexBox2 = TxtBoxes[BoxTxt2];
			ExtendedTextBox TexBox3 = TxtBoxes[BoxTxt3];


			switch (selectedCombo.SelectedIndex)
			{
				case 0: // Constant
					Texbox1.Placeholder = "Value";
					Texbox1.IsTextChangedAfterFocus = true;
					Texbox1.Text = ConstantValues[index].ToString();
					TexBox2.Visible = false;
					TexBox3.Visible = false;
					break;
				case 1: // Uniform
					Texbox1.Placeholder = "Lower";
					Texbox1.IsTextChangedAfterFocus = true;
					TexBox2.Visible = true;
					TexBox2.Placeholder = "Upper";
					TexBox2.IsTextChangedAfterFocus = true;
					TexBox3.Visible = false;
					break;
				case 2: // Triangular
					Texbox1.Placeholder = "Lower";
					Texbox1.IsTextChangedAfterFocus = true;
					TexBox2.Visible = true;
					TexBox2.Placeholder = "Mode";
					TexBox2.IsTextChangedAfterFocus = true;
					TexBox2.Text = ConstantValues[index].ToString();
					TexBox3.Visible = true;
					TexBox3.Placeholder = "Upper";
					TexBox3.IsTextChangedAfterFocus = true;
					break;
			}
		}
		/// <summary>
		/// Fixed shapes put their GetValue number in the first box and lock it. Variable unlocks it
		/// and shows an upper bound box for uniform sampling.
		/// </summary>
		private void shapeCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			ExtendedTextBox TexBox1 = dShape1;
			ExtendedTextBox TexBox2 = dShape2;

			switch (debrisShapeCombo.SelectedIndex)
			{
				case 0: // Triangular
					TexBox1.Placeholder = "Value";
					TexBox1.IsTextChangedAfterFocus = true;
					TexBox1.Text = RiskDebrisShape.Triangular.GetValue().ToString();
					TexBox1.ReadOnly = true;
					TexBox2.Visible = false;
					break;
				case 1: // Rectangular
					TexBox1.Placeholder = "Value";
					TexBox1.IsTextChangedAfterFocus = true;
					TexBox1.Text = RiskDebrisShape.Rectangular.GetValue().ToString();
					TexBox1.ReadOnly = true;
					TexBox2.Visible = false;
					break;
				case 2: // Variable
					TexBox1.Placeholder = "Lower";
					TexBox1.IsTextChangedAfterFocus = true;
					TexBox1.ReadOnly = false;
					TexBox2.Visible = true;
					TexBox2.Placeholder = "Upper";
					TexBox2.IsTextChangedAfterFocus = true;
					break;
			}
		}

		private void histogramPanel_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Nothing is drawn while the worker runs or when there are no results, so a partly
			// filled Data is never plotted.
			if (scourRiskBW.IsBusy || Data.Count == 0) return;

			ShowHistogram(g);
		}
		/// <summary>
		/// Bin width spreads floor(min) to ceil(max) over 11 steps, rounded up to a whole number,
		/// or to a tenth when below 1. For example, depths 2.3 to 7.8 give 6/11 ≈ 0.545, so bins
		/// are 0.6 wide from 2.0. The y top is the largest percent rounded up to a multiple of 10,
		/// cut into 4 steps, so 23% gives 30 with steps of 7.5.
		/// </summary>
		private void ShowHistogram(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.PageUnit = GraphicsUnit.Pixel;

			int Width = histogramPanel.Width;
			int Height = histogramPanel.Height;

			// Integer cell sizes: for the 348 by 196 panel, 348/12 = 29 and 196/5 = 39 pixels.
			int x = 12, y = 5; // no. of blocks
			int xPixels = Width / x;
			int yPixels = Height / y;

			double Minimum = Data.Min(a => a.ScourDepth);
			double Maximum = Data.Max(a => a.ScourDepth);

			double minMagnitude = Math.Floor(Minimum);
			double maxMagnitude = Math.Ceiling(Maximum);
			double magnitude = (maxMagnitude - minMagnitude) / (x - 1);
			double incrementX;
			if (magnitude >= 1.0)
				incrementX = Math.Ceiling(magnitude);
			else
				incrementX = Math.Ceiling(magnitude * 10.0) / 10.0;


			List<double> magnitudes = GenerateMagnitudeData(x, minMagnitude, incrementX);
			List<double> percent = GenerateMagnitudePercent(magnitudes);

			double minValY = 0;
			double maxValY = percent.Max();
			double maxY = (Math.Ceiling(maxValY / 10)) * 10;

			double incrementY = (maxY - minValY) / (y - 1);
			DrawAxisAndNumbers(g, Width, Height, xPixels, yPixels, incrementX, incrementY, minMagnitude);
			DrawBins(g, Width, Height, xPixels, yPixels, incrementX, incrementY, percent);
		}
		/// <summary>
		/// Counts depths in half-open bins [min + k·cell, min + (k+1)·cell). A depth past the last
		/// bin's upper edge is not counted.
		/// </summary>
		private List<double> GenerateMagnitudeData(int blocks, double min, double cell)
		{
			List<double> magnitudes = new List<double>();

			double addingMin = min;
			double addingMax = min + cell;

			while (magnitudes.Count() < blocks)
			{
				int count = 0;

					foreach (var item in Data)
					{
						if (item.ScourDepth >= addingMin && item.ScourDepth < addingMax)
							count++;
					}

				magnitudes.Add(count);
				addingMin += cell;
				addingMax += cell;
			}

			return magnitudes;
		}
		/// <summary>
		/// Each count becomes a share of the summed counts. For example, 500 of 5000 gives 10.
		/// </summary>
		private List<double> GenerateMagnitudePercent(List<double> magn)
		{
			List<double> percent = new List<double>();
			var sum = magn.Sum(a => a);

			foreach (var a in magn)
			{
				percent.Add((a / sum) * 100.0);
			}

			return percent;
		}


		/// <summary>
		/// Vertical lines start one cell in and are labelled minValX + n·xCell. Horizontal lines
		/// rise from one cell above the bottom and are labelled n·yCell. The y title is drawn after
		/// rotating −90 degrees, so its offset is negative, and the rotation is undone afterwards.
		/// </summary>
		private void DrawAxisAndNumbers(Graphics g, int xWindow, int yWindow, double xMagnitude, double yMagnitude, double xCell, double yCell, double minValX)
		{
			Pen pen = new Pen(Color.LightSteelBlue, 2 / g.DpiX);
			Font drawFont = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular);
			Font headerFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
			SolidBrush blackBrush = new SolidBrush(Color.Black);

			g.DrawString("Scour Depth", headerFont, blackBrush, new PointF(xWindow / 2, yWindow - 20));

			string YMessage = "% Occurrence";
			float YMessageWidth = g.MeasureString(YMessage, headerFont).Width;
			float yLocation = -(float)((yWindow / 2.0) + (YMessageWidth / 2.0));
			g.RotateTransform(-90);
			g.DrawString(YMessage, headerFont, blackBrush, yLocation, 0); 
			g.RotateTransform(90);

			double xMagnitudeLocal = xMagnitude;
			double yMagnitudeLocal = yMagnitude;

			int no = 0;
			while (xMagnitudeLocal < xWindow)
			{
				g.DrawLine(pen, new PointF((float)xMagnitudeLocal, 0), new PointF((float)xMagnitudeLocal, yWindow));
				g.DrawString(((minValX + (xCell * no)).ToString()), drawFont, blackBrush, new PointF((float)xMagnitudeLocal - 13, yWindow - 35), new StringFormat { FormatFlags = StringFormatFlags.DirectionVertical });
				no++;

				xMagnitudeLocal += xMagnitude;
			}

			int no2 = 0;
			while (yMagnitudeLocal < yWindow)
			{
				g.DrawLine(pen, new PointF(0, yWindow - (float)yMagnitudeLocal), new PointF(xWindow, yWindow - (float)yMagnitudeLocal));
				g.DrawString((yCell * no2).ToString(), drawFont, blackBrush, new PointF(20, yWindow - (float)yMagnitudeLocal));
				no2++;

				yMagnitudeLocal += yMagnitude;
			}

			pen.Dispose();
			drawFont.Dispose();
			headerFont.Dispose();
			blackBrush.Dispose();
		}

		/// <summary>
		/// Bar k starts at the vertical line labelled min + k·cell and rests on the line labelled
		/// 0. Its height is percent / yCell rows, so 15% with steps of 7.5 is 2 rows, or 78 pixels.
		/// </summary>
		private void DrawBins(Graphics g, int xWindow, int yWindow, double xMagnitude, double yMagnitude, double xCell, double yCell, List<double> magnitudes)
		{
			Pen pen = new Pen(Color.Black, 2 / g.DpiX);
			SolidBrush redBrush = new SolidBrush(Color.Red);

			double xMagnitudeLocal = xMagnitude;

			foreach (var magnitude in magnitudes)
			{
				double count = magnitude / yCell;
				double height = count * yMagnitude;

				g.DrawRectangle(pen, (float)xMagnitudeLocal, yWindow - (float)yMagnitude - (float)height, (float)xMagnitude, (float)height);
				g.FillRectangle(redBrush, (float)xMagnitudeLocal, yWindow - (float)yMagnitude - (float)height, (float)xMagnitude, (float)height);

				xMagnitudeLocal += xMagnitude;
			}

			pen.Dispose();
			redBrush.Dispose();
		}
		#endregion

		/// <summary>
		/// Recomputes the percentile from the sorted results without rerunning. The value is
		/// rounded to two places first.
		/// </summary>
		private void confidenceRsltTxt_TextChanged(object sender, EventArgs e)
		{
			double confVal = ScourCalculations.RoundTo(ScourCalculations.ToDouble(confidenceRsltTxt.Text), 2);
			UpdateConfidenceText(confVal);
		}

		/// <summary>
		/// In a shared group, switching radios fires both handlers, and the newly checked one runs
		/// last.
		/// </summary>
		private void userInputRadio_CheckedChanged(object sender, EventArgs e)
		{
			IsDataFromFile = false;
			ToggleStoredHydRadio(false);
		}

		private void selectFileRadio_CheckedChanged(object sender, EventArgs e)
		{
			IsDataFromFile = true;
			ToggleStoredHydRadio(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls and wires their events. The seven distribution combos
		/// share combo_SelectedIndexChanged, which finds the sender by Name. The initial client
		/// height hides the results area until Solve enlarges the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.pierNumCombo = new ComboBox();
			this.groupBox3 = new GroupBox();
			this.depthVelocityPanel = new Panel();
			this.velocity3 = new ExtendedTextBox();
			this.depth3 = new ExtendedTextBox();
			this.velocity2 = new ExtendedTextBox();
			this.depth2 = new ExtendedTextBox();
			this.velocity1 = new ExtendedTextBox();
			this.depth1 = new ExtendedTextBox();
			this.velocityCombo = new ComboBox();
			this.depthCombo = new ComboBox();
			this.label4 = new Label();
			this.label3 = new Label();
			this.hydSkew3 = new ExtendedTextBox();
			this.hydSkew2 = new ExtendedTextBox();
			this.eu3 = new ExtendedTextBox();
			this.eu2 = new ExtendedTextBox();
			this.hydSkew1 = new ExtendedTextBox();
			this.fileNameLbl = new Label();
			this.eu1 = new ExtendedTextBox();
			this.selectFileBtn = new Button();
			this.selectFileRadio = new RadioButton();
			this.eqUncertCombo = new ComboBox();
			this.userInputRadio = new RadioButton();
			this.label5 = new Label();
			this.label27 = new Label();
			this.hydSkewCombo = new ComboBox();
			this.debrisGroup = new GroupBox();
			this.dHeight3 = new ExtendedTextBox();
			this.label7 = new Label();
			this.dWidth3 = new ExtendedTextBox();
			this.label6 = new Label();
			this.debrisShapeCombo = new ComboBox();
			this.dHeight2 = new ExtendedTextBox();
			this.debrisWidthCombo = new ComboBox();
			this.dWidth2 = new ExtendedTextBox();
			this.debrisHeightCombo = new ComboBox();
			this.dShape2 = new ExtendedTextBox();
			this.label8 = new Label();
			this.dHeight1 = new ExtendedTextBox();
			this.dShape1 = new ExtendedTextBox();
			this.dWidth1 = new ExtendedTextBox();
			this.channelPropGroup = new GroupBox();
			this.dFifty3 = new ExtendedTextBox();
			this.label10 = new Label();
			this.dFifty1 = new ExtendedTextBox();
			this.dFiftyCombo = new ComboBox();
			this.dFifty2 = new ExtendedTextBox();
			this.groupBox4 = new GroupBox();
			this.confidenceRsltTxt = new TextBox();
			this.label17 = new Label();
			this.label14 = new Label();
			this.label13 = new Label();
			this.label12 = new Label();
			this.label11 = new Label();
			this.label16 = new Label();
			this.label15 = new Label();
			this.percentSE = new Label();
			this.percentSD = new Label();
			this.skewSE = new Label();
			this.skewSD = new Label();
			this.meanSE = new Label();
			this.maxSE = new Label();
			this.meanSD = new Label();
			this.minSE = new Label();
			this.maxSD = new Label();
			this.minSD = new Label();
			this.label9 = new Label();
			this.confidenceTxt = new TextBox();
			this.histogramPanel = new Panel();
			this.solveBtn = new Button();
			this.saveResultBtn = new Button();
			this.scourRiskBW = new System.ComponentModel.BackgroundWorker();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.progressBar = new ProgressBar();
			this.iterationLabel = new Label();
			this.label18 = new Label();
			this.bedElevTxt = new TextBox();
			this.groupBox3.SuspendLayout();
			this.depthVelocityPanel.SuspendLayout();
			this.debrisGroup.SuspendLayout();
			this.channelPropGroup.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();

			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(51, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Pier No.";

			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new Point(419, 9);
			this.label2.Name = "label2";
			this.label2.Size = new Size(103, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "Confidence Value";

			this.pierNumCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.pierNumCombo.FormattingEnabled = true;
			this.pierNumCombo.Location = new Point(100, 8);
			this.pierNumCombo.Name = "pierNumCombo";
			this.pierNumCombo.Size = new Size(121, 21);
			this.pierNumCombo.TabIndex = 0;
			this.pierNumCombo.SelectedIndexChanged += new EventHandler(this.pierNumCombo_SelectedIndexChanged);

			this.groupBox3.Controls.Add(this.depthVelocityPanel);
			this.groupBox3.Controls.Add(this.hydSkew3);
			this.groupBox3.Controls.Add(this.hydSkew2);
			this.groupBox3.Controls.Add(this.eu3);
			this.groupBox3.Controls.Add(this.eu2);
			this.groupBox3.Controls.Add(this.hydSkew1);
			this.groupBox3.Controls.Add(this.fileNameLbl);
			this.groupBox3.Controls.Add(this.eu1);
			this.groupBox3.Controls.Add(this.selectFileBtn);
			this.groupBox3.Controls.Add(this.selectFileRadio);
			this.groupBox3.Controls.Add(this.eqUncertCombo);
			this.groupBox3.Controls.Add(this.userInputRadio);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label27);
			this.groupBox3.Controls.Add(this.hydSkewCombo);
			this.groupBox3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.groupBox3.Location = new Point(12, 35);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(626, 201);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Hydraulic Parameters";

			this.depthVelocityPanel.Controls.Add(this.velocity3);
			this.depthVelocityPanel.Controls.Add(this.depth3);
			this.depthVelocityPanel.Controls.Add(this.velocity2);
			this.depthVelocityPanel.Controls.Add(this.depth2);
			this.depthVelocityPanel.Controls.Add(this.velocity1);
			this.depthVelocityPanel.Controls.Add(this.depth1);
			this.depthVelocityPanel.Controls.Add(this.velocityCombo);
			this.depthVelocityPanel.Controls.Add(this.depthCombo);
			this.depthVelocityPanel.Controls.Add(this.label4);
			this.depthVelocityPanel.Controls.Add(this.label3);
			this.depthVelocityPanel.Location = new Point(6, 88);
			this.depthVelocityPanel.Name = "depthVelocityPanel";
			this.depthVelocityPanel.Size = new Size(614, 65);
			this.depthVelocityPanel.TabIndex = 3;

			this.velocity3.ForeColor = Color.Gray;
			this.velocity3.HasUserEnteredAnyText = false;
			this.velocity3.IsTextChangedAfterFocus = false;
			this.velocity3.Location = new Point(460, 38);
			this.velocity3.Name = "velocity3";
			this.velocity3.Placeholder = null;
			this.velocity3.Size = new Size(100, 21);
			this.velocity3.TabIndex = 7;

			this.depth3.ForeColor = Color.Gray;
			this.depth3.HasUserEnteredAnyText = false;
			this.depth3.IsTextChangedAfterFocus = false;
			this.depth3.Location = new Point(460, 7);
			this.depth3.Name = "depth3";
			this.depth3.Placeholder = null;
			this.depth3.Size = new Size(100, 21);
			this.depth3.TabIndex = 8;

			this.velocity2.ForeColor = Color.Gray;
			this.velocity2.HasUserEnteredAnyText = false;
			this.velocity2.IsTextChangedAfterFocus = false;
			this.velocity2.Location = new Point(348, 38);
			this.velocity2.Name = "velocity2";
			this.velocity2.Placeholder = null;
			this.velocity2.Size = new Size(100, 21);
			this.velocity2.TabIndex = 9;

			this.depth2.ForeColor = Color.Gray;
			this.depth2.HasUserEnteredAnyText = false;
			this.depth2.IsTextChangedAfterFocus = false;
			this.depth2.Location = new Point(348, 7);
			this.depth2.Name = "depth2";
			this.depth2.Placeholder = null;
			this.depth2.Size = new Size(100, 21);
			this.depth2.TabIndex = 10;

			this.velocity1.ForeColor = Color.Gray;
			this.velocity1.HasUserEnteredAnyText = false;
			this.velocity1.IsTextChangedAfterFocus = false;
			this.velocity1.Location = new Point(234, 38);
			this.velocity1.Name = "velocity1";
			this.velocity1.Placeholder = null;
			this.velocity1.Size = new Size(100, 21);
			this.velocity1.TabIndex = 11;

			this.depth1.ForeColor = Color.Gray;
			this.depth1.HasUserEnteredAnyText = false;
			this.depth1.IsTextChangedAfterFocus = false;
			this.depth1.Location = new Point(234, 7);
			this.depth1.Name = "depth1";
			this.depth1.Placeholder = null;
			this.depth1.Size = new Size(100, 21);
			this.depth1.TabIndex = 10;

			this.velocityCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.velocityCombo.FormattingEnabled = true;
			this.velocityCombo.Location = new Point(82, 38);
			this.velocityCombo.Name = "velocityCombo";
			this.velocityCombo.Size = new Size(121, 23);
			this.velocityCombo.TabIndex = 5;
			this.velocityCombo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);

			this.depthCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.depthCombo.FormattingEnabled = true;
			this.depthCombo.Location = new Point(82, 7);
			this.depthCombo.Name = "depthCombo";
			this.depthCombo.Size = new Size(121, 23);
			this.depthCombo.TabIndex = 9;
			this.depthCombo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);

			this.label4.AutoSize = true;
			this.label4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new Point(4, 39);
			this.label4.Name = "label4";
			this.label4.Size = new Size(48, 15);
			this.label4.TabIndex = 3;
			this.label4.Text = "Velocity";

			this.label3.AutoSize = true;
			this.label3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new Point(4, 8);
			this.label3.Name = "label3";
			this.label3.Size = new Size(40, 15);
			this.label3.TabIndex = 4;
			this.label3.Text = "Depth";

			this.hydSkew3.ForeColor = Color.Gray;
			this.hydSkew3.HasUserEnteredAnyText = false;
			this.hydSkew3.IsTextChangedAfterFocus = false;
			this.hydSkew3.Location = new Point(466, 159);
			this.hydSkew3.Name = "hydSkew3";
			this.hydSkew3.Placeholder = null;
			this.hydSkew3.Size = new Size(100, 21);
			this.hydSkew3.TabIndex = 2;

			this.hydSkew2.ForeColor = Color.Gray;
			this.hydSkew2.HasUserEnteredAnyText = false;
			this.hydSkew2.IsTextChangedAfterFocus = false;
			this.hydSkew2.Location = new Point(354, 159);
			this.hydSkew2.Name = "hydSkew2";
			this.hydSkew2.Placeholder = null;
			this.hydSkew2.Size = new Size(100, 21);
			this.hydSkew2.TabIndex = 2;

			this.eu3.ForeColor = Color.Gray;
			this.eu3.HasUserEnteredAnyText = false;
			this.eu3.IsTextChangedAfterFocus = false;
			this.eu3.Location = new Point(466, 64);
			this.eu3.Name = "eu3";
			this.eu3.Placeholder = null;
			this.eu3.Size = new Size(100, 21);
			this.eu3.TabIndex = 8;

			this.eu2.ForeColor = Color.Gray;
			this.eu2.HasUserEnteredAnyText = false;
			this.eu2.IsTextChangedAfterFocus = false;
			this.eu2.Location = new Point(354, 64);
			this.eu2.Name = "eu2";
			this.eu2.Placeholder = null;
			this.eu2.Size = new Size(100, 21);
			this.eu2.TabIndex = 7;

			this.hydSkew1.ForeColor = Color.Gray;
			this.hydSkew1.HasUserEnteredAnyText = false;
			this.hydSkew1.IsTextChangedAfterFocus = false;
			this.hydSkew1.Location = new Point(240, 159);
			this.hydSkew1.Name = "hydSkew1";
			this.hydSkew1.Placeholder = null;
			this.hydSkew1.Size = new Size(100, 21);
			this.hydSkew1.TabIndex = 2;

			this.fileNameLbl.AutoEllipsis = true;
			this.fileNameLbl.BackColor = SystemColors.Control;
			this.fileNameLbl.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.fileNameLbl.ForeColor = Color.Green;
			this.fileNameLbl.Location = new Point(435, 27);
			this.fileNameLbl.Name = "fileNameLbl";
			this.fileNameLbl.Size = new Size(185, 15);
			this.fileNameLbl.TabIndex = 0;
			this.fileNameLbl.Text = "{0}";
			this.fileNameLbl.TextAlign = ContentAlignment.MiddleCenter;

			this.eu1.ForeColor = Color.Gray;
			this.eu1.HasUserEnteredAnyText = false;
			this.eu1.IsTextChangedAfterFocus = false;
			this.eu1.Location = new Point(240, 64);
			this.eu1.Name = "eu1";
			this.eu1.Placeholder = null;
			this.eu1.Size = new Size(100, 21);
			this.eu1.TabIndex = 6;

			this.selectFileBtn.Location = new Point(354, 21);
			this.selectFileBtn.Name = "selectFileBtn";
			this.selectFileBtn.Size = new Size(75, 26);
			this.selectFileBtn.TabIndex = 4;
			this.selectFileBtn.Text = "Browse";
			this.selectFileBtn.UseVisualStyleBackColor = true;
			this.selectFileBtn.Click += new EventHandler(this.selectFileBtn_Click);

			this.selectFileRadio.AutoSize = true;
			this.selectFileRadio.Location = new Point(135, 25);
			this.selectFileRadio.Name = "selectFileRadio";
			this.selectFileRadio.Size = new Size(203, 19);
			this.selectFileRadio.TabIndex = 3;
			this.selectFileRadio.TabStop = true;
			this.selectFileRadio.Text = "Stored Hydraulic Risk Estimation";
			this.selectFileRadio.UseVisualStyleBackColor = true;
			this.selectFileRadio.CheckedChanged += new EventHandler(this.selectFileRadio_CheckedChanged);

			this.eqUncertCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.eqUncertCombo.FormattingEnabled = true;
			this.eqUncertCombo.Location = new Point(88, 64);
			this.eqUncertCombo.Name = "eqUncertCombo";
			this.eqUncertCombo.Size = new Size(121, 23);
			this.eqUncertCombo.TabIndex = 5;
			this.eqUncertCombo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);

			this.userInputRadio.AutoSize = true;
			this.userInputRadio.Location = new Point(13, 25);
			this.userInputRadio.Name = "userInputRadio";
			this.userInputRadio.Size = new Size(81, 19);
			this.userInputRadio.TabIndex = 2;
			this.userInputRadio.TabStop = true;
			this.userInputRadio.Text = "User Input";
			this.userInputRadio.UseVisualStyleBackColor = true;
			this.userInputRadio.CheckedChanged += new EventHandler(this.userInputRadio_CheckedChanged);

			this.label5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new Point(10, 159);
			this.label5.Name = "label5";
			this.label5.Size = new Size(64, 40);
			this.label5.TabIndex = 0;
			this.label5.Text = "Hydraulic Skew";

			this.label27.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label27.Location = new Point(10, 57);
			this.label27.Name = "label27";
			this.label27.Size = new Size(72, 30);
			this.label27.TabIndex = 4;
			this.label27.Text = "Equation Uncertainty";

			this.hydSkewCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.hydSkewCombo.FormattingEnabled = true;
			this.hydSkewCombo.Location = new Point(88, 159);
			this.hydSkewCombo.Name = "hydSkewCombo";
			this.hydSkewCombo.Size = new Size(121, 23);
			this.hydSkewCombo.TabIndex = 1;
			this.hydSkewCombo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);

			this.debrisGroup.Controls.Add(this.dHeight3);
			this.debrisGroup.Controls.Add(this.label7);
			this.debrisGroup.Controls.Add(this.dWidth3);
			this.debrisGroup.Controls.Add(this.label6);
			this.debrisGroup.Controls.Add(this.debrisShapeCombo);
			this.debrisGroup.Controls.Add(this.dHeight2);
			this.debrisGroup.Controls.Add(this.debrisWidthCombo);
			this.debrisGroup.Controls.Add(this.dWidth2);
			this.debrisGroup.Controls.Add(this.debrisHeightCombo);
			this.debrisGroup.Controls.Add(this.dShape2);
			this.debrisGroup.Controls.Add(this.label8);
			this.debrisGroup.Controls.Add(this.dHeight1);
			this.debrisGroup.Controls.Add(this.dShape1);
			this.debrisGroup.Controls.Add(this.dWidth1);
			this.debrisGroup.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.debrisGroup.Location = new Point(12, 242);
			this.debrisGroup.Name = "debrisGroup";
			this.debrisGroup.Size = new Size(625, 121);
			this.debrisGroup.TabIndex = 2;
			this.debrisGroup.TabStop = false;
			this.debrisGroup.Text = "Debris Parameters";

			this.dHeight3.ForeColor = Color.Gray;
			this.dHeight3.HasUserEnteredAnyText = false;
			this.dHeight3.IsTextChangedAfterFocus = false;
			this.dHeight3.Location = new Point(466, 86);
			this.dHeight3.Name = "dHeight3";
			this.dHeight3.Placeholder = null;
			this.dHeight3.Size = new Size(100, 21);
			this.dHeight3.TabIndex = 2;

			this.label7.AutoSize = true;
			this.label7.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label7.Location = new Point(10, 57);
			this.label7.Name = "label7";
			this.label7.Size = new Size(38, 15);
			this.label7.TabIndex = 0;
			this.label7.Text = "Width";

			this.dWidth3.ForeColor = Color.Gray;
			this.dWidth3.HasUserEnteredAnyText = false;
			this.dWidth3.IsTextChangedAfterFocus = false;
			this.dWidth3.Location = new Point(466, 54);
			this.dWidth3.Name = "dWidth3";
			this.dWidth3.Placeholder = null;
			this.dWidth3.Size = new Size(100, 21);
			this.dWidth3.TabIndex = 2;

			this.label6.AutoSize = true;
			this.label6.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new Point(10, 26);
			this.label6.Name = "label6";
			this.label6.Size = new Size(43, 15);
			this.label6.TabIndex = 0;
			this.label6.Text = "Shape";

			this.debrisShapeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.debrisShapeCombo.FormattingEnabled = true;
			this.debrisShapeCombo.Location = new Point(88, 23);
			this.debrisShapeCombo.Name = "debrisShapeCombo";
			this.debrisShapeCombo.Size = new Size(121, 23);
			this.debrisShapeCombo.TabIndex = 1;
			this.debrisShapeCombo.SelectedIndexChanged += new EventHandler(this.shapeCombo_SelectedIndexChanged);

			this.dHeight2.ForeColor = Color.Gray;
			this.dHeight2.HasUserEnteredAnyText = false;
			this.dHeight2.IsTextChangedAfterFocus = false;
			this.dHeight2.Location = new Point(354, 86);
			this.dHeight2.Name = "dHeight2";
			this.dHeight2.Placeholder = null;
			this.dHeight2.Size = new Size(100, 21);
			this.dHeight2.TabIndex = 2;

			this.debrisWidthCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.debrisWidthCombo.FormattingEnabled = true;
			this.debrisWidthCombo.Location = new Point(88, 54);
			this.debrisWidthCombo.Name = "debrisWidthCombo";
			this.debrisWidthCombo.Size = new Size(121, 23);
			this.debrisWidthCombo.TabIndex = 1;
			this.debrisWidthCombo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);

			this.dWidth2.ForeColor = Color.Gray;
			this.dWidth2.HasUserEnteredAnyText = false;
			this.dWidth2.IsTextChangedAfterFocus = false;
			this.dWidth2.Location = new Point(354, 54);
			this.dWidth2.Name = "dWidth2";
			this.dWidth2.Placeholder = null;
			this.dWidth2.Size = new Size(100, 21);
			this.dWidth2.TabIndex = 2;

			this.debrisHeightCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.debrisHeightCombo.FormattingEnabled = true;
			this.debrisHeightCombo.Location = new Point(88, 86);
			this.debrisHeightCombo.Name = "debrisHeightCombo";
			this.debrisHeightCombo.Size = new Size(121, 23);
			this.debrisHeightCombo.TabIndex = 1;
			this.debrisHeightCombo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);

			this.dShape2.ForeColor = Color.Gray;
			this.dShape2.HasUserEnteredAnyText = false;
			this.dShape2.IsTextChangedAfterFocus = false;
			this.dShape2.Location = new Point(354, 23);
			this.dShape2.Name = "dShape2";
			this.dShape2.Placeholder = null;
			this.dShape2.Size = new Size(100, 21);
			this.dShape2.TabIndex = 2;

			this.label8.AutoSize = true;
			this.label8.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label8.Location = new Point(10, 89);
			this.label8.Name = "label8";
			this.label8.Size = new Size(43, 15);
			this.label8.TabIndex = 0;
			this.label8.Text = "Height";

			this.dHeight1.ForeColor = Color.Gray;
			this.dHeight1.HasUserEnteredAnyText = false;
			this.dHeight1.IsTextChangedAfterFocus = false;
			this.dHeight1.Location = new Point(240, 86);
			this.dHeight1.Name = "dHeight1";
			this.dHeight1.Placeholder = null;
			this.dHeight1.Size = new Size(100, 21);
			this.dHeight1.TabIndex = 2;

			this.dShape1.ForeColor = Color.Gray;
			this.dShape1.HasUserEnteredAnyText = false;
			this.dShape1.IsTextChangedAfterFocus = false;
			this.dShape1.Location = new Point(240, 23);
			this.dShape1.Name = "dShape1";
			this.dShape1.Placeholder = null;
			this.dShape1.Size = new Size(100, 21);
			this.dShape1.TabIndex = 2;

			this.dWidth1.ForeColor = Color.Gray;
			this.dWidth1.HasUserEnteredAnyText = false;
			this.dWidth1.IsTextChangedAfterFocus = false;
			this.dWidth1.Location = new Point(240, 54);
			this.dWidth1.Name = "dWidth1";
			this.dWidth1.Placeholder = null;
			this.dWidth1.Size = new Size(100, 21);
			this.dWidth1.TabIndex = 2;

			this.channelPropGroup.Controls.Add(this.dFifty3);
			this.channelPropGroup.Controls.Add(this.label10);
			this.channelPropGroup.Controls.Add(this.dFifty1);
			this.channelPropGroup.Controls.Add(this.dFiftyCombo);
			this.channelPropGroup.Controls.Add(this.dFifty2);
			this.channelPropGroup.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.channelPropGroup.Location = new Point(15, 369);
			this.channelPropGroup.Name = "channelPropGroup";
			this.channelPropGroup.Size = new Size(623, 65);
			this.channelPropGroup.TabIndex = 2;
			this.channelPropGroup.TabStop = false;
			this.channelPropGroup.Text = "Channel Properties";

			this.dFifty3.ForeColor = Color.Gray;
			this.dFifty3.HasUserEnteredAnyText = false;
			this.dFifty3.IsTextChangedAfterFocus = false;
			this.dFifty3.Location = new Point(463, 28);
			this.dFifty3.Name = "dFifty3";
			this.dFifty3.Placeholder = null;
			this.dFifty3.Size = new Size(100, 21);
			this.dFifty3.TabIndex = 2;

			this.label10.AutoSize = true;
			this.label10.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label10.Location = new Point(7, 31);
			this.label10.Name = "label10";
			this.label10.Size = new Size(30, 15);
			this.label10.TabIndex = 0;
			this.label10.Text = "D50";

			this.dFifty1.ForeColor = Color.Gray;
			this.dFifty1.HasUserEnteredAnyText = false;
			this.dFifty1.IsTextChangedAfterFocus = false;
			this.dFifty1.Location = new Point(237, 28);
			this.dFifty1.Name = "dFifty1";
			this.dFifty1.Placeholder = null;
			this.dFifty1.Size = new Size(100, 21);
			this.dFifty1.TabIndex = 2;

			this.dFiftyCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.dFiftyCombo.FormattingEnabled = true;
			this.dFiftyCombo.Location = new Point(85, 28);
			this.dFiftyCombo.Name = "dFiftyCombo";
			this.dFiftyCombo.Size = new Size(121, 23);
			this.dFiftyCombo.TabIndex = 1;
			this.dFiftyCombo.SelectedIndexChanged += new EventHandler(this.combo_SelectedIndexChanged);

			this.dFifty2.ForeColor = Color.Gray;
			this.dFifty2.HasUserEnteredAnyText = false;
			this.dFifty2.IsTextChangedAfterFocus = false;
			this.dFifty2.Location = new Point(351, 28);
			this.dFifty2.Name = "dFifty2";
			this.dFifty2.Placeholder = null;
			this.dFifty2.Size = new Size(100, 21);
			this.dFifty2.TabIndex = 2;

			this.groupBox4.Controls.Add(this.confidenceRsltTxt);
			this.groupBox4.Controls.Add(this.label17);
			this.groupBox4.Controls.Add(this.label14);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this.label16);
			this.groupBox4.Controls.Add(this.label15);
			this.groupBox4.Controls.Add(this.percentSE);
			this.groupBox4.Controls.Add(this.percentSD);
			this.groupBox4.Controls.Add(this.skewSE);
			this.groupBox4.Controls.Add(this.skewSD);
			this.groupBox4.Controls.Add(this.meanSE);
			this.groupBox4.Controls.Add(this.maxSE);
			this.groupBox4.Controls.Add(this.meanSD);
			this.groupBox4.Controls.Add(this.minSE);
			this.groupBox4.Controls.Add(this.maxSD);
			this.groupBox4.Controls.Add(this.minSD);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.groupBox4.Location = new Point(366, 481);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new Size(274, 196);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Statistics";

			this.confidenceRsltTxt.Location = new Point(14, 156);
			this.confidenceRsltTxt.Name = "confidenceRsltTxt";
			this.confidenceRsltTxt.Size = new Size(34, 21);
			this.confidenceRsltTxt.TabIndex = 1;
			this.confidenceRsltTxt.TextChanged += new EventHandler(this.confidenceRsltTxt_TextChanged);

			this.label17.AutoSize = true;
			this.label17.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label17.Location = new Point(11, 177);
			this.label17.Name = "label17";
			this.label17.Size = new Size(66, 15);
			this.label17.TabIndex = 0;
			this.label17.Text = "Occurence";

			this.label14.AutoSize = true;
			this.label14.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label14.Location = new Point(47, 159);
			this.label14.Name = "label14";
			this.label14.Size = new Size(18, 15);
			this.label14.TabIndex = 0;
			this.label14.Text = "%";

			this.label13.AutoSize = true;
			this.label13.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label13.Location = new Point(11, 133);
			this.label13.Name = "label13";
			this.label13.Size = new Size(37, 15);
			this.label13.TabIndex = 0;
			this.label13.Text = "Skew";

			this.label12.AutoSize = true;
			this.label12.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label12.Location = new Point(11, 105);
			this.label12.Name = "label12";
			this.label12.Size = new Size(39, 15);
			this.label12.TabIndex = 0;
			this.label12.Text = "Mean";

			this.label11.AutoSize = true;
			this.label11.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label11.Location = new Point(11, 78);
			this.label11.Name = "label11";
			this.label11.Size = new Size(63, 15);
			this.label11.TabIndex = 0;
			this.label11.Text = "Maximum";

			this.label16.AutoSize = true;
			this.label16.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label16.Location = new Point(176, 17);
			this.label16.Name = "label16";
			this.label16.Size = new Size(92, 15);
			this.label16.TabIndex = 0;
			this.label16.Text = "Scour Elevation";

			this.label15.AutoSize = true;
			this.label15.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label15.Location = new Point(95, 17);
			this.label15.Name = "label15";
			this.label15.Size = new Size(75, 15);
			this.label15.TabIndex = 0;
			this.label15.Text = "Scour Depth";

			this.percentSE.AutoSize = true;
			this.percentSE.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.percentSE.Location = new Point(176, 159);
			this.percentSE.Name = "percentSE";
			this.percentSE.Size = new Size(22, 15);
			this.percentSE.TabIndex = 0;
			this.percentSE.Text = "{0}";

			this.percentSD.AutoSize = true;
			this.percentSD.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.percentSD.Location = new Point(95, 159);
			this.percentSD.Name = "percentSD";
			this.percentSD.Size = new Size(22, 15);
			this.percentSD.TabIndex = 0;
			this.percentSD.Text = "{0}";

			this.skewSE.AutoSize = true;
			this.skewSE.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.skewSE.Location = new Point(176, 133);
			this.skewSE.Name = "skewSE";
			this.skewSE.Size = new Size(22, 15);
			this.skewSE.TabIndex = 0;
			this.skewSE.Text = "{0}";

			this.skewSD.AutoSize = true;
			this.skewSD.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.skewSD.Location = new Point(95, 133);
			this.skewSD.Name = "skewSD";
			this.skewSD.Size = new Size(22, 15);
			this.skewSD.TabIndex = 0;
			this.skewSD.Text = "{0}";

			this.meanSE.AutoSize = true;
			this.meanSE.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.meanSE.Location = new Point(176, 105);
			this.meanSE.Name = "meanSE";
			this.meanSE.Size = new Size(22, 15);
			this.meanSE.TabIndex = 0;
			this.meanSE.Text = "{0}";

			this.maxSE.AutoSize = true;
			this.maxSE.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.maxSE.Location = new Point(176, 78);
			this.maxSE.Name = "maxSE";
			this.maxSE.Size = new Size(22, 15);
			this.maxSE.TabIndex = 0;
			this.maxSE.Text = "{0}";

			this.meanSD.AutoSize = true;
			this.meanSD.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.meanSD.Location = new Point(95, 105);
			this.meanSD.Name = "meanSD";
			this.meanSD.Size = new Size(22, 15);
			this.meanSD.TabIndex = 0;
			this.meanSD.Text = "{0}";

			this.minSE.AutoSize = true;
			this.minSE.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.minSE.Location = new Point(176, 52);
			this.minSE.Name = "minSE";
			this.minSE.Size = new Size(22, 15);
			this.minSE.TabIndex = 0;
			this.minSE.Text = "{0}";

			this.maxSD.AutoSize = true;
			this.maxSD.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.maxSD.Location = new Point(95, 78);
			this.maxSD.Name = "maxSD";
			this.maxSD.Size = new Size(22, 15);
			this.maxSD.TabIndex = 0;
			this.maxSD.Text = "{0}";

			this.minSD.AutoSize = true;
			this.minSD.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.minSD.Location = new Point(95, 52);
			this.minSD.Name = "minSD";
			this.minSD.Size = new Size(22, 15);
			this.minSD.TabIndex = 0;
			this.minSD.Text = "{0}";

			this.label9.AutoSize = true;
			this.label9.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label9.Location = new Point(11, 52);
			this.label9.Name = "label9";
			this.label9.Size = new Size(60, 15);
			this.label9.TabIndex = 0;
			this.label9.Text = "Minimum";

			this.confidenceTxt.Location = new Point(528, 8);
			this.confidenceTxt.Name = "confidenceTxt";
			this.confidenceTxt.Size = new Size(50, 20);
			this.confidenceTxt.TabIndex = 1;

			this.histogramPanel.BackColor = Color.White;
			this.histogramPanel.Location = new Point(12, 481);
			this.histogramPanel.Name = "histogramPanel";
			this.histogramPanel.Size = new Size(348, 196);
			this.histogramPanel.TabIndex = 4;
			this.histogramPanel.Paint += new PaintEventHandler(this.histogramPanel_Paint);

			this.solveBtn.Location = new Point(100, 440);
			this.solveBtn.Name = "solveBtn";
			this.solveBtn.Size = new Size(121, 35);
			this.solveBtn.TabIndex = 1;
			this.solveBtn.Text = "Estimate Risk";
			this.solveBtn.UseVisualStyleBackColor = true;
			this.solveBtn.Click += new EventHandler(this.solveBtn_Click);

			this.saveResultBtn.Location = new Point(478, 440);
			this.saveResultBtn.Name = "saveResultBtn";
			this.saveResultBtn.Size = new Size(121, 35);
			this.saveResultBtn.TabIndex = 1;
			this.saveResultBtn.Text = "Save Result";
			this.saveResultBtn.UseVisualStyleBackColor = true;
			this.saveResultBtn.Click += new EventHandler(this.saveResultBtn_Click);

			this.scourRiskBW.WorkerReportsProgress = true;
			this.scourRiskBW.WorkerSupportsCancellation = true;
			this.scourRiskBW.DoWork += new DoWorkEventHandler(this.scourRiskBW_DoWork);
			this.scourRiskBW.ProgressChanged += new ProgressChangedEventHandler(this.scourRiskBW_ProgressChanged);
			this.scourRiskBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.scourRiskBW_RunWorkerCompleted);

			this.progressBar.Location = new Point(252, 446);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(100, 23);
			this.progressBar.TabIndex = 5;

			this.iterationLabel.Location = new Point(363, 446);
			this.iterationLabel.Name = "iterationLabel";
			this.iterationLabel.Size = new Size(103, 23);
			this.iterationLabel.TabIndex = 6;
			this.iterationLabel.Text = "label28";
			this.iterationLabel.TextAlign = ContentAlignment.MiddleCenter;

			this.label18.AutoSize = true;
			this.label18.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label18.Location = new Point(249, 9);
			this.label18.Name = "label18";
			this.label18.Size = new Size(82, 15);
			this.label18.TabIndex = 0;
			this.label18.Text = "Bed Elevation";

			this.bedElevTxt.Location = new Point(337, 8);
			this.bedElevTxt.Name = "bedElevTxt";
			this.bedElevTxt.ReadOnly = true;
			this.bedElevTxt.Size = new Size(50, 20);
			this.bedElevTxt.TabIndex = 1;

			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(650, 479);
			this.Controls.Add(this.iterationLabel);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.histogramPanel);
			this.Controls.Add(this.bedElevTxt);
			this.Controls.Add(this.confidenceTxt);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.saveResultBtn);
			this.Controls.Add(this.solveBtn);
			this.Controls.Add(this.channelPropGroup);
			this.Controls.Add(this.debrisGroup);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.pierNumCombo);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "ScourRiskEstimate";
			this.Text = "ScourRiskEstimate";
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.depthVelocityPanel.ResumeLayout(false);
			this.depthVelocityPanel.PerformLayout();
			this.debrisGroup.ResumeLayout(false);
			this.debrisGroup.PerformLayout();
			this.channelPropGroup.ResumeLayout(false);
			this.channelPropGroup.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

using System.ComponentModel;

namespace Brease1
{
	public partial class ExportXSection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonExportXSection;

		private System.Windows.Forms.GroupBox gboxXSExportOptions;

		private System.Windows.Forms.CheckBox checkBoxUnits;

		private System.Windows.Forms.CheckBox checkBoxHorizontalDistance;

		private System.Windows.Forms.CheckBox checkBoxVerticalOffset;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		private System.Windows.Forms.GroupBox gboxXSExportType;

		private System.Windows.Forms.GroupBox gboxSurveyExportFormat;

		private System.Windows.Forms.RadioButton radioExportSurvey;

		private System.Windows.Forms.RadioButton radioExportXS;

		private System.Windows.Forms.Label labelNorthing;

		private System.Windows.Forms.TextBox tbNorthing;

		private System.Windows.Forms.Label labelEasting;

		private System.Windows.Forms.TextBox tbEasting;

		private System.Windows.Forms.TextBox tbBearing;

		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.Label label5;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.PictureBox pictureBox1;

		private System.Windows.Forms.CheckBox checkBoxReverseLabels;

		private System.Windows.Forms.CheckBox checkBoxDescriptions;

		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ExportXSection));
			this.buttonExportXSection = new System.Windows.Forms.Button();
			this.gboxXSExportOptions = new System.Windows.Forms.GroupBox();
			this.checkBoxReverseLabels = new System.Windows.Forms.CheckBox();
			this.checkBoxUnits = new System.Windows.Forms.CheckBox();
			this.checkBoxHorizontalDistance = new System.Windows.Forms.CheckBox();
			this.checkBoxVerticalOffset = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.gboxXSExportType = new System.Windows.Forms.GroupBox();
			this.gboxSurveyExportFormat = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tbBearing = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.labelNorthing = new System.Windows.Forms.Label();
			this.tbNorthing = new System.Windows.Forms.TextBox();
			this.labelEasting = new System.Windows.Forms.Label();
			this.tbEasting = new System.Windows.Forms.TextBox();
			this.radioExportSurvey = new System.Windows.Forms.RadioButton();
			this.radioExportXS = new System.Windows.Forms.RadioButton();
			this.checkBoxDescriptions = new System.Windows.Forms.CheckBox();
			this.gboxXSExportOptions.SuspendLayout();
			this.gboxXSExportType.SuspendLayout();
			this.gboxSurveyExportFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			base.SuspendLayout();
			this.buttonExportXSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.buttonExportXSection.Location = new System.Drawing.Point(160, 553);
			this.buttonExportXSection.Name = "buttonExportXSection";
			this.buttonExportXSection.Size = new System.Drawing.Size(190, 33);
			this.buttonExportXSection.TabIndex = 11;
			this.buttonExportXSection.Text = "Export";
			this.buttonExportXSection.UseVisualStyleBackColor = true;
			this.buttonExportXSection.Click += new System.EventHandler(buttonExportXSection_Click);
			this.gboxXSExportOptions.Controls.Add(this.checkBoxDescriptions);
			this.gboxXSExportOptions.Controls.Add(this.checkBoxReverseLabels);
			this.gboxXSExportOptions.Controls.Add(this.checkBoxUnits);
			this.gboxXSExportOptions.Controls.Add(this.checkBoxHorizontalDistance);
			this.gboxXSExportOptions.Controls.Add(this.checkBoxVerticalOffset);
			this.gboxXSExportOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.gboxXSExportOptions.Location = new System.Drawing.Point(56, 63);
			this.gboxXSExportOptions.Name = "gboxXSExportOptions";
			this.gboxXSExportOptions.Size = new System.Drawing.Size(455, 191);
			this.gboxXSExportOptions.TabIndex = 4;
			this.gboxXSExportOptions.TabStop = false;
			this.gboxXSExportOptions.Text = "Options";
			this.checkBoxReverseLabels.AutoSize = true;
			this.checkBoxReverseLabels.Checked = true;
			this.checkBoxReverseLabels.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxReverseLabels.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.checkBoxReverseLabels.Location = new System.Drawing.Point(28, 107);
			this.checkBoxReverseLabels.Name = "checkBoxReverseLabels";
			this.checkBoxReverseLabels.Size = new System.Drawing.Size(309, 22);
			this.checkBoxReverseLabels.TabIndex = 5;
			this.checkBoxReverseLabels.Text = "Export in direction of reversed bridge labels";
			this.checkBoxReverseLabels.UseVisualStyleBackColor = true;
			this.checkBoxReverseLabels.Visible = false;
			this.checkBoxUnits.AutoSize = true;
			this.checkBoxUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.checkBoxUnits.Location = new System.Drawing.Point(28, 79);
			this.checkBoxUnits.Name = "checkBoxUnits";
			this.checkBoxUnits.Size = new System.Drawing.Size(176, 22);
			this.checkBoxUnits.TabIndex = 4;
			this.checkBoxUnits.Text = "Use __________ Units";
			this.checkBoxUnits.UseVisualStyleBackColor = true;
			this.checkBoxHorizontalDistance.AutoSize = true;
			this.checkBoxHorizontalDistance.Checked = true;
			this.checkBoxHorizontalDistance.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxHorizontalDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.checkBoxHorizontalDistance.Location = new System.Drawing.Point(28, 23);
			this.checkBoxHorizontalDistance.Name = "checkBoxHorizontalDistance";
			this.checkBoxHorizontalDistance.Size = new System.Drawing.Size(323, 22);
			this.checkBoxHorizontalDistance.TabIndex = 2;
			this.checkBoxHorizontalDistance.Text = "Horizontal Distance from Beginning of Bridge";
			this.checkBoxHorizontalDistance.UseVisualStyleBackColor = true;
			this.checkBoxVerticalOffset.AutoSize = true;
			this.checkBoxVerticalOffset.Checked = true;
			this.checkBoxVerticalOffset.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxVerticalOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.checkBoxVerticalOffset.Location = new System.Drawing.Point(28, 51);
			this.checkBoxVerticalOffset.Name = "checkBoxVerticalOffset";
			this.checkBoxVerticalOffset.Size = new System.Drawing.Size(257, 22);
			this.checkBoxVerticalOffset.TabIndex = 3;
			this.checkBoxVerticalOffset.Text = "Vertical Distance from Bridge Deck";
			this.checkBoxVerticalOffset.UseVisualStyleBackColor = true;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(-1, 9);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(506, 18);
			this.label1.TabIndex = 5;
			this.label1.Text = "Choose from the options below to export the current X-Section to a CSV file";
			this.gboxXSExportType.Controls.Add(this.gboxSurveyExportFormat);
			this.gboxXSExportType.Controls.Add(this.radioExportSurvey);
			this.gboxXSExportType.Controls.Add(this.radioExportXS);
			this.gboxXSExportType.Controls.Add(this.gboxXSExportOptions);
			this.gboxXSExportType.Location = new System.Drawing.Point(28, 45);
			this.gboxXSExportType.Name = "gboxXSExportType";
			this.gboxXSExportType.Size = new System.Drawing.Size(517, 502);
			this.gboxXSExportType.TabIndex = 6;
			this.gboxXSExportType.TabStop = false;
			this.gboxXSExportType.Text = "Export Type";
			this.gboxSurveyExportFormat.Controls.Add(this.pictureBox1);
			this.gboxSurveyExportFormat.Controls.Add(this.tbBearing);
			this.gboxSurveyExportFormat.Controls.Add(this.label6);
			this.gboxSurveyExportFormat.Controls.Add(this.label5);
			this.gboxSurveyExportFormat.Controls.Add(this.label4);
			this.gboxSurveyExportFormat.Controls.Add(this.labelNorthing);
			this.gboxSurveyExportFormat.Controls.Add(this.tbNorthing);
			this.gboxSurveyExportFormat.Controls.Add(this.labelEasting);
			this.gboxSurveyExportFormat.Controls.Add(this.tbEasting);
			this.gboxSurveyExportFormat.Location = new System.Drawing.Point(56, 306);
			this.gboxSurveyExportFormat.Name = "gboxSurveyExportFormat";
			this.gboxSurveyExportFormat.Size = new System.Drawing.Size(397, 183);
			this.gboxSurveyExportFormat.TabIndex = 7;
			this.gboxSurveyExportFormat.TabStop = false;
			this.gboxSurveyExportFormat.Text = "Survey Values";
			this.gboxSurveyExportFormat.Visible = false;
			this.pictureBox1.Image = (System.Drawing.Image)componentResourceManager.GetObject("pictureBox1.Image");
			this.pictureBox1.Location = new System.Drawing.Point(8, 95);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(104, 87);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			this.tbBearing.Location = new System.Drawing.Point(252, 146);
			this.tbBearing.Name = "tbBearing";
			this.tbBearing.Size = new System.Drawing.Size(114, 24);
			this.tbBearing.TabIndex = 10;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(129, 149);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(98, 18);
			this.label6.TabIndex = 6;
			this.label6.Text = "Bearing Angle";
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(107, 107);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(284, 36);
			this.label5.TabIndex = 5;
			this.label5.Text = "Enter the Bearing Angle \r\n(Measured CCW w 0 degrees = due East)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(25, 26);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(360, 18);
			this.label4.TabIndex = 4;
			this.label4.Text = "Enter the Coordinate for the 1st Point in the X-Section";
			this.labelNorthing.AutoSize = true;
			this.labelNorthing.Location = new System.Drawing.Point(243, 44);
			this.labelNorthing.Name = "labelNorthing";
			this.labelNorthing.Size = new System.Drawing.Size(64, 18);
			this.labelNorthing.TabIndex = 3;
			this.labelNorthing.Text = "Northing";
			this.tbNorthing.Location = new System.Drawing.Point(220, 65);
			this.tbNorthing.Name = "tbNorthing";
			this.tbNorthing.Size = new System.Drawing.Size(114, 24);
			this.tbNorthing.TabIndex = 9;
			this.labelEasting.AutoSize = true;
			this.labelEasting.Location = new System.Drawing.Point(72, 44);
			this.labelEasting.Name = "labelEasting";
			this.labelEasting.Size = new System.Drawing.Size(57, 18);
			this.labelEasting.TabIndex = 1;
			this.labelEasting.Text = "Easting";
			this.tbEasting.Location = new System.Drawing.Point(47, 65);
			this.tbEasting.Name = "tbEasting";
			this.tbEasting.Size = new System.Drawing.Size(114, 24);
			this.tbEasting.TabIndex = 8;
			this.radioExportSurvey.AutoSize = true;
			this.radioExportSurvey.Location = new System.Drawing.Point(38, 272);
			this.radioExportSurvey.Name = "radioExportSurvey";
			this.radioExportSurvey.Size = new System.Drawing.Size(200, 22);
			this.radioExportSurvey.TabIndex = 7;
			this.radioExportSurvey.Text = "Survey Coordinate Format";
			this.radioExportSurvey.UseVisualStyleBackColor = true;
			this.radioExportSurvey.CheckedChanged += new System.EventHandler(radioExportSurvey_CheckedChanged);
			this.radioExportXS.AutoSize = true;
			this.radioExportXS.Checked = true;
			this.radioExportXS.Location = new System.Drawing.Point(38, 29);
			this.radioExportXS.Name = "radioExportXS";
			this.radioExportXS.Size = new System.Drawing.Size(189, 22);
			this.radioExportXS.TabIndex = 1;
			this.radioExportXS.TabStop = true;
			this.radioExportXS.Text = "Bridge X-Section Format";
			this.radioExportXS.UseVisualStyleBackColor = true;
			this.radioExportXS.CheckedChanged += new System.EventHandler(radioExportXS_CheckedChanged);
			this.checkBoxDescriptions.AutoSize = true;
			this.checkBoxDescriptions.Location = new System.Drawing.Point(28, 136);
			this.checkBoxDescriptions.Name = "checkBoxDescriptions";
			this.checkBoxDescriptions.Size = new System.Drawing.Size(148, 22);
			this.checkBoxDescriptions.TabIndex = 6;
			this.checkBoxDescriptions.Text = "Point Descriptions";
			this.checkBoxDescriptions.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(9f, 18f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(557, 611);
			base.Controls.Add(this.gboxXSExportType);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.buttonExportXSection);
			base.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			base.Name = "ExportXSection";
			this.Text = "X-Section Export Options";
			this.gboxXSExportOptions.ResumeLayout(false);
			this.gboxXSExportOptions.PerformLayout();
			this.gboxXSExportType.ResumeLayout(false);
			this.gboxXSExportType.PerformLayout();
			this.gboxSurveyExportFormat.ResumeLayout(false);
			this.gboxSurveyExportFormat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}

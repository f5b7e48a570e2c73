/*
 * Sets up the form's controls: the hydraulics combos and drawing panel, the Output result labels,
 * and the Scour tab; then the form's own properties and layout resumption.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;             // CultureInfo

using System.Runtime.InteropServices;   // DllImportAttribute
namespace Brease1
{
    public partial class FormGeneral : Form
    {
        /// <summary>
        /// Every control field used here must already be constructed, or the first event
        /// subscription throws NullReferenceException.
        /// </summary>
        private void InitializeComponentPart5()
        {

            this.XSHydraulicsCombo.SelectedIndexChanged += new System.EventHandler(this.XSHydraulicsCombo_SelectedIndexChanged);
            this.XSHydraulicsCombo.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.XSHydraulicsCombo.MouseHover += new System.EventHandler(this.XSHydraulicsCombo_MouseHover);
            // 
            // chartHydraulicsCombo
            // 
            this.chartHydraulicsCombo.FormattingEnabled = true;
            this.chartHydraulicsCombo.Location = new System.Drawing.Point(140, 18);
            this.chartHydraulicsCombo.Name = "chartHydraulicsCombo";
            this.chartHydraulicsCombo.Size = new System.Drawing.Size(185, 24);
            this.chartHydraulicsCombo.TabIndex = 0;
            this.chartHydraulicsCombo.SelectedIndexChanged += new System.EventHandler(this.chartHydraulicsCombo_SelectedIndexChanged);
            this.chartHydraulicsCombo.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.chartHydraulicsCombo.MouseHover += new System.EventHandler(this.chartHydraulicsCombo_MouseHover);
            // 
            // hydraulicsPanel
            // 
            this.hydraulicsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hydraulicsPanel.BackColor = System.Drawing.Color.White;
            this.hydraulicsPanel.Location = new System.Drawing.Point(363, 6);
            this.hydraulicsPanel.MaximumSize = new System.Drawing.Size(742, 390);
            this.hydraulicsPanel.MinimumSize = new System.Drawing.Size(742, 390);
            this.hydraulicsPanel.Name = "hydraulicsPanel";
            this.hydraulicsPanel.Size = new System.Drawing.Size(742, 390);
            this.hydraulicsPanel.TabIndex = 0;
            this.hydraulicsPanel.CursorChanged += new System.EventHandler(this.hydraulicsPanel_CursorChanged);
            this.hydraulicsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.hydraulicsPanel_Paint);
            this.hydraulicsPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.hydraulicsPanel_MouseDown);
            this.hydraulicsPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.hydraulicsPanel_MouseMove);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.criticalDepth);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.ss3);
            this.groupBox1.Controls.Add(this.ss2);
            this.groupBox1.Controls.Add(this.ss1);
            this.groupBox1.Controls.Add(this.hd3);
            this.groupBox1.Controls.Add(this.hd2);
            this.groupBox1.Controls.Add(this.hd1);
            this.groupBox1.Controls.Add(this.wp3);
            this.groupBox1.Controls.Add(this.wp2);
            this.groupBox1.Controls.Add(this.cm3);
            this.groupBox1.Controls.Add(this.cm2);
            this.groupBox1.Controls.Add(this.wp1);
            this.groupBox1.Controls.Add(this.fa3);
            this.groupBox1.Controls.Add(this.fa2);
            this.groupBox1.Controls.Add(this.av3);
            this.groupBox1.Controls.Add(this.cm1);
            this.groupBox1.Controls.Add(this.av2);
            this.groupBox1.Controls.Add(this.fr3);
            this.groupBox1.Controls.Add(this.fa1);
            this.groupBox1.Controls.Add(this.fr2);
            this.groupBox1.Controls.Add(this.av1);
            this.groupBox1.Controls.Add(this.fr1);
            this.groupBox1.Controls.Add(this.flowRateOutput);
            this.groupBox1.Controls.Add(this.maxVelocity);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.hydraulicRadius);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.froudeNumber);
            this.groupBox1.Controls.Add(this.topWidth);
            this.groupBox1.Controls.Add(this.wselOutput);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.maxFlowDepth);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(364, 427);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(742, 175);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Output";

            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(368, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(4, 172);
            this.panel1.TabIndex = 1;

            this.label18.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(548, 13);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(31, 13);
            this.label18.TabIndex = 0;
            this.label18.Text = "LOB";
            // 
            // criticalDepth
            // 
            this.criticalDepth.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.criticalDepth.AutoSize = true;
            this.criticalDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criticalDepth.Location = new System.Drawing.Point(232, 98);
            this.criticalDepth.Name = "criticalDepth";
            this.criticalDepth.Size = new System.Drawing.Size(20, 13);
            this.criticalDepth.TabIndex = 0;
            this.criticalDepth.Text = "cd";
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(32, 98);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Critical Depth";
            // 
            // ss3
            // 
            this.ss3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ss3.AutoSize = true;
            this.ss3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ss3.Location = new System.Drawing.Point(673, 155);
            this.ss3.Name = "ss3";
            this.ss3.Size = new System.Drawing.Size(26, 13);
            this.ss3.TabIndex = 0;
            this.ss3.Text = "ss3";
            // 
            // ss2
            // 
            this.ss2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ss2.AutoSize = true;
            this.ss2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ss2.Location = new System.Drawing.Point(610, 155);
            this.ss2.Name = "ss2";
            this.ss2.Size = new System.Drawing.Size(26, 13);
            this.ss2.TabIndex = 0;
            this.ss2.Text = "ss2";
            // 
            // ss1
            // 
            this.ss1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ss1.AutoSize = true;
            this.ss1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ss1.Location = new System.Drawing.Point(548, 155);
            this.ss1.Name = "ss1";
            this.ss1.Size = new System.Drawing.Size(26, 13);
            this.ss1.TabIndex = 0;
            this.ss1.Text = "ss1";
            // 
            // hd3
            // 
            this.hd3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.hd3.AutoSize = true;
            this.hd3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hd3.Location = new System.Drawing.Point(673, 136);
            this.hd3.Name = "hd3";
            this.hd3.Size = new System.Drawing.Size(28, 13);
            this.hd3.TabIndex = 0;
            this.hd3.Text = "hd3";
            // 
            // hd2
            // 
            this.hd2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.hd2.AutoSize = true;
            this.hd2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hd2.Location = new System.Drawing.Point(610, 136);
            this.hd2.Name = "hd2";
            this.hd2.Size = new System.Drawing.Size(28, 13);
            this.hd2.TabIndex = 0;
            this.hd2.Text = "hd2";
            // 
            // hd1
            // 
            this.hd1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.hd1.AutoSize = true;
            this.hd1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hd1.Location = new System.Drawing.Point(548, 136);
            this.hd1.Name = "hd1";
            this.hd1.Size = new System.Drawing.Size(28, 13);
            this.hd1.TabIndex = 0;
            this.hd1.Text = "hd1";
            // 
            // wp3
            // 
            this.wp3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.wp3.AutoSize = true;
            this.wp3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wp3.Location = new System.Drawing.Point(673, 98);
            this.wp3.Name = "wp3";
            this.wp3.Size = new System.Drawing.Size(30, 13);
            this.wp3.TabIndex = 0;
            this.wp3.Text = "wp3";
            // 
            // wp2
            // 
            this.wp2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.wp2.AutoSize = true;
            this.wp2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wp2.Location = new System.Drawing.Point(610, 98);
            this.wp2.Name = "wp2";
            this.wp2.Size = new System.Drawing.Size(30, 13);
            this.wp2.TabIndex = 0;
            this.wp2.Text = "wp2";
            // 
            // cm3
            // 
            this.cm3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cm3.AutoSize = true;
            this.cm3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cm3.Location = new System.Drawing.Point(673, 117);
            this.cm3.Name = "cm3";
            this.cm3.Size = new System.Drawing.Size(29, 13);
            this.cm3.TabIndex = 0;
            this.cm3.Text = "cm3";
            // 
            // cm2
            // 
            this.cm2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cm2.AutoSize = true;
            this.cm2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cm2.Location = new System.Drawing.Point(610, 117);
            this.cm2.Name = "cm2";
            this.cm2.Size = new System.Drawing.Size(29, 13);
            this.cm2.TabIndex = 0;
            this.cm2.Text = "cm2";
            // 
            // wp1
            // 
            this.wp1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.wp1.AutoSize = true;
            this.wp1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wp1.Location = new System.Drawing.Point(548, 98);
            this.wp1.Name = "wp1";
            this.wp1.Size = new System.Drawing.Size(30, 13);
            this.wp1.TabIndex = 0;
            this.wp1.Text = "wp1";
            // 
            // fa3
            // 
            this.fa3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fa3.AutoSize = true;
            this.fa3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fa3.Location = new System.Drawing.Point(673, 79);
            this.fa3.Name = "fa3";
            this.fa3.Size = new System.Drawing.Size(25, 13);
            this.fa3.TabIndex = 0;
            this.fa3.Text = "fa3";
            // 
            // fa2
            // 
            this.fa2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fa2.AutoSize = true;
            this.fa2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fa2.Location = new System.Drawing.Point(610, 79);
            this.fa2.Name = "fa2";
            this.fa2.Size = new System.Drawing.Size(25, 13);
            this.fa2.TabIndex = 0;
            this.fa2.Text = "fa2";
            // 
            // av3
            // 
            this.av3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.av3.AutoSize = true;
            this.av3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.av3.Location = new System.Drawing.Point(673, 60);
            this.av3.Name = "av3";
            this.av3.Size = new System.Drawing.Size(28, 13);
            this.av3.TabIndex = 0;
            this.av3.Text = "av3";
            // 
            // cm1
            // 
            this.cm1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cm1.AutoSize = true;
            this.cm1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cm1.Location = new System.Drawing.Point(548, 117);
            this.cm1.Name = "cm1";
            this.cm1.Size = new System.Drawing.Size(29, 13);
            this.cm1.TabIndex = 0;
            this.cm1.Text = "cm1";
            // 
            // av2
            // 
            this.av2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.av2.AutoSize = true;
            this.av2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.av2.Location = new System.Drawing.Point(610, 60);
            this.av2.Name = "av2";
            this.av2.Size = new System.Drawing.Size(28, 13);
            this.av2.TabIndex = 0;
            this.av2.Text = "av2";
            // 
            // fr3
            // 
            this.fr3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fr3.AutoSize = true;
            this.fr3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fr3.Location = new System.Drawing.Point(673, 41);
            this.fr3.Name = "fr3";
            this.fr3.Size = new System.Drawing.Size(22, 13);
            this.fr3.TabIndex = 0;
            this.fr3.Text = "fr3";
            // 
            // fa1
            // 
            this.fa1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fa1.AutoSize = true;
            this.fa1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fa1.Location = new System.Drawing.Point(548, 79);
            this.fa1.Name = "fa1";
            this.fa1.Size = new System.Drawing.Size(25, 13);
            this.fa1.TabIndex = 0;
            this.fa1.Text = "fa1";
            // 
            // fr2
            // 
            this.fr2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fr2.AutoSize = true;
            this.fr2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fr2.Location = new System.Drawing.Point(610, 41);
            this.fr2.Name = "fr2";
            this.fr2.Size = new System.Drawing.Size(22, 13);
            this.fr2.TabIndex = 0;
            this.fr2.Text = "fr2";
            // 
            // av1
            // 
            this.av1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.av1.AutoSize = true;
            this.av1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.av1.Location = new System.Drawing.Point(548, 60);
            this.av1.Name = "av1";
            this.av1.Size = new System.Drawing.Size(28, 13);
            this.av1.TabIndex = 0;
            this.av1.Text = "av1";
            // 
            // fr1
            // 
            this.fr1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fr1.AutoSize = true;
            this.fr1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fr1.Location = new System.Drawing.Point(548, 41);
            this.fr1.Name = "fr1";
            this.fr1.Size = new System.Drawing.Size(22, 13);
            this.fr1.TabIndex = 0;
            this.fr1.Text = "fr1";
            // 
            // flowRateOutput
            // 
            this.flowRateOutput.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.flowRateOutput.AutoSize = true;
            this.flowRateOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flowRateOutput.Location = new System.Drawing.Point(232, 22);
            this.flowRateOutput.Name = "flowRateOutput";
            this.flowRateOutput.Size = new System.Drawing.Size(19, 13);
            this.flowRateOutput.TabIndex = 0;
            this.flowRateOutput.Text = "tfr";
            // 
            // maxVelocity
            // 
            this.maxVelocity.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.maxVelocity.AutoSize = true;
            this.maxVelocity.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxVelocity.Location = new System.Drawing.Point(232, 60);
            this.maxVelocity.Name = "maxVelocity";
            this.maxVelocity.Size = new System.Drawing.Size(23, 13);
            this.maxVelocity.TabIndex = 0;
            this.maxVelocity.Text = "mv";
            // 
            // label16
            // 
            this.label16.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(594, 13);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(57, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Main Ch.";
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(402, 155);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(130, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Average Shear Stress";
            // 
            // hydraulicRadius
            // 
            this.hydraulicRadius.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.hydraulicRadius.AutoSize = true;
            this.hydraulicRadius.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hydraulicRadius.Location = new System.Drawing.Point(232, 155);
            this.hydraulicRadius.Name = "hydraulicRadius";
            this.hydraulicRadius.Size = new System.Drawing.Size(18, 13);
            this.hydraulicRadius.TabIndex = 0;
            this.hydraulicRadius.Text = "hr";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(32, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Maximum Velocity";
            // 
            // label15
            // 
            this.label15.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(673, 13);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "ROB";
            // 
            // froudeNumber
            // 
            this.froudeNumber.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.froudeNumber.AutoSize = true;
            this.froudeNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.froudeNumber.Location = new System.Drawing.Point(232, 136);
            this.froudeNumber.Name = "froudeNumber";
            this.froudeNumber.Size = new System.Drawing.Size(18, 13);
            this.froudeNumber.TabIndex = 0;
            this.froudeNumber.Text = "fn";
            // 
            // topWidth
            // 
            this.topWidth.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.topWidth.AutoSize = true;
            this.topWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.topWidth.Location = new System.Drawing.Point(232, 115);
            this.topWidth.Name = "topWidth";
            this.topWidth.Size = new System.Drawing.Size(20, 13);
            this.topWidth.TabIndex = 0;
            this.topWidth.Text = "tw";
            // 
            // wselOutput
            // 
            this.wselOutput.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.wselOutput.AutoSize = true;
            this.wselOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wselOutput.Location = new System.Drawing.Point(232, 41);
            this.wselOutput.Name = "wselOutput";
            this.wselOutput.Size = new System.Drawing.Size(32, 13);
            this.wselOutput.TabIndex = 0;
            this.wselOutput.Text = "wsel";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(402, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Flow Rate";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(402, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Average Velocity";
            // 
            // maxFlowDepth
            // 
            this.maxFlowDepth.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.maxFlowDepth.AutoSize = true;
            this.maxFlowDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxFlowDepth.Location = new System.Drawing.Point(232, 79);
            this.maxFlowDepth.Name = "maxFlowDepth";
            this.maxFlowDepth.Size = new System.Drawing.Size(27, 13);
            this.maxFlowDepth.TabIndex = 0;
            this.maxFlowDepth.Text = "mfd";
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(402, 79);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(63, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Flow Area";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(32, 155);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Hydraulic Radius";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(402, 98);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Wetted Perimeter";
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(402, 117);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(117, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Composite Manning";
            // 
            // label19
            // 
            this.label19.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(32, 22);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(94, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Total Flow Rate";
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(32, 41);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(40, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "WSEL";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(32, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Top Width";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(402, 136);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Hydraulic Depth";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(32, 136);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(92, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Froude Number";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(32, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Maximum Flow Depth";

            // 
            // tabScour
            // 
            this.tabScour.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.tabScour.Controls.Add(this.panel3);
            this.tabScour.Controls.Add(this.scourPanelMain);
            this.tabScour.Controls.Add(this.scourSolveBtn);
            this.tabScour.Controls.Add(this.groupBox3);
            this.tabScour.Location = new System.Drawing.Point(4, 28);
            this.tabScour.Name = "tabScour";
            this.tabScour.Size = new System.Drawing.Size(1113, 657);
            this.tabScour.TabIndex = 7;
            this.tabScour.Text = "Scour";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.label22);
            this.panel3.Controls.Add(this.label21);
            this.panel3.Controls.Add(this.label20);
            this.panel3.Controls.Add(this.hydCasesCombo);
            this.panel3.Controls.Add(this.xSectionCombo);
            this.panel3.Controls.Add(this.scourCaseCombo);
            this.panel3.Location = new System.Drawing.Point(12, 12);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(351, 142);
            this.panel3.TabIndex = 6;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.BackColor = System.Drawing.Color.White;
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(23, 20);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(87, 16);
            this.label22.TabIndex = 1;
            this.label22.Text = "Scour Case";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.White;
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(23, 61);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(113, 16);
            this.label21.TabIndex = 1;
            this.label21.Text = "Hydraulic Case";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.White;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(23, 106);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(73, 16);
            this.label20.TabIndex = 1;
            this.label20.Text = "X-Section";
            // 
            // hydCasesCombo
            // 
            this.hydCasesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hydCasesCombo.FormattingEnabled = true;
            this.hydCasesCombo.Location = new System.Drawing.Point(160, 58);
            this.hydCasesCombo.Name = "hydCasesCombo";
            this.hydCasesCombo.Size = new System.Drawing.Size(148, 24);
            this.hydCasesCombo.TabIndex = 0;
            this.hydCasesCombo.SelectedIndexChanged += new System.EventHandler(this.hydCasesCombo_SelectedIndexChanged);
            // 
            // xSectionCombo
            // 
            this.xSectionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.xSectionCombo.FormattingEnabled = true;
            this.xSectionCombo.Location = new System.Drawing.Point(160, 103);
            this.xSectionCombo.Name = "xSectionCombo";
            this.xSectionCombo.Size = new System.Drawing.Size(148, 24);
            this.xSectionCombo.TabIndex = 0;
            this.xSectionCombo.SelectedIndexChanged += new System.EventHandler(this.xSectionCombo_SelectedIndexChanged);
            // 
            // scourCaseCombo
            // 
            this.scourCaseCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scourCaseCombo.FormattingEnabled = true;
            this.scourCaseCombo.Location = new System.Drawing.Point(160, 17);
            this.scourCaseCombo.Name = "scourCaseCombo";
            this.scourCaseCombo.Size = new System.Drawing.Size(148, 24);
            this.scourCaseCombo.TabIndex = 0;
            this.scourCaseCombo.SelectedIndexChanged += new System.EventHandler(this.scourCaseCombo_SelectedIndexChanged);
            // 
            // scourPanelMain
            // 
            this.scourPanelMain.BackColor = System.Drawing.Color.White;
            this.scourPanelMain.Location = new System.Drawing.Point(12, 227);
            this.scourPanelMain.Name = "scourPanelMain";
            this.scourPanelMain.Size = new System.Drawing.Size(804, 378);
            this.scourPanelMain.TabIndex = 5;
            this.scourPanelMain.Paint += new System.Windows.Forms.PaintEventHandler(this.scourPanel_Paint);
            // 
            // scourSolveBtn
            // 
            this.scourSolveBtn.ForeColor = System.Drawing.Color.Black;
            this.scourSolveBtn.Location = new System.Drawing.Point(508, 160);
            this.scourSolveBtn.Name = "scourSolveBtn";
            this.scourSolveBtn.Size = new System.Drawing.Size(185, 55);
            this.scourSolveBtn.TabIndex = 4;
            this.scourSolveBtn.Text = "Solve";
            this.scourSolveBtn.UseVisualStyleBackColor = true;
            this.scourSolveBtn.Click += new System.EventHandler(this.scourSolveBtn_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.White;
            this.groupBox3.Controls.Add(this.localPierCheck);
            this.groupBox3.Controls.Add(this.contractionCheck);
            this.groupBox3.Controls.Add(this.abutmentCheck);
            this.groupBox3.Controls.Add(this.degradationCheck);
            this.groupBox3.Location = new System.Drawing.Point(384, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(432, 142);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Scour Analysis Options";
            // 
            // localPierCheck
            // 
            this.localPierCheck.AutoSize = true;
            this.localPierCheck.ForeColor = System.Drawing.Color.Black;
            this.localPierCheck.Location = new System.Drawing.Point(21, 110);
            this.localPierCheck.Name = "localPierCheck";
            this.localPierCheck.Size = new System.Drawing.Size(140, 20);
            this.localPierCheck.TabIndex = 0;
            this.localPierCheck.Text = "Local Pier Scour";
            this.localPierCheck.UseVisualStyleBackColor = true;
            // 
            // contractionCheck
            // 
            this.contractionCheck.AutoSize = true;
            this.contractionCheck.ForeColor = System.Drawing.Color.Black;
            this.contractionCheck.Location = new System.Drawing.Point(21, 84);
            this.contractionCheck.Name = "contractionCheck";
            this.contractionCheck.Size = new System.Drawing.Size(148, 20);
            this.contractionCheck.TabIndex = 0;
            this.contractionCheck.Text = "Contraction Scour";
            this.contractionCheck.UseVisualStyleBackColor = true;
            // 
            // abutmentCheck
            // 
            this.abutmentCheck.AutoSize = true;
            this.abutmentCheck.ForeColor = System.Drawing.Color.Black;
            this.abutmentCheck.Location = new System.Drawing.Point(21, 58);
            this.abutmentCheck.Name = "abutmentCheck";
            this.abutmentCheck.Size = new System.Drawing.Size(134, 20);
            this.abutmentCheck.TabIndex = 0;
            this.abutmentCheck.Text = "Abutment Scour";
            this.abutmentCheck.UseVisualStyleBackColor = true;
            // 
            // degradationCheck
            // 
            this.degradationCheck.AutoSize = true;
            this.degradationCheck.ForeColor = System.Drawing.Color.Black;
            this.degradationCheck.Location = new System.Drawing.Point(21, 32);
            this.degradationCheck.Name = "degradationCheck";
            this.degradationCheck.Size = new System.Drawing.Size(175, 20);
            this.degradationCheck.TabIndex = 0;
            this.degradationCheck.Text = "Degradation Analysis";
            this.degradationCheck.UseVisualStyleBackColor = true;
            // 
            // tbConstVertElev
            // 
            this.tbConstVertElev.Location = new System.Drawing.Point(0, 0);
            this.tbConstVertElev.Name = "tbConstVertElev";
            this.tbConstVertElev.Size = new System.Drawing.Size(100, 20);
            this.tbConstVertElev.TabIndex = 0;
            // 
            // timerAutoSave
            // 
            this.timerAutoSave.Tick += new System.EventHandler(this.timerAutoSave_Tick_1);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // FormGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(1121, 742);
            this.Controls.Add(this.tabGeneralForm);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.HelpButton = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGeneral";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "+";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormGeneral_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormGeneral_FormClosed);
            this.Load += new System.EventHandler(this.FormGeneral_Load_1);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuVariableStructuralDepth.ResumeLayout(false);
            this.contextMenuXSData.ResumeLayout(false);
            this.contextMenuBridgeItems.ResumeLayout(false);
            this.gboxXSCollectionInfo.ResumeLayout(false);
            this.gboxXSCollectionInfo.PerformLayout();
            this.gboxXSType.ResumeLayout(false);
            this.gboxXSType.PerformLayout();
            this.gboxXSInput.ResumeLayout(false);
            this.gboxXSInput.PerformLayout();
            this.gboxSide.ResumeLayout(false);
            this.gboxSide.PerformLayout();
            this.gboxUnitSystem.ResumeLayout(false);
            this.gboxUnitSystem.PerformLayout();
            this.tabGeneralForm.ResumeLayout(false);
            this.tabProjectInfo.ResumeLayout(false);
            this.gBoxUserInfo.ResumeLayout(false);
            this.gBoxUserInfo.PerformLayout();
            this.gboxBridgeInfo.ResumeLayout(false);
            this.gboxBridgeInfo.PerformLayout();
            this.tabVerticalAlignment.ResumeLayout(false);
            this.pnlAlignment.ResumeLayout(false);
            this.contextVCMenuStrip.ResumeLayout(false);
            this.gboxBVC.ResumeLayout(false);
            this.gboxBVC.PerformLayout();
            this.gboxEVC.ResumeLayout(false);
            this.gboxEVC.PerformLayout();
            this.gboxConstantGrade.ResumeLayout(false);
            this.gboxConstantGrade.PerformLayout();
            this.gboxLevel.ResumeLayout(false);
            this.gboxLevel.PerformLayout();
            this.gboxVerticalAlignment.ResumeLayout(false);
            this.gboxVerticalAlignment.PerformLayout();
            this.tabCrossSlope.ResumeLayout(false);
            this.tabCrossSlope.PerformLayout();
            this.gboxConstantCrossSlope.ResumeLayout(false);
            this.gboxConstantCrossSlope.PerformLayout();
            this.contextVCSMenuStrip.ResumeLayout(false);
            this.gboxVaryingCrossSlope.ResumeLayout(false);
            this.gboxVaryingCrossSlope.PerformLayout();
            this.gboxCloseSlopeType.ResumeLayout(false);
            this.tabSuperstructure.ResumeLayout(false);
            this.gboxVariableDepthValues.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picVariableDepth)).EndInit();
            this.gboxVariableDepthNumber.ResumeLayout(false);
            this.gboxTypeStructuralDepth.ResumeLayout(false);
            this.gboxTypeStructuralDepth.PerformLayout();
            this.gboxVariableDepthPicture.ResumeLayout(false);
            this.gboxVariableDepthPicture.PerformLayout();
            this.gbBoxVaryDepthSide.ResumeLayout(false);
            this.tabSubstructure.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.gboxFoundationType.ResumeLayout(false);
            this.gboxColumn.ResumeLayout(false);
            this.gboxColumn.PerformLayout();
            this.gboxFooting.ResumeLayout(false);
            this.gboxFooting.PerformLayout();
            this.gboxPiles.ResumeLayout(false);
            this.gboxPiles.PerformLayout();
            this.gboxSubstructureData.ResumeLayout(false);
            this.gboxSubstructureData.PerformLayout();
            this.gboxSubNameType.ResumeLayout(false);
            this.gboxSubNameType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSummaryBridgeItems)).EndInit();
            this.tabCrossSection.ResumeLayout(false);
            this.tabHydraulics.ResumeLayout(false);
            this.tabHydraulics.PerformLayout();
            this.solveGroupBox.ResumeLayout(false);
            this.solveGroupBox.PerformLayout();
            this.manGroupBox.ResumeLayout(false);
            this.manGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xsSlices)).EndInit();
            this.caseGroupBox.ResumeLayout(false);
            this.caseGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabScour.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

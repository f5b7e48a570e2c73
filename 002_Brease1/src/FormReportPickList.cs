/*
 * A dialog that lets the user choose which report sections, charts, hydraulic cases and scour
 * cases to include. The constructor stores the caller's lists, builds the designer controls and
 * ticks every section box. It then fills three checked list boxes from the name lists, with every
 * item checked. Select All and Select None switch every section checkbox in panel1 and every list
 * item on or off. Select All then unticks Hydraulics or Scour when the FormGeneral holds no
 * matching data, and unticking either of those unchecks and disables its list. The public
 * checkboxes and list boxes hold the choice when Write Report (OK) or Cancel closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brease1
{
    public class FormReportPickList : Form
    {
        /// <summary>
        /// Chart objects and their display names as passed in. Only the name lists are read in this
        /// class, to fill the list boxes.
        /// </summary>
        public List<Chart> pickCharts;
        public List<string> pickChartNames;

        public List<Chart> pickCases;
        public List<string> pickCasesNames;
        /// <summary>
        /// Read only by SelectDefaultOptions, to see whether scour models and cList entries exist.
        /// </summary>
        private FormGeneral _formGeneral;

        public List<Chart> pickScourCases;
        public List<string> pickScourNames;
        private Label label1;
        private Button btn_WriteReport;
        private Button btn_Cancel;
        private Button btn_SelectAll;
        private Button btn_SelectNone;
        public CheckBox cbx_VerticalAlign;
        public CheckBox cbx_ProjectInfo;
        public CheckBox cbx_XSections;
        public CheckBox cbx_Substructure;
        public CheckBox cbx_Superstructure;
        public CheckBox cbx_CrossSlope;
        private Panel panel1;
        private Label label2;
        public Panel panel2;
        public CheckBox cbx_Hydraulics;
        private Label label3;
        public Panel hydraulicCasePanel;
        private Label label4;
        public Panel scourCasePanel;
        public CheckBox cbx_Scour;

        /// <summary>
        /// Created at field initialisation, so they already exist when InitializeComponent wires
        /// the Hydraulics and Scour handlers that touch them. The constructor configures them and
        /// places them in their panels.
        /// </summary>
        public OverriddenCheckedListBox ChartListBox = new OverriddenCheckedListBox();
        public OverriddenCheckedListBox CasesListBox = new OverriddenCheckedListBox();
        public OverriddenCheckedListBox ScourListBox = new OverriddenCheckedListBox();
        private IContainer components = null;


        public FormReportPickList(List<Chart> charts, List<string> chartNames, List<Chart> cases,
            List<string> caseNames, List<Chart> scourCases, List<string> scourCaseNames, FormGeneral formGeneral)
        {
            _formGeneral = formGeneral;
            pickCharts = charts;
            pickChartNames = chartNames;
            pickCases = cases;
            pickCasesNames = caseNames;
            pickScourCases = scourCases;
            pickScourNames = scourCaseNames;
            InitializeComponent();
            // Runs before the lists are filled, so its list loops find no items here and the
            // Create methods check their own items. Ticking Hydraulics and Scour fires their
            // handlers, which enable the case lists before SelectDefaultOptions may untick them
            // again.
            SetAllCheckboxesTrue();
            CreateListOfCharts();
            CreateListOfCases();
            CreateListOfScourCases();


            // 
            // checkedListBoxControl
            //
            ChartListBox.BackColor = Color.WhiteSmoke;
            // Each list box docks to fill its panel, so docking overrides the Size and Location
            // set here. ItemHeight goes through the property overridden in
            // OverriddenCheckedListBox.
            ChartListBox.FormattingEnabled = true;
            ChartListBox.Margin = new Padding(3, 10, 3, 3);
            ChartListBox.Name = "ChartListBox";
            ChartListBox.Size = new Size(191, 157);
            ChartListBox.TabIndex = 7;
            ChartListBox.Dock = DockStyle.Fill;
            ChartListBox.ItemHeight = 40;
            panel2.Controls.Add(ChartListBox);
            ChartListBox.Location = new Point(100, 100);



            CasesListBox.BackColor = Color.WhiteSmoke;
            CasesListBox.FormattingEnabled = true;
            CasesListBox.Margin = new Padding(3, 10, 3, 3);
            CasesListBox.Name = "CaseListBox";
            CasesListBox.Size = new Size(191, 157);
            CasesListBox.TabIndex = 7;
            CasesListBox.Dock = DockStyle.Fill;
            CasesListBox.ItemHeight = 40;
            hydraulicCasePanel.Controls.Add(CasesListBox);
            CasesListBox.Location = new Point(100, 100);


            ScourListBox.BackColor = Color.WhiteSmoke;
            ScourListBox.FormattingEnabled = true;
            ScourListBox.Margin = new Padding(3, 10, 3, 3);
            ScourListBox.Name = "CaseListBox";
            ScourListBox.Size = new Size(191, 157);
            ScourListBox.TabIndex = 7;
            ScourListBox.Dock = DockStyle.Fill;
            ScourListBox.ItemHeight = 40;
            scourCasePanel.Controls.Add(ScourListBox);
            ScourListBox.Location = new Point(100, 100);
        }

        /// <summary>
        /// Special case if "All Cross-Sections" with no chart names
        /// </summary>
        private void CreateListOfCharts()
        {
            // With no names the box gets one "All X-Sections" entry, so the chart list is never
            // empty. With names ["A", "B"], items A and B are added at indexes 0 and 1 and both
            // are checked. The running index matches each item's position because the box starts
            // empty.
            var listOfNames = new List<string>();
            if (pickChartNames.Count == 0)
            {
                listOfNames.Add("All X-Sections");
            }
            else
            {
                for (int i = 0; i < pickChartNames.Count; i++)
                {
                    listOfNames.Add(pickChartNames[i]);
                }
            }

            int index = 0;
            foreach (var singleName in listOfNames)
            {
                ChartListBox.Items.Add(singleName);
                ChartListBox.SetItemChecked(index, true);
                index++;
            }
        }

        /// <summary>
        /// Unlike the chart list, an empty name list leaves this box empty.
        /// </summary>
        private void CreateListOfCases()
        {
            var listOfNames = new List<string>();
            for (int i = 0; i < pickCasesNames.Count; i++)
            {
                listOfNames.Add(pickCasesNames[i]);
            }

            int index = 0;
            foreach (var singleName in listOfNames)
            {
                CasesListBox.Items.Add(singleName);
                CasesListBox.SetItemChecked(index, true);
                index++;
            }
        }

        private void CreateListOfScourCases()
        {
            var listOfNames = new List<string>();
            for (int i = 0; i < pickScourNames.Count; i++)
            {
                listOfNames.Add(pickScourNames[i]);
            }

            var index = 0;
            foreach (var singleName in listOfNames)
            {
                ScourListBox.Items.Add(singleName);
                ScourListBox.SetItemChecked(index, true);
                index++;
            }
        }

        /// <summary>
        /// Runs the same routine as construction, so the Hydraulics and Scour defaults are applied
        /// again after everything is ticked.
        /// </summary>
        private void btn_SelectAll_Click(object sender, EventArgs e)
        {
            SetAllCheckboxesTrue();
        }

        /// <summary>
        /// Only direct CheckBox children of panel1 are ticked. The list boxes sit inside nested
        /// panels and are handled by the loops below. SelectDefaultOptions runs last so it can
        /// override the two data-dependent boxes.
        /// </summary>
        private void SetAllCheckboxesTrue()
        {
            foreach (Control c in panel1.Controls)
            {
                if (c is CheckBox)
                {
                    CheckBox checkBox = (CheckBox) c;
                    checkBox.Checked = true;
                }
            }


            // With zero items Count - 1 is -1, so the loop body never runs.
            for (int index = 0; index <= (ChartListBox.Items.Count - 1); index++)
            {
                ChartListBox.SetItemCheckState(index, CheckState.Checked);
            }

            for (int index = 0; index <= (CasesListBox.Items.Count - 1); index++)
            {
                CasesListBox.SetItemCheckState(index, CheckState.Checked);
            }

            for (int index = 0; index <= (ScourListBox.Items.Count - 1); index++)
            {
                ScourListBox.SetItemCheckState(index, CheckState.Checked);
            }

            SelectDefaultOptions();
        }

        /// <summary>
        /// Unticking Hydraulics and Scour also fires their handlers, which disable those two lists.
        /// The chart list stays enabled but unchecked.
        /// </summary>
        private void btn_SelectNone_Click(object sender, EventArgs e)
        {
            foreach (Control c in panel1.Controls)
            {
                if (c is CheckBox)
                {
                    CheckBox checkBox = (CheckBox) c;
                    checkBox.Checked = false;
                }
            }

            for (int index = 0; index <= (ChartListBox.Items.Count - 1); index++)
            {
                ChartListBox.SetItemCheckState(index, CheckState.Unchecked);
            }

            for (int index = 0; index <= (CasesListBox.Items.Count - 1); index++)
            {
                CasesListBox.SetItemCheckState(index, CheckState.Unchecked);
            }

            for (int index = 0; index <= (ScourListBox.Items.Count - 1); index++)
            {
                ScourListBox.SetItemCheckState(index, CheckState.Unchecked);
            }
        }

        /// <summary>
        /// Unticking clears every case and disables the list. Ticking only re-enables it and leaves
        /// its items as they are.
        /// </summary>
        private void cbx_Hydraulics_CheckedChanged(object sender, EventArgs e)
        {
            var selectBox = sender as CheckBox;
            if (selectBox.Checked == false)
            {
                for (int index = 0; index <= (CasesListBox.Items.Count - 1); index++)
                {
                    CasesListBox.SetItemCheckState(index, CheckState.Unchecked);
                }
            }

            CasesListBox.Enabled = selectBox.Checked;
        }

        private void cbx_Scour_CheckedChanged(object sender, EventArgs e)
        {
            var selectBox = sender as CheckBox;
            if (selectBox.Checked == false)
            {
                for (int index = 0; index <= (ScourListBox.Items.Count - 1); index++)
                {
                    ScourListBox.SetItemCheckState(index, CheckState.Unchecked);
                }
            }

            ScourListBox.Enabled = selectBox.Checked;
        }

        /// <summary>
        /// A null or empty list unticks the matching box, which fires its handler to clear and
        /// disable that case list. Otherwise the box keeps the state set just before. Called only
        /// from SetAllCheckboxesTrue.
        /// </summary>
        private void SelectDefaultOptions()
        {
            if(_formGeneral.Scour.ScourModelList == null || _formGeneral.Scour.ScourModelList.Count == 0) cbx_Scour.Checked = false;
            if(_formGeneral.cList == null || _formGeneral.cList.Count == 0) cbx_Hydraulics.Checked = false;
        }

        /// <summary>
        /// Disposes the designer container when disposing managed resources, then lets the base
        /// form release its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout. It hooks Click on Select All and Select None, and CheckedChanged on
        /// Hydraulics and Scour. The DialogResult values on Write Report and Cancel close a modal
        /// showing of the form with OK or Cancel without any click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbx_XSections = new System.Windows.Forms.CheckBox();
            this.cbx_Substructure = new System.Windows.Forms.CheckBox();
            this.cbx_Superstructure = new System.Windows.Forms.CheckBox();
            this.cbx_CrossSlope = new System.Windows.Forms.CheckBox();
            this.cbx_VerticalAlign = new System.Windows.Forms.CheckBox();
            this.cbx_ProjectInfo = new System.Windows.Forms.CheckBox();
            this.btn_WriteReport = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_SelectAll = new System.Windows.Forms.Button();
            this.btn_SelectNone = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.scourCasePanel = new System.Windows.Forms.Panel();
            this.hydraulicCasePanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbx_Scour = new System.Windows.Forms.CheckBox();
            this.cbx_Hydraulics = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 19);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(343, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Choose which Items you would like to include in the Report";
            // 
            // cbx_XSections
            // 
            this.cbx_XSections.AutoSize = true;
            this.cbx_XSections.Location = new System.Drawing.Point(24, 301);
            this.cbx_XSections.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_XSections.Name = "cbx_XSections";
            this.cbx_XSections.Size = new System.Drawing.Size(96, 17);
            this.cbx_XSections.TabIndex = 5;
            this.cbx_XSections.Text = "Cross-Sections";
            this.cbx_XSections.UseVisualStyleBackColor = true;
            // 
            // cbx_Substructure
            // 
            this.cbx_Substructure.AutoSize = true;
            this.cbx_Substructure.Location = new System.Drawing.Point(24, 252);
            this.cbx_Substructure.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_Substructure.Name = "cbx_Substructure";
            this.cbx_Substructure.Size = new System.Drawing.Size(86, 17);
            this.cbx_Substructure.TabIndex = 4;
            this.cbx_Substructure.Text = "Substructure";
            this.cbx_Substructure.UseVisualStyleBackColor = true;
            // 
            // cbx_Superstructure
            // 
            this.cbx_Superstructure.AutoSize = true;
            this.cbx_Superstructure.Location = new System.Drawing.Point(24, 203);
            this.cbx_Superstructure.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_Superstructure.Name = "cbx_Superstructure";
            this.cbx_Superstructure.Size = new System.Drawing.Size(95, 17);
            this.cbx_Superstructure.TabIndex = 3;
            this.cbx_Superstructure.Text = "Superstructure";
            this.cbx_Superstructure.UseVisualStyleBackColor = true;
            // 
            // cbx_CrossSlope
            // 
            this.cbx_CrossSlope.AutoSize = true;
            this.cbx_CrossSlope.Location = new System.Drawing.Point(24, 157);
            this.cbx_CrossSlope.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_CrossSlope.Name = "cbx_CrossSlope";
            this.cbx_CrossSlope.Size = new System.Drawing.Size(82, 17);
            this.cbx_CrossSlope.TabIndex = 2;
            this.cbx_CrossSlope.Text = "Cross Slope";
            this.cbx_CrossSlope.UseVisualStyleBackColor = true;
            // 
            // cbx_VerticalAlign
            // 
            this.cbx_VerticalAlign.AutoSize = true;
            this.cbx_VerticalAlign.Location = new System.Drawing.Point(24, 112);
            this.cbx_VerticalAlign.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_VerticalAlign.Name = "cbx_VerticalAlign";
            this.cbx_VerticalAlign.Size = new System.Drawing.Size(110, 17);
            this.cbx_VerticalAlign.TabIndex = 1;
            this.cbx_VerticalAlign.Text = "Vertical Alignment";
            this.cbx_VerticalAlign.UseVisualStyleBackColor = true;
            // 
            // cbx_ProjectInfo
            // 
            this.cbx_ProjectInfo.AutoSize = true;
            this.cbx_ProjectInfo.Location = new System.Drawing.Point(24, 66);
            this.cbx_ProjectInfo.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_ProjectInfo.Name = "cbx_ProjectInfo";
            this.cbx_ProjectInfo.Size = new System.Drawing.Size(114, 17);
            this.cbx_ProjectInfo.TabIndex = 0;
            this.cbx_ProjectInfo.Text = "Project Information";
            this.cbx_ProjectInfo.UseVisualStyleBackColor = true;
            // 
            // btn_WriteReport
            // 
            this.btn_WriteReport.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_WriteReport.Location = new System.Drawing.Point(35, 508);
            this.btn_WriteReport.Margin = new System.Windows.Forms.Padding(2);
            this.btn_WriteReport.Name = "btn_WriteReport";
            this.btn_WriteReport.Size = new System.Drawing.Size(100, 33);
            this.btn_WriteReport.TabIndex = 4;
            this.btn_WriteReport.Text = "Write Report";
            this.btn_WriteReport.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(232, 508);
            this.btn_Cancel.Margin = new System.Windows.Forms.Padding(2);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 33);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_SelectAll
            // 
            this.btn_SelectAll.Location = new System.Drawing.Point(24, 15);
            this.btn_SelectAll.Margin = new System.Windows.Forms.Padding(2);
            this.btn_SelectAll.Name = "btn_SelectAll";
            this.btn_SelectAll.Size = new System.Drawing.Size(116, 21);
            this.btn_SelectAll.TabIndex = 0;
            this.btn_SelectAll.Text = "Select All";
            this.btn_SelectAll.UseVisualStyleBackColor = true;
            this.btn_SelectAll.Click += new System.EventHandler(this.btn_SelectAll_Click);
            // 
            // btn_SelectNone
            // 
            this.btn_SelectNone.Location = new System.Drawing.Point(204, 15);
            this.btn_SelectNone.Margin = new System.Windows.Forms.Padding(2);
            this.btn_SelectNone.Name = "btn_SelectNone";
            this.btn_SelectNone.Size = new System.Drawing.Size(116, 21);
            this.btn_SelectNone.TabIndex = 1;
            this.btn_SelectNone.Text = "Select None";
            this.btn_SelectNone.UseVisualStyleBackColor = true;
            this.btn_SelectNone.Click += new System.EventHandler(this.btn_SelectNone_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.scourCasePanel);
            this.panel1.Controls.Add(this.hydraulicCasePanel);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.cbx_Scour);
            this.panel1.Controls.Add(this.cbx_Hydraulics);
            this.panel1.Controls.Add(this.cbx_XSections);
            this.panel1.Controls.Add(this.cbx_Substructure);
            this.panel1.Controls.Add(this.btn_SelectNone);
            this.panel1.Controls.Add(this.cbx_Superstructure);
            this.panel1.Controls.Add(this.cbx_CrossSlope);
            this.panel1.Controls.Add(this.btn_SelectAll);
            this.panel1.Controls.Add(this.cbx_VerticalAlign);
            this.panel1.Controls.Add(this.cbx_ProjectInfo);
            this.panel1.Location = new System.Drawing.Point(11, 53);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(341, 428);
            this.panel1.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(229, 305);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Scour Cases";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(218, 175);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Hydraulic Cases";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(242, 51);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Charts";
            // 
            // scourCasePanel
            // 
            this.scourCasePanel.AutoScroll = true;
            this.scourCasePanel.BackColor = System.Drawing.SystemColors.Control;
            this.scourCasePanel.Location = new System.Drawing.Point(202, 321);
            this.scourCasePanel.Margin = new System.Windows.Forms.Padding(2);
            this.scourCasePanel.Name = "scourCasePanel";
            this.scourCasePanel.Size = new System.Drawing.Size(118, 97);
            this.scourCasePanel.TabIndex = 6;
            // 
            // hydraulicCasePanel
            // 
            this.hydraulicCasePanel.AutoScroll = true;
            this.hydraulicCasePanel.BackColor = System.Drawing.SystemColors.Control;
            this.hydraulicCasePanel.Location = new System.Drawing.Point(202, 190);
            this.hydraulicCasePanel.Margin = new System.Windows.Forms.Padding(2);
            this.hydraulicCasePanel.Name = "hydraulicCasePanel";
            this.hydraulicCasePanel.Size = new System.Drawing.Size(118, 97);
            this.hydraulicCasePanel.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Location = new System.Drawing.Point(202, 66);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(118, 97);
            this.panel2.TabIndex = 6;
            // 
            // cbx_Scour
            // 
            this.cbx_Scour.AutoSize = true;
            this.cbx_Scour.Location = new System.Drawing.Point(24, 401);
            this.cbx_Scour.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_Scour.Name = "cbx_Scour";
            this.cbx_Scour.Size = new System.Drawing.Size(54, 17);
            this.cbx_Scour.TabIndex = 5;
            this.cbx_Scour.Text = "Scour";
            this.cbx_Scour.UseVisualStyleBackColor = true;
            this.cbx_Scour.CheckedChanged += new System.EventHandler(this.cbx_Scour_CheckedChanged);
            // 
            // cbx_Hydraulics
            // 
            this.cbx_Hydraulics.AutoSize = true;
            this.cbx_Hydraulics.Location = new System.Drawing.Point(24, 353);
            this.cbx_Hydraulics.Margin = new System.Windows.Forms.Padding(2);
            this.cbx_Hydraulics.Name = "cbx_Hydraulics";
            this.cbx_Hydraulics.Size = new System.Drawing.Size(75, 17);
            this.cbx_Hydraulics.TabIndex = 5;
            this.cbx_Hydraulics.Text = "Hydraulics";
            this.cbx_Hydraulics.UseVisualStyleBackColor = true;
            this.cbx_Hydraulics.CheckedChanged += new System.EventHandler(this.cbx_Hydraulics_CheckedChanged);
            // 
            // FormReportPickList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 552);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_WriteReport);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormReportPickList";
            this.Text = "FormReportPickList";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The auto-property replaces the base ItemHeight, so the getter returns whatever was last
        /// assigned (40 in the constructor) rather than the base value.
        /// </summary>
        public class OverriddenCheckedListBox : CheckedListBox
        {
            public override int ItemHeight { get; set; }
        }
    }
}

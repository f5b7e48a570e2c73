/*
 * Shows the annotations of a Chart in an editable grid, one row per entry of Chart.AnnotationList
 * in list order, and writes edits to Size and Attribute back into that same list. The code matches
 * grid row i to list entry i, so sorting is turned off, rows are deleted from grid and list
 * together, and the chart is refreshed after each save or delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brease1
{
    public class AnnotationForm : Form
    {
        public Chart Chart;

        private Button btnSave;
        private Button btnClose;
        private DataGridView dataGridAnnotations;
        private DataGridViewTextBoxColumn aNumber;
        private DataGridViewTextBoxColumn aType;
        private DataGridViewTextBoxColumn aBegSta;
        private DataGridViewTextBoxColumn aBegEl;
        private DataGridViewTextBoxColumn aEndSta;
        private DataGridViewTextBoxColumn aEndEl;
        private DataGridViewTextBoxColumn aSize;
        private DataGridViewTextBoxColumn aAttribute;
        private Button btnDeleteAnnotation;

        private IContainer components = null;

        public AnnotationForm(Chart chart)
        {
            this.Chart = chart;
            InitializeComponent();
            // Sorting is turned off because saving and deleting match grid row i to
            // AnnotationList[i]; a sorted grid would send edits and deletions to the wrong
            // annotations.
            foreach (DataGridViewColumn column in dataGridAnnotations.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            LoadAnnotationTable();
        }

        private void LoadAnnotationTable()
        {
            dataGridAnnotations.Rows.Clear();
            int i = 1;
            foreach (Chart.Annotation annotation in Chart.AnnotationList)
            {
                // Cell order must follow the column order set in InitializeComponent, because
                // saving reads Size from column 6 and Attribute from column 7; stations are
                // rounded to two decimals for display only and are never read back.
                dataGridAnnotations.Rows.Add(new object[]
                {
                    i,
                    annotation.Type,
                    Math.Round(annotation.BegSta, 2), 
                    annotation.BegElev, 
                    Math.Round(annotation.EndSta, 2), 
                    annotation.EndElev,
                    annotation.Size,
                    annotation.Attribute
                    
                });
                i++;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveModifiedAnnotationList();
            Chart.Refresh();
        }

        private void SaveModifiedAnnotationList()
        {
            // This is the chart's own list, not a copy, so the assignments below change the
            // annotations directly.
            List<Chart.Annotation> _modifiedAnnotationList = Chart.AnnotationList;

            // RowCount - 1 leaves out the grid's trailing new-entry row; with 3 annotations the
            // grid has 4 rows and i runs from 0 to 2.
            for (int i = 0; i < Math.Min(_modifiedAnnotationList.Count, dataGridAnnotations.RowCount - 1); i++)
            {
                double size;
                object sizeValue = dataGridAnnotations[6, i].Value;
                // A Size cell that is empty or not a number leaves the stored Size unchanged.
                if (sizeValue != null && double.TryParse(sizeValue.ToString(), out size))
                {
                    _modifiedAnnotationList[i].Size = size;
                }
                _modifiedAnnotationList[i].Attribute = (string)dataGridAnnotations[7, i].Value;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnDeleteAnnotation_Click(object sender, EventArgs e)
        {
            if (dataGridAnnotations.SelectedRows.Count > 0)
            {
                int selectedRowIndex = dataGridAnnotations.SelectedRows[0].Index;
                // The first row and the new-entry row are never deleted.
                if (selectedRowIndex == 0 || dataGridAnnotations.SelectedRows[0].IsNewRow)
                {
                    return;
                }
                // Removing the same index from both grid and list keeps them aligned for later
                // saves.
                dataGridAnnotations.Rows.RemoveAt(selectedRowIndex);
                Chart.AnnotationList.RemoveAt(selectedRowIndex);
                Chart.Refresh();
                dataGridAnnotations.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.dataGridAnnotations = new DataGridView();
            this.aNumber = new DataGridViewTextBoxColumn();
            this.aType = new DataGridViewTextBoxColumn();
            this.aBegSta = new DataGridViewTextBoxColumn();
            this.aBegEl = new DataGridViewTextBoxColumn();
            this.aEndSta = new DataGridViewTextBoxColumn();
            this.aEndEl = new DataGridViewTextBoxColumn();
            this.aSize = new DataGridViewTextBoxColumn();
            this.aAttribute = new DataGridViewTextBoxColumn();
            this.btnDeleteAnnotation = new Button();
            ((ISupportInitialize)(this.dataGridAnnotations)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom;
            this.btnSave.Location = new Point(381, 415);
            this.btnSave.Margin = new Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(111, 27);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save Changes";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom;
            this.btnClose.Location = new Point(507, 415);
            this.btnClose.Margin = new Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(111, 27);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // dataGridAnnotations
            // 
            this.dataGridAnnotations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridAnnotations.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridAnnotations.BackgroundColor = Color.White;
            this.dataGridAnnotations.BorderStyle = BorderStyle.None;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridAnnotations.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridAnnotations.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridAnnotations.Columns.AddRange(new DataGridViewColumn[] {
                this.aNumber,
                this.aType,
                this.aBegSta,
                this.aBegEl,
                this.aEndSta,
                this.aEndEl,
                this.aSize,
                this.aAttribute});
            this.dataGridAnnotations.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridAnnotations.Location = new Point(11, 11);
            this.dataGridAnnotations.Margin = new Padding(2);
            this.dataGridAnnotations.Name = "dataGridAnnotations";
            this.dataGridAnnotations.RowTemplate.Height = 24;
            this.dataGridAnnotations.Size = new Size(846, 400);
            this.dataGridAnnotations.TabIndex = 3;
            // 
            // aNumber
            // 
            this.aNumber.HeaderText = "No.";
            this.aNumber.Name = "aNumber";
            // 
            // aType
            // 
            this.aType.HeaderText = "Type";
            this.aType.Name = "aType";
            // 
            // aBegSta
            // 
            this.aBegSta.HeaderText = "Beg. Sta.";
            this.aBegSta.Name = "aBegSta";
            // 
            // aBegEl
            // 
            this.aBegEl.HeaderText = "Beg. El.";
            this.aBegEl.Name = "aBegEl";
            // 
            // aEndSta
            // 
            this.aEndSta.HeaderText = "End Sta.";
            this.aEndSta.Name = "aEndSta";
            // 
            // aEndEl
            // 
            this.aEndEl.HeaderText = "End El.";
            this.aEndEl.Name = "aEndEl";
            // 
            // aSize
            // 
            this.aSize.HeaderText = "Size";
            this.aSize.Name = "aSize";
            // 
            // aAttribute
            // 
            this.aAttribute.HeaderText = "Attribute";
            this.aAttribute.Name = "aAttribute";
            // 
            // btnDeleteAnnotation
            // 
            this.btnDeleteAnnotation.Anchor = AnchorStyles.Bottom;
            this.btnDeleteAnnotation.Location = new Point(260, 415);
            this.btnDeleteAnnotation.Margin = new Padding(2);
            this.btnDeleteAnnotation.Name = "btnDeleteAnnotation";
            this.btnDeleteAnnotation.Size = new Size(111, 27);
            this.btnDeleteAnnotation.TabIndex = 0;
            this.btnDeleteAnnotation.Text = "Delete Selected Item";
            this.btnDeleteAnnotation.UseVisualStyleBackColor = true;
            this.btnDeleteAnnotation.Click += new EventHandler(this.btnDeleteAnnotation_Click);
            // 
            // AnnotationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(871, 453);
            this.Controls.Add(this.btnDeleteAnnotation);
            this.Controls.Add(this.dataGridAnnotations);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Margin = new Padding(2);
            this.Name = "AnnotationForm";
            this.Text = "AnnotationForm";
            ((ISupportInitialize)(this.dataGridAnnotations)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brease1
{
    partial class FormLOTB
    {
        private System.Windows.Forms.GroupBox grpLOTB;
        private System.Windows.Forms.DataGridView gridLayers;
        private System.Windows.Forms.Label lblStation;
        private System.Windows.Forms.Panel panelPreview;

        private System.Windows.Forms.TextBox txtLotbDescription;
        private System.Windows.Forms.Label lblDescription;

        private System.Windows.Forms.Button btnSaveLotb;
        private System.Windows.Forms.Button btnNewLotb;

        private System.Windows.Forms.Label lblSavedLotbs;
        private System.Windows.Forms.ComboBox cmbLotbs;
        private TextBox txtStation;
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            grpLOTB = new GroupBox();
            txtStation = new TextBox();
            cmbLotbs = new ComboBox();
            lblSavedLotbs = new Label();
            txtLotbDescription = new TextBox();
            lblDescription = new Label();
            gridLayers = new DataGridView();
            lblStation = new Label();
            panelPreview = new Panel();
            btnSaveLotb = new Button();
            btnNewLotb = new Button();
            grpLOTB.SuspendLayout();
            ((ISupportInitialize)gridLayers).BeginInit();
            SuspendLayout();
            // 
            // grpLOTB
            // 
            grpLOTB.Controls.Add(txtStation);
            grpLOTB.Controls.Add(cmbLotbs);
            grpLOTB.Controls.Add(lblSavedLotbs);
            grpLOTB.Controls.Add(txtLotbDescription);
            grpLOTB.Controls.Add(lblDescription);
            grpLOTB.Controls.Add(gridLayers);
            grpLOTB.Controls.Add(lblStation);
            grpLOTB.Location = new Point(23, 18);
            grpLOTB.Name = "grpLOTB";
            grpLOTB.Size = new Size(465, 408);
            grpLOTB.TabIndex = 0;
            grpLOTB.TabStop = false;
            grpLOTB.Text = "Log of Test Boring";
            // 
            // txtStation
            // 
            txtStation.Location = new Point(158, 98);
            txtStation.Name = "txtStation";
            txtStation.Size = new Size(170, 20);
            txtStation.TabIndex = 8;
            // 
            // cmbLotbs
            // 
            cmbLotbs.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLotbs.FormattingEnabled = true;
            cmbLotbs.Location = new Point(157, 42);
            cmbLotbs.Name = "cmbLotbs";
            cmbLotbs.Size = new Size(200, 21);
            cmbLotbs.TabIndex = 7;
            cmbLotbs.SelectedIndexChanged += cmbLotbs_SelectedIndexChanged;
            // 
            // lblSavedLotbs
            // 
            lblSavedLotbs.AutoSize = true;
            lblSavedLotbs.Location = new Point(33, 45);
            lblSavedLotbs.Name = "lblSavedLotbs";
            lblSavedLotbs.Size = new Size(96, 13);
            lblSavedLotbs.TabIndex = 6;
            lblSavedLotbs.Text = "Load Saved LOTB";
            // 
            // txtLotbDescription
            // 
            txtLotbDescription.Location = new Point(157, 69);
            txtLotbDescription.Name = "txtLotbDescription";
            txtLotbDescription.Size = new Size(172, 20);
            txtLotbDescription.TabIndex = 4;
            // 
            // lblDescription
            // 
            lblDescription.AutoSize = true;
            lblDescription.Location = new Point(37, 73);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(91, 13);
            lblDescription.TabIndex = 3;
            lblDescription.Text = "LOTB Description";
            // 
            // gridLayers
            // 
            gridLayers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridLayers.Dock = DockStyle.Bottom;
            gridLayers.Location = new Point(3, 143);
            gridLayers.Name = "gridLayers";
            gridLayers.RowHeadersVisible = false;
            gridLayers.Size = new Size(459, 262);
            gridLayers.TabIndex = 2;
            gridLayers.CellContentClick += gridLayers_CellContentClick;
            // 
            // lblStation
            // 
            lblStation.AutoSize = true;
            lblStation.Location = new Point(35, 97);
            lblStation.Name = "lblStation";
            lblStation.Size = new Size(55, 13);
            lblStation.TabIndex = 0;
            lblStation.Text = "Station (ft)";
            // 
            // panelPreview
            // 
            panelPreview.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelPreview.BorderStyle = BorderStyle.FixedSingle;
            panelPreview.Location = new Point(491, 18);
            panelPreview.Name = "panelPreview";
            panelPreview.Size = new Size(372, 408);
            panelPreview.TabIndex = 1;
            panelPreview.Paint += panelPreview_Paint;
            // 
            // btnSaveLotb
            // 
            btnSaveLotb.Location = new Point(197, 432);
            btnSaveLotb.Name = "btnSaveLotb";
            btnSaveLotb.Size = new Size(110, 26);
            btnSaveLotb.TabIndex = 2;
            btnSaveLotb.Text = "Save LOTB";
            btnSaveLotb.UseVisualStyleBackColor = true;
            btnSaveLotb.Click += btnSaveLotb_Click;
            // 
            // btnNewLotb
            // 
            btnNewLotb.Location = new Point(610, 435);
            btnNewLotb.Name = "btnNewLotb";
            btnNewLotb.Size = new Size(108, 26);
            btnNewLotb.TabIndex = 3;
            btnNewLotb.Text = "New LOTB";
            btnNewLotb.UseVisualStyleBackColor = true;
            btnNewLotb.Click += btnNewLotb_Click;
            // 
            // FormLOTB
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(875, 473);
            Controls.Add(btnNewLotb);
            Controls.Add(btnSaveLotb);
            Controls.Add(panelPreview);
            Controls.Add(grpLOTB);
            Name = "FormLOTB";
            Text = "FormLOTB";
            grpLOTB.ResumeLayout(false);
            grpLOTB.PerformLayout();
            ((ISupportInitialize)gridLayers).EndInit();
            ResumeLayout(false);
        }
    }
        #endregion
}

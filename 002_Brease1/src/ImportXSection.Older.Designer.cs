namespace Brease1
{
    partial class ImportXSection
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btn_BrowseXSections = new System.Windows.Forms.Button();
            this.textBox_Splitter = new System.Windows.Forms.TextBox();
            this.comboBox_FromItem = new System.Windows.Forms.ComboBox();
            this.btn_Import = new System.Windows.Forms.Button();
            this.textBox_offset = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label_filePath = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_BrowseXSections
            // 
            this.btn_BrowseXSections.Location = new System.Drawing.Point(53, 63);
            this.btn_BrowseXSections.Name = "btn_BrowseXSections";
            this.btn_BrowseXSections.Size = new System.Drawing.Size(316, 32);
            this.btn_BrowseXSections.TabIndex = 0;
            this.btn_BrowseXSections.Text = "Browse...";
            this.btn_BrowseXSections.UseVisualStyleBackColor = true;
            this.btn_BrowseXSections.Click += new System.EventHandler(this.btn_BrowseXSections_Click);
            // 
            // textBox_Splitter
            // 
            this.textBox_Splitter.AcceptsTab = true;
            this.textBox_Splitter.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Splitter.Location = new System.Drawing.Point(340, 129);
            this.textBox_Splitter.MaxLength = 1;
            this.textBox_Splitter.Name = "textBox_Splitter";
            this.textBox_Splitter.Size = new System.Drawing.Size(29, 35);
            this.textBox_Splitter.TabIndex = 1;
            this.textBox_Splitter.Text = ",";
            this.textBox_Splitter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // comboBox_FromItem
            // 
            this.comboBox_FromItem.FormattingEnabled = true;
            this.comboBox_FromItem.Items.AddRange(new object[] {
            "Point",
            "From Item",
            "Horizontal Distance",
            "Vertical Distance",
            "Elevation"});
            this.comboBox_FromItem.Location = new System.Drawing.Point(53, 234);
            this.comboBox_FromItem.Name = "comboBox_FromItem";
            this.comboBox_FromItem.Size = new System.Drawing.Size(316, 28);
            this.comboBox_FromItem.TabIndex = 2;
            // 
            // btn_Import
            // 
            this.btn_Import.Location = new System.Drawing.Point(53, 372);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(316, 32);
            this.btn_Import.TabIndex = 3;
            this.btn_Import.Text = "Import";
            this.btn_Import.UseVisualStyleBackColor = true;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // textBox_offset
            // 
            this.textBox_offset.Location = new System.Drawing.Point(53, 312);
            this.textBox_offset.Name = "textBox_offset";
            this.textBox_offset.Size = new System.Drawing.Size(316, 26);
            this.textBox_offset.TabIndex = 4;
            this.textBox_offset.Text = "0";
            this.textBox_offset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 279);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(385, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Horizontal Offset from Referenced Substructure Item";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(48, 201);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(225, 20);
            this.label2.TabIndex = 6;
            this.label2.Text = "Referenced Substructure Item";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(49, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(190, 20);
            this.label3.TabIndex = 7;
            this.label3.Text = "Delimiter (default comma)";
            // 
            // label_filePath
            // 
            this.label_filePath.AutoSize = true;
            this.label_filePath.Location = new System.Drawing.Point(49, 23);
            this.label_filePath.Name = "label_filePath";
            this.label_filePath.Size = new System.Drawing.Size(98, 20);
            this.label_filePath.TabIndex = 8;
            this.label_filePath.Text = "choose a file";
            // 
            // ImportXSection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 468);
            this.Controls.Add(this.label_filePath);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_offset);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.comboBox_FromItem);
            this.Controls.Add(this.textBox_Splitter);
            this.Controls.Add(this.btn_BrowseXSections);
            this.Name = "ImportXSection";
            this.Text = "ImportXSection";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btn_BrowseXSections;
        private System.Windows.Forms.TextBox textBox_Splitter;
        private System.Windows.Forms.ComboBox comboBox_FromItem;
        private System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.TextBox textBox_offset;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label_filePath;
    }
}

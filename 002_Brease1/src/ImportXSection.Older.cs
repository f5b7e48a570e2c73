/*
 * Reads a delimited text file of cross-section points and appends them to the current section of
 * the owning form. The constructor fills the item list from Brease.SubItemsList, and the browse
 * button stores the chosen path in filePath. The import button turns each line into an XData and
 * adds it to Brease.XList[CurSectionIndex].Data. It also records each point in a local list so
 * that a failure can remove them again; on success it refreshes the owner's list view and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    public partial class ImportXSection : Form
    {

        public FormGeneral Brease { get; set; }
        public int CurSectionIndex { get; set; }
        public string filePath = string.Empty; 
        public ImportXSection(FormGeneral brs, int curSectionIndex)
        {
            Brease = brs;
            CurSectionIndex = curSectionIndex;
            this.InitializeComponent();
            // Entries keep the order of SubItemsList, so the combo's SelectedIndex is used later
            // as a direct index into that list.
            comboBox_FromItem.DataSource = new List<string>(Brease.SubItemsList.Select(o => string.Format("{0} {1} @ Sta. {2}", o.Name, o.ItemNumber, o.EStation)));
            comboBox_FromItem.SelectedIndex = 0;
        }

        private void btn_BrowseXSections_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = "All files (*.*)|*.*";
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = openFileDialog.FileName;
                    
                }
            }
            // Also runs when the dialog is cancelled, so the label shows the previously chosen
            // file, or nothing if none was chosen.
            label_filePath.Text = Path.GetFileName(filePath);
     
        }
         
        private void btn_Import_Click(object sender, EventArgs e)
        {
            if (filePath == string.Empty) return;
            //read file and output to x section data

            string[] spData;

            // Only the first character is used as the delimiter; an empty box makes splitter[0]
            // throw inside the try, which ends in the failure message.
            var splitter = textBox_Splitter.Text;

            var removeFirstLine = false;

            double offset;
            if (!double.TryParse(textBox_offset.Text, out offset))
            {
                MessageBox.Show("The offset is not a valid number, nothing was imported");
                return;
            }

            var selectSubItem = Brease.SubItemsList[comboBox_FromItem.SelectedIndex];
            var added = new List<XData>();
            using (var reader = new StreamReader(filePath))
            {
                //if has headers, skip them
                var line = reader.ReadLine();
                if (removeFirstLine)
                {
                    line = reader.ReadLine();
                }

                try
                {
                    int count = 0;
                    // Reading stops at end of file or at the first blank or whitespace-only line,
                    // so lines after a blank line are never imported.
                    while (!string.IsNullOrWhiteSpace(line))
                    {
                        spData = line.Split(splitter[0]);
                        // Fields 3 and 4 are horizontal distance and elevation; the first two are
                        // not read. Point numbers continue the section: with 4 existing points,
                        // the first new one is 5.
                        XData temp = new XData()
                        {
                            Point = Brease.XList[CurSectionIndex].Data.Count() + 1,
                            FromItem = selectSubItem.ItemIndex,
                            HDist = Convert.ToDouble(spData[2]) + offset,
                            Elevation = Convert.ToDouble(spData[3]),

                        };
                        // A description is taken only when the line has exactly five fields.
                        if (spData.Length == 5) temp.Description = spData[4];

                        // Worked example: file distance 12.5 with offset 2 gives HDist 14.5, and
                        // with an item EStation of 100 the station is 114.5.
                        temp.Station = selectSubItem.EStation + temp.HDist;
                        temp.StationString = String.Format("{0}", temp.Station);
                        temp.ElevationString = String.Format("{0}", temp.Elevation);

                        Brease.XList[CurSectionIndex].Data.Add(temp);
                        added.Add(temp);
                        count++;
                        line = reader.ReadLine();

                    }
                    MessageBox.Show(string.Format("Successfully imported {0} points", count));
                    Brease.FillXListView();
                    this.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show("There was an issue with importing, nothing was imported");
                    // Any failure removes the points added by this import; points present
                    // before it are kept.
                    foreach (var item in added)
                    {
                        Brease.XList[CurSectionIndex].Data.Remove(item);
                    }
                }

            }
        }
    }
}

/*
 * Builds the three entries of the Lines submenu. Each entry's click handler calls
 * InitiateAnnotation with "Lines" and a two-item list: the shared status prompt first, then the
 * line style. That call switches the chart into line-drawing mode.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Media;
using System.Collections.Generic;
using System.Security.Policy;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        //Below section is concerned with configuring the "Add" dropdown menu in the "Annotate" dropdown menu
        #region
        public void ConfigureAddMenu()
        {
            string lineStatus = "Click where you would like to start drawing your Line.  Hit Esc to Cancel."; //the text of the ChartStatusLabel when in Line mode
            var linesItems = linesToolStripMenuItem.DropDownItems;
            var toolLines = new ToolStripMenuItem { Text = "Straight Line" };
            var toolSingleArrow = new ToolStripMenuItem { Text = "Single Arrow" };
            var toolDoubleArrow = new ToolStripMenuItem { Text = "Double Arrow" };
            // InitiateAnnotation reads args[0] as the status-label text and args[1] as LineType,
            // so the list order must stay prompt first, style second.
            toolLines.Click += new EventHandler((a, b) =>
            {
                InitiateAnnotation("Lines", new List<string> { lineStatus, "Line Only" });
            });
            toolSingleArrow.Click += new EventHandler((a, b) =>
            {
                InitiateAnnotation("Lines", new List<string>  { lineStatus, "Single Arrow" });
            });
            toolDoubleArrow.Click += new EventHandler((a, b) =>
            {
                InitiateAnnotation("Lines", new List<string>  { lineStatus, "Double Arrow" });
            });
            // Items appear in the submenu in the order they are added here.
            linesItems.Add(toolLines);
            linesItems.Add(toolSingleArrow);
            linesItems.Add(toolDoubleArrow);
        }
        #endregion
    }
}

/*
 * Builds the chart window's menus, print components, hidden cycle-speed group box and drawing
 * panel, wires their events, and exposes four settable properties.
 */
namespace Brease1
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public sealed partial class Chart : Form
    {
        /// <summary>
        /// Layout stays suspended until every control is configured and added, so the form lays out
        /// once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Chart));
            this.chartMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveChartAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSaveAsTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.deleteThisChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightDarkModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.originalViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bridgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossSectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cycleXSectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.solidEarthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polygonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.freePolygonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAnnotationModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editAnnotationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoLastAnnotationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllAnnotationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.penToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panningAndZoomingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comparingValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyingTheBridgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.togglingTheCrossSectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changingTheCrossSectionLinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.annotatingTheChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.traceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAnnotationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartBackground = new System.ComponentModel.BackgroundWorker();
            this.chartPageSetup = new System.Windows.Forms.PageSetupDialog();
            this.printChart = new System.Drawing.Printing.PrintDocument();
            this.chartPrintDialog = new System.Windows.Forms.PrintDialog();
            this.printPreviewChart = new System.Windows.Forms.PrintPreviewDialog();
            this.chartStatusStrip = new System.Windows.Forms.StatusStrip();
            this.chartStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerXSCycles = new System.Windows.Forms.Timer(this.components);
            this.cycles_gbox = new System.Windows.Forms.GroupBox();
            this.loop_chBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.start_stop_btn = new System.Windows.Forms.Button();
            this.quit_btn = new System.Windows.Forms.Button();
            this.cycleScrollBar = new System.Windows.Forms.HScrollBar();
            this.chartPanel = new System.Windows.Forms.Panel();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.chartMenu.SuspendLayout();
            this.chartContextMenuStrip.SuspendLayout();
            this.chartStatusStrip.SuspendLayout();
            this.cycles_gbox.SuspendLayout();
            this.SuspendLayout();
            // chartMenu
            this.chartMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.chartMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.zoomToolStripMenuItem,
            this.bridgeToolStripMenuItem,
            this.crossSectionToolStripMenuItem,
            this.addToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.chartMenu.Location = new System.Drawing.Point(0, 0);
            this.chartMenu.Name = "chartMenu";
            this.chartMenu.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.chartMenu.Size = new System.Drawing.Size(740, 24);
            this.chartMenu.TabIndex = 0;
            this.chartMenu.Text = "Chart Menu";
            // fileToolStripMenuItem
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveImageToolStripMenuItem,
            this.saveChartToolStripMenuItem,
            this.saveChartAsToolStripMenuItem,
            this.deleteThisChartToolStripMenuItem,
            this.printChartToolStripMenuItem,
            this.lightDarkModeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // saveImageToolStripMenuItem
            this.saveImageToolStripMenuItem.Name = "saveImageToolStripMenuItem";
            this.saveImageToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.saveImageToolStripMenuItem.Text = "Save Image";
            this.saveImageToolStripMenuItem.Click += new System.EventHandler(this.saveImageToolStripMenuItem_Click);
            // saveChartToolStripMenuItem
            this.saveChartToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.saveChartToolStripMenuItem.Enabled = false;
            this.saveChartToolStripMenuItem.Name = "saveChartToolStripMenuItem";
            this.saveChartToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.saveChartToolStripMenuItem.Text = "Save Chart";
            this.saveChartToolStripMenuItem.Click += new System.EventHandler(this.saveChartToolStripMenuItem_Click);
            // saveChartAsToolStripMenuItem
            this.saveChartAsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSaveAsTextBox});
            this.saveChartAsToolStripMenuItem.Name = "saveChartAsToolStripMenuItem";
            this.saveChartAsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.saveChartAsToolStripMenuItem.Text = "Save Chart As";
            // toolStripSaveAsTextBox
            this.toolStripSaveAsTextBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStripSaveAsTextBox.Name = "toolStripSaveAsTextBox";
            this.toolStripSaveAsTextBox.Size = new System.Drawing.Size(170, 23);
            this.toolStripSaveAsTextBox.Text = "Enter Chart Name Here";
            this.toolStripSaveAsTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripSaveAsTextBox_KeyDown);
            this.toolStripSaveAsTextBox.Click += new System.EventHandler(this.toolStripSaveAsTextBox_Click);
            // deleteThisChartToolStripMenuItem
            this.deleteThisChartToolStripMenuItem.Name = "deleteThisChartToolStripMenuItem";
            this.deleteThisChartToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.deleteThisChartToolStripMenuItem.Text = "Delete Chart";
            this.deleteThisChartToolStripMenuItem.Click += new System.EventHandler(this.deleteThisChartToolStripMenuItem_Click);
            // printChartToolStripMenuItem
            this.printChartToolStripMenuItem.Name = "printChartToolStripMenuItem";
            this.printChartToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.printChartToolStripMenuItem.Text = "Print Chart";
            this.printChartToolStripMenuItem.Click += new System.EventHandler(this.printChartToolStripMenuItem_Click);
            // lightDarkModeToolStripMenuItem
            this.lightDarkModeToolStripMenuItem.Name = "lightDarkModeToolStripMenuItem";
            this.lightDarkModeToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.lightDarkModeToolStripMenuItem.Text = "Light/Dark Mode";
            this.lightDarkModeToolStripMenuItem.Click += new System.EventHandler(this.lightDarkModeToolStripMenuItem_Click);
            // zoomToolStripMenuItem
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.boxToolStripMenuItem,
            this.originalViewToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.zoomToolStripMenuItem.Text = "Zoom";
            // boxToolStripMenuItem
            this.boxToolStripMenuItem.Name = "boxToolStripMenuItem";
            this.boxToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.boxToolStripMenuItem.Text = "Box";
            this.boxToolStripMenuItem.Click += new System.EventHandler(this.boxToolStripMenuItem_Click);
            // originalViewToolStripMenuItem
            this.originalViewToolStripMenuItem.Name = "originalViewToolStripMenuItem";
            this.originalViewToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.originalViewToolStripMenuItem.Text = "Original View";
            this.originalViewToolStripMenuItem.Click += new System.EventHandler(this.originalViewToolStripMenuItem_Click);
            // bridgeToolStripMenuItem
            this.bridgeToolStripMenuItem.Name = "bridgeToolStripMenuItem";
            this.bridgeToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.bridgeToolStripMenuItem.Text = "Bridge";
            // crossSectionToolStripMenuItem
            this.crossSectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.traceValuesToolStripMenuItem,
            this.toggleAllToolStripMenuItem,
            this.cycleXSectionsToolStripMenuItem,
            this.solidEarthToolStripMenuItem});
            this.crossSectionToolStripMenuItem.Name = "crossSectionToolStripMenuItem";
            this.crossSectionToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
            this.crossSectionToolStripMenuItem.Text = "Cross Sections";
            // traceValuesToolStripMenuItem
            this.traceValuesToolStripMenuItem.Name = "traceValuesToolStripMenuItem";
            this.traceValuesToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.traceValuesToolStripMenuItem.Text = "Trace Values";
            this.traceValuesToolStripMenuItem.Click += new System.EventHandler(this.traceValuesToolStripMenuItem_Click);
            // toggleAllToolStripMenuItem
            this.toggleAllToolStripMenuItem.Name = "toggleAllToolStripMenuItem";
            this.toggleAllToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.toggleAllToolStripMenuItem.Text = "Toggle All Off";
            this.toggleAllToolStripMenuItem.Click += new System.EventHandler(this.toggleAllToolStripMenuItem_Click);
            // cycleXSectionsToolStripMenuItem
            this.cycleXSectionsToolStripMenuItem.Name = "cycleXSectionsToolStripMenuItem";
            this.cycleXSectionsToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.cycleXSectionsToolStripMenuItem.Text = "Cycle X-Sections";
            this.cycleXSectionsToolStripMenuItem.Click += new System.EventHandler(this.cycleXSectionsToolStripMenuItem_Click);
            // solidEarthToolStripMenuItem
            this.solidEarthToolStripMenuItem.Checked = true;
            this.solidEarthToolStripMenuItem.CheckOnClick = true;
            this.solidEarthToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.solidEarthToolStripMenuItem.Name = "solidEarthToolStripMenuItem";
            this.solidEarthToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.solidEarthToolStripMenuItem.Text = "Solid Earth";
            this.solidEarthToolStripMenuItem.Click += new System.EventHandler(this.solidEarthToolStripMenuItem_Click);
            // addToolStripMenuItem
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commentsToolStripMenuItem,
            this.linesToolStripMenuItem,
            this.rockToolStripMenuItem,
            this.polygonToolStripMenuItem,
            this.penToolStripMenuItem,
            this.selectAnnotationModeToolStripMenuItem,
            this.editAnnotationsToolStripMenuItem,
            this.undoLastAnnotationToolStripMenuItem,
            this.clearAllAnnotationsToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.addToolStripMenuItem.Text = "Annotate";
            // commentsToolStripMenuItem
            this.commentsToolStripMenuItem.Name = "commentsToolStripMenuItem";
            this.commentsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.commentsToolStripMenuItem.Text = "Text";
            this.commentsToolStripMenuItem.Click += new System.EventHandler(this.commentsToolStripMenuItem_Click);
            // linesToolStripMenuItem
            this.linesToolStripMenuItem.Name = "linesToolStripMenuItem";
            this.linesToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.linesToolStripMenuItem.Text = "Lines";
            // rockToolStripMenuItem
            this.rockToolStripMenuItem.Name = "rockToolStripMenuItem";
            this.rockToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.rockToolStripMenuItem.Text = "Rocks";
            this.rockToolStripMenuItem.Click += new System.EventHandler(this.rockToolStripMenuItem_Click);
            // polygonToolStripMenuItem
            this.polygonToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.circleToolStripMenuItem,
            this.rectangleToolStripMenuItem,
            this.freePolygonToolStripMenuItem});
            this.polygonToolStripMenuItem.Name = "polygonToolStripMenuItem";
            this.polygonToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.polygonToolStripMenuItem.Text = "Polygon";
            // circleToolStripMenuItem
            this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
            this.circleToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.circleToolStripMenuItem.Text = "Circle";
            this.circleToolStripMenuItem.Click += new System.EventHandler(this.circleToolStripMenuItem_Click);
            // rectangleToolStripMenuItem
            this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
            this.rectangleToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.rectangleToolStripMenuItem.Text = "Rectangle";
            this.rectangleToolStripMenuItem.Click += new System.EventHandler(this.rectangleToolStripMenuItem_Click);
            // freePolygonToolStripMenuItem
            this.freePolygonToolStripMenuItem.Name = "freePolygonToolStripMenuItem";
            this.freePolygonToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.freePolygonToolStripMenuItem.Text = "Free Polygon";
            this.freePolygonToolStripMenuItem.Click += new System.EventHandler(this.freePolygonToolStripMenuItem_Click);
            // selectAnnotationModeToolStripMenuItem
            this.selectAnnotationModeToolStripMenuItem.Name = "selectAnnotationModeToolStripMenuItem";
            this.selectAnnotationModeToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.selectAnnotationModeToolStripMenuItem.Text = "Select Annotation Mode";
            this.selectAnnotationModeToolStripMenuItem.Click += new System.EventHandler(this.selectAnnotationsModeToolStripMenuItem_Click);
            // editAnnotationsToolStripMenuItem
            this.editAnnotationsToolStripMenuItem.Name = "editAnnotationsToolStripMenuItem";
            this.editAnnotationsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.editAnnotationsToolStripMenuItem.Text = "Edit Annotations";
            this.editAnnotationsToolStripMenuItem.Click += new System.EventHandler(this.editAnnotationsToolStripMenuItem_Click);
            // undoLastAnnotationToolStripMenuItem
            this.undoLastAnnotationToolStripMenuItem.Name = "undoLastAnnotationToolStripMenuItem";
            this.undoLastAnnotationToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.undoLastAnnotationToolStripMenuItem.Text = "Undo Last Annotation";
            this.undoLastAnnotationToolStripMenuItem.Click += new System.EventHandler(this.undoLastAnnotationToolStripMenuItem_Click);
            // clearAllAnnotationsToolStripMenuItem
            this.clearAllAnnotationsToolStripMenuItem.Name = "clearAllAnnotationsToolStripMenuItem";
            this.clearAllAnnotationsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.clearAllAnnotationsToolStripMenuItem.Text = "Clear All Annotations";
            this.clearAllAnnotationsToolStripMenuItem.Click += new System.EventHandler(this.clearAllAnnotationsToolStripMenuItem_Click);
            // penToolStripMenuItem
            this.penToolStripMenuItem.Name = "penToolStripMenuItem";
            this.penToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.penToolStripMenuItem.Text = "Pen";
            this.penToolStripMenuItem.Click += new System.EventHandler(this.penToolStripMenuItem_Click);
            // helpToolStripMenuItem
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userManualToolStripMenuItem,
            this.panningAndZoomingToolStripMenuItem,
            this.comparingValuesToolStripMenuItem,
            this.modifyingTheBridgeToolStripMenuItem,
            this.togglingTheCrossSectionsToolStripMenuItem,
            this.changingTheCrossSectionLinesToolStripMenuItem,
            this.annotatingTheChartToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // userManualToolStripMenuItem
            this.userManualToolStripMenuItem.Name = "userManualToolStripMenuItem";
            this.userManualToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.userManualToolStripMenuItem.Text = "User Manual";
            this.userManualToolStripMenuItem.Click += new System.EventHandler(this.userManualToolStripMenuItem_Click);
            // panningAndZoomingToolStripMenuItem
            this.panningAndZoomingToolStripMenuItem.Name = "panningAndZoomingToolStripMenuItem";
            this.panningAndZoomingToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.panningAndZoomingToolStripMenuItem.Text = "Panning and Zooming";
            this.panningAndZoomingToolStripMenuItem.Click += new System.EventHandler(this.panningAndZoomingToolStripMenuItem_Click);
            // comparingValuesToolStripMenuItem
            this.comparingValuesToolStripMenuItem.Name = "comparingValuesToolStripMenuItem";
            this.comparingValuesToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.comparingValuesToolStripMenuItem.Text = "Comparing Values";
            this.comparingValuesToolStripMenuItem.Click += new System.EventHandler(this.comparingValuesToolStripMenuItem_Click);
            // modifyingTheBridgeToolStripMenuItem
            this.modifyingTheBridgeToolStripMenuItem.Name = "modifyingTheBridgeToolStripMenuItem";
            this.modifyingTheBridgeToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.modifyingTheBridgeToolStripMenuItem.Text = "Modifying the Bridge";
            this.modifyingTheBridgeToolStripMenuItem.Click += new System.EventHandler(this.modifyingTheBridgeToolStripMenuItem_Click);
            // togglingTheCrossSectionsToolStripMenuItem
            this.togglingTheCrossSectionsToolStripMenuItem.Name = "togglingTheCrossSectionsToolStripMenuItem";
            this.togglingTheCrossSectionsToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.togglingTheCrossSectionsToolStripMenuItem.Text = "Toggling the Cross-Sections";
            this.togglingTheCrossSectionsToolStripMenuItem.Click += new System.EventHandler(this.togglingTheCrossSectionsToolStripMenuItem_Click);
            // changingTheCrossSectionLinesToolStripMenuItem
            this.changingTheCrossSectionLinesToolStripMenuItem.Name = "changingTheCrossSectionLinesToolStripMenuItem";
            this.changingTheCrossSectionLinesToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.changingTheCrossSectionLinesToolStripMenuItem.Text = "Changing the Cross-Section Lines";
            this.changingTheCrossSectionLinesToolStripMenuItem.Click += new System.EventHandler(this.changingTheCrossSectionLinesToolStripMenuItem_Click);
            // annotatingTheChartToolStripMenuItem
            this.annotatingTheChartToolStripMenuItem.Name = "annotatingTheChartToolStripMenuItem";
            this.annotatingTheChartToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.annotatingTheChartToolStripMenuItem.Text = "Annotating the Chart";
            this.annotatingTheChartToolStripMenuItem.Click += new System.EventHandler(this.annotatingTheChartToolStripMenuItem_Click);
            // chartContextMenuStrip
            this.chartContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.chartContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.traceToolStripMenuItem1,
            this.selectAnnotationsToolStripMenuItem});
            this.chartContextMenuStrip.Name = "contextMenuStrip1";
            this.chartContextMenuStrip.Size = new System.Drawing.Size(208, 48);
            // traceToolStripMenuItem1
            this.traceToolStripMenuItem1.Name = "traceToolStripMenuItem1";
            this.traceToolStripMenuItem1.Size = new System.Drawing.Size(207, 22);
            this.traceToolStripMenuItem1.Text = "Trace X-Section Values";
            this.traceToolStripMenuItem1.Click += new System.EventHandler(this.traceValuesToolStripMenuItem_Click);
            // selectAnnotationsToolStripMenuItem
            this.selectAnnotationsToolStripMenuItem.Name = "selectAnnotationsToolStripMenuItem";
            this.selectAnnotationsToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.selectAnnotationsToolStripMenuItem.Text = "Select Annotations Mode";
            this.selectAnnotationsToolStripMenuItem.Click += new System.EventHandler(this.selectAnnotationsToolStripMenuItem_Click);
            // chartBackground
            this.chartBackground.WorkerReportsProgress = true;
            this.chartBackground.WorkerSupportsCancellation = true;
            // printChart
            this.printChart.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.chartDocument_PrintPage);
            // chartPrintDialog
            this.chartPrintDialog.Document = this.printChart;
            this.chartPrintDialog.UseEXDialog = true;
            // printPreviewChart
            this.printPreviewChart.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewChart.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewChart.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewChart.Document = this.printChart;
            this.printPreviewChart.Enabled = true;
            this.printPreviewChart.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewChart.Icon")));
            this.printPreviewChart.Name = "printPreviewChart";
            this.printPreviewChart.Visible = false;
            // chartStatusStrip
            this.chartStatusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.chartStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chartStatusLabel});
            this.chartStatusStrip.Location = new System.Drawing.Point(0, 511);
            this.chartStatusStrip.Name = "chartStatusStrip";
            this.chartStatusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.chartStatusStrip.Size = new System.Drawing.Size(740, 22);
            this.chartStatusStrip.TabIndex = 14;
            this.chartStatusStrip.Text = "statusStrip1";
            // chartStatusLabel
            this.chartStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.chartStatusLabel.Name = "chartStatusLabel";
            this.chartStatusLabel.Size = new System.Drawing.Size(118, 17);
            this.chartStatusLabel.Text = "toolStripStatusLabel1";
            // timerXSCycles
            this.timerXSCycles.Tick += new System.EventHandler(this.timerXSCycles_Tick);
            // cycles_gbox
            this.cycles_gbox.Controls.Add(this.loop_chBox);
            this.cycles_gbox.Controls.Add(this.label2);
            this.cycles_gbox.Controls.Add(this.label1);
            this.cycles_gbox.Controls.Add(this.start_stop_btn);
            this.cycles_gbox.Controls.Add(this.quit_btn);
            this.cycles_gbox.Controls.Add(this.cycleScrollBar);
            this.cycles_gbox.Location = new System.Drawing.Point(216, 25);
            this.cycles_gbox.Margin = new System.Windows.Forms.Padding(2);
            this.cycles_gbox.Name = "cycles_gbox";
            this.cycles_gbox.Padding = new System.Windows.Forms.Padding(2);
            this.cycles_gbox.Size = new System.Drawing.Size(296, 47);
            this.cycles_gbox.TabIndex = 15;
            this.cycles_gbox.TabStop = false;
            this.cycles_gbox.Visible = false;
            // loop_chBox
            this.loop_chBox.AutoSize = true;
            this.loop_chBox.Location = new System.Drawing.Point(201, 23);
            this.loop_chBox.Margin = new System.Windows.Forms.Padding(2);
            this.loop_chBox.Name = "loop_chBox";
            this.loop_chBox.Size = new System.Drawing.Size(50, 17);
            this.loop_chBox.TabIndex = 6;
            this.loop_chBox.Text = "Loop";
            this.loop_chBox.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.loop_chBox.UseVisualStyleBackColor = true;
            this.loop_chBox.CheckedChanged += new System.EventHandler(this.loop_chBox_CheckedChanged);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 6);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Slow";
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(164, 6);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Fast";
            // start_stop_btn
            this.start_stop_btn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("start_stop_btn.BackgroundImage")));
            this.start_stop_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.start_stop_btn.Location = new System.Drawing.Point(4, 13);
            this.start_stop_btn.Margin = new System.Windows.Forms.Padding(2);
            this.start_stop_btn.Name = "start_stop_btn";
            this.start_stop_btn.Size = new System.Drawing.Size(27, 29);
            this.start_stop_btn.TabIndex = 3;
            this.start_stop_btn.UseVisualStyleBackColor = true;
            this.start_stop_btn.Click += new System.EventHandler(this.start_stop_btn_Click);
            // quit_btn
            this.quit_btn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("quit_btn.BackgroundImage")));
            this.quit_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.quit_btn.Location = new System.Drawing.Point(259, 14);
            this.quit_btn.Margin = new System.Windows.Forms.Padding(2);
            this.quit_btn.Name = "quit_btn";
            this.quit_btn.Size = new System.Drawing.Size(26, 28);
            this.quit_btn.TabIndex = 1;
            this.quit_btn.UseVisualStyleBackColor = true;
            this.quit_btn.Click += new System.EventHandler(this.quit_btn_Click);
            // cycleScrollBar
            this.cycleScrollBar.Location = new System.Drawing.Point(50, 23);
            this.cycleScrollBar.Name = "cycleScrollBar";
            this.cycleScrollBar.Size = new System.Drawing.Size(141, 20);
            this.cycleScrollBar.TabIndex = 0;
            this.cycleScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.cycleScrollBar_Scroll);
            // chartPanel
            this.chartPanel.BackColor = System.Drawing.Color.White;
            this.chartPanel.Location = new System.Drawing.Point(20, 48);
            this.chartPanel.Margin = new System.Windows.Forms.Padding(2);
            this.chartPanel.Name = "chartPanel";
            this.chartPanel.Size = new System.Drawing.Size(710, 399);
            this.chartPanel.TabIndex = 16;
            this.chartPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chartPanel_KeyDown);
            this.chartPanel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chartPanel_KeyPress);
            this.chartPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.chartPanel_Paint);
            this.chartPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartPanel_MouseDown);
            this.chartPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartPanel_MouseMove);
            this.chartPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chartPanel_MouseUp);
            this.chartPanel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.chartPanel_MouseWheel);
            // printDialog1
            this.printDialog1.UseEXDialog = true;
            // Chart
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(740, 533);
            this.ContextMenuStrip = this.chartContextMenuStrip;
            this.Controls.Add(this.chartMenu);
            this.Controls.Add(this.cycles_gbox);
            this.Controls.Add(this.chartPanel);
            this.Controls.Add(this.chartStatusStrip);
            this.MainMenuStrip = this.chartMenu;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Chart";
            this.Text = "Chart Form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormChart_FormClosing);
            this.Load += new System.EventHandler(this.FormChart_Load);
            this.Resize += new System.EventHandler(this.FormChart_Resize);
            this.chartMenu.ResumeLayout(false);
            this.chartMenu.PerformLayout();
            this.chartContextMenuStrip.ResumeLayout(false);
            this.chartStatusStrip.ResumeLayout(false);
            this.chartStatusStrip.PerformLayout();
            this.cycles_gbox.ResumeLayout(false);
            this.cycles_gbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public int HydraulicsSituation { get; set; }

        public bool Mannings { get; set; }

        public bool OverLeft { get; set; }

        public bool OverRight { get; set; }
    }
}

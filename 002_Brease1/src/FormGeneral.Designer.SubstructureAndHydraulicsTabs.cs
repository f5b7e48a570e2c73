using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using iTextSharp;

namespace Brease1
{
    public partial class FormGeneral : Form
    {
        #region // All methods in designated 'region' are designed to build the user interface.

        // ##########################################################################################
        //                 WINFORMS CODE GENERATED FOR USER INTERFACE BELOW
        private void InitializeComponentPart4()

        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGeneral));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();

            this.lblSelectTypeSD.Text = "Type of Structural Depth";
            this.lblSelectTypeSD.TextAlign = ContentAlignment.MiddleCenter;

            this.gboxVariableDepthPicture.BackColor = Color.Transparent;
            this.gboxVariableDepthPicture.BackgroundImageLayout = ImageLayout.Zoom;
            this.gboxVariableDepthPicture.Controls.Add(this.pnlVSDPictureLeft);
            this.gboxVariableDepthPicture.Controls.Add(this.lblVariableStructuralDepthData);
            this.gboxVariableDepthPicture.Controls.Add(this.tbVariableDepth);
            this.gboxVariableDepthPicture.Controls.Add(this.btnAddVariableDepthPt);
            this.gboxVariableDepthPicture.Controls.Add(this.tbVariableDepthDistance);
            this.gboxVariableDepthPicture.Controls.Add(this.lblVSDDistance);
            this.gboxVariableDepthPicture.Controls.Add(this.lblVariableDepth);
            this.gboxVariableDepthPicture.Controls.Add(this.gbBoxVaryDepthSide);
            this.gboxVariableDepthPicture.Controls.Add(this.pnlVSDPictureRight);
            this.gboxVariableDepthPicture.Controls.Add(this.lblVariableDepthDirections);
            this.gboxVariableDepthPicture.ForeColor = Color.White;
            this.gboxVariableDepthPicture.Location = new System.Drawing.Point(267, 3);
            this.gboxVariableDepthPicture.Name = "gboxVariableDepthPicture";
            this.gboxVariableDepthPicture.Size = new System.Drawing.Size(344, 528);
            this.gboxVariableDepthPicture.TabIndex = 7;
            this.gboxVariableDepthPicture.TabStop = false;

            this.pnlVSDPictureLeft.BackgroundImage = ((Image)(resources.GetObject("pnlVSDPictureLeft.BackgroundImage")));
            this.pnlVSDPictureLeft.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlVSDPictureLeft.Location = new System.Drawing.Point(25, 119);
            this.pnlVSDPictureLeft.Name = "pnlVSDPictureLeft";
            this.pnlVSDPictureLeft.Size = new Size(275, 206);
            this.pnlVSDPictureLeft.TabIndex = 8;

            this.lblVariableStructuralDepthData.BackColor = Color.Transparent;
            this.lblVariableStructuralDepthData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVariableStructuralDepthData.Location = new System.Drawing.Point(21, 18);
            this.lblVariableStructuralDepthData.Name = "lblVariableStructuralDepthData";
            this.lblVariableStructuralDepthData.Size = new System.Drawing.Size(304, 35);
            this.lblVariableStructuralDepthData.TabIndex = 22;
            this.lblVariableStructuralDepthData.Text = "Variable Structural Depth Data";
            this.lblVariableStructuralDepthData.TextAlign = ContentAlignment.MiddleCenter;

            this.lblVSDDistance.BackColor = Color.Transparent;
            this.lblVSDDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVSDDistance.Location = new System.Drawing.Point(49, 380);
            this.lblVSDDistance.Name = "lblVSDDistance";
            this.lblVSDDistance.Size = new System.Drawing.Size(107, 37);
            this.lblVSDDistance.TabIndex = 18;
            this.lblVSDDistance.Text = "Distance (ft)";
            this.lblVSDDistance.TextAlign = ContentAlignment.MiddleCenter;

            this.lblVariableDepth.BackColor = Color.Transparent;
            this.lblVariableDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVariableDepth.Location = new System.Drawing.Point(59, 417);
            this.lblVariableDepth.Name = "lblVariableDepth";
            this.lblVariableDepth.Size = new System.Drawing.Size(107, 37);
            this.lblVariableDepth.TabIndex = 17;
            this.lblVariableDepth.Text = "Depth (ft)";
            this.lblVariableDepth.TextAlign = ContentAlignment.MiddleCenter;

            this.gbBoxVaryDepthSide.BackColor = Color.Transparent;
            this.gbBoxVaryDepthSide.Controls.Add(this.radioRtSide);
            this.gbBoxVaryDepthSide.Controls.Add(this.radioLtSide);
            this.gbBoxVaryDepthSide.ForeColor = Color.White;
            this.gbBoxVaryDepthSide.Location = new System.Drawing.Point(25, 50);
            this.gbBoxVaryDepthSide.Name = "gbBoxVaryDepthSide";
            this.gbBoxVaryDepthSide.Size = new System.Drawing.Size(304, 63);
            this.gbBoxVaryDepthSide.TabIndex = 7;
            this.gbBoxVaryDepthSide.TabStop = false;
            this.gbBoxVaryDepthSide.Text = "Side of Bridge Item";

            this.pnlVSDPictureRight.BackgroundImage = ((Image)(resources.GetObject("pnlVSDPictureRight.BackgroundImage")));
            this.pnlVSDPictureRight.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlVSDPictureRight.Location = new System.Drawing.Point(40, 119);
            this.pnlVSDPictureRight.Name = "pnlVSDPictureRight";
            this.pnlVSDPictureRight.Size = new System.Drawing.Size(275, 206);
            this.pnlVSDPictureRight.TabIndex = 7;

            this.lblVariableDepthDirections.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVariableDepthDirections.Location = new System.Drawing.Point(21, 334);
            this.lblVariableDepthDirections.Name = "lblVariableDepthDirections";
            this.lblVariableDepthDirections.Size = new System.Drawing.Size(308, 46);
            this.lblVariableDepthDirections.TabIndex = 6;
            this.lblVariableDepthDirections.Text = "Enter Distance and Depth Values\r\nDefining the Structrual Depth";
            this.lblVariableDepthDirections.TextAlign = ContentAlignment.MiddleCenter;

            this.tabSubstructure.BackColor = Color.FromArgb(45, 45, 48);
            this.tabSubstructure.Controls.Add(this.splitContainer1);
            this.tabSubstructure.Location = new System.Drawing.Point(4, 28);
            this.tabSubstructure.Name = "tabSubstructure";
            this.tabSubstructure.Size = new System.Drawing.Size(1113, 657);
            this.tabSubstructure.TabIndex = 4;
            this.tabSubstructure.Text = "Substructure";

            this.splitContainer1.BackColor = Color.Transparent;
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;

            this.splitContainer1.Panel1.BackColor = Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.btnDeleteSubItem);
            this.splitContainer1.Panel1.Controls.Add(this.btnDuplicateSubItem);
            this.splitContainer1.Panel1.Controls.Add(this.btnCreateNewSubItem);
            this.splitContainer1.Panel1.Controls.Add(this.btnPreviewBridgeItem);
            this.splitContainer1.Panel1.Controls.Add(this.gboxFoundationType);
            this.splitContainer1.Panel1.Controls.Add(this.btnSaveDataForSubItem);
            this.splitContainer1.Panel1.Controls.Add(this.gboxColumn);
            this.splitContainer1.Panel1.Controls.Add(this.gboxFooting);
            this.splitContainer1.Panel1.Controls.Add(this.gboxPiles);
            this.splitContainer1.Panel1.Controls.Add(this.gboxSubstructureData);

            this.splitContainer1.Panel2.BackColor = Color.Transparent;
            this.splitContainer1.Panel2.Controls.Add(this.dataGridSummaryBridgeItems);
            this.splitContainer1.Panel2.Controls.Add(this.lblSummaryBridgeItems);
            this.splitContainer1.Panel2.Controls.Add(this.btnLOTB);
            this.splitContainer1.Panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.splitContainer1.Panel2.ForeColor = Color.White;
            this.splitContainer1.Size = new Size(1138, 624);
            this.splitContainer1.SplitterDistance = 354;
            this.splitContainer1.TabIndex = 27;

            this.gboxFoundationType.BackColor = Color.Transparent;
            this.gboxFoundationType.Controls.Add(this.comboFoundationType);
            this.gboxFoundationType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gboxFoundationType.ForeColor = Color.White;
            this.gboxFoundationType.Location = new System.Drawing.Point(37, 117);
            this.gboxFoundationType.Name = "gboxFoundationType";
            this.gboxFoundationType.Size = new System.Drawing.Size(312, 70);
            this.gboxFoundationType.TabIndex = 24;
            this.gboxFoundationType.TabStop = false;
            this.gboxFoundationType.Text = "Foundation Type";

            this.gboxColumn.BackColor = Color.Transparent;
            this.gboxColumn.Controls.Add(this.tbColBottomWidth);
            this.gboxColumn.Controls.Add(this.tbColTopWidth);
            this.gboxColumn.Controls.Add(this.lblColBottomWidth);
            this.gboxColumn.Controls.Add(this.lblColTopWidth);
            this.gboxColumn.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gboxColumn.ForeColor = Color.White;
            this.gboxColumn.Location = new System.Drawing.Point(37, 193);
            this.gboxColumn.Name = "gboxColumn";
            this.gboxColumn.Size = new System.Drawing.Size(312, 106);
            this.gboxColumn.TabIndex = 23;
            this.gboxColumn.TabStop = false;
            this.gboxColumn.Text = "Column Data";

            this.lblColBottomWidth.AutoSize = true;
            this.lblColBottomWidth.BackColor = Color.Transparent;
            this.lblColBottomWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblColBottomWidth.ForeColor = Color.White;
            this.lblColBottomWidth.Location = new System.Drawing.Point(26, 59);
            this.lblColBottomWidth.Name = "lblColBottomWidth";
            this.lblColBottomWidth.Size = new System.Drawing.Size(114, 34);
            this.lblColBottomWidth.TabIndex = 12;
            this.lblColBottomWidth.Text = "Bottom Width (ft)\r\n(if different)";
            this.lblColBottomWidth.TextAlign = ContentAlignment.MiddleCenter;

            this.lblColTopWidth.AutoSize = true;
            this.lblColTopWidth.BackColor = Color.Transparent;
            this.lblColTopWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblColTopWidth.ForeColor = Color.White;
            this.lblColTopWidth.Location = new System.Drawing.Point(50, 35);
            this.lblColTopWidth.Name = "lblColTopWidth";
            this.lblColTopWidth.Size = new System.Drawing.Size(95, 17);
            this.lblColTopWidth.TabIndex = 10;
            this.lblColTopWidth.Text = "Top Width (ft)";
            this.lblColTopWidth.TextAlign = ContentAlignment.MiddleRight;

            this.gboxFooting.BackColor = Color.Transparent;
            this.gboxFooting.Controls.Add(this.tbBOTremie);
            this.gboxFooting.Controls.Add(this.lblBOTremie);
            this.gboxFooting.Controls.Add(this.tbBOF);
            this.gboxFooting.Controls.Add(this.lblBOF);
            this.gboxFooting.Controls.Add(this.tbFootingThickness);
            this.gboxFooting.Controls.Add(this.lblFootingThickness);
            this.gboxFooting.Controls.Add(this.tbFootingWidth);
            this.gboxFooting.Controls.Add(this.lblFootingWidth);
            this.gboxFooting.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gboxFooting.ForeColor = Color.White;
            this.gboxFooting.Location = new System.Drawing.Point(418, 117);
            this.gboxFooting.Name = "gboxFooting";
            this.gboxFooting.Size = new System.Drawing.Size(312, 182);
            this.gboxFooting.TabIndex = 24;
            this.gboxFooting.TabStop = false;
            this.gboxFooting.Text = "Footing Data";

            this.lblBOTremie.AutoSize = true;
            this.lblBOTremie.BackColor = Color.Transparent;
            this.lblBOTremie.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblBOTremie.ForeColor = Color.White;
            this.lblBOTremie.Location = new System.Drawing.Point(6, 133);
            this.lblBOTremie.Name = "lblBOTremie";
            this.lblBOTremie.Size = new System.Drawing.Size(168, 17);
            this.lblBOTremie.TabIndex = 16;
            this.lblBOTremie.Text = "Tremie Seal Elevation (ft)";
            this.lblBOTremie.TextAlign = ContentAlignment.MiddleRight;

            this.lblBOF.AutoSize = true;
            this.lblBOF.BackColor = Color.Transparent;
            this.lblBOF.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblBOF.ForeColor = Color.White;
            this.lblBOF.Location = new System.Drawing.Point(43, 97);
            this.lblBOF.Name = "lblBOF";
            this.lblBOF.Size = new System.Drawing.Size(136, 17);
            this.lblBOF.TabIndex = 14;
            this.lblBOF.Text = "Bottom Elevation (ft)";
            this.lblBOF.TextAlign = ContentAlignment.MiddleRight;

            this.lblFootingThickness.AutoSize = true;
            this.lblFootingThickness.BackColor = Color.Transparent;
            this.lblFootingThickness.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFootingThickness.ForeColor = Color.White;
            this.lblFootingThickness.Location = new System.Drawing.Point(94, 64);
            this.lblFootingThickness.Name = "lblFootingThickness";
            this.lblFootingThickness.Size = new System.Drawing.Size(94, 17);
            this.lblFootingThickness.TabIndex = 12;
            this.lblFootingThickness.Text = "Thickness (ft)";
            this.lblFootingThickness.TextAlign = ContentAlignment.MiddleRight;

            this.lblFootingWidth.AutoSize = true;
            this.lblFootingWidth.BackColor = Color.Transparent;
            this.lblFootingWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFootingWidth.ForeColor = Color.White;
            this.lblFootingWidth.Location = new System.Drawing.Point(127, 25);
            this.lblFootingWidth.Name = "lblFootingWidth";
            this.lblFootingWidth.Size = new System.Drawing.Size(66, 17);
            this.lblFootingWidth.TabIndex = 10;
            this.lblFootingWidth.Text = "Width (ft)";
            this.lblFootingWidth.TextAlign = ContentAlignment.MiddleRight;

            this.gboxPiles.BackColor = Color.Transparent;
            this.gboxPiles.Controls.Add(this.tbPileSpacing);
            this.gboxPiles.Controls.Add(this.lblPileSpacing);
            this.gboxPiles.Controls.Add(this.tbNumPiles);
            this.gboxPiles.Controls.Add(this.lblPTE);
            this.gboxPiles.Controls.Add(this.tbPTE);
            this.gboxPiles.Controls.Add(this.lblPileWidth);
            this.gboxPiles.Controls.Add(this.tbPileWidth);
            this.gboxPiles.Controls.Add(this.lblNumPiles);
            this.gboxPiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gboxPiles.ForeColor = Color.White;
            this.gboxPiles.Location = new System.Drawing.Point(779, 117);
            this.gboxPiles.Name = "gboxPiles";
            this.gboxPiles.Size = new System.Drawing.Size(312, 182);
            this.gboxPiles.TabIndex = 25;
            this.gboxPiles.TabStop = false;
            this.gboxPiles.Text = "Pile Data";

            this.lblPileSpacing.AutoSize = true;
            this.lblPileSpacing.BackColor = Color.Transparent;
            this.lblPileSpacing.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPileSpacing.ForeColor = Color.White;
            this.lblPileSpacing.Location = new System.Drawing.Point(63, 135);
            this.lblPileSpacing.Name = "lblPileSpacing";
            this.lblPileSpacing.Size = new System.Drawing.Size(119, 34);
            this.lblPileSpacing.TabIndex = 16;
            this.lblPileSpacing.Text = "Average C-C Pile \r\nSpacing (ft)";
            this.lblPileSpacing.TextAlign = ContentAlignment.MiddleCenter;

            this.lblPTE.AutoSize = true;
            this.lblPTE.BackColor = Color.Transparent;
            this.lblPTE.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPTE.ForeColor = Color.White;
            this.lblPTE.Location = new System.Drawing.Point(41, 64);
            this.lblPTE.Name = "lblPTE";
            this.lblPTE.Size = new System.Drawing.Size(139, 17);
            this.lblPTE.TabIndex = 14;
            this.lblPTE.Text = "Pile Tip Elevation (ft)";
            this.lblPTE.TextAlign = ContentAlignment.MiddleRight;

            this.lblPileWidth.AutoSize = true;
            this.lblPileWidth.BackColor = Color.Transparent;
            this.lblPileWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPileWidth.ForeColor = Color.White;
            this.lblPileWidth.Location = new System.Drawing.Point(94, 28);
            this.lblPileWidth.Name = "lblPileWidth";
            this.lblPileWidth.Size = new System.Drawing.Size(93, 17);
            this.lblPileWidth.TabIndex = 12;
            this.lblPileWidth.Text = "Pile Width (ft)";
            this.lblPileWidth.TextAlign = ContentAlignment.MiddleRight;

            this.lblNumPiles.AutoSize = true;
            this.lblNumPiles.BackColor = Color.Transparent;
            this.lblNumPiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNumPiles.ForeColor = Color.White;
            this.lblNumPiles.Location = new System.Drawing.Point(107, 97);
            this.lblNumPiles.Name = "lblNumPiles";
            this.lblNumPiles.Size = new System.Drawing.Size(80, 17);
            this.lblNumPiles.TabIndex = 10;
            this.lblNumPiles.Text = "No. of Piles\r\n";
            this.lblNumPiles.TextAlign = ContentAlignment.MiddleRight;

            this.gboxSubstructureData.BackColor = Color.Transparent;
            this.gboxSubstructureData.Controls.Add(this.label23);
            this.gboxSubstructureData.Controls.Add(this.tbSubNumber);
            this.gboxSubstructureData.Controls.Add(this.comboApplyVaryDepthLt);
            this.gboxSubstructureData.Controls.Add(this.gboxSubNameType);
            this.gboxSubstructureData.Controls.Add(this.lblApplyVariableDepth);
            this.gboxSubstructureData.Controls.Add(this.lblRtSide);
            this.gboxSubstructureData.Controls.Add(this.lblLtSide);
            this.gboxSubstructureData.Controls.Add(this.comboApplyVaryDepthRt);
            this.gboxSubstructureData.Controls.Add(this.lblBridgeSkew);
            this.gboxSubstructureData.Controls.Add(this.tbBridgeSkew);
            this.gboxSubstructureData.Controls.Add(this.comboSubEntryNumber);
            this.gboxSubstructureData.Controls.Add(this.lblEntryNo);
            this.gboxSubstructureData.Controls.Add(this.tbSubItemStation);
            this.gboxSubstructureData.Controls.Add(this.lblCLStation);
            this.gboxSubstructureData.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gboxSubstructureData.ForeColor = Color.White;
            this.gboxSubstructureData.Location = new System.Drawing.Point(37, 12);
            this.gboxSubstructureData.Name = "gboxSubstructureData";
            this.gboxSubstructureData.Size = new System.Drawing.Size(1054, 97);
            this.gboxSubstructureData.TabIndex = 18;
            this.gboxSubstructureData.TabStop = false;
            this.gboxSubstructureData.Text = "Bridge Substructure Data";

            this.label23.AutoSize = true;
            this.label23.BackColor = Color.Transparent;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = Color.White;
            this.label23.Location = new System.Drawing.Point(26, 28);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(81, 18);
            this.label23.TabIndex = 19;
            this.label23.Text = "Select Item";

            this.tbSubNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.helpProvider1.SetHelpKeyword(this.tbSubNumber, "15");
            this.helpProvider1.SetHelpNavigator(this.tbSubNumber, HelpNavigator.TopicId);
            this.tbSubNumber.Location = new System.Drawing.Point(129, 61);
            this.tbSubNumber.Name = "tbSubNumber";
            this.helpProvider1.SetShowHelp(this.tbSubNumber, true);
            this.tbSubNumber.Size = new System.Drawing.Size(60, 23);
            this.tbSubNumber.TabIndex = 1;
            this.tbSubNumber.TextAlign = HorizontalAlignment.Center;
            this.tbSubNumber.TextChanged += new System.EventHandler(this.tbSubNumber_TextChanged);

            this.gboxSubNameType.Controls.Add(this.lblSubNameType);
            this.gboxSubNameType.Controls.Add(this.radioPier);
            this.gboxSubNameType.Controls.Add(this.radioAbutment);
            this.gboxSubNameType.Controls.Add(this.radioBent);
            this.gboxSubNameType.Location = new System.Drawing.Point(209, 15);
            this.gboxSubNameType.Name = "gboxSubNameType";
            this.gboxSubNameType.Size = new System.Drawing.Size(314, 71);
            this.gboxSubNameType.TabIndex = 3;
            this.gboxSubNameType.TabStop = false;

            this.lblSubNameType.AutoSize = true;
            this.lblSubNameType.BackColor = Color.Transparent;
            this.lblSubNameType.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubNameType.ForeColor = Color.White;
            this.lblSubNameType.Location = new System.Drawing.Point(23, 14);
            this.lblSubNameType.Name = "lblSubNameType";
            this.lblSubNameType.Size = new System.Drawing.Size(211, 18);
            this.lblSubNameType.TabIndex = 12;
            this.lblSubNameType.Text = "Name of Substructure Element";

            this.lblApplyVariableDepth.AutoSize = true;
            this.lblApplyVariableDepth.BackColor = Color.Transparent;
            this.lblApplyVariableDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.lblApplyVariableDepth.ForeColor = Color.White;
            this.lblApplyVariableDepth.Location = new System.Drawing.Point(827, 16);
            this.lblApplyVariableDepth.Name = "lblApplyVariableDepth";
            this.lblApplyVariableDepth.Size = new System.Drawing.Size(209, 18);
            this.lblApplyVariableDepth.TabIndex = 18;
            this.lblApplyVariableDepth.Text = "Apply Variable Structural Depth";

            this.lblRtSide.AutoSize = true;
            this.lblRtSide.BackColor = Color.Transparent;
            this.lblRtSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblRtSide.ForeColor = Color.White;
            this.lblRtSide.Location = new System.Drawing.Point(950, 38);
            this.lblRtSide.Name = "lblRtSide";
            this.lblRtSide.Size = new System.Drawing.Size(69, 16);
            this.lblRtSide.TabIndex = 17;
            this.lblRtSide.Text = "Right Side";
            this.lblRtSide.TextAlign = ContentAlignment.MiddleRight;

            this.lblLtSide.AutoSize = true;
            this.lblLtSide.BackColor = Color.Transparent;
            this.lblLtSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLtSide.ForeColor = Color.White;
            this.lblLtSide.Location = new System.Drawing.Point(838, 38);
            this.lblLtSide.Name = "lblLtSide";
            this.lblLtSide.Size = new System.Drawing.Size(59, 16);
            this.lblLtSide.TabIndex = 14;
            this.lblLtSide.Text = "Left Side";
            this.lblLtSide.TextAlign = ContentAlignment.MiddleRight;

            this.lblBridgeSkew.AutoSize = true;
            this.lblBridgeSkew.BackColor = Color.Transparent;
            this.lblBridgeSkew.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblBridgeSkew.ForeColor = Color.White;
            this.lblBridgeSkew.Location = new System.Drawing.Point(691, 29);
            this.lblBridgeSkew.Name = "lblBridgeSkew";
            this.lblBridgeSkew.Size = new System.Drawing.Size(91, 18);
            this.lblBridgeSkew.TabIndex = 7;
            this.lblBridgeSkew.Text = "Bridge Skew";

            this.lblEntryNo.AutoSize = true;
            this.lblEntryNo.BackColor = Color.Transparent;
            this.lblEntryNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblEntryNo.ForeColor = Color.White;
            this.lblEntryNo.Location = new System.Drawing.Point(119, 29);
            this.lblEntryNo.Name = "lblEntryNo";
            this.lblEntryNo.Size = new System.Drawing.Size(84, 18);
            this.lblEntryNo.TabIndex = 1;
            this.lblEntryNo.Text = "Name / No.";

            this.lblCLStation.AutoSize = true;
            this.lblCLStation.BackColor = Color.Transparent;
            this.lblCLStation.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCLStation.ForeColor = Color.White;
            this.lblCLStation.Location = new System.Drawing.Point(554, 29);
            this.lblCLStation.Name = "lblCLStation";
            this.lblCLStation.Size = new System.Drawing.Size(103, 18);
            this.lblCLStation.TabIndex = 3;
            this.lblCLStation.Text = "C/L Station (ft)";

            this.dataGridSummaryBridgeItems.AllowUserToAddRows = false;
            this.dataGridSummaryBridgeItems.AllowUserToDeleteRows = false;
            this.dataGridSummaryBridgeItems.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.White;
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.dataGridSummaryBridgeItems.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridSummaryBridgeItems.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridSummaryBridgeItems.BackgroundColor = Color.Silver;
            this.dataGridSummaryBridgeItems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridSummaryBridgeItems.Columns.AddRange(new DataGridViewColumn[] {
            this.ColItem,
            this.Number,
            this.colStation,
            this.ColSkew,
            this.FoundationType,
            this.ColColTopWidth,
            this.ColColBotWidth,
            this.ColFtgWidth,
            this.ColFtgHt,
            this.ColBOF,
            this.ColBOT,
            this.ColPileWidth,
            this.ColPTE,
            this.ColNumPiles,
            this.ColPileSpacing,
            this.ColVarDepthLt,
            this.ColVarDepthRt});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = Color.White;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridSummaryBridgeItems.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridSummaryBridgeItems.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridSummaryBridgeItems.Location = new System.Drawing.Point(3, 35);
            this.dataGridSummaryBridgeItems.Name = "dataGridSummaryBridgeItems";
            this.dataGridSummaryBridgeItems.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridSummaryBridgeItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridSummaryBridgeItems.RowHeadersWidth = 20;
            this.dataGridSummaryBridgeItems.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.dataGridSummaryBridgeItems.Size = new System.Drawing.Size(1113, 198);
            this.dataGridSummaryBridgeItems.TabIndex = 25;

            this.ColItem.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColItem.HeaderText = "Item";
            this.ColItem.MinimumWidth = 8;
            this.ColItem.Name = "ColItem";
            this.ColItem.ReadOnly = true;
            this.ColItem.Width = 62;

            this.Number.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Number.HeaderText = "No.";
            this.Number.MinimumWidth = 8;
            this.Number.Name = "Number";
            this.Number.ReadOnly = true;
            this.Number.Width = 35;

            this.colStation.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colStation.HeaderText = "Station";
            this.colStation.MinimumWidth = 8;
            this.colStation.Name = "colStation";
            this.colStation.ReadOnly = true;
            this.colStation.Width = 81;

            this.ColSkew.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColSkew.HeaderText = "Bridge Skew";
            this.ColSkew.MinimumWidth = 8;
            this.ColSkew.Name = "ColSkew";
            this.ColSkew.ReadOnly = true;
            this.ColSkew.Width = 65;

            this.FoundationType.HeaderText = "Type";
            this.FoundationType.MinimumWidth = 8;
            this.FoundationType.Name = "FoundationType";
            this.FoundationType.ReadOnly = true;
            this.FoundationType.Width = 68;

            this.ColColTopWidth.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColColTopWidth.HeaderText = "Col. Top Width";
            this.ColColTopWidth.MinimumWidth = 8;
            this.ColColTopWidth.Name = "ColColTopWidth";
            this.ColColTopWidth.ReadOnly = true;
            this.ColColTopWidth.Width = 65;

            this.ColColBotWidth.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColColBotWidth.HeaderText = "Col. Bottom Width";
            this.ColColBotWidth.MinimumWidth = 8;
            this.ColColBotWidth.Name = "ColColBotWidth";
            this.ColColBotWidth.ReadOnly = true;
            this.ColColBotWidth.Width = 65;

            this.ColFtgWidth.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColFtgWidth.HeaderText = "Footing Width";
            this.ColFtgWidth.MinimumWidth = 8;
            this.ColFtgWidth.Name = "ColFtgWidth";
            this.ColFtgWidth.ReadOnly = true;
            this.ColFtgWidth.Width = 65;

            this.ColFtgHt.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColFtgHt.HeaderText = "Footing Height";
            this.ColFtgHt.MinimumWidth = 8;
            this.ColFtgHt.Name = "ColFtgHt";
            this.ColFtgHt.ReadOnly = true;
            this.ColFtgHt.Width = 65;

            this.ColBOF.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColBOF.HeaderText = "BOF";
            this.ColBOF.MinimumWidth = 8;
            this.ColBOF.Name = "ColBOF";
            this.ColBOF.ReadOnly = true;
            this.ColBOF.Width = 55;

            this.ColBOT.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColBOT.HeaderText = "BOT";
            this.ColBOT.MinimumWidth = 8;
            this.ColBOT.Name = "ColBOT";
            this.ColBOT.ReadOnly = true;
            this.ColBOT.Width = 55;

            this.ColPileWidth.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColPileWidth.HeaderText = "Pile Width";
            this.ColPileWidth.MinimumWidth = 8;
            this.ColPileWidth.Name = "ColPileWidth";
            this.ColPileWidth.ReadOnly = true;
            this.ColPileWidth.Width = 65;

            this.ColPTE.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColPTE.HeaderText = "PTE";
            this.ColPTE.MinimumWidth = 8;
            this.ColPTE.Name = "ColPTE";
            this.ColPTE.ReadOnly = true;
            this.ColPTE.Width = 50;

            this.ColNumPiles.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColNumPiles.HeaderText = "Num Piles";
            this.ColNumPiles.MinimumWidth = 8;
            this.ColNumPiles.Name = "ColNumPiles";
            this.ColNumPiles.ReadOnly = true;
            this.ColNumPiles.Width = 50;

            this.ColPileSpacing.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColPileSpacing.HeaderText = "Pile Spacing";
            this.ColPileSpacing.MinimumWidth = 8;
            this.ColPileSpacing.Name = "ColPileSpacing";
            this.ColPileSpacing.ReadOnly = true;
            this.ColPileSpacing.Width = 75;

            this.ColVarDepthLt.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColVarDepthLt.HeaderText = "Variable Depth Lt. Side";
            this.ColVarDepthLt.MinimumWidth = 8;
            this.ColVarDepthLt.Name = "ColVarDepthLt";
            this.ColVarDepthLt.ReadOnly = true;
            this.ColVarDepthLt.Width = 80;

            this.ColVarDepthRt.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColVarDepthRt.HeaderText = "Variable Depth Rt. Side";
            this.ColVarDepthRt.MinimumWidth = 8;
            this.ColVarDepthRt.Name = "ColVarDepthRt";
            this.ColVarDepthRt.ReadOnly = true;
            this.ColVarDepthRt.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ColVarDepthRt.Width = 80;

            this.lblSummaryBridgeItems.BackColor = Color.Transparent;
            this.lblSummaryBridgeItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSummaryBridgeItems.Location = new System.Drawing.Point(362, 0);
            this.lblSummaryBridgeItems.Name = "lblSummaryBridgeItems";
            this.lblSummaryBridgeItems.Size = new System.Drawing.Size(332, 32);
            this.lblSummaryBridgeItems.TabIndex = 26;
            this.lblSummaryBridgeItems.Text = "Summary of Bridge Substructure Items";
            this.lblSummaryBridgeItems.TextAlign = ContentAlignment.MiddleCenter;

            this.tabCrossSection.BackColor = Color.FromArgb(45, 45, 48);
            this.tabCrossSection.Controls.Add(this.gboxXSInput);
            this.tabCrossSection.Controls.Add(this.listViewXS);
            this.tabCrossSection.Controls.Add(this.gboxXSCollectionInfo);
            this.tabCrossSection.Location = new System.Drawing.Point(4, 28);
            this.tabCrossSection.Name = "tabCrossSection";
            this.tabCrossSection.Size = new System.Drawing.Size(1113, 657);
            this.tabCrossSection.TabIndex = 5;
            this.tabCrossSection.Text = "Cross-Sections";

            this.listViewXS.Columns.AddRange(new ColumnHeader[] {
            this.columnPtNo,
            this.columnFromItem,
            this.columnHorizDist,
            this.columnVertDist,
            this.columnAddVertAdjust,
            this.columnXSDescription,
            this.columnXSStation,
            this.columnXSElev});
            this.listViewXS.ContextMenuStrip = this.contextMenuXSData;
            this.listViewXS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.listViewXS.FullRowSelect = true;
            this.listViewXS.GridLines = true;
            this.listViewXS.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewXS.HideSelection = false;
            this.listViewXS.Location = new System.Drawing.Point(408, 139);
            this.listViewXS.Name = "listViewXS";
            this.listViewXS.Size = new System.Drawing.Size(700, 359);
            this.listViewXS.TabIndex = 1;
            this.listViewXS.UseCompatibleStateImageBehavior = false;
            this.listViewXS.View = View.Details;
            this.listViewXS.Visible = false;

            this.columnPtNo.Text = "Pt.";
            this.columnPtNo.Width = 36;

            this.columnFromItem.Text = "From";
            this.columnFromItem.TextAlign = HorizontalAlignment.Center;

            this.columnHorizDist.Text = "Horiz. Dist.";
            this.columnHorizDist.TextAlign = HorizontalAlignment.Center;
            this.columnHorizDist.Width = 101;

            this.columnVertDist.Text = "Vertical Dist.";
            this.columnVertDist.TextAlign = HorizontalAlignment.Center;
            this.columnVertDist.Width = 103;

            this.columnAddVertAdjust.Text = "Add V Adjust.";
            this.columnAddVertAdjust.TextAlign = HorizontalAlignment.Center;
            this.columnAddVertAdjust.Width = 112;

            this.columnXSDescription.Text = "Description";
            this.columnXSDescription.Width = 100;

            this.columnXSStation.Text = "Station";
            this.columnXSStation.TextAlign = HorizontalAlignment.Center;
            this.columnXSStation.Width = 98;

            this.columnXSElev.Text = "Elevation";
            this.columnXSElev.TextAlign = HorizontalAlignment.Center;
            this.columnXSElev.Width = 84;

            this.tabHydraulics.BackColor = Color.FromArgb(45, 45, 48);
            this.tabHydraulics.Controls.Add(this.stressCheckbox);
            this.tabHydraulics.Controls.Add(this.estimeRiskBtn);
            this.tabHydraulics.Controls.Add(this.hydraulicsButton);
            this.tabHydraulics.Controls.Add(this.dischargeCheckbox);
            this.tabHydraulics.Controls.Add(this.toggleRatingCurveBtn);
            this.tabHydraulics.Controls.Add(this.velocityCheckbox);
            this.tabHydraulics.Controls.Add(this.solveGroupBox);
            this.tabHydraulics.Controls.Add(this.caseGroupBox);
            this.tabHydraulics.Controls.Add(this.hydraulicsPanel);
            this.tabHydraulics.Controls.Add(this.groupBox1);
            this.tabHydraulics.Location = new System.Drawing.Point(4, 28);
            this.tabHydraulics.Name = "tabHydraulics";
            this.tabHydraulics.Padding = new Padding(3);
            this.tabHydraulics.Size = new System.Drawing.Size(1113, 657);
            this.tabHydraulics.TabIndex = 6;
            this.tabHydraulics.Text = "Hydraulics";

            this.stressCheckbox.AutoSize = true;
            this.stressCheckbox.Location = new System.Drawing.Point(599, 406);
            this.stressCheckbox.Name = "stressCheckbox";
            this.stressCheckbox.Size = new System.Drawing.Size(115, 20);
            this.stressCheckbox.TabIndex = 22;
            this.stressCheckbox.Text = "Shear Stress";
            this.stressCheckbox.UseVisualStyleBackColor = true;
            this.stressCheckbox.CheckedChanged += new System.EventHandler(this.stressCheck_Changed);
            this.stressCheckbox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.stressCheckbox.MouseHover += new System.EventHandler(this.stressCheckbox_MouseHover);

            this.estimeRiskBtn.ForeColor = Color.Black;
            this.estimeRiskBtn.Location = new System.Drawing.Point(8, 574);
            this.estimeRiskBtn.Name = "estimeRiskBtn";
            this.estimeRiskBtn.Size = new System.Drawing.Size(349, 30);
            this.estimeRiskBtn.TabIndex = 3;
            this.estimeRiskBtn.Text = "Risk Analysis";
            this.estimeRiskBtn.UseVisualStyleBackColor = true;
            this.estimeRiskBtn.Click += new System.EventHandler(this.estimeRiskBtn_Click);
            this.estimeRiskBtn.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.estimeRiskBtn.MouseHover += new System.EventHandler(this.estimeRiskBtn_MouseHover);

            this.hydraulicsButton.ForeColor = Color.Black;
            this.hydraulicsButton.Location = new System.Drawing.Point(8, 538);
            this.hydraulicsButton.Name = "hydraulicsButton";
            this.hydraulicsButton.Size = new System.Drawing.Size(349, 30);
            this.hydraulicsButton.TabIndex = 3;
            this.hydraulicsButton.Text = "Solve";
            this.hydraulicsButton.UseVisualStyleBackColor = true;
            this.hydraulicsButton.Click += new System.EventHandler(this.solveButton_Click);
            this.hydraulicsButton.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.hydraulicsButton.MouseHover += new System.EventHandler(this.hydraulicsButton_MouseHover);

            this.dischargeCheckbox.AutoSize = true;
            this.dischargeCheckbox.Location = new System.Drawing.Point(464, 406);
            this.dischargeCheckbox.Name = "dischargeCheckbox";
            this.dischargeCheckbox.Size = new System.Drawing.Size(128, 20);
            this.dischargeCheckbox.TabIndex = 22;
            this.dischargeCheckbox.Text = "Unit Discharge";
            this.dischargeCheckbox.UseVisualStyleBackColor = true;
            this.dischargeCheckbox.CheckedChanged += new System.EventHandler(this.dischargeCheck_Changed);
            this.dischargeCheckbox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.dischargeCheckbox.MouseHover += new System.EventHandler(this.dischargeCheckbox_MouseHover);

            this.toggleRatingCurveBtn.ForeColor = Color.Black;
            this.helpProvider1.SetHelpKeyword(this.toggleRatingCurveBtn, "55");
            this.helpProvider1.SetHelpNavigator(this.toggleRatingCurveBtn, HelpNavigator.TopicId);
            this.toggleRatingCurveBtn.Location = new System.Drawing.Point(870, 400);
            this.toggleRatingCurveBtn.Name = "toggleRatingCurveBtn";
            this.helpProvider1.SetShowHelp(this.toggleRatingCurveBtn, true);
            this.toggleRatingCurveBtn.Size = new System.Drawing.Size(234, 30);
            this.toggleRatingCurveBtn.TabIndex = 19;
            this.toggleRatingCurveBtn.Text = "Show Rating Curve";
            this.toggleRatingCurveBtn.UseVisualStyleBackColor = true;
            this.toggleRatingCurveBtn.Click += new System.EventHandler(this.toggleRatingCurveBtn_Click);
            this.toggleRatingCurveBtn.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.toggleRatingCurveBtn.MouseHover += new System.EventHandler(this.toggleRatingCurveBtn_MouseHover);

            this.velocityCheckbox.AutoSize = true;
            this.velocityCheckbox.Location = new System.Drawing.Point(375, 406);
            this.velocityCheckbox.Name = "velocityCheckbox";
            this.velocityCheckbox.Size = new System.Drawing.Size(82, 20);
            this.velocityCheckbox.TabIndex = 21;
            this.velocityCheckbox.Text = "Velocity";
            this.velocityCheckbox.UseVisualStyleBackColor = true;
            this.velocityCheckbox.CheckedChanged += new System.EventHandler(this.velocityCheck_Changed);
            this.velocityCheckbox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.velocityCheckbox.MouseHover += new System.EventHandler(this.velocityCheckbox_MouseHover);

            this.solveGroupBox.Controls.Add(this.backWaterTextBox);
            this.solveGroupBox.Controls.Add(this.labelBackWater);
            this.solveGroupBox.Controls.Add(this.rightOverbankBtn);
            this.solveGroupBox.Controls.Add(this.leftOverbankBtn);
            this.solveGroupBox.Controls.Add(this.manGroupBox);
            this.solveGroupBox.Controls.Add(this.velLabel);
            this.solveGroupBox.Controls.Add(this.xsSlices);
            this.solveGroupBox.Controls.Add(this.flowRateTextBox);
            this.solveGroupBox.Controls.Add(this.flowRateLabel);
            this.solveGroupBox.Controls.Add(this.normalizationTextBox);
            this.solveGroupBox.Controls.Add(this.slopeTextBox);
            this.solveGroupBox.Controls.Add(this.knownHydraulicsLabel4);
            this.solveGroupBox.Controls.Add(this.wselTextBox);
            this.solveGroupBox.Controls.Add(this.wselLabel);
            this.solveGroupBox.Controls.Add(this.label14);
            this.solveGroupBox.Controls.Add(this.knownHydraulicsLabel3);
            this.solveGroupBox.Controls.Add(this.overBanksComboBox);
            this.solveGroupBox.Location = new System.Drawing.Point(8, 135);
            this.solveGroupBox.Name = "solveGroupBox";
            this.solveGroupBox.Size = new System.Drawing.Size(349, 397);
            this.solveGroupBox.TabIndex = 2;
            this.solveGroupBox.TabStop = false;

            this.backWaterTextBox.Location = new System.Drawing.Point(140, 323);
            this.backWaterTextBox.Name = "backWaterTextBox";
            this.backWaterTextBox.Size = new System.Drawing.Size(185, 22);
            this.backWaterTextBox.TabIndex = 20;
            this.backWaterTextBox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.backWaterTextBox.MouseHover += new System.EventHandler(this.backWaterTextBox_MouseHover_1);

            this.labelBackWater.AutoSize = true;
            this.labelBackWater.Location = new System.Drawing.Point(17, 326);
            this.labelBackWater.Name = "labelBackWater";
            this.labelBackWater.Size = new System.Drawing.Size(87, 16);
            this.labelBackWater.TabIndex = 19;
            this.labelBackWater.Text = "Back Water";

            this.rightOverbankBtn.Enabled = false;
            this.rightOverbankBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.rightOverbankBtn.ForeColor = Color.Black;
            this.rightOverbankBtn.Location = new System.Drawing.Point(190, 237);
            this.rightOverbankBtn.Name = "rightOverbankBtn";
            this.rightOverbankBtn.Size = new System.Drawing.Size(135, 30);
            this.rightOverbankBtn.TabIndex = 19;
            this.rightOverbankBtn.Text = "Add Right Overbank";
            this.rightOverbankBtn.UseVisualStyleBackColor = true;
            this.rightOverbankBtn.Click += new System.EventHandler(this.rightOverbankBtn_Click);
            this.rightOverbankBtn.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.rightOverbankBtn.MouseHover += new System.EventHandler(this.rightOverbankBtn_MouseHover);

            this.leftOverbankBtn.Enabled = false;
            this.leftOverbankBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.leftOverbankBtn.ForeColor = Color.Black;
            this.leftOverbankBtn.Location = new System.Drawing.Point(20, 237);
            this.leftOverbankBtn.Name = "leftOverbankBtn";
            this.leftOverbankBtn.Size = new System.Drawing.Size(135, 30);
            this.leftOverbankBtn.TabIndex = 19;
            this.leftOverbankBtn.Text = "Add Left Overbank";
            this.leftOverbankBtn.UseVisualStyleBackColor = true;
            this.leftOverbankBtn.Click += new System.EventHandler(this.leftOverbankBtn_Click);
            this.leftOverbankBtn.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.leftOverbankBtn.MouseHover += new System.EventHandler(this.leftOverbankBtn_MouseHover);

            this.manGroupBox.Controls.Add(this.multipleManButton);
            this.manGroupBox.Controls.Add(this.singleManButton);
            this.manGroupBox.Controls.Add(this.manningsButton);
            this.manGroupBox.Controls.Add(this.manningsTextBox);
            this.manGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.manGroupBox.ForeColor = Color.White;
            this.manGroupBox.Location = new System.Drawing.Point(6, 51);
            this.manGroupBox.Name = "manGroupBox";
            this.manGroupBox.Size = new System.Drawing.Size(337, 104);
            this.manGroupBox.TabIndex = 4;
            this.manGroupBox.TabStop = false;
            this.manGroupBox.Text = "Mannings";

            this.multipleManButton.AutoSize = true;
            this.multipleManButton.Location = new System.Drawing.Point(183, 25);
            this.multipleManButton.Name = "multipleManButton";
            this.multipleManButton.Size = new System.Drawing.Size(136, 21);
            this.multipleManButton.TabIndex = 21;
            this.multipleManButton.Text = "Multiple Values";
            this.multipleManButton.UseVisualStyleBackColor = true;
            this.multipleManButton.CheckedChanged += new System.EventHandler(this.multipleManButton_CheckedChanged);
            this.multipleManButton.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.multipleManButton.MouseHover += new System.EventHandler(this.multipleManButton_MouseHover);

            this.singleManButton.AutoSize = true;
            this.singleManButton.Location = new System.Drawing.Point(14, 25);
            this.singleManButton.Name = "singleManButton";
            this.singleManButton.Size = new System.Drawing.Size(117, 21);
            this.singleManButton.TabIndex = 20;
            this.singleManButton.Text = "Single Value";
            this.singleManButton.UseVisualStyleBackColor = true;
            this.singleManButton.CheckedChanged += new System.EventHandler(this.singleManButton_CheckedChanged);
            this.singleManButton.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.singleManButton.MouseHover += new System.EventHandler(this.singleManButton_MouseHover);

            this.manningsButton.ForeColor = Color.Black;
            this.manningsButton.Location = new System.Drawing.Point(56, 59);
            this.manningsButton.Name = "manningsButton";
            this.manningsButton.Size = new System.Drawing.Size(234, 30);
            this.manningsButton.TabIndex = 19;
            this.manningsButton.Text = "Select Mannings on Chart";
            this.manningsButton.UseVisualStyleBackColor = true;
            this.manningsButton.Click += new System.EventHandler(this.manningsButton_Click);
            this.manningsButton.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.manningsButton.MouseHover += new System.EventHandler(this.manningsButton_MouseHover);

            this.manningsTextBox.Location = new System.Drawing.Point(82, 63);
            this.manningsTextBox.Name = "manningsTextBox";
            this.manningsTextBox.Size = new System.Drawing.Size(179, 23);
            this.manningsTextBox.TabIndex = 16;
            this.manningsTextBox.TextChanged += new System.EventHandler(this.manningsTextBox_TextChanged);
            this.manningsTextBox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.manningsTextBox.MouseHover += new System.EventHandler(this.manningsTextBox_MouseHover);

            this.velLabel.AutoSize = true;
            this.velLabel.Location = new System.Drawing.Point(17, 359);
            this.velLabel.Name = "velLabel";
            this.velLabel.Size = new System.Drawing.Size(73, 16);
            this.velLabel.TabIndex = 16;
            this.velLabel.Text = "XS Slices";
            this.velLabel.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.velLabel.MouseHover += new System.EventHandler(this.velLabel_MouseHover);

            this.xsSlices.Location = new System.Drawing.Point(140, 357);
            this.xsSlices.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.xsSlices.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.xsSlices.Name = "xsSlices";
            this.xsSlices.ReadOnly = true;
            this.xsSlices.Size = new System.Drawing.Size(185, 22);
            this.xsSlices.TabIndex = 15;
            this.xsSlices.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.xsSlices.ValueChanged += new System.EventHandler(this.velocityUpDown_ValueChanged);

            this.flowRateTextBox.Location = new System.Drawing.Point(140, 23);
            this.flowRateTextBox.Name = "flowRateTextBox";
            this.flowRateTextBox.Size = new System.Drawing.Size(185, 22);
            this.flowRateTextBox.TabIndex = 14;
            this.flowRateTextBox.TextChanged += new System.EventHandler(this.flowRateTextBox_TextChanged);
            this.flowRateTextBox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.flowRateTextBox.MouseHover += new System.EventHandler(this.flowRateTextBox_MouseHover);

            this.flowRateLabel.AutoSize = true;
            this.flowRateLabel.Location = new System.Drawing.Point(17, 26);
            this.flowRateLabel.Name = "flowRateLabel";
            this.flowRateLabel.Size = new System.Drawing.Size(18, 16);
            this.flowRateLabel.TabIndex = 13;
            this.flowRateLabel.Text = "Q";

            this.normalizationTextBox.Location = new System.Drawing.Point(140, 288);
            this.normalizationTextBox.Name = "normalizationTextBox";
            this.normalizationTextBox.Size = new System.Drawing.Size(185, 22);
            this.normalizationTextBox.TabIndex = 17;
            this.normalizationTextBox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.normalizationTextBox.MouseHover += new System.EventHandler(this.normalizationTextBox_MouseHover);

            this.slopeTextBox.Location = new System.Drawing.Point(140, 163);
            this.slopeTextBox.Name = "slopeTextBox";
            this.slopeTextBox.Size = new System.Drawing.Size(185, 22);
            this.slopeTextBox.TabIndex = 17;
            this.slopeTextBox.TextChanged += new System.EventHandler(this.slopeTextBox_TextChanged);
            this.slopeTextBox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.slopeTextBox.MouseHover += new System.EventHandler(this.slopeTextBox_MouseHover);

            this.knownHydraulicsLabel4.AutoSize = true;
            this.knownHydraulicsLabel4.Location = new System.Drawing.Point(17, 203);
            this.knownHydraulicsLabel4.Name = "knownHydraulicsLabel4";
            this.knownHydraulicsLabel4.Size = new System.Drawing.Size(82, 16);
            this.knownHydraulicsLabel4.TabIndex = 10;
            this.knownHydraulicsLabel4.Text = "Overbanks";

            this.wselTextBox.Location = new System.Drawing.Point(140, 23);
            this.wselTextBox.Name = "wselTextBox";
            this.wselTextBox.Size = new System.Drawing.Size(185, 22);
            this.wselTextBox.TabIndex = 15;
            this.wselTextBox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.wselTextBox.MouseHover += new System.EventHandler(this.wselTextBox_MouseHover);

            this.wselLabel.AutoSize = true;
            this.wselLabel.Location = new System.Drawing.Point(17, 26);
            this.wselLabel.Name = "wselLabel";
            this.wselLabel.Size = new System.Drawing.Size(49, 16);
            this.wselLabel.TabIndex = 8;
            this.wselLabel.Text = "WSEL";

            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(17, 278);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(102, 32);
            this.label14.TabIndex = 4;
            this.label14.Text = "Normalization\r\nAngle";

            this.knownHydraulicsLabel3.AutoSize = true;
            this.knownHydraulicsLabel3.Location = new System.Drawing.Point(17, 166);
            this.knownHydraulicsLabel3.Name = "knownHydraulicsLabel3";
            this.knownHydraulicsLabel3.Size = new System.Drawing.Size(48, 16);
            this.knownHydraulicsLabel3.TabIndex = 4;
            this.knownHydraulicsLabel3.Text = "Slope";

            this.overBanksComboBox.FormattingEnabled = true;
            this.overBanksComboBox.Items.AddRange(new object[] {
            "None",
            "Left",
            "Right",
            "Both"});
            this.overBanksComboBox.Location = new System.Drawing.Point(140, 200);
            this.overBanksComboBox.Name = "overBanksComboBox";
            this.overBanksComboBox.Size = new System.Drawing.Size(185, 24);
            this.overBanksComboBox.TabIndex = 18;
            this.overBanksComboBox.SelectedIndexChanged += new System.EventHandler(this.overBanksComboBox_SelectedIndexChanged);
            this.overBanksComboBox.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.overBanksComboBox.MouseHover += new System.EventHandler(this.overBanksComboBox_MouseHover);

            this.caseGroupBox.Controls.Add(this.solveHydraulicsLabel);
            this.caseGroupBox.Controls.Add(this.XSHydraulicsLabel);
            this.caseGroupBox.Controls.Add(this.chartHydraulicsLabel);
            this.caseGroupBox.Controls.Add(this.solveHydraulicsCombo);
            this.caseGroupBox.Controls.Add(this.XSHydraulicsCombo);
            this.caseGroupBox.Controls.Add(this.chartHydraulicsCombo);
            this.caseGroupBox.Location = new System.Drawing.Point(8, 0);
            this.caseGroupBox.Name = "caseGroupBox";
            this.caseGroupBox.Size = new System.Drawing.Size(349, 133);
            this.caseGroupBox.TabIndex = 1;
            this.caseGroupBox.TabStop = false;

            this.solveHydraulicsLabel.AutoSize = true;
            this.solveHydraulicsLabel.Location = new System.Drawing.Point(17, 99);
            this.solveHydraulicsLabel.Name = "solveHydraulicsLabel";
            this.solveHydraulicsLabel.Size = new System.Drawing.Size(47, 16);
            this.solveHydraulicsLabel.TabIndex = 5;
            this.solveHydraulicsLabel.Text = "Solve";

            this.XSHydraulicsLabel.AutoSize = true;
            this.XSHydraulicsLabel.Location = new System.Drawing.Point(17, 60);
            this.XSHydraulicsLabel.Name = "XSHydraulicsLabel";
            this.XSHydraulicsLabel.Size = new System.Drawing.Size(26, 16);
            this.XSHydraulicsLabel.TabIndex = 4;
            this.XSHydraulicsLabel.Text = "XS";

            this.chartHydraulicsLabel.AutoSize = true;
            this.chartHydraulicsLabel.Location = new System.Drawing.Point(17, 21);
            this.chartHydraulicsLabel.Name = "chartHydraulicsLabel";
            this.chartHydraulicsLabel.Size = new System.Drawing.Size(43, 16);
            this.chartHydraulicsLabel.TabIndex = 3;
            this.chartHydraulicsLabel.Text = "Case";

            this.solveHydraulicsCombo.FormattingEnabled = true;
            this.solveHydraulicsCombo.Items.AddRange(new object[] {
            "Flow Rate",
            "WSEL"});
            this.solveHydraulicsCombo.Location = new System.Drawing.Point(140, 96);
            this.solveHydraulicsCombo.Name = "solveHydraulicsCombo";
            this.solveHydraulicsCombo.Size = new System.Drawing.Size(185, 24);
            this.solveHydraulicsCombo.TabIndex = 2;
            this.solveHydraulicsCombo.SelectedIndexChanged += new System.EventHandler(this.solveHydraulicsCombo_SelectedIndexChanged);
            this.solveHydraulicsCombo.MouseLeave += new System.EventHandler(this.StatusStrip1Clear_MouseLeave);
            this.solveHydraulicsCombo.MouseHover += new System.EventHandler(this.solveHydraulicsCombo_MouseHover);

            this.XSHydraulicsCombo.FormattingEnabled = true;
            this.XSHydraulicsCombo.Location = new System.Drawing.Point(140, 57);
            this.XSHydraulicsCombo.Name = "XSHydraulicsCombo";
            this.XSHydraulicsCombo.Size = new System.Drawing.Size(185, 24);
            this.XSHydraulicsCombo.TabIndex = 1;
        }
        #endregion
    }
}

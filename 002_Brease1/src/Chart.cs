/*
 * Builds the superstructure and substructure menus and draws the bridge elevation on this form.
 * Menu click handlers write shared form state and then call Refresh to repaint. That state covers
 * the deck's SuperColor, SuperMaterial and SuperUseMaterial, the SuperVisible, SubVisible and
 * EntireVisible flags, and the Color, MatType, UseMaterial and Visible settings of entries in
 * colList, ftgList, tremieList and pileList. For each substructure item, DrawBridge calls
 * DrawSubstructureItem, whose Create methods append polygons to ColumnPoints and the other point
 * lists. DrawBridge then fills those polygons with the stored styles and clears the lists before
 * the next item. Labels are added once, and CreateSuperstructure rebuilds the deck polygon from
 * StationDepthList on each draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Brease1 {
  public sealed partial class Chart : System.Windows.Forms.Form{

    /// <summary>
    /// Copies the Visible entry's check state into both visibility flags and into every column,
    /// footing, tremie seal and pile entry, so all parts show or hide together.
    /// </summary>
    private void SetSubVisibility(ToolStripMenuItem toolEntire, ToolStripMenuItem toolVisible) {
      SuperVisible = toolVisible.Checked;
      SubVisible = toolVisible.Checked;
      foreach (var item in colList)
        item.Visible = toolVisible.Checked;
      foreach (var itNu in ftgList)
        itNu.Visible = toolVisible.Checked;
      foreach (var item in tremieList)
        item.Visible = toolVisible.Checked;
      foreach (var item in pileList)
        item.Visible = toolVisible.Checked;
    }

    /// <summary>
    /// Builds the superstructure menu: Visible, Color, and a Material submenu holding Concrete,
    /// Timber and Steel in that order. Each handler keeps the check marks and background colours in
    /// step with the Super fields it writes.
    /// </summary>
    private void CreateSuperMenuItems(ToolStripMenuItem toolEntire, ToolStripItemCollection toolSuper) {
      ToolStripMenuItem toolColor = new ToolStripMenuItem {Text = "Color"};
      ToolStripMenuItem toolVisible = new ToolStripMenuItem {Text = "Visible"};
      ToolStripMenuItem toolMaterial = new ToolStripMenuItem{Text = "Material"};
      ToolStripMenuItem toolConcrete = new ToolStripMenuItem{Text = "Concrete"};
      ToolStripMenuItem toolTimber = new ToolStripMenuItem{Text = "Timber"};
      ToolStripMenuItem toolSteel = new ToolStripMenuItem{Text = "Steel"};
      toolSuper.Add(toolVisible);
      toolSuper.Add(toolColor);
      toolSuper.Add(toolMaterial);
      toolMaterial.DropDownItems.Add(toolConcrete);
      toolMaterial.DropDownItems.Add(toolTimber);
      toolMaterial.DropDownItems.Add(toolSteel);

      // The Visible entry starts unchecked unless EntireVisible is already true.
      if(EntireVisible == true) toolVisible.Checked = true;

      // Cancelling the dialog changes nothing. On OK, the deck switches from texture to solid
      // colour: UseMaterial is cleared, the material check marks are cleared, and the Color
      // entry's background shows the chosen colour.
      toolColor.Click += (a, b) => {
        ColorDialog dlg = new ColorDialog();
        if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          return;
        SuperColor = dlg.Color;
        SuperUseMaterial = false;
        SuperMatType = "None";
        toolMaterial.DropDownItems[1].BackColor = Color.Transparent;

        toolMaterial.Checked = false;
        toolSteel.Checked = false;
        toolConcrete.Checked = false;
        toolTimber.Checked = false;

        toolColor.BackColor = dlg.Color;
        Refresh();
      };
      // Toggles only the deck flag. The Entire entry, which is item 0 of toolEntire's dropdown and
      // is cast to ToolStripMenuItem, is checked only when both the deck and the substructure are
      // visible. For example, with the deck turned off and the substructure on, Entire is
      // unchecked.
      toolVisible.Click += (a, b) => {
        SuperVisible = !SuperVisible;
        toolVisible.Checked = SuperVisible;
        
        if(SuperVisible==true && SubVisible==true) {
          EntireVisible = true;
          ((ToolStripMenuItem)toolEntire.DropDownItems[0]).Checked = true;
        } 
        else {
          EntireVisible = false;
          ((ToolStripMenuItem)toolEntire.DropDownItems[0]).Checked = false;
        }
        Refresh();
      };

      // Each material handler loads its texture from resources and sets the matching MatType text.
      // It then checks only that material and makes the Color entry transparent, because a solid
      // colour is no longer in use.
      toolConcrete.Click += (a, b) => {
        Image img = Utilities.BitmapFromResource("Concrete.jpg");
        SuperMaterial = img;
        SuperMatType = "concrete";
        SuperUseMaterial = true;
        toolMaterial.DropDownItems[1].BackColor = Color.Transparent;
        toolMaterial.Checked = true;
        toolSteel.Checked = false;
        toolConcrete.Checked = true;
        toolTimber.Checked = false;
        toolColor.BackColor = Color.Transparent;

        Refresh();
      };
      toolTimber.Click += (a, b) => {
        Image img = Utilities.BitmapFromResource("RoughWoodVert.jpg");
        SuperMaterial = img;
        SuperMatType = "timber";
        SuperUseMaterial = true;
        toolMaterial.DropDownItems[1].BackColor = Color.Transparent;
        toolMaterial.Checked = true;
        toolSteel.Checked = false;
        toolConcrete.Checked = false;
        toolTimber.Checked = true;
        toolColor.BackColor = Color.Transparent;
        Refresh();
      };
      
      toolSteel.Click += (a, b) => {
        Image img = Utilities.BitmapFromResource("RustedSteel.jpg");
        SuperMatType = "steel";
        SuperMaterial = img;
        SuperUseMaterial = true;
        toolMaterial.DropDownItems[1].BackColor = Color.Transparent;
        toolMaterial.Checked = true;
        toolSteel.Checked = true;
        toolConcrete.Checked = false;
        toolTimber.Checked = false;
        toolColor.BackColor = Color.Transparent;
        Refresh();
      };

    }

    /// <summary>
    /// Always adds Entire Substructure and Columns. Footings, Tremie Seals and Piles are added only
    /// when at least one sub item has a foundation type that uses them. The break after the first
    /// match keeps each menu from being added twice.
    /// </summary>
    private void CreateSubMenu(ToolStripMenuItem toolEntire, ToolStripItemCollection toolSub) {
      ToolStripMenuItem toolSub1 = new ToolStripMenuItem {Text = "Entire Substructure"};
      ToolStripMenuItem toolSub2 = new ToolStripMenuItem {Text = "Columns"};
      ToolStripMenuItem toolSub4 = new ToolStripMenuItem {Text = "Footings"};
      ToolStripMenuItem toolSub6 = new ToolStripMenuItem {Text = "Tremie Seals"};
      ToolStripMenuItem toolSub8 = new ToolStripMenuItem {Text = "Piles"};

      CreateSubMenuItems(toolEntire, toolSub, toolSub1);
      CreateSubMenuItems(toolEntire, toolSub, toolSub2);
      // Part menus hold Color then Material, so index 1 is the Material entry, tinted with the
      // first column's colour. ElementAt(0) throws if colList is empty.
      toolSub2.DropDownItems[1].BackColor = colList.ElementAt(0).Color;

      foreach (var item in Brease.SubItemsList) {
        if(item.FoundationType=="SF" || item.FoundationType=="SFS" || item.FoundationType=="PC" || item.FoundationType=="PCS") {
          CreateSubMenuItems(toolEntire, toolSub, toolSub4);
          foreach (var item2 in ftgList) {
             // Every pass overwrites the same background, so the Material entry ends up with the
             // colour of the last footing. For example, footings coloured A then B leave it
             // showing B.
             toolSub4.DropDownItems[1].BackColor = item2.Color;
          }
        break;
        }
      }
      foreach (var item in Brease.SubItemsList) {
        // Tremie seals exist only for the SFS and PCS foundation types.
        if(item.FoundationType=="SFS" || item.FoundationType=="PCS") {
          CreateSubMenuItems(toolEntire, toolSub, toolSub6);
          foreach (var item3 in tremieList) {
          toolSub6.DropDownItems[1].BackColor = item3.Color;
        }
          break;
        }  
      }
      foreach (var item in Brease.SubItemsList) {
        // Piles are drawn for PC, PCS and PE, so their menu appears when any item uses one of
        // these types.
        if(item.FoundationType=="PC" || item.FoundationType=="PCS" || item.FoundationType=="PE") {
          CreateSubMenuItems(toolEntire, toolSub, toolSub8);
          foreach (var item4 in pileList) {
          toolSub8.DropDownItems[1].BackColor = item4.Color;
          }

          break;
        }  
      }
    }

    /// <summary>
    /// Adds toolAdd to toolBase and fills its dropdown with Color and a Material submenu (Concrete,
    /// Timber, Steel). The handlers route visibility, colour and material changes to the lists
    /// selected by toolAdd's text.
    /// </summary>
    public void CreateSubMenuItems(ToolStripMenuItem toolEntire, ToolStripItemCollection toolBase, ToolStripMenuItem toolAdd) {

      ToolStripMenuItem toolColor = new ToolStripMenuItem {Text = "Color"};
      ToolStripMenuItem toolVisible = new ToolStripMenuItem {Text = "Visible"};
      ToolStripMenuItem toolMaterial = new ToolStripMenuItem{Text = "Material"};
      ToolStripMenuItem toolConcrete = new ToolStripMenuItem{Text = "Concrete"};
      ToolStripMenuItem toolTimber = new ToolStripMenuItem{Text = "Timber"};
      ToolStripMenuItem toolSteel = new ToolStripMenuItem{Text = "Steel"};
      toolBase.Add(toolAdd);
      // Only the Entire Substructure menu gets a Visible entry, so its dropdown is Visible, Color,
      // Material. Part menus have only Color and Material, which shifts every index by one.
      if(toolAdd.Text == "Entire Substructure")
        toolAdd.DropDownItems.Add(toolVisible);
      toolAdd.DropDownItems.Add(toolColor);
      toolAdd.DropDownItems.Add(toolMaterial);
      toolMaterial.DropDownItems.Add(toolConcrete);
      toolMaterial.DropDownItems.Add(toolTimber);
      toolMaterial.DropDownItems.Add(toolSteel);
      toolVisible.Checked =true;
      if(EntireVisible == true) toolVisible.Checked = true;

      toolColor.Click += (a, b) => {
        SetColorOfSubstructure(toolAdd);
        Refresh();
      };

      toolVisible.Click += (a, b) => {
        SetCheckForVisibilityOfSubstructure(toolAdd, toolVisible);
        if(toolVisible.Checked == false)
          EntireVisible = false;

        SubVisible = !SubVisible;
        toolVisible.Checked = SubVisible;
        // The same rule as the deck handler: Entire is checked only when the deck and the
        // substructure are both visible.
        if(SuperVisible==true && SubVisible==true) {
          EntireVisible = true;
          ((ToolStripMenuItem)toolEntire.DropDownItems[0]).Checked = true;
        
        }  
        else {
          EntireVisible = false;
          ((ToolStripMenuItem)toolEntire.DropDownItems[0]).Checked = false; 
        }
        Refresh();
      };

      // Material selection is delegated to SetMaterialType with the loaded texture, the menu
      // entries and the MatType text. Afterwards the entry at index 1 of toolAdd's dropdown gets a
      // transparent background.
      toolConcrete.Click += (a, b) => {
        var concreteImage = Utilities.BitmapFromResource("Concrete.jpg");
        SetMaterialType(concreteImage, toolMaterial, toolAdd, toolConcrete, "concrete");
        toolAdd.DropDownItems[1].BackColor = Color.Transparent;
      };
      toolTimber.Click += (a, b) => {
        var timberImage = Utilities.BitmapFromResource("RoughWoodVert.jpg"); 
        SetMaterialType(timberImage, toolMaterial, toolAdd, toolTimber, "timber");
        toolAdd.DropDownItems[1].BackColor = Color.Transparent;
      };
      toolSteel.Click += (a, b) => {
        var steelImage = Utilities.BitmapFromResource("RustedSteel.jpg");
        SetMaterialType(steelImage, toolMaterial, toolAdd, toolSteel, "steel");
        toolAdd.DropDownItems[1].BackColor = Color.Transparent;
      };
      
    }

    /// <summary>
    /// Toggles the Visible check, then applies the new state to every list whose part matches
    /// toolAdd's text. ToolStripItem.ToString returns the item's Text, so "Entire Substructure"
    /// matches all four blocks. value1 and value2 start true and turn false whenever a matched part
    /// is hidden.
    /// </summary>
    private void SetCheckForVisibilityOfSubstructure(ToolStripMenuItem toolAdd, ToolStripMenuItem toolVisible) {
      toolVisible.Checked = !toolVisible.Checked;
      bool value1 = true;
      bool value2 = true;
      
      if(toolAdd.ToString() == "Columns" || toolAdd.ToString() == "Entire Substructure") {
        foreach (var column in colList) 
          column.Visible = toolVisible.Checked;

        if(toolVisible.Checked == false) {
          value1 = toolVisible.Checked;
          value2 = toolVisible.Checked;
        }
      }
      if(toolAdd.ToString() == "Footings" || toolAdd.ToString() == "Entire Substructure") {
        foreach (var footing in ftgList)
          footing.Visible = toolVisible.Checked;

        if(toolVisible.Checked == false) {
          value1 = false;
          value2 = false;
        }
      }
      if(toolAdd.ToString() == "Tremie Seals" || toolAdd.ToString() == "Entire Substructure") {
        foreach (var tremie in tremieList)
          tremie.Visible = toolVisible.Checked;

        if(toolVisible.Checked == false) {
          value1 = false;
          value2 = false;
        }
      }
      if(toolAdd.ToString() == "Piles" || toolAdd.ToString() == "Entire Substructure") {
        foreach (var pile in pileList)
          pile.Visible = toolVisible.Checked;

        if(toolVisible.Checked == false) {
          value1 = false;
          value2 = false;
        }
      }
      // For a single part, walks three levels up the owner chain from the Visible entry (t, h, s).
      // It then sets the first entry under the first entry of s's dropdown to value1, and the
      // first entry under the first entry of h's dropdown to value2, so the check marks higher in
      // the menu reflect the hide.
      if(toolAdd.ToString() != "Entire Substructure") {
        var t = (ToolStripMenuItem)toolVisible.OwnerItem;

        var h = (ToolStripMenuItem)t.OwnerItem;
        var s = (ToolStripMenuItem)h.OwnerItem;
        var p = (ToolStripMenuItem)s.DropDownItems[0];
        var c = (ToolStripMenuItem)p.DropDownItems[0];
        c.Checked = value1;

        var r = (ToolStripMenuItem)h.DropDownItems[0];
        var m = (ToolStripMenuItem)r.DropDownItems[0];
        m.Checked = value2;
      }

    }

    /// <summary>
    /// Cancelling the dialog changes nothing. On OK, each list whose part matches toolAdd's text
    /// gets the colour, with MatType "None" and UseMaterial false, so drawing switches to a solid
    /// fill.
    /// </summary>
    private void SetColorOfSubstructure(ToolStripMenuItem toolAdd) {
      ColorDialog dlg = new ColorDialog();
      if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return;

      if(toolAdd.ToString() == "Columns" || toolAdd.ToString() == "Entire Substructure") {
        foreach(var something in colList) {
          something.Color = dlg.Color;
          something.MatType = "None";
          something.UseMaterial = false;}
         // Only in the Columns and Entire branch is index 1 of toolAdd's dropdown tinted with the
         // chosen colour.
         toolAdd.DropDownItems[1].BackColor = dlg.Color;
        }
      if(toolAdd.ToString() == "Footings" || toolAdd.ToString() == "Entire Substructure") {
        foreach(var footing in ftgList) {
          footing.Color = dlg.Color;
          footing.MatType = "None";
          footing.UseMaterial = false;}
        }
      if(toolAdd.ToString() == "Tremie Seals" || toolAdd.ToString() == "Entire Substructure") {
        foreach(var tremie in tremieList) {
          tremie.Color = dlg.Color;
          tremie.MatType = "None";
          tremie.UseMaterial = false;}
        }
      if(toolAdd.ToString() == "Piles" || toolAdd.ToString() == "Entire Substructure") {
        foreach(var pile in pileList) {
          pile.Color = dlg.Color;
          pile.MatType = "None";
          pile.UseMaterial = false;}
        }
      // For Entire, x is the menu that owns all the substructure entries. Entries 1 to 3 of x's
      // dropdown (the part menus added after Entire, in creation order) have their Material entry
      // at index 1 tinted, unchecked, and its three material choices unchecked. Entries past index
      // 3 are not visited.
      if(toolAdd.ToString() == "Entire Substructure") {
        var x = (ToolStripMenuItem)toolAdd.OwnerItem;
        for(int i=1; i < 4 && i < x.DropDownItems.Count; i++) {
          var y = (ToolStripMenuItem)x.DropDownItems[i];
          y.DropDownItems[1].BackColor = dlg.Color;
          var z = (ToolStripMenuItem)y.DropDownItems[1];
          z.Checked = false;
          for(int j=0; j<3; j++) {
            var a = (ToolStripMenuItem)z.DropDownItems[j];
            a.Checked = false;
          }
        }
      }
    }





    private void DrawBridge(Graphics g) {
      // blackPen outlines every solid part. blackPen2 draws a dashed line, 4 units on and 2 off,
      // for piles shown as symbols.
      Pen blackPen = new Pen(Color.Black, 2);
      Pen blackPen2 = new Pen(Color.Black, 2);
      float[] dashValues = { 4, 2};
      blackPen2.DashPattern = dashValues;
      int count = 0;
      if(SubVisible == true) {
        // Draw each substructure item
        // Loop through each item and get each subitem's attributes and create prims like footing and column
        // Add each polygon to the colpoints list or the ftgpoints list or whatever
        foreach (var item in Brease.SubItemsList) {
          // Fills ColumnPoints, FootingPoints, TremieSealPoints, PilePoints and
          // SubElementRectangles for this one item before they are drawn below.
          DrawSubstructureItem(item);


        // draw all of the subitem polygons!
        var col = colList[count];
        var ftg = ftgList[count];
        var tre = tremieList[count];
        var pil = pileList[count];
        // Transparency scale 0 to 10 becomes alpha 255 down to 0. For example, SubTransparency 0
        // gives 255 (opaque), 4 gives 153, and 10 gives 0. A value outside 0 to 10 gives an alpha
        // that Color.FromArgb rejects.
        int val = Convert.ToInt32(255-(SubTransparency*25.5));
        Color col2 = Color.FromArgb(val, col.Color);
        SolidBrush myBrush = new SolidBrush(col2);
        SolidBrush myBrush2 =new SolidBrush(col2);

        // Each polygon is outlined first and then filled, either with the solid brush or with a
        // texture brush built from the column's Material.
        foreach(PointF[] i in ColumnPoints) {
          if(col.Visible) {
            // note to self: the polygon is stored as a set of points, the lines are drawn between the points
            g.DrawPolygon(blackPen, i);
            if(!col.UseMaterial) {
              g.FillPolygon(myBrush, i);
            }
            else {
              Brush = new TextureBrush(col.Material);
              g.FillPolygon(Brush, i);
              Brush.Dispose();
            }
          }}
            // myBrush is reused for each part by changing only its colour, keeping the same alpha.
            myBrush.Color = Color.FromArgb(val, ftg.Color);
          foreach(PointF[] i in FootingPoints) {
            if(ftg.Visible) {

            g.DrawPolygon(blackPen, i);
            if(!ftg.UseMaterial) {
              g.FillPolygon(myBrush, i);
            }
              else {
                Brush = new TextureBrush(ftg.Material);
                g.FillPolygon(Brush, i);
                Brush.Dispose();
              }
          }}
          myBrush.Color = Color.FromArgb(val, tre.Color);
          foreach(PointF[] i in TremieSealPoints) {
            if(tre.Visible) {
            g.DrawPolygon(blackPen, i);
            if(!tre.UseMaterial) {
              g.FillPolygon(myBrush, i);
            }
            else {
              Brush = new TextureBrush(tre.Material);
              g.FillPolygon(Brush, i);
              Brush.Dispose();
            }
          }}
          myBrush.Color = Color.FromArgb(val, pil.Color);
          // In pile-symbol mode a pile gets a fixed faint alpha of 30, a dashed outline, and a
          // question mark drawn by DrawUnknownPileQuestionMark instead of the normal fill.
          myBrush2.Color = Color.FromArgb(30, pil.Color);
          foreach (PointF[] i in PilePoints) {
            if(pil.Visible) {
            if(!pil.UseMaterial) {
              if(!item.UsePileSymbol) {
              g.DrawPolygon(blackPen, i);
              g.FillPolygon(myBrush, i);
              }
              else {
                g.DrawPolygon(blackPen2, i);
                g.FillPolygon(myBrush2, i);
                DrawUnknownPileQuestionMark(g, i);
              }
            }
            else {
              g.DrawPolygon(blackPen, i);
              Brush = new TextureBrush(pil.Material);
              g.FillPolygon(Brush, i);
              Brush.Dispose();}
            }}
          
          // Extra rectangles are outlined and filled with the column colour at the substructure
          // alpha.
          foreach(Rectangle r in SubElementRectangles) {
            g.DrawRectangle(blackPen, r);
            using(SolidBrush rectBrush = new SolidBrush(Color.FromArgb(val, col.Color)))
              g.FillRectangle(rectBrush, r);
          }
          // Clearing after each item stops the next item from redrawing these polygons with its
          // own styles. ColumnData is not cleared here, so it keeps growing across draws.
          ColumnPoints.Clear();
          FootingPoints.Clear();
          TremieSealPoints.Clear();
          PilePoints.Clear();
          SubElementRectangles.Clear(); 
          myBrush.Dispose();
          myBrush2.Dispose();
          count++;
        }
        // Labels are created only once. If any "Bridge Label" annotation already exists, none are
        // added. Otherwise, when annotation is visible, each sub item gets "Name ItemNumber"
        // placed at its EStation and ItemBottomElevation, both computed during drawing above.
        var foundLabel = AnnotationList.FirstOrDefault(item => item.Type == "Bridge Label");
        if(foundLabel==null) {
          if(annotation.Visible) {

            foreach(var item in Brease.SubItemsList) {
            var subItemLabel = item.Name + " " + item.ItemNumber;
            Annotation label = new Annotation(){XScale =Xscale, X=item.EStation, Y=item.ItemBottomElevation,BegSta=item.EStation,BegElev=item.ItemBottomElevation, 
             Name = subItemLabel, Type = "Bridge Label", Attribute = subItemLabel, Size = Control.DefaultFont.Size };
            label.UpdateGraphics(g);
            AnnotationList.Add(label);
            }
          }
        }              
      }
      // With the deck hidden, the method returns before building the deck polygon.
      if(!SuperVisible) {
        blackPen.Dispose();
        blackPen2.Dispose();
        return;
      }
      // The deck polygon is rebuilt on every draw from the current StationDepthList.
      CreateSuperstructure();
      g.DrawPolygon(blackPen, BridgePolygon);
        // draw super polygon!
        if(!SuperUseMaterial) {
          // Uses the same alpha formula as the substructure: 255 minus SuperTransparency times
          // 25.5.
          int val = Convert.ToInt32(255-(SuperTransparency*25.5));
          Color col = Color.FromArgb(val, SuperColor);
          var blueBrush = new SolidBrush(col);
          g.FillPolygon(blueBrush, BridgePolygon);
            blueBrush.Dispose();
          }
        else {
          Brush = new TextureBrush(SuperMaterial);
          g.FillPolygon(Brush, BridgePolygon);
            Brush.Dispose();
        }
        
      blackPen.Dispose();
      blackPen2.Dispose();
      Brush.Dispose();
    }


    /// <summary>
    /// Moves the station by the skew across the cross-slope width: EStation = LStation +
    /// CrossSlopeHorizDist * tan(skew in degrees). For example, LStation 100, width 20 and skew 45
    /// give 100 + 20 * 1 = 120. Sta holds this value for the Create methods.
    /// </summary>
    public void DrawSubstructureItem(SubstructureItem subItem) {
      subItem.EStation = subItem.LStation +Brease.CrossSlopeHorizDist * Math.Tan(Convert.ToDouble(subItem.BridgeSkew) *Math.PI/180);
      Sta = subItem.EStation;
      Double maxWidth = FindMaxItemWidth(subItem);
      FindMaxItemHeight(subItem);
      // The foundation type chooses which parts are built. "Sft" and any unlisted type build
      // nothing, while "PE" and "?" build only a column.
      switch(subItem.FoundationType) {

        case "SF":
          // Draw just column and footing
          CreateColumn(subItem);
          CreateFooting(subItem);
          break;
        case "SFS":
          // Draw column, footing, and tremieseal
          CreateColumn(subItem);
          CreateFooting(subItem);
          CreateTremieSeal(subItem);
          break;
        case "PC":
          // Draw column, footing, and pile
          CreateColumn(subItem);
          CreateFooting(subItem);
          CreatePiles(subItem);
          break;
        case "PCS":
          //Draw column, footing, tremieseal, and pile
          CreateColumn(subItem);
          CreateFooting(subItem);
          CreateTremieSeal(subItem);
          CreatePiles(subItem);
          break;
        case "PE"://Draw Column to bottom elev
          CreateColumn(subItem);
          break;
        case "Sft":
          break;
        case "?":
          CreateColumn(subItem);
        break;
        
    }
    }

    /// <summary>
    /// Builds a closed outline of 2 * count points. The top edge runs forward at each station's
    /// elevation, and the bottom edge runs back at elevation minus depth. With count 3, indices 0
    /// to 2 hold the tops of s0, s1 and s2, and indices 3 to 5 hold the bottoms of s2, s1 and s0.
    /// </summary>
    public void CreateSuperstructure() {
      int count = Brease.StationDepthList.Count;
      BridgePolygon = new PointF[count*2];
       // Find the length of the superstructure
      var frontItem = Brease.SubItemsList[0];
      var lastItem = Brease.SubItemsList[(Brease.SubItemsList.Count)-1];
      var skewBeg = Brease.StationDepthList[0].Station + Math.Tan(Convert.ToDouble(frontItem.BridgeSkew)*Math.PI/180) * Brease.CrossSlopeHorizDist;
      var skewEnd = Brease.StationDepthList[count-1].Station + Math.Tan(Convert.ToDouble(lastItem.BridgeSkew)*Math.PI/180) * Brease.CrossSlopeHorizDist;
      double totalLength = skewEnd-skewBeg;
      double incrementLength = totalLength/count;

        //Draw the superstructure!
        for(int i = 0; i < count; i++) {
         var sta = Brease.StationDepthList[i].Station;
         var ele = Brease.StationDepthList[i].Elevation;
          BridgePolygon[i]= P(sta, ele);
        }
        // Index (count * 2) - i runs from count up to 2 * count - 1 as i falls from count to 1,
        // which reverses the station order.
        for(int i = count; i > 0; i--) {
          var sta = Brease.StationDepthList[i-1].Station;
          var ele = Brease.StationDepthList[i-1].Elevation;
          var dep = Brease.StationDepthList[i-1].Depth;
          BridgePolygon[(count*2)-i] = P(sta, ele-dep);
        }
    }

    // Fn to create a column polygon
    public void CreateColumn(SubstructureItem subItem) {
      // An item without valid column geometry gets no column polygon. For PE and "?" items this
      // also skips the bottom-elevation updates below.
      if(!HasColumnGeometry(subItem)) return;
      var h = Convert.ToDouble(subItem.ColumnBottomWidth);
      // p1 and p2 are the top-left and top-right corners, from ColumnTopWidth at
      // ColumnTopElevation about Sta.
      var yPxl1 = FindYPxlChart(subItem.ColumnTopElevation);
      var xPxl = FindXPxlChart(subItem.ColumnTopWidth, Sta, "Left");
      Point p1 = new Point(xPxl, yPxl1);
      xPxl = FindXPxlChart(subItem.ColumnTopWidth, Sta, "Right");
      Point p2 = new Point(xPxl, yPxl1);

      // A PE column runs down to the pile tip. ItemBottomElevation is set at the same time, and
      // the label position uses it.
      if(subItem.FoundationType == "PE") {
        subItem.ItemBottomElevation = subItem.ColumnBottomElevation = Convert.ToDouble(subItem.PileTipElevation);
      }

      // For "?" items, the ground elevation comes from the first visible cross-section, taken at
      // LStation plus half the bottom width. Past the section's last station, the last point's
      // elevation is used. Otherwise it is the first point in list order whose Station is at least
      // middle. If no section is visible, ele stays 0.
      if(subItem.FoundationType == "?") {
        var middle = subItem.LStation + h/2;
        double ele = 0;
        double lastSta = 0;
        double lastEle = 0;
        foreach(var section in XSectionList) {
          if(section.Visible == false) {
            
          }
          else { 
            lastSta = section.Data.Max(i => i.Station);
            lastEle = section.Data.Find(i => i.Station >= lastSta).Elevation;
            if(lastSta <= middle)
              ele = lastEle;
            else
              ele = section.Data.Find(i => i.Station >= middle).Elevation;
            break;
          }
        }
        subItem.ItemBottomElevation = subItem.ColumnBottomElevation = ele;
      }

      
      // p3 is the bottom-right corner, from ColumnBottomWidth at the bottom elevation found above.
      yPxl1 = FindYPxlChart(subItem.ColumnBottomElevation);
      xPxl = FindXPxlChart(subItem.ColumnBottomWidth, Sta, "Right");
      Point p3 = new Point(xPxl, yPxl1);

      // Repeats the search at LStation minus half the width for the left side. This overwrites the
      // bottom elevation, so a "?" column can have a sloped base and ends with the left-side
      // value.
      if(subItem.FoundationType == "?") {
        var middle = subItem.LStation - h/2;
        double ele = 0;
        double lastSta = 0;
        double lastEle = 0;
        foreach(var section in XSectionList) {
          if(section.Visible == false) {
            
          }
          else { 
            lastSta = section.Data.Max(i => i.Station);
            lastEle = section.Data.Find(i => i.Station >= lastSta).Elevation;
            if(lastSta <= middle)
              ele = lastEle;
            else
              ele = section.Data.Find(i => i.Station >= middle).Elevation;
            break;
          }
        }
        subItem.ItemBottomElevation = subItem.ColumnBottomElevation = ele;
      }

      yPxl1 = FindYPxlChart(subItem.ColumnBottomElevation);
      xPxl = FindXPxlChart(subItem.ColumnBottomWidth, Sta, "Left");
      Point p4 = new Point(xPxl, yPxl1);

      // Create series of points
      List<PointF> myList = new List<PointF> 
      {
        p1,
        p2,
        p3,
        p4
      };
      
      // Create an array of PointF structures
      PointF[] polyPoints = myList.ToArray();

   
      // The four points go in order top-left, top-right, bottom-right, bottom-left, so the polygon
      // outline does not cross itself.
      ColumnPoints.Add(polyPoints);

      // Only SFS columns are also kept in ColumnData as point lists.
      if(subItem.FoundationType=="SFS") {
        ColumnData.Add(polyPoints.ToList());
      }
    }
    /// <summary>
    /// Both widths must parse as finite numbers greater than zero, and the top elevation must be
    /// finite. For example, a width of "0" or "abc" returns false.
    /// </summary>
    private static bool HasColumnGeometry(SubstructureItem subItem) {
      double topWidth;
      double bottomWidth;
      if(!TryParseFiniteDouble(subItem.ColumnTopWidth, out topWidth) ||
        !TryParseFiniteDouble(subItem.ColumnBottomWidth, out bottomWidth) ||
        topWidth <= 0 || bottomWidth <= 0 ||
        double.IsNaN(subItem.ColumnTopElevation) || double.IsInfinity(subItem.ColumnTopElevation))
        return false;
      return true;
    }
  }
}

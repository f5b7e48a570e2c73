/*
 * Builds and drives the chart's Bridge menu. SetChartSubItems fills the column, footing,
 * tremie-seal and pile lists that the menu handlers later restyle. ConfigureBridgeMenu rebuilds
 * the menu through CreateBridgeMenuItems, whose click lambdas capture the items they create. These
 * lambdas write shared form state such as visibility, transparency, color and material, then call
 * Refresh to redraw. Entire-bridge color and material choices go to the superstructure fields and
 * to every element of all four lists; a color choice turns material fills off, and a material
 * choice turns them on.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Policy;

namespace Brease1
{
    public sealed partial class Chart : Form
    {
        //This order within this section is deliberate and should not be changed
        #region
        public double EntireTransparency { get; set; } = 0;
        #endregion

        public System.Drawing.PointF[] BridgePolygon { get; set; }

        /// <summary>
        /// Each pass appends one new column, footing, tremie seal and pile, so the four lists grow
        /// by the same count; tremie seals start DarkGray while the other elements keep their
        /// default colors.
        /// </summary>
        public void SetChartSubItems()
        {
            for (int i = 0; i <= Brease.SubItemsList.Count; i++)
            {
                ChartColumn chartColumn = new ChartColumn();
                colList.Add(chartColumn);
                ChartFooting chartFooting = new ChartFooting();
                ftgList.Add(chartFooting);
                ChartTremieSeal tremieSeal = new ChartTremieSeal()
                {
                    Color = Color.DarkGray
                };
                tremieList.Add(tremieSeal);
                ChartPile pile = new ChartPile();
                pileList.Add(pile);
            }
        }

        //Main "Bridge" menu configuration
        #region
        public void ConfigureBridgeMenu()
        {
            ToolStripMenuItem toolBridge = this.bridgeToolStripMenuItem; //"Bridge" dropdown menu
            var toolBridgeItems = this.bridgeToolStripMenuItem.DropDownItems;
            // CreateBridgeMenuItems clears this collection before adding items, so calling
            // ConfigureBridgeMenu again rebuilds the menu instead of duplicating entries.
            CreateBridgeMenuItems(toolBridgeItems);
        }
        #endregion

        /* This section of code is concerned with populating the items that are within the
         * Bridge dropdown menu
         */
        #region
        //ToolStripItemCollection compose all dropdown menu items for the Bridge ToolStripMenu
        private void CreateBridgeMenuItems(ToolStripItemCollection toolBridgeItems)
        {
            //All ToolStripItemsCollection are subsequently added to the Bridge dropdown menu in Chart.cs
            //2 Breakdown Dropdown menus are created for Super and Sub Structures
            var toolEntire = new ToolStripMenuItem { Text = "Entire Bridge" };
            var toolSuper = new ToolStripMenuItem { Text = "Superstructure" };
            var toolSub = new ToolStripMenuItem { Text = "Substructure" };
            //The dropdown menu item list within the Super and Sub Structures menu are created
            //Common between the two are "Attributes" and "Material brease"
            var toolVisible = new ToolStripMenuItem { Text = "Visible" };
            var toolColor = new ToolStripMenuItem { Text = "Color" };
            var toolMaterial = new ToolStripMenuItem { Text = "Material" };
            var toolConcrete = new ToolStripMenuItem { Text = "Concrete" };
            var toolTimber = new ToolStripMenuItem { Text = "Timber" };
            var toolSteel = new ToolStripMenuItem { Text = "Steel" };
            var toolTransparency = new ToolStripMenuItem { Text = "Transparency" };
            string bridgeLabelVis = "Hide Bridge Labels";
            if (Name == "") MessageBox.Show("Test");
            // The label toggle's starting text looks only at the first annotation: if its Visible
            // is false the item offers "Show", otherwise "Hide"; an empty list keeps the "Hide"
            // default.
            if (AnnotationList.Count != 0)
                bridgeLabelVis = AnnotationList[0]?.Visible == false ? "Show Bridge Labels" : "Hide Bridge Labels";
            var toolBridgeLabelVisible = new ToolStripMenuItem { Text = bridgeLabelVis };
            // The item's own text is the toggle state. "Hide" hides every annotation whose Type is
            // "Bridge Label" and switches the text to "Show", and the reverse path shows them
            // again; annotations of other types are left untouched.
            toolBridgeLabelVisible.Click += new EventHandler((a, b) =>
            {
                if (toolBridgeLabelVisible.Text == "Hide Bridge Labels")
                {
                    toolBridgeLabelVisible.Text = "Show Bridge Labels";
                    foreach(Annotation annotation in AnnotationList)
                    {
                        if (annotation.Type == "Bridge Label")
                            annotation.Visible = false;
                    }
                }
                else
                {
                    foreach (Annotation annotation in AnnotationList)
                    {
                        if (annotation.Type == "Bridge Label")
                            annotation.Visible = true;
                    }
                    toolBridgeLabelVisible.Text = "Hide Bridge Labels";
                }
                Refresh();
            });
            // Clearing first keeps this method repeatable; the four top-level entries are then
            // added in this fixed order.
            toolBridgeItems.Clear();
            toolBridgeItems.Add(toolEntire);
            toolBridgeItems.Add(toolSuper);
            toolBridgeItems.Add(toolSub);
            toolBridgeItems.Add(toolBridgeLabelVisible);
            //Add all the dropdown menu items for the "Entire Bridge" dropdown
            toolEntire.DropDownItems.Add(toolVisible);
            // Add order fixes indices: toolColor becomes DropDownItems[1] of toolEntire, which
            // SetEntireBridgeMaterial relies on to reset the Color item's highlight.
            toolEntire.DropDownItems.Add(toolColor);
            toolEntire.DropDownItems.Add(toolMaterial);
            toolEntire.DropDownItems.Add(toolTransparency);
            toolMaterial.DropDownItems.Add(toolConcrete);
            toolMaterial.DropDownItems.Add(toolTimber);
            toolMaterial.DropDownItems.Add(toolSteel);

            // toolVisible has no CheckOnClick, so its click handler flips Checked by hand; the
            // initial state mirrors EntireVisible.
            toolVisible.Checked = EntireVisible;

            //This section is concerned with the "Entire Bridge" menu 
            #region
            //Here I create two dropdown menu groups, one for the substructure and one for the superstructure
            CreateSuperMenuItems(toolEntire, toolSuper.DropDownItems);
            // Both methods receive the Superstructure and Substructure dropdown collections; the
            // Visible handler later reaches into the first entries of these collections by index.
            CreateSubMenu(toolEntire, toolSub.DropDownItems);
            // Eleven items are made, 0 through 10; only the two ends carry a descriptive suffix,
            // for example i = 0 gives "0 - Opaque" and i = 5 gives "5".
            for (int i = 0; i <= 10; i++) //Create the drop down menu for transparency, where transparency ranges from 0 to 10
            {
                string TransparencyString = $"{i}";
                //Adds some text annotation to show the effect of transparency visually
                if (i == 0)
                    TransparencyString = "0 - Opaque";
                else if (i == 10)
                    TransparencyString = "10 - Clear";
                // The starting check follows SubTransparency. CheckOnClick toggles only the
                // clicked item, so the handler below recomputes every item's check.
                var toolTransparencyValue = new ToolStripMenuItem { Text = TransparencyString, Checked = i == SubTransparency, CheckOnClick = true };
                toolTransparency.DropDownItems.Add(toolTransparencyValue);
                // The handler turns the label back into a number: "0 - Opaque" becomes 0, "10 -
                // Clear" becomes 10, and any other label such as "7" is parsed directly.
                toolTransparencyValue.Click += new EventHandler((a, b) =>
                {
                    if (toolTransparencyValue.Text == "0 - Opaque")
                    {
                        SubTransparency = 0;
                    }
                    else if (toolTransparencyValue.Text == "10 - Clear")
                    {
                        SubTransparency = 10;
                    }
                    else
                    {
                        SubTransparency = Convert.ToInt32(toolTransparencyValue.Text);
                    }

                    // One Entire Bridge transparency setting drives both structures, so the
                    // superstructure value is copied from the substructure value.
                    SuperTransparency = SubTransparency;
                    foreach (ToolStripMenuItem transparencyItem in toolTransparency.DropDownItems)
                    {
                        // Split(' ')[0] keeps the leading number, so "10 - Clear" compares as
                        // "10"; after a click on "7" only the "7" item stays checked.
                        transparencyItem.Checked = transparencyItem.Text.Split(' ')[0] == SubTransparency.ToString();
                    }
                    Refresh();
                });
            }
            //Below sets the drop down colors
            #region
            toolColor.Click += new EventHandler((a, b) =>
            {
                // create a color dialog box and show it.
                ColorDialog cdlg = new ColorDialog();
                /* If the user clicked the color dialog's 'OK' button then let user customize a new color */
                if (cdlg.ShowDialog() != DialogResult.OK)
                    return;
                // Reached only when the dialog returns OK; cancelling leaves all state unchanged.
                // A plain color replaces any material fill, so UseMaterial is cleared on the
                // superstructure and on every element of the four lists.
                SuperColor = cdlg.Color;
                // The Color item's background shows the chosen color until SetEntireBridgeMaterial
                // resets it to Transparent.
                toolColor.BackColor = cdlg.Color;
                SuperUseMaterial = false;
                foreach (ChartColumn cd in colList)
                {
                    cd.Color = cdlg.Color;
                    cd.UseMaterial = false;
                }
                foreach (ChartFooting cf in ftgList)
                {
                    cf.Color = cdlg.Color;
                    cf.UseMaterial = false;
                }
                foreach (ChartTremieSeal t in tremieList)
                {
                    t.Color = cdlg.Color;
                    t.UseMaterial = false;
                }
                foreach (ChartPile p in pileList)
                {
                    p.Color = cdlg.Color;
                    p.UseMaterial = false;
                }
                // With a color in use no material applies, so the Material item and all three
                // material choices are unchecked.
                toolMaterial.Checked = false;
                toolSteel.Checked = false;
                toolConcrete.Checked = false;
                toolTimber.Checked = false;
                Refresh();
            });
            #endregion
            toolVisible.Click += new EventHandler((a, b) =>
            {
                // Entire Bridge visibility cascades: the same value is written to EntireVisible,
                // SuperVisible and SubVisible, and the nested Visible items are re-checked to
                // match.
                toolVisible.Checked = !toolVisible.Checked;
                EntireVisible = toolVisible.Checked;
                SuperVisible = toolVisible.Checked;
                // These casts expect a ToolStripMenuItem as the first Superstructure entry, and as
                // the first entry of the first Substructure entry; a different layout would throw
                // InvalidCastException here.
                ToolStripMenuItem toolSuperVisible = (ToolStripMenuItem)toolSuper.DropDownItems[0];
                toolSuperVisible.Checked = SuperVisible;
                SubVisible = toolVisible.Checked;
                ToolStripMenuItem toolSubVisible = (ToolStripMenuItem)toolSub.DropDownItems[0];
                ToolStripMenuItem toolSubStructVisible = (ToolStripMenuItem)toolSubVisible.DropDownItems[0];
                toolSubStructVisible.Checked = SubVisible;
                SetSubVisibility(toolEntire, toolVisible);
                Refresh();

            });
            //Sets the material composition for columns, preserving color values
            #region
            toolConcrete.Click += new EventHandler((a, b) =>
            {
                // The texture is loaded from resources on each click; the lowercase type string
                // must match the values compared at the end of SetEntireBridgeMaterial.
                Image concreteImage = Utilities.BitmapFromResource("Concrete.jpg");
                SetEntireBridgeMaterial(toolEntire, toolMaterial, toolConcrete, toolTimber, toolSteel, concreteImage, "concrete");
				Refresh();
            });
            toolTimber.Click += new EventHandler((a, b) =>
            {
                Image woodVertical = Utilities.BitmapFromResource("RoughWoodVert.jpg");
                SetEntireBridgeMaterial(toolEntire, toolMaterial, toolConcrete, toolTimber, toolSteel, woodVertical, "timber");
				Refresh();
            });
            toolSteel.Click += new EventHandler((a, b) =>
            {
                Image steelImage = Utilities.BitmapFromResource("RustedSteel.jpg");
                SetEntireBridgeMaterial(toolEntire, toolMaterial, toolConcrete, toolTimber, toolSteel, steelImage, "steel");
				Refresh();
            });
            #endregion
            #endregion
        }
        #endregion

        /* This method is called when the "Entire Bridge" Material menu is clicked,
         * The image representing the material type is set, the material type is set,
         * and finally, the superstructure bools are set accordingly
         */
        #region
        private void SetMaterialType(Image image, ToolStripMenuItem toolMaterial, ToolStripMenuItem component, ToolStripMenuItem toolMat, string matType)
        {
            // Both checks are flipped rather than set, so a second call with the same items
            // unchecks them again.
            toolMaterial.Checked = !toolMaterial.Checked;
            toolMat.Checked = !toolMat.Checked;
            // ToolStripItem.ToString returns the item's Text, so the branch is chosen by the menu
            // label; a label other than these four changes no element but still flips the checks
            // and refreshes.
            if (component.ToString() == "Columns")
            {
                foreach (ChartColumn ccol in colList)
                {
                    ccol.Material = image;
                    ccol.MatType = matType;
                    ccol.UseMaterial = true;
                }
            }
            else if (component.ToString() == "Footings")
            {
                foreach (ChartFooting ftg in ftgList)
                {
                    ftg.Material = image;
                    ftg.MatType = matType;
                    ftg.UseMaterial = true;
                }
            }
            else if (component.ToString() == "Tremie Seals")
            {
                foreach (ChartTremieSeal t in tremieList)
                {
                    t.Material = image;
                    t.MatType = matType;
                    t.UseMaterial = true;
                }
            }
            else if (component.ToString() == "Piles")
            {
                foreach (ChartPile p in pileList)
                {
                    p.Material = image;
                    p.MatType = matType;
                    p.UseMaterial = true;
                }
            }
            Refresh();
        }

        /// <summary>
        /// Applies one material to the superstructure fields and to every element of all four
        /// lists, then updates the menu checks; it does not call Refresh itself, so each caller
        /// redraws afterward.
        /// </summary>
        private void SetEntireBridgeMaterial(ToolStripMenuItem toolEntire, ToolStripMenuItem toolMaterial, ToolStripMenuItem toolConcrete, ToolStripMenuItem toolTimber, ToolStripMenuItem toolSteel,  Image image, string matType)
        {
            SuperMaterial = image;
            SuperMatType = matType;
            SuperUseMaterial = true;
            foreach (ChartColumn col in colList)
            {
                col.Material = image;
                col.MatType = matType;
                col.UseMaterial = true;
            }
            foreach (ChartFooting ftg in ftgList)
            {
                ftg.Material = image;
                ftg.MatType = matType;
                ftg.UseMaterial = true;
            }
            foreach (ChartTremieSeal t in tremieList)
            {
                t.Material = image;
                t.MatType = matType;
                t.UseMaterial = true;
            }
            foreach (ChartPile p in pileList)
            {
                p.Material = image;
                p.MatType = matType;
                p.UseMaterial = true;
            }
            // Index 1 is the Color item; clearing its background removes the color swatch now that
            // a material is in use.
            toolEntire.DropDownItems[1].BackColor = Color.Transparent;
            toolMaterial.Checked = true;
            //Sets the materials to false, if applicable
            #region
            if (matType == "concrete")
            {
                // Exactly one material item ends up checked to match matType; a matType other than
                // "concrete", "timber" or "steel" leaves all three checks as they were.
                toolConcrete.Checked = true;
                toolSteel.Checked = false;
                toolTimber.Checked = false;
            }
            if (matType == "timber")
            {
                toolConcrete.Checked = false;
                toolSteel.Checked = false;
                toolTimber.Checked = true;
            }
            if (matType == "steel")
            {
                toolConcrete.Checked = false;
                toolSteel.Checked = true;
                toolTimber.Checked = false;
            }
            #endregion
        }
        #endregion

    }
}

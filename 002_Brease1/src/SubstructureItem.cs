/*
 * One substructure item (abutment, bent or pier) as the Substructure tab enters it: the widths and
 * the footing, seal and pile values stay as the typed text ("" when not given), while the
 * stations and the column, footing-top and item-bottom elevations are numbers worked out from
 * them. The foundation type code (SF, SFS, PC, PCS, PE, Sft, ?) decides which parts the item
 * has, and the two Find methods tell whether the parts it has lack their data.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brease1
{
    public class SubstructureItem
    {
        public SubstructureItem(int itemIndex) { ItemIndex = itemIndex; }

        public int ItemIndex { get; set; }
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string StationString { get; set; }
        /// <summary>
        /// LStation is the station typed for the item; EStation is LStation moved by the skew
        /// across the cross-slope distance (the edge station).
        /// </summary>
        public double LStation { get; set; }
        public double EStation { get; set; }
        public string BridgeSkew { get; set; }
        public string VsdLeft { get; set; }
        public string VsdRight { get; set; }
        public string FoundationType { get; set; }

        public string ColumnTopWidth { get; set; } = "";
        public string ColumnBottomWidth { get; set; } = "";
        public double ColumnTopElevation { get; set; }
        public double ColumnBottomElevation { get; set; }

        public string FootingWidth { get; set; } = "";
        public string FootingThickness { get; set; } = "";
        public string FootingBottomElevation { get; set; } = "";
        public double FootingTopElevation { get; set; }

        public string TremieSealBottomElevation { get; set; } = "";
        /// <summary>
        /// The seal hangs from the footing bottom; with no seal bottom it has no thickness.
        /// </summary>
        public double TremieSealTopElevation => Number(FootingBottomElevation);
        public double TremieSealThickness => TremieSealBottomElevation == "" ? 0 : TremieSealTopElevation - Number(TremieSealBottomElevation);

        public string PileWidth { get; set; } = "";
        public string PileTipElevation { get; set; } = "";
        public string PileNumber { get; set; } = "";
        public string PileSpacing { get; set; } = "";
        /// <summary>
        /// Piles start at the seal bottom (PCS), at the column bottom (PE), otherwise at the
        /// footing bottom, as the chart draws them.
        /// </summary>
        public double PileTopElevation => FoundationType == "PCS" ? Number(TremieSealBottomElevation)
            : FoundationType == "PE" ? ColumnBottomElevation : Number(FootingBottomElevation);

        public double ItemBottomElevation { get; set; }
        /// <summary>
        /// Set by FindMissingPileData; UsePileSymbol is set by the chart when it draws the piles
        /// as a symbol.
        /// </summary>
        public bool MissingPileData { get; set; }
        public bool UsePileSymbol { get; set; }

        private bool HasFooting => FoundationType == "SF" || FoundationType == "SFS" || FoundationType == "PC" || FoundationType == "PCS";
        private bool HasSeal => FoundationType == "SFS" || FoundationType == "PCS";
        private bool HasPiles => FoundationType == "PC" || FoundationType == "PCS" || FoundationType == "PE" || FoundationType == "Sft";

        /// <summary>
        /// True when the item lacks what its foundation type needs to be drawn: the column widths,
        /// the footing width, thickness and bottom, the seal bottom and the pile tip, each blank or
        /// not a number counting as missing. With showMessage the missing values are listed in a
        /// message box.
        /// </summary>
        public bool FindMissingItemData(bool showMessage)
        {
            var missing = new List<string>();
            Check(missing, ColumnTopWidth, "Column Top Width");
            Check(missing, ColumnBottomWidth, "Column Bottom Width");
            if (HasFooting)
            {
                Check(missing, FootingWidth, "Footing Width");
                Check(missing, FootingThickness, "Footing Thickness");
                Check(missing, FootingBottomElevation, "Bottom of Footing Elevation");
            }
            if (HasSeal) Check(missing, TremieSealBottomElevation, "Bottom of Tremie Seal Elevation");
            if (HasPiles) Check(missing, PileTipElevation, "Pile Tip Elevation");
            return Report(missing, showMessage);
        }

        /// <summary>
        /// True when a pile cap (PC, PCS) lacks the pile width, number or spacing, or a pile
        /// extension its pile width; the chart then draws a pile symbol. MissingPileData keeps the
        /// answer.
        /// </summary>
        public bool FindMissingPileData(bool showMessage)
        {
            var missing = new List<string>();
            if (HasPiles && FoundationType != "Sft") Check(missing, PileWidth, "Pile Width");
            if (FoundationType == "PC" || FoundationType == "PCS")
            {
                Check(missing, PileNumber, "Number of Piles");
                Check(missing, PileSpacing, "Pile Spacing");
            }
            return MissingPileData = Report(missing, showMessage);
        }

        private static void Check(List<string> missing, string value, string label)
        {
            if (!double.TryParse(value, out _)) missing.Add(label);
        }

        private bool Report(List<string> missing, bool showMessage)
        {
            if (missing.Count > 0 && showMessage)
                MessageBox.Show(Name + " " + ItemNumber + " is missing:\n" + string.Join("\n", missing), "Missing Substructure Data");
            return missing.Count > 0;
        }

        /// <summary>
        /// Text that is not a number counts as 0, as an unset elevation does.
        /// </summary>
        private static double Number(string text) => double.TryParse(text, out var value) ? value : 0;
    }
}

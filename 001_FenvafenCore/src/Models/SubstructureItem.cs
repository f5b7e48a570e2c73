/*
 * A substructure item with optional elevations and thicknesses for its column, footing, tremie
 * seal and piles. Its trimmed, case-insensitive foundation type code sets which parts it has.
 * ComputeDerivedValues then fills elevations that are missing from related values that are
 * present. Call it after the item's values are set, because it only fills gaps and never
 * overwrites.
 */
using System;
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class SubstructureItem
    {
        public string Name { get; set; }
        public string FoundationType { get; set; }
        public int ItemIndex { get; set; }
        public string ItemNumber { get; set; }
        public double? Station { get; set; }
        public string StationString { get; set; }
        public string BridgeSkew { get; set; }
        public string VsdLeft { get; set; }
        public string VsdRight { get; set; }

        public double? ItemBottomElevation { get; set; }

        public double? ColumnBottomElevation { get; set; }
        public string ColumnBottomWidth { get; set; }
        public double? ColumnTopElevation { get; set; }
        public string ColumnTopWidth { get; set; }

        public double? FootingBottomElevation { get; set; }
        public double? FootingTopElevation { get; set; }
        public double? FootingThickness { get; set; }
        public string FootingWidth { get; set; }

        public double? TremieSealBottomElevation { get; set; }
        public double? TremieSealTopElevation { get; set; }
        public double? TremieSealThickness { get; set; }

        public string PileNumber { get; set; }
        public string PileSpacing { get; set; }
        public string PileWidth { get; set; }
        public double? PileTipElevation { get; set; }
        public double? PileTopElevation { get; set; }

        public bool MissingPileData { get; set; }
        public bool UsePileSymbol { get; set; }

        /// <summary>
        /// A null FoundationType makes every flag false; a type such as "PE" has piles but no
        /// footing.
        /// </summary>
        public bool HasFooting => EqualsFT("SF") || EqualsFT("SFS") || EqualsFT("PC") || EqualsFT("PCS");
        public bool HasTremieSeal => EqualsFT("SFS") || EqualsFT("PCS");
        public bool HasPiles => EqualsFT("PC") || EqualsFT("PCS") || EqualsFT("PE");
        public bool IsPileExtension => EqualsFT("PE");

        /// <summary>
        /// Trimming and OrdinalIgnoreCase mean " pcs " matches "PCS".
        /// </summary>
        private bool EqualsFT(string code) =>
            string.Equals(FoundationType?.Trim(), code, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The order of steps matters: each step may use a value set by an earlier one. For
        /// example, footing bottom 100 and thickness 5 give a footing top of 105, which then
        /// becomes the column bottom.
        /// </summary>
        public void ComputeDerivedValues()
        {
            if (!FootingTopElevation.HasValue && FootingBottomElevation.HasValue && FootingThickness.HasValue)
                FootingTopElevation = FootingBottomElevation.Value + FootingThickness.Value;

            if (!ColumnBottomElevation.HasValue && FootingTopElevation.HasValue)
                ColumnBottomElevation = FootingTopElevation.Value;

            // With the footing bottom at 100 and the seal bottom at 96, the seal top becomes 100
            // and its thickness becomes 4.
            if (HasTremieSeal)
            {
                if (!TremieSealTopElevation.HasValue && FootingBottomElevation.HasValue)
                    TremieSealTopElevation = FootingBottomElevation.Value;

                if (!TremieSealThickness.HasValue && TremieSealTopElevation.HasValue && TremieSealBottomElevation.HasValue)
                    TremieSealThickness = TremieSealTopElevation.Value - TremieSealBottomElevation.Value;
            }

            // "PC" puts the pile top at the footing bottom, and "PCS" puts it at the seal bottom
            // (96 in the example above). Other types leave PileTopElevation as it is.
            if (EqualsFT("PC"))
            {
                if (!PileTopElevation.HasValue && FootingBottomElevation.HasValue)
                    PileTopElevation = FootingBottomElevation.Value;
            }
            else if (EqualsFT("PCS"))
            {
                if (!PileTopElevation.HasValue && TremieSealBottomElevation.HasValue)
                    PileTopElevation = TremieSealBottomElevation.Value;
            }
        }
    }

    public class SubstructureItemsList : List<SubstructureItem>
    {
        public SubstructureItemsList()
        {
        }

        public SubstructureItemsList(IEnumerable<SubstructureItem> items)
            : base(items)
        {
        }
    }
}

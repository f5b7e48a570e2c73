/*
 * Gives each chart overlay series a colour and a marker by index, cycling two fixed lists
 * independently. Negative indexes are rejected because the modulo would be negative.
 */
using System;

namespace Fenvafen.Core.Geometry
{
    public static class CrossSectionOverlaySymbolProvider
    {
        private static readonly string[] SeriesColors =
        {
            "#1f77b4",
            "#d62728",
            "#2ca02c",
            "#9467bd",
            "#ff7f0e",
            "#17becf",
            "#8c564b",
            "#e377c2"
        };

        private static readonly string[] SeriesSymbols =
        {
            "circle",
            "square",
            "triangle",
            "diamond",
            "x"
        };

        public static CrossSectionOverlaySymbol GetSymbol(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index),
                    "Overlay symbol index must be non-negative.");
            }

            // There are 8 colours and 5 symbols, so index 9 gets colour slot 1 and symbol "x". The
            // same pair only comes back every 40 indexes.
            return new CrossSectionOverlaySymbol(
                SeriesColors[index % SeriesColors.Length],
                SeriesSymbols[index % SeriesSymbols.Length]);
        }
    }
}

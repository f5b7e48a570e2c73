/*
 * Holds one overlay series' colour string and marker name, fixed at construction; null for either
 * throws ArgumentNullException.
 */
using System;

namespace Fenvafen.Core.Geometry
{
    public sealed class CrossSectionOverlaySymbol
    {
        public CrossSectionOverlaySymbol(string color, string symbol)
        {
            Color = color ?? throw new ArgumentNullException(nameof(color));
            Symbol = symbol ?? throw new ArgumentNullException(nameof(symbol));
        }

        public string Color { get; }
        public string Symbol { get; }
    }
}

/*
 * Parses invariant-culture numbers and returns 0 for blank or unparsable text.
 */
using System.Globalization;

namespace Fenvafen.Core.Utilities
{
    public static class NumericParsing
    {
        public static double ParseDoubleOrZeroInvariantAllowThousands(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return 0;

            // These styles accept "1,234.5" as 1234.5 but reject currency symbols and parentheses.
            // A result of 0 cannot be told apart from a real zero.
            const NumberStyles styles =
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowExponent;

            return double.TryParse(text.Trim(), styles, CultureInfo.InvariantCulture, out var value)
                ? value
                : 0.0;
        }
    }
}

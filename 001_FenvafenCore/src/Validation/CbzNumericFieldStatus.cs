namespace Fenvafen.Core.Validation
{
    /// <summary>
    /// How a load connector treated a single optional/required numeric-ish CBZ field.
    /// </summary>
    public enum CbzNumericFieldStatus
    {
        /// <summary>The wrapper tag was present and the inner text parsed as a number.</summary>
        Valid,

        /// <summary>The wrapper tag was present but its text content was empty or whitespace.</summary>
        Blank,

        /// <summary>The wrapper tag was absent; a default (typically 0) was applied.</summary>
        Missing,

        /// <summary>The wrapper tag was present but its text content wasn't a valid number.</summary>
        NonNumeric
    }
}

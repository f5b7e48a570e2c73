/*
 * Holds an alignment type as a bare integer code, with no logic of its own.
 */
namespace Brease1
{
    public class VerticalAlignment
    {
        public int TypeOfAlignment { get; set; }
    }
}

/*
 * Holds Start and End values along with an integer Magnitude.
 */
namespace Soldero
{
    public class mcHistogram
    {
        public double Start { get; set; }

        public double End { get; set; }

        public int Magnitude { get; set; }
    }
}

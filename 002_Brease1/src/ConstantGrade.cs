/*
 * A constant grade of the deck profile: a station, its elevation and the grade (as a fraction)
 * that holds from there on.
 */
namespace Brease1
{
    public class ConstantGrade : VerticalAlignment
    {
        public double Station { get; set; }
        public double Elevation { get; set; }
        public double Grade { get; set; }
    }
}

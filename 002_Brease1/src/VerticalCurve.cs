/*
 * One vertical curve of the deck profile: its number and the station, elevation and grade (in
 * percent) at its beginning (BVC) and end (EVC).
 */
namespace Brease1
{
    public class VerticalCurve : VerticalAlignment
    {
        public VerticalCurve(int number, double bvcStation, double bvcElevation, double bvcGrade, double evcStation, double evcElevation, double evcGrade)
        {
            Number = number;
            BvcStation = bvcStation;
            BvcElevation = bvcElevation;
            BvcGrade = bvcGrade;
            EvcStation = evcStation;
            EvcElevation = evcElevation;
            EvcGrade = evcGrade;
        }

        public int Number { get; set; }
        public double BvcStation { get; set; }
        public double BvcElevation { get; set; }
        public double BvcGrade { get; set; }
        public double EvcStation { get; set; }
        public double EvcElevation { get; set; }
        public double EvcGrade { get; set; }
    }
}

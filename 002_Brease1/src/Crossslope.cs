/*
 * A cross slope holds one Slope value; the constant variant adds no members of its own.
 */
namespace Brease1
{
    public class CrossSlope
    {
        public double Slope { get; set; }
    }
    public class ConstantCrossSlope : CrossSlope
    {
        
    }
}

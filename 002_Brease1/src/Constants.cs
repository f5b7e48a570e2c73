/*
 * Shared bounds for slope (0 to 0.2) and Manning coefficient (0.01 to 0.3).
 */
namespace Brease1
{
    public class Constants
    {
        public Constants()
        {

        }
        public static readonly double MinSlope = 0;
        public static readonly double MaxSlope = 0.2;
        public static readonly double MinManning = 0.01;
        public static readonly double MaxManning = 0.3;
    }
}

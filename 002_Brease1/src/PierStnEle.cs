/*
 * Station and elevation of a named pier point, a plain data holder.
 */
namespace Brease1
{
    public class PierStnEle
    {
        public string Name { get; set; }
        public double Station { get; set; }
        public double Elevation { get; set; }
    }
}

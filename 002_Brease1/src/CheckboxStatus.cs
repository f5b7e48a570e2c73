/*
 * Four flags, each holding whether one check box is ticked.
 */
namespace Brease1
{
    public class CheckboxStatus
    {
        public bool IsDegCheck { get; set; }
        public bool IsAbutCheck { get; set; }
        public bool IsContCheck { get; set; }
        public bool IsLocalCheck { get; set; }
    }
}

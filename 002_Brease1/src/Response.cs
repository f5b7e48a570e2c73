/*
 * Pairs a validity flag with a message describing the outcome.
 */
namespace Brease1
{
    public class Response
    {
        public bool IsValid { get; set; }

        public string Message { get; set; }
    }
}

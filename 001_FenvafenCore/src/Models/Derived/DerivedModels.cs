/*
 * Declares three internal empty classes that have only parameterless constructors.
 */
namespace Fenvafen.Core.Models.Derived
{
    internal class BridgeProfileResult 
    {
        public BridgeProfileResult() { }
    }

    internal class ProfilePoint 
    {
        public ProfilePoint() { }
    }

    internal class Series 
    {
        public Series() { }
    }
}

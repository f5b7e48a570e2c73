/*
 * Declares an internal CrossSectionCalculator class that has no members.
 */
namespace Fenvafen.Core.Services
{
    internal class CrossSectionCalculator
    {
    }
}

/*
 * Enumerations for simulation effort levels (integer values 5000, 25000 and 100000), probability
 * distribution kinds and overbank types.
 */
namespace Brease1
{
    public enum SimulationEffort
    {
        Low = 5000,
        Medium = 25000,
        High = 100000
    }

    public enum Distribution
    {
        Constant,
        Uniform,
        Triangular,
        Normal,
        LogNormal
    }

    public enum OverbankType
    {
        LOB,
        MC,
        ROB
    }
}

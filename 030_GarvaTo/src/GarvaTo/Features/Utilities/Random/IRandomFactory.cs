/*
 * Produces IRandomTimer instances, which fire at randomised intervals.
 */
using GarvaTo.Features.Utilities.Timers;

namespace GarvaTo.Features.Utilities.Random
{
    public interface IRandomFactory
    {
        IRandomTimer Create();
    }
}

using GarvaTo.Features.Utilities.Timers;

namespace GarvaTo.Features.Utilities.Random
{
    /// <summary>
    /// Generates instatiances of IRandomTimers
    /// Allows mocking
    /// </summary>
    public class RandomFactory : IRandomFactory
    {
        /// <summary>
        /// Each call gives a separate timer with its own Random.
        /// </summary>
        public IRandomTimer Create()
        {
            return new RandomTimer();
        }
    }
}

using System;
using System.Threading.Tasks;

namespace GarvaTo.Features
{
    /// <summary>
    /// Event pattern for a session event requiring periodic recurrence
    /// </summary>
    public interface IAppSessionEventTrigger
    {
        /// <summary>
        /// Registers an event to be periodically fired, and a function to determine if the event has occurred
        /// <param name="appSessionEvent">The signature of a method for determining whether an event has occurred</param>
        /// <param name="interval">The interval at which the event is to be fired</param>
        /// <param name="startImmediately">The bool passed in determines whether the event triggers on the first check</param>
        /// </summary>
        void RegisterEvent(Func<Task<bool>> appSessionEvent, TimeSpan interval, bool startImmediately = false);

        /// <summary>
        /// Action to fire registered events when the interval period (or even a configured number of triggers) 
        /// has elapsed or been met
        /// </summary>
        Task TryFireAsync();
    }
}

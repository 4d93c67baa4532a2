/*
 * Implements ITaskDelayer with Task.Delay, returning a task that completes after the given
 * milliseconds.
 */
using Nokia.DeviceHub.Common;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class DHTaskDelayer : ITaskDelayer
    {
        public Task Delay(int ms)
        {
            return Task.Delay(ms);
        }
    }
}

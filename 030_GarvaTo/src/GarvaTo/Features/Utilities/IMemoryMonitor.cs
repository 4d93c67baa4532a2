/*
 * Reports the app's memory usage and its usage limit as unsigned 64-bit values.
 */
namespace GarvaTo.Features.Utilities
{
    public interface IMemoryMonitor
    {
        ulong AppMemoryUsageLimit();
        ulong AppMemoryUsage();
    }
}

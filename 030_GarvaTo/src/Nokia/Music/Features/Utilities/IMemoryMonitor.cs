namespace Nokia.Music.Features.Utilities
{
    /// <summary>
    /// Interface for monitoring the mobile device's memory usage.
    /// </summary>
    public interface IMemoryMonitor
    {
        /// <summary>
        /// This allows access to the max memory allocation for this app.
        /// </summary>
        ulong AppMemoryUsageLimit();

        /// <summary>
        /// This allows access to the current memory consumed by this app (high-water mark).
        /// </summary>
        ulong AppMemoryUsage();
    }
}

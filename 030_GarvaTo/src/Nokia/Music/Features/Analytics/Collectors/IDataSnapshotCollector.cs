using Nokia.Music.Features.Analytics.Collectors.DataSnapshots;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
{
    /// <summary>
    /// Data snapshot analytics collector.
    /// </summary>
    public interface IDataSnapshotCollector
    {
        /// <summary>
        /// Collect current dynamic data.
        /// </summary>
        void Collect();
    }
}

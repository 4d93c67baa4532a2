using System.Threading.Tasks;

namespace Nokia.Music.Features.Analytics.Collectors.DataSnapshots
{
    /// <summary>
    /// Data snapshot for dynamic analytics.
    /// </summary>
    public interface IDataSnapshot
    {
        /// <summary>
        /// The data snapshot value key.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Calculate the value of the snapshot.
        /// </summary>
        /// <returns>Calculated value.</returns>
        Task<string> CalculateValueAsync();

        /// <summary>
        /// Defines weather the snapshot is appropriate for collection at this moment.
        /// </summary>
        bool ShouldCollect { get; }
    }
}

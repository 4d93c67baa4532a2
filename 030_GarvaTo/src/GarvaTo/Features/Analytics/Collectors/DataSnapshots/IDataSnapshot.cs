/*
 * Describes one named value to collect: a Key, an asynchronously calculated string value, and a
 * ShouldCollect flag.
 */
using System.Threading.Tasks;

namespace GarvaTo.Features.Analytics.Collectors.DataSnapshots
{
    public interface IDataSnapshot
    {
    #region Properties

        string Key { get; }

        Task<string> CalculateValueAsync();

        bool ShouldCollect { get; }

    #endregion
    }
}

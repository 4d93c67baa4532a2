/*
 * Declares the shared data store for mix playback: the last played track for each mix, station
 * plays, and dynamic station sessions that are created, fetched and removed by session id.
 */
using System.Threading.Tasks;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Data
{
    public interface ICommonMusicDataContext
    {
        void RecordLastPlayedTrackIndexForMix(Mix mix, int trackIndex);
        /// <summary>
        /// The index is passed by ref, so the caller's value goes in and may be replaced.
        /// </summary>
        void GetNextPlayIndexForMixIfAvailable(Mix mix, ref int nextPlayIndex);

        void RecordStationPlay(Mix station);

        Task<string> GetDynamicStationAsync(IUserId user, SeedCollection seeds, string shareId);

        Task CreateDynamicStationAsync(string sessionId, IUserId user, SeedCollection seeds, string shareId);

        Task<IDynamicSessionData> RemoveDynamicStationAsync(string sessionId);
    }

    public interface IDynamicSessionData
    {
        SeedCollection Seeds { get; }

        string ShareId { get; }
    }
}

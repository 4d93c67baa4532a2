/*
 * Extends the shared music data context with two dynamic session operations: reading one session's
 * seed data, and removing a user's dynamic stations either by seeds and share id or all at once.
 */
namespace Nokia.Media.AudioAgent.Core.Data.Common
{
    using System.Threading.Tasks;
    using Nokia.Music.Features.Data;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Types;

    public interface ICommonDataContext : ICommonMusicDataContext, IInitialisable
    {
        Task<IDynamicSessionData> RetrieveDynamicSessionSeeds(string sessionId);

        Task RemoveAllDynamicStations(IUserId userId, SeedCollection seeds, string shareId);

        /// <summary>
        /// Removes every dynamic station (play session) of the user.
        /// </summary>
        Task RemoveAllDynamicStations(IUserId userId);
    }
}

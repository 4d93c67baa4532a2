/*
 * Contract for anything the player can start. It names its handler, states whether it supports
 * going offline and sharing, serialises to JSON, and takes part in starting, session cleanup and
 * forward skips on an IPlayer.
 */
using System;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Player;
using GarvaTo.Features.RadioData;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace GarvaTo.Features.Playables
{
    /// <summary>
    /// Equality comes through IEquatable, and ToEqualityString gives a string form for comparison.
    /// </summary>
    public interface IPlayable : IEquatable<IPlayable>
    {
        string Handler { get; }
        string Name { get; set; }
        bool SupportsTakingOffline { get; }
        bool SupportsSharing { get; }
        JObject ToJson();
        string ToEqualityString();
        Task<bool> ShouldStartNewPlayback(IPlayer player);
        void RemoveExistingSessionIfApplicable(IPlayer player, IMusicDataContext dataContext, ICurrentStoreConfiguration storeConfig);
        void OnStart(IPlayer player, ITimingCollectorFactory timingCollectorFactory);
        void OnSkipForwards(IPlayer player, ITimingCollectorFactory timingCollectorFactory);
    }
}

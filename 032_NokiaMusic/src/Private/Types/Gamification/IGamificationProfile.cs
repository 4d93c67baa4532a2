/*
 * Defines a user gender enum that defaults to Unknown and a read-only gamification profile
 * covering identity, avatar, share link, stats and conversion to a JSON object.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Music.Private.Types.Gamification
{
    public enum UserGender
    {
        Unknown,
        Male,
        Female,        
    }

    public interface IGamificationProfile
    {
        string UserId { get; }
        string UserIdHash { get; }
        string Username { get; }
        string Gamertag { get; }
        Uri Avatar { get; }
        Uri ShareUri { get; }
        string Blob { get; }
        DateTime? DateOfBirth { get; }
        UserGender Gender { get; }
        bool IsMe { get; }
        bool Participating { get; }
        /// <summary>
        /// Nullable, so a profile can leave play, point, level and rank counts unset, while
        /// Progress is a plain float with no unset state.
        /// </summary>
        int? Plays { get; }
        int? Points { get; }
        int? PointsToNextLevel { get; }
        int? Level { get; }
        int? NextLevel { get; }
        float Progress { get; }
        int? Rank { get; }

        JObject ToJObject();
    }
}

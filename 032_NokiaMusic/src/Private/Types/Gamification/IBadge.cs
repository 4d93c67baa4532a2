/*
 * Defines badge levels, starting from Unknown, and a read-only badge: identity, level, obtained
 * flag, progress, thumbnail, deep link, group, and conversion to a JSON object.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Music.Private.Types.Gamification
{
    public enum BadgeLevel
    {
        Unknown,
        Silver,
        Gold,
        Platinum
    }

    public interface IBadge
    {
        string Id { get; }
        string Name { get; }
        string Description { get; }
        BadgeLevel Level { get; }
        bool Obtained { get; }
        float Progress { get; }
        Uri Thumbnail { get; }
        int AchievementId { get; }
        string DeepLink { get; }
        int Group { get; }

        JObject ToJObject();
    }
}

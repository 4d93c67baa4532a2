/*
 * Maps a gamification badge to and from JSON using the key constants, and both directions use the
 * same keys. ToJObject always writes level, obtained, progress, group and achievement id, but
 * leaves out the thumbnail when it is null and the string fields when they are null or empty.
 * FromJToken reads those keys back, falling back to defaults wherever a value is missing or cannot
 * be parsed.
 */
using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Private.Types.Gamification
{
    public sealed class Badge : IBadge
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public BadgeLevel Level { get; set; }
        public bool Obtained { get; set; }
        public float Progress { get; set; }
        public int Total { get; set; }

        public Uri Thumbnail { get; set; }

        public int AchievementId { get; set; }
        public string DeepLink { get; set; }

        public int Group { get; set; }

        private const string ThumbnailKey = "thumbnail";
        private const string LevelKey = "level";
        private const string IdKey = "id";
        private const string NameKey = "name";
        private const string DescriptionKey = "description";
        private const string ObtainedKey = "obtained";
        private const string ProgressKey = "progress";
        private const string GroupKey = "group";
        private const string DeeplinkKey = "deeplink";
        private const string AchievementIdKey = "achievementid";

        public JObject ToJObject()
        {
            var token = new JObject();

            // Level is stored as its enum name, which is the text that FromJToken later passes to
            // the enum parser.
            token[LevelKey] = Level.ToString();
            token[ObtainedKey] = Obtained;
            token[ProgressKey] = Progress;
            token[GroupKey] = Group;
            token[AchievementIdKey] = AchievementId;

            if (Thumbnail != null)
            {
                token[ThumbnailKey] = Thumbnail;
            }

            if (!string.IsNullOrEmpty(Id))
            {
                token[IdKey] = Id;
            }
            if (!string.IsNullOrEmpty(Name))
            {
                token[NameKey] = Name;
            }
            if (!string.IsNullOrEmpty(Description))
            {
                token[DescriptionKey] = Description;
            }

            if (!string.IsNullOrEmpty(DeepLink))
            {
                token[DeeplinkKey] = DeepLink;
            }

            return token;
        }

        internal static IBadge FromJToken(JToken item, IMusicClientSettings settings)
        {
            Uri thumb;
            string thumbUriString = item.Value<string>(ThumbnailKey);
            // With UriKind.Absolute, a missing key (null string) or a relative string makes
            // TryCreate fail and leaves thumb null instead of throwing.
            Uri.TryCreate(thumbUriString, UriKind.Absolute, out thumb);

            BadgeLevel level = BadgeLevel.Unknown;
            // badge level
            JToken levelToken = item[LevelKey];
            if (levelToken != null)
            {
                // For a string token, ToString yields the raw text, such as the enum name written
                // by ToJObject.
                level = ParseHelper.ParseEnumOrDefault(levelToken.ToString(), BadgeLevel.Unknown);
            }

            // For the bool, float and int keys, Value<T> returns false or 0 when the key is
            // absent, so a partial object still produces a badge.
            return new Badge
            {
                Id = item.Value<string>(IdKey),
                Name = item.Value<string>(NameKey),
                Description = item.Value<string>(DescriptionKey),
                Obtained = item.Value<bool>(ObtainedKey),
                Level = level,
                Progress = item.Value<float>(ProgressKey),
                Thumbnail = thumb,
                Group = item.Value<int>(GroupKey),
                DeepLink = item.Value<string>(DeeplinkKey),
                AchievementId = item.Value<int>(AchievementIdKey),
                
            };
        }
    }
}

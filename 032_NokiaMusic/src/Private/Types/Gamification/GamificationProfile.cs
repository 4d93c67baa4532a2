/*
 * Holds a user's gamification profile and converts it to and from JSON using the key constants.
 * ToJObject writes each optional field only when it has a value, and always writes IsMe and
 * Participating. FromJToken reads the same keys back: nullable counters stay null when missing,
 * and links, gender and date of birth fall back to null or Unknown when they cannot be parsed.
 * NextLevel and Progress are derived from the stored level and point values rather than read from
 * JSON, so neither is ever serialized.
 */
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Private.Types.Gamification
{
    public sealed class GamificationProfile : IGamificationProfile
    {
        public string UserIdHash { get; set; }

        public string Username { get; set; }
        public string Gamertag { get; set; }

        public Uri Avatar { get; set; }
        public Uri ShareUri { get; set; }
        public string Blob { get; set; }

        public DateTime? DateOfBirth { get; set; }
        public UserGender Gender { get; set; }

        public bool IsMe { get; set; }
        public bool Participating { get; set; }

        public int? Plays { get; set; }
        public int? Points { get; set; }
        public int? PointsToNextLevel { get; set; }

        public int? LevelPoints { get; set; }
        public int? NextLevelPoints { get; set; }
        public int? Level { get; set; }

        public int? NextLevel
        {
            // Null when Level is null; otherwise the level after the current one, so Level 4 gives
            // 5.
            get { return Level.HasValue ? Level.Value + 1 : (int?)null; }
        }

        public float Progress
        {
            get
            {
                // Progress is the fraction of the current level's point span that has been earned,
                // and it is 0 unless all three values are known.
                if (Points != null && NextLevelPoints != null && LevelPoints != null)
                {
                    // A NextLevelPoints of 0 returns 0 before any division takes place.
                    if (NextLevelPoints == 0)
                    {
                        return 0;
                    }

                    // Example: Points 150, LevelPoints 100 and NextLevelPoints 200 give (150 -
                    // 100) / (200 - 100) = 0.5. The float cast makes this real division rather
                    // than integer division.
                    float progress = (Points.Value - LevelPoints.Value) / (float)(NextLevelPoints.Value - LevelPoints.Value);

                    // Clamping keeps the result in the range 0 to 1, so Points 250 with the same
                    // bounds gives 1.5, which is returned as 1.
                    if (progress > 1)
                    {
                        return 1;
                    }
                    if (progress < 0)
                    {
                        return 0;
                    }
                    
                    return progress;
                }

                return 0;
            }
        }

        public int? Rank { get; set; }
        public string UserId { get; set; }

        private const string PointsToNextLevelKey = "pointstonextlevel";
        private const string NextLevelPointsKey = "nextlevelpoints";
        private const string LevelPointsKey = "levelpoints";
        private const string LevelKey = "level";
        private const string AvatarKey = "avatar";
        private const string BlobKey = "blob";
        private const string ShareUriKey = "shareuri";
        private const string GenderKey = "gender";
        private const string DateOfBirthKey = "dob";
        private const string UsernameKey = "username";
        private const string GamertagKey = "gamertag";
        private const string IsMeKey = "isme";
        private const string ParticipatingKey = "participating";
        private const string PointsKey = "points";
        private const string PlaysKey = "plays";
        private const string RankKey = "rank";
        private const string UserIdHashKey = "useridhash";
        private const string UserIdKey = "userid";

        public JObject ToJObject()
        {
            var token = new JObject();

            if (!string.IsNullOrEmpty(Username))
            {
                token[UsernameKey] = Username;
            }

            if (!string.IsNullOrEmpty(Gamertag))
            {
                token[GamertagKey] = Gamertag;
            }

            if (Avatar != null)
            {
                token[AvatarKey] = Avatar;
            }

            if (!string.IsNullOrEmpty(Blob))
            {
                token[BlobKey] = Blob;
            }

            if (ShareUri != null)
            {
                token[ShareUriKey] = ShareUri;
            }

            if (DateOfBirth != null)
            {
                // The DateTime is stored as a date token rather than as text, and FromJToken reads
                // it back as a string before parsing it.
                token[DateOfBirthKey] = DateOfBirth.Value;
            }

            if (Gender != UserGender.Unknown)
            {
                // Gender is written by name and only when known, because FromJToken treats an
                // absent key as Unknown anyway.
                token[GenderKey] = Gender.ToString();
            }

            if (Plays != null)
            {
                token[PlaysKey] = Plays.Value;
            }

            if (Points != null)
            {
                token[PointsKey] = Points.Value;
            }

            if (PointsToNextLevel != null)
            {
                token[PointsToNextLevelKey] = PointsToNextLevel.Value;
            }

            if (LevelPoints != null)
            {
                token[LevelPointsKey] = LevelPoints.Value;
            }

            if (NextLevelPoints != null)
            {
                token[NextLevelPointsKey] = NextLevelPoints.Value;
            }

            if (Level != null)
            {
                token[LevelKey] = Level.Value;
            }

            if (Rank != null)
            {
                token[RankKey] = Rank.Value;
            }

            if (!string.IsNullOrEmpty(UserIdHash))
            {
                token[UserIdHashKey] = UserIdHash;
            }

            if (!string.IsNullOrEmpty(UserId))
            {
                token[UserIdKey] = UserId;
            }

            // These two flags are written unconditionally, since a missing key would read back as
            // false.
            token[IsMeKey] = IsMe;
            token[ParticipatingKey] = Participating;

            return token;
        }

        internal static GamificationProfile FromJToken(JToken item, IMusicClientSettings settings)
        {
            Uri avatar;
            string avatarUriString = item.Value<string>(AvatarKey);
            // Unlike the badge thumbnail, relative links are accepted here as well. A missing or
            // unparsable string leaves avatar null.
            Uri.TryCreate(avatarUriString, UriKind.RelativeOrAbsolute, out avatar);

            Uri shareUri;
            string shareUriString = item.Value<string>(ShareUriKey);
            Uri.TryCreate(shareUriString, UriKind.RelativeOrAbsolute, out shareUri);

            UserGender gender = UserGender.Unknown;
            // Gender
            JToken genderToken = item[GenderKey];
            if (genderToken != null)
            {
                // Any text that ParseEnumOrDefault cannot map keeps Unknown, the fallback passed
                // in.
                gender = ParseHelper.ParseEnumOrDefault(genderToken.ToString(), UserGender.Unknown);
            }

            DateTime? dob = null;
            string dobString = item.Value<string>(DateOfBirthKey);
            DateTime parsedDateOfBirth;
            // Parsing uses the invariant culture so that the result does not depend on the
            // device's locale. A missing key gives a null string, TryParse then fails, and dob
            // stays null.
            if (DateTime.TryParse(dobString, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDateOfBirth))
            {
                dob = parsedDateOfBirth;
            }

            // Value<int?> returns null for a missing key, so an absent counter stays null rather
            // than 0.
            return new GamificationProfile
            {
                Avatar = avatar,
                ShareUri = shareUri,
                Blob = item.Value<string>(BlobKey),
                Username = item.Value<string>(UsernameKey),
                Gamertag = item.Value<string>(GamertagKey),
                IsMe = item.Value<bool>(IsMeKey),
                Participating = item.Value<bool>(ParticipatingKey),
                Points = item.Value<int?>(PointsKey),
                PointsToNextLevel = item.Value<int?>(PointsToNextLevelKey),
                NextLevelPoints = item.Value<int?>(NextLevelPointsKey),
                LevelPoints = item.Value<int?>(LevelPointsKey),
                Level = item.Value<int?>(LevelKey),
                Plays = item.Value<int?>(PlaysKey),
                Rank = item.Value<int?>(RankKey),
                UserIdHash = item.Value<string>(UserIdHashKey),
                UserId = item.Value<string>(UserIdKey),
                Gender = gender,
                DateOfBirth = dob,
            };
        }
    }
}

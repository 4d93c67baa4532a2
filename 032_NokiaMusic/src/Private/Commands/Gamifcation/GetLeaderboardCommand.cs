/*
 * Fetches a leaderboard of gamification profiles for the current user, either the general board or
 * one limited to favourites, chosen by LeaderboardType. The path is built from UserId, which must
 * be non-empty. Entries are read from the reply's "leaderboard" array.
 */
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Types.Gamification;
using System;
using System.Net.Http;
using Nokia.Music.Private.Internal;

using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands.Gamifcation
{
    internal sealed class GetLeaderboardCommand : JsonMusicClientCommand<ListResponse<IGamificationProfile>>
    {
        /// <summary>
        /// Only FavouriteUsers changes the request; every other value selects the plain
        /// leaderboard.
        /// </summary>
        public LeaderboardType LeaderboardType { get; set; } 
        internal override bool RequiresCountryCode { get { return false; } }
        internal override string ContentType { get { return ContentTypeJson; } }
        private static JTokenConversionDelegate<IGamificationProfile> ConversionDelegate = (jtoken, settings) => GamificationProfile.FromJToken(jtoken, settings);
        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }
             // UserId "u1" with FavouriteUsers gives users/u1/achievements/leaderboard/favourites;
             // any other type gives users/u1/achievements/leaderboard.
             var topUsers = LeaderboardType == LeaderboardType.FavouriteUsers? "/favourites":string.Empty;
             uri.AppendFormat("users/{0}/achievements/leaderboard{1}", UserId, topUsers);
        }
        internal override ListResponse<IGamificationProfile> HandleRawResponse(Response<JObject> rawResponse)
        {
            // Entries are read from "leaderboard", not the "profiles" array the favourites
            // commands use.
            return ListItemResponseHandler(rawResponse, "leaderboard", ConversionDelegate);
        }
    }
}

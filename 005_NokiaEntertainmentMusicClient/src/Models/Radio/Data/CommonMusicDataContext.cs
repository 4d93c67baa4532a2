/*
 * Stores and retrieves dynamic radio station sessions through the injected radio data context.
 * Rows are keyed by session id, and a lookup by user id plus the seeds serialized to compact JSON
 * also finds them. Creating a session inserts a row with its seeds and share id; removing one
 * reads the row, deletes it and returns the parsed seeds and share id. Argument checks run before
 * each try block and so throw to the caller, while failures inside are logged and swallowed: a get
 * yields null, a create does nothing and a remove yields an empty result. The three play-index and
 * play-recording members throw NotSupportedException.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

using Nokia.Music.Features.Platform;
using Nokia.Music.Types;
using Nokia.Music.Features.Data;

using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music.Private.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    using Mix = Nokia.Music.Types.Mix;
    internal sealed class CommonMusicDataContext : ICommonMusicDataContext
    {
        [Inject]
        public IRadioDataContext RadioDataContext { private get; set; }

        #region Not used methods (starts here)

        public void RecordLastPlayedTrackIndexForMix(Mix mix, int trackIndex)
        {
            throw new NotSupportedException();
        }

        public void GetNextPlayIndexForMixIfAvailable(Mix mix, ref int nextPlayIndex)
        {
            throw new NotSupportedException();
        }

        public void RecordStationPlay(Mix station)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// A lookup matches only if the seeds serialize to the same JSON string that was stored on
        /// create, so both sides must go through ToJsonString.
        /// </summary>
        public async Task<string> GetDynamicStationAsync(IUserId user, SeedCollection seeds, string shareId)
        {
            if ((user == null) || String.IsNullOrEmpty(user.Id))
            {
                throw new ArgumentException("user is null or does not contain an user ID");
            }

            try
            {
                string jsonSeeds = seeds.ToJsonString();
                var playSession = await this.RadioDataContext.ReadPlaySessionDataAsync(user.Id, jsonSeeds);
                // Null means either that no session matched or that the read failed, and the
                // caller cannot tell which.
                return playSession != null ? playSession.SessionId : null;
            }
            catch (Exception ex)
            {
                Logger.Error(this, @"GetDynamicStationAsync:{0}", ex);
                return null;
            }
        }

        public async Task CreateDynamicStationAsync(string sessionId, IUserId user, SeedCollection seeds, string shareId)
        {
            if (String.IsNullOrEmpty(sessionId))
            {
                throw new ArgumentException(@"sessionId cannot be null or empty.");
            }

            if ((user == null) || String.IsNullOrEmpty(user.Id))
            {
                throw new ArgumentException("user is null or does not contain an user ID");
            }

            try
            {
                string jsonSeeds = seeds.ToJsonString();

                // ShareId is stored with the session, so a session read back later carries it.
                await RadioDataContext.InsertPlaySessionDataAsync(new PlaySessionData
                    {
                        SessionId = sessionId,
                        UserId = user.Id,
                        Seeds = jsonSeeds,
                        ShareId = shareId
                    });
            }
            catch (Exception ex)
            {
                Logger.Error(this, @"CreateDynamicStationAsync:{0}", ex);
            }
        }

        public async Task<IDynamicSessionData> RemoveDynamicStationAsync(string sessionId)
        {
            if (String.IsNullOrEmpty(sessionId))
            {
                // An empty id also throws, but as ArgumentNullException rather than
                // ArgumentException.
                throw new ArgumentNullException("sessionId");
            }

            DynamicSessionData data = null;

            try
            {
                var playData = await RadioDataContext.ReadPlaySessionDataAsync(sessionId);
                if (playData != null)
                {
                    // The row is deleted before the seeds are parsed, so if SeedCollection.Parse
                    // throws, the session is already gone and an empty result is returned.
                    await RadioDataContext.DeletePlaySessionDataAsync(sessionId);
                    data = new DynamicSessionData
                    {
                        Seeds = SeedCollection.Parse(playData.Seeds),
                        ShareId = playData.ShareId,
                    };
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, @"RemoveDynamicStationAsync:{0}", ex);
            }

            // Callers never get null here; a missing session gives an instance whose Seeds and
            // ShareId are both null.
            return data ?? new DynamicSessionData();
        }
    }

    public sealed class DynamicSessionData : IDynamicSessionData
    {
        /// <summary>
        /// The setters are internal, so code outside this assembly can only read these values.
        /// </summary>
        public SeedCollection Seeds { get; internal set; }

        public string ShareId { get; internal set; }
    }

    [DebuggerDisplay(@"Session:{SessionId} User:{UserId} Seeds:{Seeds}")]
    internal class PlaySessionData
    {
        /// <summary>
        /// SessionId is the table's primary key, the id that the read-by-session and delete calls
        /// pass.
        /// </summary>
        [SQLite.PrimaryKey]
        public string SessionId { get; set; }

        public string UserId { get; set; }

        public string Seeds { get; set; }

        public string ShareId { get; set; }
    }

    public static class SeedExtensions
    {
        public static string ToJsonString(this SeedCollection seeds)
        {
            Newtonsoft.Json.Linq.JObject jObject = new Newtonsoft.Json.Linq.JObject();
            if (seeds != null)
            {
                // Null seeds skip this step and give the two-character string "{}".
                seeds.WriteTo(jObject);
            }
            return jObject.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}

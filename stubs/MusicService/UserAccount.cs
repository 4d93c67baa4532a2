// Stand-in for the music service: one user's account and data.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// A signed-in or anonymous user and what the service keeps for them.
    /// </summary>
    public sealed class UserAccount
    {
        public UserAccount()
        {
            this.History = new List<JObject>();
            this.Relationships = new List<KeyValuePair<string, string>>();
            this.Preferences = new JObject();
            this.Sessions = new Dictionary<string, PlaySession>();
            this.FavouriteUsers = new List<string>();
            this.GenreRelationships = new JArray();
            this.Playlists = new List<JObject>();
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Territory { get; set; }

        public bool Anonymous { get; set; }

        /// <summary>
        /// Whether the user holds a paid subscription (unlimited on-demand play and track saving). Nothing the service
        /// answers sets it; only a test's own call (UserStore.MakeSubscriber) does.
        /// </summary>
        public bool Subscriber { get; set; }

        /// <summary>
        /// When the user's free trial started (null: none). Nothing the service answers sets it; only a test's own call
        /// (UserStore.StartTrial) does.
        /// </summary>
        public System.DateTime? TrialStarted { get; set; }

        public List<JObject> History { get; private set; }

        /// <summary>
        /// (relationship type, artist id) pairs.
        /// </summary>
        public List<KeyValuePair<string, string>> Relationships { get; private set; }

        /// <summary>
        /// {group: {name: value}} (set again from the file UserStore.Save keeps it in)
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public JObject Preferences { get; private set; }

        public bool InboxRead { get; set; }

        public Dictionary<string, PlaySession> Sessions { get; private set; }

        public List<string> FavouriteUsers { get; private set; }

        public int CollectionItems { get; set; }

        /// <summary>
        /// The genres the user likes ({ genreid, type } items) and the playlists they keep.
        /// </summary>
        public JArray GenreRelationships { get; set; }

        public List<JObject> Playlists { get; private set; }
    }
}

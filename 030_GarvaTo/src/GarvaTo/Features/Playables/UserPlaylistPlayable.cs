using System.Threading.Tasks;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Player;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features.Playables
{
    /// <summary>
    /// Playback of one of the user's playlists, starting at a chosen track.
    /// </summary>
    public sealed class UserPlaylistPlayable : Playable<Playlist>
    {
        private const string StartIndexKey = "StartIndex";
        private const string DatabaseIdKey = "DatabaseId";
        private const string IdKey = "Id";
        private const string NameKey = "PlaylistName";

        public UserPlaylistPlayable(Playlist playlist, int startIndex) : base(playlist != null ? playlist.Name : null)
        {
            this.Data = playlist;
            this.StartIndex = startIndex;
        }

        public UserPlaylistPlayable(JObject json) : base(json) { }

        /// <summary>
        /// Gets the index of the playlist track playback starts at.
        /// </summary>
        public int StartIndex { get; private set; }

        public override bool SupportsTakingOffline { get { return false; } }

        public override bool SupportsSharing { get { return false; } }

        protected override JObject BuildData()
        {
            var jsonObj = new JObject();
            if (this.Data != null)
            {
                jsonObj.Add(DatabaseIdKey, new JValue(this.Data.DatabaseId));
                jsonObj.Add(IdKey, new JValue(this.Data.Id));
                jsonObj.Add(NameKey, new JValue(this.Data.Name));
            }

            return jsonObj;
        }

        protected override JObject BuildAttributes()
        {
            return new JObject { { StartIndexKey, new JValue(StartIndex) } };
        }

        protected override JObject BuildEqualityAttributes()
        {
            return new JObject { { StartIndexKey, new JValue(StartIndex) } };
        }

        protected override void ParseData(JObject json)
        {
            if (json != null && json[DatabaseIdKey] != null)
            {
                Data = new Playlist
                {
                    DatabaseId = json.Value<string>(DatabaseIdKey),
                    Id = json.Value<string>(IdKey),
                    Name = json.Value<string>(NameKey),
                };
            }
        }

        protected override void ParseAttributes(JObject json)
        {
            StartIndex = json.Value<int?>(StartIndexKey) ?? 0;
        }

        public override Task<bool> ShouldStartNewPlayback(IPlayer player)
        {
            // The same playlist from the same track is already playing, so it is left running.
            var current = player.CurrentPlayable as UserPlaylistPlayable;
            if (this.Data != null && current != null && current.Data != null
                && current.Data.DatabaseId == this.Data.DatabaseId && current.StartIndex == this.StartIndex)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}

/*
 * Wraps one stored library song as a playable named with the saved-tracks header. The song is
 * written as the data JSON and read back as a Song. Its single attribute,
 * OfflinePlayArtistCollection, is both saved and returned among the equality attributes. Sharing
 * and taking offline are reported as unsupported.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Library.Types;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using GarvaTo.Features.Player;
using GarvaTo.Strings;

namespace GarvaTo.Features.Playables
{
    public sealed class StoredMediaPlayable : Playable<ISong>
    {
        private const string OfflinePlayArtistCollectionKey = "OfflinePlayArtistCollection";

        public bool OfflinePlayArtistCollection { get; set; }

        public StoredMediaPlayable(ISong song) : base(Translation.C_PlayerSavedTracksHeader)
        {
            this.Data = song;
        }

        public StoredMediaPlayable(JObject json) : base(json) { }

        public override bool SupportsTakingOffline { get { return false; } }

        public override bool SupportsSharing { get { return false; } }

        protected override JObject BuildData()
        {
            var jsonObj = new JObject();

            if (this.Data != null)
            {
                this.Data.WriteTo(jsonObj);
            }

            return jsonObj;
        }

        protected override JObject BuildAttributes()
        {
            return new JObject {{OfflinePlayArtistCollectionKey, new JValue(OfflinePlayArtistCollection)}};
        }

        protected override JObject BuildEqualityAttributes()
        {
            return new JObject { { OfflinePlayArtistCollectionKey, new JValue(OfflinePlayArtistCollection) } };
        }

        protected override void ParseData(JObject json)
        {
            // Parses into the concrete Song type, whatever ISong implementation was written out.
            Data = Song.FromJToken(json);
        }

        protected override void ParseAttributes(JObject json)
        {
            OfflinePlayArtistCollection = json.Value<bool>(OfflinePlayArtistCollectionKey);
        }

        public override Task<bool> ShouldStartNewPlayback(IPlayer player)
        {
            // Returns false when the player is already on stored media with the same song id. Data
            // must be set here, because its Id is read without a check.
            if (player.CurrentPlayable is StoredMediaPlayable && player.PlayerDetails.SongId == Data.Id)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}

/*
 * Wraps one catalogue Product as a playable. The product is saved under a "start" key of the data
 * JSON and read back from it. No attributes are written or read, and sharing and taking offline
 * are both reported as unsupported.
 */
using System.Threading.Tasks;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using GarvaTo.Features.Player;

namespace GarvaTo.Features.Playables
{
    public class OnDemandPlayable : Playable<Product>
    {
        public OnDemandPlayable(Product start) : base("_on demand")
        {
            this.Data = start;
        }

        public OnDemandPlayable(JObject json) : base(json) { }

        public override bool SupportsTakingOffline { get { return false; } }

        public override bool SupportsSharing { get { return false; } }

        protected override JObject BuildData()
        {
            var jsonObj = new JObject();
            if (this.Data != null)
            {
                jsonObj.Add(new JProperty("start", this.Data.ToJToken()));
            }

            return jsonObj;
        }

        protected override JObject BuildAttributes()
        {
            return new JObject();
        }

        protected override JObject BuildEqualityAttributes()
        {
            return new JObject();
        }

        protected override void ParseData(JObject json)
        {
            // A missing "start" key leaves Data unset. This matches BuildData, which leaves the
            // key out when Data is null.
            JObject startJson = json.Value<JObject>("start");

            if (startJson != null)
            {
                Data = Product.FromJTokenPrivate(startJson, null);
            }
        }

        protected override void ParseAttributes(JObject json)
        {
        }

        public override Task<bool> ShouldStartNewPlayback(IPlayer player)
        {
            // Returns false only when the player is already on an on-demand playable whose song id
            // equals this product's id, so the same track is not started again. A null Data always
            // asks for new playback.
            if (this.Data != null && player.CurrentPlayable is OnDemandPlayable && player.PlayerDetails.SongId == this.Data.Id)
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}

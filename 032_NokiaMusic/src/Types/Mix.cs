using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A radio mix: a named set of seeds the service builds a stream of tracks from.
    /// </summary>
    public sealed class Mix : MusicItem
    {
        public Mix()
        {
            this.FeaturedArtists = new List<Artist>();
        }

        public bool ParentalAdvisory { get; set; }

        public string Description { get; set; }

        public SeedCollection Seeds { get; set; }

        /// <summary>
        /// Artists the mix is known for, when asked for.
        /// </summary>
        public List<Artist> FeaturedArtists { get; set; }

        public int TrackCount { get; set; }

        /// <summary>
        /// True for a mix kept on the device for playing without a network.
        /// </summary>
        public bool IsOffline { get; set; }

        /// <summary>
        /// The id of the shared link the mix was started from, if any.
        /// </summary>
        public string ShareId { get; set; }

        /// <summary>
        /// The tracks of a radio station answer, in play order.
        /// </summary>
        public List<Product> RadioTracks { get; set; }

        public System.Uri Thumb640Uri { get; set; }

        /// <summary>
        /// True for a mix of music not yet released, which may be played but not taken offline.
        /// </summary>
        public bool IsPreReleaseContent { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Mix;
            if (other == null)
            {
                return false;
            }

            if (this.Id != null || other.Id != null)
            {
                return this.Id == other.Id;
            }

            return this.Seeds != null && other.Seeds != null && this.Seeds.SequenceEqual(other.Seeds);
        }

        public override int GetHashCode()
        {
            return (this.Id ?? this.Name ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Equality as the client keeps mixes apart: same id, or for mixes without one the same
        /// seeds, share id and offline flag.
        /// </summary>
        public bool PrivateEquals(Mix other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.Id != null || other.Id != null)
            {
                return this.Id == other.Id && this.IsOffline == other.IsOffline;
            }

            var seedsEqual = (this.Seeds == null || this.Seeds.Count == 0)
                ? (other.Seeds == null || other.Seeds.Count == 0)
                : other.Seeds != null && this.Seeds.SequenceEqual(other.Seeds);
            return seedsEqual && this.ShareId == other.ShareId && this.IsOffline == other.IsOffline;
        }

        /// <summary>
        /// Whether two mixes play the same thing: the same id, or for mixes without one the same
        /// seeds; unlike PrivateEquals, where it is kept (offline or not) does not matter.
        /// </summary>
        public bool IsEquivalent(Mix other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.Id != null || other.Id != null)
            {
                return this.Id == other.Id;
            }

            var mine = this.Seeds ?? new SeedCollection();
            var theirs = other.Seeds ?? new SeedCollection();
            return mine.Count == theirs.Count && !mine.Except(theirs).Any();
        }

        /// <summary>
        /// The mix as text to store; Deserialise reads it back.
        /// </summary>
        public string Serialise()
        {
            var json = this.ToJToken(true);
            if (this.TrackCount > 0)
            {
                json.Add("trackcount", this.TrackCount);
            }

            return json.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Reads a mix written by Serialise; null or empty text gives null.
        /// </summary>
        public static Mix Deserialise(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return null;
            }

            var json = JObject.Parse(data);
            var mix = FromJTokenPrivate(json, null);
            mix.FeaturedArtists = new ArrayJsonProcessor().ParseList(json["featuredartists"], null, Artist.FromJTokenPerformer, null);
            return mix;
        }

        public Mix Clone()
        {
            return Deserialise(this.Serialise());
        }

        /// <summary>
        /// The mix as stored and sent (with whether it plays from the device and its share id, which FromJTokenPrivate
        /// reads back); withFeaturedArtists keeps the featured artists too.
        /// </summary>
        public JObject ToJToken(bool withFeaturedArtists)
        {
            var json = new JObject();
            this.WriteCommon(json, true);
            json.Add("parentaladvisory", this.ParentalAdvisory);
            if (this.IsPreReleaseContent)
            {
                json.Add("prerelease", true);
            }
            if (this.Description != null)
            {
                json.Add("description", this.Description);
            }

            if (this.Seeds != null)
            {
                this.Seeds.WriteTo(json, true);
                if (this.Seeds.ParameterHash != null)
                {
                    json.Add("paramhash", this.Seeds.ParameterHash);
                }
            }

            if (withFeaturedArtists && this.FeaturedArtists != null && this.FeaturedArtists.Count > 0)
            {
                json.Add("featuredartists", new JArray(this.FeaturedArtists.Select(a => a.ToJToken())));
            }

            json.Add("isoffline", this.IsOffline);
            if (this.ShareId != null)
            {
                json.Add("shareid", this.ShareId);
            }

            return json;
        }

        /// <summary>
        /// The short form of the mix a history event carries: its id, name and seeds.
        /// </summary>
        internal JObject ToUserHistoryJToken()
        {
            var json = new JObject();
            this.WriteCommon(json, false);
            if (this.Seeds != null)
            {
                this.Seeds.WriteTo(json, false);
            }

            return json;
        }

        internal static Mix FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            var mix = new Mix
            {
                ParentalAdvisory = item.Value<bool?>("parentaladvisory") ?? false,
                IsPreReleaseContent = item.Value<bool?>("prerelease") ?? false,
                Description = item.Value<string>("description"),
                TrackCount = item.Value<int?>("trackcount") ?? 0,
                Seeds = SeedCollection.FromJToken(item["seeds"])
            };
            mix.ReadCommon(item);
            if (mix.Seeds != null && mix.Seeds.ParameterHash == null)
            {
                mix.Seeds.ParameterHash = item.Value<string>("paramhash");
            }
            mix.Thumb640Uri = ParseHelper.ParseUri(ParseHelper.GetString(item["thumbnails"], "640x640"));
            mix.FeaturedArtists = new ArrayJsonProcessor().ParseList(item["featuredartists"], null, Artist.FromJTokenPerformer, settings);
            if (item["items"] is JArray)
            {
                mix.RadioTracks = new ArrayJsonProcessor().ParseList(item["items"], null, Product.FromJToken, settings);
            }

            return mix;
        }

        /// <summary>
        /// Reads a mix written by ToJToken, with whether it plays from the device and its share id.
        /// </summary>
        public static Mix FromJTokenPrivate(JToken item, IMusicClientSettings settings = null)
        {
            var mix = FromJToken(item, settings);
            if (mix != null)
            {
                mix.IsOffline = item.Value<bool?>("isoffline") ?? false;
                mix.ShareId = item.Value<string>("shareid");
            }

            return mix;
        }
    }
}

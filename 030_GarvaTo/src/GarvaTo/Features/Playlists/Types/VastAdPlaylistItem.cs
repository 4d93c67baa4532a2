/*
 * Represents a VAST advert as a playlist item. Most store and metadata members return fixed values
 * such as empty strings, false or null. Source plays the first media file of the first creative
 * that has a linear part. Quality is always Normal, and ChangeQuality has no effect. ToJToken
 * stores the name and the ad's original JSON, and FromJToken rebuilds the ad from it through
 * VastAd.FromJToken.
 */
namespace GarvaTo.Features.Playlists.Types
{
    using System;
    using System.Linq;

    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Playlists;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using Nokia.Music.Types;
    using Newtonsoft.Json.Linq;

    public sealed class VastAdPlaylistItem : IPlaylistItem
    {
        private readonly VastAd _ad;

        /// <summary>
        /// The constructor always overwrites this empty default with the name it is given, even
        /// when that name is null.
        /// </summary>
        private string _name = string.Empty;
        public static string AdKey
        {
            get { return "Ad"; }
        }

        public static string QualityKey
        {
            get { return "Quality"; }
        }

        public static string NameKey
        {
            get { return "Name"; }
        }

        public VastAdPlaylistItem(VastAd ad, string name)
        {
            _ad = ad;
            _name = name;
        }

        public VastAd Ad
        {
            get { return _ad; }
        }

        public bool HasStoreEntityId
        {
            get { return true; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string ArtistId
        {
            get { return string.Empty; }
        }

        public Product Product
        {
            get
            {
                // Each read creates a new Product that carries only the ad's Id, so two reads
                // never return the same instance.
                return new Product()
                       {
                           Id = _ad.Id
                       };
            }
        }

        public string ArtistName
        {
            get
            {
                return string.Empty;
            }
        }

        public string AlbumId
        {
            get
            {
                return string.Empty;
            }
        }

        public string StoreId
        {
            get { return _ad.Id; }
        }

        public bool ParentalAdvisory
        {
            get { return false; }
        }

        public bool CanSeek
        {
            get { return false; }
        }

        public bool CanPurchase
        {
            get { return false; }
        }

        public Uri Artwork
        {
            get { return null; }
        }

        public Uri Source
        {
            get
            {
                // Callers should check IsValid first. With a null ad, or when no creative has a
                // linear part, the next member access throws.
                var creative = _ad.Creatives.FirstOrDefault(x => x.Linear != null);
                return creative.Linear.MediaFiles.FirstOrDefault().Value;
            }
        }

        public bool IsStreaming
        {
            get { return true; }
        }

        public string GenreName
        {
            get { return "VastAdGenreName"; }
        }

        public string AlbumName
        {
            get { return string.Empty; }
        }

        public override string ToString()
        {
            return "!!Advert!!";
        }

        public bool IsValid
        {
            // The item is valid only when the ad exists and at least one creative has a linear
            // part with at least one media file, which is what Source needs.
            get { return _ad != null && _ad.Creatives.AnySafe(x => x.Linear != null && x.Linear.MediaFiles.AnySafe()); }
        }

        public SoundQuality Quality
        {
            get { return SoundQuality.Normal; }
        }

        /// <summary>
        /// This does nothing on purpose, so Quality stays Normal.
        /// </summary>
        public void ChangeQuality(SoundQuality quality)
        {
            
        }

        public JToken ToJToken()
        {
            // OriginalJson is parsed so that the ad is nested as a JSON object rather than as a
            // string. A null Ad, or JSON that is not an object, throws here.
            var result = new JObject
                         {
                             {NameKey, new JValue(Name)},
                             {AdKey, JObject.Parse(Ad.OriginalJson)}
                        };

            return result;
        }

        internal static IPlaylistItem FromJToken(JToken jtoken)
        {
            VastAd vastAd = null;
            var adToken = jtoken[AdKey];
            // A missing Name key gives null. A missing Ad key leaves vastAd null, so the rebuilt
            // item reports IsValid false.
            var name = jtoken.Value<string>(NameKey);

            if (adToken != null)
            {
                vastAd = VastAd.FromJToken(adToken);
            }

            return new VastAdPlaylistItem(vastAd, name);
        }


        /// <summary>
        /// This can be set, but ToJToken does not write it, so it is lost after a round trip
        /// through JToken.
        /// </summary>
        public Uri NextArtwork { get; set; }
    }
}

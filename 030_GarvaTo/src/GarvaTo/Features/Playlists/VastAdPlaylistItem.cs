/*
 * Presents a VAST advert as a playlist entry that cannot be seeked or bought. Playback comes from
 * the first media file of the first creative that has a linear part, and IsValid checks that this
 * path exists. Most metadata is empty, and the name is supplied by the caller. ToJToken stores the
 * advert's original JSON with the name and quality, and FromJToken rebuilds an entry from those
 * keys.
 */
namespace GarvaTo.Features.Playlists
{
    using System;
    using System.Linq;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Private.Commands;
    using GarvaTo.Private.Types.Advertising.Vast;
    using GarvaTo.Types;
    using Newtonsoft.Json.Linq;

    public sealed class VastAdPlaylistItem : IPlaylistItem
    {
        private readonly VastAd _ad;
        private readonly SoundQuality _quality;
        /// <summary>
        /// Set only by the constructor; the initializer is replaced even when null is passed.
        /// </summary>
        private string _name = string.Empty;

        public VastAdPlaylistItem(VastAd ad, SoundQuality quality, string name)
        {
            _ad = ad;
            _quality = quality;
            _name = name;
        }

        public VastAd Ad
        {
            get
            {
                return _ad;
            }
        }

        public bool HasStoreEntityId
        {
            get
            {
                return true;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string ArtistId
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a new Product on each read that carries only the advert's id, so two reads never
        /// return the same object.
        /// </summary>
        public Product Product
        {
            get
            {
                return new Product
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
            get
            {
                return _ad.Id;
            }
        }

        public bool ParentalAdvisory
        {
            get
            {
                return false;
            }
        }

        public bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public bool CanPurchase
        {
            get
            {
                return false;
            }
        }

        public Uri Artwork
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Walks the same path that IsValid checks and has no null guards, so it expects IsValid to
        /// be true: an ad with a linear creative that has a media file.
        /// </summary>
        public Uri Source
        {
            get
            {
                var creative = _ad.Creatives.FirstOrDefault(x => x.Linear != null);
                var mediaFile = creative.Linear.MediaFiles.FirstOrDefault();
                return mediaFile.Value;
            }
        }

        public string GenreName
        {
            get
            {
                return "VastAdGenreName";
            }
        }
        
        public string AlbumName
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToString()
        {
            return "!!Advert!!";
        }

        /// <summary>
        /// True only when the ad exists and some creative has a Linear part with at least one media
        /// file.
        /// </summary>
        public bool IsValid
        {
            get 
            { 
                return _ad != null && _ad.Creatives.AnySafe(x => x.Linear != null && x.Linear.MediaFiles.AnySafe());
            }            
        }

        /// <summary>
        /// Always Standard, whatever quality the constructor received. ToJToken writes this value,
        /// so a saved and rebuilt advert also reports Standard.
        /// </summary>
        public SoundQuality Quality
        {
            get
            {
                return SoundQuality.Standard;
            }
        }

        public void ChangeQuality(SoundQuality quality)
        {
        }

        public static string AdKey
        {
            get
            {
                return "Ad";
            }
        }

        public static string QualityKey
        {
            get { return "Quality"; }
        }

        public static string NameKey
        {
            get { return "Name"; }
        }

        /// <summary>
        /// The ad is stored by re-parsing its OriginalJson, so the saved form is the ad's own JSON
        /// rather than a re-serialization of VastAd.
        /// </summary>
        public JToken ToJToken()
        {
            return new JObject()
            {
                { QualityKey, new JValue(Quality) },
                { NameKey, new JValue(Name) },
                { AdKey, JObject.Parse(Ad.OriginalJson) }
            };
        }

        /// <summary>
        /// A missing Ad key leaves the ad null, which makes the rebuilt entry invalid; quality is
        /// parsed the same way as in ProductPlaylistItem.
        /// </summary>
        internal static IPlaylistItem FromJToken(JToken jtoken)
        {
            VastAd ad = null;

            var adToken = jtoken[AdKey];
            var quality = Nokia.Music.Features.Helpers.EnumHelper.ParseEnumOrDefault(jtoken.Value<int>(QualityKey).ToString(), default(SoundQuality));
            string name = jtoken.Value<string>(NameKey);

            if (adToken != null)
            {
                ad = VastAd.FromJToken(adToken);
            }

            return new VastAdPlaylistItem(ad, quality, name);
        }
    }
}

/*
 * Holds a flat snapshot of the player's current state, copied from an IPlayerDetails, and turns it
 * into a JSON string. The constructor copies every value in one pass, so later changes to the
 * source's properties are not seen here, though reference-typed values such as Advert, Product and
 * the artwork URIs still point at the same objects. Serialise uses Json.NET's default settings for
 * most properties, but Advert and Product go through their own converters. Advert is written
 * through VastAdJsonConverter, which cannot read JSON back.
 */
namespace GarvaTo.Features.Player
{
    using System;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using Nokia.Music.Types;
    using Newtonsoft.Json;

    public sealed class BackgroundPlayerDetails
    {
        /// <summary>
        /// playerDetails must not be null, because the first assignment already reads from it. Each
        /// assignment is independent of the others, so their order carries no meaning.
        /// </summary>
        public BackgroundPlayerDetails(IPlayerDetails playerDetails)
        {
            this.AlbumId = playerDetails.AlbumId;
            this.AlbumName = playerDetails.AlbumName;
            this.ArtistId = playerDetails.ArtistId;
            this.ArtistName = playerDetails.ArtistName;
            this.Artwork = playerDetails.Artwork;
            this.Duration = playerDetails.Duration;
            this.GenreName = playerDetails.GenreName;
            this.IsLoaded = playerDetails.IsLoaded;
            this.IsPlayMe = playerDetails.IsPlayMe;
            this.IsStreaming = playerDetails.IsStreaming;
            this.ParentalAdvisory = playerDetails.ParentalAdvisory;
            this.PlayPosition = playerDetails.PlayPosition;
            this.PlaylistName = playerDetails.PlaylistName;
            this.SongId = playerDetails.SongId;
            this.SongName = playerDetails.SongName;
            this.IsSkipforwardRestricted = playerDetails.IsSkipforwardRestricted;
            this.IsSkipbackEnabled = playerDetails.IsSkipbackEnabled;
            this.IsPreReleaseContent = playerDetails.IsPreReleaseContent;
            this.AllowedSkips = playerDetails.AllowedSkips;
            this.SkipsRemaining = playerDetails.SkipsRemaining;
            this.PlaySessionId = playerDetails.PlaySessionId;
            this.Advert = playerDetails.Advert;
            this.Product = playerDetails.Product;
            this.Quality = playerDetails.Quality;
            this.ArtworkForNextTrack = playerDetails.ArtworkForNextTrack;
            this.HasNext = playerDetails.HasNext;
        }

        public string AlbumId
        {
            get;
            set;
        }

        public string AlbumName
        {
            get;
            set;
        }

        public string ArtistId
        {
            get;
            set;
        }

        public string ArtistName
        {
            get;
            set;
        }

        /// <summary>
        /// Json.NET writes a Uri as its string form, or null when it is unset.
        /// </summary>
        public Uri Artwork
        {
            get;
            set;
        }

        public Uri ArtworkForNextTrack
        {
            get;
            set;
        }

        /// <summary>
        /// Json.NET writes a TimeSpan by default as a string such as "00:03:25", not as seconds.
        /// PlayPosition is written the same way.
        /// </summary>
        public TimeSpan Duration
        {
            get;
            set;
        }

        public string GenreName
        {
            get;
            set;
        }

        public bool IsLoaded
        {
            get;
            set;
        }

        public bool IsPlayMe
        {
            get;
            set;
        }

        public bool IsStreaming
        {
            get;
            set;
        }

        public bool ParentalAdvisory
        {
            get;
            set;
        }

        public TimeSpan PlayPosition
        {
            get;
            set;
        }

        public string PlaylistName
        {
            get;
            set;
        }

        public string SongId
        {
            get;
            set;
        }

        public string SongName
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether skipping forward is allowed.
        /// </summary>
        public bool IsSkipforwardRestricted
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether the track is pre-release content.
        /// </summary>
        public bool IsPreReleaseContent
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether skipping back is allowed.
        /// </summary>
        public bool IsSkipbackEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// The total number of skips allowed by policy within the current play session.
        /// </summary>
        public int AllowedSkips
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates the remaining number of skips available under current policy.
        /// </summary>
        public int SkipsRemaining
        {
            get;
            set;
        }

        public string PlaySessionId
        {
            get;
            set;
        }

        public bool HasNext
        {
            get;
            set;
        }

        /// <summary>
        /// The advert is not written property by property. VastAdJsonConverter puts the ad's stored
        /// OriginalJson text into the output as it stands.
        /// </summary>
        [JsonConverter(typeof(VastAdJsonConverter))]
        public VastAd Advert
        {
            get;
            set;
        }

        /// <summary>
        /// The Product is written by ProductJsonConverter rather than by Json.NET's default
        /// reflection over its properties.
        /// </summary>
        [JsonConverter(typeof(ProductJsonConverter))]
        public Product Product
        {
            get;
            set;
        }

        /// <summary>
        /// With no converter attached, Json.NET writes this enum as its integer value.
        /// </summary>
        public SoundQuality Quality { get; set; }

        /// <summary>
        /// Every public property is written, including nulls, since no settings are passed. Reading
        /// this output back into this type would reach VastAdJsonConverter.ReadJson, which throws.
        /// </summary>
        public string Serialise()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}

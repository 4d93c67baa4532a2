/*
 * Holds the details of the loaded track and its playback: song, album and artist identity,
 * position, duration, flags, an optional VAST advert and sound quality. Setting PlayPosition
 * notifies PlayPositionChanged listeners. Clear returns most fields to empty or default values.
 * Serialise writes the object to JSON, and Clone gives a shallow copy.
 */
using System;
using Newtonsoft.Json;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Advertising.Vast;
using Nokia.Music.Features.Extensions;

namespace Nokia.Music.Features.Player
{
    public sealed class BackgroundPlayerDetails : IBackgroundPlayerDetails
    {
        private TimeSpan _playPostion;

        public event EventHandler<PlayerDetailsPostionEventArgs> PlayPositionChanged;

        public string AlbumId { get; set; }

        public string AlbumName { get; set; }

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public Uri Artwork { get; set; }

        public TimeSpan Duration { get; set; }

        public string GenreName { get; set; }

        public bool IsLoaded { get; set; }

        public bool IsPlayMe { get; set; }

        public bool IsStreaming { get; set; }

        public bool ParentalAdvisory { get; set; }

        public TimeSpan PlayPosition
        {
            get
            {
                return this._playPostion;
            }

            set
            {
                this._playPostion = value;
                // Raised on every assignment, even when the value is unchanged, so Clear also
                // notifies listeners of a zero position.
                this.PlayPositionChanged.SafeInvoke(this, new PlayerDetailsPostionEventArgs(this._playPostion));
            }
        }

        public string PlaylistName { get; set; }

        public bool ShowThumbs { get; set; }

        public string SongId { get; set; }

        public string SongName { get; set; }

        public bool IsSkipRestricted { get; set; }

        public int AllowedSkips { get; set; }

        public string PlaySessionId { get; set; }

        /// <summary>
        /// The advert goes through VastAdJsonConverter rather than the default JSON handling, both
        /// when serialised and when read back.
        /// </summary>
        [JsonConverter(typeof(VastAdJsonConverter))]
        public VastAd Advert { get; set; }

        public SoundQuality Quality { get; set; }

        /// <summary>
        /// Strings are reset to empty rather than null. Artwork, GenreName, ParentalAdvisory,
        /// IsSkipRestricted and AllowedSkips are not touched and keep their values.
        /// </summary>
        public void Clear()
        {
            this.IsLoaded = false;
            this.PlaylistName = string.Empty;
            this.ArtistName = string.Empty;
            this.ArtistId = string.Empty;
            this.SongName = string.Empty;
            this.SongId = string.Empty;
            this.AlbumName = string.Empty;
            this.AlbumId = string.Empty;
            this.IsStreaming = false;
            this.ShowThumbs = false;
            this.IsPlayMe = false;
            this.PlayPosition = TimeSpan.Zero;
            this.Duration = TimeSpan.Zero;
            this.Advert = null;
            this.PlaySessionId = string.Empty;
            this.Quality = SoundQuality.Normal;
        }

        public string Serialise()
        {
            // Json.NET writes the public properties, so the PlayPositionChanged event is not part
            // of the output.
            return JsonConvert.SerializeObject(this);
        }

        public IPlayerDetailsBase Clone()
        {
            // MemberwiseClone is shallow: Artwork and Advert references are shared with the
            // original. The copied event field also carries over the same PlayPositionChanged
            // subscribers.
            return MemberwiseClone() as IPlayerDetailsBase;
        }
    }
}

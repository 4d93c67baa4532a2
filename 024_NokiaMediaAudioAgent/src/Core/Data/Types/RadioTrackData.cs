using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Microsoft.Phone.BackgroundAudio;
using Microsoft.Phone.Data.Linq.Mapping;
using Nokia.Media.AudioAgent.Core.Player;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// GarvaTo station and track data for temporary serialisation.
    /// </summary>
    [Table]
    [Index(Columns="RadioInstanceId, EntityId")]
    [Index(Columns="RadioInstanceId")]
    [Index(Columns="RadioInstanceId, PlayIndex")]
    public class RadioTrackData : DataTableBase, IRadioTrackData
    {
        /// <summary>
        /// Gets or sets the radio instance id.
        /// </summary>
        [Column(CanBeNull = false)]
        public string RadioInstanceId 
        {
            get { return _radioInstanceId; }
            set { SetIfChanged(ref _radioInstanceId, value, "RadioInstanceId"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the audio track contains
        /// upsetting content.
        /// </summary>
        [Column(CanBeNull = false)]
        public bool ParentalAdvisory 
        {
            get { return _parentalAdvisory; }
            set { SetIfChanged(ref _parentalAdvisory, value, "ParentalAdvisory"); }
        }

        /// <summary>
        /// Gets or sets the play index of the track.
        /// </summary>
        [Column(CanBeNull = false)]
        public int PlayIndex 
        {
            get { return _playIndex; }
            set { SetIfChanged(ref _playIndex, value, "PlayIndex"); }
        }

        /// <summary>
        /// Gets or sets the id for the track.
        /// </summary>
        [Column(CanBeNull = false)]
        public string EntityId 
        {
            get { return _entityId; }
            set { SetIfChanged(ref _entityId, value, "EntityId"); }
        }
        
        /// <summary>
        /// Gets or sets the name of the track.
        /// </summary>
        [Column(CanBeNull = false)]
        public string Name 
        {
            get { return _name; }
            set { SetIfChanged(ref _name, value, "Name"); }
        }

        /// <summary>
        /// Gets or sets the name of the artist.
        /// </summary>
        [Column(CanBeNull = true)]
        public string ArtistName 
        {
            get { return _artistName; }
            set { SetIfChanged(ref _artistName, value, "ArtistName"); }
        }

        /// <summary>
        /// Gets or sets the id of the artist.
        /// </summary>
        [Column(CanBeNull = true)]
        public string ArtistId 
        {
            get { return _artistId; }
            set { SetIfChanged(ref _artistId, value, "ArtistId"); }
        }

        /// <summary>
        /// Gets or sets the name of the album.
        /// </summary>
        [Column(CanBeNull = true)]
        public string AlbumName 
        {
            get { return _albumName; }
            set { SetIfChanged(ref _albumName, value, "AlbumName"); }
        }

        /// <summary>
        /// Gets or sets the duration of the track in seconds.
        /// </summary>
        [Column(CanBeNull = false)]
        public int Duration 
        {
            get { return _duration; }
            set { SetIfChanged(ref _duration, value, "Duration"); }
        }

        /// <summary>
        /// Gets or sets the source url for the track.
        /// </summary>
        [Column(CanBeNull = true, Name="Source")]
        private string SourceUrl 
        {
            get { return _sourceUrl; }
            set { this.SetIfChanged(ref _sourceUrl, value, "SourceUrl"); }
        }

        /// <summary>
        /// Gets or sets the source url for the high quality version of the track.
        /// </summary>
        [Column(CanBeNull = true, Name="HighQualitySource")]
        internal string HighQualitySourceString 
        {
            get { return _highQualitySourceString; }
            set { this.SetIfChanged(ref _highQualitySourceString, value, "HighQualitySourceString"); }
        }

        /// <summary>
        /// Gets or sets the artwork url for the track.
        /// </summary>
        [Column(CanBeNull = true)]
        private string ArtworkUrl 
        {
            get { return _artworkUrl; }
            set { this.SetIfChanged(ref _artworkUrl, value, "ArtworkUrl"); }
        }

        /// <summary>
        /// Gets or sets the source url.
        /// </summary>
        public Uri Source
        {
            // Blank stored text reads back as null; non-blank text is parsed as an absolute or a
            // relative (offline cache) address.
            get { return !String.IsNullOrWhiteSpace(SourceUrl) ? new Uri(SourceUrl, UriKind.RelativeOrAbsolute) : null; }
            set 
            {
                if (value == null)
                {
                    SourceUrl = null;
                    return;
                }

                // Absolute URIs are stored in canonical form, others as given.
                SourceUrl = value.IsAbsoluteUri ? value.AbsoluteUri : value.OriginalString;
            }
        }

        /// <summary>
        /// Gets or sets the high quality source url.
        /// </summary>
        public Uri HighQualitySource
        {
            // Same storage rule as Source, applied to the high quality column.
            get { return !String.IsNullOrWhiteSpace(HighQualitySourceString) ? new Uri(HighQualitySourceString, UriKind.RelativeOrAbsolute) : null; }
            set 
            {
                if (value == null)
                {
                    HighQualitySourceString = null;
                    return;
                }

                HighQualitySourceString = value.IsAbsoluteUri ? value.AbsoluteUri : value.OriginalString;
            }
        }

        /// <summary>
        /// Gets or sets the artwork url.
        /// </summary>
        public Uri Artwork
        {
            // Same storage rule as Source, applied to the artwork column.
            get { return !String.IsNullOrWhiteSpace(ArtworkUrl) ? new Uri(ArtworkUrl, UriKind.RelativeOrAbsolute) : null; }
            set 
            {
                if (value == null)
                {
                    ArtworkUrl = null;
                    return;
                }

                ArtworkUrl = value.IsAbsoluteUri ? value.AbsoluteUri : value.OriginalString;
            }
        }

        /// <summary>
        /// Gets or sets the GarvaTo session id for the track.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the GarvaTo share id for the track
        /// </summary>
        public string ShareId { get; set; }

        /// <summary>
        /// Outputs this RadioTrackData as an instance of an AudioTrack.
        /// </summary>
        /// <param name="enabledPlayerControls">The player controls to enable.</param>
        /// <param name="useHighQualityIfAvailable">A value indicating whether high quality audio
        /// should be used, if available.</param>
        /// <param name="stationName">The name of the station this track is a part of.</param>
        /// <returns>The converted AudioTrack.</returns>
        public IAudioTrack ToAudioTrack(EnabledPlayerControls enabledPlayerControls, bool useHighQualityIfAvailable, string stationName)
        {
            // Falls back to the standard source when high quality is asked for but this track has
            // none.
            var source = useHighQualityIfAvailable ? (HighQualitySource ?? Source) : Source; 
            
            // HighQuality is true only when a high quality source exists and was asked for,
            // matching the source chosen above.
            var tag = new TagData 
            { 
                EntityId = EntityId, 
                HighQuality = HighQualitySource != null && useHighQualityIfAvailable,
                ParentalAdvisory = ParentalAdvisory,
                StationId = RadioInstanceId,
                StationName = stationName,
                Duration =  new TimeSpan(0, 0, Duration),
                TrackIndex = PlayIndex,
                ArtistId = ArtistId
            };
            
            // The track's Duration reuses the tag's value so both report the same length.
            return new NokiaAudioTrack
            {
                Source = source,
                Title = Name,
                Artist = ArtistName,
                Album = AlbumName,
                AlbumArt = Artwork,
                Tag = tag,
                Duration = tag.Duration,
                PlayerControls = enabledPlayerControls
            };
        }

        /// <summary>
        /// Database generated key, which lets one station hold many track rows; rows are looked up
        /// through the RadioInstanceId indexes.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, CanBeNull = false)]
        internal int Id 
        {
            get { return _id; }
            set { SetIfChanged(ref _id, value, "Id"); }
        }

        private int _id;
        private string _radioInstanceId;
        private int _playIndex;
        private string _entityId;
        private string _name;
        private string _artistName;
        private string _artistId;
        private string _albumName;
        private int _duration;
        private bool _parentalAdvisory;
        private string _artworkUrl;
        private string _sourceUrl;
        private string _highQualitySourceString;

        /// <summary>
        /// Row version used by LINQ to SQL for optimistic concurrency on track updates.
        /// </summary>
        [Column(IsVersion = true)]
        private Binary _version;
    }
}

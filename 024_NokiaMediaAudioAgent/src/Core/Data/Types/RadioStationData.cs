using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using Microsoft.Phone.Data.Linq.Mapping;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// GarvaTo station and track data for temporary serialisation.
    /// </summary>
    [Table]
    [Index(Columns = "PlaybackMode")]
    [Index(Columns = "RadioInstanceId, PlaybackMode")]
    public class RadioStationData : DataTableBase, IRadioStationData
    {
        /// <summary>
        /// Gets or sets the radio instance id.
        /// </summary>
        [Column(CanBeNull = false, IsPrimaryKey = true)]
        public string RadioInstanceId 
        {
            // Primary key, so one row per radio instance; also indexed with PlaybackMode.
            get { return _radioInstanceId; }
            set { SetIfChanged(ref _radioInstanceId, value, "RadioInstanceId"); }
        }

        /// <summary>
        /// Gets or sets the radio type. This is used to signify what type of radio this
        /// data is.
        /// </summary>
        [Column(CanBeNull = false)]
        public RadioProviderType RadioType 
        {
            get { return _radioType; }
            set { SetIfChanged(ref _radioType, value, "RadioType"); }
        }

        /// <summary>
        /// Gets or sets the current playback mode (streaming or offline).
        /// </summary>
        [Column(CanBeNull = false)]
        public RadioPlaybackMode PlaybackMode 
        {
            // Selects the expiry window in IsExpired and sets IsOffline in AsStation.
            get { return _playbackMode; }
            set { SetIfChanged(ref _playbackMode, value, "PlaybackMode"); }
        }

        /// <summary>
        /// Gets or sets a value indicating the current initialisation status.
        /// </summary>
        [Column(CanBeNull = false)]
        public RadioInitialisationStatus InitialisationStatus 
        {
            get { return _initialisationStatus; }
            set { SetIfChanged(ref _initialisationStatus, value, "InitialisationStatus"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the artist new list tracks have been updated.
        /// </summary>
        /// <remarks>
        /// This is only to be used in artist radio stations.
        /// </remarks>
        [Column(CanBeNull = false)]
        public bool MvhNewListUpdated 
        {
            get { return _mvhNewListUpdated; }
            set { SetIfChanged(ref _mvhNewListUpdated, value, "MvhNewListUpdated"); }
        }

        /// <summary>
        /// Gets or sets the parental advisory flag.
        /// </summary>
        [Column(CanBeNull = false)]
        public bool ParentalAdvisory 
        {
            get { return _parentalAdvisory; }
            set { SetIfChanged(ref _parentalAdvisory, value, "ParentalAdvisory"); }
        }

        /// <summary>
        /// Gets or sets the current play index.
        /// </summary>
        [Column(CanBeNull = false)]
        public int PlayIndex 
        {
            // Non-null position of the current track in this station's queue.
            get { return _playIndex; }
            set { SetIfChanged(ref _playIndex, value, "PlayIndex"); }
        }

        /// <summary>
        /// Gets or sets the current name of the station.
        /// </summary>
        [Column(CanBeNull = false)]
        public string Name 
        {
            get { return _name; }
            set { SetIfChanged(ref _name, value, "Name"); }
        }

        /// <summary>
        /// Gets or sets the total number of tracks queued on this radio.
        /// </summary>
        [Column(CanBeNull = false)]
        public int TotalTrackCount 
        {
            // Copied straight to the station's TrackCount in AsStation.
            get { return _totalTrackCount; }
            set { SetIfChanged(ref _totalTrackCount, value, "TotalTrackCount"); }
        }

        /// <summary>
        /// Gets or sets the artwork to display for the currently playing track.
        /// </summary>
        [Column(CanBeNull = true)]
        public string Artwork200x200
        {
            // Nullable; AsMix builds a Uri from it only when it is not blank, and a non-blank
            // value must be an absolute URI or the Uri constructor throws.
            get { return _artwork200X200; }
            set { SetIfChanged(ref _artwork200X200, value, "Artwork200x200"); }
        }

        /// <summary>
        /// Gets or sets the last listened date.
        /// </summary>
        [Column(CanBeNull = true)]
        public DateTime? LastListenedDate
        {
            get { return _lastListenedDate; }
            set { SetIfChanged(ref _lastListenedDate, value, "LastListenedDate"); }
        }

        /// <summary>
        /// Gets or sets the date this radio was last refreshed.
        /// </summary>
        [Column(CanBeNull = false)]
        public DateTime DateRefreshed
        {
            // Base time for IsExpired, which compares it with DateTime.UtcNow, so it should be
            // stored in UTC.
            get { return _dateRefreshed; }
            set { SetIfChanged(ref _dateRefreshed, value, "DateRefreshed"); }
        }

        /// <summary>
        /// Gets or sets the number of remaining tracks this station has loaded.
        /// </summary>
        [Column(CanBeNull = true)]
        public int TracksRemaining
        {
            // Mapped as nullable but typed int, so a stored null cannot be read into it.
            get { return _tracksRemaining; }
            set { SetIfChanged(ref _tracksRemaining, value, "TracksRemaining"); }
        }

        /// <summary>
        /// Gets a value indicating whether to show the explicit badge.
        /// </summary>
        /// <returns>True if the explcit badge should be shown, false otherwise.</returns>
        private bool ShouldShowExplicitBadge()
        {
            // Artist stations show the badge only when offline; every other type shows it whenever
            // the advisory flag is set.
            return ParentalAdvisory && (RadioType != RadioProviderType.Artist || PlaybackMode == RadioPlaybackMode.Offline);
        }

        /// <summary>
        /// Returns this radio data as a Radio Station
        /// </summary>
        /// <returns>The converted radio station.</returns>
        public IRadioStation AsStation()
        {
            IRadioStation station = null;
            // Any radio type not listed throws, so adding a provider type needs a case here.
            switch (_radioType)
            {
                case RadioProviderType.Artist:
                    Guid guid;
                    // An id that is not a Guid is treated as encoding artists and decoded into the
                    // artist list; a Guid id gives a station with no artists.
                    if (!Guid.TryParse(_radioInstanceId, out guid))
                    {
                        station = new CreateRadioStation { Id = _radioInstanceId, Artists = ArtistExtensions.ArtistsFromId(_radioInstanceId).ToList() };
                    } 
                    else
                    {
                        station = new CreateRadioStation { Id = _radioInstanceId };
                    }
                    break;
                case RadioProviderType.Mix:
                    station = new GarvaToStation { Id = _radioInstanceId };
                    break;
                case RadioProviderType.Preview:
                    station = new PreviewRadioStation(_radioInstanceId);
                    break;
                case RadioProviderType.PlayMe:
                    station = new PlayMeRadioStation { Id = _radioInstanceId };
                    break;
                default:
                    throw new InvalidOperationException("Invalid RadioProviderType");
            }
            // Common fields are applied after the switch, so each case only has to create the
            // right station type.
            station.IsOffline = PlaybackMode == RadioPlaybackMode.Offline;
            station.Artwork200x200 = _artwork200X200;
            station.Name = _name;
            // Uses the combined rule, not the raw flag, so artist streaming stations hide the
            // badge.
            station.ParentalAdvisory = ShouldShowExplicitBadge();
            station.TrackCount = _totalTrackCount;
            return station;
        }

        /// <summary>
        /// Returns this radio data as a Mix
        /// </summary>
        /// <returns>The converted Mix.</returns>
        public Mix AsMix(bool isOffline = false, IRadioRequestData request = null)
        {
            var mix = new Mix();
            // Only Mix and Artist set an id or seeds; other types return a mix with just the
            // common fields.
            switch (_radioType)
            {
                case RadioProviderType.Mix:
                    if (isOffline)
                    {
                        // Offline the id comes from the request seed, i.e. its RadioStationApiId,
                        // rather than the instance id.
                        mix.Id = request.Seed;
                    }
                    else
                    {
                        mix.Id = _radioInstanceId;
                    }
                    break;
                case RadioProviderType.Artist:
                    if (!isOffline)
                    {
                        // Streaming seeds are decoded from the instance id, one seed per artist
                        // name.
                        mix.Seeds = new SeedCollection(_radioInstanceId.ArtistsFromId().Select(Seed.FromArtistName).ToArray());
                    } 
                    else
                    {
                        // Offline seeds come from the stored ArtistData rows of the request passed
                        // in.
                        var artistRequest = request as ArtistRadioRequestData;
                        mix.Seeds = new SeedCollection(artistRequest.Artists.Select(art => Seed.FromArtistName(art.ArtistName)).ToArray());
                    }
                    break;
            }

            mix.Name = _name;
            if (!string.IsNullOrWhiteSpace(Artwork200x200))
            {
                mix.Thumb200Uri = new Uri(Artwork200x200);
            }
            mix.IsOffline = isOffline;

            return mix;
        }

        private string _radioInstanceId;
        private RadioPlaybackMode _playbackMode;
        private RadioInitialisationStatus _initialisationStatus;
        private bool _mvhNewListUpdated;
        private int _playIndex;
        private string _name;
        private int _totalTrackCount;
        private string _artwork200X200;
        private DateTime? _lastListenedDate;
        private DateTime _dateRefreshed;
        private int _tracksRemaining;
        private bool _parentalAdvisory;
        private RadioProviderType _radioType;

        [Column(IsVersion = true)]
        private Binary _version;
    }
}

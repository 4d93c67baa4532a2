using System;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Private.Commands;

namespace Nokia.Entertainment.Music.Client.Models.Radio
{
    /// <summary>
    /// A track of a radio station as the player plays it: streamed from the track's source, or,
    /// when the station is stored offline, from its file in the offline store. Radio tracks can
    /// be bought but not sought within.
    /// </summary>
    internal sealed class RadioPlaylistItem : IPlaylistItem
    {
        private readonly RadioStation _radioStation;
        private readonly RadioTrack _track;
        private readonly IOfflineFileStore _offlineFileStore;

        public RadioPlaylistItem(RadioStation radioStation, RadioTrack track, IOfflineFileStore offlineFileStore)
        {
            if (radioStation == null)
            {
                throw new ArgumentNullException("radioStation");
            }

            if (track == null)
            {
                throw new ArgumentNullException("track");
            }

            _radioStation = radioStation;
            _track = track;
            _offlineFileStore = offlineFileStore;
            Quality = radioStation.Quality;
        }

        public RadioStation RadioStation
        {
            get { return _radioStation; }
        }

        public RadioTrack Track
        {
            get { return _track; }
        }

        public bool IsOffline
        {
            get { return _radioStation.OfflineStatus == OfflineStationStatus.Complete && _offlineFileStore != null; }
        }

        public string StoreId
        {
            get { return _track.TrackId; }
        }

        public string Name
        {
            get { return _track.Name; }
        }

        public string ArtistId
        {
            get { return _track.ArtistId; }
        }

        public string ArtistName
        {
            get { return _track.ArtistName; }
        }

        public string AlbumId
        {
            get { return _track.AlbumId; }
        }

        public string GenreName
        {
            get { return _track.Genre; }
        }

        public string AlbumName
        {
            get { return _track.AlbumName; }
        }

        /// <summary>
        /// The track's length (the service gives it in seconds).
        /// </summary>
        public TimeSpan Duration
        {
            get { return TimeSpan.FromSeconds(_track.Duration); }
        }

        public bool ParentalAdvisory
        {
            get { return _track.ParentalAdvisory; }
        }

        public bool CanSeek
        {
            get { return false; }
        }

        public bool CanPurchase
        {
            get { return !string.IsNullOrEmpty(_track.TrackId); }
        }

        public Uri Artwork
        {
            get
            {
                if (IsOffline)
                {
                    return new Uri(_offlineFileStore.FilenameToResourcePath(_offlineFileStore.BuildOfflineArtworkFilename(_track)));
                }

                Uri artwork;
                return Uri.TryCreate(_track.Artwork, UriKind.Absolute, out artwork) ? artwork : null;
            }
        }

        public Uri Source
        {
            get
            {
                if (IsOffline)
                {
                    return new Uri(_offlineFileStore.FilenameToResourcePath(_offlineFileStore.BuildOfflineTrackFilename(_radioStation, _track)));
                }

                Uri source;
                return Uri.TryCreate(_track.Source, UriKind.Absolute, out source) ? source : null;
            }
        }

        public bool IsValid
        {
            get { return Source != null; }
        }

        public SoundQuality Quality { get; private set; }

        /// <summary>
        /// The quality asked for next; a stored track keeps the quality it was stored in.
        /// </summary>
        public void ChangeQuality(SoundQuality desiredQuality)
        {
            if (!IsOffline)
            {
                Quality = desiredQuality;
            }
        }
    }
}

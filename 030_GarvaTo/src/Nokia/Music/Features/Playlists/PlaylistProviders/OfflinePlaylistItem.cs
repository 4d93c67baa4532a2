/*
 * Adapts a stored offline track into a playlist item. Artist, track name, store id and quality
 * come from the track data, while the caller supplies the source and artwork URIs. The offline mix
 * provider in this document passes the decrypted temporary file as the source. Album, album id and
 * genre are null, parental advisory is false, seeking is disabled and purchasing is enabled.
 */
using System;
using Nokia.Music.Features;
using Nokia.Music.Features.Offline.Types;
using Nokia.Music.Private.Commands;

namespace Nokia.Music.Features.Playlists.PlaylistProviders
{
    public class OfflinePlaylistItem : IPlaylistItem
    {
        private readonly Uri _artwork;
        private readonly OfflineTrackData _offlineTrack;
        private readonly Uri _source;

        public OfflinePlaylistItem(OfflineTrackData offlineTrack, Uri source, Uri artwork)
        {
            _offlineTrack = offlineTrack;
            _source = source;
            _artwork = artwork;
        }

        public string AlbumId
        {
            get { return null; }
        }

        public string AlbumName
        {
            get { return null; }
        }

        public string ArtistId
        {
            get { return _offlineTrack.ArtistId; }
        }

        public string ArtistName
        {
            get { return _offlineTrack.ArtistName; }
        }

        public Uri Artwork
        {
            get { return _artwork; }
        }

        public bool CanPurchase
        {
            get { return true; }
        }

        public bool CanSeek
        {
            get { return false; }
        }

        public string GenreName
        {
            get { return null; }
        }

        public string Name
        {
            get { return _offlineTrack.TrackName; }
        }

        public bool ParentalAdvisory
        {
            get { return false; }
        }

        public Uri Source
        {
            get { return _source; }
        }

        public string StoreId
        {
            get { return _offlineTrack.ServiceId; }
        }

        /// <summary>
        /// Validity depends only on a source URI being present; missing track data or artwork does
        /// not affect it.
        /// </summary>
        public bool IsValid
        {
            get { return _source != null; }
        }

        public SoundQuality Quality
        {
            get { return _offlineTrack.Quality; }
        }

        /// <summary>
        /// Ignores the requested quality; Quality keeps reporting the stored track's value.
        /// </summary>
        public void ChangeQuality(SoundQuality quality) {}
    }
}

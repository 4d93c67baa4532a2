/*
 * Contract for a playable library song. Beyond the shared item members it exposes a file path,
 * track index, album and artist links, artwork and download state, and it converts to a
 * PlaylistItem or writes itself into a JObject.
 */
using System;
using GarvaTo.Features.Download;
using Nokia.Music.Types;
using Nokia.Music.Private.Types.Playlists;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features.Library.Types
{
    public interface ISong : ILibraryItem
    {
        TimeSpan Duration { get; }
        string FilePath { get; }
        int TrackIndex { get; }
        string ArtistId { get; }
        string ArtistName { get; }
        string Thumb100Uri { get; }
        string Thumb200Uri { get; }
        string Thumb320Uri { get; }
        string Thumb640Uri { get; }
        ThumbnailSet ThumbnailSet { get; }
        string AlbumId { get; set; }
        string AlbumName { get; set; }
        string AlbumArtistId { get; set; }
        bool VariousArtists { get; }
        bool ParentalAdvisory { get; }
        Uri ArtworkUri { get; set; }
        string DisplayText { get; }
        DownloadStatus DownloadStatus { get; set; }
        double DownloadProgress { get; set; }
        PlaylistItem ToPlaylistItem();
        /// <summary>
        /// Writes into a JObject that the caller supplies rather than returning a new one.
        /// </summary>
        void WriteTo(JObject json);
    }
}

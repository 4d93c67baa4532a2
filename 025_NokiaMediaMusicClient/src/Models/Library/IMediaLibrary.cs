/*
 * Defines the media library: lists of albums, artists, songs, genres and playlists, metadata
 * lookups, adding and deleting tracks, saving pictures and refreshing. Listeners follow changes
 * through the LibraryChanged and Refreshed events.
 */
using Nokia.Media.MusicClient.Models.Transfer;
using Nokia.Utilities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// Defines the types of changes that can happen to the library
    /// </summary>
    [Flags]
    public enum MediaLibraryChangeKind
    {
        /// <summary>
        /// Each deletion kind uses its own bit, so kinds can be combined. For example, SongDeleted
        /// | AlbumDeleted is 1 | 2 = 3, and adding GenreDeleted gives 11.
        /// </summary>
        SongAdded = 0,
        SongDeleted = 1 << 0,
        AlbumDeleted = 1 << 1,
        ArtistDeleted = 1 << 2,
        GenreDeleted = 1 << 3
    }

    public interface IMediaLibrary
    {
        event EventHandler<MediaLibraryEventArgs> LibraryChanged;
        event VoidDelegate Refreshed;

        IList<IAlbum> Albums { get; }
        IList<IArtist> Artists { get; }
        int SongCount { get; }
        IList<ISong> Songs { get; }
        IList<IGenre> Genres { get; }
        IList<IPlaylist> Playlists { get; }

        /// <summary>
        /// Adds one track file with full track and album metadata. Durations are in milliseconds,
        /// and three image paths carry the cover art and the artist background art.
        /// </summary>
        AddMusicResult AddMusicToZuneLibrary(
            string pathToMp3File,
            int trackNumber,
            string trackTitle,
            int trackDurationMSec,
            string trackArtistName,
            string trackGenreTitle,
            string albumTitle,
            string albumArtistName,
            DateTime albumReleaseDate,
            string pathToAlbumCoverArtImage,
            string pathToTrackArtistBackgroundImage,
            string pathToAlbumArtistBackgroundImage);

        bool DeleteFromLibrary(Song song);
        IAlbum FindAlbumByMetadata(string artistName, string albumTitle);
        /// <summary>
        /// Matches an album through one track's title, number and duration in milliseconds.
        /// </summary>
        IAlbum FindAlbumByTrackMetadata(string albumTitle, int trackNumber, string trackTitle, int trackDurationMSec);
        IArtist FindArtistByMetaData(string artistName);
        IGenre FindGenreByMetadata(string genreName);
        IPlaylist FindPlaylistByMetaData(string playlistName);
        void Refresh();
        void SavePicture(string fileName, Stream imageStream);
    }
}

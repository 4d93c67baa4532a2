using System;
using System.Linq;
using System.Threading.Tasks;

using GarvaTo.Features.Extensions;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Timers;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Database
{
    /// <summary>
    /// Library database client.
    /// </summary>
    public class LibraryDataContext : DataContextBase, ILibraryDataContext, IInitialisable
    {
        #region constructors

        /// <summary>
        /// Library database constructor.
        /// </summary>
        public LibraryDataContext(LibraryDatabaseInitializer databaseInitializer)
            : base(databaseInitializer)
        {
        }

        #endregion

        #region IInitialisable implementation

        /// <summary>
        /// Indicates whether the database has been initialised.
        /// </summary>
        public bool IsInitialised
        {
            get
            {
                return this.DatabaseInitializer.IsInitialised;
            }
        }

        #endregion

        #region ILibraryDataContext implementation

        /// <summary>
        /// Clears all data from the database.
        /// </summary>
        public void Clear()
        {
            // Every table is emptied inside one write action, so playlists and their items and
            // metadata go along with the library data rather than being kept.
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.DeleteAll<Album>();
                this.SqlConnection.DeleteAll<Artist>();
                this.SqlConnection.DeleteAll<Song>();
                this.SqlConnection.DeleteAll<MetadataItem>();
                this.SqlConnection.DeleteAll<LibraryInfo>();
                this.SqlConnection.DeleteAll<Playlist>();
                this.SqlConnection.DeleteAll<PlaylistItem>();
                this.SqlConnection.DeleteAll<PlaylistMetadataItem>();
            });
        }

        /// <summary>
        /// Fetches the library info from the database.
        /// </summary>
        public ILibraryInfo FetchLibraryInfo()
        {
            // Only the first row is read; SaveLibraryInfo deletes before inserting, so no more
            // than one row is expected.
            return PerformDatabaseRead<ILibraryInfo>(() =>
            {
                // If no library info is returned then it will return null
                return this.SqlConnection.Table<LibraryInfo>().FirstOrDefault()?.ToExternalType();
            });
        }

        /// <summary>
        /// Saves the info for the library.
        /// </summary>
        /// <param name="info">The info to be saved.</param>
        public void SaveLibraryInfo(ILibraryInfo info)
        {
            // Delete then insert inside one write action, so the table ends up with exactly the
            // latest info, whatever key the new row has.
            this.PerformDatabaseWriteAction(() =>
            {
                // Write the info to the database
                // Note that newly saved info overwrites existing info
                this.SqlConnection.DeleteAll<LibraryInfo>();
                this.SqlConnection.Insert(LibraryInfo.FromExternalType(info));
            });
        }

        /// <summary>
        /// Saves a song to the database.
        /// </summary>
        /// <param name="song">The song to be saved.</param>
        /// <param name="album">The album to be saved.</param>
        /// <param name="artist">The artist to be saved.</param>
        public void SaveSong(ISong song, IAlbum album, IArtist artist)
        {
            // Metadata rows are keyed by entity ID, so replacing them keeps one row per song,
            // album and artist however often the same item is saved.
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.InsertOrReplace(MetadataItem.Song(song));

                if (album != null)
                {
                    this.SqlConnection.InsertOrReplace(Album.FromExternalType(album));
                    this.SqlConnection.InsertOrReplace(MetadataItem.Album(album));

                    // When the song's artist differs from the album's artist, a bare Artist row
                    // with only the ID is written, so lookups that join Artist to MetadataItem
                    // still find this artist.
                    if (song.ArtistId != album.ArtistId)
                    {
                        // We have variety artist - they don't have a detail call but we use the song to get the metadata item
                        // so make sure that we have the artist as well
                        this.SqlConnection.InsertOrReplace(new Artist() { Id = song.ArtistId });
                        this.SqlConnection.InsertOrReplace(MetadataItem.Artist(song));
                    }
                }

                // We can't always guarantee the artist
                if (artist != null)
                {
                    // A full artist passed in replaces any bare row written above for the same ID,
                    // because InsertOrReplace is keyed on Id.
                    this.SqlConnection.InsertOrReplace(Artist.FromExternalType(artist));
                    this.SqlConnection.InsertOrReplace(MetadataItem.Artist(artist));
                }

                // The Song row is written last, after the album and artist rows it refers to.
                this.SqlConnection.InsertOrReplace(Song.FromExternalType(song));
            });
        }

        /// <summary>
        /// Saves a album to the database
        /// </summary>
        /// <param name="album">The album to be saved.</param>
        public void SaveAlbum(IAlbum album)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.InsertOrReplace(MetadataItem.Album(album));
                this.SqlConnection.InsertOrReplace(Album.FromExternalType(album));
            });
        }

        /// <summary>
        /// Saves a artist to the database.
        /// </summary>
        /// <param name="artist">The artist to be saved.</param>
        public void SaveArtist(IArtist artist)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.InsertOrReplace(MetadataItem.Artist(artist));
                this.SqlConnection.InsertOrReplace(Artist.FromExternalType(artist));
            });
        }

        /// <summary>
        /// Deletes an song from the database.
        /// </summary>
        /// <param name="song">The song to be deleted.</param>
        public void DeleteSong(ISong song)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.Delete<Song>(song.Id);
            });
        }

        /// <summary>
        /// Deletes an album from the database.
        /// </summary>
        /// <param name="album">The album to be deleted.</param>
        public void DeleteAlbum(IAlbum album)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.Delete<Album>(album.Id);
            });
        }

        /// <summary>
        /// Fetches an indication as to whether a song exists in the database.
        /// </summary>
        /// <param name="songId">Song ID.</param>
        public bool SongExists(string songId)
        {
            // Checks only the Song table; a song stored only as a playlist item is not counted.
            return PerformDatabaseRead(() => this.SqlConnection.Table<Song>().Any(x => x.Id == songId));
        }

        /// <summary>
        /// Fetches an artist by its ID from the database.
        /// </summary>
        /// <param name="artistId">Artist ID.</param>
        public IArtist FetchArtist(string artistId)
        {
            // LEFT OUTER JOIN keeps the artist even when it has no metadata row; in that case the
            // metadata columns map to their defaults.
            return PerformDatabaseRead<IArtist>(() =>
                this.SqlConnection.Query<Library.Types.LibraryArtist>(@"SELECT 
                        a.*, arm.* FROM Artist a 
                        LEFT OUTER JOIN MetadataItem AS arm ON a.Id = arm.Id 
                        WHERE a.Id = ?", artistId)
                .Cast<IArtist>().FirstOrDefault());
        }

        /// <summary>
        /// Fetches a total count of the number of songs in the library.
        /// </summary>
        public int FetchSongCount()
        {
            return PerformDatabaseRead(() => this.SqlConnection.Table<Song>().Count());
        }

        /// <summary>
        /// Fetches an array of song IDs from the database.
        /// </summary>
        public string[] FetchSongIds()
        {
            return PerformDatabaseRead(() => 
                this.SqlConnection.Table<Song>().Select(s => s.Id).ToArray());
        }

        /// <summary>
        /// Fetches a song by its ID from the database.
        /// </summary>
        /// <param name="songId">Song ID.</param>
        public ISong FetchSong(string songId)
        {
            // INNER JOIN returns null for a song that has no MetadataItem row, even if its Song
            // row exists.
            return PerformDatabaseRead<ISong>(() =>
                this.SqlConnection.Query<Library.Types.Song>(@"SELECT s.*, sm.*
                FROM Song s INNER JOIN MetadataItem AS sm ON s.Id = sm.Id WHERE s.Id = ?", songId)
                .Cast<ISong>().FirstOrDefault());
        }
        
        /// <summary>
        /// Fetches an array of album IDs from the database.
        /// </summary>
        public string[] FetchAlbumIds()
        {
            return PerformDatabaseRead(() =>
                this.SqlConnection.Table<Album>().Select(s => s.Id).ToArray());
        }

        /// <summary>
        /// Fetches a collection of songs from the database.
        /// </summary>
        /// <param name="albumId">Album ID.</param>
        /// <param name="artistId">The ID of the artist.</param>
        public ISong[] FetchSongs(string albumId, string artistId)
        {
            // Filters on the metadata AlbumId, so songs without a metadata row never match. The
            // artistId argument is not used by the query.
            return PerformDatabaseRead(() =>
                this.SqlConnection.Query<Library.Types.Song>(@"SELECT
                        s.*, sm.*, alb.Name AS AlbumName, am.Name AS ArtistName, alb.ArtistId AS AlbumArtistId FROM Song s 
                        LEFT OUTER JOIN MetadataItem AS sm ON s.Id = sm.Id 
                        LEFT OUTER JOIN MetadataItem AS am ON sm.ArtistId = am.Id 
                        LEFT OUTER JOIN MetadataItem AS alb ON sm.AlbumId = alb.Id 
                        WHERE sm.AlbumId = ? ORDER BY sm.TrackIndex", albumId)
                .Cast<ISong>().ToArray());
        }

        /// <summary>
        /// Fetches all songs from the database.
        /// </summary>
        public ISong[] FetchAllSongs()
        {
            // The UNION merges library song IDs with playlist entity IDs and removes duplicates,
            // so a song in both appears once; only IDs with a MetadataItem row are returned.
            return PerformDatabaseRead(() =>
                this.SqlConnection.Query<Library.Types.Song>(string.Format(@"SELECT s.Id, sm.AlbumId
                FROM (SELECT Id FROM Song UNION SELECT EntityId AS Id FROM PlaylistItem) AS s
                INNER JOIN MetadataItem AS sm ON s.Id = sm.Id"))
                .Cast<ISong>().ToArray());
        }

        /// <summary>
        /// Fetches a collection of albums from the database.
        /// </summary>
        /// <param name="artistId">The ID of the artist from which to fetch albums. Use <c>null</c> to fetch albums for all artists.</param>
        public IAlbum[] FetchAlbums(string artistId = null)
        {
            // The INNER JOIN to songs drops albums with no stored songs, and count(*) gives
            // AvailableTrackCount. Passing null for artistId makes the first condition true, so
            // every album is returned; that is why the parameter is bound twice.
            return PerformDatabaseRead(() =>
                this.SqlConnection.Query<Library.Types.Album>(@"SELECT
                a.*, alm.*, count(*) AS AvailableTrackCount FROM Album a
                LEFT OUTER JOIN MetadataItem AS alm ON a.Id = alm.Id
                INNER JOIN (SELECT s.Id, sm.AlbumId FROM Song s INNER JOIN MetadataItem AS sm ON s.Id = sm.Id) AS sng ON sng.AlbumId = a.Id
                LEFT OUTER JOIN MetadataItem AS arm ON alm.ArtistId = arm.Id WHERE ? IS NULL OR alm.ArtistId = ?
                GROUP BY a.Id
                ORDER BY alm.SortName", artistId, artistId)
                .Cast<IAlbum>().ToArray());
        }

        /// <summary>
        /// Fetches details for an album from the database.
        /// </summary>
        /// <param name="albumId">ID of Album</param>
        public IAlbum FetchAlbumDetails(string albumId)
        {
            // Same shape as FetchAlbums but filtered on the album ID; an album with no stored
            // songs returns null.
            return PerformDatabaseRead(() =>
                this.SqlConnection.Query<Library.Types.Album>(@"SELECT
                a.*, alm.*, count(*) AS AvailableTrackCount FROM Album a
                LEFT OUTER JOIN MetadataItem AS alm ON a.Id = alm.Id
                INNER JOIN (SELECT s.Id, sm.AlbumId FROM Song s INNER JOIN MetadataItem AS sm ON s.Id = sm.Id) AS sng ON sng.AlbumId = a.Id
                LEFT OUTER JOIN MetadataItem AS arm ON alm.Id = arm.Id WHERE alm.Id = ?
                GROUP BY a.Id
                ORDER BY alm.SortName", albumId)
                .Cast<IAlbum>().FirstOrDefault());
        }

        /// <summary>
        /// Fetches a collection of artists from the database.
        /// </summary>
        public IArtist[] FetchArtists()
        {
            // Artists are reached through their albums and then the songs, so TrackCount counts
            // songs on albums whose metadata ArtistId is this artist. Artists that have no album
            // with songs are left out.
            return PerformDatabaseRead<IArtist[]>(() =>
                this.SqlConnection.Query<Library.Types.LibraryArtist>(@"SELECT
                a.*, arm.*, count(*) AS TrackCount FROM Artist a
                LEFT OUTER JOIN MetadataItem AS arm ON a.Id = arm.Id
                INNER JOIN (SELECT al.Id, alm.ArtistId FROM Album al INNER JOIN MetadataITem AS alm ON al.Id = alm.Id) AS alb ON alb.ArtistId = a.Id
                INNER JOIN (SELECT s.Id, sm.AlbumId FROM Song s INNER JOIN MetadataItem AS sm ON s.Id = sm.Id) AS sng ON sng.AlbumId = alb.Id
                GROUP BY a.Id
                ORDER BY arm.SortName")
                .Cast<IArtist>().ToArray());
        }

        /// <summary>
        /// Updates the local image paths.
        /// </summary>
        /// <param name="remoteUri">original image path.</param>
        /// <param name="localUri">The new local path after the files are copied.</param>
        public void UpdateThumbnails(string remoteUri, string localUri)
        {
            PerformDatabaseWriteAction(() =>
            {
                // Rows are matched on Thumb320Uri only, and both thumbnail columns are set to the
                // same local path.
                this.SqlConnection.Execute("UPDATE MetadataItem SET Thumb100Uri = ?, Thumb320Uri = ? WHERE Thumb320Uri = ?", localUri, localUri, remoteUri);
            });
        }

        /// <summary>
        /// Fetches a list of playlists from the local database.
        /// </summary>
        /// <param name="includePendingDelete"><c>true</c> to include playlists that are pending deletion, otherwise <c>false</c> to exclude playlists pending deletion.</param>
        /// <returns>A list of playlists.</returns>
        public IPlaylist[] FetchPlaylists(bool includePendingDelete = false)
        {
            // The visible-item condition sits in the join rather than in WHERE, so a playlist with
            // no visible items still appears with TrackCount 0 and a NULL TotalDuration. The flag
            // is bound as 1 or 0 for the "? = 1" test.
            return PerformDatabaseRead(() =>
                this.SqlConnection.Query<Library.Types.Playlist>(@"SELECT p.*, COUNT(pi.EntityId) AS TrackCount, SUM(sm.Duration) AS TotalDuration
                    FROM Playlist p
                    LEFT OUTER JOIN PlaylistItem pi ON p.DatabaseId = pi.PlaylistId AND pi.IsVisible
                    LEFT OUTER JOIN PlaylistMetadataItem sm on pi.EntityId = sm.Id
                    WHERE ? = 1 OR PendingDeleteSync = 0
                    GROUP BY p.Id
                    ORDER BY p.LastModified DESC", includePendingDelete ? 1 : 0)
                .Cast<IPlaylist>().ToArray());
        }

        /// <summary>
        /// Fetches playlist items from the local database.
        /// </summary>
        /// <param name="playlistId">The ID of the playlist.</param>
        /// <returns>A list of playlist items.</returns>
        public IPlaylistSong[] FetchPlaylistItems(string playlistId)
        {
            // Items come in insertion order of PlaylistItem.DatabaseId, and hidden items are kept
            // with their IsVisible flag. Joining Playlist drops items whose playlist row is gone.
            return PerformDatabaseRead(() =>
                this.SqlConnection.Query<Library.Types.PlaylistSong>(@"SELECT sm.*, pi.IsVisible, alb.Name AS AlbumName, am.Name AS ArtistName, alb.ArtistId AS AlbumArtistId
                    FROM PlaylistItem pi
                    INNER JOIN Playlist p ON p.DatabaseId = pi.PlaylistId
                    LEFT OUTER JOIN PlaylistMetadataItem sm on pi.EntityId = sm.Id
                    LEFT OUTER JOIN PlaylistMetadataItem AS am ON sm.ArtistId = am.Id 
                    LEFT OUTER JOIN PlaylistMetadataItem AS alb ON sm.AlbumId = alb.Id 
                    WHERE pi.PlaylistId = ?
                    ORDER BY pi.DatabaseId", playlistId)
                .Cast<IPlaylistSong>().ToArray());
        }


        /// <summary>
        /// Saves a playlist to the local database.
        /// </summary>
        /// <param name="playlist">The playlist to save.</param>
        public void SavePlaylist(IPlaylist playlist, IPlaylistSong[] songs = null)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                // Uses Insert, not InsertOrReplace, so saving a playlist whose key is already
                // stored fails.
                this.SqlConnection.Insert(Playlist.FromExternalType(playlist));
                if (songs.AnySafe())
                {
                    // Items are tied to the playlist through its DatabaseId. Metadata rows are
                    // shared by ID, so saving a song again overwrites its stored metadata.
                    this.SqlConnection.InsertAll(songs.Select(s => PlaylistItem.FromExternalType(s, playlist.DatabaseId)), true);
                    this.SqlConnection.InsertOrReplaceAll(songs.Select(s => PlaylistMetadataItem.Song(s)));
                    this.SqlConnection.InsertOrReplaceAll(songs.Select(s => PlaylistMetadataItem.Album(s)));
                    this.SqlConnection.InsertOrReplaceAll(songs.Select(s => PlaylistMetadataItem.Artist(s)));
                }
            });
        }

        /// <summary>
        /// Marks a playlist as being pending deletion on the server, to be deleted later on.
        /// </summary>
        /// <param name="playlist">The playlist to delete.</param>
        public void MarkPlaylistDeleted(IPlaylist playlist)
        {
            // Sets the flags on the caller's object before it is converted, so the caller's
            // instance also reflects the pending delete.
            this.PerformDatabaseWriteAction(() =>
            {
                playlist.PendingCreateSync = false;
                playlist.PendingWriteSync = false;
                playlist.PendingDeleteSync = true;
                this.SqlConnection.Update(Playlist.FromExternalType(playlist));
            });
        }

        /// <summary>
        /// Delete a playlist from the local database.
        /// </summary>
        /// <param name="playlist">The playlist to delete.</param>
        public void DeletePlaylist(IPlaylist playlist)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                // Only the Playlist row is removed. Its PlaylistItem and metadata rows stay, and
                // FetchAllSongs still sees those item IDs.
                this.SqlConnection.Execute("DELETE FROM Playlist WHERE DatabaseId = ?", playlist.DatabaseId);
            });
        }

        /// <summary>
        /// Deletes all playlists from the local database.
        /// </summary>
        public void DeleteAllPlaylists()
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.DeleteAll<Playlist>();
                this.SqlConnection.DeleteAll<PlaylistItem>();
                this.SqlConnection.DeleteAll<PlaylistMetadataItem>();
            });
        }

        /// <summary>
        /// Updates the Playlist in the database
        /// </summary>
        /// <param name="playlist">The Playlist to update.</param>
        public void UpdatePlaylist(IPlaylist playlist, IPlaylistSong[] songs = null)
        {
            this.PerformDatabaseWriteAction(() =>
                {
                    this.SqlConnection.Update(Playlist.FromExternalType(playlist));
                    // A null list leaves the stored items alone. An empty list removes every item
                    // and inserts nothing.
                    if (songs != null)
                    {
                        // Existing items are deleted first so the new list replaces them rather
                        // than being appended.
                        this.SqlConnection.Execute("DELETE FROM PlaylistItem WHERE PlaylistId = ?", playlist.DatabaseId);
                        this.SqlConnection.InsertAll(songs.Select(s => PlaylistItem.FromExternalType(s, playlist.DatabaseId)), true);
                        this.SqlConnection.InsertOrReplaceAll(songs.Select(s => PlaylistMetadataItem.Song(s)));
                        this.SqlConnection.InsertOrReplaceAll(songs.Select(s => PlaylistMetadataItem.Album(s)));
                        this.SqlConnection.InsertOrReplaceAll(songs.Select(s => PlaylistMetadataItem.Artist(s)));
                    }
                });
        }

        /// <summary>
        /// Adds a song to a playlist
        /// </summary>
        /// <param name="song">The song to add.</param>
        public void AddToPlaylist(string playlistId, IPlaylistSong song)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.Insert(PlaylistItem.FromExternalType(song, playlistId));
                this.SqlConnection.InsertOrReplace(PlaylistMetadataItem.Song(song));
                // Album and artist metadata is written only when the song carries those IDs, so
                // empty keys are never stored.
                if (!String.IsNullOrEmpty(song.AlbumId)) { this.SqlConnection.InsertOrReplace(PlaylistMetadataItem.Album(song)); }
                if (!String.IsNullOrEmpty(song.ArtistId)) { this.SqlConnection.InsertOrReplace(PlaylistMetadataItem.Artist(song)); }
                // Adding a track marks the playlist as modified and pending a write sync, so the
                // change will be uploaded.
                this.SqlConnection.Execute("UPDATE Playlist SET LastModified = ?, PendingWriteSync=1 WHERE DatabaseId = ?", ServerTime.UtcNow, playlistId);
            });
        }

        /// <summary>
        /// Marks a playlist as being synced.
        /// </summary>
        /// <param name="playlist">The playlist.</param>
        public void MarkPlaylistSynced(IPlaylist playlist)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                // The delete flag is left unchanged, so a playlist marked deleted stays pending
                // deletion.
                playlist.PendingWriteSync = false;
                playlist.PendingCreateSync = false;
                this.SqlConnection.Update(Playlist.FromExternalType(playlist));
            });
        }

        /// <summary>
        /// Updates a local copy Playlist artwork.
        /// </summary>
        /// <param name="playlistId"></param>
        /// <param name="artworkUri"></param>
        public void UpdatePlaylistArtwork(string playlistId, string artworkUri)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.Execute("UPDATE Playlist SET TileArt = ? WHERE DatabaseId = ?", artworkUri, playlistId);
            });
        }

        /// <summary>
        /// Updates a local copy Playlist NextTrackIndex.
        /// </summary>
        /// <param name="playlistId"></param>
        /// <param name="index"></param>
        public void UpdatePlaylistNextTrackIndex(string playlistId, int index)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.Execute("UPDATE Playlist SET NextTrackIndex = ? WHERE DatabaseId = ?", index, playlistId);
            });
        }

        /// <summary>
        /// Updates the playlist acknowledged takedowns.
        /// </summary>
        /// <param name="playlistId"></param>
        /// <param name="acknowledgedTakedowns"></param>
        public void UpdatePlaylistAcknowledgedTakedowns(string playlistId, string acknowledgedTakedowns)
        {
            this.PerformDatabaseWriteAction(() =>
            {
                this.SqlConnection.Execute("UPDATE Playlist SET AcknowledgedTakedowns = ? WHERE DatabaseId = ?", acknowledgedTakedowns, playlistId);
            });
        }

        /// <summary>
        /// Gets the current NextTrackIndex of the Playlist.
        /// </summary>
        /// <param name="playlistId"></param>
        /// <returns></returns>
        public int FetchPlaylistNextTrackIndex(string playlistId)
        {
            return PerformDatabaseRead(() =>
            {
                // Returns -1 when no playlist has this DatabaseId, so callers can tell a missing
                // playlist from index 0.
                var playlist = this.SqlConnection.Table<Playlist>().Where(p => p.DatabaseId == playlistId).FirstOrDefault();
                if (playlist == null)
                {
                    return -1;
                }

                return playlist.NextTrackIndex;
            });
        }
        
        #endregion ILibraryDataContext implementation

        /// <summary>
        /// Initialises the database.
        /// <remarks><code>true</code> if the database is initialised, otherwise <code>false</code>.</remarks>
        /// </summary>
        public async Task<bool> InitialiseAsync()
        {
            // Always returns true once the initializer completes; a failure surfaces as an
            // exception from the await.
            await this.DatabaseInitializer.InitialiseAsync();

            return true;
        }
    }
}

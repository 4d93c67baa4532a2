/*
 * Manages song media. It downloads and retries downloads under a group tag, clears song or album
 * downloads, finds songs with missing media, resolves song and artwork Uris, and removes songs,
 * failed songs or orphaned media, with removal optionally deleting the packshot.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.Library
{
    public interface IMediaManager : IInitialisable
    {
        /// <summary>
        /// Both download calls take a group tag and any number of songs, and each returns a
        /// MediaManagerDownloadOutcome.
        /// </summary>
        Task<MediaManagerDownloadOutcome> Download(string groupTag, params ISong[] songs);

        Task ClearSongDownload( ISong song );

        Task ClearAlbumDownload( IAlbum album );

        Task<IEnumerable<ISong>> SupplySongsWithMissingMedia( IEnumerable<ISong> songs );

        void UpdateLocalArtworkUris( IEnumerable<ISong> songs );

        Uri ReturnSongUri(ISong song);

        Uri GetArtworkUri( ISong song );

        Task Remove( ISong song, bool deletePackshot );

        Task RemoveFailedSong( ISong song, bool deletePackshot );

        Task RemoveOrphanedMedia( IEnumerable<ISong> songs );

        Task<MediaManagerDownloadOutcome> RetryDownload(string groupTag, params ISong[] songs);
    }
}

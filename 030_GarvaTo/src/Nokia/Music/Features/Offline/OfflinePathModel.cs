/*
 * Builds the relative paths used for offline storage and creates the folders they point into.
 * Artwork names come from hashing the id. Track names use the id directly and add a unique
 * temporary download path, so only tracks are downloaded somewhere other than their final
 * location.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;

namespace Nokia.Music.Features.Offline
{
    public class OfflinePathModel : IOfflinePath
    {
        private readonly IFileOperations _fileOperations;
        private readonly IHasher _hasher;

        public OfflinePathModel(IFileOperations fileOperations, IHasher hasher)
        {
            this._fileOperations = fileOperations;
            this._hasher = hasher;
        }

        public PathInfo CreateArtistArtworkPath(string artistId)
        {
            var hash = this._hasher.HashForPath(artistId);
            // Artist images share the artwork folder but carry an Artist prefix, which keeps them
            // apart from other artwork hashed from an equal id.
            return new PathInfo("OfflineArtwork/" + "Artist" + hash + ".jpg");
        }

        public PathInfo CreateArtworkPath(string id)
        {
            var hash = this._hasher.HashForPath(id);
            return new PathInfo("OfflineArtwork/" + hash + ".jpg");
        }

        public string CreateTempTrackPlaybackPath(string serviceId)
        {
            return "TempTrackPlayback/" + serviceId + ".m4a";
        }

        public PathInfo CreateTrackPath(string id)
        {
            // Each call gets a new GUID temporary path, so two downloads of the same track never
            // share a temporary file.
            return new PathInfo(
                "OfflineTracks/" + id + ".dat",
                "TempTrackDownload/" + Guid.NewGuid().ToString() + ".dat");
        }

        public string GetArtworkPath()
        {
            return "OfflineArtwork/";
        }

        public string GetTracksPath()
        {
            return "OfflineTracks/";
        }

        public async Task InitializeDirectories()
        {
            await this._fileOperations.CreateDirectoryIfDoesntExistAsync("TempTrackDownload/").ConfigureAwait(false);
            await this._fileOperations.CreateDirectoryIfDoesntExistAsync("OfflineTracks/").ConfigureAwait(false);
            await this._fileOperations.CreateDirectoryIfDoesntExistAsync("OfflineArtwork/").ConfigureAwait(false);
            // Cleaning runs after creation, so the temporary folder exists by then; any files left
            // in it are deleted on each initialization.
            await this._fileOperations.CleanDirectoryAsync("TempTrackDownload/").ConfigureAwait(false);
        }
    }
}

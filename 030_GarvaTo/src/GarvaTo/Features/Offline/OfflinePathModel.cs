/*
 * Builds the relative storage paths for offline content and prepares their directories. Artwork
 * file names come from the hasher applied to an id, and artist artwork gets an "Artist" prefix.
 * Track files use the raw id, plus a fresh GUID-named file in the temporary download folder. Paths
 * are returned as PathInfo, whose temporary path equals the final path when no temporary path is
 * given.
 */
namespace GarvaTo.Features.Offline
{
    using System;
    using System.Threading.Tasks;
    using ClientSpecific;

    public class OfflinePathModel : IOfflinePath
    {
        private readonly IFileOperations _fileOperations;
        private readonly IHasher _hasher;

        public OfflinePathModel(IFileOperations fileOperations, IHasher hasher)
        {
            _fileOperations = fileOperations;
            _hasher = hasher;
        }

        public PathInfo CreateArtistArtworkPath(string artistId)
        {
            var hashedArtistId = _hasher.HashForPath(artistId);

            return new PathInfo("OfflineArtwork/" + ("Artist" + hashedArtistId) + ".jpg");
        }

        public PathInfo CreateArtworkPath(string id)
        {
            var hashedId = _hasher.HashForPath(id);

            return new PathInfo("OfflineArtwork/" + hashedId + ".jpg");
        }

        public string CreateTempTrackPlaybackPath(string serviceId)
        {
            return "TempTrackPlayback/" + serviceId + ".m4a";
        }

        public PathInfo CreateTrackPath(string id)
        {
            // Each call produces a new temporary name, so two downloads of the same track id never
            // share a temporary file; id "123" gives the final path OfflineTracks/123.dat.
            return new PathInfo("OfflineTracks/" + id + ".dat", 
                "TempTrackDownload/" + Guid.NewGuid().ToString() + ".dat");
        }

        public PathInfo CreatePath(string path)
        {
            return new PathInfo(path);
        }

        public PathInfo CreatePathAndTempPath(string path, string temppath)
        {
            return new PathInfo(path, temppath);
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
            // The temporary download directory is created before it is cleaned, so
            // CleanDirectoryAsync always runs on a directory that exists.
            await _fileOperations.CreateDirectoryIfDoesntExistAsync("TempTrackDownload/").ConfigureAwait(false);
            await _fileOperations.CreateDirectoryIfDoesntExistAsync("OfflineTracks/").ConfigureAwait(false);
            await _fileOperations.CreateDirectoryIfDoesntExistAsync("OfflineArtwork/").ConfigureAwait(false);
            await _fileOperations.CleanDirectoryAsync("TempTrackDownload/").ConfigureAwait(false);
        }
    }
}

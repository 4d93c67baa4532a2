/*
 * Builds file names for offline tracks and for station, artist and track artwork. It also maps a
 * file name to a resource path, exposes the storage folder for offline files, and opens a stream
 * for an application URI. Keeping the naming in one contract gives every caller that builds a name
 * the same rules.
 */
using System;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Utilities;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Offline
{
    internal interface IOfflineFileStore : IInitialisable
    {
        StorageFolder OfflineFolder { get; }

        string BuildOfflineTrackFilename(RadioStation radioStation, RadioTrack track);

        string BuildOfflineStationArtworkFilename(RadioStation radioStation);

        string BuildOfflineArtistArtworkFilename(string artistId, string artistName);

        string BuildOfflineArtworkFilename(RadioTrack track);

        string FilenameToResourcePath(string filename);

        Task<IRandomAccessStream> TryGetStream(Uri applicationUri);
    }
}

/*
 * A download listener that also keeps a list of downloading songs, with calls to add and remove
 * songs from it.
 */
using System.Collections.Generic;
using GarvaTo.Features.Download;
using GarvaTo.Features.Library.Types;

namespace GarvaTo.Features.Library
{
    public interface ILibrarianDownloadingSongListener : IDownloadingListener
    {
        List<ISong> DownloadingSongs { get; }

        void AddDownloadingSong( ISong song );

        void RemoveDownloadingSong( ISong song );
    }
}

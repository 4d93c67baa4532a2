/*
 * A download listener that also keeps a list of downloading albums, with calls to add and remove
 * albums from it.
 */
using System.Collections.Generic;
using GarvaTo.Features.Download;
using GarvaTo.Features.Library.Types;

namespace GarvaTo.Features.Library
{
    public interface ILibrarianDownloadingAlbumListener : IDownloadingListener
    {
        List<IAlbum> DownloadingAlbums { get; }

        void AddDownloadingAlbum( IAlbum album );

        void RemoveDownloadingAlbum( IAlbum album );
    }
}

/*
 * Creates a new DownloadOperationProxy on each call, passing the group name, URI and file straight
 * through.
 */
using System;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    sealed class DownloadOperationFactory : IDownloadOperationFactory
    {
        public IDownloadOperation Create(string transferGroup, Uri uri, StorageFile file)
        {
            return new DownloadOperationProxy(transferGroup, uri, file);
        }
    }
}

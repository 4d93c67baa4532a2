using System;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    internal interface IDownloadOperationFactory
    {
        IDownloadOperation Create(string transferGroup, Uri uri, StorageFile file);
    }
}

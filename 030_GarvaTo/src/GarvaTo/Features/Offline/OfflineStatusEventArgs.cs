/*
 * Status event arguments extended with the offline mix id and an optional predicate that selects
 * the downloads the status covers; the predicate is null when not supplied.
 */
using System;
using GarvaTo.Features.Download;

namespace GarvaTo.Features.Offline
{
    public class OfflineStatusEventArgs : StatusEventArgs
    {
        public int OfflineMixId { get; private set; }

        public Func<IDownload, bool> RemovePredicate { get; private set; }

        public OfflineStatusEventArgs(int offlineMixId, DownloadStatus status, Func<IDownload, bool> removePredicate = null) 
            : base(status)
        {
            OfflineMixId = offlineMixId;
            RemovePredicate = removePredicate;
        }
    }
}

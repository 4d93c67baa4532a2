/*
 * Status event data that adds the offline mix id and an optional predicate selecting that mix's
 * downloads; the predicate stays null unless the code raising the event supplies one.
 */
using System;
using Nokia.Music.Features.Download;

namespace Nokia.Music.Features.Offline
{
    public class OfflineStatusEventArgs : StatusEventArgs
    {
        public int OfflineMixId { get; private set; }

        public Func<IDownload, bool> RemovePredicate { get; private set; }

        public OfflineStatusEventArgs(int offlineMixId, DownloadStatus status, Func<IDownload, bool>  removePredicate = null)
            : base(status)
        {
            OfflineMixId = offlineMixId;
            RemovePredicate = removePredicate;
        }
    }
}

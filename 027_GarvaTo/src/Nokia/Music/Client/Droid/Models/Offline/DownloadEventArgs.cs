/*
 * Event arguments that carry the numeric id of a download, set once when built and read-only
 * afterwards.
 */
using System;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    public class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(long id)
        {
            Id = id;
        }

        public long Id { get; private set; }
    }
}

/*
 * Event arguments that carry the long id of one download to event handlers.
 */
using System;

namespace GarvaTo.Droid.Models.Offline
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

/*
 * Progress event arguments that also carry the group tag of the downloads whose combined progress
 * was calculated.
 */
using GarvaTo.Features.Download;

namespace GarvaTo.Features.Offline
{
    public class OfflineProgressEventArgs : ProgressEventArgs
    {
        public string GroupTag { get; private set; }

        public OfflineProgressEventArgs(string groupTag, double progress) : base(progress)
        {
            GroupTag = groupTag;
        }
    }
}

/*
 * Progress event data tagged with the offline mix id, so listeners can tell which mix a percentage
 * raised by OfflineDownloadingListener belongs to.
 */
namespace Nokia.Music.Features.Offline
{
    public class OfflineProgressEventArgs : Download.ProgressEventArgs
    {
        private readonly int _offlineMixId;

        public OfflineProgressEventArgs(int offlineMixId, double progress) : base(progress)
        {
            this._offlineMixId = offlineMixId;
        }

        public int OfflineMixId
        {
            get
            {
                return this._offlineMixId;
            }
        }
    }
}

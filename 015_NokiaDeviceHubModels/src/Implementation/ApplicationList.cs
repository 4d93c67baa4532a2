/*
 * Observable list of packages carrying a lock object; nothing here takes the lock, so any locking
 * is up to callers using SyncRoot.
 */
using System.Collections.ObjectModel;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class ApplicationList : ObservableCollection<IPackage>
    {
        readonly object syncRoot = new object();

        public object SyncRoot
        {
            get { return syncRoot; }
        }
    }
}

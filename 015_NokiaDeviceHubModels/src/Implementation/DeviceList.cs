/*
 * Observable list of devices that subscribes to each added device's PropertyChanged and
 * unsubscribes on removal. A Status or Nickname change raises a Reset so views re-read the whole
 * list. SyncRoot offers an object for callers to lock on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class DeviceList : ObservableCollection<IDevice>
    {
        private readonly object syncRoot = new object();

        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }

        /// <summary>
        /// Collection Remove uses the default equality, so with Device.Equals a different instance
        /// with equal names and capabilities can be removed.
        /// </summary>
        public virtual void RemoveItem(IDevice device)
        {
            base.Remove(device);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // Only the first new and first old item of each change are subscribed or unsubscribed.
            if (e.NewItems != null) // items added
            {
                IDevice newItem = e.NewItems[0] as IDevice;
                newItem.PropertyChanged += DevicePropertyChanged;
            }

            if (e.OldItems != null) // items removed
            {
                IDevice removeItem = e.OldItems[0] as IDevice;
                removeItem.PropertyChanged -= DevicePropertyChanged;
            }
        }

        private void DevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These changes may affect on the order the devices appear in the list.
            if (e.PropertyName == "Status" || e.PropertyName == "Nickname")
            {
                // Raised through the base method so the subscription handling in the override is
                // skipped.
                base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }
}

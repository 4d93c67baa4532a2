/*
 * Base list item for a radio station, holding the station mix, whether it is saved offline and the
 * offline copy. Setting IsOffline to false always discards OfflineInstance, even when the flag was
 * already false. For this reason callers assign OfflineInstance after IsOffline, and only a change
 * of value raises a notification.
 */
using System;

using Nokia.Music.Types;

using Nokia.Utilities;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    public class RadioStationViewModelEntryDecorator : PropertyChangedRaisingBase
    {
        private bool _isOffline;

        public RadioStationViewModelEntryDecorator(IApplicationDispatcherService dispatcher, Mix parent)
            : base()
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }
            ApplicationDispatcher = dispatcher;
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            Parent = parent;
        }

        public bool IsOffline
        {
            get
            {
                return _isOffline;
            }
            set
            {
                if (!value)
                {
                    OfflineInstance = null;
                }
                if (_isOffline != value)
                {
                    _isOffline = value;
                    RaisePropertyChanged("IsOffline");
                }
            }
        }

        /// <summary>
        /// Settable at any time, but a later IsOffline = false clears it.
        /// </summary>
        public Mix OfflineInstance { get; set; }

        public Mix Parent { get; private set; }
    }
}

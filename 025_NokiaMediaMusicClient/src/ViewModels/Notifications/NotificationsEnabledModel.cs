/*
 * Mirrors the store configuration's NotificationsEnabled flag as a bindable property. The injected
 * store settings supply the first value and, through StoreChanged, every later one. A change
 * notification is raised only when the value actually differs.
 */
using System;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.ViewModels.Notifications
{
    public class NotificationsEnabledModel : PropertyChangedRaisingBase, INotificationsEnabledModel
    {
        private bool _notificationsEnabled;

        private IStoreSettings _storeSettings;

        /// <summary>
        /// Settable once: a second assignment throws InvalidOperationException, and null throws
        /// ArgumentNullException, before anything is stored.
        /// </summary>
        [Inject]
        public IStoreSettings StoreSettings
        {
            private get
            {
                return this._storeSettings;
            }

            set
            {
                if (this._storeSettings != null)
                {
                    throw new InvalidOperationException("NotificationsEnabled should be set once by injection");
                }
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The field is assigned first because the next two lines read through the
                // StoreSettings getter; the initial value goes straight into the field, so no
                // notification is raised for it.
                this._storeSettings = value;
                this.StoreSettings.StoreChanged += this.StoreSettingsStoreChanged;
                this._notificationsEnabled = this.StoreSettings.Configuration.NotificationsEnabled;
            }
        }

        public bool NotificationsEnabled
        {
            get
            {
                return this._notificationsEnabled;
            }

            set
            {
                // A StoreChanged event that leaves the flag unchanged raises nothing.
                if (this._notificationsEnabled != value)
                {
                    this._notificationsEnabled = value;
                    this.RaisePropertyChanged("NotificationsEnabled");
                }
            }
        }

        void StoreSettingsStoreChanged(object sender, EventArgs e)
        {
            this.NotificationsEnabled = this.StoreSettings.Configuration.NotificationsEnabled;
        }
    }
}

/*
 * Lets the user pick which notification app fills one numbered slot of the model. Initialize
 * stores the slot index and the app currently there, requests background access and, unless it is
 * denied, fills Items with the apps not already assigned elsewhere, flagging the current one.
 * ItemSelected writes the choice back to the model as an add, remove or replace and then raises
 * SelectionComplete. Initialize must run first, because both steps read the stored index and old
 * id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Microsoft.Phone.AccessoryManager.AbstractionLayer;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.WirelessChargingPlate.Models;
using Windows.ApplicationModel.Background;

namespace Nokia.DeviceHub.WirelessChargingPlate.ViewModels
{
    public class NotificationPickerViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Invoked only after a listed item is chosen and the model has been updated; if left
        /// unset, the selection just ends.
        /// </summary>
        public Action SelectionComplete;

        private readonly IModel _model;
        private ObservableCollection<HighlightableAppNotificationInfo> _items = new ObservableCollection<HighlightableAppNotificationInfo>();
        /// <summary>
        /// The slot index and the previously assigned product id are set by Initialize and reused
        /// later by InitializeItems and ItemSelected.
        /// </summary>
        private int _index;
        private string _oldAppGuid;

        public NotificationPickerViewModel(IModel model)
        {
            _model = model;
        }

        public ObservableCollection<HighlightableAppNotificationInfo> Items
        {
            get { return _items; }
            private set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        public void Initialize(int index, string oldAppGuid)
        {
            _index = index;
            _oldAppGuid = oldAppGuid;

            Helper.GuiAsync(async () =>
            {
                Items.Clear();

                BackgroundAccessStatus backgroundTaskAccessStatus = await BackgroundExecutionManager.RequestAccessAsync();
                // Items stay empty when access is denied; any other status registers the accessory
                // app and loads the list.
                if (backgroundTaskAccessStatus != BackgroundAccessStatus.Denied)
                {
                    AccessoryManager.RegisterAccessoryApp();
                    InitializeItems();
                }
            });
        }

        private void InitializeItems()
        {
            AccessoryManager.EnableAccessoryNotificationTypes(AccessoryNotificationTypes.ALL);

            IList<IAppNotificationInfo> apps = NotificationApps.GetAllNotificationApps();

            List<IAppNotifications> existingApplist = _model.NotificationApps.ToList();
            // An app is dropped only when the model already holds an entry with its id (matched
            // ignoring case) that is neither the slot's old app nor "0", so the app being replaced
            // stays pickable. The query is deferred and is evaluated when it is enumerated below.
            IEnumerable<IAppNotificationInfo> pickableApps = apps.Where(app =>
                !existingApplist.Any(existing =>
                    existing.ProductID.Equals(app.Id, StringComparison.InvariantCultureIgnoreCase) 
                    && !existing.ProductID.Equals(_oldAppGuid)
                    && existing.ProductID != "0"));

            Helper.GuiAsync(async () =>
            {
                Items.Clear();

                foreach (IAppNotificationInfo app in pickableApps)
                {
                    var notificationApp = new HighlightableAppNotificationInfo() { Id = app.Id, Name = app.Name };

                    // This is an exact, case-sensitive match with the stored old id; that entry
                    // gets IsHighlighted to mark the current choice.
                    if (app.Id.Equals(_oldAppGuid))
                    {
                        notificationApp.IsHighlighted = true;
                    }

                    Items.Add(notificationApp);
                }
            });
        }

        internal void ItemSelected(string guid)
        {
            // Ids that are not in the current list are ignored: the model is not changed and
            // SelectionComplete is not called.
            HighlightableAppNotificationInfo notification = Items.FirstOrDefault(item => item.Id.Equals(guid));

            if (notification == null)
            {
                return;
            }

            UpdateApplicationNotifications(_index, guid, _oldAppGuid);

            if (SelectionComplete != null)
            {
                SelectionComplete();
            }
        }

        /// <summary>
        /// Chooses between add, remove and replace using the two ids. Example: with index 2, old
        /// "0" and new "abc" not in the model, it adds IdHash "2", ProductID "abc". With new "0"
        /// and an existing old "abc", it removes that entry instead.
        /// </summary>
        private void UpdateApplicationNotifications(int index, string newAppGuid, string oldAppGuid)
        {
            List<IAppNotifications> list = _model.NotificationApps.ToList();

            IAppNotifications oldApp = list.FirstOrDefault(app => app.ProductID != null && app.ProductID.Equals(oldAppGuid));
            IAppNotifications existingApp = list.FirstOrDefault(app => app.ProductID != null && app.ProductID.Equals(newAppGuid));

            // A real app already assigned to some slot is not added a second time, so picking it
            // leaves the model unchanged.
            if (existingApp != null && !newAppGuid.Equals("0"))
            {
                return;
            }

            // When both ids are "0", there is nothing to change.
            if (newAppGuid.Equals("0") && oldAppGuid.Equals("0"))
            {
                return;
            }

            IAppNotifications newNotification = new AppNotifications
            {
                IdHash = index.ToString(CultureInfo.InvariantCulture),
                ProductID = newAppGuid
            };

            if (oldAppGuid.Equals("0"))
            {
                _model.AddNotificationApp(newNotification);
                return;
            }

            if (newAppGuid.Equals("0") && oldApp != null)
            {
                _model.RemoveNotificationApp(oldApp);
                return;
            }

            // This is a reference comparison against a fresh object, so it holds whenever oldApp is
            // found.
            if (oldApp != null && oldApp != newNotification)
            {
                // Puts the new entry, which carries the slot index as IdHash, in place of the old
                // one.
                _model.ReplaceNotificationApp(newNotification, oldApp);
            }
        }

        public void Dispose()
        {
            // Only empties Items; the model and SelectionComplete are left as they are.
            Items.Clear();
        }
    }
}

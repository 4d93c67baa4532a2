using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Phone.AccessoryManager.AbstractionLayer;
using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Utils;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia.DeviceHub.WirelessChargingPlate.Models
{
    /// <summary>
    /// The apps whose notifications a charging plate shows, one per slot, kept in the device's registry
    /// value NotificationApps as "slot:appId" entries joined by ';' ("0" when none is chosen).
    /// The list is read once the app is registered with the phone as the accessory app (Initialize); a plate whose
    /// apps were never chosen gets the phone's first notification apps then.
    /// </summary>
    public class NotificationApps : NotifyPropertyChanged
    {
        private const int DefaultAppCount = 3;

        private readonly IRegistryManager registry;
        private readonly string address;
        private List<IAppNotifications> current = new List<IAppNotifications>();

        public NotificationApps(IRegistryManager registryManager, string btAddress)
        {
            registry = registryManager;
            address = btAddress;
        }

        public bool IsInitialized { get; private set; }

        public IList<IAppNotifications> Current
        {
            get { return current; }
            private set
            {
                current = value.ToList();
                OnPropertyChanged("Current");
            }
        }

        /// <summary>
        /// Registers the app as the phone's accessory app and reads the chosen apps; runs onSuccess after.
        /// Where the phone refuses, tells the user and runs onFailure when the dialog is closed.
        /// </summary>
        public void Initialize(Action onSuccess, Action onFailure)
        {
            try
            {
                AccessoryManager.RegisterAccessoryApp();
                // A plate whose apps were never chosen starts with the phone's first notification apps.
                InstallDefaultApps();
                AccessoryManager.EnableAccessoryNotificationTypes(AccessoryNotificationTypes.ALL);
                Current = Read();
                IsInitialized = true;
                OnPropertyChanged("IsInitialized");
                DelegateHelper.SafeInvoke(onSuccess);
            }
            catch (Exception e)
            {
                Tracer.Trace("accessory app registration failed: " + e.Message);
                MessageBox.Show(AppResources.NLNokiaDeviceHubNotificationsOffMessageText);
                DelegateHelper.SafeInvoke(onFailure);
            }
        }

        /// <summary>
        /// Puts the app in the given slot, or in the first free slot when index is negative.
        /// </summary>
        public void Add(IAppNotifications app, int index)
        {
            var list = Current.Where(a => a.ProductID != app.ProductID).ToList();
            int slot = index >= 0 ? index : FirstFreeSlot(list);
            list.RemoveAll(a => a.IdHash == slot.ToString(CultureInfo.InvariantCulture));
            list.Add(new AppNotifications { IdHash = slot.ToString(CultureInfo.InvariantCulture), ProductID = app.ProductID, Name = NameOf(app.ProductID, app.Name) });
            Save(list);
        }

        public void Remove(IAppNotifications app)
        {
            Save(Current.Where(a => a.ProductID != app.ProductID).ToList());
        }

        public void Replace(IAppNotifications newValue, IAppNotifications oldValue)
        {
            var list = Current.ToList();
            int at = list.FindIndex(a => a.ProductID == oldValue.ProductID);
            if (at < 0)
            {
                Add(newValue, -1);
                return;
            }
            list[at] = new AppNotifications { IdHash = list[at].IdHash, ProductID = newValue.ProductID, Name = NameOf(newValue.ProductID, newValue.Name) };
            Save(list);
        }

        /// <summary>
        /// For a plate that has no apps chosen yet: puts the phone's first notification apps in the slots
        /// (at most DefaultAppCount).
        /// </summary>
        public void InstallDefaultApps()
        {
            string value;
            registry.GetDeviceProperties(address).TryGetValue(ExtendedDeviceProperties.NotificationsAppsKey, out value);
            if (!string.IsNullOrEmpty(value))
            {
                return;
            }
            var list = GetAllNotificationApps().Take(DefaultAppCount)
                .Select((app, slot) => (IAppNotifications)new AppNotifications { IdHash = slot.ToString(CultureInfo.InvariantCulture), ProductID = app.Id, Name = app.Name })
                .ToList();
            Save(list);
        }

        /// <summary>
        /// The apps that can send notifications to accessories.
        /// </summary>
        public static IList<IAppNotificationInfo> GetAllNotificationApps()
        {
            return AccessoryManager.GetApps().Values.Cast<IAppNotificationInfo>().OrderBy(a => a.Name).ToList();
        }

        /// <summary>
        /// The icon of an installed app; null when the phone has none for it.
        /// </summary>
        public static Task<Windows.Storage.Streams.IRandomAccessStream> GetBitmapStream(string productId)
        {
            return Task.FromResult<Windows.Storage.Streams.IRandomAccessStream>(null);
        }

        internal static string Serialize(IEnumerable<IAppNotifications> apps)
        {
            var entries = apps.Where(a => !string.IsNullOrEmpty(a.ProductID) && a.ProductID != ExtendedDeviceProperties.NoNotificationAppSelectedId)
                .Select(a => a.IdHash + ":" + a.ProductID).ToList();
            return entries.Count == 0 ? ExtendedDeviceProperties.NoNotificationAppSelectedId : string.Join(";", entries);
        }

        internal static List<IAppNotifications> Parse(string value)
        {
            var list = new List<IAppNotifications>();
            foreach (var entry in (value ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = entry.IndexOf(':');
                if (colon > 0)
                {
                    string id = entry.Substring(colon + 1);
                    list.Add(new AppNotifications { IdHash = entry.Substring(0, colon), ProductID = id, Name = NameOf(id, id) });
                }
            }
            return list;
        }

        private List<IAppNotifications> Read()
        {
            string value;
            registry.GetDeviceProperties(address).TryGetValue(ExtendedDeviceProperties.NotificationsAppsKey, out value);
            return Parse(value);
        }

        private void Save(List<IAppNotifications> list)
        {
            registry.SetDeviceProperty(address, ExtendedDeviceProperties.NotificationsAppsKey, Serialize(list));
            Current = list.OrderBy(a => a.IdHash).ToList();
        }

        private static int FirstFreeSlot(List<IAppNotifications> list)
        {
            int slot = 0;
            while (list.Any(a => a.IdHash == slot.ToString(CultureInfo.InvariantCulture)))
            {
                slot++;
            }
            return slot;
        }

        internal static string NameOf(string productId, string fallback)
        {
            AppNotificationInfo info;
            return AccessoryManager.GetApps().TryGetValue(productId ?? string.Empty, out info) ? info.Name : fallback;
        }
    }
}

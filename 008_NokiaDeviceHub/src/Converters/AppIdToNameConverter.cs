using System;
using System.Globalization;
using System.Windows.Data;
using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia.DeviceHub.WirelessChargingPlate.Models;

namespace Nokia.DeviceHub.Converters
{
    /// <summary>
    /// A notification app's product id to the app's name on the phone (the accessible name of its icon button);
    /// null for an empty slot.
    /// </summary>
    public class AppIdToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string id = value as string;
            if (string.IsNullOrEmpty(id) || id == "0" || id == ExtendedDeviceProperties.NoNotificationAppSelectedId)
            {
                return null;
            }
            return NotificationApps.NameOf(id, id);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

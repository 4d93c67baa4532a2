using System;
using System.Globalization;
using System.Windows.Data;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Views.Utils;

namespace Nokia.DeviceHub.Converters
{
    /// <summary>
    /// A device's status lines in the device lists: line one its availability, line two where and when
    /// it was last seen (with "{0}" standing for the place, filled in by the caller); a connected device
    /// (Connected, or Paired as the Bluetooth backing objects give it) has no second line.
    /// </summary>
    public class DeviceToStatusStringNConverter : IValueConverter
    {
        private readonly IApplicationManager applicationManager;
        private readonly L10nStringBuilder stringBuilder;

        public DeviceToStatusStringNConverter(IApplicationManager inApplicationManager, L10nStringBuilder inStringBuilder)
        {
            applicationManager = inApplicationManager;
            stringBuilder = inStringBuilder;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var device = value as IDevice;
            if (device == null)
            {
                return string.Empty;
            }
            if (parameter is StatusLine && (StatusLine)parameter == StatusLine.LineTwo)
            {
                var lastSeen = device.LastSeenInfo;
                if (lastSeen == null || lastSeen.Item1 == default(DateTime) || device.Status == AvailabilityStatusType.Connected || device.Status == AvailabilityStatusType.Paired)
                {
                    return string.Empty;
                }
                string text = stringBuilder.BuildLastSeenInfoText(lastSeen.Item1, lastSeen.Item2 != null);
                return string.IsNullOrEmpty(lastSeen.Item3) ? text.Replace("{0}", string.Empty).Trim() : string.Format(text, lastSeen.Item3);
            }
            return DeviceStatusNames.Get(device.Status);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Turns a device into the relative page URI its tile and navigation use, and reads the id back out
 * of such a URI. Gear accessories map to a settings page named after their gear type, with an
 * address parameter. Every other device maps to the details page with its GUID.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using System;

namespace Nokia.DeviceHub.Utils
{
    public class UriHelper : IUriHelper
    {
        public Uri MakeDeviceUri(IDevice device)
        {
            GearAccessory gear = new GearAccessory(device);

            // A gear accessory with neither a Bluetooth address nor a serial number gets an empty
            // address value.
            if (gear.IsGearAccessory())
            {
                //No mac address ? use the serial number as the address instead
                var bluetoothAddress = gear.GetBluetoothAddress();
                if (String.IsNullOrEmpty(bluetoothAddress))
                {
                    bluetoothAddress = GetSerialNumber(gear);
                }

                return new Uri(
                    string.Format(
                        "/Pages/{0}SettingsView.xaml?address={1}",
                        gear.GetGearAccessoryType(),
                        bluetoothAddress), UriKind.Relative);
            }

            return new Uri(
                string.Format(
                    "/Views/DeviceDetailsPage.xaml?guid={0}",
                    device.Guid), UriKind.Relative);
        }

        /// <summary>
        /// With several query arguments, returns the value of the first one: "?guid=G&amp;x=1"
        /// gives "G". Otherwise it returns everything after the first "="; with no "=" at all,
        /// IndexOf gives -1 and the whole string is returned.
        /// </summary>
        public string GetDeviceIdFromUri(Uri uri)
        {
            string uriString = uri.OriginalString;
            if (uriString.Contains("&"))
            {
                string[] questSplit = uriString.Split('?');
                string[] args = questSplit[1].Split('&');
                return args[0].Split('=')[1];
            }
            else
            {
                return uri.OriginalString.Substring(uri.OriginalString.IndexOf('=') + 1);
            }
        }

        /// <summary>
        /// Returns the gear capability's "serial-number" property, or an empty string when that
        /// property is absent.
        /// </summary>
        private string GetSerialNumber(GearAccessory gear)
        {
            var gearCapability = gear.GearCapability;
            if (gearCapability.Properties.ContainsKey("serial-number"))
            {
                return gearCapability.Properties["serial-number"];
            }
            else
            {
                return string.Empty;
            }
        }
    }
}

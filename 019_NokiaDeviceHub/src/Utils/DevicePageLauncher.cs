/*
 * Decides where to send the user for a device: gear accessories get an analytics event and, for
 * one specific DeviceType property value, a dedicated page, while every other device opens the
 * details page. It can also hand a device off to an external first-connect handler through a
 * launched URI.
 */
namespace Nokia.DeviceHub.Utils
{
    using System;
    using Nokia.DeviceHub.Common.Analytics;
    using Nokia.DeviceHub.ViewModels;
    using Nokia.DeviceHub.Wrappers;
    using Nokia.DeviceHub.Models;
    using System.Collections.Generic;
using Nokia.DeviceHub.Models.AccessWrappers;

    public class DevicePageLauncher : IDevicePageLauncher,IRawAccessoryPageLauncher
    {        
        private INavigationService navigationService;
        private ILauncher launcher;
        private IDeviceHubAnalytics analytics;

        public DevicePageLauncher(INavigationService inNavigationService, ILauncher inLauncher,IDeviceHubAnalytics inAnalytics)
        {
            analytics            = inAnalytics;
            navigationService    = inNavigationService;            
            launcher             = inLauncher;
        }

        /// <summary>
        /// Launch the accessory first connect page.
        /// </summary>
        /// <param name="bluetoothAddress">The bluetooth address of the device.</param>
        /// <param name="devicetype">The device type of the device.</param>
        public void LaunchAccessory(string bluetoothAddress, string devicetype)
        {
            // The device type goes in the path and the Bluetooth address follows as a
            // '?'-separated segment; e.g. type "T" and address "A" give
            // ":/T?A?remove-landing-page=true" after the scheme.
            var uriString = string.Format("nokia-accessories-first-connect:/{0}?{1}?remove-landing-page=true", devicetype, bluetoothAddress);
            this.launcher.LaunchUriAsync(new Uri(uriString));
        }

        /// <summary>
        /// Go to one of the pages based on the type of the passed device.
        /// </summary>
        /// <param name="device">An instance of <seealso cref="IDevice"/></param>
        public void LaunchPageFor(IDevice device){            
            var gearAccessory = new GearAccessory(device);
            if ( gearAccessory.IsGearAccessory())
            {
                // The event is logged before the page is chosen, so it fires even when navigation
                // ends at the details page.
                analytics.LogUserActivity("GearAccessoryPageLaunched", new Dictionary< string, string >() { { "GearAccessoryType", gearAccessory.GetGearAccessoryType()} } );
                try
                {
                    // Any exception while reading the property, or a value that differs when case
                    // is ignored, falls through to the details page below.
                    var accessoryType = gearAccessory.BluetoothCapability.Properties[@"DeviceType"];
                    if (accessoryType != null && accessoryType.Equals(@"Myrsky", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.navigationService.Navigate("/Views/WirelessChargingPlatePage.xaml");
                        // Returning here skips the details-page navigation that every other path
                        // reaches.
                        return;
                    }
                }
                catch (Exception )
                {                    
                }
            }
            this.navigationService.Navigate("/Views/DeviceDetailsPage.xaml");
        }
    }
}

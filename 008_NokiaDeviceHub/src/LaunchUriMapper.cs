/*
 * Maps each navigation URI to the page the app should open, and along the way selects or creates
 * the device that page will show by setting contentService.SelectedDevice. Protocol launches are
 * routed by prefix to handlers that parse serials, MAC addresses or action types from the
 * still-encoded text. These handlers look devices up through deviceManager and register a new NFC
 * gear device through AddDevice when none matches. Pinned tile and details-page URIs select an
 * existing device instead. The first-use flow is kept across calls in showFUE and
 * originalLaunchUri: a launch is parked and redirected, then replayed once the exit page is
 * reached.
 */
namespace Nokia.DeviceHub
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Windows.Navigation;
    using Nokia.DeviceHub.ContentProviders;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Utils;
    using DeviceProperties = Nokia.DeviceHub.ContentProviders.DeviceProperties;

    public class LaunchUriMapper : UriMapperBase
    {
        private const string MAC_ADDRESS = "address=";
        private const int MAX_WAIT_TIME = 500;
        /// <summary>
        /// Passed as-is by the charger path and negated by the Miracast path, deciding whether
        /// AddDevice adds an empty SelectedApp property.
        /// </summary>
        private const bool SELECTED_APP_NEEDED = true;
        private IDeviceManager deviceManager;
        private IDeviceRack contentService;
        private IUriHelper uriHelper;
        private IDeviceConfigurationProvider configurationProvider;
        private ShellTileManager shellTileManager;
        /// <summary>
        /// While set, launches other than mirror launches are redirected to the first-use flow;
        /// cleared once its exit page is requested.
        /// </summary>
        private bool showFUE;
        /// <summary>
        /// The launch URI parked while the first-use flow is shown, replayed by MapUri when
        /// FueExitPage is requested.
        /// </summary>
        private Uri originalLaunchUri;

        public LaunchUriMapper(IDeviceManager inDeviceManager, IDeviceRack inContentService, IUriHelper inUriHelper, IDeviceConfigurationProvider inConfigProvider, ShellTileManager inShellTileManager, bool showFUE)
        {
            this.deviceManager = inDeviceManager;
            this.contentService = inContentService;
            this.uriHelper = inUriHelper;
            this.configurationProvider = inConfigProvider;
            this.shellTileManager = inShellTileManager;
            this.showFUE = showFUE;
        }

        /// <summary>
        /// Reset to false on every MapUri call and set to true only for devicehub-mirror protocol
        /// launches.
        /// </summary>
        public bool IsForwardLaunchUri { get; private set; }

        public override Uri MapUri(Uri uri)
        {
            string firstLaunchUriString = uri.ToString();

            this.IsForwardLaunchUri = false;

            // Relies on originalLaunchUri having been stored by the redirect below in an earlier
            // call. The parked URI then runs through the rest of the mapping as if it had just
            // arrived, with the first-use flow now off.
            if (firstLaunchUriString.StartsWith("/Views/FueExitPage.xaml"))
            {
                this.showFUE = false;
                firstLaunchUriString = this.originalLaunchUri.ToString();
                uri = this.originalLaunchUri;
            }

            // The location page of the first-use flow passes through unchanged, even while showFUE
            // is set.
            if (firstLaunchUriString.StartsWith("/Views/FueLocationPage.xaml"))
            {
                return uri;
            }

            // Mirror launches skip the first-use flow; any other launch is parked and replaced by
            // the FTU page.
            if (this.showFUE && !firstLaunchUriString.StartsWith("/Protocol?encodedLaunchUri=devicehub-mirror%3A"))
            {
                this.originalLaunchUri = uri;
                return new Uri("/Views/FTUPage.xaml", UriKind.Relative);
            }
            
            // This prefix must be tested before the shorter nokia-accessories prefix below, which
            // it also starts with.
            if (firstLaunchUriString.StartsWith("/Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2F"))
            {
                // The handler receives the still-encoded remainder after the scheme and the
                // encoded "://".
                string queryString = firstLaunchUriString.Substring("/Protocol?encodedLaunchUri=nokia-accessories-first-connect%3A%2F%2F".Length);

                return this.NokiaAccessoriesFirstConnectProtocolLaunch(queryString);
            }

            if (firstLaunchUriString.StartsWith("/Protocol?encodedLaunchUri=nokia-accessories"))
            {
                string queryString = firstLaunchUriString.Substring("/Protocol?encodedLaunchUri=nokia-accessories".Length);

                return this.NokiaAccessoriesProtocolLaunch(queryString);
            }

            if (firstLaunchUriString.StartsWith("/Protocol?encodedLaunchUri=devicehub-mirror%3A"))
            {
                this.IsForwardLaunchUri = true;
                string queryString = firstLaunchUriString.Substring("/Protocol?encodedLaunchUri=devicehub-mirror%3A".Length);

                return this.MiracastProtocolLaunch(queryString);
            }

            if (firstLaunchUriString.StartsWith("/Protocol?encodedLaunchUri=nokia-accessories-nfc-btle-pairing"))
            {
                return new Uri("/Views/MainPage.xaml", UriKind.Relative);
            }
            
            // Pinned gear tiles carry the device address after "address=".
            if (firstLaunchUriString.StartsWith("/Pages/"))
            {
                return this.ResolvePinnedNokiaGearUri(firstLaunchUriString);
            }

            if (firstLaunchUriString.StartsWith("/Views/DeviceDetailsPage.xaml"))
            {
                var queryString = firstLaunchUriString.Substring("/Views/DeviceDetailsPage.xaml".Length);
                return this.ResolveDeviceDetailsPageUri(queryString, uri);
            }

            // URIs matching no prefix are navigated to unchanged.
            return uri;
        }

        /// <summary>
        /// A non-empty query makes the id from uriHelper select a device by Guid; an unknown id
        /// falls back to the main page. An empty query keeps the current selection and opens the
        /// plain details page.
        /// </summary>
        private Uri ResolveDeviceDetailsPageUri(string queryString, Uri uri)
        {
            if (queryString.Length > 0)
            {
                string deviceIdToDisplay = this.uriHelper.GetDeviceIdFromUri(uri);
                this.contentService.SelectedDevice = this.deviceManager.Devices.Where(dev => dev.Guid == deviceIdToDisplay).FirstOrDefault();
                if (this.contentService.SelectedDevice == null)
                {
                    return new Uri("/Views/MainPage.xaml", UriKind.Relative);
                }
                
                return new Uri("/Views/DeviceDetailsPage.xaml?tileLaunch=true", UriKind.Relative);
            }
            else
            {
                return new Uri("/Views/DeviceDetailsPage.xaml", UriKind.Relative);
            }
        }

        private Uri ResolvePinnedNokiaGearUri(string tileUriString)
        {
            string macAddress = string.Empty;
            try
            {
                // Everything after "address=" becomes the address, e.g.
                // "/Pages/Gear.xaml?address=ABC" gives "ABC". Any exception from the substring is
                // swallowed and the lookup proceeds with an empty string.
                macAddress = tileUriString.Substring((tileUriString.IndexOf(MAC_ADDRESS) + MAC_ADDRESS.Length));
            }
            catch
            {
            }

            bool isSelectedDevice = this.TrySetSelectedDevice(macAddress);

            if (isSelectedDevice)
            {
                GearAccessory gearAccessory = new GearAccessory(this.contentService.SelectedDevice);
                if (gearAccessory.IsGearAccessory())
                {
                    try
                    {
                        // Any exception while reading DeviceType is written to debug output, and
                        // the launch falls through to the details page.
                        string deviceType = gearAccessory.BluetoothCapability.Properties["DeviceType"];
                        if (deviceType != null && deviceType.Equals("Myrsky", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return new Uri("/Views/WirelessChargingPlatePage.xaml", UriKind.Relative);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine("ResolvePinnedNokiaGearUri() Exception :" + ex.Message);
                    }
                }
            }

            if (!isSelectedDevice)
            {
                return new Uri("/Views/MainPage.xaml", UriKind.Relative);
            }

            return new Uri("/Views/DeviceDetailsPage.xaml?tileLaunch=true", UriKind.Relative);
        }

        private Uri NokiaAccessoriesProtocolLaunch(string queryString)
        {
            // cr200 is tested before dt910, so a query containing both is treated as a CR-200.
            if (queryString.Contains("cr200"))
            {
                this.AddNfcChargerDevice(queryString, "CR-200", "Lulu");
                return new Uri("/Views/DeviceDetailsPage.xaml?protocolAppLaunch", UriKind.Relative);
            }

            if (queryString.Contains("dt910"))
            {
                this.AddNfcChargerDevice(queryString, "DT-910", "Pisa");
                return new Uri("/Views/DeviceDetailsPage.xaml?protocolAppLaunch", UriKind.Relative);
            }

            return new Uri("/Views/MainPage.xaml", UriKind.Relative);
        }

        private Uri MiracastProtocolLaunch(string queryString)
        {
            if (queryString.Contains("hd10"))
            {
                this.AddNfcMiracastDevice(queryString, "HD-10", "Murano", "hd10");
                return new Uri("/Views/DeviceDetailsPage.xaml?protocolAppLaunch", UriKind.Relative);
            }

            return new Uri("/Views/MainPage.xaml", UriKind.Relative);
        }

        /// <summary>
        /// Matches when any capability's EndPointReference contains mac as a substring, so an empty
        /// mac matches every device that has at least one capability.
        /// </summary>
        private bool HasMacAddress(IDevice dev, string mac)
        {
            bool hasMacAddress = false;
            foreach (var capability in dev.Capabilities)
            {
                if (capability.EndPointReference.Contains(mac))
                {
                    hasMacAddress = true;
                }
            }

            return hasMacAddress;
        }

        private Uri NokiaAccessoriesFirstConnectProtocolLaunch(string queryString)
        {
            // The decoded text must contain a '?' separating action type and MAC, otherwise
            // the main page is shown.
            string fccQuery = WebUtility.UrlDecode(queryString);
            // Example: "abc%3FXYZ" decodes to "abc?XYZ", giving action type "abc" and MAC "XYZ";
            // any parts after a second '?' are ignored.
            string[] queryStrings = fccQuery.Split('?');
            if (queryStrings.Length < 2)
            {
                return new Uri("/Views/MainPage.xaml", UriKind.Relative);
            }

            string actionType = queryStrings[0];
            string macAddress = queryStrings[1];

            var deviceConfigs = this.configurationProvider.GetConfiguration(actionType);

            // Exactly one configuration must match the action type; none or several fall back to
            // the main page.
            if (deviceConfigs.Count == 1)
            {
                bool showAppPopup = this.ShowGetAppPopup(deviceConfigs.First());
                if (showAppPopup)
                {
                    // The MAC and action type are inserted into the query unescaped.
                    return new Uri(string.Format("/Views/GetAppPage.xaml?toastLaunchMac={0}&toastLaunchType={1}", macAddress, actionType), UriKind.Relative);
                }
                else
                {
                    bool isSelectedDevice = TrySetSelectedDevice(macAddress);

                    if (isSelectedDevice)
                    {
                        return new Uri("/Views/DeviceDetailsPage.xaml", UriKind.Relative);
                    }
                    else
                    {
                        // When no known device has this MAC, the selection is left unchanged and
                        // the MAC and action type are passed on in the query.
                        return new Uri(string.Format("/Views/DeviceDetailsPage.xaml?toastLaunchMac={0}&toastLaunchType={1}", macAddress, actionType), UriKind.Relative);
                    }
                }
            }

            return new Uri("/Views/MainPage.xaml", UriKind.Relative);
        }

        /// <summary>
        /// True only for an extern action of type DedicatedAppLaunch with a non-empty value; a
        /// configuration without an extern action gives false.
        /// </summary>
        private bool ShowGetAppPopup(DeviceProperties.DeviceConfiguration devConfig)
        {
            DeviceProperties.ExternAction externAction = DeviceProperties.DeviceConfigurationExtensions.GetExternAction(devConfig);
            return externAction != null && externAction.ExternActionType == DeviceProperties.ExternAction.ExternActionTypeVal.DedicatedAppLaunch
                                    && !string.IsNullOrEmpty(externAction.ExternActionValue);
        }

        /// <summary>
        /// Selects the first device with a capability containing macAddress and reports whether one
        /// was found. When nothing matches, the current selection is left as it was. The device
        /// list is enumerated twice: once to count the matches and once to pick one.
        /// </summary>
        private bool TrySetSelectedDevice(string macAddress)
        {
            bool isSelectedDevice = false;
            List<IDevice> devices = this.deviceManager.Devices.Where(dev => HasMacAddress(dev, macAddress)).ToList<IDevice>();
            if (devices.Count > 0)
            {
                var currentDevice = this.deviceManager.Devices.First(dev => HasMacAddress(dev, macAddress));
                this.contentService.SelectedDevice = currentDevice;
                isSelectedDevice = true;
            }

            return isSelectedDevice;
        }

        private void AddNfcChargerDevice(string queryString, string friendlyName, string gearDeviceType)
        {
            // "sn%3D" is the encoded "sn=", five characters long; the serial is the rest of the
            // string, e.g. "cr200%3Fsn%3D123" gives "123".
            string serialnumber = queryString.Substring(queryString.IndexOf("sn%3D") + 5);

            // An existing device with the same type and serial is reused. Otherwise AddDevice
            // creates, remembers and selects a new one with an empty SelectedApp property.
            this.contentService.SelectedDevice = this.GetNfcDevice(gearDeviceType, serialnumber);
            if (this.contentService.SelectedDevice == null)
            {
                this.AddDevice(friendlyName, gearDeviceType, serialnumber, SELECTED_APP_NEEDED);
            }
        }

        private void AddNfcMiracastDevice(string queryString, string defaultName, string gearDeviceType, string modelName)
        {
            // Without an encoded "?mac=" in the query, serialNumber stays equal to modelName,
            // which later selects any device of this type.
            string serialNumber = modelName;
            string name = defaultName;
            if (queryString.Contains("%3Fmac%3D"))
            {
                // The MAC runs from after "%3Fmac%3D" (nine characters) up to the next encoded
                // '&', then is decoded; e.g. "%3Fmac%3DAA%3ABB%26SSID%3DTV" gives "AA:BB".
                serialNumber = queryString.Substring(queryString.IndexOf("%3Fmac%3D") + 9);
                int separatorIndex = serialNumber.IndexOf("%26");
                if (separatorIndex >= 0)
                {
                    serialNumber = serialNumber.Remove(separatorIndex);
                }

                serialNumber = System.Net.HttpUtility.UrlDecode(serialNumber);
            }

            if (queryString.Contains("SSID%3D"))
            {
                // The name is everything after "SSID%3D" to the end, decoded; in the example above
                // it is "TV".
                name = queryString.Substring(queryString.IndexOf("SSID%3D") + 7);
                name = System.Net.HttpUtility.UrlDecode(name);
            }

            if (serialNumber == modelName)
            {
                this.contentService.SelectedDevice = this.GetNfcDevice(gearDeviceType);
            }
            else
            {
                this.contentService.SelectedDevice = this.GetNfcDevice(gearDeviceType, serialNumber);
                if (this.contentService.SelectedDevice == null)
                {
                    // With a MAC but no exact match, this looks for a device of the type whose
                    // capability EndPointReference equals modelName. Such a device was added
                    // earlier without a MAC, because AddDevice stores the serial there. If it is a
                    // Murano, it is forgotten and its tile is deleted.
                    this.contentService.SelectedDevice = this.GetNfcDevice(gearDeviceType);
                    if (this.contentService.SelectedDevice != null)
                    {
                        List<ICapability> capabilities = this.contentService.SelectedDevice.Capabilities;
                        ICapability hd10Capability = capabilities.Where(c => c.EndPointReference == modelName).FirstOrDefault();
                        string deviceType;
                        if (hd10Capability != null && hd10Capability.Properties.TryGetValue("DeviceType", out deviceType) && deviceType == "Murano")
                        {
                            this.deviceManager.ForgetDevice(this.contentService.SelectedDevice);
                            this.shellTileManager.DeleteTileIfExistsFor(this.contentService.SelectedDevice);
                        }

                        // The selection is cleared whether or not that device was removed, so this
                        // branch always ends with a new device being added below.
                        this.contentService.SelectedDevice = null;
                    }
                }
            }

            if (this.contentService.SelectedDevice == null)
            {
                // Miracast devices are added without a SelectedApp property.
                this.AddDevice(name, gearDeviceType, serialNumber, !SELECTED_APP_NEEDED);
            }
        }
        
        /// <summary>
        /// Returns the first device having one capability whose DeviceType and serial-number both
        /// match; matches spread over two capabilities do not count. Returns null when none is
        /// found.
        /// </summary>
        private IDevice GetNfcDevice(string inType, string inSerialNumber)
        {
            foreach (var device in this.deviceManager.Devices)
            {
                foreach (var capability in device.Capabilities)
                {
                    bool isTypeMatching = false;
                    bool isSerialnumberMatching = false;
                    string serialNumber;

                    string deviceType;

                    if (capability.Properties.TryGetValue("DeviceType", out deviceType))
                    {
                        if (deviceType == inType)
                        {
                            isTypeMatching = true;
                        }
                    }

                    if (capability.Properties.TryGetValue("serial-number", out serialNumber))
                    {
                        if (serialNumber == inSerialNumber)
                        {
                            isSerialnumberMatching = true;
                        }
                    }

                    if (isTypeMatching && isSerialnumberMatching)
                    {
                        return device;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first device with any capability of the given DeviceType, or null.
        /// </summary>
        private IDevice GetNfcDevice(string inType)
        {
            foreach (var device in this.deviceManager.Devices)
            {
                foreach (var capability in device.Capabilities)
                {
                    string deviceType;

                    if (capability.Properties.TryGetValue("DeviceType", out deviceType))
                    {
                        if (deviceType == inType)
                        {
                            return device;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a gear device with one capability whose EndPointReference and serial-number both
        /// hold serialNumber; these are the keys GetNfcDevice reads, so later launches with the
        /// same type and serial find it again. The device is remembered by deviceManager and then
        /// selected.
        /// </summary>
        private void AddDevice(string friendlyName, string gearDeviceType, string serialNumber, bool isSelectedAppNeeded)
        {
            Capability capability = new Capability()
            {
                EndPointReference = serialNumber,
                Properties = new Dictionary<string, string>(),
                Services = new List<string>(),
                Status = AvailabilityStatusType.Available
            };

            capability.Properties.Add("connection-type", "nfc");
            capability.Properties.Add("DeviceType", gearDeviceType);

            if (isSelectedAppNeeded)
            {
                capability.Properties.Add("SelectedApp", string.Empty);
            }

            capability.Properties.Add("serial-number", serialNumber);

            Device device = new Device()
            {
                FriendlyName = friendlyName,
                Nickname = friendlyName,
                Type = DeviceType.Gear,
                Status = AvailabilityStatusType.Available,
                Capabilities = new List<ICapability> { capability }
            };

            this.deviceManager.RememberDevice(device);
            this.contentService.SelectedDevice = device;
        }
    }
}

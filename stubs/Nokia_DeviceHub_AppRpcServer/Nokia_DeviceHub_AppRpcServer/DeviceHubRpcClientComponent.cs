// Stand-in for the native RPC client of the accessories service: carries out pairing, connecting and radio
// requests on the simulated accessories (stubs/Accessories) and reports back through the registered callback.
using System.Linq;
using System.Threading.Tasks;
using Stubs.Accessories;

namespace Nokia_DeviceHub_AppRpcServer
{
    public sealed class DeviceHubRpcClientComponent : IDeviceHubServiceComponent
    {
        public const int Ok = 0;
        public const int NotFound = 2;
        public const int RadioOff = 3;
        public const int NotPaired = 4;
        public const int NothingPending = 5;

        private static bool incomingPairing;

        public int AcceptPairing(int accept, string pinCode)
        {
            var a = ServiceChannel.PendingPairing;
            if (a == null) return NothingPending;
            ServiceChannel.PendingPairing = null;
            AccessoryWorld.Record("accept-pairing " + a.Address + " " + accept + " " + pinCode);
            if (accept == 0)
            {
                Finish(a, PAIRING_RESULT.CANCELLED);
            }
            else if (string.IsNullOrEmpty(a.PinCode) || a.PinCode == pinCode)
            {
                a.Paired = true;
                Finish(a, PAIRING_RESULT.SUCCESS);
            }
            else
            {
                Finish(a, PAIRING_RESULT.FAILURE);
            }
            return Ok;
        }

        public int PairDevice(string address)
        {
            var a = AccessoryWorld.Find(address);
            if (!AccessoryWorld.RadioOn) return RadioOff;
            if (a == null || !a.InRange) return NotFound;
            AccessoryWorld.Record("pair " + a.Address);
            if (string.IsNullOrEmpty(a.PinCode))
            {
                a.Paired = true;
                Finish(a, PAIRING_RESULT.SUCCESS);
            }
            else
            {
                ServiceChannel.PendingPairing = a;
                var cb = ServiceChannel.Callback;
                Task.Run(() => cb?.PinCodeRequired(ServiceChannel.AddressOf(a)));
            }
            return Ok;
        }

        public int UnpairDevice(string address)
        {
            var a = AccessoryWorld.Find(address);
            if (a == null) return NotFound;
            AccessoryWorld.Record("unpair " + a.Address);
            a.Paired = false;
            a.Connected = false;
            a.Registry["IsConnected"] = "0";
            AccessoryWorld.Changed(a);
            return Ok;
        }

        public int ConnectDevice(string address)
        {
            var a = AccessoryWorld.Find(address);
            if (!AccessoryWorld.RadioOn) return RadioOff;
            if (a == null || !a.InRange) return NotFound;
            if (!a.Paired) return NotPaired;
            AccessoryWorld.Record("connect " + a.Address);
            a.Connected = true;
            a.Registry["IsConnected"] = "1";
            AccessoryWorld.Changed(a);
            return Ok;
        }

        public int DisconnectDevice(string address)
        {
            var a = AccessoryWorld.Find(address);
            if (a == null) return NotFound;
            AccessoryWorld.Record("disconnect " + a.Address);
            a.Connected = false;
            a.Registry["IsConnected"] = "0";
            RecordLastFoundAt(a);
            AccessoryWorld.Changed(a);
            return Ok;
        }

        /// <summary>
        /// With location logging on (the app's location setting), the service notes where the phone was when the accessory
        /// went away: registry value LastFoundAt "lat=..###long=..###time=dd/MM/yyyy HH:mm:ss", the phone at WINRT_LOCATION
        /// ("latitude,longitude", as the Geolocator stand-in; default 51.5074,-0.1278).
        /// </summary>
        private static void RecordLastFoundAt(SimulatedAccessory a)
        {
            if (AccessoryWorld.GetValue("GPSLogging") != "1") return;
            string latitude = "51.5074", longitude = "-0.1278";
            var parts = (System.Environment.GetEnvironmentVariable("WINRT_LOCATION") ?? string.Empty).Split(',');
            if (parts.Length == 2)
            {
                latitude = parts[0].Trim();
                longitude = parts[1].Trim();
            }
            string value = "lat=" + latitude + "###long=" + longitude + "###time=" +
                System.DateTime.Now.ToString(@"dd\/MM\/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            a.Registry["LastFoundAt"] = value;
            AccessoryWorld.Record("last-found " + a.Address + " " + value);
        }

        public int EnableBluetoothRadio(bool enable)
        {
            AccessoryWorld.RadioOn = enable;
            return Ok;
        }

        /// <summary>
        /// The version of the installed service: service.version in the service folder the updater installs to
        /// (DEVICEHUB_SERVICE_DIR, default DeviceHubService in the app's local folder); until the app installs one,
        /// the service the phone came with, 1.0.
        /// </summary>
        public string GetServiceVersion()
        {
            string folder = System.Environment.GetEnvironmentVariable("DEVICEHUB_SERVICE_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = System.IO.Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, "DeviceHubService");
            }
            string file = System.IO.Path.Combine(folder, "service.version");
            try
            {
                return System.IO.File.Exists(file) ? System.IO.File.ReadLines(file).FirstOrDefault()?.Trim() ?? string.Empty : "1.0";
            }
            catch (System.IO.IOException)
            {
                return string.Empty;
            }
        }

        public int LaunchUri(string uri)
        {
            AccessoryWorld.Record("launch-uri " + uri);
            return Ok;
        }

        public int SetTriggerExtension(string extension)
        {
            AccessoryWorld.Record("trigger-extension " + extension);
            return Ok;
        }

        public int IsIncomingPairingRegistered(out int registered)
        {
            registered = incomingPairing ? 1 : 0;
            return Ok;
        }

        public int RegisterForIncomingPairing()
        {
            incomingPairing = true;
            return Ok;
        }

        public int UnregisterIncomingPairing()
        {
            incomingPairing = false;
            return Ok;
        }

        public int SetDiscoverable(bool discoverable)
        {
            return Ok;
        }

        public int SetDiscovering(bool discovering)
        {
            return Ok;
        }

        public int SetDeviceProperty(string macAddress, string deviceProperty, string deviceValue)
        {
            var a = AccessoryWorld.Find(macAddress);
            if (a == null) return NotFound;
            a.Registry[deviceProperty] = deviceValue;
            AccessoryWorld.Record("set-property " + a.Address + " " + deviceProperty + "=" + deviceValue);
            return Ok;
        }

        public int RegisterApp()
        {
            var cb = ServiceChannel.Callback;
            if (cb != null)
            {
                cb.RadioStateChanged(AccessoryWorld.RadioOn ? RADIO_STATE.RADIO_STATE_ON : RADIO_STATE.RADIO_STATE_OFF);
                Task.Run(() => cb.InitializationComplete());
            }
            return Ok;
        }

        public int UnregisterApp()
        {
            return Ok;
        }

        private static void Finish(SimulatedAccessory a, PAIRING_RESULT result)
        {
            var cb = ServiceChannel.Callback;
            Task.Run(() =>
            {
                if (result == PAIRING_RESULT.SUCCESS)
                {
                    AccessoryWorld.Changed(a);
                }
                cb?.PairingFinished(ServiceChannel.AddressOf(a), result);
            });
        }
    }
}

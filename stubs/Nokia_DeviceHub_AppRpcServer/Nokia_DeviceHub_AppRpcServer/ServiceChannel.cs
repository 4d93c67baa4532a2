// Stand-in for the RPC channel between the accessories service and the app: the registered callback and the
// pairing that waits for the user's PIN.
using Stubs.Accessories;

namespace Nokia_DeviceHub_AppRpcServer
{
    public static class ServiceChannel
    {
        private static IApplicationCallback callback;

        public static IApplicationCallback Callback
        {
            get { return callback; }
            set
            {
                if (callback == null && value != null)
                {
                    AccessoryWorld.AccessoryChanged += OnAccessoryChanged;
                    AccessoryWorld.RadioChanged += OnRadioChanged;
                }
                else if (callback != null && value == null)
                {
                    AccessoryWorld.AccessoryChanged -= OnAccessoryChanged;
                    AccessoryWorld.RadioChanged -= OnRadioChanged;
                }
                callback = value;
            }
        }

        /// <summary>The accessory whose pairing waits for AcceptPairing.</summary>
        public static SimulatedAccessory PendingPairing { get; set; }

        /// <summary>
        /// The state the service reports: connected; a paired Bluetooth LE accessory UNKNOWN_BLE; a paired classic accessory
        /// that is not connected UNAVAILABLE (the service cannot tell whether it is in range; the app's discoverer takes a
        /// repeated UNAVAILABLE as back in range), MISSING once it is out of range; an unpaired one FOUND in range.
        /// </summary>
        public static DEVICE_STATE StateOf(SimulatedAccessory a)
        {
            if (!a.InRange) return a.Paired && !a.LowEnergy ? DEVICE_STATE.DEVICE_STATE_MISSING : DEVICE_STATE.DEVICE_STATE_UNAVAILABLE;
            if (a.Connected) return DEVICE_STATE.DEVICE_STATE_CONNECTED;
            if (a.Paired) return a.LowEnergy ? DEVICE_STATE.DEVICE_STATE_UNKNOWN_BLE : DEVICE_STATE.DEVICE_STATE_UNAVAILABLE;
            return DEVICE_STATE.DEVICE_STATE_FOUND;
        }

        /// <summary>An accessory's address in the form the phone reports it to apps: "(00:11:22:33:44:55)".</summary>
        public static string AddressOf(SimulatedAccessory a)
        {
            return "(" + a.Address + ")";
        }

        private static void OnAccessoryChanged(SimulatedAccessory a)
        {
            callback?.DeviceStateChanged(AddressOf(a), a.Name, a.ClassOfDevice, StateOf(a));
        }

        /// <summary>
        /// Radio on: ON. Radio off: OFF, then UNKNOWN once the radio has settled (the app reads the radio's state again
        /// on ON or UNKNOWN; OFF alone leaves its switch waiting).
        /// </summary>
        private static void OnRadioChanged(bool on)
        {
            callback?.RadioStateChanged(on ? RADIO_STATE.RADIO_STATE_ON : RADIO_STATE.RADIO_STATE_OFF);
            if (!on)
            {
                System.Threading.Tasks.Task.Delay(300).ContinueWith(_ =>
                {
                    if (!AccessoryWorld.RadioOn) callback?.RadioStateChanged(RADIO_STATE.RADIO_STATE_UNKNOWN);
                });
            }
        }
    }
}

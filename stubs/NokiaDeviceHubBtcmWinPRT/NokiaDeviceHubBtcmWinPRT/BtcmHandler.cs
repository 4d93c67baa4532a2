// Stand-in for the Bluetooth core manager's discovery: reports each simulated accessory in range, once per
// start and again every few seconds while discovery runs. A paired classic accessory that is not connected is
// reported (UNAVAILABLE) only when its state has changed: the app's discoverer reads a first UNAVAILABLE as gone
// and a second one as in range again. On a change the service's own state callback was the first, so one report
// follows; first seen after a start, two. Further cycles leave it as the app has it. Addresses are in the phone's
// form "(00:11:22:33:44:55)", as PeerFinder gives them. A Bluetooth LE accessory first seen after a start also
// advertises (flags and its complete local name) before its state is reported, so the app tracks it as an LE device.
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Nokia_DeviceHub_AppRpcServer;
using Stubs.Accessories;

namespace NokiaDeviceHubBtcmWinPRT
{
    public sealed class BtcmHandler : IBtcmHandler
    {
        private readonly Dictionary<string, DEVICE_STATE> reported = new Dictionary<string, DEVICE_STATE>();
        private Timer timer;
        private IBluetoothCallback callback;

        public void Start(IBluetoothCallback callback)
        {
            this.callback = callback;
            Stop();
            lock (reported) reported.Clear();
            timer = new Timer(_ => Report(), null, 0, 5000);
        }

        public void Stop()
        {
            var t = timer;
            timer = null;
            t?.Dispose();
        }

        private void Report()
        {
            var cb = callback;
            if (cb == null) return;
            lock (reported)
            {
                foreach (var a in AccessoryWorld.InRange)
                {
                    DEVICE_STATE state = ServiceChannel.StateOf(a);
                    bool pairedIdle = a.Paired && !a.LowEnergy && state == DEVICE_STATE.DEVICE_STATE_UNAVAILABLE;
                    DEVICE_STATE last;
                    bool known = reported.TryGetValue(a.Address, out last);
                    bool changed = !known || last != state;
                    reported[a.Address] = state;
                    if (pairedIdle && !changed) continue;
                    if (a.LowEnergy && !known) Advertise(a);
                    cb.DeviceStateChanged(ServiceChannel.AddressOf(a), a.Name, a.ClassOfDevice, state);
                    if (pairedIdle && !known)
                    {
                        // The app handles each report on its own task: the second goes once the first is handled.
                        Thread.Sleep(300);
                        cb.DeviceStateChanged(ServiceChannel.AddressOf(a), a.Name, a.ClassOfDevice, state);
                    }
                    cb.SignalStrengthChanged(a.Address, a.SignalStrength);
                }
            }
        }

        /// <summary>The accessory's advertising data (AD structures: flags "LE general discoverable", complete local name)
        /// through the service's callback.</summary>
        private static void Advertise(SimulatedAccessory a)
        {
            var service = ServiceChannel.Callback;
            if (service == null) return;
            byte[] name = Encoding.UTF8.GetBytes(a.Name ?? string.Empty);
            var data = new List<byte> { 2, 0x01, 0x06 };
            if (name.Length > 0 && name.Length < 30)
            {
                data.Add((byte)(name.Length + 1));
                data.Add(0x09);
                data.AddRange(name);
            }
            service.AdvertisingDataChanged(ServiceChannel.AddressOf(a), (uint)data.Count, data.ToArray());
            // The app handles each report on its own task: the state report follows once the advertisement is handled.
            Thread.Sleep(300);
        }
    }
}

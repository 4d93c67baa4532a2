// Stand-in for the Bluetooth core manager's discovery: reports each simulated accessory in range, once per
// start and again every few seconds while discovery runs. A paired classic accessory that is not connected is
// reported (UNAVAILABLE) only when its state has changed, twice: the first report says it went away, the second
// that it is in range again (the app's discoverer reads the pair so); further cycles leave it as the app has it.
using System.Collections.Generic;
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
                    bool changed = !reported.TryGetValue(a.Address, out last) || last != state;
                    reported[a.Address] = state;
                    if (pairedIdle && !changed) continue;
                    cb.DeviceStateChanged(a.Address, a.Name, a.ClassOfDevice, state);
                    if (pairedIdle) cb.DeviceStateChanged(a.Address, a.Name, a.ClassOfDevice, state);
                    cb.SignalStrengthChanged(a.Address, a.SignalStrength);
                }
            }
        }
    }
}

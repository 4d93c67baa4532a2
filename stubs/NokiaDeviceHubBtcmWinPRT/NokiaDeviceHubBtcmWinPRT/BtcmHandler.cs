// Stand-in for the Bluetooth core manager's discovery: reports each simulated accessory in range, once per
// start and again every few seconds while discovery runs. A paired classic accessory that is not connected is
// reported (UNAVAILABLE) only when its state has changed: the app's discoverer reads a first UNAVAILABLE as gone
// and a second one as in range again. On a change the service's own state callback was the first, so one report
// follows; first seen after a start, two. Further cycles leave it as the app has it.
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
                    bool known = reported.TryGetValue(a.Address, out last);
                    bool changed = !known || last != state;
                    reported[a.Address] = state;
                    if (pairedIdle && !changed) continue;
                    cb.DeviceStateChanged(a.Address, a.Name, a.ClassOfDevice, state);
                    if (pairedIdle && !known)
                    {
                        // The app handles each report on its own task: the second goes once the first is handled.
                        Thread.Sleep(300);
                        cb.DeviceStateChanged(a.Address, a.Name, a.ClassOfDevice, state);
                    }
                    cb.SignalStrengthChanged(a.Address, a.SignalStrength);
                }
            }
        }
    }
}

// Stand-in for the Bluetooth core manager's discovery: reports each simulated accessory in range, once per
// start and again every few seconds while discovery runs.
using System.Threading;
using Nokia_DeviceHub_AppRpcServer;
using Stubs.Accessories;

namespace NokiaDeviceHubBtcmWinPRT
{
    public sealed class BtcmHandler : IBtcmHandler
    {
        private Timer timer;
        private IBluetoothCallback callback;

        public void Start(IBluetoothCallback callback)
        {
            this.callback = callback;
            Stop();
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
            foreach (var a in AccessoryWorld.InRange)
            {
                cb.DeviceStateChanged(a.Address, a.Name, a.ClassOfDevice, ServiceChannel.StateOf(a));
                cb.SignalStrengthChanged(a.Address, a.SignalStrength);
            }
        }
    }
}

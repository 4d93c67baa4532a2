// Stand-in for android.net.wifi.WifiManager (wifi locks are counted only).
using Android.Content;

namespace Android.Net.Wifi
{
    [StandIn.Android.SystemService(Context.WifiService)]
    public class WifiManager : Java.Lang.Object
    {
        public bool IsWifiEnabled
        {
            get { return StandIn.Android.Network.Type == ConnectivityType.Wifi; }
        }

        public WifiLock CreateWifiLock(WifiMode lockType, string tag)
        {
            return new WifiLock();
        }

        public WifiInfo ConnectionInfo
        {
            get { return new WifiInfo(); }
        }

        public sealed class WifiLock : Java.Lang.Object
        {
            private int _count;
            private bool _counted = true;

            public bool IsHeld
            {
                get { return _count > 0; }
            }

            public void Acquire()
            {
                _count = _counted ? _count + 1 : 1;
            }

            public void Release()
            {
                if (_count > 0) _count = _counted ? _count - 1 : 0;
            }

            public void SetReferenceCounted(bool refCounted)
            {
                _counted = refCounted;
            }
        }
    }
}

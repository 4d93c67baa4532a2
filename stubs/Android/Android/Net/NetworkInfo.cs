// Stand-in for android.net.NetworkInfo (the stand-in device is on Wi-Fi; StandIn.Android.Network can switch it off).
namespace Android.Net
{
    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type, bool connected)
        {
            Type = type;
            IsConnected = connected;
        }

        public ConnectivityType Type { get; private set; }

        public string TypeName
        {
            get { return Type == ConnectivityType.Wifi ? "WIFI" : "MOBILE"; }
        }

        public bool IsConnected { get; private set; }

        public bool IsConnectedOrConnecting
        {
            get { return IsConnected; }
        }

        public bool IsAvailable
        {
            get { return IsConnected; }
        }

        public bool IsRoaming
        {
            get { return false; }
        }

        public NetworkInfo.State GetState()
        {
            return IsConnected ? State.Connected : State.Disconnected;
        }

        public sealed class State : Java.Lang.Object
        {
            private State()
            {
            }

            public static readonly State Connected = new State();
            public static readonly State Disconnected = new State();
            public static readonly State Connecting = new State();
        }
    }
}

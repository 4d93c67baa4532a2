// Stand-in for android.net.wifi.WifiInfo.
namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object
    {
        public string MacAddress
        {
            get { return "02:00:00:00:00:00"; }
        }

        public string SSID
        {
            get { return "\"standin\""; }
        }
    }
}

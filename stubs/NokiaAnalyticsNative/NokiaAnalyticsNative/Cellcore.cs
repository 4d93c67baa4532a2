// Stand-in for the analytics native component's cellular engine (NokiaAnalyticsNative.Cellcore).
namespace NokiaAnalyticsNative
{
    /// <summary>
    /// A phone without a SIM: no IMEI, no home or network codes (0), and no events raised.
    /// </summary>
    public sealed class Cellcore
    {
        public event ConfigurationChangedEventHandler IMEIRetrieved;
        public event ConfigurationChangedEventHandler IMSIRetrieved;
        public event ConfigurationChangedEventHandler ConfigurationChanged;

        public static Cellcore Factory()
        {
            return new Cellcore();
        }

        public void Initialize()
        {
        }

        public void Shutdown()
        {
        }

        public string GetIMEI()
        {
            return string.Empty;
        }

        public int GetNetworkMCC()
        {
            return 0;
        }

        public int GetNetworkMNC()
        {
            return 0;
        }

        public int GetHomeMCC()
        {
            return 0;
        }

        public int GetHomeMNC()
        {
            return 0;
        }
    }
}

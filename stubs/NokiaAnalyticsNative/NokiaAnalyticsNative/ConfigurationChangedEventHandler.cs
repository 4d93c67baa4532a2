// Stand-in for the analytics native component's telephony event delegate (NokiaAnalyticsNative.ConfigurationChangedEventHandler).
namespace NokiaAnalyticsNative
{
    public delegate void ConfigurationChangedEventHandler(object sender, object e);
}

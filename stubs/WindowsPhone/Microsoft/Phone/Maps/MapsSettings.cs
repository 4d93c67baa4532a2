// Stand-in for Windows Phone's Microsoft.Phone.Maps.MapsSettings.
namespace Microsoft.Phone.Maps
{
    public static class MapsSettings
    {
        public static MapsApplicationContext ApplicationContext { get; } = new MapsApplicationContext();
    }
}

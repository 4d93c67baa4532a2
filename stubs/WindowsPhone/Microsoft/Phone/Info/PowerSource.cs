// Stand-in for Microsoft.Phone.Info.PowerSource (Windows Phone).
namespace Microsoft.Phone.Info
{
    public enum PowerSource
    {
        Battery = 0,
        External = 1,
    }
}

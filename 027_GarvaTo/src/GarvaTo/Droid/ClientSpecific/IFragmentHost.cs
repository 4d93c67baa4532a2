/*
 * Exposes a container resource id from the implementer.
 */
using Android.Support.V4.App;

namespace GarvaTo.Droid.ClientSpecific
{
    public interface IFragmentHost
    {
        int ContainerResId { get; }
    }
}

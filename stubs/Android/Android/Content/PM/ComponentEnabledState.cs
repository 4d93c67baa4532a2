// Stand-in for Xamarin.Android's Android.Content.PM.ComponentEnabledState.
namespace Android.Content.PM
{
    public enum ComponentEnabledState
    {
        Default = 0,
        Enabled = 1,
        Disabled = 2,
    }
}

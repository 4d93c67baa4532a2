// Stand-in for Xamarin.Android's Android.Content.PM.ComponentEnableOption.
namespace Android.Content.PM
{
    public enum ComponentEnableOption
    {
        None = 0,
        DontKillApp = 1,
    }
}

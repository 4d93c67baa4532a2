// Stand-in for Xamarin.Android's Android.Views.InputMethods.ShowFlags.
namespace Android.Views.InputMethods
{
    public enum ShowFlags
    {
        None = 0,
        Implicit = 1,
        Forced = 2,
    }
}

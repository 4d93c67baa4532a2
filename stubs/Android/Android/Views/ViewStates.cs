// Stand-in for Xamarin.Android's Android.Views.ViewStates (view visibility).
namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }
}

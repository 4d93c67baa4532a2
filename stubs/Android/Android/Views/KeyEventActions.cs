// Stand-in for Xamarin.Android's Android.Views.KeyEventActions.
namespace Android.Views
{
    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2,
    }
}

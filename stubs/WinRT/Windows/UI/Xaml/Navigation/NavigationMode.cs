// Stand-in for Windows.UI.Xaml.Navigation.NavigationMode (Windows Runtime).
namespace Windows.UI.Xaml.Navigation
{
    public enum NavigationMode
    {
        New = 0,
        Back = 1,
        Forward = 2,
        Refresh = 3,
    }
}

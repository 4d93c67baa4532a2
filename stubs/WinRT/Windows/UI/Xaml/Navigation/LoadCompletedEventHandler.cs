// Stand-in for Windows.UI.Xaml.Navigation.LoadCompletedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Navigation
{
    public delegate void LoadCompletedEventHandler(object sender, NavigationEventArgs e);
}

// Stand-in for Silverlight's System.Windows.Navigation.LoadCompletedEventHandler.
namespace System.Windows.Navigation
{
    public delegate void LoadCompletedEventHandler(object sender, NavigationEventArgs e);
}

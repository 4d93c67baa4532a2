// Stand-in for Silverlight's System.Windows.Navigation.NavigatingCancelEventHandler.
namespace System.Windows.Navigation
{
    public delegate void NavigatingCancelEventHandler(object sender, NavigatingCancelEventArgs e);
}

// Stand-in for Silverlight's System.Windows.Navigation.NavigationCacheMode.
namespace System.Windows.Navigation
{
    public enum NavigationCacheMode
    {
        Disabled = 0,
        Required = 1,
        Enabled = 2,
    }
}

// Stand-in for Windows.UI.Xaml.Navigation.NavigationCacheMode (Windows Runtime).
using System;
namespace Windows.UI.Xaml.Navigation
{
    public enum NavigationCacheMode
    {
        Disabled = 0,
        Required = 1,
        Enabled = 2,
    }
}

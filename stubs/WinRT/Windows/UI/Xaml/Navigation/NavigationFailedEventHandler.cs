// Stand-in for Windows.UI.Xaml.Navigation.NavigationFailedEventHandler (Windows Runtime).
using System;
namespace Windows.UI.Xaml.Navigation
{
    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);
}

// Stand-in for Windows.UI.Xaml.Navigation.NavigatedEventHandler (Windows Runtime).
using System;
namespace Windows.UI.Xaml.Navigation
{
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);
}

// Stand-in for Windows.UI.Xaml.Navigation.NavigatingCancelEventHandler (Windows Runtime).
using System;
namespace Windows.UI.Xaml.Navigation
{
    public delegate void NavigatingCancelEventHandler(object sender, NavigatingCancelEventArgs e);
}

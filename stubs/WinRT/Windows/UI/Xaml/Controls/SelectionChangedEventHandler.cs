// Stand-in for Windows.UI.Xaml.Controls.SelectionChangedEventHandler. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

// Stand-in for Windows.UI.Xaml.SizeChangedEventHandler. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);
}

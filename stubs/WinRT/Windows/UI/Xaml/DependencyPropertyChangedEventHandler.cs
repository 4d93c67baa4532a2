// Stand-in for Windows.UI.Xaml.DependencyPropertyChangedEventHandler. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public delegate void DependencyPropertyChangedEventHandler(object sender, DependencyPropertyChangedEventArgs e);
}

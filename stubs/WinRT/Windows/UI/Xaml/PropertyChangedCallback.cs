// Stand-in for Windows.UI.Xaml.PropertyChangedCallback. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
}

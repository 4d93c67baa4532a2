// Stand-in for Windows.UI.Xaml.Controls.TextChangedEventHandler. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
}

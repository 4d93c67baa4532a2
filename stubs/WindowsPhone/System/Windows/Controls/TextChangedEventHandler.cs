// Stand-in for Silverlight's System.Windows.Controls.TextChangedEventHandler.
namespace System.Windows.Controls
{
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
}

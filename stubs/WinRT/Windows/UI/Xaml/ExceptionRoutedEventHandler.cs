// Stand-in for Windows.UI.Xaml.ExceptionRoutedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml
{
    public delegate void ExceptionRoutedEventHandler(object sender, ExceptionRoutedEventArgs e);
}

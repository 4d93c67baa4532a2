// Stand-in for Windows.UI.Xaml.Input.PointerEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public delegate void PointerEventHandler(object sender, PointerRoutedEventArgs e);
}

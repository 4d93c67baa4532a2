// Stand-in for Windows.UI.Xaml.Controls.Primitives.RangeBaseValueChangedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Controls.Primitives
{
    public delegate void RangeBaseValueChangedEventHandler(object sender, RangeBaseValueChangedEventArgs e);
}

// Stand-in for Windows.UI.Xaml.UnhandledExceptionEventHandler (Windows Runtime).
namespace Windows.UI.Xaml
{
    public delegate void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e);
}

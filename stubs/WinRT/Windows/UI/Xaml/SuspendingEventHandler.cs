// Stand-in for Windows.UI.Xaml.SuspendingEventHandler (Windows Runtime).
using Windows.ApplicationModel;

namespace Windows.UI.Xaml
{
    public delegate void SuspendingEventHandler(object sender, SuspendingEventArgs e);
}

// Stand-in for Windows.UI.Core.DispatchedHandler (Windows Runtime).
namespace Windows.UI.Core
{
    public delegate void DispatchedHandler();
}

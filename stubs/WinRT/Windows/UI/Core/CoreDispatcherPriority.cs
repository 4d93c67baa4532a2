// Stand-in for Windows.UI.Core.CoreDispatcherPriority (Windows Runtime).
namespace Windows.UI.Core
{
    public enum CoreDispatcherPriority
    {
        Idle = -2,
        Low = -1,
        Normal = 0,
        High = 1,
    }
}
